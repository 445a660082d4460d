/*
 * Choices for a transducer component: characteristic shape, error reference range and angle sign
 * convention, each shown through its description.
 */
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    public enum TransducerCharacteristicTypes
    {
        [EnumDescription("Linear")]
        SINGLE,
        [EnumDescription("Compound")]
        COMPOUND,
        [EnumDescription("Quadratic")]
        QUADRATIC
    }
    public enum TransducerErrorReferenceTypes
    {
        [EnumDescription("0 .. +max")]
        ZERO_MAX,
        [EnumDescription("-max .. +max")]
        MAX_MAX
    }
    public enum TransducerAngleCalculationTypes
    {
        /// <summary>
        /// Member names differ from their texts: CURRENT reads Phi(V)-Phi(I) and VOLTAGE the
        /// reverse.
        /// </summary>
        [EnumDescription("Phi(V)-Phi(I)")]
        CURRENT,
        [EnumDescription("Phi(I)-Phi(V)")]
        VOLTAGE
    }
}
