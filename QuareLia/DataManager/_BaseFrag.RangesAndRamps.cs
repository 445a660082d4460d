/*
 * Sets the ranges, defaults and entry modes of a fragment's channel rows, and builds intermediate
 * ramp fragments. SetMinMAxOfContet derives amplitude, frequency and phase limits from Vmax, Imax,
 * each channel's current frequency, the fragment kind and the fault type. UpdateHardwareChange
 * refreshes row visibility and names, then resets every hidden analogue row to defaults. Before it
 * returns, it reapplies those limits, so defaults are written first and limits are derived from
 * them afterwards. CopyMidTable fills a fragment as Start plus a multiple of delta. SetRampType
 * stores the ramp type and pushes the matching IsRate flag onto each row listed in
 * UpdateRateTypeOfRows.
 */
using System;
using System.Collections.Generic;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        /// <summary>
        /// Chooses a phase row's format from its channel's frequency. Only a frequency exactly
        /// equal to 0 counts as DC, because this is an exact double comparison. A value such as
        /// 0.0001 or a negative frequency takes the angle branch.
        /// </summary>
        private void CheckForDC(Content c, double freq)
        {
            if (freq == 0)
                ChangeToFreq0(c);
            else
                ChangeToFraqNot0(c);
        }

        /// <summary>
        /// Non-DC phase rows are angles, allowed a full turn in either direction: -360 to 360.
        /// </summary>
        private static void ChangeToFraqNot0(Content c)
        {
            c.FormatType = FormatTypes.Angle;
            c.Min = -360;
            c.Max = 360;
        }

        /// <summary>
        /// DC phase rows switch to the Negative_Time format with a range of 0 to 100, replacing the
        /// ±360 angle range used for non-DC channels.
        /// </summary>
        private static void ChangeToFreq0(Content c)
        {
            c.FormatType = FormatTypes.Negative_Time;
            // Reassigns Value after the format has changed and before Min and Max are narrowed.
            // Keep this order if the Value setter depends on the format or on the current range.
            c.Value = c.Value;
            c.Min = 0;
            c.Max = 100;
        }

        /// <summary>
        /// Recomputes the limits of the channel, sequence, fault and test rows. It reads each
        /// channel's current frequency Value, so call it again after frequencies change.
        /// UpdateHardwareChange does this after writing its defaults.
        /// </summary>
        public void SetMinMAxOfContet()
        {
            // Voltage amplitude limits widen by √2 at DC only. For example, with Vmax = 300, a 0
            // Hz channel gets ±424.26 and any other frequency gets ±300. Each Min is always the
            // negative of its Max.
            Va1_Amplitude.Max = Va1_Frequency.Value == 0 ? Constants.Sqrt2 * Vmax : Vmax;
            Va1_Amplitude.Min = -Va1_Amplitude.Max;
            Va2_Amplitude.Max = Va2_Frequency.Value == 0 ? Constants.Sqrt2 * Vmax : Vmax;
            Va2_Amplitude.Min = -Va2_Amplitude.Max;
            Va3_Amplitude.Max = Va3_Frequency.Value == 0 ? Constants.Sqrt2 * Vmax : Vmax;
            Va3_Amplitude.Min = -Va3_Amplitude.Max;
            Vb1_Amplitude.Max = Vb1_Frequency.Value == 0 ? Constants.Sqrt2 * Vmax : Vmax;
            Vb1_Amplitude.Min = -Vb1_Amplitude.Max;
            Vb2_Amplitude.Max = Vb2_Frequency.Value == 0 ? Constants.Sqrt2 * Vmax : Vmax;
            Vb2_Amplitude.Min = -Vb2_Amplitude.Max;
            Vb3_Amplitude.Max = Vb3_Frequency.Value == 0 ? Constants.Sqrt2 * Vmax : Vmax;
            Vb3_Amplitude.Min = -Vb3_Amplitude.Max;
            // Current amplitude limits are ±Imax whatever the frequency. The √2 DC widening
            // applies to the voltage channels only.
            Ia1_Amplitude.Max = Imax;
            Ia1_Amplitude.Min = -Imax;
            Ia2_Amplitude.Max = Imax;
            Ia2_Amplitude.Min = -Imax;
            Ia3_Amplitude.Max = Imax;
            Ia3_Amplitude.Min = -Imax;
            Ib1_Amplitude.Max = Imax;
            Ib1_Amplitude.Min = -Imax;
            Ib2_Amplitude.Max = Imax;
            Ib2_Amplitude.Min = -Imax;
            Ib3_Amplitude.Max = Imax;
            Ib3_Amplitude.Min = -Imax;

            // Only Min is set here; each Max is kept as it is. In ramp or quick mid fragments the
            // range becomes symmetric, so a Max of 1000 gives a Min of -1000 and negative
            // frequencies are accepted. Other fragments start at 0.
            Va1_Frequency.Min = IsRampOrQuickMidFrag ? -Va1_Frequency.Max : 0;
            Va2_Frequency.Min = IsRampOrQuickMidFrag ? -Va2_Frequency.Max : 0;
            Va3_Frequency.Min = IsRampOrQuickMidFrag ? -Va3_Frequency.Max : 0;
            Vb1_Frequency.Min = IsRampOrQuickMidFrag ? -Vb1_Frequency.Max : 0;
            Vb2_Frequency.Min = IsRampOrQuickMidFrag ? -Vb2_Frequency.Max : 0;
            Vb3_Frequency.Min = IsRampOrQuickMidFrag ? -Vb3_Frequency.Max : 0;
            Ia1_Frequency.Min = IsRampOrQuickMidFrag ? -Ia1_Frequency.Max : 0;
            Ia2_Frequency.Min = IsRampOrQuickMidFrag ? -Ia2_Frequency.Max : 0;
            Ia3_Frequency.Min = IsRampOrQuickMidFrag ? -Ia3_Frequency.Max : 0;
            Ib1_Frequency.Min = IsRampOrQuickMidFrag ? -Ib1_Frequency.Max : 0;
            Ib2_Frequency.Min = IsRampOrQuickMidFrag ? -Ib2_Frequency.Max : 0;
            Ib3_Frequency.Min = IsRampOrQuickMidFrag ? -Ib3_Frequency.Max : 0;

            // Phase formats follow DC/non-DC only outside ramp or quick mid fragments. In those
            // fragments the phase rows keep whatever format and range they already had.
            if (!IsRampOrQuickMidFrag)
            {
                CheckForDC(Va1_Phase, Va1_Frequency.Value);
                CheckForDC(Va2_Phase, Va2_Frequency.Value);
                CheckForDC(Va3_Phase, Va3_Frequency.Value);
                CheckForDC(Vb1_Phase, Vb1_Frequency.Value);
                CheckForDC(Vb2_Phase, Vb2_Frequency.Value);
                CheckForDC(Vb3_Phase, Vb3_Frequency.Value);
                CheckForDC(Ia1_Phase, Ia1_Frequency.Value);
                CheckForDC(Ia2_Phase, Ia2_Frequency.Value);
                CheckForDC(Ia3_Phase, Ia3_Frequency.Value);
                CheckForDC(Ib1_Phase, Ib1_Frequency.Value);
                CheckForDC(Ib2_Phase, Ib2_Frequency.Value);
                CheckForDC(Ib3_Phase, Ib3_Frequency.Value);
            }

            // V12 is allowed √3 times Vmax. With Vmax = 300 that gives ±519.62.
            V12_Amplitude.Max = Vmax * Constants.Sqrt3;
            V12_Amplitude.Min = -Vmax * Constants.Sqrt3;

            // The V0, V1 and V2 rows are all limited to ±Vmax.
            V0_Amplitude.Max = Vmax;
            V0_Amplitude.Min = -Vmax;

            V1_Amplitude.Max = Vmax;
            V1_Amplitude.Min = -Vmax;

            V2_Amplitude.Max = Vmax;
            V2_Amplitude.Min = -Vmax;

            // FaultType is cast to FaultTypesx. The three single-phase-to-earth types and L1L2L3
            // limit the fault voltage to ±Vmax. Every other value, including ones outside the
            // listed cases, gets ±√3·Vmax.
            var faultType = ((FaultTypesx)FaultType);
            if (faultType == FaultTypesx.L1E || faultType == FaultTypesx.L2E || faultType == FaultTypesx.L3E || faultType == FaultTypesx.L1L2L3)
            {
                VFault_Amplitude.Max = Vmax;
                VFault_Amplitude.Min = -Vmax;
                // VTest gets the same 0 to √3·Vmax range in both branches, so only VFault depends
                // on the fault type.
                VTest.Max = Vmax * Constants.Sqrt3;
                VTest.Min = 0;
            }
            else
            {
                VFault_Amplitude.Max = Vmax * Constants.Sqrt3;
                VFault_Amplitude.Min = -Vmax * Constants.Sqrt3;
                VTest.Max = Vmax * Constants.Sqrt3;
                VTest.Min = 0;
            }
            // The fault current is symmetric in ±Imax, while the test current ITest starts at 0
            // and cannot be negative.
            IFault_Amplitude.Max = Imax;
            IFault_Amplitude.Min = -Imax;

            ITest.Max = Imax;
            ITest.Min = 0;

        }

        /// <summary>
        /// Brings the rows in line with the current hardware. The visibility, channel-name and
        /// linked-frequency updates run even when HardwareData is null. After that, a null
        /// HardwareData returns early and skips the resets, the limit recalculation and
        /// UpdateValue.
        /// </summary>
        public void UpdateHardwareChange()
        {
            UpdateRowVisiblity();
            UpdateChannelName();
            UpdateFreqForIsLinkFrequency();
            if (HardwareData == null) return;
            // Entries 0 to 11 map in order to Va1–Va3, Vb1–Vb3, Ia1–Ia3 and Ib1–Ib3, so
            // AnalogeRowVisibility needs at least 12 entries.
            var rowVisiblity = HardwareData.AnalogeRowVisibility;
            // For a hidden row, the amplitude, phase and frequency each have their link removed
            // before a default is written. In ramp or quick mid fragments every default is 0.
            // Otherwise a voltage row gets Vnom, 0° and Fnom.
            if (!rowVisiblity[0])
            {
                Va1_Amplitude.RemoveLink();
                Va1_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Vnom;
                Va1_Phase.RemoveLink();
                Va1_Phase.Value = IsRampOrQuickMidFrag ? 0 : 0;
                Va1_Frequency.RemoveLink();
                Va1_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[1])
            {
                Va2_Amplitude.RemoveLink();
                Va2_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Vnom;
                Va2_Phase.RemoveLink();
                // Outside ramp or quick mid fragments, the second channel of each group defaults
                // to -120° and the third to 120°. Together with 0° on the first, this gives a
                // balanced three-phase set.
                Va2_Phase.Value = IsRampOrQuickMidFrag ? 0 : -120;
                Va2_Frequency.RemoveLink();
                Va2_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[2])
            {
                Va3_Amplitude.RemoveLink();
                Va3_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Vnom;
                Va3_Phase.RemoveLink();
                Va3_Phase.Value = IsRampOrQuickMidFrag ? 0 : 120;
                Va3_Frequency.RemoveLink();
                Va3_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[3])
            {
                Vb1_Amplitude.RemoveLink();
                Vb1_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Vnom;
                Vb1_Phase.RemoveLink();
                Vb1_Phase.Value = IsRampOrQuickMidFrag ? 0 : 0;
                Vb1_Frequency.RemoveLink();
                Vb1_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[4])
            {
                Vb2_Amplitude.RemoveLink();
                Vb2_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Vnom;
                Vb2_Phase.RemoveLink();
                Vb2_Phase.Value = IsRampOrQuickMidFrag ? 0 : -120;
                Vb2_Frequency.RemoveLink();
                Vb2_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[5])
            {
                Vb3_Amplitude.RemoveLink();
                Vb3_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Vnom;
                Vb3_Phase.RemoveLink();
                Vb3_Phase.Value = IsRampOrQuickMidFrag ? 0 : 120;
                Vb3_Frequency.RemoveLink();
                Vb3_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[6])
            {
                Ia1_Amplitude.RemoveLink();
                // Current rows follow the same pattern as the voltage rows but default to Inom
                // instead of Vnom.
                Ia1_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Inom;
                Ia1_Phase.RemoveLink();
                Ia1_Phase.Value = IsRampOrQuickMidFrag ? 0 : 0;
                Ia1_Frequency.RemoveLink();
                Ia1_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[7])
            {
                Ia2_Amplitude.RemoveLink();
                Ia2_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Inom;
                Ia2_Phase.RemoveLink();
                Ia2_Phase.Value = IsRampOrQuickMidFrag ? 0 : -120;
                Ia2_Frequency.RemoveLink();
                Ia2_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[8])
            {
                Ia3_Amplitude.RemoveLink();
                Ia3_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Inom;
                Ia3_Phase.RemoveLink();
                Ia3_Phase.Value = IsRampOrQuickMidFrag ? 0 : 120;
                Ia3_Frequency.RemoveLink();
                Ia3_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[9])
            {
                Ib1_Amplitude.RemoveLink();
                Ib1_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Inom;
                Ib1_Phase.RemoveLink();
                Ib1_Phase.Value = IsRampOrQuickMidFrag ? 0 : 0;
                Ib1_Frequency.RemoveLink();
                Ib1_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[10])
            {
                Ib2_Amplitude.RemoveLink();
                Ib2_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Inom;
                Ib2_Phase.RemoveLink();
                Ib2_Phase.Value = IsRampOrQuickMidFrag ? 0 : -120;
                Ib2_Frequency.RemoveLink();
                Ib2_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            if (!rowVisiblity[11])
            {
                Ib3_Amplitude.RemoveLink();
                Ib3_Amplitude.Value = IsRampOrQuickMidFrag ? 0 : Inom;
                Ib3_Phase.RemoveLink();
                Ib3_Phase.Value = IsRampOrQuickMidFrag ? 0 : 120;
                Ib3_Frequency.RemoveLink();
                Ib3_Frequency.Value = IsRampOrQuickMidFrag ? 0 : Fnom;
            }
            // Limits are recomputed only after the defaults are written. This way the DC-dependent
            // voltage limits and phase formats see the reset frequencies: Fnom, or 0 in ramp or
            // quick mid fragments.
            SetMinMAxOfContet();
            // The final UpdateValue call runs only for fragments that are neither ramp nor quick
            // mid.
            if (!IsRampOrQuickMidFrag)
                UpdateValue(null, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);

        }



        /// <summary>
        /// Writes step numberOfDt of a linear ramp into this fragment. Each amplitude, phase and
        /// frequency of the twelve channels is set to Start + numberOfDt × delta. For example,
        /// Start amplitude 100, delta 2.5 and numberOfDt 4 give 110, and numberOfDt 0 reproduces
        /// Start. Only these 36 Doub values are written, and no limits are applied. Start and delta
        /// must both be non-null.
        /// </summary>
        public void CopyMidTable(_BaseFrag Start, _BaseFrag delta, int numberOfDt)
        {
            Va1AmplitudeDoub = Start.Va1AmplitudeDoub + numberOfDt * delta.Va1AmplitudeDoub;
            Va2AmplitudeDoub = Start.Va2AmplitudeDoub + numberOfDt * delta.Va2AmplitudeDoub;
            Va3AmplitudeDoub = Start.Va3AmplitudeDoub + numberOfDt * delta.Va3AmplitudeDoub;
            Vb1AmplitudeDoub = Start.Vb1AmplitudeDoub + numberOfDt * delta.Vb1AmplitudeDoub;
            Vb2AmplitudeDoub = Start.Vb2AmplitudeDoub + numberOfDt * delta.Vb2AmplitudeDoub;
            Vb3AmplitudeDoub = Start.Vb3AmplitudeDoub + numberOfDt * delta.Vb3AmplitudeDoub;

            Ia1AmplitudeDoub = Start.Ia1AmplitudeDoub + numberOfDt * delta.Ia1AmplitudeDoub;
            Ia2AmplitudeDoub = Start.Ia2AmplitudeDoub + numberOfDt * delta.Ia2AmplitudeDoub;
            Ia3AmplitudeDoub = Start.Ia3AmplitudeDoub + numberOfDt * delta.Ia3AmplitudeDoub;
            Ib1AmplitudeDoub = Start.Ib1AmplitudeDoub + numberOfDt * delta.Ib1AmplitudeDoub;
            Ib2AmplitudeDoub = Start.Ib2AmplitudeDoub + numberOfDt * delta.Ib2AmplitudeDoub;
            Ib3AmplitudeDoub = Start.Ib3AmplitudeDoub + numberOfDt * delta.Ib3AmplitudeDoub;

            // Phases are neither wrapped nor clamped. For example, Start 350, delta 10 and
            // numberOfDt 3 give 380.
            Va1PhaseDoub = Start.Va1PhaseDoub + numberOfDt * delta.Va1PhaseDoub;
            Va2PhaseDoub = Start.Va2PhaseDoub + numberOfDt * delta.Va2PhaseDoub;
            Va3PhaseDoub = Start.Va3PhaseDoub + numberOfDt * delta.Va3PhaseDoub;
            Vb1PhaseDoub = Start.Vb1PhaseDoub + numberOfDt * delta.Vb1PhaseDoub;
            Vb2PhaseDoub = Start.Vb2PhaseDoub + numberOfDt * delta.Vb2PhaseDoub;
            Vb3PhaseDoub = Start.Vb3PhaseDoub + numberOfDt * delta.Vb3PhaseDoub;

            Ia1PhaseDoub = Start.Ia1PhaseDoub + numberOfDt * delta.Ia1PhaseDoub;
            Ia2PhaseDoub = Start.Ia2PhaseDoub + numberOfDt * delta.Ia2PhaseDoub;
            Ia3PhaseDoub = Start.Ia3PhaseDoub + numberOfDt * delta.Ia3PhaseDoub;
            Ib1PhaseDoub = Start.Ib1PhaseDoub + numberOfDt * delta.Ib1PhaseDoub;
            Ib2PhaseDoub = Start.Ib2PhaseDoub + numberOfDt * delta.Ib2PhaseDoub;
            Ib3PhaseDoub = Start.Ib3PhaseDoub + numberOfDt * delta.Ib3PhaseDoub;

            // A negative delta frequency can carry the result below zero. Ramp or quick mid
            // fragments allow this through their symmetric frequency Min.
            Va1FrequencyDoub = Start.Va1FrequencyDoub + numberOfDt * delta.Va1FrequencyDoub;
            Va2FrequencyDoub = Start.Va2FrequencyDoub + numberOfDt * delta.Va2FrequencyDoub;
            Va3FrequencyDoub = Start.Va3FrequencyDoub + numberOfDt * delta.Va3FrequencyDoub;
            Vb1FrequencyDoub = Start.Vb1FrequencyDoub + numberOfDt * delta.Vb1FrequencyDoub;
            Vb2FrequencyDoub = Start.Vb2FrequencyDoub + numberOfDt * delta.Vb2FrequencyDoub;
            Vb3FrequencyDoub = Start.Vb3FrequencyDoub + numberOfDt * delta.Vb3FrequencyDoub;

            Ia1FrequencyDoub = Start.Ia1FrequencyDoub + numberOfDt * delta.Ia1FrequencyDoub;
            Ia2FrequencyDoub = Start.Ia2FrequencyDoub + numberOfDt * delta.Ia2FrequencyDoub;
            Ia3FrequencyDoub = Start.Ia3FrequencyDoub + numberOfDt * delta.Ia3FrequencyDoub;
            Ib1FrequencyDoub = Start.Ib1FrequencyDoub + numberOfDt * delta.Ib1FrequencyDoub;
            Ib2FrequencyDoub = Start.Ib2FrequencyDoub + numberOfDt * delta.Ib2FrequencyDoub;
            Ib3FrequencyDoub = Start.Ib3FrequencyDoub + numberOfDt * delta.Ib3FrequencyDoub;

        }

        /// <summary>
        /// Setting RampType through this method keeps the rows' IsRate flags in step. Assigning
        /// RampType elsewhere leaves the rows unchanged until UpdateRateTypeOfRows runs.
        /// </summary>
        public void SetRampType(RampTypes rampType)
        {
            RampType = rampType;
            UpdateRateTypeOfRows();
        }

        /// <summary>
        /// Sets IsRate to true on each listed row when RampType is RateValue, and to false for any
        /// other ramp type. It covers the channel rows (including Harmonic1), the sequence, power,
        /// fault, test and transducer rows. Rows not listed here keep their previous flag.
        /// </summary>
        public void UpdateRateTypeOfRows()
        {
            Va1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Va1_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Va1_Phase.IsRate = RampType == RampTypes.RateValue;
            Va1_Frequency.IsRate = RampType == RampTypes.RateValue;
            Va2_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Va2_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Va2_Phase.IsRate = RampType == RampTypes.RateValue;
            Va2_Frequency.IsRate = RampType == RampTypes.RateValue;
            Va3_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Va3_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Va3_Phase.IsRate = RampType == RampTypes.RateValue;
            Va3_Frequency.IsRate = RampType == RampTypes.RateValue;
            Vb1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Vb1_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Vb1_Phase.IsRate = RampType == RampTypes.RateValue;
            Vb1_Frequency.IsRate = RampType == RampTypes.RateValue;
            Vb2_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Vb2_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Vb2_Phase.IsRate = RampType == RampTypes.RateValue;
            Vb2_Frequency.IsRate = RampType == RampTypes.RateValue;
            Vb3_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Vb3_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Vb3_Phase.IsRate = RampType == RampTypes.RateValue;
            Vb3_Frequency.IsRate = RampType == RampTypes.RateValue;
            Ia1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Ia1_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Ia1_Phase.IsRate = RampType == RampTypes.RateValue;
            Ia1_Frequency.IsRate = RampType == RampTypes.RateValue;
            Ia2_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Ia2_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Ia2_Phase.IsRate = RampType == RampTypes.RateValue;
            Ia2_Frequency.IsRate = RampType == RampTypes.RateValue;
            Ia3_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Ia3_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Ia3_Phase.IsRate = RampType == RampTypes.RateValue;
            Ia3_Frequency.IsRate = RampType == RampTypes.RateValue;
            Ib1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Ib1_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Ib1_Phase.IsRate = RampType == RampTypes.RateValue;
            Ib1_Frequency.IsRate = RampType == RampTypes.RateValue;
            Ib2_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Ib2_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Ib2_Phase.IsRate = RampType == RampTypes.RateValue;
            Ib2_Frequency.IsRate = RampType == RampTypes.RateValue;
            Ib3_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Ib3_Harmonic1.IsRate = RampType == RampTypes.RateValue;
            Ib3_Phase.IsRate = RampType == RampTypes.RateValue;
            Ib3_Frequency.IsRate = RampType == RampTypes.RateValue;
            // The sequence-component, power and impedance rows are switched the same way as the
            // channel rows.
            V0_Amplitude.IsRate = RampType == RampTypes.RateValue;
            V0_Phase.IsRate = RampType == RampTypes.RateValue;
            V1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            V1_Phase.IsRate = RampType == RampTypes.RateValue;
            V2_Amplitude.IsRate = RampType == RampTypes.RateValue;
            V2_Phase.IsRate = RampType == RampTypes.RateValue;
            V12_Amplitude.IsRate = RampType == RampTypes.RateValue;
            V12_Phase.IsRate = RampType == RampTypes.RateValue;
            I0_Amplitude.IsRate = RampType == RampTypes.RateValue;
            I0_Phase.IsRate = RampType == RampTypes.RateValue;
            I1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            I1_Phase.IsRate = RampType == RampTypes.RateValue;
            I2_Amplitude.IsRate = RampType == RampTypes.RateValue;
            I2_Phase.IsRate = RampType == RampTypes.RateValue;
            Temp_I2PerI1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Temp_I2PerI1_Phase.IsRate = RampType == RampTypes.RateValue;
            S1_Amplitude.IsRate = RampType == RampTypes.RateValue;
            S1_Phase.IsRate = RampType == RampTypes.RateValue;
            S2_Amplitude.IsRate = RampType == RampTypes.RateValue;
            S2_Phase.IsRate = RampType == RampTypes.RateValue;
            S3_Amplitude.IsRate = RampType == RampTypes.RateValue;
            S3_Phase.IsRate = RampType == RampTypes.RateValue;
            S1_Real.IsRate = RampType == RampTypes.RateValue;
            S1_Image.IsRate = RampType == RampTypes.RateValue;
            S2_Real.IsRate = RampType == RampTypes.RateValue;
            S2_Image.IsRate = RampType == RampTypes.RateValue;
            S3_Real.IsRate = RampType == RampTypes.RateValue;
            S3_Image.IsRate = RampType == RampTypes.RateValue;
            Sv_Amplitude.IsRate = RampType == RampTypes.RateValue;
            Sv_Phase.IsRate = RampType == RampTypes.RateValue;
            Sv_Real.IsRate = RampType == RampTypes.RateValue;
            Sv_Image.IsRate = RampType == RampTypes.RateValue;
            VFault_Amplitude.IsRate = RampType == RampTypes.RateValue;
            VFault_Phase.IsRate = RampType == RampTypes.RateValue;
            IFault_Amplitude.IsRate = RampType == RampTypes.RateValue;
            IFault_Phase.IsRate = RampType == RampTypes.RateValue;
            ZFault_Amplitude.IsRate = RampType == RampTypes.RateValue;
            ZFault_Phase.IsRate = RampType == RampTypes.RateValue;
            ZFault_Real.IsRate = RampType == RampTypes.RateValue;
            ZFault_Image.IsRate = RampType == RampTypes.RateValue;
            // The test, bias, differential, VI-starting and transducer rows follow the same single
            // RampType check.
            ITest.IsRate = RampType == RampTypes.RateValue;
            VTest.IsRate = RampType == RampTypes.RateValue;
            SIR.IsRate = RampType == RampTypes.RateValue;
            ITestOvercurrent.IsRate = RampType == RampTypes.RateValue;
            DirectionalAngle.IsRate = RampType == RampTypes.RateValue;
            VoltageOvercurrent.IsRate = RampType == RampTypes.RateValue;
            IBias.IsRate = RampType == RampTypes.RateValue;
            Idiff.IsRate = RampType == RampTypes.RateValue;
            Voltage_VIStarting.IsRate = RampType == RampTypes.RateValue;
            Current_VIStarting.IsRate = RampType == RampTypes.RateValue;
            Phi_VIStarting.IsRate = RampType == RampTypes.RateValue;
            InputValue_Transducer.IsRate = RampType == RampTypes.RateValue;
            OutputValue_Transducer.IsRate = RampType == RampTypes.RateValue;
        }

        /// <summary>
        /// Collects link references by passing this fragment, an empty string and null to
        /// Utilities.LinkToXRioReport. The results are copied into a new list, which enumerates
        /// them once before returning.
        /// </summary>
        internal IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            var list = new List<LinkToXRioReport>();
            list.AddRange(Utilities.LinkToXRioReport(this, "", null));
            return list;
        }

        /// <summary>
        /// Clone delegates to the _BaseFrag copy constructor, so how deep the copy goes depends on
        /// that constructor.
        /// </summary>
        public object Clone()
        {
            return new _BaseFrag(this);
        }
    }
}
