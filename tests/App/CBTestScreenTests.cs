using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AMProAppLuncherController;
using Android.StandIn;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.AMProSequencer;
using LorroVan.General;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Helpers;
using QuareLia;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The circuit-breaker test screen (start page: CB test) on the app's controller: its tests run on
    /// the test-set stand-in (no breaker is wired to it, so no contact ever moves), the results go into
    /// the report, and the test object is saved and loaded, with the phone's folders of its own.
    /// </summary>
    [Collection("App screens")]
    public class CBTestScreenTests : IDisposable
    {
        private readonly string phone = Path.Combine(AppScreens.Folder.Root, "cb-" + Guid.NewGuid().ToString("N"));
        private readonly string data = Host.DataDirectory, sdcard = Host.ExternalStorageDirectory;
        private DeviceProcess device;
        private AMProSequencerController controller;

        public CBTestScreenTests()
        {
            Host.DataDirectory = Path.Combine(phone, "data");
            Host.ExternalStorageDirectory = Path.Combine(phone, "sdcard");
            // The main screen, where the tests go back to, copies the saved device address into the link.
            Settings.IPSettings = "127.0.0.1";
        }

        /// <summary>The controller as SplashActivity leaves it: linked to the test set, syncing.</summary>
        private void StartOnTestSet()
        {
            device = new DeviceProcess();
            AppScreens.Start(SequencerTestTypes.CB);
            // The app's own controller: its timer thread hands the test set's replies on.
            SplashActivity.OwnerController = controller = new AMProSequencerController(SequencerTestTypes.Normal);
            controller.Server.AMTData.LanData.DeviceIP = "127.0.0.1";
            controller.Server.AMTData.LanData.DevicePort = device.Port;
            controller.Server.Connect();
            controller.StartSyncTimerThread();
        }

        private static void OpenCBTest()
        {
            Host.Launch(typeof(CBTestActivity));
            // The screen builds its tabs after 3 s.
            AppScreens.RunUntil(() => Host.FindView("btnAddToReport")?.IsShown ?? false);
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
            AppScreens.RunUntil(() => controller.RoomState == StartStopClearStates._010);
            AppScreens.RunUntil(() => Host.FindView("btnClear").Enabled);
            Assert.True(Host.FindView("btnClear").Enabled);
        }

        [Fact]
        public void TheTimeTestRunsOnTheTestSetWithTheSeriesOutputsAndItsResultsGoIntoTheReport()
        {
            StartOnTestSet();
            OpenCBTest();
            TestSetSession.Tab("Time Test");
            Assert.Equal("Series", ((Spinner)Host.FindView("spBinOutput")).SelectedItem.ToString());

            Run("btnInitTestTimingTest");

            // Series: the close command on outputs 1 and 3, the open command on 2 and 4.
            var outputs = controller.HardwareData.BinaryOutputConfig.ContactDataList;
            Assert.Equal(new[] { "VcPlus", "VoPlus", "VcPlus", "VoPlus" }, Enumerable.Range(0, 4).Select(i => outputs[i].Target.ToString()));
            AppScreens.RunUntil(() => ((TextView)Host.FindView("txtCB_Serie1_A")).Text != "Not Tested");
            Assert.Equal("na", ((TextView)Host.FindView("txtCB_Serie1_A")).Text);
            Assert.Equal(TestState.Failed, controller.TestTemplate.CBtest.TimingTest.State_Serie1_A);

            Button add = Shown<Button>("btnAddToReportTimingTest");
            Assert.True(Host.Tap(add));
            AppScreens.RunUntil(() => add.IsShown);
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveReport")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPopExportFileName"), "timing"));
            Assert.True(Host.Tap(Host.FindView("btnOkPopExport")));
            string pdf = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports", "timing.pdf");
            AppScreens.RunUntil(() => File.Exists(pdf) && Host.ShowingDialogs.Count == 0);

            var report = new Syncfusion.Pdf.Parsing.PdfLoadedDocument(new MemoryStream(File.ReadAllBytes(pdf)));
            string text = string.Concat(Enumerable.Range(0, report.PageCount).Select(i => report.Pages[i].ExtractText()));
            Assert.Contains("T_A: na", text);
        }

        // Each Init test builds the frames of its test anew: the contact-resistance test and then the
        // minimum-voltage test (other frame counts) run on the test set and show their results.
        [Fact]
        public void TheContactResistanceAndThenTheMinimumVoltageTestRunOnTheTestSet()
        {
            StartOnTestSet();
            OpenCBTest();
            TestSetSession.Tab("Contact Resistance");
            Run("btnCB_contactRes_InitTest");
            AppScreens.RunUntil(() => ((TextView)Host.FindView("txtCB_contactRes_l1Assessment")).Text != "");
            Assert.Equal("Not Tested", ((TextView)Host.FindView("txtCB_contactRes_l1Assessment")).Text);

            Assert.True(Host.Tap(Host.FindView("btnClear")));
            TestSetSession.Tab("Min Voltage");
            Run("btnInitTest");

            Assert.Equal(controller.TestNear.FrameList.Count, controller.FinalTestInfo.FrameInfoList.Count);
            AppScreens.RunUntil(() => ((EditText)Host.FindView("edtMinVoltageActResult")).Text == "0.000");
            Assert.Equal("0.000", ((EditText)Host.FindView("edtMinVoltageActResult")).Text);
        }

        [Fact]
        public void TheTestObjectSavedAsAFileIsLoadedBack()
        {
            controller = AppScreens.Start(SequencerTestTypes.CB);
            OpenCBTest();
            var serial = (EditText)Host.FindView("edtSerialNumber");
            var openingMax = (EditText)Host.FindView("edtOpeningTimeTmax");
            // A value field commits the whole test object when the keyboard closes.
            void Enter(string serialNumber, string openingTimeMax)
            {
                Assert.True(Host.TypeText(serial, serialNumber));
                Assert.True(Host.TypeText(openingMax, openingTimeMax));
                MainLoop.RunPending();
                Assert.True(Host.PressImeAction(openingMax, ImeAction.Done));
                MainLoop.RunPending();
            }
            Enter("SN42", "45");
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveAs")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPopSaveFileName"), "breaker"));
            Assert.True(Host.Tap(Host.FindView("btnOkPopSave")));
            string file = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Files", "breaker" + Constants.CBFileExtention);
            Assert.True(File.Exists(file));

            Enter("other", "30");
            Plugin.FilePicker.FilePickerImplementation.PathAnswer = () => Task.FromResult(file);
            try
            {
                Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "openReport")));
                AppScreens.RunUntil(() => serial.Text == "SN42");
            }
            finally
            {
                Plugin.FilePicker.FilePickerImplementation.PathAnswer = null;
            }
            Assert.Equal(new[] { "SN42", "45" }, new[] { serial.Text, openingMax.Text });
            Assert.Equal(0.045, controller.TestTemplate.CBtest.TestObject.CB_O_Tmax, 9);
        }

        public void Dispose()
        {
            // Back to the main screen, whose status loop ends only when the app leaves it.
            if (Host.CurrentActivity is CBTestActivity)
            {
                Host.Back();
                AppScreens.RunUntil(() => Host.CurrentActivity is global::PelsaTro.MainActivity);
                global::PelsaTro.MainActivity.Instance?.AbortThread();
            }
            if (controller != null)
                controller.DisposeThreads = true;
            AppLuncherController.Instance.Communication.DisconnectAll();
            device?.Dispose();
            Host.DataDirectory = data;
            Host.ExternalStorageDirectory = sdcard;
        }
    }
}
