/*
 * Builds the Search Test section of a report from the per-fault-type search tables in DtblSearch,
 * appending every heading, table and image in order through Add_Data_To_Array. Nothing is written
 * unless at least one fault type has search rows. An optional short table lists every search line
 * of all fault types, with columns picked by the _idiff, _ibias, _angle, _length, _reach, _ignore
 * and _userComment flags. Then, per fault type, the ReportForm.Test_Results.Search_Test options
 * add line data, per-set shot tables and images, final-point results and a characteristic-plane
 * image. Heading numbers continue through the RA_counter1..4 fields passed by ref, and each table
 * is staged in the shared RA_inputData list.
 */
using System;
using System.Collections.Generic;
using System.Data;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.DifferentialNormalReport;

using LorroVan.Medium;

namespace LorroVan.AMProDifferential.Normal
{
    public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
    {
        /// <summary>
        /// Writes the whole Search Test section in document order; it returns nothing and works
        /// only through Add_Data_To_Array and the shared fields.
        /// </summary>
        public void __________SearchTable_Impedance()
        {
            // Despite its name, this flag ends up true when some fault type has at least one
            // search row.
            bool dtblSearchIsEpmty = false;
            // The loop body is empty: the iterator ORs in whether table faultNumber has rows and
            // then advances, and the condition stops at the first non-empty table. Example: row
            // counts 0, 0, 3 make the flag true after index 2, and the loop ends there.
            for (int faultNumber = 0; faultNumber < FaultTypeCount && !dtblSearchIsEpmty; dtblSearchIsEpmty |= DtblSearch[faultNumber].Rows.Count != 0, faultNumber++) ;
            // With every table empty, no heading or table is written at all.
            if (dtblSearchIsEpmty)
            {
                // Runs only when the short table is requested, ahead of the header row below that
                // reads the column flags.
                if (ReportForm.Test_Results.Search_Test.Short_Table)
                    GetActiveColumnsOfDtblSearch();

                // The counters are passed by ref, so this H1 and every later heading continue one
                // shared numbering.
                Add_Data_To_Array(Utilities.ReportAddHeader("Search Test: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                if (ReportForm.Test_Results.Search_Test.Short_Table)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    #region _userComment

                    // A comment column is kept only if some line really carries text. When the
                    // flag starts out false, no scan runs and the column stays off.
                    if (_userComment)
                    {
                        // Reset first, so the scan alone decides; both loops stop at the first
                        // non-blank comment.
                        _userComment = false;
                        for (int faultNumber = 0; faultNumber < FaultTypeCount && !_userComment; faultNumber++)
                        {
                            // Whitespace-only comments count as blank here.
                            for (int row = 0; row < DtblSearch[faultNumber].Rows.Count && !_userComment; row++)
                                _userComment |= !string.IsNullOrWhiteSpace((DtblSearch[faultNumber].Rows[row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement).UserComment.ToString());
                        }
                    }

                    #endregion

                    // RA_inputData is shared by every table in this method, so it is cleared
                    // before each new table is staged.
                    RA_inputData.Clear();
                    // The header cells, the data cells added per row and the widths in sizes are
                    // guarded by the same flags in the same order, so each row and the width array
                    // have equal length. Changing one of the three lists means changing all of
                    // them.
                    List<string> singleRow = new List<string>();
                    singleRow.Add("Row");
                    singleRow.Add("Fault Type");
                    if (_idiff)
                        singleRow.Add("Idiff");
                    if (_ibias)
                        singleRow.Add("Ibias");
                    if (_angle)
                        singleRow.Add("Angle");
                    if (_length)
                        singleRow.Add("Length");
                    if (_reach)
                        singleRow.Add("Reach");
                    if (_ignore)
                        singleRow.Add("Ignore");
                    singleRow.Add("Result");
                    if (_userComment)
                        singleRow.Add("User Comment");
                    RA_inputData.Add(singleRow);


                    // Numbering runs on across fault types, unlike the per-fault "Line Number"
                    // headings below that restart at 1. Example: two rows for fault 0 and three
                    // for fault 1 give short-table rows 1 to 5, but headings Line Number 1, 2 and
                    // then 1, 2, 3.
                    int searchLineNumber = 0;
                    for (int faultNumber = 0; faultNumber < FaultTypeCount; faultNumber++)
                    {
                        for (int row = 0; row < DtblSearch[faultNumber].Rows.Count; row++)
                        {
                            searchLineNumber++;
                            singleRow = new List<string>();

                            // Each DataRow carries its test line object in the colObject column;
                            // all cells in this row are read from it.
                            DifferentialNormalTestLineElement testLineForShortTable = DtblSearch[faultNumber].Rows[row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement;

                            singleRow.Add(searchLineNumber.ToString());
                            // The row label casts the index to DifferentialFaultTypes; the section
                            // headings further down cast it to FaultTypesx.
                            singleRow.Add(((DifferentialFaultTypes)faultNumber).GetDescription());
                            if (_idiff)
                                singleRow.Add(testLineForShortTable.Idiff.ToString(false, false));
                            if (_ibias)
                                singleRow.Add(testLineForShortTable.Ibias.ToString(false, false));
                            if (_angle)
                                singleRow.Add(testLineForShortTable.Angle.ToString(false, false));
                            if (_length)
                                singleRow.Add(testLineForShortTable.Length.ToString(false, false));
                            if (_reach)
                                singleRow.Add(testLineForShortTable.Reach.ToString(false, false));
                            if (_ignore)
                                singleRow.Add(testLineForShortTable.Ignore.ToString(false, false));
                            // The short table shows State through GetDescription, while the Search
                            // Lines table below uses State.ToString().
                            singleRow.Add(testLineForShortTable.State.GetDescription());
                            if (_userComment)
                                singleRow.Add(testLineForShortTable.UserComment.ToString(false, false));
                            RA_inputData.Add(singleRow);
                        }
                    }
                    // One width per column, in header order: two fixed leading columns, one per
                    // enabled flag, Result, then the optional comment. The signs and values go to
                    // ReportAddTable_RowHeader1 unchanged.
                    List<int> sizes = new List<int>();
                    sizes.Add(-20);
                    sizes.Add(80);
                    if (_idiff)
                        sizes.Add(-80);
                    if (_ibias)
                        sizes.Add(-80);
                    if (_angle)
                        sizes.Add(-80);
                    if (_length)
                        sizes.Add(-80);
                    if (_reach)
                        sizes.Add(-80);
                    if (_ignore)
                        sizes.Add(-80);
                    sizes.Add(-80);
                    if (_userComment)
                        sizes.Add(100);

                    // Emits the short table; RA_inputData row 0 is the header row built above.
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, sizes.ToArray()));
                }

                // The non-short-circuit | still gives true when any one of the four options is
                // set, and only then are the per-fault sections written.
                if (ReportForm.Test_Results.Search_Test.Search_Lines |
                    ReportForm.Test_Results.Search_Test.Search_Shots._checked |
                    ReportForm.Test_Results.Search_Test.Nominal_and_Act_Values |
                    ReportForm.Test_Results.Search_Test.Characteristic_Plane)
                {
                    for (int faultNumber = 0; faultNumber < FaultTypeCount; faultNumber++)
                    {
                        // Fault types with no search rows get no heading, so no empty sections
                        // appear.
                        if (DtblSearch[faultNumber].Rows.Count != 0)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Search Test: Fault Type " + ((FaultTypesx)faultNumber).GetDescription(), LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            // Rows are numbered from 1 within each fault type, hence row + 1 in
                            // the headings.
                            for (int row = 0; row < DtblSearch[faultNumber].Rows.Count; row++) //Search Line Number
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Line Number " + (row + 1).ToString() + " of Fault Type " + ((FaultTypesx)faultNumber).GetDescription(),
                                                LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                    ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                // Every block below for this line reads from this one DataRow.
                                DataRow drForSearchLineData = DtblSearch[faultNumber].Rows[row];
                                if (ReportForm.Test_Results.Search_Test.Search_Lines)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Data of Line Number " + (row + 1).ToString() + " of Fault Type " + ((FaultTypesx)faultNumber).GetDescription(),
                                                    LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    RA_inputData.Clear();

                                    DifferentialNormalTestLineElement testLine = drForSearchLineData[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement;
                                    // The comment column is added only for a line whose own
                                    // comment is non-empty. Unlike the short-table scan, a
                                    // whitespace-only comment counts as present here.
                                    if (string.IsNullOrEmpty(testLine.UserComment.ToString()))
                                    {
                                        RA_inputData.Add(new List<string>() { "Idiff", "IBias", "Angle", "Length", "Result" });
                                        RA_inputData.Add(new List<string>() { testLine.Idiff.ToString(false, false), testLine.Ibias.ToString(false, false), testLine.Angle.ToString(false, false), testLine.Length.ToString(false, false), testLine.State.ToString() });
                                        // Five columns with five widths; the branch below adds a
                                        // sixth column and a sixth width for the comment.
                                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80 }));
                                    }
                                    else
                                    {
                                        RA_inputData.Add(new List<string>() { "Idiff", "IBias", "Angle", "Length", "Result", "User Comment" });
                                        RA_inputData.Add(new List<string>() { testLine.Idiff.ToString(false, false), testLine.Ibias.ToString(false, false), testLine.Angle.ToString(false, false), testLine.Length.ToString(false, false), testLine.State.ToString(), testLine.UserComment.ToString(false, false) });
                                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, 160 }));
                                    }
                                }
                                DifferentialNormalTestLineElement testLineElement;
                                // Fetched again here, since the Search Lines block above is
                                // optional while the set loop always needs the line.
                                testLineElement = drForSearchLineData[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement;
                                // Each test folk is reported as one "Set number", counted from 1.
                                for (int testFolkNumber = 0; testFolkNumber < testLineElement.TestFolks.Count; testFolkNumber++)
                                {
                                    // Shot output for a set appears when the Search Shots option
                                    // is checked or when the line itself has ShowInReport set.
                                    if (ReportForm.Test_Results.Search_Test.Search_Shots._checked | testLineElement.ShowInReport)
                                    {
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Set number:" + (testFolkNumber + 1).ToString(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                    ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                        RA_inputData.Clear();

                                        // The header row is always staged, but the table is
                                        // emitted only when Details is on.
                                        RA_inputData.Add(new List<string>() { "#", "Idiff", "IBias", "t nom.", "t act.", "Dev.%", "Dev.s", "Result" });
                                        // Image markup from every point of the set is collected
                                        // here and appended once, after the detail table, so the
                                        // images follow the table. If no view applies, an empty
                                        // string is appended.
                                        string testPointImage = "";
                                        for (int testPointNumber = 0; testPointNumber < testLineElement.TestFolks[testFolkNumber].TestPointElements.Count; testPointNumber++)
                                        {
                                            if (ReportForm.Test_Results.Search_Test.Search_Shots.Details)
                                            {
                                                DifferentialNormalTestPointElement testPointElementForTable = testLineElement.TestFolks[testFolkNumber].TestPointElements[testPointNumber] as DifferentialNormalTestPointElement;
                                                // Point numbers are zero-padded to two digits: point
                                                // 1 shows as "01" and point 12 as "12".
                                                RA_inputData.Add(new List<string>() { (testPointNumber + 1).ToString("00"), testPointElementForTable.Idiff.ToString(false, false), testPointElementForTable.Ibias.ToString(false, false), testPointElementForTable.OutputNom.ToString(false, false), testPointElementForTable.OutputAct.ToString(false, false), testPointElementForTable.Dev.ToString(false, false), testPointElementForTable.Dev_Sec.ToString(false, false), testPointElementForTable.State.GetDescription() });
                                            }
                                            // Images need the view option and the line's
                                            // ShowInReport flag together, even when this block was
                                            // entered through the Search Shots option alone.
                                            if (ReportForm.Test_Results.Search_Test.Search_Shots.Vector_view && testLineElement.ShowInReport)
                                            {
                                                testPointImage += ___ReportForm_TestResults_SearchTest_SearchShots_Vectorview(faultNumber, row, testFolkNumber, testPointNumber);
                                            }
                                            if (ReportForm.Test_Results.Search_Test.Search_Shots.Signal_view && testLineElement.ShowInReport)
                                            {
                                                testPointImage += ___ReportForm_TestResults_SearchTest_SearchShots_Signalview(faultNumber, row, testFolkNumber, testPointNumber);
                                            }
                                        }
                                        if (ReportForm.Test_Results.Search_Test.Search_Shots.Details)
                                        {
                                            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { 50, -80, -80, -80, -80, -80, -80, 80 }));
                                        }
                                        Add_Data_To_Array(testPointImage);
                                    }

