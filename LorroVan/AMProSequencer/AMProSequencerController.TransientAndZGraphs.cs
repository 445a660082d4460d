/*
 * Draws the impedance-plane or bias/differential-plane curves for the current frame and moves the
 * fault marker, using the per-sample complex values stored for that frame.
 * UpdateGraphVisibilityForTransientExtraData builds six trace curves, plus a single-point cursor
 * curve for each when the reference time is in range. It adds them to ImpedanceRampCurve and
 * GraphCurveList, and it clears only PointOfCircleItem. UpdateGraphVisibilityForZ positions
 * SweepImpedanceRampCurve, a reused one-point marker, and decides whether it or MagneticCursor is
 * visible. The SetMagneticCursor methods and UpdateZFault write a dragged cursor position into the
 * frame's main fragment as fault impedance, with an undo path when the new values are out of
 * limits.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using LorroVan.Master;
using MySystem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using ZedGraph;
using LorroVan.General;

namespace LorroVan.AMProSequencer
{
    #region -----Base AMProSequencerController

    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Builds one trace per loop index. Index i reads column i + 12 of each sample row in the
        /// Distance view and column i + 18 in the Differential view. Earlier curves in
        /// ImpedanceRampCurve and GraphCurveList are not removed here, so each call appends six
        /// more trace curves and up to six cursor curves.
        /// </summary>
        public void UpdateGraphVisibilityForTransientExtraData()
        {
            // Emptied on each call; after the loop it holds at most one reference point per index,
            // in index order.
            PointOfCircleItem.Clear();
            // With two or fewer samples in the original record, nothing is drawn and
            // PointOfCircleItem stays empty.
            if (CurrentFrame.OriginalComtrade.T.Count > 2)
            {
                for (int i = 0; i < 6; i++)
                {
                    PointPairList points = new PointPairList();
                    double VLine = 0;
                    double HLine = 0;
                    // When none of the three between-cursor options is set, the time window below
                    // is never used. Then only ForReport or AllPoints lets samples through.
                    bool IsShowDataWithVLineInteremacy = CharacteristicViewData.BetweenCursur_BlueOrange || CharacteristicViewData.BetweenCursur_GreenBlue || CharacteristicViewData.BetweenCursur_OrangeGreen;
                    // VLine and HLine become the earlier and later time of the chosen cursor pair,
                    // whichever cursor is further left. If several options are set, BlueOrange
                    // wins over GreenBlue, and GreenBlue over OrangeGreen, because of the else-if
                    // order.
                    if(CharacteristicViewData.BetweenCursur_BlueOrange)
                    {
                        VLine = Math.Min(BilbilakTimeBlue, BilbilakTimeOrange);
                        HLine = Math.Max(BilbilakTimeBlue, BilbilakTimeOrange);
                    }
                    else if(CharacteristicViewData.BetweenCursur_GreenBlue)
                    {
                        VLine = Math.Min(BilbilakTimeGreen, BilbilakTimeBlue);
                        HLine = Math.Max(BilbilakTimeGreen, BilbilakTimeBlue);
                    }
                    else if(CharacteristicViewData.BetweenCursur_OrangeGreen)
                    {
                        VLine = Math.Min(BilbilakTimeOrange, BilbilakTimeGreen);
                        HLine = Math.Max(BilbilakTimeOrange, BilbilakTimeGreen);
                    }
                    if (CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
                    {
                        // The upper bound comes from the fragment count, for example 4 fragments
                        // give t from 0 to 8. The Count check on the next line keeps t inside the
                        // rows that actually exist.
                        for (int t = 0; t < FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoList.Count * 3 - 3; t++)
                        {
                            if (FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff.Count > t)
                            {
                                // The sample index divided by the tester sample rate is compared
                                // with the window as a time. Both ends are excluded, so a sample
                                // exactly on a cursor is not drawn.
                                if (ForReport || CharacteristicViewData.AllPoints || (IsShowDataWithVLineInteremacy && t / Communication.AMTData.TesterSampleRate > VLine && t / Communication.AMTData.TesterSampleRate < HLine))
                                {
                                    // The complex value becomes a point with the real part on X
                                    // and the imaginary part on Y.
                                    points.Add(FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[t][i + 12].Real, FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[t][i + 12].Imaginary);
                                }
                            }
                        }
                    }
                    if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
                    {
                        for (int t = 0; t < FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoList.Count * 3 - 3; t++)
                        {
                            if (FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff.Count > t)
                            {
                                if (ForReport || CharacteristicViewData.AllPoints || (IsShowDataWithVLineInteremacy && t / Communication.AMTData.TesterSampleRate > VLine && t / Communication.AMTData.TesterSampleRate < HLine))
                                {
                                    points.Add(FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[t][i + 18].Real, FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[t][i + 18].Imaginary);
                                }
                            }
                        }
                    }
                    // These defaults remain when the view type is neither Distance nor
                    // Differential: an empty title, a hidden gray curve and no points.
                    string title = "";
                    bool visible = false;
                    bool Bold = false;
                    Color color = Color.Gray;
                    if (CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
                        switch (i)
                        {
                            case 0:
                                title = "ZL1E";
                                visible = ForReport || CharacteristicViewData.showZL1E;
                                Bold = CharacteristicViewData.BoldZL1E;
                                color = Constants.VectorZANColor;
                                break;
                            case 1:
                                title = "ZL2E";
                                visible = ForReport || CharacteristicViewData.showZL2E;
                                Bold = CharacteristicViewData.BoldZL2E;
                                color = Constants.VectorZBNColor;
                                break;
                            case 2:
                                title = "ZL3E";
                                visible = ForReport || CharacteristicViewData.showZL3E;
                                Bold = CharacteristicViewData.BoldZL3E;
                                color = Constants.VectorZCNColor;
                                break;
                            case 3:
                                title = "ZL1L2";
                                visible = ForReport || CharacteristicViewData.showZL1L2;
                                Bold = CharacteristicViewData.BoldZL1L2;
                                color = Constants.VectorZABColor;
                                break;
                            case 4:
                                title = "ZL2L3";
                                visible = ForReport || CharacteristicViewData.showZL2L3;
                                Bold = CharacteristicViewData.BoldZL2L3;
                                color = Constants.VectorZBCColor;
                                break;
                            case 5:
                                title = "ZL3L1";
                                visible = ForReport || CharacteristicViewData.showZL3L1;
                                Bold = CharacteristicViewData.BoldZL3L1;
                                color = Constants.VectorZCAColor;
                                break;
                        }
                    // The differential curves reuse the ZL show and bold flags by position. For
                    // example, the A_LN curve follows showZL1E and BoldZL1E.
                    if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
                        switch (i)
                        {
                            case 0:
                                title = "(IBias,IDiff)A_LN";
                                visible = ForReport || CharacteristicViewData.showZL1E;
                                Bold = CharacteristicViewData.BoldZL1E;
                                color = Constants.VectorIBiasIdiffColorA_LN;
                                break;
                            case 1:
                                title = "(IBias,IDiff)B_LN";
                                visible = ForReport || CharacteristicViewData.showZL2E;
                                Bold = CharacteristicViewData.BoldZL2E;
                                color = Constants.VectorIBiasIdiffColorB_LN;
                                break;
                            case 2:
                                title = "(IBias,IDiff)C_LN";
                                visible = ForReport || CharacteristicViewData.showZL3E;
                                Bold = CharacteristicViewData.BoldZL3E;
                                color = Constants.VectorIBiasIdiffColorC_LN;
                                break;
                            case 3:
                                title = "(IBias,IDiff)A_LL";
                                visible = ForReport || CharacteristicViewData.showZL1L2;
                                Bold = CharacteristicViewData.BoldZL1L2;
                                color = Constants.VectorIBiasIdiffColorA_LL;
                                break;
                            case 4:
                                title = "(IBias,IDiff)B_LL";
                                visible = ForReport || CharacteristicViewData.showZL2L3;
                                Bold = CharacteristicViewData.BoldZL2L3;
                                color = Constants.VectorIBiasIdiffColorB_LL;
                                break;
                            case 5:
                                title = "(IBias,IDiff)C_LL";
                                visible = ForReport || CharacteristicViewData.showZL3L1;
                                Bold = CharacteristicViewData.BoldZL3L1;
                                color = Constants.VectorIBiasIdiffColorC_LL;
                                break;
                        }
                    // The reference time is turned into a row index by multiplying by the sample
                    // rate and truncating. For example, 0.25 times 4000 gives row 1000, which must
                    // be below the row count, and a negative time skips the cursor.
                    if(BilbilakTimeReference >= 0 && (int)(BilbilakTimeReference * Communication.AMTData.TesterSampleRate) < FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff.Count)
                    {
                        if (CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
                            PointOfCircleItem.Add(new PointD(FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[(int)(BilbilakTimeReference * Communication.AMTData.TesterSampleRate)][i + 12].Real, FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[(int)(BilbilakTimeReference * Communication.AMTData.TesterSampleRate)][i + 12].Imaginary));
                        if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential)
                            PointOfCircleItem.Add(new PointD(FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[(int)(BilbilakTimeReference * Communication.AMTData.TesterSampleRate)][i + 18].Real, FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoListForZAndIBiasIdiff[(int)(BilbilakTimeReference * Communication.AMTData.TesterSampleRate)][i + 18].Imaginary));

                        // Because a point was added just above only for these two types, Last()
                        // here is the reference point of the current index i.
                        if (CharacteristicViewData.Type == CharacteristicViewTypes.Differential || CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
                        {
                            // The one-point curve marks the value at the reference time. It is
                            // created without a symbol and then switched to a circle, with its
                            // size kept fixed when zooming.
                            LineItem ImpedanceRampFaultCursor = new LineItem(title, new double[] { PointOfCircleItem.Last().X }, new double[] { PointOfCircleItem.Last().Y },
                                color, SymbolType.None);
                            ImpedanceRampFaultCursor.Symbol.Type = SymbolType.Circle;
                            ImpedanceRampFaultCursor.Symbol.Border.Width = 3;
                            ImpedanceRampFaultCursor.Symbol.DoChangeSizeScale = false;
                            ImpedanceRampFaultCursor.IsVisible = visible;
                            ImpedanceRampCurve.Add(ImpedanceRampFaultCursor);
                            GraphCurveList.Add(ImpedanceRampFaultCursor);
                        }
                    }
                    // The full trace uses the same title, colour and visibility as its cursor
                    // point, and its line width depends on the bold flag.
                    LineItem TestCurve = new LineItem(title, points, color,
                        SymbolType.None);
                    TestCurve.Line.Width = Bold ? Constants.BoldSignalWidth : Constants.NotBoldSignalWidth;
                    TestCurve.Symbol.Border.Width = 3;
                    TestCurve.Symbol.DoChangeSizeScale = false;
                    TestCurve.IsVisible = visible;
                    ImpedanceRampCurve.Add(TestCurve);
                    GraphCurveList.Add(TestCurve);
                }
            }
        }

        /// <summary>
        /// Places the single sweep marker and chooses between it and MagneticCursor. Nothing
        /// happens while FaultType is -1.
        /// </summary>
        public void UpdateGraphVisibilityForZ()
        {
            if (FaultType == -1)
            {
                return;
            }
            // The marker is created once and kept. On later calls it is taken out of
            // GraphCurveList, so the Add below leaves exactly one copy at the end of the list.
            if(SweepImpedanceRampCurve == null)
            {
                SweepImpedanceRampCurve = new LineItem("");
                SweepImpedanceRampCurve.Symbol.Type = SymbolType.Circle;
                SweepImpedanceRampCurve.Symbol.Size = 16;
                SweepImpedanceRampCurve.Symbol.DoChangeSizeScale = false;
                SweepImpedanceRampCurve.Symbol.Border.Color = Color.Blue;
                SweepImpedanceRampCurve.Symbol.Border.Width = 3;
            }
            else
            {
                GraphCurveList.Remove(SweepImpedanceRampCurve);
            }
            // Everything below writes to Points[0], so a point at the origin is added the first
            // time.
            if (SweepImpedanceRampCurve.Points.Count == 0)
            {
                SweepImpedanceRampCurve.AddPoint(0, 0);
            }
            GraphCurveList.Add(SweepImpedanceRampCurve);
            // The marker is hidden unless the impedance branch below shows it.
            SweepImpedanceRampCurve.IsVisible = false;
            AnalogOutputModes AnalogeOutputMode = AnalogOutputModeFromFrameByIndex(TestNear, CurrentFrameIndex);
            // The view counts as impedance when the output mode name begins with "Z_" or the mode
            // is one of the two load-impedance modes.
            bool ValueOfImpedance = AnalogeOutputMode.ToString().StartsWith("Z_") || AnalogeOutputMode == AnalogOutputModes.LoadImpedance ||
                AnalogeOutputMode == AnalogOutputModes.LoadImpedanceAdmittance;
            // When results exist, the sweep marker replaces the magnetic cursor. Without results,
            // the magnetic cursor is shown only in impedance modes.
            if (ValueOfImpedance && TestNear.ResultDataList.Count > 0)
            {
                MagneticCursor.IsVisible = false;
                SweepImpedanceRampCurve.IsVisible = true;
                if (FrameTypeFromFrameByIndex(TestNear, CurrentFrameIndex) == FrameType.StepRamp)
                {
                    // The fault time is the frame time of the last result divided by
                    // MathConst.Pow_10_4.
                    double FaultTime = TestNear.ResultDataList.Last().FrameTime / MathConst.Pow_10_4;
                    FrameInfo frameInfo = FinalTestInfo.FrameInfoList[CurrentFrameIndex];
                    if (frameInfo.ZPoints.Count > 0)
                    {
                        // The Z point index is the fault time divided by the sum of the first two
                        // fragment ramp times, truncated. For example, 0.35 / (0.1 + 0.05) gives
                        // 2.33, so index 2. This reads FragInfoList[0] and [1], so both entries
                        // must exist.
                        int ZIndex = (int)((FaultTime - 0) / (frameInfo.FragInfoList[0].RampTime + frameInfo.FragInfoList[1].RampTime));
                        SweepImpedanceRampCurve.Points[0].X = frameInfo.ZPoints[ZIndex].Real;
                        SweepImpedanceRampCurve.Points[0].Y = frameInfo.ZPoints[ZIndex].Imaginary;
                    }
                }
                else if (FrameTypeFromFrameByIndex(TestNear, CurrentFrameIndex) != FrameType.IbiasAndIdiff)
                {
                    // For other frame types except bias/differential, the marker simply copies the
                    // magnetic cursor's own point.
                    SweepImpedanceRampCurve.Points[0].X = MagneticCursor.LineItem.Points[0].X;
                    SweepImpedanceRampCurve.Points[0].Y = MagneticCursor.LineItem.Points[0].Y;
                }
                else
                {
                    // For bias/differential frames, the marker is read from the tracking table row
                    // Ztracking_CurrentFrag, in the CalculatingIbiasIdiff column. The row is read
                    // only if it exists; otherwise the marker keeps its previous point.
                    _Frame frame = FrameByIndex(TestNear, CurrentFrameIndex);
                    if (frame.Dtbl_Tracking.Rows.Count > Ztracking_CurrentFrag)
                    {
                        if (frame.CharacteristicViewData.Type == CharacteristicViewTypes.Distance)
                        {
                            // In the Distance view the cell is read as Z tracking data with R and
                            // X. Otherwise it is read as differential tracking data with Ibias and
                            // Idiff.
                            var fragResult = frame.Dtbl_Tracking.Rows[Ztracking_CurrentFrag][TrackingTableColumns.CalculatingIbiasIdiff.ToString()] as Z_TrackingData;
                            SweepImpedanceRampCurve.Points[0].X = fragResult.R.Value;
                            SweepImpedanceRampCurve.Points[0].Y = fragResult.X.Value;
                        }
                        else
                        {
                            var fragResult = frame.Dtbl_Tracking.Rows[Ztracking_CurrentFrag][TrackingTableColumns.CalculatingIbiasIdiff.ToString()] as Diff_TrackingData;
                            SweepImpedanceRampCurve.Points[0].X = fragResult.Ibias.Value;
                            SweepImpedanceRampCurve.Points[0].Y = fragResult.Idiff.Value;
                        }
                        MagneticCursor.IsVisible = false;
                    }
                }
            }
            else
            {
                MagneticCursor.IsVisible = ValueOfImpedance;
            }
            if (ValueOfImpedance)
            {
                // The cursor shape is recalculated for the current frame whenever the mode is
                // impedance, whether or not results exist.
                CalculateMagneticCursorShape_Normal(TestNear, MagneticCursor, CurrentFrameIndex);
            }
        }

        /// <summary>
        /// Moves the cursor and pushes its position into the frame's main fragment through
        /// UpdateZFault.
        /// </summary>
        public void SetMagneticCursor_ImpedanceView(_Test TestNear, PointPair pp, int CurrentFrameIndex)
        {

            MagneticCursor.Position = pp;
            UpdateZFault(TestNear, MagneticCursor, CurrentFrameIndex);
        }

        /// <summary>
        /// Sets ITest on the frame's fragment before UpdateZFault runs, so the fault update works
        /// with the test current chosen in the grid.
        /// </summary>
        public void SetMagneticCursor_ImpedanceViewByDgSelectionChanged(_Test TestNear, PointPair pp, double Itest, int CurrentFrameIndex)
        {

            MagneticCursor.Position = pp;
            FragFromFrameByIndex(TestNear, CurrentFrameIndex).ITest.Value = Itest;
            UpdateZFault(TestNear, MagneticCursor, CurrentFrameIndex);
        }

        /// <summary>
        /// Takes the test, cursor and frame index as parameters, so it works on them and not on the
        /// controller's fields of the same names.
        /// </summary>
        public void UpdateZFault(_Test TestNear, DistanceTestPointElement MagneticCursor, int CurrentFrameIndex)
        {
            if (TestNear.FrameList.Count == 0)
                return;
            _BaseFrag TransientFrag = TestNear.FrameList[CurrentFrameIndex].FragMain;
            // If the cursor already equals the stored fault impedance according to
            // Mathematics.IsEqual with argument 3, nothing is changed and no prompt appears.
            if (Mathematics.IsEqual(TransientFrag.ZFault, (Complex)MagneticCursor.Position, 3))
                return;
            // A snapshot of the fragment is kept so that the change can be undone if the user
            // rejects it below.
            _BaseFrag OlddataFragBase = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            OlddataFragBase.Copy(TransientFrag);

            // For the parallel load modes, the cursor magnitude is stored as a percentage of
            // OfValue, for example 5 / 20 * 100 gives 25. For other modes it is stored directly as
            // the fault amplitude.
            if (TransientFrag.AnalogeOutputMode == AnalogOutputModes.ParallelLoadImpedanceAdmittance || TransientFrag.AnalogeOutputMode == AnalogOutputModes.ParallelLoadImpedance ||
                TransientFrag.AnalogeOutputMode == AnalogOutputModes.ParallelLoadAdmittance)
            {
                TransientFrag.ZPercent.Value = ((Complex)MagneticCursor.Position).Magnitude / TransientFrag.OfValue * 100;
            }
            else
            {
                TransientFrag.ZFault_Amplitude.Value = ((Complex)MagneticCursor.Position).Magnitude;
            }
            TransientFrag.ZFault_Phase.Value = ((Complex)MagneticCursor.Position).Angle;
            // Recomputes the fragment's dependent values from the new amplitude or percentage and
            // phase. That step sets HaveError, which is checked next.
            TransientFrag.UpdateValue(null, false);

            // Bias/differential frames skip the prompt, and result stays true, so their
            // out-of-limit values are kept.
            if (TransientFrag.HaveError)
            {
                bool result = true;
                if (FrameByIndex(TestNear, CurrentFrameIndex).Type != FrameType.IbiasAndIdiff)
                {
                    result =
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "One or more voltages and/or currents will exceed its maximum limit or will fall below its minimum limit and it changed to last value." +
                        "\n\nContinue anyway?" +
                        "\nPress 'Yes' to continue, 'No' to undo the last change.", Caption = "Error", MessageBoxButtons = AMPro_MessageBoxButtons.YesNo, MessageBoxIcon = AMPro_MessageBoxIcon.Warning }) ==
                        AMPro_DialogResult.Yes;
                }
                if (!result )
                {
                    // Answering No restores every fragment value from the snapshot.
                    TransientFrag.Copy(OlddataFragBase);
                }
            }
            // The cursor shape is recalculated with frame index -1 here, unlike the calls in
            // UpdateGraphVisibilityForZ.
            CalculateMagneticCursorShape_Normal(TestNear, MagneticCursor, -1);
            OlddataFragBase.Dispose();

        }
    }

    #endregion
}
