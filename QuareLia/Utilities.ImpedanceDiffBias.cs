/*
 * Computes per-phase differential and restraint currents, plus distance loop resistances and
 * reactances, from phase voltages Va and two current sets Ia and Ib, and returns the results
 * through ref parameters. Settings read from xRioData bring both current sets to per-unit, rotate
 * currents by clock numbers, handle zero sequence and star-point signs, and then combine the two
 * sides. The generic path makes two passes: the first fills the _LN outputs and the second the _LL
 * outputs, both using the configured bias formula. The alternative path runs once and fills only
 * _LN. Phase loops get earth compensation chosen by relay type, while phase-pair loops get none.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using System;

namespace QuareLia
{
    public static partial class Utilities
    {
        // radian = Math.PI * degree / 180.0
        // degree = ((180.0 / Math.PI) * radian)
        public static void CalculateZDiffBiasFromCurrentsAndVolrages(XRioDataContainer xRioData, Complex Va1, Complex Va2, Complex Va3,
                                                                    Complex Ia1, Complex Ia2, Complex Ia3, Complex Ib1, Complex Ib2, Complex Ib3,
                                                                    ref double Ra1, ref double Xa1,
                                                                    ref double Ra2, ref double Xa2,
                                                                    ref double Ra3, ref double Xa3,
                                                                    ref double Rab, ref double Xab,
                                                                    ref double Rbc, ref double Xbc,
                                                                    ref double Rca, ref double Xca,
                                                                    ref double IDiff_A_LN, ref double IDiff_A_LL,
                                                                    ref double IDiff_B_LN, ref double IDiff_B_LL,
                                                                    ref double IDiff_C_LN, ref double IDiff_C_LL,
                                                                    ref double IRest_A_LN, ref double IRest_A_LL,
                                                                    ref double IRest_B_LN, ref double IRest_B_LL,
                                                                    ref double IRest_C_LN, ref double IRest_C_LL)
        {
            // Inull1 is built from the winding 1 currents only, and every phase-loop distance
            // formula below shares it. The Ib currents never enter the distance part.
            Complex Inull1;
            // Inull1 is the plain sum of the three phase currents, which is 3·I0 and not I0. Any
            // earth factor applied to it must be defined against that sum. Example: Ia1 = 1, Ia2 =
            // Ia3 = 0 gives Inull1 = 1, not 1/3.
            Inull1 = (Ia1 + Ia2 + Ia3) / 1;

            // The real and imaginary parts are split out so the distance formulas below can be
            // written in scalar arithmetic.
            double Ia1Re = Ia1.Real, Ia1Im = Ia1.Imaginary, Ia2Re = Ia2.Real, Ia2Im = Ia2.Imaginary, Ia3Re = Ia3.Real, Ia3Im = Ia3.Imaginary, Inull1Re = Inull1.Real, Inull1Im = Inull1.Imaginary;
            // Only Ia and Va are split into components. The Ib currents are used only in the
            // differential part, where they stay complex.
            double Va1Re = Va1.Real, Va1Im = Va1.Imaginary, Va2Re = Va2.Real, Va2Im = Va2.Imaginary, Va3Re = Va3.Real, Va3Im = Va3.Imaginary;


            // When the data has no differential section, every IDiff and IRest output keeps
            // whatever value the caller passed in.
            if (xRioData.XRio.Rio.Differential != null)
            {
                // vbase picks which of the three reference branches runs in each pass. The
                // alternative path further down reads neither vbase nor ibase. The nameplate test
                // below also dereferences Device and NamePlate, so both must be present whenever
                // the differential section exists.
                DifferentialRefrenceWindings_PRIMARY vbase = xRioData.XRio.Rio.Differential.RefWinding;
                // ibase picks the source of the rated currents. By default they come from the
                // power and voltage ratings. With INOM_CT, they come from the reference winding's
                // CT primary current, and the other winding follows the voltage ratio.
                DifferentialRefrenceCurrent ibase = xRioData.XRio.Rio.Differential.CurrentRef;
                _Differential devInfo = xRioData.XRio.Rio.Differential;

                // Only SRate_A is reassigned later, so it ends up holding the common reference
                // power. SRate_B and SRate_C keep their settings and are only compared against it.
                // A rating or voltage of zero makes the rated currents zero or undefined, and
                // every per-unit division that uses them becomes unbounded.
                double SRate_A = devInfo.Winding1.Power;
                double SRate_B = devInfo.Winding2.Power;
                // SRate_C and URate_C enter only the winding 3 reference branch. SRate_B enters
                // only the winding 1 and winding 2 reference branches.
                double SRate_C = devInfo.Winding3.Power;
                double URate_A = devInfo.Winding1.Voltage;
                double URate_B = devInfo.Winding2.Voltage;
                // URate_A and URate_B also form the referral ratio URate_B / URate_A, which the
                // alternative path applies to the winding 2 side.
                double URate_C = devInfo.Winding3.Voltage;

                // Each CT's primary-to-secondary ratio turns measured secondary amps back into
                // primary amps in the per-unit steps below. The secondary values, and in the
                // referral factor also PHCTP_A, sit in denominators. They must be non-zero for
                // every winding that the chosen path uses.
                double PHCTP_A = devInfo.Winding1.PHCTPrimaryCurrent;
                double PHCTS_A = devInfo.Winding1.PHCTSecondaryCurrent;
                double PHCTP_B = devInfo.Winding2.PHCTPrimaryCurrent;
                double PHCTS_B = devInfo.Winding2.PHCTSecondaryCurrent;
                double PHCTP_C = devInfo.Winding3.PHCTPrimaryCurrent;
                // Winding 3 CT data is used only when winding 3 is the reference. In that case the
                // Ib currents are scaled with it, not with the winding 2 CT.
                double PHCTS_C = devInfo.Winding3.PHCTSecondaryCurrent;

                // angle_A to angle_C hold each winding's delta-connected CT flag. Together with
                // the vector group, they choose the √3 divisors and the raw-current fallbacks
                // below. Most branches single out a star winding whose flag is set.
                bool angle_A = devInfo.Winding1.DeltaConnectedCT;
                bool angle_B = devInfo.Winding2.DeltaConnectedCT;
                bool angle_C = devInfo.Winding3.DeltaConnectedCT;
                // The grounding flags are read only by the keep-zero-sequence tests of the generic
                // path, and those tests also need pass 1. An ungrounded winding therefore never
                // takes the keep-zero-sequence form in any pass.
                bool GrounddABC_A = devInfo.Winding1.StarPointGrounding;
                bool GrounddABC_B = devInfo.Winding2.StarPointGrounding;
                bool GrounddABC_C = devInfo.Winding3.StarPointGrounding;

                // Clock numbers are read only for windings 2 and 3. Each step is 30° in the cosine
                // weights below, so 12 steps make a full turn, and Clock_B = 6 gives weights 0.5,
                // -1 and 0.5. That is the clock 0 result with its sign reversed.
                int Clock_B = devInfo.Winding2.ConnectionNumber;
                // Clock_C is read only in the winding 3 reference branch, where it is added to
                // Clock_B to form one combined shift.
                int Clock_C = devInfo.Winding3.ConnectionNumber;
                // KBase divides the restraint current in the SUM_ABS, SUM and SUM_ABS_MINUS_IDIFF
                // formulas and in every restraint of the alternative path. MAX, MIN and SQRT leave
                // it out. Example: |HV| = |LV| = 1 with KBase = 2 gives a summed restraint of 1
                // instead of 2.
                double KBase = devInfo.DiffBias.Bias.IBiasDivider;

                // The vector groups steer rotation, zero-sequence removal and the √3 choices. Only
                // NONE, D and Z are tested here. Any other value takes the else branches in the
                // generic path and matches no case in the alternative path.
                DifferentialVectorGroup VectorA = devInfo.Winding1.VectorGroup;
                DifferentialVectorGroup VectorB = devInfo.Winding2.VectorGroup;
                DifferentialVectorGroup VectorC = devInfo.Winding3.VectorGroup;

                // STARPOINT_C is read only when winding 3 is the reference. The winding 1 and
                // winding 2 settings are also used in the alternative path, except in its Y/Y and
                // D/D cases, which apply no star-point sign at all.
                DifferentialStarPointTypes STARPOINT_A = devInfo.Winding1.PHCTStarPointType;
                DifferentialStarPointTypes STARPOINT_B = devInfo.Winding2.PHCTStarPointType;
                DifferentialStarPointTypes STARPOINT_C = devInfo.Winding3.PHCTStarPointType;

                // The elimination settings tested are NONE, YD, YDY and IL_I0. NULLELIM_A is read
                // only with winding 1 as reference and in the D/Y case. NULLELIM_B is read only
                // with winding 2 as reference and in Y/D. NULLELIM_C is read only with winding 3
                // as reference.
                DifferentialZeroSequenceElimination NULLELIM_A = devInfo.Winding1.INullElimination;
                DifferentialZeroSequenceElimination NULLELIM_B = devInfo.Winding2.INullElimination;
                DifferentialZeroSequenceElimination NULLELIM_C = devInfo.Winding3.INullElimination;

                // These starting rated currents follow I = S / (√3·U). Example: 40 MVA at 20 kV
                // gives about 1154.7 A. Each reference branch may replace them before first use,
                // and the alternative path replaces IRate_11 and IRate_22 with the CT primary
                // currents.
                double IRate_11 = SRate_A / (Constants.Sqrt3 * URate_A);
                double IRate_22 = SRate_B / (Constants.Sqrt3 * URate_B);
                // IRate_33 is used only in the winding 3 reference branch, where it scales the Ib
                // currents.
                double IRate_33 = SRate_C / (Constants.Sqrt3 * URate_C);

                // IRatio stays at 1.0, so every product with it leaves the value unchanged. Any
                // other value would scale every zero-sequence-free and rotated current on both
                // sides alike, while the raw-current paths would stay unscaled.
                double IRatio = 1.0;

                // The suffixes mark stages of each side's pipeline: 0 after rotation or
                // zero-sequence removal, 1 after the CT-connection choice, HV or LV2 in per-unit,
                // and X after the star-point sign. The order of these stages differs slightly
                // between branches. IDiff and IRest are built from the X pair, except in the
                // alternative Y/Y and D/D cases, which combine HV with LVX.
                Complex IResult_A, IResult_B, IResult_C;
                // These phasors start at zero because some paths read them without writing them
                // first. If vbase matches none of the three reference values, HVX and LVX are
                // still zero when they are combined. This gives an IDiff of zero and zero
                // restraint in the sum, max and min formulas.
                Complex IResult_A_HV = new Complex(0, 0);
                Complex IResult_B_HV = new Complex(0, 0);
                Complex IResult_C_HV = new Complex(0, 0);

                Complex IResult_A_HV1, IResult_B_HV1, IResult_C_HV1;
                // HVX and LVX live outside the loop, so a branch that skipped them in pass 2 would
                // reuse the pass 1 values. Each reference branch assigns all six of them in both
                // passes.
                Complex IResult_A_HVX = new Complex(0, 0);
                Complex IResult_B_HVX = new Complex(0, 0);
                Complex IResult_C_HVX = new Complex(0, 0);

                Complex IResult_A_LV, IResult_B_LV, IResult_C_LV;
                Complex IResult_A_LV2, IResult_B_LV2, IResult_C_LV2;

                Complex IResult_A_LVX = new Complex(0, 0);
                Complex IResult_B_LVX = new Complex(0, 0);
                Complex IResult_C_LVX = new Complex(0, 0);

                Complex IResult_A_LV1 = new Complex(0, 0);
                Complex IResult_B_LV1 = new Complex(0, 0);
                Complex IResult_C_LV1 = new Complex(0, 0);

                Complex IResult_A_LV0 = new Complex(0, 0);
                Complex IResult_B_LV0 = new Complex(0, 0);
                Complex IResult_C_LV0 = new Complex(0, 0);

                Complex IResult_A_HV0 = new Complex(0, 0);
                Complex IResult_B_HV0 = new Complex(0, 0);
                Complex IResult_C_HV0 = new Complex(0, 0);

                // The AngleDiff values are set and read only in the SQRT formula. Each holds the
                // cosine of the HV-to-LV angle difference for one phase.
                double AngleDiff_A, AngleDiff_B, AngleDiff_C;

                // OldVector and NewVector carry clock numbers for the winding 1 rotation. Both
                // start at 0. The alternative Y/Y case tests NewVector for 0, and the reference
                // branches overwrite both before they use them.
                int OldVector = 0, NewVector = 0;

                // This condition picks the generic two-pass calculation for every device. The else
                // branch runs only when both the nameplate model and the manufacturer equal the
                // one string tested here.
                if (xRioData.XRio.Rio.Device.NamePlate.DeviceModel != "Sifang" || xRioData.XRio.Rio.Device.NamePlate.Manufacturer != "Sifang")
                {
                    // The loop runs exactly twice. Pass 1 may keep the zero-sequence current,
                    // depending on the grounding and elimination settings, and writes the _LN
                    // outputs. Pass 2 always uses the zero-sequence-free forms, because every
                    // keep-I0 test also requires pass == 1, and it writes the _LL outputs.
                    for (int pass = 1; pass <= 2; pass++)
                    {
                        // This branch is taken when winding 1 is the reference. Winding 1 currents
                        // (Ia) are scaled directly, and winding 2 currents (Ib) are rotated by
                        // Clock_B.
                        if (vbase == DifferentialRefrenceWindings_PRIMARY.PRIMARY) // it must be windding 1
                        {
                            // SRate_A is overwritten here, and the new value carries into the
                            // second pass and into the INOM_CT step below. Both windings are then
                            // scaled to the larger rating. Example: 100 MVA at 110 kV and 80 MVA
                            // at 20 kV become 100 MVA on both sides, giving IRate_11 ≈ 524.9 A and
                            // IRate_22 ≈ 2886.8 A.
                            if ((SRate_A != SRate_B)) // if Diffrence
                            {
                                SRate_A = Math.Max(SRate_A, SRate_B);
                                // Both rated currents now come from the same SRate_A, so IRate_22
                                // / IRate_11 equals URate_A / URate_B. With the 110 kV and 20 kV
                                // example, 2886.8 / 524.9 = 5.5 = 110 / 20.
                                IRate_11 = SRate_A / (Constants.Sqrt3 * URate_A);
                                IRate_22 = SRate_A / (Constants.Sqrt3 * URate_B);
                            }

                            // With INOM_CT, the winding 1 CT primary current is the reference
                            // current. The reference power is rebuilt from it, so IRate_22 follows
                            // the voltage ratio. Example: PHCTP_A = 600 A at 110 kV gives SRate_A
                            // ≈ 114.3 MVA, and at 20 kV this gives IRate_22 = 3300 A.
                            if (ibase == DifferentialRefrenceCurrent.INOM_CT) // windding1 nom current from CT
                            {
                                // This overwrite depends only on URate_A and PHCTP_A, so pass 2
                                // ends with the same SRate_A, IRate_11 and IRate_22 as pass 1,
                                // even though the maximum step above runs again first. Without
                                // INOM_CT, taking the maximum a second time changes nothing, so
                                // both passes agree in that case too.
                                SRate_A = Constants.Sqrt3 * URate_A * PHCTP_A;
                                // IRate_11 now equals the CT primary current, so the winding 1
                                // per-unit step below reduces to the measured current divided by
                                // PHCTS_A. Example: 1 A on a 600/1 CT gives 1.0.
                                IRate_11 = PHCTP_A;
                                IRate_22 = SRate_A / (Constants.Sqrt3 * URate_B);
                            }

                            // Phase currents are kept as measured, including zero sequence, only
                            // on pass 1 when winding 1 is grounded and its elimination setting is
                            // NONE or YD, or is YDY with either vector group D.
                            if (((NULLELIM_A == DifferentialZeroSequenceElimination.NONE && GrounddABC_A == true) ||
                                ((NULLELIM_A == DifferentialZeroSequenceElimination.YD && (GrounddABC_A == true)) || ((VectorA == DifferentialVectorGroup.D || (VectorB == DifferentialVectorGroup.D)) && NULLELIM_A == DifferentialZeroSequenceElimination.YDY && (GrounddABC_A == true)))) && pass == 1)
                            {
                                IResult_A = Ia1;
                                IResult_B = Ia2;
                                IResult_C = Ia3;
                            }
                            else
                            {
                                // Zero-sequence removal: (2Ia - Ib - Ic) / 3 = Ia - I0. Example:
                                // Ia1 = 1, Ia2 = Ia3 = 0 gives 2/3, -1/3 and -1/3, which sum to
                                // zero.
                                IResult_A = (2 * Ia1 - Ia2 - Ia3) * IRatio / 3;
                                IResult_B = (-Ia1 + 2 * Ia2 - Ia3) * IRatio / 3;
                                IResult_C = (-Ia1 - Ia2 + 2 * Ia3) * IRatio / 3;
                            }

                            // Converts CT secondary amps into multiples of the rated current:
                            // I·CTprimary / (IRate·CTsecondary). Example: 1 A secondary on a 600/1
                            // CT with IRate_11 = 524.9 A gives about 1.143.
                            IResult_A_HV = IResult_A * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_B_HV = IResult_B * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_C_HV = IResult_C * PHCTP_A / (IRate_11 * PHCTS_A);

                            // A star winding with a delta-connected CT already carries √3 times
                            // the line current, so it is divided back by √3. Dividing by
                            // Math.Sqrt(1) in the next branch leaves the value unchanged.
                            if (VectorA == DifferentialVectorGroup.NONE && angle_A == true)
                            {
                                IResult_A_HV1 = IResult_A_HV / Math.Sqrt(3);
                                IResult_B_HV1 = IResult_B_HV / Math.Sqrt(3);
                                IResult_C_HV1 = IResult_C_HV / Math.Sqrt(3);
                            }
                            else if (VectorA == DifferentialVectorGroup.D && angle_B == true)
                            {
                                IResult_A_HV1 = IResult_A_HV / Math.Sqrt(1);
                                IResult_B_HV1 = IResult_B_HV / Math.Sqrt(1);
                                IResult_C_HV1 = IResult_C_HV / Math.Sqrt(1);
                            }
                            else
                            {
                                // Every other combination passes the per-unit values on unchanged,
                                // so a winding 1 with star CTs gets no further correction here.
                                IResult_A_HV1 = IResult_A_HV;
                                IResult_B_HV1 = IResult_B_HV;
                                IResult_C_HV1 = IResult_C_HV;
                            }

                            // The sign convention: a star point toward the transformer keeps the
                            // current, and any other setting negates it. IDiff is |HVX + LVX|, so
                            // the two sides must use matching conventions, or a through current
                            // will show up as a differential current.
                            if (STARPOINT_A == DifferentialStarPointTypes.TRANSFORMER)
                            {
                                IResult_A_HVX = IResult_A_HV1;
                                IResult_B_HVX = IResult_B_HV1;
                                IResult_C_HVX = IResult_C_HV1;
                            }
                            else
                            {
                                // The negation applies to all three phases together. It reverses
                                // the side's direction without changing the magnitudes or the
                                // phase relation between A, B and C.
                                IResult_A_HVX = -IResult_A_HV1;
                                IResult_B_HVX = -IResult_B_HV1;
                                IResult_C_HVX = -IResult_C_HV1;
                            }

                            // This uses the same keep-I0 test as the one on the winding 1 side
                            // above. It selects whether the Clock_B rotation is applied with or
                            // without the 2/3 factor.
                            if (((NULLELIM_A == DifferentialZeroSequenceElimination.NONE && GrounddABC_A == true) ||
                                ((NULLELIM_A == DifferentialZeroSequenceElimination.YD && (GrounddABC_A == true)) ||
                                ((VectorA == DifferentialVectorGroup.D || (VectorB == DifferentialVectorGroup.D)) && NULLELIM_A == DifferentialZeroSequenceElimination.YDY && (GrounddABC_A == true)))) && pass == 1)
                            {
                                // Each phase is a real-weighted sum of the three phases, with
                                // weights cos(30°·(k-4)), cos(30°·k) and cos(30°·(k+4)), where k =
                                // Clock_B. Example: k = 0 gives weights -0.5, 1 and -0.5, so this
                                // branch yields Ib1 - (Ib2 + Ib3)/2.
                                IResult_A_LV = Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                                // Phases B and C reuse the same three weights with the inputs
                                // shifted one phase along. B takes Ib1, Ib2 and Ib3, and C takes
                                // Ib2, Ib3 and Ib1, so the rotation applied to phase A applies in
                                // the same way to B and C.
                                IResult_B_LV = Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                                IResult_C_LV = Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                            }
                            else
                            {
                                // The 2/3 factor turns the same weights into zero-sequence
                                // removal. Example: k = 0 gives (2/3)·(Ib1 - 0.5·Ib2 - 0.5·Ib3) =
                                // Ib1 - I0.
                                IResult_A_LV = 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                                IResult_B_LV = 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                                IResult_C_LV = 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                            }

                            // For a star winding 2 with delta CTs, the raw currents divided by √3
                            // replace the rotated ones. The rotation is skipped in that case.
                            if (VectorB == DifferentialVectorGroup.NONE && angle_B == true)
                            {
                                IResult_A_LV1 = Ib1 / Math.Sqrt(3);
                                IResult_B_LV1 = Ib2 / Math.Sqrt(3);
                                IResult_C_LV1 = Ib3 / Math.Sqrt(3);
                            }
                            else if (VectorB != DifferentialVectorGroup.D || angle_A == false)
                            {
                                // This is the common path. The rotated currents pass through
                                // unless winding 2 is star with delta CTs, or winding 2 is delta
                                // while winding 1 has delta CTs.
                                IResult_A_LV1 = IResult_A_LV;
                                IResult_B_LV1 = IResult_B_LV;
                                IResult_C_LV1 = IResult_C_LV;
                            }
                            else
                            {
                                // When winding 2 is delta and winding 1 has delta CTs, both the
                                // rotation and the √3 divisor are skipped. The measured winding 2
                                // currents go straight to the per-unit step.
                                IResult_A_LV1 = Ib1;
                                IResult_B_LV1 = Ib2;
                                IResult_C_LV1 = Ib3;
                            }

                            // This is the same per-unit conversion as on the winding 1 side, but
                            // it uses the winding 2 CT ratio and IRate_22.
                            IResult_A_LV2 = IResult_A_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_B_LV2 = IResult_B_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_C_LV2 = IResult_C_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);

                            // Example: HVX = 1 and LVX = -1 give IDiff = 0. Changing STARPOINT_B
                            // alone makes LVX = 1 and IDiff = 2, so one star-point setting decides
                            // between zero and full differential current.
                            if (STARPOINT_B == DifferentialStarPointTypes.TRANSFORMER)
                            {
                                IResult_A_LVX = IResult_A_LV2;
                                IResult_B_LVX = IResult_B_LV2;
                                IResult_C_LVX = IResult_C_LV2;
                            }
                            else
                            {
                                IResult_A_LVX = -IResult_A_LV2;
                                IResult_B_LVX = -IResult_B_LV2;
                                IResult_C_LVX = -IResult_C_LV2;
                            }

                        }
                        // This branch is taken when winding 2 is the reference. Winding 1 currents
                        // are rotated by the complement of Clock_B, and winding 2 currents stay
                        // unrotated.
                        if (vbase == DifferentialRefrenceWindings_PRIMARY.SECONDARY)// it must be windding 2
                        {
                            if ((SRate_A != SRate_B)) // if Diffrence
                            {
                                // Even with winding 2 as the reference, the larger power is stored
                                // in SRate_A, and both rated currents are rebuilt from it exactly
                                // as in the winding 1 branch.
                                SRate_A = Math.Max(SRate_A, SRate_B);
                                IRate_11 = SRate_A / (Constants.Sqrt3 * URate_A);
                                IRate_22 = SRate_A / (Constants.Sqrt3 * URate_B);
                            }

                            // With INOM_CT here, the winding 2 CT primary current becomes
                            // IRate_22, and IRate_11 follows the voltage ratio.
                            if (ibase == DifferentialRefrenceCurrent.INOM_CT) // windding2 nom current from CT
                            {
                                // Example: PHCTP_B = 3000 A at 20 kV gives SRate_A ≈ 103.9 MVA,
                                // and at 110 kV it gives IRate_11 = 3000·20/110 ≈ 545.5 A. As in
                                // the winding 1 case, this uses only CT and voltage data, so both
                                // passes agree.
                                SRate_A = Constants.Sqrt3 * URate_B * PHCTP_B;
                                IRate_11 = SRate_A / (Constants.Sqrt3 * URate_A);
                                // The CT primary becomes the rated current, so the winding 2
                                // per-unit step divides the measured amps by PHCTS_B alone, before
                                // any √3 divisor.
                                IRate_22 = PHCTP_B;
                            }

                            // Rotating winding 1 by 12 - Clock_B undoes the winding 2 shift on the
                            // other side. Example: Clock_B = 5 gives NewVector = 7, and 5 + 7 =
                            // 12, a full turn.
                            OldVector = Clock_B;
                            NewVector = 12 - OldVector;

                            // Zero sequence is kept here only on pass 1, when winding 2 is star or
                            // zigzag, grounded, and its elimination setting is not IL_I0.
                            if (((VectorB == DifferentialVectorGroup.NONE) || (VectorB == DifferentialVectorGroup.Z)) && NULLELIM_B != DifferentialZeroSequenceElimination.IL_I0 && GrounddABC_B == true && pass == 1)
                            {
                                // The same cyclic cosine weights as in the winding 1 branch are
                                // applied here to Ia, using NewVector. Example: Clock_B = 11 gives
                                // NewVector = 1 and weights 0, 0.866 and -0.866, so phase A
                                // becomes 0.866·(Ia1 - Ia2).
                                IResult_A_HV0 = Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_B_HV0 = Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_C_HV0 = Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            }
                            else
                            {
                                // Example: NewVector = 1 gives phase A = (2/3)·0.866·(Ia1 - Ia2),
                                // because 2/3 · 0.866 ≈ 0.577 = 1/√3. The result is (Ia1 -
                                // Ia2)/√3.
                                IResult_A_HV0 = 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_B_HV0 = 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_C_HV0 = 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            }

                            // When either side is a star winding with delta CTs, winding 1 falls
                            // back to the raw measured currents and the rotation above is
                            // discarded.
                            if ((VectorA == DifferentialVectorGroup.NONE && angle_A == true) || ((VectorB == DifferentialVectorGroup.NONE) && angle_B == true))
                            {
                                IResult_A_HV1 = Ia1;
                                IResult_B_HV1 = Ia2;
                                IResult_C_HV1 = Ia3;
                            }
                            else
                            {
                                IResult_A_HV1 = IResult_A_HV0;
                                IResult_B_HV1 = IResult_B_HV0;
                                IResult_C_HV1 = IResult_C_HV0;
                            }

                            // This extra division by √3 applies only when winding 1 is star with
                            // delta CTs and winding 2 is delta with star CTs.
                            if (VectorA == DifferentialVectorGroup.NONE && angle_A == true && VectorB == DifferentialVectorGroup.D && angle_B == false)
                            {
                                IResult_A_HV = IResult_A_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                                IResult_B_HV = IResult_B_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                                IResult_C_HV = IResult_C_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                            }
                            else
                            {
                                // Example: 0.5 A on a 600/1 CT with IRate_11 = 600 A gives 0.5 per
                                // unit. This is the plain scaling, without the √3 divisor chosen
                                // just above.
                                IResult_A_HV = IResult_A_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                                IResult_B_HV = IResult_B_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                                IResult_C_HV = IResult_C_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                            }

                            // Winding 1 takes its sign from STARPOINT_A in every reference branch,
                            // so its convention stays the same when the reference moves to winding
                            // 2 or 3.
                            if (STARPOINT_A == DifferentialStarPointTypes.TRANSFORMER)
                            {
                                IResult_A_HVX = IResult_A_HV;
                                IResult_B_HVX = IResult_B_HV;
                                IResult_C_HVX = IResult_C_HV;
                            }
                            else
                            {
                                IResult_A_HVX = -IResult_A_HV;
                                IResult_B_HVX = -IResult_B_HV;
                                IResult_C_HVX = -IResult_C_HV;
                            }

                            // This is the same keep-I0 test as for winding 1 above. Winding 2 is
                            // not rotated, so it only chooses between raw currents and
                            // zero-sequence removal.
                            if (((VectorB == DifferentialVectorGroup.NONE) || (VectorB == DifferentialVectorGroup.Z)) && NULLELIM_B != DifferentialZeroSequenceElimination.IL_I0 && GrounddABC_B == true && pass == 1)
                            {
                                IResult_A_LV0 = Ib1;
                                IResult_B_LV0 = Ib2;
                                IResult_C_LV0 = Ib3;
                            }
                            else
                            {
                                // The three results always sum to zero. Example: Ib1 = 3 and Ib2 =
                                // Ib3 = 0 give 2, -1 and -1.
                                IResult_A_LV0 = (2 * Ib1 - Ib2 - Ib3) * IRatio / 3;
                                IResult_B_LV0 = (-Ib1 + 2 * Ib2 - Ib3) * IRatio / 3;
                                IResult_C_LV0 = (-Ib1 - Ib2 + 2 * Ib3) * IRatio / 3;
                            }

                            // A star winding 2 with delta CTs falls back to raw currents and
                            // overrides the choice just made, much as winding 1 falls back above.
                            if ((VectorB == DifferentialVectorGroup.NONE && angle_B == true))
                            {
                                IResult_A_LV1 = Ib1;
                                IResult_B_LV1 = Ib2;
                                IResult_C_LV1 = Ib3;
                            }
                            else
                            {
                                IResult_A_LV1 = IResult_A_LV0;
                                IResult_B_LV1 = IResult_B_LV0;
                                IResult_C_LV1 = IResult_C_LV0;
                            }

                            // Winding 2 is divided by √3 whenever its CT is delta-connected. When
                            // its CT is star-connected, it is scaled without that factor.
                            if ((VectorB == DifferentialVectorGroup.NONE && angle_B == false) || ((VectorB == DifferentialVectorGroup.D) && angle_B == false) || ((VectorB == DifferentialVectorGroup.Z) && angle_B == false))
                            {
                                // Example: 1 A on a 3000/1 CT with IRate_22 = 3000 A gives 1.0 per
                                // unit.
                                IResult_A_LV2 = IResult_A_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                                IResult_B_LV2 = IResult_B_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                                IResult_C_LV2 = IResult_C_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                            }
                            else
                            {
                                // With the √3 divisor, the same 1 A on a 3000/1 CT with IRate_22 =
                                // 3000 A gives about 0.577 instead of 1.0.
                                IResult_A_LV2 = IResult_A_LV1 * PHCTP_B / (IRate_22 * PHCTS_B) / Math.Sqrt(3);
                                IResult_B_LV2 = IResult_B_LV1 * PHCTP_B / (IRate_22 * PHCTS_B) / Math.Sqrt(3);
                                IResult_C_LV2 = IResult_C_LV1 * PHCTP_B / (IRate_22 * PHCTS_B) / Math.Sqrt(3);
                            }

                            // The winding 2 sign here follows STARPOINT_B, the winding 2 setting.
                            if (STARPOINT_B == DifferentialStarPointTypes.TRANSFORMER)
                            {
                                IResult_A_LVX = IResult_A_LV2;
                                IResult_B_LVX = IResult_B_LV2;
                                IResult_C_LVX = IResult_C_LV2;
                            }
                            else
                            {
                                IResult_A_LVX = -IResult_A_LV2;
                                IResult_B_LVX = -IResult_B_LV2;
                                IResult_C_LVX = -IResult_C_LV2;
                            }
                        }

                        // This branch is taken when winding 3 is the reference. It pairs winding 1
                        // (Ia) with winding 3 (Ib), using winding 3 ratings and CT data.
                        if (vbase == DifferentialRefrenceWindings_PRIMARY.TERTIARY)// it must be windding 3
                        {
                            // SRate_A is compared against the winding 3 rating here, and the
                            // larger value is used for both IRate_11 and IRate_33.
                            if ((SRate_A != SRate_C)) // if Diffrence
                            {
                                SRate_A = Math.Max(SRate_A, SRate_C);
                                // IRate_22 keeps its earlier value here, because only IRate_11 and
                                // IRate_33 are used in the winding 3 branch.
                                IRate_11 = SRate_A / (Constants.Sqrt3 * URate_A);
                                IRate_33 = SRate_A / (Constants.Sqrt3 * URate_C);
                            }

                            // With INOM_CT, winding 3's CT primary becomes IRate_33, and IRate_11
                            // follows URate_C / URate_A, mirroring the winding 2 reference.
                            // Because this uses only CT and voltage data, pass 2 repeats the same
                            // values.
                            if (ibase == DifferentialRefrenceCurrent.INOM_CT) // windding3 nom current from CT
                            {
                                SRate_A = Constants.Sqrt3 * URate_C * PHCTP_C;
                                IRate_11 = SRate_A / (Constants.Sqrt3 * URate_A);
                                // IRate_33 now equals PHCTP_C, so winding 3's per-unit step
                                // reduces to the measured current divided by PHCTS_C, before any
                                // √3 divisor.
                                IRate_33 = PHCTP_C;
                            }

                            OldVector = Clock_C;
                            // The combined shift is Clock_B + Clock_C, taken from 12. The result
                            // can be negative, for example Clock_B = 5 and Clock_C = 11 give -4.
                            // The cosine weights are periodic in 12 and even, so -4 gives the same
                            // weights as 4 or 8.
                            NewVector = 12 - (OldVector + Clock_B);


                            // The keep-I0 test here reads the winding 3 vector group, elimination
                            // setting and grounding.
                            if (((VectorC == DifferentialVectorGroup.NONE) || (VectorC == DifferentialVectorGroup.Z)) && NULLELIM_C != DifferentialZeroSequenceElimination.IL_I0 && GrounddABC_C == true && pass == 1)
                            {
                                // Example: Clock_B = 0 and Clock_C = 11 give NewVector = 1. Phase
                                // A is then 0.866·(Ia1 - Ia2) in this form and (Ia1 - Ia2)/√3 in
                                // the 2/3 form below.
                                IResult_A_HV0 = Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_B_HV0 = Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_C_HV0 = Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            }
                            else
                            {
                                IResult_A_HV0 = 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_B_HV0 = 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                                IResult_C_HV0 = 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            }

                            // Raw winding 1 currents replace the rotation when winding 1 or
                            // winding 3 is star with delta CTs. Winding 2's vector group and CT
                            // connection play no part in this branch. Only Clock_B is taken from
                            // it.
                            if ((VectorA == DifferentialVectorGroup.NONE && angle_A == true) || ((VectorC == DifferentialVectorGroup.NONE) && angle_C == true))
                            {
                                IResult_A_HV1 = Ia1;
                                IResult_B_HV1 = Ia2;
                                IResult_C_HV1 = Ia3;
                            }
                            else
                            {
                                // Otherwise the rotated winding 1 currents carry on, in whichever
                                // form the keep-zero-sequence test above picked.
                                IResult_A_HV1 = IResult_A_HV0;
                                IResult_B_HV1 = IResult_B_HV0;
                                IResult_C_HV1 = IResult_C_HV0;
                            }


                            // The √3 correction here depends on winding 3 being delta with star
                            // CTs, instead of winding 2.
                            if (VectorA == DifferentialVectorGroup.NONE && angle_A == true && VectorC == DifferentialVectorGroup.D && angle_C == false)
                            {
                                IResult_A_HV = IResult_A_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                                IResult_B_HV = IResult_B_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                                IResult_C_HV = IResult_C_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                            }
                            else
                            {
                                // This is the plain per-unit scaling with winding 1's CT ratio and
                                // the IRate_11 value set for the winding 3 reference.
                                IResult_A_HV = IResult_A_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                                IResult_B_HV = IResult_B_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                                IResult_C_HV = IResult_C_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                            }

                            if (STARPOINT_A == DifferentialStarPointTypes.TRANSFORMER)
                            {
                                IResult_A_HVX = IResult_A_HV;
                                IResult_B_HVX = IResult_B_HV;
                                IResult_C_HVX = IResult_C_HV;
                            }
                            else
                            {
                                IResult_A_HVX = -IResult_A_HV;
                                IResult_B_HVX = -IResult_B_HV;
                                IResult_C_HVX = -IResult_C_HV;
                            }

                            // This reuses the winding 3 keep-zero-sequence test, so in each pass
                            // the same condition decides winding 1's rotation form and winding 3's
                            // choice between raw and zero-sequence-free currents.
                            if (((VectorC == DifferentialVectorGroup.NONE) || (VectorC == DifferentialVectorGroup.Z)) && NULLELIM_C != DifferentialZeroSequenceElimination.IL_I0 && GrounddABC_C == true && pass == 1)
                            {
                                IResult_A_LV0 = Ib1;
                                IResult_B_LV0 = Ib2;
                                IResult_C_LV0 = Ib3;
                            }
                            else
                            {
                                // Example: Ib1 = Ib2 = Ib3 = 1, a pure zero-sequence set, gives 0
                                // in every phase.
                                IResult_A_LV0 = (2 * Ib1 - Ib2 - Ib3) * IRatio / 3;
                                IResult_B_LV0 = (-Ib1 + 2 * Ib2 - Ib3) * IRatio / 3;
                                IResult_C_LV0 = (-Ib1 - Ib2 + 2 * Ib3) * IRatio / 3;
                            }

                            // A star winding 3 with delta CTs takes the raw currents and overrides
                            // the choice just made.
                            if ((VectorC == DifferentialVectorGroup.NONE && angle_C == true))
                            {
                                IResult_A_LV1 = Ib1;
                                IResult_B_LV1 = Ib2;
                                IResult_C_LV1 = Ib3;
                            }
                            else
                            {
                                IResult_A_LV1 = IResult_A_LV0;
                                IResult_B_LV1 = IResult_B_LV0;
                                IResult_C_LV1 = IResult_C_LV0;
                            }

                            // Only angle_C decides the √3 divisor. A star CT with vector group
                            // NONE, D or Z gets the plain scaling. A delta CT, or a vector group
                            // outside those three, also divides by √3.
                            if ((VectorC == DifferentialVectorGroup.NONE && angle_C == false) || ((VectorC == DifferentialVectorGroup.D) && angle_C == false) || ((VectorC == DifferentialVectorGroup.Z) && angle_C == false))
                            {
                                // Example: 1 A on a 2000/1 CT with IRate_33 = 2000 A gives 1.0 per
                                // unit, and the delta-CT form below gives about 0.577.
                                IResult_A_LV2 = IResult_A_LV1 * PHCTP_C / (IRate_33 * PHCTS_C);
                                IResult_B_LV2 = IResult_B_LV1 * PHCTP_C / (IRate_33 * PHCTS_C);
                                IResult_C_LV2 = IResult_C_LV1 * PHCTP_C / (IRate_33 * PHCTS_C);
                            }
                            else
                            {
                                IResult_A_LV2 = IResult_A_LV1 * PHCTP_C / (IRate_33 * PHCTS_C) / Math.Sqrt(3);
                                IResult_B_LV2 = IResult_B_LV1 * PHCTP_C / (IRate_33 * PHCTS_C) / Math.Sqrt(3);
                                IResult_C_LV2 = IResult_C_LV1 * PHCTP_C / (IRate_33 * PHCTS_C) / Math.Sqrt(3);
                            }

                            // The winding 3 side takes its sign from the winding 3 star point
                            // setting.
                            if (STARPOINT_C == DifferentialStarPointTypes.TRANSFORMER)
                            {
                                IResult_A_LVX = IResult_A_LV2;
                                IResult_B_LVX = IResult_B_LV2;
                                IResult_C_LVX = IResult_C_LV2;
                            }
                            else
                            {
                                IResult_A_LVX = -IResult_A_LV2;
                                IResult_B_LVX = -IResult_B_LV2;
                                IResult_C_LVX = -IResult_C_LV2;
                            }
                        }

                        // Pass 1 results go to the _LN outputs. A formula not listed in this
                        // switch leaves those outputs unchanged.
                        if (pass == 1)
                        {
                            // Both passes switch on the same bias setting, so _LN and _LL always
                            // use one formula and differ only in the currents fed into it.
                            switch (devInfo.DiffBias.Bias.IBiasFormula)
                            {
                                // Restraint current is (|HV| + |LV|) / KBase. Example: a through
                                // current of 1 on each side, in opposite directions, gives IDiff =
                                // 0 and IRest = 2 / KBase. KBase must not be zero.
                                case IBiasCalculationFormula.IPIS_SUM_ABS:
                                // SUM_ABS_K2 falls through to the same code, so it gives exactly
                                // the SUM_ABS results here.
                                case IBiasCalculationFormula.IPIS_SUM_ABS_K2:
                                    // Every case computes IDiff the same way, as the magnitude of
                                    // the phasor sum of the two sides. Only the restraint current
                                    // differs between formulas.
                                    IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    IRest_A_LN = (Complex.Abs(IResult_A_HVX) / KBase) + (Complex.Abs(IResult_A_LVX) / KBase);
                                    IRest_B_LN = (Complex.Abs(IResult_B_HVX) / KBase) + (Complex.Abs(IResult_B_LVX) / KBase);
                                    IRest_C_LN = (Complex.Abs(IResult_C_HVX) / KBase) + (Complex.Abs(IResult_C_LVX) / KBase);
                                    break;

                                // Here the restraint current is the magnitude of the phasor
                                // difference, |HV - LV| / KBase. For a through current of HV = 1
                                // and LV = -1, it gives 2 / KBase, the same as the sum of the
                                // absolute values.
                                case IBiasCalculationFormula.IPIS_SUM:
                                    IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    // Dividing each phasor by KBase before subtracting equals |HV
                                    // - LV| / KBase. Unlike the sum of magnitudes, this drops to 0
                                    // for HV = LV = 1, where SUM_ABS gives 2 / KBase.
                                    IRest_A_LN = (IResult_A_HVX / KBase - IResult_A_LVX / KBase).Magnitude;
                                    IRest_B_LN = (IResult_B_HVX / KBase - IResult_B_LVX / KBase).Magnitude;
                                    IRest_C_LN = (IResult_C_HVX / KBase - IResult_C_LVX / KBase).Magnitude;

                                    break;

                                // Max and min restraint do not use KBase.
                                case IBiasCalculationFormula.IPIS_MAX:
                                    IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    // Example: |HV| = 1.2 and |LV| = 0.9 give IRest = 1.2, the
                                    // larger of the two sides.
                                    IRest_A_LN = Math.Max(Complex.Abs(IResult_A_HVX), Complex.Abs(IResult_A_LVX));
                                    IRest_B_LN = Math.Max(Complex.Abs(IResult_B_HVX), Complex.Abs(IResult_B_LVX));
                                    IRest_C_LN = Math.Max(Complex.Abs(IResult_C_HVX), Complex.Abs(IResult_C_LVX));
                                    break;

                                case IBiasCalculationFormula.IPIS_MIN:
                                    IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    // The same values give 0.9 here. If either side carries no
                                    // current, IRest is 0.
                                    IRest_A_LN = Math.Min(Complex.Abs(IResult_A_HVX), Complex.Abs(IResult_A_LVX));
                                    IRest_B_LN = Math.Min(Complex.Abs(IResult_B_HVX), Complex.Abs(IResult_B_LVX));
                                    IRest_C_LN = Math.Min(Complex.Abs(IResult_C_HVX), Complex.Abs(IResult_C_LVX));
                                    break;

                                // The .Angle difference is converted from degrees before the
                                // cosine is taken. The restraint current is the magnitude of
                                // √(HV·LV·cosΔ), which equals √(|HV|·|LV|·|cosΔ|). Example: |HV| =
                                // 4 and |LV| = 1 with Δ = 180° give 2. Δ = 90° gives 0.
                                case IBiasCalculationFormula.IPIS_SQRT:
                                    IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    AngleDiff_A = Math.Cos(((IResult_A_HVX.Angle - IResult_A_LVX.Angle)) * Math.PI / 180.0);
                                    AngleDiff_B = Math.Cos(((IResult_B_HVX.Angle - IResult_B_LVX.Angle)) * Math.PI / 180.0);
                                    AngleDiff_C = Math.Cos(((IResult_C_HVX.Angle - IResult_C_LVX.Angle)) * Math.PI / 180.0);

                                    IRest_A_LN = Complex.SqrtComplex(IResult_A_HVX * IResult_A_LVX * AngleDiff_A).Magnitude;
                                    IRest_B_LN = Complex.SqrtComplex(IResult_B_HVX * IResult_B_LVX * AngleDiff_B).Magnitude;
                                    IRest_C_LN = Complex.SqrtComplex(IResult_C_HVX * IResult_C_LVX * AngleDiff_C).Magnitude;
                                    break;

                                // The differential current is taken off the summed magnitudes:
                                // (|HV| + |LV| - IDiff) / KBase. Example: HV = 1 and LV = -1 give
                                // 2 / KBase. HV = LV = 1, an internal fault, gives 0.
                                case IBiasCalculationFormula.IPIS_SUM_ABS_MINUS_IDIFF:
                                    IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    // IDiff_A_LN is the value written just above for the same
                                    // phase, so the IDiff assignments must stay before these. By
                                    // the triangle inequality, |HV| + |LV| ≥ |HV + LV|, so the
                                    // result is never negative while KBase is positive.
                                    IRest_A_LN = Complex.Abs(IResult_A_HVX) / KBase + Complex.Abs(IResult_A_LVX) / KBase - IDiff_A_LN / KBase;
                                    IRest_B_LN = Complex.Abs(IResult_B_HVX) / KBase + Complex.Abs(IResult_B_LVX) / KBase - IDiff_B_LN / KBase;
                                    IRest_C_LN = Complex.Abs(IResult_C_HVX) / KBase + Complex.Abs(IResult_C_LVX) / KBase - IDiff_C_LN / KBase;
                                    break;
                            }
                        }

                        // Pass 2 uses the zero-sequence-free currents. Its results go to the _LL
                        // outputs, using the same formulas as pass 1.
                        if (pass == 2)
                        {
                            // This switch mirrors the pass 1 switch case for case but writes the
                            // _LL outputs. A change to one formula has to be made in both switches
                            // to keep the two output sets consistent.
                            switch (devInfo.DiffBias.Bias.IBiasFormula)
                            {
                                case IBiasCalculationFormula.IPIS_SUM_ABS:
                                case IBiasCalculationFormula.IPIS_SUM_ABS_K2:
                                    IDiff_A_LL = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LL = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LL = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    IRest_A_LL = (Complex.Abs(IResult_A_HVX) / KBase) + (Complex.Abs(IResult_A_LVX) / KBase);
                                    IRest_B_LL = (Complex.Abs(IResult_B_HVX) / KBase) + (Complex.Abs(IResult_B_LVX) / KBase);
                                    IRest_C_LL = (Complex.Abs(IResult_C_HVX) / KBase) + (Complex.Abs(IResult_C_LVX) / KBase);
                                    break;

                                case IBiasCalculationFormula.IPIS_SUM:
                                    IDiff_A_LL = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LL = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LL = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    IRest_A_LL = (IResult_A_HVX / KBase - IResult_A_LVX / KBase).Magnitude;
                                    IRest_B_LL = (IResult_B_HVX / KBase - IResult_B_LVX / KBase).Magnitude;
                                    IRest_C_LL = (IResult_C_HVX / KBase - IResult_C_LVX / KBase).Magnitude;
                                    break;

                                case IBiasCalculationFormula.IPIS_MAX:
                                    IDiff_A_LL = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LL = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LL = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    IRest_A_LL = Math.Max(Complex.Abs(IResult_A_HVX), Complex.Abs(IResult_A_LVX));
                                    IRest_B_LL = Math.Max(Complex.Abs(IResult_B_HVX), Complex.Abs(IResult_B_LVX));
                                    IRest_C_LL = Math.Max(Complex.Abs(IResult_C_HVX), Complex.Abs(IResult_C_LVX));
                                    break;

                                case IBiasCalculationFormula.IPIS_MIN:
                                    IDiff_A_LL = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LL = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LL = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    IRest_A_LL = Math.Min(Complex.Abs(IResult_A_HVX), Complex.Abs(IResult_A_LVX));
                                    IRest_B_LL = Math.Min(Complex.Abs(IResult_B_HVX), Complex.Abs(IResult_B_LVX));
                                    IRest_C_LL = Math.Min(Complex.Abs(IResult_C_HVX), Complex.Abs(IResult_C_LVX));
                                    break;

                                case IBiasCalculationFormula.IPIS_SQRT:
                                    IDiff_A_LL = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LL = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LL = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    AngleDiff_A = Math.Cos(((IResult_A_HVX.Angle - IResult_A_LVX.Angle)) * Math.PI / 180.0);
                                    AngleDiff_B = Math.Cos(((IResult_B_HVX.Angle - IResult_B_LVX.Angle)) * Math.PI / 180.0);
                                    AngleDiff_C = Math.Cos(((IResult_C_HVX.Angle - IResult_C_LVX.Angle)) * Math.PI / 180.0);

                                    IRest_A_LL = Complex.SqrtComplex(IResult_A_HVX * IResult_A_LVX * AngleDiff_A).Magnitude;
                                    IRest_B_LL = Complex.SqrtComplex(IResult_B_HVX * IResult_B_LVX * AngleDiff_B).Magnitude;
                                    IRest_C_LL = Complex.SqrtComplex(IResult_C_HVX * IResult_C_LVX * AngleDiff_C).Magnitude;
                                    break;

                                case IBiasCalculationFormula.IPIS_SUM_ABS_MINUS_IDIFF:
                                    IDiff_A_LL = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                                    IDiff_B_LL = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                                    IDiff_C_LL = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                                    // As in pass 1, each phase reads the IDiff _LL value just
                                    // computed for it, so the order within this case matters.
                                    IRest_A_LL = Complex.Abs(IResult_A_HVX) / KBase + Complex.Abs(IResult_A_LVX) / KBase - IDiff_A_LL / KBase;
                                    IRest_B_LL = Complex.Abs(IResult_B_HVX) / KBase + Complex.Abs(IResult_B_LVX) / KBase - IDiff_B_LL / KBase;
                                    IRest_C_LL = Complex.Abs(IResult_C_HVX) / KBase + Complex.Abs(IResult_C_LVX) / KBase - IDiff_C_LL / KBase;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // In this branch the rated currents are the CT primaries, so I·CTp /
                    // (IRate·CTs) reduces to I / CTs. Example: 1 A on a 600/1 CT gives 1.
                    IRate_11 = PHCTP_A;
                    // This branch runs once and writes only _LN outputs. It never reads vbase,
                    // ibase, the power ratings, the grounding flags or the bias formula, and every
                    // _LL output keeps the caller's value. A pair of winding 1 and 2 vector groups
                    // other than NONE or D on each side changes none of the differential outputs.
                    IRate_22 = PHCTP_B;

                    // Main case - Y/Y
                    if (VectorA == DifferentialVectorGroup.NONE && VectorB == DifferentialVectorGroup.NONE)
                    {
                        // NewVector is still 0 at this point, so this block always runs for Y/Y.
                        // It then uses a rotation of 1 on both sides. Example: k = 1 gives weights
                        // 0, 0.866 and -0.866, so with the 2/3 factor this yields (Ib1 - Ib2)/√3.
                        if (NewVector == 0)
                        {
                            NewVector = 1;
                            IResult_A_HV0 = 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            IResult_B_HV0 = 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            IResult_C_HV0 = 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));


                            IResult_A_HV = IResult_A_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_B_HV = IResult_B_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_C_HV = IResult_C_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);

                            // Winding 2 is rotated by the same clock 1 as winding 1, so no
                            // relative shift is added between the two sides, whatever value
                            // Clock_B holds.
                            NewVector = 1;
                            IResult_A_LV = 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            IResult_B_LV = 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                            IResult_C_LV = 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));

                            // Winding 2 current is referred to the winding 1 side by
                            // (CTpB/CTsB)·(UB/UA)·(CTsA/CTpA). Example: 1000/1 and 200/1 CTs with
                            // 20 kV and 110 kV give 1000·0.1818/200 ≈ 0.909.
                            IResult_A_LVX = IResult_A_LV * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                            // In this case the winding 2 side gets only the referral factor and no
                            // IRate_22 scaling, while winding 1 was divided by its CT ratio.
                            IResult_B_LVX = IResult_B_LV * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                            IResult_C_LVX = IResult_C_LV * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);

                            // No star-point sign is applied in this case. Example: HV = 1 and LVX
                            // = -1 give IDiff = 0 and IRest = 2 / KBase.
                            IDiff_A_LN = Complex.Abs(IResult_A_HV + IResult_A_LVX);
                            IDiff_B_LN = Complex.Abs(IResult_B_HV + IResult_B_LVX);
                            IDiff_C_LN = Complex.Abs(IResult_C_HV + IResult_C_LVX);

                            // The restraint current in this branch is always the |HV - LV| / KBase
                            // form, whatever the bias formula is set to.
                            IRest_A_LN = (IResult_A_HV / KBase - IResult_A_LVX / KBase).Magnitude;
                            IRest_B_LN = (IResult_B_HV / KBase - IResult_B_LVX / KBase).Magnitude;
                            IRest_C_LN = (IResult_C_HV / KBase - IResult_C_LVX / KBase).Magnitude;
                        }
                    }

                    // YD case
                    if (VectorA == DifferentialVectorGroup.NONE && VectorB == DifferentialVectorGroup.D)
                    {
                        // For Y/D, winding 1 is rotated by 12 - Clock_B, and the raw-current
                        // fallback below follows the same rules as the generic winding 2
                        // reference.
                        NewVector = 12 - Clock_B;
                        // Only the 2/3 form is used here, with no keep-zero-sequence choice.
                        // Example: Clock_B = 11 gives NewVector = 1, and phase A becomes (Ia1 -
                        // Ia2)/√3.
                        IResult_A_HV0 = 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                        IResult_B_HV0 = 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));
                        IResult_C_HV0 = 2.0 / 3.0 * Ia2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector - 4)) + 2.0 / 3.0 * Ia3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * NewVector) + 2.0 / 3.0 * Ia1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (NewVector + 4));

                        // Inside this case VectorA is NONE and VectorB is D, so the test depends
                        // only on angle_A. Delta CTs on winding 1 replace the rotation with the
                        // raw currents.
                        if ((VectorA == DifferentialVectorGroup.NONE && angle_A == true) || ((VectorB == DifferentialVectorGroup.NONE) && angle_B == true))
                        {
                            IResult_A_HV1 = Ia1;
                            IResult_B_HV1 = Ia2;
                            IResult_C_HV1 = Ia3;
                        }
                        else
                        {
                            IResult_A_HV1 = IResult_A_HV0;
                            IResult_B_HV1 = IResult_B_HV0;
                            IResult_C_HV1 = IResult_C_HV0;
                        }

                        // Here the test reduces to winding 1 having delta CTs and winding 2 having
                        // star CTs, the combination that adds the √3 divisor.
                        if (VectorA == DifferentialVectorGroup.NONE && angle_A == true && VectorB == DifferentialVectorGroup.D && angle_B == false)
                        {
                            IResult_A_HV = IResult_A_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                            IResult_B_HV = IResult_B_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                            IResult_C_HV = IResult_C_HV1 * PHCTP_A / (IRate_11 * PHCTS_A) / Math.Sqrt(3);
                        }
                        else
                        {
                            IResult_A_HV = IResult_A_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_B_HV = IResult_B_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_C_HV = IResult_C_HV1 * PHCTP_A / (IRate_11 * PHCTS_A);
                        }

                        if (STARPOINT_A == DifferentialStarPointTypes.TRANSFORMER)
                        {
                            IResult_A_HVX = IResult_A_HV;
                            IResult_B_HVX = IResult_B_HV;
                            IResult_C_HVX = IResult_C_HV;
                        }
                        else
                        {
                            IResult_A_HVX = -IResult_A_HV;
                            IResult_B_HVX = -IResult_B_HV;
                            IResult_C_HVX = -IResult_C_HV;
                        }
                        // Winding 2 loses its zero sequence only when the elimination setting is
                        // IL_I0. Otherwise the raw currents are used.
                        if (VectorB == DifferentialVectorGroup.D && NULLELIM_B == DifferentialZeroSequenceElimination.IL_I0)
                        {
                            IResult_A_LV0 = (2 * Ib1 - Ib2 - Ib3) * IRatio / 3;
                            IResult_B_LV0 = (-Ib1 + 2 * Ib2 - Ib3) * IRatio / 3;
                            IResult_C_LV0 = (-Ib1 - Ib2 + 2 * Ib3) * IRatio / 3;
                        }
                        else
                        {
                            // This raw path is taken for every elimination setting of winding 2
                            // other than IL_I0, including NONE, YD and YDY.
                            IResult_A_LV0 = Ib1;
                            IResult_B_LV0 = Ib2;
                            IResult_C_LV0 = Ib3;
                        }

                        if ((VectorB == DifferentialVectorGroup.NONE && angle_B == true))
                        {
                            IResult_A_LV1 = Ib1;
                            IResult_B_LV1 = Ib2;
                            IResult_C_LV1 = Ib3;
                        }
                        else
                        {
                            IResult_A_LV1 = IResult_A_LV0;
                            IResult_B_LV1 = IResult_B_LV0;
                            IResult_C_LV1 = IResult_C_LV0;
                        }

                        // With VectorB fixed at D, only angle_B matters. Star CTs on winding 2 get
                        // the plain scaling, and delta CTs also divide by √3.
                        if ((VectorB == DifferentialVectorGroup.NONE && angle_B == false) || ((VectorB == DifferentialVectorGroup.D) && angle_B == false) || ((VectorB == DifferentialVectorGroup.Z) && angle_B == false))
                        {
                            IResult_A_LV2 = IResult_A_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_B_LV2 = IResult_B_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_C_LV2 = IResult_C_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                        }
                        else
                        {
                            IResult_A_LV2 = IResult_A_LV1 * PHCTP_B / (IRate_22 * PHCTS_B) / Math.Sqrt(3);
                            IResult_B_LV2 = IResult_B_LV1 * PHCTP_B / (IRate_22 * PHCTS_B) / Math.Sqrt(3);
                            IResult_C_LV2 = IResult_C_LV1 * PHCTP_B / (IRate_22 * PHCTS_B) / Math.Sqrt(3);
                        }

                        // The winding 2 sign here follows the winding 2 star point setting.
                        if (STARPOINT_B == DifferentialStarPointTypes.TRANSFORMER)
                        {
                            IResult_A_LVX = IResult_A_LV2;
                            IResult_B_LVX = IResult_B_LV2;
                            IResult_C_LVX = IResult_C_LV2;
                        }
                        else
                        {
                            IResult_A_LVX = -IResult_A_LV2;
                            IResult_B_LVX = -IResult_B_LV2;
                            IResult_C_LVX = -IResult_C_LV2;
                        }

                        // The per-unit current from above is multiplied again by the referral
                        // factor. Both scalings therefore apply to the winding 2 side in this
                        // case.
                        IResult_A_LVX = IResult_A_LVX * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                        IResult_B_LVX = IResult_B_LVX * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                        IResult_C_LVX = IResult_C_LVX * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);

                        // IDiff and IRest here use the signed HVX and LVX, unlike the Y/Y case,
                        // which applies no star-point sign.
                        IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                        IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                        IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                        IRest_A_LN = (IResult_A_HVX / KBase - IResult_A_LVX / KBase).Magnitude;
                        IRest_B_LN = (IResult_B_HVX / KBase - IResult_B_LVX / KBase).Magnitude;
                        IRest_C_LN = (IResult_C_HVX / KBase - IResult_C_LVX / KBase).Magnitude;
                    }

                    // DY
                    if (VectorA == DifferentialVectorGroup.D && VectorB == DifferentialVectorGroup.NONE)
                    {
                        // For D/Y, winding 1 loses its zero sequence only when the elimination
                        // setting is IL_I0. Winding 2 is rotated by Clock_B with the 2/3 factor.
                        if (VectorA == DifferentialVectorGroup.D && NULLELIM_A == DifferentialZeroSequenceElimination.IL_I0)
                        {
                            IResult_A = (2 * Ia1 - Ia2 - Ia3) * IRatio / 3;
                            IResult_B = (-Ia1 + 2 * Ia2 - Ia3) * IRatio / 3;
                            IResult_C = (-Ia1 - Ia2 + 2 * Ia3) * IRatio / 3;
                        }
                        else
                        {
                            // Any other elimination setting keeps winding 1's measured currents,
                            // zero sequence included.
                            IResult_A = Ia1;
                            IResult_B = Ia2;
                            IResult_C = Ia3;
                        }

                        // With IRate_11 equal to PHCTP_A, this is the current divided by PHCTS_A.
                        // Example: 2 A on a 600/5 CT gives 0.4.
                        IResult_A_HV = IResult_A * PHCTP_A / (IRate_11 * PHCTS_A);
                        IResult_B_HV = IResult_B * PHCTP_A / (IRate_11 * PHCTS_A);
                        IResult_C_HV = IResult_C * PHCTP_A / (IRate_11 * PHCTS_A);

                        if (VectorA == DifferentialVectorGroup.NONE && angle_A == true)
                        {
                            IResult_A_HV1 = IResult_A_HV / Math.Sqrt(3);
                            IResult_B_HV1 = IResult_B_HV / Math.Sqrt(3);
                            IResult_C_HV1 = IResult_C_HV / Math.Sqrt(3);
                        }
                        else if (VectorA == DifferentialVectorGroup.D && angle_B == true)
                        {
                            IResult_A_HV1 = IResult_A_HV / Math.Sqrt(1);
                            IResult_B_HV1 = IResult_B_HV / Math.Sqrt(1);
                            IResult_C_HV1 = IResult_C_HV / Math.Sqrt(1);
                        }
                        else
                        {
                            IResult_A_HV1 = IResult_A_HV;
                            IResult_B_HV1 = IResult_B_HV;
                            IResult_C_HV1 = IResult_C_HV;
                        }

                        if (STARPOINT_A == DifferentialStarPointTypes.TRANSFORMER)
                        {
                            IResult_A_HVX = IResult_A_HV1;
                            IResult_B_HVX = IResult_B_HV1;
                            IResult_C_HVX = IResult_C_HV1;
                        }
                        else
                        {
                            IResult_A_HVX = -IResult_A_HV1;
                            IResult_B_HVX = -IResult_B_HV1;
                            IResult_C_HVX = -IResult_C_HV1;
                        }

                        // Unlike Y/D, where winding 1 is rotated back by 12 - Clock_B, here
                        // winding 2 is rotated forward by Clock_B itself, always in the 2/3 form.
                        // Example: Clock_B = 1 gives (Ib1 - Ib2)/√3 for phase A.
                        IResult_A_LV = 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                        IResult_B_LV = 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));
                        IResult_C_LV = 2.0 / 3.0 * Ib2 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B - 4)) + 2.0 / 3.0 * Ib3 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * Clock_B) + 2.0 / 3.0 * Ib1 * IRatio * Math.Cos((30.0 / 180.0 * Math.PI) * (Clock_B + 4));

                        // With VectorB fixed at NONE, delta CTs on winding 2 replace the rotation
                        // with raw currents divided by √3. Otherwise the rotated currents are
                        // used.
                        if (VectorB == DifferentialVectorGroup.NONE && angle_B == true)
                        {
                            IResult_A_LV1 = Ib1 / Math.Sqrt(3);
                            IResult_B_LV1 = Ib2 / Math.Sqrt(3);
                            IResult_C_LV1 = Ib3 / Math.Sqrt(3);
                        }
                        else if (VectorB != DifferentialVectorGroup.D || angle_A == false)
                        {
                            IResult_A_LV1 = IResult_A_LV;
                            IResult_B_LV1 = IResult_B_LV;
                            IResult_C_LV1 = IResult_C_LV;
                        }

                        // No √3 choice follows in this case. Winding 2 is brought to per-unit with
                        // only its own CT ratio and IRate_22.
                        IResult_A_LV2 = IResult_A_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                        IResult_B_LV2 = IResult_B_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);
                        IResult_C_LV2 = IResult_C_LV1 * PHCTP_B / (IRate_22 * PHCTS_B);

                        if (STARPOINT_B == DifferentialStarPointTypes.TRANSFORMER)
                        {
                            IResult_A_LVX = IResult_A_LV2;
                            IResult_B_LVX = IResult_B_LV2;
                            IResult_C_LVX = IResult_C_LV2;
                        }
                        else
                        {
                            IResult_A_LVX = -IResult_A_LV2;
                            IResult_B_LVX = -IResult_B_LV2;
                            IResult_C_LVX = -IResult_C_LV2;
                        }

                        // As in the Y/D case, the referral factor is applied on top of the
                        // per-unit scaling.
                        IResult_A_LVX = IResult_A_LVX * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                        IResult_B_LVX = IResult_B_LVX * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                        IResult_C_LVX = IResult_C_LVX * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);

                        IDiff_A_LN = Complex.Abs(IResult_A_HVX + IResult_A_LVX);
                        IDiff_B_LN = Complex.Abs(IResult_B_HVX + IResult_B_LVX);
                        IDiff_C_LN = Complex.Abs(IResult_C_HVX + IResult_C_LVX);

                        IRest_A_LN = (IResult_A_HVX / KBase - IResult_A_LVX / KBase).Magnitude;
                        IRest_B_LN = (IResult_B_HVX / KBase - IResult_B_LVX / KBase).Magnitude;
                        IRest_C_LN = (IResult_C_HVX / KBase - IResult_C_LVX / KBase).Magnitude;
                    }

                    // DD
                    if (VectorA == DifferentialVectorGroup.D && VectorB == DifferentialVectorGroup.D)
                    {
                        // For D/D only clock 0 and clock 6 are computed. Clock 6 is a plain sign
                        // reversal of winding 2. Any other clock number leaves the outputs
                        // untouched.
                        if (Clock_B == 0)
                        {
                            // Clock 0 passes both sides on as raw currents, with no rotation, no
                            // zero-sequence removal and no star-point sign.
                            IResult_A_HV0 = Ia1;
                            IResult_B_HV0 = Ia2;
                            IResult_C_HV0 = Ia3;

                            IResult_A_HV = IResult_A_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_B_HV = IResult_B_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_C_HV = IResult_C_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);

                            IResult_A_LV = Ib1;
                            IResult_B_LV = Ib2;
                            IResult_C_LV = Ib3;

                            IResult_A_LV2 = IResult_A_LV * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_B_LV2 = IResult_B_LV * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_C_LV2 = IResult_C_LV * PHCTP_B / (IRate_22 * PHCTS_B);

                            // The referral factor is applied on top of the per-unit scaling, and
                            // the sign is taken from the clock number alone, not from the star
                            // point settings.
                            IResult_A_LVX = IResult_A_LV2 * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                            IResult_B_LVX = IResult_B_LV2 * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                            IResult_C_LVX = IResult_C_LV2 * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);

                            // Winding 1 enters as HV with no sign applied, and winding 2 enters as
                            // the referred LVX.
                            IDiff_A_LN = Complex.Abs(IResult_A_HV + IResult_A_LVX);
                            IDiff_B_LN = Complex.Abs(IResult_B_HV + IResult_B_LVX);
                            IDiff_C_LN = Complex.Abs(IResult_C_HV + IResult_C_LVX);

                            IRest_A_LN = (IResult_A_HV / KBase - IResult_A_LVX / KBase).Magnitude;
                            IRest_B_LN = (IResult_B_HV / KBase - IResult_B_LVX / KBase).Magnitude;
                            IRest_C_LN = (IResult_C_HV / KBase - IResult_C_LVX / KBase).Magnitude;
                        }
                        if (Clock_B == 6)
                        {
                            // This is identical to clock 0 except that winding 2 is negated first.
                            // Example: with HV = 1 and a referred winding 2 value of 1, clock 0
                            // gives IDiff = 2 and clock 6 gives 0.
                            IResult_A_HV0 = Ia1;
                            IResult_B_HV0 = Ia2;
                            IResult_C_HV0 = Ia3;

                            IResult_A_HV = IResult_A_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_B_HV = IResult_B_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);
                            IResult_C_HV = IResult_C_HV0 * PHCTP_A / (IRate_11 * PHCTS_A);

                            IResult_A_LV = -Ib1;
                            IResult_B_LV = -Ib2;
                            IResult_C_LV = -Ib3;

                            IResult_A_LV2 = IResult_A_LV * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_B_LV2 = IResult_B_LV * PHCTP_B / (IRate_22 * PHCTS_B);
                            IResult_C_LV2 = IResult_C_LV * PHCTP_B / (IRate_22 * PHCTS_B);

                            IResult_A_LVX = IResult_A_LV2 * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                            IResult_B_LVX = IResult_B_LV2 * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);
                            IResult_C_LVX = IResult_C_LV2 * (PHCTP_B / PHCTS_B) * (URate_B / URate_A) * (PHCTS_A / PHCTP_A);

                            IDiff_A_LN = Complex.Abs(IResult_A_HV + IResult_A_LVX);
                            IDiff_B_LN = Complex.Abs(IResult_B_HV + IResult_B_LVX);
                            IDiff_C_LN = Complex.Abs(IResult_C_HV + IResult_C_LVX);

                            IRest_A_LN = (IResult_A_HV / KBase - IResult_A_LVX / KBase).Magnitude;
                            IRest_B_LN = (IResult_B_HV / KBase - IResult_B_LVX / KBase).Magnitude;
                            IRest_C_LN = (IResult_C_HV / KBase - IResult_C_LVX / KBase).Magnitude;
                        }
                    }
                }
            }

            // When the data has no distance section, every R and X output keeps whatever value the
            // caller passed in.
            if (xRioData.XRio.Rio.Distance != null)
            {
                // Only relay types A, B and C are handled. Any other type leaves Ra1 to Xa3 as
                // passed in, while the phase-pair results further down are still written. Inull1
                // enters types A and B in both components, but in type C it enters directly only
                // through the reactance.
                RelayTypes relayTypes = xRioData.XRio.Rio.Distance.ProtectionDevice.RelayType;

                switch (relayTypes)
                {
                    // Type A uses a complex factor KL: Z = V / (I + KL·Inull1), written out in
                    // real arithmetic. The shared denominator is |I + KL·Inull1|², so a
                    // compensated current of zero leaves the double division with no finite
                    // result. Example: with Inull1 = 0, the expression reduces to Ra + jXa = V /
                    // I.
                    case RelayTypes.A:
                        {
                            // KL is read as a complex setting, and both its parts enter every
                            // numerator and denominator below.
                            double Real_KL = xRioData.XRio.Rio.Distance.ProtectedObject.KL.Real;
                            double Imag_KL = xRioData.XRio.Rio.Distance.ProtectedObject.KL.Imaginary;
                            // The numerator is Re(V·conj(Ic)) and the numerator for Xa1 is
                            // Im(V·conj(Ic)), with Ic = Ia1 + KL·Inull1. Example: Va1 = 10, Ia1 =
                            // 1, Inull1 = 1 and KL = 1 give Ic = 2, so Ra1 = 5 and Xa1 = 0.
                            Ra1 = ((Ia1Im + Inull1Im * Real_KL + Inull1Re * Imag_KL) * Va1Im + (Ia1Re + Inull1Re * Real_KL - Inull1Im * Imag_KL) * Va1Re) / (Math.Pow(Ia1Im, 2) + Math.Pow(Ia1Re, 2) + 2 * Ia1Re * (Inull1Re * Real_KL - Inull1Im * Imag_KL) + 2 * Ia1Im * (Inull1Im * Real_KL + Inull1Re * Imag_KL) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * (Math.Pow(Real_KL, 2) + Math.Pow(Imag_KL, 2)));
                            Xa1 = ((Ia1Re + Inull1Re * Real_KL - Inull1Im * Imag_KL) * Va1Im - (Ia1Im + Inull1Im * Real_KL + Inull1Re * Imag_KL) * Va1Re) / (Math.Pow(Ia1Im, 2) + Math.Pow(Ia1Re, 2) + 2 * Ia1Re * (Inull1Re * Real_KL - Inull1Im * Imag_KL) + 2 * Ia1Im * (Inull1Im * Real_KL + Inull1Re * Imag_KL) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * (Math.Pow(Real_KL, 2) + Math.Pow(Imag_KL, 2)));
                            // Phases 2 and 3 repeat the formula with their own voltage and
                            // current. All three share Inull1 and KL, so a current in any phase
                            // changes the compensation of every phase loop.
                            Ra2 = ((Ia2Im + Inull1Im * Real_KL + Inull1Re * Imag_KL) * Va2Im + (Ia2Re + Inull1Re * Real_KL - Inull1Im * Imag_KL) * Va2Re) / (Math.Pow(Ia2Im, 2) + Math.Pow(Ia2Re, 2) + 2 * Ia2Re * (Inull1Re * Real_KL - Inull1Im * Imag_KL) + 2 * Ia2Im * (Inull1Im * Real_KL + Inull1Re * Imag_KL) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * (Math.Pow(Real_KL, 2) + Math.Pow(Imag_KL, 2)));
                            Xa2 = ((Ia2Re + Inull1Re * Real_KL - Inull1Im * Imag_KL) * Va2Im - (Ia2Im + Inull1Im * Real_KL + Inull1Re * Imag_KL) * Va2Re) / (Math.Pow(Ia2Im, 2) + Math.Pow(Ia2Re, 2) + 2 * Ia2Re * (Inull1Re * Real_KL - Inull1Im * Imag_KL) + 2 * Ia2Im * (Inull1Im * Real_KL + Inull1Re * Imag_KL) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * (Math.Pow(Real_KL, 2) + Math.Pow(Imag_KL, 2)));
                            Ra3 = ((Ia3Im + Inull1Im * Real_KL + Inull1Re * Imag_KL) * Va3Im + (Ia3Re + Inull1Re * Real_KL - Inull1Im * Imag_KL) * Va3Re) / (Math.Pow(Ia3Im, 2) + Math.Pow(Ia3Re, 2) + 2 * Ia3Re * (Inull1Re * Real_KL - Inull1Im * Imag_KL) + 2 * Ia3Im * (Inull1Im * Real_KL + Inull1Re * Imag_KL) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * (Math.Pow(Real_KL, 2) + Math.Pow(Imag_KL, 2)));
                            Xa3 = ((Ia3Re + Inull1Re * Real_KL - Inull1Im * Imag_KL) * Va3Im - (Ia3Im + Inull1Im * Real_KL + Inull1Re * Imag_KL) * Va3Re) / (Math.Pow(Ia3Im, 2) + Math.Pow(Ia3Re, 2) + 2 * Ia3Re * (Inull1Re * Real_KL - Inull1Im * Imag_KL) + 2 * Ia3Im * (Inull1Im * Real_KL + Inull1Re * Imag_KL) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * (Math.Pow(Real_KL, 2) + Math.Pow(Imag_KL, 2)));
                            break;
                        }
                    // Type B uses two real factors, ReRl and XeXl, one for each component. The
                    // resistance numerator carries XeXl, the reactance numerator carries ReRl, and
                    // both share one denominator: |I|² + |Inull1|²·ReRl·XeXl + (IRe·InRe +
                    // IIm·InIm)·(ReRl + XeXl). Example: with Inull1 = 0, the denominator is |I|²
                    // and the result is again the plain V / I.
                    case RelayTypes.B:
                        {
                            // Treat Ir = I + ReRl·Inull1 and Ix = I + XeXl·Inull1 as two-component
                            // vectors. The formulas below then give Ra = (V·Ix) / (Ir·Ix) and Xa =
                            // (Ir × V) / (Ir·Ix), where · is the dot product and × the plane cross
                            // product. When ReRl equals XeXl, this is exactly type A with a real
                            // KL of that value.
                            double RlRe = xRioData.XRio.Rio.Distance.ProtectedObject.ReRl;
                            double XlRe = xRioData.XRio.Rio.Distance.ProtectedObject.XeXl;

                            // Example: Va1 = 10, Ia1 = 1, Inull1 = 1 and ReRl = XeXl = 1 give a
                            // numerator of 20 and a denominator of 1 + 1 + 2 = 4. So Ra1 = 5,
                            // which matches type A with KL = 1.
                            Ra1 = (Ia1Im * Va1Im + Inull1Im * XlRe * Va1Im + (Ia1Re + Inull1Re * XlRe) * Va1Re) / (Math.Pow(Ia1Im, 2) + Math.Pow(Ia1Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia1Im * Inull1Im * (RlRe + XlRe) + Ia1Re * Inull1Re * (RlRe + XlRe));
                            Xa1 = (Ia1Re * Va1Im + Inull1Re * RlRe * Va1Im - (Ia1Im + Inull1Im * RlRe) * Va1Re) / (Math.Pow(Ia1Im, 2) + Math.Pow(Ia1Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia1Im * Inull1Im * (RlRe + XlRe) + Ia1Re * Inull1Re * (RlRe + XlRe));
                            // Phases 2 and 3 follow with their own voltage and current and the
                            // same two factors.
                            Ra2 = (Ia2Im * Va2Im + Inull1Im * XlRe * Va2Im + (Ia2Re + Inull1Re * XlRe) * Va2Re) / (Math.Pow(Ia2Im, 2) + Math.Pow(Ia2Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia2Im * Inull1Im * (RlRe + XlRe) + Ia2Re * Inull1Re * (RlRe + XlRe));
                            Xa2 = (Ia2Re * Va2Im + Inull1Re * RlRe * Va2Im - (Ia2Im + Inull1Im * RlRe) * Va2Re) / (Math.Pow(Ia2Im, 2) + Math.Pow(Ia2Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia2Im * Inull1Im * (RlRe + XlRe) + Ia2Re * Inull1Re * (RlRe + XlRe));
                            Ra3 = (Ia3Im * Va3Im + Inull1Im * XlRe * Va3Im + (Ia3Re + Inull1Re * XlRe) * Va3Re) / (Math.Pow(Ia3Im, 2) + Math.Pow(Ia3Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia3Im * Inull1Im * (RlRe + XlRe) + Ia3Re * Inull1Re * (RlRe + XlRe));
                            Xa3 = (Ia3Re * Va3Im + Inull1Re * RlRe * Va3Im - (Ia3Im + Inull1Im * RlRe) * Va3Re) / (Math.Pow(Ia3Im, 2) + Math.Pow(Ia3Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia3Im * Inull1Im * (RlRe + XlRe) + Ia3Re * Inull1Re * (RlRe + XlRe));
                            break;
                        }
                    case RelayTypes.C:
                        {
                            // Type C reads the same two factors plus the line angle. Xa uses the
                            // type B reactance formula unchanged, so XeXl appears only in its
                            // denominator, and the resistance is built from the uncompensated
                            // Re(V/I).
                            double RlRe = xRioData.XRio.Rio.Distance.ProtectedObject.ReRl;
                            double XlRe = xRioData.XRio.Rio.Distance.ProtectedObject.XeXl;
                            // kRe is read from LineAngle and converted from degrees before the
                            // tangent is taken. Example: Re(V/I) = 5, Xa = 8, ReRl = 0.5 and 45°
                            // give R = 5 - 8·0.5/1 = 1. A multiple of 180° makes the tangent zero
                            // and the correction unbounded.
                            double kRe = xRioData.XRio.Rio.Distance.ProtectedObject.LineAngle;

                            Xa1 = (Ia1Re * Va1Im + Inull1Re * RlRe * Va1Im - (Ia1Im + Inull1Im * RlRe) * Va1Re) / (Math.Pow(Ia1Im, 2) + Math.Pow(Ia1Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia1Im * Inull1Im * (RlRe + XlRe) + Ia1Re * Inull1Re * (RlRe + XlRe));
                            // This subtraction uses Xa1 from the line above, so the reactance must
                            // be computed before the resistance.
                            Ra1 = (Va1 / Ia1).Real - Xa1 * RlRe / Math.Tan(kRe * Math.PI / 180.0);
                            // Phases 2 and 3 follow the same reactance-first order, and each uses
                            // its own plain V/I for the resistance.
                            Xa2 = (Ia2Re * Va2Im + Inull1Re * RlRe * Va2Im - (Ia2Im + Inull1Im * RlRe) * Va2Re) / (Math.Pow(Ia2Im, 2) + Math.Pow(Ia2Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia2Im * Inull1Im * (RlRe + XlRe) + Ia2Re * Inull1Re * (RlRe + XlRe));
                            Ra2 = (Va2 / Ia2).Real - Xa2 * RlRe / Math.Tan(kRe * Math.PI / 180.0);
                            Xa3 = (Ia3Re * Va3Im + Inull1Re * RlRe * Va3Im - (Ia3Im + Inull1Im * RlRe) * Va3Re) / (Math.Pow(Ia3Im, 2) + Math.Pow(Ia3Re, 2) + (Math.Pow(Inull1Im, 2) + Math.Pow(Inull1Re, 2)) * RlRe * XlRe + Ia3Im * Inull1Im * (RlRe + XlRe) + Ia3Re * Inull1Re * (RlRe + XlRe));
                            Ra3 = (Va3 / Ia3).Real - Xa3 * RlRe / Math.Tan(kRe * Math.PI / 180.0);
                            break;
                        }
                }


                // Phase-pair loops use the plain ratio of the voltage difference to the current
                // difference, with no earth compensation. Example: Va1-Va2 = 100∠0° and Ia1-Ia2 =
                // 10∠-60° give Z = 10∠60°, so Rab = 5 and Xab ≈ 8.66. Equal currents in the two
                // phases make the divisor zero, and nothing here guards against that.
                Rab = ((Va1 - Va2) / (Ia1 - Ia2)).Real;
                Xab = ((Va1 - Va2) / (Ia1 - Ia2)).Imaginary;
                // The loops run cyclically: bc uses phases 2 and 3, and ca uses phases 3 and 1.
                // Reversing both differences leaves the quotient unchanged, so (Va3 - Va1) / (Ia3
                // - Ia1) equals (Va1 - Va3) / (Ia1 - Ia3).
                Rbc = ((Va2 - Va3) / (Ia2 - Ia3)).Real;
                Xbc = ((Va2 - Va3) / (Ia2 - Ia3)).Imaginary;
                Rca = ((Va3 - Va1) / (Ia3 - Ia1)).Real;
                Xca = ((Va3 - Va1) / (Ia3 - Ia1)).Imaginary;
            }



        }
    }
}
