/*
 * Declares the fields of a bottom-sheet dialog fragment: view references, array adapters, a popup
 * dialog, a layout manager and a few flags, grouped into regions named Start, Step, Offset, Final,
 * Reset, sampling rate, transient, common, adapter and import-to-list. None of the fields has an
 * initializer. Every widget, adapter, dialog and layout manager reference is therefore null, every
 * bool false and the int zero until something in the class assigns it. The class is partial and
 * implements ViewTreeObserver.IOnGlobalLayoutListener, so these fields are the state shared by all
 * of its members, including the OnGlobalLayout callback the interface requires.
 */
using System.Collections.Generic;

using Android;
using Android.Content;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Runtime;

using PelsaTro.SRC.Fragments.GeneralTest;
using QuareLia;
using System.IO;
using Android.App;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : Android.Support.Design.Widget.BottomSheetDialogFragment,
        ViewTreeObserver.IOnGlobalLayoutListener
    {

        #region Properties
        /// <summary>
        /// Spinner, text and card fields here are view references for the sheet's layout; they hold
        /// no state of their own beyond the widgets they point at.
        /// </summary>
        Spinner spStateType;
        /// <summary>
        /// These fields have no access modifier, so they are private to the class, as C# defaults
        /// them. Only the Start-region EditText fields, their unit spinners, entry and
        /// spinnerTouched are declared public.
        /// </summary>
        TextView tvStart;
        TextView tvStep;
        TextView tvReset;
        TextView tvStepRampError;
        /// <summary>
        /// The four outputs are separate fields numbered 1 to 4, not an array, so code that handles
        /// every output must name each field. A change made to one output must be repeated for the
        /// other three.
        /// </summary>
        TextView tvBinOut1;
        TextView tvBinOut2;
        TextView tvBinOut3;
        TextView tvBinOut4;
        /// <summary>
        /// Until assigned, this reference is null. Reading or setting its Text before then throws
        /// NullReferenceException; it does not yield an empty string.
        /// </summary>
        TextView tvFileName;
        TextView tvErrorTransient;

        /// <summary>
        /// These check boxes are the per-state switches; the card and layout fields below are what
        /// they would show or hide.
        /// </summary>
        CheckBox chStartFromThisState;
        /// <summary>
        /// The identifier is used exactly as spelled, chContiunuseFreq. C# identifiers are
        /// spelling- and case-sensitive, so every reference in the class must match it letter for
        /// letter.
        /// </summary>
        CheckBox chContiunuseFreq;
        CheckBox chBinaryTrigger;
        CheckBox chTimeOut;
        CheckBox chEnableReset;
        CheckBox chSpaceKeyPress;
        CheckBox chCalculateRms;
        CheckBox chSelectAllChannel;
        CheckBox chLimitValueToSetting;

        /// <summary>
        /// CardView is fully qualified here even though Android.Support.V7.Widget is imported, and
        /// both forms name the same type. There are thirteen cards. Their declaration order, with
        /// Final before Offset, has no effect at run time.
        /// </summary>
        Android.Support.V7.Widget.CardView crdStart;
        Android.Support.V7.Widget.CardView crdStep;
        Android.Support.V7.Widget.CardView crdFinal;
        Android.Support.V7.Widget.CardView crdOffset;
        Android.Support.V7.Widget.CardView crdReset;
        Android.Support.V7.Widget.CardView crdTriggerLoggic;
        Android.Support.V7.Widget.CardView crdStepRampSetting;
        Android.Support.V7.Widget.CardView crdRampDescription;
        Android.Support.V7.Widget.CardView crdContinuiousRampSetting;
        Android.Support.V7.Widget.CardView crdTransientSetting;
        Android.Support.V7.Widget.CardView crdSamplingRate;
        Android.Support.V7.Widget.CardView crdTrimTime;
        Android.Support.V7.Widget.CardView crdTransientTable;

        /// <summary>
        /// Each of the four binary outputs has a label, an icon and a row, matched by number to the
        /// IsBinOutNShort flags further down.
        /// </summary>
        ImageView imgBinOut1;
        ImageView imgBinOut2;
        ImageView imgBinOut3;
        ImageView imgBinOut4;
        /// <summary>
        /// imgResetTrimTime is the only ImageView without a number, so it is not part of the
        /// four-output set it is declared next to.
        /// </summary>
        ImageView imgResetTrimTime;


        /// <summary>
        /// These rows follow the same digit as tvBinOut1-4 and imgBinOut1-4. lnBinOut2 belongs with
        /// tvBinOut2 and imgBinOut2.
        /// </summary>
        LinearLayout lnBinOut1;
        LinearLayout lnBinOut2;
        LinearLayout lnBinOut3;
        LinearLayout lnBinOut4;

        /// <summary>
        /// edtTimeOut pairs with spTimeOutUnit and edtTotalTime with spTotalTimeUnit. Each number
        /// and its unit sit in separate widgets, so a full value needs both read together.
        /// </summary>
        EditText edtTimeOut;
        EditText edtStateName;
        EditText edtTotalTime;

        Spinner spTimeOutUnit;
        Spinner spTotalTimeUnit;

        /// <summary>
        /// These three check boxes are plain fields with no default state set here. Each reads as
        /// unchecked only once its widget exists; until then the reference itself is null.
        /// </summary>
        CheckBox chFreqLink;
        CheckBox chShowOnlyLastChange;
        CheckBox chShowTimeFromThisState;

        #region Start


        #region Magnitude

        /// <summary>
        /// Start-stage fields are public, unlike the step, offset, final and reset fields, so code
        /// outside this class can reach them directly.
        /// </summary>
        public EditText edtVa1Amp;
        /// <summary>
        /// Each channel has an amplitude, a phase and a frequency entry. The order is Va1, Va2,
        /// Va3, Vb1, then Ia1, Ia2, Ia3, Ib1, Ib2, Ib3: four V-prefixed and six I-prefixed
        /// channels, 30 entries per stage. The Step, Offset, Final and Reset regions repeat this
        /// order with a suffix, so edtIa2Amp lines up with edtIa2AmpStep, edtIa2AmpOffset,
        /// edtIa2AmpFinal and edtIa2AmpReset.
        /// </summary>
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

        /// <summary>
        /// entry is public like the channel entries around it, but its name ties it to no channel
        /// or stage.
        /// </summary>
        public EditText entry;


        /// <summary>
        /// One row layout per channel, used to show or hide that channel's amplitude, phase and
        /// frequency entries as a whole.
        /// </summary>
        LinearLayout lnVa1;
        /// <summary>
        /// The row layouts follow the same ten-channel order as the entries. Hiding lnVa2 covers
        /// all three Va2 entries at once.
        /// </summary>
        LinearLayout lnVa2;
        LinearLayout lnVa3;
        LinearLayout lnVb1;
        LinearLayout lnIa1;
        LinearLayout lnIa2;
        LinearLayout lnIa3;
        LinearLayout lnIb1;
        LinearLayout lnIb2;
        LinearLayout lnIb3;


        /// <summary>
        /// Unit spinners exist only for amplitude and frequency; phase has no unit spinner in any
        /// stage.
        /// </summary>
        public Spinner spVa1AmpUnit;
        /// <summary>
        /// Amplitude and frequency unit spinners alternate channel by channel. That gives two per
        /// channel, 20 in all for this stage.
        /// </summary>
        public Spinner spVa1FreqUnit;
        public Spinner spVa2AmpUnit;
        public Spinner spVa2FreqUnit;
        public Spinner spVa3AmpUnit;
        public Spinner spVa3FreqUnit;
        public Spinner spVb1AmpUnit;
        public Spinner spVb1FreqUnit;


        /// <summary>
        /// The I-prefixed unit spinners keep the same Amp-then-Freq pairing and channel order as
        /// the V-prefixed ones above.
        /// </summary>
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


        #endregion

        #endregion


        #region Step

        #region Magnitude

        /// <summary>
        /// The Step entries mirror the Start entries in shape and order but are private, so only
        /// members of this class can reach them, not outside code.
        /// </summary>
        EditText edtVa1AmpStep;
        EditText edtVa1PhaseStep;
        EditText edtVa1FreqStep;

        EditText edtVa2AmpStep;
        EditText edtVa2PhaseStep;
        EditText edtVa2FreqStep;

        EditText edtVa3AmpStep;
        EditText edtVa3PhaseStep;
        EditText edtVa3FreqStep;

        EditText edtVb1AmpStep;
        EditText edtVb1PhaseStep;
        EditText edtVb1FreqStep;

        EditText edtIa1AmpStep;
        EditText edtIa1PhaseStep;
        EditText edtIa1FreqStep;

        EditText edtIa2AmpStep;
        EditText edtIa2PhaseStep;
        EditText edtIa2FreqStep;

        EditText edtIa3AmpStep;
        EditText edtIa3PhaseStep;
        EditText edtIa3FreqStep;

        EditText edtIb1AmpStep;
        EditText edtIb1PhaseStep;
        EditText edtIb1FreqStep;

        EditText edtIb2AmpStep;
        EditText edtIb2PhaseStep;
        EditText edtIb2FreqStep;

        EditText edtIb3AmpStep;
        EditText edtIb3PhaseStep;
        EditText edtIb3FreqStep;

        /// <summary>
        /// Step time and its unit spinner belong to the step stage only; reset has its own time
        /// pair, and the other stages have none.
        /// </summary>
        EditText edtStepTime;


        /// <summary>
        /// The Step row layouts match the Start rows one to one. The V-prefixed third row is named
        /// lnVa3Step here.
        /// </summary>
        LinearLayout lnVa1Step;
        LinearLayout lnVa2Step;
        LinearLayout lnVa3Step;
        LinearLayout lnVb1Step;
        LinearLayout lnIa1Step;
        LinearLayout lnIa2Step;
        LinearLayout lnIa3Step;
        LinearLayout lnIb1Step;
        LinearLayout lnIb2Step;
        LinearLayout lnIb3Step;

        /// <summary>
        /// This group has 21 spinners: the 20 amplitude and frequency unit spinners, plus
        /// spStepTimeUnit at the end, which pairs with edtStepTime.
        /// </summary>
        Spinner spVa1AmpStepUnit;
        Spinner spVa1FreqStepUnit;
        Spinner spVa2AmpStepUnit;
        Spinner spVa2FreqStepUnit;
        Spinner spVa3AmpStepUnit;
        Spinner spVa3FreqStepUnit;
        Spinner spVb1AmpStepUnit;
        Spinner spVb1FreqStepUnit;
        Spinner spIa1AmpStepUnit;
        Spinner spIa1FreqStepUnit;
        Spinner spIa2AmpStepUnit;
        Spinner spIa2FreqStepUnit;
        Spinner spIa3AmpStepUnit;
        Spinner spIa3FreqStepUnit;
        Spinner spIb1AmpStepUnit;
        Spinner spIb1FreqStepUnit;
        Spinner spIb2AmpStepUnit;
        Spinner spIb2FreqStepUnit;
        Spinner spIb3AmpStepUnit;
        Spinner spIb3FreqStepUnit;
        Spinner spStepTimeUnit;

        #endregion

        #endregion

        #region Offset

        #region Magnitude

        /// <summary>
        /// The Offset entries use the same ten-channel order and three quantities per channel as
        /// the Start and Step regions.
        /// </summary>
        EditText edtVa1AmpOffset;
        EditText edtVa1PhaseOffset;
        EditText edtVa1FreqOffset;

        EditText edtVa2AmpOffset;
        EditText edtVa2PhaseOffset;
        EditText edtVa2FreqOffset;

        EditText edtVa3AmpOffset;
        EditText edtVa3PhaseOffset;
        EditText edtVa3FreqOffset;

        EditText edtVb1AmpOffset;
        EditText edtVb1PhaseOffset;
        EditText edtVb1FreqOffset;

        EditText edtIa1AmpOffset;
        EditText edtIa1PhaseOffset;
        EditText edtIa1FreqOffset;

        EditText edtIa2AmpOffset;
        EditText edtIa2PhaseOffset;
        EditText edtIa2FreqOffset;

        EditText edtIa3AmpOffset;
        EditText edtIa3PhaseOffset;
        EditText edtIa3FreqOffset;

        EditText edtIb1AmpOffset;
        EditText edtIb1PhaseOffset;
        EditText edtIb1FreqOffset;

        EditText edtIb2AmpOffset;
        EditText edtIb2PhaseOffset;
        EditText edtIb2FreqOffset;

        EditText edtIb3AmpOffset;
        EditText edtIb3PhaseOffset;
        EditText edtIb3FreqOffset;

        LinearLayout lnVa1Offset;
        LinearLayout lnVa2Offset;
        /// <summary>
        /// The third row layout of the Offset stage is named lnVaBadOffset, where the Start, Step
        /// and Reset stages use a Va3 name. Any reference to this stage's third row must use the
        /// name as declared.
        /// </summary>
        LinearLayout lnVaBadOffset;
        LinearLayout lnVb1Offset;
        LinearLayout lnIa1Offset;
        LinearLayout lnIa2Offset;
        LinearLayout lnIa3Offset;
        LinearLayout lnIb1Offset;
        LinearLayout lnIb2Offset;
        LinearLayout lnIb3Offset;


        /// <summary>
        /// The 20 Offset unit spinners keep the Amp-then-Freq order per channel. There is no time
        /// spinner in this stage.
        /// </summary>
        Spinner spVa1AmpOffsetUnit;
        Spinner spVa1FreqOffsetUnit;
        Spinner spVa2AmpOffsetUnit;
        Spinner spVa2FreqOffsetUnit;
        Spinner spVa3AmpOffsetUnit;
        Spinner spVa3FreqOffsetUnit;
        Spinner spVb1AmpOffsetUnit;
        Spinner spVb1FreqOffsetUnit;
        Spinner spIa1AmpOffsetUnit;
        Spinner spIa1FreqOffsetUnit;
        Spinner spIa2AmpOffsetUnit;
        Spinner spIa2FreqOffsetUnit;
        Spinner spIa3AmpOffsetUnit;
        Spinner spIa3FreqOffsetUnit;
        Spinner spIb1AmpOffsetUnit;
        Spinner spIb1FreqOffsetUnit;
        Spinner spIb2AmpOffsetUnit;
        Spinner spIb2FreqOffsetUnit;
        Spinner spIb3AmpOffsetUnit;
        Spinner spIb3FreqOffsetUnit;

        #endregion

        #endregion

        #region Final

        #region Magnitude

        /// <summary>
        /// The Final entries repeat the same 30-entry layout: ten channels by amplitude, phase and
        /// frequency.
        /// </summary>
        EditText edtVa1AmpFinal;
        EditText edtVa1PhaseFinal;
        EditText edtVa1FreqFinal;

        EditText edtVa2AmpFinal;
        EditText edtVa2PhaseFinal;
        EditText edtVa2FreqFinal;

        EditText edtVa3AmpFinal;
        EditText edtVa3PhaseFinal;
        EditText edtVa3FreqFinal;

        EditText edtVb1AmpFinal;
        EditText edtVb1PhaseFinal;
        EditText edtVb1FreqFinal;

        EditText edtIa1AmpFinal;
        EditText edtIa1PhaseFinal;
        EditText edtIa1FreqFinal;

        EditText edtIa2AmpFinal;
        EditText edtIa2PhaseFinal;
        EditText edtIa2FreqFinal;

        EditText edtIa3AmpFinal;
        EditText edtIa3PhaseFinal;
        EditText edtIa3FreqFinal;

        EditText edtIb1AmpFinal;
        EditText edtIb1PhaseFinal;
        EditText edtIb1FreqFinal;

        EditText edtIb2AmpFinal;
        EditText edtIb2PhaseFinal;
        EditText edtIb2FreqFinal;

        EditText edtIb3AmpFinal;
        EditText edtIb3PhaseFinal;
        EditText edtIb3FreqFinal;

        LinearLayout lnVa1Final;
        LinearLayout lnVa2Final;
        /// <summary>
        /// As in the Offset stage, the third row layout here is named lnVaBadFinal, and references
        /// to it must use that name.
        /// </summary>
        LinearLayout lnVaBadFinal;
        LinearLayout lnVb1Final;
        LinearLayout lnIa1Final;
        LinearLayout lnIa2Final;
        LinearLayout lnIa3Final;
        LinearLayout lnIb1Final;
        LinearLayout lnIb2Final;
        LinearLayout lnIb3Final;

        /// <summary>
        /// The 20 Final unit spinners follow the same channel order as every other stage. Index k
        /// in one stage's list corresponds to index k in another's.
        /// </summary>
        Spinner spVa1AmpFinalUnit;
        Spinner spVa1FreqFinalUnit;
        Spinner spVa2AmpFinalUnit;
        Spinner spVa2FreqFinalUnit;
        Spinner spVa3AmpFinalUnit;
        Spinner spVa3FreqFinalUnit;
        Spinner spVb1AmpFinalUnit;
        Spinner spVb1FreqFinalUnit;
        Spinner spIa1AmpFinalUnit;
        Spinner spIa1FreqFinalUnit;
        Spinner spIa2AmpFinalUnit;
        Spinner spIa2FreqFinalUnit;
        Spinner spIa3AmpFinalUnit;
        Spinner spIa3FreqFinalUnit;
        Spinner spIb1AmpFinalUnit;
        Spinner spIb1FreqFinalUnit;
        Spinner spIb2AmpFinalUnit;
        Spinner spIb2FreqFinalUnit;
        Spinner spIb3AmpFinalUnit;
        Spinner spIb3FreqFinalUnit;

        #endregion

        #endregion

        #region Reset

        #region Magnitude

        /// <summary>
        /// The Reset entries close the five stages with the same channel order and three quantities
        /// per channel.
        /// </summary>
        EditText edtVa1AmpReset;
        EditText edtVa1PhaseReset;
        EditText edtVa1FreqReset;

        EditText edtVa2AmpReset;
        EditText edtVa2PhaseReset;
        EditText edtVa2FreqReset;

        EditText edtVa3AmpReset;
        EditText edtVa3PhaseReset;
        EditText edtVa3FreqReset;

        EditText edtVb1AmpReset;
        EditText edtVb1PhaseReset;
        EditText edtVb1FreqReset;

        EditText edtIa1AmpReset;
        EditText edtIa1PhaseReset;
        EditText edtIa1FreqReset;

        EditText edtIa2AmpReset;
        EditText edtIa2PhaseReset;
        EditText edtIa2FreqReset;

        EditText edtIa3AmpReset;
        EditText edtIa3PhaseReset;
        EditText edtIa3FreqReset;

        EditText edtIb1AmpReset;
        EditText edtIb1PhaseReset;
        EditText edtIb1FreqReset;

        EditText edtIb2AmpReset;
        EditText edtIb2PhaseReset;
        EditText edtIb2FreqReset;

        EditText edtIb3AmpReset;
        EditText edtIb3PhaseReset;
        EditText edtIb3FreqReset;


        LinearLayout lnVa1Reset;
        LinearLayout lnVa2Reset;
        LinearLayout lnVa3Reset;
        LinearLayout lnVb1Reset;
        LinearLayout lnIa1Reset;
        LinearLayout lnIa2Reset;
        LinearLayout lnIa3Reset;
        LinearLayout lnIb1Reset;
        LinearLayout lnIb2Reset;
        LinearLayout lnIb3Reset;


        /// <summary>
        /// edtResetTime pairs with spResetTimeUnit. Unlike spStepTimeUnit, which comes last in its
        /// group, the Reset time spinner is declared first in the group below.
        /// </summary>
        EditText edtResetTime;

        Spinner spResetTimeUnit;
        /// <summary>
        /// After spResetTimeUnit come the 20 channel unit spinners, so this group has 21 spinners
        /// in all, the same count as the Step group.
        /// </summary>
        Spinner spVa1AmpResetUnit;
        Spinner spVa1FreqResetUnit;
        Spinner spVa2AmpResetUnit;
        Spinner spVa2FreqResetUnit;
        Spinner spVa3AmpResetUnit;
        Spinner spVa3FreqResetUnit;
        Spinner spVb1AmpResetUnit;
        Spinner spVb1FreqResetUnit;

        Spinner spIa1AmpResetUnit;
        Spinner spIa1FreqResetUnit;

        Spinner spIa2AmpResetUnit;
        Spinner spIa2FreqResetUnit;
        Spinner spIa3AmpResetUnit;
        Spinner spIa3FreqResetUnit;
        Spinner spIb1AmpResetUnit;
        Spinner spIb1FreqResetUnit;
        Spinner spIb2AmpResetUnit;
        Spinner spIb2FreqResetUnit;
        Spinner spIb3AmpResetUnit;
        Spinner spIb3FreqResetUnit;
        #endregion

        #endregion

        #region Sampling Rate | Main Frequency | Start Time | End Time Panel

        /// <summary>
        /// Original and used sampling rate are separate entries, so the rate read from a record and
        /// the rate used for playback can differ.
        /// </summary>
        EditText edtOriginalSamplingRate;
        /// <summary>
        /// Each of these five entries has its own unit spinner below, in the same order: original
        /// sampling rate, used sampling rate, original main frequency, start time and end time.
        /// </summary>
        EditText edtUsedSamplingRate;
        EditText edtOriginalMainFrequency;
        EditText edtStartTime;
        EditText edtEndTime;


        Spinner spOriginalSamplingRateUnit;
        Spinner spUsedSamplingRateUnit;
        Spinner spOriginalMainFrequencyUnit;
        Spinner spStartTimeUnit;
        Spinner spEndTimeUnit;

        #endregion

        #region Comtrade File Prefrences

        #region Transient

        /// <summary>
        /// Per-channel transient mapping: which record channel feeds the output, with its scale,
        /// min, max, primary and secondary factor and the PS choice. All of these come in sets of
        /// ten, in the same channel order as the magnitude fields.
        /// </summary>
        Spinner spVa1Channel;
        Spinner spVa2Channel;
        Spinner spVa3Channel;
        Spinner spVb1Channel;
        Spinner spIa1Channel;
        Spinner spIa2Channel;
        Spinner spIa3Channel;
        Spinner spIb1Channel;
        Spinner spIb2Channel;
        Spinner spIb3Channel;


        /// <summary>
        /// The Scale entries have no unit spinner, while Min, Max, PrimaryFactor and
        /// SecondaryFactor each have one. For ten channels that gives 50 EditText fields and 40
        /// unit spinners in this region, besides the channel and PS spinners.
        /// </summary>
        EditText edtVa1Scale;
        EditText edtVa2Scale;
        EditText edtVa3Scale;
        EditText edtVb1Scale;
        EditText edtIa1Scale;
        EditText edtIa2Scale;
        EditText edtIa3Scale;
        EditText edtIb1Scale;
        EditText edtIb2Scale;
        EditText edtIb3Scale;

        EditText edtVa1Min;
        EditText edtVa2Min;
        EditText edtVa3Min;
        EditText edtVb1Min;
        EditText edtIa1Min;
        EditText edtIa2Min;
        EditText edtIa3Min;
        EditText edtIb1Min;
        EditText edtIb2Min;
        EditText edtIb3Min;


        /// <summary>
        /// Min and Max are separate entries with separate unit spinners. Comparing them correctly
        /// means reading both the numbers and their units.
        /// </summary>
        EditText edtVa1Max;
        EditText edtVa2Max;
        EditText edtVa3Max;
        EditText edtVb1Max;
        EditText edtIa1Max;
        EditText edtIa2Max;
        EditText edtIa3Max;
        EditText edtIb1Max;
        EditText edtIb2Max;
        EditText edtIb3Max;


        EditText edtVa1PrimaryFactor;
        EditText edtVa2PrimaryFactor;
        EditText edtVa3PrimaryFactor;
        EditText edtVb1PrimaryFactor;
        EditText edtIa1PrimaryFactor;
        EditText edtIa2PrimaryFactor;
        EditText edtIa3PrimaryFactor;
        EditText edtIb1PrimaryFactor;
        EditText edtIb2PrimaryFactor;
        EditText edtIb3PrimaryFactor;


        EditText edtVa1SecondaryFactor;
        EditText edtVa2SecondaryFactor;
        EditText edtVa3SecondaryFactor;
        EditText edtVb1SecondaryFactor;
        EditText edtIa1SecondaryFactor;
        EditText edtIa2SecondaryFactor;
        EditText edtIa3SecondaryFactor;
        EditText edtIb1SecondaryFactor;
        EditText edtIb2SecondaryFactor;
        EditText edtIb3SecondaryFactor;


        Spinner spVa1MinUnit;
        Spinner spVa2MinUnit;
        Spinner spVa3MinUnit;
        Spinner spVb1MinUnit;
        Spinner spIa1MinUnit;
        Spinner spIa2MinUnit;
        Spinner spIa3MinUnit;
        Spinner spIb1MinUnit;
        Spinner spIb2MinUnit;
        Spinner spIb3MinUnit;

        Spinner spVa1MaxUnit;
        Spinner spVa2MaxUnit;
        Spinner spVa3MaxUnit;
        Spinner spVb1MaxUnit;
        Spinner spIa1MaxUnit;
        Spinner spIa2MaxUnit;
        Spinner spIa3MaxUnit;
        Spinner spIb1MaxUnit;
        Spinner spIb2MaxUnit;
        Spinner spIb3MaxUnit;

        Spinner spVa1PrimaryFactorUnit;
        Spinner spVa2PrimaryFactorUnit;
        Spinner spVa3PrimaryFactorUnit;
        Spinner spVb1PrimaryFactorUnit;
        Spinner spIa1PrimaryFactorUnit;
        Spinner spIa2PrimaryFactorUnit;
        Spinner spIa3PrimaryFactorUnit;
        Spinner spIb1PrimaryFactorUnit;
        Spinner spIb2PrimaryFactorUnit;
        Spinner spIb3PrimaryFactorUnit;


        Spinner spVa1SecondaryFactorUnit;
        Spinner spVa2SecondaryFactorUnit;
        Spinner spVa3SecondaryFactorUnit;
        Spinner spVb1SecondaryFactorUnit;
        Spinner spIa1SecondaryFactorUnit;
        Spinner spIa2SecondaryFactorUnit;
        Spinner spIa3SecondaryFactorUnit;
        Spinner spIb1SecondaryFactorUnit;
        Spinner spIb2SecondaryFactorUnit;
        Spinner spIb3SecondaryFactorUnit;


        /// <summary>
        /// The PS spinners are choice-only, with no EditText of their own among these fields. There
        /// is one per channel, in the shared channel order.
        /// </summary>
        Spinner spVa1PS;
        Spinner spVa2PS;
        Spinner spVa3PS;
        Spinner spVb1PS;
        Spinner spIa1PS;
        Spinner spIa2PS;
        Spinner spIa3PS;
        Spinner spIb1PS;
        Spinner spIb2PS;
        Spinner spIb3PS;

        /// <summary>
        /// The outer and inner transient-table rows per channel are separate layouts, so a
        /// channel's table row and its contents can be toggled independently.
        /// </summary>
        LinearLayout lnVa1TransientTable;
        /// <summary>
        /// These ten layouts follow the channel order. lnVa1TransientTable pairs with
        /// lnVa1TransientInTable below and with spVa1Channel above.
        /// </summary>
        LinearLayout lnVa2TransientTable;
        LinearLayout lnVa3TransientTable;
        LinearLayout lnVb1TransientTable;
        LinearLayout lnIa1TransientTable;
        LinearLayout lnIa2TransientTable;
        LinearLayout lnIa3TransientTable;
        LinearLayout lnIb1TransientTable;
        LinearLayout lnIb2TransientTable;
        LinearLayout lnIb3TransientTable;



        /// <summary>
        /// The inner rows share the outer rows' digits and prefixes, so each channel has exactly
        /// one outer and one inner transient layout.
        /// </summary>
        LinearLayout lnVa1TransientInTable;
        LinearLayout lnVa2TransientInTable;
        LinearLayout lnVa3TransientInTable;
        LinearLayout lnVb1TransientInTable;
        LinearLayout lnIa1TransientInTable;
        LinearLayout lnIa2TransientInTable;
        LinearLayout lnIa3TransientInTable;
        LinearLayout lnIb1TransientInTable;
        LinearLayout lnIb2TransientInTable;
        LinearLayout lnIb3TransientInTable;



        /// <summary>
        /// The three buttons are plain private references. btnImportComtradeFromList shares its
        /// ImportToList naming with the popup dialog and the buttons declared further down.
        /// </summary>
        Button btnImportComtrade;
        Button btnImportComtradeFromList;
        Button btnFillFromDevice;
        #endregion

        #endregion



        #region Common

        /// <summary>
        /// rbAnd and rbOr choose how binary triggers are combined; rbStepValue and
        /// rbRateValuePerSecond choose how the step is read. Each pair acts as one two-way choice.
        /// </summary>
        RadioButton rbAnd;
        RadioButton rbOr;

        /// <summary>
        /// rbStepValue and rbRateValuePerSecond are two separate RadioButton fields. Whether
        /// checking one unchecks the other depends on how the views are grouped, not on these
        /// declarations.
        /// </summary>
        RadioButton rbStepValue;
        RadioButton rbRateValuePerSecond;
        #endregion

        #region Transient
        /// <summary>
        /// Eight trigger rows and spinners for binary inputs, while ten binary-input layouts exist;
        /// the two counts are not tied to each other.
        /// </summary>
        LinearLayout lnBin1Trigger;
        LinearLayout lnBin2Trigger;
        LinearLayout lnBin3Trigger;
        LinearLayout lnBin4Trigger;
        LinearLayout lnBin5Trigger;
        LinearLayout lnBin6Trigger;
        LinearLayout lnBin7Trigger;
        LinearLayout lnBin8Trigger;

        LinearLayout lnBinInput1;
        LinearLayout lnBinInput2;
        LinearLayout lnBinInput3;
        LinearLayout lnBinInput4;
        LinearLayout lnBinInput5;
        LinearLayout lnBinInput6;
        LinearLayout lnBinInput7;
        LinearLayout lnBinInput8;
        LinearLayout lnBinInput9;
        LinearLayout lnBinInput10;


        /// <summary>
        /// spBin1Trigger to spBin8Trigger pair one to one with lnBin1Trigger to lnBin8Trigger by
        /// digit.
        /// </summary>
        Spinner spBin1Trigger;
        Spinner spBin2Trigger;
        Spinner spBin3Trigger;
        Spinner spBin4Trigger;
        Spinner spBin5Trigger;
        Spinner spBin6Trigger;
        Spinner spBin7Trigger;
        Spinner spBin8Trigger;

        /// <summary>
        /// These two unit spinners are standalone, with no channel or binary-input number in their
        /// names.
        /// </summary>
        Spinner spDelayBinaryTriggerUnit;
        Spinner spTriggerLogicMinTimeUnit;


        #endregion

        #region Adapter
        /// <summary>
        /// Adapters are kept as fields so the same item lists can be shared by the many spinners of
        /// one kind, for example every voltage-unit spinner.
        /// </summary>
        ArrayAdapter adapterStateType;
        /// <summary>
        /// These are the non-generic Xamarin ArrayAdapter, so GetItem returns a Java.Lang.Object
        /// rather than a typed value. A caller has to convert it, for example with ToString(), to
        /// read an entry as text.
        /// </summary>
        ArrayAdapter adapterTriggerArray;
        ArrayAdapter adapterTimeArray;
        ArrayAdapter adapterVoltageArray;
        ArrayAdapter adapterFrequencyArray;
        ArrayAdapter adapterCurrentArray;
        ArrayAdapter adapterCurrentTransientArray;
        ArrayAdapter adapterVoltageTransientArray;
        /// <summary>
        /// adaptervoltagechannelTransientArray and adaptercurrentchannelTransientArray are all
        /// lowercase after "adapter". References must match that casing exactly.
        /// </summary>
        ArrayAdapter adaptervoltagechannelTransientArray;
        ArrayAdapter adaptercurrentchannelTransientArray;
        ArrayAdapter adapterPsTransientArray;
        #endregion


        #region Comtrade Import To List Proporities

        /// <summary>
        /// The import-to-list popup offers exactly four choices through rbComtrade1 to rbComtrade4.
        /// </summary>
        Android.App.Dialog popupComtradeImportToListDialog;
        /// <summary>
        /// The Cancel and OK buttons are fields separate from the dialog. Each stays null until
        /// assigned, even after popupComtradeImportToListDialog is set.
        /// </summary>
        Button btnPopComtradeListCancel;
        Button btnPopComtradeListOk;

        /// <summary>
        /// The four radio buttons are independent fields. Their mutual exclusion comes from the
        /// layout that holds them, not from anything declared here.
        /// </summary>
        RadioButton rbComtrade1;
        RadioButton rbComtrade2;
        RadioButton rbComtrade3;
        RadioButton rbComtrade4;

        #endregion
        /// <summary>
        /// Tracks whether the soft keyboard is currently meant to be shown, for use by the
        /// global-layout callback this class implements.
        /// </summary>
        bool hideShowSoftKeyboardFlag;
        /// <summary>
        /// The inflated root view, kept so the layout listener and later lookups can reach it.
        /// </summary>
        View view;
        /// <summary>
        /// One flag per binary output, in the same order as tvBinOut1-4 and imgBinOut1-4.
        /// </summary>
        bool IsBinOut1Short;
        /// <summary>
        /// All four flags start false, so every output counts as not short until a flag is set.
        /// </summary>
        bool IsBinOut2Short;
        bool IsBinOut3Short;
        bool IsBinOut4Short;
        /// <summary>
        /// Static, so the flag is shared by every instance of this sheet and outlives any single
        /// one; it must be reset explicitly rather than relying on a new instance to clear it.
        /// </summary>
        public static bool spinnerTouched;
        #endregion

        #region Methods

       /// <summary>
       /// This field is explicitly private, the same access the unmarked fields have by default,
       /// and null until assigned. A LinearLayoutManager can be attached to only one RecyclerView
       /// at a time, so one instance cannot serve two lists at once.
       /// </summary>
       private LinearLayoutManager mLinearLayoutManager;

        /// <summary>
        /// Holds a spinner position between callbacks; it starts at zero until set.
        /// </summary>
        private int checkIndexSpinner;
        #endregion
    }
}
