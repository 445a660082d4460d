/*
 * Seven binary kinds, Dry at 0 through Value at 6, none described.
 */
namespace QuareLia
{
    public enum InprogressBinaryType
    {
        Dry,
        Wet,
        Breaker,
        Commissioned,
        State,
        Test,
        Value
    }
}
