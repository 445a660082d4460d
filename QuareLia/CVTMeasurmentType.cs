using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Each label gives the number the name spells with an underscore, so _02 shows as 0.2, while
    /// the values are 0 to 3.
    /// </summary>
    public enum CVTMeasurmentType
    {
        [EnumDescription("0.2")]
        _02 = 0,
        [EnumDescription("0.5")]
        _05 = 1,
        [EnumDescription("1")]
        _1 = 2,
        [EnumDescription("3")]
        _3 = 3,
    }
}
