/*
 * Lists thirteen kinds; None has value 6, not 0, so a default-initialised field holds
 * OverUnderVoltage.
 */
namespace QuareLia
{
    public enum OvercurrentTypes
    {
        OverUnderVoltage,
        Overcurrent,
        DirectinalOvercurrent,
        EarthFault,
        DirectinalEarthFault,
        Instantaneous,
        None,
        RestPotential,
        Supervision,
        Ansi,
        Directional_Overcurrent_Directional_Earth_Fault,
        Timedelay_Overcurrent_Earth_Fault,
        Transformer
    }
}
