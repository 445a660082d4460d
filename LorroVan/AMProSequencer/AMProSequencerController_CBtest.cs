/*
 * Builds the timing-test and contact-resistance sections of a sequencer report as formatted
 * strings. AssessmentTimingTest picks a set of result series from the configured timing situation.
 * For each series, one of the AssessmentTimingTestResult_N methods refills the shared RA_inputData
 * row list, and a table is then rendered from that list. Each table comes after a heading numbered
 * through the shared RA_counter1..4 fields, passed by reference. Every fill must therefore be
 * followed by its table before the next fill, or the later rows would overwrite the earlier ones.
 * IsResultReady decides whether real values with pass/fail icons appear or only "Not Tested" with
 * no icon.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System.Drawing;
using QuareLia.DataManager.SequencerReport;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController  
    {
        /// <summary>
        /// Concatenates one heading plus one table per series into a single string, so the series
        /// count depends on the situation. Open_Close and OpenNotClose give one table, Close_Open
        /// and OpenAndCloseNotOpen give two, and the two OpenAndClose…Open/Close situations give
        /// four. For example, Close_Open yields an "Open" table from series 1 and then an "Open
        /// Close" table from series 2.
        /// </summary>
        private string AssessmentTimingTest()
        {
            // The accumulator starts empty, so a situation that matches no case falls to default
            // and the method returns an empty string.
            var timingTestResultReport = "";
            switch (TestTemplate.CBtest.TimingTest.Situation)
            {
                case CBTimingSituation.Open_Close:
                    // The fill has to run before ReportAddTable_RowHeader1, because the table is
                    // built from whatever RA_inputData holds at that moment.
                    AssessmentTimingTestResult_1();
                    // The counters are passed by ref, so each heading advances the shared
                    // numbering and sections are numbered in the order they are appended. The
                    // widths array has two entries to match the two cells in every row built by
                    // the fill methods.
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Open", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 });                    
                    break;
                // This situation renders only series 1, under the heading "Close".
                case CBTimingSituation.OpenNotClose:
                    AssessmentTimingTestResult_1();
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Close", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 }); 
                    break;
                case CBTimingSituation.Close_Open:
                    AssessmentTimingTestResult_1();
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Open", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 }); 
                    // The second series reuses RA_inputData, so the series-1 table must already be
                    // appended to the string before this call clears the list.
                    AssessmentTimingTestResult_2();
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Open Close", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 });
                    break;
                case CBTimingSituation.OpenAndCloseNotOpen:
                    AssessmentTimingTestResult_1();
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Close", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 }); 
                    // Passing false keeps the series-2 sync value but omits its check/cross icon
                    // in this situation.
                    AssessmentTimingTestResult_2(false);
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Close Open", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 }); 
                    break;
                // Both situations fall through to the same four-table layout, in the order series
                // 1, 2, 3, then 4.
                case CBTimingSituation.OpenAndCloseCloseOpen:
                case CBTimingSituation.OpenAndCloseOpenClose:
                    AssessmentTimingTestResult_1();                    
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Open", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 });
                    AssessmentTimingTestResult_2();                    
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Close", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 });
                    // Series 3 and 4 are filled with showsyncstate false, so their sync cells show
                    // a value without an icon, while series 1 and 2 here show their sync icons.
                    AssessmentTimingTestResult_3(false);                    
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Open Close", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 }); 
                    AssessmentTimingTestResult_4(false);                    
                    timingTestResultReport = timingTestResultReport + Utilities.ReportAddHeader("Close Open", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)
                    + Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 0, 1, 2, 3, RA_inputData, new int[] { 130, 130 });
                    break;
                // Unlisted situations add nothing.
                default:                    
                    break;
            }                          
            // Returns the accumulated markup, which is empty when no case matched.
            return timingTestResultReport;
        }
        /// <summary>
        /// Replaces RA_inputData with three two-cell rows for series 1: T_A with an empty second
        /// cell, T_B beside Sync, and T_C with an empty second cell. Each value cell is the
        /// ReportAddText output followed by the state icon. Before results are ready, the text
        /// reads "Not Tested" and the icon is an empty string.
        /// </summary>
        private void AssessmentTimingTestResult_1()
        {
            // Clearing is required because RA_inputData is shared by every section, so without it
            // rows from an earlier series or section would carry into this table.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>(){
                "T_A: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie1_A : "Not Tested", 8,true, false, 0,0,0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie1_A), ""});
            // Only this middle row carries a second non-empty cell, which places Sync beside T_B
            // in the two-column table.
            RA_inputData.Add(new List<string>(){
                "T_B: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie1_B : "Not Tested", 8, true, false, 0,0,0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie1_B),
                "Sync: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie1_Sync : "Not Tested", 8, true, false, 0,0,0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie1_Sync)});
            RA_inputData.Add(new List<string>(){
                "T_C: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie1_C : "Not Tested", 8, true, false, 0,0,0, Color.Navy, Color.Transparent, Color.White) 
                +ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie1_C), ""});


        }
        /// <summary>
        /// Same three-row layout as series 1, built from the Serie2 values and states. When
        /// showsyncstate is false, the Sync cell still shows its value but gets no icon; T_A, T_B
        /// and T_C always get theirs once results are ready.
        /// </summary>
        private void AssessmentTimingTestResult_2(bool showsyncstate = true)
        {
            // Drops the previous series' rows so this table holds only series 2.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>(){
                "T_A: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie2_A : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie2_A), ""});
            RA_inputData.Add(new List<string>(){
                "T_B: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie2_B : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie2_B),
                "Sync: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie2_Sync : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + (showsyncstate ? ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie2_Sync) : "")});
            RA_inputData.Add(new List<string>(){
                "T_C: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie2_C : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White) 
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie2_C), ""});

        }
        /// <summary>
        /// Same layout and sync-icon switch as the series-2 builder, filled from the Serie3 values
        /// and states.
        /// </summary>
        private void AssessmentTimingTestResult_3(bool showsyncstate = true)
        {
            // Clears the shared rows before refilling them, for the same reason as in the other
            // builders.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>(){
                "T_A: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie3_A : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie3_A), ""});
            RA_inputData.Add(new List<string>(){
                "T_B: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie3_B : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie3_B),
                "Sync: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie3_Sync : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + (showsyncstate ? ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie3_Sync) : "")});
            RA_inputData.Add(new List<string>(){
                "T_C: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie3_C : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White) 
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie3_C), ""});

        }
        /// <summary>
        /// Same three-row layout with the sync-icon switch, filled from the Serie4 values and from
        /// the state members referenced below.
        /// </summary>
        private void AssessmentTimingTestResult_4(bool showsyncstate = true)
        {
            // Clears the shared rows before the fourth table of the four-series layout is built.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>(){
                "T_A: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie4_A : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie5_A), ""});
            RA_inputData.Add(new List<string>(){
                "T_B: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie4_B : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie5_B),
                "Sync: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie4_Sync : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White)
                + (showsyncstate ? ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie4_Sync) : "")});
            RA_inputData.Add(new List<string>(){
                "T_C: " + Utilities.ReportAddText(IsResultReady ? TestTemplate.CBtest.TimingTest.Value_Serie4_C : "Not Tested", 8, true, false, 0, 0, 0, Color.Navy, Color.Transparent, Color.White) 
                + ImageOfStateAssessmentTimingTestResult(TestTemplate.CBtest.TimingTest.State_Serie5_C), ""});

        }
        /// <summary>
        /// Returns a 16-pixel check icon only for TestState.Passed. Every other state, including
        /// NonState, gets the cross. While results are not ready it returns an empty string, so no
        /// icon appears next to "Not Tested".
        /// </summary>
        private string ImageOfStateAssessmentTimingTestResult(TestState testState)
        {
            if (!IsResultReady) return "";
            // The image path is the resources folder constant with the file name appended. The
            // only other decision is Passed versus anything else.
            return Utilities.ReportAddFloatImage(Constants.Path_Rooming_ElvotecData_Resources_Images + 
                (testState == TestState.Passed ? "check.png" : "cross.png"), 16, true);       
        }

        /// <summary>
        /// Builds a two-row, two-column table of the contact resistance result and its measured
        /// value.
        /// </summary>
        private string AssessmentContactResistance()
        {
            var ContactResistanceTest = "";
            Utilities.ReportAddHeader("Result", LevelIncludeNumber.H6, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // Clears the shared row list so the timing rows built earlier do not appear in this
            // table.
            RA_inputData.Clear();
            // Nested ternary with three outcomes. Before results are ready it shows the None
            // description. After that, only Passed shows Passed, and every other state is reported
            // with the Failed description.
            RA_inputData.Add(new List<string>(){"Test State :",
                            IsResultReady ? TestTemplate.CBtest.ContactResistance.ContactResistance == TestState.Passed ? TestState.Passed.GetDescription() : TestState.Failed.GetDescription() : TestState.None.GetDescription()});
            // The measured value is formatted through ToContentString with the resistance format,
            // the global settings and the IsRelative flag.
            RA_inputData.Add(new List<string>
                            {
                                "Rct (act) : ",
                                TestTemplate.CBtest.ContactResistance.Rmeas.ToContentString(FormatTypes.Resistance, GlobalSetting, IsRelative)
                            });
            // Unlike the timing tables, this one uses the column-header table builder with widths
            // 80 and -100. Its string is the method's only output.
            ContactResistanceTest = Utilities.ReportAddTable_ColumnHeader1(
                RA_inputData,
                new int[] { 80, -100 }
                );
            return ContactResistanceTest;
        }
    }
}
