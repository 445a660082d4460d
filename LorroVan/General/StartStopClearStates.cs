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
        /// Values count up from 0 in declaration order; the names are bit patterns, not the numeric
        /// values.
        /// </summary>
        _000,
        _001,
        _010,
        _100,
        _101,
        _110,
        _011
    }
}
