/*
 * Drives the CT instrument test screen: a tab strip and pager that show a test-object fragment,
 * Play, Stop and Clear buttons that call the shared SplashActivity.OwnerController, a dialog to
 * edit the device IP and port, and a toolbar menu to export, load and save. OnCreate starts a
 * worker thread that every 500 ms posts SetEnability to the UI thread, which repaints the
 * connection icons, shows controller errors and enables buttons from the controller's room state.
 * Export takes the four per-page PDFs held in CTTestActivityData, trims and merges them in
 * saveAsPDFAsync, writes the result through Save and opens it with View. Save As and Load hand
 * file paths to the controller, and a successful Load makes the test-object fragment reload its
 * data.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.General;
using LorroVan.Master;
using LorroVan.Room;
using QuareLia;
using QuareLia.Android;
using Com.Github.Talravan.Android.Spinkit.Style;
using com.refractored;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Fragments.InstrumentTest.CTTest;
using PelsaTro.SRC.Helpers;
using File = Java.IO.File;
using Path = System.IO.Path;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace PelsaTro.SRC.Activities.InstrumentTest.CTTest
{
#pragma warning disable CS0612
    /// <summary>
    /// Orientation and keyboard changes are listed as handled by the activity itself, so Android
    /// does not recreate it for them; OnCreate also locks the screen to portrait.
    /// </summary>
    [Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, Label = "CTTestActivity", Theme = "@style/AppTheme")]
    public class CTTestActivity : AppCompatActivity, IOnTabReselectedListener, Android.Support.V4.View.ViewPager.IOnPageChangeListener, Toolbar.IOnMenuItemClickListener
    {
        /// <summary>
        /// Set at the start of OnCreate to the newest instance; the toasts and alerts in this class
        /// use it as their context.
        /// </summary>
        public static CTTestActivity Instance;

        private Android.Support.V7.Widget.Toolbar toolbar;
        private PagerSlidingTabStrip tabs;
        private CustomViewPager pager;
        private ViewPagerAdapterCTTest adapter;
        private Android.Support.V4.App.Fragment[] _fragments;
        private TextView txtError;
        private ImageView imgConnection, imgHardwareConfig;
        private Button btnPlay, btnStop, btnClear, btnSpaceKey, btnBack;
        private LinearLayout lnTxtError;
        /// <summary>
        /// The polling thread made by RunMainThread; both back handlers abort it just before
        /// Finish.
        /// </summary>
        private Thread checkConnection;
        /// <summary>
        /// Loop condition for CheckConnectionStatus; RunMainThread sets it to true before starting
        /// the thread.
        /// </summary>
        private bool IsPageOnTop;
        private bool backcolor = false;
        /// <summary>
        /// Stays false until the last step of OnCreate, so neither back path does anything during
        /// the three-second delay and the setup that follows it.
        /// </summary>
        private bool flagDisableBack;
        public Syncfusion.Pdf.PdfDocument doc = new Syncfusion.Pdf.PdfDocument();
        /// <summary>
        /// The raw text typed in the export dialog, before any ".pdf" is added; the success alert
        /// shows this text.
        /// </summary>
        public string reportFileName;
        /// <summary>
        /// True until the first export. On every later export the first page of the test-object PDF
        /// is removed before merging.
        /// </summary>
        private bool firstPdfGenerate = true;

        private Button btnPopSaveCancel;
        private Button btnPopExportCancel;
        private Button btnPopSaveOk;
        private Button btnPopExportOk;
        private EditText edtPopSaveFileName;
        private EditText edtPopExportFileName;
        private Com.Github.Talravan.Android.Spinkit.SpinKitView spinKitPopExport;
        private LinearLayout parentPopExport;

        private EditText edtIPConnect1Dialog,
           edtIPConnect2Dialog,
           edtIPConnect3Dialog,
           edtIPConnect4Dialog,
           edtPortDialog;
        private Button btnConnectDialog,
                       btnDisconnectDialog,
                       btnRefreshConnectionDialog,
                       btnErrorDialog;
        private ImageView imgCloseDialog;

        private Com.Github.Talravan.Android.Spinkit.SpinKitView spinKitCTTestActivity;

        #region Dialogs
        private Android.App.Dialog connectionDialog;
        private Android.App.Dialog popupExportDialog;
        private Android.App.Dialog popupSaveDialog;
        #endregion

        #region Fragments
        public static PelsaTro.SRC.Fragments.InstrumentTest.CTTest.TestObjectFragment testObjectFragment;
        #endregion

        /// <summary>
        /// The Java file that Save last targeted. saveAsPDFAsync checks that it exists after
        /// saving, and View opens it.
        /// </summary>
        private Java.IO.File reportFileNameWithExtension;

        /// <summary>
        /// Set by ShowFolderFiles from the picked file and by Save As to the typed name plus
        /// FileExtention.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Set only by ShowFolderFiles; ShowFolderFiles returns it, so a later pick that throws
        /// returns the earlier path.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Chooses the value of FileExtention; Save As sets it to CT before building the file name.
        /// </summary>
        public SaveTypes SaveType { get; set; }

        /// <summary>
        /// Maps SaveType to a file extension: Report gives ".pdf", and CB, CT and CVT use the
        /// constants from the data manager. Any other value gives an empty string, so no extension
        /// is added.
        /// </summary>
        public string FileExtention
        {
            get
            {
                switch (SaveType)
                {
                    case SaveTypes.Report:
                        return ".pdf";
                    case SaveTypes.CB:
                        return QuareLia.DataManager.Constants.CBFileExtention;
                    case SaveTypes.CT:
                        return QuareLia.DataManager.Constants.CTFileExtention;
                    case SaveTypes.CVT:
                        return QuareLia.DataManager.Constants.CVTFileExtention;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Created in OnCreate and passed to TestObjectFragment.NewInstance. The export reads its
        /// four PDF documents and its isExportReportPdf flag, and stores the saved report name in
        /// fileReportName.
        /// </summary>
        CTTestActivityData cTTestActivityData;

        /// <summary>
        /// The external storage directory when it is emulated, else an empty string; in that case
        /// Path.Combine in ReportPath and FilesPath returns only the folder name, a relative path.
        /// </summary>
        public string Root
        {
            get
            {
                string sdCard = "";
                if (Android.OS.Environment.IsExternalStorageEmulated)
                {
                    sdCard = Android.OS.Environment.ExternalStorageDirectory.ToString();
                }
                return sdCard;
            }
        }

        /// <summary>
        /// Each read creates the folder if it is missing. Exceptions from creating it are
        /// ignored.
        /// </summary>
        public string ReportPath
        {
            get
            {
                string temp = System.IO.Path.Combine(Root, "Elvotec Reports");
                try
                { if (!System.IO.Directory.Exists(temp)) System.IO.Directory.CreateDirectory(temp); }
                catch (Exception) { }
                return temp;
            }
        }

        /// <summary>
        /// Same pattern as ReportPath for the folder that Save As writes test files into: each read
        /// creates the folder if it is missing and ignores errors.
        /// </summary>
        public string FilesPath
        {
            get
            {
                string temp = System.IO.Path.Combine(Root, "Elvotec Files");
                try
                { if (!System.IO.Directory.Exists(temp)) System.IO.Directory.CreateDirectory(temp); }
                catch (Exception) { }
                return temp;
            }
        }

        /// <summary>
        /// The room state that the last non-error pass of SetEnability applied; a pass that returns
        /// early because of an error leaves it unchanged.
        /// </summary>
        public StartStopClearStates oldRoomState { get; set; }

        /// <summary>
        /// OnCreate is async void, so Android gets control back at the await below. Views, the menu
        /// listener and the data object are set up first, then the pager, tabs, polling thread and
        /// click handlers are set up three seconds later on the UI thread.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            base.OnCreate(savedInstanceState);

            Instance = this;

            // Needed before the polling thread starts, because that thread posts its UI updates
            // through Xamarin.Forms.Device.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            SetContentView(Resource.Layout.CTTestActivity);

            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar_ctTest);
            // Menu item taps come back through OnMenuItemClick once SetOnMenuItemClickListener
            // below registers this activity.
            toolbar.InflateMenu(Resource.Menu.TestActivityMenu);

            tabs = FindViewById<PagerSlidingTabStrip>(Resource.Id.tabs_CtTestActivity);

            pager = FindViewById<CustomViewPager>(Resource.Id.pager);

            txtError = FindViewById<TextView>(Resource.Id.txtCTTestError);

            btnPlay = FindViewById<Button>(Resource.Id.btnCTTestPlay);

            btnStop = FindViewById<Button>(Resource.Id.btnCTTestStop);

            btnClear = FindViewById<Button>(Resource.Id.btnCTTestClear);

            btnSpaceKey = FindViewById<Button>(Resource.Id.btnSpaceKey);

            btnBack = FindViewById<Button>(Resource.Id.btnCTTestBack);

            imgConnection = FindViewById<ImageView>(Resource.Id.imgCTTestConnection);

            imgHardwareConfig = FindViewById<ImageView>(Resource.Id.imgCTTestHardwareConfig);

            lnTxtError = FindViewById<LinearLayout>(Resource.Id.lnTxtCTTestError);

            spinKitCTTestActivity = FindViewById<Com.Github.Talravan.Android.Spinkit.SpinKitView>(Resource.Id.spinKitCTTestActivity);

            spinKitCTTestActivity.IndeterminateDrawable = new Wave();

            toolbar.SetOnMenuItemClickListener(this);
            cTTestActivityData = new CTTestActivityData();
            // The spinner covers the screen while the delay runs and is hidden after all handlers
            // are attached.
            spinKitCTTestActivity.Visibility = ViewStates.Visible;

            // Until this delay ends the pager has no adapter, the buttons have no handlers and
            // back is ignored.
            await Task.Delay(3000);
            // The pager gets a single fragment, which shares cTTestActivityData with this
            // activity.
            _fragments = new Android.Support.V4.App.Fragment[]
             {
               TestObjectFragment.NewInstance(cTTestActivityData)
             };

            string[] titles = { "Test Object", "Time Test", "Contact Resistance", "Min Voltage", "Signal View" };

            adapter = new ViewPagerAdapterCTTest(this.SupportFragmentManager, _fragments, titles);

            // Keeps up to five pages on each side of the current one alive instead of destroying
            // them while the user swipes.
            pager.OffscreenPageLimit = 5;

            pager.CurrentItem = 0;
            // Converts a 4 dp gap between pages to pixels for this screen; at a density of 2.0
            // that is 8 px.
            pager.PageMargin = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 4, Resources.DisplayMetrics);
            pager.Adapter = adapter;

            tabs.TextAllCaps = false;
            // Binding the strip to the pager comes before the listeners are assigned, so tab taps
            // and page changes reach OnTabReselected and OnPageSelected.
            tabs.SetViewPager(pager);
            tabs.OnTabReselectedListener = this;
            tabs.OnPageChangeListener = this;
            // Kept in a static field so that Load can call LoadData on the fragment shown at
            // position 0.
            testObjectFragment = (TestObjectFragment)adapter.GetItem(0);
            // The first UI refresh is posted from here, before any button handler is attached.
            RunMainThread();


            // Play resets the calibration signal to -1 and the calibration type to None before
            // StartTest, so values from an earlier calibration do not carry into this run.
            btnPlay.Click += (sender, args) =>
            {
                SplashActivity.OwnerController.CalibrationSignalForCalibration = -1;
                SplashActivity.OwnerController.CalibrationTypeForCalibration = CalibrationType.None;
                SplashActivity.OwnerController.StartTest();

            };

            btnStop.Click += (sender, args) =>
            {
                SplashActivity.OwnerController.StopTest();
            };

            // Clear calls ClearError only when the controller reports an error, always hides the
            // error banner, then clears the result.
            btnClear.Click += (sender, args) =>
            {
                if (SplashActivity.OwnerController.HaveError)
                {
                    SplashActivity.OwnerController.ClearError();
                }

                txtError.Text = "";
                lnTxtError.Visibility = ViewStates.Gone;

                SplashActivity.OwnerController.ClearResult();
            };

            // Same steps as OnBackPressed: clear the result, abort the polling thread, then
            // finish.
            btnBack.Click += (sender, args) =>
            {
                if (flagDisableBack)
                {
                    SplashActivity.OwnerController.ClearResult();
                    checkConnection.Abort();
                    Finish();
                }

            };

            // ClearTop means that if the hardware config activity is already in the task, the
            // activities above it are closed and it comes to the front.
            imgHardwareConfig.Click += (sender, args) =>
            {
                Intent intent = new Intent(this, typeof(SRC.Activities.Navigation.HardWareConfigActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            };

            // Each tap builds a new dialog, looks its views up again and attaches fresh handlers
            // to them; the fields then refer to the newest dialog.
            imgConnection.Click += (sender, args) =>
            {
                connectionDialog = new Android.App.Dialog(this);
                connectionDialog.SetContentView(Resource.Layout.ConnectionDialog);
                connectionDialog.Show();
                connectionDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                connectionDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                edtIPConnect1Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIP1ConnectionDialog);
                edtIPConnect2Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIP2ConnectionDialog);
                edtIPConnect3Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIP3ConnectionDialog);
                edtIPConnect4Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIP4ConnectionDialog);
                edtPortDialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtPortConnectionDialog);

                btnConnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnConnectConnectionDialog);
                btnDisconnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnDisconnectConnectionDialog);
                btnRefreshConnectionDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnRefreshConnectionDialog);
                btnErrorDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnErrorConnectionDialog);
                imgCloseDialog = connectionDialog.FindViewById<ImageView>(Resource.Id.imgCloseConnectDialog);

                if (Settings.IPSettings != null)
                {
                    edtIPConnect1Dialog.Text = Settings.IPSettings.Split('.')[0];
                    edtIPConnect2Dialog.Text = Settings.IPSettings.Split('.')[1];
                    edtIPConnect3Dialog.Text = Settings.IPSettings.Split('.')[2];
                    edtIPConnect4Dialog.Text = Settings.IPSettings.Split('.')[3];
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = Settings.IPSettings;
                }

                if (Settings.PortSettings.ToString() != null)
                {
                    // The saved port fills the box and is copied to the controller's LAN data.
                    edtPortDialog.Text = Settings.PortSettings.ToString();
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = Settings.PortSettings;
                }

                // All four octet boxes share one handler, which reverts values outside 0 to 255.
                edtIPConnect1Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect2Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect3Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect4Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;

                // Same save-on-focus and restore-on-blur pattern as the octet boxes, but a value
                // must be from 1 to 65536 inclusive or the text kept in Tag comes back.
                edtPortDialog.FocusChange += (i, e) =>
                {
                    bool hasFocus = e.HasFocus;

                    var edt = (EditText)i;
                    if (hasFocus)
                    {
                        edtPortDialog.Tag = edtPortDialog.Text;
                    }
                    else
                    {
                        if (edt.Text.Trim().Length == 0 || Convert.ToInt32(edt.Text) <= 0 || Convert.ToInt32(edt.Text) > 65536)
                        {
                            edtPortDialog.Text = edt.Tag.ToString();
                        }
                    }
                };

                imgCloseDialog.Click += (s, e) =>
                {
                    connectionDialog.Dismiss();
                };

                btnConnectDialog.Click += (v, e) =>
                {
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;
                    Settings.IPSettings = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;

                    int port;
                    // Text that is not a whole number, such as "abc", falls back to the saved
                    // port, so the controller never gets an unparsed value.
                    if (!int.TryParse(edtPortDialog.Text, out port))
                        port = Settings.PortSettings;
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = port;
                    Settings.PortSettings = port;

                    hideKeyboardDialogConnect();
                    // Disconnecting before connecting makes the server use the new address and
                    // port, even when a link is already open.
                    SplashActivity.OwnerController.Server.Disconnect();
                    SplashActivity.OwnerController.Server.Connect();
                };

                btnDisconnectDialog.Click += (@as, e) =>
                {
                    SplashActivity.OwnerController.Server.Disconnect();
                };

                // Reconnects with the address and port already in the controller's LAN data; the
                // text boxes are not read.
                btnRefreshConnectionDialog.Click += (by, e) =>
                {
                    SplashActivity.OwnerController.Server.Disconnect();
                    SplashActivity.OwnerController.Server.Connect();
                };

                // Unlike the main Clear button, this clears the controller error with no HaveError
                // check, then clears the result and hides the banner.
                btnErrorDialog.Click += (@do, e) =>
                {
                    SplashActivity.OwnerController.ClearError();
                    SplashActivity.OwnerController.ClearResult();
                    txtError.Text = "";
                    lnTxtError.Visibility = ViewStates.Gone;
                };
            };

            spinKitCTTestActivity.Visibility = ViewStates.Gone;

            // The handler is empty, so subscribing has no effect on the screen; all repainting
            // comes from the polling thread.
            SplashActivity.OwnerController.Change += OwnerController_Change;
            // Set last, so back works only once every handler above is attached.
            flagDisableBack = true;

        }

        private void OwnerController_Change(object sender, OnControllerChangeEventArgs e)
        {
        }

        /// <summary>
        /// Shared by all four IP octet boxes. The text on gaining focus is kept in Tag. On losing
        /// focus, an empty value or one outside 0 to 255 is replaced with that kept text. For
        /// example, typing 300 reverts to the earlier 192. Non-numeric text makes Convert.ToInt32
        /// throw.
        /// </summary>
        private void EdtIPConnect1Dialog_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            bool hasFocus = e.HasFocus;
            var edt = (EditText)sender;
            if (hasFocus)
            {
                edt.Tag = edt.Text;
            }
            else
            {
                if (edt.Text.Trim().Length == 0 || Convert.ToInt32(edt.Text) > 255 || Convert.ToInt32(edt.Text) < 0)
                {
                    edt.Text = edt.Tag.ToString();
                }
            }
        }

        /// <summary>
        /// The base method is not called, so the back key never closes the screen while
        /// flagDisableBack is false.
        /// </summary>
        public override void OnBackPressed()
        {
            if (flagDisableBack)
            {
                SplashActivity.OwnerController.ClearResult();
                checkConnection.Abort();
                Finish();
            }
        }

        /// <summary>
        /// Sets the loop flag before starting the thread, so the loop runs at least once.
        /// </summary>
        private void RunMainThread()
        {
            IsPageOnTop = true;
            checkConnection = new Thread(CheckConnectionStatus);
            checkConnection.Start();
        }

        /// <summary>
        /// Runs on a worker thread while IsPageOnTop is true, which is every 500 ms. isRefreshRunning is set
        /// and cleared only inside the posted action, so a new UI update is posted only when no
        /// earlier one is in the middle of running. Nothing in this class sets IsPageOnTop to
        /// false; the back handlers stop the loop by aborting the thread.
        /// </summary>
        private void CheckConnectionStatus()
        {
            bool isRefreshRunning = false;
            while (IsPageOnTop)
            {
                if (!isRefreshRunning)
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        isRefreshRunning = true;

                        SetEnability(SplashActivity.OwnerController.RoomState);

                        isRefreshRunning = false;

                    });
                }

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Called only on the UI thread by the polling loop. Both icons follow Server.IsConnected.
        /// An error overrides the state table: the newest error text is shown, Play and Stop are
        /// disabled and Clear is enabled, and the method returns before oldRoomState is written.
        /// Otherwise the room state picks the one enabled button: _000 none, _001 and _101 Clear,
        /// _010 Stop, _100 Play; any other state leaves the buttons as they were.
        /// </summary>
        private void SetEnability(StartStopClearStates roomState)
        {
            imgConnection.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.connected_g : Resource.Drawable.disconnected_c);

            imgHardwareConfig.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.hardwareConfigActive : Resource.Drawable.hardwareConfigPassive);

            if (SplashActivity.OwnerController.HaveError)
            {

                // Each entry overwrites the banner text, so the last entry stays shown; for ["A",
                // "B"] the banner shows "B". Comparing before assigning avoids resetting the same
                // text every 500 ms, and any exception from reading an entry is ignored.
                if (SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow != null && SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count > 0)
                {
                    for (int i = 0; i < SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count; i++)
                    {
                        lnTxtError.Visibility = ViewStates.Visible;

                        try
                        {
                            if (txtError.Text != SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[i])
                                txtError.Text = SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[i];
                        }
                        catch { }

                    }
                }

                btnPlay.Enabled = false;
                btnPlay.SetBackgroundResource(Resource.Drawable.play_x);

                btnStop.Enabled = false;
                btnStop.SetBackgroundResource(Resource.Drawable.stop);

                btnClear.Enabled = true;
                btnClear.SetBackgroundResource(Resource.Drawable.erase_a);

                return;
            }

            switch (roomState)
            {
                // The Enabled checks only change a button when its value differs; the backgrounds
                // are set again on every pass.
                case StartStopClearStates._000:

                    if (btnPlay.Enabled) btnPlay.Enabled = false;
                    btnPlay.SetBackgroundResource(Resource.Drawable.play_x);

                    if (btnStop.Enabled) btnStop.Enabled = false;
                    btnStop.SetBackgroundResource(Resource.Drawable.stop);

                    if (btnClear.Enabled) btnClear.Enabled = false;
                    btnClear.SetBackgroundResource(Resource.Drawable.erase_a);

                    break;

                case StartStopClearStates._001:
                case StartStopClearStates._101:

                    endSignalTest = false;

                    // The space key is hidden in the _001, _101 and _100 states; no branch here
                    // makes it visible again.
                    btnSpaceKey.Visibility = ViewStates.Gone;

                    if (btnPlay.Enabled) btnPlay.Enabled = false;
                    btnPlay.SetBackgroundResource(Resource.Drawable.play_x);

                    if (btnStop.Enabled) btnStop.Enabled = false;
                    btnStop.SetBackgroundResource(Resource.Drawable.stop);

                    if (!btnClear.Enabled) btnClear.Enabled = true;
                    btnClear.SetBackgroundResource(Resource.Drawable.erase_b);

                    break;

                case StartStopClearStates._010:

                    endSignalTest = true;

                    if (btnPlay.Enabled) btnPlay.Enabled = false;
                    btnPlay.SetBackgroundResource(Resource.Drawable.play_x);

                    if (!btnStop.Enabled) btnStop.Enabled = true;
                    btnStop.SetBackgroundResource(Resource.Drawable.stop_e);

                    if (btnClear.Enabled) btnClear.Enabled = false;
                    btnClear.SetBackgroundResource(Resource.Drawable.erase_a);

                    break;

                case StartStopClearStates._100:

                    if (!btnPlay.Enabled) btnPlay.Enabled = true;
                    btnPlay.SetBackgroundResource(Resource.Drawable.play);

                    if (btnStop.Enabled) btnStop.Enabled = false;
                    btnStop.SetBackgroundResource(Resource.Drawable.stop);
                    
                    if (btnClear.Enabled) btnClear.Enabled = false;
                    btnClear.SetBackgroundResource(Resource.Drawable.erase_a);

                    btnSpaceKey.Visibility = ViewStates.Gone;

                    break;
            }
            oldRoomState = roomState;

        }
        private bool endSignalTest;

        public void OnTabReselected(int position)
        {

        }

        /// <summary>
        /// Hides the soft keyboard whenever a page is selected. When nothing has focus, a new View
        /// stands in so there is a window token to pass.
        /// </summary>
        public void OnPageSelected(int position)
        {
            //hide keyboard
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            View view = CurrentFocus;
            if (view == null)
                view = new View(this);
            imm.HideSoftInputFromWindow(view.WindowToken, 0);

        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        /// <summary>
        /// Starts the async handler without awaiting it and returns true at once, which tells the
        /// toolbar that the item was handled.
        /// </summary>
        public virtual bool OnMenuItemClick(IMenuItem item)
        {
            OnOptionsItemSelectedAsync(item);
            return true;
        }
        /// <summary>
        /// Handles the three menu items: export opens the export dialog, load picks a file and
        /// passes it to the controller, and save as opens the Save As dialog.
        /// </summary>
        private async Task OnOptionsItemSelectedAsync(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menuReportExport)
            {
                // Export is offered only once the shared data reports that the report PDFs are
                // ready; otherwise a short toast asks the user to wait.
                if (cTTestActivityData.isExportReportPdf)
                {
                    popupExportDialog = new Android.App.Dialog(this);
                    popupExportDialog.SetContentView(Resource.Layout.PopupExport);
                    popupExportDialog.Show();
                    // Not cancelable, so a back press or outside tap cannot close it; only OK or
                    // Cancel, or the export itself, dismiss it.
                    popupExportDialog.SetCancelable(false);
                    popupExportDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    popupExportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                    btnPopExportCancel = popupExportDialog.FindViewById<Button>(Resource.Id.btnPopupExportCancel);
                    btnPopExportOk = popupExportDialog.FindViewById<Button>(Resource.Id.btnPopupExportOk);
                    
                    edtPopExportFileName = popupExportDialog.FindViewById<EditText>(Resource.Id.edtPopupExportFileName);
                    
                    spinKitPopExport = popupExportDialog.FindViewById<Com.Github.Talravan.Android.Spinkit.SpinKitView>(Resource.Id.spinKitPopupExport);
                    spinKitPopExport.IndeterminateDrawable = new Wave();

                    parentPopExport = popupExportDialog.FindViewById<LinearLayout>(Resource.Id.parentPopupExport);

                    // New handlers go on the buttons of each new dialog, so one OK tap starts
                    // exactly one export.
                    btnPopExportOk.Click += BtnPopExportOk_Click;
                    btnPopExportCancel.Click += BtnPopupExportCancel_Click;

                }
                else
                {
                    Toast.MakeText(CTTestActivity.Instance, "Wait for Add Report PDF to List", ToastLength.Short).Show();
                }
            }
            else if (item.ItemId == Resource.Id.menuReportLoad)
            {
                // The picker returns an empty string when nothing is picked. A file is loaded only
                // if its path ends with the controller's extension, compared case-insensitively,
                // and the fragment reloads only when Load returns true.
                string tempFilePath = await this.ShowFolderFiles();
                if (tempFilePath.ToLower().EndsWith(SplashActivity.OwnerController.FileExtention.ToLower()))
                { 
                    if (SplashActivity.OwnerController.Load(tempFilePath, true))
                    { testObjectFragment.LoadData(); }
                }

            }
            else if (item.ItemId == Resource.Id.menuReportSaveAs)
            {
                popupSaveDialog = new Android.App.Dialog(this);
                popupSaveDialog.SetContentView(Resource.Layout.PopupSave);
                // AdjustResize shrinks the dialog window when the keyboard opens, so the name box
                // and buttons stay visible.
                popupSaveDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupSaveDialog.Show();
                popupSaveDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                popupSaveDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                btnPopSaveCancel = popupSaveDialog.FindViewById<Button>(Resource.Id.btnPopupSaveCancel);
                btnPopSaveOk = popupSaveDialog.FindViewById<Button>(Resource.Id.btnPopupSaveOk);
                edtPopSaveFileName = popupSaveDialog.FindViewById<EditText>(Resource.Id.edtPopupSaveFileName);

                btnPopSaveOk.Click += BtnPopSaveOk_Click;
                btnPopSaveCancel.Click += BtnPopupSaveCancel_Click;
            }
        }

        /// <summary>
        /// Builds the report from four per-page PDFs held in cTTestActivityData, then saves it
        /// under Elvotec Reports and opens it. All of this runs off the UI thread, so dialog
        /// changes are posted back with RunOnUiThread.
        /// </summary>
        async void saveAsPDFAsync()
        {
            await Task.Run(async () =>
            {
                MemoryStream CTTestObjectStream = new MemoryStream();
                MemoryStream CTTimeTestStream = new MemoryStream();
                MemoryStream CTContactResStream = new MemoryStream();
                MemoryStream CTMinVoltageStream = new MemoryStream();

                // Each per-page document is saved into its own memory stream, which Syncfusion
                // then opens as a loaded document for trimming.
                cTTestActivityData.docTestObject.Save(CTTestObjectStream);
                
                cTTestActivityData.docTimeTest.Save(CTTimeTestStream);

                cTTestActivityData.docContactResistance.Save(CTContactResStream);

                cTTestActivityData.docMinVoltage.Save(CTMinVoltageStream);

                List<System.IO.Stream> PdfStreamList = new List<Stream>();
                // A test-object PDF with at least one page is opened again, has its first page
                // removed on every export after the first, and is saved into the same stream. It
                // joins the merge list when the source has two or more pages, or one page whose
                // extracted text is not null.
                if (cTTestActivityData.docTestObject.Pages.Count >= 1)
                {
                    PdfLoadedDocument TestObjectLoadedDoc = new PdfLoadedDocument(CTTestObjectStream);
                    if (!firstPdfGenerate)
                        TestObjectLoadedDoc.Pages.RemoveAt(0);
                    firstPdfGenerate = false;

                    TestObjectLoadedDoc.Save(CTTestObjectStream);
                    if (cTTestActivityData.docTestObject.Pages.Count >= 2)
                        PdfStreamList.Add(CTTestObjectStream);
                    else if (cTTestActivityData.docTestObject.Pages[0].ExtractText() != null)
                        PdfStreamList.Add(CTTestObjectStream);
                }

                if (cTTestActivityData.docTimeTest.Pages.Count >= 1)
                {
                    PdfLoadedDocument TimeTestLoadedDoc = new PdfLoadedDocument(CTTimeTestStream);
                    // The time test sections are three pages long, so a count that is not a
                    // multiple of 3 loses its first page, e.g. 7 pages become 6. Pages with no
                    // extracted text are then removed, and the stream joins the list only when the
                    // source document has two or more pages.
                    if (TimeTestLoadedDoc.PageCount % 3 != 0)
                        TimeTestLoadedDoc.Pages.RemoveAt(0);

                    for (int i = 0; i < TimeTestLoadedDoc.PageCount; i++)
                    {
                        if (TimeTestLoadedDoc.Pages[i].ExtractText() == null)
                            TimeTestLoadedDoc.Pages.RemoveAt(i);
                    }

                    TimeTestLoadedDoc.Save(CTTimeTestStream);
                    if (cTTestActivityData.docTimeTest.Pages.Count >= 2)
                        PdfStreamList.Add(CTTimeTestStream);
                }

                if (cTTestActivityData.docContactResistance.Pages.Count >= 1)
                {
                    // Same trimming for contact resistance, whose sections are two pages long: 5
                    // pages become 4.
                    PdfLoadedDocument ContactResLoadedDoc = new PdfLoadedDocument(CTContactResStream);
                    if (ContactResLoadedDoc.PageCount % 2 != 0)
                        ContactResLoadedDoc.Pages.RemoveAt(0);

                    for (int i = 0; i < ContactResLoadedDoc.PageCount; i++)
                    {
                        if (ContactResLoadedDoc.Pages[i].ExtractText() == null)
                            ContactResLoadedDoc.Pages.RemoveAt(i);
                    }

                    ContactResLoadedDoc.Save(CTContactResStream);
                    if (cTTestActivityData.docContactResistance.Pages.Count >= 2)
                        PdfStreamList.Add(CTContactResStream);
                }

                if (cTTestActivityData.docMinVoltage.Pages.Count >= 1)
                {
                    // Same trimming for minimum voltage, in sections of three pages.
                    PdfLoadedDocument minVoltageLoadedDoc = new PdfLoadedDocument(CTMinVoltageStream);
                    if (minVoltageLoadedDoc.PageCount % 3 != 0)
                        minVoltageLoadedDoc.Pages.RemoveAt(0);

                    for (int i = 0; i < minVoltageLoadedDoc.PageCount; i++)
                    {
                        if (minVoltageLoadedDoc.Pages[i].ExtractText() == null)
                            minVoltageLoadedDoc.Pages.RemoveAt(i);
                    }

                    minVoltageLoadedDoc.Save(CTMinVoltageStream);
                    if (cTTestActivityData.docMinVoltage.Pages.Count >= 2)
                        PdfStreamList.Add(CTMinVoltageStream);
                }

                // When no section qualifies, the dialog is closed and a warning is shown instead
                // of writing an empty file.
                if (PdfStreamList.Count == 0)
                {
                    this.RunOnUiThread(() =>
                    {
                        popupExportDialog.Dismiss();
                        popupExportDialog.Hide();
                    });
                    Com.Zenvafen.Alerter.Alerter.Create(Instance).SetTitle("Warning").SetText("File can not be empty").SetBackgroundColorRes(Resource.Color.navigation_enabled_color).Show();
                }
                else
                {
                    // Merges the streams in the order they were added: test object, time test,
                    // contact resistance, minimum voltage.
                    PdfDocument doc = new PdfDocument();

                    PdfDocument.Merge(doc, PdfStreamList.ToArray());

                    reportFileName = edtPopExportFileName.Text;

                    MemoryStream stream = new MemoryStream();
                    doc.Save(stream);
                    stream.Position = 0;

                    string exportFileName = "";
                    // Picks the file name: "report.pdf" is kept; "a.pdf.bak" contains ".pdf" but
                    // its extension is ".bak", so it becomes "a.pdf.bak.pdf"; "report" becomes
                    // "report.pdf"; ".pdf" alone has length 4 and becomes ".pdf.pdf"; a blank name
                    // closes the dialog with an alert and nothing is written.
                    if (reportFileName.Trim().Contains(".pdf") && reportFileName.Trim().Length > 4)
                    {
                        exportFileName = System.IO.Path.GetExtension(reportFileName.Trim()).Contains(".pdf") ? reportFileName.Trim() : (reportFileName.Trim() + ".pdf");
                    }
                    else if (reportFileName.Trim().Length >= 1)
                    {
                        exportFileName = (reportFileName.Trim() + ".pdf");
                    }
                    else
                    {
                        this.RunOnUiThread(() =>
                        {
                            popupExportDialog.Dismiss();
                            popupExportDialog.Hide();
                        });
                        Com.Zenvafen.Alerter.Alerter.Create(Instance).SetTitle("Information").SetText("Please Insert Correct File Name").SetBackgroundColorRes(Resource.Color.navigation_enabled_color).Show();

                        return;
                    }

                    if (exportFileName.Trim().Length >= 1)
                    {
                        // After the write, success is judged only by whether the target file now
                        // exists, because Save swallows its own errors.
                        await Save(exportFileName, "application/pdf", stream);
                        if (reportFileNameWithExtension == null || !reportFileNameWithExtension.Exists())
                        {
                            this.RunOnUiThread(() =>
                            {
                                popupExportDialog.Dismiss();
                                popupExportDialog.Hide();
                            });
                            Com.Zenvafen.Alerter.Alerter.Create(Instance).SetTitle("Warning").SetText("The report could not be saved").SetBackgroundColorRes(Resource.Color.navigation_enabled_color).Show();
                            return;
                        }
                        // The stored name includes the ".pdf" extension.
                        cTTestActivityData.fileReportName = exportFileName;

                        this.RunOnUiThread(() =>
                        {
                            popupExportDialog.Dismiss();
                            popupExportDialog.Hide();
                        });
                        Com.Zenvafen.Alerter.Alerter.Create(Instance).SetTitle("Information").SetText("The report is successfully saved to \"MyFiles/Elvotec Reports/" + reportFileName.Trim() + "\"").SetBackgroundColorRes(Resource.Color.navigation_enabled_color).Show();

                        // Opens the saved report in another app after the success alert.
                        await View();
                    }
                }
            });
        }

        /// <summary>
        /// Hides the keyboard, then shows the spinner and makes the form invisible; the form keeps
        /// its space, so the dialog keeps its size. The export runs without being awaited and
        /// closes the dialog when it finishes.
        /// </summary>
        private async void BtnPopExportOk_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogExport();
            spinKitPopExport.Visibility = ViewStates.Visible;
            parentPopExport.Visibility = ViewStates.Invisible;
            saveAsPDFAsync();
        }

        private async void BtnPopupExportCancel_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogExport();
            popupExportDialog.Dismiss();
            popupExportDialog.Hide();
        }

        /// <summary>
        /// A null, empty or whitespace-only name only shows a warning. In every case the dialog is
        /// closed afterwards, so the user must reopen Save As to try again.
        /// </summary>
        private void BtnPopSaveOk_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogSaveAs();
            if (string.IsNullOrEmpty(edtPopSaveFileName.Text) || string.IsNullOrWhiteSpace(edtPopSaveFileName.Text))
            {
                Com.Zenvafen.Alerter.Alerter.Create(Instance).SetTitle("Warning").SetText("File name can not be empty").SetBackgroundColorRes(Resource.Color.navigation_enabled_color).Show();
            }
            else
            {
                // Save As always uses the CT type, so the name gets CTFileExtention, the extension
                // Load accepts on this screen. The CVT branch is never reached from here.
                SaveType = SaveTypes.CT;
                switch (SaveType)
                {
                    case SaveTypes.CT:
                        FileName = edtPopSaveFileName.Text + FileExtention;
                        String dirName = FilesPath;
                        // The full path is the files folder, a slash and the name with its
                        // extension; the folder was already created by reading FilesPath on the
                        // line above.
                        string path = FilesPath + "/" + FileName;
                        try { if (!System.IO.Directory.Exists(dirName)) System.IO.Directory.CreateDirectory(dirName); }
                        catch (Exception e1) { var exDetails = e1.Message; }
                        SplashActivity.OwnerController.Save(path);
                        break;
                    case SaveTypes.CVT:
                        break;
                }
            }

            popupSaveDialog.Dismiss();
            popupSaveDialog.Hide();
        }

        private void BtnPopupSaveCancel_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogSaveAs();
            popupSaveDialog.Dismiss();
            popupSaveDialog.Hide();
        }

        /// <summary>
        /// Opens the cross-platform file picker. A cancelled pick, which returns null, gives an
        /// empty string. Otherwise the picked path and name are stored in FilePath and FileName and
        /// the path is returned. Exceptions are swallowed, and FilePath is then returned as it was
        /// before the call.
        /// </summary>
        public async virtual Task<string> ShowFolderFiles()
        {
            try
            {
                FileData fileData = await CrossFilePicker.Current.PickFile();

                if (fileData == null)
                    return "";

                FilePath = fileData.FilePath;
                FileName = fileData.FileName;
                string contents = Encoding.UTF8.GetString(fileData.DataArray);
            }
            catch (Exception)
            {
            }

            return FilePath;
        }

        /// <summary>
        /// Writes the stream's whole buffer to ReportPath/filename, deleting any existing file of
        /// that name first. Errors are swallowed; a failed write leaves no file, which the caller
        /// checks.
        /// </summary>
        public async Task Save(string filename, string contentType, MemoryStream stream)
        {
            await Task.Run(() =>
            {
                try
                {

                    // A Java.IO.File is kept so the caller can check Exists and View can hand the
                    // same file to FileProvider.
                    File exportFolder = new File(ReportPath);

                    reportFileNameWithExtension = new File(exportFolder, filename);
                    if (reportFileNameWithExtension.Exists())
                    {
                        reportFileNameWithExtension.Delete();
                    }

                    try
                    {
                        using (Java.IO.FileOutputStream outs = new Java.IO.FileOutputStream(reportFileNameWithExtension))
                        {
                            outs.Write(stream.ToArray());
                            outs.Flush();
                            outs.Close();
                        }
                    }
                    catch (Java.Lang.Exception e)
                    {
                        var exDetails = e.Message;
                        reportFileNameWithExtension.Delete();
                    }
                }
                catch{}
            }
            );
        }

        /// <summary>
        /// Does nothing when the report file is missing. Otherwise it makes a content URI through
        /// FileProvider with the authority "&lt;package&gt;.provider", finds the MIME type from the
        /// file extension ("pdf" gives "application/pdf"), grants read permission and lets the user
        /// choose a viewer app. MainActivity.Instance is the context used.
        /// </summary>
        public async Task View()
        {
            if (reportFileNameWithExtension.Exists())
            {
                Android.Net.Uri uriURN = FileProvider.GetUriForFile(MainActivity.Instance, MainActivity.Instance.ApplicationContext.PackageName + ".provider", reportFileNameWithExtension);
                var fileExtension = Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(reportFileNameWithExtension).ToString());
                var mimeType = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(fileExtension);
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                intent.SetDataAndType(uriURN, mimeType);
                MainActivity.Instance.StartActivity(Intent.CreateChooser(intent, "Choose App"));
            }
        }

        /// <summary>
        /// Uses the Save As OK button's window token, so it needs the Save As dialog to have been
        /// opened at least once.
        /// </summary>
        public void hideKeyboardDialogSaveAs()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(btnPopSaveOk.WindowToken, 0);
        }

        /// <summary>
        /// Uses the export OK button's window token, so it needs the export dialog to have been
        /// opened at least once.
        /// </summary>
        public void hideKeyboardDialogExport()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(btnPopExportOk.WindowToken, 0);
        }

        /// <summary>
        /// Uses the Connect button's window token from the most recently opened connection dialog.
        /// </summary>
        public void hideKeyboardDialogConnect()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(btnConnectDialog.WindowToken, 0);
        }

    }
#pragma warning restore CS0612

}
