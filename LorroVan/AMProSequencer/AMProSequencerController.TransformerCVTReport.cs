/*
 * Builds report sections for transformer and CVT tests from the current test template. Two methods
 * turn test-object data into a run of headed tables, and a third writes the settings block for one
 * transformer test type into a report element. Each section follows one pattern: a header call,
 * then the shared RA_inputData list is cleared and filled with rows of strings, then a table
 * helper turns those rows into text appended to the element. RA_inputData and the four RA_counter
 * fields are class fields shared by every call, so each table must be built before the list is
 * cleared again. The counters are passed by reference to every header call, so headers here
 * continue from the state earlier sections left behind.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using System;
using System.Collections.Generic;
using static QuareLia.Utilities;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        #region Report

        /// <summary>
        /// Collects every transformer test-object section into one element and returns it. The text
        /// is built only by string appends to Value, so sections appear in the order of the code
        /// below. Nothing is returned early, and every section is written even when its values are
        /// empty.
        /// </summary>
        private TestObjectReportElement AddToReportTransformerTest_TestObjects()
        {
            // A fresh element per call, so calling this twice does not double the content; only
            // the shared list and heading counters carry over between calls.
            TestObjectReportElement testObjectReportElement = new TestObjectReportElement();

            #region Test Object

            // RA_counter1 to RA_counter4 go in by reference, so the header call can update them
            // and every later header in this class continues from the new values.
            testObjectReportElement.Value += ReportAddHeader("Tested By: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // RA_inputData still holds the rows of whatever table was built last, so it must be
            // cleared before each new table is filled.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Date", "Tested By", "Approved By" });
            // The first row is the header labels and this second row the values, in the same
            // column order. ToShortDateString follows the current culture's short date pattern, so
            // the date text changes with the machine's regional settings.
            RA_inputData.Add(new List<string> { TestTemplate.TransTest.TestObject.TestDateTime.ToShortDateString().ToString(),
                TestTemplate.TransTest.TestObject.TestedBy.ToString(), TestTemplate.TransTest.TestObject.ApprovedBy.ToString() });
            // The width array has one entry per column, three here for the three labels above; it
            // must stay the same length as the rows when columns are added or removed.
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                RA_inputData, new int[] { -150, 80, 80 });


            testObjectReportElement.Value += ReportAddHeader("Device Data: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Eight labels, matched one to one by the eight values in the next row and the eight
            // widths in the table call below.
            RA_inputData.Add(new List<string> { "Station", "Serial Number", "Manufacturer", "Manufacturer Year", "Syaytem Code", "Feeder/Bay", "Country/City", "Company" });
            RA_inputData.Add(new List<string> {
                TestTemplate.TransTest.TestObject.Station.ToString(),
                TestTemplate.TransTest.TestObject.SerialNo.ToString(),
                TestTemplate.TransTest.TestObject.Manufacturer.ToString(),
                TestTemplate.TransTest.TestObject.TransManufacturerYear.ToString() ,
                TestTemplate.TransTest.TestObject.SystemCode.ToString() ,
                TestTemplate.TransTest.TestObject.FeederBay.ToString() ,
                TestTemplate.TransTest.TestObject.Country.ToString() ,
                TestTemplate.TransTest.TestObject.Company.ToString()});
            // Eight widths for the eight device columns; the sign pattern is passed through to the
            // table helper unchanged.
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                RA_inputData, new int[] { 80, -80, 80, -80, 80, -80, 80, 80 });


            testObjectReportElement.Value += ReportAddHeader("Transformer nameplate data: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Nameplate data is laid out the other way round from the tables above: each row is a
            // label and its value, so the column-header variant of the table helper is used with
            // two widths.
            RA_inputData.Add(new List<string> { "Power: " , TestTemplate.TransTest.TestObject.Power.ToString(false,false,true)});
            RA_inputData.Add(new List<string> { "Impedance: " , TestTemplate.TransTest.TestObject.Uk.ToString(false, false, true) });
            RA_inputData.Add(new List<string> { "Vector Group" ,  TestTemplate.TransTest.TestObject.VectorGroup.ToString()});
            RA_inputData.Add(new List<string> { "Vector Group Label:" , TestTemplate.TransTest.TestObject.VectorGroupLabel.ToString()});
            RA_inputData.Add(new List<string> { "U Side 1:" , TestTemplate.TransTest.TestObject.UHV.ToString(false, false, true) });
            RA_inputData.Add(new List<string> { "U Side 2:" , TestTemplate.TransTest.TestObject.ULV.ToString(false, false, true) });
            // Six label/value rows, two columns, so the width array holds two entries.
            testObjectReportElement.Value += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 130, -80 });

            testObjectReportElement.Value += ReportAddHeader("Test Conditions: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Winding Material", "Winding Temp.", "Reference Temp.", "Correction Factor" });
            // Enum fields are shown through GetDescription and measured values through ToString
            // with the same three flags used throughout this file, so the report shows the same
            // text form for every measured quantity.
            RA_inputData.Add(new List<string> { TestTemplate.TransTest.TestObject.WindingMaterial.GetDescription(), 
                TestTemplate.TransTest.TestObject.WindingTemp.ToString(false,false,true),
                TestTemplate.TransTest.TestObject.WindingRefTemp.ToString(false,false,true),
                TestTemplate.TransTest.TestObject.CorrectionFactorTemp.ToString(false,false,true)});
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                RA_inputData, new int[] { 80, -80, -80, -80 });

            testObjectReportElement.Value += ReportAddHeader("Tap Changer: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Type", "Winding" , "No. of Taps" });
            RA_inputData.Add(new List<string> { TestTemplate.TransTest.TestObject.TapChngerType.GetDescription(),
                TestTemplate.TransTest.TestObject.TapChngerSide.GetDescription(),
                TestTemplate.TransTest.TestObject.NoOfTaps.ToString()});

            // Three widths for the type, winding and tap-count columns.
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                RA_inputData, new int[] { 80, 80, -80 });

            // A one-row label/value table for the equal-tap flag, shown whether or not a voltage
            // table follows.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> {"Equal Tap Changer Status: ",  TestTemplate.TransTest.TestObject.EqualTap.ToString()});
            // The break tag is prepended so the small status table sits apart from the tap-changer
            // table just before it.
            testObjectReportElement.Value += "<br/>" + ReportAddTable_ColumnHeader1(RA_inputData,new int[] {160,80});
            // Cleared here so that, when neither branch below runs, the list is left empty rather
            // than holding the status row.
            RA_inputData.Clear();
            // Three cases follow. Equal taps with more than one tap give a three-column table of
            // first, middle and last voltage; unequal taps list every tap voltage; equal taps with
            // NoOfTaps at 1 or less add no voltage table. For example, EqualTap true with 5 taps
            // gives the three-column table, while EqualTap true with 1 tap gives only the status
            // row above.
            if (TestTemplate.TransTest.TestObject.EqualTap && TestTemplate.TransTest.TestObject.NoOfTaps.Value>1)
            {
                RA_inputData.Add(new List<string> { "First Voltage" , "Middle Voltage" , "Last Voltage" });
                RA_inputData.Add(new List<string> { TestTemplate.TransTest.TestObject.Taps_FirstVoltage.ToString(false, false, true) ,
                TestTemplate.TransTest.TestObject.Taps_MiddleVoltage.ToString(false, false, true),
                TestTemplate.TransTest.TestObject.Taps_LastVoltage.ToString(false, false, true)});

                testObjectReportElement.Value += "<br/>" + ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                    RA_inputData, new int[] { -80, -100, -80 });
            }
            else if(!TestTemplate.TransTest.TestObject.EqualTap)
            {
                // Only reached when taps are not equal. One header cell, then one single-cell row
                // per data table row, so a table with 4 rows gives a 5-row report table and an
                // empty table gives the header alone.
                RA_inputData.Add(new List<string> { "Voltage Value" });
                for (int i = 0; i < TestTemplate.TransTest.TestObject.dt_Trans_TestObject.Rows.Count; i++)
                {
                    // The cell is looked up by the name of the colValue enum member and turned
                    // into text with ToString, so the column name in the data table must match
                    // that member name exactly.
                    RA_inputData.Add(new List<string> { TestTemplate.TransTest.TestObject.dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colValue.ToString()].ToString() });
                }
                testObjectReportElement.Value += "<br/>" + ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                    RA_inputData, new int[] { -80 });


            }

            // Each nested condition below adds rows, so the table can have 1, 4, 7 or 8 rows. Any
            // operation other than automatic gives only the tap type; automatic adds time, impulse
            // and termination; binary termination adds three more; a binary type of Value adds the
            // wet value.
            testObjectReportElement.Value += ReportAddHeader("Tap Control Settings: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Tap Type: ", TestTemplate.TransTest.TestObject.TapOperation.GetDescription() });
            // The time, impulse and termination rows belong only to automatic operation and are
            // left out for every other type.
            if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.OperationAutomatic)
            {
                RA_inputData.Add(new List<string> { "Tap Time: ", TestTemplate.TransTest.TestObject.TapOpertion_Time.ToString(false, false, true) });
                RA_inputData.Add(new List<string> { "Impulse Time: ", TestTemplate.TransTest.TestObject.TapOpertion_Pulse.ToString(false, false, true) });
                RA_inputData.Add(new List<string> { "Termination Type: ", TestTemplate.TransTest.TestObject.TapOperationAuto.GetDescription() });
                // The binary rows are added only when automatic termination is by binary input,
                // under the automatic branch above.
                if (TestTemplate.TransTest.TestObject.TapOperationAuto == TapOperationAutomatic.Binary)
                {
                    RA_inputData.Add(new List<string> { "No. of Analog Input: ", TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary.GetDescription() });
                    RA_inputData.Add(new List<string> { "Reverse: ", TestTemplate.TransTest.TestObject.Tap_Inprogress_Reverse.GetDescription() });
                    RA_inputData.Add(new List<string> { "Binary Type: ", TestTemplate.TransTest.TestObject.BinaryType.GetDescription() });
                    // The threshold row is shown only for the Value binary type, as the last of
                    // the nested additions.
                    if (TestTemplate.TransTest.TestObject.BinaryType == InprogressBinaryType.Value)
                    {
                        RA_inputData.Add(new List<string> { "Wet Value: ", TestTemplate.TransTest.TestObject.TapOpertion_Threshold.ToString(false, false, true) });
                    }
                }
            }
            // Two equal widths for label and value, whatever number of rows the conditions above
            // produced.
            testObjectReportElement.Value += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, 150 });

            #region TurnRatio Tolerance
            // The tolerance section is written for every transformer report, no matter which tap
            // settings were chosen.
            testObjectReportElement.Value += ReportAddHeader("TurnRatio Tolerance: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Ratio dev", "Phase dev" });
            RA_inputData.Add(new List<string> { TestTemplate.TransTest.TestObject.TTR_Tol_Ratiodev.ToString(false, false, true),
                TestTemplate.TransTest.TestObject.TTR_Tol_Phasedev.ToString(false, false, true)});
            // Two columns, ratio and phase deviation, each with one value row below the labels.
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                RA_inputData, new int[] { -100, -100 });
            #endregion


            #endregion

            // The caller receives all test-object sections joined as one string in Value.
            return testObjectReportElement;
        }

        /// <summary>
        /// Writes the settings block for one transformer test type into report.Test_Setting. Each
        /// case starts with a plain assignment, so any earlier text in Test_Setting is replaced,
        /// and then appends its table. A test type not listed in the switch leaves Test_Setting as
        /// it was and only empties RA_inputData.
        /// </summary>
        private void ___Test_Setting(TransformerTestTypes testType, Base_ReportElement report)
        {
            // Cleared once before the switch so each case starts from an empty list.
            RA_inputData.Clear();
            switch (testType)
            {
                case TransformerTestTypes.WindingResistance:
                    // Every case follows the same order: the header replaces Test_Setting, rows
                    // are added as label/value pairs, then the table is appended.
                    report.Test_Setting = ReportAddHeader("Test Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>
                    { "Side ",TestTemplate.TransTest.WindingResistance.SideOfTrans.GetDescription() });
                    RA_inputData.Add(new List<string>
                    { "ITest ",TestTemplate.TransTest.WindingResistance.ITest.ToString(false,false,true) });
                    RA_inputData.Add(new List<string>
                    { "State Time",TestTemplate.TransTest.WindingResistance.StateTime.ToString(false,false,true)});
                    RA_inputData.Add(new List<string>
                    { "Current Measurement Mode", TestTemplate.TransTest.WindingResistance.CurrentMeasurmentMode.GetDescription()});
                    RA_inputData.Add(new List<string>
                    { "Voltage Measurement Mode", TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode.GetDescription()});
                    // Two widths because every row in this case has exactly two cells.
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80});
                    break;
                case TransformerTestTypes.TurnsRatioAndVectorGroup:
                    report.Test_Setting = ReportAddHeader("Test Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>
                    { "VTest ",TestTemplate.TransTest.TTR.VTestLL.ToString(false, false, true)});
                    RA_inputData.Add(new List<string>
                    { "Phase Test ",TestTemplate.TransTest.TTR.Phase.ToString(false, false, true)});
                    RA_inputData.Add(new List<string>
                    { "State Time",TestTemplate.TransTest.TTR.StateTime.ToString(false, false, true)});
                    // The ratio test rows share the two-column layout and widths of the winding
                    // resistance case.
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80});
                    break;
                case TransformerTestTypes.MagneticBalance:
                    report.Test_Setting = ReportAddHeader("Test Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>
                    { "VTest ",TestTemplate.TransTest.MagneticBalance.Vtest.ToString(false,false,true)});
                    RA_inputData.Add(new List<string>
                    { "State Time",TestTemplate.TransTest.MagneticBalance.StateTime.ToString(false, false, true)});
                    // This case and the following ones use 160 for the value column instead of the
                    // 80 above.
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, 160 });
                    break;
                case TransformerTestTypes.UkPercent:
                    report.Test_Setting = ReportAddHeader("Test Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>
                    { "V Test",TestTemplate.TransTest.UKPercent.Vtest.ToString(false, false, true)});
                    RA_inputData.Add(new List<string>
                    { "State Time",TestTemplate.TransTest.UKPercent.StateTime.ToString(false, false, true)});
                    RA_inputData.Add(new List<string>
                    { "Sort Direction",TestTemplate.TransTest.UKPercent.Direction.GetDescription()});
                    // The Boolean flag is written as Yes or No, since it has no description of its
                    // own.
                    RA_inputData.Add(new List<string>
                    { "Temperature Correction",TestTemplate.TransTest.UKPercent.Temperature ?"Yes":"No"});
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, 160 });
                    break;
                case TransformerTestTypes.Demagnetize:
                    report.Test_Setting = ReportAddHeader("Test Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>
                    { "I Test",TestTemplate.TransTest.Demagnetize.ITest.ToString(false, false, true)});
                    RA_inputData.Add(new List<string>
                    { "Test Method ",TestTemplate.TransTest.Demagnetize.TransTestMethod.GetDescription()});
                    RA_inputData.Add(new List<string>
                    { "Side",TestTemplate.TransTest.Demagnetize.TransDemag_Side.GetDescription()});
                    RA_inputData.Add(new List<string>
                    { "Phase",TestTemplate.TransTest.Demagnetize.TransDemag_Phase.GetDescription()});
                    RA_inputData.Add(new List<string>
                    { "State Time",TestTemplate.TransTest.Demagnetize.StateTime.ToString(false,false,true)});
                    // Five label/value rows for current, method, side, phase and state time.
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, 160 });
                    break;
                case TransformerTestTypes.ContinuityTapChanger:
                    report.Test_Setting = ReportAddHeader("Test Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string>
                    { "Test Method ",TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal.GetDescription()});
                    RA_inputData.Add(new List<string>
                    { "V Test",TestTemplate.TransTest.ContinuityTapChanger.VTest.ToString(false, false, true)});
                    RA_inputData.Add(new List<string>
                    { "State Time",TestTemplate.TransTest.ContinuityTapChanger.StateTime.ToString(false, false, true)});
                    RA_inputData.Add(new List<string>
                    { "Sort Direction",TestTemplate.TransTest.ContinuityTapChanger.SortDirection.GetDescription()});
                    // Four rows: method, voltage, state time and sort direction.
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, 160 });
                    break;
                case TransformerTestTypes.VectorGroupCheck:
                    // This clear repeats the one before the switch; the case builds two separate
                    // tables and clears again before the second.
                    RA_inputData.Clear();
                    report.Test_Setting = ReportAddHeader("Test Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    // A third, empty cell is added so this row has the same three-cell shape as
                    // the measurement rows below; the width array then needs three entries.
                    RA_inputData.Add(new List<string>
                    { "V_Inj ",TestTemplate.TransTest.VectorGroupCheck.Vtest.ToString(false, false, true),""});
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, 100, 1 });
                    // A second header inside the same Test_Setting, so this case advances the
                    // heading counters twice.
                    report.Test_Setting += ReportAddHeader("Measurning", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    // Cleared so the injection row does not reappear at the top of the measurement
                    // table.
                    RA_inputData.Clear();
                    // Each measurement row holds a label, an amplitude and an angle; three rows
                    // for the H side follow, then three for the X side.
                    RA_inputData.Add(new List<string>
                    { "V_H1 ",TestTemplate.TransTest.VectorGroupCheck.Va1_Amp.ToString(false,false,true),TestTemplate.TransTest.VectorGroupCheck.Va1_Ang.ToString(false,false,true)});
                    RA_inputData.Add(new List<string>
                    { "V_H2 ",TestTemplate.TransTest.VectorGroupCheck.Va2_Amp.ToString(false,false,true),TestTemplate.TransTest.VectorGroupCheck.Va2_Ang.ToString(false,false,true)});
                    RA_inputData.Add(new List<string>
                    { "V_H3 ",TestTemplate.TransTest.VectorGroupCheck.Va3_Amp.ToString(false,false,true),TestTemplate.TransTest.VectorGroupCheck.Va3_Ang.ToString(false,false,true)});

                    RA_inputData.Add(new List<string>
                    { "V_X1 ",TestTemplate.TransTest.VectorGroupCheck.Vb1_Amp.ToString(false,false,true),TestTemplate.TransTest.VectorGroupCheck.Vb1_Ang.ToString(false,false,true)});
                    RA_inputData.Add(new List<string>
                    { "V_X2 ",TestTemplate.TransTest.VectorGroupCheck.Vb2_Amp.ToString(false,false,true),TestTemplate.TransTest.VectorGroupCheck.Vb2_Ang.ToString(false,false,true)});
                    RA_inputData.Add(new List<string>
                    { "V_X3 ",TestTemplate.TransTest.VectorGroupCheck.Vb3_Amp.ToString(false,false,true),TestTemplate.TransTest.VectorGroupCheck.Vb3_Ang.ToString(false,false,true)});
                    // Three widths for label, amplitude and angle, all six rows having three
                    // cells.
                    report.Test_Setting += ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, 100,100});
                    break;
            }

        }



        /// <summary>
        /// Builds the CVT test-object sections the same way as the transformer version: a header,
        /// then a table from the shared list, appended in order. It ends with a per-core table from
        /// the test-object data table and an appended assessment section, and returns the element.
        /// </summary>
        private TestObjectReportElement AddToReportCVTTest_TestObjects()
        {
            TestObjectReportElement testObjectReportElement = new TestObjectReportElement();
            testObjectReportElement.Value += ReportAddHeader("Tested By: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Date", "Tested By", "Approved By" });
            // Same date and sign-off layout as the transformer report, read from the CVT test
            // object instead.
            RA_inputData.Add(new List<string> { TestTemplate.CVTtest.TestObject.TestDateTime.ToShortDateString().ToString(),
                TestTemplate.CVTtest.TestObject.TestedBy.ToString(), TestTemplate.CVTtest.TestObject.ApprovedBy.ToString() });
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                RA_inputData, new int[] { -150, 80, 80 });

            // The clear comes before the header here, unlike the other sections; order does not
            // matter as long as it precedes adding rows.
            RA_inputData.Clear();
            testObjectReportElement.Value += ReportAddHeader("Main Characteristics: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // Eight labels, matched by the eight values below and the eight widths in the table
            // call.
            RA_inputData.Add(new List<string>
            { "Model", "Serial NumberA","Serial NumberB", "Serial NumberC", "Type", "Station","Feeder/Bay","Manufacturer"});
            RA_inputData.Add(new List<string>
            { TestTemplate.CVTtest.TestObject.CVT_TestObje_Model.ToString(),
                TestTemplate.CVTtest.TestObject.CVT_TestObje_SN.ToString(),
                TestTemplate.CVTtest.TestObject.CVT_TestObje_SN_B.ToString(),
                TestTemplate.CVTtest.TestObject.CVT_TestObje_SN_C.ToString(),
                TestTemplate.CVTtest.TestObject.CVT_TestObje_Type.ToString(),
                TestTemplate.CVTtest.TestObject.CVT_TestObje_Station.ToString(),
                TestTemplate.CVTtest.TestObject.CVT_TestObje_Feeder.ToString(),
                TestTemplate.CVTtest.TestObject.CVT_TestObje_Manufacturer.ToString()});
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                RA_inputData, new int[] { 80, -100, -100, -100, -80, -80, -80, -80 });

            RA_inputData.Clear();
            // Ten column labels; each data row below must supply ten cells in the same order.
            RA_inputData.Add(new List<string>
            { "CorNo.", "TapNo." , "VPrim","PrimFactor","VSec","SecFactor","Power","CLP","CLM","Rnom"});
            // One report row per data table row, so an empty data table gives a table holding only
            // the labels.
            for (int i = 0; i < TestTemplate.CVTtest.TestObject.dt_TestObject.Rows.Count; i++)
            {
                // Most cells are looked up by enum member name and turned into text with ToString.
                // The two factor cells are cast to the factor enum and shown by description, so a
                // DBNull or other value that does not unbox to that enum would make the cast
                // throw. The last cell shows the resistance only when ShowResistance is set, and a
                // dash otherwise, keeping the row at ten cells.
                RA_inputData.Add(new List<string>() {
                    TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colCoreNumber.ToString()].ToString() ,
                    TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colTapNumber.ToString()].ToString()  ,
                    TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colVprim.ToString()].ToString() ,
                    ((colCVTTesobjectFactor)TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colPrimFactor.ToString()]).GetDescription() ,
                    TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colVsec.ToString()].ToString() ,
                    ((colCVTTesobjectFactor)TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colSecFactor.ToString()]).GetDescription(),
                    TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colVA.ToString()].ToString() ,
                    TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colCLP.ToString()].ToString() ,
                    TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colCLM.ToString()].ToString() ,
                    TestTemplate.CVTtest.TestObject.CVT_TestObje_ShowResistance? TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[i][colCVTTestObject.colRnom.ToString()].ToString():"-"
                });
            }
            // This overload takes three extra integer arguments before the data; the width array
            // has ten entries, one per column.
            testObjectReportElement.Value += ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth,
                3, 3, 4,
                RA_inputData, new int[] { 60, 60, -70, -70, -70, -70, -80, -60, -60, -60 });
            // The assessment text is appended after a break, so it follows the per-core table in
            // the returned element.
            testObjectReportElement.Value += "<br/>" + ___ReportForm_Test_Results_Assessment_Value_Assessment(true, false);
            return testObjectReportElement;
        }

        #endregion
    }
}
