/*
 * Binary selector whose labels are one-based: value 0 (_01) shows as "1" and value 7 (_08) as "8".
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TransActiveBinary
    {
        [EnumDescription("1")]
        _01 = 0,
        [EnumDescription("2")]
        _02 = 1,
        [EnumDescription("3")]
        _03 = 2,
        [EnumDescription("4")]
        _04 = 3,
        [EnumDescription("5")]
        _05 = 4,
        [EnumDescription("6")]
        _06 = 5,
        [EnumDescription("7")]
        _07 = 6,
        [EnumDescription("8")]
        _08 = 7,
        /// <summary>
        /// Value 8 is the _09 member but displays "none" rather than "9".
        /// </summary>
        [EnumDescription("none")]
        _09 = 8
    }
