namespace LorroVan.General
{
    /// <summary>
    /// Has the Start Button been pressed?,
    /// Has the Stop Button been pressed?,
    /// Has the Clear Button been pressed?,
    /// Has the finish taken place?
    /// (Call the value int).
    /// </summary>
    public enum StartStopClearStates : int
    {
        /// <summary>
        /// Values are 0 to 4 in declaration order; the names are bit patterns, not the numeric
        /// values.
        /// </summary>
        _000,
        _001,
        _010,
        _100,
        _101
    }
}
