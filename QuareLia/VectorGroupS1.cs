/*
 * Only D, Y and Yn carry descriptions. The single-phase enum's sole member, IA, is described as
 * "I".
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum VectorGroupS1
    {
        [EnumDescription("D")]
        D,
        [EnumDescription("Y")]
        Y,
        [EnumDescription("YN")]
        Yn,
        TransStar,
        YNyn,
        DD,
        NONE
    }
    public enum VectorGroupS1_SinglePhase
    {
        [EnumDescription("I")]
        IA,
    }
}
