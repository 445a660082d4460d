namespace QuareLia
{
    /// <summary>
    /// New (0), Old (1) and None (2) are explicit, and WetCalibration follows as 3.
    /// </summary>
    public enum CalibrationMode
    {
        New =0,
        Old = 1,
        None = 2,
        WetCalibration
    }
}
