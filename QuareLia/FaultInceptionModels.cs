/*
 * Three members: FixedAngle is 0 and the default, MaximumOffset is 1 and ZeroOffset is 2.
 */
namespace QuareLia
{
    public enum FaultInceptionModels
    {
        FixedAngle,
        MaximumOffset,
        ZeroOffset
    }
}
