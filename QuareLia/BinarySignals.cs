/*
 * Ten signal channels whose labels count from 1 while names and values count from 0. BinaryN has
 * value N and is shown as Analog Input N+1; for example, Binary9 = 9 is labeled Analog Input 10.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum BinarySignals
    {
        [EnumDescription("Analog Input 1")]
        Binary0 = 0,
        [EnumDescription("Analog Input 2")]
        Binary1 = 1,
        [EnumDescription("Analog Input 3")]
        Binary2 = 2,
        [EnumDescription("Analog Input 4")]
        Binary3 = 3,
        [EnumDescription("Analog Input 5")]
        Binary4 = 4,
        [EnumDescription("Analog Input 6")]
        Binary5 = 5,
        [EnumDescription("Analog Input 7")]
        Binary6 = 6,
        [EnumDescription("Analog Input 8")]
        Binary7 = 7,
        [EnumDescription("Analog Input 9")]
        Binary8 = 8,
        [EnumDescription("Analog Input 10")]
        Binary9 = 9,
    }
}
