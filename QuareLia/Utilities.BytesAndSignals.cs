using QuareLia.ComponentModel;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZedGraph;

namespace QuareLia
{
    /// <summary>
    /// Extentions methods class
    /// </summary>
    public static partial class Utilities
    {
        #region GetRoomTypeByFileExtention
        /// <summary>
        /// Gets the controller room type and the sequencer test type by the file extention.
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <param name="roomType">Controller room type</param>
        /// <param name="testType">Sequencer room type</param>
        public static void GetRoomTypeByFileExtention(this string fileName,
            ref ControllerRoomTypes roomType,
            ref SequencerTestTypes testType)
        {
            // These defaults are written before any test, so an unknown extension still leaves
            // Sequencer / Normal. Extensions that set only testType also leave roomType as
            // Sequencer. Only one of the two ref values is changed by a match.
            roomType = ControllerRoomTypes.Sequencer;
            testType = SequencerTestTypes.Normal;

            // Lower-casing makes the match case-insensitive only if every Constants extension is
            // itself lower case. An extension containing upper-case letters could never match.
            fileName = fileName.ToLower();
            // This is a chain of EndsWith checks and the first hit returns. If one extension is a
            // suffix of another, the order decides which type wins, so new entries must be placed
            // with that in mind.
            if (fileName.EndsWith(Constants.DistanceFileExtention))
            {
                roomType = ControllerRoomTypes.Distance;
                return;
            }

            if (fileName.EndsWith(Constants.DifferentialNormalFileExtention))
            {
                roomType = ControllerRoomTypes.DifferentialNormal;
                return;
            }

            if (fileName.EndsWith(Constants.DifferentialHarmonicFileExtention))
            {
                roomType = ControllerRoomTypes.DifferentialHarmonic;
                return;
            }

            if (fileName.EndsWith(Constants.VIStartingFileExtention))
            {
                roomType = ControllerRoomTypes.VIStarting;
                return;
            }

            if (fileName.EndsWith(Constants.OvercurrentFileExtention))
            {
                roomType = ControllerRoomTypes.Overcurrent;
                return;
            }

            if (fileName.EndsWith(Constants.MeterFileExtention))
            {
                roomType = ControllerRoomTypes.Meter;
                return;
            }

            if (fileName.EndsWith(Constants.TransducerFileExtention))
            {
                roomType = ControllerRoomTypes.Transducer;
                return;
            }

            if (fileName.EndsWith(Constants.SynchronizerFileExtention))
            {
                roomType = ControllerRoomTypes.Synchronizer;
                return;
            }

            if (fileName.EndsWith(Constants.VCCFileExtention))
            {
                roomType = ControllerRoomTypes.VCC;
                return;
            }

            // Sets the value already assigned at the top. The branch exists only so the sequencer
            // extension returns before the checks below it.
            if (fileName.EndsWith(Constants.SequencerFileExtention))
            {
                testType = SequencerTestTypes.Normal;
                return;
            }

            if (fileName.EndsWith(Constants.CTFileExtention))
            {
                testType = SequencerTestTypes.CT;
                return;
            }

            if (fileName.EndsWith(Constants.CBFileExtention))
            {
                testType = SequencerTestTypes.CB;
                return;
            }

            if (fileName.EndsWith(Constants.CVTFileExtention))
            {
                testType = SequencerTestTypes.CVT;
                return;
            }

            if (fileName.EndsWith(Constants.TRANSFileExtention))
            {
                testType = SequencerTestTypes.TRANS;
                return;
            }

            // The cable extension maps to the RESISTANCE test type, not to a CABLE member.
            if (fileName.EndsWith(Constants.CABLEFileExtention))
            {
                testType = SequencerTestTypes.RESISTANCE;
                return;
            }

            if (fileName.EndsWith(Constants.RTDFileExtention))
            {
                testType = SequencerTestTypes.RTD;
                return;
            }

            if (fileName.EndsWith(Constants.TEMPLATEFileExtention))
            {
                testType = SequencerTestTypes.TEMPLATE;
                return;
            }

            if (fileName.EndsWith(Constants.FUNCTIONFileExtention))
            {
                testType = SequencerTestTypes.FUNCTION;
                return;
            }

            if (fileName.EndsWith(Constants.OC_QuickFileExtention))
            {
                testType = SequencerTestTypes.OC_Quick;
                return;
            }

            if (fileName.EndsWith(Constants.UO_VoltageFileExtention))
            {
                testType = SequencerTestTypes.UO_Voltage;
                return;
            }
        }
        #endregion GetRoomTypeByFileExtention

