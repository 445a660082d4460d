namespace QuareLia
{
    /// <summary>
    /// Four view kinds at 0 to 3; None and the members after it follow as 4 to 8.
    /// </summary>
    public enum CharacteristicViewTypes
    {
        Distance = 0,
        Differential = 1,
        Overcurrent = 2,
        Other = 3,
        None,
        StaticElements,
        ZoomMode_And_Impedance,
        Meter,
        ImpedanceView
    }
}
