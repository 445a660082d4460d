/*
 * Lets the user edit one step of a sequencer table. It converts stored base-unit values into a
 * number plus a unit-prefix spinner position, and converts typed text plus the selected unit label
 * back into a base-unit double. It also locks and unlocks the table's controls, resets the
 * binary-input indicators, and redraws the termination-trigger buttons from the current step's
 * termination setting and type. Every step lookup goes through CurrentFrameIndex into the
 * controller's TestNear.FrameList, so that index must point at a valid frame before any of these
 * methods runs. UpdateView keeps the IsTimeOut, IsHand and IsBinaryTrigger flags in step with the
 * current frame.
 */
using Android.Views;
using System;
using LorroVan;
using LorroVan.AMProSequencer;
using QuareLia;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views.Animations;
using Android.Views.InputMethods;
using QuareLia.Arithmetic;
using Android.Widget;
using Android.Support.V4.Content;
using PelsaTro.SRC.Activities.Splash;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener, AdapterView.IOnItemSelectedListener
    {
        #region Method
        /// <summary>
        /// Writes a frequency only when the step's main fragment has IsLinkFrequency set and the
        /// step is not Transient; otherwise the typed value is dropped with no feedback.
        /// changeToNumber scales the text by the prefix of the selected spinner label, and LoadData
        /// is then called after the write.
        /// </summary>
        public void setFreq(EditText entry, Spinner spinner)
        {
            if (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency && SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].Type != FrameType.Transient)
            {
                SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.Set_Frequency(changeToNumber(entry.Text, spinner.SelectedItem.ToString()));
                LoadData();
            }
        }
        /// <summary>
        /// Reacts only to the keyboard's Done action, and every other editor action is ignored. The
        /// field first loses focus, then the soft keyboard is hidden using that field's window
        /// token.
        /// </summary>
        public void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                EditText senderEp = (EditText)sender;
                senderEp.ClearFocus();
                var inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(senderEp.WindowToken,0);
            }
        }
         /// <summary>
         /// Locks every editable control of the step: state buttons, amplitude, phase and frequency
         /// entries with their unit spinners, timeout entry and unit, binary outputs, trigger
         /// buttons and state type. The binary-input indicators and the timeout row's visibility
         /// are left unchanged. EnableAll is the counterpart.
         /// </summary>
         public void DisableAll()
        {
            imgInsertState.Enabled = false;
            imgRemoveState.Enabled = false;
            imgPrimaryValue.Enabled = false;
            imgSecondaryValue.Enabled = false;
            edtVa1Amp.Enabled = false;
            edtVa2Amp.Enabled = false;
            edtVa3Amp.Enabled = false;
            edtVb1Amp.Enabled = false;
            edtIa1Amp.Enabled = false;
            edtIa2Amp.Enabled = false;
            edtIa3Amp.Enabled = false;
            edtIb1Amp.Enabled = false;
            edtIb2Amp.Enabled = false;
            edtIb3Amp.Enabled = false;
            edtVa1Phase.Enabled = false;
            edtVa2Phase.Enabled = false;
            edtVa3Phase.Enabled = false;
            edtVb1Phase.Enabled = false;
            edtIa1Phase.Enabled = false;
            edtIa2Phase.Enabled = false;
            edtIa3Phase.Enabled = false;
            edtIb1Phase.Enabled = false;
            edtIb2Phase.Enabled = false;
            edtIb3Phase.Enabled = false;
            edtVa1Freq.Enabled = false;
            edtVa2Freq.Enabled = false;
            edtVa3Freq.Enabled = false;
            edtVb1Freq.Enabled = false;
            edtIa1Freq.Enabled = false;
            edtIa2Freq.Enabled = false;
            edtIa3Freq.Enabled = false;
            edtIb1Freq.Enabled = false;
            edtIb2Freq.Enabled = false;
            edtIb3Freq.Enabled = false;
            spVa1AmpUnit.Enabled = false;
            spVa2AmpUnit.Enabled = false;
            spVa3AmpUnit.Enabled = false;
            spVb1AmpUnit.Enabled = false;
            spIa1AmpUnit.Enabled = false;
            spIa2AmpUnit.Enabled = false;
            spIa3AmpUnit.Enabled = false;
            spIb1AmpUnit.Enabled = false;
            spIb2AmpUnit.Enabled = false;
            spIb3AmpUnit.Enabled = false;
            spVa1FreqUnit.Enabled = false;
            spVa2FreqUnit.Enabled = false;
            spVa3FreqUnit.Enabled = false;
            spVb1FreqUnit.Enabled = false;
            spIa1FreqUnit.Enabled = false;
            spIa2FreqUnit.Enabled = false;
            spIa3FreqUnit.Enabled = false;
            spIb1FreqUnit.Enabled = false;
            spIb2FreqUnit.Enabled = false;
            spIb3FreqUnit.Enabled = false;
            edtTimeOut.Enabled = false;
            spTimeOutUnit.Enabled = false;
            lnBinOut1.Enabled = false;
            lnBinOut2.Enabled = false;
            lnBinOut3.Enabled = false;
            lnBinOut4.Enabled = false;
            imgTimeOutTrigger.Enabled = false;
            imgSpaceKeyTrigger.Enabled = false;
            imgBinaryTrigger.Enabled = false;
            spStateType.Enabled = false;
        }
        /// <summary>
        /// Unlocks the same controls that DisableAll locks. The one exception is the timeout entry
        /// and its unit, whose state depends on the current step's type.
        /// </summary>
        public void EnableAll()
        {
            imgInsertState.Enabled = true;
            imgRemoveState.Enabled = true;
            imgPrimaryValue.Enabled = true;
            imgSecondaryValue.Enabled = true;
            edtVa1Amp.Enabled = true;
            edtVa2Amp.Enabled = true;
            edtVa3Amp.Enabled = true;
            edtVb1Amp.Enabled = true;
            edtIa1Amp.Enabled = true;
            edtIa2Amp.Enabled = true;
            edtIa3Amp.Enabled = true;
            edtIb1Amp.Enabled = true;
            edtIb2Amp.Enabled = true;
            edtIb3Amp.Enabled = true;
            edtVa1Phase.Enabled = true;
            edtVa2Phase.Enabled = true;
            edtVa3Phase.Enabled = true;
            edtVb1Phase.Enabled = true;
            edtIa1Phase.Enabled = true;
            edtIa2Phase.Enabled = true;
            edtIa3Phase.Enabled = true;
            edtIb1Phase.Enabled = true;
            edtIb2Phase.Enabled = true;
            edtIb3Phase.Enabled = true;
            edtVa1Freq.Enabled = true;
            edtVa2Freq.Enabled = true;
            edtVa3Freq.Enabled = true;
            edtVb1Freq.Enabled = true;
            edtIa1Freq.Enabled = true;
            edtIa2Freq.Enabled = true;
            edtIa3Freq.Enabled = true;
            edtIb1Freq.Enabled = true;
            edtIb2Freq.Enabled = true;
            edtIb3Freq.Enabled = true;
            spVa1AmpUnit.Enabled = true;
            spVa2AmpUnit.Enabled = true;
            spVa3AmpUnit.Enabled = true;
            spVb1AmpUnit.Enabled = true;
            spIa1AmpUnit.Enabled = true;
            spIa2AmpUnit.Enabled = true;
            spIa3AmpUnit.Enabled = true;
            spIb1AmpUnit.Enabled = true;
            spIb2AmpUnit.Enabled = true;
            spIb3AmpUnit.Enabled = true;
            spVa1FreqUnit.Enabled = true;
            spVa2FreqUnit.Enabled = true;
            spVa3FreqUnit.Enabled = true;
            spVb1FreqUnit.Enabled = true;
            spIa1FreqUnit.Enabled = true;
            spIa2FreqUnit.Enabled = true;
            spIa3FreqUnit.Enabled = true;
            spIb1FreqUnit.Enabled = true;
            spIb2FreqUnit.Enabled = true;
            spIb3FreqUnit.Enabled = true;
            // StepRamp and ContinuousRamp steps always end by timeout (UpdateView forces it on), so the timeout
            // value and its unit stay locked for them.
            if (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.StepRamp|| SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.ContinuousRamp)
            {
                edtTimeOut.Enabled = false;
                spTimeOutUnit.Enabled = false;
            }
            else
            {
                edtTimeOut.Enabled = true;
                spTimeOutUnit.Enabled = true;
            }
           

            lnBinOut1.Enabled = true;
            lnBinOut2.Enabled = true;
            lnBinOut3.Enabled = true;
            lnBinOut4.Enabled = true;
            imgTimeOutTrigger.Enabled = true;
            imgSpaceKeyTrigger.Enabled = true;
            imgBinaryTrigger.Enabled = true;
            spStateType.Enabled = true;

        }
        /// <summary>
        /// Blanks the labels of the eight binary inputs and sets each indicator back to the gray
        /// circle. Enabled state is not changed, so this can be combined with either DisableAll or
        /// EnableAll.
        /// </summary>
        public void ClearAll()
        {
            tvBinInput1.Text = "";
            imgBinInput1.SetBackgroundResource(Resource.Drawable.gray_circle);

            tvBinInput2.Text = "";
            imgBinInput2.SetBackgroundResource(Resource.Drawable.gray_circle);

            tvBinInput3.Text = "";
            imgBinInput3.SetBackgroundResource(Resource.Drawable.gray_circle);

            tvBinInput4.Text = "";
            imgBinInput4.SetBackgroundResource(Resource.Drawable.gray_circle);

            tvBinInput5.Text = "";
            imgBinInput5.SetBackgroundResource(Resource.Drawable.gray_circle);

            tvBinInput6.Text = "";
            imgBinInput6.SetBackgroundResource(Resource.Drawable.gray_circle);

            tvBinInput7.Text = "";
            imgBinInput7.SetBackgroundResource(Resource.Drawable.gray_circle);

            tvBinInput8.Text = "";
            imgBinInput8.SetBackgroundResource(Resource.Drawable.gray_circle);
        }
        /// <summary>
        /// Fills an entry and its unit spinner from a stored base-unit value. The returned position
        /// is used directly as the spinner index, so the spinner's items must be ordered by prefix
        /// with the unprefixed unit at the base position set in convertDataTONumberUnit.
        /// </summary>
        private void load(EditText entry, Spinner label, double value, String unit)
        {
            var numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = numberAndUnit.Item1;
            label.SetSelection(numberAndUnit.Item2);
        }
        /// <summary>
        /// Scales a base-unit value into the range [1, 1000) and returns the display text and
        /// spinner position. The start position is the index of the plain unit: 1 for "Hz" and 2
        /// for "V", "A", "s" and "Ω". Example: 0.005 with "V" is multiplied by 1000 to 5 on the
        /// first pass, so position becomes 1 and the result is ("5", 1). For 25000 "V" the result
        /// is ("25", 3). An unknown unit starts at position 0 with a single pass. Zero and negative
        /// values are never scaled, so they come back as plain text at the base position.
        /// </summary>
        public Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
        {
            int position = 0;
            int unitCount = 0;
            switch (unit)
            {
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
            // Each pass can scale by 1000 at most once in each direction. The number of passes
            // (unitCount + 1) limits how far the prefix can move.
            for (int i = 0; i <= unitCount; i++)
            {
                // Both checks run in the same pass. A value divided here can therefore not drop
                // below 1 in that pass, because dividing something at least 1000 by 1000 leaves at
                // least 1.
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
                    position++;
                }
                if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) * 1000;
                    position--;
                }
            }
            return Tuple.Create(EntryNumber.ToString(), position);
        }
        public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {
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
                default:
                    break;
            }

            for (int i = 0; i <= unitCount; i++)
            {
                // A move up is allowed only while position is below unitCount - 1. For "V"
                // (unitCount 3) that means positions 0 and 1. From the base position 2, for
                // example, 1500 is not scaled; the text is replaced by the string held in
                // entry.Tag and the loop stops.
                if (Math.Abs(Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    if (position < unitCount - 1)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position += 1;
                    }
                    else
                    {
                        EntryNumber = entry.Tag.ToString();
                        break;
                    }

                }
                else if (Math.Abs(Convert.ToDouble(EntryNumber)) < 1)
                {
                    if (position > 0)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position -= 1;
                    }
                    else
                    {
                        EntryNumber = "0";
                        switch (BaseUnit)
                        {
                            case "s":
                                position = 2; break;
                            case "V":
                                position = 2; break;
                            case "Hz":
                                position = 1; break;
                            case "A":
                                position = 2; break;
                            case "Ω":
                                position = 2; break;
                        }
                        break;
                    }
                }
            }
            return Tuple.Create(EntryNumber, position);
        }
        /// <summary>
        /// Turns entry text and a unit label into a base-unit double. Only a label longer than one
        /// character is treated as having a prefix, and that prefix is its first character.
        /// Single-character labels such as "V", "A", "s" or "Ω" get a factor of 1. Example: "12"
        /// with "mA" gives 12 × 1e-3 = 0.012.
        /// </summary>
        public double changeToNumber(string EntryNumber, string Entryunit)
        {
            if (Entryunit.Length > 1)
            {
                Entryunit = Entryunit.Substring(0, 1);
            }
            else
            {
                Entryunit = "";
            }


            double factor = 1e0;
            // A first character outside the cases keeps the factor at 1. Example: "Hz" yields "H",
            // so a frequency in plain Hz is read unscaled, and "kHz" still gets 1e3.
            switch (Entryunit)
            {
                case "µ":
                    factor = 1e-6;
                    break;
                case "m":
                    factor = 1e-3;
                    break;
                case "":
                    factor = 1e0;
                    break;
                case "k":
                    factor = 1e3;
                    break;
            }

            if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == "." || EntryNumber == "-.")
            {
                EntryNumber = "0";
            }

            return Convert.ToDouble(EntryNumber) * factor;
        }
        /// <summary>
        /// Shrinks the text of the spinner's displayed item to 11 on every selection. The entry is
        /// taken as the first child of the spinner's parent, so the layout must place each EditText
        /// before its unit spinner in a shared container.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            ((TextView)spinner.GetChildAt(0)).TextSize = 11;
            EditText spinnerEntry = (EditText)((ViewGroup)spinner.Parent).GetChildAt(0);
            //Convert Number In Entry Based On Unit
           
            if (spinnerTouched)
            {
                // Conversion runs only when spinnerTouched is set. Selections made without that
                // flag, such as SetSelection in load, only restyle the spinner.
                Update_Entries(spinnerEntry);
            }
        }

        /// <summary>
        /// Sets the Analogoutput mode field values.
        /// </summary>
        private void UpdateAnalogOutputMode()
        {
            // Uses OwnerController directly rather than SplashActivity.OwnerController, and always
            // works on the first fragment of the current step. The values are refreshed first; the
            // ramp and transient assessment updates, graph visibility and the send-to-main check
            // follow in that order.
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].UpdateValue();

            OwnerController.UpdateRampAssessment(StateOperations.FrameEdited, CurrentFrameIndex);//update ramp assessment
            OwnerController.UpdateTransientAssessment(StateOperations.FrameEdited, CurrentFrameIndex);//update transient assessment
            OwnerController.UpdateGraphVisibility();
            OwnerController.CheckFrameTypeForSendChangeToMain(OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0]);
        }
        private void UpdateView()
        {
            // Splits the combined termination type into three independent flags, one each for
            // timeout, space key and binary input. Example: TimeOut_and_BinaryInput sets IsTimeOut
            // and IsBinaryTrigger and clears IsHand. A value that matches no case leaves all three
            // flags as they were.
            switch (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType)
            {
                case StateTerminationTypes.TimeOut:
                    IsTimeOut = true;
                    IsHand = false;
                    IsBinaryTrigger = false;
                    break;
                case StateTerminationTypes.SpaceKeyPress:
                    IsTimeOut = false;
                    IsHand = true;
                    IsBinaryTrigger = false;
                    break;
                case StateTerminationTypes.BinaryInput:
                    IsTimeOut = false;
                    IsHand = false;
                    IsBinaryTrigger = true;
                    break;
                case StateTerminationTypes.TimeOut_and_SpaceKeyPress:
                    IsTimeOut = true;
                    IsHand = true;
                    IsBinaryTrigger = false;
                    break;
                case StateTerminationTypes.TimeOut_and_BinaryInput:
                    IsTimeOut = true;
                    IsHand = false;
                    IsBinaryTrigger = true;
                    break;
                case StateTerminationTypes.SpaceKeyPress_and_BinaryInput:
                    IsTimeOut = false;
                    IsHand = true;
                    IsBinaryTrigger = true;
                    break;
                case StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput:
                    IsTimeOut = true;
                    IsHand = true;
                    IsBinaryTrigger = true;
                    break;
                default:
                    break;
            }
            // The timeout row is collapsed (Gone, not just hidden) when timeout is not a
            // termination condition, so it takes no layout space.
            if (IsTimeOut)
            {
                lnTimeOut.Visibility = ViewStates.Visible;
            }
            else
            {
                lnTimeOut.Visibility = ViewStates.Gone;
            }

            // Each trigger button gets its enabled or disabled drawable and a green or white
            // background, both chosen from its flag.
            imgTimeOutTrigger.SetBackgroundResource(IsTimeOut ? Resource.Drawable.TimeEnable : Resource.Drawable.TimeDisble);
            imgTimeOutTrigger.SetBackgroundColor(IsTimeOut ? Color.Green : Color.White);
            imgSpaceKeyTrigger.SetBackgroundResource(IsHand ? Resource.Drawable.JustifyEnable : Resource.Drawable.JustifyDisable);
            imgSpaceKeyTrigger.SetBackgroundColor(IsHand ? Color.Green : Color.White);
            imgBinaryTrigger.SetBackgroundResource(IsBinaryTrigger ? Resource.Drawable.BinaryEable : Resource.Drawable.BinaryDisable);
            imgBinaryTrigger.SetBackgroundColor(IsBinaryTrigger ? Color.Green : Color.White);

            // Normal, Harmonic and Quick steps use the standard table with an editable
            // timeout. Transient steps use the transient table, and StepRamp and ContinuousRamp steps use the
            // standard table.
            switch (SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].Type)
            {
                case FrameType.Normal:
                case FrameType.Harmonic:
                case FrameType.Quick:
                    crdAnalogOutputTable.Visibility = ViewStates.Visible;
                    crdTransientTable.Visibility = ViewStates.Gone;
                    // These step types undo the locks and gray text that Transient and ramp steps
                    // apply. This matters because the same controls are reused when the user moves
                    // between steps of different types.
                    edtTimeOut.Enabled = true;
                    edtTimeOut.SetTextColor(Color.Black);
                    spTimeOutUnit.Enabled = true;
                    imgTimeOutTrigger.Enabled = true;
                    break;
                case FrameType.Transient:
                    crdAnalogOutputTable.Visibility = ViewStates.Gone;
                    crdTransientTable.Visibility = ViewStates.Visible;
                    edtTimeOut.Enabled = false;
                    edtTimeOut.SetTextColor(Color.Gray);
                    spTimeOutUnit.Enabled = false;
                    // Transient, StepRamp and ContinuousRamp steps always include timeout. The row and its
                    // button are forced on and then locked.
                    IsTimeOut = true;
                    // The timeout button is locked after timeout is forced on, so the user cannot
                    // switch off the only guaranteed end of the step. The row and button drawables
                    // are redrawn because the flag can differ from what the block above used.
                    imgTimeOutTrigger.Enabled = false;
                    lnTimeOut.Visibility = ViewStates.Visible;
                    imgTimeOutTrigger.SetBackgroundResource(IsTimeOut ? Resource.Drawable.TimeEnable : Resource.Drawable.TimeDisble);
                    imgTimeOutTrigger.SetBackgroundColor(IsTimeOut ? Color.Green : Color.White);
                    // Runs with IsTimeOut already forced to true, after the row and button have
                    // been redrawn for that value.
                    SetStateTerminationType();
                    break;
                case FrameType.StepRamp:
                case FrameType.ContinuousRamp:
                    crdAnalogOutputTable.Visibility = ViewStates.Visible;
                    crdTransientTable.Visibility = ViewStates.Gone;
                    // Same locking as the Transient case, but the standard analog output table
                    // stays visible.
                    edtTimeOut.Enabled = false;
                    edtTimeOut.SetTextColor(Color.Gray);
                    spTimeOutUnit.Enabled = false;
                    IsTimeOut = true;
                    imgTimeOutTrigger.Enabled = false;
                    lnTimeOut.Visibility = ViewStates.Visible;
                    imgTimeOutTrigger.SetBackgroundResource(IsTimeOut ? Resource.Drawable.TimeEnable : Resource.Drawable.TimeDisble);
                    imgTimeOutTrigger.SetBackgroundColor(IsTimeOut ? Color.Green : Color.White);
                    SetStateTerminationType();
                    break;
                // Any other step type leaves the table visibility and the timeout controls exactly
                // as the previous step left them.
                default:
                    break;
            }
        }
        #endregion

    }


}
