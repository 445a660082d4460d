/*
 * Winding current measurement modes; the last three carry no description and take 2, 3 and 4.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TransWindingCurrentMeasurmentModes
    {
        [EnumDescription("Actual Current")]
        ActualCurrent = 0,
        [EnumDescription("Analog Input")]
        AnalogInput = 1,
        InternalShunt,
        Ia1,
        None
    }
