/*
 * Holds one device's decoded state and moves it between three forms: raw packets, values ready for
 * display, and XML. AnalyzeSync copies a sync packet into the properties. It rescales ranges of
 * measurement slots, folds the enabled thermal slots into one temperature text, turns error bits
 * into message lists through GenerateAllError and AddErrorToErrorsList, and derives a
 * timer-accuracy figure. AnalyzeIpConfig fills the network, serial, version and MAC fields from
 * another packet. GetXml writes the values out, and LoadXml reads them back, recording problems in
 * ErrorWarnings and catching exceptions raised while reading. The constructor must size
 * Data_SSPRed before ClearAndInitialValues writes into it, and Dispose drops the arrays and lists
 * that the other methods use.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// GetXml and LoadXml serve IXmlProvider, and ClearErrors and GetErrors serve
    /// IErrorWarningProvider. One instance can take repeated packets, because AnalyzeSync clears
    /// the error lists before filling them.
    /// </summary>
    public class RecivePacketData : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region Constructor
        /// <summary>
        /// Order matters here. The array is sized from the member count of SSP_Read_Names first,
        /// because ClearAndInitialValues writes zeros into it by index and would throw on a null
        /// array. ErrorWarnings is created last, and ClearAndInitialValues does not touch it.
        /// </summary>
        public RecivePacketData()
        {
            Data_SSPRed = new int[EnumExtentions.Count(typeof(SSP_Read_Names))];
            ClearAndInitialValues();
            ErrorWarnings = new List<ErrorWarning>();
        }
        ~RecivePacketData()
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Nonzero when the last sync packet flagged an error; only then does AnalyzeSync build the
        /// error lists.
        /// </summary>
        public int Has_Error { get; set; }
        public int DC_Value { get; set; }
        public string DeviceSerial { get; set; }
        public string DeviceVersion { get; set; }
        public string DeviceMinimunVersion { get; set; }
        public string DeviceMac { get; set; }

        public bool have_Earth_Error { get; set; }
        /// <summary>
        /// The highest enabled thermal reading in whole units, after integer division by 10,
        /// followed by a degree suffix. TemperatureWithoutDegreee holds the same number without the
        /// suffix.
        /// </summary>
        public string Temperature { get; set; }
        public string TemperatureWithoutDegreee { get; set; }
        /// <summary>
        /// One slot per SSP_Read_Names member, indexed by the member's numeric value. AnalyzeSync
        /// rescales several ranges in place, so after it runs not every slot holds the raw packet
        /// value.
        /// </summary>
        public int[] Data_SSPRed { get; set; }

        /// <summary>
        /// ClearAndInitialValues resets these and XML carries them, but AnalyzeSync does not set
        /// them.
        /// </summary>
        public int Error_High_Pririty_Error_Switching1 { get; set; }
        public int Error_High_Pririty_Error_Switching2 { get; set; }
        public int Error_High_Pririty_Error_NVA { get; set; }
        public int Error_High_Pririty_Error_PVA { get; set; }
        public int Error_High_Pririty_Error_NVB { get; set; }
        public int Error_High_Pririty_Error_PVB { get; set; }
        public int Error_High_Pririty_Error_NVDC { get; set; }

        /// <summary>
        /// Two-digit texts made by AnalyzeSync, or whatever text LoadXml read. The DateTime
        /// properties below parse them again on every get.
        /// </summary>
        public string Sync_HourReal { get; set; }
        public string Sync_HourStart { get; set; }
        public string Sync_MinReal { get; set; }
        public string Sync_MinStart { get; set; }
        public string Sync_SecReal { get; set; }
        public string Sync_SecStart { get; set; }
        public string Sync_TimerAccuracy_Str { get; set; }
        /// <summary>
        /// Sentinel values: 1e16 after ClearAndInitialValues, -1e16 when the device reports
        /// accuracy as not detected, and 50 when the computed figure counts as zero. Otherwise it
        /// holds the computed nanosecond figure.
        /// </summary>
        public double Sync_TimerAccuracy_Value { get; set; }
        /// <summary>
        /// Parses the stored real-time texts with the HH:mm:ss pattern, which puts them on today's
        /// date. ToLocalTime then treats that Unspecified value as UTC and shifts it to local time.
        /// With the empty defaults the text is "::", and ParseExact throws FormatException. A
        /// one-digit text such as "7" also fails the two-digit pattern.
        /// </summary>
        public DateTime Sync_TesterTimeReal
        {
            get
            {
                int hour = 1; int.TryParse((Sync_HourReal == "00") ? "1" : Sync_HourReal, out hour);
                int minute = 1; int.TryParse((Sync_MinReal == "00") ? "1" : Sync_MinReal, out minute);
                int second = 1; int.TryParse((Sync_SecReal == "00") ? "1" : Sync_SecReal, out second);
                return DateTime.ParseExact(Sync_HourReal + ":" + Sync_MinReal + ":" + Sync_SecReal, "HH:mm:ss", CultureInfo.InvariantCulture)
                    .ToLocalTime();
            }
        }
        /// <summary>
        /// Parses the start texts the same way as Sync_TesterTimeReal and follows the same
        /// FormatException rules, but returns the value as parsed, with no shift to local time.
        /// </summary>
        public DateTime Sync_StartTime
        {
            get
            {
                int hour = 1; int.TryParse((Sync_HourStart == "00") ? "1" : Sync_HourStart, out hour);
                int minute = 1; int.TryParse((Sync_MinStart == "00") ? "1" : Sync_MinStart, out minute);
                int second = 1; int.TryParse((Sync_SecStart == "00") ? "1" : Sync_SecStart, out second);
                return DateTime.ParseExact(Sync_HourStart + ":" + Sync_MinStart + ":" + Sync_SecStart, "HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Builds the value with the DateTime constructor instead of a pattern, so texts such as
        /// "7" are accepted. A parsed hour above 23, or a minute or second above 59, makes the
        /// constructor throw ArgumentOutOfRangeException. ToLocalTime then treats the value as UTC.
        /// </summary>
        public DateTime Sync_LocalTimeReal
        {
            get
            {
                int year = DateTime.Now.Year;
                int month = DateTime.Now.Month;
                int day = DateTime.Now.Day;
                // An unparsable value leaves 0, because TryParse writes 0
                // when it fails. Today's date is used as the date part.
                int hour = 1; int.TryParse(Sync_HourReal, out hour);
                int minute = 1; int.TryParse(Sync_MinReal, out minute);
                int second = 1; int.TryParse(Sync_SecReal, out second);
                return new DateTime(year, month, day, hour, minute, second).ToLocalTime();
            }
        }
        /// <summary>
        /// The start-time counterpart of Sync_LocalTimeReal, with the same parsing and range rules.
        /// Unparsable parts become 0, so the empty defaults give midnight today before the shift to
        /// local time.
        /// </summary>
        public DateTime Sync_LocalTimeStart
        {
            get
            {
                int year = DateTime.Now.Year;
                int month = DateTime.Now.Month;
                int day = DateTime.Now.Day;
                int hour = 1; int.TryParse(Sync_HourStart, out hour);
                int minute = 1; int.TryParse(Sync_MinStart, out minute);
                int second = 1; int.TryParse(Sync_SecStart, out second);
                return new DateTime(year, month, day, hour, minute, second).ToLocalTime();
            }
        }
        public int Sync_GPSSyncStatus { get; set; }

        /// <summary>
        /// Display texts built by AddErrorToErrorsList. They pair by position with ErrorsListRow,
        /// which keeps the unmodified description of each added entry.
        /// </summary>
        public List<string> ErrorsListShow { get; set; }
        public List<string> ErrorsListRow { get; set; }

        /// <summary>
        /// Four zero bytes followed by the GPS block copied from the packet. LoadXml decodes the
        /// GPS properties from this array, so it is the only form in which those properties reach
        /// the XML.
        /// </summary>
        public byte[] SatteliteInformation { get; set; }

        /// <summary>
        /// AnalyzeSync fills these field by field from the packet, and LoadXml decodes them from
        /// SatteliteInformation; GetXml writes none of them directly.
        /// </summary>
        public int Sync_GPSSatellite_LongitudeValue { get; set; }
        public int Sync_GPSSatellite_LatitudeValue { get; set; }
        public int Sync_GPSSatellite_AltitudeValue { get; set; }
        public FixModes Sync_GPSSatellite_FixMode { get; set; }
        public int Sync_GPSSatellite_PDOP { get; set; }
        public int Sync_GPSSatellite_HDOP { get; set; }
        public int Sync_GPSSatellite_Satellite { get; set; }
        public char Sync_GPSSatellite_LongitudeFormat { get; set; }
        public char Sync_GPSSatellite_LatitudeFormat { get; set; }
        /// <summary>
        /// Fixed at 'm'; neither the packet nor the XML sets it.
        /// </summary>
        public char Sync_GPSSatellite_AltitudeFormat { get { return 'm'; } }
        public int Sync_GPSSatellite_GPSStatus { get; set; }
        public int Sync_GPSSatellite_Sec { get; set; }
        public int Sync_GPSSatellite_Min { get; set; }
        public int Sync_GPSSatellite_Hour { get; set; }
        public int Sync_GPSSatellite_Day { get; set; }
        public int Sync_GPSSatellite_Month { get; set; }
        public int Sync_GPSSatellite_Year { get; set; }

        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
        public string DNS { get; set; }

        public int DC_Now_Current { get; set; }
        public int DC_Max_Current { get; set; }

        /// <summary>
        /// ClearAndInitialValues and every AnalyzeSync set this to true; within this class only
        /// LoadXml can make it false.
        /// </summary>
        public bool SerialSent { get; set; }

        public int VersionOfHardware { get; set; }

        /// <summary>
        /// AnalyzeSync copies these from the packet. They are separate from VersionOfHardware,
        /// which LoadXml also fills from an element named NewFirmware.
        /// </summary>
        public int NewFirmware_VA1 { get; set; }
        public int NewFirmware_VA2 { get; set; }
        public int NewFirmware_VA3 { get; set; }
        public int NewFirmware_VB1 { get; set; }
        public int NewFirmware_VB2 { get; set; }
        public int NewFirmware_VB3 { get; set; }
        public int NewFirmware_IA1 { get; set; }
        public int NewFirmware_IA2 { get; set; }
        public int NewFirmware_IA3 { get; set; }
        public int NewFirmware_IB1 { get; set; }
        public int NewFirmware_IB2 { get; set; }
        public int NewFirmware_IB3 { get; set; }

        public bool BinaryInput1 { get; set; }
        public bool BinaryInput2 { get; set; }
        public bool BinaryInput3 { get; set; }
        public bool BinaryInput4 { get; set; }
        public bool BinaryInput5 { get; set; }
        public bool BinaryInput6 { get; set; }
        public bool BinaryInput7 { get; set; }
        public bool BinaryInput8 { get; set; }

        /// <summary>
        /// Only AnalyzeSync and LoadXml set these; ClearAndInitialValues leaves them unchanged.
        /// </summary>
        public int AD_Version_AD_0 { get; set; }
        public int AD_Version_AD_1 { get; set; }
        public int AD_Version_AD_2 { get; set; }
        public int AD_Version_AD_3 { get; set; }
        public int AD_Version_AD_4 { get; set; }
        public int AD_Version_AD_Total { get; set; }

        /// <summary>
        /// Problems found by LoadXml. GetErrors hands out a copy, and ClearErrors empties the list.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion 

        #region Methodes
        /// <summary>
        /// Returns most properties to defaults: numbers to 0, binary inputs to false, and texts to
        /// "0", "" or zero-address patterns. The error lists are replaced with new instances
        /// instead of cleared, so a list obtained earlier keeps its items. It leaves the GPS
        /// properties, SatteliteInformation, Sync_GPSSyncStatus, the AD versions and ErrorWarnings
        /// as they are. It needs Data_SSPRed already allocated with at least one slot per
        /// SSP_Read_Names member.
        /// </summary>
        public void ClearAndInitialValues()
        {
            ErrorsListShow = new List<string>();
            ErrorsListRow = new List<string>();
            Has_Error = 0;
            DC_Value = 0;
            DeviceSerial = "0";
            DeviceVersion = "0";
            DeviceMinimunVersion = "0";
            DeviceMac = "00:00:00:00:00:00";
            have_Earth_Error = false;
            Temperature = "";
            TemperatureWithoutDegreee = "";
            for (int i = 0; i < EnumExtentions.Count(typeof(SSP_Read_Names)); i++)
            {
                Data_SSPRed[i] = 0;
            }
            Error_High_Pririty_Error_Switching1 = 0;
            Error_High_Pririty_Error_Switching2 = 0;
            Error_High_Pririty_Error_NVA = 0;
            Error_High_Pririty_Error_PVA = 0;
            Error_High_Pririty_Error_NVB = 0;
            Error_High_Pririty_Error_PVB = 0;
            Error_High_Pririty_Error_NVDC = 0;
            Sync_HourReal = "";
            Sync_HourStart = "";
            Sync_MinReal = "";
            Sync_MinStart = "";
            Sync_SecReal = "";
            Sync_SecStart = "";
            Sync_TimerAccuracy_Str = "";
            // A positive sentinel for "not yet computed". AnalyzeSync uses -1e16 for not detected,
            // so the two cases can be told apart.
            Sync_TimerAccuracy_Value = 1e16;



            SubnetMask = "000.000.000.000";
            Gateway = "000.000.000.000";
            DNS = "000.000.000.000";

            DC_Now_Current = 0;
            DC_Max_Current = 0;

            SerialSent = true;

            VersionOfHardware = 0;
            NewFirmware_VA1 = 0;
            NewFirmware_VA2 = 0;
            NewFirmware_VA3 = 0;
            NewFirmware_VB1 = 0;
            NewFirmware_VB2 = 0;
            NewFirmware_VB3 = 0;
            NewFirmware_IA1 = 0;
            NewFirmware_IA2 = 0;
            NewFirmware_IA3 = 0;
            NewFirmware_IB1 = 0;
            NewFirmware_IB2 = 0;
            NewFirmware_IB3 = 0;

            BinaryInput1 = false;
            BinaryInput2 = false;
            BinaryInput3 = false;
            BinaryInput4 = false;
            BinaryInput5 = false;
            BinaryInput6 = false;
            BinaryInput7 = false;
            BinaryInput8 = false;
        }
        /// <summary>
        /// Decodes one sync packet into this object, and its steps depend on each other. The error
        /// lists are cleared before GenerateAllError may refill them. The slot data is copied
        /// before temperature and scaling use it. The temperature is taken from slots 36 to 43
        /// before the rescaling loops run. AMTData supplies the thermal-disable mask and the two
        /// switch states used in error texts.
        /// </summary>
        public void AnalyzeSync(AMProRecievePacket rp, AMTData AMTData)
        {
            // Because of this clearing, a packet whose Has_Error is 0 leaves both lists empty
            // instead of holding the previous packet's errors.
            ErrorsListShow.Clear();
            ErrorsListRow.Clear();

            DC_Value = rp.Sync_DC_Value;
            Has_Error = rp.Sync_Has_Error;
            have_Earth_Error = rp.Sync_Error_Earth_Connection;

            if (Has_Error != 0)
            {
                GenerateAllError(rp, AMTData.Switch1, AMTData.Switch2);
            }

            // The array is four bytes longer than the GPS block, and copying starts at index 4, so
            // bytes 0 to 3 stay zero. LoadXml starts decoding at offset 4 to match this layout.
            SatteliteInformation = new byte[Constants.LenSatteliteOrQuickData + 4];
            for (int i = 4; i < (Constants.LenSatteliteOrQuickData + 4); i++)
            { SatteliteInformation[i] = rp.Data[rp.offset_Sync_GPSSatellite + i - 4]; }
            Sync_GPSSatellite_LongitudeValue = rp.Sync_GPSSatellite_LongitudeValue;
            Sync_GPSSatellite_LatitudeValue = rp.Sync_GPSSatellite_LatitudeValue;
            Sync_GPSSatellite_AltitudeValue = rp.Sync_GPSSatellite_AltitudeValue;
            Sync_GPSSatellite_FixMode = rp.Sync_GPSSatellite_FixMode;
            Sync_GPSSatellite_PDOP = rp.Sync_GPSSatellite_PDOP;
            Sync_GPSSatellite_HDOP = rp.Sync_GPSSatellite_HDOP;
            Sync_GPSSatellite_Satellite = rp.Sync_GPSSatellite_Satellite;
            Sync_GPSSatellite_LongitudeFormat = rp.Sync_GPSSatellite_LongitudeFormat;
            Sync_GPSSatellite_LatitudeFormat = rp.Sync_GPSSatellite_LatitudeFormat;
            Sync_GPSSatellite_GPSStatus = rp.Sync_GPSSatellite_GPSStatus;
            Sync_GPSSatellite_Sec = rp.Sync_GPSSatellite_Sec;
            Sync_GPSSatellite_Min = rp.Sync_GPSSatellite_Min;
            Sync_GPSSatellite_Hour = rp.Sync_GPSSatellite_Hour;
            Sync_GPSSatellite_Day = rp.Sync_GPSSatellite_Day;
            Sync_GPSSatellite_Month = rp.Sync_GPSSatellite_Month;
            Sync_GPSSatellite_Year = rp.Sync_GPSSatellite_Year;


            have_Earth_Error = rp.Sync_Error_Earth_Connection;

            // Copies slot by slot and calls Sync_SSPReadData once per index. It copies as many
            // slots as SSP_Read_Names has members, so the returned array must be at least that
            // long.
            for (int i = 0; i < EnumExtentions.Count(typeof(SSP_Read_Names)); i++)
            {
                Data_SSPRed[i] = rp.Sync_SSPReadData()[i];
            }
            // Seeded with the text of int.MinValue so that any enabled reading wins the Math.Max.
            // If bits 0 to 7 of Disable_Error_Thermal are all set, no slot is used, and
            // Temperature stays "-2147483648" before the suffix.
            Temperature = int.MinValue.ToString();
            for (int i = 36; i <= 43; i++)
            {
                // Slot i counts when bit i-36 of the mask is clear. Example: mask 2 excludes slot
                // 37. With slot 36 = 452, slot 38 = 517 and the rest lower, the result is max(45,
                // 51) = 51, because the integer division by 10 drops the tenths.
                if ((AMTData.Disable_Error_Thermal & (int)Math.Pow(2, i - 36)) == 0)
                {
                    // The running maximum is kept as text and parsed back on each pass.
                    Temperature = Math.Max(int.Parse(Temperature), Data_SSPRed[i] / 10).ToString();
                }
            }
            // Copied before the suffix is appended, so the bare number is kept on its own.
            TemperatureWithoutDegreee = Temperature;
            Temperature += " ̊ ͨ ";

            // Integer division truncates: 12,345,678 in slot 102 becomes 12, and any value below
            // 1,000,000 becomes 0.
            for (int i = 102; i <= 119; i++)
            { Data_SSPRed[i] = Data_SSPRed[i] / 1000000; }


            // Rescales only those slots from 44 to 77 whose SSP_Read_Names name begins with
            // "Other". The factor is 50000/32000 × 6800/16800, about 0.6324. Example: 1000 becomes
            // 1562.5 × 0.40476 = 632.44, and the cast truncates it to 632. An index with no named
            // member prints as a number and does not match.
            for (int i = 44; i <= 77; i++)
            {
                if (((SSP_Read_Names)i).ToString().StartsWith("Other"))
                {
                    Data_SSPRed[i] = (int)(Data_SSPRed[i] * 50000.0 / 32000.0 * 6800.0 / 16800.0);
                }
            }

            // Runs after the loop above, so if slot 77 is an "Other" slot it is scaled first and
            // then multiplied by 10.
            Data_SSPRed[77] = Data_SSPRed[77] * 10;




            // PadLeft turns 7 into "07", as the HH:mm:ss pattern in Sync_TesterTimeReal and
            // Sync_StartTime requires.
            Sync_HourReal = rp.Sync_hourReal.ToString().PadLeft(2, '0');
            Sync_HourStart = rp.Sync_hourStart.ToString().PadLeft(2, '0');
            Sync_MinReal = rp.Sync_minReal.ToString().PadLeft(2, '0');
            Sync_MinStart = rp.Sync_minStart.ToString().PadLeft(2, '0');
            Sync_SecReal = rp.Sync_secReal.ToString().PadLeft(2, '0');
            Sync_SecStart = rp.Sync_secStart.ToString().PadLeft(2, '0');


            Sync_GPSSyncStatus = rp.Sync_GPSSyncStatus;

            // The raw value packs two numbers: the millions part and the remainder below one
            // million. A millions part of exactly 900 takes this branch; for example, 900,004,000
            // gives 900.
            if (rp.Sync_TimerAccuracy_12_5_us / 1000000 == 900)
            {
                Sync_TimerAccuracy_Str = "Not Detected";
                Sync_TimerAccuracy_Value = -1e16;
            }
            else
            {
                // Example: raw 2,000,010 gives eachSecond 10 and satInfo 2.
                int eachSecond = rp.Sync_TimerAccuracy_12_5_us % 1000000;
                int satInfo = rp.Sync_TimerAccuracy_12_5_us / 1000000;
                int clock = rp.Sync_TimerAccuracy_Sec;

                // Remainders of 1000 or more are first lowered by 80000, then multiplied by 125.
                // The term satInfo×166/1000 is added in integer arithmetic, the sum is wrapped
                // modulo 50,000,000, divided by 10, lowered by 6.3 and multiplied by 1000. Tracing
                // raw 2,000,010: 10×125 = 1250, 2×166/1000 = 0, 1250/10.0 − 6.3 = 118.7, and ×1000
                // = 118700, shown as "118,700ns" with the current culture's group separator.
                double timeNanoDouble = ((((0 * 10000000) + (((eachSecond < 1000) ? eachSecond : (eachSecond - 80000)) * 125) + ((satInfo * 166) / 1000)) % (50 * 1000000)) / 10.0 - 6.3) * 1000;
                // When the figure counts as zero under Mathematics.IsEqual with 3 as its last
                // argument, the text and value are fixed at 50 ns. Example: raw 380,000,000 gives
                // eachSecond 0 and satInfo 380, so 380×166/1000 = 63, 63/10.0 − 6.3 = 0, and this
                // branch is taken.
                if (Mathematics.IsEqual(timeNanoDouble, 0, 3))
                { Sync_TimerAccuracy_Str = " 50ns"; Sync_TimerAccuracy_Value = 50; }
                else
                { Sync_TimerAccuracy_Str = timeNanoDouble.ToString("#,#.#") + "ns"; Sync_TimerAccuracy_Value = timeNanoDouble; }
            }

            DC_Now_Current = rp.Sync_DC_Now_Current;
            DC_Max_Current = rp.Sync_DC_Max_Current;

            VersionOfHardware = rp.VersionOfHardware;

            // Set again here, so each decoded packet leaves it true.
            SerialSent = true;

            NewFirmware_VA1 = rp.Sync_NewFirmware_VA1;
            NewFirmware_VA2 = rp.Sync_NewFirmware_VA2;
            NewFirmware_VA3 = rp.Sync_NewFirmware_VA3;
            NewFirmware_VB1 = rp.Sync_NewFirmware_VB1;
            NewFirmware_VB2 = rp.Sync_NewFirmware_VB2;
            NewFirmware_VB3 = rp.Sync_NewFirmware_VB3;
            NewFirmware_IA1 = rp.Sync_NewFirmware_IA1;
            NewFirmware_IA2 = rp.Sync_NewFirmware_IA2;
            NewFirmware_IA3 = rp.Sync_NewFirmware_IA3;
            NewFirmware_IB1 = rp.Sync_NewFirmware_IB1;
            NewFirmware_IB2 = rp.Sync_NewFirmware_IB2;
            NewFirmware_IB3 = rp.Sync_NewFirmware_IB3;

            BinaryInput1 = rp.Sync_BinaryInput1;
            BinaryInput2 = rp.Sync_BinaryInput2;
            BinaryInput3 = rp.Sync_BinaryInput3;
            BinaryInput4 = rp.Sync_BinaryInput4;
            BinaryInput5 = rp.Sync_BinaryInput5;
            BinaryInput6 = rp.Sync_BinaryInput6;
            BinaryInput7 = rp.Sync_BinaryInput7;
            BinaryInput8 = rp.Sync_BinaryInput8;

            // The total version plus five indexed entries, 0 to 4, all read from the packet.
            AD_Version_AD_Total = rp.Sync_AD_Version_Total;
            AD_Version_AD_0 = rp.Sync_AD_Version(0);
            AD_Version_AD_1 = rp.Sync_AD_Version(1);
            AD_Version_AD_2 = rp.Sync_AD_Version(2);
            AD_Version_AD_3 = rp.Sync_AD_Version(3);
            AD_Version_AD_4 = rp.Sync_AD_Version(4);
        }
        /// <summary>
        /// Walks the members of the four error enums in the order P, S, T, F. Within each enum,
        /// members come in the order Enum.GetValues returns, which is ascending value. Each
        /// member's value is ANDed with the matching error word from the packet. A member with
        /// value 0 never matches, and a member with several bits matches if any one of them is set.
        /// Each match goes to AddErrorToErrorsList as its description text, not as its enum value.
        /// </summary>
        public void GenerateAllError(AMProRecievePacket recievePacket, bool enSW1, bool enSW2)
        {
            foreach (int error in Enum.GetValues(typeof(ErrorList_P)))
            {
                // Example: with Sync_ErrorCode_P = 5, members with values 1 and 4 match, and a
                // member with value 2 does not.
                if ((recievePacket.Sync_ErrorCode_P & error) != 0)
                {
                    AddErrorToErrorsList(EnumExtentions.GetDescription((ErrorList_P)error), recievePacket, enSW1, enSW2);
                }
            }
            foreach (int error in Enum.GetValues(typeof(ErrorList_S)))
            {
                if ((recievePacket.Sync_ErrorCode_S & error) != 0)
                {
                    AddErrorToErrorsList(EnumExtentions.GetDescription((ErrorList_S)error), recievePacket, enSW1, enSW2);
                }
            }
            foreach (int error in Enum.GetValues(typeof(ErrorList_T)))
            {
                if ((recievePacket.Sync_ErrorCode_T & error) != 0)
                {
                    AddErrorToErrorsList(EnumExtentions.GetDescription((ErrorList_T)error), recievePacket, enSW1, enSW2);
                }
            }
            foreach (int error in Enum.GetValues(typeof(ErrorList_F)))
            {
                if ((recievePacket.Sync_ErrorCode_F & error) != 0)
                {
                    AddErrorToErrorsList(EnumExtentions.GetDescription((ErrorList_F)error), recievePacket, enSW1, enSW2);
                }
            }
        }
        /// <summary>
        /// Chooses the shown text by comparing the description with the descriptions of known
        /// members, so matching is by text: any member whose description equals one of these gets
        /// the same suffix. At most one of the four branches applies, and descriptions not listed
        /// pass through unchanged. enSW1 and enSW2 affect only the self-calibration texts.
        /// </summary>
        public void AddErrorToErrorsList(string error, AMProRecievePacket recievePacket, bool enSW1, bool enSW2)
        {
            string errorTemp = error;
            if (errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_Null_Current_1) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_Null_Current_2))
            {
                // Example: with Sync_Data1 = 12, the text becomes the description followed by ":
                // Null Current=12".
                errorTemp += ": Null Current=" + recievePacket.Sync_Data1;
            }
            else if (errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA1_Other_Value_Exceeded) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA2_Other_Value_Exceeded) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA3_Other_Value_Exceeded) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB1_Other_Value_Exceeded) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB2_Other_Value_Exceeded) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB3_Other_Value_Exceeded) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA1_Other_Value_Exceeded) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA2_Other_Value_Exceeded) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA3_Other_Value_Exceeded) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB1_Other_Value_Exceeded) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB2_Other_Value_Exceeded) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB3_Other_Value_Exceeded))
            {
                errorTemp += ": Value=" + recievePacket.Sync_Data1;
            }
            else if (errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA1_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA2_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA3_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB1_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB2_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB3_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA1_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA2_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA3_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB1_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB2_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB3_Self_Calibration))
            {

                // The A channels (VA1-3, IA1-3) depend on switch 1 and the B channels on switch 2.
                // The two sets do not overlap, so at most one prefix is added. Replace removes
                // every "S_" in the description, not only a leading one.
                if (errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA1_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA2_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VA3_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA1_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA2_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IA3_Self_Calibration))
                {
                    if (!enSW1)
                    {
                        // The prefix starts with two spaces, which the Substring(2) call further
                        // down strips, so the shown text begins with "SW1 is Off:".
                        errorTemp = "  SW1 is Off: " + errorTemp.Replace("S_", "");
                    }
                }
                if (errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB1_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB2_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_VB3_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB1_Self_Calibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB2_Self_Calibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_S.S_Error_IB3_Self_Calibration))
                {
                    if (!enSW2)
                    {
                        errorTemp = "  SW2 is Off: " + errorTemp.Replace("S_", "");
                    }
                }
                // Both calibration values are appended whether or not a switch prefix was added.
                errorTemp += ": Calibration0=" + recievePacket.Sync_Data1 + ", Calibration1=" + recievePacket.Sync_Data2;
            }
            else if (errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_Start) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_DC) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_Sync) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_ReadIpConfig) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_WriteIpConfig) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_GetActualValue) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_DC_GetActualValue) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_HardwareConfig) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_FragInfo) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_FrameInfo) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_StopTest) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_ClearError) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_ResetHardware) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_KeyTrigger) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_UploadCalibration) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_DownloadCalibration) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_FlasInProgramMode) || errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_GPSClockCalibrationSet) ||
                errorTemp == EnumExtentions.GetDescription(ErrorList_T.T_Error_Communication_GPSClockCalibrationTimeGet))
            {
                // Communication errors get the received byte and the expected byte, taken from the
                // packet's two data fields.
                errorTemp += ": Byte Recieved=" + recievePacket.Sync_Data1 + ", Byte Must Be=" + recievePacket.Sync_Data2;
            }

            // ErrorsListShow receives the text with its first two characters removed and
            // underscores turned into spaces. ErrorsListRow receives the original description, so
            // the two lists stay aligned by index. Substring(2) throws ArgumentOutOfRangeException
            // if the text is shorter than two characters.
            if (!ErrorsListShow.Contains(errorTemp))
            {
                ErrorsListShow.Add(errorTemp.Substring(2).Replace("_", " "));
                ErrorsListRow.Add(error);
            }
        }
        /// <summary>
        /// Reads fixed byte positions from the packet data: gateway at 8-11, subnet mask at 12-15,
        /// DNS at 16-19, three 32-bit integers at 22, 26 and 30, and the MAC at 34-39. BitConverter
        /// reads the integers in the machine's byte order.
        /// </summary>
        public void AnalyzeIpConfig(AMProRecievePacket rp)
        {
            SubnetMask = rp.Data[12] + "." + rp.Data[13] + "." + rp.Data[14] + "." + rp.Data[15];
            Gateway = rp.Data[08] + "." + rp.Data[09] + "." + rp.Data[10] + "." + rp.Data[11];
            DNS = rp.Data[16] + "." + rp.Data[17] + "." + rp.Data[18] + "." + rp.Data[19];
            DeviceSerial = BitConverter.ToInt32(rp.Data, 22).ToString();
            DeviceVersion = BitConverter.ToInt32(rp.Data, 26).ToString();
            DeviceMinimunVersion = BitConverter.ToInt32(rp.Data, 30).ToString();
            // Hex without padding: a byte of 0x0A prints as "A" and 0x1F as "1F", so each MAC part
            // has one or two characters.
            DeviceMac = rp.Data[34].ToString("X") + ":" + rp.Data[35].ToString("X") + ":" + rp.Data[36].ToString("X") + ":" + rp.Data[37].ToString("X") + ":" + rp.Data[38].ToString("X") + ":" + rp.Data[39].ToString("X");
        }

        /// <summary>
        /// Drops the arrays and lists. The lists are cleared before they are released, so any other
        /// holder of the same list also sees it empty. Afterwards ClearAndInitialValues and
        /// AnalyzeSync throw NullReferenceException, and GetXml fails on the nulled lists.
        /// ErrorWarnings is kept.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Data_SSPRed = null;
                ErrorsListShow?.Clear();
                ErrorsListShow = null;
                ErrorsListRow?.Clear();
                ErrorsListRow = null;
                SatteliteInformation = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes one child per value under a ReceivePacketData root. The child names are the keys
        /// LoadXml switches on, so renaming one here stops it from reading back. The GPS properties
        /// are not written one by one; they travel inside SatteliteInformation. The timer-accuracy
        /// text goes under Sync_TimerAccuracy, without the _Str suffix.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement a = new XElement(XName.Get("ReceivePacketData"));
            a.Add(new XElement(XName.Get("Has_Error"), Has_Error));
            a.Add(new XElement(XName.Get("DC_Value"), DC_Value));
            a.Add(new XElement(XName.Get("DeviceSerial"), DeviceSerial));
            a.Add(new XElement(XName.Get("DeviceVersion"), DeviceVersion));
            a.Add(new XElement(XName.Get("DeviceMinimunVersion"), DeviceMinimunVersion));
            a.Add(new XElement(XName.Get("DeviceMac"), DeviceMac));
            a.Add(new XElement(XName.Get("have_Earth_Error"), have_Earth_Error));
            a.Add(new XElement(XName.Get("Temperature"), Temperature));
            a.Add(new XElement(XName.Get("TemperatureWithoutDegreee"), TemperatureWithoutDegreee));
            // Arrays are written as comma-separated text with a trailing comma. LoadXml splits
            // them with RemoveEmptyEntries, so the trailing comma produces no empty entry. The
            // error lists are written one child element per text, as an error text can hold commas.
            a.Add(new XElement(XName.Get("Data_SSPRed"), Utilities.Sum(Data_SSPRed, (int r) => r.ToString() + ",")));
            a.Add(new XElement(XName.Get("Error_High_Pririty_Error_Switching1"), Error_High_Pririty_Error_Switching1));
            a.Add(new XElement(XName.Get("Error_High_Pririty_Error_Switching2"), Error_High_Pririty_Error_Switching2));
            a.Add(new XElement(XName.Get("Error_High_Pririty_Error_NVA"), Error_High_Pririty_Error_NVA));
            a.Add(new XElement(XName.Get("Error_High_Pririty_Error_PVA"), Error_High_Pririty_Error_PVA));
            a.Add(new XElement(XName.Get("Error_High_Pririty_Error_NVB"), Error_High_Pririty_Error_NVB));
            a.Add(new XElement(XName.Get("Error_High_Pririty_Error_PVB"), Error_High_Pririty_Error_PVB));
            a.Add(new XElement(XName.Get("Error_High_Pririty_Error_NVDC"), Error_High_Pririty_Error_NVDC));
            a.Add(new XElement(XName.Get("Sync_HourReal"), Sync_HourReal));
            a.Add(new XElement(XName.Get("Sync_HourStart"), Sync_HourStart));
            a.Add(new XElement(XName.Get("Sync_MinReal"), Sync_MinReal));
            a.Add(new XElement(XName.Get("Sync_MinStart"), Sync_MinStart));
            a.Add(new XElement(XName.Get("Sync_SecReal"), Sync_SecReal));
            a.Add(new XElement(XName.Get("Sync_SecStart"), Sync_SecStart));
            a.Add(new XElement(XName.Get("Sync_TimerAccuracy"), Sync_TimerAccuracy_Str));
            a.Add(new XElement(XName.Get("Sync_TimerAccuracy_Value"), Sync_TimerAccuracy_Value));
            a.Add(new XElement(XName.Get("Sync_GPSSyncStatus"), Sync_GPSSyncStatus));
            a.Add(new XElement(XName.Get("ErrorsListShow"), ErrorsListShow.Select(r => new XElement(XName.Get("Error"), r))));
            a.Add(new XElement(XName.Get("ErrorsListRow"), ErrorsListRow.Select(r => new XElement(XName.Get("Error"), r))));
            // A null array is written as an empty element. LoadXml then builds an all-zero array
            // from it, so every GPS property reads back as 0.
            a.Add(new XElement(XName.Get("SatteliteInformation"), (SatteliteInformation != null) ? Utilities.Sum(SatteliteInformation.ToList(), (byte r) => r.ToString() + ",") : ""));
            a.Add(new XElement(XName.Get("SubnetMask"), SubnetMask));
            a.Add(new XElement(XName.Get("Gateway"), Gateway));
            a.Add(new XElement(XName.Get("DNS"), DNS));
            a.Add(new XElement(XName.Get("DC_Now_Current"), DC_Now_Current));
            a.Add(new XElement(XName.Get("DC_Max_Current"), DC_Max_Current));
            a.Add(new XElement(XName.Get("SerialSent"), SerialSent));
            a.Add(new XElement(XName.Get("VersionOfHardware"), VersionOfHardware));
            a.Add(new XElement(XName.Get("NewFirmware_VA1"), NewFirmware_VA1));
            a.Add(new XElement(XName.Get("NewFirmware_VA2"), NewFirmware_VA2));
            a.Add(new XElement(XName.Get("NewFirmware_VA3"), NewFirmware_VA3));
            a.Add(new XElement(XName.Get("NewFirmware_VB1"), NewFirmware_VB1));
            a.Add(new XElement(XName.Get("NewFirmware_VB2"), NewFirmware_VB2));
            a.Add(new XElement(XName.Get("NewFirmware_VB3"), NewFirmware_VB3));
            a.Add(new XElement(XName.Get("NewFirmware_IA1"), NewFirmware_IA1));
            a.Add(new XElement(XName.Get("NewFirmware_IA2"), NewFirmware_IA2));
            a.Add(new XElement(XName.Get("NewFirmware_IA3"), NewFirmware_IA3));
            a.Add(new XElement(XName.Get("NewFirmware_IB1"), NewFirmware_IB1));
            a.Add(new XElement(XName.Get("NewFirmware_IB2"), NewFirmware_IB2));
            a.Add(new XElement(XName.Get("NewFirmware_IB3"), NewFirmware_IB3));
            a.Add(new XElement(XName.Get("BinaryInput1"), BinaryInput1));
            a.Add(new XElement(XName.Get("BinaryInput2"), BinaryInput2));
            a.Add(new XElement(XName.Get("BinaryInput3"), BinaryInput3));
            a.Add(new XElement(XName.Get("BinaryInput4"), BinaryInput4));
            a.Add(new XElement(XName.Get("BinaryInput5"), BinaryInput5));
            a.Add(new XElement(XName.Get("BinaryInput6"), BinaryInput6));
            a.Add(new XElement(XName.Get("BinaryInput7"), BinaryInput7));
            a.Add(new XElement(XName.Get("BinaryInput8"), BinaryInput8));
            a.Add(new XElement(XName.Get("AD_Version_AD_Total"), AD_Version_AD_Total));
            a.Add(new XElement(XName.Get("AD_Version_AD_0"), AD_Version_AD_0));
            a.Add(new XElement(XName.Get("AD_Version_AD_1"), AD_Version_AD_1));
            a.Add(new XElement(XName.Get("AD_Version_AD_2"), AD_Version_AD_2));
            a.Add(new XElement(XName.Get("AD_Version_AD_3"), AD_Version_AD_3));
            a.Add(new XElement(XName.Get("AD_Version_AD_4"), AD_Version_AD_4));
            return a;
        }
        /// <summary>
        /// Reads the children of a ReceivePacketData element by local name, in document order, so a
        /// repeated child overwrites the earlier value. Only named children are assigned, and
        /// anything missing keeps its current value; calling ClearAndInitialValues first gives a
        /// fresh start. Any exception stops reading at that point and adds one Invalid element
        /// warning for the root, leaving the properties set so far in place.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string elementCaption = "ReceivePacketData";
            try
            {
                // A wrong root adds a warning and returns before any property is touched.
                if (xElement.Name.LocalName != elementCaption)
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementCaption, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    return;
                }
                // Each attribute on the root adds one warning; none are read.
                for (XAttribute item = xElement.FirstAttribute; item != null; item = item.NextAttribute)
                {
                    ErrorWarnings.Add(new ErrorWarning("Unknown attribute", elementCaption, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
                // The cast assumes every child node is an element. A text or comment node between
                // elements raises InvalidCastException, which the catch below turns into one
                // warning.
                for (XElement XelementChild = (XElement)xElement.FirstNode; XelementChild != null; XelementChild = (XElement)XelementChild.NextNode)
                {
                    switch (XelementChild.Name.LocalName)
                    {
                        default:
                            ErrorWarnings.Add(new ErrorWarning("Unknown element", elementCaption, XelementChild.Name.LocalName, Utilities.GetPath(XelementChild, "/", false), ErrorWarningTypes.Warning));
                            break;
                        // Accepted and ignored, so it is not reported as unknown.
                        case "PowerProtectionOnMeansCalibLessThan4200":
                            break;
                        case "Has_Error":
                            Has_Error = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "DC_Value":
                            DC_Value = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "DeviceSerial":
                            DeviceSerial = XelementChild.Value;
                            break;
                        case "DeviceVersion":
                            DeviceVersion = XelementChild.Value;
                            break;
                        case "DeviceMinimunVersion":
                            DeviceMinimunVersion = XelementChild.Value;
                            break;
                        case "DeviceMac":
                            DeviceMac = XelementChild.Value;
                            break;
                        case "have_Earth_Error":
                            have_Earth_Error = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        // Both spellings set the same property.
                        case "Tempreture":
                        case "Temperature":
                            Temperature = XelementChild.Value;
                            break;
                        case "TempretureWithoutDegreee":
                        case "TemperatureWithoutDegreee":
                            TemperatureWithoutDegreee = XelementChild.Value;
                            break;
                        case "Data_SSPRed":
                            {
                                // Values go into the existing array by position. Fewer values than
                                // slots leave the rest unchanged. More values than slots, or an
                                // entry that is not an integer, throws and ends the load through
                                // the catch below.
                                List<string> dataSsprs2 = XelementChild.Value.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                for (int i = 0; i < dataSsprs2.Count; i++)
                                {
                                    Data_SSPRed[i] = int.Parse(dataSsprs2[i]);
                                }
                                break;
                            }
                        case "Error_High_Pririty_Error_Switching1":
                            Error_High_Pririty_Error_Switching1 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Error_High_Pririty_Error_Switching2":
                            Error_High_Pririty_Error_Switching2 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Error_High_Pririty_Error_NVA":
                            Error_High_Pririty_Error_NVA = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Error_High_Pririty_Error_PVA":
                            Error_High_Pririty_Error_PVA = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Error_High_Pririty_Error_NVB":
                            Error_High_Pririty_Error_NVB = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Error_High_Pririty_Error_PVB":
                            Error_High_Pririty_Error_PVB = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Error_High_Pririty_Error_NVDC":
                            Error_High_Pririty_Error_NVDC = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Sync_HourReal":
                            Sync_HourReal = XelementChild.Value;
                            break;
                        case "Sync_HourStart":
                            Sync_HourStart = XelementChild.Value;
                            break;
                        case "Sync_MinReal":
                            Sync_MinReal = XelementChild.Value;
                            break;
                        case "Sync_MinStart":
                            Sync_MinStart = XelementChild.Value;
                            break;
                        case "Sync_SecReal":
                            Sync_SecReal = XelementChild.Value;
                            break;
                        case "Sync_SecStart":
                            Sync_SecStart = XelementChild.Value;
                            break;
                        case "Sync_TimerAccuracy":
                            Sync_TimerAccuracy_Str = XelementChild.Value;
                            break;
                        case "Sync_TimerAccuracy_Value":
                            Sync_TimerAccuracy_Value = Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "Sync_GPSSyncStatus":
                            Sync_GPSSyncStatus = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "ErrorsListShow":
                            // Replaces the list with the text of each child element; these entries
                            // keep no link to the enum values.
                            ErrorsListShow = XelementChild.Elements().Select(r => r.Value).ToList();
                            break;
                        case "ErrorsListRow":
                            ErrorsListRow = XelementChild.Elements().Select(r => r.Value).ToList();
                            break;
                        case "SatteliteInformation":
                            {
                                // Bytes are written from index 0, so the saved text must include
                                // the four leading bytes that GetXml wrote; the fields are then
                                // decoded from offset 4.
                                List<string> dataSsprs = XelementChild.Value.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                SatteliteInformation = new byte[Constants.LenSatteliteOrQuickData + 4];
                                for (int i = 0; i < dataSsprs.Count; i++)
                                {
                                    SatteliteInformation[i] = byte.Parse(dataSsprs[i]);
                                }
                                // Layout from offset 4: seven 32-bit integers (longitude,
                                // latitude, altitude, fix mode, PDOP, HDOP, satellite count) at 4
                                // to 28. Two one-byte format characters sit at 32 and 33 and a
                                // 32-bit status at 34. Second, minute, hour, day and month take
                                // one byte each at 38 to 42, and a 16-bit year starts at 43.
                                // Reading the year needs bytes 43 and 44 in the array.
                                int offSet = 0;
                                offSet += 4;
                                Sync_GPSSatellite_LongitudeValue = BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_LatitudeValue = BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_AltitudeValue = BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_FixMode = (FixModes)BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_PDOP = BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_HDOP = BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_Satellite = BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_LongitudeFormat = (char)SatteliteInformation[offSet];
                                offSet++;
                                Sync_GPSSatellite_LatitudeFormat = (char)SatteliteInformation[offSet];
                                offSet++;
                                Sync_GPSSatellite_GPSStatus = BitConverter.ToInt32(SatteliteInformation, offSet);
                                offSet += 4;
                                Sync_GPSSatellite_Sec = SatteliteInformation[offSet];
                                offSet++;
                                Sync_GPSSatellite_Min = SatteliteInformation[offSet];
                                offSet++;
                                Sync_GPSSatellite_Hour = SatteliteInformation[offSet];
                                offSet++;
                                Sync_GPSSatellite_Day = SatteliteInformation[offSet];
                                offSet++;
                                Sync_GPSSatellite_Month = SatteliteInformation[offSet];
                                offSet++;
                                // BitConverter reads the year in the machine's byte order, like
                                // the 32-bit fields above.
                                Sync_GPSSatellite_Year = BitConverter.ToInt16(SatteliteInformation, offSet);
                                break;
                            }
                        case "SubnetMask":
                            SubnetMask = XelementChild.Value;
                            break;
                        case "Gateway":
                            Gateway = XelementChild.Value;
                            break;
                        case "DNS":
                            DNS = XelementChild.Value;
                            break;
                        case "DC_Now_Current":
                            DC_Now_Current = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "DC_Max_Current":
                            DC_Max_Current = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "SerialSent":
                            SerialSent = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware":
                        // Both names set VersionOfHardware, so a NewFirmware element fills the
                        // hardware version, not the NewFirmware_ fields.
                        case "VersionOfHardware":
                            VersionOfHardware = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_VA1":
                            NewFirmware_VA1 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_VA2":
                            NewFirmware_VA2 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_VA3":
                            NewFirmware_VA3 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_VB1":
                            NewFirmware_VB1 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_VB2":
                            NewFirmware_VB2 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_VB3":
                            NewFirmware_VB3 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_IA1":
                            NewFirmware_IA1 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_IA2":
                            NewFirmware_IA2 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_IA3":
                            NewFirmware_IA3 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_IB1":
                            NewFirmware_IB1 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_IB2":
                            NewFirmware_IB2 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "NewFirmware_IB3":
                            NewFirmware_IB3 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput1":
                            BinaryInput1 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput2":
                            BinaryInput2 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput3":
                            BinaryInput3 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput4":
                            BinaryInput4 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput5":
                            BinaryInput5 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput6":
                            BinaryInput6 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput7":
                            BinaryInput7 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "BinaryInput8":
                            BinaryInput8 = Utilities.ParseBool(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "AD_Version_AD_Total":
                            AD_Version_AD_Total = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "AD_Version_AD_0":
                            AD_Version_AD_0 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "AD_Version_AD_1":
                            AD_Version_AD_1 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "AD_Version_AD_2":
                            AD_Version_AD_2 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "AD_Version_AD_3":
                            AD_Version_AD_3 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                        case "AD_Version_AD_4":
                            AD_Version_AD_4 = (int)Utilities.ParseDouble(XelementChild, elementCaption, ErrorWarnings);
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // Reports the root element, not the child that failed, so the warning's path does
                // not show which value was bad.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementCaption, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties the warnings gathered by LoadXml, so a later load reports only its own problems.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns a new list holding the current warnings, so adding to or clearing it leaves
        /// ErrorWarnings unchanged.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        #endregion
    }
}
