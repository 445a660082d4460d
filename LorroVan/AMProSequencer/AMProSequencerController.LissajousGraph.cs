/*
 * Builds an X-Y (Lissajous) curve from the two signals of the first operation, then post-processes
 * it. When IsLissajous is set, the method picks a time window from TestNear.TimeArray and fills
 * Lissajous_lineItem point by point. It then finds a linear window and can rescale X to correct
 * for magnetizing current. A second knee search on the corrected curve places the Knee,
 * Knee50Percent and label points and writes knee results into TestTemplate. Energy mode finally
 * builds SaturationCurve. Points are written by index before any search reads them, and the
 * correction changes X before the second knee search.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {

        /// <summary>
        /// tminAll and tmaxAll are passed by value and are overwritten in the Lissajous branch, so
        /// the caller's values only matter when nothing overwrites them. result1 and result2 hold
        /// the last computed point on return. Lissajous_lineItem.Points must already hold at least
        /// NumberOfPointInGraph entries, because this method assigns them by index and never adds
        /// any.
        /// </summary>
        public void CreateLissajousGraph(double tminAll, double tmaxAll, ref Master.SignalResult result1, ref Master.SignalResult result2)
        {
            // A new list on every call, so labels from an earlier call never survive into this
            // graph.
            ExtraPointOfLissajous = new PointPairList();

            DefaultValueOfLissajousGraph();

            #region CTLissajous
            if (SignalViewData.IsLissajous)
            {
                double t1 = 0; // inside for life time

                // Clamps the chosen state to the number of frames, e.g. StateNoLissajous 7 with 5
                // frames becomes 5, before it indexes TimeArray below.
                if (SignalViewData.OperationList[0].StateNoLissajous > TestNear.FrameList.Count)
                {
                    SignalViewData.OperationList[0].StateNoLissajous = TestNear.FrameList.Count;
                }
                // All states: the window runs from 0 to the sum of every state duration, e.g.
                // TimeArray {1, 2, 0.5} gives 0 to 3.5.
                if (SignalViewData.OperationList[0].AllStateLissajous)
                {
                    tminAll = 0;
                    tmaxAll = 0;
                    for (int index = 0; index < TestNear.TimeArray.Count; index++)
                    {
                        tmaxAll += TestNear.TimeArray[index];
                    }
                }
                else
                {
                    // A single state: the start is the sum of the durations before it, and the end
                    // adds that state's own duration. With StateNoLissajous 2 and TimeArray {1, 2,
                    // 0.5}, the window is 1 to 3.
                    tminAll = 0;
                    tmaxAll = 0;
                    for (int ii = 0; ii < SignalViewData.OperationList[0].StateNoLissajous - 1; ii++)
                    {
                        tminAll += TestNear.TimeArray[ii];
                    }
                    tmaxAll = tminAll + TestNear.TimeArray[SignalViewData.OperationList[0].StateNoLissajous - 1];
                }

                // Spacing of NumberOfPointInGraph points with both window ends included. It is
                // passed as the step argument to every point calculation below.
                double dt = (tmaxAll - tminAll) / (NumberOfPointInGraph - 1);

                // Energy mode splits the graph into this many segments of NumberOfPointInGraph /
                // iInDt points each. The saturation search at the end walks the points in blocks
                // of 100 per segment.
                int iInDt = 10;

                // tx is the integration clock in energy mode. time is the running integral there,
                // or the Y value in the other modes. tIns holds the second signal's RMS.
                double tx = 0, time = 0, tIns = 0;

                List<double> startTimes = new List<double>();
                // Ten evenly spaced moments across the window, each rounded down to a whole
                // multiple of PeriodForRMS. With tminAll 0.01, tmaxAll 1.01 and period 0.02, ii =
                // 1 gives 0.11 / 0.02 = 5.5, which truncates to 5 and yields 0.1.
                if (SignalViewData.OperationList[0].OperationType == SignalViewOperation.RMSToneForLissajousEnergy)
                {
                    for (int ii = 0; ii < iInDt; ii++)
                    {
                        startTimes.Add(SignalViewData.PeriodForRMS * (int)((tminAll + ii * (tmaxAll - tminAll) / iInDt) / SignalViewData.PeriodForRMS));
                    }
                }

                for (int ii = 0; ii < NumberOfPointInGraph; ii++)
                {
                    if (SignalViewData.OperationList[0].OperationType == SignalViewOperation.RMSToneForLissajousEnergy)
                    {
                        // iMain picks the segment and ii2 the position inside it, so each segment
                        // spans exactly one period from its start time. With 1000 points there are
                        // 100 per segment, and ii = 250 gives iMain 2 and ii2 50, so t1 lies half
                        // a period after startTimes[2].
                        int iMain = ii / (NumberOfPointInGraph / iInDt);
                        int ii2 = ii % (NumberOfPointInGraph / iInDt);

                        t1 = startTimes[iMain] + ii2 * SignalViewData.PeriodForRMS / (NumberOfPointInGraph / iInDt);
                        // At the first point of a segment the clock jumps to the segment start and
                        // the integral restarts at zero. Each segment therefore integrates over
                        // its own period only.
                        if (ii % (NumberOfPointInGraph / iInDt) == 0)
                        {
                            tx = t1;
                            time = 0;
                        }
                        // Rectangle-rule integration. Each step of period / points-per-segment
                        // adds (V2 - RCT * V1) * Coef * step / WindingTurn, until the clock
                        // reaches t1. Because tx keeps its value between points, each point only
                        // integrates the stretch since the previous point.
                        while (tx < t1)
                        {
                            result1 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, tx, dt, 0, false, false, false, false);
                            result2 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.all, false, tx, dt, 0, false, false, false, false);

                            time += (result2.Value - SignalViewData.OperationList[0].RCT * result1.Value) * SignalViewData.OperationList[0].Signals[1].Coef
                                * SignalViewData.PeriodForRMS / (NumberOfPointInGraph / iInDt) / SignalViewData.OperationList[0].WindingTurn;
                            tx += SignalViewData.PeriodForRMS / (NumberOfPointInGraph / iInDt);
                        }

                        // result1 and result2 are replaced by the values at t1. In this mode only
                        // result1.Value is used, as X, while Y comes from the integral in time.
                        CalculateLissajousValuesByTime(out result1, out result2, t1, dt);
                    }
                    else
                    {
                        // Other modes step by window / NumberOfPointInGraph, so the last point
                        // falls one step before tmaxAll. For example, window 0 to 1 with 1000
                        // points gives t1 = 0.001 * ii, ending at 0.999.
                        t1 = tminAll + (tmaxAll - tminAll) / NumberOfPointInGraph * ii;

                        // For an XY magnet view on a step-ramp frame, t1 is snapped to 1 ms before
                        // the end of the delta ramp in its own delta+reset cycle. With delta 0.2
                        // and reset 0.1, t1 0.45 lies in cycle 1 (0.45 / 0.3 = 1.5), giving 0.3 +
                        // 0.2 - 0.001 = 0.499. Many consecutive points therefore share one time.
                        if (SignalViewData.OperationList[0].OperationType == SignalViewOperation.XYMagNet && TestNear.FrameList[0].Type == FrameType.StepRamp)
                        {
                            t1 = ((int)(t1 / (TestNear.FrameList[0].FragDelta.RampTime.Value + TestNear.FrameList[0].FragReset.RampTime.Value))) * (TestNear.FrameList[0].FragDelta.RampTime.Value + TestNear.FrameList[0].FragReset.RampTime.Value) + TestNear.FrameList[0].FragDelta.RampTime.Value - 0.001;
                        }

                        CalculateLissajousValuesByTime(out result1, out result2, t1, dt);

                        time = result2.Value;
                        tIns = result2.RMS;
                    }

                    // Simple XY and energy modes plot instantaneous values; the other modes plot
                    // RMS values. A first-signal RMS at or above 1e+16 repeats the previous
                    // point's X. The first point is exempt because it has no predecessor. The same
                    // rule applies to Y at the next line.
                    Lissajous_lineItem.Points[ii].X = SignalViewData.OperationList[0].OperationType == SignalViewOperation.SimpleLissajousOrXYPlane || SignalViewData.OperationList[0].OperationType == SignalViewOperation.RMSToneForLissajousEnergy ? result1.Value : result1.RMS >= 1e+16 && ii >= 1 ? Lissajous_lineItem.Points[ii - 1].X : result1.RMS;
                    Lissajous_lineItem.Points[ii].Y = SignalViewData.OperationList[0].OperationType == SignalViewOperation.SimpleLissajousOrXYPlane || SignalViewData.OperationList[0].OperationType == SignalViewOperation.RMSToneForLissajousEnergy ? time : result2.RMS >= 1e+16 && ii >= 1 ? Lissajous_lineItem.Points[ii - 1].Y : tIns;
                }

                #region MagnetizingCurrentCorrection

                // -1 means not found. t21 and t22 receive the linear-window times. t3 and t4 carry
                // the knee current and voltage into CalculateTimeForLinearInLissajous.
                double t21 = -1;
                double t22 = -1;
                double t3 = -1;
                double t4 = -1;

                int count = Lissajous_lineItem.Points.Count;

                // Knee search for the linear-range window. The knee is the first point at or above
                // StartVoltage where a 10% rise in voltage needs at least Percent more current.
                // With X 1 mA at Y 100 V and the first later point at or above 110 V lying at X
                // 1.6 mA, currentRisePercent is 60%.
                for (int ii = 0; ii < count; ii++)
                {
                    double pointVoltage = Lissajous_lineItem.Points[ii].Y;

                    if (pointVoltage >= SignalViewData.OperationList[0].StartVoltage)
                    {
                        double targetVoltage = pointVoltage * 1.1;
                        int jj = ii;

                        bool Is11Percent = false;
                        // The for-loop increment runs once more after the match, so jj ends one
                        // index past the first point reaching the target. The search stops at
                        // count - 1.
                        for (; jj < count - 1 && !Is11Percent; jj++)
                        {
                            if (Lissajous_lineItem.Points[jj].Y >= targetVoltage)
                            {
                                Is11Percent = true;
                            }
                        }
                        // When no later point reaches 110% of this voltage, the whole search ends,
                        // leaving t3 and t4 at -1.
                        if (!Is11Percent)
                            break;

                        // Relative current rise in percent, measured against the current at ii. A
                        // zero current there makes this infinite or NaN.
                        double currentRisePercent = (Lissajous_lineItem.Points[jj].X - Lissajous_lineItem.Points[ii].X) / Lissajous_lineItem.Points[ii].X * 100;

                        double currentKnee = Lissajous_lineItem.Points[ii].X;
                        double voltageKnee = Lissajous_lineItem.Points[ii].Y;

                        // This is set for every candidate, so if no knee qualifies it holds the
                        // last candidate's jj.
                        After50PercentFinalKneePoint = jj;
                        if (currentRisePercent >= SignalViewData.OperationList[0].Percent)
                        {
                            // When no knee qualifies, FinalKneePoint keeps the value it had before
                            // this search.
                            FinalKneePoint = ii;

                            t3 = currentKnee;
                            t4 = voltageKnee;
                            break;
                        }
                    }
                }

                // The linear window is searched over the whole graph window, with the flag false.
                // Its ends come back in t21 and t22.
                CalculateTimeForLinearInLissajous(tminAll, tmaxAll, out t21, out t22, false, t3, t4);

                // Correction needs the option on, a second-signal Coef other than 1 and both
                // window ends found. With Coef 1, the factor 1 - 1/Coef² used in the fallback
                // branch would be zero anyway.
                if (SignalViewData.OperationList[0].CurrentCorrection && SignalViewData.OperationList[0].Signals[1].Coef != 1 && t21 != -1 && t22 != -1)
                {
                    // The fitted model is used only with at least two frames and a first-frame
                    // frequency exactly equal to the nominal frequency, compared as doubles.
                    if (TestNear.FrameList.Count >= 2 && TestNear.FrameList[0].FragMain.Va1FrequencyDoub == XRioData.XRio.Rio.Device.NominalValues.FNom)
                    {
                        double tim3 = -1;
                        double tim4 = -1;

                        // A second window is searched between the first frame's timeout plus 2 and
                        // the sum of the first two timeouts. Only its start, tim3, is used
                        // afterwards.
                        CalculateTimeForLinearInLissajous(TestNear.FrameList[0].TriggerSetting.TimeOut.Value + 2, TestNear.FrameList[0].TriggerSetting.TimeOut.Value + TestNear.FrameList[1].TriggerSetting.TimeOut.Value, out tim3, out tim4, true, t3, t4);

                        if (tim3 != -1)
                        {
                            // Both signals are sampled at each end of the linear window; their RMS
                            // and Phase feed the two fit equations below.
                            Master.SignalResult result11 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, t21, dt);
                            Master.SignalResult result21 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.all, false, t21, dt);
                            Master.SignalResult result12 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, t22, dt);
                            Master.SignalResult result22 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.all, false, t22, dt);

                            double SIn1 = 0;
                            double CIn1 = 0;
                            double SIn2 = 0;
                            double CIn2 = 0;

                            // A 20-sample single-bin DFT over one nominal cycle ending at tim3. At
                            // 50 Hz the samples lie 1 ms apart and cover 20 ms. SIn collects the
                            // cosine part and CIn the sine part.
                            for (int ii = 0; ii < 20; ii++)
                            {
                                double t = tim3 - ii * 1 / XRioData.XRio.Rio.Device.NominalValues.FNom / 20;
                                Master.SignalResult sampleResult1 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, t, dt);
                                Master.SignalResult sampleResult2 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.all, false, t, dt);
                                SIn1 += sampleResult1.Value * Math.Cos(2 * Math.PI * ii / 20);
                                CIn1 += sampleResult1.Value * Math.Sin(2 * Math.PI * ii / 20);

                                SIn2 += sampleResult2.Value * Math.Cos(2 * Math.PI * ii / 20);
                                CIn2 += sampleResult2.Value * Math.Sin(2 * Math.PI * ii / 20);
                            }

                            // For a sine of amplitude A, the sum has magnitude 10A, so √2 / 20 *
                            // 10A = A / √2, the RMS. DEG is the phase in degrees.
                            double RR1 = Constants.Sqrt2 / 20 * Math.Sqrt(SIn1 * SIn1 + CIn1 * CIn1);
                            double DEG1 = Math.Atan2(CIn1, SIn1) * 180 / Math.PI;

                            double RR2 = Constants.Sqrt2 / 20 * Math.Sqrt(SIn2 * SIn2 + CIn2 * CIn2);
                            double DEG2 = Math.Atan2(CIn2, SIn2) * 180 / Math.PI;

                            // Exponent search: the first round tests R from 1.5 to below 2.5 in
                            // steps of 0.05. Each of the 10 rounds recentres on the best R found
                            // (A) and shrinks dR tenfold. If a round finds no positive solution, A
                            // keeps its earlier value, starting at 0.
                            double dR = 0.5;

                            double maxR = 2;
                            double A = 0.0;
                            double B = 1.0;
                            double X1 = 0;
                            double X2 = 0;
                            double R = 0;
                            double Er = 0;

                            for (int kk = 0; kk < 10; kk++)
                            {
                                Er = 1E10;
                                for (R = maxR - dR; R < maxR + dR; R += (dR / 10))
                                {
                                    // For each R, X2 and X1 solve X2 * ss + X1 * cc = s by
                                    // Cramer's rule, using both window ends: ss1, cc1 and ss3 at
                                    // t21, and ss2, cc2 and ss4 at t22. ss3 and ss4 are the
                                    // in-phase products of the two signals' RMS values.
                                    double ss1 = Math.Pow(result21.RMS, R) * Math.Pow(SignalViewData.PeriodForRMS, R - 1);

                                    double ss2 = Math.Pow(result22.RMS, R) * Math.Pow(SignalViewData.PeriodForRMS, R - 1);

                                    double cc1 = Math.Pow(result21.RMS, 2);
                                    double cc2 = Math.Pow(result22.RMS, 2);

                                    double ss3 = result21.RMS * result11.RMS * Math.Cos((result21.Phase - result11.Phase) * Math.PI / 180);
                                    double ss4 = result22.RMS * result12.RMS * Math.Cos((result22.Phase - result12.Phase) * Math.PI / 180);

                                    X2 = -(cc2 * ss3 - cc1 * ss4) / (ss2 * cc1 - ss1 * cc2);
                                    X1 = -(-(ss2 * ss3) + ss1 * ss4) / (ss2 * cc1 - ss1 * cc2);

                                    // Only positive solutions count. B is the same equation's
                                    // residual at the DFT result, with 1/FNom in place of
                                    // PeriodForRMS. The inner loop stops at the first R whose
                                    // residual is no better than the best so far.
                                    if (X1 > 0 && X2 > 0)
                                    {
                                        B = Math.Abs(X2 * Math.Pow(RR2, R) / Math.Pow(XRioData.XRio.Rio.Device.NominalValues.FNom, R - 1) + X1 * RR2 * RR2 - RR2 * RR1 * Math.Cos((DEG2 - DEG1) * Math.PI / 180));
                                        if (Er > B)
                                        {
                                            Er = B;
                                            A = R;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                                maxR = A;
                                dR = dR / 10;
                            }

                            // The curve is corrected only when the best residual is below 0.01.
                            // The per-point formula uses X1, X2 and R as left by the last pass of
                            // the search.
                            if (Er < 0.01)
                            {
                                for (int ii = 0; ii < count; ii++)
                                {
                                    double corecturR = SignalViewData.OperationList[0].Signals[1].Coef;
                                    double IIn = Lissajous_lineItem.Points[ii].Y;
                                    double VVn = Lissajous_lineItem.Points[ii].Y / corecturR;

                                    double LL2 = VVn * VVn / (X2 * Math.Pow(VVn, R) * Math.Pow(SignalViewData.PeriodForRMS, R - 1) + X1 * VVn * VVn);

                                    double LL3 = IIn * IIn / (X2 * Math.Pow(IIn, R) / Math.Pow(XRioData.XRio.Rio.Device.NominalValues.FNom, R - 1) + X1 * IIn * IIn);

                                    // The new X is the square root of X² + IIn² * (1/LL3² -
                                    // 1/(Coef² * LL2²)). Here LL3 is evaluated at the point's Y
                                    // and LL2 at Y / Coef.
                                    Lissajous_lineItem.Points[ii].X = Math.Sqrt(Math.Pow(Lissajous_lineItem.Points[ii].X, 2) + IIn * IIn * (1.0 / (LL3 * LL3) - 1.0 / (corecturR * corecturR * LL2 * LL2)));
                                }
                            }
                        }
                    }
                    else
                    {
                        // This scans 20 times from tmaxAll back to one twentieth of the window
                        // after tminAll, e.g. 2.0, 1.9, … 0.1 for a 0 to 2 window. It keeps the
                        // times where signal 1 looks sinusoidal. The first match is the latest
                        // time, and later matches keep overwriting the end, which finishes at the
                        // earliest match.
                        double startTimesForCurrentCorrection = -1;
                        double endTimesForCurrentCorrection = -1;

                        for (int ii = 20; ii >= 1; ii--)
                        {
                            double doubletime = tminAll + ii * (tmaxAll - tminAll) / 20;
                            Master.SignalResult tempResult = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, doubletime, dt);
                            double rmsInAverageWave = tempResult.RMS;
                            double degInAverageWave = tempResult.Phase;

                            double dtInAverageWave = 1 / SignalViewData.PeriodForRMS;//همان خود فرکانس سیگنال
                            double fMax = 0;
                            for (int jj = 0; jj < 20; jj++)
                            {
                                // 20 samples, spaced PeriodForRMS / 20 apart, cover one period
                                // back from doubletime. The largest absolute sample is taken as
                                // the peak.
                                double sampleTime = doubletime - jj * 1 / (dtInAverageWave * 20);
                                tempResult = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, sampleTime, dt);
                                fMax = Math.Max(fMax, Math.Abs(tempResult.Value));
                            }
                            // For a pure sine, peak / √2 equals the RMS. The test passes the
                            // bounds 1.03 and 0.97 times the RMS to Mathematics.IsInRange.
                            fMax /= Constants.Sqrt2;
                            if (fMax != 1E+16 && Mathematics.IsInRange(fMax, 1.03 * rmsInAverageWave, 0.97 * rmsInAverageWave, 3))
                                if (startTimesForCurrentCorrection == -1) 
                                    startTimesForCurrentCorrection = doubletime; 
                                else
                                    endTimesForCurrentCorrection = doubletime;
                        }

                        // Two distinct matching times are needed, because the estimate below
                        // divides differences between them.
                        if (startTimesForCurrentCorrection != -1 && endTimesForCurrentCorrection != -1)
                        {
                            Master.SignalResult result11 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, startTimesForCurrentCorrection, dt);
                            Master.SignalResult result21 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.all, false, startTimesForCurrentCorrection, dt);

                            Master.SignalResult result12 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.all, false, endTimesForCurrentCorrection, dt);
                            Master.SignalResult result22 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.all, false, endTimesForCurrentCorrection, dt);

                            // The ratio of the first signal's change to the second signal's
                            // change, between the two times, is inverted part by part. The real
                            // part gives resistanceCTCalculatedForCurrentCorrection, and the
                            // imaginary part, scaled by Coef, gives
                            // inductanceCTCalculatedForCurrentCorrection. Only the resistance is
                            // used in this method.
                            resistanceCTCalculatedForCurrentCorrection = 1 / ((new Complex(result11.RMS, result11.Phase) - new Complex(result12.RMS, result12.Phase)) / (new Complex(result21.RMS, result21.Phase) - new Complex(result22.RMS, result22.Phase))).Real;
                            inductanceCTCalculatedForCurrentCorrection = 1 / ((new Complex(result11.RMS, result11.Phase) - new Complex(result12.RMS, result12.Phase)) / (new Complex(result21.RMS, result21.Phase) - new Complex(result22.RMS, result22.Phase))).Imaginary * SignalViewData.OperationList[0].Signals[1].Coef;

                            for (int ii = 0; ii < count; ii++)
                            {
                                // The new X is the square root of X² + (Y / R)² * (1 - 1/Coef²).
                                // With X 0.1, Y 100, R 1000 and Coef 2: 0.01 + 0.01 * 0.75 =
                                // 0.0175, giving 0.1323.
                                Lissajous_lineItem.Points[ii].X = Math.Sqrt(Math.Pow(Lissajous_lineItem.Points[ii].X, 2) + Math.Pow(Lissajous_lineItem.Points[ii].Y / resistanceCTCalculatedForCurrentCorrection, 2) * (1.0 - 1.0 / Math.Pow(SignalViewData.OperationList[0].Signals[1].Coef, 2)));
                            }
                        }
                    }
                }

                if (t21 != -1 && t22 != -1)
                {
                    int indexBeori = (int)((t21 - tminAll) / ((tmaxAll - tminAll) / NumberOfPointInGraph));
                    int indexAfteri = (int)((t22 - tminAll) / ((tmaxAll - tminAll) / NumberOfPointInGraph));

                    // The window markers are shown only when both indices fall below count;
                    // otherwise both are hidden.
                    if (indexBeori < count && indexAfteri < count)
                    {
                        KneeCurrentCorrectionStart.Points[0].X = Lissajous_lineItem.Points[indexBeori].X;
                        KneeCurrentCorrectionStart.Points[0].Y = Lissajous_lineItem.Points[indexBeori].Y;

                        KneeCurrentCorrectionEnd.Points[0].X = Lissajous_lineItem.Points[indexAfteri].X;
                        KneeCurrentCorrectionEnd.Points[0].Y = Lissajous_lineItem.Points[indexAfteri].Y;

                        KneeCurrentCorrectionStart.IsVisible = KneeCurrentCorrectionStart.Line.IsVisible = true;
                        KneeCurrentCorrectionEnd.IsVisible = KneeCurrentCorrectionEnd.Line.IsVisible = true;
                    }
                    else
                    {
                        KneeCurrentCorrectionStart.IsVisible = KneeCurrentCorrectionStart.Line.IsVisible = false;
                        KneeCurrentCorrectionEnd.IsVisible = KneeCurrentCorrectionEnd.Line.IsVisible = false;
                    }
                }
                else
                {
                    KneeCurrentCorrectionStart.IsVisible = KneeCurrentCorrectionStart.Line.IsVisible = false;
                    KneeCurrentCorrectionEnd.IsVisible = KneeCurrentCorrectionEnd.Line.IsVisible = false;
                }

                #endregion

                // The knee is searched again on the possibly corrected curve. This search is the
                // one that sets markers, labels and test results.
                if (SignalViewData.OperationList[0].CalculateKneePoint)
                {
                    if (TestTemplate.CTtest.CTTestType == CTTestTypes.Excitation)
                    {
                        // The values start at -1E+16 so they stay at that value when no knee is
                        // found.
                        TestTemplate.CTtest.ExcitationTest.VexAct = -1E+16;
                        TestTemplate.CTtest.ExcitationTest.IexAct = -1E+16;
                    }

                    bool Is11Percent = false;

                    for (int ii = 0; ii < count; ii++)
                    {
                        double pointVoltage = Lissajous_lineItem.Points[ii].Y;

                        if (pointVoltage >= SignalViewData.OperationList[0].StartVoltage)
                        {
                            double targetVoltage = pointVoltage * 1.1;
                            int jj = ii;

                            Is11Percent = false;
                            // Unlike the earlier search, this loop stops on the matching point
                            // itself, so jj is the first point at or above 110% of the voltage.
                            while (jj < count - 1 && !Is11Percent)
                            {
                                if (Lissajous_lineItem.Points[jj].Y >= targetVoltage)
                                {
                                    Is11Percent = true;
                                }
                                else
                                {
                                    jj++;
                                }
                            }
                            if (!Is11Percent)
                                break;

                            double currentRisePercent = (Lissajous_lineItem.Points[jj].X - Lissajous_lineItem.Points[ii].X) / Lissajous_lineItem.Points[ii].X * 100;

                            {
                                double currentKnee = Lissajous_lineItem.Points[ii].X;
                                double voltageKnee = Lissajous_lineItem.Points[ii].Y;

                                After50PercentFinalKneePoint = jj;
                                if (currentRisePercent >= SignalViewData.OperationList[0].Percent)
                                {
                                    FinalKneePoint = ii;
                                    Knee.Points[0].X = currentKnee;
                                    Knee.Points[0].Y = voltageKnee;

                                    if (TestType == SequencerTestTypes.CTExcitation && TestTemplate.CTtest.CTTestType == CTTestTypes.Excitation)
                                    {
                                        TestTemplate.CTtest.ExcitationTest.VExcTime = tminAll + (tmaxAll - tminAll) / NumberOfPointInGraph * ii;

                                        TestTemplate.CTtest.ExcitationTest.VExc_For_Calc_IPrimary = voltageKnee;
                                        TestTemplate.CTtest.ExcitationTest.IExc_For_Calc_IPrimary = currentKnee;

                                        TestTemplate.CTtest.ExcitationTest.VexAct = voltageKnee;
                                        TestTemplate.CTtest.ExcitationTest.IexAct = currentKnee;

                                        // This reduces to √2 * V / (100π * I), using a fixed 50
                                        // Hz. With V 100 and I 0.1: 141.42 / 31.42 ≈ 4.50.
                                        TestTemplate.CTtest.ExcitationTest.Lm = 0.5 * voltageKnee * Constants.Sqrt2 / ((currentKnee * 0.7 - currentKnee * 0.2) * 2 * Math.PI * 50);
                                    }
                                    else if (TestType == SequencerTestTypes.CVTExitation && TestTemplate.CVTtest.CVTTestType == CVTTestTypes.Excitation)
                                    {
                                        TestTemplate.CVTtest.Excitation.Vexc.Value = voltageKnee;
                                        TestTemplate.CVTtest.Excitation.Iexc.Value = currentKnee;
                                    }

                                    Knee.IsVisible = Knee.Line.IsVisible = true;

                                    // Five labels below the knee, at 90%, 80%, … 50% of its
                                    // voltage; a 200 V knee gives 180, 160, 140, 120 and 100. The
                                    // labels stop early when the current lookup returns -1E+16.
                                    int e = 5;
                                    ExtraPointOfLissajous.Clear();
                                    double vKnee = Knee.Points[0].Y;
                                    double cKnee = Knee.Points[0].X;

                                    ExtraPointOfLissajous.Add(cKnee, vKnee, " " + Utilities.ToContentString(vKnee, FormatTypes.VALUE | FormatTypes.UNIT, GlobalSetting, IsRelative) + "\n" + Utilities.ToContentString(cKnee, FormatTypes.Time | FormatTypes.UNIT, GlobalSetting, IsRelative)
                                        );


                                    for (int kk = 1; kk <= e; kk++)
                                    {
                                        vKnee = Knee.Points[0].Y - Knee.Points[0].Y * kk * 10 / 100;
                                        cKnee = GetCurentByVoltage(vKnee);
                                        if (cKnee == -1E+16)
                                        {
                                            break;
                                        }

                                        ExtraPointOfLissajous.Add(cKnee, vKnee, " " + Utilities.ToContentString(vKnee, FormatTypes.VALUE | FormatTypes.UNIT, GlobalSetting, IsRelative) + "\n" + Utilities.ToContentString(cKnee, FormatTypes.Time | FormatTypes.UNIT, GlobalSetting, IsRelative)
                                            );
                                    }

                                    double diTime = -1E+16;
                                    // Labels above the knee: the first sits at 110% of the knee
                                    // voltage and fixes a current step, diTime. Later labels step
                                    // the current by kk * diTime and look up the voltage. A knee
                                    // at 0.1 A with the 110% point at 0.13 A gives 0.16 A and 0.19
                                    // A for kk 2 and 3. If the first lookup fails, the loop stops
                                    // at once.
                                    for (int kk = 1; kk <= e; kk++)
                                    {
                                        if (kk == 1)
                                        {
                                            vKnee = Knee.Points[0].Y + Knee.Points[0].Y * 10 / 100;
                                            cKnee = GetCurentByVoltage(vKnee);
                                            if (cKnee != -1E+16)
                                            {
                                                diTime = cKnee - Knee.Points[0].X;
                                            }
                                        }
                                        else
                                        {
                                            cKnee = Knee.Points[0].X + diTime * kk;
                                            vKnee = GetVoltageByCurent(cKnee);
                                        }

                                        if (cKnee == -1E+16 || vKnee == -1E+16)
                                        {
                                            break;
                                        }

                                        ExtraPointOfLissajous.Add(cKnee, vKnee, " " + Utilities.ToContentString(vKnee, FormatTypes.VALUE | FormatTypes.UNIT, GlobalSetting, IsRelative) + "\n" + Utilities.ToContentString(cKnee, FormatTypes.Time | FormatTypes.UNIT, GlobalSetting, IsRelative)
                                            );
                                    }




                                    // Either way the break ends the knee search at the first knee;
                                    // the 50% marker is placed only when points are to be shown.
                                    if (!SignalViewData.OperationList[0].ShowPointOfLissajous)
                                    {
                                        break;
                                    }
                                    Knee50Percent.Points[0].X = Lissajous_lineItem.Points[jj].X;
                                    Knee50Percent.Points[0].Y = Lissajous_lineItem.Points[jj].Y;

                                    Knee50Percent.IsVisible = Knee50Percent.Line.IsVisible = true;
                                    break;
                                }
                            }
                        }
                    }

                    // When no knee was found, 10 labels are spread in voltage from StartVoltage
                    // toward the point at 90% of the list. If the last point never exceeds
                    // StartVoltage, they start from the point at 10% instead. With 1000 points
                    // that is Y[100] with step (Y[900] - Y[100]) / 10. These lookups are not
                    // checked for -1E+16.
                    if (FinalKneePoint < 0)
                    {
                        int labelCount = 10;
                        int pointCount = Lissajous_lineItem.Points.Count;
                        double labelStartVoltage = SignalViewData.OperationList[0].StartVoltage;

                        if (Lissajous_lineItem.Points[pointCount - 1].Y <= SignalViewData.OperationList[0].StartVoltage)
                        {
                            labelStartVoltage = Lissajous_lineItem.Points[(int)(pointCount * 0.1)].Y;
                        }

                        double labelVoltageStep = (Lissajous_lineItem.Points[(int)(pointCount * 0.9)].Y - labelStartVoltage) / labelCount;

                        ExtraPointOfLissajous.Clear();
                        double labelVoltage = 0, labelCurrent = 0;

                        for (int labelIndex = 0; labelIndex < labelCount; labelIndex++)
                        {
                            labelVoltage = labelStartVoltage + labelIndex * labelVoltageStep;
                            labelCurrent = GetCurentByVoltage(labelVoltage);
                            ExtraPointOfLissajous.Add(labelCurrent, labelVoltage, " " + Utilities.ToContentString(labelVoltage, FormatTypes.VALUE | FormatTypes.UNIT, GlobalSetting, IsRelative) + "\n" + Utilities.ToContentString(labelCurrent, FormatTypes.Time | FormatTypes.UNIT, GlobalSetting, IsRelative)
                                );
                        }
                    }
                }

                // This runs after the correction and knee results are stored, and also when knee
                // calculation is switched off.
                CalculateCTExcitaionExtraData();


                #region Saturation

                // Hidden by default; only energy mode makes it visible again.
                SaturationCurve.IsVisible = false;
                if (SignalViewData.OperationList[0].OperationType == SignalViewOperation.RMSToneForLissajousEnergy)
                {
                    // The X and Y extents over all points are used only to normalise distances, so
                    // both axes weigh the same.
                    double maxT = -1e+16;
                    double minT = 1e+16;

                    double maxI = -1e+16;
                    double minI = 1e+16;

                    for (int ii = 0; ii < NumberOfPointInGraph; ii++)
                    {
                        if (Lissajous_lineItem.Points[ii].X > maxT)
                            maxT = Lissajous_lineItem.Points[ii].X;

                        if (Lissajous_lineItem.Points[ii].X < minT)
                            minT = Lissajous_lineItem.Points[ii].X;


                        if (Lissajous_lineItem.Points[ii].Y > maxI)
                            maxI = Lissajous_lineItem.Points[ii].Y;

                        if (Lissajous_lineItem.Points[ii].Y < minI)
                            minI = Lissajous_lineItem.Points[ii].Y;

                    }

                    double timeRange = maxT - minT;
                    double value = maxI - minI;

                    List<PointPair> tempKnee = new List<PointPair>();
                    PointPair tempPoint = new PointPair(-1e+16, -1e+16);


                    // For each segment, this picks the point in a block of 100 (ii * 100 to ii *
                    // 100 + 98) that lies in the positive quadrant and has the largest normalised
                    // distance from the origin. A segment with no such point contributes (0, 0).
                    // Cloning keeps each entry separate from the reused tempPoint.
                    for (int ii = 0; ii < iInDt; ii++)
                    {
                        tempPoint.X = tempPoint.Y = 0;
                        for (int jj = ii * 100; jj < (ii + 1) * 100 - 1; jj++)
                        {
                            if (Lissajous_lineItem.Points[jj].X > 0 && Lissajous_lineItem.Points[jj].Y > 0
                                && (Math.Pow(Lissajous_lineItem.Points[jj].X / timeRange, 2) + Math.Pow(Lissajous_lineItem.Points[jj].Y / value, 2)) > (Math.Pow(tempPoint.X / timeRange, 2) + Math.Pow(tempPoint.Y / value, 2)))
                            {
                                tempPoint.X = Lissajous_lineItem.Points[jj].X;
                                tempPoint.Y = Lissajous_lineItem.Points[jj].Y;
                            }
                        }
                        tempKnee.Add(tempPoint.Clone());
                    }
                    // The segment maxima are sorted by X before being copied into SaturationCurve,
                    // so the curve runs left to right.
                    tempKnee = Utilities.Clone(tempKnee.OrderBy(r => r.X).ToList());
                    SaturationCurve.Clear();
                    for (int ii = 0; ii < tempKnee.Count; ii++)
                    {
                        SaturationCurve.AddPoint(tempKnee[ii].Clone());
                    }

                    SaturationCurve.IsVisible = true;
                    return;
                }
                #endregion
            }
            else
            {
                // Without Lissajous mode every point is zeroed, and the saturation curve is
                // hidden.
                for (int ii = 0; ii < NumberOfPointInGraph; ii++)
                {
                    Lissajous_lineItem.Points[ii].X = 0;
                    Lissajous_lineItem.Points[ii].Y = 0;
                }
                SaturationCurve.IsVisible = false;
            }
            #endregion
        }
    }
}