        #region Type convertion extentions
        /// <summary>
        /// Gets the byte for the given integer value
        /// </summary>
        /// <param name="value">A 32 bit integer value</param>
        /// <returns>A 8 bit byte value</returns>
        public static byte ToByte(this int value)
        {
            // Unchecked cast that keeps only the low 8 bits. For example, 300 becomes 44 and -1
            // becomes 255; no overflow exception is raised.
            return (byte)value;
        }

        /// <summary>
        /// Gets the byte for the given enum value
        /// </summary>
        /// <param name="value">An enumeration value</param>
        /// <returns>A 8 bit byte value</returns>
        public static byte ToByte(this Enum value)
        {
            // Unboxing to int throws InvalidCastException for an enum whose underlying type is not
            // int, such as byte or long.
            return ToByte((int)((object)value));
        }

        /// <summary>
        /// Gets the byte for the given boolean value
        /// </summary>
        /// <param name="value">A boolean value</param>
        /// <returns>A 8 bit byte value</returns>
        public static byte ToByte(this bool value)
        {
            return ToByte(value == true ? 1 : 0);
        }

        /// <summary>
        /// Gets the byte array for the given integer value
        /// </summary>
        /// <param name="value">A 32 bit integer value</param>
        /// <returns>A 16 bit byte integer value</returns>
        public static byte[] GetUInt16ToByte(this int value)
        {
            // Convert.ToUInt16 throws OverflowException outside 0..65535, unlike the silent
            // truncation in ToByte. The byte order follows BitConverter, which is the machine's
            // endianness.
            return BitConverter.GetBytes(Convert.ToUInt16(value));
        }

        /// <summary>
        /// Gets the byte array for the given integer value
        /// </summary>
        /// <param name="value">A 32 bit integer value</param>
        /// <returns>A 32 bit byte integer value</returns>
        public static byte[] GetUInt32ToByte(this int value)
        {
            // Negative values throw OverflowException. The result is 4 bytes in machine byte
            // order.
            return BitConverter.GetBytes(Convert.ToUInt32(value));
        }

        /// <summary>
        /// Gets the byte array for the given integer value
        /// </summary>
        /// <param name="value">A 32 bit integer value</param>
        /// <returns>A 32 bit byte value</returns>
        public static byte[] GetBytes(this int value)
        {
            // Copying through the List yields a second array with the same 4 bytes. It does not
            // change their order.
            return new List<byte>(BitConverter.GetBytes(value)).ToArray();
        }

        /// <summary>
        /// Gets the byte array for the given enum value
        /// </summary>
        /// <param name="value">An enumeration value</param>
        /// <returns>A 32 bit byte array value</returns>
        public static byte[] GetBytes(this Enum value)
        {
            // This has the same int-underlying-type requirement as ToByte(Enum).
            return GetBytes((int)((object)value));
        }

        /// <summary>
        /// Gets the byte array for the given double value
        /// </summary>
        /// <param name="value">A 64 bit double value</param>
        /// <returns>A 64 bit byte double value</returns>
        public static byte[] GetBytes(this double value)
        {
            return new List<byte>(BitConverter.GetBytes(value)).ToArray();
        }

        /// <summary>
        /// Gets the string for the given byte array
        /// </summary>
        /// <param name="value">A byte array</param>
        /// <returns>A string value</returns>
        public static string GetString(this byte[] value)
        {
            // Decodes as UTF-8, while GetBytes(string) encodes as ASCII. A round trip only holds
            // for 7-bit characters.
            return Encoding.UTF8.GetString(value);
        }

        /// <summary>
        /// Gets the byte array for the given string value
        /// </summary>
        /// <param name="value">A string value</param>
        /// <returns>A 8 bit byte array value</returns>
        public static byte[] GetBytes(this string value)
        {
            // A null string becomes an empty array. Characters above 127 are encoded as '?'.
            return Encoding.ASCII.GetBytes((value == null ? "" : value));
        }

