/*
 * Drives the quick-test detail screen: amplitude, phase and frequency fields for four voltage rows
 * and six current rows, four tappable binary outputs and ten binary input readouts. Values go from
 * SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0] into the fields through
 * LoadData, load and convertDataTONumberUnit. They come back on focus loss through Update_Entries,
 * correctNumberAndUnit, changeToNumber and SaveData. Spinner changes, the Done key and the
 * keyboard-close check in OnGlobalLayout all lead to Update_Entries, which saves the whole frame.
 * While a test runs, saves and binary output taps are also passed on through the owner controller.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using System;
using PelsaTro.SRC.Activities.Splash;
using LorroVan;
using Android.Widget;
using QuareLia;
using Android.Views.InputMethods;
using PelsaTro.SRC.Activities.GeneralTest.QuickTest;
using Android.Graphics;
using Android.Util;
using Android.Views.Animations;
using LorroVan.Room;
using QuareLia.Arithmetic;
using Java.Lang;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    /// <summary>
    /// Implements IOnGlobalLayoutListener so it can register itself on its own view tree in
    /// OnCreateView. The test values it edits live on the owner controller's FrameList[0]. The
    /// fields here hold views, adapters and a few small UI flags.
    /// </summary>
    public class DetailViewFragment : Fragment, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener
    {

        public int defaultKeyboardHeightDP = 100;
        /// <summary>
        /// The extra 48 dp on API 21+ keeps the navigation bar from being taken for a keyboard.
        /// </summary>
        public int EstimatedKeyboardDP = 100 + ((int)Build.VERSION.SdkInt >= 21 ? 48 : 0);
        /// <summary>
        /// Scratch rectangle that OnGlobalLayout passes to GetWindowVisibleDisplayFrame on every
        /// layout pass. It holds only the most recent visible frame, so no other code should rely
        /// on its contents.
        /// </summary>
        public Rect rect = new Rect();

        /// <summary>
        /// Unit pickers beside the amplitude and frequency fields. changeToNumber reads the first
        /// character of the selected label as a prefix, and correctNumberAndUnit reads and returns
        /// the selected position. The label order in the array resources therefore defines the unit
        /// indices.
        /// </summary>
        public Spinner spVa1AmpUnit, spVa1FreqUnit, spVa2AmpUnit, spVa2FreqUnit, spVa3AmpUnit, spVa3FreqUnit, spVb1AmpUnit, spVb1FreqUnit;
        /// <summary>
        /// Current counterparts of the voltage spinners. Each of the six current rows has an
        /// amplitude spinner and a frequency spinner, while phase fields have none.
        /// </summary>
        public Spinner spIa1AmpUnit, spIa1FreqUnit, spIa2AmpUnit, spIa2FreqUnit, spIa3AmpUnit, spIa3FreqUnit, spIb1AmpUnit, spIb1FreqUnit, spIb2AmpUnit, spIb2FreqUnit, spIb3AmpUnit, spIb3FreqUnit;

        /// <summary>
        /// Each field's Tag holds its text from the moment it gained focus. Update_Entries and
        /// correctNumberAndUnit restore from it when input is blank or partial, or when it cannot
        /// be rescaled.
        /// </summary>
        public EditText edtVa1Amp, edtVa1Phase, edtVa1Freq, edtVa2Amp, edtVa2Phase, edtVa2Freq, edtVa3Amp, edtVa3Phase, edtVa3Freq, edtVb1Amp, edtVb1Phase, edtVb1Freq;
        /// <summary>
        /// Current fields mirror the voltage ones: amplitude and frequency go through unit scaling,
        /// while phase is stored as typed after any reduction by 360.
        /// </summary>
        public EditText edtIa1Amp, edtIa1Phase, edtIa1Freq, edtIa2Amp, edtIa2Phase, edtIa2Freq, edtIa3Amp, edtIa3Phase, edtIa3Freq, edtIb1Amp, edtIb1Phase, edtIb1Freq, edtIb2Amp, edtIb2Phase, edtIb2Freq, edtIb3Amp, edtIb3Phase, edtIb3Freq;
        /// <summary>
        /// Update_Entries has a parameter with the same name, so inside that method the name refers
        /// to the parameter. correctNumberAndUnit reads this member.
        /// </summary>
        public EditText entry;

        /// <summary>
        /// Row containers. The hardware config sets their visibility, and DisableAll and EnableAll
        /// set their enabled state. Hidden rows still take part in LoadData and SaveData.
        /// </summary>
        public LinearLayout lnVa1, lnVa2, lnVa3, lnVb1, lnIa1, lnIa2, lnIa3, lnIb1, lnIb2, lnIb3;
        /// <summary>
        /// Tap targets for the four binary outputs. Each one toggles contact 0 to 3 of
        /// FrameList[0].BinOutConfig.
        /// </summary>
        public LinearLayout lnBinOut1, lnBinOut2, lnBinOut3, lnBinOut4;
        /// <summary>
        /// Binary input rows 1 to 10 map to HardwareData.BinaryInputConfig.ContactDataList[0] to
        /// [9] in BinInputHardware.
        /// </summary>
        public LinearLayout lnBinInput1, lnBinInput2, lnBinInput3, lnBinInput4, lnBinInput5, lnBinInput6, lnBinInput7, lnBinInput8, lnBinInput9, lnBinInput10;
        /// <summary>
        /// Labels for binary outputs and inputs. Output labels are hidden together with their row,
        /// and input labels are blanked by ClearAll.
        /// </summary>
        public TextView tvBinOut1, tvBinOut2, tvBinOut3, tvBinOut4;
        public TextView tvBinInput1, tvBinInput2, tvBinInput3, tvBinInput4, tvBinInput5, tvBinInput6, tvBinInput7, tvBinInput8, tvBinInput9, tvBinInput10;
        /// <summary>
        /// Output icons show binary_Short or binary_Open from the stored contact status; LoadData
        /// and each tap set them.
        /// </summary>
        ImageView imgBinOut1, imgBinOut2, imgBinOut3, imgBinOut4;
        ImageView imgBinInput1, imgBinInput2, imgBinInput3, imgBinInput4, imgBinInput5, imgBinInput6, imgBinInput7, imgBinInput8;

        /// <summary>
        /// Mirrors FrameList[0].FragMain.IsLinkFrequency. setFreq and LoadData test the flag, not
        /// the checkbox.
        /// </summary>
        CheckBox chFreqLink;
        /// <summary>
        /// Root view returned by OnCreateView, kept for OnGlobalLayout, which measures it and
        /// clears its focus.
        /// </summary>
        View view;
        /// <summary>
        /// Each adapter is shared by several spinners of the same quantity, so all voltage, current
        /// or frequency spinners list the same items in the same order.
        /// </summary>
        ArrayAdapter adapterVoltageArray, adapterFrequencyArray, adapterCurrentArray;

        /// <summary>
        /// Last toggled state of each output. Each click handler recomputes it from the stored
        /// contact status before using it, so these values never drive the toggle themselves.
        /// </summary>
        bool IsBinOut1Short = false, IsBinOut2Short = false, IsBinOut3Short = false, IsBinOut4Short = false;

        /// <summary>
        /// True after a layout pass saw the keyboard open. OnGlobalLayout acts only on the change
        /// from open to closed, then resets it.
        /// </summary>
        private bool hideShowSoftKeyboardFlag;


        public QuickTestActivityData quickTestActivityData;
        /// <summary>
        /// The test data is held in a field rather than in Arguments, so it is not restored if the
        /// fragment is recreated.
        /// </summary>
        public static DetailViewFragment NewInstance(QuickTestActivityData quickTestActivityData)
        {
            return new DetailViewFragment
            {
                quickTestActivityData = quickTestActivityData,

                Arguments = new Bundle()
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Inflates with attachToRoot false because the fragment manager adds the returned view to
        /// the container itself. The lookups below have no null checks, so every id must exist in
        /// fragment_quick_detail, or later steps fail when they first touch the missing view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.fragment_quick_detail, container, false);

            #region Finde and initial componenets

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


            // Each spinner must sit in the same parent as its value field, with the field at child
            // 0, because Spinner_ItemSelected finds the field by that position.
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

            // Rows are looked up for visibility and enabled changes only. Fields and spinners are
            // found directly by id, not through these rows.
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

            chFreqLink = view.FindViewById<CheckBox>(Resource.Id.chFreqLink);
            #endregion

            // Order matters here. Adapters must be set before InitApp attaches ItemSelected, and
            // before LoadData selects units. Hardware visibility is applied before values are
            // loaded.
            ConstructorInit();
            InitApp();
            // Visibility does not affect loading, so LoadData still fills rows that this call
            // hides.
            LoadHardwareConfig();
            LoadData();

            // From here on, OnGlobalLayout runs after each layout pass of this view tree,
            // including the pass caused when the soft keyboard resizes the window.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            return view;
        }

        #region Initialaization
        /// <summary>
        /// Forces frame 0 to type VF before any values are shown. It hooks focus and Done handling
        /// on all 30 fields; the indices match GetEntries, whose default case returns null.
        /// </summary>
        void ConstructorInit()
        {
            // ChangeType runs again each time the view is recreated, so any other type set on
            // frame 0 in the meantime is replaced when this screen reappears.
            SplashActivity.OwnerController.TestNear.FrameList[0].ChangeType(FrameType.Quick);

            // Each field gets both handlers exactly once per inflated view, and the views are new
            // each time, so handlers do not pile up. Raising the bound past 29 would subscribe to
            // the null default of GetEntries and throw.
            for (int i = 0; i < 30; i++)
            {
                GetEntries(i).FocusChange += Entries_Focused;
                GetEntries(i).EditorAction += EditText_EditorAction;
            }

            // Adapters are built with MainActivity.Instance as the context. The same drop-down
            // layout serves as both the closed item view and the drop-down row.
            // Spinner_ItemSelected later casts the closed view to TextView, which this layout
            // satisfies.
            adapterVoltageArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.units_Voltage, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterVoltageArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterFrequencyArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.units_Frequency, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterFrequencyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCurrentArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.units_Current, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterCurrentArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Positions index into these arrays, so each array must keep its base unit at index 2
            // for voltage and current, and at index 1 for frequency. The scaling helpers assume
            // those positions.
            spVa1AmpUnit.Adapter = adapterVoltageArray;
            spVa2AmpUnit.Adapter = adapterVoltageArray;
            spVa3AmpUnit.Adapter = adapterVoltageArray;
            spVb1AmpUnit.Adapter = adapterVoltageArray;
            spVa1FreqUnit.Adapter = adapterFrequencyArray;
            spVa2FreqUnit.Adapter = adapterFrequencyArray;
            spVa3FreqUnit.Adapter = adapterFrequencyArray;
            spVb1FreqUnit.Adapter = adapterFrequencyArray;

            spIa1AmpUnit.Adapter = adapterCurrentArray;
            spIa2AmpUnit.Adapter = adapterCurrentArray;
            spIa3AmpUnit.Adapter = adapterCurrentArray;
            spIb1AmpUnit.Adapter = adapterCurrentArray;
            spIb2AmpUnit.Adapter = adapterCurrentArray;
            spIb3AmpUnit.Adapter = adapterCurrentArray;
            spIa1FreqUnit.Adapter = adapterFrequencyArray;
            spIa2FreqUnit.Adapter = adapterFrequencyArray;
            spIa3FreqUnit.Adapter = adapterFrequencyArray;
            spIb1FreqUnit.Adapter = adapterFrequencyArray;
            spIb2FreqUnit.Adapter = adapterFrequencyArray;
            spIb3FreqUnit.Adapter = adapterFrequencyArray;
        }
        /// <summary>
        /// Attaches every user-driven handler. All spinners share Spinner_ItemSelected, which finds
        /// the field beside the spinner. A unit change made in code, as in load or Update_Entries,
        /// therefore also revalidates and saves.
        /// </summary>
        private void InitApp()
        {
            // The row receives the click rather than the icon, so the whole row is the tap target.
            lnBinOut1.Click += BinOut1_Click;
            lnBinOut2.Click += BinOut2_Click;
            lnBinOut3.Click += BinOut3_Click;
            lnBinOut4.Click += BinOut4_Click;
            // CheckedChange also fires when LoadData changes Checked in code. The handler then
            // writes back the value it just read from FragMain.
            chFreqLink.CheckedChange += ChFreqLink_CheckedChange;
            spVa1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVa2AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVa3AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVb1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVa1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spVa2FreqUnit.ItemSelected += Spinner_ItemSelected;
            spVa3FreqUnit.ItemSelected += Spinner_ItemSelected;
            spVb1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIa1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIa2AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIa3AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIb1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIb2AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIb3AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIa1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIa2FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIa3FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIb1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIb2FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIb3FreqUnit.ItemSelected += Spinner_ItemSelected;
        }
        #endregion
        /// <summary>
        /// Sets only visibility, from HardwareData. It does not reload values, so LoadData is still
        /// needed to fill the fields. It can be rerun on its own because it touches nothing else.
        /// </summary>
        public void LoadHardwareConfig()
        {
            VoltageHardware();
            CurrentHardware();
            BinOutputHardware();
            BinInputHardware();
        }
        /// <summary>
        /// Writes the checkbox state straight into FragMain.IsLinkFrequency without touching any
        /// frequency. Turning the link on therefore takes effect at the next frequency edit, when
        /// setFreq pushes that value to all channels.
        /// </summary>
        private void ChFreqLink_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as CheckBox).Checked == true)
                SplashActivity.OwnerController.TestNear.FrameList[0].FragMain.IsLinkFrequency = true;
            else
                SplashActivity.OwnerController.TestNear.FrameList[0].FragMain.IsLinkFrequency = false;

        }
        /// <summary>
        /// Toggles binary output contact 0, updates its icon and the frame's contact status, and
        /// recalculates test info. While a test runs, the frame is marked ChangeOutputs and the
        /// change is sent on.
        /// </summary>
        private void BinOut1_Click(object sender, EventArgs e)
        {
            // The new state is the opposite of the stored one: ShortCircuit becomes open, and any
            // other status becomes short. Example: a stored OpenCircuit gives true, the short
            // icon, and ShortCircuit written back.
            IsBinOut1Short = SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[0].Status != BinaryOutputContactStatus.ShortCircuit;
            imgBinOut1.SetBackgroundResource(IsBinOut1Short == true ? Resource.Drawable.binary_Short : Resource.Drawable.binary_Open);
            if (IsBinOut1Short == true)
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.OpenCircuit;

            // Recalculation runs after the status write, and whether or not a test is running, so
            // test info always reflects the new contact.
            SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
            if (SplashActivity.OwnerController.IsTestRunning)
            {
                // quickType is set before the send so that CheckFrameTypeForSendChangeToMain sees
                // it. These handlers pass true as the second argument, where SaveData passes
                // false.
                SplashActivity.OwnerController.TestNear.FrameList[0].quickType = QuickType.UpdteValue;
                SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], true, false);
            }
        }
        /// <summary>
        /// Same toggle as BinOut1_Click, on contact 1 and imgBinOut2. The four handlers differ only
        /// in index and icon, so a change to one normally belongs in all four.
        /// </summary>
        private void BinOut2_Click(object sender, EventArgs e)
        {
            IsBinOut2Short = SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[1].Status != BinaryOutputContactStatus.ShortCircuit;
            imgBinOut2.SetBackgroundResource(IsBinOut2Short == true ? Resource.Drawable.binary_Short : Resource.Drawable.binary_Open);
            if (IsBinOut2Short == true)
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.OpenCircuit;

            SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
            if (SplashActivity.OwnerController.IsTestRunning)
            {
                SplashActivity.OwnerController.TestNear.FrameList[0].quickType = QuickType.UpdteValue;
                SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], true, false);
            }
        }
        /// <summary>
        /// Same toggle on contact 2, shown by imgBinOut3.
        /// </summary>
        private void BinOut3_Click(object sender, EventArgs e)
        {
            IsBinOut3Short = SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[2].Status != BinaryOutputContactStatus.ShortCircuit;
            imgBinOut3.SetBackgroundResource(IsBinOut3Short == true ? Resource.Drawable.binary_Short : Resource.Drawable.binary_Open);
            if (IsBinOut3Short == true)
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.OpenCircuit;

            SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
            if (SplashActivity.OwnerController.IsTestRunning)
            {
                SplashActivity.OwnerController.TestNear.FrameList[0].quickType = QuickType.UpdteValue;
                SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], true, false);
            }
        }
        /// <summary>
        /// Same toggle on contact 3, shown by imgBinOut4, the last of the four outputs.
        /// </summary>
        private void BinOut4_Click(object sender, EventArgs e)
        {
            IsBinOut4Short = SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[3].Status != BinaryOutputContactStatus.ShortCircuit;
            imgBinOut4.SetBackgroundResource(IsBinOut4Short == true ? Resource.Drawable.binary_Short : Resource.Drawable.binary_Open);
            if (IsBinOut4Short == true)
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[3].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[3].Status = BinaryOutputContactStatus.OpenCircuit;

            SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
            if (SplashActivity.OwnerController.IsTestRunning)
            {
                SplashActivity.OwnerController.TestNear.FrameList[0].quickType = QuickType.UpdteValue;
                SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], true, false);
            }
        }

        /// <summary>
        /// Populates every field and binary-output icon from FrameList[0]. A tap on a binary output
        /// toggles from the contact's stored status, so the first tap after loading changes it.
        /// </summary>
        public void LoadData()
        {
            // load converts each stored base-unit value into text plus a spinner position. Its
            // SetSelection can raise ItemSelected, which runs Update_Entries and SaveData for that
            // field after loading and writes back what was just loaded.
            load(edtVa1Amp, spVa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1AmplitudeDoub, "V");
            // Phase has no unit spinner. It is shown with plain ToString, and SaveData reads it
            // back with an empty unit, so with factor 1. Both directions use the current culture
            // for the number format.
            edtVa1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1PhaseDoub.ToString();
            load(edtVa1Freq, spVa1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1FrequencyDoub, "Hz");

            load(edtVa2Amp, spVa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2AmplitudeDoub, "V");
            edtVa2Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2PhaseDoub.ToString();
            load(edtVa2Freq, spVa2FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2FrequencyDoub, "Hz");

            load(edtVa3Amp, spVa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3AmplitudeDoub, "V");
            edtVa3Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3PhaseDoub.ToString();
            load(edtVa3Freq, spVa3FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3FrequencyDoub, "Hz");

            load(edtVb1Amp, spVb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1AmplitudeDoub, "V");
            edtVb1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1PhaseDoub.ToString();
            load(edtVb1Freq, spVb1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1FrequencyDoub, "Hz");

            // Currents pass "A", which starts at position 2 with three scaling steps, the same as
            // "V".
            load(edtIa1Amp, spIa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1AmplitudeDoub, "A");
            edtIa1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1PhaseDoub.ToString();
            load(edtIa1Freq, spIa1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1FrequencyDoub, "Hz");

            load(edtIa2Amp, spIa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2AmplitudeDoub, "A");
            edtIa2Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2PhaseDoub.ToString();
            load(edtIa2Freq, spIa2FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2FrequencyDoub, "Hz");

            load(edtIa3Amp, spIa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3AmplitudeDoub, "A");
            edtIa3Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3PhaseDoub.ToString();
            load(edtIa3Freq, spIa3FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3FrequencyDoub, "Hz");

            load(edtIb1Amp, spIb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1AmplitudeDoub, "A");
            edtIb1Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1PhaseDoub.ToString();
            load(edtIb1Freq, spIb1FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1FrequencyDoub, "Hz");

            load(edtIb2Amp, spIb2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2AmplitudeDoub, "A");
            edtIb2Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2PhaseDoub.ToString();
            load(edtIb2Freq, spIb2FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2FrequencyDoub, "Hz");

            load(edtIb3Amp, spIb3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3AmplitudeDoub, "A");
            edtIb3Phase.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3PhaseDoub.ToString();
            load(edtIb3Freq, spIb3FreqUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3FrequencyDoub, "Hz");

            // Checked is set from the flag. If this changes it, ChFreqLink_CheckedChange fires and
            // stores the same value back.
            if (SplashActivity.OwnerController.TestNear.FrameList[0].FragMain.IsLinkFrequency == true)
                chFreqLink.Checked = true;
            else
                chFreqLink.Checked = false;

            // Only the icons are refreshed here. The IsBinOutNShort fields keep whatever the last
            // tap left in them.
            if (SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[0].Status == BinaryOutputContactStatus.ShortCircuit)
                imgBinOut1.SetBackgroundResource(Resource.Drawable.binary_Short);
            else
                imgBinOut1.SetBackgroundResource(Resource.Drawable.binary_Open);

            if (SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[1].Status == BinaryOutputContactStatus.ShortCircuit)
                imgBinOut2.SetBackgroundResource(Resource.Drawable.binary_Short);
            else
                imgBinOut2.SetBackgroundResource(Resource.Drawable.binary_Open);

            if (SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[2].Status == BinaryOutputContactStatus.ShortCircuit)
                imgBinOut3.SetBackgroundResource(Resource.Drawable.binary_Short);
            else
                imgBinOut3.SetBackgroundResource(Resource.Drawable.binary_Open);

            if (SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[3].Status == BinaryOutputContactStatus.ShortCircuit)
                imgBinOut4.SetBackgroundResource(Resource.Drawable.binary_Short);
            else
                imgBinOut4.SetBackgroundResource(Resource.Drawable.binary_Open);
        }
        public void SaveData()
        {
            // Amplitude and frequency use the first character of the spinner label as a prefix.
            // Example: text "2.50" with a label of two or more characters starting with "k" stores
            // 2500. With a one-character label it stores 2.5.
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1AmplitudeDoub = changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString());
            // An empty unit gives factor 1, so phase is stored exactly as typed.
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1PhaseDoub = changeToNumber(edtVa1Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1FrequencyDoub = changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2AmplitudeDoub = changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2PhaseDoub = changeToNumber(edtVa2Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2FrequencyDoub = changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3AmplitudeDoub = changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3PhaseDoub = changeToNumber(edtVa3Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3FrequencyDoub = changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1AmplitudeDoub = changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1PhaseDoub = changeToNumber(edtVb1Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1FrequencyDoub = changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1AmplitudeDoub = changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1PhaseDoub = changeToNumber(edtIa1Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1FrequencyDoub = changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2AmplitudeDoub = changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2PhaseDoub = changeToNumber(edtIa2Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2FrequencyDoub = changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3AmplitudeDoub = changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3PhaseDoub = changeToNumber(edtIa3Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3FrequencyDoub = changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1AmplitudeDoub = changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1PhaseDoub = changeToNumber(edtIb1Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1FrequencyDoub = changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2AmplitudeDoub = changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2PhaseDoub = changeToNumber(edtIb2Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2FrequencyDoub = changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString());

            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3AmplitudeDoub = changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3PhaseDoub = changeToNumber(edtIb3Phase.Text, "");
            SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3FrequencyDoub = changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString());

            // Re-syncs the link flag from the checkbox, which the CheckedChange handler already
            // keeps current.
            if (chFreqLink.Checked == true)
                SplashActivity.OwnerController.TestNear.FrameList[0].FragMain.IsLinkFrequency = true;
            else
                SplashActivity.OwnerController.TestNear.FrameList[0].FragMain.IsLinkFrequency = false;

            // Outside a running test only FragList[0] changes, and nothing is sent.
            if (SplashActivity.OwnerController.IsTestRunning)
            {
                // Runs on the FragList[0] just written, and before
                // CheckFrameTypeForSendChangeToMain, which receives the same object.
                SplashActivity.OwnerController.CorrectQuickTypeAndCalculateTestInfoAndLoadMagneticAndUpdateVisibility(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], null, true);
                // The second argument is false here. It is true in the binary output handlers,
                // which also set quickType themselves first.
                SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0], false, false);
            }

        }
        /// <summary>
        /// Maps 0..29 to fields, grouped by quantity: voltage amplitudes, then voltage phases, then
        /// voltage frequencies, followed by the current groups in the same order. Any other index
        /// returns null.
        /// </summary>
        public EditText GetEntries(int i)
        {
            // The order groups by quantity rather than by row. ConstructorInit loops 0 to 29 over
            // it to attach handlers, so a new field needs a case here and a larger loop bound.
            switch (i)
            {
                case 0: return edtVa1Amp;
                case 1: return edtVa2Amp;
                case 2: return edtVa3Amp;
                case 3: return edtVb1Amp;
                case 4: return edtVa1Phase;
                case 5: return edtVa2Phase;
                case 6: return edtVa3Phase;
                case 7: return edtVb1Phase;
                case 8: return edtVa1Freq;
                case 9: return edtVa2Freq;
                case 10: return edtVa3Freq;
                case 11: return edtVb1Freq;
                case 12: return edtIa1Amp;
                case 13: return edtIa2Amp;
                case 14: return edtIa3Amp;
                case 15: return edtIb1Amp;
                case 16: return edtIb2Amp;
                case 17: return edtIb3Amp;
                case 18: return edtIa1Phase;
                case 19: return edtIa2Phase;
                case 20: return edtIa3Phase;
                case 21: return edtIb1Phase;
                case 22: return edtIb2Phase;
                case 23: return edtIb3Phase;
                case 24: return edtIa1Freq;
                case 25: return edtIa2Freq;
                case 26: return edtIa3Freq;
                case 27: return edtIb1Freq;
                case 28: return edtIb2Freq;
                case 29: return edtIb3Freq;
                default: return null;
            }
        }
        /// <summary>
        /// Stores the text in Tag when the field gains focus, so an invalid edit can be reverted.
        /// Focus loss triggers validation and save. The entry member is updated on both events, and
        /// correctNumberAndUnit reads it.
        /// </summary>
        public void Entries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            // Only fields from GetEntries subscribe, so the cast always yields an EditText. The
            // member is overwritten on every focus change, whether focus is gained or lost.
            entry = (sender as EditText);
            if (e.HasFocus == true)
                entry.Tag = entry.Text;
            else
                Update_Entries(entry);

        }
        /// <summary>
        /// Runs when a field loses focus, and again after any unit spinner changes. It checks the
        /// value against the limits of that channel on FrameList[0].FragList[0], normalizes the
        /// number and unit, and then always calls SaveData. Blank, ".", "-" or "-." input brings back the
        /// text saved in Tag when the field gained focus.
        /// </summary>
        void Update_Entries(EditText entry)
        {
            // Trim applies only to the blank test, so "  " restores the old text, while " 5" goes
            // on to parsing. The restored text is not revalidated, but SaveData at the end still
            // stores it. Example: Tag "50", field cleared, focus lost, and the text becomes "50"
            // again.
            if (entry.Text.Trim().Length == 0 || entry.Text == "." || entry.Text == "-" || entry.Text == "-.")
            {
                entry.Text = entry.Tag.ToString();
            }
            else if (entry == edtVa1Amp)
            {
                // If the amplitude is out of range, the field goes back to the saved value, shown
                // in its own unit.
                if (changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Amplitude.Min ||
                   changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Amplitude.Max)
                {
                    // Example: stored 110 V and a typed value above Max. load rewrites "110" and
                    // selects position 2, which discards both the typed text and any unit the user
                    // picked.
                    load(edtVa1Amp, spVa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1AmplitudeDoub, "V");
                }

                // SetSelection here can raise ItemSelected, which calls Update_Entries again for
                // the first child of the spinner's parent. Writing to Text and the spinner can
                // therefore re-enter this method and SaveData more than once.
                Tuple<string, int> correctValues = correctNumberAndUnit(edtVa1Amp.Text, spVa1AmpUnit.SelectedItemPosition, "V");
                edtVa1Amp.Text = correctValues.Item1;
                spVa1AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtVa1Phase)
            {
                // Phase is reduced with %, which keeps the sign of the dividend. For example, 400
                // becomes 40 and -400 becomes -40. Results stay in the open interval (-360, 360),
                // so they may still fall outside a narrower Min or Max.
                if (System.Convert.ToDouble(edtVa1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Phase.Max)
                {
                    edtVa1Phase.Text = (System.Convert.ToDouble(edtVa1Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtVa1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Phase.Min)
                {
                    edtVa1Phase.Text = (System.Convert.ToDouble(edtVa1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa1Freq)
            {
                // An out-of-range frequency is clamped to the limit, written as a base-unit
                // number, and the spinner is set to index 1. This matches the base-unit position
                // that convertDataTONumberUnit uses for "Hz".
                if (changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Frequency.Min)
                {
                    // Min and Max are written with plain ToString, so the text is a base-unit
                    // number. The Max test that follows reads the text and spinner again, so after
                    // a clamp to Min it compares the clamped value.
                    edtVa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Frequency.Min.ToString();
                    spVa1FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Frequency.Max)
                {
                    edtVa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1_Frequency.Max.ToString();
                    spVa1FreqUnit.SetSelection(1);
                }
                // Example with Max 3000: a typed 5 with a label starting "k" gives 5000. That
                // clamps to "3000" at index 1, then rescales to "3.00" at index 2.
                Tuple<string, int> correctValues = correctNumberAndUnit(edtVa1Freq.Text, spVa1FreqUnit.SelectedItemPosition, "Hz");
                edtVa1Freq.Text = correctValues.Item1;
                spVa1FreqUnit.SetSelection(correctValues.Item2);
                // When frequencies are linked, this new frequency is copied to every channel
                // through setFreq, and the fields are reloaded.
                setFreq(entry, spVa1FreqUnit);
            }
            else if (entry == edtVa2Amp)
            {
                // Va2 repeats the Va1 amplitude path with the Va2 limits and Va2AmplitudeDoub. The
                // branches for each channel are copies that differ only in field, spinner and
                // limits.
                if (changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Amplitude.Min ||
                   changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Amplitude.Max)
                {
                    load(edtVa2Amp, spVa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2AmplitudeDoub, "V");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtVa2Amp.Text, spVa2AmpUnit.SelectedItemPosition, "V");
                edtVa2Amp.Text = correctValues.Item1;
                spVa2AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtVa2Phase)
            {
                // Phase branches for the other channels follow the same two-step % reduction
                // against their own limits.
                if (System.Convert.ToDouble(edtVa2Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Phase.Max)
                {
                    edtVa2Phase.Text = (System.Convert.ToDouble(edtVa2Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtVa2Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Phase.Min)
                {
                    edtVa2Phase.Text = (System.Convert.ToDouble(edtVa2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa2Freq)
            {
                // The Va2 frequency branch has the same clamp, rescale and link steps as Va1.
                if (changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Frequency.Min)
                {
                    edtVa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Frequency.Min.ToString();
                    spVa2FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Frequency.Max)
                {
                    edtVa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2_Frequency.Max.ToString();
                    spVa2FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtVa2Freq.Text, spVa2FreqUnit.SelectedItemPosition, "Hz");
                edtVa2Freq.Text = correctValues.Item1;
                spVa2FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spVa2FreqUnit);
            }
            else if (entry == edtVa3Amp)
            {
                if (changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Amplitude.Min ||
                  changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Amplitude.Max)
                {
                    load(edtVa3Amp, spVa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3AmplitudeDoub, "V");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtVa3Amp.Text, spVa3AmpUnit.SelectedItemPosition, "V");
                edtVa3Amp.Text = correctValues.Item1;
                spVa3AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtVa3Phase)
            {
                if (System.Convert.ToDouble(edtVa3Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Phase.Max)
                {
                    edtVa3Phase.Text = (System.Convert.ToDouble(edtVa3Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtVa3Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Phase.Min)
                {
                    edtVa3Phase.Text = (System.Convert.ToDouble(edtVa3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVa3Freq)
            {
                if (changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Frequency.Min)
                {
                    edtVa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Frequency.Min.ToString();
                    spVa3FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Frequency.Max)
                {
                    edtVa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3_Frequency.Max.ToString();
                    spVa3FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtVa3Freq.Text, spVa3FreqUnit.SelectedItemPosition, "Hz");
                edtVa3Freq.Text = correctValues.Item1;
                spVa3FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spVa3FreqUnit);
            }
            else if (entry == edtVb1Amp)
            {
                if (changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Amplitude.Min ||
                   changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Amplitude.Max)
                {
                    load(edtVb1Amp, spVb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1AmplitudeDoub, "V");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtVb1Amp.Text, spVb1AmpUnit.SelectedItemPosition, "V");
                edtVb1Amp.Text = correctValues.Item1;
                spVb1AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtVb1Phase)
            {
                if (System.Convert.ToDouble(edtVb1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Phase.Max)
                {
                    edtVb1Phase.Text = (System.Convert.ToDouble(edtVb1Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtVb1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Phase.Min)
                {
                    edtVb1Phase.Text = (System.Convert.ToDouble(edtVb1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtVb1Freq)
            {
                // Vb1 frequency also feeds setFreq, so with the link on, the fourth voltage row
                // can set the frequency for every channel.
                if (changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Frequency.Min)
                {
                    edtVb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Frequency.Min.ToString();
                    spVb1FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Frequency.Max)
                {
                    edtVb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1_Frequency.Max.ToString();
                    spVb1FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtVb1Freq.Text, spVb1FreqUnit.SelectedItemPosition, "Hz");
                edtVb1Freq.Text = correctValues.Item1;
                spVb1FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spVb1FreqUnit);
            }
            else if (entry == edtIa1Amp)
            {
                // Current amplitude limits come from Ia1_Amplitude. The revert calls load with
                // "A", which has the same starting position as "V".
                if (changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Amplitude.Min ||
                   changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Amplitude.Max)
                {
                    load(edtIa1Amp, spIa1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1AmplitudeDoub, "A");
                }

                // Current amplitudes are passed "V" as the base unit. Both "V" and "A" map to
                // unitCount 3 here, so the scaling result is identical.
                Tuple<string, int> correctValues = correctNumberAndUnit(edtIa1Amp.Text, spIa1AmpUnit.SelectedItemPosition, "V");
                edtIa1Amp.Text = correctValues.Item1;
                spIa1AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtIa1Phase)
            {
                if (System.Convert.ToDouble(edtIa1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Phase.Max)
                {
                    edtIa1Phase.Text = (System.Convert.ToDouble(edtIa1Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtIa1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Phase.Min)
                {
                    edtIa1Phase.Text = (System.Convert.ToDouble(edtIa1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa1Freq)
            {
                // Current frequencies clamp and rescale exactly like voltage frequencies and also
                // feed setFreq, so any channel can set the linked frequency.
                if (changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Frequency.Min)
                {
                    edtIa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Frequency.Min.ToString();
                    spIa1FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Frequency.Max)
                {
                    edtIa1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Frequency.Max.ToString();
                    spIa1FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtIa1Freq.Text, spIa1FreqUnit.SelectedItemPosition, "Hz");
                edtIa1Freq.Text = correctValues.Item1;
                spIa1FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spIa1FreqUnit);
            }
            else if (entry == edtIa2Amp)
            {
                if (changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Amplitude.Min ||
                  changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Amplitude.Max)
                {
                    load(edtIa2Amp, spIa2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2AmplitudeDoub, "A");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtIa2Amp.Text, spIa2AmpUnit.SelectedItemPosition, "V");
                edtIa2Amp.Text = correctValues.Item1;
                spIa2AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtIa2Phase)
            {
                if (System.Convert.ToDouble(edtIa2Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Phase.Max)
                {
                    edtIa2Phase.Text = (System.Convert.ToDouble(edtIa2Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtIa2Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Phase.Min)
                {
                    edtIa2Phase.Text = (System.Convert.ToDouble(edtIa2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa2Freq)
            {
                if (changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Frequency.Min)
                {
                    edtIa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Frequency.Min.ToString();
                    spIa2FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Frequency.Max)
                {
                    edtIa2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2_Frequency.Max.ToString();
                    spIa2FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtIa2Freq.Text, spIa2FreqUnit.SelectedItemPosition, "Hz");
                edtIa2Freq.Text = correctValues.Item1;
                spIa2FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spIa2FreqUnit);
            }
            else if (entry == edtIa3Amp)
            {
                if (changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Amplitude.Min ||
                  changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Amplitude.Max)
                {
                    load(edtIa3Amp, spIa3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3AmplitudeDoub, "A");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtIa3Amp.Text, spIa3AmpUnit.SelectedItemPosition, "V");
                edtIa3Amp.Text = correctValues.Item1;
                spIa3AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtIa3Phase)
            {
                if (System.Convert.ToDouble(edtIa3Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Phase.Max)
                {
                    edtIa3Phase.Text = (System.Convert.ToDouble(edtIa3Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtIa3Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Phase.Min)
                {
                    edtIa3Phase.Text = (System.Convert.ToDouble(edtIa3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIa3Freq)
            {
                if (changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Frequency.Min)
                {
                    edtIa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Frequency.Min.ToString();
                    spIa3FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Frequency.Max)
                {
                    edtIa3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3_Frequency.Max.ToString();
                    spIa3FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtIa3Freq.Text, spIa3FreqUnit.SelectedItemPosition, "Hz");
                edtIa3Freq.Text = correctValues.Item1;
                spIa3FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spIa3FreqUnit);
            }
            else if (entry == edtIb1Amp)
            {
                if (changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Amplitude.Min ||
                  changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Amplitude.Max)
                {
                    load(edtIb1Amp, spIb1AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1AmplitudeDoub, "A");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtIb1Amp.Text, spIb1AmpUnit.SelectedItemPosition, "V");
                edtIb1Amp.Text = correctValues.Item1;
                spIb1AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtIb1Phase)
            {
                if (System.Convert.ToDouble(edtIb1Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Phase.Max)
                {
                    edtIb1Phase.Text = (System.Convert.ToDouble(edtIb1Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtIb1Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Phase.Min)
                {
                    edtIb1Phase.Text = (System.Convert.ToDouble(edtIb1Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb1Freq)
            {
                if (changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Frequency.Min)
                {
                    edtIb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Frequency.Min.ToString();
                    spIb1FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Frequency.Max)
                {
                    edtIb1Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1_Frequency.Max.ToString();
                    spIb1FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtIb1Freq.Text, spIb1FreqUnit.SelectedItemPosition, "Hz");
                edtIb1Freq.Text = correctValues.Item1;
                spIb1FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spIb1FreqUnit);
            }
            else if (entry == edtIb2Amp)
            {
                if (changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Amplitude.Min ||
                  changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Amplitude.Max)
                {
                    load(edtIb2Amp, spIb2AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2AmplitudeDoub, "A");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtIb2Amp.Text, spIb2AmpUnit.SelectedItemPosition, "V");
                edtIb2Amp.Text = correctValues.Item1;
                spIb2AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtIb2Phase)
            {
                if (System.Convert.ToDouble(edtIb2Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Phase.Max)
                {
                    edtIb2Phase.Text = (System.Convert.ToDouble(edtIb2Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtIb2Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Phase.Min)
                {
                    edtIb2Phase.Text = (System.Convert.ToDouble(edtIb2Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb2Freq)
            {
                if (changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Frequency.Min)
                {
                    edtIb2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Frequency.Min.ToString();
                    spIb2FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Frequency.Max)
                {
                    edtIb2Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2_Frequency.Max.ToString();
                    spIb2FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtIb2Freq.Text, spIb2FreqUnit.SelectedItemPosition, "Hz");
                edtIb2Freq.Text = correctValues.Item1;
                spIb2FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spIb2FreqUnit);
            }
            else if (entry == edtIb3Amp)
            {
                // Ib3 amplitude is the last amplitude branch. Like the others, it reverts to
                // stored data when out of range, then rescales.
                if (changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Amplitude.Min ||
                  changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Amplitude.Max)
                {
                    load(edtIb3Amp, spIb3AmpUnit, SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3AmplitudeDoub, "A");
                }

                Tuple<string, int> correctValues = correctNumberAndUnit(edtIb3Amp.Text, spIb3AmpUnit.SelectedItemPosition, "V");
                edtIb3Amp.Text = correctValues.Item1;
                spIb3AmpUnit.SetSelection(correctValues.Item2);
            }
            else if (entry == edtIb3Phase)
            {
                if (System.Convert.ToDouble(edtIb3Phase.Text) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Phase.Max)
                {
                    edtIb3Phase.Text = (System.Convert.ToDouble(edtIb3Phase.Text) % 360).ToString();
                }
                if (System.Convert.ToDouble(edtIb3Phase.Text) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Phase.Min)
                {
                    edtIb3Phase.Text = (System.Convert.ToDouble(edtIb3Phase.Text) % -360).ToString();
                }
            }
            else if (entry == edtIb3Freq)
            {
                if (changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString()) < SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Frequency.Min)
                {
                    edtIb3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Frequency.Min.ToString();
                    spIb3FreqUnit.SetSelection(1);
                }
                if (changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString()) > SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Frequency.Max)
                {
                    edtIb3Freq.Text = SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3_Frequency.Max.ToString();
                    spIb3FreqUnit.SetSelection(1);
                }
                Tuple<string, int> correctValues = correctNumberAndUnit(edtIb3Freq.Text, spIb3FreqUnit.SelectedItemPosition, "Hz");
                edtIb3Freq.Text = correctValues.Item1;
                spIb3FreqUnit.SetSelection(correctValues.Item2);
                setFreq(entry, spIb3FreqUnit);
            }
            // Runs after every branch, including the blank restore and the phase reduction, and
            // also for a field that matches no branch. It can run more than once per edit when
            // spinner selections above re-enter this method.
            SaveData();
        }
        /// <summary>
        /// Only acts when frequency link is on. It pushes the frequency in base units to FragMain,
        /// then reloads every field so the other channels show the shared value.
        /// </summary>
        public void setFreq(EditText entry, Spinner spinner)
        {
            // When unlinked, the edited frequency still reaches storage through the SaveData that
            // follows in Update_Entries.
            if (SplashActivity.OwnerController.TestNear.FrameList[0].FragMain.IsLinkFrequency == true)
            {
                // The value is converted with the spinner's prefix first, so FragMain receives
                // base units. Example: "1.50" with a label starting "k" gives 1500.
                SplashActivity.OwnerController.TestNear.FrameList[0].FragMain.Set_Frequency(
                    changeToNumber(entry.Text, spinner.SelectedItem.ToString()));
                // LoadData rewrites every field from stored data, the edited one included.
                // Update_Entries then calls SaveData, which reads those reloaded texts back rather
                // than the typed text.
                LoadData();
            }
        }
        /// <summary>
        /// On the Done key, clears focus, which triggers validation through the focus handler, and
        /// then hides the soft keyboard.
        /// </summary>
        public void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the Done action is handled here. Other editor actions pass through with no
            // validation.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                EditText activeEditext = (EditText)sender;
                // ClearFocus raises FocusChange with HasFocus false, so Entries_Focused runs
                // Update_Entries before the keyboard is hidden.
                activeEditext.ClearFocus();
                // The input method manager comes from the hosting Activity, and the field's window
                // token identifies which window's keyboard to hide.
                InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)this.Activity.GetSystemService(Context.InputMethodService);
                // HideSoftInputFlags.None hides the keyboard whether it was opened implicitly or
                // explicitly.
                imm.HideSoftInputFromWindow(activeEditext.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
            }

        }

        /// <summary>
        /// Enables or disables only the row containers. Whether child fields follow depends on the
        /// layout.
        /// </summary>
        public void DisableAll()
        {
            lnVa1.Enabled = false;
            lnVa2.Enabled = false;
            lnVa3.Enabled = false;
            lnVb1.Enabled = false;
            lnIa1.Enabled = false;
            lnIa2.Enabled = false;
            lnIa3.Enabled = false;
            lnIb1.Enabled = false;
            lnIb2.Enabled = false;
            lnIb3.Enabled = false;
        }
        /// <summary>
        /// Reverses DisableAll on the same ten rows. Visibility stays as the hardware config set
        /// it.
        /// </summary>
        public void EnableAll()
        {
            lnVa1.Enabled = true;
            lnVa2.Enabled = true;
            lnVa3.Enabled = true;
            lnVb1.Enabled = true;
            lnIa1.Enabled = true;
            lnIa2.Enabled = true;
            lnIa3.Enabled = true;
            lnIb1.Enabled = true;
            lnIb2.Enabled = true;
            lnIb3.Enabled = true;
        }
        /// <summary>
        /// Blanks the binary input times and resets the eight input icons. Inputs 9 and 10 have no
        /// icon.
        /// </summary>
        public void ClearAll()
        {
            // Only binary inputs are cleared. Output icons, output labels and all value fields are
            // left as they are.
            tvBinInput1.Text = "";
            tvBinInput2.Text = "";
            tvBinInput3.Text = "";
            tvBinInput4.Text = "";
            tvBinInput5.Text = "";
            tvBinInput6.Text = "";
            tvBinInput7.Text = "";
            tvBinInput8.Text = "";
            tvBinInput9.Text = "";
            tvBinInput10.Text = "";

            imgBinInput1.SetBackgroundResource(Resource.Drawable.binary_blank);
            imgBinInput2.SetBackgroundResource(Resource.Drawable.binary_blank);
            imgBinInput3.SetBackgroundResource(Resource.Drawable.binary_blank);
            imgBinInput4.SetBackgroundResource(Resource.Drawable.binary_blank);
            imgBinInput5.SetBackgroundResource(Resource.Drawable.binary_blank);
            imgBinInput6.SetBackgroundResource(Resource.Drawable.binary_blank);
            imgBinInput7.SetBackgroundResource(Resource.Drawable.binary_blank);
            imgBinInput8.SetBackgroundResource(Resource.Drawable.binary_blank);
        }

        /// <summary>
        /// Fills a value field and its unit spinner from a stored base-unit value.
        /// </summary>
        void load(EditText entry, Spinner label, double value, string unit)
        {

            // The unit string picks the base position and the step count in
            // convertDataTONumberUnit. Callers in this class pass "V", "A" or "Hz".
            Tuple<string, int> numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = (numberAndUnit.Item1);
            // Selecting the position can raise ItemSelected for this spinner, which revalidates
            // the field next to it and saves the frame.
            label.SetSelection(numberAndUnit.Item2);
        }
        /// <summary>
        /// Turns a stored base-unit value into display text and a unit spinner index. Position
        /// starts at the base-unit index (2 for V and A, 1 for Hz) and moves one step for each
        /// factor of 1000. Example: 0.005 V gives "5" at index 1, and 1500 Hz gives "1.5" at index
        /// 2. Zero and negative values are never rescaled, so they keep the base position.
        /// </summary>
        public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
        {
            // An unlisted unit leaves both values at 0, so the loop runs once and the position
            // starts at 0.
            int position = 0;
            int unitCount = 0;
            switch (unit)
            {
                // The "s" and "Ω" cases allow four steps. Callers in this class pass only "V", "A"
                // and "Hz".
                case "s":
                    unitCount = 4;
                    position = 2;
                    break;
                case "V":
                    unitCount = 3;
                    position = 2;
                    break;
                case "Hz":
                    unitCount = 3;
                    position = 1;
                    break;
                case "A":
                    unitCount = 3;
                    position = 2;
                    break;
                case "Ω":
                    unitCount = 4;
                    position = 2;
                    break;
            }
            // The loop runs unitCount+1 times, so each direction can shift at most that many steps.
            // Nothing here keeps position inside the adapter's item count.
            for (int i = 0; i <= unitCount; i++)
            {
                if (System.Convert.ToDouble(EntryNumber) >= 1000)
                {
                    EntryNumber = System.Convert.ToDouble(EntryNumber) / 1000;
                    position++;
                }

                // Example: 0.25 Hz goes to 250 at position 0 in one pass. -0.005 V is not above 0,
                // so it keeps its value and position 2.
                if (System.Convert.ToDouble(EntryNumber) < 1 && System.Convert.ToDouble(EntryNumber) > 0)
                {
                    EntryNumber = System.Convert.ToDouble(EntryNumber) * 1000;
                    position--;
                }
            }
            // Default ToString keeps full precision, unlike the "F2" text of correctNumberAndUnit,
            // so a loaded value can show more decimals than a rescaled one.
            return Tuple.Create((EntryNumber).ToString(), position);
        }
        /// <summary>
        /// Normalizes a typed value into a display number and a unit index after the user edits it.
        /// Each pass divides by 1000 and moves one unit up while the magnitude is at least 1000, or
        /// multiplies by 1000 and moves one unit down while it is below 1. Example for "V": "2500"
        /// at index 2 becomes "2.50" at index 3. Rescaled values are formatted with "F2", so any
        /// digits beyond two decimals are rounded away.
        /// </summary>
        public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {
            // Only the step count is needed here, because the starting position comes from the
            // spinner. An unlisted unit gives 0, so the loop runs once and any value of 1000 or
            // more is restored from Tag.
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
                    unitCount = 3;
                    break;
                case "A":
                    unitCount = 3;
                    break;
                case "Ω":
                    unitCount = 4;
                    break;
            }
            // The loop allows unitCount+1 passes, and each pass can move one step up and one step
            // down.
            for (int i = 0; i <= unitCount; i++)
            {
                if (System.Math.Abs(System.Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    // Scaling up stops one index short of unitCount. When the value cannot move to
                    // a larger unit, the text is restored from the Tag of the field that last
                    // changed focus. That is the field held in the entry member, not the
                    // parameter, so the value comes from that field's text as it was when it
                    // gained focus.
                    if (position < (unitCount - 1))
                    {
                        // Example: "1234.5" at position 1 with "V" becomes "1.23" at position 2,
                        // and the next pass reparses that text.
                        EntryNumber = (System.Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position++;
                    }
                    else
                    {
                        EntryNumber = entry.Tag.ToString();
                        break;
                    }
                }
                // This also matches exactly zero, because Abs(0) < 1. A zero therefore steps down
                // through the smaller units and lands at position 0, then falls through to the
                // reset below.
                if (System.Math.Abs(System.Convert.ToDouble(EntryNumber)) < 1)
                {
                    // Example: "0.5" at position 2 becomes "500.00" at position 1, and the next
                    // pass finds it in range and leaves it.
                    if (position > 0)
                    {
                        EntryNumber = (System.Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position--;
                    }
                    else
                    {
                        // At the smallest unit, a magnitude below 1 is replaced by "0" and the
                        // unit goes back to its default index. These are the same defaults that
                        // convertDataTONumberUnit starts from: 1 for "Hz" and 2 for the other
                        // units.
                        EntryNumber = "0";
                        switch (BaseUnit)
                        {
                            case "s":
                                position=2;
                                break;
                            case "V":
                                position=2;
                                break;
                            case "Hz":
                                position=1;
                                break;
                            case "A":
                                position=2;
                                break;
                            case "Ω":
                                position=2;
                                break;
                        }

                        // break ends the loop, so the reset value is not rescaled again.
                        break;
                    }
                }
            }
            // Text that needed no rescaling comes back exactly as typed; for example, "12.345"
            // keeps its three decimals.
            return Tuple.Create(EntryNumber, position);
        }
        /// <summary>
        /// Returns the typed number times the factor of the unit prefix. Example: "5" with a label
        /// two or more characters long that starts with "m" gives 0.005. The same text with a
        /// one-character label gives 5.
        /// </summary>
        public double changeToNumber(string EntryNumber, string Entryunit)
        {
            // The prefix test depends on the label's length, not its content. A multi-character
            // label with no prefix would have its first letter read as a prefix and fall to the
            // default factor 1.
            if (Entryunit.Length > 1)
                Entryunit = Entryunit.Substring(0, 1);
            else
                Entryunit = "";
            double factor;
            switch (Entryunit)
            {
                // This case matches only that exact "µ" character. A label starting with a
                // different mu character falls to the default factor 1.
                case "µ":
                    factor = 1e-6;
                    break;
                case "m":
                    factor = 1e-3;
                    break;
                case "":
                    factor = 1;
                    break;
                case "k":
                    factor = 1e3;
                    break;
                default:
                    factor = 1;
                    break;
            }
            if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == "." || EntryNumber == "-.")
                EntryNumber = "0";
            return System.Convert.ToDouble(EntryNumber) * factor;
        }
        /// <summary>
        /// A unit change revalidates the value field next to the spinner. This relies on the layout
        /// placing the EditText as child 0 of the spinner's parent. The selected item's text is
        /// also shrunk to 10.
        /// </summary>
        void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Child 0 of the spinner is the closed view of the selected item. The cast relies on
            // the adapter's item layout being a TextView.
            var spinner = (Spinner)sender;
            ((TextView)(spinner.GetChildAt(0))).TextSize = 10;
            // Found by position, not by id: child 0 of the spinner's parent must be the value
            // field, or this cast fails.
            var spinnerEntry = (EditText)((ViewGroup)spinner.Parent).GetChildAt(0);
            // This also runs for selections made in code, such as in load and Update_Entries, so
            // those can lead to a second validation and save of the same field.
            Update_Entries(spinnerEntry);
        }
        /// <summary>
        /// Shows only the voltage rows whose hardware channel has a target. The one- and
        /// three-channel types both show at most the first row.
        /// </summary>
        void VoltageHardware()
        {
            // Types with no case here leave every voltage row as the layout or an earlier call set
            // it.
            switch (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
            {
                case AnalogVoltageOutputTypes._0_4x150V_60VA:

                    // ChannelsForDTBL indices 0 to 3 match rows Va1, Va2, Va3 and Vb1. A Target of
                    // Not_Used hides the row with Gone, so it takes no space.
                    lnVa1.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa3.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVb1.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    break;
                // The single-channel types behave alike: only Va1 can show, and it still depends
                // on its Target.
                case AnalogVoltageOutputTypes._1_1x150V_120VA:
                    lnVa1.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2.Visibility = ViewStates.Gone;
                    lnVa3.Visibility = ViewStates.Gone;
                    lnVb1.Visibility = ViewStates.Gone;
                    break;
                case AnalogVoltageOutputTypes._2_1x300V_120VA:
                    lnVa1.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2.Visibility = ViewStates.Gone;
                    lnVa3.Visibility = ViewStates.Gone;
                    lnVb1.Visibility = ViewStates.Gone;
                    break;
                case AnalogVoltageOutputTypes._3_1x450V_200VA:
                    lnVa1.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa2.Visibility = ViewStates.Gone;
                    lnVa3.Visibility = ViewStates.Gone;
                    lnVb1.Visibility = ViewStates.Gone;
                    break;
                // NotUsed hides all four voltage rows, regardless of channel targets.
                case AnalogVoltageOutputTypes._6_NotUsed:
                    lnVa1.Visibility = ViewStates.Gone;
                    lnVa2.Visibility = ViewStates.Gone;
                    lnVa3.Visibility = ViewStates.Gone;
                    lnVb1.Visibility = ViewStates.Gone;
                    break;
            }
        }
        /// <summary>
        /// Same rule for current rows. 1 x 128 A shares the 1 x 32 A layout, showing only
        /// the first row.
        /// </summary>
        void CurrentHardware()
        {
            // Same pattern as voltages, and types with no case leave the current rows unchanged.
            switch (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
            {
                case AnalogCurrentOutputTypes._0_6x32A_100VA:
                    // ChannelsForDTBL indices 0 to 5 match rows Ia1, Ia2, Ia3, Ib1, Ib2 and Ib3.
                    lnIa1.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb1.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb2.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb3.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    break;
                // Three channels: Ia1 to Ia3 follow their targets, and the Ib rows are hidden.
                case AnalogCurrentOutputTypes._1_3x64A_200VA:
                    lnIa1.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIb1.Visibility = ViewStates.Gone;
                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb3.Visibility = ViewStates.Gone;
                    break;
                // Two channels: only Ia1 and Ia2 can show.
                case AnalogCurrentOutputTypes._2_2x32A_200VA:
                    lnIa1.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa3.Visibility = ViewStates.Gone;
                    lnIb1.Visibility = ViewStates.Gone;
                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb3.Visibility = ViewStates.Gone;
                    break;
                case AnalogCurrentOutputTypes._3_1x32A_400VA:
                case AnalogCurrentOutputTypes._4_1x128A_400VA:
                    lnIa1.Visibility = (AnalogOutputI)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnIa2.Visibility = ViewStates.Gone;
                    lnIa3.Visibility = ViewStates.Gone;
                    lnIb1.Visibility = ViewStates.Gone;
                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb3.Visibility = ViewStates.Gone;
                    break;
                // All six current rows are hidden.
                case AnalogCurrentOutputTypes._5_NotUsed:
                    lnIa1.Visibility = ViewStates.Gone;
                    lnIa2.Visibility = ViewStates.Gone;
                    lnIa3.Visibility = ViewStates.Gone;
                    lnIb1.Visibility = ViewStates.Gone;
                    lnIb2.Visibility = ViewStates.Gone;
                    lnIb3.Visibility = ViewStates.Gone;
                    break;
            }
        }
        /// <summary>
        /// Outputs 0 to 3 hide the row and its label together. A Gone row cannot be tapped, so its
        /// click handler cannot toggle a contact whose target is Not_Used.
        /// </summary>
        void BinOutputHardware()
        {
            lnBinOut1.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            tvBinOut1.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinOut2.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            tvBinOut2.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinOut3.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            tvBinOut3.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinOut4.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            tvBinOut4.Visibility = SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
        }
        void BinInputHardware()
        {

            // ContactDataList indices 0 to 9 map to rows 1 to 10. Only the row's visibility
            // changes, and the texts and icons are not touched.
            lnBinInput1.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[0].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput2.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[1].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput3.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[2].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput4.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[3].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput5.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[4].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput6.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[5].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput7.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[6].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput8.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[7].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput9.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[8].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
            lnBinInput10.Visibility = SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[9].Target == BinaryInputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

        }
        /// <summary>
        /// Covers inputs 0..7 only. Inputs 8 and 9 have text views but no lookup, and they return
        /// null.
        /// </summary>
        public TextView BinInputTime(int i)
        {
            switch (i)
            {
                case 0: return tvBinInput1;
                case 1: return tvBinInput2;
                case 2: return tvBinInput3;
                case 3: return tvBinInput4;
                case 4: return tvBinInput5;
                case 5: return tvBinInput6;
                case 6: return tvBinInput7;
                case 7: return tvBinInput8;
                default: return null;
            }
        }
        /// <summary>
        /// Same 0 to 7 range as BinInputTime, matching the eight icons. Any other index returns
        /// null, so callers must check the result.
        /// </summary>
        public ImageView BinInputImage(int i)
        {
            switch (i)
            {
                case 0: return imgBinInput1;
                case 1: return imgBinInput2;
                case 2: return imgBinInput3;
                case 3: return imgBinInput4;
                case 4: return imgBinInput5;
                case 5: return imgBinInput6;
                case 6: return imgBinInput7;
                case 7: return imgBinInput8;
                default: return null;
            }
        }

        /// <summary>
        /// Detects the soft keyboard from how much of the root view the window frame lacks. The
        /// threshold is 148 dp on API 21 and above, and 100 dp below that. When the keyboard closes
        /// after being open, focus is cleared so the edited field validates.
        /// </summary>
        public void OnGlobalLayout()
        {
            // Converts EstimatedKeyboardDP to pixels for the current density on each call.
            // Example: 148 dp at density 2.0 gives 296 px.
            int heightDiff = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
            // The visible frame excludes the area covered by the soft keyboard and the system
            // bars.
            view.GetWindowVisibleDisplayFrame(rect);
            // Example: a root height of 1920 px and a visible height of 1100 px leave 820 px
            // missing. That is at least 296, so the keyboard counts as open.
            if (view.RootView.Height - (rect.Bottom - rect.Top) >= heightDiff)
                hideShowSoftKeyboardFlag = true;
            else if (hideShowSoftKeyboardFlag == true)
            {
                // ClearFocus on the root view group passes to the focused descendant, so the
                // edited field loses focus and Entries_Focused validates it.
                view.ClearFocus();
                // Reset so that later layout passes with the keyboard still closed do not clear
                // focus again.
                hideShowSoftKeyboardFlag = false;
            }
        }
    }
}
