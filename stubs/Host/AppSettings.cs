// The app's device address, set by the host before the launcher starts (the app's defaults name an
// address of the test set's own network; the host points them at the device stand-in on 127.0.0.1).
// The app reads it from two places:
// - the controller (SplashActivity's AMProSequencerController) connects to SWS.Settings.AMTDataList[0].LanData,
//   which it loads from the SWS file under the app's folder Constants.Path_Rooming (SplashActivity sets that
//   folder to Personal/Roaming/, which it is here too);
// - MainActivity and the connection dialogs copy the app's Settings.IPSettings/PortSettings (Plugin.Settings)
//   into that LanData.
using System;
using System.IO;
using PelsaTro.SRC.Helpers;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Global;

namespace AppHost
{
    public static partial class Program
    {
        /// <summary>Sets the app's device address to 127.0.0.1:port before it starts.</summary>
        private static void PointAppAtDevice(int port)
        {
            Constants.Path_Rooming = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                + Path.DirectorySeparatorChar + "Roaming" + Path.DirectorySeparatorChar;
            SWS sws = SWS.Settings;
            if (File.Exists(sws.SWS_FilePath))
                sws.Load();
            sws.AMTDataList[0].LanData.DeviceIP = "127.0.0.1";
            sws.AMTDataList[0].LanData.DevicePort = port;
            sws.Save();

            Settings.IPSettings = "127.0.0.1";
            Settings.PortSettings = port;
        }
    }
}
