/*
 * Seven fault loops valued 0 to 6, whose descriptions put a dash between conductors, e.g. L1L2 as
 * L1-L2.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum DistanceFaultTypes
    {
        [EnumDescription("L1-E")] L1E,
        [EnumDescription("L2-E")] L2E,
        [EnumDescription("L3-E")] L3E,
        [EnumDescription("L1-L2")] L1L2,
        [EnumDescription("L2-L3")] L2L3,
        [EnumDescription("L3-L1")] L3L1,
        [EnumDescription("L1-L2-L3")] L1L2L3
    }
}
