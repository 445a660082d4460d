using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using QuareLia;
using MySystem;
using System;
using PelsaTro.SRC.Activities.InstrumentTest;
using PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public partial class TimeTestFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Writes every form value onto the template object in place and returns nothing. Callers
        /// get no success flag, so an exception thrown midway is the only sign that the save
        /// stopped.
        /// </summary>
        private void SaveChangesOfCBTest()
        {
            // The template type is switched to CBTest before any timing field is written, so it
            // changes even if a later conversion throws.
            SplashActivity.OwnerController.TestTemplate.TemplateType = TestTemplateTypes.CBTest;
            // If neither radio button is checked, PowerSupply keeps whatever value it held before.
            if (rbAmt.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PowerSupply = CBTimingPowerSupply.AMT;
            else if (rbExternal.Checked)
                SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PowerSupply = CBTimingPowerSupply.External;
            // The spinner's SelectedItemId is a long, narrowed to int and cast to the enum. The
            // stored value is only meaningful when the item ids line up with the enum's numeric
            // values.
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_Binout_BinType = (InprogressBinaryType)(int)spBinInput.SelectedItemId;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_Binout_BinMode = (CBBinaryoutputMode)(int)spBinOutput.SelectedItemId;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_01 = Convert.ToDouble(edtPeakCurrent_01.Text) / DetectUnit(edtPeakCurrent_01_Ma.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_02 = Convert.ToDouble(edtPeakCurrent_02.Text) / DetectUnit(edtPeakCurrent_02_Ma.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_03 = Convert.ToDouble(edtPeakCurrent_03.Text) / DetectUnit(edtPeakCurrent_03_Ma.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_01 = Convert.ToDouble(edtSteadyStateCurrent_01.Text) / DetectUnit(edtSteadyStateCurrent_01_Ma.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_02 = Convert.ToDouble(edtSteadyStateCurrent_02.Text) / DetectUnit(edtSteadyStateCurrent_02_Ma.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_03 = Convert.ToDouble(edtSteadyStateCurrent_03.Text) / DetectUnit(edtSteadyStateCurrent_03_Ma.Text);
            // StateTime is stored exactly as typed, with no unit conversion and no scaling.
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = Convert.ToDouble(edtStateTimeTimingTest.Text);
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Situation = (CBTimingSituation)(int)spTimingTest.SelectedItemId;
            // Each time field goes through changeToNumber with the text of its unit spinner's
            // selected item, and the result is multiplied by 1000. For example, if changeToNumber
            // returns 0.25, the stored value is 250. A spinner with no selection makes
            // SelectedItem.ToString() throw.
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_PreTime = changeToNumber(edtCB_O_PreTime.Text, spCB_O_PreTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_OpenTime = changeToNumber(edtCB_O_OpenTime.Text, spCB_O_OpenTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_PostTime = changeToNumber(edtCB_O_PostTime.Text, spCB_O_PostTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_PreTime = changeToNumber(edtCB_C_PreTime.Text, spCB_C_PreTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_CloseTime = changeToNumber(edtCB_C_CloseTime.Text, spCB_C_CloseTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_PostTime = changeToNumber(edtCB_C_PostTime.Text, spCB_C_PostTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_PreTime = changeToNumber(edtCB_OC_PreTime.Text, spCB_OC_PreTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_OpenTime = changeToNumber(edtCB_OC_OpenTime.Text, spCB_OC_OpenTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_DeadTime = changeToNumber(edtCB_OC_DeadTime.Text, spCB_OC_DeadTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_CloseTime = changeToNumber(edtCB_OC_CloseTime.Text, spCB_OC_CloseTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_PostTime = changeToNumber(edtCB_OC_PostTime.Text, spCB_OC_PostTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_PreTime = changeToNumber(edtCB_CO_PreTime.Text, spCB_CO_PreTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_DeadTime = changeToNumber(edtCB_CO_DeadTime.Text, spCB_CO_DeadTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_CloseTime = changeToNumber(edtCB_CO_CloseTime.Text, spCB_CO_CloseTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_OpenTime = changeToNumber(edtCB_CO_OpenTime.Text, spCB_CO_OpenTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_PostTime = changeToNumber(edtCB_CO_PostTime.Text, spCB_CO_PostTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime = changeToNumber(edtCB_O_CO_PreTime.Text, spCB_O_CO_PreTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 = changeToNumber(edtCB_O_CO_OpenTime1.Text, spCB_O_CO_OpenTime1Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1 = changeToNumber(edtCB_O_CO_DeadTime1.Text, spCB_O_CO_DeadTime1Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2 = changeToNumber(edtCB_O_CO_DeadTime2.Text, spCB_O_CO_DeadTime2Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime = changeToNumber(edtCB_O_CO_CloseTime.Text, spCB_O_CO_CloseTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2 = changeToNumber(edtCB_O_CO_OpenTime2.Text, spCB_O_CO_OpenTime2Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_PostTime = changeToNumber(edtCB_O_CO_PostTime.Text, spCB_O_CO_PostTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime = changeToNumber(edtCB_O_CO_2_PreTime.Text, spCB_O_CO_2_PreTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1 = changeToNumber(edtCB_O_CO_2_OpenTime1.Text, spCB_O_CO_2_OpenTime1Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime1 = changeToNumber(edtCB_O_CO_2_DeadTime1.Text, spCB_O_CO_2_DeadTime1Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2 = changeToNumber(edtCB_O_CO_2_DeadTime2.Text, spCB_O_CO_2_DeadTime2Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime = changeToNumber(edtCB_O_CO_2_CloseTime.Text, spCB_O_CO_2_CloseTimeUnit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 = changeToNumber(edtCB_O_CO_2_OpenTime2.Text, spCB_O_CO_2_OpenTime2Unit.SelectedItem.ToString()) * 1000;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_PostTime = changeToNumber(edtCB_O_CO_2_PostTime.Text, spCB_O_CO_2_PostTimeUnit.SelectedItem.ToString()) * 1000;
            // MinTime is the only time field narrowed to an integer. Convert.ToInt32 rounds half
            // to even, so a scaled value of 2.5 becomes 2 and 3.5 becomes 4. A value outside the
            // int range throws OverflowException.
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.MinTime = Convert.ToInt32(changeToNumber(edtTimingTestMinTime.Text, spTimingTestMinTimeUnit.SelectedItem.ToString()) * 1000);
            // Unlike the time fields, ExternalPower stores the changeToNumber result without the
            // 1000 multiplier.
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.ExternalPower = changeToNumber(edtExternalPower.Text, spExternalPowerUnit.SelectedItem.ToString());
            // The two check box states are copied as plain booleans.
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.ExternalAC = chExternalAC.Checked;
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CommandTermination = chCommandTermination.Checked;
        }

        /// <summary>
        /// Returns a numbering label such as "2)", "2-3)" or "2-3-1)" for the given heading level.
        /// Each call increments only the counter for its own level and reads the higher levels as
        /// they stand. Starting with all counters at 0, calls for H1, H2, H2, H1 and H2 return
        /// "1)", "1-1)", "1-2)", "2)" and "2-3)".
        /// </summary>
        private string ReportHeader(LevelIncludeNumber level)
        {
            switch (level)
            {
                // Incrementing the top level does not reset counterReport2 or counterReport3.
                case LevelIncludeNumber.H1:
                    counterReport1++;
                    return counterReport1 + ")";
                // The label combines the current H1 count with the newly incremented H2 count.
                case LevelIncludeNumber.H2:
                    counterReport2++;
                    return counterReport1 + "-" + counterReport2 + ")";
                // The H3 label includes all three counters, joined by hyphens.
                case LevelIncludeNumber.H3:
                    counterReport3++;
                    return counterReport1 + "-" + counterReport2 + "-" + counterReport3 + ")";
            }
            // Any level other than H1, H2 or H3 returns null, and no counter changes.
            return null;
        }
    }
}
