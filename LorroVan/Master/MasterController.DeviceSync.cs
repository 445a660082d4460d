/*
 * Drives the exchange with the test device: it starts tests, sends queued packets one at a time,
 * handles each reply and moves through the test packages as results arrive. Each call to
 * MasterSync sends at most one packet from the ListSend ring. Its rear index ListSendRear advances
 * only after a non-Alive reply is processed, so a packet stays at the rear until the device
 * answers it. SendConsumer_OnConsume does the send and receive and passes the reply to
 * ProcessReceivedData, which checks the byte count and dispatches by packet type.
 * Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished holds back queued sends after a Start, Sync or
 * HardwareConfig packet, and BeforeSendQuickPacket tracks a pending quick sync from BeforeSend
 * through AfterSendBeforeAnswer to none. SyncAnalyze stores results and, at each test end,
 * advances the info, set and package counters and queues the next hardware configuration.
 */
using LorroVan.AMProSequencer;
using LorroVan.General;
using LorroVan.Properties;
using LorroVan.Room;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using Ionic.Zlib;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Resources;
using System.Threading;
using System.Xml.Serialization;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {

        /// <summary>
        /// Frame info, frame-info count and frame number that SendSyncByDetailWithQuick passes into
        /// the quick sync packet; the shown code only reads them.
        /// </summary>
        public FrameInfo Glb_changeFrameInfo { get; set; }
        public int Glb_frameInfo_count { get; set; }
        public int Glb_frameNumber { get; set; }
        /// <summary>
        /// Starts a search test. The order matters: ResetToDefaultStartConditionParameter clears
        /// every selection flag, so the chosen flag must be set after it, or it would be cleared
        /// again before the start command goes out.
        /// </summary>
        public void StartApplySearchTest()
        {
            DoBeforeStartAnyTest(false);
            ResetToDefaultStartConditionParameter();
            IsSelectedSearchTest = true;
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }

        /// <summary>
        /// Same sequence as StartApplySearchTest, with only the function-test selection flag left
        /// set.
        /// </summary>
        public void StartApplyFunctionTest()
        {
            DoBeforeStartAnyTest(false);
            ResetToDefaultStartConditionParameter();
            IsSelectedFunctionTest = true;
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }

        /// <summary>
        /// Same sequence as StartApplySearchTest, with only the fault-type selection flag left set.
        /// </summary>
        public void StartApplyFaultTypeTest()
        {
            DoBeforeStartAnyTest(false);
            ResetToDefaultStartConditionParameter();
            IsSelectedFaultType = true;
            ResetToDefaultClearTestConditionParameter();
            SendStartCommand();
        }


        /// <summary>
        /// Clears every test-selection flag so that exactly one can be set afterwards. It is
        /// virtual, so derived controllers can clear more state in the same step.
        /// </summary>
        protected virtual void ResetToDefaultStartConditionParameter()
        {
            IsSelectedFaultType = false;

            IsSelectedShotTest = false;
            IsSelectedCheckTest = false;
            IsSelectedSearchTest = false;
            IsSelectedPDTest = false;
            IsSelectedStabilityTest = false;
            IsSelectedFunctionTest = false;
        }

        /// <summary>
        /// Clears the per-test failure flags so that a new start does not inherit failures from an
        /// earlier run.
        /// </summary>
        protected void ResetToDefaultClearTestConditionParameter()
        {
            IsFaildShotTest = false;
            IsFaildCheckTest = false;
            IsFaildSearchTest = false;
            IsFaildPDTest = false;
            IsFaildStabilityTest = false;
            IsFaildFunctionTest = false;
        }

        /// <summary>
        /// One pass of the sync loop. Returns false only when RunSyncThreadTimer is off. Otherwise
        /// it returns true after either handling a disconnect or doing this pass's work: a pending
        /// stop, one queued send, a sync request, a keep-alive and an optional 100 ms sleep.
        /// </summary>
        public override bool MasterSync()
        {
            if (RunSyncThreadTimer)
            {
                if (this.Communication.IsConnected)
                {
                    if (Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished)
                    {
                        // The wait flag is released after 8 seconds even if no reply path has
                        // cleared it. This keeps one unanswered Start, Sync or HardwareConfig
                        // packet from blocking the queue for good.
                        DateTime waitTime = counterReleaseWaitForSyncOrStartOrHardware;
                        if (waitTime.AddSeconds(8) <= DateTime.Now)
                        {
                            Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
                        }
                    }
                    // A pending stop takes priority over the queue. The queue is emptied, the stop
                    // command is sent at once rather than queued, and the state moves to StopTest.
                    if (SendStop)
                    {
                        SendStopFromUser = true;
                        // Emptying the queue first keeps older packets from being sent ahead of,
                        // or after, the stop.
                        ListSendFront = ListSendRear = 0;
                        SendConsumer_OnConsume(new AMProSendPacket(AMProDataImplementor.GetStopCommandWihoutGetData()));
                        CommunicationState = CommunicationStates.StopTest;
                        // The queue is reset again because handling the stop reply in
                        // ProcessReceivedData moves ListSendRear by one. With front and rear both
                        // at 0, rear would become 1 and the ring would look non-empty; this line
                        // restores the empty state.
                        ListSendFront = ListSendRear = 0;
                        SendStop = false;
                        StaticOutput = false;
                        ClearTestResultIfIsNotSequencer();
                        FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_OnStopSent });
                        // Two sequencer cases end the test package directly on stop: a
                        // single-phase TTR index-only transformer test, and an AutoUpDownCBSW100
                        // breaker test whose minimum-voltage trigger is single-phase.
                        if (this is AMProSequencerController)
                        {
                            if ((this as AMProSequencerController).TestType == SequencerTestTypes.Transformer_TTR_Index_Only && (this as AMProSequencerController).TestTemplate.TransTest.TransTestType == TransformerTestTypes.SinglePhase)
                            {
                                EndTestPackage();
                                // Clearing SendStopFromUser here means the over-voltage error
                                // return below is skipped for this case only. The breaker case
                                // keeps the flag set.
                                SendStopFromUser = false;
                            }
                            else if ((this as AMProSequencerController).TestType == SequencerTestTypes.CB && (this as AMProSequencerController).TestTemplate.CBtest.CBTestType == CBTestTypes.AutoUpDownCBSW100 && (this as AMProSequencerController).TestTemplate.CBtest.MinimumVoltage.CBTrigger == CB_MinVoltage_Trigger.SinglePhase)
                            {
                                EndTestPackage();
                            }
                        }
                        // SendStopFromUser is still true for every stop except the single-phase
                        // TTR case above.
                        if (SendStopFromUser)
                        {
                            Return_Error_Binary_OverVoltage();
                        }
                    }
                    else if (ListSendFront != ListSendRear && !Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished)
                    {
                        // Set before sending so that the next passes hold back the queue until
                        // this packet's analysis finishes or the 8 second timeout runs out.
                        if (ListSend[ListSendRear].Type == SendAndRecievePacketTypes.Start || ListSend[ListSendRear].Type == SendAndRecievePacketTypes.Sync || ListSend[ListSendRear].Type == SendAndRecievePacketTypes.HardwareConfig)
                            Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = true;

                        SendConsumer_OnConsume(ListSend[ListSendRear]);
                        // Restarts the idle-sync counter after any queued send, so periodic syncs
                        // are measured from the last real send.
                        Counter_SendSync_Increase_Upto_500ms=0;
                    }
                    else if (BeforeSendQuickPacket == SendQuickAndAnswer.BeforeSend && !Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished)
                    {
                        FillSendList(SendSyncByDetailWithoutQuick(10));
                    }
                    else if (Counter_SendSync_Increase_Upto_500ms>= (IsTestRunning ? 0 : (this.Communication.RecivePacket.Sync_TimerAccuracy_Str != "Not Detected" ? 800 : 2000)) && ListSendFront == ListSendRear)
                    {
                        FillSendList(SendSyncByDetailWithoutQuick(11));
                    }
                    // During a running test that already has results and is not showing actual
                    // values, another sync (tag 12) is queued once more than 2 seconds have passed
                    // since finalTimeSendSync.
                    if (IsTestRunning && TestNear.ResultDataList.Count != 0 && !HardwareData.ShowActualValue && DateTime.Now > finalTimeSendSync.AddSeconds(2))
                    {
                        FillSendList(SendSyncByDetailWithoutQuick(12));
                    }
                    // A keep-alive goes out directly when nothing has been sent for over 2
                    // seconds; LastDateTime is refreshed on each connected send in
                    // SendConsumer_OnConsume.
                    if ((DateTime.Now - LastDateTime).TotalMilliseconds > 2000)
                        SendConsumer_OnConsume(new AMProSendPacket(AMProDataImplementor.GetAliveCommand()));

                    Counter_SendSync_Increase_Upto_500ms += 100;
                    // The 100 ms pause applies when idle, or during a test once results exist and
                    // actual values are hidden. Otherwise the loop runs without sleeping to poll
                    // faster. It is also skipped while a quick sync waits to be sent.
                    if (!IsTestRunning || (TestNear.ResultDataList.Count != 0 && !HardwareData.ShowActualValue))
                    {
                        if (BeforeSendQuickPacket != SendQuickAndAnswer.BeforeSend)
                            Thread.Sleep(100);
                    }
                    // With no test running, no pending stop and the wait-for-start window
                    // (Time_ForWaitForStatrt seconds after the start was queued) passed, the sync
                    // thread ends.
                    if (!IsTestRunning && (DateTime.Now > Time_SendStartTest_ToSendList.AddSeconds(Time_ForWaitForStatrt)) && !SendStop)
                    {
                        ExitFromSyncThread();
                    }
                }
                else// If Disconnect
                {
                    // On a lost connection, listeners are told, the queue is emptied so no stale
                    // packet survives into a later session, and the sync thread ends.
                    FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_DisconnectOnSync });
                    ListSendFront = ListSendRear = 0;
                    ExitFromSyncThread();
                }
                return true;
            }
            else return false;

        }

        /// <summary>
        /// Builds a normal sync packet from the current AMTData flags with no quick frame change
        /// (mode none, no frame info, zero count and number). The sender value is passed through as
        /// a tag; MasterSync uses 10, 11 and 12 for its three sync triggers.
        /// </summary>
        public AMProSendPacket SendSyncByDetailWithoutQuick(int sender)
        {
            return new AMProSendPacket(AMProDataImplementor.GetSyncCommand(this.Communication.AMTData.EnableDancingLight,
                                                                           false,
                                                                           this.Communication.AMTData.IsSilent,
                                                                           this.Communication.AMTData.EnableEarth,
                                                                           this.Communication.AMTData.Switch1,
                                                                           this.Communication.AMTData.Switch2,
                                                                           this.Communication.AMTData.Disable_Error_Overcurrent,
                                                                           this.Communication.AMTData.Disable_Error_Thermal,
                                                                           this.Communication.AMTData.Disable_Error_OvercurrentBinary9,
                                                                           this.Communication.AMTData.Komak_Start_Test_Stage0_Turn_ON_Command,
                                                                           this.Communication.AMTData.Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay,
                                                                           this.Communication.AMTData.Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave,
                                                                           this.Communication.AMTData.Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO, 
                                                                           this.Communication.AMTData.PWM_Set_For_Test, 
                                                                           this.Communication.AMTData.CombinationCable_IsVoltage,
                                                                           this.Communication.AMTData.MaximumTemperatureTotal,
                                                                           SendQuickAndAnswer.none, 
                                                                           null, 0,0,this.Communication.AMTData.TimeForIgnoreOVOfBinary,sender));

        }
        /// <summary>
        /// Builds the same sync packet as SendSyncByDetailWithoutQuick but carries the current
        /// BeforeSendQuickPacket mode and the Glb_ frame info, count and number, with a fixed
        /// sender tag of 2. It is used only when SendConsumer_OnConsume substitutes it for a queued
        /// sync.
        /// </summary>
        public AMProSendPacket SendSyncByDetailWithQuick()
        {
            return new AMProSendPacket(AMProDataImplementor.GetSyncCommand(this.Communication.AMTData.EnableDancingLight,
                                                                           false,
                                                                           this.Communication.AMTData.IsSilent,
                                                                           this.Communication.AMTData.EnableEarth,
                                                                           this.Communication.AMTData.Switch1,
                                                                           this.Communication.AMTData.Switch2,
                                                                           this.Communication.AMTData.Disable_Error_Overcurrent,
                                                                           this.Communication.AMTData.Disable_Error_Thermal,
                                                                           this.Communication.AMTData.Disable_Error_OvercurrentBinary9,
                                                                           this.Communication.AMTData.Komak_Start_Test_Stage0_Turn_ON_Command,
                                                                           this.Communication.AMTData.Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay,
                                                                           this.Communication.AMTData.Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave,
                                                                           this.Communication.AMTData.Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO,
                                                                           this.Communication.AMTData.PWM_Set_For_Test,
                                                                           this.Communication.AMTData.CombinationCable_IsVoltage,
                                                                           this.Communication.AMTData.MaximumTemperatureTotal,
                                                                           BeforeSendQuickPacket, Glb_changeFrameInfo, Glb_frameInfo_count, Glb_frameNumber, this.Communication.AMTData.TimeForIgnoreOVOfBinary,2));
        }


        /// <summary>
        /// Sends one packet and processes the reply synchronously. Returns true only when the
        /// device gives no reply. In that case ProcessReceivedData is not called, so ListSendRear
        /// does not move and the same queued packet is still at the rear for a later pass.
        /// </summary>
        internal bool SendConsumer_OnConsume(AMProSendPacket item)
        {

            if (item.Type == SendAndRecievePacketTypes.Start)
            {

                // Start packets call Rent before the connection check, so this happens even when
                // the send is then skipped for a lost connection.
                this.Communication.Rent(RandomName);
            }
            if (this.Communication.IsConnected)
            {
                LastDateTime = DateTime.Now;
                // A queued sync is swapped for the quick version when a quick sync is pending. The
                // state then moves to AfterSendBeforeAnswer, so the Sync reply handler knows to
                // acknowledge the frame change.
                if (item.Type == SendAndRecievePacketTypes.Sync && BeforeSendQuickPacket == SendQuickAndAnswer.BeforeSend)
                {
                    item = SendSyncByDetailWithQuick();
                    BeforeSendQuickPacket = SendQuickAndAnswer.AfterSendBeforeAnswer;
                }
                AMProRecievePacket recievePacket = this.Communication.SendAndRecieve(item);
                // No reply: an error naming the packet type is shown and the method returns
                // without touching the queue indices.
                if (recievePacket == null)
                {
                    ShowMessage(QuareLia.Utilities.GetErrorMessage(156780, item.Type.ToString()), MessageTypes.Error, default(MessageFormats));
                    return true;
                }
                else ProcessReceivedData(recievePacket);
            }
            else
            {
                // Without a connection the queue is emptied and the wait flag cleared, so sending
                // starts clean once the connection is back.
                ListSendFront = ListSendRear = 0;
                Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
            }

            return false;

        }
        /// <summary>
        /// Dispatches a reply by type. Most cases first compare the received byte count with the
        /// length expected for that type; on a mismatch the test is stopped and a detailed read
        /// error is shown with both counts. A null reply does nothing and the method returns true
        /// in every case.
        /// </summary>
        private bool ProcessReceivedData(AMProRecievePacket recievePacket)
        {
            if (recievePacket != null)
            {
                switch (recievePacket.Type)
                {
                    case SendAndRecievePacketTypes.Readout_Status:
                        break;
                    // A correctly sized Start reply only raises StartByDevice; the Start analysis
                    // is left to the listeners of that event.
                    case SendAndRecievePacketTypes.Start:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        else
                        {
                            FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_StartByDevice });
                        }
                        break;
                    case SendAndRecievePacketTypes.Start_Active_Reaction:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        break;
                    case SendAndRecievePacketTypes.Sync:
                        // Sync replies are checked against Sync_NumberOfToltalByteSync rather than
                        // the per-type length. A mismatch also clears the wait flag so the queue
                        // is not held until the 8 second timeout.
                        if (recievePacket.CountByte != recievePacket.Sync_NumberOfToltalByteSync)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                            Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
                        }
                        else
                        {
                            // The GPS sync status from every valid Sync reply is stored in the
                            // global settings. The HardwareConfig case below reads it back to
                            // decide whether a GPS-based start is allowed.
                            Global.SWS.Settings.GeneralSettings.GPSSyncStatus = recievePacket.Sync_GPSSyncStatus;
                            // This reply answers the quick sync: the frame change is acknowledged,
                            // the quick state returns to none and the queue is released.
                            if (BeforeSendQuickPacket == SendQuickAndAnswer.AfterSendBeforeAnswer)
                            {
                                RoomChangeFrameAck(recievePacket.ChangeFrame_ChangeFrameTime, recievePacket.ChangeFrame_FragInfoData, recievePacket.ChangeFrame_TripStatus);
                                BeforeSendQuickPacket = SendQuickAndAnswer.none;
                                Wait_SyncAnalyzeOrStartAnalyzeOrHardwareFinished = false;
                            }
                            else
                            {
                                // Listeners get a new packet built from the reply, since the reply
                                // object itself is disposed at the end of this method.
                                FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_SyncByDevice, Tag1 = new AMProRecievePacket(recievePacket) });
                            }
                        }
                        break;
                    case SendAndRecievePacketTypes.HardwareConfig:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        else if (TestNear.StartCondition >= StartTestConditions.OnGps_NextFull_05s && Global.SWS.Settings.GeneralSettings.GPSSyncStatus != 1)
                        {
                            OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "Hardware is not Sync with GPS. Please go to \"Start Condition->On GPS\" in Start-Condition Repetition screen and press \"Start Sync\"" });
                            StopTest();
                        }
                        else
                        {
                            FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_HardwareByDevice, Tag1 = new AMProRecievePacket(recievePacket) });
                        }
                        break;
                    case SendAndRecievePacketTypes.FrameInfo:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        else
                        {
                            // A frame number of -1 means the device requests no frame data, so
                            // nothing is queued.
                            CurrentFrameNumberForPackage = recievePacket.FrameInfo_FrameNumber;
                            if (CurrentFrameNumberForPackage != -1)
                            {
                                int fragIndex = recievePacket.FrameInfo_StartFragIndex;
                                int fragCount = recievePacket.FrameInfo_FragCount;
                                // The package, set and frame indices are range-checked before
                                // indexing. Any out-of-range value stops the test instead of
                                // sending data.
                                if (CurrentPackageNumberForPackage < TestPackages.Count && CurrentSetNumberForPackage < TestPackages[CurrentPackageNumberForPackage].TestSets.Count && CurrentFrameNumberForPackage < TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].FrameInfoList.Count)
                                {
                                    FrameInfo mainFragInfo = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].FrameInfoList[CurrentFrameNumberForPackage];
                                    // Only the requested slice of fragments, from fragIndex for
                                    // fragCount entries, is sent. The total fragment count of the
                                    // frame goes along so the device can place the slice.
                                    FrameInfo subFrag = mainFragInfo.SubFragList(fragIndex, fragCount);
                                    FillSendList(new AMProSendPacket(AMProDataImplementor.GetTestDataCommand(subFrag, mainFragInfo.FragInfoList.Count, fragIndex, CurrentFrameNumberForPackage, CalibrationSignalForCalibration, CalibrationTypeForCalibration, CalibrationVoltageCurrentAndAnalogInputIndex)));
                                }
                                else
                                {
                                    StopTest();
                                }
                            }
                        }
                        break;
                    case SendAndRecievePacketTypes.Stop:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        // Every package is marked stopped so that, when the test end arrives in
                        // SyncAnalyze, results are dropped instead of analysed.
                        if (TestPackages != null && TestPackages.Count > 0)
                        {
                            for (int i = 0; i < TestPackages.Count; i++)
                            {
                                TestPackages[i].TestStopAndDoNotAnalyzeResult = true;
                            }
                            // If a DC output was set for the test, a command turning it off is
                            // sent at once, outside the queue.
                            if (DC_Set_For_During_Test)
                            {
                                // No Analyze Needed
                                SendConsumer_OnConsume(new AMProSendPacket(AMProDataImplementor.GetVdcCommand(false,
                                                                                0, 0,
                                                                                this.Communication.AMTData.Disable_Error_Self_DC,
                                                                                0, 1)));
                            }
                            FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_StopTest });

                        }
                        break;
                    case SendAndRecievePacketTypes.Old_Active_Reaction:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        break;
                    case SendAndRecievePacketTypes.Insulation_Loss:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        break;
                    case SendAndRecievePacketTypes.DownloadCalibration:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        else
                        {
                            // The downloaded calibration is loaded only when the byte count
                            // matches, but the sync thread ends in both cases.
                            LoadCalibrationData(recievePacket.CalibrationDownload_CalibrationData);
                            FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_AfterCalibrationDownload });
                        }
                        ExitFromSyncThread();

                        break;
                    case SendAndRecievePacketTypes.UploadCalibration:
                        if (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType)
                        {
                            StopTest();
                            CursorForbidden(ForbiddenText.Read_Error_TCA_and_Stop_Test, MessageTypes.Error, MessageFormats.Detailed, 0, " Byte Of " + recievePacket.Type.ToString() + " is: " + recievePacket.NumberOFBYteAcordingToType.ToString() + ". But Now it is" + recievePacket.CountByte.ToString());
                        }
                        // Tag1 is true when the byte count was wrong and Tag2 carries the device's
                        // success flag, so listeners can tell a transfer error from a failed
                        // calibration.
                        FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_AfterCalibrationUpload, Tag1 = (recievePacket.CountByte != recievePacket.NumberOFBYteAcordingToType), Tag2 = (recievePacket.CalibrationUpload_SuccessfulCalibration) });
                        ExitFromSyncThread();
                        break;
                    default:
                        break;
                }
                // Consumes the rear packet once its reply is handled, wrapping at the ring size.
                // Alive replies are skipped because keep-alives are sent directly and never occupy
                // a queue slot.
                if (recievePacket.Type != SendAndRecievePacketTypes.Alive)
                    ListSendRear = (ListSendRear + 1) % Constants.SendExtraEventListSize;
                recievePacket?.Dispose();
                recievePacket = null;
            }
            return true;
        }


        /// <summary>
        /// Analyses one sync reply: records device errors, sets the GPS start time, appends
        /// incoming results and refreshes actual values. At a test end it moves to the next test
        /// and queues its hardware configuration. A plain SyncByDevice event is raised only when
        /// neither results nor a test end came with this reply.
        /// </summary>
        protected override void SyncAnalyze(AMProRecievePacket recievePacket)
        {

            bool fillSync = true;
            // The error event fires once on entering the Error state; later erroneous syncs do not
            // repeat it while the state stays Error.
            if (recievePacket.Sync_Has_Error != 0 && CommunicationState != CommunicationStates.Error)
            {
                CommunicationState = CommunicationStates.Error;

                OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_ErrorByDevice });
            }
            if (TestNear.StartCondition >= StartTestConditions.OnGps_NextFull_05s && Global.SWS.Settings.GeneralSettings.GPSSyncStatus == 1)
            {
                // The GPS start time is set once per run, from today's date and the device's start
                // clock. It is taken only when hours, minutes and seconds are all non-zero, so a
                // reply with, for example, minute 0 leaves it unset until a later reply.
                if (StartDateTimeAccordingToGPS == default(DateTime))
                {
                    if (recievePacket.Sync_StartHours != 0 && recievePacket.Sync_StartMinute != 0 && recievePacket.Sync_StartSeconds != 0)
                    {
                        DateTime now = DateTime.Now;
                        StartDateTimeAccordingToGPS = new DateTime(now.Year, now.Month, now.Day, recievePacket.Sync_StartHours, recievePacket.Sync_StartMinute, recievePacket.Sync_StartSeconds);
                    }
                }
            }
            // AD9 and AD10 are read from fixed offsets 76 and 77 of the connection's stored
            // packet, not from the reply passed in.
            this.AD9 = this.Communication.RecivePacket.Data_SSPRed[76];
            this.AD10 = this.Communication.RecivePacket.Data_SSPRed[77];
            if (recievePacket.Sync_NumberOfResult > 0)
            {
                fillSync = false;
                // Sync_ResultData is read once per result, and the offset moves by one record's
                // size after each read, so each pass takes the next record from the reply.
                for (int i = 0; i < recievePacket.Sync_NumberOfResult; i++)
                {
                    TestResultData resultData = recievePacket.Sync_ResultData;
                    // With static output, every result is filed under StaticOutputFrameIndex
                    // instead of the frame number the device reported.
                    if (StaticOutput)
                        resultData.FrameNumber = StaticOutputFrameIndex;
                    TestNear.ResultDataList.Add(resultData);
                    CheckBinaryForAutoUpAutoDownInSequencer(resultData);

                    recievePacket.offset_Sync_TestResultData_Or_Actual += Constants.Byte_Of_TestResultData;
                }
                CalculateActual(recievePacket);
                OnOnlineOnlineTestResultChange();
                OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_OnlineTestResultByDevice });
            }
            else
            {
                CalculateActual(recievePacket);
            }
            // Smart Delay
            if (IsTestRunning)
            {
                // Resumes a test paused for cooling once the temperature has fallen to the
                // minimum, by queuing the hardware configuration for the current test info again.
                if (this.flagPauseTestForCooling && int.Parse(this.Communication.RecivePacket.TemperatureWithoutDegreee) <= this.Communication.AMTData.MinimumTemperature)
                {
                    this.flagPauseTestForCooling = false;

                    TestInfo info = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage];

                    FillSendList(new AMProSendPacket(AMProDataImplementor.GetHardwareConfigCommand(info, this.Communication.AMTData.AbsVoltage, this.Communication.AMTData.AbsCurrent, this.Communication.AMTData.Relative, -1, (CalibrationType)(-1), CalibrationVoltageCurrentAndAnalogInputIndex, CalibrationForBinaryOldCalibration)));

                }
            }

            // The device reports the end of the current test.
            if (recievePacket.Sync_TestEndOnSync)
            {
                for (int i = 0; i < TestNear.ResultDataList.Count; i++)
                {
                    bool needToBreak = false;
                    // Shows a message for the first result, in list order, whose reason is one of
                    // the listed stop or fault reasons; later results are not checked.
                    switch (TestNear.ResultDataList[i].Reason)
                    {
                        case Result_Reason.Binary9_Of:
                        case Result_Reason.MaximumCurrent_Of:
                        case Result_Reason.MaximumTemperature_Of:
                        case Result_Reason.OpenCikt:
                        case Result_Reason.StopByUSer:
                        case Result_Reason.MaxCurrentInTestWire_Of_Or_DeviceOverLoad:
                        case Result_Reason.Binary_OV_Of:
                        case Result_Reason.Binray_Close_Not_Opened:
                        case Result_Reason.ExteranlFault:
                        case Result_Reason.Binary_OV_And_InternalFault:
                        case Result_Reason.Binary_Close_Not_Opened_In_PDMode:
                        case Result_Reason.Frequency_Activation_Of:
                            ShowMessage(EnumExtentions.GetDescription(TestNear.ResultDataList[i].Reason), MessageTypes.Information, MessageFormats.DetailedIcon, 5000);
                            needToBreak = true;
                            break;
                    }
                    if (needToBreak)
                        break;
                }
                fillSync = false;
                // Results are discarded, and the package list cleared, on an error, a missing or
                // exhausted package list, or a package marked stopped by a Stop reply. Otherwise
                // they are handed to RoomUseTestResults.
                if (HaveError || TestPackages == null || TestPackages.Count <= CurrentPackageNumberForPackage || TestPackages[CurrentPackageNumberForPackage].TestStopAndDoNotAnalyzeResult == true)
                {

                    TestPackages?.Clear();

                    OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_OnStopSent });
                }
                else
                {
                    RoomUseTestResults();
                }

                UpdateMeasurementViewResults();
                OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_TestEndByDevice });

                UpdateGraphVisibility();
                // Counter carry: the info index rolls into the set index and the set index into
                // the package index. With one package, one set and two infos, ending info 0 gives
                // info 1; ending info 1 gives info 2, then set 1 with info 0, then package 1 with
                // set 0, and the end branch runs. A cleared package list (Count 0) falls straight
                // through to the end branch.
                CurrentTestInfoNumberForPackage++;
                if (TestPackages == null || TestPackages.Count == 0 || CurrentTestInfoNumberForPackage >= TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList.Count)
                {
                    CurrentSetNumberForPackage++;
                    CurrentTestInfoNumberForPackage = 0;
                    if (TestPackages == null || TestPackages.Count == 0 || CurrentSetNumberForPackage >= TestPackages[CurrentPackageNumberForPackage].TestSets.Count)
                    {
                        CurrentPackageNumberForPackage++;
                        CurrentSetNumberForPackage = 0;
                        if (TestPackages == null || TestPackages.Count == 0 || CurrentPackageNumberForPackage >= TestPackages.Count)
                        {
                            // All packages are done: the cooling pause, counters and end time are
                            // reset or set, and position and device details are captured for the
                            // report.
                            this.flagPauseTestForCooling = false;
                            this.SetToZeroAllTestPackageCounter();
                            EndDateTime = DateTime.Now;
                            Longitude = "-";
                            Latitude = "-";
                            if (this.Communication.RecivePacket.SatteliteInformation != null)
                            {
                                // The 32-bit integers at byte offsets 4 and 8 are divided by
                                // 100000, so a raw 5123456 becomes 51.23456. A degree sign and the
                                // character at offset 32 or 33 follow; without satellite data both
                                // fields stay "-".
                                Longitude = ((float)BitConverter.ToInt32(this.Communication.RecivePacket.SatteliteInformation, 4) / 100000).ToString() + "° " + ((char)this.Communication.RecivePacket.SatteliteInformation[32]) + "".ToString();
                                Latitude = ((float)BitConverter.ToInt32(this.Communication.RecivePacket.SatteliteInformation, 8) / 100000).ToString() + "° " + ((char)this.Communication.RecivePacket.SatteliteInformation[33]) + "".ToString();
                            }
                            DeviceSerialTestedForReportAndSaveToFile = this.Communication.RecivePacket.DeviceSerial;
                            DeviceVersionTestedForReportAndSaveToFile = this.Communication.RecivePacket.DeviceVersion;
                            CommunicationState = CommunicationStates.TestEnd;
                            // Later actual-value calculations start after the values already
                            // collected for this run.
                            TestNear.StartIndexForCalculateActual = TestNear.AnalogActualCount();
                            EndTestPackage();
                            // When no further instrument row remains, or the template is a
                            // transformer or CVT magnetization test, the package end is reported
                            // and the method returns early. This skips the smart-delay check, the
                            // next hardware configuration and the final sync event.
                            if (CurrentRowIndexOfSelectedInstrumentRows == -1 || SelectedInstrumentRows.Count == 0 || SelectedInstrumentRows.Count <= CurrentRowIndexOfSelectedInstrumentRows || ((this as AMProSequencerController).TestTemplate.TemplateType == TestTemplateTypes.TransformerTest && (this as AMProSequencerController).TestTemplate.TransTest.TransTestType == TransformerTestTypes.Magnetization) || ((this as AMProSequencerController).TestTemplate.TemplateType == TestTemplateTypes.CVTTest && ((this as AMProSequencerController).TestTemplate.CVTtest.CVTTestType == CVTTestTypes.Magnetization_2kVStd || (this as AMProSequencerController).TestTemplate.CVTtest.CVTTestType == CVTTestTypes.Magnetization_9kVStd || (this as AMProSequencerController).TestTemplate.CVTtest.CVTTestType == CVTTestTypes.Magnetization_Custom)))
                            {
                                FlagStartCheckSerial = false;
                                OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_TestEndPackageByDevice });
                                HardwareData.ExtraSettingConfig.MaximumFanDuringTest = false;
                                return;
                            }
                        }
                    }
                }
                // Smart delay: reaching the maximum temperature pauses the test. The next
                // configuration is then held back until the cooling check at the top of the
                // running-test block sees the minimum temperature.
                if (this.Communication.AMTData.IsSmartDelay && int.Parse(this.Communication.RecivePacket.TemperatureWithoutDegreee) >= this.Communication.AMTData.MaximumTemperature)
                {
                    this.flagPauseTestForCooling = true;
                }
                // Queues the hardware configuration for the test info the counters now point to,
                // which starts the next test.
                if (IsTestRunning && !this.flagPauseTestForCooling)
                {

                    TestInfo info = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage];

                    FillSendList(new AMProSendPacket(AMProDataImplementor.GetHardwareConfigCommand(info, this.Communication.AMTData.AbsVoltage, this.Communication.AMTData.AbsCurrent, this.Communication.AMTData.Relative, -1, (CalibrationType)(-1), CalibrationVoltageCurrentAndAnalogInputIndex, CalibrationForBinaryOldCalibration)));

                }

            }

            // fillSync is still true only when this reply brought no results and no test end.
            if (fillSync)
            {
                OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_SyncByDevice });
            }
        }
    }
}
