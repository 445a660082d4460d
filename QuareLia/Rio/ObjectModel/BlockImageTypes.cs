namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// Image indexes of a block's tree node (2/3 are the custom block's, 8 the converter's).
    /// </summary>
    public enum BlockImageTypes
    {
        BlockEnabled = 0,
        BlockEnabledSelected = 1,
        BlockDisabled = 4,
        BlockDisabledSelected = 5,
        ParameterEnabled = 6,
        ParameterEnabledSelected = 7
    }
}
