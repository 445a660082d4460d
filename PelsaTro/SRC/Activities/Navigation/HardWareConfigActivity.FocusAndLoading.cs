/*
 * Handles focus, unit and checkbox events on the hardware-configuration screen, and moves settings
 * between the shared hardware model under SplashActivity.OwnerController.HardwareData and the
 * screen's spinners, entries and checkboxes. Load methods read a contact or channel from the model
 * and set each spinner position by casting the stored enum value to an int. The save path for
 * binary outputs casts spinner item ids back to the same enums. Event handlers call the matching
 * save method right away, so the model follows each edit. The binary-input handlers share the
 * field entry and the index numberOfBinaryInputSelected, which picks the contact that is saved.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Interop;
using Java.Lang;
using PelsaTro.SRC.Activities.Splash;
using Color = Android.Graphics.Color;
using Exception = Java.Lang.Exception;
using StringBuilder = System.Text.StringBuilder;


namespace PelsaTro.SRC.Activities.Navigation
{
    public partial class HardWareConfigActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Runs when a hardware entry gains or loses focus: the text is checked only on loss of
        /// focus, and the binary-input data is saved in both cases.
        /// </summary>
        private void HardWareEntries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            // Each focus change overwrites the shared field entry; a sender that is not an
            // EditText makes it null, and the next access to entry throws.
            entry = sender as EditText;

            if (e.HasFocus)
            {
                // Keeps in Tag the text the entry held when focus arrived.
                entry.Tag = entry.Text;

            }
            else
            {

                // Each input type id has an upper limit and a default: 3 gives 4.5 and "1", 2
                // gives 30 and "10", 1 gives 188 and "50"; other ids skip the check. For example,
                // with type 2 and a threshold that changeToNumber turns into 40, 40 > 30, so the
                // text becomes "10" and the unit spinner moves to position 2.
                if(spBinaryInputType.SelectedItemId == 3)
                { 
                    // An empty or blank entry short-circuits the test, so changeToNumber is not
                    // called on empty text; the limit is read from edtBinaryThreshold and its
                    // unit, while the reset is written to the entry that lost focus.
                    if (entry.Text.Trim().Length == 0 || (changeToNumber(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItem.ToString()) > 4.5))
                    {
                        entry.Text = "1";
                        spBinaryThresholdUnit.SetSelection(2);
                    }
                
                }

                else if (spBinaryInputType.SelectedItemId == 2)
                {
                    if (entry.Text.Trim().Length == 0 || (changeToNumber(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItem.ToString()) > 30))
                    {
                        entry.Text = "10";
                        spBinaryThresholdUnit.SetSelection(2);
                    }
                }

                else if (spBinaryInputType.SelectedItemId == 1)
                {
                    if (entry.Text.Trim().Length == 0 || (changeToNumber(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItem.ToString()) > 188))
                    {
                        entry.Text = "50";

                        spBinaryThresholdUnit.SetSelection(2);
                    }
                }

                // The threshold is normalized after the limit check, so a default written by the
                // reset is normalized as well.
                if (entry == edtBinaryThreshold)
                {

                    // correctNumberAndUnit returns the text to show and the unit spinner position
                    // to use, with "V" passed as the unit symbol.
                    Tuple<string, int> number = correctNumberAndUnit(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItemPosition, "V");
                    edtBinaryThreshold.Text = number.Item1;
                    spBinaryThresholdUnit.SetSelection(number.Item2);

                }
            }


            // Saves into the contact at numberOfBinaryInputSelected, so that index must point at
            // the contact currently shown.
            saveBinaryInputData(numberOfBinaryInputSelected);


        }

        /// <summary>
        /// A change of threshold unit is stored at once for the contact currently shown.
        /// </summary>
        private void SpBinaryThresholdUnit_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            
            saveBinaryInputData(numberOfBinaryInputSelected);
        }

        /// <summary>
        /// Any change to a current "show actual" checkbox rewrites the current output data.
        /// </summary>
        private void ChActualCurrent_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            saveCurrentOutputData();
        }
        /// <summary>
        /// Any change to a voltage "show actual" checkbox rewrites the voltage output data.
        /// </summary>
        private void chActual_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {

            saveVoltageOutputData();
        }

        /// <summary>
        /// Fills the four binary-output rows from ContactDataList entries 0 to 3; the list must
        /// hold at least four contacts or indexing throws.
        /// </summary>
        public void loadBinaryOutputData()
        {

            spBinaryOutputTarget1.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target);
            spBinaryOutputTarget2.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target);
            spBinaryOutputTarget3.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target);
            spBinaryOutputTarget4.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target);

            // Label spinners are positioned by each contact's Target, not by its stored Label, so
            // each label spinner shows the same position as the target spinner of its row.
            spBinaryOutputLabel1.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target);
            spBinaryOutputLabel2.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target);
            spBinaryOutputLabel3.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target);
            spBinaryOutputLabel4.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target);


        }



        /// <summary>
        /// Shows binary-input contact i in the shared set of input widgets and enables them only
        /// when the contact is in use.
        /// </summary>
        public void loadBinaryInputData(int i)
        {



            spBinaryInputTarget.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target);
            // A Not_Used contact disables the other five spinners, but their selections below are
            // still set, so the saved values stay visible.
            if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == QuareLia.BinaryInputContactTargets.Not_Used)
            {
                spBinaryInputLabel.Enabled = false;
                spBinaryInputType.Enabled = false;
                spBinaryInputReverse.Enabled = false;
                spBinaryInputShowActual.Enabled = false;
                spBinaryInputShowResult.Enabled = false;
            }
            else
            {
                spBinaryInputLabel.Enabled = true;
                spBinaryInputType.Enabled = true;
                spBinaryInputReverse.Enabled = true;
                spBinaryInputShowActual.Enabled = true;
                spBinaryInputShowResult.Enabled = true;
            }
            // The label spinner is positioned by Target, the same way as the binary-output labels.
            spBinaryInputLabel.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target);
            spBinaryInputType.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Type);
            // Dry inputs have no threshold, so the threshold entry and its unit are left
            // unchanged for them.
            if(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Type != QuareLia.BinaryInputContactTypes.Dry)
            { 
                load(edtBinaryThreshold, spBinaryThresholdUnit, SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Threshold, "V");
            }


            // IsReverse false maps to position 0 and true to position 1; ShowResult below maps the
            // same way.
            if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse == false)
            {
                spBinaryInputReverse.SetSelection(0);

            }
            else if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse == true)
            {
                spBinaryInputReverse.SetSelection(1);

            }
            spBinaryInputShowActual.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType);
            if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult == false)
            {
                spBinaryInputShowResult.SetSelection(0);
            }
            else if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult == true)
            {
                spBinaryInputShowResult.SetSelection(1);
            }

            // The contact light is refreshed last, after every spinner holds the new contact's
            // values.
            pannelLight(i);



        }
        /// <summary>
        /// Shows measurement binary input i: index 8 uses its own target list, type row and lnBin9
        /// lights, and any other index uses the general list and the lnBin10 lights.
        /// </summary>
        public void loadBinaryInputMeasData(int i)
        {
            if (i == 8)
            { 
                // The adapter is built again on each call, so the target spinner always holds the
                // list for the index being shown before a position is set.
                adapterBinaryInputTargetMeas = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.binary_input_target_meas1, Android.Resource.Layout.SimpleSpinnerItem);
                adapterBinaryInputTargetMeas.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spBinaryInputTargetMeas.Adapter = adapterBinaryInputTargetMeas;
                if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == QuareLia.BinaryInputContactTargets.Not_Used)
                { 
                    // For Not_Used the raw enum value is used as the position, with no offset.
                    spBinaryInputTargetMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target);
                    spBinaryInputLabelMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target);
                    // Translucent black on both lights marks an unused input, and yellow marks one
                    // in use.
                    lnBin9Light.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnBin9PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                }
                else
                {
                    // Targets in use are shifted down by 34 for this list; for example, an enum
                    // value of 35 selects position 1.
                    spBinaryInputTargetMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target - 34);
                    spBinaryInputLabelMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target - 34);
                    lnBin9Light.SetBackgroundColor(Color.ParseColor("#FFFF00"));
                    lnBin9PanelLight.SetBackgroundColor(Color.ParseColor("#FFFF00"));

                }
             // RelayForCurrentBinary9 is stored from 1 upward, so a value of 1 selects position 0.
             spBinaryInputTypeMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.RelayForCurrentBinary9 - 1);
             lnBinaryInputTypeMeas.Visibility = ViewStates.Visible;
            }
            else
            {
                
                adapterBinaryInputTargetMeas = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.binary_input_target_meas, Android.Resource.Layout.SimpleSpinnerItem);
                adapterBinaryInputTargetMeas.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spBinaryInputTargetMeas.Adapter = adapterBinaryInputTargetMeas;
                if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == QuareLia.BinaryInputContactTargets.Not_Used)
                {
                    spBinaryInputTargetMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target);
                    spBinaryInputLabelMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target);
                    lnBin10Light.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnBin10PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                }
                else
                {
                    // The general list shifts targets down by 33 instead; the same enum value of
                    // 35 selects position 2 here.
                    spBinaryInputTargetMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target - 33);
                    spBinaryInputLabelMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target - 33);
                    lnBin10Light.SetBackgroundColor(Color.ParseColor("#FFFF00"));
                    lnBin10PanelLight.SetBackgroundColor(Color.ParseColor("#FFFF00"));
                }
                
                // Invisible hides the type row but keeps its space in the layout.
                lnBinaryInputTypeMeas.Visibility = ViewStates.Invisible;
            }
            // Unlike the target spinner, the label, type and show-actual spinners are usable only
            // when the contact has a target.
            if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == QuareLia.BinaryInputContactTargets.Not_Used)
            {
                spBinaryInputLabelMeas.Enabled = false;
                spBinaryInputTypeMeas.Enabled = false;
                spBinaryInputShowActualMeas.Enabled = false;
            }
            else
            {
                spBinaryInputLabelMeas.Enabled = true;
                spBinaryInputTypeMeas.Enabled = true;
                spBinaryInputShowActualMeas.Enabled = true;
                
            }
            
            // Show-actual is set for every index, whether or not the contact is in use.
            spBinaryInputShowActualMeas.SetSelection((int)SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType);
        }

       


        /// <summary>
        /// Fills the voltage-output type and four channels from ChannelsForDTBL entries 0 to 3,
        /// then redraws the picture.
        /// </summary>
        public void loadVoltageOutputData()
        {
            spVoltageType.SetSelection((int)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType);
            // Convert.ToInt32 turns each channel's Target into the spinner position.
            spVoltageX1.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target));
            spVoltageX2.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target));
            spVoltageX3.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target));
            spVoltageY1.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target));

            // If the chActual_CheckedChange handler is attached to these boxes, a Checked value
            // that differs from the current state runs it and saves the voltage data during
            // loading.
            chActualVoltageX1.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual;
            chActualVoltageX2.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual;
            chActualVoltageX3.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual;
            chActualVoltageY1.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].ShowActual;

            // The picture is redrawn after the spinners and checkboxes hold the loaded values.
            loadPicture();
        }

        /// <summary>
        /// Same as the voltage load, but with six channels, ChannelsForDTBL entries 0 to 5.
        /// </summary>
        public void loadCurrentOutputData()
        {
            spCurrentType.SetSelection((int)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType);
            spCurrentX1.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target));
            spCurrentX2.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target));
            spCurrentX3.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target));
            spCurrentY1.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target));
            spCurrentY2.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target));
            spCurrentY3.SetSelection(System.Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target));

            chActualCurrentX1.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual;
            chActualCurrentX2.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual;
            chActualCurrentX3.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual;
            chActualCurrentY1.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].ShowActual;
            chActualCurrentY2.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].ShowActual;
            chActualCurrentY3.Checked = SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].ShowActual;

            loadPicture();
        }

        /// <summary>
        /// Writes the four binary-output rows back into the model and then refreshes the output
        /// lights.
        /// </summary>
        public void saveBinaryOutputData()
        {

                // With an ArrayAdapter the item id equals the position, so this is the reverse of
                // the cast to int used in loadBinaryOutputData.
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target = (QuareLia.BinaryOutputContactTargets)spBinaryOutputTarget1.SelectedItemId;
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target = (QuareLia.BinaryOutputContactTargets)spBinaryOutputTarget2.SelectedItemId;
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target = (QuareLia.BinaryOutputContactTargets)spBinaryOutputTarget3.SelectedItemId;
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target = (QuareLia.BinaryOutputContactTargets)spBinaryOutputTarget4.SelectedItemId;

                // The label is stored as the text of the selected item, so a row with no selection
                // would throw on ToString.
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Label = spBinaryOutputLabel1.SelectedItem.ToString();
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Label = spBinaryOutputLabel2.SelectedItem.ToString();
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Label = spBinaryOutputLabel3.SelectedItem.ToString();
                SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Label = spBinaryOutputLabel4.SelectedItem.ToString();

            // The lights are refreshed only after all four targets and labels have been written.
            BinOutPanelLight();
        }

    }
}
