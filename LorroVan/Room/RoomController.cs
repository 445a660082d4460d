/*
 * Core state and plumbing of a room controller: it tracks device connection and test progress,
 * routes change notifications to subscribers and runs the background loops. Device events and UI
 * messages enter a fixed-size ring buffer through FillExternalEventList. The Komak thread drains
 * one entry per pass, either running sync, start or hardware analysis or handing it to
 * OnControllerChanged, which flags the report outdated, validates, recalculates, acts on VCC
 * orders and finally raises Change. Writing CommunicationState moves RoomState through a small
 * state machine that IsTestRunning, IsReadyToStart and IsResultReady read. New must run before use
 * because InitialData creates the queue, communication and metadata, and Dispose sets
 * DisposeThreads so the Komak, sync and auxiliary loops exit.
 */
using AMProAppLuncherController;
using LorroVan.AMProSequencer;
using LorroVan.Communication;
using LorroVan.General;
using LorroVan.Master;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Extra;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace LorroVan.Room
{
    public partial class RoomController : IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Read fresh on every access from the application launcher's singleton, always taking the
        /// first entry of its device list.
        /// </summary>
        public AMProAppLuncherController.AMTDeviceController Server
        {
            get { return AppLuncherController.Instance.Communication.AMTDevices[0]; }
        }
        /// <summary>
        /// Held for the whole body of OnControllerChanged so notifications from different threads
        /// are handled one at a time; a C# lock is reentrant, so a nested OnControllerChanged call
        /// on the same thread from inside a handler proceeds instead of blocking.
        /// </summary>
        private object LockChangeEvent = new object();
        /// <summary>
        /// Guards only the writers of the event ring; the single reader, ExternalEvent_Tick on the
        /// Komak thread, does not take it and moves only the rear index.
        /// </summary>
        private object LockAddEvent = new object();
        /// <summary>
        /// Raised at the end of OnControllerChanged, after the controller's own handling, and set
        /// to null in Dispose.
        /// </summary>
        public event EventHandler<OnControllerChangeEventArgs> Change;
        public event EventHandler ReportOutDated;
        /// <summary>
        /// Handlers answer a message request with a dialog result, which OnControllerShowMessageBox
        /// passes back to its caller.
        /// </summary>
        public delegate AMPro_DialogResult MessageBoxEventHandler(RoomController sender, OnControllerShowMessageEventArgs e);
        public event MessageBoxEventHandler ShowMessageBox;
        /// <summary>
        /// The flag is set before the event is raised, so handlers already see it as true.
        /// </summary>
        public void OnReportOutDated()
        {
            ReportOutOfDate = true;

            if (ReportOutDated != null)
            {
                ReportOutDated.Invoke(this, new EventArgs());
            }
        }
        /// <summary>
        /// Central handler for every change notification, whether it comes straight from a view or
        /// is drained from the event queue. Under the lock it classifies the type: most types only
        /// flag the report outdated, navigation and state edits also rerun validation, stop and
        /// sync-disconnect recalculate, VCC and close orders act on their Tag1 payload, and
        /// settings changes refresh globals. Types with no case fall through untouched. Afterwards
        /// Change is raised for subscribers, and any exception in either part is swallowed.
        /// </summary>
        public void OnControllerChanged(OnControllerChangeEventArgs e)
        {
            #region General
            // Controllers built for reports, exports or without threads ignore notifications
            // entirely, so for them there is no outdated flag, no validation and no Change event.
            if (InitialControllerType != InitialControllerTypes.Normal)
            {
                return;
            }

            lock (LockChangeEvent)
            {
                try
                {
                    switch (e.Type)
                    {
                        #region OutDated
                        // Edits, layout changes, single tests and device-driven updates: each of
                        // these only flags the report outdated and raises ReportOutDated before
                        // Change is raised below.
                        case ControllerChangeTypes.f01_Abstract_ShotCancelSingleTestByDevice:
                        case ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunNormalTestByDevice:
                        case ControllerChangeTypes.f01_Abstract_MagneticCheckLineUpdate_RunNormalTestByDevice:
                        case ControllerChangeTypes.f01_Abstract_MagneticSearchLineUpdate_RunNormalTestByDevice:
                        case ControllerChangeTypes.f01_Abstract_MagneticCursorUpdate_RunSingleTestByDevice:
                        case ControllerChangeTypes.f01_Abstract_Sequencer_ClearTestResult:
                        case ControllerChangeTypes.f01_Abstract_MagneticCheckLineUpdate_RunSingleTestByDevice:
                        case ControllerChangeTypes.f01_Abstract_MagneticSearchLineUpdate_RunSingleTestByDevice:
                        case ControllerChangeTypes.f01_Abstract_OnlineTestResultByDevice:
                        case ControllerChangeTypes.f01_Abstract_OnStopSent:
                        case ControllerChangeTypes.f01_Abstract_IsReadyForRunEvent:
                        case ControllerChangeTypes.f01_Abstract_InserCTTest:
                        case ControllerChangeTypes.f01_Abstract_PD_PauseBeforeStart:
                        case ControllerChangeTypes.f02_MainForm_ChangeToRelative:
                        case ControllerChangeTypes.f02_MainForm_ChangeToAbsolute:
                        case ControllerChangeTypes.f02_MainForm_ChangeToPrimary:
                        case ControllerChangeTypes.f02_MainForm_ChangeToSecondary:
                        case ControllerChangeTypes.f02_MainForm_TimeInCycle:
                        case ControllerChangeTypes.f02_MainForm_TimeInSecond:
                        case ControllerChangeTypes.f02_MainForm_HardwareConfig:
                        case ControllerChangeTypes.f02_MainForm_Rio_Ok:
                        case ControllerChangeTypes.f02_MainForm_Rio_OK_AfterTest:
                        case ControllerChangeTypes.f02_MainForm_Rio_Ok_GoToLinkValue:
                        case ControllerChangeTypes.f02_MainForm_Sequencer_AddState:
                        case ControllerChangeTypes.f02_MainForm_Sequencer_CopyState:
                        case ControllerChangeTypes.f02_MainForm_Sequencer_InsertStateBefore:
                        case ControllerChangeTypes.f02_MainForm_Sequencer_InsertStateAfter:
                        case ControllerChangeTypes.f02_MainForm_Sequencer_InsertStateZShot:
                        case ControllerChangeTypes.f02_MainForm_Sequencer_RemoveState:
                        case ControllerChangeTypes.f02_MainForm_Medium_Shot_StartSingleTest:
                        case ControllerChangeTypes.f02_MainForm_Medium_Check_StartSingleTest:
                        case ControllerChangeTypes.f02_MainForm_Medium_Search_StartSingleTest:
                        case ControllerChangeTypes.f02_MainForm_Medium_PD_StartSingleTest:
                        case ControllerChangeTypes.f02_MainForm_Medium_Stability_StartSingleTest:
                        case ControllerChangeTypes.f02_MainForm_RequestRefresh:
                        case ControllerChangeTypes.f02_MainForm_Sequencer_ComtradeLoad:
                        case ControllerChangeTypes.f02_MainForm_HeaderChangedAllStateInput:
                        case ControllerChangeTypes.f02_MainForm_SweepOnNextCheckPoints:
                        case ControllerChangeTypes.f02_MainForm_SweepOnNextSearchPoints:
                        case ControllerChangeTypes.f02_MainForm_SweepOnPreviousCheckPoints:
                        case ControllerChangeTypes.f02_MainForm_SweepOnPreviousSearchPoints:
                        case ControllerChangeTypes.f02_MainForm_ClearTestResult:
                        case ControllerChangeTypes.f02_MainForm_ClearTestResultAfterSingleTest:
                        case ControllerChangeTypes.f02_MainForm_ChangeToCurrentState:
                        case ControllerChangeTypes.f02_MainForm_ChangeToAllState:
                        case ControllerChangeTypes.f02_MainForm_LayoutChanged_SchemaLayout:
                        case ControllerChangeTypes.f02_MainForm_LayoutChanged_DefaultdockLayout:
                        case ControllerChangeTypes.f02_MainForm_LayoutChanged_DefaultUndockLayout:
                        case ControllerChangeTypes.f02_MainForm_LayoutChanged_DefaultdockLayoutForTransient:
                        case ControllerChangeTypes.f02_MainForm_LayoutChanged_DefaultdockLayoutForQuick:
                        case ControllerChangeTypes.f02_MainForm_LayoutChanged_ManageLayout:
                        case ControllerChangeTypes.f03_VectorView_ChangeVectorByMouse:
                        case ControllerChangeTypes.f03_VectorView_ChangeDgByRightClick:
                        case ControllerChangeTypes.f03_VectorView_ResizeZgc:
                        case ControllerChangeTypes.f03_VectorView_RequestRefresh:
                        case ControllerChangeTypes.f03_VectorView_DgEndEdit:
                        case ControllerChangeTypes.f03_VectorView_Sequencer_DgEndEdit:
                        case ControllerChangeTypes.f03_VectorView_ChangeTrackbar:
                        case ControllerChangeTypes.f03_VectorView_ChangeTrackbarInCurrentStateAndTransient:
                        case ControllerChangeTypes.f03_VectorView_Trackbar_RightClick:
                        case ControllerChangeTypes.f04_SignalView_ChangePerccent:
                        case ControllerChangeTypes.f04_SignalView_ResizeZgc:
                        case ControllerChangeTypes.f04_SignalView_ChangeTrackbar:
                        case ControllerChangeTypes.f04_SignalView_ChangeTrackbarInCurrentStateAndTransient:
                        case ControllerChangeTypes.f04_SignalView_ChangeToRMS:
                        case ControllerChangeTypes.f04_SignalView_ChangeToInst:
                        case ControllerChangeTypes.f04_SignalView_VisibleInVisibleControllers:
                        case ControllerChangeTypes.f04_SignalView_OperationChanged:
                        case ControllerChangeTypes.f04_SignalView_DgCellEndEdit:
                        case ControllerChangeTypes.f04_SignalView_UpdateScroll_For_UpdateReport:
                        case ControllerChangeTypes.f04_SignalView_UpdateCalculatedChannel:
                        case ControllerChangeTypes.f04_SignalView_LissajousZgcChanged_UpdateReport:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_StepRamp_ChangeZFault:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_ZtrackingTable_Load:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_TrackingTable_RemoveAll:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_ZtrackingTable_SelectionChanged:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_DgSelectionChanged:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_ZtrackingTable_CellEndEdit:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_ChangeToDistance:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_ChangeToDifferential:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_ChangeToOvercurrent:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_FaultTypeChanged:
                        case ControllerChangeTypes.f05_CharacteristicView_ResizeZgc:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_MagneticCursor:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Shot_Add:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Shot_StartSingleTest_ShiftKey:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Shot_StartSingleTest_RightClick:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Check_Add:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Check_StartSingleTest:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Check_MagneticLine:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Search_Add:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Search_StartSingleTest:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Search_MagneticLine:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_PD_Add:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_PD_StartSingleTest_ShiftKey:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_PD_StartSingleTest_RightClick:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Stability_Add:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Stability_StartSingleTest_ShiftKey:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Stability_StartSingleTest_RightClick:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Function_Add:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Function_StartSingleTest_ShiftKey:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_Function_StartSingleTest_RightClick:
                        case ControllerChangeTypes.f05_CharacteristicView_Medium_ResizeDiffGraph:
                        case ControllerChangeTypes.f05_CharacteristicView_OnMouseWheel_RequestRefresh:
                        case ControllerChangeTypes.f07_TableView_NeedShowDetailViewTriggerSettings:
                        case ControllerChangeTypes.f07_TableView_BinOutChangedByStateInput:
                        case ControllerChangeTypes.f07_TableView_HeaderChangedByStateInput:
                        case ControllerChangeTypes.f07_TableView_TriggerTimeChangedByStateInput:
                        case ControllerChangeTypes.f07_TableView_Trigger_TriggerConditionChanged:
                        case ControllerChangeTypes.f07_TableView_StateInput_DgCellEndEdit:
                        case ControllerChangeTypes.f07_TableView_FrameDefaultValues:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_RightClickOnDG:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Trigger_TimeOutStatusChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Trigger_AlowTripStatusChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Trigger_SwitchOffAtZeroCrossingStatusChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Trigger_TimeChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Trigger_TriggerConditionChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Transient_ChannelValues_Changed:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Transient_Digital:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Transient_DeviceValues_Changed:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Quick_DgEndEdit:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Quick_DeleteFromReport:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_TriggerSetting_LinkToXRio:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Frag0_LinkToXRio:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Frag0_RemoveLinkToXRio:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_AnalogOutputModeChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_FaultTypeChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_ShotOf:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_DgEndEdit:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_ComtradeLoad:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_SampleRate:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_StartTime_Changed:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_ApplyFromTrckbars:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_ResetTimeOfTrackbars:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_EndTime_Changed:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_BinaryOutputChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_BinaryOutputContact_BinaryChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_IsRhythmChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_StepRampSettingChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_ContinusRampTimeChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_CommentChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_ReportSettingChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_HeaderChangedByDetailView:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_AfterCalculateLineItemActualMainAndItsRMS:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_LimitVoltageAndCurrentOfTransientFileToSetting:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_BinaryinputSettingChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_OtherSettingChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_DisableRelaySettingChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_OvercurrentErrorTriggerChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_SerialCommandChanged:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_QuickSettingChanged:
                        case ControllerChangeTypes.f08_DetailView_Medium_Shot_Add:
                        case ControllerChangeTypes.f08_DetailView_Medium_MagneticCursor:
                        case ControllerChangeTypes.f08_DetailView_Medium_Shot_StartSingleTest:
                        case ControllerChangeTypes.f08_DetailView_Medium_ResizeZgc:
                        case ControllerChangeTypes.f09_Measurment_TimeAssessment_Paste:
                        case ControllerChangeTypes.f09_Measurment_RampAssessment_Paste:
                        case ControllerChangeTypes.f09_Measurment_ValueAssessment_Paste:
                        case ControllerChangeTypes.f09_Measurment_TransientAssessment_Paste:
                        case ControllerChangeTypes.f09_Measurment_CalculatedConditions_Paste:
                        case ControllerChangeTypes.f09_Measurment_TimeAssessment_Add:
                        case ControllerChangeTypes.f09_Measurment_RampAssessment_Add:
                        case ControllerChangeTypes.f09_Measurment_ValueAssessment_Add:
                        case ControllerChangeTypes.f09_Measurment_TransientAssessment_Add:
                        case ControllerChangeTypes.f09_Measurment_CalculatedConditions_Add:
                        case ControllerChangeTypes.f09_Measurment_TimeAssessment_Insert:
                        case ControllerChangeTypes.f09_Measurment_RampAssessment_Insert:
                        case ControllerChangeTypes.f09_Measurment_ValueAssessment_Insert:
                        case ControllerChangeTypes.f09_Measurment_TransientAssessment_Insert:
                        case ControllerChangeTypes.f09_Measurment_CalculatedConditions_Insert:
                        case ControllerChangeTypes.f09_Measurment_LinkToXRio:
                        case ControllerChangeTypes.f09_Measurment_RemoveLinkToXRio:
                        case ControllerChangeTypes.f09_Measurment_TimeAssessment_CellEndEdit:
                        case ControllerChangeTypes.f09_Measurment_LevelAssessment_CellEndEdit:
                        case ControllerChangeTypes.f09_Measurment_RampAssessment_CellEndEdit:
                        case ControllerChangeTypes.f09_Measurment_ValueAssessment_CellEndEdit:
                        case ControllerChangeTypes.f09_Measurment_TransientAssessment_CellEndEdit:
                        case ControllerChangeTypes.f09_Measurment_CalculatedConditions_CellEndEdit:
                        case ControllerChangeTypes.f09_Measurment_TimeAssessment_DeleteRow:
                        case ControllerChangeTypes.f09_Measurment_RampAssessment_DeleteRow:
                        case ControllerChangeTypes.f09_Measurment_ValueAssessment_DeleteRow:
                        case ControllerChangeTypes.f09_Measurment_TransientAssessment_DeleteRow:
                        case ControllerChangeTypes.f09_Measurment_CalculatedConditions_DeleteRow:
                        case ControllerChangeTypes.f09_Measurment_TimeAssessment_ShowHideColumn:
                        case ControllerChangeTypes.f09_Measurment_LevelAssessment_ShowHideColumn:
                        case ControllerChangeTypes.f09_Measurment_RampAssessment_ShowHideColumn:
                        case ControllerChangeTypes.f09_Measurment_ValueAssessment_ShowHideColumn:
                        case ControllerChangeTypes.f09_Measurment_CalculatedConditions_ShowHideColumn:
                        case ControllerChangeTypes.f09_Measurment_TransientAssessment_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_BinaryOutputContact_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_TriggerCondition_TriggerChanged:
                        case ControllerChangeTypes.f10_TestView_Shot_TableEndEdit:
                        case ControllerChangeTypes.f10_TestView_PD_TableEndEdit:
                        case ControllerChangeTypes.f10_TestView_Stability_TableEndEdit:
                        case ControllerChangeTypes.f10_TestView_ITestValueChanged:
                        case ControllerChangeTypes.f10_TestView_VTestValueChanged:
                        case ControllerChangeTypes.f10_TestView_VLLMaxFrag:
                        case ControllerChangeTypes.f10_TestView_FaultInseptionAngle:
                        case ControllerChangeTypes.f10_TestView_FaultInseptionModel:
                        case ControllerChangeTypes.f10_TestView_RightClickForXRio:
                        case ControllerChangeTypes.f10_TestView_AllowReduction:
                        case ControllerChangeTypes.f10_TestView_DCOffset:
                        case ControllerChangeTypes.f10_TestView_ExtendedZonesActive_Changed:
                        case ControllerChangeTypes.f10_TestView_ApplyIgnoreToAllSearchLine:
                        case ControllerChangeTypes.f10_TestView_DisableIgnoreToAllSearchLine:
                        case ControllerChangeTypes.f10_TestView_SearchInterval_Changed:
                        case ControllerChangeTypes.f10_TestView_TimeFaultPrefaultPostFaultChange:
                        case ControllerChangeTypes.f10_TestView_MaxFaultTimeTypeChanged:
                        case ControllerChangeTypes.f10_TestView_MaxFaultTimeAddPercentOfTNomChanged:
                        case ControllerChangeTypes.f10_TestView_MaxFaultTimeAddAbsoluteChanged:
                        case ControllerChangeTypes.f10_TestView_MaxFaultTimeNoTripTimeChanged:
                        case ControllerChangeTypes.f10_TestView_VoltageCheckedChanged:
                        case ControllerChangeTypes.f10_TestView_VoltageValueChanged:
                        case ControllerChangeTypes.f10_TestView_BasedOnDegree_Changed:
                        case ControllerChangeTypes.f10_TestView_SameAsFaultAngle_Changed:
                        case ControllerChangeTypes.f10_TestView_LoadCurrentAmplitude_Changed:
                        case ControllerChangeTypes.f10_TestView_BasedOnCurrent_Changed:
                        case ControllerChangeTypes.f10_TestView_BasedOnIFault_Changed:
                        case ControllerChangeTypes.f10_TestView_SupplyDirection:
                        case ControllerChangeTypes.f10_TestView_Distance_TestModelChanged:
                        case ControllerChangeTypes.f10_TestView_Distance_EqualKSKLChanged:
                        case ControllerChangeTypes.f10_TestView_Distance_dgSettings_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_Add:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_AddTo:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_Insert:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_Remove:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_Sequence:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_LoadMagneticCursorFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_LoadMagneticCursorFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_LoadMagneticCursorFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_LoadMagneticCursorFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_LoadMagneticCursorFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_LoadMagneticCursorFromComboBox_Of:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_Add:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_AddTo:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_Remove:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromTextBox_Angle:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromTextBox_Length:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_LoadMagneticLineFromComboBox_Of:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_Sequence:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_Add:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_AddTo:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_Remove:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_Sequence:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_Angle:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_Ignore:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromTextBox_Length:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_LoadMagneticLineFromComboBox_Of:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_Add:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_AddTo:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_Insert:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_Remove:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_Sequence:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_LoadMagneticCursorFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_LoadMagneticCursorFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_LoadMagneticCursorFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_LoadMagneticCursorFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_LoadMagneticCursorFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_Add:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_AddTo:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_Remove:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_Sequence:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromTextBox_Angle:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromTextBox_Length:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_LoadMagneticLineFromComboBox_Of:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_Add:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_AddTo:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_Remove:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_Sequence:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_Add:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_AddTo:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_Insert:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_Remove:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_Sequence:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_LoadMagneticCursorFromTextBox_ITest:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_Add:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_AddTo:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_Insert:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_Remove:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_Sequence:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_LoadMagneticCursorFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_LoadMagneticCursorFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_LoadMagneticCursorFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_LoadMagneticCursorFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_LoadMagneticCursorFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_Add:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_AddTo:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_Remove:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_Sequence:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromTextBox_Angle:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromTextBox_Length:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_LoadMagneticLineFromComboBox_Of:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_Add:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_AddTo:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_Remove:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_Sequence:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_LoadMagneticLineFromComboBox_Of:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_Add:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_AddTo:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_Insert:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_Remove:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_Sequence:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_LoadMagneticCursorFromTextBox_Percent:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_LoadMagneticCursorFromTextBox_X:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_LoadMagneticCursorFromTextBox_R:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_LoadMagneticCursorFromTextBox_Phi:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_LoadMagneticCursorFromTextBox_Z:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_LoadMagneticCursorFromComboBox_Of:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_Add:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_AddTo:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_Insert:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_Remove:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_Remove_RightClick:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_RemoveAll:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_RemoveAllFromRow:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_RecalculateResult:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_ClearSelectedResult:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_ClearFaildResult:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_UpdateUserComment:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_ShowHideColumn:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_ContinueLastStateAmplitudeChanged:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_GeneratorSettings_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_WaveForm_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_EachPhaseApperant_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_TotalPhaseApperant_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_EachPhaseActive_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_TotalPhaseActive_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_EachPhaseReactive_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_TotalPhaseReactive_Changed:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_ActiveTestPhase_Changed:
                        case ControllerChangeTypes.f11_ZTDiagramView_ResizeZgc:
                        case ControllerChangeTypes.f11_ZTDiagramView_StartShotSingletests:
                        case ControllerChangeTypes.f11_ZTDiagramView_ShotAdd:
                        case ControllerChangeTypes.f11_ZTDiagramView_Angle_Changed:
                        case ControllerChangeTypes.f11_ZTDiagramView_Phi_Changed:
                        case ControllerChangeTypes.f11_ZTDiagramView_Z_Changed:
                        case ControllerChangeTypes.f11_ZTDiagramView_MagneticCursor:
                        case ControllerChangeTypes.f12_StartConditionAndRepetition_StartCondition:
                        case ControllerChangeTypes.f12_StartConditionAndRepetition_MeterParameterChanged:
                        case ControllerChangeTypes.f13_Calibration_ClearTestResult:
                        case ControllerChangeTypes.f13_Calibration_ClearTestResultAfterSingleTest:
                        case ControllerChangeTypes.f16_Instrument_AddToReport:
                        case ControllerChangeTypes.f16_Instrument_ModifyReport:
                        case ControllerChangeTypes.f16_Instrument_OverUnderVoltageOvercurrentTest_Insert:
                        case ControllerChangeTypes.f16_Instrument_CBTest_Insert:
                        case ControllerChangeTypes.f16_Instrument_ElvotecRelayTest_Insert:
                        case ControllerChangeTypes.f16_Instrument_CTTest_Insert:
                        case ControllerChangeTypes.f16_Instrument_CVTTest_Insert:
                        case ControllerChangeTypes.f16_Instrument_TransTest_Insert:
                        case ControllerChangeTypes.f16_Instrument_OverVoltage_Insert:
                            OnReportOutDated();
                            break;
                        #endregion
                        #region ValidationSignalViewData and ReportOutdated
                        // State navigation and edits to the state list change which state is
                        // shown, so the signal view data is validated first, then the static
                        // output, and only after both is the report flagged outdated.
                        case ControllerChangeTypes.f01_Abstract_IndexChangeByStartTest:
                        case ControllerChangeTypes.f01_Abstract_IndexChangeByOnlineTestResultByDevice:
                        case ControllerChangeTypes.f02_MainForm_IndexChangeByNavigate_FirstState:
                        case ControllerChangeTypes.f02_MainForm_IndexChangeByNavigate_PreviousState:
                        case ControllerChangeTypes.f02_MainForm_IndexChangeByNavigate_StateIndex:
                        case ControllerChangeTypes.f02_MainForm_IndexChangeByNavigate_NextState:
                        case ControllerChangeTypes.f02_MainForm_IndexChangeByNavigate_LastState:
                        case ControllerChangeTypes.f03_VectorView_Sequencer_IndexChangeByNavigate_LastState:
                        case ControllerChangeTypes.f03_VectorView_Sequencer_IndexChangeByNavigate_NextState:
                        case ControllerChangeTypes.f03_VectorView_Sequencer_IndexChangeByNavigate_PreviousState:
                        case ControllerChangeTypes.f03_VectorView_Sequencer_IndexChangeByNavigate_FirstState:
                        case ControllerChangeTypes.f07_TableView_AddState:
                        case ControllerChangeTypes.f07_TableView_InsertStateBefore:
                        case ControllerChangeTypes.f07_TableView_InsertStateAfter:
                        case ControllerChangeTypes.f07_TableView_InsertStateZShot:
                        case ControllerChangeTypes.f07_TableView_InsertStateCopyBefore:
                        case ControllerChangeTypes.f07_TableView_InsertStateCopyAfter:
                        case ControllerChangeTypes.f07_TableView_RemoveState:
                        case ControllerChangeTypes.f07_TableView_Transient_Channel_Scale:
                        case ControllerChangeTypes.f07_TableView_PasteState:
                        case ControllerChangeTypes.f07_TableView_StateEnter:
                        case ControllerChangeTypes.f07_TableView_IndexChangeByArrowKeyRight:
                        case ControllerChangeTypes.f07_TableView_IndexChangeByChangeScroll:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_IndexChangeByNavigate_LastState:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_IndexChangeByNavigate_NextState:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_IndexChangeByNavigate_PreviousState:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_IndexChangeByNavigate_FirstState:
                            ValidationSignalViewData();
                            ValidationStaticOutput();
                            OnReportOutDated();
                            break;
                        #endregion
                        #region ValidationStaticOutput and ReportOutdated
                        // A changed state type affects the static output but not the signal view,
                        // so only that validation runs before the report is flagged.
                        case ControllerChangeTypes.f02_MainForm_Sequencer_StateTypeChanged:
                        case ControllerChangeTypes.f07_TableView_StateTypeChangedByStateInput:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_StateTypeChanged:
                            ValidationStaticOutput();
                            OnReportOutDated();
                            break;
                        #endregion
                        #region Recalcualte
                        // A stopped test or a disconnect on sync flags the report outdated first
                        // and then recalculates the current test; the recalculation is empty at
                        // this level.
                        case ControllerChangeTypes.f01_Abstract_StopTest:
                        case ControllerChangeTypes.f01_Abstract_DisconnectOnSync:
                            OnReportOutDated();
                            RecalculateCurrentTest();
                            break;
                        #endregion
                        #region VccOrders
                        case ControllerChangeTypes.f01_Abstract_VccOrders:
                            // Tag1 carries the VccOrders object that Communication_Changed built
                            // from the device option; without it this case throws and ends in the
                            // catch below, so Change is skipped.
                            VccOrders vccOrders = e.Tag1 as VccOrders;
                            switch (vccOrders.OrderType)
                            {
                                case VCCOrderTypes.StartTest:
                                    // A VCC start is honoured only when no test runs, the device
                                    // is connected and the summary state sent to VCC has the
                                    // numeric value of _100; RoomSummary.RoomState and
                                    // StartStopClearStates are compared through their integer
                                    // values. The three assignments that follow need the instance
                                    // to be a MasterController.
                                    if (IsTestRunning == false && 
                                        Communication.IsConnected == true && 
                                        (int)RoomSummary.RoomState == (int)StartStopClearStates._100)
                                    {
                                        (this as MasterController).CalibrationSignalForCalibration = -1;
                                        (this as MasterController).CalibrationTypeForCalibration = CalibrationType.None;
                                        (this as MasterController).StaticOutput = false;
                                        // PreStartTest returns false at this level, so nothing
                                        // starts unless a subclass accepts the start. When it
                                        // does, VCC is told _010 before StartTest runs and _110
                                        // after it returns.
                                        if (PreStartTest(SelectModeOfStates.betweenStates) == true)
                                        {
                                            RequestVccOrders((int)StartStopClearStates._010);
                                            StartTest();
                                            RequestVccOrders((int)StartStopClearStates._110);
                                        }
                                    }
                                    break;
                                // Stop requests are not gated: VCC is sent _011 and StopTest runs
                                // whatever the current state.
                                case VCCOrderTypes.StopTest:
                                    RequestVccOrders((int)StartStopClearStates._011);
                                    StopTest();
                                    break;
                            }
                            break;
                        #endregion
                        #region Temp
                        // Once the ratio table calculation has ended, the temporary table is
                        // cloned into the main one; this case needs the instance to be an
                        // AMProSequencerController.
                        case ControllerChangeTypes.f01_Abstract_EndCalculateTestResultRatioTable:
                            (this as AMProSequencerController).TestTemplate.CTtest.RatioTable.dt_MainTable = Utilities.Clone((this as AMProSequencerController).TestTemplate.CTtest.RatioTable.dt_TempTable, true);
                            break;
                        #endregion
                        #region ExternalCloseHome
                        // A close command from outside saves to the current WorkSpace only when
                        // its order asks for a forced save; otherwise nothing else happens here.
                        case ControllerChangeTypes.f01_Abstract_ExternalCloseHome:
                            if ((e.Tag1 as VccOrders).ForceSave == true)
                            {
                                Save(WorkSpace);
                            }
                            break;
                        #endregion
                        #region Other
                        // After the global settings change, the two virtual refresh steps run in
                        // this order; both are empty at this level.
                        case ControllerChangeTypes.f01_Abstract_SWSSettings_IsChanged:
                            UpdateGlobalSetting(false);
                            CalcUpdaters();
                            break;
                        #endregion
                        #region Do Nothing
                        // These types get no controller-side handling but still reach Change
                        // subscribers below, just like types the switch does not list at all, such
                        // as f01_Abstract_RequestVccOrders.
                        case ControllerChangeTypes.f01_Abstract_AutoSAve:
                        case ControllerChangeTypes.f01_Abstract_MainForm_WriteGarbageCollector:
                        case ControllerChangeTypes.f01_Abstract_ShowMessage:
                        case ControllerChangeTypes.f01_Abstract_DeleteMessage:
                        case ControllerChangeTypes.f01_Abstract_RecieveQuickAckAndReleaseDetailView:
                        case ControllerChangeTypes.f01_Abstract_TestEndPackageByDevice:
                        case ControllerChangeTypes.f01_Abstract_ConnectByDevice:
                        case ControllerChangeTypes.f01_Abstract_DisconnectByDevice:
                        case ControllerChangeTypes.f01_Abstract_ErrorByDevice:
                        case ControllerChangeTypes.f01_Abstract_TestEndByDevice:
                        case ControllerChangeTypes.f01_Abstract_SyncByDevice:
                        case ControllerChangeTypes.f01_Abstract_StartByDevice:
                        case ControllerChangeTypes.f01_Abstract_CloseHome:
                        case ControllerChangeTypes.f01_Abstract_None:
                        case ControllerChangeTypes.f01_Abstract_HardwareByDevice:
                        case ControllerChangeTypes.f01_Abstract_LiveDataReceived:
                        case ControllerChangeTypes.f01_Abstract_StartCalculateTestResultRatioTable:
                        case ControllerChangeTypes.f01_Abstract_AfterCalibrationDownload:
                        case ControllerChangeTypes.f01_Abstract_AfterCalibrationUpload:
                        case ControllerChangeTypes.f01_Abstract_CheckForForceCloseForms:
                        case ControllerChangeTypes.f02_MainForm_Rio_Cancel:
                        case ControllerChangeTypes.f02_MainForm_Rio_Cancel_AfterTest:
                        case ControllerChangeTypes.f02_MainForm_Rio_Cancel_GoToLinkValue:
                        case ControllerChangeTypes.f02_MainForm_TestEndPackage:
                        case ControllerChangeTypes.f02_MainForm_StartTest:
                        case ControllerChangeTypes.f02_MainForm_StartTestForVCC:
                        case ControllerChangeTypes.f02_MainForm_Disconnect_FormClosing:
                        case ControllerChangeTypes.f02_MainForm_Disconnect_FormLoading:
                        case ControllerChangeTypes.f02_MainForm_Disconnect_VCC_AfterTest:
                        case ControllerChangeTypes.f02_MainForm_Disconnect_VCC_BeforeStartTest:
                        case ControllerChangeTypes.f02_MainForm_Disconnect_BeforeReadyToConnect:
                        case ControllerChangeTypes.f02_MainForm_Disconnect_RefreshConnection:
                        case ControllerChangeTypes.f02_MainForm_BlockConnection:
                        case ControllerChangeTypes.f02_MainForm_RepNumberChanged:
                        case ControllerChangeTypes.f02_MainForm_UndoRedo:
                        case ControllerChangeTypes.f02_MainForm_VccXRioNodeChanged:
                        case ControllerChangeTypes.f02_MainForm_VccHardwareConfigNodeChanged:
                        case ControllerChangeTypes.f02_MainForm_VccReportSettingsPackageNodeChanged:
                        case ControllerChangeTypes.f02_MainForm_ClearError:
                        case ControllerChangeTypes.f02_MainForm_Server_ListOrConnectionStatusIsChanged:
                        case ControllerChangeTypes.f03_VectorView_TriggerSetting_LinkToXRio:
                        case ControllerChangeTypes.f03_VectorView_Frag0_LinkToXRio:
                        case ControllerChangeTypes.f03_VectorView_Frag0_RemoveLinkToXRio:
                        case ControllerChangeTypes.f04_SignalView_BeforeRecalculateTestResult:
                        case ControllerChangeTypes.f04_SignalView_AfterRecalculateTestResult:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_SetMagneticInQuickInRunning:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_SetMagneticInQuickInRunning_ChangeHoldValueToTrue:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_SetMagneticInExceptQuickInRunning:
                        case ControllerChangeTypes.f05_CharacteristicView_Sequencer_SetMagneticInExceptQuickInRunning_ChangeHoldValueToTrue:
                        case ControllerChangeTypes.f06_ReportView_UpdateScrollOfReportSetting:
                        case ControllerChangeTypes.f06_ReportView_Report_RunTickTimer:
                        case ControllerChangeTypes.f06_ReportView_Report_RequestRefresh:
                        case ControllerChangeTypes.f06_ReportView_Report_SuspendTickTimer:
                        case ControllerChangeTypes.f07_TableView_GotoLinkedValue:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_GotoLinkedValue:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Quick_StepUp:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Quick_StepDown:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_Quick_AddToReport:
                        case ControllerChangeTypes.f08_DetailView_Sequencer_BeforeCalculateLineItemActualMainAndItsRMS:
                        case ControllerChangeTypes.f10_TestView_FaultTypeChanged_ByRadioList:
                        case ControllerChangeTypes.f10_TestView_FaultTypeChanged_ByTabSelected:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_Shot:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_Check:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_Search:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_PickUp_DropOff:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_Stability:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_Setting:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_Trigger:
                        case ControllerChangeTypes.f10_TestView_ChangeTab_Binary:
                        case ControllerChangeTypes.f10_TestView_GotoLinkedValue:
                        case ControllerChangeTypes.f10_TestView_ClearCurrentZone:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_Distance_Shot_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_Distance_Check_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_Distance_Search_ShowInReport:
                        case ControllerChangeTypes.f10_TestView_Distance_Prefault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_Distance_Fault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_Distance_Postfault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_VIStarting_Search_ShowInReport:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Shot_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Check_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Search_ShowInReport:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Stability_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Prefault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Fault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_DifferentialNormal_Postfault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Shot_ChangeHarmonicIndex:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Check_ChangeHarmonicIndex:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_ChangeHarmonicIndex:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Search_ShowInReport:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Prefault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Fault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_DifferentialHarmonic_Postfault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Shot_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_TargetTypeChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_CurrentChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_DropoffEndChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_DeltaTDropoffChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_AngleChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_PickupEndDropoffStartChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_StartChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_DeltaVarChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_DeltaTPIckupChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_RightClick_OvercurrentElements:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_VisibleChanged_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_UndoRedo_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_AfterInitialWithController_ChangeSelectionOfdg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_KeyUpOndg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_PD_CellEndEdit:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Prefault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Fault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_Overcurrent_Postfault_BinaryOutputContactTable_BinaryChanged:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_MouseUpOndg:
                        case ControllerChangeTypes.f10_TestView_Transducer_Shot_KeyUpOndg:
                        case ControllerChangeTypes.f15_VCC_RunTick:
                        case ControllerChangeTypes.f15_VCC_UpdateNodeReport:
                        case ControllerChangeTypes.f15_VCC_PauseTest:
                        case ControllerChangeTypes.f16_Instrument_ViewResult:
                        case ControllerChangeTypes.f17_HiddenWindow_Report_UpdateLabel_DuringUpdate:
                        case ControllerChangeTypes.f17_HiddenWindow_Report_UpdateLabel_DuringGenerateExport:
                        case ControllerChangeTypes.f17_HiddenWindow_Report_UpdateLabel_AfterGenerateExport:
                        case ControllerChangeTypes.f17_HiddenWindow_Report_UpdateLabel_AfterUpdate:
                        case ControllerChangeTypes.f17_HiddenWindow_Report_UpdateReportForExportFinished:
                        case ControllerChangeTypes.f17_HiddenWindow_Report_FillWebBrowser:
                        case ControllerChangeTypes.f17_HiddenWindow_Report_GetImageFromForms:
                            DoNothing();
                            break;
                        #endregion
                    }
                    
                    // Change is raised only when someone has subscribed, events are enabled
                    // through IsReadyForRunEvent and the notification is not marked for a report.
                    // For example, with IsReadyForRunEvent false, an f07_TableView_AddState still
                    // validates and flags the report but reaches no subscriber.
                    if (Change != null)
                    {
                        // The IsReadyForRunEvent notification always passes this check, so
                        // switching events off is itself announced. The ForReport flag on the
                        // arguments is separate from the controller's own ForReport: a
                        // notification flagged for a report is handled above but never forwarded.
                        if (IsReadyForRunEvent || e.Type == ControllerChangeTypes.f01_Abstract_IsReadyForRunEvent)
                        {
                            if (e.ForReport == false)
                            {
                                Change(this, e);
                            }
                        }
                    }
                }
                catch
                {
                    
                }
            }
            #endregion
        }
        /// <summary>
        /// Returns the subscriber's answer, or OK when nobody has subscribed; with several
        /// subscribers the multicast delegate returns the last one's result.
        /// </summary>
        public AMPro_DialogResult OnControllerShowMessageBox(OnControllerShowMessageEventArgs e)
        {
            if (ShowMessageBox != null)
            {
                return ShowMessageBox(this, e);
            }
            return AMPro_DialogResult.OK;
        }
      
        /// <summary>
        /// Sets up only culture, configuration and VCC parameters; the controller's working data is
        /// created later by New through InitialData, so the object is not usable until New runs.
        /// </summary>
        public RoomController(VccArgumentSwitch vccSwitch = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal)
        {
            // CurrentCulture is per thread, so this applies to the constructing thread only;
            // threads started later (Komak, sync, auxiliary, message and auto-save threads) get
            // their own culture, and formatting on them can differ.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");

            // Prepares the configuration file and directories from the global settings before any
            // path is read; the InitialDirectory flag is cleared afterwards.
            Utilities.InitialConfigFileAndCreateDirectories(Global.SWS.Settings);

            Global.SWS.InitialDirectory = false;

            if (vccSwitch != null)
            {
                // A new switch is rebuilt from the XML of the given one, so the controller holds
                // its own instance, which Dispose later disposes.
                VccSwitch = new VccArgumentSwitch(vccSwitch.GetXml(false).ToString());
            }

            // Decides which of the report, Comtrade-export and thread-less modes apply; New and
            // OnControllerChanged both consult it.
            InitialControllerType = initialControllerType;

            // Both dispose flags start false; Dispose sets IsDisposing at its start and Disposed
            // only when every step has succeeded.
            IsDisposing = false;

            Disposed = false;
        }

        ~RoomController()
        {
        }
        #region General Room
        #region Permission
        /// <summary>
        /// Each plain password has a matching hash field. The properties below keep the two in
        /// step, but GetXml and LoadXml handle only the hash fields, so a loaded controller has
        /// hashes without plain values.
        /// </summary>
        private string passwordFileFullPermision;
        private string passwordFileReadOnlyWithTest;
        private string passwordFileReadOnlyWithoutTest;
        public string PasswordFileFullPermisionMD5;
        public string PasswordFileReadOnlyWithTestMD5;
        public string PasswordFileReadOnlyWithoutTestMD5;

        /// <summary>
        /// Setting the plain value recomputes its MD5 hash through CompressDecompress; writing the
        /// public hash field directly does not change the plain value.
        /// </summary>
        public string PasswordFileFullPermision
        {
            get { return passwordFileFullPermision; }
            set
            {
                passwordFileFullPermision = value;
                PasswordFileFullPermisionMD5 = CompressDecompress.Md5(value);
            }
        }
        public string PasswordFileReadOnlyWithTest
        {
            get { return passwordFileReadOnlyWithTest; }
            set
            {
                passwordFileReadOnlyWithTest = value;
                PasswordFileReadOnlyWithTestMD5 = CompressDecompress.Md5(value);
            }
        }
        public string PasswordFileReadOnlyWithoutTest
        {
            get { return passwordFileReadOnlyWithoutTest; }
            set
            {
                passwordFileReadOnlyWithoutTest = value;
                PasswordFileReadOnlyWithoutTestMD5 = CompressDecompress.Md5(value);
            }
        }

        public PermissionTypes PermissionType { get; set; }
        /// <summary>
        /// True only for FullPermission; IsEnabled combines it with IsClearTest.
        /// </summary>
        public bool IsFullPermission
        {
            get { return PermissionType == PermissionTypes.FullPermission; }
        }
        #endregion
        #region View

        #region Status

        /// <summary>
        /// Clear means no result is held (RoomState neither _001 nor _101), the communication lists
        /// no error and no test runs (RoomState not _010); of the states the CommunicationState
        /// setter produces, only _000 and _100 with an empty error list count as clear.
        /// </summary>
        public bool IsClearTest
        {
            get { return (IsResultReady == false && HaveError == false) && IsTestRunning == false; }
        }
        public bool IsEnabled
        {
            get { return IsFullPermission && IsClearTest; }
        }
        /// <summary>
        /// _101 satisfies both this and IsResultReady, while _000 and _001 satisfy neither this nor
        /// IsTestRunning.
        /// </summary>
        public bool IsReadyToStart
        {
            get
            {
                return RoomState == StartStopClearStates._100 || RoomState == StartStopClearStates._101;
            }
        }
        /// <summary>
        /// _010 is the only running state; the CommunicationState setter enters it from _100 or
        /// _101 on StartTest.
        /// </summary>
        public bool IsTestRunning
        {
            get
            {
                return RoomState == StartStopClearStates._010;
            }
        }
        public bool IsResultReady
        {
            get
            {
                return RoomState == StartStopClearStates._001 || RoomState == StartStopClearStates._101;
            }
        }
        #endregion
        #region Error
        /// <summary>
        /// Reads the communication's displayed error list, so Communication must exist; ClearError
        /// empties that list.
        /// </summary>
        public bool HaveError
        {
            get { return Communication.RecivePacket.ErrorsListShow.Count != 0; }
        }
        #endregion
        #endregion
        #region For VCC
        public InitialControllerTypes InitialControllerType { get; set; }
        /// <summary>
        /// True for the three report modes. Such controllers skip auto-save, metadata, the event
        /// ring and the Komak thread, and OnControllerChanged ignores their notifications.
        /// </summary>
        public bool ForReport
        {
            get
            {
                return InitialControllerType == InitialControllerTypes.ForReportCurrentState ||
                       InitialControllerType == InitialControllerTypes.ForReport ||
                       InitialControllerType == InitialControllerTypes.ForReportCalculatedAndLissajousSignals;
            }
        }
        public bool ForReportCalculatedAndLissajousSignals
        {
            get
            {
                return InitialControllerType == InitialControllerTypes.ForReportCalculatedAndLissajousSignals;
            }
        }
        public bool ForExportComtrade
        {
            get
            {
                return InitialControllerType == InitialControllerTypes.ForExportComtrade;
            }
        }

        public RoomFile OldRoomFile { get; set; }
        public RoomFile OldRoomFileAutoSave { get; set; }
        public VccArgumentSwitch VccSwitch { get; set; }
        /// <summary>
        /// VCC membership depends only on VccSwitch being set: the constructor sets it when a
        /// switch is passed and Dispose clears it, after which every VCC property falls back to its
        /// default.
        /// </summary>
        public bool IsOpenFromVCC
        {
            get { return VccSwitch != null; }
        }
        /// <summary>
        /// Outside VCC, the getters in this region return an empty string, false or -1, so callers
        /// never dereference a null VccSwitch.
        /// </summary>
        public string FromVccAutoSaveFolder
        {
            get
            {
                if (IsOpenFromVCC == false) return "";
                return VccSwitch.AutoSaveFolder;
            }
        }
        public bool IsHidden
        {
            get
            {
                return IsOpenFromVCC && VccSwitch.HiddenWindow;
            }
        }
        public string DisplayName
        {
            get
            {
                if (IsOpenFromVCC == false) return "";
                return VccSwitch.DisplayName;
            }
        }
        public bool InheritXRio
        {
            get { return IsOpenFromVCC && VccSwitch.InheritXRio; }
        }
        public string ExternalXRioPath
        {
            get
            {
                if (IsOpenFromVCC == false) return "";
                return VccSwitch.ExternalXRioPath;
            }
        }
        public XRioDataContainer InternalXRioData { get; set; }
        public bool InheritHardwareConfig
        {
            get { return IsOpenFromVCC && VccSwitch.InheritHardwareConfig; }
        }
        public string ExternalHardwareConfigPath
        {
            get
            {
                if (IsOpenFromVCC == false) return "";
                return VccSwitch.ExternalHardwareConfigPath;
            }
        }
        public HardwareConfiguration InternalHardwareData { get; set; }
        public bool InheritReportSettings
        {
            get { return IsOpenFromVCC && VccSwitch.InheritReportSettings; }
        }
        public string ExternalReportSettingsPackagePath
        {
            get
            {
                if (IsOpenFromVCC == false) return "";
                return VccSwitch.ExternalReportSettingsPath;
            }
        }
        public ReportSettings InternalReportSettings { get; set; }
        public string VccPID
        {
            get
            {
                if (IsOpenFromVCC == false) return "";
                return VccSwitch.PID;
            }
        }
        public int VccNodeIndex
        {
            get
            {
                if (IsOpenFromVCC == false) return -1;
                return VccSwitch.Index;
            }
        }
        /// <summary>
        /// Yields the VCC node index as text only when the room was opened from VCC with continuous
        /// heading numbers enabled; node index 3 gives "3", and every other case gives an empty
        /// string.
        /// </summary>
        public string ContinuousHeadingNumber
        {
            get
            {
                if (IsOpenFromVCC == false || VccSwitch.ContinuousHeadingNumber == false) return "";
                return VccNodeIndex.ToString();
            }
        }
        public bool EnableVccThread { get; set; }
        public RoomToVccData RoomToVccData { get; set; }
        #endregion
        public RoomSummary RoomSummary { get; set; }
        #region Communication
        public int ConnectionID { get; set; } = -1;
        public IntercommunicationController Communication { get; set; }
        #endregion
        #region Data

        #region Global
        /// <summary>
        /// Folder name for this instance's auto-save data, ending in a slash. InitialData sets it,
        /// CreateAutoSave can replace it, and ClearError also uses it to rent the communication.
        /// </summary>
        private string randomName;
        public ControllerRoomTypes Type { get; set; }
        #endregion
        #region Event
        
        /// <summary>
        /// Any write, even of the same value, sends an f01_Abstract_IsReadyForRunEvent
        /// notification, which flags the report outdated and always passes the Change filter.
        /// </summary>
        public bool IsReadyForRunEvent
        {
            get
            {
                return isReadyForRunEvent;
            }
            set
            {
                isReadyForRunEvent = value;
                OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_IsReadyForRunEvent });
            }
        }
        /// <summary>
        /// InitialData sets this field directly, so initialisation produces no notification.
        /// </summary>
        private bool isReadyForRunEvent;
        /// <summary>
        /// Indices into the ListExternalEvent ring: writers store at Front and advance it, the
        /// Komak thread reads at Rear and advances it, both modulo
        /// Constants.SendExtraEventListSize. Equal indices mean empty, so at most size minus one
        /// events can wait; one more makes Front catch up with Rear, and the waiting events read as
        /// empty.
        /// </summary>
        public int ListExternalEventFront = 0;
        public int ListExternalEventRear = 0;
        /// <summary>
        /// Reset to zero on every Komak pass while the device is disconnected.
        /// </summary>
        public int ListSendFront;
        public int ListSendRear;
        #region MousPointerFlags
        /// <summary>
        /// Set while a timed message is on screen; CursorForbidden and ShowMessage drop new
        /// messages until it is cleared.
        /// </summary>
        public bool blockThreadForbiddenAndMouseClick = false;
        #endregion
        #region Sync
        /// <summary>
        /// InitialData fills this with SendExtraEventListSize placeholder entries so slots can be
        /// overwritten by index; report controllers leave it null, which makes
        /// FillExternalEventList discard their events.
        /// </summary>
        public List<OnControllerChangeEventArgs> ListExternalEvent { get; set; }
        #endregion
        #endregion
        #region Errors
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion
        #region Begin End
        public DateTime StartDateTime { get; set; }
        public DateTime StartDateTimeAccordingToGPS { get; set; }
        public DateTime EndDateTime { get; set; }
        #endregion
        #region Version
        public int VersionOfHardware { get; set; }
        public int ADVersion { get; set; }
        #endregion
        #region New Hardware
        public int NumberOf100u { get; set; }
        /// <summary>
        /// Computed as 1 000 000 / (NumberOf100u × 100) in double arithmetic. With NumberOf100u = 2
        /// the divisor is 200 and the result 5000; with 0 the division yields positive infinity
        /// rather than throwing.
        /// </summary>
        public double TesterSampleRate { get { return 1000000d / (NumberOf100u * 100d); } }
        public int TurnOffRelayForWinding { get; set; }
        public double BilbilakTimeOrange { get; set; }
        public double BilbilakTimeBlue { get; set; }
        public double BilbilakTimeGreen { get; set; }
        #endregion
        #region Communications

        #region State
        private CommunicationStates communicationState;
        /// <summary>
        /// In the code shown, RoomState changes only through this setter: the new value is stored,
        /// then combined with the current RoomState to pick the next state, and combinations with
        /// no case leave RoomState unchanged, which covers every ClearError write. Example: a ready
        /// room at _100 goes to _010 on StartTest. TestEnd on a Sequencer then gives _001; on the
        /// next Komak pass, CommunicationState is TestEnd rather than Connect, so
        /// Connection_OnConnectionStatusChanged writes Connect and _001 becomes _101.
        /// </summary>
        public CommunicationStates CommunicationState
        {
            get
            {
                return communicationState;
            }
            set
            {
                communicationState = value;

                switch (RoomState)
                {
                    // From _000, only Connect moves on, to _100.
                    case StartStopClearStates._000:
                        if (communicationState == CommunicationStates.Connect)
                        {
                            RoomState = StartStopClearStates._100;
                        }
                        break;
                    // From _001, Connect gives _101 and ClearResult gives _000; other values leave
                    // it.
                    case StartStopClearStates._001:
                        switch (communicationState)
                        {
                            case CommunicationStates.Connect:
                                RoomState = StartStopClearStates._101;
                                break;
                            case CommunicationStates.ClearResult:
                                RoomState = StartStopClearStates._000;
                                break;
                        }
                        break;
                    // From _010, Disconnect gives _001 and StopTest gives _101. TestEnd and Error
                    // give _001 for Sequencer and Master rooms but _101 for every other type; the
                    // two named types reach _101 only through a later Connect write while still
                    // connected.
                    case StartStopClearStates._010:
                        switch (communicationState)
                        {
                            case CommunicationStates.Disconnect:
                                RoomState = StartStopClearStates._001;
                                break;
                            case CommunicationStates.TestEnd:
                            case CommunicationStates.Error:

                                if (Type == ControllerRoomTypes.Sequencer || Type == ControllerRoomTypes.Master)
                                {
                                    RoomState = StartStopClearStates._001;
                                }
                                else
                                {
                                    RoomState = StartStopClearStates._101;
                                }
                                break;
                            case CommunicationStates.StopTest:
                                RoomState = StartStopClearStates._101;
                                break;
                            case CommunicationStates.Connect:
                            case CommunicationStates.StartTest:
                            case CommunicationStates.ClearResult:
                                break;
                        }
                        break;
                    // From _100, Disconnect or Error gives _000, StartTest gives _010 and Connect
                    // keeps _100; TestEnd, StopTest and ClearResult have no effect.
                    case StartStopClearStates._100:
                        switch (communicationState)
                        {
                            case CommunicationStates.TestEnd:
                            case CommunicationStates.StopTest:
                            case CommunicationStates.ClearResult:
                                break;
                            case CommunicationStates.Disconnect:
                            case CommunicationStates.Error:
                                RoomState = StartStopClearStates._000;
                                break;
                            case CommunicationStates.StartTest:
                                RoomState = StartStopClearStates._010;
                                break;
                            case CommunicationStates.Connect:
                                RoomState = StartStopClearStates._100;
                                break;
                        }
                        break;
                    // From _101, ClearResult returns to _100 if still connected or _000 otherwise,
                    // Disconnect and Error give _001 and StartTest gives _010; Connect, TestEnd
                    // and StopTest leave it.
                    case StartStopClearStates._101:
                        switch (communicationState)
                        {
                            case CommunicationStates.Connect:
                            case CommunicationStates.TestEnd:
                            case CommunicationStates.StopTest:
                                break;
                            case CommunicationStates.ClearResult:

                                // Queries the connection live rather than going by
                                // CommunicationState, so Communication must exist here.
                                if (Communication.IsConnected)
                                {
                                    RoomState = StartStopClearStates._100;
                                }
                                else
                                {
                                    RoomState = StartStopClearStates._000;
                                }

                                break;
                            case CommunicationStates.Disconnect:
                                RoomState = StartStopClearStates._001;
                                break;
                            case CommunicationStates.StartTest:
                                RoomState = StartStopClearStates._010;
                                break;
                            case CommunicationStates.Error:
                                RoomState = StartStopClearStates._001;
                                break;
                        }
                        break;
                }
            }
        }
        public bool ReportOutOfDate { get; set; }
        public BlockQuickTypes Block_Quick_Stuff { get; set; }
        public SendQuickAndAnswer BeforeSendQuickPacket { get; set; }
        public AMProSendPacket ChangeFramePacket { get; set; }
        public DateTime counterReleaseWaitForSyncOrStartOrHardware { get; set; }
        /// <summary>
        /// Every write, true or false, also stamps counterReleaseWaitForSyncOrStartOrHardware with
        /// the local time, which records when the wait flag last changed.
        /// </summary>
        public bool Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished
        {
            get { return wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished; }
            set
            {
                wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = value;
                counterReleaseWaitForSyncOrStartOrHardware = DateTime.Now;
            }
        }
        public bool flagPauseTestForCooling { get; set; }

        public string strMessageOfReport { get; set; }

        public bool DurringExportReport { get; set; }
        #endregion
        private bool wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
        /// <summary>
        /// Loop thread started by New that polls the connection and drains the event ring; Dispose
        /// only drops this reference, and the thread ends at its next DisposeThreads check.
        /// </summary>
        private Thread Komak;

        /// <summary>
        /// True after New, so the first Komak pass announces the connection status even if
        /// CommunicationState already matches; it is cleared once an announcement has been made.
        /// </summary>
        protected bool firstTime;
        private int counterConnectionTick = 0;


        public int counterForAutoSave = 0;
        #endregion

        #region Thread
        public Thread AuxiliaryThread { get; set; }
        public Thread SyncThreadTimer { get; set; }
        #endregion

        #region IsDisposing & Disposed
        public bool IsDisposing { get; set; }
        public bool Disposed { get; set; }
        #endregion

        public bool AutoUpdateReportStatus { get; set; }
        public bool DeveloperMode { get; set; }

        #endregion
        #region Method

        #region ByDevice Event

        /// <summary>
        /// Device notifications are not handled here. Each supported type becomes a queue entry, so
        /// the controller reacts later on the Komak thread; VCC and close-window orders carry a
        /// VccOrders built from the option text, and unlisted types are ignored.
        /// </summary>
        private void Communication_Changed(object sender, AMTDeviceControllerChangeEventArgs e)
        {
            switch (e.Type)
            {
                case AMTDeviceControllerChangeEventArgs.Types.VccOrders:
                         FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_VccOrders, Tag1 = new VccOrders(e.Option) });
                         break;
                case AMTDeviceControllerChangeEventArgs.Types.CloseWindowCMD:
                         FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ExternalCloseHome, Tag1 = new VccOrders(e.Option) });
                         break;
                case AMTDeviceControllerChangeEventArgs.Types.LiveData:
                         FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_LiveDataReceived });
                         break;
                case AMTDeviceControllerChangeEventArgs.Types.SettingChange:
                        // When the settings come from the service they are reloaded before the
                        // change notification is queued, so its handler sees the new values.
                        if (Global.SWS.Settings.UseService)
                        {
                            Utilities.Load(Global.SWS.Settings);
                        }
                        FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_SWSSettings_IsChanged });
                        break;
                case AMTDeviceControllerChangeEventArgs.Types.RequestVccOrders:
                    RoomToVccData data = new RoomToVccData(e.Option);
                    // OnControllerChanged has no case for this type, so this entry only reaches
                    // Change subscribers.
                    FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_RequestVccOrders, Tag1 = data });
                    break;
            }
        }

        #endregion

        #region Select Room
        /// <summary>
        /// Body of the Komak thread. Roughly every 10 ms it reports the connection status and
        /// handles at most one queued event, so a burst of N events takes at least N passes; any
        /// exception is swallowed and the loop continues until DisposeThreads is set.
        /// </summary>
        private void Komak_Tick()
        {
            while (DisposeThreads == false)
            {
                try{
                    Connection_OnConnectionStatusChanged(Communication.IsConnected, firstTime);
                    ExternalEvent_Tick();
                    Thread.Sleep(10);
                }
                catch(Exception)
                {
                }
            }
        }
        /// <summary>
        /// Resets the controller for a new room: it optionally lets a subclass release old objects,
        /// re-arms the thread flag, rebuilds data in InitialData and calls SetOldRoomFile. Only
        /// controllers that are neither for reports nor of the WhitoutTimerAndSyncThread type then
        /// write a first auto-save into the folder InitialData chose and start the Komak loop;
        /// without that loop, queued events are never handled.
        /// </summary>
        public virtual void New(NewArgumentParameters newArgument, bool disposeOldObjects = true)
        {
            if (disposeOldObjects)
            {
                DisposeOldObjectsBeforeNew();
            }
            // Cleared before the Komak thread starts; after an earlier Dispose the flag would
            // otherwise still be true, and the new loop would exit at once.
            DisposeThreads = false;

            ControllerIsLoaded = false;

            DeveloperMode = false;

            InitialData(newArgument);

            SetOldRoomFile();
           
            if (ForReport == false && InitialControllerType != InitialControllerTypes.WhitoutTimerAndSyncThread)
            {
                CreateAutoSave(false);

                firstTime = true;
                Komak = new Thread(Komak_Tick);
                Komak.Start();
            }
        }
        /// <summary>
        /// Handles the event at Rear, if any: sync, start and hardware events go to their analysis
        /// methods and then release the wait flag, and everything else goes to OnControllerChanged.
        /// Rear advances only after handling, so if an analysis method throws, the same entry is
        /// tried again on the next pass.
        /// </summary>
        private void ExternalEvent_Tick()
        {
            if (ListExternalEventFront != ListExternalEventRear)
            {
                #region Hardware
                if (ListExternalEvent[ListExternalEventRear].Type == ControllerChangeTypes.f01_Abstract_SyncByDevice)
                {
                    // Tag1 must hold the received packet for the sync analysis; the wait flag is
                    // cleared only after the analysis returns.
                    SyncAnalyze(ListExternalEvent[ListExternalEventRear].Tag1 as AMProRecievePacket);

                    Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
                }
                else if (ListExternalEvent[ListExternalEventRear].Type == ControllerChangeTypes.f01_Abstract_StartByDevice)
                {
                    StartAnalyze();

                    Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
                }
                else if (ListExternalEvent[ListExternalEventRear].Type == ControllerChangeTypes.f01_Abstract_HardwareByDevice)
                {
                    HardwareAnalyze();

                    Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
                }
                else
                {
                    OnControllerChanged(ListExternalEvent[ListExternalEventRear]);
                }
                #endregion

                // Wraps at the ring size: with a size of 8 and Rear at 7, the next value is 0.
                ListExternalEventRear = (ListExternalEventRear + 1) % Constants.SendExtraEventListSize;
            }
        }
        /// <summary>
        /// Stores the event at Front and advances Front under LockAddEvent, so concurrent producers
        /// never write the same slot. There is no full check, so a producer that runs more than
        /// size minus one entries ahead of Rear overwrites events not yet handled.
        /// </summary>
        public void FillExternalEventList(OnControllerChangeEventArgs Event)
        {
            lock (LockAddEvent)
            {
                // Report controllers have no ring, so their events are dropped here rather than
                // throwing.
                if (ListExternalEvent != null)
                {
                    ListExternalEvent[ListExternalEventFront] = Event;
                    ListExternalEventFront = ((ListExternalEventFront) + 1) % (Constants.SendExtraEventListSize);

                }
            }
        }
        /// <summary>
        /// Called on every Komak pass with the live connection state. A change of state, or the
        /// forced first pass, writes CommunicationState, queues a connect or disconnect
        /// notification and clears firstTime; while connected, repeated passes in the same state do
        /// nothing.
        /// </summary>
        public void Connection_OnConnectionStatusChanged(bool isConnected, bool ignoreCurrentCommunicationState)
        {
            if (isConnected)
            {
                if (CommunicationState != CommunicationStates.Connect || ignoreCurrentCommunicationState)
                {
                    CommunicationState = CommunicationStates.Connect;
                    FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ConnectByDevice });
                    firstTime = false;
                }
            }
            else
            {
                if (CommunicationState != CommunicationStates.Disconnect || ignoreCurrentCommunicationState)
                {
                    CommunicationState = CommunicationStates.Disconnect;
                    FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_DisconnectByDevice });
                    firstTime = false;
                }
                // Runs on every disconnected pass, not just when the state changes: the send
                // indices are zeroed, the wait flag is cleared (which also restamps its time) and
                // quick blocking is lifted.
                ListSendFront = 0;
                ListSendRear = 0;
                Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
                Block_Quick_Stuff = BlockQuickTypes.None;
            }
        }
        #endregion

        #region ShowMessage
        /// <summary>
        /// Builds the text from the forbidden-text description, then two spaces and the number when
        /// ErrorNumber is not zero, then ExtraText; ErrorNumber 12 with no extra text gives the
        /// description followed by "  12". OneTime messages are queued once, while other formats
        /// are shown for a fixed time: the forbidden-cursor interval when ErrorNumber is 0 and the
        /// error interval otherwise.
        /// </summary>
        public void CursorForbidden(ForbiddenText forbiddenText, MessageTypes messageType, MessageFormats messageFormat, int ErrorNumber = 0, string ExtraText = "")
        {
            // While a timed message is displayed, the call is dropped entirely.
            if (!blockThreadForbiddenAndMouseClick)
            {
                if (messageFormat == MessageFormats.OneTime)
                {
                    FillExternalEventList(new OnControllerChangeEventArgs() { 
                        Type = ControllerChangeTypes.f01_Abstract_ShowMessage, 
                        Tag1 = forbiddenText.GetDescription() + (ErrorNumber == 0 ? "" : "  " + ErrorNumber.ToString()) + ExtraText, 
                        Tag2 = messageType, 
                        Tag3 = messageFormat });
                }
                else
                {
                    ShowMessage(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ShowMessage, 
                                                                    Tag1 = forbiddenText.GetDescription() + (ErrorNumber == 0 ? "" : "  " + ErrorNumber.ToString()) + ExtraText, Tag2 = messageType, Tag3 = messageFormat }, ErrorNumber == 0 ? Constants.CursurForbidden : Constants.ErrorMessage);
                }
            }
        }
        /// <summary>
        /// Splits the same way as CursorForbidden: OneTime goes straight to the queue, and other
        /// formats become a timed message lasting showMessageInterval milliseconds, or
        /// Constants.ShowMessageInterval when that argument is -1.
        /// </summary>
        public void ShowMessage(string text, MessageTypes messageType, MessageFormats messageFormat, int showMessageInterval = -1)
        {
            if (!blockThreadForbiddenAndMouseClick)
            {
                if (messageFormat == MessageFormats.OneTime)
                {
                    FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ShowMessage, Tag1 = text, Tag2 = messageType, Tag3 = messageFormat });
                }
                else
                {
                    ShowMessage(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ShowMessage, Tag1 = text, Tag2 = messageType, Tag3 = messageFormat }, showMessageInterval == -1 ? Constants.ShowMessageInterval : showMessageInterval);
                }
            }
        }
        /// <summary>
        /// Runs on its own thread: it sets the blocking flag, queues the message, sleeps for the
        /// interval, then queues a DeleteMessage carrying the same Tag3 and clears the flag. While
        /// the thread sleeps, the public callers drop both timed and one-time messages.
        /// </summary>
        private void ShowMessage(OnControllerChangeEventArgs e, int showMessageInterval)
        {
            Thread th = new Thread(() =>
            {
                blockThreadForbiddenAndMouseClick = true;
                FillExternalEventList(e);

                Thread.Sleep(showMessageInterval);

                // When threads are being disposed, neither the delete notification nor the flag
                // reset happens, so the flag stays set.
                if (DisposeThreads == false)
                {
                    FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_DeleteMessage, Tag3 = e.Tag3 });
                    blockThreadForbiddenAndMouseClick = false;
                }
            });
            th.Start();
        }

        #endregion

        #endregion

        #endregion

        #region Initial Data
        /// <summary>
        /// Creates the per-room state that New relies on. Every controller gets a fresh error list,
        /// communication object, initial passwords, history list and summary; only non-report
        /// controllers also get the metadata, reset times, a random folder name and the event ring,
        /// so report controllers have none of these.
        /// </summary>
        public virtual void InitialData(NewArgumentParameters newArgument)
        {
            //Communication
            ErrorWarnings = new List<ErrorWarning>();
            // The flag passed in is true for report and WhitoutTimerAndSyncThread controllers, the
            // same ones that run no Komak loop; the communication's change events are then routed
            // into the queue through Communication_Changed.
            Communication = new IntercommunicationController(ForReport || InitialControllerType == InitialControllerTypes.WhitoutTimerAndSyncThread, this);
            Communication.Changed += Communication_Changed;
            Communication.Parent = this;

            //Permission
            PasswordFileFullPermision = "_";
            PasswordFileReadOnlyWithTest = "_";
            PasswordFileReadOnlyWithoutTest = "_";

            HistoryList = new List<string>();

            //RoomSummary
            RoomSummary = new RoomSummary();

            if (ForReport == false)
            {
                // Sets the field rather than the property, so no IsReadyForRunEvent notification
                // is sent while the controller is half built.
                isReadyForRunEvent = true;
                WorkSpace = "";
                AutoSaveMetaData = new RoomAutoSaveMetaData();

                #region Zeros
                // new DateTime() equals DateTime.MinValue, so all three times start at that value.
                StartDateTime = new DateTime();
                StartDateTimeAccordingToGPS = new DateTime();
                EndDateTime = new DateTime();
                #endregion
                #region New Changes
                RandomName = Path.GetRandomFileName() + "/";
                #endregion
                #region Sync and port
                // The ring is filled with None entries up front because FillExternalEventList
                // writes by index; None falls in OnControllerChanged's do-nothing group.
                ListExternalEvent = new List<OnControllerChangeEventArgs>();
                for (int i = 0; i < Constants.SendExtraEventListSize; i++)
                {
                    ListExternalEvent.Add(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.f01_Abstract_None });
                }

                #endregion
            }
       }
        #endregion

        #region Sub Method
        protected virtual void UpdateGlobalSetting(bool byTemplate)
        {

        }
        public virtual void CalcUpdaters()
        {

        }
        #endregion

        #region Virtual Method

        #region LoadFromTemplate
        /// <summary>
        /// Copies the active layout file and the vector and signal view show/hide tables, both
        /// normal and in-report, from the display settings folder into this room's auto-save
        /// folder. The layout file keeps its ControllerType name and is read from the same path as
        /// DefaultLayoutPath, while the view tables lose their room type prefix in the copy.
        /// </summary>
        public virtual void LoadLayoutTemplate()
        {
            //Layout
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + ControllerType + Constants.LayoutFileExtention, AutoSaveFolder + ControllerType + Constants.LayoutFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "VectorView" + Constants.ShowHideTableFileExtention, AutoSaveFolder + "VectorView" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "VectorView" + Constants.ShowHideTableInReportFileExtention, AutoSaveFolder + "VectorView" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "SignalView" + Constants.ShowHideTableFileExtention, AutoSaveFolder + "SignalView" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "SignalView" + Constants.ShowHideTableInReportFileExtention, AutoSaveFolder + "SignalView" + Constants.ShowHideTableInReportFileExtention);

        }
        #endregion

        #region Hardware
        /// <summary>
        /// Clears both local error lists first, so HaveError turns false even when offline. If
        /// connected, the communication is rented under this room's RandomName, the clear-error
        /// command is sent and its answer disposed. Finally ClearError is written to
        /// CommunicationState, which no RoomState case handles, so RoomState stays as it was.
        /// </summary>
        public virtual void ClearError()
        {
            Communication.RecivePacket.ErrorsListRow.Clear();
            Communication.RecivePacket.ErrorsListShow.Clear();

            if (Communication.IsConnected)
            {
                Communication.Rent(RandomName);
                AMProRecievePacket answer = Communication.SendAndRecieve(new AMProSendPacket(AMProDataImplementor.GetClearErrorCommand()));
                if (answer == null)
                {
                    // A missing answer is reported through a timed error message; the local error
                    // lists are already empty in either case.
                    ShowMessage(Utilities.GetErrorMessage(156779, ""), MessageTypes.Error, default(MessageFormats));
                }
                answer?.Dispose();
                Communication.GiveBack();
            }

            CommunicationState = CommunicationStates.ClearError;
        }
        #endregion

        #region Test
        public virtual void DisposeOldObjectsBeforeNew()
        {

        }
        /// <summary>
        /// Returns false at this level, which blocks a VCC start in OnControllerChanged unless a
        /// subclass accepts it.
        /// </summary>
        public virtual bool PreStartTest(SelectModeOfStates selectModeOfStates)
        {
            return false;
        }
        public virtual void StartTest()
        {

        }
        public virtual void StopTest()
        {

        }
        #endregion

        #region ToolBar
        protected virtual void RecalculateCurrentTest()
        {

        }
        #endregion

        #region AutoReport
        public virtual bool MasterSync()
        {
            return false;
        }
        #endregion

        #region Summary
        /// <summary>
        /// Refreshes RoomSummary before it is sent to VCC. Progress is always recomputed, room and
        /// report states are replaced only when given, and the test state is either the given value
        /// or recomputed. Passing (int)StartStopClearStates._010 as roomState stores the RoomStates
        /// value with that number, which is how the two enums meet.
        /// </summary>
        public void UpdateSummary(int roomState = -1, int testState = -1, int reportState = -1)
        {
            string description = "";
            RoomSummary.Progress = GetPrecentageOfTest(ref description);

            if (roomState != -1)
            {
                RoomSummary.RoomState = (RoomStates)roomState;
            }

            if (testState != -1)
            {
                RoomSummary.TestState = (TestState)testState;
            }
            else
            {
                RoomSummary.TestState = Test_State_Summary();
            }

            if (reportState != -1)
            {
                RoomSummary.ReportState = (RoomReportStates)reportState;
            }
            // IsTestClear follows the controller's own RoomState, not the summary state written
            // above.
            RoomSummary.IsTestClear = RoomState == StartStopClearStates._100;
        }
        #endregion

        #region Report
        /// <summary>
        /// Acts only for rooms opened from VCC. The text "-1" reports failure; any other text
        /// reports ready, writes the report and room summary into the temp folder, then reports the
        /// export status or None. With WorkSpace C:/w/Relay1.x, the files are named Relay1.xReport
        /// and Relay1.xSummary, since the extension is kept.
        /// </summary>
        public void GenerateReport(string reportText, ExportReportStatus exportReportStatus = ExportReportStatus.UpdateReportByAutoReport)
        {
            if (IsOpenFromVCC == true)
            {
                if (reportText != "-1")
                {
                    RequestVccOrders(reportState: (int)RoomReportStates.ReportIsReady);
                  
                    File.WriteAllText(Constants.Path_Rooming_Elvotec_TempFolder + Path.GetFileName(WorkSpace) + "Report", reportText);
                    File.WriteAllText(Constants.Path_Rooming_Elvotec_TempFolder + Path.GetFileName(WorkSpace) + "Summary", GetSummeryOfRoom().ToString());


                    Utilities.Diagnostics_Print("RoomController ==>> GenerateReport");
                    // When VCC did not ask for an export, the report state goes back to None;
                    // otherwise the caller's export status is passed on as a report state number.
                    if (VccSwitch.ExportReport == false)
                    {
                        RequestVccOrders(reportState: (int)RoomReportStates.None);
                    }
                    else
                    {
                        RequestVccOrders(reportState: (int)exportReportStatus);
                    }
                } 
                else
                {
                    RequestVccOrders(reportState: (int)RoomReportStates.Failure);
                }

            }
        }
        #endregion

        #region Sync
        public virtual void ValidationSignalViewData()
        {

        }
        public virtual void ValidationStaticOutput()
        {

        }
        #endregion

        #region ThreadMethod

        /// <summary>
        /// Clears the stop flag first so none of the loops exits at once, then starts the sync,
        /// auxiliary and VCC threads in that order; the VCC step is empty at this level.
        /// </summary>
        public void StartThreads()
        {
            DisposeThreads = false;

            StartSyncTimerThread();
            StartAuxiliaryThread();
            StartVccThread();
        }
        public void StartSyncTimerThread()
        {
            SyncThreadTimer = new Thread(Sync);
            SyncThreadTimer.Start();
        }
        private bool syncThreadIsAlive;
        /// <summary>
        /// Body of the sync thread. Roughly once a second it refreshes live data through the
        /// communication and pushes state to VCC; on every pass it calls MasterSync and sleeps 100
        /// ms only when that returns false, so an override returning true keeps the loop running
        /// without pause. syncThreadIsAlive is true while looping and false after exit, and Dispose
        /// waits on it.
        /// </summary>
        private void Sync()
        {
            DateTime SyncOneSecondTimer = DateTime.Now.ToUniversalTime();
            while (DisposeThreads == false)
            {
                 syncThreadIsAlive = true;

               
                // The interval is measured in UTC, so daylight-saving shifts of local time do not
                // stretch or shorten the one-second interval.
                if ((DateTime.Now.ToUniversalTime() - SyncOneSecondTimer).TotalMilliseconds > 1000)
                {
                    SyncOneSecondTimer = DateTime.Now.ToUniversalTime();
                    Communication?.UpdateLiveData_And_TroubleshootConnection();
                    RequestVccOrders();
                }


                if (MasterSync() == false)
                {
                    Thread.Sleep(100);
                }
            }
             syncThreadIsAlive = false;
        }
        /// <summary>
        /// Does nothing outside VCC. Otherwise it makes sure RoomToVccData refers to the current
        /// RoomSummary, refreshes the summary with the given overrides and sends it to the VCC
        /// process identified by VccPID; with all arguments -1, as from the sync loop, only
        /// progress and test state are recomputed.
        /// </summary>
        public void RequestVccOrders(int roomState = -1, int testState = -1, int reportState = -1)
        {
            if (IsOpenFromVCC == true)
            { 
                // InitialData replaces RoomSummary on every New, so the link is restored before
                // the summary is updated; after this, both names refer to one object.
                if (RoomToVccData.Summary != RoomSummary)
                {
                    RoomToVccData.Summary = RoomSummary;
                }

                UpdateSummary(roomState, testState, reportState);
                Communication.RequestVccOrders(VccPID, RoomToVccData);
            }
        }
        /// <summary>
        /// Brings the auxiliary loop up, creating a thread only when none exists or the old one has
        /// stopped. It then waits up to 100 × 30 ms = 3 s while a suspend is pending, giving up
        /// after that, and resumes a suspended thread. A thread sleeping inside its loop reports
        /// WaitSleepJoin, so the outer check passes but neither creation nor resume happens.
        /// </summary>
        public void StartAuxiliaryThread()
        {
            if (AuxiliaryThread == null || AuxiliaryThread.ThreadState != System.Threading.ThreadState.Running)
            {
                if (AuxiliaryThread == null || AuxiliaryThread?.ThreadState == System.Threading.ThreadState.Stopped)
                {
                    AuxiliaryThread = new Thread(AuxiliaryThread_Tick);
                    AuxiliaryThread.Start();
                }


                int trys = 0;
                while (AuxiliaryThread.ThreadState == System.Threading.ThreadState.SuspendRequested && trys < 100)
                {
                    trys++;
                    Thread.Sleep(30);
                }
                if (trys == 100)
                {
                    return;

                }
                if (AuxiliaryThread.ThreadState == System.Threading.ThreadState.Suspended)
                {
                    AuxiliaryThread.Resume();
                }
            }
        }
        /// <summary>
        /// Body of the auxiliary thread. Each pass sleeps about 1 ms; about every 1000 passes it
        /// forces a full garbage collection and every 5000 passes it queues a force-close check, so
        /// the real periods depend on timer resolution. An exception pauses the loop for 5 s before
        /// it continues.
        /// </summary>
        private void AuxiliaryThread_Tick()
        {
            int GarbageCollector_Counter = 0;
            int duringCounter = 0;
            while (DisposeThreads == false)
            {
                try
                {
                    #region GarbageCollector
                    // The counter is checked before it is incremented, so after a collection it
                    // resets to 0, becomes 1 in the same pass and triggers again 999 passes later.
                    if (GarbageCollector_Counter == 1000)
                    {
                        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                        GarbageCollector_Counter = 0;
                    }
                    #endregion
                    #region Check For Force Close Forms
                    // Although this uses >=, the counter resets to 0 each time, so it fires once
                    // every 5000 passes.
                    if (duringCounter >= 5000)
                    {
                        FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_CheckForForceCloseForms });
                        duringCounter = 0;
                    }
                    #endregion
                    #region Counters
                    GarbageCollector_Counter++;
                    duringCounter++;
                    #endregion
                    Thread.Sleep(1);
                }
                catch (Exception)
                {
                    Thread.Sleep(5000);
                }
            }
        }
        protected virtual void StartVccThread()
        {

        }
       
        #endregion
        #region Alive
        /// <summary>
        /// Writes the auto-save metadata archive again; the metadata object must exist, which holds
        /// only for non-report controllers.
        /// </summary>
        private void DeclareAlive()
        {
            Utilities.Save_Zip(AutoSaveMetaData, AutoSaveMetaDataFile);
        }
        public void DoNothing()
        {

        }
        #endregion
        #region Dispose
        /// <summary>
        /// Tears the controller down in a fixed order: detach from VCC and the summary, unhook the
        /// communication, drop subscribers, stop the loops, release collections and finally dispose
        /// the communication. Any exception ends the sequence silently, in which case Disposed
        /// stays false while IsDisposing is true.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                Utilities.Diagnostics_Print("RoomController_Dispose            DisplayName: " + DisplayName + "            Type: " + Type.ToString() + "           RandomName: " + RandomName);
                IsDisposing = true;

                #region Pointers
                // Once VccSwitch is null, IsOpenFromVCC is false, so the sync loop's
                // RequestVccOrders calls stop sending while teardown continues.
                VccSwitch?.Dispose();
                VccSwitch = null;

                RoomSummary?.Dispose();
                RoomSummary = null;

                if (Communication != null)
                {
                    Communication.Changed -= Communication_Changed;
                }
                #endregion

                #region Events

                // Subscribers are dropped before the loops stop, so notifications handled during
                // the rest of teardown reach no one.
                Change = null;
                 
                ShowMessageBox = null;
               
                #endregion

                #region Threads
                // Signals the Komak, sync and auxiliary loops and the message threads to end. Only
                // the sync thread is waited for, at most 50 × 100 ms = 5 s, after which teardown
                // continues regardless.
                DisposeThreads = true;

                int counterWait;
                for (counterWait = 0; syncThreadIsAlive && counterWait < 50; counterWait++)
                {
                    Utilities.Diagnostics_Print("syncThreadIsAlive");
                    Thread.Sleep(100);
                }
                Komak = null;
                #endregion

                #region Collections
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                // After the ring is set to null, FillExternalEventList discards any further events
                // because it checks the ring for null.
                AutoSaveMetaData?.Dispose();
                AutoSaveMetaData = null;

                ListExternalEvent?.Clear();
                ListExternalEvent = null;
                
                #endregion

                #region Class
             
                AutoSaveThread = null;
               
                Communication.Dispose();
                #endregion

                #region String
                HistoryList?.Clear();
                HistoryList = null;
                #endregion

                Disposed = true;
            }
            catch(Exception)
            {
                
            }
        }
        #endregion

        #endregion

        #region Other
        /// <summary>
        /// One-line summary for diagnostics: display name, type (plus the sequencer test type for
        /// Sequencer rooms), ForReport, optional VCC flags, process id, RandomName and WorkSpace.
        /// Without the VCC part, ForReport is followed directly by the process id, so a non-VCC
        /// Master room in process 1234 reads ", Master, False1234, " followed by RandomName, ", "
        /// and WorkSpace.
        /// </summary>
        public override string ToString()
        {
            return DisplayName + ", " +
                Type.ToString() + (Type == ControllerRoomTypes.Sequencer ? "-" + (this as AMProSequencerController).TestType.ToString() : "") + ", " +
                ForReport.ToString() +
                (IsOpenFromVCC || IsHidden ? ", IsOpenFromVCC: " + IsOpenFromVCC.ToString() + ", IsHidden: " + IsHidden.ToString() + ", " : "") +
                Process.GetCurrentProcess().Id.ToString() + ", " +
                RandomName + ", " +
                WorkSpace;
        }
        #endregion
    }
}
