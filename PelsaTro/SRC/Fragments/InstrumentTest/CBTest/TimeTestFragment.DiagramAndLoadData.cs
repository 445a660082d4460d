/*
 * Chooses the wiring diagram shown for the circuit-breaker timing test and copies the stored
 * timing-test settings into the form's controls. Change_pic_TimeTest picks an image from three
 * inputs: the easy-mode flag on the shared test template, the external-supply radio button and the
 * two bin spinners. It also gives the image view a matching Tag string. LoadData reads its values
 * from SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest and writes them to radio
 * buttons, checkboxes, spinners and text fields. It sends numeric values through two helpers that
 * split a number into display text and a unit. LoadData sets rbExternal, spBinInput and
 * spBinOutput, so Change_pic_TimeTest shows the diagram for the loaded template when it runs after
 * LoadData.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using QuareLia;
using Android.Support.V4.App;
using PelsaTro.SRC.Activities.Splash;
using Xamarin.Forms;
using ImageViews.Photo;
using PelsaTro.SRC.Activities;
using Android.Graphics;
using static Android.Views.ViewGroup;
using static Android.Graphics.Paint;
using static Android.Widget.AdapterView;
using System.Runtime.Remoting.Contexts;
using Android.Support.V4.Content;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public partial class TimeTestFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Each matched case sets the drawable and a Tag string together. The Tag can be read back
        /// from the view later, because the image alone does not expose which resource was set. A
        /// combination that no branch lists leaves the previous image and Tag in place.
        /// </summary>
        public void Change_pic_TimeTest()
        {
            // Easy mode ignores both bin spinners and picks between just two diagrams, chosen only
            // by the external-supply radio button.
            if(SplashActivity.OwnerController.TestTemplate.CBtest.TestObject.EasyMode)
            {
                if(rbExternal.Checked)
                {
                    imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_C_O_12_ExternalPS);
                    imgTimingTest.Tag = "CB_TimeTest_C_O_12_ExternalPS";
                }
                else
                {
                    // In easy mode without external supply, the Tag is the same one the advanced
                    // branch sets for output id 0 with input id 1, although the drawable differs.
                    imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_C_O_Coil_12);
                    imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_12";
                }
            }
            else
            {
                // Outside easy mode the choice is a table lookup on three inputs. rbExternal
                // selects the external-supply set (the 3_ drawables) or the other set (the 2_
                // drawables). spBinOutput's item id 0 to 6 selects coil pair 12, 13, 14, 23, 24 or
                // 34, or the 123 series diagram. spBinInput's item id selects the plain diagram
                // for 1 and the Dry LargeSize diagram for 0.
                if (rbExternal.Checked)
                {
                    // The tests use SelectedItemId rather than the selected position, so the
                    // branches key on the adapter's item ids. With ids equal to positions, the
                    // third output row with the first input row (ids 2 and 0) reaches the 14 Dry
                    // External LargeSize branch.
                    if (spBinOutput.SelectedItemId == 0 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil12_External);
                        // This Tag is the same string the easy-mode external branch sets, although
                        // the drawable differs, so the Tag alone does not tell these two images
                        // apart.
                        imgTimingTest.Tag = "CB_TimeTest_C_O_12_ExternalPS";
                    }
                    else if (spBinOutput.SelectedItemId == 0 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil12_Dry_External_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Dry_12_ExternalPS_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 1 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil13_External);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_13_ExternalPS";
                    }
                    else if (spBinOutput.SelectedItemId == 1 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil13_Dry_External_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Dry_13_ExternalPS_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 2 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil14_External);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_14_ExternalPS";
                    }
                    else if (spBinOutput.SelectedItemId == 2 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil14_Dry_External_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Dry_14_ExternalPS_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 3 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil23_External);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_23_ExternalPS";
                    }
                    else if (spBinOutput.SelectedItemId == 3 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil23_Dry_External_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Dry_23_ExternalPS_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 4 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil24_External);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_24_ExternalPS";
                    }
                    else if (spBinOutput.SelectedItemId == 4 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil24_Dry_External_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Dry_24_ExternalPS_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 5 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil34_External);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_34_ExternalPS";
                    }
                    else if (spBinOutput.SelectedItemId == 5 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil34_Dry_External_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Dry_34_ExternalPS_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 6 && spBinInput.SelectedItemId == 1)
                    {
                        // Output id 6 selects the series diagram. Its Tag ends in
                        // ExternalPowerSupply rather than the ExternalPS suffix used by the other
                        // external branches.
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil123_Series_External);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Series_ExternalPowerSupply";
                    }
                    else if (spBinOutput.SelectedItemId == 6 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_3_coil123_Dry_Series_External_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Dry_Series_ExternalPS_LargeSize";
                    }

                }
                else
                {
                    // This branch follows the same output and input table as the external branch,
                    // using the coil drawables. An input id other than 0 or 1, or an output id
                    // above 6, matches nothing here.
                    if (spBinOutput.SelectedItemId == 0 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil12);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_12";
                    }
                    else if (spBinOutput.SelectedItemId == 0 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil12_Dry_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Dry_12_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 1 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil13);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_13";
                    }
                    else if (spBinOutput.SelectedItemId == 1 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil13_Dry_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Dry_13_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 2 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil14);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_14";
                    }
                    else if (spBinOutput.SelectedItemId == 2 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil14_Dry_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Dry_14_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 3 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil23);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_23";
                    }
                    else if (spBinOutput.SelectedItemId == 3 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil23_Dry_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Dry_23_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 4 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil24);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_24";
                    }
                    else if (spBinOutput.SelectedItemId == 4 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil24_Dry_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Dry_24_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 5 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil34);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_34";
                    }
                    else if (spBinOutput.SelectedItemId == 5 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil34_Dry_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Dry_34_LargeSize";
                    }
                    else if (spBinOutput.SelectedItemId == 6 && spBinInput.SelectedItemId == 1)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil123_Series);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Series";
                    }
                    else if (spBinOutput.SelectedItemId == 6 && spBinInput.SelectedItemId == 0)
                    {
                        imgTimingTest.SetImageResource(Resource.Drawable.CB_TimeTest_2_coil123_Dry_Series_LargeSize);
                        imgTimingTest.Tag = "CB_TimeTest_C_O_Coil_Dry_Series_LargeSize";
                    }
                }
            }

        }


        /// <summary>
        /// The label is written first and the number second, because DetectUnit reads the label
        /// text just written and its result scales the raw value. Swapping the two statements would
        /// scale by the label's previous text. ToString("F2") gives two decimals and uses the
        /// current culture's decimal separator.
        /// </summary>
        void loadWithUnitText(EditText entry, EditText label, double value, string unit)
        {
            label.Text = ConvertNumberToUnit(value) + unit;
            entry.Text = (value * DetectUnit(label.Text)).ToString("F2");
        }
        /// <summary>
        /// Unlike loadWithUnitText, this shows the unit in a spinner. convertDataTONumberUnit
        /// returns a pair: Item1 is the text for the entry field, and Item2 is used as the spinner
        /// position for the unit.
        /// </summary>
        void load(EditText entry, Spinner label, double value, string unit)
        {
            var numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = numberAndUnit.Item1;
            label.SetSelection(numberAndUnit.Item2);
        }

        /// <summary>
        /// Copies one TimingTest record into the controls in a fixed order. It sets the
        /// power-supply radio buttons, the command-termination checkbox and the bin spinners first.
        /// Then come the peak and steady-state currents, the situation spinner and the state time.
        /// Last come the durations of each timing sequence, the minimum time, the external power
        /// and the AC checkbox. Nothing is written back to the template here.
        /// </summary>
        public void LoadData()
        {
            // Only AMT and External are mapped. Any other PowerSupply value leaves the radio
            // buttons as they were.
            if (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.AMT)
            {
                rbAmt.Checked = true;
            }
            else if (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.External)
            {
                rbExternal.Checked = true;
            }
            // Both branches assign the checkbox, so a box left checked earlier is cleared when the
            // template flag is false.
            if (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CommandTermination)
            {
                chCommandTermination.Checked = true;
            }
            else
            {
                chCommandTermination.Checked = false;
            }

            // The enum is cast straight to a spinner position, so each enum's numeric value has to
            // follow the order of the spinner's entries. For example, a BinType whose value is 1
            // selects the second input entry. Change_pic_TimeTest then sees item id 1 when the
            // adapter's ids equal positions.
            spBinInput.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_Binout_BinType);
            // BinMode feeds the output spinner that Change_pic_TimeTest reads for its coil-pair
            // choice. Numeric values 0 to 6 are the ones that method has diagrams for.
            spBinOutput.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_Binout_BinMode);

            // Peak and steady-state currents go through loadWithUnitText, which fills a value field and a
            // unit-label field rather than a unit spinner.
            loadWithUnitText(edtPeakCurrent_01, edtPeakCurrent_01_Ma, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_01, "A");
            loadWithUnitText(edtPeakCurrent_02, edtPeakCurrent_02_Ma, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_02, "A");
            loadWithUnitText(edtPeakCurrent_03, edtPeakCurrent_03_Ma, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_03, "A");

            loadWithUnitText(edtSteadyStateCurrent_01, edtSteadyStateCurrent_01_Ma, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_01, "A");
            loadWithUnitText(edtSteadyStateCurrent_02, edtSteadyStateCurrent_02_Ma, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_02, "A");
            loadWithUnitText(edtSteadyStateCurrent_03, edtSteadyStateCurrent_03_Ma, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_03, "A");


            // Situation is also cast to a position, so its enum order has to match spTimingTest's
            // entries.
            spTimingTest.SetSelection((int)SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Situation);

            // StateTime is written with the default ToString, with no unit and no scaling, unlike
            // the durations below.
            edtStateTimeTimingTest.Text = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime.ToString();

            // Each duration is divided by 1000.0 and passed with unit s, so the stored number is
            // in thousandths of a second. A stored 250 arrives as 0.25, and
            // convertDataTONumberUnit builds the displayed text and unit choice from that. The
            // 1000.0 literal keeps the division in floating point even when the field is an
            // integer.
            load(edtCB_O_PreTime, spCB_O_PreTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_PreTime / 1000.0, "s");
            load(edtCB_O_OpenTime, spCB_O_OpenTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_OpenTime / 1000.0, "s");
            load(edtCB_O_PostTime, spCB_O_PostTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_PostTime / 1000.0, "s");

            // The close sequence uses the same scaling and helper as the open sequence, with one
            // entry field and one unit spinner per phase.
            load(edtCB_C_PreTime, spCB_C_PreTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_PreTime / 1000.0, "s");
            load(edtCB_C_CloseTime, spCB_C_CloseTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_CloseTime / 1000.0, "s");
            load(edtCB_C_PostTime, spCB_C_PostTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_PostTime / 1000.0, "s");

            // The OC and CO blocks list their phases in sequence order. Each template field pairs
            // with its own entry field and unit spinner, so a new phase needs both controls and a
            // line here.
            load(edtCB_OC_PreTime, spCB_OC_PreTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_PreTime / 1000.0, "s");
            load(edtCB_OC_OpenTime, spCB_OC_OpenTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_OpenTime / 1000.0, "s");
            load(edtCB_OC_DeadTime, spCB_OC_DeadTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_DeadTime / 1000.0, "s");
            load(edtCB_OC_CloseTime, spCB_OC_CloseTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_CloseTime / 1000.0, "s");
            load(edtCB_OC_PostTime, spCB_OC_PostTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_PostTime / 1000.0, "s");

            load(edtCB_CO_PreTime, spCB_CO_PreTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_PreTime / 1000.0, "s");
            load(edtCB_CO_DeadTime, spCB_CO_DeadTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_DeadTime / 1000.0, "s");
            load(edtCB_CO_CloseTime, spCB_CO_CloseTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_CloseTime / 1000.0, "s");
            load(edtCB_CO_OpenTime, spCB_CO_OpenTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_OpenTime / 1000.0, "s");
            load(edtCB_CO_PostTime, spCB_CO_PostTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_PostTime / 1000.0, "s");

            // The two O_CO sequences each have two open times and two dead times. They load from
            // separate template fields, the plain ones and the _2 ones, into separate controls.
            load(edtCB_O_CO_PreTime, spCB_O_CO_PreTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime / 1000.0, "s");
            load(edtCB_O_CO_OpenTime1, spCB_O_CO_OpenTime1Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 / 1000.0, "s");
            load(edtCB_O_CO_DeadTime1, spCB_O_CO_DeadTime1Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1 / 1000.0, "s");
            load(edtCB_O_CO_DeadTime2, spCB_O_CO_DeadTime2Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2 / 1000.0, "s");
            load(edtCB_O_CO_CloseTime, spCB_O_CO_CloseTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime / 1000.0, "s");
            load(edtCB_O_CO_OpenTime2, spCB_O_CO_OpenTime2Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2 / 1000.0, "s");
            load(edtCB_O_CO_PostTime, spCB_O_CO_PostTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_PostTime / 1000.0, "s");


            load(edtCB_O_CO_2_PreTime, spCB_O_CO_2_PreTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime / 1000.0, "s");
            load(edtCB_O_CO_2_OpenTime1, spCB_O_CO_2_OpenTime1Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1 / 1000.0, "s");
            load(edtCB_O_CO_2_DeadTime1, spCB_O_CO_2_DeadTime1Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime1 / 1000.0, "s");
            load(edtCB_O_CO_2_DeadTime2, spCB_O_CO_2_DeadTime2Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2 / 1000.0, "s");
            load(edtCB_O_CO_2_CloseTime, spCB_O_CO_2_CloseTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime / 1000.0, "s");
            load(edtCB_O_CO_2_OpenTime2, spCB_O_CO_2_OpenTime2Unit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 / 1000.0, "s");
            load(edtCB_O_CO_2_PostTime, spCB_O_CO_2_PostTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_PostTime / 1000.0, "s");

            // MinTime goes into its own field and unit spinner with unit s, after division by
            // 1000.
            load(edtTimingTestMinTime, spTimingTestMinTimeUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.MinTime / 1000, "s");

            // ExternalPower is passed without scaling and with unit V, so the helper receives the
            // stored number as it is.
            load(edtExternalPower, spExternalPowerUnit, SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.ExternalPower, "V");

            // The AC flag is copied directly to the checkbox on every call, unlike the
            // power-supply radio buttons, which change only for the two mapped values.
            chExternalAC.Checked = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.ExternalAC;


        }
    }

}
