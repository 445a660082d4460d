namespace QuareLia
{
    /// <summary>
    /// Decimal precision used when a nominal value is tested for zero.
    /// </summary>
    public enum TestForEqualityNearZero
    {
        Number_0
    }
}
