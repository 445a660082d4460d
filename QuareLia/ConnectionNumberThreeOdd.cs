/*
 * Odd numbers 1 to 11 plus a first member described "None", which takes integer 0 and is the
 * default value.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum ConnectionNumberThreeOdd
    {
        [EnumDescription("None")] _20,
        /// <summary>
        /// _1 happens to be 1 here, but _3 is 2 and _11 is 6.
        /// </summary>
        [EnumDescription("1")] _1,
        [EnumDescription("3")] _3,
        [EnumDescription("5")] _5,
        [EnumDescription("7")] _7,
        [EnumDescription("9")] _9,
        [EnumDescription("11")] _11
    }
}
