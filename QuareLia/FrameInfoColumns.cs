/*
 * The same three members and values as FragInfoColumn, but a separate type.
 */
namespace QuareLia
{
    public enum FrameInfoColumns
    {
        Amplitude,
        Phase,
        Frequency
    }
}
