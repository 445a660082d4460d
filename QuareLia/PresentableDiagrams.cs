/*
 * Names eleven diagram kinds, each with a two-string EnumDescription: a display text and a second
 * string. The second string matches the member name for every member except Phase, given "Angle",
 * and Z, given "Impedance".
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum PresentableDiagrams
    {
        [EnumDescription("Voltage", "Voltage")] Voltage,
        [EnumDescription("Current", "Current")] Current,
        [EnumDescription("Phase", "Angle")] Phase,
        [EnumDescription("Frequency", "Frequency")] Frequency,
        [EnumDescription("No Unit", "NoUnit_Double")] NoUnit_Double,
        [EnumDescription("S", "Power_S")] Power_S,
        [EnumDescription("P", "Power_P")] Power_P,
        [EnumDescription("Q", "Power_Q")] Power_Q,
        [EnumDescription("Power Factor", "NoUnit_PF")] NoUnit_PF,
        [EnumDescription("Z", "Impedance")] Z,
        [EnumDescription("Current Differential", "Current_Differential")] Current_Differential
    }
}
