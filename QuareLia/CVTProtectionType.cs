using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// _3P is 0 and _6P is 1, shown as 3P and 6P.
    /// </summary>
    public enum CVTProtectionType
    {
        [EnumDescription("3P")]
        _3P = 0,
        [EnumDescription("6P")]
        _6P = 1,
    }
}
