/*
 * Configures the overcurrent test controller's characteristic view, its magnetic cursor and
 * pickup/dropoff element, and the shot table. It also turns a graph point into test-frame values.
 * Shot points flow through CalcShotPointValues, which computes nominal, minimum and maximum trip
 * times via CalcTestPointTimes and writes the point into the test with UpdateTest. The point is
 * then stored as a row of DtblShot for its fault type, with the point object in the object column.
 * UpdateGraphVisibility later reads those rows back and shows only points whose fault type, test
 * type and directional angle match the current cursor. When a cursor's directional angle changes,
 * UpdateCurves redraws the characteristic for the new angle.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.DataManager.OvercurrentReport;
using System;
using System.Collections.Generic;
using System.Drawing;
using ZedGraph;
using static QuareLia.DataManager.Constants;
using static QuareLia.TestTypes;
using LorroVan.Medium;
using LorroVan.Properties;
using LorroVan.AMProDistance;

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, IDisposable
    {

        /// <summary>
        /// Builds a fresh default view settings object, replacing any earlier one, with fixed axis
        /// ranges and all impedance-style zone, zoom and snap options off. Shot, check-line,
        /// search-line, tolerance and cartesian-grid display stay on, and colours come from the
        /// controller's colour properties.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();
            CharacteristicViewData.ImpXmin = 0.31924;
            CharacteristicViewData.ImpXmax = 12.6377;
            CharacteristicViewData.ImpYmin = 0.02;
            CharacteristicViewData.ImpYmax = 900;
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
            CharacteristicViewData.ImpOptimizeAll = true;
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
            CharacteristicViewData.ImpColor_Grid = GridColor;
            CharacteristicViewData.ImpColor_Tolerance = ToleranceColor;
            CharacteristicViewData.ImpColor_Characteristic_Tripping = TrippingColor;
            CharacteristicViewData.ImpColor_Characteristic_Starting = StartingColor;
            CharacteristicViewData.ImpColor_Characteristic_Extended = ExtendedColor;
            CharacteristicViewData.ImpColor_Characteristic_NonTripping = NonTrippingColor;
            CharacteristicViewData.showZL1E = false;
            CharacteristicViewData.showZL2E = false;
            CharacteristicViewData.showZL3E = false;
            CharacteristicViewData.showZL1L2 = false;
            CharacteristicViewData.showZL2L3 = false;
            CharacteristicViewData.showZL3L1 = false;
            CharacteristicViewData.showL2ZL3 = false;
            CharacteristicViewData.Type = CharacteristicViewTypes.Overcurrent;
        }

        /// <summary>
        /// In pickup/dropoff mode only the X coordinate is used, as the pickup/dropoff current; Y
        /// is ignored. Otherwise the whole point moves the magnetic cursor.
        /// </summary>
        public override void SetMagneticCursorPosition_FromPoint(PointPair point)
        {
            if (MagneticCursor.TestType == TestTypes.PickUp_DropOff)
            {
                PickUpDropOff.IPD.Value = point.X;
            }
            else
            {
                MagneticCursor.Position = point;
            }
        }

        /// <summary>
        /// tpe must be an OvercurrentTestPointElement, since the cast result is dereferenced
        /// directly.
        /// </summary>
        public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            base.SetMagneticCursorExtraData(tpe);
            var t = (tpe as OvercurrentTestPointElement);
            // The angle comparison is taken before the cursor is updated; after the assignment
            // below the two angles would always be equal and the curves would never be redrawn.
            var ChangeLine = !Mathematics.IsEqual(MagneticCursor.DirectionalAngle.Value, t.DirectionalAngle.Value);
            MagneticCursor.Set_IPickUpRelative_UnitName_IPickUp_Factor_From_Angle(t);
            MagneticCursor.OutputNom.ReadOnlyColor = tpe.OutputNom.ReadOnlyColor;
            if (ChangeLine)
            {
                MagneticCursor.DirectionalAngle.Value = t.DirectionalAngle.Value;
                // The characteristic depends on directional angle, so curves are recomputed only
                // when the selected point lies on a different angle than the cursor.
                UpdateCurves();
            }
        }
        public override void SetMagneticCursorExtraDataAfterUpdateTestIfPointSelected(BaseTestPointElement tpe)
        {
            base.SetMagneticCursorExtraDataAfterUpdateTestIfPointSelected(tpe);
            // After the test is updated, the cursor takes the selected point's trip time so the
            // two show the same value.
            MagneticCursor.Time.Value = (tpe as OvercurrentTestPointElement).Time.Value;
        }

        public override void SetPDExtraData(BasePickUpDropOff bpd)
        {
            var t = (bpd as OvercurrentPickupDropoff);
            // Compared before SetFrom for the same reason as in SetMagneticCursorExtraData:
            // afterwards the angles match and the change would be missed.
            var ChangeLine = !Mathematics.IsEqual(PickUpDropOff.DirectionalAngle.Value, t.DirectionalAngle.Value);
            PickUpDropOff.SetFrom(t);
            if (ChangeLine)
            {
                UpdateCurves();
            }
        }

        protected override void ShowErrorSetting()
        {
            // Error display for the test-current field in frame 1's main fragment is switched off.
            TestNear.FrameList[1].FragMain.ITestOvercurrent.ShowError = false;
        }

        public override void UpdateGraphVisibility(int faultTypeVisibility, TestTypes testType)
        {
            // Tolerance fill visibility is only changed when an upper tolerance line exists. In
            // report mode it follows the report form setting rather than the view setting.
            if (GraphicData.UpperToleranceLineItem.NPts > 0)
                GraphicData.ToleranceFill.IsVisible = ForReport ? ReportSettings.ReportForm.ShowTolerance : CharacteristicViewData.ImpShow_Curve_Tolerance;

            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                {
                    // A shot is shown only when all of these hold: its fault type is the visible
                    // one, the active test type is Shot, shots are enabled, and its angle equals
                    // the cursor's. For example, a point at 45° stays hidden while the cursor is
                    // at 0°.
                    var p = (OvercurrentTestPointElement)DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    p.IsVisible = faultTypeVisibility == i && testType == TestTypes.Shot && CharacteristicViewData.ImpShow_Tests_Shots && Mathematics.IsEqual(p.DirectionalAngle.Value, MagneticCursor.DirectionalAngle.Value);
                }
            }
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblPD[i].Rows.Count; j++)
                {
                    var p = (OvercurrentPickupDropoff)DtblPD[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    // Pickup/dropoff rows use the same shot-display flag, but compare against the
                    // pickup/dropoff element's angle instead of the magnetic cursor's.
                    p.IsVisible = faultTypeVisibility == i && testType == TestTypes.PickUp_DropOff && CharacteristicViewData.ImpShow_Tests_Shots && Mathematics.IsEqual(p.DirectionalAngle.Value, PickUpDropOff.DirectionalAngle.Value);
                }
            }
            switch (testType)
            {
                case TestTypes.Shot:
                    // The interactive element of the active test type is hidden when drawing for a
                    // report. Test types other than Shot and PickUp_DropOff leave both elements'
                    // visibility unchanged.
                    MagneticCursor.IsVisible = !ForReport;
                    PickUpDropOff.IsVisible = false;
                    // Drag-line drawing is disabled only for shots; the pickup/dropoff branch
                    // leaves CanDrawDragLine as it was.
                    CanDrawDragLine = false;
                    break;
                case TestTypes.PickUp_DropOff:
                    MagneticCursor.IsVisible = false;
                    PickUpDropOff.IsVisible = !ForReport;
                    break;
                default:
                    break;
            }
        }

        protected override void SetMinMaxOfContet()
        {
            base.SetMinMaxOfContet();
        }

        protected override void InitCursor()
        {
            // The cursor starts at (1, 1) as a fixed-size magenta plus sign that does not scale
            // with zoom, so it stands apart from the grey or magenta circles used for shot points.
            MagneticCursor = new OvercurrentTestPointElement(XRioData, HardwareData, GlobalSetting);
            MagneticCursor.Label = "Magnetic Cursor";
            MagneticCursor.Position = new PointPair(1, 1);
            MagneticCursor.LineItem.Color = Color.Magenta;
            MagneticCursor.LineItem.Symbol.Type = SymbolType.Plus;
            MagneticCursor.LineItem.Symbol.Size = 12f;
            MagneticCursor.LineItem.Symbol.DoChangeSizeScale = false;
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;
            PickUpDropOff = new OvercurrentPickupDropoff(XRioData, HardwareData, GlobalSetting);
        }

        public override void UpdateBinaryOutput()
        {

        }

        public override void UpdateAnalogOutput()
        {
            EnabledVoltage();
        }

        protected override List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> result = new List<LinkToXRioReport>();
            // The controller's own report links come first, prefixed with the room setting path,
            // followed by the links of the TestNear test.
            result.AddRange(Utilities.LinkToXRioReport(this, "Room setting / "));
            result.AddRange(TestNear.GetLinkRefrences());
            return result;
        }

        public override void CalcTestPointTimes(BaseTestPointElement tpe)
        {
            var overcurrentPoint = (tpe as OvercurrentTestPointElement);
            // The angle and fault type are written into GraphicData.Essential first, because the
            // time lookup reads them from there.
            GraphicData.Essential.Angle = overcurrentPoint.DirectionalAngle.Value;
            GraphicData.Essential.FaultType = (OvercurrentFaultTypes)tpe.FaultType;
            double tMax, tMin, tnom;

            // The out arguments arrive in nominal, maximum, minimum order, not the order of the
            // names in the method call.
            RioData.Overcurrent.Get_T_TMin_TMax_ElementIndex(RioData.Overcurrent.AllActiveElements, GraphicData.Essential, overcurrentPoint.ITest.Value, out tnom, out tMax, out tMin);

            // A time equal to Constants.TMaxOvercurrent is replaced by 1e16 in the output doubles.
            // For example, a current that yields the TMaxOvercurrent value stores 1e16 as
            // OutputNomDouble, while Time.Value below still keeps the unreplaced value.
            overcurrentPoint.OutputNomDouble = tnom == Constants.TMaxOvercurrent ? 1e16 : tnom;
            overcurrentPoint.OutputMaxDouble = tMax == Constants.TMaxOvercurrent ? 1e16 : tMax;
            overcurrentPoint.OutputMinDouble = tMin == Constants.TMaxOvercurrent ? 1e16 : tMin;

            overcurrentPoint.Time.Value = tnom;
            overcurrentPoint.UpdateLineItemBecauseInImpedanceViewIChangeTheMaximumOfLineItemForOvercurrent();
            // The base step runs last, after all overcurrent-specific times are in place.
            base.CalcTestPointTimes(tpe);
        }

        /// <summary>
        /// Every fault type is reported as having a shaped zone.
        /// </summary>
        protected override bool HaveZoneWithShape(int faultType)
        {
            return true;
        }

        protected override bool HaveZone(int faultType)
        {
            return true;
        }

        protected override void SetFaultTypeOfOtherMagnetic()
        {
            // Keeps the pickup/dropoff element on the controller's current fault type.
            PickUpDropOff.FaultType = FaultType;
        }
        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            var bPoint = tpe as OvercurrentTestPointElement;
            // Times are computed before UpdateTest so the test receives the point's nominal time.
            CalcTestPointTimes(bPoint);
            UpdateTest(test, bPoint);
            // A point starts as Out_Of_Range if either the test or the point's own test info has
            // an error, otherwise as Not_Tested. The border colour below follows that state.
            bPoint.State = (test.HaveError || bPoint.TestInfo.HaveError) ? TestState.Out_Of_Range : TestState.Not_Tested;
            bPoint.LineItem.Symbol.Type = SymbolType.Circle;
            bPoint.LineItem.Symbol.IsAntiAlias = true;
            bPoint.LineItem.Symbol.Size = 10f;
            bPoint.LineItem.Symbol.Border.Color = bPoint.State == TestState.Out_Of_Range ? Color.Magenta : Color.Gray;
            bPoint.LineItem.Symbol.Border.Width = 2f;
            bPoint.LineItem.Symbol.DoChangeSizeScale = false;
            var frag = test.FrameList[1].FragMain;
            // The current limits are copied from frame 1's main fragment after UpdateTest, so they
            // reflect the test as just updated.
            bPoint.ITest.Min = frag.ITestOvercurrent.Min;
            bPoint.ITest.Max = frag.ITestOvercurrent.Max;
        }

        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            // A new shot element is built at the source point's position, so the table never holds
            // the caller's element itself.
            var t = new OvercurrentTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);
            t.Set_IPickUpRelative_UnitName_IPickUp_Factor_From_Angle(tpe as OvercurrentTestPointElement);
            CalcShotPointValues(test, t);
            var row = DtblShot[faultType].NewRow();
            // Shots built without error start with the not-tested image; only out-of-range shots get the
            // out-of-range image.
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = t.State == TestState.Not_Tested ? Resources.notTested : Resources.outOfRange;
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = t.StateContent;
            row[OvercurrentShotTableColumns.colITest.ToString()] = t.ITest;
            row[OvercurrentShotTableColumns.colAngle.ToString()] = t.DirectionalAngle;
            row[OvercurrentShotTableColumns.colIsRelative.ToString()] = t.IPickUpRelative ? "Yes" : "No";
            row[OvercurrentShotTableColumns.colFactor.ToString()] = t.Factor;
            row[OvercurrentShotTableColumns.colUnit.ToString()] = t.UnitName;
            row[MutualShotTableColumns.colTNom.ToString()] = t.OutputNom;
            row[MutualShotTableColumns.colTAct.ToString()] = t.OutputAct;
            row[MutualShotTableColumns.colDev.ToString()] = t.Dev;
            row[MutualShotTableColumns.colDev_Sec.ToString()] = t.Dev_Sec;
            row[MutualShotTableColumns.colTMin.ToString()] = t.OutputMin;
            row[MutualShotTableColumns.colTMax.ToString()] = t.OutputMax;
            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = t.UserComment;
            // The point object is stored in the row so UpdateGraphVisibility can cast it back
            // later.
            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = t;
            CharacteristicViewCurveListAddAndAntiAlias(t.LineItem);
            // The curve is registered with the view before the row is added, so every row's point
            // already has a drawn item.
            DtblShot[faultType].Rows.Add(row);
        }

        /// <summary>
        /// Same row construction as AddShotTest, but the row is placed at the given index rather
        /// than at the end of the table.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            var t = new OvercurrentTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);
            t.Set_IPickUpRelative_UnitName_IPickUp_Factor_From_Angle(tpe as OvercurrentTestPointElement);
            CalcShotPointValues(test, t);
            var row = DtblShot[faultType].NewRow();
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = t.State == TestState.Not_Tested ? Resources.notTested : Resources.outOfRange;
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = t.StateContent;
            row[OvercurrentShotTableColumns.colITest.ToString()] = t.ITest;
            row[OvercurrentShotTableColumns.colAngle.ToString()] = t.DirectionalAngle;
            row[OvercurrentShotTableColumns.colIsRelative.ToString()] = t.IPickUpRelative ? "Yes" : "No";
            row[OvercurrentShotTableColumns.colFactor.ToString()] = t.Factor;
            row[OvercurrentShotTableColumns.colUnit.ToString()] = t.UnitName;
            row[MutualShotTableColumns.colTNom.ToString()] = t.OutputNom;
            row[MutualShotTableColumns.colTAct.ToString()] = t.OutputAct;
            row[MutualShotTableColumns.colDev.ToString()] = t.Dev;
            row[MutualShotTableColumns.colDev_Sec.ToString()] = t.Dev_Sec;
            row[MutualShotTableColumns.colTMin.ToString()] = t.OutputMin;
            row[MutualShotTableColumns.colTMax.ToString()] = t.OutputMax;
            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = t.UserComment;
            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = t;
            CharacteristicViewCurveListAddAndAntiAlias(t.LineItem);
            // InsertAt takes the zero-based position the row will occupy once inserted.
            DtblShot[faultType].Rows.InsertAt(row, index);
        }

        protected void UpdateTestDraretor(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            // Frame 0 is forced to the normal type before its fragment is read, so FragMain exists
            // for the code below.
            if (test.FrameList[0].Type != FrameType.Normal)
            {
                test.FrameList[0].ChangeType(FrameType.Normal);
            }
            // The main fragment of frame 1 is the one that receives the test current, fault type,
            // angle and voltage.
            var framnMain = test.FrameList[0].FragMain;
            var framnMainImp = test.FrameList[2].FragMain;
            var framnVoutDo = test.FrameList[1].FragList[1];
            var framnVoutDoReset = test.FrameList[1].FragList[2];
            var framnTest = test.FrameList[1].FragMain;
            var newdata = bPoint as OvercurrentTestPointElement;
            // Test current comes from the point's X coordinate.
            framnTest.ITestOvercurrent.Value = bPoint.Position.X;
            framnTest.FaultType = bPoint.FaultType;
            UpdatePointIPickUp(newdata);
            framnTest.IsVoltageEnable = IsVoltageEnable;
            framnTest.DirectionalAngle.Value = newdata.DirectionalAngle.Value;
            var fltOC = (FaultTypesx)bPoint.FaultType;
            // Phase-to-phase fault types get the line-to-line voltage; all other fault types get
            // the line-to-neutral voltage.
            if (
                fltOC == FaultTypesx.L1L2
                || fltOC == FaultTypesx.L2L3
                || fltOC == FaultTypesx.L3L1
                )
            {
                framnTest.VoltageOvercurrent.Value = VoltageLL.Value;
            }
            else
            {
                framnTest.VoltageOvercurrent.Value = VoltageLN.Value;
            }
            // Output is forced to sinusoidal before the calculation so the fragment is never
            // calculated in another output mode.
            if (framnTest.AnalogeOutputMode != AnalogOutputModes.Sinusoidal)
                framnTest.AnalogeOutputMode = AnalogOutputModes.Sinusoidal;
            // Runs last so the calculation sees every value set above.
            framnTest.CalculateOvercurrentFromFrag();
        }

    }
}
