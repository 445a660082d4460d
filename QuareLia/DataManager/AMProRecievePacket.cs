/*
 * Wraps one packet received from the hardware as a private byte array and decodes its fields on
 * demand through typed properties. The first four bytes give the packet type, and most getters
 * first check that type and return 0, false, a space or FixModes.None when it does not match. Both
 * constructors copy the bytes, then call InitVariable to fill the byte-offset fields and only then
 * UpdateSatteliteInformation, which reads through those offsets. A Sync packet has a fixed header
 * followed by a variable run of test-result records and then 4-byte actual values. The counts for
 * both runs come from the header.
 */
using System;

namespace QuareLia.DataManager
{
    /// <summary>
    /// بسته دیتای دریافتی از سخت افزار
    /// </summary>
    public class AMProRecievePacket : IDisposable
    {
        #region Fild to offset
        /// <summary>
        /// Byte positions into Data, written only by InitVariable and identical for every instance
        /// because none of them depends on the packet contents. They are public and writable, so
        /// changing one moves where its getter reads without moving any field laid out after it.
        /// </summary>
        public int offset_Sync_Error_Main;
        public int offset_Sync_Error_P;
        public int offset_Sync_Error_S;
        public int offset_Sync_Error_T;
        public int offset_Sync_Error_F;
        public int offset_Sync_Error_Data1;
        public int offset_Sync_Error_Data2;
        public int offset_Sync_SSPRead;
        public int offset_Sync_GPSSyncStatus;
        public int offset_Sync_hourReal;
        public int offset_Sync_hourStart;
        public int offset_Sync_minReal;
        public int offset_Sync_minStart;
        public int offset_Sync_secReal;
        public int offset_Sync_secStart;
        public int offset_Sync_TimerAccuracy_12_5us;
        public int offset_Sync_TimerAccuracy_TC;
        public int offset_Sync_NumberOfResult;
        public int offset_Sync_TestEnd;
        public int offset_Sync_Error_Earth;
        public int offset_Sync_DC_Value;
        public int offset_Sync_GPSSatellite;
        public int offset_Sync_GPSSatellite_LongitudeValue;
        public int offset_Sync_GPSSatellite_LatitudeValue;
        public int offset_Sync_GPSSatellite_AltitudeValue;
        public int offset_Sync_GPSSatellite_FixMode;
        public int offset_Sync_GPSSatellite_PDOP;
        public int offset_Sync_GPSSatellite_HDOP;
        public int offset_Sync_GPSSatellite_Satellite;
        public int offset_Sync_GPSSatellite_LongitudeFormat;
        public int offset_Sync_GPSSatellite_LatitudeFormat;
        public int offset_Sync_GPSSatellite_GPSStatus;
        public int offset_Sync_GPSSatellite_Sec;
        public int offset_Sync_GPSSatellite_Min;
        public int offset_Sync_GPSSatellite_Hour;
        public int offset_Sync_GPSSatellite_Day;
        public int offset_Sync_GPSSatellite_Month;
        public int offset_Sync_GPSSatellite_Year;
        public int offset_Sync_Number_Of_Actual;
        public int offset_Sync_BinaryInput;
        public int offset_Sync_DC_Now_Current;
        public int offset_Sync_DC_Max_Current;
        public int offset_Sync_VersionOfHardware;
        public int offset_Sync_NewFirmware_VA1;
        public int offset_Sync_NewFirmware_VA2;
        public int offset_Sync_NewFirmware_VA3;
        public int offset_Sync_NewFirmware_VB1;
        public int offset_Sync_NewFirmware_VB2;
        public int offset_Sync_NewFirmware_VB3;
        public int offset_Sync_NewFirmware_IA1;
        public int offset_Sync_NewFirmware_IA2;
        public int offset_Sync_NewFirmware_IA3;
        public int offset_Sync_NewFirmware_IB1;
        public int offset_Sync_NewFirmware_IB2;
        public int offset_Sync_NewFirmware_IB3;
        public int offset_Sync_AD_Version;
        public int offset_Sync_StartHours;
        public int offset_Sync_StartMinute;
        public int offset_Sync_StartSeconds;
        /// <summary>
        /// Padding slots in the Sync layout that no getter reads; they still take part in the
        /// running sum that places the satellite block.
        /// </summary>
        public int offset_Sync_Empty_3;
        public int offset_Sync_Empty_4;
        /// <summary>
        /// Start of the variable part of a Sync packet, where the test-result records begin and the
        /// actual values follow them; the Temp copy below holds the same value and is what
        /// Sync_ActualValue reads from.
        /// </summary>
        public int offset_Sync_TestResultData_Or_Actual;
        public int offset_Sync_TestResultData_Or_Actual_Temp;
        /// <summary>
        /// ChangeFrame positions sit inside the same byte range as the satellite block, so the same
        /// bytes decode differently depending on which set of getters a caller uses.
        /// </summary>
        public int offset_ChangeFrame_ChangeTime;
        public int offset_ChangeFrame_FragInfoData;
        public int offset_ChangeFrame_TripStatus;
        /// <summary>
        /// FrameInfo positions are absolute (4, 8, 12), not based on the Sync layout.
        /// </summary>
        public int offset_FrameInfo_FrameNumber;
        public int offset_FrameInfo_StartFrag;
        public int offset_FrameInfo_FragCount;
        /// <summary>
        /// Private, unlike its neighbours; only Sync_SerialSent reads it.
        /// </summary>
        private int offset_Sync_SerialSent;
        #endregion

