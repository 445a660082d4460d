/*
 * Builds the settings tab for the CB test object: it inflates a layout, binds text fields, unit
 * spinners, AC and DC radio buttons and an easy-mode check box, fills them from
 * SplashActivity.OwnerController.TestTemplate.CBtest.TestObject, and writes them back when a field
 * loses focus or a touched spinner changes selection. Each numeric setting is shown as a number
 * plus a unit chosen from a spinner. convertDataTONumberUnit turns a stored base-unit value into
 * that pair, correctNumberAndUnit rescales typed text after editing, and changeToNumber turns the
 * pair back into a base-unit value for storage. addToReport appends a page describing the test
 * object to a PDF document held in the shared CBTestActivityData, and the delete dialog swaps that
 * document for an empty one. A global layout listener watches the soft keyboard and clears focus
 * when it closes, which runs the same save path as tapping away.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using QuareLia;
using LorroVan;
using LorroVan.Master;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using MySystem;
using QuareLia.DataManager;
using System.IO;
using Android.Util;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    /// <summary>
    /// Implementing IOnGlobalLayoutListener lets the fragment register itself on its own view tree
    /// in OnCreateView, so OnGlobalLayout runs after every layout pass of this tab.
    /// </summary>
    public class TestObjectFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Points at the report document last drawn into by addToReport. Deleting the report
        /// replaces cBTestActivityData.docTestObject but leaves this reference unchanged until the
        /// next addToReport call.
        /// </summary>
        public Syncfusion.Pdf.PdfDocument doc;
        public string reportFileName;
        /// <summary>
        /// The three heading counters are kept by ReportHeader, and the delete handler resets them.
        /// addToReport asks only for H1, so only counterReport1 advances in the code here.
        /// </summary>
        private int counterReport1 = 0;
        private int counterReport2 = 0;
        private int counterReport3 = 0;

        /// <summary>
        /// Each spinner is paired with one numeric EditText. Its selected position is an index into
        /// the unit list of its adapter, and that index is what the conversion methods read and
        /// write.
        /// </summary>
        Spinner spOpeningTimeTminUnit, spOpeningTimeTmaxUnit;
        Spinner spOpeningSyncTminUnit, spOpeningSyncTmaxUnit;
        Spinner spClosingTimeTminUnit, spClosingTimeTmaxUnit;
        Spinner spClosingSyncTminUnit, spClosingSyncTmaxUnit;
        Spinner spOpenCloseTimeTminUnit, spOpenCloseTimeTmaxUnit;
        Spinner spCloseOpenTimeTminUnit, spCloseOpenTimeTmaxUnit;
        Spinner spSupplyVoltageUnit;
        Spinner spThresholdUnit;
        Spinner spAcUnit;
        Spinner spCBContactResistanceRmaxUnit, spCBContactResistanceRminUnit;

        /// <summary>
        /// These fields are filled by LoadData and read back by SaveChangesOfCBTest and
        /// addToReport. The first six and the two signature fields hold plain text; the rest hold
        /// numbers.
        /// </summary>
        EditText edtSerialNumber, edtType, edtStation, edtFeeder, edtPhase;
        EditText edtOpeningSyncTmax, edtManufacturer, edtOpeningTimeTmin, edtOpeningTimeTmax;
        EditText edtOpeningSyncTmin, edtClosingTimeTmax, edtClosingSyncTmax, edtOpenCloseTimeTmin;
        EditText edtClosingSyncTmin, edtClosingTimeTmin, edtOpenCloseTimeTmax, edtCloseOpenTimeTmin;
        EditText edtCloseOpenTimeTmax, edtSupplyVoltage, edtThreshold, edtAc, edtCBContactResistanceRmin;
        EditText edtCBContactResistanceRmax, edtTestedBy, edtApprovedBy, edtDateTimeCB;

        public GlobalSetting GlobalSetting { get; set; }
        public QuareLia.Arithmetic.Content CBTimingCorentDiffTime { get; set; }
        /// <summary>
        /// TestInfo, CurrentFrameIndex and OriginalComtrade read through
        /// SplashActivity.OwnerController on every access, so they always reflect the controller's
        /// current state rather than a copy taken when the fragment was made.
        /// </summary>
        public TestInfo TestInfo { get { return SplashActivity.OwnerController.FinalTestInfo; } }
        int CurrentFrameIndex { get { return SplashActivity.OwnerController.CurrentFrameIndex; } }
        public Comtrade OriginalComtrade
        {
            // The frame is looked up by CurrentFrameIndex each time, so an index outside FrameList
            // makes this getter throw when it is read.
            get { return SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade; }
        }
        /// <summary>
        /// Holds the EditText most recently focused or being saved. CBTestPageEntries_Focused and
        /// SaveChangedCBTest set it, and correctNumberAndUnit reads its Tag, so all three depend on
        /// it pointing at the field in use.
        /// </summary>
        EditText entry;
        RadioButton rbAc, rbDc;
        CheckBox chEasyMode;
        LinearLayout lnAc;

        Button btnAddToReport;
        Button btnDeleteReport;
        /// <summary>
        /// The date that SaveChangesOfCBTest stores. LoadData and the date picker callback keep it
        /// in step with the date text.
        /// </summary>
        DateTime testDateTime;
        /// <summary>
        /// A new dialog is built on every click of the delete button, and its two buttons are
        /// looked up and wired each time.
        /// </summary>
        Android.App.Dialog popupDeleteReportDialog;

        Button btnDeleteReportCancel;
        Button btnDeleteReportOk;

        /// <summary>
        /// Four adapters, one per unit family. Spinners of the same family share one adapter, so
        /// they always list the same units in the same order.
        /// </summary>
        private Android.Widget.ArrayAdapter adapterTimeArray;
        private Android.Widget.ArrayAdapter adapterVoltageArray;
        private Android.Widget.ArrayAdapter adapterFrequencyArray;
        private Android.Widget.ArrayAdapter adapterResistanceArray;

        /// <summary>
        /// The inflated root. OnGlobalLayout measures the window through it and clears focus on it.
        /// </summary>
        View view;
        /// <summary>
        /// True while the soft keyboard was last seen as shown. It limits the focus clearing in
        /// OnGlobalLayout to the first layout pass after the keyboard closes.
        /// </summary>
        bool hideShowSoftKeyboardFlag;
        /// <summary>
        /// Public so MyTouchListener can set it. Spinner_ItemSelected saves only when it is true.
        /// </summary>
        public bool spinnerTouched = false;

        /// <summary>
        /// Shared with the activity. It carries the report document docTestObject and the
        /// isExportReportPdf flag that addToReport lowers and raises.
        /// </summary>
        CBTestActivityData cBTestActivityData;

        /// <summary>
        /// The activity data is set as a field, not put in the Bundle, so it exists only on
        /// instances made through this factory.
        /// </summary>
        public static TestObjectFragment NewInstance(CBTestActivityData cBTestActivityData) => new TestObjectFragment
        {
            cBTestActivityData = cBTestActivityData,
            Arguments = new Bundle()
        };

        /// <summary>
        /// Only the base call runs here. All control lookup and wiring happens in OnCreateView.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Looks up every control, then wires and fills them. Any view id missing from the layout
        /// leaves its field null and fails later in ConstructorInit or InitApp.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false for attachToRoot returns the inflated tree without adding it to the
            // container; the fragment manager adds the returned view itself.
            view = inflater.Inflate(Resource.Layout.layout_cbTimingTest_TAB_TestObject_Android, container, false);
            /*
             * khai báo các control điều khiển
             */
            edtSerialNumber = view.FindViewById<EditText>(Resource.Id.edtSerialNumber);
            edtType = view.FindViewById<EditText>(Resource.Id.edtType);
            edtStation = view.FindViewById<EditText>(Resource.Id.edtStation);
            edtFeeder = view.FindViewById<EditText>(Resource.Id.edtFeeder);
            edtPhase = view.FindViewById<EditText>(Resource.Id.edtPhase);
            edtManufacturer = view.FindViewById<EditText>(Resource.Id.edtManufacturer);
            edtOpeningTimeTmin = view.FindViewById<EditText>(Resource.Id.edtOpeningTimeTmin);
            edtOpeningTimeTmax = view.FindViewById<EditText>(Resource.Id.edtOpeningTimeTmax);
            edtOpeningSyncTmin = view.FindViewById<EditText>(Resource.Id.edtOpeningSyncTmin);
            edtOpeningSyncTmax = view.FindViewById<EditText>(Resource.Id.edtOpeningSyncTmax);
            edtClosingTimeTmin = view.FindViewById<EditText>(Resource.Id.edtClosingTimeTmin);
            edtClosingTimeTmax = view.FindViewById<EditText>(Resource.Id.edtClosingTimeTmax);
            edtClosingSyncTmin = view.FindViewById<EditText>(Resource.Id.edtClosingSyncTmin);
            edtClosingSyncTmax = view.FindViewById<EditText>(Resource.Id.edtClosingSyncTmax);
            edtOpenCloseTimeTmin = view.FindViewById<EditText>(Resource.Id.edtOpenCloseTimeTmin);
            edtOpenCloseTimeTmax = view.FindViewById<EditText>(Resource.Id.edtOpenCloseTimeTmax);
            edtCloseOpenTimeTmin = view.FindViewById<EditText>(Resource.Id.edtCloseOpenTimeTmin);
            edtCloseOpenTimeTmax = view.FindViewById<EditText>(Resource.Id.edtCloseOpenTimeTmax);
            edtSupplyVoltage = view.FindViewById<EditText>(Resource.Id.edtSupplyVoltage);
            edtThreshold = view.FindViewById<EditText>(Resource.Id.edtThreshold);
            edtAc = view.FindViewById<EditText>(Resource.Id.edtAc);
            edtCBContactResistanceRmin = view.FindViewById<EditText>(Resource.Id.edtCBContactResistanceRmin);
            edtCBContactResistanceRmax = view.FindViewById<EditText>(Resource.Id.edtCBContactResistanceRmax);
            edtTestedBy = view.FindViewById<EditText>(Resource.Id.edtTestedBy);
            edtApprovedBy = view.FindViewById<EditText>(Resource.Id.edtApprovedBy);
            // The two radio buttons are kept exclusive by AC_Checked and DC_Checked rather than by
            // a group, each handler setting the other button.
            rbAc = view.FindViewById<RadioButton>(Resource.Id.rbAc);
            rbDc = view.FindViewById<RadioButton>(Resource.Id.rbDc);
            edtDateTimeCB = view.FindViewById<EditText>(Resource.Id.edtDateTimeCB);
            btnAddToReport = view.FindViewById<Button>(Resource.Id.btnAddToReport);
            btnDeleteReport = view.FindViewById<Button>(Resource.Id.btnDeleteReport);
            spOpeningTimeTminUnit = view.FindViewById<Spinner>(Resource.Id.spOpeningTimeTminUnit);
            spOpeningTimeTmaxUnit = view.FindViewById<Spinner>(Resource.Id.spOpeningTimeTmaxUnit);
            spOpeningSyncTminUnit = view.FindViewById<Spinner>(Resource.Id.spOpeningSyncTminUnit);
            spOpeningSyncTmaxUnit = view.FindViewById<Spinner>(Resource.Id.spOpeningSyncTmaxUnit);
            spClosingTimeTminUnit = view.FindViewById<Spinner>(Resource.Id.spClosingTimeTminUnit);
            spClosingTimeTmaxUnit = view.FindViewById<Spinner>(Resource.Id.spClosingTimeTmaxUnit);
            spClosingSyncTminUnit = view.FindViewById<Spinner>(Resource.Id.spClosingSyncTminUnit);
            spClosingSyncTmaxUnit = view.FindViewById<Spinner>(Resource.Id.spClosingSyncTmaxUnit);
            spOpenCloseTimeTminUnit = view.FindViewById<Spinner>(Resource.Id.spOpenCloseTimeTminUnit);
            spOpenCloseTimeTmaxUnit = view.FindViewById<Spinner>(Resource.Id.spOpenCloseTimeTmaxUnit);
            spCloseOpenTimeTminUnit = view.FindViewById<Spinner>(Resource.Id.spCloseOpenTimeTminUnit);
            spCloseOpenTimeTmaxUnit = view.FindViewById<Spinner>(Resource.Id.spCloseOpenTimeTmaxUnit);
            spSupplyVoltageUnit = view.FindViewById<Spinner>(Resource.Id.spSupplyVoltageUnit);
            spThresholdUnit = view.FindViewById<Spinner>(Resource.Id.spThresholdUnit);
            spAcUnit = view.FindViewById<Spinner>(Resource.Id.spAcUnit);
            spCBContactResistanceRmaxUnit = view.FindViewById<Spinner>(Resource.Id.spCBContactResistanceRmaxUnit);
            spCBContactResistanceRminUnit = view.FindViewById<Spinner>(Resource.Id.spCBContactResistanceRminUnit);
            // The row holding the frequency field and its unit spinner. AC_Checked shows it while
            // AC is checked and hides it otherwise.
            lnAc = view.FindViewById<LinearLayout>(Resource.Id.lnAc);
            chEasyMode = view.FindViewById<CheckBox>(Resource.Id.chEasyMode);

            // ConstructorInit attaches the adapters before InitApp calls LoadData, which selects
            // spinner positions. In the other order SetSelection would act on spinners with no
            // items.
            ConstructorInit();
            InitApp();

            // Registering here means OnGlobalLayout also runs after the first layout of this view,
            // when the keyboard flag is still false and nothing is cleared.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            return view;
        }
        // The method contains code for constructor
        void ConstructorInit()
        {
            // Taken from the controller each time the view is created, so a changed global setting
            // is picked up the next time this tab is built.
            GlobalSetting = SplashActivity.OwnerController.GlobalSetting;
            // Disposes the Content from any earlier view creation before replacing it, so creating
            // the view again does not keep the old one.
            if (CBTimingCorentDiffTime != null) CBTimingCorentDiffTime.Dispose();
            // The Content is rebuilt with the current GlobalSetting on every view creation; its
            // other arguments are fixed constants.
            CBTimingCorentDiffTime = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Time, null, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            // Setup the appropriate test type to allow the test controller to determine the correct functionality
            SplashActivity.OwnerController.TestType = SequencerTestTypes.CB;

            // Each adapter is built from a string-array resource with MainActivity.Instance as
            // context. The time and voltage adapters use the plain item layout for their
            // dropdowns, while frequency and resistance use the dropdown item layout.
            adapterTimeArray = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.CB_TimeArray, Android.Resource.Layout.SimpleSpinnerItem);
            adapterTimeArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerItem);

            adapterVoltageArray = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.CB_SourceVoltageArray, Android.Resource.Layout.SimpleSpinnerItem);
            adapterVoltageArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerItem);

            adapterFrequencyArray = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.CB_FrequencyArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterFrequencyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterResistanceArray = ArrayAdapter<string>.CreateFromResource(MainActivity.Instance, Resource.Array.CB_ResistanceArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterResistanceArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // The time spinners share one adapter, and the voltage and resistance pairs share one
            // each. Their item order must match the positions used by convertDataTONumberUnit and
            // correctNumberAndUnit.
            spOpeningTimeTminUnit.Adapter = adapterTimeArray;
            spOpeningTimeTmaxUnit.Adapter = adapterTimeArray;
            spOpeningSyncTminUnit.Adapter = adapterTimeArray;
            spOpeningSyncTmaxUnit.Adapter = adapterTimeArray;
            spClosingTimeTminUnit.Adapter = adapterTimeArray;
            spClosingTimeTmaxUnit.Adapter = adapterTimeArray;
            spClosingSyncTminUnit.Adapter = adapterTimeArray;
            spClosingSyncTmaxUnit.Adapter = adapterTimeArray;
            spOpenCloseTimeTminUnit.Adapter = adapterTimeArray;
            spOpenCloseTimeTmaxUnit.Adapter = adapterTimeArray;
            spCloseOpenTimeTminUnit.Adapter = adapterTimeArray;
            spCloseOpenTimeTmaxUnit.Adapter = adapterTimeArray;

            spSupplyVoltageUnit.Adapter = adapterVoltageArray;
            spThresholdUnit.Adapter = adapterVoltageArray;

            spAcUnit.Adapter = adapterFrequencyArray;

            spCBContactResistanceRminUnit.Adapter = adapterResistanceArray;
            spCBContactResistanceRmaxUnit.Adapter = adapterResistanceArray;
        }

        #region Method Detail

        /// <summary>
        /// The method initializes the controls in this fragment.
        /// </summary>
        void InitApp()
        {
            // The count 17 must match the cases in GetEntries. A higher count returns null and the
            // handler assignment throws.
            for (int id = 0; id < 17; id++)
            {
                // GetEntries covers the numeric fields only. The same focus handler is attached to
                // the text fields just below.
                var editText = GetEntries(id);
                // Every numeric field shares one handler, which records the text on focus and
                // validates and saves on focus loss.
                editText.FocusChange += CBTestPageEntries_Focused;
            }
            // The text fields are checked and saved the same way when they lose focus.
            foreach (EditText textField in new[] { edtSerialNumber, edtType, edtStation, edtFeeder, edtPhase, edtManufacturer, edtTestedBy, edtApprovedBy })
                textField.FocusChange += CBTestPageEntries_Focused;
            // These handlers are attached before LoadData runs, so the Checked values LoadData
            // sets raise them and sync the other radio button, the AC row and the template.
            rbAc.CheckedChange += AC_Checked;
            rbDc.CheckedChange += DC_Checked;
            chEasyMode.CheckedChange += ChEasyMode_CheckedChange;
            // Each click appends one more page. Pressing the button twice adds two pages, numbered
            // as two separate H1 headings.
            btnAddToReport.Click += (object sender, EventArgs args) => { addToReport(sender); };

            // Delete Report
            btnDeleteReport.Click += (object sender, EventArgs args) =>
            {
                // The dialog uses CBTestActivity.Instance as its context rather than the
                // fragment's activity field.
                popupDeleteReportDialog = new Android.App.Dialog(CBTestActivity.Instance);
                // FindViewById below looks up btnCancelReportCancel and btnCancelReportOk in this
                // layout, so both ids must exist in it or the Click assignments throw.
                popupDeleteReportDialog.SetContentView(Resource.Layout.popup_forward_blocking_test_export_report_pdf);
                popupDeleteReportDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                popupDeleteReportDialog.Show();
                // Set the width & height dialog
                popupDeleteReportDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                popupDeleteReportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                // The buttons belong to the dialog just built, so each click wires fresh button
                // objects and no handler is attached twice to the same button.
                btnDeleteReportCancel = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnCancelReportCancel);
                btnDeleteReportOk = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnCancelReportOk);
                btnDeleteReportCancel.Click += BtnDeleteReportCancel_Click;
                btnDeleteReportOk.Click += BtnDeleteReportOk_Click;
            };

            // Choose day when testing        
            edtDateTimeCB.Click += (object sender, EventArgs args) =>
            {
                  // The callback updates both the shown date and testDateTime but does not save.
                  // The picked date reaches the template on the next SaveChangesOfCBTest call,
                  // from any field losing focus or a touched spinner changing.
                  DatePickerFragment.NewInstance(delegate (DateTime time)
                  {
                      edtDateTimeCB.Text = time.ToShortDateString();
                      testDateTime = time;
                  }).Show(FragmentManager, DatePickerFragment.TAG);
            };

            // Every spinner gets its own listener object, but all of them set the same
            // spinnerTouched flag on this fragment.
            spOpeningTimeTminUnit.SetOnTouchListener(new MyTouchListener(this));
            spOpeningTimeTmaxUnit.SetOnTouchListener(new MyTouchListener(this));
            spOpeningSyncTminUnit.SetOnTouchListener(new MyTouchListener(this));
            spOpeningSyncTmaxUnit.SetOnTouchListener(new MyTouchListener(this));
            spClosingTimeTminUnit.SetOnTouchListener(new MyTouchListener(this));
            spClosingTimeTmaxUnit.SetOnTouchListener(new MyTouchListener(this));
            spClosingSyncTminUnit.SetOnTouchListener(new MyTouchListener(this));
            spClosingSyncTmaxUnit.SetOnTouchListener(new MyTouchListener(this));
            spOpenCloseTimeTminUnit.SetOnTouchListener(new MyTouchListener(this));
            spOpenCloseTimeTmaxUnit.SetOnTouchListener(new MyTouchListener(this));
            spCloseOpenTimeTminUnit.SetOnTouchListener(new MyTouchListener(this));
            spCloseOpenTimeTmaxUnit.SetOnTouchListener(new MyTouchListener(this));

            spSupplyVoltageUnit.SetOnTouchListener(new MyTouchListener(this));
            spThresholdUnit.SetOnTouchListener(new MyTouchListener(this));

            spAcUnit.SetOnTouchListener(new MyTouchListener(this));

            spCBContactResistanceRminUnit.SetOnTouchListener(new MyTouchListener(this));
            spCBContactResistanceRmaxUnit.SetOnTouchListener(new MyTouchListener(this));

            // All seventeen spinners share Spinner_ItemSelected, which saves the whole screen
            // rather than just the changed pair.
            spOpeningTimeTminUnit.ItemSelected += Spinner_ItemSelected; ;
            spOpeningTimeTmaxUnit.ItemSelected += Spinner_ItemSelected;
            spOpeningSyncTminUnit.ItemSelected += Spinner_ItemSelected;
            spOpeningSyncTmaxUnit.ItemSelected += Spinner_ItemSelected;
            spClosingTimeTminUnit.ItemSelected += Spinner_ItemSelected;
            spClosingTimeTmaxUnit.ItemSelected += Spinner_ItemSelected;
            spClosingSyncTminUnit.ItemSelected += Spinner_ItemSelected;
            spClosingSyncTmaxUnit.ItemSelected += Spinner_ItemSelected;
            spOpenCloseTimeTminUnit.ItemSelected += Spinner_ItemSelected;
            spOpenCloseTimeTmaxUnit.ItemSelected += Spinner_ItemSelected;
            spCloseOpenTimeTminUnit.ItemSelected += Spinner_ItemSelected;
            spCloseOpenTimeTmaxUnit.ItemSelected += Spinner_ItemSelected;

            spSupplyVoltageUnit.ItemSelected += Spinner_ItemSelected;
            spThresholdUnit.ItemSelected += Spinner_ItemSelected;

            spAcUnit.ItemSelected += Spinner_ItemSelected;

            spCBContactResistanceRminUnit.ItemSelected += Spinner_ItemSelected;
            spCBContactResistanceRmaxUnit.ItemSelected += Spinner_ItemSelected;       

            // Called last so every handler above is already attached when the loaded values are
            // set.
            LoadData();
        }

        // The method contains code for OK button on popup Cancel Report Test Object
        private void BtnDeleteReportOk_Click(object sender, EventArgs e)
        {
            // Closes the confirmation popup before the report is discarded.
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();

            // Deleting replaces the shared document with an empty one and restarts the heading
            // numbers. Pages added earlier are dropped.
            cBTestActivityData.docTestObject = new Syncfusion.Pdf.PdfDocument();
            // With all counters at zero, the next addToReport heading starts again at "1)".
            counterReport1 = counterReport2 = counterReport3 = 0;

            // A green alert confirms the deletion to the user.
            Com.Zenvafen.Alerter.Alerter.Create(CBTestActivity.Instance)
                  .SetTitle("Information")
                  .SetText("The report was Deleted from the list")
                  .SetBackgroundColorRes(Resource.Color.green_4caf50)
                  .Show();
        }

        // The method contains code for calcel button on popup Cancel Report Test Object
        private void BtnDeleteReportCancel_Click(object sender, EventArgs e)
        {
            // Cancel only closes the popup. The document and heading counters are kept.
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();
        }

        /// <summary>
        /// ItemSelected also fires when LoadData and the rescaling code call SetSelection. Saving
        /// waits until a spinner has been touched, so loading alone does not write to the template.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Saves all fields, not just the spinner that changed, through the same method used on
            // focus loss.
            if (spinnerTouched) SaveChangesOfCBTest();
        }

        /// <summary>
        /// Appends a new page summarising the test object to the shared report document. Each call
        /// adds another page and advances the H1 number.
        /// </summary>
        void addToReport(object sender)
        {
            // The flag stays false while pages are being added and is set to true only after
            // drawing finishes.
            cBTestActivityData.isExportReportPdf = false;
            // Pages are added to the shared document, not to a copy, so other tabs that use
            // cBTestActivityData.docTestObject see them.
            doc = cBTestActivityData.docTestObject;
            
            // Nội Dung File PDF//

            //Tạo các font
            PdfFont font = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Bold);
            // Bold 22 pt is for the instrument and section headings, regular 22 pt is created but
            // never drawn with, 18 pt is for sub-headings, and the 15 pt font below is for every
            // grid.
            PdfFont font1 = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Regular);
            PdfFont font2 = new PdfStandardFont(PdfFontFamily.Helvetica, 18, PdfFontStyle.Regular);
            // Bôi nền màu
            PdfSolidBrush brush = new PdfSolidBrush(Syncfusion.Drawing.Color.LightGray);
            // Text
            PdfTextElement element = new PdfTextElement();
            element.Text = "Instrument: CB Test";
            element.Font = font;

            // Draw the text
            PdfLayoutResult result = null;
            // Centers text both horizontally and vertically; every grid column below uses this
            // same format.
            PdfStringFormat format = new PdfStringFormat() { Alignment = PdfTextAlignment.Center, LineAlignment = PdfVerticalAlignment.Middle };
            PdfFont font3 = new PdfStandardFont(PdfFontFamily.Helvetica, 15);
            //Vẽ Bảng dữ liệu
            Syncfusion.Pdf.Grid.PdfGrid grid = new Syncfusion.Pdf.Grid.PdfGrid();
            Syncfusion.Pdf.Grid.PdfGridLayoutFormat layoutFormatGrid = new Syncfusion.Pdf.Grid.PdfGridLayoutFormat();
            layoutFormatGrid.Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate;
            Syncfusion.Pdf.Grid.PdfGrid grid1 = new Syncfusion.Pdf.Grid.PdfGrid();
            // Two layout chains are kept: "result" places the section titles and "result2" places
            // the grids. The fixed offsets added to each were tuned together, so changing a row
            // height or row count in one grid shifts it against its title.
            PdfPage page1 = doc.Pages.Add();
            // The first line goes at the page origin, and every later title is placed from the
            // bounds of the previous one.
            result = element.Draw(page1, Syncfusion.Drawing.PointF.Empty);          
            // On the first call after a reset this yields "1) Test Object"; the next call yields
            // "2) Test Object".
            element.Text = ReportHeader(LevelIncludeNumber.H1) + " Test Object";
            // Each title starts at the left edge of the previous one, 10 points below its bottom.
            result = element.Draw(result.Page, new Syncfusion.Drawing.PointF(result.Bounds.X, result.Bounds.Bottom + 10));
            element.Text = "Device";
            // From here on every title uses the 18 pt font, since element.Font is set back to
            // font2 before each later title.
            element.Font = font2;
            result = element.Draw(result.Page, new Syncfusion.Drawing.PointF(result.Bounds.X, result.Bounds.Bottom + 10));
           
            // Label column 150 points wide and value column 130. The same widths are reused in
            // each grid so the tables line up.
            grid.Columns.Add(2);
            grid.Columns[0].Width = 150;
            grid.Columns[1].Width = 130;
            grid.Columns[0].Format = format;
            grid.Columns[1].Format = format;
            grid.Style.Font = font3;          
        
            // Rows with an explicit 20-point height. With six rows the Device grid is about 120
            // points tall.
            Syncfusion.Pdf.Grid.PdfGridRow row1 = grid.Rows.Add();
            row1.Height = 20;  
            row1.Cells[0].Value = "Serial Number";
            row1.Cells[1].Value = edtSerialNumber.Text;
            // grid.Rows[0] is row1, so this shades the "Serial Number" label cell like the other
            // label cells.
            grid.Rows[0].Cells[0].Style.BackgroundBrush = brush;

            Syncfusion.Pdf.Grid.PdfGridRow row2 = grid.Rows.Add();
            row2.Height = 20;  
            row2.Cells[0].Value = "Type";
            row2.Cells[1].Value = edtType.Text;
            grid.Rows[1].Cells[0].Style.BackgroundBrush = brush;

            Syncfusion.Pdf.Grid.PdfGridRow row3 = grid.Rows.Add();
            row3.Height = 20;
            row3.Cells[0].Style.BackgroundBrush = brush; 
            row3.Cells[0].Value = "Station";
            row3.Cells[1].Value = edtStation.Text;

            Syncfusion.Pdf.Grid.PdfGridRow row4 = grid.Rows.Add();
            row4.Height = 20;
            row4.Cells[0].Style.BackgroundBrush = brush;  
            row4.Cells[0].Value = "Feeder/Bay";
            row4.Cells[1].Value = edtFeeder.Text;

            Syncfusion.Pdf.Grid.PdfGridRow row5 = grid.Rows.Add();
            row5.Height = 20;
            row5.Cells[0].Style.BackgroundBrush = brush;  
            row5.Cells[0].Value = "Phase";
            row5.Cells[1].Value = edtPhase.Text;

            Syncfusion.Pdf.Grid.PdfGridRow row6 = grid.Rows.Add();
            row6.Height = 20;            
            row6.Cells[0].Style.BackgroundBrush = brush;  
            row6.Cells[0].Value = "Manufacturer";
            row6.Cells[1].Value = edtManufacturer.Text;

            // Paginate lets a grid continue onto a new page if it runs past the bottom, and the
            // returned result then refers to that page.
            Syncfusion.Pdf.Grid.PdfGridLayoutFormat layoutFormat = new Syncfusion.Pdf.Grid.PdfGridLayoutFormat();
            layoutFormat.Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate;
            Syncfusion.Pdf.Grid.PdfGridLayoutResult result2 = null;
            // Offset 0 puts the first grid directly under the "Device" title. Later grids are
            // placed from the previous grid's bottom.
            result2 = grid.Draw(result.Page, new Syncfusion.Drawing.PointF(result.Bounds.X, result.Bounds.Bottom + 0), layoutFormat);

            element.Text = "Open Close Voltage Setting";
            element.Font = font2;
            // Assuming the six rows keep their 20-point height, the Device grid ends about 120
            // points below the Device title, so an offset of 135 puts this title about 15 points
            // under the grid.
            result = element.Draw(result.Page, new Syncfusion.Drawing.PointF(result.Bounds.X, result.Bounds.Bottom + 135));
            grid = new Syncfusion.Pdf.Grid.PdfGrid();
            grid.Style.Font = font3;
            grid.Columns.Add(2);
            grid.Columns[0].Width = 150;
            grid.Columns[1].Width = 130;
            grid.Columns[0].Format = format;
            grid.Columns[1].Format = format;
            Syncfusion.Pdf.Grid.PdfGridRow row7 = grid.Rows.Add();
            grid.Rows[0].Cells[0].Style.BackgroundBrush = brush;
            row7.Cells[0].Value = "Supply Voltage";
            // The unit text comes straight from the spinner's selected label, so SelectedItem must
            // be set, which LoadData ensures through SetSelection.
            row7.Cells[1].Value = edtSupplyVoltage.Text + " " + spSupplyVoltageUnit.SelectedItem.ToString();

            Syncfusion.Pdf.Grid.PdfGridRow row8 = grid.Rows.Add();
            row8.Cells[0].Value = "AC";
            // When AC is checked the row shows the frequency and its unit; otherwise it shows an
            // empty box.
            if (rbAc.Checked)
                row8.Cells[1].Value = edtAc.Text + " " + spAcUnit.SelectedItem.ToString();
            else
                row8.Cells[1].Value = "□";

            grid.Rows[1].Cells[0].Style.BackgroundBrush = brush;
            Syncfusion.Pdf.Grid.PdfGridRow row9 = grid.Rows.Add();
            row9.Cells[0].Value = "DC";
            // The DC row shows a filled box when DC is checked and an empty box otherwise, so a
            // report always marks one of the two rows.
            if (rbDc.Checked)
                row9.Cells[1].Value = "■";
            else
                row9.Cells[1].Value = "□";

            grid.Rows[2].Cells[0].Style.BackgroundBrush = brush;
            // These three rows have no set height and use the grid's default, which is why the
            // offsets for the next title and grid differ from the Device section.
            result2 = grid.Draw(result2.Page, new Syncfusion.Drawing.PointF(result2.Bounds.X, result2.Bounds.Bottom + 40));

            element.Text = "Operation Time";
            element.Font = font2;
            // Placed 90 points under the "Open Close Voltage Setting" title, to clear its
            // three-row grid.
            result = element.Draw(result.Page, new Syncfusion.Drawing.PointF(result.Bounds.X, result.Bounds.Bottom + 90));
            grid = new Syncfusion.Pdf.Grid.PdfGrid();
            grid.Style.Font = font3;
            grid.Columns.Add(3);
            grid.Columns[0].Width = 150;
            grid.Columns[1].Width = 130;
            grid.Columns[2].Width = 130;
            grid.Columns[0].Format = format;
            grid.Columns[1].Format = format;
            grid.Columns[2].Format = format;
            // A header row labels the min and max columns; its first cell is left blank above the
            // row labels.
            grid.Headers.Add(1);
            Syncfusion.Pdf.Grid.PdfGridRow header = grid.Headers[0];

            header.Cells[0].Value = "";
            header.Cells[1].Value = "T min";
            header.Cells[2].Value = "T max";
            header.Style.BackgroundBrush = brush;
            header.Style.Font = font3;
            // Each row joins the number text and unit label for the minimum and maximum, for
            // example "25 ms".
            Syncfusion.Pdf.Grid.PdfGridRow hrow1 = grid.Rows.Add();
            hrow1.Cells[0].Value = "Opening Time";
            hrow1.Cells[1].Value = edtOpeningTimeTmin.Text + " " + spOpeningTimeTminUnit.SelectedItem.ToString();
            hrow1.Cells[2].Value = edtOpeningTimeTmax.Text + " " + spOpeningTimeTmaxUnit.SelectedItem.ToString();
            hrow1.Cells[0].Style.BackgroundBrush = brush;

            Syncfusion.Pdf.Grid.PdfGridRow hrow2 = grid.Rows.Add();
            hrow2.Cells[0].Value = "Opening Sync";
            hrow2.Cells[1].Value = edtOpeningSyncTmin.Text + " " + spOpeningSyncTminUnit.SelectedItem.ToString();
            hrow2.Cells[2].Value = edtOpeningSyncTmax.Text + " " + spOpeningSyncTmaxUnit.SelectedItem.ToString();
            hrow2.Cells[0].Style.BackgroundBrush = brush;

            Syncfusion.Pdf.Grid.PdfGridRow hrow3 = grid.Rows.Add();
            hrow3.Cells[0].Value = "Closing Time";
            hrow3.Cells[1].Value = edtClosingTimeTmin.Text + " " + spClosingTimeTminUnit.SelectedItem.ToString(); 
            hrow3.Cells[2].Value = edtClosingTimeTmax.Text + " " + spClosingTimeTmaxUnit.SelectedItem.ToString(); 
            hrow3.Cells[0].Style.BackgroundBrush = brush;

            Syncfusion.Pdf.Grid.PdfGridRow hrow4 = grid.Rows.Add();
            hrow4.Cells[0].Style.BackgroundBrush = brush;
            hrow4.Cells[0].Value = "Closing Sync";
            hrow4.Cells[1].Value = edtClosingSyncTmin.Text + " " + spClosingSyncTminUnit.SelectedItem.ToString(); 
            hrow4.Cells[2].Value = edtClosingSyncTmax.Text + " " + spClosingSyncTmaxUnit.SelectedItem.ToString(); 
          
            Syncfusion.Pdf.Grid.PdfGridRow hrow5 = grid.Rows.Add();
            hrow5.Cells[0].Style.BackgroundBrush = brush;
            hrow5.Cells[0].Value = "Open-Close Time";
            hrow5.Cells[1].Value = edtOpenCloseTimeTmin.Text + " " + spOpenCloseTimeTminUnit.SelectedItem.ToString(); 
            hrow5.Cells[2].Value = edtOpenCloseTimeTmax.Text + " " + spOpenCloseTimeTmaxUnit.SelectedItem.ToString(); 
                
            Syncfusion.Pdf.Grid.PdfGridRow hrow6 = grid.Rows.Add();
            hrow6.Cells[0].Style.BackgroundBrush = brush;
            hrow6.Cells[0].Value = "Close-Open Time";
            hrow6.Cells[1].Value = edtCloseOpenTimeTmin.Text + " " + spCloseOpenTimeTminUnit.SelectedItem.ToString();
            hrow6.Cells[2].Value = edtCloseOpenTimeTmax.Text + " " + spCloseOpenTimeTmaxUnit.SelectedItem.ToString(); 

            // 45 points under the voltage grid, leaving room for the "Operation Time" title.
            result2 = grid.Draw(result2.Page, new Syncfusion.Drawing.PointF(result2.Bounds.X, result2.Bounds.Bottom + 45));

            element.Text = "Resistance";
            element.Font = font2;
            // 180 points under the "Operation Time" title, to clear a header plus six rows.
            result = element.Draw(result.Page, new Syncfusion.Drawing.PointF(result.Bounds.X, result.Bounds.Bottom + 180));             
            grid = new Syncfusion.Pdf.Grid.PdfGrid();
            grid.Style.Font = font3;
            grid.Columns.Add(3);
            grid.Columns[0].Width = 150;
            grid.Columns[1].Width = 130;
            grid.Columns[2].Width = 130;
            grid.Columns[0].Format = format;
            grid.Columns[1].Format = format;
            grid.Columns[2].Format = format;
            // Unlike the first header, the label cell of this header is not given a value.
            grid.Headers.Add(1);
            Syncfusion.Pdf.Grid.PdfGridRow header2 = grid.Headers[0];        
            header2.Cells[1].Value = "R min";
            header2.Cells[2].Value = "R max";
            header2.Style.BackgroundBrush = brush;
            header2.Style.Font = font3;

            Syncfusion.Pdf.Grid.PdfGridRow row20 = grid.Rows.Add();
            row20.Cells[0].Style.BackgroundBrush = brush;
            row20.Cells[0].Value = "Contact Resistance";
            row20.Cells[1].Value = edtCBContactResistanceRmin.Text + " " + spCBContactResistanceRminUnit.SelectedItem.ToString();
            row20.Cells[2].Value = edtCBContactResistanceRmax.Text + " " + spCBContactResistanceRmaxUnit.SelectedItem.ToString();

            // Same 45-point gap as between the voltage and time grids.
            result2 = grid.Draw(result2.Page, new Syncfusion.Drawing.PointF(result2.Bounds.X, result2.Bounds.Bottom + 45));

            element.Text = "Tested By";
            element.Font = font2;
            // 75 points under the "Resistance" title, to clear its header and single row.
            result = element.Draw(result.Page, new Syncfusion.Drawing.PointF(result.Bounds.X, result.Bounds.Bottom + 75));
            grid = new Syncfusion.Pdf.Grid.PdfGrid();
            grid.Columns.Add(2);
            grid.Columns[0].Width = 150;
            grid.Columns[1].Width = 130;
            grid.Columns[0].Format = format;
            grid.Columns[1].Format = format;
            grid.Style.Font = font3;
            Syncfusion.Pdf.Grid.PdfGridRow gridr1 = grid.Rows.Add();
            gridr1.Height = 20;
            gridr1.Cells[0].Value = "Tested By";
            gridr1.Cells[0].Style.BackgroundBrush = brush;
            gridr1.Cells[1].Value = edtTestedBy.Text;
            Syncfusion.Pdf.Grid.PdfGridRow gridr2 = grid.Rows.Add();
            gridr2.Height = 20;
            gridr2.Cells[0].Value = "Approved By";
            gridr2.Cells[0].Style.BackgroundBrush = brush;
            gridr2.Cells[1].Value = edtApprovedBy.Text;
            Syncfusion.Pdf.Grid.PdfGridRow gridr3 = grid.Rows.Add();
            gridr3.Height = 20;
            gridr3.Cells[0].Value = "Date";
            gridr3.Cells[0].Style.BackgroundBrush = brush;
            // Prints the shown date text, not testDateTime, so the report matches what the field
            // displays.
            gridr3.Cells[1].Value = edtDateTimeCB.Text;
            // The signature grid ends the page. Anything drawn after it would continue from
            // result2.
            result2 = grid.Draw(result2.Page, new Syncfusion.Drawing.PointF(result2.Bounds.X, result2.Bounds.Bottom + 55));

            // The confirmation is shown before the flag is set back to true.
            Com.Zenvafen.Alerter.Alerter.Create(CBTestActivity.Instance)
                   .SetTitle("Information")
                   .SetText("The report was added to the list")
                   .SetBackgroundColorRes(Resource.Color.green_4caf50)
                   .Show();
            
            // Raised only once every grid has been drawn, so an exception part way through leaves
            // the flag false.
            cBTestActivityData.isExportReportPdf = true;
        }

        /// <summary>
        /// Fills the controls from the template. The spinners show stored base-unit values rescaled
        /// by convertDataTONumberUnit, and setting the radio buttons and check box raises their
        /// change handlers, which write back to the template.
        /// </summary>
        public void LoadData()
        {
            // The plain text fields are copied as stored, with no conversion.
            edtSerialNumber.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.SerialNumber;
            edtType.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Type;
            edtStation.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Station;
            edtFeeder.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Feeder_Bay;
            edtPhase.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Phase;
            edtManufacturer.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Manufacturer;

            edtTestedBy.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.TestedBy;
            edtApprovedBy.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.ApprovedBy;
            // The shown date uses the current culture's short date format. testDateTime keeps the
            // full value for saving.
            edtDateTimeCB.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.TestDateTime.ToShortDateString();
            testDateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.TestDateTime;

            // Each time value is stored in seconds and split into a number and a unit position,
            // for example 0.025 seconds becomes "25" at position 1.
            load(edtOpeningTimeTmin, spOpeningTimeTminUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Tmin, "s");
            load(edtOpeningTimeTmax, spOpeningTimeTmaxUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Tmax, "s");

            load(edtOpeningSyncTmin, spOpeningSyncTminUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Sync_Tmin, "s");
            load(edtOpeningSyncTmax, spOpeningSyncTmaxUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Sync_Tmax, "s");

            load(edtClosingTimeTmin, spClosingTimeTminUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Tmin, "s");
            load(edtClosingTimeTmax, spClosingTimeTmaxUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Tmax, "s");

            load(edtClosingSyncTmin, spClosingSyncTminUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Sync_Tmin, "s");
            load(edtClosingSyncTmax, spClosingSyncTmaxUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Sync_Tmax, "s");

            load(edtOpenCloseTimeTmin, spOpenCloseTimeTminUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_C_Tmin, "s");
            load(edtOpenCloseTimeTmax, spOpenCloseTimeTmaxUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_C_Tmax, "s");

            load(edtCloseOpenTimeTmin, spCloseOpenTimeTminUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_O_Tmin, "s");
            load(edtCloseOpenTimeTmax, spCloseOpenTimeTmaxUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_O_Tmax, "s");

            // Resistances are stored in ohms and converted with the same routine as the times.
            load(edtCBContactResistanceRmin, spCBContactResistanceRminUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_Resis_Rmin, "Ω");
            load(edtCBContactResistanceRmax, spCBContactResistanceRmaxUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_Resis_Rmax, "Ω");

            // Supply voltage is stored in volts. The frequency line below is loaded even when DC
            // is selected, so its value survives a switch back to AC.
            load(edtSupplyVoltage, spSupplyVoltageUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.VoltageValue, "V");
            load(edtAc, spAcUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Freq, "Hz");

            load(edtThreshold, spThresholdUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.VoltageValueThreshold, "V");

            // Setting Checked raises AC_Checked or DC_Checked, which unchecks the other button,
            // sets IsDC and, for AC, shows the frequency row.
            if (SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.IsDC)
            {
                rbDc.Checked = true;
            }
            else
            {
                rbAc.Checked = true;
            }

            // Setting the check box raises ChEasyMode_CheckedChange, which writes the same value
            // back to the template.
            if (SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode)
            {
                chEasyMode.Checked = true;
            }
            else
            {
                chEasyMode.Checked = false;
            }
        }

        /// <summary>
        /// This method handles data and unit of edit data.
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="label"></param>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        private void load(EditText entry, Spinner label, double value, string unit)
        {
            // Time values start from seconds, resistance from ohms, voltage from volts and
            // frequency from hertz.
            Tuple<string, int> numberAndUnit = convertDataTONumberUnit(value, unit);
            // The text is the unrounded number from convertDataTONumberUnit.
            entry.Text = numberAndUnit.Item1;
            // SetSelection raises ItemSelected, which saves only if a spinner has already been
            // touched.
            label.SetSelection(numberAndUnit.Item2);
        }



        /// <summary>
        /// This method is applied to create header for report - Export to PDF. 
        /// </summary>
        private string ReportHeader(LevelIncludeNumber level)
        {
            // Each call advances the counter for its level and builds the label from the higher
            // counters. For example, H1 twice gives "1)" then "2)", and H2 then gives "2-1)".
            // counterReport2 is not reset when H1 advances, so a later H2 continues, for example
            // "3-2)".
            switch (level)
            {
                case LevelIncludeNumber.H1:
                    counterReport1++;
                    return counterReport1.ToString() + ")";
                case LevelIncludeNumber.H2:
                    counterReport2++;
                    return counterReport1.ToString() + "-" + counterReport2.ToString() + ")";
                case LevelIncludeNumber.H3:
                    counterReport3++;
                    return counterReport1.ToString() + "-" + counterReport2.ToString() + "-" + counterReport3.ToString() + ")";
                default:
                    // Any other level returns null, which would print as an empty heading number.
                    return null;
            }

        }

        #endregion

        #region Event Handle Detail

        /// <summary>
        /// This is event that handles the FocusChanged trigged on all entry controls.
        /// </summary>
        private void CBTestPageEntries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            // Set on both focus gain and loss, so on loss it already points at the field about to
            // be validated.
            entry = sender as EditText;

            if (e.HasFocus)
            {
                // Remembers the text as it was on gaining focus. SaveChangedCBTest and
                // correctNumberAndUnit restore this when the new input is blank or out of range.
                entry.Tag = entry.Text;
            }
            else
            {
                // Focus loss is the only point where a typed value is checked, rescaled and
                // stored.
                SaveChangedCBTest(sender, e);
            }
        }

        /// <summary>
        /// The event handles the logic when AC button is checked.
        /// </summary>
        private void AC_Checked(object sender, EventArgs e)
        {
            // The AC and DC handlers each set the other button opposite. The AC frequency row is
            // shown only while AC is checked.
            if ((sender as RadioButton).Checked)
            {
                // Unchecking DC raises DC_Checked with DC not checked, which sets AC checked; AC
                // is already checked, so the pair settles.
                rbDc.Checked = false;
                lnAc.Visibility = ViewStates.Visible;
                // IsDC is written at once, without waiting for a full save.
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.IsDC = false;
            }
            else
            {
                rbDc.Checked = true;
                // Gone removes the AC row from layout entirely rather than just hiding its
                // contents.
                lnAc.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The event handles the logic when DC button is checked.
        /// </summary>
        private void DC_Checked(object sender, EventArgs e)
        {
            // Unlike the AC handler, this does not change the AC row's visibility. That is done by
            // the AC handler when AC becomes unchecked.
            if ((sender as RadioButton).Checked)
            {
                // Unchecking AC raises AC_Checked, which is the handler that hides the frequency
                // row.
                rbAc.Checked = false;
                // As in the AC handler, only IsDC is written here; other fields are stored on the
                // next full save.
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.IsDC = true;
            }
            else
            {
                rbAc.Checked = true;
            }
        }

        private void ChEasyMode_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Writes the flag directly to the template on every change, including the change
            // LoadData makes.
            if ((sender as CheckBox).Checked)
            {
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode = true;
            }
            else
            {
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode = false;
            }
        }
        /// <summary>
        /// This event is triggered when the Entry loses the focus, is used to check if the information is correct. If it is false, the method will correct its information
        /// </summary>
        private async void SaveChangedCBTest(object sender, EventArgs e)
        {
            // This also sets the shared "entry" field that correctNumberAndUnit reads on overflow,
            // so it must stay before the conversions below.
            entry = sender as EditText;         
            
            // The handler is only attached to EditText controls, but a sender of any other type
            // would end the save here.
            if (entry == null)
                return;



            // This list must match the text fields wired in InitApp. A field listed there but not
            // here would be run through the numeric revert rules instead.
            if (entry == edtSerialNumber || entry == edtType || entry == edtStation || entry == edtFeeder || entry == edtPhase || entry == edtManufacturer || entry == edtTestedBy || entry == edtApprovedBy)
            {
                // Text fields only revert when they hold nothing but whitespace. An empty text
                // field is kept as empty.
                if (!string.IsNullOrEmpty(entry.Text) && entry.Text.Trim().Length == 0)
                {
                    // Tag holds the text from when the field gained focus, so the whitespace is
                    // replaced with that earlier value.
                    entry.Text = entry.Tag.ToString();
                }

            }
            else

            {
                // Numeric fields revert on blank text or a lone "-" or ".", so the conversion
                // below always sees the last accepted value instead.
                if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
                {
                    // For example, clearing a field that held "25" and leaving it restores "25"
                    // before any conversion.
                    entry.Text = entry.Tag.ToString();
                }
            }

            // Each branch rescales the edited field with its own spinner's current position and
            // writes both back. For example, "2500" at position 1 becomes "2.50" at position 2, so
            // the field and unit change together.
            if (entry == edtClosingTimeTmin)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtClosingTimeTmin.Text, spClosingTimeTminUnit.SelectedItemPosition, "s");
                edtClosingTimeTmin.Text = tupleEplpateDataIsCorrect.Item1;
                // SetSelection raises ItemSelected, which may save before the save at the end of
                // this method; both writes store the same screen.
                spClosingTimeTminUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtClosingTimeTmax)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtClosingTimeTmax.Text, spClosingTimeTmaxUnit.SelectedItemPosition, "s");
                edtClosingTimeTmax.Text = tupleEplpateDataIsCorrect.Item1;
                spClosingTimeTmaxUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtCloseOpenTimeTmin)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtCloseOpenTimeTmin.Text, spCloseOpenTimeTminUnit.SelectedItemPosition, "s");
                edtCloseOpenTimeTmin.Text = tupleEplpateDataIsCorrect.Item1;
                spCloseOpenTimeTminUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtCloseOpenTimeTmax)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtCloseOpenTimeTmax.Text, spCloseOpenTimeTmaxUnit.SelectedItemPosition, "s");
                edtCloseOpenTimeTmax.Text = tupleEplpateDataIsCorrect.Item1;
                spCloseOpenTimeTmaxUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtClosingSyncTmin)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtClosingSyncTmin.Text, spClosingSyncTminUnit.SelectedItemPosition, "s");
                edtClosingSyncTmin.Text = tupleEplpateDataIsCorrect.Item1;
                spClosingSyncTminUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtClosingSyncTmax)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtClosingSyncTmax.Text, spClosingSyncTmaxUnit.SelectedItemPosition, "s");
                edtClosingSyncTmax.Text = tupleEplpateDataIsCorrect.Item1;
                spClosingSyncTmaxUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtOpeningTimeTmin)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtOpeningTimeTmin.Text, spOpeningTimeTminUnit.SelectedItemPosition, "s");
                edtOpeningTimeTmin.Text = tupleEplpateDataIsCorrect.Item1;
                spOpeningTimeTminUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtOpeningTimeTmax)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtOpeningTimeTmax.Text, spOpeningTimeTmaxUnit.SelectedItemPosition, "s");
                edtOpeningTimeTmax.Text = tupleEplpateDataIsCorrect.Item1;
                spOpeningTimeTmaxUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtOpeningSyncTmin)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtOpeningSyncTmin.Text, spOpeningSyncTminUnit.SelectedItemPosition, "s");
                edtOpeningSyncTmin.Text = tupleEplpateDataIsCorrect.Item1;
                spOpeningSyncTminUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtOpeningSyncTmax)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtOpeningSyncTmax.Text, spOpeningSyncTmaxUnit.SelectedItemPosition, "s");
                edtOpeningSyncTmax.Text = tupleEplpateDataIsCorrect.Item1;
                spOpeningSyncTmaxUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtOpenCloseTimeTmin)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtOpenCloseTimeTmin.Text, spOpenCloseTimeTminUnit.SelectedItemPosition, "s");
                edtOpenCloseTimeTmin.Text = tupleEplpateDataIsCorrect.Item1;
                spOpenCloseTimeTminUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtOpenCloseTimeTmax)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtOpenCloseTimeTmax.Text, spOpenCloseTimeTmaxUnit.SelectedItemPosition, "s");
                edtOpenCloseTimeTmax.Text = tupleEplpateDataIsCorrect.Item1;
                spOpenCloseTimeTmaxUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtCBContactResistanceRmin)
            {
                // Resistances use the "Ω" base unit, whose unit count of 4 lets the position reach
                // 3 before a large value reverts.
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtCBContactResistanceRmin.Text, spCBContactResistanceRminUnit.SelectedItemPosition, "Ω");
                edtCBContactResistanceRmin.Text = tupleEplpateDataIsCorrect.Item1;
                spCBContactResistanceRminUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtCBContactResistanceRmax)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtCBContactResistanceRmax.Text, spCBContactResistanceRmaxUnit.SelectedItemPosition, "Ω");
                edtCBContactResistanceRmax.Text = tupleEplpateDataIsCorrect.Item1;
                spCBContactResistanceRmaxUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtSupplyVoltage)
            {
                // Voltages use "V", whose unit count of 3 allows positions up to 2 when stepping
                // up.
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtSupplyVoltage.Text, spSupplyVoltageUnit.SelectedItemPosition, "V");
                edtSupplyVoltage.Text = tupleEplpateDataIsCorrect.Item1;
                spSupplyVoltageUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtThreshold)
            {
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtThreshold.Text, spThresholdUnit.SelectedItemPosition, "V");
                edtThreshold.Text = tupleEplpateDataIsCorrect.Item1;
                spThresholdUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }
            else if (entry == edtAc)
            {
                // Frequency uses "Hz", whose unit count of 2 allows positions up to 1 when
                // stepping up.
                Tuple<string, int> tupleEplpateDataIsCorrect = correctNumberAndUnit(edtAc.Text, spAcUnit.SelectedItemPosition, "Hz");
                edtAc.Text = tupleEplpateDataIsCorrect.Item1;
                spAcUnit.SetSelection(tupleEplpateDataIsCorrect.Item2);
            }

            // Saves all fields, not just the edited one, so the template always matches the whole
            // screen.
            SaveChangesOfCBTest();
        }

        /// <summary>
        /// The method contains the combination code for the SaveChanged method.
        /// </summary>
        public void SaveChangesOfCBTest()
        {
            // Marks the template as the CB test type on every save, so any save from this tab also
            // sets its type.
            SplashActivity.OwnerController.TestTemplate.TemplateType = QuareLia.TestTemplateTypes.CBTest;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.SerialNumber = edtSerialNumber.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Type = edtType.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Station = edtStation.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Feeder_Bay = edtFeeder.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Phase = edtPhase.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Manufacturer = edtManufacturer.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.TestedBy = edtTestedBy.Text;
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.ApprovedBy = edtApprovedBy.Text;
            // The date is taken from testDateTime, which is set by LoadData and the date picker,
            // not from the date text shown.
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.TestDateTime = testDateTime;

            // Each time pair becomes seconds through the unit label's first character; for example
            // "25" with a label starting "m" gives 0.025.
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Tmin = changeToNumber(edtOpeningTimeTmin.Text, spOpeningTimeTminUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Tmax = changeToNumber(edtOpeningTimeTmax.Text, spOpeningTimeTmaxUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Sync_Tmin = changeToNumber(edtOpeningSyncTmin.Text, spOpeningSyncTminUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_Sync_Tmax = changeToNumber(edtOpeningSyncTmax.Text, spOpeningSyncTmaxUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Tmin = changeToNumber(edtClosingTimeTmin.Text, spClosingTimeTminUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Tmax = changeToNumber(edtClosingTimeTmax.Text, spClosingTimeTmaxUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Sync_Tmin = changeToNumber(edtClosingSyncTmin.Text, spClosingSyncTminUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_Sync_Tmax = changeToNumber(edtClosingSyncTmax.Text, spClosingSyncTmaxUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_C_Tmin = changeToNumber(edtOpenCloseTimeTmin.Text, spOpenCloseTimeTminUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_O_C_Tmax = changeToNumber(edtOpenCloseTimeTmax.Text, spOpenCloseTimeTmaxUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_O_Tmin = changeToNumber(edtCloseOpenTimeTmin.Text, spCloseOpenTimeTminUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_C_O_Tmax = changeToNumber(edtCloseOpenTimeTmax.Text, spCloseOpenTimeTmaxUnit.SelectedItem.ToString());


            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_Resis_Rmin = changeToNumber(edtCBContactResistanceRmin.Text, spCBContactResistanceRminUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.CB_Resis_Rmax = changeToNumber(edtCBContactResistanceRmax.Text, spCBContactResistanceRmaxUnit.SelectedItem.ToString());

            // The threshold is written last, separately, because it has its own empty-text rule.
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.VoltageValue = changeToNumber(edtSupplyVoltage.Text, spSupplyVoltageUnit.SelectedItem.ToString());

            // Only one of the two radio buttons is expected to be checked. If neither is checked,
            // IsDC keeps its previous value.
            if (rbAc.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.IsDC = false;
            else if (rbDc.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.IsDC = true;

            // The check box state is written again here even though its change handler already
            // stored it.
            if (chEasyMode.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode = true;
            else
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode = false;



            // Frequency is stored even while DC is selected, keeping the hidden field's value.
            SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.Freq = changeToNumber(edtAc.Text, spAcUnit.SelectedItem.ToString());

            // An empty threshold leaves the stored threshold unchanged, while the other numeric
            // fields store 0 for empty text.
            if (!string.IsNullOrEmpty(edtThreshold.Text))
            {
                // A threshold typed as "-" or "." would reach changeToNumber here and be stored as
                // 0.
                SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.VoltageValueThreshold = changeToNumber(edtThreshold.Text, spThresholdUnit.SelectedItem.ToString());
            }           
        }

        /// <summary>
        /// This method handles data and unit of edit data.
        /// </summary>
        /// <param name="EntryNumber"></param>
        /// <param name="Entryunit"></param>
        public double changeToNumber(string EntryNumber, string Entryunit)
        {
            // A one-character label has no prefix. Any unknown first character also falls through
            // to a factor of 1.
            if (Entryunit.Length > 1)
                Entryunit = Entryunit.Substring(0, 1);
            else
                Entryunit = "";

            // Multiplier from the shown unit to the base unit.
            double factor;

            switch (Entryunit)
            {
                // Matches only when the label's first character is this exact micro sign; a label
                // using another mu character would fall to the default factor of 1.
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
                    // For example "Hz" gives "H", which matches no case, so frequency values are
                    // never scaled.
                    factor = 1;
                    break;
            }

            if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == ".")
                EntryNumber = "0";

            return Convert.ToDouble(EntryNumber) * factor;
        }

        /// <summary>
        /// This method handles data and unit of edit data.
        /// </summary>
        /// <param name="EntryNumber"></param>
        /// <param name="unit"></param>
        public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
        {
            // position starts at the index of the base unit in the spinner list, and unitCount
            // sets how many rescaling passes run.
            int position = 0;
            int unitCount = 0;
            switch (unit)
            {
                case "s":
                    // For "s" the base unit sits at index 2. For example, 0.025 steps down once to
                    // 25 at position 1, and 1500 with "V" steps up once to 1.5 at position 3.
                    unitCount = 4;
                    position = 2;
                    break;
                case "V":
                    unitCount = 3;
                    position = 2;
                    break;
                case "Hz":
                    unitCount = 2;
                    position = 1;
                    break;
                // "A" is handled here though no field on this tab passes it.
                case "A":
                    unitCount = 3;
                    position = 2;
                    break;
                case "Ω":
                    unitCount = 4;
                    position = 2;
                    break;
                // An unknown unit gives position 0 and unitCount 0, so only one pass runs.
                default:
                    break;
            }
            // The loop runs unitCount + 1 times, with no bound check on position. Zero and
            // negative values are never rescaled, so they stay at the base position.
            for (int i = 0; i <= unitCount; i++)
            {
                // A value at or above 1000 is divided by 1000 and moved one unit up. The result is
                // at least 1, so the down-step in the same pass never undoes it.
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
                    position++;
                }
                // A value between 0 and 1 is multiplied by 1000 and moved one unit down; for
                // example 0.000002 seconds takes two passes to become 2 at position 0.
                if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) * 1000;
                    position--;
                }
            }
            // Unlike correctNumberAndUnit, this text is not rounded, so a stored value can show
            // many decimals.
            return new Tuple<string, int>(EntryNumber.ToString(), position);
        }

        /// <summary>
        /// This method handles data and unit of edit data.
        /// </summary>
        /// <param name="EntryNumber"></param>
        /// <param name="position"></param>
        /// <param name="BaseUnit"></param>
        public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {
            // Same unit counts as convertDataTONumberUnit, so both routines agree on how many
            // units each family has.
            int unitCount = 0;
            switch (BaseUnit)
            {
                case "s":
                    unitCount = 4;
                    break;
                case "V":
                    unitCount = 3;
                    break;
                case "Hz":
                    unitCount = 2;
                    break;
                case "A":
                    unitCount = 3;
                    break;
                case "Ω":
                    unitCount = 4;
                    break;

                default:
                    break;
            }

            // One pass per allowed step, so text needing more steps than unitCount + 1 ends partly
            // scaled.
            for (int i = 0; i <= unitCount; i++)
            {
                // Steps one prefix up per pass. The "unitCount - 1" bound keeps the result
                // inside the unit list. When no larger prefix is left, the text reverts to what
                // the field held when it gained focus.
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    // For "s", unitCount is 4, so a value can step up only while the position is
                    // below 3; "5000" at position 3 reverts to the Tag text.
                    if (position < unitCount - 1)
                    {
                        // Scaling rounds to two decimals. For example, "1500" at position 1
                        // becomes "1.50" at position 2, and "0.5" at position 2 becomes "500.00"
                        // at position 1.
                        EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position++;
                    }
                    else
                    {
                        // This reads the Tag of the shared "entry" field, not of the field being
                        // converted. Callers must set "entry" to that field first, as
                        // SaveChangedCBTest does.
                        EntryNumber = entry.Tag.ToString();
                        // After a revert no further scaling happens, and the original position is
                        // returned with the restored text.
                        break;
                    }
                }
                // The "< 1" test also catches zero and negative values. With zero, every step down
                // multiplies by 1000 and leaves it at zero until position 0, so zero always ends
                // as "0" at the default unit position.
                if (Convert.ToDouble(EntryNumber) < 1)
                {
                    // Negative text steps down as well; for example "-5" at position 2 becomes
                    // "-5000.00" at 1, then "-5000000.00" at 0, and the next pass clears it to "0"
                    // at the base position.
                    if (position > 0)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position--;
                    }
                    else
                    {
                        // The value is below the smallest prefix, so it is cleared to zero and the
                        // spinner goes back to the base-unit position, the same default that
                        // convertDataTONumberUnit starts from.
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

                            default:
                                break;
                        }
                        break;
                    }
                }
            }
            // Item1 is the text to show and Item2 the spinner position to select. Text that needed
            // no scaling is returned unchanged, with no rounding.
            return new Tuple<string, int>(EntryNumber, position);
        }

        /// <summary>
        /// Maps indices 0 to 16 to the numeric fields that get focus handling; the text fields get
        /// theirs in InitApp.
        /// </summary>
        private EditText GetEntries(int i)
        {
            // The order of these indices is only used for wiring; any field added here needs a
            // higher index and a matching loop bound in InitApp.
            switch (i)
            {
                case 0:
                    return edtOpeningTimeTmin;
                case 1:
                    return edtOpeningTimeTmax;
                case 2:
                    return edtOpeningSyncTmin;
                case 3:
                    return edtOpeningSyncTmax;
                case 4:
                    return edtClosingTimeTmin;
                case 5:
                    return edtClosingTimeTmax;
                case 6:
                    return edtClosingSyncTmin;
                case 7:
                    return edtClosingSyncTmax;
                case 8:
                    return edtOpenCloseTimeTmin;
                case 9:
                    return edtOpenCloseTimeTmax;
                case 10:
                    return edtCloseOpenTimeTmin;
                case 11:
                    return edtCloseOpenTimeTmax;
                case 12:
                    return edtSupplyVoltage;
                case 13:
                    return edtThreshold;
                case 14:
                    return edtAc;
                case 15:
                    return edtCBContactResistanceRmin;
                case 16:
                    return edtCBContactResistanceRmax;
                default:
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// Locks the settings fields and switches without saving. The text fields, resistance
        /// fields and spinners stay editable. EnableAll unlocks the same set.
        /// </summary>
        public void DisableAll()
        {
            // Each control is disabled only if it is currently enabled. The result is the same as
            // setting Enabled to false outright.
            if (edtOpeningTimeTmin.Enabled)
            {
                edtOpeningTimeTmin.Enabled = false;
            }
            if (edtOpeningTimeTmax.Enabled)
            {
                edtOpeningTimeTmax.Enabled = false;
            }
            if (edtOpeningSyncTmin.Enabled)
            {
                edtOpeningSyncTmin.Enabled = false;
            }
            if (edtOpeningSyncTmax.Enabled)
            {
                edtOpeningSyncTmax.Enabled = false;
            }
            if (edtClosingTimeTmin.Enabled)
            {
                edtClosingTimeTmin.Enabled = false;
            }
            if (edtClosingTimeTmax.Enabled)
            {
                edtClosingTimeTmax.Enabled = false;
            }
            if (edtClosingSyncTmin.Enabled)
            {
                edtClosingSyncTmin.Enabled = false;
            }
            if (edtClosingSyncTmax.Enabled)
            {
                edtClosingSyncTmax.Enabled = false;
            }
            if (edtOpenCloseTimeTmin.Enabled)
            {
                edtOpenCloseTimeTmin.Enabled = false;
            }
            if (edtOpenCloseTimeTmax.Enabled)
            {
                edtOpenCloseTimeTmax.Enabled = false;
            }
            if (edtCloseOpenTimeTmin.Enabled)
            {
                edtCloseOpenTimeTmin.Enabled = false;
            }
            if (edtCloseOpenTimeTmax.Enabled)
            {
                edtCloseOpenTimeTmax.Enabled = false;
            }
            if (edtThreshold.Enabled)
            {
                edtThreshold.Enabled = false;
            }
            if (edtSupplyVoltage.Enabled)
            {
                edtSupplyVoltage.Enabled = false;
            }
            // Disabling the radio buttons and check box leaves their Checked state, and so the
            // stored IsDC and EasyMode, untouched.
            if (rbAc.Enabled)
            {
                rbAc.Enabled = false;
            }
            if (chEasyMode.Enabled)
            {
                chEasyMode.Enabled = false;
            }
            if (rbDc.Enabled)
            {
                rbDc.Enabled = false;
            }
            if (edtAc.Enabled)
            {
                edtAc.Enabled = false;
            }
        }

        /// <summary>
        /// Re-enables the same eighteen controls that DisableAll disables, without checking their
        /// current state.
        /// </summary>
        public void EnableAll()
        {
            edtOpeningTimeTmin.Enabled = true;
            edtOpeningTimeTmax.Enabled = true;
            edtOpeningSyncTmin.Enabled = true;
            edtOpeningSyncTmax.Enabled = true;
            edtClosingTimeTmin.Enabled = true;
            edtClosingTimeTmax.Enabled = true;
            edtClosingSyncTmin.Enabled = true;
            edtClosingSyncTmax.Enabled = true;
            edtOpenCloseTimeTmin.Enabled = true;
            edtOpenCloseTimeTmax.Enabled = true;
            edtCloseOpenTimeTmin.Enabled = true;
            edtCloseOpenTimeTmax.Enabled = true;
            edtThreshold.Enabled = true;
            edtSupplyVoltage.Enabled = true;
            rbAc.Enabled = true;
            chEasyMode.Enabled = true;
            rbDc.Enabled = true;
            edtAc.Enabled = true;
        }
        public int defaultKeyboardHeightDP = 100;

        // Lollipop includes button bar in the root. Add height of button bar (48dp) to maxium display height (48dp).
        // https://stackoverflow.com/a/33503686/5381331
        public int EstimatedKeyboardDP = 100 + (((int)Android.OS.Build.VERSION.SdkInt) >= 21 ? 48 : 0);
        /// <summary>
        /// Reused on every layout pass; GetWindowVisibleDisplayFrame overwrites its bounds each
        /// time.
        /// </summary>
        public Android.Graphics.Rect rect = new Android.Graphics.Rect();
        /// <summary>
        /// This method detect whether keyboard is return to normal or short
        /// </summary>
        public void OnGlobalLayout()
        {
            // Convert the dp to pixels.            
            int estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);

            // Conclude whether the keyboard is shown or not.    
            view.GetWindowVisibleDisplayFrame(rect);

            // Calculate the keyboard height.
            int keyboardHeight = view.RootView.Height - (rect.Bottom - rect.Top);
            // The keyboard counts as shown when the visible frame is short of the root view by at
            // least the estimated keyboard height.
            bool isShown = keyboardHeight >= estimatedKeyboardHeight;

            // With the numbers above, 920 is at least 296, so the keyboard counts as shown.
            if (isShown)
            {
                hideShowSoftKeyboardFlag = true;
            }
            else
            {
                // When the keyboard closes, focus is cleared so the focused field loses focus and
                // its value is checked and saved, the same as tapping away.
                if (hideShowSoftKeyboardFlag)
                {
                    // The flag is cleared right after, so later layout passes with the keyboard
                    // still hidden do not clear focus again.
                    view.ClearFocus();
                    hideShowSoftKeyboardFlag = false;
                }
            }
        }

        /// <summary>
        /// Marks that the user has touched a spinner, which enables saving on ItemSelected. It
        /// returns false so the spinner still handles the touch and opens. The flag is never reset
        /// once set.
        /// </summary>
        public class MyTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            /// <summary>
            /// The fragment whose flag is set. Each spinner holds its own listener pointing at this
            /// same fragment.
            /// </summary>
            public TestObjectFragment testObjectFragment;
            public MyTouchListener(TestObjectFragment toContext)
            {
                testObjectFragment = toContext;
            }
            public bool OnTouch(View v, MotionEvent e)
            {
                // The first touch on any spinner turns on saving for every spinner's ItemSelected.
                testObjectFragment.spinnerTouched = true;
                return false;
            }
        }
    }
}
