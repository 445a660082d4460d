/*
 * Names twelve fault types, L1E as 0 through _3I0 as 11, each carrying two EnumDescription
 * attributes, so the attribute must allow multiple uses on one member.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum OvercurrentFaultTypes
    {
        [EnumDescription("L1-E")] [EnumDescription("L1-E")] L1E,
        [EnumDescription("L2-E")] [EnumDescription("L2-E")] L2E,
        [EnumDescription("L3-E")] [EnumDescription("L3-E")] L3E,

        [EnumDescription("L1-L2")] [EnumDescription("L1-L2")] L1L2,
        [EnumDescription("L2-L3")] [EnumDescription("L2L3")] L2L3,
        [EnumDescription("L3-L1")] [EnumDescription("L3-L1")] L3L1,

        [EnumDescription("L1-L2-L3")] [EnumDescription("L1-L2-L3")] L1L2L3,


        [EnumDescription("L1")] [EnumDescription("L1")] L1,
        [EnumDescription("L2")] [EnumDescription("L2")] L2,
        [EnumDescription("L3")] [EnumDescription("L3")] L3,

        [EnumDescription("I2")] [EnumDescription("I2")] I2,

        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot start with a digit; the
        /// two labels here differ, "3I0" and "Sensitive".
        /// </summary>
        [EnumDescription("3I0")] [EnumDescription("Sensitive")] _3I0,

    }
}
