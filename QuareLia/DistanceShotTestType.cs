/*
 * Two members: Normal is 0 and FlexibleTime is 1, described with a space.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum DistanceShotTestType
    {
        [EnumDescription("Normal")] Normal,
        [EnumDescription("Flexible Time")] FlexibleTime
    }
}
