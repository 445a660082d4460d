/*
 * Handles the follow-up to an edit of a sequencer fragment and estimates RMS values for the
 * sequencer's signals. CheckFragsAndUpdate runs when an edit left the fragment or its content out
 * of range. It lets the user undo the edit from OldFrag_Copy, then brings the simple-mode step and
 * final fields, the test info, the magnetic cursor and the graph back in line with the restored
 * values. CheckFrameTypeForSendChangeToMain filters edits on Quick frames and passes the relevant
 * ones to SendChangeToMain. SendChangeToMain forwards the current frame to the running test, or
 * switches HoldValue on when errors are present. CalculateRMSMainHarmonics works on its own,
 * averaging one-period DFTs of sampled signal points at the nominal frequency.
 */
using System;
using QuareLia;
using QuareLia.DataManager;
using LorroVan.Master;
using QuareLia.Arithmetic;
using LorroVan.General;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Returns true only when an error is present, the user answers No and the undo has run. A
        /// null frag, no error, or a Yes answer all return false and leave the edited values in
        /// place. OldFrag_Copy must already hold the fragment's state from before the edit, because
        /// it is copied back over frag here.
        /// </summary>
        public bool CheckFragsAndUpdate(_BaseFrag frag, Content c)
        {
            if (frag != null)
            {
                // c may be null, in which case only the fragment's own error flag is checked.
                if (frag.HaveError || (c != null && c.HaveError))
                {
                    // The dialog result is compared with No alone, so any other answer falls
                    // through to the final return false without touching the fragment.
                    if (OnControllerShowMessageBox(new OnControllerShowMessageEventArgs()
                    {
                        Message = "One or more voltages and/or currents will exceed its maximum limit or will fall below its minimum limit and it changed to last value.\n\nContinue anyway?\nPress 'Yes' to continue, 'No' to undo the last change.",
                        Caption = "Error",
                        MessageBoxButtons = AMPro_MessageBoxButtons.YesNo,
                        MessageBoxIcon = AMPro_MessageBoxIcon.Warning,
                    }) == AMPro_DialogResult.No)
                    {
                        // The snapshot overwrites the edited fragment, and the later steps then
                        // rebuild everything derived from it.
                        frag.Copy(OldFrag_Copy, true, false);
                        // Ordinary fragments recompute their values against the content c. Ramp
                        // and quick-mid fragments only refresh the min/max of their content.
                        if (!frag.IsRampOrQuickMidFrag)
                            frag.UpdateValue(c, false, TransducerMeterChangedRefrences.CurrentFrag);
                        else
                            frag.SetMinMAxOfContet();

                        // In simple mode the step and final values are shown as single fields.
                        // After the restore they are re-read from FragDelta and FragFinal so that
                        // they match the restored fragments.
                        if (CurrentFrame.IsSimpleMode)
                        {
                            // The voltage fields are left alone when no voltage channel is active
                            // for sending to the device.
                            if (HardwareData.AnalogOutputConfig.Voltage.ActiveChanelsForSendToDevice > 0)
                            {
                                // The ramp type selects which quantity, amplitude, phase or
                                // frequency, of the chosen row is copied into the step and final
                                // fields.
                                switch (CurrentFrame.SimpleMode_Voltage_RampType)
                                {
                                    case SimpleModeRampType.Amplitude:
                                        // Only the first visible row among 0 to 3 is used, checked
                                        // in order: 0 = Va1, 1 = Va2, 2 = Va3, 3 = Vb1. For
                                        // example, if row 0 is hidden and rows 1 and 2 are
                                        // visible, the Va2 values are used. If none of the four is
                                        // visible, the fields keep their current values.
                                        if (HardwareData.AnalogeRowVisibility[0] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va1AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va1AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[1] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va2AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va2AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[2] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va3AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va3AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[3] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Vb1AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Vb1AmplitudeDoub;
                                        }
                                        break;
                                    // Same first-visible-row order as the amplitude case, with
                                    // phase values in place of amplitudes.
                                    case SimpleModeRampType.Phase:
                                        if (HardwareData.AnalogeRowVisibility[0] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va1PhaseDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va1PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[1] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va2PhaseDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va2PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[2] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va3PhaseDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va3PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[3] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Vb1PhaseDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Vb1PhaseDoub;
                                        }
                                        break;
                                    // Same first-visible-row order again, copying frequency
                                    // values.
                                    case SimpleModeRampType.Frequency:
                                        if (HardwareData.AnalogeRowVisibility[0] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va1FrequencyDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va1FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[1] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va2FrequencyDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va2FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[2] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Va3FrequencyDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Va3FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[3] == true)
                                        {
                                            CurrentFrame.SimpleMode_Voltage_StepValue.Value = CurrentFrame.FragDelta.Vb1FrequencyDoub;
                                            CurrentFrame.SimpleMode_Voltage_FinalValue.Value = CurrentFrame.FragFinal.Vb1FrequencyDoub;
                                        }
                                        break;
                                }
                            }
                            // Current is handled like voltage, but uses rows 6 to 11, mapped in
                            // order to Ia1, Ia2, Ia3, Ib1, Ib2 and Ib3.
                            if (HardwareData.AnalogOutputConfig.Current.ActiveChanelsForSendToDevice > 0)
                            {
                                // As with voltage, the current ramp type chooses the quantity, and
                                // the first visible current row supplies the step and final
                                // values.
                                switch (CurrentFrame.SimpleMode_Current_RampType)
                                {
                                    case SimpleModeRampType.Amplitude:
                                        // For example, with rows 6 and 7 hidden and row 8 visible,
                                        // the Ia3 values are used. If rows 6 to 11 are all hidden,
                                        // the current fields are not changed.
                                        if (HardwareData.AnalogeRowVisibility[6] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia1AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia1AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[7] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia2AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia2AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[8] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia3AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia3AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[9] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib1AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib1AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[10] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib2AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib2AmplitudeDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[11] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib3AmplitudeDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib3AmplitudeDoub;
                                        }
                                        break;
                                    // Phase case, with the same row order as the current amplitude
                                    // case.
                                    case SimpleModeRampType.Phase:
                                        if (HardwareData.AnalogeRowVisibility[6] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia1PhaseDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia1PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[7] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia2PhaseDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia2PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[8] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia3PhaseDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia3PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[9] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib1PhaseDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib1PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[10] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib2PhaseDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib2PhaseDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[11] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib3PhaseDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib3PhaseDoub;
                                        }
                                        break;
                                    // Frequency case, with the same row order as the current
                                    // amplitude case.
                                    case SimpleModeRampType.Frequency:
                                        if (HardwareData.AnalogeRowVisibility[6] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia1FrequencyDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia1FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[7] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia2FrequencyDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia2FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[8] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ia3FrequencyDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ia3FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[9] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib1FrequencyDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib1FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[10] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib2FrequencyDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib2FrequencyDoub;
                                        }
                                        else if (HardwareData.AnalogeRowVisibility[11] == true)
                                        {
                                            CurrentFrame.SimpleMode_Current_StepValue.Value = CurrentFrame.FragDelta.Ib3FrequencyDoub;
                                            CurrentFrame.SimpleMode_Current_FinalValue.Value = CurrentFrame.FragFinal.Ib3FrequencyDoub;
                                        }
                                        break;
                                }
                            }
                        }

                        // Test info for the current frame is recalculated from the restored
                        // values. The magnetic cursor is then reloaded and reshaped against
                        // TestNear, and the graph visibility is updated last.
                        CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
                        LoadMagneticCursor();
                        CalculateMagneticCursorShape_Normal(TestNear, MagneticCursor);
                        UpdateGraphVisibility();
                        // true tells the caller that the edit was rejected and undone.
                        return true;
                    }
                }
            }
            // Reached when there is no fragment, no error, or the user kept the change.
            return false;
        }

        /// <summary>
        /// Only Quick frames forward edits. Every other frame type returns without sending
        /// anything. isBinaryOutPut and sendZero are passed through unchanged to SendChangeToMain.
        /// </summary>
        public void CheckFrameTypeForSendChangeToMain(_BaseFrag frag, bool isBinaryOutPut = false, bool sendZero = false)
        {
            if (CurrentFrame.Type == FrameType.Quick)
            {
                // && binds tighter than ||, so this reads as two cases. Either FragMain or
                // FragOffset was edited while ApplyResetQuick is false, or FragReset was edited
                // while it is true. For example, editing FragReset while ApplyResetQuick is false
                // sends nothing.
                if ((CurrentFrame.FragMain == frag || CurrentFrame.FragOffset == frag) && CurrentFrame.ApplyResetQuick == false
                    || (CurrentFrame.FragReset == frag && CurrentFrame.ApplyResetQuick == true))
                {
                    SendChangeToMain(isBinaryOutPut, sendZero);
                }
            }
        }

        /// <summary>
        /// Does nothing unless a test is running and HoldValue is false.
        /// </summary>
        public void SendChangeToMain(bool isBinaryOutPut, bool sendZero)
        {
            if (IsTestRunning && HoldValue == false)
            {
                // The frame is sent only when TestNear and FinalTestInfo report no error and the
                // current frame's FrameError is -1. Any other FrameError value takes the hold
                // branch.
                if (TestNear.HaveError == false && FinalTestInfo.HaveError == false &&
                    FinalTestInfo.FrameInfoList[CurrentFrameIndex].FrameError == -1)
                {
                    // The whole current frame is sent along with its index, not only the edited
                    // fragment.
                    SendChangedFrame(CurrentFrame, CurrentFrameIndex, isBinaryOutPut, sendZero);
                }
                else
                {
                    // HoldValue is set before the message is shown. Later calls then skip sending
                    // at the first check for as long as it stays true.
                    HoldValue = true;
                    OnControllerShowMessageBox(new OnControllerShowMessageEventArgs()
                    {
                        Message = "Signal " + FinalTestInfo.FrameInfoList[CurrentFrameIndex].SignalError.ToString() + " have error, Hold Value was activated.",
                        Caption = "Error in values",
                        MessageBoxButtons = AMPro_MessageBoxButtons.OK,
                        MessageBoxIcon = AMPro_MessageBoxIcon.Error,
                    });
                }
            }
        }

        /// <summary>
        /// Estimates the RMS of the component at the nominal frequency FNom for signal
        /// SignalNumber. It runs a single-bin DFT over each of five consecutive periods ending at
        /// time and averages the resulting magnitudes. The bin at index 1 over one period matches
        /// FNom, so other content that is periodic in that window does not reach the sum.
        /// </summary>
        public double CalculateRMSMainHarmonics(double time, int SignalNumber)
        {
            // Va holds the running sum of the five window magnitudes until the scaling after the
            // outer loop.
            double Va=0;
            double windowEnd=0;
            for (int h = 0; h < 5; h++)
            {
                // Each h moves the window end back by one nominal period. At 50 Hz the five
                // windows end at time, time−0.02, time−0.04, time−0.06 and time−0.08 s.
                windowEnd = time - h / XRioData.XRio.Rio.Device.NominalValues.FNom;

                // Re and Im are reset for every window, so each window gives its own magnitude.
                double Re = 0;
                double Im = 0;
                // The 20 samples are 1/(20·FNom) apart, which is 1 ms at 50 Hz, so together they
                // span exactly one period. The sample count must stay 20 to match the divisor in
                // the RMS conversion after the loop.
                for(int i=0;i<20;i++)
                {
                    // Sample i lies i/(20·FNom) before windowEnd. For a 50 Hz nominal frequency
                    // and i = 5, that is 5 ms earlier.
                    SignalResult sample = CalculatePointByTimeAnySignal(SignalViewCalculateType.BaseOnSetup, SignalNumber, -1, BothRMSINS.INS, false, windowEnd - i / XRioData.XRio.Rio.Device.NominalValues.FNom / 20, 0,0);
                    // Samples run backwards in time. This only flips the sign of the imaginary
                    // part, so the magnitude summed below is unaffected.
                    Re += sample.Value * Math.Cos(2 * Math.PI * i / 20);
                    Im += sample.Value * Math.Sin(2 * Math.PI * i/20);
                }
                // For a pure sine of peak A, this magnitude equals A·20/2 = 10·A, whatever its
                // phase.
                Va+=Math.Sqrt(Re*Re+Im*Im);
            }
            // Dividing by 20 and multiplying by √2 turns a window magnitude into an RMS value, and
            // dividing by 5 averages the windows. Worked example: peak 100 gives 1000 per window
            // and a sum of 5000. Then 5000 / 20 · √2 / 5 = 70.7, which is 100/√2.
            Va = Va / 20 * Math.Sqrt(2) / 5;
            // The result is in the same units as the sampled signal values.
            return Va;
        }
    }
}
