/*
 * Builds the check-test section of a report from the per-fault-type check tables held in
 * DtblCheck. The method returns without output when every table is empty. Otherwise it appends a
 * heading, an optional short summary table of all lines, and optional per-line data tables, point
 * tables and characteristic images through Add_Data_To_Array. Heading numbers come from the
 * RA_counter fields, which are passed by ref to every header call, so the order of those calls
 * sets the numbering. RA_inputData is a shared scratch buffer that is cleared before each table is
 * filled, and flags such as _idiff and _userComment decide which columns the short table carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.ComponentModel;
using LorroVan.Medium;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController, IDisposable
    {
        #region Impedance Check Table

        /// <summary>
        /// Writes the complete check-test section in document order: the top heading, then the
        /// short table, then the per-fault-type sections.
        /// </summary>
        public void __________CheckTable_Impedance()
        {

            bool check = false;

            #region if dose not have any data in Table return

            // The !check term in the loop condition stops the scan at the first fault type whose
            // table has rows, so only one non-empty table is needed to go on.
            for (int faultType = 0; faultType < FaultTypeCount && !check; faultType++)
            {
                check = DtblCheck[faultType].Rows.Count > 0;
            }

            // Returning here means not even the "Check Test" heading is written when all tables
            // are empty.
            if (!check) return;

            #endregion

            // Runs only when the short table or the detailed tables are selected, so a report that
            // asks only for the characteristic plane never calls it.
            if (ReportForm.Test_Results.Check_Test.Short_Table || ReportForm.Test_Results.Check_Test.Tables._checked)
            {
                this.GetActiveColumnsOfDtblCheck();
            }


            // The counters are passed by ref, so this H2 heading advances the shared numbering
            // that every later heading continues from.
            Add_Data_To_Array(Utilities.ReportAddHeader("Check Test: ", LevelIncludeNumber.H2,
                ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

            #region Add Short Table

            // The summary lists every line of every fault type in a single table under its own
            // heading.
            if (ReportForm.Test_Results.Check_Test.Short_Table)
            {
                Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H2,
                    ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                    ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));


                #region Defining with column must be active
                // This can only turn the comment column off, never on: if the flag is already
                // false it stays false. If it is true, it is reset and set again only when some
                // row has a non-blank comment, and both loop conditions stop at the first one
                // found, so if every comment is blank the column is dropped.
                if (_userComment)
                {
                    _userComment = false;
                    for (int faultType = 0; faultType < FaultTypeCount && !_userComment; faultType++)
                    {
                        for (int rowIndex = 0; rowIndex < DtblCheck[faultType].Rows.Count && !_userComment; rowIndex++)
                        {
                            _userComment |= !string.IsNullOrWhiteSpace((DtblCheck[faultType].Rows[rowIndex][
                                                                            MutualShotCheckSearchPDStabilityTableColumns
                                                                                .colObject.ToString()] as
                                                                        DifferentialHarmonicTestLineElement).UserComment
                                                                            .ToString());
                        }
                    }
                }
                #endregion

                // RA_inputData may still hold rows from an earlier table, so it is emptied before
                // the header row is added.
                RA_inputData.Clear();
                List<string> Row;
                Row = new List<string>();
                // The header row's order must match the cell order of the data rows below and the
                // width list, because the three are built independently from the same flags.
                Row.Add("Row");
                Row.Add("Fault Type");
                if (_idiff) Row.Add("Idiff");
                if (_ixfIdiff) Row.Add("Ixf/IDiff");
                if (_ixfIdiffPercent) Row.Add("%Ixf/IDiff");
                if (_angle) Row.Add("Angle");
                if (_angleIxfIdiff) Row.Add("%Ixf/IDiff Angle");
                if (_length) Row.Add("Length");
                Row.Add("Result");
                if (_userComment) Row.Add("User Comment");
                RA_inputData.Add(Row);

                // The row counter is not reset per fault type, so numbering runs across the whole
                // table; for example two lines of the first fault type and three of the second are
                // numbered 1 to 5.
                int indexNumber = 0;
                for (int faultType = 0; faultType < FaultTypeCount; faultType++)
                {
                    for (int rowIndex = 0; rowIndex < DtblCheck[faultType].Rows.Count; rowIndex++)
                    {
                        indexNumber++;
                        Row = new List<string>();
                        // The line element is taken from the row's object column rather than from
                        // the other cells, so all displayed values come from the element's own
                        // properties.
                        DifferentialHarmonicTestLineElement testLineElement =
                            DtblCheck[faultType].Rows[rowIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject
                                    .ToString()]
                                as DifferentialHarmonicTestLineElement;
                        Row.Add(indexNumber.ToString());
                        Row.Add(
                            ((DifferentialHarmonicsFaultTypes)faultType).GetDescription());
                        if (_idiff) Row.Add(testLineElement.Idiff.ToString(false, false, true));
                        if (_ixfIdiff) Row.Add(testLineElement.IxfIdiff.ToString(false, false, true));
                        if (_ixfIdiffPercent) Row.Add(testLineElement.IxfIdiffPercent.ToString(false, false, true));
                        if (_angle) Row.Add(testLineElement.Angle.ToString(false, false, true));
                        if (_angleIxfIdiff) Row.Add(testLineElement.IxfIdiffAngle.ToString(false, false, true));
                        if (_length) Row.Add(testLineElement.Length.ToString(false, false, true));
                        // Result is always present, as are Row and Fault Type, so the table has at
                        // least three columns even when every optional flag is off.
                        Row.Add(testLineElement.State.GetDescription());
                        if (_userComment) Row.Add(testLineElement.UserComment.ToString(false, false, true));
                        RA_inputData.Add(Row);
                    }
                }
                // One width per column in header order; with all six optional flags and the
                // comment flag on there are ten entries, with none of them on there are three.
                List<int> tempWidths = new List<int>();
                tempWidths.Add(-20);
                tempWidths.Add(80);
                if (_idiff) tempWidths.Add(-80);
                if (_ixfIdiff) tempWidths.Add(-80);
                if (_ixfIdiffPercent) tempWidths.Add(-80);
                if (_angle) tempWidths.Add(-80);
                if (_angleIxfIdiff) tempWidths.Add(-80);
                if (_length) tempWidths.Add(-80);
                tempWidths.Add(80);
                if (_userComment) tempWidths.Add(100);


                // The table is emitted only after all rows are collected, so it is one table no
                // matter how many fault types contributed rows.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(
                    ReportForm.ReportDocumentSettings.FontsHeaders,
                    ReportForm.ReportDocumentSettings.FontsBody,
                    true,
                    RA_inputData,
                    tempWidths.ToArray()));


            }
            #endregion

            #region Add Tables (if select) and Impedance (if select)

            // Per-line headings below are written whenever this block runs, even when neither
            // Check_Lines nor Check_Shots is set, for example when only Characteristic_Plane is
            // selected.
            if (ReportForm.Test_Results.Check_Test.Tables._checked || ReportForm.Test_Results.Check_Test.Characteristic_Plane)
            {
                for (int faultType = 0; faultType < FaultTypeCount; faultType++)
                {
                    // An empty fault type is skipped entirely, so it gets no heading and no
                    // characteristic image.
                    if (DtblCheck[faultType].Rows.Count == 0) continue;
                    Add_Data_To_Array(Utilities.ReportAddHeader("Check Test: Fault Type " + ((DifferentialHarmonicsFaultTypes)faultType).GetDescription(), LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    for (int rowIndex = 0; rowIndex < DtblCheck[faultType].Rows.Count; rowIndex++)
                    {
                        // The H3 line number is rowIndex + 1, so lines are numbered from 1 within
                        // each fault type, unlike the continuous numbering in the short table.
                        Add_Data_To_Array(Utilities.ReportAddHeader(
                           "Line Number " + (rowIndex + 1).ToString() + " of Fault Type " +
                           ((DifferentialHarmonicsFaultTypes)faultType).GetDescription(), LevelIncludeNumber.H3,
                           ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                           ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // This row is read by the points block below, while the line-data block
                        // reads the same row again through DtblCheck.
                        DataRow tempRow = DtblCheck[faultType].Rows[rowIndex];
                        if (ReportForm.Test_Results.Check_Test.Tables.Check_Lines)
                        {
                            #region table test line
                            Add_Data_To_Array(Utilities.ReportAddHeader(
                                "Data of Line Number " + (rowIndex + 1).ToString() + " of Fault Type " +
                               ((DifferentialHarmonicsFaultTypes)faultType).GetDescription(), LevelIncludeNumber.H4,
                               ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                               ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            // Cleared so the summary or an earlier line's rows do not leak into
                            // this two-row table.
                            RA_inputData.Clear();
                            var tempTestLine = DtblCheck[faultType].Rows[rowIndex][
                                MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                           as DifferentialHarmonicTestLineElement;

                            // Unlike the short table, this table always has the same six columns
                            // regardless of the column flags.
                            RA_inputData.Add(new List<string>
                              {
                              "Idiff",
                              "Angle",
                              "%Ixf/IDiff",
                              "Length",
                              "Result",
                              "User Comment"
                              });
                            RA_inputData.Add(new List<string> {
                                tempTestLine.Idiff.ToString(false,false,true),
                                tempTestLine.Angle.ToString(false,false,true),
                                tempTestLine.IxfIdiffPercent.ToString(false,false,true),
                                tempTestLine.Length.ToString(false,false,true),
                                tempTestLine.State.ToString(),
                                tempTestLine.UserComment.ToString(false, false, true)
                        });
                            // Five widths of -80 plus 160 for the comment give six entries, one
                            // for each of the six header cells.
                            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(
                                ReportForm.ReportDocumentSettings.FontsHeaders,
                                ReportForm.ReportDocumentSettings.FontsBody,
                                true,
                                RA_inputData, Enumerable.Repeat(-80, 5).Append(160).ToArray()));
                            #endregion
                        }

                        if (ReportForm.Test_Results.Check_Test.Tables.Check_Shots)
                        {
                            #region table test point
                            Add_Data_To_Array(Utilities.ReportAddHeader(
                                "Points of Line Number " + (rowIndex + 1).ToString() + " of Fault Type " +
                               ((DifferentialHarmonicsFaultTypes)faultType).GetDescription(), LevelIncludeNumber.H4,
                               ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                               ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            var tempTestLine =
                                tempRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as
                                    DifferentialHarmonicTestLineElement;

                            // The buffer is cleared after the heading is written and before the
                            // nine-column header row is added, so only this line's points appear.
                            RA_inputData.Clear();
                            RA_inputData.Add(new List<string>
                                                 {
                                                     "Idiff",
                                                     "Ixf/IDiff",
                                                     "%Ixf/IDiff",
                                                     "%Ixf/IDiff Angle",
                                                     "t nom.",
                                                     "t act.",
                                                     "Dev.% ",
                                                     "Dev.s ",
                                                     "Result"
                                                 });
                            // Only the first entry of TestFolks supplies points; any later entries
                            // are not written to the report.
                            var testPointElements = tempTestLine.TestFolks[0].TestPointElements;

                            // One row is added per point, so a line with no points yields a table
                            // with only the header row.
                            for (int i = 0; i < testPointElements.Count; i++)
                            {
                                DifferentialHarmonicTestPointElement temp_DifferentialTestPointElement =
                                    testPointElements[i] as DifferentialHarmonicTestPointElement;

                                RA_inputData.Add(new List<string>
                                                     {
                                                         temp_DifferentialTestPointElement.Idiff.ToString(false, false,
                                                                                                          true),
                                                         temp_DifferentialTestPointElement.IxfIdiff.ToString(false,
                                                                                                             false, true),
                                                         temp_DifferentialTestPointElement.IxfIdiffPercent.ToString(
                                                             false, false, true),
                                                         temp_DifferentialTestPointElement.IxfIdiffAngle.ToString(false,
                                                                                                                  false,
                                                                                                                  true),
                                                         temp_DifferentialTestPointElement.OutputNom.ToString(false,
                                                                                                              false, true),
                                                         temp_DifferentialTestPointElement.OutputAct.ToString(false,
                                                                                                              false, true),
                                                         temp_DifferentialTestPointElement.Dev.ToString(false, false,
                                                                                                        true),
                                                         temp_DifferentialTestPointElement.Dev_Sec.ToString(false, false,
                                                                                                            true),
                                                         temp_DifferentialTestPointElement.State.GetDescription()
                                                     });
                            }
                            // Nine widths of -80 match the nine header cells, one each.
                            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(
                                                  ReportForm.ReportDocumentSettings.FontsHeaders,
                                                  ReportForm.ReportDocumentSettings.FontsBody,
                                                  true,
                                                  RA_inputData, Enumerable.Repeat(-80, 9).ToArray()));

                            #endregion
                        }
                    }
                    // The image is added once per fault type, after all of its lines, and only for
                    // fault types that have rows.
                    if (ReportForm.Test_Results.Check_Test.Characteristic_Plane)
                    {
                        #region Impedance

                        // The file name uses the fault-type index, not its description; for
                        // example index 2 with image type png gives ImagePath + Type +
                        // "_ImpedanceViewCheck2.png".
                        Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewCheck" +
                                                                   faultType + "." +
                                    ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));

                        #endregion

                    }

                }

            }

            #endregion


        }

        #endregion

    }
}
