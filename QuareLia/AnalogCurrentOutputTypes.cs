using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Current amplifier wiring. The first six values are the positions of the hardware
    /// configuration screen's type spinner and the cases of AnalogCurrentOutputConfiguration's
    /// channel mapping. Files store the name; the names at the end are other callers' names for
    /// the same wirings and carry the same description.
    /// </summary>
    public enum AnalogCurrentOutputTypes
    {
        [EnumDescription("6 x 32 A, 100 VA")]
        _0_6x32A_100VA = 0,
        [EnumDescription("3 x 64 A, 200 VA")]
        _1_3x64A_200VA = 1,
        [EnumDescription("2 x 32 A, 200 VA")]
        _2_2x32A_200VA = 2,
        [EnumDescription("1 x 32 A, 400 VA")]
        _3_1x32A_400VA = 3,
        [EnumDescription("1 x 128 A, 400 VA")]
        _4_1x128A_400VA = 4,
        [EnumDescription("Not Used")]
        _5_NotUsed = 5,
        Amplitude,
        Current_32A,
        FourtyMA,
        HighImpedance,
        LowImpedance,
        ON,
        Off,
        Semi,
        Single,
        T1High542Low,
        Type1,
        Volt,

        // Six outputs apart (MasterController's actual values and report, the sequencer's default)
        [EnumDescription("6 x 32 A, 100 VA")]
        No = _0_6x32A_100VA,
        [EnumDescription("6 x 32 A, 100 VA")]
        PelviriaCurrent_0 = _0_6x32A_100VA,
        [EnumDescription("6 x 32 A, 100 VA")]
        Normal = _0_6x32A_100VA,
        // The rooms' three-phase currents (Distance, Overcurrent, Transducer, Meter, harmonic
        // differential) and the differential's two groups of three on outputs 1-6
        [EnumDescription("6 x 32 A, 100 VA")]
        ELSO75ma = _0_6x32A_100VA,
        [EnumDescription("6 x 32 A, 100 VA")]
        multiple1A = _0_6x32A_100VA,
        [EnumDescription("6 x 32 A, 100 VA")]
        Rotate120 = _0_6x32A_100VA,
        [EnumDescription("6 x 32 A, 100 VA")]
        ThreePhase = _0_6x32A_100VA,
        [EnumDescription("6 x 32 A, 100 VA")]
        TwoBirdgeCurrentTapOne = _0_6x32A_100VA,
        [EnumDescription("6 x 32 A, 100 VA")]
        OutputLow = _0_6x32A_100VA,
        // Output i with output i + 3
        [EnumDescription("3 x 64 A, 200 VA")]
        IDividedBy2 = _1_3x64A_200VA,
        [EnumDescription("3 x 64 A, 200 VA")]
        PelviriaCurrent_1 = _1_3x64A_200VA,
        // Outputs 1, 2 and 4, 5
        [EnumDescription("2 x 32 A, 200 VA")]
        IDifference = _2_2x32A_200VA,
        [EnumDescription("2 x 32 A, 200 VA")]
        PelviriaCurrent_2 = _2_2x32A_200VA,
        // Outputs 1, 2, 4 and 5
        [EnumDescription("1 x 32 A, 400 VA")]
        IOC = _3_1x32A_400VA,
        [EnumDescription("1 x 32 A, 400 VA")]
        PelviriaCurrent_3 = _3_1x32A_400VA,
        [EnumDescription("1 x 32 A, 400 VA")]
        e03_32A = _3_1x32A_400VA,
        // All six outputs
        [EnumDescription("1 x 128 A, 400 VA")]
        I3Phase = _4_1x128A_400VA,
        [EnumDescription("1 x 128 A, 400 VA")]
        PelviriaCurrent_4 = _4_1x128A_400VA,
        [EnumDescription("1 x 128 A, 400 VA")]
        e04_100A = _4_1x128A_400VA,
        [EnumDescription("1 x 128 A, 400 VA")]
        Cb_ContatntI = _4_1x128A_400VA,
        [EnumDescription("Not Used")]
        PelviriaCurrent_NONE = _5_NotUsed
    }
}
