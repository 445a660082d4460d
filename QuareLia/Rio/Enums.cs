namespace QuareLia.Rio
{
    /// <summary>
    /// The numeric values are stored as ints in enumeration parameters and cast back, so
    /// renumbering or reordering members changes what saved settings mean.
    /// </summary>
    public enum MeterTypes
    {
        MULTIFUNCTION = 0,
        ACTIVE = 1,
        REACTIVE = 2,
        APPARENT = 3
    }

    /// <summary>
    /// EXPORTING is the default energy direction of a new meter block.
    /// </summary>
    public enum MeterEnergyDirection
    {
        /// <summary>
        /// Energy direction - Exporting.
        /// </summary>
        EXPORTING = 0,
        /// <summary>
        /// Energy direction - Importing.
        /// </summary>
        IMPORTING = 1,
    }

    public enum MeterPulseTypes
    {
        /// <summary>
        /// Pulse Type is Active High
        /// </summary>
        ACTIVE_HIGH = 0,
        /// <summary>
        /// Pulse Type is Active Low.
        /// </summary>
        ACTIVE_LOW = 1,
    }

    /// <summary>
    /// AVER_BILL and MAX_BILL are kept at 0 and 1 like the other enums, so their numbers stay
    /// fixed.
    /// </summary>
    public enum MeterMeasurementMethods
    {
        AVER_BILL = 0,
        MAX_BILL = 1,
    }

    public enum MeterExportingDirections
    {
        /// <summary>
        /// Exporting Direction is Positive
        /// </summary>
        POSITIVE = 0,
        /// <summary>
        /// Exporting Direction is Negative
        /// </summary>
        NEGATIVE = 1,
    }

    /// <summary>
    /// ALL is the default quadrant of a new meter block, and Q1_Q2 is value 0.
    /// </summary>
    public enum MeterQuadrantSelections
    {
        /// <summary>
        /// Quadrant Option
        /// </summary>
        Q1_Q2 = 0,
        /// <summary>
        /// Quadrant Option
        /// </summary>
        Q1 = 1,
        /// <summary>
        /// Quadrant Option
        /// </summary>
        Q3 = 2,
        /// <summary>
        /// Quadrant Option
        /// </summary>
        ALL = 3,
    }
}
