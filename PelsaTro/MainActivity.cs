/*
 * Builds the app's main screen: a toolbar with a navigation drawer, a one-page fragment pager, a
 * version label, and a connection icon that opens a dialog for editing the device IP and port.
 * Saved values in Settings are copied into SplashActivity.OwnerController.Server.AMTData by
 * InitApp before a background thread starts polling. That thread posts a UI update every 100 ms,
 * recolouring the icon from Server.IsConnected and opening PreferencesActivity once when the
 * connected device reports a different version. The polling thread is aborted before each drawer
 * navigation and in OnDestroy, and OnResume starts a new one when the old one is no longer alive.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Plugin.Permissions;
using Android.Graphics;
using Android.Preferences;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Util;
using Android.Views.InputMethods;
using Java.Lang;
using PelsaTro.SRC.Fragments.Main;
using Android.Support.V7.Widget;
using PelsaTro.SRC.Activities.Splash;
using System.Threading.Tasks;
using PelsaTro.SRC.Helpers;
using PelsaTro.SRC.Activities.Navigation;

namespace PelsaTro
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme")]

    public class MainActivity : Android.Support.V7.App.AppCompatActivity
    {
        /// <summary>
        /// Set in OnCreate to the most recently created instance, so other code can reach the
        /// running activity statically.
        /// </summary>
        public static MainActivity Instance;

        /// <summary>
        /// Lets the version check in CheckConnectionStatus redirect only once. It is cleared on the
        /// UI thread by the first redirect, so later queued updates see false.
        /// </summary>
        bool isUpdateHardware = true;

        DrawerLayout drawerLayout;

        #region  Connection Dialog
        private NavigationView navigationView;
        private TextView tvVersion;
        /// <summary>
        /// Pages for the ViewPager. The adapter keeps the same array and hands these instances out
        /// as they are.
        /// </summary>
        private Android.Support.V4.App.Fragment[] fragmentList;
        private EditText edtIPConnect1Dialog;
        private EditText edtIPConnect2Dialog;
        private EditText edtIPConnect3Dialog;
        private EditText edtIPConnect4Dialog;
        private EditText edtPortDialog;
        private Button btnConnectDialog;
        private Button btnDisconnectDialog;
        private Button btnRefreshConnectionDialog;
        private Button btnErrorDialog;
        private ImageView imgCloseDialog;


        private TextView text_gc;


        /// <summary>
        /// Replaced by a new Dialog on every icon click; the dialog field references below are
        /// rebound to the newest one.
        /// </summary>
        private Dialog connectionDialog;
        #endregion


        private ImageView imgConnection;

        /// <summary>
        /// Background loop that is created in InitApp and replaced in OnResume. AbortThread
        /// dereferences it, so InitApp must have run first.
        /// </summary>
        private System.Threading.Thread checkConnection;

        /// <summary>
        /// Sets up the views and drawer, wires the connection dialog, then calls InitApp last so
        /// the settings are applied before polling begins.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Fixes the screen to portrait before base.OnCreate and before the layout is inflated.
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            base.OnCreate(savedInstanceState);
            Instance = this;

            bool isFirstRun = PreferenceManager.GetDefaultSharedPreferences(Instance).GetBoolean("App_Intro_Bool", true);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.activity_main);

            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            imgConnection = FindViewById<ImageView>(Resource.Id.imgConnection);
            Android.Support.V7.Widget.Toolbar toolBar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.my_toolbar);

            tvVersion = FindViewById<TextView>(Resource.Id.tvVersion);

            text_gc = FindViewById<TextView>(Resource.Id.text_gc);

            SetSupportActionBar(toolBar);
            
            // Connects the toolbar's navigation button to the drawer. SyncState makes the button
            // match the drawer's current open or closed state.
            Android.Support.V7.App.ActionBarDrawerToggle mDrawerToggle = new Android.Support.V7.App.ActionBarDrawerToggle(this, drawerLayout, toolBar, Resource.String.drawer_open, Resource.String.drawer_close);
            drawerLayout.AddDrawerListener(mDrawerToggle);
            mDrawerToggle.SyncState();
            
            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            setupDrawerContent(navigationView);



            var viewPager = FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.pager);
            
            // Only one page is built, so the pager shows a single fragment.
            fragmentList = new Android.Support.V4.App.Fragment[]
            {
                FragmentMain0.NewInstance("Genres", "tab_genres"),

            };
            viewPager.Adapter = new ViewPagerAdapter(SupportFragmentManager, fragmentList);

            // Shows the app version together with
            // QuareLia.DataManager.Constants.VersionOfSoftwareInt, the same number that
            // CheckConnectionStatus compares with the device version.
            tvVersion.Text = $"Elvotec for Android V0.3.1 ({QuareLia.DataManager.Constants.VersionOfSoftwareInt})";

            tvVersion.LongClick += delegate (object sender, View.LongClickEventArgs args)
            {
                Toast.MakeText(this, "¯\\_(ツ)_/¯", ToastLength.Long).Show();
            };


            // Each tap inflates a fresh dialog, fills it from Settings, and attaches new handlers
            // to its controls.
            imgConnection.Click += delegate (object sender, EventArgs args)
            {
                connectionDialog = new Dialog(this);
                connectionDialog.SetContentView(Resource.Layout.dialog_connection);
                connectionDialog.Show();
                // -1 and -2 are the platform values for match-parent width and wrap-content
                // height, so the dialog spans the screen width.
                connectionDialog.Window.SetLayout(-1, -2);
                // Color transparent Full view
                connectionDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);


                edtIPConnect1Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect1);
                edtIPConnect2Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect2);
                edtIPConnect3Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect3);
                edtIPConnect4Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect4);
                edtPortDialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtPortConnect);
                btnConnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnConnect);
                btnDisconnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnDisconnect);
                btnRefreshConnectionDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnResetConnection);
                btnErrorDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnClearError);
                imgCloseDialog = connectionDialog.FindViewById<ImageView>(Resource.Id.imgClose);

                if (Settings.IPSettings != null)
                {
                    edtIPConnect1Dialog.Text = Settings.IPSettings.Split(new[] { '.' }, StringSplitOptions.None)[0];
                    edtIPConnect2Dialog.Text = Settings.IPSettings.Split(new[] { '.' }, StringSplitOptions.None)[1];
                    edtIPConnect3Dialog.Text = Settings.IPSettings.Split(new[] { '.' }, StringSplitOptions.None)[2];
                    edtIPConnect4Dialog.Text = Settings.IPSettings.Split(new[] { '.' }, StringSplitOptions.None)[3];

                    // Opening the dialog also copies the saved address back into LanData, even if
                    // the user connects with nothing changed.
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = Settings.IPSettings;
                }

                if (Settings.PortSettings.ToString() != null)
                {
                    edtPortDialog.Text = Settings.PortSettings.ToString();

                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = Settings.PortSettings;
                }

                // All four octet fields share one handler, which works on whichever EditText
                // raised the event.
                edtIPConnect1Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect2Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect3Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect4Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;

                edtPortDialog.FocusChange += EdtPortDialog_FocusChange;

                imgCloseDialog.Click += delegate (object i, EventArgs e)
                {
                    connectionDialog.Dismiss();
                };

                // Joins the four octet fields with dots, stores the result both in LanData and in
                // Settings, then reconnects with the new address and port.
                btnConnectDialog.Click += delegate (object o, EventArgs e)
                {
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;

                    Settings.IPSettings = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;

                    // Empty or non-numeric port text keeps the saved port.
                    int port;
                    if (!int.TryParse(edtPortDialog.Text, out port))
                        port = Settings.PortSettings;
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = port;

                    Settings.PortSettings = port;


                    // Disconnects before connecting, so the new IP and port are used by a fresh
                    // connection and not by an open one.
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                    SplashActivity.OwnerController.Server.Connect();

                    // Uses the connect button's window token, which belongs to the dialog.
                    hideKeyboardDialogConnect();
                };

                btnDisconnectDialog.Click += delegate (object r, EventArgs e)
                {
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                };

                btnRefreshConnectionDialog.Click += delegate (object s, EventArgs e)
                {
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                    SplashActivity.OwnerController.Server.Connect();
                };

                btnErrorDialog.Click += delegate (object v, EventArgs e)
                {
                    // Clears the controller's error state first and then its result state.
                    SplashActivity.OwnerController.ClearError();
                    SplashActivity.OwnerController.ClearResult();
                };
            };


            // Re-arms the one-time version redirect each time the activity is created.
            isUpdateHardware = true;

            InitApp();

        }
        /// <summary>
        /// Pushes the persisted settings into AMTData and then starts the polling thread.
        /// </summary>
        public void InitApp()
        {


            if (Settings.IPSettings != null)
            {
                SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = Settings.IPSettings;
            }

            if (Settings.PortSettings.ToString() != null)
            {
                SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = Settings.PortSettings;


            }

            SplashActivity.OwnerController.Server.AMTData.EnableEarth = Settings.IsEnableEarth;
            SplashActivity.OwnerController.Server.AMTData.Switch1 = Settings.IsEnableSwitch1;
            SplashActivity.OwnerController.Server.AMTData.Switch2 = Settings.IsEnableSwitch2;
            SplashActivity.OwnerController.Server.AMTData.IsSmartDelay = Settings.IsSmartDelay;
            // Each disable flag becomes an all-set mask or zero. The two error masks use 0xFFF,
            // which has twelve bits set, and the thermal and overcurrent masks use a byte of 0xFF.
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Other = (Settings.IsDisableAllErrorOther) ? 0xFFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Self = (Settings.IsDisableAllErrorSelf) ? 0xFFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Thermal = (Settings.IsDisableErrorThermal) ? (byte)0xFF : (byte)0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Overcurrent = (Settings.IsDisableAllErrorOvercurrent) ? (byte)0xFF : (byte)0;


            // Started in OnCreate and started again in OnResume after an abort. Recreating the
            // activity without AbortThread would leave an older loop running.
            checkConnection = new System.Threading.Thread(CheckConnectionStatus);

            checkConnection.Start();
        }

        /// <summary>
        /// When the port field gains focus, its text is saved in Tag. When it loses focus, the
        /// saved text is restored unless the new text is a number from 1 to 65535. For example,
        /// "70000" or "0" reverts to the earlier value. As with the octet fields, non-numeric text
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private void EdtPortDialog_FocusChange(object sender, View.FocusChangeEventArgs e)
        {

            bool focusStatus = e.HasFocus;
            EditText edt = (EditText)sender;
            if (focusStatus)
            {

                edt.Tag = edtPortDialog.Text;
            }
            else
            {
                if (edt.Text.Trim().Length == 0 || System.Convert.ToInt32(edt.Text) < 1 || System.Convert.ToInt32(edt.Text) > 65535)
                {

                    edtPortDialog.Text = edt.Tag.ToString();
                }
            }
        }

        /// <summary>
        /// Same save-on-focus and revert-on-blur scheme as the port field, but the range is 0..255.
        /// For example, "300" reverts while "255" is kept.
        /// </summary>
        private void EdtIPConnect1Dialog_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            bool focusStatus = e.HasFocus;
            EditText edt = (EditText)sender;
            if (focusStatus)
            {

                edt.Tag = edt.Text;
            }
            else
            {
                // Reverts an octet field to the value it held on focus when it is left empty or
                // outside 0..255. Non-numeric text makes Convert.ToInt32 throw, and so does a
                // number too large for Int32.
                if (edt.Text.Trim().Length == 0 || System.Convert.ToInt32(edt.Text) > 255 || System.Convert.ToInt32(edt.Text) < 0)
                {

                    edt.Text = edt.Tag.ToString();
                }
            }
        }

        /// <summary>
        /// Ends the polling loop, which has no exit of its own. It must be called before leaving
        /// the screen, or the loop keeps touching imgConnection.
        /// </summary>
        public void AbortThread()
        {
            checkConnection.Abort();
        }

        /// <summary>
        /// Starts a replacement thread only when the current one has ended, which happens after an
        /// AbortThread call. This keeps a single poller running.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!checkConnection.IsAlive)
            {
                checkConnection = new System.Threading.Thread(CheckConnectionStatus);
                checkConnection.Start();
            }
        }

        /// <summary>
        /// Stops polling before the activity is torn down.
        /// </summary>
        protected override void OnDestroy()
        {
            AbortThread();
            base.OnDestroy();
        }
        /// <summary>
        /// Runs on the background thread and never returns by itself. Each pass posts the view work
        /// to the main thread, because views may only be changed there, and then sleeps 100 ms, so
        /// roughly ten updates are queued per second.
        /// </summary>
        private void CheckConnectionStatus()
        {
            while (true)
            {
                global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    // Shows the active cloud drawable while Server.IsConnected is true, otherwise
                    // the disabled one.
                    imgConnection.SetBackgroundResource((SplashActivity.OwnerController.Server.IsConnected) ? Resource.Drawable.cloud_shape_extra_active : Resource.Drawable.cloud_shape_extra_disable);

                    // The redirect needs a connection, a device version that differs from the
                    // app's version, a device version other than "0", and the flag still set.
                    // int.Parse runs before the "0" test, so DeviceVersion must parse as an
                    // integer whenever the device is connected.
                    if (SplashActivity.OwnerController.Server.IsConnected && QuareLia.DataManager.Constants.VersionOfSoftwareInt != int.Parse(SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion) && SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion != "0" && isUpdateHardware)
                    {
                        isUpdateHardware = false;
                        // Stops the polling thread before leaving the screen. The thread is not
                        // restarted here, so the status icon stops updating until the screen resumes.
                        AbortThread();
                        // ClearTop brings an existing PreferencesActivity forward, clearing the
                        // activities above it in the task, instead of stacking a new copy over
                        // them.
                        var i = new Intent(this, typeof(PreferencesActivity));
                        i.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(i);
                    }

                });

                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Closes the drawer and waits 200 ms before acting. Each menu item aborts the polling
        /// thread and then opens its own screen with ClearTop.
        /// </summary>
        public void setupDrawerContent(NavigationView navigationView)
        {
            navigationView.NavigationItemSelected += async delegate (object sender, NavigationView.NavigationItemSelectedEventArgs e)
            {
                drawerLayout.CloseDrawers();
                await Task.Delay(200);
                // Menu ids that match no case only close the drawer, and the polling thread keeps
                // running.
                switch (e.MenuItem.ItemId)
                {

                    case Resource.Id.nav_prefrences:
                        AbortThread();
                        var preferencesIntent = new Intent(this, typeof(PreferencesActivity));
                        preferencesIntent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(preferencesIntent);


                        break;
                    case Resource.Id.nav_test_object:
                        AbortThread();
                        var hardwareConfigIntent = new Intent(this, typeof(HardWareConfigActivity));
                        hardwareConfigIntent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(hardwareConfigIntent);
                        break;
                    case Resource.Id.nav_smd:
                        AbortThread();
                        var generalTestObjectIntent = new Intent(this, typeof(GeneralTestObjectActivity));
                        generalTestObjectIntent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(generalTestObjectIntent);


                        break;
                    case Resource.Id.nav_contactUS:
                        AbortThread();
                        var contactUsIntent = new Intent(this, typeof(ContactUsActivity));
                        contactUsIntent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(contactUsIntent);

                        break;
                    case Resource.Id.nav_about:
                        AbortThread();
                        var aboutIntent = new Intent(this, typeof(AboutActivity));
                        aboutIntent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(aboutIntent);

                        break;
                    // Opens a fixed catalog web page with a generic view intent, so the system
                    // picks the app that shows it.
                    case Resource.Id.nav_cat:
                        AbortThread();
                        // open link
                        Android.Net.Uri uri = Android.Net.Uri.Parse("https://elvotec.ir/Catalog.aspx?lan=en");
                        Intent intent = new Intent(Intent.ActionView, uri);
                        StartActivity(intent);
                        break;
                }
            };
        }

        /// <summary>
        /// Fills the navigation drawer, not the toolbar, with the nav_menu items when the framework
        /// builds the options menu. Returning true lets the menu be shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            navigationView.InflateMenu(Resource.Menu.nav_menu);

            return true;
        }

        /// <summary>
        /// Forwards permission results to the Plugin.Permissions implementation so its pending
        /// requests complete, then to the base class.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Needs btnConnectDialog to be set, so it only works after the connection dialog has been
        /// opened at least once.
        /// </summary>
        public void hideKeyboardDialogConnect()
        {
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(btnConnectDialog.WindowToken, 0);
        }

    }

    /// <summary>
    /// Fixed-page adapter that serves a prebuilt array of fragments to the pager.
    /// </summary>
    public class ViewPagerAdapter : FragmentPagerAdapter
    {
        Android.Support.V4.App.Fragment[] _fragments;

        public ViewPagerAdapter(Android.Support.V4.App.FragmentManager fm, Android.Support.V4.App.Fragment[] fragments) :
                base(fm)
        {
            _fragments = fragments;
        }

        /// <summary>
        /// The page count follows the array length, which is one for the array built in OnCreate.
        /// </summary>
        public override int Count => _fragments.Length;

        /// <summary>
        /// Returns the stored instance for the position. Positions run from 0 to Count - 1.
        /// </summary>
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return _fragments[position];
        }
    }
}
