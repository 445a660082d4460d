/*
 * Builds the differential-harmonic characteristic chart and computes the timing values of its test
 * points. InitCursor creates the magnetic cursor and the magnetic check and search lines.
 * InitImpedanceViewCurveList then puts these on the chart along with the harmonic curve and its
 * bands, the idiff> and idiff>> lines, the slope, and the line items of every element in the shot,
 * check and search tables. AddShotTest builds a shot point and runs CalcShotPointValues, which
 * calls CalcTestPointTimes to pick a zone from where the point lies against the harmonic curve.
 * AddShotTest then stores the point in the shot table's object column, where the chart setup reads
 * it back. Every harmonic curve is requested with HarmonicIndex + 2, and MaxX is the x extent that
 * these curve calls may update by reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuareLia.DataManager;
using ZedGraph;
using LorroVan.Properties;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using System.Drawing;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController
    {
        /// <summary>
        /// Rebuilds the chart's curve list from scratch: the harmonic characteristic with its
        /// tolerance bands, the threshold and slope lines, the magnetic helpers, and then each
        /// stored shot, check and search element with its test points. It relies on InitCursor
        /// having already created the magnetic cursor and lines.
        /// </summary>
        public override void InitImpedanceViewCurveList()
        {
            base.InitImpedanceViewCurveList();

            // Both axes get the same zoom range.
            CharacteristicViewXAxisMin = Constants.IdiffBiasMinForZoom;
            CharacteristicViewXAxisMax = Constants.IdiffBiasMaxForZoom;
            CharacteristicViewYAxisMin = Constants.IdiffBiasMinForZoom;
            CharacteristicViewYAxisMax = Constants.IdiffBiasMaxForZoom;

            GraphCurveList = new CurveList();

            MainHarmonicLineItem = new LineItem("Harmonic");
            UpBandToleranceHarmonicLineItem = new LineItem("Upper Tolerance");
            LowBandToleranceHarmonicLineItem = new LineItem("Lower Tolerance");
            // A check line with zero position and values, drawn in dark gray without symbols; it
            // starts hidden along with the magnetic check and search lines.
            MagneticTempLine = new DifferentialHarmonicTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), new Complex(0, 0), 0, TestTypes.Check);
            MagneticTempLine.LineElement.LineItem.Color = Color.DarkGray;
            MagneticTempLine.LineElement.LineItem.Symbol.Type = SymbolType.None;
            MagneticTempLine.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            MagneticCheckLine.IsVisible = MagneticSearchLine.IsVisible = MagneticTempLine.IsVisible = false;
            // MaxX is reset and passed by reference, so GenerateHarmonicGraphics can set it to the
            // x extent of the harmonic curve. GenerateSystemGraphic below then draws the idiff
            // lines and slope out to that same extent.
            MaxX = 0;
            RioData.Differential.GenerateHarmonicGraphics(HarmonicIndex + 2, MainHarmonicLineItem, LowBandToleranceHarmonicLineItem, UpBandToleranceHarmonicLineItem, ref MaxX);

            // The legend text of both threshold lines shows the current idiff> and idiff>>
            // parameter values.
            IdiffGLineItem = new LineItem("idiff> : " + RioData.Differential.DiffBias.Diff.IDiffGParameter.Data.ToString());
            IdiffGGLineItem = new LineItem("idiff>> : " + RioData.Differential.DiffBias.Diff.IDiffGGParameter.Data.ToString());
            SlopeLineItem = new LineItem("Slope");
            AllPoints = new List<double>();
            UpdateAllPointAndCurve(false);
            RioData.Differential.GenerateSystemGraphic(IdiffGLineItem, IdiffGGLineItem, SlopeLineItem, MaxX);

            CharacteristicViewCurveListAddAndAntiAlias(IdiffGLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(IdiffGGLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MainHarmonicLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(LowBandToleranceHarmonicLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(UpBandToleranceHarmonicLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCursor.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticTempLine.LineElement.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCheckLine.LineElement.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticSearchLine.LineElement.LineItem);

            // The object column of each shot row holds the point element itself, stored by
            // AddShotTest, so the cast recovers it and its line item goes back on the chart.
            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
                for (int i = 0; i < DtblShot[faultType].Rows.Count; i++)
                {
                    var dc = (DifferentialHarmonicTestPointElement)DtblShot[faultType].Rows[i][Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(dc.LineItem);
                }
            // Check rows hold line elements: the line's own item is added, followed by the item of
            // every test point in each of its folks.
            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
                for (int i = 0; i < DtblCheck[faultType].Rows.Count; i++)
                {
                    var dc = (DifferentialHarmonicTestLineElement)DtblCheck[faultType].Rows[i][Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(dc.LineElement.LineItem);
                    dc
                        .TestFolks.ForEach(tfe => 
                        {
                            tfe.TestPointElements.ForEach(tpe => 
                            {
                                CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem);
                            });
                        });
                }

            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
                for (int i = 0; i < DtblSearch[faultType].Rows.Count; i++)
                {
                    var dc = (DifferentialHarmonicTestLineElement)DtblSearch[faultType].Rows[i][Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(dc.LineElement.LineItem);
                    dc.TestFolks.ForEach(tfe =>
                    {
                        tfe.TestPointElements.ForEach(tpe =>
                        {
                            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem);
                        });
                    });

                    // In a search line, a folk whose search passed has its last test point redrawn
                    // as a large triangle with a green border, turned by 90 minus the line angle
                    // (a 30 degree line gives 60). Because the last point is indexed directly, a
                    // passed folk needs at least one test point.
                    for (int ff = 0; ff < dc.TestFolks.Count; ff++)
                    {
                        for (int s = 0; s < dc.TestFolks[ff].TestPointElements.Count; s++)
                        {
                            CharacteristicViewCurveListAddAndAntiAlias(dc.TestFolks[ff].TestPointElements[s].LineItem);
                        }
                        if (dc.TestFolks[ff].SearchState == TestState.Passed)
                        {
                            dc.TestFolks[ff].TestPointElements[dc.TestFolks[ff].TestPointElements.Count - 1].LineItem.Symbol.Type = SymbolType.Triangle;
                            dc.TestFolks[ff].TestPointElements[dc.TestFolks[ff].TestPointElements.Count - 1].LineItem.Symbol.Angle = 90 - dc.LineElement.Angle;
                            dc.TestFolks[ff].TestPointElements[dc.TestFolks[ff].TestPointElements.Count - 1].LineItem.Symbol.Size = 50;
                            dc.TestFolks[ff].TestPointElements[dc.TestFolks[ff].TestPointElements.Count - 1].LineItem.Symbol.Border.Width = 3;
                            dc.TestFolks[ff].TestPointElements[dc.TestFolks[ff].TestPointElements.Count - 1].LineItem.Symbol.Border.Color = Color.Green;
                        }
                    }
                }
        }

        /// <summary>
        /// Default settings saved and loaded with the characteristic view: x from 0 to 22, y from 0
        /// to 2.3, and every zoom, snap, pan and zone option off. Tolerance, line angle, reaches,
        /// shots, check lines and search lines are shown, on a Cartesian rather than polar grid,
        /// with colors taken from Constants.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();
            CharacteristicViewData.ImpXmin = 0;
            CharacteristicViewData.ImpXmax = 22;
            CharacteristicViewData.ImpYmin = 0;
            CharacteristicViewData.ImpYmax = 2.3;
            CharacteristicViewData.ImpZoomMode = false;
            CharacteristicViewData.ImpSelected_tActPoint = false;
            CharacteristicViewData.ImpAll_tActPoint = false;
            CharacteristicViewData.ImpSelected_zActPoint = false;
            CharacteristicViewData.ImpAll_zActPoint = false;
            CharacteristicViewData.ImpSelected_Zone = false;
            CharacteristicViewData.ImpAll_Zone = false;
            CharacteristicViewData.ImpAll_ShowZoneNumber = false;
            CharacteristicViewData.ImpSnapToLine = false;
            CharacteristicViewData.ImpSnapToGrid = false;
            CharacteristicViewData.ImpOptimizeAll = false;
            CharacteristicViewData.ImpZoomDuringTest = false;
            CharacteristicViewData.ImpPanMode = false;
            CharacteristicViewData.ImpShow_Curve_Tolerance = true;
            CharacteristicViewData.ImpShow_Curve_LineAngle = true;
            CharacteristicViewData.ImpShow_Result_Reaches = true;
            CharacteristicViewData.ImpShow_Result_Shots = true;
            CharacteristicViewData.ImpShow_Tests_Shots = true;
            CharacteristicViewData.ImpShow_Tests_CheckLines = true;
            CharacteristicViewData.ImpShow_Tests_SearchLines = true;
            CharacteristicViewData.ImpShow_Grid_PolarGrid = false;
            CharacteristicViewData.ImpShow_Grid_CartesianGrid = true;
            CharacteristicViewData.ImpColor_BackGround = Color.White;
            CharacteristicViewData.ImpColor_Grid = Constants.GridColor;
            CharacteristicViewData.ImpColor_Tolerance = Constants.ToleranceColor;
            CharacteristicViewData.ImpColor_Characteristic_Tripping = Constants.TrippingColor;
            CharacteristicViewData.ImpColor_Characteristic_Starting = Constants.StartingColor;
            CharacteristicViewData.ImpColor_Characteristic_Extended = Constants.ExtendedColor;
            CharacteristicViewData.ImpColor_Characteristic_NonTripping = Constants.NonTrippingColor;
            CharacteristicViewData.Type = CharacteristicViewTypes.Differential; 
        }

        /// <summary>
        /// Creates the magnetic cursor and the magnetic check and search lines, which
        /// InitImpedanceViewCurveList later adds to the chart. SetFaultTypeOfOtherMagnetic keeps
        /// the two lines on the current fault type.
        /// </summary>
        protected override void InitCursor()
        {
            MagneticCursor = new DifferentialHarmonicTestPointElement(XRioData, HardwareData, GlobalSetting);
            MagneticCursor.Label = "Magnetic Cursor";
            MagneticCursor.LineItem = ZedGraphHelpers.NewLineItem("", new double[1], new double[1], Color.Magenta, ZedGraph.SymbolType.Plus, 12f, false);
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;
            // The cursor ends with this unnamed line item holding a single point at the origin,
            // since arrays of length one hold zeros.
            MagneticCursor.LineItem = new LineItem("");
            MagneticCursor.LineItem.Points = new PointPairList(new double[1], new double[1]);
            MagneticCursor.LineItem.Symbol = MagneticCursor.LineItem.Symbol;

            // Both magnetic lines are built with zero position and values and drawn in magenta
            // with small circles. Apart from the label, they differ only in the Check or Search
            // test type.
            MagneticCheckLine = new DifferentialHarmonicTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), 0, 0, 0, 0, TestTypes.Check);
            MagneticCheckLine.Label = "Magnetic CheckLine";
            MagneticCheckLine.LineElement.LineItem.Color = Color.Magenta;
            MagneticCheckLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCheckLine.LineElement.LineItem.Symbol.Size = 3;

            MagneticCheckLine.TestType = TestTypes.Check;

            MagneticSearchLine = new DifferentialHarmonicTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), 0, 0, 0, 0, TestTypes.Search);
            MagneticSearchLine.Label = "Magnetic SearchLine";
            MagneticSearchLine.LineElement.LineItem.Color = Color.Magenta;
            MagneticSearchLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticSearchLine.LineElement.LineItem.Symbol.Size = 3;

            MagneticSearchLine.TestType = TestTypes.Search;
        }

        /// <summary>
        /// Looks up the upper and lower harmonic tolerance bands for the current harmonic and
        /// passes them, with the test line, to FindBandAndCriticalPointsDifferential.
        /// </summary>
        public override void FindBandsAndCriticalPoints(BaseTestLineElement tle, List<PointPairList> pplBands)
        {
            var upperHarmonicBandPoints = RioData.Differential.GetHarmonicUperBandPoints(HarmonicIndex + 2, ref MaxX);
            var lowerHarmonicBandPoints = RioData.Differential.GetHarmonicLowerBandPoints(HarmonicIndex + 2, ref MaxX);
            FindBandAndCriticalPointsDifferential(tle, upperHarmonicBandPoints, lowerHarmonicBandPoints);
        }

        /// <summary>
        /// Gives the point a zone and the times for that zone from where it lies against the middle
        /// harmonic curve. For shots it also sets the output limits and the tolerance flag from the
        /// two band curves, and it always finishes in the base implementation.
        /// </summary>
        public override void CalcTestPointTimes(BaseTestPointElement tpe)
        {
            var tpedh = tpe as DifferentialHarmonicTestPointElement;
            // A local copy of MaxX is passed by reference, so the curve lookups here leave the
            // field unchanged.
            double maxX = MaxX;
            var pplMiddleHarmonicBond = RioData.Differential.GetHarmonicPoints(HarmonicIndex + 2, ref maxX);

            // Without a harmonic curve the point gets zone -1, and its times are set for that
            // zone.
            if (pplMiddleHarmonicBond == null || pplMiddleHarmonicBond.Count == 0)
            {
                tpe.ZoneIndex = -1;
                SetPointTimesByZoneIndex(tpe);
            }
            else
            {
                // A segment runs from the point toward (-IdiffbiasMax, IdiffbiasMax). If it meets
                // the harmonic curve the zone is -1; otherwise the point is zone 0 below IDiffGG
                // and zone 1 at or above it. With IDiffGG at 4, an uncrossed point at Y 2.5 is
                // zone 0 and one at Y 5 is zone 1.
                if (Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-Constants.IdiffbiasMax, Constants.IdiffbiasMax), pplMiddleHarmonicBond) == null)
                {
                    if (tpe.Position.Y < RioData.Differential.DiffBias.Diff.IDiffGG)
                    {
                        tpe.ZoneIndex = 0;
                    }
                    else
                    {
                        tpe.ZoneIndex = 1;
                    }
                }
                else
                {
                    tpe.ZoneIndex = -1;
                }
                SetPointTimesByZoneIndex(tpe);

                // Only shots get band-based limits. The flag starts at 0; when the same segment
                // meets the upper band but not the lower, the maximum output becomes 1e16 and the
                // minimum is chosen below.
                if (tpe.TestType == TestTypes.Shot)
                {
                    var upperCurve = RioData.Differential.GetHarmonicUperBandPoints(HarmonicIndex + 2, ref maxX);
                    var lowerCurve = RioData.Differential.GetHarmonicLowerBandPoints(HarmonicIndex + 2, ref maxX);
                    var upperCross = Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-Constants.IdiffbiasMax, Constants.IdiffbiasMax), upperCurve);
                    var lowerCross = Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-Constants.IdiffbiasMax, Constants.IdiffbiasMax), lowerCurve);
                    tpedh.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = 0;
                    if (upperCross != null && lowerCross == null)
                    {
                        tpe.OutputMaxDouble = 1e16;
                        // A vertical segment at the point's X is crossed with the middle curve. If
                        // the crossing's Y matches IDiffGG under precision argument 3, the minimum
                        // time is TMinGG and the flag 2; otherwise it is TMinG and the flag 1.
                        if (Mathematics.IsEqual(Mathematics.CalcCrossCurveWithPoint(new PointPair(tpe.Position.X, 0), new PointPair(tpe.Position.X, Constants.IdiffbiasMax), pplMiddleHarmonicBond).Y, RioData.Differential.DiffBias.Diff.IDiffGG, 3))
                        {
                            tpe.OutputMinDouble = RioData.Differential.TMinGG;
                            tpedh.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = 2;
                        }
                        else
                        {
                            tpe.OutputMinDouble = RioData.Differential.TMinG;
                            tpedh.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = 1;
                        }
                    }
                }
            }
            // Reached on every path, after the zone and any limits above are set.
            base.CalcTestPointTimes(tpe);
        }

        /// <summary>
        /// After the base copy, the harmonic measurement values and the read-only color of the
        /// nominal output are copied from the point to the magnetic cursor; the point must be a
        /// DifferentialHarmonicTestPointElement.
        /// </summary>
        public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            base.SetMagneticCursorExtraData(tpe);
            var tpedh = tpe as DifferentialHarmonicTestPointElement;
            MagneticCursor.Idiff.Value = tpedh.Idiff.Value;
            MagneticCursor.IxfIdiff.Value = tpedh.IxfIdiff.Value;
            MagneticCursor.IxfIdiffAngle.Value = tpedh.IxfIdiffAngle.Value;
            MagneticCursor.IxfIdiffPercent.Value = tpedh.IxfIdiffPercent.Value;
            MagneticCursor.OutputNom.ReadOnlyColor = tpe.OutputNom.ReadOnlyColor;
        }

        /// <summary>
        /// A search folk's deviations come from its last test point. Idiff is compared with the
        /// imaginary part of the nominal position, IxfIdiffPercent with the real part, and their
        /// Pythagorean length with the nominal magnitude; a percent of 3 and an Idiff of 4 give 5.
        /// </summary>
        protected override void CalcSearchFolkDev(TestFolkElement tfe)
        {
            // Any exception ends the calculation without being reported, so a failure in an
            // earlier call leaves the later deviations uncomputed.
            try
            {
                CalculateDev((tfe.TestPointElements.Last() as DifferentialHarmonicTestPointElement).Idiff.Value, ((Complex)tfe.NominalPosition).Imaginary, tfe.DevImaginary);
                CalculateDev((tfe.TestPointElements.Last() as DifferentialHarmonicTestPointElement).IxfIdiffPercent.Value, ((Complex)tfe.NominalPosition).Real, tfe.DevReal);
                CalculateDev(Math.Sqrt((tfe.TestPointElements.Last() as DifferentialHarmonicTestPointElement).IxfIdiffPercent.Value * (tfe.TestPointElements.Last() as DifferentialHarmonicTestPointElement).IxfIdiffPercent.Value + (tfe.TestPointElements.Last() as DifferentialHarmonicTestPointElement).Idiff.Value * (tfe.TestPointElements.Last() as DifferentialHarmonicTestPointElement).Idiff.Value), ((Complex)tfe.NominalPosition).Magnitude, tfe.DevMagnitude);
            }
            catch { }
        }

        /// <summary>
        /// After the base refresh, the check and search line items are refreshed as well.
        /// </summary>
        protected override void RefreshAllLineItem()
        {
            base.RefreshAllLineItem();
            RefreshCheckLineAndSearchLineItem();
        }

        /// <summary>
        /// Moves the magnetic check and search lines to the controller's current fault type; the
        /// magnetic cursor is not changed here.
        /// </summary>
        protected override void SetFaultTypeOfOtherMagnetic()
        {
            MagneticCheckLine.FaultType = FaultType;
            MagneticSearchLine.FaultType = FaultType;
        }

        /// <summary>
        /// Fills a shot point from a finished test. An error in the test or its info marks it
        /// Out_Of_Range with NaN times; otherwise its times are computed. It is then drawn as a
        /// 10-point circle and takes the test's Idiff and IxfIdiffPercent limits.
        /// </summary>
        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            var tpedh = tpe as DifferentialHarmonicTestPointElement;
            UpdateTest(test, tpedh);
            tpedh.State = test.HaveError || tpedh.TestInfo.HaveError ? TestState.Out_Of_Range : TestState.Not_Tested;

            if (tpedh.State == TestState.Out_Of_Range)
            {
                tpedh.OutputMinDouble = double.NaN;
                tpedh.OutputMaxDouble = double.NaN;
                tpedh.OutputNomDouble = double.NaN;
            }
            else
            {
                CalcTestPointTimes(tpedh);
            }
            tpedh.LineItem.Symbol.Type = SymbolType.Circle;
            tpedh.LineItem.Symbol.IsAntiAlias = true;
            tpedh.LineItem.Symbol.Size = 10f;
            // Out-of-range shots get a magenta border, all others gray.
            tpedh.LineItem.Symbol.Border.Color = tpedh.State == TestState.Out_Of_Range ? Color.Magenta : Color.Gray;
            tpedh.LineItem.Symbol.Border.Width = 2;
            tpedh.LineItem.Symbol.DoChangeSizeScale = false;
            tpedh.LineItem.Symbol = tpedh.LineItem.Symbol;
            // The limits come from the main fragment of the second frame, so the test needs at
            // least two frames.
            var frag = test.FrameList[1].FragMain;
            tpedh.Idiff.Min = frag.Idiff.Min;
            tpedh.Idiff.Max = frag.Idiff.Max;
            tpedh.IxfIdiffPercent.Min = frag.IxfIdiffPercent.Min;
            tpedh.IxfIdiffPercent.Max = frag.IxfIdiffPercent.Max;
        }

        /// <summary>
        /// Reset to an empty list each time InitImpedanceViewCurveList rebuilds the chart, just
        /// before UpdateAllPointAndCurve runs.
        /// </summary>
        public List<double> AllPoints { get; set; }

        /// <summary>
        /// Adds a new shot point at the given point's position to the chart and as a new row in the
        /// shot table for the fault type; the given point must be a
        /// DifferentialHarmonicTestPointElement.
        /// </summary>
        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            var tpedh = tpe as DifferentialHarmonicTestPointElement;
            var newTpe = new DifferentialHarmonicTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, tpe.TestType);
            // The new point's own angle and percent values are disposed and replaced by clones of
            // the given point's values before the shot values are computed.
            if(newTpe.IxfIdiffAngle != null)
                newTpe.IxfIdiffAngle.Dispose();
            newTpe.IxfIdiffAngle = tpedh.IxfIdiffAngle.Clone();
            if(newTpe.IxfIdiffPercent != null)
                newTpe.IxfIdiffPercent.Dispose();
            newTpe.IxfIdiffPercent = tpedh.IxfIdiffPercent.Clone();
            CalcShotPointValues(test, newTpe);
            // IxfIdiff becomes read-only once the shot values are computed.
            newTpe.IxfIdiff.ReadOnly = true;
            DataRow row = DtblShot[faultType].NewRow();
            // The image column shows notTested for a valid shot and outOfRange otherwise,
            // following the state set by CalcShotPointValues.
            row[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (newTpe.State == TestState.Not_Tested) ? Resources.notTested : Resources.outOfRange;
            row[Medium.MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = newTpe.StateContent;
            row[ShotTableColumnNames.colIdiff.ToString()] = newTpe.Idiff;
            row[ShotTableColumnNames.colIxfIdiff.ToString()] = newTpe.IxfIdiff;
            row[ShotTableColumnNames.colIxfIdiffPercent.ToString()] = newTpe.IxfIdiffPercent;
            row[ShotTableColumnNames.colIxfIdiffAngle.ToString()] = newTpe.IxfIdiffAngle;
            row[Medium.MutualShotTableColumns.colTNom.ToString()] = newTpe.OutputNom;
            row[Medium.MutualShotTableColumns.colTAct.ToString()] = newTpe.OutputAct;
            row[Medium.MutualShotTableColumns.colDev.ToString()] = newTpe.Dev;
            row[Medium.MutualShotTableColumns.colDev_Sec.ToString()] = newTpe.Dev_Sec;
            row[Medium.MutualShotTableColumns.colTMin.ToString()] = newTpe.OutputMin;
            row[Medium.MutualShotTableColumns.colTMax.ToString()] = newTpe.OutputMax;
            row[Medium.MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = newTpe.UserComment;
            // The element itself goes into the object column, where InitImpedanceViewCurveList
            // reads it back when the chart is rebuilt.
            row[Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = newTpe;

            CharacteristicViewCurveListAddAndAntiAlias(newTpe.LineItem);
            newTpe.LineItem.Symbol = newTpe.LineItem.Symbol;
            SetMagneticCursorExtraData(newTpe);
            // The row is added last, after the point is on the chart and the cursor has its
            // values.
            DtblShot[faultType].Rows.Add(row);
        }
    }
}
