/*
 * Selectors for the MutalCurrnetFactorMode form, reference point coordinates and curve
 * definitions; Custom appears both as an overcurrent curve type and as a formula curve type.
 */
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    #region Enums
    public enum MutalCurrnetFactorMode
    {
        KM,
        ZMR_ZMX,
        Z0MZ1
    }
    public enum RefPointTypes
    {
        [EnumDescription(@"Cartesiian")]
        CARTESIAN,
        [EnumDescription(@"Polar")]
        POLAR
    }
    public enum OvcCurveTypes
    {
        Standard,
        Formula,
        Custom
    }
    public enum FormulaCurveTypes
    {
        Reset,
        Inverse,
        I2T,
        IAC,
        OverLoad,
        Custom
    }
    #endregion
}
