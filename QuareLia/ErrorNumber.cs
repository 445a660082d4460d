/*
 * Four 32-bit error sets in which each member is a single distinct bit, so one status word can
 * carry several errors ORed together, and any one can be tested with a bitwise AND against its
 * mask. For example, 0x00000003 read as ErrorList_P means both P_Error_Earth_Connection and
 * P_Error_Thermal_Switching are set. None of the enums has the Flags attribute, so Enum.ToString
 * on a combined value returns the number rather than member names, and Enum.IsDefined returns
 * false for it. The same bit means different things depending on which list it is read against.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Bits 0 to 31 are all used, in order; the Binary overvoltage run starts at bit 23
    /// (0x00800000) and skips the name 9, which appears only in ErrorList_T as
    /// T_Error_Binary_9_OverCurrent.
    /// </summary>
    public enum ErrorList_P
    {
        P_Error_Earth_Connection = 0x00000001,
        P_Error_Thermal_Switching = 0x00000002,
        P_Error_Thermal_Amplifier = 0x00000004,
        P_Error_OverCurrent_Board_1 = 0x00000008,
        P_Error_OverCurrent_Board_2 = 0x00000010,
        P_Error_Main_Timer_Error = 0x00000020,
        P_Error_CanNot_Write_Default_Time_Calib_To_EEProm = 0x00000040,
        P_Error_NVA_OverCurrent = 0x00000080,
        P_Error_PVA_OverCurrent = 0x00000100,
        P_Error_NVB1_OverCurrent = 0x00000200,
        P_Error_PVB1_OverCurrent = 0x00000400,
        P_Error_NVB3_OverCurrent = 0x00000800,
        P_Error_PVB3_OverCurrent = 0x00001000,
        P_Error_VNA1_Power = 0x00002000,
        P_Error_VPA1_Power = 0x00004000,
        P_Error_VNA2_Power = 0x00008000,
        P_Error_VPA2_Power = 0x00010000,
        P_Error_VNA3_Power = 0x00020000,
        P_Error_VPA3_Power = 0x00040000,
        P_Error_VNB1_Power = 0x00080000,
        P_Error_VPB1_Power = 0x00100000,
        P_Error_VNB3_Power = 0x00200000,
        P_Error_VPB3_Power = 0x00400000,
        P_Error_Binary_1_OverVoltage = 0x00800000,
        P_Error_Binary_2_OverVoltage = 0x01000000,
        P_Error_Binary_3_OverVoltage = 0x02000000,
        P_Error_Binary_4_OverVoltage = 0x04000000,
        P_Error_Binary_5_OverVoltage = 0x08000000,
        P_Error_Binary_6_OverVoltage = 0x10000000,
        P_Error_Binary_7_OverVoltage = 0x20000000,
        P_Error_Binary_8_OverVoltage = 0x40000000,
        /// <summary>
        /// 0x80000000 exceeds int.MaxValue, so unchecked turns it into int.MinValue (-2147483648);
        /// without unchecked the constant does not compile.
        /// </summary>
        P_Error_Binary_10_OverVoltage = unchecked((int)0x80000000),
    }
    /// <summary>
    /// Bits 0 to 11 are the Self_Calibration errors, and bits 12 to 23 repeat the same twelve names
    /// as Other_Value_Exceeded, so each name's second bit is its first shifted left by 12, e.g. VA1
    /// at 0x1 and 0x1000.
    /// </summary>
    public enum ErrorList_S
    {
        S_Error_VA1_Self_Calibration = 0x00000001,
        S_Error_VA2_Self_Calibration = 0x00000002,
        S_Error_VA3_Self_Calibration = 0x00000004,
        S_Error_VB1_Self_Calibration = 0x00000008,
        S_Error_VB2_Self_Calibration = 0x00000010,
        S_Error_VB3_Self_Calibration = 0x00000020,
        S_Error_IA1_Self_Calibration = 0x00000040,
        S_Error_IA2_Self_Calibration = 0x00000080,
        S_Error_IA3_Self_Calibration = 0x00000100,
        S_Error_IB1_Self_Calibration = 0x00000200,
        S_Error_IB2_Self_Calibration = 0x00000400,
        S_Error_IB3_Self_Calibration = 0x00000800,
        S_Error_VA1_Other_Value_Exceeded = 0x00001000,
        S_Error_VA2_Other_Value_Exceeded = 0x00002000,
        S_Error_VA3_Other_Value_Exceeded = 0x00004000,
        S_Error_VB1_Other_Value_Exceeded = 0x00008000,
        S_Error_VB2_Other_Value_Exceeded = 0x00010000,
        S_Error_VB3_Other_Value_Exceeded = 0x00020000,
        S_Error_IA1_Other_Value_Exceeded = 0x00040000,
        S_Error_IA2_Other_Value_Exceeded = 0x00080000,
        S_Error_IA3_Other_Value_Exceeded = 0x00100000,
        S_Error_IB1_Other_Value_Exceeded = 0x00200000,
        S_Error_IB2_Other_Value_Exceeded = 0x00400000,
        S_Error_IB3_Other_Value_Exceeded = 0x00800000,
        S_Error_Negative_Exp = 0x01000000,
        S_Error_Null_Current_1 = 0x02000000,
        S_Error_Null_Current_2 = 0x04000000,
        S_Error_ResultIsFull = 0x08000000,
        S_Error_DC_Value_Is_Big = 0x10000000,
        S_Error_EEProm_SerilaNumber_IP = 0x20000000,
        S_Error_EEProm_CalibData = 0x40000000,
        /// <summary>
        /// The top bit again, stored as a negative int through the unchecked cast.
        /// </summary>
        S_Error_DA_Time_Error = unchecked((int)0x80000000)
    }
    /// <summary>
    /// No member uses bit 11 (0x00000800), so the 24 members cover bits 0 to 10 and 12 to 24, and a
    /// set bit 11 matches no name.
    /// </summary>
    public enum ErrorList_T
    {
        T_Error_Communication_Start = 0x00000001,
        T_Error_Communication_DC = 0x00000002,
        T_Error_Communication_Sync = 0x00000004 ,
        T_Error_Communication_ReadIpConfig = 0x00000008 ,
        T_Error_Communication_WriteIpConfig = 0x00000010 ,
        T_Error_Communication_GetActualValue = 0x00000020 ,
        T_Error_Communication_DC_GetActualValue = 0x00000040 ,
        T_Error_Communication_HardwareConfig = 0x00000080 ,
        T_Error_Communication_FragInfo = 0x00000100 ,
        T_Error_Communication_FrameInfo = 0x00000200 ,
        T_Error_Communication_StopTest = 0x00000400 ,
        T_Error_Communication_ClearError = 0x00001000 ,
        T_Error_Communication_ResetHardware = 0x00002000 ,
        T_Error_Communication_KeyTrigger = 0x00004000 ,
        T_Error_Communication_UploadCalibration = 0x00008000 ,
        T_Error_Communication_DownloadCalibration = 0x00010000 ,
        T_Error_Communication_FlasInProgramMode = 0x00020000 ,
        T_Error_Communication_GPSClockCalibrationSet = 0x00040000 ,
        T_Error_Communication_GPSClockCalibrationTimeGet = 0x00080000 ,
        T_Error_Communication_Alive = 0x00100000 ,
        T_Error_Communication_CheckRam = 0x00200000 ,
        T_Error_Communication_DCResetMaxCurrentDC = 0x00400000 ,
        T_Error_Communication_SPITest = 0x00800000 ,
        T_Error_Binary_9_OverCurrent = 0x01000000 ,
    }
    /// <summary>
    /// Bits 0 to 19 are the Send errors; bits 20 to 31 reuse the twelve channel names of
    /// ErrorList_S at other positions, e.g. VA1 is 0x00100000 here but 0x00000001 or 0x00001000
    /// there.
    /// </summary>
    public enum ErrorList_F
    {
        F_Error_Send_Sync = 0x00000001,
        F_Error_Send_Start = 0x00000002,
        F_Error_Send_DC = 0x00000004,
        F_Error_Send_ReadIpConfig = 0x00000008,
        F_Error_Send_WriteIpConfig = 0x00000010,
        F_Error_Send_GetActualValue = 0x00000020,
        F_Error_Send_DC_GetActualValue = 0x00000040,
        F_Error_Send_HardwareConfig = 0x00000080,
        F_Error_Send_FrameInfo = 0x00000100,
        F_Error_Send_StopTestWihGetData = 0x00000200,
        F_Error_Send_StopTestWihoutGetData = 0x00000400,
        F_Error_Send_ClearError = 0x00000800,
        F_Error_Send_KeyTrigger = 0x00001000,
        F_Error_Send_UploadCalibration = 0x00002000,
        F_Error_Send_DownloadCalibration = 0x00004000,
        F_Error_Send_FlasInProgramMode = 0x00008000,
        F_Error_Send_GPSClockCalibrationSet = 0x00010000,
        F_Error_Send_GPSClockCalibrationTimeGet = 0x00020000,
        F_Error_Send_Alive = 0x00040000,
        F_Error_Send_ClearCounterErrorOvercurrent = 0x00080000,
        F_Error_VA1_Other = 0x00100000,
        F_Error_VA2_Other = 0x00200000,
        F_Error_VA3_Other = 0x00400000,
        F_Error_VB1_Other = 0x00800000,
        F_Error_VB2_Other = 0x01000000,
        F_Error_VB3_Other = 0x02000000,
        F_Error_IA1_Other = 0x04000000,
        F_Error_IA2_Other = 0x08000000,
        F_Error_IA3_Other = 0x10000000,
        F_Error_IB1_Other = 0x20000000,
        F_Error_IB2_Other = 0x40000000,
        /// <summary>
        /// As in the other lists, the unchecked cast makes this top bit a negative int.
        /// </summary>
        F_Error_IB3_Other = unchecked((int)0x80000000),
    }
}
