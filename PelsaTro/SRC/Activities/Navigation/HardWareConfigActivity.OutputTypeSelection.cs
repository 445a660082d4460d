/*
 * Handles the two output-type spinners on the hardware configuration screen, one for current and
 * one for voltage. Each handler first resets that output's channel settings, except on its first
 * call, then shows or hides the per-channel rows for the chosen type, then calls the matching save
 * method. The voltage reset is done by defaultVoltage, which writes channel targets and ShowActual
 * flags into the shared SplashActivity.OwnerController.HardwareData and moves the channel widgets
 * to match. The isFirstTimeCurrent and isFirstTimeVoltage flags make sure the first selection
 * event leaves the channel values already in place.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using LorroVan.Master;
using QuareLia;
using PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Activities.Navigation
{
    public partial class HardWareConfigActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// Runs the same sequence on every selection: reset unless first, set row visibility, then
        /// save. An item id outside 0 to 5 leaves visibility as it was, but the save still runs.
        /// </summary>
        void SpCurrentType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Two separate checks, so the first call only clears the flag and skips
            // defaultCurrent, while every later call resets. If the flag is never set to true,
            // even the first selection resets the channels.
            if (isFirstTimeCurrent == false)
                defaultCurrent();
            if (isFirstTimeCurrent == true)
                isFirstTimeCurrent = false;
            var spinner = (Spinner)sender;

            // Ids give fewer rows as they rise: 0 shows all six rows, 1 shows X1 to X3, 2 shows X1
            // and X2, 3 and 4 show only X1, and 5 hides every row.
            switch (spinner.SelectedItemId)
            {
                case 0:
                    lnCurrentX1.Visibility = ViewStates.Visible;
                    lnCurrentX2.Visibility = ViewStates.Visible;
                    lnCurrentX3.Visibility = ViewStates.Visible;
                    lnCurrentY1.Visibility = ViewStates.Visible;
                    lnCurrentY2.Visibility = ViewStates.Visible;
                    lnCurrentY3.Visibility = ViewStates.Visible;
                    break;
                case 1:
                    lnCurrentX1.Visibility = ViewStates.Visible;
                    lnCurrentX2.Visibility = ViewStates.Visible;
                    lnCurrentX3.Visibility = ViewStates.Visible;
                    lnCurrentY1.Visibility = ViewStates.Gone;
                    lnCurrentY2.Visibility = ViewStates.Gone;
                    lnCurrentY3.Visibility = ViewStates.Gone;
                    break;
                case 2:
                    lnCurrentX1.Visibility = ViewStates.Visible;
                    lnCurrentX2.Visibility = ViewStates.Visible;
                    lnCurrentX3.Visibility = ViewStates.Gone;
                    lnCurrentY1.Visibility = ViewStates.Gone;
                    lnCurrentY2.Visibility = ViewStates.Gone;
                    lnCurrentY3.Visibility = ViewStates.Gone;
                    break;
                // Cases 3 and 4 set identical visibility, so the layout alone cannot tell them
                // apart.
                case 3:
                    lnCurrentX1.Visibility = ViewStates.Visible;
                    lnCurrentX2.Visibility = ViewStates.Gone;
                    lnCurrentX3.Visibility = ViewStates.Gone;
                    lnCurrentY1.Visibility = ViewStates.Gone;
                    lnCurrentY2.Visibility = ViewStates.Gone;
                    lnCurrentY3.Visibility = ViewStates.Gone;
                    break;
                case 4:
                    lnCurrentX1.Visibility = ViewStates.Visible;
                    lnCurrentX2.Visibility = ViewStates.Gone;
                    lnCurrentX3.Visibility = ViewStates.Gone;
                    lnCurrentY1.Visibility = ViewStates.Gone;
                    lnCurrentY2.Visibility = ViewStates.Gone;
                    lnCurrentY3.Visibility = ViewStates.Gone;
                    break;
                // Type 5 hides every current row, leaving nothing to edit for this output.
                case 5:
                    lnCurrentX1.Visibility = ViewStates.Gone;
                    lnCurrentX2.Visibility = ViewStates.Gone;
                    lnCurrentX3.Visibility = ViewStates.Gone;
                    lnCurrentY1.Visibility = ViewStates.Gone;
                    lnCurrentY2.Visibility = ViewStates.Gone;
                    lnCurrentY3.Visibility = ViewStates.Gone;
                    break;
            }
            // Runs after the visibility update, so both happen on every selection, including the
            // first one that skipped the reset.
            saveCurrentOutputData();
        }
        /// <summary>
        /// Works like the current handler but with four rows. Here defaultVoltage runs before the
        /// switch, so targets and widget selections are already reset when the rows are shown.
        /// </summary>
        void SpVoltageType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            // On the first event the loaded voltage settings stay untouched; afterwards every type
            // change overwrites all four channels.
            if (isFirstTimeVoltage == false)
                defaultVoltage();
            if (isFirstTimeVoltage == true)
                isFirstTimeVoltage = false;

            // Id 0 shows all four rows, ids 1 to 3 show only X1, and id 4 hides all. For example,
            // choosing type 2 after the first event resets channel 0 to VL1E and the rest to
            // Not_Used, shows only the X1 row, then saves.
            switch (spinner.SelectedItemId)
            {
                case 0:
                    lnVoltageX1.Visibility = ViewStates.Visible;
                    lnVoltageX2.Visibility = ViewStates.Visible;
                    lnVoltageX3.Visibility = ViewStates.Visible;
                    lnVoltageY1.Visibility = ViewStates.Visible;
                    break;
                case 1:
                    lnVoltageX1.Visibility = ViewStates.Visible;
                    lnVoltageX2.Visibility = ViewStates.Gone;
                    lnVoltageX3.Visibility = ViewStates.Gone;
                    lnVoltageY1.Visibility = ViewStates.Gone;
                    break;
                case 2:
                    lnVoltageX1.Visibility = ViewStates.Visible;
                    lnVoltageX2.Visibility = ViewStates.Gone;
                    lnVoltageX3.Visibility = ViewStates.Gone;
                    lnVoltageY1.Visibility = ViewStates.Gone;
                    break;
                case 3:
                    lnVoltageX1.Visibility = ViewStates.Visible;
                    lnVoltageX2.Visibility = ViewStates.Gone;
                    lnVoltageX3.Visibility = ViewStates.Gone;
                    lnVoltageY1.Visibility = ViewStates.Gone;
                    break;
                // Type 4 hides every voltage row and matches the all-Not_Used defaults set in
                // defaultVoltage.
                case 4:
                    lnVoltageX1.Visibility = ViewStates.Gone;
                    lnVoltageX2.Visibility = ViewStates.Gone;
                    lnVoltageX3.Visibility = ViewStates.Gone;
                    lnVoltageY1.Visibility = ViewStates.Gone;
                    break;
            }
            // Called after both the reset and the visibility change, once per selection event.
            saveVoltageOutputData();
        }

        /// <summary>
        /// Sets the stored voltage channel config and the on-screen widgets to a fixed default per
        /// type. The defaults are chosen by spVoltageType's current item id, not by a parameter.
        /// Indexes 0 to 3 of ChannelsForDTBL are used directly, so the array must hold at least
        /// four entries.
        /// </summary>
        void defaultVoltage()
        {
            // An id outside 0 to 4 matches no case, so neither the stored config nor the widgets
            // change.
            switch (spVoltageType.SelectedItemId)
            {
                // Type 0 maps the first three channels to VL1E, VL2E and VL3E in order and leaves
                // the fourth unused, one target per visible row.
                case 0:
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VL1E;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.VL2E;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.VL3E;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Not_Used;

                    // ShowActual is cleared on all four channels in every case, so any type change
                    // drops the actual-value display.
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].ShowActual = false;

                    // Each channel spinner's position appears to mirror the Target written above:
                    // Not_Used goes with position 0, and VL1E, VL2E and VL3E go with positions 1, 2
                    // and 3. If the spinner items are reordered, the stored targets and the shown
                    // selections drift apart.
                    spVoltageX1.SetSelection(1);
                    spVoltageX2.SetSelection(2);
                    spVoltageX3.SetSelection(3);
                    spVoltageY1.SetSelection(0);

                    // The checkboxes are set to match the ShowActual values cleared above, keeping
                    // screen and stored data in agreement.
                    chActualVoltageX1.Checked = false;
                    chActualVoltageX2.Checked = false;
                    chActualVoltageX3.Checked = false;
                    chActualVoltageY1.Checked = false;
                    break;
                // Types 1 to 3 show only the X1 row, so only channel 0 keeps a target. The hidden
                // rows are set to Not_Used so they send nothing.
                case 1:
                case 2:
                case 3:
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VL1E;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Not_Used;

                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].ShowActual = false;

                    spVoltageX1.SetSelection(1);
                    spVoltageX2.SetSelection(0);
                    spVoltageX3.SetSelection(0);
                    spVoltageY1.SetSelection(0);

                    chActualVoltageX1.Checked = false;
                    chActualVoltageX2.Checked = false;
                    chActualVoltageX3.Checked = false;
                    chActualVoltageY1.Checked = false;
                    break;
                // Every channel gets Not_Used and spinner position 0, which fits the handler
                // hiding all voltage rows for this type.
                case 4:
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Not_Used;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Not_Used;

                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = false;
                    SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].ShowActual = false;

                    spVoltageX1.SetSelection(0);
                    spVoltageX2.SetSelection(0);
                    spVoltageX3.SetSelection(0);
                    spVoltageY1.SetSelection(0);
                    chActualVoltageX1.Checked = false;
                    chActualVoltageX2.Checked = false;
                    chActualVoltageX3.Checked = false;
                    chActualVoltageY1.Checked = false;
                    break;
            }
        }
    }
}
