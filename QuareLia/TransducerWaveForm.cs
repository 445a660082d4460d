/*
 * Transducer waveform kinds, with plain sine as 0 and the default.
 */
namespace QuareLia;
public enum TransducerWaveForm
    {
        Sin = 0,
        SinPlusPercentOfHamonicNo = 1,
        SinPlusPercentOfDC = 2
    }
