using System;
using System.IO;
using LorroVan.AMProOvercurrent;
using LorroVan.Medium;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;
using ZedGraph;

namespace PelsaTro.Tests
{
    public class OvercurrentControllerTests
    {
        static AMProOvercurrentController NewController()
        {
            return new AMProOvercurrentController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
        }

        [Fact]
        public void TestFileSavedByTheControllerLoadsBackWithItsShots()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lv-overcurrent-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Constants.Path_Rooming = dir;
            var saved = NewController();
            saved.MagneticCursor.Position = new PointPair(2.5, 1);
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);
            string file = dir + "overcurrent" + saved.FileExtention;
            saved.Save(file);

            var loaded = NewController();
            Assert.True(loaded.Load(file, false));

            Assert.Single(loaded.DtblShot[0].Rows);
            var shot = (OvercurrentTestPointElement)loaded.DtblShot[0].Rows[0][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
            Assert.Equal(2.5, shot.Position.X, 6);
        }
    }
}