        /// <summary>
        /// Gets the byte array for the given string value
        /// </summary>
        /// <param name="value">A string value</param>
        /// <param name="splitBy">Separator of the values</param>
        /// <returns>A 8 bit byte array value</returns>
        public static byte[] GetBytes(this string value, string splitBy)
        {
            string[] arr = null;
            // Both branches perform the same split. Empty entries are dropped, so "1,,2" split by
            // "," gives two bytes. A null value throws.
            if (splitBy == Environment.NewLine)
                arr = value.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            else
                arr = value.Split(new string[] { splitBy }, StringSplitOptions.RemoveEmptyEntries);
            byte[] bArr = new byte[arr.Length];
            for (int i = 0; i < arr.Length; i++)
                bArr[i] = ToByte(arr[i]);
            return bArr;
        }

        /// <summary>
        /// Gets the byte for the given string value
        /// </summary>
        /// <param name="value">A string value</param>
        /// <returns>A 8 bit byte value</returns>
        public static byte ToByte(this string value)
        {
            // Numeric text is truncated to its low byte, so "256" gives 0. Any other text gives
            // the low byte of its first character, so "A" gives 65. An empty string throws
            // IndexOutOfRangeException.
            int num = 0;
            if (int.TryParse(value, out num))
                return ToByte(num);
            else
                return (byte)value[0];
        }
        #endregion Type convertion extentions

        #region SignalViewToSignalsMap
        /// <summary>
        /// This is built lazily on first GetSignals call. There is no locking, so concurrent first
        /// calls may build it twice.
        /// </summary>
        private static List<List<int>> SignalViewDiagramSignals;

        /// <summary>
        /// Gets the count of the signals shown in the given signal view
        /// </summary>
        /// <param name="zgcIndex">Signal view diagram</param>
        /// <param name="signalCount">Requested signal count</param>
        /// <returns>Signal count</returns>
        public static int GetCountSignals(this SignalViewDiagrams zgcIndex, int signalCount)
        {
            // Harmonic views are matched by name and always report exactly one signal, whatever
            // count was requested.
            if (zgcIndex.ToString().Contains("ZgcHarmonic"))
                signalCount = 1;

            // A positive request is returned as is, except for harmonic views. Defaults apply only
            // to zero or negative requests.
            if (signalCount <= 0)
            {
                if (zgcIndex == SignalViewDiagrams.ZgcDigital)
                    signalCount = 12;
                else if (zgcIndex == SignalViewDiagrams.ZgcDigitalAll)
                    signalCount = 100;
                else if (zgcIndex.ToString().Contains("ZgcSignals"))
                    signalCount = zgcIndex.GetSignals().Count;
                else if (zgcIndex.ToString() != SignalViewDiagrams.ZgcDiffBiassAll.ToString())
                {
                    // Views are classified by substring of the enum name. Renaming an enum member
                    // changes its default count.
                    if (zgcIndex.ToString().Contains("All"))
                        signalCount = 6;
                    else
                        signalCount = 3;
                }
            }

            return signalCount;
        }

