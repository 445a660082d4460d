namespace QuareLia
{
    /// <summary>
    /// The twelve analog signals in table order (row index of a Comtrade's analog signal table);
    /// voltages come before currents.
    /// </summary>
    public enum AnalogSignals
    {
        Va1,
        Va2,
        Va3,
        Vb1,
        Vb2,
        Vb3,
        Ia1,
        Ia2,
        Ia3,
        Ib1,
        Ib2,
        Ib3
    }
}
