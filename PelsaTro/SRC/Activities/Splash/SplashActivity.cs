/*
 * Runs the launcher screen, which reveals eight words one by one on a background thread and waits
 * two seconds. It then walks the user through the write, read and Internet permission requests,
 * one at a time. Each grant comes back through OnRequestPermissionsResult into
 * CheckAppPermissions, which asks for the next missing permission. When none is missing,
 * CheckAppPermissions stops the word thread, builds the shared sequencer controller through
 * CreateNewControllerAsync, opens MainActivity and closes the splash. The static OwnerController
 * outlives this activity, and firstWord is read and changed only inside main-thread callbacks.
 */
using Android.App;
using Android.Views;
using Android.Content;
using System.Threading.Tasks;
using PelsaTro.SRC.Activities.Navigation;
using Android.Widget;
using Android.Content.PM;
using QuareLia;
using LorroVan.AMProSequencer;
using Android;
using Android.OS;
using Android.Runtime;
using System.Threading;
using System.Timers;
using Android.Support.V4.App;
using Android.Support.V4.Content;

namespace PelsaTro.SRC.Activities.Splash
{
    [Activity(Label = "Elvotec", MainLauncher = true)]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// Request codes let OnRequestPermissionsResult tell which dialog answered. The Internet
        /// request also passes 1, so its result is handled in the same branch as a write result.
        /// </summary>
        static readonly int REQUEST_EXTERANL_WRITE = 1;
        static readonly int REQUEST_EXTERANL_READ = 2;
        /// <summary>
        /// Static, so the controller stays reachable after this activity finishes.
        /// CreateNewControllerAsync assigns it only while it is still null.
        /// </summary>
        public static AMProSequencerController OwnerController;
        TextView txtFirst, txtSecond, txtThird, txtFourth, txtFifth, txtSixth
            , txtSeventh, txtEighth;
        Thread ElvotecTyping;
        /// <summary>
        /// Index of the next word to reveal, from 0 to 7. It stops at 7, so later ticks only keep
        /// the eighth word visible.
        /// </summary>
        int firstWord = 0;
        int counterForAutoSave;
        public static string gc = "";
        TextView text_gc;

        /// <summary>
        /// Each of these properties queries the grant state again on every get, so the value
        /// reflects the latest dialog answer.
        /// </summary>
        public bool ReadPermission
        {
            get
            {
                bool Is_Granted = ContextCompat.CheckSelfPermission(Android.App.Application.Context,
                    Manifest.Permission.ReadExternalStorage) == Permission.Granted;
                return Is_Granted;
            }
        }

        public bool WritePermission
        {
            get
            {
                bool Is_Granted = ContextCompat.CheckSelfPermission(Android.App.Application.Context,
                    Manifest.Permission.WriteExternalStorage) == Permission.Granted;
                return Is_Granted;
            }
        }
        public bool Internet
        {
            get
            {
                bool Is_Granted = ContextCompat.CheckSelfPermission(Android.App.Application.Context,
                    Manifest.Permission.Internet) == Permission.Granted;
                return Is_Granted;
            }
        }
        /// <summary>
        /// Returns the external storage directory only when that storage is emulated, and the empty
        /// string otherwise.
        /// </summary>
        public string Root
        {
            get
            {
                string result = "";

                if (Android.OS.Environment.IsExternalStorageEmulated)
                {
                    result = Android.OS.Environment.ExternalStorageDirectory.ToString();
                }

                return result;
            }
        }

        /// <summary>
        /// This method is async void, so the two-second await hands control back to Android, and
        /// the permission check resumes afterwards on the UI thread.
        /// </summary>
        protected override async void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            // App Start
            RequestedOrientation = ScreenOrientation.Portrait;
            base.OnCreate(savedInstanceState);

            // Xamarin.Forms is initialized here because the typing thread posts its view updates
            // through Xamarin.Forms.Device.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            SetContentView(Resource.Layout.Splash);

