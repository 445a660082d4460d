/*
 * Numeric command codes with every value set explicitly, grouped by prefix into areas such as
 * settings, Comtrade, event and trip logs, CFC, live status, calibration and analog modules.
 * Because each value is explicit, members can be inserted or reordered without changing any
 * existing code. The underlying type is int, and the largest value, 1027423566, fits within its
 * range. No two values shown are the same. If two members shared a value, they could not be told
 * apart once cast or converted back.
 */
namespace QuareLia.GARMETRA
{
    public enum CaseNumbers
    {
        /// <summary>
        /// These first four are written in hex and all fall below 256, unlike most of the members
        /// that follow.
        /// </summary>
        CaseNumbers_StopTest = 0x40, 
        CaseNumbers_FillRam = 0x7B,
        CaseNumbers_FlashInBootLoaderMode = 0xA7,
        CaseNumbers__IP__ReadIpConfig = 0xB7,

        /// <summary>
        /// The values from here on are written in decimal. CaseNumbers_Modbus_Device_Adr (124) is
        /// just one above CaseNumbers_FillRam (0x7B, 123).
        /// </summary>
        CaseNumbers_FlasInProgramMode = 123456123,
        CaseNumbers_Modbus_Device_Adr = 124,
        CaseNumbers_Reset_Micro = 67372036,
        CaseNumbers_Check_LED = 33686018,
        CaseNumbers_Measurement = 84215045,
        CaseNumbers_SideSync = 235802126,
        CaseNumbers__FFT_Calib_Factor__Save_To_Relay = 151587081,
        CaseNumbers__FFT_Calib_Factor__Load_From_Relay = 252645135,
        CaseNumbers__IOLED__Load_From_Relay = 218959117,
        CaseNumbers__IOLED__Save_To_Relay = 168430090,
        CaseNumbers__Setting__Load_Setting_From_Relay = 101058054,
        CaseNumbers__Setting__Save_Setting_To_Relay = 16843009,
        CaseNumbers__Comtrade__Save_Cmtrd_By_Protocol = 690563369,
        CaseNumbers__Comtrade__Apply_Cmtrd_To_Device = 858993459,
        CaseNumbers__Comtrade__Get_CmtrdNames_Only = 909522486,
        CaseNumbers__Comtrade__Load_Comtrade_Part_1 = 117901063,
        CaseNumbers__Comtrade__Load_Comtrade_Part_2 = 134744072,
        CaseNumbers__Comtrade__Setting_to_Relay = 185273099,
        CaseNumbers__Comtrade__Setting_From_Relay = 202116108,
        CaseNumbers__EL__Load_From_Relay = 269488144,
        CaseNumbers__EL__Load_Setting_From_Relay = 303174162,
        CaseNumbers__EL__Save_Setting_to_Relay = 320017171,
        CaseNumbers__TL__Load_From_Relay = 286331153,
        CaseNumbers__TL__Load_Setting_From_Relay = 336860180,
        CaseNumbers__TL__Save_Setting_to_Relay = 353703189,
        CaseNumbers__Osc_TL_EL__Remove_Records_In_Relay = 437918234,
        CaseNumbers__CFC__Save_to_Relay = 741092396,
        CaseNumbers__CFC__Load_From_Relay = 757935405,
        CaseNumbers__CFC__Remove_CFCs_On_Relay = 774778414,
        CaseNumbers__CFC__Apply_Temp_SigVal_For_CFC_Test = 791621423,  
        CaseNumbers__OscTrig__Save_Setting_to_Relay = 808464432,
        CaseNumbers__OscTrig__Load_Setting_From_Relay = 825307441,
        CaseNumbers__LiveStatus__Reset_LiveStatus = 892679477,
        CaseNumbers__LiveStatus__Active_LiveStatus = 926365495,
        CaseNumbers__LiveStatus__Deactive_LiveStatus = 943208504,
        CaseNumbers__LiveStatus__Force_LiveStatus_Contact_To_Operate_Or_Not = 960051513,
        CaseNumbers__Calibration__Calib_Mode1 = 606348324,
        CaseNumbers__Calibration__Check_Version_And_CTRatio = 673720360,
        CaseNumbers__IO_Signal_Name__Get_From_Relay = 707406378,
        CaseNumbers__IO_Signal_Val__Get_Online_From_Relay = 724249387,
        CaseNumbers__Analog_Modules__Application__Apply_To_Relay = 976894522,
        /// <summary>
        /// This member and several later ones sit in the 10274235xx range and differ by small
        /// steps, for example 1027423549, 1027423550 and 1027423557.
        /// </summary>
        CaseNumbers__Analog_Modules__App__CalibValidation__Type__Apply__Get_From_Relay = 1027423549,
        CaseNumbers__Analog_Modules__Get_Num_Of_Analog_Inputs_From_Device = 1027423557,
        CaseNumbers__Analog_Modules__Save_Available_Analog_Modules = 1027423550,
        CaseNumbers__Seldatra__Get_One_Digital_Signal_Val = 1027423559,
        CaseNumbers__Seldatra__Get_One_IOLED_Status = 1027423560,
        CaseNumbers__Seldatra__Get_One_Analog_Signal_Val = 1027423561,
        CaseNumbers__Seldatra__External_Exciting_Outputs = 1027423562,
        CaseNumbers_Print_Data = 370546198,
        /// <summary>
        /// Get_FW_Version_From_Device lacks the CaseNumbers prefix but is an ordinary member with
        /// value 404232216.
        /// </summary>
        Get_FW_Version_From_Device = 404232216,
        CaseNumbers_FnFn = 471604252,
        /// <summary>
        /// CaseNumbers_GPSClockCalibrationSet is a small value, 200, placed among large ones.
        /// </summary>
        CaseNumbers_GPSClockCalibrationSet = 200,
        CaseNumbers_Test_Mode = 589505315,
        CaseNumbers_Normal_Mode = 656877351,
        CaseNumbers_Set_SerialNo_To_Relay = 875836468,
        CaseNumbers_Apply_GARMETRA_State_Seq_To_Device = 1010580540,
        /// <summary>
        /// The codes from here continue the 10274235xx run up to 1027423566. Any new code in that
        /// run must avoid values already taken, such as 1027423557 to 1027423562.
        /// </summary>
        CaseNumbers_Check_Binary = 1027423555,
        CaseNumbers_SigRout__Save_UserDef_Sigs_To_Relay = 1027423556,
        CaseNumbers_MENU_DATA__COMPACT__For_WRITE__ON_CPU_SD = 1027423563,
        CaseNumbers_TPS_TEST = 1027423564,
        CaseNumbers__Cards_Flash_Data__Load_From_Relay = 1027423565,
        CaseNumbers__Get_Num_Of_Available_Input_Output_From_Device = 1027423566,
    }
}
