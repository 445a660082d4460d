namespace QuareLia
{
    /// <summary>
    /// Relay used for the current measuring binary input 9.
    /// </summary>
    public enum BinaryInputContactTypesForCurrentBinary9
    {
        Relay3
    }
}
