/*
 * Sets the phase, frequency and amplitude state of a fragment's twelve channels, Va1 through Ib3,
 * to zero. One method clears the frequency, phase and amplitude double fields of every channel
 * directly. The other inspects a single Content and zeroes all twelve phase Contents when
 * frequency linking is on and that Content holds zero under a channel's frequency tag.
 */
using System;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        public void SetToZero_Amplitude_Phase_Frequency_Channels()
        {
            // Chained assignment runs right to left, so amplitude, then phase, then frequency get
            // 0; each line covers one channel.
            Va1FrequencyDoub = Va1PhaseDoub = Va1AmplitudeDoub = 0;
            Va2FrequencyDoub = Va2PhaseDoub = Va2AmplitudeDoub = 0;
            Va3FrequencyDoub = Va3PhaseDoub = Va3AmplitudeDoub = 0;
            Vb1FrequencyDoub = Vb1PhaseDoub = Vb1AmplitudeDoub = 0;
            Vb2FrequencyDoub = Vb2PhaseDoub = Vb2AmplitudeDoub = 0;
            Vb3FrequencyDoub = Vb3PhaseDoub = Vb3AmplitudeDoub = 0;
            Ia1FrequencyDoub = Ia1PhaseDoub = Ia1AmplitudeDoub = 0;
            Ia2FrequencyDoub = Ia2PhaseDoub = Ia2AmplitudeDoub = 0;
            Ia3FrequencyDoub = Ia3PhaseDoub = Ia3AmplitudeDoub = 0;
            Ib1FrequencyDoub = Ib1PhaseDoub = Ib1AmplitudeDoub = 0;
            Ib2FrequencyDoub = Ib2PhaseDoub = Ib2AmplitudeDoub = 0;
            Ib3FrequencyDoub = Ib3PhaseDoub = Ib3AmplitudeDoub = 0;
        }

        public void CheckWhenIsDCSetPhaseToZero(Content c)
        {
            // Nothing happens unless IsLinkFrequency is true, the value is exactly 0, and the tag
            // is non-null with a non-empty string.
            if (IsLinkFrequency && c.Value == 0 && c.Tag != null && !string.IsNullOrEmpty(c.Tag.ToString()))
            {
                // Matching is by tag string against all twelve frequency tags, so a zero arriving
                // on Vb2's frequency still zeroes every channel's phase.
                if (c.Tag.ToString() == Va1_Frequency.Tag.ToString() || c.Tag.ToString() == Va2_Frequency.Tag.ToString() || c.Tag.ToString() == Va3_Frequency.Tag.ToString()
                    || c.Tag.ToString() == Vb1_Frequency.Tag.ToString() || c.Tag.ToString() == Vb2_Frequency.Tag.ToString() || c.Tag.ToString() == Vb3_Frequency.Tag.ToString()
                    || c.Tag.ToString() == Ia1_Frequency.Tag.ToString() || c.Tag.ToString() == Ia2_Frequency.Tag.ToString() || c.Tag.ToString() == Ia3_Frequency.Tag.ToString()
                    || c.Tag.ToString() == Ib1_Frequency.Tag.ToString() || c.Tag.ToString() == Ib2_Frequency.Tag.ToString() || c.Tag.ToString() == Ib3_Frequency.Tag.ToString())
                {
                    // Phases are cleared through the phase Contents' Value, not the PhaseDoub
                    // fields the other method writes.
                    Va1_Phase.Value = 0;
                    Va2_Phase.Value = 0;
                    Va3_Phase.Value = 0;
                    Vb1_Phase.Value = 0;
                    Vb2_Phase.Value = 0;
                    Vb3_Phase.Value = 0;
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = 0;
                    Ia3_Phase.Value = 0;
                    Ib1_Phase.Value = 0;
                    Ib2_Phase.Value = 0;
                    Ib3_Phase.Value = 0;
                }
            }
        }
    }
}
