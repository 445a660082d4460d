/*
 * Builds the assessment section of a sequencer report for one current-transformer test and stores
 * it as markup text in report.Assessment. A single method switches on the test type and reads the
 * finished values from TestTemplate.CTtest. It formats them with Utilities.ToContentString under
 * GlobalSetting and IsRelative and gathers them as rows of cells in the shared RA_inputData
 * buffer. Each block of rows becomes a table through a Utilities table helper and is appended
 * under a heading from Utilities.ReportAddHeader, whose numbering lives in the RA_counter1 to
 * RA_counter4 fields passed by reference. Some test types hand the work to other controller
 * methods, and at the end every occurrence of ImagePathOfInstrument in the text is replaced by a
 * fixed marker.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.CTTest;
using QuareLia.DataManager.SequencerReport;
using MySystem;
using System.IO;
using System.Security;
using LorroVan.Master;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Properties
        #endregion

        #region SubClasses
        /// <summary>
        /// Writes report.Assessment for testType. The Excitation, BurrdenTest and AccuracyTest
        /// paths begin by assigning report.Assessment, which discards what it held. The
        /// RatioAndPolarity, Resistance and SecondaryBurden paths append with +=, so their output
        /// follows whatever text the report already carried. RA_inputData is a field reused by
        /// every block, so each block clears it first; without that Clear, rows from the previous
        /// table would carry into the next one. Headings are numbered in call order, so reordering
        /// the ReportAddHeader calls changes the numbers in the report.
        /// </summary>
        private void ___Assessment(CTTestTypes testType, Base_ReportElement report)
        {
            // A test type with no case here adds nothing, and only the final marker replacement
            // touches the text.
            switch (testType)
            {
                // Excitation writes a summary table, then, depending on flags, a class/factor
                // table, an extra-data table and four ratio-table sections.
                case CTTestTypes.Excitation:
                    RA_inputData.Clear();
                    // This is an assignment, not +=, so this header starts a fresh assessment
                    // string. The four counters are passed by ref so the helper can advance the
                    // heading numbers, and later headers in this method continue from them.
                    report.Assessment = Utilities.ReportAddHeader("Result", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>() { "Test State ", TestTemplate.CTtest.ExcitationTest.Assess_Excitation.GetDescription() });
                    RA_inputData.Add(new List<string>() { "V exc. ", Utilities.ToContentString(TestTemplate.CTtest.ExcitationTest.VexAct, FormatTypes.VoltageAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "I exc. ", Utilities.ToContentString(TestTemplate.CTtest.ExcitationTest.IexAct, FormatTypes.CurrentsAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "N Turn ", Utilities.ToContentString(TestTemplate.CTtest.ExcitationTest.NTurn, FormatTypes.Valtage__Int, GlobalSetting, IsRelative) });
                    // The DC resistance row appears only when ISRDC is set, and its temperature
                    // row also needs ISResistance on the test object. Without ISRDC neither row is
                    // written, whatever ISResistance holds.
                    if (TestTemplate.CTtest.ExcitationTest.ISRDC)
                    {
                        RA_inputData.Add(new List<string>() { "RDC ", Utilities.ToContentString(TestTemplate.CTtest.ExcitationTest.RDC, FormatTypes.NumberGeneral, GlobalSetting, IsRelative) });
                        if (TestTemplate.CTtest.TestObject.ISResistance)
                            RA_inputData.Add(new List<string>() { "R ct Temp. ", Utilities.ToContentString(TestTemplate.CTtest.ExcitationTest.RDC_Temperature, FormatTypes.Temperature, GlobalSetting, IsRelative) });
                    }
                    // The polarity-check row is added only when ISRatioTable_PolChack is set.
                    if (TestTemplate.CTtest.ExcitationTest.ISRatioTable_PolChack)
                        RA_inputData.Add(new List<string>() { "Pol.Chack ", TestTemplate.CTtest.ExcitationTest.PolAssess.GetDescription() });
                    // Emits the summary table; the widths array has one entry per cell in each row
                    // of RA_inputData.
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });
                    // This block needs both a ready result and ISRatioTable; otherwise the
                    // class/factor table is skipped entirely.
                    if (IsResultReady && TestTemplate.CTtest.ExcitationTest.ISRatioTable)
                    {
                        RA_inputData.Clear();
                        report.Assessment += Utilities.ReportAddHeader("Assessment of Table", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        // Assessment_Class and Assessment_FS are placed as they are, without
                        // ToContentString formatting.
                        RA_inputData.Add(new List<string>() { "Class: ", TestTemplate.CTtest.ExcitationTest.Assessment_Class });
                        // The factor row is added for a PT core or for either of the two
                        // excitation-curve setting classes. Its label is "FS: " when the core is
                        // PT and "ALF: " otherwise, so a non-PT core with ExcitationCurveKneePoint
                        // gets "ALF: ".
                        if (TestTemplate.CTtest.TestObject.CoreType == CoreTypes.PT || TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.ExcitationCurveTransducerred || TestTemplate.CTtest.TestObject.TestSettingClass == TestSettingClasss.ExcitationCurveKneePoint)
                            RA_inputData.Add(new List<string>() { TestTemplate.CTtest.TestObject.CoreType == CoreTypes.PT ? "FS: " : "ALF: ", TestTemplate.CTtest.ExcitationTest.Assessment_FS });
                        report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });
                    }
                    // Cleared outside the IsResultReady check, so the buffer is empty before the
                    // extra-data block whether or not the previous block ran.
                    RA_inputData.Clear();
                    // Extra data is shown only when the result is ready and the ExtraData flag is
                    // set.
                    if (IsResultReady && TestTemplate.CTtest.ExcitationTest.ExtraData)
                    {
                        report.Assessment += Utilities.ReportAddHeader("Extra Data", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        RA_inputData.Add(new List<string>() { "Name", "Voltage", "Current", "Dev." });
                        for (int i = 0; i < TestTemplate.CTtest.ExcitationTest.DtblExtraData.Rows.Count; i++)
                        {
                            // Column index 4 of each DtblExtraData row must hold an
                            // ExtraDataResult. With any other value the as-cast yields null and
                            // the next line throws NullReferenceException.
                            CT_ExcitationTest.ExtraDataResult extraDataR = TestTemplate.CTtest.ExcitationTest.DtblExtraData.Rows[i][4] as CT_ExcitationTest.ExtraDataResult;
                            RA_inputData.Add(new List<string>() { extraDataR.Name.ToString(false, false, true), extraDataR.Voltage.ToString(false, false, true), extraDataR.Current.ToString(false, false, true), extraDataR.Dev.ToString(false, false, true) });
                        }
                        // This is the row-header table form, which takes header and body fonts and
                        // the fit-width setting from ReportForm.ReportDocumentSettings.
                        report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { 80, -80, -80, -80 });
                    }
                    // Not gated by IsResultReady: the four ratio-table sections are written
                    // whenever dt_MainTable has rows and ISRatioTable is set.
                    if (TestTemplate.CTtest.RatioTable.dt_MainTable.Rows.Count > 0 && TestTemplate.CTtest.ExcitationTest.ISRatioTable)
                    {
                        // The ratio, phase and composite tables share the same ten-column header,
                        // while the FS table keeps only burden, power factor and the 100% column.
                        List<List<string>> ratioTable = new List<List<string>>();
                        ratioTable.Add(new List<string>() { "Burden", "P.F", "1%In", "5%In", "10%In", "20%In", "50%In", "100%In", "120%In", "200%In" });
                        List<List<string>> phaseTable = new List<List<string>>();
                        phaseTable.Add(new List<string>() { "Burden", "P.F", "1%In", "5%In", "10%In", "20%In", "50%In", "100%In", "120%In", "200%In" });
                        List<List<string>> compositeTable = new List<List<string>>();
                        compositeTable.Add(new List<string>() { "Burden", "P.F", "1%In", "5%In", "10%In", "20%In", "50%In", "100%In", "120%In", "200%In" });
                        List<List<string>> fstable = new List<List<string>>();
                        fstable.Add(new List<string>() { "Burden", "P.F", "100%In" });
                        CT_RatioTable_Result _cT_RatioTable_result = null;
                        // One buffer is reused for every row the loop writes.
                        List<string> tableRows = new List<string>();
                        // dt_MainTable is read in groups of four rows: offset 0 feeds the ratio
                        // table, 1 the phase table, 2 the composite table and 3 the FS/ALF table.
                        // Integer division drops any leftover rows, so 10 rows give 2 groups and
                        // rows 8 and 9 are not reported.
                        for (int i = 0; i < TestTemplate.CTtest.RatioTable.dt_MainTable.Rows.Count / 4; i++)
                        {
                            // The RAssessment column must hold a CT_RatioTable_Result; otherwise
                            // the as-cast gives null and the first property read throws.
                            _cT_RatioTable_result = TestTemplate.CTtest.RatioTable.dt_MainTable.Rows[i * 4][colCTRatioTable.RAssessment.ToString()] as CT_RatioTable_Result;
                            tableRows.Clear();
                            tableRows.Add(_cT_RatioTable_result.Burden.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result.PowerFactor.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._1Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._5Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._10Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._20Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._50Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._100Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._120Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._200Per.ToString(false, false, true));
                            // tableRows is cleared and refilled for every row, so the table
                            // receives Utilities.Clone(tableRows) instead of tableRows itself.
                            // Adding the buffer directly would make every stored row the same
                            // list, all holding the last values written.
                            ratioTable.Add(Utilities.Clone(tableRows));
                            // The second row of the group has the same ten fields and goes into
                            // the phase table.
                            _cT_RatioTable_result = TestTemplate.CTtest.RatioTable.dt_MainTable.Rows[i * 4 + 1][colCTRatioTable.RAssessment.ToString()] as CT_RatioTable_Result;
                            tableRows.Clear();
                            tableRows.Add(_cT_RatioTable_result.Burden.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result.PowerFactor.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._1Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._5Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._10Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._20Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._50Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._100Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._120Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._200Per.ToString(false, false, true));
                            phaseTable.Add(Utilities.Clone(tableRows));
                            // The third row of the group goes into the composite table.
                            _cT_RatioTable_result = TestTemplate.CTtest.RatioTable.dt_MainTable.Rows[i * 4 + 2][colCTRatioTable.RAssessment.ToString()] as CT_RatioTable_Result;
                            tableRows.Clear();
                            tableRows.Add(_cT_RatioTable_result.Burden.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result.PowerFactor.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._1Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._5Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._10Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._20Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._50Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._100Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._120Per.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._200Per.ToString(false, false, true));
                            compositeTable.Add(Utilities.Clone(tableRows));
                            // The fourth row of the group contributes only burden, power factor
                            // and the 100% value, matching the three-column FS header.
                            _cT_RatioTable_result = TestTemplate.CTtest.RatioTable.dt_MainTable.Rows[i * 4 + 3][colCTRatioTable.RAssessment.ToString()] as CT_RatioTable_Result;
                            tableRows.Clear();
                            tableRows.Add(_cT_RatioTable_result.Burden.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result.PowerFactor.ToString(false, false, true));
                            tableRows.Add(_cT_RatioTable_result._100Per.ToString(false, false, true));
                            fstable.Add(Utilities.Clone(tableRows));
                        }
                        // Each table gets its own numbered H4 heading, in the order ratio, phase,
                        // composite, FS/ALF.
                        report.Assessment += Utilities.ReportAddHeader("Ratio", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, ratioTable, new int[] { -80, -80, -80, -80, -80, -80, -80, -80, -80, -80 });
                        report.Assessment += Utilities.ReportAddHeader("Phase", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, phaseTable, new int[] { -80, -80, -80, -80, -80, -80, -80, -80, -80, -80 });
                        report.Assessment += Utilities.ReportAddHeader("Composite", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, compositeTable, new int[] { -80, -80, -80, -80, -80, -80, -80, -80, -80, -80 });
                        report.Assessment += Utilities.ReportAddHeader("FS/ALF", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        // Three widths match the three FS/ALF columns.
                        report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, fstable, new int[] { -80, -80, -80 });
                    }
                    break;
                // Voltage-based ratio and polarity writes three two-column tables, for turns
                // ratio, phase and polarity, each appended with +=.
                case CTTestTypes.RatioAndPolarity_WithVoltage:
                    RA_inputData.Clear();
                    // This appends, so the heading follows any text already in report.Assessment.
                    report.Assessment += Utilities.ReportAddHeader("Turns Ratio Result", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>() { "Test State. ", TestTemplate.CTtest.RatioAndPolarity_WithVoltage.RatioAssess.GetDescription() });
                    RA_inputData.Add(new List<string>() { "V calc. ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vcal, FormatTypes.VoltageAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "V Actual ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vact, FormatTypes.VoltageAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "V meas. ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vmeas, FormatTypes.VoltageAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Turns Ratio nom ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Nom, FormatTypes.Valtage__Int, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Turns Ratio act ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Act, FormatTypes.Valtage__Int, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Dev act ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.DevAct, FormatTypes.Percent_Dev, GlobalSetting, IsRelative) });
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });

                    // Cleared between tables so the phase table does not repeat the turns-ratio
                    // rows.
                    RA_inputData.Clear();
                    report.Assessment += Utilities.ReportAddHeader("Phase", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>() { "Test State. ", TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PhaseAssess.GetDescription() });
                    RA_inputData.Add(new List<string>() { "Phase Nom ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolarityPhaseNom, FormatTypes.RadianUnit, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Phase Act ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolarityPhaseAct, FormatTypes.RadianUnit, GlobalSetting, IsRelative) });
                    // The minute deviation uses the Angle format, while the nominal and actual
                    // phases above use RadianUnit.
                    RA_inputData.Add(new List<string>() { "Delta Phase Act(Minute)", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolarityActminute, FormatTypes.Angle, GlobalSetting, IsRelative) });
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });

                    // The polarity table holds a single row, the description of PolAssess.
                    RA_inputData.Clear();
                    report.Assessment += Utilities.ReportAddHeader("Polarity", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>() { "Pol. ", TestTemplate.CTtest.RatioAndPolarity_WithVoltage.PolAssess.GetDescription() });
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });
                    break;
                // This is the current-based counterpart of the voltage case, with the same three
                // tables and headings, reading its values from RatioAndPolarity_WithCurrent.
                case CTTestTypes.RatioAndPolarity_WithCurrent:
                    RA_inputData.Clear();
                    report.Assessment += Utilities.ReportAddHeader("Turns Ratio Result", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>() { "Test State. ", TestTemplate.CTtest.RatioAndPolarity_WithCurrent.RatioAssess.GetDescription() });
                    RA_inputData.Add(new List<string>() { "I calc. ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ICalc, FormatTypes.CurrentsAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "I Actual ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Iact, FormatTypes.CurrentsAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "I meas. ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Imeas, FormatTypes.CurrentsAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Turns Ratio nom ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Nom, FormatTypes.Currents_Int, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Turns Ratio act ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Act, FormatTypes.Valtage__Int, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Dev act ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.Dev, FormatTypes.Percent_Dev, GlobalSetting, IsRelative) });
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });

                    RA_inputData.Clear();
                    report.Assessment += Utilities.ReportAddHeader("Phase", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>() { "Test State. ", TestTemplate.CTtest.RatioAndPolarity_WithCurrent.PhaseAssess.GetDescription() });
                    RA_inputData.Add(new List<string>() { "Phase Nom ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.NomPhase, FormatTypes.RadianUnit, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Phase Act ", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ActPhase, FormatTypes.RadianUnit, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Delta Phase Act(Minute)", Utilities.ToContentString(TestTemplate.CTtest.RatioAndPolarity_WithCurrent.ActPhase_Minute, FormatTypes.Angle, GlobalSetting, IsRelative) });
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });
                    RA_inputData.Clear();
                    report.Assessment += Utilities.ReportAddHeader("Polarity", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>() { "Pol. ", TestTemplate.CTtest.RatioAndPolarity_WithCurrent.PolAssess.GetDescription() });
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });
                    break;
                // Resistance writes a terminal table with both row and column headers, followed by
                // the value-assessment text.
                case CTTestTypes.Resistance_WithCurrent:
                    RA_inputData.Clear();
                    report.Assessment += Utilities.ReportAddHeader("Result", LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Clear();
                    // The R meas and R corr header cells embed the formatted winding and reference
                    // temperatures, so these column titles change with the test object.
                    RA_inputData.Add(new List<string>() { "Terminal", "V DC", "I DC", " Rnom", string.Concat("R meas(", Utilities.ToContentString(TestTemplate.CTtest.TestObject.WindingTemp, FormatTypes.RadianUnit, GlobalSetting, IsRelative), ")"), string.Concat("R corr(", Utilities.ToContentString(TestTemplate.CTtest.TestObject.ReferenceTemp, FormatTypes.RadianUnit, GlobalSetting, IsRelative), ")"), "Rdev", "Temp. Manufacturer", "Assessment" });
                    // Adds one report row per row of dt_CT_Resistance, each cell read by column
                    // name through ToString(), nine cells in all to match the nine headers. The
                    // Temp. Manufacturer cell shows "-" unless the test object has ISResistance
                    // set.
                    for (int i = 0; i < TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows.Count; i++)
                        RA_inputData.Add(new List<string>() {
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colTerminal.ToString()].ToString(),
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colVDC.ToString()].ToString(),
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colIDC.ToString()].ToString(),
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colRnom.ToString()].ToString(),
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colRmeas.ToString()].ToString(),
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colRcorr.ToString()].ToString(),
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colRdev.ToString()].ToString(),
                            TestTemplate.CTtest.TestObject.ISResistance ?  TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colTempManufacturer.ToString()].ToString() : "-" ,
                            TestTemplate.CTtest.Resistance_WithCurrent.dt_CT_Resistance.Rows[i][colCTResistance.colAssessment.ToString()].ToString()
                        });
                    // Nine widths, one per column of the header row above.
                    List<int> columnWidthes = new List<int>()
                    {80,-80,-80,-80,-100,-100,-80,-100,110};
                    report.Assessment += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, columnWidthes.ToArray());
                    // Appends a line break and then the text returned by
                    // ___ReportForm_Test_Results_Assessment_Value_Assessment(true, false).
                    report.Assessment += "<br/>" + ___ReportForm_Test_Results_Assessment_Value_Assessment(true, false);
                    break;
                // The burden and accuracy tests share one path and build no table of their own.
                case CTTestTypes.BurrdenTest:
                case CTTestTypes.AccuracyTest:
                    // The assignment replaces any earlier text with the value-assessment output
                    // alone.
                    report.Assessment = ___ReportForm_Test_Results_Assessment_Value_Assessment(true, false);
                    break;
                // Secondary burden writes one two-column table of measured and derived quantities,
                // with no heading of its own.
                case CTTestTypes.SecondaryBurden_WithCurrent:
                    RA_inputData.Clear();
                    RA_inputData.Add(new List<string>() { "I injection ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.Iinj, FormatTypes.CurrentsAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "V meas ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.Vmeas, FormatTypes.VoltageAccuracy, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Z ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.Impedance, FormatTypes.NumberGeneral, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Angle ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.Angle, FormatTypes.RadianUnit, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "R ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.R, FormatTypes.NumberGeneral, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "X ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.X, FormatTypes.NumberGeneral, GlobalSetting, IsRelative) });
                    // L uses NumberGeneral_4, while Z, R and X use NumberGeneral.
                    RA_inputData.Add(new List<string>() { "L ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.L, FormatTypes.NumberGeneral_4, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "Actual Burden ", Utilities.ToContentString(TestTemplate.CTtest.SecondaryBurden_WithCurrent.Power, FormatTypes.VABurdenPower, GlobalSetting, IsRelative) });
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });
                    break;
                // LowBurden output comes from AssessmentMeggerReport using the Megger data; this
                // method adds nothing else for it apart from the final replacement.
                case CTTestTypes.LowBurden:
                    AssessmentMeggerReport(report, TestTemplate.CTtest.Megger);
                    break;
            }
            // Runs after every case, including types with no case, turning each occurrence of
            // ImagePathOfInstrument in the assessment text into the literal "@@@@@@".
            // String.Replace returns a new string, so the result is assigned back, and a null
            // report.Assessment at this point would throw.
            report.Assessment = report.Assessment.Replace(ImagePathOfInstrument, "@@@@@@");
        }
        #endregion
    }
}
