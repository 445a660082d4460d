/*
 * Builds the sequencer table screen as a support-library fragment. NewInstance stores the activity
 * data object in a field. OnCreateView inflates the SeqTable layout, caches every control it
 * needs, attaches click and checked handlers, and then runs a fixed series of setup calls. After
 * that it registers the fragment as a global-layout listener on its own root view. The controller
 * is never stored in the fragment: both controller properties and CurrentFrameIndex read it from
 * SplashActivity's static OwnerController each time they are used.
 */
using Android.App;
using Android.OS;
using System.CodeDom;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using MySystem;
using LorroVan;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using PelsaTro.SRC.Activities.Splash;
using static Android.Views.ViewTreeObserver;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest;
using Android.Support.V7.Widget;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, IOnGlobalLayoutListener, AdapterView.IOnItemSelectedListener
    {
        #region Fields
        /// <summary>
        /// Reads the shared controller held statically on SplashActivity on every access, so it
        /// always reflects the controller's current frame index.
        /// </summary>
        private int CurrentFrameIndex => SplashActivity.OwnerController.CurrentFrameIndex;

        /// <summary>
        /// Returns OwnerController converted to LorroVan.Master.MasterController. Public callers
        /// can reach the controller through the master type without depending on the
        /// sequencer-specific controller type. Because it goes through OwnerController, it also
        /// re-reads the static on every access.
        /// </summary>
        public LorroVan.Master.MasterController OwnerControllerMaster => OwnerController;

        /// <summary>
        /// Reads SplashActivity.OwnerController on each access and keeps no copy here. If the
        /// static is replaced, this property follows the new object. If the static is null, every
        /// caller receives null.
        /// </summary>
        private LorroVan.AMProSequencer.AMProSequencerController OwnerController => Activities.Splash.SplashActivity.OwnerController;

        /// <summary>
        /// Toolbar images. OnCreateView binds each one's Click event to the handler named beside it
        /// there: value views, insert and remove state, first, previous, next and last state, and
        /// the three trigger images.
        /// </summary>
        private ImageView imgPrimaryValue;
        private ImageView imgSecondaryValue;
        private ImageView imgInsertState;
        private ImageView imgRemoveState;
        private ImageView imgFirstState;
        private ImageView imgPreviousState;
        private ImageView imgNextState;
        private ImageView imgLastState;
        private ImageView imgTimeOutTrigger;
        private ImageView imgSpaceKeyTrigger;
        private ImageView imgBinaryTrigger;

        /// <summary>
        /// Public spinner fields that OnCreateView fills by resource id. Each of the ten channels
        /// has an amplitude-unit spinner and a frequency-unit spinner: Va1, Va2, Va3, Vb1, Ia1,
        /// Ia2, Ia3, Ib1, Ib2 and Ib3. There is also a time-out unit spinner, a state-type spinner
        /// and one channel spinner per channel. All of them stay null until OnCreateView has run,
        /// so code reading them must wait until the view exists.
        /// </summary>
        public Spinner spVa1AmpUnit;
        public Spinner spVa1FreqUnit;
        public Spinner spVa2AmpUnit;
        public Spinner spVa2FreqUnit;
        public Spinner spVa3AmpUnit;
        public Spinner spVa3FreqUnit;
        public Spinner spVb1AmpUnit;
        public Spinner spVb1FreqUnit;
        public Spinner spIa1AmpUnit;
        public Spinner spIa1FreqUnit;
        public Spinner spIa2AmpUnit;
        public Spinner spIa2FreqUnit;
        public Spinner spIa3AmpUnit;
        public Spinner spIa3FreqUnit;
        public Spinner spIb1AmpUnit;
        public Spinner spIb1FreqUnit;
        public Spinner spIb2AmpUnit;
        public Spinner spIb2FreqUnit;
        public Spinner spIb3AmpUnit;
        public Spinner spIb3FreqUnit;
        public Spinner spTimeOutUnit;
        public Spinner spStateType;
        public Spinner spVa1Channel;
        public Spinner spVa2Channel;
        public Spinner spVa3Channel;
        public Spinner spVb1Channel;
        public Spinner spIa1Channel;
        public Spinner spIa2Channel;
        public Spinner spIa3Channel;
        public Spinner spIb1Channel;
        public Spinner spIb2Channel;
        public Spinner spIb3Channel;

        /// <summary>
        /// Per-channel amplitude, phase and frequency editors for the four voltage channels (Va1,
        /// Va2, Va3, Vb1). OnCreateView assigns them and they are null before that.
        /// </summary>
        public EditText edtVa1Amp;
        public EditText edtVa1Phase;
        public EditText edtVa1Freq;
        public EditText edtVa2Amp;
        public EditText edtVa2Phase;
        public EditText edtVa2Freq;
        public EditText edtVa3Amp;
        public EditText edtVa3Phase;
        public EditText edtVa3Freq;
        public EditText edtVb1Amp;
        public EditText edtVb1Phase;
        public EditText edtVb1Freq;

        /// <summary>
        /// Amplitude, phase and frequency editors for the six current channels (Ia1–Ia3, Ib1–Ib3),
        /// assigned in OnCreateView like the voltage editors above.
        /// </summary>
        public EditText edtIa1Amp;
        public EditText edtIa1Phase;
        public EditText edtIa1Freq;
        public EditText edtIa2Amp;
        public EditText edtIa2Phase;
        public EditText edtIa2Freq;
        public EditText edtIa3Amp;
        public EditText edtIa3Phase;
        public EditText edtIa3Freq;
        public EditText edtIb1Amp;
        public EditText edtIb1Phase;
        public EditText edtIb1Freq;
        public EditText edtIb2Amp;
        public EditText edtIb2Phase;
        public EditText edtIb2Freq;
        public EditText edtIb3Amp;
        public EditText edtIb3Phase;
        public EditText edtIb3Freq;

        public EditText entry;
        /// <summary>
        /// The state-count editor and the time-out editor are looked up in OnCreateView. The
        /// time-out editor sits next to spTimeOutUnit and lnTimeOut.
        /// </summary>
        public EditText edtNumberOfState;
        public EditText edtTimeOut;

        /// <summary>
        /// One scale editor for each of the same ten channels, looked up by matching resource ids
        /// in OnCreateView.
        /// </summary>
        public EditText edtVa1Scale;
        public EditText edtVa2Scale;
        public EditText edtVa3Scale;
        public EditText edtVb1Scale;
        public EditText edtIa1Scale;
        public EditText edtIa2Scale;
        public EditText edtIa3Scale;
        public EditText edtIb1Scale;
        public EditText edtIb2Scale;
        public EditText edtIb3Scale;

        
        /// <summary>
        /// Row containers for each channel in the analog output table. These are looked up only and
        /// get no handlers in OnCreateView.
        /// </summary>
        public LinearLayout lnVa1;
        public LinearLayout lnVa2;
        public LinearLayout lnVa3;
        public LinearLayout lnVb1;
        public LinearLayout lnIa1;
        public LinearLayout lnIa2;
        public LinearLayout lnIa3;
        public LinearLayout lnIb1;
        public LinearLayout lnIb2;
        public LinearLayout lnIb3;

        /// <summary>
        /// Containers for the same ten channels inside the transient table. They pair one-to-one
        /// with the analog rows above by channel name.
        /// </summary>
        public LinearLayout lnVa1TransientTable;
        public LinearLayout lnVa2TransientTable;
        public LinearLayout lnVa3TransientTable;
        public LinearLayout lnVb1TransientTable;
        public LinearLayout lnIa1TransientTable;
        public LinearLayout lnIa2TransientTable;
        public LinearLayout lnIa3TransientTable;
        public LinearLayout lnIb1TransientTable;
        public LinearLayout lnIb2TransientTable;
        public LinearLayout lnIb3TransientTable;

        /// <summary>
        /// The four binary-output rows are clickable: OnCreateView binds lnBinOut1 through
        /// lnBinOut4 to BinOut1_Click through BinOut4_Click, one handler per row.
        /// </summary>
        public LinearLayout lnBinOut1;
        public LinearLayout lnBinOut2;
        public LinearLayout lnBinOut3;
        public LinearLayout lnBinOut4;

        /// <summary>
        /// Ten binary-input rows and the time-out row. They are looked up in OnCreateView and no
        /// click handler is attached to them there.
        /// </summary>
        public LinearLayout lnBinInput1;
        public LinearLayout lnBinInput2;
        public LinearLayout lnBinInput3;
        public LinearLayout lnBinInput4;
        public LinearLayout lnBinInput5;
        public LinearLayout lnBinInput6;
        public LinearLayout lnBinInput7;
        public LinearLayout lnBinInput8;
        public LinearLayout lnBinInput9;
        public LinearLayout lnBinInput10;
        public LinearLayout lnTimeOut;

        /// <summary>
        /// lnDetailView and lnDetailViewTransient share the same DetailView_Click handler, so a tap
        /// on either detail area runs identical code. lnSequencerTableView is looked up only.
        /// </summary>
        public LinearLayout lnSequencerTableView;
        public LinearLayout lnDetailView;
        public LinearLayout lnDetailViewTransient;

        /// <summary>
        /// Text views for the four binary outputs and ten binary inputs, plus tvLabel. They are
        /// resolved from the same inflated root as every other control.
        /// </summary>
        public TextView tvBinOut1;
        public TextView tvBinOut2;
        public TextView tvBinOut3;
        public TextView tvBinOut4;

        public TextView tvBinInput1;
        public TextView tvBinInput2;
        public TextView tvBinInput3;
        public TextView tvBinInput4;
        public TextView tvBinInput5;
        public TextView tvBinInput6;
        public TextView tvBinInput7;
        public TextView tvBinInput8;
        public TextView tvBinInput9;
        public TextView tvBinInput10;

        public TextView tvLabel;

        /// <summary>
        /// Icons for the four binary outputs and the first eight binary inputs, assigned in
        /// OnCreateView. No handlers are attached to these icons.
        /// </summary>
        private ImageView imgBinOut1;
        private ImageView imgBinOut2;
        private ImageView imgBinOut3;
        private ImageView imgBinOut4;
        private ImageView imgBinInput1;
        private ImageView imgBinInput2;
        private ImageView imgBinInput3;
        private ImageView imgBinInput4;
        private ImageView imgBinInput5;
        private ImageView imgBinInput6;
        private ImageView imgBinInput7;
        private ImageView imgBinInput8;

        /// <summary>
        /// btnAllState and btnCurrentState are bound to BtnAllState_Click and BtnCurrentState_Click
        /// respectively in OnCreateView.
        /// </summary>
        private Button btnAllState;
        private Button btnCurrentState;

        /// <summary>
        /// The card that holds the analog output table and the card that holds the transient table,
        /// both resolved from the inflated root.
        /// </summary>
        private CardView crdAnalogOutputTable;
        private CardView crdTransientTable;

        /// <summary>
        /// The checkbox's CheckedChange event is bound to ChFreqLink_CheckedChange. It fires on
        /// each toggle, whether the user or code changes the checked state.
        /// </summary>
        private CheckBox chFreqLink;

        /// <summary>
        /// The root inflated from SeqTable. Every FindViewById call searches beneath it,
        /// OnCreateView returns it to the fragment manager, and its ViewTreeObserver is where this
        /// fragment registers as a global-layout listener.
        /// </summary>
        private View view;

        private ArrayAdapter adapterVoltageArray;
        private ArrayAdapter adapterFrequencyArray;

        private ArrayAdapter adapterCurrentArray;

        private ArrayAdapter adapterTimeArray;
        private ArrayAdapter adapterStateType;

        private ArrayAdapter adaptervoltagechannelTransientArray;
        private ArrayAdapter adaptercurrentchannelTransientArray;

        private bool IsBinOut1Short;
        private bool IsBinOut2Short;
        private bool IsBinOut3Short;
        private bool IsBinOut4Short;
        private bool IsHand;
        private bool IsBinaryTrigger;
        private bool hideShowSoftKeyboardFlag;

        /// <summary>
        /// Assigned only by NewInstance from its argument. It is public, so it can also be set or
        /// read from outside the fragment.
        /// </summary>
        public SequencerTestActivityData sequencerTestActivityData;
        public bool spinnerTouched = false;
        public bool spinnerStateTouched = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the fragment, stores the given data object directly in
        /// sequencerTestActivityData, and attaches an empty Bundle as Arguments. The data therefore
        /// travels in the field, not in the bundle. The method returns the instance without
        /// attaching it; the caller is responsible for adding it to a fragment manager.
        /// </summary>
        public static TableViewFragment NewInstance(SequencerTestActivityData SequencerTestActivityData)
        {
            var frag = new TableViewFragment();
            frag.sequencerTestActivityData = SequencerTestActivityData;
            frag.Arguments = new Bundle();
            return frag;
        }

        /// <summary>
        /// Only forwards to the base class; nothing is read from savedInstanceState here.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Runs in a fixed order: inflate, look up controls, attach handlers, run the setup calls,
        /// register the layout listener, return the root. Each step depends on the ones before it
        /// having filled the fields.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager inserts the returned view into
            // container itself; attaching here as well would add it twice. Passing container still
            // lets the layout's root resolve its layout parameters against the parent.
            view = inflater.Inflate(Resource.Layout.SeqTable, container, false);

            // Each lookup searches only within the inflated root. If an id is absent from
            // SeqTable, the field is null. For the controls that get a handler below, such as
            // imgPrimaryValue, that null then throws at the += line.
            imgPrimaryValue = view.FindViewById<ImageView>(Resource.Id.imgPrimaryValue);
            imgSecondaryValue = view.FindViewById<ImageView>(Resource.Id.imgSecondaryValue);
            imgInsertState = view.FindViewById<ImageView>(Resource.Id.imgInsertState);
            imgRemoveState = view.FindViewById<ImageView>(Resource.Id.imgRemoveState);
            imgFirstState = view.FindViewById<ImageView>(Resource.Id.imgFirstState);
            imgPreviousState = view.FindViewById<ImageView>(Resource.Id.imgPreviousState);
            imgNextState = view.FindViewById<ImageView>(Resource.Id.imgNextState);
            imgLastState = view.FindViewById<ImageView>(Resource.Id.imgLastState);
            imgTimeOutTrigger = view.FindViewById<ImageView>(Resource.Id.imgTimeOutTrigger);
            imgSpaceKeyTrigger = view.FindViewById<ImageView>(Resource.Id.imgSpaceKeyTrigger);
            imgBinaryTrigger = view.FindViewById<ImageView>(Resource.Id.imgBinaryTrigger);
            crdAnalogOutputTable = view.FindViewById<CardView>(Resource.Id.crdAnalogOutputTable);
            crdTransientTable = view.FindViewById<CardView>(Resource.Id.crdTransientTable);
            edtNumberOfState = view.FindViewById<EditText>(Resource.Id.edtNumberOfState);
            edtVa1Amp = view.FindViewById<EditText>(Resource.Id.edtVa1Amp);
            edtVa2Amp = view.FindViewById<EditText>(Resource.Id.edtVa2Amp);
            edtVa3Amp = view.FindViewById<EditText>(Resource.Id.edtVa3Amp);
            edtVb1Amp = view.FindViewById<EditText>(Resource.Id.edtVb1Amp);
            edtVa1Phase = view.FindViewById<EditText>(Resource.Id.edtVa1Phase);
            edtVa2Phase = view.FindViewById<EditText>(Resource.Id.edtVa2Phase);
            edtVa3Phase = view.FindViewById<EditText>(Resource.Id.edtVa3Phase);
            edtVb1Phase = view.FindViewById<EditText>(Resource.Id.edtVb1Phase);
            edtVa1Freq = view.FindViewById<EditText>(Resource.Id.edtVa1Freq);
            edtVa2Freq = view.FindViewById<EditText>(Resource.Id.edtVa2Freq);
            edtVa3Freq = view.FindViewById<EditText>(Resource.Id.edtVa3Freq);
            edtVb1Freq = view.FindViewById<EditText>(Resource.Id.edtVb1Freq);
            edtIa1Amp = view.FindViewById<EditText>(Resource.Id.edtIa1Amp);
            edtIa2Amp = view.FindViewById<EditText>(Resource.Id.edtIa2Amp);
            edtIa3Amp = view.FindViewById<EditText>(Resource.Id.edtIa3Amp);
            edtIb1Amp = view.FindViewById<EditText>(Resource.Id.edtIb1Amp);
            edtIb2Amp = view.FindViewById<EditText>(Resource.Id.edtIb2Amp);
            edtIb3Amp = view.FindViewById<EditText>(Resource.Id.edtIb3Amp);
            edtIa1Phase = view.FindViewById<EditText>(Resource.Id.edtIa1Phase);
            edtIa2Phase = view.FindViewById<EditText>(Resource.Id.edtIa2Phase);
            edtIa3Phase = view.FindViewById<EditText>(Resource.Id.edtIa3Phase);
            edtIb1Phase = view.FindViewById<EditText>(Resource.Id.edtIb1Phase);
            edtIb2Phase = view.FindViewById<EditText>(Resource.Id.edtIb2Phase);
            edtIb3Phase = view.FindViewById<EditText>(Resource.Id.edtIb3Phase);
            edtIa1Freq = view.FindViewById<EditText>(Resource.Id.edtIa1Freq);
            edtIa2Freq = view.FindViewById<EditText>(Resource.Id.edtIa2Freq);
            edtIa3Freq = view.FindViewById<EditText>(Resource.Id.edtIa3Freq);
            edtIb1Freq = view.FindViewById<EditText>(Resource.Id.edtIb1Freq);
            edtIb2Freq = view.FindViewById<EditText>(Resource.Id.edtIb2Freq);
            edtIb3Freq = view.FindViewById<EditText>(Resource.Id.edtIb3Freq);
            edtTimeOut = view.FindViewById<EditText>(Resource.Id.edtTimeOut);
            edtVa1Scale = view.FindViewById<EditText>(Resource.Id.edtVa1Scale);
            edtVa2Scale = view.FindViewById<EditText>(Resource.Id.edtVa2Scale);
            edtVa3Scale = view.FindViewById<EditText>(Resource.Id.edtVa3Scale);
            edtVb1Scale = view.FindViewById<EditText>(Resource.Id.edtVb1Scale);
            edtIa1Scale = view.FindViewById<EditText>(Resource.Id.edtIa1Scale);
            edtIa2Scale = view.FindViewById<EditText>(Resource.Id.edtIa2Scale);
            edtIa3Scale = view.FindViewById<EditText>(Resource.Id.edtIa3Scale);
            edtIb1Scale = view.FindViewById<EditText>(Resource.Id.edtIb1Scale);
            edtIb2Scale = view.FindViewById<EditText>(Resource.Id.edtIb2Scale);
            edtIb3Scale = view.FindViewById<EditText>(Resource.Id.edtIb3Scale);
            spVa1AmpUnit = view.FindViewById<Spinner>(Resource.Id.spVa1AmpUnit);
            spVa2AmpUnit = view.FindViewById<Spinner>(Resource.Id.spVa2AmpUnit);
            spVa3AmpUnit = view.FindViewById<Spinner>(Resource.Id.spVa3AmpUnit);
            spVb1AmpUnit = view.FindViewById<Spinner>(Resource.Id.spVb1AmpUnit);
            spVa1FreqUnit = view.FindViewById<Spinner>(Resource.Id.spVa1FreqUnit);
            spVa2FreqUnit = view.FindViewById<Spinner>(Resource.Id.spVa2FreqUnit);
            spVa3FreqUnit = view.FindViewById<Spinner>(Resource.Id.spVa3FreqUnit);
            spVb1FreqUnit = view.FindViewById<Spinner>(Resource.Id.spVb1FreqUnit);
            spIa1AmpUnit = view.FindViewById<Spinner>(Resource.Id.spIa1AmpUnit);
            spIa2AmpUnit = view.FindViewById<Spinner>(Resource.Id.spIa2AmpUnit);
            spIa3AmpUnit = view.FindViewById<Spinner>(Resource.Id.spIa3AmpUnit);
            spIb1AmpUnit = view.FindViewById<Spinner>(Resource.Id.spIb1AmpUnit);
            spIb2AmpUnit = view.FindViewById<Spinner>(Resource.Id.spIb2AmpUnit);
            spIb3AmpUnit = view.FindViewById<Spinner>(Resource.Id.spIb3AmpUnit);
            spIa1FreqUnit = view.FindViewById<Spinner>(Resource.Id.spIa1FreqUnit);
            spIa2FreqUnit = view.FindViewById<Spinner>(Resource.Id.spIa2FreqUnit);
            spIa3FreqUnit = view.FindViewById<Spinner>(Resource.Id.spIa3FreqUnit);
            spIb1FreqUnit = view.FindViewById<Spinner>(Resource.Id.spIb1FreqUnit);
            spIb2FreqUnit = view.FindViewById<Spinner>(Resource.Id.spIb2FreqUnit);
            spIb3FreqUnit = view.FindViewById<Spinner>(Resource.Id.spIb3FreqUnit);
            spTimeOutUnit = view.FindViewById<Spinner>(Resource.Id.spTimeOutUnit);
            spStateType = view.FindViewById<Spinner>(Resource.Id.spStateType);
            spVa1Channel = view.FindViewById<Spinner>(Resource.Id.spVa1Channel);
            spVa2Channel = view.FindViewById<Spinner>(Resource.Id.spVa2Channel);
            spVa3Channel = view.FindViewById<Spinner>(Resource.Id.spVa3Channel);
            spVb1Channel = view.FindViewById<Spinner>(Resource.Id.spVb1Channel);
            spIa1Channel = view.FindViewById<Spinner>(Resource.Id.spIa1Channel);
            spIa2Channel = view.FindViewById<Spinner>(Resource.Id.spIa2Channel);
            spIa3Channel = view.FindViewById<Spinner>(Resource.Id.spIa3Channel);
            spIb1Channel = view.FindViewById<Spinner>(Resource.Id.spIb1Channel);
            spIb2Channel = view.FindViewById<Spinner>(Resource.Id.spIb2Channel);
            spIb3Channel = view.FindViewById<Spinner>(Resource.Id.spIb3Channel);
            lnVa1 = view.FindViewById<LinearLayout>(Resource.Id.lnVa1);
            lnVa2 = view.FindViewById<LinearLayout>(Resource.Id.lnVa2);
            lnVa3 = view.FindViewById<LinearLayout>(Resource.Id.lnVa3);
            lnVb1 = view.FindViewById<LinearLayout>(Resource.Id.lnVb1);
            lnIa1 = view.FindViewById<LinearLayout>(Resource.Id.lnIa1);
            lnIa2 = view.FindViewById<LinearLayout>(Resource.Id.lnIa2);
            lnIa3 = view.FindViewById<LinearLayout>(Resource.Id.lnIa3);
            lnIb1 = view.FindViewById<LinearLayout>(Resource.Id.lnIb1);
            lnIb2 = view.FindViewById<LinearLayout>(Resource.Id.lnIb2);
            lnIb3 = view.FindViewById<LinearLayout>(Resource.Id.lnIb3);
            lnVa1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnVa1TransientTable);
            lnVa2TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnVa2TransientTable);
            lnVa3TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnVa3TransientTable);
            lnVb1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnVb1TransientTable);
            lnIa1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnIa1TransientTable);
            lnIa2TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnIa2TransientTable);
            lnIa3TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnIa3TransientTable);
            lnIb1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnIb1TransientTable);
            lnIb2TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnIb2TransientTable);
            lnIb3TransientTable = view.FindViewById<LinearLayout>(Resource.Id.lnIb3TransientTable);
            lnBinOut1 = view.FindViewById<LinearLayout>(Resource.Id.lnBinOut1);
            lnBinOut2 = view.FindViewById<LinearLayout>(Resource.Id.lnBinOut2);
            lnBinOut3 = view.FindViewById<LinearLayout>(Resource.Id.lnBinOut3);
            lnBinOut4 = view.FindViewById<LinearLayout>(Resource.Id.lnBinOut4);
            lnBinInput1 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput1);
            lnBinInput2 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput2);
            lnBinInput3 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput3);
            lnBinInput4 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput4);
            lnBinInput5 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput5);
            lnBinInput6 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput6);
            lnBinInput7 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput7);
            lnBinInput8 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput8);
            lnBinInput9 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput9);
            lnBinInput10 = view.FindViewById<LinearLayout>(Resource.Id.lnBinInput10);
            lnTimeOut = view.FindViewById<LinearLayout>(Resource.Id.lnTimeOut);
            imgBinOut1 = view.FindViewById<ImageView>(Resource.Id.imgBinOut1);
            imgBinOut2 = view.FindViewById<ImageView>(Resource.Id.imgBinOut2);
            imgBinOut3 = view.FindViewById<ImageView>(Resource.Id.imgBinOut3);
            imgBinOut4 = view.FindViewById<ImageView>(Resource.Id.imgBinOut4);
            imgBinInput1 = view.FindViewById<ImageView>(Resource.Id.imgBinInput1);
            imgBinInput2 = view.FindViewById<ImageView>(Resource.Id.imgBinInput2);
            imgBinInput3 = view.FindViewById<ImageView>(Resource.Id.imgBinInput3);
            imgBinInput4 = view.FindViewById<ImageView>(Resource.Id.imgBinInput4);
            imgBinInput5 = view.FindViewById<ImageView>(Resource.Id.imgBinInput5);
            imgBinInput6 = view.FindViewById<ImageView>(Resource.Id.imgBinInput6);
            imgBinInput7 = view.FindViewById<ImageView>(Resource.Id.imgBinInput7);
            imgBinInput8 = view.FindViewById<ImageView>(Resource.Id.imgBinInput8);
            tvBinOut1 = view.FindViewById<TextView>(Resource.Id.tvBinOut1);
            tvBinOut2 = view.FindViewById<TextView>(Resource.Id.tvBinOut2);
            tvBinOut3 = view.FindViewById<TextView>(Resource.Id.tvBinOut3);
            tvBinOut4 = view.FindViewById<TextView>(Resource.Id.tvBinOut4);
            tvBinInput1 = view.FindViewById<TextView>(Resource.Id.tvBinInput1);
            tvBinInput2 = view.FindViewById<TextView>(Resource.Id.tvBinInput2);
            tvBinInput3 = view.FindViewById<TextView>(Resource.Id.tvBinInput3);
            tvBinInput4 = view.FindViewById<TextView>(Resource.Id.tvBinInput4);
            tvBinInput5 = view.FindViewById<TextView>(Resource.Id.tvBinInput5);
            tvBinInput6 = view.FindViewById<TextView>(Resource.Id.tvBinInput6);
            tvBinInput7 = view.FindViewById<TextView>(Resource.Id.tvBinInput7);
            tvBinInput8 = view.FindViewById<TextView>(Resource.Id.tvBinInput8);
            tvBinInput9 = view.FindViewById<TextView>(Resource.Id.tvBinInput9);
            tvBinInput10 = view.FindViewById<TextView>(Resource.Id.tvBinInput10);
            tvLabel = view.FindViewById<TextView>(Resource.Id.tvLabel);
            chFreqLink = view.FindViewById<CheckBox>(Resource.Id.chFreqLink);
            lnSequencerTableView = view.FindViewById<LinearLayout>(Resource.Id.lnSequencerTableView);
            lnDetailView = view.FindViewById<LinearLayout>(Resource.Id.lnDetailView);
            lnDetailViewTransient = view.FindViewById<LinearLayout>(Resource.Id.lnDetailViewTransient);
            btnAllState = view.FindViewById<Button>(Resource.Id.btnAllState);
            btnCurrentState = view.FindViewById<Button>(Resource.Id.btnCurrentState);

            // Handlers are attached with += to controls inflated during this call. If OnCreateView
            // runs again, it works on a fresh set of views, so handlers do not pile up on the same
            // control across calls.
            imgPrimaryValue.Click += PrimaryValue_Click;
            imgSecondaryValue.Click += SecondaryValue_Click;
            // The four navigation images and the insert and remove images are each bound to a
            // separate handler, so the state-edit and state-navigation actions stay independent.
            imgInsertState.Click += tsbInsertAfterToolStripButton2_Click;
            imgRemoveState.Click += tsbDeleteStateToolStripButton_Click;
            imgNextState.Click += tsbNextStateToolStripButton_Click;
            imgPreviousState.Click += tsbPreviosStateToolStripButton_Click;
            imgLastState.Click += tsbLastStateToolStripButton_Click;
            imgFirstState.Click += tsbFirstStateToolStripButton_Click;
            imgTimeOutTrigger.Click += ImgTimeOutTrigger_Click;
            imgSpaceKeyTrigger.Click += ImgSpaceKeyTrigger_Click;
            imgBinaryTrigger.Click += ImgBinaryTrigger_Click;
            // Each binary-output row gets its own handler rather than a shared one. BinOut1_Click
            // through BinOut4_Click match the rows in numeric order.
            lnBinOut1.Click += BinOut1_Click;
            lnBinOut2.Click += BinOut2_Click;
            lnBinOut3.Click += BinOut3_Click;
            lnBinOut4.Click += BinOut4_Click;
            btnAllState.Click += BtnAllState_Click;
            btnCurrentState.Click += BtnCurrentState_Click;
            // Subscribing to CheckedChange here, after the view exists, means any checked state
            // the later setup calls set on chFreqLink also reaches ChFreqLink_CheckedChange.
            chFreqLink.CheckedChange += ChFreqLink_CheckedChange;
            // Both detail containers feed the same handler, so that handler receives either
            // container as its sender.
            lnDetailView.Click += DetailView_Click;
            lnDetailViewTransient.Click += DetailView_Click;

            // The setup calls run only after every field above has been assigned and every handler
            // attached. They can therefore use any cached control. Moving them above the lookups
            // would leave them facing null fields, and moving them above the handler wiring would
            // stop any event they raise on a control from reaching its handler. ConstructorInit
            // comes first, the voltage, current, binary-output and binary-input calls follow, and
            // UpdateStateNavigator and LoadData run last.
            ConstructorInit();
            VoltageHardware();
            CurrentHardware();
            BinOutputHardware();
            BinInputHardware();
            UpdateStateNavigator();
            LoadData();
            // Registers this fragment as an IOnGlobalLayoutListener on the root's tree observer.
            // The platform calls OnGlobalLayout after layout passes, when view sizes are known,
            // and can call it again on later passes. Registering last means the first callback
            // sees controls that every setup call has already configured.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            // Hands the configured root to the fragment manager, which places it in container;
            // until then the fragment is not on screen.
            return view;
        }


        #endregion
    }
    }
