// The start of the app: plays Android's part for the app (PelsaTro) on the Android stand-in (Android.StandIn.Host
// and MainLoop do the activity manager and the main thread): starts the launcher activity as the home
// screen does, runs the main loop, answers the permission dialogs and the file picker as the person says,
// prints the screen shown and takes typed commands (Commands.cs; `help` lists them).
// Before the launcher starts, the app's device address is set to the test-set stand-in on 127.0.0.1.
// Usage: mono AppHost.exe --device-port N [--data DIR] [--sdk N]
//   --device-port: port of the device stand-in (DeviceStandIn.exe) on 127.0.0.1.
//   --data: the phone's folder for the app (shared_prefs/, sdcard/ …); default "data" beside AppHost.exe.
//           Start mono with HOME=DIR/files: the app keeps its own files under SpecialFolder.Personal,
//           on Android the app's files/ folder (start.sh does so).
//   --sdk:  the Android API level the phone reports (default 25, Android 7.1).
// The launcher is the app's activity marked [Activity(MainLauncher = true)]. Commands come from the
// terminal (or a pipe); the end of the input quits.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Android.OS;
using Android.StandIn;
using Plugin.FilePicker;

namespace AppHost
{
    public static partial class Program
    {
        private static readonly object output = new object();

        internal static bool Quit { get; set; }

        /// <summary>The app assembly.</summary>
        internal static Assembly App => typeof(PelsaTro.MainActivity).Assembly;

        public static int Main(string[] args)
        {
            int port = 0, sdk = 25;
            string data = Host.DataDirectory;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--device-port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--sdk": sdk = int.Parse(args[i + 1]); break;
                    default: port = 0; i = args.Length; break;
                }
            }
            if (port <= 0 || args.Length % 2 != 0)
            {
                Console.Error.WriteLine("usage: AppHost.exe --device-port N [--data DIR] [--sdk N]");
                return 2;
            }

            Host.DataDirectory = Path.GetFullPath(data);
            Host.ExternalStorageDirectory = Path.Combine(Host.DataDirectory, "sdcard");
            Host.SdkInt = (BuildVersionCodes)sdk;
            Type launcher = Host.FindLauncher(App);
            PointAppAtDevice(port);

            Host.PermissionAnswer = Commands.AskPermission;
            FilePickerImplementation.PathAnswer = Commands.AskFile;
            Host.ToastShown += t => Say("[toast] " + t.Text);
            Host.ExternalIntentStarted += intent => Say("[intent] " + intent + " (not an activity of the app: nothing opens)");
            Host.ActivityResumed += a => Screen.ShowSoon();
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Say("[crash] " + e.ExceptionObject);

            MainLoop.Attach();
            Say("Starting " + launcher.Name + " (Android API " + sdk + ", device stand-in at 127.0.0.1:" + port + "). Type `help` for the commands.");
            Host.Launch(launcher);
            new Thread(Commands.Read) { IsBackground = true, Name = "terminal" }.Start();
            while (!Quit)
            {
                RunOnce(100);
                Screen.TellNewAlerts();
            }
            System.Environment.Exit(0);
            return 0;
        }

        /// <summary>One turn of the main loop. An exception of the app's code on the main thread is an app
        /// crash: it is printed and the loop goes on, so the rest of the session can still be used.</summary>
        internal static void RunOnce(int timeoutMillis)
        {
            try
            {
                MainLoop.RunOne(timeoutMillis);
            }
            catch (Exception e)
            {
                Say("[crash] (on a phone the app would close here) " + e);
            }
        }

        internal static void Say(string text)
        {
            lock (output)
            {
                Console.WriteLine(text);
                Console.Out.Flush();
            }
        }
    }
}
