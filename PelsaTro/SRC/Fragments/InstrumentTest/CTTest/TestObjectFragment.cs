/*
 * Backs the current-transformer test-object form. It binds the form's text fields and unit
 * spinners, fills them from the CT test template held by SplashActivity.OwnerController, and
 * writes the whole form back to that template each time an entry is committed. A committed number
 * first has its blank input restored, then its unit prefix normalised by correctNumberAndUnit, and
 * then SaveData turns the text and the selected unit label into a base-unit double with
 * changeToNumber; loading runs the reverse through convertDataTONumberUnit. The class spinner
 * decides which parameter rows are shown, and the winding fields drive a computed correction
 * factor. One button appends a PDF page summarising the form to a document shared through the
 * activity data object, and another swaps that document for an empty one.
 */
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using Com.Zenvafen.Alerter;
using System;
using PelsaTro.SRC.Activities.InstrumentTest.CTTest;
using Android.Views.InputMethods;
using Android.Support.V4.App;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Activities;
using LorroVan.Master;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using Java.Lang;
using PointF = Syncfusion.Drawing.PointF;


namespace PelsaTro.SRC.Fragments.InstrumentTest.CTTest
{
    /// <summary>
    /// Lifecycle order: NewInstance hands over the shared activity data, then OnCreateView finds
    /// the views, calls ConstructorInit, then InitApp (which ends in LoadData), and then registers
    /// this instance for OnGlobalLayout. Most state lives on the template reached through
    /// SplashActivity.OwnerController, not in this object, so several fragments or activities can
    /// see the same values.
    /// </summary>
    public class TestObjectFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Refers to cTTestActivityData.docTestObject as it stood at the last addToReport. Deleting
        /// the report replaces the document on the activity data but leaves this field pointing at
        /// the old one until the next add.
        /// </summary>
        public Syncfusion.Pdf.PdfDocument doc;
        public string reportFileName;

        /// <summary>
        /// Numbering state for ReportHeader. counterReport1 rises by one for each Test Object
        /// section appended, and all three go back to 0 when the report is deleted, so the next
        /// section is numbered "1)" again.
        /// </summary>
        private int counterReport1 = 0;
        private int counterReport2 = 0;
        private int counterReport3 = 0;

        /// <summary>
        /// Every unit spinner sits in a LinearLayout whose child 0 is the EditText it qualifies, a
        /// layout rule that Spinner_ItemSelected depends on. The selected position of a unit
        /// spinner is the prefix index that correctNumberAndUnit and convertDataTONumberUnit
        /// compute.
        /// </summary>
        private Spinner spCoreType, spClass, spAppliedStandard, spPrimaryCurrentUnit, spSecondaryCurrentUnit, spFrequencyUnit, spBurdenUnit,
            spRbUnit, spMaxRctUnit, spActualBurdenUnit, spTsUnit, spTpUnit, spDuty, spT1Unit, spT2Unit, spTfrUnit, spKneePointUnit,
            spExcitingCurrentUnit, spWindingMaterial;
        /// <summary>
        /// The last name, entry, is not bound to a view: Entries_Focused sets it to the field that
        /// most recently gained or lost focus, and correctNumberAndUnit reads its Tag to put back
        /// the previous text when a value cannot be rescaled.
        /// </summary>
        private EditText edtCompany, edtCountry, edtStation, edtFeeder, edtPhase, edtIec, edtManufacturer, edtType, edtCtSerialNumber, edtCoreNumber,
            edtTap, edtAdditionalData, edtClassMultiplier, edtPrimaryCurrent, edtSecondaryCurrent, edtFrequency, edtBurden,
            edtRb, edtMaxRct, edtFs, edtAlf, edtKssc, edtKtd, edtCosPhi, edtActualBurden, edtTs, edtTp, edtT1, edtT2, edtTfr,
            edtKneePoint, edtExcitingCurrent, edtAmbientTemperature, edtWindingTemp, edtReferenceTemp, edtCorrectionFactor,
            edtDateTime, edtTestedBy, edtApprovedBy, entry;
        /// <summary>
        /// Parameter rows that ChangeParameter shows or hides according to the selected accuracy
        /// class.
        /// </summary>
        private LinearLayout lnBurden, lnRb, lnFs, lnAlf, lnKssc, lnKtd, lnActualBurden, lnTs, lnTp, lnDuty, lnT1, lnT2, lnTfr,
            lnKneePoint, lnExcitingCurrent, lnAmbientTemperature;
        private TextView tvFs, tvActualBurden;
        private CardView crdMeasureClass;
        private CheckBox chEasyMode;
        private Button btnAddToReport, btnDeleteReport;
        /// <summary>
        /// Set only by the date picker callback in InitApp, together with the date text shown in
        /// edtDateTime.
        /// </summary>
        private DateTime testDateTime;
        /// <summary>
        /// Holds the most recently opened delete confirmation. Both dialog buttons dismiss whatever
        /// this field points at when they are clicked.
        /// </summary>
        private Android.App.Dialog popupDeleteReportDialog;
        Button btnDeleteReportCancel, btnDeleteReportOk;

        /// <summary>
        /// Taken from the controller in ConstructorInit and passed into the Content created there.
        /// </summary>
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// Recreated on each ConstructorInit run; the earlier instance is disposed first, so
        /// repeated view creation keeps only one alive.
        /// </summary>
        public Content CBTimingCorentDiffTime { get; set; }

        /// <summary>
        /// Read live from the controller on every access and never cached here.
        /// </summary>
        public TestInfo TestInfo
        {
            get
            {
                return SplashActivity.OwnerController.FinalTestInfo;
            }
        }
        /// <summary>
        /// Read live from the controller; OriginalComtrade uses it to pick a frame.
        /// </summary>
        private int CurrentFrameIndex
        {
            get
            {
                return SplashActivity.OwnerController.CurrentFrameIndex;
            }
        }


        /// <summary>
        /// Looks up the frame at CurrentFrameIndex in the controller's FrameList on each access, so
        /// an index outside the list raises an exception from the list indexer.
        /// </summary>
        public Comtrade OriginalComtrade
        {
            get
            {
                return SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade;
            }
        }

        private View view;
        /// <summary>
        /// Keyboard-detection settings in dp. EstimatedKeyboardDP comes to 148 on API level 21 and
        /// above and to 100 below it; OnGlobalLayout turns it into pixels.
        /// </summary>
        public int defaultKeyboardHeightDP = 100;
        public int EstimatedKeyboardDP = 100 + ((int)Android.OS.Build.VERSION.SdkInt >= 21 ? 48 : 0);
        /// <summary>
        /// Reused by OnGlobalLayout on every layout pass to receive the visible window frame.
        /// </summary>
        public Rect rect = new Rect();
        /// <summary>
        /// True while the soft keyboard is judged open; OnGlobalLayout clears focus once when this
        /// switches from true to false.
        /// </summary>
        private bool hideShowSoftKeyboardFlag = false;
        /// <summary>
        /// Unit adapters are shared between spinners, for example the current list feeds the
        /// primary, secondary and exciting-current spinners; each spinner still keeps its own
        /// selection. adapterClassArray is replaced whenever the core type changes.
        /// </summary>
        private ArrayAdapter adapterCurrentArray, adapterTimeArray, adapterVoltageArray, adapterFrequencyArray,
            adapterResistanceArray, adapterBurdenArray, adapterCoreTypeArray, adapterClassArray, adapterAppliedStandardArray,
            adapterDutyArray, adapterWindingMaterialArray;

        /// <summary>
        /// Set only through NewInstance. It carries docTestObject, the PDF being built, and
        /// isExportReportPdf, the flag that addToReport lowers while drawing and raises when a page
        /// is complete.
        /// </summary>
        private CTTestActivityData cTTestActivityData;


