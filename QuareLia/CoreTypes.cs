/*
 * Four members valued 0 to 3; only Measuring and Protection carry descriptions.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CoreTypes
    {
        [EnumDescription("Measuring")] Measuring,
        [EnumDescription("Protection")] Protection,
        Measurement,
        PT
    }
}
