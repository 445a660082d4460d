using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Software current channel a hardware output is routed to. Not_Used (also named Null) is 0 and
    /// channel i is value i, the order of the fragment's current columns.
    /// </summary>
    public enum AnalogOutputI
    {
        [EnumDescription("Not Used")]
        Not_Used = 0,
        [EnumDescription("I L1")]
        IL1,
        [EnumDescription("I L2")]
        IL2,
        [EnumDescription("I L3")]
        IL3,
        [EnumDescription("I L1(1)")]
        IL1_1,
        [EnumDescription("I L2(1)")]
        IL2_1,
        [EnumDescription("I L3(1)")]
        IL3_1,
        Current,
        CurrentX2,
        CurrentX3,
        CurrentY1,
        Disable,
        F,
        I01,
        I1,
        I2,
        I3,
        IA,
        IA_1,
        IB,
        IC,
        IHard1,
        IHard2,
        IHard3,
        IHard4,
        IHard5,
        IHard6,
        ILa_L1_mag,
        ILa_L2_mag,
        ILa_L3_mag,
        ILb_L1_mag,
        ILb_L2_mag,
        ILb_L3_mag,
        ILx_1,
        ILx_2,
        ILx_3,
        Ia1,
        IaTestLineOne,
        IbTestLineOne,
        IcTestLineOne,
        Measuerd_I,
        Measured_V,
        NoOut,
        None,
        Off,
        PreFault,
        RESERVED,
        Signal_I,
        Unknown,
        Voltage,
        _1I1,
        _2I1,
        _3I1,
        _4I2,
        _5I2,
        _6I2,
        _Ia,
        e01_IOutAt1A,
        [EnumDescription("Not Used")]
        Null = Not_Used
    }
}