            // The new flags are ORed into the current visibility so that flags already set are
            // kept. ImmersiveSticky lets the system bars reappear briefly on a swipe and then hide
            // again.
            var uiOptions = (int)Window.DecorView.SystemUiVisibility;
            uiOptions |= (int)SystemUiFlags.LowProfile;
            uiOptions |= (int)SystemUiFlags.Fullscreen;
            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.ImmersiveSticky;
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;

            ProgressBar spinKit = (ProgressBar)FindViewById(Resource.Id.spin_kit);
            txtFirst = FindViewById<TextView>(Resource.Id.txtFirstWord);
            txtSecond = FindViewById<TextView>(Resource.Id.txtSecondWord);
            txtThird = FindViewById<TextView>(Resource.Id.txtThirdWord);
            txtFourth = FindViewById<TextView>(Resource.Id.txtFourthWord);
            txtFifth = FindViewById<TextView>(Resource.Id.txtFifth);
            txtSixth = FindViewById<TextView>(Resource.Id.txtSixth);
            txtSeventh = FindViewById<TextView>(Resource.Id.txtSeventh);
            txtEighth = FindViewById<TextView>(Resource.Id.txtEighth);
            text_gc = FindViewById<TextView>(Resource.Id.text_gc);

            // The thread starts before the delay so the words begin appearing while the spinner
            // runs.
            ElvotecTyping = new Thread(ElvotecIsTypying);
            ElvotecTyping.Start();

            spinKit.IndeterminateDrawable = new Com.Github.Talravan.Android.Spinkit.Style.MultiplePulse();
            
            // Keeps the splash on screen for at least two seconds before any permission dialog or
            // startup work.
            await Task.Delay(2000);

