/*
 * Numbers calculated slots as enum members whose EnumDescription text gives a two-digit display
 * label, followed by further members without descriptions.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Display numbers are value + 1, so Calculated_01 is 0 and Calculated_20 is 19. There are
    /// exactly twenty slots.
    /// </summary>
    public enum CalculatedTypes
    {
        [EnumDescription("Calculated 01")]
        Calculated_01 = 0,
        [EnumDescription("Calculated 02")]
        Calculated_02 = 1,
        [EnumDescription("Calculated 03")]
        Calculated_03 = 2,
        [EnumDescription("Calculated 04")]
        Calculated_04 = 3,
        [EnumDescription("Calculated 05")]
        Calculated_05 = 4,
        [EnumDescription("Calculated 06")]
        Calculated_06 = 5,
        [EnumDescription("Calculated 07")]
        Calculated_07 = 6,
        [EnumDescription("Calculated 08")]
        Calculated_08 = 7,
        [EnumDescription("Calculated 09")]
        Calculated_09 = 8,
        [EnumDescription("Calculated 10")]
        Calculated_10 = 9,
        [EnumDescription("Calculated 11")]
        Calculated_11 = 10,
        [EnumDescription("Calculated 12")]
        Calculated_12 = 11,
        [EnumDescription("Calculated 13")]
        Calculated_13 = 12,
        [EnumDescription("Calculated 14")]
        Calculated_14 = 13,
        [EnumDescription("Calculated 15")]
        Calculated_15 = 14,
        [EnumDescription("Calculated 16")]
        Calculated_16 = 15,
        [EnumDescription("Calculated 17")]
        Calculated_17 = 16,
        [EnumDescription("Calculated 18")]
        Calculated_18 = 17,
        [EnumDescription("Calculated 19")]
        Calculated_19 = 18,
        /// <summary>
        /// Calculated_20 at 19 is the last explicit value, so the implicit members below begin at
        /// 20.
        /// </summary>
        [EnumDescription("Calculated 20")]
        Calculated_20 = 19,
        /// <summary>
        /// P is 20, Power 21, Q 22 and Z 23; none has a description, and inserting a member before
        /// them shifts their values.
        /// </summary>
        P,
        Power,
        Q,
        Z
    }
}
