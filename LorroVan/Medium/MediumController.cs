/*
 * Prepares a test run, selects the active test element at each package step, dispatches finished
 * results and clears stored results for this controller. RoomGetReadyToStart clones TestNear,
 * rewires frame 0's trigger on the clone, and then builds the test packages. RoomSelectPoint reads
 * the current package, set and test-info indices from TestPackages, gives TestNear the selected
 * element's result and analog lists, and queues an update event. RoomUseTestResults routes results
 * by the package's test mode. RoomClearResults checks, in single-test mode, whether any element
 * has a state other than None or Failed, clears the tables, and disposes the clone.
 */
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using System;
using System.Collections.Generic;
using ZedGraph;
using System.Linq;
using LorroVan.Master;
using LorroVan.General;
using QuareLia.Arithmetic;

namespace LorroVan.Medium
{
    public partial class MediumController : MasterController
    {
        /// <summary>
        /// Working copy of TestNear whose frame 0 takes over frame 1's trigger settings. It is
        /// created in RoomGetReadyToStart, and RoomClearResults disposes it and sets it to null.
        /// </summary>
        private _Test testNearCloneForRunningTest;
        private bool LoadCharacteristicViewData = false;

        /// <summary>
        /// Empty hook that derived controllers can override. RoomSelectPoint calls it only for Shot
        /// packages whose tab or fault type changed, and always before UpdateGraphVisibility.
        /// </summary>
        public virtual void UpdateCurve_IfOverCurrent()
        {
        }

        /// <summary>
        /// Sets frame 1's TimeOut from the selected MaxFaultTimeType, so FrameList must hold at
        /// least two frames. A type without a case leaves the time-out unchanged. An
        /// OutputMaxDouble of 1E16 or more is taken as "no trip expected" and uses
        /// MaxFaultTimeRel_NoTripTime in place of the formula.
        /// </summary>
        protected virtual void CalculateMaxFaultTime(_Test test, BaseTestPointElement bPoint)
        {
            switch (MaxFaultTimeType)
            {
                case MaxFaultTimeTypes.Absolute:
                    test.FrameList[1].TriggerSetting.TimeOut.Value = MaxFaultTimeAbs.Value;
                    break;
                case MaxFaultTimeTypes.Relative:
                    // Example: OutputMaxDouble 2, AddPercentOfTNom 10 and AddAbsolute 0.05 give 2
                    // * 1.1 + 0.05 = 2.25. With OutputMaxDouble 1E17, the no-trip time is used.
                    test.FrameList[1].TriggerSetting.TimeOut.Value = (bPoint.OutputMaxDouble >= 1E16) ?
                                    MaxFaultTimeRel_NoTripTime.Value :
                                    bPoint.OutputMaxDouble * (1 + (MaxFaultTimeRel_AddPercentOfTNom.Value / 100.0)) + MaxFaultTimeRel_AddAbsolute.Value;
                    break;
                case MaxFaultTimeTypes.Absolute_Relative:
                    // The larger of the absolute time and the relative result wins. Example: an
                    // absolute time of 3 against a relative 2.25 gives 3, and an absolute time of
                    // 1 gives 2.25.
                    test.FrameList[1].TriggerSetting.TimeOut.Value = Math.Max(MaxFaultTimeAbs.Value,
                        (bPoint.OutputMaxDouble >= 1E16) ? MaxFaultTimeRel_NoTripTime.Value :
                                    bPoint.OutputMaxDouble * (1 + (MaxFaultTimeRel_AddPercentOfTNom.Value / 100.0)) + MaxFaultTimeRel_AddAbsolute.Value);
                    break;
            }
        }

