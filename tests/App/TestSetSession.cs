using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AMProAppLuncherController;
using Android.StandIn;
using LorroVan.AMProSequencer;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Helpers;
using QuareLia;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// A phone of its own (data and sdcard folders under the screens' temporary root) and, if asked, the
    /// app's controller as SplashActivity leaves it on the test-set stand-in: linked and syncing. Disposing
    /// leaves the screens (back to the main screen), stops the controller and the stand-in.
    /// </summary>
    public sealed class TestSetSession : IDisposable
    {
        private readonly string data = Host.DataDirectory, sdcard = Host.ExternalStorageDirectory;
        private DeviceProcess device;

        /// <param name="testType">The test type of the controller made when not on the test set.</param>
        /// <param name="deviceOptions">The stand-in's options (its simulated test object).</param>
        public TestSetSession(bool onTestSet, SequencerTestTypes testType = SequencerTestTypes.Normal, string deviceOptions = "")
        {
            string phone = Path.Combine(AppScreens.Folder.Root, "phone-" + Guid.NewGuid().ToString("N"));
            Host.DataDirectory = Path.Combine(phone, "data");
            Host.ExternalStorageDirectory = Path.Combine(phone, "sdcard");
            // The main screen copies the saved device address into the link.
            Settings.IPSettings = "127.0.0.1";
            Controller = AppScreens.Start(testType);
            if (!onTestSet)
                return;
            device = new DeviceProcess(deviceOptions);
            // The app's own controller: its timer thread hands the test set's replies on.
            SplashActivity.OwnerController = Controller = new AMProSequencerController(SequencerTestTypes.Normal);
            Controller.Server.AMTData.LanData.DeviceIP = "127.0.0.1";
            Controller.Server.AMTData.LanData.DevicePort = device.Port;
            Controller.Server.Connect();
            Controller.StartSyncTimerThread();
        }

        public AMProSequencerController Controller { get; }

        /// <summary>Opens a test screen from the main screen's start page (its button) and waits until the
        /// screen has built its pages (3 s) and shows the view.</summary>
        public static void Open(string startButton, string viewShown)
        {
            if (!(Host.CurrentActivity is global::PelsaTro.MainActivity))
                Host.Launch(typeof(global::PelsaTro.MainActivity));
            AppScreens.RunUntil(() => Host.FindView(startButton)?.IsShown ?? false);
            Assert.True(Host.Tap(Host.FindView(startButton)));
            AppScreens.RunUntil(() => Host.FindView(viewShown)?.IsShown ?? false);
        }

        /// <summary>Shows the tab of this title.</summary>
        public static void Tab(string title)
        {
            Assert.True(Host.Tap(Host.VisibleViews(Host.TopView).OfType<Android.Widget.TextView>().First(t => t.Text == title)));
            MainLoop.RunPending();
        }

        /// <summary>Taps a button once the screen (its status poll) has enabled it.</summary>
        public static void Tap(string id)
        {
            AppScreens.RunUntil(() => Host.FindView(id).Enabled);
            Assert.True(Host.FindView(id).Enabled);
            Assert.True(Host.Tap(Host.FindView(id)));
            MainLoop.RunPending();
        }

        /// <summary>Types into a field and ends with the keyboard's Done key.</summary>
        public static void Type(string id, string text)
        {
            var field = (Android.Widget.EditText)Host.FindView(id);
            Assert.True(Host.TypeText(field, text));
            Assert.True(Host.PressImeAction(field, Android.Views.InputMethods.ImeAction.Done));
            MainLoop.RunPending();
        }

        /// <summary>Answers the file picker with this file, picks the menu item that opens it and waits until
        /// it is <paramref name="loaded"/>.</summary>
        public static void LoadFile(string menuItem, string file, Func<bool> loaded)
        {
            Plugin.FilePicker.FilePickerImplementation.PathAnswer = () => Task.FromResult(file);
            try
            {
                Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", menuItem)));
                AppScreens.RunUntil(loaded);
            }
            finally
            {
                Plugin.FilePicker.FilePickerImplementation.PathAnswer = null;
            }
        }

        /// <summary>The text of every page of an exported report.</summary>
        public static string ReportText(string pdf)
        {
            var report = new Syncfusion.Pdf.Parsing.PdfLoadedDocument(new MemoryStream(File.ReadAllBytes(pdf)));
            return string.Concat(Enumerable.Range(0, report.PageCount).Select(i => report.Pages[i].ExtractText()));
        }

        public void Dispose()
        {
            // The screen's back: the Quick test goes to the main screen, the Sequencer test finishes.
            for (int i = 0; i < 3 && Host.ShowingDialogs.Count > 0; i++)
                Host.Back();
            Android.App.Activity screen = Host.CurrentActivity;
            if (screen != null && !(screen is global::PelsaTro.MainActivity))
            {
                Host.Back();
                AppScreens.RunUntil(() => Host.CurrentActivity != screen);
            }
            global::PelsaTro.MainActivity.Instance?.AbortThread();
            Controller.DisposeThreads = true;
            AppLuncherController.Instance.Communication.DisconnectAll();
            device?.Dispose();
            Host.DataDirectory = data;
            Host.ExternalStorageDirectory = sdcard;
        }
    }
}
