using System;
using LorroVan.AMProVIStarting;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;
using ZedGraph;

namespace PelsaTro.Tests
{
    // The V/I-starting room's part of Room.xml is written under one root name and must be
    // accepted under the same name when the test file is loaded.
    [Collection("Constants.Path_Rooming")]
    public class VIStartingRoomFileTests
    {
        private readonly RoomingFolder rooming;

        public VIStartingRoomFileTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        [Fact]
        public void VIStartingTestCurrentComesBackFromTheFile()
        {
            Func<AMProVIStartingController> create = () => new AMProVIStartingController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProVIStartingController saved = create();
            saved.ITest.Value = 2.5;
            saved.MagneticCursor.Position = new PointPair(2, 40);
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            AMProVIStartingController loaded = rooming.SaveAndLoad(saved, create);

            Assert.Equal(2.5, loaded.ITest.Value);
            // The shot's voltage and current reach the outputs sent to the test set (L1-E fault:
            // output 1 and current output 1) and a start inside the window passes.
            BaseTestPointElement shot = RoomingFolder.AssessFirstShot(loaded, 0.05);
            double[] sent = loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1].FragInfoList[0].TableOutput[0];
            Assert.Equal(40, sent[0], 6);
            Assert.Equal(2, sent[Constants.AnalogVoltageOutputCount], 6);
            Assert.Equal(TestState.Passed, shot.State);
        }

        // A report of check lines alone heads its check section once, as the check test.
        [Fact]
        public void CheckSectionIsHeadedOnceAsCheckTest()
        {
            var room = new AMProVIStartingController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            room.CheckAdd();
            string html = room.GenerateHTML();

            Assert.DoesNotContain("Shot Test", html);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(html, "Check Test: <"));
        }
    }
}
