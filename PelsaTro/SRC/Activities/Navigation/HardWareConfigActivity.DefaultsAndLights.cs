/*
 * Resets the current-output defaults and repaints the indicator lights of the hardware
 * configuration screen, using the shared controller state reached through
 * SplashActivity.OwnerController. defaultCurrent turns the item id chosen in spCurrentType into a
 * preset. It writes that preset into HardwareData.AnalogOutputConfig.Current and into the current
 * spinners and checkboxes, so the model and the screen agree. pannelLight and VoltagePanelLight
 * only read state: the first paints the two views of one binary input from its contact target, and
 * the second paints the voltage and status lights from the voltage output type, the voltage
 * spinners, the server connection and the error list. Lights use "#FFFF00" when lit and
 * "#90000000" when unlit, with red kept for the power light.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using QuareLia;
using System;
using PelsaTro.SRC.Activities.Splash;
using LorroVan.Room;
using LorroVan.Master;

namespace PelsaTro.SRC.Activities.Navigation
{
    /// <summary>
    /// Cls part defaul current buton
    /// </summary>
    public partial class HardWareConfigActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Applies the preset for the current output type chosen in spCurrentType. Every handled
        /// case writes all six channels and all twelve widgets, so nothing from an earlier preset
        /// survives. The cases differ only in how many leading channels get the IL1, IL2 and IL3
        /// targets.
        /// </summary>
        private void defaultCurrent()
        {
            // SelectedItemId is the adapter's id for the selected row, which need not be its
            // position; the switch expects ids 0 to 5 for the presets below. An id outside 0 to 5,
            // including the invalid row id reported when nothing is selected, falls to the default
            // branch.
            long posX = spCurrentType.SelectedItemId;

            // Each case indexes ChannelsForDTBL at 0 through 5 directly, so the collection must
            // hold at least six entries. With only three, for example, case 0 would write channels
            // 0 to 2 and then throw at index 3, leaving the remaining channels and all widgets
            // unchanged.
            switch (posX)
            {
                // Types 0 and 1 share one default: three channels are assigned, and channels 3 to
                // 5 get AnalogOutputI.Not_Used. Each later group assigns fewer channels: two for type
                // 2, one for types 3 and 4, none for type 5.
                case 0:
                case 1:
                    // OwnerController is reached through the SplashActivity type, so these writes
                    // change shared state seen by anything reading the same controller, not just
                    // this activity.
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IL1;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.IL2;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.IL3;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Not_Used;
                    // ShowActual is cleared on all six channels in every preset, including
                    // channels that keep a real target, so changing the type also drops any
                    // earlier ShowActual setting.
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].ShowActual = false;
                    // Spinner positions mirror the targets written above: comparing the cases,
                    // position 0 goes with Not_Used and positions 1, 2 and 3 go with IL1, IL2 and
                    // IL3. X1 to X3 line up with channels 0 to 2, and Y1 to Y3 line up with
                    // channels 3 to 5, which every preset sets to position 0.
                    spCurrentX1.SetSelection(1);
                    spCurrentX2.SetSelection(2);
                    spCurrentX3.SetSelection(3);
                    spCurrentY1.SetSelection(0);
                    spCurrentY2.SetSelection(0);
                    spCurrentY3.SetSelection(0);
                    // The six checkboxes are cleared to match the ShowActual flags just set to
                    // false; leaving them as they were would let the screen show a state the model
                    // no longer holds.
                    chActualCurrentX1.Checked = false;
                    chActualCurrentX2.Checked = false;
                    chActualCurrentX3.Checked = false;
                    chActualCurrentY1.Checked = false;
                    chActualCurrentY2.Checked = false;
                    chActualCurrentY3.Checked = false;
                    break;
                // Type 2 keeps IL1 and IL2 on channels 0 and 1, while channel 2 joins the unused
                // ones, so spCurrentX3 moves back to position 0.
                case 2:
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IL1;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.IL2;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].ShowActual = false;
                    spCurrentX1.SetSelection(1);
                    spCurrentX2.SetSelection(2);
                    spCurrentX3.SetSelection(0);
                    spCurrentY1.SetSelection(0);
                    spCurrentY2.SetSelection(0);
                    spCurrentY3.SetSelection(0);
                    chActualCurrentX1.Checked = false;
                    chActualCurrentX2.Checked = false;
                    chActualCurrentX3.Checked = false;
                    chActualCurrentY1.Checked = false;
                    chActualCurrentY2.Checked = false;
                    chActualCurrentY3.Checked = false;
                    break;
                // Types 3 and 4 share one preset in which only channel 0 is targeted, to IL1, so
                // spCurrentX1 is the only spinner not left at position 0.
                case 3:
                case 4:
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IL1;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].ShowActual = false;
                    spCurrentX1.SetSelection(1);
                    spCurrentX2.SetSelection(0);
                    spCurrentX3.SetSelection(0);
                    spCurrentY1.SetSelection(0);
                    spCurrentY2.SetSelection(0);
                    spCurrentY3.SetSelection(0);
                    chActualCurrentX1.Checked = false;
                    chActualCurrentX2.Checked = false;
                    chActualCurrentX3.Checked = false;
                    chActualCurrentY1.Checked = false;
                    chActualCurrentY2.Checked = false;
                    chActualCurrentY3.Checked = false;

                    break;

                // Type 5 sets every channel to Not_Used and every spinner to position 0, the same
                // state each unused channel reaches in the other presets.
                case 5:
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].ShowActual = false;
                    spCurrentX1.SetSelection(0);
                    spCurrentX2.SetSelection(0);
                    spCurrentX3.SetSelection(0);
                    spCurrentY1.SetSelection(0);
                    spCurrentY2.SetSelection(0);
                    spCurrentY3.SetSelection(0);
                    chActualCurrentX1.Checked = false;
                    chActualCurrentX2.Checked = false;
                    chActualCurrentX3.Checked = false;
                    chActualCurrentY1.Checked = false;
                    chActualCurrentY2.Checked = false;
                    chActualCurrentY3.Checked = false;

                    break;
                // Any other id leaves the channels, spinners and checkboxes exactly as they were;
                // there is no fallback preset.
                default:
                    break;
            }
        }
        /// <summary>
        /// Cls panel light pp
        /// </summary>
        private void pannelLight(int i)
        {
            // Repaints the Light and PanelLight views that carry the same number as binary input
            // i, based on ContactDataList[i]. Indices 0 to 7 map to views numbered 1 to 8; for
            // example, i = 3 paints lnBin4Light and lnBin4PanelLight. Any other i is ignored
            // without reading the list, so only the first eight contacts can be shown.
            switch (i)
            {
                case 0:
                    // A contact whose Target is Not_Used paints unlit; any other target, whatever
                    // its value, paints lit. ContactDataList must have an entry at i, or the
                    // lookup throws before either view changes.
                    lnBin1Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    // The panel view repeats the same test as the view above it, so both end up
                    // the same colour.
                    lnBin1PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                case 1:
                    lnBin2Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    lnBin2PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                case 2:
                    lnBin3Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    lnBin3PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                case 3:
                    lnBin4Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    lnBin4PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                case 4:
                    lnBin5Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    lnBin5PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                case 5:
                    lnBin6Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    lnBin6PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                case 6:
                    lnBin7Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    lnBin7PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                case 7:
                    lnBin8Light.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    lnBin8PanelLight.SetBackgroundColor(SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Target == BinaryInputContactTargets.Not_Used ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Cls part voltage panel light
        /// </summary>
        private void VoltagePanelLight()
        {
            // Chooses which of the four voltage panel lights can be lit from the configured
            // voltage output type. A light that follows a spinner is lit when that spinner's
            // selected item id is non-zero, so id 0 means off. The lights therefore reflect the
            // spinners' current selection, not channel data in the model.
            switch (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
            {
                // With the 4 x 150 V type, each of the four lights follows its own spinner.
                case AnalogVoltageOutputTypes._0_4x150V_60VA:
                    // For example, with spVoltageX2 on item id 0 and the other three spinners on
                    // non-zero ids, VA1, VA3 and VB1 are lit and VA2 is unlit.
                    lnVA1PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA2PanelLight.SetBackgroundColor(spVoltageX2.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA3PanelLight.SetBackgroundColor(spVoltageX3.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVB1PanelLight.SetBackgroundColor(spVoltageY1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    break;
                // With the 1 x 150 V type, VA1 and VB1 follow spVoltageX1, and VA2 and VA3 are always
                // unlit.
                case AnalogVoltageOutputTypes._1_1x150V_120VA:
                    // In this case and the next two, only spVoltageX1 is read; spVoltageX2, X3 and
                    // Y1 have no effect on the lights while one of these types is set.
                    lnVA1PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA2PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA3PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    lnVB1PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    break;
                // With the 1 x 300 V type, VA1 and VA2 follow spVoltageX1, and VA3 and VB1 are always
                // unlit.
                case AnalogVoltageOutputTypes._2_1x300V_120VA:
                    lnVA1PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA2PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA3PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    lnVB1PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    break;
                // With the 1 x 450 V type, VA1, VA2 and VB1 follow spVoltageX1, and only VA3 is always
                // unlit.
                case AnalogVoltageOutputTypes._3_1x450V_200VA:
                    lnVA1PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA2PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA3PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    lnVB1PanelLight.SetBackgroundColor(spVoltageX1.SelectedItemId != 0 ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
                    break;
                // This type forces all four voltage lights unlit, whatever the spinners hold.
                case AnalogVoltageOutputTypes._6_NotUsed:
                    lnVA1PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA2PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    lnVA3PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    lnVB1PanelLight.SetBackgroundColor(Android.Graphics.Color.ParseColor("#90000000"));
                    break;
                // Any output type not listed above leaves all four voltage lights with the colour
                // they had before; only the status lights below are updated for it.
                default:
                    break;
            }
            // While the server is disconnected, the power light is
            // red ("#FF0000") instead of the unlit colour.
            lnPowerLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#FF0000"));
            // The connected and main relay lights both follow IsConnected alone, so they always
            // show the same colour as each other.
            lnConnectedLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
            lnMainRelayLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected ? Android.Graphics.Color.ParseColor("#FFFF00") : Android.Graphics.Color.ParseColor("#90000000"));
            // The error light is lit when ErrorsListShow holds at least one entry and unlit when
            // it is empty. The number of entries does not change the colour, so one error and ten
            // errors look the same.
            lnErrorLight.SetBackgroundColor(SplashActivity.OwnerController.Server.RecivePacketData.ErrorsListShow.Count == 0 ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
            // The Vdc light reads channel 3 of the voltage model rather than a spinner. It
            // converts the Target to its underlying integer: a target whose value is 0 paints
            // unlit, and any other value paints lit. Because this compares a number rather than a
            // named member, the result depends on which target has the value 0. ChannelsForDTBL
            // must also hold at least four entries.
            lnVdcPanelLight.SetBackgroundColor(Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target) == 0 ? Android.Graphics.Color.ParseColor("#90000000") : Android.Graphics.Color.ParseColor("#FFFF00"));
        }
    }
}
