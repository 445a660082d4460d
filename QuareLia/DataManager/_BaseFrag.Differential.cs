using System;

using QuareLia.Arithmetic;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        private void CalculateDifferntial()
        {
            // Keeps the caller's fault type so the vendor branch at the end can restore it after
            // the temporary remapping below.
            int faultType = this.FaultType;

            // For devices whose nameplate model or manufacturer matches this vendor string,
            // FaultType is permuted for the rest of the method: 5→0, 3→1, 4→2, 0→3, 1→4, 2→5.
            // Because the tests form an else-if chain, each value is mapped once, and values
            // outside 0–5 pass through unchanged.
            if (XRioData.XRio.Rio.Device.NamePlate.DeviceModel == "Sifang" ||XRioData.XRio.Rio.Device.NamePlate.Manufacturer == "Sifang")
            {
                if (FaultType == 5 )
                {
                    FaultType = 0;
                }
                else if (FaultType == 3)
                {
                    FaultType = 1;
                }
                else if (FaultType == 4)
                {
                    FaultType = 2;
                }
                else if (FaultType == 0)
                {
                    FaultType = 3;
                }
                else if (FaultType == 1)
                {
                    FaultType = 4;
                }
                else if (FaultType == 2)
                {
                    FaultType = 5;
                }
            }

            // Local copies of the property values; in harmonic mode the local IBias is overwritten
            // below without changing the fragment's own IBias property.
            double Idiff = this.Idiff.Value;
            double IBias = this.IBias.Value;
            double IxfIdiffPercent = this.IxfIdiffPercent.Value;

            _Differential diff = RioData.Differential;
            // Divider from the bias settings that scales IBias back to the sum of the side
            // currents in the SUM-type formulas.
            double ibiasScalingFactor = diff.DiffBias.Bias.IBiasDivider;
            double IpScaled = 0, IsScaled = 0;

            // Each array holds one phasor per phase, index 0–2; rotations below move values
            // between indices by a clock offset.
            Complex[] IA = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };
            Complex[] IAa = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };

            Complex[] IC = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };
            Complex[] ICc = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };

            Complex[] IQMax = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };
            Complex[] IQMin = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };

            Complex[] ICqMax = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };
            Complex[] ICqMin = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };

            Complex[] IQqMax = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };
            Complex[] IQqMin = { new Complex(0, 0), new Complex(0, 0), new Complex(0, 0) };

            // Transfer phasor from the faulted side to the supplying side: magnitude is the CT
            // reference factor, angle comes from the clock number.
            Complex IAqicyToICq = new Complex(0, 0);

            int Faulty;
            // clock counts phase shift steps between the two windings; clockdiff is a ±1 sign used
            // to flip one phase-to-phase pattern and the zero-sequence term.
            int clock=0,clockdiff=1;
            double ING;
            double CTRefFactor;
            DifferentialSupplyDirrection supplydirrection = this.SupplyDirrection;
            // Defaults from windings 1 and 2; the supply-direction switch below replaces them, and
            // for a direction it does not list these defaults stay and NullElimination stays NONE.
            bool StarPtGnd1 = diff.Winding1.StarPointGrounding;
            bool StarPtGnd2 = diff.Winding2.StarPointGrounding;
            DifferentialVectorGroup vectorgrp1 = diff.Winding1.VectorGroup;
            DifferentialVectorGroup vectorgrp2 = diff.Winding2.VectorGroup;

            bool IsDelta1 = diff.Winding1.DeltaConnectedCT;
            bool IsDelta2 = diff.Winding2.DeltaConnectedCT;
            DifferentialObjectType ObjType = diff.ObjectType;
            int ConnectionNumber1 = diff.Winding1.ConnectionNumber;
            int ConnectionNumber2 = diff.Winding2.ConnectionNumber;
            double Vrated1 = diff.Winding1.Voltage;
            double Vrated2 = diff.Winding2.Voltage;
            double Isec1 = diff.Winding1.PHCTSecondaryCurrent;
            double Isec2 = diff.Winding2.PHCTSecondaryCurrent;
            double Iprim1 = diff.Winding1.PHCTPrimaryCurrent;
            double Iprim2 = diff.Winding2.PHCTPrimaryCurrent;
            double Iprimop1 = diff.Winding1.Power / (Constants.Sqrt3 * diff.Winding1.Voltage);
            double Iprimop2 = diff.Winding2.Power / (Constants.Sqrt3 * diff.Winding2.Voltage);
            double Sprim1 = diff.Winding1.Power;
            double Sprim2 = diff.Winding2.Power;
            // diffDivider is never changed from 1 here, so the divisions by it in the scaling step
            // leave the values as they are.
            double CurrentReferenceFactor = 1, VoltageFactor = 1, diffDivider = 1, diffFactor = 1;
            DifferentialZeroSequenceElimination NullElimination = DifferentialZeroSequenceElimination.NONE;

            // Every voltage and current output of both groups runs at the nominal frequency.
            Va1_Frequency.Value =
                Va2_Frequency.Value =
                Va3_Frequency.Value =
                Vb1_Frequency.Value =
                Vb2_Frequency.Value =
                Vb3_Frequency.Value =
                Ia1_Frequency.Value =
                Ia2_Frequency.Value =
                Ia3_Frequency.Value =
                Ib1_Frequency.Value =
                Ib2_Frequency.Value =
                Ib3_Frequency.Value = Fnom;

            // Inverts the bias characteristic: finds side currents Ip and Is whose difference is
            // Idiff and whose combination per the formula equals IBias. In harmonic mode each case
            // forces IBias so that Is becomes 0, putting all current on one side. An unlisted
            // formula leaves Ip and Is at their previous values.
            switch (diff.DiffBias.Bias.IBiasFormula)
            {
                // Sum formulas: Ip + Is = IBias·divider and Ip − Is = Idiff. Example: divider 2,
                // IBias 1.0, Idiff 0.4 gives Ip = 0.5·(2.0 + 0.4) = 1.2 and Is = 0.5·(2.0 − 0.4) =
                // 0.8. Harmonic mode sets IBias = Idiff/divider, so Ip = Idiff and Is = 0.
                case IBiasCalculationFormula.IPIS_SUM_ABS:
                    if (IsHarmonic)
                    {
                        IBias = Idiff / ibiasScalingFactor;
                    }
                    Ip = 0.5 * (IBias * ibiasScalingFactor + Idiff);
                    Is = 0.5 * (IBias * ibiasScalingFactor - Idiff);
                    break;
                case IBiasCalculationFormula.IPIS_SUM:
                    if (IsHarmonic)
                    {
                        IBias = Idiff / ibiasScalingFactor;
                    }
                    Ip = 0.5 * (IBias * ibiasScalingFactor + Idiff);
                    Is = 0.5 * (IBias * ibiasScalingFactor - Idiff);
                    break;
                case IBiasCalculationFormula.IPIS_SUM_ABS_K2:
                    if (IsHarmonic)
                    {
                        IBias = Idiff / ibiasScalingFactor;
                    }
                    Ip = 0.5 * (IBias * ibiasScalingFactor + Idiff);
                    Is = 0.5 * (IBias * ibiasScalingFactor - Idiff);
                    break;
                // Max formula: the larger side equals IBias, so Ip = IBias and Is = IBias − Idiff;
                // for example IBias 1.0 and Idiff 0.4 give 1.0 and 0.6.
                case IBiasCalculationFormula.IPIS_MAX:
                    if (IsHarmonic)
                    {
                        IBias = Idiff;
                    }
                    Ip = IBias;
                    Is = IBias - Idiff;
                    break;
                // Min formula: the smaller side equals IBias, so Is = IBias and Ip = IBias +
                // Idiff.
                case IBiasCalculationFormula.IPIS_MIN:
                    if (IsHarmonic)
                    {
                        IBias = 0;
                    }
                    Ip = IBias + Idiff;
                    Is = IBias;
                    break;
                // Root formula solves Ip − Is = Idiff with Ip·Is = IBias². Example: IBias 1.0 and
                // Idiff 0.4 give root √(4 + 0.16) ≈ 2.040, so Ip ≈ 1.220 and Is ≈ 0.820, and their
                // product is ≈ 1.0. With IBias 0 this yields Ip = Idiff and Is = 0 for a
                // non-negative Idiff.
                case IBiasCalculationFormula.IPIS_SQRT:
                    if (IsHarmonic)
                    {
                        IBias = 0;
                    }
                    Ip = (Idiff + Math.Sqrt(4 * Math.Pow(IBias, 2) + Math.Pow(Idiff, 2))) / 2;
                    Is = (-Idiff + Math.Sqrt(4 * Math.Pow(IBias, 2) + Math.Pow(Idiff, 2))) / 2;
                    break;
                // Here Is = IBias·divider/2 and Ip = Is + Idiff, so the difference stays Idiff.
                case IBiasCalculationFormula.IPIS_SUM_ABS_MINUS_IDIFF:
                    if (IsHarmonic)
                    {
                        IBias = 0;
                    }
                    Ip = (2 * Idiff + IBias * ibiasScalingFactor) / 2;
                    Is = IBias * ibiasScalingFactor / 2;
                    break;
            }

            // Side "1" is the faulted winding and side "2" the supplying winding. The reversed
            // directions swap the winding roles, and the zero-sequence elimination setting is
            // taken from the faulted winding.
            switch (supplydirrection)
            {
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary:
                    StarPtGnd1 = diff.Winding1.StarPointGrounding;
                    StarPtGnd2 = diff.Winding2.StarPointGrounding;
                    vectorgrp1 = diff.Winding1.VectorGroup;
                    vectorgrp2 = diff.Winding2.VectorGroup;
                    Vrated1 = diff.Winding1.Voltage;
                    Vrated2 = diff.Winding2.Voltage;
                    Sprim1 = diff.Winding1.Power;
                    Sprim2 = diff.Winding2.Power;
                    IsDelta1 = diff.Winding1.DeltaConnectedCT;
                    IsDelta2 = diff.Winding2.DeltaConnectedCT;
                    ConnectionNumber1 = diff.Winding1.ConnectionNumber;
                    ConnectionNumber2 = diff.Winding2.ConnectionNumber;
                    Isec1 = diff.Winding1.PHCTSecondaryCurrent;
                    Isec2 = diff.Winding2.PHCTSecondaryCurrent;
                    Iprim1 = diff.Winding1.PHCTPrimaryCurrent;
                    Iprim2 = diff.Winding2.PHCTPrimaryCurrent;
                    NullElimination = diff.Winding1.INullElimination;
                    break;
                case DifferentialSupplyDirrection.Fault_Secondary_Supply_Primary:
                    StarPtGnd1 = diff.Winding2.StarPointGrounding;
                    StarPtGnd2 = diff.Winding1.StarPointGrounding;
                    vectorgrp1 = diff.Winding2.VectorGroup;
                    vectorgrp2 = diff.Winding1.VectorGroup;
                    Vrated1 = diff.Winding2.Voltage;
                    Vrated2 = diff.Winding1.Voltage;
                    Sprim1 = diff.Winding2.Power;
                    Sprim2 = diff.Winding1.Power;
                    IsDelta1 = diff.Winding2.DeltaConnectedCT;
                    IsDelta2 = diff.Winding1.DeltaConnectedCT;
                    ConnectionNumber1 = diff.Winding2.ConnectionNumber;
                    ConnectionNumber2 = diff.Winding1.ConnectionNumber;
                    Isec1 = diff.Winding2.PHCTSecondaryCurrent;
                    Isec2 = diff.Winding1.PHCTSecondaryCurrent;
                    Iprim1 = diff.Winding2.PHCTPrimaryCurrent;
                    Iprim2 = diff.Winding1.PHCTPrimaryCurrent;
                    NullElimination = diff.Winding2.INullElimination;
                    break;
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Tertiary:
                    StarPtGnd1 = diff.Winding1.StarPointGrounding;
                    StarPtGnd2 = diff.Winding3.StarPointGrounding;
                    vectorgrp1 = diff.Winding1.VectorGroup;
                    vectorgrp2 = diff.Winding3.VectorGroup;
                    Vrated1 = diff.Winding1.Voltage;
                    Vrated2 = diff.Winding3.Voltage;
                    Sprim1 = diff.Winding1.Power;
                    Sprim2 = diff.Winding3.Power;
                    IsDelta1 = diff.Winding1.DeltaConnectedCT;
                    IsDelta2 = diff.Winding3.DeltaConnectedCT;
                    ConnectionNumber1 = diff.Winding1.ConnectionNumber;
                    ConnectionNumber2 = diff.Winding3.ConnectionNumber;
                    Isec1 = diff.Winding1.PHCTSecondaryCurrent;
                    Isec2 = diff.Winding3.PHCTSecondaryCurrent;
                    Iprim1 = diff.Winding1.PHCTPrimaryCurrent;
                    Iprim2 = diff.Winding3.PHCTPrimaryCurrent;
                    NullElimination = diff.Winding1.INullElimination;
                    break;
                case DifferentialSupplyDirrection.Fault_Tertiary_Supply_Primary:
                    StarPtGnd1 = diff.Winding3.StarPointGrounding;
                    StarPtGnd2 = diff.Winding1.StarPointGrounding;
                    vectorgrp1 = diff.Winding3.VectorGroup;
                    vectorgrp2 = diff.Winding1.VectorGroup;
                    Vrated1 = diff.Winding3.Voltage;
                    Vrated2 = diff.Winding1.Voltage;
                    Sprim1 = diff.Winding3.Power;
                    Sprim2 = diff.Winding1.Power;
                    IsDelta1 = diff.Winding3.DeltaConnectedCT;
                    IsDelta2 = diff.Winding1.DeltaConnectedCT;
                    ConnectionNumber1 = diff.Winding3.ConnectionNumber;
                    ConnectionNumber2 = diff.Winding1.ConnectionNumber;
                    Isec1 = diff.Winding3.PHCTSecondaryCurrent;
                    Isec2 = diff.Winding1.PHCTSecondaryCurrent;
                    Iprim1 = diff.Winding3.PHCTPrimaryCurrent;
                    Iprim2 = diff.Winding1.PHCTPrimaryCurrent;
                    NullElimination = diff.Winding3.INullElimination;
                    break;
            }

            // The numeric fault type is used directly as a phase index: earth faults use FaultType
            // mod 3, and phase-to-phase faults use FaultType − 3.
            FaultTypesx facttype = (FaultTypesx)FaultType;
            switch (facttype)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:
                    Faulty = FaultType;
                    // A grounded star, or any non-transformer object, returns the current through
                    // earth, so only the faulted phase carries current. Otherwise the two healthy
                    // phases each carry half in the opposite direction, and the three phasors add
                    // to zero.
                    if (StarPtGnd1 == true || ObjType != DifferentialObjectType.TRANSFORMER)
                    {
                        // Adding 300 before the modulo keeps the left operand positive; C# % keeps
                        // the dividend's sign, which matters when clock is negative below (clock
                        // −1 gives 299 % 3 = 2).
                        IA[(Faulty + 300) % 3] = new Complex(1, 180, 0);
                        IA[(Faulty + 1 + 300) % 3] = new Complex(0, 0, 0);
                        IA[(Faulty + 2 + 300) % 3] = new Complex(0, 0, 0);
                    }
                    else
                    {
                        IA[(Faulty + 300) % 3] = new Complex(1, 180, 0);
                        IA[(Faulty + 1 + 300) % 3] = new Complex(0.5, 0, 0);
                        IA[(Faulty + 2 + 300) % 3] = new Complex(0.5, 0, 0);
                    }
                    // IAa is the pattern as seen through the faulted winding's connection:
                    // unchanged for star, redistributed over two phases for delta.
                    if (vectorgrp1 == DifferentialVectorGroup.Y)
                    {
                        IAa[0] = IA[0];
                        IAa[1] = IA[1];
                        IAa[2] = IA[2];
                    }
                    else
                    {
                        IAa[(Faulty + 300) % 3] = new Complex(0.5, 180, 0);
                        IAa[(Faulty + 1 + 300) % 3] = new Complex(0, 0, 0);
                        IAa[(Faulty + 2 + 300) % 3] = new Complex(0.5, 0, 0);
                    }
                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:
                    // Fault type 5 uses the pattern with inverted sign; clockdiff also carries
                    // that sign into the zero-sequence term.
                    clockdiff = 1;
                    if (FaultType == 5)
                    {
                        clockdiff = -1;
                    }
                    Faulty = FaultType - 3;
                    IA[(Faulty + 300) % 3] = new Complex(1, 180, 0) * clockdiff;
                    IA[(Faulty + 1 + 300) % 3] = new Complex(1, 0, 0) * clockdiff;
                    IA[(Faulty + 2 + 300) % 3] = new Complex(0, 0, 0) * clockdiff;
                    if (vectorgrp1 == DifferentialVectorGroup.Y)
                    {
                        IAa[0] = IA[0];
                        IAa[1] = IA[1];
                        IAa[2] = IA[2];
                    }
                    else
                    {
                        IAa[(Faulty + 300) % 3] = new Complex(1, 180, 0) * clockdiff;
                        IAa[(Faulty + 1 + 300) % 3] = new Complex(0, 0, 0);
                        IAa[(Faulty + 2 + 300) % 3] = new Complex(0, 0, 0);
                    }
                    break;
                // Balanced three-phase set: the three unit phasors at 180, 60 and −60 add to zero.
                case FaultTypesx.L1L2L3:
                    IA[0] = new Complex(1, 180, 0);
                    IA[1] = new Complex(1, 60, 0);
                    IA[2] = new Complex(1, -60, 0);
                    if (vectorgrp1 == DifferentialVectorGroup.Y)
                    {
                        // Assigns the same array rather than copying it; neither IA nor IAa is
                        // written again after this point.
                        IAa = IA;
                    }
                    else
                    {
                        // A delta winding scales each phase by 1/√3 and turns it by 30.
                        IAa[0] = IA[0] * new Complex(1 / Constants.Sqrt3, 30, 0);
                        IAa[1] = IA[1] * new Complex(1 / Constants.Sqrt3, 30, 0);
                        IAa[2] = IA[2] * new Complex(1 / Constants.Sqrt3, 30, 0);
                    }
                    break;
            }
            // Zero-sequence term for a transformer whose supplying winding is star: one third of
            // the residual magnitude, signed by clockdiff. Example: a grounded-star earth fault
            // has residual 1, so ING = 1/3. After negation the faulted phase becomes 2/3 and the
            // others −1/3, which sum to zero.
            if (ObjType == DifferentialObjectType.TRANSFORMER && vectorgrp2 == DifferentialVectorGroup.Y && (IAa[0] + IAa[1] + IAa[2]).Magnitude > 0.0001)
            {
                ING = clockdiff * (IAa[0] + IAa[1] + IAa[2]).Magnitude / 3;
            }
            else
            {
                ING = 0;
            }
            // The clock number is half the connection-number difference, truncated toward zero by
            // integer division. When winding 1 is delta and the other is star, the magnitude is
            // first raised by 2 to round up: N1 = 0 and N2 = 11 give 13/2 = 6, while the plain
            // branch gives 11/2 = 5. Negative differences mirror this, so −11 becomes −6.
            switch (SupplyDirrection)
            {
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary:
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Tertiary:
                    if (diff.Winding1.VectorGroup == DifferentialVectorGroup.D && diff.Winding2.VectorGroup == DifferentialVectorGroup.Y)
                    {
                        clock = ConnectionNumber2 - ConnectionNumber1;
                        clock += 2 * Math.Sign(clock);
                        clock /= 2;
                    }
                    else
                    {
                        clock = (ConnectionNumber2 - ConnectionNumber1) / 2;
                    }
                    break;
                case DifferentialSupplyDirrection.Fault_Secondary_Supply_Primary:
                case DifferentialSupplyDirrection.Fault_Tertiary_Supply_Primary:
                    if (diff.Winding1.VectorGroup == DifferentialVectorGroup.D && (SupplyDirrection == DifferentialSupplyDirrection.Fault_Secondary_Supply_Primary ? diff.Winding2.VectorGroup : diff.Winding3.VectorGroup) == DifferentialVectorGroup.Y)
                    {
                        clock = ConnectionNumber2 - ConnectionNumber1;
                        clock += 2 * Math.Sign(clock);
                        clock /= 2;
                    }
                    else
                    {
                        clock = (ConnectionNumber2 - ConnectionNumber1) / 2;
                    }
                    break;
            }
            // Delta-to-star ratio correction: √3 for a delta faulted winding and 1/√3 for a delta
            // supplying winding; D–D and Y–Y both stay at 1.
            CTRefFactor = 1;
            if (vectorgrp1 == DifferentialVectorGroup.D)
            {
                CTRefFactor = CTRefFactor * Constants.Sqrt3;
            }
            if (vectorgrp2 == DifferentialVectorGroup.D)
            {
                CTRefFactor = CTRefFactor / Constants.Sqrt3;
            }
            IAqicyToICq = new Complex(CTRefFactor, clock * 180, 0);
            // The supplying-side currents are the negated faulted-side pattern, minus the
            // zero-sequence term, times the transfer phasor. Each result is stored at an index
            // shifted by clock, so index shift and angle together give the clock's phase
            // displacement.
            IC[(clock + 300) % 3] = (-IAa[0] - ING) * IAqicyToICq;
            IC[(clock + 1 + 300) % 3] = (-IAa[1] - ING) * IAqicyToICq;
            IC[(clock + 2 + 300) % 3] = (-IAa[2] - ING) * IAqicyToICq;

            // A delta supplying winding turns phase currents into line currents by subtracting the
            // previous phase (index 0 pairs with 2).
            if (vectorgrp2 == DifferentialVectorGroup.Y)
            {
                ICc[0] = IC[0];
                ICc[1] = IC[1];
                ICc[2] = IC[2];
            }
            else
            {
                ICc[0] = IC[0] - IC[2];
                ICc[1] = IC[1] - IC[0];
                ICc[2] = IC[2] - IC[1];
            }

            // Reference-current factor relating per-unit side currents to CT secondary amps.
            // INOM_PO uses the larger winding power at the faulted-side voltage over the CT
            // primary: 100/(√3·110)/0.6 ≈ 0.875. INOM_CT stays 1 unless the faulted winding has
            // less power, in which case it becomes (V2·Iprim2)/(V1·Iprim1). Any other setting
            // leaves 1.
            switch (diff.CurrentRef)
            {
                case DifferentialRefrenceCurrent.INOM_PO:
                    CurrentReferenceFactor = Math.Max(Sprim1, Sprim2) / (Constants.Sqrt3 * Vrated1) / Iprim1;
                    break;
                case DifferentialRefrenceCurrent.INOM_CT:
                    CurrentReferenceFactor = 1;
                    if (Sprim1 < Sprim2)
                    {
                        CurrentReferenceFactor = 1 / (Vrated1 / Vrated2 * Iprim1 / Iprim2);
                    }
                    break;
            }
            // Only transformers have a voltage ratio between sides; for other objects both sides
            // share one voltage.
            if (ObjType == DifferentialObjectType.TRANSFORMER)
            {
                VoltageFactor = Vrated1 / Vrated2;
            }
            else
            {
                VoltageFactor = 1;
            }
            // Converts the per-unit side currents to test amps. The supplying side also carries
            // the CT primary ratio and voltage ratio; an Iprim2 of zero makes this a double
            // division by zero.
            IpScaled = Ip * Isec1 * CurrentReferenceFactor / diffDivider;
            IsScaled = Is * Isec2 * (Iprim1 / Iprim2) * CurrentReferenceFactor * VoltageFactor / diffDivider;
            // Group Ia (the Max arrays) always gets winding 1's side and Ib the other side. The
            // reversed directions therefore put the supplying-side currents into Max and the
            // faulted-side pattern into Min.
            switch (SupplyDirrection)
            {
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary:
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Tertiary:
                    for (int k = 0; k < 3; k++)
                    {
                        ICqMax[k] = IpScaled * IA[k];
                        ICqMin[k] = IsScaled * ICc[k];
                    }
                    break;
                case DifferentialSupplyDirrection.Fault_Secondary_Supply_Primary:
                case DifferentialSupplyDirrection.Fault_Tertiary_Supply_Primary:
                    for (int k = 0; k < 3; k++)
                    {
                        ICqMax[k] = IsScaled * ICc[k];
                        ICqMin[k] = IpScaled * IA[k];
                    }
                    break;
            }
            // Default with star-connected CTs: the groups are copied unchanged, and the delta-CT
            // branches below replace them.
            for (int k = 0; k < 3; k++)
            {
                IQqMax[k] = ICqMax[k];
                IQqMin[k] = ICqMin[k];
            }
            // Delta-connected CTs: the phase differences of the delta side are formed and moved
            // back by −clock, with a clock·180 turn. When the faulted winding's CT is delta, the
            // other group is raised by √3 and the differences are divided by √3. Only one branch
            // runs, and the first test wins if both CTs are delta.
            switch (SupplyDirrection)
            {
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary:
                case DifferentialSupplyDirrection.Fault_Primary_Supply_Tertiary:
                    if (IsDelta2 == true)
                    {
                        IQqMax[0] = ICqMax[0];
                        IQqMax[1] = ICqMax[1];
                        IQqMax[2] = ICqMax[2];
                        IQqMin[(-clock + 300) % 3] = (ICqMin[0] - ICqMin[2]) * new Complex(1, clock * 180, 0);
                        IQqMin[(-clock + 1 + 300) % 3] = (ICqMin[1] - ICqMin[0]) * new Complex(1, clock * 180, 0);
                        IQqMin[(-clock + 2 + 300) % 3] = (ICqMin[2] - ICqMin[1]) * new Complex(1, clock * 180, 0);
                    }
                    else if (IsDelta1 == true)
                    {
                        IQqMax[0] = Constants.Sqrt3 * ICqMax[0];
                        IQqMax[1] = Constants.Sqrt3 * ICqMax[1];
                        IQqMax[2] = Constants.Sqrt3 * ICqMax[2];
                        IQqMin[(-clock + 300) % 3] = (ICqMin[0] - ICqMin[1]) / Constants.Sqrt3 * new Complex(1, clock * 180, 0);
                        IQqMin[(-clock + 1 + 300) % 3] = (ICqMin[1] - ICqMin[2]) / Constants.Sqrt3 * new Complex(1, clock * 180, 0);
                        IQqMin[(-clock + 2 + 300) % 3] = (ICqMin[2] - ICqMin[0]) / Constants.Sqrt3 * new Complex(1, clock * 180, 0);
                    }
                    break;
                // Same delta-CT handling with roles reversed: side 1 is now the faulted winding
                // from the swap above, so its differences go into the Max group.
                case DifferentialSupplyDirrection.Fault_Secondary_Supply_Primary:
                case DifferentialSupplyDirrection.Fault_Tertiary_Supply_Primary:
                    if (IsDelta1 == true)
                    {
                        IQqMax[(-clock + 300) % 3] = (ICqMax[0] - ICqMax[1]) / Constants.Sqrt3 * new Complex(1, clock * 180, 0);
                        IQqMax[(-clock + 1 + 300) % 3] = (ICqMax[1] - ICqMax[2]) / Constants.Sqrt3 * new Complex(1, clock * 180, 0);
                        IQqMax[(-clock + 2 + 300) % 3] = (ICqMax[2] - ICqMax[0]) / Constants.Sqrt3 * new Complex(1, clock * 180, 0);
                        IQqMin[0] = Constants.Sqrt3 * ICqMin[0];
                        IQqMin[1] = Constants.Sqrt3 * ICqMin[1];
                        IQqMin[2] = Constants.Sqrt3 * ICqMin[2];
                    }
                    else if (IsDelta2 == true)
                    {
                        IQqMax[(-clock + 1 + 300) % 3] = (ICqMax[1] - ICqMax[0]) * new Complex(1, clock * 180, 0);
                        IQqMax[(-clock + 2 + 300) % 3] = (ICqMax[2] - ICqMax[1]) * new Complex(1, clock * 180, 0);
                        IQqMax[(-clock + 300) % 3] = (ICqMax[0] - ICqMax[2]) * new Complex(1, clock * 180, 0);
                        IQqMin[0] = ICqMin[0];
                        IQqMin[1] = ICqMin[1];
                        IQqMin[2] = ICqMin[2];
                    }
                    break;
            }

            // A CT star point toward the transformer reverses measured polarity, so that group's
            // phasors are negated; winding 1's setting governs Ia and winding 2's governs Ib.
            if (diff.Winding1.PHCTStarPointType == DifferentialStarPointTypes.TRANSFORMER)
            {
                for (int k = 0; k < 3; k++)
                {
                    IQMax[k] = -IQqMax[k];
                }
            }
            else
            {
                for (int k = 0; k < 3; k++)
                {
                    IQMax[k] = IQqMax[k];
                }
            }
            if (diff.Winding2.PHCTStarPointType == DifferentialStarPointTypes.TRANSFORMER)
            {
                for (int k = 0; k < 3; k++)
                {
                    IQMin[k] = -IQqMin[k];
                }
            }
            else
            {
                for (int k = 0; k < 3; k++)
                {
                    IQMin[k] = IQqMin[k];
                }
            }
            // && binds tighter than ||, so this is true for a Y–Y pair with YDY elimination, or
            // for IL_I0 elimination regardless of vector groups. Any residual above 0.001 in
            // either group then raises all amplitudes by 1.5 for transformers.
            if (vectorgrp1 == DifferentialVectorGroup.Y && vectorgrp2 == DifferentialVectorGroup.Y && NullElimination == DifferentialZeroSequenceElimination.YDY || NullElimination == DifferentialZeroSequenceElimination.IL_I0)
            {
                if (Mathematics.IsGreater(Complex.Abs(IQMax[0] + IQMax[1] + IQMax[2]), 0.001, 3) || Mathematics.IsGreater(Complex.Abs(IQMin[0] + IQMin[1] + IQMin[2]), 0.001, 3))
                {
                    if (RioData.Differential.ObjectType == DifferentialObjectType.TRANSFORMER)
                    {
                        diffFactor = 1.5;
                    }
                }
            }
            // In harmonic mode only the faulted side is driven; the supplying group is set to zero
            // amplitude and angle, matching Is = 0 from the bias split.
            if (IsHarmonic == false || SupplyDirrection == DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary || SupplyDirrection == DifferentialSupplyDirrection.Fault_Primary_Supply_Tertiary)
            {
                Ia1AmplitudeDoub = diffFactor * IQMax[0].Magnitude;
                Ia2AmplitudeDoub = diffFactor * IQMax[1].Magnitude;
                Ia3AmplitudeDoub = diffFactor * IQMax[2].Magnitude;
                Ia1PhaseDoub = IQMax[0].Angle;
                Ia2PhaseDoub = IQMax[1].Angle;
                Ia3PhaseDoub = IQMax[2].Angle;
            }
            else
            {
                Ia1AmplitudeDoub = 0;
                Ia2AmplitudeDoub = 0;
                Ia3AmplitudeDoub = 0;
                Ia1PhaseDoub = 0;
                Ia2PhaseDoub = 0;
                Ia3PhaseDoub = 0;
            }
            if (IsHarmonic == false || SupplyDirrection == DifferentialSupplyDirrection.Fault_Secondary_Supply_Primary || SupplyDirrection == DifferentialSupplyDirrection.Fault_Tertiary_Supply_Primary)
            {
                Ib1AmplitudeDoub = diffFactor * IQMin[0].Magnitude;
                Ib2AmplitudeDoub = diffFactor * IQMin[1].Magnitude;
                Ib3AmplitudeDoub = diffFactor * IQMin[2].Magnitude;
                Ib1PhaseDoub = IQMin[0].Angle;
                Ib2PhaseDoub = IQMin[1].Angle;
                Ib3PhaseDoub = IQMin[2].Angle;
            }
            else
            {
                Ib1AmplitudeDoub = 0;
                Ib2AmplitudeDoub = 0;
                Ib3AmplitudeDoub = 0;
                Ib1PhaseDoub = 0;
                Ib2PhaseDoub = 0;
                Ib3PhaseDoub = 0;
            }

            // Vendor-specific amplitude correction, read against the remapped FaultType: values
            // 0–2 here came from original 3–5, and values 3–5 from original 0–2.
            if (XRioData.XRio.Rio.Device.NamePlate.DeviceModel == "Sifang" || XRioData.XRio.Rio.Device.NamePlate.Manufacturer == "Sifang")
            {
                var refWinding = XRioData.XRio.Rio.Differential.RefWinding;
                double VEffectFact = 1;

                // Remapped 0–2 scale by 2/√3 ≈ 1.155. A primary-faulted Y–D pair with no
                // zero-sequence elimination uses √3 ≈ 1.732 instead.
                if (FaultType <= 2)
                {
                    VEffectFact = 2 / Constants.Sqrt3;
                    if (SupplyDirrection == DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary && diff.Winding1.VectorGroup == DifferentialVectorGroup.Y && diff.Winding2.VectorGroup == DifferentialVectorGroup.D)
                    {
                        if (NullElimination == DifferentialZeroSequenceElimination.NONE)
                        {
                            VEffectFact = Constants.Sqrt3;
                        }
                        else
                        {
                            VEffectFact = 2 / Constants.Sqrt3;
                        }
                    }
                }
                // Remapped 3–5 scale by √3/2 ≈ 0.866; any other fault type keeps factor 1.
                if (FaultType >= 3 && FaultType <= 5)
                {
                    VEffectFact = Constants.Sqrt3 / 2;
                }
                // Only amplitudes are scaled; the phase angles computed above are left as they
                // are.
                Ia1AmplitudeDoub *= VEffectFact;
                Ia2AmplitudeDoub *= VEffectFact;
                Ia3AmplitudeDoub *= VEffectFact;
                Ib1AmplitudeDoub *= VEffectFact;
                Ib2AmplitudeDoub *= VEffectFact;
                Ib3AmplitudeDoub *= VEffectFact;
                // Restores the fault type saved at entry, so callers see their own numbering
                // again.
                FaultType = faultType;
            }
        }
    }
}
