/*
 * Lets the user edit the current sequencer frame in a bottom-sheet dialog, always reaching it as
 * OwnerController.TestNear.FrameList[CurrentFrameIndex]. Edited transient entries are committed,
 * saved, pushed to the frame's OriginalComtrade signals and announced to the owner controller.
 * Frequency setters parse an entry and its unit spinner through changeToNumber, write the result
 * into one frame section, set checkIndexSpinner to 1 and call LoadData to refresh the views. In
 * the other direction, load uses convertDataTONumberUnit to split a stored double into display
 * text and a spinner index, and correctNumberAndUnit renormalizes an edited number against its
 * index. The remaining handlers keep the And/Or radio pair and the three termination checkboxes
 * consistent.
 */
using System;
using LorroVan.AMProSequencer;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using static QuareLia.DataManager.Trigger;
using Android.Runtime;
using QuareLia.DataManager;
using Android.Content.Res;
using LorroVan.General;
using QuareLia;
using Android.App;
using LorroVan;
using LorroVan.Master;
using Android.Support.Design.Widget;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// Commits a transient-frame entry when editing ends: unusable text is rolled back, data is
        /// saved, the matching signal is updated, and a change is announced only if the text
        /// differs from the Tag.
        /// </summary>
        void Update_TransientEntries(EditText entry)
        {
            // Blank text, "-" or "." is replaced by the Tag's text, which also makes the change
            // test at the end false, so no change event is raised for a rolled-back entry.
            if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
            {
                entry.Text = entry.Tag + "";
            }
            // SaveData is called on every commit, including the case where the text was just
            // restored from the Tag.
            SaveData();


            // The Va1, Va2, Va3 and Vb1 boxes map to signal indices 0 to 3 and Ia1 to Ib3 map to 6
            // to 11, so indices 4 and 5 are never updated here; an entry outside these thirty
            // boxes reaches none of the calls.
            if (entry == edtVa1Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(0);          
            else if (entry == edtVa2Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(1);
            else if (entry == edtVa3Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(2);
            else if (entry == edtVb1Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(3);
            else if (entry == edtIa1Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(6);
            else if (entry == edtIa2Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(7);
            else if (entry == edtIa3Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(8);
            else if (entry == edtIb1Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(9);
            else if (entry == edtIb2Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(10);
            else if (entry == edtIb3Scale) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSignalScale(11);
            else if (entry == edtVa1PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(0);
            else if (entry == edtVa2PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(1);
            else if (entry == edtVa3PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(2);
            else if (entry == edtVb1PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(3);
            else if (entry == edtIa1PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(6);
            else if (entry == edtIa2PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(7);
            else if (entry == edtIa3PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(8);
            else if (entry == edtIb1PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(9);
            else if (entry == edtIb2PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(10);
            else if (entry == edtIb3PrimaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdatePrimaryValue(11);
            else if (entry == edtVa1SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(0);
            else if (entry == edtVa2SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(1);
            else if (entry == edtVa3SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(2);
            else if (entry == edtVb1SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(3);
            else if (entry == edtIa1SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(6);
            else if (entry == edtIa2SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(7);
            else if (entry == edtIa3SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(8);
            else if (entry == edtIb1SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(9);
            else if (entry == edtIb2SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(10);
            else if (entry == edtIb3SecondaryFactor) OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.UpdateSecondaryValue(11);

            // The test compares strings, so "50" against a Tag of "50.0" counts as a change; the
            // transient values are then reapplied and the owner is told of a Transient change with
            // this fragment as Tag1.
            if (entry.Text != entry.Tag + "")
            {
                ApplyChangedValuesOfTransient();
                OwnerController.OnControllerChanged(new OnControllerChangeEventArgs {Tag1=this, Type= ControllerChangeTypes.Transient});
            }

        }

        /// for frequency
        public void setFreqBase(EditText entry, Spinner spinner)//فرکانس پایه
        {
            // The base frequency is applied only when frequencies are linked and the frame is not
            // Transient; otherwise the entry is left without effect.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient)
            {
                // The text and the spinner's selected label become one value, e.g. "50" with "Hz"
                // gives 50 because "H" is not a known prefix; if SelectedItem is null the label is
                // "" and the factor is 1.
                OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Set_Frequency(changeToNumber(entry.Text, spinner.SelectedItem + ""));
                checkIndexSpinner = 1;
                LoadData();
            }
        }
        /// <summary>
        /// Copies one delta frequency to all ten channels. This applies only when frequencies are
        /// linked and the frame is not Transient.
        /// </summary>
        public void setFreqDelta(EditText entry, Spinner spinner)
        {
            // The chained assignment evaluates changeToNumber once and assigns the same double
            // right to left, so if the text fails to parse the exception is thrown before any
            // FragDelta field changes.
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient
                && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient)
            {
                OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Va3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Vb1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ia3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragDelta.Ib3FrequencyDoub =
                    changeToNumber(entry.Text, spinner.SelectedItem + "");
                checkIndexSpinner = 1;
                LoadData();




            }
        }
        /// <summary>
        /// Final-state counterpart of setFreqDelta: the same gating, with the converted value
        /// written to every FragFinal frequency before LoadData refreshes the views.
        /// </summary>
        public void setFreqFinal(EditText entry, Spinner spinner)
        {
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient
                && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient)
            {
                OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Va3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Vb1FrequencyDoub =

                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ia3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragFinal.Ib3FrequencyDoub =
                    changeToNumber(entry.Text, spinner.SelectedItem + "");
                checkIndexSpinner = 1;
                LoadData();



            }
        }
        /// <summary>
        /// Reset-state counterpart of setFreqDelta, writing the one converted value into every
        /// FragReset frequency.
        /// </summary>
        public void setFreqReset(EditText entry, Spinner spinner)
        {
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient
                && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient)
            {
                OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Va3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Vb1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ia3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.Ib3FrequencyDoub =
                    changeToNumber(entry.Text, spinner.SelectedItem + "");
                checkIndexSpinner = 1;
                LoadData();


            }
        }
        /// <summary>
        /// Offset-state counterpart; with frequencies unlinked or a Transient frame, the entry is
        /// ignored and LoadData is not called.
        /// </summary>
        public void setFreqOffset(EditText entry, Spinner spinner)
        {
            if (OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient
                && OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient)
            {
                OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Va3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Vb1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ia3FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib1FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib2FrequencyDoub =
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].FragOffset.Ib3FrequencyDoub =
                    changeToNumber(entry.Text, spinner.SelectedItem + "");
                checkIndexSpinner = 1;
                LoadData();
            }
        }



        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the Done IME action is acted on; any other action does nothing in this handler.
            if (e.ActionId == ImeAction.Done)
            {
                // Focus is cleared first so the box stops editing, then the soft keyboard is
                // hidden using that box's window token.
                EditText v = (EditText)sender;
                v.ClearFocus();

                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(v.WindowToken, 0);
            }
        }

        /// <summary>
        /// Shows a stored double as number text plus a unit spinner selection, e.g. 2500 with "Hz"
        /// puts "2.5" in the box and selects index 2.
        /// </summary>
        private void load(EditText entry, Spinner label, double value, string unit)
        {
            Tuple<string, int> numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = numberAndUnit.Item1;
            label.SetSelection(numberAndUnit.Item2);
        }
        /// Solve formula Factor Scale Primary Secondary  to seperate number and unit
        public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
        {
            // Position starts at 1 for Hz and 2 for s, V, A and Ω, and unitCount bounds the loop;
            // any other unit string leaves both at 0, so only one scaling pass runs and the index
            // starts at 0.
            int Position = 0;
            int unitCount = 0;
            if (unit == "s")
            {
                unitCount = 4;
                Position = 2;
            }
            else if (unit == "V")
            {
                unitCount = 3;
                Position = 2;
            }
            else if (unit == "Hz")
            {
                unitCount = 3;
                Position = 1;
            }
            else if (unit == "A")
            {
                unitCount = 3;
                Position = 2;
            }
            else if (unit == "Ω")
            {
                unitCount = 4;
                Position = 2;
            }
            // The loop runs unitCount+1 passes, which caps how many prefix steps a value can
            // shift.
            for (int i = 0; i <= unitCount; i++)
            {
                // Example: 0.05 with "V" starts at Position 2; the first pass multiplies to 50 and
                // drops Position to 1, later passes change nothing, so ("50", 1) is returned.
                if (Math.Abs(Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
                    Position++;
                }
                // Only positive fractions are scaled up; zero and values between -1 and 0 stay as
                // they are. After a divide the value is at least 1, so both branches never fire in
                // the same pass.
                if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber)  *1000; 
                    Position--;
                }
            }
            return Tuple.Create(EntryNumber.ToString(), Position);
        }
        /// base each unit for mirror  
        public double changeToNumber(string EntryNumber, string Entryunit)
        {
            // Only the first character of a label longer than one character is read as a prefix,
            // so "kHz" gives "k" and "mV" gives "m"; a one-character label such as "V" or "s"
            // means no prefix.
            if (Entryunit.Length > 1)
            {
                Entryunit = Entryunit.Substring(0, 1);
            }
            else
                Entryunit = "";
            double factor;
            switch (Entryunit)
            {
                case "µ":
                    factor = 0.000001;
                    break;
                case "m":
                    factor = 0.001;
                    break;
                case "":
                    factor = 1;
                    break;
                case "k":
                    factor = 1000;
                    break;
                // Any other first character, such as "H" from a plain "Hz" label, multiplies by 1.
                default:
                    factor = 1;
                    break;
            }

            if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == "." || EntryNumber == "-.") EntryNumber = "0";
            return Convert.ToDouble(EntryNumber) * factor;
        }
        /// solve problems set bigger number on each edit when change unit 

        public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {


            // Moves an edited number between unit indices so it stays in the range from 1 to below
            // 1000 while position stays from 0 to unitCount-1; EntryNumber must parse as a double.
            int unitCount = 0;
            if (BaseUnit == "s")
                unitCount = 4;
            else if (BaseUnit == "V")
                unitCount = 3;
            else if (BaseUnit == "Hz")
                unitCount = 3;
            else if (BaseUnit == "A")
                unitCount = 3;
            else if (BaseUnit == "Ω")
                unitCount = 4;
            for (int i = 0; i <= unitCount; i++)
            {
                // Example: "1500" at position 1 for "V" (unitCount 3) becomes "1.50" at position
                // 2; the same text already at position 2 has no room above, so the Tag's text is
                // used instead.
                if (Math.Abs(Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    // A value cannot go above index unitCount-1. Past that, the entry's stored
                    // Tag text is restored and scaling stops.
                    if (position < unitCount - 1)
                    {
                        // "F2" rounds to two decimals, so "1234.5" becomes "1.23" and the dropped
                        // digits are lost for later passes.
                        EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position++;
                    }

                    else
                    {
                        // This reads the class's entry field rather than a parameter, so it
                        // restores whatever box that field refers to at the moment; the break also
                        // skips the small-value check below.
                        EntryNumber = entry.Tag + "";
                        break;
                    }
                }
                // Zero passes this test too. Example: "0" at position 2 for "V" becomes "0.00" at
                // 1, then "0.00" at 0, then falls to the else branch and returns ("0", 2).
                if (Math.Abs(Convert.ToDouble(EntryNumber)) < 1)
                {
                    if (position > 0)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position--;
                    }
                    else
                    {
                        // At index 0 a value below 1 cannot move further down, so it becomes "0"
                        // and the position goes back to the per-unit start; an unknown BaseUnit
                        // keeps position 0.
                        EntryNumber = "0";
                        switch (BaseUnit)
                        {
                            case "s":
                                position = 2;
                                break;
                            case "V":
                                position = 2;
                                break;
                            case "Hz":
                                position = 1;
                                break;
                            case "A":
                                position = 2;
                                break;
                            case "Ω":
                                position = 2;
                                break;
                        }
                        break;
                    }
                }

            }
            // The text returned is the input unchanged, an "F2" string, the Tag's text or "0".
            return Tuple.Create(EntryNumber, position);
        }
        private void RbAnd_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // Unchecking rbOr can raise the Or handler, whose unchecked branch checks rbAnd,
                // which is already checked, and sets And, so both handlers agree and the state
                // settles.
                rbOr.Checked = false;

                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic = TriggerLogics.And;
            }
            else
            {
                // Clearing And forces Or on, so exactly one of the pair stays checked and Logic
                // matches it.
                rbOr.Checked = true;
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic = TriggerLogics.Or;

            }
        }

        private void RbOr_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // Mirror of the And handler: checking Or clears And, and the And handler's
                // unchecked branch leaves Logic at Or.
                rbAnd.Checked = false;
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic = TriggerLogics.Or;

            }
            else
            {
                // Clearing Or forces And back on, keeping one of the two checked.
                rbAnd.Checked = true;
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.Logic = TriggerLogics.And;

            }
        }
        void ChBinaryTrigger_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var obj = sender as CheckBox;
            if (obj.Checked == true)
            {
                // A checked binary trigger shows the trigger-logic card.
                crdTriggerLoggic.Visibility = ViewStates.Visible;

            }
            else
            {
                // At least one of binary trigger, timeout and space key press must stay checked:
                // clearing the last one checks it again, which can raise this handler through its
                // checked branch.
                if (chTimeOut.Checked == false && chSpaceKeyPress.Checked == false)
                {
                    obj.Checked = true;
                    crdTriggerLoggic.Visibility = ViewStates.Visible;

                }
                else
                {
                    crdTriggerLoggic.Visibility = ViewStates.Gone;

                }
            }

            // SetStateTerminationType runs after every change, including when the box was forced
            // back on.
            SetStateTerminationType();
        }

        void ChTimeOut_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var obj = sender as CheckBox;
            if (obj.Checked == true)
            {
                // A checked timeout enables its value box and unit spinner.
                edtTimeOut.Enabled = true;
                spTimeOutUnit.Enabled = true;

            }
            else
            {
                // The same at-least-one rule applies; a forced re-check keeps the timeout controls
                // enabled.
                if (chBinaryTrigger.Checked == false && chSpaceKeyPress.Checked == false)
                {
                    obj.Checked = true;
                    edtTimeOut.Enabled = true;
                    spTimeOutUnit.Enabled = true;
                }
                else
                {
                    edtTimeOut.Enabled = false;
                    spTimeOutUnit.Enabled = false;
                }
            }
            // The termination type is recomputed whichever branch ran.
            SetStateTerminationType();
        }

        void ChSpaceKeyPress_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var obj = sender as CheckBox;
            // Space key press has no views to toggle; its handler only enforces the at-least-one
            // rule.
            if (obj.Checked == false)
            {
                if (chBinaryTrigger.Checked == false && chTimeOut.Checked == false)
                {
                    obj.Checked = true;
                }
            }
            // As with the other two boxes, the termination type is refreshed on every change.
            SetStateTerminationType();
        }

    }
}
