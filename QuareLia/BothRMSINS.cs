/*
 * none is -1 and all is 4, so the unnumbered AVR, INS and RMS after them take 5, 6 and 7.
 */
namespace QuareLia
{
    public enum BothRMSINS
    {
        none = -1,
        all = 4,
        AVR,
        INS,
        RMS
    }
}
