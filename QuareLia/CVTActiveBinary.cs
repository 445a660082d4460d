/*
 * No member has an explicit value, so _01 to _08 are 0 to 7 and NONE to Ftarget run 10 to 19.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CVTActiveBinary
    { 
        [EnumDescription("1")]
        _01,
        [EnumDescription("2")]
        _02,
        [EnumDescription("3")]
        _03,
        [EnumDescription("4")]
        _04,
        [EnumDescription("5")]
        _05,
        [EnumDescription("6")]
        _06,
        [EnumDescription("7")]
        _07,
        [EnumDescription("8")]
        _08,
        /// <summary>
        /// _10 is declared before _09, so _10 is 8 and shows as 10, while _09 is 9 and shows as
        /// none.
        /// </summary>
        [EnumDescription("10")]
        _10,
        [EnumDescription("none")]
        _09,
        NONE,
        CL1,
        CL2,
        CL3,
        CL4,
        DA1,
        DA2,
        DA3,
        DA4,
        Ftarget
    
    
    }
}
