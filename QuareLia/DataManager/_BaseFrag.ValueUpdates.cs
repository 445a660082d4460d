/*
 * Keeps the frag's many linked value cells consistent after one of them changes. UpdateValue is
 * the main entry point. It refreshes links, reacts to the tag of the changed cell, and converts
 * the inputs of the active AnalogeOutputMode into direct phase quantities. It then rebuilds every
 * other view from those quantities (earth values, line-line, powers, symmetrical components, loop
 * impedances, bias and differential currents) and writes them into DtblMain and the Temp_ cells.
 * Set_Frequency, Set_Magnitude and Set_Phase copy one value onto a group of sibling cells when
 * their link flag is set. CalculateZoneIndex chooses the zone whose shape holds ZFault with the
 * smallest trip time.
 */
using System;
using System.Linq;
using QuareLia.Arithmetic;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag
    {
        /// <summary>
        /// Unlinks the six Va/Ia amplitude and phase cells, then the cells of the current output
        /// mode. It then recomputes that mode's cells from the direct values, so the unlinked cells
        /// start from numbers that agree with the direct phases.
        /// </summary>
        private void RemoveLinksAfterxPercentOfLoad()
        {
            Va1_Amplitude.RemoveLink();
            Va2_Amplitude.RemoveLink();
            Va3_Amplitude.RemoveLink();
            Va1_Phase.RemoveLink();
            Va2_Phase.RemoveLink();
            Va3_Phase.RemoveLink();
            Ia1_Amplitude.RemoveLink();
            Ia2_Amplitude.RemoveLink();
            Ia3_Amplitude.RemoveLink();
            Ia1_Phase.RemoveLink();
            Ia2_Phase.RemoveLink();
            Ia3_Phase.RemoveLink();

            // Only these three modes have extra cells to unlink and refresh; in any other mode
            // only the direct Va/Ia cells above are unlinked.
            switch (AnalogeOutputMode)
            {
                case AnalogOutputModes.Line_Line:
                    V12_Amplitude.RemoveLink();
                    V12_Phase.RemoveLink();
                    V0_Amplitude.RemoveLink();
                    V0_Phase.RemoveLink();
                    F_Direct_To_LineLine();
                    break;
                case AnalogOutputModes.SymmetricalComponents:
                    V1_Amplitude.RemoveLink();
                    V2_Amplitude.RemoveLink();
                    V0_Amplitude.RemoveLink();
                    I1_Amplitude.RemoveLink();
                    I2_Amplitude.RemoveLink();
                    I0_Amplitude.RemoveLink();
                    V1_Phase.RemoveLink();
                    V2_Phase.RemoveLink();
                    V0_Phase.RemoveLink();
                    I1_Phase.RemoveLink();
                    I2_Phase.RemoveLink();
                    I0_Phase.RemoveLink();
                    F_Direct_To_Symmetric();
                    break;
                case AnalogOutputModes.Powers:
                    S1_Amplitude.RemoveLink();
                    S2_Amplitude.RemoveLink();
                    S3_Amplitude.RemoveLink();
                    Sv_Amplitude.RemoveLink();
                    S1_Phase.RemoveLink();
                    S2_Phase.RemoveLink();
                    S3_Phase.RemoveLink();
                    Sv_Phase.RemoveLink();
                    S1_Real.RemoveLink();
                    S2_Real.RemoveLink();
                    S3_Real.RemoveLink();
                    Sv_Real.RemoveLink();
                    S1_Image.RemoveLink();
                    S2_Image.RemoveLink();
                    S3_Image.RemoveLink();
                    Sv_Image.RemoveLink();
                    // The five out values are not read after the call returns.
                    double p, i, q, v, w;
                    F_Direct_To_Powers(out p, out i, out q, out v, out w);
                    break;
            }
        }

        /// <summary>
        /// When frequency linking is on, writes c into the frequency cells of all twelve voltage
        /// and current channels. The XRIO check is made on Va1_Frequency, whichever cell triggered
        /// the call, so if Va1_Frequency is tied to XRIO nothing is unlinked or written.
        /// </summary>
        public void Set_Frequency(double c)
        {
            if (IsLinkFrequency && !Va1_Frequency.IsLinkedToXRIO)
            {
                // All unlinking happens before any cell is written.
                Va1_Frequency.RemoveLink();
                Va2_Frequency.RemoveLink();
                Va3_Frequency.RemoveLink();
                Vb1_Frequency.RemoveLink();
                Ia1_Frequency.RemoveLink();
                Ia2_Frequency.RemoveLink();
                Ia3_Frequency.RemoveLink();
                Ib1_Frequency.RemoveLink();
                Ib2_Frequency.RemoveLink();
                Ib3_Frequency.RemoveLink();

                Content cva11 = Va1_Frequency;
                Content cva21 = Va2_Frequency;
                Content cva31 = Va3_Frequency;
                Content cvb11 = Vb1_Frequency;
                Content cvb21 = Vb2_Frequency;
                Content cvb31 = Vb3_Frequency;
                Content cia11 = Ia1_Frequency;
                Content cia21 = Ia2_Frequency;
                Content cia31 = Ia3_Frequency;
                Content cib11 = Ib1_Frequency;

                double freqVal;
                // In a chained assignment each target receives c itself, not a value read back
                // from the previous cell, so a setter that adjusts Ib3_Frequency does not change
                // what Ib2_Frequency gets.
                Ib2_Frequency.Value = Ib3_Frequency.Value = freqVal = c;

                // The remaining ten cells are written in reverse order, from Ib1 back to Va1, so
                // Va1_Frequency, the cell the guard checks, is written last.
                cib11.Value = freqVal;
                cia31.Value = freqVal;
                cia21.Value = freqVal;
                cia11.Value = freqVal;
                cvb31.Value = freqVal;
                cvb21.Value = freqVal;
                cvb11.Value = freqVal;
                cva31.Value = freqVal;
                cva21.Value = freqVal;
                cva11.Value = freqVal;
            }
        }

        /// <summary>
        /// When magnitude linking is on and c is not tied to XRIO, copies c.Value onto the
        /// amplitude group that c belongs to. Membership is decided by object identity, not by
        /// value or tag. For example, c = Ia2_Amplitude holding 1.5 sets all six current amplitudes
        /// to 1.5. A Content outside both lists leaves every cell unchanged.
        /// </summary>
        public void Set_Magnitude(Content c)
        {
            if (IsLinkMagnitude && !c.IsLinkedToXRIO)
            {
                double vval, vval2;

                // Voltage group: a change on Va1, Va2, Va3 or Vb1 amplitude unlinks those four and
                // writes the value to all six voltage amplitudes.
                if (ReferenceEquals(c, Va1_Amplitude) || ReferenceEquals(c, Va2_Amplitude) || ReferenceEquals(c, Va3_Amplitude) || ReferenceEquals(c, Vb1_Amplitude))
                {
                    Va1_Amplitude.RemoveLink();
                    Va2_Amplitude.RemoveLink();
                    Va3_Amplitude.RemoveLink();
                    Vb1_Amplitude.RemoveLink();

                    Content cva1 = Va1_Amplitude;
                    Content cva2 = Va2_Amplitude;
                    Content cva3 = Va3_Amplitude;
                    Content cvb1 = Vb1_Amplitude;

                    // c.Value is read once, before any cell is written, so every target gets the
                    // original value even when c is itself one of the targets.
                    Vb2_Amplitude.Value = Vb3_Amplitude.Value = vval2 = c.Value;
                    cvb1.Value = vval = vval2;
                    cva3.Value = vval = vval2;
                    cva2.Value = vval = vval2;
                    cva1.Value = vval = vval2;
                }
                else if (ReferenceEquals(c, Ia1_Amplitude) || ReferenceEquals(c, Ia2_Amplitude) || ReferenceEquals(c, Ia3_Amplitude) || ReferenceEquals(c, Ib1_Amplitude) || ReferenceEquals(c, Ib2_Amplitude) || ReferenceEquals(c, Ib3_Amplitude))
                {
                    Ia1_Amplitude.RemoveLink();
                    Ia2_Amplitude.RemoveLink();
                    Ia3_Amplitude.RemoveLink();
                    Ib1_Amplitude.RemoveLink();
                    Ib2_Amplitude.RemoveLink();
                    Ib3_Amplitude.RemoveLink();

                    Content cia1 = Ia1_Amplitude;
                    Content cia2 = Ia2_Amplitude;
                    Content cia3 = Ia3_Amplitude;
                    Content cib1 = Ib1_Amplitude;

                    Ib2_Amplitude.Value = Ib3_Amplitude.Value = vval2 = c.Value;
                    cib1.Value = vval = vval2;
                    cia3.Value = vval = vval2;
                    cia2.Value = vval = vval2;
                    cia1.Value = vval = vval2;

                }
               
            }
        }

        /// <summary>
        /// Same grouping as Set_Magnitude, applied to phase cells and gated by IsLinkPhase. The
        /// value is copied across only when LinkAngles is Equal. With any other LinkAngles setting
        /// the group is still unlinked, but this method writes no phase.
        /// </summary>
        public void Set_Phase(Content c)
        {
            if (IsLinkPhase && !c.IsLinkedToXRIO)
            {
                double vval, vval2;

                if (ReferenceEquals(c, Va1_Phase) || ReferenceEquals(c, Va2_Phase) || ReferenceEquals(c, Va3_Phase) || ReferenceEquals(c, Vb1_Phase))
                {
                    Va1_Phase.RemoveLink();
                    Va2_Phase.RemoveLink();
                    Va3_Phase.RemoveLink();
                    Vb1_Phase.RemoveLink();

                    // Only the Equal mode copies one angle to every phase; other modes leave the
                    // existing phase values in place here.
                    if (LinkAngles == LinkAnglesType.Equal) 
                    {
                        Content cva1 = Va1_Phase;
                        Content cva2 = Va2_Phase;
                        Content cva3 = Va3_Phase;
                        Content cvb1 = Vb1_Phase;

                        // As in Set_Magnitude, c.Value is captured before the first write, so the
                        // source cell's own update cannot change what the later cells receive.
                        Vb2_Phase.Value = Vb3_Phase.Value = vval2 = c.Value;
                        cvb1.Value = vval = vval2;
                        cva3.Value = vval = vval2;
                        cva2.Value = vval = vval2;
                        cva1.Value = vval = vval2;
                    }
                }
                else if (ReferenceEquals(c, Ia1_Phase) || ReferenceEquals(c, Ia2_Phase) || ReferenceEquals(c, Ia3_Phase) || ReferenceEquals(c, Ib1_Phase) || ReferenceEquals(c, Ib2_Phase) || ReferenceEquals(c, Ib3_Phase))
                {
                    Ia1_Phase.RemoveLink();
                    Ia2_Phase.RemoveLink();
                    Ia3_Phase.RemoveLink();
                    Ib1_Phase.RemoveLink();
                    Ib2_Phase.RemoveLink();
                    Ib3_Phase.RemoveLink();

                    // Same Equal-only rule for the current phase group.
                    if (LinkAngles == LinkAnglesType.Equal)
                    {
                        Content cia1 = Ia1_Phase;
                        Content cia2 = Ia2_Phase;
                        Content cia3 = Ia3_Phase;
                        Content cib1 = Ib1_Phase;

                        Ib2_Phase.Value = Ib3_Phase.Value = vval2 = c.Value;
                        cib1.Value = vval = vval2;
                        cia3.Value = vval = vval2;
                        cia2.Value = vval = vval2;
                        cia1.Value = vval = vval2;
                    }
                }
            }
        }
        
        /// <summary>
        /// Scale factor for impedances. It is 1 / PrimaryBaseValue when the protection device
        /// states impedances in primary values, and 1 otherwise. For example, a PrimaryBaseValue of
        /// 10 gives 0.1. A base of 0 gives positive infinity by double division.
        /// </summary>
        public double isPrimary
        {
            get
            {
                if (RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues)
                {
                    // Reads the settings object from the first row of the decimal-places table, so
                    // that table must have at least one row. The as cast gives null if the cell
                    // holds another type, and the next line then throws.
                    NumberOfDecimalPlacesData nod = (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[0][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData);
                    double curTransValue = nod.PrimaryBaseValue;
                    return 1.0 / curTransValue;

                }
                return 1;
            }
        }
        /// <summary>
        /// Finds the enabled zone with the shortest trip time that contains the fault impedance
        /// </summary>
        public void CalculateZoneIndex()
        {
            // Only zones that are enabled, match FaultType and are ZoneActive are considered. The
            // index i counts enabled items only, so ZoneIndex is a position among the enabled
            // zones, not in the full collection.
            _Zones z = RioData.Distance.ProtectionDevice.Zones;
            int faultType = FaultType;

            // 1e16 acts as "not found yet", so the first qualifying zone always replaces it.
            double tTripTime = 1e16;
            double CBTimeOpenTMin = 1e16;
            double CBTimeOpenTMax = 1e16;
            int tempZoneIndex = -1;

            // The fault impedance is copied into a Complex point for the shape tests.
            Complex P = new Complex(ZFault.Real, ZFault.Imaginary);
            for (int i = 0; i < z.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                if (z[i,CollectionIndexerOption.OnlyEnabledItems].BelongsToFaultType(faultType) && z[i,CollectionIndexerOption.OnlyEnabledItems].ZoneActive)
                {
                    // Zone tolerance is scaled by isPrimary so it uses the same units as ZFault.
                    // For example, TolZ 0.5 with a primary base of 10 becomes 0.05. The third
                    // argument to IsInTol is passed as false.
                    bool isInTol = z[i,CollectionIndexerOption.OnlyEnabledItems].Shape.IsInTol(P, z[i,CollectionIndexerOption.OnlyEnabledItems].TolZ * isPrimary, false);
                    bool isPointIn = z[i,CollectionIndexerOption.OnlyEnabledItems].Shape.IsPointIn(P);

                    // Starting and tripping zones always take part. Extended zones take part only
                    // while extended zones are active.
                    if (z[i,CollectionIndexerOption.OnlyEnabledItems].ZoneType == DistanceZoneTypes.STARTING || z[i,CollectionIndexerOption.OnlyEnabledItems].ZoneType == DistanceZoneTypes.TRIPPING || (z[i,CollectionIndexerOption.OnlyEnabledItems].ZoneType == DistanceZoneTypes.EXTENDED && IsExtendedZonesActive))
                    {
                        //For CBTimeOpen
                        if (isInTol || isPointIn)
                        {
                            // TMin is minimised over every taking-part zone that holds the point
                            // or has it within tolerance.
                            CBTimeOpenTMin = Math.Min(CBTimeOpenTMin, z[i,CollectionIndexerOption.OnlyEnabledItems].TMin);
                        }

                        //For CBTimeOpen
                        if (!isInTol && isPointIn)
                        {
                            // TMax is minimised only over zones that hold the point without it
                            // lying in the tolerance band.
                            CBTimeOpenTMax = Math.Min(CBTimeOpenTMax, z[i,CollectionIndexerOption.OnlyEnabledItems].TMax);
                        }

                        //For TripTime Comparers
                        if (isPointIn && tTripTime > z[i,CollectionIndexerOption.OnlyEnabledItems].TripTime)
                        {
                            // The comparison is strict, so when two zones have the same trip time
                            // the one met first keeps the index. For example, trip times 0.3, 0.2,
                            // 0.2 give index 1.
                            tTripTime = z[i,CollectionIndexerOption.OnlyEnabledItems].TripTime;
                            tempZoneIndex = i;
                        }
                    }
                }

            // Stays -1 when no zone holds the fault point.
            ZoneIndex = tempZoneIndex;
        }


        /// <summary>
        /// Recomputes every derived value of the frag after contentChanged was edited; it may be
        /// null when nothing specific changed. The order is fixed: link refresh, KS copy,
        /// tag-specific handling, visibility and limits, mode conversion to direct values, then
        /// rebuilding every other view from the direct values. Ramp and quick mid frags are refused
        /// with NotSupportedException. changedRefrences is used only by the Transducer mode.
        /// </summary>
        public void UpdateValue(Content contentChanged = null, bool considerInfinityFrequency = false, TransducerMeterChangedRefrences changedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI)
        {
            if (IsRampOrQuickMidFrag)
                throw new NotSupportedException();

            // Links are refreshed first so linked cells hold current values before any arithmetic
            // reads them.
            UpdateContentLinks(contentChanged);

            // With KsEqualKl set, KS takes KL's magnitude and angle before the mode step, so the
            // Zs modes below read the copied value.
            if (KsEqualKl)
            {
                KS_Amplitude.Value = KL.Magnitude;
                KS_Phase.Value = KL.Angle;
            }

            // Tag-specific handling is skipped when contentChanged or its Tag is null; unknown
            // tags fall through with no action.
            if (contentChanged != null && contentChanged.Tag != null)
                switch (contentChanged.Tag.ToString())
                {
                    case "S1_Amplitude":
                        // Amplitude and phase edits rebuild S1 through the three-argument
                        // constructor, and real or imaginary edits use the two-argument one. Sv is
                        // then re-summed. For example, S1 = 1, S2 = 2, S3 = 3 gives Sv = 6.
                        S1 = new Complex(S1_Amplitude.Value, S1_Phase.Value, 0);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S1_Real":
                        S1 = new Complex(S1_Real.Value, S1_Image.Value);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S1_Image":
                        S1 = new Complex(S1_Real.Value, S1_Image.Value);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S1_Phase":
                        S1 = new Complex(S1_Amplitude.Value, S1_Phase.Value, 0);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S2_Amplitude":
                        S2 = new Complex(S2_Amplitude.Value, S2_Phase.Value, 0);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S2_Real":
                        S2 = new Complex(S2_Real.Value, S2_Image.Value);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S2_Image":
                        S2 = new Complex(S2_Real.Value, S2_Image.Value);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S2_Phase":
                        S2 = new Complex(S2_Amplitude.Value, S2_Phase.Value, 0);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S3_Amplitude":
                        S3 = new Complex(S3_Amplitude.Value, S3_Phase.Value, 0);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S3_Real":
                        S3 = new Complex(S3_Real.Value, S3_Image.Value);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S3_Image":
                        S3 = new Complex(S3_Real.Value, S3_Image.Value);
                        Sv = S1 + S2 + S3;
                        break;
                    case "S3_Phase":
                        S3 = new Complex(S3_Amplitude.Value, S3_Phase.Value, 0);
                        Sv = S1 + S2 + S3;
                        break;
                    case "Sv_Real":
                        Sv = new Complex(Sv_Real.Value, Sv_Image.Value);
                        // Editing the total spreads it equally across the three phases. For
                        // example, Sv = 9+3j gives S1 = S2 = S3 = 3+1j.
                        S1 = S2 = S3 = Sv / 3;
                        break;
                    case "Sv_Image":
                        Sv = new Complex(Sv_Real.Value, Sv_Image.Value);
                        S1 = S2 = S3 = Sv / 3;
                        break;
                    case "Sv_Amplitude":
                        // For amplitude and phase edits Sv is not rebuilt from its cells here. The
                        // current Sv is split as it stands.
                        S1 = S2 = S3 = Sv / 3;
                        break;
                    case "Sv_Phase":
                        S1 = S2 = S3 = Sv / 3;
                        break;
                    case "ZFault_Real":
                        // Either part of the fault impedance rebuilds ZFault from both cells.
                        ZFault = new Complex(ZFault_Real.Value, ZFault_Image.Value);
                        break;
                    case "ZFault_Image":
                        ZFault = new Complex(ZFault_Real.Value, ZFault_Image.Value);
                        break;
                    case "ITest":
                        IFault_Amplitude.Value = ITest.Value;
                        break;
                    case "VTest":
                        VFault_Amplitude.Value = VTest.Value;
                        break;
                    case "ZPercent":
                        // Percent to impedance. For example, ZPercent 50 with OfValue 4 gives an
                        // amplitude of 2.
                        ZFault_Amplitude.Value = ZPercent.Value / 100 * OfValue;
                        break;
                    case "Va1_Frequency":
                        // Every frequency cell routes to Set_Frequency with its own new value.
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Va2_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Va3_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Vb1_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Vb2_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Vb3_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Ia1_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Ia2_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Ia3_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Ib1_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Ib2_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                    case "Ib3_Frequency":
                        Set_Frequency(contentChanged.Value);
                        break;
                }

            // Visibility and min/max limits are set before the mode conversion writes new values.
            UpdateRowVisiblity();

            SetMinMAxOfContet();

            // Each mode turns its own input cells into the direct phase quantities that every
            // later step reads.
            switch (AnalogeOutputMode)
            {
                case AnalogOutputModes.Line_Line:
                    F_LineLine_To_Direct();
                    break;
                case AnalogOutputModes.SymmetricalComponents:
                    F_Symmetric_To_Direct();
                    break;
                case AnalogOutputModes.Powers:
                    F_Powers_To_Direct();
                    break;
                case AnalogOutputModes.FaultValues:
                    // Fault values first yield ZFault and then the direct phase values.
                    F_FaultValues_To_ZFault();
                    F_FaultValues_To_Direct();
                    break;
                case AnalogOutputModes.Z_Iconstant:
                    // ZPercent's limit follows ZFault's. For example, a max of 20 with OfValue 4
                    // allows up to 500 percent.
                    ZPercent.Max = ZFault_Amplitude.Max / OfValue * 100;
                    F_ZFaultIConstant_To_FaultValue();
                    F_FaultValues_To_Direct();
                    break;
                case AnalogOutputModes.Z_Percent_I_Constant:
                    // Percent modes first turn ZPercent into ZFault amplitude, so the shared
                    // calculation sees the user's percent.
                    ZFault_Amplitude.Value = ZPercent.Value / 100.0 * OfValue;
                    ZPercent.Max = ZFault_Amplitude.Max / OfValue * 100;
                    F_ZFaultIConstant_To_FaultValue();
                    F_FaultValues_To_Direct();
                    break;
                case AnalogOutputModes.Z_Vconstant:
                    ZPercent.Max = ZFault_Amplitude.Max / OfValue * 100;
                    F_ZFaultVConstant_To_Direct();
                    break;
                case AnalogOutputModes.Z_Percent_V_Constant:
                    ZFault_Amplitude.Value = ZPercent.Value / 100.0 * OfValue;
                    ZPercent.Max = ZFault_Amplitude.Max / OfValue * 100;
                    F_ZFaultVConstant_To_Direct();
                    break;
                case AnalogOutputModes.Z_Zs:
                    // The ZS/KS values are refreshed before conversion; CalculateKSZSStuff runs
                    // after the direct values exist.
                    UpdateZSKS();
                    F_ZSKS_To_Direct();
                    CalculateKSZSStuff();
                    break;
                case AnalogOutputModes.Z_Percent_Zs_Constant:
                    ZFault_Amplitude.Value = ZPercent.Value / 100.0 * OfValue;
                    UpdateZSKS();
                    F_ZSKS_To_Direct();
                    CalculateKSZSStuff();
                    break;
                case AnalogOutputModes.Overcurrent:
                    CalculateOvercurrentFromFrag();
                    break;
                case AnalogOutputModes.Differential:
                    // For harmonics, CalculateDifferntial runs with FaultType forced to 6, and the
                    // original FaultType is then restored. Afterwards fault types 0, 1 and 2 keep
                    // only current amplitude 1, 2 or 3 respectively and zero the other two.
                    int faultType = FaultType;
                    if (IsHarmonic)
                    {
                        FaultType = 6;
                    }
                    CalculateDifferntial();
                    if (IsHarmonic)
                    {
                        FaultType = faultType;
                        if (FaultType == 0)
                        {
                            Ia2AmplitudeDoub = 0;
                            Ia3AmplitudeDoub = 0;
                        }
                        if (FaultType == 1)
                        {
                            Ia1AmplitudeDoub = 0;
                            Ia3AmplitudeDoub = 0;
                        }
                        if (FaultType == 2)
                        {
                            Ia1AmplitudeDoub = 0;
                            Ia2AmplitudeDoub = 0;
                        }
                    }
                    break;
                case AnalogOutputModes.VIStarting:
                    CalculateVIStarting();
                    break;
                case AnalogOutputModes.Transducer:
                    CalculateTransducer(changedRefrences);
                    break;
            }

            //Valid to be in any cases
            Complex VEE = F_VE();
            // From here every mode shares the same steps. Earth voltage and current are stored as
            // magnitude and phase in their DtblMain rows.
            DtblMain.Rows[(int)FragDTBLMainRowIndex.V_E][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = VEE.Magnitude;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.V_E][FragDTBLColumn.colPhase.ToString()].AsContent().Value = VEE.Angle;

            Complex IEE = F_IE();
            DtblMain.Rows[(int)FragDTBLMainRowIndex.I_E][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = IEE.Magnitude;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.I_E][FragDTBLColumn.colPhase.ToString()].AsContent().Value = IEE.Angle;

            Complex IEEb = F_IE_B();
            DtblMain.Rows[(int)FragDTBLMainRowIndex.I_E_B][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = IEEb.Magnitude;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.I_E_B][FragDTBLColumn.colPhase.ToString()].AsContent().Value = IEEb.Angle;


            // Difference of earth voltage and current angles, stored without normalisation.
            Temp_Angle_VE_IE_Phase.Value = VEE.Angle - IEE.Angle;

            // Each phase current angle is compared with the line-line voltage of the other two
            // phases, for example VBC against IA.
            Temp_Angle_VBC_IA_Phase.Value = (VL2Ea - VL3Ea).Angle - Ia1PhaseDoub;
            Temp_Angle_VCA_IB_Phase.Value = (VL3Ea - VL1Ea).Angle - Ia2PhaseDoub;
            Temp_Angle_VAB_IC_Phase.Value = (VL1Ea - VL2Ea).Angle - Ia3PhaseDoub;

            // These starting zeros are replaced by F_VLL's out values.
            Complex VLLA = new Complex(0, 0);
            Complex VLLB = new Complex(0, 0);
            Complex VLLC = new Complex(0, 0);
            F_VLL(out VLLA, out VLLB, out VLLC);
            DtblMain.Rows[(int)FragDTBLMainRowIndex.VLL_A][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = VLLA.Magnitude;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.VLL_A][FragDTBLColumn.colPhase.ToString()].AsContent().Value = VLLA.Angle;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.VLL_B][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = VLLB.Magnitude;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.VLL_B][FragDTBLColumn.colPhase.ToString()].AsContent().Value = VLLB.Angle;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.VLL_C][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = VLLC.Magnitude;
            DtblMain.Rows[(int)FragDTBLMainRowIndex.VLL_C][FragDTBLColumn.colPhase.ToString()].AsContent().Value = VLLC.Angle;

            // Views other than the active mode are rebuilt from the direct values. The active
            // mode's own cells are the inputs and are left as entered.
            if (AnalogeOutputMode != AnalogOutputModes.Line_Line)
            {
                F_Direct_To_LineLine();
                V0_Amplitude.Value = V0.Magnitude;
                V0_Phase.Value = V0.Angle;
            }

            if (AnalogeOutputMode != AnalogOutputModes.Powers)
            {
                double STot, STota, STotb, STotc,STotv;
                // Only the magnitude column of the five total-power rows is written.
                F_Direct_To_Powers(out STot,out STota,out STotb,out STotc,out STotv);
                DtblMain.Rows[(int)FragDTBLMainRowIndex.S_Tot     ][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = STot;
                DtblMain.Rows[(int)FragDTBLMainRowIndex.S_Tot_A   ][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = STota;
                DtblMain.Rows[(int)FragDTBLMainRowIndex.S_Tot_B   ][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = STotb;
                DtblMain.Rows[(int)FragDTBLMainRowIndex.S_Tot_C   ][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = STotc;
                DtblMain.Rows[(int)FragDTBLMainRowIndex.S_Tot_Vec ][FragDTBLColumn.colMagnitude.ToString()].AsContent().Value = STotv;
            }

            if (AnalogeOutputMode != AnalogOutputModes.SymmetricalComponents)
            {
                F_Direct_To_Symmetric();
            }

            // A zero positive-sequence current would make the ratio a division by zero, so ratio
            // and angle are both set to 0. Otherwise, for example, I2 = 0.5 and I1 = 2 give 0.25.
            if (I1_Amplitude.Value == 0)
            {
                Temp_I2PerI1_Amplitude.Value = 0;
                Temp_I2PerI1_Phase.Value = 0;
            }
            else
            {
                Temp_I2PerI1_Amplitude.Value = I2_Amplitude.Value / I1_Amplitude.Value;
                Temp_I2PerI1_Phase.Value = I2_Phase.Value - I1_Phase.Value;
            }

            // Test impedance angle is the voltage minus current fault phase, passed through
            // Angle360.
            DtblMain.Rows[(int)FragDTBLMainRowIndex.Z_TEST        ][FragDTBLColumn.colPhase.ToString()].AsContent().Value =
                QuareLia.Arithmetic.Mathematics.Angle360(VFault_Phase.Value- IFault_Phase.Value);
            // Inverse of the percent conversion. For example, amplitude 2 with OfValue 4 gives 50.
            // OfValue 0 yields infinity or NaN.
            ZPercent.Value = ZFault_Amplitude.Value * 100 / OfValue;

            // ITest mirrors the fault current except in the I-constant modes, where ITest is the
            // input and must keep the user's value.
            if (!(AnalogeOutputMode == AnalogOutputModes.Z_Iconstant || AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant))
            {
                ITest.Value = IFault_Amplitude.Value;
            }
            // VTest likewise mirrors the fault voltage except in the V-constant modes.
            if (!(AnalogeOutputMode == AnalogOutputModes.Z_Vconstant || AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant))
            {
                VTest.Value = VFault_Amplitude.Value;
            }

            // Derives per-loop resistance and reactance, plus differential and restraint currents,
            // from the three voltages and both current sets. Results come back through the ref
            // fields read below.
            Utilities.CalculateZDiffBiasFromCurrentsAndVolrages(XRioData, VL1Ea,VL2Ea,VL3Ea,Ia1,Ia2,Ia3,Ib1,Ib2,Ib3,
                ref Ra1, ref Xa1, ref Ra2, ref Xa2, ref Ra3, ref Xa3,
                ref Rab, ref Xab, ref Rbc, ref Xbc, ref Rca, ref Xca,
                ref IDiff_A_LN, ref IDiff_A_LL, ref IDiff_B_LN, ref IDiff_B_LL, ref IDiff_C_LN, ref IDiff_C_LL,
                ref IRest_A_LN, ref IRest_A_LL, ref IRest_B_LN, ref IRest_B_LL, ref IRest_C_LN, ref IRest_C_LL);

            // Each loop impedance is stored as magnitude and angle of R + jX.
            Temp_ZAN_Amplitude.Value = new Complex(Ra1, Xa1).Magnitude;
            Temp_ZBN_Amplitude.Value = new Complex(Ra2, Xa2).Magnitude;
            Temp_ZCN_Amplitude.Value = new Complex(Ra3, Xa3).Magnitude;
            Temp_ZAB_Amplitude.Value = new Complex(Rab, Xab).Magnitude;
            Temp_ZBC_Amplitude.Value = new Complex(Rbc, Xbc).Magnitude;
            Temp_ZCA_Amplitude.Value = new Complex(Rca, Xca).Magnitude;

            Temp_ZAN_Phase.Value = new Complex(Ra1, Xa1).Angle;
            Temp_ZBN_Phase.Value = new Complex(Ra2, Xa2).Angle;
            Temp_ZCN_Phase.Value = new Complex(Ra3, Xa3).Angle;
            Temp_ZAB_Phase.Value = new Complex(Rab, Xab).Angle;
            Temp_ZBC_Phase.Value = new Complex(Rbc, Xbc).Angle;
            Temp_ZCA_Phase.Value = new Complex(Rca, Xca).Angle;

            // Restraint currents go into the _Real cells and differential currents into the
            // _Imaginary cells, so each pair reads as a bias/diff point.
            Temp_Ibias_Idiff_A_LN_Real.Value = IRest_A_LN;
            Temp_Ibias_Idiff_B_LN_Real.Value = IRest_B_LN;
            Temp_Ibias_Idiff_C_LN_Real.Value = IRest_C_LN;

            Temp_Ibias_Idiff_A_LL_Real.Value = IRest_A_LL;
            Temp_Ibias_Idiff_B_LL_Real.Value = IRest_B_LL;
            Temp_Ibias_Idiff_C_LL_Real.Value = IRest_C_LL;

            Temp_Ibias_Idiff_A_LN_Imaginary.Value = IDiff_A_LN;
            Temp_Ibias_Idiff_B_LN_Imaginary.Value = IDiff_B_LN;
            Temp_Ibias_Idiff_C_LN_Imaginary.Value = IDiff_C_LN;

            Temp_Ibias_Idiff_A_LL_Imaginary.Value = IDiff_A_LL;
            Temp_Ibias_Idiff_B_LL_Imaginary.Value = IDiff_B_LL;
            Temp_Ibias_Idiff_C_LL_Imaginary.Value = IDiff_C_LL;

            // Real and imaginary columns are filled last, after every magnitude and phase above is
            // final.
            UpdateRealImaginaryOfDTBLMain(considerInfinityFrequency);

            // Mode-specific finishing: impedance limits for the constant modes, visibility for
            // Z_Zs, and the transducer input value.
            switch (AnalogeOutputMode)
            {
                case AnalogOutputModes.Z_Iconstant: case AnalogOutputModes.Z_Percent_I_Constant:
                    FMaxMinZFaultZIconstant();
                    break;
                case AnalogOutputModes.Z_Vconstant: case AnalogOutputModes.Z_Percent_V_Constant:
                    FMaxMinZFaultZVconstant();
                    break;
                case AnalogOutputModes.Z_Zs:
                    FVisibleZSKSMode();
                    break;
                case AnalogOutputModes.Transducer:
                    // isAre3Angles is 1 only when a transducer exists and its function for this
                    // FaultType has Phases equal to 0; otherwise it is 3, including when
                    // Transducer is null.
                    int isAre3Angles = XRioData.XRio.Rio.Transducer != null && XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)FaultType).Phases == 0 ? 1 : 3;
                    // With three angles all flags are true. Otherwise each flag follows the active
                    // test phase: is3ph for L1, is1ph for L2, is3L for L3.
                    bool is3ph = isAre3Angles == 3 || testPhaseActive == TestPhaseActives.L1;
                    bool is1ph = isAre3Angles == 3 || testPhaseActive == TestPhaseActives.L2;
                    bool is3L = isAre3Angles == 3 || testPhaseActive == TestPhaseActives.L3;
                    
                    //Update Input Current in Unfault Phases
                    if (FaultType == 11)
                    {
                        // Fault type 11 refreshes the input current in the unfaulted phases before
                        // the value selection.
                        Calculate_InputValue_Signed_Average_Current();
                    }

                    //Angles
                    if (FaultType == 0)
                        InputValue_Transducer.Value = isAre3Angles == 3 ? Sv_Real.Value : (is3ph ? S1_Real.Value : (is1ph ? S2_Real.Value : S3_Real.Value));
                    if (FaultType == 1)
                        InputValue_Transducer.Value = isAre3Angles == 3 ? Sv_Image.Value : (is3ph ? S1_Image.Value : (is1ph ? S2_Image.Value : S3_Image.Value));
                    if (FaultType == 2)
                        InputValue_Transducer.Value = isAre3Angles == 3 ? S1_Amplitude.Value + S2_Amplitude.Value + S3_Amplitude.Value : (is3ph ? S1_Amplitude.Value : (is1ph ? S2_Amplitude.Value : S3_Amplitude.Value));
                    if (FaultType == 6)
                        InputValue_Transducer.Value = Math.Cos((Va1_Phase.Value - Ia1_Phase.Value) * Math.PI / 180);
                    if (FaultType == 9)
                        InputValue_Transducer.Value = isAre3Angles == 3 ? (Mathematics.Angle180(Va1_Phase.Value - Ia1_Phase.Value) + Mathematics.Angle180(Va2_Phase.Value - Ia2_Phase.Value) + Mathematics.Angle180(Va3_Phase.Value - Ia3_Phase.Value)) / 3 : (is3ph ? Mathematics.Angle180(Va1_Phase.Value - Ia1_Phase.Value) : (is1ph ? Mathematics.Angle180(Va2_Phase.Value - Ia2_Phase.Value) : Mathematics.Angle180(Va3_Phase.Value - Ia3_Phase.Value)));

                    // Runs after InputValue_Transducer has been set for the chosen function.
                    SetDefaultTypeOfTextNumber();
                    break;
                // These modes need no finishing step.
                case AnalogOutputModes.Z_Percent_Zs_Constant:
                    break;
                case AnalogOutputModes.Overcurrent:
                    break;
                case AnalogOutputModes.Differential:
                    break;
                case AnalogOutputModes.VIStarting:
                    break;
            }
        }
    }
}
