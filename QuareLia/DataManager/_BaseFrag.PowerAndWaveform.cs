/*
 * Recomputes a phase's current amplitude and angle after one of that phase's power values is
 * edited, and averages the three current amplitudes into the transducer input value, each signed
 * by its phase's active power. It also sets, from the fault type and the active phases, which
 * voltage and current fields are locked and how their real and imaginary cells accept text.
 * Further methods fill waveform values from a test point's details, and link or copy the twelve
 * frequency contents when frequency linking is on. One rebuilds the real and imaginary cells of
 * DtblMain from magnitude and phase. UpdateFreqForIsLinkFrequency keeps the visibility it saw in
 * AnalogeRowVisibility_Old, so each call compares against the state left by the previous one.
 */
using QuareLia.Arithmetic;
using QuareLia.Rio;
using System;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {

        #region Definition

        /// <summary>
        /// Each current amplitude is counted as negative when its phase's active power (S1_Real to
        /// S3_Real) is below zero, and the three are then averaged. For example, Ia1 = 1, Ia2 = 2,
        /// Ia3 = 3 with S2_Real = -5 gives (1 - 2 + 3) / 3 ≈ 0.667. An active power of exactly 0
        /// keeps the amplitude positive.
        /// </summary>
        private void Calculate_InputValue_Signed_Average_Current()
        {
            // The divisor 3 is applied to the sum of double values, so the result is a
            // floating-point mean and not an integer division.
            InputValue_Transducer.Value =
                (((S1_Real.Value < 0) ? ((-1) * Ia1_Amplitude.Value) : (Ia1_Amplitude.Value)) +
                ((S2_Real.Value < 0) ? ((-1) * Ia2_Amplitude.Value) : (Ia2_Amplitude.Value)) +
                ((S3_Real.Value < 0) ? ((-1) * Ia3_Amplitude.Value) : (Ia3_Amplitude.Value))) / 3;
        }

        #endregion


        #region Changed

        #region Changed: Reactive

        /// <summary>
        /// Solves for the current amplitude that gives the phase's reactive power (S1_Image to
        /// S3_Image) at the present voltage amplitude and voltage-current angle. It reads the
        /// phase's values into locals, computes, and writes back the current amplitude, the current
        /// angle and the reactive power. If PhaseNumber is not "L1", "L2" or "L3", neither switch
        /// matches and nothing is written.
        /// </summary>
        private void Changed_Reactive(string PhaseNumber)
        {
            // These locals keep their 0.0 start values when PhaseNumber matches no case, and then
            // the write-back switch also skips every case.
            double Phase_V = 0.0;
            double Phase_I = 0.0;
            double Reactive_S_L123 = 0.0;
            double Value_I_L123 = 0.0;
            double Value_V_L123 = 0.0;
            double CosPhi_L123 = 0.0;

            switch (PhaseNumber)
            {
                case "L1":
                    Phase_V = Va1PhaseDoub;
                    Phase_I = Ia1PhaseDoub;
                    Reactive_S_L123 = S1_Image.Value;
                    Value_I_L123 = Ia1_Amplitude.Value;
                    Value_V_L123 = Va1_Amplitude.Value;
                    CosPhi_L123 = CosPhiL1;
                    break;

                case "L2":
                    Phase_V = Va2PhaseDoub;
                    Phase_I = Ia2PhaseDoub;
                    Reactive_S_L123 = S2_Image.Value;
                    Value_I_L123 = Ia2_Amplitude.Value;
                    Value_V_L123 = Va2_Amplitude.Value;
                    CosPhi_L123 = CosPhiL2;
                    break;

                case "L3":
                    Phase_V = Va3PhaseDoub;
                    Phase_I = Ia3PhaseDoub;
                    Reactive_S_L123 = S3_Image.Value;
                    Value_I_L123 = Ia3_Amplitude.Value;
                    Value_V_L123 = Va3_Amplitude.Value;
                    CosPhi_L123 = CosPhiL3;
                    break;

            }

            // Multiples of 180 degrees, such as 0, 180 or -180, make the sine zero, so the
            // division below is only tried when the angle difference is not one. The remainder
            // here is taken on doubles, so a difference of 180.0001 counts as non-zero.
            if ((Phase_V - Phase_I) % 180 != 0)
            {
                if (Reactive_S_L123 > 0)
                {
                    // Q / V / sin(Δ), where Δ is the voltage angle minus the current angle,
                    // converted from degrees to radians. For example, V = 100, voltage angle 0,
                    // current angle -90: Δ = 90, sin = 1, Q = 50 gives I = 0.5.
                    Value_I_L123 = Reactive_S_L123 / Value_V_L123 / Math.Sin(((Phase_V - Phase_I) * (Math.PI / 180)));
                    // A negative amplitude is made positive, and the current angle is moved by 180
                    // degrees to keep the sign. For example, with current angle 90 the same inputs
                    // give Δ = -90, sin = -1 and I = -0.5. That becomes 0.5 with angle
                    // Angle180(-90).
                    if (Value_I_L123 < 0)
                    {
                        Value_I_L123 = Math.Abs(Value_I_L123);
                        Phase_I = Mathematics.Angle180((Phase_I - 180));
                    }
                }
                else
                {
                    // Same formula when the reactive power is zero or negative. Here the sign of
                    // CosPhi decides how a negative result is handled.
                    Value_I_L123 = Reactive_S_L123 / Value_V_L123 / Math.Sin(((Phase_V - Phase_I) * (Math.PI / 180)));
                    // With positive CosPhi, a negative amplitude is flipped in both sign and
                    // angle, as in the positive-power branch.
                    if (CosPhi_L123 > 0 && Value_I_L123 < 0)
                    {
                        Value_I_L123 = Math.Abs(Value_I_L123);
                        Phase_I = Mathematics.Angle180((Phase_I - 180));
                    }
                    else if (CosPhi_L123 < 0 && Value_I_L123 < 0)
                    {
                        // With negative CosPhi only the sign is dropped and the current angle is
                        // left as it was. When CosPhi is exactly 0, neither branch runs and a
                        // negative amplitude is kept as computed.
                        Value_I_L123 = Math.Abs(Value_I_L123);
                    }
                }
            }
            else
            {
                // When sine is zero there is no current that could carry reactive power, so the
                // reactive power itself is set to 0. The current amplitude and angle are written
                // back unchanged.
                Reactive_S_L123 = 0;
            }

            // The current angle always goes through Mathematics.Angle180 on write-back, also when
            // it was not flipped above.
            switch (PhaseNumber)
            {
                case "L1":
                    Ia1_Amplitude.Value = Value_I_L123;
                    Ia1PhaseDoub = Mathematics.Angle180(Phase_I);
                    S1_Image.Value = Reactive_S_L123;
                    break;

                case "L2":
                    Ia2_Amplitude.Value = Value_I_L123;
                    Ia2PhaseDoub = Mathematics.Angle180(Phase_I);
                    S2_Image.Value = Reactive_S_L123;
                    break;

                case "L3":
                    Ia3_Amplitude.Value = Value_I_L123;
                    Ia3PhaseDoub = Mathematics.Angle180(Phase_I);
                    S3_Image.Value = Reactive_S_L123;
                    break;

            }
        }

        #endregion

        #region Changed: Active

        /// <summary>
        /// The active-power version of Changed_Reactive. It uses the phase's real power (S1_Real to
        /// S3_Real) and cosine in place of sine, and writes back the current amplitude, the current
        /// angle and the active power in the same way.
        /// </summary>
        private void Changed_Active(string PhaseNumber)
        {
            double Phase_V = 0.0;
            double Phase_I = 0.0;
            double Active_S_L123 = 0.0;
            double Value_I_L123 = 0.0;
            double Value_V_L123 = 0.0;
            double CosPhi_L123 = 0.0;
            // As in the reactive case, an unknown PhaseNumber leaves every local at 0.0, and no
            // field is changed.
            switch (PhaseNumber)
            {
                case "L1":
                    Phase_V = Va1PhaseDoub;
                    Phase_I = Ia1PhaseDoub;
                    Active_S_L123 = S1_Real.Value;
                    Value_I_L123 = Ia1_Amplitude.Value;
                    Value_V_L123 = Va1_Amplitude.Value;
                    CosPhi_L123 = CosPhiL1;
                    break;

                case "L2":
                    Phase_V = Va2PhaseDoub;
                    Phase_I = Ia2PhaseDoub;
                    Active_S_L123 = S2_Real.Value;
                    Value_I_L123 = Ia2_Amplitude.Value;
                    Value_V_L123 = Va2_Amplitude.Value;
                    CosPhi_L123 = CosPhiL2;
                    break;

                case "L3":
                    Phase_V = Va3PhaseDoub;
                    Phase_I = Ia3PhaseDoub;
                    Active_S_L123 = S3_Real.Value;
                    Value_I_L123 = Ia3_Amplitude.Value;
                    Value_V_L123 = Va3_Amplitude.Value;
                    CosPhi_L123 = CosPhiL3;
                    break;

            }

            // Subtracting 90 before the remainder excludes angle differences where cosine is zero,
            // such as 90, -90 or 270. For example, a difference of 90 gives (90 - 90) % 180 = 0,
            // so no division by a zero cosine is tried.
            if ((Phase_V - Phase_I - 90) % 180 != 0)
            {
                if (Active_S_L123 > 0)
                {
                    // P / V / cos(Δ). For example, V = 230, Δ = 60 (cos 0.5), P = 115 gives I =
                    // 1.0. With voltage angle 0 and current angle -120 (Δ = 120, cos -0.5) the
                    // result is -1. It becomes 1 with current angle Angle180(-300).
                    Value_I_L123 = Active_S_L123 / Value_V_L123 / Math.Cos(((Phase_V - Phase_I) * (Math.PI / 180)));
                    if (Value_I_L123 < 0)
                    {
                        Value_I_L123 = Math.Abs(Value_I_L123);
                        Phase_I = Mathematics.Angle180((Phase_I - 180));
                    }
                }
                else
                {
                    // Same formula for zero or negative active power. The handling of a negative
                    // result then depends on the sign of CosPhi.
                    Value_I_L123 = Active_S_L123 / Value_V_L123 / Math.Cos(((Phase_V - Phase_I) * (Math.PI / 180)));
                    // Positive CosPhi flips both the sign and the angle. Negative CosPhi, in the
                    // else-if below, only drops the sign. At CosPhi = 0 a negative amplitude stays
                    // as computed.
                    if (CosPhi_L123 > 0 && Value_I_L123 < 0)
                    {
                        Value_I_L123 = Math.Abs(Value_I_L123);
                        Phase_I = Mathematics.Angle180((Phase_I - 180));
                    }
                    else if (CosPhi_L123 < 0 && Value_I_L123 < 0)
                    {
                        Value_I_L123 = Math.Abs(Value_I_L123);
                    }
                }
            }
            else
            {
                // With a zero cosine no current can carry active power, so the active power is
                // written back as 0 and the current keeps its amplitude and angle.
                Active_S_L123 = 0;
            }

            switch (PhaseNumber)
            {
                case "L1":
                    Ia1_Amplitude.Value = Value_I_L123;
                    Ia1PhaseDoub = Mathematics.Angle180(Phase_I);
                    S1_Real.Value = Active_S_L123;
                    break;

                case "L2":
                    Ia2_Amplitude.Value = Value_I_L123;
                    Ia2PhaseDoub = Mathematics.Angle180(Phase_I);
                    S2_Real.Value = Active_S_L123;
                    break;

                case "L3":
                    Ia3_Amplitude.Value = Value_I_L123;
                    Ia3PhaseDoub = Mathematics.Angle180(Phase_I);
                    S3_Real.Value = Active_S_L123;
                    break;

            }
        }

        #endregion

        #region Changed: Apparent

        /// <summary>
        /// Sets the current amplitude to the phase's apparent power (S1_Amplitude to S3_Amplitude)
        /// divided by its voltage amplitude. Then it writes back the current amplitude, the current
        /// angle and the apparent power, as the other Changed_ methods do. The angle difference
        /// plays no part here. An unknown PhaseNumber changes nothing.
        /// </summary>
        private void Changed_Apparent(string PhaseNumber)
        {
            double Phase_V = 0.0;
            double Phase_I = 0.0;
            double apparent_S_L123 = 0.0;
            double Value_I_L123 = 0.0;
            double Value_V_L123 = 0.0;
            double CosPhi_L123 = 0.0;

            switch (PhaseNumber)
            {
                case "L1":
                    Phase_V = Va1PhaseDoub;
                    Phase_I = Ia1PhaseDoub;
                    apparent_S_L123 = S1_Amplitude.Value;
                    Value_I_L123 = Ia1_Amplitude.Value;
                    Value_V_L123 = Va1_Amplitude.Value;
                    CosPhi_L123 = CosPhiL1;
                    break;

                case "L2":
                    Phase_V = Va2PhaseDoub;
                    Phase_I = Ia2PhaseDoub;
                    apparent_S_L123 = S2_Amplitude.Value;
                    Value_I_L123 = Ia2_Amplitude.Value;
                    Value_V_L123 = Va2_Amplitude.Value;
                    CosPhi_L123 = CosPhiL2;
                    break;

                case "L3":
                    Phase_V = Va3PhaseDoub;
                    Phase_I = Ia3PhaseDoub;
                    apparent_S_L123 = S3_Amplitude.Value;
                    Value_I_L123 = Ia3_Amplitude.Value;
                    Value_V_L123 = Va3_Amplitude.Value;
                    CosPhi_L123 = CosPhiL3;
                    break;

            }

            // A zero voltage amplitude cannot be divided by, so that case goes to the else branch
            // below, which zeroes the apparent power.
            if (Value_V_L123 != 0)
            {
                if (apparent_S_L123 > 0)
                {
                    // I = S / V. For example, S = 460 and V = 230 give I = 2. With positive S the
                    // result is only negative if V is negative.
                    Value_I_L123 = apparent_S_L123 / Value_V_L123;
                    if (Value_I_L123 < 0)
                    {
                        Value_I_L123 = Math.Abs(Value_I_L123);
                        Phase_I = Mathematics.Angle180((Phase_I - 180));
                    }
                }
                else
                {
                    // Same division for zero or negative apparent power. For example, S = -460 and
                    // V = 230 give -2, which becomes 2 with the current angle moved by 180 through
                    // Angle180.
                    Value_I_L123 = apparent_S_L123 / Value_V_L123;
                    if (Value_I_L123 < 0)
                    {
                        Value_I_L123 = Math.Abs(Value_I_L123);
                        Phase_I = Mathematics.Angle180((Phase_I - 180));
                    }
                }
            }
            else
            {
                // At zero voltage the current amplitude is left as read, and only the apparent
                // power is forced to 0.
                apparent_S_L123 = 0;
            }

            // As in the other Changed_ methods, the current angle passes through Angle180 whether
            // or not it was flipped.
            switch (PhaseNumber)
            {
                case "L1":
                    Ia1_Amplitude.Value = Value_I_L123;
                    Ia1PhaseDoub = Mathematics.Angle180(Phase_I);
                    S1_Amplitude.Value = apparent_S_L123;
                    break;

                case "L2":
                    Ia2_Amplitude.Value = Value_I_L123;
                    Ia2PhaseDoub = Mathematics.Angle180(Phase_I);
                    S2_Amplitude.Value = apparent_S_L123;
                    break;

                case "L3":
                    Ia3_Amplitude.Value = Value_I_L123;
                    Ia3PhaseDoub = Mathematics.Angle180(Phase_I);
                    S3_Amplitude.Value = apparent_S_L123;
                    break;

            }
        }

        #endregion

        #region Set default TypeOfTextNumber

        /// <summary>
        /// Sets the three value attributes of each phase's voltage and current amplitude, angle and
        /// frequency, and the text-number type of each phase's temporary real and imaginary cells.
        /// The result depends on FaultType, the transducer's phase count and testPhaseActive. It
        /// only sets L1 to L3 fields, not Vb or Ib.
        /// </summary>
        private void SetDefaultTypeOfTextNumber()
        {
            // A transducer function whose Phases value is 0 counts as single-phase (phaseCount =
            // 1). In that case only the phase chosen by testPhaseActive stays active. With no
            // transducer, or any other Phases value, all three phases are active.
            int phaseCount = ((XRioData.XRio.Rio.Transducer != null && XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)FaultType).Phases == 0) ? 1 : 3);
            // Only the fault types numbered 3, 4, 5, 8, 10, 12, 13, 14 and 15 set a flag here. Any
            // other FaultType leaves every lock false, so active phases get all attributes false.
            bool isFrequency = FaultType == 3;
            bool isAcCurrent = FaultType == 4;
            bool isAcVoltage = FaultType == 5;
            bool isVVPhase = FaultType == 8;
            bool isIIPhase = FaultType == 10;
            bool isDcCurrent = FaultType == 12;
            bool isDcVoltage = FaultType == 13;
            bool isDcPower = FaultType == 14;
            bool isLLVoltage = FaultType == 15;
            // In three-phase mode every phase is active. In single-phase mode only the phase equal
            // to testPhaseActive is, and none if it matches none of L1 to L3.
            bool isL1Active = phaseCount == 3 || testPhaseActive == TestPhaseActives.L1;
            bool isL2Active = phaseCount == 3 || testPhaseActive == TestPhaseActives.L2;
            bool isL3Active = phaseCount == 3 || testPhaseActive == TestPhaseActives.L3;
            // The phase-angle types (8 and 10) need a second phase. In single-phase mode this
            // chain pairs L3 with L1, L1 with L2, and L2 with L3. For example, testPhaseActive L2
            // with FaultType 10 leaves L2 and L3 active. In three-phase mode all flags are already
            // true, so this has no effect.
            if (isVVPhase || isIIPhase)
            {
                // The order of the checks matters: only the first active phase found (L3, then L1,
                // then L2) adds its partner, so just one extra phase is ever turned on.
                if (isL3Active)
                {
                    isL1Active = true;
                }
                else if (isL1Active)
                {
                    isL2Active = true;
                }
                else if (isL2Active)
                {
                    isL3Active = true;
                }
            }

            // Each ...Locked flag marks the fault types whose voltage or current amplitudes or
            // phases are locked. frequencyLocked marks types 12-14, whose frequencies are forced
            // through the first argument.
            bool voltageAmplitudeLocked = isAcCurrent || isIIPhase || isDcCurrent;
            bool voltagePhaseLocked = isFrequency || isAcCurrent || isIIPhase || isDcCurrent || isDcVoltage || isDcPower;
            bool currentAmplitudeLocked = isFrequency || isAcVoltage || isVVPhase || isDcVoltage || isLLVoltage;
            bool currentPhaseLocked = isFrequency || isAcVoltage || isVVPhase || isDcCurrent || isDcVoltage || isDcPower || isLLVoltage;
            bool frequencyLocked = isDcCurrent || isDcVoltage || isDcPower;
            // An inactive phase (isL1Active false) always gets every attribute set true for that
            // phase's fields. Fault type 15 (isLLVoltage) additionally sets only the second
            // attribute of voltage amplitude and phase.
            Va1_Amplitude.SetValueAttribute(!isL1Active || voltageAmplitudeLocked, !isL1Active || voltageAmplitudeLocked || isLLVoltage, !isL1Active || voltageAmplitudeLocked);
            Va1_Phase.SetValueAttribute(!isL1Active || voltagePhaseLocked, !isL1Active || voltagePhaseLocked || isLLVoltage, !isL1Active || voltagePhaseLocked);
            // For frequency the first attribute follows frequencyLocked alone, even for an
            // inactive phase. The second and third follow the amplitude lock of the same quantity,
            // so voltage for Va and current for Ia, or frequencyLocked. For example, FaultType 12
            // in three-phase mode locks all frequencies and every Ia and Va field except the Ia
            // amplitudes.
            Va1_Frequency.SetValueAttribute(frequencyLocked, (!isL1Active || voltageAmplitudeLocked || isLLVoltage) || frequencyLocked, (!isL1Active || voltageAmplitudeLocked) || frequencyLocked);
            Ia1_Amplitude.SetValueAttribute(!isL1Active || currentAmplitudeLocked, !isL1Active || currentAmplitudeLocked, !isL1Active || currentAmplitudeLocked);
            Ia1_Phase.SetValueAttribute(!isL1Active || currentPhaseLocked, !isL1Active || currentPhaseLocked, !isL1Active || currentPhaseLocked);
            Ia1_Frequency.SetValueAttribute(frequencyLocked, (!isL1Active || currentAmplitudeLocked) || frequencyLocked, (!isL1Active || currentAmplitudeLocked) || frequencyLocked);
            Va2_Amplitude.SetValueAttribute(!isL2Active || voltageAmplitudeLocked, !isL2Active || voltageAmplitudeLocked || isLLVoltage, !isL2Active || voltageAmplitudeLocked);
            Va2_Phase.SetValueAttribute(!isL2Active || voltagePhaseLocked, !isL2Active || voltagePhaseLocked || isLLVoltage, !isL2Active || voltagePhaseLocked);
            Va2_Frequency.SetValueAttribute(frequencyLocked, (!isL2Active || voltageAmplitudeLocked || isLLVoltage) || frequencyLocked, (!isL2Active || voltageAmplitudeLocked) || frequencyLocked);
            Ia2_Amplitude.SetValueAttribute(!isL2Active || currentAmplitudeLocked, !isL2Active || currentAmplitudeLocked, !isL2Active || currentAmplitudeLocked);
            Ia2_Phase.SetValueAttribute(!isL2Active || currentPhaseLocked, !isL2Active || currentPhaseLocked, !isL2Active || currentPhaseLocked);
            Ia2_Frequency.SetValueAttribute(frequencyLocked, (!isL2Active || currentAmplitudeLocked) || frequencyLocked, (!isL2Active || currentAmplitudeLocked) || frequencyLocked);
            Va3_Amplitude.SetValueAttribute(!isL3Active || voltageAmplitudeLocked, !isL3Active || voltageAmplitudeLocked || isLLVoltage, !isL3Active || voltageAmplitudeLocked);
            Va3_Phase.SetValueAttribute(!isL3Active || voltagePhaseLocked, !isL3Active || voltagePhaseLocked || isLLVoltage, !isL3Active || voltagePhaseLocked);
            Va3_Frequency.SetValueAttribute(frequencyLocked, (!isL3Active || voltageAmplitudeLocked || isLLVoltage) || frequencyLocked, (!isL3Active || voltageAmplitudeLocked) || frequencyLocked);
            Ia3_Amplitude.SetValueAttribute(!isL3Active || currentAmplitudeLocked, !isL3Active || currentAmplitudeLocked, !isL3Active || currentAmplitudeLocked);
            Ia3_Phase.SetValueAttribute(!isL3Active || currentPhaseLocked, !isL3Active || currentPhaseLocked, !isL3Active || currentPhaseLocked);
            Ia3_Frequency.SetValueAttribute(frequencyLocked, (!isL3Active || currentAmplitudeLocked) || frequencyLocked, (!isL3Active || currentAmplitudeLocked) || frequencyLocked);
            // The real and imaginary cells are only set to NumberWithEmptyandNowIsNumber when the
            // phase is active and the amplitude is not locked. The phase-angle lock plays no part
            // here. For example, FaultType 4 gives this type to the Ia cells and
            // NumberWithoutEmpty to the Va cells.
            Temp_Va1_Real.SetTypeOfTextNumber((isL1Active && !voltageAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Va1_Imaginary.SetTypeOfTextNumber((isL1Active && !voltageAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Ia1_Real.SetTypeOfTextNumber((isL1Active && !currentAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Ia1_Imaginary.SetTypeOfTextNumber((isL1Active && !currentAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Va2_Real.SetTypeOfTextNumber((isL2Active && !voltageAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Va2_Imaginary.SetTypeOfTextNumber((isL2Active && !voltageAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Ia2_Real.SetTypeOfTextNumber((isL2Active && !currentAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Ia2_Imaginary.SetTypeOfTextNumber((isL2Active && !currentAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Va3_Real.SetTypeOfTextNumber((isL3Active && !voltageAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Va3_Imaginary.SetTypeOfTextNumber((isL3Active && !voltageAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Ia3_Real.SetTypeOfTextNumber((isL3Active && !currentAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
            Temp_Ia3_Imaginary.SetTypeOfTextNumber((isL3Active && !currentAmplitudeLocked) ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithoutEmpty);
        }

        #endregion

        #region UpdateTestWaveForm

        /// <summary>
        /// Writes the L1 to L3 voltage or current amplitudes, angles and frequencies for the test
        /// point's waveform, then refreshes the contents' limits. Vb and Ib contents are not
        /// written here.
        /// </summary>
        public void UpdateTestWaveForm(DetailsTestPointElement details)
        {
            switch (details.WaveForm)
            {
                // A plain sine zeroes both the voltage and current amplitudes, angles and
                // frequencies.
                case TransducerWaveForm.Sin:
                    {
                        Va1_Amplitude.Value = 0.0;
                        Va2_Amplitude.Value = 0.0;
                        Va3_Amplitude.Value = 0.0;
                        Va1_Phase.Value = 0.0;
                        Va2_Phase.Value = 0.0;
                        Va3_Phase.Value = 0.0;
                        Va1_Frequency.Value = 0.0;
                        Va2_Frequency.Value = 0.0;
                        Va3_Frequency.Value = 0.0;
                        Ia1_Amplitude.Value = 0.0;
                        Ia2_Amplitude.Value = 0.0;
                        Ia3_Amplitude.Value = 0.0;
                        Ia1_Phase.Value = 0.0;
                        Ia2_Phase.Value = 0.0;
                        Ia3_Phase.Value = 0.0;
                        Ia1_Frequency.Value = 0.0;
                        Ia2_Frequency.Value = 0.0;
                        Ia3_Frequency.Value = 0.0;
                        break;
                    }
                // Only the side chosen by ApplyTo is written, and any value other than Current
                // selects voltage. The other side keeps its previous values.
                case TransducerWaveForm.SinPlusPercentOfHamonicNo:
                    {
                        if (details.ApplyTo == TransducerApplyTo.Current)
                        {
                            // The amplitude is the base amplitude scaled by a percentage. For
                            // example, IL1 = 5 with PercentOf = 20 gives 5 × 20 / 100 = 1.0.
                            Ia1_Amplitude.Value = details.IL1_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Ia2_Amplitude.Value = details.IL2_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Ia3_Amplitude.Value = details.IL3_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Ia1_Phase.Value = details.IL1_Phase.Value + details.PhaseShift.Value;
                            Ia2_Phase.Value = details.IL2_Phase.Value + details.PhaseShift.Value;
                            Ia3_Phase.Value = details.IL3_Phase.Value + details.PhaseShift.Value;
                            // The frequency is the base frequency times the harmonic index. For
                            // example, 50 × 3 = 150. The angle above is the base angle plus
                            // PhaseShift.
                            Ia1_Frequency.Value = details.Frequency.Value * details.HarmonicIndex;
                            Ia2_Frequency.Value = details.Frequency.Value * details.HarmonicIndex;
                            Ia3_Frequency.Value = details.Frequency.Value * details.HarmonicIndex;
                        }
                        else
                        {
                            Va1_Amplitude.Value = details.VL1_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Va2_Amplitude.Value = details.VL2_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Va3_Amplitude.Value = details.VL3_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Va1_Phase.Value = details.VL1_Phase.Value + details.PhaseShift.Value;
                            Va2_Phase.Value = details.VL2_Phase.Value + details.PhaseShift.Value;
                            Va3_Phase.Value = details.VL3_Phase.Value + details.PhaseShift.Value;
                            Va1_Frequency.Value = details.Frequency.Value * details.HarmonicIndex;
                            Va2_Frequency.Value = details.Frequency.Value * details.HarmonicIndex;
                            Va3_Frequency.Value = details.Frequency.Value * details.HarmonicIndex;
                        }
                        break;
                    }
                // Same percentage scaling of the amplitude as the harmonic case. Angle and
                // frequency are zeroed, and ApplyTo again picks current or voltage.
                case TransducerWaveForm.SinPlusPercentOfDC:
                    {
                        if (details.ApplyTo == TransducerApplyTo.Current)
                        {
                            Ia1_Amplitude.Value = details.IL1_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Ia2_Amplitude.Value = details.IL2_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Ia3_Amplitude.Value = details.IL3_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Ia1_Phase.Value = 0.0;
                            Ia2_Phase.Value = 0.0;
                            Ia3_Phase.Value = 0.0;
                            Ia1_Frequency.Value = 0.0;
                            Ia2_Frequency.Value = 0.0;
                            Ia3_Frequency.Value = 0.0;
                        }
                        else
                        {
                            Va1_Amplitude.Value = details.VL1_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Va2_Amplitude.Value = details.VL2_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Va3_Amplitude.Value = details.VL3_Amplitude.Value * details.PercentOf.Value / 100.0;
                            Va1_Phase.Value = 0.0;
                            Va2_Phase.Value = 0.0;
                            Va3_Phase.Value = 0.0;
                            Va1_Frequency.Value = 0.0;
                            Va2_Frequency.Value = 0.0;
                            Va3_Frequency.Value = 0.0;
                        }
                        break;
                    }
            }
            // Runs after every waveform, including one no case matches, in which case no value was
            // changed before it.
            SetMinMAxOfContet();
        }

        #endregion

        #region UpdateValueOfRampOrQuickMidFrag

        /// <summary>
        /// Acts only in standard output mode with frequency linking on, and only when the changed
        /// content's tag matches the tag of one of the ten frequency contents listed. Each of those
        /// contents must then have a non-null Tag, since ToString is called on it. A null content
        /// or tag simply does nothing.
        /// </summary>
        public void UpdateValueOfRampOrQuickMidFrag(Content contentChanged)
        {
            if (AnalogeOutputMode == AnalogOutputModes.Standard && IsLinkFrequency && contentChanged != null && contentChanged.Tag != null && (contentChanged.Tag.ToString() == Va1_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Va2_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Va3_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Vb1_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Ia1_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Ia2_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Ia3_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Ib1_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Ib2_Frequency.Tag.ToString() || contentChanged.Tag.ToString() == Ib3_Frequency.Tag.ToString()))
            {
                // All twelve frequency contents, Va, Vb, Ia and Ib for phases 1 to 3, follow the
                // changed content. If it is linked to XRIO, each is linked to it.
                if (contentChanged.IsLinkedToXRIO)
                {
                    Va1_Frequency.LinkToXrio(contentChanged);
                    Va2_Frequency.LinkToXrio(contentChanged);
                    Va3_Frequency.LinkToXrio(contentChanged);
                    Vb1_Frequency.LinkToXrio(contentChanged);
                    Vb2_Frequency.LinkToXrio(contentChanged);
                    Vb3_Frequency.LinkToXrio(contentChanged);
                    Ia1_Frequency.LinkToXrio(contentChanged);
                    Ia2_Frequency.LinkToXrio(contentChanged);
                    Ia3_Frequency.LinkToXrio(contentChanged);
                    Ib1_Frequency.LinkToXrio(contentChanged);
                    Ib2_Frequency.LinkToXrio(contentChanged);
                    Ib3_Frequency.LinkToXrio(contentChanged);
                }
                else
                {
                    // If the changed content is not linked, every frequency content's link is
                    // removed, whatever link each had before.
                    Va1_Frequency.RemoveLink();
                    Va2_Frequency.RemoveLink();
                    Va3_Frequency.RemoveLink();
                    Vb1_Frequency.RemoveLink();
                    Vb2_Frequency.RemoveLink();
                    Vb3_Frequency.RemoveLink();
                    Ia1_Frequency.RemoveLink();
                    Ia2_Frequency.RemoveLink();
                    Ia3_Frequency.RemoveLink();
                    Ib1_Frequency.RemoveLink();
                    Ib2_Frequency.RemoveLink();
                    Ib3_Frequency.RemoveLink();
                }
            }
        }

        #endregion

        #region UpdateRealImaginaryOfDTBLMain

        /// <summary>
        /// For each DtblMain row, fills the real and imaginary cells from the magnitude and phase
        /// cells, or marks the row with the value 1E+16 when considerInfinityFrequency selects it.
        /// Ramp or quick mid frags are not handled and throw.
        /// </summary>
        public void UpdateRealImaginaryOfDTBLMain(bool considerInfinityFrequency = false)
        {
            // This exception leaves DtblMain untouched for these frags.
            if (IsRampOrQuickMidFrag)
            {
                throw new NotImplementedException();
            }
            TypeOfTextNumbers typeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            TypeOfTextNumbers typeOfTextNumber2 = TypeOfTextNumbers.NumberWithoutEmpty;
            for (int i = 0; i < DtblMain.Rows.Count; i++)
            {
                // Rows where any of the four cells holds Temp_Null are skipped and left as they
                // are.
                if (DtblMain.Rows[i][FragDTBLColumn.colMagnitude.ToString()] == Temp_Null || DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()] == Temp_Null || DtblMain.Rows[i][FragDTBLColumn.colReal.ToString()] == Temp_Null || DtblMain.Rows[i][FragDTBLColumn.colImaginary.ToString()] == Temp_Null)
                {
                    continue;
                }
                // Without considerInfinityFrequency every complete row is converted. With it, a
                // row is converted only if its phase and frequency are not 1E+16 and its frequency
                // is not 0. Any other row takes the marking path below.
                if (!considerInfinityFrequency || (((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Value != 1E+16 && ((Content)DtblMain.Rows[i][FragDTBLColumn.colFrequency.ToString()]).Value != 1E+16 && ((Content)DtblMain.Rows[i][FragDTBLColumn.colFrequency.ToString()]).Value != 0.0))
                {
                    // The Complex is built from the magnitude and phase values, and its Real and
                    // Imaginary parts are written to the row's own cells.
                    Complex complex = new Complex(((Content)DtblMain.Rows[i][FragDTBLColumn.colMagnitude.ToString()]).Value, ((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Value, 0);
                    ((Content)DtblMain.Rows[i][FragDTBLColumn.colReal.ToString()]).Value = complex.Real;
                    ((Content)DtblMain.Rows[i][FragDTBLColumn.colImaginary.ToString()]).Value = complex.Imaginary;
                    // The phase's Min and Max are pulled back into -360 to 360 only if they lie
                    // outside it. This undoes the infinite limits set by the marking path for a
                    // row that is later converted again.
                    if (((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Min < -360.0)
                    {
                        ((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Min = -360.0;
                    }
                    if (((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Max > 360.0)
                    {
                        ((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Max = 360.0;
                    }
                    // Skips the marking steps, which apply only to rows that failed the condition
                    // above.
                    continue;
                }
                // The text-number types of the real and imaginary cells are saved before the
                // writes and assigned back after them, so those cells end with the types they had.
                // Because the phase is set to the same 1E+16 the condition tests, the row takes
                // this path again on later calls with considerInfinityFrequency.
                typeOfTextNumber = ((Content)DtblMain.Rows[i][FragDTBLColumn.colReal.ToString()]).TypeOfTextNumber;
                typeOfTextNumber2 = ((Content)DtblMain.Rows[i][FragDTBLColumn.colImaginary.ToString()]).TypeOfTextNumber;
                ((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Value = 1E+16;
                ((Content)DtblMain.Rows[i][FragDTBLColumn.colReal.ToString()]).Value = 1E+16;
                ((Content)DtblMain.Rows[i][FragDTBLColumn.colImaginary.ToString()]).Value = 1E+16;
                ((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Min = double.NegativeInfinity;
                ((Content)DtblMain.Rows[i][FragDTBLColumn.colPhase.ToString()]).Max = double.PositiveInfinity;
                ((Content)DtblMain.Rows[i][FragDTBLColumn.colReal.ToString()]).TypeOfTextNumber = typeOfTextNumber;
                ((Content)DtblMain.Rows[i][FragDTBLColumn.colImaginary.ToString()]).TypeOfTextNumber = typeOfTextNumber2;
            }
        }

        #endregion

        #region UpdateFreqForIsLinkFrequency

        /// <summary>
        /// When the linked frequency is on and the row visibility has changed since the last call,
        /// copies one frequency to every row visible now. The source is the first row that was
        /// visible before. Then it saves the present visibility for the next call.
        /// </summary>
        public void UpdateFreqForIsLinkFrequency()
        {
            // On the first call AnalogeRowVisibility_Old is null, so only the snapshot at the end
            // runs. A snapshot of any length but 12 also skips the copy.
            if (AnalogeRowVisibility_Old != null && AnalogeRowVisibility_Old.Count == 12 && IsLinkFrequency)
            {
                // The loop stops at the first row that was visible in the snapshot. If no row was
                // visible, nothing is copied.
                for (int i = 0; i < AnalogeRowVisibility_Old.Count; i++)
                {
                    if (!AnalogeRowVisibility_Old[i])
                    {
                        continue;
                    }
                    double frequency = 0.0;
                    // Index order is Va1, Va2, Va3, Vb1, Vb2, Vb3, Ia1, Ia2, Ia3, Ib1, Ib2, Ib3.
                    // The same order is used by the visibility lists below.
                    switch (i)
                    {
                        case 0:
                            frequency = Va1_Frequency.Value;
                            break;
                        case 1:
                            frequency = Va2_Frequency.Value;
                            break;
                        case 2:
                            frequency = Va3_Frequency.Value;
                            break;
                        case 3:
                            frequency = Vb1_Frequency.Value;
                            break;
                        case 4:
                            frequency = Vb2_Frequency.Value;
                            break;
                        case 5:
                            frequency = Vb3_Frequency.Value;
                            break;
                        case 6:
                            frequency = Ia1_Frequency.Value;
                            break;
                        case 7:
                            frequency = Ia2_Frequency.Value;
                            break;
                        case 8:
                            frequency = Ia3_Frequency.Value;
                            break;
                        case 9:
                            frequency = Ib1_Frequency.Value;
                            break;
                        case 10:
                            frequency = Ib2_Frequency.Value;
                            break;
                        case 11:
                            frequency = Ib3_Frequency.Value;
                            break;
                    }

                    // HardwareData must be non-null here, and its AnalogeRowVisibility must have
                    // at least 12 entries. For example, a snapshot of [false, true, …] with Va2 at
                    // 60 sets 60 on every row visible now, Va2 included.
                    if (HardwareData.AnalogeRowVisibility[0])
                    {
                        Va1_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[1])
                    {
                        Va2_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[2])
                    {
                        Va3_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[3])
                    {
                        Vb1_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[4])
                    {
                        Vb2_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[5])
                    {
                        Vb3_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[6])
                    {
                        Ia1_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[7])
                    {
                        Ia2_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[8])
                    {
                        Ia3_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[9])
                    {
                        Ib1_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[10])
                    {
                        Ib2_Frequency.Value = frequency;
                    }
                    if (HardwareData.AnalogeRowVisibility[11])
                    {
                        Ib3_Frequency.Value = frequency;
                    }
                    // Only one source frequency is used: after the first visible row has been
                    // copied, the loop ends.
                    break;
                }
            }
            // The snapshot is taken after the copy, so the next call compares against the
            // visibility seen now.
            if (HardwareData != null)
            {
                // A new List is filled with copies of the bool entries, so later changes to
                // HardwareData.AnalogeRowVisibility do not change the snapshot.
                AnalogeRowVisibility_Old = new List<bool>();
                AnalogeRowVisibility_Old.AddRange(HardwareData.AnalogeRowVisibility);
            }
        }

        #endregion

        #endregion

    }
}
