/*
 * Builds the impedance-plane graph for the distance module. It regenerates the protection
 * characteristics and, when the device stores impedances in primary values, rescales zone geometry
 * in place by the isPrimary factor. It then collects into one fresh curve list the system line,
 * the zone shapes, the tolerance bands, the magnetic cursor and lines, and every shot, check and
 * search result. The scaling relies on GenerateGraphic running first, and the result tables must
 * hold their graph objects in the colObject column. The remaining methods reset the characteristic
 * view and ZT diagram settings to fixed defaults, and turn off error display on three fault
 * impedance fields.
 */
using System;
using System.Linq;
using System.Drawing;

using ZedGraph;

using LorroVan.Medium;

using QuareLia;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;

namespace LorroVan.AMProDistance
{
    /// <summary>
    /// المان کنترل نرم افزار AMPro Distance
    /// </summary>
    public partial class AMProDistanceController : MediumController, IDisposable
    {
        #region Impedance View
        /// <summary>
        /// Rebuilds the whole curve list on each call, so every object that should appear is added
        /// again here rather than kept from an earlier call.
        /// </summary>
        public override void InitImpedanceViewCurveList()
        {
            base.InitImpedanceViewCurveList();
            // Both axes get the same limits, ZminFormZoom to ZmaxFormZoom, so the starting view
            // spans equal ranges in R and X.
            CharacteristicViewXAxisMin = Constants.ZminFormZoom;
            CharacteristicViewXAxisMax = Constants.ZmaxFormZoom;
            CharacteristicViewYAxisMin = Constants.ZminFormZoom;
            CharacteristicViewYAxisMax = Constants.ZmaxFormZoom;
            RioData.Distance.GenerateGraphic(isPrimary);
            GraphCurveList = new CurveList();
            // The previous temporary line is disposed before it is replaced, and the null check
            // covers the first call, when none exists yet.
            if (MagneticTempLine != null) MagneticTempLine.Dispose();
            // The temporary line starts with both ends at zero impedance, a length of 0 and the
            // search test type. It is drawn with dark grey square symbols whose size does not
            // follow the scale.
            MagneticTempLine = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), new Complex(0, 0), 0, TestTypes.Search);
            MagneticTempLine.LineElement.LineItem.Symbol.Type = SymbolType.Square;
            MagneticTempLine.LineElement.LineItem.Color = Color.DarkGray;
            MagneticTempLine.LineElement.LineItem.Symbol.DoChangeSizeScale = false;
            // The chained assignment sets all four magnetic elements to hidden on every rebuild.
            MagneticCursor.IsVisible = MagneticCheckLine.IsVisible = MagneticTempLine.IsVisible = MagneticSearchLine.IsVisible = false;
            _Zones z = RioData.Distance.ProtectionDevice.Zones;
            // Smoothing of the tolerance curves is turned on only when the largest reach of all
            // zones is below ZMaxForSmoothTolerance; this flag is applied to each tolerance curve
            // further down.
            bool task = RioData.Distance.ProtectionDevice.AllZoneZMax() < Constants.ZMaxForSmoothTolerance;
            #region Convert Secondary To Primary  
            if (RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues)
            {
                // The scaling happens in place on the shared RioData objects, on the parts that
                // GenerateGraphic above has just rebuilt from their settings, so each call scales once.
                RioData.Distance.ProtectedObject.SystemLine.Points[1].X *= isPrimary;
                RioData.Distance.ProtectedObject.SystemLine.Points[1].Y *= isPrimary;
            }
            #endregion
            CharacteristicViewCurveListAddAndAntiAlias(RioData.Distance.ProtectedObject.SystemLine);
            // Count and the indexer both use AllItems, so the index also runs over disabled zones.
            // Disabled zones are skipped entirely, so they are neither scaled nor added to the
            // graph.
            for (int i = 0; i < z.Count(CollectionIndexerOption.AllItems); i++)
            {
                if (z[i, CollectionIndexerOption.AllItems].Enabled)
                {
                    // Each enabled zone is hidden here, and UpdateGraphVisibility runs at the end,
                    // only after every curve has been added.
                    z[i, CollectionIndexerOption.AllItems].Visible = false;
                    if (RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues)
                    {
                        // Both the geometric elements and the already generated LineItem points
                        // are multiplied, so the element data and the drawn curve stay in the same
                        // units. For example, with isPrimary = 2, a point (1.5, 3) becomes (3, 6).
                        for (int u = 0; u < z[i, CollectionIndexerOption.AllItems].Shape.ShapeElements.Count; u++)
                        {
                            switch (z[i, CollectionIndexerOption.AllItems].Shape.ShapeElements[u].Type)
                            {
                                case ShapeElementTypes.Line:
                                    LineElement le = z[i, CollectionIndexerOption.AllItems].Shape.ShapeElements[u] as LineElement;
                                    le.RefPoint.X = isPrimary * le.RefPoint.X;
                                    le.RefPoint.Y = isPrimary * le.RefPoint.Y;
                                    le.StartPoint.X = isPrimary * le.StartPoint.X;
                                    le.StartPoint.Y = isPrimary * le.StartPoint.Y;
                                    le.EndPoint.X = isPrimary * le.EndPoint.X;
                                    le.EndPoint.Y = isPrimary * le.EndPoint.Y;
                                    break;
                                case ShapeElementTypes.Arc:
                                    ArcElement ae = z[i, CollectionIndexerOption.AllItems].Shape.ShapeElements[u] as ArcElement;
                                    ae.RefPoint.X = isPrimary * ae.RefPoint.X;
                                    ae.RefPoint.Y = isPrimary * ae.RefPoint.Y;
                                    // Arcs whose radius is at or above ZmaxFormZoom keep their
                                    // radius, while their centre and end points are still scaled.
                                    // The tolerance arcs below are scaled without this check.
                                    if (ae.Radius < Constants.ZmaxFormZoom)//for Distance Line with Huge Length
                                        ae.Radius = isPrimary * ae.Radius;
                                    ae.StartPoint.X = isPrimary * ae.StartPoint.X;
                                    ae.StartPoint.Y = isPrimary * ae.StartPoint.Y;
                                    ae.EndPoint.X = isPrimary * ae.EndPoint.X;
                                    ae.EndPoint.Y = isPrimary * ae.EndPoint.Y;
                                    break;
                            }
                        }
                        // The zone's plotted curve is scaled point by point, separately from its
                        // shape elements.
                        for (int t = 0; t < z[i, CollectionIndexerOption.AllItems].Shape.LineItem.NPts; t++)
                        {
                            z[i, CollectionIndexerOption.AllItems].Shape.LineItem.Points[t].X *= isPrimary;
                            z[i, CollectionIndexerOption.AllItems].Shape.LineItem.Points[t].Y *= isPrimary;
                        }
                        for (int u = 0; u < z[i, CollectionIndexerOption.AllItems].TolElementList.Count; u++)
                        {
                            switch (z[i, CollectionIndexerOption.AllItems].TolElementList[u].Type)
                            {
                                case ShapeElementTypes.Line:
                                    LineElement le = z[i, CollectionIndexerOption.AllItems].TolElementList[u] as LineElement;
                                    le.RefPoint.X = isPrimary * le.RefPoint.X;
                                    le.RefPoint.Y = isPrimary * le.RefPoint.Y;
                                    le.StartPoint.X = isPrimary * le.StartPoint.X;
                                    le.StartPoint.Y = isPrimary * le.StartPoint.Y;
                                    le.EndPoint.X = isPrimary * le.EndPoint.X;
                                    le.EndPoint.Y = isPrimary * le.EndPoint.Y;
                                    break;
                                case ShapeElementTypes.Arc:
                                    ArcElement ae = z[i, CollectionIndexerOption.AllItems].TolElementList[u] as ArcElement;
                                    ae.RefPoint.X = isPrimary * ae.RefPoint.X;
                                    ae.RefPoint.Y = isPrimary * ae.RefPoint.Y;
                                    ae.Radius = isPrimary * ae.Radius;
                                    ae.StartPoint.X = isPrimary * ae.StartPoint.X;
                                    ae.StartPoint.Y = isPrimary * ae.StartPoint.Y;
                                    ae.EndPoint.X = isPrimary * ae.EndPoint.X;
                                    ae.EndPoint.Y = isPrimary * ae.EndPoint.Y;
                                    break;
                            }
                            // Each tolerance element carries its own LineItem, and its points are
                            // scaled after the element's geometry.
                            for (int p = 0; p < z[i, CollectionIndexerOption.AllItems].TolElementList[u].LineItem.NPts; p++)
                            {
                                z[i, CollectionIndexerOption.AllItems].TolElementList[u].LineItem.Points[p].X *= isPrimary;
                                z[i, CollectionIndexerOption.AllItems].TolElementList[u].LineItem.Points[p].Y *= isPrimary;
                            }
                        }
                        // The zone's Z value is scaled with the same factor, so it matches the
                        // rescaled shape.
                        z[i, CollectionIndexerOption.AllItems].Z *= isPrimary;
                    }
                    // Each zone outline goes into the list before its tolerance curves, and every
                    // tolerance curve takes its smoothing from the reach test above.
                    CharacteristicViewCurveListAddAndAntiAlias(z[i, CollectionIndexerOption.AllItems].Shape.LineItem);
                    foreach (ShapeElement r in z[i, CollectionIndexerOption.AllItems].TolElementList)
                    {
                        r.LineItem.Line.IsSmooth = task;
                        CharacteristicViewCurveListAddAndAntiAlias(r.LineItem);
                    }
                }
            }
            // Assigning each value to itself runs its property setter again with the current
            // value, without changing what is stored.
            MagneticCursor.Z.Value = MagneticCursor.Z.Value;
            MagneticCheckLine.Z.Value = MagneticCheckLine.Z.Value;
            MagneticCheckLine.Length.Value = MagneticCheckLine.Length.Value;
            MagneticSearchLine.Z.Value = MagneticSearchLine.Z.Value;
            MagneticSearchLine.Reach = MagneticSearchLine.Reach;
            MagneticSearchLine.Ignore = MagneticSearchLine.Ignore;
            // The cursor, the temporary line, the check line and the search line are added, each
            // line followed by all test points of its test folks.
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCursor.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticTempLine.LineElement.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCheckLine.LineElement.LineItem);
            MagneticCheckLine.TestFolks.ForEach(tfe => tfe.TestPointElements.ForEach(tpe => CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem)));
            CharacteristicViewCurveListAddAndAntiAlias(MagneticSearchLine.LineElement.LineItem);
            MagneticSearchLine.TestFolks.ForEach(tfe => tfe.TestPointElements.ForEach(tpe => CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem)));
            // There is one shot table per fault type, and the colObject cell of each row holds a
            // DistanceTestPointElement. The cast throws if a row holds any other type.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                {
                    DistanceTestPointElement tpe1 = (DistanceTestPointElement)DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(tpe1.LineItem);
                }
            }
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                {
                    // Check table rows hold a whole test line, so the line and every test point of
                    // its folks are added.
                    DistanceTestLineElement le1 = (DistanceTestLineElement)DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(le1.LineElement.LineItem);
                    le1.TestFolks.ForEach(tfe => tfe.TestPointElements.ForEach(tpe => CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem)));
                }
            }
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                {
                    DistanceTestLineElement le1 = (DistanceTestLineElement)DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(le1.LineElement.LineItem);
                    // Search lines also add their critical points before the test points of each
                    // folk.
                    le1.SearchCriticalPoints.ForEach(tpe => CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem));
                    for (int k = 0; k < le1.TestFolks.Count; k++)
                    {
                        for (int l = 0; l < le1.TestFolks[k].TestPointElements.Count; l++)
                        {
                            CharacteristicViewCurveListAddAndAntiAlias(le1.TestFolks[k].TestPointElements[l].LineItem);
                        }
                        // For a passed search folk, its last test point is drawn as a
                        // green-bordered downward triangle of size 50, rotated by 90 minus the
                        // line angle. For example, a line at 75 degrees gives a symbol angle of
                        // 15.
                        if (le1.TestFolks[k].SearchState == TestState.Passed)
                        {
                            le1.TestFolks[k].TestPointElements[le1.TestFolks[k].TestPointElements.Count - 1].LineItem.Symbol.Type = SymbolType.TriangleDown;
                            le1.TestFolks[k].TestPointElements[le1.TestFolks[k].TestPointElements.Count - 1].LineItem.Symbol.Angle = 90 - le1.LineElement.Angle;
                            le1.TestFolks[k].TestPointElements[le1.TestFolks[k].TestPointElements.Count - 1].LineItem.Symbol.Size = 50;
                            le1.TestFolks[k].TestPointElements[le1.TestFolks[k].TestPointElements.Count - 1].LineItem.Symbol.Border.Width = 3;
                            le1.TestFolks[k].TestPointElements[le1.TestFolks[k].TestPointElements.Count - 1].LineItem.Symbol.Border.Color = Color.Green;
                        }
                    }
                };
            }
            // Runs after the whole list is built, so it sees every curve added above.
            UpdateGraphVisibility();
        }

        /// <summary>
        /// Replaces the saved characteristic view settings with a new object holding fixed
        /// defaults, which discards any earlier values. Zoom and pan start off, snap to line starts
        /// on, and every curve, result, test and grid display flag starts on.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();

            // These are the fixed default impedance axis limits. The X range is symmetric about
            // zero, and the Y range is shifted upward.
            CharacteristicViewData.ImpXmin = -0.93316;
            CharacteristicViewData.ImpXmax = 0.93316;
            CharacteristicViewData.ImpYmin = -0.33137;
            CharacteristicViewData.ImpYmax = 1.23137;
            CharacteristicViewData.ImpZoomMode = false;
            CharacteristicViewData.ImpSelected_tActPoint = false;
            CharacteristicViewData.ImpAll_tActPoint = false;
            CharacteristicViewData.ImpSelected_zActPoint = false;
            CharacteristicViewData.ImpAll_zActPoint = false;
            CharacteristicViewData.ImpSelected_Zone = false;
            CharacteristicViewData.ImpAll_Zone = false;
            CharacteristicViewData.ImpAll_ShowZoneNumber = false;
            CharacteristicViewData.ImpRowNumber = false;
            CharacteristicViewData.ImpSnapToLine = true;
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
            CharacteristicViewData.ImpShow_Grid_PolarGrid = true;
            CharacteristicViewData.ImpShow_Grid_CartesianGrid = true;

            // The background is white, and the grid, tolerance and characteristic colours come
            // from the shared constants.
            CharacteristicViewData.ImpColor_BackGround = Color.White;
            CharacteristicViewData.ImpColor_Grid = Constants.GridColor;
            CharacteristicViewData.ImpColor_Tolerance = Constants.ToleranceColor;
            CharacteristicViewData.ImpColor_Characteristic_Tripping = Constants.TrippingColor;
            CharacteristicViewData.ImpColor_Characteristic_Starting = Constants.StartingColor;
            CharacteristicViewData.ImpColor_Characteristic_Extended = Constants.ExtendedColor;
            CharacteristicViewData.ImpColor_Characteristic_NonTripping = Constants.NonTrippingColor;

            // All seven per-loop display flags start off, and the view type is set to Distance.
            CharacteristicViewData.showZL1E = false;
            CharacteristicViewData.showZL2E = false;
            CharacteristicViewData.showZL3E = false;
            CharacteristicViewData.showZL1L2 = false;
            CharacteristicViewData.showZL2L3 = false;
            CharacteristicViewData.showZL3L1 = false;
            CharacteristicViewData.showL2ZL3 = false;
            CharacteristicViewData.Type = CharacteristicViewTypes.Distance;
        }

        /// <summary>
        /// Replaces the ZT diagram settings with new defaults in the same way: zoom off, and
        /// tolerance, reach, shot and grid display on.
        /// </summary>
        protected override void InitZTdiagramSaveLoad()
        {
            ZTForSaveLoadData = new ZTSaveLoadDataClass();

            ZTForSaveLoadData.ZTZoomMode = false;

            ZTForSaveLoadData.ZTShow_Curve_Tolerance = true;
            ZTForSaveLoadData.ZTShow_Result_Reaches = true;
            ZTForSaveLoadData.ZTShow_Result_Shots = true;
            ZTForSaveLoadData.ZTShow_Grid_CartesianGrid = true;

            // The colours use the same constants as the characteristic view, plus a colour
            // specific to the ZT characteristic.
            ZTForSaveLoadData.ZTColor_BackGround = Color.White;
            ZTForSaveLoadData.ZTColor_Grid = Constants.GridColor;
            ZTForSaveLoadData.ZTColor_Tolerance = Constants.ToleranceColor;
            ZTForSaveLoadData.ZTColor_Characteristic = Constants.ZTCharacteristicColor;
        }


        #endregion

        protected override void ShowErrorSetting()
        {
            // Takes the main frag of the second entry in TestNear's frame list; the index is
            // fixed.
            _BaseFrag mf = TestNear.FrameList[1].FragMain;
            // Error display is switched off for the amplitude, real and imaginary parts of the
            // fault impedance.
            mf.ZFault_Amplitude.ShowError = false;
            mf.ZFault_Real.ShowError = false;
            mf.ZFault_Image.ShowError = false;
        }

    }
}
