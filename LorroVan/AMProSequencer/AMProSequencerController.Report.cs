/*
 * Builds the ramp and transient sections of a sequencer report by appending headings, tables,
 * images and raw HTML through Add_Data_To_Array, so the report shows them in call order. A section
 * is written only when two flags are both set: the report-wide flag on ReportForm.Test_Settings
 * and the matching flag on the frame's own Test_Settings. Table rows are gathered in the shared
 * RA_inputData list, which each section clears and refills just before its table call. RA_counter1
 * to RA_counter4 go by reference into every heading call, so numbering carries across sections.
 * Ramp output covers StepRamp frames in TestNear.FrameList; transient output covers Transient
 * frames and hands off to the table, impedance-view and signal-view helpers, which read image
 * files from ImagePath named with the zero-based frame index.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using MySystem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Properties

        #endregion Properties

        #region Methods

        #region private methods

        /// <summary>
        /// Ramp details
        /// </summary>
        private void ___ReportForm_Test_Settings_Type_Details_Ramp_Details()
        {
            // A first pass over the frames only decides whether any StepRamp frame has ramp
            // details checked, so the H3 "Ramp Details" heading is written once and only when at
            // least one frame will add content under it.
            bool DataExist = false;
            for (int j = 0; j < TestNear.FrameList.Count; j++)
                if (TestNear.FrameList[j].Type == FrameType.StepRamp || TestNear.FrameList[j].Type == FrameType.StepRamp)
                    if (TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details._checked)
                    {
                        // One qualifying frame is enough, so the scan stops at the first match.
                        DataExist = true;
                        break;
                    }
            // With an empty FrameList or no checked StepRamp frame, this method appends nothing to
            // the report.
            if (DataExist)
            {
                this.Add_Data_To_Array(Utilities.ReportAddHeader("Ramp Details: ", LevelIncludeNumber.H3, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // The second pass repeats the same frame filter as the first, so exactly the
                // frames that justified the heading produce subsections, each labelled with its
                // one-based position j + 1.
                for (int j = 0; j < TestNear.FrameList.Count; j++)
                    if (TestNear.FrameList[j].Type == FrameType.StepRamp || TestNear.FrameList[j].Type == FrameType.StepRamp)
                        if (TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details._checked)
                        {
                            // Time Setting needs both the report-level and the frame-level
                            // Time_Setting flags; the same double check guards every later
                            // subsection except Current Values.
                            if (this.ReportForm.Test_Settings.Type_Details.Ramp_Details.Time_Setting && TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details.Time_Setting)
                            {
                                // RA_inputData is shared by every table in this file, so it is
                                // cleared here before this section's rows are built.
                                RA_inputData.Clear();
                                RA_inputData.Add(new List<string>() { "Step Time:", TestNear.FrameList[j].FragDelta.RampTime+"", "", "" });
                                // The second row always has four cells. The "Reset Time" pair is
                                // filled only when reset is enabled, otherwise it is left as two
                                // empty strings, so the borderless table keeps a fixed 4-column
                                // shape matching the four widths below.
                                if (TestNear.FrameList[j].FragReset.EnableResetTime)
                                    RA_inputData.Add(new List<string>() { "Enable Reset:", TestNear.FrameList[j].FragReset.EnableResetTime+"", "Reset Time:", TestNear.FrameList[j].FragReset.RampTime+"" });
                                else
                                    RA_inputData.Add(new List<string>() { "Enable Reset:", TestNear.FrameList[j].FragReset.EnableResetTime+"", "", "" });
                                // Headings are added before their tables, and every heading call
                                // shares the ref counters, so moving or removing a heading call
                                // changes the numbering of all headings after it.
                                this.Add_Data_To_Array(Utilities.ReportAddHeader("Time Setting: State " + (j + 1).ToString() , LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                this.Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 100, 150, 100, 150 }));
                            }
                            // Start values come from a different fragment depending on test state:
                            // FragCopy while a test is running or results are ready, FragMain
                            // otherwise.
                            if (this.ReportForm.Test_Settings.Type_Details.Ramp_Details.Start_Values && TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details.Start_Values)
                            {
                                DataView dv = null;
                                if (IsResultReady || IsTestRunning)
                                    dv = TestNear.FrameList[j].FragCopy.DvDetail;
                                else
                                    dv = TestNear.FrameList[j].FragMain.DvDetail;
                                RA_inputData.Clear();
                                RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });
                                // RowsNumber counts the rows whose signal text contains an
                                // uppercase "V" (string.Contains is ordinal and case-sensitive).
                                // For signals V1, V2, V3, I1, I2 it ends at 3. The count is passed
                                // to the grid-style table call.
                                int RowsNumber = 0;
                                // Each DataView row becomes one table row of signal, Scale, phase
                                // and frequency, read by column name from FragDTBLColumn, under
                                // the fixed header row added just above.
                                for (int k = 0; k < dv.Count; k++)
                                {
                                    RowsNumber += dv[k][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                                    RA_inputData.Add(new List<string>() { dv[k][FragDTBLColumn.colSignal.ToString()].ToString(), dv[k][FragDTBLColumn.Scale.ToString()].ToString(), dv[k][FragDTBLColumn.colPhase.ToString()].ToString(), dv[k][FragDTBLColumn.colFrequency.ToString()].ToString() });
                                }
                                this.Add_Data_To_Array(Utilities.ReportAddHeader("Start Values: State " + (j + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                // The width array has one entry per column, 120 for the signal
                                // name and -80 for each of the three value columns; this same
                                // four-entry layout is used by every values table in this method.
                                this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, RowsNumber, new int[] { 120, -80, -80, -80 }));
                            }
                            // Step values are read from FragDelta, the same fragment that supplies
                            // the step ramp time.
                            if (TestNear.FrameList[j].Type == FrameType.StepRamp)
                                if (this.ReportForm.Test_Settings.Type_Details.Ramp_Details.Step_Values && TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details.Step_Values)
                                {
                                    DataView dv = TestNear.FrameList[j].FragDelta.DvDetail;
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });
                                    int RowsNumber = 0;
                                    for (int k = 0; k < dv.Count; k++)
                                    {
                                        RowsNumber += dv[k][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                                        RA_inputData.Add(new List<string>() { dv[k][FragDTBLColumn.colSignal.ToString()].ToString(), dv[k][FragDTBLColumn.Scale.ToString()].ToString(), dv[k][FragDTBLColumn.colPhase.ToString()].ToString(), dv[k][FragDTBLColumn.colFrequency.ToString()].ToString() });
                                    }
                                    this.Add_Data_To_Array(Utilities.ReportAddHeader("Step Values: State " + (j + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, RowsNumber, new int[] { 120, -80, -80, -80 }));
                                }
                            // Final values are read from FragFinal, and the row layout and V-row
                            // count are built as for start values.
                            if (this.ReportForm.Test_Settings.Type_Details.Ramp_Details.Final_Values && TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details.Final_Values)
                            {
                                DataView dv = TestNear.FrameList[j].FragFinal.DvDetail;
                                RA_inputData.Clear();
                                RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });
                                int RowsNumber = 0;
                                for (int k = 0; k < dv.Count; k++)
                                {
                                    RowsNumber += dv[k][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                                    RA_inputData.Add(new List<string>() { dv[k][FragDTBLColumn.colSignal.ToString()].ToString(), dv[k][FragDTBLColumn.Scale.ToString()].ToString(), dv[k][FragDTBLColumn.colPhase.ToString()].ToString(), dv[k][FragDTBLColumn.colFrequency.ToString()].ToString() });
                                }
                                this.Add_Data_To_Array(Utilities.ReportAddHeader("Final Values: State " + (j + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, RowsNumber, new int[] { 120, -80, -80, -80 }));
                            }

                            // Reset values are read from FragReset, the fragment whose
                            // EnableResetTime and RampTime also appear in the time and settings
                            // tables.
                            if (TestNear.FrameList[j].Type == FrameType.StepRamp)
                                if (this.ReportForm.Test_Settings.Type_Details.Ramp_Details.Reset_Values && TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details.Reset_Values)
                                {
                                    DataView dv = TestNear.FrameList[j].FragReset.DvDetail;
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });
                                    int RowsNumber = 0;
                                    for (int k = 0; k < dv.Count; k++)
                                    {
                                        RowsNumber += dv[k][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                                        RA_inputData.Add(new List<string>() { dv[k][FragDTBLColumn.colSignal.ToString()].ToString(), dv[k][FragDTBLColumn.Scale.ToString()].ToString(), dv[k][FragDTBLColumn.colPhase.ToString()].ToString(), dv[k][FragDTBLColumn.colFrequency.ToString()].ToString() });
                                    }
                                    this.Add_Data_To_Array(Utilities.ReportAddHeader("Reset Values: State " + (j + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, RowsNumber, new int[] { 120, -80, -80, -80 }));
                                }

                            // Offset values are read from FragOffset, built the same way as the
                            // other value tables.
                            if (this.ReportForm.Test_Settings.Type_Details.Ramp_Details.Offset_Values && TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details.Offset_Values)
                            {
                                DataView dv = TestNear.FrameList[j].FragOffset.DvDetail;
                                RA_inputData.Clear();
                                RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });
                                int RowsNumber = 0;
                                for (int k = 0; k < dv.Count; k++)
                                {
                                    RowsNumber += dv[k][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                                    RA_inputData.Add(new List<string>() { dv[k][FragDTBLColumn.colSignal.ToString()].ToString(), dv[k][FragDTBLColumn.Scale.ToString()].ToString(), dv[k][FragDTBLColumn.colPhase.ToString()].ToString(), dv[k][FragDTBLColumn.colFrequency.ToString()].ToString() });
                                }
                                this.Add_Data_To_Array(Utilities.ReportAddHeader("Offset Values: State " + (j + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, RowsNumber, new int[] { 120, -80, -80, -80 }));
                            }
                            // Current Values is gated differently: the report-level flag first,
                            // then whether a test is running or results are ready, and only then
                            // the frame flag. With no test activity the section is skipped even
                            // when both flags are set.
                            if (this.ReportForm.Test_Settings.Type_Details.Ramp_Details.Current_Values)
                                if (IsTestRunning || IsResultReady)
                                {
                                    if (TestNear.FrameList[j].Test_Settings.Type_Details.Ramp_Details.Current_Values)
                                    {
                                        // In these states current values are read from FragMain,
                                        // while Start Values switches to FragCopy at the same
                                        // time.
                                        DataView dv = TestNear.FrameList[j].FragMain.DvDetail;
                                        RA_inputData.Clear();
                                        RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Frequency" });
                                        int RowsNumber = 0;
                                        for (int k = 0; k < dv.Count; k++)
                                        {
                                            RowsNumber += dv[k][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                                            RA_inputData.Add(new List<string>() { dv[k][FragDTBLColumn.colSignal.ToString()].ToString(), dv[k][FragDTBLColumn.Scale.ToString()].ToString(), dv[k][FragDTBLColumn.colPhase.ToString()].ToString(), dv[k][FragDTBLColumn.colFrequency.ToString()].ToString() });
                                        }
                                        this.Add_Data_To_Array(Utilities.ReportAddHeader("Current Values: State " + (j + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                        this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, RowsNumber, new int[] { 120, -80, -80, -80 }));
                                    }
                                }
                            // Ramp Settings has no option flag, so every StepRamp frame that
                            // reaches this point gets this table.
                            if (TestNear.FrameList[j].Type == FrameType.StepRamp)
                            {
                                RA_inputData.Clear();
                                // Unlike the Time Setting table, which concatenates RampTime with
                                // an empty string, these rows format the ramp times through
                                // ToString(false, false, true), so the two tables can render the
                                // same value differently.
                                RA_inputData.Add(new List<string>() { "Step Time:", TestNear.FrameList[j].FragDelta.RampTime.ToString(false,false,true) });
                                RA_inputData.Add(new List<string>() { "Enable Reset:", TestNear.FrameList[j].FragReset.EnableResetTime.ToString() });
                                RA_inputData.Add(new List<string>() { "Reset Time:", TestNear.FrameList[j].FragReset.RampTime.ToString(false, false, true) });
                                // The ramp type is shown through GetDescription on the FragDelta
                                // RampType value.
                                RA_inputData.Add(new List<string>() { "Ramp Type:", TestNear.FrameList[j].FragDelta.RampType.GetDescription() });
                                this.Add_Data_To_Array(Utilities.ReportAddHeader("Ramp Settings: State " + (j + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                // This is a two-column label/value table, so its width array has
                                // exactly two entries.
                                this.Add_Data_To_Array(Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 120, -80 }));
                            }
                        }
            }
        }

        /// <summary>
        /// Transient Details
        /// </summary>
        private void ___ReportForm_Test_Settings_Type_Details_Transient_Details()
        {
            // Unlike the ramp method, this runs in a single pass. DataExist makes the H3
            // "Transient Details" heading appear just before the first qualifying frame, and never
            // if no Transient frame has details checked.
            bool DataExist = false;
            for (int fn = 0; fn < this.TestNear.FrameList.Count; fn++)
                if (this.TestNear.FrameList[fn].Type == FrameType.Transient && this.TestNear.FrameList[fn].Test_Settings.Type_Details.Transient_Details._checked)
                {
                    if (!DataExist)
                        this.Add_Data_To_Array(Utilities.ReportAddHeader("Transient Details: ", LevelIncludeNumber.H3, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    // After the first match the flag stays true, so later frames add only their
                    // own H4 heading and subsections.
                    DataExist = true;
                    // Each qualifying frame gets an H4 heading using its one-based number, while
                    // the helpers below receive the zero-based index fn.
                    this.Add_Data_To_Array(Utilities.ReportAddHeader("Transient: State " + (fn + 1).ToString(), LevelIncludeNumber.H4, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    if (this.ReportForm.Test_Settings.Type_Details.Transient_Details.Table && this.TestNear.FrameList[fn].Test_Settings.Type_Details.Transient_Details.Table)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader("Table", LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // The table helper adds its own H5 "Transient: State n" heading, so this
                        // path writes two H5 headings in a row before the table.
                        ___ReportForm_Test_Settings_Type_Details_Transient_Details_Table(fn);
                    }
                    if (this.ReportForm.Test_Settings.Type_Details.Transient_Details.Impedance_View && this.TestNear.FrameList[fn].Test_Settings.Type_Details.Transient_Details.Impedance_View)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader("Impedance View", LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // The impedance helper adds output only if the exported image file for
                        // frame fn exists, so this "Impedance View" heading can be left with
                        // nothing under it.
                        ___ReportForm_Test_Settings_Type_Details_Transient_Details_Impedance_View(fn);
                    }
                    if (this.ReportForm.Test_Settings.Type_Details.Transient_Details.Signal_View && this.TestNear.FrameList[fn].Test_Settings.Type_Details.Transient_Details.Signal_View)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // The extension uses the zero-based index. For fn = 0 the signal-view
                        // files carry the suffix "Transient(0)", while the heading above reads
                        // "State 1".
                        ___ReportForm_Signal_View("Transient(" + fn.ToString() + ")");
                    }
                }
        }

        /// <summary>
        /// Transient Details Table
        /// </summary>
        private void ___ReportForm_Test_Settings_Type_Details_Transient_Details_Table(int FrameNumber)
        {
            // FrameNumber is zero-based; the heading shows FrameNumber + 1.
            this.Add_Data_To_Array(Utilities.ReportAddHeader("Transient: State " + (FrameNumber + 1).ToString(), LevelIncludeNumber.H5, this.ReportForm.ReportDocumentSettings.ReportIncludeNumber, this.ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
            // Rows come from the frame's OriginalComtrade analog-signal table, and cells are read
            // by position. The table therefore needs at least eight columns in the order of the
            // header row below.
            DataTable dtSource = TestNear.FrameList[FrameNumber].OriginalComtrade.DTBLAnalogSignal;
            RA_inputData.Clear();
            // Eight header cells match the eight cells per data row and the eight entries of the
            // width array at the end.
            RA_inputData.Add(new List<string>() { "Signal", "Chanel", "Scale", "Min", "Max", "Prim. factor", "Sec. factor", "PS" });
            for (int j = 0; j < dtSource.Rows.Count; j++)
            {
                bool IsActive = false;
                // Row position decides which hardware channel governs it. Rows 0 to 5 map to
                // voltage ChannelsForSoftware[0..5], and later rows map to current channels from
                // index 0. For example, row 7 checks current channel 1. The current list must
                // therefore hold at least as many entries as rows beyond the sixth.
                if (j < 6)
                    IsActive = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[j].Active;
                else
                    IsActive = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[j - 6].Active;
                // Rows for inactive output channels are left out, so the report lists only active
                // ones and the table can shrink to just the header.
                if (IsActive)
                    RA_inputData.Add(new List<string>() { dtSource.Rows[j][0].ToString(), dtSource.Rows[j][1].ToString(), dtSource.Rows[j][2].ToString(), dtSource.Rows[j][3].ToString(), dtSource.Rows[j][4].ToString(), dtSource.Rows[j][5].ToString(), dtSource.Rows[j][6].ToString(), dtSource.Rows[j][7].ToString() });
            }
            // Zero is passed where the ramp tables pass their V-row count, and the width array
            // mixes positive and negative entries per column.
            this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, 0, new int[] {120, 80, -80, -80, -80, -100, -80, 80 }));
        }

        /// <summary>
        /// Transient Details Impedance View
        /// </summary>
        private void ___ReportForm_Test_Settings_Type_Details_Transient_Details_Impedance_View(int FrameNumber)
        {
            // The file name here has a space before the parenthesis ("ImpedanceViewTransient
            // (0)"), unlike the signal-view names. ImagePath is joined by plain concatenation with
            // no separator added. If the file is missing, neither the image nor the legend is
            // written.
            if (File.Exists(this.ImagePath + "ImpedanceViewTransient (" + FrameNumber.ToString() + ")." + ReportForm.ReportDocumentSettings.ImageType))
            {
                this.Add_Data_To_Array(Utilities.ReportAddImage(this.ImagePath + "ImpedanceViewTransient (" + FrameNumber.ToString() + ")." + ReportForm.ReportDocumentSettings.ImageType, this.ReportForm.ReportDocumentSettings.CharacteristicImageWidth));
                // A fixed HTML legend follows the image, pairing six colour swatches with the loop
                // labels ZL1E to ZL3L1.
                this.Add_Data_To_Array(@"
<table style='font-family:arial; font-size: 10px;'>
<tr>
<td style='width:10px; background-color: red;'></td><td style='padding:0px 1px;'>ZL1E</td>
<td style='width:10px; background-color: Green;'></td><td style='padding:0px 1px;'>ZL2E</td>
<td style='width:10px; background-color: Blue;'></td><td style='padding:0px 1px;'>ZL3E</td>
<td style='width:10px; background-color: Fuchsia;'></td><td style='padding:0px 1px;'>ZL1L2</td>
<td style='width:10px; background-color: Maroon;'></td><td style='padding:0px 1px;'>ZL2L3</td>
<td style='width:10px; background-color: Gray;'></td><td style='padding:0px 1px;'>ZL3L1</td>
</tr>
</table>");
            }
        }

        /// <summary>
        /// Signal View
        /// </summary>
        private void ___ReportForm_Signal_View(string extention)
        {
            // Signal-view images are added without checking that the files exist. The main image
            // comes first, then the per-graph images, then the digital image, all sized by
            // SignalViewImageWidth.
            this.Add_Data_To_Array(Utilities.ReportAddImage(this.ImagePath + "SignalViewMain" + extention + "." + ReportForm.ReportDocumentSettings.ImageType, this.ReportForm.ReportDocumentSettings.SignalViewImageWidth));
            // Only graphs marked visible in SignalViewData.ZedgraphData contribute an image, each
            // named by its ZgcName plus the extension. This list is not per frame, so the same
            // visibility applies to every frame that calls this.
            for (int j = 0; j < SignalViewData.ZedgraphData.Count; j++)
                if (SignalViewData.ZedgraphData[j].Visibility)
                    this.Add_Data_To_Array(Utilities.ReportAddImage(this.ImagePath + "SignalView" + SignalViewData.ZedgraphData[j].ZgcName + extention + "." + ReportForm.ReportDocumentSettings.ImageType, this.ReportForm.ReportDocumentSettings.SignalViewImageWidth));
            // The digital-signal image is always appended last, and its name is built with the
            // "SignalViewDigitall" prefix.
            this.Add_Data_To_Array(Utilities.ReportAddImage(this.ImagePath + "SignalViewDigitall" + extention + "." + ReportForm.ReportDocumentSettings.ImageType, this.ReportForm.ReportDocumentSettings.SignalViewImageWidth));
        }
        #endregion private methods

        #endregion Methods
    }
}
