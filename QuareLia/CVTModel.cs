using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// VT (0) and CVT (1) are labeled; _1050 and _35450 are 2 and 3, not the numbers in their
    /// names.
    /// </summary>
    public enum CVTModel
    {
        [EnumDescription("VT")]
        VT = 0,
        [EnumDescription("CVT/CCVT")]
        CVT = 1,
        _1050,
        _35450
    }
}
