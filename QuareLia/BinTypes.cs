namespace QuareLia
{
    /// <summary>
    /// Binary input type of a resistance test.
    /// </summary>
    public enum BinTypes
    {
        Wet30v,
        Type1,
        Type4,
        Type5
    }
}
