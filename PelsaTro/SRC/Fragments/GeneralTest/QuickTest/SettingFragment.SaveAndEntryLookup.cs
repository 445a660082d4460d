/*
 * Copies the quick-test settings from the form into the Frame models and tracks edits made in the
 * text fields. SaveData reads the step and reset values for the four voltage channels and six
 * current channels. It turns amplitude, frequency and time text into numbers through
 * changeToNumber, using the text of each field's unit spinner, and turns phase text into numbers
 * through ToPhase. It then writes the trigger choices from the check boxes, radio buttons and
 * spinners. Entries_Focused stores a field's text on the view when the field gains focus, keeps
 * the field in the shared entry field, and passes it to Update_Entries when it loses focus.
 * GetEntries gives numbered access to 64 of the text fields.
 */
using Android;

using Android.App;

using Android.Content;

using Android.Graphics;


using Android.OS;

using Android.Runtime;

using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;



using QuareLia;

using QuareLia.DataManager;


using Java.Lang;

using Plugin.FilePicker;

using Plugin.FilePicker.Abstractions;

using Plugin.Permissions;





using System;










using static Android.Widget.AdapterView;



using static QuareLia.DataManager.Trigger;






namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest

{
    public partial class SettingFragment : Android.Support.V4.App.Fragment, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener

    {

        /// <summary>
        /// Focus handler for the entry fields. The view that raised the event is kept in the entry
        /// field, which is shared with the rest of the class. Code that reads entry afterwards
        /// therefore sees the last field that gained or lost focus.
        /// </summary>
        private void Entries_Focused(object sender, View.FocusChangeEventArgs e)

        {



            // The as cast gives null for any sender that is not an EditText, so this handler must
            // only be attached to EditText views.
            entry = sender as EditText;

            // Losing focus is when an edited value is passed on. Update_Entries receives the same
            // field whose Tag was set when it gained focus.
            if (e.HasFocus)

            {

                // Storing the text in Tag keeps, on the view itself, the value the field held when
                // editing began. It stays there until the field gains focus again. Example: a
                // field showing 10 keeps 10 in Tag even after the user types 25.
                entry.Tag = entry.Text;

            }

            else

                Update_Entries(entry);

        }



        // save DATA



        public void SaveData()

        {

            // FOR DELTA

            Frame.FragDelta.Va1AmplitudeDoub = changeToNumber(edtVa1AmpStep.Text, spVa1AmpStepUnit.SelectedItem.ToString());

            // Phase has no unit spinner and is parsed as a plain number in the current culture.
            // Empty or non-numeric text leaves that phase at its old value, and the other fields
            // are still saved.
            Frame.FragDelta.Va1PhaseDoub = ToPhase(edtVa1PhaseStep.Text, Frame.FragDelta.Va1PhaseDoub);

            // Frequency works like amplitude and depends on the unit chosen in the matching
            // spinner. SelectedItem.ToString() passes the spinner's displayed unit text to
            // changeToNumber unchanged.
            Frame.FragDelta.Va1FrequencyDoub = changeToNumber(edtVa1FreqStep.Text, spVa1FreqStepUnit.SelectedItem.ToString());

            // The amplitude, phase and frequency triple repeats for each channel in the order Va1,
            // Va2, Va3, Vb1, then Ia1 to Ia3 and Ib1 to Ib3.
            Frame.FragDelta.Va2AmplitudeDoub = changeToNumber(edtVa2AmpStep.Text, spVa2AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Va2PhaseDoub = ToPhase(edtVa2PhaseStep.Text, Frame.FragDelta.Va2PhaseDoub);

            Frame.FragDelta.Va2FrequencyDoub = changeToNumber(edtVa2FreqStep.Text, spVa2FreqStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Va3AmplitudeDoub = changeToNumber(edtVa3AmpStep.Text, spVa3AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Va3PhaseDoub = ToPhase(edtVa3PhaseStep.Text, Frame.FragDelta.Va3PhaseDoub);

            Frame.FragDelta.Va3FrequencyDoub = changeToNumber(edtVa3FreqStep.Text, spVa3FreqStepUnit.SelectedItem.ToString());

            // The voltage side has a single b channel, Vb1, while the current side below has Ib1
            // to Ib3.
            Frame.FragDelta.Vb1AmplitudeDoub = changeToNumber(edtVb1AmpStep.Text, spVb1AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Vb1PhaseDoub = ToPhase(edtVb1PhaseStep.Text, Frame.FragDelta.Vb1PhaseDoub);

            Frame.FragDelta.Vb1FrequencyDoub = changeToNumber(edtVb1FreqStep.Text, spVb1FreqStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ia1AmplitudeDoub = changeToNumber(edtIa1AmpStep.Text, spIa1AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ia1PhaseDoub = ToPhase(edtIa1PhaseStep.Text, Frame.FragDelta.Ia1PhaseDoub);

            Frame.FragDelta.Ia1FrequencyDoub = changeToNumber(edtIa1FreqStep.Text, spIa1FreqStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ia2AmplitudeDoub = changeToNumber(edtIa2AmpStep.Text, spIa2AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ia2PhaseDoub = ToPhase(edtIa2PhaseStep.Text, Frame.FragDelta.Ia2PhaseDoub);

            Frame.FragDelta.Ia2FrequencyDoub = changeToNumber(edtIa2FreqStep.Text, spIa2FreqStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ia3AmplitudeDoub = changeToNumber(edtIa3AmpStep.Text, spIa3AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ia3PhaseDoub = ToPhase(edtIa3PhaseStep.Text, Frame.FragDelta.Ia3PhaseDoub);

            Frame.FragDelta.Ia3FrequencyDoub = changeToNumber(edtIa3FreqStep.Text, spIa3FreqStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ib1AmplitudeDoub = changeToNumber(edtIb1AmpStep.Text, spIb1AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ib1PhaseDoub = ToPhase(edtIb1PhaseStep.Text, Frame.FragDelta.Ib1PhaseDoub);

            Frame.FragDelta.Ib1FrequencyDoub = changeToNumber(edtIb1FreqStep.Text, spIb1FreqStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ib2AmplitudeDoub = changeToNumber(edtIb2AmpStep.Text, spIb2AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ib2PhaseDoub = ToPhase(edtIb2PhaseStep.Text, Frame.FragDelta.Ib2PhaseDoub);

            Frame.FragDelta.Ib2FrequencyDoub = changeToNumber(edtIb2FreqStep.Text, spIb2FreqStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ib3AmplitudeDoub = changeToNumber(edtIb3AmpStep.Text, spIb3AmpStepUnit.SelectedItem.ToString());

            Frame.FragDelta.Ib3PhaseDoub = ToPhase(edtIb3PhaseStep.Text, Frame.FragDelta.Ib3PhaseDoub);

            // Step values end here. SaveData itself checks no range, so zero or negative steps are
            // stored exactly as changeToNumber or ToPhase return them.
            Frame.FragDelta.Ib3FrequencyDoub = changeToNumber(edtIb3FreqStep.Text, spIb3FreqStepUnit.SelectedItem.ToString());



            // FOR RESET

            Frame.FragReset.Va1AmplitudeDoub = changeToNumber(edtVa1AmpReset.Text, spVa1AmpResetUnit.SelectedItem.ToString());

            // Reset phases follow the same rule as step phases: a unitless parse, and the old
            // value is kept on empty text.
            Frame.FragReset.Va1PhaseDoub = ToPhase(edtVa1PhaseReset.Text, Frame.FragReset.Va1PhaseDoub);

            // Each reset field has its own unit spinner, separate from the step spinner for the
            // same channel. The same typed text can therefore be saved as different values in
            // FragDelta and FragReset.
            Frame.FragReset.Va1FrequencyDoub = changeToNumber(edtVa1FreqReset.Text, spVa1FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Va2AmplitudeDoub = changeToNumber(edtVa2AmpReset.Text, spVa2AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Va2PhaseDoub = ToPhase(edtVa2PhaseReset.Text, Frame.FragReset.Va2PhaseDoub);

            Frame.FragReset.Va2FrequencyDoub = changeToNumber(edtVa2FreqReset.Text, spVa2FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Va3AmplitudeDoub = changeToNumber(edtVa3AmpReset.Text, spVa3AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Va3PhaseDoub = ToPhase(edtVa3PhaseReset.Text, Frame.FragReset.Va3PhaseDoub);

            Frame.FragReset.Va3FrequencyDoub = changeToNumber(edtVa3FreqReset.Text, spVa3FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Vb1AmplitudeDoub = changeToNumber(edtVb1AmpReset.Text, spVb1AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Vb1PhaseDoub = ToPhase(edtVb1PhaseReset.Text, Frame.FragReset.Vb1PhaseDoub);

            Frame.FragReset.Vb1FrequencyDoub = changeToNumber(edtVb1FreqReset.Text, spVb1FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ia1AmplitudeDoub = changeToNumber(edtIa1AmpReset.Text, spIa1AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ia1PhaseDoub = ToPhase(edtIa1PhaseReset.Text, Frame.FragReset.Ia1PhaseDoub);

            Frame.FragReset.Ia1FrequencyDoub = changeToNumber(edtIa1FreqReset.Text, spIa1FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ia2AmplitudeDoub = changeToNumber(edtIa2AmpReset.Text, spIa2AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ia2PhaseDoub = ToPhase(edtIa2PhaseReset.Text, Frame.FragReset.Ia2PhaseDoub);

            Frame.FragReset.Ia2FrequencyDoub = changeToNumber(edtIa2FreqReset.Text, spIa2FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ia3AmplitudeDoub = changeToNumber(edtIa3AmpReset.Text, spIa3AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ia3PhaseDoub = ToPhase(edtIa3PhaseReset.Text, Frame.FragReset.Ia3PhaseDoub);

            Frame.FragReset.Ia3FrequencyDoub = changeToNumber(edtIa3FreqReset.Text, spIa3FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ib1AmplitudeDoub = changeToNumber(edtIb1AmpReset.Text, spIb1AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ib1PhaseDoub = ToPhase(edtIb1PhaseReset.Text, Frame.FragReset.Ib1PhaseDoub);

            Frame.FragReset.Ib1FrequencyDoub = changeToNumber(edtIb1FreqReset.Text, spIb1FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ib2AmplitudeDoub = changeToNumber(edtIb2AmpReset.Text, spIb2AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ib2PhaseDoub = ToPhase(edtIb2PhaseReset.Text, Frame.FragReset.Ib2PhaseDoub);

            Frame.FragReset.Ib2FrequencyDoub = changeToNumber(edtIb2FreqReset.Text, spIb2FreqResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ib3AmplitudeDoub = changeToNumber(edtIb3AmpReset.Text, spIb3AmpResetUnit.SelectedItem.ToString());

            Frame.FragReset.Ib3PhaseDoub = ToPhase(edtIb3PhaseReset.Text, Frame.FragReset.Ib3PhaseDoub);

            Frame.FragReset.Ib3FrequencyDoub = changeToNumber(edtIb3FreqReset.Text, spIb3FreqResetUnit.SelectedItem.ToString());



            // FOR TRIGGER GROUP

            if (chTimeOut.Checked && chBinaryTrigger.Checked)

                Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;

            // Together the three ifs cover three of the four check box combinations. With both
            // boxes cleared none of them runs, and StateTerminationType keeps whatever it held
            // before.
            if (chTimeOut.Checked && !chBinaryTrigger.Checked)

                Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;

            if (!chTimeOut.Checked && chBinaryTrigger.Checked)

                Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;



            // If neither radio button is checked, Logic is left unchanged.
            if (rbAnd.Checked)

                Frame.TriggerSetting.Logic = TriggerLogics.And;

            else if (rbOr.Checked)

                Frame.TriggerSetting.Logic = TriggerLogics.Or;



            // SelectedItemId is a long that is cast straight to TriggerConditions. The ids in each
            // binary spinner's adapter must therefore match the enum's numbering, and reordering
            // the spinner entries changes what is saved. Spinner n goes to Conditions[n - 1], so
            // Conditions must hold at least eight slots.
            Frame.TriggerSetting.Conditions[0] = (TriggerConditions)spBin1Trigger.SelectedItemId;

            Frame.TriggerSetting.Conditions[1] = (TriggerConditions)spBin2Trigger.SelectedItemId;

            Frame.TriggerSetting.Conditions[2] = (TriggerConditions)spBin3Trigger.SelectedItemId;

            Frame.TriggerSetting.Conditions[3] = (TriggerConditions)spBin4Trigger.SelectedItemId;

            Frame.TriggerSetting.Conditions[4] = (TriggerConditions)spBin5Trigger.SelectedItemId;

            Frame.TriggerSetting.Conditions[5] = (TriggerConditions)spBin6Trigger.SelectedItemId;

            Frame.TriggerSetting.Conditions[6] = (TriggerConditions)spBin7Trigger.SelectedItemId;

            Frame.TriggerSetting.Conditions[7] = (TriggerConditions)spBin8Trigger.SelectedItemId;



            // The time values are written into the Value of objects that already exist rather than
            // replacing those objects, so their other settings stay as they were.
            Frame.TriggerSetting.TimeOut.Value = changeToNumber(edtTimeOut.Text, spTimeOutUnit.SelectedItem.ToString());



            // Ramp times are saved per model. The delta ramp goes to FragDelta here and the reset
            // ramp goes to FragReset next, each with its own unit spinner.
            Frame.FragDelta.RampTime.Value = changeToNumber(edtDeltaTime.Text, spDeltaTimeUnit.SelectedItem.ToString());



            Frame.FragReset.RampTime.Value = changeToNumber(edtResetTime.Text, spResetTimeUnit.SelectedItem.ToString());



            //Advance



            Frame.TriggerSetting.DelayAfterTrigger.Value = changeToNumber(edtDelayBinaryTrigger.Text, spDelayBinaryTriggerUnit.SelectedItem.ToString());

            // TriggerLogicMinimumTime is saved here but, unlike the other time fields, has no
            // index in GetEntries.
            Frame.TriggerSetting.TriggerLogicMinimumTime.Value = changeToNumber(edtTriggerLogicMinTime.Text, spTriggerLogicMinTimeUnit.SelectedItem.ToString());





        }





        /// <summary>
        /// Parses a phase in the current culture using the double.TryParse defaults, which allow a
        /// sign, a decimal point, an exponent and surrounding spaces. It returns current when
        /// parsing fails, so empty, null or non-numeric text keeps the stored phase. Examples:
        /// "-45" gives -45, " 90 " gives 90, and "" or "abc" give current.
        /// </summary>
        private double ToPhase(string text, double current)
        {
            double value;
            // No range is applied, so 400 is saved as 400 and is not wrapped into one turn.
            return double.TryParse(text, out value) ? value : current;
        }



        /// <summary>
        /// Maps an index to one of 64 text fields. Indices 0 to 29 are the step fields, and 30 to
        /// 59 are the reset fields in the same order, so index n + 30 is the reset twin of step
        /// index n. Indices 60 to 63 are the time-out, delta time, reset time and binary trigger
        /// delay fields. Any other index, including a negative one, returns null, which callers
        /// must check.
        /// </summary>
        private EditText GetEntries(int i)

        {

            // Within each block of 30, the order is voltage amplitudes (0 to 3), voltage phases (4
            // to 7) and voltage frequencies (8 to 11), then current amplitudes, phases and
            // frequencies in groups of six. Example: 35 is 30 + 5, the reset twin of
            // edtVa2PhaseStep, which is edtVa2PhaseReset. This grouping differs from the
            // channel-by-channel order used in SaveData.
            if (i == 0) return this.edtVa1AmpStep;

            else if (i == 1) return this.edtVa2AmpStep;

            else if (i == 2) return this.edtVa3AmpStep;

            else if (i == 3) return this.edtVb1AmpStep;

            else if (i == 4) return this.edtVa1PhaseStep;

            else if (i == 5) return this.edtVa2PhaseStep;

            else if (i == 6) return this.edtVa3PhaseStep;

            else if (i == 7) return this.edtVb1PhaseStep;

            else if (i == 8) return this.edtVa1FreqStep;

            else if (i == 9) return this.edtVa2FreqStep;

            else if (i == 10) return this.edtVa3FreqStep;

            else if (i == 11) return this.edtVb1FreqStep;

            else if (i == 12) return this.edtIa1AmpStep;

            else if (i == 13) return this.edtIa2AmpStep;

            else if (i == 14) return this.edtIa3AmpStep;

            else if (i == 15) return this.edtIb1AmpStep;

            else if (i == 16) return this.edtIb2AmpStep;

            else if (i == 17) return this.edtIb3AmpStep;

            else if (i == 18) return this.edtIa1PhaseStep;

            else if (i == 19) return this.edtIa2PhaseStep;

            else if (i == 20) return this.edtIa3PhaseStep;

            else if (i == 21) return this.edtIb1PhaseStep;

            else if (i == 22) return this.edtIb2PhaseStep;

            else if (i == 23) return this.edtIb3PhaseStep;

            else if (i == 24) return this.edtIa1FreqStep;

            else if (i == 25) return this.edtIa2FreqStep;

            else if (i == 26) return this.edtIa3FreqStep;

            else if (i == 27) return this.edtIb1FreqStep;

            else if (i == 28) return this.edtIb2FreqStep;

            else if (i == 29) return this.edtIb3FreqStep;





            else if (i == 30) return this.edtVa1AmpReset;

            else if (i == 31) return this.edtVa2AmpReset;

            else if (i == 32) return this.edtVa3AmpReset;

            else if (i == 33) return this.edtVb1AmpReset;

            else if (i == 34) return this.edtVa1PhaseReset;

            else if (i == 35) return this.edtVa2PhaseReset;

            else if (i == 36) return this.edtVa3PhaseReset;

            else if (i == 37) return this.edtVb1PhaseReset;

            else if (i == 38) return this.edtVa1FreqReset;

            else if (i == 39) return this.edtVa2FreqReset;

            else if (i == 40) return this.edtVa3FreqReset;

            else if (i == 41) return this.edtVb1FreqReset;

            else if (i == 42) return this.edtIa1AmpReset;

            else if (i == 43) return this.edtIa2AmpReset;

            else if (i == 44) return this.edtIa3AmpReset;

            else if (i == 45) return this.edtIb1AmpReset;

            else if (i == 46) return this.edtIb2AmpReset;

            else if (i == 47) return this.edtIb3AmpReset;

            else if (i == 48) return this.edtIa1PhaseReset;

            else if (i == 49) return this.edtIa2PhaseReset;

            else if (i == 50) return this.edtIa3PhaseReset;

            else if (i == 51) return this.edtIb1PhaseReset;

            else if (i == 52) return this.edtIb2PhaseReset;

            else if (i == 53) return this.edtIb3PhaseReset;

            else if (i == 54) return this.edtIa1FreqReset;

            else if (i == 55) return this.edtIa2FreqReset;

            else if (i == 56) return this.edtIa3FreqReset;

            else if (i == 57) return this.edtIb1FreqReset;

            else if (i == 58) return this.edtIb2FreqReset;

            else if (i == 59) return this.edtIb3FreqReset;



            else if (i == 60) return this.edtTimeOut;

            else if (i == 61) return this.edtDeltaTime;

            else if (i == 62) return this.edtResetTime;

            else if (i == 63) return this.edtDelayBinaryTrigger;

            else

                return null;

        }

    }

}
