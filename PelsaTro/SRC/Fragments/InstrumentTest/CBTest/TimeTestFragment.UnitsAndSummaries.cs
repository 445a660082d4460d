/*
 * Normalizes the number-and-prefix pairs typed into the timing test's edit fields and fills the
 * three result-series rows of the fragment. SaveChangedCBTest is the shared edit handler. It finds
 * which EditText raised the event and passes that field's text, its paired spinner's position and
 * the quantity to correctNumberAndUnit. It writes the corrected text and position back, then calls
 * SaveChangesOfCBTest and Calc_TimeState. Spinner positions are treated as steps of a factor of
 * 1000, and the helpers convert between base-unit values and prefixed values. The summary methods
 * read results from SplashActivity.OwnerController and show either the stored values with pass or
 * fail icons, or a not-tested text with a folder icon.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Runtime;
using Java.Lang;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Fragments.InstrumentTest.CBTest;
using Plugin.Permissions;
using QuareLia;
using Android;
using LorroVan;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public partial class TimeTestFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Function


        /// <summary>
        /// Each branch pairs one EditText with its own unit spinner and the quantity it measures.
        /// Adding a field means adding a branch that names all three, or its text is never
        /// normalized here.
        /// </summary>
        private void SaveChangedCBTest(object sender, System.EventArgs e)
        {
            EditText editText = sender as EditText;
            // A sender that is not an EditText leaves every field untouched and also skips the
            // save and recalculation at the end.
            if (editText == null)
                return;

            // Only the external power field is normalized as volts; every other branch passes
            // seconds, which gives it a different upper limit on spinner positions in
            // correctNumberAndUnit.
            if (editText == edtExternalPower)
            {
                // Example: text "1500" at position 2 for volts. There unitCount is 3, so the upper
                // limit is position 1 and 2 is not below it; the text is replaced from entry.Tag
                // instead of moving to position 3.
                System.Tuple<string, int> portion = correctNumberAndUnit(edtExternalPower.Text, spExternalPowerUnit.SelectedItemPosition, PhysicalQuntity.V);
                edtExternalPower.Text = portion.Item1;
                spExternalPowerUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtStateTimeTimingTest)
            {
                // The returned pair replaces both the text and the spinner position; for example
                // "0.25" at position 2 comes back as "250.00" at position 1.
                System.Tuple<string, int> portion = correctNumberAndUnit(edtStateTimeTimingTest.Text, spTimingTestMinTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtStateTimeTimingTest.Text = portion.Item1;
                spTimingTestMinTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_PreTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_PreTime.Text, spCB_O_PreTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_PreTime.Text = portion.Item1;
                spCB_O_PreTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_OpenTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_OpenTime.Text, spCB_O_OpenTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_OpenTime.Text = portion.Item1;
                spCB_O_OpenTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_PostTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_PostTime.Text, spCB_O_PostTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_PostTime.Text = portion.Item1;
                spCB_O_PostTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_C_PreTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_C_PreTime.Text, spCB_C_PreTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_C_PreTime.Text = portion.Item1;
                spCB_C_PreTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_C_CloseTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_C_CloseTime.Text, spCB_C_CloseTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_C_CloseTime.Text = portion.Item1;
                spCB_C_CloseTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_C_PostTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_C_PostTime.Text, spCB_C_PostTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_C_PostTime.Text = portion.Item1;
                spCB_C_PostTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_OC_PreTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_OC_PreTime.Text, spCB_OC_PreTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_OC_PreTime.Text = portion.Item1;
                spCB_OC_PreTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_OC_OpenTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_OC_OpenTime.Text, spCB_OC_OpenTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_OC_OpenTime.Text = portion.Item1;
                spCB_OC_OpenTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_OC_DeadTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_OC_DeadTime.Text, spCB_OC_DeadTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_OC_DeadTime.Text = portion.Item1;
                spCB_OC_DeadTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_OC_CloseTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_OC_CloseTime.Text, spCB_OC_CloseTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_OC_CloseTime.Text = portion.Item1;
                spCB_OC_CloseTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_OC_PostTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_OC_PostTime.Text, spCB_OC_PostTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_OC_PostTime.Text = portion.Item1;
                spCB_OC_PostTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_CO_PreTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_CO_PreTime.Text, spCB_CO_PreTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_CO_PreTime.Text = portion.Item1;
                spCB_CO_PreTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_CO_CloseTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_CO_CloseTime.Text, spCB_CO_CloseTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_CO_CloseTime.Text = portion.Item1;
                spCB_CO_CloseTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_CO_DeadTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_CO_DeadTime.Text, spCB_CO_DeadTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_CO_DeadTime.Text = portion.Item1;
                spCB_CO_DeadTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_CO_OpenTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_CO_OpenTime.Text, spCB_CO_OpenTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_CO_OpenTime.Text = portion.Item1;
                spCB_CO_OpenTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_CO_PostTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_CO_PostTime.Text, spCB_CO_PostTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_CO_PostTime.Text = portion.Item1;
                spCB_CO_PostTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_PreTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_PreTime.Text, spCB_O_CO_PreTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_PreTime.Text = portion.Item1;
                spCB_O_CO_PreTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_OpenTime1)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_OpenTime1.Text, spCB_O_CO_OpenTime1Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_OpenTime1.Text = portion.Item1;
                spCB_O_CO_OpenTime1Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_DeadTime1)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_DeadTime1.Text, spCB_O_CO_DeadTime1Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_DeadTime1.Text = portion.Item1;
                spCB_O_CO_DeadTime1Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_CloseTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_CloseTime.Text, spCB_O_CO_CloseTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_CloseTime.Text = portion.Item1;
                spCB_O_CO_CloseTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_DeadTime2)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_DeadTime2.Text, spCB_O_CO_DeadTime2Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_DeadTime2.Text = portion.Item1;
                spCB_O_CO_DeadTime2Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_OpenTime2)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_OpenTime2.Text, spCB_O_CO_OpenTime2Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_OpenTime2.Text = portion.Item1;
                spCB_O_CO_OpenTime2Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_PostTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_PostTime.Text, spCB_O_CO_PostTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_PostTime.Text = portion.Item1;
                spCB_O_CO_PostTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_2_PreTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_2_PreTime.Text, spCB_O_CO_2_PreTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_2_PreTime.Text = portion.Item1;
                spCB_O_CO_2_PreTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_2_OpenTime1)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_2_OpenTime1.Text, spCB_O_CO_2_OpenTime1Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_2_OpenTime1.Text = portion.Item1;
                spCB_O_CO_2_OpenTime1Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_2_DeadTime1)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_2_DeadTime1.Text, spCB_O_CO_2_DeadTime1Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_2_DeadTime1.Text = portion.Item1;
                spCB_O_CO_2_DeadTime1Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_2_CloseTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_2_CloseTime.Text, spCB_O_CO_2_CloseTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_2_CloseTime.Text = portion.Item1;
                spCB_O_CO_2_CloseTimeUnit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_2_DeadTime2)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_2_DeadTime2.Text, spCB_O_CO_2_DeadTime2Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_2_DeadTime2.Text = portion.Item1;
                spCB_O_CO_2_DeadTime2Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_2_OpenTime2)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_2_OpenTime2.Text, spCB_O_CO_2_OpenTime2Unit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_2_OpenTime2.Text = portion.Item1;
                spCB_O_CO_2_OpenTime2Unit.SetSelection(portion.Item2);
            }
            else if (editText == edtCB_O_CO_2_PostTime)
            {
                System.Tuple<string, int> portion = correctNumberAndUnit(edtCB_O_CO_2_PostTime.Text, spCB_O_CO_2_PostTimeUnit.SelectedItemPosition, PhysicalQuntity.s);
                edtCB_O_CO_2_PostTime.Text = portion.Item1;
                spCB_O_CO_2_PostTimeUnit.SetSelection(portion.Item2);
            }

            // These calls come after the field and spinner have been updated, and they also run
            // when the sender is an EditText that matched no branch.
            SaveChangesOfCBTest();
            Calc_TimeState();
        }

        /// <summary>
        /// Converts a typed number and its unit label to a base-unit value, multiplying by the
        /// factor chosen from the label's first character. Example: "250" with "ms" gives 250 ×
        /// 0.001 = 0.25.
        /// </summary>
        public double changeToNumber(string EntryNumber, string Entryunit)
        {
            // Only labels longer than one character are read as prefixed. A one-character label
            // such as "s" or "V" counts as the bare unit, so a lone "m" or "k" also gets factor 1.
            // A null label throws on Length.
            if (Entryunit.Length > 1)
            {
                Entryunit = Entryunit.Substring(0, 1);
            }
            else
            {
                Entryunit = "";
            }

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
                    factor = 1.0;
                    break;
                case "k":
                    factor = 1000.0;
                    break;
                // Any other first character, such as the base unit letter of a two-letter label,
                // falls back to factor 1.
                default:
                    factor = 1.0;
                    break;
            }
            if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == ".")
                EntryNumber = "0";
            return (Convert.ToDouble(EntryNumber) * factor);
        }

        /// <summary>
        /// Scales a base-unit value toward the range from 1 to below 1000, moving the position one
        /// step per factor of 1000 from the quantity's base position. Example: 0.25 s starts at
        /// position 2 and becomes 250 at position 1; 1500 V becomes 1.5 at position 3.
        /// </summary>
        public System.Tuple<string, int> convertDataTONumberUnit(double EntryNumber, string unit)
        {
            // An unknown unit leaves position at 0 and unitCount at 0, so the loop below runs a
            // single pass from index 0.
            int position = 0;
            int unitCount = 0;
           
            // These unitCount and starting-position pairs match correctNumberAndUnit's pass counts
            // and its reset positions, so both methods use the same index scale for a quantity.
            switch (unit)
            {
                case PhysicalQuntity.s:
                    {
                        unitCount = 4; position = 2; break;
                    }
                case PhysicalQuntity.V:
                    {
                        unitCount = 3; position = 2; break;
                    }
                case PhysicalQuntity.Hz:
                    {
                        unitCount = 2; position = 1; break;
                    }
                case PhysicalQuntity.A:
                    {
                        unitCount = 3; position = 2; break;
                    }
                case PhysicalQuntity.Ω:
                    {
                        unitCount = 4; position = 2; break;
                    }
            }


            // Position has no bound in this loop. For example, 0.000000001 s moves from position 2
            // to 1, 0 and then −1 over three passes, ending as 1.
            for (int i = 0; i <= unitCount; i++)
            {
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
                    position++;
                }
                // Zero and negative values fail the > 0 test, and negatives also fail >= 1000, so
                // both are returned unscaled at the base position.
                if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) * 1000;
                    position--;
                }

            }
            // The number is converted with Convert.ToString and no fixed format, unlike
            // correctNumberAndUnit's "F2" text, so a scaled 1/3 s keeps all its digits as
            // 333.333….
            return System.Tuple.Create(Convert.ToString(EntryNumber), position);

        }

        /// <summary>
        /// Normalizes a typed number for a spinner at the given position, moving one position per
        /// factor of 1000 until the number is at least 1 and below 1000, and returns the new text
        /// and position. The string is parsed again on every pass, so empty text throws
        /// FormatException on the first parse.
        /// </summary>
        public System.Tuple<string, int> correctNumberAndUnit(string EntryNumber, int position, string BaseUnit)
        {
            int unitCount = 0;

            // The pass count per quantity must match the number of prefixes in that quantity's
            // spinner; an unknown BaseUnit leaves unitCount at 0, so only one pass runs.
            switch (BaseUnit)
            {
                case PhysicalQuntity.s:
                    {
                        unitCount = 4; break;
                    }
                case PhysicalQuntity.V:
                    {
                        unitCount = 3; break;
                    }
                case PhysicalQuntity.Hz:
                    {
                        unitCount = 2; break;
                    }
                case PhysicalQuntity.A:
                    {
                        unitCount = 3; break;
                    }
                case PhysicalQuntity.Ω:
                    {
                        unitCount = 4; break;
                    }
            }
            // Runs unitCount + 1 passes at most, which bounds how many prefix steps one edit can move;
            // each pass rounds the text to two decimals with "F2".
            for (int i = 0; i <= unitCount; i++)
            {
                // Example for seconds: "1500" at position 2 is below the limit 3, so it becomes
                // "1.50" at position 3. Later passes leave it alone because 1.50 is already in
                // range.
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    // The upper limit is unitCount - 1, not unitCount: for seconds (unitCount 4) the spinner
                    // position may rise to 3 at most, so 5000 at position 3 is rejected rather
                    // than moved to position 4.
                    if (position < unitCount - 1)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position++;
                    }
                    else
                    {
                        // The text is replaced by the string form of entry.Tag, and the break also
                        // skips the below-1 check for this pass. That text is returned with the
                        // position unchanged.
                        EntryNumber = entry.Tag.ToString();
                        break;
                    }
                }
                // The test is < 1 with no lower bound, so zero and negative numbers also step down
                // here, one position per pass.
                if (Convert.ToDouble(EntryNumber) < 1)
                {
                    // Example: "0.25" at position 2 becomes "250.00" at position 1; "0.0004"
                    // becomes "0.40" and then "400.00" at position 0.
                    if (position > 0)
                    {
                        EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position--;
                    }
                    else
                    {
                        // Reached when a value is still below 1 at position 0. Example: "0" at
                        // position 2 steps to 1 and then 0 as "0.00" before landing here, and "-5"
                        // does the same as "-5000.00" and "-5000000.00". The text becomes "0" and
                        // the spinner returns to the quantity's base position.
                        EntryNumber = "0";
                        switch (BaseUnit)
                        {
                            case PhysicalQuntity.s:
                                {
                                    position = 2;
                                    break;
                                }
                            case PhysicalQuntity.V:
                                {
                                    position = 2;
                                    break;
                                }
                            case PhysicalQuntity.Hz:
                                {
                                    position = 1;
                                    break;
                                }
                            case PhysicalQuntity.A:
                                {
                                    position = 2;
                                    break;
                                }
                            case PhysicalQuntity.Ω:
                                {
                                    position = 2;
                                    break;
                                }
                        }

                        // Leaves the loop so the reset pair is returned without any further
                        // scaling.
                        break;
                    }
                }
            }
            // Text already from 1 to below 1000 is returned exactly as typed; only scaled text
            // gets two decimals. So "12.3456" keeps its digits while "0.12345" becomes "123.45" at
            // one position lower.
            return System.Tuple.Create(EntryNumber, position);

        }

        /// <summary>
        /// Picks a prefix letter for a base-unit value: 0.0005 gives "µ", 0.5 gives "m", 1500 gives
        /// "k". Values from 1 up to and including 1000, values at or below 0.000001, zero and
        /// negatives all give the empty string.
        /// </summary>
        private string ConvertNumberToUnit(double number)
        {
            if (number > 0.000001 && number < 0.001)
            {
                return "µ";
            }
            else if (number >= 0.001 && number < 1)
            {
                return "m";
            }
            else if (number > 1000)
            {
                return "k";
            }
            else return "";
        }

        /// <summary>
        /// Returns the multiplier that turns a base-unit value into the value for the given label,
        /// the inverse of changeToNumber's factor for these letters. Example: "ms" gives 1000, so
        /// 0.25 s becomes 250.
        /// </summary>
        private double DetectUnit(string unit)
        {
            // Unlike changeToNumber, a one-character label is read by its own letter, so "m" alone
            // gives 1000 and "s" gives 1. An empty label makes Substring throw
            // ArgumentOutOfRangeException.
            string u = unit.Substring(0, 1);
            switch (u)
            {
                case "m": return 1000;
                case "µ": return 1000000;
                case "k": return 0.001;
                default: return 1.0;
            }

        }
        #endregion
        #region Summary Result

        /// <summary>
        /// Fills the series 1 row's A, B, C and Sync cells. When IsResultReady is false, every cell
        /// shows AppConst.Not_Tested and the folder icon, whatever the stored results hold. When it
        /// is true, the stored value strings are shown as they are.
        /// </summary>
        private void SummaryOfResultSeries1()
        {
            txtCB_Serie1_A.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie1_A : AppConst.Not_Tested;
            txtCB_Serie1_B.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie1_B : AppConst.Not_Tested;
            txtCB_Serie1_C.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie1_C : AppConst.Not_Tested;
            txtCB_Serie1_Sync.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie1_Sync : AppConst.Not_Tested;

            // Nested conditional: not ready gives ic_folder; when ready, ic_check_green is shown
            // only for TestState.Passed, and ic_error_red for any other state.
            imgSerie1_A.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie1_A == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie1_B.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie1_B == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie1_C.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie1_C == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie1_Sync.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie1_Sync == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
        }

        /// <summary>
        /// Same rules as SummaryOfResultSeries1, reading the Serie2 values and states into the
        /// series 2 text and image views.
        /// </summary>
        private void SummaryOfResultSeries2()
        {
            txtCB_Serie2_A.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie2_A : AppConst.Not_Tested;
            txtCB_Serie2_B.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie2_B : AppConst.Not_Tested;
            txtCB_Serie2_C.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie2_C : AppConst.Not_Tested;
            txtCB_Serie2_Sync.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie2_Sync : AppConst.Not_Tested;

            imgSerie2_A.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie2_A == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie2_B.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie2_B == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie2_C.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie2_C == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie2_Sync.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie2_Sync == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
        }

        /// <summary>
        /// Same rules as SummaryOfResultSeries1, reading the Serie3 values and states into the
        /// series 3 text and image views.
        /// </summary>
        private void SummaryOfResultSeries3()
        {
            txtCB_Serie3_A.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie3_A : AppConst.Not_Tested;
            txtCB_Serie3_B.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie3_B : AppConst.Not_Tested;
            txtCB_Serie3_C.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie3_C : AppConst.Not_Tested;
            txtCB_Serie3_Sync.Text = SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie3_Sync : AppConst.Not_Tested;

            imgSerie3_A.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie3_A == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie3_B.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie3_B == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie3_C.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie3_C == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
            imgSerie3_Sync.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie3_Sync == TestState.Passed ? Resource.Drawable.ic_check_green : Resource.Drawable.ic_error_red : Resource.Drawable.ic_folder);
        }
        #endregion
    }
}
