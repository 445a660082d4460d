/*
 * Runs the CB test screen. It is a landscape activity with five tab pages that all share one
 * CBTestActivityData object. A toolbar menu exports, opens and saves files, and the play, stop,
 * clear and space-key buttons drive SplashActivity.OwnerController. OnCreate builds the views,
 * waits three seconds, creates the pages, starts a background polling thread and subscribes to
 * controller changes. Every 500 ms the thread posts SetEnability to the UI thread, which redraws
 * the connection icons, shows device errors and enables or disables buttons and page inputs
 * according to the controller's RoomState. Export merges the pages' PDF documents into one report
 * file and opens it, and Save As writes the controller's data to a files folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LorroVan.General;
using LorroVan.Master;
using LorroVan.Room;
using QuareLia;
using QuareLia.Android;
using QuareLia.DataManager;
using static QuareLia.DataManager.CBTest;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Com.Github.Talravan.Android.Spinkit;
using com.refractored;
using Java.IO;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using PelsaTro.SRC;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Activities.Navigation;
using PelsaTro.SRC.Fragments.InstrumentTest.CBTest;
using PelsaTro.SRC.Helpers;

using Alerter = Com.Zenvafen.Alerter.Alerter;
using Con = QuareLia.DataManager.Constants;


namespace PelsaTro.SRC.Activities.InstrumentTest.CBTest
{
    /// <summary>
    /// Orientation and keyboard-hidden changes are declared as handled by the activity, so Android
    /// does not recreate it for them. OnCreate also locks the screen to landscape.
    /// </summary>
    [Activity(Label = "CBTestActivity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, Theme = "@style/AppTheme")]
    public class CBTestActivity : AppCompatActivity, ViewPager.IOnPageChangeListener, Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener
    {
        public PdfDocument doc = new PdfDocument();
        /// <summary>
        /// Set to the newest instance in OnCreate. The back handlers use it as the intent context,
        /// and toasts and alerts use it as their context.
        /// </summary>
        public static CBTestActivity Instance;
        private Android.Support.V7.Widget.Toolbar toolbar;
        private PagerSlidingTabStrip tabs;
        private CustomViewPager pager;
        private ViewPagerAdapterCBTest adapter;
        /// <summary>
        /// The five tab pages in tab order. The index matches the titles array, the casts after the
        /// adapter is built, and the positions handled in OnPageSelected.
        /// </summary>
        private Android.Support.V4.App.Fragment[] _fragments;

        #region Nav bar View

        private TextView txtError;
        private ImageView imgConnection;
        private ImageView imgHardwareConfig;
        private Button btnPlay;
        private Button btnStop;
        private Button btnClear;
        private Button btnSpaceKey;
        private Button btnBack;
        private LinearLayout lnTxtError;

        #endregion

        #region Thread
        private Thread checkConnection;
        /// <summary>
        /// RunMainThread sets this to true before it starts the polling thread, and that thread
        /// loops for as long as the flag stays true.
        /// </summary>
        bool IsPageOnTop = false;
        #endregion

        /// <summary>
        /// Static gate for the one-time jump to PreferencesActivity when the device version differs
        /// from the app's. SetEnability clears it when it makes that jump, and the end of OnCreate
        /// sets it back to true.
        /// </summary>
        public static bool isUpdateHardware = true;
        /// <summary>
        /// Flipped on every SetEnability pass in state _010 during a MinVoltageCB test, and it
        /// picks the dark or light space-key background. Because the pass repeats every 500 ms, the
        /// button alternates between the two backgrounds at about that rate.
        /// </summary>
        private bool backcolor = false;
        /// <summary>
        /// Becomes true only as the last steps of OnCreate run, after the pages, the polling thread
        /// and the subscription exist. Until then, both the back key and the back button do
        /// nothing, because their cleanup uses those fields.
        /// </summary>
        private bool flagDisableBack = false;
        /// <summary>
        /// Raw text typed in the export dialog. The saved file name is derived from it and may gain
        /// a .pdf suffix.
        /// </summary>
        public string reportFileName;

        #region Pop up Export
        /// <summary>
        /// True until the first export has run. On every later export, the first page of the
        /// test-object PDF is removed before merging.
        /// </summary>
        private bool firstPdfGenerate = true;
        private Button btnPopSaveCancel, btnPopExportCancel;
        private Button btnPopSaveOk, btnPopExportOk;
        private EditText edtPopSaveFileName, edtPopExportFileName;
        private SpinKitView spinKitPopExport;
        private LinearLayout parentPopExport;

        #endregion

        #region Pop up connection
        private EditText edtIPConnect1Dialog, edtIPConnect2Dialog, edtIPConnect3Dialog, edtIPConnect4Dialog, edtPortDialog;
        private Button btnConnectDialog, btnDisconnectDialog, btnRefreshConnectionDialog, btnErrorDialog;
        private ImageView imgCloseDialog;
        private SpinKitView spinKitCbTestActivity;
        #endregion

        #region Dialog
        /// <summary>
        /// Each dialog is built anew every time it is opened, and these fields always point at the
        /// latest one so that the click handlers and keyboard helpers can reach it.
        /// </summary>
        private Android.App.Dialog connectionDialog, popupExportDialog, popupSaveDialog;
        #endregion

        #region Fragment
        /// <summary>
        /// Static references to the five pages, taken from the adapter in OnCreate. The button
        /// handlers, SetEnability and the menu handlers call these directly rather than going
        /// through the pager.
        /// </summary>
        public static TestObjectFragment testObjectFragment;
        public static TimeTestFragment timeTestFragment;
        public static ContactResistanceFragment contactResistanceFragment;
        public static MinVoltageFragment minVoltageFragment;
        public static SignalViewFragment signalViewFragment;
        /// <summary>
        /// One data object is handed to every page. The export reads its four PDF documents and its
        /// isExportReportPdf flag, SetEnability writes isStartEndTest, and a successful export
        /// stores fileReportName here.
        /// </summary>
        private CBTestActivityData cBTestActivityData;
        /// <summary>
        /// The file written by the most recent Save call. saveAsPDFAsync checks that it exists
        /// after saving, and View opens it.
        /// </summary>
        private Java.IO.File reportFileNameWithExtension;

        #endregion

        #region Variable For File Picker
        /// <summary>
        /// Set by the Save As handler to the typed name plus FileExtention, and by ShowFolderFiles
        /// to the picked file's name.
        /// </summary>
        public string FileName { get; set; }

        public string FilePath { get; set; }

        /// <summary>
        /// Selects the extension returned by FileExtention. The Save As handler sets it just before
        /// it builds the file name.
        /// </summary>
        public SaveTypes SaveType { get; set; }

        /// <summary>
        /// Maps SaveType to an extension. Report gives .pdf, CB, CT and CVT take their extensions
        /// from Constants, and any other value gives an empty string, which leaves the typed name
        /// unchanged.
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
                        return Con.CBFileExtention;

                    case SaveTypes.CT:
                        return Con.CTFileExtention;

                    case SaveTypes.CVT:
                        return Con.CVTFileExtention;

                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Returns the external storage directory as a string when that storage is emulated, and an
        /// empty string otherwise. With an empty root, Path.Combine in the folder properties yields
        /// the bare folder name as a relative path.
        /// </summary>
        public string Root
        {
            get
            {
                var result = "";
                if (Android.OS.Environment.IsExternalStorageEmulated)
                {
                    result = Android.OS.Environment.ExternalStorageDirectory.ToString();
                }

                return result;
            }
        }

        /// <summary>
        /// Save uses this as the parent folder for every exported report.
        /// </summary>
        public string ReportPath
        {
            get
            {
                // Every read of this property checks for the folder and creates it if needed. An
                // exception here is swallowed, so the path is returned even if the folder could
                // not be made.
                var result = Path.Combine(Root, "Elvotec Reports");
                try
                {
                    if (!Directory.Exists(result))
                    {
                        Directory.CreateDirectory(result);
                    }
                }
                catch (Exception ex)
                {

                }
                return result;
            }
        }

        /// <summary>
        /// Folder where Save As writes controller files. Each read checks for the folder and tries
        /// to create it, and any error while creating it is ignored.
        /// </summary>
        public string FilesPath
        {
            get
            {
                var result = Path.Combine(Root, "Elvotec Files");
                try
                {
                    if (!Directory.Exists(result))
                    {
                        Directory.CreateDirectory(result);
                    }
                }
                catch (Exception ex)
                {

                }
                return result;
            }
        }
        #endregion

        /// <summary>
        /// The RoomState seen on the previous SetEnability pass. It lets the end-of-test result
        /// display run only on the first pass after the state changes into _001 or _101.
        /// </summary>
        public StartStopClearStates oldRoomState { get; set; }

        /// <summary>
        /// Declared async void so the three-second delay can wait without blocking the UI thread.
        /// Android gets control back at the first await, so OnResume runs before the pages, click
        /// handlers and polling thread exist.
        /// </summary>
        protected async override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate so the activity starts in landscape.
            RequestedOrientation = ScreenOrientation.Landscape;
            base.OnCreate(savedInstanceState);
            Instance = this;
            // Initializes Xamarin.Forms, which CheckConnectionStatus relies on to post work
            // through Xamarin.Forms.Device.BeginInvokeOnMainThread.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.activity_cb_test);

            // Keeps the soft keyboard hidden when the screen first opens.
            Window.SetSoftInputMode(SoftInput.StateHidden);

            #region Init

            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // The inflated menu supplies the saveReport, openReport and saveAs items, which
            // OnOptionsItemSelectedAsync tells apart by ItemId.
            toolbar.InflateMenu(Resource.Menu.cbMenu);
            tabs = FindViewById<PagerSlidingTabStrip>(Resource.Id.tabs);
            pager = FindViewById<CustomViewPager>(Resource.Id.pager);

            txtError = FindViewById<TextView>(Resource.Id.txtError);
            btnPlay = FindViewById<Button>(Resource.Id.btnPlay);
            btnStop = FindViewById<Button>(Resource.Id.btnStop);
            btnClear = FindViewById<Button>(Resource.Id.btnClear);
            btnSpaceKey = FindViewById<Button>(Resource.Id.btnSpaceKey);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            imgConnection = FindViewById<ImageView>(Resource.Id.imgConnection);
            imgHardwareConfig = FindViewById<ImageView>(Resource.Id.imgHardwareConfig);
            lnTxtError = FindViewById<LinearLayout>(Resource.Id.lnTxtError);
            spinKitCbTestActivity = FindViewById<SpinKitView>(Resource.Id.spin_kit_cb);
            spinKitCbTestActivity.IndeterminateDrawable = new Com.Github.Talravan.Android.Spinkit.Style.Wave();

            // Routes toolbar menu clicks to OnMenuItemClick on this activity.
            toolbar.SetOnMenuItemClickListener(this);
            cBTestActivityData = new CBTestActivityData();

            #endregion
            // The spinner stays visible during the three-second wait and is hidden again after all
            // handlers are attached.
            spinKitCbTestActivity.Visibility = ViewStates.Visible;
            await System.Threading.Tasks.Task.Delay(3000);
            // Every page receives the same cBTestActivityData instance, so values a page writes
            // are visible to the other pages and to the export code.
            _fragments = new Android.Support.V4.App.Fragment[]{
                TestObjectFragment.NewInstance(cBTestActivityData),
                TimeTestFragment.NewInstance(cBTestActivityData),
                ContactResistanceFragment.NewInstance(cBTestActivityData),
                MinVoltageFragment.NewInstance(cBTestActivityData),
                SignalViewFragment.NewInstance(cBTestActivityData)
            };
            string[] titles = { "Test Object", "Time Test", "Contact Resistance", "Min Voltage", "Signal View" };
            adapter = new ViewPagerAdapterCBTest(this.SupportFragmentManager, _fragments, titles);

            // With five pages, a limit of 5 keeps every page alive, so each page's views stay
            // created while other tabs are shown. The static page references can then be used from
            // any tab.
            pager.OffscreenPageLimit = 5;
            pager.CurrentItem = 0;
            // Converts 4 dp to pixels for the gap between pages. For example, a display density of
            // 2.0 gives 8 px.
            pager.PageMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, this.Resources.DisplayMetrics);
            pager.Adapter = adapter;

            tabs.TextAllCaps = false;
            // The tab strip follows the pager, and page-change callbacks come back to this
            // activity through OnPageSelected.
            tabs.SetViewPager(pager);
            tabs.OnPageChangeListener = this;

            // Each cast expects the adapter to return pages in the order of the array above. If
            // that order changes, these lines throw InvalidCastException.
            testObjectFragment = (TestObjectFragment)adapter.GetItem(0);
            timeTestFragment = (TimeTestFragment)adapter.GetItem(1);
            contactResistanceFragment = (ContactResistanceFragment)adapter.GetItem(2);
            minVoltageFragment = (MinVoltageFragment)adapter.GetItem(3);
            signalViewFragment = (SignalViewFragment)adapter.GetItem(4);

            // Starts the first polling thread. OnResume does not start one at this point because
            // checkConnection was still null when it ran.
            RunMainThread();

            #region Event
            // Both calibration selectors are set to -1 before StartTest, with the type given as -1
            // cast to CalibrationType.
            btnPlay.Click += delegate
            {
                //Play Event
                SplashActivity.OwnerController.CalibrationSignalForCalibration = -1;
                SplashActivity.OwnerController.CalibrationTypeForCalibration = (CalibrationType)(-1);
                SplashActivity.OwnerController.StartTest();
            };

            btnStop.Click += delegate
            {
                //Stop Event
                SplashActivity.OwnerController.StopTest();
            };

            // Clears a controller error only if one is present, then empties and hides the error
            // banner. Next it clears the result views of three pages, re-enables input on four
            // pages, and finally clears the controller's result.
            btnClear.Click += delegate
            {
                //Clear Event                 
                if (SplashActivity.OwnerController.HaveError)
                {
                    SplashActivity.OwnerController.ClearError();
                }
                txtError.Text = "";
                lnTxtError.Visibility = ViewStates.Gone;
                timeTestFragment.ClearAll();
                minVoltageFragment.ClearAll();
                signalViewFragment.ClearAll();
                timeTestFragment.EnableAll();
                minVoltageFragment.EnableAll();
                contactResistanceFragment.EnableAll();
                testObjectFragment.EnableAll();
                SplashActivity.OwnerController.ClearResult();

            };

            // Does the same steps as OnBackPressed, and does nothing until flagDisableBack is set
            // at the end of OnCreate.
            btnBack.Click += delegate
            {
                if (flagDisableBack)
                {
                    //Back Event
                    SplashActivity.OwnerController.Change -= OwnerController_Change;
                    SplashActivity.OwnerController.ClearResult();
                    timeTestFragment.ClearAll();
                    minVoltageFragment.ClearAll();
                    signalViewFragment.ClearAll();
                    // Stops the polling thread, which otherwise keeps posting SetEnability while
                    // IsPageOnTop stays true.
                    checkConnection.Abort();
                    var activity = new Intent(Instance, typeof(MainActivity));
                    // ClearTop goes back to an existing MainActivity in the task and finishes the
                    // activities above it, this one included.
                    activity.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(activity);
                }
            };

            // Opens the hardware configuration screen with the extra "onCbTest" set to the string
            // "true".
            imgHardwareConfig.Click += delegate
            {
                //Run Preference
                Intent activity = new Intent(this, typeof(HardWareConfigActivity));
                activity.AddFlags(ActivityFlags.ClearTop);
                // The extra is a string, not a boolean, so the receiving screen has to read it as
                // a string.
                activity.PutExtra("onCbTest", "true");
                StartActivity(activity);
            };
            // Decides between sending a key trigger and stopping the test, based on the
            // minimum-voltage selection, the current frame index and the assessment strings.
            // isEvent records that a branch already acted. When no branch fires for a known
            // selection, isEvent stays false and the trigger is sent at the bottom. The default
            // case sets isEvent, so an unknown selection does nothing.
            btnSpaceKey.Click += delegate
            {
                bool isEvent = false;
                CB_MinimumVoltage MVtest = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage;
                switch (MVtest.SelectIndexCheckbox)
                {
                    // On frame 0 this advances only when every checked assessment reads "Passed":
                    // DCG alone, cross alone, or both. On frame 1 it advances when SC passed. Any
                    // other result on a frame other than 2 stops the test, including frame 0 with
                    // neither box checked. Frame 2 falls through to the trigger at the bottom.
                    case (int)MinVoltageSelection.DCG_VA_SC_VA:
                        if (SplashActivity.OwnerController.CurrentFrameIndex == 0 && MVtest.DCG_Check && MVtest.DCG_Assessment == "Passed" && !MVtest.Corresponding_Check)
                        {
                            //Space Key Event
                            SplashActivity.OwnerController.SendKeyTrigger();
                            isEvent = true;
                        }
                        else if (SplashActivity.OwnerController.CurrentFrameIndex == 0 && MVtest.Corresponding_Check && MVtest.Cross_Assessment == "Passed" && !MVtest.DCG_Check)
                        {
                            //Space Key Event
                            SplashActivity.OwnerController.SendKeyTrigger();
                            isEvent = true;
                        }
                        else if ((SplashActivity.OwnerController.CurrentFrameIndex == 0 && MVtest.DCG_Check && MVtest.DCG_Assessment == "Passed" && MVtest.Corresponding_Check && MVtest.Cross_Assessment == "Passed") ||
                            (SplashActivity.OwnerController.CurrentFrameIndex == 1 && MVtest.SC_Assessment == "Passed"))
                        {
                            //Space Key Event
                            SplashActivity.OwnerController.SendKeyTrigger();
                            isEvent = true;
                        }
                        else if ((SplashActivity.OwnerController.CurrentFrameIndex != 2))
                        {
                            //Stop Event
                            SplashActivity.OwnerController.StopTest();
                            isEvent = true;
                        }
                        break;
                    // Frame 0 advances when SC passed, and every other frame except 1 stops the
                    // test. Frame 1 leaves isEvent false, so it reaches the trigger at the bottom.
                    case (int)MinVoltageSelection.SC_VA:

                        if (SplashActivity.OwnerController.CurrentFrameIndex == 0 && MVtest.SC_Assessment == "Passed")
                        {
                            //Space Key Event
                            SplashActivity.OwnerController.SendKeyTrigger();
                            isEvent = true;
                        }
                        else if ((SplashActivity.OwnerController.CurrentFrameIndex != 1))
                        {
                            //Stop Event
                            SplashActivity.OwnerController.StopTest();
                            isEvent = true;
                        }
                        break;
                    // Frame 0 has the same three DCG and cross cases as the combined selection,
                    // but there is no SC step. Frame 1 falls through to the trigger at the bottom,
                    // and every other frame stops the test.
                    case (int)MinVoltageSelection.DCG_VA:

                        if (SplashActivity.OwnerController.CurrentFrameIndex == 0 && MVtest.DCG_Check && MVtest.DCG_Assessment == "Passed" && !MVtest.Corresponding_Check)
                        {
                            //Space Key Event
                            SplashActivity.OwnerController.SendKeyTrigger();
                            isEvent = true;
                        }
                        else if (SplashActivity.OwnerController.CurrentFrameIndex == 0 && MVtest.Corresponding_Check && MVtest.Cross_Assessment == "Passed" && !MVtest.DCG_Check)
                        {
                            //Space Key Event
                            SplashActivity.OwnerController.SendKeyTrigger();
                            isEvent = true;
                        }
                        else if (SplashActivity.OwnerController.CurrentFrameIndex == 0 && MVtest.DCG_Check && MVtest.DCG_Assessment == "Passed" && MVtest.Corresponding_Check && MVtest.Cross_Assessment == "Passed")
                        {
                            //Space Key Event
                            SplashActivity.OwnerController.SendKeyTrigger();
                            isEvent = true;
                        }
                        else if ((SplashActivity.OwnerController.CurrentFrameIndex != 1))
                        {
                            //Stop Event
                            SplashActivity.OwnerController.StopTest();
                            isEvent = true;
                        }
                        break;
                    default:
                        isEvent = true;
                        break;
                }
                // Runs only when a known selection matched none of its branches, for example frame
                // 1 under SC_VA.
                if (isEvent == false)
                {
                    SplashActivity.OwnerController.SendKeyTrigger();
                }

            };
            // Builds a new dialog on every tap and rebinds the dialog fields to its views. The
            // handlers attached below therefore belong to the newest dialog only.
            imgConnection.Click += delegate
            {
                connectionDialog = new Android.App.Dialog(this);
                connectionDialog.SetContentView(Resource.Layout.popup_connection);
                connectionDialog.Show();
                connectionDialog.Window.SetLayout(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                connectionDialog.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);

                #region Init pop up connection
                edtIPConnect1Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect1Dialog);
                edtIPConnect2Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect2Dialog);
                edtIPConnect3Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect3Dialog);
                edtIPConnect4Dialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtIPConnect4Dialog);
                edtPortDialog = connectionDialog.FindViewById<EditText>(Resource.Id.edtPortDialog);
                btnConnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnConnectDialog);
                btnDisconnectDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnDisconnectDialog);
                btnRefreshConnectionDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnRefreshConnectionDialog);
                btnErrorDialog = connectionDialog.FindViewById<Button>(Resource.Id.btnErrorDialog);
                imgCloseDialog = connectionDialog.FindViewById<ImageView>(Resource.Id.imgCloseDialog);
                #endregion

                // The saved IP is split on '.', and parts 0 to 3 fill the four boxes, so a value
                // with four dot-separated parts puts one part in each box. The whole saved string
                // is also copied into the controller's device IP before the user changes anything.
                if (PelsaTro.SRC.Helpers.Settings.IPSettings != null)
                {
                    edtIPConnect1Dialog.Text = PelsaTro.SRC.Helpers.Settings.IPSettings.Split('.')[0];
                    edtIPConnect2Dialog.Text = PelsaTro.SRC.Helpers.Settings.IPSettings.Split('.')[1];
                    edtIPConnect3Dialog.Text = PelsaTro.SRC.Helpers.Settings.IPSettings.Split('.')[2];
                    edtIPConnect4Dialog.Text = PelsaTro.SRC.Helpers.Settings.IPSettings.Split('.')[3];
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = PelsaTro.SRC.Helpers.Settings.IPSettings;
                }
                // Shows the saved port and copies it into the controller as well, so the
                // controller matches what the dialog shows.
                if (PelsaTro.SRC.Helpers.Settings.PortSettings.ToString() != null)
                {
                    edtPortDialog.Text = PelsaTro.SRC.Helpers.Settings.PortSettings.ToString();
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = PelsaTro.SRC.Helpers.Settings.PortSettings;
                }

                // All four octet boxes share one focus handler. It keeps each octet between 0 and
                // 255.
                edtIPConnect1Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect2Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect3Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect4Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                // Uses the same save-and-revert scheme as the octet handler, but accepts 1 to
                // 65535. For example, 0 or 70000 is replaced by the text held when the box gained
                // focus.
                edtPortDialog.FocusChange += delegate (object s, Android.Views.View.FocusChangeEventArgs e)
                {
                    bool hasFocus = e.HasFocus;
                    EditText editTextView = (EditText)s;

                    if (hasFocus)
                    {
                        editTextView.Tag = (Java.Lang.Object)edtPortDialog.Text;
                    }
                    else
                    {
                        if (editTextView.Text.Trim().Length == 0 || Convert.ToInt32(editTextView.Text) < 1 || Convert.ToInt32(editTextView.Text) > 65535)
                            edtPortDialog.Text = editTextView.Tag.ToString();
                    }
                };
                // Closing only dismisses the dialog. Values already written to the controller or
                // Settings by Connect stay as they are.
                imgCloseDialog.Click += delegate (object s, System.EventArgs e)
                {
                    connectionDialog.Dismiss();
                };
                #region Connection Dialog

                // Joins the four boxes with dots and stores the result both in the controller and
                // in Settings. It then parses the port and falls back to the saved port when the
                // text is not a number. Finally it disconnects and connects again, so the new
                // address and port are used.
                btnConnectDialog.Click += delegate (object v, System.EventArgs e)
                {
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;
                    PelsaTro.SRC.Helpers.Settings.IPSettings = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;
                    int port;
                    if (!int.TryParse(edtPortDialog.Text, out port))
                    {
                        port = PelsaTro.SRC.Helpers.Settings.PortSettings;
                    }
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = port;
                    PelsaTro.SRC.Helpers.Settings.PortSettings = port;
                    // The keyboard helper reads btnConnectDialog's window token, which is set only
                    // once this dialog has been built.
                    hideKeyboardDialogConnect();
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                    SplashActivity.OwnerController.Server.Connect();
                };

                btnDisconnectDialog.Click += delegate (object s, System.EventArgs e)
                {
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                };

                // Reconnects with the endpoint already held by the controller and does not read
                // the boxes.
                btnRefreshConnectionDialog.Click += delegate (object s, System.EventArgs e)
                {
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                    SplashActivity.OwnerController.Server.Connect();
                };

                // Clears the controller's error and result and hides the banner. Unlike the Clear
                // button, it leaves the pages' contents and their enabled state alone.
                btnErrorDialog.Click += delegate
                {
                    SplashActivity.OwnerController.ClearError();
                    SplashActivity.OwnerController.ClearResult();
                    txtError.Text = "";
                    lnTxtError.Visibility = ViewStates.Gone;
                };

                #endregion
            };
            // The spinner is hidden once the pages and all handlers exist.
            spinKitCbTestActivity.Visibility = ViewStates.Gone;
            #endregion
            // Subscribed only after setup. Both back paths remove this same handler before
            // leaving.
            SplashActivity.OwnerController.Change += OwnerController_Change;
            flagDisableBack = true;
            isUpdateHardware = true;
        }

        /// <summary>
        /// Only SignalViewChange is handled, and it tells the signal-view page to redraw, passing
        /// false. Other change types are ignored here.
        /// </summary>
        private void OwnerController_Change(object sender, OnControllerChangeEventArgs e)
        {
            if (e.Type == ControllerChangeTypes.SignalViewChange)
            {
                signalViewFragment.startDrawSignal(false);
            }
        }

        #region Method

        /// <summary>
        /// On focus, the current octet is saved in the view's Tag. On losing focus, an empty value
        /// or one outside 0–255 is reverted to that saved text. For example, 300 falls back to the
        /// earlier value.
        /// </summary>
        private void EdtIPConnect1Dialog_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            // Used for all four octet boxes, so the sender, not a fixed field, decides which box
            // is saved and reverted.
            EditText editTextView = (EditText)sender;
            if (e.HasFocus)
            {
                editTextView.Tag = (Java.Lang.Object)editTextView.Text;
            }
            else
            {
                // The range is 0 to 255. For example, -1 or 256 brings back the text stored in Tag
                // when the box gained focus.
                if (editTextView.Text.Trim().Length == 0 || Convert.ToInt32(editTextView.Text) > 255 || Convert.ToInt32(editTextView.Text) < 0)
                    editTextView.Text = editTextView.Tag.ToString();
            }
        }
        /// <summary>
        /// Overrides back without calling base, so the back key never simply finishes this
        /// activity. Once setup is complete, it unsubscribes, clears results, stops polling and
        /// returns to MainActivity with ClearTop. Before flagDisableBack is set, back does nothing.
        /// </summary>
        public override void OnBackPressed()
        {
            if (flagDisableBack)
            {
                SplashActivity.OwnerController.Change -= OwnerController_Change;
                SplashActivity.OwnerController.ClearResult();
                timeTestFragment.ClearAll();
                minVoltageFragment.ClearAll();
                signalViewFragment.ClearAll();
                checkConnection.Abort();
                var activity = new Intent(Instance, typeof(MainActivity));
                activity.AddFlags(ActivityFlags.ClearTop);
                StartActivity(activity);
            }
        }
        /// <summary>
        /// Restarts polling only if a thread was created before and is no longer alive, for example
        /// after it was aborted for the jump to PreferencesActivity. On first launch
        /// checkConnection is still null here, and OnCreate starts the thread itself after its
        /// delay.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (checkConnection != null && !checkConnection.IsAlive)
            {
                RunMainThread();
            }
        }
        /// <summary>
        /// Each call creates a new thread and replaces the reference, so checkConnection always
        /// refers to the most recent thread.
        /// </summary>
        private void RunMainThread()
        {
            IsPageOnTop = true;
            checkConnection = new Thread(new ThreadStart(CheckConnectionStatus));
            checkConnection.Start();
        }
        /// <summary>
        /// Runs on a background thread. Every 500 ms it posts SetEnability to the UI thread,
        /// because views may only be touched there. isRefreshRunning is true only while a posted update is
        /// running, so a post is skipped if the previous one is still in progress at the time of
        /// the check.
        /// </summary>
        private void CheckConnectionStatus()
        {
            // This local is captured by the posted lambda and written on the UI thread, while the
            // loop reads it on the polling thread.
            Boolean isRefreshRunning = false;
            while (IsPageOnTop)
            {

                if (!isRefreshRunning)
                {
                    // Views may only be changed on the UI thread, so the whole refresh is posted
                    // there, and this thread only waits and schedules.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        isRefreshRunning = true;
                        SetEnability(SplashActivity.OwnerController.RoomState);
                        isRefreshRunning = false;
                    }
                    );
                }
                // The wait between passes. With a 500 ms sleep, the buttons and icons are
                // refreshed about twice a second.
                Thread.Sleep(500);
            }
        }
        /// <summary>
        /// Runs on the UI thread once per polling pass. The order is connection icons, then the
        /// version check, then the error branch. The error branch returns early, so oldRoomState is
        /// not updated while an error is shown. Without an error, the RoomState switch sets the
        /// three buttons, the space key and the page inputs, and then the state is recorded.
        /// </summary>
        private void SetEnability(StartStopClearStates roomState)
        {

            // Both icons follow the connection flag: the on drawables when connected and the off
            // drawables otherwise.
            imgConnection.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.connection_on : Resource.Drawable.connection_off);
            imgHardwareConfig.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.hardware_configuration : Resource.Drawable.hardware_configuration_off);

            // Jumps once to PreferencesActivity when the device is connected and reports a version
            // other than "0" that differs from Con.VersionOfSoftwareInt. isUpdateHardware is
            // cleared first, so later passes skip this block, and the polling thread is aborted
            // because this activity is being left.
            if (SplashActivity.OwnerController.Server.IsConnected &&
                Con.VersionOfSoftwareInt != int.Parse(SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion) &&
                SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion != "0" && isUpdateHardware)
            {
                isUpdateHardware = false;
                checkConnection.Abort();
                Intent activity = new Intent(this, typeof(PreferencesActivity));
                activity.AddFlags(ActivityFlags.ClearTop);
                StartActivity(activity);
            }

            // While the controller has an error, the banner shows the device's error list. Play
            // and Stop are disabled, and Clear stays enabled so the error can be cleared.
            if (SplashActivity.OwnerController.HaveError)
            {
                if (SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow != null && SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count > 0)
                {
                    // Each error is written in turn, so after the loop the banner shows the last
                    // entry in ErrorsListShow. The banner stays visible unless reading an entry
                    // throws, in which case the catch hides it.
                    for (int i = 0; i < SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count; i++)
                    {
                        lnTxtError.Visibility = ViewStates.Visible;
                        try
                        {
                            if (txtError.Text != SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[i])
                            {
                                txtError.Text = SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[i];
                            }
                        }
                        catch
                        {
                            lnTxtError.Visibility = ViewStates.Gone;
                        }
                    }
                }
                btnPlay.Enabled = false;
                btnPlay.SetBackgroundResource(Resource.Drawable.play_off);
                btnStop.Enabled = false;
                btnStop.SetBackgroundResource(Resource.Drawable.stop_off);
                btnClear.Enabled = true;
                btnClear.SetBackgroundResource(Resource.Drawable.clear_off);
                // This return skips the state switch and the oldRoomState update, so the first
                // pass after the error clears still sees a changed state.
                return;
            }
            else
            {
                switch (roomState)
                {

                    // All three buttons are disabled and drawn off. The space key and the page
                    // inputs are left as they were.
                    case StartStopClearStates._000:
                        if (btnPlay.Enabled)
                        {
                            btnPlay.Enabled = false;
                        }
                        btnPlay.SetBackgroundResource(Resource.Drawable.play_off);
                        if (btnStop.Enabled)
                        {
                            btnStop.Enabled = false;
                        }
                        btnStop.SetBackgroundResource(Resource.Drawable.stop_off);
                        if (btnClear.Enabled)
                        {
                            btnClear.Enabled = false;
                        }
                        btnClear.SetBackgroundResource(Resource.Drawable.clear_off);
                        break;

                    // The test has ended: isStartEndTest is set false, the space key is hidden,
                    // only Clear is enabled, and the four input pages are disabled. The result
                    // display for the current test type runs only on the first pass in this state,
                    // while oldRoomState still holds the earlier state.
                    case StartStopClearStates._001:
                    case StartStopClearStates._101:

                        cBTestActivityData.isStartEndTest = false;
                        btnSpaceKey.Visibility = ViewStates.Gone;
                        if (btnPlay.Enabled)
                        {
                            btnPlay.Enabled = false;
                        }
                        btnPlay.SetBackgroundResource(Resource.Drawable.play_off);
                        if (btnStop.Enabled)
                        {
                            btnStop.Enabled = false;
                        }
                        btnStop.SetBackgroundResource(Resource.Drawable.stop_off);
                        if (!btnClear.Enabled)
                        {
                            btnClear.Enabled = true;
                        }
                        btnClear.SetBackgroundResource(Resource.Drawable.clear_on);
                        testObjectFragment.DisableAll();
                        timeTestFragment.DisableAll();
                        contactResistanceFragment.DisableAll();
                        minVoltageFragment.DisableAll();

                        if (oldRoomState != roomState)
                        {
                            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.TimeTest)
                            {
                                timeTestFragment.ShowResultAfterEndTestInterface();
                                timeTestFragment.AmtRadioButtonIsCheckedInterface();
                            }
                            else if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.ContactResistance)
                            {
                                contactResistanceFragment.ShowResultAfterEndTestInterface();
                            }
                            else if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.MinVoltageCB)
                            {
                                minVoltageFragment.ShowResultAfterEndTestInterface();
                            }
                        }
                        break;
                    // A test is running: only Stop is enabled, and the four input pages are
                    // disabled. isStartEndTest is set true in the shared data.
                    case StartStopClearStates._010:

                        cBTestActivityData.isStartEndTest = true;
                        if (btnPlay.Enabled)
                        {
                            btnPlay.Enabled = false;
                        }
                        btnPlay.SetBackgroundResource(Resource.Drawable.play_off);
                        if (!btnStop.Enabled)
                        {
                            btnStop.Enabled = true;
                        }
                        btnStop.SetBackgroundResource(Resource.Drawable.stop_on);
                        if (btnClear.Enabled)
                        {
                            btnClear.Enabled = false;
                        }
                        btnClear.SetBackgroundResource(Resource.Drawable.clear_off);
                        testObjectFragment.DisableAll();
                        timeTestFragment.DisableAll();
                        contactResistanceFragment.DisableAll();
                        minVoltageFragment.DisableAll();
                        // For a MinVoltageCB test, backcolor is toggled and the page is asked to
                        // check the room state on every pass, not only on the first pass after a
                        // change.
                        if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.MinVoltageCB)
                        {
                            backcolor = !backcolor;
                            minVoltageFragment.setRoomStateCheck();
                        }
                        // The space key is shown only when the current frame's trigger setting
                        // includes a space-key press. Its background then alternates with
                        // backcolor, and for test types other than MinVoltageCB that background
                        // keeps whichever shade backcolor last held.
                        if (SplashActivity.OwnerController.CurrentFrame.TriggerSetting.IncludeSpaceKeyPress == true)
                        {
                            btnSpaceKey.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            btnSpaceKey.Visibility = ViewStates.Gone;
                        }
                        if (SplashActivity.OwnerController.CurrentFrame.TriggerSetting.IncludeSpaceKeyPress == true)
                        {
                            if (backcolor)
                            {
                                btnSpaceKey.SetBackgroundResource(Resource.Drawable.space_on_dark);
                            }
                            else
                            {
                                btnSpaceKey.SetBackgroundResource(Resource.Drawable.space_on_light);
                            }
                        }
                        break;
                    // The controller is ready to start: only Play is enabled, the space key is
                    // hidden, and the four input pages accept input again.
                    case StartStopClearStates._100:

                        if (!btnPlay.Enabled)
                        {
                            btnPlay.Enabled = true;
                        }
                        btnPlay.SetBackgroundResource(Resource.Drawable.play_on);
                        if (btnStop.Enabled)
                        {
                            btnStop.Enabled = false;
                        }
                        btnStop.SetBackgroundResource(Resource.Drawable.stop_off);
                        if (btnClear.Enabled)
                        {
                            btnClear.Enabled = false;
                        }
                        btnClear.SetBackgroundResource(Resource.Drawable.clear_off);
                        btnSpaceKey.Visibility = ViewStates.Gone;
                        testObjectFragment.EnableAll();
                        timeTestFragment.EnableAll();
                        contactResistanceFragment.EnableAll();
                        minVoltageFragment.EnableAll();
                        break;
                }
            }
            // Recorded after the switch, so the next pass can tell whether the state changed.
            oldRoomState = roomState;
        }

        /// <summary>
        /// Hides the keyboard on every page change. When nothing has focus, a new detached View is
        /// used so the call still has a view to read a token from. Positions 1 to 3 then ask the
        /// matching page to refresh its picture, and positions 0 and 4 need nothing more.
        /// </summary>
        public void OnPageSelected(int position)
        {
            #region Hide Keyboard
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)
                GetSystemService(Android.Content.Context.InputMethodService);
            var currentFocusView = CurrentFocus;
            if (currentFocusView == null) currentFocusView = new Android.Views.View(this);
            inputMethodManager.HideSoftInputFromWindow(currentFocusView.WindowToken,
                HideSoftInputFlags.None);
            #endregion
            switch (position)
            {
                case 1:
                    timeTestFragment.Change_pic_TimeTest();
                    break;
                case 2:
                    contactResistanceFragment.Change_pic_ContactRes();
                    break;
                case 3:
                    minVoltageFragment.Change_pic_MinVoltage();
                    break;

            }

        }

        /// <summary>
        /// Left empty but still needed, because ViewPager.IOnPageChangeListener requires this
        /// method.
        /// </summary>
        public void OnPageScrollStateChanged(int state)
        {

        }

        /// <summary>
        /// Left empty but still needed, because ViewPager.IOnPageChangeListener requires this
        /// method.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {

        }

        /// <summary>
        /// Starts the async handler without awaiting it and reports the click as handled at once.
        /// Any exception inside the handler stays in the returned task.
        /// </summary>
        public virtual bool OnMenuItemClick(IMenuItem item)
        {
            OnOptionsItemSelectedAsync(item);
            return true;
        }
        /// <summary>
        /// Dispatches on the three menu items: export the PDF report, open a saved file, or save
        /// the current data under a new name.
        /// </summary>
        private async Task OnOptionsItemSelectedAsync(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.saveReport)
            {
                #region Save File To PDF
                // Export is offered only when the shared data's isExportReportPdf flag is true.
                // Otherwise a short toast asks the user to wait.
                if (cBTestActivityData.isExportReportPdf)
                {
                    popupExportDialog = new Android.App.Dialog(this);
                    popupExportDialog.SetContentView(Resource.Layout.popup_export_report);
                    popupExportDialog.Show();
                    // Made non-cancelable, so this dialog closes only through its Cancel button or
                    // the export's own dismiss calls.
                    popupExportDialog.SetCancelable(false);
                    popupExportDialog.Window.SetLayout(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    popupExportDialog.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);

                    #region Pop up Export
                    btnPopExportCancel = popupExportDialog.FindViewById<Button>(Resource.Id.btnCancelPopExport);
                    btnPopExportOk = popupExportDialog.FindViewById<Button>(Resource.Id.btnOkPopExport);
                    edtPopExportFileName = popupExportDialog.FindViewById<EditText>(Resource.Id.edtPopExportFileName);
                    spinKitPopExport = popupExportDialog.FindViewById<SpinKitView>(Resource.Id.spin_kit_pop_export);
                    spinKitPopExport.IndeterminateDrawable = new Com.Github.Talravan.Android.Spinkit.Style.Wave();
                    parentPopExport = popupExportDialog.FindViewById<LinearLayout>(Resource.Id.lnPopExportParent);
                    // The handlers are attached to the buttons of this new dialog, so each
                    // dialog's buttons carry one handler each.
                    btnPopExportOk.Click += BtnPopExportOk_Click;
                    btnPopExportCancel.Click += BtnPopupExportCancel_Click;

                    #endregion
                }
                else
                {
                    Toast.MakeText(Instance, "Wait for Add Report PDF to List", ToastLength.Short).Show();
                }

                #endregion
            }
            else if (item.ItemId == Resource.Id.openReport)
            {
                #region Open File To PDF
                // Only files whose name ends with the controller's extension, compared
                // case-insensitively, are loaded. When Load succeeds, all five pages reload their
                // data from it.
                var result = await ShowFolderFiles();

                if (result.ToLower().EndsWith(SplashActivity.OwnerController.FileExtention.ToLower()))
                {
                    if (SplashActivity.OwnerController.Load(result, true))
                    {
                        testObjectFragment.LoadData();
                        timeTestFragment.LoadData();
                        contactResistanceFragment.LoadData();
                        minVoltageFragment.LoadData();
                        signalViewFragment.LoadData();
                    }
                }
                #endregion
            }
            else if (item.ItemId == Resource.Id.saveAs)
            {
                #region Save As File To PDF
                // AdjustResize lets the dialog window shrink for the keyboard, so the name box and
                // buttons stay reachable.
                popupSaveDialog = new Android.App.Dialog(this);
                popupSaveDialog.SetContentView(Resource.Layout.popup_save_as);
                popupSaveDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupSaveDialog.Show();
                popupSaveDialog.Window.SetLayout(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                popupSaveDialog.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);

                #region Init
                btnPopSaveCancel = popupSaveDialog.FindViewById<Button>(Resource.Id.btnCancelPopSave);
                btnPopSaveOk = popupSaveDialog.FindViewById<Button>(Resource.Id.btnOkPopSave);
                edtPopSaveFileName = popupSaveDialog.FindViewById<EditText>(Resource.Id.edtPopSaveFileName);
                #endregion

                btnPopSaveOk.Click += BtnPopSaveOk_Click;
                btnPopSaveCancel.Click += BtnPopupSaveCancel_Click;

                #endregion
            }
        }
        /// <summary>
        /// Declared async void and started from the export OK button. The work runs on a
        /// thread-pool thread through Task.Run, which is why dialog changes go through
        /// RunOnUiThread. Each of the four documents is saved to its own stream, reloaded, trimmed
        /// of pages and saved back. A stream is added to the merge list only if its document has
        /// enough content, and the list is then merged and written to the reports folder.
        /// </summary>
        private async void saveAsPDFAsync()
        {
            await Task.Run(async () =>
            {
                MemoryStream stream1 = new MemoryStream();
                MemoryStream stream2 = new MemoryStream();
                MemoryStream stream3 = new MemoryStream();
                MemoryStream stream4 = new MemoryStream();
                // Each document is written to its own MemoryStream so it can be reloaded as a
                // PdfLoadedDocument and its pages removed without changing the document in the
                // shared data.
                cBTestActivityData.docTestObject.Save(stream1);
                cBTestActivityData.docTimeTest.Save(stream2);
                cBTestActivityData.docContactResistance.Save(stream3);
                cBTestActivityData.docMinVoltage.Save(stream4);

                List<Stream> pdfStreamList = new List<Stream>();

                // After the first export, page 0 is dropped. The stream is added when the document
                // has two or more pages, or when its single page returns non-null text.
                if (cBTestActivityData.docTestObject.Pages.Count >= 1)
                {
                    PdfLoadedDocument loadedDocument = new PdfLoadedDocument(stream1);
                    if (!firstPdfGenerate)
                    {
                        loadedDocument.Pages.RemoveAt(0);
                    }
                    firstPdfGenerate = false;
                    loadedDocument.Save(stream1);
                    if (cBTestActivityData.docTestObject.Pages.Count >= 2)
                    {
                        pdfStreamList.Add(stream1);
                    }
                    else if (cBTestActivityData.docTestObject.Pages[0].ExtractText() != null)
                    {
                        pdfStreamList.Add(stream1);
                    }
                }
                // When the page count is not a multiple of 3, page 0 is removed, so 7 pages become
                // 6. Then every page whose extracted text is null is removed, stepping i back so
                // the page that slides into the same index is also checked. The stream is added
                // only if the document in the shared data has at least two pages.
                if (cBTestActivityData.docTimeTest.Pages.Count >= 1)
                {
                    PdfLoadedDocument loadedDocument = new PdfLoadedDocument(stream2);
                    if ((loadedDocument.PageCount) % 3 != 0)
                    {
                        loadedDocument.Pages.RemoveAt(0);
                    }
                    for (int i = 0; i < loadedDocument.PageCount; i++)
                    {

                        if (loadedDocument.Pages[i].ExtractText() == null)
                        {
                            loadedDocument.Pages.RemoveAt(i);
                            i--;
                        }
                    }

                    loadedDocument.Save(stream2);
                    if (cBTestActivityData.docTimeTest.Pages.Count >= 2)
                    {
                        pdfStreamList.Add(stream2);
                    }
                }
                // Same trimming as the time-test document, but with pairs of pages: an odd count
                // loses page 0, so 5 pages become 4, before pages with null text are removed.
                if (cBTestActivityData.docContactResistance.Pages.Count >= 1)
                {
                    PdfLoadedDocument loadedDocument = new PdfLoadedDocument(stream3);
                    if ((loadedDocument.PageCount) % 2 != 0)
                    {
                        loadedDocument.Pages.RemoveAt(0);
                    }
                    for (int i = 0; i < loadedDocument.PageCount; i++)
                    {

                        if (loadedDocument.Pages[i].ExtractText() == null)
                        {
                            loadedDocument.Pages.RemoveAt(i);
                            i--;
                        }
                    }
                    loadedDocument.Save(stream3);
                    if (cBTestActivityData.docContactResistance.Pages.Count >= 2)
                    {
                        pdfStreamList.Add(stream3);
                    }
                }
                // Same multiple-of-3 rule as the time-test document, so 4 pages become 3, followed
                // by removal of pages whose text is null.
                if (cBTestActivityData.docMinVoltage.Pages.Count >= 1)
                {
                    PdfLoadedDocument loadedDocument = new PdfLoadedDocument(stream4);
                    if ((loadedDocument.PageCount) % 3 != 0)
                    {
                        loadedDocument.Pages.RemoveAt(0);
                    }
                    for (int i = 0; i < loadedDocument.PageCount; i++)
                    {

                        if (loadedDocument.Pages[i].ExtractText() == null)
                        {
                            loadedDocument.Pages.RemoveAt(i);
                            i--;
                        }
                    }

                    loadedDocument.Save(stream4);
                    if (cBTestActivityData.docMinVoltage.Pages.Count >= 2)
                    {
                        pdfStreamList.Add(stream4);
                    }
                }

                // When no document qualified, the export dialog is closed and a warning is shown
                // instead of writing an empty file.
                if (pdfStreamList.Count == 0)
                {
                    RunOnUiThread(() =>
                    {
                        popupExportDialog.Dismiss();
                        popupExportDialog.Hide();
                    });
                    Alerter.Create(Instance)
                   .SetTitle("Warning")
                   .SetText("File can not be empty")
                   .SetBackgroundColorRes(Resource.Color.colorNonFocusWave)
                   .Show();
                }
                else
                {
                    // Merges the qualifying streams into one new document in list order: test
                    // object, time test, contact resistance, then minimum voltage.
                    PdfDocument finalDocument = new PdfDocument();
                    PdfDocumentBase.Merge(finalDocument, pdfStreamList.ToArray());
                    reportFileName = edtPopExportFileName.Text;
                    MemoryStream merge = new MemoryStream();
                    finalDocument.Save(merge);
                    // Rewound after saving. Save reads the bytes through ToArray, which ignores
                    // the position, so this position only matters to code that reads the stream
                    // directly.
                    merge.Position = 0;

                    string exportFileName = "";

                    // A name that contains .pdf and is longer than four characters is kept when
                    // its extension is .pdf and gets .pdf appended otherwise. For example,
                    // "test.pdf" stays as it is and "a.pdf.txt" becomes "a.pdf.txt.pdf". Exactly
                    // ".pdf", or any other non-blank name, gets .pdf appended, so "report" becomes
                    // "report.pdf". A blank name leaves exportFileName empty and shows an alert.
                    if (reportFileName.Trim().Contains(".pdf") && reportFileName.Trim().Length > 4)
                    {
                        if (Path.GetExtension(reportFileName.Trim()).Contains(".pdf"))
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
                        Alerter.Create(Instance)
                       .SetTitle("Information")
                       .SetText("Please Insert Correct File Name")
                       .SetBackgroundColorRes(Resource.Color.colorNonFocusWave)

                       .Show();

                    }
                    // Runs only when a name was produced. The existence check after Save is needed
                    // because Save deletes the file when the write fails.
                    if (exportFileName.Trim().Length >= 1)
                    {
                        await this.Save(exportFileName, "application/pdf", merge);
                        if (!reportFileNameWithExtension.Exists())
                        {
                            RunOnUiThread(() =>
                            {
                                popupExportDialog.Dismiss();
                                popupExportDialog.Hide();
                            });
                            Alerter.Create(Instance)
                            .SetTitle("Warning")
                            .SetText("The report could not be saved")
                            .SetBackgroundColorRes(Resource.Color.colorNonFocusWave)
                            .Show();
                            return;
                        }

                        // The final file name, including .pdf, is stored in the shared data for
                        // the pages to use.
                        cBTestActivityData.fileReportName = exportFileName;

                        RunOnUiThread(() =>
                        {
                            popupExportDialog.Dismiss();
                            popupExportDialog.Hide();

                        });
                        Alerter.Create(Instance)
                        .SetTitle("Information")
                        .SetText("The report is successfully saved to \"MyFiles/Elvotec Reports/" + reportFileName.Trim() + "\"")
                        .SetBackgroundColorRes(Resource.Color.colorNonFocusWave)
                        .Show();
                        // Opens the saved report in an outside viewer chosen by the user.
                        await this.View();
                    }
                }


            });
        }

        /// <summary>
        /// Hides the dialog's contents and shows its spinner, then starts the export without
        /// waiting. The export itself dismisses the dialog when it finishes or fails.
        /// </summary>
        private void BtnPopExportOk_Click(object sender, System.EventArgs e)
        {
            hideKeyboardDialogExport();
            spinKitPopExport.Visibility = ViewStates.Visible;
            parentPopExport.Visibility = ViewStates.Invisible;
            this.saveAsPDFAsync();
        }

        /// <summary>
        /// Closes the export dialog without exporting. A later export opens a fresh dialog.
        /// </summary>
        private void BtnPopupExportCancel_Click(object sender, System.EventArgs e)
        {
            hideKeyboardDialogExport();
            popupExportDialog.Dismiss();
            popupExportDialog.Hide();
        }

        /// <summary>
        /// A blank name shows a warning. Otherwise SaveType is forced to CB, so FileExtention
        /// appends Con.CBFileExtention, and the controller saves to that name inside FilesPath. The
        /// dialog is dismissed in both cases.
        /// </summary>
        private void BtnPopSaveOk_Click(object sender, System.EventArgs e)
        {
            hideKeyboardDialogSaveAs();
            if (string.IsNullOrEmpty(edtPopSaveFileName.Text) || string.IsNullOrWhiteSpace(edtPopSaveFileName.Text))
            {
                Alerter.Create(Instance)
                .SetTitle("Warning")
                .SetText("File name can not be empty")
                .SetBackgroundColorRes(Resource.Color.colorNonFocusWave)
                .Show();
            }
            else
            {
                SaveType = SaveTypes.CB;
                FileName = edtPopSaveFileName.Text + FileExtention;

                // SaveType was just set to CB, so the CB case always runs here.
                switch (SaveType)
                {
                    case SaveTypes.CB:
                    case SaveTypes.CVT:
                        var path = FilesPath;


                        var exportFilesName = FilesPath + "/" + FileName;

                        try
                        {
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                        }
                        catch (Exception ex)
                        {
                            var en = ex.Message;
                        }

                        SplashActivity.OwnerController.Save(exportFilesName);
                        break;
                }
            }
            popupSaveDialog.Dismiss();
            popupSaveDialog.Hide();

        }
        private void BtnPopupSaveCancel_Click(object sender, System.EventArgs e)
        {
            hideKeyboardDialogSaveAs();
            popupSaveDialog.Dismiss();
            popupSaveDialog.Hide();
        }

        /// <summary>
        /// Opens the platform file picker. A cancelled pick returns an empty string. Otherwise
        /// FilePath and FileName are set from the picked file and FilePath is returned. If the
        /// picker throws, the value FilePath already held is returned.
        /// </summary>
        public virtual async Task<string> ShowFolderFiles()
        {
            try
            {


                var data = await CrossFilePicker.Current.PickFile();
                if (data == null)
                    return "";
                FilePath = data.FilePath;
                FileName = data.FileName;
                var content = System.Text.Encoding.UTF8.GetString(data.DataArray);
            }
            catch
            {

            }

            return FilePath;
        }

        /// <summary>
        /// Writes the whole stream buffer to a file in the reports folder, deleting any file of the
        /// same name first. The File object is kept so View can open it afterwards. A Java
        /// exception during the write is logged and the file deleted.
        /// </summary>
        public async System.Threading.Tasks.Task Save(string filename, string contentType, MemoryStream stream)
        {

            Java.IO.File path = new Java.IO.File(ReportPath);

            // The file is placed under ReportPath, whose getter creates the folder if it is
            // missing. An existing file with the same name is deleted before writing.
            reportFileNameWithExtension = new Java.IO.File(path, filename);
            if (reportFileNameWithExtension.Exists())
            {
                reportFileNameWithExtension.Delete();
            }
            try
            {

                FileOutputStream os = new FileOutputStream(reportFileNameWithExtension);
                // stream.ToArray copies every byte of the stream whatever its position, and the
                // file is flushed and closed before Save returns.
                os.Write(stream.ToArray());

                os.Flush();
                os.Close();


            }
            catch (Java.Lang.Exception exc)
            {
                string s = exc.Message;
                System.Diagnostics.Debug.WriteLine(s);
                reportFileNameWithExtension.Delete();
            }
        }
        public async Task View()
        {


            if (reportFileNameWithExtension.Exists())
            {

                var path = Android.Support.V4.Content.FileProvider.GetUriForFile(MainActivity.Instance, MainActivity.Instance.ApplicationContext.PackageName + ".provider", reportFileNameWithExtension);

                var extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(reportFileNameWithExtension).ToString());
                var mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);

                var intent = new Intent(Intent.ActionView);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                intent.SetDataAndType(path, mimeType);
                // The chooser is started from MainActivity.Instance, not from this activity, so
                // MainActivity must have an instance by then.
                MainActivity.Instance.StartActivity(Intent.CreateChooser(intent, "Choose App"));
            }
        }
        /// <summary>
        /// Uses the window token of the Save As dialog's OK button, so it works only after that
        /// dialog has been built and bound.
        /// </summary>
        public void hideKeyboardDialogSaveAs()
        {
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(btnPopSaveOk.WindowToken,
                    HideSoftInputFlags.None);
        }
        /// <summary>
        /// Uses the export dialog's OK button token, so it must not be called before the export
        /// dialog has been opened at least once.
        /// </summary>
        public void hideKeyboardDialogExport()
        {
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(btnPopExportOk.WindowToken,
                    HideSoftInputFlags.None);
        }
        /// <summary>
        /// Uses the connection dialog's Connect button token, and that field is bound only when the
        /// connection icon opens the dialog.
        /// </summary>
        public void hideKeyboardDialogConnect()
        {
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(btnConnectDialog.WindowToken,
                    HideSoftInputFlags.None);
        }
        #endregion
    }
}
