/*
 * Builds the harmonics, quick-test, start-condition and time-assessment sections of a sequencer
 * test report as formatted markup fragments. Each section reads either the test's frame list or
 * the time-assessment table. It fills the shared RA_inputData buffer with a header row plus one
 * row per data line, then turns the buffer into a table through the Utilities report helpers.
 * Headings pass the four RA_counter values by reference, so the order in which sections are
 * written decides their numbering. The first three sections hand their fragments to
 * Add_Data_To_Array, while the time assessment returns its markup as a string so the caller
 * decides where it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Xml.Linq;

using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using System.IO;
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Dynamic;
using static QuareLia.Utilities;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {

        #region Fields (6) 

        #region needed for Time Assessment (6)
        #endregion
        #endregion Fields 

        #region Properties (2) 



        #endregion Properties 

        #region Methods (8) 

        /// <summary>
        /// Writes one H3 "Harmonics Details" heading, then tables for every harmonic frame whose
        /// harmonics details are checked: a main values table and up to four free-order harmonic
        /// tables. Nothing is written when no frame qualifies. The state number shown is the
        /// frame's index in the whole frame list plus one, so with frames [Quick, Harmonic] the
        /// harmonic tables are labeled State 2.
        /// </summary>
        private void ___ReportForm_Test_Settings_Type_Details_Harmonics_Details()
        {
            // The first pass only decides whether any frame qualifies, so the section heading is
            // written once and never without a table under it; it stops at the first match.
            bool haveData_HarmonicsDetail = false;
            for (int i = 0; i < TestNear.FrameList.Count; i++)
            {
                if (TestNear.FrameList[i].Type == FrameType.Harmonic &&
                    TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details._checked)
                {
                    haveData_HarmonicsDetail = true;
                    break;
                }
            }

            if (haveData_HarmonicsDetail)
            {
                // The counters go by reference so the helper can update the shared heading
                // numbering; writing this heading before the per-frame headings keeps their
                // numbers after it.
                Add_Data_To_Array(Utilities.ReportAddHeader("Harmonics Details: ",
                    LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                    ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    // This must stay the same test as the first pass, or the heading could appear
                    // with no tables or tables could appear with no heading.
                    if(TestNear.FrameList[i].Type == FrameType.Harmonic &&
                                                   TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details._checked)
                    { 
                        // The main fragment's view feeds the first table and is also the divisor
                        // source for the percent tables further down.
                        DataView dv = TestNear.FrameList[i].FragMain.DvDetail;
                        // RA_inputData is shared by every table built in this class, so it is
                        // cleared before each table; its first row becomes the column header row.
                        RA_inputData.Clear();
                        RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                        for (int j = 0; j < dv.Count; j++)
                        {
                            // Each cell is the ToString of the view column named after the
                            // FragDTBLColumn member, so every view read here must carry those four
                            // columns.
                            RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colMagnitude.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                        }
                        // The rows are already built, but the heading is appended first; only the
                        // order of Add_Data_To_Array calls decides the layout.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Analog Output Channels: State " + (i + 1),
                                LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Passes zero for the LastRow_BackColor_NRow argument; the width array has
                        // one entry per column, in the same order as the four header cells.
                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                            0 /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));

                        #region Harmonics
                        if (TestNear.FrameList[i].Type == FrameType.Harmonic)
                        {

                            // Harmonic #1 needs both the report-level and the frame-level
                            // checkbox. It reads the FragDelta fragment and can produce a value
                            // table, a percent table, both or neither.
                            if (ReportForm.Test_Settings.Type_Details.Harmonics_Details.Harmonic__1._checked &&
                                    TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details.Harmonic__1._checked)
                            {
                                // dv is reassigned here, so both sub-tables below list FragDelta
                                // rows, while the percent table still divides by FragMain.
                                dv = TestNear.FrameList[i].FragDelta.DvDetail;

                                // The value table also needs Base_On_Value set on both the report
                                // form and the frame.
                                if (ReportForm.Test_Settings.Type_Details.Harmonics_Details.Harmonic__1.Base_On_Value &&
                                    TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details.Harmonic__1.Base_On_Value)
                                {
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                                    for (int j = 0; j < dv.Count; j++)
                                    {
                                        RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colMagnitude.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                                    }
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Free-Order Harmonic #1: State " + (i + 1)
                                            + "(Base on value)",
                                        LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                                        0 /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));

                                }

                                // The percent table keeps signal, phase and frequency unchanged.
                                // It replaces the amplitude with this row's magnitude divided by
                                // the main fragment's magnitude at the same row index, times 100.
                                // For example, 2.5 over 50 gives 5, formatted with
                                // FormatTypes.Percent.
                                if (ReportForm.Test_Settings.Type_Details.Harmonics_Details.Harmonic__1.Base_On_Percent &&
                                    TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details.Harmonic__1.Base_On_Percent)
                                {
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                                    for (int j = 0; j < dv.Count; j++)
                                    {
                                        // Row j must line up with row j of FragMain.DvDetail,
                                        // which needs at least as many rows as dv, and both
                                        // magnitude cells must hold Content objects for the
                                        // division to run.
                                        RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            Utilities.ToContentString((dv[j][FragDTBLColumn.colMagnitude.ToString()] as Content).Value / 
                                                            (TestNear.FrameList[i].FragMain.DvDetail[j][FragDTBLColumn.colMagnitude.ToString()] as Content).Value * 100,
                                                            FormatTypes.Percent, GlobalSetting, IsRelative),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                                    }
                                    // The heading text differs from the value table only in its
                                    // suffix, so when both are enabled the value table comes
                                    // first.
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Free-Order Harmonic #1: State " + (i + 1)
                                            + "(Base on percent)",
                                        LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                                        0 /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));
                                }
                            }


                            // Harmonic #2 mirrors #1 with the same double gate but reads the
                            // FragReset fragment; its percent table still divides by FragMain.
                            if (ReportForm.Test_Settings.Type_Details.Harmonics_Details.Harmonic__2._checked &&
                                    TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details.Harmonic__2._checked)
                            {
                                dv = TestNear.FrameList[i].FragReset.DvDetail;

                                if (ReportForm.Test_Settings.Type_Details.Harmonics_Details.Harmonic__2.Base_On_Value &&
                                    TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details.Harmonic__2.Base_On_Value)
                                {
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                                    for (int j = 0; j < dv.Count; j++)
                                    {
                                        RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colMagnitude.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                                    }
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Free-Order Harmonic #2: State " + (i + 1)
                                            + "(Base on value)",
                                        LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                                        0 /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));

                                }

                                // Uses the same row-by-row percent calculation as harmonic #1,
                                // against FragMain's magnitudes.
                                if (ReportForm.Test_Settings.Type_Details.Harmonics_Details.Harmonic__2.Base_On_Percent &&
                                    TestNear.FrameList[i].Test_Settings.Type_Details.Harmonics_Details.Harmonic__2.Base_On_Percent)
                                {
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                                    for (int j = 0; j < dv.Count; j++)
                                    {
                                        RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            Utilities.ToContentString((dv[j][FragDTBLColumn.colMagnitude.ToString()] as Content).Value /
                                                            (TestNear.FrameList[i].FragMain.DvDetail[j][FragDTBLColumn.colMagnitude.ToString()] as Content).Value * 100,
                                                            FormatTypes.Percent, GlobalSetting, IsRelative),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                                    }
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Free-Order Harmonic #2: State " + (i + 1)
                                            + "(Base on percent)",
                                        LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                                        0 /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Writes one H3 "Quick Details" heading, then four tables for every quick frame with quick
        /// details enabled, in fixed order. Start values come from FragMain, step values from
        /// FragDelta, reset values from FragReset and offset values from FragOffset. Nothing is
        /// written when no frame qualifies, and the state number is the frame's list index plus
        /// one.
        /// </summary>
        private void ___ReportForm_Test_Settings_Type_Details_Quick_Details()
        {
            // The first pass only checks whether any quick frame has details enabled, so the
            // heading appears once and only above real tables.
            bool haveData_QuickDetail = false;
            for (int i = 0; i < TestNear.FrameList.Count; i++)
            {
                if (TestNear.FrameList[i].Type == FrameType.Quick &&
                    TestNear.FrameList[i].Test_Settings.Type_Details.Quick_Details)
                {
                    haveData_QuickDetail = true;
                    break;
                }
            }

            if (haveData_QuickDetail)
            {
                Add_Data_To_Array(Utilities.ReportAddHeader("Quick Details: ",
                    LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                    ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    // This must keep the same condition as the first pass so the heading and the
                    // tables stay in step.
                    if (TestNear.FrameList[i].Type == FrameType.Quick &&
                                                   TestNear.FrameList[i].Test_Settings.Type_Details.Quick_Details)
                    {
                        DataView dv = TestNear.FrameList[i].FragMain.DvDetail;

                        #region Start

                        RA_inputData.Clear();
                        RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });
                        // grayNRow counts the start-table signals whose name contains an
                        // upper-case V; Contains is case-sensitive. For example, V1, V2, V3 and I1
                        // give 3.
                        int grayNRow = 0;
                        for (int j = 0; j < dv.Count; j++)
                        {
                            // The count comes only from FragMain but is passed as
                            // LastRow_BackColor_NRow to all four tables of this frame. The step,
                            // reset and offset views are therefore expected to list the same
                            // signals in the same order.
                            grayNRow += ((dv[j][FragDTBLColumn.colSignal.ToString()]).ToString().Contains("V") ? 1 : 0);
                            RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colMagnitude.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                        }
                        // The heading goes in before its table, as in every section here.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Start Values: State " + (i + 1),
                                                        LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                            grayNRow /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));

                        #endregion
                        #region Step

                        // dv now points at the step fragment; grayNRow is not recomputed for it.
                        dv = TestNear.FrameList[i].FragDelta.DvDetail;

                        RA_inputData.Clear();
                        RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                        for (int j = 0; j < dv.Count; j++)
                        {
                            RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colMagnitude.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                        }
                        Add_Data_To_Array(Utilities.ReportAddHeader("Step Values: State " + (i + 1),
                                LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                            grayNRow /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));

                        #endregion
                        #region RESET

                        // The reset table reuses the start table's grayNRow.
                        dv = TestNear.FrameList[i].FragReset.DvDetail;

                        RA_inputData.Clear();
                        RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                        for (int j = 0; j < dv.Count; j++)
                        {
                            RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colMagnitude.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                        }
                        Add_Data_To_Array(Utilities.ReportAddHeader("Reset Values: State " + (i + 1),
                                LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                            grayNRow /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));

                        #endregion
                        #region OFFSET

                        // The offset table reuses the start table's grayNRow.
                        dv = TestNear.FrameList[i].FragOffset.DvDetail;

                        RA_inputData.Clear();
                        RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });

                        for (int j = 0; j < dv.Count; j++)
                        {
                            RA_inputData.Add(new List<string>() { (dv[j][FragDTBLColumn.colSignal.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colMagnitude.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colPhase.ToString()]).ToString(),
                                            (dv[j][FragDTBLColumn.colFrequency.ToString()]).ToString()});

                        }
                        Add_Data_To_Array(Utilities.ReportAddHeader("Offset Values: State " + (i + 1),
                                LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                            grayNRow /*LastRow_BackColor_NRow*/, new int[] { 120, -80, -80, -80 }));

                        #endregion
                    }
                }
            }
        }



        /// <summary>
        /// Adds a one-row borderless table stating when the test starts. The first cell is left
        /// empty, the second holds the label and the third the condition, at widths 10, 100 and 50.
        /// </summary>
        public void ___ReportForm_Test_Settings_Start_Test_Condition()
        {
            RA_inputData.Clear();
            // The start condition's integer value picks the text. Immediately is checked first and
            // has its own text. Values 1 to 8 index ContactDataList directly, so 3 reads
            // ContactDataList[3].Label, and every other value falls to the GPS/IRG-B text.
            // ContactDataList therefore needs at least nine entries when input 8 is chosen.
            RA_inputData.Add(new List<string>() { "", "Start Test:",
                                        TestNear.StartCondition == StartTestConditions.Immediately ? "Immediately" :
                                        ((int)TestNear.StartCondition >= 1 && (int)TestNear.StartCondition <= 8) ? "On binary input: "+
                                        HardwareData.BinaryInputConfig.ContactDataList[(int)TestNear.StartCondition].Label :
                                        "On On GPS/IRG-B pulse" });
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 100, 50 }));
        }

        /// <summary>
        /// Builds the time-assessment table as markup and returns it instead of appending it; it
        /// returns an empty string when no assessment row has data. With forAddToReport false, it
        /// writes the H3 heading, preceded by an H2 Assessment heading when writeMainTitle is set,
        /// and applies the saved column visibility file. With forAddToReport true, it returns only
        /// the table, with every column shown except the user comment, which depends on the data.
        /// </summary>
        public string ___ReportForm_Test_Results_Assessment_Time_Assessment(bool forAddToReport = false, bool writeMainTitle = false)
        {
            string result = "";
            bool showTimeTable = false;
            bool hasUserComment = false;
            // One scan sets both flags. The table is shown if any row has data. hasUserComment
            // ends true only if some row with data has a non-empty comment, because the loop
            // breaks as soon as it finds one. Rows without data change neither flag.
            for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
            {
                // Every row must hold a TimeAssessmentData in its colObj cell for HaveData to be
                // read.
                TimeAssessmentData timeAssessmentData = DtblTimeAssessment.Rows[i][DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData;
                if (timeAssessmentData.HaveData)
                {
                    showTimeTable = true;
                    hasUserComment = timeAssessmentData.Comment.SText != "";
                    if (showTimeTable && hasUserComment)
                    {
                        break;
                    }
                }
            }
            if (showTimeTable)
            {
                // Headings are written only for the standalone table; the add-to-report path
                // returns the bare table.
                if (!forAddToReport)
                {
                    if (writeMainTitle)
                    {
                        result = Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }
                    result += Utilities.ReportAddHeader("Time Assessment", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                }

                // The data loop runs from 0 to repCount inclusive, so repCount 2 yields passes #0,
                // #1 and #2. The Rep.N column appears only when repCount is above zero.
                int repCount = GetRepeationCount();

                // Every column starts visible, except the user comment column, which starts
                // visible only when some data row has a comment.
                bool showTimeTable_Name = true;
                bool showTimeTable_IgnoreBefore = true;
                bool showTimeTable_IgnoreAfter = true;
                bool showTimeTable_Start = true;
                bool showTimeTable_Stop = true;
                bool showTimeTable_TNom = true;
                bool showTimeTable_DevMinus = true;
                bool showTimeTable_DevPlus = true;
                bool showTimeTable_TAct = true;
                bool showTimeTable_TDev = true;
                bool showTimeTable_Assessment = true;
                bool showTimeTable_UserComment = hasUserComment;

                // The saved visibility file is read only for the standalone table; the
                // add-to-report path keeps the defaults above.
                if (File.Exists(AutoSaveFolder + "TimeAssessment" + Constants.ShowHideTableInReportFileExtention))
                {
                    if (!forAddToReport)
                    {
                        XDocument xdoc = XDocument.Load(AutoSaveFolder + "TimeAssessment" + Constants.ShowHideTableInReportFileExtention);
                        // The root element must be named TimeAssessment or the whole file is
                        // ignored. Each child element's local name switches one column, unknown
                        // names are skipped, and a column missing from the file keeps its default.
                        if (((XElement)xdoc.FirstNode).Name.ToString() == "TimeAssessment")
                        {

                            XElement xi = (XElement)((XElement)xdoc.FirstNode).FirstNode;
                            while (xi != null)
                            {
                                switch (xi.Name.LocalName)
                                {
                                    case "Name":
                                        // Convert.ToBoolean throws FormatException for any element
                                        // text other than true or false, ignoring case and
                                        // surrounding whitespace.
                                        showTimeTable_Name = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "IgnoreBefore":
                                        showTimeTable_IgnoreBefore = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "IgnoreAfter":
                                        showTimeTable_IgnoreAfter = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "Start":
                                        showTimeTable_Start = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "Stop":
                                        showTimeTable_Stop = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "TNom":
                                        showTimeTable_TNom = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "TDevMinus":
                                        showTimeTable_DevMinus = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "TDevPlus":
                                        showTimeTable_DevPlus = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "TAct":
                                        showTimeTable_TAct = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "TDev":
                                        showTimeTable_TDev = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "Assessment":
                                        showTimeTable_Assessment = Convert.ToBoolean(xi.Value);
                                        break;
                                    case "UserComment":
                                        // Combining the saved value with hasUserComment means the
                                        // file can hide the comment column but never show it when
                                        // no row has a comment.
                                        showTimeTable_UserComment = Convert.ToBoolean(xi.Value) && hasUserComment;
                                        break;
                                }
                                xi = (XElement)xi.NextNode;
                            }
                        }
                    }
                }


                // Header cells are added in a fixed order that the row cells and column widths
                // below repeat condition by condition.
                List<string> listOfNames = new List<string>();

                if (repCount > 0) listOfNames.Add("Rep.N");
                if (showTimeTable_Name) listOfNames.Add("Name");
                if (showTimeTable_IgnoreBefore) listOfNames.Add("Ignore before");
                if (showTimeTable_IgnoreAfter) listOfNames.Add("Ignore After");
                if (showTimeTable_Start) listOfNames.Add("Start");
                if (showTimeTable_Stop) listOfNames.Add("Stop");
                if (showTimeTable_TNom) listOfNames.Add("Tnom");
                if (showTimeTable_DevMinus) listOfNames.Add("T Dev.-");
                if (showTimeTable_DevPlus) listOfNames.Add("T Dev.+");
                if (showTimeTable_TAct) listOfNames.Add("T Act.");
                if (showTimeTable_TDev) listOfNames.Add("T Dev.");
                if (showTimeTable_Assessment) listOfNames.Add("Assessment");
                // Each header added here needs a cell in the same position in every data row below
                // and a width in columnWidths. All three lists must keep the same order and the same
                // conditions.
                if (showTimeTable_UserComment) listOfNames.Add("User Comment");

                RA_inputData.Clear();
                RA_inputData.Add(listOfNames);
                int StartTrig_CellWidth = 80;
                int StopTrig_CellWidth = 80;
                // Each pass adds a row for every assessment entry, so 3 entries with repCount 2
                // give 9 data rows after the header, grouped by repetition.
                for (int i = 0; i <= repCount; i++)
                {
                    // Results for repetition i are gathered once per pass and applied to every
                    // entry of that pass.
                    List<TestResultData> currentRepetionNumberResultList = CalculateCurrentRepetionNumberResultList(i);
                    for (int j = 0; j < DtblTimeAssessment.Rows.Count; j++)
                    {
                        // UpdateTimeAssessmentResult receives the object returned by Clone, not
                        // the one stored in the table's colObj cell.
                        TimeAssessmentData tdata = (DtblTimeAssessment.Rows[j][DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData).Clone() as TimeAssessmentData;
                        UpdateTimeAssessmentResult(currentRepetionNumberResultList, tdata);

                        listOfNames = new List<string>();

                        // The repetition label uses the zero-based pass number, so the first pass
                        // reads #0.
                        if (repCount > 0) listOfNames.Add("#" + i);
                        if (showTimeTable_Name) listOfNames.Add(tdata.Name);
                        if (showTimeTable_IgnoreBefore) listOfNames.Add(tdata.IgnoreBefore);
                        if (showTimeTable_IgnoreAfter) listOfNames.Add(tdata.IgnoreAfter);

                        if (showTimeTable_Start)
                        {
                            string start = tdata.Start;
                            // A start trigger equal to Constants.Logic is expanded into HTML: the
                            // logic's description in bold, then one indented line per contact
                            // whose target is not NoTarget. Lines are numbered by list position,
                            // so targets [A, NoTarget, B] give lines C1 and C3. Names and
                            // Conditions are read at the same index, so Conditions needs at least
                            // as many entries as Names.
                            if (start == Constants.Logic)
                            {
                                start = "<b>Logic: " + tdata.TrigStart.Logic.GetDescription() + "</b>";
                                for (int k = 0; k < tdata.TrigStart.Names.Count; k++)
                                {
                                    if (tdata.TrigStart.Names[k] != BinaryInputContactTargets.NoTarget)
                                        start += "<br/>&nbsp;&nbsp;&nbsp;&nbsp;C" + (k + 1) + " " + tdata.TrigStart.Names[k].GetDescription() + ": " + tdata.TrigStart.Conditions[k].GetDescription();
                                }
                                // Once any row uses logic, the whole Start column widens to 200;
                                // later rows never set it back.
                                StartTrig_CellWidth = 200;
                            }
                            listOfNames.Add(start);
                        }

                        if (showTimeTable_Stop)
                        {
                            string stop = tdata.Stop;
                            // The stop trigger is expanded the same way as the start trigger, from
                            // TrigStop.
                            if (stop == Constants.Logic)
                            {
                                stop = "<b>Logic: " + tdata.TrigStop.Logic.GetDescription() + "</b>";
                                for (int k = 0; k < tdata.TrigStop.Names.Count; k++)
                                {
                                    if (tdata.TrigStop.Names[k] != BinaryInputContactTargets.NoTarget)
                                        stop += "<br/>&nbsp;&nbsp;&nbsp;&nbsp;C" + (k + 1) + " " + tdata.TrigStop.Names[k].GetDescription() + ": " + tdata.TrigStop.Conditions[k].GetDescription();
                                }
                                // The Stop column widens independently of the Start column.
                                StopTrig_CellWidth = 200;
                            }
                            listOfNames.Add(stop);
                        }


                        // Each timing value is written with the same ToString(false, false, true)
                        // overload.
                        if (showTimeTable_TNom) listOfNames.Add(tdata.TNom.ToString(false, false, true));
                        if (showTimeTable_DevMinus) listOfNames.Add(tdata.DevMinus.ToString(false, false, true));
                        if (showTimeTable_DevPlus) listOfNames.Add(tdata.DevPlus.ToString(false, false, true));
                        if (showTimeTable_TAct) listOfNames.Add(tdata.TAct.ToString(false, false, true));
                        if (showTimeTable_TDev) listOfNames.Add(tdata.TDev.ToString(false, false, true));
                        // The Assessment cell shows No Tact when results are ready but this entry
                        // has no actual time. Otherwise it shows the result content, including
                        // before results are ready.
                        if (showTimeTable_Assessment) listOfNames.Add(IsResultReady && tdata.TAct.CheckNumberIsEmpty() ? "No Tact" : tdata.ResultContent.ToString(false, false, true));
                        if (showTimeTable_UserComment) listOfNames.Add(tdata.Comment.ToString(false, false, true));
                        RA_inputData.Add(listOfNames);
                    }
                }

                // Widths must be built after the rows, because the Start and Stop widths depend on
                // whether any row used logic; each condition mirrors the header list one to one.
                List<int> columnWidths = new List<int>();
                if (repCount > 0) columnWidths.Add(60);
                if (showTimeTable_Name) columnWidths.Add(80);
                if (showTimeTable_IgnoreBefore) columnWidths.Add(80);
                if (showTimeTable_IgnoreAfter) columnWidths.Add(80);
                if (showTimeTable_Start) columnWidths.Add(StartTrig_CellWidth);
                if (showTimeTable_Stop) columnWidths.Add(StopTrig_CellWidth);
                if (showTimeTable_TNom) columnWidths.Add(-80);
                if (showTimeTable_DevMinus) columnWidths.Add(-80);
                if (showTimeTable_DevPlus) columnWidths.Add(-80);
                if (showTimeTable_TAct) columnWidths.Add(-80);
                if (showTimeTable_TDev) columnWidths.Add(-80);
                if (showTimeTable_Assessment) columnWidths.Add(-80);
                if (showTimeTable_UserComment) columnWidths.Add(120);

                // Headers and body use the report's font settings, and the first row of
                // RA_inputData becomes the header row. The table is appended after any heading
                // text already in result.
                result += Utilities.ReportAddTable_RowHeader1(this.ReportForm.ReportDocumentSettings.FontsHeaders,
                    this.ReportForm.ReportDocumentSettings.FontsBody, true,
                         RA_inputData, columnWidths.ToArray());
            }
            // The result is empty when no row had data, and a bare table when forAddToReport is
            // set.
            return result;
        }


        #endregion Methods 
    }
}
