/*
 * Two members; the descriptions add the numbers 59 and 27 after OV and UV.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum FunctionalType
    {
        [EnumDescription("OV (59)")] OverVoltage,
        [EnumDescription("UV (27)")] UnderVoltage
    }
}
