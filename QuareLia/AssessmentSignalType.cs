using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Part of a signal an assessment reads. The assessments store the description text.
    /// </summary>
    public enum AssessmentSignalType
    {
        None,
        [EnumDescription("Amplitude")]
        Amplitude,
        [EnumDescription("Phase")]
        Phase,
        [EnumDescription("Frequency")]
        Freq,
        [EnumDescription("Real")]
        Real,
        [EnumDescription("Imaginary")]
        Imaginary,
        ABS,
        Altitude,
        Avg,
        BoolFunction,
        CosAngle,
        DifferentialValue,
        Heading,
        Latitude,
        Longitude,
        SinAngle,
        Speed
    }
}
