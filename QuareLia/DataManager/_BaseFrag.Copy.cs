/*
 * Copies the state of one _BaseFrag into another, member by member, so the receiving fragment
 * takes on the source's channel values, settings and derived quantities. The single method always
 * transfers the 48 per-channel amplitude, first-harmonic, phase and frequency members of the Va,
 * Vb, Ia and Ib groups. Unless the caller asks for the minimal pickup-calculation copy, it then
 * also transfers the remaining settings, the sequence, power, fault and source-impedance
 * quantities, and a large set of Temp_-prefixed members. Object members are transferred by calling
 * their own Copy with the matching member of the source, while the remaining settings are assigned
 * directly. Only after that full branch has run does the method refresh row visibility and, when
 * the copied flag allows it, the real and imaginary values of DTBLMain, so both refreshes work on
 * the copied state.
 */
using System;
using System.Linq;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        /// <summary>
        /// Copy from another fragment into this fragment.
        /// </summary>
        public void Copy(_BaseFrag other, bool copyAnalogMode = true, bool onlyMinForPickupCalculation = false)
        {
            // Va1 to Va3 take four calls each (amplitude, first harmonic, phase, frequency),
            // twelve in all. Together with the Vb, Ia and Ib groups below, these 48 calls run on
            // every call whatever the flags, and they are all that the minimal pickup mode keeps.
            // Each call passes the source member to the target member's own Copy, so this fragment
            // keeps holding the same member instance. What is actually transferred is decided by
            // that member's type.
            Va1_Amplitude.Copy(other.Va1_Amplitude);
            Va1_Harmonic1.Copy(other.Va1_Harmonic1);
            Va1_Phase.Copy(other.Va1_Phase);
            Va1_Frequency.Copy(other.Va1_Frequency);
            Va2_Amplitude.Copy(other.Va2_Amplitude);
            Va2_Harmonic1.Copy(other.Va2_Harmonic1);
            Va2_Phase.Copy(other.Va2_Phase);
            Va2_Frequency.Copy(other.Va2_Frequency);
            Va3_Amplitude.Copy(other.Va3_Amplitude);
            Va3_Harmonic1.Copy(other.Va3_Harmonic1);
            Va3_Phase.Copy(other.Va3_Phase);
            Va3_Frequency.Copy(other.Va3_Frequency);

            // The Vb1 to Vb3 channels use the same four-member layout as the Va group, another
            // twelve calls that always run.
            Vb1_Amplitude.Copy(other.Vb1_Amplitude);
            Vb1_Harmonic1.Copy(other.Vb1_Harmonic1);
            Vb1_Phase.Copy(other.Vb1_Phase);
            Vb1_Frequency.Copy(other.Vb1_Frequency);
            Vb2_Amplitude.Copy(other.Vb2_Amplitude);
            Vb2_Harmonic1.Copy(other.Vb2_Harmonic1);
            Vb2_Phase.Copy(other.Vb2_Phase);
            Vb2_Frequency.Copy(other.Vb2_Frequency);
            Vb3_Amplitude.Copy(other.Vb3_Amplitude);
            Vb3_Harmonic1.Copy(other.Vb3_Harmonic1);
            Vb3_Phase.Copy(other.Vb3_Phase);
            Vb3_Frequency.Copy(other.Vb3_Frequency);

            // The Ia1 to Ia3 current channels follow the same four-member pattern and are also
            // copied in both modes.
            Ia1_Amplitude.Copy(other.Ia1_Amplitude);
            Ia1_Harmonic1.Copy(other.Ia1_Harmonic1);
            Ia1_Phase.Copy(other.Ia1_Phase);
            Ia1_Frequency.Copy(other.Ia1_Frequency);
            Ia2_Amplitude.Copy(other.Ia2_Amplitude);
            Ia2_Harmonic1.Copy(other.Ia2_Harmonic1);
            Ia2_Phase.Copy(other.Ia2_Phase);
            Ia2_Frequency.Copy(other.Ia2_Frequency);
            Ia3_Amplitude.Copy(other.Ia3_Amplitude);
            Ia3_Harmonic1.Copy(other.Ia3_Harmonic1);
            Ia3_Phase.Copy(other.Ia3_Phase);
            Ia3_Frequency.Copy(other.Ia3_Frequency);

            // The Ib group closes the always-copied block. Any member added above the following if
            // is copied even in minimal pickup mode, and any member added inside it is not.
            Ib1_Amplitude.Copy(other.Ib1_Amplitude);
            Ib1_Harmonic1.Copy(other.Ib1_Harmonic1);
            Ib1_Phase.Copy(other.Ib1_Phase);
            Ib1_Frequency.Copy(other.Ib1_Frequency);
            Ib2_Amplitude.Copy(other.Ib2_Amplitude);
            Ib2_Harmonic1.Copy(other.Ib2_Harmonic1);
            Ib2_Phase.Copy(other.Ib2_Phase);
            Ib2_Frequency.Copy(other.Ib2_Frequency);
            Ib3_Amplitude.Copy(other.Ib3_Amplitude);
            Ib3_Harmonic1.Copy(other.Ib3_Harmonic1);
            Ib3_Phase.Copy(other.Ib3_Phase);
            Ib3_Frequency.Copy(other.Ib3_Frequency);
            // When onlyMinForPickupCalculation is true, control skips to the end of the method.
            // The remaining settings, every Temp_ member listed below and both refresh calls are
            // then left untouched. In that case the fragment pairs the source's channel values
            // with its own earlier frequency, fault and derived values, so callers of the minimal
            // mode must not read anything below as being in step with the source.
            if (!onlyMinForPickupCalculation)
            {
                // GLB_Frequency and Temp_Null open the full branch. Their position has no effect
                // on any other step in this method.
                GLB_Frequency.Copy(other.GLB_Frequency);
                Temp_Null.Copy(other.Temp_Null);
                // This guard is the only place where a caller can keep one setting of its own
                // while the rest of the branch is still overwritten. With copyAnalogMode false,
                // this fragment keeps its current AnalogeOutputMode.
                if (copyAnalogMode)
                {
                    AnalogeOutputMode = other.AnalogeOutputMode;
                }
                // These are plain assignments, unlike the Copy calls around them. For value types
                // the value itself is duplicated, but for reference types both fragments refer to
                // the same object afterwards.
                FaultType = other.FaultType;
                IsLinkFrequency = other.IsLinkFrequency;
                IsLinkMagnitude = other.IsLinkMagnitude;
                LinkAngles = other.LinkAngles;

                // V0, V1, V2 and V12 each take their amplitude and phase here. Their real and
                // imaginary Temp_ counterparts are copied separately further down.
                V0_Amplitude.Copy(other.V0_Amplitude);
                V0_Phase.Copy(other.V0_Phase);
                V1_Amplitude.Copy(other.V1_Amplitude);
                V1_Phase.Copy(other.V1_Phase);
                V2_Amplitude.Copy(other.V2_Amplitude);
                V2_Phase.Copy(other.V2_Phase);
                V12_Amplitude.Copy(other.V12_Amplitude);
                V12_Phase.Copy(other.V12_Phase);

                // I0, I1 and I2 take amplitude and phase in the same way as the voltage sequence
                // members above.
                I0_Amplitude.Copy(other.I0_Amplitude);
                I0_Phase.Copy(other.I0_Phase);
                I1_Amplitude.Copy(other.I1_Amplitude);
                I1_Phase.Copy(other.I1_Phase);
                I2_Amplitude.Copy(other.I2_Amplitude);
                I2_Phase.Copy(other.I2_Phase);

                // S1, S2, S3 and Sv each take four members: amplitude, phase, real and image. Each
                // member is copied on its own and nothing is recomputed from the others, so the
                // target ends up with exactly the combination the source held, consistent or not.
                S1_Amplitude.Copy(other.S1_Amplitude);
                S1_Phase.Copy(other.S1_Phase);
                S1_Real.Copy(other.S1_Real);
                S1_Image.Copy(other.S1_Image);
                S2_Amplitude.Copy(other.S2_Amplitude);
                S2_Phase.Copy(other.S2_Phase);
                S2_Real.Copy(other.S2_Real);
                S2_Image.Copy(other.S2_Image);
                S3_Amplitude.Copy(other.S3_Amplitude);
                S3_Phase.Copy(other.S3_Phase);
                S3_Real.Copy(other.S3_Real);
                S3_Image.Copy(other.S3_Image);
                Sv_Amplitude.Copy(other.Sv_Amplitude);
                Sv_Phase.Copy(other.Sv_Phase);
                Sv_Real.Copy(other.Sv_Real);
                Sv_Image.Copy(other.Sv_Image);

                // The fault voltage, current and impedance members and ZPercent are copied as
                // independent members. The ZFault amplitude, image, phase and real values are not
                // derived from one another here.
                VFault_Amplitude.Copy(other.VFault_Amplitude);
                VFault_Phase.Copy(other.VFault_Phase);
                IFault_Amplitude.Copy(other.IFault_Amplitude);
                IFault_Phase.Copy(other.IFault_Phase);
                ZFault_Amplitude.Copy(other.ZFault_Amplitude);
                ZFault_Image.Copy(other.ZFault_Image);
                ZFault_Phase.Copy(other.ZFault_Phase);
                ZFault_Real.Copy(other.ZFault_Real);
                ZPercent.Copy(other.ZPercent);

                // ZS takes four members, ZS0 only amplitude and phase, and KS four members. These
                // source-impedance values are carried over as stored rather than recalculated.
                ZS_Amplitude.Copy(other.ZS_Amplitude);
                ZS_Phase.Copy(other.ZS_Phase);
                ZS_Real.Copy(other.ZS_Real);
                ZS_Image.Copy(other.ZS_Image);

                ZS0_Amplitude.Copy(other.ZS0_Amplitude);
                ZS0_Phase.Copy(other.ZS0_Phase);

                KS_Amplitude.Copy(other.KS_Amplitude);
                KS_Phase.Copy(other.KS_Phase);
                KS_Real.Copy(other.KS_Real);
                KS_Image.Copy(other.KS_Image);

                // SIR goes through its member's Copy, while KsEqualKl is a direct assignment.
                SIR.Copy(other.SIR);
                KsEqualKl = other.KsEqualKl;

                // Eight short-circuit members are each copied through their own Copy, with none
                // derived from another here.
                ISCLE.Copy(other.ISCLE);
                ISCLLL.Copy(other.ISCLLL);
                RSERS.Copy(other.RSERS);
                XSEXS.Copy(other.XSEXS);
                SSC_XRLE.Copy(other.SSC_XRLE);
                SSC_XRLLL.Copy(other.SSC_XRLLL);
                SSCLE.Copy(other.SSCLE);
                SSCLLL.Copy(other.SSCLLL);

                // IsRampOrQuickMidFrag is taken from the source at this point. The check before
                // UpdateRealImaginaryOfDTBLMain at the end reads this fragment's value after the
                // assignment, so the source's flag, not the target's former one, decides whether
                // that refresh runs.
                EnableResetTime = other.EnableResetTime;
                IsRampOrQuickMidFrag = other.IsRampOrQuickMidFrag;
                RampTime.Copy(other.RampTime);

                // RampType is assigned directly, like the other non-Copy settings in this branch.
                RampType = other.RampType;

                // This group mixes Copy calls for the test and overcurrent values with direct
                // assignments for AllowReduction, ConstantSourceImpedanceType, Of, OfValue and
                // IsVoltageEnable.
                VTest.Copy(other.VTest);
                ITest.Copy(other.ITest);
                VLimitFrag.Copy(other.VLimitFrag);
                AllowReduction = other.AllowReduction;
                ConstantSourceImpedanceType = other.ConstantSourceImpedanceType;
                Of = other.Of;
                OfValue = other.OfValue;
                ITestOvercurrent.Copy(other.ITestOvercurrent);
                DirectionalAngle.Copy(other.DirectionalAngle);
                VoltageOvercurrent.Copy(other.VoltageOvercurrent);
                TnomOvercurrent.Copy(other.TnomOvercurrent);
                IsVoltageEnable = other.IsVoltageEnable;

                // The bias and differential members use Copy, while SupplyDirrection and
                // IsHarmonic are assigned directly.
                IBias.Copy(other.IBias);
                Idiff.Copy(other.Idiff);
                SupplyDirrection = other.SupplyDirrection;
                IsHarmonic = other.IsHarmonic;
                IxfIdiffPercent.Copy(other.IxfIdiffPercent);

                // The VIStarting triple and the transducer input and output values are each copied
                // through their members' own Copy.
                Voltage_VIStarting.Copy(other.Voltage_VIStarting);
                Current_VIStarting.Copy(other.Current_VIStarting);
                Phi_VIStarting.Copy(other.Phi_VIStarting);
                InputValue_Transducer.Copy(other.InputValue_Transducer);
                OutputValue_Transducer.Copy(other.OutputValue_Transducer);

                // ErrorWarnings is assigned rather than copied. If its type is a reference type,
                // later changes made through either fragment are seen by both.
                ErrorWarnings = other.ErrorWarnings;
                IsRhythm = other.IsRhythm;

                // From here to the refresh calls, only Temp_ members are transferred, all through
                // Copy. The Va and Vb channels have three families: a base one with SignalName,
                // Real and Imaginary, plus _Actual and _Current ones that each add Amplitude,
                // Harmonic1 and Phase. This block starts with the base signal names of all six
                // voltage channels.
                Temp_Va1_SignalName.Copy(other.Temp_Va1_SignalName);
                Temp_Va2_SignalName.Copy(other.Temp_Va2_SignalName);
                Temp_Va3_SignalName.Copy(other.Temp_Va3_SignalName);
                Temp_Vb1_SignalName.Copy(other.Temp_Vb1_SignalName);
                Temp_Vb2_SignalName.Copy(other.Temp_Vb2_SignalName);
                Temp_Vb3_SignalName.Copy(other.Temp_Vb3_SignalName);

                // The base real and imaginary pairs for the six voltage channels take twelve
                // calls.
                Temp_Va1_Real.Copy(other.Temp_Va1_Real);
                Temp_Va1_Imaginary.Copy(other.Temp_Va1_Imaginary);
                Temp_Va2_Real.Copy(other.Temp_Va2_Real);
                Temp_Va2_Imaginary.Copy(other.Temp_Va2_Imaginary);
                Temp_Va3_Real.Copy(other.Temp_Va3_Real);
                Temp_Va3_Imaginary.Copy(other.Temp_Va3_Imaginary);
                Temp_Vb1_Real.Copy(other.Temp_Vb1_Real);
                Temp_Vb1_Imaginary.Copy(other.Temp_Vb1_Imaginary);
                Temp_Vb2_Real.Copy(other.Temp_Vb2_Real);
                Temp_Vb2_Imaginary.Copy(other.Temp_Vb2_Imaginary);
                Temp_Vb3_Real.Copy(other.Temp_Vb3_Real);
                Temp_Vb3_Imaginary.Copy(other.Temp_Vb3_Imaginary);

                // The _Actual family starts with the signal names of the six voltage channels.
                Temp_Va1_SignalName_Actual.Copy(other.Temp_Va1_SignalName_Actual);
                Temp_Va2_SignalName_Actual.Copy(other.Temp_Va2_SignalName_Actual);
                Temp_Va3_SignalName_Actual.Copy(other.Temp_Va3_SignalName_Actual);
                Temp_Vb1_SignalName_Actual.Copy(other.Temp_Vb1_SignalName_Actual);
                Temp_Vb2_SignalName_Actual.Copy(other.Temp_Vb2_SignalName_Actual);
                Temp_Vb3_SignalName_Actual.Copy(other.Temp_Vb3_SignalName_Actual);

                // Each voltage channel takes amplitude, first harmonic and phase in its _Actual
                // family, eighteen calls in all.
                Temp_Va1_Amplitude_Actual.Copy(other.Temp_Va1_Amplitude_Actual);
                Temp_Va1_Harmonic1_Actual.Copy(other.Temp_Va1_Harmonic1_Actual);
                Temp_Va1_Phase_Actual.Copy(other.Temp_Va1_Phase_Actual);
                Temp_Va2_Amplitude_Actual.Copy(other.Temp_Va2_Amplitude_Actual);
                Temp_Va2_Harmonic1_Actual.Copy(other.Temp_Va2_Harmonic1_Actual);
                Temp_Va2_Phase_Actual.Copy(other.Temp_Va2_Phase_Actual);
                Temp_Va3_Amplitude_Actual.Copy(other.Temp_Va3_Amplitude_Actual);
                Temp_Va3_Harmonic1_Actual.Copy(other.Temp_Va3_Harmonic1_Actual);
                Temp_Va3_Phase_Actual.Copy(other.Temp_Va3_Phase_Actual);
                Temp_Vb1_Amplitude_Actual.Copy(other.Temp_Vb1_Amplitude_Actual);
                Temp_Vb1_Harmonic1_Actual.Copy(other.Temp_Vb1_Harmonic1_Actual);
                Temp_Vb1_Phase_Actual.Copy(other.Temp_Vb1_Phase_Actual);
                Temp_Vb2_Amplitude_Actual.Copy(other.Temp_Vb2_Amplitude_Actual);
                Temp_Vb2_Harmonic1_Actual.Copy(other.Temp_Vb2_Harmonic1_Actual);
                Temp_Vb2_Phase_Actual.Copy(other.Temp_Vb2_Phase_Actual);
                Temp_Vb3_Amplitude_Actual.Copy(other.Temp_Vb3_Amplitude_Actual);
                Temp_Vb3_Harmonic1_Actual.Copy(other.Temp_Vb3_Harmonic1_Actual);
                Temp_Vb3_Phase_Actual.Copy(other.Temp_Vb3_Phase_Actual);

                // The _Actual real and imaginary pairs for Va1 to Vb3 take twelve calls.
                Temp_Va1_Real_Actual.Copy(other.Temp_Va1_Real_Actual);
                Temp_Va1_Imaginary_Actual.Copy(other.Temp_Va1_Imaginary_Actual);
                Temp_Va2_Real_Actual.Copy(other.Temp_Va2_Real_Actual);
                Temp_Va2_Imaginary_Actual.Copy(other.Temp_Va2_Imaginary_Actual);
                Temp_Va3_Real_Actual.Copy(other.Temp_Va3_Real_Actual);
                Temp_Va3_Imaginary_Actual.Copy(other.Temp_Va3_Imaginary_Actual);
                Temp_Vb1_Real_Actual.Copy(other.Temp_Vb1_Real_Actual);
                Temp_Vb1_Imaginary_Actual.Copy(other.Temp_Vb1_Imaginary_Actual);
                Temp_Vb2_Real_Actual.Copy(other.Temp_Vb2_Real_Actual);
                Temp_Vb2_Imaginary_Actual.Copy(other.Temp_Vb2_Imaginary_Actual);
                Temp_Vb3_Real_Actual.Copy(other.Temp_Vb3_Real_Actual);
                Temp_Vb3_Imaginary_Actual.Copy(other.Temp_Vb3_Imaginary_Actual);

                // The _Current family for the voltage channels starts with the signal names of the
                // six channels.
                Temp_Va1_SignalName_Current.Copy(other.Temp_Va1_SignalName_Current);
                Temp_Va2_SignalName_Current.Copy(other.Temp_Va2_SignalName_Current);
                Temp_Va3_SignalName_Current.Copy(other.Temp_Va3_SignalName_Current);
                Temp_Vb1_SignalName_Current.Copy(other.Temp_Vb1_SignalName_Current);
                Temp_Vb2_SignalName_Current.Copy(other.Temp_Vb2_SignalName_Current);
                Temp_Vb3_SignalName_Current.Copy(other.Temp_Vb3_SignalName_Current);

                // The _Current amplitude, first harmonic and phase of the six voltage channels
                // take eighteen calls.
                Temp_Va1_Amplitude_Current.Copy(other.Temp_Va1_Amplitude_Current);
                Temp_Va1_Harmonic1_Current.Copy(other.Temp_Va1_Harmonic1_Current);
                Temp_Va1_Phase_Current.Copy(other.Temp_Va1_Phase_Current);
                Temp_Va2_Amplitude_Current.Copy(other.Temp_Va2_Amplitude_Current);
                Temp_Va2_Harmonic1_Current.Copy(other.Temp_Va2_Harmonic1_Current);
                Temp_Va2_Phase_Current.Copy(other.Temp_Va2_Phase_Current);
                Temp_Va3_Amplitude_Current.Copy(other.Temp_Va3_Amplitude_Current);
                Temp_Va3_Harmonic1_Current.Copy(other.Temp_Va3_Harmonic1_Current);
                Temp_Va3_Phase_Current.Copy(other.Temp_Va3_Phase_Current);
                Temp_Vb1_Amplitude_Current.Copy(other.Temp_Vb1_Amplitude_Current);
                Temp_Vb1_Harmonic1_Current.Copy(other.Temp_Vb1_Harmonic1_Current);
                Temp_Vb1_Phase_Current.Copy(other.Temp_Vb1_Phase_Current);
                Temp_Vb2_Amplitude_Current.Copy(other.Temp_Vb2_Amplitude_Current);
                Temp_Vb2_Harmonic1_Current.Copy(other.Temp_Vb2_Harmonic1_Current);
                Temp_Vb2_Phase_Current.Copy(other.Temp_Vb2_Phase_Current);
                Temp_Vb3_Amplitude_Current.Copy(other.Temp_Vb3_Amplitude_Current);
                Temp_Vb3_Harmonic1_Current.Copy(other.Temp_Vb3_Harmonic1_Current);
                Temp_Vb3_Phase_Current.Copy(other.Temp_Vb3_Phase_Current);

                // The _Current real and imaginary pairs close the voltage-channel Temp_ members.
                Temp_Va1_Real_Current.Copy(other.Temp_Va1_Real_Current);
                Temp_Va1_Imaginary_Current.Copy(other.Temp_Va1_Imaginary_Current);
                Temp_Va2_Real_Current.Copy(other.Temp_Va2_Real_Current);
                Temp_Va2_Imaginary_Current.Copy(other.Temp_Va2_Imaginary_Current);
                Temp_Va3_Real_Current.Copy(other.Temp_Va3_Real_Current);
                Temp_Va3_Imaginary_Current.Copy(other.Temp_Va3_Imaginary_Current);
                Temp_Vb1_Real_Current.Copy(other.Temp_Vb1_Real_Current);
                Temp_Vb1_Imaginary_Current.Copy(other.Temp_Vb1_Imaginary_Current);
                Temp_Vb2_Real_Current.Copy(other.Temp_Vb2_Real_Current);
                Temp_Vb2_Imaginary_Current.Copy(other.Temp_Vb2_Imaginary_Current);
                Temp_Vb3_Real_Current.Copy(other.Temp_Vb3_Real_Current);
                Temp_Vb3_Imaginary_Current.Copy(other.Temp_Vb3_Imaginary_Current);

                // The current channels Ia1 to Ib3 receive the base family and the _Actual family
                // in this method, in the same layout as the voltage channels. This block starts
                // with the base signal names.
                Temp_Ia1_SignalName.Copy(other.Temp_Ia1_SignalName);
                Temp_Ia2_SignalName.Copy(other.Temp_Ia2_SignalName);
                Temp_Ia3_SignalName.Copy(other.Temp_Ia3_SignalName);
                Temp_Ib1_SignalName.Copy(other.Temp_Ib1_SignalName);
                Temp_Ib2_SignalName.Copy(other.Temp_Ib2_SignalName);
                Temp_Ib3_SignalName.Copy(other.Temp_Ib3_SignalName);

                // The base real and imaginary pairs for the six current channels take twelve
                // calls.
                Temp_Ia1_Real.Copy(other.Temp_Ia1_Real);
                Temp_Ia1_Imaginary.Copy(other.Temp_Ia1_Imaginary);
                Temp_Ia2_Real.Copy(other.Temp_Ia2_Real);
                Temp_Ia2_Imaginary.Copy(other.Temp_Ia2_Imaginary);
                Temp_Ia3_Real.Copy(other.Temp_Ia3_Real);
                Temp_Ia3_Imaginary.Copy(other.Temp_Ia3_Imaginary);
                Temp_Ib1_Real.Copy(other.Temp_Ib1_Real);
                Temp_Ib1_Imaginary.Copy(other.Temp_Ib1_Imaginary);
                Temp_Ib2_Real.Copy(other.Temp_Ib2_Real);
                Temp_Ib2_Imaginary.Copy(other.Temp_Ib2_Imaginary);
                Temp_Ib3_Real.Copy(other.Temp_Ib3_Real);
                Temp_Ib3_Imaginary.Copy(other.Temp_Ib3_Imaginary);

                // The _Actual signal names for the current channels come next.
                Temp_Ia1_SignalName_Actual.Copy(other.Temp_Ia1_SignalName_Actual);
                Temp_Ia2_SignalName_Actual.Copy(other.Temp_Ia2_SignalName_Actual);
                Temp_Ia3_SignalName_Actual.Copy(other.Temp_Ia3_SignalName_Actual);
                Temp_Ib1_SignalName_Actual.Copy(other.Temp_Ib1_SignalName_Actual);
                Temp_Ib2_SignalName_Actual.Copy(other.Temp_Ib2_SignalName_Actual);
                Temp_Ib3_SignalName_Actual.Copy(other.Temp_Ib3_SignalName_Actual);

                // The _Actual amplitude, first harmonic and phase of the six current channels take
                // eighteen calls.
                Temp_Ia1_Amplitude_Actual.Copy(other.Temp_Ia1_Amplitude_Actual);
                Temp_Ia1_Harmonic1_Actual.Copy(other.Temp_Ia1_Harmonic1_Actual);
                Temp_Ia1_Phase_Actual.Copy(other.Temp_Ia1_Phase_Actual);
                Temp_Ia2_Amplitude_Actual.Copy(other.Temp_Ia2_Amplitude_Actual);
                Temp_Ia2_Harmonic1_Actual.Copy(other.Temp_Ia2_Harmonic1_Actual);
                Temp_Ia2_Phase_Actual.Copy(other.Temp_Ia2_Phase_Actual);
                Temp_Ia3_Amplitude_Actual.Copy(other.Temp_Ia3_Amplitude_Actual);
                Temp_Ia3_Harmonic1_Actual.Copy(other.Temp_Ia3_Harmonic1_Actual);
                Temp_Ia3_Phase_Actual.Copy(other.Temp_Ia3_Phase_Actual);
                Temp_Ib1_Amplitude_Actual.Copy(other.Temp_Ib1_Amplitude_Actual);
                Temp_Ib1_Harmonic1_Actual.Copy(other.Temp_Ib1_Harmonic1_Actual);
                Temp_Ib1_Phase_Actual.Copy(other.Temp_Ib1_Phase_Actual);
                Temp_Ib2_Amplitude_Actual.Copy(other.Temp_Ib2_Amplitude_Actual);
                Temp_Ib2_Harmonic1_Actual.Copy(other.Temp_Ib2_Harmonic1_Actual);
                Temp_Ib2_Phase_Actual.Copy(other.Temp_Ib2_Phase_Actual);
                Temp_Ib3_Amplitude_Actual.Copy(other.Temp_Ib3_Amplitude_Actual);
                Temp_Ib3_Harmonic1_Actual.Copy(other.Temp_Ib3_Harmonic1_Actual);
                Temp_Ib3_Phase_Actual.Copy(other.Temp_Ib3_Phase_Actual);

                // The _Actual real and imaginary pairs for the current channels close this family.
                Temp_Ia1_Real_Actual.Copy(other.Temp_Ia1_Real_Actual);
                Temp_Ia1_Imaginary_Actual.Copy(other.Temp_Ia1_Imaginary_Actual);
                Temp_Ia2_Real_Actual.Copy(other.Temp_Ia2_Real_Actual);
                Temp_Ia2_Imaginary_Actual.Copy(other.Temp_Ia2_Imaginary_Actual);
                Temp_Ia3_Real_Actual.Copy(other.Temp_Ia3_Real_Actual);
                Temp_Ia3_Imaginary_Actual.Copy(other.Temp_Ia3_Imaginary_Actual);
                Temp_Ib1_Real_Actual.Copy(other.Temp_Ib1_Real_Actual);
                Temp_Ib1_Imaginary_Actual.Copy(other.Temp_Ib1_Imaginary_Actual);
                Temp_Ib2_Real_Actual.Copy(other.Temp_Ib2_Real_Actual);
                Temp_Ib2_Imaginary_Actual.Copy(other.Temp_Ib2_Imaginary_Actual);
                Temp_Ib3_Real_Actual.Copy(other.Temp_Ib3_Real_Actual);
                Temp_Ib3_Imaginary_Actual.Copy(other.Temp_Ib3_Imaginary_Actual);

                // The real and imaginary parts of the voltage sequence members come first,
                // followed by VL1L2's amplitude, real and imaginary. VL1L2's phase is copied a few
                // lines below.
                Temp_V0_Real.Copy(other.Temp_V0_Real);
                Temp_V0_Imaginary.Copy(other.Temp_V0_Imaginary);
                Temp_V1_Real.Copy(other.Temp_V1_Real);
                Temp_V1_Imaginary.Copy(other.Temp_V1_Imaginary);
                Temp_V2_Real.Copy(other.Temp_V2_Real);
                Temp_V2_Imaginary.Copy(other.Temp_V2_Imaginary);
                Temp_V12_Real.Copy(other.Temp_V12_Real);
                Temp_V12_Imaginary.Copy(other.Temp_V12_Imaginary);
                Temp_VL1L2_Amplitude.Copy(other.Temp_VL1L2_Amplitude);
                Temp_VL1L2_Real.Copy(other.Temp_VL1L2_Real);
                Temp_VL1L2_Imaginary.Copy(other.Temp_VL1L2_Imaginary);

                // I0 to I2 take real and imaginary parts, and I2PerI1 takes all four members:
                // amplitude, phase, real and imaginary.
                Temp_I0_Real.Copy(other.Temp_I0_Real);
                Temp_I0_Imaginary.Copy(other.Temp_I0_Imaginary);
                Temp_I1_Real.Copy(other.Temp_I1_Real);
                Temp_I1_Imaginary.Copy(other.Temp_I1_Imaginary);
                Temp_I2_Real.Copy(other.Temp_I2_Real);
                Temp_I2_Imaginary.Copy(other.Temp_I2_Imaginary);
                Temp_I2PerI1_Amplitude.Copy(other.Temp_I2PerI1_Amplitude);
                Temp_I2PerI1_Phase.Copy(other.Temp_I2PerI1_Phase);
                Temp_I2PerI1_Real.Copy(other.Temp_I2PerI1_Real);
                Temp_I2PerI1_Imaginary.Copy(other.Temp_I2PerI1_Imaginary);

                // VL2L3 takes four members here, while VL3L1 takes three and gets its phase below.
                Temp_VL2L3_Amplitude.Copy(other.Temp_VL2L3_Amplitude);
                Temp_VL2L3_Phase.Copy(other.Temp_VL2L3_Phase);
                Temp_VL2L3_Real.Copy(other.Temp_VL2L3_Real);
                Temp_VL2L3_Imaginary.Copy(other.Temp_VL2L3_Imaginary);
                Temp_VL3L1_Amplitude.Copy(other.Temp_VL3L1_Amplitude);
                Temp_VL3L1_Real.Copy(other.Temp_VL3L1_Real);
                Temp_VL3L1_Imaginary.Copy(other.Temp_VL3L1_Imaginary);

                // These two phase members are copied apart from their groups. No step in this
                // method depends on that placement.
                Temp_VL1L2_Phase.Copy(other.Temp_VL1L2_Phase);
                Temp_VL3L1_Phase.Copy(other.Temp_VL3L1_Phase);

                // The signal names for the four S members are copied in one block.
                Temp_S1_SignalName.Copy(other.Temp_S1_SignalName);
                Temp_S2_SignalName.Copy(other.Temp_S2_SignalName);
                Temp_S3_SignalName.Copy(other.Temp_S3_SignalName);
                Temp_Sv_SignalName.Copy(other.Temp_Sv_SignalName);

                // The fault voltage and current Temp_ members each take a signal name, a real part
                // and an imaginary part.
                Temp_VFault_SignalName.Copy(other.Temp_VFault_SignalName);
                Temp_VFault_Real.Copy(other.Temp_VFault_Real);
                Temp_VFault_Imaginary.Copy(other.Temp_VFault_Imaginary);

                Temp_IFault_SignalName.Copy(other.Temp_IFault_SignalName);
                Temp_IFault_Real.Copy(other.Temp_IFault_Real);
                Temp_IFault_Imaginary.Copy(other.Temp_IFault_Imaginary);

                // The signal names for the fault impedance, its phase, ZPercent and SIR are copied
                // together.
                Temp_ZFault_SignalName.Copy(other.Temp_ZFault_SignalName);
                Temp_ZFault_Phase_SignalName.Copy(other.Temp_ZFault_Phase_SignalName);
                Temp_ZPercent_SignalName.Copy(other.Temp_ZPercent_SignalName);
                Temp_SIR_SignalName.Copy(other.Temp_SIR_SignalName);

                // VE takes amplitude, real, imaginary and phase, followed by the AngleVI phase.
                Temp_VE_Amplitude.Copy(other.Temp_VE_Amplitude);
                Temp_VE_Real.Copy(other.Temp_VE_Real);
                Temp_VE_Imaginary.Copy(other.Temp_VE_Imaginary);
                Temp_VE_Phase.Copy(other.Temp_VE_Phase);
                Temp_AngleVI_Phase.Copy(other.Temp_AngleVI_Phase);

                // IE and IE_B each take phase, amplitude, real and imaginary.
                Temp_IE_Phase.Copy(other.Temp_IE_Phase);
                Temp_IE_Amplitude.Copy(other.Temp_IE_Amplitude);
                Temp_IE_Real.Copy(other.Temp_IE_Real);
                Temp_IE_Imaginary.Copy(other.Temp_IE_Imaginary);

                Temp_IE_B_Phase.Copy(other.Temp_IE_B_Phase);
                Temp_IE_B_Amplitude.Copy(other.Temp_IE_B_Amplitude);
                Temp_IE_B_Real.Copy(other.Temp_IE_B_Real);
                Temp_IE_B_Imaginary.Copy(other.Temp_IE_B_Imaginary);

                // The amplitudes of the PF and S values are copied as stored.
                Temp_PFv_Amplitude.Copy(other.Temp_PFv_Amplitude);
                Temp_PFa_Amplitude.Copy(other.Temp_PFa_Amplitude);
                Temp_PFc_Amplitude.Copy(other.Temp_PFc_Amplitude);
                Temp_Sa_Amplitude.Copy(other.Temp_Sa_Amplitude);
                Temp_Sc_Amplitude.Copy(other.Temp_Sc_Amplitude);

                // The three self-analog-output Temp_ members are copied through their own Copy.
                Temp_AnalogOutput_LE_Self.Copy(other.Temp_AnalogOutput_LE_Self);
                Temp_AnalogOutput_LL_Self.Copy(other.Temp_AnalogOutput_LL_Self);
                Temp_AnalogOutput_LLL_Self.Copy(other.Temp_AnalogOutput_LLL_Self);

                // ZFaultRX takes only its real and imaginary parts here, and its signal name
                // follows further down.
                Temp_ZFaultRX_Real.Copy(other.Temp_ZFaultRX_Real);
                Temp_ZFaultRX_Imaginary.Copy(other.Temp_ZFaultRX_Imaginary);

                // Signal names for VE and the three line-to-line voltages are copied together.
                Temp_VE_SignalName.Copy(other.Temp_VE_SignalName);
                Temp_VL1L2_SignalName.Copy(other.Temp_VL1L2_SignalName);
                Temp_VL2L3_SignalName.Copy(other.Temp_VL2L3_SignalName);
                Temp_VL3L1_SignalName.Copy(other.Temp_VL3L1_SignalName);

                // Signal names for the voltage sequence members are copied together.
                Temp_V1_SignalName.Copy(other.Temp_V1_SignalName);
                Temp_V2_SignalName.Copy(other.Temp_V2_SignalName);
                Temp_V12_SignalName.Copy(other.Temp_V12_SignalName);
                Temp_V0_SignalName.Copy(other.Temp_V0_SignalName);

                // Signal names for the earth and sequence currents come first, then the VE to IE
                // angle name and its phase.
                Temp_IE_SignalName.Copy(other.Temp_IE_SignalName);
                Temp_IE_B_SignalName.Copy(other.Temp_IE_B_SignalName);
                Temp_I1_SignalName.Copy(other.Temp_I1_SignalName);
                Temp_I2_SignalName.Copy(other.Temp_I2_SignalName);
                Temp_I2PerI1_SignalName.Copy(other.Temp_I2PerI1_SignalName);
                Temp_I0_SignalName.Copy(other.Temp_I0_SignalName);
                Temp_Angle_VE_IE_SignalName.Copy(other.Temp_Angle_VE_IE_SignalName);
                Temp_Angle_VE_IE_Phase.Copy(other.Temp_Angle_VE_IE_Phase);

                // The three angle pairs each take a signal name followed by a phase.
                Temp_Angle_VBC_IA_SignalName.Copy(other.Temp_Angle_VBC_IA_SignalName);
                Temp_Angle_VBC_IA_Phase.Copy(other.Temp_Angle_VBC_IA_Phase);
                Temp_Angle_VAB_IC_SignalName.Copy(other.Temp_Angle_VAB_IC_SignalName);
                Temp_Angle_VAB_IC_Phase.Copy(other.Temp_Angle_VAB_IC_Phase);
                Temp_Angle_VCA_IB_SignalName.Copy(other.Temp_Angle_VCA_IB_SignalName);
                Temp_Angle_VCA_IB_Phase.Copy(other.Temp_Angle_VCA_IB_Phase);

                // The five signal names for the PF and S members are copied in one block.
                Temp_PFv_SignalName.Copy(other.Temp_PFv_SignalName);
                Temp_Sa_SignalName.Copy(other.Temp_Sa_SignalName);
                Temp_PFa_SignalName.Copy(other.Temp_PFa_SignalName);
                Temp_Sc_SignalName.Copy(other.Temp_Sc_SignalName);
                Temp_PFc_SignalName.Copy(other.Temp_PFc_SignalName);

                // Signal names for the AngleVI, ZFaultRX and test current and voltage members are
                // copied together.
                Temp_AngleVI_SignalName.Copy(other.Temp_AngleVI_SignalName);
                Temp_ZFaultRX_SignalName.Copy(other.Temp_ZFaultRX_SignalName);
                Temp_ITest_SignalName.Copy(other.Temp_ITest_SignalName);
                Temp_VTest_SignalName.Copy(other.Temp_VTest_SignalName);

                // The analog-output signal names for LE, LL, LLL and SIR are copied in one block.
                Temp_AnalogOutput_LE_SignalName.Copy(other.Temp_AnalogOutput_LE_SignalName);
                Temp_AnalogOutput_LL_SignalName.Copy(other.Temp_AnalogOutput_LL_SignalName);
                Temp_AnalogOutput_LLL_SignalName.Copy(other.Temp_AnalogOutput_LLL_SignalName);
                Temp_AnalogOutput_SIR_SignalName.Copy(other.Temp_AnalogOutput_SIR_SignalName);

                // Sixteen analog-output signal-name members for the source-impedance and
                // short-circuit values are each copied once, one call per member.
                Temp_AnalogOutput_ZS_Amplitude_SignalName.Copy(other.Temp_AnalogOutput_ZS_Amplitude_SignalName);
                Temp_AnalogOutput_ZS_Phase_SignalName.Copy(other.Temp_AnalogOutput_ZS_Phase_SignalName);
                Temp_AnalogOutput_KS_Amplitude_SignalName.Copy(other.Temp_AnalogOutput_KS_Amplitude_SignalName);
                Temp_AnalogOutput_KS_Phase_SignalName.Copy(other.Temp_AnalogOutput_KS_Phase_SignalName);
                Temp_AnalogOutput_ZS0_Amplitude_SignalName.Copy(other.Temp_AnalogOutput_ZS0_Amplitude_SignalName);
                Temp_AnalogOutput_ZS0_Phase_SignalName.Copy(other.Temp_AnalogOutput_ZS0_Phase_SignalName);
                Temp_AnalogOutput_ZS_Real_SignalName.Copy(other.Temp_AnalogOutput_ZS_Real_SignalName);
                Temp_AnalogOutput_ZS_Imaginary_SignalName.Copy(other.Temp_AnalogOutput_ZS_Imaginary_SignalName);
                Temp_AnalogOutput_RSERS_SignalName.Copy(other.Temp_AnalogOutput_RSERS_SignalName);
                Temp_AnalogOutput_XSEXS_SignalName.Copy(other.Temp_AnalogOutput_XSEXS_SignalName);
                Temp_AnalogOutput_SSCLLL_SignalName.Copy(other.Temp_AnalogOutput_SSCLLL_SignalName);
                Temp_AnalogOutput_ICLLL_SignalName.Copy(other.Temp_AnalogOutput_ICLLL_SignalName);
                Temp_AnalogOutput_SSC_XRLLL_SignalName.Copy(other.Temp_AnalogOutput_SSC_XRLLL_SignalName);
                Temp_AnalogOutput_SSCLE_SignalName.Copy(other.Temp_AnalogOutput_SSCLE_SignalName);
                Temp_AnalogOutput_ISCLE_SignalName.Copy(other.Temp_AnalogOutput_ISCLE_SignalName);
                Temp_AnalogOutput_SSC_XRLE_SignalName.Copy(other.Temp_AnalogOutput_SSC_XRLE_SignalName);

                // The RI signal names for S1, S2, S3 and Sv are copied together.
                Temp_S1_RI_SignalName.Copy(other.Temp_S1_RI_SignalName);
                Temp_S2_RI_SignalName.Copy(other.Temp_S2_RI_SignalName);
                Temp_S3_RI_SignalName.Copy(other.Temp_S3_RI_SignalName);
                Temp_Sv_RI_SignalName.Copy(other.Temp_Sv_RI_SignalName);

                // Their real and imaginary parts take eight calls.
                Temp_S1_RI_Real.Copy(other.Temp_S1_RI_Real);
                Temp_S1_RI_Imaginary.Copy(other.Temp_S1_RI_Imaginary);
                Temp_S2_RI_Real.Copy(other.Temp_S2_RI_Real);
                Temp_S2_RI_Imaginary.Copy(other.Temp_S2_RI_Imaginary);
                Temp_S3_RI_Real.Copy(other.Temp_S3_RI_Real);
                Temp_S3_RI_Imaginary.Copy(other.Temp_S3_RI_Imaginary);
                Temp_Sv_RI_Real.Copy(other.Temp_Sv_RI_Real);
                Temp_Sv_RI_Imaginary.Copy(other.Temp_Sv_RI_Imaginary);

                // Bin1 to Bin10 repeat one six-member pattern, 60 calls in all. Each takes
                // SignalName, Amplitude, Harmonic1, Phase, Real and Imaginary.
                Temp_Bin1_SignalName.Copy(other.Temp_Bin1_SignalName);
                Temp_Bin1_Amplitude.Copy(other.Temp_Bin1_Amplitude);
                Temp_Bin1_Harmonic1.Copy(other.Temp_Bin1_Harmonic1);
                Temp_Bin1_Phase.Copy(other.Temp_Bin1_Phase);
                Temp_Bin1_Real.Copy(other.Temp_Bin1_Real);
                Temp_Bin1_Imaginary.Copy(other.Temp_Bin1_Imaginary);

                // Bin2 follows the same six-member pattern as Bin1.
                Temp_Bin2_SignalName.Copy(other.Temp_Bin2_SignalName);
                Temp_Bin2_Amplitude.Copy(other.Temp_Bin2_Amplitude);
                Temp_Bin2_Harmonic1.Copy(other.Temp_Bin2_Harmonic1);
                Temp_Bin2_Phase.Copy(other.Temp_Bin2_Phase);
                Temp_Bin2_Real.Copy(other.Temp_Bin2_Real);
                Temp_Bin2_Imaginary.Copy(other.Temp_Bin2_Imaginary);

                // Bin3 follows the same pattern.
                Temp_Bin3_SignalName.Copy(other.Temp_Bin3_SignalName);
                Temp_Bin3_Amplitude.Copy(other.Temp_Bin3_Amplitude);
                Temp_Bin3_Harmonic1.Copy(other.Temp_Bin3_Harmonic1);
                Temp_Bin3_Phase.Copy(other.Temp_Bin3_Phase);
                Temp_Bin3_Real.Copy(other.Temp_Bin3_Real);
                Temp_Bin3_Imaginary.Copy(other.Temp_Bin3_Imaginary);

                // Bin4 follows the same pattern.
                Temp_Bin4_SignalName.Copy(other.Temp_Bin4_SignalName);
                Temp_Bin4_Amplitude.Copy(other.Temp_Bin4_Amplitude);
                Temp_Bin4_Harmonic1.Copy(other.Temp_Bin4_Harmonic1);
                Temp_Bin4_Phase.Copy(other.Temp_Bin4_Phase);
                Temp_Bin4_Real.Copy(other.Temp_Bin4_Real);
                Temp_Bin4_Imaginary.Copy(other.Temp_Bin4_Imaginary);

                // Bin5 follows the same pattern.
                Temp_Bin5_SignalName.Copy(other.Temp_Bin5_SignalName);
                Temp_Bin5_Amplitude.Copy(other.Temp_Bin5_Amplitude);
                Temp_Bin5_Harmonic1.Copy(other.Temp_Bin5_Harmonic1);
                Temp_Bin5_Phase.Copy(other.Temp_Bin5_Phase);
                Temp_Bin5_Real.Copy(other.Temp_Bin5_Real);
                Temp_Bin5_Imaginary.Copy(other.Temp_Bin5_Imaginary);

                // Bin6 follows the same pattern.
                Temp_Bin6_SignalName.Copy(other.Temp_Bin6_SignalName);
                Temp_Bin6_Amplitude.Copy(other.Temp_Bin6_Amplitude);
                Temp_Bin6_Harmonic1.Copy(other.Temp_Bin6_Harmonic1);
                Temp_Bin6_Phase.Copy(other.Temp_Bin6_Phase);
                Temp_Bin6_Real.Copy(other.Temp_Bin6_Real);
                Temp_Bin6_Imaginary.Copy(other.Temp_Bin6_Imaginary);

                // Bin7 follows the same pattern.
                Temp_Bin7_SignalName.Copy(other.Temp_Bin7_SignalName);
                Temp_Bin7_Amplitude.Copy(other.Temp_Bin7_Amplitude);
                Temp_Bin7_Harmonic1.Copy(other.Temp_Bin7_Harmonic1);
                Temp_Bin7_Phase.Copy(other.Temp_Bin7_Phase);
                Temp_Bin7_Real.Copy(other.Temp_Bin7_Real);
                Temp_Bin7_Imaginary.Copy(other.Temp_Bin7_Imaginary);

                // Bin8 follows the same pattern.
                Temp_Bin8_SignalName.Copy(other.Temp_Bin8_SignalName);
                Temp_Bin8_Amplitude.Copy(other.Temp_Bin8_Amplitude);
                Temp_Bin8_Harmonic1.Copy(other.Temp_Bin8_Harmonic1);
                Temp_Bin8_Phase.Copy(other.Temp_Bin8_Phase);
                Temp_Bin8_Real.Copy(other.Temp_Bin8_Real);
                Temp_Bin8_Imaginary.Copy(other.Temp_Bin8_Imaginary);

                // Bin9 follows the same pattern.
                Temp_Bin9_SignalName.Copy(other.Temp_Bin9_SignalName);
                Temp_Bin9_Amplitude.Copy(other.Temp_Bin9_Amplitude);
                Temp_Bin9_Harmonic1.Copy(other.Temp_Bin9_Harmonic1);
                Temp_Bin9_Phase.Copy(other.Temp_Bin9_Phase);
                Temp_Bin9_Real.Copy(other.Temp_Bin9_Real);
                Temp_Bin9_Imaginary.Copy(other.Temp_Bin9_Imaginary);

                // Bin10 is the last of the ten.
                Temp_Bin10_SignalName.Copy(other.Temp_Bin10_SignalName);
                Temp_Bin10_Amplitude.Copy(other.Temp_Bin10_Amplitude);
                Temp_Bin10_Harmonic1.Copy(other.Temp_Bin10_Harmonic1);
                Temp_Bin10_Phase.Copy(other.Temp_Bin10_Phase);
                Temp_Bin10_Real.Copy(other.Temp_Bin10_Real);
                Temp_Bin10_Imaginary.Copy(other.Temp_Bin10_Imaginary);

                // Calculated01 to Calculated20 each take a signal name and an amplitude, forty
                // calls in all. Their values are copied, not recalculated.
                Temp_Calculated01_SignalName.Copy(other.Temp_Calculated01_SignalName);
                Temp_Calculated01_Amplitude.Copy(other.Temp_Calculated01_Amplitude);
                Temp_Calculated02_SignalName.Copy(other.Temp_Calculated02_SignalName);
                Temp_Calculated02_Amplitude.Copy(other.Temp_Calculated02_Amplitude);
                Temp_Calculated03_SignalName.Copy(other.Temp_Calculated03_SignalName);
                Temp_Calculated03_Amplitude.Copy(other.Temp_Calculated03_Amplitude);
                Temp_Calculated04_SignalName.Copy(other.Temp_Calculated04_SignalName);
                Temp_Calculated04_Amplitude.Copy(other.Temp_Calculated04_Amplitude);
                Temp_Calculated05_SignalName.Copy(other.Temp_Calculated05_SignalName);
                Temp_Calculated05_Amplitude.Copy(other.Temp_Calculated05_Amplitude);
                Temp_Calculated06_SignalName.Copy(other.Temp_Calculated06_SignalName);
                Temp_Calculated06_Amplitude.Copy(other.Temp_Calculated06_Amplitude);
                Temp_Calculated07_SignalName.Copy(other.Temp_Calculated07_SignalName);
                Temp_Calculated07_Amplitude.Copy(other.Temp_Calculated07_Amplitude);
                Temp_Calculated08_SignalName.Copy(other.Temp_Calculated08_SignalName);
                Temp_Calculated08_Amplitude.Copy(other.Temp_Calculated08_Amplitude);
                Temp_Calculated09_SignalName.Copy(other.Temp_Calculated09_SignalName);
                Temp_Calculated09_Amplitude.Copy(other.Temp_Calculated09_Amplitude);
                Temp_Calculated10_SignalName.Copy(other.Temp_Calculated10_SignalName);
                Temp_Calculated10_Amplitude.Copy(other.Temp_Calculated10_Amplitude);
                Temp_Calculated11_SignalName.Copy(other.Temp_Calculated11_SignalName);
                Temp_Calculated11_Amplitude.Copy(other.Temp_Calculated11_Amplitude);
                Temp_Calculated12_SignalName.Copy(other.Temp_Calculated12_SignalName);
                Temp_Calculated12_Amplitude.Copy(other.Temp_Calculated12_Amplitude);
                Temp_Calculated13_SignalName.Copy(other.Temp_Calculated13_SignalName);
                Temp_Calculated13_Amplitude.Copy(other.Temp_Calculated13_Amplitude);
                Temp_Calculated14_SignalName.Copy(other.Temp_Calculated14_SignalName);
                Temp_Calculated14_Amplitude.Copy(other.Temp_Calculated14_Amplitude);
                Temp_Calculated15_SignalName.Copy(other.Temp_Calculated15_SignalName);
                Temp_Calculated15_Amplitude.Copy(other.Temp_Calculated15_Amplitude);
                Temp_Calculated16_SignalName.Copy(other.Temp_Calculated16_SignalName);
                Temp_Calculated16_Amplitude.Copy(other.Temp_Calculated16_Amplitude);
                Temp_Calculated17_SignalName.Copy(other.Temp_Calculated17_SignalName);
                Temp_Calculated17_Amplitude.Copy(other.Temp_Calculated17_Amplitude);
                Temp_Calculated18_SignalName.Copy(other.Temp_Calculated18_SignalName);
                Temp_Calculated18_Amplitude.Copy(other.Temp_Calculated18_Amplitude);
                Temp_Calculated19_SignalName.Copy(other.Temp_Calculated19_SignalName);
                Temp_Calculated19_Amplitude.Copy(other.Temp_Calculated19_Amplitude);
                Temp_Calculated20_SignalName.Copy(other.Temp_Calculated20_SignalName);
                Temp_Calculated20_Amplitude.Copy(other.Temp_Calculated20_Amplitude);

                // Six bias and differential combinations take three members each: phases A, B and
                // C, each in LN and LL form, with SignalName, Real and Imaginary.
                Temp_Ibias_Idiff_A_LN_SignalName.Copy(other.Temp_Ibias_Idiff_A_LN_SignalName);
                Temp_Ibias_Idiff_A_LN_Real.Copy(other.Temp_Ibias_Idiff_A_LN_Real);
                Temp_Ibias_Idiff_A_LN_Imaginary.Copy(other.Temp_Ibias_Idiff_A_LN_Imaginary);

                Temp_Ibias_Idiff_B_LN_SignalName.Copy(other.Temp_Ibias_Idiff_B_LN_SignalName);
                Temp_Ibias_Idiff_B_LN_Real.Copy(other.Temp_Ibias_Idiff_B_LN_Real);
                Temp_Ibias_Idiff_B_LN_Imaginary.Copy(other.Temp_Ibias_Idiff_B_LN_Imaginary);

                Temp_Ibias_Idiff_C_LN_SignalName.Copy(other.Temp_Ibias_Idiff_C_LN_SignalName);
                Temp_Ibias_Idiff_C_LN_Real.Copy(other.Temp_Ibias_Idiff_C_LN_Real);
                Temp_Ibias_Idiff_C_LN_Imaginary.Copy(other.Temp_Ibias_Idiff_C_LN_Imaginary);

                // The LL combinations repeat the LN layout.
                Temp_Ibias_Idiff_A_LL_SignalName.Copy(other.Temp_Ibias_Idiff_A_LL_SignalName);
                Temp_Ibias_Idiff_A_LL_Real.Copy(other.Temp_Ibias_Idiff_A_LL_Real);
                Temp_Ibias_Idiff_A_LL_Imaginary.Copy(other.Temp_Ibias_Idiff_A_LL_Imaginary);

                Temp_Ibias_Idiff_B_LL_SignalName.Copy(other.Temp_Ibias_Idiff_B_LL_SignalName);
                Temp_Ibias_Idiff_B_LL_Real.Copy(other.Temp_Ibias_Idiff_B_LL_Real);
                Temp_Ibias_Idiff_B_LL_Imaginary.Copy(other.Temp_Ibias_Idiff_B_LL_Imaginary);

                Temp_Ibias_Idiff_C_LL_SignalName.Copy(other.Temp_Ibias_Idiff_C_LL_SignalName);
                Temp_Ibias_Idiff_C_LL_Real.Copy(other.Temp_Ibias_Idiff_C_LL_Real);
                Temp_Ibias_Idiff_C_LL_Imaginary.Copy(other.Temp_Ibias_Idiff_C_LL_Imaginary);

                // Six impedance loops, ZAN, ZBN, ZCN, ZAB, ZBC and ZCA, take five members each:
                // SignalName, Amplitude, Phase, Real and Imaginary. That is thirty calls in all.
                Temp_ZAN_SignalName.Copy(other.Temp_ZAN_SignalName);
                Temp_ZAN_Amplitude.Copy(other.Temp_ZAN_Amplitude);
                Temp_ZAN_Phase.Copy(other.Temp_ZAN_Phase);
                Temp_ZAN_Real.Copy(other.Temp_ZAN_Real);
                Temp_ZAN_Imaginary.Copy(other.Temp_ZAN_Imaginary);

                Temp_ZBN_SignalName.Copy(other.Temp_ZBN_SignalName);
                Temp_ZBN_Amplitude.Copy(other.Temp_ZBN_Amplitude);
                Temp_ZBN_Phase.Copy(other.Temp_ZBN_Phase);
                Temp_ZBN_Real.Copy(other.Temp_ZBN_Real);
                Temp_ZBN_Imaginary.Copy(other.Temp_ZBN_Imaginary);

                Temp_ZCN_SignalName.Copy(other.Temp_ZCN_SignalName);
                Temp_ZCN_Amplitude.Copy(other.Temp_ZCN_Amplitude);
                Temp_ZCN_Phase.Copy(other.Temp_ZCN_Phase);
                Temp_ZCN_Real.Copy(other.Temp_ZCN_Real);
                Temp_ZCN_Imaginary.Copy(other.Temp_ZCN_Imaginary);

                // The line-to-line loops follow the same five-member layout as the line-to-neutral
                // ones.
                Temp_ZAB_SignalName.Copy(other.Temp_ZAB_SignalName);
                Temp_ZAB_Amplitude.Copy(other.Temp_ZAB_Amplitude);
                Temp_ZAB_Phase.Copy(other.Temp_ZAB_Phase);
                Temp_ZAB_Real.Copy(other.Temp_ZAB_Real);
                Temp_ZAB_Imaginary.Copy(other.Temp_ZAB_Imaginary);

                Temp_ZBC_SignalName.Copy(other.Temp_ZBC_SignalName);
                Temp_ZBC_Amplitude.Copy(other.Temp_ZBC_Amplitude);
                Temp_ZBC_Phase.Copy(other.Temp_ZBC_Phase);
                Temp_ZBC_Real.Copy(other.Temp_ZBC_Real);
                Temp_ZBC_Imaginary.Copy(other.Temp_ZBC_Imaginary);

                Temp_ZCA_SignalName.Copy(other.Temp_ZCA_SignalName);
                Temp_ZCA_Amplitude.Copy(other.Temp_ZCA_Amplitude);
                Temp_ZCA_Phase.Copy(other.Temp_ZCA_Phase);
                Temp_ZCA_Real.Copy(other.Temp_ZCA_Real);
                Temp_ZCA_Imaginary.Copy(other.Temp_ZCA_Imaginary);

                // These four signal names are copied together.
                Temp_IBias_SignalName.Copy(other.Temp_IBias_SignalName);
                Temp_IDiff_SignalName.Copy(other.Temp_IDiff_SignalName);
                Temp_ITestOvercurrent_SignalName.Copy(other.Temp_ITestOvercurrent_SignalName);
                Temp_DirectionalAngle_SignalName.Copy(other.Temp_DirectionalAngle_SignalName);

                // The overcurrent voltage signal name is followed by the knee-point voltage and
                // current, each with a signal name and an amplitude.
                Temp_VoltageOvercurrent_SignalName.Copy(other.Temp_VoltageOvercurrent_SignalName);
                Temp_KneePointVoltage_SignalName.Copy(other.Temp_KneePointVoltage_SignalName);
                Temp_KneePointVoltage_Amplitude.Copy(other.Temp_KneePointVoltage_Amplitude);
                Temp_KneePointCurrent_SignalName.Copy(other.Temp_KneePointCurrent_SignalName);
                Temp_KneePointCurrent_Amplitude.Copy(other.Temp_KneePointCurrent_Amplitude);

                // The CosPhi values and their signal names are copied for S1, S2 and S3.
                Temp_S1_Bi_CosPhi.Copy(other.Temp_S1_Bi_CosPhi);
                Temp_S2_Bi_CosPhi.Copy(other.Temp_S2_Bi_CosPhi);
                Temp_S3_Bi_CosPhi.Copy(other.Temp_S3_Bi_CosPhi);
                Temp_S1_Bi_Cosphi_SignalName.Copy(other.Temp_S1_Bi_Cosphi_SignalName);
                Temp_S2_Bi_Cosphi_SignalName.Copy(other.Temp_S2_Bi_Cosphi_SignalName);
                Temp_S3_Bi_Cosphi_SignalName.Copy(other.Temp_S3_Bi_Cosphi_SignalName);


                // The S1_Bi, S2_Bi, S3_Bi and Sv_Bi members each take amplitude, phase, real and
                // imaginary through Copy.
                Temp_S1_Bi_Amplitude.Copy(other.Temp_S1_Bi_Amplitude);
                Temp_S1_Bi_Phase.Copy(other.Temp_S1_Bi_Phase);
                Temp_S1_Bi_Real.Copy(other.Temp_S1_Bi_Real);
                Temp_S1_Bi_Imaginary.Copy(other.Temp_S1_Bi_Imaginary);

                Temp_S2_Bi_SignalName.Copy(other.Temp_S2_Bi_SignalName);
                Temp_S2_Bi_Amplitude.Copy(other.Temp_S2_Bi_Amplitude);
                Temp_S2_Bi_Phase.Copy(other.Temp_S2_Bi_Phase);
                Temp_S2_Bi_Real.Copy(other.Temp_S2_Bi_Real);
                Temp_S2_Bi_Imaginary.Copy(other.Temp_S2_Bi_Imaginary);

                Temp_S3_Bi_SignalName.Copy(other.Temp_S3_Bi_SignalName);
                Temp_S3_Bi_Amplitude.Copy(other.Temp_S3_Bi_Amplitude);
                Temp_S3_Bi_Phase.Copy(other.Temp_S3_Bi_Phase);
                Temp_S3_Bi_Real.Copy(other.Temp_S3_Bi_Real);
                Temp_S3_Bi_Imaginary.Copy(other.Temp_S3_Bi_Imaginary);

                Temp_Sv_Bi_SignalName.Copy(other.Temp_Sv_Bi_SignalName);
                Temp_Sv_Bi_Amplitude.Copy(other.Temp_Sv_Bi_Amplitude);
                Temp_Sv_Bi_Phase.Copy(other.Temp_Sv_Bi_Phase);
                Temp_Sv_Bi_Real.Copy(other.Temp_Sv_Bi_Real);
                Temp_Sv_Bi_Imaginary.Copy(other.Temp_Sv_Bi_Imaginary);

                // The Erms meter, E pulse and E injected members each take a signal name, a real
                // part and an imaginary part. These are the last members copied before the
                // refreshes.
                Temp_Erms_Meter_SignalName.Copy(other.Temp_Erms_Meter_SignalName);
                Temp_Erms_Meter_Real.Copy(other.Temp_Erms_Meter_Real);
                Temp_Erms_Meter_Imaginary.Copy(other.Temp_Erms_Meter_Imaginary);

                Temp_E_Pulse_SignalName.Copy(other.Temp_E_Pulse_SignalName);
                Temp_E_Pulse_Real.Copy(other.Temp_E_Pulse_Real);
                Temp_E_Pulse_Imaginary.Copy(other.Temp_E_Pulse_Imaginary);

                Temp_E_Injected_SignalName.Copy(other.Temp_E_Injected_SignalName);
                Temp_E_Injected_Real.Copy(other.Temp_E_Injected_Real);
                Temp_E_Injected_Imaginary.Copy(other.Temp_E_Injected_Imaginary);

                // This call is placed after every member in the branch has been copied, so
                // anything it reads from this fragment already holds the source's values. Moving
                // it earlier would let it see a mix of old and new state. It is not reached in
                // minimal pickup mode.
                UpdateRowVisiblity();
                // The flag tested here was just copied from the source, so the source decides
                // whether the refresh below runs.
                if (!IsRampOrQuickMidFrag)
                {
                    // This call is passed false. What that argument selects is decided inside
                    // UpdateRealImaginaryOfDTBLMain.
                    UpdateRealImaginaryOfDTBLMain(false);
                }
            }
        }

    }
}
