using QuareLia.ComponentModel;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// Recognized XRIO versions.
    /// </summary>
    public enum XRioVersions
    {
        /// <summary>
        /// Universal XRIO
        /// </summary>
        Universal = 1,

        /// <summary>
        /// Elvotec XRIO
        /// </summary>
        Elvotec = 2,

        /// <summary>
        /// XRIO 6.03 (adds the ActiveFunction attribute)
        /// </summary>
        Ver603 = 3
    }
}
