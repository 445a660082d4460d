using QuareLia.ComponentModel;

namespace QuareLia;
/// <summary>
/// Reference variables: Current is 0, Voltage 1 and AngleVI 2, shown as "Angle VI".
/// </summary>
public enum TransducerReferencesVariable
    {
        [EnumDescription("Current")]
        Current = 0,
        [EnumDescription("Voltage")]
        Voltage = 1,
        [EnumDescription("Angle VI")]
        AngleVI = 2
    }
