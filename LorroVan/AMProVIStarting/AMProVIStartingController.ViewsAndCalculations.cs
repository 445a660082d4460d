/*
 * Builds and refreshes the characteristic graph for a voltage-current starting test, and works out
 * where test points and lines fall against its trip characteristic. InitCursor creates the
 * magnetic cursor, check line and search line. InitImpedanceViewCurveList needs those objects to
 * exist: it rebuilds the curve list from the LL and LN characteristic and band items, the magnetic
 * items and every shot, check and search element held in the per-fault-type tables.
 * UpdateGraphVisibility then picks what is shown from a fault type, a test type and the flags in
 * CharacteristicViewData. FindBandsAndCriticalPoints and CalcTestPointTimes compare test lines and
 * points with the characteristic and its bands, and CalcShotPointValues uses them to turn a
 * finished shot into outputs, symbol styling and new cursor ranges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using ZedGraph;

namespace LorroVan.AMProVIStarting {
    public partial class AMProVIStartingController : MediumController, IDisposable {

        /// <summary>
        /// Calls the base first, then sets both axes to the same zoom range and starts a fresh
        /// CurveList. Every item shown after this call must be added again below.
        /// </summary>
        public override void InitImpedanceViewCurveList() {
            base.InitImpedanceViewCurveList();
            CharacteristicViewXAxisMin = Constants.IdiffBiasMinForZoom;
            CharacteristicViewXAxisMax = Constants.IdiffBiasMaxForZoom;
            CharacteristicViewYAxisMin = Constants.IdiffBiasMinForZoom;
            CharacteristicViewYAxisMax = Constants.IdiffBiasMaxForZoom;
            // Replacing the list drops any curve from an earlier call that is not added again
            // here.
            GraphCurveList = new CurveList();

            MagneticTempLine = new VIStartingTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), new Complex(0, 0), 0, TestTypes.Check);
            MagneticTempLine.LineElement.LineItem.Symbol.Type = SymbolType.None;
            MagneticTempLine.LineElement.LineItem.Color = Color.DarkGray;
            // Gives the temporary line a new two-point, gray, symbol-less item, and the scale
            // setting on the next line acts on this new item.
            MagneticTempLine.LineElement.LineItem = new LineItem("", new double[2], new double[2], Color.DarkGray, SymbolType.None);
            MagneticTempLine.LineElement.LineItem.Symbol.DoChangeSizeScale = false;
            // All three magnetic lines start hidden. UpdateGraphVisibility shows them again for
            // the Check and Search test types.
            MagneticCheckLine.IsVisible = MagneticSearchLine.IsVisible = MagneticTempLine.IsVisible = false;

            MainCharacteristicLLLineItem = new LineItem("Operating Characteristic LL");
            MainCharacteristicLNLineItem = new LineItem("Operating Characteristic LN");
            UpBandToleranceLLLineItem = new LineItem("Upper Tolerance LL");
            LowBandToleranceLLLineItem = new LineItem("Lower Tolerance LL");
            UpBandToleranceLNLineItem = new LineItem("Upper Tolerance LN");
            LowBandToleranceLNLineItem = new LineItem("Lower Tolerance LN");

            // Fills the six characteristic and band items for both loop types and updates MaxX
            // through the ref argument. The lower bands are passed before the upper ones.
            RioData.VIStarting.GenerateTripCharGraphics(MainCharacteristicLLLineItem, MainCharacteristicLNLineItem,
                                                           LowBandToleranceLLLineItem, LowBandToleranceLNLineItem,
                                                           UpBandToleranceLLLineItem, UpBandToleranceLNLineItem, ref MaxX);
            // Starts AllPoints as a new empty list on every rebuild.
            AllPoints = new List<double>();

            CharacteristicViewCurveListAddAndAntiAlias(MainCharacteristicLLLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MainCharacteristicLNLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(LowBandToleranceLLLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(UpBandToleranceLLLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(LowBandToleranceLNLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(UpBandToleranceLNLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCursor.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticTempLine.LineElement.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCheckLine.LineElement.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticSearchLine.LineElement.LineItem);

            // Each row keeps its graphic element in the colObject column. The explicit cast throws
            // InvalidCastException if that cell holds another type, and a null cell fails on the
            // LineItem access.
            for (int faultType = 0; faultType < FaultTypeCount; faultType++) {
                for (int index = 0; index < DtblShot[faultType].Rows.Count; index++) {
                    var tpe =
                        (VIStartingTestPointElement)
                        DtblShot[faultType].Rows[index][
                            MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem);
                }
            }
            // A check line adds its own line item and the point item of every point in each of its
            // folks.
            for (int faultType = 0; faultType < FaultTypeCount; faultType++) {
                for (int index = 0; index < DtblCheck[faultType].Rows.Count; index++) {
                    var tle =
                        (VIStartingTestLineElement)
                        DtblCheck[faultType].Rows[index][
                            MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(tle.LineElement.LineItem);
                    tle.TestFolks.ForEach(tfe => tfe.TestPointElements.ForEach(tpe => CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem)));
                }
            }
            for (int faultType = 0; faultType < FaultTypeCount; faultType++) {
                for (int index = 0; index < DtblSearch[faultType].Rows.Count; index++) {
                    var tle =
                        (VIStartingTestLineElement)
                        DtblSearch[faultType].Rows[index][
                            MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(tle.LineElement.LineItem);
                    for (int indexi = 0; indexi < tle.TestFolks.Count; indexi++) {
                        for (int indexj = 0; indexj < tle.TestFolks[indexi].TestPointElements.Count; indexj++) {
                            CharacteristicViewCurveListAddAndAntiAlias(
                                tle.TestFolks[indexi].TestPointElements[indexj].LineItem);
                        }
                        // A search line that has passed marks its last point as the reach. This
                        // assumes TestPointElements is not empty.
                        if (tle.TestFolks[indexi].SearchState == TestState.Passed) {
                            tle.TestFolks[indexi].TestPointElements[tle.TestFolks[indexi].TestPointElements.Count - 1].LineItem.Symbol.Type = SymbolType.Star;
                            // Turns the star by 90 minus the line angle, so a line at 30 gives a
                            // star angle of 60. The large size and thick green border make the
                            // reach stand out from the shot points.
                            tle.TestFolks[indexi].TestPointElements[tle.TestFolks[indexi].TestPointElements.Count - 1].LineItem.Symbol.Angle = 90 - tle.LineElement.Angle;
                            tle.TestFolks[indexi].TestPointElements[tle.TestFolks[indexi].TestPointElements.Count - 1].LineItem.Symbol.Size = 50;
                            tle.TestFolks[indexi].TestPointElements[tle.TestFolks[indexi].TestPointElements.Count - 1].LineItem.Symbol.Border.Width = 3;
                            tle.TestFolks[indexi].TestPointElements[tle.TestFolks[indexi].TestPointElements.Count - 1].LineItem.Symbol.Border.Color = Color.Green;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any earlier view settings with defaults. The axes run from 0 to 2 on X and 0 to
        /// 110 on Y, and every interactive mode is off. Tolerance bands, line angles, reaches,
        /// shots, check lines and search lines are all shown, on a cartesian grid only. The colors
        /// come from Constants.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad() {
            CharacteristicViewData = new CharacteristicViewExtraData();
            CharacteristicViewData.ImpXmin = 0;
            CharacteristicViewData.ImpXmax = 2;
            CharacteristicViewData.ImpYmin = 0;
            CharacteristicViewData.ImpYmax = 110;

            CharacteristicViewData.ImpZoomMode = false;
            CharacteristicViewData.ImpSelected_tActPoint = false;
            CharacteristicViewData.ImpAll_tActPoint = false;
            CharacteristicViewData.ImpSelected_zActPoint = false;
            CharacteristicViewData.ImpAll_zActPoint = false;
            CharacteristicViewData.ImpSelected_Zone = false;
            CharacteristicViewData.ImpAll_Zone = false;
            CharacteristicViewData.ImpAll_ShowZoneNumber = false;
            CharacteristicViewData.ImpRowNumber = false;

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

            CharacteristicViewData.Type = CharacteristicViewTypes.Other;
        }

        /// <summary>
        /// Hides the error display on the amplitude, real and imaginary fault-impedance fields of
        /// the main fragment in the second frame, so FrameList needs at least two entries.
        /// </summary>
        protected override void ShowErrorSetting() {
            var frgm = TestNear.FrameList[1].FragMain;
            frgm.ZFault_Amplitude.ShowError = false;
            frgm.ZFault_Real.ShowError = false;
            frgm.ZFault_Image.ShowError = false;
        }

        /// <summary>
        /// A faultTypeVisibility of -1 shows both the LL and LN characteristic sets. No table index
        /// equals -1, so the same value hides every shot, check and search element. A test type
        /// other than Shot, Check or Search leaves the graph unchanged, because neither switch has
        /// a case for it.
        /// </summary>
        public override void UpdateGraphVisibility(int faultTypeVisibility, TestTypes testType) {
            var ft = (FaultTypesx)faultTypeVisibility;
            switch (testType) {
                case TestTypes.Shot:
                case TestTypes.Check:
                case TestTypes.Search:
                    // The LL characteristic and its bands are shown for the phase-phase fault
                    // types. The LN set is shown for the phase-earth ones. The visibility rules for
                    // each set must be kept in step with the other set.
                    MainCharacteristicLLLineItem.IsVisible =
                        faultTypeVisibility == -1 ||
                        ft == FaultTypesx.L1L2 || ft == FaultTypesx.L2L3 || ft == FaultTypesx.L3L1 || ft == FaultTypesx.L1L2L3;
                    // The bands also need ImpShow_Curve_Tolerance, while the main curves depend on
                    // the fault type alone.
                    UpBandToleranceLLLineItem.IsVisible = (faultTypeVisibility == -1
                            ||
                            ft == FaultTypesx.L1L2 || ft == FaultTypesx.L2L3 || ft == FaultTypesx.L3L1 ||
                            ft == FaultTypesx.L1L2L3) && CharacteristicViewData.ImpShow_Curve_Tolerance;
                    LowBandToleranceLLLineItem.IsVisible = (faultTypeVisibility == -1
                        ||
                        ft == FaultTypesx.L1L2 || ft == FaultTypesx.L2L3 || ft == FaultTypesx.L3L1 ||
                        ft == FaultTypesx.L1L2L3) && CharacteristicViewData.ImpShow_Curve_Tolerance;

                    MainCharacteristicLNLineItem.IsVisible =
                       faultTypeVisibility == -1 ||
                       ft == FaultTypesx.L1E || ft == FaultTypesx.L2E || ft == FaultTypesx.L3E;
                    UpBandToleranceLNLineItem.IsVisible = (faultTypeVisibility == -1
                           ||
                           ft == FaultTypesx.L1E || ft == FaultTypesx.L2E || ft == FaultTypesx.L3E) &&
                           CharacteristicViewData.ImpShow_Curve_Tolerance;
                    LowBandToleranceLNLineItem.IsVisible = (faultTypeVisibility == -1
                       ||
                       ft == FaultTypesx.L1E || ft == FaultTypesx.L2E || ft == FaultTypesx.L3E) &&
                       CharacteristicViewData.ImpShow_Curve_Tolerance;

                    // The band colors are set again on every call, so a change to
                    // ImpColor_Tolerance shows without rebuilding the curve list.
                    UpBandToleranceLLLineItem.Line.Color = UpBandToleranceLNLineItem.Line.Color = CharacteristicViewData.ImpColor_Tolerance;
                    LowBandToleranceLLLineItem.Line.Color = LowBandToleranceLNLineItem.Line.Color = CharacteristicViewData.ImpColor_Tolerance;

                    // The table index is compared with the same integer that is cast to
                    // FaultTypesx above. An element is shown only in the table of the selected
                    // fault type, only when its table matches the test type, and only when the
                    // matching ImpShow_Tests flag is set.
                    for (int indexfaulttype = 0; indexfaulttype < FaultTypeCount; indexfaulttype++) {
                        // The as-cast gives null for any other element type, and the IsVisible
                        // write then throws.
                        for (int index = 0; index < DtblShot[indexfaulttype].Rows.Count; index++) {
                            (DtblShot[indexfaulttype].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement)
                                .IsVisible = faultTypeVisibility == indexfaulttype &&
                                (testType == TestTypes.Shot) &&
                                CharacteristicViewData.ImpShow_Tests_Shots;
                        }
                        for (int index = 0; index < DtblCheck[indexfaulttype].Rows.Count; index++) {
                            (DtblCheck[indexfaulttype].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement)
                                .IsVisible = faultTypeVisibility == indexfaulttype &&
                                (testType == TestTypes.Check) &&
                                CharacteristicViewData.ImpShow_Tests_CheckLines;
                        }
                        for (int index = 0; index < DtblSearch[indexfaulttype].Rows.Count; index++) {
                            // Search lines go through BaseTestLineElement so that their folks can
                            // be reached below.
                            var tle = DtblSearch[indexfaulttype].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                            tle.IsVisible = faultTypeVisibility == indexfaulttype &&
                                (testType == TestTypes.Search) &&
                                CharacteristicViewData.ImpShow_Tests_SearchLines;
                            // Point visibility is only updated for visible search lines. The
                            // points of a hidden line keep whatever visibility they had before.
                            if (tle.IsVisible) {
                                for (int indexfolks = 0; indexfolks < tle.TestFolks.Count; indexfolks++) {
                                    // When the line's State is Passed, the last point of each folk
                                    // is left out here and handled as the reach below. For
                                    // example, five points give shots at indices 0 to 3 and the
                                    // reach at 4. Shot points need ImpShow_Result_Shots, and in
                                    // report mode they also need ShowShotPointInSearch.
                                    for (int indexPoint = 0; indexPoint < tle.TestFolks[indexfolks].TestPointElements.Count - ((tle.State == TestState.Passed) ? 1 : 0); indexPoint++) {
                                            tle.TestFolks[indexfolks].TestPointElements[indexPoint].IsVisible =
                                                CharacteristicViewData.ImpShow_Result_Shots &&
                                                ((!ForReport) || (ReportSettings.ReportForm.ShowShotPointInSearch));

                                    }
                                    if (tle.State == TestState.Passed) {
                                        // A passed folk must have at least one point, or the index
                                        // Count - 1 is out of range.
                                        tle.TestFolks[indexfolks].TestPointElements[tle.TestFolks[indexfolks].TestPointElements.Count - 1].IsVisible = CharacteristicViewData.ImpShow_Result_Reaches
                                                                                                                                         && testType == TestTypes.Search;
                                    }
                                }
                            }
                        }
                    }

                    break;
            }

            // Outside report mode the cursor is shown for all three test types. The check line
            // appears only for Check, the search line only for Search, and the temporary line and
            // line dragging for Check and Search. In report mode every magnetic item is hidden.
            switch (testType) {
                case TestTypes.Shot:
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = false;
                    MagneticSearchLine.IsVisible = false;
                    MagneticTempLine.IsVisible = false;
                    CanDrawDragLine = false;
                    break;
                case TestTypes.Check:
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = !ForReport;
                    MagneticSearchLine.IsVisible = false;
                    MagneticTempLine.IsVisible = !ForReport;
                    CanDrawDragLine = true;
                    break;
                case TestTypes.Search:
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = false;
                    MagneticSearchLine.IsVisible = !ForReport;
                    MagneticTempLine.IsVisible = !ForReport;
                    CanDrawDragLine = true;
                    break;
            }
        }

        protected override void SetMinMaxOfContet() {
            // Both limits come from the main fragment of the second frame. A current limit of 10
            // gives a cursor current range of -10 to 10.
            var imax = TestNear.FrameList[1].FragMain.Imax;
            var vmax = TestNear.FrameList[1].FragMain.Vmax;
            // For any fault type other than the phase-earth ones, the voltage limit is
            // scaled by sqrt(3). For example, a vmax of 100 becomes about 173.2. The cursor range
            // is symmetric about zero on both axes.
            if (((FaultTypesx)(MagneticCursor.FaultType)) != FaultTypesx.L1E
                &&
                ((FaultTypesx)(MagneticCursor.FaultType)) != FaultTypesx.L2E
                &&
                ((FaultTypesx)(MagneticCursor.FaultType)) != FaultTypesx.L3E) {
                vmax *= Constants.Sqrt3;
            }
            MagneticCursor.Voltage.Min = -vmax;
            MagneticCursor.Voltage.Max = vmax;
            MagneticCursor.Current.Min = -imax;
            MagneticCursor.Current.Max = imax;
            // The base method runs after the cursor voltage and current ranges have been set.
            base.SetMinMaxOfContet();
        }
        /// <summary>
        /// Creates the one-point magenta plus cursor, without which InitImpedanceViewCurveList and
        /// SetMinMaxOfContet cannot run. It also creates two magenta lines with small circle
        /// symbols.
        /// </summary>
        protected override void InitCursor() {
            MagneticCursor = new VIStartingTestPointElement(XRioData, HardwareData, GlobalSetting);
            MagneticCursor.Label = "Magnetic Cursor";
            MagneticCursor.LineItem = ZedGraphHelpers.NewLineItem("", new double[1], new double[1], Color.Magenta, SymbolType.Plus, 12, false);
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;

            MagneticCheckLine = new VIStartingTestLineElement(XRioData, HardwareData, GlobalSetting, new PointPair(0, 0), 0, 0, 0, 0, TestTypes.Check);
            MagneticCheckLine.Label = "Magnetic CheckLine";
            MagneticCheckLine.LineElement.LineItem.Color = Color.Magenta;
            MagneticCheckLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCheckLine.LineElement.LineItem.Symbol.Size = 3;
            MagneticCheckLine.TestType = TestTypes.Check;

            // The search line is built with the Check test type like the check line, and its
            // TestType is switched to Search afterwards.
            MagneticSearchLine = new VIStartingTestLineElement(XRioData, HardwareData, GlobalSetting, new PointPair(0, 0), 0, 0, 0, 0, TestTypes.Check);
            MagneticSearchLine.Label = "Magnetic SearchLine";
            MagneticSearchLine.LineElement.LineItem.Color = Color.Magenta;
            MagneticSearchLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticSearchLine.LineElement.LineItem.Symbol.Size = 3;
            MagneticSearchLine.TestType = TestTypes.Search;
        }

        /// <summary>
        /// Left empty, so this controller changes no binary outputs through this override.
        /// </summary>
        public override void UpdateBinaryOutput() {
        }

        /// <summary>
        /// Left empty, so this controller changes no analog outputs through this override.
        /// </summary>
        public override void UpdateAnalogOutput() {
        }

        /// <summary>
        /// Lists the controller's own links, under the "Room setting / " prefix, before those of
        /// TestNear.
        /// </summary>
        protected override List<LinkToXRioReport> GetLinkRefrences() {
            var retLink = new List<LinkToXRioReport>();
            retLink.AddRange(Utilities.LinkToXRioReport(this, "Room setting / ", null));
            retLink.AddRange(TestNear.GetLinkRefrences());
            return retLink;
        }

        /// <summary>
        /// Clears the line's critical points. It then intersects the test line, taken from its
        /// start and end points, with each consecutive segment of the upper band and then of the
        /// lower band. A band of four points gives three segments to check. Non-null crossings are
        /// appended, so upper-band crossings always come before lower-band ones. If either band is
        /// null, the list stays empty.
        /// </summary>
        public override void FindBandsAndCriticalPoints(BaseTestLineElement tle, List<PointPairList> pplBands) {
            var upperBand = RioData.VIStarting.GetTripCharacteristicUperBandPoints(tle.FaultType);
            var lowerBand = RioData.VIStarting.GetTripCharacteristicLowerBandPoints(tle.FaultType);
            tle.CriticalPoints.Clear();
            double x1 = tle.LineElement.StartPoint.X;
            double x2 = tle.LineElement.EndPoint.X;
            double y1 = tle.LineElement.StartPoint.Y;
            double y2 = tle.LineElement.EndPoint.Y;
            if (upperBand != null && lowerBand != null) {
                for (int j = 0; j < upperBand.Count - 1; j++) {
                    var pp = Mathematics.CroosTwoLineWith4Points(x1, y1, x2, y2,
                                                                upperBand[j].X, upperBand[j].Y,
                                                                upperBand[j + 1].X, upperBand[j + 1].Y, 3);
                    if (pp != null) {
                        tle.CriticalPoints.Add(pp);
                    }
                }
                for (int j = 0; j < lowerBand.Count - 1; j++) {
                    var pp = Mathematics.CroosTwoLineWith4Points(x1, y1, x2, y2,
                                                                 lowerBand[j].X, lowerBand[j].Y,
                                                                 lowerBand[j + 1].X, lowerBand[j + 1].Y, 3);
                    if (pp != null) {
                        tle.CriticalPoints.Add(pp);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the zone index before the base computes times. With no characteristic the index
        /// is -1. Otherwise it is 0 when CalcCrossCurveWithPoint finds no crossing for the point's
        /// position and 1 when it finds one. SetPointTimesByZoneIndex and the base call run in
        /// every case.
        /// </summary>
        public override void CalcTestPointTimes(BaseTestPointElement tpe) {
            var tripCharacterristic = RioData.VIStarting.GetTripCharacteristicPoints(tpe.FaultType);
            if (tripCharacterristic == null) {
                tpe.ZoneIndex = -1;
                SetPointTimesByZoneIndex(tpe);
            } else {
                if (Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-1, 1000), tripCharacterristic) == null) {
                    tpe.ZoneIndex = 0;
                } else {
                    tpe.ZoneIndex = 1;
                }
                SetPointTimesByZoneIndex(tpe);
                // For a shot that crosses the upper band but not the lower band, the outputs
                // become 0 and 1e16. These writes come after SetPointTimesByZoneIndex, so they
                // replace anything it stored in those two outputs.
                if (tpe.TestType == TestTypes.Shot) {
                    var upperBand = RioData.VIStarting.GetTripCharacteristicUperBandPoints(tpe.FaultType);
                    var lowerBand = RioData.VIStarting.GetTripCharacteristicLowerBandPoints(tpe.FaultType);
                    var ppUpper = Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-Constants.IdiffbiasMax, Constants.IdiffbiasMax), upperBand);
                    var ppLower = Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-Constants.IdiffbiasMax, Constants.IdiffbiasMax), lowerBand);
                    if (ppUpper != null && ppLower == null) {
                        tpe.OutputMinDouble = 0;
                        tpe.OutputMaxDouble = 1e16;
                    }
                }
            }

            base.CalcTestPointTimes(tpe);
        }

        /// <summary>
        /// Reports a zone with a shape for every fault type.
        /// </summary>
        protected override bool HaveZoneWithShape(int faultType) {
            return true;
        }

        /// <summary>
        /// Reports a zone for every fault type.
        /// </summary>
        protected override bool HaveZone(int faultType) {
            return true;
        }

        /// <summary>
        /// Refreshes the base items first, then the check and search line items.
        /// </summary>
        protected override void RefreshAllLineItem() {
            base.RefreshAllLineItem();
            RefreshCheckLineAndSearchLineItem();
        }

        /// <summary>
        /// Copies the controller's fault type to the check and search lines. The cursor is not
        /// changed here.
        /// </summary>
        protected override void SetFaultTypeOfOtherMagnetic() {
            MagneticCheckLine.FaultType = FaultType;
            MagneticSearchLine.FaultType = FaultType;
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void OnRioChangeWhenTestIsClear() {
            base.OnRioChangeWhenTestIsClear();
        }

        /// <summary>
        /// Updates the test data and then marks the point Failed if the test or its test info
        /// reports an error. Otherwise the point gets the default TestState value. A failed shot
        /// gets NaN for all three outputs and skips the zone calculation. Any other shot goes
        /// through CalcTestPointTimes.
        /// </summary>
        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe) {
            var vitpe = tpe as VIStartingTestPointElement;
            UpdateTest(test, vitpe);
            vitpe.State = (test.HaveError || vitpe.TestInfo.HaveError) ? TestState.Failed : default(TestState);
            if (vitpe.State == TestState.Failed) {
                vitpe.OutputMinDouble = Double.NaN;
                vitpe.OutputMaxDouble = Double.NaN;
                vitpe.OutputNomDouble = Double.NaN;
            } else {
                CalcTestPointTimes(vitpe);
            }
            // The circle styling is applied whether or not the shot failed, and it does not scale
            // with the graph.
            vitpe.LineItem.Symbol.Type = SymbolType.Circle;
            vitpe.LineItem.Symbol.IsAntiAlias = true;
            vitpe.LineItem.Symbol.Size = 10;
            // A magenta border marks a failed shot and a gray border marks the rest.
            vitpe.LineItem.Symbol.Border.Color = vitpe.State == TestState.Failed ? Color.Magenta : Color.Gray;
            vitpe.LineItem.Symbol.Border.Width = 2;
            vitpe.LineItem.Symbol.DoChangeSizeScale = false;
            // Recomputes the cursor ranges from the frame limits and the cursor's current fault
            // type.
            SetMinMaxOfContet();
        }
    }
}
