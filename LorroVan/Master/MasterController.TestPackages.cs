/*
 * Manages how a controller runs test packages on the device and how it handles the measured values
 * the device streams back. StartAnalyze builds TestPackages in one of three ways: from a single
 * static-output frame, from a one-frame calibration test derived from the calibration type and
 * signal index, or from the room's own preparation. It then queues the hardware-configuration
 * packet, and HardwareAnalyze queues the first frame's test data. CalculateActual runs for each
 * received packet while ShowActualValue is set, which the BinaryInputDC and external-current
 * calibrations switch on. It appends samples to TestNear's analog buffer, trims old samples and
 * chart points in rolling mode, and advances the even start index used for the curve and RMS
 * calculation. The DC-supply helpers share DC_Set_For_During_Test, which StartAnalyze sets and
 * DisableVDC reads.
 */
using System;
using System.Linq;
using LorroVan.AMProSequencer;
using LorroVan.General;
using LorroVan.Room;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using MySystem.Windows.Forms;
using ZedGraph;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {
        /// <summary>
        /// Appends one packet's actual samples to TestNear's analog buffer and refreshes the main
        /// curves and RMS from StartIndexForCalculateActual onward. When rolling mode is on and the
        /// buffer would reach its maximum, it first drops old samples, chart points and results, so
        /// that buffer, chart and result list all begin at the same time.
        /// </summary>
        private void CalculateActual(AMProRecievePacket recievePacket)
        {
            // Nothing is stored when actual values are hidden or the packet carries no samples, so
            // the start index and chart stay untouched.
            if (!HardwareData.ShowActualValue || recievePacket.Sync_NumberOfActual <= 0)
            {
                return;
            }
            // Trimming starts as soon as count plus incoming reaches the maximum, not only when it
            // exceeds it. At exactly the maximum, removeCount is 0, so no samples are removed, but
            // the chart and result trimming below still runs against the current first time.
            if (HardwareData.ExtraSettingConfig.GetLast5SecondOfActual && TestNear.AnalogActualCount() + recievePacket.Sync_NumberOfActual >= Constants.MaxLengthOfAnalogActualValue)
            {
                // Number of samples by which the buffer would overflow. For example, 9990 stored
                // plus 15 incoming against a maximum of 10000 gives 5.
                int removeCount = TestNear.AnalogActualCount() + recievePacket.Sync_NumberOfActual - Constants.MaxLengthOfAnalogActualValue;
                // Rounds an odd count down to even (5 becomes 4), so subtracting it from
                // StartIndexForCalculateActual at the end keeps that index even.
                removeCount -= ((removeCount % 2 == 0) ? 0 : 1);
                // Removal begins at StartOfActualAfterCalibration, so the samples before that
                // index stay in place and only the oldest measured samples after them are dropped.
                TestNear.AnalogActualRemoverange(Constants.StartOfActualAfterCalibration, removeCount);
                double firstTime = 0.0;
                int firstIndex = 0;
                // Reads the time of the sample that now sits first after the kept prefix. The
                // chart points and results are cut against this time.
                Utilities.GetTimeOfAnalogActualValueByIndex(TestNear.AnalogActualRead(Constants.StartOfActualAfterCalibration), out firstIndex, out firstTime, NumberOf100u);
                for (int i = 0; i < LineItemAnalogActualValueMain.Count; i++)
                {
                    // Drops leading points older than the new first sample. The loop stops at the
                    // first point at or after firstTime, so points are expected in ascending X
                    // order.
                    while (LineItemAnalogActualValueMain[i].Points[0].X < firstTime)
                    {
                        LineItemAnalogActualValueMain[i].RemovePoint(0);
                    }
                }
                for (int j = 0; j < LineItemDigitalActualValueMain.Count; j++)
                {
                    while (LineItemDigitalActualValueMain[j].Points[0].X < firstTime)
                    {
                        LineItemDigitalActualValueMain[j].RemovePoint(0);
                    }
                }
                // Counts how many leading results end at or before firstTime. The loop stops at
                // the first later result, so a later result stops the count even if older ones
                // follow it.
                int removedResultCount = 0;
                int resultIndex = 0;
                // TotalTime is divided by 10^4 to bring it to firstTime's scale. For example, a
                // TotalTime of 25000 compares as 2.5.
                while (resultIndex < TestNear.ResultDataList.Count && TestNear.ResultDataList[resultIndex].TotalTime / MathConst.Pow_10_4 <= firstTime)
                {
                    resultIndex++;
                    removedResultCount = resultIndex;
                }
                TestNear.ResultDataList.RemoveRange(0, removedResultCount);
                // Shifts the start index by the same number of removed samples, so it still points
                // at the same sample in the shortened buffer.
                TestNear.StartIndexForCalculateActual -= removeCount;
            }
            for (int k = 0; k < recievePacket.Sync_NumberOfActual; k++)
            {
                TestNear.AnalogActualAdd(recievePacket.Sync_ActualValue(k));
            }
            // With no samples beyond the kept prefix, there is nothing to plot or average yet.
            if (TestNear.AnalogActualCount() <= Constants.StartOfActualAfterCalibration)
            {
                return;
            }
            // Recalculates curves and RMS from the previous start index, so samples already
            // handled in earlier packets are included again only from that index on.
            CalculateLineItemActualMainAndItsRMS(TestNear.StartIndexForCalculateActual);
            // Moves the start to the largest even index not above the count. A count of 10 sets it
            // to 10, and a count of 11 sets it to 10. Either branch leaves it even, which the even
            // removeCount above relies on.
            if ((TestNear.AnalogActualCount() - 1) % 2 != 0)
            {
                int nextIndex = TestNear.AnalogActualCount() + 1;
                nextIndex = (TestNear.StartIndexForCalculateActual = nextIndex - 1);
            }
            else
            {
                TestNear.StartIndexForCalculateActual = TestNear.AnalogActualCount() - 1;
            }
        }

        /// <summary>
        /// Sends a DC command immediately through SendConsumer_OnConsume instead of the queue, then
        /// queues a key-trigger command. Unlike SendKeyTrigger, it does not check
        /// Communication.IsConnected.
        /// </summary>
        public void DisableVDCDirect()
        {
            SendConsumer_OnConsume(new AMProSendPacket(AMProDataImplementor.GetVdcCommand(false, 0, 0, Communication.AMTData.Disable_Error_Self_DC, 0, 1)));
            FillSendList(new AMProSendPacket(AMProDataImplementor.GetKeyTriggerCommand()));
        }

        public void DisableVDC()
        {
            // Acts only outside AnalogInputDC calibration and only after StartAnalyze has set
            // DC_Set_For_During_Test. The flag is not cleared here.
            if (CalibrationTypeForCalibration != CalibrationType.AnalogInputDC && DC_Set_For_During_Test)
            {
                bool applyVdc = false;
                // Scans the binary inputs and stops at the first one with a nonzero ApplyVDC. With
                // none found, nothing is sent.
                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    applyVdc |= (HardwareData.BinaryInputConfig.ContactDataList[i].ApplyVDC != 0.0);
                    if (applyVdc)
                    {
                        break;
                    }
                }
                if (applyVdc)
                {
                    SendConsumer_OnConsume(new AMProSendPacket(AMProDataImplementor.GetVdcCommand(false, 0, 0, Communication.AMTData.Disable_Error_Self_DC, 0, 1)));
                }
            }
        }

        /// <summary>
        /// Sends the same immediate DC command as DisableVDCDirect, with the caller's value in the
        /// third argument.
        /// </summary>
        public void SetVDCForCalibration(int value)
        {
            SendConsumer_OnConsume(new AMProSendPacket(AMProDataImplementor.GetVdcCommand(false, 0, value, Communication.AMTData.Disable_Error_Self_DC, 0, 1)));
        }

        /// <summary>
        /// Rebuilds TestPackages for the next run and queues the hardware configuration for the
        /// currently selected package, set and test info. A calibration signal of -1 means no
        /// calibration. With that signal and no packages built, the user sees the PD9 error and
        /// nothing is sent.
        /// </summary>
        protected override void StartAnalyze()
        {
            TestPackages?.Clear();
            SetToZeroAllTestPackageCounter();
            // Static output runs one copy of the selected frame. The frame ends on SetValue with
            // the maximum trigger timeout, and the package is built from a clone of TestNear, so
            // TestNear's frame list is not modified.
            if (StaticOutput)
            {
                _Test test = TestNear.Clone();
                test.ClearFrames();
                test.AddFrame(TestNear.FrameList[StaticOutputFrameIndex].Clone());
                test.FrameList[0].TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.SetValue;
                test.FrameList[0].TriggerSetting.TimeOut.Value = Constants.TMaxForTriggerTimeOut;
                TestPackages.Add(new TestPackage(new TestSet(new TestInfo(test, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding)), 0, 0, 0));
                test.Dispose();
            }
            else if (CalibrationSignalForCalibration != -1 && (CalibrationTypeForCalibration != 0 || CalibrationSignalForCalibration % Constants.CountCalibrationAnalogOutputColumns != 3))
            {
                // The clone gets its own hardware configuration and a single fresh "calibration"
                // frame with one base frag. This way the calibration settings below do not touch
                // HardwareData or TestNear's frames, apart from the lines that set them on
                // purpose.
                _Test calibrationTest = TestNear.Clone();
                HardwareConfiguration hardwareConfiguration = HardwareData.Clone();
                calibrationTest.HardwareData = hardwareConfiguration;
                calibrationTest.ClearFrames();
                calibrationTest.AddFrame(new _Frame("calibration", XRioData, hardwareConfiguration, GlobalSetting, CharacteristicViewData));
                calibrationTest.FrameList[0].AddFrag(new _BaseFrag(XRioData, hardwareConfiguration, GlobalSetting, false));
                QuareLia.Arithmetic.Content content = null;
                calibrationTest.FrameList[0].FragMain.IsLinkFrequency = false;
                // Frequency linking is also cleared on TestNear's live first frame, not just on
                // the clone.
                TestNear.FrameList[0].FragMain.IsLinkFrequency = false;
                switch (CalibrationTypeForCalibration)
                {
                    case CalibrationType.AnalogOutput:
                        {
                            // The row, signal divided by the column count, picks the output
                            // amplitude and BinaryLinkeSerial. Rows 0 to 3 map to Va1, Va2, Va3
                            // and Vb1 with serials 5 to 7 and 9, row 5 maps to Vb3 with serial 8,
                            // and rows 6 to 11 map to Ia1 through Ib3 with serials 10 to 15.
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 0)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Va1_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 5;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 1)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Va2_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 6;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 2)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Va3_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 7;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 3)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Vb1_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 9;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 5)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Vb3_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 8;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 6)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Ia1_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 10;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 7)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Ia2_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 11;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 8)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Ia3_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 12;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 9)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Ib1_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 13;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 10)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Ib2_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 14;
                            }
                            if (CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns == 11)
                            {
                                content = calibrationTest.FrameList[0].FragMain.Ib3_Amplitude;
                                hardwareConfiguration.ExtraSettingConfig.BinaryLinkeSerial = 15;
                            }
                            // The column, signal modulo the column count, sets the amplitude.
                            // Column 0 gives -8 on rows up to 5 and -3 above. Column 1 gives 8 or
                            // 3. Column 2 gives 50, or 1 or 5 on higher rows depending on the
                            // type. For example, a signal of 2×C+1, with C the column count,
                            // drives Va3 at 8 with serial 7.
                            switch (CalibrationSignalForCalibration % Constants.CountCalibrationAnalogOutputColumns)
                            {
                                case 0:
                                    content.Value = ((CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns <= 5) ? (-8) : (-3));
                                    break;
                                case 1:
                                    content.Value = ((CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns <= 5) ? 8 : 3);
                                    break;
                                case 2:
                                    content.Value = ((CalibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns <= 5) ? 50 : ((CalibrationTypeForCalibration != 0) ? 1 : 5));
                                    break;
                            }
                            // Columns 0 and 1 output at 0 Hz. Column 2 and higher use the device's
                            // nominal frequency.
                            if (CalibrationSignalForCalibration % Constants.CountCalibrationAnalogOutputColumns >= 2)
                            {
                                ResetFrequencyToValue(calibrationTest, RioData.Device.NominalValues.FNom);
                            }
                            else
                            {
                                ResetFrequencyToValue(calibrationTest, 0.0);
                            }
                            calibrationTest.FrameList[0].TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.Trig_TimeStamp;
                            // OffAllRelayAndOpto is set on both the live HardwareData and the
                            // clone, so the setting outlives the calibration package.
                            HardwareData.OffAllRelayAndOpto = true;
                            hardwareConfiguration.OffAllRelayAndOpto = true;
                            TestPackages.Add(new TestPackage(new TestSet(new TestInfo(calibrationTest, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding)), 0, 0, 0));
                            break;
                        }
                    case CalibrationType.VoltageCurrent:
                        {
                            // Output is DC, with phase and frequency 0. Even rows drive +amplitude
                            // and odd rows −amplitude on the same channel: rows 0 and 1 on Va1, 2
                            // and 3 on Va2, 4 and 5 on Va3, 6 on Vb1, and 10 and 11 on Vb3.
                            // Amplitude is 10.2, or 0.1 in direct calibration. Rows without a case
                            // keep the fresh frag's values and serial.
                            double amplitude = 10.2;
                            switch (CalibrationSignalForCalibration / Constants.CountCalibrationVoltageCurrentColumns)
                            {
                                case 0:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 33;
                                    calibrationTest.FrameList[0].FragMain.Va1_Amplitude.Value = (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Va1_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va1_Frequency.Value = 0.0;
                                    break;
                                case 1:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 33;
                                    calibrationTest.FrameList[0].FragMain.Va1_Amplitude.Value = 0.0 - (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Va1_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va1_Frequency.Value = 0.0;
                                    break;
                                case 2:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 34;
                                    calibrationTest.FrameList[0].FragMain.Va2_Amplitude.Value = (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Va2_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va2_Frequency.Value = 0.0;
                                    break;
                                case 3:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 34;
                                    calibrationTest.FrameList[0].FragMain.Va2_Amplitude.Value = 0.0 - (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Va2_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va2_Frequency.Value = 0.0;
                                    break;
                                case 4:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 35;
                                    calibrationTest.FrameList[0].FragMain.Va3_Amplitude.Value = (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Va3_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va3_Frequency.Value = 0.0;
                                    break;
                                case 5:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 35;
                                    calibrationTest.FrameList[0].FragMain.Va3_Amplitude.Value = 0.0 - (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Va3_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va3_Frequency.Value = 0.0;
                                    break;
                                case 6:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 37;
                                    calibrationTest.FrameList[0].FragMain.Vb1_Amplitude.Value = (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Vb1_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Vb1_Frequency.Value = 0.0;
                                    break;
                                case 10:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 36;
                                    calibrationTest.FrameList[0].FragMain.Vb3_Amplitude.Value = (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Vb3_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Vb3_Frequency.Value = 0.0;
                                    break;
                                case 11:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 36;
                                    calibrationTest.FrameList[0].FragMain.Vb3_Amplitude.Value = 0.0 - (DirectCalibration ? 0.1 : amplitude);
                                    calibrationTest.FrameList[0].FragMain.Vb3_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Vb3_Frequency.Value = 0.0;
                                    break;
                            }
                            calibrationTest.FrameList[0].TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.Trig_TimeStamp;
                            HardwareData.OffAllRelayAndOpto = true;
                            hardwareConfiguration.OffAllRelayAndOpto = true;
                            TestPackages.Add(new TestPackage(new TestSet(new TestInfo(calibrationTest, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding)), 0, 0, 0));
                            break;
                        }
                    case CalibrationType.BinaryInputDC:
                        {
                            // Every contact below the last calibration column targets its own
                            // index plus one, with threshold 200 and time-based actual display.
                            // The last column's contact is left as it is.
                            for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                            {
                                hardwareConfiguration.BinaryInputConfig.ContactDataList[i].Target = (BinaryInputContactTargets)(i + 1);
                                hardwareConfiguration.BinaryInputConfig.ContactDataList[i].Threshold = 200.0;
                                hardwareConfiguration.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.Time;
                            }
                            double amplitude = 10.0;
                            double frequency = 0.0;
                            // The signal picks contact type, amplitude and serial. Signals 0 and 1
                            // use Dry at 0 and -10. Signals 2 and 3 use Wet at ±30. Signals 5 and
                            // 6 use AC_High at ±10. Signals 8 and 9 use AC_Low at ±21, or ±1 in
                            // direct calibration, with serial 22. Any other signal keeps amplitude
                            // 10 and leaves contact types and serial unchanged.
                            switch (CalibrationSignalForCalibration)
                            {
                                case 0:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 23;
                                    amplitude = 0.0;
                                    for (int k = 0; k < Constants.CountCalibrationBinaryInputColumns - 1; k++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[k].Type = BinaryInputContactTypes.Dry;
                                    }
                                    break;
                                case 1:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 23;
                                    amplitude = -10.0;
                                    for (int l = 0; l < Constants.CountCalibrationBinaryInputColumns - 1; l++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[l].Type = BinaryInputContactTypes.Dry;
                                    }
                                    break;
                                case 2:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 23;
                                    amplitude = 30.0;
                                    for (int m = 0; m < Constants.CountCalibrationBinaryInputColumns - 1; m++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[m].Type = BinaryInputContactTypes.Wet;
                                    }
                                    break;
                                case 3:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 23;
                                    amplitude = -30.0;
                                    for (int n = 0; n < Constants.CountCalibrationBinaryInputColumns - 1; n++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[n].Type = BinaryInputContactTypes.Wet;
                                    }
                                    break;
                                case 5:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 23;
                                    amplitude = 10.0;
                                    for (int index = 0; index < Constants.CountCalibrationBinaryInputColumns - 1; index++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[index].Type = BinaryInputContactTypes.AC_High;
                                    }
                                    break;
                                case 6:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 23;
                                    amplitude = -10.0;
                                    for (int index = 0; index < Constants.CountCalibrationBinaryInputColumns - 1; index++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[index].Type = BinaryInputContactTypes.AC_High;
                                    }
                                    break;
                                case 8:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 22;
                                    amplitude = ((!DirectCalibration) ? 21 : 1);
                                    for (int index = 0; index < Constants.CountCalibrationBinaryInputColumns - 1; index++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[index].Type = BinaryInputContactTypes.AC_Low;
                                    }
                                    break;
                                case 9:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 22;
                                    amplitude = 0.0 - (DirectCalibration ? 1 : 21);
                                    for (int index = 0; index < Constants.CountCalibrationBinaryInputColumns - 1; index++)
                                    {
                                        hardwareConfiguration.BinaryInputConfig.ContactDataList[index].Type = BinaryInputContactTypes.AC_Low;
                                    }
                                    break;
                            }
                            // All six Va/Vb channels get the same amplitude at phase 0 and
                            // frequency 0, so the inputs see one DC level.
                            calibrationTest.FrameList[0].FragMain.Va1_Amplitude.Value = amplitude;
                            calibrationTest.FrameList[0].FragMain.Va1_Phase.Value = 0.0;
                            calibrationTest.FrameList[0].FragMain.Va1_Frequency.Value = frequency;
                            calibrationTest.FrameList[0].FragMain.Va2_Amplitude.Value = amplitude;
                            calibrationTest.FrameList[0].FragMain.Va2_Phase.Value = 0.0;
                            calibrationTest.FrameList[0].FragMain.Va2_Frequency.Value = frequency;
                            calibrationTest.FrameList[0].FragMain.Va3_Amplitude.Value = amplitude;
                            calibrationTest.FrameList[0].FragMain.Va3_Phase.Value = 0.0;
                            calibrationTest.FrameList[0].FragMain.Va3_Frequency.Value = frequency;
                            calibrationTest.FrameList[0].FragMain.Vb1_Amplitude.Value = amplitude;
                            calibrationTest.FrameList[0].FragMain.Vb1_Phase.Value = 0.0;
                            calibrationTest.FrameList[0].FragMain.Vb1_Frequency.Value = frequency;
                            calibrationTest.FrameList[0].FragMain.Vb2_Amplitude.Value = amplitude;
                            calibrationTest.FrameList[0].FragMain.Vb2_Phase.Value = 0.0;
                            calibrationTest.FrameList[0].FragMain.Vb2_Frequency.Value = frequency;
                            calibrationTest.FrameList[0].FragMain.Vb3_Amplitude.Value = amplitude;
                            calibrationTest.FrameList[0].FragMain.Vb3_Phase.Value = 0.0;
                            calibrationTest.FrameList[0].FragMain.Vb3_Frequency.Value = frequency;
                            calibrationTest.FrameList[0].TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.Trig_TimeStamp;
                            HardwareData.OffAllRelayAndOpto = true;
                            // ShowActualValue is switched on for both the live and the cloned
                            // configuration, so CalculateActual stores the measured samples during
                            // this calibration.
                            HardwareData.ShowActualValue = true;
                            hardwareConfiguration.OffAllRelayAndOpto = true;
                            hardwareConfiguration.ShowActualValue = true;
                            TestPackages.Add(new TestPackage(new TestSet(new TestInfo(calibrationTest, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding)), 0, 0, 0));
                            break;
                        }
                    case CalibrationType.CalibrateExternalCurrent:
                        {
                            // Signals 0 and 1 drive Ia1 at ±0.288 and select contact 8. Signals 24
                            // and 25 drive Va1 at ±5, or ±0.19 in direct calibration, and select
                            // contact 9. Other signals only apply the common trigger and flag
                            // settings below.
                            switch (CalibrationSignalForCalibration)
                            {
                                case 0:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 38;
                                    calibrationTest.FrameList[0].FragMain.Ia1_Amplitude.Value = 0.288;
                                    calibrationTest.FrameList[0].FragMain.Ia1_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Ia1_Frequency.Value = 0.0;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.BinaryInput_100_Analog_Input_Select;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Dry;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Time;
                                    break;
                                case 1:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 40;
                                    calibrationTest.FrameList[0].FragMain.Ia1_Amplitude.Value = -0.288;
                                    calibrationTest.FrameList[0].FragMain.Ia1_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Ia1_Frequency.Value = 0.0;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.BinaryInput_100_Analog_Input_Select;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Dry;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Time;
                                    break;
                                case 24:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 39;
                                    calibrationTest.FrameList[0].FragMain.Va1_Amplitude.Value = (DirectCalibration ? 0.19 : 5.0);
                                    calibrationTest.FrameList[0].FragMain.Va1_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va1_Frequency.Value = 0.0;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.BinaryInput_Analog_Input_Select;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Dry;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Time;
                                    break;
                                case 25:
                                    calibrationTest.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 41;
                                    calibrationTest.FrameList[0].FragMain.Va1_Amplitude.Value = 0.0 - (DirectCalibration ? 0.19 : 5.0);
                                    calibrationTest.FrameList[0].FragMain.Va1_Phase.Value = 0.0;
                                    calibrationTest.FrameList[0].FragMain.Va1_Frequency.Value = 0.0;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.BinaryInput_Analog_Input_Select;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Dry;
                                    hardwareConfiguration.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Time;
                                    break;
                            }
                            calibrationTest.FrameList[0].TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.Trig_TimeStamp;
                            HardwareData.OffAllRelayAndOpto = true;
                            HardwareData.ShowActualValue = true;
                            hardwareConfiguration.OffAllRelayAndOpto = true;
                            hardwareConfiguration.ShowActualValue = true;
                            TestPackages.Add(new TestPackage(new TestSet(new TestInfo(calibrationTest, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding)), 0, 0, 0));
                            break;
                        }
                }
                // The clones are disposed once the package has been added. Any later use of
                // calibrationTest goes through the TestInfo built from it.
                calibrationTest.Dispose();
                hardwareConfiguration.Dispose();
            }
            else
            {
                // The room prepares its own packages. Each package's TestStopAndDoNotAnalyzeResult
                // flag is then cleared so its results are analyzed again after an earlier stop.
                RoomGetReadyToStart();
                if (TestPackages != null && TestPackages.Count >= 1)
                {
                    for (int packageIndex = 0; packageIndex < TestPackages.Count; packageIndex++)
                    {
                        TestPackages[packageIndex].TestStopAndDoNotAnalyzeResult = false;
                    }
                }
            }
            if (TestPackages.Count == 0)
            {
                // An empty package list is reported only outside calibration.
                if (CalibrationSignalForCalibration == -1)
                {
                    CursorForbidden(ForbiddenText.PD9, MessageTypes.Error, MessageFormats.Ok, 0, "");
                }
            }
            else
            {
                if (CommunicationState != CommunicationStates.StartTest)
                {
                    CommunicationState = CommunicationStates.StartTest;
                }
                // Sequencer circuit-breaker tests that use a binary output need the DC supply at
                // 100. This is an On test with a nonzero CB_Binout_BinType, or a ColdLoad test
                // with a nonzero minimum-voltage BinType that is not set AtTheEnd. The casts run
                // only after Type == Sequencer has matched, because && stops evaluating at the
                // first false operand.
                if (Communication.RecivePacket.DC_Value != 100 && Type == ControllerRoomTypes.Sequencer && (this as AMProSequencerController).TestTemplate.TemplateType == TestTemplateTypes.CBTest && ((this as AMProSequencerController).TestTemplate.CBtest.CBTestType == CBTestTypes.On && (this as AMProSequencerController).TestTemplate.CBtest.TimingTest.CB_Binout_BinType != 0 || (this as AMProSequencerController).TestTemplate.CBtest.CBTestType == CBTestTypes.ColdLoad && (this as AMProSequencerController).TestTemplate.CBtest.MinimumVoltage.BinType != 0 && (this as AMProSequencerController).TestTemplate.CBtest.MinimumVoltage.TestSet != CB_MinVoltage_TestSet.AtTheEnd))
                {
                    // The DC command is queued before the hardware configuration.
                    // DC_Set_For_During_Test records this so DisableVDC can turn the supply off
                    // later.
                    FillSendList(new AMProSendPacket(AMProDataImplementor.GetVdcCommand(false, 0, 100, Communication.AMTData.Disable_Error_Self_DC, 0, 1)));
                    DC_Set_For_During_Test = true;
                }
                // The current package, set and test-info indices pick which TestInfo is
                // configured. The same indices are used again by HardwareAnalyze.
                TestInfo testInfo = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage];
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetHardwareConfigCommand(testInfo, Communication.AMTData.AbsVoltage, Communication.AMTData.AbsCurrent, Communication.AMTData.Relative, CalibrationSignalForCalibration, CalibrationTypeForCalibration, CalibrationVoltageCurrentAndAnalogInputIndex, CalibrationForBinaryOldCalibration)));
            }
            Time_ForWaitForStatrt = 0.0;
        }

        /// <summary>
        /// Sends the first frame of the current test info once the hardware is configured. Every
        /// index level is checked first, and a missing or out-of-range level shows an error and
        /// stops the test instead of sending anything.
        /// </summary>
        protected override void HardwareAnalyze()
        {
            // The room hook runs before the indices are read, so an override can change the
            // current selection.
            RoomSelectPoint();
            if (TestPackages != null && CurrentPackageNumberForPackage < TestPackages.Count && TestPackages[CurrentPackageNumberForPackage].TestSets != null && CurrentSetNumberForPackage < TestPackages[CurrentPackageNumberForPackage].TestSets.Count && TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList != null && CurrentTestInfoNumberForPackage < TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList.Count && TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].FrameInfoList != null && TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].FrameInfoList.Count > 0)
            {
                FrameInfo frameInfo = TestPackages[CurrentPackageNumberForPackage].TestSets[CurrentSetNumberForPackage].TestInfoList[CurrentTestInfoNumberForPackage].FrameInfoList[0];
                // Each package starts from its first frame: the previous one left the device's end
                // marker (-1) here.
                CurrentFrameNumberForPackage = 0;
                // The first frag list of the first frame is sent, along with that frame's frag
                // count, under frame number 0.
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetTestDataCommand(frameInfo.SubFragList(0, 0), frameInfo.FragInfoList.Count, 0, CurrentFrameNumberForPackage, CalibrationSignalForCalibration, CalibrationTypeForCalibration, CalibrationVoltageCurrentAndAnalogInputIndex)));
            }
            else
            {
                MessageBox.Show("Unknown error happen. Please restart test");
                StopTest();
            }
        }

        /// <summary>
        /// Empty hook that rooms override to choose a point before HardwareAnalyze reads the
        /// current package indices.
        /// </summary>
        protected virtual void RoomSelectPoint()
        {
        }

        /// <summary>
        /// Empty hook for rooms that refresh a measurement view.
        /// </summary>
        public virtual void UpdateMeasurementViewResults()
        {
        }

        /// <summary>
        /// Queues a key-trigger command, but only while connected. Otherwise the call does nothing.
        /// </summary>
        public void SendKeyTrigger()
        {
            if (Communication.IsConnected)
            {
                FillSendList(new AMProSendPacket(AMProDataImplementor.GetKeyTriggerCommand()));
            }
        }

        /// <summary>
        /// Ends the package by requesting VCC orders with code 6 and -1 for both other arguments.
        /// Rooms may override this.
        /// </summary>
        public virtual void EndTestPackage()
        {
            RequestVccOrders(6, -1, -1);
        }
    }
}
