/*
 * Builds the shot-test section of the distance report by appending headings, tables, vector and
 * signal views and impedance images through Add_Data_To_Array, in a fixed order. Nothing is added
 * unless at least one fault type's DtblShot table has rows. An optional short table merges all
 * fault types with running row numbers. Then each non-empty fault type gets its own heading,
 * followed by whichever per-type table, views and image the ReportForm options select. The
 * RA_inputData buffer and the _userComment flag are shared fields rewritten along the way, and the
 * heading counters pass by ref through every header call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareLia;
using QuareLia.DataManager.DistanceReport;
using LorroVan.Medium;
using QuareLia.DataManager;
using QuareLia.ComponentModel;

using System.Data;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;

namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController : MediumController, IDisposable
    {
        #region Distance Report

        //----------> Part(3): Test Result ==> Shot (Z,R,Phi)

        //________________ShotTable__SignalView__ImpedancePlane
        public void __________ShotTable_SignalView_Impedance()
        {
            // Despite its name, this flag ends up true when at least one fault type's table has a
            // row, and false only when every table is empty.
            bool emptyDataTablesAll = false;
            // The loop stops at the first non-empty table. Without the !emptyDataTablesAll
            // condition, a later empty table would set the flag back to false. For example, with
            // rows only in table 1, the loop ends after index 1 with the flag true.
            for (int i = 0; i < FaultTypeCount && !emptyDataTablesAll; i++)
            {
                emptyDataTablesAll = DtblShot[i].Rows.Count != 0;
            }

            // When every DtblShot table is empty, the whole section, its H2 heading included, is
            // left out of the report.
            if (emptyDataTablesAll)
            {
                // This runs only when one of the two table outputs is chosen. The vector, signal
                // and impedance parts below do not call it.
                if (ReportForm.Test_Results.Shot_Test.Short_Table || ReportForm.Test_Results.Shot_Test.Table) GetActiveColumnsOfDtblShot();

                #region Add Title: Shot
                // The four counters are passed by ref, so each header call can advance them. That
                // numbering state carries over into every later heading of this section.
                Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: ",
                              LevelIncludeNumber.H2,
                              ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                              ContinuousHeadingNumber,
                              ref RA_counter1,
                              ref RA_counter2,
                              ref RA_counter3,
                              ref RA_counter4));
                #endregion Add Title: Shot
                #region Short Table
                // The short table puts the rows of all fault types into one table, with an added
                // Fault Type column.
                if (ReportForm.Test_Results.Shot_Test.Short_Table)
                {
                    #region Add Title
                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ",
                             LevelIncludeNumber.H3,
                             ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                             ContinuousHeadingNumber,
                             ref RA_counter1,
                             ref RA_counter2,
                             ref RA_counter3,
                             ref RA_counter4));
                    #endregion Add Title
                    #region Check UserComment
                    // _userComment works as both the setting and the result here. If it is false
                    // on entry, no scan runs and no comment column appears. If it is true, it is
                    // reset and set again only when some row has a non-blank comment.
                    if (_userComment)//check on first fault type and first time pick.
                    {
                        _userComment = false;
                        // Both loops stop at the first non-blank comment. For example, if table 0
                        // has only blank comments and table 1's first row has one, the scan ends
                        // there with _userComment true.
                        for (int csvDataTableCount = 0; csvDataTableCount < FaultTypeCount && !_userComment; csvDataTableCount++)
                        {
                            for (int rows = 0; rows < DtblShot[csvDataTableCount].Rows.Count && !_userComment; rows++)
                            {
                                // Each row stores its DistanceTestPointElement in the colObject
                                // column. This file reads every shown cell value from that
                                // element.
                                string item = ((DtblShot[csvDataTableCount].Rows[rows][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]) as DistanceTestPointElement).UserComment.ToString();

                                _userComment |= !string.IsNullOrWhiteSpace(item);
                            }
                        }
                    }
                    #endregion Check UserComment
                    // RA_inputData is a shared buffer that every table in this method reuses.
                    // Clearing it keeps rows from an earlier table out of this one.
                    RA_inputData.Clear();
                    #region Add Columns Name To List
                    // The header cells, the data cells and the width ratios must be added in the
                    // same order and under the same flags. Otherwise column titles and widths
                    // would shift against the values.
                    List<string> cells = new List<string>();
                    cells.Add("Row");
                    cells.Add("Fault Type");
                    if (_z) cells.Add("|Z|");
                    if (_phi) cells.Add("Phi");
                    if (_r) cells.Add("R");
                    if (_x) cells.Add("X");
                    if (_zRelative) cells.Add("|Z| Rel.");
                    if (_percent) cells.Add("%");
                    if (_percentOf) cells.Add("%of");
                    if (_tNom) cells.Add("t nom.");
                    if (_tact) cells.Add("t act.");
                    if (_dev) cells.Add("Dev.%");
                    if (_dev_Sec) cells.Add("Dev.s");
                    if (_tmin) cells.Add("t min.");
                    if (_tmax) cells.Add("t max.");
                    if (_iTest) cells.Add("ITest");
                    if (_vTest) cells.Add("VTest");

                    // Row, Fault Type and Result are always present. So the short table has at
                    // least three columns even when every measurement flag is off.
                    cells.Add("Result");
                    if (_userComment) cells.Add("User Comment");
                    RA_inputData.Add(cells);
                    #endregion Add Columns Name To List
                    #region Add Datas To List
                    // rowNumber runs on across fault types instead of restarting. For example, two
                    // rows in table 0 and three in table 1 are numbered 1 to 5.
                    int rowNumber = 0;
                    for (int csvDataTableCount = 0; csvDataTableCount < FaultTypeCount; csvDataTableCount++)
                    {
                        for (int rows = 0; rows < DtblShot[csvDataTableCount].Rows.Count; rows++)
                        {
                            cells = new List<string>();
                            DistanceTestPointElement obj = (DtblShot[csvDataTableCount].Rows[rows][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]) as DistanceTestPointElement;

                            rowNumber++;
                            cells.Add(rowNumber.ToString());
                            // The table index is cast to DistanceFaultTypes. So the order of the
                            // DtblShot tables must match that enum's order for the label to name
                            // the right fault type.
                            cells.Add(((DistanceFaultTypes)csvDataTableCount).GetDescription(0));
                            if (_z) cells.Add(obj.Z.ToString(false, false, true));
                            if (_phi) cells.Add(obj.Phi.ToString(false, false, true));
                            if (_r) cells.Add(obj.R.ToString(false, false, true));
                            if (_x) cells.Add(obj.X.ToString(false, false, true));
                            if (_zRelative) cells.Add(obj.ZRelative.ToString());
                            if (_percent) cells.Add(obj.Percent.ToString(false, false, true));
                            if (_percentOf) cells.Add(obj.Of.ToString());
                            if (_tNom) cells.Add(obj.OutputNom.ToString(false, false, true));
                            if (_tact) cells.Add(obj.OutputAct.ToString(false, false, true));
                            if (_dev) cells.Add(obj.Dev.ToString(false, false, true));
                            if (_dev_Sec) cells.Add(obj.Dev_Sec.ToString(false, false, true));
                            if (_tmin) cells.Add(obj.OutputMin.ToString(false, false, true));
                            if (_tmax) cells.Add(obj.OutputMax.ToString(false, false, true));
                            if (_iTest) cells.Add(obj.ITest.ToString(false, false, true));
                            if (_vTest) cells.Add(obj.VTest.ToString(false, false, true));

                            // The Result cell comes from the element's State description. It is
                            // always added, matching the fixed "Result" header.
                            cells.Add(obj.State.GetDescription(0));
                            if (_userComment) cells.Add(obj.UserComment.ToString(false, false, true));
                            RA_inputData.Add(cells);
                        }
                    }
                    #endregion Add Datas To List
                    #region Add Columns Width Ratio
                    // Each entry lines up with one header cell, and the values and signs are
                    // passed on as they are. For example, with only _z and _phi set and no comment
                    // column, the list is {20, 80, -80, -80, -80} for Row, Fault Type, |Z|, Phi
                    // and Result.
                    List<int> widthRatio = new List<int>();
                    widthRatio.Add(20);
                    widthRatio.Add(80);
                    if (_z) widthRatio.Add(-80);
                    if (_phi) widthRatio.Add(-80);
                    if (_r) widthRatio.Add(-80);
                    if (_x) widthRatio.Add(-80);
                    if (_zRelative) widthRatio.Add(-80);
                    if (_percent) widthRatio.Add(-80);
                    if (_percentOf) widthRatio.Add(-80);
                    if (_tNom) widthRatio.Add(-80);
                    if (_tact) widthRatio.Add(-80);
                    if (_dev) widthRatio.Add(-80);
                    if (_dev_Sec) widthRatio.Add(-80);
                    if (_tmin) widthRatio.Add(-80);
                    if (_tmax) widthRatio.Add(-80);
                    if (_iTest) widthRatio.Add(-80);
                    if (_vTest) widthRatio.Add(-80);

                    // This entry belongs to the always-present Result column. It must stay between
                    // the measurement entries and the optional comment entry.
                    widthRatio.Add(-80);
                    if (_userComment) widthRatio.Add(100);
                    #endregion Add Columns Width Ratio
                    // This overload takes no extra numeric arguments, unlike the per-fault-type
                    // table call further down.
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                                                              ReportForm.ReportDocumentSettings.FontsBody,
                                                              true,
                                                              RA_inputData,
                                                              widthRatio.ToArray()));
                }
                #endregion Short Table
                // The per-fault-type part runs when any of its four outputs is chosen. Each output
                // is checked again inside the loop, so one heading can be followed by any mix of
                // them.
                if (ReportForm.Test_Results.Shot_Test.Table || ReportForm.Test_Results.Shot_Test.Vector_view._checked || ReportForm.Test_Results.Shot_Test.Signal_view._checked || ReportForm.Test_Results.Shot_Test.Impedance_Plane)
                {
                    // _userComment is narrowed per fault type below; this keeps the column setting.
                    bool showUserComment = _userComment;
                    for (int csvDataTableCount = 0; csvDataTableCount < FaultTypeCount; csvDataTableCount++)
                    {
                        // Fault types without rows get no heading and none of the outputs below.
                        if (DtblShot[csvDataTableCount].Rows.Count != 0)
                        {
                            #region Add Title For FaultType
                            // This heading casts the index to FaultTypesx, not to the
                            // DistanceFaultTypes used in the short table. So the label's text
                            // comes from that enum's descriptions.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: Fault Type " + ((FaultTypesx)csvDataTableCount).GetDescription(0),
                                                         LevelIncludeNumber.H3,
                                                         ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                                         ContinuousHeadingNumber,
                                                         ref RA_counter1,
                                                         ref RA_counter2,
                                                         ref RA_counter3,
                                                         ref RA_counter4));
                            #endregion Add Title For FaultType
                            #region Distance Table
                            if (ReportForm.Test_Results.Shot_Test.Table)
                            {
                                #region Check UserComment
                                // This repeats the comment scan for one fault type only, and it
                                // runs again for every fault type while the column is shown.
                                if (showUserComment)//check on every fault type.
                                {
                                    // Each fault type's table gets a comment column only if that
                                    // type has a non-blank comment. Because the scan starts from
                                    // showUserComment, a type with no comments does not block a
                                    // later one. After the loop, _userComment keeps the result of
                                    // the last scan made.
                                    _userComment = false;
                                    for (int rows = 0; rows < DtblShot[csvDataTableCount].Rows.Count && !_userComment; rows++)
                                    {
                                        string item = ((DtblShot[csvDataTableCount].Rows[rows][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]) as DistanceTestPointElement).UserComment.ToString();

                                        _userComment |= !string.IsNullOrWhiteSpace(item);
                                    }
                                }
                                #endregion Check UserComment
                                // The buffer is cleared again because the short table, or the
                                // previous fault type's table, left its rows in it.
                                RA_inputData.Clear();
                                #region Add Columns Name To List
                                // This table has no Fault Type column, since the heading above
                                // already names the type. Its width list therefore starts directly
                                // with the Row entry.
                                List<string> cells = new List<string>();
                                cells.Add("Row");
                                if (_z) cells.Add("|Z|");
                                if (_phi) cells.Add("Phi");
                                if (_r) cells.Add("R");
                                if (_x) cells.Add("X");
                                if (_zRelative) cells.Add("|Z| Rel.");
                                if (_percent) cells.Add("%");
                                if (_percentOf) cells.Add("%of");
                                if (_tNom) cells.Add("t nom.");
                                if (_tact) cells.Add("t act.");
                                if (_dev) cells.Add("Dev.%");
                                if (_dev_Sec) cells.Add("Dev.s");
                                if (_tmin) cells.Add("t min.");
                                if (_tmax) cells.Add("t max.");
                                if (_iTest) cells.Add("ITest");
                                if (_vTest) cells.Add("VTest");

                                cells.Add("Result");
                                // The header reads _userComment as narrowed for this fault type,
                                // so header and data rows agree within this one table.
                                if (_userComment) cells.Add("User Comment");
                                RA_inputData.Add(cells);
                                #endregion Add Columns Name To List
                                #region Add Datas To List
                                for (int rows = 0; rows < DtblShot[csvDataTableCount].Rows.Count; rows++)
                                {
                                    cells = new List<string>();
                                    DistanceTestPointElement obj = (DtblShot[csvDataTableCount].Rows[rows][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]) as DistanceTestPointElement;

                                    // Row numbers restart at 1 for each fault type here. The short
                                    // table numbers its rows across all types instead.
                                    cells.Add((rows + 1).ToString());
                                    if (_z) cells.Add(obj.Z.ToString(false, false, true));
                                    if (_phi) cells.Add(obj.Phi.ToString(false, false, true));
                                    if (_r) cells.Add(obj.R.ToString(false, false, true));
                                    if (_x) cells.Add(obj.X.ToString(false, false, true));
                                    if (_zRelative) cells.Add(obj.ZRelative.ToString());
                                    if (_percent) cells.Add(obj.Percent.ToString(false, false, true));
                                    if (_percentOf) cells.Add(obj.Of.ToString());
                                    if (_tNom) cells.Add(obj.OutputNom.ToString(false, false, true));
                                    if (_tact) cells.Add(obj.OutputAct.ToString(false, false, true));
                                    if (_dev) cells.Add(obj.Dev.ToString(false, false, true));
                                    if (_dev_Sec) cells.Add(obj.Dev_Sec.ToString(false, false, true));
                                    if (_tmin) cells.Add(obj.OutputMin.ToString(false, false, true));
                                    if (_tmax) cells.Add(obj.OutputMax.ToString(false, false, true));
                                    if (_iTest) cells.Add(obj.ITest.ToString(false, false, true));
                                    if (_vTest) cells.Add(obj.VTest.ToString(false, false, true));

                                    cells.Add(obj.State.GetDescription(0));
                                    if (_userComment) cells.Add(obj.UserComment.ToString(false, false, true));
                                    RA_inputData.Add(cells);
                                }
                                #endregion Add Datas To List
                                #region Add Columns Width Ratio
                                // The Row column's entry is -20 here, where the short table uses
                                // 20. It is followed by the same measurement, Result and comment
                                // entries, minus the Fault Type entry.
                                List<int> widthRatio = new List<int>();
                                widthRatio.Add(-20);
                                if (_z) widthRatio.Add(-80);
                                if (_phi) widthRatio.Add(-80);
                                if (_r) widthRatio.Add(-80);
                                if (_x) widthRatio.Add(-80);
                                if (_zRelative) widthRatio.Add(-80);
                                if (_percent) widthRatio.Add(-80);
                                if (_percentOf) widthRatio.Add(-80);
                                if (_tNom) widthRatio.Add(-80);
                                if (_tact) widthRatio.Add(-80);
                                if (_dev) widthRatio.Add(-80);
                                if (_dev_Sec) widthRatio.Add(-80);
                                if (_tmin) widthRatio.Add(-80);
                                if (_tmax) widthRatio.Add(-80);
                                if (_iTest) widthRatio.Add(-80);
                                if (_vTest) widthRatio.Add(-80);

                                widthRatio.Add(-80);
                                if (_userComment) widthRatio.Add(100);
                                #endregion Add Columns Width Ratio
                                // This overload takes three extra numeric arguments, 1, 2 and 3,
                                // before the data. They are passed as they are.
                                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                                                         ReportForm.ReportDocumentSettings.FontsBody,
                                                         true,
                                                         1,
                                                         2,
                                                         3,
                                                         RA_inputData,
                                                         widthRatio.ToArray()));
                            }

                            #endregion Distance Table
                            #region Vector view
                            // Table indexes 0 to 6 map in order to the L1_E, L2_E, L3_E, L1L2,
                            // L2L3, L3L1 and L1L2L3 options. An index above 6 never matches, so it
                            // gets no vector view.
                            if (ReportForm.Test_Results.Shot_Test.Vector_view._checked)
                            {
                                if ((ReportForm.Test_Results.Shot_Test.Vector_view.L1_E == true && csvDataTableCount == 0) ||
                                    (ReportForm.Test_Results.Shot_Test.Vector_view.L2_E == true && csvDataTableCount == 1) ||
                                    (ReportForm.Test_Results.Shot_Test.Vector_view.L3_E == true && csvDataTableCount == 2) ||
                                    (ReportForm.Test_Results.Shot_Test.Vector_view.L1L2 == true && csvDataTableCount == 3) ||
                                    (ReportForm.Test_Results.Shot_Test.Vector_view.L2L3 == true && csvDataTableCount == 4) ||
                                    (ReportForm.Test_Results.Shot_Test.Vector_view.L3L1 == true && csvDataTableCount == 5) ||
                                    (ReportForm.Test_Results.Shot_Test.Vector_view.L1L2L3 == true && csvDataTableCount == 6))
                                {
                                    // Each row gets its own H4 heading, numbered from 1, even if
                                    // no stored entry matches it below.
                                    for (int rows = 0; rows < DtblShot[csvDataTableCount].Rows.Count; rows++)
                                    {
                                        DataRow dtlStSync = DtblShot[csvDataTableCount].Rows[rows];
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Vector view of Row: " + (rows + 1).ToString(),
                                                                     LevelIncludeNumber.H4,
                                                                     ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                                                     ContinuousHeadingNumber,
                                                                     ref RA_counter1,
                                                                     ref RA_counter2,
                                                                     ref RA_counter3,
                                                                     ref RA_counter4));
                                        // Every entry in VectorViewTableForReport that matches
                                        // this fault type and row is appended, in list order. So
                                        // one row can receive several entries, or none.
                                        for (int i = 0; i < VectorViewTableForReport.Count; i++)
                                        {
                                            // The key starts at the row's 0-based index, and the
                                            // (?!\d) lookahead stops one row from matching a
                                            // longer row number. For example, fault 0, row 1
                                            // builds "VectorviewShot0_1", which matches
                                            // "VectorviewShot0_1" but not "VectorviewShot0_12".
                                            // The match can sit anywhere inside the entry.
                                            if (Regex.IsMatch(VectorViewTableForReport[i], "VectorviewShot" + csvDataTableCount + "_" + rows + @"(?!\d)"))
                                                Add_Data_To_Array(VectorViewTableForReport[i]);
                                        }
                                    }
                                }
                            }
                            #endregion Vector view
                            #region Signal view
                            // The same index-to-option mapping as the vector view applies, read
                            // here from the Signal_view options.
                            if (ReportForm.Test_Results.Shot_Test.Signal_view._checked)
                            {
                                if ((ReportForm.Test_Results.Shot_Test.Signal_view.L1_E == true && csvDataTableCount == 0) ||
                                    (ReportForm.Test_Results.Shot_Test.Signal_view.L2_E == true && csvDataTableCount == 1) ||
                                    (ReportForm.Test_Results.Shot_Test.Signal_view.L3_E == true && csvDataTableCount == 2) ||
                                    (ReportForm.Test_Results.Shot_Test.Signal_view.L1L2 == true && csvDataTableCount == 3) ||
                                    (ReportForm.Test_Results.Shot_Test.Signal_view.L2L3 == true && csvDataTableCount == 4) ||
                                    (ReportForm.Test_Results.Shot_Test.Signal_view.L3L1 == true && csvDataTableCount == 5) ||
                                    (ReportForm.Test_Results.Shot_Test.Signal_view.L1L2L3 == true && csvDataTableCount == 6))
                                {
                                    // Each row of the chosen fault type gets an H4 heading and
                                    // then one signal-view call, in row order.
                                    for (int rows = 0; rows < DtblShot[csvDataTableCount].Rows.Count; rows++)
                                    {
                                        DataRow dataRow = DtblShot[csvDataTableCount].Rows[rows];
                                        #region Add Title
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Signal view of Row: " + (rows + 1).ToString(),
                                                                      LevelIncludeNumber.H4,
                                                                      ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                                                      ContinuousHeadingNumber,
                                                                      ref RA_counter1,
                                                                      ref RA_counter2,
                                                                      ref RA_counter3,
                                                                      ref RA_counter4));
                                        #endregion Add Title
                                        // The key pairs the fault index with the 0-based row,
                                        // while the heading above shows the row plus one. For
                                        // example, the first row of fault index 3 passes "Shot3_0"
                                        // under the heading "Signal view of Row: 1".
                                        ___ReportForm_Test_Results_Final_Shots_Signal_View("Shot" + csvDataTableCount + "_" + rows);
                                    }
                                }
                            }
                            #endregion Signal view
                            #region Impedance
                            // The impedance plane adds one image per fault type, not one per row,
                            // after any vector and signal views of that type.
                            if (ReportForm.Test_Results.Shot_Test.Impedance_Plane)
                            {
                                // The path is joined without adding a separator, so ImagePath's
                                // own ending decides where the folder ends. For example, fault
                                // index 2 with an ImageType of png names the file
                                // Distance_ImpedanceViewShot2.png.
                                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "Distance_ImpedanceViewShot" + csvDataTableCount + "." + ReportForm.ReportDocumentSettings.ImageType,
                                                                  ReportForm.ReportDocumentSettings.CharacteristicImageWidth,
                                                                  true));
                            }
                            #endregion Impedance
                        }
                    }
                }
            }
        }
        #endregion Distance Report

    }
}