        /// <summary>
        /// Gets the signal indexes shown in the given signal view
        /// </summary>
        /// <param name="zgcIndex">Signal view diagram</param>
        /// <returns>List of signal indexes</returns>
        public static List<int> GetSignals(this SignalViewDiagrams zgcIndex)
        {
            #region Get The Signal indexes for Signal Views
            // List positions are fixed by the switch below, which indexes this list directly.
            // Inserting or reordering an entry shifts every mapping after it.
            if (SignalViewDiagramSignals == null)
            {
                SignalViewDiagramSignals = new List<List<int>>();
                // The first 28 entries are fixed channel groups: four analog triples, binary
                // inputs 1–10, the V-all and current-all sixes, and single channels 0–11.
                SignalViewDiagramSignals.Add(new List<int> { 0, 1, 2 });
                SignalViewDiagramSignals.Add(new List<int> { 3, 4, 5 });
                SignalViewDiagramSignals.Add(new List<int> { 6, 7, 8 });
                SignalViewDiagramSignals.Add(new List<int> { 9, 10, 11 });
                SignalViewDiagramSignals.Add(new List<int> { 0 });
                SignalViewDiagramSignals.Add(new List<int> { 1 });
                SignalViewDiagramSignals.Add(new List<int> { 2 });
                SignalViewDiagramSignals.Add(new List<int> { 3 });
                SignalViewDiagramSignals.Add(new List<int> { 4 });
                SignalViewDiagramSignals.Add(new List<int> { 5 });
                SignalViewDiagramSignals.Add(new List<int> { 6 });
                SignalViewDiagramSignals.Add(new List<int> { 7 });
                SignalViewDiagramSignals.Add(new List<int> { 8 });
                SignalViewDiagramSignals.Add(new List<int> { 9 });
                SignalViewDiagramSignals.Add(new List<int> { 0, 1, 2, 3, 4, 5 });
                SignalViewDiagramSignals.Add(new List<int> { 6, 7, 8, 9, 10, 11 });
                SignalViewDiagramSignals.Add(new List<int> { 0 });
                SignalViewDiagramSignals.Add(new List<int> { 1 });
                SignalViewDiagramSignals.Add(new List<int> { 2 });
                SignalViewDiagramSignals.Add(new List<int> { 3 });
                SignalViewDiagramSignals.Add(new List<int> { 4 });
                SignalViewDiagramSignals.Add(new List<int> { 5 });
                SignalViewDiagramSignals.Add(new List<int> { 6 });
                SignalViewDiagramSignals.Add(new List<int> { 7 });
                SignalViewDiagramSignals.Add(new List<int> { 8 });
                SignalViewDiagramSignals.Add(new List<int> { 9 });
                SignalViewDiagramSignals.Add(new List<int> { 10 });
                SignalViewDiagramSignals.Add(new List<int> { 11 });
                // The remaining entries are computed once from PresentableSignals tags. Tag
                // changes made after the first call are not reflected.
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Voltage"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Current"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Angle"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Frequency"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("NoUnit_Double"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Power_S"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Power_P"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Power_Q"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("NoUnit_PF"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Impedance"));
                SignalViewDiagramSignals.Add(GetPresentableSignalsByTagValue("Current_Differential"));
            }
            #endregion Get The Signal indexes for Signal Views

