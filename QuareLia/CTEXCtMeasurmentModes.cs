using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// LowCurrent and HighCurrent have labels at 0 and 1; Digital, V7_1_1 and e00_Shunt follow
    /// without labels as 2 to 4.
    /// </summary>
    public enum CTEXCtMeasurmentModes
    {
        [EnumDescription("Low Current")]
        LowCurrent = 0,
        [EnumDescription("High Current")]
        HighCurrent = 1,
        Digital,
        V7_1_1,
        e00_Shunt
    }
}
