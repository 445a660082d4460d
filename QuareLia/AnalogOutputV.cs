using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Software voltage channel a hardware output is routed to. Not_Used is 0 and channel i is
    /// value i, the order of the fragment's voltage columns and of the hardware configuration
    /// screen's channel spinners. Unknown, Null and Zero are other callers' names for 0, the names
    /// at the end for channels 1-4. AnalogOutputChannel.Active compares ToString() with "Not_Used",
    /// so 0 must print as Not_Used: Mono names a value by a binary search over the values sorted
    /// with equal ones in declaration order, which with 47 to 62 members lands on the third
    /// zero (of three or four); hence Not_Used is declared third. Recheck when members are added
    /// or removed (the hardware configuration test fails otherwise).
    /// </summary>
    public enum AnalogOutputV
    {
        [EnumDescription("Not Used")]
        Unknown = 0,
        [EnumDescription("Not Used")]
        Null = 0,
        [EnumDescription("Not Used")]
        Not_Used = 0,
        [EnumDescription("Not Used")]
        Zero = 0,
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
        NoOut,
        None,
        PreFault,
        RESERVED,
        VLa_L1E_mag,
        VLb_L2E_mag,
        VLc_L3E_mag,
        VLn_L1E_mag,
        VLn_L2E_mag,
        VLn_L3E_mag,
        VLx_1,
        VLx_2,
        VLx_3,
        _Va,

        [EnumDescription("V L1-E")]
        V1 = VL1E,
        [EnumDescription("V L1-E")]
        V01 = VL1E,
        [EnumDescription("V L1-E")]
        VA_1 = VL1E,
        [EnumDescription("V L1-E")]
        Va1 = VL1E,
        [EnumDescription("V L1-E")]
        VL1 = VL1E,
        [EnumDescription("V L1-E")]
        Voltage = VL1E,
        [EnumDescription("V L1-E")]
        Signal_V = VL1E,
        [EnumDescription("V L1-E")]
        e00_V1rms = VL1E,
        [EnumDescription("V L2-E")]
        V2 = VL2E,
        [EnumDescription("V L2-E")]
        VL2 = VL2E,
        [EnumDescription("V L2-E")]
        Measured_V = VL2E,
        [EnumDescription("V L3-E")]
        V3 = VL3E,
        [EnumDescription("V L3-E")]
        VL3 = VL3E,
        [EnumDescription("V L3-E")]
        Signal_I = VL3E,
        [EnumDescription("V L1-E")]
        GN = VL1E,
        [EnumDescription("V L2-E")]
        GM = VL2E,
        [EnumDescription("V L3-E")]
        RN = VL3E,
        [EnumDescription("V L1-E")]
        VHard1 = VL1E,
        // MediumController.EnabledVoltage: phases a, b, c or none; EnabledVoltageVB: VB
        [EnumDescription("V L1-E")]
        Va = VL1E,
        [EnumDescription("V L2-E")]
        Vb = VL2E,
        [EnumDescription("V L3-E")]
        Vc = VL3E,
        [EnumDescription("V L1(1)-E")]
        Vb1 = VL1E_1
    }
}
