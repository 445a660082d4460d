/*
 * The first five members have lowercase descriptions, while DNyn, Yyd, ZNyn and NONE have none.
 * The single-phase enum holds only I.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum VectorGroupS2
    {
        [EnumDescription("d")]
        D,
        [EnumDescription("y")]
        Y,
        [EnumDescription("yn")]
        Yn,
        [EnumDescription("z")]
        Z,
        [EnumDescription("zn")]
        Zn,
        DNyn,
        Yyd,
        ZNyn,
        NONE
    }

    public enum VectorGroupS2_SinglePhase
    {
        [EnumDescription("i")]
        I,
    }
}