            // Gets the connected signal index
            switch (zgcIndex)
            {
                case SignalViewDiagrams.ZgcAnalogVa:
                    // ToList returns a copy, so callers may modify the result without altering the
                    // cached map.
                    return SignalViewDiagramSignals[0].ToList();
                case SignalViewDiagrams.ZgcAnalogVb:
                    return SignalViewDiagramSignals[1].ToList();
                case SignalViewDiagrams.ZgcAnalogIa:
                    return SignalViewDiagramSignals[2].ToList();
                case SignalViewDiagrams.ZgcAnalogIb:
                    return SignalViewDiagramSignals[3].ToList();
                case SignalViewDiagrams.ZgcBinaryInput1:
                    return SignalViewDiagramSignals[4].ToList();
                case SignalViewDiagrams.ZgcBinaryInput2:
                    return SignalViewDiagramSignals[5].ToList();
                case SignalViewDiagrams.ZgcBinaryInput3:
                    return SignalViewDiagramSignals[6].ToList();
                case SignalViewDiagrams.ZgcBinaryInput4:
                    return SignalViewDiagramSignals[7].ToList();
                case SignalViewDiagrams.ZgcBinaryInput5:
                    return SignalViewDiagramSignals[8].ToList();
                case SignalViewDiagrams.ZgcBinaryInput6:
                    return SignalViewDiagramSignals[9].ToList();
                case SignalViewDiagrams.ZgcBinaryInput7:
                    return SignalViewDiagramSignals[10].ToList();
                case SignalViewDiagrams.ZgcBinaryInput8:
                    return SignalViewDiagramSignals[11].ToList();
                case SignalViewDiagrams.ZgcBinaryInput9:
                    return SignalViewDiagramSignals[12].ToList();
                case SignalViewDiagrams.ZgcBinaryInput10:
                    return SignalViewDiagramSignals[13].ToList();
                case SignalViewDiagrams.ZgcVAll:
                    return SignalViewDiagramSignals[14].ToList();
                case SignalViewDiagrams.ZgcCurAll:
                    return SignalViewDiagramSignals[15].ToList();
                case SignalViewDiagrams.ZgcV1:
                    return SignalViewDiagramSignals[16].ToList();
                case SignalViewDiagrams.ZgcV2:
                    return SignalViewDiagramSignals[17].ToList();
                case SignalViewDiagrams.ZgcV3:
                    return SignalViewDiagramSignals[18].ToList();
                case SignalViewDiagrams.ZgcV4:
                    return SignalViewDiagramSignals[19].ToList();
                case SignalViewDiagrams.ZgcV5:
                    return SignalViewDiagramSignals[20].ToList();
                case SignalViewDiagrams.ZgcV6:
                    return SignalViewDiagramSignals[21].ToList();
                case SignalViewDiagrams.ZgcI1:
                    return SignalViewDiagramSignals[22].ToList();
                case SignalViewDiagrams.ZgcI2:
                    return SignalViewDiagramSignals[23].ToList();
                case SignalViewDiagrams.ZgcI3:
                    return SignalViewDiagramSignals[24].ToList();
                case SignalViewDiagrams.ZgcI4:
                    return SignalViewDiagramSignals[25].ToList();
                case SignalViewDiagrams.ZgcI5:
                    return SignalViewDiagramSignals[26].ToList();
                case SignalViewDiagrams.ZgcI6:
                    return SignalViewDiagramSignals[27].ToList();
                case SignalViewDiagrams.ZgcSignals_Voltage:
                    return SignalViewDiagramSignals[28].ToList();
                case SignalViewDiagrams.ZgcSignals_Current:
                    return SignalViewDiagramSignals[29].ToList();
                case SignalViewDiagrams.ZgcSignals_Phase:
                    return SignalViewDiagramSignals[30].ToList();
                case SignalViewDiagrams.ZgcSignals_Frequency:
                    return SignalViewDiagramSignals[31].ToList();
                case SignalViewDiagrams.ZgcSignals_NoUnit:
                    return SignalViewDiagramSignals[32].ToList();
                case SignalViewDiagrams.ZgcSignals_S:
                    return SignalViewDiagramSignals[33].ToList();
                case SignalViewDiagrams.ZgcSignals_P:
                    return SignalViewDiagramSignals[34].ToList();
                case SignalViewDiagrams.ZgcSignals_Q:
                    return SignalViewDiagramSignals[35].ToList();
                case SignalViewDiagrams.ZgcSignals_PowerFactor:
                    return SignalViewDiagramSignals[36].ToList();
                case SignalViewDiagrams.ZgcSignals_Z:
                    return SignalViewDiagramSignals[37].ToList();
                case SignalViewDiagrams.ZgcSignals_CurrentDifferential:
                    return SignalViewDiagramSignals[38].ToList();
                // Views without a mapping get an empty list. GetCountSignals then yields 0 for
                // such a ZgcSignals_* view.
                default: return new List<int>();
            }
        }

        /// <summary>
        /// Gets presentable signal indexes by the tag value
        /// </summary>
        /// <param name="value">The tag value to compare</param>
        /// <returns>List of indexes</returns>
        private static List<int> GetPresentableSignalsByTagValue(string value)
        {
            // This assumes PresentableSignals values run contiguously from 0 to count-1, because
            // each index is cast back to the enum.
            int countSignals = typeof(PresentableSignals).Count();
            List<int> indexes = new List<int>();
            for (int i = 0; i < countSignals; i++)
                if (((PresentableSignals)i).GetTag(0).ToString() == value)
                    indexes.Add(i);
            return indexes;
        }
        #endregion SignalViewToSignalsMap

        #region Analog signal index by COMTRADE analog signals

        /// <summary>
        /// Get analog signal index by the AnalogSignals enum from the list of the File analog signals
        /// </summary>
        /// <param name="comtrade">COMTRADE</param>
        /// <param name="analogSignal">Analog signals enum</param>
        /// <returns>Index</returns>
        public static int AnalogSignal(this Comtrade comtrade, AnalogSignals analogSignal)
        {
            // Looks up the enum's row in DTBLAnalogSignal and matches its channel name by
            // equality. It returns -1 if no file signal has that name. An enum value beyond the
            // table rows throws.
            return comtrade.AnalogSignals.FindIndex(s => s.Channel == comtrade.DTBLAnalogSignal.Rows[(int)analogSignal][ComtradeDTBLDigitalColumnName.colChannel.ToString()].ToString());
        }