        #region Constructor Destructor

        /// <summary>
        /// Builds a packet from the first countByte bytes of a receive buffer. A data array shorter
        /// than countByte throws IndexOutOfRangeException from the copy loop, and a negative
        /// countByte throws from the array allocation.
        /// </summary>
        public AMProRecievePacket(byte[] data, int countByte)
        {
            // Copying means later writes to the caller's buffer do not alter this packet;
            // Data.Length equals countByte from here on, and that length is what the Type getter
            // tests.
            this.Data = new byte[countByte];
            for (int i = 0; i < countByte; i++)
                this.Data[i] = data[i];
            CountByte = countByte;
            // Offsets must be set before UpdateSatteliteInformation runs, because that method
            // indexes Data through offset_Sync_GPSSatellite; with the order swapped it would copy
            // from offset 0.
            InitVariable();
            UpdateSatteliteInformation();
        }

        /// <summary>
        /// Copy constructor: duplicates the byte array so the two packets share no storage, and
        /// recomputes offsets and satellite data rather than copying them. A source whose Data was
        /// cleared by Dispose throws NullReferenceException at the Clone call.
        /// </summary>
        public AMProRecievePacket(AMProRecievePacket recievePacket)
        {
            this.CountByte = recievePacket.CountByte;
            this.Data = (byte[])recievePacket.Data.Clone();
            InitVariable();
            UpdateSatteliteInformation();
        }

        ~AMProRecievePacket()
        {

        }
        #endregion

        #region variable
        /// <summary>
        /// بدست آوردن اطلاعات اصلی بسته
        /// </summary>
        public byte[] Data
        {
            // Replacing the array afterwards does not rerun UpdateSatteliteInformation, so
            // SatteliteInformation keeps describing the old bytes until that method is called
            // again. After Dispose this is null and every getter that reads it throws
            // NullReferenceException.
            get;
            set;
        }
        /// <summary>
        /// آخرین اطلاعات ماهواره‌ای
        /// </summary>
        public byte[] SatteliteInformation
        {
            // Set only for Sync packets; for any other type it stays null. It holds four leading
            // zero bytes followed by the satellite block copied from Data.
            get;
            set;
        }
        /// <summary>
        /// تعداد بایت بسته
        /// </summary>
        public int CountByte
        {
            // Only the copy constructor reads this in the class; getters use Data.Length and the
            // offsets instead, so a mismatch between the two goes unnoticed.
            get;
            set;
        }
        /// <summary>
        /// نوع بسته پاسخ دریافتی
        /// </summary>
        public SendAndRecievePacketTypes Type
        {
            get
            {
                // Packets under four bytes cannot carry a type word and are reported as Alive
                // rather than throwing from BitConverter.
                if (Data.Length < 4)
                    return SendAndRecievePacketTypes.Alive;
                // Reads the first four bytes in the machine's byte order, which on little-endian
                // hosts means the bytes 01 00 00 00 give type value 1. A value with no enum member
                // is still returned as a raw enum value.
                return (SendAndRecievePacketTypes)(BitConverter.ToInt32(Data, 0));
            }
        }
        /// <summary>
        /// با توجه به نوع بسته برپاسخ به عنوان درخواست گیرنده باید بدست آید
        /// </summary>
        public int NumberOFBYteAcordingToType
        {
            get
            {
                // Expected total length for each response type. The fixed sizes match their
                // layouts; for example, FrameInfo's 16 is a 4-byte type plus three 4-byte ints
                // read at 4, 8 and 12, and UploadCalibration's 5 is the type plus the single
                // status byte at index 4. Alive and unlisted types give 0.
                switch (this.Type)
                {
                    case SendAndRecievePacketTypes.Start:
                        return 4;
                    case SendAndRecievePacketTypes.DC:
                        return 9;
                    case SendAndRecievePacketTypes.Sync:
                        // For Sync only the fixed header is known from the type alone. By
                        // InitVariable's sums this is 90 + LenSSP_ReadMain1 + LenSSP_ReadMain2 +
                        // LenSatteliteOrQuickData. Sync_NumberOfToltalByteSync adds the variable
                        // records once this header has arrived.
                        return this.offset_Sync_TestResultData_Or_Actual;
                    case SendAndRecievePacketTypes.HardwareConfig:
                        return 100;
                    case SendAndRecievePacketTypes.FrameInfo:
                        return 16;
                    case SendAndRecievePacketTypes.Stop:
                        return 4;
                    case SendAndRecievePacketTypes.UploadCalibration:
                        return 5;
                    case SendAndRecievePacketTypes.DownloadCalibration:
                        // 4 bytes of packet type plus 976 bytes of payload.
                        return 960 + 20;
                    case SendAndRecievePacketTypes.ClearError:
                        return 4;
                    case SendAndRecievePacketTypes.KeyTrigger:
                        return 4;
                    case SendAndRecievePacketTypes.ClearCounterErrorOvercurrent:
                        return 4;
                    default:
                        return 0;
                }
            }
        }
        #endregion
        #region Public sync

