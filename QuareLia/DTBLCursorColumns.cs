/*
 * Twenty-nine column keys with no descriptions; colVisible, the last, is 28.
 */
namespace QuareLia
{
    public enum DTBLCursorColumns
    {
        colName,
        colTime,
        colSignal,
        colValue,
        colRMS,
        colPhase,
        colFrequency,
        colDC,
        /// <summary>
        /// Harmonic N amplitude is 6 + 2N and its phase is 7 + 2N, so harmonic 10 spans 26 and 27.
        /// </summary>
        colHarmonic1_Amplitude,
        colHarmonic1_Phase,
        colHarmonic2_Amplitude,
        colHarmonic2_Phase,
        colHarmonic3_Amplitude,
        colHarmonic3_Phase,
        colHarmonic4_Amplitude,
        colHarmonic4_Phase,
        colHarmonic5_Amplitude,
        colHarmonic5_Phase,
        colHarmonic6_Amplitude,
        colHarmonic6_Phase,
        colHarmonic7_Amplitude,
        colHarmonic7_Phase,
        colHarmonic8_Amplitude,
        colHarmonic8_Phase,
        colHarmonic9_Amplitude,
        colHarmonic9_Phase,
        colHarmonic10_Amplitude,
        colHarmonic10_Phase,
        colVisible
    }
}
