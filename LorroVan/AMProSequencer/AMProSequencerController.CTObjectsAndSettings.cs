/*
 * Builds the CT test report sections as markup strings: the test object section, and the per-test
 * calculation and state-setting blocks. Each block fills the shared RA_inputData row list, passes
 * it to a Utilities table builder and appends the returned string to a report element's Value or
 * Test_Setting. RA_counter1 to RA_counter4 are passed by ref to every ReportAddHeader call, so the
 * order of header calls across these methods decides the shared heading state. RA_inputData is
 * cleared before each new table because every builder receives the whole list. All values come
 * from TestTemplate.CTtest and are formatted by Utilities.ToContentString with GlobalSetting and
 * IsRelative.
 */
using QuareLia;
using QuareLia.DataManager;
using LorroVan.Master;
using System;
using System.Collections.Generic;
using QuareLia.DataManager.SequencerReport;
using QuareLia.ComponentModel;
using System.Drawing;
using Ionic.Zip;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Generate Report

        /// <summary>
        /// Returns a new element whose Value holds, in order: a tested-by table, an identification
        /// table, a test setting table, a borderless nominal value table, and a test conditions
        /// table. Only the nominal value and test conditions tables vary, depending on the object's
        /// core type, class and ISResistance flag.
        /// </summary>
        private TestObjectReportElement AddToReportCTTest_TestObjects()
        {
            // A fresh element is created on each call, so Value starts empty and the += calls
            // below build it up in document order.
            var report = new TestObjectReportElement();

            // The RA_counter fields are passed by ref, so this header changes the shared counter
            // state seen by the later headers here and by those in ___Calculation and
            // ___Test_Setting.
            report.Value += Utilities.ReportAddHeader("Tested By: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            // Clearing is required because RA_inputData is shared with every other report method,
            // and stale rows would otherwise be printed at the top of this table.
            RA_inputData.Clear();

            // The first row holds the column titles and the second holds the values. The
            // RowHeader1 builder gets both rows, so the order of the two Add calls matters.
            RA_inputData.Add(new List<string> { "Date", "Tested By", "Approved By" });
            // The date is rendered with ToShortDateString, so its format follows the current
            // culture rather than GlobalSetting.
            RA_inputData.Add(new List<string> { TestTemplate.CTtest.TestObject.TestDateTime.ToShortDateString(),
                TestTemplate.CTtest.TestObject.TestedBy, TestTemplate.CTtest.TestObject.ApprovedBy });

            // The width array needs one entry per column: here there are three entries for the
            // Date, Tested By and Approved By columns.
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -150, 80, 80 });

            #region table 2            

            RA_inputData.Clear();

            // There are twelve identification columns, and the width array in the call that
            // renders this table has twelve matching entries. A column added here needs a matching
            // value below and another width entry.
            RA_inputData.Add(new List<string>{"Company", "Country", "Station", "Manufacturer", "Type", "CT Serial Number", "Feeder/Bay", "Phase",
                "IEC-ID", "Core number", "Tap", "Additional Data" });

            // The values must stay in the same order as the twelve titles above, because cells are
            // matched to titles by position only.
            RA_inputData.Add(new List<string> { TestTemplate.CTtest.TestObject.Company,
                TestTemplate.CTtest.TestObject.Country,
                TestTemplate.CTtest.TestObject.Station,
                TestTemplate.CTtest.TestObject.Manufacturer,
                TestTemplate.CTtest.TestObject.Type,
                TestTemplate.CTtest.TestObject.CTSerialNumber,
                TestTemplate.CTtest.TestObject.Feeder_Bay,
                TestTemplate.CTtest.TestObject.Phase,
                TestTemplate.CTtest.TestObject.IEC_ID,
                TestTemplate.CTtest.TestObject.Core_number,
                TestTemplate.CTtest.TestObject.Tap,
                TestTemplate.CTtest.TestObject.Additional_Data});

            // All twelve widths are equal, so adding or removing a column only requires changing
            // the entry count.
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
               RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, -80, -80, -80, -80, -80, -80 });

            #endregion

            // This header goes straight onto Value with no table between it and the identification
            // table above.
            report.Value += Utilities.ReportAddHeader("Test Setting: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            RA_inputData.Clear();

            RA_inputData.Add(new List<string>
                {
                    "Core Type",
                    "Class",
                    "Class Multiplier",
                    "Applied Standard"
                });

            // Enum fields are shown through GetDescription and the numeric class multiplier
            // through ToContentString, which keeps the four cells aligned with the four titles
            // above.
            RA_inputData.Add(new List<string>
                {
                    TestTemplate.CTtest.TestObject.CoreType.GetDescription(),
                    TestTemplate.CTtest.TestObject.TestSettingClass.GetDescription(),
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.ClassMultiplier, FormatTypes.Manual,GlobalSetting,IsRelative),
                    TestTemplate.CTtest.TestObject.AppliedStandard.GetDescription()
                });

            // Four widths for four columns. Only the Class Multiplier column has a negative width
            // here, unlike the text columns beside it.
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { 80, 80, -80, 80 });

            // The nominal value table below has five cells per row. The third cell is always
            // empty, acting as a gap between the left label/value pair and the right one.
            report.Value += Utilities.ReportAddHeader("Nominal Value: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();

            // CoreType is tested first, so a Measuring core uses this branch whatever its class.
            // For example, a Measuring core with class _PS gets the Fs row here, not the knee
            // point rows of the next branch. Non-measuring cores reach this branch only with class
            // _8P or _9PSmall.
            if (TestTemplate.CTtest.TestObject.CoreType == CoreTypes.Measuring ||
                TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._8P ||
                TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._9PSmall)
            {
                #region AccurancyLimitFactor

                // Rows built here carry a right-hand label/value pair only in the first two rows.
                // The later rows pad the right pair with empty strings so that every row keeps
                // five cells.
                RA_inputData.Add(new List<string>{"Primary Current:",
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.PrimaryCurrent, FormatTypes.CL_Current,GlobalSetting,IsRelative),
                    "",
                    "Actual Burden:",
                       Utilities.ToContentString(TestTemplate.CTtest.TestObject.ActualBurden, FormatTypes.CL_Burden,GlobalSetting,IsRelative)
                    });

                RA_inputData.Add(new List<string>{"Secondary Current:",
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.SecondaryCurrent,FormatTypes.CL_Current,GlobalSetting,IsRelative),
                    "",
                    "Ambient Temperature:",
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.AmbientTemperature,FormatTypes.CL_Exc_Angle,GlobalSetting,IsRelative)
                    });

                // Frequency, Burden and Max Rct fill only the left pair, and their right two cells
                // stay empty.
                RA_inputData.Add(new List<string> { "Frequency:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Frequency_TestObject, FormatTypes.Frequency,GlobalSetting,IsRelative), "", "", "" });
                RA_inputData.Add(new List<string> { "Burden:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Burden, FormatTypes.CL_Burden,GlobalSetting,IsRelative), "", "", "" });
                RA_inputData.Add(new List<string> { "Max Rct:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.MaxRct, FormatTypes.E_Rct,GlobalSetting,IsRelative), "", "", "" });

                // The ALF/Fs choice repeats the class test from the outer condition. _8P and
                // _9PSmall show ALF, while a Measuring core of any other class shows Fs.
                if (TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._8P ||
                    TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._9PSmall)
                {
                    RA_inputData.Add(new List<string> { "ALF:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.ALF, FormatTypes.Manual,GlobalSetting,IsRelative), "", "", "" });
                }
                else
                {
                    // Reached only for a Measuring core whose class is neither _8P nor _9PSmall.
                    RA_inputData.Add(new List<string> { "Fs:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Fs, FormatTypes.Manual,GlobalSetting,IsRelative), "", "", "" });
                }

                // Cos(phi) is the last row in this branch, and its right pair stays empty.
                RA_inputData.Add(new List<string> { "Cos(phi):", Utilities.ToContentString(TestTemplate.CTtest.TestObject.CosPhi, FormatTypes.Manual,GlobalSetting,IsRelative), "", "", "" });

                #endregion
            }
            else if (TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._PS ||
                TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.X_or_PX)
            {
                // The _PS and X_or_PX classes replace ALF/Fs with knee point e.m.f and exciting
                // current, which are placed in the right-hand pair of the first two rows.
                RA_inputData.Add(new List<string> { "Primary Current:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.PrimaryCurrent, FormatTypes.CL_Current,GlobalSetting,IsRelative), "",
                    "Knee Point e.m.f (Ek):",
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.KneePoint_e_m_f, FormatTypes.CL_Calc_Measure_Voltage,GlobalSetting,IsRelative) });

                RA_inputData.Add(new List<string> { "Secondary Current:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.SecondaryCurrent,FormatTypes.CL_Current,GlobalSetting,IsRelative), "",
                    "Exciting Current (Ie):",
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.ExcitingCurrent, FormatTypes.CL_Current,GlobalSetting,IsRelative) });

                RA_inputData.Add(new List<string> { "Frequency:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Frequency_TestObject, FormatTypes.Frequency,GlobalSetting,IsRelative), "",
                     "Actual Burden:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.ActualBurden, FormatTypes.CL_Burden,GlobalSetting,IsRelative) });

                RA_inputData.Add(new List<string> { "Burden:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Burden, FormatTypes.CL_Burden,GlobalSetting,IsRelative), "",
                     "Ambient Temperature:",
                     Utilities.ToContentString(TestTemplate.CTtest.TestObject.AmbientTemperature, FormatTypes.CL_Exc_Angle,GlobalSetting,IsRelative) });

                // From Max Rct on, the right pair is padded with empty strings, as in the first
                // branch.
                RA_inputData.Add(new List<string>{"Max Rct:",
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.MaxRct,FormatTypes.E_Rct,GlobalSetting,IsRelative),
                    "", "", "" });

                RA_inputData.Add(new List<string> { "Cos(phi):", Utilities.ToContentString(TestTemplate.CTtest.TestObject.CosPhi,FormatTypes.Manual,GlobalSetting,IsRelative), "", "", "" });
            }
            else
            {
                // Every remaining class, including _Tpe, _Tps and TPX and any class not tested
                // above, lands here. All eight rows fill both pairs, adding the time constants Ts
                // and Tp, Duty, t1, t2, Tfr, Kssc and Ktd.
                RA_inputData.Add(new List<string> { "Primary Current:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.PrimaryCurrent, FormatTypes.CL_Current, GlobalSetting, IsRelative), "", "Actual Burden:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.ActualBurden, FormatTypes.CL_Burden, GlobalSetting, IsRelative) });
                RA_inputData.Add(new List<string> { "Secondary Current:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.SecondaryCurrent, FormatTypes.CL_Current, GlobalSetting, IsRelative), "", "Ts:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Ts, FormatTypes.Time, GlobalSetting, IsRelative) });
                RA_inputData.Add(new List<string> { "Frequency:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Frequency_TestObject, FormatTypes.Frequency, GlobalSetting, IsRelative), "", "Tp:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Tp, FormatTypes.Time, GlobalSetting, IsRelative) });
                // The Burden field appears under the label "Rb:" in this branch, whereas the other
                // branches label it "Burden:". Duty is an enum, so it goes through GetDescription
                // instead of ToContentString.
                RA_inputData.Add(new List<string> { "Rb:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Burden, FormatTypes.CL_Burden, GlobalSetting, IsRelative), "", "Duty:", TestTemplate.CTtest.TestObject.Duty.GetDescription() });
                RA_inputData.Add(new List<string> { "Max Rct:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.MaxRct, FormatTypes.E_Rct, GlobalSetting, IsRelative), "", "t1:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.t1, FormatTypes.Time, GlobalSetting, IsRelative) });
                RA_inputData.Add(new List<string> { "Kssc:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Kssc, FormatTypes.Manual, GlobalSetting, IsRelative), "", "t2:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.t2, FormatTypes.Time, GlobalSetting, IsRelative) });
                RA_inputData.Add(new List<string> { "Ktd:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Ktd, FormatTypes.Manual, GlobalSetting, IsRelative), "", "Tfr:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.Tfr, FormatTypes.Time, GlobalSetting, IsRelative) });
                RA_inputData.Add(new List<string> { "Cos(phi):", Utilities.ToContentString(TestTemplate.CTtest.TestObject.CosPhi, FormatTypes.Manual, GlobalSetting, IsRelative), "", "Ambient Temperature:", Utilities.ToContentString(TestTemplate.CTtest.TestObject.AmbientTemperature, FormatTypes.CL_Exc_Angle, GlobalSetting, IsRelative) });
            }

            // A borderless table with five widths, one per cell. The narrow third entry belongs to
            // the empty spacer column. The leading true is shared by all three branches, since
            // they all reach this single call.
            report.Value += Utilities.ReportAddTable_NoBorder(true, RA_inputData, new int[] { 120, -70, -30, 125, -70 });            

            // The test conditions table is built in one of two forms depending on ISResistance.
            // Both forms have four columns and use the same widths.
            report.Value += Utilities.ReportAddHeader("Test Conditions: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            RA_inputData.Clear();

            // When ISResistance is true, the third column shows the manufacturer resistance at
            // reference temperature instead of the winding temperature. Reference Temp. also moves
            // to the second column.
            if (TestTemplate.CTtest.TestObject.ISResistance)
            {
                // The titles must keep the same column order as the value row in this branch,
                // because the table matches cells to titles by position.
                RA_inputData.Add(new List<string>
                {
                    "Winding Material",
                    "Reference Temp.",                    
                    "R Man.(Ref.Temp.)",
                    "Correction Factor",
                });

                RA_inputData.Add(new List<string>
                {
                    TestTemplate.CTtest.TestObject.WindingMaterial.GetDescription(),
                     Utilities.ToContentString(TestTemplate.CTtest.TestObject.ReferenceTemp,FormatTypes.CL_Exc_Angle,GlobalSetting,IsRelative),
                     Utilities.ToContentString(TestTemplate.CTtest.TestObject.Rdc_manufacture, FormatTypes.E_Rct,GlobalSetting,IsRelative),
                    Utilities.ToContentString(TestTemplate.CTtest.TestObject.CorrectionFactor, FormatTypes.Manual,GlobalSetting,IsRelative),
                });

                report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -80, -80, -80, -80 });
            }
            else
            {
                // When ISResistance is false, the measured winding temperature is shown in place
                // of the manufacturer resistance.
                RA_inputData.Add(new List<string>
                {
                    "Winding Material",
                    "Winding Temp.",
                    "Reference Temp.",
                    "Correction Factor",
                });

                RA_inputData.Add(new List<string>
                {
                    TestTemplate.CTtest.TestObject.WindingMaterial.GetDescription(),                     
                     Utilities.ToContentString(TestTemplate.CTtest.TestObject.WindingTemp,FormatTypes.CL_Exc_Angle,GlobalSetting,IsRelative),
                     Utilities.ToContentString(TestTemplate.CTtest.TestObject.ReferenceTemp,FormatTypes.CL_Exc_Angle,GlobalSetting,IsRelative),                    
                      Utilities.ToContentString(TestTemplate.CTtest.TestObject.CorrectionFactor, FormatTypes.Manual,GlobalSetting,IsRelative),
                });

                report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -80, -80, -80, -80 });
            }

            // The element is returned unattached. RA_inputData still holds the conditions rows,
            // and the next report method clears them before use.
            return report;
        }

        /// <summary>
        /// Writes a "Calculation" block into report.Test_Setting for an Excitation test only. For
        /// any other test type it just clears RA_inputData and leaves report unchanged.
        /// </summary>
        private void ___Calculation(CTTestTypes testType, Base_ReportElement report)
        {
            // Cleared even when testType is not Excitation, so after this call RA_inputData is
            // always empty for those types.
            this.RA_inputData.Clear();
            // Every other CTTestTypes value skips the block entirely, so no Calculation header is
            // emitted and the heading counters are not touched.
            if (testType == CTTestTypes.Excitation)
            {
                // "FS" is the fallback label and stays in use for any class not matched below.
                string subscriptLabel = "FS";
                // The label follows the object's class: _8P/_9PSmall gives ALF, _PS/X_or_PX gives
                // "Knee point", and _Tpe/_Tps/TPX gives "al". Unlike the nominal value table,
                // CoreType is not checked here, so a Measuring core of class _8P still gets "ALF".
                if (this.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._8P || this.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._9PSmall)
                {
                    subscriptLabel = "ALF";
                }
                else if (this.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._PS || this.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.X_or_PX)
                {
                    // Chosen for the _PS and X_or_PX classes.
                    subscriptLabel = "Knee point";
                }
                else if ((this.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._Tpe || this.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss._Tps) || this.TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.TPX)
                {
                    // Chosen for the _Tpe, _Tps and TPX transient classes.
                    subscriptLabel = "al";
                }
                // This is a plain assignment, not +=, so any Test_Setting text already on the
                // element is replaced by this Calculation block.
                report.Test_Setting = Utilities.ReportAddHeader("Calculation", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                // One row with two cells: an E label with the subscript in a smaller font, and a
                // value. The value always shows Calc_Vexc_with_Vmax320 at the test frequency. When
                // that voltage is 320.0 or more, a second line is added with Calc_Vexc_Nominal at
                // 50Hz, after a newline character. For example, 320.0 adds the second line, while
                // 319.9 shows only the first.
                this.RA_inputData.Add(new List<string>
                {
                    "E <span style='font-size: 10px;'>" + subscriptLabel + "</span>",
                    "@" + Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test, FormatTypes.Frequency, this.GlobalSetting, this.IsRelative) + ": " + Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.Calc_Vexc_with_Vmax320, FormatTypes.CL_Calc_Measure_Voltage, this.GlobalSetting, this.IsRelative) + ((this.TestTemplate.CTtest.ExcitationTest.Calc_Vexc_with_Vmax320 >= 320.0) ? ("\n@50Hz: " + Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.Calc_Vexc_Nominal, FormatTypes.CL_Calc_Measure_Voltage, this.GlobalSetting, this.IsRelative)) : "")
                });
                // The value cell above may contain a newline, and it is passed to the table
                // builder unchanged.
                report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                {
                    120,
                    -120
                });
            }
        }

        /// <summary>
        /// Appends or writes the state-setting tables for one test type into report.Test_Setting.
        /// The Excitation case appends with +=, so an existing Calculation block stays in front of
        /// it. Every other case starts with a plain assignment and replaces whatever Test_Setting
        /// held.
        /// </summary>
        private void ___Test_Setting(CTTestTypes testType, Base_ReportElement report)
        {
            // Cleared up front because each case adds rows without clearing first.
            this.RA_inputData.Clear();
            switch (testType)
            {
                // Excitation emits three headed sections in a row: State Settings, State Time and
                // Calculation of Iprimary. Each section's header is appended before its table, so
                // the heading counters advance in that order.
                case CTTestTypes.Excitation:
                    {
                        // Appended with +=, unlike the other cases, so text set earlier on
                        // report.Test_Setting is kept.
                        report.Test_Setting = report.Test_Setting + Utilities.ReportAddHeader("State Settings", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                        this.RA_inputData.Add(new List<string>
                    {
                        "Frequency ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test, FormatTypes.Frequency, this.GlobalSetting, this.IsRelative)
                    });
                        // VMax is shown under the label "V end", as the end voltage of the
                        // excitation sweep.
                        this.RA_inputData.Add(new List<string>
                    {
                        "V end ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.VMax, FormatTypes.CL_Calc_Measure_Voltage, this.GlobalSetting, this.IsRelative)
                    });
                        // The two rows become a two-column table with one label column and one
                        // value column.
                        report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                        {
                        120,
                        -120
                        });
                        // Cleared between sections, because the next builder would otherwise print
                        // the frequency and V end rows again.
                        this.RA_inputData.Clear();
                        // The State Time section shows a single row taken from
                        // TimeTest_Or_ResTime.
                        report.Test_Setting = report.Test_Setting + Utilities.ReportAddHeader("State Time", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                        this.RA_inputData.Add(new List<string>
                    {
                        "Excitation Time Test: ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.TimeTest_Or_ResTime, FormatTypes.Time, this.GlobalSetting, this.IsRelative)
                    });
                        report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                        {
                        120,
                        -120
                        });
                        this.RA_inputData.Clear();
                        // This section uses a four-cell row layout: two label/value pairs side by
                        // side, shown in a borderless table.
                        report.Test_Setting = report.Test_Setting + Utilities.ReportAddHeader("Calculation of Iprimary", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                        this.RA_inputData.Add(new List<string>
                    {
                        "V exc. ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.Calc_Vexc_with_Vmax320, FormatTypes.CL_Calc_Measure_Voltage, this.GlobalSetting, this.IsRelative),
                        "R ct",
                        Utilities.ToContentString(this.TestTemplate.CTtest.TestObject.MaxRct, FormatTypes.E_Rct, this.GlobalSetting, this.IsRelative)
                    });
                        // Cells must stay in label, value, label, value order to match the four
                        // widths in the table call below.
                        this.RA_inputData.Add(new List<string>
                    {
                        "I exc. ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.IExc_For_Calc_IPrimary, FormatTypes.CL_Current, this.GlobalSetting, this.IsRelative),
                        "RL ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.RL, FormatTypes.E_Rct, this.GlobalSetting, this.IsRelative)
                    });
                        this.RA_inputData.Add(new List<string>
                    {
                        "CTR ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.CTRUser, FormatTypes.Manual, this.GlobalSetting, this.IsRelative),
                        "I prim ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.ExcitationTest.IPrim_for_Saturation_CT, FormatTypes.CL_Current, this.GlobalSetting, this.IsRelative)
                    });
                        // Passes false as the first argument, whereas the nominal value table in
                        // AddToReportCTTest_TestObjects passes true. Any effect of that flag
                        // depends on ReportAddTable_NoBorder.
                        report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_NoBorder(false, this.RA_inputData, new int[]
                        {
                        100,
                        -80,
                        100,
                        -80
                        });
                        break;
                    }
                // From here on, each case writes one State Settings header and a two-row table of
                // test quantity and state time. Each case reads its own settings object from
                // CTtest.
                case CTTestTypes.Resistance_Iexc:
                    // A plain assignment: for this and the cases below, any earlier Test_Setting
                    // content, including a Calculation block, is discarded.
                    report.Test_Setting = Utilities.ReportAddHeader("State Settings", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                    this.RA_inputData.Add(new List<string>
                {
                    "VTest ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.Resistance_WithVoltage.Vtest, FormatTypes.CL_Calc_Measure_Voltage, this.GlobalSetting, this.IsRelative)
                });
                    this.RA_inputData.Add(new List<string>
                {
                    "State Time ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.Resistance_WithVoltage.StateTime, FormatTypes.Time, this.GlobalSetting, this.IsRelative)
                });
                    report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                    {
                    100,
                    -80
                    });
                    break;
                // Uses the current-driven resistance settings, so its first row shows a test
                // current rather than a voltage.
                case CTTestTypes.Resistance_Iprim:
                    report.Test_Setting = Utilities.ReportAddHeader("State Settings", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                    this.RA_inputData.Add(new List<string>
                {
                    "ITest ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.Resistance_WithCurrent.Itest, FormatTypes.CL_Current, this.GlobalSetting, this.IsRelative)
                });
                    this.RA_inputData.Add(new List<string>
                {
                    "State Time ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.Resistance_WithCurrent.StateTime, FormatTypes.Time, this.GlobalSetting, this.IsRelative)
                });
                    report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                    {
                    100,
                    -80
                    });
                    break;
                // Polarity reads the voltage-driven ratio/polarity settings.
                case CTTestTypes.Polarity:
                    report.Test_Setting = Utilities.ReportAddHeader("State Settings", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                    this.RA_inputData.Add(new List<string>
                {
                    "VTest ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest, FormatTypes.CL_Calc_Measure_Voltage, this.GlobalSetting, this.IsRelative)
                });
                    this.RA_inputData.Add(new List<string>
                {
                    "State Time ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.RatioAndPolarity_WithVoltage.StateTime, FormatTypes.Time, this.GlobalSetting, this.IsRelative)
                });
                    report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                    {
                    100,
                    -80
                    });
                    break;
                // Ratio reads the current-driven ratio/polarity settings, and its state time comes
                // from the TimeTest field.
                case CTTestTypes.Ratio:
                    report.Test_Setting = Utilities.ReportAddHeader("State Settings", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                    this.RA_inputData.Add(new List<string>
                {
                    "ITest ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ITest, FormatTypes.CL_Current, this.GlobalSetting, this.IsRelative)
                });
                    // TimeTest is formatted as a time, the same as the StateTime fields in the
                    // other cases.
                    this.RA_inputData.Add(new List<string>
                {
                    "State Time ",
                    Utilities.ToContentString(this.TestTemplate.CTtest.RatioAndPolarity_WithCurrent.TimeTest, FormatTypes.Time, this.GlobalSetting, this.IsRelative)
                });
                    report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                    {
                    100,
                    -80
                    });
                    break;
                // Burden measurement reads the current-driven secondary burden settings, in the
                // same two-row layout.
                case CTTestTypes.BurdenMeasurement:
                    {
                        report.Test_Setting = Utilities.ReportAddHeader("State Settings", LevelIncludeNumber.H6, false, this.ContinuousHeadingNumber, ref this.RA_counter1, ref this.RA_counter2, ref this.RA_counter3, ref this.RA_counter4);
                        this.RA_inputData.Add(new List<string>
                    {
                        "ITest ",
                        Utilities.ToContentString(this.TestTemplate.CTtest.SecondaryBurden_WithCurrent.Itest, FormatTypes.CL_Current, this.GlobalSetting, this.IsRelative)
                    });
                        this.RA_inputData.Add(new List<string>
                    {
                        "State Time",
                        Utilities.ToContentString(this.TestTemplate.CTtest.SecondaryBurden_WithCurrent.StateTime, FormatTypes.Time, this.GlobalSetting, this.IsRelative)
                    });
                        report.Test_Setting = report.Test_Setting + Utilities.ReportAddTable_ColumnHeader1(this.RA_inputData, new int[]
                        {
                        100,
                        -80
                        });
                        break;
                    }
                // Any other test type leaves report.Test_Setting untouched and RA_inputData empty.
                default:
                    break;
            }
        }
        #endregion
    }
}
