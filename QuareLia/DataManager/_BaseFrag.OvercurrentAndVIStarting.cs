/*
 * Fills a fragment's three voltage and three current channels with amplitudes and phase angles in
 * degrees. The values are either computed for an overcurrent test or a V/I starting test, or
 * copied from a transducer test point. Both calculations first clear the currents and lay down a
 * voltage set at Vnom with phases 0, -120 and 120 (zero amplitude in the overcurrent case when
 * voltage is disabled). They then overwrite only the channels that FaultType involves, so a fault
 * type with no case leaves zero current. CalculateOvercurrentFromFrag makes two passes over
 * FaultType: the first sets current amplitudes from ITestOvercurrent, the second sets current
 * angles from DirectionalAngle and faulted voltages from VoltageOvercurrent. LoadAndUpdateValue
 * copies a point's phasors, frequency and powers into the same fields, calls UpdateValue, and then
 * passes the fragment to the point's LoadDetails.
 */
using QuareLia.Arithmetic;
using System;
    
namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {

        /// <summary>
        /// Recomputes from scratch on each call: all six amplitudes and six phases are written
        /// before the switches run, while the frequency fields are never touched here.
        /// </summary>
        public void CalculateOvercurrentFromFrag()
        {
            // Clearing matters because the first pass writes only the phases a fault type uses;
            // for L1E, for example, Ia2 and Ia3 stay at zero amplitude.
            Ia1_Amplitude.Value = 0;
            Ia2_Amplitude.Value = 0;
            Ia3_Amplitude.Value = 0;
            Ia1_Phase.Value = 0;
            Ia3_Phase.Value = 0;
            Ia2_Phase.Value = 0;
            // First pass sets current amplitudes from ITestOvercurrent: the full value on each
            // faulted phase for earth and phase-to-phase faults, and on all three phases for
            // L1L2L3 and I2.
            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value;
                    Ia1_Phase.Value = 0;
                    break;
                case FaultTypesx.L2E:
                    Ia2_Amplitude.Value = ITestOvercurrent.Value;
                    Ia2_Phase.Value = 180;
                    break;
                case FaultTypesx.L3E:
                    Ia3_Amplitude.Value = ITestOvercurrent.Value;
                    Ia3_Phase.Value = 180;
                    break;
                case FaultTypesx.L1L2:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value;
                    Ia2_Amplitude.Value = ITestOvercurrent.Value;
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = 180;
                    break;
                case FaultTypesx.L2L3:
                    Ia2_Amplitude.Value = ITestOvercurrent.Value;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value;
                    Ia2_Phase.Value = 0;
                    Ia3_Phase.Value = 180;
                    break;
                case FaultTypesx.L3L1:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value;
                    Ia1_Phase.Value = 0;
                    Ia3_Phase.Value = 180;
                    break;
                case FaultTypesx.L1L2L3:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value;
                    Ia2_Amplitude.Value = ITestOvercurrent.Value;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value;
                    Ia1_Phase.Value = -60;
                    Ia2_Phase.Value = 180;
                    Ia3_Phase.Value = 60;
                    break;
                // For L1, L2 and L3 the named phase gets the full current and the other two get
                // half; ITestOvercurrent = 2 gives 2 on the named phase and 1 on each other. The
                // second pass puts both halves 180° from the full one, so the three currents sum
                // to zero.
                case FaultTypesx.L1:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value;
                    Ia2_Amplitude.Value = ITestOvercurrent.Value / 2;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value / 2;
                    Ia1_Phase.Value = 0;
                    Ia3_Phase.Value = -120;
                    Ia2_Phase.Value = 120;
                    break;
                case FaultTypesx.L2:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value / 2;
                    Ia2_Amplitude.Value = ITestOvercurrent.Value;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value / 2;
                    Ia1_Phase.Value = 0;
                    Ia3_Phase.Value = -120;
                    Ia2_Phase.Value = 120;
                    break;
                case FaultTypesx.L3:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value / 2;
                    Ia2_Amplitude.Value = ITestOvercurrent.Value / 2;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value;
                    Ia1_Phase.Value = 0;
                    Ia3_Phase.Value = -120;
                    Ia2_Phase.Value = 120;
                    break;
                case FaultTypesx.I2:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value;
                    Ia2_Amplitude.Value = ITestOvercurrent.Value;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value;
                    Ia1_Phase.Value = -60;
                    Ia3_Phase.Value = 180;
                    Ia2_Phase.Value = 60;
                    break;
                // Each phase carries a third of the test current, so 3 gives 1 per phase. Because
                // the second pass gives all three the same angle, their phasor sum equals
                // ITestOvercurrent.
                case FaultTypesx._3I0:
                    Ia1_Amplitude.Value = ITestOvercurrent.Value / 3;
                    Ia2_Amplitude.Value = ITestOvercurrent.Value / 3;
                    Ia3_Amplitude.Value = ITestOvercurrent.Value / 3;
                    Ia1_Phase.Value = 0;
                    Ia3_Phase.Value = 0;
                    Ia2_Phase.Value = 0;
                    break;
            }
            // Healthy voltage set: Vnom on each phase at 0, -120 and 120 degrees, or zero
            // amplitude when IsVoltageEnable is false. The second pass replaces only the faulted
            // phases.
            Va1_Amplitude.Value = IsVoltageEnable ? Vnom : 0;
            Va1_Phase.Value = 0;
            Va2_Amplitude.Value = IsVoltageEnable ? Vnom : 0;
            Va2_Phase.Value = -120;
            Va3_Amplitude.Value = IsVoltageEnable ? Vnom : 0;
            Va3_Phase.Value = 120;
            // Second pass: every case rewrites all three current phases relative to
            // DirectionalAngle and, when voltage is enabled, sets the faulted voltages from
            // VoltageOvercurrent.
            switch ((FaultTypesx)FaultType)
            {
                // Earth faults: the faulted current sits DirectionalAngle away from its own
                // phase's voltage angle (0, -120 or 120), and that voltage drops to
                // VoltageOvercurrent. The other currents get balanced angles but keep zero
                // amplitude.
                case FaultTypesx.L1E:
                    Ia1_Phase.Value = DirectionalAngle.Value;
                    Ia2_Phase.Value = -120;
                    Ia3_Phase.Value = 120;
                    Va1_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                case FaultTypesx.L2E:
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = -120 + DirectionalAngle.Value;
                    Ia3_Phase.Value = 120;
                    Va2_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                case FaultTypesx.L3E:
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = -120;
                    Ia3_Phase.Value = 120 + DirectionalAngle.Value;
                    Va3_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                // L1, L2 and L3: the named current sits DirectionalAngle from its own voltage
                // angle, and the two half currents sit 180° from it. With DirectionalAngle = 30,
                // L1 puts Ia1 at 30 and both Ia2 and Ia3 at -150.
                case FaultTypesx.L1:
                    Ia1_Phase.Value = DirectionalAngle.Value;
                    Ia2_Phase.Value = DirectionalAngle.Value - 180;
                    Ia3_Phase.Value = DirectionalAngle.Value - 180;
                    Va1_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                case FaultTypesx.L2:
                    Ia1_Phase.Value = DirectionalAngle.Value - 180 - 120;
                    Ia2_Phase.Value = DirectionalAngle.Value - 120;
                    Ia3_Phase.Value = DirectionalAngle.Value - 180 - 120;
                    Va2_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                case FaultTypesx.L3:
                    Ia1_Phase.Value = DirectionalAngle.Value - 180 + 120;
                    Ia2_Phase.Value = DirectionalAngle.Value - 180 + 120;
                    Ia3_Phase.Value = DirectionalAngle.Value + 120;
                    Va3_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                // Phase-to-phase faults: the two faulted currents are equal and 180° apart, on an
                // axis offset from DirectionalAngle by 30 (L1L2), -90 (L2L3) or 150 (L3L1). The
                // unfaulted current keeps the zero amplitude set at the start.
                case FaultTypesx.L1L2:
                    Ia1_Phase.Value = 30 + DirectionalAngle.Value;
                    Ia2_Phase.Value = 30 + DirectionalAngle.Value + 180;
                    Ia3_Phase.Value = 0;
                    // The two faulted voltages share amplitude A = 0.5·sqrt(Vnom² + V²), since
                    // 3·Vnom²/12 is Vnom²/4, where V is VoltageOvercurrent. They sit at ±θ around
                    // a base angle, where θ = atan2(V/2, Vnom/2) is converted from radians by
                    // 180/π. Their difference then has magnitude 2A·sin θ = V, and their midpoint
                    // is Vnom/2 at the base angle, opposite the unfaulted voltage. Vnom = V = 100
                    // gives A ≈ 70.71, θ = 45 and phases -15 and -105.
                    Va1_Amplitude.Value = IsVoltageEnable ? Math.Sqrt(3 * Vnom * Vnom / 12 + VoltageOvercurrent.Value * VoltageOvercurrent.Value / 4) : 0;
                    Va2_Amplitude.Value = IsVoltageEnable ? Math.Sqrt(3 * Vnom * Vnom / 12 + VoltageOvercurrent.Value * VoltageOvercurrent.Value / 4) : 0;
                    // Base angle -60 is opposite Va3 at 120. With IsVoltageEnable false, both the
                    // amplitude and the phase of the pair become zero.
                    Va1_Phase.Value = IsVoltageEnable ? -60 + 57.29577951308232 * Math.Atan2(VoltageOvercurrent.Value / 2, Vnom / 2) : 0;
                    Va2_Phase.Value = IsVoltageEnable ? -60 - 57.29577951308232 * Math.Atan2(VoltageOvercurrent.Value / 2, Vnom / 2) : 0;
                    break;
                case FaultTypesx.L2L3:
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = -90 + DirectionalAngle.Value;
                    Ia3_Phase.Value = -90 + DirectionalAngle.Value + 180;
                    Va2_Amplitude.Value = IsVoltageEnable ? Math.Sqrt(3 * Vnom * Vnom / 12 + VoltageOvercurrent.Value * VoltageOvercurrent.Value / 4) : 0;
                    Va3_Amplitude.Value = IsVoltageEnable ? Math.Sqrt(3 * Vnom * Vnom / 12 + VoltageOvercurrent.Value * VoltageOvercurrent.Value / 4) : 0;
                    // Same construction around -180, which is opposite Va1 at 0.
                    Va2_Phase.Value = IsVoltageEnable ? -180 + 57.29577951308232 * Math.Atan2(VoltageOvercurrent.Value / 2, Vnom / 2) : 0;
                    Va3_Phase.Value = IsVoltageEnable ? -180 - 57.29577951308232 * Math.Atan2(VoltageOvercurrent.Value / 2, Vnom / 2) : 0;
                    break;
                case FaultTypesx.L3L1:
                    Ia1_Phase.Value = 150 + DirectionalAngle.Value + 180;
                    Ia2_Phase.Value = 0;
                    Ia3_Phase.Value = 150 + DirectionalAngle.Value;
                    Va3_Amplitude.Value = IsVoltageEnable ? Math.Sqrt(3 * Vnom * Vnom / 12 + VoltageOvercurrent.Value * VoltageOvercurrent.Value / 4) : 0;
                    Va1_Amplitude.Value = IsVoltageEnable ? Math.Sqrt(3 * Vnom * Vnom / 12 + VoltageOvercurrent.Value * VoltageOvercurrent.Value / 4) : 0;
                    // Same construction around 60, which is opposite Va2 at -120.
                    Va3_Phase.Value = IsVoltageEnable ? 60 + 57.29577951308232 * Math.Atan2(VoltageOvercurrent.Value / 2, Vnom / 2) : 0;
                    Va1_Phase.Value = IsVoltageEnable ? 60 - 57.29577951308232 * Math.Atan2(VoltageOvercurrent.Value / 2, Vnom / 2) : 0;
                    break;
                // Three-phase fault: the currents keep the voltages' rotation (0, -120, 120)
                // shifted by DirectionalAngle, and every voltage drops to VoltageOvercurrent.
                case FaultTypesx.L1L2L3:
                    Ia1_Phase.Value = DirectionalAngle.Value;
                    Ia2_Phase.Value = -120 + DirectionalAngle.Value;
                    Ia3_Phase.Value = 120 + DirectionalAngle.Value;
                    Va1_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    Va2_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    Va3_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                // The currents are equal but rotate opposite to the voltages (Ia2 at +120 and Ia3
                // at -120 relative to Ia1), all shifted by DirectionalAngle. All three voltages
                // take VoltageOvercurrent.
                case FaultTypesx.I2:
                    Ia1_Phase.Value = DirectionalAngle.Value;
                    Ia2_Phase.Value = 120 + DirectionalAngle.Value;
                    Ia3_Phase.Value = -120 + DirectionalAngle.Value;
                    Va1_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    Va2_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    Va3_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
                // All three currents share the angle DirectionalAngle, and only Va1 takes
                // VoltageOvercurrent.
                case FaultTypesx._3I0:
                    Ia1_Phase.Value = DirectionalAngle.Value;
                    Ia2_Phase.Value = DirectionalAngle.Value;
                    Ia3_Phase.Value = DirectionalAngle.Value;
                    Va1_Amplitude.Value = IsVoltageEnable ? VoltageOvercurrent.Value : 0;
                    break;
            }
        }

        /// <summary>
        /// Builds a V/I starting test: the faulted phase or loop gets Current_VIStarting and
        /// Voltage_VIStarting. The voltage set is rotated by -Phi_VIStarting, so the faulted
        /// current at 0 sits Phi_VIStarting ahead of its voltage. Healthy voltages are Vnom with no
        /// IsVoltageEnable check. Fault types without a case here (L1, L2, L3, I2 and _3I0 among
        /// those handled above) keep zero currents and balanced Vnom voltages.
        /// </summary>
        private void CalculateVIStarting()
        {
            Ia1_Amplitude.Value = 0;
            Ia2_Amplitude.Value = 0;
            Ia3_Amplitude.Value = 0;
            Ia1_Phase.Value = 0;
            Ia2_Phase.Value = 0;
            Ia3_Phase.Value = 0;
            Va1_Amplitude.Value = Vnom;
            Va1_Phase.Value = 0;
            Va2_Amplitude.Value = Vnom;
            Va2_Phase.Value = -120;
            Va3_Amplitude.Value = Vnom;
            Va3_Phase.Value = 120;
            switch ((FaultTypesx)FaultType)
            {
                // Earth faults rotate the whole voltage set so that the faulted phase's voltage
                // sits at -Phi_VIStarting while its current stays at 0. The other voltages keep
                // 120° spacing; L2E, for example, puts Va3 at -120 - Phi and Va1 at 120 - Phi.
                case FaultTypesx.L1E:
                    Ia1_Amplitude.Value = Current_VIStarting.Value;
                    Va1_Amplitude.Value = Voltage_VIStarting.Value;
                    Va1_Phase.Value = -Phi_VIStarting.Value;
                    Va2_Phase.Value = -120 - Phi_VIStarting.Value;
                    Va3_Phase.Value = 120 - Phi_VIStarting.Value;
                    break;
                case FaultTypesx.L2E:
                    Ia2_Amplitude.Value = Current_VIStarting.Value;
                    Va2_Amplitude.Value = Voltage_VIStarting.Value;
                    Va2_Phase.Value = -Phi_VIStarting.Value;
                    Va3_Phase.Value = -120 - Phi_VIStarting.Value;
                    Va1_Phase.Value = 120 - Phi_VIStarting.Value;
                    break;
                case FaultTypesx.L3E:
                    Ia3_Amplitude.Value = Current_VIStarting.Value;
                    Va3_Amplitude.Value = Voltage_VIStarting.Value;
                    Va3_Phase.Value = -Phi_VIStarting.Value;
                    Va1_Phase.Value = -120 - Phi_VIStarting.Value;
                    Va2_Phase.Value = 120 - Phi_VIStarting.Value;
                    break;
                // Loop faults: the two currents are equal and 180° apart, with the first-named
                // phase at 0. The voltage pair uses the same ±θ construction as the overcurrent
                // case, around -90 - Phi. The first-minus-second voltage is therefore
                // Voltage_VIStarting at angle -Phi, Phi behind the loop current at 0. The
                // unfaulted voltage sits at 90 - Phi, opposite the pair's midpoint. Vnom = 100 and
                // Voltage = 0 put both faulted voltages at 50 and -90 - Phi.
                case FaultTypesx.L1L2:
                    Ia1_Amplitude.Value = Current_VIStarting.Value;
                    Ia2_Amplitude.Value = Current_VIStarting.Value;
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = 180;
                    Va1_Amplitude.Value = 0.5 * Math.Sqrt(Vnom * Vnom + Voltage_VIStarting.Value * Voltage_VIStarting.Value);
                    Va2_Amplitude.Value = 0.5 * Math.Sqrt(Vnom * Vnom + Voltage_VIStarting.Value * Voltage_VIStarting.Value);
                    Va1_Phase.Value = -Phi_VIStarting.Value - 90 + 57.29577951308232 * (Math.Atan2(Voltage_VIStarting.Value / 2, Vnom / 2));
                    Va2_Phase.Value = -Phi_VIStarting.Value - 90 - 57.29577951308232 * (Math.Atan2(Voltage_VIStarting.Value / 2, Vnom / 2));
                    Va3_Phase.Value = 90 - Phi_VIStarting.Value;
                    break;
                case FaultTypesx.L2L3:
                    Ia2_Amplitude.Value = Current_VIStarting.Value;
                    Ia3_Amplitude.Value = Current_VIStarting.Value;
                    Ia2_Phase.Value = 0;
                    Ia3_Phase.Value = 180;
                    Va2_Amplitude.Value = 0.5 * Math.Sqrt(Vnom * Vnom + Voltage_VIStarting.Value * Voltage_VIStarting.Value);
                    Va3_Amplitude.Value = 0.5 * Math.Sqrt(Vnom * Vnom + Voltage_VIStarting.Value * Voltage_VIStarting.Value);
                    // The unfaulted Va1 is placed at 90 - Phi rather than at its balanced angle,
                    // opposite the faulted pair's midpoint.
                    Va1_Phase.Value = 90 - Phi_VIStarting.Value;
                    Va2_Phase.Value = -Phi_VIStarting.Value - 90 + 57.29577951308232 * (Math.Atan2(Voltage_VIStarting.Value / 2, Vnom / 2));
                    Va3_Phase.Value = -Phi_VIStarting.Value - 90 - 57.29577951308232 * (Math.Atan2(Voltage_VIStarting.Value / 2, Vnom / 2));
                    break;
                case FaultTypesx.L3L1:
                    Ia3_Amplitude.Value = Current_VIStarting.Value;
                    Ia1_Amplitude.Value = Current_VIStarting.Value;
                    Ia3_Phase.Value = 0;
                    // The loop runs from L3 to L1, so Ia3 is the reference at 0 and Ia1 is at 180,
                    // and Va3 takes the +θ side to match.
                    Ia1_Phase.Value = 180;
                    Va3_Amplitude.Value = 0.5 * Math.Sqrt(Vnom * Vnom + Voltage_VIStarting.Value * Voltage_VIStarting.Value);
                    Va1_Amplitude.Value = 0.5 * Math.Sqrt(Vnom * Vnom + Voltage_VIStarting.Value * Voltage_VIStarting.Value);
                    Va3_Phase.Value = -Phi_VIStarting.Value - 90 + 57.29577951308232 * (Math.Atan2(Voltage_VIStarting.Value / 2, Vnom / 2));
                    Va1_Phase.Value = -Phi_VIStarting.Value - 90 - 57.29577951308232 * (Math.Atan2(Voltage_VIStarting.Value / 2, Vnom / 2));
                    Va2_Phase.Value = 90 - Phi_VIStarting.Value;
                    break;
                // Voltage_VIStarting is divided by √3 to get a per-phase amplitude, so it becomes
                // the phase-to-phase magnitude of the balanced set; 100 gives about 57.74 on each
                // phase. The currents are balanced at Current_VIStarting, and the voltages are
                // rotated by -Phi.
                case FaultTypesx.L1L2L3:
                    Ia1_Amplitude.Value = Current_VIStarting.Value;
                    Ia2_Amplitude.Value = Current_VIStarting.Value;
                    Ia3_Amplitude.Value = Current_VIStarting.Value;
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = -120;
                    Ia3_Phase.Value = 120;
                    Va1_Amplitude.Value = Voltage_VIStarting.Value / Constants.Sqrt3;
                    Va2_Amplitude.Value = Voltage_VIStarting.Value / Constants.Sqrt3;
                    Va3_Amplitude.Value = Voltage_VIStarting.Value / Constants.Sqrt3;
                    Va1_Phase.Value = 0 - Phi_VIStarting.Value;
                    Va2_Phase.Value = -120 - Phi_VIStarting.Value;
                    Va3_Phase.Value = 120 - Phi_VIStarting.Value;
                    break;
            }

        }


        /// <summary>
        /// Copies one transducer test point into this fragment: its input and nominal output, fault
        /// type, per-phase voltage and current phasors, and powers. A null tpe throws on the first
        /// access.
        /// </summary>
        public void LoadAndUpdateValue(TransducerTestPointElement tpe)
        {
            InputValue_Transducer.Value = tpe.InputValue.Value;
            OutputValue_Transducer.Value = tpe.OutputNom.Value;
            FaultType = tpe.FaultType;
            Va1_Amplitude.Value = tpe.Details.VL1_Amplitude.Value;
            Ia1_Amplitude.Value = tpe.Details.IL1_Amplitude.Value;
            Va1_Phase.Value = tpe.Details.VL1_Phase.Value;
            Ia1_Phase.Value = tpe.Details.IL1_Phase.Value;
            // The point has a single Frequency, so every voltage and current channel receives the
            // same value.
            Va1_Frequency.Value = tpe.Details.Frequency.Value;
            Ia1_Frequency.Value = tpe.Details.Frequency.Value;
            Va2_Amplitude.Value = tpe.Details.VL2_Amplitude.Value;
            Ia2_Amplitude.Value = tpe.Details.IL2_Amplitude.Value;
            Va2_Phase.Value = tpe.Details.VL2_Phase.Value;
            Ia2_Phase.Value = tpe.Details.IL2_Phase.Value;
            Va2_Frequency.Value = tpe.Details.Frequency.Value;
            Ia2_Frequency.Value = tpe.Details.Frequency.Value;
            Va3_Amplitude.Value = tpe.Details.VL3_Amplitude.Value;
            Ia3_Amplitude.Value = tpe.Details.IL3_Amplitude.Value;
            Va3_Phase.Value = tpe.Details.VL3_Phase.Value;
            Ia3_Phase.Value = tpe.Details.IL3_Phase.Value;
            Va3_Frequency.Value = tpe.Details.Frequency.Value;
            Ia3_Frequency.Value = tpe.Details.Frequency.Value;
            // The S fields take apparent (Amplitude), active (Real) and reactive (Image) power per
            // phase, with Sv holding the three-phase totals.
            S1_Amplitude.Value = tpe.Details.ApparentPowerL1.Value;
            S2_Amplitude.Value = tpe.Details.ApparentPowerL2.Value;
            S3_Amplitude.Value = tpe.Details.ApparentPowerL3.Value;
            Sv_Amplitude.Value = tpe.Details.ApparentPower3Ph.Value;
            S1_Real.Value = tpe.Details.ActivePowerL1.Value;
            S2_Real.Value = tpe.Details.ActivePowerL2.Value;
            S3_Real.Value = tpe.Details.ActivePowerL3.Value;
            Sv_Real.Value = tpe.Details.ActivePower3Ph.Value;
            S1_Image.Value = tpe.Details.ReActivePowerL1.Value;
            S2_Image.Value = tpe.Details.ReActivePowerL2.Value;
            S3_Image.Value = tpe.Details.ReActivePowerL3.Value;
            Sv_Image.Value = tpe.Details.ReActivePower3Ph.Value;
            SignPowerFactory = tpe.PWR_FACTOR_Sign;
            testPhaseActive = tpe.Details.TestPhaseActive;
            referencesVariable = tpe.ReferencesVariable;
            // UpdateValue runs after all phasors, powers, sign and references above are in place,
            // using the point's ChangedRefrences. The CosPhi values are assigned only after it
            // returns, so they are not yet the point's values while it runs.
            UpdateValue(null, false, tpe.Details.ChangedRefrences);
            CosPhiL1 = tpe.Details.CosPhiL1.Value;
            CosPhiL2 = tpe.Details.CosPhiL2.Value;
            CosPhiL3 = tpe.Details.CosPhiL3.Value;
            // The point's LoadDetails receives this fragment last, after every field above has
            // been set.
            tpe.LoadDetails(this);
        }

    }
}
