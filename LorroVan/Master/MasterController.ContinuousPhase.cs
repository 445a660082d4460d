/*
 * Computes, for one signal, a phase offset for each test frame so the output phase stays
 * continuous when the frequency changes between frames or between steps of a step ramp. Results go
 * into TestNear.PhaseAdd[signal][frame][step], and frame timing is read from TestNear.TimeArray
 * and FinalTestInfo.FrameInfoList. Frames must be processed in order, because each frame reads the
 * offsets already stored for the frame before it. A helper sums the elapsed time before the
 * current frame. An overload forwards point calculations together with the StateTypeIsCurrentState
 * flag.
 */
using QuareLia;
using System;
using System.Collections.Generic;
using QuareLia.DataManager;
using System.Net.Sockets;
using LorroVan.Room;
using QuareLia.Arithmetic;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {
        /// <summary>
        /// Rebuilds PhaseAdd for one signal index. The result depends on the frequency and phase
        /// that the previous frame held when it ended, and on where the current frame starts in
        /// time.
        /// </summary>
        public void CreatePhaseAddedForContinuseFrequency(int signalItem)
        {
            // Each frame gets a fresh list whose first entry is 0, so list indexes match frame
            // indexes. Frames without ContinuseFreq keep that single 0.
            TestNear.PhaseAdd[signalItem].Clear();
            #region update above
            // Running i upward matters: frame i reads PhaseAdd[signalItem][i - 1], which the
            // previous iteration has already written.
            for (int i = 0; i < FinalTestInfo.FrameInfoList.Count; i++)
            {
                TestNear.PhaseAdd[signalItem].Add(new List<double>() { 0 });
                if (FinalTestInfo.FrameInfoList[i].ContinuseFreq)
                {
                    double calculateStartingOfFrame = 0;
                    double previousOutputFreq = 0, previousOutputPhase = 0, currentOutputFreq = 0, currentOutputFreqArccosRadianArea = 0;
                    // The frame start time t is the sum of earlier frame durations, for example 2
                    // + 1.5 = 3.5 s. When the frame takes its time reference from itself, t stays
                    // 0.
                    if (!FinalTestInfo.FrameInfoList[i].TimeRefrenceFromThisState)
                    {
                        for (int j = 0; j < i; j++)
                        {
                            calculateStartingOfFrame += TestNear.TimeArray[j];
                        }
                    }

                    if (i == 0)//first Frame
                    {
                        // The first frame has no predecessor, so its offset is just its own
                        // configured starting phase. A step ramp takes the value of step 0 from
                        // the helper.
                        if (FinalTestInfo.FrameInfoList[0].FrameType == FrameType.Normal || FinalTestInfo.FrameInfoList[0].FrameType == FrameType.ContinuousRamp)
                        {
                            //output is only F1
                            TestNear.PhaseAdd[signalItem][0][0] = FinalTestInfo.FrameInfoList[0].FragInfoList[0].Table[(int)FrameInfoColumns.Phase][signalItem];
                        }
                        else if (FinalTestInfo.FrameInfoList[0].FrameType == FrameType.StepRamp)
                        {
                            TestNear.PhaseAdd[signalItem][0][0] = CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(signalItem, 0, 0, FinalTestInfo.FrameInfoList[0], FrameInfoColumns.Phase);
                        }
                    }
                    if (i != 0)
                    {
                        // This block finds the frequency and phase the previous frame ended with.
                        // If that frame was also continuous, its computed offset is used in place
                        // of its table phase.
                        if (FinalTestInfo.FrameInfoList[i - 1].FrameType == FrameType.Normal)
                        {
                            previousOutputFreq = FinalTestInfo.FrameInfoList[i - 1].FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][signalItem];
                            if (FinalTestInfo.FrameInfoList[i - 1].ContinuseFreq)
                            {
                                previousOutputPhase = TestNear.PhaseAdd[signalItem][i - 1][0];
                            }
                            else
                            {
                                previousOutputPhase = FinalTestInfo.FrameInfoList[i - 1].FragInfoList[0].Table[(int)FrameInfoColumns.Phase][signalItem];
                            }
                        }
                        else if (FinalTestInfo.FrameInfoList[i - 1].FrameType == FrameType.ContinuousRamp)
                        {

                            // These are linear slopes per second across the previous frame's
                            // TimeOut. For example, a frequency moving from 50 to 60 over TimeOut
                            // 10 gives a slope of 1.
                            double arccosFrequencyStep = (FinalTestInfo.FrameInfoList[i - 1].FragInfoList[1].Table[(int)FrameInfoColumns.Frequency][signalItem]
                            - FinalTestInfo.FrameInfoList[i - 1].FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][signalItem]) / (FinalTestInfo.FrameInfoList[i - 1].TimeOut);

                            double arccosPhaseStep = (FinalTestInfo.FrameInfoList[i - 1].FragInfoList[1].Table[(int)FrameInfoColumns.Phase][signalItem] -
                                FinalTestInfo.FrameInfoList[i - 1].FragInfoList[0].Table[(int)FrameInfoColumns.Phase][signalItem]) / (FinalTestInfo.FrameInfoList[i - 1].TimeOut);

                            // This is the frequency reached after the previous frame's measured
                            // duration. Continuing the example, a duration of 5 s gives 50 + 5 × 1
                            // = 55.
                            previousOutputFreq = FinalTestInfo.FrameInfoList[i - 1].FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][signalItem]
                                + (TestNear.TimeArray[i - 1]) * arccosFrequencyStep;

                            // The -180·t²·slope term is 360 times the slope·t²/2 part of a
                            // linearly ramping phase, evaluated at the current frame's start time
                            // t.
                            previousOutputPhase = -180 * (calculateStartingOfFrame * calculateStartingOfFrame) * arccosFrequencyStep
                                + (TestNear.TimeArray[i - 1]) * arccosPhaseStep;

                            if (FinalTestInfo.FrameInfoList[i - 1].ContinuseFreq)
                            {
                                previousOutputPhase += TestNear.PhaseAdd[signalItem][i - 1][0];
                            }
                            else
                            {
                                previousOutputPhase += FinalTestInfo.FrameInfoList[i - 1].FragInfoList[0].Table[(int)FrameInfoColumns.Phase][signalItem];
                            }
                        }
                        else if (FinalTestInfo.FrameInfoList[i - 1].FrameType == FrameType.StepRamp)
                        {
                            // This is the number of ramp periods reached, rounded up. A duration
                            // of 2.5 with period 0.5 + 0.5 = 1 gives 3.
                            int calTime = (int)Math.Ceiling(TestNear.TimeArray[i - 1] / (FinalTestInfo.FrameInfoList[i - 1].FragInfoList[0].RampTime + FinalTestInfo.FrameInfoList[i - 1].FragInfoList[1].RampTime));
                            previousOutputFreq = CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(signalItem, i, calTime, FinalTestInfo.FrameInfoList[i - 1], FrameInfoColumns.Frequency);
                            if (FinalTestInfo.FrameInfoList[i - 1].ContinuseFreq)
                            {
                                // This takes the phase of the last step actually stored for the
                                // previous continuous step ramp.
                                previousOutputPhase = TestNear.PhaseAdd[signalItem][i - 1][TestNear.PhaseAdd[signalItem][i - 1].Count - 1];
                            }
                            else
                            {
                                previousOutputPhase = CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(signalItem, i, calTime, FinalTestInfo.FrameInfoList[i - 1], FrameInfoColumns.Phase);
                            }
                        }

                        // Picks the frequency the current frame starts with. A step ramp uses its
                        // second fragment's frequency. A continuous ramp also needs its own t²
                        // area term.
                        if (FinalTestInfo.FrameInfoList[i].FrameType == FrameType.Normal)
                        {
                            currentOutputFreq = FinalTestInfo.FrameInfoList[i].FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][signalItem];
                        }
                        else if (FinalTestInfo.FrameInfoList[i].FrameType == FrameType.StepRamp)
                        {
                            currentOutputFreq = FinalTestInfo.FrameInfoList[i].FragInfoList[1].Table[(int)FrameInfoColumns.Frequency][signalItem];
                        }
                        else if (FinalTestInfo.FrameInfoList[i].FrameType == FrameType.ContinuousRamp)
                        {
                            currentOutputFreq = FinalTestInfo.FrameInfoList[i].FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][signalItem];
                            double arccosFrequencyStep = (FinalTestInfo.FrameInfoList[i].FragInfoList[1].Table[(int)FrameInfoColumns.Frequency][signalItem] -
                                 FinalTestInfo.FrameInfoList[i].FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][signalItem]) / (FinalTestInfo.FrameInfoList[i].TimeOut);
                            currentOutputFreqArccosRadianArea = 180 * (calculateStartingOfFrame * calculateStartingOfFrame) * arccosFrequencyStep;
                        }

                        // The offset is chosen so that 360·fNew·t + offset equals 360·fPrev·t +
                        // prevPhase at the switch time. For example, with t = 0.01, 50→60 Hz and
                        // prevPhase 0, the offset is -36 degrees.
                        TestNear.PhaseAdd[signalItem][i][0] = Mathematics.AngleFullSimplify(-360 * (calculateStartingOfFrame) * (currentOutputFreq - previousOutputFreq) +
                            previousOutputPhase + currentOutputFreqArccosRadianArea);
                    }

                    if (FinalTestInfo.FrameInfoList[i].FrameType == FrameType.StepRamp)
                    {
                        //360 × (t1) × (freq2 – freq1) + Acum . (n – 1)
                        int numAll = 0;
                        // In Steady mode the step count comes from NumberOfSteps + 1. Otherwise
                        // there is one step per fragment.
                        if (FinalTestInfo.FrameInfoList[i].AnalogOutputMode == AnalogOutputModes.Steady)
                        {
                            numAll = FinalTestInfo.FrameInfoList[i].NumberOfSteps + 1;
                        }
                        else
                        {
                            numAll = FinalTestInfo.FrameInfoList[i].FragInfoList.Count;
                        }
                        for (int j = 1; j < numAll; j++)
                        {
                            // This advances t to the boundary of step j. The frequency jumps there
                            // from the value of step j to that of step j + 1, and the same
                            // continuity formula chains on from the offset of step j - 1.
                            calculateStartingOfFrame += FinalTestInfo.FrameInfoList[i].FragInfoList[0].RampTime + FinalTestInfo.FrameInfoList[i].FragInfoList[1].RampTime;
                            previousOutputFreq = CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(signalItem, i, j, FinalTestInfo.FrameInfoList[i], FrameInfoColumns.Frequency);
                            currentOutputFreq = CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(signalItem, i, j + 1, FinalTestInfo.FrameInfoList[i], FrameInfoColumns.Frequency);
                            // Only steps that begin before the frame's measured duration are
                            // stored. With period 1 and duration 2.5, steps 1 and 2 are added and
                            // step 3 breaks, which leaves three entries.
                            if (((FinalTestInfo.FrameInfoList[i].FragInfoList[0].RampTime + FinalTestInfo.FrameInfoList[i].FragInfoList[1].RampTime) * j)
                                < TestNear.TimeArray[i])
                            {
                                TestNear.PhaseAdd[signalItem][i].Add(Mathematics.AngleFullSimplify(-360 * calculateStartingOfFrame * (currentOutputFreq - previousOutputFreq) + TestNear.PhaseAdd[signalItem][i][j - 1]));

                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns the time elapsed before CurrentFrameIndex when the flag is true, and 0
        /// otherwise.
        /// </summary>
        private double CalculateStartTimeForCurrentState(bool stateTypeIsCurrentState)
        {
            double timeToCalculate = 0;
            if (stateTypeIsCurrentState)
            {
                double time = 0;
                for (int i = 0; i < CurrentFrameIndex; i++)
                {
                    // When the termination type is 0, the frame's configured TimeOut is used.
                    // Otherwise its measured TimeArray duration is used. For example, TimeOut 2
                    // plus a measured 1.5 gives 3.5.
                    if (FinalTestInfo.FrameInfoList[i].StateTerminationType == 0)
                    {
                        time += FinalTestInfo.FrameInfoList[i].TimeOut;
                    }
                    else
                    {
                        time += TestNear.TimeArray[i];
                    }
                }

                timeToCalculate = time;
            }
            else
            {
                timeToCalculate = 0;
            }

            return timeToCalculate;
        }
        /// <summary>
        /// Passes every argument unchanged to the overload that also takes StateTypeIsCurrentState,
        /// so callers do not supply that flag themselves.
        /// </summary>
        public SignalResult CalculatePointByTimeAnySignal(SignalViewCalculateType calType, int signalNumberAnalog, int signalNumberDigital, BothRMSINS bothRMSINS, bool isRMS, double time, double tafazolForSignalView = 0, int operationIndex = -1, bool dontConsiderActualResultForZeroOrNA = false, bool withoutOffsetOnlyForAssessment = false, bool dontChangeOneStepBefore = false, bool isAllSignalInTransient = false)
        {
            return CalculatePointByTimeAnySignal(calType, signalNumberAnalog, signalNumberDigital, bothRMSINS, isRMS, time,
                        tafazolForSignalView, operationIndex, dontConsiderActualResultForZeroOrNA,
                        withoutOffsetOnlyForAssessment, dontChangeOneStepBefore, isAllSignalInTransient, StateTypeIsCurrentState);
        }
    }
}
