/*
 * Collects up to ten RMS, phase and frequency parts of one signal through Add and combines them
 * into final RMS, phase, frequency and nominal-frequency amplitude values.
 * ResetRMSPhaseFrequencyFinalValue empties the slots and the count, Add fills the slots in order,
 * and CalculateRMSPhaseFrequencyFinalValue reads only the filled ones. When every nonzero part
 * shares one frequency, the parts are summed as phasors. Otherwise each distinct frequency is
 * summed on its own, and the group results are added root-sum-square. The device's nominal
 * frequency from XRioData decides when AmplitudeHar1 is set.
 */
using System;
using System.Linq;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class SignalProperty : IDisposable
    {
        /// <summary>
        /// Number of slots filled by Add since the last reset; every loop in the calculation stops
        /// here.
        /// </summary>
        private int index;
        /// <summary>
        /// Frequencies already grouped during a mixed-frequency calculation; its 20 slots exceed
        /// the ten parts the constructor allocates.
        /// </summary>
        private double[] visitedFrequency;
        private int visitedIndex;
        /// <summary>
        /// Scratch state of the calculation, reset at its start: the flag turns false once two
        /// nonzero-RMS parts differ in frequency, and Frequency holds the common frequency, or
        /// double.MinValue while none has been seen.
        /// </summary>
        private bool IsValidFrequencyPhaseWhenFrequencyIsEqual = true;
        private double Frequency = double.MinValue;
        /// <summary>
        /// Phasor accumulator shared by every sum in the calculation and reset before each one.
        /// </summary>
        private Complex cmp = new Complex(0, 0);

        public SignalProperty(XRioDataContainer xrioData)
        {
            XRioData = xrioData;
            // Outputs start at 1e16, the same value the calculation writes for a phase or
            // frequency it can't settle; ResetRMSPhaseFrequencyFinalValue sets them to 0 instead.
            Value = 1e16;
            RMSFinal = 1e16;
            PhaseFinal = 1e16;
            FrequencyFinal = 1e16;

            RMSPhaseFrequency = new RMSPhaseFrequency[10];
            for (int i = 0; i < 10; i++)
            {
                RMSPhaseFrequency[i] = new RMSPhaseFrequency();
            }

            visitedFrequency = new double[20];

            index = 0;
        }

        public XRioDataContainer XRioData { get; set; }
        public double Value { get; set; }
        public double RMSFinal { get; set; }
        public double PhaseFinal { get; set; }
        public double AmplitudeHar1 { get; set; }
        public double FrequencyFinal { get; set; }

        public RMSPhaseFrequency[] RMSPhaseFrequency { get; set; }

        public void ResetRMSPhaseFrequencyFinalValue()
        {
            Value = 0;
            RMSFinal = 0;
            PhaseFinal = 0;
            AmplitudeHar1 = 0;
            FrequencyFinal = 0;

            // Zeroed slots keep the calculation's RMS sum over all slots limited to parts added
            // after the reset; freshly built slots hold 1e16 instead.
            for (int i = 0; i < RMSPhaseFrequency.Length; i++)
            {
                RMSPhaseFrequency[i].Reset();
            }

            index = 0;
        }

        public void CalculateRMSPhaseFrequencyFinalValue()
        {
            IsValidFrequencyPhaseWhenFrequencyIsEqual = true;
            Frequency = double.MinValue;
            // Only parts with nonzero RMS vote on the frequency, so a zero-amplitude part at
            // another frequency keeps the single-frequency path. For example, parts (RMS 2 at 50)
            // and (RMS 0 at 0) leave Frequency at 50 and the flag true.
            for (int i = 0; i < index; i++)
            {
                if (IsValidFrequencyPhaseWhenFrequencyIsEqual)
                {
                    if (RMSPhaseFrequency[i].RMS != 0)
                    {
                        if (RMSPhaseFrequency[i].Frequency != Frequency)
                        {
                            if (Frequency != double.MinValue)
                            {
                                IsValidFrequencyPhaseWhenFrequencyIsEqual = false;
                            }

                            Frequency = RMSPhaseFrequency[i].Frequency;
                        }
                    }
                }
            }

            // When no part had nonzero RMS, the first part's frequency is taken, but only if the
            // RMS sum over all slots, including those beyond index, is zero.
            if (Frequency == double.MinValue && RMSPhaseFrequency.Sum(r => Math.Abs(r.RMS)) == 0d && index >= 1)
            {
                Frequency = RMSPhaseFrequency[0].Frequency;
            }

            if (IsValidFrequencyPhaseWhenFrequencyIsEqual)
            {
                // Zero frequency and no chosen frequency both skip the phasor sum.
                if (Frequency != 0 && Frequency != double.MinValue)
                {
                    cmp.Reset();
                    for (int i = 0; i < index; i++)
                    {
                        cmp += new Complex(RMSPhaseFrequency[i].RMS, RMSPhaseFrequency[i].Phase, 0);
                    }

                    PhaseFinal = cmp.Angle;
                    RMSFinal = cmp.Magnitude;
                    FrequencyFinal = Frequency;
                }
                else
                {
                    // No phase is given for zero frequency; with no frequency chosen, phase
                    // becomes 0 as soon as any filled part has a nonzero frequency. The RMS values
                    // then add linearly: zero-frequency parts 2 and 3 give RMSFinal 5 with
                    // FrequencyFinal 1e16.
                    PhaseFinal = 1e16;
                    if (Frequency == double.MinValue)
                    {
                        for (int i = 0; i < index; i++)
                        {
                            if (RMSPhaseFrequency[i].Frequency != 0)
                            {
                                PhaseFinal = 0;
                                break;
                            }
                        }
                    }

                    FrequencyFinal = 1e16;
                    RMSFinal = 0;
                    for (int i = 0; i < index; i++)
                    {
                        RMSFinal += RMSPhaseFrequency[i].RMS;
                    }
                }

                // Exact double comparison; AmplitudeHar1 keeps its earlier value when
                // FrequencyFinal differs from the nominal frequency even slightly.
                if (FrequencyFinal == this.XRioData.XRio.Rio.Device.NominalValues.FNom)
                {
                    AmplitudeHar1 = RMSFinal;
                }
            }
            else
            {
                PhaseFinal = 1e16;
                FrequencyFinal = 1e16;
                AmplitudeHar1 = 1e16;
                RMSFinal = 0;
                visitedIndex = 0;
                // Every slot is overwritten so that frequencies grouped in an earlier call aren't
                // taken as visited.
                for (int j = 0; j < visitedFrequency.Length; j++)
                {
                    visitedFrequency[j] = 1.0000000000000002e16;
                }

                // Mixed frequencies: parts are grouped by frequency, starting from each
                // frequency's first occurrence. DC parts add linearly into one DC total, and that
                // total and each AC group's phasor magnitude are added root-sum-square. For example,
                // DC 3 plus one AC group of magnitude 4 gives 5.
                for (int i = 0; i < index; i++)
                {
                    if (!visitedFrequency.Contains(RMSPhaseFrequency[i].Frequency))
                    {
                        cmp.Reset();
                        double dcSum = 0;
                        for (int t = i; t < index; t++)
                        {
                            if (RMSPhaseFrequency[i].Frequency == RMSPhaseFrequency[t].Frequency)
                            {
                                if (RMSPhaseFrequency[i].Frequency != 0)
                                {
                                    cmp += new Complex(RMSPhaseFrequency[t].RMS, RMSPhaseFrequency[t].Phase, 0);
                                }
                                else
                                {
                                    dcSum += RMSPhaseFrequency[t].RMS;
                                }
                            }
                        }

                        if (RMSPhaseFrequency[i].Frequency != 0)
                        {
                            RMSFinal = Math.Sqrt(Math.Pow(RMSFinal, 2) + Math.Pow(cmp.Magnitude, 2));
                        }
                        else
                        {
                            RMSFinal = Math.Sqrt(Math.Pow(RMSFinal, 2) + Math.Pow(dcSum, 2));
                        }

                        visitedFrequency[visitedIndex] = RMSPhaseFrequency[i].Frequency;
                        visitedIndex++;
                        // AmplitudeHar1 takes the running root-sum-square, which includes groups
                        // visited before the nominal one: a zero-frequency group of 3 followed by
                        // a nominal group of 4 gives 5, while the nominal group first gives 4.
                        // PhaseFinal is that group's phasor angle.
                        if (RMSPhaseFrequency[i].Frequency == this.XRioData.XRio.Rio.Device.NominalValues.FNom)
                        {
                            AmplitudeHar1 = RMSFinal;
                            PhaseFinal = cmp.Angle;
                            FrequencyFinal = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the next slot and advances the count; more Add calls than RMSPhaseFrequency.Length
        /// between resets run past the array.
        /// </summary>
        public void Add(double rms, double phase, double frequency)
        {
            RMSPhaseFrequency[index].Add(rms, phase, frequency);
            index++;
        }

        /// <summary>
        /// Only drops the references; a later Add or calculation reaches a null array.
        /// </summary>
        public void Dispose()
        {
            RMSPhaseFrequency = null;
            XRioData = null;
        }
    }

    /// <summary>
    /// One part's RMS, phase and frequency; Add overwrites all three and Reset zeroes them.
    /// </summary>
    public class RMSPhaseFrequency
    {
        public RMSPhaseFrequency()
        {
            RMS = 1e16;
            Phase = 1e16;
            Frequency = 1e16;
        }

        public double RMS { get; set; }
        public double Phase { get; set; }
        public double Frequency { get; set; }

        public void Reset()
        {
            RMS = 0;
            Phase = 0;
            Frequency = 0;
        }

        public void Add(double rms, double phase, double frequency)
        {
            RMS = rms;
            Phase = phase;
            Frequency = frequency;
        }
    }
}
