using System.IO;
using LorroVan.AMProDistance;
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;

namespace PelsaTro.Tests
{
    [Collection("Constants.Path_Rooming")]
    public class DistanceControllerTests
    {
        private readonly RoomingFolder rooming;

        public DistanceControllerTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        static AMProDistanceController NewController()
        {
            return new AMProDistanceController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
        }

        [Fact]
        public void TestFileSavedByTheControllerLoadsBackWithItsValues()
        {
            var saved = NewController();
            // The relay has one zone, R -1..3 ohm, X -1..3 ohm, tripping after 50 ms.
            string rio = Path.Combine(rooming.Root, "OneZone.rio");
            File.WriteAllText(rio, "BEGIN TESTOBJECT\nBEGIN DISTANCE\nBEGIN ZONE\nTRIPTIME 0.05\nBEGIN SHAPE\nLINE -1, -1, 0, LEFT\nLINE 3, -1, 90, LEFT\n"
                + "LINE 3, 3, 180, LEFT\nLINE -1, 3, 270, LEFT\nAUTOCLOSE YES\nEND SHAPE\nEND ZONE\nEND DISTANCE\nEND TESTOBJECT\n");
            saved.XRioData.LoadRio(rio, false);
            saved.OnRioChangeWhenTestIsClear();
            saved.VTest.Value = 42;
            saved.LL_Same_as_LE = false;
            saved.IsExtendedZonesActive = true;
            saved.ZTForSaveLoadData.ZTZoomMode = true;
            saved.MagneticCursor.R.Value = 1.5;
            saved.MagneticCursor.X.Value = 2.5;
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            var loaded = rooming.SaveAndLoad(saved, NewController);

            Assert.Equal(42, loaded.VTest.Value);
            Assert.False(loaded.LL_Same_as_LE);
            Assert.True(loaded.IsExtendedZonesActive);
            Assert.True(loaded.ZTForSaveLoadData.ZTZoomMode);
            Assert.Single(loaded.DtblShot[0].Rows);
            var shot = (DistanceTestPointElement)loaded.DtblShot[0].Rows[0][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
            Assert.Equal(1.5, shot.R.Value, 6);
            Assert.Equal(2.5, shot.X.Value, 6);
            // The shot lies in the zone and keeps its expected time as loaded, before any run.
            Assert.Equal(0.05, shot.OutputNomDouble, 6);

            // Its package's fault state carries the impedance (the faulted phase's voltage drops),
            // and a trip 50 ms into it is measured and assessed against the zone's time.
            Assert.Same(shot, RoomingFolder.AssessFirstShot(loaded, 0.05));
            Assert.Single(loaded.TestPackages);
            Assert.InRange(loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1].FragInfoList[0].TableOutput[0][0], 1, 60);
            Assert.Equal(0.05, shot.OutputActDouble, 6);
            Assert.Equal(TestState.Passed, shot.State);
        }

        [Fact]
        public void TestModelReportShowsTheSourceImpedanceAndKsAngles()
        {
            var room = NewController();
            var model = room.TestNear.FrameList[1].FragMain;
            model.ZS = new Complex(2, 60, Complex.EnumComplexType.Polar);
            model.KS = new Complex(0.5, 20, Complex.EnumComplexType.Polar);
            room.ReportForm.Test_Settings.Test_model = true;

            string html = room.GenerateHTML();

            // Each angle cell follows its label and shows the angle, not the magnitude again.
            Assert.Matches("ZS angle:.*?<td[^>]*>\\s*60", html);
            Assert.Matches("kS angle:.*?<td[^>]*>\\s*20", html);
        }
    }
}
