using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Standard a CT test is assessed against.
    /// </summary>
    public enum AppliedStandards
    {
        [EnumDescription("IEC 60044-1")]
        IEC60044_1
    }
}
