/*
 * Edits the minimum-voltage settings of a CB test held in
 * SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage, adds them as a section of a
 * PDF report and shows run results. OnCreateView finds the views, ConstructorInit attaches the
 * unit lists, InitApp wires the handlers and LoadData fills the screen from the template. Values
 * are stored in base units and shown as a number plus a prefix, held either by a unit spinner or
 * by a unit EditText; changeToNumber, DetectUnit and the conversion helpers translate between the
 * two. Losing focus on a field normalises it, SaveChangesOfCBTest then writes every field back and
 * CB_Calc_MinVoltage_NumberOfSteps recomputes steps and duration.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using QuareLia;

using Com.Zenvafen.Alerter;

using ImageViews.Photo;

using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;

using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using PelsaTro.SRC.Activities.Splash;

using static Android.Resource;

using PointF = Syncfusion.Drawing.PointF;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    /// <summary>
    /// Also listens for global layout passes of its root view; OnGlobalLayout uses them to notice
    /// when the soft keyboard closes.
    /// </summary>
    public class MinVoltageFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Public parameterless constructor used by NewInstance; cBTestActivityData is assigned
        /// only through NewInstance, and the report and delete handlers read it.
        /// </summary>
        public MinVoltageFragment()
        {
        }

        #region fields

        /// <summary>
        /// Root of the inflated layout, kept for OnGlobalLayout, which measures it against the
        /// visible window frame.
        /// </summary>
        private View view;

        /// <summary>
        /// Two pairs kept mutually exclusive by code: rbPulseRamping and rbManual choose the state
        /// type, rbContact and rbCoilCurrent the trigger; the *_checked helpers re-check one button
        /// of a pair if both end up unchecked.
        /// </summary>
        private RadioButton rbPulseRamping, rbManual, rbContact, rbCoilCurrent;
        /// <summary>
        /// Fields with a matching Unit EditText show their prefix and unit as text and are scaled
        /// with DetectUnit; the others are paired with a unit spinner further down and converted
        /// with changeToNumber.
        /// </summary>
        private EditText edtManualVoltage, edtMinCoilCurrent, edtDcGroundNominalVoltage, edtDcGroundTolerance, edtDcGroundToleranceUnit, edtDcGroundPlusVoltage, edtDcGroundPlusVoltageUnit, edtDcGroundPlusVoltageDev, edtDcGroundPlusVoltageDevUnit, edtDcGroundNegativeVoltage, edtDcGroundNegativeVoltageUnit, edtDcGroundNegativeVoltageDev, edtDcGroundNegativeVoltageDevUnit, edtCorrespondingVoltageDrop, edtCorrespondingDev, edtCorrespondingDevUnit, edtShortCircuitVoltage, edtShortCircuitRref, edtShortCircuitRact, edtShortCircuitRactUnit, edtFrom, edtTo, edtDeltaValue, edtDeltaTime, edtResetValue, edtResetTime, edtStep, edtMaxDuration, edtMaxDurationUnit, edtMinVoltageActResult, edtMinVoltageActResultUnit, edtCoilCurrentResult, edtCoilCurrentResultUnit;
        /// <summary>
        /// Last EditText whose focus changed, set by CBTestPageEntries_Focused;
        /// correctNumberAndUnit reads its Tag to restore the pre-edit text, so it has to point at
        /// the field being normalised.
        /// </summary>
        private EditText entry;


        /// <summary>
        /// spCoil, spContactPole and spContactType pick enum values by position; the rest are unit
        /// spinners whose position is a prefix index, one step per factor of 1000.
        /// </summary>
        private Spinner spCoil, spContactPole, spContactType, spManualVoltageUnit, spMinCoilCurrentUnit, spDcGroundNominalVoltageUnit, spCorrespondingVoltageDropUnit, spShortCircuitVoltageUnit, spShortCircuitRrefUnit, spToUnit, spDeltaValueUnit, spFromUnit, spDeltaTimeUnit, spResetValueUnit, spResetTimeUnit;
        /// <summary>
        /// Set true by MyTouchListener on the first touch of any spinner and not cleared anywhere
        /// in this class; until then Spinner_ItemSelected skips saving, so selections made by code
        /// while loading do not write back into the template.
        /// </summary>
        public bool spinnerTouched;

        private CheckBox chDontChangeHardwareSetting;
        private CheckBox chCheckDcGround, chCheckCorresponding, chCheckShortCircuit;
        private TextView txtDcGroundStatus, txtCorrespondingStatus, txtShortCircuitStatus;

        /// <summary>
        /// Wiring picture; its Tag holds a drawable name that AddToReportBtn_Clicked lowercases to
        /// load the same image into the report.
        /// </summary>
        private PhotoView imgMinVoltageImage;
        public int defaultKeyboardHeightDP = 100;
        /// <summary>
        /// Keyboard threshold in dp used by OnGlobalLayout: 100 dp, plus 48 dp from Lollipop on. At
        /// density 2.0 on a newer device that is 148 dp, or 296 px.
        /// </summary>
        public int EstimatedKeyboardDP = 100 + (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop ? 48 : 0);
        /// <summary>
        /// Reused by OnGlobalLayout to receive the visible window frame on every layout pass.
        /// </summary>
        public Rect rect = new Rect();

        private ImageView imgPulseRamp;
        /// <summary>
        /// btnAddToReport is hidden while a report section is built, and spinKitMinVAddToReport is
        /// shown in its place.
        /// </summary>
        private Button btnAddToReport, btnInitTest;
        /// <summary>
        /// Tapping it opens the delete-report dialog built in InitApp.
        /// </summary>
        private LinearLayout lnDeleteReport;
        private CardView cvCheckDcGround, cvCheckCorresponding, cvCheckShortCircuit, cvImgPulseRamp, cvCB_minVoltage_pulseRampingSetting;

        /// <summary>
        /// Created anew on each tap of lnDeleteReport; the Cancel and OK handlers dismiss whichever
        /// dialog was created last.
        /// </summary>
        private Dialog popupDeleteReportDialog;
        private Button btnDeleteReportCancel, btnDeleteReportOk;

        Com.Github.Talravan.Android.Spinkit.SpinKitView spinKitMinVAddToReport;

        /// <summary>
        /// adapterVoltageArray backs eight unit spinners and adapterTimeArray two, so spinners of
        /// one kind share one item list.
        /// </summary>
        private ArrayAdapter adapterSpCoil, adapterSpContactPole, adapterSpContactType, adapterVoltageArray,
            adapterTimeArray, adapterCurrentArray, adapterResistanceArray;
        /// <summary>
        /// Heading counters read by ReportHeader. The delete OK handler zeroes all three; the end
        /// of each report build zeroes only the second and third, so the first keeps counting up
        /// across sections.
        /// </summary>
        private int counterReport1, counterReport2, counterReport3;

        /// <summary>
        /// During a report build this points at cBTestActivityData.docMinVoltage, so pages are
        /// added to the shared document rather than to the instance created here.
        /// </summary>
        public PdfDocument doc = new PdfDocument();

        /// <summary>
        /// Shared per-activity data: docMinVoltage collects the report pages, and isExportReportPdf
        /// is false while a section is being built.
        /// </summary>
        private CBTestActivityData cBTestActivityData;

        #endregion

        #region Properties

        /// <summary>
        /// Copied from SplashActivity.OwnerController in ConstructorInit.
        /// </summary>
        public QuareLia.DataManager.GlobalSetting GlobalSetting { set; get; }

        #endregion

        /// <summary>
        /// Creates the fragment with its shared report data and an empty argument bundle.
        /// </summary>
        public static MinVoltageFragment NewInstance(CBTestActivityData cBTestActivityData)
        {
            MinVoltageFragment mvFragment = new MinVoltageFragment
            {
                cBTestActivityData = cBTestActivityData,
                Arguments = new Bundle()
            };

            return mvFragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Finds every view, then ConstructorInit attaches adapters, InitApp wires handlers and
        /// loads the stored template, and only then is the layout listener added. Adapters must be
        /// attached before LoadData, because LoadData selects spinner positions and reads spinner
        /// items.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false; the fragment manager adds the returned view to the container.
            view = inflater.Inflate(Resource.Layout.cb_minimumvoltage_fragment, container, false);
            rbPulseRamping = view.FindViewById<RadioButton>(Resource.Id.rbPulseRamping);
            rbManual = view.FindViewById<RadioButton>(Resource.Id.rbManual);
            rbContact = view.FindViewById<RadioButton>(Resource.Id.rbContact);
            rbCoilCurrent = view.FindViewById<RadioButton>(Resource.Id.rbCoilCurrent);
            edtManualVoltage = view.FindViewById<EditText>(Resource.Id.edtManualVoltage);
            edtMinCoilCurrent = view.FindViewById<EditText>(Resource.Id.edtMinCoilCurrent);
            edtDcGroundNominalVoltage = view.FindViewById<EditText>(Resource.Id.edtDcGroundNominalVoltage);
            edtDcGroundTolerance = view.FindViewById<EditText>(Resource.Id.edtDcGroundTolerance);
            edtDcGroundToleranceUnit = view.FindViewById<EditText>(Resource.Id.edtDcGroundToleranceUnit);
            edtDcGroundPlusVoltage = view.FindViewById<EditText>(Resource.Id.edtDcGroundPlusVoltage);
            edtDcGroundPlusVoltageUnit = view.FindViewById<EditText>(Resource.Id.edtDcGroundPlusVoltageUnit);
            edtDcGroundPlusVoltageDev = view.FindViewById<EditText>(Resource.Id.edtDcGroundPlusVoltageDev);
            edtDcGroundPlusVoltageDevUnit = view.FindViewById<EditText>(Resource.Id.edtDcGroundPlusVoltageDevUnit);
            edtDcGroundNegativeVoltage = view.FindViewById<EditText>(Resource.Id.edtDcGroundNegativeVoltage);
            edtDcGroundNegativeVoltageUnit = view.FindViewById<EditText>(Resource.Id.edtDcGroundNegativeVoltageUnit);
            edtDcGroundNegativeVoltageDev = view.FindViewById<EditText>(Resource.Id.edtDcGroundNegativeVoltageDev);
            edtDcGroundNegativeVoltageDevUnit = view.FindViewById<EditText>(Resource.Id.edtDcGroundNegativeVoltageDevUnit);
            edtCorrespondingVoltageDrop = view.FindViewById<EditText>(Resource.Id.edtCorrespondingVoltageDrop);
            edtCorrespondingDev = view.FindViewById<EditText>(Resource.Id.edtCorrespondingDev);
            edtCorrespondingDevUnit = view.FindViewById<EditText>(Resource.Id.edtCorrespondingDevUnit);
            edtShortCircuitVoltage = view.FindViewById<EditText>(Resource.Id.edtShortCircuitVoltage);
            edtShortCircuitRref = view.FindViewById<EditText>(Resource.Id.edtShortCircuitRref);
            edtShortCircuitRact = view.FindViewById<EditText>(Resource.Id.edtShortCircuitRact);
            edtShortCircuitRactUnit = view.FindViewById<EditText>(Resource.Id.edtShortCircuitRactUnit);
            edtMinVoltageActResult = view.FindViewById<EditText>(Resource.Id.edtMinVoltageActResult);
            edtMinVoltageActResultUnit = view.FindViewById<EditText>(Resource.Id.edtMinVoltageActResultUnit);
            edtCoilCurrentResult = view.FindViewById<EditText>(Resource.Id.edtCoilCurrentResult);
            edtCoilCurrentResultUnit = view.FindViewById<EditText>(Resource.Id.edtCoilCurrentResultUnit);
            edtFrom = view.FindViewById<EditText>(Resource.Id.edtFrom);
            edtTo = view.FindViewById<EditText>(Resource.Id.edtTo);
            edtDeltaValue = view.FindViewById<EditText>(Resource.Id.edtDeltaValue);
            edtDeltaTime = view.FindViewById<EditText>(Resource.Id.edtDeltaTime);
            edtResetValue = view.FindViewById<EditText>(Resource.Id.edtResetValue);
            edtResetTime = view.FindViewById<EditText>(Resource.Id.edtResetTime);
            edtStep = view.FindViewById<EditText>(Resource.Id.edtStep);
            edtMaxDurationUnit = view.FindViewById<EditText>(Resource.Id.edtMaxDurationUnit);
            edtMaxDuration = view.FindViewById<EditText>(Resource.Id.edtMaxDuration);
            spCoil = view.FindViewById<Spinner>(Resource.Id.spCoil);
            spContactPole = view.FindViewById<Spinner>(Resource.Id.spContactPole);
            spContactType = view.FindViewById<Spinner>(Resource.Id.spContactType);
            spManualVoltageUnit = view.FindViewById<Spinner>(Resource.Id.spManualVoltageUnit);
            spMinCoilCurrentUnit = view.FindViewById<Spinner>(Resource.Id.spMinCoilCurrentUnit);
            spDcGroundNominalVoltageUnit = view.FindViewById<Spinner>(Resource.Id.spDcGroundNominalVoltageUnit);
            spCorrespondingVoltageDropUnit = view.FindViewById<Spinner>(Resource.Id.spCorrespondingVoltageDropUnit);
            spShortCircuitVoltageUnit = view.FindViewById<Spinner>(Resource.Id.spShortCircuitVoltageUnit);
            spShortCircuitRrefUnit = view.FindViewById<Spinner>(Resource.Id.spShortCircuitRrefUnit);
            spToUnit = view.FindViewById<Spinner>(Resource.Id.spToUnit);
            spDeltaValueUnit = view.FindViewById<Spinner>(Resource.Id.spDeltaValueUnit);
            spFromUnit = view.FindViewById<Spinner>(Resource.Id.spFromUnit);
            spDeltaTimeUnit = view.FindViewById<Spinner>(Resource.Id.spDeltaTimeUnit);
            spResetValueUnit = view.FindViewById<Spinner>(Resource.Id.spResetValueUnit);
            spResetTimeUnit = view.FindViewById<Spinner>(Resource.Id.spResetTimeUnit);
            chDontChangeHardwareSetting = view.FindViewById<CheckBox>(Resource.Id.chDontChangeHardwareSetting);
            chCheckDcGround = view.FindViewById<CheckBox>(Resource.Id.chCheckDcGround);
            chCheckCorresponding = view.FindViewById<CheckBox>(Resource.Id.chCheckCorresponding);
            chCheckShortCircuit = view.FindViewById<CheckBox>(Resource.Id.chCheckShortCircuit);
            txtDcGroundStatus = view.FindViewById<TextView>(Resource.Id.txtDcGroundStatus);
            txtCorrespondingStatus = view.FindViewById<TextView>(Resource.Id.txtCorrespondingStatus);
            txtShortCircuitStatus = view.FindViewById<TextView>(Resource.Id.txtShortCircuitStatus);
            imgMinVoltageImage = view.FindViewById<PhotoView>(Resource.Id.imgMinVoltageImage);
            imgPulseRamp = view.FindViewById<ImageView>(Resource.Id.imgPulseRamp);
            btnAddToReport = view.FindViewById<Button>(Resource.Id.btnAddToReport);
            btnInitTest = view.FindViewById<Button>(Resource.Id.btnInitTest);
            cvCheckDcGround = view.FindViewById<CardView>(Resource.Id.cvCheckDcGround);
            cvCheckCorresponding = view.FindViewById<CardView>(Resource.Id.cvCheckCorresponding);
            cvCheckShortCircuit = view.FindViewById<CardView>(Resource.Id.cvCheckShortCircuit);
            cvImgPulseRamp = view.FindViewById<CardView>(Resource.Id.cvImgPulseRamp);
            cvCB_minVoltage_pulseRampingSetting = view.FindViewById<CardView>(Resource.Id.cvCB_minVoltage_pulseRampingSetting);
            lnDeleteReport = view.FindViewById<LinearLayout>(Resource.Id.lnDeleteReport);

            spinKitMinVAddToReport = view.FindViewById<Com.Github.Talravan.Android.Spinkit.SpinKitView>(Resource.Id.spin_kit);
            // Gives the progress view the Wave animation drawable.
            spinKitMinVAddToReport.IndeterminateDrawable = new Com.Github.Talravan.Android.Spinkit.Style.Wave();

            // Idle state: the button is shown and the progress view is removed from layout;
            // AddToReportBtn_Clicked swaps them while it works.
            btnAddToReport.Visibility = ViewStates.Visible;
            spinKitMinVAddToReport.Visibility = ViewStates.Gone;

            ConstructorInit();
            InitApp();
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            return view;
        }

        private void ConstructorInit()
        {
            // Taken from the shared controller that also holds the test template used throughout
            // this class.
            GlobalSetting = SplashActivity.OwnerController.GlobalSetting;

            // ArrayAdapter item ids are their positions, and SaveChangesOfCBTest casts the ids of
            // spCoil, spContactPole and spContactType to enums, so each array's order must match
            // its enum.
            adapterSpCoil = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.cb_testtime_coil_array, Layout.SimpleSpinnerItem);
            adapterSpCoil.SetDropDownViewResource(Layout.SimpleSpinnerDropDownItem);

            adapterSpContactPole = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.cb_testtime_contactPole_array, Layout.SimpleSpinnerItem);
            adapterSpContactPole.SetDropDownViewResource(Layout.SimpleSpinnerDropDownItem);

            adapterSpContactType = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.cb_testtime_contactType_array, Layout.SimpleSpinnerItem);
            adapterSpContactType.SetDropDownViewResource(Layout.SimpleSpinnerDropDownItem);

            // Unit lists: correctNumberAndUnit and convertDataTONumberUnit treat a position change
            // of one as a factor of 1000 and put the unprefixed unit at index 2 for V, s, A and Ω,
            // so prefixes have to be listed from smallest to largest.
            adapterVoltageArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.cb_testtime_control_voltage, Layout.SimpleSpinnerDropDownItem);
            adapterVoltageArray.SetDropDownViewResource(Layout.SimpleSpinnerDropDownItem);

            adapterTimeArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.cb_testtime_control_time, Layout.SimpleSpinnerDropDownItem);
            adapterTimeArray.SetDropDownViewResource(Layout.SimpleSpinnerDropDownItem);

            adapterCurrentArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.cb_testtime_control_current, Layout.SimpleSpinnerDropDownItem);
            adapterCurrentArray.SetDropDownViewResource(Layout.SimpleSpinnerDropDownItem);

            adapterResistanceArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.cb_testtime_control_resistance, Layout.SimpleSpinnerDropDownItem);
            adapterResistanceArray.SetDropDownViewResource(Layout.SimpleSpinnerDropDownItem);

            // Each spinner gets the shared adapter for its quantity; adapters have to be set
            // before LoadData calls SetSelection.
            spCoil.Adapter = adapterSpCoil;
            spContactPole.Adapter = adapterSpContactPole;
            spContactType.Adapter = adapterSpContactType;
            spManualVoltageUnit.Adapter = adapterVoltageArray;
            spMinCoilCurrentUnit.Adapter = adapterCurrentArray;
            spDcGroundNominalVoltageUnit.Adapter = adapterVoltageArray;
            spCorrespondingVoltageDropUnit.Adapter = adapterVoltageArray;
            spShortCircuitVoltageUnit.Adapter = adapterVoltageArray;
            spShortCircuitRrefUnit.Adapter = adapterResistanceArray;
            spFromUnit.Adapter = adapterVoltageArray;
            spToUnit.Adapter = adapterVoltageArray;
            spDeltaValueUnit.Adapter = adapterVoltageArray;
            spDeltaTimeUnit.Adapter = adapterTimeArray;
            spResetValueUnit.Adapter = adapterVoltageArray;
            spResetTimeUnit.Adapter = adapterTimeArray;
            // Default wiring picture name, used by the report if Change_pic_MinVoltage has not
            // replaced it.
            imgMinVoltageImage.Tag = "cb_timetest_c_o_coil_12";
        }

        /// <summary>
        /// Wires all handlers, then loads the template; LoadData has to run last so that the
        /// CheckedChange and ItemSelected handlers it raises find everything wired.
        /// </summary>
        private void InitApp()
        {
            // The bound 20 matches the highest index GetEntries knows; a larger bound would get
            // null and throw on the event subscription.
            for (int i = 0; i <= 20; i++)
            {
                // The focus handler normalises and saves on focus loss; the editor action turns
                // the keyboard Done key into such a focus loss.
                GetEntries(i).FocusChange += new EventHandler<View.FocusChangeEventArgs>(CBTestPageEntries_Focused);
                GetEntries(i).EditorAction += new EventHandler<TextView.EditorActionEventArgs>(EditText_EditorAction);
            }
            // Each spinner gets its own listener instance; all of them only set spinnerTouched.
            spContactPole.SetOnTouchListener(new MyTouchListener(this));
            spCoil.SetOnTouchListener(new MyTouchListener(this));
            spContactType.SetOnTouchListener(new MyTouchListener(this));
            spManualVoltageUnit.SetOnTouchListener(new MyTouchListener(this));
            spMinCoilCurrentUnit.SetOnTouchListener(new MyTouchListener(this));
            spDcGroundNominalVoltageUnit.SetOnTouchListener(new MyTouchListener(this));
            spCorrespondingVoltageDropUnit.SetOnTouchListener(new MyTouchListener(this));
            spShortCircuitVoltageUnit.SetOnTouchListener(new MyTouchListener(this));
            spShortCircuitRrefUnit.SetOnTouchListener(new MyTouchListener(this));
            spFromUnit.SetOnTouchListener(new MyTouchListener(this));
            spToUnit.SetOnTouchListener(new MyTouchListener(this));
            spDeltaValueUnit.SetOnTouchListener(new MyTouchListener(this));
            spDeltaTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            spResetValueUnit.SetOnTouchListener(new MyTouchListener(this));
            spResetTimeUnit.SetOnTouchListener(new MyTouchListener(this));

            // Coil, pole and type spinners pick the wiring picture; every unit spinner shares
            // Spinner_ItemSelected, which saves and recomputes steps.
            spContactPole.ItemSelected += spContactPole_ItemSelected;
            spCoil.ItemSelected += spCoil_ItemSelected;
            spContactType.ItemSelected += spContactType_ItemSelected;
            spManualVoltageUnit.ItemSelected += Spinner_ItemSelected;
            spMinCoilCurrentUnit.ItemSelected += Spinner_ItemSelected;
            spDcGroundNominalVoltageUnit.ItemSelected += Spinner_ItemSelected;
            spCorrespondingVoltageDropUnit.ItemSelected += Spinner_ItemSelected;
            spShortCircuitVoltageUnit.ItemSelected += Spinner_ItemSelected;
            spShortCircuitRrefUnit.ItemSelected += Spinner_ItemSelected;
            spFromUnit.ItemSelected += Spinner_ItemSelected;
            spToUnit.ItemSelected += Spinner_ItemSelected;
            spDeltaValueUnit.ItemSelected += Spinner_ItemSelected;
            spDeltaTimeUnit.ItemSelected += Spinner_ItemSelected;
            spResetValueUnit.ItemSelected += Spinner_ItemSelected;
            spResetTimeUnit.ItemSelected += Spinner_ItemSelected;

            btnAddToReport.Click += new EventHandler(AddToReportBtn_Clicked);

            // A fresh dialog and fresh button handlers are made on each tap, so handlers do not
            // pile up on one button.
            lnDeleteReport.Click += new EventHandler((sender, args) =>
            {
                popupDeleteReportDialog = new Dialog(CBTestActivity.Instance);
                popupDeleteReportDialog.SetContentView(Resource.Layout.cb_deletereport_popup);
                popupDeleteReportDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupDeleteReportDialog.Show();
                // The window is stretched to full width, wraps its height and gets a transparent
                // background.
                popupDeleteReportDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                popupDeleteReportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                btnDeleteReportCancel = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnDeleteReportCancel);
                btnDeleteReportOk = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnDeleteReportOk);
                btnDeleteReportCancel.Click += new EventHandler(BtnDeleteReportCancel_Click);
                btnDeleteReportOk.Click += new EventHandler(BtnDeleteReportOk_Click);
            });

            // Marks the run as a minimum-voltage test and saves the screen into the template
            // before InsertCBTest, so the inserted test uses what is shown; listeners are then
            // told through OnControllerChanged with TestCBChanged.
            btnInitTest.Click += new EventHandler((sender, args) =>
            {
                SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType = CBTestTypes.MinVoltageCB;
                SaveChangesOfCBTest();
                SplashActivity.OwnerController.InsertCBTest();
                SplashActivity.OwnerController.OnControllerChanged(new LorroVan.General.OnControllerChangeEventArgs { Type = LorroVan.General.ControllerChangeTypes.TestCBChanged });
            });

            // CheckedChange fires on both checking and unchecking, so moving the selection within
            // a pair runs the handlers of both buttons.
            rbPulseRamping.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(PulseRampingRadioButton_Checked);
            rbManual.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(ManualRadioButton_Checked);

            rbContact.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(ContactRadioButton_Checked);
            rbCoilCurrent.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(CoilCurrentRadioButton_Checked);

            // Each checkbox change resizes the check sections and, through ChangeHeight, saves the
            // template.
            chCheckShortCircuit.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(ChkShortCircuit_Checked);
            chCheckCorresponding.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(ChkCorrespondingVoltage_Checked);
            chCheckDcGround.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(ChkDcGround_Checked);

            LoadData();
        }

        #region clicked buttons and events

        /// <summary>
        /// Drops every section added so far by swapping in an empty PdfDocument, and restarts
        /// heading numbers at 1.
        /// </summary>
        private void BtnDeleteReportOk_Click(object sender, EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();
            this.cBTestActivityData.docMinVoltage = new PdfDocument();
            counterReport1 = counterReport2 = counterReport3 = 0;
            Alerter.Create(CBTestActivity.Instance).SetTitle("Information").SetText("The report was Deleted from the list").SetBackgroundColorRes(Resource.Color.colorPrimary).Show();
        }

        private void BtnDeleteReportCancel_Click(object sender, EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();
        }

        /// <summary>
        /// Runs for every unit spinner. ItemSelected also fires for selections made by code, such
        /// as the SetSelection calls in LoadData, so the save waits until a spinner has been
        /// touched; the step count is recomputed in both cases from what the template already
        /// holds.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spinnerTouched)
                SaveChangesOfCBTest();

            CB_Calc_MinVoltage_NumberOfSteps();
        }

        /// <summary>
        /// Appends one report section to the shared document. The section is built inside Task.Run,
        /// which reads texts, spinner items and checkbox states of the views from a worker thread;
        /// after the await the button, progress view and isExportReportPdf flag are restored and an
        /// alert is shown.
        /// </summary>
        private async void AddToReportBtn_Clicked(object sender, EventArgs e)
        {
            // Kept false while pages are being added, and set back to true once the build
            // finishes.
            this.cBTestActivityData.isExportReportPdf = false;
            btnAddToReport.Visibility = ViewStates.Gone;
            spinKitMinVAddToReport.Visibility = ViewStates.Visible;
            await Task.Run(() =>
            {
                // Works on the shared document, so repeated taps append sections one after
                // another.
                doc = this.cBTestActivityData.docMinVoltage;

                // Fonts for the three heading levels; grid cells use the 15 pt font created below.
                PdfFont headingFont = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Bold);
                PdfFont underHeadingFont = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Regular);
                PdfFont subheadingFont = new PdfStandardFont(PdfFontFamily.Helvetica, 18, PdfFontStyle.Regular);

                PdfSolidBrush brush = new PdfSolidBrush(Syncfusion.Drawing.Color.LightGray);

                PdfTextElement element = new PdfTextElement()
                {
                    Text = "Instrument: CB Test",
                    Font = headingFont
                };

                PdfStringFormat format = new PdfStringFormat()
                {
                    Alignment = PdfTextAlignment.Center,
                    LineAlignment = PdfVerticalAlignment.Middle
                };

                PdfStandardFont font = new PdfStandardFont(PdfFontFamily.Helvetica, 15f);

                PdfGrid grid = new PdfGrid();

                PdfGridLayoutResult gridResult = null;

                PdfGridLayoutFormat gridLayoutFormat = new PdfGridLayoutFormat
                {
                    Layout = PdfLayoutType.Paginate
                };
                PdfLayoutResult result = null;
                PdfGrid grid2 = new PdfGrid();
                // The first page of this section; text and grids are then chained by drawing each
                // one below the bounds of an earlier result.
                PdfPage page = doc.Pages.Add();

                //Draw title
                element.Text = ReportHeader(LevelIncludeNumber.H1) + " Test Result";
                element.Font = headingFont;
                // ReportHeader numbers the headings: on the first tap after a delete this section
                // reads 1) Test Result, then 1-1), then 1-1-1) Test Setting:.
                result = element.Draw(page, PointF.Empty);

                element.Text = ReportHeader(LevelIncludeNumber.H2) + " CB Minimum voltage to operate CB";
                element.Font = underHeadingFont;
                // Placed 10 points below the title, on whatever page the title ended.
                result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));

                element.Text = ReportHeader(LevelIncludeNumber.H3) + " Test Setting:";
                element.Font = subheadingFont;

                result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));

                grid = new PdfGrid();

                grid.Style.Font = font;

                // Two 150-point columns with centred text, the same shape used for the settings
                // and assessment grids.
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row0 = grid.Rows.Add();
                row0.Cells[0].Value = "Coil";
                row0.Cells[0].Style.BackgroundBrush = brush;
                // The coil cell shows the item text at the current spinner position.
                row0.Cells[1].Value = this.adapterSpCoil.GetItem(this.spCoil.SelectedItemPosition);

                // gridResult now carries the page and bounds that the next grid is placed under.
                gridResult = grid.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));

                //Create second PDF grid.
                grid2 = new PdfGrid();
                //Specify the column count to the grid. 
                grid2.Columns.Add(1);
                grid2.Columns[0].Width = 300;

                PdfGridRow row2 = grid2.Rows.Add();
                // The drawable id is read by reflection from the generated Resource.Drawable field
                // named pulse_ramp.
                int id = (int)typeof(Resource.Drawable).GetField("pulse_ramp").GetValue(null);
                Bitmap imgBitmap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, id);
                MemoryStream msPulseRamp = new MemoryStream();
                // The quality argument is ignored for PNG, which is lossless.
                imgBitmap.Compress(Bitmap.CompressFormat.Png, 0, msPulseRamp);
                // ToArray copies the bytes into a new stream positioned at 0, so PdfBitmap reads
                // from the start instead of from the end where Compress left msPulseRamp.
                PdfBitmap pdfBitmapPulseRamp = new PdfBitmap(new MemoryStream(msPulseRamp.ToArray()));
                row2.Cells[0].Style.BackgroundImage = pdfBitmapPulseRamp;
                row2.Cells[0].ImagePosition = PdfGridImagePosition.Stretch;
                // The image is stretched over a 300 by 170 point cell.
                row2.Height = 170;
                // Drawn 20 points below the coil grid.
                gridResult = grid2.Draw(gridResult.Page, new PointF(gridResult.Bounds.X, gridResult.Bounds.Bottom + 20));

                //Create second PDF grid.
                grid2 = new PdfGrid();
                // Second settings grid, in the same two-column layout.
                grid2.Style.Font = font;
                //Specify the column count to the grid. 
                grid2.Columns.Add(2);
                grid2.Columns[0].Width = 150;
                grid2.Columns[1].Width = 150;
                grid2.Columns[0].Format = format;
                grid2.Columns[1].Format = format;

                PdfGridRow row = grid2.Rows.Add();
                row.Cells[0].Value = "From";
                row.Cells[0].Style.BackgroundBrush = brush;
                // The From row shows the field text alone; the other rows append the unit text
                // from their spinner or label.
                row.Cells[1].Value = edtFrom.Text;

                PdfGridRow row3 = grid2.Rows.Add();
                row3.Cells[0].Value = "∆ Value";
                row3.Cells[0].Style.BackgroundBrush = brush;
                // SelectedItem.ToString gives the unit text currently shown in the spinner.
                row3.Cells[1].Value = edtDeltaValue.Text + " " + spDeltaValueUnit.SelectedItem.ToString();

                PdfGridRow row4 = grid2.Rows.Add();
                row4.Cells[0].Value = "∆ Time";
                row4.Cells[0].Style.BackgroundBrush = brush;
                row4.Cells[1].Value = edtDeltaTime.Text + " " + spDeltaTimeUnit.SelectedItem.ToString();

                PdfGridRow row5 = grid2.Rows.Add();
                row5.Cells[0].Value = "Reset Value";
                row5.Cells[0].Style.BackgroundBrush = brush;
                row5.Cells[1].Value = edtResetValue.Text + " " + spResetValueUnit.SelectedItem.ToString();


                PdfGridRow row6 = grid2.Rows.Add();
                row6.Cells[0].Value = "Reset Time";
                row6.Cells[0].Style.BackgroundBrush = brush;
                row6.Cells[1].Value = edtResetTime.Text + " " + spResetTimeUnit.SelectedItem.ToString();

                PdfGridRow row7 = grid2.Rows.Add();
                row7.Cells[0].Value = "To";
                row7.Cells[0].Style.BackgroundBrush = brush;
                row7.Cells[1].Value = edtTo.Text + " " + spToUnit.SelectedItem.ToString();

                PdfGridRow row8 = grid2.Rows.Add();
                row8.Cells[0].Value = "Steps";
                row8.Cells[0].Style.BackgroundBrush = brush;
                // Step count as last written by CB_Calc_MinVoltage_NumberOfSteps.
                row8.Cells[1].Value = edtStep.Text;


                PdfGridRow row9 = grid2.Rows.Add();
                row9.Cells[0].Value = "Max Duration";
                row9.Cells[0].Style.BackgroundBrush = brush;
                // The unit comes from the label EditText, which already holds prefix and unit
                // letter.
                row9.Cells[1].Value = edtMaxDuration.Text + " " + (edtMaxDurationUnit.Text);

                gridResult = grid2.Draw(gridResult.Page, new PointF(gridResult.Bounds.X, gridResult.Bounds.Bottom + 20));


                //Draw Result
                element.Text = ReportHeader(LevelIncludeNumber.H3) + " Assessment:";
                element.Font = subheadingFont;

                // Positioned from result, the Test Setting heading, not from gridResult: 440
                // points below its bottom on its page, a fixed gap that does not depend on the
                // height of the grids drawn in between.
                result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 440));

                //draw table Grid

                grid = new PdfGrid();

                grid.Style.Font = font;

                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                // Result rows read the result fields and their unit labels as shown on screen.
                PdfGridRow rowResult = grid.Rows.Add();
                rowResult.Cells[0].Value = "Min Voltage Act.";
                rowResult.Cells[0].Style.BackgroundBrush = brush;
                rowResult.Cells[1].Value = edtMinVoltageActResult.Text + " " + edtMinVoltageActResultUnit.Text;

                PdfGridRow rowResult5 = grid.Rows.Add();
                rowResult5.Cells[0].Value = "Coil Current";
                rowResult5.Cells[0].Style.BackgroundBrush = brush;
                rowResult5.Cells[1].Value = edtCoilCurrentResult.Text + " " + edtCoilCurrentResultUnit.Text;

                // Each optional check adds its status row only when its checkbox is ticked, so the
                // grid has two to five rows.
                if (this.chCheckDcGround.Checked)
                {
                    PdfGridRow rowResult1 = grid.Rows.Add();
                    rowResult1.Cells[0].Value = "Check DC Ground";
                    rowResult1.Cells[0].Style.BackgroundBrush = brush;
                    rowResult1.Cells[1].Value = txtDcGroundStatus.Text;
                }

                if (this.chCheckCorresponding.Checked)
                {
                    PdfGridRow rowResult2 = grid.Rows.Add();
                    rowResult2.Cells[0].Value = "Check Corresponding";
                    rowResult2.Cells[0].Style.BackgroundBrush = brush;
                    rowResult2.Cells[1].Value = txtCorrespondingStatus.Text;
                }

                if (this.chCheckShortCircuit.Checked)
                {
                    PdfGridRow rowResult3 = grid.Rows.Add();
                    rowResult3.Cells[0].Value = "Check Short Circuit";
                    rowResult3.Cells[0].Style.BackgroundBrush = brush;
                    rowResult3.Cells[1].Value = txtShortCircuitStatus.Text;
                }


                // Drawn 50 points below the settings grid.
                gridResult = grid.Draw(gridResult.Page, new PointF(gridResult.Bounds.X, gridResult.Bounds.Bottom + 50));

                element.Text = ReportHeader(LevelIncludeNumber.H3) + " Wiring:";
                element.Font = subheadingFont;

                // Again placed from result, now the Assessment heading, 700 points below it.
                result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 700));

                //Create second PDF grid.
                grid2 = new PdfGrid();
                //Specify the column count to the grid. 
                grid2.Columns.Add(1);
                grid2.Columns[0].Width = 300;

                PdfGridRow row1 = grid2.Rows.Add();
                // Resource names are lowercase, so the mixed-case Tag set by Change_pic_MinVoltage
                // is lowercased before GetIdentifier looks it up as a drawable in this package;
                // GetIdentifier returns 0 when no resource matches.
                int id2 = MainActivity.Instance.Resources.GetIdentifier(this.imgMinVoltageImage.Tag.ToString().ToLower(), "drawable", MainActivity.Instance.PackageName);
                Bitmap imgBitmap2 = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, id2);
                MemoryStream ms = new MemoryStream();
                imgBitmap2.Compress(Bitmap.CompressFormat.Png, 0, ms);
                PdfBitmap pdfBitmap = new PdfBitmap(new MemoryStream(ms.ToArray()));
                row1.Cells[0].Style.BackgroundImage = pdfBitmap;
                row1.Cells[0].ImagePosition = PdfGridImagePosition.Stretch;
                row1.Height = 170;

                gridResult = grid2.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));

                //Create a new page.
                PdfPage page2 = doc.Pages.Add();
                // The signal graphs go on a page of their own; the document page size is set to A4
                // after that page has been added.
                doc.PageSettings.Size = PdfPageSize.A4;

                element.Text = ReportHeader(LevelIncludeNumber.H3) + " Signal View";
                element.Font = headingFont;
                // Signal View heading at the page origin; it takes a level-three number but the
                // large heading font.
                result = element.Draw(page2, new PointF(0, 0));

                PdfGraphics graphics = page2.Graphics;

                // These counters are fields; they are zeroed on each build so graphs ticked for an
                // earlier tap do not count.
                firstCheck = 0;
                secondCheck = 0;
                thirdCheck = 0;

                moveHeight = 250;

                if (CBTestActivity.signalViewFragment.chGraph.Checked)
                {
                    firstCheck = 1;
                }
                if (CBTestActivity.signalViewFragment.chGraph1.Checked)
                {
                    secondCheck = 1;
                }
                if (CBTestActivity.signalViewFragment.chGraph2.Checked)
                {
                    thirdCheck = 1;
                }
                // sumCheck divides the page height among the graphs, and moveHeight is the
                // vertical step between them: three graphs get quarters 250 points apart, two get
                // thirds 350 apart, one gets a half. With none ticked nothing is drawn and
                // sumCheck keeps its previous value.
                if ((firstCheck + secondCheck + thirdCheck) == 3)
                {
                    sumCheck = 4;
                    moveHeight = 250;
                }
                if ((firstCheck + secondCheck + thirdCheck) == 2)
                {
                    sumCheck = 3;
                    moveHeight = 350;
                }

                if ((firstCheck + secondCheck + thirdCheck) == 1)
                {
                    sumCheck = 2;
                }

                //-------Manual BitmapStream for chGraph = GraphTypes.Voltage------- 
                if (CBTestActivity.signalViewFragment.chGraph.Checked)
                {
                    // The first graph starts 50 points down.
                    moveY = 50;
                    using (MemoryStream ms2 = new MemoryStream())
                    {
                        // The first signal view bitmap is encoded to PNG and drawn at full client
                        // width and a height of client height divided by sumCheck.
                        CBTestActivity.signalViewFragment.GetBitmap().Compress(Bitmap.CompressFormat.Png, 100, ms2);
                        graphics.DrawImage(PdfImage.FromStream(ms2), 0, moveY, page2.GetClientSize().Width, page2.GetClientSize().Height / sumCheck);
                    }
                }

                //-------Manual BitmapStream for chGraph1 = GraphTypes.Current-------
                if (CBTestActivity.signalViewFragment.chGraph1.Checked)
                {
                    // The second graph moves down one moveHeight if the first is drawn. With all
                    // three ticked and a client height of 800, the images are 200 tall at y = 50,
                    // 300 and 550.
                    moveY = 50;
                    if (CBTestActivity.signalViewFragment.chGraph.Checked)
                    {
                        moveY = moveY + moveHeight;
                    }

                    using (MemoryStream ms2 = new MemoryStream())
                    {
                        CBTestActivity.signalViewFragment.GetBitmap1().Compress(Bitmap.CompressFormat.Png, 100, ms2);
                        graphics.DrawImage(PdfImage.FromStream(ms2), 0, moveY, page2.GetClientSize().Width, page2.GetClientSize().Height / sumCheck);
                    }
                }

                //-------Manual BitmapStream for chGraph2 = GraphTypes.steps-------
                if (CBTestActivity.signalViewFragment.chGraph2.Checked)
                {
                    // The third graph moves down one moveHeight for each earlier graph drawn; with
                    // only the first and third ticked, sumCheck is 3 and moveHeight 350, so it
                    // lands at y = 400.
                    moveY = 50;

                    if (CBTestActivity.signalViewFragment.chGraph.Checked)
                    {
                        moveY = moveY + moveHeight;
                    }
                    if (CBTestActivity.signalViewFragment.chGraph1.Checked)
                    {
                        moveY = moveY + moveHeight;

                    }

                    using (MemoryStream ms2 = new MemoryStream())
                    {
                        CBTestActivity.signalViewFragment.GetBitmap2().Compress(Bitmap.CompressFormat.Png, 100, ms2);
                        graphics.DrawImage(PdfImage.FromStream(ms2), 0, moveY, page2.GetClientSize().Width, page2.GetClientSize().Height / sumCheck);
                    }
                }

                // Resets the second and third counters so the next section restarts under the next
                // first-level number, for example 2) Test Result followed by 2-1).
                counterReport2 = counterReport3 = 0;
            });
            // Back on the caller's thread after the await, the button returns and the progress
            // view is removed.
            btnAddToReport.Visibility = ViewStates.Visible;
            spinKitMinVAddToReport.Visibility = ViewStates.Gone;
            // Marks the shared document as ready for export again.
            this.cBTestActivityData.isExportReportPdf = true;
            Alerter.Create(CBTestActivity.Instance).SetTitle("Information").SetText("The report was added to the list").SetBackgroundColorRes(Resource.Color.colorPrimary).Show();
        }

        /// <summary>
        /// Increments the counter of the requested level and returns the prefix of all levels down
        /// to it. Lower counters are not reset by a higher level, so within one build the four H3
        /// headings read 1-1-1) Test Setting, 1-1-2) Assessment, 1-1-3) Wiring and 1-1-4) Signal
        /// View. Any other level returns null.
        /// </summary>
        private string ReportHeader(LevelIncludeNumber level)
        {
            switch (level)
            {
                case LevelIncludeNumber.H1:
                    counterReport1 += 1;
                    return counterReport1.ToString() + ")";
                case LevelIncludeNumber.H2:
                    counterReport2 += 1;
                    return counterReport1.ToString() + "-" + counterReport2.ToString() + ")";
                case LevelIncludeNumber.H3:
                    counterReport3 += 1;
                    return counterReport1.ToString() + "-" + counterReport2.ToString() + "-" + counterReport3.ToString() + ")";
            }
            return null;
        }

        /// <summary>
        /// Runs on every focus change of the 21 fields wired in InitApp. On gaining focus it keeps
        /// the current text in Tag and returns. On losing it, a blank field or a lone minus or dot
        /// is restored from Tag; otherwise the field is normalised according to its pairing, then
        /// the template is saved and the steps recomputed.
        /// </summary>
        private void CBTestPageEntries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            bool focus = e.HasFocus;
            entry = sender as EditText;
            if (focus)
            {
                // Tag holds the last accepted text, used to undo an edit that is blank, too small
                // or out of range.
                entry.Tag = entry.Text;
                return;
            }
            else
            {
                if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
                {
                    entry.Text = entry.Tag.ToString();
                }
                else
                {
                    if (entry == edtFrom)
                    {
                        // From has a floor of 1 V in base units: 500 with a unit starting with m
                        // gives 0.5 and is rejected, the old text returns, the spinner jumps to
                        // position 2 and a warning is shown. The reverted text still goes through
                        // correctNumberAndUnit below.
                        if (changeToNumber(edtFrom.Text, spFromUnit.SelectedItem.ToString()) < 1)
                        {
                            edtFrom.Text = edtFrom.Tag.ToString();
                            spFromUnit.SetSelection(2);
                            Alerter.Create(CBTestActivity.Instance).SetTitle("Warning").SetText("Value is Less than Min (1.00 V)").SetBackgroundColorRes(Resource.Color.colorPrimary).Show();
                        }
                        // Moves the number into the 1 to 1000 range by stepping the spinner
                        // prefix: 1500 at position 1 becomes 1.50 at position 2, and 0.5 at
                        // position 2 becomes 500.00 at position 1.
                        var UnitAndNumber = correctNumberAndUnit(edtFrom.Text, spFromUnit.SelectedItemPosition, "V");
                        edtFrom.Text = UnitAndNumber.Item1;
                        spFromUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtTo)
                    {
                        if (entry.Text.Trim().Length == 0)
                        {
                            entry.Text = entry.Tag.ToString();
                        }
                        var UnitAndNumber = correctNumberAndUnit(edtTo.Text, spToUnit.SelectedItemPosition, "V");
                        edtTo.Text = UnitAndNumber.Item1;
                        spToUnit.SetSelection(UnitAndNumber.Item2);

                    }
                    else if (entry == edtDeltaValue)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtDeltaValue.Text, spDeltaValueUnit.SelectedItemPosition, "s");
                        edtDeltaValue.Text = UnitAndNumber.Item1;
                        spDeltaValueUnit.SetSelection(UnitAndNumber.Item2);

                    }
                    else if (entry == edtDeltaTime)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtDeltaTime.Text, spDeltaTimeUnit.SelectedItemPosition, "s");
                        edtDeltaTime.Text = UnitAndNumber.Item1;
                        spDeltaTimeUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtResetValue)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtResetValue.Text, spResetValueUnit.SelectedItemPosition, "V");
                        edtResetValue.Text = UnitAndNumber.Item1;
                        spResetValueUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtResetTime)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtResetTime.Text, spResetTimeUnit.SelectedItemPosition, "s");
                        edtResetTime.Text = UnitAndNumber.Item1;
                        spResetTimeUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtMaxDuration)
                    {
                        // Label-paired pattern: the typed number is read in base units whatever
                        // prefix the label showed before, the label gets the prefix chosen for it
                        // and the text is rescaled. Typing 0.25 gives label ms and text 250.00;
                        // typing 2000 gives ks and 2.00. The recalculation at the end of this
                        // handler then rewrites this field from the step count.
                        edtMaxDurationUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "s";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtMaxDurationUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtMinCoilCurrent)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtMinCoilCurrent.Text, spMinCoilCurrentUnit.SelectedItemPosition, "A");
                        edtMinCoilCurrent.Text = UnitAndNumber.Item1;
                        spMinCoilCurrentUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtDcGroundNominalVoltage)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtDcGroundNominalVoltage.Text, spDcGroundNominalVoltageUnit.SelectedItemPosition, "V");
                        edtDcGroundNominalVoltage.Text = UnitAndNumber.Item1;
                        spDcGroundNominalVoltageUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtDcGroundTolerance)
                    {
                        // Same label pattern with a % unit; 12 gives label % and text 12.00, since
                        // DetectUnit treats % as factor 1.
                        edtDcGroundToleranceUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "%";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtDcGroundToleranceUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtDcGroundPlusVoltage)
                    {
                        edtDcGroundPlusVoltageUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "V";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtDcGroundPlusVoltageUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtDcGroundPlusVoltageDev)
                    {
                        edtDcGroundPlusVoltageDevUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "%";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtDcGroundPlusVoltageDevUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtDcGroundNegativeVoltage)
                    {
                        edtDcGroundNegativeVoltageUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "V";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtDcGroundNegativeVoltageUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtDcGroundNegativeVoltageDev)
                    {
                        edtDcGroundNegativeVoltageDevUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "%";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtDcGroundNegativeVoltageDevUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtCorrespondingVoltageDrop)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtCorrespondingVoltageDrop.Text, spCorrespondingVoltageDropUnit.SelectedItemPosition, "V");
                        edtCorrespondingVoltageDrop.Text = UnitAndNumber.Item1;
                        spCorrespondingVoltageDropUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtCorrespondingDev)
                    {
                        // The deviation of the voltage drop uses V here, the same unit LoadData
                        // gives this label.
                        edtCorrespondingDevUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "V";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtCorrespondingDevUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtShortCircuitVoltage)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtShortCircuitVoltage.Text, spShortCircuitVoltageUnit.SelectedItemPosition, "V");
                        edtShortCircuitVoltage.Text = UnitAndNumber.Item1;
                        spShortCircuitVoltageUnit.SetSelection(UnitAndNumber.Item2);

                    }
                    else if (entry == edtShortCircuitRref)
                    {
                        // Resistance uses the Ω list, where unitCount is 4, so positions 0 to 2
                        // may still step up.
                        var UnitAndNumber = correctNumberAndUnit(edtShortCircuitRref.Text, spShortCircuitRrefUnit.SelectedItemPosition, "Ω");
                        edtShortCircuitRref.Text = UnitAndNumber.Item1;
                        spShortCircuitRrefUnit.SetSelection(UnitAndNumber.Item2);
                    }
                    else if (entry == edtShortCircuitRact)
                    {
                        edtShortCircuitRactUnit.Text = ConvertNumberToUnit(Convert.ToDouble(entry.Text)) + "Ω";
                        entry.Text = ((Convert.ToDouble(entry.Text)) * DetectUnit(edtShortCircuitRactUnit.Text)).ToString("F2");
                    }
                    else if (entry == edtManualVoltage)
                    {
                        var UnitAndNumber = correctNumberAndUnit(edtManualVoltage.Text, spManualVoltageUnit.SelectedItemPosition, "V");
                        edtManualVoltage.Text = UnitAndNumber.Item1;
                        spManualVoltageUnit.SetSelection(UnitAndNumber.Item2);
                    }
                }
            }
            // Reached only on focus loss. The save has to come first, because the recalculation
            // reads From, To, Delta, Delta T and reset time back out of the template.
            SaveChangesOfCBTest();
            CB_Calc_MinVoltage_NumberOfSteps();
        }

        /// <summary>
        /// Steps = |To − From| / Delta + 1 and max duration = Steps × (Delta T + reset time), both
        /// from template values. From 10 V, To 20 V, Delta 2 V gives 6 steps; with Delta T 0.1 s
        /// and reset time 0.05 s that is 0.9 s, shown as 900.00 with label ms. Steps is not
        /// rounded, so 10 to 15 in 2 V steps gives 3.5; a Delta of 0 gives Infinity, or NaN when
        /// From equals To.
        /// </summary>
        private void CB_Calc_MinVoltage_NumberOfSteps()
        {
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Steps = Math.Abs((SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.EndValue - SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StartValue) / SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DeltaValue) + 1;
            // Shown unformatted, so fractional step counts appear as they are.
            edtStep.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Steps.ToString();
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.MaxDurationTime = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Steps * SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DeltaT) + (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Steps * SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.ResetTime);
            // The prefix is picked for the new duration first, then the text is rescaled with it.
            edtMaxDurationUnit.Text = ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.MaxDurationTime) + "s";
            edtMaxDuration.Text = ((SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.MaxDurationTime) * DetectUnit(edtMaxDurationUnit.Text)).ToString("F2");
        }
        #endregion

        #region SaveSetting
        /// <summary>
        /// Copies every field on the screen into the template in base units. Empty texts are first
        /// restored from Tag. Spinner-paired fields go through changeToNumber; label-paired fields
        /// are divided by DetectUnit of their label, the inverse of how load and the focus handler
        /// scaled them. Enum settings come from spinner ids and radio buttons.
        /// </summary>
        private void SaveChangesOfCBTest()
        {
            // Every save marks the template as a CB test.
            SplashActivity.OwnerController.TestTemplate.TemplateType = TestTemplateTypes.CBTest;

            if (string.IsNullOrEmpty(edtFrom.Text))
            {
                edtFrom.Text = edtFrom.Tag.ToString();
            }
            // For example 250 with a unit starting with m stores 0.25.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StartValue = changeToNumber(edtFrom.Text, spFromUnit.SelectedItem.ToString());

            if (string.IsNullOrEmpty(edtDeltaValue.Text))
            {
                edtDeltaValue.Text = edtDeltaValue.Tag.ToString();
            }
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DeltaValue = changeToNumber(edtDeltaValue.Text, spDeltaValueUnit.SelectedItem.ToString());

            if (string.IsNullOrEmpty(edtDeltaTime.Text))
            {
                edtDeltaTime.Text = edtDeltaTime.Tag.ToString();
            }
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DeltaT = changeToNumber(edtDeltaTime.Text, spDeltaTimeUnit.SelectedItem.ToString());

            if (string.IsNullOrEmpty(edtTo.Text))
            {
                edtTo.Text = edtTo.Tag.ToString();
            }
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.EndValue = changeToNumber(edtTo.Text, spToUnit.SelectedItem.ToString());


            if (string.IsNullOrEmpty(edtResetValue.Text))
            {
                edtResetValue.Text = edtResetValue.Tag.ToString();
            }
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.ResetValue = changeToNumber(edtResetValue.Text, spResetValueUnit.SelectedItem.ToString());

            if (string.IsNullOrEmpty(edtResetTime.Text))
            {
                edtResetTime.Text = edtResetTime.Tag.ToString();
            }
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.ResetTime = changeToNumber(edtResetTime.Text, spResetTimeUnit.SelectedItem.ToString());


            if (string.IsNullOrEmpty(edtStep.Text))
            {
                edtStep.Text = edtStep.Tag.ToString();
            }
            // Steps and max duration are read back as shown, so they hold whatever
            // CB_Calc_MinVoltage_NumberOfSteps last wrote: 900.00 with label ms stores 0.9.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Steps = Convert.ToDouble(edtStep.Text);

            if (string.IsNullOrEmpty(edtMaxDuration.Text))
            {
                edtMaxDuration.Text = edtMaxDuration.Tag.ToString();
            }
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.MaxDurationTime = Convert.ToDouble(edtMaxDuration.Text) / DetectUnit(edtMaxDurationUnit.Text);

            if (string.IsNullOrEmpty(edtMinVoltageActResult.Text))
            {
                edtMinVoltageActResult.Text = edtMinVoltageActResult.Tag.ToString();
            }
            // Result fields are saved too, so values reset by ClearAll reach the template on the
            // next save.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.VoltageAct = Convert.ToDouble(edtMinVoltageActResult.Text) / DetectUnit(edtMinVoltageActResultUnit.Text);

            if (string.IsNullOrEmpty(edtCoilCurrentResult.Text))
            {
                edtCoilCurrentResult.Text = edtCoilCurrentResult.Tag.ToString();
            }
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CoilCurrent = Convert.ToDouble(edtCoilCurrentResult.Text) / DetectUnit(edtCoilCurrentResultUnit.Text);

            // ArrayAdapter item ids equal positions, so these casts depend on the list order
            // matching the enum values.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Status = (CB_MinVoltage_Status)spCoil.SelectedItemId;

            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.BinType = (InprogressBinaryType)spContactType.SelectedItemId;

            // The test set is fixed to coil voltage on every save.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.TestSet = CB_MinVoltage_TestSet.CoilVoltage;


            // Manual voltage is saved in both state types, although it is only editable in manual
            // mode.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType_Vnom = changeToNumber(edtManualVoltage.Text, spManualVoltageUnit.SelectedItem.ToString());
            // If neither radio button is checked the stored state type is left as it was; the same
            // holds for the trigger below.
            if (rbPulseRamping.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType = CB_MinVoltage_StateType.PulseRamp;
            else if (rbManual.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType = CB_MinVoltage_StateType.Normal;


            if (rbContact.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTrigger = CB_MinVoltage_Trigger.Conntact;
            else if (rbCoilCurrent.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTrigger = CB_MinVoltage_Trigger.Current;

            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTriggerLogic = (CB_MinVoltage_Triggerlogic)spContactPole.SelectedItemId;
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.MinCoilCurrent = changeToNumber(edtMinCoilCurrent.Text, spMinCoilCurrentUnit.SelectedItem.ToString());


            // Assessment texts go back as shown, including the placeholder set by ClearAll.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Check = chCheckDcGround.Checked;
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Assessment = txtDcGroundStatus.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vnom = changeToNumber(edtDcGroundNominalVoltage.Text, spDcGroundNominalVoltageUnit.SelectedItem.ToString());
            // Tolerance and deviation fields are divided by their unit scale, like the other
            // labelled fields.
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Tol = Convert.ToDouble(edtDcGroundTolerance.Text) / DetectUnit(edtDcGroundToleranceUnit.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vplus = Convert.ToDouble(edtDcGroundPlusVoltage.Text) / DetectUnit(edtDcGroundPlusVoltageUnit.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VplusDev = Convert.ToDouble(edtDcGroundPlusVoltageDev.Text) / DetectUnit(edtDcGroundPlusVoltageDevUnit.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vnegetive = Convert.ToDouble(edtDcGroundNegativeVoltage.Text) / DetectUnit(edtDcGroundNegativeVoltageUnit.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VnegetiveDev = Convert.ToDouble(edtDcGroundNegativeVoltageDev.Text) / DetectUnit(edtDcGroundNegativeVoltageDevUnit.Text);

            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Check = chCheckCorresponding.Checked;
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Cross_Assessment = txtCorrespondingStatus.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Vdrop = changeToNumber(edtCorrespondingVoltageDrop.Text, spCorrespondingVoltageDropUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_VdropDev = Convert.ToDouble(edtCorrespondingDev.Text) / DetectUnit(edtCorrespondingDevUnit.Text);

            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Check = chCheckShortCircuit.Checked;
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Assessment = txtShortCircuitStatus.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Vtest = changeToNumber(edtShortCircuitVoltage.Text, spShortCircuitVoltageUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Rref = changeToNumber(edtShortCircuitRref.Text, spShortCircuitRrefUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Ract = Convert.ToDouble(edtShortCircuitRact.Text) / DetectUnit(edtShortCircuitRactUnit.Text);

            // Short circuit is tested first: SC alone gives 6, SC with DC ground or corresponding
            // gives 7, DC ground or corresponding without SC gives 5 whichever of the two is
            // ticked, and nothing ticked gives 4.
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Check)
            {
                if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Check || SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Check)
                {
                    SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox = 7; // DcGround or Corresponding selected with short circuit.
                }
                else
                {
                    SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox = 6; // Shortcircuit selected.
                }
            }
            else if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Check || SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Check)
            {
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox = 5; // DcGround or Corresponding Selected.
            }
            else
            {
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SelectIndexCheckbox = 4; //No check selected.
            }
        }

        /// <summary>
        /// Loads the stored template into the views. Setting Checked raises the CheckedChange
        /// handlers, and ChangeHeight in turn calls SaveChangesOfCBTest, so the stored check states
        /// are read first and the checkboxes are set after all other values are loaded.
        /// </summary>
        public void LoadData()
        {
            // Spinner-paired values are split into text and prefix position by
            // convertDataTONumberUnit; a stored From of 0.5 V shows 500 at position 1.
            load(edtFrom, spFromUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StartValue, "V");
            load(edtDeltaTime, spDeltaTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DeltaT, "s");
            load(edtDeltaValue, spDeltaValueUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DeltaValue, "V");
            load(edtTo, spToUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.EndValue, "V");
            load(edtResetValue, spResetValueUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.ResetValue, "V");
            load(edtResetTime, spResetTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.ResetTime, "s");
            // Label-paired values get their prefix from the value itself: a max duration of 0.5 s
            // shows 500 with label ms.
            load(edtMaxDuration, edtMaxDurationUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.MaxDurationTime, "s");
            load(edtMinVoltageActResult, edtMinVoltageActResultUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.VoltageAct, "V");
            load(edtCoilCurrentResult, edtCoilCurrentResultUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CoilCurrent, "A");

            // The step count is shown unformatted, exactly as stored.
            edtStep.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Steps.ToString();

            // Stored enum values select list positions directly.
            spCoil.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Status);

            spContactType.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.BinType);

            spContactPole.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTriggerLogic);

            // Both buttons are cleared, then the stored type is checked; the two helpers then
            // apply the enable states, and if the stored type matched neither, pulsramping_checked
            // checks rbPulseRamping, so pulse ramping is the fallback.
            rbPulseRamping.Checked = false;
            rbManual.Checked = false;
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType == CB_MinVoltage_StateType.PulseRamp)
                rbPulseRamping.Checked = true;
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType == CB_MinVoltage_StateType.Normal)
                rbManual.Checked = true;
            pulsramping_checked();
            manual_checked();

            // Same for the trigger; rbContact is the fallback when the stored trigger matches
            // neither.
            rbContact.Checked = false;
            rbCoilCurrent.Checked = false;
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTrigger == CB_MinVoltage_Trigger.Conntact)
                rbContact.Checked = true;
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTrigger == CB_MinVoltage_Trigger.Current)
                rbCoilCurrent.Checked = true;
            contact_Checked();
            coilCurrent_Checked();

            // Manual voltage and minimum coil current are loaded whichever mode and trigger are
            // active.
            load(edtManualVoltage, spManualVoltageUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType_Vnom, "V");
            load(edtMinCoilCurrent, spMinCoilCurrentUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.MinCoilCurrent, "A");


            load(edtDcGroundNominalVoltage, spDcGroundNominalVoltageUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vnom, "V");
            load(edtDcGroundPlusVoltage, edtDcGroundPlusVoltageUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vplus, "V");
            load(edtDcGroundPlusVoltageDev, edtDcGroundPlusVoltageDevUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VplusDev, "%");
            load(edtDcGroundNegativeVoltage, edtDcGroundNegativeVoltageUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vnegetive, "V");
            load(edtDcGroundNegativeVoltageDev, edtDcGroundNegativeVoltageDevUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VnegetiveDev, "%");

            load(edtShortCircuitVoltage, spShortCircuitVoltageUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Vtest, "V");
            load(edtShortCircuitRref, spShortCircuitRrefUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Rref, "Ω");
            load(edtShortCircuitRact, edtShortCircuitRactUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Ract, "Ω");

            bool scCheck = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Check;
            bool correspondingCheck = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Check;
            bool dcgCheck = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Check;

            // Assessment texts are restored as stored before the checkboxes are set.
            txtDcGroundStatus.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Assessment;
            load(edtDcGroundTolerance, edtDcGroundToleranceUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Tol, "%");

            txtCorrespondingStatus.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Cross_Assessment;
            load(edtCorrespondingVoltageDrop, spCorrespondingVoltageDropUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Vdrop, "V");
            load(edtCorrespondingDev, edtCorrespondingDevUnit, SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_VdropDev, "V");

            txtShortCircuitStatus.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Assessment;

            chCheckShortCircuit.Checked = scCheck;
            chCheckCorresponding.Checked = correspondingCheck;
            chCheckDcGround.Checked = dcgCheck;
            // Card visibility follows the restored checks, then the wiring picture is chosen for
            // the loaded trigger, pole, type and checks.
            ChangeHeight();
            Change_pic_MinVoltage();
        }

        /// <summary>
        /// Label-paired load: ConvertNumberToUnit picks the prefix and DetectUnit turns it back
        /// into a factor. 0.25 with unit s gives label ms and text 250; 0 gives label s and text 0.
        /// The text is not formatted, unlike the F2 used on focus loss.
        /// </summary>
        private void load(EditText entry, EditText label, double value, string unit)
        {
            label.Text = ConvertNumberToUnit(value) + unit;
            entry.Text = (value * DetectUnit(label.Text)).ToString();
        }

        /// <summary>
        /// Spinner-paired load: the number text and prefix position from convertDataTONumberUnit go
        /// to the field and its spinner.
        /// </summary>
        private void load(EditText entry, Spinner label, double value, string unit)
        {
            var numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = numberAndUnit.Item1;
            label.SetSelection(numberAndUnit.Item2);
        }

        public double changeToNumber(string EntryNumber, string Entryunit)
        {
            double factor;
            if (Entryunit.Length > 1)
            {
                Entryunit = Entryunit.Substring(0, 1);
            }
            else
            {
                Entryunit = "";
            }
            switch (Entryunit)
            {
                case "µ":
                    factor = 0.000001;
                    break;
                case "m":
                    factor = 0.001;
                    break;
                case "":
                    factor = 1;
                    break;
                case "k":
                    factor = 1000;
                    break;
                default:
                    factor = 1;
                    break;
            }

            if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == ".")
            {
                EntryNumber = "0";
            }
            return (Convert.ToDouble(EntryNumber)) * factor;
        }

        /// <summary>
        /// Splits a base value into a display number and a unit-list position. The position starts
        /// at the unprefixed unit (2, or 1 for Hz, 0 for an unknown unit); each pass divides by
        /// 1000 and moves up for values of 1000 or more, or multiplies by 1000 and moves down for
        /// values between 0 and 1. 15000 Ω gives 15 at position 3; 0.5 V gives 500 at position 1.
        /// Zero and negative values stay as they are at the starting position.
        /// </summary>
        public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
        {

            int position = 0;
            int unitCount = 0;

            switch (unit)
            {
                case "s":
                    {
                        unitCount = 4;
                        position = 2;
                        break;
                    }
                case "V":
                    {
                        unitCount = 3;
                        position = 2;
                        break;
                    }
                case "Hz":
                    {
                        unitCount = 2;
                        position = 1;
                        break;
                    }
                case "A":
                    {
                        unitCount = 3;
                        position = 2;
                        break;
                    }
                case "Ω":
                    {
                        unitCount = 4;
                        position = 2;
                        break;
                    }
            }

            // The loop runs unitCount + 1 times, so at most that many thousand-steps are applied in
            // total.
            for (int i = 0; i <= unitCount; i++)
            {
                if ((Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    EntryNumber = (Convert.ToDouble(EntryNumber)) / 1000;
                    position += 1;
                }

                if (((Convert.ToDouble(EntryNumber)) < 1) && ((Convert.ToDouble(EntryNumber)) > 0))
                {
                    EntryNumber = (Convert.ToDouble(EntryNumber)) * 1000;
                    position -= 1;
                }
            }
            // The number is returned with default ToString, not rounded.
            return Tuple.Create(EntryNumber.ToString(), position);
        }

        /// <summary>
        /// Normalises a typed number against its spinner position so it ends between 1 and 1000
        /// where the list allows. Stepping down is allowed only above position 0; at position 0 a
        /// value below 1 becomes 0 and the position resets to the unit's base index. So 0 or a
        /// negative entry at positions 0 to 2 ends as 0 at position 2 for V: -5 at 2 becomes
        /// -5000.00 at 1, then -5000000.00 at 0, then 0 at 2. Unchanged text keeps its form; scaled
        /// text has two decimals.
        /// </summary>
        public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {
            int unitCount = 0;

            switch (BaseUnit)
            {
                case "s":
                    {
                        unitCount = 4;
                        break;
                    }
                case "V":
                    {
                        unitCount = 3;
                        break;
                    }
                case "Hz":
                    {
                        unitCount = 2;
                        break;
                    }
                case "A":
                    {
                        unitCount = 3;
                        break;
                    }
                case "Ω":
                    {
                        unitCount = 4;
                        break;
                    }
            }

            for (int i = 0; i <= unitCount; i++)
            {
                if ((Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    // Positions at or beyond unitCount − 1 cannot move up. The entry then reverts to the
                    // shared entry field's Tag, meaning the text from before editing.
                    if (position < (unitCount - 1))
                    {
                        // Scaling rounds to two decimals: 1234 at position 1 becomes 1.23 at
                        // position 2, losing the last digit.
                        EntryNumber = ((Convert.ToDouble(EntryNumber)) / 1000).ToString("F2");
                        position += 1;
                    }
                    else
                    {
                        EntryNumber = entry.Tag.ToString();
                        break;
                    }
                }
                // Checked in the same pass after any step up, so both moves can happen in one
                // pass.
                if ((Convert.ToDouble(EntryNumber)) < 1)
                {
                    if (position > 0)
                    {
                        EntryNumber = ((Convert.ToDouble(EntryNumber)) * 1000).ToString("F2");
                        position -= 1;
                    }
                    else
                    {
                        EntryNumber = "0";
                        switch (BaseUnit)
                        {
                            case "s":
                                {
                                    position = 2;
                                    break;
                                }
                            case "V":
                                {
                                    position = 2;
                                    break;
                                }
                            case "Hz":
                                {
                                    position = 1;
                                    break;
                                }
                            case "A":
                                {
                                    position = 2;
                                    break;
                                }
                            case "Ω":
                                {
                                    position = 2;
                                    break;
                                }

                        }
                        break;
                    }
                }
            }
            return Tuple.Create(EntryNumber, position);
        }

        /// <summary>
        /// Chooses a prefix for a base value: µ above 0.000001 and below 0.001, m from 0.001 up to
        /// 1, k above 1000, none otherwise. Exactly 1000, 0, negatives and values at or under
        /// 0.000001 get no prefix, so 1000 stays 1000 while 1000.5 becomes k.
        /// </summary>
        private string ConvertNumberToUnit(double number)
        {
            if (number > 0.000001 && number < 0.001)
            {
                return "µ";
            }
            else if (number >= 0.001 && number < 1)
            {
                return "m";
            }
            else if (number > 1000)
            {
                return "k";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Factor from base value to displayed value for a label whose first character is the
        /// prefix: ms gives 1000, µV 1000000, kΩ 0.001, and V, s, A, Ω or % give 1. It is the
        /// reciprocal of the factor in changeToNumber. The label needs at least one character,
        /// since Substring throws on an empty one.
        /// </summary>
        private double DetectUnit(string unit)
        {
            string zref = unit.Substring(0, 1);
            switch (zref)
            {
                case "m":
                    return 1000;
                case "µ":
                    return 1000000;
                case "k":
                    return 0.001;
                default:
                    return 1;
            }
        }
        #endregion

        #region PulseRamping and Manual
        /// <summary>
        /// Runs on both check and uncheck. Enable states are applied first, the state type is
        /// stored only when this button is now checked, then the picture is refreshed.
        /// </summary>
        private void PulseRampingRadioButton_Checked(object sender, EventArgs e)
        {
            pulsramping_checked();
            if (rbPulseRamping.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType = CB_MinVoltage_StateType.PulseRamp;

            Change_pic_MinVoltage();
        }

        /// <summary>
        /// With pulse ramping on, manual voltage is locked, the trigger buttons are enabled and the
        /// pulse settings card is shown; pole and type spinners follow rbContact and coil current
        /// fields follow rbCoilCurrent. If both buttons end up unchecked, pulse ramping is checked
        /// again, which raises its handler once more.
        /// </summary>
        private void pulsramping_checked()
        {
            if (rbPulseRamping.Checked)
            {
                // Unchecking rbManual here raises ManualRadioButton_Checked, which finds
                // rbPulseRamping checked and so does not re-check rbManual.
                rbManual.Checked = false;
                edtManualVoltage.Enabled = false;
                spManualVoltageUnit.Enabled = false;
                if (rbContact.Checked)
                {
                    spContactPole.Enabled = true;
                    spContactType.Enabled = true;
                    spMinCoilCurrentUnit.Enabled = false;
                    edtMinCoilCurrent.Enabled = false;
                    spMinCoilCurrentUnit.Enabled = false;
                }
                if (rbCoilCurrent.Checked)
                {
                    spContactPole.Enabled = false;
                    spContactType.Enabled = false;
                    spMinCoilCurrentUnit.Enabled = true;
                    edtMinCoilCurrent.Enabled = true;
                    spMinCoilCurrentUnit.Enabled = true;
                }
                rbContact.Enabled = true;
                rbCoilCurrent.Enabled = true;

                cvCB_minVoltage_pulseRampingSetting.Visibility = ViewStates.Visible;
            }
            if (!rbManual.Checked && !rbPulseRamping.Checked)
            {
                rbPulseRamping.Checked = true;
            }
        }

        private void ManualRadioButton_Checked(object sender, EventArgs e)
        {
            manual_checked();
            if (rbManual.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.StateType = CB_MinVoltage_StateType.Normal;

            Change_pic_MinVoltage();
        }

        /// <summary>
        /// Manual mode enables the manual voltage, disables the trigger buttons, the pole and type
        /// spinners and the coil current fields, and hides the pulse settings card; rbManual is
        /// re-checked if neither button is checked.
        /// </summary>
        private void manual_checked()
        {
            if (rbManual.Checked)
            {
                rbPulseRamping.Checked = false;
                edtManualVoltage.Enabled = true;
                spManualVoltageUnit.Enabled = true;

                rbContact.Enabled = false;
                rbCoilCurrent.Enabled = false;
                spContactPole.Enabled = false;
                spContactType.Enabled = false;
                spMinCoilCurrentUnit.Enabled = false;
                edtMinCoilCurrent.Enabled = false;
                cvCB_minVoltage_pulseRampingSetting.Visibility = ViewStates.Gone;
            }
            if (!rbPulseRamping.Checked && !rbManual.Checked)
            {
                rbManual.Checked = true;
            }
        }
        #endregion

        #region Detection of RadioButton Event
        private void ContactRadioButton_Checked(object sender, EventArgs e)
        {
            contact_Checked();
            if (rbContact.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTrigger = CB_MinVoltage_Trigger.Conntact;

            Change_pic_MinVoltage();
        }

        /// <summary>
        /// Contact trigger: pole and type spinners enabled, coil current fields disabled; rbContact
        /// is re-checked if neither trigger is.
        /// </summary>
        private void contact_Checked()
        {
            if (rbContact.Checked)
            {
                rbCoilCurrent.Checked = false;
                spContactPole.Enabled = true;
                spContactType.Enabled = true;
                edtMinCoilCurrent.Enabled = false;
                spMinCoilCurrentUnit.Enabled = false;
            }
            if (!rbCoilCurrent.Checked && !rbContact.Checked)
            {
                rbContact.Checked = true;
            }
        }

        private void CoilCurrentRadioButton_Checked(object sender, EventArgs e)
        {
            coilCurrent_Checked();
            if (rbCoilCurrent.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CBTrigger = CB_MinVoltage_Trigger.Current;

            Change_pic_MinVoltage();
        }

        /// <summary>
        /// Coil current trigger: the reverse of contact_Checked; rbCoilCurrent is re-checked if
        /// neither trigger is.
        /// </summary>
        private void coilCurrent_Checked()
        {
            if (rbCoilCurrent.Checked)
            {
                rbContact.Checked = false;
                spContactPole.Enabled = false;
                spContactType.Enabled = false;
                edtMinCoilCurrent.Enabled = true;
                spMinCoilCurrentUnit.Enabled = true;
            }
            if (!rbContact.Checked && !rbCoilCurrent.Checked)
            {
                rbCoilCurrent.Checked = true;
            }
        }
        #endregion

        #region Checkbox'es

        /// <summary>
        /// Short circuit and corresponding changes refresh the sections, save and redraw the
        /// picture.
        /// </summary>
        private void ChkShortCircuit_Checked(object sender, EventArgs e)
        {
            ChangeHeight();
            Change_pic_MinVoltage();
        }

        private void ChkCorrespondingVoltage_Checked(object sender, EventArgs e)
        {
            ChangeHeight();
            Change_pic_MinVoltage();
        }

        /// <summary>
        /// DC ground changes refresh the sections and save through ChangeHeight.
        /// </summary>
        private void ChkDcGround_Checked(object sender, EventArgs e)
        {
            ChangeHeight();
        }
        #endregion

        /// <summary>
        /// On Done, clearing focus raises CBTestPageEntries_Focused with focus lost, which
        /// normalises and saves the field; the keyboard is then hidden for that field's window.
        /// </summary>
        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                EditText editText = (EditText)sender;
                editText.ClearFocus();
                InputMethodManager inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(editText.WindowToken, 0);
            }
        }

        /// <summary>
        /// Touch listener given to every spinner; returning false leaves the touch to the spinner,
        /// so its dropdown still opens.
        /// </summary>
        public class MyTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public MinVoltageFragment minVoltageFragment;
            public MyTouchListener(MinVoltageFragment mContext)
            {
                this.minVoltageFragment = mContext;
            }

            public bool OnTouch(View v, MotionEvent e)
            {
                this.minVoltageFragment.spinnerTouched = true;
                return false;
            }
        }

        /// <summary>
        /// Stores the coil choice at once, unlike the pole and type spinners, and redraws the
        /// picture for the four listed names only.
        /// </summary>
        private void spCoil_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string toast = string.Format("Selected car is {0}", spinner.GetItemAtPosition(e.Position));
            SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Status = (CB_MinVoltage_Status)spCoil.SelectedItemId;
            var select = adapterSpCoil.GetItem(e.Position).ToString();
            switch (select)
            {
                case "Close1":
                    Change_pic_MinVoltage();
                    break;
                case "Open1":
                    Change_pic_MinVoltage();
                    break;
                case "Close2":
                    Change_pic_MinVoltage();
                    break;
                case "Open2":
                    Change_pic_MinVoltage();
                    break;
            }
        }

        /// <summary>
        /// Maps 3 pole to position 0 and 1 pole to 1, the ids Change_pic_MinVoltage reads as
        /// three-pole and one-pole; the list has to keep that order for the pictures to match. The
        /// choice reaches the template on the next save.
        /// </summary>
        private void spContactPole_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            Spinner spinner = (Spinner)sender;
            string toast = string.Format("Selected car is {0}", spinner.GetItemAtPosition(e.Position));

            var select = adapterSpContactPole.GetItem(e.Position).ToString();
            switch (select)
            {
                case "3 pole":
                    spContactPole.SetSelection(0);
                    break;
                case "1 pole":
                    spContactPole.SetSelection(1);
                    break;
            }
            Change_pic_MinVoltage();
        }

        /// <summary>
        /// Dry is position 0 and Wet position 1, matching the dry and wet picture branches.
        /// </summary>
        private void spContactType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string toast = string.Format("Selected car is {0}", spinner.GetItemAtPosition(e.Position));

            var select = adapterSpContactType.GetItem(e.Position).ToString();
            switch (select)
            {
                case "Wet":
                    spContactType.SetSelection(1);
                    break;
                case "Dry":
                    spContactType.SetSelection(0);
                    break;
            }
            Change_pic_MinVoltage();
        }

        /// <summary>
        /// Picks the wiring picture and the Tag name the report reloads. Easy mode uses one fixed
        /// picture. Otherwise the contact trigger chooses by type (0 dry, 1 wet), pole (0 three, 1
        /// one) and the DC ground and corresponding checks, 16 pictures; the coil current trigger
        /// chooses by the two checks only, 4 pictures. The short circuit check and manual mode play
        /// no part, and with ids outside 0 and 1 the picture stays as it was.
        /// </summary>
        public void Change_pic_MinVoltage()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode)
            {
                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_timetest_c_3pole_ease);
                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_DRY";
            }
            else
            {
                if (rbContact.Checked)
                {


                    if (spContactType.SelectedItemId == 0)
                    {
                        if (spContactPole.SelectedItemId == 0)
                        {
                            // Both checks are tested before either alone, so the combined picture
                            // wins.
                            if ((chCheckDcGround.Checked) && (chCheckCorresponding.Checked))
                            {

                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_dry_dcg_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_DRY_DCG_Corresponding";
                            }
                            else if (chCheckDcGround.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_dry_dcg);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_DRY_DCG";
                            }
                            else if (chCheckCorresponding.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_dry_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_DRY_Corresponding";
                            }
                            else
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_dry);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_DRY";
                            }

                        }
                        else if (spContactPole.SelectedItemId == 1)
                        {
                            if ((chCheckDcGround.Checked) && (chCheckCorresponding.Checked))
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_dry_dcg_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_DRY_DCG_Corresponding";
                            }
                            else if (chCheckDcGround.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_dry_dcg);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_DRY_DCG";
                            }
                            else if (chCheckCorresponding.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_dry_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_DRY_Corresponding";
                            }
                            else
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_dry);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_DRY";
                            }
                        }
                    }
                    else if (spContactType.SelectedItemId == 1)
                    {
                        if (spContactPole.SelectedItemId == 0)
                        {
                            if ((chCheckDcGround.Checked) && (chCheckCorresponding.Checked))
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_wet_dcg_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_Wet_DCG_Corresponding";
                            }
                            else if (chCheckDcGround.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_wet_dcg);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_Wet_DCG";
                            }
                            else if (chCheckCorresponding.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_wet_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_Wet_Corresponding";
                            }
                            else
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_3pole_wet);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_3pole_Wet";
                            }
                        }
                        else if (spContactPole.SelectedItemId == 1)
                        {
                            if ((chCheckDcGround.Checked) && (chCheckCorresponding.Checked))
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_wet_dcg_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_Wet_DCG_Corresponding";
                            }
                            else if (chCheckDcGround.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_wet_dcg);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_Wet_DCG";
                            }
                            else if (chCheckCorresponding.Checked)
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_wet_corr);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_Wet_Corresponding";
                            }
                            else
                            {
                                imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_1pole_wet);
                                imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_1pole_Wet";
                            }
                        }
                    }
                }
                else if (rbCoilCurrent.Checked)
                {
                    if ((chCheckDcGround.Checked) && (chCheckCorresponding.Checked))
                    {
                        imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_cc_dcg_corr);
                        imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_CoilCurrent_DCG_Corresponding";
                    }
                    else if (chCheckDcGround.Checked)
                    {
                        imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_cc_dcg);
                        imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_CoilCurrent_DCG";
                    }
                    else if (chCheckCorresponding.Checked)
                    {
                        imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_cc_corr);
                        imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_CoilCurrent_Corresponding";
                    }
                    else
                    {
                        imgMinVoltageImage.SetImageResource(Resource.Drawable.cb_minvoltage_cc);
                        imgMinVoltageImage.Tag = "CB_MinVoltage_AMT_CoilCurrent";
                    }
                }
            }
        }

        /// <summary>
        /// Shows the card of each ticked check and removes the others from layout, then saves, so
        /// every checkbox change reaches the template.
        /// </summary>
        private void ChangeHeight()
        {
            if (chCheckDcGround.Checked)
                cvCheckDcGround.Visibility = ViewStates.Visible;
            else
                cvCheckDcGround.Visibility = ViewStates.Gone;

            if (chCheckCorresponding.Checked)
                cvCheckCorresponding.Visibility = ViewStates.Visible;
            else
                cvCheckCorresponding.Visibility = ViewStates.Gone;

            if (chCheckShortCircuit.Checked)
                cvCheckShortCircuit.Visibility = ViewStates.Visible;
            else
                cvCheckShortCircuit.Visibility = ViewStates.Gone;

            SaveChangesOfCBTest();
        }

        #region Calculate Result MinVoltage

        /// <summary>
        /// Copies stored check results into the fields of the checks that are on, scaled by the
        /// unit already shown rather than picking a new prefix. Each field is written only when its
        /// text differs, and values use three decimals (the actual resistance two): DCG_Vplus
        /// 0.0123 under an mV label shows 12.300.
        /// </summary>
        public void setRoomStateCheck()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Check)
            {
                if (txtDcGroundStatus.Text != SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Assessment)
                    txtDcGroundStatus.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Assessment;
                if (edtDcGroundPlusVoltage.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vplus * DetectUnit(edtDcGroundPlusVoltageUnit.Text)).ToString("F3"))
                    edtDcGroundPlusVoltage.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vplus * DetectUnit(edtDcGroundPlusVoltageUnit.Text)).ToString("F3");
                if (edtDcGroundPlusVoltageDev.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VplusDev * DetectUnit(edtDcGroundPlusVoltageDevUnit.Text)).ToString("F3"))
                    edtDcGroundPlusVoltageDev.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VplusDev * DetectUnit(edtDcGroundPlusVoltageDevUnit.Text)).ToString("F3");
                if (edtDcGroundNegativeVoltage.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vnegetive * DetectUnit(edtDcGroundNegativeVoltageUnit.Text)).ToString("F3"))
                    edtDcGroundNegativeVoltage.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_Vnegetive * DetectUnit(edtDcGroundNegativeVoltageUnit.Text)).ToString("F3");
                if (edtDcGroundNegativeVoltageDev.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VnegetiveDev * DetectUnit(edtDcGroundNegativeVoltageDevUnit.Text)).ToString("F3"))
                    edtDcGroundNegativeVoltageDev.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.DCG_VnegetiveDev * DetectUnit(edtDcGroundNegativeVoltageDevUnit.Text)).ToString("F3");
            }
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Check)
            {
                if (txtCorrespondingStatus.Text != SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Cross_Assessment)
                    txtCorrespondingStatus.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Cross_Assessment;
                if (edtCorrespondingVoltageDrop.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Vdrop * DetectUnit(spCorrespondingVoltageDropUnit.SelectedItem.ToString())).ToString("F3"))
                    edtCorrespondingVoltageDrop.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_Vdrop * DetectUnit(spCorrespondingVoltageDropUnit.SelectedItem.ToString())).ToString("F3");
                if (edtCorrespondingDev.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_VdropDev * DetectUnit(edtCorrespondingDevUnit.Text)).ToString("F3"))
                    edtCorrespondingDev.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.Corresponding_VdropDev * DetectUnit(edtCorrespondingDevUnit.Text)).ToString("F3");
            }
            if (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Check)
            {
                if (txtShortCircuitStatus.Text != SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Assessment)
                    txtShortCircuitStatus.Text = SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Assessment;
                if (edtShortCircuitVoltage.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Vtest * DetectUnit(spShortCircuitVoltageUnit.SelectedItem.ToString())).ToString("F3"))
                    edtShortCircuitVoltage.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Vtest * DetectUnit(spShortCircuitVoltageUnit.SelectedItem.ToString())).ToString("F3");
                if (edtShortCircuitRref.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Rref * DetectUnit(spShortCircuitRrefUnit.SelectedItem.ToString())).ToString("F3"))
                    edtShortCircuitRref.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Rref * DetectUnit(spShortCircuitRrefUnit.SelectedItem.ToString())).ToString("F3");
                if (edtShortCircuitRact.Text != (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Ract * DetectUnit(edtShortCircuitRactUnit.Text)).ToString("F2"))
                    edtShortCircuitRact.Text = (SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.SC_Ract * DetectUnit(edtShortCircuitRactUnit.Text)).ToString("F2");
            }
        }

        #endregion


        /// <summary>
        /// Index order used only by the InitApp loop; 0 to 20 cover the 21 editable fields, and any
        /// other index gives null.
        /// </summary>
        private EditText GetEntries(int i)
        {
            switch (i)
            {
                case 0: return edtMinVoltageActResult;
                case 1: return edtCoilCurrentResult;
                case 2: return edtFrom;
                case 3: return edtTo;
                case 4: return edtDeltaValue;
                case 5: return edtDeltaTime;
                case 6: return edtResetTime;
                case 7: return edtResetValue;
                case 8: return edtDcGroundNominalVoltage;
                case 9: return edtDcGroundTolerance;
                case 10: return edtDcGroundPlusVoltage;
                case 11: return edtDcGroundPlusVoltageDev;
                case 12: return edtDcGroundNegativeVoltage;
                case 13: return edtDcGroundNegativeVoltageDev;
                case 14: return edtCorrespondingVoltageDrop;
                case 15: return edtCorrespondingDev;
                case 16: return edtShortCircuitVoltage;
                case 17: return edtShortCircuitRref;
                case 18: return edtShortCircuitRact;
                case 19: return edtManualVoltage;
                case 20: return edtMinCoilCurrent;
                default: return null;
            }
        }

        /// <summary>
        /// For a minimum-voltage run, shows VoltageAct and CoilCurrent with a prefix chosen from
        /// each value and three decimals: 0.85 V shows 850.000 with label mV, 2.5 A shows 2.500
        /// with label A. Fields already showing the same text are left alone.
        /// </summary>
        public void ShowResultAfterEndTestInterface()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.MinVoltageCB)
            {
                // As the time test does: the results of the run are worked out before they are shown.
                if (SplashActivity.OwnerController.TestNear.ResultDataList.Count > 0)
                    SplashActivity.OwnerController.CalculateTestResultOfInstrument();
                if (edtMinVoltageActResultUnit.Text != ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.VoltageAct) + "V")
                {
                    edtMinVoltageActResultUnit.Text = ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.VoltageAct) + "V";
                }
                if (edtMinVoltageActResult.Text != "" + ((SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.VoltageAct) * DetectUnit(edtMinVoltageActResultUnit.Text)).ToString("F3"))
                {
                    edtMinVoltageActResult.Text = "" + ((SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.VoltageAct) * DetectUnit(edtMinVoltageActResultUnit.Text)).ToString("F3");
                }
                if (edtCoilCurrentResultUnit.Text != ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CoilCurrent) + "A")
                {
                    edtCoilCurrentResultUnit.Text = ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CoilCurrent) + "A";
                }
                if (edtCoilCurrentResult.Text != "" + ((SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CoilCurrent) * DetectUnit(edtCoilCurrentResultUnit.Text)).ToString("F3"))
                {
                    edtCoilCurrentResult.Text = "" + ((SplashActivity.OwnerController.TestTemplate.CBtest.MinimumVoltage.CoilCurrent) * DetectUnit(edtCoilCurrentResultUnit.Text)).ToString("F3");
                }

            }
        }

        /// <summary>
        /// Resets result and assessment fields on screen only; the template keeps its values until
        /// the next SaveChangesOfCBTest reads these zeros and placeholders back.
        /// </summary>
        public void ClearAll()
        {
            // result
            edtMinVoltageActResult.Text = "0.00";
            edtMinVoltageActResultUnit.Text = "V";
            edtCoilCurrentResult.Text = "0.00";
            edtCoilCurrentResultUnit.Text = "A";

            // dcground
            txtDcGroundStatus.Text = "...";
            edtDcGroundPlusVoltage.Text = "0.00";
            edtDcGroundPlusVoltageUnit.Text = "V";
            edtDcGroundPlusVoltageDev.Text = "0.00";
            edtDcGroundNegativeVoltage.Text = "0.00";
            edtDcGroundNegativeVoltageUnit.Text = "V";
            edtDcGroundNegativeVoltageDev.Text = "0.00";

            //corresponding
            txtCorrespondingStatus.Text = "...";
            edtCorrespondingDev.Text = "0.00";

            // shortcircuit
            txtShortCircuitStatus.Text = "...";
            edtShortCircuitRact.Text = "0.00";
        }

        /// <summary>
        /// Re-enables the listed inputs for a minimum-voltage test; manual_checked then disables
        /// the trigger controls again when manual mode is checked, so the mode's own enable rules
        /// win.
        /// </summary>
        public void EnableAll()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.MinVoltageCB)
            {
                if (!edtShortCircuitVoltage.Enabled)
                    edtShortCircuitVoltage.Enabled = true;
                if (!edtFrom.Enabled)
                    edtFrom.Enabled = true;
                if (!edtTo.Enabled)
                    edtTo.Enabled = true;
                if (!edtDeltaValue.Enabled)
                    edtDeltaValue.Enabled = true;
                if (!edtDeltaTime.Enabled)
                    edtDeltaTime.Enabled = true;
                if (!spResetValueUnit.Enabled)
                    spResetValueUnit.Enabled = true;
                if (!edtResetTime.Enabled)
                    edtResetTime.Enabled = true;
                if (!rbPulseRamping.Enabled)
                    rbPulseRamping.Enabled = true;
                if (!rbManual.Enabled)
                    rbManual.Enabled = true;
                if (!chCheckDcGround.Enabled)
                    chCheckDcGround.Enabled = true;
                if (!chCheckCorresponding.Enabled)
                    chCheckCorresponding.Enabled = true;
                if (!chCheckShortCircuit.Enabled)
                    chCheckShortCircuit.Enabled = true;
                if (!rbContact.Enabled)
                    rbContact.Enabled = true;
                if (!rbCoilCurrent.Enabled)
                    rbCoilCurrent.Enabled = true;
                if (!spContactPole.Enabled)
                    spContactPole.Enabled = true;
                if (!spContactType.Enabled)
                    spContactType.Enabled = true;
                if (!edtMinCoilCurrent.Enabled)
                    edtMinCoilCurrent.Enabled = true;
                manual_checked();
            }
        }

        /// <summary>
        /// Counterpart of EnableAll for the same controls, acting only for a minimum-voltage test.
        /// </summary>
        public void DisableAll()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.MinVoltageCB)
            {
                if (edtShortCircuitVoltage.Enabled)
                    edtShortCircuitVoltage.Enabled = false;
                if (edtFrom.Enabled)
                    edtFrom.Enabled = false;
                if (edtTo.Enabled)
                    edtTo.Enabled = false;
                if (edtDeltaValue.Enabled)
                    edtDeltaValue.Enabled = false;
                if (edtDeltaTime.Enabled)
                    edtDeltaTime.Enabled = false;
                if (spResetValueUnit.Enabled)
                    spResetValueUnit.Enabled = false;
                if (edtResetTime.Enabled)
                    edtResetTime.Enabled = false;
                if (rbPulseRamping.Enabled)
                    rbPulseRamping.Enabled = false;
                if (rbManual.Enabled)
                    rbManual.Enabled = false;
                if (chCheckDcGround.Enabled)
                    chCheckDcGround.Enabled = false;
                if (chCheckCorresponding.Enabled)
                    chCheckCorresponding.Enabled = false;
                if (chCheckShortCircuit.Enabled)
                    chCheckShortCircuit.Enabled = false;
                if (rbContact.Enabled)
                    rbContact.Enabled = false;
                if (rbCoilCurrent.Enabled)
                    rbCoilCurrent.Enabled = false;
                if (spContactPole.Enabled)
                    spContactPole.Enabled = false;
                if (spContactType.Enabled)
                    spContactType.Enabled = false;
                if (edtMinCoilCurrent.Enabled)
                    edtMinCoilCurrent.Enabled = false;
            }
        }
        /// <summary>
        /// Treats the keyboard as shown when the root view is taller than the visible frame by at
        /// least EstimatedKeyboardDP in pixels: a 1920 px root with a 1100 px frame differs by 820,
        /// above 296 at density 2.0. When it goes from shown to hidden, focus on the root view is
        /// cleared once and the flag reset.
        /// </summary>
        public void OnGlobalLayout()
        {
            int estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
            view.GetWindowVisibleDisplayFrame(rect);
            int heightDiff = view.RootView.Height - (rect.Bottom - rect.Top);
            bool isKeyboardShown = heightDiff >= estimatedKeyboardHeight;
            if (isKeyboardShown)
            {
                hideShowSoftKeyboardFlag = true;
            }
            else
            {
                if (hideShowSoftKeyboardFlag)
                {
                    view.ClearFocus();
                    hideShowSoftKeyboardFlag = false;
                }
            }
        }

        /// <summary>
        /// True while the last layout pass saw the keyboard open.
        /// </summary>
        bool hideShowSoftKeyboardFlag;
        /// <summary>
        /// Report graph layout state, reset at each build: sumCheck divides the page height,
        /// moveHeight spaces the graphs and moveY holds the current top.
        /// </summary>
        private int sumCheck = 1;
        private float moveHeight = 250;
        private float moveY = 50;

        /// <summary>
        /// 1 when the matching signal view graph is ticked, else 0.
        /// </summary>
        private int firstCheck, secondCheck, thirdCheck;

    }
}
