/*
 * Six odd numbers, 1 to 11, as members whose integer values run 0 to 5.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum ConnectionNumberOdd
    {
        [EnumDescription("1")] _1,
        [EnumDescription("3")] _3,
        [EnumDescription("5")] _5,
        [EnumDescription("7")] _7,
        [EnumDescription("9")] _9,
        [EnumDescription("11")] _11
    }
}
