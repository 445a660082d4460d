/*
 * Fills the circuit-breaker timing-test screen from the shared test template held by
 * SplashActivity.OwnerController, and resets it back to its "Not Tested" state. After a test ends,
 * ShowResultAfterEndTestInterface recalculates results when result data exists, then uses the
 * timing situation to choose how many current rows to show and which series summaries to fill.
 * ClearAll, DisableAll and EnableAll put the views into known states around a run, and GetEntries
 * maps an index to one of the time entry fields. A global-layout listener watches the visible
 * window height to detect the soft keyboard closing. A touch listener flags spinner interaction,
 * and SaveFileCBTest writes a report stream to disk.
 */
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using System;
using System.IO;
using System.Threading.Tasks;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.Room;
using QuareLia;


using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using PelsaTro.SRC.Activities.Splash;
using Fragment = Android.Support.V4.App.Fragment;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public partial class TimeTestFragment : Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Fills the fourth result row. Every text and icon checks IsResultReady on its own, so a
        /// row shown before results exist gets "Not Tested" text and the untested icon instead of
        /// stale template values.
        /// </summary>
        private void SummaryOfResultSeries4()
        {
            // The texts are copied from the template's preformatted string values; no parsing or
            // unit handling is done here.
            txtCB_Serie4_A.Text = SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie4_A
            : "Not Tested";

            txtCB_Serie4_B.Text = SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie4_B
            : "Not Tested";

            txtCB_Serie4_C.Text = SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie4_C
            : "Not Tested";

            txtCB_Serie4_Sync.Text = SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Value_Serie4_Sync
            : "Not Tested";

            // Nested conditional: when the result is ready, the icon depends on whether the state
            // is TestState.Passed. Otherwise the same resource that ClearAll uses for untested series
            // is shown. The phase and sync values of this row are the C-O times that the
            // fifth-series states grade.
            imgSerie4_A.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie5_A
            == TestState.Passed ? 2131230952 : 2131230956
            : 2131231043);

            imgSerie4_B.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie5_B
            == TestState.Passed ? 2131230952 : 2131230956
            : 2131231043);

            imgSerie4_C.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie5_C
            == TestState.Passed ? 2131230952 : 2131230956
            : 2131231043);

            imgSerie4_Sync.SetBackgroundResource(SplashActivity.OwnerController.IsResultReady
            ? SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.State_Serie5_Sync
            == TestState.Passed ? 2131230952 : 2131230956
            : 2131231043);
        }
        /// <summary>
        /// Maps a flat index to an entry field, so callers can loop over all time entries. The
        /// order is: 0–2 open, 3–5 close, 6–10 open-close, 11–15 close-open, 16–22 first
        /// open-close-open, 23–29 second open-close-open, 30 minimum time and 31 external power.
        /// For example, i = 8 gives edtCB_OC_DeadTime. Any index outside 0–31 returns null, so
        /// callers must check for null before use.
        /// </summary>
        private EditText GetEntries(int i)
        {
            switch (i)
            {
                case 0:
                    return edtCB_O_PreTime;
                case 1:
                    return edtCB_O_OpenTime;
                case 2:
                    return edtCB_O_PostTime;
                case 3:
                    return edtCB_C_PreTime;
                case 4:
                    return edtCB_C_CloseTime;
                case 5:
                    return edtCB_C_PostTime;
                case 6:
                    return edtCB_OC_PreTime;
                case 7:
                    return edtCB_OC_OpenTime;
                case 8:
                    return edtCB_OC_DeadTime;
                case 9:
                    return edtCB_OC_CloseTime;
                case 10:
                    return edtCB_OC_PostTime;
                case 11:
                    return edtCB_CO_PreTime;
                case 12:
                    return edtCB_CO_CloseTime;
                case 13:
                    return edtCB_CO_DeadTime;
                case 14:
                    return edtCB_CO_OpenTime;
                case 15:
                    return edtCB_CO_PostTime;
                case 16:
                    return edtCB_O_CO_PreTime;
                case 17:
                    return edtCB_O_CO_OpenTime1;
                case 18:
                    return edtCB_O_CO_DeadTime1;
                case 19:
                    return edtCB_O_CO_CloseTime;
                case 20:
                    return edtCB_O_CO_DeadTime2;
                case 21:
                    return edtCB_O_CO_OpenTime2;
                case 22:
                    return edtCB_O_CO_PostTime;
                case 23:
                    return edtCB_O_CO_2_PreTime;
                case 24:
                    return edtCB_O_CO_2_OpenTime1;
                case 25:
                    return edtCB_O_CO_2_DeadTime1;
                case 26:
                    return edtCB_O_CO_2_CloseTime;
                case 27:
                    return edtCB_O_CO_2_DeadTime2;
                case 28:
                    return edtCB_O_CO_2_OpenTime2;
                case 29:
                    return edtCB_O_CO_2_PostTime;
                case 30:
                    return edtTimingTestMinTime;
                case 31:
                    return edtExternalPower;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Does anything only while the rbAmt radio button is checked; with it unchecked, the six
        /// current fields keep their present contents.
        /// </summary>
        public void AmtRadioButtonIsCheckedInterface()
        {
            if (rbAmt.Checked)
            {
                // Each call passes a value field, its unit field, the matching template current
                // and the unit "A". The three peak currents and the three steady-state currents
                // are handled in the same way.
                loadWithUnitText(edtPeakCurrent_01, edtPeakCurrent_01_Ma,

                                                                                                                                                                            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_01, "A");
                loadWithUnitText(edtPeakCurrent_02, edtPeakCurrent_02_Ma,

                                                                                                                                                                            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_02, "A");
                loadWithUnitText(edtPeakCurrent_03, edtPeakCurrent_03_Ma,

                                                                                                                                                                            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PeckCurrent_03, "A");

                loadWithUnitText(edtSteadyStateCurrent_01, edtSteadyStateCurrent_01_Ma,

                                                                                                                                                                            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_01, "A");
                loadWithUnitText(edtSteadyStateCurrent_02, edtSteadyStateCurrent_02_Ma,

                                                                                                                                                                            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_02, "A");
                loadWithUnitText(edtSteadyStateCurrent_03, edtSteadyStateCurrent_03_Ma,

                                                                                                                                                                            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.SteadyStateCurrent_03, "A");
            }
        }
        /// <summary>
        /// Runs only when the template's test type is TimeTest; for other test types the result
        /// views are left untouched.
        /// </summary>
        public void ShowResultAfterEndTestInterface()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.TimeTest)
            {
                // The instrument result is recalculated only when at least one result entry was
                // received. With an empty list, the template's existing values and states are
                // shown as they are.
                if (SplashActivity.OwnerController.TestNear.ResultDataList.Count > 0)
                {
                    SplashActivity.OwnerController.CalculateTestResultOfInstrument();
                }
                // A Situation value with no case here changes neither labels, visibility nor
                // series rows.
                switch (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Situation)
                {
                    case CBTimingSituation.Open:
                        // Single-operation situations show only the first current row; the second
                        // and third labels are not updated because their rows are hidden.
                        txtCB_Current1Label.Text = "Open";
                        lnCB_CurrentResult1.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult2.Visibility = ViewStates.Gone;
                        lnCB_CurrentResult3.Visibility = ViewStates.Gone;

                        SummaryOfResultSeries1();
                        break;
                    case CBTimingSituation.Close:
                        txtCB_Current1Label.Text = "Close";
                        lnCB_CurrentResult1.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult2.Visibility = ViewStates.Gone;
                        lnCB_CurrentResult3.Visibility = ViewStates.Gone;

                        SummaryOfResultSeries1();
                        break;
                    // Open_Close shows two current rows but fills the first three series rows,
                    // while Close_Open fills only the first two.
                    case CBTimingSituation.Open_Close:
                        txtCB_Current1Label.Text = "Open";
                        txtCB_Current2Label.Text = "Close";
                        lnCB_CurrentResult1.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult2.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult3.Visibility = ViewStates.Gone;

                        SummaryOfResultSeries1();
                        SummaryOfResultSeries2();
                        SummaryOfResultSeries3();
                        break;
                    case CBTimingSituation.Close_Open:
                        txtCB_Current1Label.Text = "Close";
                        txtCB_Current2Label.Text = "Open";
                        lnCB_CurrentResult1.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult2.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult3.Visibility = ViewStates.Gone;

                        SummaryOfResultSeries1();
                        SummaryOfResultSeries2();
                        break;
                    // Both open-close-open variants share one layout, with all three current rows
                    // and all four series rows.
                    case CBTimingSituation.Open_Close_Open:
                    case CBTimingSituation.Open_Close_Open_2:
                        txtCB_Current1Label.Text = "Open 1";
                        txtCB_Current2Label.Text = "Close";
                        txtCB_Current3Label.Text = "Open 2";
                        lnCB_CurrentResult1.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult2.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult3.Visibility = ViewStates.Visible;

                        SummaryOfResultSeries1();
                        SummaryOfResultSeries2();
                        SummaryOfResultSeries3();
                        SummaryOfResultSeries4();
                        break;
                }
            }
        }
        /// <summary>
        /// Resets only the views, not the template. Current values become "0.00" with unit "A", all
        /// sixteen series texts read "Not Tested", and all sixteen icons use the same untested
        /// resource as the not-ready branch of the series summaries.
        /// </summary>
        public void ClearAll()
        {
            edtPeakCurrent_01.Text = "0.00";
            edtPeakCurrent_02.Text = "0.00";
            edtPeakCurrent_03.Text = "0.00";
            edtSteadyStateCurrent_01.Text = "0.00";
            edtSteadyStateCurrent_02.Text = "0.00";
            edtSteadyStateCurrent_03.Text = "0.00";
            edtPeakCurrent_01_Ma.Text = "A";
            edtPeakCurrent_02_Ma.Text = "A";
            edtPeakCurrent_03_Ma.Text = "A";
            edtSteadyStateCurrent_01_Ma.Text = "A";
            edtSteadyStateCurrent_02_Ma.Text = "A";
            edtSteadyStateCurrent_03_Ma.Text = "A";

            txtCB_Serie1_A.Text = "Not Tested";
            txtCB_Serie1_B.Text = "Not Tested";
            txtCB_Serie1_C.Text = "Not Tested";
            txtCB_Serie1_Sync.Text = "Not Tested";
            txtCB_Serie2_A.Text = "Not Tested";
            txtCB_Serie2_B.Text = "Not Tested";
            txtCB_Serie2_C.Text = "Not Tested";
            txtCB_Serie2_Sync.Text = "Not Tested";
            txtCB_Serie3_A.Text = "Not Tested";
            txtCB_Serie3_B.Text = "Not Tested";
            txtCB_Serie3_C.Text = "Not Tested";
            txtCB_Serie3_Sync.Text = "Not Tested";
            txtCB_Serie4_A.Text = "Not Tested";
            txtCB_Serie4_B.Text = "Not Tested";
            txtCB_Serie4_C.Text = "Not Tested";
            txtCB_Serie4_Sync.Text = "Not Tested";

            imgSerie1_A.SetBackgroundResource(2131231043);
            imgSerie1_B.SetBackgroundResource(2131231043);
            imgSerie1_C.SetBackgroundResource(2131231043);
            imgSerie1_Sync.SetBackgroundResource(2131231043);
            imgSerie2_A.SetBackgroundResource(2131231043);
            imgSerie2_B.SetBackgroundResource(2131231043);
            imgSerie2_C.SetBackgroundResource(2131231043);
            imgSerie2_Sync.SetBackgroundResource(2131231043);
            imgSerie3_A.SetBackgroundResource(2131231043);
            imgSerie3_B.SetBackgroundResource(2131231043);
            imgSerie3_C.SetBackgroundResource(2131231043);
            imgSerie3_Sync.SetBackgroundResource(2131231043);
            imgSerie4_A.SetBackgroundResource(2131231043);
            imgSerie4_B.SetBackgroundResource(2131231043);
            imgSerie4_C.SetBackgroundResource(2131231043);
            imgSerie4_Sync.SetBackgroundResource(2131231043);
        }
        /// <summary>
        /// Locks the test-setup controls, but only for a TimeTest. Each control is disabled only if
        /// it is currently enabled, so repeated calls have no further effect.
        /// </summary>
        public void DisableAll()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.TimeTest)
            {
                if (edtStateTimeTimingTest.Enabled)
                {
                    edtStateTimeTimingTest.Enabled = false;
                }
                if (spTimingTest.Enabled)
                {
                    spTimingTest.Enabled = false;
                }
                if (spBinOutput.Enabled)
                {
                    spBinOutput.Enabled = false;
                }
                if (rbExternal.Enabled)
                {
                    rbExternal.Enabled = false;
                }
                if (rbAmt.Enabled)
                {
                    rbAmt.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Unlike DisableAll, this leaves edtStateTimeTimingTest as it is: only the two spinners
        /// and the two radio buttons are re-enabled, and again only for a TimeTest.
        /// </summary>
        public void EnableAll()
        {
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.TimeTest)
            {
                spTimingTest.Enabled = true;
                spBinOutput.Enabled = true;
                rbExternal.Enabled = true;
                rbAmt.Enabled = true;
            }
        }
        public int defaultKeyboardHeightDP = 100;
        /// <summary>
        /// Threshold in dp for deciding that the keyboard is open. It is computed once when the
        /// fragment object is created: 148 on SDK 21 or later and 100 below it, with the extra 48
        /// on newer systems.
        /// </summary>
        public int EstimatedKeyboardDP = 100 + ((int)Build.VERSION.SdkInt >= 21 ? 48 : 0);
        public Rect rect = new Rect();
        private int sumCheck = 1;
        private float moveHeight = 250;
        private float moveY = 50;
        /// <summary>
        /// Called on every layout pass of the observed tree. The flag records that the keyboard was
        /// seen open, so focus is cleared only once, on the first pass after it closes, rather than
        /// on every layout while it stays closed.
        /// </summary>
        public void OnGlobalLayout()
        {
            // Converts the dp threshold to pixels for this screen. For example, 148 dp at a
            // density of 2.0 gives 296 px.
            int estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
            view.GetWindowVisibleDisplayFrame(rect);
            // The part of the root view not covered by the visible frame. For example, a 1920 px
            // root with a visible frame from 0 to 1000 gives 920. Since 920 ≥ 296, the keyboard
            // counts as shown.
            int heightDiff = view.RootView.Height - (rect.Bottom - rect.Top);
            bool isShown = heightDiff >= estimatedKeyboardHeight;
            if (isShown)
            {
                hideShowSoftKeyboardFlag = true;
            }
            else if (hideShowSoftKeyboardFlag)
            {
                // Reached only when the keyboard had been shown and is now gone. Clearing focus
                // takes the cursor out of the edited field.
                view.ClearFocus();
                hideShowSoftKeyboardFlag = false;
            }
        }
        /// <summary>
        /// Holds a reference to its fragment so that any touch on the view it is attached to can
        /// set the fragment's spinnerTouched flag.
        /// </summary>
        public class MyTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public TimeTestFragment timeTestFragment;
            public MyTouchListener(TimeTestFragment tContext)
            {
                timeTestFragment = tContext;
            }
            /// <summary>
            /// Returns false so the touch is not consumed and the view still handles it as usual,
            /// for example opening the spinner.
            /// </summary>
            public bool OnTouch(View v, MotionEvent e)
            {
                timeTestFragment.spinnerTouched = true;
                return false;
            }
        }
        /// <summary>
        /// Writes the whole report stream to a file named filename under ReportPath, and records
        /// that file in reportFileNameWithExtension.
        /// </summary>
        public async Task SaveFileCBTest(string filename, MemoryStream stream)
        {
            Java.IO.File parentFile = new Java.IO.File(ReportPath);
            reportFileNameWithExtension = new Java.IO.File(parentFile, filename);
            // A file with the same name is deleted first, so the write always starts from an empty
            // file.
            if (reportFileNameWithExtension.Exists())
            {
                reportFileNameWithExtension.Delete();
            }
            try
            {
                // Only Java.Lang.Exception is caught here; a failed write leaves no report and is
                // not passed back to the caller, but the user is told.
                Java.IO.FileOutputStream output = new Java.IO.FileOutputStream(reportFileNameWithExtension);
                // ToArray copies the stream's entire contents, whatever its current position, so
                // the caller need not rewind it.
                output.Write(stream.ToArray());
                output.Flush();
                output.Close();
            }
            catch (Java.Lang.Exception e)
            {
                var mess = e.Message;
                // Shows a warning banner on the current CBTestActivity instance. The exception
                // message is read into mess but not shown.
                Com.Zenvafen.Alerter.Alerter.Create(PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.Instance).SetTitle("Warning").SetText("The report could not be saved").SetBackgroundColorRes(Resource.Color.MyDarkRed).Show();
            }
        }
    }
}
