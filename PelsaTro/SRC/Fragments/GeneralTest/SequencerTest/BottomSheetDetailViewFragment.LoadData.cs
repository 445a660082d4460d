/*
 * Fills the bottom-sheet detail panel from one frame of the owner's test, the frame at
 * CurrentFrameIndex in OwnerController.TestNear.FrameList. LoadData first calls LoadBinaryOutput
 * and sets the frequency-link box. It then uses the shared checkIndexSpinner counter to decide
 * whether to only move the state-type spinner and stop, or to go on and copy values. On the full
 * pass it fills the header and main channel values, then the offset, step, final and reset groups
 * that apply to the frame's type, then output lamps, trigger settings and display flags. Transient
 * frames also get their COMTRADE sampling, timing and per-channel scaling values, and finish with
 * DoAfterLoadComtrade unless spinnerTouched is set.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LorroVan;
using LorroVan.Master;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using Java.Lang;
using System;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : Android.Support.Design.Widget.BottomSheetDialogFragment, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Returns nothing and only writes to views. Every value is read again from
        /// FrameList[CurrentFrameIndex], so CurrentFrameIndex must point at an existing frame
        /// before the call. The sub-objects used for that frame's type must also be non-null:
        /// FragMain, TriggerSetting and BinOutConfig always, and FragOffset, FragDelta, FragFinal,
        /// FragReset or OriginalComtrade depending on type. Fields of groups that do not apply to
        /// the current type are never cleared, so they keep whatever an earlier call wrote into
        /// them.
        /// </summary>
        public void LoadData()
        {
            // LoadBinaryOutput sits before the spinner gate below, so it runs on every call,
            // including calls that return early after only moving the state-type spinner.
            LoadBinaryOutput();

            // Like the call above, this checkbox is set before the gate, so it is refreshed even
            // on calls that stop before any value field is filled.
            chFreqLink.Checked = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency;

            // Every branch of this chain works the same way. When checkIndexSpinner is not 1, it
            // is incremented, the state-type spinner is moved to the position for this frame type,
            // and the method returns before any value field is filled. Only a call made while
            // checkIndexSpinner equals 1 goes past this chain, and that call resets the counter to
            // 0. The spinner positions used are Normal 0, StepRamp 1, ContinuousRamp 2, Harmonic
            // 3, Transient 4 and Quick 5, so they must stay in step with the order of the spinner's
            // entries.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Normal)
            {
                // Trace for a Normal frame with the counter at 0: this test fails, the counter
                // becomes 1, position 0 is selected and the method returns with nothing else
                // filled. A later call with the counter still at 1 enters this branch, sets it
                // back to 0 and falls through. Two calls are therefore needed from a counter of 0,
                // unless other code writes checkIndexSpinner in between. On the full pass a Normal
                // frame fills only the main group and the trigger and flag widgets, with no
                // offset, step, final or reset values.
                if (checkIndexSpinner == 1)
                {
                    // Resetting to 0 here means the next call for any of the six listed types
                    // starts the two-call cycle again and returns early once more.
                    checkIndexSpinner = 0;
                }
                else
                {
                    // The counter is raised before SetSelection, so any code that runs during the
                    // selection change already sees the new count rather than the old one.
                    checkIndexSpinner = checkIndexSpinner + 1;
                    spStateType.SetSelection(0);
                    return;
                }
            }

            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.StepRamp)
            {

                // A StepRamp frame follows the same two-call pattern. On its full pass it fills
                // the main, offset, step, final and reset groups, the widest set of groups in this
                // method, shared only with ContinuousRamp.
                if (checkIndexSpinner == 1)
                {
                    checkIndexSpinner = 0;
                }
                else
                {
                    // Same increment-then-select order as the Normal branch, so the counter is
                    // already updated when the spinner moves.
                    checkIndexSpinner = checkIndexSpinner + 1;
                    spStateType.SetSelection(1);
                    return;
                }

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.ContinuousRamp)
            {

                // ContinuousRamp passes the gate the same way and, once through, fills exactly the
                // same groups as StepRamp: main, offset, step, final and reset.
                if (checkIndexSpinner == 1)
                {
                    checkIndexSpinner = 0;
                }
                else
                {
                    // From a counter of 0 this branch is taken, and the method returns without
                    // touching any value field.
                    checkIndexSpinner = checkIndexSpinner + 1;
                    spStateType.SetSelection(2);
                    return;
                }

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Harmonic)
            {

                // A Harmonic frame, once through the gate, fills the main, step and reset groups
                // but neither the offset nor the final group.
                if (checkIndexSpinner == 1)
                {
                    checkIndexSpinner = 0;
                }
                else
                {
                    // The early return here also skips the trigger, output lamp and flag widgets,
                    // which are only set on the full pass.
                    checkIndexSpinner = checkIndexSpinner + 1;
                    spStateType.SetSelection(3);
                    return;
                }

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Transient)
            {

                // A Transient frame, once through the gate, fills only the main group among the
                // channel groups, and is the only type that reaches the COMTRADE block near the
                // end of the method.
                if (checkIndexSpinner == 1)
                {
                    checkIndexSpinner = 0;
                }
                else
                {
                    // As in the other branches, the spinner is moved and the call ends here when
                    // the counter was not 1.
                    checkIndexSpinner = checkIndexSpinner + 1;
                    spStateType.SetSelection(4);
                    return;
                }

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Quick)
            {

                // A Quick frame fills the same groups as Harmonic on its full pass: main, step and
                // reset, with offset and final left untouched.
                if (checkIndexSpinner == 1)
                {
                    checkIndexSpinner = 0;
                }
                else
                {
                    // After this early return the counter holds its incremented value until the
                    // next call reads it.
                    checkIndexSpinner = checkIndexSpinner + 1;
                    spStateType.SetSelection(5);
                    return;
                }

            }
            // Any other type not listed above never take an early return, so they
            // reach this point on the first call.
            edtStateName.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].Header;
            // The header text is set just before this line. For each channel, amplitude and
            // frequency go through load with base units V (A for currents) and Hz. The phase is
            // written as plain double.ToString() text with no unit spinner, so it follows the
            // current culture's number format, for example a decimal comma under some locales.
            load(edtVa1Amp, spVa1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1AmplitudeDoub, "V");
            edtVa1Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1PhaseDoub.ToString();
            // Frequency for each channel gets its own unit spinner, so the load helper can place
            // both the number and the chosen unit for Hz-based values.
            load(edtVa1Freq, spVa1FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va1FrequencyDoub, "Hz");

            load(edtVa2Amp, spVa2AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2AmplitudeDoub, "V");
            edtVa2Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2PhaseDoub.ToString();
            load(edtVa2Freq, spVa2FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va2FrequencyDoub, "Hz");

            load(edtVa3Amp, spVa3AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3AmplitudeDoub, "V");
            edtVa3Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3PhaseDoub.ToString();
            load(edtVa3Freq, spVa3FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Va3FrequencyDoub, "Hz");

            // Vb1 is the fourth and last voltage channel filled here; the voltage side has Va1 to
            // Va3 and Vb1 only, while the current side below has six channels.
            load(edtVb1Amp, spVb1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1AmplitudeDoub, "V");
            edtVb1Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1PhaseDoub.ToString();
            load(edtVb1Freq, spVb1FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Vb1FrequencyDoub, "Hz");

            // Current channels switch the amplitude base unit to A and run Ia1 to Ia3, then Ib1 to
            // Ib3, each with amplitude, phase and frequency like the voltage channels.
            load(edtIa1Amp, spIa1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1AmplitudeDoub, "A");
            edtIa1Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1PhaseDoub.ToString();
            load(edtIa1Freq, spIa1FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia1FrequencyDoub, "Hz");

            load(edtIa2Amp, spIa2AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2AmplitudeDoub, "A");
            edtIa2Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2PhaseDoub.ToString();
            load(edtIa2Freq, spIa2FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia2FrequencyDoub, "Hz");

            load(edtIa3Amp, spIa3AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3AmplitudeDoub, "A");
            edtIa3Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3PhaseDoub.ToString();
            load(edtIa3Freq, spIa3FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ia3FrequencyDoub, "Hz");

            // The Ib group repeats the Ia pattern field for field, reading the Ib members of
            // FragMain.
            load(edtIb1Amp, spIb1AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1AmplitudeDoub, "A");
            edtIb1Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1PhaseDoub.ToString();
            load(edtIb1Freq, spIb1FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib1FrequencyDoub, "Hz");

            load(edtIb2Amp, spIb2AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2AmplitudeDoub, "A");
            edtIb2Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2PhaseDoub.ToString();
            load(edtIb2Freq, spIb2FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib2FrequencyDoub, "Hz");

            load(edtIb3Amp, spIb3AmpUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3AmplitudeDoub, "A");
            edtIb3Phase.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3PhaseDoub.ToString();
            load(edtIb3Freq, spIb3FreqUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Ib3FrequencyDoub, "Hz");

            // Offset values exist in the panel only for StepRamp and ContinuousRamp. For
            // other types these fields keep whatever text they held before.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.StepRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.ContinuousRamp)
            {

                // Offset values are read from FragOffset, which has the same channel layout as
                // FragMain, and each is written to the matching Offset edit box and unit spinner.
                load(edtVa1AmpOffset, spVa1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1AmplitudeDoub, "V");
                edtVa1PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1PhaseDoub.ToString();
                load(edtVa1FreqOffset, spVa1FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1FrequencyDoub, "Hz");

                // Va2 and Va3 offsets follow the Va1 pattern, and phase again goes in as
                // unformatted text.
                load(edtVa2AmpOffset, spVa2AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2AmplitudeDoub, "V");
                edtVa2PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2PhaseDoub.ToString();
                load(edtVa2FreqOffset, spVa2FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2FrequencyDoub, "Hz");

                load(edtVa3AmpOffset, spVa3AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3AmplitudeDoub, "V");
                edtVa3PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3PhaseDoub.ToString();
                load(edtVa3FreqOffset, spVa3FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3FrequencyDoub, "Hz");

                load(edtVb1AmpOffset, spVb1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1AmplitudeDoub, "V");
                edtVb1PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1PhaseDoub.ToString();
                load(edtVb1FreqOffset, spVb1FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1FrequencyDoub, "Hz");

                // Offset currents keep A as the amplitude base unit, the same as in the main
                // group.
                load(edtIa1AmpOffset, spIa1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1AmplitudeDoub, "A");
                edtIa1PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1PhaseDoub.ToString();
                load(edtIa1FreqOffset, spIa1FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1FrequencyDoub, "Hz");

                load(edtIa2AmpOffset, spIa2AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2AmplitudeDoub, "A");
                edtIa2PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2PhaseDoub.ToString();
                load(edtIa2FreqOffset, spIa2FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2FrequencyDoub, "Hz");

                load(edtIa3AmpOffset, spIa3AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3AmplitudeDoub, "A");
                edtIa3PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3PhaseDoub.ToString();
                load(edtIa3FreqOffset, spIa3FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3FrequencyDoub, "Hz");

                load(edtIb1AmpOffset, spIb1AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1AmplitudeDoub, "A");
                edtIb1PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1PhaseDoub.ToString();
                load(edtIb1FreqOffset, spIb1FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1FrequencyDoub, "Hz");

                load(edtIb2AmpOffset, spIb2AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2AmplitudeDoub, "A");
                edtIb2PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2PhaseDoub.ToString();
                load(edtIb2FreqOffset, spIb2FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2FrequencyDoub, "Hz");

                load(edtIb3AmpOffset, spIb3AmpOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3AmplitudeDoub, "A");
                edtIb3PhaseOffset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3PhaseDoub.ToString();
                load(edtIb3FreqOffset, spIb3FreqOffsetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3FrequencyDoub, "Hz");

            }


            // Step values and the step time apply to StepRamp, ContinuousRamp, Quick and
            // Harmonic. Normal and Transient frames leave these fields untouched.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.StepRamp || OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.ContinuousRamp ||
                OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Quick ||
                OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Harmonic)
            {
                // Step sizes come from FragDelta, using the same channel order and units as the
                // main and offset groups.
                load(edtVa1AmpStep, spVa1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1AmplitudeDoub, "V");
                edtVa1PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1PhaseDoub.ToString();
                load(edtVa1FreqStep, spVa1FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1FrequencyDoub, "Hz");

                load(edtVa2AmpStep, spVa2AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2AmplitudeDoub, "V");
                edtVa2PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2PhaseDoub.ToString();
                load(edtVa2FreqStep, spVa2FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2FrequencyDoub, "Hz");

                load(edtVa3AmpStep, spVa3AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3AmplitudeDoub, "V");
                edtVa3PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3PhaseDoub.ToString();
                load(edtVa3FreqStep, spVa3FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3FrequencyDoub, "Hz");

                load(edtVb1AmpStep, spVb1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1AmplitudeDoub, "V");
                edtVb1PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1PhaseDoub.ToString();
                load(edtVb1FreqStep, spVb1FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1FrequencyDoub, "Hz");

                // The current step sizes mirror the voltage ones, using A for amplitude and Hz for
                // frequency.
                load(edtIa1AmpStep, spIa1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1AmplitudeDoub, "A");
                edtIa1PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1PhaseDoub.ToString();
                load(edtIa1FreqStep, spIa1FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1FrequencyDoub, "Hz");

                load(edtIa2AmpStep, spIa2AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2AmplitudeDoub, "A");
                edtIa2PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2PhaseDoub.ToString();
                load(edtIa2FreqStep, spIa2FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2FrequencyDoub, "Hz");

                load(edtIa3AmpStep, spIa3AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3AmplitudeDoub, "A");
                edtIa3PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3PhaseDoub.ToString();
                load(edtIa3FreqStep, spIa3FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3FrequencyDoub, "Hz");

                load(edtIb1AmpStep, spIb1AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1AmplitudeDoub, "A");
                edtIb1PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1PhaseDoub.ToString();
                load(edtIb1FreqStep, spIb1FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1FrequencyDoub, "Hz");

                load(edtIb2AmpStep, spIb2AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2AmplitudeDoub, "A");
                edtIb2PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2PhaseDoub.ToString();
                load(edtIb2FreqStep, spIb2FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2FrequencyDoub, "Hz");

                load(edtIb3AmpStep, spIb3AmpStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3AmplitudeDoub, "A");
                edtIb3PhaseStep.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3PhaseDoub.ToString();
                load(edtIb3FreqStep, spIb3FreqStepUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3FrequencyDoub, "Hz");

                // The step time is FragDelta.RampTime.Value in seconds. RampTime must hold a value
                // for these four types, since .Value is read here with no check.
                load(edtStepTime, spStepTimeUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.RampTime.Value, "s");

            }



            // Final values from FragFinal are shown only for StepRamp and ContinuousRamp.
            // Harmonic, Quick, Normal and Transient frames leave every Final field as it was
            // before the call.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.StepRamp ||
                OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.ContinuousRamp)
            {
                // Final values follow the same pattern as the earlier groups: amplitude and
                // frequency through load, phase as plain text.
                load(edtVa1AmpFinal, spVa1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1AmplitudeDoub, "V");
                edtVa1PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1PhaseDoub.ToString();
                load(edtVa1FreqFinal, spVa1FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1FrequencyDoub, "Hz");

                load(edtVa2AmpFinal, spVa2AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2AmplitudeDoub, "V");
                edtVa2PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2PhaseDoub.ToString();
                load(edtVa2FreqFinal, spVa2FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2FrequencyDoub, "Hz");

                load(edtVa3AmpFinal, spVa3AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3AmplitudeDoub, "V");
                edtVa3PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3PhaseDoub.ToString();
                load(edtVa3FreqFinal, spVa3FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3FrequencyDoub, "Hz");

                load(edtVb1AmpFinal, spVb1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1AmplitudeDoub, "V");
                edtVb1PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1PhaseDoub.ToString();
                load(edtVb1FreqFinal, spVb1FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1FrequencyDoub, "Hz");

                // The current finals follow the voltage finals, with amplitude in A.
                load(edtIa1AmpFinal, spIa1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1AmplitudeDoub, "A");
                edtIa1PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1PhaseDoub.ToString();
                load(edtIa1FreqFinal, spIa1FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1FrequencyDoub, "Hz");

                load(edtIa2AmpFinal, spIa2AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2AmplitudeDoub, "A");
                edtIa2PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2PhaseDoub.ToString();
                load(edtIa2FreqFinal, spIa2FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2FrequencyDoub, "Hz");

                load(edtIa3AmpFinal, spIa3AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3AmplitudeDoub, "A");
                edtIa3PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3PhaseDoub.ToString();
                load(edtIa3FreqFinal, spIa3FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3FrequencyDoub, "Hz");

                load(edtIb1AmpFinal, spIb1AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1AmplitudeDoub, "A");
                edtIb1PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1PhaseDoub.ToString();
                load(edtIb1FreqFinal, spIb1FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1FrequencyDoub, "Hz");

                load(edtIb2AmpFinal, spIb2AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2AmplitudeDoub, "A");
                edtIb2PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2PhaseDoub.ToString();
                load(edtIb2FreqFinal, spIb2FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2FrequencyDoub, "Hz");

                load(edtIb3AmpFinal, spIb3AmpFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3AmplitudeDoub, "A");
                edtIb3PhaseFinal.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3PhaseDoub.ToString();
                load(edtIb3FreqFinal, spIb3FreqFinalUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3FrequencyDoub, "Hz");


            }

            // Reset values from FragReset go to the same four types as the step group: StepRamp,
            // ContinuousRamp, Quick and Harmonic. Normal and Transient frames leave the reset
            // fields, the reset time and the enable-reset box untouched.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.StepRamp ||
                OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.ContinuousRamp ||
                OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Quick ||
                OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Harmonic)
            {

                // Each reset channel is read from FragReset in the same channel order as the other
                // groups.
                load(edtVa1AmpReset, spVa1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1AmplitudeDoub, "V");
                edtVa1PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1PhaseDoub.ToString();
                load(edtVa1FreqReset, spVa1FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1FrequencyDoub, "Hz");

                load(edtVa2AmpReset, spVa2AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2AmplitudeDoub, "V");
                edtVa2PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2PhaseDoub.ToString();
                load(edtVa2FreqReset, spVa2FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2FrequencyDoub, "Hz");

                load(edtVa3AmpReset, spVa3AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3AmplitudeDoub, "V");
                edtVa3PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3PhaseDoub.ToString();
                load(edtVa3FreqReset, spVa3FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3FrequencyDoub, "Hz");

                load(edtVb1AmpReset, spVb1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1AmplitudeDoub, "V");
                edtVb1PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1PhaseDoub.ToString();
                load(edtVb1FreqReset, spVb1FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1FrequencyDoub, "Hz");

                // Reset currents use A for amplitude and Hz for frequency, matching the other
                // groups.
                load(edtIa1AmpReset, spIa1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1AmplitudeDoub, "A");
                edtIa1PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1PhaseDoub.ToString();
                load(edtIa1FreqReset, spIa1FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1FrequencyDoub, "Hz");

                load(edtIa2AmpReset, spIa2AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2AmplitudeDoub, "A");
                edtIa2PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2PhaseDoub.ToString();
                load(edtIa2FreqReset, spIa2FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2FrequencyDoub, "Hz");

                load(edtIa3AmpReset, spIa3AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3AmplitudeDoub, "A");
                edtIa3PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3PhaseDoub.ToString();
                load(edtIa3FreqReset, spIa3FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3FrequencyDoub, "Hz");

                load(edtIb1AmpReset, spIb1AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1AmplitudeDoub, "A");
                edtIb1PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1PhaseDoub.ToString();
                load(edtIb1FreqReset, spIb1FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1FrequencyDoub, "Hz");

                load(edtIb2AmpReset, spIb2AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2AmplitudeDoub, "A");
                edtIb2PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2PhaseDoub.ToString();
                load(edtIb2FreqReset, spIb2FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2FrequencyDoub, "Hz");

                load(edtIb3AmpReset, spIb3AmpResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3AmplitudeDoub, "A");
                edtIb3PhaseReset.Text = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3PhaseDoub.ToString();
                load(edtIb3FreqReset, spIb3FreqResetUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3FrequencyDoub, "Hz");

                // The reset time is FragReset.RampTime.Value in seconds and, like the step time,
                // must hold a value since .Value is read directly.
                load(edtResetTime, spResetTimeUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.RampTime.Value, "s");
                // The enable-reset box is set only inside this block, so for frame types outside
                // it the box keeps its earlier checked state.
                chEnableReset.Checked = OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.EnableResetTime;

            }

            // Each output lamp takes led_gray1 when its contact status is ShortCircuit and
            // led_gray0 for any other status. Contacts 0 to 3 map to imgBinOut1 to imgBinOut4, so
            // BinaryOutputContacts must hold at least four entries.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status == QuareLia.BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut1.SetBackgroundResource(Resource.Drawable.led_gray1);
            }
            else
            {
                imgBinOut1.SetBackgroundResource(Resource.Drawable.led_gray0);
            }
            // Same rule for the second contact: only ShortCircuit selects the led_gray1 drawable.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status == QuareLia.BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut2.SetBackgroundResource(Resource.Drawable.led_gray1);
            }
            else
            {
                imgBinOut2.SetBackgroundResource(Resource.Drawable.led_gray0);
            }
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status == QuareLia.BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut3.SetBackgroundResource(Resource.Drawable.led_gray1);
            }
            else
            {
                imgBinOut3.SetBackgroundResource(Resource.Drawable.led_gray0);
            }
            // Index 3 is the last contact shown; any contacts past it are not drawn here.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status == QuareLia.BinaryOutputContactStatus.ShortCircuit)
            {
                imgBinOut4.SetBackgroundResource(Resource.Drawable.led_gray1);
            }
            else
            {
                imgBinOut4.SetBackgroundResource(Resource.Drawable.led_gray0);
            }

            // Each termination type sets all three checkboxes, so no box keeps a state left over
            // from another frame. The trigger-logic card is visible for the four types that
            // include BinaryInput and gone for the other three. A value matched by no branch
            // leaves the boxes and the card as they were.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut)
            {
                chTimeOut.Checked = true;
                chSpaceKeyPress.Checked = false;
                chBinaryTrigger.Checked = false;
                // Gone rather than Invisible, so the hidden card takes no layout space in the
                // sheet.
                crdTriggerLoggic.Visibility = ViewStates.Gone;
            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress)
            {
                // SpaceKeyPress alone ticks only the middle box, and the card stays hidden because
                // no binary input takes part.
                chTimeOut.Checked = false;
                chSpaceKeyPress.Checked = true;
                chBinaryTrigger.Checked = false;
                crdTriggerLoggic.Visibility = ViewStates.Gone;
            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == QuareLia.DataManager.Trigger.StateTerminationTypes.BinaryInput)
            {
                // BinaryInput alone ticks only the binary box and shows the card, so the And/Or
                // choice and the per-input conditions can be seen.
                chTimeOut.Checked = false;
                chSpaceKeyPress.Checked = false;
                chBinaryTrigger.Checked = true;
                crdTriggerLoggic.Visibility = ViewStates.Visible;

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress)
            {
                // Combined types tick one box for each part of the name. Here TimeOut and
                // SpaceKeyPress give two ticked boxes, and the card stays hidden.
                chTimeOut.Checked = true;
                chSpaceKeyPress.Checked = true;
                chBinaryTrigger.Checked = false;
                crdTriggerLoggic.Visibility = ViewStates.Gone;

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput)
            {
                // TimeOut with BinaryInput ticks two boxes and shows the card, because a binary
                // input is involved.
                chTimeOut.Checked = true;
                chSpaceKeyPress.Checked = false;
                chBinaryTrigger.Checked = true;
                crdTriggerLoggic.Visibility = ViewStates.Visible;

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput)
            {
                // SpaceKeyPress with BinaryInput also shows the card for the same reason.
                chTimeOut.Checked = false;
                chSpaceKeyPress.Checked = true;
                chBinaryTrigger.Checked = true;
                crdTriggerLoggic.Visibility = ViewStates.Visible;

            }
            else if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType == QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput)
            {
                // All three boxes are ticked, and the card is shown because BinaryInput is part of
                // the combination.
                chTimeOut.Checked = true;
                chSpaceKeyPress.Checked = true;
                chBinaryTrigger.Checked = true;
                crdTriggerLoggic.Visibility = ViewStates.Visible;

            }

            // These two logic checks are separate ifs, but Logic holds one value, so at most one
            // matches. The matching radio button is checked; this code does not uncheck the other
            // one itself, and a Logic value other than And or Or changes neither button.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic == QuareLia.DataManager.Trigger.TriggerLogics.And)
            {
                rbAnd.Checked = true;
            }
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic == QuareLia.DataManager.Trigger.TriggerLogics.Or)
            {
                rbOr.Checked = true;
            }

            // Each of the eight input conditions is cast to int and used directly as a spinner
            // position. The entries of spBin1Trigger to spBin8Trigger must be listed in the same
            // order as those numeric values; for example, a condition whose value is 2 selects the
            // third entry. Conditions must have at least eight elements.
            spBin1Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[0]);
            spBin2Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[1]);
            spBin3Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[2]);
            spBin4Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[3]);
            spBin5Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[4]);
            spBin6Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[5]);
            spBin7Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[6]);
            spBin8Trigger.SetSelection((int)OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Conditions[7]);


            // This flag is read from OwnerController.CurrentFrame, while the three checkboxes
            // after it read the frame at CurrentFrameIndex in FrameList.
            chStartFromThisState.Checked = OwnerController.CurrentFrame.StartTimeRefrencesFromThisIndex;
            chContiunuseFreq.Checked = OwnerController.TestNear.FrameList[CurrentFrameIndex].ContinuesFrequency;
            // These display flags are set on every full pass, whatever the frame type.
            chShowOnlyLastChange.Checked = OwnerController.TestNear.FrameList[CurrentFrameIndex].ShowOnlyLastChange;
            chShowTimeFromThisState.Checked = OwnerController.TestNear.FrameList[CurrentFrameIndex].ShowTimeFromState;

            // Both the timeout field and the total-time field are filled from the same
            // TriggerSetting.TimeOut value, in seconds. Both lines run for every frame type, and
            // TimeOut must hold a value.
            load(edtTimeOut, spTimeOutUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.Value, "s");
            load(edtTotalTime, spTotalTimeUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.Value, "s");
            // COMTRADE channel settings are loaded only for Transient frames, and they are read
            // from OriginalComtrade.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == QuareLia.FrameType.Transient)
            {
                // Sampling rates and the main frequency use Hz, while start and end times use s.
                // Each is read via .Value, so these OriginalComtrade members must hold values when
                // the frame is Transient.
                load(edtOriginalSamplingRate, spOriginalSamplingRateUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.SampleRate.Value, "Hz");
                load(edtUsedSamplingRate, spUsedSamplingRateUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UsedSampleRate.Value, "Hz");

                load(edtOriginalMainFrequency, spOriginalMainFrequencyUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.MainFrequency.Value, "Hz");
                // Start and end times go through load with base unit s, so their unit spinners are
                // set the same way as the step and reset times.
                load(edtStartTime, spStartTimeUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.StartTime.Value, "s");
                load(edtEndTime, spEndTimeUnit, OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.EndTime.Value, "s");

                // Channel rows of DTBLAnalogSignal are read by position: column 2 is the scale, 3
                // and 4 the minimum and maximum, 5 and 6 the primary and secondary factors, and 7
                // the primary/secondary choice. Each numeric cell must hold a Content object,
                // because the as cast gives null for anything else and reading Value then throws.
                // The scale is shown as plain text with no unit spinner.
                edtVa1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][2] as Content).Value.ToString();
                load(edtVa1Min, spVa1MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][3] as Content).Value, "V");
                load(edtVa1Max, spVa1MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][4] as Content).Value, "V");

                load(edtVa1PrimaryFactor, spVa1PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][5] as Content).Value, "V");
                load(edtVa1SecondaryFactor, spVa1SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][6] as Content).Value, "V");

                // This is an exact, case-sensitive match on "Primary". Any other text in column 7
                // selects position 1 of the spinner.
                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[0][7].ToString() == "Primary")
                {
                    // Position 0 of each PS spinner stands for the primary entry, and position 1
                    // for the other one.
                    spVa1PS.SetSelection(0);
                }
                else
                {
                    spVa1PS.SetSelection(1);
                }

                // Row 1 holds Va2, with the same column layout as row 0.
                edtVa2Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][2] as Content).Value.ToString();
                load(edtVa2Min, spVa2MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][3] as Content).Value, "V");
                load(edtVa2Max, spVa2MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][4] as Content).Value, "V");

                load(edtVa2PrimaryFactor, spVa2PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][5] as Content).Value, "V");
                load(edtVa2SecondaryFactor, spVa2SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[1][7].ToString() == "Primary")
                {
                    spVa2PS.SetSelection(0);
                }
                else
                {
                    spVa2PS.SetSelection(1);
                }

                // Row 2 holds Va3.
                edtVa3Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][2] as Content).Value.ToString();
                load(edtVa3Min, spVa3MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][3] as Content).Value, "V");
                load(edtVa3Max, spVa3MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][4] as Content).Value, "V");

                load(edtVa3PrimaryFactor, spVa3PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][5] as Content).Value, "V");
                load(edtVa3SecondaryFactor, spVa3SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[2][7].ToString() == "Primary")
                {
                    spVa3PS.SetSelection(0);
                }
                else
                {
                    spVa3PS.SetSelection(1);
                }

                // Row 3 holds Vb1, the last voltage row read.
                edtVb1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][2] as Content).Value.ToString();
                load(edtVb1Min, spVb1MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][3] as Content).Value, "V");
                load(edtVb1Max, spVb1MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][4] as Content).Value, "V");

                load(edtVb1PrimaryFactor, spVb1PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][5] as Content).Value, "V");
                load(edtVb1SecondaryFactor, spVb1SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[3][7].ToString() == "Primary")
                {
                    spVb1PS.SetSelection(0);
                }
                else
                {
                    spVb1PS.SetSelection(1);
                }
                // Current channels start at row 6, and rows 4 and 5 are not read by this method.
                // Ia1 is row 6, Ia2 row 7, Ia3 row 8, Ib1 row 9, Ib2 row 10 and Ib3 row 11, so the
                // table needs at least twelve rows.
                edtIa1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][2] as Content).Value.ToString();
                load(edtIa1Min, spIa1MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][3] as Content).Value, "V");
                load(edtIa1Max, spIa1MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][4] as Content).Value, "V");

                load(edtIa1PrimaryFactor, spIa1PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][5] as Content).Value, "V");
                load(edtIa1SecondaryFactor, spIa1SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[6][7].ToString() == "Primary")
                {
                    spIa1PS.SetSelection(0);
                }
                else
                {
                    spIa1PS.SetSelection(1);
                }

                // Row 7 holds Ia2, with the same scale, limit, factor and choice columns.
                edtIa2Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][2] as Content).Value.ToString();
                load(edtIa2Min, spIa2MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][3] as Content).Value, "V");
                load(edtIa2Max, spIa2MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][4] as Content).Value, "V");

                load(edtIa2PrimaryFactor, spIa2PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][5] as Content).Value, "V");
                load(edtIa2SecondaryFactor, spIa2SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[7][7].ToString() == "Primary")
                {
                    spIa2PS.SetSelection(0);
                }
                else
                {
                    spIa2PS.SetSelection(1);
                }

                // Row 8 holds Ia3.
                edtIa3Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][2] as Content).Value.ToString();
                load(edtIa3Min, spIa3MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][3] as Content).Value, "V");
                load(edtIa3Max, spIa3MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][4] as Content).Value, "V");

                load(edtIa3PrimaryFactor, spIa3PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][5] as Content).Value, "V");
                load(edtIa3SecondaryFactor, spIa3SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[8][7].ToString() == "Primary")
                {
                    spIa3PS.SetSelection(0);
                }
                else
                {
                    spIa3PS.SetSelection(1);
                }

                // Row 9 holds Ib1.
                edtIb1Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][2] as Content).Value.ToString();
                load(edtIb1Min, spIb1MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][3] as Content).Value, "V");
                load(edtIb1Max, spIb1MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][4] as Content).Value, "V");

                load(edtIb1PrimaryFactor, spIb1PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][5] as Content).Value, "V");
                load(edtIb1SecondaryFactor, spIb1SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[9][7].ToString() == "Primary")
                {
                    spIb1PS.SetSelection(0);
                }
                else
                {
                    spIb1PS.SetSelection(1);
                }

                // Row 10 holds Ib2.
                edtIb2Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][2] as Content).Value.ToString();
                load(edtIb2Min, spIb2MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][3] as Content).Value, "V");
                load(edtIb2Max, spIb2MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][4] as Content).Value, "V");

                load(edtIb2PrimaryFactor, spIb2PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][5] as Content).Value, "V");
                load(edtIb2SecondaryFactor, spIb2SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[10][7].ToString() == "Primary")
                {
                    spIb2PS.SetSelection(0);
                }
                else
                {
                    spIb2PS.SetSelection(1);
                }

                // Row 11 holds Ib3, the highest row index read, which sets the twelve-row minimum.
                edtIb3Scale.Text = (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][2] as Content).Value.ToString();
                load(edtIb3Min, spIb3MinUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][3] as Content).Value, "V");
                load(edtIb3Max, spIb3MaxUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][4] as Content).Value, "V");

                load(edtIb3PrimaryFactor, spIb3PrimaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][5] as Content).Value, "V");
                load(edtIb3SecondaryFactor, spIb3SecondaryFactorUnit, (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][6] as Content).Value, "V");

                if (OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.DTBLAnalogSignal.Rows[11][7].ToString() == "Primary")
                {
                    spIb3PS.SetSelection(0);
                }
                else
                {
                    spIb3PS.SetSelection(1);
                }



                // DoAfterLoadComtrade runs only for Transient frames and only while spinnerTouched
                // is false. It is the last step of the method, so every COMTRADE field above is
                // already set when it runs.
                if (!spinnerTouched)
                {
                    DoAfterLoadComtrade();
                }


            }

        }



    }
}
