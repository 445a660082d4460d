/*
 * Builds the characteristic-diagram curves for the distance, differential or overcurrent view, and
 * keeps the current frame's fault values in step with the magnetic cursor. DrawZones regenerates
 * the device graphics and, for devices set to primary values, rescales the stored zone geometry in
 * place. It then passes each curve to CharacteristicViewCurveListAddAndAntiAlias. The differential
 * branch needs InitialDifferentialLineElements to have created the line items before the
 * generators fill them. The other handlers react to header, output-mode, hardware and RIO changes
 * by recomputing assessments, test info, visibility and the cursor, and cursor points are written
 * into the current frame's main fragment.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using MySystem;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
		/// <summary>
		/// Rebuilds the curves for the active view type; any type other than the three handled adds
		/// nothing. The primary-value scaling multiplies stored coordinates in place, so running it
		/// twice on the same objects compounds the factor; it relies on the graphic regenerated
		/// just before it.
		/// </summary>
		public void DrawZones()
        {
            // فعلا برای هر دستگاهی امپدانس به واحد اصلی تبدیل می شود
            double zoom_Ohm_To_Primary_Ohm = 1;
            if (RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues)
            {
                // The factor is the reciprocal of PrimaryBaseValue from the first row of the
                // decimal-places table. For example, a base of 0.5 gives 2, so a point (3, 4)
                // becomes (6, 8). This is floating-point division, so a zero base yields infinity
                // rather than an exception.
                zoom_Ohm_To_Primary_Ohm = 1.0 / (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[0][DTBLNumberOfDecimalPlaces.PrimaryBaseValue.ToString()] as NumberOfDecimalPlacesData).PrimaryBaseValue;
            }
            // The factor is passed in here as well, before the explicit rescaling below.
            RioData.Distance.GenerateGraphic(zoom_Ohm_To_Primary_Ohm);

            switch (CharacteristicViewData.Type)
            {
                case CharacteristicViewTypes.Distance:
                    // Every zone lookup below uses CollectionIndexerOption.AllItems, so the loop
                    // bound and the indexer count over the same set of zones.
                    _Zones zone = RioData.Distance.ProtectionDevice.Zones;

                    // مقاومت و امپدانس خط و نمودار اشکال
                    bool isSmoth = RioData.Distance.ProtectionDevice.AllZoneZMax() < Constants.ZMaxForSmoothTolerance;
                    if (RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues)
                    {
                        // Only the second point of the system line is scaled; the first point is
                        // left as generated.
                        RioData.Distance.ProtectedObject.SystemLine.Points[1].X *= zoom_Ohm_To_Primary_Ohm;
                        RioData.Distance.ProtectedObject.SystemLine.Points[1].Y *= zoom_Ohm_To_Primary_Ohm;
                    }

                    CharacteristicViewCurveListAddAndAntiAlias(RioData.Distance.ProtectedObject.SystemLine);

                    for (int i = 0; i < zone.Count(CollectionIndexerOption.AllItems); i++)
                    {
                        // Disabled zones are neither updated nor added to the curve list, so they
                        // keep whatever Visible value they had before.
                        if (zone[i, CollectionIndexerOption.AllItems].Enabled)
                        {
                            // A zone is shown only if it is active and belongs to the fault type
                            // chosen in the view.
                            zone[i, CollectionIndexerOption.AllItems].Visible = zone[i, CollectionIndexerOption.AllItems].ZoneActive && zone[i, CollectionIndexerOption.AllItems].BelongsToFaultType(CharacteristicViewData.FaultType);
                            if (RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues)
                            {
                                // Each shape element's reference, start and end points are scaled
                                // according to its type; element types other than line and arc are
                                // left untouched.
                                for (int indexShape = 0; indexShape < zone[i, CollectionIndexerOption.AllItems].Shape.ShapeElements.Count; indexShape++)
                                {
                                    switch (zone[i, CollectionIndexerOption.AllItems].Shape.ShapeElements[indexShape].Type)
                                    {
                                        case ShapeElementTypes.Line:
                                            LineElement lineShape = zone[i, CollectionIndexerOption.AllItems].Shape.ShapeElements[indexShape] as LineElement;
                                            lineShape.RefPoint.X = zoom_Ohm_To_Primary_Ohm * lineShape.RefPoint.X;
                                            lineShape.RefPoint.Y = zoom_Ohm_To_Primary_Ohm * lineShape.RefPoint.Y;
                                            lineShape.StartPoint.X = zoom_Ohm_To_Primary_Ohm * lineShape.StartPoint.X;
                                            lineShape.StartPoint.Y = zoom_Ohm_To_Primary_Ohm * lineShape.StartPoint.Y;
                                            lineShape.EndPoint.X = zoom_Ohm_To_Primary_Ohm * lineShape.EndPoint.X;
                                            lineShape.EndPoint.Y = zoom_Ohm_To_Primary_Ohm * lineShape.EndPoint.Y;
                                            break;
                                        case ShapeElementTypes.Arc:
                                            ArcElement arcShape = zone[i, CollectionIndexerOption.AllItems].Shape.ShapeElements[indexShape] as ArcElement;
                                            arcShape.RefPoint.X = zoom_Ohm_To_Primary_Ohm * arcShape.RefPoint.X;
                                            arcShape.RefPoint.Y = zoom_Ohm_To_Primary_Ohm * arcShape.RefPoint.Y;
                                            // An arc radius at or above ZmaxFormZoom keeps its
                                            // value, so very large arcs are not enlarged.
                                            // Tolerance arcs further down scale their radius
                                            // without this check.
                                            if (arcShape.Radius < Constants.ZmaxFormZoom)
                                            {
                                                arcShape.Radius = zoom_Ohm_To_Primary_Ohm * arcShape.Radius;
                                            }
                                            arcShape.StartPoint.X = zoom_Ohm_To_Primary_Ohm * arcShape.StartPoint.X;
                                            arcShape.StartPoint.Y = zoom_Ohm_To_Primary_Ohm * arcShape.StartPoint.Y;
                                            arcShape.EndPoint.X = zoom_Ohm_To_Primary_Ohm * arcShape.EndPoint.X;
                                            arcShape.EndPoint.Y = zoom_Ohm_To_Primary_Ohm * arcShape.EndPoint.Y;
                                            break;
                                    }
                                }
                                // The plotted LineItem points are stored apart from the element
                                // geometry, so they need their own pass or the drawn curve would
                                // stay in secondary units.
                                for (int iPoint = 0; iPoint < zone[i, CollectionIndexerOption.AllItems].Shape.LineItem.NPts; iPoint++)
                                {
                                    zone[i, CollectionIndexerOption.AllItems].Shape.LineItem.Points[iPoint].X *= zoom_Ohm_To_Primary_Ohm;
                                    zone[i, CollectionIndexerOption.AllItems].Shape.LineItem.Points[iPoint].Y *= zoom_Ohm_To_Primary_Ohm;
                                }
                                // Tolerance elements get the same per-type scaling, and then their
                                // own plotted points are scaled inside the same iteration.
                                for (int j = 0; j < zone[i, CollectionIndexerOption.AllItems].TolElementList.Count; j++)
                                {
                                    switch (zone[i, CollectionIndexerOption.AllItems].TolElementList[j].Type)
                                    {
                                        case ShapeElementTypes.Line:
                                            LineElement lineShape = zone[i, CollectionIndexerOption.AllItems].TolElementList[j] as LineElement;
                                            lineShape.RefPoint.X = zoom_Ohm_To_Primary_Ohm * lineShape.RefPoint.X;
                                            lineShape.RefPoint.Y = zoom_Ohm_To_Primary_Ohm * lineShape.RefPoint.Y;
                                            lineShape.StartPoint.X = zoom_Ohm_To_Primary_Ohm * lineShape.StartPoint.X;
                                            lineShape.StartPoint.Y = zoom_Ohm_To_Primary_Ohm * lineShape.StartPoint.Y;
                                            lineShape.EndPoint.X = zoom_Ohm_To_Primary_Ohm * lineShape.EndPoint.X;
                                            lineShape.EndPoint.Y = zoom_Ohm_To_Primary_Ohm * lineShape.EndPoint.Y;
                                            break;
                                        case ShapeElementTypes.Arc:
                                            ArcElement arcShape = zone[i, CollectionIndexerOption.AllItems].TolElementList[j] as ArcElement;
                                            arcShape.RefPoint.X = zoom_Ohm_To_Primary_Ohm * arcShape.RefPoint.X;
                                            arcShape.RefPoint.Y = zoom_Ohm_To_Primary_Ohm * arcShape.RefPoint.Y;
                                            arcShape.Radius = zoom_Ohm_To_Primary_Ohm * arcShape.Radius;
                                            arcShape.StartPoint.X = zoom_Ohm_To_Primary_Ohm * arcShape.StartPoint.X;
                                            arcShape.StartPoint.Y = zoom_Ohm_To_Primary_Ohm * arcShape.StartPoint.Y;
                                            arcShape.EndPoint.X = zoom_Ohm_To_Primary_Ohm * arcShape.EndPoint.X;
                                            arcShape.EndPoint.Y = zoom_Ohm_To_Primary_Ohm * arcShape.EndPoint.Y;
                                            break;
                                    }
                                    for (int iPoint = 0; iPoint < zone[i, CollectionIndexerOption.AllItems].TolElementList[j].LineItem.NPts; iPoint++)
                                    {
                                        zone[i, CollectionIndexerOption.AllItems].TolElementList[j].LineItem.Points[iPoint].X *= zoom_Ohm_To_Primary_Ohm;
                                        zone[i, CollectionIndexerOption.AllItems].TolElementList[j].LineItem.Points[iPoint].Y *= zoom_Ohm_To_Primary_Ohm;
                                    }
                                }
                                // The zone's Z value is scaled too, so reach comparisons made
                                // later use the same units as the drawn shape.
                                zone[i, CollectionIndexerOption.AllItems].Z *= zoom_Ohm_To_Primary_Ohm;
                            }
                            // The main shape curve is added whether or not Visible was set true
                            // above.
                            CharacteristicViewCurveListAddAndAntiAlias(zone[i, CollectionIndexerOption.AllItems].Shape.LineItem);
                            foreach (ShapeElement shElement in zone[i, CollectionIndexerOption.AllItems].TolElementList)
                            {
                                // The smoothing flag is set on each tolerance curve just before it
                                // is added, so it follows the current zone set on every draw.
                                shElement.LineItem.Line.IsSmooth = isSmoth;
                                CharacteristicViewCurveListAddAndAntiAlias(shElement.LineItem);
                            }
                        }
                    }
                    break;
                case CharacteristicViewTypes.Differential:
                    // Creates only the line items that are still null; existing ones are reused
                    // and refilled.
                    InitialDifferentialLineElements();

                    // The red-line list is cleared and refilled with a fixed number of fresh items
                    // on each draw, so the generator always receives exactly MaxNumberOfRedLine
                    // empty items.
                    MainCharacteristicLNListRedLineItemList.Clear();
                    for (int i = 0; i < Constants.MaxNumberOfRedLine; i++)
                    {
                        MainCharacteristicLNListRedLineItemList.Add(new LineItem("Red"));
                    }

                    {//بزرگترین مقدار ایدیف یا ایبایس
                        // MaxX starts at twice the view's ImpXmax, for example 5 gives 10. It is
                        // passed by ref, so the trip-characteristic generator can change it, and
                        // the system graphic below uses the value it leaves.
                        MaxX = CharacteristicViewData.ImpXmax * 2;   // XMax یا Ibias
                        RioData.Differential.GenerateTripCharGraphics(MainCharacteristicLLLineItem, MainCharacteristicLNLineItem, MainCharacteristicLNListRedLineItemList, LowBandToleranceLLLineItem, LowBandToleranceLNLineItem, UpBandToleranceLLLineItem, UpBandToleranceLNLineItem, ref MaxX);
                    }
                    // The red lines go into the curve list before the system and main curves, so
                    // they are added first.
                    for (int i = 0; i < Constants.MaxNumberOfRedLine; i++)
                    {
                        CharacteristicViewCurveListAddAndAntiAlias(MainCharacteristicLNListRedLineItemList[i]);
                    }

                    RioData.Differential.GenerateSystemGraphic(IdiffGLineItem, IdiffGGLineItem, SlopeLineItem, MaxX);
                    CharacteristicViewCurveListAddAndAntiAlias(IdiffGLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(IdiffGGLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(SlopeLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(MainCharacteristicLLLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(MainCharacteristicLNLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(LowBandToleranceLLLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(UpBandToleranceLLLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(LowBandToleranceLNLineItem);
                    CharacteristicViewCurveListAddAndAntiAlias(UpBandToleranceLNLineItem);

                    // The view's fault-type number is reinterpreted as FaultTypesx to choose which
                    // family of curves is shown.
                    FaultTypesx fault = (FaultTypesx)CharacteristicViewData.FaultType;

                    {
                        // The LL characteristic is shown for the single-ground faults and ABCG;
                        // the LN characteristic and its red lines are shown for the phase fault
                        // types.
                        MainCharacteristicLLLineItem.IsVisible = fault == FaultTypesx.AG || fault == FaultTypesx.BG || fault == FaultTypesx.CG || fault == FaultTypesx.ABCG;
                    }
                    {
                        MainCharacteristicLNLineItem.IsVisible = fault == FaultTypesx.Phase || fault == FaultTypesx.PhaseToPhase || fault == FaultTypesx.PhaseToPhaseToG;
                    }
                    for (int iLine = 0; iLine < MainCharacteristicLNListRedLineItemList.Count; iLine++)
                    {
                        MainCharacteristicLNListRedLineItemList[iLine].IsVisible = fault == FaultTypesx.Phase || fault == FaultTypesx.PhaseToPhase || fault == FaultTypesx.PhaseToPhaseToG;
                    }
                    {
                        // Each tolerance band follows the same fault-type split as its main curve,
                        // and is also hidden unless ImpShow_Curve_Tolerance is set.
                        UpBandToleranceLLLineItem.IsVisible = (fault == FaultTypesx.AG || fault == FaultTypesx.BG || fault == FaultTypesx.CG || fault == FaultTypesx.ABCG) && CharacteristicViewData.ImpShow_Curve_Tolerance;
                    }
                    {
                        LowBandToleranceLLLineItem.IsVisible = (fault == FaultTypesx.AG || fault == FaultTypesx.BG || fault == FaultTypesx.CG || fault == FaultTypesx.ABCG) && CharacteristicViewData.ImpShow_Curve_Tolerance;
                    }
                    {
                        UpBandToleranceLNLineItem.IsVisible = (fault == FaultTypesx.Phase || fault == FaultTypesx.PhaseToPhase || fault == FaultTypesx.PhaseToPhaseToG) && CharacteristicViewData.ImpShow_Curve_Tolerance;
                    }
                    {
                        LowBandToleranceLNLineItem.IsVisible = (fault == FaultTypesx.Phase || fault == FaultTypesx.PhaseToPhase || fault == FaultTypesx.PhaseToPhaseToG) && CharacteristicViewData.ImpShow_Curve_Tolerance;
                    }
                    // The chained assignment gives the upper bands of both families, and on the
                    // next line the lower bands, the single tolerance colour from the view
                    // settings.
                    UpBandToleranceLLLineItem.Line.Color = UpBandToleranceLNLineItem.Line.Color = CharacteristicViewData.ImpColor_Tolerance;
                    LowBandToleranceLLLineItem.Line.Color = LowBandToleranceLNLineItem.Line.Color = CharacteristicViewData.ImpColor_Tolerance;

                    break;
                case CharacteristicViewTypes.Overcurrent:
                    // A new GraphicData is built on every draw, carrying the fault type,
                    // directional angle and current range from the view and current fragment.
                    GraphicData graphic = new GraphicData();
                    graphic.Essential.FaultType = (OvercurrentFaultTypes)CharacteristicViewData.FaultType;
                    graphic.Essential.Angle = CurrentFrag.DirectionalAngle.Value;
                    graphic.IMin = CharacteristicViewData.ImpXmin;
                    graphic.IMax = CharacteristicViewData.ImpXmax;
                    // Active elements are refreshed before generation, so the curves reflect the
                    // current element settings.
                    RioData.Overcurrent.UpdateActiveElements();
                    RioData.Overcurrent.GenerateGraphic(graphic);
                    // The tolerance fill is added only when the upper tolerance curve has points.
                    if (graphic.UpperToleranceLineItem.NPts > 0)
                    {
                        CharacteristicViewCurveListAddAndAntiAlias(graphic.ToleranceFill);
                    }
                    for (int i = 0; i < graphic.MainCurve.Count; i++)
                    {
                        CharacteristicViewCurveListAddAndAntiAlias(graphic.MainCurve[i]);
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Lazy creation keeps the same LineItem instances across draws. Because of this, the
        /// idiff&gt; and idiff&gt;&gt; labels are built from the parameter values at first creation
        /// only and do not follow later changes.
        /// </summary>
        public void InitialDifferentialLineElements()
        {
            if (MainCharacteristicLLLineItem == null)
            {
                MainCharacteristicLLLineItem = new LineItem("Operating Characteristic LL");
            }
            if (MainCharacteristicLNLineItem == null)
            {
                MainCharacteristicLNLineItem = new LineItem("Operating Characteristic LN");
            }
            if (MainCharacteristicLNListRedLineItemList == null)
            {
                MainCharacteristicLNListRedLineItemList = new List<LineItem>();
            }
            if (UpBandToleranceLLLineItem == null)
            {
                UpBandToleranceLLLineItem = new LineItem("Upper Tolerance LL");
            }
            if (LowBandToleranceLLLineItem == null)
            {
                LowBandToleranceLLLineItem = new LineItem("Lower Tolerance LL");
            }
            if (UpBandToleranceLNLineItem == null)
            {
                UpBandToleranceLNLineItem = new LineItem("Upper Tolerance LN");
            }
            if (LowBandToleranceLNLineItem == null)
            {
                LowBandToleranceLNLineItem = new LineItem("Lower Tolerance LN");
            }
            if (IdiffGLineItem == null)
            {
                IdiffGLineItem = new LineItem("idiff> : " + RioData.Differential.DiffBias.Diff.IDiffGParameter.Data.ToString());
            }
            if (IdiffGGLineItem == null)
            {
                IdiffGGLineItem = new LineItem("idiff>> : " + RioData.Differential.DiffBias.Diff.IDiffGGParameter.Data.ToString());
            }
            if (SlopeLineItem == null)
            {
                SlopeLineItem = new LineItem("Slope");
            }
        }
		/// <summary>
		/// A header change is passed on as a Header measurement update for the given frame.
		/// </summary>
		public void frame_HeaderChanged(int frameIndex)
        {
            UpdateMeaserment(StateOperations.Header, frameIndex);
        }
		/// <summary>
		/// Recomputes the assessments first, then the test info and visibility, and finally moves
		/// the cursor to the current frame's fault impedance. CurrentFrameIndex must be a valid
		/// index into TestNear.FrameList.
		/// </summary>
		public void OnAnalogModeOutputChange()
            {
                UpdateRampAssessment(StateOperations.FrameType, CurrentFrameIndex);
                UpdateTransientAssessment(StateOperations.FrameType, CurrentFrameIndex);
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);

                UpdateGraphVisibility();
                
                SetMagneticCursorPosition(TestNear.FrameList[CurrentFrameIndex].FragMain.ZFault);
            }
			
		private void UpdateTestHardwareChange()
        {
            // When TestNear is null, only the frame update is skipped; signal visibility and the
            // measurement update still run.
            if (TestNear != null)
            {
                TestNear.UpdateFramesHardwareChange();
            }
            UpdateVisibilityOfCalculatedSignals();
            UpdateMeaserment(StateOperations.Hardware, CurrentFrameIndex);
        }

        /// <summary>
        /// For each frame in the define, fix or calculation modes, re-resolves OfValue from the
        /// refreshed Of list, then lets the test update its frames for the RIO change. TestNear is
        /// used without a null check here.
        /// </summary>
        private void UpdateTestRioChange()
        {
            UpdateOfList();

            for (int iFrame = 0; iFrame < TestNear.FrameList.Count; iFrame++)
            {
                _BaseFrag frag = TestNear.FrameList[iFrame].FragMain;
                if (frag.AnalogeOutputMode == AnalogOutputModes.Define || frag.AnalogeOutputMode == AnalogOutputModes.Fix || frag.AnalogeOutputMode == AnalogOutputModes.Calculation)
                {
                    UpdateOfList();
                    // OfList and OfValue are parallel lists per fault type. If the frame's Of is
                    // found at index 2, OfValue[faultType][2] is copied; if it is not found,
                    // OfValue keeps its old value.
                    int index = OfList[frag.FaultType].FindIndex(of => of == frag.Of);
                    if (index != -1)
                    {
                        frag.OfValue = OfValue[frag.FaultType][index];
                    }
                }
            }

            TestNear.UpdateFramesRioChange(true);
        }

        /// <summary>
        /// Writes a clicked point into the main fragment according to the output mode. In
        /// differential mode Y goes to Idiff and X to IBias. In overcurrent mode only X is used. In
        /// every other mode X and Y become the real and imaginary fault impedance.
        /// </summary>
        public void SetMagneticInQuickInRunning(PointPair point)
        {
            _BaseFrag frag = CurrentFrame.FragMain;
            if (CurrentAnalogOutputMode == AnalogOutputModes.Differential)
            {
                frag.Idiff.Value = point.Y;
                frag.IBias.Value = point.X;
            }
            else if (CurrentAnalogOutputMode == AnalogOutputModes.Overcurrent)
            {
                frag.ITestOvercurrent.Value = point.X;
            }
            else
            {
                frag.ZFault_Real.Value = point.X;
                frag.ZFault_Image.Value = point.Y;
            }
            // The updated fragment is copied into OldFrag_Copy, so the copy reflects only the
            // values set above.
            OldFrag_Copy.Copy(frag, true, false);
        }

        /// <summary>
        /// Applies the quick update first and then fills in the derived fields. The copy to
        /// OldFrag_Copy therefore happens before ZPercent and ZFault_Phase are set here.
        /// </summary>
        public void SetMagneticInExceptQuickInRunning(PointPair point)
        {
            SetMagneticInQuickInRunning(point);

            _BaseFrag frag = CurrentFrame.FragMain;
            Complex complex = new Complex(point.X, point.Y);
            if (CurrentAnalogOutputMode == AnalogOutputModes.Define || CurrentAnalogOutputMode == AnalogOutputModes.Fix || CurrentAnalogOutputMode == AnalogOutputModes.Calculation)
            {
                // The percentage is the impedance magnitude relative to OfValue. For example, the
                // point (3, 4) has magnitude 5, and with OfValue 10 it gives 50.
                frag.ZPercent.Value = (complex.Magnitude * 100) / frag.OfValue;
                frag.ZFault_Phase.Value = complex.Angle;
            }
            else if (CurrentAnalogOutputMode == AnalogOutputModes.Differential)
            {
                // These repeat the differential and overcurrent writes made by the quick method,
                // with the same values.
                frag.Idiff.Value = complex.Imaginary;
                frag.IBias.Value = complex.Real;
            }
            else if (CurrentAnalogOutputMode == AnalogOutputModes.Overcurrent)
            {
                frag.ITestOvercurrent.Value = complex.Real;
            }
        }


        /// <summary>
        /// Optionally pushes content into the fragment, then decides the quick type. ResetQuick is
        /// chosen only when the frame has more than two fragments, this fragment is its reset
        /// fragment and reset-quick is enabled; otherwise it is UpdteValue. Test info is recomputed
        /// before the cursor is loaded and its shape calculated, and visibility is updated last.
        /// </summary>
        public void CorrectQuickTypeAndCalculateTestInfoAndLoadMagneticAndUpdateVisibility(_BaseFrag frag, Content c, bool doUpdateValues)
        {
            if (doUpdateValues)
                frag.UpdateValue(c);
            CurrentFrame.quickType = QuickType.UpdteValue;
            if (CurrentFrame.FragList.Count > 2 && CurrentFrame.FragReset == frag && CurrentFrame.ApplyResetQuick)
            {
                CurrentFrame.quickType = QuickType.ResetQuick;
            }
            CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            LoadMagneticCursor();
            CalculateMagneticCursorShape_Normal(TestNear, MagneticCursor);
            UpdateGraphVisibility();
        }
    }
}
