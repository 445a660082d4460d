/*
 * Builds a three-frame overcurrent test from one test point: frame 0 holds the prefault state,
 * frame 1 the fault with a DC decay signal and a harmonic signal beside it, and frame 2 the
 * postfault state. UpdateTest fills the fault frame first, because the prefault current, the DC
 * decay and the harmonic are all derived from its values. It then sets frequencies and the added
 * signals, shifts every frame by the fault inception angle and stores the result in the point's
 * test info. UpdateTestNear and CalcPDPointValues do the same for the magnetic cursor and for
 * pickup/dropoff points.
 */
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using System;

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, IDisposable
    {
        #region Properties

        #endregion Properties
        
        /// <summary>
        /// The steps run in a fixed order: fault frame settings, then prefault and postfault
        /// values, frequencies, DC decay, harmonic, the inception-angle shift, the prefault ramp,
        /// and last the TestInfo load. Each later step reads values that an earlier step wrote into
        /// the fault frame.
        /// </summary>
        protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            #region Fault
            // Frame 0 has to be a Normal frame because its FragMain is read as the prefault set.
            // Frame 1 is expected to hold the fault in FragMain, with DC decay at FragList[1] and
            // the harmonic at FragList[2]. Frame 2 is expected to hold the postfault set.
            if (test.FrameList[0].Type != FrameType.Normal)
            {
                test.FrameList[0].ChangeType(FrameType.Normal);
            }

            _BaseFrag prefaultFrag = test.FrameList[0].FragMain;
            _BaseFrag postfaultFrag = test.FrameList[2].FragMain;
            _BaseFrag DCDecayFrag = test.FrameList[1].FragList[1];
            _BaseFrag AddHarmonicFrag = test.FrameList[1].FragList[2];
            _BaseFrag faultFrag = test.FrameList[1].FragMain;

            // bPoint is expected to be an overcurrent test point here, because the directional
            // angle is read from the result of this cast.
            OvercurrentTestPointElement overcurTpe = bPoint as OvercurrentTestPointElement;

            // The point's X coordinate is the test current of the fault frame.
            faultFrag.ITestOvercurrent.Value = bPoint.Position.X;
            faultFrag.FaultType = bPoint.FaultType;
            UpdatePointIPickUp(overcurTpe);
            faultFrag.IsVoltageEnable = IsVoltageEnable;
            faultFrag.DirectionalAngle.Value = overcurTpe.DirectionalAngle.Value;

            FaultTypesx faultTypesx = (FaultTypesx)bPoint.FaultType;

            #region Voltage
            // Faults on one phase to earth get the line-to-neutral setting and phase-to-phase
            // faults get the line-to-line setting. Every other fault type, including the
            // three-phase and double-phase-to-ground types, falls to the line-to-neutral value.
            switch (faultTypesx)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:
                    faultFrag.VoltageOvercurrent.Value = VoltageLN.Value;
                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:
                    faultFrag.VoltageOvercurrent.Value = VoltageLL.Value;
                    break;
                default:
                    faultFrag.VoltageOvercurrent.Value = VoltageLN.Value;
                    break;
            }
            // The output mode is set before UpdateValue, so the update runs with the overcurrent
            // mode already in place.
            if (faultFrag.AnalogeOutputMode != AnalogOutputModes.Overcurrent)
            {
                faultFrag.AnalogeOutputMode = AnalogOutputModes.Overcurrent;
            }
            faultFrag.UpdateValue();
            #endregion Voltage

            // This runs after the fault frame has its current, fault type and voltage, so it sees
            // the values set above.
            CalculateMaxFaultTime(test, bPoint);

            #region Prefault
            // With voltage enabled, the prefault voltages are a balanced set at the fault frame's
            // Vnom with phases 0, -120 and 120. With voltage disabled, all three amplitudes are 0.
            prefaultFrag.Va1_Amplitude.Value = IsVoltageEnable == true ? faultFrag.Vnom : 0;
            prefaultFrag.Va1_Phase.Value = 0;
            prefaultFrag.Va2_Amplitude.Value = IsVoltageEnable == true ? faultFrag.Vnom : 0;
            prefaultFrag.Va2_Phase.Value = -120;
            prefaultFrag.Va3_Amplitude.Value = IsVoltageEnable == true ? faultFrag.Vnom : 0;
            prefaultFrag.Va3_Phase.Value = 120;

            // The postfault voltages are restored to Vnom only when voltage is enabled and the VT
            // connection is NOTATPROTECTEDOBJECT. In every other case the postfault amplitudes are
            // 0.
            postfaultFrag.Va1_Amplitude.Value = IsVoltageEnable == true && RioData.Overcurrent.VT.VTConnection == OvercurrentVTConnection.NOTATPROTECTEDOBJECT ? postfaultFrag.Vnom : 0;
            postfaultFrag.Va1_Phase.Value = 0;
            postfaultFrag.Va2_Amplitude.Value = IsVoltageEnable == true && RioData.Overcurrent.VT.VTConnection == OvercurrentVTConnection.NOTATPROTECTEDOBJECT ? postfaultFrag.Vnom : 0;
            postfaultFrag.Va2_Phase.Value = -120;
            postfaultFrag.Va3_Amplitude.Value = IsVoltageEnable == true && RioData.Overcurrent.VT.VTConnection == OvercurrentVTConnection.NOTATPROTECTEDOBJECT ? postfaultFrag.Vnom : 0;
            postfaultFrag.Va3_Phase.Value = 120;

            double Iamplitude = 0;
            double Iphase = 0;

            // Picks one fault current as the base for the prefault current and rotates its phase
            // back to the phase-1 position. Example: for L2E with Ia2 at -120°, Iphase = -120 +
            // 120 = 0°. A fault type missing from this switch leaves both values at 0.
            switch (faultTypesx)
            {
                case FaultTypesx.L1E:
                    Iamplitude = faultFrag.Ia1_Amplitude.Value;
                    Iphase = faultFrag.Ia1_Phase.Value;
                    break;
                case FaultTypesx.L2E:
                    Iamplitude = faultFrag.Ia2_Amplitude.Value;
                    Iphase = faultFrag.Ia2_Phase.Value + 120;
                    break;
                case FaultTypesx.L3E:
                    Iamplitude = faultFrag.Ia3_Amplitude.Value;
                    Iphase = faultFrag.Ia3_Phase.Value - 120;
                    break;
                case FaultTypesx.L1L2:
                    Iamplitude = faultFrag.Ia1_Amplitude.Value;
                    Iphase = faultFrag.Ia1_Phase.Value;
                    break;
                case FaultTypesx.L2L3:
                    Iamplitude = faultFrag.Ia2_Amplitude.Value;
                    Iphase = faultFrag.Ia2_Phase.Value + 120;
                    break;
                case FaultTypesx.L3L1:
                    Iamplitude = faultFrag.Ia1_Amplitude.Value;
                    Iphase = faultFrag.Ia3_Phase.Value - 120;
                    break;
                case FaultTypesx.PhaseToPhaseToG:
                    Iamplitude = faultFrag.Ia1_Amplitude.Value;
                    Iphase = faultFrag.Ia1_Phase.Value;
                    break;
                case FaultTypesx.L1L2L3:
                    Iamplitude = faultFrag.Ia1_Amplitude.Value;
                    Iphase = faultFrag.Ia1_Phase.Value;
                    break;
                case FaultTypesx.ABCG:
                    Iamplitude = faultFrag.Ia1_Amplitude.Value;
                    Iphase = faultFrag.Ia1_Phase.Value;
                    break;
            }

            // With a fixed current, the load amplitude is used directly. Otherwise it scales the
            // chosen fault amplitude. Example: 5 A fault current and ILoadAmplitude 0.2 give a 1 A
            // prefault current.
            if (PreFaultCurrentAmplitudeIsFixedCurrent == true)
            {
                Iamplitude = ILoadAmplitude.Value;
            }
            else
            {
                Iamplitude = Iamplitude * ILoadAmplitude.Value;
            }
            // A fixed angle replaces the phase taken from the fault, and its sign is inverted.
            // Example: ILoadAngle 30 gives Iphase -30. Without a fixed angle, the phase derived
            // from the fault is kept.
            if (PreFaultCurrentAngleIsFixedAngle == true)
            {
                Iphase = ILoadAngle.Value;
                Iphase = -Iphase;
            }

            // The prefault currents form a balanced set around Iphase. Example: Iphase -30 gives
            // -30°, -150° and 90°.
            prefaultFrag.Ia1_Amplitude.Value = Iamplitude;
            prefaultFrag.Ia1_Phase.Value = Iphase;
            prefaultFrag.Ia2_Amplitude.Value = Iamplitude;
            prefaultFrag.Ia2_Phase.Value = Iphase - 120;
            prefaultFrag.Ia3_Amplitude.Value = Iamplitude;
            prefaultFrag.Ia3_Phase.Value = Iphase + 120;
            #endregion Prefault

            #region Fault Inception Angle
            double FaultInceptionRadian = FaultInceptionAngle.Value * Math.PI / 180;
            #endregion Fault Inception Angle
            #endregion Fault

            #region DC Decay
            #region Prefault
            prefaultFrag.SetMinMAxOfContet();
            #endregion Prefault
            #region DCDecay
            DCDecayFrag.SetMinMAxOfContet();
            #endregion DCDecay
            #region Postfault
            postfaultFrag.SetMinMAxOfContet();
            #endregion Postfault
            #endregion DC Decay
            #region Frequncy Fixing
            prefaultFrag.Va1FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Va2FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Va3FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Vb1FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Vb2FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Vb3FrequencyDoub = faultFrag.Fnom;

            prefaultFrag.Ia1FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Ia2FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Ia3FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Ib1FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Ib2FrequencyDoub = faultFrag.Fnom;
            prefaultFrag.Ib3FrequencyDoub = faultFrag.Fnom;

            postfaultFrag.Va1FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Va2FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Va3FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Vb1FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Vb2FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Vb3FrequencyDoub = faultFrag.Fnom;

            postfaultFrag.Ia1FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Ia2FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Ia3FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Ib1FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Ib2FrequencyDoub = faultFrag.Fnom;
            postfaultFrag.Ib3FrequencyDoub = faultFrag.Fnom;

            faultFrag.Va1FrequencyDoub = faultFrag.Fnom;
            faultFrag.Va2FrequencyDoub = faultFrag.Fnom;
            faultFrag.Va3FrequencyDoub = faultFrag.Fnom;
            faultFrag.Vb1FrequencyDoub = faultFrag.Fnom;
            faultFrag.Vb2FrequencyDoub = faultFrag.Fnom;
            faultFrag.Vb3FrequencyDoub = faultFrag.Fnom;

            faultFrag.Ia1FrequencyDoub = faultFrag.Fnom;
            faultFrag.Ia2FrequencyDoub = faultFrag.Fnom;
            faultFrag.Ia3FrequencyDoub = faultFrag.Fnom;
            faultFrag.Ib1FrequencyDoub = faultFrag.Fnom;
            faultFrag.Ib2FrequencyDoub = faultFrag.Fnom;
            faultFrag.Ib3FrequencyDoub = faultFrag.Fnom;

            // The DC decay signal has frequency 0 on every channel, so only its amplitude and
            // phase shape it.
            DCDecayFrag.Va1FrequencyDoub = 0;
            DCDecayFrag.Va2FrequencyDoub = 0;
            DCDecayFrag.Va3FrequencyDoub = 0;
            DCDecayFrag.Vb1FrequencyDoub = 0;
            DCDecayFrag.Vb2FrequencyDoub = 0;
            DCDecayFrag.Vb3FrequencyDoub = 0;

            DCDecayFrag.Ia1FrequencyDoub = 0;
            DCDecayFrag.Ia2FrequencyDoub = 0;
            DCDecayFrag.Ia3FrequencyDoub = 0;
            DCDecayFrag.Ib1FrequencyDoub = 0;
            DCDecayFrag.Ib2FrequencyDoub = 0;
            DCDecayFrag.Ib3FrequencyDoub = 0;
            #endregion Frequncy Fixing
            #region Amplitude Fixing
            // Voltage channels carry no DC decay, whatever the DC decay setting is.
            DCDecayFrag.Va1AmplitudeDoub = 0;
            DCDecayFrag.Va2AmplitudeDoub = 0;
            DCDecayFrag.Va3AmplitudeDoub = 0;
            DCDecayFrag.Vb1AmplitudeDoub = 0;
            DCDecayFrag.Vb2AmplitudeDoub = 0;
            DCDecayFrag.Vb3AmplitudeDoub = 0;

            // The DC decay amplitude is a percentage of each fault current, and it is 0 when the
            // DC decay option is off. Example: 40 % with Ia1 at 5 A gives 2 A on Ia1.
            DCDecayFrag.Ia1AmplitudeDoub = DCDecay_AddSignal == false ? 0 : DCDecayAmplitiude_AddSignal.Value / 100d * faultFrag.Ia1AmplitudeDoub;
            DCDecayFrag.Ia2AmplitudeDoub = DCDecay_AddSignal == false ? 0 : DCDecayAmplitiude_AddSignal.Value / 100d * faultFrag.Ia2AmplitudeDoub;
            DCDecayFrag.Ia3AmplitudeDoub = DCDecay_AddSignal == false ? 0 : DCDecayAmplitiude_AddSignal.Value / 100d * faultFrag.Ia3AmplitudeDoub;
            DCDecayFrag.Ib1AmplitudeDoub = DCDecay_AddSignal == false ? 0 : DCDecayAmplitiude_AddSignal.Value / 100d * faultFrag.Ib1AmplitudeDoub;
            DCDecayFrag.Ib2AmplitudeDoub = DCDecay_AddSignal == false ? 0 : DCDecayAmplitiude_AddSignal.Value / 100d * faultFrag.Ib2AmplitudeDoub;
            DCDecayFrag.Ib3AmplitudeDoub = DCDecay_AddSignal == false ? 0 : DCDecayAmplitiude_AddSignal.Value / 100d * faultFrag.Ib3AmplitudeDoub;
            #endregion Amplitude Fixing
            #region Phase Fixing
            DCDecayFrag.Va1PhaseDoub = 0;
            DCDecayFrag.Va2PhaseDoub = 0;
            DCDecayFrag.Va3PhaseDoub = 0;
            DCDecayFrag.Vb1PhaseDoub = 0;
            DCDecayFrag.Vb2PhaseDoub = 0;
            DCDecayFrag.Vb3PhaseDoub = 0;

            // All six current channels share the same DC decay phase setting.
            DCDecayFrag.Ia1PhaseDoub = DCDecay_AddSignal == false ? 0 : DCDecayPhase_AddSignal.Value;
            DCDecayFrag.Ia2PhaseDoub = DCDecay_AddSignal == false ? 0 : DCDecayPhase_AddSignal.Value;
            DCDecayFrag.Ia3PhaseDoub = DCDecay_AddSignal == false ? 0 : DCDecayPhase_AddSignal.Value;
            DCDecayFrag.Ib1PhaseDoub = DCDecay_AddSignal == false ? 0 : DCDecayPhase_AddSignal.Value;
            DCDecayFrag.Ib2PhaseDoub = DCDecay_AddSignal == false ? 0 : DCDecayPhase_AddSignal.Value;
            DCDecayFrag.Ib3PhaseDoub = DCDecay_AddSignal == false ? 0 : DCDecayPhase_AddSignal.Value;
            #endregion Phase Fixing
            #region Harmonic
            // The frame is zeroed first, so channels this block does not write, such as the Vb
            // ones, stay at zero.
            AddHarmonicFrag.SetToZero_Amplitude_Phase_Frequency_Channels();
            if (Harmonic_AddSignal)
            {
                // The harmonic amplitude is a percentage of each fault current. Example: 20 % of 5
                // A gives 1 A.
                AddHarmonicFrag.Ia1AmplitudeDoub = Amplitude_AddSignal.Value / 100 * faultFrag.Ia1AmplitudeDoub;
                AddHarmonicFrag.Ia2AmplitudeDoub = Amplitude_AddSignal.Value / 100 * faultFrag.Ia2AmplitudeDoub;
                AddHarmonicFrag.Ia3AmplitudeDoub = Amplitude_AddSignal.Value / 100 * faultFrag.Ia3AmplitudeDoub;
                AddHarmonicFrag.Ib1AmplitudeDoub = Amplitude_AddSignal.Value / 100 * faultFrag.Ib1AmplitudeDoub;
                AddHarmonicFrag.Ib2AmplitudeDoub = Amplitude_AddSignal.Value / 100 * faultFrag.Ib2AmplitudeDoub;
                AddHarmonicFrag.Ib3AmplitudeDoub = Amplitude_AddSignal.Value / 100 * faultFrag.Ib3AmplitudeDoub;

                // HarmonicOrders holds text, so the selected entry is parsed as an int on each
                // use, and int.Parse throws if it is not numeric. The phase is the order times the
                // fault phase plus the added phase. Example: order 3, fault phase 10° and added 5°
                // give 35°.
                AddHarmonicFrag.Ia1PhaseDoub = (int.Parse(HarmonicOrders[HarmonicIndex]) * faultFrag.Ia1PhaseDoub) + Phase_AddSignal.Value;
                AddHarmonicFrag.Ia2PhaseDoub = (int.Parse(HarmonicOrders[HarmonicIndex]) * faultFrag.Ia2PhaseDoub) + Phase_AddSignal.Value;
                AddHarmonicFrag.Ia3PhaseDoub = (int.Parse(HarmonicOrders[HarmonicIndex]) * faultFrag.Ia3PhaseDoub) + Phase_AddSignal.Value;
                AddHarmonicFrag.Ib1PhaseDoub = (int.Parse(HarmonicOrders[HarmonicIndex]) * faultFrag.Ib1PhaseDoub) + Phase_AddSignal.Value;
                AddHarmonicFrag.Ib2PhaseDoub = (int.Parse(HarmonicOrders[HarmonicIndex]) * faultFrag.Ib2PhaseDoub) + Phase_AddSignal.Value;
                AddHarmonicFrag.Ib3PhaseDoub = (int.Parse(HarmonicOrders[HarmonicIndex]) * faultFrag.Ib3PhaseDoub) + Phase_AddSignal.Value;

                // This frequency comes from the XRio nominal FNom, not from the fault frame's
                // Fnom. Example: FNom 50 with order 3 gives 150 Hz.
                AddHarmonicFrag.Ia1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom * int.Parse(HarmonicOrders[HarmonicIndex]);
                AddHarmonicFrag.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom * int.Parse(HarmonicOrders[HarmonicIndex]);
                AddHarmonicFrag.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom * int.Parse(HarmonicOrders[HarmonicIndex]);
                AddHarmonicFrag.Ib1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom * int.Parse(HarmonicOrders[HarmonicIndex]);
                AddHarmonicFrag.Ib2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom * int.Parse(HarmonicOrders[HarmonicIndex]);
                AddHarmonicFrag.Ib3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom * int.Parse(HarmonicOrders[HarmonicIndex]);

                // The inception angle is multiplied by the harmonic order here, because a shift of
                // the fundamental by θ moves the n-th harmonic by nθ. AngleFullSimplify wraps the
                // sum, unlike the unwrapped phase values set just above.
                AddHarmonicFrag.Va1_Phase.Value = Mathematics.AngleFullSimplify(AddHarmonicFrag.Va1_Phase.Value + (FaultInceptionAngle.Value * int.Parse(HarmonicOrders[HarmonicIndex])));
                AddHarmonicFrag.Va2_Phase.Value = Mathematics.AngleFullSimplify(AddHarmonicFrag.Va2_Phase.Value + (FaultInceptionAngle.Value * int.Parse(HarmonicOrders[HarmonicIndex])));
                AddHarmonicFrag.Va3_Phase.Value = Mathematics.AngleFullSimplify(AddHarmonicFrag.Va3_Phase.Value + (FaultInceptionAngle.Value * int.Parse(HarmonicOrders[HarmonicIndex])));
                AddHarmonicFrag.Ia1_Phase.Value = Mathematics.AngleFullSimplify(AddHarmonicFrag.Ia1_Phase.Value + (FaultInceptionAngle.Value * int.Parse(HarmonicOrders[HarmonicIndex])));
                AddHarmonicFrag.Ia2_Phase.Value = Mathematics.AngleFullSimplify(AddHarmonicFrag.Ia2_Phase.Value + (FaultInceptionAngle.Value * int.Parse(HarmonicOrders[HarmonicIndex])));
                AddHarmonicFrag.Ia3_Phase.Value = Mathematics.AngleFullSimplify(AddHarmonicFrag.Ia3_Phase.Value + (FaultInceptionAngle.Value * int.Parse(HarmonicOrders[HarmonicIndex])));
            }
            else
            {
                // With the harmonic off, amplitude, phase and frequency are written as zero on
                // every current channel, on top of the earlier zeroing.
                AddHarmonicFrag.Ia1AmplitudeDoub = 0.0;
                AddHarmonicFrag.Ia2AmplitudeDoub = 0.0;
                AddHarmonicFrag.Ia3AmplitudeDoub = 0.0;
                AddHarmonicFrag.Ib1AmplitudeDoub = 0.0;
                AddHarmonicFrag.Ib2AmplitudeDoub = 0.0;
                AddHarmonicFrag.Ib3AmplitudeDoub = 0.0;

                AddHarmonicFrag.Ia1PhaseDoub = 0.0;
                AddHarmonicFrag.Ia2PhaseDoub = 0.0;
                AddHarmonicFrag.Ia3PhaseDoub = 0.0;
                AddHarmonicFrag.Ib1PhaseDoub = 0.0;
                AddHarmonicFrag.Ib2PhaseDoub = 0.0;
                AddHarmonicFrag.Ib3PhaseDoub = 0.0;

                AddHarmonicFrag.Ia1FrequencyDoub = 0.0;
                AddHarmonicFrag.Ia2FrequencyDoub = 0.0;
                AddHarmonicFrag.Ia3FrequencyDoub = 0.0;
                AddHarmonicFrag.Ib1FrequencyDoub = 0.0;
                AddHarmonicFrag.Ib2FrequencyDoub = 0.0;
                AddHarmonicFrag.Ib3FrequencyDoub = 0.0;
            }
            AddHarmonicFrag.SetMinMAxOfContet();
            #endregion Harmonic
            #region Update Representation And Curve

            // The prefault frame is updated here because its voltages and currents were written
            // directly, after the fault frame's own UpdateValue call.
            prefaultFrag.UpdateValue();

            // Frames 0 to 2 are all shifted by the same inception angle, so they keep their phase
            // relation to one another. UpdateRealImaginaryOfDTBLMain is called both before and
            // after the shift, and the second call leaves the representation computed from the
            // shifted phases.
            for (int p = 0; p < 3; p++)
            {
                test.FrameList[p].FragMain.UpdateRealImaginaryOfDTBLMain();
                test.FrameList[p].FragMain.Va1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[p].FragMain.Va1_Phase.Value + FaultInceptionAngle.Value);
                test.FrameList[p].FragMain.Va2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[p].FragMain.Va2_Phase.Value + FaultInceptionAngle.Value);
                test.FrameList[p].FragMain.Va3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[p].FragMain.Va3_Phase.Value + FaultInceptionAngle.Value);
                test.FrameList[p].FragMain.Ia1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[p].FragMain.Ia1_Phase.Value + FaultInceptionAngle.Value);
                test.FrameList[p].FragMain.Ia2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[p].FragMain.Ia2_Phase.Value + FaultInceptionAngle.Value);
                test.FrameList[p].FragMain.Ia3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[p].FragMain.Ia3_Phase.Value + FaultInceptionAngle.Value);
                test.FrameList[p].FragMain.UpdateRealImaginaryOfDTBLMain();

            }
            // This override skips the ramp when voltage is disabled, and that matches the zero
            // prefault voltages set above.
            CalculateRampInPrefault(test);
            #endregion Update Representation And Curve

            // The finished test and the controller's current frames, settings and tester data are
            // stored in the point's own test info.
            bPoint.TestInfo.Load(test, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        /// <summary>
        /// Recomputes the test for the magnetic cursor. A pickup/dropoff cursor takes its test info
        /// from PickUpDropOff, while a Shot cursor reloads FinalTestInfo from TestNear. Nothing
        /// happens when TestNear is null.
        /// </summary>
        public override void UpdateTestNear()
        {
            if(TestNear == null)
            {
                return;
            }
            UpdatePointIPickUp(MagneticCursor);
            // For pickup/dropoff, FinalTestInfo becomes the PickUpDropOff object's own test info
            // and is not a new load.
            if(MagneticCursor.TestType == TestTypes.PickUp_DropOff)
            {
                CalcPDPointValues(TestNear, PickUpDropOff);
                FinalTestInfo = PickUpDropOff.TestInfo;
            }
            // A FaultType of -1 skips the shot-point calculation. For any other value it runs,
            // whatever the test type is.
            if (MagneticCursor.FaultType != -1)
            {
                CalcShotPointValues(TestNear, MagneticCursor);
            }
            if(MagneticCursor.TestType == TestTypes.Shot)
            {
                FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            }
            // When TestNear or FinalTestInfo reports an error, both error strings are appended to
            // the cursor's state text after " : ". Otherwise an empty string is appended.
            Content stateContent = MagneticCursor.StateContent;
            stateContent.SText += (TestNear.HaveError || FinalTestInfo.HaveError ? " : " + TestNear.ErrorString + FinalTestInfo.ErrorString : "");

        }

        public override void LoadMagneticCursorToFaultFrag()
        {
            // The cursor X position becomes the test current of the fault frame, frame 1, before
            // the base class loads the rest.
            TestNear.FrameList[1].FragMain.ITestOvercurrent.Value = MagneticCursor.Position.X;
            // This base call runs after frame 1's test current has been set from the cursor.
            base.LoadMagneticCursorToFaultFrag();
        }

        protected override void CalculateRampInPrefault(_Test test)
        {
            // Without voltage there is no prefault ramp, so the base calculation is skipped.
            if (IsVoltageEnable == false) return;
            base.CalculateRampInPrefault(test);
        }

        protected override void CalcPDPointValues(_Test test, BasePickUpDropOff tpe)
        {
            // The state becomes Error when either the test or the point's test info has an error,
            // and Tested otherwise. The same condition later chooses the line colour.
            OvercurrentPickupDropoff userPD = UpdatePDTest(test, tpe);
            userPD.State = test.HaveError || userPD.TestInfo.HaveError ? TestState.Error : TestState.Tested;
            // The pickup, dropoff, ratio and the two error values are shown in the
            // NumberWithoutEmpty text form.
            userPD.PickupAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            userPD.DropoffAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            userPD.RatioPickupDropoff.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            userPD.ErrorPickupAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
            userPD.ErrorDropoffAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;

            // A temporary shot point is built at the pickup/dropoff current IPD, with the same
            // directional angle and fault type, and its test point times are calculated.
            OvercurrentTestPointElement tempShot = new OvercurrentTestPointElement(XRioData, HardwareData, GlobalSetting);
            tempShot.ITest.Value = userPD.IPD.Value;
            tempShot.DirectionalAngle.Value = userPD.DirectionalAngle.Value;
            tempShot.FaultType = userPD.FaultType;
            CalcTestPointTimes(tempShot);

            // The line item is corrected first and then coloured: red on error, with an early
            // return, and gray otherwise.
            userPD.CorrectLineItem();
            if (test.HaveError || userPD.TestInfo.HaveError)
            {
                userPD.LineItem.Color = System.Drawing.Color.Red;
                return;
            }
            userPD.LineItem.Color = System.Drawing.Color.Gray;
        }
    }
}
