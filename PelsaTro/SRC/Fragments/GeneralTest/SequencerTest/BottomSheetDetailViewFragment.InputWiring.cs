/*
 * Configures the inputs of a bottom-sheet dialog fragment by attaching event handlers and data
 * sources, without reading or changing any values itself. ConstructorInit subscribes focus and
 * editor-action handlers on 154 indexed entries and 30 transient entries, plus focus handlers on
 * four edt fields. It then builds eleven ArrayAdapters from string-array resources, disables 21
 * unit spinners, gives most spinners their own MyTouchListener, routes each spinner group's
 * ItemSelected event to one of five shared handlers, and assigns adapters last. Every view field
 * and SequencerTestActivity.Instance must already be set when it runs. Because events are joined
 * with +=, a second run would make each handler fire twice per event.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : Android.Support.Design.Widget.BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Precondition: every view field used below must already be assigned, and GetEntries and
        /// GetTransientEntries must return an object for every index looped over. A null anywhere
        /// throws at that line and leaves all later wiring undone. Listeners set with
        /// SetOnTouchListener replace earlier ones, but the += subscriptions accumulate, so this
        /// method is meant to run once per set of views.
        /// </summary>
        private void ConstructorInit()
        {
            // Covers indices 0 through 153, so GetEntries must resolve all 154 of them. An index
            // past its real range fails here, before any spinner has been configured.
            for (int i = 0; i < 154; i++)
            {
                // GetEntries is called twice for the same index, once per subscription, so it must
                // return the same instance each time for both handlers to land on one object.
                // Entries_Focused is shared by all 154 entries and can only tell them apart
                // through its sender argument.
                GetEntries(i).FocusChange += Entries_Focused;
                // EditText_EditorAction is also subscribed in the transient loop below, so one
                // handler serves all 184 inputs (154 + 30) and must not assume which group raised
                // the event.
                GetEntries(i).EditorAction += EditText_EditorAction;
            }
            // A separate range of 30 transient entries, indices 0 through 29. The indices are
            // passed to GetTransientEntries, not GetEntries, so they do not overlap the 154
            // entries above.
            for (int i = 0; i < 30; i++)
            {
                // Focus changes in this group go to TransientEntries_Focused rather than
                // Entries_Focused. This is the only place the two groups are told apart; their
                // editor actions share one handler.
                GetTransientEntries(i).FocusChange += TransientEntries_Focused;
                // Same editor-action handler as the main loop. For example, an action on transient
                // entry 5 and one on entry 5 of the main group both reach EditText_EditorAction,
                // and only the sender differs.
                GetTransientEntries(i).EditorAction += EditText_EditorAction;
            }
            // edtStartTime and edtEndTime each get their own focus handler, unlike the indexed
            // entries, which share one.
            edtStartTime.FocusChange += EdtStartTime_FocusChange;
            edtEndTime.FocusChange += EdtEndTime_FocusChange;
            // edtUsedSamplingRate has its own focus handler, which the next line reuses.
            edtUsedSamplingRate.FocusChange += EdtUsedSamplingRate_FocusChange;
            // The handler here is the same one attached to edtUsedSamplingRate, so any edit to
            // EdtUsedSamplingRate_FocusChange changes the behaviour of both fields.
            edtOriginalMainFrequency.FocusChange += EdtUsedSamplingRate_FocusChange;


            // CreateFromResource reads the named string array and uses the third argument as the
            // layout for the closed spinner's view. The context comes from the static
            // SequencerTestActivity.Instance, so that activity must exist before this runs. This
            // adapter later feeds all eight bin trigger spinners.
            adapterTriggerArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.TriggerArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            // Setting the drop-down layout to the same layout as the closed view makes the opened
            // list rows look like the selected row. Every adapter below repeats this two-step
            // pattern.
            adapterTriggerArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // One instance backs six spinners: spResetTimeUnit, spTimeOutUnit, spTotalTimeUnit,
            // spStepTimeUnit, spStartTimeUnit and spEndTimeUnit. They all offer the same entries,
            // but each keeps its own selected position.
            adapterTimeArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.timeArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterTimeArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Shared by the amplitude spinners of the four V names across the plain, step, offset,
            // final and reset groups: 4 × 5 = 20 spinners on one adapter.
            adapterVoltageArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.voltageArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterVoltageArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterFrequencyArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.frequencyArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterFrequencyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCurrentArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.currentArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterCurrentArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Used by spStateType alone, the only spinner whose selection goes to
            // StateType_ItemSelected.
            adapterStateType = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.StateTypeArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterStateType.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCurrentTransientArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.currentTransientArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterCurrentTransientArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // The voltage-side counterpart of the previous adapter, covering the same four roles
            // for the four V names, 4 × 4 = 16 spinners.
            adapterVoltageTransientArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.voltageTransientArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterVoltageTransientArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Built with the same resource-then-drop-down pattern as the adapters above, each from
            // its own string array.
            adaptervoltagechannelTransientArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.voltagechannelTransientArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adaptervoltagechannelTransientArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adaptercurrentchannelTransientArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.currentChannelTransientArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adaptercurrentchannelTransientArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);


            adapterPsTransientArray = ArrayAdapter.CreateFromResource(SequencerTestActivity.Instance, Resource.Array.PSTransientArray, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterPsTransientArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Enabled = false stops the user from changing these spinners, but they still receive
            // adapters further down and so display an entry. Code can still change their
            // selection. spOriginalSamplingRateUnit is the only spinner disabled here that also
            // gets a touch listener and a Spinner_ItemSelected subscription below.
            spOriginalSamplingRateUnit.Enabled = false;
            spVa1MinUnit.Enabled = false;
            spVa2MinUnit.Enabled = false;
            spVa3MinUnit.Enabled = false;
            spVb1MinUnit.Enabled = false;
            spIa1MinUnit.Enabled = false;
            spIa2MinUnit.Enabled = false;
            spIa3MinUnit.Enabled = false;
            spIb1MinUnit.Enabled = false;
            spIb2MinUnit.Enabled = false;
            spIb3MinUnit.Enabled = false;
            // The ten Max unit spinners, mirroring the Min group name for name. They later receive
            // the same voltage-transient and current-transient adapters as their Min counterparts.
            spVa1MaxUnit.Enabled = false;
            spVa2MaxUnit.Enabled = false;
            spVa3MaxUnit.Enabled = false;
            spVb1MaxUnit.Enabled = false;
            spIa1MaxUnit.Enabled = false;
            spIa2MaxUnit.Enabled = false;
            spIa3MaxUnit.Enabled = false;
            spIb1MaxUnit.Enabled = false;
            spIb2MaxUnit.Enabled = false;
            spIb3MaxUnit.Enabled = false;

            // Each spinner gets a separate MyTouchListener built with this fragment instance, so
            // listener instances are never shared between spinners. SetOnTouchListener replaces
            // any earlier listener rather than adding one.
            spVa1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            // Frequency-unit spinners for the same four V names as the amplitude units just above.
            spVa1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3FreqUnit.SetOnTouchListener(new MyTouchListener(this));


            spVa1AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa1FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3AmpStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3FreqStepUnit.SetOnTouchListener(new MyTouchListener(this));
            // spStepTimeUnit is placed with the step group but later gets adapterTimeArray, not a
            // voltage, current or frequency adapter.
            spStepTimeUnit.SetOnTouchListener(new MyTouchListener(this));

            spVa1AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa1FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            // I-side offset amplitude units. Their adapter is adapterCurrentArray, whereas their
            // frequency neighbours get adapterFrequencyArray.
            spIa1AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3AmpOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3FreqOffsetUnit.SetOnTouchListener(new MyTouchListener(this));

            // The final group repeats the 20-spinner layout again and receives the same adapters
            // as the step and offset groups.
            spVa1AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa1FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3AmpFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3FreqFinalUnit.SetOnTouchListener(new MyTouchListener(this));

            // The reset group is the fifth and last copy of the 20-spinner layout.
            spVa1AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa1FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            // I-side reset amplitude and frequency units, 12 spinners in total.
            spIa1AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3AmpResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3FreqResetUnit.SetOnTouchListener(new MyTouchListener(this));
            // spResetTimeUnit pairs with the reset group in the same way that spStepTimeUnit pairs
            // with the step group. It gets adapterTimeArray below.
            spResetTimeUnit.SetOnTouchListener(new MyTouchListener(this));
            // The eight bin trigger spinners. They share adapterTriggerArray and report selections
            // to SpinnerTrigger_ItemSelected rather than the general spinner handler.
            spBin1Trigger.SetOnTouchListener(new MyTouchListener(this));
            spBin2Trigger.SetOnTouchListener(new MyTouchListener(this));
            spBin3Trigger.SetOnTouchListener(new MyTouchListener(this));
            spBin4Trigger.SetOnTouchListener(new MyTouchListener(this));
            spBin5Trigger.SetOnTouchListener(new MyTouchListener(this));
            spBin6Trigger.SetOnTouchListener(new MyTouchListener(this));
            spBin7Trigger.SetOnTouchListener(new MyTouchListener(this));
            spBin8Trigger.SetOnTouchListener(new MyTouchListener(this));

            // spTimeOutUnit is one of the four time-unit spinners that share adapterTimeArray.
            spTimeOutUnit.SetOnTouchListener(new MyTouchListener(this));

            // spTotalTimeUnit shares adapterTimeArray with spTimeOutUnit, spResetTimeUnit and
            // spStepTimeUnit.
            spTotalTimeUnit.SetOnTouchListener(new MyTouchListener(this));

            // This spinner was disabled above, yet it still gets its own listener here, like the
            // enabled spinners.
            spOriginalSamplingRateUnit.SetOnTouchListener(new MyTouchListener(this));

            // spUsedSamplingRateUnit is enabled, unlike spOriginalSamplingRateUnit, although both
            // later use adapterFrequencyArray.
            spUsedSamplingRateUnit.SetOnTouchListener(new MyTouchListener(this));

            // spOriginalMainFrequencyUnit also uses adapterFrequencyArray, so it offers the same
            // entries as the sampling-rate units.
            spOriginalMainFrequencyUnit.SetOnTouchListener(new MyTouchListener(this));

            // spStartTimeUnit and spEndTimeUnit pair with the edtStartTime and edtEndTime focus
            // subscriptions above, and both take adapterTimeArray.
            spStartTimeUnit.SetOnTouchListener(new MyTouchListener(this));

            spEndTimeUnit.SetOnTouchListener(new MyTouchListener(this));

            spVa1Channel.SetOnTouchListener(new MyTouchListener(this));
            spVa2Channel.SetOnTouchListener(new MyTouchListener(this));
            spVa3Channel.SetOnTouchListener(new MyTouchListener(this));
            spVb1Channel.SetOnTouchListener(new MyTouchListener(this));
            spIa1Channel.SetOnTouchListener(new MyTouchListener(this));
            spIa2Channel.SetOnTouchListener(new MyTouchListener(this));
            spIa3Channel.SetOnTouchListener(new MyTouchListener(this));
            spIb1Channel.SetOnTouchListener(new MyTouchListener(this));
            spIb2Channel.SetOnTouchListener(new MyTouchListener(this));
            spIb3Channel.SetOnTouchListener(new MyTouchListener(this));



            // PrimaryFactor unit spinners for all ten names. They later take the transient
            // adapters, not the plain voltage and current ones.
            spVa1PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3PrimaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));

            // SecondaryFactor unit spinners, matching the PrimaryFactor group name for name.
            spVa1SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3SecondaryFactorUnit.SetOnTouchListener(new MyTouchListener(this));

            // The ten PS spinners, which are the last to receive touch listeners.
            spVa1PS.SetOnTouchListener(new MyTouchListener(this));
            spVa2PS.SetOnTouchListener(new MyTouchListener(this));
            spVa3PS.SetOnTouchListener(new MyTouchListener(this));
            spVb1PS.SetOnTouchListener(new MyTouchListener(this));
            spIa1PS.SetOnTouchListener(new MyTouchListener(this));
            spIa2PS.SetOnTouchListener(new MyTouchListener(this));
            spIa3PS.SetOnTouchListener(new MyTouchListener(this));
            spIb1PS.SetOnTouchListener(new MyTouchListener(this));
            spIb2PS.SetOnTouchListener(new MyTouchListener(this));
            spIb3PS.SetOnTouchListener(new MyTouchListener(this));





            // The ItemSelected subscriptions come before any Adapter is set. Android reports an
            // initial selection once a spinner with an adapter is laid out, so each handler can be
            // called without the user touching anything and must tolerate that first call.
            spStateType.ItemSelected += StateType_ItemSelected;

            // Spinner_ItemSelected is one handler for every unit spinner, whether voltage,
            // current, frequency, time or factor. It can only tell them apart through its sender
            // argument.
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

            // The step group subscribes in the same order it was given touch listeners.
            spVa1AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spVa2AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spVa3AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spVb1AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spVa1FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spVa2FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spVa3FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spVb1FreqStepUnit.ItemSelected += Spinner_ItemSelected;

            // I-side step amplitude units.
            spIa1AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spIa2AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spIa3AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spIb1AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spIb2AmpStepUnit.ItemSelected += Spinner_ItemSelected;
            spIb3AmpStepUnit.ItemSelected += Spinner_ItemSelected;

            // I-side step frequency units.
            spIa1FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spIa2FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spIa3FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spIb1FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spIb2FreqStepUnit.ItemSelected += Spinner_ItemSelected;
            spIb3FreqStepUnit.ItemSelected += Spinner_ItemSelected;

            // spStepTimeUnit uses the general handler, just like the step unit spinners around it.
            spStepTimeUnit.ItemSelected += Spinner_ItemSelected;

            // The offset group, 20 subscriptions to the general handler.
            spVa1AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spVa2AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spVa3AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spVb1AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spVa1FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spVa2FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spVa3FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spVb1FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;

            // I-side offset amplitude units.
            spIa1AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIa2AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIa3AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIb1AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIb2AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIb3AmpOffsetUnit.ItemSelected += Spinner_ItemSelected;

            // I-side offset frequency units.
            spIa1FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIa2FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIa3FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIb1FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIb2FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;
            spIb3FreqOffsetUnit.ItemSelected += Spinner_ItemSelected;


            // The final group, again 20 subscriptions to the general handler.
            spVa1AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spVa2AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spVa3AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spVb1AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spVa1FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spVa2FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spVa3FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spVb1FreqFinalUnit.ItemSelected += Spinner_ItemSelected;

            // I-side final amplitude units.
            spIa1AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIa2AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIa3AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIb1AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIb2AmpFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIb3AmpFinalUnit.ItemSelected += Spinner_ItemSelected;

            // I-side final frequency units.
            spIa1FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIa2FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIa3FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIb1FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIb2FreqFinalUnit.ItemSelected += Spinner_ItemSelected;
            spIb3FreqFinalUnit.ItemSelected += Spinner_ItemSelected;

            // The reset group, the last of the five 20-spinner groups.
            spVa1AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spVa2AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spVa3AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spVb1AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spVa1FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spVa2FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spVa3FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spVb1FreqResetUnit.ItemSelected += Spinner_ItemSelected;

            // I-side reset amplitude units.
            spIa1AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spIa2AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spIa3AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spIb1AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spIb2AmpResetUnit.ItemSelected += Spinner_ItemSelected;
            spIb3AmpResetUnit.ItemSelected += Spinner_ItemSelected;

            // I-side reset frequency units.
            spIa1FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spIa2FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spIa3FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spIb1FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spIb2FreqResetUnit.ItemSelected += Spinner_ItemSelected;
            spIb3FreqResetUnit.ItemSelected += Spinner_ItemSelected;

            // spResetTimeUnit, spTimeOutUnit and spTotalTimeUnit all use the general handler, like
            // spStepTimeUnit.
            spResetTimeUnit.ItemSelected += Spinner_ItemSelected;

            spTimeOutUnit.ItemSelected += Spinner_ItemSelected;

            spTotalTimeUnit.ItemSelected += Spinner_ItemSelected;

            // The bin triggers have their own handler, so a trigger choice never reaches
            // Spinner_ItemSelected.
            spBin1Trigger.ItemSelected += SpinnerTrigger_ItemSelected;
            spBin2Trigger.ItemSelected += SpinnerTrigger_ItemSelected;
            spBin3Trigger.ItemSelected += SpinnerTrigger_ItemSelected;
            spBin4Trigger.ItemSelected += SpinnerTrigger_ItemSelected;
            spBin5Trigger.ItemSelected += SpinnerTrigger_ItemSelected;
            spBin6Trigger.ItemSelected += SpinnerTrigger_ItemSelected;
            spBin7Trigger.ItemSelected += SpinnerTrigger_ItemSelected;
            spBin8Trigger.ItemSelected += SpinnerTrigger_ItemSelected;

            // spOriginalSamplingRateUnit is disabled, but a selection made in code still raises
            // this event.
            spOriginalSamplingRateUnit.ItemSelected += Spinner_ItemSelected;

            // spUsedSamplingRateUnit goes to the general handler.
            spUsedSamplingRateUnit.ItemSelected += Spinner_ItemSelected;

            // spOriginalMainFrequencyUnit also goes to the general handler.
            spOriginalMainFrequencyUnit.ItemSelected += Spinner_ItemSelected;

            // spStartTimeUnit uses the general handler.
            spStartTimeUnit.ItemSelected += Spinner_ItemSelected;

            // spEndTimeUnit uses the general handler.
            spEndTimeUnit.ItemSelected += Spinner_ItemSelected;

            // The channel spinners use SpinnerChannel_ItemSelected, kept separate from the unit
            // handler.
            spVa1Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spVa2Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spVa3Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spVb1Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spIa1Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spIa2Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spIa3Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spIb1Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spIb2Channel.ItemSelected += SpinnerChannel_ItemSelected;
            spIb3Channel.ItemSelected += SpinnerChannel_ItemSelected;


            // The factor unit spinners use the general Spinner_ItemSelected, even though their
            // adapters are the transient arrays, so that handler sees entries from those arrays
            // too.
            spVa1PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spVa2PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spVa3PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spVb1PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIa1PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIa2PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIa3PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIb1PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIb2PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIb3PrimaryFactorUnit.ItemSelected += Spinner_ItemSelected;

            // SecondaryFactor units share the same general handler as the PrimaryFactor units.
            spVa1SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spVa2SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spVa3SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spVb1SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIa1SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIa2SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIa3SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIb1SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIb2SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;
            spIb3SecondaryFactorUnit.ItemSelected += Spinner_ItemSelected;

            // PS selections go to their own SpinnerPS_ItemSelected. These are the last
            // subscriptions before the adapters are assigned.
            spVa1PS.ItemSelected += SpinnerPS_ItemSelected;
            spVa2PS.ItemSelected += SpinnerPS_ItemSelected;
            spVa3PS.ItemSelected += SpinnerPS_ItemSelected;
            spVb1PS.ItemSelected += SpinnerPS_ItemSelected;
            spIa1PS.ItemSelected += SpinnerPS_ItemSelected;
            spIa2PS.ItemSelected += SpinnerPS_ItemSelected;
            spIa3PS.ItemSelected += SpinnerPS_ItemSelected;
            spIb1PS.ItemSelected += SpinnerPS_ItemSelected;
            spIb2PS.ItemSelected += SpinnerPS_ItemSelected;
            spIb3PS.ItemSelected += SpinnerPS_ItemSelected;



            // Adapters are assigned last, after every handler is attached. spStateType's
            // adapterStateType is not shared with any other spinner.
            spStateType.Adapter = adapterStateType;

            // The four V amplitude units share one adapterVoltageArray instance.
            spVa1AmpUnit.Adapter = adapterVoltageArray;
            spVa2AmpUnit.Adapter = adapterVoltageArray;
            spVa3AmpUnit.Adapter = adapterVoltageArray;
            spVb1AmpUnit.Adapter = adapterVoltageArray;
            // The V frequency units take adapterFrequencyArray. The same split between voltage,
            // current and frequency adapters repeats in each group below.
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

            // The step group gets the same adapters as the plain group in the same positions, so,
            // for example, spVa1AmpStepUnit offers the same entries as spVa1AmpUnit.
            spVa1AmpStepUnit.Adapter = adapterVoltageArray;
            spVa2AmpStepUnit.Adapter = adapterVoltageArray;
            spVa3AmpStepUnit.Adapter = adapterVoltageArray;
            spVb1AmpStepUnit.Adapter = adapterVoltageArray;
            spVa1FreqStepUnit.Adapter = adapterFrequencyArray;
            spVa2FreqStepUnit.Adapter = adapterFrequencyArray;
            spVa3FreqStepUnit.Adapter = adapterFrequencyArray;
            spVb1FreqStepUnit.Adapter = adapterFrequencyArray;

            // I-side step amplitude units.
            spIa1AmpStepUnit.Adapter = adapterCurrentArray;
            spIa2AmpStepUnit.Adapter = adapterCurrentArray;
            spIa3AmpStepUnit.Adapter = adapterCurrentArray;
            spIb1AmpStepUnit.Adapter = adapterCurrentArray;
            spIb2AmpStepUnit.Adapter = adapterCurrentArray;
            spIb3AmpStepUnit.Adapter = adapterCurrentArray;
            // I-side step frequency units.
            spIa1FreqStepUnit.Adapter = adapterFrequencyArray;
            spIa2FreqStepUnit.Adapter = adapterFrequencyArray;
            spIa3FreqStepUnit.Adapter = adapterFrequencyArray;
            spIb1FreqStepUnit.Adapter = adapterFrequencyArray;
            spIb2FreqStepUnit.Adapter = adapterFrequencyArray;
            spIb3FreqStepUnit.Adapter = adapterFrequencyArray;

            // The offset group mirrors that assignment pattern.
            spVa1AmpOffsetUnit.Adapter = adapterVoltageArray;
            spVa2AmpOffsetUnit.Adapter = adapterVoltageArray;
            spVa3AmpOffsetUnit.Adapter = adapterVoltageArray;
            spVb1AmpOffsetUnit.Adapter = adapterVoltageArray;
            spVa1FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spVa2FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spVa3FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spVb1FreqOffsetUnit.Adapter = adapterFrequencyArray;

            // I-side offset amplitude units.
            spIa1AmpOffsetUnit.Adapter = adapterCurrentArray;
            spIa2AmpOffsetUnit.Adapter = adapterCurrentArray;
            spIa3AmpOffsetUnit.Adapter = adapterCurrentArray;
            spIb1AmpOffsetUnit.Adapter = adapterCurrentArray;
            spIb2AmpOffsetUnit.Adapter = adapterCurrentArray;
            spIb3AmpOffsetUnit.Adapter = adapterCurrentArray;
            // I-side offset frequency units.
            spIa1FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spIa2FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spIa3FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spIb1FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spIb2FreqOffsetUnit.Adapter = adapterFrequencyArray;
            spIb3FreqOffsetUnit.Adapter = adapterFrequencyArray;

            // The final group mirrors it again.
            spVa1AmpFinalUnit.Adapter = adapterVoltageArray;
            spVa2AmpFinalUnit.Adapter = adapterVoltageArray;
            spVa3AmpFinalUnit.Adapter = adapterVoltageArray;
            spVb1AmpFinalUnit.Adapter = adapterVoltageArray;
            spVa1FreqFinalUnit.Adapter = adapterFrequencyArray;
            spVa2FreqFinalUnit.Adapter = adapterFrequencyArray;
            spVa3FreqFinalUnit.Adapter = adapterFrequencyArray;
            spVb1FreqFinalUnit.Adapter = adapterFrequencyArray;

            // I-side final amplitude units.
            spIa1AmpFinalUnit.Adapter = adapterCurrentArray;
            spIa2AmpFinalUnit.Adapter = adapterCurrentArray;
            spIa3AmpFinalUnit.Adapter = adapterCurrentArray;
            spIb1AmpFinalUnit.Adapter = adapterCurrentArray;
            spIb2AmpFinalUnit.Adapter = adapterCurrentArray;
            spIb3AmpFinalUnit.Adapter = adapterCurrentArray;
            // I-side final frequency units.
            spIa1FreqFinalUnit.Adapter = adapterFrequencyArray;
            spIa2FreqFinalUnit.Adapter = adapterFrequencyArray;
            spIa3FreqFinalUnit.Adapter = adapterFrequencyArray;
            spIb1FreqFinalUnit.Adapter = adapterFrequencyArray;
            spIb2FreqFinalUnit.Adapter = adapterFrequencyArray;
            spIb3FreqFinalUnit.Adapter = adapterFrequencyArray;

            // The reset group completes the five groups.
            spVa1AmpResetUnit.Adapter = adapterVoltageArray;
            spVa2AmpResetUnit.Adapter = adapterVoltageArray;
            spVa3AmpResetUnit.Adapter = adapterVoltageArray;
            spVb1AmpResetUnit.Adapter = adapterVoltageArray;
            spVa1FreqResetUnit.Adapter = adapterFrequencyArray;
            spVa2FreqResetUnit.Adapter = adapterFrequencyArray;
            spVa3FreqResetUnit.Adapter = adapterFrequencyArray;
            spVb1FreqResetUnit.Adapter = adapterFrequencyArray;

            // I-side reset amplitude units.
            spIa1AmpResetUnit.Adapter = adapterCurrentArray;
            spIa2AmpResetUnit.Adapter = adapterCurrentArray;
            spIa3AmpResetUnit.Adapter = adapterCurrentArray;
            spIb1AmpResetUnit.Adapter = adapterCurrentArray;
            spIb2AmpResetUnit.Adapter = adapterCurrentArray;
            spIb3AmpResetUnit.Adapter = adapterCurrentArray;
            // I-side reset frequency units.
            spIa1FreqResetUnit.Adapter = adapterFrequencyArray;
            spIa2FreqResetUnit.Adapter = adapterFrequencyArray;
            spIa3FreqResetUnit.Adapter = adapterFrequencyArray;
            spIb1FreqResetUnit.Adapter = adapterFrequencyArray;
            spIb2FreqResetUnit.Adapter = adapterFrequencyArray;
            spIb3FreqResetUnit.Adapter = adapterFrequencyArray;

            // These four time-unit spinners, plus the start and end time units below, all share
            // adapterTimeArray.
            spResetTimeUnit.Adapter = adapterTimeArray;
            spTimeOutUnit.Adapter = adapterTimeArray;
            spTotalTimeUnit.Adapter = adapterTimeArray;
            spStepTimeUnit.Adapter = adapterTimeArray;


            // The eight bin triggers share adapterTriggerArray.
            spBin1Trigger.Adapter = adapterTriggerArray;
            spBin2Trigger.Adapter = adapterTriggerArray;
            spBin3Trigger.Adapter = adapterTriggerArray;
            spBin4Trigger.Adapter = adapterTriggerArray;
            spBin5Trigger.Adapter = adapterTriggerArray;
            spBin6Trigger.Adapter = adapterTriggerArray;
            spBin7Trigger.Adapter = adapterTriggerArray;
            spBin8Trigger.Adapter = adapterTriggerArray;

            // The three standalone frequency-style units share adapterFrequencyArray with the 50
            // group frequency spinners.
            spOriginalSamplingRateUnit.Adapter = adapterFrequencyArray;
            spUsedSamplingRateUnit.Adapter = adapterFrequencyArray;
            spOriginalMainFrequencyUnit.Adapter = adapterFrequencyArray;

            // spStartTimeUnit and spEndTimeUnit complete the six spinners that use
            // adapterTimeArray.
            spStartTimeUnit.Adapter = adapterTimeArray;
            spEndTimeUnit.Adapter = adapterTimeArray;

            // The disabled Min spinners still get adapters, so they show an entry from the
            // voltage-transient array.
            spVa1MinUnit.Adapter = adapterVoltageTransientArray;
            spVa2MinUnit.Adapter = adapterVoltageTransientArray;
            spVa3MinUnit.Adapter = adapterVoltageTransientArray;
            spVb1MinUnit.Adapter = adapterVoltageTransientArray;

            // The I-side Min spinners use the current-transient array.
            spIa1MinUnit.Adapter = adapterCurrentTransientArray;
            spIa2MinUnit.Adapter = adapterCurrentTransientArray;
            spIa3MinUnit.Adapter = adapterCurrentTransientArray;
            spIb1MinUnit.Adapter = adapterCurrentTransientArray;
            spIb2MinUnit.Adapter = adapterCurrentTransientArray;
            spIb3MinUnit.Adapter = adapterCurrentTransientArray;

            // The Max spinners take the same adapters as their Min counterparts.
            spVa1MaxUnit.Adapter = adapterVoltageTransientArray;
            spVa2MaxUnit.Adapter = adapterVoltageTransientArray;
            spVa3MaxUnit.Adapter = adapterVoltageTransientArray;
            spVb1MaxUnit.Adapter = adapterVoltageTransientArray;

            // I-side Max spinners.
            spIa1MaxUnit.Adapter = adapterCurrentTransientArray;
            spIa2MaxUnit.Adapter = adapterCurrentTransientArray;
            spIa3MaxUnit.Adapter = adapterCurrentTransientArray;
            spIb1MaxUnit.Adapter = adapterCurrentTransientArray;
            spIb2MaxUnit.Adapter = adapterCurrentTransientArray;
            spIb3MaxUnit.Adapter = adapterCurrentTransientArray;

            spVa1PrimaryFactorUnit.Adapter = adapterVoltageTransientArray;
            spVa2PrimaryFactorUnit.Adapter = adapterVoltageTransientArray;
            spVa3PrimaryFactorUnit.Adapter = adapterVoltageTransientArray;
            spVb1PrimaryFactorUnit.Adapter = adapterVoltageTransientArray;

            // I-side PrimaryFactor units.
            spIa1PrimaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIa2PrimaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIa3PrimaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIb1PrimaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIb2PrimaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIb3PrimaryFactorUnit.Adapter = adapterCurrentTransientArray;

            // SecondaryFactor units follow the same voltage/current split.
            spVa1SecondaryFactorUnit.Adapter = adapterVoltageTransientArray;
            spVa2SecondaryFactorUnit.Adapter = adapterVoltageTransientArray;
            spVa3SecondaryFactorUnit.Adapter = adapterVoltageTransientArray;
            spVb1SecondaryFactorUnit.Adapter = adapterVoltageTransientArray;

            // I-side SecondaryFactor units.
            spIa1SecondaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIa2SecondaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIa3SecondaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIb1SecondaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIb2SecondaryFactorUnit.Adapter = adapterCurrentTransientArray;
            spIb3SecondaryFactorUnit.Adapter = adapterCurrentTransientArray;

            // The ten PS spinners share adapterPsTransientArray. Nothing in this method sets a
            // selection, so each spinner starts at the first entry of its adapter unless code
            // changes it later.
            spVa1PS.Adapter = adapterPsTransientArray;
            spVa2PS.Adapter = adapterPsTransientArray;
            spVa3PS.Adapter = adapterPsTransientArray;
            spVb1PS.Adapter = adapterPsTransientArray;
            spIa1PS.Adapter = adapterPsTransientArray;
            spIa2PS.Adapter = adapterPsTransientArray;
            spIa3PS.Adapter = adapterPsTransientArray;
            spIb1PS.Adapter = adapterPsTransientArray;
            spIb2PS.Adapter = adapterPsTransientArray;
            spIb3PS.Adapter = adapterPsTransientArray;
        }
    }
}
