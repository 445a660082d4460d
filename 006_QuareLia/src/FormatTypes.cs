namespace QuareLia
{
    /// <summary>
    /// All members take their values from their order, including those split across lines, so
    /// inserting one in the middle shifts the value of everything after it. The NoTable_ members
    /// are listed here together with the units that do appear in tables.
    /// </summary>
    public enum FormatTypes
    {
        Impedance, InverseImpedance, ImpedancePercent, Inductance, Capacitance, 
        Voltage,
        Current, Current_Differential, Current_Overcurrent, Current_Prefault_Overcurrent,
            Current_Prefault_IBias,
        Angle,
        Percent_Dev, Percent_IHarmonic, Percent_ForComtradeSignalScale,
        Time, TimeInput, Time_Percent,
        Negative_Time, 
        Minute,
        Frequency,
        Power_S, Power_P, Power_Q, 
        EnergyPQ, EnergyP, EnergyQ,
        Flow,
        Temperature,
        NoUnit_Integer, NoUnit_Double, NoUnit_TimeMultiplier , NoUnit_SIR, NoUnit_PF, 
            NoUnit_Coeficient_FormDiffHarmonic ,
        NoUnit_IxfIdiff,
        NoUnit_CustomDraw ,
        NoUnit_Slope ,
        Factor, Factor_Integer,
        Point, Pixel , Pulse ,
        NoTable_CustomRIO, 
        NoTable_TempXXX,
        NoTable_Calib_Voltage_Integer, NoTable_Calib_Current_Integer, NoTable_Calib_Time_Integer,
            NoTable_Calib_Current_Integer_D ,
        MicroCurrent, D_MicroVoltage, D_MicroCurrent,
        NA_Unit,
        Time_ms,
        Day,
        Byte,

        /// <summary>
        /// None is near the end of the list and not at 0, so default(FormatTypes) is Impedance, not
        /// None.
        /// </summary>
        None,
        VoltagePerSecond,
        CurrentPerSecond,
        FrequencyPerSecond
    }
}
