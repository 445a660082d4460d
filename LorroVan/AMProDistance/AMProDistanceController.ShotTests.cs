/*
 * Computes the expected trip-time window for distance protection shot points and turns each shot
 * into a table row and a plotted symbol. AddShotTest and InsertShotTest copy a point's R and X
 * into a fresh element. CalcShotPointValues then runs CalcTestPointTimes, updates the test,
 * assigns a state and reads currents, voltages and impedance limits from the test's second frame.
 * CalcTestPointTimes checks the point against every active zone of its fault type and reduces
 * their times to a minimum, nominal and maximum, with 1e+16 meaning no time. The finished element
 * is stored in the row, so the table row, the graph curve and the magnetic cursor all share one
 * object.
 */
namespace LorroVan.AMProDistance
{
    using System;
    using QuareLia;
    using QuareLia.DataManager;
    using System.Data;
    using ZedGraph;
    using QuareLia.Arithmetic;
    using System.Drawing;
    using QuareLia.Rio;
    using Medium;

    public partial class AMProDistanceController : MediumController, IDisposable
    {
        /// <summary>
        /// Fills the element's OutputMin, OutputNom and OutputMax, its ZoneIndex and its per-zone
        /// InZone and InTol flags. It makes one pass over the zones and then applies corrections
        /// for starting and non-tripping zones.
        /// </summary>
        public override void CalcTestPointTimes(BaseTestPointElement tpe)
        {
            // tpe must be a DistanceTestPointElement; for any other type the cast gives null and
            // the next line throws a NullReferenceException.
            DistanceTestPointElement dtpe = tpe as DistanceTestPointElement;
            dtpe.UpdateZoneInfoDataTable();
            _Zones zones = RioData.Distance.ProtectionDevice.Zones;
            int faultType = dtpe.FaultType;
            // 1e+16 is the sentinel for "no time"; every Math.Min below starts from it, so a time
            // stays at 1e+16 when no zone contributes.
            dtpe.OutputMinDouble = dtpe.OutputMaxDouble = dtpe.OutputNomDouble = 1e+16;
            dtpe.ZoneIndex = -1;
            dtpe.ZoneInfoStartingNotripping = false;
            // The point is placed in the impedance plane with R on the real axis and X on the
            // imaginary axis.
            Complex point = new Complex(dtpe.R.Value, dtpe.X.Value);
            // Fwd flags describe starting zones and Rev flags non-tripping zones. InR means the
            // point hit a tolerance band, InX that it lies inside the shape, and NotInR that it
            // lies inside but outside the tolerance.
            var haveFwdZone = false;
            var aimDWInRFwdZone = false;
            var aimDWInXFwdZone = false;
            var aimDWNotInRFwdZone = false;
            var haveRevZone = false;
            var aimDWInRRevZone = false;
            var aimDWInXRevZone = false;
            var aimDWNotInRRevZone = false;
            // Index j is shared by the zones, the ZoneInfo arrays and ZoneIndex, so all of them
            // must follow the same order.
            for (int j = 0; j < zones.Count(); j++)
            {
                // Inactive zones and zones of other fault types are skipped entirely and set no
                // flag.
                if (zones[j].BelongsToFaultType(faultType) && zones[j].ZoneActive)
                {
                    var isInTol = zones[j].Shape.IsInTol(point, zones[j].TolZ * isPrimary, false);
                    var isPointIn = zones[j].Shape.IsPointIn(point);
                    if (isPointIn)
                    {
                        // Flags are only ever set to true here, so entries for skipped zones keep
                        // the values they had before this call.
                        dtpe.ZoneInfo_InZone[j] = true;
                    }

                    if (isInTol)
                    {
                        dtpe.ZoneInfo_InTol[j] = true;
                    }
                    if (zones[j].ZoneType == DistanceZoneTypes.STARTING)
                    {
                        haveFwdZone = true;
                        if (isInTol)
                        {
                            aimDWInRFwdZone = true;
                        }

                        if (isPointIn)
                        {
                            aimDWInXFwdZone = true;
                        }

                        if (!isInTol & isPointIn)
                        {
                            aimDWNotInRFwdZone = true;
                        }
                    }
                    if (zones[j].ZoneType == DistanceZoneTypes.NONTRIPPING)
                    {
                        haveRevZone = true;
                        if (isInTol)
                        {
                            aimDWInRRevZone = true;
                        }

                        if (isPointIn)
                        {
                            aimDWInXRevZone = true;
                        }

                        if (!isInTol & isPointIn)
                        {
                            aimDWNotInRRevZone = true;
                        }
                    }

                    // Only starting, tripping and extended zones add to the times, and extended
                    // zones only when IsExtendedZonesActive. Non-tripping zones only set the flags
                    // above.
                    if (zones[j].ZoneType == DistanceZoneTypes.STARTING || zones[j].ZoneType == DistanceZoneTypes.TRIPPING || (zones[j].ZoneType == DistanceZoneTypes.EXTENDED && IsExtendedZonesActive))
                    {
                        // Example: zone A has TMin 0, TripTime 0 and TMax 0.04, and zone B has
                        // TMin 0.28, TripTime 0.3 and TMax 0.33. If the point lies inside both and
                        // in neither tolerance band, the result is Min 0, Nom 0 with ZoneIndex
                        // pointing at A, and Max min(0.04, 0.33) = 0.04.
                        if (isInTol | isPointIn)
                        {
                            dtpe.OutputMinDouble = Math.Min(dtpe.OutputMinDouble, zones[j].TMin);
                        }

                        if (!isInTol & isPointIn)
                        {
                            // Math.Min is used here too, so the maximum is the smallest TMax among
                            // the zones that contain the point outside their tolerance.
                            dtpe.OutputMaxDouble = Math.Min(dtpe.OutputMaxDouble, zones[j].TMax);
                        }

                        // The strict comparison keeps the lower index when two containing zones
                        // have the same TripTime.
                        if ((isPointIn) && (dtpe.OutputNomDouble > zones[j].TripTime))
                        {
                            dtpe.OutputNomDouble = zones[j].TripTime;
                            dtpe.ZoneIndex = j;
                        }
                    }
                }
            }
            // Discards the nominal time and zone when starting zones exist but none contains the
            // point, or when a non-tripping zone contains it: the point is treated as not
            // tripping, even if a tripping or extended zone matched.
            if (((haveFwdZone) && (!aimDWInXFwdZone)) || (haveRevZone & aimDWInXRevZone))
            {
                dtpe.OutputNomDouble = 1e+16;
                dtpe.ZoneIndex = -1;
            }
            // In the starting or non-tripping zones, the point lies only in tolerance bands and never
            // strictly inside without tolerance, so no upper time bound applies; the 1e+16
            // sentinel stands for "no limit".
            if (((haveFwdZone) && (!aimDWNotInRFwdZone) && (aimDWInRFwdZone)) || ((haveRevZone) && (!aimDWNotInRRevZone) && (aimDWInRRevZone)))
            {
                dtpe.OutputMaxDouble = 1e+16;
            }
            // Covers two cases: starting zones exist but the point is neither in their tolerance
            // bands nor inside them, or a non-tripping zone contains the point with no
            // non-tripping tolerance hit. Both bounds are then set to the sentinel and the element
            // is flagged ZoneInfoStartingNotripping.
            if (((haveFwdZone) && (!aimDWNotInRFwdZone) && (!aimDWInRFwdZone)) || ((haveRevZone) && (aimDWNotInRRevZone) && (!aimDWInRRevZone)))
            {
                dtpe.OutputMinDouble = dtpe.OutputMaxDouble = 1e+16;
                dtpe.OutputMinDouble = Math.Max(dtpe.OutputMinDouble, 0);
                dtpe.ZoneInfoStartingNotripping = true;
            }
            // Slot zones.Count() is a summary entry, so both ZoneInfo arrays need one more entry
            // than there are zones. InTol's summary is true when either bound is the sentinel.
            if (dtpe.OutputMaxDouble != 1e+16 && dtpe.OutputMinDouble != 1e+16)
            {
                dtpe.ZoneInfo_InTol[zones.Count()] = false;
            }
            else
            {
                dtpe.ZoneInfo_InTol[zones.Count()] = true;
            }
            // InZone's summary is true when no nominal trip time remains.
            if (dtpe.OutputNomDouble == 1e+16)
            {
                dtpe.ZoneInfo_InZone[zones.Count()] = true;
            }
            else
            {
                dtpe.ZoneInfo_InZone[zones.Count()] = false;
            }
            // For any test type other than no, the tolerance envelope is replaced by the exact
            // times of the one zone chosen as nominal, or by all sentinels when no zone was kept.
            if (dtpe.TestType != TestTypes.no)
            {
                if (dtpe.ZoneIndex == -1)
                {
                    dtpe.OutputMinDouble = dtpe.OutputMaxDouble = dtpe.OutputNomDouble = 1e+16;
                }
                else
                {
                    dtpe.OutputMinDouble = zones[dtpe.ZoneIndex].TMin;
                    dtpe.OutputNomDouble = zones[dtpe.ZoneIndex].TripTime;
                    dtpe.OutputMaxDouble = zones[dtpe.ZoneIndex].TMax;
                }
            }
            // The base call runs only after every output field and ZoneIndex has its final value.
            base.CalcTestPointTimes(tpe);
        }

