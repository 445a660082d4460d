namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// Element enabled types.
    /// </summary>
    public enum EnabledTypes
    {
        /// <summary>
        /// Indicates the block is enabled.
        /// </summary>
        Yes,

        /// <summary>
        /// Indicates the block is not enabled.
        /// </summary>
        No,

        /// <summary>
        /// Indicates the block is enabled by a given formula.
        /// </summary>
        Formula
    }
}
