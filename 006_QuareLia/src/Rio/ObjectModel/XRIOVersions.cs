using QuareLia.Messaging;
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
        Elvotec = 2
    }
}
