/*
 * Handles the controller's reactions to test-view events: fault-type and tab changes, hardware
 * configuration changes, voltage channel toggles, pre-fault current format changes, and adding,
 * inserting, removing and refreshing shot rows. Shot, check and search rows live in per-fault-type
 * DataTables (DtblShot, DtblCheck, DtblSearch), and each row keeps its BaseTestPointElement in the
 * colObject column. Handlers share MagneticCursor, TestNear, FaultType and the per-table selected
 * indexes, and most follow one order: reset selections, call UpdateTestNear, recalculate the check
 * or search line and cursor shape, and call UpdateGraphVisibility last. Shot rows are computed
 * against a clone of TestNear, which is disposed once the rows are done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using LorroVan.General;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using QuareLia.ComponentModel;


using ZedGraph;

namespace LorroVan.Medium
{
    public partial class MediumController:Master.MasterController 
    {



        /// <summary>
        /// Refreshes the cursor's graph item first, then the element of every shot row in every
        /// fault type; each row's colObject cell must hold a BaseTestPointElement.
        /// </summary>
        protected virtual void RefreshAllLineItem()
        {
            MagneticCursor.RefreshLineItem();           
            for (int faultType = 0; faultType < this.FaultTypeCount; faultType++)
                for (int rowIndex = 0; rowIndex < DtblShot[faultType].Rows.Count; rowIndex++)
                    this.RefreshOneRowShotLineItem(faultType, rowIndex);
        }
        /// <summary>
        /// Does for the check and search lines what RefreshAllLineItem does for shots: refreshes
        /// both magnetic lines, then the element of every row in the check tables and the search
        /// tables for all fault types.
        /// </summary>
        protected void RefreshCheckLineAndSearchLineItem()
        {

            this.MagneticCheckLine.RefreshLineItem();
            this.MagneticSearchLine.RefreshLineItem();

            for (int faultType = 0; faultType < this.FaultTypeCount; faultType++)
                for (int rowIndex = 0; rowIndex < DtblCheck[faultType].Rows.Count; rowIndex++)
                    this.RefreshOneRowCheckLineItem(faultType, rowIndex);

            for (int faultType = 0; faultType < this.FaultTypeCount; faultType++)
                for (int rowIndex = 0; rowIndex < DtblSearch[faultType].Rows.Count; rowIndex++)
                    this.RefreshOneRowSearchLineItem(faultType, rowIndex);

        }
        protected virtual void AttachTestNearEvents()
        {
        }


        protected virtual void ShowErrorSetting()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The parameterless override further down calls this overload with the current FaultType
        /// and the cursor's TestType.
        /// </summary>
        public virtual void UpdateGraphVisibility(int faultTypeVisibility, TestTypes testType)
        {
        }
        /// <summary>
        /// Sets the voltage ranges from FragMain of FrameList[1], so the list needs at least two
        /// frames. Line-to-line limits are the line-to-neutral limits times Sqrt3: with Vmax = 100,
        /// VoltageLN spans -100..100 and VoltageLL spans about -173.2..173.2. VoltageVB_Amp uses
        /// VmaxWithoutPayAttentionToParameters instead of Vmax.
        /// </summary>
        protected virtual void SetMinMaxOfContet()
        {

            Double Imax = this.TestNear.FrameList[1].FragMain.Imax;
            Double Vmax = this.TestNear.FrameList[1].FragMain.Vmax;
            this.VoltageLL.Min = -Vmax * QuareLia.DataManager.Constants.Sqrt3;
            this.VoltageLL.Max = Vmax * QuareLia.DataManager.Constants.Sqrt3;
            this.VoltageLN.Min = -Vmax;
            this.VoltageLN.Max = Vmax;
            this.VoltageVB_Amp.Min = -this.TestNear.FrameList[1].FragMain.VmaxWithoutPayAttentionToParameters;
            this.VoltageVB_Amp.Max = this.TestNear.FrameList[1].FragMain.VmaxWithoutPayAttentionToParameters;


        }
        public virtual void UpdateBinaryOutput()
        {
            throw new NotImplementedException();
        }
        public virtual void UpdateAnalogOutput()
        {
            throw new NotImplementedException();
        }
        public virtual void UpdateTestNear()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Recalculates the search line, refreshes the search tables with true (other callers pass
        /// false), then updates graph visibility.
        /// </summary>
        public void OnIgnoreNominalCharacteristics_TestView()
        {
            CalculateMagneticSearchLine();
            RefreshSearchDTBL(true);
            UpdateGraphVisibility();
        }
        /// <summary>
        /// FaultType is only read here, so it must already hold the new value when this runs. A
        /// leftover single-test result is cleared first, and the cursor gets the fault type before
        /// the test and the cursor shape are rebuilt.
        /// </summary>
        public void OnFaultTypeChange_TestView()
        {
            ClearTestNearResultWhenIsSingleTest();
            MagneticCursor.FaultType = FaultType;

            UpdateTestNear();
            SetFaultTypeOfOtherMagnetic();
            CalculateMagneticCursorShape_Normal();

            // Only the line for the active tab is recalculated; the Shot tab needs neither.
            if (this.TestViewSelectedTab==TestViewTabs.Check)
                CalculateMagneticCheckLine();

            if (this.TestViewSelectedTab == TestViewTabs.Search)
                CalculateMagneticSearchLine();

        }
        protected virtual void SetFaultTypeOfOtherMagnetic()
        {
        }
        /// <summary>
        /// The flag is written only when it differs, but RefreshAll runs in both cases. With the
        /// flag on, CalculateMagneticCursorShape_Normal treats a cursor with X or Y below zero as
        /// an error.
        /// </summary>
        public void OnDCOffset(bool chkSwitchOff)
        {
            if (IsActiveDCOffsett != chkSwitchOff)
                IsActiveDCOffsett = chkSwitchOff;


            this.RefreshAll();
        }
        /// <summary>
        /// Order of steps: analog outputs are updated before the software-to-hardware channel
        /// mapping, and signal-view data is validated against the new configuration. Binary outputs
        /// and inputs follow, then the tables and lines are refreshed. The voltage limits are reset
        /// last, from the updated frame 1.
        /// </summary>
        public override void OnHardwareConfigChange()
        {

            UpdateAnalogOutput();
            this.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

            this.ValidationOperationDataInSignalViewDataByHardwareConfig();

            UpdateBinaryOutput();

            this.UpdateBinaryInput();

            RefreshAllAfterHardwareConfigChange();
    

            // Passing true keeps the current result data when a test is running, an error exists
            // or a result is ready, so only the symbol and state are recomputed.
            if (MagneticCursor!=null)
                CalculateMagneticCursorShape_Normal(IsTestRunning || HaveError || IsResultReady);
            UpdateExportComtradeParameters();
            ValidationSignalViewData();

            SetMinMaxOfContet();
        }
        /// <summary>
        /// Does nothing when TestNear is null; otherwise the test's frames pick up the hardware
        /// change.
        /// </summary>
        private void UpdateBinaryInput()
        {
            if (TestNear != null)
                TestNear.UpdateFramesHardwareChange();
        }
        public override void UpdateGraphVisibility()
        {
            UpdateGraphVisibility(FaultType, MagneticCursor.TestType);
        }
        public virtual void UpdateCurves()
        {
        }
        /// <summary>
        /// Rebuilds the test and both lines every time. The max fault time and the four tables are
        /// recalculated only while no result is ready, so rows that already hold a result keep
        /// their values.
        /// </summary>
        protected virtual void RefreshAllAfterHardwareConfigChange()
        {
            UpdateTestNear();

            CalculateMagneticCheckLine();
            CalculateMagneticSearchLine();
            if (!IsResultReady)
            {
                CalculateMaxFaultTime(TestNear, MagneticCursor);

                RefreshShotDTBL();
                RefreshCheckDTBL();
                RefreshSearchDTBL(false);
                RefreshStabilityDTBL();
            }
            CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();
            UpdateGraphVisibility();

        }

        /// <summary>
        /// Unlike the hardware-change variant, this computes the max fault time before
        /// UpdateTestNear and always refreshes all four tables, whether or not a result is ready.
        /// </summary>
        public virtual void RefreshAll()
        {
            CalculateMaxFaultTime(TestNear, MagneticCursor);
            UpdateTestNear();

            CalculateMagneticCheckLine();
            CalculateMagneticSearchLine();

            RefreshShotDTBL();
            RefreshCheckDTBL();
            RefreshSearchDTBL(false);
            RefreshStabilityDTBL();

            CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();

            UpdateGraphVisibility();
        }
        /// <summary>
        /// When RampInPrefault is set, frame 0 becomes a continuous ramp that ends at the three Va
        /// amplitudes of FragMain and starts at zero. For example, a Va1 of 57.7 becomes FragFinal
        /// 57.7 and FragMain 0. The amplitudes must be copied to FragFinal before FragMain is
        /// zeroed, and the delta is computed only after both ends are set.
        /// </summary>
        protected virtual void CalculateRampInPrefault(_Test test)
        {
            if (RampInPrefault)
            {
                test.FrameList[0].ChangeType(FrameType.ContinuousRamp);
                test.FrameList[0].FragFinal.Va1_Amplitude.Value = test.FrameList[0].FragMain.Va1_Amplitude.Value;
                test.FrameList[0].FragFinal.Va2_Amplitude.Value = test.FrameList[0].FragMain.Va2_Amplitude.Value;
                test.FrameList[0].FragFinal.Va3_Amplitude.Value = test.FrameList[0].FragMain.Va3_Amplitude.Value;
                test.FrameList[0].FragMain.Va1_Amplitude.Value = 0;
                test.FrameList[0].FragMain.Va2_Amplitude.Value = 0;
                test.FrameList[0].FragMain.Va3_Amplitude.Value = 0;
                test.FrameList[0].CalculateDeltaForContinueRamp();
            }
        }

        /// <summary>
        /// Clears a stale single-test result and sets all six selected indexes to -1 (no row)
        /// before the test and cursor are rebuilt for the new tab.
        /// </summary>
        public void OnChangeTab_TestView()
        {
            ClearTestNearResultWhenIsSingleTest();
            this.ShotSelectedIndex = -1;
            this.PDSelectedIndex = -1;
            this.CheckSelectedIndex = -1;
            this.SearchSelectedIndex = -1;
            this.StabilitySelectedIndex = -1;
            this.FunctionSelectedIndex = -1;
            UpdateTestNear();
            CalculateMagneticCursorShape_Normal();
            if (TestViewSelectedTab == TestViewTabs.Check)
                CalculateMagneticCheckLine();

            if (this.TestViewSelectedTab == TestViewTabs.Search)
                CalculateMagneticSearchLine();

            UpdateGraphVisibility();
        }
        /// <summary>
        /// The TestTypes value is cast straight to TestViewTabs, so the two enums must share
        /// numeric values. In the model controller room the curves are redrawn before visibility is
        /// updated.
        /// </summary>
        public void Change_TestType_FultType(TestTypes testType, int faultType)
        {

            MagneticCursor.TestType = testType;
            this.TestViewSelectedTab = (TestViewTabs)testType;
            MagneticCursor.FaultType = faultType;
            FaultType = faultType;
            SetFaultTypeOfOtherMagnetic();
            this.ShotSelectedIndex = -1;
            this.PDSelectedIndex = -1;
            this.CheckSelectedIndex = -1;
            this.SearchSelectedIndex = -1;
            this.StabilitySelectedIndex = -1;
            UpdateTestNear();
            if (this.Type == ControllerRoomTypes.ModelControllerRoom)
                this.UpdateCurves();
            UpdateGraphVisibility();

        }
        /// <summary>
        /// A fault-type change always moves the view to the Shot test type.
        /// </summary>
        public override void FaultTypeChange(int faultType)
        {
            FaultType = faultType;
            Change_TestType_FultType(TestTypes.Shot, faultType);
        
        }
        /// <summary>
        /// The flag is computed before any assignment, so it compares the old test type and fault
        /// type with the new ones. UpdateTestNear and the curve or visibility update run only when
        /// one of them changed; selecting another row of the same table only reshapes the cursor or
        /// line.
        /// </summary>
        public void Change_TestType_FultType_SelectedIndex(TestTypes testType, int faultType, int selectedIndex)
        {
            bool flagTestTypeFalutTypeChanged = MagneticCursor.TestType != testType || faultType != FaultType;
            MagneticCursor.TestType = testType;
            this.TestViewSelectedTab = (TestViewTabs)testType;
            MagneticCursor.FaultType = faultType;
            FaultType = faultType;
            SetFaultTypeOfOtherMagnetic();

            // Every index is reset first, so after the switch only the table of the chosen test
            // type has a selection.
            this.ShotSelectedIndex = -1;
            this.PDSelectedIndex = -1;
            this.CheckSelectedIndex = -1;
            this.SearchSelectedIndex = -1;
            this.StabilitySelectedIndex = -1;
            switch (testType)
            {
                case TestTypes.Shot:
                    this.ShotSelectedIndex = selectedIndex;
                    this.CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();
                    break;
                case TestTypes.Check:
                    this.CheckSelectedIndex = selectedIndex;
                    CalculateMagneticCheckLine();
                    CalculateMagneticCursorShape_Normal();
                    break;
                case TestTypes.Search:
                    this.SearchSelectedIndex = selectedIndex;
                    CalculateMagneticSearchLine();
                    CalculateMagneticCursorShape_Normal();
                    break;
                case TestTypes.PickUp_DropOff:
                    this.PDSelectedIndex = selectedIndex;
                    CalculatePD_DecideByTableSelect();
                    break;
                case TestTypes.Stability:
                    this.StabilitySelectedIndex = selectedIndex;
                    CalculateStability_DecideByTableSelect();
                    break;
                case TestTypes.Function:
                    this.FunctionSelectedIndex = selectedIndex;
                    CalculateFunction_DecideByTableSelect();
                    break;
            }
            // The model controller room redraws curves in place of the visibility update.
            if (flagTestTypeFalutTypeChanged)
            {
                UpdateTestNear();
                if (Type == ControllerRoomTypes.ModelControllerRoom)
                    UpdateCurves();
                else
                    UpdateGraphVisibility();
            }
        }

        /// <summary>
        /// Returns the larger of the absolute resolution and a relative share of the mean magnitude
        /// of the two positions. For example, magnitudes 2 and 4 give a mean of 3; a relative value
        /// of 5 gives 0.15, and an absolute value of 0.2 makes 0.2 the result. Both positions must
        /// convert to Complex.
        /// </summary>
        public Double SearchResolution(BaseTestPointElement tpe1, BaseTestPointElement tpe2)
        {
            return Math.Max(this.AbsoluteSearchResolution.Value, (Complex.Abs((Complex)tpe2.Position) + Complex.Abs((Complex)tpe1.Position)) / 2 * this.RelativeSearchResolution.Value / 100);
        }
        protected virtual void UpdateLinks()
        {
            throw new NotImplementedException();
        }
        public virtual void FindBandsAndCriticalPoints(BaseTestLineElement tle, List<PointPairList> pplBands)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// A nominal output at or above the trigger timeout of frame 1 is colored light blue,
        /// except the value 1e16, which keeps the default control color. For example, with a
        /// timeout of 5, a nominal 6 turns light blue and 4 does not.
        /// </summary>
        public virtual void CalcTestPointTimes(BaseTestPointElement tpe)
        {

            if (tpe.OutputNomDouble >= TestNear.FrameList[1].TriggerSetting.TimeOut.Value && tpe.OutputNomDouble != 1e16)
                tpe.OutputNom.ReadOnlyColor = Color.LightBlue;
            else
                tpe.OutputNom.ReadOnlyColor = System.Drawing.SystemColors.Control;
            tpe.CorrectLineItem();

        }


        /// <summary>
        /// Applies the voltage enable flag to the channel setup, then recomputes everything from
        /// it.
        /// </summary>
        public void OnVoltageEnable()
        {
            EnabledVoltage();      
            this.RefreshAll();
        }
        /// <summary>
        /// Same as OnVoltageEnable, for the VB channel.
        /// </summary>
        public void OnVoltageVBEnable()
        {
            EnabledVoltageVB();
            this.RefreshAll();
        }

        /// <summary>
        /// Routes voltage channels 0 to 2 either to Va, Vb and Vc with phase output, or all to
        /// Zero, and sets each label to the target's description. ChannelsForDTBL needs at least
        /// three entries. The mapping update and validation run after both branches.
        /// </summary>
        public void EnabledVoltage()
        {
            if (IsVoltageEnable)
            {
                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Ph;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Va;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Vb;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Vc;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Va.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Vb.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Vc.GetDescription();        
            }
            else
            {
                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Zeros;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Zero;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.Zero;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Zero;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.Zero.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.Zero.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Zero.GetDescription();

            }
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
            ValidationSignalViewData();
        }

        /// <summary>
        /// Routes channel 3 to Vb1 or to Zero, updates the channel mapping, then writes the VB
        /// amplitude and phase, or zeros, into frames 0 through 2, so TestNear needs at least three
        /// frames.
        /// </summary>
        public void EnabledVoltageVB()
        {
            if (IsVoltageVBEnable)
            {
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Vb1;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Vb1.GetDescription();
            }
            else
            {
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Zero;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Zero.GetDescription();

            }
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
            for (int i = 0; i <= 2; i++)
            {
                // Each frame takes the hardware change before its Vb1 values are set from the
                // controller's VoltageVB fields.
                TestNear.FrameList[i].UpdateFragsHardwareChange();
                TestNear.FrameList[i].FragMain.Vb1AmplitudeDoub = IsVoltageVBEnable ? this.VoltageVB_Amp.Value : 0;
                TestNear.FrameList[i].FragMain.Vb1PhaseDoub =IsVoltageVBEnable? this.VoltageVB_Phase.Value :0;
            }
            ValidationSignalViewData();
        }

        /// <summary>
        /// Picks the load current display format. With a fixed current, ShotIncrementYT, Service
        /// and Wiggle rooms use Current_A_3 and all others Current_A_2. Otherwise Service uses
        /// Percent_100, Wiggle Current_A_3 and the rest Percent. RefreshAll then recomputes with
        /// the new settings.
        /// </summary>
        public void OnPrefaultCurrentChange()
        {
            if (PreFaultCurrentAmplitudeIsFixedCurrent)
            {
                if (Type == ControllerRoomTypes.ShotIncrementYT || Type == ControllerRoomTypes.ServiceControllerRoom ||
                 Type==ControllerRoomTypes.WiggleControllerRoom)
                    ILoadAmplitude.FormatType = FormatTypes.Current_A_3;
                else
                    ILoadAmplitude.FormatType = FormatTypes.Current_A_2;
            }
            else
            {
                if (Type == ControllerRoomTypes.ServiceControllerRoom)
                    ILoadAmplitude.FormatType = FormatTypes.Percent_100;
                else if (Type == ControllerRoomTypes.WiggleControllerRoom)
                    ILoadAmplitude.FormatType = FormatTypes.Current_A_3;
                else
                    ILoadAmplitude.FormatType = FormatTypes.Percent;
            }

            if (PreFaultCurrentAngleIsFixedAngle)
            {
                ILoadAngle.Value = ILoadAngle.Value;
            }
            else
                ILoadAngle.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;

            RefreshAll();
        }
        /// <summary>
        /// Clears the single-test flag before the base class clears the error.
        /// </summary>
        public override void ClearError()
        {
            base.IsSingleTest = false;
            base.ClearError();
        }

        /// <summary>
        /// Clears failed entries in the shot, check, search, pick-up/drop-off and stability tables.
        /// </summary>
        public void ClearFailedItems()
        {
            this.ClearFailedShotTest();
            this.ClearFailedCheckTest();
            this.ClearFailedSearchTest();
            this.ClearFailedPDTest();
            this.ClearFailedStabilityTest();
        }
        protected virtual void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            throw new NotImplementedException();        
        }
        protected virtual void SaveShotPrimitives(int colIndex)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Copies a table point's result into the cursor so it shows that point's deviation, actual
        /// output, state, comment and output limits. For Dev and Dev_Sec the text-number mode is
        /// copied before the value.
        /// </summary>
        public virtual void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            MagneticCursor.Dev.Change_NumberWithEmpty(tpe.Dev);
            MagneticCursor.Dev.Value = tpe.Dev.Value;
            MagneticCursor.Dev_Sec.Change_NumberWithEmpty(tpe.Dev_Sec);
            MagneticCursor.Dev_Sec.Value = tpe.Dev_Sec.Value;

            MagneticCursor.OutputAct.PositiveInfinityValue = tpe.OutputAct.PositiveInfinityValue;
            MagneticCursor.OutputActDouble = tpe.OutputActDouble;
            MagneticCursor.OutputAct.Change_NumberWithEmpty(tpe.OutputAct);
            MagneticCursor.State = tpe.State;
            MagneticCursor.Comment = tpe.Comment;
            MagneticCursor.OutputMinDouble = tpe.OutputMinDouble;
            MagneticCursor.OutputMaxDouble = tpe.OutputMaxDouble;
        }
        /// <summary>
        /// A shorter copy than SetMagneticCursorExtraData: only the state and actual output are
        /// updated after a test.
        /// </summary>
        public virtual void SetMagneticCursorExtraDataAfterUpdateTestIfPointSelected(BaseTestPointElement tpe)
        {
        MagneticCursor.State = tpe.State;
        MagneticCursor.OutputAct.PositiveInfinityValue = tpe.OutputAct.PositiveInfinityValue;
        MagneticCursor.OutputAct.Value = tpe.OutputAct.Value;
        MagneticCursor.OutputAct.Change_NumberWithEmpty(tpe.OutputAct);
 
        }

        public virtual void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            throw new NotImplementedException();
        }

        public virtual void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Rebuilds the test from the cursor and clears its previous result data through the normal
        /// cursor shape.
        /// </summary>
        public virtual void LoadMagneticCursorToFaultFrag()
        {
            UpdateTestNear();
            CalculateMagneticCursorShape_Normal();
        }


        /// <summary>
        /// AddShotTest works on a clone of TestNear, which is disposed afterwards. The new
        /// selection is the last row of the current fault type's table, on the assumption that the
        /// add appended there.
        /// </summary>
        public void ShotAdd()
        {
            _Test test = TestNear.Clone();

            AddShotTest(test, this.MagneticCursor, FaultType);

            this.ShotSelectedIndex = DtblShot[FaultType].Rows.Count - 1;

            test.Dispose();
        }
        /// <summary>
        /// Inserts the cursor point at the given index of the current fault type's table and
        /// selects that index.
        /// </summary>
        public void ShotInsert(int index)
        {
            _Test test = TestNear.Clone();

            InsertShotTest(test, this.MagneticCursor, FaultType, index);

            this.ShotSelectedIndex = index;

            test.Dispose();
        }
        /// <summary>
        /// One clone serves every selected fault type. The selection then points at the last row of
        /// the current FaultType's table, even when that fault type was not in the list.
        /// </summary>
        public void ShotAddTo(List<int> selectedFaults)
        {
            _Test test = TestNear.Clone();
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                AddShotTest(test, this.MagneticCursor, selectedFaults[i]);
            }
            this.ShotSelectedIndex = DtblShot[FaultType].Rows.Count - 1;

            test.Dispose();
        }
        /// <summary>
        /// Copies each selected row of the current fault type's table into every listed fault type.
        /// When the current fault type is in the list, new rows are appended to the table being
        /// read; the selected indexes point at earlier rows, so those appends do not move them.
        /// </summary>
        public void ShotAddToFromSelectedRows(List<int> selectedFaults)
        {
            _Test test = TestNear.Clone();
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < this.SelectedShotRows.Count; j++)
                {
                    var tpe = (BaseTestPointElement)DtblShot[FaultType].Rows[this.SelectedShotRows[j]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AddShotTest(test, tpe, selectedFaults[i]);
                }
            }
            this.ShotSelectedIndex = DtblShot[FaultType].Rows.Count - 1;

            test.Dispose();
        }
        /// <summary>
        /// After the insert, the cursor is reshaped from the newly selected row.
        /// </summary>
        public void OnBtnShotInsert_TestView(int index)
        {
            ShotInsert(index);
            this.CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();
        }
        /// <summary>
        /// Selecting a row moves the cursor shape to that row, or to the impedance when no row
        /// applies.
        /// </summary>
        public void OnDgShotChangeSelection_TestView(int rowIndex)
        {
            this.ShotSelectedIndex = rowIndex;
            this.CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();

        }
        /// <summary>
        /// Removes rows from the highest selected index down, so with indexes in ascending order
        /// each removal leaves the rows still to be removed in place.
        /// </summary>
        public void ShotRemove()
        {
            this.ShotSelectedIndex = -1;
            for (int i = SelectedShotRows.Count - 1; i >= 0; i--)
                RemoveShotAt(FaultType, SelectedShotRows[i]);

            this.CalculateMagneticCursorShape_Normal();
        }

        /// <summary>
        /// An index outside the table is ignored. The point element is disposed before its row is
        /// removed.
        /// </summary>
        protected void RemoveShotAt(int faultType, int shotSelectedIndex)
        {
            if (shotSelectedIndex >= 0 && shotSelectedIndex < DtblShot[faultType].Rows.Count)
            {
                (DtblShot[faultType].Rows[shotSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).Dispose();
                Utilities.DisposeRemoveAt(DtblShot[faultType].Rows, shotSelectedIndex);
            }

        }

        /// <summary>
        /// Clears the selection only when the current fault type's table is emptied.
        /// </summary>
        public void ShotRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType)
                    this.ShotSelectedIndex = -1;
                RemoveAllShotsAt(selectedFaults[i]);
            }
        }
        /// <summary>
        /// The same selected row indexes, taken from the current view, are removed from each listed
        /// fault type's table, and the cursor shape is recomputed after each one.
        /// </summary>
        public void SelectedShotRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType)
                    this.ShotSelectedIndex = -1;
                for (int j = SelectedShotRows.Count - 1; j >= 0; j--)
                    RemoveShotAt(selectedFaults[i], SelectedShotRows[j]);

                this.CalculateMagneticCursorShape_Normal();
            }
        }
        /// <summary>
        /// Disposes every row's point element before the table is cleared.
        /// </summary>
        protected void RemoveAllShotsAt(int faultType)
        {

            for (int i = 0; i < DtblShot[faultType].Rows.Count; i++)
                (DtblShot[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).Dispose();

            DtblShot[faultType].Clear();
        }

        /// <summary>
        /// Adds every point to every listed fault type and posts a wait message every fifth
        /// addition, counting across all fault types. For example, 3 fault types and 4 points give
        /// 12 additions, with messages at 5 ("Adding 5th points of 12 points") and at 10.
        /// </summary>
        public void ShotSequence(List<BaseTestPointElement> Points, List<int> selectedFaults)
        {
            _Test test = TestNear.Clone();
            int count = 0;
            for (int i = 0; i < selectedFaults.Count; i++)
                for (int j = 0; j < Points.Count; j++)
                {
                    count++;
                    if (count % 5 == 0)
                    {
                        OnControllerChangeEventArgs args = new OnControllerChangeEventArgs();
                        args.Type = ControllerChangeTypes.f01_Abstract_ShowMessage;
                        args.Tag1 = "Adding " + count.ToString() + "th points of " + (selectedFaults.Count * Points.Count).ToString() + " points";
                        args.Tag2 = MessageTypes.Wait;
                        args.Tag3 = MessageFormats.Boom;
                        this.OnControllerChanged(args);
                    }
                    AddShotTest(test, Points[j], selectedFaults[i]);
                }
            this.ShotSelectedIndex = DtblShot[FaultType].Rows.Count - 1;

            test.Dispose();

        }
        /// <summary>
        /// Adds nothing itself; it only reshapes the cursor and updates visibility after a
        /// sequence.
        /// </summary>
        public void OnBtnShotSequence_TestView()
        {
            this.CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();
            UpdateGraphVisibility();
        }


        /// <summary>
        /// One clone of TestNear serves every row. In the Transducer room, a fault-type index is
        /// cast to TransducerFunctionTypes and skipped when that function returns null.
        /// </summary>
        public void RefreshShotDTBL()
        {
            #region Test
            _Test test = TestNear.Clone();
            #endregion

            for (int faultType = 0; faultType < this.FaultTypeCount; faultType++)
                if (Type != ControllerRoomTypes.Transducer ||
                    this.XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)faultType) != null)
                    for (int rowNumber = 0; rowNumber < this.DtblShot[faultType].Rows.Count; rowNumber++)
                        this.RefreshOneRowShot(test, faultType, rowNumber);

            test.Dispose();
        }
        /// <summary>
        /// Recomputes a point against the shared test, then sets its image (notTested for Average,
        /// outOfRange for any other state) and its assessment text. The cells are written to the
        /// table of tpe.FaultType, so the point's fault type must match the table it was read from.
        /// </summary>
        protected void RefreshOneRowShot(_Test test, int faultType, int rowNumber)
        {
            var tpe = this.DtblShot[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
            CalcShotPointValues(test, tpe);
            this.DtblShot[tpe.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] =
                tpe.State == TestState.Average
                ? Properties.Resources.notTested
                : Properties.Resources.outOfRange;
            this.DtblShot[tpe.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] =
                 new Content(tpe.State.GetDescription(), XRioData, true);
        }
        private void RefreshOneRowShotLineItem(int faultTypes, int rowNumber)
        {
            var tpe = this.DtblShot[faultTypes].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
            tpe.RefreshLineItem();

        }

        /// <summary>
        /// Clears a stale single-test result before moving the cursor.
        /// </summary>
        public virtual void SetMagneticCursorPosition_FromPoint(PointPair point)
        {
            ClearTestNearResultWhenIsSingleTest();            
            MagneticCursor.Position = point;
        }
        /// <summary>
        /// Runs once per single test: the flag is reset after clearing, so later calls do nothing
        /// until it is set again.
        /// </summary>
        public void ClearTestNearResultWhenIsSingleTest()
        {
            if (IsSingleTestNeedToClear)
            {
                TestNear.ResultDataList.Clear();
                TestNear.AnalogActualClear();
                IsSingleTestNeedToClear = false;
            }
        }
        /// <summary>
        /// Switches the cursor's result fields to numeric display, marks the single test as a shot
        /// and deselects any shot row.
        /// </summary>
        public virtual void ApplySingleTest(PointPair point)
        {

            UpdateCursorShape_StartShotSingletestInShotMode_Impedance();
            MagneticCursor.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            MagneticCursor.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            MagneticCursor.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            this.SingleTestType = TestTypes.Shot;
            this.ShotSelectedIndex = -1;

        }

        /// <summary>
        /// Gives a table-selected point a blue circle (size 16, border 2), unlike the magenta
        /// symbols of the normal shape, then lets subclasses reshape their own items.
        /// </summary>
        public void CalculateMagneticCursorShape_TableSelect()
        {
            ClearTestNearResultWhenIsSingleTest();

            MagneticCursor.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
            MagneticCursor.LineItem.Symbol.Size = 16;
            MagneticCursor.LineItem.Symbol.Border.Width = 2;
            MagneticCursor.LineItem.Symbol.Border.Color = System.Drawing.Color.Blue;
            MagneticCursor.CorrectLineItem();

            CalculateMagneticPickUpDropOffShape_TableSelect();
            CalculateMagneticStabilityShape_TableSelect();
            CalculateMagneticFunctionShape_TableSelect();

        }
        public virtual void CalculateMagneticPickUpDropOffShape_TableSelect()
        {
        }
        public virtual void CalculateMagneticStabilityShape_TableSelect()
        {
        }
        public virtual void CalculateMagneticFunctionShape_TableSelect()
        {

        }
        /// <summary>
        /// Resets the cursor state to Average. Unless told to keep results, it starts a fresh
        /// result list and actual analog data, resets the calculation start index to 0 and redraws
        /// the actual and RMS curves from index 0.
        /// </summary>
        public virtual void CalculateMagneticCursorShape_Normal(bool NotClearResultData = false)
        {
            MagneticCursor.State = TestState.Average;
            MagneticCursor.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            MagneticCursor.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            MagneticCursor.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;

            if (!NotClearResultData)
            {
                TestNear.ResultDataList = new List<TestResultData>();

                TestNear.AnalogActualNew();
                TestNear.StartIndexForCalculateActual = 0;
                CalculateLineItemActualMainAndItsRMS(0);
            }
            // The cursor counts as valid when neither TestNear nor FinalTestInfo has an error and,
            // with DC offset active, both coordinates are zero or above. For example, with DC
            // offset on, a position of (-1, 2) takes the error branch.
            if (!TestNear.HaveError &&
                !this.FinalTestInfo.HaveError &&
                (!IsActiveDCOffsett || !(MagneticCursor.Position.X < 0 || MagneticCursor.Position.Y < 0)))
            {
                MagneticCursor.LineItem.Symbol.Type = ZedGraph.SymbolType.Plus;
                MagneticCursor.LineItem.Symbol.Size = 12;
                MagneticCursor.LineItem.Symbol.Border.Width = 1;
                MagneticCursor.LineItem.Symbol.Border.Color = System.Drawing.Color.Magenta;
                this.TestNear.State = TestState.Average;
            }
            else
            {
                MagneticCursor.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                MagneticCursor.LineItem.Symbol.Size = 12;
                MagneticCursor.LineItem.Symbol.Border.Width = 3;
                MagneticCursor.LineItem.Symbol.Border.Color = System.Drawing.Color.Magenta;
                MagneticCursor.State = TestState.ErrorOccurred;
                // Appends the error strings only when one of the two tests has an error, and the
                // DC offset note only for a negative coordinate while DC offset is active.
                MagneticCursor.StateContent.SText += (this.TestNear.HaveError || this.FinalTestInfo.HaveError ? " : " + TestNear.ErrorString + FinalTestInfo.ErrorString: "")
                                                   + (IsActiveDCOffsett && (MagneticCursor.Position.X < 0 || MagneticCursor.Position.Y < 0) ? "\nDC Offset has problem in XY<0" : "");

                this.TestNear.State = TestState.ErrorOccurred;

            }
            // The stability, function and pick-up/drop-off hooks run after the cursor state is
            // settled.
            CalculateMagneticStabilityShape_Normal();
            CalculateMagneticFunctionShape_Normal();
            CalculateMagneticPickUp_DropOffShape_Normal();

        }

        public virtual void CalculateMagneticStabilityShape_Normal()
        {
        }
        public virtual void CalculateMagneticFunctionShape_Normal()
        {
        }
        protected virtual void CalculateMagneticPickUp_DropOffShape_Normal()
        {
        }
    }
}
