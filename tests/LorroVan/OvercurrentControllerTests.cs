using LorroVan.AMProOvercurrent;
using LorroVan.Medium;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;
using ZedGraph;

namespace PelsaTro.Tests
{
    [Collection("Constants.Path_Rooming")]
    public class OvercurrentControllerTests
    {
        private readonly RoomingFolder rooming;

        public OvercurrentControllerTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        static AMProOvercurrentController NewController()
        {
            return new AMProOvercurrentController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
        }

        [Fact]
        public void TestFileSavedByTheControllerLoadsBackWithItsShots()
        {
            var saved = NewController();
            saved.MagneticCursor.Position = new PointPair(2.5, 1);
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            var loaded = rooming.SaveAndLoad(saved, NewController);

            Assert.Single(loaded.DtblShot[0].Rows);
            var shot = (OvercurrentTestPointElement)loaded.DtblShot[0].Rows[0][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
            Assert.Equal(2.5, shot.Position.X, 6);
        }
    }
}
