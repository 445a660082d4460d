/*
 * Saves an overcurrent controller holding one shot at 2.5 on the X axis and loads it into a new
 * controller. The test checks the shot's position, its expected 0.1 s time, its pass when the trip
 * is reported at that time, and the results report. A second test generates a report with the
 * cursor table switched on, without adding any shot.
 */
using LorroVan.AMProOvercurrent;
using LorroVan.General;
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
            // Only X is checked after loading. It is also the value that must reach column 6 of
            // the fault state's first output row.
            saved.MagneticCursor.Position = new PointPair(2.5, 1);
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            var loaded = rooming.SaveAndLoad(saved, NewController);

            Assert.Single(loaded.DtblShot[0].Rows);
            var shot = (OvercurrentTestPointElement)loaded.DtblShot[0].Rows[0][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
            Assert.Equal(2.5, shot.Position.X, 6);
            // The expected time comes from the loaded characteristic (definite time 100 ms).
            Assert.Equal(0.1, shot.OutputNomDouble, 6);

            // Its package drives the shot's current; a trip at the expected time passes, and the
            // report with results counts it.
            RoomingFolder.AssessFirstShot(loaded, 0.1);
            Assert.Equal(2.5, loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1].FragInfoList[0].TableOutput[0][6], 6);
            Assert.Equal(TestState.Passed, shot.State);
            // The state is set after AssessFirstShot has already assessed the shot, just before
            // the report text is searched for the pickup and drop-off section.
            loaded.RoomState = StartStopClearStates._101;
            Assert.Contains("PickUp-DropOff", loaded.GenerateHTML());
        }

        [Fact]
        public void ReportFinalShotsCursorDataKeepsTheCursorTableUnderItsHeader()
        {
            var room = NewController();
            // Three settings are needed together: the signal view's cursor-1 table, cursor 1 at
            // 0.25 s, and the report form's Cursor_Data option under final shots. The test then
            // expects both the heading and the cursor table in the HTML.
            room.SignalViewData.ShowTable_C1 = true;
            room.SignalViewData.C1Time = 0.25;
            room.ReportForm.Test_Results.Final_Shots.Cursor_Data = true;

            string html = room.GenerateHTML();

            Assert.Contains("Cursor Data", html);
            Assert.Contains("Cursor 1", html);
        }
    }
}
