using System;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// RIO conversion option types.
    /// </summary>
    public enum RioDataTypes
    {
        /// <summary>
        /// Data type is string.
        /// </summary>
        String,

        /// <summary>
        /// Data type is an RIO enumeration.
        /// </summary>
        Enumeration,

        /// <summary>
        /// Data type is Boolean.
        /// </summary>
        Boolean,

        /// <summary>
        /// Data type is integer.
        /// </summary>
        Integer,

        /// <summary>
        /// Data type is double.
        /// </summary>
        Real
    }

    /// <summary>
    /// RIO reference types.
    /// </summary>
    public enum RioReferenceTypes
    {
        /// <summary>
        /// Reference is a <see cref="RioParameter"/>.
        /// </summary>
        Param,

        /// <summary>
        /// Reference is an RIO enumeration.
        /// </summary>
        Enum
    }
}
