using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Voltage amplifier wiring. The first five values are the positions of the hardware
    /// configuration screen's type spinner and the cases of AnalogVoltageOutputConfiguration's
    /// channel mapping (the number in the name is not the value). Files store the name; the names
    /// at the end are other callers' names for the same wirings and carry the same description.
    /// </summary>
    public enum AnalogVoltageOutputTypes
    {
        [EnumDescription("4 x 150 V, 60 VA")]
        _0_4x150V_60VA = 0,
        [EnumDescription("1 x 150 V, 120 VA")]
        _1_1x150V_120VA = 1,
        [EnumDescription("1 x 300 V, 120 VA")]
        _2_1x300V_120VA = 2,
        [EnumDescription("1 x 450 V, 200 VA")]
        _3_1x450V_200VA = 3,
        [EnumDescription("Not Used")]
        _6_NotUsed = 4,
        Amplitude,
        Current,
        HighPower,
        HighVoltage,
        L1L2L3RESERVED,
        OutputIIIVoltage,
        PickUpnDinx2x3Reserved,
        Single,
        Type1,
        Type300V,

        // Outputs 1-3 and 6 apart (MasterController's actual values and report, CT test ranges)
        [EnumDescription("4 x 150 V, 60 VA")]
        NO = _0_4x150V_60VA,
        [EnumDescription("4 x 150 V, 60 VA")]
        ThirthyOneSeconds = _0_4x150V_60VA,
        [EnumDescription("4 x 150 V, 60 VA")]
        PelviriaVoltage_0 = _0_4x150V_60VA,
        [EnumDescription("4 x 150 V, 60 VA")]
        e00_150V = _0_4x150V_60VA,
        // Three phase voltages on outputs 1-3 (the rooms' EnabledVoltage, the transducer)
        [EnumDescription("4 x 150 V, 60 VA")]
        Ph = _0_4x150V_60VA,
        [EnumDescription("4 x 150 V, 60 VA")]
        Rotate120 = _0_4x150V_60VA,
        // Outputs 1 and 6 in parallel
        [EnumDescription("1 x 150 V, 120 VA")]
        VDividedBy2 = _1_1x150V_120VA,
        [EnumDescription("1 x 150 V, 120 VA")]
        Short = _1_1x150V_120VA,
        [EnumDescription("1 x 150 V, 120 VA")]
        PelviriaVoltage_1 = _1_1x150V_120VA,
        [EnumDescription("1 x 150 V, 120 VA")]
        e01_150V = _1_1x150V_120VA,
        [EnumDescription("1 x 150 V, 120 VA")]
        NormalVoltage = _1_1x150V_120VA,
        // Outputs 1 and 2 in series
        [EnumDescription("1 x 300 V, 120 VA")]
        VDifference = _2_1x300V_120VA,
        [EnumDescription("1 x 300 V, 120 VA")]
        Normal = _2_1x300V_120VA,
        [EnumDescription("1 x 300 V, 120 VA")]
        PelviriaVoltage_2 = _2_1x300V_120VA,
        [EnumDescription("1 x 300 V, 120 VA")]
        e02_450V = _2_1x300V_120VA,
        [EnumDescription("1 x 300 V, 120 VA")]
        HightVoltage = _2_1x300V_120VA,
        [EnumDescription("1 x 300 V, 120 VA")]
        CB_W_Volt = _2_1x300V_120VA,
        [EnumDescription("1 x 300 V, 120 VA")]
        VoltageOutput = _2_1x300V_120VA,
        // Outputs 1, 2 and 6
        [EnumDescription("1 x 450 V, 200 VA")]
        V3Phase = _3_1x450V_200VA,
        [EnumDescription("1 x 450 V, 200 VA")]
        NormalThird = _3_1x450V_200VA,
        [EnumDescription("1 x 450 V, 200 VA")]
        PelviriaVoltage_3 = _3_1x450V_200VA,
        [EnumDescription("1 x 450 V, 200 VA")]
        e03_1000V = _3_1x450V_200VA,
        [EnumDescription("1 x 450 V, 200 VA")]
        HightVoltage2 = _3_1x450V_200VA,
        // No voltage output (the rooms' EnabledVoltage with voltage off)
        [EnumDescription("Not Used")]
        Zeros = _6_NotUsed
    }
}