        protected override bool HaveZoneWithShape(int faultType)
        {
            return RioData.Distance.HaveZoneWithShape(faultType);
        }

        protected override bool HaveZone(int faultType)
        {
            return RioData.Distance.HaveZone(faultType);
        }

        /// <summary>
        /// The check-line and search-line items are refreshed after the base refresh.
        /// </summary>
        protected override void RefreshAllLineItem()
        {
            base.RefreshAllLineItem();
            RefreshCheckLineAndSearchLineItem();
        }

        /// <summary>
        /// Keeps the check and search magnetic lines on the controller's current fault type.
        /// </summary>
        protected override void SetFaultTypeOfOtherMagnetic()
        {
            MagneticCheckLine.FaultType = FaultType;
            MagneticSearchLine.FaultType = FaultType;
        }

        /// <summary>
        /// Computes the times first, then updates the test. The state is read after UpdateTest, so
        /// its error flags are the ones present once the test has been updated.
        /// </summary>
        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            DistanceTestPointElement dtpe = tpe as DistanceTestPointElement;
            CalcTestPointTimes(dtpe);
            UpdateTest(test, dtpe, null);
            // A point becomes Out_Of_Range when the test or its TestInfo reports an error, or when
            // the DC offset is active and either plot coordinate is negative. Otherwise it is
            // Not_Tested.
            dtpe.State = ((test.HaveError || dtpe.TestInfo.HaveError || ((IsActiveDCOffsett && ((dtpe.Position.X < 0) || (dtpe.Position.Y < 0)))))) ? TestState.Out_Of_Range : TestState.Not_Tested;
            dtpe.LineItem.Symbol.Type = SymbolType.Circle;
            dtpe.LineItem.Symbol.IsAntiAlias = true;
            dtpe.LineItem.Symbol.Size = 10;
            // The symbol border shows the state: magenta for out of range, gray otherwise.
            dtpe.LineItem.Symbol.Border.Color = (dtpe.State == TestState.Out_Of_Range) ? Color.Magenta : Color.Gray;
            dtpe.LineItem.Symbol.Border.Width = 2;
            dtpe.LineItem.Symbol.DoChangeSizeScale = false;
            // Measured values are always taken from the main fragment of the second frame,
            // FrameList[1].
            _BaseFrag frag = test.FrameList[1].FragMain;
            // The phase is chosen by fault type: L1E, L1L2 and L1L2L3 read phase 1, L2E and L2L3
            // read phase 2, and L3E and L3L1 read phase 3. Any other value leaves ITest and VTest
            // unchanged.
            switch ((FaultTypesx)dtpe.FaultType)
            {
                case FaultTypesx.L1E:
                    dtpe.ITest.Value = frag.Ia1_Amplitude.Value;
                    dtpe.VTest.Value = frag.Va1_Amplitude.Value;
                    break;
                case FaultTypesx.L2E:
                    dtpe.ITest.Value = frag.Ia2_Amplitude.Value;
                    dtpe.VTest.Value = frag.Va2_Amplitude.Value;
                    break;
                case FaultTypesx.L3E:
                    dtpe.ITest.Value = frag.Ia3_Amplitude.Value;
                    dtpe.VTest.Value = frag.Va3_Amplitude.Value;
                    break;
                case FaultTypesx.L1L2:
                    dtpe.ITest.Value = frag.Ia1_Amplitude.Value;
                    dtpe.VTest.Value = frag.Va1_Amplitude.Value;
                    break;
                case FaultTypesx.L2L3:
                    dtpe.ITest.Value = frag.Ia2_Amplitude.Value;
                    dtpe.VTest.Value = frag.Va2_Amplitude.Value;
                    break;
                case FaultTypesx.L3L1:
                    dtpe.ITest.Value = frag.Ia3_Amplitude.Value;
                    dtpe.VTest.Value = frag.Va3_Amplitude.Value;
                    break;
                case FaultTypesx.L1L2L3:
                    dtpe.ITest.Value = frag.Ia1_Amplitude.Value;
                    dtpe.VTest.Value = frag.Va1_Amplitude.Value;
                    break;
            }
            // The allowed ranges come from the fragment: Z and Phi from the fault impedance
            // amplitude and phase, and R and X from its real and imaginary parts.
            dtpe.ITest.Min = frag.ITest.Min;
            dtpe.ITest.Max = frag.ITest.Max;
            dtpe.VTest.Min = frag.VTest.Min;
            dtpe.VTest.Max = frag.VTest.Max;
            dtpe.Z.Min = frag.ZFault_Amplitude.Min;
            dtpe.Z.Max = frag.ZFault_Amplitude.Max;
            dtpe.Phi.Min = frag.ZFault_Phase.Min;
            dtpe.Phi.Max = frag.ZFault_Phase.Max;
            dtpe.R.Min = frag.ZFault_Real.Min;
            dtpe.R.Max = frag.ZFault_Real.Max;
            dtpe.X.Min = frag.ZFault_Image.Min;
            dtpe.X.Max = frag.ZFault_Image.Max;
        }

