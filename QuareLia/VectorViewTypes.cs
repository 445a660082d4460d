/*
 * The first five members carry ordinal descriptions, so Primary reads "First" and Quinary reads
 * "Fifth". Delta through Zero, with values 5 to 9, have no descriptions.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum VectorViewTypes
    {
        [EnumDescription("First")]
        Primary,
        [EnumDescription("Second")]
        Secondary,
        [EnumDescription("Third")]
        Tertiary,
        [EnumDescription("Fourth")]
        Quaternary,
        [EnumDescription("Fifth")]
        Quinary,
        Delta,
        Negative,
        Positive,
        Wye,
        Zero
    }
}
