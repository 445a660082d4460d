using System;
using System.IO;
using System.Linq;
using Android.StandIn;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.AMProSequencer;
using LorroVan.General;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using QuareLia;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The circuit-breaker test screen (start page: CB test) on the app's controller: its tests run on
    /// the test-set stand-in (wired to a breaker where a test asks for one), the results go into the
    /// report, and the test object is saved and loaded, with the phone's folders of its own.
    /// </summary>
    [Collection("App screens")]
    public class CBTestScreenTests : IDisposable
    {
        private TestSetSession session;

        /// <summary>The CB test screen over the app's controller, on the test set if asked.</summary>
        private AMProSequencerController OpenCBTest(bool onTestSet, string deviceOptions = "")
        {
            session = new TestSetSession(onTestSet, SequencerTestTypes.CB, deviceOptions);
            Host.Launch(typeof(CBTestActivity));
            // The screen builds its tabs after 3 s.
            AppScreens.RunUntil(() => Host.FindView("btnAddToReport")?.IsShown ?? false);
            return session.Controller;
        }

        /// <summary>A view of the tab shown (ids repeat across tabs).</summary>
        private static T Shown<T>(string id) where T : View
            => Host.VisibleViews(Host.TopView).OfType<T>().First(v => v.Id == ResourceTable.IdOf("id", id));

        /// <summary>Init test, then play until the test has ended (Clear is offered).</summary>
        private void Run(string initButton)
        {
            Assert.True(Host.Tap(Shown<Button>(initButton)));
            AppScreens.RunUntil(() => Host.FindView("btnPlay").Enabled);
            Assert.True(Host.Tap(Host.FindView("btnPlay")));
            AppScreens.RunUntil(() => session.Controller.RoomState == StartStopClearStates._010);
            AppScreens.RunUntil(() => Host.FindView("btnClear").Enabled);
            Assert.True(Host.FindView("btnClear").Enabled);
        }

        // The test set is wired to a breaker that operates 40 ms after each open or close command and
        // keeps its position until the next: the open (O) and then O-CO with the dead times typed.
        [Fact]
        public void TheTimeTestRunsOnTheTestSetWithTheSeriesOutputsAndItsResultsGoIntoTheReport()
        {
            AMProSequencerController controller = OpenCBTest(true, "--trip-ms 40");
            TestSetSession.Tab("Time Test");
            Assert.Equal("Series", ((Spinner)Host.FindView("spBinOutput")).SelectedItem.ToString());

            Run("btnInitTestTimingTest");

            // Series: the close command on outputs 1 and 3, the open command on 2 and 4.
            var outputs = controller.HardwareData.BinaryOutputConfig.ContactDataList;
            Assert.Equal(new[] { "VcPlus", "VoPlus", "VcPlus", "VoPlus" }, Enumerable.Range(0, 4).Select(i => outputs[i].Target.ToString()));
            AppScreens.RunUntil(() => ((TextView)Host.FindView("txtCB_Serie1_A")).Text != "Not Tested");
            Assert.Equal("40.00 ms", ((TextView)Host.FindView("txtCB_Serie1_A")).Text);

            Button add = Shown<Button>("btnAddToReportTimingTest");
            Assert.True(Host.Tap(add));
            AppScreens.RunUntil(() => add.IsShown);
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveReport")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPopExportFileName"), "timing"));
            Assert.True(Host.Tap(Host.FindView("btnOkPopExport")));
            string pdf = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports", "timing.pdf");
            AppScreens.RunUntil(() => File.Exists(pdf) && Host.ShowingDialogs.Count == 0);

            string text = TestSetSession.ReportText(pdf);
            Assert.Contains("T_A: 40.00 ms", text);

            // O-CO (2): open, close 100 + 250 ms after the open command, open 60 ms after the close.
            // The rows: open and close times, O-C and C-O times, each phase; the C-O time is below
            // its 70 ms minimum, the open times within 100 ms. The C-O times' spread (0) is graded by the
            // close sync window (0 to 5 ms), not by the C-O time's window nor the open sync window (from
            // 1 ms here).
            TestSetSession.Tap("btnClear");
            controller.TestTemplate.CBtest.TestObject.CB_C_O_Tmin = 70e-3;
            controller.TestTemplate.CBtest.TestObject.CB_O_Sync_Tmin = 1e-3;
            controller.TestTemplate.CBtest.TestObject.CB_O_Tmax = 100e-3;
            Assert.True(Host.Pick((Spinner)Host.FindView("spTimingTest"), 5));
            MainLoop.RunPending();
            TestSetSession.Type("edtCB_O_CO_2_OpenTime1", "100");
            TestSetSession.Type("edtCB_O_CO_2_DeadTime1", "250");
            TestSetSession.Type("edtCB_O_CO_2_DeadTime2", "60");
            Run("btnInitTestTimingTest");
            AppScreens.RunUntil(() => ((TextView)Host.FindView("txtCB_Serie4_A")).Text != "Not Tested");
            foreach (var row in new[] { ("1", "40.00 ms"), ("2", "40.00 ms"), ("3", "350.0 ms"), ("4", "60.00 ms") })
                Assert.Equal(new[] { row.Item2, row.Item2, row.Item2 }, new[] { "A", "B", "C" }.Select(p => ((TextView)Host.FindView("txtCB_Serie" + row.Item1 + "_" + p)).Text));
            Assert.Equal(new[] { "Open", "Close", "Open Close", "Close Open" }, Enumerable.Range(1, 4).Select(r => ((TextView)Host.FindView("txtCB_Serie" + r + "Name")).Text));
            Assert.Equal(new[] { "ic_error_red", "ic_check_green" }, new[] { "imgSerie4_A", "imgSerie4_Sync" }.Select(id => ResourceTable.NameOf(Host.FindView(id).BackgroundResourceId)));
        }

        // Each Init test builds the frames of its test anew: the contact-resistance test and then the
        // minimum-voltage test (other frame counts) run on a test set wired to a breaker whose contacts
        // have 40 µΩ and which operates 700 ms into a state; the results are worked out from the run.
        [Fact]
        public void TheContactResistanceAndThenTheMinimumVoltageTestRunOnTheTestSet()
        {
            AMProSequencerController controller = OpenCBTest(true, "--contact-ohm 40e-6 --trip-ms 700");
            TestSetSession.Tab("Contact Resistance");
            Run("btnCB_contactRes_InitTest");
            // 50 A through 40 µΩ drop 2 mV; the test object's limits are 10 to 70 µΩ.
            AppScreens.RunUntil(() => ((TextView)Host.FindView("txtCB_contactRes_l1Assessment")).Text != "");
            Assert.Equal(new[] { "2.000", "mV", "Passed" }, new[] { "edtCB_contactRes_vDc", "edtCB_contactRes_vDc_unit", "txtCB_contactRes_l1Assessment" }.Select(id => ((TextView)Host.FindView(id)).Text));
            Assert.Equal(50, controller.TestTemplate.CBtest.ContactResistance.CR_IDC, 2);
            Assert.Equal(40e-6, controller.TestTemplate.CBtest.ContactResistance.Rmeas, 7);

            Assert.True(Host.Tap(Host.FindView("btnClear")));
            TestSetSession.Tab("Min Voltage");
            // Pulses from 20 V up in 5 V steps of 100 ms, 100 ms apart: the breaker operates in the
            // fourth, at 35 V.
            foreach (var field in new[] { ("edtFrom", "20"), ("edtTo", "80"), ("edtDeltaValue", "5"), ("edtDeltaTime", "100"), ("edtResetTime", "0.1") })
                TestSetSession.Type(field.Item1, field.Item2);
            Run("btnInitTest");

            Assert.Equal(controller.TestNear.FrameList.Count, controller.FinalTestInfo.FrameInfoList.Count);
            AppScreens.RunUntil(() => ((EditText)Host.FindView("edtMinVoltageActResult")).Text == "35.000");
            Assert.Equal("35.000", ((EditText)Host.FindView("edtMinVoltageActResult")).Text);
        }

        [Fact]
        public void TheTestObjectSavedAsAFileIsLoadedBack()
        {
            AMProSequencerController controller = OpenCBTest(false);
            var serial = (EditText)Host.FindView("edtSerialNumber");
            var openingMax = (EditText)Host.FindView("edtOpeningTimeTmax");
            var testedBy = (EditText)Host.FindView("edtTestedBy");
            // A field commits the whole test object when the keyboard closes; "Tested by" is typed last.
            void Enter(string serialNumber, string openingTimeMax, string tester)
            {
                Assert.True(Host.TypeText(serial, serialNumber));
                Assert.True(Host.TypeText(openingMax, openingTimeMax));
                Assert.True(Host.TypeText(testedBy, tester));
                MainLoop.RunPending();
                Assert.True(Host.PressImeAction(testedBy, ImeAction.Done));
                MainLoop.RunPending();
            }
            Enter("SN42", "45", "A. Tester");
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveAs")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPopSaveFileName"), "breaker"));
            Assert.True(Host.Tap(Host.FindView("btnOkPopSave")));
            string file = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Files", "breaker" + Constants.CBFileExtention);
            Assert.True(File.Exists(file));

            Enter("other", "30", "B. Other");
            // The load also redraws the Signal View in the background; it must land before this test's
            // controller is replaced by the next test's.
            TestSetSession.LoadFile("openReport", file, () => serial.Text == "SN42" && CBTestActivity.signalViewFragment.graph.Viewport.GetMaxX(true) > 0);
            Assert.Equal(new[] { "SN42", "45", "A. Tester" }, new[] { serial.Text, openingMax.Text, testedBy.Text });
            Assert.Equal(0.045, controller.TestTemplate.CBtest.TestObject.CB_O_Tmax, 9);
        }

        // Editing the test object keeps its test date (set only by the date picker otherwise).
        [Fact]
        public void TheTestDateIsKeptWhenTheTestObjectIsEdited()
        {
            AMProSequencerController controller = OpenCBTest(false);
            DateTime date = controller.TestTemplate.CBtest.TestObject.TestDateTime;
            var serial = (EditText)Host.FindView("edtSerialNumber");
            Assert.True(Host.TypeText(serial, "SN7"));
            MainLoop.RunPending();
            Assert.True(Host.PressImeAction(serial, ImeAction.Done));
            MainLoop.RunPending();
            Assert.Equal("SN7", controller.TestTemplate.CBtest.TestObject.SerialNumber);
            Assert.Equal(date, controller.TestTemplate.CBtest.TestObject.TestDateTime);
        }

        // A DC-ground tolerance below 1 % is shown in m% and kept in %; the short-circuit and DC-ground
        // checks saved as a file are both loaded back.
        [Fact]
        public void TheMinimumVoltageChecksAndToleranceSavedAsAFileAreLoadedBack()
        {
            AMProSequencerController controller = OpenCBTest(false);
            TestSetSession.Tab("Min Voltage");
            var shortCircuit = Shown<CheckBox>("chCheckShortCircuit");
            var dcGround = Shown<CheckBox>("chCheckDcGround");
            Assert.True(Host.Tap(shortCircuit));
            Assert.True(Host.Tap(dcGround));
            MainLoop.RunPending();
            TestSetSession.Type("edtDcGroundTolerance", "0.5");
            Assert.Equal(new[] { "500.00", "m%" }, new[] { "edtDcGroundTolerance", "edtDcGroundToleranceUnit" }.Select(id => ((EditText)Host.FindView(id)).Text));
            Assert.Equal(0.5, controller.TestTemplate.CBtest.MinimumVoltage.DCG_Tol, 9);

            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveAs")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPopSaveFileName"), "checks"));
            Assert.True(Host.Tap(Host.FindView("btnOkPopSave")));
            string file = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Files", "checks" + Constants.CBFileExtention);
            Assert.True(File.Exists(file));

            Assert.True(Host.Tap(shortCircuit));
            Assert.True(Host.Tap(dcGround));
            MainLoop.RunPending();
            TestSetSession.LoadFile("openReport", file, () => shortCircuit.Checked && CBTestActivity.signalViewFragment.graph.Viewport.GetMaxX(true) > 0);
            Assert.Equal(new[] { true, true }, new[] { shortCircuit.Checked, dcGround.Checked });
            Assert.Equal(new[] { true, true }, new[] { controller.TestTemplate.CBtest.MinimumVoltage.SC_Check, controller.TestTemplate.CBtest.MinimumVoltage.DCG_Check });
            Assert.Equal(0.5, controller.TestTemplate.CBtest.MinimumVoltage.DCG_Tol, 9);
        }

        // Close-open (CO): the current rows follow the operations, close first.
        [Fact]
        public void TheCloseOpenTestLabelsItsCurrentRowsCloseThenOpen()
        {
            OpenCBTest(true, "--trip-ms 40");
            TestSetSession.Tab("Time Test");
            Assert.True(Host.Pick((Spinner)Host.FindView("spTimingTest"), 3));
            MainLoop.RunPending();
            Run("btnInitTestTimingTest");
            AppScreens.RunUntil(() => ((TextView)Host.FindView("txtCB_Serie1_A")).Text != "Not Tested");
            Assert.Equal(new[] { "Close", "Open" }, new[] { "txtCB_Current1Label", "txtCB_Current2Label" }.Select(id => ((TextView)Host.FindView(id)).Text));
        }

        public void Dispose()
        {
            session?.Dispose();
        }
    }
}
