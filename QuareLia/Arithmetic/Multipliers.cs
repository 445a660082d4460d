/*
 * Unit prefixes whose values are their power-of-ten exponents, such as Kilo = 3 for 10^3 and Micro
 * = -6; NoMultiplier's description is a single space, not a letter.
 */
using QuareLia.ComponentModel;

namespace QuareLia.Arithmetic
{
    public enum Multipliers
    {
        [EnumDescription(@"µ")]
        Micro =  -6,
        [EnumDescription(@"m")]
        Mili =   -3,
        [EnumDescription(@" ")]
        NoMultiplier =    0,
        [EnumDescription(@"k")]
        Kilo =    3,
        [EnumDescription(@"M")]
        Mega =    6,
        [EnumDescription(@"G")]
        Giga =    9,
    }
}
