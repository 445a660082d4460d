/*
 * Turns the test states in TestNear.FrameList into a series of report tables, each holding at most
 * RowLimit checked states as columns and one labelled row per reported property. For each table,
 * rows are built as string lists in the shared RA_inputData field: the first cell is a row label,
 * then come cells for the states in the current window, with "-" where a checked state has that
 * section switched off. Which rows appear depends on ReportForm flags, per-state flags, frame 0's
 * DtblMain and the hardware binary contact setup. The finished rows go with a ColumnWidth array to
 * Utilities.ReportAddTable_RowHeaderColumnHeader1 and Add_Data_To_Array, RA_inputData is cleared,
 * and counter moves past the states just shown.
 */
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using System;
using System.Collections.Generic;
using System.Linq;
using QuareLia.ComponentModel;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>             اطلاعات گزارش حالت - نمایش کامل همه ی حالت ها
        /// </summary>
        public void __________Show_All_State_Data()
        {
            // RA_inputData is held outside this method. Clearing it first keeps rows left by an
            // earlier call out of the first table, and it is cleared again after each table is
            // handed on.
            RA_inputData.Clear();

            // Widths for the current table only. It is refilled for every table with one entry for
            // the label column plus one per state column, so its length matches the header row's
            // cell count.
            List<int> ColumnWidth = new List<int> { };

            // At most four checked states go into one table. Example: ten checked states give
            // tables of 4, 4 and 2 columns; the third leaves line at 2, below RowLimit, so the
            // outer loop stops after it.
            var RowLimit = 4;/*ثبت تعداد حالت در هر جدول*/
            // line counts the checked states seen by the current row loop. Each row resets it to
            // zero before its own loop, and its value after the last row loop is the number of
            // checked states the table shows.
            int line = 0;

            // The first frame's main frag supplies DtblMain, whose rows decide for every table
            // whether each analog signal row appears and what its label reads. Reading index 0
            // before the loop means FrameList needs at least one frame.
            var FragTestRateWidth = TestNear.FrameList[0].FragMain;

            // There is no increment here. After each table, counter is moved past the frames that
            // table scanned, and the loop also ends by break once a table holds fewer than
            // RowLimit states.
            for (int counter = 0; counter < TestNear.FrameList.Count();)
            {
                // شماره خط ادرس دهی جدول مورد نظر

                line = 0;

                #region Row 1 [Header]
                List<string> stateRow = new List<string>() { };
                stateRow.Clear();
                // Every row starts with its label cell, here "State", before any per-state cells.
                stateRow.Add("State");
                line = 0;

                // This is the window scan that every row repeats. It starts at counter and ends at
                // the end of the list or once line reaches RowLimit, and unchecked frames inside
                // the window are passed over without taking a slot. Example: with counter 0 and
                // frame 2 unchecked, frames 0 to 4 are scanned.
                for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                {
                    // Only checked states get a heading cell, so unchecked frames in the window
                    // add nothing to this row.
                    if (TestNear.FrameList[i].Test_Settings.State_Group._checked)
                    {
                        // Header is the state's own caption and becomes the column's heading cell.
                        stateRow.Add(TestNear.FrameList[i].Header);
                    }
                    // line counts checked states only, and it is updated after the cell is added,
                    // so the RowLimit test in the loop header stops the scan just after the fourth
                    // checked state.
                    line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                }

                // Rows are appended in display order, so the order of the Add calls in this loop
                // body is the top-to-bottom order of the table.
                RA_inputData.Add(stateRow);
                #endregion

                #region Row 2 [State type]
                // State type row: one cell per checked state holding the name of its Type value
                // from ToString, in the same order as the header cells.
                List<string> stateTypeRow = new List<string>() { };
                stateTypeRow.Clear();
                stateTypeRow.Add("State type");
                line = 0;
                for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                {
                    if (TestNear.FrameList[i].Test_Settings.State_Group._checked)
                        stateTypeRow.Add(TestNear.FrameList[i].Type.ToString());

                    line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                }
                RA_inputData.Add(stateTypeRow);
                #endregion

                #region output analog row
                // The whole analog block, meaning the mode row and every signal row, appears only
                // when the report form enables analog outputs. Within it, each state's own
                // Analog_Outputs flag picks between a value and a "-" placeholder.
                if (ReportForm.Test_Settings.State_Group.Analog_Outputs)
                {
                    #region Analog Out Mode
                    List<string> analogOutputModeRow = new List<string>() { };
                    analogOutputModeRow.Clear();
                    analogOutputModeRow.Add("Analog Output Mode");
                    line = 0;

                    for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                    {
                        // A state with analog outputs on gives its FragMain mode, and a checked
                        // state with them off gives "-". An unchecked state with the flag off adds
                        // no cell.
                        if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                        {
                            // The mode is read only when the frame has at least one frag. With an
                            // empty FragList this state adds no cell to this row.
                            if (TestNear.FrameList[i].FragList.Count > 0)
                                analogOutputModeRow.Add(TestNear.FrameList[i].FragMain.AnalogeOutputMode.ToString());
                        }
                        else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) analogOutputModeRow.Add("-");
                        line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                    }
                    // The mode row is added whenever the analog block runs; unlike the signal rows
                    // below, it has no ShowInReport test.
                    RA_inputData.Add(analogOutputModeRow);
                    #endregion

                    #region  Va1 Row
                    // Each signal row is optional, and the ShowInReport cell of the matching
                    // DtblMain row from frame 0 decides it. That cell is unboxed with a bool cast,
                    // so it has to hold a boolean value.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL1E][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> vl1eRow = new List<string>() { };
                        vl1eRow.Clear();
                        // The row label is the Label cell of the same DtblMain row, so changing a
                        // label there changes it in every table.
                        vl1eRow.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL1E][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                // Transient states take the cell text from their original Comtrade
                                // analog table, row 0 for this signal and column colSignal,
                                // instead of from frags. This branch doesn't look at FragList.
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    vl1eRow.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[0][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    // index is 4 when IsResultReady is true and the state type is
                                    // Normal or Transient, otherwise 0. Example: a Normal state
                                    // after results are ready reads FragList[4]; the same state
                                    // before that, or a state of another type, reads FragList[0].
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    // The cell holds three lines, amplitude, phase and frequency,
                                    // each in its type's default string form and joined with
                                    // newline characters.
                                    vl1eRow.Add(TestNear.FrameList[i].FragList[index].Va1_Amplitude +
                                                  "\n" + TestNear.FrameList[i].FragList[index].Va1_Phase +
                                                  "\n" + TestNear.FrameList[i].FragList[index].Va1_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) vl1eRow.Add("-");
                            // The slot count moves only for checked states, which matches the
                            // header row's columns.
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        // The row joins RA_inputData only inside the ShowInReport test, so a
                        // hidden signal leaves no row at all rather than an empty one.
                        RA_inputData.Add(vl1eRow);
                    }
                    #endregion

                    #region  Va2 Row

                    // Same pattern as the Va1 row, keyed to the VL2E row of DtblMain.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL2E][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> vl2eRow = new List<string>() { };
                        vl2eRow.Clear();
                        vl2eRow.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL2E][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Transient states read Comtrade analog row 1 for this signal.
                                    vl2eRow.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[1][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    // Same index rule as the Va1 row: FragList[4] is used only for
                                    // Normal or Transient states once results are ready.
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    // The Va2 fields of the chosen frag, as three lines in
                                    // amplitude, phase, frequency order.
                                    vl2eRow.Add(TestNear.FrameList[i].FragList[index].Va2_Amplitude +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Va2_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Va2_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) vl2eRow.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(vl2eRow);
                    }
                    #endregion

                    #region  Va3 Row
                    // Third voltage row, keyed to the VL3E row of DtblMain.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL3E][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> vl3eRow = new List<string>() { };
                        vl3eRow.Clear();
                        vl3eRow.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL3E][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Transient states read Comtrade analog row 2 here.
                                    vl3eRow.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[2][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    vl3eRow.Add(TestNear.FrameList[i].FragList[index].Va3_Amplitude +
                                                     "\n" + TestNear.FrameList[i].FragList[index].Va3_Phase +
                                                     "\n" + TestNear.FrameList[i].FragList[index].Va3_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) vl3eRow.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(vl3eRow);
                    }
                    #endregion

                    #region  Vb1 Row
                    // The VL1E_1 row of DtblMain controls the row that shows the Vb1 fields.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL1E_1][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> vl1e_1Row = new List<string>() { };
                        vl1e_1Row.Clear();
                        vl1e_1Row.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.VL1E_1][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Transient states read Comtrade analog row 3 for this row.
                                    vl1e_1Row.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[3][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    vl1e_1Row.Add(TestNear.FrameList[i].FragList[index].Vb1_Amplitude +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Vb1_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Vb1_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) vl1e_1Row.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(vl1e_1Row);
                    }
                    #endregion

                    #region  Ia1 Row
                    // First current row: it is keyed to IL1 in DtblMain and shows the Ia1 frag
                    // fields.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL1][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> il1Row = new List<string>() { };
                        il1Row.Clear();
                        il1Row.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL1][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Transient states read Comtrade analog row 6 for this signal;
                                    // each signal row uses its own fixed row index.
                                    il1Row.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[6][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    il1Row.Add(TestNear.FrameList[i].FragList[index].Ia1_Amplitude +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ia1_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ia1_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) il1Row.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(il1Row);
                    }
                    #endregion

                    #region  Ia2 Row
                    // Keyed to IL2 in DtblMain and shows the Ia2 fields.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL2][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> il2Row = new List<string>() { };
                        il2Row.Clear();
                        il2Row.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL2][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Comtrade analog row 7 for Transient states.
                                    il2Row.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[7][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    il2Row.Add(TestNear.FrameList[i].FragList[index].Ia2_Amplitude +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ia2_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ia2_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) il2Row.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(il2Row);
                    }
                    #endregion

                    #region  Ia3 Row
                    // Keyed to IL3 in DtblMain and shows the Ia3 fields.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL3][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> il3Row = new List<string>() { };
                        il3Row.Clear();
                        il3Row.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL3][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Comtrade analog row 8 for Transient states.
                                    il3Row.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[8][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    il3Row.Add(TestNear.FrameList[i].FragList[index].Ia3_Amplitude +
                                                   "\n" + TestNear.FrameList[i].FragList[index].Ia3_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ia3_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) il3Row.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(il3Row);
                    }
                    #endregion

                    #region  Ib1 Row
                    // Keyed to IL1_1 in DtblMain and shows the Ib1 fields.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL1_1][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> il1_1Row = new List<string>() { };
                        il1_1Row.Clear();
                        il1_1Row.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL1_1][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Comtrade analog row 9 for Transient states.
                                    il1_1Row.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[9][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    il1_1Row.Add(TestNear.FrameList[i].FragList[index].Ib1_Amplitude +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ib1_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ib1_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) il1_1Row.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(il1_1Row);
                    }
                    #endregion

                    #region  Ib2 Row
                    // Keyed to IL2_1 in DtblMain and shows the Ib2 fields.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL2_1][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> il2_1Row = new List<string>() { };
                        il2_1Row.Clear();
                        il2_1Row.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL2_1][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Comtrade analog row 10 for Transient states.
                                    il2_1Row.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[10][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    il2_1Row.Add(TestNear.FrameList[i].FragList[index].Ib2_Amplitude +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ib2_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ib2_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) il2_1Row.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(il2_1Row);
                    }
                    #endregion

                    #region  Ib3 Row
                    // Keyed to IL3_1 in DtblMain and shows the Ib3 fields.
                    if ((bool)(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL3_1][FragDTBLColumn.ShowInReport.ToString()]))
                    {
                        List<string> il3_1Row = new List<string>() { };
                        il3_1Row.Clear();
                        il3_1Row.Add(FragTestRateWidth.DtblMain.Rows[(int)PowerTypes.IL3_1][FragDTBLColumn.Label.ToString()].ToString());
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Analog_Outputs)
                            {
                                if (TestNear.FrameList[i].Type == FrameType.Transient)
                                {
                                    // Comtrade analog row 11 for Transient states.
                                    il3_1Row.Add(TestNear.FrameList[i].OriginalComtrade.DTBLAnalogSignal.Rows[11][ComtradeDTBLAnalogColumnName.colSignal.ToString()].ToString());
                                }
                                else if (TestNear.FrameList[i].FragList.Count > 0)
                                {
                                    var index = (IsResultReady && (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.Transient)) ? 4 : 0;
                                    il3_1Row.Add(TestNear.FrameList[i].FragList[index].Ib3_Amplitude +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ib3_Phase +
                                                    "\n" + TestNear.FrameList[i].FragList[index].Ib3_Frequency);
                                }
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) il3_1Row.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        RA_inputData.Add(il3_1Row);
                    }
                    #endregion
                }
                #endregion

                #region  Binary outputs
                // True after the scan below means that some frame it visited, checked or not, has
                // binary outputs on.
                bool checker_Binary_Out = false;
                // The loop has an empty body. The update step records the Binary_Outputs flag of
                // frame i and counts it like the row loops before moving on, so the scan stops
                // just after the first state that has binary outputs enabled, or after this
                // table's checked states.
                line = 0;
                for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit && !checker_Binary_Out; checker_Binary_Out = TestNear.FrameList[i].Test_Settings.State_Group.Binary_Outputs, line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0, i++) { }
                // The binary output row appears only when both the report form and at least one
                // frame in the window enable binary outputs. & evaluates both sides, and both are
                // already plain bools.
                if (ReportForm.Test_Settings.State_Group.Binary_Outputs & checker_Binary_Out)
                {
                    // A further gate: at least one of the first four output contacts must have a
                    // target other than NoTriggerListening. This also means the label string and
                    // the state strings built below end with a newline for Substring to remove.
                    if (HardwareData.BinaryOutputConfig.ContactDataList[0].Target != BinaryOutputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryOutputConfig.ContactDataList[1].Target != BinaryOutputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryOutputConfig.ContactDataList[2].Target != BinaryOutputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryOutputConfig.ContactDataList[3].Target != BinaryOutputContactTargets.NoTriggerListening
                        )
                    {
                        List<string> binaryOutputRow = new List<string>() { };
                        binaryOutputRow.Clear();
                        // Label cell: the title, a blank line, then the Label of each listening
                        // contact in contact order, each followed by a newline. Contacts set to
                        // NoTriggerListening are left out.
                        var BinOut = "Binary Output\n\n" + (HardwareData.BinaryOutputConfig.ContactDataList[0].Target != BinaryOutputContactTargets.NoTriggerListening ?
                                            HardwareData.BinaryOutputConfig.ContactDataList[0].Label + "\n" : "") +
                                            (HardwareData.BinaryOutputConfig.ContactDataList[1].Target != BinaryOutputContactTargets.NoTriggerListening ?
                                            HardwareData.BinaryOutputConfig.ContactDataList[1].Label + "\n" : "") +
                                            (HardwareData.BinaryOutputConfig.ContactDataList[2].Target != BinaryOutputContactTargets.NoTriggerListening ?
                                            HardwareData.BinaryOutputConfig.ContactDataList[2].Label + "\n" : "") +
                                            (HardwareData.BinaryOutputConfig.ContactDataList[3].Target != BinaryOutputContactTargets.NoTriggerListening ?
                                            HardwareData.BinaryOutputConfig.ContactDataList[3].Label + "\n" : "");
                        // Drops the last newline. Example: contacts 0 and 2 listening with labels
                        // A and B give "Binary Output\n\nA\nB\n", which is stored as "Binary
                        // Output\n\nA\nB".
                        binaryOutputRow.Add(BinOut.Substring(0, BinOut.Length - 1));

                        line = 0;
                        // BinOut is reused for each state's cell. The label text has already been
                        // added to the row, so overwriting the variable doesn't change it.
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Binary_Outputs)
                            {
                                // State cell: two leading newlines stand in for the title and
                                // blank line, so each contact's Status lands on the same line as
                                // its label. Contacts are filtered by the same hardware test as
                                // the labels, so both list the same number of lines.
                                BinOut = "\n\n" + (HardwareData.BinaryOutputConfig.ContactDataList[0].Target == BinaryOutputContactTargets.NoTriggerListening ?
                                    "" : TestNear.FrameList[i].BinOutConfig.BinaryOutputContacts[0].Status.ToString() + "\n") +
                                    (HardwareData.BinaryOutputConfig.ContactDataList[1].Target == BinaryOutputContactTargets.NoTriggerListening ?
                                    "" : TestNear.FrameList[i].BinOutConfig.BinaryOutputContacts[1].Status.ToString() + "\n") +
                                    (HardwareData.BinaryOutputConfig.ContactDataList[2].Target == BinaryOutputContactTargets.NoTriggerListening ?
                                    "" : TestNear.FrameList[i].BinOutConfig.BinaryOutputContacts[2].Status.ToString() + "\n") +
                                    (HardwareData.BinaryOutputConfig.ContactDataList[3].Target == BinaryOutputContactTargets.NoTriggerListening ?
                                    "" : TestNear.FrameList[i].BinOutConfig.BinaryOutputContacts[3].Status.ToString() + "\n");
                                // Removes the trailing newline, which the gate above guarantees is
                                // present.
                                binaryOutputRow.Add(BinOut.Substring(0, BinOut.Length - 1));
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) binaryOutputRow.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        // The row is added only inside both gates, so with no listening contact
                        // the table has no binary output row.
                        RA_inputData.Add(binaryOutputRow);
                    }
                }
                #endregion

                #region  Trigger rows
                // Every trigger row depends on the report form's Trigger_Details flag. Within
                // them, each state's Trigger_Details flag picks between its values and "-".
                if (ReportForm.Test_Settings.State_Group.Trigger_Details)
                {
                    #region  Max. State Time Row
                    List<string> maxStateTimeRow = new List<string>() { };
                    maxStateTimeRow.Clear();
                    // Label of the row that shows each state's timeout.
                    maxStateTimeRow.Add("Max. State Time");
                    line = 0;
                    for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                    {
                        if (TestNear.FrameList[i].Test_Settings.State_Group.Trigger_Details)
                        {
                            // An empty string, not "-", marks a state whose trigger details are
                            // shown but whose timeout isn't included. TimeOut is written in its
                            // default ToString form.
                            maxStateTimeRow.Add(TestNear.FrameList[i].TriggerSetting.IncludeTimeOut ? TestNear.FrameList[i].TriggerSetting.TimeOut.ToString() : "");
                        }
                        else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) maxStateTimeRow.Add("-");
                        line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                    }
                    RA_inputData.Add(maxStateTimeRow);
                    #endregion

                    #region  Trigger Termination Type Row
                    List<string> terminationTypeRow = new List<string>() { };
                    terminationTypeRow.Clear();
                    terminationTypeRow.Add("Trigger Termination Type");
                    line = 0;
                    for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                    {
                        if (TestNear.FrameList[i].Test_Settings.State_Group.Trigger_Details)
                        {
                            // The cell text comes from the GetDescription extension on the
                            // termination type value.
                            terminationTypeRow.Add(TestNear.FrameList[i].TriggerSetting.StateTerminationType.GetDescription());
                        }
                        else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) terminationTypeRow.Add("-");
                        line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                    }
                    RA_inputData.Add(terminationTypeRow);
                    #endregion

                    #region  Trigger Logic Row
                    List<string> triggerLogicRow = new List<string>() { };
                    triggerLogicRow.Clear();
                    triggerLogicRow.Add("Trigger Logic");
                    line = 0;
                    for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                    {
                        if (TestNear.FrameList[i].Test_Settings.State_Group.Trigger_Details)
                        {
                            // A state with trigger details but no binary trigger gets a single
                            // non-breaking space instead of its Logic, so the cell looks blank but
                            // is not an empty string.
                            triggerLogicRow.Add(!TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger ? "\u00A0" : TestNear.FrameList[i].TriggerSetting.Logic.ToString());
                        }
                        else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) triggerLogicRow.Add("-");
                        line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                    }
                    RA_inputData.Add(triggerLogicRow);
                    #endregion

                    #region  Binary input rows
                    // The binary input rows need at least one of the eight input contacts to
                    // target something other than NoTriggerListening. These reads assume
                    // ContactDataList has at least eight entries.
                    if (HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.NoTriggerListening ||
                        HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.NoTriggerListening
                       )
                    {
                        List<string> binaryInputRow = new List<string>() { };
                        binaryInputRow.Clear();
                        // One flag per input contact. A set flag adds that contact's line to the
                        // label cell and to each state cell built from trigger details, so those
                        // cells list the same contacts in the same order.
                        bool ShowBinaryInputTriggerC1 = false,
                            ShowBinaryInputTriggerC2 = false,
                            ShowBinaryInputTriggerC3 = false,
                            ShowBinaryInputTriggerC4 = false,
                            ShowBinaryInputTriggerC5 = false,
                            ShowBinaryInputTriggerC6 = false,
                            ShowBinaryInputTriggerC7 = false,
                            ShowBinaryInputTriggerC8 = false;
                        // The scan covers this table's checked states, counted as in the row
                        // loops.
                        line = 0;
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            // Flags only ever switch on: once one state sets a flag, it stays set.
                            // A contact is shown when it is listening and either the form shows _X
                            // conditions or this state's condition for it isn't _X. Unchecked
                            // frames in the window count too. Example: contact 3 listening,
                            // ShowBinaryInputTriggerWhenIsX false and _X in every scanned state
                            // leaves C3 out.
                            ShowBinaryInputTriggerC1 = ShowBinaryInputTriggerC1 || (HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[0] != TriggerConditions._X));
                            ShowBinaryInputTriggerC2 = ShowBinaryInputTriggerC2 || (HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[1] != TriggerConditions._X));
                            ShowBinaryInputTriggerC3 = ShowBinaryInputTriggerC3 || (HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[2] != TriggerConditions._X));
                            ShowBinaryInputTriggerC4 = ShowBinaryInputTriggerC4 || (HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[3] != TriggerConditions._X));
                            ShowBinaryInputTriggerC5 = ShowBinaryInputTriggerC5 || (HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[4] != TriggerConditions._X));
                            ShowBinaryInputTriggerC6 = ShowBinaryInputTriggerC6 || (HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[5] != TriggerConditions._X));
                            ShowBinaryInputTriggerC7 = ShowBinaryInputTriggerC7 || (HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[6] != TriggerConditions._X));
                            ShowBinaryInputTriggerC8 = ShowBinaryInputTriggerC8 || (HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.NoTriggerListening &&
                                (ReportForm.ShowBinaryInputTriggerWhenIsX || TestNear.FrameList[i].TriggerSetting.Conditions[7] != TriggerConditions._X));
                            // Stops the scan after this table's fourth checked state, so the flags
                            // reflect only this window.
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        // Label cell: the title wrapped in b tags, a blank line, then "Cn: label"
                        // for each flagged contact, each ending in a newline. The tags are part of
                        // the string passed on to the table helper.
                        var BinIn = "<b>Binary Input</b>\n\n" + (ShowBinaryInputTriggerC1 ?
                                    "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + "\n" : "") +
                                    (ShowBinaryInputTriggerC2 ?
                                    "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + "\n" : "") +
                                    (ShowBinaryInputTriggerC3 ?
                                    "C3: " + HardwareData.BinaryInputConfig.ContactDataList[2].Label + "\n" : "") +
                                    (ShowBinaryInputTriggerC4 ?
                                    "C4: " + HardwareData.BinaryInputConfig.ContactDataList[3].Label + "\n" : "") +
                                    (ShowBinaryInputTriggerC5 ?
                                    "C5: " + HardwareData.BinaryInputConfig.ContactDataList[4].Label + "\n" : "") +
                                    (ShowBinaryInputTriggerC6 ?
                                    "C6: " + HardwareData.BinaryInputConfig.ContactDataList[5].Label + "\n" : "") +
                                    (ShowBinaryInputTriggerC7 ?
                                    "C7: " + HardwareData.BinaryInputConfig.ContactDataList[6].Label + "\n" : "") +
                                    (ShowBinaryInputTriggerC8 ?
                                    "C8: " + HardwareData.BinaryInputConfig.ContactDataList[7].Label + "\n" : "");
                        // Removes the last newline. If no flag is set, the string ends in the two
                        // title newlines and only one of them is removed.
                        binaryInputRow.Add(BinIn.Substring(0, BinIn.Length - 1));
                        line = 0;
                        // State cells reuse BinIn and the flags fixed by the scan above.
                        for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                        {
                            if (TestNear.FrameList[i].Test_Settings.State_Group.Trigger_Details)
                            {
                                // For each shown contact the cell has the condition's
                                // GetDescription text when the state includes binary triggers and
                                // that condition isn't _X, otherwise "-". After two leading
                                // newlines the lines match the labels, because both use the same
                                // flags in the same order.
                                BinIn = "\n\n" + (ShowBinaryInputTriggerC1 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[0] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[0].GetDescription() : "-") + "\n" : "") +
                                    (ShowBinaryInputTriggerC2 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[1] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[1].GetDescription() : "-") + "\n" : "") +
                                    (ShowBinaryInputTriggerC3 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[2] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[2].GetDescription() : "-") + "\n" : "") +
                                    (ShowBinaryInputTriggerC4 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[3] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[3].GetDescription() : "-") + "\n" : "") +
                                    (ShowBinaryInputTriggerC5 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[4] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[4].GetDescription() : "-") + "\n" : "") +
                                    (ShowBinaryInputTriggerC6 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[5] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[5].GetDescription() : "-") + "\n" : "") +
                                    (ShowBinaryInputTriggerC7 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[6] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[6].GetDescription() : "-") + "\n" : "") +
                                    (ShowBinaryInputTriggerC8 ?
                                    (TestNear.FrameList[i].TriggerSetting.IncludeBinaryTrigger &&
                                    TestNear.FrameList[i].TriggerSetting.Conditions[7] != TriggerConditions._X ?
                                    TestNear.FrameList[i].TriggerSetting.Conditions[7].GetDescription() : "-") + "\n" : "");
                                // The trailing newline is removed as for the label; with no flags
                                // set, "\n\n" becomes "\n".
                                binaryInputRow.Add(BinIn.Substring(0, BinIn.Length - 1));
                            }
                            else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) binaryInputRow.Add("-");
                            line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                        }
                        // The binary input row sits between Trigger Logic and Delay After Tr.
                        // because of where it is added.
                        RA_inputData.Add(binaryInputRow);
                    }
                    #endregion

                    #region  Delay After Tr. Row
                    List<string> delayAfterTriggerRow = new List<string>() { };
                    delayAfterTriggerRow.Clear();
                    delayAfterTriggerRow.Add("Delay After Tr.");
                    line = 0;
                    for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                    {
                        if (TestNear.FrameList[i].Test_Settings.State_Group.Trigger_Details)
                        {
                            // DelayAfterTrigger in its default ToString form, with no unit added.
                            delayAfterTriggerRow.Add(TestNear.FrameList[i].TriggerSetting.DelayAfterTrigger.ToString());
                        }
                        else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) delayAfterTriggerRow.Add("-");
                        line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                    }
                    RA_inputData.Add(delayAfterTriggerRow);
                    #endregion

                    #region  Trigger Logic Minimum Time Row
                    List<string> logicMinimumTimeRow = new List<string>() { };
                    logicMinimumTimeRow.Clear();
                    logicMinimumTimeRow.Add("Trigger Logic Minimum Time");
                    line = 0;
                    for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                    {
                        if (TestNear.FrameList[i].Test_Settings.State_Group.Trigger_Details)
                        {
                            // TriggerLogicMinimumTime in its default ToString form.
                            logicMinimumTimeRow.Add(TestNear.FrameList[i].TriggerSetting.TriggerLogicMinimumTime.ToString());
                        }
                        else if (TestNear.FrameList[i].Test_Settings.State_Group._checked) logicMinimumTimeRow.Add("-");
                        line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                    }
                    RA_inputData.Add(logicMinimumTimeRow);
                    #endregion
                }
                #endregion

                #region comment
                // The comment row appears only when a state near counter has comment text. This
                // scan walks RowLimit positions from counter by index, checked or not, skips
                // positions past the end of the list, and stops at the first non-empty text.
                bool C_Text = false;
                for (int i = counter; i < counter + RowLimit && !C_Text; i++)
                {
                    if (i < TestNear.FrameList.Count())
                    {
                        // ToString on SText is called before the empty test, so SText must not be
                        // null.
                        C_Text = !string.IsNullOrEmpty(TestNear.FrameList[i].TriggerSetting.CommentForSpaceKey.SText.ToString());
                    }
                }
                if (C_Text)
                {
                    List<string> commentRow = new List<string>() { };
                    commentRow.Clear();
                    commentRow.Add("Comment");
                    line = 0;/*setting contecnt with selected fram data*/
                    for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                    {
                        // One cell per checked state, as in the header row.
                        if (line < RowLimit && TestNear.FrameList[i].Test_Settings.State_Group._checked)
                        {
                            // The text is written as is, and a checked state without a comment
                            // gets an empty cell, so the row has as many cells as the header.
                            commentRow.Add(TestNear.FrameList[i].TriggerSetting.CommentForSpaceKey.SText.ToString());
                        }
                        line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                    }
                    RA_inputData.Add(commentRow);
                }
                #endregion

                #region Column Width
                // Widths restart for each table, so a table with fewer states gets a shorter
                // array.
                ColumnWidth.Clear();
                // 150 is for the label column, and each state column gets -150. The values go to
                // the table helper as given.
                ColumnWidth.Add(150);
                line = 0;
                // This is the last loop to reset line, so when it ends line holds this table's
                // checked-state count, which the counter advance and the break test below use.
                for (int i = counter; i < TestNear.FrameList.Count() && line < RowLimit; i++)
                {
                    // Same test as the header row, so the array has exactly one entry per header
                    // cell.
                    if (line < RowLimit && TestNear.FrameList[i].Test_Settings.State_Group._checked)
                    {
                        ColumnWidth.Add(-150);
                    }
                    line += TestNear.FrameList[i].Test_Settings.State_Group._checked ? 1 : 0;
                }
                #endregion

                // در مرحله ی زیر همه ی جدول رابسته و در متغییر جدول مجازی ذخیره میکنیم
                if (RA_inputData.Count > 0)
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, ColumnWidth.ToArray()));

                //الگوریتم ثبت داده های همه ی حالت به جدول مجازی در مرحله ی بالا انجام شده
                RA_inputData.Clear();

                // The next table starts after the last frame this one scanned: its line-th
                // checked state, past any unchecked frames among them.
                for (int shown = 0; shown < line; counter++) shown += TestNear.FrameList[counter].Test_Settings.State_Group._checked ? 1 : 0;

                // در مرحله ی زیر بعد از ساخت جدول و خالی شدن متغییر جدول مجازی 
                // اگر شرط خط کوچکتر از حالت ادرس دهی جدول های فوق باشد حلقه تمام و از
                //حلقه فو بیرون میرویم
                if (line < RowLimit)
                    break;
            }


        }
    }
}
