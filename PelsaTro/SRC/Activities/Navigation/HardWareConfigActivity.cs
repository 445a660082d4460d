/*
 * Drives a portrait-only hardware configuration screen. OnCreate inflates the HardwareConfig
 * layout, binds its cards, panel lights, spinners, check boxes and buttons to fields, and then
 * calls ConstructorInit and InitApp, which can rely on those fields being set. Leaving the screen,
 * by btnBack or the system back key, runs the same steps in order: it pushes the analog output
 * config into the shared controller's channel data, tells the controller the hardware config
 * changed, reloads hardware config in the calling activity's fragments when an Intent extra names
 * that caller, raises update flags on two test activities, and finishes. The activity registers
 * itself as a global layout listener on the window's root view.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorroVan.Master;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Dynamic;
using System.IO;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Activities.GeneralTest.QuickTest;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;

namespace PelsaTro.SRC.Activities.Navigation
{
    [Activity(Label = nameof(HardWareConfigActivity))]
    public partial class HardWareConfigActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Starts false; it is neither read nor written in OnCreate or OnBackPressed.
        /// </summary>
        bool hideShowSoftKeyboardFlag = false;
        /// <summary>
        /// Public count that defaults to 0; no method here assigns it.
        /// </summary>
        public int numberOfBinaryInputSelected;
        /// <summary>
        /// Public card views bound in OnCreate, so code outside this activity that holds a
        /// reference to it can reach them.
        /// </summary>
        public Android.Support.V7.Widget.CardView cvVoltageOutput, cvCurrentOutput, cvBinaryOutput, cvVoltageCurrentImage,
                                                    cvBinaryInputImage, cvBinaryInput, cvBinaryInputMeas, cvBinaryInputImageMeas;
        /// <summary>
        /// Panel light layouts for the voltage and current channels, bound by id in OnCreate.
        /// </summary>
        private LinearLayout lnVA1PanelLight, lnVA2PanelLight, lnVA3PanelLight, lnVB1PanelLight, lnIA1PanelLight, lnIA2PanelLight, lnIA3PanelLight, lnIB1PanelLight, lnIB2PanelLight, lnIB3PanelLight;
        /// <summary>
        /// Panel light layouts for the binary inputs and the four binary outputs.
        /// </summary>
        private LinearLayout lnBin6PanelLight, lnBin7PanelLight, lnBinOut1PanelLight, lnBinOut2PanelLight, lnBinOut3PanelLight, lnBinOut4PanelLight,
                                                        lnBin1PanelLight, lnBin2PanelLight, lnBin3PanelLight, lnBin4PanelLight, lnBin5PanelLight, lnBin8PanelLight,
                                                        lnBin9PanelLight, lnBin10PanelLight;
        /// <summary>
        /// The two binary input settings rows and the status lights (main relay, connected, error,
        /// power, DC panel), together with the per-input lights for inputs 1 to 10.
        /// </summary>
        private LinearLayout lnBinaryInputThreshold, lnBinaryInputTypeMeas, 
                                lnMainRelayLight, lnConnectedLight, lnErrorLight, lnPowerLight, lnVdcPanelLight,
                                lnBin1Light, lnBin2Light, lnBin3Light, lnBin4Light, lnBin5Light,
                                lnBin6Light, lnBin7Light, lnBin8Light, lnBin9Light, lnBin10Light;
        /// <summary>
        /// Row containers for the ten binary inputs and the voltage and current channels. Voltage
        /// has X1 to X3 and Y1, while current has X1 to X3 and Y1 to Y3.
        /// </summary>
        private LinearLayout lnBinary1, lnBinary2, lnBinary3, lnBinary4, lnBinary5, lnBinary6, lnBinary7, lnBinary8, lnBinary9, lnBinary10,
                                lnVoltageX1, lnVoltageX2, lnVoltageX3, lnVoltageY1, lnCurrentX1, lnCurrentX2, lnCurrentX3, lnCurrentY1, lnCurrentY2, lnCurrentY3;
        /// <summary>
        /// One spinner per voltage or current channel row, matching the lnVoltage and lnCurrent
        /// layouts above.
        /// </summary>
        private Spinner spVoltageX1, spVoltageX2, spVoltageX3, spVoltageY1, spCurrentX1, spCurrentX2, spCurrentX3, spCurrentY1, spCurrentY2, spCurrentY3;
        /// <summary>
        /// Spinners for the four binary outputs (target and label) and for the binary input
        /// settings, with a separate set suffixed Meas for the measurement card.
        /// </summary>
        private Spinner spBinaryOutputTarget1, spBinaryOutputTarget2, spBinaryOutputTarget3, spBinaryOutputTarget4, spBinaryOutputLabel1, spBinaryOutputLabel2, spBinaryOutputLabel3, spBinaryOutputLabel4,
                        spBinaryInputTarget, spBinaryInputLabel, spBinaryInputType, spBinaryInputReverse, spBinaryInputShowActual, spBinaryInputShowResult,
                        spBinaryInputTargetMeas, spBinaryInputLabelMeas, spBinaryInputTypeMeas, spBinaryInputShowActualMeas;
        /// <summary>
        /// The voltage type, current type and threshold unit selectors; spBinaryThresholdUnit is
        /// bound next to edtBinaryThreshold in OnCreate.
        /// </summary>
        private Spinner spVoltageType, spCurrentType, spBinaryThresholdUnit;
        /// <summary>
        /// OnCreate binds edtBinaryThreshold only; entry is not assigned there.
        /// </summary>
        private EditText edtBinaryThreshold, entry;
        /// <summary>
        /// The Actual check boxes, one for each voltage and current channel row.
        /// </summary>
        private CheckBox chActualVoltageX1, chActualVoltageX2, chActualVoltageX3, chActualVoltageY1, chActualCurrentX1, chActualCurrentX2,
                                                    chActualCurrentX3, chActualCurrentY1, chActualCurrentY2, chActualCurrentY3;
        private Button btnBack, btnVoltageOutput, btnCurrentOutput, btnBinaryOutput, btnBinaryInput, btnBinaryInputMeasure;
        ImageView imgVoltageCurrent;

        /// <summary>
        /// OnCreate assigns none of these adapters, so they stay null until some other code sets
        /// them.
        /// </summary>
        ArrayAdapter adapterBinaryInputTarget, adapterBinaryInputLabel, adapterBinaryInputType, adapterBinaryInputReverse,
                      adapterBinaryInputShowAct, adapterBinaryInputShowResult, adapterVoltageType, adapterVoltage, adapterBinaryOutputTarget, adapterBinaryOutputLabel;
        ArrayAdapter adapterCurrentType, adapterCurrent, adapterBinaryInputTargetMeas, adapterBinaryInputLabelMeas, adapterBinaryInputTypeMeas, adapterBinaryInputShowActMeas, adapterThresholdUnit;

        /// <summary>
        /// Public flag that starts false; OnCreate and OnBackPressed leave it unchanged.
        /// </summary>
        public bool spinnerTouched = false;
        /// <summary>
        /// OnCreate creates it from the Battery_Low raw resource. MediaPlayer.Create returns null
        /// when the resource cannot be prepared, so any use must allow for null.
        /// </summary>
        private MediaPlayer _player;

        /// <summary>
        /// Forces portrait, initializes Xamarin.Forms, inflates the layout, binds every view field,
        /// runs ConstructorInit and InitApp, and wires the exit path and the layout listener. The
        /// order matters: views must be bound before the init calls and before btnBack.Click is
        /// subscribed.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The orientation is set before base.OnCreate, so the activity is laid out in portrait
            // from the start.
            RequestedOrientation = ScreenOrientation.Portrait;
            base.OnCreate(savedInstanceState);
            // Xamarin.Forms has to be initialized with this activity before any Forms-based code
            // runs here, including anything ConstructorInit or InitApp may touch.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // This must come before every FindViewById call below. Without an inflated content
            // view, each lookup returns null, and the first dereference, such as btnBack.Click,
            // throws.
            SetContentView(Resource.Layout.HardwareConfig);

            // The player is created once per OnCreate and kept in _player. Creating it does not
            // start playback.
            _player = MediaPlayer.Create(this, Resource.Raw.Battery_Low);

            // FindViewById returns null for an id that is absent from HardwareConfig, so each id
            // here has to exist in that layout for the fields to be usable.
            cvVoltageOutput = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvVoltageOutput);
            cvCurrentOutput = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvCurrentOutput);
            cvBinaryOutput = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvBinaryOutput);
            cvBinaryInputImage = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvBinaryInputImage);
            cvBinaryInput = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvBinaryInput);
            cvVoltageCurrentImage = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvVoltageCurrentImage);
            cvBinaryInputMeas = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvBinaryInputMeas);
            cvBinaryInputImageMeas = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvBinaryInputImageMeas);

            // Row containers for the voltage and current channels: four voltage rows and six
            // current rows.
            lnVoltageX1 = FindViewById<LinearLayout>(Resource.Id.lnVoltageX1);
            lnVoltageX2 = FindViewById<LinearLayout>(Resource.Id.lnVoltageX2);
            lnVoltageX3 = FindViewById<LinearLayout>(Resource.Id.lnVoltageX3);
            lnVoltageY1 = FindViewById<LinearLayout>(Resource.Id.lnVoltageY1);
            lnCurrentX1 = FindViewById<LinearLayout>(Resource.Id.lnCurrentX1);
            lnCurrentX2 = FindViewById<LinearLayout>(Resource.Id.lnCurrentX2);
            lnCurrentX3 = FindViewById<LinearLayout>(Resource.Id.lnCurrentX3);
            lnCurrentY1 = FindViewById<LinearLayout>(Resource.Id.lnCurrentY1);
            lnCurrentY2 = FindViewById<LinearLayout>(Resource.Id.lnCurrentY2);
            lnCurrentY3 = FindViewById<LinearLayout>(Resource.Id.lnCurrentY3);

            // The type selectors and per-channel spinners; each field matches its own resource id.
            spVoltageType = FindViewById<Spinner>(Resource.Id.spVoltageType);
            spCurrentType = FindViewById<Spinner>(Resource.Id.spCurrentType);
            spVoltageX1 = FindViewById<Spinner>(Resource.Id.spVoltageX1);
            spVoltageX2 = FindViewById<Spinner>(Resource.Id.spVoltageX2);
            spVoltageX3 = FindViewById<Spinner>(Resource.Id.spVoltageX3);
            spVoltageY1 = FindViewById<Spinner>(Resource.Id.spVoltageY1);
            spCurrentX1 = FindViewById<Spinner>(Resource.Id.spCurrentX1);
            spCurrentX2 = FindViewById<Spinner>(Resource.Id.spCurrentX2);
            spCurrentX3 = FindViewById<Spinner>(Resource.Id.spCurrentX3);
            spCurrentY1 = FindViewById<Spinner>(Resource.Id.spCurrentY1);
            spCurrentY2 = FindViewById<Spinner>(Resource.Id.spCurrentY2);
            spCurrentY3 = FindViewById<Spinner>(Resource.Id.spCurrentY3);
            // The four binary outputs each get a target spinner and a label spinner, numbered 1 to
            // 4.
            spBinaryOutputTarget1 = FindViewById<Spinner>(Resource.Id.spBinaryOutputTarget1);
            spBinaryOutputTarget2 = FindViewById<Spinner>(Resource.Id.spBinaryOutputTarget2);
            spBinaryOutputTarget3 = FindViewById<Spinner>(Resource.Id.spBinaryOutputTarget3);
            spBinaryOutputTarget4 = FindViewById<Spinner>(Resource.Id.spBinaryOutputTarget4);
            spBinaryOutputLabel1 = FindViewById<Spinner>(Resource.Id.spBinaryOutputLabel1);
            spBinaryOutputLabel2 = FindViewById<Spinner>(Resource.Id.spBinaryOutputLabel2);
            spBinaryOutputLabel3 = FindViewById<Spinner>(Resource.Id.spBinaryOutputLabel3);
            spBinaryOutputLabel4 = FindViewById<Spinner>(Resource.Id.spBinaryOutputLabel4);
            // There are two binary input spinner sets: the plain ones and the Meas ones that sit
            // on the cvBinaryInputMeas card.
            spBinaryInputTarget = FindViewById<Spinner>(Resource.Id.spBinaryInputTarget);
            spBinaryInputLabel = FindViewById<Spinner>(Resource.Id.spBinaryInputLabel);
            spBinaryInputType = FindViewById<Spinner>(Resource.Id.spBinaryInputType);
            spBinaryInputReverse = FindViewById<Spinner>(Resource.Id.spBinaryInputReverse);
            spBinaryInputShowActual = FindViewById<Spinner>(Resource.Id.spBinaryInputShowActual);
            spBinaryInputShowResult = FindViewById<Spinner>(Resource.Id.spBinaryInputShowResult);
            spBinaryInputTargetMeas = FindViewById<Spinner>(Resource.Id.spBinaryInputTargetMeas);
            spBinaryInputLabelMeas = FindViewById<Spinner>(Resource.Id.spBinaryInputLabelMeas);
            spBinaryInputTypeMeas = FindViewById<Spinner>(Resource.Id.spBinaryInputTypeMeas);
            spBinaryInputShowActualMeas = FindViewById<Spinner>(Resource.Id.spBinaryInputShowActualMeas);

            // The ten binary input rows, then the threshold row and the measurement type row.
            lnBinary1 = FindViewById<LinearLayout>(Resource.Id.lnBinary1);
            lnBinary2 = FindViewById<LinearLayout>(Resource.Id.lnBinary2);
            lnBinary3 = FindViewById<LinearLayout>(Resource.Id.lnBinary3);
            lnBinary4 = FindViewById<LinearLayout>(Resource.Id.lnBinary4);
            lnBinary5 = FindViewById<LinearLayout>(Resource.Id.lnBinary5);
            lnBinary6 = FindViewById<LinearLayout>(Resource.Id.lnBinary6);
            lnBinary7 = FindViewById<LinearLayout>(Resource.Id.lnBinary7);
            lnBinary8 = FindViewById<LinearLayout>(Resource.Id.lnBinary8);
            lnBinary9 = FindViewById<LinearLayout>(Resource.Id.lnBinary9);
            lnBinary10 = FindViewById<LinearLayout>(Resource.Id.lnBinary10);
            lnBinaryInputThreshold = FindViewById<LinearLayout>(Resource.Id.lnBinaryInputThreshold);
            lnBinaryInputTypeMeas = FindViewById<LinearLayout>(Resource.Id.lnBinaryInputTypeMeas);

            // The per-input lights come first, then the panel lights for the same ten inputs; the
            // two sets are separate views.
            lnBin1Light = FindViewById<LinearLayout>(Resource.Id.lnBin1Light);
            lnBin2Light = FindViewById<LinearLayout>(Resource.Id.lnBin2Light);
            lnBin3Light = FindViewById<LinearLayout>(Resource.Id.lnBin3Light);
            lnBin4Light = FindViewById<LinearLayout>(Resource.Id.lnBin4Light);
            lnBin5Light = FindViewById<LinearLayout>(Resource.Id.lnBin5Light);
            lnBin6Light = FindViewById<LinearLayout>(Resource.Id.lnBin6Light);
            lnBin7Light = FindViewById<LinearLayout>(Resource.Id.lnBin7Light);
            lnBin8Light = FindViewById<LinearLayout>(Resource.Id.lnBin8Light);
            lnBin9Light = FindViewById<LinearLayout>(Resource.Id.lnBin9Light);
            lnBin10Light = FindViewById<LinearLayout>(Resource.Id.lnBin10Light);
            lnBin1PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin1PanelLight);
            lnBin2PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin2PanelLight);
            lnBin3PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin3PanelLight);
            lnBin4PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin4PanelLight);
            lnBin5PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin5PanelLight);
            lnBin6PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin6PanelLight);
            lnBin7PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin7PanelLight);
            lnBin8PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin8PanelLight);
            lnBin9PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin9PanelLight);
            lnBin10PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBin10PanelLight);

            // Panel lights for the voltage and current channels and the binary outputs, followed
            // by the device status lights.
            lnVA1PanelLight = FindViewById<LinearLayout>(Resource.Id.lnVA1PanelLight);
            lnVA2PanelLight = FindViewById<LinearLayout>(Resource.Id.lnVA2PanelLight);
            lnVA3PanelLight = FindViewById<LinearLayout>(Resource.Id.lnVA3PanelLight);
            lnVB1PanelLight = FindViewById<LinearLayout>(Resource.Id.lnVB1PanelLight);
            lnIA1PanelLight = FindViewById<LinearLayout>(Resource.Id.lnIA1PanelLight);
            lnIA2PanelLight = FindViewById<LinearLayout>(Resource.Id.lnIA2PanelLight);
            lnIA3PanelLight = FindViewById<LinearLayout>(Resource.Id.lnIA3PanelLight);
            lnIB1PanelLight = FindViewById<LinearLayout>(Resource.Id.lnIB1PanelLight);
            lnIB2PanelLight = FindViewById<LinearLayout>(Resource.Id.lnIB2PanelLight);
            lnIB3PanelLight = FindViewById<LinearLayout>(Resource.Id.lnIB3PanelLight);
            lnBinOut1PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBinOut1PanelLight);
            lnBinOut2PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBinOut2PanelLight);
            lnBinOut3PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBinOut3PanelLight);
            lnBinOut4PanelLight = FindViewById<LinearLayout>(Resource.Id.lnBinOut4PanelLight);
            lnMainRelayLight = FindViewById<LinearLayout>(Resource.Id.lnMainRelayLight);
            lnConnectedLight = FindViewById<LinearLayout>(Resource.Id.lnConnectedLight);
            lnErrorLight = FindViewById<LinearLayout>(Resource.Id.lnErrorLight);
            lnPowerLight = FindViewById<LinearLayout>(Resource.Id.lnPowerLight);
            lnVdcPanelLight = FindViewById<LinearLayout>(Resource.Id.lnVdcPanelLight);

            // Each check box is bound to the Actual option of the channel row with the same
            // suffix.
            chActualVoltageX1 = FindViewById<CheckBox>(Resource.Id.chActualVoltageX1);
            chActualVoltageX2 = FindViewById<CheckBox>(Resource.Id.chActualVoltageX2);
            chActualVoltageX3 = FindViewById<CheckBox>(Resource.Id.chActualVoltageX3);
            chActualVoltageY1 = FindViewById<CheckBox>(Resource.Id.chActualVoltageY1);
            chActualCurrentX1 = FindViewById<CheckBox>(Resource.Id.chActualCurrentX1);
            chActualCurrentX2 = FindViewById<CheckBox>(Resource.Id.chActualCurrentX2);
            chActualCurrentX3 = FindViewById<CheckBox>(Resource.Id.chActualCurrentX3);
            chActualCurrentY1 = FindViewById<CheckBox>(Resource.Id.chActualCurrentY1);
            chActualCurrentY2 = FindViewById<CheckBox>(Resource.Id.chActualCurrentY2);
            chActualCurrentY3 = FindViewById<CheckBox>(Resource.Id.chActualCurrentY3);

            // btnBack is the only button whose handler is attached in this method.
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnVoltageOutput = FindViewById<Button>(Resource.Id.btnVoltageOutput);
            btnCurrentOutput = FindViewById<Button>(Resource.Id.btnCurrentOutput);
            btnBinaryOutput = FindViewById<Button>(Resource.Id.btnBinaryOutput);
            btnBinaryInput = FindViewById<Button>(Resource.Id.btnBinaryInput);
            btnBinaryInputMeasure = FindViewById<Button>(Resource.Id.btnBinaryInputMeasure);

            // The image, threshold entry and unit spinner that serve the voltage/current and
            // binary input cards.
            imgVoltageCurrent = FindViewById<ImageView>(Resource.Id.imgVoltageCurrent);
            edtBinaryThreshold = FindViewById<EditText>(Resource.Id.edtBinaryThreshold);
            spBinaryThresholdUnit = FindViewById<Spinner>(Resource.Id.spBinaryThresholdUnit);

            // These run after all fields are bound so they can use the views. They run before the
            // back handler and layout listener are attached, so nothing they do can trigger those.
            ConstructorInit();
            InitApp();

            //Button Events
            btnBack.Click += (sender, e) =>
            {
                // Update the software hardware channel data based on the analog output config.
                SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                // This runs after UpdateSoftwareHardwawreChannel so the controller reacts to
                // channel data already rebuilt from the analog output config. Swapping the two
                // calls would notify it with stale data.
                SplashActivity.OwnerController.OnHardwareConfigChange();

                // GetStringExtra returns null when the extra was never put, and null == "true" is
                // false. Only a caller that set the extra to exactly "true" gets its fragments
                // reloaded.
                if (Intent.GetStringExtra("fromQuickTestActivity") == "true")
                {
                    // These are static fragment references on QuickTestActivity. The reload
                    // assumes they are still set when this handler runs.
                    QuickTestActivity.detailViewFragment.LoadHardwareConfig();
                    QuickTestActivity.settingFragment.LoadHardwareConfig();
                }
                 
                // The two extras are checked independently, so an intent carrying both would
                // reload the QuickTest and Sequencer fragments.
                if (Intent.GetStringExtra("fromSequencerTestActivity") == "true")
                {
                    SequencerTestActivity.tableViewFragment.LoadHardwareConfig();
                }

                // Both flags are set whichever activity opened this screen, so CBTestActivity and
                // QuickTestActivity both see a pending hardware update.
                CBTestActivity.isUpdateHardware = true;
                QuickTestActivity.isUpdateHardware = true;
                
                // The activity ends only after the shared controller and any caller fragments have
                // been updated.
                Finish();
            };

            // Hide/show the soft keyboard of edittext based on the device 
            Window.DecorView.RootView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// Runs the same sequence as btnBack's handler, so a change to one needs the same change in
        /// the other. It calls Finish instead of base.OnBackPressed.
        /// </summary>
        public override void OnBackPressed()
        {
            // Update the software hardware channel data based on the analog output config.
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

            // This notification comes after the channel update, as in btnBack's handler, so the
            // controller sees the rebuilt channel data.
            SplashActivity.OwnerController.OnHardwareConfigChange();

            // A missing extra yields null, so the reload runs only when the caller passed "true".
            if (Intent.GetStringExtra("fromQuickTestActivity") == "true")
            {
                QuickTestActivity.detailViewFragment.LoadHardwareConfig();
                QuickTestActivity.settingFragment.LoadHardwareConfig();
            }
            
            // The Sequencer table fragment is reloaded only when this screen was opened with
            // fromSequencerTestActivity set to "true".
            if (Intent.GetStringExtra("fromSequencerTestActivity") == "true")
            {
                SequencerTestActivity.tableViewFragment.LoadHardwareConfig();
            }

            // These flags are raised on every exit through the back key, not only when the config
            // actually changed.
            CBTestActivity.isUpdateHardware = true;
            QuickTestActivity.isUpdateHardware = true;

            // Finish closes the activity directly, and the framework's default back handling is
            // not run.
            Finish();
        }

    }

}
