using QuareLia.ComponentModel;

namespace QuareLia;
/// <summary>
/// Power factor signs: Ind is 1 and Cap is −1; the default value 0 matches neither.
/// </summary>
public enum TransducerPowerFactorSigns
    {
        [EnumDescription("Ind")]
        Ind = 1,
        [EnumDescription("Cap")]
        Cap = -1
    }
