/*
 * Four curve members valued 0 to 3, each described by its own name.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CurveTypeOvercurrent
    {
        [EnumDescription("IEC_NI")] IEC_NI,
        [EnumDescription("IEC_VI")] IEC_VI,
        [EnumDescription("IEC_EI")] IEC_EI,
        [EnumDescription("IEC_LTI")] IEC_LTI
    }
}
