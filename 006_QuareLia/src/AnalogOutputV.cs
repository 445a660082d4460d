using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Software voltage channel a hardware output is routed to. Not_Used (also named Null) is 0 and
    /// channel i is value i, the order of the fragment's voltage columns.
    /// </summary>
    public enum AnalogOutputV
    {
        [EnumDescription("Not Used")]
        Not_Used = 0,
        [EnumDescription("V L1-E")]
        VL1E,
        [EnumDescription("V L2-E")]
        VL2E,
        [EnumDescription("V L3-E")]
        VL3E,
        [EnumDescription("V L1(1)-E")]
        VL1E_1,
        [EnumDescription("V L2(1)-E")]
        VL2E_1,
        [EnumDescription("V L3(1)-E")]
        VL3E_1,
        Current,
        Disable,
        F,
        GM,
        GN,
        Measured_V,
        NoOut,
        None,
        PreFault,
        RESERVED,
        RN,
        Signal_I,
        Signal_V,
        Unknown,
        V01,
        V1,
        V2,
        V3,
        VA1,
        VA2,
        VA_1,
        VHard1,
        VL1,
        VL2,
        VL3,
        VLa_L1E_mag,
        VLb_L2E_mag,
        VLc_L3E_mag,
        VLn_L1E_mag,
        VLn_L2E_mag,
        VLn_L3E_mag,
        VLx_1,
        VLx_2,
        VLx_3,
        VX1,
        VX2,
        VX3,
        Va,
        Va1,
        Vb,
        Vb1,
        Vc,
        Vl1,
        Vl2,
        Vl3,
        Voltage,
        Zero,
        _Va,
        e00_V1rms,
        [EnumDescription("Not Used")]
        Null = Not_Used
    }
}
