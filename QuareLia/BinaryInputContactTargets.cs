using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// What a binary input is used for. Not_Used is 0, the default of an unassigned input; 1 to 8
    /// are the inputs the hardware configuration screen offers for contacts 1 to 8 (its target
    /// spinner positions); 34 and 35 are the measurement uses of inputs 10 and 9 (that screen
    /// stores 33 or 34 + its spinner position). The names at the end are other callers' names for
    /// the same uses.
    /// </summary>
    public enum BinaryInputContactTargets
    {
        [EnumDescription("Not Used")]
        Not_Used = 0,
        [EnumDescription("Input 1")]
        Input1 = 1,
        [EnumDescription("Input 2")]
        Input2 = 2,
        [EnumDescription("Input 3")]
        Input3 = 3,
        [EnumDescription("Input 4")]
        Input4 = 4,
        [EnumDescription("Input 5")]
        Input5 = 5,
        [EnumDescription("Input 6")]
        Input6 = 6,
        [EnumDescription("Input 7")]
        Input7 = 7,
        [EnumDescription("Input 8")]
        Input8 = 8,
        [EnumDescription("Voltage Measurement")]
        BinaryInput_Analog_Input_Select = 34,
        [EnumDescription("Current Measurement")]
        BinaryInput_100_Analog_Input_Select = 35,
        [EnumDescription("Start")]
        Start,
        Any_Trip,
        AuxC,
        AuxDetect1,
        AuxO,
        Binri,
        Breaker_LoadCurrent,
        DCN,
        DCP,
        EndTest,
        Ext_Fault,
        ExternalCoolingFailure,
        I,
        Input19,
        L1,
        L2,
        L3,
        MainCB_Open,
        NoTriggerListening,
        OFF,
        Off,
        PickupContact,
        Reset,
        S1_F_greaterthan,
        S1_F_lessthan,
        StartImpulse,
        Start_1a,
        Start_L1,
        TestResult,
        TrPrimWinding2Binary1,
        Trigger,
        Trip,
        TripContact,
        U_RT,
        V1_greaterthan,
        V1_lessthan,
        e02_VoltageSec2,
        e03_VoltagePriBin1,
        e05_SDCSecVol,
        e11_VoltagePriBin10,

        [EnumDescription("Input 1")]
        In1 = Input1,
        [EnumDescription("Input 2")]
        BI_2 = Input2,
        [EnumDescription("Voltage Measurement")]
        BI_10 = BinaryInput_Analog_Input_Select,
        [EnumDescription("Voltage Measurement")]
        Input10 = BinaryInput_Analog_Input_Select,
        [EnumDescription("Current Measurement")]
        BI_9 = BinaryInput_100_Analog_Input_Select,
        [EnumDescription("Current Measurement")]
        Input9 = BinaryInput_100_Analog_Input_Select,
        [EnumDescription("Current Measurement")]
        e35_ClampMeter = BinaryInput_100_Analog_Input_Select,
        [EnumDescription("Not Used")]
        None = Not_Used,
        [EnumDescription("Not Used")]
        NOT_ACTIVE = Not_Used,
        [EnumDescription("Not Used")]
        Null = Not_Used,
        [EnumDescription("Not Used")]
        NoTarget = Not_Used,
        [EnumDescription("Not Used")]
        Not_In_Use = Not_Used,
        [EnumDescription("Not Used")]
        _None_ = Not_Used
    }
}
