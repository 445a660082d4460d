/*
 * Choices for a power protection component: zone type, zone shape, nominal power reference, CT
 * grounding direction and voltage threshold type.
 */
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    #region Enums
    public enum PowerZoneTypes
    {
        [EnumDescription("Tripping")]
        TRIPPING,
        [EnumDescription("Show Only")]
        SHOWONLY,
        [EnumDescription("Alarm")]
        ALARM,
        /// <summary>
        /// DONOTTEST is 3, the last of the four zone types.
        /// </summary>
        [EnumDescription("Don't Test")]
        DONOTTEST
    }
    /// <summary>
    /// Same members in the same order as DistanceZoneShapeTypes, so the values 0 to 2 match.
    /// </summary>
    public enum PowerZoneShapeTypes
    {
        Generic,
        Mho,
        Lens
    }
    public enum PowerNominalRefTypes
    {
        [EnumDescription(@"Nominal CT * VT")]
        NOMINAL_VTCT,
        [EnumDescription(@"Nominal device power")]
        NOMINAL_DEV_POWER
    }
    public enum PowerCTGroundings
    {
        [EnumDescription(@"Towards Line")]
        LINE,
        [EnumDescription(@"Towards Busbar")]
        BUS
    }
    public enum PowerVoltageThreasholdTypes
    {
        [EnumDescription(@"Undervoltage")]
        UNDERVOLTAGE,
        [EnumDescription(@"Overvoltage")]
        OVERVOLTAGE,
    }
    #endregion
}
