/*
 * Drives the contact resistance page of a circuit-breaker test: it binds the form controls, fills
 * them from SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance, writes edits
 * back to that shared template, shows per-phase results after a run and appends a numbered section
 * to a Syncfusion PDF report. LoadData moves data from the template to the controls.
 * SaveChangesOfCBTest moves it back whenever a typed entry loses focus or a unit spinner changes,
 * and CalcResistannceForBins then recomputes the limit labels. Per-phase readings are kept as
 * display strings in ResultDataDictionary, filled by ShowResultAfterEndTestInterface for the
 * checked phase and copied into the fields when a phase radio is chosen. NewInstance must set
 * cBTestActivityData before the view is created, because LoadData and SaveChangesOfCBTest write to
 * it and AddToReportBtn_Clicked draws onto the document it holds.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.General;
using LorroVan.Master;
using LorroVan.Room;
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.CBTest;
using Com.Github.Talravan.Android.Spinkit;
using Com.Github.Talravan.Android.Spinkit.Style;
using Com.Zenvafen.Alerter;
using ImageViews.Photo;
using MySystem;
using Plugin.Permissions;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using PelsaTro.SRC.Activities.Splash;
using PointF = Syncfusion.Drawing.PointF;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
	/// <summary>
	/// Also registered as a global layout listener on its own root view, so OnGlobalLayout can see
	/// when the soft keyboard closes.
	/// </summary>
	public class ContactResistanceFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
	{
		#region Class Variables

		Button btnClear1, btnClear2, btnClear3;

		Spinner spCB_contactRes_iTestUnit, spCB_contactRes_stateTimeUnit;

		/// <summary>
		/// entry holds the EditText last passed to CBTestPageEntries_Focused; correctNumberAndUnit
		/// reads its Tag when a value can't be scaled up any further.
		/// </summary>
		EditText edtCB_contactRes_iTest, edtCB_contactRes_stateTime,entry, edtCB_contactRes_vDc, edtCB_contactRes_vDc_unit, edtCB_contactRes_iDc, edtCB_contactRes_iDc_unit, edtCB_contactRes_rMeas, edtCB_contactRes_rMeas_unit;

		public int defaultKeyboardHeightDP = 100;
		/// <summary>
		/// Threshold in dp that OnGlobalLayout converts to pixels to decide whether the keyboard is
		/// shown.
		/// </summary>
		public int EstimatedKeyboardDP;
		/// <summary>
		/// True after a layout pass saw the keyboard open; lets OnGlobalLayout clear focus only
		/// once when the keyboard closes.
		/// </summary>
		bool hideShowSoftKeyboardFlag;

		/// <summary>
		/// Reused by every OnGlobalLayout call as the output of GetWindowVisibleDisplayFrame.
		/// </summary>
		public Rect rect = new Rect();


		CheckBox chCB_contactRes_atCalibrationState, chCB_contactRes_dontChangeHarwareSetting;

		RadioButton rbCB_contactRes_bin11, rbCB_contactRes_bin12, rbCB_contactRes_bin10, rbCB_contactRes_l1, rbCB_contactRes_l2, rbCB_contactRes_l3;

		TextView txtCB_contactRes_voltBin30_rMax, txtCB_contactRes_voltBin4_rMax, txtCB_contactRes_voltBin200m_rMax, txtCB_contactRes_l1Assessment, txtCB_contactRes_l2Assessment, txtCB_contactRes_l3Assessment;

		PhotoView imgCB_contactRes_image;
		Button btnCB_contactRes_AddToReport;
		Button btnCB_contactRes_InitTest;
		LinearLayout lnDeleteReport;
		SpinKitView spinKitCRAddToReport;
		View view;
		Dialog popupDeleteReportDialog;
		Button btnDeleteReportCancel, btnDeleteReportOk;
		public PdfDocument doc;

		/// <summary>
		/// Heading counters for ReportHeader. counterReport1 grows with each section added and
		/// returns to 0 only when the report is deleted; the other two restart at the end of each
		/// AddToReportBtn_Clicked run.
		/// </summary>
		private int counterReport1 = 0;
		private int counterReport2 = 0;
		private int counterReport3 = 0;

		/// <summary>
		/// Each check is 0 or 1, one per signal-view graph; sumCheck is their sum plus one and
		/// divides the page height, moveHeight is the vertical step between graphs and moveY the
		/// top of the graph being drawn.
		/// </summary>
		int firstCheck, secondCheck, thirdCheck;
		int sumCheck = 1;
		float moveHeight = 250;
		float moveY = 50;

		/// <summary>
		/// Keyed "Phase1" to "Phase3"; each array holds VDC value, VDC unit, IDC value, IDC unit,
		/// Rmeas value and Rmeas unit, all as text ready to show on screen or put into the report.
		/// </summary>
		Dictionary<string, string[]> ResultDataDictionary = new Dictionary<string, string[]>();

		ArrayAdapter adapterCurrentArray;
		/// <summary>
		/// Shared with the owning activity: holds the contact resistance PdfDocument, the bin
		/// choice as "10" or "01" and the isExportReportPdf flag.
		/// </summary>
		public CBTestActivityData cBTestActivityData;

		/// <summary>
		/// Taken from the controller in ConstructorInit and passed to Utilities.ToContentString for
		/// the Rmax labels.
		/// </summary>
		public GlobalSetting GlobalSetting { get; set; }

		#endregion

		#region Constructor

		public ContactResistanceFragment()
		{
			// Worked value: on Lollipop or later 100 + 48 = 148 dp; on earlier versions 100 dp.
			EstimatedKeyboardDP = defaultKeyboardHeightDP + (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop ? 48 : 0);
		}

		#endregion

        #region Methods

		/// <summary>
		/// The activity data goes into a field and the Arguments bundle stays empty, so only
		/// instances built here carry cBTestActivityData.
		/// </summary>
		public static ContactResistanceFragment NewInstance(CBTestActivityData cBTestActivityData)
		{
			var frag = new ContactResistanceFragment() { cBTestActivityData = cBTestActivityData };
			frag.Arguments = new Bundle();
			return frag;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// The order below matters: controls are found first, then ConstructorInit gives the
		/// current spinner its adapter and sets GlobalSetting, before InitApp's LoadData selects
		/// spinner positions and handlers may recompute the limits.
		/// </summary>
		public override  global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

            view = inflater.Inflate(Resource.Layout.CBTestContactResistance_Layout, container, false);

            edtCB_contactRes_iTest = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_iTest);
            edtCB_contactRes_stateTime = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_stateTime);
            edtCB_contactRes_vDc = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_vDc);
            edtCB_contactRes_vDc_unit = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_vDc_unit);
            edtCB_contactRes_iDc = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_iDc);
            edtCB_contactRes_iDc_unit = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_iDc_unit);
            edtCB_contactRes_rMeas = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_rMeas);
            edtCB_contactRes_rMeas_unit = view.FindViewById<EditText>(Resource.Id.edtCB_contactRes_rMeas_unit);

            chCB_contactRes_atCalibrationState = view.FindViewById<CheckBox>(Resource.Id.chCB_contactRes_atCalibrationState);
            chCB_contactRes_dontChangeHarwareSetting = view.FindViewById<CheckBox>(Resource.Id.chCB_contactRes_dontChangeHarwareSetting);

            rbCB_contactRes_bin11 = view.FindViewById<RadioButton>(Resource.Id.rbCB_contactRes_bin11);
            rbCB_contactRes_bin12 = view.FindViewById<RadioButton>(Resource.Id.rbCB_contactRes_bin12);
            rbCB_contactRes_bin10 = view.FindViewById<RadioButton>(Resource.Id.rbCB_contactRes_bin10);
            rbCB_contactRes_l1 = view.FindViewById<RadioButton>(Resource.Id.rbCB_contactRes_l1);
            rbCB_contactRes_l2 = view.FindViewById<RadioButton>(Resource.Id.rbCB_contactRes_l2);
            rbCB_contactRes_l3 = view.FindViewById<RadioButton>(Resource.Id.rbCB_contactRes_l3);

            txtCB_contactRes_voltBin30_rMax = view.FindViewById<TextView>(Resource.Id.txtCB_contactRes_voltBin30_rMax);
            txtCB_contactRes_voltBin4_rMax = view.FindViewById<TextView>(Resource.Id.txtCB_contactRes_voltBin4_rMax);
            txtCB_contactRes_voltBin200m_rMax = view.FindViewById<TextView>(Resource.Id.txtCB_contactRes_voltBin200m_rMax);

            txtCB_contactRes_l1Assessment = view.FindViewById<TextView>(Resource.Id.txtCB_contactRes_l1Assessment);
            txtCB_contactRes_l2Assessment = view.FindViewById<TextView>(Resource.Id.txtCB_contactRes_l2Assessment);
            txtCB_contactRes_l3Assessment = view.FindViewById<TextView>(Resource.Id.txtCB_contactRes_l3Assessment);

            imgCB_contactRes_image = view.FindViewById<PhotoView>(Resource.Id.imgCB_contactRes_image);

            btnCB_contactRes_AddToReport = view.FindViewById<Button>(Resource.Id.btnCB_contactRes_AddToReport);
            btnCB_contactRes_InitTest = view.FindViewById<Button>(Resource.Id.btnCB_contactRes_InitTest);

            spCB_contactRes_iTestUnit = view.FindViewById<Spinner>(Resource.Id.spCB_contactRes_iTestUnit);
            spCB_contactRes_stateTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_contactRes_stateTimeUnit);

            lnDeleteReport = view.FindViewById<LinearLayout>(Resource.Id.lnDeleteReport);

            btnClear1 = view.FindViewById<Button>(Resource.Id.btnClear1);
            btnClear2 = view.FindViewById<Button>(Resource.Id.btnClear2);
            btnClear3 = view.FindViewById<Button>(Resource.Id.btnClear3);

            spinKitCRAddToReport = view.FindViewById<SpinKitView>(Resource.Id.spin_kit_CRAddToReport);

            // Wave animation for the progress indicator that takes the add-to-report button's
            // place while a section is being built.
            spinKitCRAddToReport.IndeterminateDrawable = new Wave();

            btnCB_contactRes_AddToReport.Visibility = ViewStates.Visible;
            spinKitCRAddToReport.Visibility = ViewStates.Gone;
            #region Initialize variables
            // Every phase starts with zero readings in base units; the three Clear buttons restore
            // these same six strings.
            ResultDataDictionary["Phase1"] = new string[] { "0.00", "V", "0.00", "A", "0.00", "Ω" };
            ResultDataDictionary["Phase2"] = new string[] { "0.00", "V", "0.00", "A", "0.00", "Ω" };
            ResultDataDictionary["Phase3"] = new string[] { "0.00", "V", "0.00", "A", "0.00", "Ω" };
            #endregion

            var adapter = ArrayAdapter.CreateFromResource(
                   MainActivity.Instance, Resource.Array.StateTimeArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            // The same handler serves both unit spinners: a new selection saves the form into the
            // template and recomputes the Rmax labels.
            spCB_contactRes_stateTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spCB_contactRes_stateTimeUnit.Adapter = adapter;

            ConstructorInit();

            InitApp();

            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);



			return view;
		}

		void ConstructorInit()
		{
			GlobalSetting = SplashActivity.OwnerController.GlobalSetting;

            // Starting name for the wiring image; AddToReportBtn_Clicked looks the drawable up by
            // this tag, and Change_pic_ContactRes replaces it when bin or phase changes.
            imgCB_contactRes_image.Tag = "cb_contact_resistance_01";

            adapterCurrentArray = ArrayAdapter.CreateFromResource(
            MainActivity.Instance, Resource.Array.CurrentArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);


            adapterCurrentArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spCB_contactRes_iTestUnit.Adapter = adapterCurrentArray;

        }

		void InitApp()
		{
			// GetEntries has only indexes 0 and 1, so only the test current and state time entries
			// get the focus and Done-key handlers; the measured-value fields don't.
			for(int i = 0; i < 2; i++)
			{
				GetEntries(i).FocusChange += CBTestPageEntries_Focused;
                GetEntries(i).EditorAction += EditText_EditorAction;
            }
      
   
            // Each phase and bin handler unchecks its two siblings itself, so one-of-three is kept
            // in code.
            rbCB_contactRes_l1.CheckedChange += L1_Checked;
			rbCB_contactRes_l2.CheckedChange += L2_Checked;
			rbCB_contactRes_l3.CheckedChange += L3_Checked;
			rbCB_contactRes_bin11.CheckedChange += Bin01RadioButton1_Checked;
			rbCB_contactRes_bin12.CheckedChange += Bin01RadioButton2_Checked;
			rbCB_contactRes_bin10.CheckedChange += Bin10RadioButton_Checked;
			chCB_contactRes_atCalibrationState.CheckedChange += CalibrationStateCheckbox_Checked;

			btnCB_contactRes_InitTest.Click += (sender, args) =>
			{
				// Saving first makes the template hold the current entries before the test type is
				// set, the test inserted and the change event raised.
				SaveChangesOfCBTest();

				SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType = CBTestTypes.ContactResistance;

				SplashActivity.OwnerController.InsertCBTest();

				SplashActivity.OwnerController.OnControllerChanged(
					new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.InstumentParameters_Changed }
				);
			};
			btnCB_contactRes_AddToReport.Click += AddToReportBtn_Clicked;
			lnDeleteReport.Click += (sender, args) =>
			{
				// Each tap builds a new dialog and hooks the buttons of that dialog, so handlers
				// are attached to fresh button instances every time.
				popupDeleteReportDialog = new Dialog(CBTestActivity.Instance);
				popupDeleteReportDialog.SetContentView(Resource.Layout.popup_delete_report);
				popupDeleteReportDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
				popupDeleteReportDialog.Show();
				// -1 and -2 are Android's MATCH_PARENT and WRAP_CONTENT: full width, height fitted
				// to the content.
				popupDeleteReportDialog.Window.SetLayout(-1, -2);
				popupDeleteReportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
				btnDeleteReportCancel = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnDeleteReportCancel);
				btnDeleteReportOk = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnDeleteReportOk);
				btnDeleteReportCancel.Click += BtnDeleteReportCancel_Click;
				btnDeleteReportOk.Click += BtnDeleteReportOk_Click;
			};

			btnClear1.Click += BtnClear1_Click;
			btnClear2.Click += BtnClear2_Click;
			btnClear3.Click += BtnClear3_Click;
			spCB_contactRes_iTestUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);

			// LoadData checks a phase radio, whose handler adds that phase's row to
			// SelectedInstrumentRows; the list is then cleared and refilled, so right after
			// start-up it holds exactly rows 0, 1 and 2.
			LoadData();

			SplashActivity.OwnerController.SelectedInstrumentRows.Clear();
			SplashActivity.OwnerController.SelectedInstrumentRows.Add(0);
			SplashActivity.OwnerController.SelectedInstrumentRows.Add(1);
			SplashActivity.OwnerController.SelectedInstrumentRows.Add(2);
		}

        private void BtnDeleteReportOk_Click(object sender, EventArgs e)
        {
			popupDeleteReportDialog.Dismiss();
			popupDeleteReportDialog.Hide();

			// Replacing the document drops every section added so far, and zeroing the counters
			// makes the next section start again at heading "1)".
			cBTestActivityData.docContactResistance = new PdfDocument();

			counterReport1 = counterReport2 = counterReport3 = 0;

			Alerter.Create(CBTestActivity.Instance)
		   .SetTitle("Information")
		  .SetText("The report was Deleted from the list")
		  .SetBackgroundColorRes(Resource.Color.primary_dark)
		   .Show();
		}

        private void BtnDeleteReportCancel_Click(object sender, EventArgs e)
        {
			popupDeleteReportDialog.Dismiss();
			popupDeleteReportDialog.Hide();
		}

        /// <summary>
        /// Same reset as BtnClear1_Click, for phase 3 only; the other phases keep their stored
        /// readings.
        /// </summary>
        private void BtnClear3_Click(object sender, System.EventArgs e)
        {
			ResultDataDictionary["Phase3"][0] = "0.00";
			ResultDataDictionary["Phase3"][1] = "V";
			ResultDataDictionary["Phase3"][2] = "0.00";
			ResultDataDictionary["Phase3"][3] = "A";
			ResultDataDictionary["Phase3"][4] = "0.00";
			ResultDataDictionary["Phase3"][5] = "Ω";
			txtCB_contactRes_l3Assessment.Text = "Not Tested";

			rbCB_contactRes_l3.Checked = true;
			ClearAll();
		}

        /// <summary>
        /// Same reset as BtnClear1_Click, for phase 2 only.
        /// </summary>
        private void BtnClear2_Click(object sender, System.EventArgs e)
        {
			ResultDataDictionary["Phase2"][0] = "0.00";
			ResultDataDictionary["Phase2"][1] = "V";
			ResultDataDictionary["Phase2"][2] = "0.00";
			ResultDataDictionary["Phase2"][3] = "A";
			ResultDataDictionary["Phase2"][4] = "0.00";
			ResultDataDictionary["Phase2"][5] = "Ω";
			txtCB_contactRes_l2Assessment.Text = "Not Tested";

			rbCB_contactRes_l2.Checked = true;
			ClearAll();
		}

        /// <summary>
        /// Resets phase 1's stored strings and its assessment label to "Not Tested", which is what
        /// the report's assessment column will then read.
        /// </summary>
        private void BtnClear1_Click(object sender, System.EventArgs e)
        {
			ResultDataDictionary["Phase1"][0] = "0.00";
			ResultDataDictionary["Phase1"][1] = "V";
			ResultDataDictionary["Phase1"][2] = "0.00";
			ResultDataDictionary["Phase1"][3] = "A";
			ResultDataDictionary["Phase1"][4] = "0.00";
			ResultDataDictionary["Phase1"][5] = "Ω";
			txtCB_contactRes_l1Assessment.Text = "Not Tested";

			// Checking the phase radio runs its handler, which copies the just-reset strings into
			// the fields; if the radio was already checked no event fires, so ClearAll resets the
			// fields as well.
			rbCB_contactRes_l1.Checked = true;
			ClearAll();
		}

        public  void LoadData()
		{
			
			// Maps the stored phase and voltage measurement mode onto the radios; a value that
			// matches none of the branches leaves that set unchecked. Checking a radio runs its
			// handler, which writes the same value back and updates the picture.
			if (SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol == ContactResistancePols.L1)
			{
				rbCB_contactRes_l1.Checked = true;
			}
			else if (SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol == ContactResistancePols.L2)
			{
				rbCB_contactRes_l2.Checked = true;
			}
			else if (SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol == ContactResistancePols.L3)
			{
				rbCB_contactRes_l3.Checked = true;
			}

			if (SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode == CBResistanceVMM.SeparateVoltmeter)
			{
				rbCB_contactRes_bin10.Checked = true;
			}
			else if (SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode == CBResistanceVMM.OneSingalEndedCBVoltmeter)
			{
				rbCB_contactRes_bin11.Checked = true;
			}

			else if (SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode == CBResistanceVMM.Differentialy_Input_CBVoltmeter)
			{
				rbCB_contactRes_bin12.Checked = true;
			}

			chCB_contactRes_atCalibrationState.Checked = SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.AtCollaborationState;
			// Stored values are in base units; loadWithUnitText picks a prefix and scales the
			// number to match it.
			loadWithUnitText(edtCB_contactRes_rMeas, edtCB_contactRes_rMeas_unit, SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Rmeas, "Ω");
			loadWithUnitText(edtCB_contactRes_vDc, edtCB_contactRes_vDc_unit, SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_VDC, "V");
			loadWithUnitText(edtCB_contactRes_iDc, edtCB_contactRes_iDc_unit, SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_IDC, "A");

			// Test current and state time show their prefix through the spinner position instead
			// of a text label.
			load(edtCB_contactRes_iTest, spCB_contactRes_iTestUnit, SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Itest, "A");
			load(edtCB_contactRes_stateTime, spCB_contactRes_stateTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.StateTime, "s");

			// Records the bin choice for the activity: "10" when the separate-voltmeter radio is
			// checked, "01" for either of the other two.
			if(rbCB_contactRes_bin10.Checked)
            {
				cBTestActivityData.contactResistanceFragmentRbBin = "10";
			}
            else
            {
				cBTestActivityData.contactResistanceFragmentRbBin = "01";

			}
		}

        private void loadWithUnitText(EditText entry, EditText label, double value, string unit)
		{
			// Example: 0.0025 Ω gives prefix "m", label "mΩ", DetectUnit returns 1000 and the
			// entry shows "2.50". 5000 gives "kΩ" and "5.00"; exactly 1000 gets no prefix and
			// shows "1000.00".
			label.Text = (ConvertNumberToUnit(value) + unit).ToString();
			var y = value * DetectUnit(label.Text);
			entry.Text = y.ToString("F2");
		}

        private void load(EditText entry, Spinner label, double value, string unit)
		{
			// Example: Itest 0.05 with "A" starts at position 2, is multiplied once to 50 at
			// position 1, so the entry shows "50" and the spinner moves to index 1. Zero is never
			// scaled and stays at the unit's base position.
			Tuple<string, int> numberAndUnit = convertDataTONumberUnit(value, unit);
			entry.Text = numberAndUnit.Item1;
			label.SetSelection(numberAndUnit.Item2);

		}

        void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
            SaveChangesOfCBTest();
            CalcResistannceForBins();
		}

		async void AddToReportBtn_Clicked(object sender, EventArgs e)
		{
			// isExportReportPdf stays false while the section is built and turns true only after
			// the await, and the button is swapped for the progress indicator meanwhile. The
			// drawing runs in Task.Run; the lines after the await return to the calling context to
			// restore the controls and show the alert.
			cBTestActivityData.isExportReportPdf = false;

			btnCB_contactRes_AddToReport.Visibility = ViewStates.Gone;
			spinKitCRAddToReport.Visibility = ViewStates.Visible;

			await Task.Run(() => {

				// Pages go onto the document kept in the shared activity data, so successive
				// clicks add sections to one report until it is deleted.
				doc = cBTestActivityData.docContactResistance;
				var firstFontTitle = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Bold);
				var resultFontTitle = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Regular);
				var assessmentFontTitle = new PdfStandardFont(PdfFontFamily.Helvetica, 18, PdfFontStyle.Regular);

				var solidBrush = new PdfSolidBrush(Syncfusion.Drawing.Color.LightGray);

				var firstTitle = new PdfTextElement()
				{
					Text = "Instrument: CB Test",
					Font = firstFontTitle
				};

				var pdfStringFormat = new PdfStringFormat
				{
					Alignment = PdfTextAlignment.Center,
					LineAlignment = PdfVerticalAlignment.Middle
				};

				PdfStandardFont dataFont = new PdfStandardFont(PdfFontFamily.Helvetica, 15);

				PdfGrid firstPageGrid = new PdfGrid();

				// Two layout chains run side by side: firstPageLastLayoutResult follows the
				// headings, secondPageLastLayoutResult the grids, and each element is placed from
				// the bottom of the previous one in its own chain; the large offsets leave room
				// for what the other chain draws in between.
				PdfLayoutResult firstPageLastLayoutResult = null;

				new PdfGridLayoutFormat().Layout = PdfLayoutType.Paginate;

				PdfGrid secondPageGrid = new PdfGrid();

				PdfGridLayoutResult secondPageLastLayoutResult = null;

				PdfPage lastAddedPage = doc.Pages.Add();

				// The numbering calls must come in this order. On the first add the headings read
				// "1)", "1-1)", "1-1-1) Test Setting:", "1-1-2) Wiring:", "1-1-3) Assessment:" and
				// "1-1-4) Signal View"; after the reset at the end, the next add starts at "2)"
				// and "2-1)".
				firstTitle.Text = ReportHeader(LevelIncludeNumber.H1) + " Test Result";
				firstTitle.Font = firstFontTitle;
				firstPageLastLayoutResult = firstTitle.Draw(lastAddedPage, PointF.Empty);


				firstTitle.Text = ReportHeader(LevelIncludeNumber.H2) + " CB Contact Resistance";
				firstTitle.Font = resultFontTitle;
				firstPageLastLayoutResult = firstTitle.Draw(firstPageLastLayoutResult.Page, new PointF(firstPageLastLayoutResult.Bounds.X, firstPageLastLayoutResult.Bounds.Bottom + 10));

				// Test Setting
				firstTitle.Text = ReportHeader(LevelIncludeNumber.H3) + " Test Setting:";
				firstTitle.Font = assessmentFontTitle;
				firstPageLastLayoutResult = firstTitle.Draw(firstPageLastLayoutResult.Page, new PointF(firstPageLastLayoutResult.Bounds.X, firstPageLastLayoutResult.Bounds.Bottom + 10));

				// create grid for Test Setting Data
				PdfGrid firstPageTestSettingDataGrid = new PdfGrid();


				firstPageTestSettingDataGrid.Style.Font = dataFont;

				firstPageTestSettingDataGrid.Columns.Add(2);

				firstPageTestSettingDataGrid.Columns[0].Width = 150;
				firstPageTestSettingDataGrid.Columns[1].Width = 150;

				firstPageTestSettingDataGrid.Columns[0].Format = pdfStringFormat;
				firstPageTestSettingDataGrid.Columns[1].Format = pdfStringFormat;

				PdfGridRow testSettingDataRow1 = firstPageTestSettingDataGrid.Rows.Add();
				#region Row 1
				testSettingDataRow1.Cells[0].Value = "ITest";
				testSettingDataRow1.Cells[0].Style.BackgroundBrush = solidBrush;
				// SelectedItem gives the spinner's text, so the report shows the number as typed
				// followed by the unit label.
				testSettingDataRow1.Cells[1].Value = edtCB_contactRes_iTest.Text + " " + spCB_contactRes_iTestUnit.SelectedItem.ToString();
				#endregion


				PdfGridRow testSettingDataRow2 = firstPageTestSettingDataGrid.Rows.Add();
				#region Row 2
				testSettingDataRow2.Cells[0].Value = "State Time";
				testSettingDataRow2.Cells[0].Style.BackgroundBrush = solidBrush;
				testSettingDataRow2.Cells[1].Value = edtCB_contactRes_stateTime.Text + " " + spCB_contactRes_stateTimeUnit.SelectedItem.ToString();

				#endregion

				// The settings grid goes 10 below the "Test Setting:" heading and starts the grid
				// chain.
				secondPageLastLayoutResult = firstPageTestSettingDataGrid.Draw(firstPageLastLayoutResult.Page, new Syncfusion.Drawing.PointF(firstPageLastLayoutResult.Bounds.X, firstPageLastLayoutResult.Bounds.Bottom + 10));

				//Wiring
				firstTitle.Text = ReportHeader(LevelIncludeNumber.H3) + " Wiring:";

				firstTitle.Font = assessmentFontTitle;
				// 100 below the Test Setting heading leaves space for the two-row settings grid
				// drawn just under it.
				firstPageLastLayoutResult = firstTitle.Draw(firstPageLastLayoutResult.Page, new PointF(firstPageLastLayoutResult.Bounds.X, firstPageLastLayoutResult.Bounds.Bottom + 100));

				// create grid for Wiring image
				PdfGrid firstPageSignalViewDataGrid = new PdfGrid();


				firstPageSignalViewDataGrid.Style.Font = dataFont;

				firstPageSignalViewDataGrid.Columns.Add(1);

				firstPageSignalViewDataGrid.Columns[0].Width = 300;


				PdfGridRow signalViewRow = firstPageSignalViewDataGrid.Rows.Add();

				#region Row 1
				// ToLower lets the mixed-case tags set by Change_pic_ContactRes match the
				// lowercase drawable names; GetIdentifier returns 0 when no drawable of that name
				// exists.
				int resourceId2 = MainActivity.Instance.Resources.GetIdentifier(imgCB_contactRes_image.Tag.ToString().ToLower(), "drawable", MainActivity.Instance.PackageName);

				// Creating Bitmap of wiring image
				Bitmap b = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, resourceId2);

				// Converting Bitmap to MemoryStream
				MemoryStream imageStream = new MemoryStream();
				// PNG is lossless, so the quality argument 0 has no effect. The bytes are then
				// copied into a new stream because after Compress the first stream's position is
				// at its end, while the copy starts at 0.
				b.Compress(Bitmap.CompressFormat.Png, 0, imageStream);

				// Converting MemoryStream to PDFBitmap and inserting PDFBitmap to row
				PdfBitmap connectionImage = new PdfBitmap(new MemoryStream(imageStream.ToArray()));
				signalViewRow.Cells[0].Style.BackgroundImage = connectionImage;

				#endregion
				signalViewRow.Cells[0].ImagePosition = PdfGridImagePosition.Stretch;
				signalViewRow.Height = 170;
				// 70 below the settings grid, in the grid chain; the row is 170 high with the
				// picture stretched to fill it.
				secondPageLastLayoutResult = firstPageSignalViewDataGrid.Draw(secondPageLastLayoutResult.Page, new Syncfusion.Drawing.PointF(secondPageLastLayoutResult.Bounds.X, secondPageLastLayoutResult.Bounds.Bottom + 70));

				//Assessment
				firstTitle.Text = ReportHeader(LevelIncludeNumber.H3) + " Assessment:";
				firstTitle.Font = assessmentFontTitle;
				// 230 below the Wiring heading clears the 170-high image row that sits under it.
				firstPageLastLayoutResult = firstTitle.Draw(firstPageLastLayoutResult.Page, new PointF(firstPageLastLayoutResult.Bounds.X, firstPageLastLayoutResult.Bounds.Bottom + 230));


				firstTitle.Text = "Contact Resistance Result";
				firstTitle.Font = assessmentFontTitle;
				firstPageLastLayoutResult = firstTitle.Draw(firstPageLastLayoutResult.Page, new PointF(firstPageLastLayoutResult.Bounds.X, firstPageLastLayoutResult.Bounds.Bottom + 10));


				// create grid for Instrument Parameters Data
				PdfGrid firstPageInstrumentParametersDataGrid = new PdfGrid();


				firstPageInstrumentParametersDataGrid.Style.Font = dataFont;

				firstPageInstrumentParametersDataGrid.Columns.Add(5);

				firstPageInstrumentParametersDataGrid.Columns[0].Width = 100;
				firstPageInstrumentParametersDataGrid.Columns[1].Width = 100;
				firstPageInstrumentParametersDataGrid.Columns[2].Width = 100;
				firstPageInstrumentParametersDataGrid.Columns[3].Width = 100;
				// Five columns, 100 + 100 + 100 + 100 + 120 = 520 wide.
				firstPageInstrumentParametersDataGrid.Columns[4].Width = 120;

				firstPageInstrumentParametersDataGrid.Columns[0].Format = pdfStringFormat;
				firstPageInstrumentParametersDataGrid.Columns[1].Format = pdfStringFormat;
				firstPageInstrumentParametersDataGrid.Columns[2].Format = pdfStringFormat;
				firstPageInstrumentParametersDataGrid.Columns[3].Format = pdfStringFormat;
				firstPageInstrumentParametersDataGrid.Columns[4].Format = pdfStringFormat;

				PdfGridRow instrumentParametersFirstPageDataGridRow0 = firstPageInstrumentParametersDataGrid.Rows.Add();
				#region Row 0
				instrumentParametersFirstPageDataGridRow0.Cells[0].Value = "Channel";
				instrumentParametersFirstPageDataGridRow0.Cells[0].Style.BackgroundBrush = solidBrush;

				instrumentParametersFirstPageDataGridRow0.Cells[1].Value = "VDC";
				instrumentParametersFirstPageDataGridRow0.Cells[1].Style.BackgroundBrush = solidBrush;

				instrumentParametersFirstPageDataGridRow0.Cells[2].Value = "IDC";
				instrumentParametersFirstPageDataGridRow0.Cells[2].Style.BackgroundBrush = solidBrush;

				instrumentParametersFirstPageDataGridRow0.Cells[3].Value = "Rmeas";
				instrumentParametersFirstPageDataGridRow0.Cells[3].Style.BackgroundBrush = solidBrush;

				instrumentParametersFirstPageDataGridRow0.Cells[4].Value = "Assessment";
				instrumentParametersFirstPageDataGridRow0.Cells[4].Style.BackgroundBrush = solidBrush;
				#endregion

				PdfGridRow instrumentParametersFirstPageDataGridRow1 = firstPageInstrumentParametersDataGrid.Rows.Add();
				#region Row 1
				instrumentParametersFirstPageDataGridRow1.Cells[0].Value = "L1";

				// Each cell joins the stored value and its unit text, e.g. "0.00 V" before any
				// result.
				instrumentParametersFirstPageDataGridRow1.Cells[1].Value = ResultDataDictionary["Phase1"][0] + " " + ResultDataDictionary["Phase1"][1];

				instrumentParametersFirstPageDataGridRow1.Cells[2].Value = ResultDataDictionary["Phase1"][2] + " " + ResultDataDictionary["Phase1"][3];

				instrumentParametersFirstPageDataGridRow1.Cells[3].Value = ResultDataDictionary["Phase1"][4] + " " + ResultDataDictionary["Phase1"][5];

				// The assessment column reads the on-screen label, "Not Tested" after a Clear.
				instrumentParametersFirstPageDataGridRow1.Cells[4].Value = txtCB_contactRes_l1Assessment.Text;
				#endregion

				PdfGridRow instrumentParametersFirstPageDataGridRow2 = firstPageInstrumentParametersDataGrid.Rows.Add();
				#region Row 2
				instrumentParametersFirstPageDataGridRow2.Cells[0].Value = "L2";

				instrumentParametersFirstPageDataGridRow2.Cells[1].Value = ResultDataDictionary["Phase2"][0] + " " + ResultDataDictionary["Phase2"][1];

				instrumentParametersFirstPageDataGridRow2.Cells[2].Value = ResultDataDictionary["Phase2"][2] + " " + ResultDataDictionary["Phase2"][3];

				instrumentParametersFirstPageDataGridRow2.Cells[3].Value = ResultDataDictionary["Phase2"][4] + " " + ResultDataDictionary["Phase2"][5];

				instrumentParametersFirstPageDataGridRow2.Cells[4].Value = txtCB_contactRes_l2Assessment.Text;
				#endregion

				PdfGridRow instrumentParametersFirstPageDataGridRow3 = firstPageInstrumentParametersDataGrid.Rows.Add();
				#region Row 3
				instrumentParametersFirstPageDataGridRow3.Cells[0].Value = "L3";

				instrumentParametersFirstPageDataGridRow3.Cells[1].Value = ResultDataDictionary["Phase3"][0] + " " + ResultDataDictionary["Phase3"][1];

				instrumentParametersFirstPageDataGridRow3.Cells[2].Value = ResultDataDictionary["Phase3"][2] + " " + ResultDataDictionary["Phase3"][3];

				instrumentParametersFirstPageDataGridRow3.Cells[3].Value = ResultDataDictionary["Phase3"][4] + " " + ResultDataDictionary["Phase3"][5];

				instrumentParametersFirstPageDataGridRow3.Cells[4].Value = txtCB_contactRes_l3Assessment.Text;
				#endregion

				// 115 below the image grid leaves room for the "Assessment:" heading and the
				// result title drawn in the heading chain.
				secondPageLastLayoutResult = firstPageInstrumentParametersDataGrid.Draw(secondPageLastLayoutResult.Page, new Syncfusion.Drawing.PointF(secondPageLastLayoutResult.Bounds.X, secondPageLastLayoutResult.Bounds.Bottom + 115));

				// Add Current and Voltage Graphview to Second Page
				PdfPage newPdfPage = doc.Pages.Add();

				doc.PageSettings.Size = PdfPageSize.A4;

				firstTitle.Text = ReportHeader(LevelIncludeNumber.H3) + " Signal View";
				firstTitle.Font = firstFontTitle;

				// The "Signal View" heading goes at the top-left of the new page.
				firstPageLastLayoutResult = firstTitle.Draw(newPdfPage, PointF.Empty);

				PdfGraphics g = newPdfPage.Graphics;

				firstCheck = 0;
				secondCheck = 0;
				thirdCheck = 0;

				#region CheckValues
				// Reset to the one-graph step before counting.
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
				// Worked values: three graphs give sumCheck 4 (each image a quarter of the client
				// height) with a 250 step; two give 3 and a 350 step; one gives 2 and keeps 250.
				// With none checked sumCheck keeps its old value, but nothing is drawn.
				if (firstCheck + secondCheck + thirdCheck == 3)
				{
					sumCheck = 4;
					moveHeight = 250;
				}
				if (firstCheck + secondCheck + thirdCheck == 2)
				{
					sumCheck = 3;
					moveHeight = 350;
				}
				if (firstCheck + secondCheck + thirdCheck == 1)
				{
					sumCheck = 2;
				}

                if (CBTestActivity.signalViewFragment.chGraph.Checked)
                {
                    // The first graph, when checked, always sits at y 50.
                    moveY = 50;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        
                        CBTestActivity.signalViewFragment.GetBitmap().Compress(Bitmap.CompressFormat.Png, 100, memoryStream);
                        g.DrawImage(PdfImage.FromStream(memoryStream), 0, moveY, newPdfPage.GetClientSize().Width, newPdfPage.GetClientSize().Height / sumCheck);
                    }
                }
                if (CBTestActivity.signalViewFragment.chGraph1.Checked)
                {
                    // Example: with graphs 1 and 2 checked, sumCheck is 3 and moveHeight 350, so
                    // graph 2 is drawn at 50 + 350 = 400, a third of the client height tall.
                    moveY = 50;
                    if (CBTestActivity.signalViewFragment.chGraph.Checked)
                        moveY += moveHeight;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {

                        CBTestActivity.signalViewFragment.GetBitmap1().Compress(Bitmap.CompressFormat.Png, 100, memoryStream);
                        g.DrawImage(PdfImage.FromStream(memoryStream), 0, moveY, newPdfPage.GetClientSize().Width, newPdfPage.GetClientSize().Height / sumCheck);
                    }
                }
                if (CBTestActivity.signalViewFragment.chGraph2.Checked)
                {
                    moveY = 50;
                    // The third graph is moved down for each graph drawn above it.
                    if (CBTestActivity.signalViewFragment.chGraph.Checked)
                        moveY += moveHeight;
                    if (CBTestActivity.signalViewFragment.chGraph1.Checked)
                        moveY += moveHeight;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {

                        CBTestActivity.signalViewFragment.GetBitmap2().Compress(Bitmap.CompressFormat.Png, 100, memoryStream);
                        g.DrawImage(PdfImage.FromStream(memoryStream), 0, moveY, newPdfPage.GetClientSize().Width, newPdfPage.GetClientSize().Height / sumCheck);
                    }
                }
				#endregion

				// counterReport1 is kept so the next added section gets the next top number.
				counterReport2 = counterReport3 = 0;

			});

			// Back after the await: restore the button and mark the report ready for export.
			btnCB_contactRes_AddToReport.Visibility = ViewStates.Visible;
			spinKitCRAddToReport.Visibility = ViewStates.Gone;
			cBTestActivityData.isExportReportPdf = true;

			Alerter.Create(CBTestActivity.Instance)
		   .SetTitle("Information")
		  .SetText("The report was added to the list")
		  .SetBackgroundColorRes(Resource.Color.primary_dark)
		   .Show();
		}

		/// <summary>
		/// Gets the header heading.
		/// </summary>
		/// <param name="level">Level.</param>
		private string ReportHeader(LevelIncludeNumber level)
		{
			// H1 increments the top counter; H2 and H3 increment their own and reuse the higher
			// counters unchanged, so the fourth H3 after one H1 and one H2 gives "1-1-4)". Any
			// other level returns null.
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
					return null;
			}
		}

		void CalibrationStateCheckbox_Checked(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// Written straight to the template on every change, without a full save.
			SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.AtCollaborationState = chCB_contactRes_atCalibrationState.Checked;
		}
		void CBTestPageEntries_Focused(object sender, View.FocusChangeEventArgs e)
		{
			// On gaining focus the current text is kept in Tag and the method returns without
			// saving. On losing it, "", "-" or "." are put back from Tag; other text is normalised
			// by correctNumberAndUnit with the spinner moved to match, then the form is saved and
			// the limits recomputed.
			bool gotFocus = e.HasFocus;
			// Kept in a field so correctNumberAndUnit can read the saved Tag.
			entry = sender as EditText;
			if (gotFocus)
			{
				// Read from saved string
				entry.Tag = entry.Text;
				return;
			}
			else
			{
				if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
				{
					entry.Text = entry.Tag.ToString();
				}else
                {
					if (entry == edtCB_contactRes_iTest)
					{
						var v = correctNumberAndUnit(edtCB_contactRes_iTest.Text, spCB_contactRes_iTestUnit.SelectedItemPosition, "A");
						edtCB_contactRes_iTest.Text = v.Item1;
						spCB_contactRes_iTestUnit.SetSelection(v.Item2);
					}
					else if (entry == edtCB_contactRes_stateTime)
					{
						var v = correctNumberAndUnit(edtCB_contactRes_stateTime.Text, spCB_contactRes_stateTimeUnit.SelectedItemPosition, "s");
						edtCB_contactRes_stateTime.Text = v.Item1;
						spCB_contactRes_stateTimeUnit.SetSelection(v.Item2);
					}
				}

			}
            SaveChangesOfCBTest();
            CalcResistannceForBins();
        }

		void CalcResistannceForBins()
        {
			double Rmax = 0;
			// Rmax is 4, 8 and 0.2 divided by the test current in base units; for Itest 100 A that
			// gives 0.04, 0.08 and 0.002. With Itest 0 the double division yields +∞ rather than
			// throwing, and "+∞" is passed to ToContentString as its last argument.
			Rmax = 4 / SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Itest;
			txtCB_contactRes_voltBin4_rMax.Text = "R <" + Utilities.ToContentString(Rmax, FormatTypes.Default, GlobalSetting, "+∞");
			Rmax = 8 / SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Itest;
			txtCB_contactRes_voltBin30_rMax.Text = "R <" + Utilities.ToContentString(Rmax, FormatTypes.Default, GlobalSetting, "+∞");
			Rmax = 0.2 / SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Itest;
			txtCB_contactRes_voltBin200m_rMax.Text = "R <" + Utilities.ToContentString(Rmax, FormatTypes.Default, GlobalSetting, "+∞");
		}
		public double changeToNumber(string EntryNumber, string Entryunit)
		{
			// Only a unit text of two or more characters has a prefix: its first character is
			// taken, while a one-character unit such as "A" becomes "" and gets factor 1.
			Entryunit = (Entryunit.Length > 1 ) ? Entryunit.Substring(0, 1) : Entryunit = "";

			double factor;
			// Example: "5" with "mA" gives 5 × 0.001 = 0.005; an unrecognised first character also
			// gives factor 1.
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
			// The partial inputs the focus handler also rejects become zero here instead of
			// failing to parse.
			if (EntryNumber == ""|| EntryNumber=="-" || EntryNumber == ".")
				EntryNumber = "0";
			return Convert.ToDouble(EntryNumber) * factor;

			}
		public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
		{
			// position starts at the spinner index of the base unit ("s", "V", "A" and "Ω" at 2,
			// "Hz" at 1) and unitCount caps the scaling steps; any other unit starts at 0 with a
			// single pass.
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
			// The loop runs at most unitCount + 1 times, so very large or very small values stop being
			// scaled after that many steps.
			for (int i = 0; i <= unitCount; i++)
			{
				// Values at or above 1000 move up one prefix; values strictly between 0 and 1 move
				// down one. Zero and negatives are left as they are.
				if (Convert.ToDouble(EntryNumber) >= 1000)
				{
					EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
					position++;
				}
				if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0)
				{
					EntryNumber = Convert.ToDouble(EntryNumber) * 1000;
					position--;
				}
			}
			// The text is the double's plain ToString, not rounded to two decimals as
			// correctNumberAndUnit does.
			return Tuple.Create(EntryNumber.ToString(), position);
		}
		/// <summary>
		/// Keeps the typed number between 1 and 1000 by moving across the spinner's prefixes.
		/// Scaling up is allowed only while position &lt; unitCount - 1. Past that limit, the text saved
		/// in entry.Tag is restored, so this depends on the focus handler having set the entry
		/// field.
		/// </summary>
		public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
		{
			// Same unit table as convertDataTONumberUnit; the caller's spinner position is the
			// starting point. Example for "A" (unitCount 3): "1500" at position 1 becomes "1.50"
			// at position 2, but at position 2 the check position < 2 fails and the Tag text comes
			// back with the position unchanged.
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
				if (Convert.ToDouble(EntryNumber) >= 1000)
				{
					if (position < unitCount - 1)
					{
						EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
						position++;
					}
					else
					{
						EntryNumber = entry.Tag.ToString();
						break;
					}
				}

				// Example for "A": "0.5" at position 2 becomes "500.00" at position 1. "0" keeps
				// scaling down to position 0, then becomes "0" with the position set back to base
				// index 2; "-5" at position 2 ends the same way after two multiplications.
				if (Convert.ToDouble(EntryNumber) < 1)
				{
					if (position > 0)
					{
						EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
						position--;
					}
					else
					{
						// At the lowest prefix a value below 1 is replaced by zero in the base
						// unit rather than kept.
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
		private string ConvertNumberToUnit(double number)
		{
			string newValue;
			// Above 1E-06 and below 0.001 gives "µ", 0.001 up to below 1 gives "m", above 1000
			// gives "k"; zero, negatives, 1 to 1000 and anything at or below 1E-06 get no prefix.
			if (number > 1E-06 && number < 0.001)
			{
				return newValue = "µ";

			}
			else if (number >= 0.001 && number < 1)
			{
				return newValue = "m";

			}
			else if (number > 1000)
			{
				return newValue = "k";
			}
			else
				return "";

		}

		void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{

			// Done clears the entry's focus, which runs the focus-lost handler that normalises and
			// saves, then hides the keyboard.
			if (e.ActionId == ImeAction.Done)
			{
				var editText = (EditText)sender;
				editText.ClearFocus();
				var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
				inputMethodManager.HideSoftInputFromWindow(editText.WindowToken, HideSoftInputFlags.None);

			}
		}

		void Bin01RadioButton1_Checked(object sender, System.EventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			bool isChecked = rb.Checked;
			// Runs on both check and uncheck, and only the newly checked button acts; unchecking
			// the siblings fires their handlers, which do nothing because they are no longer
			// checked.
			if (isChecked)
			{
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode = CBResistanceVMM.OneSingalEndedCBVoltmeter;
				rbCB_contactRes_bin12.Checked = false;
				rbCB_contactRes_bin10.Checked = false;
				Change_pic_ContactRes();
			}
		}
		void Bin01RadioButton2_Checked(object sender, System.EventArgs e)
		{

			RadioButton rb = sender as RadioButton;
			bool isChecked = rb.Checked;
			if (isChecked)
			{
				// Differential-input mode; otherwise the same steps as Bin01RadioButton1_Checked.
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode = CBResistanceVMM.Differentialy_Input_CBVoltmeter;
				rbCB_contactRes_bin11.Checked = false;
				rbCB_contactRes_bin10.Checked = false;
				Change_pic_ContactRes();
			}
		}
		void Bin10RadioButton_Checked(object sender, System.EventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			bool isChecked = rb.Checked;
			if (isChecked)
			{
				// Separate-voltmeter mode; the LoadData and SaveChangesOfCBTest bin string becomes
				// "10" when this radio is checked.
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode = CBResistanceVMM.SeparateVoltmeter;
				rbCB_contactRes_bin11.Checked = false;
				rbCB_contactRes_bin12.Checked = false;
				Change_pic_ContactRes();
			}
		}

		void L1_Checked(object sender, System.EventArgs e)
		{
			// Unlike the bin handlers, the picture and field refresh below also run on uncheck.
			// When L2 is picked, L2_Checked unchecks L1 first, so L1_Checked briefly loads Phase1
			// values; L2_Checked writes Phase2 values last, and those stay on screen.
			var rb = (sender as RadioButton);
			if (rb.Checked)
			{
				rbCB_contactRes_l2.Checked = false;
				rbCB_contactRes_l3.Checked = false;
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol = ContactResistancePols.L1;
				// Adds this phase's row index and makes it the controller's current row.
				SplashActivity.OwnerController.SelectedInstrumentRows.Add(0);
				SplashActivity.OwnerController.CurrentRowIndexOfSelectedInstrumentRows = 0;
			}
			Change_pic_ContactRes();

			// Fields are refilled from the strings kept for this phase, so each phase shows its
			// own last result.
			edtCB_contactRes_vDc.Text = ResultDataDictionary["Phase1"][0];
			edtCB_contactRes_vDc_unit.Text = ResultDataDictionary["Phase1"][1];
			edtCB_contactRes_iDc.Text = ResultDataDictionary["Phase1"][2];
			edtCB_contactRes_iDc_unit.Text = ResultDataDictionary["Phase1"][3];
			edtCB_contactRes_rMeas.Text = ResultDataDictionary["Phase1"][4];
			edtCB_contactRes_rMeas_unit.Text = ResultDataDictionary["Phase1"][5];
		}
		void L2_Checked(object sender, System.EventArgs e)
		{
			var rb = (sender as RadioButton);
			if (rb.Checked)
			{
				rbCB_contactRes_l1.Checked = false;
				rbCB_contactRes_l3.Checked = false;
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol = ContactResistancePols.L2;
				SplashActivity.OwnerController.SelectedInstrumentRows.Add(1);
				SplashActivity.OwnerController.CurrentRowIndexOfSelectedInstrumentRows = 1;
			}
			Change_pic_ContactRes();

			edtCB_contactRes_vDc.Text = ResultDataDictionary["Phase2"][0];
			edtCB_contactRes_vDc_unit.Text = ResultDataDictionary["Phase2"][1];
			edtCB_contactRes_iDc.Text = ResultDataDictionary["Phase2"][2];
			edtCB_contactRes_iDc_unit.Text = ResultDataDictionary["Phase2"][3];
			edtCB_contactRes_rMeas.Text = ResultDataDictionary["Phase2"][4];
			edtCB_contactRes_rMeas_unit.Text = ResultDataDictionary["Phase2"][5];
		}
		void L3_Checked(object sender, System.EventArgs e)
		{
			var rb = (sender as RadioButton);
			if (rb.Checked)
			{
				rbCB_contactRes_l1.Checked = false;
				rbCB_contactRes_l2.Checked = false;
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol = ContactResistancePols.L3;
				SplashActivity.OwnerController.SelectedInstrumentRows.Add(2);
				SplashActivity.OwnerController.CurrentRowIndexOfSelectedInstrumentRows = 2;
			}
			Change_pic_ContactRes();

			edtCB_contactRes_vDc.Text = ResultDataDictionary["Phase3"][0];
			edtCB_contactRes_vDc_unit.Text = ResultDataDictionary["Phase3"][1];
			edtCB_contactRes_iDc.Text = ResultDataDictionary["Phase3"][2];
			edtCB_contactRes_iDc_unit.Text = ResultDataDictionary["Phase3"][3];
			edtCB_contactRes_rMeas.Text = ResultDataDictionary["Phase3"][4];
			edtCB_contactRes_rMeas_unit.Text = ResultDataDictionary["Phase3"][5];
		}

		public void Change_pic_ContactRes()
		{
			// In easy mode the first separate-voltmeter picture is shown whatever bin or phase is
			// checked.
			if (SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode)
			{
				imgCB_contactRes_image.SetImageResource(Resource.Drawable.cb_cr_b10_01_largesize);
				imgCB_contactRes_image.Tag = "cb_cr_b10_01_largesize";
				return;
			}

			// The separate-voltmeter radio uses the b10 pictures, the other two modes the b1
			// pictures. Within each, a phase other than L1 or L2, including none, gets the phase 3
			// picture; the tag names the drawable for the report.
			if (rbCB_contactRes_bin10.Checked)
			{
				if (rbCB_contactRes_l1.Checked)
				{
					imgCB_contactRes_image.SetImageResource(Resource.Drawable.cb_cr_b10_01_largesize);
					imgCB_contactRes_image.Tag = "cb_cr_b10_01_largesize";
				}
				else if (rbCB_contactRes_l2.Checked)
				{
					imgCB_contactRes_image.SetImageResource(Resource.Drawable.cb_cr_b10_02_largesize);
					imgCB_contactRes_image.Tag = "CB_CR_B10_02_LargeSize";
				}
				else
				{
					imgCB_contactRes_image.SetImageResource(Resource.Drawable.cb_cr_b10_03_largesize);
					imgCB_contactRes_image.Tag = "CB_CR_B10_03_LargeSize";
				}
			}
			else
			{
				if (rbCB_contactRes_l1.Checked)
				{
					imgCB_contactRes_image.SetImageResource(Resource.Drawable.cb_cr_b1_01_largesize);
					imgCB_contactRes_image.Tag = "CB_CR_B1_01_LargeSize";
				}
				else if (rbCB_contactRes_l2.Checked)
				{
					imgCB_contactRes_image.SetImageResource(Resource.Drawable.cb_cr_b1_02_largesize);
					imgCB_contactRes_image.Tag = "CB_CR_B1_02_LargeSize";
				}
				else
				{
					imgCB_contactRes_image.SetImageResource(Resource.Drawable.cb_cr_b1_03_largesize);
					imgCB_contactRes_image.Tag = "CB_CR_B1_03_LargeSize";
				}
			}

		}

		void SaveChangesOfCBTest()
        {
			// Marks the template as a CB test on every save.
			SplashActivity.OwnerController.TestTemplate.TemplateType = TestTemplateTypes.CBTest;

			SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Rmeas = Convert.ToDouble(edtCB_contactRes_rMeas.Text) / DetectUnit(edtCB_contactRes_rMeas_unit.Text);
			SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_VDC = Convert.ToDouble(edtCB_contactRes_vDc.Text) / DetectUnit(edtCB_contactRes_vDc_unit.Text);
			SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_IDC = Convert.ToDouble(edtCB_contactRes_iDc.Text) / DetectUnit(edtCB_contactRes_iDc_unit.Text);

			// Test current and state time take their prefix from the spinner's text through
			// changeToNumber, which also maps "", "-" and "." to zero.
			SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Itest = changeToNumber(edtCB_contactRes_iTest.Text, spCB_contactRes_iTestUnit.SelectedItem.ToString());
			SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.StateTime = changeToNumber(edtCB_contactRes_stateTime.Text, spCB_contactRes_stateTimeUnit.SelectedItem.ToString());

			// Phase and current row change only when a phase radio is checked; otherwise the
			// template keeps its previous phase.
			if (rbCB_contactRes_l1.Checked)
			{
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol = ContactResistancePols.L1;
				SplashActivity.OwnerController.CurrentRowIndexOfSelectedInstrumentRows = 0;
			}

			else if (rbCB_contactRes_l2.Checked)
			{
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol = ContactResistancePols.L2;
				SplashActivity.OwnerController.CurrentRowIndexOfSelectedInstrumentRows = 1;
			}
			else if (rbCB_contactRes_l3.Checked)
			{
				SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Pol = ContactResistancePols.L3;
				SplashActivity.OwnerController.CurrentRowIndexOfSelectedInstrumentRows = 2;
			}

			if (rbCB_contactRes_bin10.Checked)
			{
				cBTestActivityData.contactResistanceFragmentRbBin = "10";
			}
			else
			{
				cBTestActivityData.contactResistanceFragmentRbBin = "01";
			}

			SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.AtCollaborationState = chCB_contactRes_atCalibrationState.Checked;
		}

		private double DetectUnit(string unit)
		{
			// Returns the factor from base unit to displayed prefix, so callers multiply to show a
			// value and divide to store it: "µV" gives 1000000, "kΩ" 0.001, "A" or "Ω" 1.
			// Substring(0, 1) throws on an empty string, so the text needs at least one character.
			string c = unit.Substring(0, 1);
			switch (c)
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
		EditText GetEntries(int i)
		{
			// Index 0 is the test current entry, 1 the state time entry; any other index gives
			// null.
			switch(i)
			{
				case 0:
					return edtCB_contactRes_iTest;
				case 1:
					return edtCB_contactRes_stateTime;

				default:
					return default;
			}
		}
		public void ShowResultAfterEndTestInterface()
		{

			// Only runs when the template's current test type is contact resistance.
			if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.ContactResistance)
			{
				// As the time test does: the results of the run are worked out before they are shown.
				if (SplashActivity.OwnerController.TestNear.ResultDataList.Count > 0)
					SplashActivity.OwnerController.CalculateTestResultOfInstrument();
				// The fields show the template's values with three decimals, while the per-phase
				// strings below come from the result row; those strings are what the phase radios
				// and the report show later.
				edtCB_contactRes_vDc_unit.Text = (ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_VDC) + "V");
				// The unit text is built before the value because the value's scale is read back
				// from it.
				edtCB_contactRes_vDc.Text = ((SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_VDC) * DetectUnit(edtCB_contactRes_vDc_unit.Text)).ToString("F3");

				edtCB_contactRes_iDc_unit.Text = (ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_IDC) + "A");
				edtCB_contactRes_iDc.Text = ((SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.CR_IDC) * DetectUnit(edtCB_contactRes_iDc_unit.Text)).ToString("F3");

				edtCB_contactRes_rMeas_unit.Text = (ConvertNumberToUnit(SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Rmeas) + "Ω");
				edtCB_contactRes_rMeas.Text = ((SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.Rmeas) * DetectUnit(edtCB_contactRes_rMeas_unit.Text)).ToString("F3");

				QuareLia.DataManager.CBTest.CB_ContactResistance_Result r;
				// The checked phase picks the result row, L1 row 0, L2 row 1, L3 row 2, read
				// through the colObject column; only that phase's stored strings and assessment
				// change.
				if (rbCB_contactRes_l1.Checked)
                {
					r = SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[0][colCBContactResistance.colObject.ToString()] as QuareLia.DataManager.CBTest.CB_ContactResistance_Result;
                    ResultDataDictionary["Phase1"][1] = ConvertNumberToUnit(r.VDC.Value) + "V";
                    ResultDataDictionary["Phase1"][0] = (r.VDC.Value * DetectUnit(ResultDataDictionary["Phase1"][1])).ToString("F3");

                    ResultDataDictionary["Phase1"][3] = ConvertNumberToUnit(r.IDC.Value) + "A";
                    ResultDataDictionary["Phase1"][2] = (r.IDC.Value * DetectUnit(ResultDataDictionary["Phase1"][3])).ToString("F3");

                    ResultDataDictionary["Phase1"][5] = ConvertNumberToUnit(r.Rmeas.Value) + "Ω";
                    // Example: Rmeas 0.000045 gives "µΩ", then 0.000045 × 1000000 = "45.000".
                    ResultDataDictionary["Phase1"][4] = (r.Rmeas.Value * DetectUnit(ResultDataDictionary["Phase1"][5])).ToString("F3");

                    txtCB_contactRes_l1Assessment.Text = r.Assessment;
                }
                else if (rbCB_contactRes_l2.Checked)
                {
					r = SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[1][colCBContactResistance.colObject.ToString()] as QuareLia.DataManager.CBTest.CB_ContactResistance_Result;
                    ResultDataDictionary["Phase2"][1] = ConvertNumberToUnit(r.VDC.Value) + "V";
                    ResultDataDictionary["Phase2"][0] = (r.VDC.Value * DetectUnit(ResultDataDictionary["Phase2"][1])).ToString("F3");

                    ResultDataDictionary["Phase2"][3] = ConvertNumberToUnit(r.IDC.Value) + "A";
                    ResultDataDictionary["Phase2"][2] = (r.IDC.Value * DetectUnit(ResultDataDictionary["Phase2"][3])).ToString("F3");

                    ResultDataDictionary["Phase2"][5] = ConvertNumberToUnit(r.Rmeas.Value) + "Ω";
                    ResultDataDictionary["Phase2"][4] = (r.Rmeas.Value * DetectUnit(ResultDataDictionary["Phase2"][5])).ToString("F3");

                    txtCB_contactRes_l2Assessment.Text = r.Assessment;

                }
                else if (rbCB_contactRes_l3.Checked)
                {
					r = SplashActivity.OwnerController.TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[2][colCBContactResistance.colObject.ToString()] as QuareLia.DataManager.CBTest.CB_ContactResistance_Result;
                    ResultDataDictionary["Phase3"][1] = ConvertNumberToUnit(r.VDC.Value) + "V";
                    ResultDataDictionary["Phase3"][0] = (r.VDC.Value * DetectUnit(ResultDataDictionary["Phase3"][1])).ToString("F3");

                    ResultDataDictionary["Phase3"][3] = ConvertNumberToUnit(r.IDC.Value) + "A";
                    ResultDataDictionary["Phase3"][2] = (r.IDC.Value * DetectUnit(ResultDataDictionary["Phase3"][3])).ToString("F3");

                    ResultDataDictionary["Phase3"][5] = ConvertNumberToUnit(r.Rmeas.Value) + "Ω";
                    ResultDataDictionary["Phase3"][4] = (r.Rmeas.Value * DetectUnit(ResultDataDictionary["Phase3"][5])).ToString("F3");

                    txtCB_contactRes_l3Assessment.Text = r.Assessment;

                }
            }

		}
		public void ClearAll()
		{

			// Resets only the six displayed fields; template values and ResultDataDictionary stay
			// as they are.
			edtCB_contactRes_vDc_unit.Text = "V";
			edtCB_contactRes_vDc.Text = "0.00";

			edtCB_contactRes_iDc_unit.Text = "A";
			edtCB_contactRes_iDc.Text = "0.00";

			edtCB_contactRes_rMeas_unit.Text = "Ω";
			edtCB_contactRes_rMeas.Text = "0.00";
		}

		public void DisableAll()
		{

			// Acts only during a contact resistance test; locks the phase radios, the two typed
			// entries and the calibration checkbox, leaving bin radios and unit spinners usable.
			if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.ContactResistance)
			{
				if (rbCB_contactRes_l1.Enabled)
				{
					rbCB_contactRes_l1.Enabled = false;
				}

				if (rbCB_contactRes_l2.Enabled)
				{
					rbCB_contactRes_l2.Enabled = false;
				}

				if (rbCB_contactRes_l3.Enabled)
				{
					rbCB_contactRes_l3.Enabled = false;
				}

				if (edtCB_contactRes_iTest.Enabled)
				{
					edtCB_contactRes_iTest.Enabled = false;
				}

				if (edtCB_contactRes_stateTime.Enabled)
				{
					edtCB_contactRes_stateTime.Enabled = false;
				}

				if (chCB_contactRes_atCalibrationState.Enabled)
				{
					chCB_contactRes_atCalibrationState.Enabled = false;
				}

			}

		}

		public void EnableAll()
		{
			// Re-enables the same six controls that DisableAll locks, under the same test type
			// check.
			if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.ContactResistance)
			{
				rbCB_contactRes_l1.Enabled = true;
				rbCB_contactRes_l2.Enabled = true;
				rbCB_contactRes_l3.Enabled = true;
				edtCB_contactRes_iTest.Enabled = true;
				edtCB_contactRes_stateTime.Enabled = true;
				chCB_contactRes_atCalibrationState.Enabled = true;
			}
		}
		public void OnGlobalLayout()
		{
			// Example: 148 dp at a density of 2.0 is 296 px. The keyboard counts as shown when
			// root height minus visible frame height reaches that, e.g. 1920 − 1100 = 820 ≥ 296.
			int estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
			view.GetWindowVisibleDisplayFrame(rect);

			bool isShown = (view.RootView.Height - (rect.Bottom - rect.Top)) >= estimatedKeyboardHeight;

			if (isShown)
			{
				hideShowSoftKeyboardFlag = true;
			}
			else
			{
				// Only the first layout pass after the keyboard closes clears focus; clearing
				// focus on the root makes a focused entry lose it, which runs
				// CBTestPageEntries_Focused to normalise and save.
				if (hideShowSoftKeyboardFlag)
				{
					view.ClearFocus();
					hideShowSoftKeyboardFlag = false;
				}
			}
		}
		#endregion
	}
}
