/*
 * Four members; L1L2L3 is 3 here, while 3 in DifferentialFaultTypes is L1L2.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum DifferentialHarmonicsFaultTypes
    {
        [EnumDescription("L1-E")] L1E,
        [EnumDescription("L2-E")] L2E,
        [EnumDescription("L3-E")] L3E,
        [EnumDescription("L1-L2-L3")] L1L2L3
    }
}
