/*
 * Finds a time window in which two signals, plotted against each other as a Lissajous curve, move
 * along a straight line. The method samples the RMS of the first two signals of the first
 * operation through CalculatePointByTimeAnySignal at evenly spaced times and compares the slope
 * angles of neighbouring segments. Once three points line up, it stretches the window forward
 * while the slope stays close. The window is returned through the out parameters, which stay -1
 * when no straight stretch is found.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using System;
using System.Linq;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController:MasterController
    {

        public void CalculateTimeForLinearInLissajous(double tmin, double tmax, out double tstart, out double tend, bool findMaxFromStart, double xKneePointFirst, double yKneePointFirst)
        {
            // Both stay -1 unless some three-point candidate passes the angle test below.
            tstart = -1;
            tend = -1;
            double referenceTime = 0;
            double xScale = 0;
            double yScale = 0;
          
            // The reference time is tmin or tmax, depending on findMaxFromStart, capped by the
            // last recorded TotalTime divided by MathConst.Pow_10_4; with an empty ResultDataList
            // the cap is 0, so referenceTime becomes Math.Min(t, 0).
            if (findMaxFromStart)
                referenceTime = Math.Min(tmin, TestNear.ResultDataList.Count>0? TestNear.ResultDataList.Last().TotalTime/MathConst.Pow_10_4:0);
            else referenceTime = Math.Min(tmax, TestNear.ResultDataList.Count > 0 ? TestNear.ResultDataList.Last().TotalTime / MathConst.Pow_10_4 : 0);
            SignalResult sra00 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog,
                SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.RMS, false, referenceTime);
            SignalResult sra10 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog,
              SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.RMS, false, referenceTime);
          
            // Passing -1 for a knee value makes that axis scale with the signal's RMS at the
            // reference time instead.
            xScale = xKneePointFirst == -1 ? sra00.RMS : xKneePointFirst;
            yScale = yKneePointFirst == -1 ? sra10.RMS : yKneePointFirst;

            // Pass i splits the range into 10, 15 or 20 steps, so each pass tries a finer spacing;
            // j stops at 7, so t3 reaches at most nine steps past tmin. Example: with tmin 0 and
            // tmax 10, i 0 and j 0 give times 0, 1 and 2, while i 1 uses steps of about 0.667.
            for (int i = 0; i < 3; i++)
            {
                 for (int j = 0; j < 8; j++)
                    {
                        double t1 = tmin + (j) * (tmax - tmin) / (10 + 5 * i);
                        double t2 = tmin + (j + 1) * (tmax - tmin) / (10 + 5 * i);
                        double t3 = tmin + (j + 2) * (tmax - tmin) / (10 + 5 * i);
                        SignalResult sra0 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog,
                           SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.RMS, false, t1);
                        SignalResult sra1 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog,
                            SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.RMS, false, t1);
                        SignalResult sra20 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog,
                            SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.RMS, false, t2);
                        SignalResult sra21 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog,
                            SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.RMS, false, t2);
                        SignalResult sra30 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog,
                            SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.RMS, false, t3);
                        SignalResult sra31 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog,
                            SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.RMS, false, t3);

                        // Both angles share the start point t1, so close angles mean t1, t2 and t3
                        // lie on one line; scaling by xScale / yScale makes the angle
                        // independent of the two signals' units.
                        double slopeAngle1 = Math.Atan(((sra21.RMS - sra1.RMS) / (sra20.RMS - sra0.RMS)) * xScale / yScale) * 180 / Math.PI;
                        // Equal x RMS values give an infinite ratio and an angle of ±90; a 0/0
                        // ratio gives NaN, which fails the comparison below and rejects the
                        // candidate.
                        double slopeAngle2 = Math.Atan(((sra31.RMS - sra1.RMS) / (sra30.RMS - sra0.RMS)) * xScale / yScale) * 180 / Math.PI;

                        // The candidate is accepted when the two angles differ by less than one
                        // degree and none of the four checked results equals 1e16.
                        if (Math.Abs(slopeAngle1 - slopeAngle2) < 1 && sra0.RMS != 1e16 && sra21.RMS != 1e16 && (sra1.RMS != 1e16) && (sra20.RMS != 1e16))
                        {
                            tstart = t1;
                            tend = t3;
                            // Walks the end point forward in steps of one hundredth of the range,
                            // recomputing its angle from the same start point t1. The tolerance is
                            // loosened to two degrees, so tend holds the last time that still
                            // fits, and the walk stops at the first point that does not.
                            for (double tNext = t3; tNext <= tmax; tNext += (tmax - tmin) / 100)
                            {
                                t3 = tNext;
                            sra30 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType, SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog,
                                SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital, BothRMSINS.RMS, false, t3);
                            sra31 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType, SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog,
                                SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital, BothRMSINS.RMS, false, t3);
                                 slopeAngle2 = Math.Atan(((sra31.RMS - sra1.RMS) / (sra30.RMS - sra0.RMS)) * xScale / yScale) * 180 / Math.PI;


                              if (Math.Abs(slopeAngle1 - slopeAngle2) < 2)
                                {
                                    tend = t3;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // Setting i to 3 and breaking ends both loops, so the first accepted
                            // window wins and finer passes run only when coarser ones found
                            // nothing.
                            i = 3;
                            break;
                        }
                    }
            }
        }


    }
}
