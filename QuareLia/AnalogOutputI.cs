using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Software current channel a hardware output is routed to. Not_Used is 0 and channel i is
    /// value i, the order of the fragment's current columns and of the hardware configuration
    /// screen's channel spinners. Unknown and Null are other callers' names for 0, the names at
    /// the end for channels 1-6. AnalogOutputChannel.Active compares ToString() with "Not_Used",
    /// so 0 must print as Not_Used: Mono names a value by a binary search over the values sorted
    /// with equal ones in declaration order, which with 47 to 62 members lands on the third of
    /// three zeros; hence Not_Used is declared third. Recheck when members are added or removed
    /// (the hardware configuration test fails otherwise).
    /// </summary>
    public enum AnalogOutputI
    {
        [EnumDescription("Not Used")]
        Unknown = 0,
        [EnumDescription("Not Used")]
        Null = 0,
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
        Disable,
        F,
        ILa_L1_mag,
        ILa_L2_mag,
        ILa_L3_mag,
        ILb_L1_mag,
        ILb_L2_mag,
        ILb_L3_mag,
        ILx_1,
        ILx_2,
        ILx_3,
        NoOut,
        None,
        PreFault,
        RESERVED,
        Voltage,
        _Ia,

        [EnumDescription("I L1")]
        I1 = IL1,
        [EnumDescription("I L1")]
        I01 = IL1,
        [EnumDescription("I L1")]
        IA_1 = IL1,
        [EnumDescription("I L1")]
        Ia1 = IL1,
        [EnumDescription("I L1")]
        Current = IL1,
        [EnumDescription("I L1")]
        Signal_I = IL1,
        [EnumDescription("I L1")]
        e01_IOutAt1A = IL1,
        [EnumDescription("I L2")]
        I2 = IL2,
        [EnumDescription("I L2")]
        Measuerd_I = IL2,
        [EnumDescription("I L3")]
        I3 = IL3,
        [EnumDescription("I L3")]
        Measured_V = IL3,
        [EnumDescription("I L1")]
        IA = IL1,
        [EnumDescription("I L2")]
        IB = IL2,
        [EnumDescription("I L3")]
        IC = IL3,
        [EnumDescription("I L1")]
        IHard1 = IL1,
        [EnumDescription("I L2")]
        IHard2 = IL2,
        [EnumDescription("I L3")]
        IHard3 = IL3,
        [EnumDescription("I L1(1)")]
        IHard4 = IL1_1,
        [EnumDescription("I L2(1)")]
        IHard5 = IL2_1,
        [EnumDescription("I L3(1)")]
        IHard6 = IL3_1,
        [EnumDescription("I L1")]
        IaTestLineOne = IL1,
        [EnumDescription("I L2")]
        IbTestLineOne = IL2,
        [EnumDescription("I L3")]
        IcTestLineOne = IL3,
        [EnumDescription("I L1")]
        _1I1 = IL1,
        [EnumDescription("I L2")]
        _2I1 = IL2,
        [EnumDescription("I L3")]
        _3I1 = IL3,
        [EnumDescription("I L1(1)")]
        _4I2 = IL1_1,
        [EnumDescription("I L2(1)")]
        _5I2 = IL2_1,
        [EnumDescription("I L3(1)")]
        _6I2 = IL3_1
    }
}
