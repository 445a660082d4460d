/*
 * Three loops with E take values 0 to 2, three two-line loops take 3 to 5, and L1L2L3 is 6. Each
 * description adds hyphens, as in "L1-E".
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum VIStartingFaultTypes
    {
        [EnumDescription("L1-E")]
        L1E,
        [EnumDescription("L2-E")]
        L2E,
        [EnumDescription("L3-E")]
        L3E,
        [EnumDescription("L1-L2")]
        L1L2,
        [EnumDescription("L2-L3")]
        L2L3,
        [EnumDescription("L3-L1")]
        L3L1,
        [EnumDescription("L1-L2-L3")]
        L1L2L3,
    }
}
