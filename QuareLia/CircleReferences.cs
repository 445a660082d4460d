namespace QuareLia
{
    /// <summary>
    /// Orange, Blue and Green are 0 to 2; N_120 and N_60 are 3 and 4.
    /// </summary>
    public enum CircleReferences
    {
        Orange = 0,
        Blue = 1,
        Green = 2,
        N_120,
        N_60
    }
}
