/*
 * Seven fault loops valued 0 to 6, with the same names, descriptions and values as
 * DistanceFaultTypes, yet a distinct type that needs a cast.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum DifferentialFaultTypes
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
