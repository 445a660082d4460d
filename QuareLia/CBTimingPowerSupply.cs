/*
 * External and AMT are fixed at 0 and 1, and the five other members follow as 2 to 6.
 */
namespace QuareLia
{
    public enum CBTimingPowerSupply
    {
        External = 0,
        AMT = 1,
        CircuitbreakerPowersupply,
        BMS,
        AC,
        Both,
        DC
    }
}
