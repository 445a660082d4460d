using System;
using System.IO;
using AMProAppLuncherController;
using Android.StandIn;
using Android.Widget;
using PelsaTro.SRC.Activities.Navigation;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Helpers;
using QuareLia;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The preferences screen (drawer: Preferences, or opened by the main screen when the test set's
    /// firmware differs from the program) against the test-set stand-in on a free loopback port, with
    /// the app's settings in a phone folder of its own.
    /// </summary>
    [Collection("App screens")]
    public class PreferencesTests : IDisposable
    {
        private readonly string phone = Path.Combine(AppScreens.Folder.Root, "phone-" + Guid.NewGuid().ToString("N"));
        private readonly string data = Host.DataDirectory;
        private DeviceProcess device;

        public PreferencesTests()
        {
            Host.DataDirectory = phone;
        }

        /// <summary>Back to the main screen, whose status loop ends only when the app leaves it.</summary>
        private static void BackToMain()
        {
            Host.Back();
            AppScreens.RunUntil(() => Host.CurrentActivity is global::PelsaTro.MainActivity);
            global::PelsaTro.MainActivity.Instance.AbortThread();
        }

        [Fact]
        public void TheTypedAddressIsConnectedAndTheAppliedDCVoltageReachesTheTestSet()
        {
            int port = (device = new DeviceProcess()).Port;
            Settings.IPSettings = "127.0.0.1";
            AMTDeviceController server = AppScreens.Start(SequencerTestTypes.Normal).Server;
            Host.Launch(typeof(PreferencesActivity));
            MainLoop.RunPending();

            Assert.True(Host.TypeText((EditText)Host.FindView("edtPort"), port.ToString()));
            Assert.True(Host.Tap(Host.FindView("btnConnect")));
            AppScreens.RunUntil(() => server.IsConnectedAndNotBusy);
            Assert.True(Host.TypeText((EditText)Host.FindView("edtVDC"), "110"));
            Assert.True(Host.Tap(Host.FindView("btnVDCApply")));
            // The test set reports its DC voltage in every sync.
            AppScreens.RunUntil(() => server.RecivePacketData.DC_Value == 110);

            Assert.Equal(110, server.RecivePacketData.DC_Value);
            // Both are kept in the app's settings for the next start.
            Assert.Equal(port, Settings.PortSettings);
            Assert.Equal(110, Settings.VDCSettings);
            BackToMain();
        }

        // The third octet mistyped as 5 is put right to 0, and the port is cleared: Connect is tapped while
        // the port still has the focus.
        [Fact]
        public void AZeroOctetIsKeptAndAPortLeftEmptyConnectsOnTheSavedPort()
        {
            int port = (device = new DeviceProcess()).Port;
            Settings.IPSettings = "127.0.0.1";
            Settings.PortSettings = port;
            AMTDeviceController server = AppScreens.Start(SequencerTestTypes.Normal).Server;
            Host.Launch(typeof(PreferencesActivity));
            MainLoop.RunPending();

            Assert.True(Host.TypeText((EditText)Host.FindView("edtIPConnect3"), "5"));
            Assert.True(Host.TypeText((EditText)Host.FindView("edtIPConnect4"), "1"));
            Assert.True(Host.TypeText((EditText)Host.FindView("edtIPConnect3"), "0"));
            Assert.True(Host.TypeText((EditText)Host.FindView("edtIPConnect4"), "1"));
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPort"), ""));
            Assert.True(Host.Tap(Host.FindView("btnConnect")));
            AppScreens.RunUntil(() => server.IsConnectedAndNotBusy);

            Assert.True(server.IsConnectedAndNotBusy);
            Assert.Equal("127.0.0.1", Settings.IPSettings);
            Assert.Equal(port, Settings.PortSettings);
            Host.Back(); // the keyboard
            BackToMain();
        }

        [Fact]
        public void AnOlderFirmwareIsFlashedWithTheBundledImageAndTheTestSetThenRunsTheProgramsVersion()
        {
            string version = Constants.VersionOfSoftwareInt.ToString();
            Settings.IPSettings = "127.0.0.1";
            Settings.PortSettings = (device = new DeviceProcess("--version 999 --image-version " + version)).Port;
            AMTDeviceController server = AppScreens.Start(SequencerTestTypes.Normal).Server;
            // As SplashActivity: the link is made before the main screen opens.
            server.AMTData.LanData.DevicePort = Settings.PortSettings;
            server.Connect();
            Host.Launch(typeof(global::PelsaTro.MainActivity));

            // The main screen sees the other version and opens the preferences, which flash the image.
            AppScreens.RunUntil(() => Host.CurrentActivity is PreferencesActivity);
            // Flashing takes a while on a busy machine.
            AppScreens.RunUntil(() => server.RecivePacketData.DeviceVersion == version && !server.InFlashMode, 90000);

            Assert.Equal(version, server.RecivePacketData.DeviceVersion);
            BackToMain();
        }

        public void Dispose()
        {
            AppLuncherController.Instance.Communication.DisconnectAll();
            device?.Dispose();
            Host.DataDirectory = data;
        }
    }
}
