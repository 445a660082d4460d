using System;
using System.IO;
using Android.StandIn;
using LorroVan.AMProSequencer;
using PelsaTro.SRC.Activities.Splash;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The app's screens run in this process on the Android stand-in over SplashActivity's controller,
    /// whose device link is the process-wide AppLuncherController device the device tests use, and with
    /// the stand-in's process-wide resources and activity stack: they run alone, one after another,
    /// with the app's folder (Constants.Path_Rooming) in a temporary root deleted after them.
    /// </summary>
    [CollectionDefinition("App screens", DisableParallelization = true)]
    public class AppScreens : ICollectionFixture<AppScreens.Folder>
    {
        public sealed class Folder : IDisposable
        {
            public static readonly string Root = Path.Combine(Path.GetTempPath(), "app-screens-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

            public void Dispose()
            {
                if (Directory.Exists(Root))
                    Directory.Delete(Root, true);
            }
        }

        /// <summary>The app's resources, Xamarin.Forms and a new sequencer controller (no timers, not
        /// connected), as SplashActivity leaves them for the screens.</summary>
        public static AMProSequencerController Start(SequencerTestTypes testType)
        {
            ResourceTable.ResourceClass = typeof(global::PelsaTro.Resource);
            ResourceTable.ResourceDirectory = Path.Combine(AppFolder(), "Resources");
            ResourceTable.AssetsDirectory = Path.Combine(AppFolder(), "Assets");
            Constants.Path_Rooming = Folder.Root;
            Xamarin.Forms.Forms.Init(null, null);
            return SplashActivity.OwnerController = new AMProSequencerController(testType, null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
        }

        /// <summary>The app's project folder (PelsaTro) of the repository the tests were built in.</summary>
        public static string AppFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "PelsaTro.sln")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "PelsaTro");
        }

        /// <summary>Runs the main loop until <paramref name="done"/> (at most <paramref name="limit"/> ms).</summary>
        public static void RunUntil(Func<bool> done, int limit = 20000)
        {
            for (int waited = 0; waited < limit && !done(); waited += 100)
                MainLoop.RunFor(100);
        }
    }
}
