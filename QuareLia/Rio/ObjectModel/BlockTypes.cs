namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// Block types.
    /// </summary>
    public enum BlockTypes
    {
        /// <summary>
        /// Indicates a generic block was loaded.
        /// </summary>
        Block,

        /// <summary>
        /// Indicates an XRIOBlock was loaded.
        /// </summary>
        XRIOBlock,

        /// <summary>
        /// Indicates an RIOBlock was loaded.
        /// </summary>
        RIOBlock,

        /// <summary>
        /// Indicates a custom block was loaded.
        /// </summary>
        CustomBlock,

        /// <summary>
        /// Indicates a parameter was loaded.
        /// </summary>
        Parameter,
        /// <summary>
        /// Marks a converter as the loaded item; it has no summary of its own.
        /// </summary>
        RioConverter
    }
}