        /// <summary>
        /// Appends a shot for the given point to the table of faultType. Only R, X and the relative
        /// or percent settings are taken from tpe; all times and values are recomputed.
        /// </summary>
        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            // TestTypes.no makes CalcTestPointTimes keep the full minimum to maximum envelope
            // instead of a single zone's times.
            DistanceTestPointElement dtpe = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting, (QuareLia.Arithmetic.Complex)
                new PointPair((tpe as DistanceTestPointElement).R.Value, (tpe as DistanceTestPointElement).X.Value), faultType, TestTypes.no);
            dtpe.Set_ZRelative_Of_OfTarget_Percent_From(tpe as DistanceTestPointElement);
            CalcShotPointValues(test, dtpe);
            DataRow row = DtblShot[faultType].NewRow();
            // The row's image and assessment follow the state set in CalcShotPointValues.
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = dtpe.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = dtpe.StateContent;
            row[DistanceShotTableColumns.colZ.ToString()] = dtpe.Z;
            row[DistanceShotTableColumns.colPhi.ToString()] = dtpe.Phi;
            row[DistanceShotTableColumns.colR.ToString()] = dtpe.R;
            row[DistanceShotTableColumns.colX.ToString()] = dtpe.X;
            row[DistanceShotTableColumns.colIsRelative.ToString()] = dtpe.ZRelative;
            row[DistanceShotTableColumns.colPercent.ToString()] = dtpe.Percent;
            row[DistanceShotTableColumns.colPercentOf.ToString()] = dtpe.Of;
            row[MutualShotTableColumns.colTNom.ToString()] = dtpe.OutputNom;
            row[MutualShotTableColumns.colTAct.ToString()] = dtpe.OutputAct;
            row[MutualShotTableColumns.colDev.ToString()] = dtpe.Dev;
            row[MutualShotTableColumns.colDev_Sec.ToString()] = dtpe.Dev_Sec;
            row[MutualShotTableColumns.colTMin.ToString()] = dtpe.OutputMin;
            row[MutualShotTableColumns.colTMax.ToString()] = dtpe.OutputMax;
            row[DistanceShotTableColumns.colITest.ToString()] = dtpe.ITest;
            row[DistanceShotTableColumns.colVTest.ToString()] = dtpe.VTest;
            row[DistanceShotTableColumns.colTestType.ToString()] = dtpe.SelectedShotTestType;
            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = dtpe.UserComment;
            // The element itself is kept in the row, so later edits to the row reach the same
            // object that is plotted and used by the magnetic cursor.
            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = dtpe;
            CharacteristicViewCurveListAddAndAntiAlias(dtpe.LineItem, -1);
            SetMagneticCursorExtraData(dtpe);
            // The row is added last, after the curve and cursor data are in place.
            DtblShot[faultType].Rows.Add(row);
        }

        /// <summary>
        /// Same as AddShotTest, except that the row is placed at index instead of at the end; index
        /// must be a valid position in DtblShot[faultType].Rows.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            DistanceTestPointElement dtpe = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting, (QuareLia.Arithmetic.Complex)
                new PointPair((tpe as DistanceTestPointElement).R.Value, (tpe as DistanceTestPointElement).X.Value), faultType, TestTypes.no);
            dtpe.Set_ZRelative_Of_OfTarget_Percent_From(tpe as DistanceTestPointElement);
            CalcShotPointValues(test, dtpe);
            DataRow row = DtblShot[faultType].NewRow();
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = dtpe.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = dtpe.StateContent;
            row[DistanceShotTableColumns.colZ.ToString()] = dtpe.Z;
            row[DistanceShotTableColumns.colPhi.ToString()] = dtpe.Phi;
            row[DistanceShotTableColumns.colR.ToString()] = dtpe.R;
            row[DistanceShotTableColumns.colX.ToString()] = dtpe.X;
            row[DistanceShotTableColumns.colIsRelative.ToString()] = dtpe.ZRelative;
            row[DistanceShotTableColumns.colPercent.ToString()] = dtpe.Percent;
            row[DistanceShotTableColumns.colPercentOf.ToString()] = dtpe.Of;
            row[MutualShotTableColumns.colTNom.ToString()] = dtpe.OutputNom;
            row[MutualShotTableColumns.colTAct.ToString()] = dtpe.OutputAct;
            row[MutualShotTableColumns.colDev.ToString()] = dtpe.Dev;
            row[MutualShotTableColumns.colDev_Sec.ToString()] = dtpe.Dev_Sec;
            row[MutualShotTableColumns.colTMin.ToString()] = dtpe.OutputMin;
            row[MutualShotTableColumns.colTMax.ToString()] = dtpe.OutputMax;
            row[DistanceShotTableColumns.colITest.ToString()] = dtpe.ITest;
            row[DistanceShotTableColumns.colVTest.ToString()] = dtpe.VTest;
            row[DistanceShotTableColumns.colTestType.ToString()] = dtpe.SelectedShotTestType;
            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = dtpe.UserComment;
            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = dtpe;
            CharacteristicViewCurveListAddAndAntiAlias(dtpe.LineItem, -1);
            SetMagneticCursorExtraData(dtpe);
            // InsertAt moves the existing rows from index onward down by one.
            DtblShot[faultType].Rows.InsertAt(row, index);
        }
    }
}
