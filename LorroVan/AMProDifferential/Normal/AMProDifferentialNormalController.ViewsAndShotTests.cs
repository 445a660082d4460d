/*
 * Builds the near-end test sequence and the default signal and characteristic views for the normal
 * differential controller, then evaluates and tabulates shot test points against the trip
 * characteristic. InitTestNear assembles prefault, fault and post-fault frames, and
 * CalcShotPointValues later reads limits from the second frame of a test. CalcTestPointTimes sorts
 * a point into a zone and sets its time limits from the trip curve and its tolerance bands.
 * AddShotTest and InsertShotTest store each evaluated point in the shot table.
 * UpdateAllPointAndCurve reads those stored points back to size the X range (MaxX) and redraw the
 * characteristic.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using LorroVan.Medium;
using LorroVan.Properties;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using ZedGraph;

namespace LorroVan.AMProDifferential.Normal
{
    public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
    {
        #region Protected Methods

        /// <summary>
        /// Frames are added to TestNear in a fixed order: prefault, fault, post-fault. The fault
        /// frame therefore sits at index 1 of the frame list, the index CalcShotPointValues reads
        /// its Idiff and IBias limits from.
        /// </summary>
        protected override void InitTestNear()
        {
            TestNear.HavePreFault = true;

            _Frame preFaultFrame = new _Frame("Prefault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(preFaultFrame);
            _BaseFrag preFaultFrag1 = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            preFaultFrame.AddFrag(preFaultFrag1);
            // The prefault state ends on its 0.1 time-out alone; no binary input can end it early.
            preFaultFrame.TriggerSetting.TimeOut.Value = 0.1;
            preFaultFrame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;


            _Frame faultFrame = new _Frame("Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(faultFrame);
            _BaseFrag faultFrag1 = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            faultFrag1.AnalogeOutputMode = AnalogOutputModes.SinglePhase;


            faultFrame.AddFrag(faultFrag1);
            // The fault state ends at 1.5 or on a binary input, whichever comes first. Its delay
            // after trigger is linked to the XRIO trip-time entry instead of a fixed number.
            faultFrame.TriggerSetting.TimeOut.Value =1.5;
            faultFrame.TriggerSetting.StateTerminationType =Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
            faultFrame.TriggerSetting.Conditions[0]           =Trigger.TriggerConditions._01;
            faultFrame.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME", 1, 0);
            // Every vector view entry is put in differential mode with V and A set to 0.0000001.
            // This runs before faultFrag1.UpdateValue(), so that call sees these values.
            for (int ii=0;ii<VectorViewData.Count;ii++)
            {
                for (int j = 0; j < VectorViewData[ii].Count; j++)
                {
                    VectorViewData[ii][j].Menue_Differential = true;
                    VectorViewData[ii][j].txt_V = 0.0000001;
                    VectorViewData[ii][j].txt_A = 0.0000001;
                }
            }
            faultFrag1.UpdateValue();
            // The two extra fault fragments are built with false as their last argument, unlike
            // the main fragment of each frame, which gets true.
            _BaseFrag faultFrag2 = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            faultFrame.AddFrag(faultFrag2);
            _BaseFrag faultFrag3 = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            faultFrame.AddFrag(faultFrag3);


            _Frame postFaultFrame = new _Frame("Post Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(postFaultFrame);
            _BaseFrag postFaultFrag1 = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            postFaultFrame.AddFrag(postFaultFrag1);
            // The post-fault state mirrors the prefault one: it ends on a 0.1 time-out only.
            postFaultFrame.TriggerSetting.TimeOut.Value = 0.1;
            postFaultFrame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;


            // Both test-info objects are loaded from TestNear, so this must stay after all three
            // frames have been added.
            MagneticCursor.TestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.DifferentialNormal, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        /// <summary>
        /// Sets up the signal view for a new test: the time window, the cursors, the two current
        /// diagrams and the digital diagram, and the binary signal titles.
        /// </summary>
        public override void InitSignalViewSaveLoad()
        {
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);
            ValidationSignalViewData();

            // The window runs from -0.1 to 1.6, a width of 1.7. That is the sum of the three frame
            // time-outs, 0.1 + 1.5 + 0.1.
            SignalViewData.Tmin = -0.1;
            SignalViewData.Tmax = 1.6;


            SignalViewData.C1Time = -0.1;
            SignalViewData.C2Time = 1.6;
            SignalViewData.C3Time = -0.1;
            // C4 to C6 are differences of C1 to C3, so C1 to C3 must be set first. With these
            // values C4 = 1.6 - (-0.1) = 1.7, C5 = -0.1 - 1.6 = -1.7 and C6 = -0.1 - (-0.1) = 0.
            SignalViewData.C4Time = SignalViewData.C2Time - SignalViewData.C1Time;
            SignalViewData.C5Time = SignalViewData.C3Time - SignalViewData.C2Time;
            SignalViewData.C6Time = SignalViewData.C1Time - SignalViewData.C3Time;

            SaveAndLoadZedGraphs z;
            // Each diagram is looked up and changed only when the lookup returns an object. A
            // missing diagram is skipped rather than failing.
            z = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa];
            if (z != null)
            {
                // Ia and Ib get the same Y range, -0.0055 to 0.00552.
                z.Ymin = -0.0055;
                z.Ymax = 0.00552;
                z.Visibility = true;
            }

            z = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIb];
            if (z != null)
            {
                z.Ymin = -0.0055;
                z.Ymax = 0.00552;
                z.Visibility = true;
            }

            z = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcDigital];
            if (z != null)
            {
                z.Visibility = true;
            }

            // Every title is reset to "Not Used" first, then the first two are renamed. The list
            // must therefore hold at least two entries.
            for (int i = 0; i < SignalViewData.ShowActualSignalsInDiagrams.Count; i++)
            {
                SignalViewData.ShowActualSignalsInDiagrams[i].SignalTitle = "Not Used";
            }

            SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
            SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";
        }

        /// <summary>
        /// Replaces CharacteristicViewData with a fresh object. InitTestNear passes this property
        /// to each _Frame, and UpdateAllPointAndCurve reads ImpXmax from it.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();
            // The plot spans X 0 to 9 and Y 0 to 2.3. ImpXmax = 9 also enters the MaxX
            // calculation, so it alone gives MaxX = 9 * 1.2 = 10.8 when no element lies further
            // right.
            CharacteristicViewData.ImpXmin = 0.0;
            CharacteristicViewData.ImpXmax = 9.0;
            CharacteristicViewData.ImpYmin = 0.0;
            CharacteristicViewData.ImpYmax = 2.3;

            // All interactive modes (zoom, pan, snapping, optimizing, act-point and zone markers)
            // start switched off.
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

            // The tolerance band, line angles, results, shots and check and search lines are
            // shown, on a Cartesian rather than a polar grid.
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
        /// Creates the four magnetic elements that follow the mouse: a point cursor, a check line,
        /// a search line and a stability point. All four are drawn in magenta.
        /// </summary>
        protected override void InitCursor()
        {
            MagneticCursor = new DifferentialNormalTestPointElement(XRioData, HardwareData, GlobalSetting);

            MagneticCursor.Label = "Magnetic Cursor";
            MagneticCursor.LineItem = new LineItem("", new double[] { 0 }, new double[] { 0 }, Color.Magenta, SymbolType.Plus, 12.0F);
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;

            // Both lines are built at the origin with zero extents. Both constructors are passed
            // TestTypes.Check; the search line is switched to Search afterwards.
            MagneticCheckLine = new DifferentialNormalTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), 0, 0, 0, 0, TestTypes.Check);
            MagneticCheckLine.Label = "Magnetic CheckLine";
            MagneticCheckLine.LineElement.LineItem.Color = Color.Magenta;
            MagneticCheckLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCheckLine.LineElement.LineItem.Symbol.Size =3;
            MagneticCheckLine.TestType =TestTypes.Check;

            MagneticSearchLine = new DifferentialNormalTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), 0, 0, 0, 0, TestTypes.Check);
            MagneticSearchLine.Label = "Magnetic SearchLine";
            MagneticSearchLine.LineElement.LineItem.Color =Color.Magenta;
            MagneticSearchLine.LineElement.LineItem.Symbol.Type =SymbolType.Circle;
            MagneticSearchLine.LineElement.LineItem.Symbol.Size=3;
            MagneticSearchLine.TestType =TestTypes.Search;


            MagneticStability = new DifferentialNormalStability(XRioData, HardwareData, GlobalSetting, new Complex(0, 0),0, TestTypes.Check);
            MagneticStability.Label = "Magnetic StabilityLine";
            // The stability element gets the same plus-shaped marker, size 12, as the cursor, so
            // the two look alike on the plot.
            MagneticStability.LineItem = new LineItem("", new [] { 0.0 }, new [] { 0.0 }, Color.Magenta, SymbolType.Plus, 12.0F);
            MagneticStability.LineItem.Symbol.IsAntiAlias = true;
        }

        /// <summary>
        /// Fetches the upper and lower tolerance bands for the line's fault type and hands them to
        /// the shared differential routine. MaxX is passed by reference, so the band calls can
        /// change the field itself.
        /// </summary>
        public override void FindBandsAndCriticalPoints(BaseTestLineElement tle, List<PointPairList> pplBands)
        {
            PointPairList upBand = RioData.Differential.GetTripCharacteristicUperBandPoints(tle.FaultType, ref MaxX);
            PointPairList lowBand = RioData.Differential.GetTripCharacteristicLowerBandPoints(tle.FaultType, ref MaxX);
            FindBandAndCriticalPointsDifferential(tle, upBand, lowBand);

        }

        /// <summary>
        /// Decides the zone of a test point and its time limits, then calls the base method, which
        /// runs on every path. The zone is -1 when there is no trip curve or the point can see the
        /// curve.
        /// </summary>
        public override void CalcTestPointTimes(BaseTestPointElement tpe)
        {
            DifferentialNormalTestPointElement tleDifferential = tpe as DifferentialNormalTestPointElement;

            // Works on a copy of MaxX, so the by-reference curve calls below cannot change the
            // controller's MaxX.
            double maxXinpl = MaxX;
            PointPairList trippingCurves = RioData.Differential.GetTripCharacteristicPoints(tpe.FaultType, ref maxXinpl);

            if (trippingCurves == null || trippingCurves.Count == 0)
            {
                tpe.ZoneIndex = -1;
                SetPointTimesByZoneIndex(tpe);
            }
            else
            {
                // The segment from the point to (0, IdiffbiasMax) is tested against the trip
                // curve. With no crossing, the zone is 0 below IDiffGG and 1 at or above it. For
                // example, if IDiffGG were 8, a point at Y 1.5 gets zone 0 and one at Y 9 gets
                // zone 1. With a crossing, the zone is -1.
                if (Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(0, Constants.IdiffbiasMax), trippingCurves) == null)
                    tpe.ZoneIndex = tpe.Position.Y < RioData.Differential.DiffBias.Diff.IDiffGG ? 0 : 1;
                else
                    tpe.ZoneIndex = -1;
                SetPointTimesByZoneIndex(tpe);

                // Shot points also get band-based limits. The segment to (-IdiffbiasMax,
                // IdiffbiasMax) is crossed with the upper and lower tolerance bands.
                if (tpe.TestType == TestTypes.Shot)
                {
                    PointPairList upBand = RioData.Differential.GetTripCharacteristicUperBandPoints(tpe.FaultType, ref maxXinpl);
                    PointPairList lowBand = RioData.Differential.GetTripCharacteristicLowerBandPoints(tpe.FaultType, ref maxXinpl);

                    PointPair ppIn_LLLUpBand = Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-Constants.IdiffbiasMax, Constants.IdiffbiasMax), upBand);
                    PointPair ppIn_LLLLowBand = Mathematics.CalcCrossCurveWithPoint(tpe.Position, new PointPair(-Constants.IdiffbiasMax, Constants.IdiffbiasMax), lowBand);


                    // The flag starts at 0 and changes only when the segment crosses the upper
                    // band but not the lower one.
                    tleDifferential.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = 0;

                    if (ppIn_LLLUpBand != null && ppIn_LLLLowBand == null)//if bandgen is generated in the under region of characteristic
                    {
                        // In that case the maximum time becomes 1e16. The minimum depends on where
                        // a vertical line at the point's X meets the trip curve: at IDiffGG (per
                        // Mathematics.IsEqual with argument 3) it takes TMinGG and flag 2,
                        // otherwise TMinG and flag 1.
                        tpe.OutputMaxDouble = 1e16;
                        if (Mathematics.IsEqual(Mathematics.CalcCrossCurveWithPoint(new PointPair(tpe.Position.X, 0), new PointPair(tpe.Position.X, Constants.IdiffbiasMax), trippingCurves).Y, RioData.Differential.DiffBias.Diff.IDiffGG, 3))
                        {
                            tpe.OutputMinDouble = RioData.Differential.TMinGG;
                            tleDifferential.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = 2;
                        }
                        else
                        {
                            tpe.OutputMinDouble = RioData.Differential.TMinG;
                            tleDifferential.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = 1;
                        }
                    }
                }
            }
            base.CalcTestPointTimes(tpe);
        }

        /// <summary>
        /// Keeps the stability marker at the same position as the cursor.
        /// </summary>
        public override void SetMagneticCursorPosition_FromPoint(PointPair point)
        {
            base.SetMagneticCursorPosition_FromPoint(point);
            MagneticStability.Position = point;
        }

        /// <summary>
        /// Copies the point's colour, Idiff and Ibias to the cursor.
        /// </summary>
        public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            base.SetMagneticCursorExtraData(tpe);
            DifferentialNormalTestPointElement tpeDifferential = tpe as DifferentialNormalTestPointElement;
            MagneticCursor.OutputNom.ReadOnlyColor = tpe.OutputNom.ReadOnlyColor;
            MagneticCursor.Idiff.Value = tpeDifferential.Idiff.Value;
            MagneticCursor.Ibias.Value = tpeDifferential.Ibias.Value;
            // The stability test current follows the cursor's Ibias, so this must stay after Ibias
            // has been copied.
            MagneticStability.ITest.Value = MagneticCursor.Ibias.Value;

        }
        /// <summary>
        /// After the base refresh, also redraws the check-line and search-line items.
        /// </summary>
        protected override void RefreshAllLineItem()
        {
            base.RefreshAllLineItem();
            RefreshCheckLineAndSearchLineItem();
        }

        /// <summary>
        /// Keeps the check line, search line and stability element on the controller's current
        /// fault type.
        /// </summary>
        protected override void SetFaultTypeOfOtherMagnetic()
        {
            MagneticCheckLine.FaultType = FaultType;
            MagneticSearchLine.FaultType = FaultType;
            MagneticStability.FaultType = FaultType;
        }

        /// <summary>
        /// Fills in a shot point's state, times, marker style and current limits from a test.
        /// </summary>
        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            DifferentialNormalTestPointElement tleDifferential = tpe as DifferentialNormalTestPointElement;

            // UpdateTest runs first, so the error flags checked next describe this point.
            UpdateTest(test, tleDifferential);


            // An error in the test or its test info marks the point Out_Of_Range. Its minimum,
            // maximum and nominal times then become NaN instead of being calculated.
            tpe.State = test.HaveError || tpe.TestInfo.HaveError ? TestState.Out_Of_Range : TestState.Not_Tested;
            if (tpe.State == TestState.Out_Of_Range)
            {
                tpe.OutputMinDouble = Double.NaN;
                tpe.OutputMaxDouble = Double.NaN;
                tpe.OutputNomDouble = Double.NaN;
            }
            else
            {
                CalcTestPointTimes(tleDifferential);
            }


            tpe.LineItem.Symbol.Type = SymbolType.Circle;
            tpe.LineItem.Symbol.IsAntiAlias = true;
            tpe.LineItem.Symbol.Size = 10;
            // The marker border shows the state: magenta for Out_Of_Range, gray otherwise.
            tpe.LineItem.Symbol.Border.Color = (tpe.State == TestState.Out_Of_Range) ? Color.Magenta : Color.Gray;
            tpe.LineItem.Symbol.Border.Width = 2;
            tpe.LineItem.Symbol.DoChangeSizeScale = false;
            // Idiff and Ibias limits come from the main fragment of frame index 1, which is the
            // fault frame in the order InitTestNear builds.
            _BaseFrag fb = test.FrameList[1].FragMain;
            tleDifferential.Idiff.Min       =fb.Idiff.Min;
            tleDifferential.Idiff.Max       =fb.Idiff.Max;
            tleDifferential.Ibias.Min       =fb.IBias.Min;
            tleDifferential.Ibias.Max       =fb.IBias.Max;
        }

        #endregion

        /// <summary>
        /// UpdateAllPointAndCurve clears and refills this list, so it must be assigned before that
        /// method runs.
        /// </summary>
        public List<Double> AllPoints { get; set; }


        /// <summary>
        /// Builds a new shot element at tpe's position, evaluates it, and appends it as a table
        /// row. The new element, not tpe, is stored in colObject, where UpdateAllPointAndCurve
        /// reads it back.
        /// </summary>
        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {

            DifferentialNormalTestPointElement tpeDifferential = new DifferentialNormalTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);
            CalcShotPointValues(test, tpeDifferential);

            DataRow dr = DtblShot[faultType].NewRow();
            // The image column shows notTested for a usable point and outOfRange for any other
            // state.
            dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (tpeDifferential.State == TestState.Not_Tested) ? Resources.notTested : Resources.outOfRange;  //State
            dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = tpeDifferential.StateContent;  //State Content
            dr[ShotTableColumnNames.colIdiff.ToString()] = tpeDifferential.Idiff;
            dr[ShotTableColumnNames.colIbias.ToString()] = tpeDifferential.Ibias;
            dr[MutualShotTableColumns.colTNom.ToString()] = tpeDifferential.OutputNom;
            dr[MutualShotTableColumns.colTAct.ToString()] = tpeDifferential.OutputAct;
            dr[MutualShotTableColumns.colDev.ToString()] = tpeDifferential.Dev;
            dr[MutualShotTableColumns.colDev_Sec.ToString()] = tpeDifferential.Dev_Sec;
            dr[MutualShotTableColumns.colTMin.ToString()] = tpeDifferential.OutputMin;
            dr[MutualShotTableColumns.colTMax.ToString()] = tpeDifferential.OutputMax;
            dr[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tpeDifferential.UserComment;
            dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tpeDifferential;
            // The marker is added to the plot and pushed to the cursor before the row joins the
            // table.
            CharacteristicViewCurveListAddAndAntiAlias(tpeDifferential.LineItem);
            SetMagneticCursorExtraData(tpeDifferential);
            DtblShot[faultType].Rows.Add(dr);
        }

        /// <summary>
        /// Same as AddShotTest, except that the row is placed at index instead of being appended.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            DifferentialNormalTestPointElement tpeDifferential = new DifferentialNormalTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);
            CalcShotPointValues(test, tpeDifferential);

            DataRow dr = DtblShot[faultType].NewRow();
            dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (tpeDifferential.State == TestState.Not_Tested) ? Resources.notTested : Resources.outOfRange;  //State
            dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = tpeDifferential.StateContent;  //State Content
            dr[ShotTableColumnNames.colIdiff.ToString()] = tpeDifferential.Idiff;
            dr[ShotTableColumnNames.colIbias.ToString()] = tpeDifferential.Ibias;
            dr[MutualShotTableColumns.colTNom.ToString()] = tpeDifferential.OutputNom;
            dr[MutualShotTableColumns.colTAct.ToString()] = tpeDifferential.OutputAct;
            dr[MutualShotTableColumns.colDev.ToString()] = tpeDifferential.Dev;
            dr[MutualShotTableColumns.colDev_Sec.ToString()] = tpeDifferential.Dev_Sec;
            dr[MutualShotTableColumns.colTMin.ToString()] = tpeDifferential.OutputMin;
            dr[MutualShotTableColumns.colTMax.ToString()] = tpeDifferential.OutputMax;
            dr[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tpeDifferential.UserComment;
            dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tpeDifferential;
            CharacteristicViewCurveListAddAndAntiAlias(tpeDifferential.LineItem);
            SetMagneticCursorExtraData(tpeDifferential);
            DtblShot[faultType].Rows.InsertAt(dr, index);
        }

        /// <summary>
        /// Collects the X of every stored shot, check, search and stability element across all
        /// fault types, plus the magnetic elements. It derives MaxX from these values and redraws
        /// the characteristic up to that X.
        /// </summary>
        public override void UpdateAllPointAndCurve(bool ConsiderImpedance = true)
        {
            AllPoints.Clear();


            for (int j = 0; j < FaultTypeCount; j++)
            {
                for (int i = 0; i < DtblShot[j].Rows.Count; i++)
                {
                    // Shot and stability rows add one X each (the position); check and search rows
                    // add two (start and end).
                    BaseTestPointElement tpeMutual = DtblShot[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
                    AllPoints.Add(tpeMutual.Position.X);
                }
                for (int i = 0; i < DtblCheck[j].Rows.Count; i++)
                {
                    BaseTestLineElement tleMutual = (BaseTestLineElement)DtblCheck[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AllPoints.Add(tleMutual.LineElement.StartPoint.X);
                    AllPoints.Add(tleMutual.LineElement.EndPoint.X);
                }
                for (int i = 0; i < DtblSearch[j].Rows.Count; i++)
                {
                    BaseTestLineElement tleMutual = (BaseTestLineElement)DtblSearch[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AllPoints.Add(tleMutual.LineElement.StartPoint.X);
                    AllPoints.Add(tleMutual.LineElement.EndPoint.X);
                }
                for (int i = 0; i < DtblStability[j].Rows.Count; i++)
                {
                    BaseTestPointElement tpeMutual = DtblStability[j].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
                    AllPoints.Add(tpeMutual.Position.X);
                }
            }

            // The six magnetic values are always added, so the list is never empty when it is
            // sorted.
            AllPoints.Add(MagneticCursor.Position.X);
            AllPoints.Add(MagneticCheckLine.LineElement.StartPoint.X);
            AllPoints.Add(MagneticCheckLine.LineElement.EndPoint.X);
            AllPoints.Add(MagneticSearchLine.LineElement.StartPoint.X);
            AllPoints.Add(MagneticSearchLine.LineElement.EndPoint.X);
            AllPoints.Add(MagneticStability.Position.X);

            if (ConsiderImpedance)
            {
                // With ConsiderImpedance, the view's ImpXmax also counts, so MaxX never drops
                // below ImpXmax * 1.2.
                AllPoints.Add(CharacteristicViewData.ImpXmax);
            }

            // After sorting, the last entry is the largest X. MaxX is 20% beyond it; for example,
            // a largest X of 5 gives 6.
            AllPoints.Sort();
            MaxX = AllPoints.Count != 0 ? (AllPoints.Last() * 1.2) : 0;
            
            // The trip characteristic receives MaxX by reference and may change it. The system
            // graphic is drawn with the value MaxX holds after that call.
            RioData.Differential.GenerateTripCharGraphics(MainCharacteristicLLLineItem, MainCharacteristicLNLineItem, MainCharacteristicLNListRedLineItemList, LowBandToleranceLLLineItem, LowBandToleranceLNLineItem, UpBandToleranceLLLineItem, UpBandToleranceLNLineItem, ref MaxX);
            RioData.Differential.GenerateSystemGraphic(IdiffGLineItem, IdiffGGLineItem, SlopeLineItem, MaxX);

        }
    }
}
