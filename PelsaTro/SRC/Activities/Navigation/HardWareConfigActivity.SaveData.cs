/*
 * Copies the hardware-configuration screen's current widget state (spinner selections, threshold
 * text, "show actual" checkboxes) into the shared SplashActivity.OwnerController.HardwareData
 * object, and adjusts those same widgets and the panel indicator colors to match what was stored.
 * Binary contacts are saved one index at a time: saveBinaryInputData handles the regular contacts
 * and keeps targets unique among the first eight, while saveBinaryInputMeasData handles index 8 in
 * one branch and every other index in the other. The voltage and current savers write their
 * channel targets and show-actual flags, refresh their panel lights and the picture, then
 * recompute one combined ShowActualValue flag. Every method reads the widgets directly, so the
 * spinners must be showing the contact or output group being saved when it is called.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Graphics.Drawables;
using static Android.Views.ViewTreeObserver;
using PelsaTro.SRC.Activities.Splash;
using QuareLia;

namespace PelsaTro.SRC.Activities.Navigation
{
    public partial class HardWareConfigActivity : Activity, IOnGlobalLayoutListener
    {
        /// <summary>
        /// Writes contact i from the binary-input spinners, clears any other contact that already
        /// uses the same target, then copies the remaining fields and refreshes the panel light of
        /// each contact it changed.
        /// </summary>
        public void saveBinaryInputData(int i)
        {
            // The spinner's item id is cast straight to the enum, so spinner entry order must
            // match the BinaryInputContactTargets numbering.
            SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target = (BinaryInputContactTargets)(int)spBinaryInputTarget.SelectedItemId;
            // Only the first eight contacts are checked for duplicates. A target other than
            // Not_Used may belong to only one contact, so any other contact already holding the
            // new target is reset to Not_Used with default settings.
            for (int c = 0; c < 8; c++)
            {
                if (c != i && SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[c].Target && SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.Not_Used)
                {
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[c].Target = BinaryInputContactTargets.Not_Used;
                    // The cleared contact's label is taken from the target spinner's selected
                    // text, not from the label spinner.
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[c].Label = spBinaryInputTarget.SelectedItem.ToString();
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[c].Type = BinaryInputContactTypes.Dry;
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[c].IsReverse = false;
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[c].ShowResult = false;
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[c].ShowActualBinaryType = BinaryInputActualType.None;
                    // Refreshes the indicator of the contact that lost its target.
                    pannelLight(c);
                }
            }
            // For an unused contact the fields are set to defaults, the detail spinners go back to
            // their first entries and are disabled so they cannot be edited until a target is
            // chosen.
            if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used)
            {
                // The Label, Type, ShowActualBinaryType and, for item ids 0 or 1, IsReverse and
                // ShowResult assigned in this block are written again below from the detail
                // spinners, so what is finally stored comes from those spinners.
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Label = spBinaryInputTarget.SelectedItem.ToString();
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.Dry;
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse = false;
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = false;
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.None;
                spBinaryInputLabel.SetSelection(0);
                spBinaryInputType.SetSelection(0);
                spBinaryInputReverse.SetSelection(0);
                spBinaryInputShowActual.SetSelection(0);
                spBinaryInputShowResult.SetSelection(0);
                spBinaryInputLabel.Enabled = false;
                spBinaryInputType.Enabled = false;
                spBinaryInputReverse.Enabled = false;
                spBinaryInputShowActual.Enabled = false;
                spBinaryInputShowResult.Enabled = false;
            }
            else
            {
                // With a real target the detail spinners become editable again; their current
                // selections are saved next.
                spBinaryInputLabel.Enabled = true;
                spBinaryInputType.Enabled = true;
                spBinaryInputReverse.Enabled = true;
                spBinaryInputShowActual.Enabled = true;
                spBinaryInputShowResult.Enabled = true;
            }
            SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Label = spBinaryInputLabel.SelectedItem.ToString();
            SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Type = (BinaryInputContactTypes)(int)spBinaryInputType.SelectedItemId;
            // A threshold is stored only for non-Dry contact types. For Dry the row is hidden and
            // the stored Threshold keeps whatever value it had.
            if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Type != BinaryInputContactTypes.Dry)
            {
                // changeToNumber receives the raw threshold text together with the selected unit's
                // text.
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = changeToNumber(edtBinaryThreshold.Text, spBinaryThresholdUnit.SelectedItem.ToString());
                lnBinaryInputThreshold.Visibility = ViewStates.Visible;
            }
            else
                lnBinaryInputThreshold.Visibility = ViewStates.Gone;
            // Only item ids 0 and 1 are mapped; any other id leaves IsReverse as it was.
            if (spBinaryInputReverse.SelectedItemId == 0)
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse = false;
            else if (spBinaryInputReverse.SelectedItemId == 1)
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse = true;
            SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = (BinaryInputActualType)(int)spBinaryInputShowActual.SelectedItemId;
            // Same mapping as IsReverse: id 0 gives false, id 1 gives true, anything else leaves
            // ShowResult unchanged.
            if (spBinaryInputShowResult.SelectedItemId == 0)
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = false;
            else if (spBinaryInputShowResult.SelectedItemId == 1)
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = true;
            // Called last, after every field of contact i has been written.
            pannelLight(i);
        }
        /// <summary>
        /// Saves one of the two measurement binary inputs. Index 8 uses the Bin9 indicators and
        /// also sets the relay type, while any other index uses the Bin10 indicators and has no
        /// relay type.
        /// </summary>
        public void saveBinaryInputMeasData(int i)
        {
            // The two branches map the same target spinner onto different enum ranges, so they are
            // not interchangeable.
            if (i == 8)
            {
                // Spinner entry 0 is stored as enum value 0 and both indicators are dimmed with a
                // translucent dark color; any other entry turns them yellow.
                if (spBinaryInputTargetMeas.SelectedItemId == 0)
                {
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target = (BinaryInputContactTargets)(int)spBinaryInputTargetMeas.SelectedItemId;
                    lnBin9Light.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnBin9PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                }
                else
                {
                    // Offset 34: spinner entry 1 is stored as enum value 35, entry 2 as 36, and so
                    // on.
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target = (BinaryInputContactTargets)(34 + (int)spBinaryInputTargetMeas.SelectedItemId);
                    lnBin9Light.SetBackgroundColor(Color.ParseColor("#FFFF00"));
                    lnBin9PanelLight.SetBackgroundColor(Color.ParseColor("#FFFF00"));
                }
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Label = spBinaryInputLabelMeas.SelectedItem.ToString();
                // The relay type is the type spinner position plus one, e.g. position 0 gives 1
                // and position 2 gives 3.
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.RelayForCurrentBinary9 = (BinaryInputContactTypesForCurrentBinary9)((int)spBinaryInputTypeMeas.SelectedItemId + 1);
                // The type row is shown only for index 8; the other branch hides it.
                lnBinaryInputTypeMeas.Visibility = ViewStates.Visible;
                // When index 8 ends up Not_Used, the label falls back to the target spinner's
                // text, the relay type is forced to 3 and the detail spinners are reset and
                // disabled.
                if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used)
                {
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Label = spBinaryInputTargetMeas.SelectedItem.ToString();
                    // Value 3 matches the type spinner position 2 selected a few lines below (2 +
                    // 1 = 3), so spinner and data stay consistent.
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.RelayForCurrentBinary9 = (BinaryInputContactTypesForCurrentBinary9)3;
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.None;
                    spBinaryInputLabelMeas.SetSelection(0);
                    spBinaryInputTypeMeas.SetSelection(2);
                    spBinaryInputShowActualMeas.SetSelection(0);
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
            }
            else
            {
                if (spBinaryInputTargetMeas.SelectedItemId == 0)
                {
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target = (BinaryInputContactTargets)(int)spBinaryInputTargetMeas.SelectedItemId;
                    lnBin10Light.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnBin10PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                }
                else
                {
                    // Offset 33 for this input: spinner entry 1 is stored as enum value 34, one
                    // lower than index 8 gets for the same entry.
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target = (BinaryInputContactTargets)(33 + (int)spBinaryInputTargetMeas.SelectedItemId);
                    lnBin10Light.SetBackgroundColor(Color.ParseColor("#FFFF00"));
                    lnBin10PanelLight.SetBackgroundColor(Color.ParseColor("#FFFF00"));
                }
                SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Label = spBinaryInputLabelMeas.SelectedItem.ToString();
                // This input has no relay type, so its type row is hidden.
                lnBinaryInputTypeMeas.Visibility = ViewStates.Gone;
                // Same fallback as index 8 without the relay type: label from the target spinner,
                // show-actual reset and both remaining spinners disabled.
                if (SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used)
                {
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Label = spBinaryInputTargetMeas.SelectedItem.ToString();
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.None;
                    spBinaryInputLabelMeas.SetSelection(0);
                    spBinaryInputShowActualMeas.SetSelection(0);
                    spBinaryInputLabelMeas.Enabled = false;
                    spBinaryInputShowActualMeas.Enabled = false;
                }
                else
                {
                    spBinaryInputLabelMeas.Enabled = true;
                    spBinaryInputShowActualMeas.Enabled = true;
                }
            }
            // Runs after either branch, so the None written in the Not_Used case is replaced by
            // the show-actual spinner's current selection.
            SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = (BinaryInputActualType)(int)spBinaryInputShowActualMeas.SelectedItemId;
        }
        /// <summary>
        /// Stores the voltage output type and the targets of the four voltage channels; X1, X2, X3
        /// and Y1 map to channel indices 0 to 3.
        /// </summary>
        public void saveVoltageOutputData()
        {
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = (AnalogVoltageOutputTypes)(int)spVoltageType.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = (AnalogOutputV)(int)spVoltageX1.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = (AnalogOutputV)(int)spVoltageX2.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = (AnalogOutputV)(int)spVoltageX3.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = (AnalogOutputV)(int)spVoltageY1.SelectedItemId;
            // The channel's stored Active flag is read, not written, here. An inactive channel has
            // its checkbox unchecked before the state is copied, so ShowActual can never be true
            // for it.
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Active == false)
                chActualVoltageX1.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = chActualVoltageX1.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Active == false)
                chActualVoltageX2.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = chActualVoltageX2.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Active == false)
                chActualVoltageX3.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = chActualVoltageX3.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Active == false)
                chActualVoltageY1.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].ShowActual = chActualVoltageY1.Checked;
            // Panel lights and picture are refreshed only after all four channels are written, so
            // they reflect the new targets.
            VoltagePanelLight();
            loadPicture();
            // The combined flag is an OR over all ten voltage and current checkboxes, so saving
            // the voltage group still counts checked current channels; it is false only when every
            // box is unchecked.
            SplashActivity.OwnerController.HardwareData.ShowActualValue = chActualVoltageX1.Checked || chActualVoltageX2.Checked || chActualVoltageX3.Checked || chActualVoltageY1.Checked ||
                chActualCurrentX1.Checked || chActualCurrentX2.Checked || chActualCurrentX3.Checked || chActualCurrentY1.Checked || chActualCurrentY2.Checked || chActualCurrentY3.Checked;
        }
        /// <summary>
        /// Current-output counterpart of the voltage saver, covering six channels: X1, X2, X3, Y1,
        /// Y2 and Y3 at indices 0 to 5.
        /// </summary>
        public void saveCurrentOutputData()
        {
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = (AnalogCurrentOutputTypes)(int)spCurrentType.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = (AnalogOutputI)(int)spCurrentX1.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = (AnalogOutputI)(int)spCurrentX2.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = (AnalogOutputI)(int)spCurrentX3.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = (AnalogOutputI)(int)spCurrentY1.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = (AnalogOutputI)(int)spCurrentY2.SelectedItemId;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = (AnalogOutputI)(int)spCurrentY3.SelectedItemId;
            // As with voltage, an inactive channel forces its checkbox off so its ShowActual is
            // stored as false.
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Active == false)
                chActualCurrentX1.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = chActualCurrentX1.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Active == false)
                chActualCurrentX2.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = chActualCurrentX2.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Active == false)
                chActualCurrentX3.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = chActualCurrentX3.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Active == false)
                chActualCurrentY1.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].ShowActual = chActualCurrentY1.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Active == false)
                chActualCurrentY2.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].ShowActual = chActualCurrentY2.Checked;
            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Active == false)
                chActualCurrentY3.Checked = false;
            SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].ShowActual = chActualCurrentY3.Checked;
            // Refreshed after all six channels are written.
            CurrentPanelLight();
            loadPicture();
            // Recomputed from all ten checkboxes, exactly as in the voltage saver, so whichever
            // group was saved last leaves the same overall flag.
            SplashActivity.OwnerController.HardwareData.ShowActualValue = chActualVoltageX1.Checked || chActualVoltageX2.Checked || chActualVoltageX3.Checked || chActualVoltageY1.Checked ||
                chActualCurrentX1.Checked || chActualCurrentX2.Checked || chActualCurrentX3.Checked || chActualCurrentY1.Checked || chActualCurrentY2.Checked || chActualCurrentY3.Checked;
        }
    }
}
