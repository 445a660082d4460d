/*
 * Converts the fault-test state of _BaseFrag between forms. Symmetric components, the line-to-line
 * voltage or per-phase powers become per-phase voltages VL1Ea..VL3Ea and currents Ia1..Ia3, and
 * fault voltage, current and impedance are derived from one another. The fault-value methods
 * compute the faulted phase first and place it with an f1/f2/f3 index rotation, so one set of
 * formulas serves every phase. F_ZFaultVConstant_To_Direct sets IFault before calling
 * F_FaultValues_To_Direct, which reads it. UpdateZSKS computes source impedance ZS and factor KS
 * from the selected input form, then rewrites the other forms from them.
 */
using QuareLia.Arithmetic;
using System;
using System.Collections.Generic;
using QuareLia.Rio;
namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        #region Public Properties
        #endregion
        #region Private Properties

        #endregion

        #region To Direct
        /// <summary>
        /// Each phase-to-earth voltage is V12/√3 rotated by -30°, -150° or +90°, then shifted by
        /// V0. Example: V12 = 173.2∠0 and V0 = 0 give VL1Ea ≈ 100∠-30, VL2Ea ≈ 100∠-150 and VL3Ea ≈
        /// 100∠90.
        /// </summary>
        private void F_LineLine_To_Direct()
        {
            VL1Ea = V12 / Constants.Sqrt3 * new Complex(1, -30, 0) + V0;
            VL2Ea = V12 / Constants.Sqrt3 * new Complex(1, -150, 0) + V0;
            VL3Ea = V12 / Constants.Sqrt3 * new Complex(1, 90, 0) + V0;
        }
        /// <summary>
        /// Applies the inverse symmetric-component transform with a = 1∠120°. L1 sums the three
        /// components, L2 applies a² to the positive and a to the negative sequence, and L3 does
        /// the reverse. Example: V1 = 1∠0 with V0 = V2 = 0 gives 1∠0, 1∠240 (that is, -120°) and
        /// 1∠120. The currents use the same matrix.
        /// </summary>
        public void F_Symmetric_To_Direct()
        {
            Complex a = new Complex(1, 120, 0);
            VL1Ea = 1 * V0 + 1 * V1 + 1 * V2;
            VL2Ea = 1 * V0 + Complex.Pow(a, 2) * V1 + a * V2;
            VL3Ea = 1 * V0 + a * V1 + Complex.Pow(a, 2) * V2;

            Ia1 = 1 * I0 + 1 * I1 + 1 * I2;
            Ia2 = 1 * I0 + Complex.Pow(a, 2) * I1 + a * I2;
            Ia3 = 1 * I0 + a * I1 + Complex.Pow(a, 2) * I2;
        }
        /// <summary>
        /// Solves S = V·I* for each phase: S/V equals I*, and the ~ operator turns it back into the
        /// phase current.
        /// </summary>
        private void F_Powers_To_Direct()
        {
            Ia1 = (~(S1 / VL1E_H));
            Ia2 = (~(S2 / VL2E_H));
            Ia3 = (~(S3 / VL3E_H));
        }
        /// <summary>
        /// Both lists start as three zeros, so a fault type matched by neither switch leaves all
        /// six outputs at zero.
        /// </summary>
        private void F_FaultValues_To_Direct()
        {
            List<Complex> I = new List<Complex>(3);
            List<Complex> V = new List<Complex>(3);
            for (int i = 0; i < 3; i++)
            {
                I.Add(new Complex(0, 0));
                V.Add(new Complex(0, 0));
            }

            int f1 = 0, f2 = 0, f3 = 0;

            // f1 is the faulted or first faulted phase, and f2 and f3 follow in L1→L2→L3 order.
            // Example: L2L3 gives f1 = 1, f2 = 2, f3 = 0, so IFault lands in Ia2 and -IFault in
            // Ia3. Unlisted types keep all three indices at 0.
            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L1L2:
                case FaultTypesx.L1L2L3:
                    f1 = 0; f2 = 1; f3 = 2;
                    break;
                case FaultTypesx.L2E:
                case FaultTypesx.L2L3:
                    f1 = 1; f2 = 2; f3 = 0;
                    break;
                case FaultTypesx.L3E:
                case FaultTypesx.L3L1:
                    f1 = 2; f2 = 0; f3 = 1;
                    break;
            }

            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:
                    I[f1] = IFault;
                    // Earth fault: the healthy phases get zero-magnitude currents that carry only
                    // an angle. Their voltages have nominal magnitude, 120° behind and ahead of
                    // the fault voltage angle.
                    I[f2] = new Complex(0, VFault.Angle - 120, 0);
                    I[f3] = new Complex(0, VFault.Angle + 120, 0);
                    V[f1] = VFault;
                    V[f2] = new Complex(Vnom, V[f1].Angle - 120, 0);
                    V[f3] = new Complex(Vnom, V[f1].Angle + 120, 0);
                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:
                    I[f1] = IFault;
                    I[f2] = -IFault;
                    I[f3] = 0;
                    // The currents are equal and opposite, so I[f1] - I[f2] = 2·IFault and the two
                    // faulted voltages differ by 2·IFault·ZFault. Both are offset by the same
                    // Vnom/2 phasor at VFault.Angle + 90°, the angle the healthy phase takes at
                    // full Vnom.
                    V[f1] = (I[f1] - I[f2]) * ZFault / 2 - new Complex(Vnom / 2, VFault.Angle + 90, 0);
                    V[f2] = -((I[f1] - I[f2]) * ZFault) / 2 - new Complex(Vnom / 2, VFault.Angle + 90, 0);
                    V[f3] = new Complex(Vnom, VFault.Angle + 90, 0);
                    break;
                case FaultTypesx.L1L2L3:
                    // Three-phase: a balanced set with the fault values in the first phase and
                    // copies rotated by -120° and +120° in the others.
                    I[f1] = IFault;
                    I[f2] = IFault * new Complex(1, -120, 0);
                    I[f3] = IFault * new Complex(1, 120, 0);
                    V[f1] = VFault;
                    V[f2] = VFault * new Complex(1, -120, 0);
                    V[f3] = VFault * new Complex(1, 120, 0);
                    break;
            }

            // Indices 0..2 map to L1..L3, whichever phase f1 pointed to.
            Ia1 = I[0]; Ia2 = I[1]; Ia3 = I[2];
            VL1Ea = V[0]; VL2Ea = V[1]; VL3Ea = V[2];
        }

        #endregion

        #region To ZFault
        /// <summary>
        /// Undoes the loop factor of the fault type on the ratio VFault/IFault, then stores the
        /// current and voltage magnitudes in ITest and VTest.
        /// </summary>
        private void F_FaultValues_To_ZFault()
        {
            Complex REXE = RioData.Distance.ProtectedObject.REXE;

            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:

                    switch (RelayType)
                    {
                        // A divides by 1 + KL. B divides the real and imaginary parts separately
                        // by 1 plus the matching part of REXE. C scales reactance as B does and
                        // reduces resistance by that reactance times REXE.Real / tan(lineAngle),
                        // with lineAngle in degrees. An unmatched RelayType leaves ZFault
                        // unchanged.
                        case RelayTypes.A:
                            {
                                ZFault = VFault / IFault / (1 + KL);
                                break;
                            }
                        case RelayTypes.B:
                            {
                                ZFault = new Complex((VFault / IFault).Real / (1 + REXE.Real), (VFault / IFault).Imaginary / (1 + REXE.Imaginary));
                                break;
                            }
                        case RelayTypes.C:
                            {
                                ZFault = new Complex((VFault / IFault).Real - (VFault / IFault).Imaginary / (1 + REXE.Imaginary) * REXE.Real / Math.Tan(lineAngle * Math.PI / 180), (VFault / IFault).Imaginary / (1 + REXE.Imaginary));
                                break;
                            }
                    }

                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:
                    // The phase-phase loop holds the line impedance twice, so the ratio is halved:
                    // V/I = 4∠80 gives ZFault = 2∠80.
                    ZFault = VFault / IFault / 2;
                    break;
                case FaultTypesx.L1L2L3:
                    ZFault = VFault / IFault / 1;
                    break;
            }
            ITest.Value = Complex.Abs(IFault);
            VTest.Value = Complex.Abs(VFault);
        }
        /// <summary>
        /// Keeps ITest and sets the voltage amplitude to |zaskhar|·ITest. If reduction is allowed
        /// and that exceeds Vmax (Vmax·√3 for phase-phase), the amplitude is capped instead.
        /// Example: ITest = 10, |zaskhar| = 20, Vmax = 100 gives 200 &gt; 100, so the amplitude is
        /// 100. zaskhar is used below as the ratio VFault/IFault.
        /// </summary>
        private void F_ZFaultIConstant_To_FaultValue()
        {
            Complex zaskhar = F_ZFault_To_VFaultDevideIFault();
            bool reduced = false;

            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:
                case FaultTypesx.L1L2L3:
                    if (AllowReduction && ITest.Value * Complex.Abs(zaskhar) > Vmax)
                    {
                        VFault_Amplitude.Value = Vmax;
                        reduced = true;
                    }
                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:
                    if (AllowReduction && ITest.Value * Complex.Abs(zaskhar) > Vmax * Constants.Sqrt3)
                    {
                        VFault_Amplitude.Value = Vmax * Constants.Sqrt3;
                        reduced = true;
                    }
                    break;
            }
            if (!reduced)
            {
                // A zero ratio would give a zero amplitude, so a factor of 1e-12 times ITest is
                // used instead.
                if (Complex.Abs(zaskhar) == 0)
                {
                    VFault_Amplitude.Value = 0.000000000001 * ITest.Value;
                }
                else
                {
                    VFault_Amplitude.Value = Complex.Abs(zaskhar) * ITest.Value;
                }
            }

            // With a zero ratio or an amplitude or phase entry in error, the current is built from
            // ITest at angle -zaskhar.Angle, which puts VFault = IFault·zaskhar at 0°. Otherwise
            // the current comes from VFault divided by the nonzero ratio.
            if (Complex.Abs(zaskhar) == 0 || VFault_Amplitude.HaveError || VFault_Phase.HaveError)
            {
                IFault = new Complex(ITest.Value, -zaskhar.Angle, 0);
                VFault = IFault * zaskhar;
            }
            else
            {
                IFault = VFault / zaskhar;
            }
        }

        /// <summary>
        /// Voltage-constant counterpart: ITest = VTest/|zaskhar|, capped at Imax when reduction is
        /// allowed, and the amplitude is then recomputed from that current. Example: VTest = 50,
        /// |zaskhar| = 2, Imax = 20 gives 25 &gt; 20, so ITest = 20 and the amplitude is 40.
        /// </summary>
        private void F_ZFaultVConstant_To_Direct()
        {
            Complex zaskhar = F_ZFault_To_VFaultDevideIFault();

            if (AllowReduction && ((VTest.Value / Complex.Abs(zaskhar)) > Imax))
            {
                ITest.Value = Imax;
            }
            else
            {
                ITest.Value = VTest.Value / Complex.Abs(zaskhar);
            }
            VFault_Amplitude.Value = ITest.Value * Complex.Abs(zaskhar);
            if (VFault_Phase.HaveError)
            {
                VFault_Phase.Value = 0;
            }
            // Must come before F_FaultValues_To_Direct, which reads IFault to fill the phase
            // currents.
            IFault = VFault / zaskhar;

            F_FaultValues_To_Direct();
        }

        #endregion

        #region Source Impedance

        /// <summary>
        /// ZsKs recomputes nothing and uses ZS and KS as they stand.
        /// </summary>
        public void UpdateZSKS()
        {
            switch (ConstantSourceImpedanceType)
            {
                case ConstantSourceImpedanceTypes.Zs1Zs0:
                    if (ZS_Amplitude.Value == 0)
                    {
                        ZS0_Amplitude.Value = 0;
                        ZS0_Phase.Value = 0;
                    }
                    else
                    {
                        if (KsEqualKl)
                        {
                            KS = KL;
                        }
                        else
                        {
                            // Inverse of ZS0 = (3·KS + 1)·ZS used below. Example: ZS0 = 4∠80 and
                            // ZS = 1∠80 give KS = (4 - 1)/3 = 1.
                            KS = ((new Complex(ZS0_Amplitude.Value, ZS0_Phase.Value, 0) / ZS - 1) / 3);
                        }
                    }
                    break;

                case ConstantSourceImpedanceTypes.RsXsRsersXsexs:
                    ZS = new Complex(ZS_Real.Value, ZS_Image.Value);
                    // Skipped when ZS is zero within ImpedancePrecision, which leaves KS
                    // unchanged. KS·ZS equals RSERS·Rs + j·XSEXS·Xs, which is inverted below.
                    if (!Mathematics.IsEqual(ZS, new Complex(0, 0), Constants.ImpedancePrecision))
                    {
                        if (KsEqualKl)
                        {
                            KS = KL;
                        }
                        else
                        {
                            KS = new Complex(RSERS.Value * ZS_Real.Value, XSEXS.Value * ZS_Image.Value) / ZS;
                        }
                    }
                    break;

                case ConstantSourceImpedanceTypes.SirKs:
                    ZS_Amplitude.Value = SIR.Value * RioData.Distance.ProtectedObject.LineLength;
                    if (KsEqualKl)
                    {
                        KS = KL;
                    }
                    break;

                case ConstantSourceImpedanceTypes.SscXr:
                    // |ZS| = 3·Vnom²/SSCLLL at the angle atan(X/R) in degrees. KS is the earth
                    // loop Vnom²/SSCLE divided by ZS, minus 1. Example: Vnom = 100, SSCLLL = 30000
                    // and X/R = 1 give ZS = 1∠45.
                    ZS = new Complex(3 * Vnom * Vnom / SSCLLL.Value, Math.Atan(SSC_XRLLL.Value) * 180 / Math.PI, 0);
                    KS = new Complex(Vnom * Vnom / SSCLE.Value, Math.Atan(SSC_XRLE.Value) * 180 / Math.PI, 0) / ZS - 1;
                    break;

                case ConstantSourceImpedanceTypes.IscXr:
                    // Same scheme driven by short-circuit currents: |ZS| = Vnom/ISCLLL and the
                    // earth loop magnitude is Vnom/ISCLE.
                    ZS = new Complex(Vnom / ISCLLL.Value, Math.Atan(SSC_XRLLL.Value) * 180 / Math.PI, 0);
                    KS = new Complex(Vnom / ISCLE.Value, Math.Atan(SSC_XRLE.Value) * 180 / Math.PI, 0) / ZS - 1;
                    break;

                case ConstantSourceImpedanceTypes.ZsKs:
                    break;
            }

            // Each form is rewritten as the inverse of its input formula above, so the entries
            // stay consistent with ZS and KS.
            ZS_Real.Value = ZS.Real;
            ZS_Image.Value = ZS.Imaginary;
            KS_Real.Value = KS.Real;
            KS_Image.Value = KS.Imaginary;
            RSERS.Value = (KS * ZS).Real / ZS_Real.Value;
            XSEXS.Value = (KS * ZS).Imaginary / ZS_Image.Value;

            ZS0_Amplitude.Value = ((3 * KS + 1) * ZS).Magnitude;
            ZS0_Phase.Value = ((3 * KS + 1) * ZS).Angle;

            SIR.Value = Complex.Abs(ZS) / RioData.Distance.ProtectedObject.LineLength;
            SSCLLL.Value = 3 * Vnom * Vnom / Complex.Abs(ZS);
            SSC_XRLLL.Value = ZS_Image.Value / ZS_Real.Value;
            SSCLE.Value = Vnom * Vnom / Complex.Abs(ZS * (1 + KS));
            SSC_XRLE.Value = (ZS * (1 + KS)).Imaginary / (ZS * (1 + KS)).Real;
            ISCLLL.Value = Vnom / Complex.Abs(ZS);
            ISCLE.Value = Vnom / Complex.Abs(ZS * (1 + KS));

            // When KS follows KL, the KS-derived entries become read-only.
            KS_Amplitude.ReadOnly = KsEqualKl;
            KS_Phase.ReadOnly = KsEqualKl;

            ZS0_Amplitude.ReadOnly = KsEqualKl;
            ZS0_Phase.ReadOnly = KsEqualKl;
            RSERS.ReadOnly = KsEqualKl;
            XSEXS.ReadOnly = KsEqualKl;
        }

        /// <summary>
        /// The fault current is the driving voltage divided by zTest, the fault term of the relay
        /// model plus the source term. The faulted phase is computed at reference 0° and placed by
        /// the f1/f2/f3 rotation.
        /// </summary>
        private void F_ZSKS_To_Direct()
        {
            Complex REXE = RioData.Distance.ProtectedObject.REXE;

            Complex zTest = 0;
            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:
                    switch (RelayType)
                    {
                        case RelayTypes.A:
                            // Example: KL = KS = 0, ZFault = 2∠80 and ZS = 1∠80 give zTest = 3∠80.
                            zTest = (1 + KL) * ZFault + (1 + KS) * ZS;
                            break;
                        case RelayTypes.B:
                            zTest = new Complex((1 + REXE.Real) * ZFault.Real, (1 + REXE.Imaginary) * ZFault.Imaginary) + (1 + KS) * ZS;
                            break;
                        case RelayTypes.C:
                            zTest = new Complex(ZFault.Real + ZFault.Imaginary * REXE.Real / Math.Tan(lineAngle * Math.PI / 180), (1 + REXE.Imaginary) * ZFault.Imaginary) + (1 + KS) * ZS;
                            break;
                    }
                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:
                    zTest = 2 * ZFault + 2 * ZS;
                    break;
                case FaultTypesx.L1L2L3:
                    zTest = 1 * ZFault + 1 * ZS;
                    break;
            }




            List<Complex> I = new List<Complex>(3);
            List<Complex> V = new List<Complex>(3);
            for (int i = 0; i < 3; i++)
            {
                I.Add(new Complex(0, 0));
                V.Add(new Complex(0, 0));
            }
            int f1 = 0, f2 = 0, f3 = 0;

            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L1L2:
                case FaultTypesx.L1L2L3:
                    f1 = 0; f2 = 1; f3 = 2;
                    break;
                case FaultTypesx.L2E:
                case FaultTypesx.L2L3:
                    f1 = 1; f2 = 2; f3 = 0;
                    break;
                case FaultTypesx.L3E:
                case FaultTypesx.L3L1:
                    f1 = 2; f2 = 0; f3 = 1;
                    break;
            }

            Complex I011;
            switch ((FaultTypesx)FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:


                    // Only the faulted phase carries current. The healthy voltages are the source
                    // voltages less the earth-return drop I·KS·ZS.
                    I011 = new Complex(Vnom, 0, 0) / zTest;

                    I[f1] = I011;
                    I[f2] = 0;
                    I[f3] = 0;

                    V[f1] = I[f1] * (1 + KL) * ZFault;
                    V[f2] = new Complex(Vnom, -120, 0) - I[f1] * KS * ZS;
                    V[f3] = new Complex(Vnom, 120, 0) - I[f1] * KS * ZS;

                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:

                    // The driving voltage Vnom∠0 - Vnom∠-120 equals √3·Vnom∠30; for Vnom = 1 it is
                    // 1.5 + j0.866.
                    I011 = (new Complex(Vnom, 0, 0) - new Complex(Vnom, -120, 0)) / (zTest);

                    I[f1] = I011;
                    I[f2] = -I011;
                    I[f3] = 0;

                    // The drop across ZS is subtracted in one faulted phase and added in the
                    // other, while the healthy phase keeps its source voltage.
                    V[f1] = new Complex(Vnom, 0, 0) - I[f1] * ZS;
                    V[f2] = new Complex(Vnom, -120, 0) + I[f1] * ZS;
                    V[f3] = new Complex(Vnom, 120, 0);
                    break;
                case FaultTypesx.L1L2L3:
                    I011 = (new Complex(Vnom, 0, 0) / zTest);

                    I[f1] = I011;
                    I[f2] = I011 * new Complex(1, -120, 0);
                    I[f3] = I011 * new Complex(1, 120, 0);


                    // Three-phase: each voltage is its balanced current times ZFault.
                    V[f1] = I[f1] * ZFault;
                    V[f2] = I[f2] * ZFault;
                    V[f3] = I[f3] * ZFault;

                    break;

            }

            Ia1 = I[0]; Ia2 = I[1]; Ia3 = I[2];
            VL1Ea = V[0]; VL2Ea = V[1]; VL3Ea = V[2];
        }
        private void CalculateKSZSStuff()
        {


        }


        #endregion
    }
}
