/*
 * Temporarily masks over-voltage error bits in the active device's settings and later restores
 * them, exposes current-frame and current-repetition views used by the sequencer and graphs,
 * colors distance characteristic zones, computes deviations, and queues calibration and counter
 * commands to the connected tester. Masking and restoring share
 * oldDisable_Error_Binary_OverVoltag, which holds the prior mask or -1, so
 * Disable_Error_Binary_OverVoltage and Return_Error_Binary_OverVoltage are meant to be called as a
 * pair. Each device command first starts the sync thread and then queues its packet. Change
 * detection builds a MasterControllerRoomFile snapshot from six XML parts and compares it with a
 * stored baseline.
 */
using LorroVan.General;
using LorroVan.Room;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {
        /// <summary>
        /// Sets each requested bit of the device's over-voltage disable mask. A bit is tested by
        /// shifting and taking the remainder by 2, and a clear bit is set by adding 2 to the power
        /// of its index. Example: the mask is 5 (binary 101) and the indices are 1 and 2. Bit 1 is
        /// clear, so 2 is added and the mask becomes 7. Bit 2 is already set, so it is skipped. A
        /// repeated index is also skipped, because its bit is already set by then.
        /// </summary>
        protected void Disable_Error_Binary_OverVoltage(params int[] binaryIndexForDisableError)
        {
            // Settings are saved and pushed only when at least one bit actually changed.
            bool save = false;
            // The mask is captured before any bit is added, so Return_Error_Binary_OverVoltage can
            // restore it. The field keeps only the mask from the most recent call.
            oldDisable_Error_Binary_OverVoltag = Global.SWS.Settings.AMTDataList[Communication.DeviceIndex].Disable_Error_Binary_OverVoltage;
            for (int i = 0; i < binaryIndexForDisableError.Length; i++)
                if (((Global.SWS.Settings.AMTDataList[Communication.DeviceIndex].Disable_Error_Binary_OverVoltage) >> (binaryIndexForDisableError[i])) % 2 == 0)
                {
                    Global.SWS.Settings.AMTDataList[Communication.DeviceIndex].Disable_Error_Binary_OverVoltage += (int)Math.Pow(2, binaryIndexForDisableError[i]);
                    save = true;
                }
            if (save)
            {
                // Persist the settings first, then tell the communication layer that they changed.
                Utilities.Save(Global.SWS.Settings);
                Communication.SettingChange();
            }
            else oldDisable_Error_Binary_OverVoltag = -1;
        }

        /// <summary>
        /// Writes back the mask saved by Disable_Error_Binary_OverVoltage, then saves and pushes
        /// it. The value -1 means nothing was changed, so there is nothing to restore.
        /// </summary>
        protected void Return_Error_Binary_OverVoltage()
        {
            if (oldDisable_Error_Binary_OverVoltag != -1)
            {
                Global.SWS.Settings.AMTDataList[Communication.DeviceIndex].Disable_Error_Binary_OverVoltage = oldDisable_Error_Binary_OverVoltag;
                Utilities.Save(Global.SWS.Settings);
                Communication.SettingChange();
            }
            // Clearing the saved mask means a second call does not write the old mask again.
            oldDisable_Error_Binary_OverVoltag = -1;
        }
        
        /// <summary>
        /// Leaves the sync thread. It zeroes the start wait time, stops the sync timer, releases
        /// communication, stamps the stop-send time and moves the state to StopTest. It then
        /// disables the VDC output and raises the stop-sent controller event.
        /// </summary>
        private void ExitFromSyncThread()
        {
            Time_ForWaitForStatrt = 0;
            RunSyncThreadTimer = false;
            Communication.GiveBack();
            this.Time_SendStartTest_ToSendList = DateTime.Now;
            CommunicationState = CommunicationStates.StopTest;
            DisableVDC();
            FillExternalEventList(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.f01_Abstract_OnStopSent });
        }

        /// <summary>
        /// Checks trip-monitor bits for auto up/down, but only on Sequencer controllers and only
        /// for Normal frames. The trip monitor value is narrowed to a byte.
        /// </summary>
        private void CheckBinaryForAutoUpAutoDownInSequencer(TestResultData data)
        {
            _Frame frame = TestNear.FrameList[data.FrameNumber];
            if (Type == ControllerRoomTypes.Sequencer && frame.Type == FrameType.Normal)
            {
                CheckBinaryForAutoUpAutoDown((byte)data.TripMonitor, frame, true);
            }
        }
    
        public int CurrentFrameIndex {
            get;
            set;
        }
        /// <summary>
        /// Clamps CurrentFrameIndex into the frame list's range and stores the clamped value back
        /// before indexing. Example: with 3 frames and an index of 5, the index becomes 2. An index
        /// of -4 becomes 0.
        /// </summary>
        public _Frame CurrentFrame
        {
            get 
            {
                if (CurrentFrameIndex >= TestNear.FrameList.Count)
                    CurrentFrameIndex = TestNear.FrameList.Count - 1;
                if(CurrentFrameIndex < 0)
                    CurrentFrameIndex = 0;
                return TestNear.FrameList[CurrentFrameIndex]; 
            }
        }

        /// <summary>
        /// True only for Sequencer controllers. A distance-relay test set always qualifies. Any
        /// other initial type is cast to AMProSequencerController, and its stateType must be
        /// CurrentState.
        /// </summary>
        public bool StateTypeIsCurrentState
        {
            get
            {
                return (Type == ControllerRoomTypes.Sequencer) && ((InitialControllerType == InitialControllerTypes.DistanceRelayTestSet) || ((this as AMProSequencer.AMProSequencerController).stateType == LorroVan.AMProSequencer.StateType.CurrentState));
            }
        }
        /// <summary>
        /// Reads CurrentFrame, so it can also clamp CurrentFrameIndex as a side effect.
        /// </summary>
        public bool CurrentFrameIsTransient
        {
            get
            {
                return (Type == ControllerRoomTypes.Sequencer) && (CurrentFrame.Type == FrameType.Transient);
            }
        }


        
        public bool CurrentFrameIsTransientAndStateTypeIsCurrentState
        {
            get
            {
                return StateTypeIsCurrentState && CurrentFrameIsTransient;
            }
        }

       public List<TestResultData> CurrentResultList
        {
            get 
            {
                return TestNear.ResultDataList;
            }
        }

        /// <summary>
        /// Returns the results of the current repetition, or a new empty list when there are no
        /// results. A Sequencer takes the repetition from its CurrentRepNumber. Other types use the
        /// last result's RepetitionNumber. If that number is 10000 or more and an earlier result
        /// exists, the second-to-last result's number is used instead. Example: the last two
        /// repetitions are 3 and 10000, so the list is filtered for repetition 3.
        /// </summary>
        public List<TestResultData> CurrentResultListForThisRepeation
       {
           get 
           {
               if (CurrentResultList.Count > 0)
               {
                   int repNumber = 0;
                   if (Type == ControllerRoomTypes.Sequencer)
                       repNumber = (this as AMProSequencer.AMProSequencerController).CurrentRepNumber;
                   else
                   {
                       repNumber = CurrentResultList.Last().RepetitionNumber;
                       if (repNumber >= 10000 && CurrentResultList.Count > 1)
                           repNumber = CurrentResultList[CurrentResultList.Count - 2].RepetitionNumber;
                   }
                   return CurrentResultList.FindAll(r => r.RepetitionNumber == repNumber);
               }
               return new List<TestResultData>();               
           }
       }

       public double StartTimeForCurrentState
       {
           get;
           set;
       }
       public double TotalTimeResult
       {
           get;
           set;
       }
       public double TotalTimeActual
       {
           get;
           set;
       }

       public double PrefTime
       {
           get;
           set;
       }
       public SignalProperty SignalProperty 
       {
           get;
           set;
       }

       public List<double> ValueForTransientForDatatable
       {
           get;
           set;
       }

       /// <summary>
       /// RMS display is never used on a guided test set. Otherwise it follows the signal view
       /// setting.
       /// </summary>
       public bool IsRMS
       {
           get 
           {
               return InitialControllerType != InitialControllerTypes.GuidedTestSet && SignalViewData.RMS;
           }
       }

        /// <summary>
        /// A stored value of -1 means no override is set, so the view's own point count is used.
        /// </summary>
        public int NumberOfPointInGraph
        {
            get
            {
                if (numberOfPointInGraph == -1)
                    return SignalViewData.NumberOfPointInGraph;
                else
                    return numberOfPointInGraph;
            }
            set
            {
                numberOfPointInGraph = value;
            }
        }

        protected virtual void InitVectorViewSaveLoad()
        {
            VectorViewData = new VectorViewsData();
        }

        /// <summary>
        /// Brings the controller and the current frame onto the same characteristic view data. A
        /// Sequencer adopts the frame's data, and other types push their own data into the frame.
        /// Both must be non-null, differ, and the index must not be -1. CalcUpdaters runs in every
        /// case.
        /// </summary>
        public virtual void InitImpedanceViewCurveList()
        {
            if (CharacteristicViewData != null && CurrentFrameIndex != -1)
            {
                if (TestNear != null && TestNear.FrameList[CurrentFrameIndex].CharacteristicViewData != null && 
                    CharacteristicViewData != TestNear.FrameList[CurrentFrameIndex].CharacteristicViewData)
                {
                    if (Type == ControllerRoomTypes.Sequencer)
                        CharacteristicViewData = TestNear.FrameList[CurrentFrameIndex].CharacteristicViewData;
                    else
                        TestNear.FrameList[CurrentFrameIndex].CharacteristicViewData = CharacteristicViewData;
                }
            }
            CalcUpdaters();
        }

        /// <summary>
        /// An insertAt of -1, or any value beyond the curve count, appends the curve. Otherwise the
        /// curve is inserted at that position, where the curve count itself is a valid position.
        /// Anti-aliasing is then turned on for both the line and its symbol.
        /// </summary>
        protected void CharacteristicViewCurveListAddAndAntiAlias(LineItem lineItem, int insertAt = -1)
        {
            if (insertAt == -1 || insertAt > GraphCurveList.Count)
                GraphCurveList.Add(lineItem);
            else
                GraphCurveList.Insert(insertAt, lineItem);
            //  Antialias
            lineItem.Line.IsAntiAlias = true;
            lineItem.Symbol.IsAntiAlias = true;
        }
        /// <summary>
        /// Runs only for Distance and Sequencer controllers, over enabled zones only. A zone is
        /// visible when it is active and matches the fault type, where a fault type of -1 accepts
        /// all zones. Its line color is chosen by zone type, and an unknown type raises an
        /// internal-error warning. Tolerance curves take the tolerance color. They are shown only
        /// when their zone is visible and tolerance display is on. Report output reads the report
        /// form's setting for this, and the screen reads the view setting.
        /// </summary>
        public void UpdateCharacteristicColors()
        {
            if (Type == ControllerRoomTypes.Distance || Type == ControllerRoomTypes.Sequencer)
            {
                _Zones zones = RioData.Distance.ProtectionDevice.Zones;
                for (int i = 0; i < zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                {
                    if (zones[i, CollectionIndexerOption.OnlyEnabledItems].Enabled)
                    {
                        zones[i, CollectionIndexerOption.OnlyEnabledItems].Visible = zones[i, CollectionIndexerOption.OnlyEnabledItems].ZoneActive && (FaultType == -1 || zones[i, CollectionIndexerOption.OnlyEnabledItems].BelongsToFaultType(FaultType));
                        switch (zones[i, CollectionIndexerOption.OnlyEnabledItems].ZoneType)
                        {
                            case DistanceZoneTypes.TRIPPING: zones[i, CollectionIndexerOption.OnlyEnabledItems].Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_Tripping;
                                break;
                            case DistanceZoneTypes.STARTING: zones[i, CollectionIndexerOption.OnlyEnabledItems].Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_Starting;
                                break;
                            case DistanceZoneTypes.EXTENDED: zones[i, CollectionIndexerOption.OnlyEnabledItems].Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_Extended;
                                break;
                            case DistanceZoneTypes.NONTRIPPING: zones[i, CollectionIndexerOption.OnlyEnabledItems].Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_NonTripping;
                                break;
                            default: CursorForbidden(ForbiddenText.f0909_Characteristicxbbc_InternalError, MessageTypes.Warning, MessageFormats.FormatError, 0x3E345, "");
                                break;
                        }
                        foreach (ShapeElement elemnt in zones[i, CollectionIndexerOption.OnlyEnabledItems].TolElementList)
                        {
                            elemnt.LineItem.IsVisible = zones[i, CollectionIndexerOption.OnlyEnabledItems].Visible && (ForReport ? ReportSettings.ReportForm.ShowTolerance : CharacteristicViewData.ImpShow_Curve_Tolerance);
                            elemnt.LineItem.Color = CharacteristicViewData.ImpColor_Tolerance;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each of these three setters writes both the instance flag and the matching GlobalSetting
        /// flag, so both stay equal.
        /// </summary>
        public void RelativeAbsolute(bool isRelative)
        {
            IsRelative = isRelative;
            GlobalSetting.IsRelative = isRelative;
        }

        public void PrimarySecondary( bool isPrimary)
        {
            IsPrimary = isPrimary;
            GlobalSetting.IsPrimary = isPrimary;
        }

        public void TimeCycle(bool isCycle)
        {
            IsCycleBased = isCycle;
            GlobalSetting.IsCycleBased = isCycle;
        }

        /// <summary>
        /// Empty hook for derived controllers to react to a fault-type change.
        /// </summary>
        public virtual void FaultTypeChange(int faultType)
        {
        }

        /// <summary>
        /// Writes into Dev the percentage deviation of ActValue from NominalValue, with one
        /// decimal. Example: a nominal of 50 and an actual of 51 give (51 - 50) / 50 * 100 = 2.0. A
        /// nominal of 0 would divide by zero, so the plain difference is used instead, shown with
        /// three decimals.
        /// </summary>
        public void CalculateDev(double NominalValue, double ActValue, Content Dev)
        {
            if (NominalValue != 0)
            {
                Dev.Value = ((ActValue - NominalValue) / NominalValue) * 100;
                Dev.FormatType = FormatTypes.FixedPoint1AddSpace;
            }
            else
            {
                Dev.Value = ActValue - NominalValue;
                Dev.FormatType = FormatTypes.FixedPoint3AddSpace;
            }
        }

        /// <summary>
        /// Works on frame 0 only. It collects twelve frequency contents and ten phase contents,
        /// then reaches the Ib2 and Ib3 phases directly.
        /// </summary>
        private void ResetFrequencyToValue(_Test test, double freq)
        {
            Content Va1_Frequency = test.FrameList[0].FragMain.Va1_Frequency;
            Content Va2_Frequency = test.FrameList[0].FragMain.Va2_Frequency;
            Content Va3_Frequency = test.FrameList[0].FragMain.Va3_Frequency;
            Content Vb1_Frequency = test.FrameList[0].FragMain.Vb1_Frequency;
            Content Vb2_Frequency = test.FrameList[0].FragMain.Vb2_Frequency;
            Content Vb3_Frequency = test.FrameList[0].FragMain.Vb3_Frequency;
            Content Ia1_Frequency = test.FrameList[0].FragMain.Ia1_Frequency;
            Content Ia2_Frequency = test.FrameList[0].FragMain.Ia2_Frequency;
            Content Ia3_Frequency = test.FrameList[0].FragMain.Ia3_Frequency;
            Content Ib1_Frequency = test.FrameList[0].FragMain.Ib1_Frequency;
            Content Ib2_Frequency = test.FrameList[0].FragMain.Ib2_Frequency;
            Content Ib3_Frequency = test.FrameList[0].FragMain.Ib3_Frequency;

            Content Va1_phase = test.FrameList[0].FragMain.Va1_Phase;
            Content Va2_phase = test.FrameList[0].FragMain.Va2_Phase;
            Content Va3_phase = test.FrameList[0].FragMain.Va3_Phase;
            Content Vb1_phase = test.FrameList[0].FragMain.Vb1_Phase;
            Content Vb2_phase = test.FrameList[0].FragMain.Vb2_Phase;
            Content Vb3_phase = test.FrameList[0].FragMain.Vb3_Phase;
            Content Ia1_phase = test.FrameList[0].FragMain.Ia1_Phase;
            Content Ia2_phase = test.FrameList[0].FragMain.Ia2_Phase;
            Content Ia3_phase = test.FrameList[0].FragMain.Ia3_Phase;
            Content Ib1_phase = test.FrameList[0].FragMain.Ib1_Phase;

            // The chained assignment evaluates from right to left, so freq ends up in every one of
            // the twenty-four listed Value properties.
            test.FrameList[0].FragMain.Ib2_Phase.Value = test.FrameList[0].FragMain.Ib3_Phase.Value = Va1_Frequency.Value = Va2_Frequency.Value = Va3_Frequency.Value = Vb1_Frequency.Value = Vb2_Frequency.Value = Vb3_Frequency.Value = Ia1_Frequency.Value = Ia2_Frequency.Value = Ia3_Frequency.Value = Ib1_Frequency.Value = Ib2_Frequency.Value = Ib3_Frequency.Value = Va1_phase.Value = Va2_phase.Value = Va3_phase.Value = Vb1_phase.Value = Vb2_phase.Value = Vb3_phase.Value = Ia1_phase.Value = Ia2_phase.Value = Ia3_phase.Value = Ib1_phase.Value = freq;
        }

        /// <summary>
        /// Rebuilds the final test info from the current test and fragments, using the device data,
        /// sample rate and winding relay flag.
        /// </summary>
        public virtual void CalculateFinalInfoInLoad()
        {
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        /// <summary>
        /// Empty hook that derived controllers fill to apply raw calibration words.
        /// </summary>
        public virtual void LoadCalibrationData(int[] data)
        {
        }

        /// <summary>
        /// Does nothing when disconnected. Otherwise it starts the sync thread before queuing the
        /// upload packet built from the calibration contents.
        /// </summary>
        protected void UploadCalibration(List<Content> data)
        {
            if (Communication.IsConnected)
            {
                RunSyncThread();
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetCalibrationUploadCommand(data)));
            }
        }

        /// <summary>
        /// Same as the Content overload, but builds the upload packet from plain doubles.
        /// </summary>
        protected void UploadCalibration(List<double> data)
        {
            if (Communication.IsConnected)
            {
                RunSyncThread();
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetCalibrationUploadCommand(data)));
            }
        }

        /// <summary>
        /// Queues a request for the calibration data, after starting the sync thread, and only
        /// while connected.
        /// </summary>
        public void DownloadCalibration()
        {
            if (Communication.IsConnected)
            {
                RunSyncThread();
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetCalibrationDownloadComand()));
            }
        }

        /// <summary>
        /// The data argument is passed unchanged into the erase command.
        /// </summary>
        public void EraseCalibData(int data)
        {
            if (Communication.IsConnected)
            {
                RunSyncThread();
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetCalibrationEraseComand(data)));
            }
        }

        /// <summary>
        /// Unlike the calibration commands, this one requires the device to be connected and also
        /// not busy.
        /// </summary>
        public void ClearCounterOvercurrent()
        {
            if (Communication.IsConnectedAndNotBusy)
            {
                RunSyncThread();
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetClearCounterErrorOvercurrentCommand()));
            }
        }

        /// <summary>
        /// Builds a snapshot of six XML parts and compares it with OldRoomFile. The writeToFile
        /// flag is passed through to that comparison.
        /// </summary>
        public override Boolean IsChanged(Boolean writeToFile = false)
        {
            MasterControllerRoomFile newFile = new MasterControllerRoomFile(GetXml(false), GetXmlAnalogActualValue(false), XRioData.XRio.GetXml(true), HardwareData.GetXml(false), ReportSettings.ReportForm.GetXml(false), GetXmlXRioBlockReportItems());
            return OldRoomFile.IsChanged(newFile, writeToFile);
        }

        /// <summary>
        /// Same snapshot as IsChanged, but compared against the auto-save baseline.
        /// </summary>
        public override Boolean IsAutoSaveChanged(Boolean writeToFile = false)
        {
            MasterControllerRoomFile newFile = new MasterControllerRoomFile(GetXml(false), GetXmlAnalogActualValue(false), XRioData.XRio.GetXml(true), HardwareData.GetXml(false), ReportSettings.ReportForm.GetXml(false), GetXmlXRioBlockReportItems());
            return OldRoomFileAutoSave.IsChanged(newFile, writeToFile);
        }

        /// <summary>
        /// Records the same six XML parts as the new baseline that IsChanged compares against.
        /// </summary>
        public override void SetOldRoomFile()
        {
            OldRoomFile.Set(XRioData.XRio.GetXml(true), HardwareData.GetXml(false), ReportSettings.ReportForm.GetXml(false), GetXml(false), GetXmlAnalogActualValue(false), GetXmlXRioBlockReportItems());
        }

        /// <summary>
        /// Calibration mode selection, kept here with no logic of its own.
        /// </summary>
        public CalibrationMode NewOldTypeForCalibration { get; set; }
    }
}
