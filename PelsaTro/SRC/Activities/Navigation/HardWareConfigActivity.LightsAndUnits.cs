/*
 * Drives the status lights, wiring picture and number/unit conversions of the hardware
 * configuration screen. CurrentPanelLight and BinOutPanelLight color panel lights from spinner
 * selections and the analog output type held in SplashActivity.OwnerController, and both also
 * refresh the same power, connection, relay, error and DC-voltage lights. loadPicture picks the
 * wiring image for whichever of the voltage or current cards is visible. convertDataTONumberUnit
 * and load turn a stored value into text plus a unit-spinner position, correctNumberAndUnit
 * rescales typed text in steps of 1000, and changeToNumber turns text plus a prefixed unit back
 * into a base-unit number. OnGlobalLayout compares the visible frame with the root height to clear
 * focus once the soft keyboard closes, and MyTouchListener raises the activity's spinnerTouched
 * flag.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorroVan.Master;
using LorroVan.Room;
using AMProAppLuncherController;
using QuareLia;
using Java.Lang;
using PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Activities.Navigation
{
    public partial class HardWareConfigActivity : Android.App.Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Maps the six current panel lights onto the current spinners according to the configured
        /// output type, then refreshes the shared status lights. A light turns on for any selection
        /// whose item id is not 0; otherwise it gets the translucent off color.
        /// </summary>
        private void CurrentPanelLight()
        {
            // There is no default case, so an output type without a case leaves the six current
            // panel lights with their previous colors; the status lights below are set in every
            // case.
            switch (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current
                .AnalogCurrentOutputType)
            {
                // Six independent outputs: the A lights follow X1 to X3 and the B lights follow Y1
                // to Y3.
                case AnalogCurrentOutputTypes._0_6x32A_100VA:
                    lnIA1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA2PanelLight.SetBackgroundColor(spCurrentX2.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA3PanelLight.SetBackgroundColor(spCurrentX3.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB1PanelLight.SetBackgroundColor(spCurrentY1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB2PanelLight.SetBackgroundColor(spCurrentY2.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB3PanelLight.SetBackgroundColor(spCurrentY3.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    break;
                // Three outputs: each B light mirrors the A light of the same index, so the Y
                // spinners are ignored; X1 drives IA1 and IB1, X2 drives IA2 and IB2, X3 drives
                // IA3 and IB3.
                case AnalogCurrentOutputTypes._1_3x64A_200VA:
                    lnIA1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA2PanelLight.SetBackgroundColor(spCurrentX2.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA3PanelLight.SetBackgroundColor(spCurrentX3.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB2PanelLight.SetBackgroundColor(spCurrentX2.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB3PanelLight.SetBackgroundColor(spCurrentX3.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    break;
                // Two outputs: X1 drives IA1 and IA2, X2 drives IB1 and IB2, and the third light
                // of each group is always off.
                case AnalogCurrentOutputTypes._2_2x32A_200VA:
                    lnIA1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA2PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA3PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnIB1PanelLight.SetBackgroundColor(spCurrentX2.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB2PanelLight.SetBackgroundColor(spCurrentX2.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB3PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    break;
                // Single output driven by X1 on four lights, with IA3 and IB3 always off.
                case AnalogCurrentOutputTypes._3_1x32A_400VA:
                    lnIA1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA2PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA3PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnIB1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB2PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB3PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    break;
                // Single output driven by X1 on all six lights.
                case AnalogCurrentOutputTypes._4_1x128A_400VA:
                    lnIA1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA2PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIA3PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB1PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB2PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    lnIB3PanelLight.SetBackgroundColor(spCurrentX1.SelectedItemId != 0
                        ? Color.ParseColor("#FFFF00")
                        : Color.ParseColor("#90000000"));
                    break;
                // With the output unused, all six lights are off whatever the spinners hold.
                case AnalogCurrentOutputTypes._5_NotUsed:
                    lnIA1PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnIA2PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnIA3PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnIB1PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnIB2PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    lnIB3PanelLight.SetBackgroundColor(Color.ParseColor("#90000000"));
                    break;
            }

            // Unlike the other status lights, the power light shows the red color instead of the
            // translucent off color while the server is not connected.
            lnPowerLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#FF0000"));
            lnConnectedLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));
            lnMainRelayLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));
            // The error light is on whenever ErrorsListShow holds at least one entry and off when
            // it is empty.
            lnErrorLight.SetBackgroundColor(SplashActivity.OwnerController.Server
                .RecivePacketData.ErrorsListShow.Count == 0
                ? Color.ParseColor("#90000000")
                : Color.ParseColor("#FFFF00"));
            // Reads the entry at index 3 of ChannelsForDTBL; the light is off only when its Target
            // converts to the integer 0 through Convert.ToInt32.
            lnVdcPanelLight.SetBackgroundColor(
                Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig
                    .Voltage.ChannelsForDTBL[3].Target) == 0
                    ? Color.ParseColor("#90000000")
                    : Color.ParseColor("#FFFF00"));
        }

        /// <summary>
        /// Lights each binary output light when its target spinner's selected item id is not 0,
        /// then sets the same status lights as CurrentPanelLight, so calling either method
        /// refreshes power, connection, relay, error and DC-voltage lights.
        /// </summary>
        private void BinOutPanelLight()
        {
            lnBinOut1PanelLight.SetBackgroundColor(spBinaryOutputTarget1.SelectedItemId != 0
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));
            lnBinOut2PanelLight.SetBackgroundColor(spBinaryOutputTarget2.SelectedItemId != 0
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));
            lnBinOut3PanelLight.SetBackgroundColor(spBinaryOutputTarget3.SelectedItemId != 0
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));
            lnBinOut4PanelLight.SetBackgroundColor(spBinaryOutputTarget4.SelectedItemId != 0
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));

            lnPowerLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#FF0000"));
            lnConnectedLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));
            lnMainRelayLight.SetBackgroundColor(SplashActivity.OwnerController.Server.IsConnected
                ? Color.ParseColor("#FFFF00")
                : Color.ParseColor("#90000000"));
            lnErrorLight.SetBackgroundColor(SplashActivity.OwnerController.Server
                .RecivePacketData.ErrorsListShow.Count == 0
                ? Color.ParseColor("#90000000")
                : Color.ParseColor("#FFFF00"));

            lnVdcPanelLight.SetBackgroundColor(
                Convert.ToInt32(SplashActivity.OwnerController.HardwareData.AnalogOutputConfig
                    .Voltage.ChannelsForDTBL[3].Target) == 0
                    ? Color.ParseColor("#90000000")
                    : Color.ParseColor("#FFFF00"));
        }

        private bool isFirstTimeVoltage = true;
        private bool isFirstTimeCurrent = true;

        /// <summary>
        /// Shows the wiring image for the visible output card. The voltage card is checked first,
        /// so it wins if both cards are visible. If neither card is visible, the image is left
        /// untouched.
        /// </summary>
        private void loadPicture()
        {
            if (cvVoltageOutput.Visibility == ViewStates.Visible)
            {
                // The image is made visible before the item checks, so the final branch can hide
                // it again. An item id with no branch keeps it visible with its previous
                // background.
                imgVoltageCurrent.Visibility = ViewStates.Visible;
                if (spVoltageType.SelectedItemId == 0)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_V_Relixed);
                }
                else if (spVoltageType.SelectedItemId == 1)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_V_Min90V);
                }
                else if (spVoltageType.SelectedItemId == 2)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_V_Plus90V);
                }
                else if (spVoltageType.SelectedItemId == 3)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_VD_Plus180V);
                }
                else if (spVoltageType.SelectedItemId == 4)
                {
                    // Item id 4 of the voltage type spinner hides the picture instead of picking a
                    // drawable.
                    imgVoltageCurrent.Visibility = ViewStates.Invisible;
                }
            }
            else if (cvCurrentOutput.Visibility == ViewStates.Visible)
            {
                imgVoltageCurrent.Visibility = ViewStates.Visible;
                if (spCurrentType.SelectedItemId == 0)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_A_1Range);
                }
                else if (spCurrentType.SelectedItemId == 1)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_A_2Ranges);
                }
                else if (spCurrentType.SelectedItemId == 2)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_A_3Ranges);
                }
                else if (spCurrentType.SelectedItemId == 3)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_AD_1Range);
                }
                else if (spCurrentType.SelectedItemId == 4)
                {
                    imgVoltageCurrent.SetBackgroundResource(Resource.Drawable.HW_blskirm_AD_2Ranges);
                }
                else if (spCurrentType.SelectedItemId == 5)
                {
                    // Item id 5 is the current type spinner's counterpart of voltage item 4 and
                    // hides the picture.
                    imgVoltageCurrent.Visibility = ViewStates.Invisible;
                }
            }
        }


        /// <summary>
        /// Rescales a typed value by factors of 1000 and moves the unit spinner position to match,
        /// so the number stays between 1 and 1000 in magnitude. unitCount is the highest unit
        /// position for the base unit; an unknown unit gives 0. Example for "V" (unitCount 3): "2500"
        /// at position 1 becomes "2.50" at position 2. The same value already at position 2 cannot
        /// move up, so the text is restored from entry.Tag and scaling stops.
        /// </summary>
        public Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {
            // unitCount is both the number of extra loop passes and the bound on how far position
            // may move up; an unknown unit gives a single pass and no upward scaling at all.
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
                    unitCount = 2;
                    break;
                case "A":
                    unitCount = 3;
                    break;
                case "Ω":
                    unitCount = 4;
                    break;
            }

            for (int i = 0; i <= unitCount; i++)
            {
                if (System.Convert.ToDouble(EntryNumber) == 0)
                {
                    break;
                }
                // Abs makes negative values scale the same way as positive ones. Each pass can
                // scale once down and once up, and there are unitCount + 1 passes.
                if (System.Math.Abs(System.Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    // Position may climb only while it is below unitCount - 1. Example for "s"
                    // (unitCount 4) at position 0 with "1234567": pass one gives "1234.57" at
                    // position 1, and pass two gives "1.23" at position 2. F2 rounding on each
                    // step drops the lower digits.
                    if (position < unitCount - 1)
                    {
                        EntryNumber = (System.Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position++;
                    }

                    else
                    {
                        // The text stored in the Tag of the entry field replaces the typed number,
                        // and the loop ends with whatever position earlier passes reached.
                        EntryNumber = entry.Tag.ToString();
                        break;
                    }
                }

                // This runs on the value left after the downscale above. Example for "V" at
                // position 2 with "0.0005": pass one gives "0.50" at position 1, and pass two
                // gives "500.00" at position 0.
                if (System.Math.Abs(System.Convert.ToDouble(EntryNumber)) < 1)
                {
                    if (position > 0)
                    {
                        // F2 rounding can collapse very small values, for example "0.000001"
                        // becomes "0.00", and the next pass then stops at the zero check.
                        EntryNumber = (System.Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position--;
                    }

                    else
                    {
                        // At position 0 there is no smaller unit, so the text stored in the Tag of
                        // the entry field replaces the typed number and the loop ends.
                        EntryNumber = entry.Tag.ToString();
                        break;
                    }
                }
            }

            return new Tuple<string, int>(EntryNumber, position);
        }

        /// <summary>
        /// Writes the text first and then moves the unit spinner to the position computed for the
        /// same value, so both views describe one quantity.
        /// </summary>
        private void load(EditText entry, Spinner label, double value, string unit)
        {
            Tuple<string, int> numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = numberAndUnit.Item1;
            label.SetSelection(numberAndUnit.Item2);
        }

        /// <summary>
        /// Starts from the base unit's position, which is 2 for s, V, A and Ω and 1 for Hz. It then
        /// scales by 1000 up or down for unitCount + 1 passes. Example for "Hz": 1500 becomes 1.5
        /// at position 2. For "V", 0.0025 becomes 2.5 at position 1. An unknown unit starts at
        /// position 0 with a single pass.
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
                    unitCount = 2;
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

            for (int i = 0; i <= unitCount; i++)
            {
                // Only values of 1000 or more are scaled down, so negative values are never
                // changed by this check.
                if (System.Convert.ToDouble(EntryNumber) >= 1000)
                {
                    EntryNumber = System.Convert.ToDouble(EntryNumber) / 1000;
                    // Position is not bounded by unitCount, so a very large value can go past the
                    // last spinner item.
                    position++;
                }

                // Only values strictly between 0 and 1 are scaled up, so zero and negative values
                // keep the base position. The returned text uses default double formatting, not
                // the two-decimal format used by correctNumberAndUnit.
                if (System.Convert.ToDouble(EntryNumber) < 1 && (System.Convert.ToDouble(EntryNumber)) > 0)
                {
                    EntryNumber = (System.Convert.ToDouble(EntryNumber)) * 1000;
                    position--;
                }
            }

            return new Tuple<string, int>(EntryNumber.ToString(), position);
        }

        /// <summary>
        /// Converts entered text to a base-unit number using only the first character of a unit
        /// longer than one character as its prefix. Example: "2.5" with "mA" gives 2.5 × 0.001 =
        /// 0.0025, while "V" (length 1) becomes "" and gives factor 1.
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

            double factor = 1;
            // Prefixes other than µ, m and k fall to the default factor of 1, and so does the
            // first letter of an unprefixed multi-letter unit such as "Hz".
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
                default:
                    factor = 1;
                    break;
            }

            // Empty text or a lone minus sign is read as 0. Whichever entry's text was passed in,
            // edtBinaryThreshold is the field set to "0".
            if (EntryNumber == "" || EntryNumber == "-")
            {
                EntryNumber = "0";
                edtBinaryThreshold.Text = "0";
            }

            return System.Convert.ToDouble(EntryNumber) * factor;
        }

        /// <summary>
        /// EstimatedKeyboardDP is 148 dp on API level 21 and later and 100 dp before it.
        /// OnGlobalLayout converts it to pixels as the keyboard-detection threshold.
        /// </summary>
        public int defaultKeyboardHeightDP = 100;
        public int EstimatedKeyboardDP = 100 + ((int) Build.VERSION.SdkInt >= 21 ? 48 : 0);
        /// <summary>
        /// OnGlobalLayout fills this rectangle in place on each layout pass.
        /// </summary>
        public Rect rect = new Rect();
        public int numberOfBinaryInputMeasSelected = 8;

        /// <summary>
        /// Shared touch listener that only raises the activity's spinnerTouched flag; the flag
        /// lives on the activity, so every view using this listener sets the same field.
        /// </summary>
        public class MyTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public HardWareConfigActivity hardWareConfigActivity;

            public MyTouchListener(HardWareConfigActivity hwContext)
            {
                hardWareConfigActivity = hwContext;
            }
            

            public bool OnTouch(View v, MotionEvent e)
            {
                hardWareConfigActivity.spinnerTouched = true;
                // Returning false leaves the touch unconsumed, so the view still handles it
                // normally, such as a spinner opening its dropdown.
                return false;
            }
            
        }

        /// <summary>
        /// Runs on global layout changes and treats a large gap between the root view height and
        /// the visible frame as an open soft keyboard.
        /// </summary>
        public void OnGlobalLayout()
        {
            // Converts the dp estimate to pixels for this display; for example, 148 dp at density
            // 2.0 gives 296 px.
            int heightThreshold = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP,
                Window.DecorView.RootView.Resources.DisplayMetrics);
            // Example: root height 1920 with a visible frame from top 72 to bottom 1000 gives a
            // difference of 1920 - 928 = 992, which is at least 296, so the keyboard counts as
            // shown.
            Window.DecorView.RootView.GetWindowVisibleDisplayFrame(rect);
            // IMPL NOTE : rect.top was suppose to be 0 but somehow it has an offset. Thus rect.top is added
            int heightDiff = Window.DecorView.RootView.Height - (rect.Bottom - rect.Top);
            if (heightDiff >= heightThreshold)
            {
                // softkeyboard is just shown. we should set the flag
                hideShowSoftKeyboardFlag = true;
            }
            else
            {
                // Clearing focus happens only on the transition from shown to hidden, because the
                // flag is reset right after; later layout passes with the keyboard hidden do
                // nothing.
                if (hideShowSoftKeyboardFlag)
                {
                    // we are coming from softkeyboard shown event, if soft keyboard
                    // is now hidden, clear the view.
                    Window.DecorView.RootView.ClearFocus();
                    hideShowSoftKeyboardFlag = false;
                }
            }
        }
    }
}
