/*
 * Ramp kinds; no member holds value 2, so Phase is 3.
 */
namespace QuareLia;
public enum SimpleModeRampType
    {
        None = 0,
        Amplitude = 1,
        Phase = 3,
        Frequency = 4
    }
