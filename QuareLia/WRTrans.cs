/*
 * Three members, HV, LV and TV, each described by its own name.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum WRTrans
    {
        [EnumDescription("HV")]
        HV,
        [EnumDescription("LV")]
        LV,
        [EnumDescription("TV")]
        TV,
    }
}
