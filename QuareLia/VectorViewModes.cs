/*
 * Six view modes, from Normal at 0 to RealTime at 5.
 */
namespace QuareLia
{
    public enum VectorViewModes
    {
        Normal,
        Orange,
        Blue,
        Green,
        Time,
        RealTime
    }
}
