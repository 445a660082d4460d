/*
 * Builds the byte payloads sent to the device, each wrapped in an AMProSendPacket. Every method
 * starts a List<byte> with a leading command code, appends its fields in a fixed order, and hands
 * the array to the packet constructor. The code is either a SendAndRecievePacketTypes value or a
 * literal number, encoded through Utilities.GetBytes or GetUInt32ToByte. The append order is the
 * wire layout, so reordering, adding or resizing any append changes what the receiver reads at
 * every later offset. The only shared state is the static sync counter, which GetSyncCommand
 * advances on each call; GetSyncCommand can also embed the frame payload that GetTestDataCommand
 * builds.
 */
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Every member is static, so callers use the type directly and all callers share the single
    /// counter field.
    /// </summary>
    public class AMProDataImplementor
    {
        #region Attributtion
        /// <summary>
        /// Counts GetSyncCommand calls for the life of the process; it starts at 0 and is
        /// incremented before use, so the first sync packet carries 1.
        /// </summary>
        private static int syncCounter = 0;
        #endregion

        #region Commands
        #region Pure Commands
        /// <summary>
        /// Uses the literal 1 as its code through Utilities.GetBytes, not a named
        /// SendAndRecievePacketTypes value, and carries no payload after it.
        /// </summary>
        public static AMProSendPacket GetStartCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(1));
            return new AMProSendPacket(data.ToArray());
        }

        public static AMProSendPacket GetTestLanCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.TestLan));
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// After the DC type code, vdc goes through GetUInt16ToByte, then the record flag, the
        /// GetMili form of DC_SecoundTimeForActual, Disable_Error_Self_DC and isCalibration as
        /// single bytes, and timeFault as a full integer. The wire order differs from the parameter
        /// order.
        /// </summary>
        public static AMProSendPacket GetVdcCommand(bool record, int DC_SecoundTimeForActual, int vdc, bool Disable_Error_Self_DC, int isCalibration, int timeFault)
        {
            List<byte> data = new List<byte>();
            //1 4
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.DC));
            data.AddRange(Utilities.GetUInt16ToByte(vdc));
            //2 1
            data.Add(Utilities.ToByte(record));
            //3 4
            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(DC_SecoundTimeForActual)));
            //4 2
            data.Add(Utilities.ToByte(Disable_Error_Self_DC));
            //5 2
            data.Add(Utilities.ToByte(isCalibration));
            //6 4
            data.AddRange(Utilities.GetBytes(timeFault));

            return new AMProSendPacket(data.ToArray());
        }

        public static AMProSendPacket GetVdcMaximumCurrentResetCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.DCReset));
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// The repeat count rep follows the CheckRAM code as an integer encoded with
        /// Utilities.GetBytes.
        /// </summary>
        public static AMProSendPacket GetCheckRAMCommand(int rep)
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.CheckRAM));
            data.AddRange(Utilities.GetBytes(rep));
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// Writes one integer per list entry in list order after the UploadCalibration code; an
        /// empty list yields a packet holding only the code.
        /// </summary>
        public static AMProSendPacket GetCalibrationUploadCommand(List<Arithmetic.Content> data)
        {
            List<byte> _data = new List<byte>();
            _data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.UploadCalibration));
            for (int i = 0; i < data.Count; i++)
            {
                // The (int) cast drops any fractional part of Value before encoding.
                _data.AddRange(Utilities.GetBytes((int)data[i].Value));
            }
            return new AMProSendPacket(_data.ToArray());
        }
        /// <summary>
        /// Produces the same layout as the Content overload from plain doubles; the cast truncates
        /// toward zero, so 12.7 is sent as 12 and -12.7 as -12.
        /// </summary>
        public static AMProSendPacket GetCalibrationUploadCommand(List<double> data)
        {
            List<byte> _data = new List<byte>();
            _data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.UploadCalibration));
            for (int i = 0; i < data.Count; i++)
            {
                _data.AddRange(Utilities.GetBytes((int)data[i]));
            }
            return new AMProSendPacket(_data.ToArray());
        }

        public static AMProSendPacket GetCalibrationDownloadComand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.DownloadCalibration));
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// The erase argument is narrowed to one byte by Utilities.ToByte and placed directly after
        /// the EraseCalibration code.
        /// </summary>
        public static AMProSendPacket GetCalibrationEraseComand(int data)
        {
            List<byte> _data = new List<byte>();
            _data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.EraseCalibration));
            _data.Add(Utilities.ToByte(data));
            return new AMProSendPacket(_data.ToArray());
        }
        #endregion

        #region Testing Commands
        /// <summary>
        /// Builds the sync packet from a fixed header of flags, error switches, stage timings,
        /// voltage and temperature settings, followed by a frame slot. Each call advances the
        /// shared syncCounter, so two calls with identical arguments still produce different bytes.
        /// </summary>
        public static AMProSendPacket GetSyncCommand(bool enableDancingLight, bool startSync, 
            bool isSilent, bool enableEarth, bool switch1, bool switch2, 
            int disable_Error_Overcurrent, int disable_Error_Thermal, bool disable_Error_OvercurrentBinary9,
            int Start_Test_Stage0_Turn_ON_Command, int Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay,
            int Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave, int End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO,
            int PWM_Set_For_Test, bool Nutric_Voltage, int MaximumTemprature,
            SendQuickAndAnswer BeforeSendQuickPacket, FrameInfo frame, int fragCount, int frameNumber,
            double TimeForIgnoreOVOfBinary, int sender)
        {
            // The header order is fixed and differs from the parameter order. Both switches come
            // before the earth flag, and enableEarth is written inverted, so true sends
            // ToByte(false). startSync follows the earth flag.
            List<byte> data = new List<byte>();
            //1 4
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.Sync));
            //2 1
            data.Add(Utilities.ToByte(enableDancingLight));
            //3 1
            syncCounter++;
            // The counter is stored modulo 255, so this byte cycles through 0..254: call 254 sends
            // 254, call 255 sends 0 and call 256 sends 1.
            data.Add(Utilities.ToByte(syncCounter % 255));
            //4 1
            data.Add(Utilities.ToByte(isSilent));
            //5 1
            data.Add(Utilities.ToByte(switch1));
            //6 1
            data.Add(Utilities.ToByte(switch2));
            //7 1
            data.Add(Utilities.ToByte(!enableEarth));//reverse EarthConnect
            //8 1
            data.Add(Utilities.ToByte(startSync));
            //9 1
            data.Add(Utilities.ToByte(disable_Error_Overcurrent));
            //10 1
            data.Add(Utilities.ToByte(disable_Error_Thermal));
            //10 1
            data.Add(Utilities.ToByte(disable_Error_OvercurrentBinary9));
            //11 4
            data.AddRange(Utilities.GetBytes(PWM_Set_For_Test));
            //12 4
            data.AddRange(Utilities.GetBytes(Start_Test_Stage0_Turn_ON_Command));
            //13 4
            data.AddRange(Utilities.GetBytes(Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay));
            //14 4
            data.AddRange(Utilities.GetBytes(Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave));
            //15 4
            data.AddRange(Utilities.GetBytes(End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO));
            //16 1
            data.Add(Utilities.ToByte(Nutric_Voltage));
            //17 1
            data.Add(Utilities.ToByte(MaximumTemprature));
            //18 4
            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(TimeForIgnoreOVOfBinary)));
            //19 1
            data.Add(Utilities.ToByte(sender));
            //20 313
            if (BeforeSendQuickPacket == SendQuickAndAnswer.BeforeSend)
            {
                // Embeds the frame as GetTestDataCommand builds it, with start index 0,
                // calibration signal -1 and CalibrationType.None. A frame with fragments therefore
                // uses its TableOutput values, and the embedded bytes include that method's own
                // FrameInfo type code.
                AMProSendPacket framePacket = GetTestDataCommand(frame, fragCount, 0, frameNumber, -1, CalibrationType.None, -1);
                // Only the Data of the built packet is copied in; the intermediate AMProSendPacket
                // is not kept.
                data.AddRange(framePacket.Data);
            }
            else
            {
                // Without a BeforeSend request the slot is filled with 313 zero bytes, the size
                // the existing layout comment gives for it.
                for (int i = 0; i < 313; i++)
                {
                    data.Add(0);
                }
            }
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// Builds the hardware configuration packet from testInfo.HardwareConfigInfo and the
        /// calibration arguments. calibrationType changes only the active-output field and the
        /// later mode byte; everything else comes from testInfo or the absolute/relative arguments.
        /// Debounce and Deglitch are divided by Constants.TimeCoeficcient and truncated to int
        /// before being sent as 16-bit values.
        /// </summary>
        public static AMProSendPacket GetHardwareConfigCommand(TestInfo testInfo, int absVoltage, int absCurrent, int relative,
            int calibrationSignalForCalibration, CalibrationType calibrationType, int calibrationVoltageCurrentIndex, bool CalibrationOldBinary)
        {
            List<byte> data = new List<byte>();

            //1 4
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.HardwareConfig));

            //2 1
            data.Add(Utilities.ToByte(CalibrationOldBinary));

            //3 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.BinaryOutputActiveItems));
            //4 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.BinaryInputActiveItems));

            //5 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.BinaryInput9));
            //6 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.BinaryInput10));

            //7 8
            for (int i = 0; i < testInfo.HardwareConfigInfo.BinaryInputTypes.Length; i++)
            {
                // The per-input arrays are written one entry at a time, so their lengths set how
                // many bytes each block takes; the existing comments record the expected sizes.
                data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.BinaryInputTypes[i]));
            }

            //8 32
            for (int i = 0; i < testInfo.HardwareConfigInfo.Threshold.Length; i++)
            {
                // Each threshold passes through Arithmetic.Mathematics.GetMili and is written as a
                // full integer rather than a byte.
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(testInfo.HardwareConfigInfo.Threshold[i])));
            }

            //9 8
            for (int i = 0; i < testInfo.HardwareConfigInfo.IsReverse.Length; i++)
            {
                data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.IsReverse[i]));
            }

            //10 8
            for (int i = 0; i < testInfo.HardwareConfigInfo.ShowResult.Length; i++)
            {
                data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.ShowResult[i]));
            }

            //11 2
            data.AddRange(Utilities.GetUInt16ToByte((int)(testInfo.HardwareConfigInfo.Debounce / Constants.TimeCoeficcient)));

            //12 2
            data.AddRange(Utilities.GetUInt16ToByte((int)(testInfo.HardwareConfigInfo.Deglitch / Constants.TimeCoeficcient)));

            //13 2
            switch (calibrationType)
            {
                // No calibration and the AC calibration kinds send the configured
                // AnalogOutputActiveItems unchanged. The other kinds replace it with a value
                // chosen from the calibration arguments.
                case CalibrationType.None:
                case CalibrationType.BinaryInputAC:
                case CalibrationType.AnalogInputAC:
                    data.AddRange(Utilities.GetUInt16ToByte(testInfo.HardwareConfigInfo.AnalogOutputActiveItems));
                    break;
                case CalibrationType.AnalogOutput:
                    // Integer division maps the calibration signal to a single bit. With a column
                    // count of N, signals 0..N-1 give 2^0 = 1, signals N..2N-1 give 2 and signals
                    // 2N..3N-1 give 4. The double result of Math.Pow is cast back to int.
                    data.AddRange(Utilities.GetUInt16ToByte((int)System.Math.Pow(2, calibrationSignalForCalibration / Constants.CountCalibrationAnalogOutputColumns)));
                    break;
                case CalibrationType.VoltageCurrent:
                    // Like the analog-output case, but the quotient is halved again, so each bit
                    // spans 2N signals: with N columns, signals 0..2N-1 give 1 and 2N..4N-1 give
                    // 2.
                    data.AddRange(Utilities.GetUInt16ToByte((int)System.Math.Pow(2, calibrationSignalForCalibration / Constants.CountCalibrationVoltageCurrentColumns / 2)));
                    break;
                case CalibrationType.BinaryInputDC:
                    // DC binary-input calibration always sends the value 1 in this field.
                    data.AddRange(Utilities.GetUInt16ToByte(1));
                    break;
                case CalibrationType.AnalogInputDC:
                    // Voltage/current indexes 0 and 1 send 64; any other index sends 1.
                    if (calibrationVoltageCurrentIndex == 0 || calibrationVoltageCurrentIndex == 1)
                    {
                        data.AddRange(Utilities.GetUInt16ToByte(64));
                    }
                    else
                    {
                        data.AddRange(Utilities.GetUInt16ToByte(1));
                    }
                    break;
            }

            //14 4
            data.AddRange(Utilities.GetBytes(testInfo.HardwareConfigInfo.FrameCount));

            //15 4
            int totalFragCount = 0;
            // The fragment total counts fragments across every frame in FrameInfoList, regardless
            // of the FrameCount value sent just before it. A list of frames with 3, 0 and 5
            // fragments sends 8.
            for (int i = 0; i < testInfo.FrameInfoList.Count; i++)
            {
                totalFragCount += testInfo.FrameInfoList[i].FragInfoList.Count;
            }
            data.AddRange(Utilities.GetBytes(totalFragCount));
            //16 4
            data.AddRange(Utilities.GetBytes(testInfo.HardwareConfigInfo.NumberOfRepetition));

            //17 4
            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(testInfo.HardwareConfigInfo.RepetitionDelay)));

            //18 4
            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(testInfo.HardwareConfigInfo.TestDelay)));

            //19 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.StartCondition));

            //20 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.Hour));
            //21 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.Minute));
            //22 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.Second));

            //23 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.OffAllRelayAndOpto));

            //24 1
            switch (calibrationType)
            {
                // Chooses the calibration mode byte: 0 for no calibration or the AC kinds, 4 for
                // DC binary input and 5 for DC analog input. The analog-output and voltage/current
                // cases derive it from their arguments. A CalibrationType not listed here writes
                // no byte, which moves every later field up by one.
                case CalibrationType.None:
                case CalibrationType.BinaryInputAC:
                case CalibrationType.AnalogInputAC:
                    data.Add(Utilities.ToByte(0));
                    break;
                case CalibrationType.AnalogOutput:
                    // With N columns, a signal whose remainder mod N is 0 or 1 sends 1 and a
                    // remainder of 2 sends 2. Larger remainders fall to the else branch and send
                    // 0, so with N = 4, signal 7 (remainder 3) sends 0.
                    if (calibrationSignalForCalibration % Constants.CountCalibrationAnalogOutputColumns <= 1)
                    {
                        data.Add(Utilities.ToByte(1));
                    }
                    else if (calibrationSignalForCalibration % Constants.CountCalibrationAnalogOutputColumns <= 2)
                    {
                        data.Add(Utilities.ToByte(2));
                    }
                    else
                    {
                        data.Add(Utilities.ToByte(0));
                    }
                    break;
                case CalibrationType.VoltageCurrent:
                    // The voltage/current index is offset by 10, so index 0 sends 10 and index 3
                    // sends 13.
                    data.Add(Utilities.ToByte(calibrationVoltageCurrentIndex + 10));
                    break;
                case CalibrationType.BinaryInputDC:
                    data.Add(Utilities.ToByte(4));
                    break;
                case CalibrationType.AnalogInputDC:
                    data.Add(Utilities.ToByte(5));
                    break;
            }

            //25 2
            data.AddRange(Utilities.GetUInt16ToByte(testInfo.HardwareConfigInfo.Disable_Error_Self));

            //26 4
            data.AddRange(Utilities.GetBytes(absVoltage));
            //27 4
            data.AddRange(Utilities.GetBytes(absCurrent));
            //28 4
            data.AddRange(Utilities.GetBytes(relative));
            //29 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.ShowActualValue));
            //30 16
            for (int i = 0; i < Constants.CountActualAnalog; i++)
            {
                // The loop bound is Constants.CountActualAnalog, not the array length, so
                // ShowActualAnalog must hold at least that many entries or indexing throws. The
                // binary loop below has the same rule with CountActualBinary.
                data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.ShowActualAnalog[i]));
            }
            //31 8
            for (int i = 0; i < Constants.CountActualBinary; i++)
            {
                data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.ShowActualBinary[i]));
            }
            //32 4
            data.AddRange(Utilities.GetBytes(testInfo.HardwareConfigInfo.NumberOf100u));
            //33 4
            data.AddRange(Utilities.GetBytes(testInfo.HardwareConfigInfo.SWitchOffAfterTest));
            //34 4
            data.AddRange(Utilities.GetBytes(testInfo.HardwareConfigInfo.TurnOffRelayForWinding));
            //35 2
            data.AddRange(Utilities.GetUInt16ToByte(testInfo.HardwareConfigInfo.Disable_Error_Other));

            //36 2
            data.AddRange(Utilities.GetUInt16ToByte(testInfo.HardwareConfigInfo.Disable_Error_BinaryOverVoltage));

            //37 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.Binary9RelayConfig));

            //38 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.Simulation));

            //39 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.MaximumFanDuringTest));

            //40 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.CB_CommandTrigger));

            //41 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.CB_MinTime));

            //42 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.CB_BinOutMode));

            //43 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.BinaryLikeSerial));

            //44 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.SerialIsEnable));
            //45 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.SerialIsForCalibration));

            //46 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.SerialBaudRate));

            //47 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.SerialData));

            //48 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.SerialStop));

            //49 1
            data.Add(Utilities.ToByte(testInfo.HardwareConfigInfo.SerialParity));

            //50 
            byte[] sendBytes = Utilities.GetBytes(testInfo.HardwareConfigInfo.InitialSerialCommand);
            // The serial command fills a fixed block of LengthSerialPacket - 1 bytes. Bytes are
            // copied while they last and the rest are zero-padded; any bytes beyond the block are
            // dropped. A 3-byte command gives those 3 bytes followed by zeros.
            for (int i = 0; i < Constants.LengthSerialPacket - 1; i++)
            {
                if (sendBytes.Length > i)
                {
                    data.Add(sendBytes[i]);
                }
                else
                {
                    // Zero padding keeps the block the same width however short the command is.
                    data.Add(0);
                }
            }

            //51 1
            data.Add((byte)sendBytes.Length);

            // The closing length byte is sendBytes.Length cast to byte, so it records the full
            // command length even when the block above kept fewer bytes.
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// Encodes one frame in one of two layouts chosen by whether it has fragments. The first
        /// byte after the FrameInfo code is 0 for the frame-settings layout and 1 for the
        /// fragment-table layout. The settings layout uses totalFragCount and frameNumber. The
        /// table layout writes the frame's own fragment count and frameNumber, then every
        /// fragment's channel values.
        /// </summary>
        public static AMProSendPacket GetTestDataCommand(FrameInfo frameInfo, int totalFragCount, int startFragIndex, int frameNumber,
            int calibrationSignalForCalibration, CalibrationType calibrationType, int calibrationVoltageCurrentIndex)
        {
            List<byte> data = new List<byte>();
            //1 4
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.FrameInfo));

            // An empty FragInfoList selects the settings layout; any fragments select the table
            // layout in the else branch.
            if (frameInfo.FragInfoList.Count == 0)
            {

                //2 1
                data.Add(Utilities.ToByte(0));
                //3 4
                data.AddRange(Utilities.GetBytes(totalFragCount));
                //4 1
                data.Add(Utilities.ToByte(frameInfo.FrameType));
                //5 1
                data.Add(Utilities.ToByte(frameInfo.AnalogOutputMode));
                //6 1
                data.Add(Utilities.ToByte(frameInfo.StateTerminationType));
                //7 4
                data.AddRange(frameInfo.TriggerCarefulCondition);
                //8 1
                data.Add(Utilities.ToByte(frameInfo.TriggerLogic));
                //9 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.TimeOut)));
                //10 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.TriggerLogicMinimumTime)));
                //11 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.DelayAfterTrigger)));
                //12 8
                data.Add(Utilities.ToByte(frameInfo.BinOutShortCircuitContacts));
                //13 2
                data.Add(Utilities.ToByte(frameInfo.DisableErrorOther));
                //14 2
                data.Add(Utilities.ToByte(frameInfo.DisableErrorOvervoltageOfBinary));
                //15 2
                data.Add(Utilities.ToByte(frameInfo.DisableGetActual));
                //16 2
                data.Add(Utilities.ToByte(frameInfo.ContinueLastStateAmplitudeStatus));
                //17 4
                switch (frameInfo.OvercurrentErrorType)
                {
                    // Only overcurrent error types 0, 1 and 2 are accepted, each sent as the same
                    // single byte.
                    case 0:
                        data.Add(0);
                        break;
                    case 1:
                        data.Add(1);
                        break;
                    case 2:
                        data.Add(2);
                        break;
                    default:
                        // Any other type throws before a packet is created, so no partial payload
                        // escapes.
                        throw new System.ArgumentOutOfRangeException("OvercurrentErrorType");
                }
                //18 4
                data.AddRange(Utilities.GetBytes((int)(frameInfo.OvercurrentError)));
                //19 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.OvercurrentTheresholdError)));
                //20 2
                data.AddRange(Utilities.GetUInt16ToByte(frameInfo.DisableRelay));

                //21 4
                data.AddRange(Utilities.GetBytes(frameNumber));

                //22 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState1[0])));
                //23 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState2[0])));
                //24 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState3[0])));
                //25 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState4[0])));
                //26 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState1[1])));
                //27 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState2[1])));
                //28 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState3[1])));
                //29 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState4[1])));
                //30 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState1[2])));
                //31 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState2[2])));
                //32 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState3[2])));
                //33 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState4[2])));
                //34 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState1[3])));
                //35 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState2[3])));
                //36 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState3[3])));
                //37 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.BinOutChangeState4[3])));

                //38 8
                data.Add(Utilities.ToByte(frameInfo.BinOutTransientMode[0] ? 1 : 0));
                // BinOutTransientMode, BinOutTrigger and BinOutToggle are each written for indexes
                // 0..3, one byte per entry, so each needs at least four entries. The
                // BinOutChangeState1..4 values above are interleaved instead: index 0 of all four
                // states, then index 1, up to index 3.
                data.Add(Utilities.ToByte(frameInfo.BinOutTransientMode[1] ? 1 : 0));
                data.Add(Utilities.ToByte(frameInfo.BinOutTransientMode[2] ? 1 : 0));
                data.Add(Utilities.ToByte(frameInfo.BinOutTransientMode[3] ? 1 : 0));
                //41 8
                data.Add(Utilities.ToByte(frameInfo.BinOutTrigger[0]));
                data.Add(Utilities.ToByte(frameInfo.BinOutTrigger[1]));
                data.Add(Utilities.ToByte(frameInfo.BinOutTrigger[2]));
                data.Add(Utilities.ToByte(frameInfo.BinOutTrigger[3]));
                //45 16
                data.Add(Utilities.ToByte(frameInfo.BinOutToggle[0]));
                data.Add(Utilities.ToByte(frameInfo.BinOutToggle[1]));
                data.Add(Utilities.ToByte(frameInfo.BinOutToggle[2]));
                data.Add(Utilities.ToByte(frameInfo.BinOutToggle[3]));

                //46 2
                data.Add(Utilities.ToByte(frameInfo.ContinuseFreq));

                //47 1
                data.Add(Utilities.ToByte(frameInfo.TimeRefrenceFromThisState));

                //48 1
                data.Add(Utilities.ToByte(frameInfo.Synchronizer_Mode));

                //49 1
                data.Add(Utilities.ToByte(frameInfo.Synchronizer_System2));

                //50 1
                data.Add(Utilities.ToByte(frameInfo.Synchronizer_AmpUp));
                //51 1
                data.Add(Utilities.ToByte(frameInfo.Synchronizer_AmpDown));
                //52 1
                data.Add(Utilities.ToByte(frameInfo.Synchronizer_FreqUp));
                //53 1
                data.Add(Utilities.ToByte(frameInfo.Synchronizer_FreqDown));

                //54 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.Synchronizer_DAmp)));
                //55 4
                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(frameInfo.Synchronizer_DFreq)));

                //56 
                byte[] sendBytes = Utilities.GetBytes(frameInfo.SerialCommand);
                // Same fixed-width serial block as in the hardware configuration: the command is
                // copied or zero-padded to LengthSerialPacket - 1 bytes, then followed by its full
                // length as one byte.
                for (int i = 0; i < Constants.LengthSerialPacket - 1; i++)
                {
                    if (sendBytes.Length > i)
                    {
                        data.Add(sendBytes[i]);
                    }
                    else
                    {
                        data.Add(0);
                    }
                }

                //57 1
                data.Add((byte)sendBytes.Length);
            }
            else
            {
                // The table layout writes its count and frame number with GetUInt32ToByte, while
                // the settings layout writes totalFragCount with GetBytes.
                int fragCount = frameInfo.FragInfoList.Count;
                //2 1
                data.Add(Utilities.ToByte(1));
                //3 4
                data.AddRange(Utilities.GetUInt32ToByte(fragCount));
                //4 4
                // with real frame number
                data.AddRange(Utilities.GetUInt32ToByte(frameNumber));
                int index;
                FragInfo fragInfo;
                // A calibration signal of -1 selects the TableOutput values; any other value
                // selects the Table values. Both loops write the same shape.
                if (calibrationSignalForCalibration == -1)
                {
                    for (int k = 0; k < fragCount; k++)
                    {
                        index = k;
                        fragInfo = frameInfo.FragInfoList[index];

                        // For each of Constants.ChannelCount channels three values are written in
                        // row order 0, 1, 2, so each fragment adds ChannelCount × 3 values, then
                        // Bin and RampTime.
                        for (int i = 0; i < Constants.ChannelCount; i++)
                        {
                            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.TableOutput[0][i])));
                            // Row 1 goes through GetMiliP for every frame type except Transient,
                            // which uses GetMili like rows 0 and 2.
                            if (frameInfo.FrameType != FrameType.Transient)
                            {
                                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMiliP(fragInfo.TableOutput[1][i])));
                            }
                            else
                            {
                                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.TableOutput[1][i])));
                            }
                            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.TableOutput[2][i])));
                        }
                        // Bin is written as a 16-bit value and RampTime through GetMili, closing
                        // each fragment's record.
                        data.AddRange(Utilities.GetUInt16ToByte(fragInfo.Bin));
                        data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.RampTime)));
                    }
                }
                else
                {
                    for (int k = 0; k < fragCount; k++)
                    {
                        index = k;
                        fragInfo = frameInfo.FragInfoList[index];

                        for (int i = 0; i < Constants.ChannelCount; i++)
                        {
                            // Reads the Table rows in the same channel and row order as the
                            // TableOutput branch, so the receiver sees an identical structure.
                            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.Table[0][i])));
                            if (frameInfo.FrameType != FrameType.Transient)
                            {
                                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMiliP(fragInfo.Table[1][i])));
                            }
                            else
                            {
                                data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.Table[1][i])));
                            }
                            data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.Table[2][i])));
                        }
                        data.AddRange(Utilities.GetUInt16ToByte(fragInfo.Bin));
                        data.AddRange(Utilities.GetBytes(Arithmetic.Mathematics.GetMili(fragInfo.RampTime)));
                    }
                }
            }
            return new AMProSendPacket(data.ToArray());
        }
        public static AMProSendPacket GetStopCommandWihoutGetData()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.Stop));
            return new AMProSendPacket(data.ToArray());
        }

        public static AMProSendPacket GetClearErrorCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.ClearError));
            return new AMProSendPacket(data.ToArray());
        }

        public static AMProSendPacket GetResetCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.ResetHardware));
            return new AMProSendPacket(data.ToArray());
        }

        public static AMProSendPacket GetKeyTriggerCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.KeyTrigger));
            return new AMProSendPacket(data.ToArray());
        }

        public static AMProSendPacket GetAliveCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetBytes(SendAndRecievePacketTypes.Alive));
            return new AMProSendPacket(data.ToArray());
        }
        #endregion
        #region General Settings Command
        /// <summary>
        /// The general-settings builders below use literal command codes written with
        /// GetUInt32ToByte instead of SendAndRecievePacketTypes values.
        /// </summary>
        public static AMProSendPacket GeneralSettings_GetReadIpConfigCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetUInt32ToByte(183));
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// Opens the flash image sequence; the version follows the code as a 32-bit value.
        /// </summary>
        public static AMProSendPacket GeneralSettings_GetStartFlashImageCommand(int version)
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetUInt32ToByte(123456123));
            data.AddRange(Utilities.GetUInt32ToByte(version));
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// The segment number precedes the segment bytes, which are appended unchanged. Their count
        /// is not checked here, so the caller sets the segment size.
        /// </summary>
        public static AMProSendPacket GeneralSettings_GetImage1KSegmentCommand(int segmentNumber, List<byte> lstImage1KBSegment)
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetUInt32ToByte(123));
            data.AddRange(Utilities.GetUInt32ToByte(segmentNumber));
            data.AddRange(lstImage1KBSegment);
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// Carries only its code; it pairs with the start and segment builders above.
        /// </summary>
        public static AMProSendPacket GeneralSettings_GetEndFlashImageCommand()
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetUInt32ToByte(167));
            return new AMProSendPacket(data.ToArray());
        }

        /// <summary>
        /// Writes each address as four single bytes taken from the first four array entries, so
        /// every array needs at least four entries and macAddress at least six. Each entry is
        /// narrowed to a byte by Utilities.ToByte.
        /// </summary>
        public static AMProSendPacket GeneralSettings_GetIPSubnetGatewayDNSCommand(int[] ip, int[] subnet, int[] gateWay, int[] dns, int port,
                            int serialNumber, int minimunVersion, int[] macAddress)
        {
            List<byte> data = new List<byte>();
            data.AddRange(Utilities.GetUInt32ToByte(199));

            data.Add(Utilities.ToByte(ip[0]));
            data.Add(Utilities.ToByte(ip[1]));
            data.Add(Utilities.ToByte(ip[2]));
            data.Add(Utilities.ToByte(ip[3]));

            // The gateway is written before the subnet, opposite to the parameter order.
            data.Add(Utilities.ToByte(gateWay[0]));
            data.Add(Utilities.ToByte(gateWay[1]));
            data.Add(Utilities.ToByte(gateWay[2]));
            data.Add(Utilities.ToByte(gateWay[3]));

            data.Add(Utilities.ToByte(subnet[0]));
            data.Add(Utilities.ToByte(subnet[1]));
            data.Add(Utilities.ToByte(subnet[2]));
            data.Add(Utilities.ToByte(subnet[3]));

            data.Add(Utilities.ToByte(dns[0]));
            data.Add(Utilities.ToByte(dns[1]));
            data.Add(Utilities.ToByte(dns[2]));
            data.Add(Utilities.ToByte(dns[3]));

            // The port is sent as 16 bits, followed by a literal 0 through GetBytes and then
            // minimunVersion.
            data.AddRange(Utilities.GetUInt16ToByte(port));
            data.AddRange(Utilities.GetBytes(0));
            data.AddRange(Utilities.GetBytes(minimunVersion));

            // The six MAC entries close the packet in index order 0..5.
            data.Add(Utilities.ToByte(macAddress[0]));
            data.Add(Utilities.ToByte(macAddress[1]));
            data.Add(Utilities.ToByte(macAddress[2]));
            data.Add(Utilities.ToByte(macAddress[3]));
            data.Add(Utilities.ToByte(macAddress[4]));
            data.Add(Utilities.ToByte(macAddress[5]));

            return new AMProSendPacket(data.ToArray());
        }
        #endregion

        public static AMProSendPacket GetClearCounterErrorOvercurrentCommand()
        {
            // The list is seeded directly with the code bytes; the packet carries nothing else.
            List<byte> data = new List<byte>(Utilities.GetUInt32ToByte(3072));
            return new AMProSendPacket(data.ToArray());
        }


        public static AMProSendPacket GetVDCActualValueCommand(int offset)
        {
            // The offset follows the code as a 32-bit value.
            List<byte> data = new List<byte>(Utilities.GetUInt32ToByte(65537));
            data.AddRange(Utilities.GetUInt32ToByte(offset));

            return new AMProSendPacket(data.ToArray());
        }


        #region SPI
        public static AMProSendPacket GetSPITestCommand(int index)
        {
            // Only one byte of index is sent after the code.
            List<byte> data = new List<byte>(Utilities.GetUInt32ToByte(5));
            data.Add(Utilities.ToByte(index));

            return new AMProSendPacket(data.ToArray());
        }
        #endregion

        #region Others

        public static AMProSendPacket GetADDEbugCommand(int index)
        {
            // index is narrowed to a single byte after the literal code.
            List<byte> data = new List<byte>(Utilities.GetUInt32ToByte(65539));
            data.Add(Utilities.ToByte(index));
            return new AMProSendPacket(data.ToArray());
        }

        public static AMProSendPacket GetOtherCommand(string value)
        {
            // A zero code precedes the text, encoded with Encoding.ASCII. Characters outside ASCII
            // become '?', and a null value makes GetBytes throw ArgumentNullException.
            List<byte> data = new List<byte>(Utilities.GetBytes(0));
            data.AddRange(System.Text.Encoding.ASCII.GetBytes(value));
            return new AMProSendPacket(data.ToArray());
        }
        #endregion
        #endregion
    }
}
