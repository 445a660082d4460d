/*
 * Ten frame kinds valued 0 to 9; Normal is the default and Ramp the last.
 */
namespace QuareLia
{
    public enum FrameType
    {
        Normal,
        StepRamp,
        Quick,
        Harmonic,
        Transient,
        ContinuousRamp,
        Tracking,
        Distance_Continuous,
        IbiasAndIdiff,
        Ramp
    }
}
