/*
 * Twelve column keys; each colRelative member sits four above its colAbsolute match, e.g.
 * colAbsoluteUnit 1 and colRelativeUnit 5.
 */
namespace QuareLia
{
    public enum DTBLNumberOfDecimalPlaces
    {
        colParameterName,
        colAbsoluteUnit,
        colAbsoluteAccuracy,
        colAbsoluteEngineeringFactor,
        colAbsoluteDisplay,
        colRelativeUnit,
        colRelativeAccuracy,
        colRelativeEngineeringFactor,
        colRelativeDisplay,
        colVisible,
        colObject,
        PrimaryBaseValue
    }
}
