/*
 * Continuity signal choices; HighVoltage follows Voltage implicitly as 1.
 */
namespace QuareLia;
public enum Trans_Continuity_Signal
    {
        Voltage = 0,
        HighVoltage
    }
