/*
 * Recalculates test-table rows, follows the function-table selection, releases the controller's
 * resources and saves or restores its settings and table layouts as XML. Each row-level
 * recalculation reads the element object stored in a row's object column and recomputes its state.
 * It then rewrites that row's image and assessment cells from the new state. Selecting a function
 * row copies that element's results, position and generator rates into TestNear and
 * MagneticFunction before the cursor is redrawn. GetXml writes each setting as a named child of a
 * MediumController element, and AfterLoad rewires events and rebuilds the graph lines after
 * loading.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using LorroVan.Properties;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using ZedGraph;

namespace LorroVan.Medium
{
    public partial class MediumController : LorroVan.Master.MasterController
    {
        public bool IsExtendedZonesActive { get; set; }

        /// <summary>
        /// Reads the function element from row rowNumber of DtblFunction[faultType] and recomputes
        /// its point values against the given test. It then writes the row's image and assessment
        /// cells in the table selected by the element's own FaultType.
        /// </summary>
        protected void RefreshOneRowFunction(_Test test, int faultType, int rowNumber)
        {
            var data = DtblFunction[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;
            CalcFunctionPointValues(test, data);
            // Four-way mapping: Tested shows passed, Out_Of_Range shows outOfRange, Not_Tested
            // shows notTested, and every other state shows failed.
            DtblFunction[data.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = data.State == TestState.Tested
                ? Resources.passed : data.State == TestState.Out_Of_Range ? Resources.outOfRange : (data.State == TestState.Not_Tested) ? Resources.notTested : Resources.failed;
            (DtblFunction[data.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = data.State.GetDescription();
        }

        /// <summary>
        /// Stores the grid's row index before recalculating. An index of -1 means no function row
        /// is selected.
        /// </summary>
        public void OnDgFunctionChangeSelection_TestView(int rowIndex)
        {
            FunctionSelectedIndex = rowIndex;
            CalculateFunction_DecideByTableSelect();
        }

        /// <summary>
        /// With no function row selected (-1), only the cursor shape is redrawn. Otherwise the
        /// element is read from FunctionTable at FunctionSelectedIndex and its stored results are
        /// loaded into TestNear.
        /// </summary>
        public void CalculateFunction_DecideByTableSelect()
        {
            if (FunctionSelectedIndex == -1)
            {
                CalculateMagneticCursorShape_TableSelect();
                return;
            }
            SynchronizerTestFunctionElement data = FunctionTable.Rows[FunctionSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;
            // The result list and analog actual values are copied into TestNear before the line
            // item at index 0 and its RMS are recalculated. The element's state is applied after
            // that calculation.
            TestNear.ResultDataList = data.TestInfo.ResultDataList;
            TestNear.AnalogActualEqualReference(data.TestInfo.AnalogActualValue);
            CalculateLineItemActualMainAndItsRMS(0);
            TestNear.State = data.State;
            FunctionUpdateIfPointSelected(data);
           
        }
        /// <summary>
        /// Order matters here. Extra cursor data, the position and the rates are copied in first,
        /// then TestNear is updated. The element's state is applied next, and the cursor shape is
        /// computed last from that state.
        /// </summary>
        public void FunctionUpdateIfPointSelected(SynchronizerTestFunctionElement bds)
        {
            SetMagneticCursorExtraData(bds);
            MagneticFunction.Position = bds.Position;
            // Only the DF_DT and DV_DT values are assigned, so MagneticFunction keeps its own
            // generator model objects and just takes over the numbers.
            MagneticFunction.GeneratorModel.DF_DT.Value = bds.GeneratorModel.DF_DT.Value;
            MagneticFunction.GeneratorModel.DV_DT.Value = bds.GeneratorModel.DV_DT.Value;
            UpdateTestNear();
            SetFunctionExtraDataAfterUpdateTestNearIfPointSelected(bds);
            CalculateMagneticCursorShape_TableSelect();
        }
        /// <summary>
        /// Called after UpdateTestNear, so the state MagneticFunction holds when the cursor shape
        /// is computed is the selected element's state.
        /// </summary>
        public void SetFunctionExtraDataAfterUpdateTestNearIfPointSelected(SynchronizerTestFunctionElement bds)
        {
            MagneticFunction.State = bds.State;
           
        }
        /// <summary>
        /// Prepares the cursor for a single function test. It sets the symbol, switches output and
        /// deviation text formats and sets SingleTestType to Function. Resetting
        /// FunctionSelectedIndex to -1 leaves no function row selected, which
        /// CalculateFunction_DecideByTableSelect and RecalculateTimeResultFunctionByIndex both
        /// treat as "no row".
        /// </summary>
        public void ApplyFunctionSingleTest(PointPair point)
        {
            
            UpdateCursorShape_StartFunctionSingletestInShotMode_Impedance();
            MagneticCursor.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
            MagneticCursor.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
            MagneticCursor.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
            SingleTestType = QuareLia.TestTypes.Function;
            FunctionSelectedIndex = -1;
        }
        /// <summary>
        /// Marks the cursor as a blue circle of size 16 with a border width of 2.
        /// </summary>
        private void UpdateCursorShape_StartFunctionSingletestInShotMode_Impedance()
        {
            MagneticCursor.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCursor.LineItem.Symbol.Size = 16;
            MagneticCursor.LineItem.Symbol.Border.Width = 2;
            MagneticCursor.LineItem.Symbol.Border.Color = Color.Blue;
        }
        /// <summary>
        /// IsSelectedFunctionTest is true only for the duration of the ClearFunction call, so
        /// ClearFunction can tell which kind of clear is running.
        /// </summary>
        public void ClearSelectedFunction()
        {
            IsSelectedFunctionTest = true;
            ClearFunction();
            IsSelectedFunctionTest = false;
        }
        /// <summary>
        /// Same pattern as ClearSelectedFunction, with IsFaildFunctionTest raised only while
        /// ClearFunction runs.
        /// </summary>
        public void ClearFailedFunctionTest()
        {
            IsFaildFunctionTest = true;
            ClearFunction();
            IsFaildFunctionTest = false;

        }

        /// <summary>
        /// While no result is ready, the impedance curves, value limits, links and test frames are
        /// rebuilt and the view refreshed. OnReportBrowseCustomChange runs in both cases.
        /// </summary>
        public override void OnRioChangeWhenTestIsClear()
        {
            if (!IsResultReady)
            {
                InitImpedanceViewCurveList();
                SetMinMaxOfContet();
                UpdateLinks();
                TestNear.UpdateFramesRioChange(true);
                RefreshAll();
            }
            OnReportBrowseCustomChange();
        }

        public virtual void UpdateAllPointAndCurve(bool ConsiderImpedance = true)
        {

        }
        /// <summary>
        /// Dispatches on the cursor's test type. Single and Function are the only handled cases,
        /// and any other type leaves the results untouched.
        /// </summary>
        protected override void RecalculateCurrentTest()
        {
            switch (MagneticCursor.TestType)
            {
                case TestTypes.Single:
                    // The shot recalculation receives a clone of TestNear rather than TestNear
                    // itself, and the clone is disposed right after the single row is done.
                    _Test testClone = TestNear.Clone();
                    RecalculateTimeResultShotByIndex(testClone, ShotSelectedIndex);
                    testClone.Dispose();
                    break;
                case TestTypes.Function:
                    // Function mode recalculates the function row at FunctionSelectedIndex, which
                    // may be -1 and is then skipped by the guard.
                    RecalculateTimeResultFunctionByIndex(FunctionSelectedIndex);
                    break;
            }
        }
        /// <summary>
        /// One TestNear clone is shared by every selected shot row and disposed once after the
        /// loop. For SelectedShotRows {0, 2}, rows 0 and 2 of DtblShot[FaultType] are recalculated
        /// in that order.
        /// </summary>
        public void RecalculateTimeResultShot()
        {
            _Test testClone = TestNear.Clone();
            for (int i = 0; i < SelectedShotRows.Count; i++)
            {
                RecalculateTimeResultShotByIndex(testClone, SelectedShotRows[i]);
            }
            testClone.Dispose();

        }
        /// <summary>
        /// Works on the shot table of the current FaultType and expects index to be an existing row
        /// of it. Point values are computed against the passed test, then the shot state is derived
        /// from them.
        /// </summary>
        void RecalculateTimeResultShotByIndex(_Test testClone, int index)
        {
            var data = DtblShot[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
            CalcShotPointValues(testClone, data);
            CalculateShotCheckSearchStabilityState(data, false);
            // Two-way mapping: only Tested shows passed, and every other state, Out_Of_Range
            // included, shows failed.
            DtblShot[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = data.State == TestState.Tested ? Resources.passed : Resources.failed;
            (DtblShot[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = data.State.GetDescription();
        }
        public void RecalculateTimeResultCheck()
        {

        }
        public void RecalculateTimeResultSearch()
        {

        }
        /// <summary>
        /// Recalculates each pickup/drop-off row listed in SelectedPDRows, in list order.
        /// </summary>
        public void RecalculateTimeResultPD()
        {
            for (int i = 0; i < SelectedPDRows.Count; i++)
            {
                RecalculateTimeResultPDByIndex(SelectedPDRows[i]);
            }
        }
        /// <summary>
        /// An index of -1 or one at or past the row count returns without change. With 3 rows,
        /// index 3 is skipped. No test object is needed, since only the stored PD state is
        /// recalculated.
        /// </summary>
        void RecalculateTimeResultPDByIndex(int index)
        {
            if (index == -1 || DtblPD[FaultType].Rows.Count <= index)
                return;
            var data = DtblPD[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff;
            CalculatePDState(data, false);
            DtblPD[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = data.State == TestState.Tested ? Resources.passed : Resources.failed;
            (DtblPD[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = data.State.GetDescription();
        }
        public void RecalculateTimeResultStability()
        {
        }
        /// <summary>
        /// Recalculates each function row listed in SelectedFunctionRows, in list order.
        /// </summary>
        public void RecalculateTimeResultFunction()
        {
            for (int i = 0; i < SelectedFunctionRows.Count; i++)
            {
                RecalculateTimeResultFunctionByIndex(SelectedFunctionRows[i]);
            }
        }
        /// <summary>
        /// Uses the same guard as the PD version. Unlike RefreshOneRowFunction, it does not
        /// recompute point values; it only re-derives the state from the element's existing values
        /// and applies the two-way passed/failed image mapping.
        /// </summary>
        protected void RecalculateTimeResultFunctionByIndex(int index)
        {
            if (index == -1 || DtblFunction[FaultType].Rows.Count <= index)
                return;
            var data = DtblFunction[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement;
            CalculateFunctionState(data, false);
            DtblFunction[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = data.State == TestState.Tested ? Resources.passed : Resources.failed;
            (DtblFunction[FaultType].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] as Content).SText = data.State.GetDescription();
        }
        /// <summary>
        /// Each table collection that is not null is disposed through Utilities.DisposeClear, and
        /// every reference is nulled afterwards. A repeated call therefore finds these fields null
        /// and skips them. Any exception ends the sequence at that point, including base.Dispose,
        /// and is swallowed by the empty catch.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (DtblShot != null)
                    Utilities.DisposeClear(DtblShot);
                DtblShot = null;
                if (DtblCheck != null)
                    Utilities.DisposeClear(DtblCheck);
                DtblCheck = null;
                if (DtblSearch != null)
                    Utilities.DisposeClear(DtblSearch);
                DtblSearch = null;
                if (DtblPD != null)
                    Utilities.DisposeClear(DtblPD);
                DtblPD = null;
                if (DtblStability != null)
                    Utilities.DisposeClear(DtblStability);
                DtblStability = null;

                MagneticCursor?.Dispose();
                MagneticCursor = null;
                MagneticCheckLine?.Dispose();
                MagneticCheckLine = null;
                MagneticSearchLine?.Dispose();
                MagneticSearchLine = null;
                MagneticTempLine?.Dispose();
                MagneticTempLine = null;
                SequenceFaultTypeManualSelection?.Clear();
                SequenceFaultTypeManualSelection = null;
                RelativeSearchResolution?.Dispose();
                RelativeSearchResolution = null;
                AbsoluteSearchResolution?.Dispose();
                AbsoluteSearchResolution = null;
                SearchInterval?.Dispose();
                SearchInterval = null;
                SearchMaxPointNumber?.Dispose();
                SearchMaxPointNumber = null;
                FaultInceptionAngle?.Dispose();
                FaultInceptionAngle = null;
                ILoadAmplitude?.Dispose();
                ILoadAmplitude = null;
                ILoadAngle?.Dispose();
                ILoadAngle = null;
                VoltageLN?.Dispose();
                VoltageLN = null;
                VoltageLL?.Dispose();
                VoltageLL = null;
                VoltageVB_Amp?.Dispose();
                VoltageVB_Amp = null;
                VoltageVB_Phase?.Dispose();
                VoltageVB_Phase = null;
                AddfaultTypeAndAngle?.Clear();
                AddfaultTypeAndAngle = null;
                linkManager?.Dispose();
                linkManager = null;
                testNearCloneForRunningTest?.Dispose();
                testNearCloneForRunningTest = null;
                base.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// After the base layout, ten files from AutoSaveFolder are added: a table-view file and a
        /// report-view file for each of Shot, Check, Search, Stability and PickupDropOff. Each file
        /// name is Type.ToString() plus the table name plus the matching extension constant.
        /// </summary>
        protected override void GetXmlOfTableLayout(XElement xToSave)
        {
            base.GetXmlOfTableLayout(xToSave);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Shot" + Constants.ShowHideTableFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Check" + Constants.ShowHideTableFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Search" + Constants.ShowHideTableFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Stability" + Constants.ShowHideTableFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "Stability" + Constants.ShowHideTableInReportFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "PickupDropOff" + Constants.ShowHideTableFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, Type.ToString() + "PickupDropOff" + Constants.ShowHideTableInReportFileExtention);
        }
        /// <summary>
        /// Copies the same ten layout files from AutoSaveFolder to the active-layout
        /// display-settings folder under unchanged names. The paths are joined by plain
        /// concatenation, so both folder strings must already end with a separator.
        /// </summary>
        public override void SetAsDefaultOfTableLayout()
        {
            base.SetAsDefaultOfTableLayout();
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Shot" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Check" + Constants.ShowHideTableFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Check" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Search" + Constants.ShowHideTableFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Search" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Stability" + Constants.ShowHideTableFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Stability" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "Stability" + Constants.ShowHideTableInReportFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Stability" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableInReportFileExtention, Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableInReportFileExtention);
        }
        /// <summary>
        /// The base XML comes first, then one child element per setting. Objects with their own
        /// GetXml nest that XML inside the element. Plain values become the element's text, with
        /// bool flags written by LINQ to XML as lowercase "true" or "false".
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement xmain = new XElement(XName.Get("MediumController"));
            xmain.Add(base.GetXml());
            xmain.Add(new XElement(XName.Get("AbsoluteSearchResolution"), AbsoluteSearchResolution.GetXml()));
            xmain.Add(new XElement(XName.Get("FaultInceptionModel"), FaultInceptionModel));
            xmain.Add(new XElement(XName.Get("ILoadAmplitude"), ILoadAmplitude.GetXml()));
            xmain.Add(new XElement(XName.Get("ILoadAngle"), ILoadAngle.GetXml()));
            xmain.Add(new XElement(XName.Get("DCDelay"), DCDelay.GetXml()));
            xmain.Add(new XElement(XName.Get("VoltageLN"), VoltageLN.GetXml()));
            xmain.Add(new XElement(XName.Get("VoltageLL"), VoltageLL.GetXml()));
            xmain.Add(new XElement(XName.Get("VoltageVB_Amp"), VoltageVB_Amp.GetXml()));
            xmain.Add(new XElement(XName.Get("VoltageVB_Phase"), VoltageVB_Phase.GetXml()));
            xmain.Add(new XElement(XName.Get("IsVoltageEnable"), IsVoltageEnable));
            xmain.Add(new XElement(XName.Get("IsVoltageVBEnable"), IsVoltageVBEnable));
            xmain.Add(new XElement(XName.Get("PreFaultCurrentAmplitudeIsFixedCurrent"), PreFaultCurrentAmplitudeIsFixedCurrent));
            xmain.Add(new XElement(XName.Get("PreFaultCurrentAngleIsFixedAngle"), PreFaultCurrentAngleIsFixedAngle));
            xmain.Add(new XElement(XName.Get("ShotPassedOnlyActInZone"), ShotPassedOnlyActInZone));
            xmain.Add(new XElement(XName.Get("TestPassedOnlyActInZones"), TestPassedOnlyActInZones));
            xmain.Add(new XElement(XName.Get("IsActiveDCOffsett"), IsActiveDCOffsett));
            xmain.Add(new XElement(XName.Get("RelativeSearchResolution"), RelativeSearchResolution.GetXml()));
            xmain.Add(new XElement(XName.Get("SearchInterval"), SearchInterval.GetXml()));
            xmain.Add(new XElement(XName.Get("SearchMaxPointNumber"), SearchMaxPointNumber.GetXml()));
            // The value of TestViewSelectedTab is stored under the element name
            // TestViewSelectedTabIndex.
            xmain.Add(new XElement(XName.Get("TestViewSelectedTabIndex"), TestViewSelectedTab));
            xmain.Add(new XElement(XName.Get("TimeReference"), TimeReference));
            xmain.Add(new XElement(XName.Get("FaultInceptionAngle"), FaultInceptionAngle.GetXml()));
            xmain.Add(new XElement(XName.Get("MaxFaultTimeAbs"), MaxFaultTimeAbs.GetXml()));
            xmain.Add(new XElement(XName.Get("MaxFaultTimeRel_AddPercentOfTNom"), MaxFaultTimeRel_AddPercentOfTNom.GetXml()));
            xmain.Add(new XElement(XName.Get("MaxFaultTimeRel_AddAbsolute"), MaxFaultTimeRel_AddAbsolute.GetXml()));
            xmain.Add(new XElement(XName.Get("MaxFaultTimeRel_NoTripTime"), MaxFaultTimeRel_NoTripTime.GetXml()));
            xmain.Add(new XElement(XName.Get("MaxFaultTimeType"), MaxFaultTimeType.ToString()));
            // Each entry of the manual fault-type sequence becomes its own "data" child, in list
            // order. An empty list gives an empty element.
            xmain.Add(new XElement(XName.Get("SequenceFaultTypeManualSelection"), SequenceFaultTypeManualSelection.Select(data => new XElement(XName.Get("data"), data))));
            xmain.Add(new XElement(XName.Get("ShotSelectedIndex"), ShotSelectedIndex));
            xmain.Add(new XElement(XName.Get("CheckSelectedIndex"), CheckSelectedIndex));
            xmain.Add(new XElement(XName.Get("SearchSelectedIndex"), SearchSelectedIndex));
            xmain.Add(new XElement(XName.Get("PDSelectedIndex"), PDSelectedIndex));
            xmain.Add(new XElement(XName.Get("StabilitySelectedIndex"), StabilitySelectedIndex));
            xmain.Add(new XElement(XName.Get("triggerOnIndexOfPickupTrip"), triggerOnIndexOfPickupTrip));
            xmain.Add(new XElement(XName.Get("SpacekeyIsActive"), SpacekeyIsActive));
            xmain.Add(new XElement(XName.Get("FirstRunPickUpDropOff"), FirstRunPickUpDropOff));
            xmain.Add(new XElement(XName.Get("PassIfGetAnyTrip"), PassIfGetAnyTrip));
            xmain.Add(new XElement(XName.Get("DCDecay_AddSignal"), DCDecay_AddSignal));
            // DCDecayPhase_AddSignal is written under the element name DCDecayTime_AddSignal, so
            // whatever reads it back must use that name.
            xmain.Add(new XElement(XName.Get("DCDecayTime_AddSignal"), DCDecayPhase_AddSignal.GetXml()));
            xmain.Add(new XElement(XName.Get("DCDecayAmplitiude_AddSignal"), DCDecayAmplitiude_AddSignal.GetXml()));
            xmain.Add(new XElement(XName.Get("Harmonic_AddSignal"), Harmonic_AddSignal));
            xmain.Add(new XElement(XName.Get("HarmonicIndex"), HarmonicIndex));
            xmain.Add(new XElement(XName.Get("Amplitude_AddSignal"), Amplitude_AddSignal.GetXml()));
            xmain.Add(new XElement(XName.Get("Phase_AddSignal"), Phase_AddSignal.GetXml()));
            xmain.Add(new XElement(XName.Get("ShowPanelPickupDropOffInformation"), ShowPanelPickupDropOffInformation));
            return xmain;
        }
        /// <summary>
        /// The characteristic view data is assigned to frames 0, 1 and 2 only while
        /// LoadCharacteristicViewData is set. The flag is then cleared, so later loads skip this
        /// unless it is set again, and FrameList needs at least three frames here. The remaining
        /// steps rebuild curves, the test, check and search lines, visibility and the cursor.
        /// Finally they reapply the primary/secondary, relative/absolute and time/cycle modes from
        /// the loaded flags.
        /// </summary>
        public override void AfterLoad(bool forReport)
        {
            base.AfterLoad(forReport);
            AttachTestNearEvents();
            ShowErrorSetting();
            if (LoadCharacteristicViewData)
            {
                TestNear.FrameList[0].CharacteristicViewData = CharacteristicViewData;
                TestNear.FrameList[1].CharacteristicViewData = CharacteristicViewData;
                TestNear.FrameList[2].CharacteristicViewData = CharacteristicViewData;
                LoadCharacteristicViewData = false;
            }
            InitImpedanceViewCurveList();
            UpdateTestNear();
            CalculateMagneticCheckLine();
            CalculateMagneticSearchLine();
            UpdateGraphVisibility();
            CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();
            PrimarySecondary(IsPrimary);
            RelativeAbsolute(IsRelative);
            TimeCycle(IsCycleBased);
        }
        /// <summary>
        /// When IgnoreToAllSearchLinesFromOldFiles is set, the ignore cell of every row in every
        /// search table is overwritten with SearchInterval's value. Two tables with 3 and 4 rows
        /// give 7 cells set to the same value, and with the flag off nothing changes.
        /// </summary>
        public void LoadIgnoreCharacteristic()
        {
            if (IgnoreToAllSearchLinesFromOldFiles && DtblSearch != null && DtblSearch.Count > 0)
            {
                for (int i = 0; i < DtblSearch.Count; i++)
                {
                    for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                    {
                        ((Content)DtblSearch[i].Rows[j][MutualCheckSearchTableColumns.colIgnore.ToString()]).Value = SearchInterval.Value;
                    }
                }
            }
        }
    }
}