        /// <summary>
        /// The activity data object is stored straight on the new instance; the Bundle given as
        /// Arguments is left empty.
        /// </summary>
        public static TestObjectFragment NewInstance(CTTestActivityData cTTestActivityData)
        {
            TestObjectFragment fragment = new TestObjectFragment()
            {
                cTTestActivityData = cTTestActivityData,
                Arguments = new Bundle()
            };
            return fragment;

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Views are looked up before ConstructorInit because that method assigns adapters to the
        /// spinners. InitApp must come after it, since its final LoadData sets spinner selections
        /// that need those adapters.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // Inflated without attaching to container; the returned view is attached by the
            // fragment manager.
            view = inflater.Inflate(Resource.Layout.fragment_ct_fgr_test_object, container, false);

            edtCompany = view.FindViewById<EditText>(Resource.Id.edt_testobject_company);
            edtCountry = view.FindViewById<EditText>(Resource.Id.edt_testobject_country);
            edtStation = view.FindViewById<EditText>(Resource.Id.edt_testobject_station);
            edtFeeder = view.FindViewById<EditText>(Resource.Id.edt_testobject_feeder);
            edtPhase = view.FindViewById<EditText>(Resource.Id.edt_testobject_phase);
            edtIec = view.FindViewById<EditText>(Resource.Id.edt_testobject_iec);
            edtManufacturer = view.FindViewById<EditText>(Resource.Id.edt_testobject_manufacturer);
            edtType = view.FindViewById<EditText>(Resource.Id.edt_testobject_type);
            edtCtSerialNumber = view.FindViewById<EditText>(Resource.Id.edt_testobject_Ct_serialnumber);
            edtCoreNumber = view.FindViewById<EditText>(Resource.Id.edt_testobject_corenumber);
            edtTap = view.FindViewById<EditText>(Resource.Id.edt_testobject_tap);
            edtAdditionalData = view.FindViewById<EditText>(Resource.Id.edt_report_additional_data);
            edtClassMultiplier = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_class_mutiplier);
            edtPrimaryCurrent = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_primary_current);
            edtSecondaryCurrent = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_secondary_current);
            edtFrequency = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_frequency);
            edtBurden = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_burden);
            edtRb = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_rb);
            edtMaxRct = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_max_rct);
            edtFs = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_fs);
            edtAlf = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_alf);
            edtKssc = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_kssc);
            edtKtd = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_ktd);
            edtCosPhi = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_cos_Phi);
            edtActualBurden = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_actual_burden);
            edtTs = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_Ts);
            edtTp = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_Tp);
            edtT1 = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_time_t1);
            edtT2 = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_time_t2);
            edtTfr = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_time_tfr);
            edtKneePoint = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_knee_point_e_m_f);
            edtExcitingCurrent = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_exciting_current);
            edtAmbientTemperature = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_ambient_temperature);
            edtWindingTemp = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_winding_temperature);
            edtReferenceTemp = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_reference_temperature);
            edtCorrectionFactor = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_correction_factor);
            edtDateTime = view.FindViewById<EditText>(Resource.Id.edt_test_obiect_date);
            edtTestedBy = view.FindViewById<EditText>(Resource.Id.edt_report_testedby);
            edtApprovedBy = view.FindViewById<EditText>(Resource.Id.edt_report_approvedby);

            spCoreType = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_core_type);
            spClass = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_class);
            spAppliedStandard = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_applied_standard);
            spPrimaryCurrentUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_primary_current);
            spSecondaryCurrentUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_secondary_current);
            spFrequencyUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_frequency);
            spBurdenUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_burden);
            spRbUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_rb);
            spMaxRctUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_max_rct);
            spActualBurdenUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_actual_burden);
            spTsUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_Ts);
            spTpUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_Tp);
            spDuty = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_duty);
            spT1Unit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_time_t1);
            spT2Unit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_time_t2);
            spTfrUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_time_tfr);
            spKneePointUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_knee_point_e_m_f);
            spExcitingCurrentUnit = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_exciting_current);
            spWindingMaterial = view.FindViewById<Spinner>(Resource.Id.sp_ct_test_obiect_winding_material);

            lnBurden = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_burden);
            lnRb = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_rb);
            lnFs = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_Fs);
            lnAlf = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_alf);
            lnKssc = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_kssc);
            lnKtd = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_ktd);
            lnActualBurden = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_actual_burden);
            lnTs = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_Ts);
            lnTp = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_Tp);
            lnDuty = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_duty);
            lnT1 = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_time_t1);
            lnT2 = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_time_t2);
            lnTfr = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_time_tfr);
            lnKneePoint = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_knee_point_e_m_f);
            lnExcitingCurrent = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_exciting_current);
            lnAmbientTemperature = view.FindViewById<LinearLayout>(Resource.Id.ln_ct_test_obiect_ambient_temperature);

            tvFs = view.FindViewById<TextView>(Resource.Id.tv_test_obiect_fs);
            tvActualBurden = view.FindViewById<TextView>(Resource.Id.tv_test_obiect_actual_burden);

            crdMeasureClass = view.FindViewById<CardView>(Resource.Id.crd_measurement_class_settings);

            btnAddToReport = view.FindViewById<Button>(Resource.Id.btn_ct_test_obiect_add_to_report);
            btnDeleteReport = view.FindViewById<Button>(Resource.Id.btn_ct_test_obiect_delete_report);
            chEasyMode = view.FindViewById<CheckBox>(Resource.Id.ch_EasyMode);


            // ConstructorInit builds the adapters and InitApp wires handlers and then loads data,
            // so selections set during the load reach handlers that are already attached.
            ConstructorInit();
            InitApp();


            // From here on OnGlobalLayout runs after every layout pass of the view tree, which is
            // how keyboard closing is noticed.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            return view;
        }



        /// <summary>
        /// Prepares controller-side state and binds a list adapter to every spinner. The adapters
        /// read their string arrays through MainActivity.Instance, so that activity must exist at
        /// this point.
        /// </summary>
        private void ConstructorInit()
        {


            GlobalSetting = SplashActivity.OwnerController.GlobalSetting;

            // Disposes the Content from an earlier call before replacing it.
            if (CBTimingCorentDiffTime != null)
            {
                CBTimingCorentDiffTime.Dispose();
            }
            CBTimingCorentDiffTime = new Content(GlobalSetting, FormatTypes.Time, null, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);


            // Marks the controller as running a CT test whenever this view is created.
            SplashActivity.OwnerController.TestType = SequencerTestTypes.CT;




            #region ArrayAdapter
            // The time, voltage and current adapters use the simple item layout for both the
            // closed spinner and its drop-down; the remaining adapters use the drop-down item
            // layout for both.
            adapterTimeArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.time_unit, Android.Resource.Layout.SimpleSpinnerItem);
            adapterTimeArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerItem);

            adapterVoltageArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.voltage_unit, Android.Resource.Layout.SimpleSpinnerItem);
            adapterVoltageArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerItem);

            adapterCurrentArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.current_unit, Android.Resource.Layout.SimpleSpinnerItem);
            adapterCurrentArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerItem);

            adapterFrequencyArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.frequency_unit, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterFrequencyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterResistanceArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.resistance_unit, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterResistanceArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterBurdenArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.burden_unit, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterBurdenArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCoreTypeArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.core_type_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterCoreTypeArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterClassArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.bushing_class_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterClassArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterAppliedStandardArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.applied_standard_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterAppliedStandardArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterDutyArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.duty_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterDutyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterWindingMaterialArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.winding_material_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterWindingMaterialArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // The enum casts in the selection handlers and SaveData use SelectedItemId, which for
            // an ArrayAdapter equals the position. Each enum's numeric values must therefore
            // follow the order of its string array, and LoadData depends on the same order when it
            // selects by (int) cast.
            spCoreType.Adapter = adapterCoreTypeArray;
            spClass.Adapter = adapterClassArray;
            spAppliedStandard.Adapter = adapterAppliedStandardArray;
            spPrimaryCurrentUnit.Adapter = adapterCurrentArray;
            spSecondaryCurrentUnit.Adapter = adapterCurrentArray;
            spFrequencyUnit.Adapter = adapterFrequencyArray;
            spBurdenUnit.Adapter = adapterBurdenArray;
            spRbUnit.Adapter = adapterResistanceArray;
            spMaxRctUnit.Adapter = adapterResistanceArray;
            spActualBurdenUnit.Adapter = adapterBurdenArray;
            spTsUnit.Adapter = adapterTimeArray;
            spTpUnit.Adapter = adapterTimeArray;
            spDuty.Adapter = adapterDutyArray;
            spT1Unit.Adapter = adapterTimeArray;
            spT2Unit.Adapter = adapterTimeArray;
            spTfrUnit.Adapter = adapterTimeArray;
            spKneePointUnit.Adapter = adapterVoltageArray;
            spExcitingCurrentUnit.Adapter = adapterCurrentArray;
            spWindingMaterial.Adapter = adapterWindingMaterialArray;

            #endregion
        }

        /// <summary>
        /// Wires focus and IME handlers for the 21 numeric entries listed in GetEntries, so the
        /// loop bound must match that switch; the free-text fields get the focus handler too. edtTp,
        /// edtT1 and edtT2 get none here.
        /// </summary>
        private void InitApp()
        {
            for (int i = 0; i < 21; i++)
            {
                GetEntries(i).FocusChange += Entries_Focused;
                GetEntries(i).EditorAction += EditText_EditorAction;
            }
            // Free-text fields get only the focus handler, so pressing Done in them does not clear
            // focus here; their text is committed when focus leaves or the keyboard closes.
            foreach (EditText textField in new[] { edtCompany, edtCountry, edtStation, edtFeeder, edtPhase, edtIec, edtManufacturer, edtType, edtCtSerialNumber, edtCoreNumber, edtTap, edtAdditionalData, edtTestedBy, edtApprovedBy })
                textField.FocusChange += Entries_Focused;
            chEasyMode.CheckedChange += ChEasyMode_CheckedChange;

            // Each press appends another page to the shared PDF; see addToReport.
            btnAddToReport.Click += (sender, args) =>
            {
                addToReport(sender);
            };

            // Each press builds a fresh dialog and attaches new button handlers to it, and
            // popupDeleteReportDialog is repointed to that dialog.
            btnDeleteReport.Click += (sender, args) =>
            {
                popupDeleteReportDialog = new Android.App.Dialog(CTTestActivity.Instance);
                popupDeleteReportDialog.SetContentView(Resource.Layout.popup_deletereport);
                popupDeleteReportDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupDeleteReportDialog.Show();
                // The window size and transparent background are applied after Show, when the
                // dialog window already exists.
                popupDeleteReportDialog.Window.SetLayout(-1, Android.Views.ViewGroup.LayoutParams.WrapContent);
                popupDeleteReportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                // The buttons exist only after SetContentView, so they are looked up on the dialog
                // and not on the fragment view.
                btnDeleteReportCancel = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnDeleteReportCancel);
                btnDeleteReportOk = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnDeleteReportOk);
                btnDeleteReportCancel.Click += BtnDeleteReportCancel_Click;
                btnDeleteReportOk.Click += BtnDeleteReportOk_Click;
            };

            // Opens a date picker on each tap. The callback writes the short date string into the
            // field and keeps the full DateTime in testDateTime.
            edtDateTime.Click += (sender, args) =>
            {
                DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    edtDateTime.Text = time.ToShortDateString();
                    testDateTime = time;
                });
                frag.Show(FragmentManager, DatePickerFragment.TAG);
            };

            // Core type, class, standard, duty and winding material each have their own handler;
            // every other spinner is a unit prefix and shares Spinner_ItemSelected, which
            // re-normalises and saves its paired entry.
            spCoreType.ItemSelected += CoreType_ItemSelected;
            spClass.ItemSelected += Class_ItemSelected;
            spAppliedStandard.ItemSelected += AppliedStandard_ItemSelected;
            spPrimaryCurrentUnit.ItemSelected += Spinner_ItemSelected;
            spSecondaryCurrentUnit.ItemSelected += Spinner_ItemSelected;
            spFrequencyUnit.ItemSelected += Spinner_ItemSelected;
            spBurdenUnit.ItemSelected += Spinner_ItemSelected;
            spRbUnit.ItemSelected += Spinner_ItemSelected;
            spMaxRctUnit.ItemSelected += Spinner_ItemSelected;
            spActualBurdenUnit.ItemSelected += Spinner_ItemSelected;
            spTsUnit.ItemSelected += Spinner_ItemSelected;
            spTpUnit.ItemSelected += Spinner_ItemSelected;
            spDuty.ItemSelected += Duty_ItemSelected;
            spT1Unit.ItemSelected += Spinner_ItemSelected;
            spT2Unit.ItemSelected += Spinner_ItemSelected;
            spTfrUnit.ItemSelected += Spinner_ItemSelected;
            spKneePointUnit.ItemSelected += Spinner_ItemSelected;
            spExcitingCurrentUnit.ItemSelected += Spinner_ItemSelected;
            spWindingMaterial.ItemSelected += WindingMaterial_ItemSelected;
            // Loading runs last so that the selections it sets can reach the handlers just
            // attached.
            LoadData();

        }

        /// <summary>
        /// Confirms deletion: it closes the dialog, replaces the shared document with an empty
        /// PdfDocument, and resets all three heading counters, so the next added section is
        /// numbered "1)" on a fresh document.
        /// </summary>
        private void BtnDeleteReportOk_Click(object sender, EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();
            cTTestActivityData.docTestObject = new Syncfusion.Pdf.PdfDocument();
            counterReport1 = counterReport2 = counterReport3 = 0;
            Alerter.Create(CTTestActivity.Instance)
            .SetTitle("Information")
            .SetText("The report was Deleted from the list")
            .SetBackgroundColorRes(Resource.Color.CBlue)
            .Show();
        }

        /// <summary>
        /// Closes the dialog and leaves the document and counters as they are.
        /// </summary>
        private void BtnDeleteReportCancel_Click(object sender, EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();

        }

        /// <summary>
        /// Core type index 0 uses the bushing class list and any other index uses the current
        /// transformer class list. Assigning a new adapter resets the class selection, which fires
        /// Class_ItemSelected; the stored class is selected again when the new list holds it.
        /// </summary>
        private void CoreType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Saves the core type, swaps the class list to match it, and then selects the stored
            // class in the new list.
            var textView = sender as Spinner;

            (textView.GetChildAt(0) as TextView).TextSize = 12;

            // The cast uses the item id, which equals the list position, as the CoreTypes value.
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CoreType = (CoreTypes)spCoreType.SelectedItemId;

            if (((Spinner)sender).SelectedItemId == 0)
            {
                adapterClassArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.bushing_class_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
                adapterClassArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spClass.Adapter = adapterClassArray;
            }
            else
            {
                adapterClassArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.current_transformers_class_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
                adapterClassArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spClass.Adapter = adapterClassArray;
            }
            // Runs against the adapter just assigned, so a class held only by the other list stays
            // unselected and the spinner keeps its default position.
            loadClass();
        }

        /// <summary>
        /// Selects the stored class when the class list shown holds it, matched by its label.
        /// </summary>
        private void loadClass()
        {
            // Compares each label with the stored class's description text. Without a match the
            // selection is left alone; with more than one match the last matching position wins.
            for (int i = 0; i < spClass.Count; i++)
                if (spClass.GetItemAtPosition(i).ToString() == SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass.GetDescription())
                    spClass.SetSelection(i);
        }

        /// <summary>
        /// Every class selection, whether made by the user or by a new adapter, stores the class
        /// and refreshes the visible parameter rows.
        /// </summary>
        private void Class_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spClass = sender as Spinner;
            typeOfClassValueSaved();

        }

        /// <summary>
        /// Resizes the shown item text and stores the chosen standard, by position, on the
        /// template.
        /// </summary>
        private void AppliedStandard_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var textView = sender as Spinner;

            (textView.GetChildAt(0) as TextView).TextSize = 12;

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.AppliedStandard = (AppliedStandards)spAppliedStandard.SelectedItemId;

        }

        /// <summary>
        /// Only resizes the shown item text; the duty value itself is written to the template by
        /// SaveData.
        /// </summary>
        private void Duty_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var textView = sender as Spinner;

            (textView.GetChildAt(0) as TextView).TextSize = 12;

        }

        /// <summary>
        /// Recomputes the correction factor for the chosen material from the two temperature
        /// fields, then resizes the shown item text.
        /// </summary>
        private void WindingMaterial_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spInput = sender as Spinner;
            WindingMaterial_CorrectionFactor();
            (spInput.GetChildAt(0) as TextView).TextSize = 12;
        }

        /// <summary>
        /// Handles any unit-prefix spinner. It finds the paired entry and commits it again under
        /// the new prefix.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spInput = sender as Spinner;
            (spInput.GetChildAt(0) as TextView).TextSize = 12;
            // Relies on the layout rule that the spinner's parent LinearLayout holds the entry as
            // child 0; any other view there makes the cast throw.
            var spinnerEntry = (EditText)((LinearLayout)spInput.Parent).GetChildAt(0);
            // The digits are kept and only the prefix changes, so with "500" shown, picking kA at
            // index 3 leaves "500" and SaveData then stores 500 × 1000 = 500000 A.
            Update_Entries(spinnerEntry);
        }

        /// <summary>
        /// Appends one Test Object section as a new page to the shared document held in
        /// cTTestActivityData. Repeated presses add more pages and do not replace earlier ones.
        /// </summary>
        private async void addToReport(object sender)
        {
            // The flag stays false while the page is drawn and is raised only at the end, so an
            // exception during drawing leaves it false.
            cTTestActivityData.isExportReportPdf = false;

            // Draws onto whatever document the activity data holds now, which after a delete is
            // the fresh empty one.
            doc = cTTestActivityData.docTestObject;

            // Standard Helvetica fonts: 22 pt bold for the title lines, 22 pt regular, 18 pt for
            // section headings, and 15 pt for grid text.
            PdfFont titleFont = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Bold);
            PdfFont normalFont = new PdfStandardFont(PdfFontFamily.Helvetica, 22);
            PdfFont subTitleFont = new PdfStandardFont(PdfFontFamily.Helvetica, 18);
            PdfSolidBrush greyBrush = new PdfSolidBrush(Syncfusion.Drawing.Color.LightGray);
            PdfTextElement element = new PdfTextElement();
            element.Text = "Instrument: Current Transformer";
            element.Font = titleFont;
            PdfLayoutResult result = null;
            PdfStringFormat stringFormat = new PdfStringFormat();
            stringFormat.Alignment = PdfTextAlignment.Center;
            stringFormat.LineAlignment = PdfVerticalAlignment.Middle;

            PdfStandardFont fontGrid = new PdfStandardFont(PdfFontFamily.Helvetica, 15);
            PdfGrid table = new PdfGrid();
            PdfGridLayoutFormat format = new PdfGridLayoutFormat();
            format.Layout = PdfLayoutType.Paginate;
            PdfGrid grid = new PdfGrid();

            // Every call starts a new page, and each later element is placed relative to the one
            // drawn before it.
            PdfPage page1 = doc.Pages.Add();
            result = element.Draw(page1, new PointF(0, 0));
            // ReportHeader increments counterReport1 on every call, so the first add after a reset
            // gives "1) Test Object", the next "2) Test Object", and so on.
            element.Text = ReportHeader(LevelIncludeNumber.H1) + " Test Object";
            result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));

            element.Text = "Device";
            element.Font = subTitleFont;
            result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));
            // Two columns of 150 and 130 points, 280 in total, with text centred both ways by
            // stringFormat; the later tables copy these widths.
            table.Columns.Add(2);
            table.Columns[0].Width = 150;
            table.Columns[1].Width = 130;
            table.Columns[0].Format = stringFormat;
            table.Columns[1].Format = stringFormat;

            table.Style.Font = fontGrid;


            // Each Device row pairs a grey label cell with the current text of its form field,
            // read when the button is pressed.
            PdfGridRow row1 = table.Rows.Add();
            row1.Height = 20;
            row1.Cells[0].Value = "Company";
            row1.Cells[1].Value = edtCompany.Text;
            table.Rows[0].Cells[0].Style.BackgroundBrush = greyBrush;

            PdfGridRow row2 = table.Rows.Add();
            row2.Height = 20;
            row2.Cells[0].Value = "Country";
            row2.Cells[1].Value = edtCountry.Text;
            table.Rows[1].Cells[0].Style.BackgroundBrush = greyBrush;

            PdfGridRow row3 = table.Rows.Add();
            row3.Height = 20;
            row3.Cells[0].Style.BackgroundBrush = greyBrush;
            row3.Cells[0].Value = "Station";
            row3.Cells[1].Value = edtStation.Text;

            PdfGridRow row4 = table.Rows.Add();
            row4.Height = 20;
            row4.Cells[0].Style.BackgroundBrush = greyBrush;
            row4.Cells[0].Value = "Manufacturer";
            row4.Cells[1].Value = edtManufacturer.Text;

            PdfGridRow row5 = table.Rows.Add();
            row5.Height = 20;
            row5.Cells[0].Style.BackgroundBrush = greyBrush;
            row5.Cells[0].Value = "Type";
            row5.Cells[1].Value = edtType.Text;

            PdfGridRow row6 = table.Rows.Add();
            row6.Height = 20;
            row6.Cells[0].Style.BackgroundBrush = greyBrush;
            row6.Cells[0].Value = "CT Serial Number";
            row6.Cells[1].Value = edtCtSerialNumber.Text;

            PdfGridRow row7 = table.Rows.Add();
            row7.Height = 20;
            row7.Cells[0].Style.BackgroundBrush = greyBrush;
            row7.Cells[0].Value = "Feeder/Bay";
            row7.Cells[1].Value = edtFeeder.Text;

            PdfGridRow row8 = table.Rows.Add();
            row8.Height = 20;
            row8.Cells[0].Style.BackgroundBrush = greyBrush;
            row8.Cells[0].Value = "Phase";
            row8.Cells[1].Value = edtPhase.Text;

            PdfGridRow row9 = table.Rows.Add();
            row9.Height = 20;
            row9.Cells[0].Style.BackgroundBrush = greyBrush;
            row9.Cells[0].Value = "IEC-ID";
            row9.Cells[1].Value = edtIec.Text;

            PdfGridRow row10 = table.Rows.Add();
            row10.Height = 20;
            row10.Cells[0].Style.BackgroundBrush = greyBrush;
            row10.Cells[0].Value = "Core number";
            row10.Cells[1].Value = edtCoreNumber.Text;

            PdfGridRow row11 = table.Rows.Add();
            row11.Height = 20;
            row11.Cells[0].Style.BackgroundBrush = greyBrush;
            row11.Cells[0].Value = "Tap";
            row11.Cells[1].Value = edtTap.Text;

            PdfGridRow row12 = table.Rows.Add();
            row12.Height = 20;
            row12.Cells[0].Style.BackgroundBrush = greyBrush;
            row12.Cells[0].Value = "Core number";
            row12.Cells[1].Value = edtCoreNumber.Text;

            PdfGridRow row13 = table.Rows.Add();
            row13.Height = 20;
            row13.Cells[0].Style.BackgroundBrush = greyBrush;
            row13.Cells[0].Value = "Additional Data";
            row13.Cells[1].Value = edtAdditionalData.Text;

            // Paginate lets the Device table continue onto a new page when it runs past the page
            // bottom.
            PdfGridLayoutFormat layoutFormat = new PdfGridLayoutFormat();
            layoutFormat.Layout = PdfLayoutType.Paginate;
            PdfGridLayoutResult gridResult = null;
            // Each grid is placed just below its heading. The Test Setting heading is placed with a
            // fixed offset from the previous heading, which assumes the Device table height, and
            // the later headings follow the bottom of the table before them.
            gridResult = table.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 0), layoutFormat);

            element.Text = "Test Setting";
            element.Font = subTitleFont;
            result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 280));
            table = new PdfGrid();
            table.Style.Font = fontGrid;
            table.Columns.Add(2);
            table.Columns[0].Width = 150;
            table.Columns[1].Width = 130;
            table.Columns[0].Format = stringFormat;
            table.Columns[1].Format = stringFormat;

            // Spinner rows show SelectedItem.ToString(), the label displayed in the spinner, not
            // the stored enum value.
            PdfGridRow row14 = table.Rows.Add();
            row14.Height = 20;
            row14.Cells[0].Value = "Core Type";
            row14.Cells[1].Value = spCoreType.SelectedItem.ToString();

            PdfGridRow row15 = table.Rows.Add();
            row15.Height = 20;
            row15.Cells[0].Value = "Class";
            row15.Cells[1].Value = spClass.SelectedItem.ToString();

            PdfGridRow row16 = table.Rows.Add();
            row16.Height = 20;
            row16.Cells[0].Value = "Class Multiplier";
            row16.Cells[1].Value = edtClassMultiplier.Text;

            PdfGridRow row17 = table.Rows.Add();
            row17.Height = 20;
            row17.Cells[0].Value = "Applied Standard";
            row17.Cells[1].Value = spAppliedStandard.SelectedItem.ToString();

            // Each table follows its own heading, and the next heading follows that table.
            gridResult = table.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 0));

            element.Text = "Resistance";
            element.Font = subTitleFont;
            // The heading is placed below the Test Setting table.
            result = element.Draw(gridResult.Page, new PointF(result.Bounds.X, gridResult.Bounds.Bottom + 10));
            table = new PdfGrid();
            table.Style.Font = fontGrid;
            table.Columns.Add(3);
            table.Columns[0].Width = 150;
            table.Columns[1].Width = 130;
            table.Columns[2].Width = 130;
            table.Columns[0].Format = stringFormat;
            table.Columns[1].Format = stringFormat;
            table.Columns[2].Format = stringFormat;
            // One header row is added with its first cell left empty, so the column titles appear
            // above the value columns only.
            table.Headers.Add(1);
            PdfGridRow headerRow = table.Headers[0];
            headerRow.Cells[1].Value = "R min";
            headerRow.Cells[2].Value = "R max";
            headerRow.Style.BackgroundBrush = greyBrush;
            headerRow.Style.Font = fontGrid;

            // The resistance values are written as empty strings, so this row prints only its
            // label.
            PdfGridRow row19 = table.Rows.Add();
            row19.Cells[0].Style.BackgroundBrush = greyBrush;
            row19.Cells[0].Value = "Contact Resistance";
            row19.Cells[1].Value = "";
            row19.Cells[2].Value = "";
            gridResult = table.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 0));

            // Placed on the page where the Resistance table ended, 10 points below it.
            element.Text = "Tested By";
            element.Font = subTitleFont;
            result = element.Draw(gridResult.Page, new PointF(result.Bounds.X, gridResult.Bounds.Bottom + 10));

            table = new PdfGrid();
            table.Columns.Add(2);
            table.Columns[0].Width = 150;
            table.Columns[1].Width = 130;
            table.Columns[0].Format = stringFormat;
            table.Columns[1].Format = stringFormat;
            table.Style.Font = fontGrid;

            PdfGridRow row22 = table.Rows.Add();
            row22.Height = 20;
            row22.Cells[0].Value = "Tested By";
            row22.Cells[0].Style.BackgroundBrush = greyBrush;
            row22.Cells[1].Value = edtTestedBy.Text;

            PdfGridRow row23 = table.Rows.Add();
            row23.Height = 20;
            row23.Cells[0].Value = "Approved By";
            row23.Cells[0].Style.BackgroundBrush = greyBrush;
            row23.Cells[1].Value = edtApprovedBy.Text;

            // The Date cell is written empty; the date picked in edtDateTime does not reach the
            // report.
            PdfGridRow row24 = table.Rows.Add();
            row24.Height = 20;
            row24.Cells[0].Value = "Date";
            row24.Cells[0].Style.BackgroundBrush = greyBrush;
            row24.Cells[1].Value = "";
            gridResult = table.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 0));


            // The notice appears only after every table has been drawn without throwing.
            Alerter.Create(CTTestActivity.Instance)
                            .SetTitle("Information")
                            .SetText("The report was added to the list")
                            .SetBackgroundColorRes(Resource.Color.CBlue)
                            .Show();

            // Marks the shared document as holding at least one finished section.
            cTTestActivityData.isExportReportPdf = true;
        }

        /// <summary>
        /// Copies the template's test object into the form. Text fields are set directly, while
        /// unit-bearing doubles go through load, which picks both the digits and the prefix.
        /// </summary>
        public void LoadData()
        {
            #region Loadload

            edtCompany.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Company;
            edtFeeder.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Feeder_Bay;
            edtCountry.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Country;
            edtStation.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Station;
            edtPhase.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Phase;
            edtIec.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.IEC_ID;
            edtManufacturer.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Manufacturer;
            edtCoreNumber.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Core_number;
            edtType.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Type;
            edtTap.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Tap;
            edtCtSerialNumber.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CTSerialNumber;
            edtAdditionalData.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Additional_Data;

            // Selections set here can fire their ItemSelected handlers, which write values
            // straight back to the template.
            spAppliedStandard.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.AppliedStandard);
            // A changed core type swaps the class list later, in CoreType_ItemSelected, which
            // selects the stored class again.
            spCoreType.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CoreType);
            loadClass();

            // The class multiplier, cos phi, temperatures and factors have no unit spinner and are
            // shown with plain ToString().
            edtClassMultiplier.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ClassMultiplier.ToString();
            // For instance, a stored PrimaryCurrent of 2500000 goes in as "2.5" with the current
            // spinner at index 4.
            load(edtPrimaryCurrent, spPrimaryCurrentUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.PrimaryCurrent, "A");
            load(edtSecondaryCurrent, spSecondaryCurrentUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.SecondaryCurrent, "A");
            load(edtFrequency, spFrequencyUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Frequency_TestObject, "Hz");
            load(edtMaxRct, spMaxRctUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.MaxRct, "Ω");
            edtCosPhi.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CosPhi.ToString();



            edtAmbientTemperature.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.AmbientTemperature.ToString();

            load(edtBurden, spBurdenUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Burden, "VA");
            load(edtRb, spRbUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Burden, "Ω");
            load(edtActualBurden, spActualBurdenUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ActualBurden, "VA");
            edtFs.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Fs.ToString();
            edtAlf.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ALF.ToString();
            load(edtKneePoint, spKneePointUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.KneePoint_e_m_f, "V");
            load(edtExcitingCurrent, spExcitingCurrentUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ExcitingCurrent, "A");

            edtKssc.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Kssc.ToString();
            edtKtd.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Ktd.ToString();

            load(edtTs, spTsUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Ts, "s");
            load(edtTp, spTpUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Tp, "s");


            // Selected by the (int) value of the stored Duty, so the duty array order must match
            // the enum.
            spDuty.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Duty);


            load(edtT1, spT1Unit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.t1, "s");
            load(edtT2, spT2Unit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.t2, "s");
            load(edtTfr, spTfrUnit, SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Tfr, "s"); ;

            edtTestedBy.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestedBy;
            edtApprovedBy.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ApprovedBy;

            // Selecting the material can fire WindingMaterial_ItemSelected, which recomputes
            // edtCorrectionFactor from the temperature fields.
            spWindingMaterial.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.WindingMaterial);
            edtWindingTemp.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.WindingTemp.ToString();
            edtReferenceTemp.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ReferenceTemp.ToString();
            edtCorrectionFactor.Text = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CorrectionFactor.ToString();
            chEasyMode.Checked = SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.EasyMode;


            #endregion




        }

        /// <summary>
        /// Writes the rescaled digits into the entry and moves the paired spinner to the prefix
        /// index that convertDataTONumberUnit returns.
        /// </summary>
        private void load(EditText entry, Spinner label, double value, string unit)
        {
            Tuple<string, int> numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = numberAndUnit.Item1;
            label.SetSelection(numberAndUnit.Item2);
        }

        /// <summary>
        /// Builds a numbered heading prefix. H1 advances only the first counter; H2 and H3 advance
        /// their own counter and repeat the higher counters without resetting them, so after two H1
        /// calls an H2 call gives "2-1)". Unknown levels return null.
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
                default:
                    return null;
            }
        }

        /// <summary>
        /// Focus gain records a restore point and focus loss commits the field. Either way the
        /// field becomes the shared entry that correctNumberAndUnit reads.
        /// </summary>
        private void Entries_Focused(object sender, View.FocusChangeEventArgs e)
        {

            bool hasFocus = e.HasFocus;

            entry = sender as EditText;

            if (hasFocus)
            {
                // The text at focus gain is kept in Tag, and Update_Entries puts it back when the
                // edit leaves the field blank or unparseable.
                entry.Tag = entry.Text;
            }
            else
            {
                Update_Entries(entry);
            }


        }

        /// <summary>
        /// Commits one field: it restores blank input from Tag, normalises the unit prefix for
        /// fields that have a spinner, clamps the bounded ratios, refreshes the correction factor
        /// when a temperature changed, and then saves the whole form. Tag must have been set by an
        /// earlier focus gain for the restore steps to work.
        /// </summary>
        private void Update_Entries(EditText entry)
        {
            if (entry == edtCompany ||
                entry == edtCountry ||
                entry == edtStation ||
                entry == edtFeeder ||
                entry == edtPhase ||
                entry == edtIec ||
                entry == edtManufacturer ||
                entry == edtType ||
                entry == edtCtSerialNumber ||
                entry == edtCoreNumber ||
                entry == edtTap ||
                entry == edtAdditionalData ||
                entry == edtTestedBy ||
                entry == edtApprovedBy)
            {
                // Free-text fields keep an empty value and restore only text made of whitespace.
                if (!string.IsNullOrEmpty(entry.Text))
                    if (entry.Text.Trim().Length == 0)
                    {
                        entry.Text = entry.Tag.ToString();
                    }
            }
            else
            {
                if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
                {
                    entry.Text = entry.Tag.ToString();
                }
            }
            // Each prefixed field is rescaled together with its own spinner. Tp, T1 and T2 are not
            // listed, so they get only the restore step above and then the save.
            if (entry == edtPrimaryCurrent)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtPrimaryCurrent.Text, spPrimaryCurrentUnit.SelectedItemPosition, "A");
                edtPrimaryCurrent.Text = t.Item1;
                spPrimaryCurrentUnit.SetSelection(t.Item2);
            }

            if (entry == edtSecondaryCurrent)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtSecondaryCurrent.Text, spSecondaryCurrentUnit.SelectedItemPosition, "A");
                edtSecondaryCurrent.Text = t.Item1;
                spSecondaryCurrentUnit.SetSelection(t.Item2);
            }

            if (entry == edtFrequency)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtFrequency.Text, spFrequencyUnit.SelectedItemPosition, "Hz");
                edtFrequency.Text = t.Item1;
                spFrequencyUnit.SetSelection(t.Item2);
            }

            if (entry == edtBurden)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtBurden.Text, spBurdenUnit.SelectedItemPosition, "VA");
                edtBurden.Text = t.Item1;
                spBurdenUnit.SetSelection(t.Item2);
            }

            if (entry == edtRb)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtRb.Text, spRbUnit.SelectedItemPosition, "Ω");
                edtRb.Text = t.Item1;
                spRbUnit.SetSelection(t.Item2);
            }

            if (entry == edtMaxRct)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtMaxRct.Text, spMaxRctUnit.SelectedItemPosition, "Ω");
                edtMaxRct.Text = t.Item1;
                spMaxRctUnit.SetSelection(t.Item2);
            }

            if (entry == edtActualBurden)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtActualBurden.Text, spActualBurdenUnit.SelectedItemPosition, "VA");
                edtActualBurden.Text = t.Item1;
                spActualBurdenUnit.SetSelection(t.Item2);
            }

            if (entry == edtTs)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtTs.Text, spTsUnit.SelectedItemPosition, "s");
                edtTs.Text = t.Item1;
                spTsUnit.SetSelection(t.Item2);
            }

            if (entry == edtTfr)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtTfr.Text, spTfrUnit.SelectedItemPosition, "s");
                edtTfr.Text = t.Item1;
                spTfrUnit.SetSelection(t.Item2);
            }

            if (entry == edtKneePoint)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtKneePoint.Text, spKneePointUnit.SelectedItemPosition, "V");
                edtKneePoint.Text = t.Item1;
                spKneePointUnit.SetSelection(t.Item2);
            }

            if (entry == edtExcitingCurrent)
            {
                Tuple<string, int> t = correctNumberAndUnit(edtExcitingCurrent.Text, spExcitingCurrentUnit.SelectedItemPosition, "A");
                edtExcitingCurrent.Text = t.Item1;
                spExcitingCurrentUnit.SetSelection(t.Item2);
            }

            // Limits cos phi to the range 0 to 1, so "1.2" becomes "1" and "-0.3" becomes "0".
            // Text that does not parse throws FormatException here.
            if (entry == edtCosPhi)
            {
                if (Convert.ToDouble(edtCosPhi.Text) > 1)
                {
                    edtCosPhi.Text = "1";
                }
                if (Convert.ToDouble(edtCosPhi.Text) < 0)
                { edtCosPhi.Text = "0"; }
            }

            // Limits the class multiplier to the range 0.25 to 1, so "0.1" becomes "0.25" and "3"
            // becomes "1".
            if (entry == edtClassMultiplier)
            {
                if (Convert.ToDouble(edtClassMultiplier.Text) > 1)
                {
                    edtClassMultiplier.Text = "1";
                }
                if (Convert.ToDouble(edtClassMultiplier.Text) < 0.25)
                { edtClassMultiplier.Text = "0.25"; }
            }
            // A new winding or reference temperature changes the correction factor, so it is
            // recomputed before saving.
            if (entry == edtWindingTemp || entry == edtReferenceTemp)
            {
                WindingMaterial_CorrectionFactor();
            }
            // Every commit rewrites the whole test object from the form, not just the field that
            // changed.
            SaveData();
        }

        /// <summary>
        /// On Done, clearing focus fires the field's FocusChange handler, which commits the value,
        /// and then the keyboard is hidden for that field's window.
        /// </summary>
        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                EditText t = (EditText)sender;
                t.ClearFocus();
                InputMethodManager manager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
                manager.HideSoftInputFromWindow(t.WindowToken, 0);
            }
        }

        private void AC_Checked(object sender, EventArgs e)
        {
            var ac = sender as RadioButton;
        }

        private void DC_Checked(object sender, EventArgs e)
        {
            var dc = sender as RadioButton;
        }

        /// <summary>
        /// Mirrors the check box into the template at once; SaveData writes the same value again on
        /// the next commit.
        /// </summary>
        private void ChEasyMode_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {


            var chEasyMode = sender as CheckBox;
            if (chEasyMode.Checked)
            {
                SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.EasyMode = true;
            }
            else
            {
                SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.EasyMode = false;
            }

        }

        public void SaveData()
        {
            SplashActivity.OwnerController.TestTemplate.TemplateType = TestTemplateTypes.CTTest;

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Company = edtCompany.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Feeder_Bay = edtFeeder.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Country = edtCountry.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Station = edtStation.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Phase = edtPhase.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.IEC_ID = edtIec.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Manufacturer = edtManufacturer.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Core_number = edtCoreNumber.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Type = edtType.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Tap = edtTap.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CTSerialNumber = edtCtSerialNumber.Text;

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Additional_Data = edtAdditionalData.Text;

            // Enum values are taken from spinner positions, as in the selection handlers.
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.AppliedStandard = (AppliedStandards)spAppliedStandard.SelectedItemId;

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ClassMultiplier = Convert.ToDouble(edtClassMultiplier.Text);
            // For example "250" with the unit label "mA" is stored as 0.25.
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.PrimaryCurrent = changeToNumber(edtPrimaryCurrent.Text, spPrimaryCurrentUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.SecondaryCurrent = changeToNumber(edtSecondaryCurrent.Text, spSecondaryCurrentUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Frequency_TestObject = changeToNumber(edtFrequency.Text, spFrequencyUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.MaxRct = changeToNumber(edtMaxRct.Text, spMaxRctUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CosPhi = Convert.ToDouble(edtCosPhi.Text);


            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.AmbientTemperature = Convert.ToDouble(edtAmbientTemperature.Text);

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Burden = changeToNumber(edtBurden.Text, spBurdenUnit.SelectedItem.ToString());
            // TPX, TPY and TPZ give their burden as Rb, in Ω, in the row shown instead of Burden; the
            // test object keeps it as its Burden, which is reported as Rb for these classes.
            if (SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.TPX || SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.TPY || SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.TPZ)
                SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Burden = changeToNumber(edtRb.Text, spRbUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ActualBurden = changeToNumber(edtActualBurden.Text, spActualBurdenUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Fs = Convert.ToDouble(edtFs.Text);
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ALF = Convert.ToDouble(edtAlf.Text);

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.KneePoint_e_m_f = changeToNumber(edtKneePoint.Text, spKneePointUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ExcitingCurrent = changeToNumber(edtExcitingCurrent.Text, spExcitingCurrentUnit.SelectedItem.ToString());


            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Kssc = Convert.ToDouble(edtKssc.Text);
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Ktd = Convert.ToDouble(edtKtd.Text);


            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Ts = changeToNumber(edtTs.Text, spTsUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Tp = changeToNumber(edtTp.Text, spTpUnit.SelectedItem.ToString());


            // Stored by position, matching the cast used when LoadData selects it.
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Duty = (Dutys)spDuty.SelectedItemId;

            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.t1 = changeToNumber(edtT1.Text, spT1Unit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.t2 = changeToNumber(edtT2.Text, spT2Unit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.Tfr = changeToNumber(edtTfr.Text, spTfrUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestedBy = edtTestedBy.Text;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ApprovedBy = edtApprovedBy.Text;


            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.WindingMaterial = (WindingMaterial)spWindingMaterial.SelectedItemId;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.WindingTemp = Convert.ToDouble(edtWindingTemp.Text);
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ReferenceTemp = Convert.ToDouble(edtReferenceTemp.Text);
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CorrectionFactor = Convert.ToDouble(edtCorrectionFactor.Text);
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.EasyMode = chEasyMode.Checked;
        }


        /// <summary>
        /// Maps the displayed class label to its enum value. A label not listed here leaves the
        /// stored class unchanged, but the row layout is still refreshed.
        /// </summary>
        private void typeOfClassValueSaved()
        {
            switch (spClass.SelectedItem.ToString())
            {
                case "0.1":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._01;
                    break;
                case "0.2":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._02;
                    break;
                case "0.2s":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._02s;
                    break;
                case "0.5":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._05;
                    break;
                case "0.5s":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._05s;
                    break;
                case "1":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._1;
                    break;
                case "3":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._3;
                    break;
                case "5":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._5;
                    break;
                case "5P or 5PR":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._5P_or_5PR;
                    break;
                case "10P or 10 Pr":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss._10P_or_10_Pr;
                    break;
                case "X or PX":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss.X_or_PX;
                    break;
                case "PXR":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss.PXR;
                    break;
                case "TPX":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss.TPX;
                    break;
                case "TPY":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss.TPY;
                    break;
                case "TPZ":
                    SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss.TPZ;
                    break;
            }
            // Row visibility follows the spinner label, not the stored enum value.
            ChangeParameter();
        }

        /// <summary>
        /// Shows the parameter rows that apply to the displayed class. The Burden row is visible
        /// for every non-TP class, while the Rb row is visible only for TPX, TPY and TPZ, which
        /// matches the field SaveData reads for Burden. A label outside these cases leaves all
        /// visibilities as they were.
        /// </summary>
        private void ChangeParameter()
        {
            switch (spClass.SelectedItem.ToString())
            {
                case "0.1":
                case "0.2":
                case "0.2s":
                case "0.5":
                case "0.5s":
                case "1":
                case "3":
                case "5":
                    // Measuring classes show Burden, Fs and Actual Burden and hide ALF, the
                    // excitation rows and all transient-performance rows.
                    lnBurden.Visibility = ViewStates.Visible;
                    lnFs.Visibility = ViewStates.Visible;
                    lnAlf.Visibility = ViewStates.Gone;
                    lnActualBurden.Visibility = ViewStates.Visible;
                    tvActualBurden.Text = "Actual Burden";
                    lnKneePoint.Visibility = ViewStates.Gone;
                    lnExcitingCurrent.Visibility = ViewStates.Gone;
                    lnRb.Visibility = ViewStates.Gone;
                    lnKssc.Visibility = ViewStates.Gone;
                    lnKtd.Visibility = ViewStates.Gone;
                    lnTs.Visibility = ViewStates.Gone;
                    lnTp.Visibility = ViewStates.Gone;
                    lnDuty.Visibility = ViewStates.Gone;
                    lnT1.Visibility = ViewStates.Gone;
                    lnT2.Visibility = ViewStates.Gone;
                    lnTfr.Visibility = ViewStates.Gone;
                    break;
                case "5P or 5PR":
                case "10P or 10 Pr":
                    // 5P and 10P classes show ALF in place of Fs and keep Burden and Actual
                    // Burden.
                    lnBurden.Visibility = ViewStates.Visible;
                    lnFs.Visibility = ViewStates.Gone;
                    lnAlf.Visibility = ViewStates.Visible;
                    lnActualBurden.Visibility = ViewStates.Visible;
                    tvActualBurden.Text = "Actual Burden";
                    lnKneePoint.Visibility = ViewStates.Gone;
                    lnExcitingCurrent.Visibility = ViewStates.Gone;
                    lnRb.Visibility = ViewStates.Gone;
                    lnKssc.Visibility = ViewStates.Gone;
                    lnKtd.Visibility = ViewStates.Gone;
                    lnTs.Visibility = ViewStates.Gone;
                    lnTp.Visibility = ViewStates.Gone;
                    lnDuty.Visibility = ViewStates.Gone;
                    lnT1.Visibility = ViewStates.Gone;
                    lnT2.Visibility = ViewStates.Gone;
                    lnTfr.Visibility = ViewStates.Gone;
                    break;
                case "X or PX":
                    // X and PX show the knee point and exciting current and hide Actual Burden, so
                    // its label is left unchanged.
                    lnBurden.Visibility = ViewStates.Visible;
                    lnFs.Visibility = ViewStates.Gone;
                    lnAlf.Visibility = ViewStates.Gone;
                    lnActualBurden.Visibility = ViewStates.Gone;
                    lnKneePoint.Visibility = ViewStates.Visible;
                    lnExcitingCurrent.Visibility = ViewStates.Visible;
                    lnRb.Visibility = ViewStates.Gone;
                    lnKssc.Visibility = ViewStates.Gone;
                    lnKtd.Visibility = ViewStates.Gone;
                    lnTs.Visibility = ViewStates.Gone;
                    lnTp.Visibility = ViewStates.Gone;
                    lnDuty.Visibility = ViewStates.Gone;
                    lnT1.Visibility = ViewStates.Gone;
                    lnT2.Visibility = ViewStates.Gone;
                    lnTfr.Visibility = ViewStates.Gone;
                    break;
                case "PXR":
                    // PXR shows Actual Burden with the label "Actual Burden: f (Ek)" and the
                    // exciting current, but not the knee point.
                    lnBurden.Visibility = ViewStates.Visible;
                    lnFs.Visibility = ViewStates.Gone;
                    lnAlf.Visibility = ViewStates.Gone;
                    lnActualBurden.Visibility = ViewStates.Visible;
                    tvActualBurden.Text = "Actual Burden: f (Ek)";
                    lnKneePoint.Visibility = ViewStates.Gone;
                    lnExcitingCurrent.Visibility = ViewStates.Visible;
                    lnRb.Visibility = ViewStates.Gone;
                    lnKssc.Visibility = ViewStates.Gone;
                    lnKtd.Visibility = ViewStates.Gone;
                    lnTs.Visibility = ViewStates.Gone;
                    lnTp.Visibility = ViewStates.Gone;
                    lnDuty.Visibility = ViewStates.Gone;
                    lnT1.Visibility = ViewStates.Gone;
                    lnT2.Visibility = ViewStates.Gone;
                    lnTfr.Visibility = ViewStates.Gone;
                    break;
                case "TPX":
                    // TPX shows Rb and the transient rows (Kssc, Ktd, Ts, Tp, duty, t1, t2, Tfr)
                    // and hides Actual Burden; TPY and TPZ show the same rows plus Actual Burden.
                    lnBurden.Visibility = ViewStates.Gone;
                    lnFs.Visibility = ViewStates.Gone;
                    lnAlf.Visibility = ViewStates.Gone;
                    lnActualBurden.Visibility = ViewStates.Gone;
                    lnKneePoint.Visibility = ViewStates.Gone;
                    lnExcitingCurrent.Visibility = ViewStates.Gone;
                    lnRb.Visibility = ViewStates.Visible;
                    lnKssc.Visibility = ViewStates.Visible;
                    lnKtd.Visibility = ViewStates.Visible;
                    lnTs.Visibility = ViewStates.Visible;
                    lnTp.Visibility = ViewStates.Visible;
                    lnDuty.Visibility = ViewStates.Visible;
                    lnT1.Visibility = ViewStates.Visible;
                    lnT2.Visibility = ViewStates.Visible;
                    lnTfr.Visibility = ViewStates.Visible;
                    break;
                case "TPY":
                case "TPZ":
                    lnBurden.Visibility = ViewStates.Gone;
                    lnFs.Visibility = ViewStates.Gone;
                    lnAlf.Visibility = ViewStates.Gone;
                    lnActualBurden.Visibility = ViewStates.Visible;
                    tvActualBurden.Text = "Actual Burden";
                    lnKneePoint.Visibility = ViewStates.Gone;
                    lnExcitingCurrent.Visibility = ViewStates.Gone;
                    lnRb.Visibility = ViewStates.Visible;
                    lnKssc.Visibility = ViewStates.Visible;
                    lnKtd.Visibility = ViewStates.Visible;
                    lnTs.Visibility = ViewStates.Visible;
                    lnTp.Visibility = ViewStates.Visible;
                    lnDuty.Visibility = ViewStates.Visible;
                    lnT1.Visibility = ViewStates.Visible;
                    lnT2.Visibility = ViewStates.Visible;
                    lnTfr.Visibility = ViewStates.Visible;
                    break;
            }
        }

        /// <summary>
        /// Turns entry text plus a unit label into a base-unit value. The prefix is the label's
        /// first character, and only when the label is longer than one character, so "mA" gives
        /// "m", "A" gives no prefix, and "VA" gives "V", which falls to the default factor 1.
        /// </summary>
        public double changeToNumber(string EntryNumber, string Entryunit)
        {
            if (Entryunit.Length > 1)
            {
                Entryunit = Entryunit.Substring(0, 1);
            }
            else
                Entryunit = "";

            // µ scales by 1e-6, m by 0.001 and k by 1000; any other first character, and a bare
            // unit, scale by 1.
            double factor = 1;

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
                EntryNumber = "0";

            // For example "2.5" with "kV" gives 2500.
            return Convert.ToDouble(EntryNumber) * factor;
        }

        /// <summary>
        /// This is the inverse of changeToNumber, used when loading. It rescales a base-unit value
        /// into the 1–999 range and returns the matching spinner index. The starting position is
        /// the index of the unprefixed unit in that unit's list.
        /// </summary>
        public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
        {
            // The starting position here must agree with the base-unit index that
            // correctNumberAndUnit falls back to for the same unit.
            int unitCount = 0;
            int position = 0;

            // unitCount is the number of extra scaling passes. The loop runs unitCount + 1 times and
            // shifts by a factor of 1000 at most once up and once down per pass. An unknown unit
            // keeps 0/0, giving one pass from index 0.
            switch (unit)
            {

                case "s":
                    unitCount = 4;
                    position = 2;
                    break;
                case "V":
                    unitCount = 4;
                    position = 2;
                    break;
                case "Hz":
                    unitCount = 2;
                    position = 1;
                    break;
                case "A":
                    unitCount = 4;
                    position = 2;
                    break;
                case "Ω":
                    unitCount = 4;
                    position = 2;
                    break;
                case "VA":
                    unitCount = 3;
                    position = 1;
                    break;
            }

            // For "A", 2500000 becomes 2500 at index 3 on the first pass and 2.5 at index 4 on the
            // second; 0.5 becomes 500 at index 1. Because unitCount limits the passes, very large
            // or very small values can stay outside 1 to 999.
            for (int i = 0; i <= unitCount; i++)
            {
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
                    position = position + 1;
                }
                // The > 0 test leaves zero and negative values unscaled at the starting position.
                if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) * 1000;
                    position = position - 1;

                }
            }

            // The number is formatted without rounding, unlike correctNumberAndUnit, which uses
            // two decimals.
            return Tuple.Create(EntryNumber.ToString(), position);

        }

        /// <summary>
        /// Normalises a typed value after an edit. It moves up one prefix while the value is at
        /// least 1000 and down one prefix while it is below 1, rounding to two decimals at each
        /// step. unitCount caps the index range for that unit.
        /// </summary>
        public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {
            // Only sets the upper limit on the index; the index to start from comes in from the
            // caller's spinner.
            int unitCount = 0;

            switch (BaseUnit)
            {
                case "s":
                    unitCount = 4;
                    break;
                case "V":
                    unitCount = 4;
                    break;
                case "Hz":
                    unitCount = 2;
                    break;
                case "A":
                    unitCount = 4;
                    break;
                case "Ω":
                    unitCount = 4;
                    break;
                case "VA":
                    unitCount = 3;
                    break;
            }

            // Example for "A" with unitCount 4: "1500" at index 2 becomes "1.50" at index 3.
            // "1234.567" at index 2 becomes "1.23", because F2 rounding drops the digits beyond
            // two decimals.
            for (int i = 0; i <= unitCount; i++)
            {
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    // Moving up is allowed only while the index is below unitCount - 1. At that
                    // point a value of 1000 or more is not rescaled any further.
                    if (position < unitCount - 1)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position = position + 1;
                    }
                    else
                    {
                        // Falls back to the Tag of the shared entry field, that is, the text saved
                        // when the last focused field gained focus, and stops rescaling. The
                        // returned index is left where it was.
                        EntryNumber = entry.Tag.ToString();
                        break;
                    }
                }
                // Zero and negative values also pass this test, so they keep stepping down until
                // index 0 and then reset.
                if (Convert.ToDouble(EntryNumber) < 1)
                {
                    if (position > 0)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position = position - 1;
                    }
                    else
                    {
                        // Typing "0" for "A" at index 2 gives "0.00" at index 1, then "0.00" at
                        // index 0, then "0" back at index 2. A negative value such as "-5" ends
                        // the same way.
                        EntryNumber = "0";
                        switch (BaseUnit)
                        {
                            case "s":
                                position = 2;
                                break;
                            case "V":
                                position = 2;
                                break;
                            case "Hz":
                                position = 1;
                                break;
                            case "A":
                                position = 2;
                                break;
                            case "Ω":
                                position = 2;
                                break;
                            case "VA":
                                position = 1;
                                break;
                        }
                        break;
                    }
                }
            }
            // The text keeps F2 formatting whenever a rescale happened, for example "1.50"; values
            // already in range come back unchanged.
            return Tuple.Create(EntryNumber, position);
        }


        /// <summary>
        /// Maps a loop index to the numeric entries that InitApp wires for focus and Done handling;
        /// any other index returns null.
        /// </summary>
        private EditText GetEntries(int i)
        {
            switch (i)
            {
                case 0:
                    return edtClassMultiplier;
                case 1:
                    return edtPrimaryCurrent;
                case 2:
                    return edtSecondaryCurrent;
                case 3:
                    return edtFrequency;
                case 4:
                    return edtBurden;
                case 5:
                    return edtRb;
                case 6:
                    return edtMaxRct;
                case 7:
                    return edtFs;
                case 8:
                    return edtKssc;
                case 9:
                    return edtKtd;
                case 10:
                    return edtCosPhi;
                case 11:
                    return edtActualBurden;
                case 12:
                    return edtTs;
                case 13:
                    return edtTfr;
                case 14:
                    return edtKneePoint;
                case 15:
                    return edtExcitingCurrent;
                case 16:
                    return edtAmbientTemperature;
                case 17:
                    return edtWindingTemp;
                case 18:
                    return edtReferenceTemp;
                case 19:
                    return edtCorrectionFactor;
                case 20:
                    return edtAlf;
                default:
                    return null;
            }
        }


        public void ClearAll()
        {


        }



        public void DisableAll()
        {

        }

        public void EnableAll()
        {

        }

        /// <summary>
        /// The factor is (k + reference) / (k + winding) with k = 234.5 when the label is "Copper"
        /// and 225 for any other material, formatted to four decimals. With reference 75 and
        /// winding 20 on copper: 309.5 / 254.5 = "1.2161". Both temperature fields must parse.
        /// </summary>
        private void WindingMaterial_CorrectionFactor()
        {
            if (spWindingMaterial.SelectedItem.ToString() == "Copper")
                edtCorrectionFactor.Text = ((234.5 + Convert.ToDouble(edtReferenceTemp.Text)) / (234.5 + Convert.ToDouble(edtWindingTemp.Text))).ToString("F4");
            else
                edtCorrectionFactor.Text = ((225 + Convert.ToDouble(edtReferenceTemp.Text)) / (225 + Convert.ToDouble(edtWindingTemp.Text))).ToString("F4");

            // Saves the material, temperatures and factor straight to the template, so the new
            // factor is kept even when this runs from a spinner selection rather than through
            // SaveData.
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.WindingMaterial = (WindingMaterial)spWindingMaterial.SelectedItemId;
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.WindingTemp = Convert.ToDouble(edtWindingTemp.Text);
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.ReferenceTemp = Convert.ToDouble(edtReferenceTemp.Text);
            SplashActivity.OwnerController.TestTemplate.CTtest.TestObject.CorrectionFactor = Convert.ToDouble(edtCorrectionFactor.Text);
        }

        /// <summary>
        /// Detects the soft keyboard from the size of the visible frame. When the keyboard goes
        /// from shown to hidden, focus is cleared so the focused entry loses focus and
        /// Entries_Focused commits its value.
        /// </summary>
        public void OnGlobalLayout()
        {
            // The dp estimate becomes pixels for the current screen; on API 21+ at density 2.0,
            // 148 dp gives 296 px.
            int EstimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
            view.GetWindowVisibleDisplayFrame(rect);

            // The keyboard counts as shown when the root view is at least that many pixels taller
            // than the visible frame; for example a 2000 px root with an 1100 px frame leaves a
            // gap of 900.
            if (view.RootView.Height - (rect.Bottom - rect.Top) >= EstimatedKeyboardHeight)
            {
                hideShowSoftKeyboardFlag = true;
            }
            else
            {
                // Clears focus only on the shown-to-hidden change, and resets the flag so later
                // layout passes do nothing until the keyboard opens again.
                if (hideShowSoftKeyboardFlag)
                {
                    view.ClearFocus();
                    hideShowSoftKeyboardFlag = false;
                }
            }
        }

    }
}
