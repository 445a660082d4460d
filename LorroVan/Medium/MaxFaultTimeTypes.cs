namespace LorroVan.Medium
{
    /// <summary>
    /// The User can select in the T-Max Fault column, if the Maximum fault time is given
    /// in an absolute value, the distance to be given as a per cent, or both.
    /// </summary>
    public enum MaxFaultTimeTypes { Absolute, Relative, Absolute_Relative }
}
