/*
 * A two-state contact status with EnumDescription labels; HW follows ShortCircuit as 2 and has no
 * label.
 */
using QuareLia.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace QuareLia
{
    public enum BinaryOutputContactStatus
    {
        [EnumDescription("Open Circuit")]
        OpenCircuit = 0,
        [EnumDescription("Short Circuit")]
        ShortCircuit = 1,
        HW
    }
}
