using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// Recognized phase types.
    /// </summary>
    public enum TransducerPhasesTypes
    {
        /// <summary>
        /// Adds a Both choice alongside the single- and three-phase values.
        /// </summary>
        Both,
        P1,
        P3
    }
}
