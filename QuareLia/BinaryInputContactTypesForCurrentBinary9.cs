namespace QuareLia
{
    /// <summary>
    /// Relay used for the current measuring binary input 9, sent to the test set as its value;
    /// the hardware configuration screen stores its spinner position + 1.
    /// </summary>
    public enum BinaryInputContactTypesForCurrentBinary9
    {
        Relay1 = 1,
        Relay2 = 2,
        Relay3 = 3
    }
}
