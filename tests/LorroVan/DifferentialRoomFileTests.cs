using System;
using LorroVan.AMProDifferential.Harmonic;
using LorroVan.AMProDifferential.Normal;
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;
using ZedGraph;

namespace PelsaTro.Tests
{
    // The differential rooms keep their own settings in the Room.xml part of the test file
    // (MasterController.Save/Load); each must read back what it wrote.
    [Collection("Constants.Path_Rooming")]
    public class DifferentialRoomFileTests
    {
        private readonly RoomingFolder rooming;

        public DifferentialRoomFileTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        [Fact]
        public void DifferentialNormalTestCurrentComesBackFromTheFile()
        {
            Func<AMProDifferentialNormalController> create = () => new AMProDifferentialNormalController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProDifferentialNormalController saved = create();
            saved.ITest.Value = 1.25;
            saved.MagneticCursor.Position = new PointPair(1, 0.5);
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            AMProDifferentialNormalController loaded = rooming.SaveAndLoad(saved, create);

            Assert.Equal(1.25, loaded.ITest.Value);
            // The new shot is packaged with its bias/differential currents and a trip inside its
            // expected window passes.
            BaseTestPointElement shot = RoomingFolder.AssessFirstShot(loaded, 0.03);
            Assert.Single(loaded.TestPackages);
            Assert.Equal(0.75, loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1].FragInfoList[0].TableOutput[0][6], 3);
            Assert.Equal(TestState.Passed, shot.State);
        }

        // The harmonic room's part of Room.xml is written under one root name and must be
        // accepted under the same name when the file is loaded.
        [Fact]
        public void DifferentialHarmonicFactorsComeBackFromTheFile()
        {
            Func<AMProDifferentialHarmonicController> create = () => new AMProDifferentialHarmonicController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProDifferentialHarmonicController saved = create();
            saved.CoeficientForSinglePhaseFactor.Value = 1.5;
            saved.CoeficientForThirdPhaseFactor.Value = 0.8;
            saved.MagneticCursor.Position = new PointPair(10, 1);
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            AMProDifferentialHarmonicController loaded = rooming.SaveAndLoad(saved, create);

            Assert.Equal(1.5, loaded.CoeficientForSinglePhaseFactor.Value);
            Assert.Equal(0.8, loaded.CoeficientForThirdPhaseFactor.Value);
            // A single-phase shot's differential current is scaled by its factor in the package.
            BaseTestPointElement shot = RoomingFolder.AssessFirstShot(loaded, 0.03);
            Assert.Equal(1.5, loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1].FragInfoList[0].TableOutput[0][6], 3);
            Assert.Equal(TestState.Passed, shot.State);
        }

        // The fault inception angle turns both current groups alike, so their phase relation,
        // and with it the differential current, stays as at 0 degrees.
        [Fact]
        public void FaultInceptionAngleTurnsBothCurrentGroups()
        {
            var room = new AMProDifferentialHarmonicController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            room.MagneticCursor.Position = new PointPair(10, 1);
            room.AddShotTest(room.TestNear, room.MagneticCursor, 0);
            var fault = room.TestNear.FrameList[1].FragMain;
            double atZero = Mathematics.AngleFullSimplify(fault.Ib1_Phase.Value - fault.Ia1_Phase.Value);

            room.FaultInceptionAngle.Value = 30;
            room.AddShotTest(room.TestNear, room.MagneticCursor, 0);
            fault = room.TestNear.FrameList[1].FragMain;

            Assert.Equal(atZero, Mathematics.AngleFullSimplify(fault.Ib1_Phase.Value - fault.Ia1_Phase.Value), 6);
        }

        // The harmonic plane has the harmonic percent on X and Idiff on Y; loading the cursor
        // into the fault fragment takes each from its own axis.
        [Fact]
        public void MagneticCursorLoadsHarmonicPercentFromX()
        {
            var room = new AMProDifferentialHarmonicController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            room.MagneticCursor.Position = new PointPair(10, 1);
            room.LoadMagneticCursorToFaultFrag();
            var fault = room.TestNear.FrameList[1].FragMain;

            Assert.Equal(10, fault.IxfIdiffPercent.Value, 6);
        }

        // A report of check lines alone heads its check section once, as the check test.
        [Fact]
        public void CheckSectionIsHeadedOnceAsCheckTest()
        {
            var room = new AMProDifferentialNormalController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            room.CheckAdd();
            string html = room.GenerateHTML();

            Assert.DoesNotContain("Shot Test", html);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(html, "Check Test: <"));
        }

        // With the per-type table off, a fault type's section (here its characteristic plane)
        // holds no table: the short table is not written again under it, where its columns
        // don't fit.
        [Fact]
        public void ShotSectionWithoutTableRepeatsNoTable()
        {
            var room = new AMProDifferentialNormalController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            room.MagneticCursor.Position = new PointPair(1, 0.5);
            room.AddShotTest(room.TestNear, room.MagneticCursor, 0);
            var shot = room.ReportForm.Test_Results.Shot_Test;
            shot.Short_Table = shot.Characteristic_Plane = true;
            shot.Table = false;
            var output = new System.IO.StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            string html;
            try { html = room.GenerateHTML(); }
            finally { Console.SetOut(console); }

            Assert.Contains("Characteristic Plane: Fault Type", html);
            Assert.DoesNotContain("Size Of array", output.ToString());
        }

        // A shot row's network view is headed under its fault type's heading.
        [Fact]
        public void ShotRowViewIsHeadedUnderTheFaultType()
        {
            var room = new AMProDifferentialNormalController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            room.MagneticCursor.Position = new PointPair(1, 0.5);
            room.AddShotTest(room.TestNear, room.MagneticCursor, 0);
            room.ReportForm.Test_Results.Shot_Test.Network = true;

            Assert.Contains("Network of Row: 1", room.GenerateHTML());
        }
    }
}
