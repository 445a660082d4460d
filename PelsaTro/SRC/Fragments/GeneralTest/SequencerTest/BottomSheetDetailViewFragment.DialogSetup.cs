/*
 * Builds the content of the bottom sheet dialog when the fragment's dialog is prepared. One layout
 * is inflated and installed as the dialog's content, and the sheet's behavior gets a callback that
 * forwards slide and state-change events to SetOffsetText and SetStateText. The inflated tree is
 * then searched by resource id to fill a long series of widget fields, which are the state that
 * the handlers and later initialisation calls share. Only after every lookup are the change and
 * click handlers attached, then a fixed sequence of setup calls runs, ending with UpdateView and
 * LoadData. Last, the fragment registers itself for global layout callbacks.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest.EventHandlers;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Receives the freshly created dialog and the style chosen for it, and does all content
        /// creation, field binding and wiring in one pass. The view field is assigned first and
        /// every later statement reads from it, so nothing below may move above the inflate call.
        /// </summary>
        public override void SetupDialog(Dialog dialog, int style)
        {
            // Runs before SetContentView so whatever the base class does with the style argument
            // is applied to the dialog before this method replaces its content.
            base.SetupDialog(dialog, style);

            // Inflating with a null root gives a view with no parent and no layout params from a
            // container; it gets a parent only when the dialog installs it on the next line.
            // Context is the fragment's context, which is null if the fragment is not attached, so
            // this relies on being called while attached.
            view = View.Inflate(Context, Resource.Layout.item_trans_step, null);
            // Installing the view places it inside the bottom sheet's container, and that is what
            // gives view.Parent a value. The parent lookup below must stay after this call: before
            // it the inflated view has no parent, and reading LayoutParameters through the null
            // cast would throw NullReferenceException.
            dialog.SetContentView(view);

            // The parent's layout params are cast to CoordinatorLayout.LayoutParams, which only
            // holds when that parent sits directly inside a CoordinatorLayout, as the bottom sheet
            // container does; any other parent makes the cast throw InvalidCastException. Behavior
            // returns the behavior attached through those params, which is what controls the
            // sheet's sliding.
            CoordinatorLayout.Behavior behavior = ((CoordinatorLayout.LayoutParams)((View)view.Parent).LayoutParameters).Behavior;
            // With no behavior attached, the callback is skipped. The dialog still opens, but
            // SetOffsetText and SetStateText are then never invoked by sheet movement.
            if (behavior != null)
            {
                // Two delegates are wrapped into the override object. The slide delegate is built
                // from SetOffsetText and takes OnSlideEventArgs, and the state delegate from
                // SetStateText takes OnStateChangeEventArgs. The cast on the next line assumes the
                // attached behavior is a BottomSheetBehavior and throws if a different
                // CoordinatorLayout behavior is present.
                BottomSheetBehaviorOverride bottomSheetBehaviorOverride = new BottomSheetBehaviorOverride(new Action<object, EventHandlers.OnSlideEventArgs>(SetOffsetText), new Action<object, EventHandlers.OnStateChangeEventArgs>(SetStateText));
                ((BottomSheetBehavior)behavior).SetBottomSheetCallback(bottomSheetBehaviorOverride);
            }

            // Each lookup uses the generic FindViewById, which searches under view for the id and
            // casts the result to the requested type. An id that item_trans_step lacks yields
            // null, and a view of another type makes the cast fail. This group binds amplitude,
            // phase and frequency fields for the four names Va1, Va2, Va3 and Vb1, in that order.
            edtVa1Amp = view.FindViewById<EditText>(Resource.Id.edt_va1_amp);
            edtVa2Amp = view.FindViewById<EditText>(Resource.Id.edt_va2_amp);
            edtVa3Amp = view.FindViewById<EditText>(Resource.Id.edt_va3_amp);
            edtVb1Amp = view.FindViewById<EditText>(Resource.Id.edt_vb1_amp);
            // Phase fields follow the same four-name order as the amplitude fields. Unlike
            // amplitude and frequency, no unit spinner is bound for any phase field in this
            // method, so a phase input has only its text field.
            edtVa1Phase = view.FindViewById<EditText>(Resource.Id.edt_va1_phase);
            edtVa2Phase = view.FindViewById<EditText>(Resource.Id.edt_va2_phase);
            edtVa3Phase = view.FindViewById<EditText>(Resource.Id.edt_va3_phase);
            edtVb1Phase = view.FindViewById<EditText>(Resource.Id.edt_vb1_phase);
            // Frequency fields complete the set of twelve for the four V names. Adding a name to
            // this group means adding an amp, phase and freq field, each with a matching id in the
            // layout, because every row here follows that triple.
            edtVa1Freq = view.FindViewById<EditText>(Resource.Id.edt_va1_freq);
            edtVa2Freq = view.FindViewById<EditText>(Resource.Id.edt_va2_freq);
            edtVa3Freq = view.FindViewById<EditText>(Resource.Id.edt_va3_freq);
            edtVb1Freq = view.FindViewById<EditText>(Resource.Id.edt_vb1_freq);

            edtIa1Amp = view.FindViewById<EditText>(Resource.Id.edt_ia1_amp);
            edtIa2Amp = view.FindViewById<EditText>(Resource.Id.edt_ia2_amp);
            edtIa3Amp = view.FindViewById<EditText>(Resource.Id.edt_ia3_amp);
            edtIb1Amp = view.FindViewById<EditText>(Resource.Id.edt_ib1_amp);
            edtIb2Amp = view.FindViewById<EditText>(Resource.Id.edt_ib2_amp);
            edtIb3Amp = view.FindViewById<EditText>(Resource.Id.edt_ib3_amp);
            edtIa1Phase = view.FindViewById<EditText>(Resource.Id.edt_ia1_phase);
            edtIa2Phase = view.FindViewById<EditText>(Resource.Id.edt_ia2_phase);
            edtIa3Phase = view.FindViewById<EditText>(Resource.Id.edt_ia3_phase);
            edtIb1Phase = view.FindViewById<EditText>(Resource.Id.edt_ib1_phase);
            edtIb2Phase = view.FindViewById<EditText>(Resource.Id.edt_ib2_phase);
            edtIb3Phase = view.FindViewById<EditText>(Resource.Id.edt_ib3_phase);
            edtIa1Freq = view.FindViewById<EditText>(Resource.Id.edt_ia1_freq);
            edtIa2Freq = view.FindViewById<EditText>(Resource.Id.edt_ia2_freq);
            edtIa3Freq = view.FindViewById<EditText>(Resource.Id.edt_ia3_freq);
            edtIb1Freq = view.FindViewById<EditText>(Resource.Id.edt_ib1_freq);
            edtIb2Freq = view.FindViewById<EditText>(Resource.Id.edt_ib2_freq);
            edtIb3Freq = view.FindViewById<EditText>(Resource.Id.edt_ib3_freq);

            // The Step block repeats the amplitude, phase and frequency triple for the four V
            // names, using ids that add the _step suffix to the same stems. Field name and id
            // share a stem, so a wrong suffix in either one binds a field to another row and
            // raises no error here.
            edtVa1AmpStep = view.FindViewById<EditText>(Resource.Id.edt_va1_amp_step);
            edtVa2AmpStep = view.FindViewById<EditText>(Resource.Id.edt_va2_amp_step);
            edtVa3AmpStep = view.FindViewById<EditText>(Resource.Id.edt_va3_amp_step);
            edtVb1AmpStep = view.FindViewById<EditText>(Resource.Id.edt_vb1_amp_step);
            edtVa1PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_va1_phase_step);
            edtVa2PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_va2_phase_step);
            edtVa3PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_va3_phase_step);
            edtVb1PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_vb1_phase_step);
            edtVa1FreqStep = view.FindViewById<EditText>(Resource.Id.edt_va1_freq_step);
            edtVa2FreqStep = view.FindViewById<EditText>(Resource.Id.edt_va2_freq_step);
            edtVa3FreqStep = view.FindViewById<EditText>(Resource.Id.edt_va3_freq_step);
            edtVb1FreqStep = view.FindViewById<EditText>(Resource.Id.edt_vb1_freq_step);

            // I Step fields use the same six-name order and _step suffix as the V Step fields
            // above.
            edtIa1AmpStep = view.FindViewById<EditText>(Resource.Id.edt_ia1_amp_step);
            edtIa2AmpStep = view.FindViewById<EditText>(Resource.Id.edt_ia2_amp_step);
            edtIa3AmpStep = view.FindViewById<EditText>(Resource.Id.edt_ia3_amp_step);
            edtIb1AmpStep = view.FindViewById<EditText>(Resource.Id.edt_ib1_amp_step);
            edtIb2AmpStep = view.FindViewById<EditText>(Resource.Id.edt_ib2_amp_step);
            edtIb3AmpStep = view.FindViewById<EditText>(Resource.Id.edt_ib3_amp_step);
            edtIa1PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_ia1_phase_step);
            edtIa2PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_ia2_phase_step);
            edtIa3PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_ia3_phase_step);
            edtIb1PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_ib1_phase_step);
            edtIb2PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_ib2_phase_step);
            edtIb3PhaseStep = view.FindViewById<EditText>(Resource.Id.edt_ib3_phase_step);
            edtIa1FreqStep = view.FindViewById<EditText>(Resource.Id.edt_ia1_freq_step);
            edtIa2FreqStep = view.FindViewById<EditText>(Resource.Id.edt_ia2_freq_step);
            edtIa3FreqStep = view.FindViewById<EditText>(Resource.Id.edt_ia3_freq_step);
            edtIb1FreqStep = view.FindViewById<EditText>(Resource.Id.edt_ib1_freq_step);
            edtIb2FreqStep = view.FindViewById<EditText>(Resource.Id.edt_ib2_freq_step);
            edtIb3FreqStep = view.FindViewById<EditText>(Resource.Id.edt_ib3_freq_step);
            // The step time input is bound with the Step rows and is their only timing field. Its
            // unit comes from spStepTimeUnit, which is bound among the spinners further down.
            edtStepTime = view.FindViewById<EditText>(Resource.Id.edt_step_time);

            // The Offset block uses the _offset suffix and the same V amp, phase and freq layout.
            // Its amplitude and frequency units come from the matching Offset unit spinners; no
            // phase unit spinner is bound for it either.
            edtVa1AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_va1_amp_offset);
            edtVa2AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_va2_amp_offset);
            edtVa3AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_va3_amp_offset);
            edtVb1AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_vb1_amp_offset);
            edtVa1PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_va1_phase_offset);
            edtVa2PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_va2_phase_offset);
            edtVa3PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_va3_phase_offset);
            edtVb1PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_vb1_phase_offset);
            edtVa1FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_va1_freq_offset);
            edtVa2FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_va2_freq_offset);
            edtVa3FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_va3_freq_offset);
            edtVb1FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_vb1_freq_offset);

            // I Offset fields, with six names per quantity.
            edtIa1AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_ia1_amp_offset);
            edtIa2AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_ia2_amp_offset);
            edtIa3AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_ia3_amp_offset);
            edtIb1AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_ib1_amp_offset);
            edtIb2AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_ib2_amp_offset);
            edtIb3AmpOffset = view.FindViewById<EditText>(Resource.Id.edt_ib3_amp_offset);
            edtIa1PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_ia1_phase_offset);
            edtIa2PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_ia2_phase_offset);
            edtIa3PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_ia3_phase_offset);
            edtIb1PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_ib1_phase_offset);
            edtIb2PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_ib2_phase_offset);
            edtIb3PhaseOffset = view.FindViewById<EditText>(Resource.Id.edt_ib3_phase_offset);
            edtIa1FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_ia1_freq_offset);
            edtIa2FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_ia2_freq_offset);
            edtIa3FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_ia3_freq_offset);
            edtIb1FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_ib1_freq_offset);
            edtIb2FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_ib2_freq_offset);
            edtIb3FreqOffset = view.FindViewById<EditText>(Resource.Id.edt_ib3_freq_offset);

            // The Final block uses the _final suffix with the same V triple. It is paired with the
            // lnVa1Final to lnIb3Final layouts and the Final unit spinners bound below.
            edtVa1AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_va1_amp_final);
            edtVa2AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_va2_amp_final);
            edtVa3AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_va3_amp_final);
            edtVb1AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_vb1_amp_final);
            edtVa1PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_va1_phase_final);
            edtVa2PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_va2_phase_final);
            edtVa3PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_va3_phase_final);
            edtVb1PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_vb1_phase_final);
            edtVa1FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_va1_freq_final);
            edtVa2FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_va2_freq_final);
            edtVa3FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_va3_freq_final);
            edtVb1FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_vb1_freq_final);

            edtIa1AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_ia1_amp_final);
            edtIa2AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_ia2_amp_final);
            edtIa3AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_ia3_amp_final);
            edtIb1AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_ib1_amp_final);
            edtIb2AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_ib2_amp_final);
            edtIb3AmpFinal = view.FindViewById<EditText>(Resource.Id.edt_ib3_amp_final);
            edtIa1PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_ia1_phase_final);
            edtIa2PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_ia2_phase_final);
            edtIa3PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_ia3_phase_final);
            edtIb1PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_ib1_phase_final);
            edtIb2PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_ib2_phase_final);
            edtIb3PhaseFinal = view.FindViewById<EditText>(Resource.Id.edt_ib3_phase_final);
            edtIa1FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_ia1_freq_final);
            edtIa2FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_ia2_freq_final);
            edtIa3FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_ia3_freq_final);
            edtIb1FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_ib1_freq_final);
            edtIb2FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_ib2_freq_final);
            edtIb3FreqFinal = view.FindViewById<EditText>(Resource.Id.edt_ib3_freq_final);

            // The Reset block uses the _reset suffix with the same V triple. It goes with
            // edtResetTime and spResetTimeUnit, and with the lnVa1Reset to lnIb3Reset layouts
            // bound later.
            edtVa1AmpReset = view.FindViewById<EditText>(Resource.Id.edt_va1_amp_reset);
            edtVa2AmpReset = view.FindViewById<EditText>(Resource.Id.edt_va2_amp_reset);
            edtVa3AmpReset = view.FindViewById<EditText>(Resource.Id.edt_va3_amp_reset);
            edtVb1AmpReset = view.FindViewById<EditText>(Resource.Id.edt_vb1_amp_reset);
            edtVa1PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_va1_phase_reset);
            edtVa2PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_va2_phase_reset);
            edtVa3PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_va3_phase_reset);
            edtVb1PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_vb1_phase_reset);
            edtVa1FreqReset = view.FindViewById<EditText>(Resource.Id.edt_va1_freq_reset);
            edtVa2FreqReset = view.FindViewById<EditText>(Resource.Id.edt_va2_freq_reset);
            edtVa3FreqReset = view.FindViewById<EditText>(Resource.Id.edt_va3_freq_reset);
            edtVb1FreqReset = view.FindViewById<EditText>(Resource.Id.edt_vb1_freq_reset);

            // I Reset fields complete the last of the per-name value blocks for amplitude, phase
            // and frequency.
            edtIa1AmpReset = view.FindViewById<EditText>(Resource.Id.edt_ia1_amp_reset);
            edtIa2AmpReset = view.FindViewById<EditText>(Resource.Id.edt_ia2_amp_reset);
            edtIa3AmpReset = view.FindViewById<EditText>(Resource.Id.edt_ia3_amp_reset);
            edtIb1AmpReset = view.FindViewById<EditText>(Resource.Id.edt_ib1_amp_reset);
            edtIb2AmpReset = view.FindViewById<EditText>(Resource.Id.edt_ib2_amp_reset);
            edtIb3AmpReset = view.FindViewById<EditText>(Resource.Id.edt_ib3_amp_reset);
            edtIa1PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_ia1_phase_reset);
            edtIa2PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_ia2_phase_reset);
            edtIa3PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_ia3_phase_reset);
            edtIb1PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_ib1_phase_reset);
            edtIb2PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_ib2_phase_reset);
            edtIb3PhaseReset = view.FindViewById<EditText>(Resource.Id.edt_ib3_phase_reset);
            edtIa1FreqReset = view.FindViewById<EditText>(Resource.Id.edt_ia1_freq_reset);
            edtIa2FreqReset = view.FindViewById<EditText>(Resource.Id.edt_ia2_freq_reset);
            edtIa3FreqReset = view.FindViewById<EditText>(Resource.Id.edt_ia3_freq_reset);
            edtIb1FreqReset = view.FindViewById<EditText>(Resource.Id.edt_ib1_freq_reset);
            edtIb2FreqReset = view.FindViewById<EditText>(Resource.Id.edt_ib2_freq_reset);
            edtIb3FreqReset = view.FindViewById<EditText>(Resource.Id.edt_ib3_freq_reset);
            // The reset time input is bound with the Reset rows. Its unit comes from
            // spResetTimeUnit.
            edtResetTime = view.FindViewById<EditText>(Resource.Id.edt_reset_time);

            // Single fields that apply to the whole state rather than to one name. Each one except
            // edtStateName has a matching unit spinner further down, from spTimeOutUnit to
            // spEndTimeUnit. The ids for start and end time are camel case (edtStartTime,
            // edtEndTime) unlike the underscored ids around them, so a layout rename has to keep
            // that exact spelling.
            edtTimeOut = view.FindViewById<EditText>(Resource.Id.edt_time_out);
            edtStateName = view.FindViewById<EditText>(Resource.Id.edt_state_name);
            edtTotalTime = view.FindViewById<EditText>(Resource.Id.edt_total_time);
            edtOriginalSamplingRate = view.FindViewById<EditText>(Resource.Id.edt_original_sample_rate);
            edtUsedSamplingRate = view.FindViewById<EditText>(Resource.Id.edt_used_sample_rate);
            edtOriginalMainFrequency = view.FindViewById<EditText>(Resource.Id.edt_original_main_freq);
            edtStartTime = view.FindViewById<EditText>(Resource.Id.edtStartTime);
            edtEndTime = view.FindViewById<EditText>(Resource.Id.edtEndTime);

            edtVa1Scale = view.FindViewById<EditText>(Resource.Id.edt_va1_scale);
            edtVa2Scale = view.FindViewById<EditText>(Resource.Id.edt_va2_scale);
            edtVa3Scale = view.FindViewById<EditText>(Resource.Id.edt_va3_scale);
            edtVa3Scale = view.FindViewById<EditText>(Resource.Id.edt_va3_scale);
            edtVb1Scale = view.FindViewById<EditText>(Resource.Id.edt_vb1_scale);
            edtIa1Scale = view.FindViewById<EditText>(Resource.Id.edt_ia1_scale);
            edtIa2Scale = view.FindViewById<EditText>(Resource.Id.edt_ia2_scale);
            edtIa3Scale = view.FindViewById<EditText>(Resource.Id.edt_ia3_scale);
            edtIb1Scale = view.FindViewById<EditText>(Resource.Id.edt_ib1_scale);
            edtIb2Scale = view.FindViewById<EditText>(Resource.Id.edt_ib2_scale);
            edtIb3Scale = view.FindViewById<EditText>(Resource.Id.edt_ib3_scale);

            // Min fields for the ten names. Each is paired with a spXxxMinUnit spinner bound
            // below, with the same name order.
            edtVa1Min = view.FindViewById<EditText>(Resource.Id.edt_va1_min);
            edtVa2Min = view.FindViewById<EditText>(Resource.Id.edt_va2_min);
            edtVa3Min = view.FindViewById<EditText>(Resource.Id.edt_va3_min);
            edtVb1Min = view.FindViewById<EditText>(Resource.Id.edt_vb1_min);
            edtIa1Min = view.FindViewById<EditText>(Resource.Id.edt_ia1_min);
            edtIa2Min = view.FindViewById<EditText>(Resource.Id.edt_ia2_min);
            edtIa3Min = view.FindViewById<EditText>(Resource.Id.edt_ia3_min);
            edtIb1Min = view.FindViewById<EditText>(Resource.Id.edt_ib1_min);
            edtIb2Min = view.FindViewById<EditText>(Resource.Id.edt_ib2_min);
            edtIb3Min = view.FindViewById<EditText>(Resource.Id.edt_ib3_min);

            // Max fields for the ten names. Each is paired with a spXxxMaxUnit spinner in the same
            // order.
            edtVa1Max = view.FindViewById<EditText>(Resource.Id.edt_va1_max);
            edtVa2Max = view.FindViewById<EditText>(Resource.Id.edt_va2_max);
            edtVa3Max = view.FindViewById<EditText>(Resource.Id.edt_va3_max);
            edtVb1Max = view.FindViewById<EditText>(Resource.Id.edt_vb1_max);
            edtIa1Max = view.FindViewById<EditText>(Resource.Id.edt_ia1_max);
            edtIa2Max = view.FindViewById<EditText>(Resource.Id.edt_ia2_max);
            edtIa3Max = view.FindViewById<EditText>(Resource.Id.edt_ia3_max);
            edtIb1Max = view.FindViewById<EditText>(Resource.Id.edt_ib1_max);
            edtIb2Max = view.FindViewById<EditText>(Resource.Id.edt_ib2_max);
            edtIb3Max = view.FindViewById<EditText>(Resource.Id.edt_ib3_max);

            // Primary factor fields use ids ending in _primary, without the word factor, so a
            // search by field name will not match the id text.
            edtVa1PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_va1_primary);
            edtVa2PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_va2_primary);
            edtVa3PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_va3_primary);
            edtVb1PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_vb1_primary);
            edtIa1PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ia1_primary);
            edtIa2PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ia2_primary);
            edtIa3PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ia3_primary);
            edtIb1PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ib1_primary);
            edtIb2PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ib2_primary);
            edtIb3PrimaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ib3_primary);

            // Secondary factor fields follow the same naming as the primary ones, with ids ending
            // in _secondary.
            edtVa1SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_va1_secondary);
            edtVa2SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_va2_secondary);
            edtVa3SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_va3_secondary);
            edtVb1SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_vb1_secondary);
            edtIa1SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ia1_secondary);
            edtIa2SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ia2_secondary);
            edtIa3SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ia3_secondary);
            edtIb1SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ib1_secondary);
            edtIb2SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ib2_secondary);
            edtIb3SecondaryFactor = view.FindViewById<EditText>(Resource.Id.edt_ib3_secondary);

            // A single state type spinner for the whole state. No selection listener is attached
            // to it, or to any other spinner, in this method.
            spStateType = view.FindViewById<Spinner>(Resource.Id.sp_state_type);

            // Amplitude unit spinners for the four V names. Units exist only for amplitude and
            // frequency in each value block, matching the text fields bound above.
            spVa1AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_amp_unit);
            spVa2AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_amp_unit);
            spVa3AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_amp_unit);
            spVb1AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_amp_unit);

            // Frequency unit spinners for the four V names.
            spVa1FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_freq_unit);
            spVa2FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_freq_unit);
            spVa3FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_freq_unit);
            spVb1FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_freq_unit);

            spIa1AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_amp_unit);
            spIa2AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_amp_unit);
            spIa3AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_amp_unit);
            spIb1AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_amp_unit);
            spIb2AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_amp_unit);
            spIb3AmpUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_amp_unit);

            spIa1FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_freq_unit);
            spIa2FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_freq_unit);
            spIa3FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_freq_unit);
            spIb1FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_freq_unit);
            spIb2FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_freq_unit);
            spIb3FreqUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_freq_unit);

            spVa1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_amp_step_unit);
            spVa2AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_amp_step_unit);
            spVa3AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_amp_step_unit);
            spVb1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_amp_step_unit);

            spVa1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_freq_step_unit);
            spVa2FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_freq_step_unit);
            spVa3FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_freq_step_unit);
            spVb1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_freq_step_unit);

            spIa1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_amp_step_unit);
            spIa2AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_amp_step_unit);
            spIa3AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_amp_step_unit);
            spIb1AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_amp_step_unit);
            spIb2AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_amp_step_unit);
            spIb3AmpStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_amp_step_unit);

            spIa1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_freq_step_unit);
            spIa2FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_freq_step_unit);
            spIa3FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_freq_step_unit);
            spIb1FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_freq_step_unit);
            spIb2FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_freq_step_unit);
            spIb3FreqStepUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_freq_step_unit);

            // Unit spinner for edtStepTime, kept as a separate single control rather than in the
            // per-name blocks.
            spStepTimeUnit = view.FindViewById<Spinner>(Resource.Id.sp_step_time_unit);

            spVa1AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_amp_offset_unit);
            spVa2AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_amp_offset_unit);
            spVa3AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_amp_offset_unit);
            spVb1AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_amp_offset_unit);

            spVa1FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_freq_offset_unit);
            spVa2FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_freq_offset_unit);
            spVa3FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_freq_offset_unit);
            spVb1FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_freq_offset_unit);

            spIa1AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_amp_offset_unit);
            spIa2AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_amp_offset_unit);
            spIa3AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_amp_offset_unit);
            spIb1AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_amp_offset_unit);
            spIb2AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_amp_offset_unit);
            spIb3AmpOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_amp_offset_unit);

            spIa1FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_freq_offset_unit);
            spIa2FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_freq_offset_unit);
            spIa3FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_freq_offset_unit);
            spIb1FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_freq_offset_unit);
            spIb2FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_freq_offset_unit);
            spIb3FreqOffsetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_freq_offset_unit);

            // Final unit spinners in the same amp and freq pattern as the Offset ones.
            spVa1AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_amp_final_unit);
            spVa2AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_amp_final_unit);
            spVa3AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_amp_final_unit);
            spVb1AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_amp_final_unit);

            spVa1FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_freq_final_unit);
            spVa2FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_freq_final_unit);
            spVa3FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_freq_final_unit);
            spVb1FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_freq_final_unit);

            spIa1AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_amp_final_unit);
            spIa2AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_amp_final_unit);
            spIa3AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_amp_final_unit);
            spIb1AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_amp_final_unit);
            spIb2AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_amp_final_unit);
            spIb3AmpFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_amp_final_unit);

            spIa1FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_freq_final_unit);
            spIa2FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_freq_final_unit);
            spIa3FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_freq_final_unit);
            spIb1FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_freq_final_unit);
            spIb2FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_freq_final_unit);
            spIb3FreqFinalUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_freq_final_unit);

            // Reset unit spinners in the same amp and freq pattern.
            spVa1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_amp_reset_unit);
            spVa2AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_amp_reset_unit);
            spVa3AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_amp_reset_unit);
            spVb1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_amp_reset_unit);

            spVa1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_freq_reset_unit);
            spVa2FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_freq_reset_unit);
            spVa3FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_freq_reset_unit);
            spVb1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_freq_reset_unit);

            spIa1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_amp_reset_unit);
            spIa2AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_amp_reset_unit);
            spIa3AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_amp_reset_unit);
            spIb1AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_amp_reset_unit);
            spIb2AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_amp_reset_unit);
            spIb3AmpResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_amp_reset_unit);

            spIa1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_freq_reset_unit);
            spIa2FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_freq_reset_unit);
            spIa3FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_freq_reset_unit);
            spIb1FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_freq_reset_unit);
            spIb2FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_freq_reset_unit);
            spIb3FreqResetUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_freq_reset_unit);

            // Unit spinners for the single whole-state fields. Each pairs with the text field of
            // the same stem bound earlier, for example spTimeOutUnit with edtTimeOut and
            // spStartTimeUnit with edtStartTime.
            spResetTimeUnit = view.FindViewById<Spinner>(Resource.Id.sp_reset_time_unit);
            spTimeOutUnit = view.FindViewById<Spinner>(Resource.Id.sp_time_out_unit);
            spTotalTimeUnit = view.FindViewById<Spinner>(Resource.Id.sp_total_time_unit);
            spOriginalSamplingRateUnit = view.FindViewById<Spinner>(Resource.Id.sp_original_sample_rate_unit);
            spUsedSamplingRateUnit = view.FindViewById<Spinner>(Resource.Id.sp_used_sample_rate_unit);
            spOriginalMainFrequencyUnit = view.FindViewById<Spinner>(Resource.Id.sp_original_main_freq_unit);
            spStartTimeUnit = view.FindViewById<Spinner>(Resource.Id.sp_start_time_unit);
            spEndTimeUnit = view.FindViewById<Spinner>(Resource.Id.sp_end_time_unit);

            // One channel spinner per name, all ten names in the V-then-I order used by the Scale,
            // Min and Max fields.
            spVa1Channel = view.FindViewById<Spinner>(Resource.Id.sp_va1_channel);
            spVa2Channel = view.FindViewById<Spinner>(Resource.Id.sp_va2_channel);
            spVa3Channel = view.FindViewById<Spinner>(Resource.Id.sp_va3_channel);
            spVb1Channel = view.FindViewById<Spinner>(Resource.Id.sp_vb1_channel);
            spIa1Channel = view.FindViewById<Spinner>(Resource.Id.sp_ia1_channel);
            spIa2Channel = view.FindViewById<Spinner>(Resource.Id.sp_ia2_channel);
            spIa3Channel = view.FindViewById<Spinner>(Resource.Id.sp_ia3_channel);
            spIb1Channel = view.FindViewById<Spinner>(Resource.Id.sp_ib1_channel);
            spIb2Channel = view.FindViewById<Spinner>(Resource.Id.sp_ib2_channel);
            spIb3Channel = view.FindViewById<Spinner>(Resource.Id.sp_ib3_channel);

            // Min unit spinners, same ten-name order as edtVa1Min to edtIb3Min.
            spVa1MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_min_unit);
            spVa2MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_min_unit);
            spVa3MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_min_unit);
            spVb1MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_min_unit);
            spIa1MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_min_unit);
            spIa2MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_min_unit);
            spIa3MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_min_unit);
            spIb1MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_min_unit);
            spIb2MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_min_unit);
            spIb3MinUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_min_unit);

            // Max unit spinners, same ten-name order as the Max text fields.
            spVa1MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_max_unit);
            spVa2MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_max_unit);
            spVa3MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_max_unit);
            spVb1MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_max_unit);
            spIa1MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_max_unit);
            spIa2MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_max_unit);
            spIa3MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_max_unit);
            spIb1MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_max_unit);
            spIb2MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_max_unit);
            spIb3MaxUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_max_unit);

            // Primary factor unit spinners; their ids end in _primary_unit, again without the word
            // factor.
            spVa1PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_primary_unit);
            spVa2PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_primary_unit);
            spVa3PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_primary_unit);
            spVb1PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_primary_unit);
            spIa1PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_primary_unit);
            spIa2PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_primary_unit);
            spIa3PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_primary_unit);
            spIb1PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_primary_unit);
            spIb2PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_primary_unit);
            spIb3PrimaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_primary_unit);

            // Secondary factor unit spinners with ids ending in _secondary_unit.
            spVa1SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_va1_secondary_unit);
            spVa2SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_va2_secondary_unit);
            spVa3SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_va3_secondary_unit);
            spVb1SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_vb1_secondary_unit);
            spIa1SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia1_secondary_unit);
            spIa2SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia2_secondary_unit);
            spIa3SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ia3_secondary_unit);
            spIb1SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib1_secondary_unit);
            spIb2SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib2_secondary_unit);
            spIb3SecondaryFactorUnit = view.FindViewById<Spinner>(Resource.Id.sp_ib3_secondary_unit);

            // One PS spinner per name, for all ten names.
            spVa1PS = view.FindViewById<Spinner>(Resource.Id.sp_va1_ps);
            spVa2PS = view.FindViewById<Spinner>(Resource.Id.sp_va2_ps);
            spVa3PS = view.FindViewById<Spinner>(Resource.Id.sp_va3_ps);
            spVb1PS = view.FindViewById<Spinner>(Resource.Id.sp_vb1_ps);
            spIa1PS = view.FindViewById<Spinner>(Resource.Id.sp_ia1_ps);
            spIa2PS = view.FindViewById<Spinner>(Resource.Id.sp_ia2_ps);
            spIa3PS = view.FindViewById<Spinner>(Resource.Id.sp_ia3_ps);
            spIb1PS = view.FindViewById<Spinner>(Resource.Id.sp_ib1_ps);
            spIb2PS = view.FindViewById<Spinner>(Resource.Id.sp_ib2_ps);
            spIb3PS = view.FindViewById<Spinner>(Resource.Id.sp_ib3_ps);

            // There are eight trigger spinners, spBin1Trigger to spBin8Trigger, while the layout
            // rows bound later include ten lnBinInput layouts. Code that loops over bin indices
            // has to respect the smaller count for triggers.
            spBin1Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin1_trigger);
            spBin2Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin2_trigger);
            spBin3Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin3_trigger);
            spBin4Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin4_trigger);
            spBin5Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin5_trigger);
            spBin6Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin6_trigger);
            spBin7Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin7_trigger);
            spBin8Trigger = view.FindViewById<Spinner>(Resource.Id.sp_bin8_trigger);
            // Two single unit spinners used with the trigger settings; no matching text field is
            // bound for either in this method.
            spDelayBinaryTriggerUnit = view.FindViewById<Spinner>(Resource.Id.sp_delay_binary_trigger_unit);
            spTriggerLogicMinTimeUnit = view.FindViewById<Spinner>(Resource.Id.sp_trigger_logic_min_time_unit);

            // Three action buttons; each gets a Click handler after all lookups.
            btnImportComtrade = view.FindViewById<Button>(Resource.Id.btn_import_comtrade);
            btnImportComtradeFromList = view.FindViewById<Button>(Resource.Id.btn_import_comtrade_from_list);
            btnFillFromDevice = view.FindViewById<Button>(Resource.Id.btn_fill_from_device);
            // Four radio buttons; each gets its own CheckedChange handler below.
            rbAnd = view.FindViewById<RadioButton>(Resource.Id.rb_and);
            rbOr = view.FindViewById<RadioButton>(Resource.Id.rb_or);
            rbStepValue = view.FindViewById<RadioButton>(Resource.Id.rb_step_value);
            rbRateValuePerSecond = view.FindViewById<RadioButton>(Resource.Id.rb_rate_value_per_second);

            // Container rows for the ten names, in the V-then-I order. The Step, Final, Reset,
            // Offset and transient blocks that follow each repeat the same ten-name order.
            lnVa1 = view.FindViewById<LinearLayout>(Resource.Id.ln_va1);
            lnVa2 = view.FindViewById<LinearLayout>(Resource.Id.ln_va2);
            lnVa3 = view.FindViewById<LinearLayout>(Resource.Id.ln_va3);
            lnVb1 = view.FindViewById<LinearLayout>(Resource.Id.ln_vb1);
            lnIa1 = view.FindViewById<LinearLayout>(Resource.Id.ln_ia1);
            lnIa2 = view.FindViewById<LinearLayout>(Resource.Id.ln_ia2);
            lnIa3 = view.FindViewById<LinearLayout>(Resource.Id.ln_ia3);
            lnIb1 = view.FindViewById<LinearLayout>(Resource.Id.ln_ib1);
            lnIb2 = view.FindViewById<LinearLayout>(Resource.Id.ln_ib2);
            lnIb3 = view.FindViewById<LinearLayout>(Resource.Id.ln_ib3);

            // Row containers for the Step values, one per name.
            lnVa1Step = view.FindViewById<LinearLayout>(Resource.Id.ln_va1_step);
            lnVa2Step = view.FindViewById<LinearLayout>(Resource.Id.ln_va2_step);
            lnVa3Step = view.FindViewById<LinearLayout>(Resource.Id.ln_va3_step);
            lnVb1Step = view.FindViewById<LinearLayout>(Resource.Id.ln_vb1_step);
            lnIa1Step = view.FindViewById<LinearLayout>(Resource.Id.ln_ia1_step);
            lnIa2Step = view.FindViewById<LinearLayout>(Resource.Id.ln_ia2_step);
            lnIa3Step = view.FindViewById<LinearLayout>(Resource.Id.ln_ia3_step);
            lnIb1Step = view.FindViewById<LinearLayout>(Resource.Id.ln_ib1_step);
            lnIb2Step = view.FindViewById<LinearLayout>(Resource.Id.ln_ib2_step);
            lnIb3Step = view.FindViewById<LinearLayout>(Resource.Id.ln_ib3_step);

            // Row containers for the Final values. The field for the ln_va3_final row is
            // lnVaBadFinal, so code that looks for this row by the Va3 pattern has to use that
            // field name.
            lnVa1Final = view.FindViewById<LinearLayout>(Resource.Id.ln_va1_final);
            lnVa2Final = view.FindViewById<LinearLayout>(Resource.Id.ln_va2_final);
            lnVaBadFinal = view.FindViewById<LinearLayout>(Resource.Id.ln_va3_final);
            lnVb1Final = view.FindViewById<LinearLayout>(Resource.Id.ln_vb1_final);
            lnIa1Final = view.FindViewById<LinearLayout>(Resource.Id.ln_ia1_final);
            lnIa2Final = view.FindViewById<LinearLayout>(Resource.Id.ln_ia2_final);
            lnIa3Final = view.FindViewById<LinearLayout>(Resource.Id.ln_ia3_final);
            lnIb1Final = view.FindViewById<LinearLayout>(Resource.Id.ln_ib1_final);
            lnIb2Final = view.FindViewById<LinearLayout>(Resource.Id.ln_ib2_final);
            lnIb3Final = view.FindViewById<LinearLayout>(Resource.Id.ln_ib3_final);

            // Row containers for the Reset values, one per name.
            lnVa1Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_va1_reset);
            lnVa2Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_va2_reset);
            lnVa3Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_va3_reset);
            lnVb1Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_vb1_reset);
            lnIa1Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_ia1_reset);
            lnIa2Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_ia2_reset);
            lnIa3Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_ia3_reset);
            lnIb1Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_ib1_reset);
            lnIb2Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_ib2_reset);
            lnIb3Reset = view.FindViewById<LinearLayout>(Resource.Id.ln_ib3_reset);

            // Row containers for the Offset values. As with Final, the ln_va3_offset row is held
            // in lnVaBadOffset.
            lnVa1Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_va1_offset);
            lnVa2Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_va2_offset);
            lnVaBadOffset = view.FindViewById<LinearLayout>(Resource.Id.ln_va3_offset);
            lnVb1Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_vb1_offset);
            lnIa1Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_ia1_offset);
            lnIa2Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_ia2_offset);
            lnIa3Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_ia3_offset);
            lnIb1Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_ib1_offset);
            lnIb2Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_ib2_offset);
            lnIb3Offset = view.FindViewById<LinearLayout>(Resource.Id.ln_ib3_offset);

            // Transient table containers, one per name.
            lnVa1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_va1_transient_table);
            lnVa2TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_va2_transient_table);
            lnVa3TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_va3_transient_table);
            lnVb1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_vb1_transient_table);
            lnIa1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ia1_transient_table);
            lnIa2TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ia2_transient_table);
            lnIa3TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ia3_transient_table);
            lnIb1TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ib1_transient_table);
            lnIb2TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ib2_transient_table);
            lnIb3TransientTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ib3_transient_table);

            // Transient in-table containers, one per name, with ids that add _in_ to the stems of
            // the block above.
            lnVa1TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_va1_transient_in_table);
            lnVa2TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_va2_transient_in_table);
            lnVa3TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_va3_transient_in_table);
            lnVb1TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_vb1_transient_in_table);
            lnIa1TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ia1_transient_in_table);
            lnIa2TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ia2_transient_in_table);
            lnIa3TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ia3_transient_in_table);
            lnIb1TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ib1_transient_in_table);
            lnIb2TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ib2_transient_in_table);
            lnIb3TransientInTable = view.FindViewById<LinearLayout>(Resource.Id.ln_ib3_transient_in_table);

            // Eight trigger rows, matching the eight trigger spinners bound earlier.
            lnBin1Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin1_trigger);
            lnBin2Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin2_trigger);
            lnBin3Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin3_trigger);
            lnBin4Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin4_trigger);
            lnBin5Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin5_trigger);
            lnBin6Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin6_trigger);
            lnBin7Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin7_trigger);
            lnBin8Trigger = view.FindViewById<LinearLayout>(Resource.Id.ln_bin8_trigger);

            // Ten bin input rows. No trigger spinner matches lnBinInput9 or lnBinInput10.
            lnBinInput1 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input1);
            lnBinInput2 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input2);
            lnBinInput3 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input3);
            lnBinInput4 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input4);
            lnBinInput5 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input5);
            lnBinInput6 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input6);
            lnBinInput7 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input7);
            lnBinInput8 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input8);
            lnBinInput9 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input9);
            lnBinInput10 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_input10);

            // Four bin output rows. Each is also given a Click handler at the end of setup, which
            // makes the row clickable as a whole.
            lnBinOut1 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_out1);
            lnBinOut2 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_out2);
            lnBinOut3 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_out3);
            lnBinOut4 = view.FindViewById<LinearLayout>(Resource.Id.ln_bin_out4);

            // On/off images for the four bin outputs, in the same order as the rows and the
            // tvBinOut text views.
            imgBinOut1 = view.FindViewById<ImageView>(Resource.Id.img_bin_out1_on_off);
            imgBinOut2 = view.FindViewById<ImageView>(Resource.Id.img_bin_out2_on_off);
            imgBinOut3 = view.FindViewById<ImageView>(Resource.Id.img_bin_out3_on_off);
            imgBinOut4 = view.FindViewById<ImageView>(Resource.Id.img_bin_out4_on_off);
            // The trim time reset image gets its own Click handler below.
            imgResetTrimTime = view.FindViewById<ImageView>(Resource.Id.img_reset_trim_time);

            // Section text views and the step/ramp error text view.
            tvStart = view.FindViewById<TextView>(Resource.Id.tv_start);
            tvStep = view.FindViewById<TextView>(Resource.Id.tv_step);
            tvReset = view.FindViewById<TextView>(Resource.Id.tv_reset);
            tvStepRampError = view.FindViewById<TextView>(Resource.Id.tv_step_ramp_error);

            // Labels for the four bin outputs, plus the file name text view and the transient
            // error text view.
            tvBinOut1 = view.FindViewById<TextView>(Resource.Id.tv_bout1);
            tvBinOut2 = view.FindViewById<TextView>(Resource.Id.tv_bout2);
            tvBinOut3 = view.FindViewById<TextView>(Resource.Id.tv_bout3);
            tvBinOut4 = view.FindViewById<TextView>(Resource.Id.tv_bout4);
            tvFileName = view.FindViewById<TextView>(Resource.Id.tv_filename);
            tvErrorTransient = view.FindViewById<TextView>(Resource.Id.tv_transient_error);

            // Twelve checkboxes; each one gets a CheckedChange handler below. Some ids keep
            // spellings that differ from their fields, such as ch_contiuese_freq for
            // chContiunuseFreq, so both must be kept as written.
            chStartFromThisState = view.FindViewById<CheckBox>(Resource.Id.ch_start_from_this_step);
            chContiunuseFreq = view.FindViewById<CheckBox>(Resource.Id.ch_contiuese_freq);
            chBinaryTrigger = view.FindViewById<CheckBox>(Resource.Id.ch_binary_trigger);
            chSpaceKeyPress = view.FindViewById<CheckBox>(Resource.Id.ch_space_key_press);
            chTimeOut = view.FindViewById<CheckBox>(Resource.Id.ch_time_out);
            chEnableReset = view.FindViewById<CheckBox>(Resource.Id.ch_enable_reset);
            chFreqLink = view.FindViewById<CheckBox>(Resource.Id.ch_freq_link);
            chShowOnlyLastChange = view.FindViewById<CheckBox>(Resource.Id.ch_show_only_last_change);
            chShowTimeFromThisState = view.FindViewById<CheckBox>(Resource.Id.ch_show_time_from_this_step);
            chCalculateRms = view.FindViewById<CheckBox>(Resource.Id.ch_calculate_rms);
            chSelectAllChannel = view.FindViewById<CheckBox>(Resource.Id.ch_select_all_channel);
            chLimitValueToSetting = view.FindViewById<CheckBox>(Resource.Id.ch_limit_value_to_setting);

            // Thirteen card containers. Their ids also keep their own spellings, for example
            // crd_cointiunuse_ramp_setting for crdContinuiousRampSetting and
            // crd_step_ramp_setting_setting for crdStepRampSetting.
            crdStart = view.FindViewById<CardView>(Resource.Id.crd_start);
            crdStep = view.FindViewById<CardView>(Resource.Id.crd_step);
            crdFinal = view.FindViewById<CardView>(Resource.Id.crd_final);
            crdReset = view.FindViewById<CardView>(Resource.Id.crd_reset);
            crdOffset = view.FindViewById<CardView>(Resource.Id.crd_offset);
            crdTriggerLoggic = view.FindViewById<CardView>(Resource.Id.crd_trigger_logic);
            crdStepRampSetting = view.FindViewById<CardView>(Resource.Id.crd_step_ramp_setting_setting);
            crdRampDescription = view.FindViewById<CardView>(Resource.Id.crd_ramp_description);
            crdContinuiousRampSetting = view.FindViewById<CardView>(Resource.Id.crd_cointiunuse_ramp_setting);
            crdTransientSetting = view.FindViewById<CardView>(Resource.Id.crd_transient_setting);
            crdTransientTable = view.FindViewById<CardView>(Resource.Id.crd_transient_table);
            crdSamplingRate = view.FindViewById<CardView>(Resource.Id.crd_sampling_rate);
            crdTrimTime = view.FindViewById<CardView>(Resource.Id.crd_trim_time);

            // Handlers are attached only after every lookup, because += on a field that is still
            // null throws NullReferenceException. For the same reason, a layout without rb_and or
            // any other id used from here on fails at this point rather than at the lookup. If
            // rbAnd and rbOr share a RadioGroup, checking one raises CheckedChange on both, once
            // with IsChecked true and once false.
            rbAnd.CheckedChange += RbAnd_CheckedChange;
            rbOr.CheckedChange += RbOr_CheckedChange;
            chBinaryTrigger.CheckedChange += ChBinaryTrigger_CheckedChange;
            chTimeOut.CheckedChange += ChTimeOut_CheckedChange;
            chSpaceKeyPress.CheckedChange += ChSpaceKeyPress_CheckedChange;
            chEnableReset.CheckedChange += ChEnableReset_CheckedChange;
            // The same applies to rbStepValue and rbRateValuePerSecond: each has its own handler,
            // so each handler may see both the checked and the unchecked transition.
            rbStepValue.CheckedChange += RbStepValue_CheckedChange;
            rbRateValuePerSecond.CheckedChange += RbRateValuePerSecond_CheckedChange;
            chFreqLink.CheckedChange += ChFreqLink_CheckedChange;
            chShowOnlyLastChange.CheckedChange += ChShowOnlyLastChange_CheckedChange;
            chShowTimeFromThisState.CheckedChange += ChShowTimeFromThisState_CheckedChange;
            chContiunuseFreq.CheckedChange += ChContiunuseFreq_CheckedChange;
            chStartFromThisState.CheckedChange += ChStartFromThisState_CheckedChange;

            // Click handlers for the three buttons. Text fields and spinners get no listeners in
            // this method.
            btnImportComtradeFromList.Click += BtnImportComtradeFromList_Click;
            btnImportComtrade.Click += BtnImportComtrade_Click;
            btnFillFromDevice.Click += BtnFillFromDevice_Click;
            // The last three checkboxes are wired here with the buttons rather than with the other
            // nine, but they use the same CheckedChange event.
            chCalculateRms.CheckedChange += ChCalculateRms_CheckedChange;
            chSelectAllChannel.CheckedChange += ChSelectAllChannel_CheckedChange;
            chLimitValueToSetting.CheckedChange += ChLimitValueToSetting_CheckedChange;


            // Setting a Click handler on an ImageView makes it clickable, so the image acts as a
            // button.
            imgResetTrimTime.Click += ImgResetTrimTime_Click;

            // A LinearLayout becomes clickable once a Click handler is set on it, so a tap
            // anywhere in a bin output row raises the matching BinOutN_Click.
            lnBinOut1.Click += BinOut1_Click;
            lnBinOut2.Click += BinOut2_Click;
            lnBinOut3.Click += BinOut3_Click;
            lnBinOut4.Click += BinOut4_Click;

            // These calls run after all handlers are attached. If any of them sets Checked on one
            // of the checkboxes or radio buttons above to a different value, Android raises
            // CheckedChange and the matching handler runs during setup. Moving the subscriptions
            // below these calls would change which handlers run at startup.
            ConstructorInit();
            VoltageHardware();
            CurrentHardware();
            BinInputHardware();
            BinOutputHardware();
            BinInputTrigger();
            UpdateView();
            // LoadData is the last call of the sequence, so it runs after ConstructorInit, the
            // four hardware calls, BinInputTrigger and UpdateView have all finished.
            LoadData();

            // The fragment is registered last, so OnGlobalLayout can use every field and the state
            // left by LoadData. The listener stays on the tree observer until it is removed, so
            // OnGlobalLayout runs on every global layout pass, not only the first one.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }
    }
}
