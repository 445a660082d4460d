/*
 * Builds the report text for four assessment tables (level, ramp, value and calculated) as strings
 * that callers append to a report. Each method scans its data table for a row with HaveData and
 * returns an empty string if there is none. Otherwise it optionally writes H2/H3 headings, fills
 * the shared RA_inputData list with a header row and data rows, builds a parallel list of column
 * widths, and passes both to Utilities.ReportAddTable_RowHeader1. The level, ramp and calculated
 * tables repeat their rows once per repetition, and three tables read show/hide flags from XML
 * files in AutoSaveFolder. RA_inputData and the RA_counter fields are shared, so these methods
 * must run one at a time.
 */
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;

using ZedGraph;
using System;
using System.Collections.Generic;
using Ionic.Zip;
using System.Linq;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using QuareLia;
using QuareLia.ComponentModel;
using LorroVan.Master;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Returns the level assessment table, or an empty string when no row of
        /// DtblLevelAssessment has data. forAddToReport suppresses both headings. writeMainTitle
        /// adds the H2 "Assessment: " heading before the H3 section heading, and it only matters
        /// when forAddToReport is false. The columns are fixed except for the repetition column,
        /// one column per binary input whose Target is not None, and the comment column. No
        /// show/hide file is read for this table.
        /// </summary>
        public string ___ReportForm_Test_Results_Assessment_Level_Assessment(bool forAddToReport = false, bool writeMainTitle = false)
        {
            // Stays empty and is returned as is when no row has data.
            string reportContent = "";
            //Check if result exist;

            bool resultExist = false;
            bool haveComment = false;
            // One pass sets both flags: resultExist when any row has data, and haveComment when
            // such a row also has a non-empty comment. A row without data never turns on the
            // comment column, even if it carries a comment.
            for (int i = 0; i < DtblLevelAssessment.Rows.Count; i++)
            {
                LevelAssessmentData levelAssessmentData = (LevelAssessmentData)DtblLevelAssessment.Rows[i][DtblLevelAssessmentColumnNames.colObj.ToString()];
                if (levelAssessmentData.HaveData)
                {
                    resultExist = true;

                    // This is assigned, not accumulated, and that still works: the loop breaks as
                    // soon as it becomes true (resultExist is already true by then), so a later
                    // comment-less row cannot reset it.
                    haveComment = levelAssessmentData.Comment.SText != "";
                    if (resultExist & haveComment)
                    {
                        break;
                    }
                }
            }

            // Everything below, headings included, runs only when some row has data.
            if (resultExist)
            {
                if (!forAddToReport)
                {
                    if (writeMainTitle)
                    {
                        // This assigns rather than appends because reportContent is still empty.
                        // The RA_counter fields are passed by ref so the heading helper can carry
                        // the shared heading numbering from one call to the next.
                        reportContent = Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }

                    // The section heading is written whenever forAddToReport is false, with or
                    // without the main title.
                    reportContent += Utilities.ReportAddHeader("Level Assessment", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                }
                // A count of 0 gives a single pass and no repetition column. A count of n gives n
                // + 1 passes (#0 to #n), because the loop below includes its upper bound.
                int repNumCount = GetRepeationCount();

                // RA_inputData is a field reused by every table builder here, so it is cleared
                // before this table's rows go in. Its first entry is the header row.
                RA_inputData.Clear();
                List<string> rowCells = new List<string>();
                if (repNumCount > 0)
                {
                    // The repetition column appears only when there is more than one pass, so
                    // single-pass reports omit it.
                    rowCells.Add("Rep.N.");
                }
                rowCells.Add("State");
                rowCells.Add("Assessment");
                rowCells.Add("Tolerance");


                // Only binary inputs whose Target is not None get a column. The same filter over
                // the same indexes is repeated for the data cells and for the widths, and all
                // three must stay in step or the cells and widths no longer line up with the
                // headers.
                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.None)
                    {
                        rowCells.Add(HardwareData.BinaryInputConfig.ContactDataList[i].Label);
                    }
                }

                // The comment column exists only if some data row has a comment; rows without one
                // then get the text of their empty comment.
                if (haveComment)
                {
                    rowCells.Add("User Comment");
                }
                // Header row complete; each following list is one data row in the same column
                // order.
                RA_inputData.Add(rowCells);

                // Example: with a count of 2 and 3 table rows, 9 data rows are written, grouped as
                // #0, #1 and #2, each group holding the three entries in table order.
                for (int repetitionNumber = 0; repetitionNumber <= repNumCount; repetitionNumber++)
                {
                    // Results are fetched once per repetition and used for every row of that pass.
                    List<TestResultData> testResultList = CalculateCurrentRepetionNumberResultList(repetitionNumber);
                    for (int tblLevelAssRowNum = 0; tblLevelAssRowNum < DtblLevelAssessment.Rows.Count; tblLevelAssRowNum++)
                    {
                        // The stored object is cloned, and the clone receives this repetition's
                        // results, so the cells below come from the clone. Every table row is
                        // listed here, including rows without data.
                        LevelAssessmentData levelAssessmentData = ((LevelAssessmentData)(DtblLevelAssessment.Rows[tblLevelAssRowNum][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).Clone());
                        UpdateLevelAssessmentResult(testResultList, tblLevelAssRowNum, levelAssessmentData);

                        rowCells = new List<string>();

                        if (repNumCount > 0)
                        {
                            // The "#" label uses the zero-based pass number, so the first pass
                            // reads #0.
                            rowCells.Add("#" + repetitionNumber);
                        }
                        rowCells.Add(levelAssessmentData.StateName.ToString());
                        rowCells.Add(levelAssessmentData.ResultContent.ToString(false, false, true));
                        rowCells.Add(levelAssessmentData.Tolerance.ToString(false, false, true));
                        for (int i = 0; i < Constants.BinaryInputCount; i++)
                        {
                            if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.None)
                            {
                                
                                // Trips is indexed by the same position i as ContactDataList, so
                                // each trip cell sits under the label of the input it belongs to.
                                rowCells.Add(levelAssessmentData.Trips[i].GetDescription());
                            }
                        }

                        if (haveComment)
                        {
                            rowCells.Add(levelAssessmentData.Comment.ToString(false, false, true));
                        }
                        RA_inputData.Add(rowCells);
                    }
                }

                // The widths are listed in column order, with exactly one entry per header cell.
                // Each value's sign and size are passed unchanged to the table helper. Example:
                // with no repetitions, two active inputs and a comment, the list is 60, -80, -80,
                // -75, -75, 120 for six columns.
                List<int> columnWidthCollection = new List<int>();

                if (repNumCount > 0)
                {
                    // Width of the repetition column; it is added under the same condition as the
                    // "Rep.N." header.
                    columnWidthCollection.Add(60);
                }
                columnWidthCollection.Add(60);
                columnWidthCollection.Add(-80);
                columnWidthCollection.Add(-80);

                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.None)
                    {
                        columnWidthCollection.Add(-75);
                    }
                }

                // Must follow the same haveComment test as the header and the cells so the last
                // width belongs to the comment column.
                if (haveComment)
                {
                    columnWidthCollection.Add(120);
                }

                // The fonts, the true flag, the rows and the widths go to the helper unchanged,
                // and the table text is appended after any headings.
                reportContent += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, columnWidthCollection.ToArray());
            }
            return reportContent;
        }
        /// <summary>
        /// Returns the ramp assessment table, or an empty string when no row of DtblRampAssessment
        /// has data. It follows the level table's pattern, with three additions. A show/hide file
        /// can hide any of thirteen data columns and the comment column. Logic-type trigger
        /// conditions are rendered as multi-line markup. A row is recalculated only when the
        /// repetition has test results.
        /// </summary>
        public string ___ReportForm_Test_Results_Assessment_Ramp_Assessment(bool forAddToReport = false, bool writeMainTitle = false)
        {
            string reportContent = "";
            //Check if result exist;
            bool resultExist = false;
            bool haveComment = false;
            // Unlike the level table, haveComment here is only ever set to true, and the comment
            // is read through ToString() rather than SText.
            for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
            {
                RampAssessmentData rampAssessmentData = (RampAssessmentData)DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()];
                if (rampAssessmentData.HaveData)
                {
                    resultExist = true;

                    if (rampAssessmentData.Comment.ToString() != "")
                    {
                        haveComment = true;
                    }

                    // Both flags are final once true, so the scan can stop at the first data row
                    // that has a comment.
                    if (resultExist & haveComment)
                    {
                        break;
                    }
                }
            }
            if (resultExist)
            {
                if (!forAddToReport)
                {
                    if (writeMainTitle)
                    {
                        reportContent = Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }

                    reportContent += Utilities.ReportAddHeader("Ramp Assessment", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                }
                // Zero means one pass and no repetition column, exactly as in the level table.
                int repNumCount = GetRepeationCount();
                // All columns start visible. The comment column starts visible only if some data
                // row has a comment.
                bool showName = true;
                bool showRampState = true;
                bool showCondition = true;
                bool showSignal = true;
                bool showSignalType = true;
                bool showNom = true;
                bool showDevMinus = true;
                bool showDevPlus = true;
                bool showAct = true;
                bool showDev = true;
                bool showAssessment = true;
                bool showTAct = true;
                bool showTActFinalStep = true;
                bool showUserComment = haveComment;

                // The show/hide file is read only when building the standalone section
                // (forAddToReport false); when adding to the report, every column keeps its
                // default. The single & evaluates both operands, so File.Exists runs in both
                // cases.
                if (File.Exists(AutoSaveFolder + "RampAssessment" + Constants.ShowHideTableInReportFileExtention) & forAddToReport == false)
                {
                    // The root element must be named RampAssessment, or the file is ignored and
                    // the defaults stand. Each child of the root is cast to XElement as it is
                    // walked, so the root is expected to contain only elements.
                    XDocument rampAssessmentXdoc = XDocument.Load(AutoSaveFolder + "RampAssessment" + Constants.ShowHideTableInReportFileExtention);
                    if (((XElement)rampAssessmentXdoc.FirstNode).Name.ToString() == "RampAssessment")
                    {
                        // Walks the sibling elements until NextNode is null. An empty root makes
                        // el null at once and leaves every default in place.
                        for (XElement el = (XElement)((XElement)rampAssessmentXdoc.FirstNode).FirstNode; el != null; el = (XElement)el.NextNode)
                        {
                            // Element names not listed are ignored. bool.Parse accepts True or
                            // False in any letter case and throws FormatException for other text,
                            // which is not caught in this method.
                            switch (el.Name.LocalName)
                            {
                                case "Name":
                                    showName = bool.Parse(el.Value);
                                    break;
                                case "RampState":
                                    showRampState = bool.Parse(el.Value);
                                    break;
                                case "Condition":
                                    showCondition = bool.Parse(el.Value);
                                    break;
                                case "Signal":
                                    showSignal = bool.Parse(el.Value);
                                    break;
                                case "SignalType":
                                    showSignalType = bool.Parse(el.Value);
                                    break;
                            
                                case "Nom":
                                    showNom = bool.Parse(el.Value);
                                    break;
                                case "DevMinus":
                                    showDevMinus = bool.Parse(el.Value);
                                    break;
                                case "DevPlus":
                                    showDevPlus = bool.Parse(el.Value);
                                    break;
                                case "Act":
                                    showAct = bool.Parse(el.Value);
                                    break;
                                case "Dev":
                                    showDev = bool.Parse(el.Value);
                                    break;
                                case "Assessment":
                                    showAssessment = bool.Parse(el.Value);
                                    break;
                                case "TAct":
                                    showTAct = bool.Parse(el.Value);
                                    break;
                                case "TActFinalStep":
                                    showTActFinalStep = bool.Parse(el.Value);
                                    break;
                                case "UserComment":
                                    // This is ANDed with haveComment, so the file can hide the
                                    // comment column but cannot show it when no data row has a
                                    // comment.
                                    showUserComment = bool.Parse(el.Value) & haveComment;
                                    break;
                            }
                        }
                    }
                }

                // Cleared only after the file is read, so a parse exception leaves the previous
                // table's rows in the shared list.
                RA_inputData.Clear();
                // Width of the Condition column. It starts at 80 and becomes 200 if any row in any
                // repetition has a logic condition. One width covers the whole column, and the
                // widths are built only after all rows.
                int column5Size = 80;
                List<string> rowCells = new List<string>();
                if (repNumCount > 0)
                {
                    rowCells.Add("Rep.N.");
                }
                if (showName)
                {
                    rowCells.Add("Name");
                }
                if (showRampState)
                {
                    rowCells.Add("Ramp");
                }
                if (showCondition)
                {
                    rowCells.Add("Condition");
                }
                if (showSignal)
                {
                    rowCells.Add("Signal");
                }
                if (showSignalType)
                {
                    rowCells.Add("Signal Type");
                }
                if (showNom)
                {
                    rowCells.Add("Nom.");
                }
                if (showDevMinus)
                {
                    rowCells.Add("Dev.-");
                }
                if (showDevPlus)
                {
                    rowCells.Add("Dev.+");
                }
                if (showAct)
                {
                    rowCells.Add("Act.");
                }
                if (showDev)
                {
                    rowCells.Add("Dev.");
                }
                if (showAssessment)
                {
                    rowCells.Add("Assessment");
                }
                if (showTAct)
                {
                    rowCells.Add("T Act.");
                }
                if (showTActFinalStep)
                {
                    rowCells.Add("T Act. Final Step");
                }
                if (showUserComment)
                {
                    rowCells.Add("User Comment");
                }
                RA_inputData.Add(rowCells);
                
                // The pass count and ordering are the same as in the level table: n + 1 groups of
                // all ramp rows.
                for (int repetitionNumber = 0; repetitionNumber <= repNumCount; repetitionNumber++)
                {

                    // An empty list here means the clones below keep their stored values.
                    List<TestResultData> testResultList = CalculateCurrentRepetionNumberResultList(repetitionNumber);

                    for (int tblRampAssessmentRowNum = 0; tblRampAssessmentRowNum < DtblRampAssessment.Rows.Count; tblRampAssessmentRowNum++)
                    {
                        // The stored object is cloned, and the clone's values fill this row; rows
                        // without data are listed too.
                        RampAssessmentData rampAssessmentData = ((RampAssessmentData)(DtblRampAssessment.Rows[tblRampAssessmentRowNum][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).Clone());

                        // When this repetition has no test results, the clone is shown with the
                        // values it already holds and is not recalculated.
                        if (testResultList.Count > 0)
                        {
                            UpdateRampAssessmentResult(testResultList, rampAssessmentData);
                        }
                        rowCells = new List<string>();

                        if (repNumCount > 0)
                        {
                            rowCells.Add("#" + repetitionNumber);
                        }

                        if (showName)
                        {
                            rowCells.Add(rampAssessmentData.Name);
                        }
                        if (showRampState)
                        {
                            rowCells.Add(rampAssessmentData.RampState);
                        }
                        if (showCondition)
                        {
                            string rampAssessmentResult = rampAssessmentData.Condition;
                            // A logic condition is replaced by markup: a bold line naming the
                            // logic, then one indented line per contact whose name is not None.
                            // Example: with contacts at indexes 0 and 2 set, the cell holds the
                            // Logic line, then a C1 line and a C3 line, each giving the contact
                            // name and its condition. C numbers are the index plus one.
                            if (rampAssessmentResult == Constants.Logic)
                            {
                                rampAssessmentResult = "<b>Logic: " + rampAssessmentData.TrigCondition.Logic.GetDescription() + "</b>";
                                for (int bitIndex = 0; bitIndex < rampAssessmentData.TrigCondition.Names.Count; bitIndex++)
                                {
                                    if (rampAssessmentData.TrigCondition.Names[bitIndex] != BinaryInputContactTargets.None)
                                    {
                                        // Names and Conditions are read at the same index, so
                                        // Conditions must hold at least as many entries as Names.
                                        rampAssessmentResult += "<br/>&nbsp;&nbsp;&nbsp;&nbsp;C" + (bitIndex + 1).ToString() + " " + rampAssessmentData.TrigCondition.Names[bitIndex].GetDescription() + ": " + rampAssessmentData.TrigCondition.Conditions[bitIndex].GetDescription();
                                    }
                                }
                                // Set inside the row loop and never reset, so a single logic row
                                // widens the whole column for the rest of the call.
                                column5Size = 200;
                            }

                            // Non-logic conditions are written as their plain Condition text.
                            rowCells.Add(rampAssessmentResult);
                        }
                        if (showSignal)
                        {
                            rowCells.Add(rampAssessmentData.Signal);
                        }
                        if (showSignalType)
                        {
                            rowCells.Add(rampAssessmentData.SignalType.ToString());
                        }
                        if (showNom)
                        {
                            rowCells.Add(rampAssessmentData.Nom.ToString(false, false, true));
                        }
                        if (showDevMinus)
                        {
                            rowCells.Add(rampAssessmentData.DevMinus.ToString(false, false, true));
                        }
                        if (showDevPlus)
                        {
                            rowCells.Add(rampAssessmentData.DevPlus.ToString(false, false, true));
                        }
                        if (showAct)
                        {
                            rowCells.Add(rampAssessmentData.Act.ToString(false, false, true));
                        }
                        if (showDev)
                        {
                            rowCells.Add(rampAssessmentData.Dev.ToString(false, false, true));
                        }
                        if (showAssessment)
                        {
                            rowCells.Add(rampAssessmentData.State.GetDescription());
                        }
                        if (showTAct)
                        {
                            rowCells.Add(rampAssessmentData.TAct.ToString(false, false, true));
                        }
                        if (showTActFinalStep)
                        {
                            rowCells.Add(rampAssessmentData.TActFinalStep.ToString(false, false, true));
                        }
                        if (showUserComment)
                        {
                            rowCells.Add(rampAssessmentData.Comment.ToString(false, false, true));
                        }
                        RA_inputData.Add(rowCells);
                    }
                }
                // Built in the same order and under the same flags as the header row. The
                // Condition entry uses column5Size, which is known only now that every row has
                // been built.
                List<int> columnWidthCollection = new List<int>();
                if (repNumCount > 0)
                {
                    columnWidthCollection.Add(60);
                }
                if (showName)
                {
                    columnWidthCollection.Add(80);
                }
                if (showRampState)
                {
                    columnWidthCollection.Add(80);
                }
                if (showCondition)
                {
                    // The only width that varies with the data: 80 normally, 200 once a logic
                    // condition has appeared.
                    columnWidthCollection.Add(column5Size);
                }
                if (showSignal)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showSignalType)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showNom)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDevMinus)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDevPlus)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showAct)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDev)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showAssessment)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showTAct)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showTActFinalStep)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showUserComment)
                {
                    // Width of the comment column, added under the same showUserComment test as
                    // its header and cells.
                    columnWidthCollection.Add(120);
                }

                // The table text is appended after any headings and returned.
                reportContent += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, columnWidthCollection.ToArray());
            }
            return reportContent;
        }
        /// <summary>
        /// Returns the value assessment table, or an empty string when no row of
        /// DtblValueAssessment has data. Unlike the other tables, it has no repetition column. It
        /// writes exactly one row per table entry from the clone of the stored object and does not
        /// recalculate anything from test results.
        /// </summary>
        public string ___ReportForm_Test_Results_Assessment_Value_Assessment(bool forAddToReport = false, bool writeMainTitle = false)
        {
            string reportContent = "";
            //Check if result exist;
            bool resultExist = false;
            bool haveComment = false;
            for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
            {
                ValueAssessmentData valueAssessmentData = (ValueAssessmentData)DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colObj.ToString()];
                if (valueAssessmentData.HaveData)
                {
                    resultExist = true;
                    // As in the ramp table, the comment flag only ever moves from false to true.
                    if (valueAssessmentData.Comment.ToString() != "")
                    {
                        haveComment = true;
                    }
                    if (resultExist & haveComment)
                    {
                        break;
                    }
                }
            }

            if (resultExist)
            {
                if (!forAddToReport)
                {
                    if (writeMainTitle)
                    {
                        reportContent = Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }

                    reportContent += Utilities.ReportAddHeader("Value Assessment", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                }

                // All columns start visible. The comment column starts visible only if some data
                // row has a comment.
                bool showName = true;
                bool showRefState = true;
                bool showSignal = true;
                bool showSignalType = true;
                bool showTime = true;
                bool showNom = true;
                bool showDevMinus = true;
                bool showDevPlus = true;
                bool showAct = true;
                bool showDev = true;
                bool showAssessment = true;
                bool showUserComment = haveComment;

                // The file is read only when forAddToReport is false. Its root must be named
                // ValueAssessment, and every child of the root is cast to XElement.
                if (File.Exists(AutoSaveFolder + "ValueAssessment" + Constants.ShowHideTableInReportFileExtention) & forAddToReport == false)
                {
                    XDocument valueAssessmentXdoc = XDocument.Load(AutoSaveFolder + "ValueAssessment" + Constants.ShowHideTableInReportFileExtention);
                    if (((XElement)valueAssessmentXdoc.FirstNode).Name.ToString() == "ValueAssessment")
                    {
                        for (XElement el = (XElement)((XElement)valueAssessmentXdoc.FirstNode).FirstNode; el != null; el = (XElement)el.NextNode)
                        {
                            switch (el.Name.LocalName)
                            {
                                case "Name":
                                    showName = bool.Parse(el.Value);
                                    break;
                                // The file names this flag ReferenceState; it controls the column
                                // headed "Reference State".
                                case "ReferenceState":
                                    showRefState = bool.Parse(el.Value);
                                    break;
                                case "Signal":
                                    showSignal = bool.Parse(el.Value);
                                    break;
                                case "SignalType":
                                    showSignalType = bool.Parse(el.Value);
                                    break;

                                case "Time":
                                    showTime = bool.Parse(el.Value);
                                    break;
                                case "Nom":
                                    showNom = bool.Parse(el.Value);
                                    break;
                                case "DevMinus":
                                    showDevMinus = bool.Parse(el.Value);
                                    break;
                                case "DevPlus":
                                    showDevPlus = bool.Parse(el.Value);
                                    break;
                                case "Act":
                                    showAct = bool.Parse(el.Value);
                                    break;
                                case "Dev":
                                    showDev = bool.Parse(el.Value);
                                    break;
                                case "Assessment":
                                    showAssessment = bool.Parse(el.Value);
                                    break;
                                case "UserComment":
                                    // The file can hide the comment column but cannot show it when
                                    // no data row has a comment.
                                    showUserComment = bool.Parse(el.Value) & haveComment;
                                    break;
                            }
                        }
                    }
                }

                // The shared row list is reset so no rows from an earlier table remain.
                RA_inputData.Clear();
                List<string> rowCells = new List<string>();

                if (showName)
                {
                    rowCells.Add("Name");
                }
                if (showRefState)
                {
                    rowCells.Add("Reference State");
                }
                if (showSignal)
                {
                    rowCells.Add("Signal");
                }
                if (showSignalType)
                {
                    rowCells.Add("Signal Type");
                }
                if (showTime)
                {
                    rowCells.Add("Time");
                }
                if (showNom)
                {
                    rowCells.Add("Nom.");
                }
                if (showDevMinus)
                {
                    rowCells.Add("Dev.-");
                }
                if (showDevPlus)
                {
                    rowCells.Add("Dev.+");
                }
                if (showAct)
                {
                    rowCells.Add("Act.");
                }
                if (showDev)
                {
                    rowCells.Add("Dev.");
                }
                if (showAssessment)
                {
                    rowCells.Add("_Assessment");
                }
                if (showUserComment)
                {
                    rowCells.Add("User Comment");
                }
                RA_inputData.Add(rowCells);
                // A single pass: every table row is listed in table order, with or without data.
                for (int tblValueAssessmentRowNum = 0; tblValueAssessmentRowNum < DtblValueAssessment.Rows.Count; tblValueAssessmentRowNum++)
                {
                    // The cells come straight from the clone; no update call is made for this
                    // table.
                    ValueAssessmentData valueAssessmentData = ((ValueAssessmentData)(DtblValueAssessment.Rows[tblValueAssessmentRowNum][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData).Clone());

                    rowCells = new List<string>();

                    if (showName)
                    {
                        rowCells.Add(valueAssessmentData.Name);
                    }
                    if (showRefState)
                    {
                        rowCells.Add(valueAssessmentData.ReferenceState);
                    }
                    if (showSignal)
                    {
                        rowCells.Add(valueAssessmentData.Signal);
                    }
                    if (showSignalType)
                    {
                        rowCells.Add(valueAssessmentData.SignalType);
                    }
                    if (showTime)
                    {
                        rowCells.Add(valueAssessmentData.Time.ToString(false, false, true));
                    }
                    if (showNom)
                    {
                        rowCells.Add(valueAssessmentData.Nom.ToString(false, false, true));
                    }
                    if (showDevMinus)
                    {
                        rowCells.Add(valueAssessmentData.DevMinus.ToString(false, false, true));
                    }
                    if (showDevPlus)
                    {
                        rowCells.Add(valueAssessmentData.DevPlus.ToString(false, false, true));
                    }
                    if (showAct)
                    {
                        rowCells.Add(valueAssessmentData.Act.ToString(false, false, true));
                    }
                    if (showDev)
                    {
                        rowCells.Add(valueAssessmentData.Dev.ToString(false, false, true));
                    }
                    if (showAssessment)
                    {
                        rowCells.Add(valueAssessmentData.State.GetDescription());
                    }

                    if (showUserComment)
                    {
                        rowCells.Add(valueAssessmentData.Comment.ToString(false, false, true));
                    }
                    RA_inputData.Add(rowCells);
                }
                // Listed in column order, one entry per visible column. Name, Reference State
                // (100), Signal, Signal Type and Assessment get positive widths. Time through Dev
                // get -80.
                List<int> columnWidthCollection = new List<int>();

                if (showName)
                {
                    columnWidthCollection.Add(80);
                }
                if (showRefState)
                {
                    columnWidthCollection.Add(100);
                }
                if (showSignal)
                {
                    columnWidthCollection.Add(80);
                }
                if (showSignalType)
                {
                    columnWidthCollection.Add(80);
                }
                if (showTime)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showNom)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDevMinus)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDevPlus)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showAct)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDev)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showAssessment)
                {
                    columnWidthCollection.Add(80);
                }
                if (showUserComment)
                {
                    columnWidthCollection.Add(120);
                }

                // The table text is appended after any headings and returned.
                reportContent += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, columnWidthCollection.ToArray());
            }
            return reportContent;
        }
        /// <summary>
        /// Returns the calculated assessment table, or an empty string when no row of
        /// DtblCalculatedConditions has data. Its results depend on the ramp table. For each
        /// repetition, every ramp row is first recalculated from that pass's test results. Each
        /// calculated condition is then evaluated against that list of ramp rows.
        /// </summary>
        public string ___ReportForm_Test_Results_Assessment_Calculated_Assessment(bool forAddToReport = false, bool writeMainTitle = false)
        {
            string reportContent = "";
            //Check if result exist;
            bool resultExist = false;
            bool haveComment = false;
            // Same scan as the ramp table: resultExist on any data row, haveComment once such a
            // row has a non-empty comment.
            for (int i = 0; i < DtblCalculatedConditions.Rows.Count; i++)
            {
                CalculatedConditionsData calculatedConditionsData = (CalculatedConditionsData)DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colObj.ToString()];
                if (calculatedConditionsData.HaveData)
                {
                    resultExist = true;

                    if (calculatedConditionsData.Comment.ToString() != "")
                    {
                        haveComment = true;
                    }

                    if (resultExist & haveComment)
                    {
                        break;
                    }
                }
            }

            if (resultExist)
            {
                if (!forAddToReport)
                {
                    if (writeMainTitle)
                    {
                        // This uses += where the other builders assign; the text is the same
                        // because reportContent is still empty here.
                        reportContent += Utilities.ReportAddHeader("Assessment: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    }

                    reportContent += Utilities.ReportAddHeader("Calculated Assessment", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                }
                // The repetition count sets both the "Rep.N." column and the number of passes
                // (count + 1).
                int repNumCount = GetRepeationCount();

                bool showName = true;
                bool showCalc = true;
                bool showX = true;
                bool showY = true;
                bool showNom = true;
                bool showDevMinus = true;
                bool showDevPlus = true;
                bool showAct = true;
                bool showDev = true;
                bool showAssessment = true;
                bool showUserComment = haveComment;

                // The file is read only when forAddToReport is false. Its root must be named
                // CalculatedConditions, and each child of the root is cast to XElement as it is
                // walked.
                if (File.Exists(AutoSaveFolder + "CalculatedConditions" + Constants.ShowHideTableInReportFileExtention) & forAddToReport == false)
                {
                    XDocument calculatedConditionsXdoc = XDocument.Load(AutoSaveFolder + "CalculatedConditions" + Constants.ShowHideTableInReportFileExtention);
                    if (((XElement)calculatedConditionsXdoc.FirstNode).Name.ToString() == "CalculatedConditions")
                    {
                        for (XElement el = (XElement)((XElement)calculatedConditionsXdoc.FirstNode).FirstNode; el != null; el = (XElement)el.NextNode)
                        {
                            switch (el.Name.LocalName)
                            {
                                case "Name":
                                    showName = bool.Parse(el.Value);
                                    break;
                                case "Calc":
                                    showCalc = bool.Parse(el.Value);
                                    break;
                                case "X":
                                    showX = bool.Parse(el.Value);
                                    break;
                                case "Y":
                                    showY = bool.Parse(el.Value);
                                    break;
                                case "Nom":
                                    showNom = bool.Parse(el.Value);
                                    break;
                                case "DevMinus":
                                    showDevMinus = bool.Parse(el.Value);
                                    break;
                                case "DevPlus":
                                    showDevPlus = bool.Parse(el.Value);
                                    break;
                                case "Act":
                                    showAct = bool.Parse(el.Value);
                                    break;
                                case "Dev":
                                    showDev = bool.Parse(el.Value);
                                    break;
                                case "Assessment":
                                    showAssessment = bool.Parse(el.Value);
                                    break;
                                case "UserComment":
                                    // The file can hide the comment column but cannot show it when
                                    // no data row has a comment.
                                    showUserComment = bool.Parse(el.Value) & haveComment;
                                    break;
                            }
                        }
                    }
                }

                // The shared row list is reset so no rows from an earlier table remain.
                RA_inputData.Clear();
                List<string> rowCells = new List<string>();
                if (repNumCount > 0)
                {
                    rowCells.Add("Rep.N.");
                }
                if (showName)
                {
                    rowCells.Add("Name");
                }
                if (showCalc)
                {
                    rowCells.Add("Calc.");
                }
                if (showX)
                {
                    rowCells.Add("X");
                }
                if (showY)
                {
                    rowCells.Add("Y");
                }
                if (showNom)
                {
                    rowCells.Add("Nom.");
                }
                if (showDevMinus)
                {
                    rowCells.Add("Dev.-");
                }
                if (showDevPlus)
                {
                    rowCells.Add("Dev.+");
                }
                if (showAct)
                {
                    rowCells.Add("Act.");
                }
                if (showDev)
                {
                    rowCells.Add("Dev.");
                }
                if (showAssessment)
                {
                    rowCells.Add("Assessment");
                }
                if (showUserComment)
                {
                    rowCells.Add("User Comment");
                }
                RA_inputData.Add(rowCells);

                // Each pass recomputes both the ramp results and the calculated conditions built
                // on them.
                for (int repetitionNumber = 0; repetitionNumber <= repNumCount; repetitionNumber++)
                {
                    List<TestResultData> testResultList = CalculateCurrentRepetionNumberResultList(repetitionNumber);
                    // Rebuilt for every repetition, so the calculated conditions see only ramp
                    // results from the same pass.
                    List<RampAssessmentData> updatedRampAssessmentDataCollection = new List<RampAssessmentData>();
                    for (int tblRampAssessmentRowNum = 0; tblRampAssessmentRowNum < DtblRampAssessment.Rows.Count; tblRampAssessmentRowNum++)
                    {
                        // Each ramp row's clone is added and then read back at the same index, so
                        // the list index matches the ramp table row index.
                        // UpdateRampAssessmentResult is called here even when the repetition has
                        // no test results, unlike in the ramp table.
                        updatedRampAssessmentDataCollection.Add((RampAssessmentData)(DtblRampAssessment.Rows[tblRampAssessmentRowNum][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).Clone());
                        UpdateRampAssessmentResult(testResultList, updatedRampAssessmentDataCollection[tblRampAssessmentRowNum]);
                    }

                    for (int tblCalculatedConditionsRowNum = 0; tblCalculatedConditionsRowNum < DtblCalculatedConditions.Rows.Count; tblCalculatedConditionsRowNum++)
                    {

                        // Each calculated condition is cloned, and the clone receives the whole
                        // ramp list for this repetition before its cells are read.
                        CalculatedConditionsData calculatedConditionsData = ((CalculatedConditionsData)(DtblCalculatedConditions.Rows[tblCalculatedConditionsRowNum][DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData).Clone());
                        UpdateCalculatedConditionsResult(calculatedConditionsData, updatedRampAssessmentDataCollection);

                        rowCells = new List<string>();
                        if (repNumCount > 0)
                        {
                            rowCells.Add("#" + repetitionNumber);
                        }
                        if (showName)
                        {
                            rowCells.Add(calculatedConditionsData.Name);
                        }
                        if (showCalc)
                        {
                            rowCells.Add(calculatedConditionsData.Calc.GetDescription());
                        }
                        if (showX)
                        {
                            // X and Y use plain ToString(), while the value columns use the
                            // three-flag overload.
                            rowCells.Add(calculatedConditionsData.X.ToString());
                        }
                        if (showY)
                        {
                            rowCells.Add(calculatedConditionsData.Y.ToString());
                        }
                        if (showNom)
                        {
                            rowCells.Add(calculatedConditionsData.Nom.ToString(false, false, true));
                        }
                        if (showDevMinus)
                        {
                            rowCells.Add(calculatedConditionsData.DevMinus.ToString(false, false, true));
                        }
                        if (showDevPlus)
                        {
                            rowCells.Add(calculatedConditionsData.DevPlus.ToString(false, false, true));
                        }
                        if (showAct)
                        {
                            rowCells.Add(calculatedConditionsData.Act.ToString(false, false, true));
                        }
                        if (showDev)
                        {
                            rowCells.Add(calculatedConditionsData.Dev.ToString(false, false, true));
                        }
                        if (showAssessment)
                        {
                            rowCells.Add(calculatedConditionsData.State.GetDescription());
                        }
                        if (showUserComment)
                        {
                            rowCells.Add(calculatedConditionsData.Comment.ToString(false, false, true));
                        }
                        RA_inputData.Add(rowCells);
                    }
                }

                // Built in the same order and under the same flags as the header row; every
                // visible column gets exactly one width.
                List<int> columnWidthCollection = new List<int>();
                if (repNumCount > 0)
                {
                    columnWidthCollection.Add(60);
                }
                if (showName)
                {
                    columnWidthCollection.Add(80);
                }
                if (showCalc)
                {
                    columnWidthCollection.Add(80);
                }
                if (showX)
                {
                    columnWidthCollection.Add(80);
                }
                if (showY)
                {
                    columnWidthCollection.Add(80);
                }
                if (showNom)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDevMinus)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDevPlus)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showAct)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showDev)
                {
                    columnWidthCollection.Add(-80);
                }
                if (showAssessment)
                {
                    columnWidthCollection.Add(-80);
                }
                // Width of the comment column, added under the same showUserComment test as its
                // header and cells.
                if (showUserComment)
                {
                    columnWidthCollection.Add(120);
                }

                // The table text is appended after any headings.
                reportContent += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, columnWidthCollection.ToArray());


            }
            // Empty when no calculated condition has data; otherwise the headings (if any)
            // followed by the table.
            return reportContent;
        }

    }
}
