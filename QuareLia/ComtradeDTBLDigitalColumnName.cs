namespace QuareLia
{
    /// <summary>
    /// Shares four names with the analog column set but not their values: colVisible is 2 here and
    /// 9 there.
    /// </summary>
    public enum ComtradeDTBLDigitalColumnName
    {
        colSignal,
        colChannel,
        colVisible,
        colReferenceSignal
    }
}
