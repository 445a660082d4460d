/*
 * Fixed name sets for a relay configuration project: folder paths and tree node captions held as
 * EnumDescription texts, column indexes for the setting and user-defined tables, case numbers for
 * writing, and selectors for relay version, update style and master or slave unit. Several enums
 * pin explicit values, so their numbers carry meaning as well as their names; the rest count up
 * from 0.
 */
using QuareLia.ComponentModel;

namespace QuareLia.GARMETRA
{
    /// <summary>
    /// Each description is a path that starts with a backslash and sits under Records or Settings;
    /// only the two CFC entries go one level deeper.
    /// </summary>
    public enum ProjectFolders
    {
        [EnumDescription(@"\Records\Comtrade Record Data")]
        Records_ComtradeRecordData,
        [EnumDescription(@"\Records\EventLog Record Data")]
        Records_EventLogRecordData,
        [EnumDescription(@"\Records\TripLog Record Data")]
        Records_TripLogRecordData,
        [EnumDescription(@"\Settings\Device Configuration")]
        Settings_DeviceConfiguration,
        [EnumDescription(@"\Settings\Signal Routing")]
        Settings_SignalRouting,
        [EnumDescription(@"\Settings\General Device Setting")]
        Settings_GeneralDeviceSetting,
        [EnumDescription(@"\Settings\Oscillographic Fault Records")]
        Settings_OscillographicFaultRecords,
        [EnumDescription(@"\Settings\Power System Data 1")]
        Settings_PowerSystemData1,
        [EnumDescription(@"\Settings\Setting Group ABCD")]
        Settings_SettingGroupABCD,
        [EnumDescription(@"\Settings\Change Group")]
        Settings_ChangeGroup,
        [EnumDescription(@"\Settings\CFC\Offline")]
        Settings_CFC_Offline,
        [EnumDescription(@"\Settings\CFC\Online")]
        Settings_CFC_Online
    }
    /// <summary>
    /// The descriptions give the spaced captions that the underscored member names cannot hold.
    /// </summary>
    public enum RelayConfigurationAndSettings_Nodes
    {
        [EnumDescription("Settings")]
        Settings,
        [EnumDescription("Annunciation")]
        Annunciation,
        [EnumDescription("Measurement")]
        Measurement,
        [EnumDescription("Oscillographic Records")]
        Oscillographic_Records,
        [EnumDescription("Hardware Configuration")]
        Hardware_Configuration
    }
    public enum Settings_Nodes
    {
        [EnumDescription("Device Configuration")]
        Device_Configuration,
        [EnumDescription("Signal Routing")]
        Signal_Routing,
        [EnumDescription("Control Display")]
        Control_Display,
        [EnumDescription("CFC")]
        CFC,
        [EnumDescription("Power System Data 1")]
        Power_System_Data_1,
        [EnumDescription("Setting Group A")]
        Setting_Group_A,
        [EnumDescription("Oscillographic Fault Records")]
        Oscillographic_Fault_Records,
        [EnumDescription("General Device Settings")]
        General_Device_Settings,
        [EnumDescription("Time Synchronization")]
        Time_Synchronization,
        [EnumDescription("Interfaces")]
        Interfaces,
        [EnumDescription("Passwords")]
        Passwords,
        [EnumDescription("Language")]
        Language,
        [EnumDescription("Additional Functions")]
        Additional_Functions,
    }
    public enum Oscillographic_Nodes
    {
        [EnumDescription("Oscillographic Fault Records")]
        Oscillographic_Fault_Records,
    }
    public enum YesNo
    {
        No = 0,
        Yes = 1
    }
    /// <summary>
    /// Row comes first in both signal group enums, so it is 0 in each.
    /// </summary>
    public enum SigGrp_Properties
    {
        Row,
        SetGrpA_SubFrm_Index,
        SetGrpA_SubFrm_Name
    }
    /// <summary>
    /// Num is 1, and Adr1 through Adr8 take the values 2 to 9.
    /// </summary>
    public enum SigGrp_Condition
    {
        Row,
        Num,
        Adr1,
        Adr2,
        Adr3,
        Adr4,
        Adr5,
        Adr6,
        Adr7,
        Adr8
    }
    /// <summary>
    /// Trip logs and Comtrade records each have single and multiple forms; EventLog alone is at 0.
    /// </summary>
    public enum RecordElements
    {
        EventLog,
        SingleTripLog,
        MultipleTripLog,
        MultipleComtrade,
        SingleComtrade
    }
    /// <summary>
    /// The percent, secondary and primary enums each hold one operational-values caption, and
    /// Others holds the remaining measurement captions.
    /// </summary>
    public enum Measurement_PercentValues_Nodes {
        [EnumDescription("Operational values, Percent")]
        OperationalValues_Percent
    }
    public enum Measurement_SecondaryValues_Nodes {
        [EnumDescription("Operational values, secondary")]
        OperationalValues_Secondary
    }
    public enum Measurement_PrimaryValues_Nodes {
        [EnumDescription("Operational values, primary")]
        OperationalValues_Primary
    }
    public enum Measurement_Others_Nodes {
        [EnumDescription("Thermal Meter")]
        Thermal_Meter,
        [EnumDescription("User Defined")]
        User_Defined,
        [EnumDescription("Energy")]
        Energy,
        [EnumDescription("Set Points (Measured Values)")]
        SetPoints_MeasuredValues
    }
    /// <summary>
    /// Numbering starts at 100 and each later member adds one, so CaseNumbers_70000 is 101 and
    /// CaseNumbers_Loading_Image is 111; the number in a name is not its value.
    /// </summary>
    public enum Write_CaseNumbers
    {
        CaseNumbers_65000 = 100,
        CaseNumbers_70000,
        CaseNumbers_80000,
        CaseNumbers_90000,
        CaseNumbers_100000,
        CaseNumbers_200000,
        CaseNumbers_300000,
        CaseNumbers_100000_SigGrp,
        CaseNumbers_Home_Screen_Multifunction,
        CaseNumbers_Home_Screen_Distance,
        CaseNumbers_Home_Screen_Differential,
        CaseNumbers_Loading_Image
    }
    /// <summary>
    /// Explicit indexes 0 to 20. The scope, copy and invisible columns come in A to D blocks of
    /// four, for example ColScopeA = 2 through ColScopeD = 5.
    /// </summary>
    public enum TABsNameColumns
    {
        ColNO = 0,
        ColFunction = 1,
        ColScopeA = 2,
        ColScopeB = 3,
        ColScopeC = 4,
        ColScopeD = 5,
        ColScopeValues = 6,
        ColCopyA = 7,
        ColCopyB = 8,
        ColCopyC = 9,
        ColCopyD = 10,
        ColInvisA = 11,
        ColInvisB = 12,
        ColInvisC = 13,
        ColInvisD = 14,
        ColUnit = 15,
        ColStart = 16,
        ColEnd = 17,
        ColStep = 18,
        ColInfinity = 19,
        ColInfinityView = 20
    }
    /// <summary>
    /// Two value groups, each A to D plus a unit column, take 0 to 4 and 5 to 9, and the two
    /// address columns take 10 and 11.
    /// </summary>
    public enum UserDefineColumns
    {
        Value1ACol = 0,
        Value1BCol = 1,
        Value1CCol = 2,
        Value1DCol = 3,
        Unit1Col = 4,
        Value2ACol = 5,
        Value2BCol = 6,
        Value2CCol = 7,
        Value2DCol = 8,
        Unit2Col = 9,
        Adr1Col = 10,
        Adr2Col = 11,

