namespace QuareLia
{
    /// <summary>
    /// Binary input a resistance test listens to.
    /// </summary>
    public enum BinTarget
    {
        Binary0,
        IN01,
        IN02,
        IN03,
        IN04,
        IN05,
        IN06,
        IN07,
        IN08,
        AUX01
    }
}
