using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// No member has an explicit value, so Protection is 0 and IEC is 5; only the first three have
    /// labels.
    /// </summary>
    public enum CVTRatioAssessment
    {
        [EnumDescription("Protection")]
        Protection,
        [EnumDescription("Measurning")]
        Measurning,
        [EnumDescription("Pro. / Meas.")]
        PM,
        AvgTest,
        FullTest,
        IEC
    }
}
