/*
 * Runs a sequencer test screen in which a table fragment and a signal fragment, shown as two tabs,
 * share one SequencerTestActivityData, while the controller held statically by SplashActivity runs
 * the test, talks to the device and raises change events. OnCreate waits three seconds, builds the
 * pager, wires the buttons and the connection dialog, starts a background thread that every 500 ms
 * posts SetEnability to the UI thread, and subscribes OwnerController_Change so controller events
 * refresh the fragments. SetEnability keeps the buttons, connection icons, space key and error
 * strip in step with the controller's RoomState and error flag. The toolbar menu saves the
 * controller's sequence under FilesPath, loads a file chosen with the file picker, or merges the
 * shared PDF document into a report under ReportPath and opens it in a viewer. Leaving through
 * back or OnDestroy unsubscribes from the controller and ends the polling loop.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using LorroVan.General;
using QuareLia;
using QuareLia.Android;
using QuareLia.DataManager;
using Com.Github.Talravan.Android.Spinkit;
using Com.Github.Talravan.Android.Spinkit.Style;
using Com.Zenvafen.Alerter;
using Java.IO;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelsaTro.SRC.Activities.Navigation;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest;
using PelsaTro.SRC.Helpers;
using AMProSequencer = LorroVan.AMProSequencer;
using DataManager = QuareLia.DataManager;

namespace PelsaTro.SRC.Activities.GeneralTest.SequencerTest
{
    /// <summary>
    /// The activity is its own listener for tab reselection, page changes and toolbar menu clicks;
    /// of these, only OnMenuItemClick does any work.
    /// </summary>
    [Activity(Label = "SequencerTestActivity", Theme = "@style/AppTheme")]
    public class SequencerTestActivity : AppCompatActivity, com.refractored.IOnTabReselectedListener, ViewPager.IOnPageChangeListener, Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener
    {
        private Android.Support.V7.Widget.Toolbar toolbar;
        private com.refractored.PagerSlidingTabStrip tabs;
        private ViewPager pager;
        ViewPagerAdapterSequencerTest adapter;
        /// <summary>
        /// Static, so they are shared by every instance of the activity; they are assigned only
        /// after OnCreate's three-second delay, so until then they are null or still point at an
        /// earlier instance's fragments.
        /// </summary>
        public static TableViewFragment tableViewFragment;
        public static SignalViewFragment signalViewFragment;
        private Button btnPlay, btnStop, btnClear, btnSpaceKey, btnBack;
        private ImageView imgHardwareConfig, imgConnection;
        private LinearLayout lnTxtError;
        private TextView txtError;
        /// <summary>
        /// Holds the last roomState that SetEnability handled on its no-error path; the error path
        /// returns before this is written.
        /// </summary>
        public LorroVan.General.StartStopClearStates oldRoomState { get; set; }

        /// <summary>
        /// Order matters: index 0 must be the table fragment and index 1 the signal fragment,
        /// because the adapter.GetItem(0) and GetItem(1) casts in OnCreate rely on it.
        /// </summary>
        Android.Support.V4.App.Fragment[] _fragments;
        private Dialog connectionDialog, popupExportDialog, popupSaveDialog;
        private Button btnPopSaveCancel, btnPopExportCancel, btnPopSaveOk, btnPopExportOk;
        private EditText edtPopSaveFileName, edtPopExportFileName;
        SpinKitView spinKitPopExport, spinKitCbTestActivity;
        private LinearLayout parentPopExport;
        private EditText edtIPConnect1Dialog, edtIPConnect2Dialog, edtIPConnect3Dialog, edtIPConnect4Dialog, edtPortDialog;
        private Button btnConnectDialog, btnDisconnectDialog, btnRefreshConnectionDialog, btnErrorDialog;
        public string reportFileName;
        private ImageView imgCloseDialog;
        /// <summary>
        /// Runs CheckConnectionStatus; it is aborted by the back paths and by the device version
        /// check in SetEnability, and its loop also stops once IsPageOnTop is false.
        /// </summary>
        private Thread checkConnection;
        /// <summary>
        /// Loop condition of the polling thread: RunMainThread sets it true and OnDestroy sets it
        /// false.
        /// </summary>
        private bool IsPageOnTop = false;
        /// <summary>
        /// Flipped on every poll while the space key button is shown, so its background alternates
        /// between two drawables every 500 ms.
        /// </summary>
        private bool backcolor = false;
        /// <summary>
        /// One instance is passed to both fragments; this activity reads and writes isStartEndTest,
        /// isExportReportPdf, docSetting and fileReportName on it.
        /// </summary>
        private SequencerTestActivityData sequencerTestActivityData;
        /// <summary>
        /// Set at the start of OnCreate and used as the context for Toast and Alerter messages.
        /// </summary>
        public static SequencerTestActivity Instance;
        /// <summary>
        /// Set by Save to the report file it writes; the export check and View read it, so Save
        /// must run before either.
        /// </summary>
        private Java.IO.File reportFileNameWithExtension;

        #region Prop + File Picker
        /// <summary>
        /// Static guard for the redirect to PreferencesActivity in SetEnability: cleared when that
        /// redirect fires and set true again at the end of each OnCreate.
        /// </summary>
        public static bool isUpdateHardware = true;
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public SaveTypes SaveType { get; set; }

        public string FileExtention
        {
            get
            {
                return Constants.SequencerFileExtention;
            }
        }

        /// <summary>
        /// Empty when external storage is not emulated; Path.Combine("", "folder") then yields a
        /// bare relative folder name.
        /// </summary>
        public string Root
        {
            get
            {
                string rootPath = "";
                if (Android.OS.Environment.IsExternalStorageEmulated)
                {
                    rootPath = Android.OS.Environment.ExternalStorageDirectory.ToString();
                }
                return rootPath;
            }
        }

        /// <summary>
        /// Every read tries to create the folder; a failure is swallowed, so the path comes back
        /// even when the folder does not exist.
        /// </summary>
        public string ReportPath
        {
            get
            {
                string reportPath = System.IO.Path.Combine(Root, "Elvotec Reports");
                try
                {
                    if (!Directory.Exists(reportPath))
                    {
                        Directory.CreateDirectory(reportPath);
                    }
                }
                catch { }
                return reportPath;
            }
        }

        /// <summary>
        /// Same pattern as ReportPath, for the folder that Save in the menu writes sequence files
        /// into.
        /// </summary>
        public string FilesPath
        {
            get
            {
                string reportPath = System.IO.Path.Combine(Root, "Elvotec Files");
                try
                {
                    if (!Directory.Exists(reportPath))
                    {
                        Directory.CreateDirectory(reportPath);
                    }
                }
                catch (System.Exception) { }


                return reportPath;
            }
        }

        #endregion

        /// <summary>
        /// All test state lives in SplashActivity's static controller, so it outlives this activity
        /// and is shared with other screens.
        /// </summary>
        private LorroVan.AMProSequencer.AMProSequencerController OwnerController
        {
            get
            {
                return SplashActivity.OwnerController;
            }
        }

        /// <summary>
        /// Read fresh on every access, so SetEnability always indexes FrameList with the
        /// controller's current frame.
        /// </summary>
        private int CurrentFrameIndex
        {
            get
            {
                return SplashActivity.OwnerController.CurrentFrameIndex;
            }
        }

        /// <summary>
        /// Because of the await, Android regains control after the spinner is shown; fragments,
        /// tabs and click handlers exist only after the three seconds pass, and the code after the
        /// delay runs back on the UI thread.
        /// </summary>
        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            SetContentView(Resource.Layout.layout_sequencer_test);
            // Set before the delay, so Instance already points at this activity while setup is
            // still waiting.
            Instance = this;
            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.InflateMenu(Resource.Menu.sequencer_menu);
            tabs = FindViewById<com.refractored.PagerSlidingTabStrip>(Resource.Id.tabs);
            pager = FindViewById<ViewPager>(Resource.Id.viewpager);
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
            // The Wave drawable gives the spinner its animation; it is shown only for the duration
            // of setup.
            spinKitCbTestActivity.IndeterminateDrawable = new Wave();

            toolbar.SetOnMenuItemClickListener(this);
            sequencerTestActivityData = new SequencerTestActivityData();

            spinKitCbTestActivity.Visibility = ViewStates.Visible;
            // During this wait flagDisableBack is still false, so pressing back does nothing until
            // OnCreate reaches its end.
            await System.Threading.Tasks.Task.Delay(3000);//Wait for Hardware Setting
            _fragments = new Android.Support.V4.App.Fragment[] {

                    TableViewFragment.NewInstance(sequencerTestActivityData),
                    SignalViewFragment.NewInstance(sequencerTestActivityData)
            };

            string[] titles = new[] { "Table View", "Signal View" };
            adapter = new ViewPagerAdapterSequencerTest(SupportFragmentManager, _fragments, titles);

            // A limit of 2 keeps both pages created, so updates to the off-screen fragment reach a
            // live view.
            pager.OffscreenPageLimit = 2;
            pager.CurrentItem = 0;
            // Converts 4 dp to pixels for the current screen; at a density of 2.0 this gives 8
            // pixels of margin between pages.
            var pageMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, this.Resources.DisplayMetrics);
            pager.PageMargin = pageMargin;
            pager.Adapter = adapter;
            tabs.TextAllCaps = false;
            tabs.SetViewPager(pager);
            tabs.OnTabReselectedListener = this;
            tabs.OnPageChangeListener = this;

            // The casts use as, so if the adapter ever returned a different type at an index the
            // static field would become null.
            tableViewFragment = adapter.GetItem(0) as TableViewFragment;
            signalViewFragment = adapter.GetItem(1) as SignalViewFragment;


            // Starts polling before the handlers below are wired; since the rest of OnCreate runs
            // without another await, the first posted refresh runs only after OnCreate finishes.
            RunMainThread();

            btnPlay.Click += delegate
            {
                // Clears the calibration selection to -1 and None before StartTest, the same
                // values OnCreate sets at the end of setup.
                OwnerController.CalibrationSignalForCalibration = -1;
                OwnerController.CalibrationTypeForCalibration = CalibrationType.None;

                OwnerController.StartTest();
            };

            btnStop.Click += delegate
            {
                SplashActivity.OwnerController.StopTest();
            };

            // Clears the controller error only when one is set, hides the error strip, wipes both
            // fragments, re-enables the table that state _010 disabled, then clears the controller
            // result.
            btnClear.Click += delegate
            {
                if (SplashActivity.OwnerController.HaveError)
                    SplashActivity.OwnerController.ClearError();
                txtError.Text = "";
                lnTxtError.Visibility = ViewStates.Gone;
                tableViewFragment.ClearAll();
                signalViewFragment.ClearAll();
                tableViewFragment.EnableAll();
                SplashActivity.OwnerController.ClearResult();
            };

            btnSpaceKey.Click += delegate
            {
                OwnerController.SendKeyTrigger();
            };

            // Same steps as OnBackPressed, gated by the same flag.
            btnBack.Click += delegate
            {
                if (flagDisableBack)
                {
                    // Unsubscribing before Finish stops controller events from reaching the
                    // fragments of a closing screen.
                    SplashActivity.OwnerController.Change -= OwnerController_Change;
                    SplashActivity.OwnerController.ClearResult();
                    checkConnection.Abort();
                    this.Finish();
                }
            };
            // Each click builds a new Dialog and attaches handlers to its fresh views, so handlers
            // do not pile up across openings.
            imgConnection.Click += (sender, args) =>
            {
                connectionDialog = new Dialog(this);
                connectionDialog.SetContentView(Resource.Layout.dialog_connection);
                connectionDialog.Show();
                connectionDialog.Window.SetLayout(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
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
                // The stored address is split on dots into the four fields, so it is expected to
                // have four parts; the same address is also pushed into LanData right away.
                if (Settings.IPSettings != null)
                {
                    edtIPConnect1Dialog.Text = Settings.IPSettings.Split('.')[0];
                    edtIPConnect2Dialog.Text = Settings.IPSettings.Split('.')[1];
                    edtIPConnect3Dialog.Text = Settings.IPSettings.Split('.')[2];
                    edtIPConnect4Dialog.Text = Settings.IPSettings.Split('.')[3];

                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = Settings.IPSettings;
                }

                // Fills the port field and pushes the stored port into LanData as well.
                if (Settings.PortSettings.ToString() != null)
                {
                    edtPortDialog.Text = Settings.PortSettings.ToString();

                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = Settings.PortSettings;
                }

                // The four address fields share one handler that checks each part against 0 to
                // 255.
                edtIPConnect1Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect2Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect3Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                edtIPConnect4Dialog.FocusChange += EdtIPConnect1Dialog_FocusChange;
                // Stores the port text in Tag on focus gain and restores it on focus loss when the
                // field is empty or outside 1 to 65535; for example "70000" reverts to the
                // previous value.
                edtPortDialog.FocusChange += (i, e) =>
                {
                    EditText current = (EditText)i;
                    if (e.HasFocus)
                    {
                        current.Tag = edtPortDialog.Text;
                    }
                    else
                    {
                        if (current.Text.Trim().Length == 0 || Convert.ToInt32(current.Text) < 1 || Convert.ToInt32(current.Text) > 65535)
                        {
                            edtPortDialog.Text = current.Tag.ToString();
                        }
                    }
                };
                imgCloseDialog.Click += (r, e) =>
                {
                    connectionDialog.Dismiss();
                };
                // A port that does not parse falls back to the stored PortSettings, so an empty
                // field keeps the old port.
                btnConnectDialog.Click += (s, e) =>
                {
                    if (!int.TryParse(edtPortDialog.Text, out int port))
                        port = Settings.PortSettings;
                    // The address is built by joining the four fields with dots and is written to
                    // LanData and Settings, so it is also used the next time the dialog opens.
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;
                    Settings.IPSettings = edtIPConnect1Dialog.Text + "." + edtIPConnect2Dialog.Text + "." + edtIPConnect3Dialog.Text + "." + edtIPConnect4Dialog.Text;
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = port;
                    Settings.PortSettings = port;
                    hideKeyboardDialogConnect();
                    // Disconnecting first makes the following Connect use the address and port
                    // just written.
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                    SplashActivity.OwnerController.Server.Connect();
                };
                btnDisconnectDialog.Click += (v, e) =>
                {
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                };
                btnRefreshConnectionDialog.Click += (@as, e) =>
                {
                    SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                    SplashActivity.OwnerController.Server.Connect();
                };
                // Clears the controller error and result and hides the error strip, but unlike
                // btnClear it leaves the fragments' contents alone.
                btnErrorDialog.Click += (by, e) =>
                {
                    SplashActivity.OwnerController.ClearError();
                    SplashActivity.OwnerController.ClearResult();
                    txtError.Text = "";
                    lnTxtError.Visibility = ViewStates.Gone;
                };
            };
            // Passes the string "true" under the fromSequencerTestActivity key; ClearTop is added
            // to the intent's flags.
            imgHardwareConfig.Click += (e, a) =>
            {
                Intent intent = new Intent(this, typeof(HardWareConfigActivity));
                intent.PutExtra("fromSequencerTestActivity", "true");
                intent.AddFlags(ActivityFlags.ClearTop);
                this.StartActivity(intent);
            };
            // Setup is finished, so the spinner shown before the delay is hidden.
            spinKitCbTestActivity.Visibility = ViewStates.Gone;


            // Subscribed only after the delay, so controller changes raised during setup never
            // reach this handler.
            SplashActivity.OwnerController.Change += OwnerController_Change;
            // Forces frame 0 to FrameType.Normal through both ChangeType and the Type property,
            // then resets the calibration selection.
            OwnerController.TestNear.FrameList[0].ChangeType(FrameType.Normal);
            OwnerController.TestNear.FrameList[0].Type = FrameType.Normal;
            OwnerController.CalibrationSignalForCalibration = -1;
            OwnerController.CalibrationTypeForCalibration = CalibrationType.None;
            // Works on frame index 0 with no extra data.
            SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0, null);//Filled TripTimeList

            // Back handling is enabled only from here on, once the fragments and the polling
            // thread exist.
            flagDisableBack = true;
            isUpdateHardware = true;
        }
        /// <summary>
        /// Table fragment work is posted to the main thread, while the signal fragment calls run
        /// directly on whichever thread raised the event.
        /// </summary>
        private void OwnerController_Change(object sender, OnControllerChangeEventArgs e)
        {
            switch (e.Type)
            {
                case ControllerChangeTypes.f01_Abstract_OnlineTestResultByDevice:
                    {
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            tableViewFragment.LoadData();
                        });
                        // Draws with false while results arrive; SetEnability makes one draw with
                        // true when states _001 or _101 follow a _010 run.
                        signalViewFragment.startDrawSignal(false);
                        break;
                    }
                case ControllerChangeTypes.FRAME_COUNT_CHANGED: //new test selected
                case ControllerChangeTypes.f01_Abstract_IndexChangeByOnlineTestResultByDevice:
                    {
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            tableViewFragment.LoadData();
                            tableViewFragment.UpdateStateNavigator();
                        });
                        break;
                    }
                case ControllerChangeTypes.FRAME_COUNT_INDEX_CHANGED: //some variables change 
                case ControllerChangeTypes.FRAME_SETTING_CHANGED:
                    {
                        // Only the signal fragment reloads for frame index and frame setting
                        // changes; the table is untouched.
                        signalViewFragment.LoadData();
                        break;
                    }
            }

        }

        /// <summary>
        /// On focus gain the current text is kept in Tag so it can be put back if the edit is
        /// invalid.
        /// </summary>
        private void EdtIPConnect1Dialog_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            EditText current = (EditText)sender;
            if (e.HasFocus)
            {
                current.Tag = current.Text;
            }
            else
            {
                // Each address part must be 0 to 255 when focus leaves. Otherwise the value saved
                // in Tag on focus gain comes back, so "300" reverts.
                if (current.Text.Trim().Length == 0 || Convert.ToInt32(current.Text) > 255 || Convert.ToInt32(current.Text) < 0)
                {
                    current.Text = current.Tag.ToString();
                }
            }
        }

        /// <summary>
        /// Sets IsPageOnTop before starting so the loop's first check passes; every call creates
        /// and starts a new Thread.
        /// </summary>
        void RunMainThread()
        {
            IsPageOnTop = true;

            checkConnection = new Thread(new ThreadStart(CheckConnectionStatus));
            checkConnection.Start();
        }

        private void CheckConnectionStatus()
        {
            // isRefreshRunning is set while a posted refresh runs on the UI thread. A new refresh is posted
            // only when none is in progress, and the loop polls every 500 ms until IsPageOnTop
            // turns false.
            bool isRefreshRunning = false;
            while (IsPageOnTop)
            {
                if (!isRefreshRunning)
                {
                    // The posted action captures the local flag, so at most one refresh is waiting
                    // on the UI thread at any time.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(new Action(() =>
                    {
                        isRefreshRunning = true;
                        // Passes the controller's current RoomState, read on the UI thread when
                        // the action runs.
                        SetEnability(SplashActivity.OwnerController.RoomState);

                        isRefreshRunning = false;
                    }));
                }
                // This sleep sets both the refresh interval and the space key blink rate.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Order of steps: connection icons, device version check, space key visibility, then
        /// either the error path, which returns early, or the RoomState switch followed by
        /// recording oldRoomState.
        /// </summary>
        private void SetEnability(LorroVan.General.StartStopClearStates roomState)
        {
            // Both icons follow IsConnected on every poll.
            imgConnection.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.icon_connecting : Resource.Drawable.icon_disconnected);
            imgHardwareConfig.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.icon_sequencer : Resource.Drawable.icon_non_sequencer);
            // Redirects only when connected, the parsed DeviceVersion differs from
            // VersionOfSoftwareInt, the version string is not "0", and the guard is still set; for
            // example a device at 12 with software at 13 redirects once.
            if (SplashActivity.OwnerController.Server.IsConnected && Constants.VersionOfSoftwareInt != Int32.Parse(SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion) && SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion != "0" && isUpdateHardware)
            {
                // Clearing the guard first and aborting the poller keeps later refreshes from
                // starting the preferences screen again.
                isUpdateHardware = false;
                checkConnection.Abort();
                Intent intent1 = new Intent(this, typeof(PreferencesActivity));
                intent1.AddFlags(ActivityFlags.ClearTop);
                this.StartActivity(intent1);
            }
            // The space key is relevant only when the current frame's termination type is one of
            // the four values that include SpaceKeyPress.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == DataManager.Trigger.StateTerminationTypes.SpaceKeyPress || OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == DataManager.Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress || OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == DataManager.Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput || OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == DataManager.Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput)
            {
                // While the test runs, the key is shown and its background alternates on each
                // poll; otherwise it is hidden.
                if (SplashActivity.OwnerController.IsTestRunning)
                {
                    backcolor = !backcolor;
                    btnSpaceKey.Visibility = ViewStates.Visible;
                    if (backcolor)
                    {
                        btnSpaceKey.SetBackgroundResource(Resource.Drawable.sequencer_key_stop);
                    }
                    else
                    {
                        btnSpaceKey.SetBackgroundResource(Resource.Drawable.sequencer_key_start);
                    }

                }
                else
                {
                    btnSpaceKey.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                btnSpaceKey.Visibility = ViewStates.Gone;
            }
            // With an error set, the strip shows the error list, Play and Stop are disabled, and
            // Clear stays enabled so btnClear can call ClearError.
            if (SplashActivity.OwnerController.HaveError)
            {
                if (SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow != null && SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count > 0)
                {
                    // Each pass overwrites the text, so the last entry stays visible; for ["A",
                    // "B"] the strip shows "B", and the text is written only when it differs to
                    // avoid needless updates.
                    for (int i = 0; i < SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count; i++)
                    {
                        lnTxtError.Visibility = ViewStates.Visible;
                        try
                        {
                            if (txtError.Text != SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[i])
                                txtError.Text = SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[i];
                        }
                        catch
                        {
                            lnTxtError.Visibility = ViewStates.Gone;
                        }

                    }

                }
                btnPlay.Enabled = false;
                btnPlay.SetBackgroundResource(Resource.Drawable.sequencer_play_disable);

                btnStop.Enabled = false;
                btnStop.SetBackgroundResource(Resource.Drawable.sequencer_stop_disable);

                btnClear.Enabled = true;
                btnClear.SetBackgroundResource(Resource.Drawable.sequencer_clear_disable);

                // Returning here skips the RoomState switch and leaves oldRoomState unchanged.
                return;
            }
            else
            {
                // States not listed below leave the buttons exactly as they were.
                switch (roomState)
                {
                    // State _000 disables Play, Stop and Clear.
                    case LorroVan.General.StartStopClearStates._000:
                        if (btnPlay.Enabled)
                            btnPlay.Enabled = false;
                        btnPlay.SetBackgroundResource(Resource.Drawable.sequencer_play_disable);

                        if (btnStop.Enabled)
                            btnStop.Enabled = false;
                        btnStop.SetBackgroundResource(Resource.Drawable.sequencer_stop_disable);

                        if (btnClear.Enabled)
                            btnClear.Enabled = false;
                        btnClear.SetBackgroundResource(Resource.Drawable.sequencer_clear_disable);
                        break;
                    case LorroVan.General.StartStopClearStates._001:
                    case LorroVan.General.StartStopClearStates._101:

                        // isStartEndTest is set in state _010, so the final draw with true happens
                        // once per run when the state moves on to _001 or _101.
                        if (sequencerTestActivityData.isStartEndTest)
                        {
                            signalViewFragment.startDrawSignal(true);
                            sequencerTestActivityData.isStartEndTest = false;
                        }
                        btnSpaceKey.Visibility = ViewStates.Gone;

                        if (btnPlay.Enabled)
                            btnPlay.Enabled = false;
                        btnPlay.SetBackgroundResource(Resource.Drawable.sequencer_play_disable);

                        if (btnStop.Enabled)
                            btnStop.Enabled = false;
                        btnStop.SetBackgroundResource(Resource.Drawable.sequencer_stop_disable);

                        // In these states only Clear is enabled and the space key is hidden.
                        if (!btnClear.Enabled)
                            btnClear.Enabled = true;
                        btnClear.SetBackgroundResource(Resource.Drawable.sequencer_clear);
                        break;
                    case LorroVan.General.StartStopClearStates._010:
                        // Marks that a run has been seen, so the next _001 or _101 state triggers
                        // the final signal draw.
                        sequencerTestActivityData.isStartEndTest = true;
                        if (btnPlay.Enabled)
                            btnPlay.Enabled = false;
                        btnPlay.SetBackgroundResource(Resource.Drawable.sequencer_play_disable);


                        // While in _010 only Stop is enabled.
                        if (!btnStop.Enabled)
                            btnStop.Enabled = true;
                        btnStop.SetBackgroundResource(Resource.Drawable.sequencer_stop);


                        if (btnClear.Enabled)
                            btnClear.Enabled = false;
                        btnClear.SetBackgroundResource(Resource.Drawable.sequencer_clear_disable);

                        //Initialize TripTime
                        string[] tripTimeList = (OwnerController.TestNear.FrameList[CurrentFrameIndex].TripTimeValue);
                        // Copies entries 0 to 7 into the table's bin input fields, and only where
                        // the text differs; an empty entry or one starting with "@" gets the
                        // f_n_t_m image and any other gets f_n_t_s, so "@12" maps to f_n_t_m.
                        for (int i = 0; i < 8; i++)
                        {
                            if (tableViewFragment.BinInputTime(i).Text != tripTimeList[i])
                            {
                                tableViewFragment.BinInputTime(i).Text = (string.IsNullOrEmpty(tripTimeList[i])) ? "" : tripTimeList[i];
                                tableViewFragment.BinInputImage(i).SetBackgroundResource(string.IsNullOrEmpty(tripTimeList[i]) || tripTimeList[i].StartsWith("@") ? Resource.Drawable.f_n_t_m : Resource.Drawable.f_n_t_s);
                            }
                        }
                        // Entry 9 goes to tvBinInput9 and entry 8 to tvBinInput10, so the list
                        // needs at least ten entries; Substring(0) returns the whole string.
                        tableViewFragment.tvBinInput9.Text = (string.IsNullOrEmpty(tripTimeList[9])) ? "" : tripTimeList[9].Substring(0);
                        tableViewFragment.tvBinInput10.Text = (string.IsNullOrEmpty(tripTimeList[8])) ? "" : tripTimeList[8].Substring(0);

                        // The table stays disabled until btnClear calls EnableAll.
                        tableViewFragment.DisableAll();
                        break;

                    // State _100 enables only Play and hides the space key.
                    case LorroVan.General.StartStopClearStates._100:
                        if (!btnPlay.Enabled)
                            btnPlay.Enabled = true;
                        btnPlay.SetBackgroundResource(Resource.Drawable.sequencer_play);


                        if (btnStop.Enabled)
                            btnStop.Enabled = false;
                        btnStop.SetBackgroundResource(Resource.Drawable.sequencer_stop_disable);

                        if (btnClear.Enabled)
                            btnClear.Enabled = false;
                        btnClear.SetBackgroundResource(Resource.Drawable.sequencer_clear_disable);
                        btnSpaceKey.Visibility = ViewStates.Gone;
                        break;
                }

            }

            oldRoomState = roomState;
        }

        public void OnTabReselected(int position)
        {

        }
        /// <summary>
        /// False until the end of OnCreate; both back paths do nothing while it is false.
        /// </summary>
        private bool flagDisableBack;
        /// <summary>
        /// base.OnBackPressed is never called, so the system back action does nothing until setup
        /// ends; after that the screen unsubscribes, clears the result, aborts the poller and
        /// finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (flagDisableBack)
            {
                SplashActivity.OwnerController.Change -= OwnerController_Change;
                SplashActivity.OwnerController.ClearResult();
                checkConnection.Abort();
                this.Finish();
            }
        }

        /// <summary>
        /// Setting IsPageOnTop false ends the polling loop at its next check; removing a handler
        /// that is no longer subscribed has no effect in C# events, so repeating it after the back
        /// path is harmless.
        /// </summary>
        protected override void OnDestroy()
        {
            IsPageOnTop = false;
            SplashActivity.OwnerController.Change -= OwnerController_Change;
            base.OnDestroy();
        }

        /// <summary>
        /// Uses the connect button's window token, so it is meaningful only while the connection
        /// dialog exists.
        /// </summary>
        public void hideKeyboardDialogConnect()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Activity.InputMethodService);
            imm.HideSoftInputFromWindow(btnConnectDialog.WindowToken, 0);
        }
        public void OnPageSelected(int position)
        {

        }

        public void OnPageScrollStateChanged(int state)
        {

        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {

        }

        /// <summary>
        /// Starts the async handler without awaiting it and returns true to mark the click handled
        /// at once.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            OnOptionsItemSelectedAsync(item);
            return true;
        }
        private async Task OnOptionsItemSelectedAsync(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menuExportReportPdf)
            {
                // The export dialog opens only when isExportReportPdf is true on the shared data;
                // otherwise a toast asks the user to wait.
                if (sequencerTestActivityData.isExportReportPdf)
                {
                    popupExportDialog = new Dialog(this);
                    popupExportDialog.SetContentView(Resource.Layout.popup_export);
                    popupExportDialog.Show();
                    // Not cancelable, so only the Cancel button or the export finishing closes it.
                    popupExportDialog.SetCancelable(false);
                    popupExportDialog.Window.SetLayout(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
                    popupExportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                    btnPopExportCancel = popupExportDialog.FindViewById<Button>(Resource.Id.btnPopExportCancel);
                    btnPopExportOk = popupExportDialog.FindViewById<Button>(Resource.Id.btnPopExportOk);
                    edtPopExportFileName = popupExportDialog.FindViewById<EditText>(Resource.Id.edtPopExportFileName);
                    spinKitPopExport = popupExportDialog.FindViewById<SpinKitView>(Resource.Id.spinKitPopExport);
                    spinKitPopExport.IndeterminateDrawable = new Wave();
                    parentPopExport = popupExportDialog.FindViewById<LinearLayout>(Resource.Id.parentPopExport);
                    btnPopExportOk.Click += BtnPopExportOk_Click;
                    btnPopExportCancel.Click += BtnPopupExportCancel_Click;
                }
                else
                {
                    Toast.MakeText(Instance, "Wait for Add Report PDF to List", ToastLength.Short).Show();
                }
            }
            else if (item.ItemId == Resource.Id.menuloadAs)
            {
                // Only paths ending in the controller's file extension are loaded, compared in
                // lower case so a name ending in upper case still matches; a successful Load
                // reloads the table's data, navigator and hardware config.
                string gPath = await ShowFolderFiles();
                if (gPath.ToLower().EndsWith(SplashActivity.OwnerController.FileExtention.ToLower()))
                    if (SplashActivity.OwnerController.Load(gPath, true, false))
                    {
                        tableViewFragment.LoadData();
                        tableViewFragment.UpdateStateNavigator();
                        tableViewFragment.LoadHardwareConfig();
                    }
            }
            else if (item.ItemId == Resource.Id.menuSave)
            {

                popupSaveDialog = new Dialog(this);
                popupSaveDialog.SetContentView(Resource.Layout.popup_save);
                // AdjustResize lets the dialog window resize when the soft keyboard appears.
                popupSaveDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupSaveDialog.Show();
                popupSaveDialog.Window.SetLayout(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
                popupSaveDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                btnPopSaveCancel = popupSaveDialog.FindViewById<Button>(Resource.Id.btnPopSaveCancel);
                btnPopSaveOk = popupSaveDialog.FindViewById<Button>(Resource.Id.btnPopSaveOk);
                edtPopSaveFileName = popupSaveDialog.FindViewById<EditText>(Resource.Id.edtPopSaveFileName);

                btnPopSaveOk.Click += BtnPopSaveOk_Click;
                btnPopSaveCancel.Click += BtnPopupSaveCancel_Click;
            }
        }

        /// <summary>
        /// Hides the form behind the spinner and starts the export without awaiting it;
        /// saveAsPDFAsync dismisses the dialog itself on every outcome.
        /// </summary>
        private async void BtnPopExportOk_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogExport();
            spinKitPopExport.Visibility = ViewStates.Visible;
            parentPopExport.Visibility = ViewStates.Invisible;

            saveAsPDFAsync();
        }

        /// <summary>
        /// Hides the keyboard while the dialog's OK button still has a window, then closes the
        /// dialog.
        /// </summary>
        private void BtnPopupExportCancel_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogExport();
            popupExportDialog.Dismiss();
            popupExportDialog.Hide();
        }

        /// <summary>
        /// A null, empty or whitespace name only shows a warning; in both cases the dialog closes
        /// afterwards, so the user must reopen it to try again.
        /// </summary>
        private void BtnPopSaveOk_Click(object sender, EventArgs e)
        {
            hideKeyboardDialogSaveAs();

            if (string.IsNullOrEmpty(edtPopSaveFileName.Text) || string.IsNullOrWhiteSpace(edtPopSaveFileName.Text))
            {
                Alerter.Create(Instance)
                    .SetTitle("Warning")
                    .SetText("File name can not be empty")
                    .SetBackgroundColorRes(Resource.Color.darkDialog)
                    .Show();
            }
            else
            {
                SaveType = SaveTypes.Sequencer;
                // The typed name gets the sequencer extension appended, so "run1" becomes "run1"
                // followed by FileExtention and is saved under FilesPath.
                FileName = edtPopSaveFileName.Text + FileExtention;
                if (SaveType == SaveTypes.Sequencer)
                {

                    string gFolder = FilesPath;
                    string gPath = FilesPath + "/" + FileName;
                    try
                    {
                        if (!Directory.Exists(gFolder))
                        {
                            Directory.CreateDirectory(gFolder);
                        }
                    }
                    catch (System.Exception ex) { System.Console.WriteLine(ex.Message); }
                    SplashActivity.OwnerController.Save(gPath);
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
        /// Returns "" when the picker is cancelled; otherwise it stores the picked path and name in
        /// FilePath and FileName and returns the path; after an exception it returns whatever
        /// FilePath held before, which is null if it was never set.
        /// </summary>
        public virtual async Task<string> ShowFolderFiles()
        {
            try
            {
                FileData fileData = await CrossFilePicker.Current.PickFile();
                if (fileData == null)
                {
                    return "";
                }
                FilePath = fileData.FilePath;
                FileName = fileData.FileName;
                string contents = Encoding.UTF8.GetString(fileData.DataArray);
            }
            catch
            {

            }
            return FilePath;
        }

        /// <summary>
        /// Runs on a worker thread: removes any existing file of that name under ReportPath and
        /// writes the stream's bytes; a failed write deletes the partial file, and errors are
        /// logged, not thrown, so callers must check that the file exists.
        /// </summary>
        public async Task Save(string filename, string contentType, System.IO.MemoryStream stream)
        {
            await Task.Run(() =>
            {
                try
                {
                    Java.IO.File root = new Java.IO.File(ReportPath);
                    reportFileNameWithExtension = new Java.IO.File(root, filename);
                    if (reportFileNameWithExtension.Exists())
                    {
                        reportFileNameWithExtension.Delete();
                    }
                    try
                    {
                        Java.IO.FileOutputStream reportOutputStream = new Java.IO.FileOutputStream(reportFileNameWithExtension);
                        reportOutputStream.Write(stream.ToArray());
                        reportOutputStream.Flush();
                        reportOutputStream.Close();
                    }
                    catch (Java.Lang.Exception ex) { System.Console.WriteLine(ex.Message); reportFileNameWithExtension.Delete(); }
                }
                catch (System.Exception e)
                {

                    System.Console.WriteLine(e.Message);
                }
            });
        }
        /// <summary>
        /// Relies on Save having set reportFileNameWithExtension; it builds a content URI through
        /// FileProvider with the package name plus ".provider", takes the MIME type from the file
        /// extension, grants read permission and shows a chooser through MainActivity.Instance.
        /// </summary>
        public async Task View()
        {

            if (reportFileNameWithExtension.Exists())
            {
                Android.Net.Uri path = FileProvider.GetUriForFile(MainActivity.Instance, MainActivity.Instance.ApplicationContext.PackageName + ".provider", reportFileNameWithExtension);

                string fileExtension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(reportFileNameWithExtension).ToString());
                string mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(fileExtension);
                Intent intent = new Intent(Intent.ActionView);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                intent.SetDataAndType(path, mimeType);
                MainActivity.Instance.StartActivity(Intent.CreateChooser(intent, "Choose App"));
            }

        }





        /// <summary>
        /// Uses the export OK button's window token, so the export dialog must be open.
        /// </summary>
        public void hideKeyboardDialogExport()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Activity.InputMethodService);
            imm.HideSoftInputFromWindow(btnPopExportOk.WindowToken, 0);
        }

        /// <summary>
        /// Uses the save OK button's window token, so the save dialog must be open.
        /// </summary>
        public void hideKeyboardDialogSaveAs()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Activity.InputMethodService);
            imm.HideSoftInputFromWindow(btnPopSaveOk.WindowToken, 0);
        }
        /// <summary>
        /// All work runs on a worker thread, and the dialog is closed through RunOnUiThread; the
        /// report is the shared docSetting document, with a blank first page dropped, saved under a
        /// normalized .pdf name and then opened.
        /// </summary>
        private async void saveAsPDFAsync()
        {
            await System.Threading.Tasks.Task.Run(async () =>
            {

                Syncfusion.Pdf.PdfDocument resultReportPDF = new Syncfusion.Pdf.PdfDocument();
                MemoryStream previewStream = new MemoryStream();
                // Serializes the shared document into memory so it can be reloaded and edited
                // without touching docSetting.
                sequencerTestActivityData.docSetting.Save(previewStream);

                List<Stream> _streamLst = new List<Stream>();
                if (sequencerTestActivityData.docSetting.Pages.Count >= 1)
                {
                    Syncfusion.Pdf.Parsing.PdfLoadedDocument loadedDocument = new Syncfusion.Pdf.Parsing.PdfLoadedDocument(previewStream);
                    try
                    {
                        // If the first page yields no text it is removed from the reloaded copy;
                        // any exception here leaves the copy unchanged.
                        if (sequencerTestActivityData.docSetting.Pages[0].ExtractText() == null)
                            loadedDocument.Pages.RemoveAt(0);
                    }
                    catch { }
                    loadedDocument.Save(previewStream);
                    // With two or more pages the stream is always used; a single page is used only
                    // when its text is not null.
                    if (sequencerTestActivityData.docSetting.Pages.Count >= 2)
                    {
                        _streamLst.Add(previewStream);
                    }
                    else
                    {
                        if (sequencerTestActivityData.docSetting.Pages[0].ExtractText() != null)
                        {
                            _streamLst.Add(previewStream);
                        }
                    }
                }

                // No usable stream means nothing to export, so the dialog closes with a warning.
                if (_streamLst.Count == 0)
                {
                    this.RunOnUiThread(() =>
                    {
                        popupExportDialog.Dismiss();
                        popupExportDialog.Hide();
                    });
                    Alerter.Create(Instance)
                        .SetTitle("Warning")
                        .SetText("File can not be empty")
                        .SetBackgroundColorRes(Resource.Color.darkDialog)
                        .Show();
                }
                else
                {
                    Syncfusion.Pdf.PdfDocument.Merge(resultReportPDF, _streamLst.ToArray());


                    reportFileName = edtPopExportFileName.Text;

                    var gStream = new MemoryStream();
                    resultReportPDF.Save(gStream);
                    gStream.Position = 0;
                    var exportFileName = "";
                    // Name rules: "report.pdf" is kept as is; "my.pdf.old" has extension ".old"
                    // and becomes "my.pdf.old.pdf"; "abc" becomes "abc.pdf"; ".pdf" alone is only
                    // four characters and becomes ".pdf.pdf"; a blank name ends the export with a
                    // message.
                    if (reportFileName.Trim().Contains(".pdf") && reportFileName.Trim().Length > 4)
                        exportFileName = (System.IO.Path.GetExtension(reportFileName.Trim()).Contains(".pdf")) ? reportFileName.Trim() : reportFileName.Trim() + ".pdf";
                    else if (reportFileName.Trim().Length >= 1)
                        exportFileName = reportFileName.Trim() + ".pdf";
                    else
                    {
                        this.RunOnUiThread(() =>
                        {
                            popupExportDialog.Dismiss();
                            popupExportDialog.Hide();
                        });
                        Alerter.Create(Instance)
                        .SetTitle("Information")
                        .SetText("Please Insert Correct File Name")
                        .SetBackgroundColorRes(Resource.Color.darkDialog)
                        .Show();
                        return;
                    }


                    if (exportFileName.Trim().Length >= 1)
                    {
                        await Save(exportFileName, "application/pdf", gStream);
                        // Save swallows its errors, so success is judged by the file existing
                        // afterwards.
                        if (reportFileNameWithExtension == null || !reportFileNameWithExtension.Exists())
                        {
                            this.RunOnUiThread(() =>
                            {
                                popupExportDialog.Dismiss();
                                popupExportDialog.Hide();
                            });
                            Alerter.Create(Instance)
                            .SetTitle("Warning")
                            .SetText("The report could not be saved")
                            .SetBackgroundColorRes(Resource.Color.darkDialog)
                            .Show();
                            return;
                        }
                        // The exported name is recorded on the shared data only after the file is
                        // confirmed on disk.
                        sequencerTestActivityData.fileReportName = exportFileName;
                        this.RunOnUiThread(() =>
                        {
                            popupExportDialog.Dismiss();
                            popupExportDialog.Hide();
                        });
                        Alerter.Create(Instance)
                        .SetTitle("Information")
                        .SetText("The report is successfully saved to \"MyFiles/Elvotec Reports/" + reportFileName.Trim() + "\"")
                        .SetBackgroundColorRes(Resource.Color.darkDialog)
                        .Show();
                        // The viewer chooser opens after the success message.
                        await View();
                    }
                }
            });
        }


    }
}