                                    // This result table is written for every set whenever the
                                    // option is on, whether or not the shot block above ran.
                                    if (ReportForm.Test_Results.Search_Test.Nominal_and_Act_Values)
                                    {
                                        RA_inputData.Clear();
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Result: Final Point for Set Number:" + (testFolkNumber + 1).ToString(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber,
                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                        RA_inputData.Clear();
                                        RA_inputData.Add(new List<string>() { "From Area", "To Area", "Idiff Act.", "Ibias Act.", "Nom. Idiff", "Nom. Ibias", "Idiff Dev.", "Ibias Dev.", "Result" });
                                        // Indexes 0 and 1 are read directly, so this step expects
                                        // at least two test points in the set; with exactly two,
                                        // secondPoint and endPoint are the same element.
                                        DifferentialNormalTestPointElement firstPoint = testLineElement.TestFolks[testFolkNumber].TestPointElements[0] as DifferentialNormalTestPointElement;
                                        DifferentialNormalTestPointElement secondPoint = testLineElement.TestFolks[testFolkNumber].TestPointElements[1] as DifferentialNormalTestPointElement;
                                        DifferentialNormalTestPointElement endPoint = testLineElement.TestFolks[testFolkNumber].TestPointElements[testLineElement.TestFolks[testFolkNumber].TestPointElements.Count - 1] as DifferentialNormalTestPointElement;
                                        // A fresh point carries the nominal position, so its Idiff
                                        // and Ibias can fill the nominal columns; a null
                                        // NominalPosition falls back to a default PointPair.
                                        DifferentialNormalTestPointElement nominalPoint = new DifferentialNormalTestPointElement(XRioData, HardwareData, GlobalSetting);
                                        nominalPoint.Position = testLineElement.TestFolks[testFolkNumber].NominalPosition ?? new ZedGraph.PointPair();

                                        if (testLineElement.TestFolks[testFolkNumber].SearchState == TestState.Passed)
                                        {
                                            if (testLineElement.TestFolks[testFolkNumber].DevReal.FormatType == FormatTypes.Percent_Dev)
                                                testLineElement.TestFolks[testFolkNumber].DevReal.FormatType = FormatTypes.Percent;
                                            if (testLineElement.TestFolks[testFolkNumber].DevImaginary.FormatType == FormatTypes.Percent_Dev)
                                                testLineElement.TestFolks[testFolkNumber].DevImaginary.FormatType = FormatTypes.Percent;
                                            if (testLineElement.TestFolks[testFolkNumber].DevMagnitude.FormatType == FormatTypes.Percent_Dev)
                                                testLineElement.TestFolks[testFolkNumber].DevMagnitude.FormatType = FormatTypes.Percent;
                                            // Whatever the checks above set, this branch fixes the
                                            // final format of all three deviations: a non-zero
                                            // nominal magnitude selects Percent_Dev, a zero
                                            // magnitude selects Percent.
                                            if (((Complex)testLineElement.TestFolks[testFolkNumber].NominalPosition).Magnitude != 0)
                                            {
                                                testLineElement.TestFolks[testFolkNumber].DevReal.FormatType = FormatTypes.Percent_Dev;
                                                testLineElement.TestFolks[testFolkNumber].DevImaginary.FormatType = FormatTypes.Percent_Dev;
                                                testLineElement.TestFolks[testFolkNumber].DevMagnitude.FormatType = FormatTypes.Percent_Dev;
                                            }
                                            else
                                            {
                                                testLineElement.TestFolks[testFolkNumber].DevReal.FormatType = FormatTypes.Percent;
                                                testLineElement.TestFolks[testFolkNumber].DevImaginary.FormatType = FormatTypes.Percent;
                                                testLineElement.TestFolks[testFolkNumber].DevMagnitude.FormatType = FormatTypes.Percent;
                                            }

                                            // Zone index -1 shows as "NoTrip Area", 0 as "Trip
                                            // Area (G)", and any other value as "Trip Area (GG)".
                                            // Actual values come from the last point. The Idiff
                                            // Dev. cell takes DevImaginary and the Ibias Dev. cell
                                            // takes DevReal.
                                            RA_inputData.Add(new List<string>() { firstPoint.ZoneIndex == -1 ? "NoTrip Area" : firstPoint.ZoneIndex == 0 ? "Trip Area (G)" : "Trip Area (GG)", secondPoint.ZoneIndex == -1 ? "NoTrip Area" : secondPoint.ZoneIndex == 0 ? "Trip Area (G)" : "Trip Area (GG)", endPoint.Idiff.ToString(false, false), endPoint.Ibias.ToString(false, false, true), nominalPoint.Idiff.ToString(false, false), nominalPoint.Ibias.ToString(false, false), testLineElement.TestFolks[testFolkNumber].DevImaginary.ToString(false, false), testLineElement.TestFolks[testFolkNumber].DevReal.ToString(false, false), testLineElement.TestFolks[testFolkNumber].SearchState.GetDescription() });
                                        }
                                        else
                                        {
                                            // For a set that did not pass, the actual and
                                            // deviation cells are empty strings, which keeps nine
                                            // cells in line with the header.
                                            RA_inputData.Add(new List<string>() { firstPoint.ZoneIndex == -1 ? "NoTrip Area" : firstPoint.ZoneIndex == 0 ? "Trip Area (G)" : "Trip Area (GG)", secondPoint.ZoneIndex == -1 ? "NoTrip Area" : secondPoint.ZoneIndex == 0 ? "Trip Area (G)" : "Trip Area (GG)", "", "", nominalPoint.Idiff.ToString(false, false), nominalPoint.Ibias.ToString(false, false), "", "", testLineElement.TestFolks[testFolkNumber].SearchState.GetDescription() });
                                        }
                                        // Nine widths, one per column of the final-point table.
                                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, -80, -80, 80 }));
                                    }
                                }
                            }
                            // One characteristic-plane image per fault type, placed after all of
                            // its lines.
                            if (ReportForm.Test_Results.Search_Test.Characteristic_Plane)
                            {
                                // The file name joins ImagePath, Type, "_ImpedanceViewSearch", the
                                // fault index and the configured image type. Example: fault index
                                // 2 gives a name ending in "_ImpedanceViewSearch2." followed by
                                // ImageType.
                                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewSearch" + faultNumber.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                            }
                        }
                    }
                }
            }
        }
    }
}