        /// <summary>
        /// Must run before packages are stepped through, since RoomSelectPoint and
        /// RoomUseTestResults index into TestPackages. If the clone reports an error, no packages
        /// are built and a message is raised instead.
        /// </summary>
        public override void RoomGetReadyToStart()
        {
            // A new list drops any packages left from the previous run, so the list is empty when
            // the error path returns.
            TestPackages = new List<TestPackage>();
            // The frame-0 changes below go to the object returned by Clone, not to TestNear.
            testNearCloneForRunningTest = TestNear.Clone();
            // Frame 0 of the copy ends on its time-out or a trip and takes over frame 1's trigger
            // logic, binary input conditions and minimum logic time. Frame 0 then trips under the
            // same rules as frame 1.
            testNearCloneForRunningTest.FrameList[0].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            testNearCloneForRunningTest.FrameList[0].TriggerSetting.Logic = testNearCloneForRunningTest.FrameList[1].TriggerSetting.Logic;
            // Copies one condition per binary input, so both frames' Conditions must hold at least
            // Constants.BinaryInputCount entries.
            for (int i = 0; i < Constants.BinaryInputCount; i++)
                testNearCloneForRunningTest.FrameList[0].TriggerSetting.Conditions[i] = testNearCloneForRunningTest.FrameList[1].TriggerSetting.Conditions[i];
            testNearCloneForRunningTest.FrameList[0].TriggerSetting.TriggerLogicMinimumTime = testNearCloneForRunningTest.FrameList[1].TriggerSetting.TriggerLogicMinimumTime;

            // The delay after trigger is set one unit past frame 0's timeout, so a trip in frame 0
            // is recorded but the timeout ends it, where GetStartTime puts the fault's start.
            // Example: with a TimeOut of 2, DelayAfterTrigger becomes 3.
            testNearCloneForRunningTest.FrameList[0].TriggerSetting.DelayAfterTrigger.Value = testNearCloneForRunningTest.FrameList[0].TriggerSetting.TimeOut.Value + 1;

            // Only this error check decides between building packages and showing the message. The
            // clone stays assigned in both cases.
            if (!testNearCloneForRunningTest.HaveErrorWihoutFragError)
            {
                // FirstRunPickUpDropOff moves the pick-up/drop-off preparation to the front.
                // Otherwise it runs after the search preparation. Exactly one of the two
                // MakePDTestReady calls runs.
                if (FirstRunPickUpDropOff)
                {
                    this.MakePDTestReady();
                }
                this.MakeShotTestReady();
                this.MakeCheckTestReady();
                this.MakeSearchTestReady();
                if (!FirstRunPickUpDropOff)
                {
                    this.MakePDTestReady();
                }
                this.MakeStabilityTestReady();
                this.MakeFunctionTestReady();
                // The start-condition reset runs only on the success path. The return keeps the
                // error message from being raised after a good preparation.
                this.ResetToDefaultStartConditionParameter();
                return;
            }

            // Reached only when the clone reports an error. TestPackages is then left as the empty
            // list created above.
            base.OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "Some data like time, prefault or ... has error. AMT can not run test" });
        }


        /// <summary>
        /// Every index here is read for each mode, including modes that don't use testFolk or
        /// testInfoIndex. So the current package, set and test-info entries must exist whatever the
        /// mode.
        /// </summary>
        protected override void RoomSelectPoint()
        {
            TestTypes testMode = (TestTypes)TestPackages[CurrentPackageNumberForPackage].TestMode;
            int type = TestPackages[CurrentPackageNumberForPackage].FaultType;
            int rowInPackage = TestPackages[CurrentPackageNumberForPackage].RowNumber;
            int testFolk = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestFolkIndex;
            int testInfoIndex = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].TestPointIndex;

            // Clears the cursor state before any branch sets up the new selection.
            MagneticCursor.State = TestState.None;

            // Package-driven path. Single tests and static output skip it and use SingleTestType
            // with the shared magnetic objects.
            if (!IsSingleTest && !StaticOutput)
            {
                // Both comparisons must run before the assignments below overwrite the tab and
                // fault type. Comparing afterwards would never detect a change.
                bool isTypeChange = false;

                if ((int)TestViewSelectedTab != (int)testMode)
                    isTypeChange = true;
                if (FaultType != type)
                    isTypeChange = true;

                // The tab is cast straight from the test mode, so TestViewTabs and TestTypes are
                // matched by numeric value, as in the int comparison above.
                TestViewSelectedTab = (TestViewTabs)testMode;
                MagneticCursor.TestType = testMode;
                FaultType = type;
                // Each mode branch takes the row given by rowInPackage from the table for fault
                // type 'type'. It casts the row's colObject cell to that mode's element type and
                // hands the element's lists to TestNear.
                if (testMode == TestTypes.Shot)
                {
                    ShotSelectedIndex = rowInPackage;
                    var rowObject = DtblShot[type].Rows[ShotSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    // The colObject cell of a shot row must hold a BaseTestPointElement. The
                    // result of the 'as' cast is used without a null check.
                    BaseTestPointElement bPoint = rowObject as BaseTestPointElement;
                    if (isTypeChange)
                    {
                        UpdateCurve_IfOverCurrent();
                        this.UpdateGraphVisibility();
                    }

                    // TestNear takes the row's result list and analog values before the cursor
                    // shape is recomputed from the table selection.
                    TestNear.ResultDataList = bPoint.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(bPoint.TestInfo.AnalogActualValue);
                    CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();

                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunNormalTestByDevice;
                    // Queues the event instead of raising it immediately. Here the event type
                    // tells listeners that the cursor moved for a normal device run.
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (testMode == TestTypes.PickUp_DropOff)
                {
                    // The pause event is queued only while PDPauseBeforeStartApplied is false.
                    // This method never sets that flag, so it is queued on every PD selection
                    // until other code sets the flag.
                    if (PDPauseBeforeStart && !PDPauseBeforeStartApplied)
                    {
                        OnControllerChangeEventArgs PauseEventArgs = new OnControllerChangeEventArgs();
                        PauseEventArgs.Type = ControllerChangeTypes.f01_Abstract_PD_PauseBeforeStart;
                        this.FillExternalEventList(PauseEventArgs);
                    }
                    PDSelectedIndex = rowInPackage;
                    var rowObject = DtblPD[type].Rows[PDSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    // The PD row must hold a BasePickUpDropOff for its TestInfo to be read below.
                    BasePickUpDropOff bPoint = rowObject as BasePickUpDropOff;

                    if (isTypeChange)
                        this.UpdateGraphVisibility();
                    TestNear.ResultDataList = bPoint.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(bPoint.TestInfo.AnalogActualValue);
                    CalculatePD_DecideByTableSelect();

                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunNormalTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (testMode == TestTypes.Stability)
                {
                    StabilitySelectedIndex = rowInPackage;
                    var rowObject = DtblStability[type].Rows[StabilitySelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    BaseStability bPoint = rowObject as BaseStability;

                    if (isTypeChange)
                    {
                        this.UpdateGraphVisibility();
                    }

                    TestNear.ResultDataList = bPoint.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(bPoint.TestInfo.AnalogActualValue);
                    CalculateStability_DecideByTableSelect();

                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunNormalTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (testMode == TestTypes.Function)
                {
                    FunctionSelectedIndex = rowInPackage;
                    var rowObject = DtblFunction[type].Rows[FunctionSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    // Function rows must hold a SynchronizerTestFunctionElement.
                    SynchronizerTestFunctionElement bPoint = rowObject as SynchronizerTestFunctionElement;

                    if (isTypeChange)
                    {
                        this.UpdateGraphVisibility();
                    }

                    TestNear.ResultDataList = bPoint.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(bPoint.TestInfo.AnalogActualValue);
                    CalculateFunction_DecideByTableSelect();

                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunNormalTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (testMode == TestTypes.Check)
                {
                    CheckSelectedIndex = rowInPackage;
                    if (isTypeChange)
                    {
                        this.UpdateGraphVisibility();
                    }
                    // The check line is recomputed before the row is read. The point is then taken
                    // from folk 0 only, so testFolk is ignored for Check packages.
                    CalculateMagneticCheckLine();
                    var rowObject = DtblCheck[type].Rows[CheckSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    BaseTestLineElement btle = rowObject as BaseTestLineElement;
                    // testInfoIndex selects the point along the check line. Example: 2 picks the
                    // third point of folk 0.
                    BaseTestPointElement bPoint = btle.TestFolks[0].TestPointElements[testInfoIndex];
                    this.MagneticCusrorUpdateIfPointSelected(bPoint);
                    TestNear.ResultDataList = bPoint.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(bPoint.TestInfo.AnalogActualValue);
                    // TestNear takes the point's state as well as its lists, unlike the Shot, PD,
                    // Stability and Function branches.
                    this.TestNear.State = bPoint.State;
                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCheckLineUpdate_RunNormalTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (testMode == TestTypes.Search)
                {
                    SearchSelectedIndex = rowInPackage;
                    var rowObject = DtblSearch[type].Rows[SearchSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    BaseTestLineElement btle = rowObject as BaseTestLineElement;
                    // Search points are addressed by both folk and point index from the current
                    // test set.
                    BaseTestPointElement bPoint = btle.TestFolks[testFolk].TestPointElements[testInfoIndex];
                    // Indices 0 and 1 add nothing. From index 2 on, the point's LineItem is added
                    // to the characteristic view. Example: testInfoIndex 3 adds that point's curve
                    // item.
                    switch (testInfoIndex)
                    {
                        case 0:
                            break;
                        case 1:
                            break;
                        default:
                            this.CharacteristicViewCurveListAddAndAntiAlias(bPoint.LineItem);
                            break;
                    }
                    if (isTypeChange)
                    {
                        this.UpdateGraphVisibility();
                    }
                    CalculateMagneticSearchLine();
                    this.MagneticCusrorUpdateIfPointSelected(bPoint);
                    // Search clears the point's stored results and analog values before handing
                    // them to TestNear, so each search step starts empty. The other branches keep
                    // the row's earlier data.
                    bPoint.TestInfo.ResultDataList.Clear();
                    bPoint.TestInfo.AnalogActualValue.Clear();
                    TestNear.ResultDataList = bPoint.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(bPoint.TestInfo.AnalogActualValue);
                    TestNear.State = bPoint.State;
                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticSearchLineUpdate_RunNormalTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
            }
            else
            {
                // Single-test or static-output path. It works on the shared cursor, lines and
                // objects instead of table rows. A Function single test matches no branch and
                // queues no event.
                TestTypes TestSelected = SingleTestType;
                if (TestSelected == TestTypes.Shot)
                {
                    TestNear.ResultDataList = MagneticCursor.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(MagneticCursor.TestInfo.AnalogActualValue);
                    CalculateMagneticCursorShape_TableSelect();

                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunSingleTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (TestSelected == TestTypes.Check)
                {
                    // The cursor is first moved to the check point's position and TestNear is
                    // updated. The point's lists are handed over only after the shape is
                    // recalculated.
                    this.SetMagneticCursorPosition_FromPoint(MagneticCheckLine.TestFolks[0].TestPointElements[testInfoIndex].Position);
                    this.UpdateTestNear();
                    CalculateMagneticCursorShape_TableSelect();
                    TestNear.ResultDataList = MagneticCheckLine.TestFolks[0].TestPointElements[testInfoIndex].TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(MagneticCheckLine.TestFolks[0].TestPointElements[testInfoIndex].TestInfo.AnalogActualValue);
                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCheckLineUpdate_RunSingleTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (TestSelected == TestTypes.Search)
                {
                    // Same order as the Check branch, but the folk comes from the current test
                    // set, not fixed at 0.
                    this.SetMagneticCursorPosition_FromPoint(MagneticSearchLine.TestFolks[testFolk].TestPointElements[testInfoIndex].Position);
                    this.UpdateTestNear();
                    CalculateMagneticCursorShape_TableSelect();
                    TestNear.ResultDataList = MagneticSearchLine.TestFolks[testFolk].TestPointElements[testInfoIndex].TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(MagneticSearchLine.TestFolks[testFolk].TestPointElements[testInfoIndex].TestInfo.AnalogActualValue);
                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticSearchLineUpdate_RunSingleTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (TestSelected == TestTypes.PickUp_DropOff)
                {
                    // Uses the shared PickUpDropOff object. The queued event type is the
                    // normal-run cursor update, not a single-run one.
                    TestNear.ResultDataList = PickUpDropOff.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(PickUpDropOff.TestInfo.AnalogActualValue);
                    CalculatePD_DecideByTableSelect();

                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunNormalTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
                else if (TestSelected == TestTypes.Stability)
                {
                    TestNear.ResultDataList = MagneticStability.TestInfo.ResultDataList;
                    TestNear.AnalogActualEqualReference(MagneticStability.TestInfo.AnalogActualValue);
                    CalculateStability_DecideByTableSelect();
                    OnControllerChangeEventArgs ControllerChangeEventArgs = new OnControllerChangeEventArgs();
                    ControllerChangeEventArgs.Type = ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunNormalTestByDevice;
                    this.FillExternalEventList(ControllerChangeEventArgs);
                }
            }
        }

        /// <summary>
        /// Routes the finished results by the current package's test mode, passing false to each
        /// handler. A mode without a case does nothing.
        /// </summary>
        protected override void RoomUseTestResults()
        {
            TestTypes testMode = (TestTypes)TestPackages[CurrentPackageNumberForPackage].TestMode;
            switch (testMode)
            {
                case TestTypes.Shot:
                    UseShotTestResult(false);
                    break;
                case TestTypes.PickUp_DropOff:
                    UsePDTestResult(false);
                    break;
                case TestTypes.Check:
                    UseCheckTestResult(false);
                    break;
                case TestTypes.Search:
                    UseSearchTestResult(false);
                    break;
                case TestTypes.Stability:
                    UseStabilityTestResult(false);
                    break;
                case TestTypes.Function:
                    UseFunctionTestResult(false);
                    break;
            }
        }

        /// <summary>
        /// Returns whether clearing went ahead. In single-test mode it first scans the tables and
        /// refuses if any element's state is neither None nor Failed. In normal mode the scan is
        /// skipped, Ans stays true and everything is cleared.
        /// </summary>
        protected override bool RoomClearResults()
        {
            bool Ans = true;

            if (IsSingleTest)
            {
                // Each loop also tests Ans, because break only leaves the innermost loop. Once one
                // element blocks, every enclosing loop stops on its next test.
                for (int j = 0; j < FaultTypeCount && Ans; j++)
                {
                    for (int i = 0; i < DtblShot[j].Rows.Count && Ans; i++)
                    {
                        BaseTestPointElement bPoint = (BaseTestPointElement)DtblShot[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                        if (bPoint.State != TestState.None &&
                            bPoint.State != TestState.Failed)
                        {
                            Ans = false;
                            break;
                        }
                    }
                }

                // PD tables are scanned only for a PickUpDropOff room.
                if (Type == ControllerRoomTypes.PickUpDropOff)
                {
                    for (int j = 0; j < FaultTypeCount && Ans; j++)
                    {
                        for (int i = 0; i < DtblPD[j].Rows.Count && Ans; i++)
                        {
                            BasePickUpDropOff dtpe = (BasePickUpDropOff)DtblPD[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                            if (dtpe.State != TestState.None &&
                                dtpe.State != TestState.Failed)
                            {
                                Ans = false;
                                break;
                            }
                        }
                    }
                }

                // Check tables, plus Search or Function tables, are scanned for every room type
                // except PickUpDropOff and Transducer.
                if (Type != ControllerRoomTypes.PickUpDropOff &&
                    Type != ControllerRoomTypes.Transducer)
                {
                    for (int j = 0; j < FaultTypeCount && Ans; j++)
                    {
                        for (int i = 0; i < DtblCheck[j].Rows.Count && Ans; i++)
                        {
                            BaseTestLineElement testLine = (BaseTestLineElement)DtblCheck[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                            // Every point of every folk on each check line is examined, not only
                            // the row's element.
                            for (int p = 0; p < testLine.TestFolks.Count && Ans; p++)
                                for (int m = 0; m < testLine.TestFolks[p].TestPointElements.Count && Ans; m++)
                                    if (testLine.TestFolks[p].TestPointElements[m].State != TestState.None && testLine.TestFolks[p].TestPointElements[m].State != TestState.Failed)
                                    {
                                        Ans = false;
                                        break;
                                    }
                        }
                    }
                    // Synchronizer rooms scan Function tables instead of Search tables. Every
                    // other room type scans Search tables.
                    if (Type != ControllerRoomTypes.Synchronizer)
                    {
                        for (int j = 0; j < FaultTypeCount && Ans; j++)
                        {
                            for (int i = 0; i < DtblSearch[j].Rows.Count && Ans; i++)
                            {
                                BaseTestLineElement testLine = (BaseTestLineElement)DtblSearch[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                                for (int p = 0; p < testLine.TestFolks.Count && Ans; p++)
                                    for (int m = 0; m < testLine.TestFolks[p].TestPointElements.Count && Ans; m++)
                                        if (testLine.TestFolks[p].TestPointElements[m].State != TestState.None && testLine.TestFolks[p].TestPointElements[m].State != TestState.Failed)
                                        {
                                            Ans = false;
                                            break;
                                        }
                            }
                        }
                    }
                    else if (Type == ControllerRoomTypes.Synchronizer)
                    {
                        for (int j = 0; j < FaultTypeCount && Ans; j++)
                        {
                            for (int i = 0; i < DtblFunction[j].Rows.Count && Ans; i++)
                            {
                                BaseTestPointElement btpe = (BaseTestPointElement)DtblFunction[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                                if (btpe.State != TestState.None &&
                                    btpe.State != TestState.Failed)
                                {
                                    Ans = false;
                                    break;
                                }
                            }
                        }
                    }
                    // Stability tables are scanned only for a Stability room, after the Check and
                    // Search scans.
                    if (Type == ControllerRoomTypes.Stability)
                    {
                        for (int j = 0; j < FaultTypeCount && Ans; j++)
                        {
                            for (int i = 0; i < DtblStability[j].Rows.Count && Ans; i++)
                            {
                                BaseTestPointElement btpe = (BaseTestPointElement)DtblStability[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                                if (btpe.State != TestState.None &&
                                    btpe.State != TestState.Failed)
                                {
                                    Ans = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Clearing runs only in normal mode and only when nothing blocked it. In single-test
            // mode this block is skipped even when Ans is true, and the flags below mark the clear
            // as pending.
            if (Ans && !IsSingleTest)
            {
                // The cursor's lists are replaced with new empty lists instead of being cleared.
                MagneticCursor.TestInfo.ResultDataList = new List<TestResultData>();
                MagneticCursor.TestInfo.AnalogActualValue = new List<List<double>>();
                this.ClearShot();
                // The PD object and Stability object are reset only for their own room types,
                // while shot, check and search are cleared for every room type.
                if (Type == ControllerRoomTypes.PickUpDropOff)
                {
                    PickUpDropOff.TestInfo.ResultDataList = new List<TestResultData>();
                    PickUpDropOff.TestInfo.AnalogActualValue = new List<List<double>>();
                    PickUpDropOff.State = TestState.None;
                    this.ClearPD();
                }
                if (Type == ControllerRoomTypes.Stability)
                {
                    MagneticStability.TestInfo.ResultDataList = new List<TestResultData>();
                    MagneticStability.TestInfo.AnalogActualValue = new List<List<double>>();
                    MagneticStability.State = TestState.None;
                    this.ClearStability();
                }
                this.ClearCheck();
                this.ClearSearch();
                if (Type == ControllerRoomTypes.Synchronizer)
                {
                    this.ClearFunction();
                }
                // TestNear is updated first, and its result list and analog values are emptied
                // afterwards.
                this.UpdateTestNear();
                this.TestNear.ResultDataList.Clear();
                this.TestNear.AnalogActualValue.Clear();
                // Graph visibility is updated both before and after the cursor shape is reset for
                // cleared results.
                this.UpdateGraphVisibility();
                this.UpdateCursorShape_ClearResult();
                this.UpdateGraphVisibility();
            }

            // In single-test mode this flips to normal mode and sets IsSingleTestNeedToClear. A
            // following call then takes the normal path and clears all tables.
            this.IsSingleTestNeedToClear = false;
            if (IsSingleTest)
            {
                this.IsSingleTestNeedToClear = true;
                this.IsSingleTest = false;
            }
            // The clone is disposed whatever Ans is. The null check lets this method run before
            // any RoomGetReadyToStart, or twice in a row.
            if (testNearCloneForRunningTest != null)
            {
                testNearCloneForRunningTest.Dispose();
                testNearCloneForRunningTest = null;
            }

            return Ans;
        }
        /// <summary>
        /// Empties only TestNear's result list. Its analog values stay.
        /// </summary>
        public override void ClearTestResultIfIsNotSequencer()
        {
            TestNear.ResultDataList.Clear();
        }

        /// <summary>
        /// Resets one point to the untested look: results and analog values emptied, a gray circle
        /// symbol of size 10 with a border width of 2, an empty comment, and empty text modes. The
        /// no-trip text is "na" for transducer points and "No-Trip" for all others.
        /// </summary>
        protected virtual void ClearPoint(BaseTestPointElement btpe)
        {
            btpe.TestInfo.ResultDataList.Clear();
            btpe.TestInfo.AnalogActualValue.Clear();
            btpe.LineItem.Symbol.Type = SymbolType.Circle;
            btpe.LineItem.Symbol.Size = 10;
            btpe.LineItem.Symbol.Border.Color = System.Drawing.Color.Gray;
            btpe.LineItem.Symbol.Border.Width = 2;
            btpe.Comment = "";
            btpe.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.OutputAct.PositiveInfinityValue = (btpe is TransducerTestPointElement) ? "na" : "No-Trip";
            btpe.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.State = TestState.None;
        }

        private void ClearPoint(BasePickUpDropOff dtpe)
        {
            // The argument must be an OvercurrentPickupDropoff. The result of the 'as' cast is
            // used without a null check.
            OvercurrentPickupDropoff btpe = dtpe as OvercurrentPickupDropoff;
            btpe.TestInfo.ResultDataList.Clear();
            btpe.TestInfo.AnalogActualValue.Clear();
            btpe.PickupAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.DropoffAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.ErrorPickupAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.ErrorDropoffAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            // The line item is corrected after the text modes are reset and before the state is
            // set to None.
            btpe.CorrectLineItem();
            btpe.State = TestState.None;
        }

        private void ClearPoint(BaseStability dtpe)
        {
            // The argument must be a DifferentialNormalStability.
            DifferentialNormalStability btpe = dtpe as DifferentialNormalStability;
            btpe.TestInfo.ResultDataList.Clear();
            btpe.TestInfo.AnalogActualValue.Clear();
            btpe.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            btpe.State = TestState.None;
            // Here CorrectLineItem runs after State is reset to None, the reverse of the
            // pick-up/drop-off overload.
            btpe.CorrectLineItem();
        }
    }
}
