/*
 * Prepares, evaluates and reports the function-room tests of the controller, and writes report
 * sections shared by its test kinds. MakeFunctionTestReady walks the function tables, or the
 * magnetic cursor in single-test mode, and queues a TestPackage for each untested point after
 * filling its TestInfo from testNearCloneForRunningTest. Each package is built with its fault type
 * and row index, which UseFunctionTestResult and UseStabilityTestResult later read back to find
 * the same table row, evaluate it and refresh its image and assessment cells. ClearFunction
 * returns points to their untested look. The report methods share the RA_inputData row buffer and
 * hand formatted tables or headers to Add_Data_To_Array, while the RA_counter fields carry heading
 * numbers from one call to the next.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using LorroVan.Master;
using System;
using System.Collections.Generic;
using System.Data;

namespace LorroVan.Medium
{
    public partial class MediumController : MasterController
    {
        /// <summary>
        /// Turns the measured result of the current stability package into a test state, shows it
        /// in the stability table row (full runs only), copies it to TestNear and passes the point
        /// to SetStabilityExtraData.
        /// </summary>
        private void UseStabilityTestResult(bool isOnlineTestResult)
        {
            var synchronizerTestMagneticElement = this.TestPackages[this.CurrentPackageNumberForPackage].TestSets[this.CurrentSetNumberForPackage].TestInfoList[this.CurrentTestInfoNumberForPackage];
            // FaultType and RowNumber are the table coordinates the package was built with, so
            // they lead back to the row this result belongs to.
            var tmpFaultType = this.TestPackages[this.CurrentPackageNumberForPackage].FaultType;
            var tmpRowNumber = this.TestPackages[this.CurrentPackageNumberForPackage].RowNumber;
            
            BaseStability stabilityTestPoint;

            // In a full run the point is the object stored in that row's colObject cell; in
            // single-test mode there is no table row and the controller's MagneticStability point
            // is evaluated instead.
            if (!this.IsSingleTest)
                stabilityTestPoint = this.DtblStability[tmpFaultType].Rows[tmpRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseStability;
            else
                stabilityTestPoint = this.MagneticStability;

            // The state must be computed before the image and assessment cells are written below,
            // because both are read from the point's new State and StateContent.
            CalculateShotCheckSearchStabilityState(stabilityTestPoint, isOnlineTestResult);

            if (!this.IsSingleTest)
            {
                // DuringTest shows the DuringTest image and Passed shows the passed image; every
                // other state, including None and Out_Of_Range, falls through to the failed image.
                this.DtblStability[tmpFaultType].Rows[tmpRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = stabilityTestPoint.State == TestState.DuringTest ? Properties.Resources.DuringTest : stabilityTestPoint.State == TestState.Passed ? Properties.Resources.passed : stabilityTestPoint.State == TestState.DuringTest ? Properties.Resources.DuringTest : Properties.Resources.failed;
                (this.DtblStability[tmpFaultType].Rows[tmpRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = stabilityTestPoint.StateContent.SText;
            }

            // TestNear.State mirrors the evaluated point so that later code reading the running
            // test sees the same outcome as the table.
            this.TestNear.State = stabilityTestPoint.State;

            this.SetStabilityExtraData(stabilityTestPoint);
        }
        private void MakeFunctionTestReady()
        {
            // Nothing is queued unless the controller is a function room; other room types leave
            // TestPackages as they are.
            if (base.Type == ControllerRoomTypes.Function)
            {
                if (base.IsSingleTest)
                {
                    // In single-test mode only a predefined-fault test queues work; other
                    // single-test types add no package here.
                    if (base.SingleTestType == TestTypes.Predefined_Fault)
                    {
                        var cursor = base.MagneticCursor;

                        // The point values are calculated into the running-test clone first,
                        // because Fill copies its settings from that clone into the cursor's
                        // TestInfo.
                        CalcShotPointValues(this.testNearCloneForRunningTest, cursor);

                        cursor.TestInfo.Fill(this.testNearCloneForRunningTest, base.Type, this.Communication.AMTData, base.TesterSampleRate, base.TurnOffRelayForWinding);

                        // A cursor that already has a state is not queued again, so repeating a
                        // single test on an evaluated point leaves the package list unchanged.
                        if (cursor.State == TestState.None)
                            base.TestPackages.Add(new TestPackage(new TestSet(cursor.TestInfo), (int)base.SingleTestType, cursor.FaultType, 0));
                        // The check is on the whole package list, so the message appears only when
                        // nothing at all is queued; the cursor shape is then reset and a cancel
                        // event is raised before returning.
                        if (base.TestPackages.Count == 0)
                        {
                            OnControllerShowMessageBox(new General.OnControllerShowMessageEventArgs() { Message = "No point find for applyng single test." });
                            CalculateMagneticCursorShape_Normal(false);
                            OnControllerChanged(new General.OnControllerChangeEventArgs() { Type = General.ControllerChangeTypes.f01_Abstract_ShotCancelSingleTestByDevice });
                            return;
                        }
                    }
                }
                else
                {
                    // The three branches are exclusive and picked in order: selected rows of the
                    // current fault type, then every row of the current fault type, then every row
                    // of every fault type.
                    if (base.IsSelectedFunctionTest)
                    {
                        for (int i = 0; i < base.SelectedFunctionRows.Count; i++)
                        {
                            var stfe = this.DtblFunction[base.FaultType].Rows[base.SelectedFunctionRows[i]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;

                            MakeOneFunctionTest(base.FaultType, base.SelectedFunctionRows[i], stfe);
                        }
                    }
                    else if (base.IsSelectedFaultType)
                    {
                        for (int j = 0; j < this.DtblFunction[base.FaultType].Rows.Count; j++)
                        {
                            var stfe = this.DtblFunction[base.FaultType].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;

                            MakeOneFunctionTest(base.FaultType, j, stfe);
                        }
                    }
                    else if (!base.IsSelectedShotTest && !base.IsSelectedCheckTest && !base.IsSelectedSearchTest && !base.IsSelectedPDTest && !base.IsSelectedStabilityTest)
                    {
                        for (int i = 0; i < FaultTypeCount; i++)
                        {
                            for (int j = 0; j < this.DtblFunction[i].Rows.Count; j++)
                            {
                                var stfe = this.DtblFunction[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;

                                MakeOneFunctionTest(i, j, stfe);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Queues one function point as a predefined-fault package tagged with fault type i and row
        /// j, so the result handler can find the row again; points that already have a state are
        /// skipped.
        /// </summary>
        private void MakeOneFunctionTest(int i, int j, SynchronizerTestFunctionElement stfe)
        {
            if (stfe.State == TestState.None) /* Not Tested */
            {
                // As in the single-test path, the clone is updated with this point's values before
                // Fill reads it into the point's TestInfo.
                CalcFunctionPointValues(this.testNearCloneForRunningTest, stfe);

                stfe.TestInfo.Fill(this.testNearCloneForRunningTest, base.Type, this.Communication.AMTData, base.TesterSampleRate, base.TurnOffRelayForWinding);

                // Start conditions of 31 or more are rewritten: the first queued point gets 21,
                // later points get the value minus 20, e.g. 35 becomes 15. Values below 31 are
                // kept as filled.
                if (Convert.ToInt32(TestNear.StartCondition) >= 31)
                {
                    if (!base.IsFirstPoint)
                        stfe.TestInfo.HardwareConfigInfo.StartCondition = Convert.ToInt32(TestNear.StartCondition) - 20;
                    else
                        stfe.TestInfo.HardwareConfigInfo.StartCondition = 21;
                }

                base.TestPackages.Add(new TestPackage(new TestSet(stfe.TestInfo), (int)TestTypes.Predefined_Fault /*Predefined_Fault*/, i, j));

                // IsFirstPoint is cleared only when a package is actually added, so skipped points
                // do not use up the first-point start condition.
                base.IsFirstPoint = false;
            }
        }
        /// <summary>
        /// Evaluates the current function package and updates its table row. Unlike the stability
        /// handler it does not set TestNear.State itself, because CalculateFunctionState already
        /// does.
        /// </summary>
        private void UseFunctionTestResult(bool isOnlineTestResult)
        {
            var tmpFaultType = this.TestPackages[this.CurrentPackageNumberForPackage].FaultType;
            var tmpRowNumber = this.TestPackages[this.CurrentPackageNumberForPackage].RowNumber;
            
            SynchronizerTestFunctionElement functionTestPoint;

            // In single-test mode the controller's MagneticFunction point is evaluated instead of
            // a table row.
            if (!this.IsSingleTest)
                functionTestPoint = this.DtblFunction[tmpFaultType].Rows[tmpRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;
            else
                functionTestPoint = this.MagneticFunction;

            CalculateFunctionState(functionTestPoint, isOnlineTestResult);

            if (!this.IsSingleTest)
            {
                this.DtblFunction[tmpFaultType].Rows[tmpRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = functionTestPoint.State == TestState.DuringTest ? Properties.Resources.DuringTest : functionTestPoint.State == TestState.Passed ? Properties.Resources.passed : functionTestPoint.State == TestState.DuringTest ? Properties.Resources.DuringTest : Properties.Resources.failed;
                (this.DtblFunction[tmpFaultType].Rows[tmpRowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = functionTestPoint.StateContent.SText;
            }

            SetFunctionExtraData(functionTestPoint);
        }
        /// <summary>
        /// Places the point's result cursor from the measured signal, derives its times and state,
        /// and copies that state to both the point and TestNear.
        /// </summary>
        private void CalculateFunctionState(SynchronizerTestFunctionElement stpe, bool isOnlineTestResult)
        {
            // TimeArray and the start time are recalculated first, because the comparison below
            // reads TestNear.TimeArray[0].
            CalculateTimeArrayAndStartTimeForCurrentState(true);

            // If the total result time is below the first TimeArray entry, no signal is measured
            // and the cursor is put at System2's DF and DV values.
            if (base.TotalTimeResult < base.TestNear.TimeArray[0])
                stpe.CursorResult.Position = new ZedGraph.PointPair(stpe.System2.DF.Value, stpe.System2.DV.Value);
            else {
                // Otherwise the signal is measured at TotalTimeResult with the NCycleP2P
                // calculation on the INS value.
                Master.SignalResult signalResult = CalculatePointByTimeAnySignal(SignalViewCalculateType.NCycleP2P, 1, -1, BothRMSINS.INS, false, base.TotalTimeResult, 0, -1, false, false, false, false);

                // The cursor is the deviation from System1: e.g. a measured 50.2 frequency with
                // System1.F at 50 gives x = 0.2, and the same subtraction with System1.V gives y.
                stpe.CursorResult.Position = new ZedGraph.PointPair(signalResult.Frequency - stpe.System1.F.Value, signalResult.RMS - stpe.System1.V.Value);
            }

            // Times are derived from the new cursor position before the state is evaluated on that
            // cursor.
            CalcTestPointTimes(stpe.CursorResult);

            CalculateShotCheckSearchStabilityState(stpe.CursorResult, isOnlineTestResult);

            stpe.State = stpe.CursorResult.State;
            this.TestNear.State = stpe.State;
        }
        /// <summary>
        /// Empty virtual hook; derived controllers may override it, and this class gives it no
        /// behaviour.
        /// </summary>
        protected virtual void CalculateFunctionStateAndDrawLine(BaseTestPointElement btpe)
        {
           
        }

        /// <summary>
        /// Resets function points to their untested look. It returns at once outside a function
        /// room, and each branch disposes the TestNear clone it used as the template for
        /// recalculating point values.
        /// </summary>
        public void ClearFunction()
        {
            if (this.Type != ControllerRoomTypes.Function)
                return;

            var TestNearClone = this.TestNear.Clone();

            // In failed-only mode the rows are scanned in the current fault type and only rows
            // whose state is not None, Out_Of_Range or Passed are cleared.
            if (base.IsFaildFunctionTest)
            {
                for (int j = 0; j < this.DtblFunction[FaultType].Rows.Count; j++)
                {
                    TestState ts = (this.DtblFunction[FaultType].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State;

                    switch (ts)
                    {
                        // These three states are left untouched; DuringTest and every failed state
                        // fall to the default branch and are cleared.
                        case TestState.None:
                        case TestState.Out_Of_Range:
                        case TestState.Passed:
                            break;
                        default:
                            var dr = this.DtblFunction[base.FaultType].Rows[j];
                            ClearOneFunction(TestNearClone, dr);

                            break;
                    }
                }

                TestNearClone.Dispose();
            }
            else if (base.IsSelectedFunctionTest)
            {
                // Selected-row mode clears exactly the listed row indexes of the current fault
                // type, whatever their state.
                for (int i = 0; i < base.SelectedFunctionRows.Count; i++)
                {
                    var dr = this.DtblFunction[base.FaultType].Rows[base.SelectedFunctionRows[i]];

                    ClearOneFunction(TestNearClone, dr);
                }

                TestNearClone.Dispose();
            }
            else
            {
                // With no selection mode every row of every fault type is cleared.
                for (int i = 0; i < FaultTypeCount; i++)
                {
                    for (int j = 0; j < this.DtblFunction[i].Rows.Count; j++)
                    {
                        var dr = this.DtblFunction[i].Rows[j];

                        ClearOneFunction(TestNearClone, dr);
                    }
                }

                TestNearClone.Dispose();
            }
        }
        /// <summary>
        /// Clears the plotted result of one row and recalculates its point values from the given
        /// clone. The assessment text is refreshed even when no result is ready.
        /// </summary>
        private void ClearOneFunction(_Test TestNearClone, System.Data.DataRow dr)
        {
            var stpe = dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;

            // The graph line and point are reset only once results exist; before that the row
            // keeps its current image.
            if (base.IsResultReady)
            {
                stpe.CursorResult.LineItem.Clear();
                // The line is emptied, hidden, stripped of symbols and greyed, so a cleared point
                // leaves no visible trace on the graph.
                stpe.CursorResult.LineItem.IsVisible = false;

                stpe.CursorResult.LineItem.Symbol.Type = ZedGraph.SymbolType.None;

                stpe.CursorResult.LineItem.Color = System.Drawing.Color.DarkGray;

                CalcFunctionPointValues(TestNearClone, stpe);

                ClearPoint(stpe);

                // After ClearPoint the image shows outOfRange if the point's state is
                // Out_Of_Range, and notTested for any other state.
                dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (stpe.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested);
            }

            (dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = stpe.StateContent.SText;
        }

        /// <summary>
        /// Writes the fault inception mode, angle and DC-offset flag as two borderless rows; the
        /// blank first cell uses the 10-wide spacer column.
        /// </summary>
        public void ___ReportForm_Test_Settings_Fault_Inception()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "Mode:", this.FaultInceptionModel.ToString(), "Angle:", this.FaultInceptionAngle.ToString() });
            RA_inputData.Add(new List<string> { "", "DC-offset:", IsActiveDCOffsett ? "yse" : "no", "", "" });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(base.ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }
        /// <summary>
        /// Reports the three frame timeouts and the time reference; FrameList[0], [1] and [2] are
        /// read as prefault, fault and postfault, so at least three frames must exist.
        /// </summary>
        public void ___ReportForm_Test_Settings_Times()
        {
            var frame_PreFault = base.TestNear.FrameList[0];
            var frame_Fault = base.TestNear.FrameList[1];
            var frame_PostFault = base.TestNear.FrameList[2];

            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "Prefault:", frame_PreFault.TriggerSetting.TimeOut.ToString(), "Max. fault:", frame_Fault.TriggerSetting.TimeOut.ToString() });
            RA_inputData.Add(new List<string> { "", "Postfault:", frame_PostFault.TriggerSetting.TimeOut.ToString(), "Time reference:", this.TimeReference.ToString() });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(base.ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }
        /// <summary>
        /// Writes the relative and absolute search resolutions and the maximum number of search
        /// points.
        /// </summary>
        public void ___ReportForm_Test_Settings_Search_Settings()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "Search res. rel.:", this.RelativeSearchResolution.ToString(), "Search res. abs.:", this.AbsoluteSearchResolution.ToString() });
            RA_inputData.Add(new List<string> { "", "Maximum point number:", base.SearchMaxPointNumber.ToString(), "", "" });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(base.ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }
        /// <summary>
        /// Adds an Auxiliary Binary Outputs section only when at least one contact is active;
        /// otherwise nothing is written and the heading counters stay unchanged.
        /// </summary>
        public void ___ReportForm_Test_Settings_Auxiliary_Binary_Outputs()
        {
            bool isActive = false;
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                if (base.HardwareData.BinaryOutputConfig.ContactDataList[i].Active) { isActive = true; break; }
            }
            if (!isActive)
                return;

            // The H2 header comes first, then one H3 table each for prefault, fault and postfault,
            // so the ref counters number the sub-headings beneath it.
            Add_Data_To_Array(Utilities.ReportAddHeader("Auxiliary Binary Outputs", LevelIncludeNumber.H2, base.ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));


            RA_inputData.Clear();
            Add_Data_To_Array(Utilities.ReportAddHeader("Prefault", LevelIncludeNumber.H3, base.ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
            RA_inputData.Add(new List<string> { "Output", "Name","State" });
            // Only active contacts get a row, numbered from 1, with the configured label and the
            // contact status taken from the matching frame.
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                if (base.HardwareData.BinaryOutputConfig.ContactDataList[i].Active)
                    RA_inputData.Add(new List<string> { (i + 1).ToString(), base.HardwareData.BinaryOutputConfig.ContactDataList[i].Label, base.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[i].Status.GetDescription(0) });
            }
            // Each table starts with a header row, so a section with one active output produces
            // two rows.
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 40, 200, 200 }));

            RA_inputData.Clear();
            Add_Data_To_Array(Utilities.ReportAddHeader("Fault", LevelIncludeNumber.H3, base.ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
            RA_inputData.Add(new List<string> { "Output", "Name", "State" });
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                if (base.HardwareData.BinaryOutputConfig.ContactDataList[i].Active)
                    RA_inputData.Add(new List<string> { (i + 1).ToString(), base.HardwareData.BinaryOutputConfig.ContactDataList[i].Label, base.TestNear.FrameList[1].BinOutConfig.BinaryOutputContacts[i].Status.GetDescription(0) });
            }
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 40, 200, 200 }));

            RA_inputData.Clear();
            Add_Data_To_Array(Utilities.ReportAddHeader("Postfault", LevelIncludeNumber.H3, base.ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
            RA_inputData.Add(new List<string> { "Output", "Name", "State" });
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                if (base.HardwareData.BinaryOutputConfig.ContactDataList[i].Active)
                    RA_inputData.Add(new List<string> { (i + 1).ToString(), base.HardwareData.BinaryOutputConfig.ContactDataList[i].Label, base.TestNear.FrameList[2].BinOutConfig.BinaryOutputContacts[i].Status.GetDescription(0) });
            }
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 40, 200, 200 }));
        }

        /// <summary>
        /// Merges the counts from the five summary helpers into one overall state, writes it as a
        /// single report row and returns it.
        /// </summary>
        public override TestState Test_State_Summary()
        {
            TestState ts = TestState.None;

            // The buffer is created here if it does not exist yet, because this summary may run
            // before the other report methods have used it.
            if (RA_inputData != null)
                RA_inputData.Clear();
            else
                RA_inputData = new List<List<string>>();
            
            
            int totalCount = 0;
            int notTestedCount = 0;
            int passedCount = 0;
            int FailedCount = 0;
            int outofRangeCount = 0;

            //Shot
            this.GetShotSummery(ref totalCount, ref notTestedCount, ref passedCount, ref FailedCount, ref outofRangeCount);

            //Check
            this.GetCheckSummery(ref totalCount, ref notTestedCount, ref passedCount, ref FailedCount, ref outofRangeCount);

            //Search
            this.GetSearchSummery(ref totalCount, ref notTestedCount, ref passedCount, ref FailedCount, ref outofRangeCount);

            //PD
            this.GetPDSummery(ref totalCount, ref notTestedCount, ref passedCount, ref FailedCount, ref outofRangeCount);

            //Stability
            this.GetStabilitySummery(ref totalCount, ref notTestedCount, ref passedCount, ref FailedCount, ref outofRangeCount);



            // Priority is Failed, then Passed, then None, then Out_Of_Range: e.g. 0 failed, 2
            // passed and 3 not tested give Passed. If every count stays zero the result remains
            // None.
            if (FailedCount >= 1)
                ts = TestState.Failed;
            else if (passedCount >= 1)
                ts = TestState.Passed;
            else if (notTestedCount >= 1)
                ts = TestState.None;
            else if (outofRangeCount >= 1)
                ts = TestState.Out_Of_Range;

            // The state's description is written as the single visible cell next to the blank
            // spacer column.
            RA_inputData.Add(new List<string> { "", ts.GetDescription(0) });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(base.ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 700 }));

            return ts;
        }
        
        /// <summary>
        /// Writes a per-type table of total, passed, failed and not-tested points when results are
        /// ready, and otherwise a single Not Tested row.
        /// </summary>
        public void ___ReportForm_Abstract_Test_State_Detail()
        {
            RA_inputData.Clear();

            if (base.IsResultReady)
            {
                int shotCount = 0, checkCount = 0, searchCount = 0, PDCount = 0, stabilityCount = 0;

                int shotFailed = 0, checkFailed = 0, searchFailed = 0, PDFailed = 0, stabilityFailed = 0;

                int shotNotTest = 0, checkNotTest = 0, searchNotTest = 0, PDNotTest = 0, stabilityNotTest = 0;

                //Shot Summery
                for (int i = 0; i < FaultTypeCount; i++)
                {
                    for (int j = 0; j < this.DtblShot[i].Rows.Count; j++)
                    {
                        shotCount++;

                        TestState ts = (this.DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State;

                        // Every state other than Passed or None is counted as failed, so
                        // Out_Of_Range and DuringTest points also land in the failed column.
                        if (ts != TestState.Passed && ts != TestState.None)
                            shotFailed++;

                        // This test reduces to ts == None; such rows are counted as not tested.
                        if (ts != TestState.Passed && ts == TestState.None)
                            shotNotTest++;
                    }
                }

                //PD Summery
                // The rooms are told apart by the tables they keep: pickup/dropoff rows, or
                // check and search lines.
                if (DtblPD != null)
                {
                    for (int i = 0; i < FaultTypeCount; i++)
                    {
                        for (int j = 0; j < this.DtblPD[i].Rows.Count; j++)
                        {
                            PDCount++;

                            TestState ts = (this.DtblPD[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State;

                            if (ts != TestState.Passed && ts != TestState.None)
                                PDFailed++;

                            if (ts != TestState.Passed && ts == TestState.None)
                                PDNotTest++;
                        }
                    }
                }
                else if (DtblCheck != null)
                {
                    //Check Summery
                    for (int i = 0; i < FaultTypeCount; i++)
                    {
                        for (int j = 0; j < this.DtblCheck[i].Rows.Count; j++)
                        {
                            checkCount++;

                            TestState ts = (this.DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement).State;

                            if (ts != TestState.Passed && ts != TestState.None)
                                checkFailed++;

                            if (ts != TestState.Passed && ts == TestState.None)
                                checkNotTest++;
                        }
                    }

                    //Search Summery
                    for (int i = 0; i < FaultTypeCount; i++)
                    {
                        for (int j = 0; j < this.DtblSearch[i].Rows.Count; j++)
                        {
                            searchCount++;

                            TestState ts = (this.DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement).State;

                            if (ts != TestState.Passed && ts != TestState.None)
                                searchFailed++;

                            if (ts != TestState.Passed && ts == TestState.None)
                                searchNotTest++;
                        }
                    }
                    // Stability rows are counted only in a stability room, even though the check
                    // and search tables exist in other rooms too.
                    if (base.Type == ControllerRoomTypes.Stability)
                    {
                        //Stability Summery
                        for (int i = 0; i < FaultTypeCount; i++)
                        {
                            for (int j = 0; j < this.DtblStability[i].Rows.Count; j++)
                            {
                                stabilityCount++;

                                TestState ts = (this.DtblStability[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State;

                                if (ts != TestState.Passed && ts != TestState.None)
                                    stabilityFailed++;

                                if (ts != TestState.Passed && ts == TestState.None)
                                    stabilityNotTest++;
                            }
                        }
                    }
                }
                // A new list replaces the buffer cleared at the start, and the following rows go
                // into it.
                RA_inputData = new List<List<string>>();
                // The "/Lines" suffix is added whenever a check table exists, because those rooms
                // report lines as well as shots.
                RA_inputData.Add(new List<string> { "Type", "Total Shots" + ((DtblCheck != null) ? "/Lines" : string.Empty), "Passed Shots" + ((DtblCheck != null) ? "/Lines" : string.Empty), "Failed Shots" + ((DtblCheck != null) ? "/Lines" : string.Empty), "Not Tested Shots" + ((DtblCheck != null) ? "/Lines" : string.Empty) });


                // Passed is not counted directly but derived: e.g. 10 shots with 2 failed and 3
                // not tested give 10 - 2 - 3 = 5 passed.
                RA_inputData.Add(new List<string> { "Shot", shotCount.ToString(), (shotCount - shotFailed - shotNotTest).ToString(), shotFailed.ToString(), shotNotTest.ToString() });

                // If neither a pickup/dropoff nor a check table exists, only shots are counted and
                // the PickUp-DropOff row shows zeros.
                if (DtblCheck != null)
                {
                    RA_inputData.Add(new List<string> { "Check", checkCount.ToString(), (checkCount - checkFailed - checkNotTest).ToString(), checkFailed.ToString(), checkNotTest.ToString() });
                    RA_inputData.Add(new List<string> { "Search", searchCount.ToString(), (searchCount - searchFailed - searchNotTest).ToString(), searchFailed.ToString(), searchNotTest.ToString() });

                    if (base.Type == ControllerRoomTypes.Stability)
                        RA_inputData.Add(new List<string> { "Stability", stabilityCount.ToString(), (stabilityCount - stabilityFailed - stabilityNotTest).ToString(), stabilityFailed.ToString(), stabilityNotTest.ToString() });
                }
                else
                {
                    RA_inputData.Add(new List<string> { "PickUp-DropOff", PDCount.ToString(), (PDCount - PDFailed - PDNotTest).ToString(), PDFailed.ToString(), PDNotTest.ToString() });
                }

                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 100, -100, -100, -100, -120 }));
                // The early return keeps the Not Tested row below from being added after the
                // summary table.
                return;
            }

            RA_inputData.Add(new List<string> { "", "Not Tested" });

            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(base.ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 700 }));
        }
        /// <summary>
        /// Adds the time-signal section of the final shots, passing an empty first argument and the
        /// caller's extension through.
        /// </summary>
        public void ___ReportForm_Test_Results_Final_Shots_Signal_View(string extention = "")
        {
            Add_Data_To_Array(___ReportForm_Test_Results_Time_Signal(string.Empty, extention, true));
        }
        public void ___ReportForm_Test_Results_Final_Shots_Cursor_Data()
        {
            string msg = ___ReportForm_Test_Results_Cursor_Data();
            // The Cursor Data header is only built when there is cursor text, so an empty result
            // adds nothing and does not advance the heading counters.
            if (!string.IsNullOrEmpty(msg))
            {
                msg = Utilities.ReportAddHeader("Cursor Data", LevelIncludeNumber.H2, base.ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4) + msg;
                
                Add_Data_To_Array(msg);
            }
        }
    }
}
