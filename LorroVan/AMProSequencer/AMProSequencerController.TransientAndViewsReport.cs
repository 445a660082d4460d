/*
 * Builds the HTML pieces of the sequencer test report for transient assessment, test state, zone
 * graphic, trip times and per-frame views. The transient assessment method returns its markup as a
 * string, while the other methods append theirs through Add_Data_To_Array. All of them share the
 * RA_inputData buffer, which each one clears and refills with a header row and data rows before
 * handing it to a Utilities table helper. They also share the four RA_counter fields, which every
 * heading call takes by reference so the helper can keep heading numbers running across sections.
 * Column visibility for the transient and vector tables comes from XML files in AutoSaveFolder,
 * and LoadVisibilityOfVectorView must set the vector flags before Vector_View reads them.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using static QuareLia.Global.SWS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using System.Drawing;

using System.IO;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {

        /// <summary>
        /// Add test result 'Assessment of Transient State' to the report list.
        /// </summary>
        public string ___ReportForm_Test_Results_Assessment_Transient_Assessment(bool forAddToReport = false, bool writeMainTitle = false)
        {
            // Stays empty when no row has data, so callers get an empty string rather than an
            // empty table.
            string retStr = "";

            // One pass over the rows: haveData becomes true if any row has data, and haveComment
            // only if such a row also has a non-empty comment. Rows without data are never checked
            // for comments.
            bool haveData = false;
            bool haveComment = false;
            for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
            {
                // Each row's colObj cell holds the TransientAssessmentData object that the table
                // is built from.
                TransientAssessmentData tad = DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData;
                if (tad.HaveData)
                {
                    haveData = true;
                    if (tad.Comment.ToString() != "")
                    {
                        haveComment = true;
                    }

                    // Once both flags are true no later row can change them, so the scan stops
                    // early.
                    if (haveData && haveComment)
                    {
                        break; //result is obvious, break for loop
                    }
                }
            }

            if (haveData)
            {
                // When the markup is meant to be added to a report, the headings are left out and
                // the saved visibility file below is ignored. Every column then shows, except User
                // Comment when no row has a comment.
                if (!forAddToReport)
                {
                    if (writeMainTitle)
                    {
                        // The optional H2 'Assessment' heading goes before the H3 heading, and the
                        // RA counters are passed by reference so heading numbering can continue
                        // from earlier sections.
                        retStr = Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }

                    retStr += Utilities.ReportAddHeader("Transient Assessment", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                }

                // A repetionCount of 0 means a single pass with no Rep.N. column. Above 0, the
                // column is added and there is one pass for each repetition from 0 up to the count
                // inclusive.
                int repetionCount = GetRepeationCount();
                bool nameVisible = true;
                bool transientStateVisible = true;
                bool refrenceSigVisible = true;
                bool signalVisible = true;
                bool devMinusVisible = true;
                bool devPlusVisible = true;
                bool assessmentVisible = true;
                // The comment column starts hidden when no row with data has a comment.
                bool userCommentVisible = haveComment;

                //Check visibility
                if (System.IO.File.Exists(AutoSaveFolder + "TransientAssessment" + Constants.ShowHideTableInReportFileExtention) && !forAddToReport)
                {
                    XDocument doc = XDocument.Load(AutoSaveFolder + "TransientAssessment" + Constants.ShowHideTableInReportFileExtention);
                    // Only a root element named TransientAssessment is read, and its child
                    // elements are walked in document order.
                    if ((doc.FirstNode as XElement).Name.ToString() == "TransientAssessment")
                    {
                        for (XElement firstChild = (XElement)(doc.FirstNode as XElement).FirstNode; firstChild != null; firstChild = (XElement)firstChild.NextNode)
                        {
                            switch (firstChild.Name.LocalName)
                            {
                                case "Name":
                                    nameVisible = bool.Parse(firstChild.Value);
                                    break;
                                case "TransientState":
                                    transientStateVisible = bool.Parse(firstChild.Value);
                                    break;
                                case "ReferenceSignal":
                                    refrenceSigVisible = bool.Parse(firstChild.Value);
                                    break;
                                case "Signal":
                                    signalVisible = bool.Parse(firstChild.Value);
                                    break;
                                case "TDevMinus":
                                    devMinusVisible = bool.Parse(firstChild.Value);
                                    break;
                                case "TDevPlus":
                                    devPlusVisible = bool.Parse(firstChild.Value);
                                    break;
                                case "Assessment":
                                    assessmentVisible = bool.Parse(firstChild.Value);
                                    break;
                                case "UserComment":
                                    // ANDed with haveComment, so the file can hide the column but
                                    // can never show an empty one.
                                    userCommentVisible = bool.Parse(firstChild.Value) & haveComment;
                                    break;
                            }
                        }
                    }
                }
                // RA_inputData is shared by the report methods, so it is cleared before this
                // table's header row goes in.
                RA_inputData.Clear();
                List<string> tableRow = new List<string>();
                // Header cells go in a fixed order: repetition, name, transient state, signal,
                // reference, T Dev.-, T Dev.+, assessment, comment. This order does not depend on
                // the order of elements in the XML. The data rows and width list below test the
                // same flags in the same order, so the columns line up.
                if (repetionCount > 0)
                {
                    tableRow.Add("Rep.N.");
                }
                if (nameVisible)
                {
                    tableRow.Add("Name");
                }
                if (transientStateVisible)
                {
                    tableRow.Add("Transient State");
                }
                if (signalVisible)
                {
                    tableRow.Add("Digital Signal");
                }
                if (refrenceSigVisible)
                {
                    tableRow.Add("Reference Signal");
                }
                if (devMinusVisible)
                {
                    tableRow.Add("T Dev.-");
                }
                if (devPlusVisible)
                {
                    tableRow.Add("T Dev.+");
                }
                if (assessmentVisible)
                {
                    tableRow.Add("Assessment");
                }
                if (userCommentVisible)
                {
                    tableRow.Add("User Comment");
                }
                RA_inputData.Add(tableRow);
                for (int i = 0; i <= repetionCount; i++)
                {
                    // The result list is recomputed for each repetition. For repetionCount 2 this
                    // runs for 0, 1 and 2, and the rows are labelled #0, #1 and #2.
                    List<TestResultData> testResultList = CalculateCurrentRepetionNumberResultList(i);
                    for (int j = 0; j < DtblTransientAssessment.Rows.Count; j++)
                    {
                        // Each stored entry is cloned, so UpdateTransientAssessmentResult writes
                        // this repetition's result into the copy. The table's own object stays as
                        // it was for the next repetition.
                        TransientAssessmentData tad = (DtblTransientAssessment.Rows[j][DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData).Clone() as TransientAssessmentData;
                        UpdateTransientAssessmentResult(testResultList, tad);

                        tableRow = new List<string>();
                        if (repetionCount > 0)
                        {
                            tableRow.Add("#" + i.ToString());
                        }
                        if (nameVisible)
                        {
                            tableRow.Add(tad.Name);
                        }
                        if (transientStateVisible)
                        {
                            tableRow.Add(tad.TransientState);
                        }
                        if (signalVisible)
                        {
                            tableRow.Add(tad.Signal);
                        }
                        if (refrenceSigVisible)
                        {
                            tableRow.Add(tad.ReferenceSignal.ToString());
                        }
                        if (devMinusVisible)
                        {
                            // DevMinus, DevPlus and Comment are formatted with the same three
                            // flags.
                            tableRow.Add(tad.DevMinus.ToString(false, false, true));
                        }
                        if (devPlusVisible)
                        {
                            tableRow.Add(tad.DevPlus.ToString(false, false, true));
                        }
                        if (assessmentVisible)
                        {
                            // The Assessment cell shows the description text of the State enum
                            // value.
                            tableRow.Add(EnumExtentions.GetDescription(tad.State));
                        }
                        if (userCommentVisible)
                        {
                            tableRow.Add(tad.Comment.ToString(false, false, true));
                        }
                        // There is one row per table entry per repetition, giving (repetionCount +
                        // 1) times the row count data rows under the header.
                        RA_inputData.Add(tableRow);
                    }
                }

                // One width per visible column, in header order. Example: no repetitions, every
                // column visible and a comment present gives 80, 80, 80, 80, -80, -80, -80, 120.
                List<int> columnWidths = new List<int>();
                if (repetionCount > 0)
                {
                    columnWidths.Add(80);
                }
                if (nameVisible)
                {
                    columnWidths.Add(80);
                }
                if (transientStateVisible)
                {
                    columnWidths.Add(80);
                }
                if (signalVisible)
                {
                    columnWidths.Add(80);
                }
                if (refrenceSigVisible)
                {
                    columnWidths.Add(80);
                }
                if (devMinusVisible)
                {
                    columnWidths.Add(-80);
                }
                if (devPlusVisible)
                {
                    columnWidths.Add(-80);
                }
                if (assessmentVisible)
                {
                    columnWidths.Add(-80);
                }
                if (userCommentVisible)
                {
                    columnWidths.Add(120);
                }
                // Header and body fonts come from the report document settings, and the table is
                // appended after any headings written above.
                retStr += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, columnWidths.ToArray());
            }

            return retStr;
        }

        /// <summary>
        /// Add state abstract 'Test State' to the report list.
        /// </summary>
        public void ___ReportForm_Abstract_Test_State(bool showBorder)
        {
            // Builds a one-cell table holding the description of Test_State_Summary's result, at
            // width 120, with the border set by showBorder.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>() { EnumExtentions.GetDescription(Test_State_Summary()) });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(showBorder, RA_inputData, 120));
        }

        /// <summary>
        /// Add test result 'Graphic' of test object 'Distance Parameters - Zone Settings' to the report list.
        /// </summary>
        public void ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Graphic()
        {

            // Writes the H3 heading, then the zone image.
            Add_Data_To_Array(Utilities.ReportAddHeader("Graphic", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

            // The image file name joins ImagePath, the Type value, '_ImpedanceView_Zone.' and the
            // configured image type, and the image is shown at the characteristic image width.
            Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth));
        }

        /// <summary>
        /// Add test result 'Trip Time Value' to the report list.
        /// </summary>
        private void ___ReportForm_Test_Results_Trip_Time()
        {
            #region Making Header and Column width
            // The header lists only the active contacts among the first BinaryInputCount + 2,
            // numbered from 1 by their index. With contacts 0 and 2 active, the headers read C1
            // and C3, each followed on a new line by its label.
            List<string> header = new List<string>();
            for (int i = 0; i < Constants.BinaryInputCount + 2; i++)
            {
                if (HardwareData.BinaryInputConfig.ContactDataList[i].Active)
                {
                    header.Add("C" + (i + 1).ToString() + "\n" + HardwareData.BinaryInputConfig.ContactDataList[i].Label);
                }
            }
            // Every column is 120 wide, one for each header.
            int[] colTable = new int[header.Count];
            for (int i = 0; i < header.Count; i++)
            {
                colTable[i] = 120;
            }
            #endregion

            // The two section headings are written only once, before the first frame that has any
            // trip value. If no frame has a value, the section adds nothing.
            bool isTripTimeMainTitleWasWriten = false;
            for (int i = 0; i < TestNear.FrameList.Count; i++)
            {
                List<string> triptimeList = new List<string>();
                bool hasTripValue = false;
                for (int j = 0; j < Constants.BinaryInputCount + 2; j++)
                {
                    // Every active contact gets a cell, so the row matches the header. A contact
                    // with no value for this frame gets an empty cell.
                    if (HardwareData.BinaryInputConfig.ContactDataList[j].Active)
                    {
                        // A non-empty value is written without its first character.
                        if (!string.IsNullOrEmpty(TestNear.FrameList[i].TripTimeValue[j]))
                        {
                            triptimeList.Add(TestNear.FrameList[i].TripTimeValue[j].Substring(1));
                            hasTripValue = true;
                        }
                        else
                        {
                            triptimeList.Add("");
                        }
                    }
                }
                // Frames whose active contacts all lack values are skipped entirely, with no
                // heading or table.
                if (hasTripValue)
                {
                    if (!isTripTimeMainTitleWasWriten)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Trip Time", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        Add_Data_To_Array(Utilities.ReportAddHeader("Trip time values", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    }
                    isTripTimeMainTitleWasWriten = true;

                    // The same header list object is reused as the first row of every frame's
                    // table.
                    RA_inputData.Clear();
                    RA_inputData.Add(header);
                    RA_inputData.Add(triptimeList);
                    Add_Data_To_Array(Utilities.ReportAddHeader("Trip time value of " + TestNear.FrameList[i].Header, LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                         ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    // This table passes the fixed values 12 and 11 where the transient table
                    // passes the settings' header and body fonts.
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, colTable));
                }
            }
        }

        /// <summary>
        /// Add test result 'Detail View', 'Vector View' and 'Impedance View' to the report list.
        /// </summary>
        private void ___ReportForm_Test_Results_All_States_Detail_view_Vector_view_Impedance_view_SignalView()
        {

            // Only frames flagged _checked are reported. Each section below needs both the
            // report-wide setting and the frame's own flag, except Signal View, which checks only
            // the report-wide setting.
            for (int I = 0; I < TestNear.FrameList.Count; I++)
            {
                if (TestNear.FrameList[I].Test_Results.All_State._checked)
                {
                    if (ReportForm.Test_Results.All_State.Trip_Time && TestNear.FrameList[I].Test_Results.All_State.Trip_Time)
                    {
                        ___ReportForm_Test_Results_All_State_Trip_Time(I);
                    }
                    #region ___________Test____Details_________
                    if (ReportForm.Test_Results.All_State.Detail_View && TestNear.FrameList[I].Test_Results.All_State.Detail_View)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Detail view: " + TestNear.FrameList[I].Header, LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                                              ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));


                        // Detail rows come from the frame's own FragMain view, not from a
                        // recalculated copy.
                        DataView dv = TestNear.FrameList[I].FragMain.DvDetail;

                        RA_inputData.Clear();
                        RA_inputData.Add(new List<string>() {  "Signal", "Amplitude", "Phase", "Frequency" });
                        int s = 0;
                        for (int i = 0; i < dv.Count; i++)
                        {
                            #region Cur Val
                            // s counts the rows whose signal name contains 'V', and it is passed
                            // to the grid helper with the table.
                            s += dv[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;

                            RA_inputData.Add(new List<string>()
                            {
                                dv[i][FragDTBLColumn.colSignal.ToString()].ToString(),
                                dv[i][FragDTBLColumn.colMagnitude.ToString()].ToString(),
                                dv[i][FragDTBLColumn.colPhase.ToString()].ToString(),
                                dv[i][FragDTBLColumn.colFrequency.ToString()].ToString()
                            });
                            #endregion
                        }

                        // Widths are 120 for the signal column and -95 for each of the three value
                        // columns.
                        Add_Data_To_Array
                            (
                                Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle
                                (
                                    RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, s,
                                    new int[] { 120, -95, -95, -95 }
                                )
                            );
                    }
                    #endregion

                    #region ___________Test____VectorView_________
                    // Both the report-wide and the frame's Vector_View _checked flags must be set.
                    // Which of the five graphs appear then depends only on the report-wide First
                    // to Fifth flags.
                    if (ReportForm.Test_Results.All_State.Vector_View._checked && TestNear.FrameList[I].Test_Results.All_State.Vector_View._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Vector View: " + TestNear.FrameList[I].Header, LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                                             ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        if (ReportForm.Test_Results.All_State.Vector_View.First)
                        {
                            // Each view gets its own H4 heading inside Vector_View. forVectorGroup
                            // is false, so the image names carry the frame index.
                            Vector_View(VectorViewTypes.Primary, I, LevelIncludeNumber.H4, false);
                        }

                        if (ReportForm.Test_Results.All_State.Vector_View.Second)
                        {
                            Vector_View(VectorViewTypes.Secondary, I, LevelIncludeNumber.H4, false);
                        }

                        if (ReportForm.Test_Results.All_State.Vector_View.Third)
                        {
                            Vector_View(VectorViewTypes.Tertiary, I, LevelIncludeNumber.H4, false);
                        }

                        if (ReportForm.Test_Results.All_State.Vector_View.Fourth)
                        {
                            Vector_View(VectorViewTypes.Quaternary, I, LevelIncludeNumber.H4, false);
                        }

                        if (ReportForm.Test_Results.All_State.Vector_View.Fifth)
                        {
                            Vector_View(VectorViewTypes.Quinary, I, LevelIncludeNumber.H4, false);
                        }
                    }
                    #endregion

                    #region ___________Test____ImpedanceView_________
                    if (ReportForm.Test_Results.All_State.Impedance_View && TestNear.FrameList[I].Test_Results.All_State.Impedance_View)
                    {
                        // A space is added before the heading.
                        Add_Data_To_Array(Utilities.ReportAddSpace());
                        Add_Data_To_Array(Utilities.ReportAddHeader("Impedance View: " + TestNear.FrameList[I].Header, LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                                          ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Tracking frames also get a table of their tracking rows, and a second H4
                        // heading before the image.
                        if (FrameTypeFromFrameByIndex(TestNear, I) == FrameType.Tracking)
                        {

                            #region Impedance View
                            Add_Data_To_Array(Utilities.ReportAddHeader("Ztracking Table: " + TestNear.FrameList[I].Header, LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                                          ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            DataView dv = TestNear.FrameList[I].Dtbl_Tracking.DefaultView;
                            RA_inputData.Clear();
                            // Row numbers are 1-based positions in the DefaultView, so they follow
                            // that view's current sort and filter.
                            RA_inputData.Add(new List<string>() { "Row", "R", "X", "Time", "Current" });
                            for (int i = 0; i < dv.Count; i++)
                            {
                                RA_inputData.Add(new List<string>()
                                {
                                    (i + 1).ToString(),
                                    dv[i][Z_TrackingTableColumns.colR.ToString()].ToString(),
                                    dv[i][Z_TrackingTableColumns.Xc.ToString()].ToString(),
                                    dv[i][TrackingTableColumns.Time.ToString()].ToString(),
                                    dv[i][Z_TrackingTableColumns.Magnitude.ToString()].ToString()
                                });
                            }

                            // Widths are 50 for the row number and -80 for each of R, X, Time and
                            // Current, and the count argument is 0 here.
                            Add_Data_To_Array
                                (
                                Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(
                                RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, 0, new int[] { 50, -80, -80, -80, -80 })
                                );

                            Add_Data_To_Array(Utilities.ReportAddHeader("Impedance View: " + TestNear.FrameList[I].Header, LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                          ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            #endregion
                        }

                        // The image name follows the frame index. For example, frame 3 with image
                        // type png reads 'ImpedanceView (3).png'.
                        Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "ImpedanceView (" + I.ToString() + ")." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth));
                    }
                    #endregion

                    #region ___________Test____Measurement_________
                    if (ReportForm.Test_Results.All_State.Measurement && TestNear.FrameList[I].Test_Results.All_State.Measurement)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Measurement", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                                           ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // The heading text carries no frame header, unlike the sections above.
                        ___ReportForm_Test_Results_Measurement();
                    }
                    #endregion

                    #region ___________Test____Signal_________
                    if (ReportForm.Test_Results.All_State.Signal_View)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                                           ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // The frame is identified to the signal view by the string 'Frame(I)',
                        // such as 'Frame(0)' for the first frame.
                        ___ReportForm_Signal_View("Frame(" + I.ToString() + ")");
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Add the vector view (transient frame or all states), based on the type of the graph 'First', 'Second', 'Third' and 'Fourth'
        /// </summary>
        private void Vector_View(VectorViewTypes vectorViewType, int frameIndex, LevelIncludeNumber levelIncludeNumber, bool forVectorGroup)
        {
            // In RealTime mode the table shows the frame's stored vector view as it is.
            DataView dv = TestNear.FrameList[frameIndex].FragMain.DvVector;

            // In any other mode, values are recomputed at the view's stored time on a clone of
            // FragMain, so the frame's own data is left unchanged.
            if (VectorViewData[(int)vectorViewType].CurrentMode != VectorViewModes.RealTime)// if not real mode then recalculate values
            {
                double time = VectorViewData[(int)vectorViewType].CurrentData.Time;
                _BaseFrag tmpFragMain = (_BaseFrag)TestNear.FrameList[frameIndex].FragMain.Clone();
                // The clone counts as referenced when the view names a reference signal other than
                // 'None', or whenever a test is running.
                bool isReferenced = (!string.IsNullOrWhiteSpace(VectorViewData[(int)vectorViewType].ReferencedSignalName) && VectorViewData[(int)vectorViewType].ReferencedSignalName != "None") || IsTestRunning;

                tmpFragMain.UpdateRowVisiblity();
                CalculateValueOfAllParametersOfFragByTime(tmpFragMain, time, BothRMSINS.INS, isReferenced, 0, true, false, VectorViewData[(int)vectorViewType].ReferencedSignalName, false, true);
                if (VectorViewData[(int)vectorViewType].CurrentData.Menue_S_Bi)
                {
                    // The binary-based energy calculation runs only when that view's Menue_S_Bi
                    // flag is set.
                    CalculateEnergyAccordingToBinary(tmpFragMain);
                }
                dv = tmpFragMain.DvVector;
            }

            RA_inputData.Clear();
            // The heading includes the description of the view type. The numbering flag is read
            // from Settings.ReportSettingsPackage here.
            Add_Data_To_Array(Utilities.ReportAddHeader("Vector View " + EnumExtentions.GetDescription(vectorViewType) + ": ", levelIncludeNumber, Settings.ReportSettingsPackage.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                                                                                       ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

            // rowHeader holds the visible column titles and colHeader the matching DataView column
            // names, in the same order. Both depend on the _signal to _color fields that
            // LoadVisibilityOfVectorView sets.
            List<string> rowHeader = new List<string>();
            List<string> colHeader = new List<string>();
            if (_signal)
            {
                rowHeader.Add("Signal"); colHeader.Add(FragDTBLColumn.colSignal.ToString());
            }
            if (_magnitude)
            {
                rowHeader.Add("Amplitude"); colHeader.Add(FragDTBLColumn.colMagnitude.ToString());
            }
            if (_phase)
            {
                rowHeader.Add("Phase"); colHeader.Add(FragDTBLColumn.colPhase.ToString());
            }
            if (_frequency)
            {
                rowHeader.Add("Frequency"); colHeader.Add(FragDTBLColumn.colFrequency.ToString());
            }
            if (_real)
            {
                rowHeader.Add("Real"); colHeader.Add(FragDTBLColumn.colReal.ToString());
            }
            if (_imaginary)
            {
                rowHeader.Add("Imaginary"); colHeader.Add(FragDTBLColumn.colImaginary.ToString());
            }
            if (_color)
            {
                rowHeader.Add("Color"); colHeader.Add(FragDTBLColumn.colColorArrow.ToString());
            }
            // With no visible column, only the image is written, in the else branch below.
            if (rowHeader.Count > 0)
            {
                RA_inputData.Add(rowHeader);
                int s = 0;
                for (int i = 0; i < dv.Count; i++)
                {
                    // s counts the rows whose signal name contains 'V', as in the detail table,
                    // and is passed to the grid helper.
                    s += dv[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                    // rowHeader is reused to build each data row, in the header's column order.
                    rowHeader = new List<string>();
                    if (_signal)
                    {
                        rowHeader.Add(dv[i][FragDTBLColumn.colSignal.ToString()].ToString());
                    }
                    if (_magnitude)
                    {
                        rowHeader.Add(dv[i][FragDTBLColumn.colMagnitude.ToString()].ToString());
                    }
                    if (_phase)
                    {
                        rowHeader.Add(dv[i][FragDTBLColumn.colPhase.ToString()].ToString());
                    }
                    if (_frequency)
                    {
                        rowHeader.Add(dv[i][FragDTBLColumn.colFrequency.ToString()].ToString());
                    }
                    if (_real)
                    {
                        rowHeader.Add(dv[i][FragDTBLColumn.colReal.ToString()].ToString());
                    }
                    if (_imaginary)
                    {
                        rowHeader.Add(dv[i][FragDTBLColumn.colImaginary.ToString()].ToString());
                    }
                    if (_color)
                    {
                        // Color.Name gives a known color's name, or else eight hex digits of ARGB.
                        // An opaque color such as 'ff1e90aa' becomes '#1e90aa', and any other name
                        // is kept as it is.
                        string colTmp = ((Color)dv[i][FragDTBLColumn.colColorArrow.ToString()]).Name.ToString();
                        if (colTmp.StartsWith("ff"))
                        {
                            colTmp = "#" + colTmp.Substring(2, 6);
                        }
                        else
                        {
                            colTmp = ((Color)dv[i][FragDTBLColumn.colColorArrow.ToString()]).Name.ToString();
                        }
                        // The color shows as a 12-pixel-high filled div inside the cell.
                        rowHeader.Add("<div style='height: 12px; background-color: " + colTmp + " !important;'></div>");
                    }

                    RA_inputData.Add(rowHeader);
                }

                // Widths follow column order: 150 for signal, -70 for each numeric column and 30
                // for color.
                List<int> colWidth = new List<int>();
                if (_signal)
                {
                    colWidth.Add(150);
                }
                if (_magnitude)
                {
                    colWidth.Add(-70);
                }
                if (_phase)
                {
                    colWidth.Add(-70);
                }
                if (_frequency)
                {
                    colWidth.Add(-70);
                }
                if (_real)
                {
                    colWidth.Add(-70);
                }
                if (_imaginary)
                {
                    colWidth.Add(-70);
                }
                if (_color)
                {
                    colWidth.Add(30);
                }

                // The table and the image sit side by side in a two-cell HTML table with a
                // 20-pixel spacer, and the image box is capped at VectorViewImageWidth. The image
                // name is 'Vectorview_' plus the view type, then ' (frameIndex).' or just '.' when
                // forVectorGroup. For example, Primary for frame 2 gives 'Vectorview_Primary (2).'
                // followed by the image type.
                Add_Data_To_Array("<table><tr><td style='vertical-align: top;'>" + Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(
                                                                                                                                RA_inputData, colHeader, Color.Silver, Color.Silver, Color.LightYellow, s,
                                                                                                                                colWidth.ToArray()) + "</td>" +
                                                                                   "<td style='width: 20px;'></td>" +
                                                                                   "<td style='vertical-align: top;'>" +
                                                                                   "<div style='border: 1px solid #ccc; max-width:" + ReportForm.ReportDocumentSettings.VectorViewImageWidth.ToString() + "px; display: inline-block;'>" +
                                                                                   Utilities.ReportAddImage(ImagePath + "Vectorview_" + vectorViewType.ToString() + (!forVectorGroup ? " (" + frameIndex.ToString() + ")." : ".") + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.VectorViewImageWidth) +
                                                                                   "</div></td></tr></table>");
            }
            else
            {
                // Without a table, the image box is capped at 500 pixels instead of the configured
                // width.
                Add_Data_To_Array("<div style='border: 1px solid #ccc; max-width:500px'>" + Utilities.ReportAddImage(ImagePath + "Vectorview_" + vectorViewType.ToString() + (!forVectorGroup ? " (" + frameIndex.ToString() + ")." : ".") + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.VectorViewImageWidth) + "</div>");
            }
        }

        /// <summary>
        /// Load the visibility of each parameter in vector view (Signal, Magnitude ,Phase, Real, Imaginary, ColorArrow, Frequency)
        /// </summary>
        private void LoadVisibilityOfVectorView()
        {
            // A missing file sets every flag true except Frequency. An existing file changes only
            // the flags it names and leaves the others as they were.
            if (System.IO.File.Exists(AutoSaveFolder + "VectorView" + Constants.ShowHideTableInReportFileExtention))
            {
                XDocument doc = XDocument.Load(AutoSaveFolder + "VectorView" + Constants.ShowHideTableInReportFileExtention);
                // A root element with any other name leaves every flag unchanged.
                if ((doc.FirstNode as XElement).Name.ToString() == "VectorView")
                {
                    for (XElement firstChild = (XElement)(doc.FirstNode as XElement).FirstNode; firstChild != null; firstChild = (XElement)firstChild.NextNode)
                    {
                        // Unknown element names are ignored. bool.Parse throws on values other
                        // than true or false, ignoring case and surrounding spaces.
                        switch (firstChild.Name.LocalName)
                        {
                            case "Signal":
                                _signal = bool.Parse(firstChild.Value);
                                break;
                            case "Magnitude":
                                _magnitude = bool.Parse(firstChild.Value);
                                break;
                            case "Phase":
                                _phase = bool.Parse(firstChild.Value);
                                break;
                            case "Real":
                                _real = bool.Parse(firstChild.Value);
                                break;
                            case "Imaginary":
                                _imaginary = bool.Parse(firstChild.Value);
                                break;
                            case "ColorArrow":
                                _color = bool.Parse(firstChild.Value);
                                break;
                            case "Frequency":
                                _frequency = bool.Parse(firstChild.Value);
                                break;
                        }
                    }
                }
            }
            else// By default Frequency is false
            {
                _signal = _magnitude = _phase = _real = _imaginary = _color = true;
                _frequency = false;
            }
        }


    }
}
