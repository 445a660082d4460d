/*
 * Builds the settings screen of a quick test as an Android support-library fragment. OnCreateView
 * inflates one layout and binds every widget the screen needs to a field by resource id. It then
 * calls ConstructorInit, InitApp, LoadHardwareConfig and LoadData in that order, starts a separate
 * thread on CheckManualOrAutoStatus and registers the fragment as its own global layout listener.
 * State reaches beyond one instance through the static quickTestActivity field and the static
 * SplashActivity.OwnerController, which the Frame and OwnerController properties read again on
 * each access.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Plugin.FilePicker;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Parsing;
using System;
using System.Threading;
using PelsaTro.SRC.Activities.GeneralTest.QuickTest;
using PelsaTro.SRC.Activities.Splash;
using Application = Android.App.Application;
using Object = Java.Lang.Object;
using Orientation = Android.Widget.Orientation;
using Path = System.IO.Path;
using View = Android.Views.View;
using TextView = Android.Widget.TextView;
using Color = Android.Graphics.Color;
using Android.Util;
using Android.Webkit;
using System.IO;
using Plugin.Settings;
using Syncfusion.Pdf.Graphics;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public partial class SettingFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Each spinner field is looked up in OnCreateView under a resource id spelled exactly like
        /// the field name, and every one of the fifty-three declared here is assigned there. Keep
        /// that pairing when adding a field. FindViewById returns null when an id is absent from
        /// the inflated layout, and the failure then shows only where the field is first used.
        /// </summary>
        private Spinner spVa1AmpStepUnit, spVa1FreqStepUnit, spVa2AmpStepUnit, spVa2FreqStepUnit, spVa3AmpStepUnit, spVa3FreqStepUnit, spVb1AmpStepUnit, spVb1FreqStepUnit,
            spIa1AmpStepUnit, spIa1FreqStepUnit, spIa2AmpStepUnit, spIa2FreqStepUnit, spIa3AmpStepUnit, spIa3FreqStepUnit, spIb1AmpStepUnit, spIb1FreqStepUnit,
            spIb2AmpStepUnit, spIb2FreqStepUnit, spIb3AmpStepUnit, spIb3FreqStepUnit, spTimeOutUnit, spDeltaTimeUnit, spResetTimeUnit, spVa1AmpResetUnit, spVa1FreqResetUnit,
            spVa2AmpResetUnit, spVa2FreqResetUnit, spVa3AmpResetUnit, spVa3FreqResetUnit, spVb1AmpResetUnit, spVb1FreqResetUnit, spIa1AmpResetUnit, spIa1FreqResetUnit, spIa2AmpResetUnit,
            spIa2FreqResetUnit, spIa3AmpResetUnit, spIa3FreqResetUnit, spIb1AmpResetUnit, spIb1FreqResetUnit, spIb2AmpResetUnit, spIb2FreqResetUnit, spIb3AmpResetUnit, spIb3FreqResetUnit,
            spBin1Trigger, spBin2Trigger, spBin3Trigger, spBin4Trigger, spBin5Trigger, spBin6Trigger, spBin7Trigger, spBin8Trigger, spDelayBinaryTriggerUnit, spTriggerLogicMinTimeUnit;
        /// <summary>
        /// The ...Step and ...Reset boxes each cover amplitude, phase and frequency for the same
        /// ten channels as the spinners. These are the four V-prefixed ones (Va1, Va2, Va3, Vb1)
        /// and six I-prefixed ones (Ia1 to Ia3, Ib1 to Ib3).
        /// </summary>
        private EditText entry, edtVa1AmpStep, edtVa1PhaseStep, edtVa1FreqStep, edtVa2AmpStep, edtVa2PhaseStep, edtVa2FreqStep, edtVa3AmpStep, edtVa3PhaseStep, edtVa3FreqStep, edtVb1AmpStep,
            edtVb1PhaseStep, edtVb1FreqStep, edtIa1AmpStep, edtIa1PhaseStep, edtIa1FreqStep, edtIa2AmpStep, edtIa2PhaseStep, edtIa2FreqStep, edtIa3AmpStep, edtIa3PhaseStep, edtIa3FreqStep,
            edtIb1AmpStep, edtIb1PhaseStep, edtIb1FreqStep, edtIb2AmpStep, edtIb2PhaseStep, edtIb2FreqStep, edtIb3AmpStep, edtIb3PhaseStep, edtIb3FreqStep, edtTimeOut, edtDeltaTime, edtResetTime,
            edtVa1AmpReset, edtVa1PhaseReset, edtVa1FreqReset, edtVa2AmpReset, edtVa2PhaseReset, edtVa2FreqReset, edtVa3AmpReset, edtVa3PhaseReset, edtVa3FreqReset, edtVb1AmpReset,
            edtVb1PhaseReset, edtVb1FreqReset, edtIa1AmpReset, edtIa1PhaseReset, edtIa1FreqReset, edtIa2AmpReset, edtIa2PhaseReset, edtIa2FreqReset, edtIa3AmpReset, edtIa3PhaseReset, edtIa3FreqReset,
            edtIb1AmpReset, edtIb1PhaseReset, edtIb1FreqReset, edtIb2AmpReset, edtIb2PhaseReset, edtIb2FreqReset, edtIb3AmpReset, edtIb3PhaseReset, edtIb3FreqReset, edtDelayBinaryTrigger,
            edtTriggerLogicMinTime;
        /// <summary>
        /// Row containers: eight for Bin1 to Bin8, ten each for the Step and Reset groups in the
        /// same channel order as the boxes, plus the reset-time and delta-time rows. That makes
        /// thirty, all bound in OnCreateView.
        /// </summary>
        private LinearLayout lnBin1Trigger, lnBin2Trigger, lnBin3Trigger, lnBin4Trigger, lnBin5Trigger, lnBin6Trigger, lnBin7Trigger, lnBin8Trigger,
            lnVa1Step, lnVa2Step, lnVa3Step, lnVb1Step, lnIa1Step, lnIa2Step, lnIa3Step, lnIb1Step, lnIb2Step, lnIb3Step, lnVa1Reset, lnVa2Reset, lnVa3Reset, lnVb1Reset, lnIa1Reset, lnIa2Reset,
            lnIa3Reset,
            lnIb1Reset, lnIb2Reset, lnIb3Reset, lnResetTime, lnDeltaTime;
        /// <summary>
        /// Public, so code outside this fragment can read or set them. They stay null until
        /// OnCreateView has run, and they point at the newest view after each recreation.
        /// </summary>
        public RadioButton rbAnd, rbOr, rbManual, rbAuto;
        /// <summary>
        /// Public like the radio buttons, with the same rule: null before OnCreateView, rebound on
        /// every later call.
        /// </summary>
        public CheckBox chTimeOut, chBinaryTrigger, chClearTestAafterStartEdit, chUp, chDown, chEnableReset, chShowOnlyLastChange;
        /// <summary>
        /// Bound in OnCreateView, but no click handler is attached to them there.
        /// </summary>
        private Button btnAddToReport, btnDeleteReport;
        private Dialog popupDeleteReportDialog;
        private Button btnDeleteReportCancel, btnDeleteReportOk;

        /// <summary>
        /// Public card containers bound in OnCreateView; any outside reader must wait until the
        /// view exists.
        /// </summary>
        public CardView crdTriggerLoggic, crdAuto, crdResetValue;
        /// <summary>
        /// Root of the inflated layout. Every lookup in OnCreateView searches only inside it, and
        /// it is replaced whenever the view is created again.
        /// </summary>
        private View view;
        /// <summary>
        /// Non-generic ArrayAdapter fields. OnCreateView itself does not assign them, so they are
        /// null until some other code sets them.
        /// </summary>
        private ArrayAdapter adapterTriggerArray, adapterTimeArray, adapterVoltageArray, adapterFrequencyArray, adapterCurrentArray;
        private int firstCheck = 0, secondCheck = 0, thirdCheck = 0;
        private bool hideShowSoftKeyboardFlag = false, SendReset = false;
        /// <summary>
        /// Static, so a single value is shared by every SettingFragment instance and outlives any
        /// one of them. A new fragment sees whatever was stored last, not a value of its own.
        /// </summary>
        public static QuickTestActivity quickTestActivity;
        /// <summary>
        /// Set only by NewInstance in this code. It is kept in a field, not in the Arguments
        /// bundle. An instance made through the default constructor, as Android does when it
        /// rebuilds a fragment from saved state, has it null.
        /// </summary>
        public QuickTestActivityData quickTestActivityData;
        /// <summary>
        /// Looked up again on every access rather than cached. Indexing throws if
        /// TestNear.FrameList is empty. Only the first frame in the list is ever used here.
        /// </summary>
        public QuareLia.DataManager._Frame Frame => SplashActivity.OwnerController.TestNear.FrameList[0];
        /// <summary>
        /// This and Frame both read the single shared SplashActivity.OwnerController.
        /// </summary>
        private LorroVan.AMProSequencer.AMProSequencerController OwnerController => SplashActivity.OwnerController;
        /// <summary>
        /// OnCreateView builds and starts a new Thread on each run and keeps only the latest one
        /// here. A thread from an earlier view can no longer be reached through this field.
        /// </summary>
        public Thread checkManualOrAuto;
        /// <summary>
        /// Public Syncfusion PDF document. It is null until something assigns it, since neither
        /// construction nor OnCreateView creates one.
        /// </summary>
        public PdfDocument doc;
        private int counterReport1, counterReport2, counterReport3;
        /// <summary>
        /// Sets Arguments to an empty Bundle so the property is non-null from the start.
        /// quickTestActivityData goes straight into the field and is not stored in that bundle.
        /// </summary>
        public static SettingFragment NewInstance(QuickTestActivityData quickTestActivityData) => new SettingFragment { quickTestActivityData = quickTestActivityData, Arguments = new Bundle() };
        /// <summary>
        /// Defers entirely to the base Fragment; nothing is read from savedInstanceState at this
        /// stage.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Android calls this each time the fragment's view hierarchy is created. Every step below
        /// repeats on each recreation: the lookups, the four init calls, a new thread and a new
        /// layout listener.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to
            // container itself. Passing container here only supplies layout parameters for the
            // root. Passing true would add it a second time.
            view = inflater.Inflate(Resource.Layout.FragmentGeneralTestQuickTestSetting, container, false);
            // From here to the buttons, each field takes its widget from the freshly inflated
            // view. Fields from an earlier view are overwritten, not reused.
            edtVa1AmpStep = view.FindViewById<EditText>(Resource.Id.edtVa1AmpStep);
            edtVa2AmpStep = view.FindViewById<EditText>(Resource.Id.edtVa2AmpStep);
            edtVa3AmpStep = view.FindViewById<EditText>(Resource.Id.edtVa3AmpStep);
            edtVb1AmpStep = view.FindViewById<EditText>(Resource.Id.edtVb1AmpStep);

            // Phase boxes have no matching unit spinner among the fields, unlike amplitude and
            // frequency.
            edtVa1PhaseStep = view.FindViewById<EditText>(Resource.Id.edtVa1PhaseStep);
            edtVa2PhaseStep = view.FindViewById<EditText>(Resource.Id.edtVa2PhaseStep);
            edtVa3PhaseStep = view.FindViewById<EditText>(Resource.Id.edtVa3PhaseStep);
            edtVb1PhaseStep = view.FindViewById<EditText>(Resource.Id.edtVb1PhaseStep);

            edtVa1FreqStep = view.FindViewById<EditText>(Resource.Id.edtVa1FreqStep);
            edtVa2FreqStep = view.FindViewById<EditText>(Resource.Id.edtVa2FreqStep);
            edtVa3FreqStep = view.FindViewById<EditText>(Resource.Id.edtVa3FreqStep);
            edtVb1FreqStep = view.FindViewById<EditText>(Resource.Id.edtVb1FreqStep);

            // Current-side channels are six against the four V-prefixed ones above. For example,
            // there are ten ...AmpStep boxes in all, and each later group repeats the same
            // four-then-six split.
            edtIa1AmpStep = view.FindViewById<EditText>(Resource.Id.edtIa1AmpStep);
            edtIa2AmpStep = view.FindViewById<EditText>(Resource.Id.edtIa2AmpStep);
            edtIa3AmpStep = view.FindViewById<EditText>(Resource.Id.edtIa3AmpStep);
            edtIb1AmpStep = view.FindViewById<EditText>(Resource.Id.edtIb1AmpStep);
            edtIb2AmpStep = view.FindViewById<EditText>(Resource.Id.edtIb2AmpStep);
            edtIb3AmpStep = view.FindViewById<EditText>(Resource.Id.edtIb3AmpStep);

            edtIa1PhaseStep = view.FindViewById<EditText>(Resource.Id.edtIa1PhaseStep);
            edtIa2PhaseStep = view.FindViewById<EditText>(Resource.Id.edtIa2PhaseStep);
            edtIa3PhaseStep = view.FindViewById<EditText>(Resource.Id.edtIa3PhaseStep);
            edtIb1PhaseStep = view.FindViewById<EditText>(Resource.Id.edtIb1PhaseStep);
            edtIb2PhaseStep = view.FindViewById<EditText>(Resource.Id.edtIb2PhaseStep);
            edtIb3PhaseStep = view.FindViewById<EditText>(Resource.Id.edtIb3PhaseStep);

            edtIa1FreqStep = view.FindViewById<EditText>(Resource.Id.edtIa1FreqStep);
            edtIa2FreqStep = view.FindViewById<EditText>(Resource.Id.edtIa2FreqStep);
            edtIa3FreqStep = view.FindViewById<EditText>(Resource.Id.edtIa3FreqStep);
            edtIb1FreqStep = view.FindViewById<EditText>(Resource.Id.edtIb1FreqStep);
            edtIb2FreqStep = view.FindViewById<EditText>(Resource.Id.edtIb2FreqStep);
            edtIb3FreqStep = view.FindViewById<EditText>(Resource.Id.edtIb3FreqStep);

            // The reset boxes mirror the step boxes one for one, over the same ten channels and
            // the same three quantities. That gives thirty boxes, matching thirty step boxes.
            edtVa1AmpReset = view.FindViewById<EditText>(Resource.Id.edtVa1AmpReset);
            edtVa2AmpReset = view.FindViewById<EditText>(Resource.Id.edtVa2AmpReset);
            edtVa3AmpReset = view.FindViewById<EditText>(Resource.Id.edtVa3AmpReset);
            edtVb1AmpReset = view.FindViewById<EditText>(Resource.Id.edtVb1AmpReset);

            edtVa1PhaseReset = view.FindViewById<EditText>(Resource.Id.edtVa1PhaseReset);
            edtVa2PhaseReset = view.FindViewById<EditText>(Resource.Id.edtVa2PhaseReset);
            edtVa3PhaseReset = view.FindViewById<EditText>(Resource.Id.edtVa3PhaseReset);
            edtVb1PhaseReset = view.FindViewById<EditText>(Resource.Id.edtVb1PhaseReset);

            edtVa1FreqReset = view.FindViewById<EditText>(Resource.Id.edtVa1FreqReset);
            edtVa2FreqReset = view.FindViewById<EditText>(Resource.Id.edtVa2FreqReset);
            edtVa3FreqReset = view.FindViewById<EditText>(Resource.Id.edtVa3FreqReset);
            edtVb1FreqReset = view.FindViewById<EditText>(Resource.Id.edtVb1FreqReset);

            edtIa1AmpReset = view.FindViewById<EditText>(Resource.Id.edtIa1AmpReset);
            edtIa2AmpReset = view.FindViewById<EditText>(Resource.Id.edtIa2AmpReset);
            edtIa3AmpReset = view.FindViewById<EditText>(Resource.Id.edtIa3AmpReset);
            edtIb1AmpReset = view.FindViewById<EditText>(Resource.Id.edtIb1AmpReset);
            edtIb2AmpReset = view.FindViewById<EditText>(Resource.Id.edtIb2AmpReset);
            edtIb3AmpReset = view.FindViewById<EditText>(Resource.Id.edtIb3AmpReset);

            edtIa1PhaseReset = view.FindViewById<EditText>(Resource.Id.edtIa1PhaseReset);
            edtIa2PhaseReset = view.FindViewById<EditText>(Resource.Id.edtIa2PhaseReset);
            edtIa3PhaseReset = view.FindViewById<EditText>(Resource.Id.edtIa3PhaseReset);
            edtIb1PhaseReset = view.FindViewById<EditText>(Resource.Id.edtIb1PhaseReset);
            edtIb2PhaseReset = view.FindViewById<EditText>(Resource.Id.edtIb2PhaseReset);
            edtIb3PhaseReset = view.FindViewById<EditText>(Resource.Id.edtIb3PhaseReset);

            edtIa1FreqReset = view.FindViewById<EditText>(Resource.Id.edtIa1FreqReset);
            edtIa2FreqReset = view.FindViewById<EditText>(Resource.Id.edtIa2FreqReset);
            edtIa3FreqReset = view.FindViewById<EditText>(Resource.Id.edtIa3FreqReset);
            edtIb1FreqReset = view.FindViewById<EditText>(Resource.Id.edtIb1FreqReset);
            edtIb2FreqReset = view.FindViewById<EditText>(Resource.Id.edtIb2FreqReset);
            edtIb3FreqReset = view.FindViewById<EditText>(Resource.Id.edtIb3FreqReset);

            // Five single-value boxes that sit outside the channel groups. Three of them pair with
            // a unit spinner of the same stem further down.
            edtTimeOut = view.FindViewById<EditText>(Resource.Id.edtTimeOut);
            edtDeltaTime = view.FindViewById<EditText>(Resource.Id.edtDeltaTime);
            edtResetTime = view.FindViewById<EditText>(Resource.Id.edtResetTime);
            edtDelayBinaryTrigger = view.FindViewById<EditText>(Resource.Id.edtDelayBinaryTrigger);
            edtTriggerLogicMinTime = view.FindViewById<EditText>(Resource.Id.edtTriggerLogicMinTime);

            // Unit spinners exist only for amplitude and frequency: forty in the channel groups,
            // that is ten channels times two quantities times Step and Reset.
            spVa1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spVa1AmpStepUnit);
            spVa2AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spVa2AmpStepUnit);
            spVa3AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spVa3AmpStepUnit);
            spVb1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spVb1AmpStepUnit);

            spVa1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spVa1FreqStepUnit);
            spVa2FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spVa2FreqStepUnit);
            spVa3FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spVa3FreqStepUnit);
            spVb1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spVb1FreqStepUnit);

            spIa1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spIa1AmpStepUnit);
            spIa2AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spIa2AmpStepUnit);
            spIa3AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spIa3AmpStepUnit);
            spIb1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spIb1AmpStepUnit);
            spIb2AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spIb2AmpStepUnit);
            spIb3AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.spIb3AmpStepUnit);

            spIa1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spIa1FreqStepUnit);
            spIa2FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spIa2FreqStepUnit);
            spIa3FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spIa3FreqStepUnit);
            spIb1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spIb1FreqStepUnit);
            spIb2FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spIb2FreqStepUnit);
            spIb3FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.spIb3FreqStepUnit);

            spVa1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spVa1AmpResetUnit);
            spVa2AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spVa2AmpResetUnit);
            spVa3AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spVa3AmpResetUnit);
            spVb1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spVb1AmpResetUnit);

            spVa1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spVa1FreqResetUnit);
            spVa2FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spVa2FreqResetUnit);
            spVa3FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spVa3FreqResetUnit);
            spVb1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spVb1FreqResetUnit);

            spIa1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spIa1AmpResetUnit);
            spIa2AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spIa2AmpResetUnit);
            spIa3AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spIa3AmpResetUnit);
            spIb1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spIb1AmpResetUnit);
            spIb2AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spIb2AmpResetUnit);
            spIb3AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.spIb3AmpResetUnit);

            spIa1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spIa1FreqResetUnit);
            spIa2FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spIa2FreqResetUnit);
            spIa3FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spIa3FreqResetUnit);
            spIb1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spIb1FreqResetUnit);
            spIb2FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spIb2FreqResetUnit);
            spIb3FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.spIb3FreqResetUnit);

            // Units for the three time boxes bound earlier, matched by the shared stem (TimeOut,
            // DeltaTime, ResetTime).
            spTimeOutUnit = view.FindViewById<Spinner>(Resource.Id.spTimeOutUnit);
            spDeltaTimeUnit = view.FindViewById<Spinner>(Resource.Id.spDeltaTimeUnit);
            spResetTimeUnit = view.FindViewById<Spinner>(Resource.Id.spResetTimeUnit);

            // One trigger spinner per binary input, eight in all. Each sits in the LinearLayout of
            // the same number bound further down.
            spBin1Trigger = view.FindViewById<Spinner>(Resource.Id.spBin1Trigger);
            spBin2Trigger = view.FindViewById<Spinner>(Resource.Id.spBin2Trigger);
            spBin3Trigger = view.FindViewById<Spinner>(Resource.Id.spBin3Trigger);
            spBin4Trigger = view.FindViewById<Spinner>(Resource.Id.spBin4Trigger);
            spBin5Trigger = view.FindViewById<Spinner>(Resource.Id.spBin5Trigger);
            spBin6Trigger = view.FindViewById<Spinner>(Resource.Id.spBin6Trigger);
            spBin7Trigger = view.FindViewById<Spinner>(Resource.Id.spBin7Trigger);
            spBin8Trigger = view.FindViewById<Spinner>(Resource.Id.spBin8Trigger);

            // Unit spinners for the binary-trigger delay and the trigger-logic minimum time,
            // paired with the last two boxes bound above.
            spDelayBinaryTriggerUnit = view.FindViewById<Spinner>(Resource.Id.spDelayBinaryTriggerUnit);
            spTriggerLogicMinTimeUnit = view.FindViewById<Spinner>(Resource.Id.spTriggerLogicMinTimeUnit);

            // Step row containers in the same ten-channel order as the step boxes.
            lnVa1Step = view.FindViewById<LinearLayout>(Resource.Id.lnVa1Step);
            lnVa2Step = view.FindViewById<LinearLayout>(Resource.Id.lnVa2Step);
            lnVa3Step = view.FindViewById<LinearLayout>(Resource.Id.lnVa3Step);
            lnVb1Step = view.FindViewById<LinearLayout>(Resource.Id.lnVb1Step);

            lnIa1Step = view.FindViewById<LinearLayout>(Resource.Id.lnIa1Step);
            lnIa2Step = view.FindViewById<LinearLayout>(Resource.Id.lnIa2Step);
            lnIa3Step = view.FindViewById<LinearLayout>(Resource.Id.lnIa3Step);
            lnIb1Step = view.FindViewById<LinearLayout>(Resource.Id.lnIb1Step);
            lnIb2Step = view.FindViewById<LinearLayout>(Resource.Id.lnIb2Step);
            lnIb3Step = view.FindViewById<LinearLayout>(Resource.Id.lnIb3Step);

            // Reset row containers, same order as the step rows.
            lnVa1Reset = view.FindViewById<LinearLayout>(Resource.Id.lnVa1Reset);
            lnVa2Reset = view.FindViewById<LinearLayout>(Resource.Id.lnVa2Reset);
            lnVa3Reset = view.FindViewById<LinearLayout>(Resource.Id.lnVa3Reset);
            lnVb1Reset = view.FindViewById<LinearLayout>(Resource.Id.lnVb1Reset);

            lnIa1Reset = view.FindViewById<LinearLayout>(Resource.Id.lnIa1Reset);
            lnIa2Reset = view.FindViewById<LinearLayout>(Resource.Id.lnIa2Reset);
            lnIa3Reset = view.FindViewById<LinearLayout>(Resource.Id.lnIa3Reset);
            lnIb1Reset = view.FindViewById<LinearLayout>(Resource.Id.lnIb1Reset);
            lnIb2Reset = view.FindViewById<LinearLayout>(Resource.Id.lnIb2Reset);
            lnIb3Reset = view.FindViewById<LinearLayout>(Resource.Id.lnIb3Reset);

            // Containers for the reset-time and delta-time rows, held apart from their boxes so
            // the whole row can be addressed as one view.
            lnResetTime = view.FindViewById<LinearLayout>(Resource.Id.lnResetTime);
            lnDeltaTime = view.FindViewById<LinearLayout>(Resource.Id.lnDeltaTime);

            // Row containers for the eight binary-trigger spinners, numbered to match them.
            lnBin1Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin1Trigger);
            lnBin2Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin2Trigger);
            lnBin3Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin3Trigger);
            lnBin4Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin4Trigger);
            lnBin5Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin5Trigger);
            lnBin6Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin6Trigger);
            lnBin7Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin7Trigger);
            lnBin8Trigger = view.FindViewById<LinearLayout>(Resource.Id.lnBin8Trigger);

            // The field and id are both spelled crdTriggerLoggic; any rename has to change both
            // together.
            crdTriggerLoggic = view.FindViewById<CardView>(Resource.Id.crdTriggerLoggic);
            crdAuto = view.FindViewById<CardView>(Resource.Id.crdAuto);
            crdResetValue = view.FindViewById<CardView>(Resource.Id.crdResetValue);

            // Two pairs bound separately: rbAnd/rbOr and rbManual/rbAuto. Nothing here links a
            // button to its partner.
            rbAnd = view.FindViewById<RadioButton>(Resource.Id.rbAnd);
            rbOr = view.FindViewById<RadioButton>(Resource.Id.rbOr);
            rbManual = view.FindViewById<RadioButton>(Resource.Id.rbManual);
            rbAuto = view.FindViewById<RadioButton>(Resource.Id.rbAuto);

            // Seven option checkboxes; no change listeners are attached to them in this method.
            chTimeOut = view.FindViewById<CheckBox>(Resource.Id.chTimeOut);
            chBinaryTrigger = view.FindViewById<CheckBox>(Resource.Id.chBinaryTrigger);
            chClearTestAafterStartEdit = view.FindViewById<CheckBox>(Resource.Id.chClearTestAafterStartEdit);
            chUp = view.FindViewById<CheckBox>(Resource.Id.chUp);
            chDown = view.FindViewById<CheckBox>(Resource.Id.chDown);
            chEnableReset = view.FindViewById<CheckBox>(Resource.Id.chEnableReset);
            chShowOnlyLastChange = view.FindViewById<CheckBox>(Resource.Id.chShowOnlyLastChange);

            // Only the two report buttons are found here. The delete dialog and its two buttons
            // are not looked up in this method.
            btnAddToReport = view.FindViewById<Button>(Resource.Id.btnAddToReport);
            btnDeleteReport = view.FindViewById<Button>(Resource.Id.btnDeleteReport);

            // These run only after every lookup above has finished, so any of these fields they
            // use is already bound to the current view. Their relative order is kept as written.
            ConstructorInit();
            InitApp();
            LoadHardwareConfig();
            LoadData();

            // CheckManualOrAutoStatus runs on this new thread, not on the Android UI thread.
            // Android allows view changes only from the UI thread, so any work on views from there
            // has to be posted back to it.
            checkManualOrAuto = new Thread(CheckManualOrAutoStatus);
            // The start comes after LoadData returns, so the thread begins only once all four init
            // calls have completed.
            checkManualOrAuto.Start();

            // Passing this makes the fragment's OnGlobalLayout run on each layout pass of this
            // view tree. It is registered again on every OnCreateView, against the observer of the
            // new view.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            // Returned unattached; the fragment manager inserts it into container, matching the
            // false passed to Inflate.
            return view;
        }
    }
}
