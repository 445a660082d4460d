/*
 * Twenty row keys valued 0 to 19, whose descriptions restore the dashes, slashes and spaces that
 * C# identifiers cannot hold.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum DTBLAnalogOutputModeRows
    {
        [EnumDescription("L-E")] L_E,
        [EnumDescription("L-L")] L_L,
        [EnumDescription("L-L-L")] L_L_L,
        /// <summary>
        /// SIR is row 3; its description adds the ZS/ZL text, which the name lacks.
        /// </summary>
        [EnumDescription("SIR (ZS/ZL)")] SIR,
        [EnumDescription("ZS mag")] ZS_mag,
        [EnumDescription("ZS angle")] ZS_angle,
        [EnumDescription("kS mag")] kS_mag,
        [EnumDescription("kS angle")] kS_angle,
        [EnumDescription("ZS0 mag")] ZS0_mag,
        [EnumDescription("ZS0 angle")] ZS0_angle,
        [EnumDescription("RS")] RS,
        [EnumDescription("XS")] XS,
        [EnumDescription("RSE/RS")] RSE_RS,
        [EnumDescription("XSE/XS")] XSE_XS,
        /// <summary>
        /// The L-L-L and L-E short-circuit rows interleave rather than group: SSC_L_L_L is 14 and
        /// SSC_L_E is 17.
        /// </summary>
        [EnumDescription("SSC L-L-L")] SSC_L_L_L,
        [EnumDescription("ISC_L_E")] ISC_L_E,
        [EnumDescription("X/R L-L-L")] X_R_L_L_L,
        [EnumDescription("SSC L-E")] SSC_L_E,
        [EnumDescription("ISC L-L-L")] ISC_L_L_L,
        [EnumDescription("X/R L-E")] X_R_L_E
    }
}
