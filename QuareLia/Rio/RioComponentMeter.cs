/*
 * Choices for an energy meter component: meter kind, quadrant, energy direction, sign of the
 * exporting direction and pulse polarity, each with a display text.
 */
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    public enum MeterTypes
    {
        /// <summary>
        /// MULTIFUNCTION is 0, and the eight single-quantity kinds follow from WH = 1 to IH = 8.
        /// </summary>
        [EnumDescription("Multifunctional")]
        MULTIFUNCTION,
        [EnumDescription(@"Wh")]
        WH,
        [EnumDescription(@"Qh")]
        QH,
        [EnumDescription(@"Varh")]
        VARH,
        [EnumDescription(@"VAh")]
        VAH,
        [EnumDescription(@"V2h")]
        V2H,
        [EnumDescription(@"Vh")]
        VH,
        [EnumDescription(@"I2h")]
        I2H,
        [EnumDescription(@"Ih")]
        IH
    }
    public enum MeterQuadrantSelections
    {
        /// <summary>
        /// Quadrants count from FIRST = 0, so each value is one below its ordinal; ALL is 4.
        /// </summary>
        [EnumDescription(@"First")]
        FIRST,
        [EnumDescription(@"Second")]
        SECOND,
        [EnumDescription(@"Thired")]
        THIRED,
        [EnumDescription(@"Fourth")]
        FOURTH,
        [EnumDescription(@"All")]
        ALL
    }
    public enum MeterEnergyDirection
    {
        [EnumDescription(@"Importing")]
        IMPORTING,
        [EnumDescription(@"Exporting")]
        EXPORTING,
        [EnumDescription(@"Bi-Directional")]
        BI_DIRECTIONAL
    }
    public enum MeterExportingDirections
    {
        [EnumDescription(@"Positive")]
        POSITIVE,
        [EnumDescription(@"Negative")]
        NEGATIVE
    }
    public enum MeterPulseTypes
    {
        /// <summary>
        /// ACTIVE_HIGH is 0, so it is the default polarity value.
        /// </summary>
        [EnumDescription(@"Active High")]
        ACTIVE_HIGH,
        [EnumDescription(@"Active Low")]
        ACTIVE_LOW
    } 
}
