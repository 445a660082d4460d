/*
 * Turns one distance-protection test point into a three-frame test and keeps the related views and
 * tables in step. UpdateTest reads the point's impedance and fault type and writes the fault
 * frame. It derives an inception angle and an exponential DC offset on the faulted phase, builds
 * balanced pre-fault and post-CB phasors, rotates every frame by the inception angle and loads the
 * result into the point's TestInfo. The other overrides recompute the near test at the magnetic
 * cursor, add check and search lines as gray graph curves plus rows in the per-fault-type tables,
 * and copy zone trip times onto a point. They share the RioData nominal values, the
 * FragNew/FragDelta/FragFinal fragments and the DtblCheck/DtblSearch tables.
 */
using System;
using System.Runtime.CompilerServices;

using QuareLia;
using QuareLia.Arithmetic;

using QuareLia.DataManager;

using QuareLia.Rio;



using System.Data;
using System.Drawing;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using System.Drawing.Design;
using ZedGraph;
using LorroVan.Medium;




namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController: MediumController, IDisposable
    {
        /// <summary>
        /// The steps run in a fixed order: test current or voltage, then fault impedance and
        /// UpdateValue, then inception angle, DC offset, pre-fault and post-CB phasors, copying the
        /// Vb set, rotating by the inception angle, and finally TestInfo.Load. Later steps read
        /// values that earlier steps wrote into diffCompMain. The test needs at least three frames,
        /// and frame 1 needs at least three fragments.
        /// </summary>
        protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            // Frame 0 must be a Normal frame before its fragments are read as DTBL content; the
            // frame indices below assume pre-fault = 0, fault = 1 and post-CB = 2.
            if (test.FrameList[0].Type != FrameType.Normal)
            {
                test.FrameList[0].ChangeType(FrameType.Normal);
            }

            _BaseFrag fragPreFault = test.FrameList[0].FragMain;
            _BaseFrag fragPreFaultAfterCB = test.FrameList[2].FragMain;
            // In the fault frame, fragment 1 holds the decaying DC offset channels and fragment 2
            // the dynamic channels; FragMain holds the fault phasors.
            _BaseFrag faultValuesMain = test.FrameList[1].FragList[1];
            _BaseFrag diffCompMain = test.FrameList[1].FragMain;
            _BaseFrag faultValuesDynamic = test.FrameList[1].FragList[2];
            // The point stores its fault type as a number, and the cast reinterprets it as a
            // FaultTypesx value.
            FaultTypesx faultType = (FaultTypesx)bPoint.FaultType;

            // Only the constant-current and constant-voltage modes need a source value copied in;
            // Z_Zs leaves the fault fragment's sources as they are.
            switch (diffCompMain.AnalogeOutputMode)
            {
                case AnalogOutputModes.Z_Iconstant:
                    // When LL_Same_as_LE is set, the earth-fault current is used for every fault
                    // type. Otherwise the phase-phase current is used for the three phase-phase
                    // loops and for the three-phase fault.
                    if (LL_Same_as_LE)
                    {
                        diffCompMain.ITest.Value = ITestLE.Value;
                    }
                    else
                    {
                        if (faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 || faultType == FaultTypesx.L1L2L3)
                        {
                            diffCompMain.ITest.Value = ITestLL.Value;
                        }
                        else
                        {
                            diffCompMain.ITest.Value = ITestLE.Value;
                        }
                    }
                    break;
                case AnalogOutputModes.Z_Vconstant:
                    diffCompMain.VTest.Value = VTest.Value;
                    break;
                case AnalogOutputModes.Z_Zs:
                    break;
            }


            // Runs before the fault impedance and fault type are written into diffCompMain below.
            CalculateMaxFaultTime(test, bPoint);


            // At the origin only the amplitude is set to zero, so the stored impedance phase is
            // left as it was. Any other point becomes a complex impedance built from its X and Y
            // coordinates.
            if (bPoint.Position.X == 0 && bPoint.Position.Y == 0)
            {
                diffCompMain.ZFault_Amplitude.Value = 0;
            }
            else
            {
                diffCompMain.ZFault = new Complex(bPoint.Position.X, bPoint.Position.Y);
            }
            diffCompMain.FaultType = bPoint.FaultType;
            // bPoint must be a DistanceTestPointElement: if it is not, the as cast yields null and
            // this line throws.
            diffCompMain.Of = (bPoint as DistanceTestPointElement).Of;
            diffCompMain.OfValue = (bPoint as DistanceTestPointElement).OfValue;
            diffCompMain.IsExtendedZonesActive = IsExtendedZonesActive;
            // ZFault_Phase and the Va/Ia amplitudes and phases read further down are taken after
            // this call, so the call must stay after the fault settings above.
            diffCompMain.UpdateValue();



            double fic = 0d;     // fault inception angle
            // FixedAngle uses the user value. MaximumOffset and ZeroOffset place the inception
            // relative to the fault impedance angle. For an impedance angle of 75°, MaximumOffset
            // gives -15° and sin(75 - (-15)) = 1, a full DC offset. ZeroOffset gives 75° and
            // sin(0) = 0, no offset.
            switch (FaultInceptionModel)
            {
                case FaultInceptionModels.FixedAngle:
                    fic = FaultInceptionAngle.Value;
                    break;
                case FaultInceptionModels.MaximumOffset:
                    fic = diffCompMain.ZFault_Phase.Value - 90;
                    break;
                case FaultInceptionModels.ZeroOffset:
                    fic = diffCompMain.ZFault_Phase.Value;
                    break;
            }

            bPoint.FaultInceptionAngle = fic;        //this setting must be done before setting the DC offset

            double ficR = fic * Math.PI / 180;
            double faultAngleRadian = diffCompMain.ZFault_Phase.Value * Math.PI / 180;//(rad)

            // tau = tan(phi) / (2πf). At 50 Hz and an impedance angle of 80°, tau = 5.671 / 314.16
            // ≈ 18 ms and stays as is. At 60°, tau = 1.732 / 314.16 ≈ 5.5 ms, which is below the
            // limit and becomes 10.1 ms. A negative impedance angle also ends up at 10.1 ms.
            double tauDC = 1 / (2 * Math.PI * RioData.Device.NominalValues.FNom) * Math.Tan(faultAngleRadian);
            //Minimum value for time constant is 10ms
            if (tauDC < 0.010) { tauDC = 0.0101; }

            // All twelve offset channels are cleared first, so that only the faulted phase current
            // written in the switch below carries an offset and nothing is kept from the previous
            // point.
            faultValuesMain.Va1_Amplitude.Value = 0;
            faultValuesMain.Va2_Amplitude.Value = 0;
            faultValuesMain.Va3_Amplitude.Value = 0;

            faultValuesMain.Vb1_Amplitude.Value = 0;
            faultValuesMain.Vb2_Amplitude.Value = 0;
            faultValuesMain.Vb3_Amplitude.Value = 0;

            faultValuesMain.Ia1_Amplitude.Value = 0;
            faultValuesMain.Ia2_Amplitude.Value = 0;
            faultValuesMain.Ia3_Amplitude.Value = 0;

            faultValuesMain.Ib1_Amplitude.Value = 0;
            faultValuesMain.Ib2_Amplitude.Value = 0;
            faultValuesMain.Ib3_Amplitude.Value = 0;


            // A frequency of zero makes each channel of this fragment a DC quantity rather than a
            // sinusoid.
            faultValuesMain.Va1_Frequency.Value = 0;
            faultValuesMain.Va2_Frequency.Value = 0;
            faultValuesMain.Va3_Frequency.Value = 0;
            faultValuesMain.Vb1_Frequency.Value = 0;
            faultValuesMain.Vb2_Frequency.Value = 0;
            faultValuesMain.Vb3_Frequency.Value = 0;

            faultValuesMain.Ia1_Frequency.Value = 0;
            faultValuesMain.Ia2_Frequency.Value = 0;
            faultValuesMain.Ia3_Frequency.Value = 0;
            faultValuesMain.Ib1_Frequency.Value = 0;
            faultValuesMain.Ib2_Frequency.Value = 0;
            faultValuesMain.Ib3_Frequency.Value = 0;


            // The phase of a DC channel is its decay rate (0 to 100 1/s); the voltages carry no
            // offset.
            faultValuesMain.Va1_Phase.Value = 0;
            faultValuesMain.Va2_Phase.Value = 0;
            faultValuesMain.Va3_Phase.Value = 0;
            faultValuesMain.Vb1_Phase.Value = 0;
            faultValuesMain.Vb2_Phase.Value = 0;
            faultValuesMain.Vb3_Phase.Value = 0;
            faultValuesMain.Ia1_Phase.Value = 0;
            faultValuesMain.Ia2_Phase.Value = 0;
            faultValuesMain.Ia3_Phase.Value = 0;
            faultValuesMain.Ib1_Phase.Value = 0;
            faultValuesMain.Ib2_Phase.Value = 0;
            faultValuesMain.Ib3_Phase.Value = 0;


            // The dynamic fragment is zeroed in amplitude, phase and frequency, and its min/max
            // limits are then refreshed for the new content.
            faultValuesDynamic.SetToZero_Amplitude_Phase_Frequency_Channels();
            faultValuesDynamic.SetMinMAxOfContet();



            double preFaultAngle = 0; // in degree, angle of Va1
            // Single-phase faults get a DC offset on the faulted current, and every fault type in
            // this switch sets the reference angle for phase L1 before the fault. Phase-phase and
            // three-phase faults get no offset. Fault types not listed here leave fic unchanged
            // and preFaultAngle at 0.
            switch (faultType)
            {
                case FaultTypesx.L1E:
                    // The offset equals the fault current amplitude times sin(impedance angle -
                    // inception angle). It is zero when IsActiveDCOffsett is off or when the
                    // inception angle equals the impedance angle.
                    faultValuesMain.Ia1_Amplitude.Value = IsActiveDCOffsett ? diffCompMain.Ia1_Amplitude.Value * Math.Sin(faultAngleRadian - ficR) : 0;
                    // The decay rate is 1/tau. At the minimum tau of 10.1 ms this is about 99 1/s,
                    // inside the 0 to 100 range of the channel phase.
                    faultValuesMain.Ia1_Phase.Value = IsActiveDCOffsett ? 1 / tauDC : 0;
                    // In Z_Zs mode the faulted phase voltage angle is taken out of fic, so that
                    // after the rotation at the end the inception angle is measured from that
                    // voltage. The pre-fault L1 angle then takes the fixed angle of the faulted
                    // phase's position.
                    if (diffCompMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs)
                    {
                        fic -= diffCompMain.Va1_Phase.Value;
                        preFaultAngle = 0;
                    }
                    else
                    {
                        // Otherwise the pre-fault system is aligned with a healthy phase of the
                        // fault frame, referred back to L1 by adding or subtracting 120°.
                        preFaultAngle = diffCompMain.Va2_Phase.Value + 120;

                    }

                    break;
                case FaultTypesx.L2E:
                    faultValuesMain.Ia2_Amplitude.Value = IsActiveDCOffsett ? diffCompMain.Ia2_Amplitude.Value * Math.Sin(faultAngleRadian - ficR) : 0;
                    faultValuesMain.Ia2_Phase.Value = IsActiveDCOffsett ? 1 / tauDC : 0;
                    if (diffCompMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs)
                    {
                        fic -= diffCompMain.Va2_Phase.Value;
                        preFaultAngle = 120;
                    }
                    else
                    {
                        preFaultAngle = diffCompMain.Va1_Phase.Value;
                    }
                    break;
                case FaultTypesx.L3E:
                    faultValuesMain.Ia3_Amplitude.Value = IsActiveDCOffsett ? diffCompMain.Ia3_Amplitude.Value * Math.Sin(faultAngleRadian - ficR) : 0;
                    faultValuesMain.Ia3_Phase.Value = IsActiveDCOffsett ? 1 / tauDC : 0;
                    if (diffCompMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs)
                    {
                        fic -= diffCompMain.Va3_Phase.Value;
                        preFaultAngle = -120;
                    }
                    else
                    {
                        preFaultAngle = diffCompMain.Va1_Phase.Value;
                    }
                    break;
                case FaultTypesx.L1L2:
                    if (diffCompMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs)
                    {
                        // Both angles are the negated angle of the loop voltage: angleAB2 uses V2
                        // - V1, and angleAB1 uses V1 - V2, which is the same value shifted by
                        // 180°. For V1 = 1∠0° and V2 = 1∠-120°, V1 - V2 = 1.5 + j0.866 at 30°,
                        // which gives angleAB1 = -30° and angleAB2 = 150°.
                        double angleAB1 = Math.Atan2(diffCompMain.Va2_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va2_Phase.Value) - diffCompMain.Va1_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va1_Phase.Value),
                                                            -(diffCompMain.Va2_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va2_Phase.Value) - diffCompMain.Va1_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va1_Phase.Value)));
                        double angleAB2 = Math.Atan2(-(diffCompMain.Va2_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va2_Phase.Value) - diffCompMain.Va1_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va1_Phase.Value)),
                                                             (diffCompMain.Va2_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va2_Phase.Value) - diffCompMain.Va1_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va1_Phase.Value)));

                        angleAB1 = 180 / Math.PI * angleAB1;
                        angleAB2 = 180 / Math.PI * angleAB2;

                        // The candidate closer to zero is added, so fic moves by at most 180°; in
                        // the example above it moves by -30°.
                        if (Math.Abs(angleAB1) < Math.Abs(angleAB2))
                            fic += angleAB1;
                        else
                            fic += angleAB2;

                        preFaultAngle = 0;

                    }
                    else
                    {
                        // Outside Z_Zs mode the pre-fault L1 angle is taken from the healthy phase
                        // L3, shifted back by 120°.
                        preFaultAngle = diffCompMain.Va3_Phase.Value - 120;
                    }
                    break;
                case FaultTypesx.L2L3:
                    if (diffCompMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs)
                    {
                        // The same loop-voltage angle choice as for L1L2, here on V3 - V2.
                        double angleBC1 = Math.Atan2(diffCompMain.Va3_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va3_Phase.Value) - diffCompMain.Va2_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va2_Phase.Value),
                                                            -(diffCompMain.Va3_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va3_Phase.Value) - diffCompMain.Va2_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va2_Phase.Value)));
                        double angleBC2 = Math.Atan2(-(diffCompMain.Va3_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va3_Phase.Value) - diffCompMain.Va2_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va2_Phase.Value)),
                                                             (diffCompMain.Va3_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va3_Phase.Value) - diffCompMain.Va2_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va2_Phase.Value)));

                        angleBC1 = 180 / Math.PI * angleBC1;
                        angleBC2 = 180 / Math.PI * angleBC2;

                        if (Math.Abs(angleBC1) < Math.Abs(angleBC2))
                            fic += angleBC1;
                        else
                            fic += angleBC2;

                        preFaultAngle = 0;
                    }
                    else
                    {
                        preFaultAngle = diffCompMain.Va1_Phase.Value;
                    }
                    break;
                case FaultTypesx.L3L1:
                    if (diffCompMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs)
                    {
                        // The same loop-voltage angle choice as for L1L2, here on V1 - V3.
                        double angleCA1 = Math.Atan2(diffCompMain.Va1_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va1_Phase.Value) - diffCompMain.Va3_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va3_Phase.Value),
                                                            -(diffCompMain.Va1_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va1_Phase.Value) - diffCompMain.Va3_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va3_Phase.Value)));
                        double angleCA2 = Math.Atan2(-(diffCompMain.Va1_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va1_Phase.Value) - diffCompMain.Va3_Amplitude.Value * Math.Sin(Math.PI / 180 * diffCompMain.Va3_Phase.Value)),
                                                             (diffCompMain.Va1_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va1_Phase.Value) - diffCompMain.Va3_Amplitude.Value * Math.Cos(Math.PI / 180 * diffCompMain.Va3_Phase.Value)));

                        angleCA1 = 180 / Math.PI * angleCA1;
                        angleCA2 = 180 / Math.PI * angleCA2;

                        if (Math.Abs(angleCA1) < Math.Abs(angleCA2))
                            fic += angleCA1;
                        else
                            fic += angleCA2;

                        preFaultAngle = 0;
                    }
                    else
                    {
                        preFaultAngle = diffCompMain.Va2_Phase.Value + 120;
                    }
                    break;
                case FaultTypesx.L1L2L3:
                    if (diffCompMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs)
                    {
                        fic -= diffCompMain.Va1_Phase.Value;
                        preFaultAngle = 0;
                    }
                    else
                    {
                        preFaultAngle = diffCompMain.Va1_Phase.Value;
                    }
                    break;
            }



            int voltageFactor = RioData.Distance.ProtectedObject.PTConnection == PTConnectionTypes.LINE ? 0 : 1; // set post fault voltage to 100% or 0% of nominal value

            double ILModule = 0;
            double ILAngle = 0;
            // Picks the fault current of a phase as the basis for the load current and refers its
            // angle back to L1 with a ±120° shift. The healthy-phase and generic types take phase
            // L1.
            switch (faultType)
            {
                case FaultTypesx.L1E:
                    ILModule = diffCompMain.Ia1_Amplitude.Value;
                    ILAngle = diffCompMain.Ia1_Phase.Value;
                    break;
                case FaultTypesx.L2E:
                    ILModule = diffCompMain.Ia2_Amplitude.Value;
                    ILAngle = diffCompMain.Ia2_Phase.Value + 120;
                    break;
                case FaultTypesx.L3E:
                    ILModule = diffCompMain.Ia3_Amplitude.Value;
                    ILAngle = diffCompMain.Ia3_Phase.Value - 120;
                    break;
                case FaultTypesx.L1L2:
                    ILModule = diffCompMain.Ia1_Amplitude.Value;
                    ILAngle = diffCompMain.Ia1_Phase.Value;
                    break;
                case FaultTypesx.L2L3:
                    ILModule = diffCompMain.Ia2_Amplitude.Value;
                    ILAngle = diffCompMain.Ia2_Phase.Value + 120;
                    break;
                case FaultTypesx.L3L1:
                    ILModule = diffCompMain.Ia1_Amplitude.Value;
                    ILAngle = diffCompMain.Ia3_Phase.Value - 120;
                    break;
                case FaultTypesx.L1L2L3:
                    ILModule = diffCompMain.Ia1_Amplitude.Value;
                    ILAngle = diffCompMain.Ia1_Phase.Value;
                    break;
                case FaultTypesx.A_G_Sym:
                    ILModule = diffCompMain.Ia1_Amplitude.Value;
                    ILAngle = diffCompMain.Ia1_Phase.Value;
                    break;
                case FaultTypesx.A_G_Z0_Adaptation:
                    ILModule = diffCompMain.Ia1_Amplitude.Value;
                    ILAngle = diffCompMain.Ia1_Phase.Value;
                    break;
            }

            // In fixed mode ILoadAmplitude is the load current itself. Otherwise it is a factor on
            // the fault current: a fault current of 5 A with a factor of 0.2 gives a load current
            // of 1 A.
            if (PreFaultCurrentAmplitudeIsFixedCurrent)
            {
                ILModule = ILoadAmplitude.Value;
            }
            else
            {
                ILModule *= ILoadAmplitude.Value;
            }

            // In fixed mode the load current lags the pre-fault L1 voltage by ILoadAngle; for
            // example, 0° with an ILoadAngle of 30° gives -30°. Otherwise the angle taken from the
            // fault current is kept.
            if (PreFaultCurrentAngleIsFixedAngle)
            {
                ILAngle = preFaultAngle - ILoadAngle.Value;
            }

            // The pre-fault voltages and currents form a balanced set, with L2 120° behind L1 and
            // L3 120° ahead of it, built from an amplitude and an angle.
            fragPreFault.VL1Ea = new Complex(fragPreFault.Vnom, preFaultAngle, 0);
            fragPreFault.VL2Ea = new Complex(fragPreFault.Vnom, preFaultAngle - 120, 0);
            fragPreFault.VL3Ea = new Complex(fragPreFault.Vnom, preFaultAngle + 120, 0);
            fragPreFault.Ia1 = new Complex(ILModule, ILAngle, 0);
            fragPreFault.Ia2 = new Complex(ILModule, ILAngle - 120, 0);
            fragPreFault.Ia3 = new Complex(ILModule, ILAngle + 120, 0);
            fragPreFault.SetMinMAxOfContet();


            // Refreshes the limits of the offset fragment now that its faulted channel has been
            // written.
            faultValuesMain.SetMinMAxOfContet();


            // After the breaker opens the currents are zero. The voltages are nominal or zero,
            // depending on voltageFactor.
            fragPreFaultAfterCB.VL1Ea = new Complex(voltageFactor * fragPreFaultAfterCB.Vnom, preFaultAngle, 0);
            fragPreFaultAfterCB.VL2Ea = new Complex(voltageFactor * fragPreFaultAfterCB.Vnom, preFaultAngle - 120, 0);
            fragPreFaultAfterCB.VL3Ea = new Complex(voltageFactor * fragPreFaultAfterCB.Vnom, preFaultAngle + 120, 0);
            fragPreFaultAfterCB.Ia1 = new Complex(0, 0);
            fragPreFaultAfterCB.Ia2 = new Complex(0, 0);
            fragPreFaultAfterCB.Ia3 = new Complex(0, 0);
            fragPreFaultAfterCB.SetMinMAxOfContet();


            // The offset fragment gets 0 Hz; the three sinusoidal fragments get the device nominal
            // frequency.
            SetFerquencyAndAmplitudeToNominalValue(faultValuesMain, 0);
            SetFerquencyAndAmplitudeToNominalValue(fragPreFault, RioData.Device.NominalValues.FNom);
            SetFerquencyAndAmplitudeToNominalValue(diffCompMain, RioData.Device.NominalValues.FNom);
            SetFerquencyAndAmplitudeToNominalValue(fragPreFaultAfterCB, RioData.Device.NominalValues.FNom);


            diffCompMain.UpdateRealImaginaryOfDTBLMain(false);



            // The second voltage set (Vb) of the fault frame is copied into the pre-fault and
            // post-CB frames, so it is the same in all three frames.
            fragPreFault.Vb1AmplitudeDoub = fragPreFaultAfterCB.Vb1AmplitudeDoub = diffCompMain.Vb1AmplitudeDoub;
            fragPreFault.Vb1PhaseDoub = fragPreFaultAfterCB.Vb1PhaseDoub = diffCompMain.Vb1PhaseDoub;
            fragPreFault.Vb1FrequencyDoub = fragPreFaultAfterCB.Vb1FrequencyDoub = diffCompMain.Vb1FrequencyDoub;


            fragPreFault.Vb2AmplitudeDoub = fragPreFaultAfterCB.Vb2AmplitudeDoub = diffCompMain.Vb2AmplitudeDoub;
            fragPreFault.Vb2PhaseDoub = fragPreFaultAfterCB.Vb2PhaseDoub = diffCompMain.Vb2PhaseDoub;
            fragPreFault.Vb2FrequencyDoub = fragPreFaultAfterCB.Vb2FrequencyDoub = diffCompMain.Vb2FrequencyDoub;


            fragPreFault.Vb3AmplitudeDoub = fragPreFaultAfterCB.Vb3AmplitudeDoub = diffCompMain.Vb3AmplitudeDoub;
            fragPreFault.Vb3PhaseDoub = fragPreFaultAfterCB.Vb3PhaseDoub = diffCompMain.Vb3PhaseDoub;
            fragPreFault.Vb3FrequencyDoub = fragPreFaultAfterCB.Vb3FrequencyDoub = diffCompMain.Vb3FrequencyDoub;

            fragPreFault.UpdateValue();


            // Adds fic to the Va and Ia phases of the main fragment in frames 0 to 2. This keeps
            // their relative angles and moves the whole sequence to the inception angle. The
            // offset fragment and the Vb channels are not rotated. Each angle is wrapped by
            // AngleFullSimplify, and the real and imaginary parts are refreshed afterwards.
            for (int i = 0; i < 3; i++)
            {
                test.FrameList[i].FragMain.Va1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va1_Phase.Value + fic);
                test.FrameList[i].FragMain.Va2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va2_Phase.Value + fic);
                test.FrameList[i].FragMain.Va3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Va3_Phase.Value + fic);
                test.FrameList[i].FragMain.Ia1_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia1_Phase.Value + fic);
                test.FrameList[i].FragMain.Ia2_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia2_Phase.Value + fic);
                test.FrameList[i].FragMain.Ia3_Phase.Value = Mathematics.AngleFullSimplify(test.FrameList[i].FragMain.Ia3_Phase.Value + fic);
                test.FrameList[i].FragMain.UpdateRealImaginaryOfDTBLMain(false);
            }

            // add ramp in prefault
            CalculateRampInPrefault(test);


            // The final test content is loaded into the point's TestInfo together with the
            // controller's shared fragments and tester settings; this happens only after all
            // frames are complete.
            bPoint.TestInfo.Load(test,
                                FragNew,
                                FragDelta,
                                FragFinal,
                                Type,
                                Communication.AMTData,
                                TesterSampleRate,
                                TurnOffRelayForWinding);

        }
		/// <summary>
		/// Does nothing while there is no near test. Otherwise it recomputes it at the magnetic
		/// cursor and loads its results into FinalTestInfo.
		/// </summary>
		public override void UpdateTestNear()
        {
            if (TestNear == null)
                return;
            CalcShotPointValues(TestNear, MagneticCursor);

            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            // When either the test or its info reports an error, both error strings are appended
            // to the cursor text after " : ". Otherwise an empty string is appended and the text
            // stays the same.
            MagneticCursor.StateContent.SText += (TestNear.HaveError || FinalTestInfo.HaveError) ? " : " + TestNear.ErrorString + FinalTestInfo.ErrorString : "";
        }
        /// <summary>
        /// Sets up the distance view, the Of list, the ignore characteristic and the links before
        /// the base class finishes loading.
        /// </summary>
        public override void AfterLoad(bool forReport)
        {
            CharacteristicViewData.Type = CharacteristicViewTypes.Distance;
            this.UpdateOfList();
            LoadIgnoreCharacteristic();
            Utilities.SetLink(this, linkManager);

            base.AfterLoad(forReport);
        }
        public override void LoadMagneticCursorToFaultFrag()
        {
            // Writes the cursor position as the fault impedance of the near test's fault frame
            // before the base class handles the rest. TestNear has to exist here, because it is
            // not checked.
            TestNear.FrameList[1].FragMain.ZFault = (Complex)MagneticCursor.Position;
            base.LoadMagneticCursorToFaultFrag();
        }
        protected override BaseTestPointElement CreatePointToCalcCheckSearchLineValues(BaseTestPointElement tpe, BaseTestLineElement tle)
        {
            // Builds a distance point from the template point's position, fault type and test
            // type, so that the check and search line calculations work on a
            // DistanceTestPointElement.
            return new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting, (Complex)tpe.Position, tpe.FaultType, tpe.TestType);
        }
        protected override void AddCheckTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            // Copies start point, angle and length from the template line. Check lines pass an
            // ignore value of 0, while search lines pass the template's ignore value.
            DistanceTestLineElement tleitem = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, (Complex)tle.LineElement.StartPoint, tle.LineElement.Angle, tle.LineElement.Length, 0D,
                                                                      faultType, TestTypes.Check);

            // The template has to be a DistanceTestLineElement for its relative, Of and percent
            // settings to be taken over.
            tleitem.Set_ZRelative_Of_OfTarget_Percent_From(tle as DistanceTestLineElement);

            // Check and search lines are drawn the same way: gray, with circle symbols of size 2
            // that do not scale.
            tleitem.LineElement.LineItem.Color = Color.Gray;
            tleitem.LineElement.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
            tleitem.LineElement.LineItem.Symbol.Size = 2;
            tleitem.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            CalcCheckLineValues(test, tleitem);
            tleitem.IsVisible = true;

            // Rows go into the check table of the line's fault type. The same index is used when
            // the row is added at the end.
            DataRow newRow = DtblCheck[tleitem.FaultType].NewRow();
            // An out-of-range line gets the out-of-range image; every other state gets the
            // not-tested image.
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (tleitem.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested);
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tleitem.State.GetDescription(), XRioData);
            newRow[DistanceCheckSearchTableColumns.colZ.ToString()] = tleitem.Z;
            newRow[DistanceCheckSearchTableColumns.colPhi.ToString()] = tleitem.Phi;
            newRow[DistanceCheckSearchTableColumns.colR.ToString()] = tleitem.R;
            newRow[DistanceCheckSearchTableColumns.colX.ToString()] = tleitem.X;
            newRow[MutualCheckSearchTableColumns.colAngle.ToString()] = tleitem.Angle;
            newRow[MutualCheckSearchTableColumns.colLength.ToString()] = tleitem.Length;
            newRow[DistanceCheckSearchTableColumns.colIsRelative.ToString()] = tleitem.LengthRelative;
            newRow[DistanceCheckSearchTableColumns.colPercent.ToString()] = tleitem.Percent;
            newRow[DistanceCheckSearchTableColumns.colPercentOf.ToString()] = tleitem.Of;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tleitem.UserComment;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tleitem;

            this.CharacteristicViewCurveListAddAndAntiAlias(tleitem.LineElement.LineItem);


            tleitem.LineElement.LineItem.Label.Text = tleitem.ToString();

            // The row is added last, after the curve exists and its label is set, so the row's
            // object column refers to a fully prepared line.
            DtblCheck[tleitem.FaultType].Rows.Add(newRow);
        }
        public override void CalculateMagneticCheckLine()
        {
            CalculateMagneticCheckLineInRoom();
        }
        protected override void RefreshCheckDTBL()
        {
            RefreshDTBLCheck();

        }
        public override void AddSearchTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            // Unlike a check line, a search line keeps the template's ignore value and is not
            // explicitly made visible.
            DistanceTestLineElement tleitem = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, (Complex)tle.LineElement.StartPoint, tle.LineElement.Angle, tle.LineElement.Length, tle.Ignore.Value,
                                                            faultType, TestTypes.Search);

            tleitem.Set_ZRelative_Of_OfTarget_Percent_From(tle as DistanceTestLineElement);

            tleitem.LineElement.LineItem.Color = Color.Gray;
            tleitem.LineElement.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
            tleitem.LineElement.LineItem.Symbol.Size = 2;
            tleitem.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            CalcSearchLineValues(test, tleitem);


            // Search rows go into the table for the faultType argument, not the line's own
            // FaultType property.
            DataRow newRow = DtblSearch[faultType].NewRow();
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (tleitem.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested);
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tleitem.State.GetDescription(), XRioData);
            newRow[DistanceCheckSearchTableColumns.colZ.ToString()] = tleitem.Z;
            newRow[DistanceCheckSearchTableColumns.colPhi.ToString()] = tleitem.Phi;
            newRow[DistanceCheckSearchTableColumns.colR.ToString()] = tleitem.R;
            newRow[DistanceCheckSearchTableColumns.colX.ToString()] = tleitem.X;
            newRow[MutualCheckSearchTableColumns.colAngle.ToString()] = tleitem.Angle;
            newRow[MutualCheckSearchTableColumns.colLength.ToString()] = tleitem.Length;
            newRow[DistanceCheckSearchTableColumns.colIsRelative.ToString()] = tleitem.LengthRelative;
            newRow[DistanceCheckSearchTableColumns.colPercent.ToString()] = tleitem.Percent;
            newRow[DistanceCheckSearchTableColumns.colPercentOf.ToString()] = tleitem.Of;
            // Search rows carry two more columns than check rows: the reach and the ignore value.
            newRow[MutualCheckSearchTableColumns.colReach.ToString()] = tleitem.Reach;
            newRow[MutualCheckSearchTableColumns.colIgnore.ToString()] = tleitem.Ignore;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tleitem.UserComment;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tleitem;

            CharacteristicViewCurveListAddAndAntiAlias(tleitem.LineElement.LineItem);
            tleitem.LineElement.LineItem.Label.Text = tleitem.ToString();
            DtblSearch[faultType].Rows.Add(newRow);

        }

        public override void SetPointTimesByZoneIndex(BaseTestPointElement tpe)
        {
            // A zone index of -1 means that no zone applies; any other index reads the minimum,
            // maximum and nominal trip times of that zone.
            if (tpe.ZoneIndex != -1)
            {
                tpe.OutputMinDouble = RioData.Distance.ProtectionDevice.Zones[tpe.ZoneIndex, CollectionIndexerOption.AllItems].TMin;
                tpe.OutputMaxDouble = RioData.Distance.ProtectionDevice.Zones[tpe.ZoneIndex, CollectionIndexerOption.AllItems].TMax;
                tpe.OutputNomDouble = RioData.Distance.ProtectionDevice.Zones[tpe.ZoneIndex, CollectionIndexerOption.AllItems].TripTime;
            }
            else
            {
                // Without a zone, all three times are set to 1e16, far beyond any real trip time.
                tpe.OutputMinDouble = 1e16;
                tpe.OutputMaxDouble = 1e16;
                tpe.OutputNomDouble = 1e16;
            }
        }
    }
}
