/*
 * Builds the shot-test and check-test parts of a report from per-fault-type DataTables and appends
 * each heading, table and image to the report in call order through Add_Data_To_Array. Both
 * methods first check whether any fault type holds rows and add nothing when none does. Next they
 * write an H2 heading and an optional summary table over all fault types. Then they write a
 * section for each non-empty fault type, chosen by the ReportForm options. Both methods share the
 * RA_inputData buffer, the four heading counters and the column flags, and the summary step can
 * clear _userComment for the rest of the run.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Text.RegularExpressions;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.VIStartingReport;
using AMProAppLuncherController;
using LorroVan.Medium;
using static QuareLia.ComponentModel.EnumExtentions;

namespace LorroVan.AMProVIStarting
{
    public partial class AMProVIStartingController : MediumController, IDisposable
    {
        #region report
        /// <summary>
        /// Writes the shot-test report from DtblShot, which holds one DataTable per fault-type
        /// index from 0 to FaultTypeCount - 1. Content is appended in this order: H2 heading,
        /// optional short table, then for each fault type its heading, table, vector views, signal
        /// views and characteristic image.
        /// </summary>
        public void __________ShotTable_SignalView_Impedance()
        {
            // Stops at the first fault type that holds a row. If every table is empty, the method
            // adds nothing, not even the heading.
            var CheckIfThereAnyDataToReport = false;
            for (var i = 0; i < FaultTypeCount && !CheckIfThereAnyDataToReport; i++) CheckIfThereAnyDataToReport = DtblShot[i].Rows.Count != 0;
            if (CheckIfThereAnyDataToReport)
            {
                #region Get Active columns
                // GetActiveColumnsOfDtblShot runs before either table reads the column flags
                // _voltage, _current, _phi and _userComment. When neither table is chosen, the
                // flags keep whatever values they already had.
                if (ReportForm.Test_Results.Shot_Test.Short_Table || ReportForm.Test_Results.Shot_Test.Table)
                {
                    GetActiveColumnsOfDtblShot();
                }
                #endregion

                // The four heading counters are passed by reference, so this call and every later
                // heading work on the same shared numbering state.
                Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                if (ReportForm.Test_Results.Shot_Test.Short_Table)
                {
                    #region Short
                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region new method
                    // Narrows _userComment. It is cleared and set again only if some row of any
                    // fault type has a comment that is not null, empty or whitespace, and the scan
                    // stops at the first hit. Because the field is shared, a false result here
                    // also removes the comment column from the per-fault tables below.
                    if (_userComment)
                    {
                        _userComment = false;
                        for (int faultType = 0; faultType < FaultTypeCount && !_userComment; faultType++)
                        {
                            for (int Row = 0; Row < DtblShot[faultType].Rows.Count && !_userComment; Row++)
                            {
                                _userComment |= !string.IsNullOrWhiteSpace((DtblShot[faultType].Rows[Row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestPointElement).UserComment.ToString());
                            }
                        }
                    }


                    // RA_inputData is one buffer reused by every table, so it is cleared before
                    // each table is built. The first list added to it is the header row.
                    RA_inputData.Clear();
                    var list = new List<string> { "Row", "Fault Type" };
                    if (_voltage) list.Add("Voltage");
                    if (_current) list.Add("Current");
                    if (_phi) list.Add("Phi");
                    list.Add("Result");
                    if (_userComment) list.Add("User Comment");
                    RA_inputData.Add(list);

                    // Shots are numbered continuously across fault types. With 2 rows in fault
                    // type 0 and 3 in fault type 1, the Row column reads 1 to 5, not 1, 2, 1, 2,
                    // 3.
                    var shotNumber = 0;
                    #region Find "Custom FaultTypes"
                    for (int Fault_Type = 0; Fault_Type < FaultTypeCount; Fault_Type++)
                    {
                        #region Find "Custom FaultTypes"
                        for (int Row = 0; Row < DtblShot[Fault_Type].Rows.Count; Row++)
                        {
                            shotNumber++;
                            list = new List<string>();
                            // Each colObject cell must hold a VIStartingTestPointElement. With as,
                            // any other value becomes null, and the member reads below then throw.
                            var rowTestPoint = DtblShot[Fault_Type].Rows[Row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestPointElement;
                            list.Add(shotNumber.ToString());
                            // This column takes the fault type's text from the
                            // VIStartingFaultTypes description of the index, while the per-fault
                            // headings below use FaultTypesx.
                            list.Add(((VIStartingFaultTypes)Fault_Type).GetDescription());
                            if (_voltage) list.Add(rowTestPoint.Voltage.ToString(false));
                            if (_current) list.Add(rowTestPoint.Current.ToString(false));
                            if (_phi) list.Add(rowTestPoint.Phi.ToString(false));
                            list.Add(rowTestPoint.State.GetDescription());
                            if (_userComment) list.Add(rowTestPoint.UserComment.ToString(false));
                            RA_inputData.Add(list);
                        }
                        #endregion
                    }
                    #endregion

                    // Widths are added under the same conditions and in the same order as the
                    // header cells, so each column gets exactly one width. With every flag set
                    // there are seven columns, with widths -20, 80, -80, -80, -80, -80, 100.
                    var cellwidths = new List<int>();
                    cellwidths.Add(-20);
                    cellwidths.Add(80);
                    if (_voltage) cellwidths.Add(-80);
                    if (_current) cellwidths.Add(-80);
                    if (_phi) cellwidths.Add(-80);
                    cellwidths.Add(-80);
                    if (_userComment) cellwidths.Add(100);

                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, cellwidths.ToArray()));
                    #endregion
                    #endregion
                }

                // The per-fault loop runs if any of the four options is set. Inside it, a fault
                // type with no rows is skipped entirely and gets no heading, table, views or
                // image.
                if (ReportForm.Test_Results.Shot_Test.Table || ReportForm.Test_Results.Shot_Test.Vector_view._checked || ReportForm.Test_Results.Shot_Test.Signal_view._checked || ReportForm.Test_Results.Shot_Test.Characteristic_Plane)
                {
                    for (var Fault_Type = 0; Fault_Type < FaultTypeCount; Fault_Type++)
                    {
                        if (DtblShot[Fault_Type].Rows.Count != 0)//if we had any data in fault type
                        {
                            // Every non-empty fault type gets this H3 heading, even when none of
                            // the options that apply to it adds content below.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: Fault Type " + ((FaultTypesx)Fault_Type).GetDescription(), LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            if (ReportForm.Test_Results.Shot_Test.Table)
                            {
                                #region new method
                                var checkIfThereAreUserComments = false;
                                // Runs only while _userComment is still true after the column step
                                // and the short-table scan. It looks only at this fault type's
                                // rows and tests SText for null or empty, so the comment column is
                                // decided per table.
                                for (int Row = 0; Row < DtblShot[Fault_Type].Rows.Count && _userComment && !checkIfThereAreUserComments; Row++)
                                {
                                    checkIfThereAreUserComments = !string.IsNullOrEmpty((DtblShot[Fault_Type].Rows[Row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestPointElement).UserComment.SText);
                                }
                                RA_inputData.Clear();
                                var list = new List<string> { "Row" };
                                if (_voltage) list.Add("Voltage");
                                if (_current) list.Add("Current");
                                if (_phi) list.Add("Phi");
                                list.Add("Result");
                                if (checkIfThereAreUserComments) list.Add("User Comment");
                                RA_inputData.Add(list);

                                // Unlike in the short table, row numbers restart at 1 for each
                                // fault type and carry no fault-type column.
                                for (int Row = 0; Row < DtblShot[Fault_Type].Rows.Count; Row++)
                                {
                                    list = new List<string>();
                                    var rowTestPoint = DtblShot[Fault_Type].Rows[Row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestPointElement;
                                    list.Add((Row + 1).ToString());
                                    if (_voltage) list.Add(rowTestPoint.Voltage.ToString(false));
                                    if (_current) list.Add(rowTestPoint.Current.ToString(false));
                                    if (_phi) list.Add(rowTestPoint.Phi.ToString(false));
                                    list.Add(rowTestPoint.State.GetDescription());
                                    if (checkIfThereAreUserComments) list.Add(rowTestPoint.UserComment.ToString(false));
                                    RA_inputData.Add(list);
                                }

                                // With voltage and phi shown, current off and no comments, the
                                // widths are -20, -80, -80, -80 for Row, Voltage, Phi and Result.
                                var cellwidths = new List<int>();
                                cellwidths.Add(-20);
                                if (_voltage) cellwidths.Add(-80);
                                if (_current) cellwidths.Add(-80);
                                if (_phi) cellwidths.Add(-80);
                                cellwidths.Add(-80);
                                if (checkIfThereAreUserComments) cellwidths.Add(100);

                                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, cellwidths.ToArray()));
                                #endregion
                            }
                            if (ReportForm.Test_Results.Shot_Test.Vector_view._checked)
                            {
                                // Because && binds tighter than ||, each clause pairs one option
                                // with one index: 0 L1_E, 1 L2_E, 2 L3_E, 3 L1L2, 4 L2L3, 5 L3L1,
                                // 6 L1L2L3. An index above 6 never matches, so such a fault type
                                // gets no vector views.
                                if (ReportForm.Test_Results.Shot_Test.Vector_view.L1_E && Fault_Type == 0 || ReportForm.Test_Results.Shot_Test.Vector_view.L2_E && Fault_Type == 1 || ReportForm.Test_Results.Shot_Test.Vector_view.L3_E && Fault_Type == 2 || ReportForm.Test_Results.Shot_Test.Vector_view.L1L2 && Fault_Type == 3 || ReportForm.Test_Results.Shot_Test.Vector_view.L2L3 && Fault_Type == 4 || ReportForm.Test_Results.Shot_Test.Vector_view.L3L1 && Fault_Type == 5 || ReportForm.Test_Results.Shot_Test.Vector_view.L1L2L3 && Fault_Type == 6)
                                {
                                    for (int Row = 0; Row < DtblShot[Fault_Type].Rows.Count; Row++)
                                    {
                                        var currentrow = DtblShot[Fault_Type].Rows[Row];
                                        // The heading shows the row one-based while the lookup
                                        // below uses the zero-based index, so heading row 3
                                        // matches keys ending in _2.
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Vector view of Row: " + (Row + 1).ToString(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                        // Matching entries are passed to Add_Data_To_Array
                                        // unchanged. The pattern is not anchored at the start, so
                                        // the key may appear anywhere in an entry, and a row with
                                        // no matching entry leaves only its heading.
                                        for (var item = 0; item < VectorViewTableForReport.Count; item++)
                                        {
#pragma warning disable S4057 // Overloads accepting "System.IFormatProvider" should be used
                                            // Picks prepared vector-view entries by the key
                                            // "VectorviewShot{faultType}_{row}" with zero-based
                                            // indices. A key followed by a further digit belongs
                                            // to another row, so row 1 does not match rows 10 to
                                            // 19. Every matching entry is added, in list order.
                                            if (Regex.IsMatch(VectorViewTableForReport[item], "VectorviewShot" + Fault_Type.ToString() + "_" + Row.ToString() + @"(?!\d)"))
#pragma warning restore S4057 // Overloads accepting "System.IFormatProvider" should be used
                                            {
                                                Add_Data_To_Array(VectorViewTableForReport[item]);
                                            }
                                        }
                                    }
                                }
                            }
                            if (ReportForm.Test_Results.Shot_Test.Signal_view._checked)
                            {
                                // Uses the same index-to-option pairing as the vector view, read
                                // from the Signal_view options instead.
                                if (ReportForm.Test_Results.Shot_Test.Signal_view.L1_E && Fault_Type == 0 || ReportForm.Test_Results.Shot_Test.Signal_view.L2_E && Fault_Type == 1 || ReportForm.Test_Results.Shot_Test.Signal_view.L3_E && Fault_Type == 2 || ReportForm.Test_Results.Shot_Test.Signal_view.L1L2 && Fault_Type == 3 || ReportForm.Test_Results.Shot_Test.Signal_view.L2L3 && Fault_Type == 4 || ReportForm.Test_Results.Shot_Test.Signal_view.L3L1 && Fault_Type == 5 || ReportForm.Test_Results.Shot_Test.Signal_view.L1L2L3 && Fault_Type == 6)
                                {
                                    for (int Row = 0; Row < DtblShot[Fault_Type].Rows.Count; Row++)
                                    {
                                        var currentrow = DtblShot[Fault_Type].Rows[Row];
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Signal view of Row: " + (Row + 1).ToString(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                        // The signal content is produced by
                                        // ___ReportForm_Test_Results_Final_Shots_Signal_View from
                                        // the key "Shot{faultType}_{row}" with zero-based indices.
                                        // For example, the first row of fault type 3 gives
                                        // "Shot3_0".
                                        ___ReportForm_Test_Results_Final_Shots_Signal_View("Shot" + Fault_Type.ToString() + "_" + Row.ToString());
                                    }
                                }
                            }

                            if (ReportForm.Test_Results.Shot_Test.Characteristic_Plane)
                            {
                                {
                                    // Adds one image per fault type, not per row. The path is
                                    // built from ImagePath, Type, "_ImpedanceViewShot", the fault
                                    // index and ImageType, so fault type 2 with an ImageType of
                                    // png ends in "_ImpedanceViewShot2.png".
                                    Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString()
#pragma warning disable CA1305 // Specify IFormatProvider
                                                                   + "_ImpedanceViewShot" + Fault_Type.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType
#pragma warning restore CA1305 // Specify IFormatProvider
                                        , ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the check-test report from DtblCheck in the same overall order as the shot
        /// method. Each row holds a VIStartingTestLineElement with angle and length as well, and
        /// the per-fault part gives every line its own headings, data table and table of its
        /// points. There are no vector or signal views here.
        /// </summary>
        public void __________CheckTable_Impedance()
        {
            var CheckIfThereAnyDataToReport = false;
            // Uses the same rule as the shot method: if every DtblCheck table is empty, nothing is
            // added.
            for (var i = 0; i < FaultTypeCount && !CheckIfThereAnyDataToReport; i++) CheckIfThereAnyDataToReport = DtblCheck[i].Rows.Count != 0;
            if (CheckIfThereAnyDataToReport)
            {
                #region Get Active columns
                // GetActiveColumnsOfDtblCheck runs before _voltage, _current, _phi, _angle,
                // _length and _userComment are read. Here the per-fault table option is
                // Tables._checked.
                if (ReportForm.Test_Results.Check_Test.Short_Table || ReportForm.Test_Results.Check_Test.Tables._checked)
                {
                    GetActiveColumnsOfDtblCheck();
                }
                #endregion

                // Uses the same shared heading counters as the shot method, so its headings
                // continue that numbering rather than restarting.
                Add_Data_To_Array(Utilities.ReportAddHeader("Check Test: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                if (ReportForm.Test_Results.Check_Test.Short_Table)
                {
                    #region Short
                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region new method
                    // Same narrowing as for shots, but over DtblCheck. If no line has a comment,
                    // _userComment stays false in the field after this method returns.
                    if (_userComment)
                    {
                        _userComment = false;
                        for (int faultType = 0; faultType < FaultTypeCount && !_userComment; faultType++)
                        {
                            for (int Row = 0; Row < DtblCheck[faultType].Rows.Count && !_userComment; Row++)
                            {
                                // Each colObject cell here must hold a VIStartingTestLineElement.
                                // Any other value becomes null and the UserComment read throws.
                                _userComment |= !string.IsNullOrWhiteSpace((DtblCheck[faultType].Rows[Row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement).UserComment.ToString());
                            }
                        }
                    }


                    RA_inputData.Clear();
                    var list = new List<string> { "Row", "Fault Type" };
                    if (_voltage) list.Add("Voltage");
                    if (_current) list.Add("Current");
                    if (_phi) list.Add("Phi");
                    if (_angle) list.Add("Angle");
                    if (_length) list.Add("Length");
                    list.Add("Result");
                    if (_userComment) list.Add("User Comment");
                    RA_inputData.Add(list);

                    // Lines are numbered continuously across all fault types, as shots are.
                    var lineNumber = 0;
                    #region Find "Custom FaultTypes"
                    for (int Fault_Type = 0; Fault_Type < FaultTypeCount; Fault_Type++)
                    {
                        #region Find "Custom FaultTypes"
                        for (int Row = 0; Row < DtblCheck[Fault_Type].Rows.Count; Row++)
                        {
                            lineNumber++;
                            list = new List<string>();
                            var rowTestLine = DtblCheck[Fault_Type].Rows[Row][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement;

                            list.Add(lineNumber.ToString());
                            list.Add(((VIStartingFaultTypes)Fault_Type).GetDescription());
                            if (_voltage) list.Add(rowTestLine.Voltage.ToString(false));
                            if (_current) list.Add(rowTestLine.Current.ToString(false));
                            if (_phi) list.Add(rowTestLine.Phi.ToString(false));
                            if (_angle) list.Add(rowTestLine.Angle.ToString(false));
                            if (_length) list.Add(rowTestLine.Length.ToString(false));
                            list.Add(rowTestLine.State.GetDescription());
                            if (_userComment) list.Add(rowTestLine.UserComment.ToString(false));
                            RA_inputData.Add(list);
                        }
                        #endregion
                    }
                    #endregion

                    // With every flag set there are nine columns, with widths -20, 80, five times
                    // -80 for voltage to length, -80 for Result and 100 for the comment.
                    var cellwidths = new List<int>();
                    cellwidths.Add(-20);
                    cellwidths.Add(80);
                    if (_voltage) cellwidths.Add(-80);
                    if (_current) cellwidths.Add(-80);
                    if (_phi) cellwidths.Add(-80);
                    if (_angle) cellwidths.Add(-80);
                    if (_length) cellwidths.Add(-80);
                    cellwidths.Add(-80);
                    if (_userComment) cellwidths.Add(100);

                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, cellwidths.ToArray()));
                    #endregion
                    #endregion
                }

                // Only Tables._checked and Characteristic_Plane lead into the per-fault loop.
                // Fault types with no rows are skipped, including their image.
                if (ReportForm.Test_Results.Check_Test.Tables._checked || ReportForm.Test_Results.Check_Test.Characteristic_Plane)
                {
                    for (int Fault_Type = 0; Fault_Type < FaultTypeCount; Fault_Type++)
                    {
                        if (DtblCheck[Fault_Type].Rows.Count != 0)//if we had any data in fault type
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Check Test: Fault Type " + ((FaultTypesx)Fault_Type).GetDescription(), LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            for (int l = 0; l < DtblCheck[Fault_Type].Rows.Count; l++)
                            {
                                // This H4 heading is added for every line once the loop runs,
                                // whether or not Check_Lines or Check_Shots is set. If only
                                // Characteristic_Plane is chosen, each line still gets a heading
                                // with nothing under it.
                                Add_Data_To_Array(Utilities.ReportAddHeader("Line Number " + (l + 1).ToString() + " of Fault Type " + ((FaultTypesx)Fault_Type).GetDescription(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                var currentrow = DtblCheck[Fault_Type].Rows[l];

                                // The per-line data table ignores the column flags and always has
                                // seven columns. Result uses State.ToString() here rather than
                                // GetDescription().
                                if (ReportForm.Test_Results.Check_Test.Tables.Check_Lines)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Data of Line Number " + (l + 1).ToString() + " of Fault Type " + ((FaultTypesx)Fault_Type).GetDescription(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    #region new method
                                    RA_inputData.Clear();
                                    var rowTestLine = DtblCheck[Fault_Type].Rows[l][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement;
                                    RA_inputData.Add(new List<string> { "Voltage", "Current", "Phi", "Angle", "Length", "Result", "User Comment" });
                                    RA_inputData.Add(new List<string> { rowTestLine.Voltage.ToString(false),
                                                                        rowTestLine.Current.ToString(false),
                                                                        rowTestLine.Phi.ToString(false),
                                                                        rowTestLine.Angle.ToString(false),
                                                                        rowTestLine.Length.ToString(false),
                                                                        rowTestLine.State.ToString(),
                                                                        rowTestLine.UserComment.ToString(false)});
                                    // The seven widths match the seven fixed columns in order,
                                    // with 80 for Result and 160 for User Comment.
                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, -80, -80, -80, -80, -80, 80, 160));
                                    #endregion
                                }

                                // Check_Lines and Check_Shots are independent, so a line can get
                                // its data table, its points table, both or neither.
                                if (ReportForm.Test_Results.Check_Test.Tables.Check_Shots)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Points of Line Number " + (l + 1).ToString() + " of Fault Type " + ((FaultTypesx)Fault_Type).GetDescription(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    #region new method
                                    // currentrow is the same row as DtblCheck[Fault_Type].Rows[l]
                                    // read above, so both routes yield the same line element.
                                    var rowTestLine = currentrow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement;
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string> { "Voltage", "Current", "Phi", "Result" });
                                    // Lists points only from the first entry of TestFolks. The
                                    // line must have at least one entry there, or the index
                                    // throws, and each point must be a VIStartingTestPointElement,
                                    // or the reads below throw.
                                    for (int point = 0; point < rowTestLine.TestFolks[0].TestPointElements.Count; point++)
                                    {
                                        var linePoint = rowTestLine.TestFolks[0].TestPointElements[point] as VIStartingTestPointElement;
                                        RA_inputData.Add(new List<string> { linePoint.Voltage.ToString(false),
                                                                        linePoint.Current.ToString(false),
                                                                        linePoint.Phi.ToString(false),
                                                                        linePoint.State.GetDescription()});
                                    }


                                    // The four widths match Voltage, Current, Phi and Result. A
                                    // line with no points produces a table with only the header
                                    // row.
                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, -80, -80, -80, 80));
                                    #endregion
                                }
                            }

                            if (ReportForm.Test_Results.Check_Test.Characteristic_Plane)
                            {
                                {
                                    // Adds one image per fault type, named like the shot image but
                                    // with "_ImpedanceViewCheck". Fault type 0 with an ImageType
                                    // of png ends in "_ImpedanceViewCheck0.png".
                                    Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() +
#pragma warning disable CA1305 // Specify IFormatProvider
                                                                               "_ImpedanceViewCheck" + Fault_Type.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType
#pragma warning restore CA1305 // Specify IFormatProvider
                                    , ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
