/*
 * Names SI prefixes, each valued at its power of ten (for example Kilo = 3 for 10^3), with its
 * printed symbol as the description.
 */
using QuareLia.ComponentModel;

namespace PelsaTro.SRC.Helpers
{
    public enum Multipliers
    {
        [EnumDescription("µ")]
        Micro = -6,
        [EnumDescription("m")]
        Mili = -3,
        [EnumDescription(" ")]
        NoMultiplier = 0,
        [EnumDescription("k")]
        Kilo = 3,
        [EnumDescription("M")]
        Mega = 6,
        [EnumDescription("G")]
        Giga = 9
    }
}
