using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// Recognized phases.
    /// </summary>
    public enum TransducerPhases
    {
        /// <summary>
        /// 1-Phase
        /// </summary>
        [EnumDescription("1-Phase")]
        P1,

        /// <summary>
        /// 3-Phase
        /// </summary>
        [EnumDescription("3-Phase")]
        P3
    }
}
