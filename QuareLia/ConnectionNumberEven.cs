using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// The stored value is an index and the displayed connection number is twice it. For example,
    /// _6 is 3 and 3*2 = 6, and _10 is 5.
    /// </summary>
    public enum ConnectionNumberEven
    {
        /// <summary>
        /// 0 (V or I out)
        /// </summary>
        [EnumDescription("0")]
        _0 = 0,
        /// <summary>
        /// 2
        /// </summary>
        [EnumDescription("2")]
        _2 = 1,
        /// <summary>
        /// 4
        /// </summary>
        [EnumDescription("4")]
        _4 = 2,
        /// <summary>
        /// 6
        /// </summary>
        [EnumDescription("6")]
        _6 = 3,
        /// <summary>
        /// 8
        /// </summary>
        [EnumDescription("8")]
        _8 = 4,
        /// <summary>
        /// 10
        /// </summary>
        [EnumDescription("10")]
        _10 = 5
    }
}
