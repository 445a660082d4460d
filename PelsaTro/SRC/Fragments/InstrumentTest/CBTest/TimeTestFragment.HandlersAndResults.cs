/*
 * Handles user input on a circuit-breaker timing-test page and keeps the shared test template in
 * SplashActivity.OwnerController in step with it. Spinner, checkbox, radio button and text-entry
 * events write selections into TestTemplate.CBtest.TimingTest, switch which parameter cards,
 * series cards and diagram image are visible, and then call Calc_TimeState. Calc_TimeState reads
 * the selected situation, refreshes the result rows through ShowResultAfterEndTest, and combines
 * the pre, command, dead and post times of that situation into StateTime and the state-time field.
 * Save writes a report stream to a file, picking a numbered name when the file already exists.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Com.Zenvafen.Alerter;
using ImageViews.Photo;
using LorroVan.Master;
using QuareLia;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using PelsaTro.SRC.Activities.Splash;
using Android.Support.V4.App;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public partial class TimeTestFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {        
        // *********************  COMMON  *********************

        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Runs only when the spinnerTouched flag is set, so selection events raised while it
            // is false neither save nor recalculate.
            if (spinnerTouched)
            {
                // save new values in operation type
                SaveChangesOfCBTest();
                // Recalculation follows the save, so StateTime and the result rows are rebuilt
                // after the changed values are written.
                Calc_TimeState();
            }
        }
        /// <summary>
        /// Shows the minimum-time layout and stores CommandTermination as true when the box is
        /// checked. When the box is cleared, it hides the layout with Gone, so the layout takes no
        /// space, and stores false. The as cast yields null for a sender that is not a CheckBox,
        /// and reading Checked then throws.
        /// </summary>
        private void ChCommandTermination_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var sendInfo = sender as CheckBox;
            if (sendInfo.Checked)
            {
                layout_TimingTest_MinimumTime.Visibility = ViewStates.Visible;
                SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CommandTermination = true;
            }
            else
            {
                layout_TimingTest_MinimumTime.Visibility = ViewStates.Gone;
                SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CommandTermination = false;
            }
        }
        /// <summary>
        /// Reacts only to the keyboard's Done key; other editor actions are ignored.
        /// </summary>
        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Detcted Done action key on key board
            if (e.ActionId == ImeAction.Done)
            {
                // Clearing focus raises the editor's focus-change event, so a handler such as
                // CBTestPageEntries_Focused, where attached, runs its loss-of-focus branch and
                // saves.
                EditText senderInfo = (EditText)sender;
                // remove current focus
                senderInfo.ClearFocus();
                // close current key board
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                // Flag 0 hides the keyboard without extra conditions; the window token ties the
                // request to this editor's window.
                imm.HideSoftInputFromWindow(senderInfo.WindowToken, 0);
            }
        }
        /// <summary>
        /// Stores the text an entry had when focus arrived in its Tag. On focus loss, it restores
        /// that text if the new text is blank after trimming or is just "-" or ".", inputs that are
        /// not numbers. It then saves. Example: an entry shows "250" on focus and the user leaves
        /// "-", so the text goes back to "250" before SaveChangedCBTest runs.
        /// </summary>
        private void CBTestPageEntries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            bool isFocused = e.HasFocus;
            // entry is a field, so after this call it refers to the most recent editor that gained
            // or lost focus.
            entry = sender as EditText;
            if (isFocused)
            {
                // This snapshot is the fallback value used by the restore below.
                entry.Tag = entry.Text;
            }
            else
            {
                if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
                {
                    entry.Text = entry.Tag.ToString();
                }
                SaveChangedCBTest(sender, e);
            }
        }
        
        /// <summary>
        /// Recomputes StateTime for the selected situation. SelectedItemId is cast straight to
        /// CBTimingSituation, so the item order of spTimingTest must match the enum order. Result
        /// rows are refreshed through ShowResultAfterEndTest before the new StateTime is computed.
        /// Each case writes the model and the state-time field together through a chained
        /// assignment.
        /// </summary>
        private void Calc_TimeState()
        {
            // get selected Situation
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Situation = (CBTimingSituation)spTimingTest.SelectedItemId;

            // show result in controller()
            ShowResultAfterEndTest();

            // update state time in model
            double stateTime;
            // A situation outside these six cases assigns nothing and leaves the field text
            // unchanged, so the read-back below keeps the previous value.
            switch (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Situation)
            {
                // Straight sum: pre 100 + open 200 + post 100 gives 400.
                case CBTimingSituation.Open:
                    stateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_PreTime +
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_OpenTime +
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_PostTime;
                    edtStateTimeTimingTest.Text = stateTime.ToString();
                    // Only a zero open time raises the alert. It is shown after the total is
                    // written and does not stop it.
                    if (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_OpenTime == 0)
                    {
                        // show warninng for minimum input
                        Alerter.Create(CBTestActivity.Instance).SetTitle("Error").SetText("The Value must be within the range from '1 ms to 5000 ms").SetBackgroundColorRes(Resource.Color.MyDarkRed).Show();
                    }
                    break;
                // Same kind of sum using the close time, e.g. pre 50 + close 150 + post 50 gives
                // 250.
                case CBTimingSituation.Close:
                    stateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_PreTime +
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_CloseTime +
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_PostTime;
                    edtStateTimeTimingTest.Text = stateTime.ToString();
                    // Only a zero close time triggers this alert; the total above is still kept.
                    if (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_C_CloseTime == 0)
                    {
                        // show warninng for minimum input
                        Alerter.Create(CBTestActivity.Instance).SetTitle("Error").SetText("The Value must be within the range from '1 ms to 5000 ms'.").SetBackgroundColorRes(Resource.Color.MyDarkRed).Show();
                    }
                    break;
                // The middle term is the larger of the open time and close plus dead time.
                // Example: pre 50, open 200, close 100, dead 30 gives 130 <= 200, so 200 is used,
                // for 50 + 200 + post 50 = 300. With open 100, the 130 is used instead, giving
                // 230.
                case CBTimingSituation.Open_Close:
                    stateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_PreTime +
                                                                                                        ((SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_CloseTime + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_DeadTime) <= SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_OpenTime ?
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_OpenTime :
                                                                                                        (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_DeadTime + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_CloseTime)) +
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_OC_PostTime;
                    edtStateTimeTimingTest.Text = stateTime.ToString();
                    break;
                // Mirror of Open_Close with the roles swapped, taking the larger of close time and
                // open plus dead. Example: pre 0, close 80, open 60, dead 40 gives 100 > 80, so
                // 100 is used, plus post 20 for 120.
                case CBTimingSituation.Close_Open:
                    stateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_PreTime +
                                                                                                        ((SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_OpenTime + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_DeadTime) <= SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_CloseTime ?
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_CloseTime :
                                                                                                        (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_DeadTime + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_OpenTime)) +
                                                                                                        SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_CO_PostTime;
                    edtStateTimeTimingTest.Text = stateTime.ToString();
                    break;
                // Two middle terms: the larger of OpenTime1 and DeadTime1, then the larger of
                // CloseTime and OpenTime2 plus DeadTime2. Example: pre 0, open1 50, dead1 300
                // picks 300; close 100, open2 40, dead2 80 picks 120; post 0 gives 420.
                case CBTimingSituation.Open_Close_Open:
                    stateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime +
                                                                                                          (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 >= SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1 ?
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 :
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1) +
                                                                                                          (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime >= (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2 + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2) ?
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime :
                                                                                                          (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2 + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2)) +
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_PostTime;
                    edtStateTimeTimingTest.Text = stateTime.ToString();
                    // When OpenTime1 is at least DeadTime1, the sum above is discarded: an alert
                    // is shown and StateTime and the field are set to 0. A nonzero result
                    // therefore always uses DeadTime1 as its first middle term.
                    if (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1 >= SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1)
                    {
                        // show warninng for minimum input
                        Alerter.Create(CBTestActivity.Instance).SetTitle("Error").SetText("a Command Must not overlap a successive command of the same Type.").SetBackgroundColorRes(Resource.Color.MyDarkRed).Show();

                        // reset state time
                        stateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = 0;
                        edtStateTimeTimingTest.Text = stateTime.ToString();
                    }
                    break;
                // Unlike Open_Close_Open, OpenTime1 and DeadTime1 are added rather than compared,
                // and no overlap check follows. Example: pre 10, open1 50, dead1 300, close 100,
                // open2 40, dead2 80, post 10 gives 10 + 50 + 300 + 120 + 10 = 490.
                case CBTimingSituation.Open_Close_Open_2:
                    stateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime +
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1 +
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime1 +
                                                                                                          (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime >= (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2 + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2) ?
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime :
                                                                                                          (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2 + SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2)) +
                                                                                                          SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.CB_O_CO_2_PostTime;
                    edtStateTimeTimingTest.Text = stateTime.ToString();
                    break;
            }
            // StateTime is read back from the field shown above, so the stored value always matches it.
            SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime = Convert.ToDouble(edtStateTimeTimingTest.Text);
        }
        /// <summary>
        /// Refreshes result rows only when the template's test type is TimeTest; any other type
        /// leaves the rows as they are. Results are recalculated only when TestNear.ResultDataList
        /// has entries. With an empty list, the labels, visibility and summary calls below still
        /// run.
        /// </summary>
        private void ShowResultAfterEndTest()
        {
            // show result only for manual test
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.TimeTest)
            {
                // After End Calculation Test, Calculate Result
                if (SplashActivity.OwnerController.TestNear.ResultDataList.Count > 0)
                {
                    SplashActivity.OwnerController.CalculateTestResultOfInstrument();
                }

                // show result
                switch (SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.Situation)
                {
                    // Single-command situations show one result row, labelled with the command's
                    // name.
                    case CBTimingSituation.Open:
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
                    // Two-command situations show two rows, labelled in command order.
                    case CBTimingSituation.Open_Close:
                        txtCB_Current1Label.Text = "Open";
                        txtCB_Current2Label.Text = "Close";
                        lnCB_CurrentResult1.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult2.Visibility = ViewStates.Visible;
                        lnCB_CurrentResult3.Visibility = ViewStates.Gone;
                        SummaryOfResultSeries1();
                        SummaryOfResultSeries2();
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
                    // Both O-CO situations share three labelled rows and run all four series
                    // summaries.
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
        /// Redraws the operation picture through Change_pic_TimeTest whenever an output item is
        /// selected.
        /// </summary>
        private void spBinOutput_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string toast = string.Format("Selected car is {0}", spinner.GetItemAtPosition(e.Position));
            Change_pic_TimeTest();
        }

        /// <summary>
        /// Chooses the layout by the displayed item text rather than by position, so the text must
        /// match one of these cases exactly. Text matching no case changes no views but still saves
        /// and recalculates. Each case makes exactly one parameter card visible and sets the
        /// diagram and the series cards for that situation.
        /// </summary>
        private void spTimingTest_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string rselectedItem = string.Format("{0}", spinner.GetItemAtPosition(e.Position));
            switch (rselectedItem)
            {
                case "O":
                    crdCB_O_Mode.Visibility = ViewStates.Visible;
                    crdCB_C_Mode.Visibility = ViewStates.Gone;
                    crdCB_OC_Mode.Visibility = ViewStates.Gone;
                    crdCB_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_2_Mode.Visibility = ViewStates.Gone;
                    imgOperationImageOpen.SetImageResource(Resource.Drawable.CB_OPEN);
                    crdCB_Serie1.Visibility = ViewStates.Visible;
                    txtCB_Serie1Name.Text = "Open";
                    crdCB_Serie2.Visibility = ViewStates.Gone;
                    crdCB_Serie3.Visibility = ViewStates.Gone;
                    crdCB_Serie4.Visibility = ViewStates.Gone;
                    break;
                case "C":
                    crdCB_O_Mode.Visibility = ViewStates.Gone;
                    crdCB_C_Mode.Visibility = ViewStates.Visible;
                    crdCB_OC_Mode.Visibility = ViewStates.Gone;
                    crdCB_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_2_Mode.Visibility = ViewStates.Gone;
                    imgOperationImageOpen.SetImageResource(Resource.Drawable.CB_CLOSE);
                    crdCB_Serie1.Visibility = ViewStates.Visible;
                    txtCB_Serie1Name.Text = "Close";
                    crdCB_Serie2.Visibility = ViewStates.Gone;
                    crdCB_Serie3.Visibility = ViewStates.Gone;
                    crdCB_Serie4.Visibility = ViewStates.Gone;
                    break;
                case "OC":
                    crdCB_O_Mode.Visibility = ViewStates.Gone;
                    crdCB_C_Mode.Visibility = ViewStates.Gone;
                    crdCB_OC_Mode.Visibility = ViewStates.Visible;
                    crdCB_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_2_Mode.Visibility = ViewStates.Gone;
                    imgOperationImageOpen.SetImageResource(Resource.Drawable.CB_TIME_OC);
                    crdCB_Serie1.Visibility = ViewStates.Visible;
                    txtCB_Serie1Name.Text = "Open";
                    crdCB_Serie2.Visibility = ViewStates.Visible;
                    txtCB_Serie2Name.Text = "Open Close";
                    crdCB_Serie3.Visibility = ViewStates.Gone;
                    crdCB_Serie4.Visibility = ViewStates.Gone;
                    break;
                case "CO":
                    crdCB_O_Mode.Visibility = ViewStates.Gone;
                    crdCB_C_Mode.Visibility = ViewStates.Gone;
                    crdCB_OC_Mode.Visibility = ViewStates.Gone;
                    crdCB_CO_Mode.Visibility = ViewStates.Visible;
                    crdCB_O_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_2_Mode.Visibility = ViewStates.Gone;
                    imgOperationImageOpen.SetImageResource(Resource.Drawable.CB_TIME_CO);
                    crdCB_Serie1.Visibility = ViewStates.Visible;
                    txtCB_Serie1Name.Text = "Close";
                    crdCB_Serie2.Visibility = ViewStates.Visible;
                    txtCB_Serie2Name.Text = "Close Open";
                    crdCB_Serie3.Visibility = ViewStates.Gone;
                    crdCB_Serie4.Visibility = ViewStates.Gone;
                    break;
                // Both O-CO variants show all four series cards and the same diagram. Only the
                // names of series 1 and 2 are set here, so series 3 and 4 keep the titles they
                // already had.
                case "O-CO":
                    crdCB_O_Mode.Visibility = ViewStates.Gone;
                    crdCB_C_Mode.Visibility = ViewStates.Gone;
                    crdCB_OC_Mode.Visibility = ViewStates.Gone;
                    crdCB_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_Mode.Visibility = ViewStates.Visible;
                    crdCB_O_CO_2_Mode.Visibility = ViewStates.Gone;
                    imgOperationImageOpen.SetImageResource(Resource.Drawable.CB_TIME_O_CO);
                    txtCB_Serie1Name.Text = "Open";
                    txtCB_Serie2Name.Text = "Close";
                    crdCB_Serie1.Visibility = ViewStates.Visible;
                    crdCB_Serie2.Visibility = ViewStates.Visible;
                    crdCB_Serie3.Visibility = ViewStates.Visible;
                    crdCB_Serie4.Visibility = ViewStates.Visible;
                    break;
                case "O-CO (2)":
                    crdCB_O_Mode.Visibility = ViewStates.Gone;
                    crdCB_C_Mode.Visibility = ViewStates.Gone;
                    crdCB_OC_Mode.Visibility = ViewStates.Gone;
                    crdCB_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_Mode.Visibility = ViewStates.Gone;
                    crdCB_O_CO_2_Mode.Visibility = ViewStates.Visible;
                    imgOperationImageOpen.SetImageResource(Resource.Drawable.CB_TIME_O_CO);
                    txtCB_Serie1Name.Text = "Open";
                    txtCB_Serie2Name.Text = "Close";
                    crdCB_Serie1.Visibility = ViewStates.Visible;
                    crdCB_Serie2.Visibility = ViewStates.Visible;
                    crdCB_Serie3.Visibility = ViewStates.Visible;
                    crdCB_Serie4.Visibility = ViewStates.Visible;
                    break;
            }
            // The save and recalculation run after every selection on this spinner, whichever case
            // matched. Calc_TimeState reads the situation from SelectedItemId, not from the text
            // matched above.
            SaveChangesOfCBTest();
            Calc_TimeState();
        }
        /// <summary>
        /// Like the output spinner, a new input selection redraws the operation picture.
        /// </summary>
        private void spBinInput_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string toast = string.Format("Selected car is {0}", spinner.GetItemAtPosition(e.Position));
            Change_pic_TimeTest();
        }
        /// <summary>
        /// Saves specified file asynchronously.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="stream">The stream.</param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task Save(string filename, string contentType, System.IO.MemoryStream stream)
        {
            //Platform-specific code
            try
            {
                // Starts with the given name and, while a file with that name exists, inserts a
                // counter before the last '.'. For example, "report.pdf" becomes "report(2).pdf",
                // then "report(3).pdf", each attempt built from the original name. If the name has
                // no '.', LastIndexOf returns -1 and Insert throws, which lands in the catch.
                Java.IO.File file = new Java.IO.File(filename);
                int i = 2;
                while (file.Exists())
                {
                    file = new Java.IO.File(filename.Insert(filename.LastIndexOf('.'), "(" + i++ + ")"));
                }

                // The using block closes the output stream after the write, including when Write
                // throws.
                using (Java.IO.FileOutputStream outputFileStream = new Java.IO.FileOutputStream(file.ToString()))
                {
                    // ToArray copies the whole contents of the memory stream regardless of its
                    // current Position.
                    outputFileStream.Write(stream.ToArray());
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, from name probing through writing, ends here. The returned task
                // still completes normally, so only the alert reports the problem.
                Alerter.Create(CBTestActivity.Instance).SetTitle("Warning").SetText("The report could not be saved").SetBackgroundColorRes(Resource.Color.MyDarkRed).Show();
            }
        }

        /// <summary>
        /// Selecting External stores it as the power supply, clears the AMT button, and enables the
        /// external voltage entry, unit spinner and AC checkbox in black. It then warns about the
        /// wiring change and redraws the picture. When this button reports unchecked, the AMT
        /// button is checked instead, so one of the two stays selected.
        /// </summary>
        private void ExternalRadioButton_Checked(object sender, System.EventArgs e)
        {
            var sendInfo = sender as RadioButton;
            if (sendInfo.Checked)
            {
                SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PowerSupply = CBTimingPowerSupply.External;

                rbAmt.Checked = false;
                txtExternalPower.SetTextColor(Color.Black);
                edtExternalPower.SetTextColor(Color.Black);
                edtExternalPower.Enabled = true;
                spExternalPowerUnit.Enabled = true;
                chExternalAC.Enabled = true;
                Alerter.Create(CBTestActivity.Instance).SetTitle("Warning").SetText("Attention! Wiring is changed.\nIn this case, an Auxiliary relay  must be used, otherwise the circuit breaker may get damaged.").SetBackgroundColorRes(Resource.Color.MyDarkRed).Show();
                Change_pic_TimeTest();
            }
            else
            {
                rbAmt.Checked = true;
            }
        }
        /// <summary>
        /// Counterpart of the external handler: it stores AMT, clears the external button, greys
        /// out and disables the external controls, and redraws the picture. When this button
        /// reports unchecked, the external button is checked instead.
        /// </summary>
        private void AMTRadioButton_Checked(object sender, System.EventArgs e)
        {
            var sendInfo = sender as RadioButton;
            if (sendInfo.Checked)
            {
                SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.PowerSupply = CBTimingPowerSupply.AMT;

                rbExternal.Checked = false;
                txtExternalPower.SetTextColor(Color.Gray);
                edtExternalPower.Enabled = false;
                spExternalPowerUnit.Enabled = false;
                edtExternalPower.SetTextColor(Color.Gray);
                chExternalAC.Enabled = false;
                Change_pic_TimeTest();
            }
            else
            {
                rbExternal.Checked = true;
            }
        }
    }
}
