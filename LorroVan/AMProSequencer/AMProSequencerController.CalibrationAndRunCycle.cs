/*
 * Builds, validates and runs sequencer tests on the tester, and handles the hardware's
 * acknowledgements while a test runs. The calibration entry point resets the hardware and
 * signal-view settings and routes one output to binary inputs. It writes the amplitude and
 * frequency into frame 0's main frag, builds FinalTestInfo, sets up the diagrams and then calls
 * StartTest. RoomGetReadyToStart checks the frames, seeds each quick frame's ChangeFrameInfoes
 * list, saves each ramp frame's FragMain into FragCopy and queues one TestPackage.
 * RoomChangeFrameAck compares each quick acknowledgement with the last entry of that list, then
 * fills the hold data and recomputes Block_Quick_Stuff through CheckBinaryForAutoUpAutoDown.
 * RoomClearResults empties those lists and copies FragCopy back into FragMain, so it undoes what a
 * run changed before the next preparation seeds the lists again.
 */
namespace LorroVan.AMProSequencer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using LorroVan.General;
    using LorroVan.Master;
    using QuareLia;
    using QuareLia.DataManager;
    using static QuareLia.DataManager.Trigger;
    using QuareLia.Arithmetic;
    using QuareLia.ComponentModel;

    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Sets up frame 0 as a single calibration step and starts it at once. tm is used as the
        /// amplitude of the chosen channel, as the base of every diagram's Y range and, for
        /// binary-input calibration, to pick the contact type and threshold. fm is only ever used
        /// as a frequency. With the default calibrationSignalForCalibration of -1, the signal
        /// switch below matches no case and sets no link value.
        /// </summary>
        public void CreateNewTestForCalibrationAndStartTest(CalibrationType calibrationType, int rowIndex, double tm, double fm, int calibrationSignalForCalibration = -1)
        {
            // Both resets come before any assignment, so the routing and view flags written below
            // are laid over reset settings and are not wiped by them.
            this.HardwareData.ResetToDefault();
            this.SignalViewData.ResetToDefault();
            this.CalibrationSignalForCalibration = calibrationSignalForCalibration;
            this.CalibrationTypeForCalibration = calibrationType;
            // Frequency linking is switched off before the per-channel Frequency values are
            // written further down.
            this.TestNear.FrameList[0].FragMain.IsLinkFrequency = false;
            switch (calibrationType)
            {
               
            case CalibrationType.CalibrationAnalog:
                // rowIndex 0 to 5 selects voltage slot rowIndex with target
                // (AnalogOutputV)(rowIndex + 1). Higher rows select current slot rowIndex − 6 with
                // target (AnalogOutputI)(rowIndex − 5). For example, rowIndex 8 gives current slot
                // 2 and target (AnalogOutputI)3.
                if (rowIndex <= 5)
                {
                    this.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Amplitude;
                    this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[rowIndex].Target = (AnalogOutputV)(1 + rowIndex);
                    this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[rowIndex].Label = EnumExtentions.GetDescription((AnalogOutputV)(1 + rowIndex), 0);
                }
                else
                {
                    this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Amplitude;
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[rowIndex - 6].Target = (AnalogOutputI)(1 + rowIndex - 6);
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[rowIndex - 6].Label = EnumExtentions.GetDescription((AnalogOutputI)(1 + rowIndex - 6), 0);
                }

                // For every analog row, contact slot 0 is routed to BI_2. Its type and threshold
                // switch on the same rowIndex <= 5 test that chose voltage or current above.
                this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.BI_2;
                this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = EnumExtentions.GetDescription(BinaryInputContactTargets.BI_2, 0);
                this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = rowIndex <= 5 ? BinaryInputContactTypes.NDC : BinaryInputContactTypes.PDC;
                this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = rowIndex <= 5 ? 188 : 4.5;
                this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Logic_1;
                this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;

                // Reads the value just stored from the parameter. Only the listed signal numbers
                // set BinaryLinkeSerial, each to one binary output target stored as an int. Any
                // other number leaves it as it was.
                switch (CalibrationSignalForCalibration)
                {
                    case 7: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS5; break;
                    case 11: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS6; break;
                    case 23: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS7; break;
                    case 27: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS8; break;
                    case 31: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS9; break;
                    case 35: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS10; break;
                    case 39: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS11; break;
                    case 43: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS12; break;
                    case 47: TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (int)BinaryOutputTargets.SS13; break;
                }

                this.TestNear.FrameList[0].DisableErrorOther = true;
                // rowIndex is cast to the row-name enum, and only the matching channel of frame
                // 0's main frag gets amplitude tm, phase 0 and frequency fm. An index with no
                // matching case writes no channel values, although the routing above has already
                // been set.
                switch ((DtblCalibrationAnalogOutputRowNames)rowIndex)
                {
                    case DtblCalibrationAnalogOutputRowNames.Vl1a:
                        this.TestNear.FrameList[0].FragMain.Va1_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Va1_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Va1_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Vl2a:
                        this.TestNear.FrameList[0].FragMain.Va2_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Va2_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Va2_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Vl3a:
                        this.TestNear.FrameList[0].FragMain.Va3_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Va3_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Va3_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Vl1b:
                        this.TestNear.FrameList[0].FragMain.Vb1_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Vb1_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Vb1_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Vl2b:
                        this.TestNear.FrameList[0].FragMain.Vb2_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Vb2_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Vb2_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Vl3b:
                        this.TestNear.FrameList[0].FragMain.Vb3_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Vb3_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Vb3_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Il1:
                        this.TestNear.FrameList[0].FragMain.Ia1_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Ia1_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Ia1_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Il2:
                        this.TestNear.FrameList[0].FragMain.Ia2_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Ia2_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Ia2_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Il3:
                        this.TestNear.FrameList[0].FragMain.Ia3_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Ia3_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Ia3_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Il4:
                        this.TestNear.FrameList[0].FragMain.Ib1_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Ib1_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Ib1_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Il5:
                        this.TestNear.FrameList[0].FragMain.Ib2_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Ib2_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Ib2_Frequency.Value = fm;
                        break;
                    case DtblCalibrationAnalogOutputRowNames.Il6:
                        this.TestNear.FrameList[0].FragMain.Ib3_Amplitude.Value = tm;
                        this.TestNear.FrameList[0].FragMain.Ib3_Phase.Value = 0;
                        this.TestNear.FrameList[0].FragMain.Ib3_Frequency.Value = fm;
                        break;
                }
                break;

            // Binary-input calibration always drives VA_1 with tm. It routes contact slots 0 up to
            // CountCalibrationBinaryInputColumns − 2 to targets 1 upward, so a count of 11 covers
            // slots 0 to 9 with targets 1 to 10.
            case CalibrationType.CalibrationBinaryInputs:
                this.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Amplitude;
                this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VA_1;
                this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = EnumExtentions.GetDescription(AnalogOutputV.VA_1, 0);
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    this.HardwareData.BinaryInputConfig.ContactDataList[i].Target = (BinaryInputContactTargets)(i + 1);
                    this.HardwareData.BinaryInputConfig.ContactDataList[i].Label = EnumExtentions.GetDescription((BinaryInputContactTargets)(i + 1), 0);
                    // The comparisons use exact double equality. tm of exactly 50 gives NDC with
                    // threshold 188, exactly 20 gives NDC2 with threshold 30, and any other value,
                    // 50.5 for instance, gives PDC with threshold 4.5.
                    this.HardwareData.BinaryInputConfig.ContactDataList[i].Type = tm == 50 ? BinaryInputContactTypes.NDC : tm == 20 ? BinaryInputContactTypes.NDC2 : BinaryInputContactTypes.PDC;
                    this.HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = tm == 50 ? 188 : tm == 20 ? 30 : 4.5;
                    this.HardwareData.BinaryInputConfig.ContactDataList[i].ShowResult = false;
                    this.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.Logic_1;

                    // Each routed contact is marked for display in diagram slot 0, at the same
                    // index as its contact slot.
                    this.SignalViewData.ShowActualSignalsInDiagrams[0].BinaryInput[i] = true;
                }
                this.TestNear.FrameList[0].FragMain.Va1_Amplitude.Value = tm;
                this.TestNear.FrameList[0].FragMain.Va1_Phase.Value = 0;
                this.TestNear.FrameList[0].FragMain.Va1_Frequency.Value = fm;

                // The same tm test chooses the link value: 23 for 50 or 20, and 22 for anything
                // else.
                this.TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = tm == 50 ? 23 : tm == 20 ? 23 : 22;
                break;

            // rowIndex 2 drives current output IA_1, watches BI_9 in slot 8 and links 38. Every
            // other rowIndex drives voltage output VA_1, watches BI_10 in slot 9 and links 39.
            case CalibrationType.CalibrationAnalogCurrent:
                if (rowIndex == 2)
                {
                    this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Amplitude;
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IA_1;
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = EnumExtentions.GetDescription(AnalogOutputI.IA_1, 0);

                    this.HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.BI_9;
                    this.HardwareData.BinaryInputConfig.ContactDataList[8].Label = EnumExtentions.GetDescription(BinaryInputContactTargets.BI_9, 0);
                    this.HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Logic_1;

                    this.TestNear.FrameList[0].FragMain.Ia1_Amplitude.Value = tm;
                    this.TestNear.FrameList[0].FragMain.Ia1_Phase.Value = 0;
                    this.TestNear.FrameList[0].FragMain.Ia1_Frequency.Value = fm;
                    this.TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 38;

                    this.SignalViewData.ShowActualSignalsInDiagrams[8].BinaryInput[8] = true;
                }
                else
                {
                    this.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Amplitude;
                    this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VA_1;
                    this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = EnumExtentions.GetDescription(AnalogOutputV.VA_1, 0);

                    this.HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.BI_10;
                    this.HardwareData.BinaryInputConfig.ContactDataList[9].Label = EnumExtentions.GetDescription(BinaryInputContactTargets.BI_10, 0);
                    this.HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Logic_1;

                    this.SignalViewData.ShowActualSignalsInDiagrams[9].BinaryInput[9] = true;

                    this.TestNear.FrameList[0].FragMain.Va1_Amplitude.Value = tm;
                    this.TestNear.FrameList[0].FragMain.Va1_Phase.Value = 0;
                    this.TestNear.FrameList[0].FragMain.Va1_Frequency.Value = fm;
                    this.TestNear.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 39;
                }
                break;
            }

            // Runs after every ChannelsForDTBL target in the chosen branch has been assigned, so
            // the channel update sees the final routing.
            this.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

            this.HardwareData.ShowActualValue = true;

            // Frame 0 ends on a timeout. The value is 30 for current and binary-input calibration
            // and 100 for analog calibration.
            this.TestNear.FrameList[0].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;

            if (calibrationType == CalibrationType.CalibrationAnalogCurrent || calibrationType == CalibrationType.CalibrationBinaryInputs)
            {
                this.TestNear.FrameList[0].TriggerSetting.TimeOut.Value = 30;
            }
            else
            {
                this.TestNear.FrameList[0].TriggerSetting.TimeOut.Value = 100;
            }

            // The frame hardware update has to run before TestInfo is built, so the new
            // FinalTestInfo is made from the updated frames.
            this.TestNear.UpdateFramesHardwareChange();
            this.FinalTestInfo = new TestInfo(this.TestNear, this.FragNew, this.FragDelta, this.FragFinal, this.Type, this.Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);

            // The view is validated before the visibility switch, so the diagram flags set next
            // are the last ones written before StartTest.
            this.ValidationSignalViewData();
            switch (calibrationType)
            {
                // Analog rows pick a diagram in groups of three: 0–2 v123a, 3–5 v123b, 6–8 i123
                // and 9–11 i456. rowIndex 7, for instance, shows i123. A row above 11 adds no
                // channel diagram, but CalSecRecv and binary input 0 are still shown.
                case CalibrationType.CalibrationAnalog:
                    if (rowIndex <= 2)
                    {
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.v123a].Visibility = true;
                    }
                    else if (rowIndex <= 5)
                    {
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.v123b].Visibility = true;
                    }
                    else if (rowIndex <= 8)
                    {
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.i123].Visibility = true;
                    }
                    else if (rowIndex <= 11)
                    {
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.i456].Visibility = true;
                    }
                    this.SignalViewData.ZedgraphData[SignalViewDiagrams.CalSecRecv].Visibility = true;
                    this.SignalViewData.ShowActualSignalsInDiagrams[0].BinaryInput[0] = true;
                    break;

                case CalibrationType.CalibrationBinaryInputs:
                    this.SignalViewData.ZedgraphData[SignalViewDiagrams.v123a].Visibility = true;
                    this.SignalViewData.ZedgraphData[SignalViewDiagrams.CalSecRecv].Visibility = true;
                    break;

                case CalibrationType.CalibrationAnalogCurrent:
                    if (rowIndex == 2)
                    {
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.i123].Visibility = true;
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.CalibrationAnalogI123RMSbyCirclsec].Visibility = true;
                    }
                    else
                    {
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.v123a].Visibility = true;
                        this.SignalViewData.ZedgraphData[SignalViewDiagrams.CalibrationAnalogV123RMSbyCirclsec].Visibility = true;
                    }
                    break;
            }

            // The view live-scrolls a 0 to 0.3 window showing 5 periods, with full optimisation
            // switched off.
            this.SignalViewData.OptimizeAll = false;
            this.SignalViewData.LiveScroll = true;
            this.SignalViewData.Tmin = 0;
            this.SignalViewData.Tmax = 0.3;
            this.SignalViewData.NumberOfPeriod = 5;
            // Every diagram gets the same symmetric range, not only the visible ones. The range is
            // ±tm·1.41·1.1, so tm = 100 gives −155.1 to 155.1.
            for (int i = 0; i < this.SignalViewData.ZedgraphData.Count(); i++)
            {
                this.SignalViewData.ZedgraphData[i].Ymin = -tm * 1.41 * 1.1;
                this.SignalViewData.ZedgraphData[i].Ymax = tm * 1.41 * 1.1;
            }

            // Set after all the configuration above, as the last step before StartTest.
            this.HardwareData.OffAllRelayAndOpto = true;
            this.StartTest();
        }

        /// <summary>
        /// Handles a change-frame acknowledgement from the hardware. It acts only while a test
        /// runs, results exist, and the frame of the last result is a quick frame. The echoed frag data is
        /// checked first; a mismatch stops the test before any hold or trip processing.
        /// </summary>
        protected override void RoomChangeFrameAck(int changeTime, int[] ChangeFrame_FragInfoData, byte ChangeFrame_TripStatus)
        {
            if (this.IsTestRunning)
            {
                if (this.TestNear.ResultDataList.Count > 0)
                {
                    // The acknowledged frame is taken to be the frame of the newest result, so an
                    // acknowledgement that arrives while a non-quick frame is current is ignored.
                    if (this.TestNear.FrameList[this.TestNear.ResultDataList.Last().FrameNumber].Type == FrameType.Quick)
                    {
                        bool isIncorrect = false;
                        _Frame frame = this.TestNear.FrameList[this.TestNear.ResultDataList.Last().FrameNumber];
                        // A quick acknowledgement with no pending change-frame info has nothing to
                        // match against, so it is treated as bad data and stops the test.
                        if (frame.ChangeFrameInfoes.Count == 0)
                        {
                            isIncorrect = true;
                        }
                        else
                        {
                            // changeTime is stored on the latest info before the comparison, so it
                            // stays stored even when the comparison fails and the test stops.
                            frame.ChangeFrameInfoes.Last().TimeOut = changeTime;
                            FrameInfo frameInfo = frame.ChangeFrameInfoes.Last();
                            // Only frag infos whose first Bin is below 16 are checked against the
                            // echo; the same test further down decides whether the data is held.
                            if (frame.ChangeFrameInfoes.Last().FragInfoList[0].Bin < 16)
                            {
                                // The flat echo array is read as blocks of AnalogOtherChannelCount
                                // × 3 ints per frag, with three consecutive values per channel.
                                // With a count of 6, i = 20 gives frag 1 (20 / 18), value 2 (20 %
                                // 3) and channel 0 ((20 / 3) % 6). The loop ends at the first
                                // mismatch.
                                for (int i = 0; i < ChangeFrame_FragInfoData.Count() && isIncorrect == false; i++)
                                {
                                    int indexFrag = i / (Constants.AnalogOtherChannelCount * 3);
                                    int indexValue = i % 3;
                                    int indexChannel = (i / 3) % Constants.AnalogOtherChannelCount;
                                    // Phase entries are converted with GetMiliP and all other
                                    // entries with GetMili, and each is compared with the echoed
                                    // int by exact equality.
                                    if (indexValue == (int)DataTableIndexResultDataList.Phase)
                                    {
                                        isIncorrect = (Mathematics.GetMiliP(frameInfo.FragInfoList[indexFrag].TableOutput[indexValue][indexChannel]) != ChangeFrame_FragInfoData[i]);
                                    }
                                    else
                                    {
                                        isIncorrect = (Mathematics.GetMili(frameInfo.FragInfoList[indexFrag].TableOutput[indexValue][indexChannel]) != ChangeFrame_FragInfoData[i]);
                                    }
                                }
                            }
                        }

                        // The test is stopped before the message box is raised. The return skips
                        // the hold, binary and event steps below.
                        if (isIncorrect)
                        {
                            this.StopTest();
                            this.OnControllerShowMessageBox(new OnControllerShowMessageEventArgs
                            {
                                Message = "Error in received data.",
                                Caption = "",
                                MessageBoxButtons = AMPro_MessageBoxButtons.OK,
                                MessageBoxIcon = AMPro_MessageBoxIcon.Error
                            });
                            return;
                        }

                        // A zero change time drops the latest change-frame info, but never the one
                        // seeded at the start, so the Bin test below always has a Last() to read.
                        if (changeTime == 0 && frame.ChangeFrameInfoes.Count > 1)
                        {
                            frame.ChangeFrameInfoes.Remove(frame.ChangeFrameInfoes.Last());
                        }

                        // After any removal above, the hold is filled from whichever info is now
                        // last, which is the previous one when the latest was dropped.
                        if (frame.ChangeFrameInfoes.Last().FragInfoList[0].Bin < 16)
                        {
                            this.PutDataInHold(frame, frame.ChangeFrameInfoes.Last());
                        }

                        // onlyCheckForAuto is false here, so Block_Quick_Stuff is first reset to
                        // None and then worked out again from this trip status.
                        this.CheckBinaryForAutoUpAutoDown(ChangeFrame_TripStatus, frame, false);
                        // The event is raised only after the echo check, the hold update and the
                        // block update have all finished.
                        this.FillExternalEventList(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.f01_Abstract_RecieveQuickAckAndReleaseDetailView });
                    }
                }
            }
        }

        /// <summary>
        /// Sets Block_Quick_Stuff to AutoWithQuick when the trip-status byte satisfies the frame's
        /// quick trigger. With onlyCheckForAuto false the block is reset to None first. With it
        /// true, any block already set is kept and nothing is evaluated. Evaluation also needs
        /// TimerAutoForQuick. Under AND, if every contact is disabled the result stays true and the
        /// block is set. Under OR, if no contact matches it stays false and the block is left
        /// unchanged.
        /// </summary>
        protected override void CheckBinaryForAutoUpAutoDown(byte ChangeFrame_TripStatus, QuareLia.DataManager._Frame frame, bool onlyCheckForAuto)
        {
            bool one = true;
            if (!onlyCheckForAuto)
            {
                this.Block_Quick_Stuff = BlockQuickTypes.None;
            }

            if (this.TimerAutoForQuick && this.Block_Quick_Stuff == BlockQuickTypes.None)
            {
                // Under AND logic the block holds unless a used contact below does not match; under
                // OR logic any matching contact sets it.
                bool isSelectedBinaryInContact = frame.TriggerSettingForQuick.Logic == TriggerLogics.And;
                // A BitArray built from one byte yields 8 bits, least significant first. Contact
                // index n reads bit n, so 0x05 gives _1 for contacts 0 and 2 and _0 for the rest.
                // BinaryInputCount therefore cannot go above 8 without the index running off this
                // array.
                TriggerConditions[] BinaryTriggerInContacts = new BitArray(new byte[] { ChangeFrame_TripStatus }).Cast<bool>().Select(bit => (bit) ? TriggerConditions._1 : TriggerConditions._0).ToArray();

                for (int index = 0; index < Constants.BinaryInputCount; index++)
                {
                    // Disabled contacts are skipped under both logics. Under AND, a mismatching _X
                    // condition does not clear the result; only a mismatching _0 or _1 does.
                    if (frame.TriggerSettingForQuick.Conditions[index] != TriggerConditions.Disable)
                    {
                        if (frame.TriggerSettingForQuick.Conditions[index] == BinaryTriggerInContacts[index])
                        {
                            if (frame.TriggerSettingForQuick.Logic == TriggerLogics.Or)
                            {
                                isSelectedBinaryInContact = true ? true : one;
                            }
                        }
                        else if (frame.TriggerSettingForQuick.Logic == TriggerLogics.And && frame.TriggerSettingForQuick.Conditions[index] != TriggerConditions._X)
                        {
                            isSelectedBinaryInContact = false;
                        }
                    }
                }

                if (isSelectedBinaryInContact)
                {
                    this.Block_Quick_Stuff = BlockQuickTypes.AutoWithQuick;
                }
            }
        }

        /// <summary>
        /// The sequencer does nothing at this hook.
        /// </summary>
        protected override void RoomUseTestResults()
        { }

        /// <summary>
        /// Prepares a sequencer run. It loads the hardware config, seeds the quick frames' change-frame infos, validates
        /// the frames, and queues a single test package. The state error found is reported
        /// separately from the general test error.
        /// </summary>
        public override void RoomGetReadyToStart()
        {
            // The collected rctAct data and its reference time are reset on every preparation,
            // before any check is made.
            this.rctAct.Clear();
            this.dateTimeRctAct = DateTime.Now;

            this.UpdateGraphVisibility();
            int indexStateWithError = -1;
            bool haveRowTracking = false;
            // Both TestNear and FinalTestInfo must be free of errors. Otherwise only the general
            // message is shown, and indexStateWithError stays −1, so the state message below is
            // not shown as well.
            if (!this.TestNear.HaveError && !this.FinalTestInfo.HaveError)
            {
                // The hardware config is loaded before the frame loop.
                this.FinalTestInfo.HardwareConfigInfo.Load(this.TestNear, this.Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);
                // The loop counts FrameInfoList but also indexes TestNear.FrameList with the same
                // index, so the two lists must line up one to one.
                for (int index = 0; index < this.FinalTestInfo.FrameInfoList.Count; index++)
                {
                    // Each quick frame starts with one change-frame info copied from the built
                    // info. Quick acknowledgements later compare against and pop from this list.
                    if (this.TestNear.FrameList[index].Type == FrameType.Quick)
                    {
                        this.TestNear.FrameList[index].ChangeFrameInfoes.Add(new FrameInfo(this.FinalTestInfo.FrameInfoList[index]));
                        this.PutDataInHold(this.TestNear.FrameList[index], this.FinalTestInfo.FrameInfoList[index]);
                    }

                    // Only the first erroring step-ramp or transient frame is reported, and only if no
                    // earlier frame has been flagged.
                    if (this.TestNear.FrameList[index].Type == FrameType.StepRamp || this.TestNear.FrameList[index].Type == FrameType.Transient)
                    {
                        if (this.FinalTestInfo.FrameInfoList[index].FrameError != -1 && indexStateWithError == -1)
                        {
                            indexStateWithError = index;
                        }
                    }

                    if (this.TestNear.FrameList[index].Type == FrameType.Tracking)
                    {
                        // A tracking frame without tracking rows counts as an error. haveRowTracking
                        // switches the message text to the missing-row wording.
                        if (this.TestNear.FrameList[index].Dtbl_Tracking.Rows.Count == 0 && indexStateWithError == -1)
                        {
                            haveRowTracking = true;
                            indexStateWithError = index;
                        }
                    }
                }

                // A test is packaged only when no frame error was found. Otherwise nothing is
                // queued and the state message below reports the frame.
                if (indexStateWithError == -1)
                {
                    for (int index = 0; index < this.TestNear.FrameList.Count; index++)
                    {
                        if (this.TestNear.FrameList[index].Type == FrameType.StepRamp || this.TestNear.FrameList[index].Type == FrameType.ContinuousRamp)
                        {
                            // A ramp frame with exactly four frags gets a fifth before FragMain is
                            // saved. RoomClearResults makes the same count test before its own
                            // AddFrag.
                            if (this.TestNear.FrameList[index].FragList.Count == 4)
                            {
                                this.TestNear.FrameList[index].AddFrag(new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, false));
                            }

                            // FragMain is saved into FragCopy here, and RoomClearResults copies
                            // FragCopy back into FragMain, so ramp values changed during a run are
                            // restored on clear.
                            this.TestNear.FrameList[index].FragCopy.Copy(this.TestNear.FrameList[index].FragMain, true, false);
                            this.TestNear.FrameList[index].FrameCalculationEnd = false;
                        }
                    }

                    // For start conditions from OnGps_StartTime_NextFull05s (31) upward, and only
                    // after the first point, the value sent to the hardware is shifted down by 20.
                    if (this.TestNear.StartCondition >= StartTestConditions.OnGps_StartTime_NextFull05s && !this.IsFirstPoint)
                    {
                        // For example, start condition 31 is sent as 11. The shift applies only
                        // after IsFirstPoint has been cleared by an earlier successful
                        // preparation.
                        this.FinalTestInfo.HardwareConfigInfo.StartCondition = (int)this.TestNear.StartCondition - 20;
                    }

                    // Exactly one package is queued per successful preparation. IsFirstPoint is
                    // cleared only here, so a preparation that fails its checks does not count as
                    // the first point.
                    this.TestPackages.Add(new TestPackage(new TestSet(this.FinalTestInfo), 0, 0, 0));
                    this.IsFirstPoint = false;
                }
            }
            else
            {
                OnControllerShowMessageBox(new OnControllerShowMessageEventArgs
                {
                    Message = "Test have error. AMT can not run it.\n" + this.TestNear.ErrorString,
                    Caption = "Error",
                    MessageBoxIcon = AMPro_MessageBoxIcon.Error,
                    MessageBoxButtons = AMPro_MessageBoxButtons.OK,
                });
            }

            if (indexStateWithError != -1)
            {
                OnControllerShowMessageEventArgs _OnControllerShowMessageEventArgs = new OnControllerShowMessageEventArgs();
                // The state number is shown 1-based, so index 2 shows as "S3". The error text is
                // the missing-row wording for a tracking frame with no rows, and the frame info's
                // SignalError otherwise.
                _OnControllerShowMessageEventArgs.Message = "Test have error in state number: S" + (indexStateWithError + 1).ToString() + ":" +
                this.TestNear.FrameList[indexStateWithError].Header +
                "\nerror is:" + (haveRowTracking ? "have not any row" : this.FinalTestInfo.FrameInfoList[indexStateWithError].SignalError.ToString());
                _OnControllerShowMessageEventArgs.Caption = "Error";
                _OnControllerShowMessageEventArgs.MessageBoxButtons = AMPro_MessageBoxButtons.OK;
                _OnControllerShowMessageEventArgs.MessageBoxIcon = AMPro_MessageBoxIcon.Error;
                OnControllerShowMessageBox(_OnControllerShowMessageEventArgs);
            }
        }

        /// <summary>
        /// پاک کردن نتیجه
        /// در حالت سکوئنسر پاک نمیشه
        /// </summary>
        public override void ClearTestResultIfIsNotSequencer()
        { }

        /// <summary>
        /// Empties the results and actual values and resets every frame's change-frame list and
        /// quick type. Each frame's data is then restored according to its type. ChangeFrameInfoes
        /// must be empty here so that RoomGetReadyToStart's seeding leaves exactly one entry per
        /// quick frame. The method always returns true.
        /// </summary>
        protected override bool RoomClearResults()
        {
            this.TestNear.ResultDataList.Clear();
            this.TestNear.AnalogActualClear();
            // The actual values are recalculated from index 0, and the start index is reset to 0
            // so that later calculation also begins from the first sample.
            this.CalculateLineItemActualMainAndItsRMS(0);
            this.TestNear.StartIndexForCalculateActual = 0;
            for (int i = 0; i < this.TestNear.FrameList.Count; i++)
            {
                this.TestNear.FrameList[i].ChangeFrameInfoes.Clear();
                this.TestNear.FrameList[i].quickType = QuickType.Start;
            }

            for (int index = 0; index < this.TestNear.FrameList.Count; index++)
            {
                if (this.TestNear.FrameList[index].Type == FrameType.StepRamp || this.TestNear.FrameList[index].Type == FrameType.ContinuousRamp)
                {
                    if (this.TestNear.FrameList[index].FragList.Count == 4)
                    {
                        this.TestNear.FrameList[index].AddFrag(new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, false));
                    }

                    // The copy runs the opposite way to the one in RoomGetReadyToStart, restoring
                    // FragMain from the saved FragCopy. The frame's test info is then recalculated
                    // from the restored values.
                    this.TestNear.FrameList[index].FragMain.Copy(this.TestNear.FrameList[index].FragCopy, true, false);
                    this.CalculateTestInfoByFrameIndexAndExtraDataForRamps(index, null);
                }
                else if (this.TestNear.FrameList[index].Type == FrameType.Tracking && this.TestNear.FrameList[index].Dtbl_Tracking.Rows.Count > 0)
                {
                    _BaseFrag frag = this.TestNear.FrameList[index].FragMain;
                    // Distance tracking always reads row 0 as Z_TrackingData. Other characteristic
                    // types read the row at Ztracking_CurrentFrag as Diff_TrackingData.
                    if (this.TestNear.FrameList[index].CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
                    {
                        Z_TrackingData ztracking = this.TestNear.FrameList[index].Dtbl_Tracking.Rows[0][TrackingTableColumns.ColumnData.ToString()] as Z_TrackingData;
                        frag.ZFault_Real.Value = ztracking.R.Value;
                        frag.ZFault_Image.Value = ztracking.X.Value;
                        frag.ITest.Value = ztracking.Itest.Value;
                        frag.RampTime.Value = ztracking.Tnom.Value;
                    }
                    else
                    {
                        Diff_TrackingData diffTracking = this.TestNear.FrameList[index].Dtbl_Tracking.Rows[this.Ztracking_CurrentFrag][TrackingTableColumns.ColumnData.ToString()] as Diff_TrackingData;
                        frag.Idiff.Value = diffTracking.Idiff.Value;
                        frag.IBias.Value = diffTracking.Ibias.Value;
                        frag.RampTime.Value = diffTracking.Tnom.Value;
                    }

                    frag.UpdateValue(frag.ZFault_Real);
                }
                else if (this.TestNear.FrameList[index].Type == FrameType.Quick)
                {
                    // Quick frames zero the amplitude, phase and frequency of their hold frag,
                    // then recalculate their test info in the same way as ramp frames.
                    this.TestNear.FrameList[index].FragHold.SetToZero_Amplitude_Phase_Frequency_Channels();
                    this.CalculateTestInfoByFrameIndexAndExtraDataForRamps(index, null);
                }

                this.TestNear.FrameList[index].FrameCalculationEnd = false;

                // Every frame clears BinaryInputCount + 2 trip-time texts, so each TripTimeValue
                // array must have at least that many entries.
                for (int i = 0; i < Constants.BinaryInputCount + 2; i++)
                {
                    this.TestNear.FrameList[index].TripTimeValue[i] = "";
                }

                this.TestNear.FrameList[index].NeedToRefreshState = true;
                this.TestNear.FrameList[index].NeedToRefreshBinaryInState = true;
            }

            // The measurement view, cursor and graph visibility are refreshed only after all the
            // frame data above has been reset.
            this.ClearMeasurementView();
            this.LoadMagneticCursor();
            this.UpdateGraphVisibility();
            return true;
        }
    }
}
