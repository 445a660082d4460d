/*
 * Runs the sequencer controller's setup, keeps its state in step when the hardware configuration
 * or the loaded Rio data changes, and builds report fragments for a quick test and an under/over
 * voltage test. Each report method fills the shared RA_inputData row list and hands it to a
 * Utilities table builder. It then stores or appends the resulting markup string on a report
 * element. Headings get their numbers through the RA_counter1 to RA_counter4 fields, passed by
 * ref, so numbering continues from one call to the next. Because RA_inputData is shared, each
 * table has to clear it before adding its rows, or the previous table's rows would be carried
 * over.
 */
using System;
using System.Collections.Generic;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.Extra;
using QuareLia.Rio;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : LorroVan.Master.MasterController
    {
        #region Contractor
        /// <summary>
        /// The base constructor runs first with vccSwitch and initialControllerType. The test types
        /// are then stored before New(newArgument) runs, so any code reached from New already sees
        /// sequencerTestTypes set.
        /// </summary>
        public AMProSequencerController(SequencerTestTypes sequencerTestTypes, VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal) : base(vccSwitch, initialControllerType)
        {
            this.sequencerTestTypes = sequencerTestTypes;
            New(newArgument);
        }
        #endregion
        #region Destractor
        ~AMProSequencerController()
        {
        }
        #endregion
        #region Method
        /// <summary>
        /// The order matters: the software/hardware channel mapping is refreshed first, so every
        /// later step validates and updates against the new channels. Graph visibility is updated
        /// as its own step after the test update, then the Comtrade export parameters are updated,
        /// and the signal view data is validated last.
        /// </summary>
        public override void OnHardwareConfigChange()
        {
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
            ValidationOperationDataInSignalViewDataByHardwareConfig();
            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            UpdateGraphVisibility();
            UpdateExportComtradeParameters();
            ValidationSignalViewData();
        }
        public override void OnRioChangeWhenTestIsClear()
        {
            // Falls back to CharacteristicViewTypes.None when the current view needs a Rio section
            // that the new Rio data lacks. An Overcurrent view with RioData.Overcurrent null, or a
            // Differential view with RioData.Differential null, is reset before the updates below
            // run.
            if ((CharacteristicViewData.Type == CharacteristicViewTypes.Overcurrent && RioData.Overcurrent == null) ||
                (CharacteristicViewData.Type == CharacteristicViewTypes.Differential && RioData.Differential == null))
                CharacteristicViewData.Type = CharacteristicViewTypes.None;

            UpdateTestRioChange();
            UpdateLinks();
            UpdateOfList();
            InitImpedanceViewCurveList();
            OnReportBrowseCustomChange();
            // Recomputes the ramp-related test info for each frame index from 0 to FrameCount - 1;
            // with FrameCount 0 the loop does nothing. Graph visibility is refreshed only after
            // every frame has been recalculated.
            for (int i = 0; i < FrameCount; i++)
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(i);
            UpdateGraphVisibility();
        }
        #endregion
    }

    public partial class AMProSequencerController
    {
        #region CreateReport

        #region CreateReport_TestResult

        #region ___Assessment
        /// <summary>
        /// Builds the quick-test result block as a "Result" H6 heading followed by a three-column
        /// table. Each row holds a label, the actual value and, for the three time rows, the
        /// deviation. The pick-up and drop-off rows leave the third cell empty.
        /// </summary>
        private void ___Assessment(OC_QuickTestTypes testType, Base_ReportElement report)
        {
            RA_inputData.Clear();
            // Uses plain assignment, so any earlier Assessment text on this element is replaced
            // rather than extended. The table is then appended to it below.
            report.Assessment = Utilities.ReportAddHeader("Result", LevelIncludeNumber.H6, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            RA_inputData.Add(new List<string> { "Pick-up ", TestTemplate.QuickTest.PickupAct.ToString(), "" });
            RA_inputData.Add(new List<string> { "Drop off", TestTemplate.QuickTest.DropAct.ToString(), "" });
            RA_inputData.Add(new List<string> { "Time 2In", TestTemplate.QuickTest.TimeIn2.ToString(), TestTemplate.QuickTest.DevTimeIn2.ToString() });
            RA_inputData.Add(new List<string> { "Time 4In", TestTemplate.QuickTest.TimeIn4.ToString(), TestTemplate.QuickTest.DevTimeIn4.ToString() });
            RA_inputData.Add(new List<string> { "Time High Set", TestTemplate.QuickTest.TimeHighSet.ToString(), TestTemplate.QuickTest.DevTimeHighSet.ToString() });
            // The first column is 520 wide and the two value columns 80 each.
            report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 520, -80, -80 });
        }
        #endregion
        #endregion

        #region CreateReport_UVoltageTest

        #region TestObject
        /// <summary>
        /// Assembles a new test-object element in a fixed order: a "Tested By" table, a
        /// general-information table, a test-setting table, a per-stage table, and finally the
        /// value assessment.
        /// </summary>
        private TestObjectReportElement AddToReportUOVoltageTest_TestObjects()
        {
            TestObjectReportElement report = new TestObjectReportElement();
            report.Value += Utilities.ReportAddHeader("Tested By: ", LevelIncludeNumber.H6, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // Cleared after the heading is written, so this table starts with none of the rows
            // left over from an earlier report table.
            RA_inputData.Clear();
            // For the row-header table builder, the first list added here is the header row
            // ("Date", "Tested By", "Approved By"), and the next list holds the values under it.
            RA_inputData.Add(new List<string> { "Date", "Tested By", "Approved By" });
            // ToShortDateString formats the test date in the current culture's short date pattern,
            // so the report text depends on the machine's culture settings.
            RA_inputData.Add(new List<string> { TestTemplate.UOVoltageTest.TestObject.TestDateTime.ToShortDateString().ToString(), TestTemplate.UOVoltageTest.TestObject.TestedBy.ToString(), TestTemplate.UOVoltageTest.TestObject.ApprovedBy.ToString() });
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                                                                ReportForm.ReportDocumentSettings.FontsBody,
                                                                ReportForm.ReportDocumentSettings.FitWidth,
                                                                RA_inputData, new int[]
                                                                    { -150, 80,  80,  });

            report.Value += Utilities.ReportAddHeader("General Information: ", LevelIncludeNumber.H6, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Type: ", TestTemplate.UOVoltageTest.TestObject.RelayType.ToString() });
            RA_inputData.Add(new List<string> { "Serial Number: ", TestTemplate.UOVoltageTest.TestObject.SN.ToString() });
            RA_inputData.Add(new List<string> { "Station: ", TestTemplate.UOVoltageTest.TestObject.Station.ToString() });
            RA_inputData.Add(new List<string> { "Feeder/Bay: ", TestTemplate.UOVoltageTest.TestObject.Feeder.ToString() });
            RA_inputData.Add(new List<string> { "Manufacturer: ", TestTemplate.UOVoltageTest.TestObject.Manufacturer.ToString() });
            // The label column is 580 wide and the value column 80.
            report.Value += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 580, -80 });

            report.Value += Utilities.ReportAddHeader("Test Setting: ", LevelIncludeNumber.H6, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // These three values are written through GetDescription rather than ToString, so the
            // report shows each enum's description text.
            RA_inputData.Add(new List<string> { "Function Type: ", TestTemplate.UOVoltageTest.TestObject.FunctionType.GetDescription() });
            RA_inputData.Add(new List<string> { "Vnom sec: ", TestTemplate.UOVoltageTest.TestObject.PTSecondary.GetDescription() });
            RA_inputData.Add(new List<string> { "Operation Mode: ", TestTemplate.UOVoltageTest.TestObject.OperationMode.GetDescription() });
            report.Value += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 580, -80 });
            // The break separates the settings tables from the per-stage table that follows.
            report.Value += "<br/>";

            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Stage No.", "V setting", "Voltage Type", "Time setting", "Reset Ratio", "Tol time", "TolVoltage" });
            // Adds one report row per row of dt_TestObject; with zero rows the table holds only
            // its header. Each cell is read by the enum member's name, so the DataTable columns
            // must be named exactly after the ColUOVoltageTest members. A missing name makes the
            // DataRow indexer throw.
            for (int i = 0; i < TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows.Count; i++)
            {
                RA_inputData.Add(new List<string> { TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[i][ColUOVoltageTest.colStage.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[i][ColUOVoltageTest.colVoltageSetting.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[i][ColUOVoltageTest.colVolType.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[i][ColUOVoltageTest.colTimeSetting.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[i][ColUOVoltageTest.colResetRatio.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[i][ColUOVoltageTest.colTolTime.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[i][ColUOVoltageTest.colTolV.ToString()].ToString()});
            }
            // Seven header columns and seven width entries, one width per column.
            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                                                                ReportForm.ReportDocumentSettings.FontsBody,
                                                                ReportForm.ReportDocumentSettings.FitWidth,
                                                                RA_inputData, new int[]
                                                                    { -70 , 70, -90, -90, -90, -80, -80,  });
            report.Value += "<br/>" + ___ReportForm_Test_Results_Assessment_Value_Assessment(true, false);

            return report;
        }
        #endregion
        #region ___Test_Setting
        /// <summary>
        /// Always leaves Test_Setting empty, whatever the test type.
        /// </summary>
        private void ___Test_Setting(UOVoltageTestTypes testType, UV_VoltageReportElement report)
        {
            report.Test_Setting = "";
        }
        #endregion
        #region ___Test_Plan
        private void ___Test_Plan(UOVoltageTestTypes testType, UV_VoltageReportElement report)
        {
            // Only UOVoltageTestTypes.UOVoltageTest produces output; for any other value Test_Plan
            // keeps whatever it held before.
            switch (testType)
            {
                case UOVoltageTestTypes.UOVoltageTest:
                    RA_inputData.Clear();
                    // The header row has eleven columns. Each data row below reads the matching
                    // eleven ColUOVTest columns by name from dt_UOVTest, one report row per
                    // DataTable row.
                    RA_inputData.Add(new List<string> { "Stage No.", "FaultType", "Time Test", "Pickup Test", "Drop Test", "Pickup Start", "PickUp End", "DropOff End", "dt pickup", "dt dropoff", "dv" });
                    for (int i = 0; i < TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows.Count; i++)
                        RA_inputData.Add(new List<string> { TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colStageNO.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colFaultType.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colISTimeTest.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colISPickup.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colISDropoff.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colFrom.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colTo.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.colEnd.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.coldt.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.coldtDropoff.ToString()].ToString(),
                                                          TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[i][ColUOVTest.coldv.ToString()].ToString()});
                    // Appends with +=, so calling this twice on the same element would place two
                    // plan tables one after the other.
                    report.Test_Plan += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                                                                       ReportForm.ReportDocumentSettings.FontsBody,
                                                                       ReportForm.ReportDocumentSettings.FitWidth,
                                                                       RA_inputData, new int[]
                                                                           { -70 , 70,
                                                            -90, -90, -90, -80, -80,
                                                            -80, -90, -80, -80, -80});
                    // The value assessment follows the plan table after a line break, with the
                    // same flag arguments used for the test-object section.
                    report.Test_Plan += "<br/>" + ___ReportForm_Test_Results_Assessment_Value_Assessment(true, false);

                    break;
            }
        }
        #endregion
        #region ___Table_View
        /// <summary>
        /// Always leaves Table_View empty, whatever the test type.
        /// </summary>
        private void ___Table_View(UOVoltageTestTypes testType, UV_VoltageReportElement report)
        {

            report.Table_View = "";
        }
        #endregion 
        #region ___Detail_View
        /// <summary>
        /// Always leaves Detail_View empty, whatever the test type.
        /// </summary>
        private void ___Detail_View(UOVoltageTestTypes testType, UV_VoltageReportElement report)
        {
            report.Detail_View = "";
        }
        #endregion
        #region ___Assessment
        private void ___Assessment(UOVoltageTestTypes testType, UV_VoltageReportElement report)
        {
            // The assessment text is built in a local string and written to the report element
            // once at the end.
            string _assessment = "";
            // Each of the three assessment blocks is written only when its own table holds at
            // least one row; with all three empty the result is just two "<br/>" separators and
            // no headings.
            if (DtblTimeAssessment.Rows.Count > 0)
            {
                _assessment += ("Time Assessment");
                _assessment += ___ReportForm_Test_Results_Assessment_Time_Assessment(true, false);
            }
            // The separator is added whether or not the time block was written, so block positions
            // stay fixed. For example, with only the ramp table filled, the result is "<br/>",
            // then the ramp block, then "<br/>".
            _assessment += ("<br/>");
            if (DtblRampAssessment.Rows.Count > 0)
            {
                _assessment += ("Ramp Assessment");
                _assessment += ___ReportForm_Test_Results_Assessment_Ramp_Assessment(true, false);
            }
            _assessment += ("<br/>");
            if (DtblCalculatedConditions.Rows.Count > 0)
            {
                _assessment += ("Drop Ratio Assessment");
                _assessment += ___ReportForm_Test_Results_Assessment_Calculated_Assessment(true, false);
            }

            // Assignment replaces any earlier Assessment on this element, unlike the += used for
            // Test_Plan.
            report.Assessment = _assessment;
        }
        #endregion
        #endregion

        #endregion
    }
}