            CheckAppPermissions();
        }

        /// <summary>
        /// Runs on its own thread and sleeps 150 ms between ticks, revealing one word per tick.
        /// Eight ticks, about 1.2 s, show all the words. The loop ends only when the thread is
        /// aborted.
        /// </summary>
        void ElvotecIsTypying()
        {
            while (true)
            {
                // Views may only be changed on the main thread, so each tick is posted there.
                // Because firstWord changes only inside these callbacks, two ticks never update it
                // at the same time.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    switch (firstWord)
                    {
                        case 0:
                            txtFirst.Visibility = ViewStates.Visible;
                            firstWord++;
                            break;
                        case 1:
                            txtSecond.Visibility = ViewStates.Visible;
                            firstWord++;
                            break;
                        case 2:
                            txtThird.Visibility = ViewStates.Visible;
                            firstWord++;
                            break;
                        case 3:
                            txtFourth.Visibility = ViewStates.Visible;
                            firstWord++;
                            break;
                        case 4:
                            txtFifth.Visibility = ViewStates.Visible;
                            firstWord++;
                            break;
                        case 5:
                            txtSixth.Visibility = ViewStates.Visible;
                            firstWord++;
                            break;
                        case 6:
                            txtSeventh.Visibility = ViewStates.Visible;
                            firstWord++;
                            break;
                        case 7:
                            txtEighth.Visibility = ViewStates.Visible;
                            break;
                    }
                });

                Thread.Sleep(150);
            }

        }

        /// <summary>
        /// The body runs on the thread pool so folder setup and the server connection do not block
        /// the UI. Callers await it before opening MainActivity. If either storage permission is
        /// missing, it calls CheckAppPermissions and creates nothing.
        /// </summary>
        public async Task CreateNewControllerAsync(SequencerTestTypes testType)
        {
            await Task.Run(async () =>
            {

                if (ReadPermission && WritePermission)
                {
                    // The path ends with a separator so file names can be appended directly. It is
                    // set on every call with both storage permissions, even when the controller
                    // already exists.
                    QuareLia.DataManager.Constants.Path_Rooming =
                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) +
                        System.IO.Path.DirectorySeparatorChar + "Roaming" + System.IO.Path.DirectorySeparatorChar;

                    if (OwnerController == null)
                    {
                        Utilities.ValidateApplicationFolders();
                        OwnerController = new LorroVan.AMProSequencer.AMProSequencerController(testType);
                        OwnerController.StartSyncTimerThread();
                        OwnerController.Server.Connect();
                        // Removing the handler before adding it keeps a single subscription on the
                        // shared launcher instance, even if this block runs again.
                        AMProAppLuncherController.AppLuncherController.Instance.Change -= Instance_Change;
                        AMProAppLuncherController.AppLuncherController.Instance.Change += Instance_Change;
                    }
                }
                else
                {
                    CheckAppPermissions();
                }
            });
        }

        void Instance_Change(object sender, AMProAppLuncherController.AppLuncherControllerChangeEventArgs e)
        {
            switch (e.Type)
            {
                case AMProAppLuncherController.AppLuncherControllerChangeEventArgs.Types.ServerStatusErrorMessageText:
                    break;
                case AMProAppLuncherController.AppLuncherControllerChangeEventArgs.Types.ServerInductionCodeText:
                    break;
                case AMProAppLuncherController.AppLuncherControllerChangeEventArgs.Types.ServerConnectButtonCaption:
                    break;
                case AMProAppLuncherController.AppLuncherControllerChangeEventArgs.Types.LatestProductVersion:
                    break;
                case AMProAppLuncherController.AppLuncherControllerChangeEventArgs.Types.EducationStartLINKCaption:
                    break;
                case AMProAppLuncherController.AppLuncherControllerChangeEventArgs.Types.CurrentVersionInfo:
                    break;
            }
        }

        /// <summary>
        /// This method is async void so permission callbacks can call it without awaiting. Below
        /// API 23, permissions are granted at install time, so startup goes ahead at once.
        /// </summary>
        async void CheckAppPermissions()
        {
            if ((int)Build.VERSION.SdkInt < 23)
            {
                ElvotecTyping.Abort();

                await CreateNewControllerAsync(SequencerTestTypes.Normal);

                StartActivity(typeof(MainActivity));
                Finish();
            }
            else
            {
                // Only one permission is requested per pass, in the order write, read, Internet.
                // The result callback calls this method again to reach the next one.
                if (!WritePermission)
                {
                    ActivityCompat.RequestPermissions(this,
                            new string[] { Android.Manifest.Permission.WriteExternalStorage },
                            REQUEST_EXTERANL_WRITE);
                }
                else if (!ReadPermission)
                {
                    ActivityCompat.RequestPermissions(this,
                          new string[] { Android.Manifest.Permission.ReadExternalStorage },
                          REQUEST_EXTERANL_READ);
                }

                else if (!Internet)
                {
                    ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Internet } , 1);
                }

                else
                {
                    // The typing thread is stopped first so it no longer posts to the views of an
                    // activity that is about to finish.
                    ElvotecTyping.Abort();

                    await CreateNewControllerAsync(SequencerTestTypes.Normal);

                    // Finish removes the splash from the back stack, so pressing Back in
                    // MainActivity does not return here.
                    StartActivity(typeof(MainActivity));
                    Finish();
                }
            }
        }

        /// <summary>
        /// A grant brings the flow back to CheckAppPermissions, which asks for the next missing
        /// permission (from API 26 a grant covers only the permission asked for) or goes on to
        /// startup.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == REQUEST_EXTERANL_WRITE || requestCode == REQUEST_EXTERANL_READ)
            {
                // An empty grantResults array means the request was interrupted, and that case is
                // handled like a denial.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    CheckAppPermissions();
                }
                else
                {
                    // After a denial, the user is asked again at once. If the system will no longer
                    // show the dialog, the splash screen closes instead.
                    Toast.MakeText(this, "Special permissions denied!!!", ToastLength.Short).Show();

                    if (permissions.Length == 0 || ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]))
                    {
                        CheckAppPermissions();
                    }
                    else
                    {
                        ElvotecTyping.Abort();
                        Finish();
                    }
                }
            }

            // The base implementation is called for every request code, including codes this
            // method does not handle.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }



    }
}
