/*
 * Produces each analog output signal's value at a moment inside a test frame, together with its
 * RMS, phase, harmonic and frequency figures. Frames that replay a recorded transient read
 * precomputed values that are stored three samples to a fragment. Other frames synthesize one or
 * more sine or exponential components through CalculateWave, chosen by frame type. All results
 * build up in the shared SignalProperty object, so each frame-type branch resets it before adding
 * components, and the final RMS figures are computed only after every component is in.
 * OneStepBeforValue is a per-signal list of ±1 flags that alternates between calls.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Linq;

namespace LorroVan.Master
{
    public partial class MasterController
    {
        /// <summary>
        /// Fills SignalProperty for one signal of a transient frame at frameTime. It returns a
        /// nonzero value only on the data-table path, where it returns that sample's RMS. On every
        /// other path it returns 0 and leaves the results in SignalProperty. A missing reference
        /// signal, or a frame without RMS calculation, leaves the value 1e16 in the fields that
        /// were not computed.
        /// </summary>
        private double TransientSignalCalcPPL(int signalNumber, double frameTime, int frameNumber, int index, bool isAllSignalInTransient, bool stateTypeIsCurrentState)
        {
            double amplitudeSignalCalc1 = 0, amplitudeSignalCalc2 = 0;

            // Truncates frameTime to a sample index and takes the next sample as the second point
            // to interpolate between. For example, frameTime 0.00127 at a rate of 10000 gives
            // samples 12 and 13.
            int frameTimeMultipleOfSampleRate1 = (int)(frameTime * TesterSampleRate);
            int frameTimeMultipleOfSampleRate2 = frameTimeMultipleOfSampleRate1 + 1;

            // Each fragment holds three samples, so sample s sits in fragment s / 3 at row s % 3.
            // Sample 12 is fragment 4, row 0, and sample 13 is fragment 4, row 1.
            int FragIndex1 = frameTimeMultipleOfSampleRate1 / 3;
            int FragIndex2 = frameTimeMultipleOfSampleRate2 / 3;
            int j = signalNumber;

            // When RMS figures are needed, or when a current-state frame has recorded samples
            // while not every signal is transient, the row signalNumber is mapped to a column j. j
            // is the position of that row's reference signal in the recording's analog signal
            // list.
            if (TestNear.FrameList[frameNumber].CalculateRMSAndOther || (stateTypeIsCurrentState && !isAllSignalInTransient && TestNear.FrameList[frameNumber].OriginalComtrade.T.Count > 0))
            {
                j = TestNear.FrameList[frameNumber].OriginalComtrade.AnalogSignals.IndexOf(TestNear.FrameList[frameNumber].OriginalComtrade.DTBLAnalogSignal.Rows[signalNumber][(int)ComtradeDTBLAnalogColumnName.colReferenceSignal] as AnalogSignal);
                // The reference signal is not in the recording's list. Every output field gets the
                // 1e16 marker and nothing is read.
                if (j == -1)
                {
                    SignalProperty.Value = 1e16;
                    SignalProperty.RMSFinal = 1e16;
                    SignalProperty.PhaseFinal = 1e16;
                    SignalProperty.AmplitudeHar1 = 1e16;
                    SignalProperty.FrequencyFinal = 1e16;
                    return 0;
                }
            }

            if (stateTypeIsCurrentState)
            {
                // The first sample is read only when its fragment index is above zero and inside
                // the current-state fragment list. Otherwise amplitudeSignalCalc1 keeps its
                // initial value of 0.
                if (FragIndex1 < FinalTestInfo.FrameInfoList[frameNumber].FragInfoListCurrentState.Count && FragIndex1 > 0 && FinalTestInfo.FrameInfoList[frameNumber].FragInfoListCurrentState.Count > FragIndex1)
                    amplitudeSignalCalc1 = FinalTestInfo.FrameInfoList[frameNumber].FragInfoListCurrentState[FragIndex1].Table[frameTimeMultipleOfSampleRate1 % 3][j];
                // If the second sample falls outside the fragments, it copies the first. The
                // interpolation then yields a flat value instead of reading past the list.
                if (FragIndex2 < FinalTestInfo.FrameInfoList[frameNumber].FragInfoListCurrentState.Count && FragIndex2 > 0 && FinalTestInfo.FrameInfoList[frameNumber].FragInfoListCurrentState.Count > FragIndex2)
                    amplitudeSignalCalc2 = FinalTestInfo.FrameInfoList[frameNumber].FragInfoListCurrentState[FragIndex2].Table[frameTimeMultipleOfSampleRate2 % 3][j];
                else
                    amplitudeSignalCalc2 = amplitudeSignalCalc1;
            }
            else
            {
                // The non-current-state fragments are indexed by signalNumber itself, not by the
                // mapped column j.
                if (FragIndex1 < FinalTestInfo.FrameInfoList[frameNumber].FragInfoList.Count)
                    amplitudeSignalCalc1 = FinalTestInfo.FrameInfoList[frameNumber].FragInfoList[FragIndex1].Table[frameTimeMultipleOfSampleRate1 % 3][signalNumber];
                if (FragIndex2 < FinalTestInfo.FrameInfoList[frameNumber].FragInfoList.Count)
                    amplitudeSignalCalc2 = FinalTestInfo.FrameInfoList[frameNumber].FragInfoList[FragIndex2].Table[frameTimeMultipleOfSampleRate2 % 3][signalNumber];
                else
                    amplitudeSignalCalc2 = amplitudeSignalCalc1;
            }

            // Passes the two sample times, their values and frameTime to the interpolation helper,
            // so Value lies between the two neighbouring samples.
            SignalProperty.Value = Mathematics.Interpolation(frameTimeMultipleOfSampleRate1 / TesterSampleRate, frameTimeMultipleOfSampleRate2 / TesterSampleRate, amplitudeSignalCalc1, amplitudeSignalCalc2, frameTime);

            // Without RMS calculation, only Value is meaningful, and the other figures carry the
            // 1e16 marker.
            if (TestNear.FrameList[frameNumber].CalculateRMSAndOther == false)
            {
                SignalProperty.RMSFinal = 1e16;
                SignalProperty.PhaseFinal = 1e16;
                SignalProperty.AmplitudeHar1 = 1e16;
                SignalProperty.FrequencyFinal = 1e16;
            }
            else
            {
                // Outside the current state, the recording's StartTime is added before conversion
                // to a sample index. The RMS and harmonic fragments are indexed from the start of
                // the recording, not from the start of the frame.
                int absoluteSampleIndex = (int)((frameTime + (stateTypeIsCurrentState ? 0 : TestNear.FrameList[frameNumber].OriginalComtrade.StartTime.Value)) * TesterSampleRate);

                // Reads only when the absolute sample lies inside the RMS fragments. Otherwise the
                // RMS, phase, harmonic and frequency fields keep whatever they held before.
                if (FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForRMSTransient.Count > absoluteSampleIndex / 3 && absoluteSampleIndex >= 0)
                {
                    SignalProperty.RMSFinal = FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForRMSTransient[absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j];
                    SignalProperty.PhaseFinal = FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[1][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j];
                    SignalProperty.AmplitudeHar1 = FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[1][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j];
                    SignalProperty.FrequencyFinal = TestNear.FrameList[frameNumber].OriginalComtrade.MainFrequency.Value;
                    // Only the current-state transient data-table path, with a valid index and an
                    // existing list, fills ValueForTransientForDatatable and returns early.
                    if (CurrentFrameIsTransientAndStateTypeIsCurrentState && stateTypeIsCurrentState && index != -1 && FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForRMSTransient.Count > absoluteSampleIndex / 3 && ValueForTransientForDatatable != null)
                    {
                        // The list is cleared first, so it always holds exactly the values for
                        // this one sample.
                        ValueForTransientForDatatable.Clear();

                        // The order is the magnitude at harmonic slot 0, then a magnitude and
                        // phase pair for each slot from 1 to 10. That makes 21 values, and the
                        // consumer reads them by position.
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[0][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[1][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[1][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[2][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[2][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[3][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[3][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[4][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[4][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[5][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[5][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[6][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[6][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[7][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[7][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[8][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[8][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[9][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[9][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientMagnitude[10][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);
                        ValueForTransientForDatatable.Add(FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForHTransientPhase[10][absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j]);

                        // Returns the RMS of the same sample that was stored in RMSFinal above.
                        return FinalTestInfo.FrameInfoList[frameNumber].FragInfoListForRMSTransient[absoluteSampleIndex / 3].Table[absoluteSampleIndex % 3][j];
                    }
                }
            }

            // Reached on every path except the data-table one, so callers must read results from
            // SignalProperty, not from the return value.
            return 0;
        }
        /// <summary>
        /// Builds the value of one generated signal at a point of a non-transient frame. It picks
        /// amplitude, frequency and phase by frame type, then passes them to CalculateWave one or
        /// more times, adding up components. It returns the RMS only when isRMS is set, and
        /// otherwise 0. withoutOffset suppresses the extra component taken from the frame's last
        /// (or third) fragment. dontChangeOneStepBefore keeps the ±1 flag of this signal unchanged.
        /// </summary>
        private double NonTransientSignalCalcPPL(AnalogSignals signalName, double time, int framenumber, double frametime, bool isRMS, double tafazolForSignalView, bool forDataTable, bool withoutOffset, bool dontChangeOneStepBefore)
        {
            int index = (int)signalName;
            double rms = 0;
            double amplitudeSignalCalc = 0;
            double frequencySignalCalc = 0;
            double phaseSignalCalc;

            int step = 0, inRepeatStep = 0;
            // The signal's flag must exist before it is read. Its value is captured here so the
            // flip at the end is based on the state before any CalculateWave call.
            PrepareOneStepBefore(index);
            int oneStepBeforValue = OneStepBeforValue[index];
            
            FrameInfo frmInfo = FinalTestInfo.FrameInfoList[framenumber];
            FrameType frametype = frmInfo.FrameType;
            switch (frametype)
            {
                case FrameType.StepRamp:// StepWise
                    {
                        // One repeat cycle lasts the first two fragments' RampTime added together.
                        // With RampTimes 0.5 and 1, frametime 2.2 gives cycle 1 with 0.7 into it.
                        // That is within 1, so step is 2. At frametime 2.8 the remainder is 1.3,
                        // so step is 0.
                        inRepeatStep = (int)(frametime / (frmInfo.FragInfoList[0].RampTime + frmInfo.FragInfoList[1].RampTime));
                        if (frametime - inRepeatStep * (frmInfo.FragInfoList[0].RampTime + frmInfo.FragInfoList[1].RampTime) <= frmInfo.FragInfoList[1].RampTime)
                            step = 1 + inRepeatStep;
                        else
                            step = 0;

                        // In non-Normal output modes, step is capped at the last fragment index,
                        // so the helper is never asked for a step beyond the list.
                        if (frmInfo.AnalogOutputMode != AnalogOutputModes.Normal)
                            step = Math.Min(step, frmInfo.FragInfoList.Count - 1);
                        
                        amplitudeSignalCalc = CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(index, framenumber, step, frmInfo, FrameInfoColumns.Amplitude);
                        frequencySignalCalc = CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(index, framenumber, step, frmInfo, FrameInfoColumns.Frequency);

                        // The continuous-frequency phase reads PhaseAdd[step - 1]. Step 0 has no
                        // entry there, so it takes its phase from the fragments, as a step past
                        // the end of the list does.
                        phaseSignalCalc = frmInfo.ContinuseFreq && step >= 1 && step <= TestNear.PhaseAdd[index][framenumber].Count ? Mathematics.AngleFullSimplify(TestNear.PhaseAdd[index][framenumber][step -1]) : CalculateAmplituseFrequencyPhaseStepRampAcording2FragForNormalAndExtraForOtherType(index, framenumber, step, frmInfo, FrameInfoColumns.Phase);
                        // Clears the accumulated figures, so the components added below are the
                        // only contributions for this call.
                        SignalProperty.ResetRMSPhaseFrequencyFinalValue();
                        CalculateWave(time, frametime, isRMS, forDataTable, SignalProperty, tafazolForSignalView, frequencySignalCalc, amplitudeSignalCalc, phaseSignalCalc, frmInfo.TimeRefrenceFromThisState, index, dontChangeOneStepBefore);
                        // Unless suppressed, adds a second component from the last fragment's
                        // amplitude, phase and frequency. It is summed onto the stepped wave as an
                        // offset.
                        if (!withoutOffset)
                        {
                            amplitudeSignalCalc = frmInfo.FragInfoList[frmInfo.FragInfoList.Count - 1].Table[(int)FrameInfoColumns.Amplitude][index];
                            phaseSignalCalc = frmInfo.FragInfoList[frmInfo.FragInfoList.Count - 1].Table[(int)FrameInfoColumns.Phase][index];
                            frequencySignalCalc = frmInfo.FragInfoList[frmInfo.FragInfoList.Count - 1].Table[(int)FrameInfoColumns.Frequency][index];
                            CalculateWave(time, frametime, isRMS, forDataTable, SignalProperty, tafazolForSignalView, frequencySignalCalc, amplitudeSignalCalc, phaseSignalCalc, frmInfo.TimeRefrenceFromThisState, index, dontChangeOneStepBefore);
                        }
                        break;
                    }
                case FrameType.ContinuousRamp: // Ramp
                    {
                        double amp1, amp2;
                        // With ContinueLastStateAmplitudeStatus, the ramp starts from the
                        // amplitude the previous frame ended at, not from fragment 0.
                        if (frmInfo.ContinueLastStateAmplitudeStatus)
                            amp1 = GetAmplitudeOfLastFrame(index, framenumber, dontChangeOneStepBefore);
                        else
                            amp1 = frmInfo.FragInfoList[0].Table[(int)FrameInfoColumns.Amplitude][index];

                        amp2 = frmInfo.FragInfoList[1].Table[(int)FrameInfoColumns.Amplitude][index];

                        // Linear ramp over TimeOut. With amp1 10, amp2 20, TimeOut 2 and frametime
                        // 0.5, the amplitude is 10 + 0.25 × 10 = 12.5. Frequency ramps the same
                        // way just below.
                        amplitudeSignalCalc = (amp1) + ((frametime) / (frmInfo.TimeOut)) * (amp2 - amp1);
                        frequencySignalCalc = frmInfo.FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][index] + ((frametime) / (frmInfo.TimeOut)) * (frmInfo.FragInfoList[1].Table[(int)FrameInfoColumns.Frequency][index] - frmInfo.FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][index]);
                        // Taking summ degrees, that is π·Δf·time²/TimeOut radians, off the phase
                        // removes half of the quadratic term that 2π·f·t gains when f itself grows
                        // linearly with time as the sine's time base. The instantaneous frequency
                        // then follows the ramp. For Δf 10, TimeOut 2 and time 0.5, summ is 225
                        // degrees.
                        double summ = 180.0 * time * time * (frmInfo.FragInfoList[1].Table[(int)FrameInfoColumns.Frequency][index] - frmInfo.FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][index]) / frmInfo.TimeOut;

                        // In continuous-frequency mode, the start phase comes from PhaseAdd[0] for
                        // this signal and frame, not from the fragments. The result is folded back
                        // into the angle range by AngleFullSimplify.
                        if (frmInfo.ContinuseFreq)
                            phaseSignalCalc = Mathematics.AngleFullSimplify(TestNear.PhaseAdd[index][framenumber][0] - summ);
                        else
                            phaseSignalCalc = -summ + (frmInfo.FragInfoList[0].Table[(int)FrameInfoColumns.Phase][index] + ((frametime) / (frmInfo.TimeOut)) * (frmInfo.FragInfoList[1].Table[(int)FrameInfoColumns.Phase][index] - frmInfo.FragInfoList[0].Table[(int)FrameInfoColumns.Phase][index]));

                        SignalProperty.ResetRMSPhaseFrequencyFinalValue();
                        CalculateWave(time, frametime, isRMS, forDataTable, SignalProperty, tafazolForSignalView, frequencySignalCalc, amplitudeSignalCalc, phaseSignalCalc, frmInfo.TimeRefrenceFromThisState, index, dontChangeOneStepBefore);
                        // The ramp frame's offset component is taken from fragment 2.
                        if (!withoutOffset)
                        {
                            amplitudeSignalCalc = frmInfo.FragInfoList[2].Table[(int)FrameInfoColumns.Amplitude][index];
                            phaseSignalCalc = frmInfo.FragInfoList[2].Table[(int)FrameInfoColumns.Phase][index];
                            frequencySignalCalc = frmInfo.FragInfoList[2].Table[(int)FrameInfoColumns.Frequency][index];
                            CalculateWave(time, frametime, isRMS, forDataTable, SignalProperty, tafazolForSignalView, frequencySignalCalc, amplitudeSignalCalc, phaseSignalCalc, frmInfo.TimeRefrenceFromThisState, index, dontChangeOneStepBefore);
                        }
                        break;
                    }
                case FrameType.Quick:
                    {
                        FrameInfo frmInfoChangeFrame = null;
                        // Scans the change records from the last to the first, so the latest
                        // record whose switching time has already passed wins.
                        for (int i = TestNear.FrameList[framenumber].ChangeFrameInfoes.Count - 1; i >= 0; i--)
                        {
                            // && binds tighter than ||, so i == 0 takes the first record whatever
                            // its time or Bin. A non-empty list therefore always yields a record.
                            // A record's TimeOut is divided by 10000 before being compared with
                            // frametime.
                            if ((frametime >= TestNear.FrameList[framenumber].ChangeFrameInfoes[i].TimeOut / 10000) && (TestNear.FrameList[framenumber].ChangeFrameInfoes[i].TimeOut != 0) && TestNear.FrameList[framenumber].ChangeFrameInfoes[i].FragInfoList[0].Bin < 16 || (i == 0))
                            {
                                frmInfoChangeFrame = TestNear.FrameList[framenumber].ChangeFrameInfoes[i];
                                break;
                            }
                        }
                        // Only an empty change list leaves the variable null. In that case the
                        // frame's own FrameInfo is used.
                        if (frmInfoChangeFrame == null)
                            frmInfoChangeFrame = FinalTestInfo.FrameInfoList[framenumber];

                        amplitudeSignalCalc = frmInfoChangeFrame.FragInfoList[0].Table[(int)FrameInfoColumns.Amplitude][index];
                        frequencySignalCalc = frmInfoChangeFrame.FragInfoList[0].Table[(int)FrameInfoColumns.Frequency][index];
                        phaseSignalCalc = frmInfoChangeFrame.FragInfoList[0].Table[(int)FrameInfoColumns.Phase][index];

                        SignalProperty.ResetRMSPhaseFrequencyFinalValue();
                        // The time reference comes from the chosen change record, not from the
                        // frame, so each switched state can restart its own time base.
                        CalculateWave(time, frametime, isRMS, forDataTable, SignalProperty, tafazolForSignalView, frequencySignalCalc, amplitudeSignalCalc, phaseSignalCalc, frmInfoChangeFrame.TimeRefrenceFromThisState, index, dontChangeOneStepBefore);
                        break;
                    }
                case FrameType.Tracking:
                    {
                        // With no fragments the property is only reset, and nothing is added to
                        // Value.
                        if (frmInfo.FragInfoList.Count > 0)
                        {
                            int stepPlus = 0;
                            // Picks the first fragment whose RampTime is not below frametime. With
                            // RampTimes 1, 2, 3 and frametime 1.5, fragment 1 is used. If
                            // frametime is past every RampTime, stepPlus stays 0 and fragment 0 is
                            // used.
                            for (int i = 0; i < frmInfo.FragInfoList.Count; i++)
                            {
                                if (frmInfo.FragInfoList[i].RampTime >= frametime)
                                {
                                    stepPlus = i;
                                    break;
                                }
                            }

                                step += stepPlus;
                            amplitudeSignalCalc = frmInfo.FragInfoList[step].Table[(int)FrameInfoColumns.Amplitude][index];
                            frequencySignalCalc = frmInfo.FragInfoList[step].Table[(int)FrameInfoColumns.Frequency][index];
                            phaseSignalCalc = frmInfo.FragInfoList[step].Table[(int)FrameInfoColumns.Phase][index];

                            SignalProperty.ResetRMSPhaseFrequencyFinalValue();
                            CalculateWave(time, frametime, isRMS, forDataTable, SignalProperty, tafazolForSignalView, frequencySignalCalc, amplitudeSignalCalc, phaseSignalCalc, frmInfo.TimeRefrenceFromThisState, index, dontChangeOneStepBefore);
                        }
                        else
                            SignalProperty.ResetRMSPhaseFrequencyFinalValue();
                        break;
                    }
                case FrameType.Normal:
                case FrameType.Harmonic:
                    {
                        SignalProperty.ResetRMSPhaseFrequencyFinalValue();
                        // Each fragment contributes one component, and all of them are added into
                        // the same SignalProperty. For a harmonic frame, the waveform is the sum
                        // of the listed harmonics.
                        if (index != -1)
                        {
                            for (int i = 0; i < frmInfo.FragInfoList.Count; i++)
                            {
                                // Every fragment takes the previous frame's final amplitude here,
                                // and the property is reset again before each such component is
                                // added.
                                if (frmInfo.ContinueLastStateAmplitudeStatus)
                                {
                                    amplitudeSignalCalc = GetAmplitudeOfLastFrame(index, framenumber, dontChangeOneStepBefore);
                                    SignalProperty.ResetRMSPhaseFrequencyFinalValue();
                                }
                                else
                                    amplitudeSignalCalc = frmInfo.FragInfoList[i].Table[(int)FrameInfoColumns.Amplitude][index];

                                frequencySignalCalc = frmInfo.FragInfoList[i].Table[(int)FrameInfoColumns.Frequency][index];

                                if (frmInfo.ContinuseFreq)
                                    phaseSignalCalc = Mathematics.AngleFullSimplify(TestNear.PhaseAdd[index][framenumber][0]);
                                else
                                    phaseSignalCalc = frmInfo.FragInfoList[i].Table[(int)FrameInfoColumns.Phase][index];

                                // The synchronizer changes only the signal named by
                                // Synchronizer_System2, and only in mode 1. It adjusts amplitude
                                // and frequency by how long the up and down trip inputs have been
                                // active in this frame so far.
                                if (frmInfo.Synchronizer_Mode == 1 && frmInfo.Synchronizer_System2 == index)
                                {
                                    // Collects this frame's results recorded up to frametime.
                                    // Their FrameTime is divided by 10000 before comparing. The
                                    // scan below assumes the list is in time order.
                                    var currentStateAllFrameList = CurrentResultListForThisRepeation.FindAll(r => r.FrameNumber == framenumber && r.FrameTime / 10000 <= frametime);
                                    double synchAmp = 0, lastTimeInClockSynchAmp = -1;
                                    for (int j = 0; j < currentStateAllFrameList.Count; j++)
                                    {
                                        // Records before lastTimeInClockSynchAmp belong to a pulse
                                        // already counted, so they are skipped. This stops one
                                        // pulse from being added once for every record it spans.
                                        if (currentStateAllFrameList[j].FrameTime / 10000 > lastTimeInClockSynchAmp)
                                        {
                                            // A rising pulse lasts from record j to the first
                                            // later record where the same trip input is 0. Its
                                            // length, in FrameTime divided by 10000, is added.
                                            if (frmInfo.Synchronizer_AmpUp != -1 && currentStateAllFrameList[j].TripValues[frmInfo.Synchronizer_AmpUp] == 1)
                                            {
                                                lastTimeInClockSynchAmp = currentStateAllFrameList[j].FrameTime / 10000;
                                                bool isAddSynchAmp = false;
                                                for (int k = j + 1; k < currentStateAllFrameList.Count; k++)
                                                {
                                                    if (currentStateAllFrameList[k].TripValues[frmInfo.Synchronizer_AmpUp] == 0)
                                                    {
                                                        synchAmp += (currentStateAllFrameList[k].FrameTime - currentStateAllFrameList[j].FrameTime) / 10000;
                                                        isAddSynchAmp = true;
                                                        lastTimeInClockSynchAmp = currentStateAllFrameList[k].FrameTime / 10000;
                                                        break;
                                                    }
                                                }
                                                // No later record clears the input, so the pulse is
                                                // still active. It counts up to frametime, and the
                                                // scan stops.
                                                if (!isAddSynchAmp)
                                                {
                                                    synchAmp += (frametime - (currentStateAllFrameList[j].FrameTime / 10000));

                                                    lastTimeInClockSynchAmp = frametime;
                                                    break;
                                                }
                                            }
                                            else if (frmInfo.Synchronizer_AmpDown != -1 && currentStateAllFrameList[j].TripValues[frmInfo.Synchronizer_AmpDown] == 1)
                                            {

                                                // The down input mirrors the up input, but its pulse
                                                // lengths are subtracted.
                                                lastTimeInClockSynchAmp = currentStateAllFrameList[j].FrameTime / 10000;
                                                bool isAddSynchAmp = false;
                                                for (int k = j + 1; k < currentStateAllFrameList.Count; k++)
                                                {
                                                    if (currentStateAllFrameList[k].TripValues[frmInfo.Synchronizer_AmpDown] == 0)
                                                    {
                                                        synchAmp -= (currentStateAllFrameList[k].FrameTime - currentStateAllFrameList[j].FrameTime) / 10000;
                                                        isAddSynchAmp = true;
                                                        lastTimeInClockSynchAmp = currentStateAllFrameList[k].FrameTime / 10000;
                                                        break;
                                                    }
                                                }
                                                if (!isAddSynchAmp)
                                                {
                                                    synchAmp -= (frametime - (currentStateAllFrameList[j].FrameTime / 10000));

                                                    lastTimeInClockSynchAmp = frametime;

                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The net active time is scaled by Synchronizer_DAmp. For
                                    // example, 0.5 up and 0.2 down with DAmp 2 raise the amplitude
                                    // by 0.6.
                                    amplitudeSignalCalc = amplitudeSignalCalc + synchAmp * frmInfo.Synchronizer_DAmp;

                                    // The frequency scan follows the same pulse rules with the
                                    // FreqUp and FreqDown inputs. In addition, each counted pulse
                                    // moves the phase.
                                    double synchFreq = 0, lastTimeInClockSynchFreq = -1;
                                    for (int j = 0; j < currentStateAllFrameList.Count; j++)
                                    {
                                        if (currentStateAllFrameList[j].FrameTime / 10000 > lastTimeInClockSynchFreq)
                                        {
                                            if (frmInfo.Synchronizer_FreqUp != -1 && currentStateAllFrameList[j].TripValues[frmInfo.Synchronizer_FreqUp] == 1)
                                            {
                                                lastTimeInClockSynchFreq = currentStateAllFrameList[j].FrameTime / 10000;
                                                bool isAddSynchAmp = false;
                                                for (int k = j + 1; k < currentStateAllFrameList.Count; k++)
                                                {
                                                    if (currentStateAllFrameList[k].TripValues[frmInfo.Synchronizer_FreqUp] == 0)
                                                    {
                                                        synchFreq += (currentStateAllFrameList[k].FrameTime - currentStateAllFrameList[j].FrameTime) / 10000;
                                                        isAddSynchAmp = true;
                                                        lastTimeInClockSynchFreq = currentStateAllFrameList[k].FrameTime / 10000;
                                                        // For a closed rising pulse, 180 × DFreq × (tj² −
                                                        // tk²) degrees is added to the phase. tj and tk are
                                                        // the TotalTime of the start and end records, each
                                                        // divided by 10000.
                                                        phaseSignalCalc = Mathematics.AngleFullSimplify(phaseSignalCalc + 180.0 * (currentStateAllFrameList[j].TotalTime /10000) * (currentStateAllFrameList[j].TotalTime/10000)* frmInfo.Synchronizer_DFreq - 180.0* (currentStateAllFrameList[k].TotalTime/10000)* (currentStateAllFrameList[k].TotalTime/10000) *frmInfo.Synchronizer_DFreq);
                                                        break;
                                                    }
                                                }
                                                if (!isAddSynchAmp)
                                                {
                                                    synchFreq += (frametime - (currentStateAllFrameList[j].FrameTime / 10000));

                                                    lastTimeInClockSynchFreq = frametime;
                                                    // For a pulse still open, the end time in the phase
                                                    // term is the absolute time passed in, not a
                                                    // recorded TotalTime.
                                                    phaseSignalCalc = Mathematics.AngleFullSimplify(phaseSignalCalc + 180.0 * (currentStateAllFrameList[j].TotalTime /10000) * (currentStateAllFrameList[j].TotalTime/10000) * frmInfo.Synchronizer_DFreq - 180.0*time*time *frmInfo.Synchronizer_DFreq);
                                                    break;
                                                }
                                            }
                                            else if (frmInfo.Synchronizer_FreqDown != -1 && currentStateAllFrameList[j].TripValues[frmInfo.Synchronizer_FreqDown] == 1)
                                            {
                                                lastTimeInClockSynchFreq = currentStateAllFrameList[j].FrameTime / 10000;
                                                bool isAddSynchAmp = false;
                                                for (int k = j + 1; k < currentStateAllFrameList.Count; k++)
                                                {
                                                    if (currentStateAllFrameList[k].TripValues[frmInfo.Synchronizer_FreqDown] == 0)
                                                    {
                                                        synchFreq -= (currentStateAllFrameList[k].FrameTime - currentStateAllFrameList[j].FrameTime) / 10000;
                                                        isAddSynchAmp = true;
                                                        lastTimeInClockSynchFreq = currentStateAllFrameList[k].FrameTime / 10000;
                                                        // The falling pulse applies the same phase term with
                                                        // the sign reversed.
                                                        phaseSignalCalc = Mathematics.AngleFullSimplify(phaseSignalCalc - 180.0 *(currentStateAllFrameList[j].TotalTime/ 10000) *(currentStateAllFrameList[j].TotalTime/ 10000)* frmInfo.Synchronizer_DFreq + 180.0 *(currentStateAllFrameList[k].TotalTime/10000)*(currentStateAllFrameList[k].TotalTime/10000)*frmInfo.Synchronizer_DFreq);
                                                        break;
                                                    }
                                                }
                                                if (!isAddSynchAmp)
                                                {
                                                    synchFreq -= (frametime - (currentStateAllFrameList[j].FrameTime / 10000));

                                                    lastTimeInClockSynchFreq = frametime;
                                                    phaseSignalCalc = Mathematics.AngleFullSimplify(phaseSignalCalc - 180.0 *(currentStateAllFrameList[j].TotalTime/ 10000) *(currentStateAllFrameList[j].TotalTime/ 10000)* frmInfo.Synchronizer_DFreq + 180.0 * time *time*frmInfo.Synchronizer_DFreq);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The net frequency pulse time is scaled by Synchronizer_DFreq
                                    // and added to the base frequency.
                                    frequencySignalCalc = frequencySignalCalc + synchFreq * frmInfo.Synchronizer_DFreq;
                                }
                                CalculateWave(time, frametime, isRMS, forDataTable, SignalProperty, tafazolForSignalView, frequencySignalCalc, amplitudeSignalCalc, phaseSignalCalc, frmInfo.TimeRefrenceFromThisState, index, dontChangeOneStepBefore);
                            }
                        }
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }

            // The flag is set from the value captured at the start, which overrides any flips
            // CalculateWave made. Each call therefore flips the signal's flag exactly once,
            // however many components were added.
            if (!dontChangeOneStepBefore)
                OneStepBeforValue[index] = oneStepBeforValue * -1;

            // The final RMS, phase and frequency are derived only after all components are in.
            // Data-table and RMS requests both need them.
            if (forDataTable || isRMS)
                SignalProperty.CalculateRMSPhaseFrequencyFinalValue();

            if (isRMS)
                rms = SignalProperty.RMSFinal;

            return rms;
        }
        /// <summary>
        /// Grows OneStepBeforValue with +1 entries until position number exists. Shorter lists are
        /// extended, and longer ones are left alone.
        /// </summary>
        private void PrepareOneStepBefore(int number)
        {
            if (number > OneStepBeforValue.Count - 1)
            {
                // It starts at Count − 1, so it adds number − Count + 1 entries. A list of 2 with
                // number 4 gets 3 entries, reaching 5. An empty list with number 0 gets one entry.
                for (int i = OneStepBeforValue.Count - 1; i < number; i++)
                    OneStepBeforValue.Add(1);
            }
        }
        /// <summary>
        /// Adds one component to signalProperty. In data-table mode it both records the component
        /// through Add and adds its instantaneous value. In RMS mode it only records the component.
        /// Otherwise it only adds to Value. A zero frequency means an exponential term, with the
        /// phase argument used as the decay rate. Any other frequency gives √2 × amplitude ×
        /// sin(2π·f·t + phase in degrees).
        /// </summary>
        private void CalculateWave(double time, double frametime, bool isRMS, bool forDataTable, SignalProperty signalProperty, double tafazol, double frequencySignalCalc, double amplitudeSignalCalc, double phaseSignalCalc, bool TimeRefFromThisState, int SignamNumber, bool dontChangeOneStepBefore)
        {
            if (forDataTable)
            {
                // With zero frequency, the recorded magnitude is the exponential evaluated at
                // frametime. For amplitude 5, phase 10 and frametime 0.1, it is 5 × e^(−1), about
                // 1.84.
                if (frequencySignalCalc == 0)
                {
                    signalProperty.Add(amplitudeSignalCalc * Math.Pow(Math.E, -frametime * phaseSignalCalc), phaseSignalCalc, frequencySignalCalc);
                }
                else
                {
                    signalProperty.Add(amplitudeSignalCalc, phaseSignalCalc, frequencySignalCalc);
                }

                // The sine runs on frametime when the time reference starts at this state, and on
                // the absolute time otherwise. Writing the angle as π(2ft + phase/180) turns the
                // phase from degrees into radians.
                if (frequencySignalCalc == 0)
                    signalProperty.Value += amplitudeSignalCalc * Math.Pow(Math.E, -frametime * phaseSignalCalc);
                else
                    signalProperty.Value += amplitudeSignalCalc * Constants.Sqrt2 * Math.Sin((Math.PI * (2 * frequencySignalCalc * (TimeRefFromThisState ? frametime : time) + (phaseSignalCalc / 180))));
            }
            else if (isRMS)
            {
                if (frequencySignalCalc == 0)
                {
                    signalProperty.Add(amplitudeSignalCalc * Math.Pow(Math.E, -frametime * phaseSignalCalc), phaseSignalCalc, frequencySignalCalc);
                }
                else
                {
                    signalProperty.Add(amplitudeSignalCalc, phaseSignalCalc, frequencySignalCalc);
                }
            }
            else
            {
                // In plain value mode, a step size (tafazol) above a tenth of the period replaces
                // the sine with alternating peaks. At 50 Hz this happens once tafazol exceeds
                // 0.002.
                if (frequencySignalCalc == 0)
                    signalProperty.Value += amplitudeSignalCalc * Math.Pow(Math.E, -frametime * phaseSignalCalc);
                else if (tafazol > 0.1 / frequencySignalCalc && !forDataTable && !dontChangeOneStepBefore)
                {
                    // The flag is flipped before use. A positive amplitude gives +√2·A when the
                    // flag becomes −1 and −√2·A when it becomes +1, so successive points swing
                    // between the two peaks.
                    PrepareOneStepBefore(SignamNumber);
                    OneStepBeforValue[SignamNumber] *= -1;
                    signalProperty.Value += amplitudeSignalCalc * Constants.Sqrt2 * (amplitudeSignalCalc * Constants.Sqrt2 * OneStepBeforValue[SignamNumber] < 0 ? 1 : -1);
                }
                else
                    signalProperty.Value += amplitudeSignalCalc * Constants.Sqrt2 * Math.Sin((Math.PI * (2 * frequencySignalCalc * (TimeRefFromThisState ? frametime : time) + (phaseSignalCalc / 180))));
            }
        }
        /// <summary>
        /// Sets the start and end of the time span to display. By default this is the whole test:
        /// the sum of every frame's TimeArray entry, with the pre-fault duration taken off both
        /// ends so that fault inception is at 0. With frames 1, 2 and 3 and a pre-fault frame, that
        /// gives −1 to 5.
        /// </summary>
        private void CalculateTimeOfAllSignals(ref double startTimeForCurrentState, ref double endTimeForCurrentState)
        {
            startTimeForCurrentState = endTimeForCurrentState = 0;

            for (int i = 0; i < TestNear.FrameList.Count; i++)
                endTimeForCurrentState += TestNear.TimeArray[i];

            // Both limits are shifted by the first frame's time only when the test has a pre-fault
            // frame.
            startTimeForCurrentState = startTimeForCurrentState = startTimeForCurrentState - (TestNear.HavePreFault ? TestNear.TimeArray[0] : 0);
            endTimeForCurrentState = endTimeForCurrentState = endTimeForCurrentState - (TestNear.HavePreFault ? TestNear.TimeArray[0] : 0);

            // For the current state, the span covers only the current frame. Its start is the
            // total duration of the frames before it and ignores the pre-fault shift above.
            if (StateTypeIsCurrentState)
            {
                startTimeForCurrentState = 0;
                for (int i = 0; i < CurrentFrameIndex; i++)
                {
                    // Frames with termination type 0 contribute their TimeOut. Other frames
                    // contribute their TimeArray entry.
                    if (FinalTestInfo.FrameInfoList[i].StateTerminationType == 0)
                        startTimeForCurrentState += FinalTestInfo.FrameInfoList[i].TimeOut;
                    else
                        startTimeForCurrentState += TestNear.TimeArray[i];
                }
                if (CurrentFrameIsTransientAndStateTypeIsCurrentState)
                {
                    // A transient frame ends at its last recorded timestamp divided by 1000000.
                    // With no timestamps, a span of 1 is used.
                    if (CurrentFrame.OriginalComtrade.T.Count > 0)
                        endTimeForCurrentState = startTimeForCurrentState + CurrentFrame.OriginalComtrade.T.Last() / 1000000.0;
                    else
                        endTimeForCurrentState = startTimeForCurrentState + 1;
                }
                else
                    endTimeForCurrentState = startTimeForCurrentState + TestNear.TimeArray[CurrentFrameIndex];
            }
        }
        /// <summary>
        /// Forwards to CalculateTimeArrayAndStartTimeForCurrentState with the same flag, and does
        /// nothing else.
        /// </summary>
        private void CalculateTimeArray(bool calculateTimeArray)
        {
            CalculateTimeArrayAndStartTimeForCurrentState(calculateTimeArray);
        }
    }
}
