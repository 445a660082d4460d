/*
 * Gathers what one test run needs: a hardware snapshot in HardwareConfigInfo and one FrameInfo per
 * frame of a _Test. The constructors that take arguments first run the parameterless ones to
 * allocate lists and arrays, then call Load, so Load finds non-null containers to write into. Load
 * either rebuilds the frames or reloads them in place. Fill only refreshes what already exists and
 * never adds or removes frames. HaveError, ErrorString and the frame time lists are worked out
 * from FrameInfoList on each read rather than stored.
 */
using System;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Per-test data: hardware settings plus one FrameInfo per test frame, in the same order as
    /// test.FrameList.
    /// </summary>
    public class TestInfo : IDisposable
    {
        private int index;

        /// <summary>
        /// Allocates empty containers so that Load, HaveError and the time methods can run without
        /// null checks. ResultDataList and AnalogActualValue are only created here; no other member
        /// of this class writes to them.
        /// </summary>
        public TestInfo()
        {
            this.HardwareConfigInfo = new HardwareConfigInfo();
            FrameInfoList = new List<FrameInfo>();
            ResultDataList = new List<TestResultData>();
            AnalogActualValue = new List<List<double>>();
        }

        /// <summary>
        /// Because this() runs first, FrameInfoList starts empty. Load therefore takes its rebuild
        /// branch unless the test has no frames, and with no frames both branches do nothing.
        /// </summary>
        public TestInfo(_Test test, _BaseFrag fragNew, _BaseFrag fragDelta, _BaseFrag fragFinal, ControllerRoomTypes roomType, AMTData amtData, double sampleRate, int turnOffRelayForWinding) : this()
        {
            Load(test, fragNew, fragDelta, fragFinal, roomType, amtData, sampleRate, turnOffRelayForWinding);
        }

        ~TestInfo()
        {
        }

        public HardwareConfigInfo HardwareConfigInfo
        {
            get;
            set;
        }

        public List<FrameInfo> FrameInfoList
        {
            get;
            set;
        }

        /// <summary>
        /// Stored in a field named index; it is not used elsewhere in this class.
        /// </summary>
        public int TestPointIndex
        {
            get { return index; }
            set { index = value; }
        }

        public List<TestResultData> ResultDataList
        {
            get;
            set;
        }

        public List<List<double>> AnalogActualValue
        {
            get;
            set;
        }

        /// <summary>
        /// An empty FrameInfoList, or one where no frame reports an error, gives false. Each
        /// frame's HaveError is read again on every call, so the result follows later changes in
        /// the frames.
        /// </summary>
        public bool HaveError
        {
            get
            {
                for (int i = 0; i < FrameInfoList.Count; i++)
                {
                    if (FrameInfoList[i].HaveError)
                    {
                        // Returns true on the first frame that reports an error.
                        return FrameInfoList[i].HaveError;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns an empty string when no frame reports an error. Entries are joined by a newline
        /// only between them. For example, frame 1 with error text "a\nb" gives "Frame Info (1)", a
        /// newline, two tabs and "a", then a newline, one tab and "b".
        /// </summary>
        public string ErrorString
        {
            get
            {
                string ret = "";
                for (int i = 0; i < FrameInfoList.Count; i++)
                {
                    if (FrameInfoList[i].HaveError)
                    {
                        // Each failing frame is listed under its position, with its own lines
                        // indented one tab further.
                        ret = ret + (string.IsNullOrEmpty(ret) ? "" : "\n") + "Frame Info (" + i.ToString() + ")\n\t\t" + FrameInfoList[i].ErrorString.Replace("\n", "\n\t");
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Hardware settings are loaded before the frames. The three fragments reach the frames
        /// only when they are rebuilt. The in-place reload gives each FrameInfo just its test
        /// frame, room type and sample rate, and amtData goes only to the hardware snapshot.
        /// </summary>
        public void Load(_Test test, _BaseFrag fragNew, _BaseFrag fragDelta, _BaseFrag fragFinal, ControllerRoomTypes roomType, AMTData amtData, double sampleRate, int turnOffRelayForWinding)
        {
            this.HardwareConfigInfo.Load(test, amtData, sampleRate, turnOffRelayForWinding);
            // Frames are rebuilt from scratch for the General room type, on first load and when
            // the test has another number of frames (a test built anew). Otherwise the existing
            // frames are reloaded in place.
            if (roomType == ControllerRoomTypes.General || FrameInfoList.Count != test.FrameList.Count)
            {
                // The old frames are disposed before the list is refilled.
                Utilities.DisposeClear(FrameInfoList);
                // Frames are created in test.FrameList order, so index i refers to the same frame
                // in both lists.
                for (int i = 0; i < test.FrameList.Count; i++)
                {
                    this.FrameInfoList.Add(new FrameInfo(test.FrameList[i], fragNew, fragDelta, fragFinal, roomType, sampleRate));
                }
            }
            else
            {
                // This branch is reached only when the two counts already match, so index i is
                // valid in both lists.
                for (int i = 0; i < test.FrameList.Count; i++)
                {
                    this.FrameInfoList[i].Load(test.FrameList[i], roomType, sampleRate);
                }
            }
        }

        /// <summary>
        /// Unlike Load, Fill takes no fragments and never constructs or disposes frames. It
        /// refreshes the hardware settings first and then the existing FrameInfo objects.
        /// </summary>
        public void Fill(_Test test, ControllerRoomTypes roomType, AMTData amtData, double sampleRate, int turnOffRelayForWinding)
        {
            this.HardwareConfigInfo.Fill(test, amtData, sampleRate, turnOffRelayForWinding);
            // A count mismatch only shows a message. The loop then fills only the frames present
            // in both lists.
            if (FrameInfoList.Count != test.FrameList.Count)
            {
                // The message box is shown before any frame is filled. Execution continues after
                // it is closed, so a mismatch does not stop the fill.
                MySystem.Windows.Forms.MessageBox.Show("ERROR:Library.DataManager.TestInfo Line 39");
            }

            // Bounding by both counts leaves extra entries on either side untouched. For example,
            // 3 test frames and 5 FrameInfo entries fill only the first three, and the last two
            // keep their earlier data.
            for (int i = 0; i < test.FrameList.Count && i < FrameInfoList.Count; i++)
            {
                this.FrameInfoList[i].Fill(test.FrameList[i], roomType, sampleRate);
            }
        }

        /// <summary>
        /// Returns one duration per frame, in FrameInfoList order. An empty list gives an empty
        /// result.
        /// </summary>
        public List<double> GetFrameTimes()
        {
            List<double> ret = new List<double>();
            for (int i = 0; i < FrameInfoList.Count; i++)
            {
                // A frame with termination type 0 lasts its TimeOut; any other type counts as 1.
                ret.Add(FrameInfoList[i].StateTerminationType == 0 ? FrameInfoList[i].TimeOut : 1);
            }

            return ret;
        }

        /// <summary>
        /// Each entry adds the current frame's time to the previous entry, so the last value equals
        /// the sum of GetFrameTimes. Reading ret[i - 1] is valid because entries are appended in
        /// index order.
        /// </summary>
        public List<double> GetCumulativeFrameTimes()
        {
            List<double> ret = new List<double>();
            for (int i = 0; i < FrameInfoList.Count; i++)
            {
                // Running total of the frame times. For example, timeouts 2 and 3 plus a
                // non-timeout frame give 2, 5, 6.
                ret.Add((i - 1 >= 0 ? ret[i - 1] : 0) + (FrameInfoList[i].StateTerminationType == 0 ? FrameInfoList[i].TimeOut : 1));
            }

            return ret;
        }

        /// <summary>
        /// Leaves FrameInfoList null, so HaveError, ErrorString, Load, Fill and both time methods
        /// throw NullReferenceException if they are called after Dispose.
        /// </summary>
        public void Dispose()
        {
            // Exceptions are swallowed so Dispose never throws, even when the list is already
            // null.
            try
            {
                Utilities.DisposeClear(FrameInfoList);
                this.FrameInfoList = null;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Snapshot of the hardware setup that is sent for one test. The array sizes here must cover
    /// Constants.BinaryInputCount, and the lists must hold at least CountActualAnalog and
    /// CountActualBinary items, because Load writes by index.
    /// </summary>
    public class HardwareConfigInfo : IDisposable
    {
        /// <summary>
        /// Numeric arrays start at zero and the bool arrays at false, except ShowResult. Load
        /// overwrites BinaryInputTypes with a new array but writes the other arrays element by
        /// element.
        /// </summary>
        public HardwareConfigInfo()
        {
            BinaryInputTypes = new int[8];
            Threshold = new double[8];
            IsReverse = new bool[8];
            // All binary results are shown by default until Load overwrites them.
            ShowResult = new bool[] { true, true, true, true, true, true, true, true };
            ApplyVDC = new double[8];
            // The capacity argument does not size the list; the twelve literal items do. Load
            // writes voltage channels first and then current channels after them, so the two
            // counts together must not exceed the item count.
            ShowActualAnalog = new System.Collections.Generic.List<bool>(Constants.CountActualAnalog) { false, false, false, false, false, false, false, false, false, false, false, false };
            // Ten items. Load writes this list by index up to Constants.CountActualBinary, reading
            // the same count of entries from ContactDataList.
            ShowActualBinary = new System.Collections.Generic.List<bool>(Constants.CountActualBinary) { false, false, false, false, false, false, false, false, false, false };
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the indexed writes in Load land in arrays
        /// and lists that already exist.
        /// </summary>
        public HardwareConfigInfo(_Test test, AMTData amtData, double sampleRate, int turnOffRelayForWinding) : this()
        {
            Load(test, amtData, sampleRate, turnOffRelayForWinding);
        }

        ~HardwareConfigInfo()
        {
        }

        public int BinaryInputActiveItems
        {
            get;
            set;
        }

        public int BinaryOutputActiveItems
        {
            get;
            set;
        }

        public int BinaryInput9
        {
            get;
            set;
        }

        public int BinaryInput10
        {
            get;
            set;
        }

        public int[] BinaryInputTypes
        {
            get;
            set;
        }

        public double[] Threshold
        {
            get;
            set;
        }

        public bool[] IsReverse
        {
            get;
            set;
        }

        public bool[] ShowResult
        {
            get;
            set;
        }

        public double[] ApplyVDC
        {
            get;
            set;
        }

        public double Debounce
        {
            get;
            set;
        }

        public double Deglitch
        {
            get;
            set;
        }

        public int AnalogOutputActiveItems
        {
            get;
            set;
        }

        public int FrameCount
        {
            get;
            set;
        }

        public int NumberOfRepetition
        {
            get;
            set;
        }

        public double RepetitionDelay
        {
            get;
            set;
        }

        public double TestDelay
        {
            get;
            set;
        }

        public int StartCondition
        {
            get;
            set;
        }

        public int Hour
        {
            get;
            set;
        }

        public int Minute
        {
            get;
            set;
        }

        public int Second
        {
            get;
            set;
        }

        public bool OffAllRelayAndOpto
        {
            get;
            set;
        }

        public bool ShowActualValue
        {
            get;
            set;
        }

        public System.Collections.Generic.List<bool> ShowActualAnalog
        {
            get;
            set;
        }

        public System.Collections.Generic.List<bool> ShowActualBinary
        {
            get;
            set;
        }

        public int NumberOf100u
        {
            get;
            set;
        }

        public int SWitchOffAfterTest
        {
            get;
            set;
        }

        public int TurnOffRelayForWinding
        {
            get;
            set;
        }

        public int Disable_Error_Other
        {
            get;
            set;
        }

        public int Disable_Error_Overcurrent
        {
            get;
            set;
        }

        public int Disable_Error_Self
        {
            get;
            set;
        }

        public int Disable_Error_Thermal
        {
            get;
            set;
        }

        public bool Disable_Error_OvercurrentBinary9
        {
            get;
            set;
        }

        public int Disable_Error_BinaryOverVoltage
        {
            get;
            set;
        }

        public int Binary9RelayConfig
        {
            get;
            set;
        }

        public bool Simulation
        {
            get;
            set;
        }

        public int MaximumFanDuringTest
        {
            get;
            set;
        }

        public bool CB_CommandTrigger
        {
            get;
            set;
        }

        public int CB_MinTime
        {
            get;
            set;
        }

        public int CB_BinOutMode
        {
            get;
            set;
        }

        public int BinaryLikeSerial
        {
            get;
            set;
        }

        public bool SerialIsEnable
        {
            get;
            set;
        }

        public bool SerialIsForCalibration
        {
            get;
            set;
        }

        public Serial_BaudRate SerialBaudRate
        {
            get;
            set;
        }

        public Serial_Data SerialData
        {
            get;
            set;
        }

        public Serial_Stop SerialStop
        {
            get;
            set;
        }

        public Serial_Parity SerialParity
        {
            get;
            set;
        }

        public string InitialSerialCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Takes the frame count from test.FrameList and the repetition, delay, start-time and
        /// start-condition values from the test. It passes the AMT data, sample rate and relay
        /// setting through unchanged.
        /// </summary>
        public void Load(_Test test, AMTData amtData, double sampleRate, int turnOffRelayForWinding)
        {
            // Numeric test values are cast to int here, which truncates any fractional repetition
            // count.
            Load(test.HardwareData, test.RioData, test.FrameList.Count, (int)test.NumberOfRepetitions.Value, test.RepetitionDelay.Value, test.TestDelay.Value, test.Hour, test.Minute, test.Second, (int)test.StartCondition, amtData, sampleRate, turnOffRelayForWinding);
        }

        /// <summary>
        /// Assigns the properties in place without clearing anything first. Hardware values come
        /// from hardwareData, device timing from rioData and error-disable flags from amtData. A
        /// null argument, or a ContactDataList shorter than the loop bounds, throws partway through
        /// and leaves earlier properties already updated.
        /// </summary>
        public void Load(HardwareConfiguration hardwareData, QuareLia.Rio._Rio rioData, int frameCount, int numberOfRepetition, double repetitionDelay, double testDelay, int hour, int minute, int second, int startCondition, AMTData amtData, double sampleRate, int turnOffRelayForWinding)
        {
            // Inputs 9 and 10 are reported separately as 0/1 flags, so ContactDataList must hold
            // at least ten entries.
            this.BinaryInputActiveItems = hardwareData.BinaryInputConfig.ActiveItemsWithot2Last;
            this.BinaryOutputActiveItems = hardwareData.BinaryOutputConfig.ActiveItems;
            // This replaces the array allocated in the constructor with a copy of the configured
            // types.
            this.BinaryInputTypes = hardwareData.BinaryInputConfig.Types.ToArray();
            this.BinaryInput9 = hardwareData.BinaryInputConfig.ContactDataList[8].Active ? 1 : 0;
            this.BinaryInput10 = hardwareData.BinaryInputConfig.ContactDataList[9].Active ? 1 : 0;
            // The four arrays are written element by element into the existing arrays. Entries at
            // or above Constants.BinaryInputCount keep whatever they held before.
            for (int i = 0; i < Constants.BinaryInputCount; i++)
            {
                Threshold[i] = hardwareData.BinaryInputConfig.ContactDataList[i].Threshold;
                IsReverse[i] = hardwareData.BinaryInputConfig.ContactDataList[i].IsReverse;
                ShowResult[i] = hardwareData.BinaryInputConfig.ContactDataList[i].ShowResult;
                ApplyVDC[i] = hardwareData.BinaryInputConfig.ContactDataList[i].ApplyVDC;
            }

            // Debounce and deglitch times come from the device settings in rioData, not from
            // hardwareData.
            this.Debounce = rioData.Device.Misc.DebounceTime;
            this.Deglitch = rioData.Device.Misc.DeglitchTime;
            this.AnalogOutputActiveItems = hardwareData.AnalogOutputConfig.ActiveChanelsForSendToDevice;
            this.FrameCount = frameCount;
            this.NumberOfRepetition = numberOfRepetition;
            this.RepetitionDelay = repetitionDelay;
            this.TestDelay = testDelay;
            this.Hour = hour;
            this.Minute = minute;
            this.Second = second;
            this.OffAllRelayAndOpto = hardwareData.OffAllRelayAndOpto;
            this.ShowActualValue = hardwareData.ShowActualValue;
            // As an illustration, with 4 voltage and 3 current outputs, voltage channels use
            // indexes 0 to 3 and current channel 0 lands at index 4. Indexes past the two counts
            // keep their earlier values.
            for (int i = 0; i < Constants.AnalogVoltageOutputCount; i++)
            {
                this.ShowActualAnalog[i] = hardwareData.AnalogOutputConfig.Voltage.ChannelsForHardware[i].ShowActual;
            }

            for (int i = 0; i < Constants.AnalogCurrentOutputCount; i++)
            {
                this.ShowActualAnalog[Constants.AnalogVoltageOutputCount + i] = hardwareData.AnalogOutputConfig.Current.ChannelsForHardware[i].ShowActual;
            }

            // ShowActualBinary reads the same ContactDataList as the binary input settings above,
            // so both follow one contact order.
            for (int i = 0; i < Constants.CountActualBinary; i++)
            {
                this.ShowActualBinary[i] = hardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinary;
            }

            this.StartCondition = startCondition;
            // AMT values are copied as they are. TurnOffRelayForWinding comes from the caller's
            // argument instead of from amtData.
            this.NumberOf100u = amtData.NumberOf100u;
            this.SWitchOffAfterTest = amtData.SWitchOffAfterTest;
            this.TurnOffRelayForWinding = turnOffRelayForWinding;
            this.Disable_Error_Other = amtData.Disable_Error_Other;
            this.Disable_Error_Overcurrent = amtData.Disable_Error_Overcurrent;
            this.Disable_Error_Self = amtData.Disable_Error_Self;
            this.Disable_Error_Thermal = amtData.Disable_Error_Thermal;
            this.Disable_Error_BinaryOverVoltage = amtData.Disable_Error_Binary_OverVoltage;
            this.Disable_Error_OvercurrentBinary9 = amtData.Disable_Error_OvercurrentBinary9;
            // The relay setting is cast to int, so only its numeric value is kept here.
            this.Binary9RelayConfig = (int)hardwareData.BinaryInputConfig.RelayForCurrentBinary9;
            this.Simulation = hardwareData.ExtraSettingConfig.Simulation;
            // Stored as 0/1 rather than bool.
            this.MaximumFanDuringTest = hardwareData.ExtraSettingConfig.MaximumFanDuringTest ? 1 : 0;
            this.CB_CommandTrigger = hardwareData.ExtraSettingConfig.CB_CommandTrigger;
            this.CB_MinTime = hardwareData.ExtraSettingConfig.CB_MinTime;
            this.CB_BinOutMode = hardwareData.ExtraSettingConfig.CB_BinOutMode;
            this.BinaryLikeSerial = hardwareData.ExtraSettingConfig.BinaryLinkeSerial;
            // Serial settings are copied field by field from SerialConfigHardware. Baud rate,
            // data, stop and parity keep their own Serial_ types rather than being turned into
            // numbers.
            this.SerialIsEnable = hardwareData.ExtraSettingConfig.SerialConfigHardware.Enable;
            this.SerialIsForCalibration = hardwareData.ExtraSettingConfig.SerialConfigHardware.ForCalibration;
            this.SerialBaudRate = hardwareData.ExtraSettingConfig.SerialConfigHardware.BaudRate;
            this.SerialData = hardwareData.ExtraSettingConfig.SerialConfigHardware.Data;
            this.SerialStop = hardwareData.ExtraSettingConfig.SerialConfigHardware.Stop;
            this.SerialParity = hardwareData.ExtraSettingConfig.SerialConfigHardware.Parity;
            this.InitialSerialCommand = hardwareData.ExtraSettingConfig.SerialConfigHardware.Command;
        }

        /// <summary>
        /// Same as Load; sampleRate is passed through but is not used by the shown Load.
        /// </summary>
        public void Fill(_Test test, AMTData amtData, double sampleRate, int turnOffRelayForWinding)
        {
            Load(test, amtData, sampleRate, turnOffRelayForWinding);
        }

        /// <summary>
        /// Only the two show lists are cleared and released, and any exception is swallowed. The
        /// arrays stay allocated, but a later Load throws when it reaches ShowActualAnalog.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ShowActualAnalog?.Clear();
                ShowActualAnalog = null;
                ShowActualBinary?.Clear();
                ShowActualBinary = null;
            }
            catch
            {
            }
        }
    }
}
