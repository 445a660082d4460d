using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// Recognized transducer functions.
    /// </summary>
    public enum TransducerFunctionTypes
    {
        /// <summary>
        /// Active Power
        /// </summary>
        [EnumDescription("Active Power")]
        ACT_PWR,

        /// <summary>
        /// Reactive Power
        /// </summary>
        [EnumDescription("Reactive Power")]
        REACT_PWR,

        /// <summary>
        /// Apparent Power
        /// </summary>
        [EnumDescription("Apparent Power")]
        APP_PWR,

        /// <summary>
        /// Frequency
        /// </summary>
        [EnumDescription("Frequency")]
        FREQUENCY,

        /// <summary>
        /// Current
        /// </summary>
        [EnumDescription("Current")]
        AC_CURRENT,

        /// <summary>
        /// Voltage
        /// </summary>
        [EnumDescription("Voltage")]
        AC_VOLTAGE,

        /// <summary>
        /// Power Factor
        /// </summary>
        [EnumDescription("Power Factor")]
        PWR_FACTOR,

        /// <summary>
        /// LF[(1 - P / S) * sgn Q]
        /// </summary>
        [EnumDescription("LF[(1 - P / S) * sgn Q]")]
        LF_TRDCR,

        /// <summary>
        /// Phase[V - V]
        /// </summary>
        [EnumDescription("Phase[V - V]")]
        VV_PHASE,

        /// <summary>
        /// Phase[V - I]
        /// </summary>
        [EnumDescription("Phase[V - I]")]
        VI_PHASE,

        /// <summary>
        /// Phase[I - I]
        /// </summary>
        [EnumDescription("Phase[I - I]")]
        II_PHASE,

        /// <summary>
        /// Signed Avg.I
        /// </summary>
        [EnumDescription("Signed Avg.I")]
        I_AVG_SIGNED,

        /// <summary>
        /// DC Current
        /// </summary>
        [EnumDescription("DC Current")]
        DC_CURRENT,

        /// <summary>
        /// DC Voltage
        /// </summary>
        [EnumDescription("DC Voltage")]
        DC_VOLTAGE,
        
        /// <summary>
        /// DC Power
        /// </summary>
        [EnumDescription("DC Power")]
        DC_PWR,

        /// <summary>
        /// L-L Voltage
        /// </summary>
        [EnumDescription("L-L Voltage")]
        LL_VOLTAGE
    }
}
