/*
 * Nine signal kinds valued 0 to 8; Voltage, the first, is the default and AnalogVoltageOutputPhase
 * is the last.
 */
namespace QuareLia
{
    public enum ExportComtradeSignalType
    {
        Voltage,
        Current,
        BinaryInput,
        BinaryOutput,
        ActualVoltage,
        CurrentVoltage,
        ActualCurrent,
        ActualBinaryInput,
        AnalogVoltageOutputPhase
    }
}