        /// <summary>
        /// The backup columns follow the same A to D order: 12 to 15 for the first group and 16 to
        /// 19 for the second, with no backup unit or address columns.
        /// </summary>
        BackupValue1ACol = 12,
        BackupValue1BCol = 13,
        BackupValue1CCol = 14,
        BackupValue1DCol = 15,

        BackupValue2ACol = 16,
        BackupValue2BCol = 17,
        BackupValue2CCol = 18,
        BackupValue2DCol = 19,
    }

    public enum RelaySecondaryCurrents
    {
        CT1A,
        CT5A
    }
    public enum RelayVersions
    {
        Distance,
        /// <summary>
        /// Differential is pinned at 2, so the value 1 has no member and a cast from 1 gives an
        /// unnamed value.
        /// </summary>
        Differential = 2
    }
    /// <summary>
    /// UpdateIfNeed and NormalMode are both 0, so each is the default of its enum.
    /// </summary>
    public enum UpdateTypes
    {
        UpdateIfNeed,
        ForcedUpdate
    }
    public enum UpdateModes
    {
        NormalMode,
        FlashMode
    }

    /// <summary>
    /// MP_MASTER is 0 and the slaves follow, so each slave's value equals its number; for example,
    /// MP_SLAVE_3 is 3.
    /// </summary>
    public enum __MP_MASTER_SLAVE
    {
        MP_MASTER = 0,
        MP_SLAVE_1,
        MP_SLAVE_2,
        MP_SLAVE_3,
        MP_SLAVE_4,
        MP_SLAVE_5,
        MP_SLAVE_6,
        MP_SLAVE_7,
        MP_SLAVE_8
    }
    public enum Start_Finish
    {
        Start,
        Finish,
    }


}
