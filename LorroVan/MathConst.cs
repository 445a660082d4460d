namespace LorroVan
{
    /// <summary>
    /// Powers of ten the controllers divide by: result times of the device are counted in units of
    /// 100 µs, so TotalTime / Pow_10_4 is seconds.
    /// </summary>
    public static class MathConst
    {
        public const double Pow_10_4 = 10000.0;
    }
}
