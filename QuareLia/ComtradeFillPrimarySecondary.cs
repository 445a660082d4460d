using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Fill Primary Secondary From Model or Device
    /// </summary>
    public enum ComtradeFillPrimarySecondary
    {
        /// <summary>
        /// Zero is FromFile, so a default value takes primary and secondary values from the
        /// Comtrade file.
        /// </summary>
        [EnumDescription("Fill Primary Secondary From Comtrade File")]
        FromFile = 0,
        [EnumDescription("Fill Primary Secondary From Device")]
        FromDevice = 1,
    }
}
