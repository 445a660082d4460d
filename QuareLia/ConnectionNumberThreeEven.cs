/*
 * Even numbers 0 to 10 plus a first member described "None", which takes integer 0 and so is the
 * default value.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum ConnectionNumberThreeEven
    {
        [EnumDescription("None")] _20,
        /// <summary>
        /// _0 has integer value 1 and _10 has 6, so a member's name is not its number.
        /// </summary>
        [EnumDescription("0")] _0,
        [EnumDescription("2")] _2,
        [EnumDescription("4")] _4,
        [EnumDescription("6")] _6,
        [EnumDescription("8")] _8,
        [EnumDescription("10")] _10
    }
}
