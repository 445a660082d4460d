/*
 * Unlike the S1 and S2 enums, this one starts with None at 0 instead of ending with NONE. As a
 * result, D is 1 here but 0 in VectorGroupS2.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum VectorGroupS3
    {
        [EnumDescription("None")]
        None,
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
        YNyny,
        YNyny_HV,
        DNyn,
        ZNy
    }

    public enum VectorGroupS3_SinglePhase
    {
        [EnumDescription("i")]
        I,
    }
}
