/*
 * Drives a differential-relay test room: on load and Rio setup it marks the characteristic view
 * and the room's Rio data as Differential, and it decides which characteristic curves, tolerance
 * bands and stored test elements show for the selected fault type and test type. It also places
 * search-folk midpoints, finds where a test line crosses the tolerance bands, and sorts shot times
 * into two time windows before the state is computed. The harmonic curves declared here and the
 * characteristic curves of the base are cleared and released together in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ZedGraph;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using QuareLia.Extra;

using LorroVan.Medium;

namespace LorroVan.AMProDifferential
{
    public class AMProDifferentialController : MediumController, IDisposable
    {
        #region Data Members(<Summery>)
        /// <summary>
        /// Curves of the harmonic-restraint characteristic (harmonic room), filled by
        /// Rio Differential.GenerateHarmonicGraphics: the characteristic and its lower and upper
        /// tolerance bands. MaxX and the other characteristic curves are the MasterController's.
        /// </summary>
        public LineItem MainHarmonicLineItem { get; set; }
        public LineItem UpBandToleranceHarmonicLineItem { get; set; }
        public LineItem LowBandToleranceHarmonicLineItem { get; set; }
        #endregion Data Members

        #region Constructor & Destructor(<Summery>)

        /// <summary>
        /// Both arguments go straight to the base constructor, so a null switch and the Normal type
        /// are the defaults when nothing is passed.
        /// </summary>
        public AMProDifferentialController(VccArgumentSwitch vccSwitch = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal)
            : base(vccSwitch, initialControllerType)
        {
        }

        ~AMProDifferentialController()
        {
        }

        #endregion  Constructor & Destructor

        #region Initializing & Loading(<Summery>)

        /// <summary>
        /// The view type and the ignore characteristic are set up before base.AfterLoad runs, so
        /// the base load already finds the Differential type in place.
        /// </summary>
        public override void AfterLoad(bool forReport)
        {
            CharacteristicViewData.Type = CharacteristicViewTypes.Differential;
            LoadIgnoreCharacteristic();
            base.AfterLoad(forReport);
        }

        /// <summary>
        /// The base initialisation runs first; only then is the room's Rio type set to
        /// Differential, and the blocks are ordered after that type is set.
        /// </summary>
        protected override void InitRioObjects(NewArgumentParameters newArgument)
        {
            base.InitRioObjects(newArgument);
            RioData.RoomRioType = RioTypes.Differential;
            RioData.OrderBlocks();
        }

        #endregion  Initializing & Loading

        #region Getting(<Summery>)

        /// <summary>
        /// Turns off error display for the differential current, bias current and percentage values
        /// in the main fragment of frame index 1, which is the second frame.
        /// </summary>
        protected override void ShowErrorSetting()
        {
            _BaseFrag bf = TestNear.FrameList[1].FragMain;
            bf.Idiff.ShowError = false;
            bf.IBias.ShowError = false;
            bf.IxfIdiffPercent.ShowError = false;
        }
        #endregion  Getting

        #region Updating(<Summery>)

        #region On Display

        /// <summary>
        /// faultTypeVisibility is either -1, meaning all fault types, or a fault type index that is
        /// also cast to FaultTypesx; test elements below are shown only when their table index
        /// equals it.
        /// </summary>
        public override void UpdateGraphVisibility(Int32 faultTypeVisibility, TestTypes testType)
        {
            FaultTypesx fcf = (FaultTypesx)faultTypeVisibility;

            // The first part runs only for Stability or for test types ordered at or before Search
            // in the enum, so it depends on that declaration order.
            if (testType <= TestTypes.Search || testType == TestTypes.Stability)
            {
                if (Type == ControllerRoomTypes.DifferentialNormal)
                {
                    // Phase-to-phase fault types show the LL characteristic and phase-to-earth
                    // types show the LN one; -1 shows both.
                    MainCharacteristicLLLineItem.IsVisible = faultTypeVisibility == -1 || fcf == FaultTypesx.L1L2L3 || fcf == FaultTypesx.L1L2 || fcf == FaultTypesx.L2L3 || fcf == FaultTypesx.L3L1;
                    MainCharacteristicLNLineItem.IsVisible = faultTypeVisibility == -1 || fcf == FaultTypesx.L1E || fcf == FaultTypesx.L2E || fcf == FaultTypesx.L3E;
                    // Unlike the main curves, the red LN items are hidden when faultTypeVisibility
                    // is -1, because only the three earth fault types make them visible.
                    for (int m = 0; m < MainCharacteristicLNListRedLineItemList.Count; m++)
                    {
                        this.MainCharacteristicLNListRedLineItemList[m].IsVisible = fcf == FaultTypesx.L1E || fcf == FaultTypesx.L2E || fcf == FaultTypesx.L3E;
                    }
                    // A value of -1 shows all four tolerance bands even when
                    // ImpShow_Curve_Tolerance is off; for a single fault type, the band also needs
                    // that flag.
                    UpBandToleranceLLLineItem.IsVisible = faultTypeVisibility == -1 || ((fcf == FaultTypesx.L1L2L3 || fcf == FaultTypesx.L1L2 || fcf == FaultTypesx.L2L3 || fcf == FaultTypesx.L3L1) && CharacteristicViewData.ImpShow_Curve_Tolerance);
                    LowBandToleranceLLLineItem.IsVisible = faultTypeVisibility == -1 || ((fcf == FaultTypesx.L1L2L3 || fcf == FaultTypesx.L1L2 || fcf == FaultTypesx.L2L3 || fcf == FaultTypesx.L3L1) && CharacteristicViewData.ImpShow_Curve_Tolerance);
                    UpBandToleranceLNLineItem.IsVisible = faultTypeVisibility == -1 || ((fcf == FaultTypesx.L1E || fcf == FaultTypesx.L2E || fcf == FaultTypesx.L3E) && CharacteristicViewData.ImpShow_Curve_Tolerance);
                    LowBandToleranceLNLineItem.IsVisible = faultTypeVisibility == -1 || ((fcf == FaultTypesx.L1E || fcf == FaultTypesx.L2E || fcf == FaultTypesx.L3E) && CharacteristicViewData.ImpShow_Curve_Tolerance);
                    UpBandToleranceLLLineItem.Line.Color = UpBandToleranceLNLineItem.Line.Color = CharacteristicViewData.ImpColor_Tolerance;
                    LowBandToleranceLLLineItem.Line.Color = LowBandToleranceLNLineItem.Line.Color = CharacteristicViewData.ImpColor_Tolerance;
                }

                // Since i never equals -1, choosing all fault types hides every shot, check,
                // search and stability element.
                for (Int32 i = 0; i < FaultTypeCount; i++)
                {
                    for (Int32 j = 0; j < DtblShot[i].Rows.Count; j++)
                        ((BaseTestPointElement)DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).IsVisible = faultTypeVisibility == i && testType == TestTypes.Shot && CharacteristicViewData.ImpShow_Tests_Shots;

                    for (Int32 j = 0; j < DtblCheck[i].Rows.Count; j++)
                        ((BaseTestLineElement)DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).IsVisible = faultTypeVisibility == i && testType == TestTypes.Check && CharacteristicViewData.ImpShow_Tests_CheckLines;

                    for (Int32 j = 0; j < DtblSearch[i].Rows.Count; j++)
                    {
                        BaseTestLineElement tle = ((BaseTestLineElement)DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);
                        tle.IsVisible = faultTypeVisibility == i && testType == TestTypes.Search && CharacteristicViewData.ImpShow_Tests_SearchLines;
                        // Within a visible search line, every point of each folk is a shot point
                        // except the last point of a Passed line, which is the reach point; with
                        // five points passed, indices 0 to 3 use the shot setting and index 4 the
                        // reach setting.
                        if (tle.IsVisible)
                            for (int tf = 0; tf < tle.TestFolks.Count; tf++)
                            {
                                // In report mode the shot points also need ShowShotPointInSearch
                                // from the report form.
                                for (int tp = 0; tp < tle.TestFolks[tf].TestPointElements.Count - (tle.State == TestState.Passed ? 1 : 0); tp++)
                                    tle.TestFolks[tf].TestPointElements[tp].IsVisible = CharacteristicViewData.ImpShow_Result_Shots && (!ForReport || ReportSettings.ReportForm.ShowShotPointInSearch);
                                if (tle.State == TestState.Passed)
                                    tle.TestFolks[tf].TestPointElements[tle.TestFolks[tf].TestPointElements.Count - 1].IsVisible = CharacteristicViewData.ImpShow_Result_Reaches && testType == TestTypes.Search;
                            }
                    }

                    // Stability tables are read only for the DifferentialNormal room type, which
                    // is also the only type with a MagneticStability item.
                    if (Type == ControllerRoomTypes.DifferentialNormal)
                        for (Int32 j = 0; j < DtblStability[i].Rows.Count; j++)
                            ((BaseTestPointElement)DtblStability[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).IsVisible = faultTypeVisibility == i && testType == TestTypes.Stability;
                }
            }

            // Interactive items follow !ForReport, so reports hide them; the Check temp line is
            // set true in every mode, and any other test type leaves all of them unchanged.
            switch (testType)
            {
                case TestTypes.Shot:
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = false;
                    MagneticSearchLine.IsVisible = false;
                    MagneticTempLine.IsVisible = false;
                    if (Type == ControllerRoomTypes.DifferentialNormal)
                    {
                        MagneticStability.IsVisible = false;
                    }
                    CanDrawDragLine = false;
                    break;

                case TestTypes.Check:
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = !ForReport;
                    MagneticSearchLine.IsVisible = false;
                    MagneticTempLine.IsVisible = true;
                    if (Type == ControllerRoomTypes.DifferentialNormal)
                    {
                        MagneticStability.IsVisible = false;
                    }
                    CanDrawDragLine = true;
                    break;

                case TestTypes.Search:
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = false;
                    MagneticSearchLine.IsVisible = !ForReport;
                    MagneticTempLine.IsVisible = !ForReport;
                    if (Type == ControllerRoomTypes.DifferentialNormal)
                    {
                        MagneticStability.IsVisible = false;
                    }
                    CanDrawDragLine = true;
                    break;

                case TestTypes.Stability:
                    MagneticCursor.IsVisible = false;
                    MagneticCheckLine.IsVisible = false;
                    MagneticSearchLine.IsVisible = false;
                    MagneticTempLine.IsVisible = false;
                    if (Type == ControllerRoomTypes.DifferentialNormal)
                    {
                        MagneticStability.IsVisible = !ForReport;
                    }
                    CanDrawDragLine = false;
                    break;

                default: break;
            }
        }

        protected override void SetMinMaxOfContet()
        {
            base.SetMinMaxOfContet();
        }
        #endregion  On Display

        #region Settings & Updating

        /// <summary>
        /// Binary output updating does nothing for this controller.
        /// </summary>
        public override void UpdateBinaryOutput()
        {
        }
        /// <summary>
        /// Analog output updating does nothing for this controller.
        /// </summary>
        public override void UpdateAnalogOutput()
        {
        }

        #endregion  Settings & Updating

        #region Exporting

        /// <summary>
        /// The room-setting links come first, under the "Room setting / " prefix, and the test
        /// links from TestNear follow them.
        /// </summary>
        protected override List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> linkToXRioReports = new List<LinkToXRioReport>();
            linkToXRioReports.AddRange(Utilities.LinkToXRioReport(this, "Room setting / ", null));
            linkToXRioReports.AddRange(TestNear.GetLinkRefrences());
            return linkToXRioReports;
        }

        #endregion Exporting

        #endregion Updating

        #region Miscellaneous methods(<Summery>)
        /// <summary>
        /// Rebuilds the line's critical points as the crossings of the test segment with each band
        /// segment, checking all upper segments first and then the lower ones; a band of 4 points
        /// gives 3 segments. If either list is null, the result stays empty.
        /// </summary>
        protected void FindBandAndCriticalPointsDifferential(BaseTestLineElement tle, PointPairList pplUpper, PointPairList pplLower)
        {
            tle.CriticalPoints.Clear();

            double x1 = tle.LineElement.StartPoint.X;
            double x2 = tle.LineElement.EndPoint.X;
            double y1 = tle.LineElement.StartPoint.Y;
            double y2 = tle.LineElement.EndPoint.Y;

            if (pplUpper != null && pplLower != null)
            {
                for (int j = 0; j < pplUpper.Count - 1; j++)
                {
                    PointPair pCroosUpper = Mathematics.CroosTwoLineWith4Points(
                    x1, y1, x2, y2, pplUpper[j].X, pplUpper[j].Y, pplUpper[j + 1].X, pplUpper[j + 1].Y, 3);
                    // A null result means this band segment does not cross the test line, so
                    // nothing is added.
                    if (pCroosUpper != null)
                        tle.CriticalPoints.Add(pCroosUpper);
                }

                for (int j = 0; j < pplLower.Count - 1; j++)
                {
                    PointPair pCroosLower = Mathematics.CroosTwoLineWith4Points(
                    x1, y1, x2, y2, pplLower[j].X, pplLower[j].Y, pplLower[j + 1].X, pplLower[j + 1].Y, 3);
                    if (pCroosLower != null)
                        tle.CriticalPoints.Add(pCroosLower);
                }
            }
        }

        /// <summary>
        /// The shot, check and search primitive savers are empty, so no primitives are saved for
        /// these columns.
        /// </summary>
        protected override void SaveShotPrimitives(Int32 colIndex) { }
        protected override void SaveCheckPrimitives(Int32 colIndex) { }
        protected override void SaveSearchPrimitives(Int32 colIndex) { }

        /// <summary>
        /// Every fault type counts as having a zone with a shape.
        /// </summary>
        protected override bool HaveZoneWithShape(Int32 faultType)
        {
            return true;
        }

        /// <summary>
        /// Every fault type counts as having a zone.
        /// </summary>
        protected override bool HaveZone(Int32 faultType)
        {
            return true;
        }

        /// <summary>
        /// The sentinel time 1e16 gets zone -1 and still goes on to the state step. Otherwise the G
        /// window is tried before the GG window at TimeRound precision, so a time inside both gets
        /// zone 0.
        /// </summary>
        protected override bool ProcessPreSearchForPoint(TestInfo Test, BaseTestPointElement tpe, bool isOnlineTestResult)
        {
            if (tpe.OutputActDouble == 1e16)
                tpe.ZoneIndex = -1;
            else if (Mathematics.IsInRange(tpe.OutputActDouble, RioData.Differential.TMinG, RioData.Differential.TMaxG, Constants.TimeRound))
                tpe.ZoneIndex = 0;
            else if (Mathematics.IsInRange(tpe.OutputActDouble, RioData.Differential.TMinGG, RioData.Differential.TMaxGG, Constants.TimeRound))
                tpe.ZoneIndex = 1;
            else
            {
                // A time outside both windows is marked Failed and returns false at once, before
                // the zone times are set or the state is worked out.
                tpe.State = TestState.Failed;
                return false;
            }

            // Zone times are assigned from the chosen index, including -1, before the state is
            // computed.
            SetPointTimesByZoneIndex(tpe);
            CalculateShotCheckSearchStabilityState(tpe, isOnlineTestResult);

            // True only if the state step ends with Passed; a valid zone alone is not enough.
            return tpe.State == TestState.Passed;
        }

        /// <summary>
        /// Needs at least two points; the nominal position is their midpoint, worked out as complex
        /// numbers. For example, points (1,2) and (3,6) give (2,4).
        /// </summary>
        protected override void CalcSearchFolkNominalPosition(TestFolkElement tfe)
        {
            BaseTestPointElement tpe1 = tfe.TestPointElements[0];
            BaseTestPointElement tpe2 = tfe.TestPointElements[1];
            tfe.NominalPosition = (PointPair)(((Complex)tpe1.Position + (Complex)tpe2.Position) / 2);
        }
        #endregion Miscellaneous methods

        #region IDisposable(<Summery>)

        /// <summary>
        /// Performs _tasks defined for freeing/releasing unmanaged resources
        /// </summary>
        public override void Dispose()
        {
            // Each curve is cleared and then nulled, so a second call finds nulls and skips them.
            // Any exception is swallowed, which also skips the later clears and base.Dispose.
            try
            {
                MainCharacteristicLLLineItem?.Clear(); MainCharacteristicLLLineItem = null;
                MainCharacteristicLNLineItem?.Clear(); MainCharacteristicLNLineItem = null;
                MainCharacteristicLNListRedLineItemList?.Clear(); MainCharacteristicLNListRedLineItemList = null;
                UpBandToleranceLLLineItem?.Clear(); UpBandToleranceLLLineItem = null;
                LowBandToleranceLLLineItem?.Clear(); LowBandToleranceLLLineItem = null;
                UpBandToleranceLNLineItem?.Clear(); UpBandToleranceLNLineItem = null;
                LowBandToleranceLNLineItem?.Clear(); LowBandToleranceLNLineItem = null;
                IdiffGLineItem?.Clear(); IdiffGLineItem = null;
                IdiffGGLineItem?.Clear(); IdiffGGLineItem = null;
                SlopeLineItem?.Clear(); SlopeLineItem = null;
                MainHarmonicLineItem?.Clear(); MainHarmonicLineItem = null;
                UpBandToleranceHarmonicLineItem?.Clear(); UpBandToleranceHarmonicLineItem = null;
                LowBandToleranceHarmonicLineItem?.Clear(); LowBandToleranceHarmonicLineItem = null;
                base.Dispose();
            }
            catch { }
        }
        #endregion
    }
}
