/*
 * Android screen for editing the device connection (IP, port), a VDC value and eight feature and
 * error-disable switches. These values are kept in SplashActivity.OwnerController.Server.AMTData
 * and in Settings. The screen also shows connection and error status and uploads a firmware image
 * to the device. OnCreate binds the views, then LoadData fills them from Settings (or from AMTData
 * if that throws) and copies the checkbox states back into AMTData. InitApp then starts a polling
 * thread and attaches the handlers. The polling thread, the update thread and the click handlers
 * share the flags isDuringUpdate and isDuringUpdateFlashMode. Each SendAndRecieve call is wrapped
 * in Rent(TenantName) and GiveBack on the shared server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LorroVan.General;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net.Wifi;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using QuareLia.DataManager;
using Com.Zenvafen.Alerter;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Helpers;
using Device = Xamarin.Forms.Device;
using Thread = System.Threading.Thread;

namespace PelsaTro.SRC.Activities.Navigation
{

    /// <summary>
    /// Locked to portrait in OnCreate; leaving the screen by the back key or btnBack stops the
    /// polling thread and notifies the controller of a hardware configuration change.
    /// </summary>
    [Activity(Label = "PreferencesActivity")]
    public class PreferencesActivity : AppCompatActivity
    {
        /// <summary>
        /// All click handlers are attached in InitApp, after LoadData has filled the fields.
        /// </summary>
        private Button btnConnect, btnError, btnVDCApply, btnDisable, btnDisconnect, btnRefreshConnection, btnUpdateFirmware, btnBack, btnUpdateFirmwareInFlashMode;
        /// <summary>
        /// Made visible by SetEnability when the device reports errors, and hidden again only by
        /// the btnError handler.
        /// </summary>
        private LinearLayout linBtnError;
        private LinearLayout lnCircleProgress;
        private TextView txtError;
        private TextView txtConnection;
        /// <summary>
        /// The four IP octet fields; each is range-checked on focus loss by
        /// EdtIPConnect_FocusChange and joined with dots by UpdateIPAddress.
        /// </summary>
        private EditText edtIPConnect1;
        private EditText edtIPConnect2;
        private EditText edtIPConnect3;
        private EditText edtIPConnect4;
        /// <summary>
        /// Checked for the range 1 to 65536 on focus loss; UpdateIPAddress falls back to
        /// Settings.PortSettings when its text is not an integer.
        /// </summary>
        private EditText edtPort;
        private EditText edtVDC;
        /// <summary>
        /// These eight checkboxes share CheckBox_CheckedChange, which mirrors all of them into
        /// AMTData and Settings on any change.
        /// </summary>
        private CheckBox chEnableEarth;
        private CheckBox chEnableSwitch1;
        private CheckBox chEnableSwitch2;
        private CheckBox chSmartDelay;
        private CheckBox chDisableAllErrorOther;
        private CheckBox chDisableAllErrorSelf;
        private CheckBox chDisableErrorThermal;
        private CheckBox chDisableAllErrorOvercurrent;
        private ImageView imgConnection;
        /// <summary>
        /// Loop condition of CheckConnectionStatus; InitApp sets it to true before starting that
        /// thread.
        /// </summary>
        private bool IsPageOnTop;
        /// <summary>
        /// checkConnection runs CheckConnectionStatus; startUpdateThread runs either startUpdate or
        /// FlashMain, and any previous one is aborted before a new one is created.
        /// </summary>
        private Thread checkConnection, startUpdateThread;
        private ProgressBar circularProgressbar;
        /// <summary>
        /// Progress value shown while flashing: reset to 20 at the start of a flash and raised by 1
        /// for every 1 KB segment sent.
        /// </summary>
        private int progressStatus = 20;
        /// <summary>
        /// isDuringUpdate blocks the polling loop from starting a second automatic update;
        /// isDuringUpdateFlashMode marks an update started from the flash-mode button.
        /// </summary>
        private bool isDuringUpdate, isDuringUpdateFlashMode;
        /// <summary>
        /// Name passed to Server.Rent before every send in this screen.
        /// </summary>
        public string TenantName = "VDCDiagrams";


        /// <summary>
        /// The views must be bound before LoadData and InitApp, because both read and write these
        /// fields directly.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            RequestedOrientation = ScreenOrientation.Portrait;
            base.OnCreate(savedInstanceState);
            // Forms.Init is needed here because the background threads post their UI work through
            // Xamarin.Forms Device.BeginInvokeOnMainThread.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.Activity_Preferences);
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            btnConnect = FindViewById<Button>(Resource.Id.btnConnect);
            btnError = FindViewById<Button>(Resource.Id.btnError);
            btnVDCApply = FindViewById<Button>(Resource.Id.btnVDCApply);
            btnDisable = FindViewById<Button>(Resource.Id.btnDisable);
            btnDisconnect = FindViewById<Button>(Resource.Id.btnDisconnect);
            btnRefreshConnection = FindViewById<Button>(Resource.Id.btnRefreshConnection);
            btnUpdateFirmware = FindViewById<Button>(Resource.Id.btnUpdateFirmware);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnUpdateFirmwareInFlashMode = FindViewById<Button>(Resource.Id.btnUpdateFirmwareInFlashMode);
            linBtnError = FindViewById<LinearLayout>(Resource.Id.linBtnError);
            lnCircleProgress = FindViewById<LinearLayout>(Resource.Id.lnProgressShapes);
            circularProgressbar = FindViewById<ProgressBar>(Resource.Id.progressCircular);
            txtError = FindViewById<TextView>(Resource.Id.txtError);
            imgConnection = FindViewById<ImageView>(Resource.Id.imgConnection);
            edtIPConnect1 = FindViewById<EditText>(Resource.Id.edtIPConnect1);
            edtIPConnect2 = FindViewById<EditText>(Resource.Id.edtIPConnect2);
            edtIPConnect3 = FindViewById<EditText>(Resource.Id.edtIPConnect3);
            edtIPConnect4 = FindViewById<EditText>(Resource.Id.edtIPConnect4);
            edtPort = FindViewById<EditText>(Resource.Id.edtPort);
            edtVDC = FindViewById<EditText>(Resource.Id.edtVDC);
            chEnableEarth = FindViewById<CheckBox>(Resource.Id.chEnableEarth);
            chEnableSwitch1 = FindViewById<CheckBox>(Resource.Id.chEnableSwitch1);
            chEnableSwitch2 = FindViewById<CheckBox>(Resource.Id.chEnableSwitch2);
            chSmartDelay = FindViewById<CheckBox>(Resource.Id.chSmartDelay);
            chDisableAllErrorOther = FindViewById<CheckBox>(Resource.Id.chDisableAllErrorOther);
            chDisableAllErrorSelf = FindViewById<CheckBox>(Resource.Id.chDisableAllErrorSelf);
            chDisableErrorThermal = FindViewById<CheckBox>(Resource.Id.chDisableErrorThermal);
            chDisableAllErrorOvercurrent = FindViewById<CheckBox>(Resource.Id.chDisableAllErrorOvercurrent);
            // LoadData runs before InitApp attaches CheckedChange, so setting Checked while
            // loading does not trigger CheckBox_CheckedChange.
            LoadData();
            InitApp();
        }

        /// <summary>
        /// Same steps as btnBack. ClearTop returns to an existing MainActivity and finishes the
        /// activities above it. base.OnBackPressed is not called.
        /// </summary>
        public override void OnBackPressed()
        {
            checkConnection.Abort();
            SplashActivity.OwnerController.OnHardwareConfigChange();
            Intent intent = new Intent(this, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        /// <summary>
        /// Starts the status-polling thread and wires every button, checkbox and field handler;
        /// called once from OnCreate after LoadData.
        /// </summary>
        public void InitApp()
        {
            IsPageOnTop = true;
            checkConnection = new Thread(CheckConnectionStatus);
            checkConnection.Start();

            // Progress runs from 0 to 100, and the secondary progress is kept full.
            circularProgressbar.Max = 100;
            circularProgressbar.Progress = 0;
            circularProgressbar.SecondaryProgress = 100;

            btnBack.Click += (sender, e) =>
            {
                checkConnection.Abort();
                SplashActivity.OwnerController.OnHardwareConfigChange();
                Intent intent = new Intent(this, typeof(MainActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            };

            // UpdateIPAddress runs first, so the typed address and port are already stored in
            // AMTData.LanData and Settings before the reconnect.
            btnConnect.Click += (sender, e) =>
            {
                UpdateIPAddress();
                SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                SplashActivity.OwnerController.Server.Connect();
            };

            btnDisconnect.Click += (sender, e) =>
            {
                SplashActivity.OwnerController.Server.Disconnect(true, false, true);
            };

            // Reconnects with the address already held in AMTData, without reading the edit
            // fields.
            btnRefreshConnection.Click += (sender, e) =>
            {
                SplashActivity.OwnerController.Server.Disconnect(true, false, true);
                SplashActivity.OwnerController.Server.Connect();
            };

            btnUpdateFirmware.Click += (sender, e) =>
            {
                UpdateHardware();
            };

            btnUpdateFirmwareInFlashMode.Click += btnUpdateFirmwareInFlashMode_Click;

            // Any one box changing makes the handler rewrite all eight values, so the order in
            // which they are toggled does not matter.
            chEnableEarth.CheckedChange += CheckBox_CheckedChange;
            chEnableSwitch1.CheckedChange += CheckBox_CheckedChange;
            chEnableSwitch2.CheckedChange += CheckBox_CheckedChange;
            chSmartDelay.CheckedChange += CheckBox_CheckedChange;
            chDisableAllErrorOther.CheckedChange += CheckBox_CheckedChange;
            chDisableAllErrorSelf.CheckedChange += CheckBox_CheckedChange;
            chDisableErrorThermal.CheckedChange += CheckBox_CheckedChange;
            chDisableAllErrorOvercurrent.CheckedChange += CheckBox_CheckedChange;

            // Clears the controller's error and result and resets the label. The polling loop can
            // show errors again if ErrorsListShow still has entries.
            btnError.Click += (sender, e) =>
            {
                SplashActivity.OwnerController.ClearError();
                SplashActivity.OwnerController.ClearResult();
                txtError.SetTextColor(Color.Black);
                txtError.Text = "No Error";
                linBtnError.Visibility = ViewStates.Invisible;

            };

            // An empty field is treated as 0. Non-numeric text makes Convert.ToInt32 throw. The
            // value is always saved to AMTData and Settings, but it is sent to the device only
            // when the server is connected and not busy.
            btnVDCApply.Click += (sender, e) =>
            {
                if (string.IsNullOrEmpty(edtVDC.Text))
                {
                    edtVDC.Text = "0";
                }
                InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                // CurrentFocus is null when no view has focus, so a new View stands in to supply a
                // window token.
                imm.HideSoftInputFromWindow((CurrentFocus ?? new View(this)).WindowToken, 0);
                SplashActivity.OwnerController.Server.AMTData.VDC = Convert.ToInt32(edtVDC.Text);
                Settings.VDCSettings = Convert.ToInt32(edtVDC.Text);
                if (SplashActivity.OwnerController.Server.IsConnectedAndNotBusy)
                {
                    SplashActivity.OwnerController.Server.Rent(TenantName);
                    SplashActivity.OwnerController.Server.SendAndRecieve(AMProDataImplementor.GetVdcCommand(false, 0, SplashActivity.OwnerController.Server.AMTData.VDC, SplashActivity.OwnerController.Server.AMTData.Disable_Error_Self_DC, 0, 0));

                    SplashActivity.OwnerController.Server.GiveBack();
                }
            };

            // Sends the same VDC command as btnVDCApply but with 0 as the VDC value; AMTData.VDC
            // and Settings.VDCSettings keep their stored value.
            btnDisable.Click += (sender, e) =>
            {

                if (SplashActivity.OwnerController.Server.IsConnectedAndNotBusy)
                {
                    SplashActivity.OwnerController.Server.Rent(TenantName);
                    SplashActivity.OwnerController.Server.SendAndRecieve(AMProDataImplementor.GetVdcCommand(false, 0, 0, SplashActivity.OwnerController.Server.AMTData.Disable_Error_Self_DC, 0, 0));
                    SplashActivity.OwnerController.Server.GiveBack();

                }

            };

            edtIPConnect1.FocusChange += EdtIPConnect_FocusChange;
            edtIPConnect2.FocusChange += EdtIPConnect_FocusChange;
            edtIPConnect3.FocusChange += EdtIPConnect_FocusChange;
            edtIPConnect4.FocusChange += EdtIPConnect_FocusChange;

            // On gaining focus, the current text is stored in Tag. On losing focus, empty text or
            // a number outside 1 to 65536 is replaced by that stored text. For example, 70000 is
            // put back to the previous port.
            edtPort.FocusChange += (sender, e) =>
            {
                var hasFocus = e.HasFocus;
                var numberIP = (EditText)sender;
                if (hasFocus)
                {
                    numberIP.Tag = edtPort.Text;
                }
                else
                {
                    if (numberIP.Text.Trim().Length == 0 || Convert.ToInt32(numberIP.Text) < 1 ||
                        Convert.ToInt32(numberIP.Text) > 65536)
                        edtPort.Text = numberIP.Tag.ToString();
                }
            };
        }

        /// <summary>
        /// Copies every checkbox into AMTData. The four error-disable fields become 0xFFF or 0xFF
        /// when checked and 0 when not, and the other four stay booleans. Each Settings value is
        /// then written only when it differs from its box.
        /// </summary>
        private void CheckBox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            SplashActivity.OwnerController.Server.AMTData.EnableEarth = chEnableEarth.Checked;
            SplashActivity.OwnerController.Server.AMTData.Switch1 = chEnableSwitch1.Checked;
            SplashActivity.OwnerController.Server.AMTData.Switch2 = chEnableSwitch2.Checked;
            SplashActivity.OwnerController.Server.AMTData.IsSmartDelay = chSmartDelay.Checked;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Other = chDisableAllErrorOther.Checked ? 0xFFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Self =  chDisableAllErrorSelf.Checked ? 0xFFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Thermal = chDisableErrorThermal.Checked ? 0xFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Overcurrent = chDisableAllErrorOvercurrent.Checked ? 0xFF : 0;

            if (Settings.IsEnableEarth != chEnableEarth.Checked)
            {
                Settings.IsEnableEarth = chEnableEarth.Checked;
            }
            if (Settings.IsEnableSwitch1 != chEnableSwitch1.Checked)
            {
                Settings.IsEnableSwitch1 = chEnableSwitch1.Checked;
            }
            if (Settings.IsEnableSwitch2 != chEnableSwitch2.Checked)
            {
                Settings.IsEnableSwitch2 = chEnableSwitch2.Checked;
            }
            if (Settings.IsSmartDelay != chSmartDelay.Checked)
            {
                Settings.IsSmartDelay = chSmartDelay.Checked;
            }
            if (Settings.IsDisableAllErrorOther != chDisableAllErrorOther.Checked)
            {
                Settings.IsDisableAllErrorOther = chDisableAllErrorOther.Checked;
            }
            if (Settings.IsDisableAllErrorSelf != chDisableAllErrorSelf.Checked)
            {
                Settings.IsDisableAllErrorSelf = chDisableAllErrorSelf.Checked;
            }
            if (Settings.IsDisableErrorThermal != chDisableErrorThermal.Checked)
            {
                Settings.IsDisableErrorThermal = chDisableErrorThermal.Checked;
            }
            if (Settings.IsDisableAllErrorOvercurrent != chDisableAllErrorOvercurrent.Checked)
            {
                Settings.IsDisableAllErrorOvercurrent = chDisableAllErrorOvercurrent.Checked;
            }

        }

        /// <summary>
        /// Shared by the four octet fields. On gaining focus, the field's own text is saved in its
        /// Tag so it can be put back when the edit is rejected.
        /// </summary>
        private void EdtIPConnect_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            var hasFocus = e.HasFocus;
            var numberIP = (EditText)sender;
            if (hasFocus)
            {
                numberIP.Tag = numberIP.Text;
            }
            else
            {
                // Each octet must be 0 to 255; otherwise the value saved in Tag when focus arrived
                // is put back.
                if (numberIP.Text.Trim().Length == 0 || Convert.ToInt32(numberIP.Text) > 255 || Convert.ToInt32(numberIP.Text) < 0)
                    numberIP.Text = numberIP.Tag.ToString();
            }
        }


        /// <summary>
        /// Runs on the checkConnection thread, repeating every 100 ms while IsPageOnTop is true.
        /// All view access is posted to the main thread, while SetEnability is called directly from
        /// this thread and posts its own UI work.
        /// </summary>
        private void CheckConnectionStatus()
        {
            while (IsPageOnTop)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow != null)
                    {
                        for (int i = 0; i < SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count; i++)
                        {
                            txtError.Text = SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow[i] + "\n";
                        }
                    }
                    // A check icon shows while the server is connected and a close icon otherwise.
                    imgConnection.SetBackgroundResource(SplashActivity.OwnerController.Server.IsConnected ? Resource.Drawable.ic_check : Resource.Drawable.ic_close);
                    if (SplashActivity.OwnerController.Server.IsConnected)
                    {
                        // An automatic update starts when the device version differs from
                        // Constants.VersionOfSoftwareInt and is not "0". isDuringUpdate is set
                        // first, so later ticks do not start another update. During a flash-mode
                        // update the flag is set but UpdateHardware is skipped.
                        if (Constants.VersionOfSoftwareInt != Int32.Parse(SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion) && SplashActivity.OwnerController.Server.RecivePacketData.DeviceVersion != "0" && !isDuringUpdate)
                        {
                            isDuringUpdate = true;
                            if (!isDuringUpdateFlashMode)
                            {
                                UpdateHardware();
                            }
                        }
                    }
                });
                // Called off the main thread; SetEnability only reads server data here and posts
                // the view changes itself.
                SetEnability(SplashActivity.OwnerController.RoomState);
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Shows the error button and turns the error text red when ErrorsListShow has at least one
        /// entry; it does not hide them again. The roomState argument is not read.
        /// </summary>
        private void SetEnability(StartStopClearStates roomState)
        {
            if (SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow != null && SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count > 0)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    linBtnError.Visibility = ViewStates.Visible;
                    txtError.SetTextColor(Color.Red);
                });
            }
        }



        private void UpdateIPAddress()
        {

            int port;
            // Non-integer port text keeps the port already saved in Settings.
            if (!int.TryParse(edtPort.Text, out port))
                port = Settings.PortSettings;
            SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = edtIPConnect1.Text + "." + edtIPConnect2.Text + "." + edtIPConnect3.Text + "." + edtIPConnect4.Text;
            SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = port;
            Settings.IPSettings = edtIPConnect1.Text + "." + edtIPConnect2.Text + "." + edtIPConnect3.Text + "." + edtIPConnect4.Text;
            Settings.PortSettings = port;
        }

        /// <summary>
        /// Fills the fields from Settings. If that throws, for example when IPSettings has fewer
        /// than four dot-separated parts, it fills them from AMTData instead, and fields already
        /// set before the throw keep their values. It always ends by writing the checkbox states
        /// back into AMTData.
        /// </summary>
        public void LoadData()
        {
            try
            {
                // The IP is split four times, and index 3 must exist or the catch branch takes
                // over.
                if (Settings.IPSettings != null)
                {
                    edtIPConnect1.Text = Settings.IPSettings.Split('.')[0];
                    edtIPConnect2.Text = Settings.IPSettings.Split('.')[1];
                    edtIPConnect3.Text = Settings.IPSettings.Split('.')[2];
                    edtIPConnect4.Text = Settings.IPSettings.Split('.')[3];
                    SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP = Settings.IPSettings;
                }
                if (Settings.PortSettings.ToString() != null)
                {
                    edtPort.Text = Settings.PortSettings.ToString();
                    SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort = Settings.PortSettings;
                }
                chEnableEarth.Checked = Settings.IsEnableEarth;
                chEnableSwitch1.Checked = Settings.IsEnableSwitch1;
                chEnableSwitch2.Checked = Settings.IsEnableSwitch2;
                chSmartDelay.Checked = Settings.IsSmartDelay;
                chDisableAllErrorOther.Checked = Settings.IsDisableAllErrorOther;
                chDisableAllErrorSelf.Checked = Settings.IsDisableAllErrorSelf;
                chDisableErrorThermal.Checked = Settings.IsDisableErrorThermal;
                chDisableAllErrorOvercurrent.Checked = Settings.IsDisableAllErrorOvercurrent;
                edtVDC.Text = Settings.VDCSettings.ToString();
            }
            catch (System.Exception)
            {
                if (SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP != null)
                {
                    edtIPConnect1.Text = SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP.Split('.')[0];
                    edtIPConnect2.Text = SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP.Split('.')[1];
                    edtIPConnect3.Text = SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP.Split('.')[2];
                    edtIPConnect4.Text = SplashActivity.OwnerController.Server.AMTData.LanData.DeviceIP.Split('.')[3];
                }
                if (SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort.ToString() != null)
                {
                    edtPort.Text = SplashActivity.OwnerController.Server.AMTData.LanData.DevicePort.ToString();
                }
                chEnableEarth.Checked = SplashActivity.OwnerController.Server.AMTData.EnableEarth;
                chEnableSwitch1.Checked = SplashActivity.OwnerController.Server.AMTData.Switch1;
                chEnableSwitch2.Checked = SplashActivity.OwnerController.Server.AMTData.Switch2;
                chSmartDelay.Checked = SplashActivity.OwnerController.Server.AMTData.IsSmartDelay;
                // Any non-zero mask counts as checked.
                chDisableAllErrorOther.Checked = SplashActivity.OwnerController.Server.AMTData.Disable_Error_Other == 0 ? false : true;
                chDisableAllErrorSelf.Checked = SplashActivity.OwnerController.Server.AMTData.Disable_Error_Self == 0 ? false : true; ;
                chDisableErrorThermal.Checked = SplashActivity.OwnerController.Server.AMTData.Disable_Error_Thermal == 0 ? false : true; ;
                chDisableAllErrorOvercurrent.Checked = SplashActivity.OwnerController.Server.AMTData.Disable_Error_Overcurrent == 0 ? false : true; ;
                if (SplashActivity.OwnerController.Server.AMTData.VDC.ToString() != null)
                {
                    edtVDC.Text = SplashActivity.OwnerController.Server.AMTData.VDC.ToString();
                }
            }

            // Normalises AMTData after either branch. For example, a Disable_Error_Other of 5
            // shows as checked and is stored back as 0xFFF.
            SplashActivity.OwnerController.Server.AMTData.EnableEarth = chEnableEarth.Checked;
            SplashActivity.OwnerController.Server.AMTData.Switch1 = chEnableSwitch1.Checked;
            SplashActivity.OwnerController.Server.AMTData.Switch2 = chEnableSwitch2.Checked;
            SplashActivity.OwnerController.Server.AMTData.IsSmartDelay = chSmartDelay.Checked;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Other = chDisableAllErrorOther.Checked ? 0xFFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Self = chDisableAllErrorSelf.Checked ? 0xFFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Thermal = chDisableErrorThermal.Checked ? 0xFF : 0;
            SplashActivity.OwnerController.Server.AMTData.Disable_Error_Overcurrent = chDisableAllErrorOvercurrent.Checked ? 0xFF : 0;
        }

        /// <summary>
        /// Starts a flash without sending the start-flash command used by FlashImage. It saves the
        /// address, reconnects in flash mode after a 1 s sleep on the UI thread, then runs
        /// FlashMain on startUpdateThread. Setting isDuringUpdateFlashMode stops the polling loop
        /// from calling UpdateHardware meanwhile.
        /// </summary>
        private void btnUpdateFirmwareInFlashMode_Click(object sender, EventArgs e)
        {
            if (startUpdateThread != null)
                startUpdateThread.Abort();
            isDuringUpdateFlashMode = true;
            UpdateIPAddress();
            SplashActivity.OwnerController.Server.Disconnect(true, false, true);
            SplashActivity.OwnerController.Server.InFlashMode = true;
            Thread.Sleep(1000);
            SplashActivity.OwnerController.Server.Connect();
            startUpdateThread = new Thread(FlashMain);
            startUpdateThread.Start();
        }

        /// <summary>
        /// Called by btnUpdateFirmware and by the polling loop when the versions differ. It
        /// reconnects the server in flash mode and then starts startUpdate on a new thread.
        /// </summary>
        public void UpdateHardware()
        {
            if (startUpdateThread != null)
                startUpdateThread.Abort();
            SplashActivity.OwnerController.Server.Disconnect(true, false, true);
            SplashActivity.OwnerController.Server.InFlashMode = true;
            SplashActivity.OwnerController.Server.Connect();
            // The update thread starts only if the connection comes up within 5. Otherwise flash
            // mode and the update flag are cleared and no update runs.
            if (SplashActivity.OwnerController.Server.WatingforConnection(5))
            {
                startUpdateThread = new Thread(startUpdate);
                startUpdateThread.Start();
            }
            else
            {
                SplashActivity.OwnerController.Server.InFlashMode = false;
                isDuringUpdate = false;
            }
        }

        /// <summary>
        /// Entry point of the update thread started by UpdateHardware.
        /// </summary>
        private void startUpdate()
        {
            FlashImage(false);
        }


        /// <summary>
        /// Sends the start-flash command, then reconnects and runs FlashMain. With
        /// checkHardwareVersion false, the version sent is rounded down to the hundred plus 50; for
        /// example, 1234 and 1299 both give 1250. A null reply, or a first reply byte of 1 or 2,
        /// stops here, clears InFlashMode and isDuringUpdate, and sends no image.
        /// </summary>
        private void FlashImage(bool checkHardwareVersion)
        {
            SplashActivity.OwnerController.Server.InFlashMode = true;
            int versionSoftware = Constants.VersionOfSoftwareInt;

            Device.BeginInvokeOnMainThread(async () =>
            {
                circularProgressbar.Progress = 0;
                progressStatus = 20;
            });


            SplashActivity.OwnerController.Server.Rent(TenantName);
            var result = SplashActivity.OwnerController.Server.SendAndRecieve(AMProDataImplementor.GeneralSettings_GetStartFlashImageCommand(checkHardwareVersion ? versionSoftware : ((versionSoftware / 100) * 100) + 50));
            SplashActivity.OwnerController.Server.GiveBack();
            if ((result == null) || (result.Data[0] == 1) || (result.Data[0] == 2))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    circularProgressbar.Progress = 0;
                    circularProgressbar.SecondaryProgress = 100;
                });
                SplashActivity.OwnerController.Server.InFlashMode = false;
                isDuringUpdate = false;
                return;
            }
            // The reply is disposed before the link is dropped. Wi-Fi is then switched off and on
            // through WifiManager between Disconnect and Connect.
            WifiManager wifi = (WifiManager)GetSystemService(Context.WifiService);
            result.Dispose();
            result = null;
            SplashActivity.OwnerController.Server.Disconnect(true, false, false);
            wifi.SetWifiEnabled(false);
            wifi.SetWifiEnabled(true);
            SplashActivity.OwnerController.Server.Connect();
            FlashMain();

            Device.BeginInvokeOnMainThread(async () =>
            {
                circularProgressbar.Progress = 0;
                circularProgressbar.SecondaryProgress = 100;
            });

            // FlashMain clears these flags itself only for a flash-mode run, so this method clears
            // them for the normal update path.
            SplashActivity.OwnerController.Server.InFlashMode = false;
            isDuringUpdate = false;
        }
        /// <summary>
        /// Sends the asset TesterProg.bin as 448 numbered 1 KB segments and checks each reply
        /// against what was sent. A failed check resets the progress, clears all update flags and
        /// returns without the end command. A dropped connection only ends the loop early, and the
        /// end command is still sent.
        /// </summary>
        private void FlashMain()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (isDuringUpdateFlashMode)
                    {
                        circularProgressbar.Progress = 0;
                        progressStatus = 20;
                    }
                    circularProgressbar.Progress = (progressStatus);
                });

                // 448 segments of 1024 bytes give 458,752 bytes in total. Bytes of the image
                // beyond that length are not sent.
                int segmentMaxCount = 448;
                byte[] b = null;
                b = StreamToByteArray(GetFile());
                int imageLength = b.Length;

                List<byte> temp = new List<byte>();
                bool needToExit = false;
                for (int i = 0; i < segmentMaxCount && !needToExit; i++)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        progressStatus += 1;
                        circularProgressbar.Progress = (progressStatus);
                    });
                    temp.Clear();
                    // Segment i covers image offsets i*1024 to i*1024+1023; for example, segment 3
                    // covers 3072 to 4095.
                    int baseIndex = i * (1024);
                    for (int j = 0; j < 1024; j++)
                    {
                        // Past the end of the image, offsets below 32 KB are padded with 0x00 and
                        // offsets from 32,768 up with 0xFF. For example, a 20,000-byte image gets
                        // zeros at 20,000 to 32,767 and 0xFF from there on.
                        if (j + baseIndex < imageLength)
                            temp.Add(b[j + baseIndex]);
                        else
                        {
                            if (j + baseIndex < (32 * 1024))
                                temp.Add(0x00);
                            else
                            {
                                temp.Add(0XFF);
                            }
                        }
                    }
                    AMProSendPacket flashCommand = AMProDataImplementor.GeneralSettings_GetImage1KSegmentCommand(i, temp);
                    // Waits up to 20 for the link before each segment, then sends only if it is
                    // connected.
                    SplashActivity.OwnerController.Server.WatingforConnection(20);
                    if (SplashActivity.OwnerController.Server.IsConnected)
                    {
                        SplashActivity.OwnerController.Server.Rent(TenantName);
                        var flashResult = SplashActivity.OwnerController.Server.SendAndRecieve(flashCommand);
                        SplashActivity.OwnerController.Server.GiveBack();
                        // A segment counts as accepted only if the reply length equals the command
                        // data length minus 8 and each reply byte equals the command data byte 8
                        // positions further on.
                        bool isDataEqual = flashResult != null;
                        if (flashResult != null)
                        {
                            if (flashResult.CountByte != flashCommand.Data.Length - 8)
                            {
                                isDataEqual = false;
                            }
                            else
                            {
                                for (int k = 0; k < flashResult.CountByte; k++)
                                {
                                    if (flashCommand.Data[k+8] != flashResult.Data[k])
                                    {
                                        isDataEqual = false;
                                        break;
                                    }
                                }
                            }
                        }

                        flashResult?.Dispose();
                        flashResult = null;
                        // An accepted segment moves straight to the next one.
                        if (isDataEqual) continue;

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            circularProgressbar.Progress = 0;
                            circularProgressbar.SecondaryProgress = 100;
                        });
                        SplashActivity.OwnerController.Server.InFlashMode = false;
                        isDuringUpdateFlashMode = false;
                        isDuringUpdate = false;
                        return;
                    }
                    else
                        needToExit = true;
                }

                // The server is rented before waiting for the connection, and the end command's
                // reply is disposed without being checked.
                SplashActivity.OwnerController.Server.Rent(TenantName);
                SplashActivity.OwnerController.Server.WatingforConnection(10);
                SplashActivity.OwnerController.Server.SendAndRecieve(AMProDataImplementor.GeneralSettings_GetEndFlashImageCommand())?.Dispose();
                SplashActivity.OwnerController.Server.GiveBack();

                // Only a flash-mode run clears the flags here; FlashImage clears them after this
                // returns.
                if (isDuringUpdateFlashMode)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        circularProgressbar.Progress = 0;
                        circularProgressbar.SecondaryProgress = 100;
                    });

                    SplashActivity.OwnerController.Server.InFlashMode = false;
                    isDuringUpdate = false;
                    isDuringUpdateFlashMode = false;
                }
            }
            catch
            {
                // Any exception shows an error alert on the main thread and clears only
                // isDuringUpdate; InFlashMode and isDuringUpdateFlashMode keep their values.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Alerter.Create(this).SetTitle("Error").SetText("Unknown Error Occurs").SetBackgroundColorRes(Resource.Color.AMPro_Font_Red).Show();
                });
                isDuringUpdate = false;
            }
        }
        /// <summary>
        /// Reads the stream in 16 KB chunks until Read returns 0, then returns all the bytes read
        /// as a single array. The stream is read to its end but not closed here.
        /// </summary>
        public static byte[] StreamToByteArray(Stream inputStream)
        {

            byte[] buffer = new byte[16384]; // 16 kilobytes
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Opens TesterProg.bin from the app's bundled assets; FlashMain reads it through
        /// StreamToByteArray.
        /// </summary>
        private Stream GetFile()
        {
            return Assets.Open("TesterProg.bin");
        }

    }
}
