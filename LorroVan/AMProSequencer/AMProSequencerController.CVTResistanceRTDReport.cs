/*
 * Turns test templates into report text. Overloads of ___Test_Setting and ___Assessment are picked
 * by the test-type enum passed in (CVT, resistance, RTD, overcurrent quick test); they read values
 * and DataTable rows from TestTemplate and write string fragments into the Test_Setting or
 * Assessment fields of a Base_ReportElement. The two AddToReport…_TestObjects methods instead
 * return a fresh TestObjectReportElement with its Value filled. Every table is staged in the
 * shared RA_inputData list of rows, which is cleared, filled and then handed to a Utilities table
 * builder whose returned string is appended to the report. Headings go through
 * Utilities.ReportAddHeader with RA_counter1 to RA_counter4 passed by ref, so the order of header
 * calls across all these methods decides the counter values each header sees. Because the staging
 * list and counters are shared fields, these methods must run one at a time, never interleaved.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using System;
using System.Collections.Generic;
using System.Data;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        #region AMProSequencer

        /// <summary>
        /// Writes the settings section for a CVT test type. Each handled case starts by assigning
        /// report.Test_Setting with =, so any settings text already on the report is replaced, not
        /// extended. Values without a case, for example CVTTestTypes.Megger, fall to default and
        /// leave Test_Setting exactly as it was.
        /// </summary>
        void ___Test_Setting(CVTTestTypes testType, Base_ReportElement report)
        {
            // Cleared once before the switch so rows left by an earlier report call never leak
            // into this table; cases that build more than one table clear again between them.
            RA_inputData.Clear();

            switch (testType)
            {
                case CVTTestTypes.UK:
                    // Assignment here, not +=, is what discards previous Test_Setting content;
                    // later lines in the case append to this header.
                    report.Test_Setting = Utilities.ReportAddHeader("State Settings: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    RA_inputData.Add(new List<string> { "State Time", TestTemplate.CVTtest.UK.StateTime.ToString() });

                    // ColumnHeader1 gets two-cell rows (label, value), and the widths array
                    // carries one entry per cell, so it stays at two entries while rows stay at
                    // two cells.
                    report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, -80 } );
                    break;
                // Same layout as the UK case; only the StateTime source differs.
                case CVTTestTypes.Resistance:

                    report.Test_Setting = Utilities.ReportAddHeader("State Settings: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    RA_inputData.Add(new List<string> { "State Time", TestTemplate.CVTtest.Resistance.StateTime.ToString() });

                    report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, -80 } );
                    break;
                // Excitation builds three headed tables in sequence: state settings, demagnetize
                // settings and current measurement mode, all appended to the same Test_Setting
                // string.
                case CVTTestTypes.Excitation:

                    report.Test_Setting = Utilities.ReportAddHeader("State Settings: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    RA_inputData.Add(new List<string> { "V test",  TestTemplate.CVTtest.Excitation.Vtest.ToString() });
                    RA_inputData.Add(new List<string> { "Frequency", TestTemplate.CVTtest.Excitation.Frequency.ToString() });
                    RA_inputData.Add(new List<string> { "State Time", TestTemplate.CVTtest.Excitation.StateTime.ToString() });

                    report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, -80 } );

                    // Without this Clear the Demagnetize table would repeat the three
                    // state-setting rows above its own two.
                    RA_inputData.Clear();
                    // Appended with += so it follows the first table; each header call passes the
                    // shared counters by ref, so this header sees whatever ReportAddHeader left in
                    // them after the previous one.
                    report.Test_Setting += Utilities.ReportAddHeader("Demagnetize: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string> { "Time", TestTemplate.CVTtest.Excitation.DeMagTime.ToString() });
                    RA_inputData.Add(new List<string> { "% of V test", TestTemplate.CVTtest.Excitation.DeMagVol.ToString() });

                    report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, -80 } );
                    // Clears the demagnetize rows so the mode table holds only its single row.
                    RA_inputData.Clear();
                    report.Test_Setting += Utilities.ReportAddHeader("Current Measurement Mode: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    RA_inputData.Add(new List<string> { TestTemplate.CVTtest.Excitation.Ampermeter.GetDescription(), TestTemplate.CVTtest.Excitation.Ampermeter ==  CTEXCtMeasurmentModes.V7_1_1 ? "I exc < 500 mA" : "500 mA < I exc < 800 mA" });
                    report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, -80 } );
                    break;
                case CVTTestTypes.Ratio_and_Polarity:
                    report.Test_Setting = Utilities.ReportAddHeader("State Settings: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    RA_inputData.Add(new List<string> { "State Time", TestTemplate.CVTtest.RatioPolarityTest.StateTime.ToString() });
                    RA_inputData.Add(new List<string> { "at Calibration state", TestTemplate.CVTtest.RatioPolarityTest.CalibrationState.ToString() });
                    // Shows the enum's description text, not its member name, for the selected
                    // input.
                    RA_inputData.Add(new List<string> { "Analog Input No.", TestTemplate.CVTtest.RatioPolarityTest._1st_Binary.GetDescription() });

                    report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, -80 } );
                    break;
                case CVTTestTypes.SecondaryBurden:
                    // Header text here has no trailing colon and the table below uses a first
                    // width of 100 instead of 150.
                    report.Test_Setting = Utilities.ReportAddHeader("State Settings", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    // The label string carries a trailing space, which is printed as part of the
                    // label.
                    RA_inputData.Add(new List<string> { "ITest ", TestTemplate.CVTtest.SecondaryBurden.Itest.ToString() });
                    RA_inputData.Add(new List<string> { "State Time", TestTemplate.CVTtest.SecondaryBurden.StateTime.ToString() });

                    report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 } );

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the results section for a CVT test type. Table cases append to report.Assessment
        /// with +=, Excitation replaces it with =, Megger hands off to AssessmentMeggerReport, and
        /// every path ends in the instrument-path replacement at the bottom of the method.
        /// </summary>
        void ___Assessment(CVTTestTypes testType, Base_ReportElement report)
        {
            switch (testType)
            {
                case CVTTestTypes.Resistance:
                    // Each case clears the staging list itself; the Megger and default paths do
                    // not touch it.
                    RA_inputData.Clear();
                    // Choice of layout: with ShowResistance true the table has nine columns
                    // including nominal value, deviation and assessment; otherwise six columns
                    // with only measured and corrected values.
                    if (TestTemplate.CVTtest.TestObject.CVT_TestObje_ShowResistance == true)
                    {
                        RA_inputData.Add(new List<string> { "CorNo.", "Terminal", "V DC", "I DC", "R nom.", "R meas", "R corr", "R dev", "Assessment" });
                        // Cells are looked up by column name taken from the enum member's
                        // ToString(), so the DataTable's column names must match those member
                        // names or the DataRow indexer throws. DBNull cells print as empty
                        // strings. With zero rows only the header row reaches the builder.
                        for (int i = 0; i < TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows.Count; i++)
                        {
                            RA_inputData.Add(new List<string>
                            {
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colCore.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colTerminal.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colVDC.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colIDC.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colRnom.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colRmeas.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colRcorr.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colRdev.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colAssessmentR.ToString() ].ToString()
                            });
                        }
                        // Nine widths for nine cells per row; the widths array must change
                        // together with the header row. The three integers 3, 3, 4 are passed
                        // through unchanged to the builder.
                        report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 3, 3, 4, RA_inputData, new int[] { -70, 70, -90, -90, -80, -80, -80, -80, -80 } );
                    }
                    else
                    {
                        // Reduced header; each data row below must supply exactly these six cells
                        // in the same order.
                        RA_inputData.Add(new List<string> { "CorNo.", "Terminal", "V DC", "I DC", "R meas", "R corr" });
                        for (int i = 0; i < TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows.Count; i++)
                        {
                            RA_inputData.Add(new List<string>
                            {
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colCore.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colTerminal.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colVDC.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colIDC.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colRmeas.ToString() ].ToString(),
                                TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[ i ][ colCVTResistance.colRcorr.ToString() ].ToString()
                            });
                        }
                        // Six widths matching the six-column layout; the 3, 3, 4 arguments are the
                        // same as in the nine-column branch.
                        report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 3, 3, 4, RA_inputData, new int[] { -70, 70, -90, -80, -80, -80 } );
                    }

                    // After the table, a line break and the text returned by
                    // ___ReportForm_Test_Results_Assessment_Value_Assessment(true) are appended,
                    // in both ShowResistance layouts.
                    report.Assessment += "<br/>" + ___ReportForm_Test_Results_Assessment_Value_Assessment(true);

                    break;
                case CVTTestTypes.UK:
                    RA_inputData.Clear();

                    // UK table has nine columns and no per-row assessment column; the overall
                    // verdict is appended after the table instead.
                    RA_inputData.Add(new List<string> { "CorNo.", "Terminal", "Frequency", "I act", "V meas.", "V phase", "Rk", "Xk", "Zk" } );
                    for (int i = 0; i < TestTemplate.CVTtest.UK.dt_CVT_UK.Rows.Count; i++)
                    {
                        RA_inputData.Add(new List<string>
                        {
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colCore_UK.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colTerminal_UK.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colFrequency.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colIact.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colVmeas.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colVPhase.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colRk.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colXk.ToString() ].ToString(),
                            TestTemplate.CVTtest.UK.dt_CVT_UK.Rows[ i ][ colCVTUK.colZk.ToString() ].ToString()
                        });
                    }
                    // Same width list and builder arguments as the nine-column resistance table.
                    report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 3, 3, 4, RA_inputData, new int[] { -70, 70, -90, -90, -80, -80, -80, -80, -80 } );

                    report.Assessment += "<br/>" + ___ReportForm_Test_Results_Assessment_Value_Assessment(true);

                    break;
                case CVTTestTypes.Excitation:
                    RA_inputData.Clear();
                    // Unlike the table cases this assigns, so any text already in
                    // report.Assessment is replaced; Excitation also gets no verdict line
                    // appended.
                    report.Assessment = Utilities.ReportAddHeader("Result: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    RA_inputData.Add(new List<string> { "V exc.", TestTemplate.CVTtest.Excitation.Vexc.ToString() });
                    RA_inputData.Add(new List<string> { "I exc.", TestTemplate.CVTtest.Excitation.Iexc.ToString() });

                    // Two rows of label and value, rendered with the same two-column layout used
                    // for the settings tables.
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 150, -80 } );
                    break;
                case CVTTestTypes.Ratio_and_Polarity:
                    RA_inputData.Clear();
                    // Thirteen columns; the row initializer below lists thirteen cells in the same
                    // order, and the widths array at the builder call also has thirteen entries.
                    RA_inputData.Add(new List<string> { "CorNo.", "Phase", "V Test act", "V calc", "V meas.", "Ratio nom", "Ratio act", "Ratio dev", "Phase Nom", "Phase Act", "Phase dev", "Pol. Check", "Assessment" } );
                    for (int i = 0; i < TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows.Count; i++)
                    {
                        RA_inputData.Add(new List<string>
                        {
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colCoreNumber.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colPhase.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colVTestAct.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.V_calc.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colVmeas.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colRatioNom.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colRatioAct.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colRatioDev.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colPhaseNom.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colPhaseAct.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colPhaseDev.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colPolCheck.ToString() ].ToString(),
                            TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[ i ][ colCVTRatio.colAssessment.ToString() ].ToString(),

                        });
                    }
                    // Here the last two widths are positive while the other leading ones are
                    // mostly negative; they are passed to the builder as given.
                    report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 3, 3, 4, RA_inputData, new int[] { -70, 70, -90, -90, -80, -80, -80, -90, -80, -80, -80, 90, 80 } );

                    // Same verdict line as the resistance and UK cases, appended after the ratio
                    // table.
                    report.Assessment += "<br/>" + ___ReportForm_Test_Results_Assessment_Value_Assessment(true);

                    break;
                case CVTTestTypes.Megger:
                    // Megger output is produced entirely by AssessmentMeggerReport using the CVT
                    // Megger settings object; this method adds nothing else for it except the
                    // replacement at the end.
                    AssessmentMeggerReport(report, TestTemplate.CVTtest.Megger);
                    break;
                case CVTTestTypes.SecondaryBurden:
                    // SecondaryBurden appends a two-column key/value table of seven rows and no
                    // verdict line.
                    RA_inputData.Clear();
                    RA_inputData.Add(new List<string> { "I injection ", TestTemplate.CVTtest.SecondaryBurden.Iinj.ToString() });
                    RA_inputData.Add(new List<string> { "V meas ", TestTemplate.CVTtest.SecondaryBurden.Vmeas.ToString() });
                    RA_inputData.Add(new List<string> { "Z ", TestTemplate.CVTtest.SecondaryBurden.Impedance.ToString() });
                    RA_inputData.Add(new List<string> { "Angle ", TestTemplate.CVTtest.SecondaryBurden.Angle.ToString() });
                    RA_inputData.Add(new List<string> { "R ", TestTemplate.CVTtest.SecondaryBurden.R.ToString() });
                    RA_inputData.Add(new List<string> { "X ", TestTemplate.CVTtest.SecondaryBurden.X.ToString() });
                    RA_inputData.Add(new List<string> { "Actual Burden ", TestTemplate.CVTtest.SecondaryBurden.Power.ToString() });


                    // First width 100, matching the SecondaryBurden settings table.
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 } );
                    break;
                default:
                    break;
            }
            // Runs after every case, including Megger and default: each occurrence of
            // ImagePathOfInstrument in the assessment text is swapped for a fixed marker string.
            // Replace needs report.Assessment to be non-null here; on the appending paths += on a
            // null string still produces the appended text.
            report.Assessment = report.Assessment.Replace(ImagePathOfInstrument, "@@@@@@");
        }

        /// <summary>
        /// Builds a test-object block from TestTemplate.ResistanceTest.TestObject: three headed
        /// tables (test record, device data, resistance data) appended in order to the Value of a
        /// newly created element, which is returned to the caller.
        /// </summary>
        TestObjectReportElement AddToReportCableTest_TestObjects()
        {
            TestObjectReportElement report = new TestObjectReportElement();

            report.Value += Utilities.ReportAddHeader("Tested By: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // One header row plus one data row; this RowHeader1 overload takes no extra integer
            // arguments, unlike the ones used in the assessment tables.
            RA_inputData.Add(new List<string> { "Date", "Tested By", "Approved By" });
            // ToShortDateString formats using the current culture, so the printed date layout
            // depends on the machine settings.
            RA_inputData.Add(new List<string> { TestTemplate.ResistanceTest.TestObject.TestDateTime.ToShortDateString(), TestTemplate.ResistanceTest.TestObject.TestedBy.ToString(), TestTemplate.ResistanceTest.TestObject.ApprovedBy.ToString() });
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -150, 80, 80 } );


            report.Value += Utilities.ReportAddHeader("Device data: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Seven header cells; the data row on the next line must list its seven values in this
            // same order.
            RA_inputData.Add(new List<string> { "Device", "Serial Number", "Company", "Country", "Station", "Manufacturer", "Type" });
            RA_inputData.Add(new List<string> { TestTemplate.ResistanceTest.TestObject.NameOfDivece.ToString(), TestTemplate.ResistanceTest.TestObject.SerialNumber.ToString(), TestTemplate.ResistanceTest.TestObject.Company.ToString(), TestTemplate.ResistanceTest.TestObject.Country.ToString(), TestTemplate.ResistanceTest.TestObject.Station.ToString(), TestTemplate.ResistanceTest.TestObject.Manufacturer.ToString(), TestTemplate.ResistanceTest.TestObject.Type.ToString() }  );
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, -80 } );

            report.Value += Utilities.ReportAddHeader("Resistance: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Header strings are printed exactly as written, spelling included.
            RA_inputData.Add(new List<string> { "Ambedded temperature", "temperature correction factor", "Resistance", "Dev+", "Dev-" });
            // Five values in header order: ambient temperature, correction factor, nominal
            // resistance and the plus and minus deviations.
            RA_inputData.Add(new List<string> { TestTemplate.ResistanceTest.TestObject.AmbeddedTemp.ToString(), TestTemplate.ResistanceTest.TestObject.CorrectionFactor.ToString(), TestTemplate.ResistanceTest.TestObject.ResistanceNom.ToString(), TestTemplate.ResistanceTest.TestObject.ResistanceDevpluse.ToString(), TestTemplate.ResistanceTest.TestObject.ResistanceDevMiun.ToString() } );
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -120, -80, -80, -80, -80 } );

            return report;
        }

        /// <summary>
        /// Resistance-test settings. Unlike the CVT overload, Test_Setting is assigned after the
        /// switch on every path, so for a type without a case the list stays empty and an empty row
        /// list is what reaches the builder.
        /// </summary>
        void ___Test_Setting(ResistanceTestTypes testType, Base_ReportElement report)
        {
            RA_inputData.Clear();
            switch (testType)
            {
                case ResistanceTestTypes.Resistance:
                    RA_inputData.Add(new List<string> { "I Test", TestTemplate.ResistanceTest.Resistance.ITest.ToString() } );
                    RA_inputData.Add(new List<string> { "I inj", TestTemplate.ResistanceTest.Resistance.Iinj.ToString()  } );
                    RA_inputData.Add(new List<string> { "V Meas", TestTemplate.ResistanceTest.Resistance.Vmeas.ToString()   } );
                    // Label embeds the temperature: with AmbeddedTemp 20 the cell reads "C.F. @
                    // 20c", next to the CorrectionFactor value.
                    RA_inputData.Add(new List<string> { "C.F. @ " + TestTemplate.ResistanceTest.TestObject.AmbeddedTemp.ToString() + "c", TestTemplate.ResistanceTest.TestObject.CorrectionFactor.ToString() } );
                    // Shows ResistanceAct as stored; no multiplication happens here, the label
                    // only names the product.
                    RA_inputData.Add(new List<string> { "Rmeas * C.F", TestTemplate.ResistanceTest.Resistance.ResistanceAct.ToString()} );

                    break;
                default:
                    break;
            }
            // Assignment, so previous settings text on this report is replaced; no header is added
            // for this section.
            report.Test_Setting = Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 160, -80 } );
        }

        /// <summary>
        /// Builds an RTD test-object block: one header and a three-column table, appended to the
        /// Value of a new element that is returned.
        /// </summary>
        TestObjectReportElement AddToReportRTDTest_TestObjects()
        {
            TestObjectReportElement report = new TestObjectReportElement();
            report.Value += Utilities.ReportAddHeader("RTD data: ", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Third cell is an empty string so every row has three cells, matching the three
            // widths at the builder call.
            RA_inputData.Add(new List<string> { "Relay Output Type: ", TestTemplate.RTDTest.TestObject.RelayOutputType.GetDescription(), "" }  );
            RA_inputData.Add(new List<string> { "Value: ", TestTemplate.RTDTest.TestObject.Value.ToString(), "" }  );
            // Model is split over two cells: the description of Model_Part1 and the string form of
            // Model_Part2.
            RA_inputData.Add(new List<string> { "Model: ", TestTemplate.RTDTest.TestObject.Model_Part1.GetDescription(), TestTemplate.RTDTest.TestObject.Model_Part2.ToString() }                                         );
            report.Value += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 120, -80, -80 } );
            return report;
        }

        /// <summary>
        /// RTD settings; only RTDTestTypes.RTD writes anything, by assigning Test_Setting. Megger
        /// and any other value leave Test_Setting unchanged.
        /// </summary>
        void ___Test_Setting(RTDTestTypes testType, Base_ReportElement report)
        {
            RA_inputData.Clear();
            switch (testType)
            {
                case RTDTestTypes.RTD:
                    RA_inputData.Add(new List<string> { "State Time ", TestTemplate.RTDTest.RTD.StateTime.ToString() });
                    // Label includes the ± sign; the value is the DevTemp number as its ToString()
                    // prints it.
                    RA_inputData.Add(new List<string> { "Dev Temp ±", TestTemplate.RTDTest.RTD.DevTemp.ToString() });
                    report.Test_Setting = Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 } );
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// RTD results. The list is cleared before the switch here, so even Megger and default
        /// paths start with it empty.
        /// </summary>
        void ___Assessment(RTDTestTypes testType, Base_ReportElement report)
        {
            RA_inputData.Clear();
            switch (testType)
            {
                case RTDTestTypes.RTD:
                    RA_inputData.Add(new List<string> { "Value", "Actual Value", "Temperature", "Actual Temperature", "Dev", "Assessment" } );
                    for (int i = 0; i < TestTemplate.RTDTest.RTD.dt.Rows.Count; i++)
                    {
                        // Row is taken once per iteration; cells are read by column names from the
                        // colRTDDataTable member names, which must exist in the DataTable.
                        DataRow thisRow = TestTemplate.RTDTest.RTD.dt.Rows[ i ];

                        RA_inputData.Add(new List<string>
                        {
                            thisRow[ colRTDDataTable.ColValue.ToString() ].ToString(),
                            thisRow[ colRTDDataTable.ColActualValue.ToString() ].ToString(),
                            thisRow[ colRTDDataTable.ColTemperature.ToString() ].ToString(),
                            thisRow[ colRTDDataTable.ColActualTemperature.ToString() ].ToString(),
                            thisRow[ colRTDDataTable.ColDev.ToString() ].ToString(),
                            thisRow[ colRTDDataTable.ColAssessment.ToString() ].ToString()
                        });
                    }
                    // Six widths for six cells; zero data rows send only the header row to the
                    // builder.
                    report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -80, -80, -80, -80, -80, 80 } );
                    break;
                case RTDTestTypes.Megger:
                    // Megger results come from the shared AssessmentMeggerReport routine, given
                    // the RTD Megger settings.
                    AssessmentMeggerReport(report, TestTemplate.RTDTest.Megger);
                    break;
                default:
                    break;
            }
            // Same instrument-path replacement as the CVT overload, applied after every case.
            report.Assessment = report.Assessment.Replace(ImagePathOfInstrument, "@@@@@@");
        }
        /// <summary>
        /// Quick-test settings: appends two headed tables, "Current" then "Ins", to
        /// report.Test_Setting using +=, so calling this twice on one report repeats both tables.
        /// </summary>
        void ___Test_Setting(OC_QuickTestTypes testType, Base_ReportElement report)
        {
            RA_inputData.Clear();

            report.Test_Setting += Utilities.ReportAddHeader("Current", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Add(new List<string> { "Phase", TestTemplate.QuickTest.Phase.ToString() });
            RA_inputData.Add(new List<string> { "IS ", TestTemplate.QuickTest.Is.ToString() });
            // Row labelled "TMS" takes its value from QuickTest.IsTime.
            RA_inputData.Add(new List<string> { "TMS", TestTemplate.QuickTest.IsTime.ToString() });
            RA_inputData.Add(new List<string> { "Type", TestTemplate.QuickTest.TypeOvercurrent.ToString() });
            report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 } );

            // Cleared so the "Ins" table holds only its own two rows, not the four current rows
            // above.
            RA_inputData.Clear();
            report.Test_Setting += Utilities.ReportAddHeader("Ins", LevelIncludeNumber.H6, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Add(new List<string> { "I ins ", TestTemplate.QuickTest.Iins.ToString() });
            RA_inputData.Add(new List<string> { "Time", TestTemplate.QuickTest.IinsTime.ToString() });
            report.Test_Setting += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 } );

        }
        #endregion AMProSequencer
    }
}
