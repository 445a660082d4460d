using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// Recognized output types.
    /// </summary>
    public enum TransducerOutputTypes
    {
        /// <summary>
        /// Current
        /// </summary>
        [EnumDescription("Current")]
        CURRENT,

        /// <summary>
        /// Voltage
        /// </summary>
        [EnumDescription("Voltage")]
        VOLTAGE,

        /// <summary>
        /// Open Loop
        /// </summary>
        [EnumDescription("Open Loop")]
        OPENLOOP,
        Contact
    }
}
