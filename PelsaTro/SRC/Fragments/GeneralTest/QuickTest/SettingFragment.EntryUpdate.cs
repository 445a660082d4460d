/*
 * Validates one edited numeric setting on this settings fragment and then stores it.
 * Update_Entries picks a handler by comparing the passed EditText reference with the fragment's
 * fields. The handler then checks the value against fixed bounds or against the limits held by
 * Frame.FragList[0], and either clamps it, wraps it by 360 or reverts it to a saved value from
 * Frame.FragDelta or Frame.FragReset. Most handlers then pass the text and the unit spinner
 * position through correctNumberAndUnit and write both back, and frequency handlers end with
 * setFreq or setFreqReset. Every path that completes ends in SaveData, and only the time-out
 * handler also calls SplashActivity.OwnerController.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PelsaTro.SRC.Activities.Splash;
using LorroVan.Room;
using LorroVan.General;
using LorroVan.Master;
using PelsaTro.SRC.Activities;
using Android.App;
using Android.Support.Design.Widget;
using Plugin.Settings;
using QuareLia.Arithmetic;
using static LorroVan.Master.MasterController;
using static QuareLia.Arithmetic.Content;
using Android.Views.InputMethods;
using Plugin.Settings.Abstractions;
using Android.OS;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public partial class SettingFragment : global::Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Runs at most one field branch for the given EditText, matched with == against the
        /// fragment's fields, so the argument must be the same instance as one of those fields.
        /// Text that passes the blank check but matches no field goes straight to SaveData. All
        /// corrections are made in place on the EditText and its unit spinner, and the method
        /// returns nothing. A handler's later checks read the controls again, so each one sees what
        /// the earlier steps wrote.
        /// </summary>
        private void Update_Entries(EditText entry)
        {
            // Empty, blank, a lone "-", a lone "." or "-." cannot be parsed as a number, so the field
            // falls back to the text kept in its Tag. No limit or unit correction is then applied,
            // and this path goes straight to SaveData. The Tag must therefore always hold a valid
            // value.
            if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == "." || entry.Text == "-.") { entry.Text = entry.Tag.ToString(); }
            else if (entry == this.edtTimeOut)
            {
                #region TimeOut ---------------------------------------------------
                // Bounds are tested on changeToNumber of the text together with the unit spinner's
                // selected item text, so the limit applies to the converted value and not to the
                // raw digits. A converted value above 999 becomes the text 999 with spinner
                // position 2. A value of exactly 999 is kept because the test is strict.
                if (changeToNumber(this.edtTimeOut.Text, this.spTimeOutUnit.SelectedItem.ToString()) > 999) { this.edtTimeOut.Text = "999"; this.spTimeOutUnit.SetSelection(2); }
                // This test reads the text and spinner again, so after the upper clamp it sees 999
                // at position 2 and fires only if that pair converts below zero. A negative value
                // becomes 0, again at position 2, and zero itself is kept.
                if (changeToNumber(this.edtTimeOut.Text, this.spTimeOutUnit.SelectedItem.ToString()) < 0) { this.edtTimeOut.Text = "0"; this.spTimeOutUnit.SetSelection(2); }

                // Normalisation runs only after both bound checks, so it works on whatever text
                // and position they left, with "s" as the unit it corrects against. Item1 is the
                // text to show and Item2 is the spinner position to select.
                Tuple<string, int> output = correctNumberAndUnit(this.edtTimeOut.Text, this.spTimeOutUnit.SelectedItemPosition, "s");

                // Item1 and Item2 are used as a pair: the returned text is shown together with the
                // position that correctNumberAndUnit chose for it.
                this.edtTimeOut.Text = output.Item1;
                this.spTimeOutUnit.SetSelection(output.Item2);

                // This is the only branch that calls SplashActivity.OwnerController. The calls
                // come after the corrected time-out has been written to the field and spinner, and
                // before SaveData at the end of the method.
                SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
                // Runs after the recalculation for frame index 0. This branch always makes its
                // four controller calls in this fixed order.
                SplashActivity.OwnerController.UpdateGraphVisibility();
                // A new event-args object with Type set to ROUND_CHANGE is created for each call.
                // No other branch in this method sends this notification to RoomController.
                SplashActivity.OwnerController.RoomController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.ROUND_CHANGE });
                // Clearing the quick results is the last of the four controller calls. It follows
                // the recalculation and the ROUND_CHANGE notification.
                SplashActivity.OwnerController.ClearResultForQuick();

                #endregion
            }
            else if (entry == this.edtDelayBinaryTrigger)
            {
                #region Delay Binary Trigger ---------------------------------------------------
                // The delay's upper bound is 4000 in the scale that changeToNumber returns.
                // Anything above it becomes the text 4000 at spinner position 2, and exactly 4000
                // is kept.
                if (changeToNumber(this.edtDelayBinaryTrigger.Text, this.spDelayBinaryTriggerUnit.SelectedItem.ToString()) > 4000) { this.edtDelayBinaryTrigger.Text = "4000"; this.spDelayBinaryTriggerUnit.SetSelection(2); }
                // Unlike the time-out, the lower clamp selects position 1 instead of 2. Because
                // this test reads the fields again, a value already clamped to 4000 is checked
                // once more and passes unless that pair converts below zero.
                if (changeToNumber(this.edtDelayBinaryTrigger.Text, this.spDelayBinaryTriggerUnit.SelectedItem.ToString()) < 0) { this.edtDelayBinaryTrigger.Text = "0"; this.spDelayBinaryTriggerUnit.SetSelection(1); }

                // Normalised against "s" like the time-out. This branch makes no controller calls,
                // so the new delay only leaves the fragment through SaveData.
                Tuple<string, int> output = correctNumberAndUnit(this.edtDelayBinaryTrigger.Text, this.spDelayBinaryTriggerUnit.SelectedItemPosition, "s");

                // The corrected text replaces what the user typed, so the field shows the
                // normalised form from here on.
                this.edtDelayBinaryTrigger.Text = output.Item1;
                this.spDelayBinaryTriggerUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtTriggerLogicMinTime)
            {
                #region Trigger Logic MinTime ---------------------------------------------------
                // The bounds and clamp positions are the same as for the delay: above 4000 becomes
                // 4000 at position 2, and below 0 becomes 0 at position 1.
                if (changeToNumber(this.edtTriggerLogicMinTime.Text, this.spTriggerLogicMinTimeUnit.SelectedItem.ToString()) > 4000) { this.edtTriggerLogicMinTime.Text = "4000"; this.spTriggerLogicMinTimeUnit.SetSelection(2); }
                // Reads the possibly clamped text and spinner again. Zero and 4000 both pass,
                // because both comparisons are strict.
                if (changeToNumber(this.edtTriggerLogicMinTime.Text, this.spTriggerLogicMinTimeUnit.SelectedItem.ToString()) < 0) { this.edtTriggerLogicMinTime.Text = "0"; this.spTriggerLogicMinTimeUnit.SetSelection(1); }

                // Normalisation runs on this field and its own spinner only. The delay controls
                // are never touched here, even though the rules are the same.
                Tuple<string, int> output = correctNumberAndUnit(this.edtTriggerLogicMinTime.Text, this.spTriggerLogicMinTimeUnit.SelectedItemPosition, "s");

                this.edtTriggerLogicMinTime.Text = output.Item1;
                // The spinner position returned by normalisation replaces any position set by the
                // clamps above.
                this.spTriggerLogicMinTimeUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtDeltaTime)
            {
                #region Delta Time ------------------------------------------------
                // Delta time is held to the closed range 0.5 to 20 in the scale that
                // changeToNumber returns. A value above 20 becomes the text 20 at spinner position
                // 2.
                if (changeToNumber(this.edtDeltaTime.Text, this.spDeltaTimeUnit.SelectedItem.ToString()) > 20) { this.edtDeltaTime.Text = "20"; this.spDeltaTimeUnit.SetSelection(2); }
                // The lower clamp writes 500 at position 1 while the bound it enforces is 0.5. No
                // further range test follows, so the clamp lands inside the range only if 500 at
                // position 1 converts to at least 0.5. A converted value of exactly 0.5 is kept
                // because the comparison is strict.
                if (changeToNumber(this.edtDeltaTime.Text, this.spDeltaTimeUnit.SelectedItem.ToString()) < 0.5) { this.edtDeltaTime.Text = "500"; this.spDeltaTimeUnit.SetSelection(1); }

                // Normalisation receives the clamped pair, so after a lower clamp it starts from
                // 500 at position 1 and may return another text and position.
                Tuple<string, int> output = correctNumberAndUnit(this.edtDeltaTime.Text, this.spDeltaTimeUnit.SelectedItemPosition, "s");

                this.edtDeltaTime.Text = output.Item1;
                // The selection is taken from the normalisation result, not from the clamp, so the
                // position shown may differ from the one the clamp chose.
                this.spDeltaTimeUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtResetTime)
            {
                #region Reset Time ------------------------------------------------
                // Reset time uses the same 0.5 to 20 range and the same clamp texts as delta time,
                // but applies them to its own field and spinner.
                if (changeToNumber(this.edtResetTime.Text, this.spResetTimeUnit.SelectedItem.ToString()) > 20) { this.edtResetTime.Text = "20"; this.spResetTimeUnit.SetSelection(2); }
                // As with delta time, this lower clamp is the last bound check, so the 500 written
                // at position 1 goes to normalisation without being tested again.
                if (changeToNumber(this.edtResetTime.Text, this.spResetTimeUnit.SelectedItem.ToString()) < 0.5) { this.edtResetTime.Text = "500"; this.spResetTimeUnit.SetSelection(1); }

                // Normalised against "s" like all five timing fields. Nothing besides SaveData
                // runs after it in this branch.
                Tuple<string, int> output = correctNumberAndUnit(this.edtResetTime.Text, this.spResetTimeUnit.SelectedItemPosition, "s");

                this.edtResetTime.Text = output.Item1;
                this.spResetTimeUnit.SetSelection(output.Item2);

                #endregion
            }
            else if (entry == this.edtVa1AmpStep)
            {
                #region Voltage A1 Amp -------------------------------------------------
                // Amplitude limits come from Frame.FragList[0], so the first entry must exist
                // whenever this runs. A value outside Min..Max in either direction is not clamped.
                // It reverts to the saved value, shown in its own unit.
                if (changeToNumber(this.edtVa1AmpStep.Text, this.spVa1AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Va1_Amplitude.Min || changeToNumber(this.edtVa1AmpStep.Text, this.spVa1AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Va1_Amplitude.Max) { load(edtVa1AmpStep, spVa1AmpStepUnit, Frame.FragDelta.Va1AmplitudeDoub, "V"); }

                // Normalisation runs either on the user's in-range value or on the value that load
                // just restored. The range test is not repeated after load.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa1AmpStep.Text, this.spVa1AmpStepUnit.SelectedItemPosition, "V");

                // The corrected amplitude text replaces the field content before the spinner is
                // set.
                this.edtVa1AmpStep.Text = output.Item1;
                this.spVa1AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVa1PhaseStep)
            {
                #region Voltage A1 Phase -------------------------------------------------
                if (Convert.ToDouble(this.edtVa1PhaseStep.Text) > Frame.FragList[0].Va1_Phase.Max) { this.edtVa1PhaseStep.Text = (Convert.ToDouble(this.edtVa1PhaseStep.Text) % 360).ToString(); }
                // C# % keeps the sign of the dividend, so % -360 on a negative value gives the
                // same result as % 360: -725 becomes -5 and -400 becomes -40. The wrapped value is
                // written back with ToString, no spinner or normalisation step follows, and the
                // result is not tested against the limits again.
                if (Convert.ToDouble(this.edtVa1PhaseStep.Text) < Frame.FragList[0].Va1_Phase.Min) { this.edtVa1PhaseStep.Text = (Convert.ToDouble(this.edtVa1PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVa1FreqStep)
            {
                #region Voltage A1 Freq ---------------------------------------------------
                // A frequency below Min is clamped to the limit itself. The limit's number is
                // written as text and paired with spinner position 1, whatever unit was selected
                // before.
                if (changeToNumber(this.edtVa1FreqStep.Text, this.spVa1FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Va1_Frequency.Min) { this.edtVa1FreqStep.Text = Frame.FragList[0].Va1_Frequency.Min.ToString(); this.spVa1FreqStepUnit.SetSelection(1); }
                // This test reads the fields again, so it sees the value written by the Min clamp.
                // It fires only if that pair converts above Max, and then the Max value is written
                // at position 1.
                if (changeToNumber(this.edtVa1FreqStep.Text, this.spVa1FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Va1_Frequency.Max) { this.edtVa1FreqStep.Text = Frame.FragList[0].Va1_Frequency.Max.ToString(); this.spVa1FreqStepUnit.SetSelection(1); }

                // Normalised against "Hz" after both clamps, so it may turn the position 1 pair
                // the clamps wrote into a different text and position.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa1FreqStep.Text, this.spVa1FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtVa1FreqStep.Text = output.Item1;
                this.spVa1FreqStepUnit.SetSelection(output.Item2);

                // setFreq runs only after the text and spinner hold their final values, and it
                // receives the edited field together with its unit spinner. It is the last step
                // before SaveData.
                setFreq(entry, this.spVa1FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtVa2AmpStep)
            {
                #region Voltage A2 Amp -------------------------------------------------
                // Va2 amplitude follows the same revert-to-saved-value rule as Va1, using the
                // Va2_Amplitude limits.
                if (changeToNumber(this.edtVa2AmpStep.Text, this.spVa2AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Va2_Amplitude.Min || changeToNumber(this.edtVa2AmpStep.Text, this.spVa2AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Va2_Amplitude.Max) { load(edtVa2AmpStep, spVa2AmpStepUnit, Frame.FragDelta.Va2AmplitudeDoub, "V"); }

                // Range test first, then normalisation, in the same order as Va1. load runs only
                // when the converted value lies outside Va2_Amplitude.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa2AmpStep.Text, this.spVa2AmpStepUnit.SelectedItemPosition, "V");

                this.edtVa2AmpStep.Text = output.Item1;
                // After this the Va2 step field and spinner hold the pair that SaveData will see.
                this.spVa2AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVa2PhaseStep)
            {
                #region Voltage A2 Phase -------------------------------------------------
                // Va2 phase wraps by 360 against the Va2_Phase limits, so 400 becomes 40 when 400
                // is above Max.
                if (Convert.ToDouble(this.edtVa2PhaseStep.Text) > Frame.FragList[0].Va2_Phase.Max) { this.edtVa2PhaseStep.Text = (Convert.ToDouble(this.edtVa2PhaseStep.Text) % 360).ToString(); }
                // Below Va2_Phase.Min, -400 % -360 gives -40, and the sign of the input is kept.
                if (Convert.ToDouble(this.edtVa2PhaseStep.Text) < Frame.FragList[0].Va2_Phase.Min) { this.edtVa2PhaseStep.Text = (Convert.ToDouble(this.edtVa2PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVa2FreqStep)
            {
                #region Voltage A2 Freq ---------------------------------------------------
                // Va2 frequency is held to the Va2_Frequency Min and Max of the first entry in
                // Frame.FragList, each written at spinner position 1.
                if (changeToNumber(this.edtVa2FreqStep.Text, this.spVa2FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Va2_Frequency.Min) { this.edtVa2FreqStep.Text = Frame.FragList[0].Va2_Frequency.Min.ToString(); this.spVa2FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtVa2FreqStep.Text, this.spVa2FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Va2_Frequency.Max) { this.edtVa2FreqStep.Text = Frame.FragList[0].Va2_Frequency.Max.ToString(); this.spVa2FreqStepUnit.SetSelection(1); }

                // The unit passed is "Hz", as in every frequency branch, step or reset.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa2FreqStep.Text, this.spVa2FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtVa2FreqStep.Text = output.Item1;
                this.spVa2FreqStepUnit.SetSelection(output.Item2);

                // setFreq gets the Va2 field and spinner. As in every step-frequency branch, it
                // runs after the write-back and before SaveData.
                setFreq(entry, this.spVa2FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtVa3AmpStep)
            {
                #region Voltage A3 Amp -------------------------------------------------
                // Va3 amplitude uses the same revert-to-saved-value rule as Va1, using the
                // Va3_Amplitude limits.
                if (changeToNumber(this.edtVa3AmpStep.Text, this.spVa3AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Va3_Amplitude.Min || changeToNumber(this.edtVa3AmpStep.Text, this.spVa3AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Va3_Amplitude.Max) { load(edtVa3AmpStep, spVa3AmpStepUnit, Frame.FragDelta.Va3AmplitudeDoub, "V"); }

                // Va3 amplitude is normalised against "V" after any revert by load, whichever of
                // the two produced the current text.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa3AmpStep.Text, this.spVa3AmpStepUnit.SelectedItemPosition, "V");

                this.edtVa3AmpStep.Text = output.Item1;
                // The spinner ends on the normalised position, not on any position that load may
                // have set.
                this.spVa3AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVa3PhaseStep)
            {
                #region Voltage A3 Phase -------------------------------------------------
                // Va3 phase uses the Va3_Phase limits, with the same single % 360 wrap above Max.
                if (Convert.ToDouble(this.edtVa3PhaseStep.Text) > Frame.FragList[0].Va3_Phase.Max) { this.edtVa3PhaseStep.Text = (Convert.ToDouble(this.edtVa3PhaseStep.Text) % 360).ToString(); }
                // Below Va3_Phase.Min the value wraps with % -360, so -725 becomes -5.
                if (Convert.ToDouble(this.edtVa3PhaseStep.Text) < Frame.FragList[0].Va3_Phase.Min) { this.edtVa3PhaseStep.Text = (Convert.ToDouble(this.edtVa3PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVa3FreqStep)
            {
                #region Voltage A3 Freq ---------------------------------------------------
                // Va3 frequency is clamped to the Va3_Frequency limits. The upper test reads the
                // fields again after this one.
                if (changeToNumber(this.edtVa3FreqStep.Text, this.spVa3FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Va3_Frequency.Min) { this.edtVa3FreqStep.Text = Frame.FragList[0].Va3_Frequency.Min.ToString(); this.spVa3FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtVa3FreqStep.Text, this.spVa3FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Va3_Frequency.Max) { this.edtVa3FreqStep.Text = Frame.FragList[0].Va3_Frequency.Max.ToString(); this.spVa3FreqStepUnit.SetSelection(1); }

                // Normalisation follows the clamps, so a clamped limit can still be rewritten into
                // another text and unit position.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa3FreqStep.Text, this.spVa3FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtVa3FreqStep.Text = output.Item1;
                this.spVa3FreqStepUnit.SetSelection(output.Item2);

                // setFreq is given the Va3 field and spinner after the final pair is in place.
                setFreq(entry, this.spVa3FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtVb1AmpStep)
            {
                #region Voltage B1 Amp -------------------------------------------------
                // Vb1 amplitude uses the same revert-to-saved-value rule as the Va fields, using
                // the Vb1_Amplitude limits.
                if (changeToNumber(this.edtVb1AmpStep.Text, this.spVb1AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Vb1_Amplitude.Min || changeToNumber(this.edtVb1AmpStep.Text, this.spVb1AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Vb1_Amplitude.Max) { load(edtVb1AmpStep, spVb1AmpStepUnit, Frame.FragDelta.Vb1AmplitudeDoub, "V"); }

                // Vb1 amplitude goes through the same normalisation against "V" as the Va
                // amplitudes.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVb1AmpStep.Text, this.spVb1AmpStepUnit.SelectedItemPosition, "V");

                this.edtVb1AmpStep.Text = output.Item1;
                this.spVb1AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVb1PhaseStep)
            {
                #region Voltage B1 Phase -------------------------------------------------
                // Vb1 phase is parsed without a unit and compared with Vb1_Phase.Max; a larger
                // value is wrapped once by 360.
                if (Convert.ToDouble(this.edtVb1PhaseStep.Text) > Frame.FragList[0].Vb1_Phase.Max) { this.edtVb1PhaseStep.Text = (Convert.ToDouble(this.edtVb1PhaseStep.Text) % 360).ToString(); }
                // A value below Vb1_Phase.Min wraps with % -360, which keeps a negative result
                // negative.
                if (Convert.ToDouble(this.edtVb1PhaseStep.Text) < Frame.FragList[0].Vb1_Phase.Min) { this.edtVb1PhaseStep.Text = (Convert.ToDouble(this.edtVb1PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVb1FreqStep)
            {
                #region Voltage B1 Freq ---------------------------------------------------
                // Vb1 frequency uses the Vb1_Frequency limits, and any clamped value is shown at
                // spinner position 1.
                if (changeToNumber(this.edtVb1FreqStep.Text, this.spVb1FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Vb1_Frequency.Min) { this.edtVb1FreqStep.Text = Frame.FragList[0].Vb1_Frequency.Min.ToString(); this.spVb1FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtVb1FreqStep.Text, this.spVb1FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Vb1_Frequency.Max) { this.edtVb1FreqStep.Text = Frame.FragList[0].Vb1_Frequency.Max.ToString(); this.spVb1FreqStepUnit.SetSelection(1); }

                // Clamped or not, the Vb1 frequency text passes through "Hz" normalisation before
                // setFreq sees it.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVb1FreqStep.Text, this.spVb1FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtVb1FreqStep.Text = output.Item1;
                this.spVb1FreqStepUnit.SetSelection(output.Item2);

                // setFreq is called for Vb1 with its own spinner, after the text and position are
                // final.
                setFreq(entry, this.spVb1FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtIa1AmpStep)
            {
                #region Current A1 Amp -------------------------------------------------
                // Current amplitudes use the same revert-to-saved-value rule, but normalise against
                // "A" instead of "V".
                if (changeToNumber(this.edtIa1AmpStep.Text, this.spIa1AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia1_Amplitude.Min || changeToNumber(this.edtIa1AmpStep.Text, this.spIa1AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia1_Amplitude.Max) { load(edtIa1AmpStep, spIa1AmpStepUnit, Frame.FragDelta.Ia1AmplitudeDoub, "A"); }

                // Normalisation uses "A", the same unit passed to load above, so a restored
                // current and a typed one follow the same path.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa1AmpStep.Text, this.spIa1AmpStepUnit.SelectedItemPosition, "A");

                this.edtIa1AmpStep.Text = output.Item1;
                // The spinner ends on the normalised position, whether the value was typed or
                // restored by load.
                this.spIa1AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIa1PhaseStep)
            {
                #region Current A1 Phase -------------------------------------------------
                // Ia1 phase is compared with the Ia1_Phase limits and wrapped once by % 360 when
                // above Max, so 725 becomes 5.
                if (Convert.ToDouble(this.edtIa1PhaseStep.Text) > Frame.FragList[0].Ia1_Phase.Max) { this.edtIa1PhaseStep.Text = (Convert.ToDouble(this.edtIa1PhaseStep.Text) % 360).ToString(); }
                // Below Ia1_Phase.Min the value is wrapped with % -360, and the result is written
                // back as text.
                if (Convert.ToDouble(this.edtIa1PhaseStep.Text) < Frame.FragList[0].Ia1_Phase.Min) { this.edtIa1PhaseStep.Text = (Convert.ToDouble(this.edtIa1PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIa1FreqStep)
            {
                #region Current A1 Freq ---------------------------------------------------
                // Current frequencies follow the same clamp rules as voltage frequencies, here
                // against Ia1_Frequency, with spinner position 1.
                if (changeToNumber(this.edtIa1FreqStep.Text, this.spIa1FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia1_Frequency.Min) { this.edtIa1FreqStep.Text = Frame.FragList[0].Ia1_Frequency.Min.ToString(); this.spIa1FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtIa1FreqStep.Text, this.spIa1FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia1_Frequency.Max) { this.edtIa1FreqStep.Text = Frame.FragList[0].Ia1_Frequency.Max.ToString(); this.spIa1FreqStepUnit.SetSelection(1); }

                // Normalised against "Hz", not "A", because this is a frequency field of a current
                // channel.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa1FreqStep.Text, this.spIa1FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtIa1FreqStep.Text = output.Item1;
                this.spIa1FreqStepUnit.SetSelection(output.Item2);

                // setFreq receives the Ia1 frequency field and its spinner as the last step of the
                // branch.
                setFreq(entry, this.spIa1FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtIa2AmpStep)
            {
                #region Current A2 Amp -------------------------------------------------
                // Ia2 amplitude is checked against Ia2_Amplitude. When the converted value is
                // outside, load restores Frame.FragDelta.Ia2AmplitudeDoub with unit "A". Because
                // of ||, the second changeToNumber call runs only when the value is not below Min.
                if (changeToNumber(this.edtIa2AmpStep.Text, this.spIa2AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia2_Amplitude.Min || changeToNumber(this.edtIa2AmpStep.Text, this.spIa2AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia2_Amplitude.Max) { load(edtIa2AmpStep, spIa2AmpStepUnit, Frame.FragDelta.Ia2AmplitudeDoub, "A"); }

                // Normalisation runs on either the restored or the typed Ia2 value, with "A" as
                // the unit.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa2AmpStep.Text, this.spIa2AmpStepUnit.SelectedItemPosition, "A");

                this.edtIa2AmpStep.Text = output.Item1;
                this.spIa2AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIa2PhaseStep)
            {
                #region Current A2 Phase -------------------------------------------------
                // Ia2 phase follows the same unit-less parse and single 360 wrap, against
                // Ia2_Phase.
                if (Convert.ToDouble(this.edtIa2PhaseStep.Text) > Frame.FragList[0].Ia2_Phase.Max) { this.edtIa2PhaseStep.Text = (Convert.ToDouble(this.edtIa2PhaseStep.Text) % 360).ToString(); }
                // A value below Ia2_Phase.Min wraps by % -360, so -400 becomes -40.
                if (Convert.ToDouble(this.edtIa2PhaseStep.Text) < Frame.FragList[0].Ia2_Phase.Min) { this.edtIa2PhaseStep.Text = (Convert.ToDouble(this.edtIa2PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIa2FreqStep)
            {
                #region Current A2 Freq ---------------------------------------------------
                // Ia2 frequency is clamped to Ia2_Frequency. The Max test sees the value written
                // by the Min clamp.
                if (changeToNumber(this.edtIa2FreqStep.Text, this.spIa2FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia2_Frequency.Min) { this.edtIa2FreqStep.Text = Frame.FragList[0].Ia2_Frequency.Min.ToString(); this.spIa2FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtIa2FreqStep.Text, this.spIa2FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia2_Frequency.Max) { this.edtIa2FreqStep.Text = Frame.FragList[0].Ia2_Frequency.Max.ToString(); this.spIa2FreqStepUnit.SetSelection(1); }

                // The clamped or typed frequency is normalised with "Hz" before it is written
                // back.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa2FreqStep.Text, this.spIa2FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtIa2FreqStep.Text = output.Item1;
                this.spIa2FreqStepUnit.SetSelection(output.Item2);

                // setFreq gets the Ia2 field and spinner after the final pair is in place.
                setFreq(entry, this.spIa2FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtIa3AmpStep)
            {
                #region Current A3 Amp ---------------------------------------------------
                // Ia3 amplitude reverts to Frame.FragDelta.Ia3AmplitudeDoub through load when
                // outside Ia3_Amplitude. A value exactly on Min or Max is kept.
                if (changeToNumber(this.edtIa3AmpStep.Text, this.spIa3AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia3_Amplitude.Min || changeToNumber(this.edtIa3AmpStep.Text, this.spIa3AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia3_Amplitude.Max) { load(edtIa3AmpStep, spIa3AmpStepUnit, Frame.FragDelta.Ia3AmplitudeDoub, "A"); }

                // Normalisation against "A" follows the range test and any restore.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa3AmpStep.Text, this.spIa3AmpStepUnit.SelectedItemPosition, "A");

                this.edtIa3AmpStep.Text = output.Item1;
                this.spIa3AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIa3PhaseStep)
            {
                #region Current A3 Phase -------------------------------------------------
                // Ia3 phase uses the Ia3_Phase limits. Values above Max are reduced with % 360 one
                // time only.
                if (Convert.ToDouble(this.edtIa3PhaseStep.Text) > Frame.FragList[0].Ia3_Phase.Max) { this.edtIa3PhaseStep.Text = (Convert.ToDouble(this.edtIa3PhaseStep.Text) % 360).ToString(); }
                // Below Ia3_Phase.Min, % -360 keeps the sign of the input, so -725 becomes -5.
                if (Convert.ToDouble(this.edtIa3PhaseStep.Text) < Frame.FragList[0].Ia3_Phase.Min) { this.edtIa3PhaseStep.Text = (Convert.ToDouble(this.edtIa3PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIa3FreqStep)
            {
                #region Current A3 Freq ---------------------------------------------------
                // Ia3 frequency is clamped to the Ia3_Frequency limits of the first entry in
                // Frame.FragList.
                if (changeToNumber(this.edtIa3FreqStep.Text, this.spIa3FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia3_Frequency.Min) { this.edtIa3FreqStep.Text = Frame.FragList[0].Ia3_Frequency.Min.ToString(); this.spIa3FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtIa3FreqStep.Text, this.spIa3FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia3_Frequency.Max) { this.edtIa3FreqStep.Text = Frame.FragList[0].Ia3_Frequency.Max.ToString(); this.spIa3FreqStepUnit.SetSelection(1); }

                // Normalised against "Hz" after both clamps.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa3FreqStep.Text, this.spIa3FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtIa3FreqStep.Text = output.Item1;
                this.spIa3FreqStepUnit.SetSelection(output.Item2);

                // setFreq is called with the Ia3 field and spinner once they hold their final
                // values.
                setFreq(entry, this.spIa3FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtIb1AmpStep)
            {
                #region Current B1 Amp ---------------------------------------------------
                // Ib1 amplitude is tested against Ib1_Amplitude and, when outside, restored from
                // Frame.FragDelta.Ib1AmplitudeDoub with unit "A".
                if (changeToNumber(this.edtIb1AmpStep.Text, this.spIb1AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib1_Amplitude.Min || changeToNumber(this.edtIb1AmpStep.Text, this.spIb1AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib1_Amplitude.Max) { load(edtIb1AmpStep, spIb1AmpStepUnit, Frame.FragDelta.Ib1AmplitudeDoub, "A"); }
                // Normalisation follows straight after the range test and any restore, with "A" as
                // the unit.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb1AmpStep.Text, this.spIb1AmpStepUnit.SelectedItemPosition, "A");

                this.edtIb1AmpStep.Text = output.Item1;
                this.spIb1AmpStepUnit.SetSelection(output.Item2);

                #endregion
            }
            else if (entry == this.edtIb1PhaseStep)
            {
                #region Current B1 Phase -------------------------------------------------
                // Ib1 phase is compared with Ib1_Phase without unit conversion and wrapped once by
                // 360 when above Max.
                if (Convert.ToDouble(this.edtIb1PhaseStep.Text) > Frame.FragList[0].Ib1_Phase.Max) { this.edtIb1PhaseStep.Text = (Convert.ToDouble(this.edtIb1PhaseStep.Text) % 360).ToString(); }
                // Below Ib1_Phase.Min the value is wrapped with % -360 and written back through
                // ToString.
                if (Convert.ToDouble(this.edtIb1PhaseStep.Text) < Frame.FragList[0].Ib1_Phase.Min) { this.edtIb1PhaseStep.Text = (Convert.ToDouble(this.edtIb1PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIb1FreqStep)
            {
                #region Current B1 Freq ---------------------------------------------------
                // Ib1 frequency is clamped to Ib1_Frequency, and the clamped limit is written with
                // spinner position 1.
                if (changeToNumber(this.edtIb1FreqStep.Text, this.spIb1FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib1_Frequency.Min) { this.edtIb1FreqStep.Text = Frame.FragList[0].Ib1_Frequency.Min.ToString(); this.spIb1FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtIb1FreqStep.Text, this.spIb1FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib1_Frequency.Max) { this.edtIb1FreqStep.Text = Frame.FragList[0].Ib1_Frequency.Max.ToString(); this.spIb1FreqStepUnit.SetSelection(1); }

                // The frequency pair is normalised with "Hz" before write-back.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb1FreqStep.Text, this.spIb1FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtIb1FreqStep.Text = output.Item1;
                this.spIb1FreqStepUnit.SetSelection(output.Item2);

                // setFreq receives the Ib1 field and spinner as the final step before SaveData.
                setFreq(entry, this.spIb1FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtIb2AmpStep)
            {
                #region Current B2 Amp -------------------------------------------------
                // Ib2 amplitude is restored by load from Frame.FragDelta.Ib2AmplitudeDoub when its
                // converted value is outside Ib2_Amplitude.
                if (changeToNumber(this.edtIb2AmpStep.Text, this.spIb2AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib2_Amplitude.Min || changeToNumber(this.edtIb2AmpStep.Text, this.spIb2AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib2_Amplitude.Max) { load(edtIb2AmpStep, spIb2AmpStepUnit, Frame.FragDelta.Ib2AmplitudeDoub, "A"); }

                // Normalised against "A", like every current amplitude in this method.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb2AmpStep.Text, this.spIb2AmpStepUnit.SelectedItemPosition, "A");

                this.edtIb2AmpStep.Text = output.Item1;
                this.spIb2AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIb2PhaseStep)
            {
                #region Current B2 Phase -------------------------------------------------
                // Ib2 phase uses the Ib2_Phase limits, and 725 above Max becomes 5.
                if (Convert.ToDouble(this.edtIb2PhaseStep.Text) > Frame.FragList[0].Ib2_Phase.Max) { this.edtIb2PhaseStep.Text = (Convert.ToDouble(this.edtIb2PhaseStep.Text) % 360).ToString(); }
                // Below Ib2_Phase.Min the value wraps with % -360, so the result stays negative.
                if (Convert.ToDouble(this.edtIb2PhaseStep.Text) < Frame.FragList[0].Ib2_Phase.Min) { this.edtIb2PhaseStep.Text = (Convert.ToDouble(this.edtIb2PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIb2FreqStep)
            {
                #region Current B2 Freq ---------------------------------------------------
                // Ib2 frequency is clamped to the Ib2_Frequency limits at spinner position 1.
                if (changeToNumber(this.edtIb2FreqStep.Text, this.spIb2FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib2_Frequency.Min) { this.edtIb2FreqStep.Text = Frame.FragList[0].Ib2_Frequency.Min.ToString(); this.spIb2FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtIb2FreqStep.Text, this.spIb2FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib2_Frequency.Max) { this.edtIb2FreqStep.Text = Frame.FragList[0].Ib2_Frequency.Max.ToString(); this.spIb2FreqStepUnit.SetSelection(1); }

                // "Hz" normalisation runs after both clamp tests.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb2FreqStep.Text, this.spIb2FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtIb2FreqStep.Text = output.Item1;
                this.spIb2FreqStepUnit.SetSelection(output.Item2);

                // setFreq gets the Ib2 field and spinner after the final pair is written.
                setFreq(entry, this.spIb2FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtIb3AmpStep)
            {
                #region Current B3 Amp -------------------------------------------------
                // Ib3 amplitude reverts to Frame.FragDelta.Ib3AmplitudeDoub through load when
                // outside Ib3_Amplitude.
                if (changeToNumber(this.edtIb3AmpStep.Text, this.spIb3AmpStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib3_Amplitude.Min || changeToNumber(this.edtIb3AmpStep.Text, this.spIb3AmpStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib3_Amplitude.Max) { load(edtIb3AmpStep, spIb3AmpStepUnit, Frame.FragDelta.Ib3AmplitudeDoub, "A"); }

                // Normalisation against "A" runs whether or not load restored the value.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb3AmpStep.Text, this.spIb3AmpStepUnit.SelectedItemPosition, "A");

                this.edtIb3AmpStep.Text = output.Item1;
                this.spIb3AmpStepUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIb3PhaseStep)
            {
                #region Current B3 Phase -------------------------------------------------
                // Ib3 phase is compared with Ib3_Phase.Max and wrapped once by % 360.
                if (Convert.ToDouble(this.edtIb3PhaseStep.Text) > Frame.FragList[0].Ib3_Phase.Max) { this.edtIb3PhaseStep.Text = (Convert.ToDouble(this.edtIb3PhaseStep.Text) % 360).ToString(); }
                // Below Ib3_Phase.Min the value wraps with % -360, and -400 becomes -40.
                if (Convert.ToDouble(this.edtIb3PhaseStep.Text) < Frame.FragList[0].Ib3_Phase.Min) { this.edtIb3PhaseStep.Text = (Convert.ToDouble(this.edtIb3PhaseStep.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIb3FreqStep)
            {
                #region Current B3 Freq ---------------------------------------------------
                // Ib3 frequency is clamped to Ib3_Frequency. The Max test reads the fields again
                // after the Min clamp.
                if (changeToNumber(this.edtIb3FreqStep.Text, this.spIb3FreqStepUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib3_Frequency.Min) { this.edtIb3FreqStep.Text = Frame.FragList[0].Ib3_Frequency.Min.ToString(); this.spIb3FreqStepUnit.SetSelection(1); }
                if (changeToNumber(this.edtIb3FreqStep.Text, this.spIb3FreqStepUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib3_Frequency.Max) { this.edtIb3FreqStep.Text = Frame.FragList[0].Ib3_Frequency.Max.ToString(); this.spIb3FreqStepUnit.SetSelection(1); }

                // Normalised with "Hz" after the clamps.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb3FreqStep.Text, this.spIb3FreqStepUnit.SelectedItemPosition, "Hz");

                this.edtIb3FreqStep.Text = output.Item1;
                this.spIb3FreqStepUnit.SetSelection(output.Item2);

                // setFreq is the last call for the Ib3 step frequency before SaveData.
                setFreq(entry, this.spIb3FreqStepUnit);
                #endregion
            }
            else if (entry == this.edtVa1AmpReset)
            {
                #region Voltage A1 Reset ---------------------------------------------------
                // Reset amplitudes are checked against the same Frame.FragList[0] limits as the
                // matching step amplitudes. A value out of range reverts to this reset field's own
                // saved value, not the step field's.
                if (changeToNumber(this.edtVa1AmpReset.Text, this.spVa1AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Va1_Amplitude.Min || changeToNumber(this.edtVa1AmpReset.Text, this.spVa1AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Va1_Amplitude.Max) { load(edtVa1AmpReset, spVa1AmpResetUnit, Frame.FragReset.Va1AmplitudeDoub, "V"); }

                // Reset amplitudes are normalised against the same unit as their step
                // counterparts, here "V".
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa1AmpReset.Text, this.spVa1AmpResetUnit.SelectedItemPosition, "V");

                // The reset field receives its own corrected text, and the step field for the same
                // channel is left unchanged.
                this.edtVa1AmpReset.Text = output.Item1;
                this.spVa1AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVa1PhaseReset)
            {
                #region Voltage A1 Phase Reset -------------------------------------------------
                // Reset phases use the step phase limits: this field is compared with Va1_Phase,
                // the same Min and Max as the Va1 step phase, and wrapped once by 360 when above
                // Max.
                if (Convert.ToDouble(this.edtVa1PhaseReset.Text) > Frame.FragList[0].Va1_Phase.Max) { this.edtVa1PhaseReset.Text = (Convert.ToDouble(this.edtVa1PhaseReset.Text) % 360).ToString(); }
                // Below Va1_Phase.Min the reset phase wraps with % -360, so -725 becomes -5.
                if (Convert.ToDouble(this.edtVa1PhaseReset.Text) < Frame.FragList[0].Va1_Phase.Min) { this.edtVa1PhaseReset.Text = (Convert.ToDouble(this.edtVa1PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVa1FreqReset)
            {
                #region Voltage A1 Freq Reset ---------------------------------------------------
                // Reset frequencies are clamped to the same Va1_Frequency limits as the step
                // frequency, again written at spinner position 1.
                if (changeToNumber(this.edtVa1FreqReset.Text, this.spVa1FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Va1_Frequency.Min) { this.edtVa1FreqReset.Text = Frame.FragList[0].Va1_Frequency.Min.ToString(); this.spVa1FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtVa1FreqReset.Text, this.spVa1FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Va1_Frequency.Max) { this.edtVa1FreqReset.Text = Frame.FragList[0].Va1_Frequency.Max.ToString(); this.spVa1FreqResetUnit.SetSelection(1); }

                // Normalised against "Hz" after both clamps, as for the step frequencies.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa1FreqReset.Text, this.spVa1FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtVa1FreqReset.Text = output.Item1;
                this.spVa1FreqResetUnit.SetSelection(output.Item2);

                // Reset-frequency branches call setFreqReset instead of setFreq, passing the reset
                // field and its spinner after the write-back.
                setFreqReset(entry, this.spVa1FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtVa2AmpReset)
            {
                #region Voltage A2 Amp Reset -------------------------------------------------
                // Va2 reset amplitude reverts through load to Frame.FragReset.Va2AmplitudeDoub,
                // not to the FragDelta value used by the step field.
                if (changeToNumber(this.edtVa2AmpReset.Text, this.spVa2AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Va2_Amplitude.Min || changeToNumber(this.edtVa2AmpReset.Text, this.spVa2AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Va2_Amplitude.Max) { load(edtVa2AmpReset, spVa2AmpResetUnit, Frame.FragReset.Va2AmplitudeDoub, "V"); }

                // Normalised against "V" after the range test and any restore.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa2AmpReset.Text, this.spVa2AmpResetUnit.SelectedItemPosition, "V");

                this.edtVa2AmpReset.Text = output.Item1;
                this.spVa2AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVa2PhaseReset)
            {
                #region Voltage A2 Phase Reset -------------------------------------------------
                // Va2 reset phase shares the Va2_Phase limits with the step phase and uses the
                // same single 360 wrap.
                if (Convert.ToDouble(this.edtVa2PhaseReset.Text) > Frame.FragList[0].Va2_Phase.Max) { this.edtVa2PhaseReset.Text = (Convert.ToDouble(this.edtVa2PhaseReset.Text) % 360).ToString(); }
                // Below Min the value wraps with % -360, so -400 becomes -40.
                if (Convert.ToDouble(this.edtVa2PhaseReset.Text) < Frame.FragList[0].Va2_Phase.Min) { this.edtVa2PhaseReset.Text = (Convert.ToDouble(this.edtVa2PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVa2FreqReset)
            {
                #region Voltage A2 Freq Reset ---------------------------------------------------
                // Va2 reset frequency is clamped to Va2_Frequency at spinner position 1.
                if (changeToNumber(this.edtVa2FreqReset.Text, this.spVa2FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Va2_Frequency.Min) { this.edtVa2FreqReset.Text = Frame.FragList[0].Va2_Frequency.Min.ToString(); this.spVa2FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtVa2FreqReset.Text, this.spVa2FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Va2_Frequency.Max) { this.edtVa2FreqReset.Text = Frame.FragList[0].Va2_Frequency.Max.ToString(); this.spVa2FreqResetUnit.SetSelection(1); }

                // The pair is normalised with "Hz" before write-back.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa2FreqReset.Text, this.spVa2FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtVa2FreqReset.Text = output.Item1;
                this.spVa2FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset receives the Va2 reset field and spinner as the branch's last step.
                setFreqReset(entry, this.spVa2FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtVa3AmpReset)
            {
                #region Voltage A3 Amp Reset -------------------------------------------------
                // Va3 reset amplitude is restored from Frame.FragReset.Va3AmplitudeDoub when
                // outside Va3_Amplitude.
                if (changeToNumber(this.edtVa3AmpReset.Text, this.spVa3AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Va3_Amplitude.Min || changeToNumber(this.edtVa3AmpReset.Text, this.spVa3AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Va3_Amplitude.Max) { load(edtVa3AmpReset, spVa3AmpResetUnit, Frame.FragReset.Va3AmplitudeDoub, "V"); }

                // Normalisation with "V" follows the range test and any restore.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa3AmpReset.Text, this.spVa3AmpResetUnit.SelectedItemPosition, "V");

                this.edtVa3AmpReset.Text = output.Item1;
                this.spVa3AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVa3PhaseReset)
            {
                #region Voltage A3 Phase Reset -------------------------------------------------
                // Va3 reset phase is tested against the Va3_Phase limits and wrapped once by %
                // 360.
                if (Convert.ToDouble(this.edtVa3PhaseReset.Text) > Frame.FragList[0].Va3_Phase.Max) { this.edtVa3PhaseReset.Text = (Convert.ToDouble(this.edtVa3PhaseReset.Text) % 360).ToString(); }
                // Below Va3_Phase.Min, % -360 keeps the sign, so -725 becomes -5.
                if (Convert.ToDouble(this.edtVa3PhaseReset.Text) < Frame.FragList[0].Va3_Phase.Min) { this.edtVa3PhaseReset.Text = (Convert.ToDouble(this.edtVa3PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVa3FreqReset)
            {
                #region Voltage A3 Freq Reset ---------------------------------------------------
                // Va3 reset frequency is clamped to Va3_Frequency, and the Max test sees any value
                // the Min clamp wrote.
                if (changeToNumber(this.edtVa3FreqReset.Text, this.spVa3FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Va3_Frequency.Min) { this.edtVa3FreqReset.Text = Frame.FragList[0].Va3_Frequency.Min.ToString(); this.spVa3FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtVa3FreqReset.Text, this.spVa3FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Va3_Frequency.Max) { this.edtVa3FreqReset.Text = Frame.FragList[0].Va3_Frequency.Max.ToString(); this.spVa3FreqResetUnit.SetSelection(1); }

                // Normalised against "Hz" after both clamps.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVa3FreqReset.Text, this.spVa3FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtVa3FreqReset.Text = output.Item1;
                this.spVa3FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset is called with the Va3 reset field and spinner after the final
                // values are set.
                setFreqReset(entry, this.spVa3FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtVb1AmpReset)
            {
                #region Voltage B1 Amp Reset -------------------------------------------------
                // Vb1 reset amplitude reverts to Frame.FragReset.Vb1AmplitudeDoub through load
                // when outside Vb1_Amplitude.
                if (changeToNumber(this.edtVb1AmpReset.Text, this.spVb1AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Vb1_Amplitude.Min || changeToNumber(this.edtVb1AmpReset.Text, this.spVb1AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Vb1_Amplitude.Max) { load(edtVb1AmpReset, spVb1AmpResetUnit, Frame.FragReset.Vb1AmplitudeDoub, "V"); }

                // Normalised against "V" like the other voltage amplitudes.
                Tuple<string, int> output = correctNumberAndUnit(this.edtVb1AmpReset.Text, this.spVb1AmpResetUnit.SelectedItemPosition, "V");

                this.edtVb1AmpReset.Text = output.Item1;
                this.spVb1AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtVb1PhaseReset)
            {
                #region Voltage B1 Phase Reset -------------------------------------------------
                // Vb1 reset phase uses the Vb1_Phase limits and a single % 360 wrap above Max.
                if (Convert.ToDouble(this.edtVb1PhaseReset.Text) > Frame.FragList[0].Vb1_Phase.Max) { this.edtVb1PhaseReset.Text = (Convert.ToDouble(this.edtVb1PhaseReset.Text) % 360).ToString(); }
                // Below Vb1_Phase.Min the value is wrapped with % -360 and written back as text.
                if (Convert.ToDouble(this.edtVb1PhaseReset.Text) < Frame.FragList[0].Vb1_Phase.Min) { this.edtVb1PhaseReset.Text = (Convert.ToDouble(this.edtVb1PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtVb1FreqReset)
            {
                #region Voltage B1 Freq Reset ---------------------------------------------------
                // Vb1 reset frequency is clamped to Vb1_Frequency, and the clamped limit is
                // written at position 1.
                if (changeToNumber(this.edtVb1FreqReset.Text, this.spVb1FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Vb1_Frequency.Min) { this.edtVb1FreqReset.Text = Frame.FragList[0].Vb1_Frequency.Min.ToString(); this.spVb1FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtVb1FreqReset.Text, this.spVb1FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Vb1_Frequency.Max) { this.edtVb1FreqReset.Text = Frame.FragList[0].Vb1_Frequency.Max.ToString(); this.spVb1FreqResetUnit.SetSelection(1); }

                // The clamped or typed value is normalised with "Hz".
                Tuple<string, int> output = correctNumberAndUnit(this.edtVb1FreqReset.Text, this.spVb1FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtVb1FreqReset.Text = output.Item1;
                this.spVb1FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset gets the Vb1 reset field and spinner once they are final.
                setFreqReset(entry, this.spVb1FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtIa1AmpReset)
            {
                #region Current A1 Amp Reset ---------------------------------------------------
                // Ia1 reset amplitude is restored from Frame.FragReset.Ia1AmplitudeDoub with unit
                // "A" when outside Ia1_Amplitude.
                if (changeToNumber(this.edtIa1AmpReset.Text, this.spIa1AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia1_Amplitude.Min || changeToNumber(this.edtIa1AmpReset.Text, this.spIa1AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia1_Amplitude.Max) { load(edtIa1AmpReset, spIa1AmpResetUnit, Frame.FragReset.Ia1AmplitudeDoub, "A"); }

                // Normalised against "A" after any restore.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa1AmpReset.Text, this.spIa1AmpResetUnit.SelectedItemPosition, "A");

                this.edtIa1AmpReset.Text = output.Item1;
                this.spIa1AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIa1PhaseReset)
            {
                #region Current A1 Phase Reset -------------------------------------------------
                // Ia1 reset phase is compared with Ia1_Phase, without a unit, and wrapped once by
                // 360 above Max.
                if (Convert.ToDouble(this.edtIa1PhaseReset.Text) > Frame.FragList[0].Ia1_Phase.Max) { this.edtIa1PhaseReset.Text = (Convert.ToDouble(this.edtIa1PhaseReset.Text) % 360).ToString(); }
                // Below Ia1_Phase.Min, % -360 gives -40 for -400.
                if (Convert.ToDouble(this.edtIa1PhaseReset.Text) < Frame.FragList[0].Ia1_Phase.Min) { this.edtIa1PhaseReset.Text = (Convert.ToDouble(this.edtIa1PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIa1FreqReset)
            {
                #region Current A1 Freq Reset ---------------------------------------------------
                // Ia1 reset frequency is clamped to Ia1_Frequency at spinner position 1.
                if (changeToNumber(this.edtIa1FreqReset.Text, this.spIa1FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia1_Frequency.Min) { this.edtIa1FreqReset.Text = Frame.FragList[0].Ia1_Frequency.Min.ToString(); this.spIa1FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtIa1FreqReset.Text, this.spIa1FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia1_Frequency.Max) { this.edtIa1FreqReset.Text = Frame.FragList[0].Ia1_Frequency.Max.ToString(); this.spIa1FreqResetUnit.SetSelection(1); }

                // "Hz" normalisation follows both clamp tests.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa1FreqReset.Text, this.spIa1FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtIa1FreqReset.Text = output.Item1;
                this.spIa1FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset receives the Ia1 reset field and spinner after write-back.
                setFreqReset(entry, this.spIa1FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtIa2AmpReset)
            {
                #region Current A2 Amp Reset ---------------------------------------------------
                // Ia2 reset amplitude reverts to Frame.FragReset.Ia2AmplitudeDoub when outside
                // Ia2_Amplitude.
                if (changeToNumber(this.edtIa2AmpReset.Text, this.spIa2AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia2_Amplitude.Min || changeToNumber(this.edtIa2AmpReset.Text, this.spIa2AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia2_Amplitude.Max) { load(edtIa2AmpReset, spIa2AmpResetUnit, Frame.FragReset.Ia2AmplitudeDoub, "A"); }

                // Normalised against "A" after the range test.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa2AmpReset.Text, this.spIa2AmpResetUnit.SelectedItemPosition, "A");

                this.edtIa2AmpReset.Text = output.Item1;
                this.spIa2AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIa2PhaseReset)
            {
                #region Current A2 Phase Reset -------------------------------------------------
                // Ia2 reset phase shares the Ia2_Phase limits with the step phase. Above Max, 725
                // becomes 5.
                if (Convert.ToDouble(this.edtIa2PhaseReset.Text) > Frame.FragList[0].Ia2_Phase.Max) { this.edtIa2PhaseReset.Text = (Convert.ToDouble(this.edtIa2PhaseReset.Text) % 360).ToString(); }
                // Below Min the value wraps with % -360 and keeps its sign.
                if (Convert.ToDouble(this.edtIa2PhaseReset.Text) < Frame.FragList[0].Ia2_Phase.Min) { this.edtIa2PhaseReset.Text = (Convert.ToDouble(this.edtIa2PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIa2FreqReset)
            {
                #region Current A2 Freq Reset ---------------------------------------------------
                // Ia2 reset frequency is clamped to Ia2_Frequency, and the Max test re-reads the
                // fields.
                if (changeToNumber(this.edtIa2FreqReset.Text, this.spIa2FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia2_Frequency.Min) { this.edtIa2FreqReset.Text = Frame.FragList[0].Ia2_Frequency.Min.ToString(); this.spIa2FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtIa2FreqReset.Text, this.spIa2FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia2_Frequency.Max) { this.edtIa2FreqReset.Text = Frame.FragList[0].Ia2_Frequency.Max.ToString(); this.spIa2FreqResetUnit.SetSelection(1); }

                // Normalised against "Hz" before write-back.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa2FreqReset.Text, this.spIa2FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtIa2FreqReset.Text = output.Item1;
                this.spIa2FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset is the last call for the Ia2 reset frequency before SaveData.
                setFreqReset(entry, this.spIa2FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtIa3AmpReset)
            {
                #region Current A3 Amp Reset ---------------------------------------------------
                // Ia3 reset amplitude is restored from Frame.FragReset.Ia3AmplitudeDoub when
                // outside Ia3_Amplitude. Values on the limits are kept.
                if (changeToNumber(this.edtIa3AmpReset.Text, this.spIa3AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia3_Amplitude.Min || changeToNumber(this.edtIa3AmpReset.Text, this.spIa3AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia3_Amplitude.Max) { load(edtIa3AmpReset, spIa3AmpResetUnit, Frame.FragReset.Ia3AmplitudeDoub, "A"); }

                // Normalisation with "A" runs on the typed or restored value.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa3AmpReset.Text, this.spIa3AmpResetUnit.SelectedItemPosition, "A");

                this.edtIa3AmpReset.Text = output.Item1;
                this.spIa3AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIa3PhaseReset)
            {
                #region Current A3 Phase Reset -------------------------------------------------
                // Ia3 reset phase is tested against Ia3_Phase and wrapped once by % 360.
                if (Convert.ToDouble(this.edtIa3PhaseReset.Text) > Frame.FragList[0].Ia3_Phase.Max) { this.edtIa3PhaseReset.Text = (Convert.ToDouble(this.edtIa3PhaseReset.Text) % 360).ToString(); }
                // Below Ia3_Phase.Min, % -360 turns -725 into -5.
                if (Convert.ToDouble(this.edtIa3PhaseReset.Text) < Frame.FragList[0].Ia3_Phase.Min) { this.edtIa3PhaseReset.Text = (Convert.ToDouble(this.edtIa3PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIa3FreqReset)
            {
                #region Current A3 Freq Reset ---------------------------------------------------
                // Ia3 reset frequency is clamped to Ia3_Frequency at spinner position 1.
                if (changeToNumber(this.edtIa3FreqReset.Text, this.spIa3FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ia3_Frequency.Min) { this.edtIa3FreqReset.Text = Frame.FragList[0].Ia3_Frequency.Min.ToString(); this.spIa3FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtIa3FreqReset.Text, this.spIa3FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ia3_Frequency.Max) { this.edtIa3FreqReset.Text = Frame.FragList[0].Ia3_Frequency.Max.ToString(); this.spIa3FreqResetUnit.SetSelection(1); }

                // The pair is normalised with "Hz" after both clamps.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIa3FreqReset.Text, this.spIa3FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtIa3FreqReset.Text = output.Item1;
                this.spIa3FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset gets the Ia3 reset field and spinner after the final pair is
                // written.
                setFreqReset(entry, this.spIa3FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtIb1AmpReset)
            {
                #region Current B1 Amp Reset ---------------------------------------------------
                // Ib1 reset amplitude reverts to Frame.FragReset.Ib1AmplitudeDoub with unit "A"
                // when outside Ib1_Amplitude.
                if (changeToNumber(this.edtIb1AmpReset.Text, this.spIb1AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib1_Amplitude.Min || changeToNumber(this.edtIb1AmpReset.Text, this.spIb1AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib1_Amplitude.Max) { load(edtIb1AmpReset, spIb1AmpResetUnit, Frame.FragReset.Ib1AmplitudeDoub, "A"); }

                // Normalised against "A" after any restore.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb1AmpReset.Text, this.spIb1AmpResetUnit.SelectedItemPosition, "A");

                this.edtIb1AmpReset.Text = output.Item1;
                this.spIb1AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIb1PhaseReset)
            {
                #region Current B1 Phase Reset -------------------------------------------------
                // Ib1 reset phase uses the Ib1_Phase limits and a single 360 wrap above Max.
                if (Convert.ToDouble(this.edtIb1PhaseReset.Text) > Frame.FragList[0].Ib1_Phase.Max) { this.edtIb1PhaseReset.Text = (Convert.ToDouble(this.edtIb1PhaseReset.Text) % 360).ToString(); }
                // Below Ib1_Phase.Min the value wraps with % -360, so -400 becomes -40.
                if (Convert.ToDouble(this.edtIb1PhaseReset.Text) < Frame.FragList[0].Ib1_Phase.Min) { this.edtIb1PhaseReset.Text = (Convert.ToDouble(this.edtIb1PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIb1FreqReset)
            {
                #region Current B1 Freq Reset ---------------------------------------------------
                // Ib1 reset frequency is clamped to Ib1_Frequency, and the clamped value is shown
                // at position 1.
                if (changeToNumber(this.edtIb1FreqReset.Text, this.spIb1FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib1_Frequency.Min) { this.edtIb1FreqReset.Text = Frame.FragList[0].Ib1_Frequency.Min.ToString(); this.spIb1FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtIb1FreqReset.Text, this.spIb1FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib1_Frequency.Max) { this.edtIb1FreqReset.Text = Frame.FragList[0].Ib1_Frequency.Max.ToString(); this.spIb1FreqResetUnit.SetSelection(1); }

                // "Hz" normalisation follows the clamps.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb1FreqReset.Text, this.spIb1FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtIb1FreqReset.Text = output.Item1;
                this.spIb1FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset receives the Ib1 reset field and spinner as the branch's last step.
                setFreqReset(entry, this.spIb1FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtIb2AmpReset)
            {
                #region Current B2 Amp Reset ---------------------------------------------------
                // Ib2 reset amplitude is restored from Frame.FragReset.Ib2AmplitudeDoub when
                // outside Ib2_Amplitude.
                if (changeToNumber(this.edtIb2AmpReset.Text, this.spIb2AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib2_Amplitude.Min || changeToNumber(this.edtIb2AmpReset.Text, this.spIb2AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib2_Amplitude.Max) { load(edtIb2AmpReset, spIb2AmpResetUnit, Frame.FragReset.Ib2AmplitudeDoub, "A"); }

                // Normalised against "A" after the range test and any restore.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb2AmpReset.Text, this.spIb2AmpResetUnit.SelectedItemPosition, "A");

                this.edtIb2AmpReset.Text = output.Item1;
                this.spIb2AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIb2PhaseReset)
            {
                #region Current B2 Phase Reset -------------------------------------------------
                // Ib2 reset phase is compared with Ib2_Phase and wrapped once by % 360 above Max.
                if (Convert.ToDouble(this.edtIb2PhaseReset.Text) > Frame.FragList[0].Ib2_Phase.Max) { this.edtIb2PhaseReset.Text = (Convert.ToDouble(this.edtIb2PhaseReset.Text) % 360).ToString(); }
                // Below Ib2_Phase.Min, % -360 keeps the result negative.
                if (Convert.ToDouble(this.edtIb2PhaseReset.Text) < Frame.FragList[0].Ib2_Phase.Min) { this.edtIb2PhaseReset.Text = (Convert.ToDouble(this.edtIb2PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIb2FreqReset)
            {
                #region Current B2 Freq Reset ---------------------------------------------------
                // Ib2 reset frequency is clamped to Ib2_Frequency at spinner position 1.
                if (changeToNumber(this.edtIb2FreqReset.Text, this.spIb2FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib2_Frequency.Min) { this.edtIb2FreqReset.Text = Frame.FragList[0].Ib2_Frequency.Min.ToString(); this.spIb2FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtIb2FreqReset.Text, this.spIb2FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib2_Frequency.Max) { this.edtIb2FreqReset.Text = Frame.FragList[0].Ib2_Frequency.Max.ToString(); this.spIb2FreqResetUnit.SetSelection(1); }

                // Normalised against "Hz" after both clamps.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb2FreqReset.Text, this.spIb2FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtIb2FreqReset.Text = output.Item1;
                this.spIb2FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset gets the Ib2 reset field and spinner after write-back.
                setFreqReset(entry, this.spIb2FreqResetUnit);
                #endregion
            }
            else if (entry == this.edtIb3AmpReset)
            {
                #region Current B3 Amp Reset ---------------------------------------------------
                // Ib3 reset amplitude reverts to Frame.FragReset.Ib3AmplitudeDoub through load
                // when outside Ib3_Amplitude.
                if (changeToNumber(this.edtIb3AmpReset.Text, this.spIb3AmpResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib3_Amplitude.Min || changeToNumber(this.edtIb3AmpReset.Text, this.spIb3AmpResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib3_Amplitude.Max) { load(edtIb3AmpReset, spIb3AmpResetUnit, Frame.FragReset.Ib3AmplitudeDoub, "A"); }

                // Normalisation with "A" follows the range test and any restore.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb3AmpReset.Text, this.spIb3AmpResetUnit.SelectedItemPosition, "A");

                this.edtIb3AmpReset.Text = output.Item1;
                this.spIb3AmpResetUnit.SetSelection(output.Item2);
                #endregion
            }
            else if (entry == this.edtIb3PhaseReset)
            {
                #region Current B3 Phase Reset ---------------------------------------------------
                // Ib3 reset phase uses the Ib3_Phase limits. Above Max, 725 becomes 5.
                if (Convert.ToDouble(this.edtIb3PhaseReset.Text) > Frame.FragList[0].Ib3_Phase.Max) { this.edtIb3PhaseReset.Text = (Convert.ToDouble(this.edtIb3PhaseReset.Text) % 360).ToString(); }
                // Below Ib3_Phase.Min the value wraps with % -360, so -725 becomes -5.
                if (Convert.ToDouble(this.edtIb3PhaseReset.Text) < Frame.FragList[0].Ib3_Phase.Min) { this.edtIb3PhaseReset.Text = (Convert.ToDouble(this.edtIb3PhaseReset.Text) % -360).ToString(); }
                #endregion
            }
            else if (entry == this.edtIb3FreqReset)
            {
                #region Current B3 Freq Reset ---------------------------------------------------
                // Ib3 reset frequency is clamped to Ib3_Frequency. The Max test sees any value the
                // Min clamp wrote.
                if (changeToNumber(this.edtIb3FreqReset.Text, this.spIb3FreqResetUnit.SelectedItem.ToString()) < Frame.FragList[0].Ib3_Frequency.Min) { this.edtIb3FreqReset.Text = Frame.FragList[0].Ib3_Frequency.Min.ToString(); this.spIb3FreqResetUnit.SetSelection(1); }
                if (changeToNumber(this.edtIb3FreqReset.Text, this.spIb3FreqResetUnit.SelectedItem.ToString()) > Frame.FragList[0].Ib3_Frequency.Max) { this.edtIb3FreqReset.Text = Frame.FragList[0].Ib3_Frequency.Max.ToString(); this.spIb3FreqResetUnit.SetSelection(1); }

                // Normalised against "Hz" after both clamp tests.
                Tuple<string, int> output = correctNumberAndUnit(this.edtIb3FreqReset.Text, this.spIb3FreqResetUnit.SelectedItemPosition, "Hz");

                this.edtIb3FreqReset.Text = output.Item1;
                this.spIb3FreqResetUnit.SetSelection(output.Item2);

                // setFreqReset is the final call for the Ib3 reset frequency before SaveData.
                setFreqReset(entry, this.spIb3FreqResetUnit);
                #endregion
            }

            SaveData();
        }

    }
}