        /// <summary>
        /// بدست آوردن وضعیت اتصال ارت
        /// </summary>
        public bool Sync_Error_Earth_Connection
        {
            // Reads the single earth byte, since the next field starts one byte later. Only
            // an exact value of 1 counts as connected. Unlike most getters here, it has no Sync
            // type check.
            get { return this.Data[this.offset_Sync_Error_Earth] == 1; }
        }
        /// <summary>
        /// بدست آوردن مقدار جریان دی سی فعلی
        /// </summary>
        public int Sync_DC_Value
        {
            // Raw byte 0 to 255 with no Sync type check, so for other packet types it decodes
            // whatever byte sits at that position.
            get { return this.Data[this.offset_Sync_DC_Value]; }
        }
        /// <summary>
        /// بدست آوردن مقدار خطای بسته پاسخ دریافتی
        /// </summary>
        public int Sync_Has_Error
        {
            get
            {
                // The seven error words are consecutive 4-byte ints at offsets 4, 8, 12, 16, 20,
                // 24 and 28, right after the type. For a non-Sync packet each of these getters
                // returns 0 without touching Data.
                int err = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    err = BitConverter.ToInt32(Data, offset_Sync_Error_Main);
                return err;
            }
        }
        /// <summary>
        /// بدست آوردن علت خطای فاز اصلی
        /// </summary>
        public int Sync_ErrorCode_P
        {
            get
            {
                int err = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    err = BitConverter.ToInt32(Data, offset_Sync_Error_P);
                return err;
            }
        }
        /// <summary>
        /// بدست آوردن علت خطای فاز شبیه ساز
        /// </summary>
        public int Sync_ErrorCode_S
        {
            get
            {
                int err = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    err = BitConverter.ToInt32(Data, offset_Sync_Error_S);
                return err;
            }
        }
        /// <summary>
        /// بدست آوردن علت زمان‌بندی
        /// </summary>
        public int Sync_ErrorCode_T
        {
            get
            {
                int err = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    err = BitConverter.ToInt32(Data, offset_Sync_Error_T);
                return err;
            }
        }
        /// <summary>
        /// بدست آوردن علت خطای فریم شبیه ساز
        /// </summary>
        public int Sync_ErrorCode_F
        {
            get
            {
                int err = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    err = BitConverter.ToInt32(Data, offset_Sync_Error_F);
                return err;
            }
        }
        /// <summary>
        /// بدست آوردن خطای دیتای اول
        /// </summary>
        public int Sync_Data1
        {
            get
            {
                int err = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    err = BitConverter.ToInt32(Data, offset_Sync_Error_Data1);
                return err;
            }
        }
        /// <summary>
        /// بدست آوردن خطای دیتای دوم
        /// </summary>
        public int Sync_Data2
        {
            get
            {
                int err = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    err = BitConverter.ToInt32(Data, offset_Sync_Error_Data2);
                return err;
            }
        }
        /// <summary>
        /// اطلاعات خواندن SSP و ST
        /// </summary>
        /// <returns></returns>
        public int[] Sync_SSPReadData()
        {
            // Decodes the SSP block at offset 32. The first LenSSP_ReadMain1 bytes are read as
            // 16-bit values, and the next LenSSP_ReadMain2 bytes as 32-bit values, all widened
            // into one int array. There is no Sync type check.
            int pos = offset_Sync_SSPRead;
            // The array is sized by the byte counts, but only LenSSP_ReadMain1/2 +
            // LenSSP_ReadMain2/4 entries are written, so the tail stays zero. For example, with 8
            // and 16 bytes, 4 shorts and 4 ints fill 8 of 24 entries.
            int[] ssp_readData = new int[Constants.LenSSP_ReadMain1 + Constants.LenSSP_ReadMain2];

            for (int i = 0; i < Constants.LenSSP_ReadMain1 / 2; i++)
            {
                ssp_readData[i] = BitConverter.ToInt16(Data, pos);
                pos += 2;
            }
            for (int i = 0; i < Constants.LenSSP_ReadMain2 / 4; i++)
            {
                // The ints are placed directly after the shorts, at index LenSSP_ReadMain1/2 + i,
                // so both runs form one continuous prefix.
                ssp_readData[i + Constants.LenSSP_ReadMain1 / 2] = BitConverter.ToInt32(Data, pos);
                pos += 4;
            }
            return ssp_readData;
        }
        /// <summary>
        /// بدست آوردن وضعیت سینک جی پی اس
        /// </summary>
        public int Sync_GPSSyncStatus
        {
            get
            {
                // Single byte immediately after the SSP block; every later Sync offset is counted
                // from here (call it G).
                int var = 0;
                if (Type == SendAndRecievePacketTypes.Sync)
                    var = Data[offset_Sync_GPSSyncStatus];
                return var;
            }
        }
        /// <summary>
        /// بدست آوردن زمان شروع ساعت
        /// </summary>
        public int Sync_StartHours
        {
            get
            {
                // Reads G+46. This is a separate byte from Sync_hourStart at G+2, and both exist
                // in the layout.
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return this.Data[this.offset_Sync_StartHours];
            }
        }
        /// <summary>
        /// بدست آوردن زمان شروع دقیقه
        /// </summary>
        public int Sync_StartMinute
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return this.Data[this.offset_Sync_StartMinute];
            }
        }
        /// <summary>
        /// بدست آوردن زمان شروع ثانیه
        /// </summary>
        public int Sync_StartSeconds
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return this.Data[this.offset_Sync_StartSeconds];
            }
        }
        /// <summary>
        /// بدست آوردن تعداد نتایج آزمایش معیار
        /// </summary>
        public int Sync_NumberOfResult
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // Stored as one byte, so at most 255 result records can be announced; this count
                // scales the variable part in Sync_NumberOfToltalByteSync and Sync_ActualValue.
                return Data[offset_Sync_NumberOfResult];
            }
        }
        /// <summary>
        /// valu برگشتی از سمت سخت‌ افزار مبنی بر پایان تست
        /// </summary>
        public bool Sync_TestEndOnSync
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                // Only an exact 1 means the test ended; any other byte value, including 2, reads
                // as false.
                return Data[offset_Sync_TestEnd] == 1;
            }
        }
        /// <summary>
        /// بدست آوردن ساعت واقعی سیستم
        /// </summary>
        public int Sync_hourReal
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // The six time bytes sit at G+1 to G+6, alternating real and start values:
                // hourReal, hourStart, minReal, minStart, secReal, secStart.
                return Data[offset_Sync_hourReal];
            }
        }
        /// <summary>
        /// بدست آوردن ساعت شروع آزمون
        /// </summary>
        public int Sync_hourStart
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_hourStart];
            }
        }
        /// <summary>
        /// بدست آوردن دقیقه واقعی سیستم
        /// </summary>
        public int Sync_minReal
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_minReal];
            }
        }
        /// <summary>
        /// بدست آوردن دقیقه شروع آزمون
        /// </summary>
        public int Sync_minStart
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_minStart];
            }
        }
        /// <summary>
        /// بدست آوردن ثانیه واقعی سیستم
        /// </summary>
        public int Sync_secReal
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_secReal];
            }
        }
        /// <summary>
        /// بدست آوردن ثانیه شروع آزمون
        /// </summary>
        public int Sync_secStart
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_secStart];
            }
        }
        /// <summary>
        /// بدست آوردن آخرین مقدار دقت زمانبندی هر 12.5 میکرو ثانیه
        /// </summary>
        public int Sync_TimerAccuracy_12_5_us
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // 4-byte int at G+7, directly after the one-byte secStart, so it is not aligned to
                // a multiple of four relative to G.
                return BitConverter.ToInt32(Data, offset_Sync_TimerAccuracy_12_5us);
            }
        }
        /// <summary>
        /// بدست آوردن آخرین مقدار دقت زمانبندی هر ثانیه
        /// </summary>
        public int Sync_TimerAccuracy_Sec
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return BitConverter.ToInt32(Data, offset_Sync_TimerAccuracy_TC);
            }
        }
        /// <summary>
        /// بدست آوردن طول جغرافیائی ماهواره‌ای ایستگاه
        /// </summary>
        public int Sync_GPSSatellite_LongitudeValue
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // Satellite block fields are offsets from S = G+54. Longitude, latitude, altitude,
                // fix mode, PDOP, HDOP and satellite count are consecutive 4-byte ints at S to
                // S+24, returned as raw integers with no scaling.
                return BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_LongitudeValue);
            }
        }
        /// <summary>
        /// بدست آوردن عرض جغرافیائی ماهواره‌ای ایستگاه
        /// </summary>
        public int Sync_GPSSatellite_LatitudeValue
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_LatitudeValue);
            }
        }
        /// <summary>
        /// بدست آوردن ارتفاع ماهواره‌ای ایستگاه
        /// </summary>
        public int Sync_GPSSatellite_AltitudeValue
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_AltitudeValue);
            }
        }
        /// <summary>
        /// بدست آوردن نحوه محل یابی جی پی اس
        /// </summary>
        public FixModes Sync_GPSSatellite_FixMode
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return FixModes.None;
                // The int is cast straight to FixModes, and a value with no enum member comes back
                // as that number rather than failing.
                return (FixModes)BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_FixMode);
            }
        }
        /// <summary>
        /// بدست آوردن PDOP جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_PDOP
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_PDOP);
            }
        }
        /// <summary>
        /// بدست آوردن HDOP جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_HDOP
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_HDOP);
            }
        }
        /// <summary>
        /// بدست آوردن تعداد ماهواره جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_Satellite
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_Satellite);
            }
        }
        /// <summary>
        /// بدست آوردن فت طول جغرافیائی جی پی اس
        /// </summary>
        public char Sync_GPSSatellite_LongitudeFormat
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return ' ';
                // One byte at S+28, or S+29 for latitude, widened to a char, so byte values map to
                // the first 256 Unicode code points.
                return (char)Data[offset_Sync_GPSSatellite_LongitudeFormat];
            }
        }
        /// <summary>
        /// بدست آوردن فت عرض جغرافیائی جی پی اس
        /// </summary>
        public char Sync_GPSSatellite_LatitudeFormat
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return ' ';
                return (char)Data[offset_Sync_GPSSatellite_LatitudeFormat];
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت فعال بودن جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_GPSStatus
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // 4-byte int at S+30, following the two one-byte format characters.
                return BitConverter.ToInt32(Data, offset_Sync_GPSSatellite_GPSStatus);
            }
        }
        /// <summary>
        /// بدست آوردن ثانیه جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_Sec
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // The GPS clock bytes run S+34 to S+38 as second, minute, hour, day and month.
                return Data[offset_Sync_GPSSatellite_Sec];
            }
        }
        /// <summary>
        /// بدست آوردن دقیقه جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_Min
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_GPSSatellite_Min];
            }
        }
        /// <summary>
        /// بدست آوردن ساعت جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_Hour
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_GPSSatellite_Hour];
            }
        }
        /// <summary>
        /// بدست آوردن روز ماهواره جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_Day
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_GPSSatellite_Day];
            }
        }
        /// <summary>
        /// بدست آوردن ماه ماهواره جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_Month
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_GPSSatellite_Month];
            }
        }
        /// <summary>
        /// بدست آوردن سال ماهواره جی پی اس
        /// </summary>
        public int Sync_GPSSatellite_Year
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // Two bytes at S+39 and S+40 read as a signed 16-bit value in machine byte order;
                // it is the only 2-byte field in the satellite block.
                return BitConverter.ToInt16(Data, offset_Sync_GPSSatellite_Year);
            }
        }
        /// <summary>
        /// بدست آوردن تعداد نتایج مقادیر آنالوگ
        /// </summary>
        public int Sync_NumberOfActual
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // 4-byte count at S + LenSatteliteOrQuickData, placed by the block length rather
                // than by the last satellite field, so bytes between S+41 and there are skipped.
                return BitConverter.ToInt32(Data, offset_Sync_Number_Of_Actual);
            }
        }
        /// <summary>
        /// کل تعداد بایت های سینک
        /// </summary>
        public int Sync_NumberOfToltalByteSync
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // Full Sync length: fixed header, plus one Byte_Of_TestResultData record per
                // result, plus 4 bytes per actual value. For example, 2 results and 3 actuals give
                // header + 2*Byte_Of_TestResultData + 12.
                return offset_Sync_TestResultData_Or_Actual + Sync_NumberOfResult * Constants.Byte_Of_TestResultData + (Sync_NumberOfActual * 4);
            }
        }

        public int Sync_ActualValue(int i)
        {
            // Reads the i-th 4-byte actual value, which starts after all result records. Index 0
            // is the first value; there is no type check and no bound check on i beyond the
            // array's own.
            return BitConverter.ToInt32(this.Data, this.offset_Sync_TestResultData_Or_Actual_Temp + Sync_NumberOfResult * Constants.Byte_Of_TestResultData + 4 * i);
        }
        /// <summary>
        /// بدست آوردن نتیجه آزمون
        /// </summary>
        public TestResultData Sync_ResultData
        {
            get
            {
                // Decodes only the first result record at the start of the variable part; no Sync
                // type check is made. Relative to that start, fields sit at +4 frame number, +8
                // frame time, +12 total time, +16 trip monitor, +17 trigger flag, +18 repetition,
                // +22 reason and +23 binary output. The record spans 24 bytes.
                TestResultData resultData = new TestResultData();
                int pos = offset_Sync_TestResultData_Or_Actual;

                // The first four bytes of the record are skipped and not decoded.
                pos += 4;
                // Reads two bytes as a 16-bit value but the cursor then moves four, so the frame
                // number slot is four bytes wide.
                resultData.FrameNumber = BitConverter.ToInt16(Data, pos);

                pos += 4;
                resultData.FrameTime = BitConverter.ToInt32(Data, pos);
                pos += 4;
                resultData.TotalTime = BitConverter.ToInt32(Data, pos);
                pos += 4;
                resultData.TripMonitor = Data[pos];
                pos += 1;
                // One byte encodes both trigger flags: 1 sets only the end-of-delay flag, 2 only
                // the start-of-delay flag, and any other value leaves both false.
                resultData.HaveContactTriggerEndOfDelayAfterTrigger = Data[pos] == 1 ? true : false;
                resultData.HaveContactTriggerStartOfDelayAfterTrigger = Data[pos] == 2 ? true : false;
                pos += 1;
                resultData.RepetitionNumber = BitConverter.ToInt32(Data, pos);
                pos += 4;
                // Cast straight to Result_Reason, so an undefined byte value passes through as a
                // raw enum value.
                resultData.Reason = (Result_Reason)Data[pos];
                pos += 1;
                resultData.BinaryOutputMonitor = Data[pos];
                pos += 1;
                return resultData;
            }
        }
        /// <summary>
        /// بدست آوردن زمان تغییر فریم
        /// </summary>
        public int ChangeFrame_ChangeFrameTime
        {
            // ChangeFrame getters check no packet type; the change time is the int at S+4, inside
            // the satellite block range.
            get { return BitConverter.ToInt32(Data, offset_ChangeFrame_ChangeTime); }
        }

        public int[] ChangeFrame_FragInfoData
        {
            get
            {
                // Sixty consecutive 4-byte ints from S+8 to S+247, so Data must reach at least
                // S+248 bytes or BitConverter throws ArgumentException.
                int[] fragCount = new int[60];
                int offsetStart = offset_ChangeFrame_FragInfoData;
                for (int i = 0; i < 60; i++)
                {
                    fragCount[i] = BitConverter.ToInt32(Data, offsetStart);
                    offsetStart += 4;
                }
                return fragCount;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت تریپ
        /// </summary>
        public byte ChangeFrame_TripStatus
        {
            // Single byte at S+296, past the end of the 60-int run.
            get { return Data[offset_ChangeFrame_TripStatus]; }
        }
        public int[] ChangeFrame_StopAutoUpDown
        {
            get
            {
                // Reads the same 60 ints from the same offset as ChangeFrame_FragInfoData, so the
                // two properties return equal arrays for the same packet.
                int[] stopAutoUpDown = new int[60];
                int offsetStart = offset_ChangeFrame_FragInfoData;
                for (int i = 0; i < 60; i++)
                {
                    stopAutoUpDown[i] = BitConverter.ToInt32(Data, offsetStart);
                    offsetStart += 4;
                }
                return stopAutoUpDown;
            }

        }
        public int FrameInfo_FrameNumber
        {
            get
            {
                int frameNumber = 0;
                // Returns 0 unless the packet type is FrameInfo; the three FrameInfo getters read
                // ints at 4, 8 and 12.
                if (Type == SendAndRecievePacketTypes.FrameInfo)
                    frameNumber = BitConverter.ToInt32(this.Data, offset_FrameInfo_FrameNumber);
                return frameNumber;
            }
        }
        public int FrameInfo_StartFragIndex
        {
            get
            {
                int startFrag = 0;
                if (Type == SendAndRecievePacketTypes.FrameInfo)
                    startFrag = BitConverter.ToInt32(this.Data, offset_FrameInfo_StartFrag);
                return startFrag;
            }
        }
        public int FrameInfo_FragCount
        {
            get
            {
                int fragCount = 0;
                if (Type == SendAndRecievePacketTypes.FrameInfo)
                    fragCount = BitConverter.ToInt32(this.Data, offset_FrameInfo_FragCount);
                return fragCount;
            }
        }
        #endregion

        #region CalibrationDownload & CalibrationUpload
        /// <summary>
        /// بدست آوردن دیتای کالیبراسیون در حالت دریافت کالیبراسیون
        /// </summary>
        public int[] CalibrationDownload_CalibrationData
        {
            get
            {
                //Pack ID
                int index = 0;
                // Skips the 4-byte packet type so the calibration words start at byte 4; there is
                // no type check.
                index += 4;
                // Total word count is the sum of the four row-by-column table sizes plus one extra
                // word. Data must hold at least 4 + 4*numberdata bytes, or the read throws
                // ArgumentException.
                int numberdata = Constants.CountCalibrationAnalogOutputRows * Constants.CountCalibrationAnalogOutputColumns +
                                Constants.CountCalibrationVoltageCurrentRows * Constants.CountCalibrationVoltageCurrentColumns +
                                Constants.CountCalibrationBinaryInputRows * Constants.CountCalibrationBinaryInputColumns +
                                Constants.CountCalibrationAnalogInputRows * Constants.CountCalibrationAnalogInputColumns +
                                1;
                int[] calibrationData = new int[numberdata];
                for (int i = 0; i < numberdata; i++)
                {
                    calibrationData[i] = BitConverter.ToInt32(Data, index);
                    index += 4;
                }

                return calibrationData;
            }
        }
        /// <summary>
        /// بدست آوردن دیتای کالیبراسیون در حالت ارسال کالیبراسیون
        /// </summary>
        public bool CalibrationUpload_SuccessfulCalibration
        {
            get
            {
                bool calibrationStatus = false;
                if (Type == SendAndRecievePacketTypes.UploadCalibration)
                    calibrationStatus = BitConverter.ToBoolean(this.Data, 4);
                return calibrationStatus;
            }
        }
        #endregion

        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری1
        /// </summary>
        public bool Sync_BinaryInput1
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                // The eight binary inputs are the eight bits of the byte at G+19, input 1 in the
                // lowest bit. For example, a byte of 0x05 reports inputs 1 and 3 as set and the
                // rest as clear.
                return (Data[offset_Sync_BinaryInput] & 0x1) != 0;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری2
        /// </summary>
        public bool Sync_BinaryInput2
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                return (Data[offset_Sync_BinaryInput] & 0x2) != 0;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری3
        /// </summary>
        public bool Sync_BinaryInput3
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                return (Data[offset_Sync_BinaryInput] & 0x4) != 0;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری4
        /// </summary>
        public bool Sync_BinaryInput4
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                return (Data[offset_Sync_BinaryInput] & 0x8) != 0;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری5
        /// </summary>
        public bool Sync_BinaryInput5
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                return (Data[offset_Sync_BinaryInput] & 0x10) != 0;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری6
        /// </summary>
        public bool Sync_BinaryInput6
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                return (Data[offset_Sync_BinaryInput] & 0x20) != 0;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری7
        /// </summary>
        public bool Sync_BinaryInput7
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                return (Data[offset_Sync_BinaryInput] & 0x40) != 0;
            }
        }
        /// <summary>
        /// بدست آوردن وضعیت ورودی باینری8
        /// </summary>
        public bool Sync_BinaryInput8
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                return (Data[offset_Sync_BinaryInput] & 0x80) != 0;
            }
        }
        public int Sync_DC_Now_Current
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // 4-byte int at G+20, directly followed by the maximum current at G+24.
                return BitConverter.ToInt32(Data, offset_Sync_DC_Now_Current);
            }
        }

        public bool Sync_SerialSent
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return false;
                // Byte at G+28; only an exact 1 reads as true.
                return Data[offset_Sync_SerialSent] == 1;
            }
        }
        public int Sync_DC_Max_Current
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return BitConverter.ToInt32(Data, offset_Sync_DC_Max_Current);
            }
        }

        public int VersionOfHardware
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // Single byte at G+29. It carries no Sync prefix in its name but still returns 0
                // for other packet types.
                return Data[offset_Sync_VersionOfHardware];
            }
        }

        public int Sync_NewFirmware_VA1
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // The twelve firmware bytes run in order VA1 to IB3 from G+30 to G+41, each
                // returned as its raw value 0 to 255.
                return Data[offset_Sync_NewFirmware_VA1];
            }
        }

        public int Sync_NewFirmware_VA2
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_VA2];
            }
        }

        public int Sync_NewFirmware_VA3
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_VA3];
            }
        }
        public int Sync_NewFirmware_VB1
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_VB1];
            }
        }

        public int Sync_NewFirmware_VB2
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_VB2];
            }
        }

        public int Sync_NewFirmware_VB3
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_VB3];
            }
        }

        public int Sync_NewFirmware_IA1
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_IA1];
            }
        }

        public int Sync_NewFirmware_IA2
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_IA2];
            }
        }
        public int Sync_NewFirmware_IA3
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_IA3];
            }
        }
        public int Sync_NewFirmware_IB1
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_IB1];
            }
        }

        public int Sync_NewFirmware_IB2
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_IB2];
            }
        }

        public int Sync_NewFirmware_IB3
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                return Data[offset_Sync_NewFirmware_IB3];
            }
        }

        public int Sync_AD_Version_Total
        {
            get
            {
                if (Type != SendAndRecievePacketTypes.Sync)
                    return 0;
                // Reads the 4-byte word at G+42 and returns its bits 10 and 11 as a number 0 to 3.
                // For example, a word of 0x800 gives 2. This equals Sync_AD_Version(5).
                int temp = BitConverter.ToInt32(Data, offset_Sync_AD_Version);
                return (temp & 0xC00) >> 10;
            }
        }

        public int Sync_AD_Version(int n)
        {
            if (Type != SendAndRecievePacketTypes.Sync)
                return 0;
            int temp = BitConverter.ToInt32(Data, offset_Sync_AD_Version);
            // Extracts the 2-bit field for index n from bits 2n and 2n+1. For example, a word of
            // 0x0E gives 2 for n = 0 and 3 for n = 1.
            return (temp >> 2 * n) & 0x3;
        }
        /// <summary>
        /// Lays out every offset as a running sum, each step adding the size of the field before
        /// it: 1 for a byte, 2 for a short, 4 for an int. Widening or inserting a field therefore
        /// shifts every later Sync offset, including the start of the variable records.
        /// </summary>
        private void InitVariable()
        {
            // Offset 4 follows the 4-byte packet type; the seven error ints then fill 4 to 31 and
            // the SSP block starts at 32.
            offset_Sync_Error_Main = 4;
            offset_Sync_Error_P = offset_Sync_Error_Main + 4;
            offset_Sync_Error_S = offset_Sync_Error_P + 4;
            offset_Sync_Error_T = offset_Sync_Error_S + 4;
            offset_Sync_Error_F = offset_Sync_Error_T + 4;
            offset_Sync_Error_Data1 = offset_Sync_Error_F + 4;
            offset_Sync_Error_Data2 = offset_Sync_Error_Data1 + 4;
            offset_Sync_SSPRead = offset_Sync_Error_Data2 + 4;
            // G = 32 + LenSSP_ReadMain1 + LenSSP_ReadMain2; the later one-byte time fields step by
            // 1 from here.
            offset_Sync_GPSSyncStatus = offset_Sync_SSPRead + Constants.LenSSP_ReadMain1 + Constants.LenSSP_ReadMain2;
            offset_Sync_hourReal = offset_Sync_GPSSyncStatus + 1;
            offset_Sync_hourStart = offset_Sync_hourReal + 1;
            offset_Sync_minReal = offset_Sync_hourStart + 1;
            offset_Sync_minStart = offset_Sync_minReal + 1;
            offset_Sync_secReal = offset_Sync_minStart + 1;
            offset_Sync_secStart = offset_Sync_secReal + 1;
            offset_Sync_TimerAccuracy_12_5us = offset_Sync_secStart + 1;
            offset_Sync_TimerAccuracy_TC = offset_Sync_TimerAccuracy_12_5us + 4;
            offset_Sync_NumberOfResult = offset_Sync_TimerAccuracy_TC + 4;
            offset_Sync_TestEnd = offset_Sync_NumberOfResult + 1;
            offset_Sync_Error_Earth = offset_Sync_TestEnd + 1;
            offset_Sync_DC_Value = offset_Sync_Error_Earth + 1;
            offset_Sync_BinaryInput = offset_Sync_DC_Value + 1;
            offset_Sync_DC_Now_Current = offset_Sync_BinaryInput + 1;
            offset_Sync_DC_Max_Current = offset_Sync_DC_Now_Current + 4;
            offset_Sync_SerialSent = offset_Sync_DC_Max_Current + 4;
            offset_Sync_VersionOfHardware = offset_Sync_SerialSent + 1;
            offset_Sync_NewFirmware_VA1 = offset_Sync_VersionOfHardware + 1;
            offset_Sync_NewFirmware_VA2 = offset_Sync_NewFirmware_VA1 + 1;
            offset_Sync_NewFirmware_VA3 = offset_Sync_NewFirmware_VA2 + 1;
            offset_Sync_NewFirmware_VB1 = offset_Sync_NewFirmware_VA3 + 1;
            offset_Sync_NewFirmware_VB2 = offset_Sync_NewFirmware_VB1 + 1;
            offset_Sync_NewFirmware_VB3 = offset_Sync_NewFirmware_VB2 + 1;
            offset_Sync_NewFirmware_IA1 = offset_Sync_NewFirmware_VB3 + 1;
            offset_Sync_NewFirmware_IA2 = offset_Sync_NewFirmware_IA1 + 1;
            offset_Sync_NewFirmware_IA3 = offset_Sync_NewFirmware_IA2 + 1;
            offset_Sync_NewFirmware_IB1 = offset_Sync_NewFirmware_IA3 + 1;
            offset_Sync_NewFirmware_IB2 = offset_Sync_NewFirmware_IB1 + 1;
            offset_Sync_NewFirmware_IB3 = offset_Sync_NewFirmware_IB2 + 1;
            offset_Sync_AD_Version = offset_Sync_NewFirmware_IB3 + 1;
            // AD_Version is a 4-byte word, so the start-time bytes begin at G+46.
            offset_Sync_StartHours = offset_Sync_AD_Version + 4;
            offset_Sync_StartMinute = offset_Sync_StartHours + 1;
            offset_Sync_StartSeconds = offset_Sync_StartMinute + 1;
            offset_Sync_Empty_3 = offset_Sync_StartSeconds + 1;
            offset_Sync_Empty_4 = offset_Sync_Empty_3 + 1;

            // Empty_4 is given four bytes, which puts the satellite block at S = G+54.
            offset_Sync_GPSSatellite = offset_Sync_Empty_4 + 4;
            offset_Sync_GPSSatellite_LongitudeValue = offset_Sync_GPSSatellite;
            offset_Sync_GPSSatellite_LatitudeValue = offset_Sync_GPSSatellite_LongitudeValue + 4;
            offset_Sync_GPSSatellite_AltitudeValue = offset_Sync_GPSSatellite_LatitudeValue + 4;
            offset_Sync_GPSSatellite_FixMode = offset_Sync_GPSSatellite_AltitudeValue + 4;
            offset_Sync_GPSSatellite_PDOP = offset_Sync_GPSSatellite_FixMode + 4;
            offset_Sync_GPSSatellite_HDOP = offset_Sync_GPSSatellite_PDOP + 4;
            offset_Sync_GPSSatellite_Satellite = offset_Sync_GPSSatellite_HDOP + 4;
            offset_Sync_GPSSatellite_LongitudeFormat = offset_Sync_GPSSatellite_Satellite + 4;
            offset_Sync_GPSSatellite_LatitudeFormat = offset_Sync_GPSSatellite_LongitudeFormat + 1;
            offset_Sync_GPSSatellite_GPSStatus = offset_Sync_GPSSatellite_LatitudeFormat + 1;
            offset_Sync_GPSSatellite_Sec = offset_Sync_GPSSatellite_GPSStatus + 4;
            offset_Sync_GPSSatellite_Min = offset_Sync_GPSSatellite_Sec + 1;
            offset_Sync_GPSSatellite_Hour = offset_Sync_GPSSatellite_Min + 1;
            offset_Sync_GPSSatellite_Day = offset_Sync_GPSSatellite_Hour + 1;
            offset_Sync_GPSSatellite_Month = offset_Sync_GPSSatellite_Day + 1;
            offset_Sync_GPSSatellite_Year = offset_Sync_GPSSatellite_Month + 1;

            // Placed by the fixed satellite-block length, so the Number-Of-Actual count sits at S
            // + LenSatteliteOrQuickData whatever the satellite fields use.
            offset_Sync_Number_Of_Actual = offset_Sync_GPSSatellite + Constants.LenSatteliteOrQuickData;
            offset_Sync_TestResultData_Or_Actual = offset_Sync_Number_Of_Actual + 4;
            offset_Sync_TestResultData_Or_Actual_Temp = (offset_Sync_TestResultData_Or_Actual);
            // These three offsets overlap the satellite block's bytes and are meaningful only when
            // a packet carries change-frame content in that range.
            offset_ChangeFrame_ChangeTime = offset_Sync_GPSSatellite + 4;//این باید 4 باشه
            offset_ChangeFrame_FragInfoData = offset_Sync_GPSSatellite + 8;
            offset_ChangeFrame_TripStatus = offset_Sync_GPSSatellite + 296;

            offset_FrameInfo_FrameNumber = 4;
            offset_FrameInfo_StartFrag = offset_FrameInfo_FrameNumber + 4;
            offset_FrameInfo_FragCount = offset_FrameInfo_StartFrag + 4;
        }
        public override string ToString()
        {
            // Gives the type name followed by " : ", for example "Sync : ". The string ends in a
            // space, so the trim has no zero to remove.
            return (Type.ToString() + " : ").TrimEnd('0');
        }

        public void UpdateSatteliteInformation()
        {
            // For non-Sync packets this leaves SatteliteInformation unchanged, which means null
            // unless it was set earlier.
            if (Type == SendAndRecievePacketTypes.Sync)
            {
                // The array is four bytes longer than the block, and indices 0 to 3 are left zero.
                this.SatteliteInformation = new byte[Constants.LenSatteliteOrQuickData + 4];
                for (int i = 4; i < Constants.LenSatteliteOrQuickData + 4; i++)
                {
                    // Target index i takes Data[S + i - 4], so SatteliteInformation[4] holds the
                    // byte at S. Data must reach S + LenSatteliteOrQuickData bytes, or this throws
                    // IndexOutOfRangeException during construction.
                    SatteliteInformation[i] = Data[offset_Sync_GPSSatellite + i - 4];
                }
            }
        }

        /// <summary>
        /// خالی کردن حافظه
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Drops the byte array; after this the Type getter and every decoding getter throw
                // NullReferenceException, while SatteliteInformation is kept.
                this.Data = null;
            }
            catch
            {
            }
        }
    }
}
