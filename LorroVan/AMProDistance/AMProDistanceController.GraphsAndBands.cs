/*
 * Drives the impedance-plane graph of the distance test and derives time bands for a test line.
 * UpdateGraphVisibility shows or hides zones, tolerance shapes, recorded shots, check and search
 * lines, and the magnetic elements that InitCursor builds, based on the chosen fault type and test
 * type. SetMinMaxOfContet and UpdateBinaryOutput push current and voltage limits and the
 * extended-zone contact state into the frames of TestNear. FindBandsAndCriticalPoints intersects
 * the active zones with a test line and samples trip times between the crossings through
 * CalcTestPointTimes. From these it builds min, nominal and max step bands and stores the critical
 * points on the line.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.DataManager.DistanceReport;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;
using LorroVan.Medium;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController : MediumController , IDisposable
    {
        /// <summary>
        /// A faultTypeVisibility of -1 shows zones of every fault type, but it never equals a table
        /// index, so no shot, check or search element is shown then. Only Shot, Check and Search
        /// change anything; any other test type leaves every element as it was.
        /// </summary>
        public override void UpdateGraphVisibility(int faultTypeVisibility, TestTypes testType)
        {
            // The system line follows the view setting whatever the test type.
            RioData.Distance.ProtectedObject.SystemLine.IsVisible = CharacteristicViewData.ImpShow_Curve_LineAngle;

            _Zone ZoneDistance;
            _Zones ZonesDistance = RioData.Distance.ProtectionDevice.Zones;

            switch (testType)
            {
                case TestTypes.Shot:
                case TestTypes.Check:
                case TestTypes.Search:
                    // Only enabled zones are touched; disabled zones keep their previous
                    // visibility and colour.
                    for (int i = 0; i < ZonesDistance.Count(CollectionIndexerOption.AllItems); i++)
                    {
                        if (ZonesDistance[i, CollectionIndexerOption.AllItems].Enabled)
                        {
                            ZoneDistance = ZonesDistance[i, CollectionIndexerOption.AllItems];
                            // All three conditions must hold: the zone is active, it matches the
                            // fault type (or -1 was passed), and an extended zone also needs
                            // IsExtendedZonesActive.
                            ZoneDistance.Visible = ZonesDistance[i, CollectionIndexerOption.AllItems].ZoneActive
                                && (faultTypeVisibility == -1
                                || ZonesDistance[i, CollectionIndexerOption.AllItems].BelongsToFaultType(faultTypeVisibility))
                                && (ZonesDistance[i, CollectionIndexerOption.AllItems].ZoneType != DistanceZoneTypes.EXTENDED || IsExtendedZonesActive);

                            // Colour comes from the zone type; an unknown type raises a message
                            // box and leaves the colour unchanged.
                            switch (ZonesDistance[i, CollectionIndexerOption.AllItems].ZoneType)
                            {
                                case DistanceZoneTypes.TRIPPING:
                                    ZoneDistance.Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_Tripping;
                                    break;
                                case DistanceZoneTypes.STARTING:
                                    ZoneDistance.Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_Starting;
                                    break;
                                case DistanceZoneTypes.EXTENDED:
                                    ZoneDistance.Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_Extended;
                                    break;
                                case DistanceZoneTypes.NONTRIPPING:
                                    ZoneDistance.Shape.LineItem.Color = CharacteristicViewData.ImpColor_Characteristic_NonTripping;
                                    break;
                                default:
                                    OnControllerShowMessageBox(new General.OnControllerShowMessageEventArgs()
                                    {
                                        Message = "Error Number 254789"
                                    });
                                    break;
                            }
                            foreach (var ShapeTol in ZonesDistance[i, CollectionIndexerOption.AllItems].TolElementList)
                            {
                                // Tolerance shapes follow their zone's visibility; in report mode
                                // the report form's ShowTolerance replaces the view setting.
                                ShapeTol.LineItem.IsVisible = ZonesDistance[i, CollectionIndexerOption.AllItems].Visible &&
                                    ((ForReport ? ReportForm.ShowTolerance : CharacteristicViewData.ImpShow_Curve_Tolerance));

                                ShapeTol.LineItem.Color = CharacteristicViewData.ImpColor_Tolerance;
                            }
                        }
                    }
                    // There is one table per fault type index, and each row's colObject column
                    // holds the graph element. Only the table at index faultTypeVisibility that
                    // matches testType becomes visible. For example, 1 with Search shows only the
                    // lines in DtblSearch[1].
                    for (int i = 0; i < FaultTypeCount; i++)
                    {
                        for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                        {
                            ((DistanceTestPointElement)DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).IsVisible = faultTypeVisibility == i && testType == TestTypes.Shot && CharacteristicViewData.ImpShow_Tests_Shots;
                        }
                        for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                        {
                            ((DistanceTestLineElement)DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).IsVisible = faultTypeVisibility == i && testType == TestTypes.Check && CharacteristicViewData.ImpShow_Tests_CheckLines;
                        }
                        for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                        {
                            var linSearch = ((DistanceTestLineElement)DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);
                            linSearch.IsVisible = faultTypeVisibility == i && testType == TestTypes.Search && CharacteristicViewData.ImpShow_Tests_SearchLines;
                            // The points of hidden search lines are not updated.
                            if (linSearch.IsVisible)
                            {
                                for (int k = 0; k < linSearch.TestFolks.Count; k++)
                                {
                                    // While the line is DuringTest, its last point is left out of
                                    // this loop and set below from ImpShow_Result_Reaches instead.
                                    for (int p = 0; p < linSearch.TestFolks[k].TestPointElements.Count - (linSearch.State != TestState.DuringTest ? 0 : 1); p++)
                                    {
                                        // In report mode the shot points inside a search also need
                                        // ShowShotPointInSearch.
                                        linSearch.TestFolks[k].TestPointElements[p].IsVisible = CharacteristicViewData.ImpShow_Result_Shots && (ForReport? ReportForm.ShowShotPointInSearch  : true);
                                    }
                                    if (linSearch.State == TestState.DuringTest)
                                    {
                                        linSearch.TestFolks[k].TestPointElements[linSearch.TestFolks[k].TestPointElements.Count - 1].IsVisible = CharacteristicViewData.ImpShow_Result_Reaches && testType == TestTypes.Search;
                                    }
                                }
                            }
                        }
                    }

                    break;
            }
            // Report mode hides every magnetic element. Otherwise the cursor is shown for all
            // three types, the check line only for Check, the search line only for Search, and the
            // temp line and drag-line drawing for Check and Search.
            switch (testType)
            {
                default:
                    break;
                case TestTypes.Shot:
                    MagneticCursor.IsVisible = !(ForReport);
                    MagneticCheckLine.IsVisible = false;
                    MagneticSearchLine.IsVisible = false;
                    MagneticTempLine.IsVisible = false;
                    CanDrawDragLine = false;
                    break;

                case TestTypes.Check:
                    MagneticCursor.IsVisible = !(ForReport);
                    MagneticCheckLine.IsVisible = !(ForReport);
                    MagneticSearchLine.IsVisible = false;
                    MagneticTempLine.IsVisible = !(ForReport);
                    CanDrawDragLine = true;
                    break;

                case TestTypes.Search:
                    MagneticCursor.IsVisible = !(ForReport);
                    MagneticCheckLine.IsVisible = false;
                    MagneticSearchLine.IsVisible = !(ForReport);
                    MagneticTempLine.IsVisible = !(ForReport);
                    CanDrawDragLine = true;
                    break;
            }
        }

        /// <summary>
        /// Ranges are symmetric around zero and come from frame 1. For example, an Imax of 32 gives
        /// -32..32 for both ITestLE and ITestLL. The base call runs after the ranges are set.
        /// </summary>
        protected override void SetMinMaxOfContet()
        {
            double fMax = TestNear.FrameList[1].FragMain.Imax;
            double VMax = TestNear.FrameList[1].FragMain.Vmax;

            ITestLE.Min = -fMax; ITestLE.Max = fMax;
            ITestLL.Min = -fMax; ITestLL.Max = fMax;
            VTest.Min = -VMax; VTest.Max = VMax;
            base.SetMinMaxOfContet();
        }

        protected override void InitCursor()
        {
            // Previous instances are disposed before they are replaced, so InitCursor can run
            // again; the ?. covers the first call, when none exists yet.
            MagneticCursor?.Dispose();
            MagneticCursor = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting);
            MagneticCursor.Label = "Magnetic Cursor";
            // A single-point line item with a magenta plus symbol of size 12 marks the cursor
            // position.
            MagneticCursor.LineItem = ZedGraphHelpers.NewLineItem("", new double[1], new double[1], System.Drawing.Color.Magenta, SymbolType.Plus, 12f, false);
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;

            MagneticCursor.Phi.Value = 75;

            MagneticCheckLine?.Dispose();
            // The line starts at the origin with zero parameters; OfValue and Angle are set
            // afterwards.
            MagneticCheckLine = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), 0, 0, 0, 0, TestTypes.Check);
            MagneticCheckLine.Label = "Magnetic CheckLine";
            MagneticCheckLine.LineElement.LineItem.Color = System.Drawing.Color.Magenta;
            MagneticCheckLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCheckLine.LineElement.LineItem.Symbol.Size = 3;
            MagneticCheckLine.TestType = TestTypes.Check;
            MagneticCheckLine.OfValue = 1;
            MagneticCheckLine.Angle.Value = 75;

            MagneticSearchLine?.Dispose();
            // It is built with TestTypes.Check like the check line, and its TestType is switched
            // to Search a few lines below.
            MagneticSearchLine = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), 0, 0, 0, 0, TestTypes.Check);
            MagneticSearchLine.Label = "Magnetic SearchLine";
            MagneticSearchLine.LineElement.LineItem.Color = System.Drawing.Color.Magenta;
            MagneticSearchLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticSearchLine.LineElement.LineItem.Symbol.Size = 3;
            MagneticSearchLine.TestType = TestTypes.Search;
            MagneticSearchLine.OfValue = 1;
            MagneticSearchLine.Angle.Value = 75;
        }

        public override void UpdateBinaryOutput()
        {
            int index = -1;
            // The contact's position in the hardware configuration is reused as an index into each
            // frame's BinaryOutputContacts, so those lists must share the same order.
            index = HardwareData.BinaryOutputConfig.ContactDataList.ToList().FindIndex(b => b.Target == BinaryOutputContactTargets.ExtZoneActive);
            if (index!=-1)
            {
                // All three frames get the same status: short circuit while extended zones are
                // active, open circuit otherwise.
                TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[index].Status = IsExtendedZonesActive ? BinaryOutputContactStatus.ShortCircuit : BinaryOutputContactStatus.OpenCircuit;
                TestNear.FrameList[1].BinOutConfig.BinaryOutputContacts[index].Status = IsExtendedZonesActive ? BinaryOutputContactStatus.ShortCircuit : BinaryOutputContactStatus.OpenCircuit;
                TestNear.FrameList[2].BinOutConfig.BinaryOutputContacts[index].Status = IsExtendedZonesActive ? BinaryOutputContactStatus.ShortCircuit : BinaryOutputContactStatus.OpenCircuit;
            }
        }

        /// <summary>
        /// Analog outputs are left untouched by this controller.
        /// </summary>
        public override void UpdateAnalogOutput()
        {
        }

        protected override List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> result = new List<LinkToXRioReport>();

            // This controller's own links are grouped under the "Room setting / " prefix, followed
            // by the links that TestNear supplies.
            result.AddRange(Utilities.LinkToXRioReport(this, "Room setting / ", null));
            result.AddRange(TestNear.GetLinkRefrences());

            return result;
        }

        /// <summary>
        /// tle must be a DistanceTestLineElement. Three lists are appended to pplBands and then
        /// read as indexes 0 (min time), 1 (nominal trip time) and 2 (max time) against position z,
        /// so the caller passes an empty list. The result is written to the line's CriticalPoints.
        /// </summary>
        public override void FindBandsAndCriticalPoints(BaseTestLineElement tle, List<PointPairList> pplBands)
        {
            DistanceTestLineElement ltestLine = tle as DistanceTestLineElement;
            _Zones Zones = RioData.Distance.ProtectionDevice.Zones;
            List<PointData> listCrossPoints = new List<PointData>();
            List<PointData> listPointsInZone = new List<PointData>();
            PointPairList ppl = new PointPairList();
            PointPairList ppl2 = new PointPairList();
            double tolerance = 0.00001; //z

            ppl2.Clear();

            // Two helper lines start at the test line's origin, one along Angle and one opposite
            // at Angle + 180. Each is 2 * (ZMax - 1) long, so crossings on both sides of the start
            // are found. Both are disposed once the crossings are collected.
            DistanceTestLineElement ltestLineLeft = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(ltestLine.Z.Value, ltestLine.Phi.Value, 0), ltestLine.Angle.Value, 2 * (Constants.ZMax - 1), ltestLine.Ignore.Value, ltestLine.FaultType, TestTypes.Shot);
            DistanceTestLineElement ltestLineRight = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(ltestLine.Z.Value, ltestLine.Phi.Value, 0), ltestLine.Angle.Value + 180, 2 * (Constants.ZMax - 1), ltestLine.Ignore.Value, ltestLine.FaultType, TestTypes.Shot);


            for (int i = 0; i < Zones.Count(CollectionIndexerOption.AllItems); i++)
            {
                _Zone Zone = Zones[i, CollectionIndexerOption.AllItems];
                // Only zone activity and fault type filter here; Enabled and Visible play no part.
                if (Zone.BelongsToFaultType(ltestLine.FaultType) && Zone.ZoneActive)
                {
                    // Crossings with both the zone shape and its tolerance shape are collected, so
                    // the bands can step at tolerance edges too.
                    ppl2.Add(Zone.Cross(ltestLineLeft));
                    ppl2.Add(Zone.CrossTol(ltestLineLeft));
                    ppl2.Add(Zone.Cross(ltestLineRight));
                    ppl2.Add(Zone.CrossTol(ltestLineRight));
                }
            }

            ltestLineLeft.Dispose();
            ltestLineRight.Dispose();

            DistanceTestPointElement pointTestTime = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting)
            {
                TestType = TestTypes.Shot,
                FaultType = ltestLine.FaultType
            };
            for (int i = 0; i < ppl2.Count(); i++)
            {
                // ALineEquation maps each crossing to a scalar position z on the test line, the
                // same parameter later given to LineEquation. The times here stay 0 because
                // crossings only mark boundaries.
                listCrossPoints.Add(new PointData()
                {
                    z = ShapeElement.ALineEquation(ltestLine.LineElement, ppl2[i]),
                    MinTime = 0,
                    TripTime = 0,
                    MaxTime = 0
                });
            }
            // Sorts ascending by z.
            listCrossPoints.Sort(delegate (PointData p1, PointData p2) { if (!(p1.z > p2.z)) return !(p1.z < p2.z) ? 0 : -1; else return 1; });
            for (int i = 0; i < listCrossPoints.Count; i++)
            {
                // Crossings beyond the zoom limit are dropped; i-- re-checks the element that
                // moved into slot i.
                if (Math.Abs(listCrossPoints[i].z) > Constants.ZmaxFormZoom)
                {
                    listCrossPoints.RemoveAt(i);
                    i--;
                }
            }
            if (listCrossPoints.Count > 0)
            {
                // Padding points 5 before the first and 5 after the last crossing get real times,
                // which give the band ends their values. For example, crossings at 2 and 6 get
                // pads at -3 and 11.
                PointData p = new PointData() { z = listCrossPoints.First().z - 5, MinTime = 0, TripTime = 0, MaxTime = 0 };
                pointTestTime.Position = ShapeElement.LineEquation(p.z, ltestLine.LineElement);
                CalcTestPointTimes(pointTestTime);
                p.MinTime = pointTestTime.OutputMinDouble;
                p.TripTime = pointTestTime.OutputNomDouble;
                p.MaxTime = pointTestTime.OutputMaxDouble;
                listCrossPoints.Insert(0, p);

                p = new PointData() { z = listCrossPoints.Last().z + 5, MinTime = 0, TripTime = 0, MaxTime = 0 };
                pointTestTime.Position = ShapeElement.LineEquation(p.z, ltestLine.LineElement);
                CalcTestPointTimes(pointTestTime);
                p.MinTime = pointTestTime.OutputMinDouble;
                p.TripTime = pointTestTime.OutputNomDouble;
                p.MaxTime = pointTestTime.OutputMaxDouble;
                listCrossPoints.Insert(listCrossPoints.Count, p);
            }

            //insert data results in specific time.this part called Derivation
            //********************************************************************
            if (listCrossPoints.Count > 0)
            {
                // Crossings closer than the tolerance, such as a zone edge and a coinciding
                // tolerance edge, collapse to the first of them.
                for (int i = 0; i < listCrossPoints.Count - 1; i++)
                {
                    if (Math.Abs(listCrossPoints[i].z - listCrossPoints[i + 1].z) < tolerance)
                    {
                        listCrossPoints.RemoveAt(i + 1);
                        i--;
                    }
                }
            }
            for (int i = 0; i < listCrossPoints.Count - 1; i++)
            {
                // Each gap is sampled at its midpoint, so listPointsInZone[k] holds the times
                // between crossings k and k+1. For example, -3, 2, 6, 11 give samples at -0.5, 4
                // and 8.5.
                PointData p = new PointData() { z = (listCrossPoints[i].z + listCrossPoints[i + 1].z) / 2, MinTime = 0, TripTime = 0, MaxTime = 0 };
                pointTestTime.Position = ShapeElement.LineEquation(p.z, ltestLine.LineElement);
                CalcTestPointTimes(pointTestTime);
                p.MinTime = pointTestTime.OutputMinDouble;
                p.TripTime = pointTestTime.OutputNomDouble;
                p.MaxTime = pointTestTime.OutputMaxDouble;
                listPointsInZone.Add(p);
            }
            pointTestTime.Dispose();
            //********************************************************************        

            for (int i = 0; i < 3; i++)
            {
                // The three bands are min, nominal trip and max time.
                pplBands.Add(new PointPairList());
            }

            //add all cross area line zone in list
            for (int i = 0; i < listCrossPoints.Count; i++)
            {
                // The ends use the padding points' own times. An interior crossing gets a point
                // only where the time differs between the gaps on either side, and it takes the
                // later gap's time. For example, gap trip times 0.02, 0.3, 0.3 give (-3, t0), (2,
                // 0.3), (11, t11).
                if (i == 0 || i == listCrossPoints.Count - 1)
                {
                    pplBands[0].Add(listCrossPoints[i].z, listCrossPoints[i].MinTime);
                    pplBands[1].Add(listCrossPoints[i].z, listCrossPoints[i].TripTime);
                    pplBands[2].Add(listCrossPoints[i].z, listCrossPoints[i].MaxTime);
                }
                else
                {
                    if (Math.Abs(listPointsInZone[i - 1].MinTime - listPointsInZone[i].MinTime) > tolerance)
                    {
                        pplBands[0].Add(listCrossPoints[i].z, listPointsInZone[i].MinTime);
                    }
                    if (Math.Abs(listPointsInZone[i - 1].TripTime - listPointsInZone[i].TripTime) > tolerance)
                    {
                        pplBands[1].Add(listCrossPoints[i].z, listPointsInZone[i].TripTime);
                    }
                    if (Math.Abs(listPointsInZone[i - 1].MaxTime - listPointsInZone[i].MaxTime) > tolerance)
                    {
                        pplBands[2].Add(listCrossPoints[i].z, listPointsInZone[i].MaxTime);
                    }
                }
            }
            //insert complete min and max pointpairlist with others
            if (pplBands[0].Count() + pplBands[2].Count() + pplBands[1].Count() > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    // This turns each band into steps. Between points j and j+1 a corner (x[j+1],
                    // y[j]) is inserted unless it already matches point j+1, and j++ skips past
                    // the inserted corner. For example, (-3, 0.02) then (2, 0.3) gains (2, 0.02).
                    for (int j = 0; j < pplBands[i].Count() - 1; j++)
                    {
                        if (!Mathematics.IsEqual(
                            new Complex(pplBands[i][j + 1].X, pplBands[i][j].Y),
                            pplBands[i][j + 1], 5))
                        {
                            pplBands[i].Insert(j + 1, new PointPair(pplBands[i][j + 1].X, pplBands[i][j].Y));
                            j++; continue;
                        }
                    }
                }
            }

            //combine max and trip line to get criticalpoints
            for (int i = 0; i < pplBands[0].Count(); i++)
            {
                // The X positions of the min and max bands seed the critical points; their Y
                // values are replaced from the trip band below.
                ppl.Add(new PointPair(new Complex(pplBands[0][i].X, pplBands[0][i].Y)));
            }
            for (int i = 0; i < pplBands[2].Count(); i++)
            {
                ppl.Add(new PointPair(new Complex(pplBands[2][i].X, pplBands[2][i].Y)));
            }
            // PointPairList.Sort orders by X.
            ppl.Sort();

            for (int i = 0; i < ppl.Count() - 1; i++)
            {
                // Points with nearly equal X collapse, and the later one is kept; the corners of a
                // step share one X.
                if (Math.Abs(ppl[i].X - ppl[i + 1].X) < tolerance)
                {
                    ppl.RemoveAt(i);
                    i--;
                }
            }

            for (int i = 0; i < ppl.Count(); i++)
            {
                // Y is taken from the first trip-band segment whose X range contains the point. If
                // none does, j stops at the last index and the last trip time is used.
                int j = 0;
                for (; j < pplBands[1].Count() - 1; j++)
                {
                    if (ppl[i].X >= pplBands[1][j].X && ppl[i].X <= pplBands[1][j + 1].X)
                        break;
                }
                ppl[i].Y = pplBands[1][j].Y;
            }

            // A flat stretch of the trip band with no point strictly inside gets its midpoint
            // added, so every constant-trip-time stretch yields a critical point. For example,
            // (-3, 0.02) to (2, 0.02) adds (-0.5, 0.02).
            for (int i = 0; i < pplBands[1].Count() - 1; i++)
            {
                if (Math.Abs(pplBands[1][i].Y - pplBands[1][i + 1].Y) < tolerance)
                {
                    bool vAddPoint = false;
                    for (int j = 0; j < ppl.Count(); j++)
                    {
                        if (ppl[j].X < pplBands[1][i + 1].X && ppl[j].X > pplBands[1][i].X)
                        {
                            vAddPoint = true;
                            break;
                        }
                    }
                    if (!vAddPoint)
                    {
                        ppl.Add((pplBands[1][i].X + pplBands[1][i + 1].X) / 2, pplBands[1][i].Y);
                    }
                }
            }
            ppl.Sort();

            PointPairList criticalPoints = new PointPairList();
            if (ppl.Count > 0)
            {
                // The lowest and highest X sit at the padding positions and are discarded.
                ppl.RemoveAt(0);
                ppl.RemoveAt(ppl.Count - 1);
            }
            for (int i = 0; i < ppl.Count(); i++)
            {
                // Only positions between the line start (0) and its Length are kept.
                if (ppl[i].X < 0 || ppl[i].X > ltestLine.Length.Value)
                {
                    ppl.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < ppl.Count; i++)
            {
                // Each kept position is turned back into a point on the test line.
                criticalPoints.Add(ltestLine.LineElement.LineEquation(ppl[i].X));
            }

            // The line's previous critical points are replaced.
            ltestLine.CriticalPoints = criticalPoints;
        }
    }
}
