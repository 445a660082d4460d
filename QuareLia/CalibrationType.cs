namespace QuareLia
{
    /// <summary>
    /// None is -1 and values 0 to 6 are explicit, so AnalogOutput at 0 is the default value.
    /// </summary>
    public enum CalibrationType
    {
        None = -1,
        AnalogOutput = 0,
        VoltageCurrent = 1,
        BinaryInputDC = 2,
        AnalogInputDC = 3,
        BinaryInputAC = 4,
        AnalogInputAC = 5,
        AnalogOutputTime = 6,
        /// <summary>
        /// The unnumbered members count on from AnalogOutputTime = 6, so Actual is 7 and
        /// CalibrationAnalog is 14.
        /// </summary>
        Actual,
        ActualMore,
        CalibNORMAL,
        CalibOTHERS,
        CalibrateExternalCurrent,
        CalibrationAnalogCurrent,
        CalibrationBinaryInputs,
        CalibrationAnalog
    }
}
