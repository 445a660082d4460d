/*
 * Runs the quick test screen. It shows three tabs (settings, detail and signal) that share one
 * QuickTestActivityData, and it drives the sequencer controller held in
 * SplashActivity.OwnerController. OnCreate waits three seconds, builds the tabs and starts a
 * background thread. Every 500 ms that thread posts SetEnability to the main thread, which redraws
 * the connection icons, the error banner and the Play, Stop and Clear buttons from the
 * controller's room state. OnCreate then switches frame 0 to quick mode and subscribes to the
 * controller's Change event. Toolbar items export the PDF report, load a test file or save one,
 * and the connection dialog edits and applies the device IP and port.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Util;
using Android.Widget;
using QuareLia;
using QuareLia.Android;
using QuareLia.DataManager;
using System.IO;
using PelsaTro.SRC.Activities.Navigation;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Fragments.GeneralTest.QuickTest;
using System.Threading;
using System.Threading.Tasks;
using LorroVan.General;
using LorroVan.AMProSequencer;
using Android.Support.V7.Widget;
using Syncfusion.Pdf.Parsing;
using Plugin.Permissions;
using Syncfusion.Pdf;
using System.Collections.Generic;
using Java.IO;
using Android.Webkit;
using Android.Net;
using Com.Github.Talravan.Android.Spinkit;
using com.refractored;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using Android.Graphics;
using Plugin.FilePicker.Abstractions;
using Com.Github.Talravan.Android.Spinkit.Style;
using PelsaTro.SRC.Helpers;
using Plugin.FilePicker;
using Com.Zenvafen.Alerter;
using Syncfusion.Pdf.Graphics;
using PdfPage = Syncfusion.Pdf.PdfPage;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using System;
using Android.Content;
using Android.Support.V4.Content;

namespace PelsaTro.SRC.Activities.GeneralTest.QuickTest
{
    /// <summary>
    /// The activity is its own tab page-change listener and its own toolbar menu listener, so the
    /// tab strip calls the OnPage methods and the toolbar calls OnMenuItemClick on this object.
    /// </summary>
    [Activity(Label = "QuickTestActivity", Theme = "@style/AppTheme")]
    public class QuickTestActivity : AppCompatActivity, ViewPager.IOnPageChangeListener, Toolbar.IOnMenuItemClickListener
    {
        private Toolbar toolbar;
        private PagerSlidingTabStrip tabs;
        private ViewPager pager;
        private ViewPagerAdapterQuickTest adapter;
        /// <summary>
        /// These fragment fields are static, so every instance of this activity shares them. Each
        /// OnCreate overwrites them with the fragments of its new adapter, once the startup delay
        /// ends.
        /// </summary>
        public static DetailViewFragment detailViewFragment;
        public static SettingFragment settingFragment;
        public static SignalViewFragment signalViewFragment;

        /// <summary>
        /// This holds the room state from the last SetEnability call that ran without an active
        /// error. Within this file it is only ever written.
        /// </summary>
        public StartStopClearStates oldRoomState { get; set; }

        private Button btnPlay;
        private Button btnStop;
        private Button btnClear;
        private Button btnSpaceKey;
        private Button btnBack;
        private ImageView imgHardwareConfig;
        private ImageView imgConnection;
        private LinearLayout lnTxtError;
        private TextView txtError;

        /// <summary>
        /// Its order (setting, detail, signal) fixes the tab positions and the indices that are
        /// used later to fill the static fragment fields.
        /// </summary>
        private Android.Support.V4.App.Fragment[] _fragments;

        /// <summary>
        /// This is public, unlike the other controls. SetEnability shows or hides it, and
        /// OnPageSelected closes it.
        /// </summary>
        public Soldania.Fab.FloatingActionMenu btnFam;
        private Soldania.Fab.FloatingActionButton fab1;
        private Soldania.Fab.FloatingActionButton fab2;

        /// <summary>
        /// A new dialog object is stored in each of these fields every time its dialog opens. The
        /// button handlers then dismiss whichever dialog object the field holds at that moment.
        /// </summary>
        private Android.App.Dialog connectionDialog;
        private Android.App.Dialog popupExportDialog;
        private Android.App.Dialog popupSaveDialog;


        /// <summary>
        /// This selects the extension that FileExtention returns. Within this file, only
        /// BtnPopSaveOk_Click and the SaveType setter assign it.
        /// </summary>
        private QuareLia.Android.SaveTypes saveType;

        private Button btnPopSaveCancel;
        private Button btnPopExportCancel;
        private Button btnPopSaveOk;
        private Button btnPopExportOk;

        private EditText edtPopSaveFileName;
        private EditText edtPopExportFileName;

        private SpinKitView spinKitPopExport;
        private SpinKitView spinKitCbTestActivity;

        /// <summary>
        /// saveAsPDFAsync fills this with the untrimmed text of the export dialog. The success
        /// message is built from it, not from the final file name.
        /// </summary>
        public string reportFileName;
        /// <summary>
        /// This thread runs CheckConnectionStatus. Both back paths and the version-mismatch
        /// redirect in SetEnability abort it.
        /// </summary>
        private Thread checkConnection;
        /// <summary>
        /// This latch is static and shared by every instance. SetEnability clears it when it
        /// redirects because of a version mismatch, and OnCreate sets it again.
        /// </summary>
        public static bool isUpdateHardware = true;

        /// <summary>
        /// This is the loop condition of the polling thread. RunMainThread sets it to true and
        /// OnDestroy sets it to false.
        /// </summary>
        private bool IsPageOnTop;

        private LinearLayout parentPopExport;

        /// <summary>
        /// These connection dialog controls are looked up again each time the dialog opens, so they
        /// always refer to the views of the newest dialog.
        /// </summary>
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

        /// <summary>
        /// One instance is passed to all three fragments through NewInstance. The flags
        /// isStartEndTest and isExportReportPdf, the docSetting document and fileReportName travel
        /// through it.
        /// </summary>
        private QuickTestActivityData quickTestActivityData;

        /// <summary>
        /// OnCreate points this at the newest instance. Back navigation, toasts and the alerts from
        /// the pool-thread export use it as their context.
        /// </summary>
        public static QuickTestActivity Instance = null;

        /// <summary>
        /// Save sets this and View reads it, so View only works after a Save call has run.
        /// </summary>
        private Java.IO.File reportFileNameWithExtension;
        /// <summary>
        /// This stays false until the very end of OnCreate and is never set back to false.
        /// </summary>
        private bool flagDisableBack = false;

        /// <summary>
        /// This returns the same controller as SplashActivity.OwnerController. The rest of the file
        /// reads that static field directly instead.
        /// </summary>
        private AMProSequencerController OwnerController
        {
            get { return SplashActivity.OwnerController; }
        }


        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // Because OnCreate is async void, Android gets control back at the first await. The
            // code after the delay resumes later on the UI thread.
            base.OnCreate(savedInstanceState);
            // This initialises Xamarin.Forms, whose Device.BeginInvokeOnMainThread the polling
            // thread uses to reach the UI thread.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.QuickTestActivity);
            // Instance is set before the delay, so it is already valid while the fragments are
            // still being built.
            Instance = this;

            toolbar = FindViewById<Toolbar>(Resource.Id.quick_test_toolbar);
            // Clicks on these menu items go to OnMenuItemClick, which is registered below.
            toolbar.InflateMenu(Resource.Menu.quick_test_menu);

            #region widget define
            tabs = FindViewById<PagerSlidingTabStrip>(Resource.Id.tabS);
            pager = FindViewById<ViewPager>(Resource.Id.viewPager);
            btnPlay = FindViewById<Button>(Resource.Id.btnPlay);
            btnStop = FindViewById<Button>(Resource.Id.btnStop);
            btnClear = FindViewById<Button>(Resource.Id.btnClear);
            btnSpaceKey = FindViewById<Button>(Resource.Id.btnSpaceKey);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            imgConnection = FindViewById<ImageView>(Resource.Id.imgConnection);
            imgHardwareConfig = FindViewById<ImageView>(Resource.Id.imgHardwareConfig);
            lnTxtError = FindViewById<LinearLayout>(Resource.Id.lnTxtError);
            txtError = FindViewById<TextView>(Resource.Id.txtError);
            spinKitCbTestActivity = FindViewById<SpinKitView>(Resource.Id.spinKitCbTestActivity);
            // The Wave drawable gives the loading spinner its animation. The spinner is shown
            // during the startup delay and hidden once the handlers are attached.
            spinKitCbTestActivity.IndeterminateDrawable = new Wave();

            #region ToolbarEventHandler
            toolbar.SetOnMenuItemClickListener(this);
            #endregion

            #endregion
            #region SettingFAM
            btnFam = FindViewById<Soldania.Fab.FloatingActionMenu>(Resource.Id.btnFam);
            fab1 = FindViewById<Soldania.Fab.FloatingActionButton>(Resource.Id.fab1);
            fab2 = FindViewById<Soldania.Fab.FloatingActionButton>(Resource.Id.fab2);


            #endregion
            #region CallFragment
            // The shared data object must exist before the fragments, because each fragment
            // receives it in NewInstance.
            quickTestActivityData = new QuickTestActivityData();

            spinKitCbTestActivity.Visibility = ViewStates.Visible;
            // The fragments and the pager are built only after this delay, so any handler that
            // touches settingFragment, detailViewFragment or signalViewFragment before it ends
            // finds them null. The spinner stays visible for the whole wait.
            await Task.Delay(3000);

            _fragments = new Android.Support.V4.App.Fragment[]
            {
                SettingFragment.NewInstance(quickTestActivityData),
                DetailViewFragment.NewInstance(quickTestActivityData),
                SignalViewFragment.NewInstance(quickTestActivityData)
            };

            // The titles follow the same order as _fragments, so tab i is labelled with titles[i].
            string[] titles = { "Setting" ,"Detail View" , "Signal View" };

            adapter = new ViewPagerAdapterQuickTest(SupportFragmentManager, _fragments, titles);
            // With a limit of 3, all three tabs stay alive. SetEnability and the Change handler
            // write into every fragment, not only the one on screen.
            pager.OffscreenPageLimit = 3;

            pager.CurrentItem = 0;

            // This converts 4 dp to whole pixels. For example, a display density of 2.0 gives 8 px
            // between pages.
            int pageMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics);
            pager.PageMargin = pageMargin;

            // The adapter has to be set before SetViewPager, because the tab strip builds its tabs
            // from the pager's adapter.
            pager.Adapter = adapter;

            tabs.TextAllCaps = false;
            tabs.SetViewPager(pager);
            // This routes page-change events to this activity, so switching tabs closes the
            // floating menu in OnPageSelected.
            tabs.OnPageChangeListener = this;

            // The three static fragment fields come from adapter.GetItem in the order of
            // _fragments. Other activities and the handlers below reach the tabs through them, so
            // the indices 0, 1 and 2 must match that array.
            settingFragment = (SettingFragment)adapter.GetItem(0);
            // The detail fragment must be index 1, because SetEnability and the load handlers call
            // its BinInput and Load methods through this field.
            detailViewFragment = (DetailViewFragment)adapter.GetItem(1);
            signalViewFragment = (SignalViewFragment)adapter.GetItem(2);
            #endregion

            // The status thread starts here, before any button handler is attached and before the
            // controller's Change event is hooked. Its first UI pass can therefore run while
            // flagDisableBack is still false.
            RunMainThread();

            // Play adds min and max markers to the signal tab and recalculates test info for frame
            // 0. It resets the calibration signal to -1 and the calibration type to None, and only
            // then starts the test, so the test runs with fresh info.
            btnPlay.Click += delegate (object sender, EventArgs args)
            {
                signalViewFragment.addTminMax();
                SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0 ,null);
                SplashActivity.OwnerController.CalibrationSignalForCalibration = -1;
                SplashActivity.OwnerController.CalibrationTypeForCalibration = CalibrationType.None;
                SplashActivity.OwnerController.StartTest();
            };

            // Stop only tells the controller to stop. The button states change on the next poll,
            // once RoomState has changed.
            btnStop.Click += delegate (object sender, EventArgs args)
            {
                SplashActivity.OwnerController.StopTest();
            };

            // Clear resets the screen and the controller. It clears the error only if one exists,
            // empties the banner and both data tabs, re-enables the time fields that the running
            // state turned off, and clears the results.
            btnClear.Click += delegate (object sender, EventArgs args)
            {

                if (SplashActivity.OwnerController.HaveError)
                {
                    SplashActivity.OwnerController.ClearError();
                }
                txtError.Text = "";
                lnTxtError.Visibility = ViewStates.Gone;
                detailViewFragment.ClearAll();
                signalViewFragment.ClearAll();
                settingFragment.EnableTime();
                SplashActivity.OwnerController.ClearResult();
            };

            // This follows the same path as OnBackPressed. It unsubscribes from Change, clears
            // results, stops both polling threads and returns to MainActivity. It does nothing
            // until setup has finished.
            btnBack.Click += delegate (object sender, EventArgs args)
            {
                if (flagDisableBack)
                {
                    SplashActivity.OwnerController.Change -= OwnerController_Change;
                    SplashActivity.OwnerController.ClearResult();
                    checkConnection.Abort();
                    settingFragment.checkManualOrAuto.Abort();
                    Intent openMain = new Intent(Instance, typeof(MainActivity));
                    // ClearTop removes the activities that sit above an existing MainActivity in
                    // the task.
                    openMain.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(openMain);
                }
            };

            // Each tap builds a new connection dialog and attaches new handlers to its new views.
            // The handlers of earlier dialogs stay with those dialogs.
            imgConnection.Click += delegate (object sender, EventArgs args)
            {

                connectionDialog = new Android.App.Dialog(this);
                connectionDialog.SetContentView(Resource.Layout.ConnectionPopUp);
                connectionDialog.Show();
                connectionDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                connectionDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                edtIPConnect1Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect1);
                edtIPConnect2Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect2);
                edtIPConnect3Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect3);
                edtIPConnect4Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect4);
                edtPortDialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtPort);

                btnConnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnConnect);
                btnDisconnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnDisconnect);
                btnRefreshConnectionDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnRefreshConnection);
                btnErrorDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnError);
                imgCloseDialog = connectionDialog.FindViewById<ImageView>(Resource.Id.imgClose);

                // The saved address is split on dots, and parts 0 to 3 fill the four octet fields,
                // so it needs at least four parts. When the dialog opens, the saved value is also
                // copied into the controller.
                if(Settings.IPSettings != null)
                {
                    edtIPConnect1Dialog.Text = Settings.IPSettings.Split('.')[0];
                    edtIPConnect2Dialog.Text = Settings.IPSettings.Split('.')[1];
                    edtIPConnect3Dialog.Text = Settings.IPSettings.Split('.')[2];
                    edtIPConnect4Dialog.Text = Settings.IPSettings.Split('.')[3];

                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = Settings.IPSettings;
                }

                // ToString never returns null here, so this block always runs.
                if(Settings.PortSettings.ToString() != null)
                {
                    // The saved port is shown in the field and copied into the controller, even
                    // before the user presses Connect.
                    edtPortDialog.Text = Settings.PortSettings.ToString() ;
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = Settings.PortSettings;
                }
                    
                #region EditTextFocusUpdateIP
                // All four octet fields share one focus handler, which checks the range 0 to 255.
                edtIPConnect1Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;

                edtIPConnect2Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;

                edtIPConnect3Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;

                edtIPConnect4Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                #endregion

                #region Port EditText
                // The value at focus gain is kept in Tag. On focus loss, an empty port or one
                // outside 1 to 65535 is put back to that value. Convert.ToInt32 throws for
                // non-numeric text.
                edtPortDialog.FocusChange += (i, e) =>
                {
                    // The sender is cast to EditText to read the stored Tag, while the text itself
                    // is written through edtPortDialog. Both refer to the same field.
                    EditText field = (EditText)i;
                    if (e.HasFocus)
                    {
                        field.Tag = edtPortDialog.Text;
                    }
                    else
                    {
                        if (field.Text.Trim().Length == 0 || Convert.ToInt32(field.Text) < 1 || Convert.ToInt32(field.Text) > 65535)
                        {
                            // Tag holds the text the field had when it gained focus. For example,
                            // "70000" goes back to the earlier port.
                            edtPortDialog.Text = field.Tag.ToString();
                        }
                    }
                };
                #endregion

                // Closing the dialog only dismisses it. Values typed without pressing Connect are
                // not saved.
                imgCloseDialog.Click += delegate (object r, EventArgs e)
                {
                    connectionDialog.Dismiss();
                };

                // The address is saved to the controller and to Settings before the reconnect.
                // Disconnect then Connect makes the new IP and port take effect even when a link
                // is already open.
                btnConnectDialog.Click += delegate (object s, EventArgs e)
                {
                    // Text that does not parse falls back to the saved port. For example, "abc"
                    // keeps Settings.PortSettings.
                    if (!int.TryParse(edtPortDialog.Text, out int port)) port = Settings.PortSettings;
                    // The address is built by joining the four octet fields with dots. Apart from
                    // the focus handlers, the parts are not checked here.
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;
                    Settings.IPSettings = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = port;
                    Settings.PortSettings = port;
                    // The keyboard is closed through the Connect button's window token before
                    // reconnecting.
                    hideKeyboardDialogConnect();
                    SplashActivity.OwnerController.Server.Disconnect(true);
                    SplashActivity.OwnerController.Server.Connect();
                };

                // Disconnect drops the link but leaves the saved IP and port unchanged.
                btnDisconnectDialog.Click += delegate (object v, EventArgs e)
                {
                    SplashActivity.OwnerController.Server.Disconnect(true);
                };

                // Refresh reconnects with the IP and port already stored in the controller. It
                // does not read the dialog fields.
                btnRefreshConnectionDialog.Click += delegate (object @as, EventArgs e)
                {
                    SplashActivity.OwnerController.Server.Disconnect(true);
                    SplashActivity.OwnerController.Server.Connect();
                };

                // This clears the error and the results and hides the banner. Unlike Clear, it
                // leaves the tabs and the time fields as they are.
                btnErrorDialog.Click += delegate (object by, EventArgs e)
                {
                    SplashActivity.OwnerController.ClearError();
                    SplashActivity.OwnerController.ClearResult();
                    txtError.Text = "";
                    lnTxtError.Visibility = ViewStates.Gone;
                };

            };

            // This opens HardWareConfigActivity with two string extras set to "true", and ClearTop
            // reuses an instance that is already on the back stack.
            imgHardwareConfig.Click += delegate (object sender, EventArgs args)
            {
                Intent openHardwareConfigActivity = new Intent(this, typeof(HardWareConfigActivity));
                openHardwareConfigActivity.PutExtra("fromQuickTestActivity", "true");
                openHardwareConfigActivity.PutExtra("onQuickTest", "true");
                openHardwareConfigActivity.AddFlags(ActivityFlags.ClearTop);
                this.StartActivity(openHardwareConfigActivity);

            };

            // The spinner is hidden only after every handler above is attached, so the screen
            // looks ready only once the buttons can work.
            spinKitCbTestActivity.Visibility = ViewStates.Gone;

            // Both floating buttons share one handler, which tells them apart by resource id.
            fab1.Click += btnFam_Click;
            fab2.Click += btnFam_Click;



            // Frame 0 is switched to QuickTest both through ChangeType and by setting Type
            // directly. Test info is recalculated only after that, so the calculation sees the
            // quick-test frame.
            SplashActivity.OwnerController.TestNear.FrameList[0].ChangeType(FrameType.Quick);
            SplashActivity.OwnerController.TestNear.FrameList[0].Type = FrameType.Quick;
            // The calibration fields are reset in the same way as in the Play handler, so the
            // quick test starts from the same state.
            SplashActivity.OwnerController.CalibrationSignalForCalibration = -1;
            SplashActivity.OwnerController.CalibrationTypeForCalibration = CalibrationType.None;
            SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0,null);

            // Back and btnBack do nothing until this line runs. They only work once setup is
            // complete and checkConnection and checkManualOrAuto both exist to be aborted.
            flagDisableBack = true;
            // The version-mismatch redirect in SetEnability is armed again for this instance.
            isUpdateHardware = true;
            // The handler is added on every OnCreate and removed on the two back paths and in
            // OnDestroy.
            SplashActivity.OwnerController.Change += OwnerController_Change;
        }

        /// <summary>
        /// This single handler is shared by all four IP octet fields. On focus loss, an empty octet
        /// or one outside 0 to 255 is put back to the value it had when focus arrived.
        /// </summary>
        private void EdtIPConnect1Dialog_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // One handler serves all four octet fields, so it works on the sender rather than on a
            // fixed field.
            EditText field = (EditText)sender;
            if (e.HasFocus)
            {
                // This saves the text at focus gain, so an invalid edit can be undone when focus
                // leaves.
                field.Tag = field.Text;
            }
            else
            {
                // For example, "300" or an empty field goes back to the saved text, while "0" and
                // "255" are kept. Convert.ToInt32 throws if the text is not a number.
                if (field.Text.Trim().Length == 0 || Convert.ToInt32(field.Text) > 255 || Convert.ToInt32(field.Text) < 0)
                {
                    field.Text = field.Tag.ToString();
                }
            }
        }

        #region OwnnerController
        /// <summary>
        /// This runs on whatever thread raises Change. A signal update redraws in non-final mode.
        /// While a test runs, a SomeThingChanged block restarts the settings timer.
        /// </summary>
        private void OwnerController_Change(object sender, OnControllerChangeEventArgs e)
        {
            // A signal update redraws the signal tab in non-final mode. The final draw happens in
            // SetEnability after the test ends.
            if (e.Type == ControllerChangeTypes.UpdateSignal)
            {
                signalViewFragment.startDrawSignal(false);
            }
            // The two conditions are nested: the timer restarts only while a test runs and the
            // block type is AutoWithQuick.
            if (SplashActivity.OwnerController.IsTestRunning)
               if(SplashActivity.OwnerController.Block_Quick_Stuff == BlockQuickTypes.AutoWithQuick)
                    settingFragment.CallTimerFunction();
            


        }
        #endregion

        #region MainThread

        private void RunMainThread()
        {
            // IsPageOnTop must be true before the thread starts, or the loop in
            // CheckConnectionStatus would end at once.
            IsPageOnTop = true;
            checkConnection = new Thread(CheckConnectionStatus);
            checkConnection.Start();
        }

        /// <summary>
        /// This is a polling loop that refreshes the buttons every 500 ms while IsPageOnTop is
        /// true. isRefreshRunning stops a new UI post from being queued while the previous SetEnability call is
        /// still running on the main thread. isRefreshRunning is set and cleared inside the same posted action,
        /// so it only guards the moment while that action runs.
        /// </summary>
        private void CheckConnectionStatus()
        {
            // This local is captured by the posted lambda, so the polling thread and the main
            // thread both read and write it.
            bool isRefreshRunning = false;
            while (IsPageOnTop)
            {

                if (!isRefreshRunning)
                {
                    // BeginInvokeOnMainThread queues the action and returns at once. The loop does
                    // not wait for SetEnability to finish.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        isRefreshRunning = true;
                        SetEnability(SplashActivity.OwnerController.RoomState);
                        isRefreshRunning = false;
                    });
                }
                // The loop checks IsPageOnTop again after each pause, so it ends within about 500
                // ms after OnDestroy.
                Thread.Sleep(500);
            }
        }

        #region SetEnableButton
        /// <summary>
        /// This method holds the button state machine for the room state. An active error overrides
        /// every state and leaves only Clear enabled. Otherwise Clear disables all three buttons.
        /// WaitingForTest and Error enable Clear. InTest enables only Stop and copies trip times
        /// into the detail tab. Finished enables only Play.
        /// </summary>
        private void SetEnability(StartStopClearStates roomState)
        {
            // The connection icon is green when the controller's server reports a connection and
            // red when it does not.
            imgConnection.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.green : Resource.Drawable.red);
            // The hardware config icon is drawn as enabled or disabled by the same connection
            // test.
            imgHardwareConfig.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.round_button_state_enable : Resource.Drawable.round_button_state_disable);

            // Int32.Parse throws if DeviceVersion is not numeric, and it runs before the "0"
            // check. The isUpdateHardware latch makes sure the version-mismatch redirect happens
            // only once, until it is reset to true in OnCreate.
            if (SplashActivity.OwnerController.Server.IsConnected && QuareLia.DataManager.Constants.VersionOfSoftwareInt != Int32.Parse(SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion) && SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion != "0" && isUpdateHardware == true)
            {
                // The latch is cleared first, so later polls that are already queued skip the
                // redirect.
                isUpdateHardware = false;
                // The polling thread is aborted here, before leaving, so it cannot open
                // PreferencesActivity a second time.
                checkConnection.Abort();
                // Although the variable is named openHardwareConfigActivity, this intent opens
                // PreferencesActivity. The rest of SetEnability still runs after StartActivity.
                Intent openHardwareConfigActivity = new Intent(this, typeof(PreferencesActivity));
                openHardwareConfigActivity.AddFlags(ActivityFlags.ClearTop);
                StartActivity(openHardwareConfigActivity);
            }
            

            
            // In auto mode the mode-switch floating menu is hidden only while a test is running.
            // At all other times it stays visible.
            if (SplashActivity.OwnerController.IsTestRunning == true)
            {
                // This reads the auto radio button of the settings tab, so it depends on that
                // fragment having been created.
                if (settingFragment.rbAuto.Checked == true)
                {
                    // In auto mode, the floating menu that switches between fixed speed and fixed
                    // steps is hidden while a test runs.
                    btnFam.Visibility = ViewStates.Gone;
                }
                else
                {
                    btnFam.Visibility = ViewStates.Visible;
                }


            }
            else
            {
                btnFam.Visibility = ViewStates.Visible;
            }
            // While the controller reports an error, this branch handles everything and returns
            // early, so the room-state switch below is skipped.
            if (SplashActivity.OwnerController.HaveError)
            {
                // Every entry in ErrorsListShow is written in turn, so only the last one stays on
                // screen. The text is assigned only when it differs, which avoids redrawing on
                // each 500 ms tick.
                if (SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow != null && SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count > 0)
                {
                    for (int errorCounter = 0; errorCounter < SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count; errorCounter++)
                    {
                        // The banner is shown before each entry is written. If reading an entry
                        // throws, the catch below hides the banner again.
                        lnTxtError.Visibility = ViewStates.Visible;
                        try
                        {
                            if (txtError.Text != SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[errorCounter])
                            {
                                txtError.Text = SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[errorCounter];
                            }  
                        }catch
                        {
                            lnTxtError.Visibility = ViewStates.Gone;
                        }
                    }
                }
                // While an error is active, Play and Stop are turned off and Clear stays enabled,
                // so the user can clear the error.
                btnPlay.Enabled = false;
                btnPlay.SetBackgroundResource(Resource.Drawable.round_button_state_left_disable);
                btnStop.Enabled = false;
                btnStop.SetBackgroundResource(Resource.Drawable.round_button_state_right_disable);
                btnClear.Enabled = true;
                btnClear.SetBackgroundResource(Resource.Drawable.round_button_middle_disable);
                return;
            }
            // Each case checks Enabled before writing it, so the property changes only when its
            // value differs. The background drawables are set again on every tick.
            switch (roomState)
            {
                case StartStopClearStates._000:
                    // In state _000, all three buttons are disabled.
                    if (btnPlay.Enabled == true) { btnPlay.Enabled = false; }
                    btnPlay.SetBackgroundResource(Resource.Drawable.round_button_state_left_disable);
                    if (btnStop.Enabled == true) { btnStop.Enabled = false; }
                    btnStop.SetBackgroundResource(Resource.Drawable.round_button_state_right_disable);
                    if (btnClear.Enabled == true) { btnClear.Enabled = false; }
                    btnClear.SetBackgroundResource(Resource.Drawable.round_button_middle_disable);
                    break;
                case StartStopClearStates._001:
                case StartStopClearStates._101:
                    // isStartEndTest is set while InTest. The first poll in WaitingForTest or
                    // Error after that draws the final signal once and then clears the flag.
                    if (quickTestActivityData.isStartEndTest == true)
                    {
                        signalViewFragment.startDrawSignal(true);
                    }
                    // The flag is cleared on every poll in these states, so the final signal draw
                    // happens once per test run.
                    quickTestActivityData.isStartEndTest = false;
                    // States _001 and _101 hide the space key, disable Play and Stop, and enable
                    // Clear with its clear drawable.
                    btnSpaceKey.Visibility = ViewStates.Gone;
                    if (btnPlay.Enabled == true) { btnPlay.Enabled = false; }
                    btnPlay.SetBackgroundResource(Resource.Drawable.round_button_state_left_disable);
                    if (btnStop.Enabled == true) { btnStop.Enabled = false; }
                    btnStop.SetBackgroundResource(Resource.Drawable.round_button_state_right_disable);
                    if (btnClear.Enabled != true) { btnClear.Enabled = true; }
                    btnClear.SetBackgroundResource(Resource.Drawable.round_button_middle_clear);
                    break;
                case StartStopClearStates._010:
                    // State _010 sets this flag on every poll, so the final draw runs after the
                    // state moves to _001 or _101.
                    quickTestActivityData.isStartEndTest = true;
                    if (btnPlay.Enabled == true) { btnPlay.Enabled = false; }
                    btnPlay.SetBackgroundResource(Resource.Drawable.round_button_state_left_disable);
                    if (btnStop.Enabled != true) { btnStop.Enabled = true; }
                    btnStop.SetBackgroundResource(Resource.Drawable.round_button_state_right_click);
                    if (btnClear.Enabled == true) { btnClear.Enabled = false; }
                    btnClear.SetBackgroundResource(Resource.Drawable.round_button_middle_disable);
                    // TripTimeValue must have at least 10 entries. Indices 0 to 7 fill the eight
                    // binary input rows. Index 9 goes to tvBinInput9 and index 8 goes to
                    // tvBinInput10, in that swapped order.
                    string[] textTripTime = SplashActivity.OwnerController.TestNear.FrameList[0].TripTimeValue;
                    for(int i = 0; i < 8; i++)
                    {
                        // Only rows whose text has changed are rewritten, which keeps the 500 ms
                        // redraw light.
                        if(detailViewFragment.BinInputTime(i).Text != textTripTime[i])
                        {
                            // A null trip time is shown as an empty string.
                            detailViewFragment.BinInputTime(i).Text =  string.IsNullOrEmpty(textTripTime[i]) ? "": textTripTime[i];
                            // An empty trip time, or one that starts with "@", shows the red
                            // marker. Any other value shows the black one.
                            detailViewFragment.BinInputImage(i).SetBackgroundResource(string.IsNullOrEmpty(textTripTime[i]) || textTripTime[i].StartsWith("@") ? Resource.Drawable.round_button_state_red : Resource.Drawable.round_button_state_black);
                        }
                    }

                    // Substring(0) returns the whole string, so the value is copied across
                    // unchanged.
                    detailViewFragment.tvBinInput9.Text = string.IsNullOrEmpty(textTripTime[9]) ? "" : textTripTime[9].Substring(0);

                    detailViewFragment.tvBinInput10.Text = string.IsNullOrEmpty(textTripTime[8]) ? "" : textTripTime[8].Substring(0);

                    // The settings tab's time fields are disabled during this state. The Clear
                    // handler turns them back on with EnableTime.
                    settingFragment.DisableTime();
                    break;
                case StartStopClearStates._100:
                    // State _100 enables only Play and hides the space key.
                    if (btnPlay.Enabled != true) { btnPlay.Enabled = true; }
                    btnPlay.SetBackgroundResource(Resource.Drawable.round_button_state_left_enable);
                    if (btnStop.Enabled == true) { btnStop.Enabled = false; }
                    btnStop.SetBackgroundResource(Resource.Drawable.round_button_state_right_disable);
                    if (btnClear.Enabled == true) { btnClear.Enabled = false; }
                    btnClear.SetBackgroundResource(Resource.Drawable.round_button_middle_disable);
                    btnSpaceKey.Visibility = ViewStates.Gone;
                    break;
                // Any other state leaves the buttons as they are, but it still updates
                // oldRoomState below.
                default:
                    break;
            }
            // oldRoomState is updated only when no error is active, because the error branch
            // returns before reaching this line.
            oldRoomState = roomState;
        }
        #endregion

        #endregion

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so the system back key does not close this
            // activity. It either does nothing or moves to MainActivity.
            if (flagDisableBack)
            {
                // The unsubscribe comes first, so no further Change events reach the fragments
                // while the activity is being left.
                SplashActivity.OwnerController.Change -= OwnerController_Change;
                SplashActivity.OwnerController.ClearResult();
                // Both polling threads are aborted here: this activity's status thread and the
                // thread of the settings fragment.
                checkConnection.Abort();
                settingFragment.checkManualOrAuto.Abort();
                Intent openMain = new Intent(Instance, typeof(MainActivity));
                openMain.AddFlags(ActivityFlags.ClearTop);
                StartActivity(openMain);
            }
        }

        protected override void OnDestroy()
        {
            // Setting the flag to false lets the polling loop end after its current sleep.
            IsPageOnTop = false;
            // The handler is removed again even if a back path already removed it. Removing a
            // handler that is not attached has no effect on a C# event.
            SplashActivity.OwnerController.Change -= OwnerController_Change;
            base.OnDestroy();
        }

        public void OnPageScrollStateChanged(int state) { }
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
        public void OnPageSelected(int position)
        {
            // Switching tabs closes the floating menu, with its animation.
            btnFam.Close(true);
        }

        #region FamButtonClickEvent
        /// <summary>
        /// The tapped button is disabled while the quick type is switched, to block a repeated tap.
        /// fab1 selects FixedSpeed and fab2 selects FixedSteps. During a running test the change is
        /// also recalculated and sent for fragment 0 of frame 0.
        /// </summary>
        private void btnFam_Click(object sender, EventArgs e)
        {
            // The "as" cast gives null for any sender that is not a floating button, and such a
            // click is ignored.
            Soldania.Fab.FloatingActionButton fab = sender as Soldania.Fab.FloatingActionButton;

            if(fab != null)
            {
                // The button is disabled during the switch and enabled again after the work below
                // finishes.
                fab.Enabled = false;
                if(fab.Id == Resource.Id.fab1)
                {
                    // fab1 sets frame 0 to FixedSpeed and recalculates its test info before
                    // anything else reads it.
                    SplashActivity.OwnerController.TestNear.FrameList[0].quickType = QuickType.FixedSpeed;
                    SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0,null);
                    if (SplashActivity.OwnerController.IsTestRunning)
                    {
                        // During a running test, fragment 0 of frame 0 is corrected, recalculated
                        // and sent to the controller, so the change takes effect at once.
                        SplashActivity.OwnerController.CorrectQuickTypeAndCalculateTestInfoAndLoadMagneticAndUpdateVisibility(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], null , true);
                        SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], false, false);
                    }

                    // The detail tab reloads so that it shows values for the new quick type.
                    detailViewFragment.LoadData();
                }
                else if (fab.Id == Resource.Id.fab2)
                {
                    // fab2 follows the same steps as fab1, but sets FixedSteps.
                    SplashActivity.OwnerController.TestNear.FrameList[0].quickType = QuickType.FixedSteps;
                    SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0 ,null);
                    if (SplashActivity.OwnerController.IsTestRunning)
                    {
                        SplashActivity.OwnerController.CorrectQuickTypeAndCalculateTestInfoAndLoadMagneticAndUpdateVisibility(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], null , true);
                        SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], false, false);
                    }

                    detailViewFragment.LoadData();
                }
                fab.Enabled = true;
            }
        }
        #endregion

        public void hideKeyboardDialogConnect()
        {
            // This uses the Connect button's window token, so it only works after the connection
            // dialog has been opened.
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(btnConnectDialog.WindowToken, 0);
        }

        #region MenuItemEventHandler
        public bool OnMenuItemClick(IMenuItem item)
        {

            // The task is not awaited, so exceptions from the load or dialog code do not reach
            // this listener.
            OnOptionsItemSelectedAsync(item);
            return true;
        }

        private async Task OnOptionsItemSelectedAsync(IMenuItem item)
        {
            // Three menu ids are handled: export PDF, load and save as. Any other id does nothing.
            if (item.ItemId == Resource.Id.action_save_report_as_pdf)
            {
                // The export dialog opens only when the shared data says the report PDF is ready.
                // Otherwise a short toast asks the user to wait.
                if (quickTestActivityData.isExportReportPdf)
                {
                    popupExportDialog = new Android.App.Dialog(this);
                    popupExportDialog.SetContentView(Resource.Layout.popup_export_report_pdf);
                    popupExportDialog.Show();
                    // SetCancelable(false) is called after Show, so the dialog can only be closed
                    // with its own Cancel and OK buttons.
                    popupExportDialog.SetCancelable(false);
                    popupExportDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    popupExportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                    btnPopExportCancel = popupExportDialog.FindViewById<Button>(Resource.Id.btnCancelPopupExport);
                    btnPopExportOk = popupExportDialog.FindViewById<Button>(Resource.Id.btnSavePopupExport);
                    edtPopExportFileName = popupExportDialog.FindViewById<EditText>(Resource.Id.edtNameExport);
                    spinKitPopExport = popupExportDialog.FindViewById<SpinKitView>(Resource.Id.spinKitExport);
                    // The export spinner uses the same Wave style as the startup spinner.
                    spinKitPopExport.IndeterminateDrawable = new Wave();
                    parentPopExport = popupExportDialog.FindViewById<LinearLayout>(Resource.Id.parentPopExport);
                    // The handlers are attached to the buttons of this new dialog, so each opened
                    // dialog gets exactly one pair.
                    btnPopExportOk.Click += BtnPopExportOk_Click;
                    btnPopExportCancel.Click += BtnPopupExportCancel_Click;
                }
                else
                    Toast.MakeText(QuickTestActivity.Instance, "Wait for Add Report PDF to List", ToastLength.Short).Show();
            }
            else if (item.ItemId == Resource.Id.action_load)
            {
                // The picker returns "" when it is cancelled, and the extension check below then
                // fails.
                var path = await ShowFolderFiles();

                {
                    // If the picker is cancelled, path is "". FilePath can also still be null from
                    // an earlier failure, in which case ToLower throws.
                    if (path.ToLower().EndsWith(SplashActivity.OwnerController.FileExtention.ToLower()))
                    {
                        // The file is loaded only if its name ends in the controller's extension,
                        // compared without regard to case. On success, each tab reloads its data
                        // and then the hardware config.
                        if (SplashActivity.OwnerController.Load(path, true,false))
                        {
                            settingFragment.LoadData();
                            detailViewFragment.LoadData();
                            detailViewFragment.LoadHardwareConfig();
                            settingFragment.LoadHardwareConfig();
                            signalViewFragment.LoadData();
                        }
                    }
                }
            }
            else if (item.ItemId == Resource.Id.action_save_as)
            {

                // AdjustResize makes the dialog shrink when the keyboard opens, so the name field
                // stays visible.
                popupSaveDialog = new Android.App.Dialog(this);
                popupSaveDialog.SetContentView(Resource.Layout.popup_save_as);
                popupSaveDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupSaveDialog.Show();
                popupSaveDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                popupSaveDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                btnPopSaveCancel = popupSaveDialog.FindViewById<Button>(Resource.Id.btnCancelPopupSave);
                btnPopSaveOk = popupSaveDialog.FindViewById<Button>(Resource.Id.btnSavePopupSave);
                edtPopSaveFileName = popupSaveDialog.FindViewById<EditText>(Resource.Id.edtNameSave);

                btnPopSaveOk.Click += BtnPopSaveOk_Click;
                btnPopSaveCancel.Click += BtnPopupSaveCancel_Click;

            }
        }

        #region ExportDialog
        private void BtnPopExportOk_Click(object sender, EventArgs e)
        {
            // The keyboard is closed through the export OK button's token while that dialog is
            // still open.
            hideKeyboardDialogExport();
            spinKitPopExport.Visibility = ViewStates.Visible;
            // The form is made invisible while the spinner shows, but it keeps its space, so the
            // dialog does not change size.
            parentPopExport.Visibility = ViewStates.Invisible;

            // The export is started without waiting for it. saveAsPDFAsync dismisses the dialog
            // itself when it ends.
            saveAsPDFAsync();
        }

        private void BtnPopupExportCancel_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogExport();
            // The dialog is both dismissed and hidden, the same pair of calls used everywhere else
            // in this file.
            popupExportDialog.Dismiss();
            popupExportDialog.Hide();
        }
        #endregion
        #region Save Dialog
        private void BtnPopSaveOk_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogSaveAs();

            // IsNullOrWhiteSpace also covers null and empty text, so a name made only of spaces
            // triggers the warning.
            if (string.IsNullOrEmpty(edtPopSaveFileName.Text) || string.IsNullOrWhiteSpace(edtPopSaveFileName.Text))
            {
                // After this warning the dialog is still dismissed below, so the user has to open
                // it again.
                Alerter.Create(this).SetTitle("Warning").SetText("File name can not be empty").SetBackgroundColorRes(Resource.Color.red).Show();
            }
            else
            {
                saveType = SaveTypes.Sequencer;
                // saveType is set before FileName is built, so FileExtention returns the sequencer
                // extension.
                FileName = edtPopSaveFileName.Text + FileExtention;

                #region AndroidSave
                // saveType was just set to Sequencer, so this block runs every time a name is
                // given.
                if (saveType == SaveTypes.Sequencer)
                {
                    string directoryPath = FilesPath;
                    // For example, the name "run1" becomes FilesPath, then "/", then "run1"
                    // followed by the sequencer extension.
                    string fullPath = FilesPath + "/" + FileName;

                    try
                    {
                        // The FilesPath getter already creates the folder, so this is a second
                        // check made just before the save.
                        if (!Directory.Exists(directoryPath))
                        {
                            Directory.CreateDirectory(directoryPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception message is captured and then ignored. The save below is
                        // still tried.
                        var test = ex.Message;
                    }

                    // The controller writes the file to the full path. The meaning of its false
                    // argument is not shown here.
                    SplashActivity.OwnerController.Save(fullPath, false);

                }
                #endregion


            }
            // The dialog is dismissed both after a save and after the empty-name warning.
            popupSaveDialog.Dismiss();
            popupSaveDialog.Hide();

        }

        private void BtnPopupSaveCancel_Click(object sender, EventArgs e)
        {
            // The keyboard is closed first, while the save dialog's OK button still has a window
            // token.
            hideKeyboardDialogSaveAs();
            popupSaveDialog.Dismiss();
            popupSaveDialog.Hide();
        }
        #endregion
        #endregion

        #region ResultFolder
        /// <summary>
        /// This returns "" when the picker is cancelled. If picking fails, it returns the previous
        /// FilePath, which may be null.
        /// </summary>
        public virtual async Task<string> ShowFolderFiles()
        {
            try
            {
                // The picker's PickFile call returns null when the user cancels without choosing a
                // file.
                FileData fileData = await CrossFilePicker.Current.PickFile();

                if (fileData == null)
                    return "";

                // FilePath and FileName are stored only when a file is picked. An exception leaves
                // the previous values in place.
                FilePath = fileData.FilePath;
                FileName = fileData.FileName;
                string contents = System.Text.Encoding.UTF8.GetString(fileData.DataArray);
            }
            catch (Exception ex)
            {

            }

            // On success this is the new path. After an exception it is whatever FilePath already
            // held.
            return FilePath;
        }
        #endregion

        #region Save&Load
        public string FileExtention
        {
            get
            {
                // Report gives ".pdf". The other known types come from Constants, and any other
                // value gives an empty string.
                switch (saveType)
                {
                    case QuareLia.Android.SaveTypes.Report:
                        return ".pdf";
                    case QuareLia.Android.SaveTypes.CB:
                        return Constants.CBFileExtention;
                    case QuareLia.Android.SaveTypes.CT:
                        return Constants.CTFileExtention;
                    case QuareLia.Android.SaveTypes.CVT:
                        return Constants.CVTFileExtention;
                    case QuareLia.Android.SaveTypes.Sequencer:
                        return Constants.SequencerFileExtention;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// The save dialog and the file picker both write this, so it holds the name from whichever
        /// of them ran last.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Only ShowFolderFiles sets this in this file, and its return value comes from it.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// This is a public view of saveType, which controls what FileExtention returns.
        /// </summary>
        public QuareLia.Android.SaveTypes SaveType
        {
            get { return saveType; }
            set { saveType = value; }
        }

        /// <summary>
        /// Root is "" when external storage is not emulated. ReportPath and FilesPath then become
        /// relative folder names.
        /// </summary>
        public string Root
        {
            get
            {
                // The result starts as an empty string, so if storage is not emulated, the Combine
                // calls below produce relative paths.
                string root = "";
                if (Android.OS.Environment.IsExternalStorageEmulated)
                {
                    // When storage is emulated, the external storage directory becomes the base of
                    // both folders.
                    root = Android.OS.Environment.ExternalStorageDirectory.ToString();
                }
                return root;
            }
        }

        public string ReportPath
        {
            get
            {
                // This combines Root with the report folder name. When Root is an empty string,
                // Combine returns just the folder name.
                string reportPath = System.IO.Path.Combine(Root, "Elvotec Reports");
                // The folder is created when it is missing, and any error is swallowed, so the
                // path is returned whether or not the folder exists.
                try
                {
                    if (!Directory.Exists(reportPath))
                    {
                        Directory.CreateDirectory(reportPath);
                    }
                }
                catch
                {
                }
                return reportPath;
            }
        }

        public string FilesPath
        {
            get
            {
                // This builds the files folder in the same way, as a sibling of the report folder
                // under Root.
                string filesPath = System.IO.Path.Combine(Root, "Elvotec Files");
                // As in ReportPath, a failure to create the folder is ignored and the path is
                // returned anyway.
                try
                {
                    if (!Directory.Exists(filesPath))
                    {
                        Directory.CreateDirectory(filesPath);
                    }
                }
                catch (Exception)
                {
                }
                return filesPath;
            }
        }

        /// <summary>
        /// Any existing file with the same name in the report folder is deleted and replaced.
        /// Errors are passed on to the caller.
        /// </summary>
        public async Task Save(string filename, string contentType, MemoryStream stream)
        {
            try
            {
                // The report folder is resolved through ReportPath, which also tries to create it.
                Java.IO.File reportFile = new Java.IO.File(ReportPath);
                // The file is stored in a field so that View can open the same file afterwards.
                reportFileNameWithExtension = new Java.IO.File(reportFile, filename);
                if (reportFileNameWithExtension.Exists())
                {
                    reportFileNameWithExtension.Delete();
                }
                // A new output stream is opened on the file after any old copy has been deleted.
                Java.IO.FileOutputStream fileOutput = new Java.IO.FileOutputStream(reportFileNameWithExtension);
                try
                {
                    // MemoryStream.ToArray returns the whole buffer whatever the current Position,
                    // so every byte of the stream is written.
                    fileOutput.Write(stream.ToArray());
                    fileOutput.Flush();
                    fileOutput.Close();
                }
                catch (Java.Lang.Exception ex)
                {
                    var test = ex.Message;
                    // The Java exception is rethrown unchanged, so the outer catch and then the
                    // caller receive it.
                    throw;
                }

            }
            catch (Exception ex)
            {
                // The bare throw keeps the original stack trace. saveAsPDFAsync catches it and
                // shows a warning.
                throw;
            }
        }

        /// <summary>
        /// This uses MainActivity.Instance for the FileProvider authority,
        /// "&lt;package&gt;.provider", and to start the chooser. Read permission on the content URI
        /// is granted to the app that gets picked.
        /// </summary>
        public async Task View()
        {
            // Nothing happens if the report file is missing. reportFileNameWithExtension must
            // already have been set by Save.
            if (reportFileNameWithExtension.Exists())
            {


                // FileProvider turns the file into a content URI under the package name followed
                // by ".provider", which other apps are allowed to open.
                Android.Net.Uri sniurl = FileProvider.GetUriForFile(MainActivity.Instance, MainActivity.Instance.ApplicationContext.PackageName + ".provider", reportFileNameWithExtension);
                // The extension is read from a file URI. For example, a file named "report.pdf"
                // gives "pdf", which MimeTypeMap maps to "application/pdf".
                String extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(reportFileNameWithExtension).ToString());
                String mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);

                Intent intent = new Intent(Intent.ActionView);
                // This grants the receiving app temporary read access to the content URI.
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                intent.SetDataAndType(sniurl, mimeType);
                // The chooser is started from MainActivity.Instance rather than from this
                // activity, with the title "Choose App".
                MainActivity.Instance.StartActivity(Intent.CreateChooser(intent, "Choose App"));


            }
        }

        #endregion
        // hide keyboard DialogExport
        public void hideKeyboardDialogExport()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // This needs the export dialog to exist, because it uses the window token of that
            // dialog's OK button.
            inputMethodManager.HideSoftInputFromWindow(btnPopExportOk.WindowToken, 0);
        }

        //hide keyboard DialogSaveAs
        public void hideKeyboardDialogSaveAs()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // This needs the save dialog to exist, because it uses the window token of that
            // dialog's OK button.
            inputMethodManager.HideSoftInputFromWindow(btnPopSaveOk.WindowToken, 0);
        }


        #region ExportDialogFunction
        /// <summary>
        /// The work runs on a pool thread. Only the dialog dismissals are marshalled back to the UI
        /// thread. edtPopExportFileName.Text is read off the UI thread.
        /// </summary>
        private async void saveAsPDFAsync()
        {
            // The lambda is awaited, but this method is async void, so BtnPopExportOk_Click
            // returns before the export finishes.
            await Task.Run(async () =>
            {
                // After Save, the stream's Position is at its end, with the settings document
                // written into it.
                MemoryStream stream = new MemoryStream();
                quickTestActivityData.docSetting.Save(stream);

                List<Stream> streams = new List<Stream>();

                // An empty settings document skips this block, so streams stays empty and the
                // "empty" warning is shown.
                if (quickTestActivityData.docSetting.Pages.Count >= 1)
                {
                    // If the first page extracts null text, it is removed. The result is saved
                    // back into the same stream, after the bytes that are already there.
                    var doc = new PdfLoadedDocument(stream);
                    //Remove empty document
                    try
                    {
                        // The text check reads the original docSetting, not the loaded copy, and
                        // an exception during the check is ignored.
                        if (quickTestActivityData.docSetting.Pages[0].ExtractText() == null)
                        {
                            doc.Pages.RemoveAt(0);
                        }
                    }
                    catch
                    {

                    }
                    doc.Save(stream);
                    // With two or more pages the document is always exported. A single page is
                    // exported only when its text is not null.
                    if (quickTestActivityData.docSetting.Pages.Count >= 2)
                        streams.Add(stream);
                    else
                    if (quickTestActivityData.docSetting.Pages[0].ExtractText() != null)
                    {
                        streams.Add(stream);

                    }
                }
                // With nothing to export, the dialog is closed on the UI thread and a warning is
                // shown.
                if (streams.Count == 0)
                {
                    RunOnUiThread(() =>
                    {
                        popupExportDialog.Dismiss();
                        popupExportDialog.Hide();
                    });
                    Alerter.Create(QuickTestActivity.Instance).SetTitle("Warning").SetText("File can not be empty").SetBackgroundColorRes(Resource.Color.red).Show();
                }
                else
                {
                    // The streams are merged into a new document, which is then saved as the
                    // exported report.
                    PdfDocument pdfDocument = new PdfDocument();

                    PdfDocument.Merge(pdfDocument, streams.ToArray());

                    // The name is read here, after the merge and still on the pool thread.
                    reportFileName = edtPopExportFileName.Text;
                    MemoryStream streamExportReport = new MemoryStream();
                    pdfDocument.Save(streamExportReport);
                    // The stream is rewound after saving, although Save copies it with ToArray,
                    // which does not depend on Position.
                    streamExportReport.Position = 0;
                    string exportFileName = "";
                    // Examples: "a.pdf" is kept as is, "a" becomes "a.pdf", and "x.pdf.bak"
                    // becomes "x.pdf.bak.pdf". A blank name aborts with a warning.
                    if (reportFileName.Trim().Contains(".pdf") && reportFileName.Trim().Length > 4)
                    {
                        // GetExtension returns only the last extension. For example, "x.pdf.bak"
                        // gives ".bak", so ".pdf" is added.
                        if (System.IO.Path.GetExtension(reportFileName.Trim()).Contains(".pdf"))
                        {
                            exportFileName = reportFileName.Trim();
                        }
                        else
                        {
                            exportFileName = reportFileName.Trim() + ".pdf";
                        }
                    }
                    else if (reportFileName.Trim().Length >= 1)
                    {
                        exportFileName = reportFileName.Trim() + ".pdf";
                    }

                    else
                    {
                        RunOnUiThread(() =>
                        {
                            popupExportDialog.Dismiss();
                            popupExportDialog.Hide();
                        });
                        Alerter.Create(QuickTestActivity.Instance).SetTitle("Information").SetText("Please Insert Correct File Name").SetBackgroundColorRes(Resource.Color.red).Show();
                        return;
                    }
                    // Every path that reaches this line has a name that is not blank, so this
                    // check passes.
                    if (exportFileName.Trim().Length >= 1)
                    {
                        try
                        {
                            // The merged PDF is written to the report folder, replacing any file
                            // with the same name.
                            await Save(exportFileName, "application/pdf", streamExportReport);
                        }
                        catch (Exception)
                        {
                            RunOnUiThread(() =>
                            {
                                popupExportDialog.Dismiss();
                                popupExportDialog.Hide();
                            });
                            Alerter.Create(QuickTestActivity.Instance).SetTitle("Warning").SetText("The report could not be saved").SetBackgroundColorRes(Resource.Color.red).Show();
                            return;
                        }
                        // The report name is recorded in the shared data only after the save has
                        // succeeded.
                        quickTestActivityData.fileReportName = exportFileName;

                        RunOnUiThread(()=>
                        {
                            popupExportDialog.Dismiss();
                            popupExportDialog.Hide();
                        });

                        // The message shows the trimmed name as typed, which can be missing the
                        // ".pdf" that was added to the saved file.
                        Alerter.Create(QuickTestActivity.Instance).SetTitle("Information").SetText("The report is successfully saved to \"MyFiles/Elvotec Reports/" + reportFileName.Trim() +"\"").SetBackgroundColorRes(Resource.Color.red).Show();
                        // After a successful save, the report opens in an app chosen from the
                        // chooser.
                        await View();
                    }
                }
            });
        }
        
        #endregion

    }

}
