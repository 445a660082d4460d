/*
 * Builds the screen for a timing test. OnCreateView inflates one layout and looks up every widget
 * it needs into the fields declared here. It then sets the add-to-report controls to their
 * starting visibility, asks for the soft keyboard to be hidden, and runs ConstructorInit and
 * InitApp in that order. Last, it registers the fragment as its own global layout listener.
 * NewInstance is the entry point: it hands the test activity data to a new instance through a
 * field, not through the argument bundle. Root and ReportPath build the report folder path on each
 * read and create the folder if it is missing.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ImageViews.Photo;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using Android.Support.V7.Widget;
using Com.Github.Talravan.Android.Spinkit;
using Java.IO;
using Syncfusion.Pdf;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public partial class TimeTestFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        // slider------------------------------------

        private TextView txtExternalPower;
        /// <summary>
        /// These three labels, like every widget field below, stay null until OnCreateView assigns
        /// them from the inflated layout. Any code that reads a widget field before OnCreateView
        /// has run sees null.
        /// </summary>
        private TextView txtCB_Current1Label;
        private TextView txtCB_Current2Label;
        private TextView txtCB_Current3Label;

        /// <summary>
        /// Series 1 result labels. OnCreateView assigns each one from the resource id with the same
        /// name, and series 2 to 4 below follow the same A, B, C, Sync pattern.
        /// </summary>
        private TextView txtCB_Serie1_A;
        private TextView txtCB_Serie1_B;
        private TextView txtCB_Serie1_C;
        private TextView txtCB_Serie1_Sync;

        private TextView txtCB_Serie2_A;
        private TextView txtCB_Serie2_B;
        private TextView txtCB_Serie2_C;
        private TextView txtCB_Serie2_Sync;

        private TextView txtCB_Serie3_A;
        private TextView txtCB_Serie3_B;
        private TextView txtCB_Serie3_C;
        private TextView txtCB_Serie3_Sync;

        private TextView txtCB_Serie4_A;
        private TextView txtCB_Serie4_B;
        private TextView txtCB_Serie4_C;
        private TextView txtCB_Serie4_Sync;

        /// <summary>
        /// There is one name label per series card, four in all. Each matches a crdCB_SerieN card
        /// field further down.
        /// </summary>
        private TextView txtCB_Serie1Name;
        private TextView txtCB_Serie2Name;
        private TextView txtCB_Serie3Name;
        private TextView txtCB_Serie4Name;

        // Timer Unit-----------------------------
        private Spinner spExternalPowerUnit;
        /// <summary>
        /// Each unit spinner is bound in OnCreateView to the resource id of the same name. These
        /// two cover the minimum time and the external power value, and are not part of any mode
        /// group.
        /// </summary>
        private Spinner spTimingTestMinTimeUnit;


        /// <summary>
        /// O mode group: pre, open and post time units, three spinners. Each mode group here has
        /// the same number of members as the EditText group with the same stem below.
        /// </summary>
        private Spinner spCB_O_PreTimeUnit;
        private Spinner spCB_O_OpenTimeUnit;
        private Spinner spCB_O_PostTimeUnit;

        private Spinner spCB_C_PreTimeUnit;
        private Spinner spCB_C_CloseTimeUnit;
        private Spinner spCB_C_PostTimeUnit;

        /// <summary>
        /// OC and CO each have five units: pre, dead and post, plus open and close. OC lists open
        /// before close and CO lists close before open.
        /// </summary>
        private Spinner spCB_OC_PreTimeUnit;
        private Spinner spCB_OC_OpenTimeUnit;
        private Spinner spCB_OC_DeadTimeUnit;
        private Spinner spCB_OC_CloseTimeUnit;
        private Spinner spCB_OC_PostTimeUnit;

        private Spinner spCB_CO_PreTimeUnit;
        private Spinner spCB_CO_CloseTimeUnit;
        private Spinner spCB_CO_DeadTimeUnit;
        private Spinner spCB_CO_OpenTimeUnit;
        private Spinner spCB_CO_PostTimeUnit;

        /// <summary>
        /// The O_CO group has seven units, with PreTime declared last. The lookups in OnCreateView
        /// follow the same order, which has no effect on the result because each lookup stands
        /// alone.
        /// </summary>
        private Spinner spCB_O_CO_OpenTime1Unit;
        private Spinner spCB_O_CO_DeadTime1Unit;
        private Spinner spCB_O_CO_CloseTimeUnit;
        private Spinner spCB_O_CO_DeadTime2Unit;
        private Spinner spCB_O_CO_OpenTime2Unit;
        private Spinner spCB_O_CO_PostTimeUnit;
        private Spinner spCB_O_CO_PreTimeUnit;

        /// <summary>
        /// The O_CO_2 group repeats the seven O_CO units under its own field and resource names.
        /// </summary>
        private Spinner spCB_O_CO_2_PreTimeUnit;
        private Spinner spCB_O_CO_2_OpenTime1Unit;
        private Spinner spCB_O_CO_2_DeadTime1Unit;
        private Spinner spCB_O_CO_2_CloseTimeUnit;
        private Spinner spCB_O_CO_2_DeadTime2Unit;
        private Spinner spCB_O_CO_2_OpenTime2Unit;
        private Spinner spCB_O_CO_2_PostTimeUnit;

        // Timer Value-------------------

        private EditText edtExternalPower;
        /// <summary>
        /// Timing-test state time, kept in two fields: one for seconds and, next, one for
        /// milliseconds.
        /// </summary>
        private EditText edtStateTimeTimingTest;
        private EditText edtStateTimeTimingTestMs;

        /// <summary>
        /// Value fields per mode. The group sizes are 3, 3, 5, 5, 7 and 7, the same as the unit
        /// spinner groups above.
        /// </summary>
        private EditText edtCB_O_PreTime;
        private EditText edtCB_O_OpenTime;
        private EditText edtCB_O_PostTime;

        private EditText edtCB_C_PreTime;
        private EditText edtCB_C_CloseTime;
        private EditText edtCB_C_PostTime;

        private EditText edtCB_OC_PreTime;
        private EditText edtCB_OC_OpenTime;
        private EditText edtCB_OC_DeadTime;
        private EditText edtCB_OC_CloseTime;
        private EditText edtCB_OC_PostTime;

        private EditText edtCB_CO_PreTime;
        private EditText edtCB_CO_CloseTime;
        private EditText edtCB_CO_DeadTime;
        private EditText edtCB_CO_OpenTime;
        private EditText edtCB_CO_PostTime;


        private EditText edtCB_O_CO_PreTime;
        private EditText edtCB_O_CO_OpenTime1;
        private EditText edtCB_O_CO_DeadTime1;
        private EditText edtCB_O_CO_CloseTime;
        private EditText edtCB_O_CO_DeadTime2;
        private EditText edtCB_O_CO_OpenTime2;
        private EditText edtCB_O_CO_PostTime;

        private EditText edtCB_O_CO_2_PreTime;
        private EditText edtCB_O_CO_2_OpenTime1;
        private EditText edtCB_O_CO_2_DeadTime1;
        private EditText edtCB_O_CO_2_CloseTime;
        private EditText edtCB_O_CO_2_DeadTime2;
        private EditText edtCB_O_CO_2_OpenTime2;
        private EditText edtCB_O_CO_2_PostTime;

        /// <summary>
        /// Channel 1 peak and steady-state current. Each value is split into a whole field and an
        /// _Ma field, and channels 2 and 3 repeat the layout.
        /// </summary>
        private EditText edtPeakCurrent_01;
        private EditText edtPeakCurrent_01_Ma;
        private EditText edtSteadyStateCurrent_01;
        private EditText edtSteadyStateCurrent_01_Ma;

        private EditText edtPeakCurrent_02;
        private EditText edtPeakCurrent_02_Ma;
        private EditText edtSteadyStateCurrent_02;
        private EditText edtSteadyStateCurrent_02_Ma;

        private EditText edtPeakCurrent_03;
        private EditText edtPeakCurrent_03_Ma;
        private EditText edtSteadyStateCurrent_03;
        private EditText edtSteadyStateCurrent_03_Ma;

        /// <summary>
        /// Minimum time value for the timing test. Its unit spinner is spTimingTestMinTimeUnit.
        /// </summary>
        private EditText edtTimingTestMinTime;

        // extra element
        private EditText entry;

        //power supply dc/ac-------------

        private RadioButton rbExternal;
        /// <summary>
        /// The two power-supply radio buttons, rbExternal and rbAmt, are bound in OnCreateView.
        /// </summary>
        private RadioButton rbAmt;

        // checkbox needed---------------

        private CheckBox chExternalAC;
        /// <summary>
        /// chExternalAC and chCommandTermination are bound in OnCreateView. Nothing in that method
        /// reads or sets their checked state.
        /// </summary>
        private CheckBox chCommandTermination;

        //Spinner-----------------------------

        private Spinner spBinOutput;
        /// <summary>
        /// spBinOutput, spBinInput and spTimingTest are bound here. Their adapters are the separate
        /// ArrayAdapter fields further down.
        /// </summary>
        private Spinner spBinInput;
        private Spinner spTimingTest;

        // ImageView---------------------------

        private PhotoView imgOperationImageOpen;
        /// <summary>
        /// Two images are held as PhotoView and the sixteen series images as plain ImageView, four
        /// per series.
        /// </summary>
        private PhotoView imgTimingTest;
        private ImageView imgSerie1_A;
        private ImageView imgSerie1_B;
        private ImageView imgSerie1_C;
        private ImageView imgSerie1_Sync;

        private ImageView imgSerie2_A;
        private ImageView imgSerie2_B;
        private ImageView imgSerie2_C;
        private ImageView imgSerie2_Sync;

        private ImageView imgSerie3_A;
        private ImageView imgSerie3_B;
        private ImageView imgSerie3_C;
        private ImageView imgSerie3_Sync;

        private ImageView imgSerie4_A;
        private ImageView imgSerie4_B;
        private ImageView imgSerie4_C;
        private ImageView imgSerie4_Sync;

        // ProgressBar-----------------------------------

        private SpinKitView spinKitAddToReport;
        /// <summary>
        /// The add-to-report button and the spinKitAddToReport indicator start in opposite
        /// visibility states, set at the end of OnCreateView.
        /// </summary>
        private Android.Widget.Button btnAddToReportTimingTest;
        private Android.Widget.Button btnInitTestTimingTest;

        // LinearLayout----------------------------------
        LinearLayout lnDeleteReport;
        /// <summary>
        /// These two layouts have no access modifier, so they are private like the explicitly
        /// private fields around them.
        /// </summary>
        LinearLayout layout_TimingTest_MinimumTime;
        private LinearLayout lnCB_CurrentResult1;
        private LinearLayout lnCB_CurrentResult2;
        private LinearLayout lnCB_CurrentResult3;
        private LinearLayout lnCB_PowerSupply;

        // CardView---------------------------------
        public CardView crdCB_O_Mode;
        /// <summary>
        /// The card fields are public, unlike most widget fields, so code outside this class can
        /// reach them. They are still null until OnCreateView runs.
        /// </summary>
        public CardView crdCB_C_Mode;
        public CardView crdCB_OC_Mode;
        public CardView crdCB_CO_Mode;
        public CardView crdCB_O_CO_Mode;
        public CardView crdCB_O_CO_2_Mode;

        public CardView crdCB_Serie1;
        public CardView crdCB_Serie2;
        public CardView crdCB_Serie3;
        public CardView crdCB_Serie4;

        //-----------------------

        private Dialog popupDeleteReportDialog;
        /// <summary>
        /// The buttons of the delete-report popup are declared here, but OnCreateView does not look
        /// them up.
        /// </summary>
        private Button btnDeleteReportCancel;
        private Button btnDeleteReportOk;
        //----------------------

        public PdfDocument doc;
        /// <summary>
        /// There are three report counters, one per current channel.
        /// </summary>
        private int counterReport1, counterReport2, counterReport3;

        /// <summary>
        /// adapter spinner
        /// </summary>

        private ArrayAdapter adapterBinOutput;
        /// <summary>
        /// The adapter fields start null, and OnCreateView does not assign any of them.
        /// </summary>
        private ArrayAdapter adapterBinInput;
        private ArrayAdapter adapterTimeingTest;
        private ArrayAdapter adapterExternalPowerUnit;
        private ArrayAdapter adapterTimeUnit;

        // android------------------
        public View view;
        /// <summary>
        /// Starts false, so the keyboard is treated as hidden when the screen opens.
        /// </summary>
        private bool hideShowSoftKeyboardFlag = false;

        // string Report----------------
        public string Root
        {
            // The path is worked out again on every read, so a change in the storage state shows
            // up on the next access.
            get
            {
                // Stays empty unless external storage is emulated, so ReportPath then depends on
                // this empty prefix.
                string result = "";
                // Only emulated external storage yields a prefix. In any other case the empty
                // result carries on into ReportPath.
                if (Android.OS.Environment.IsExternalStorageEmulated)
                    result = Android.OS.Environment.ExternalStorageDirectory + "";
                // Returns either the external storage path or the empty string; null is never
                // returned.
                return result;
            }
        }

        /// <summary>
        /// Each read combines Root with a fixed folder name. With an empty Root, Path.Combine
        /// returns just the folder name, a relative path.
        /// </summary>
        public string ReportPath
        {
            get
            {
                // The folder sits under Root and is created on first read. The path is returned
                // whether or not creation succeeded, so callers that write to it must cope with a
                // missing directory.
                string reportPath = System.IO.Path.Combine(Root, "Elvotec Reports");
                // Only the existence check and the creation call are inside the try, so a failure
                // there still reaches the return below.
                try
                {
                    // Checking first keeps repeated reads of ReportPath from recreating the
                    // folder. CreateDirectory alone would also accept an existing directory.
                    if (!System.IO.Directory.Exists(reportPath))
                    {
                        // CreateDirectory also creates any missing parent folders along the path.
                        System.IO.Directory.CreateDirectory(reportPath);
                    }
                }
                catch (System.Exception e)
                {
                    var msg = e.Message;
                }
                return reportPath;
            }
        }
        // other------------------------------
        private CBTestActivityData cBTestActivityData;

        // instance
        public static TimeTestFragment NewInstance(CBTestActivityData cBTestActivityData)
        {
            // The activity data is kept only in this field, and Arguments is an empty bundle. A
            // fragment that the system rebuilds from its saved state therefore starts with
            // cBTestActivityData unset.
            return new TimeTestFragment { cBTestActivityData = cBTestActivityData, Arguments = new Bundle() };
        }


        /// <summary>
        /// Nothing beyond the base call. All view setup happens in OnCreateView.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            // The saved state is only passed to the base class. No field is restored from it here.
            base.OnCreate(savedInstanceState);

        }

        /// <summary>
        /// Shared flag for spinner handling. It starts false for each new fragment instance.
        /// </summary>
        public bool spinnerTouched = false;
        /// <summary>
        /// Three counters that start at zero for each new instance. OnCreateView neither reads nor
        /// changes them.
        /// </summary>
        private int firstCheck = 0;
        private int secondCheck = 0;
        private int thirdCheck = 0;
        /// <summary>
        /// Holds the report file as a Java file, not a .NET path.
        /// </summary>
        private Java.IO.File reportFileNameWithExtension;

        /// <summary>
        /// Runs each time the fragment needs a view, which can happen more than once in its life.
        /// Every field below is reassigned on each run, so the fields always point at the latest
        /// inflated view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            view = inflater.Inflate(Resource.Layout.fragment_cbtest_osupply_cobreaker_opening_time_sb, container, false);
            // FindViewById returns null when the id is not in this layout, and that result is
            // stored without a check.
            txtExternalPower = view.FindViewById<TextView>(Resource.Id.txtExternalPower);
            txtCB_Current1Label = view.FindViewById<TextView>(Resource.Id.txtCB_Current1Label);
            txtCB_Current2Label = view.FindViewById<TextView>(Resource.Id.txtCB_Current2Label);
            txtCB_Current3Label = view.FindViewById<TextView>(Resource.Id.txtCB_Current3Label);

            // Series 1 label lookups. Each field gets the view whose resource id has the same
            // name.
            txtCB_Serie1_A = view.FindViewById<TextView>(Resource.Id.txtCB_Serie1_A);
            txtCB_Serie1_B = view.FindViewById<TextView>(Resource.Id.txtCB_Serie1_B);
            txtCB_Serie1_C = view.FindViewById<TextView>(Resource.Id.txtCB_Serie1_C);
            txtCB_Serie1_Sync = view.FindViewById<TextView>(Resource.Id.txtCB_Serie1_Sync);

            txtCB_Serie2_A = view.FindViewById<TextView>(Resource.Id.txtCB_Serie2_A);
            txtCB_Serie2_B = view.FindViewById<TextView>(Resource.Id.txtCB_Serie2_B);
            txtCB_Serie2_C = view.FindViewById<TextView>(Resource.Id.txtCB_Serie2_C);
            // The Serie2 C label is looked up here like the other series labels.
            txtCB_Serie2_C = view.FindViewById<TextView>(Resource.Id.txtCB_Serie2_C);
            txtCB_Serie2_Sync = view.FindViewById<TextView>(Resource.Id.txtCB_Serie2_Sync);

            // Series 3 and 4 repeat the same four lookups as series 1 and 2.
            txtCB_Serie3_A = view.FindViewById<TextView>(Resource.Id.txtCB_Serie3_A);
            txtCB_Serie3_B = view.FindViewById<TextView>(Resource.Id.txtCB_Serie3_B);
            txtCB_Serie3_C = view.FindViewById<TextView>(Resource.Id.txtCB_Serie3_C);
            txtCB_Serie3_Sync = view.FindViewById<TextView>(Resource.Id.txtCB_Serie3_Sync);

            txtCB_Serie4_A = view.FindViewById<TextView>(Resource.Id.txtCB_Serie4_A);
            txtCB_Serie4_B = view.FindViewById<TextView>(Resource.Id.txtCB_Serie4_B);
            txtCB_Serie4_C = view.FindViewById<TextView>(Resource.Id.txtCB_Serie4_C);
            txtCB_Serie4_Sync = view.FindViewById<TextView>(Resource.Id.txtCB_Serie4_Sync);

            // There are four series cards. Each has A, B, C and Sync result labels plus a name
            // label, and matching image views below.
            txtCB_Serie1Name = view.FindViewById<TextView>(Resource.Id.txtCB_Serie1Name);
            // The name labels for series 2 to 4 are looked up the same way as series 1.
            txtCB_Serie2Name = view.FindViewById<TextView>(Resource.Id.txtCB_Serie2Name);
            txtCB_Serie3Name = view.FindViewById<TextView>(Resource.Id.txtCB_Serie3Name);
            txtCB_Serie4Name = view.FindViewById<TextView>(Resource.Id.txtCB_Serie4Name);

            // spinner unit----------------------

            spTimingTestMinTimeUnit = view.FindViewById<Spinner>(Resource.Id.spTimingTestMinTimeUnit);
            // The external power unit spinner is bound here beside the minimum time unit spinner,
            // apart from the mode groups.
            spExternalPowerUnit = view.FindViewById<Spinner>(Resource.Id.spExternalPowerUnit);

            // Spinner lookups for each mode, in the same group order as the field declarations.
            spCB_O_PreTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_PreTimeUnit);
            spCB_O_OpenTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_OpenTimeUnit);
            spCB_O_PostTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_PostTimeUnit);

            spCB_C_PreTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_C_PreTimeUnit);
            spCB_C_CloseTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_C_CloseTimeUnit);
            spCB_C_PostTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_C_PostTimeUnit);

            spCB_OC_PreTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_OC_PreTimeUnit);
            spCB_OC_OpenTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_OC_OpenTimeUnit);
            spCB_OC_DeadTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_OC_DeadTimeUnit);
            spCB_OC_CloseTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_OC_CloseTimeUnit);
            spCB_OC_PostTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_OC_PostTimeUnit);

            spCB_CO_PreTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_CO_PreTimeUnit);
            spCB_CO_CloseTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_CO_CloseTimeUnit);
            spCB_CO_DeadTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_CO_DeadTimeUnit);
            spCB_CO_OpenTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_CO_OpenTimeUnit);
            spCB_CO_PostTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_CO_PostTimeUnit);

            // The O_CO group ends with its PreTime spinner, following the declaration order.
            // Moving it has no effect because each lookup is independent.
            spCB_O_CO_OpenTime1Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_OpenTime1Unit);
            spCB_O_CO_DeadTime1Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_DeadTime1Unit);
            spCB_O_CO_CloseTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_CloseTimeUnit);
            spCB_O_CO_DeadTime2Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_DeadTime2Unit);
            spCB_O_CO_OpenTime2Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_OpenTime2Unit);
            spCB_O_CO_PostTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_PostTimeUnit);
            spCB_O_CO_PreTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_PreTimeUnit);

            // O_CO_2 uses its own resource ids, so its spinners are separate widgets from the O_CO
            // group.
            spCB_O_CO_2_PreTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_2_PreTimeUnit);
            spCB_O_CO_2_OpenTime1Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_2_OpenTime1Unit);
            spCB_O_CO_2_DeadTime1Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_2_DeadTime1Unit);
            spCB_O_CO_2_CloseTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_2_CloseTimeUnit);
            spCB_O_CO_2_DeadTime2Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_2_DeadTime2Unit);
            spCB_O_CO_2_OpenTime2Unit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_2_OpenTime2Unit);
            spCB_O_CO_2_PostTimeUnit = view.FindViewById<Spinner>(Resource.Id.spCB_O_CO_2_PostTimeUnit);

            //------------needed
            spBinOutput = view.FindViewById<Spinner>(Resource.Id.spBinOutput);
            // The binary input and output spinners are bound here. No adapter is attached in this
            // method.
            spBinInput = view.FindViewById<Spinner>(Resource.Id.spBinInput);


            // spTimingTest is bound here. It has its own adapter field, adapterTimeingTest, which
            // is not set in this method.
            spTimingTest = view.FindViewById<Spinner>(Resource.Id.spTimingTest);

            // edittext---------------------------

            edtExternalPower = view.FindViewById<EditText>(Resource.Id.edtExternalPower);
            edtStateTimeTimingTest = view.FindViewById<EditText>(Resource.Id.edtStateTimeTimingTest);
            // The state time is entered in two fields, one in seconds and one in ms.
            edtStateTimeTimingTestMs =
                view.FindViewById<EditText>(Resource.Id.edtStateTimeTimingTestMs);

            // EditText lookups for each mode, in the same order as their unit spinners above.
            edtCB_O_PreTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_PreTime);
            edtCB_O_OpenTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_OpenTime);
            edtCB_O_PostTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_PostTime);

            edtCB_C_PreTime = view.FindViewById<EditText>(Resource.Id.edtCB_C_PreTime);
            edtCB_C_CloseTime = view.FindViewById<EditText>(Resource.Id.edtCB_C_CloseTime);
            edtCB_C_PostTime = view.FindViewById<EditText>(Resource.Id.edtCB_C_PostTime);

            edtCB_OC_PreTime = view.FindViewById<EditText>(Resource.Id.edtCB_OC_PreTime);
            edtCB_OC_OpenTime = view.FindViewById<EditText>(Resource.Id.edtCB_OC_OpenTime);
            edtCB_OC_DeadTime = view.FindViewById<EditText>(Resource.Id.edtCB_OC_DeadTime);
            edtCB_OC_CloseTime = view.FindViewById<EditText>(Resource.Id.edtCB_OC_CloseTime);
            edtCB_OC_PostTime = view.FindViewById<EditText>(Resource.Id.edtCB_OC_PostTime);

            edtCB_CO_PreTime = view.FindViewById<EditText>(Resource.Id.edtCB_CO_PreTime);
            edtCB_CO_CloseTime = view.FindViewById<EditText>(Resource.Id.edtCB_CO_CloseTime);
            edtCB_CO_DeadTime = view.FindViewById<EditText>(Resource.Id.edtCB_CO_DeadTime);
            edtCB_CO_OpenTime = view.FindViewById<EditText>(Resource.Id.edtCB_CO_OpenTime);
            edtCB_CO_PostTime = view.FindViewById<EditText>(Resource.Id.edtCB_CO_PostTime);

            edtCB_O_CO_PreTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_PreTime);
            edtCB_O_CO_OpenTime1 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_OpenTime1);
            edtCB_O_CO_DeadTime1 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_DeadTime1);
            edtCB_O_CO_CloseTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_CloseTime);
            edtCB_O_CO_DeadTime2 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_DeadTime2);
            edtCB_O_CO_OpenTime2 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_OpenTime2);
            edtCB_O_CO_PostTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_PostTime);

            edtCB_O_CO_2_PreTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_2_PreTime);
            edtCB_O_CO_2_OpenTime1 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_2_OpenTime1);
            edtCB_O_CO_2_DeadTime1 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_2_DeadTime1);
            edtCB_O_CO_2_CloseTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_2_CloseTime);
            edtCB_O_CO_2_DeadTime2 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_2_DeadTime2);
            edtCB_O_CO_2_OpenTime2 = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_2_OpenTime2);
            edtCB_O_CO_2_PostTime = view.FindViewById<EditText>(Resource.Id.edtCB_O_CO_2_PostTime);

            // Each of the three current channels has a peak and a steady-state reading. Each
            // reading is split into a whole part and an mA part.
            edtPeakCurrent_01 = view.FindViewById<EditText>(Resource.Id.edtPeakCurrent_01);
            // The mA part of channel 1's peak current, separate from the whole-value field just
            // above.
            edtPeakCurrent_01_Ma = view.FindViewById<EditText>(Resource.Id.edtPeakCurrent_01_Ma);
            edtSteadyStateCurrent_01 = view.FindViewById<EditText>(Resource.Id.edtSteadyStateCurrent_01);
            edtSteadyStateCurrent_01_Ma = view.FindViewById<EditText>(Resource.Id.edtSteadyStateCurrent_01_Ma);

            edtPeakCurrent_02 = view.FindViewById<EditText>(Resource.Id.edtPeakCurrent_02);
            edtPeakCurrent_02_Ma = view.FindViewById<EditText>(Resource.Id.edtPeakCurrent_02_Ma);
            edtSteadyStateCurrent_02 = view.FindViewById<EditText>(Resource.Id.edtSteadyStateCurrent_02);
            edtSteadyStateCurrent_02_Ma = view.FindViewById<EditText>(Resource.Id.edtSteadyStateCurrent_02_Ma);

            edtPeakCurrent_03 = view.FindViewById<EditText>(Resource.Id.edtPeakCurrent_03);
            edtPeakCurrent_03_Ma = view.FindViewById<EditText>(Resource.Id.edtPeakCurrent_03_Ma);
            edtSteadyStateCurrent_03 = view.FindViewById<EditText>(Resource.Id.edtSteadyStateCurrent_03);
            edtSteadyStateCurrent_03_Ma = view.FindViewById<EditText>(Resource.Id.edtSteadyStateCurrent_03_Ma);

            // The minimum-time value field, paired with spTimingTestMinTimeUnit.
            edtTimingTestMinTime = view.FindViewById<EditText>(Resource.Id.edtTimingTestMinTime);

            // radiobtn dc/ac--------------------

            rbExternal = view.FindViewById<RadioButton>(Resource.Id.rbExternal);
            // Both radio buttons are looked up, but neither one's checked state is set here.
            rbAmt = view.FindViewById<RadioButton>(Resource.Id.rbAmt);

            // chechbox---------------------------------

            chExternalAC = view.FindViewById<CheckBox>(Resource.Id.chExternalAC);
            // The checkbox lookups only bind the fields. Their listeners, if any, are not attached
            // in this method.
            chCommandTermination = view.FindViewById<CheckBox>(Resource.Id.chCommandTermination);

            // layout------------------------------------

            layout_TimingTest_MinimumTime = view.FindViewById<LinearLayout>(Resource.Id.layout_TimingTest_MinimumTime);

            // Result layouts for the three current channels, one for each group of current fields.
            lnCB_CurrentResult1 = view.FindViewById<LinearLayout>(Resource.Id.lnCB_CurrentResult1);
            lnCB_CurrentResult2 = view.FindViewById<LinearLayout>(Resource.Id.lnCB_CurrentResult2);
            lnCB_CurrentResult3 = view.FindViewById<LinearLayout>(Resource.Id.lnCB_CurrentResult3);
            // The power-supply layout is bound here. Its visibility is not changed in this method.
            lnCB_PowerSupply = view.FindViewById<LinearLayout>(Resource.Id.lnCB_PowerSupply);

            // imageview--------------------------------

            imgOperationImageOpen = view.FindViewById<PhotoView>(Resource.Id.imgOperationImageOpen);
            // The generic type must match the widget class in the layout. A mismatch, such as a
            // plain ImageView where PhotoView is asked for, fails at the cast when this line runs.
            imgTimingTest = view.FindViewById<PhotoView>(Resource.Id.imgTimingTest);
            imgSerie1_A = view.FindViewById<ImageView>(Resource.Id.imgSerie1_A);
            imgSerie1_B = view.FindViewById<ImageView>(Resource.Id.imgSerie1_B);
            imgSerie1_C = view.FindViewById<ImageView>(Resource.Id.imgSerie1_C);
            imgSerie1_Sync = view.FindViewById<ImageView>(Resource.Id.imgSerie1_Sync);

            imgSerie2_A = view.FindViewById<ImageView>(Resource.Id.imgSerie2_A);
            imgSerie2_B = view.FindViewById<ImageView>(Resource.Id.imgSerie2_B);
            imgSerie2_C = view.FindViewById<ImageView>(Resource.Id.imgSerie2_C);
            imgSerie2_Sync = view.FindViewById<ImageView>(Resource.Id.imgSerie2_Sync);

            imgSerie3_A = view.FindViewById<ImageView>(Resource.Id.imgSerie3_A);
            imgSerie3_B = view.FindViewById<ImageView>(Resource.Id.imgSerie3_B);
            imgSerie3_C = view.FindViewById<ImageView>(Resource.Id.imgSerie3_C);
            imgSerie3_Sync = view.FindViewById<ImageView>(Resource.Id.imgSerie3_Sync);

            imgSerie4_A = view.FindViewById<ImageView>(Resource.Id.imgSerie4_A);
            imgSerie4_B = view.FindViewById<ImageView>(Resource.Id.imgSerie4_B);
            imgSerie4_C = view.FindViewById<ImageView>(Resource.Id.imgSerie4_C);
            imgSerie4_Sync = view.FindViewById<ImageView>(Resource.Id.imgSerie4_Sync);

            // cardview------------------------------

            crdCB_O_Mode = view.FindViewById<CardView>(Resource.Id.crdCB_O_Mode);
            // Mode card lookups: one card per mode group, six in all.
            crdCB_C_Mode = view.FindViewById<CardView>(Resource.Id.crdCB_C_Mode);
            crdCB_OC_Mode = view.FindViewById<CardView>(Resource.Id.crdCB_OC_Mode);
            crdCB_CO_Mode = view.FindViewById<CardView>(Resource.Id.crdCB_CO_Mode);
            crdCB_O_CO_Mode = view.FindViewById<CardView>(Resource.Id.crdCB_O_CO_Mode);
            crdCB_O_CO_2_Mode = view.FindViewById<CardView>(Resource.Id.crdCB_O_CO_2_Mode);

            // Series card lookups, four in all, matching the four series label groups.
            crdCB_Serie1 = view.FindViewById<CardView>(Resource.Id.crdCB_Serie1);
            crdCB_Serie2 = view.FindViewById<CardView>(Resource.Id.crdCB_Serie2);
            crdCB_Serie3 = view.FindViewById<CardView>(Resource.Id.crdCB_Serie3);
            crdCB_Serie4 = view.FindViewById<CardView>(Resource.Id.crdCB_Serie4);

            // Test add to report------------------

            btnAddToReportTimingTest = view.FindViewById<Button>(Resource.Id.btnAddToReportTimingTest);

            // The init-test button is bound here. No click handler is attached in this method.
            btnInitTestTimingTest = view.FindViewById<Button>(Resource.Id.btnInitTestTimingTest);

            // The delete-report layout is bound here. The popup fields declared beside it are not
            // set in this method.
            lnDeleteReport = view.FindViewById<LinearLayout>(Resource.Id.lnDeleteReport);

            //Sp
            spinKitAddToReport = view.FindViewById<SpinKitView>(Resource.Id.spinKitAddToReport);
            // The Wave drawable is set before the view is shown, so the indicator never appears
            // without a style.
            spinKitAddToReport.IndeterminateDrawable = new Com.Github.Talravan.Android.Spinkit.Style.Wave();


            // Starting state: the add-to-report button is shown and the progress indicator is
            // hidden. The two are meant to swap while a report is being added.
            btnAddToReportTimingTest.Visibility = ViewStates.Visible;
            // Gone, not Invisible, so the hidden indicator takes up no layout space beside the
            // button.
            spinKitAddToReport.Visibility = ViewStates.Gone;

            // Keeps the soft keyboard closed when the screen opens, even though it holds many
            // EditText fields.
            InputMethodManager inputManager = (InputMethodManager)base.Activity.GetSystemService(Context.InputMethodService);
            // The flag value 0 asks for no extra hide options. The call uses the root view's
            // window token as it stands at this moment.
            inputManager.HideSoftInputFromWindow(view.WindowToken, 0);

            // Every widget field is assigned above before these calls, so the setup steps can read
            // the fields. Moving a lookup below them would leave that field null when they run.
            ConstructorInit();

            // Runs after ConstructorInit. Keep this order when adding setup steps.
            InitApp();


            // This is registered last, so the layout callback implemented by this class only fires
            // once the fields and setup above are in place. The callback can fire on every layout
            // pass, not just once.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            // The same instance is also kept in the public view field, so the returned view and
            // that field always match after this call.
            return view;
        }
    }
}
