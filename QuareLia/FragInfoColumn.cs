/*
 * Amplitude is 0, Phase 1 and Frequency 2, the same names and values as FrameInfoColumns.
 */
namespace QuareLia
{
    public enum FragInfoColumn
    {
        Amplitude,
        Phase,
        Frequency
    }
}
