/*
 * Names CT test kinds as numbered enum members, with display texts attached through
 * EnumDescription to the first eight, which have fixed values 0 to 7.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Resistance and ratio-and-polarity tests each have a voltage-driven and a current-driven
    /// member. Megger is last at 7.
    /// </summary>
    public enum CTTestTypes
    {
        [EnumDescription("Excitation Test")]
        Excitation = 0,
        [EnumDescription("Resistance Test(With Voltage)")]
        Resistance_WithVoltage = 1,
        [EnumDescription("Resistance Test(With Current)")]
        Resistance_WithCurrent = 2,
        [EnumDescription("Ratio and Polarity Test(With Voltage)")]
        RatioAndPolarity_WithVoltage = 3,
        [EnumDescription("Ratio and Polarity Test(With Current)")]
        RatioAndPolarity_WithCurrent = 4,
        [EnumDescription("Ratio Table")]
        RatioTable = 5,
        [EnumDescription("Secondary Burden(With Current)")]
        SecondaryBurden_WithCurrent = 6,
        [EnumDescription("Megger")]
        Megger = 7,
        /// <summary>
        /// SecondaryBurden_WithVoltage takes the implicit value 8, one past Megger, and the
        /// undescribed members after it count up to VK_Test at 18, so inserting or reordering any
        /// of them changes their numbers.
        /// </summary>
        SecondaryBurden_WithVoltage,
        AccuracyTest,
        BurdenMeasurement,
        BurrdenTest,
        LowBurden,
        Polarity,
        Ratio,
        Resistance_Iexc,
        Resistance_Iprim,
        Simple_Excitation_Test,
        VK_Test

    }
}
