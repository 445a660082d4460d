/*
 * Lists twelve steps as enum members, Suspend 0 through AnalogInputVoltageAC 11. Their order alone
 * fixes each integer value, so inserting a member renumbers every member after it.
 */
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    public enum CalibrationAutomaticSteps
    {
        Suspend,
        CheckValidation,
        AnalogOutputDC,
        AnalogOutputAC,
        BinaryInputDC,
        BinaryInputAC,
        AnalogOutputTime,
        VoltageCurrent,
        AnalogInputCurrentDC,
        AnalogInputCurrentAC,
        AnalogInputVoltageDC,
        AnalogInputVoltageAC
    }
}