        /// <summary>
        /// Gets the AnalogSignal by the channel's name from the list of the File analog signals
        /// </summary>
        /// <param name="comtrade">COMTRADE</param>
        /// <param name="channelName">Name of the channel</param>
        /// <returns>Analog Signal</returns>
        public static AnalogSignal AnalogSignal(this Comtrade comtrade, string channelName)
        {
            // Returns null when no channel name matches. When names repeat, the first match is
            // returned.
            return comtrade.AnalogSignals.Find(s => s.Channel == channelName);
        }
        #endregion Analog signal index by COMTRADE analog signals

        #region Interpolation of Line Item
        /// <summary>
        /// Gets the Y value for the given X on the given Line Item
        /// </summary>
        /// <param name="lineItem">Line Item</param>
        /// <param name="value">The X on the Line Item</param>
        /// <param name="byX">Find by X or by Y</param>
        /// <returns>Interpolation result</returns>
        public static double Interpolation(this LineItem lineItem, double value, bool byX = true)
        {
            // Stops at n - 1, so every segment, including the last, is searched. A value on the
            // final point still falls through to the int.MinValue result, because the upper bound
            // is exclusive. Fewer than two points never enter the loop at all.
            for (int i = 0, n = lineItem.Points.Count; i < n - 1; i++)
                if (byX)
                {
                    // The lower bound is inclusive and the upper exclusive, so a value equal to a
                    // point's X matches the segment that starts there. The first matching segment
                    // wins. This assumes X rises along the curve; on a falling stretch no segment
                    // matches.
                    if (lineItem.Points[i].X <= value && lineItem.Points[i + 1].X > value)
                        return Mathematics.Interpolation(lineItem.Points[i].X, lineItem.Points[i + 1].X, lineItem.Points[i].Y, lineItem.Points[i + 1].Y, value);
                }
                else
                    if (lineItem.Points[i].Y <= value && lineItem.Points[i + 1].Y > value)
                    return Mathematics.Interpolation(lineItem.Points[i].Y, lineItem.Points[i + 1].Y, lineItem.Points[i].X, lineItem.Points[i + 1].X, value);
            // Returned when no segment brackets the value, including values beyond the plotted
            // range or an empty curve. It is a double equal to -2147483648, so callers must
            // compare against int.MinValue rather than test for NaN.
            return int.MinValue;
        }
        #endregion Interpolation of Line Item

        #region FileSystem methods
        /// <summary>
        /// Deletes the files and all sub folders of the given folder
        /// </summary>
        /// <param name="path">Path</param>
        public static void DeleteFileAndFolders(this string path)
        {
            // A missing folder is ignored. The folder itself is kept, and only its contents are
            // removed.
            if (Directory.Exists(path))
            {
                DirectoryInfo currentDirsInfo = new DirectoryInfo(path);
                // Deleting a read-only or locked file throws and stops the rest of the cleanup.
                foreach (FileInfo currentFileInfo in currentDirsInfo.GetFiles())
                    currentFileInfo.Delete();
                foreach (DirectoryInfo currentDirInfo in currentDirsInfo.GetDirectories())
                    currentDirInfo.Delete(true);
            }
        }
        #endregion FileSystem methods

        #region IEnumerable extentions
        /// <summary>
        /// Checks the index is in range of the items
        /// </summary>
        /// <typeparam name="T">Type of the data collecton</typeparam>
        /// <param name="collection">Data Collection</param>
        /// <param name="index">Index to check</param>
        /// <returns>True - in range of the items | False - not</returns>
        public static bool IsInRange<T>(this IEnumerable<T> collection, int index)
        {
            bool inRange = false;
            // Count() enumerates the whole sequence when it is not a collection. A null collection
            // throws.
            int count = collection.Count();
            // An empty collection is never in range, and neither is a negative index.
            if (count > 0)
            {
                if (index >= 0 && index < count)
                    inRange = true;
            }
            return inRange;
        }
        #endregion IEnumerable extentions
    }
}
