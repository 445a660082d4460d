/*
 * Three factor choices described as "1/√3", "1/3" and "1/1", with values 0 to 2.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCVTTesobjectFactor
    {
        [EnumDescription("1/√3")]
        Sqrt3,
        [EnumDescription("1/3")]
        _3,
        [EnumDescription("1/1")]
        _1
    }
}
