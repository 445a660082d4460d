/*
 * Names CVT test kinds as enum members, with EnumDescription display texts on the six fixed values
 * 0 to 5.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Megger is last at 5. Ratio_and_Polarity displays as "Ratio and Polarity Test".
    /// </summary>
    public enum CVTTestTypes
    {
        [EnumDescription("Secondary Burden")]
        SecondaryBurden = 0,
        [EnumDescription("UK Test")]
        UK = 1,
        [EnumDescription("Resistance Test")]
        Resistance = 2,
        [EnumDescription("Excitation Test")]
        Excitation = 3,
        [EnumDescription("Ratio and Polarity Test")]
        Ratio_and_Polarity = 4,
        [EnumDescription("Megger")]
        Megger = 5,
        /// <summary>
        /// From here on values are implicit: Magnetization_2kVStd is 6 and
        /// Ratio_and_Polarity_Test_with_LMU ends at 10.
        /// </summary>
        Magnetization_2kVStd,
        Magnetization_9kVStd,
        Magnetization_Custom,
        Continuity_Check,
        Ratio_and_Polarity_Test_with_LMU
    }
}
