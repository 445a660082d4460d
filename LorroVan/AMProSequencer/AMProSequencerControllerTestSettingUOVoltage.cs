/*
 * Builds the output states for an under/over-voltage function test from one row of the test
 * template. Each method reads the row's Function_UnderOver_Voltage_result, works out start, end
 * and step voltages for three channels from its UO_FaultType, and, if the row asks for that test,
 * adds one configured frame to TestNear. Pickup_State_UOVoltage goes from From to To over dt, and
 * DropOff_State_UOVoltage goes from To to End over dtDropoff, so a drop-off state starts where the
 * pickup state ended. The UOVoltage settings StateType and StartTrigger, shared by every row,
 * choose a fixed or stepped frame and how it ends and triggers. The ramp is calculated last, after
 * every fragment value is set.
 */
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.FunctionTest_UOV;
using static QuareLia.DataManager.Trigger;
using System;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        /// <summary>
        /// Adds the pickup state for row RowIndex when that row's ISPickuptest is Yes. RowIndex
        /// indexes both dt_TestObject and dt_UOVTest, so the two tables must list rows in the same
        /// order. FaultType is a text mask that is read only for element fault types, where it
        /// decides which of the three voltage channels carry a value.
        /// </summary>
        public void Pickup_State_UOVoltage(int RowIndex, string FaultType)
        {
            // Levels for each channel: a1 drives Va1, b1 drives Va2 and a2 drives Va3. Initial
            // values go into FragMain, Final values into FragFinal and Delta values into
            // FragDelta. Despite the Angle in their names they hold voltage amplitudes. Any
            // channel that the fault type leaves alone keeps 0 here, so that output's amplitude is
            // 0.
            double Volatge_InitialAngle_a1 = 0;
            double Volatge_InitialAngle_b1 = 0;
            double Volatge_FinalAngle_a1 = 0;
            double Volatge_FinalAngle_b1 = 0;
            double Volatge_DeltaAngle_a1 = 0;
            double Volatge_DeltaAngle_b1 = 0;
            double Volatge_InitialAngle_a2 = 0;
            double Volatge_FinalAngle_a2 = 0;
            double Volatge_DeltaAngle_a2 = 0;

            var T_value = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex][ColUOVoltageTest.colTimeSetting.ToString()];
            // If the cell does not hold a Function_UnderOver_Voltage_result, the as cast yields
            // null, and reading FaultType on the next line throws a NullReferenceException.
            Function_UnderOver_Voltage_result Result_UandO_Voltage = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex][ColUOVTest.colObject.ToString()] as Function_UnderOver_Voltage_result;
            // Read once from the test object. It decides whether the frame also gets current
            // outputs, and that choice does not depend on the fault type.
            bool EnableCurrentOutput = TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput;
            // True for the seven element fault types listed here. Those types keep their values
            // unscaled, and their outputs are masked by the FaultType text. Every other type, such
            // as P_AB2F or P_3Phase_ABC, is false.
            bool SelectedTransducerMeter = (Result_UandO_Voltage.FaultType == UO_FaultType.P_NPhase_InnUrelay ||
            Result_UandO_Voltage.FaultType == UO_FaultType.P_PhaseElement_AgainstUOVoltage ||
            Result_UandO_Voltage.FaultType == UO_FaultType.P_PhaseElemet_AgainstBalanceFault ||
            Result_UandO_Voltage.FaultType == UO_FaultType.P_PhaseElements_AgainstPhaseFault ||
            Result_UandO_Voltage.FaultType == UO_FaultType.P_PhaseElements_AgainstPhaseToN ||
            Result_UandO_Voltage.FaultType == UO_FaultType.P_PhaseElements_AgainstSingle_and_DoublePhase ||
            Result_UandO_Voltage.FaultType == UO_FaultType.P_PhaseElements_AgainstcrossFault);
            // Non-element fault types treat From, To and the step dv as line-to-line values and
            // convert them to phase-to-neutral. For example, From = 110 gives 110 / 1.732 ≈ 63.5 V
            // per phase. Element types pass the value through unchanged.
            double UmagnitudeCorrection = SelectedTransducerMeter ? 1 : Constants.Sqrt3;
            // Copies the row's values into the channels that the fault type uses. Initial and
            // Final are scaled by UmagnitudeCorrection here, but Delta is stored raw and scaled
            // only when FragDelta is filled. A fault type that no case lists leaves all nine
            // values at 0.
            switch (Result_UandO_Voltage.FaultType)
            {
                // Only Va1 gets a level. Va2 and Va3 stay at 0.
                case UO_FaultType.P_NPhase_InnUrelay:
                    Volatge_InitialAngle_a1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = Result_UandO_Voltage.dv.Value;
                    break;
                // Only Va2 gets a level.
                case UO_FaultType.P_PhaseElement_AgainstUOVoltage:
                    Volatge_InitialAngle_b1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = Result_UandO_Voltage.dv.Value;
                    break;
                // Only Va3 gets a level.
                case UO_FaultType.P_PhaseElemet_AgainstBalanceFault:
                    Volatge_InitialAngle_a2 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = Result_UandO_Voltage.dv.Value;
                    break;
                // Va1 and Va2 get the same levels. With From = 60 and To = 50, both start at 60
                // and end at 50, because the correction factor is 1 for element types.
                case UO_FaultType.P_PhaseElements_AgainstPhaseFault:
                    Volatge_InitialAngle_a1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_b1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = Result_UandO_Voltage.dv.Value;
                    break;
                // Va2 and Va3 get the same levels, and Va1 stays at 0.
                case UO_FaultType.P_PhaseElements_AgainstPhaseToN:
                    Volatge_InitialAngle_b1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_a2 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = Result_UandO_Voltage.dv.Value;
                    break;
                // Va1 and Va3 get the same levels, and Va2 stays at 0.
                case UO_FaultType.P_PhaseElements_AgainstSingle_and_DoublePhase:
                    Volatge_InitialAngle_a1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_a2 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = Result_UandO_Voltage.dv.Value;
                    break;
                // All three channels get the same levels. The FaultType mask decides later which
                // of them actually output.
                case UO_FaultType.P_PhaseElements_AgainstcrossFault:
                    Volatge_InitialAngle_a1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_b1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_a2 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = Result_UandO_Voltage.dv.Value;
                    break;
                // Non-element case for two channels. With From = 100 and To = 80, Va1 and Va2
                // start at 100 / 1.732 ≈ 57.7 and end at 80 / 1.732 ≈ 46.2, while Va3 stays 0.
                case UO_FaultType.P_AB2F:
                    Volatge_InitialAngle_a1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_b1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = Result_UandO_Voltage.dv.Value;
                    break;
                // Non-element case: Va1 and Va3 are set, and Va2 stays 0.
                case UO_FaultType.P_AC2F:
                    Volatge_InitialAngle_a1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_a2 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = Result_UandO_Voltage.dv.Value;
                    break;
                // Non-element case: Va2 and Va3 are set, and Va1 stays 0.
                case UO_FaultType.P_BC2F:
                    Volatge_InitialAngle_b1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_a2 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = Result_UandO_Voltage.dv.Value;
                    break;
                // Non-element case that sets all three channels. With From = 110 and To = 90, each
                // starts at ≈ 63.5 and ends at ≈ 52.0.
                case UO_FaultType.P_3Phase_ABC:
                    Volatge_InitialAngle_a1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_b1 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = Result_UandO_Voltage.dv.Value;
                    Volatge_InitialAngle_a2 = Result_UandO_Voltage.From.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = Result_UandO_Voltage.To.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = Result_UandO_Voltage.dv.Value;
                    break;
            }
            // When the row does not ask for a pickup test, the levels above are simply dropped and
            // no frame is added for this row.
            if (Result_UandO_Voltage.ISPickuptest == YesNoQuestion.Yes)
            {
                // The frame is created with an empty name and added to TestNear first.
                // InitialFrame then names it "St." plus the 1-based row number plus "_ Pickup", so
                // RowIndex 0 gives "St.1_ Pickup".
                _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(frame);
                InitialFrame(frame, "St." + (RowIndex + 1).ToString() + "_ Pickup");
                // StationaryMethod makes a Normal frame. Every other StateType makes a StepRamp
                // frame. FragDelta and RampTime, however, are filled only for RampingMethod.
                if (TestTemplate.UOVoltageTest.UOVoltage.StateType == UO_StateType.StationaryMethod)
                {
                    frame.ChangeType(FrameType.Normal);
                }
                else
                {
                    frame.ChangeType(FrameType.StepRamp);
                }

                frame.HaveUserHeader = true;
                // Only a Manualy start trigger ends the state on a space-key press. All,
                // ManualAndTrigger and any other value end it automatically.
                if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.Manualy)
                {
                    frame.TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;
                }
                else
                {
                    frame.TriggerSetting.StateTerminationType = StateTerminationTypes.AutomaticTermination;
                }

                // Element mode masks each output by the FaultType text: Va1 needs "L1E", Va2 needs
                // "L2E" and Va3 needs "L3E". The check is a case-sensitive Contains. For example,
                // P_PhaseElements_AgainstcrossFault with a FaultType that contains only "L2E"
                // outputs b1 on Va2 and 0 on Va1 and Va3. A null FaultType throws at this point.
                if (SelectedTransducerMeter)
                {
                    frame.FragMain.Va1_Amplitude.Value = FaultType.Contains("L1E") ? Volatge_InitialAngle_a1 : 0;
                    // The three voltage phases are always 90, -30 and 210 degrees, each 120
                    // degrees apart. The same layout is repeated in FragFinal.
                    frame.FragMain.Va1_Phase.Value = 90;
                    // Every voltage and current output runs at the device's nominal frequency FNom
                    // from the XRio data.
                    frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va2_Amplitude.Value = FaultType.Contains("L2E") ? Volatge_InitialAngle_b1 : 0;
                    frame.FragMain.Va2_Phase.Value = -30;
                    frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va3_Amplitude.Value = FaultType.Contains("L3E") ? Volatge_InitialAngle_a2 : 0;
                    frame.FragMain.Va3_Phase.Value = 210;
                    frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }
                else
                {
                    // Non-element mode applies no text mask. Channels that the fault type did not
                    // select are already 0 from the switch.
                    frame.FragMain.Va1_Amplitude.Value = Volatge_InitialAngle_a1;
                    frame.FragMain.Va1_Phase.Value = 90;
                    frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va2_Amplitude.Value = Volatge_InitialAngle_b1;
                    frame.FragMain.Va2_Phase.Value = -30;
                    frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va3_Amplitude.Value = Volatge_InitialAngle_a2;
                    frame.FragMain.Va3_Phase.Value = 210;
                    frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }

                // The end values use the same text mask as the start values. This keeps a masked
                // channel at 0 for the whole state and stops it jumping to a final level.
                if (SelectedTransducerMeter)
                {
                    frame.FragFinal.Va1_Amplitude.Value = FaultType.Contains("L1E") ? Volatge_FinalAngle_a1 : 0;
                    frame.FragFinal.Va1_Phase.Value = 90;
                    frame.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va2_Amplitude.Value = FaultType.Contains("L2E") ? Volatge_FinalAngle_b1 : 0;
                    frame.FragFinal.Va2_Phase.Value = -30;
                    frame.FragFinal.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va3_Amplitude.Value = FaultType.Contains("L3E") ? Volatge_FinalAngle_a2 : 0;
                    frame.FragFinal.Va3_Phase.Value = 210;
                    frame.FragFinal.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }
                else
                {
                    frame.FragFinal.Va1_Amplitude.Value = Volatge_FinalAngle_a1;
                    frame.FragFinal.Va1_Phase.Value = 90;
                    frame.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va2_Amplitude.Value = Volatge_FinalAngle_b1;
                    frame.FragFinal.Va2_Phase.Value = -30;
                    frame.FragFinal.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va3_Amplitude.Value = Volatge_FinalAngle_a2;
                    frame.FragFinal.Va3_Phase.Value = 210;
                    frame.FragFinal.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }

                // The timeout is the row's dt. In ramping mode the same dt also becomes the ramp
                // time further down. In stationary mode dt only bounds how long the state runs.
                frame.TriggerSetting.TimeOut.Value = Result_UandO_Voltage.dt.Value;
                // Step values are set only for RampingMethod. A Normal frame moves from FragMain
                // to FragFinal without them.
                if (TestTemplate.UOVoltageTest.UOVoltage.StateType == UO_StateType.RampingMethod)
                {
                    if (SelectedTransducerMeter)
                    {
                        // Element step values are passed through raw, which is the same as
                        // dividing by a correction factor of 1. The step phase is 0 on every
                        // channel.
                        frame.FragDelta.Va1_Amplitude.Value = FaultType.Contains("L1E") ? Volatge_DeltaAngle_a1 : 0;
                        frame.FragDelta.Va1_Phase.Value = 0;
                        frame.FragDelta.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va2_Amplitude.Value = FaultType.Contains("L2E") ? Volatge_DeltaAngle_b1 : 0;
                        frame.FragDelta.Va2_Phase.Value = 0;
                        frame.FragDelta.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va3_Amplitude.Value = FaultType.Contains("L3E") ? Volatge_DeltaAngle_a2 : 0;
                        frame.FragDelta.Va3_Phase.Value = 0;
                        frame.FragDelta.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    }
                    else
                    {
                        // Non-element step values are divided by √3 only here, which puts them on
                        // the same scale as the start and end values. For example, dv = 1 gives 1
                        // / 1.732 ≈ 0.577 per step. Scaling dv in the switch as well would divide
                        // it twice.
                        frame.FragDelta.Va1_Amplitude.Value = Volatge_DeltaAngle_a1 / UmagnitudeCorrection;
                        frame.FragDelta.Va1_Phase.Value = 0;
                        frame.FragDelta.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va2_Amplitude.Value = Volatge_DeltaAngle_b1 / UmagnitudeCorrection;
                        frame.FragDelta.Va2_Phase.Value = 0;
                        frame.FragDelta.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va3_Amplitude.Value = Volatge_DeltaAngle_a2 / UmagnitudeCorrection;
                        frame.FragDelta.Va3_Phase.Value = 0;
                        frame.FragDelta.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    }

                    // The ramp time equals dt, which is also the timeout set above.
                    frame.FragDelta.RampTime.Value = Result_UandO_Voltage.dt.Value;
                }

                // When enabled, all three current outputs sit at the test object's MinCurrent,
                // whatever the fault type. FragMain sets Ia1 through its Value properties but Ia2
                // and Ia3 through the Doub properties, at 0, -120 and 120 degrees. FragFinal sets
                // all three through Value at 90, -30 and 210 degrees. FragDelta currents are not
                // set here.
                if (EnableCurrentOutput)
                {
                    frame.FragMain.Ia1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragMain.Ia1_Phase.Value = 0;
                    frame.FragMain.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Ia2AmplitudeDoub = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragMain.Ia2PhaseDoub = -120;
                    frame.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Ia3AmplitudeDoub = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragMain.Ia3PhaseDoub = 120;
                    frame.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Ia1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragFinal.Ia1_Phase.Value = 90;
                    frame.FragFinal.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Ia2_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragFinal.Ia2_Phase.Value = -30;
                    frame.FragFinal.Ia2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Ia3_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragFinal.Ia3_Phase.Value = 210;
                    frame.FragFinal.Ia3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }
                // Runs after every FragMain voltage and current has been assigned. Any new
                // FragMain assignment belongs above this call so that the update includes it.
                frame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.TransducerMeterTemplateField);
                frame.FragMain.UpdateRowVisiblity();

                // Trigger conditions are combined with OR and have no minimum time.
                frame.TriggerSetting.Logic = TriggerLogics.Or;
                frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                // Only two StartTrigger values change the conditions. All puts _01 in the first
                // slot and _X in the second, and ManualAndTrigger swaps them. Any other value,
                // including Manualy, leaves Conditions as the frame already had them.
                if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.All)
                {
                    frame.TriggerSetting.Conditions[0] = TriggerConditions._01;
                    frame.TriggerSetting.Conditions[1] = TriggerConditions._X;
                }
                else if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.ManualAndTrigger)
                {
                    frame.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    frame.TriggerSetting.Conditions[1] = TriggerConditions._01;
                }

                if (TestTemplate.UOVoltageTest.UOVoltage.StateType == UO_StateType.RampingMethod)
                {
                    // The ramp is calculated last because it needs the FragMain, FragFinal and
                    // FragDelta values and RampTime already in place. Setting any of them after
                    // this call would leave the calculated steps out of date.
                    frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                }
            }
        }

        /// <summary>
        /// Adds the drop-off state for row RowIndex when ISDropoffTest is Yes. It mirrors the
        /// pickup method except in four ways: it starts at To and ends at End, it uses dtDropoff
        /// for the timeout and the ramp time, it names the frame "_Dropoff", and it marks the frame
        /// to continue the last state's amplitudes.
        /// </summary>
        public void DropOff_State_UOVoltage(int RowIndex, string FaultType)
        {
            // These hold the same channel layout as in the pickup method: a1 drives Va1, b1 drives
            // Va2 and a2 drives Va3, and unselected channels stay 0.
            double Volatge_InitialAngle_a1 = 0;
            double Volatge_InitialAngle_b1 = 0;
            double Volatge_FinalAngle_a1 = 0;
            double Volatge_FinalAngle_b1 = 0;
            double Volatge_DeltaAngle_a1 = 0;
            double Volatge_DeltaAngle_b1 = 0;
            double Volatge_InitialAngle_a2 = 0;
            double Volatge_FinalAngle_a2 = 0;
            double Volatge_DeltaAngle_a2 = 0;

            var T_Value = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex][ColUOVoltageTest.colTimeSetting.ToString()];
            // The same cast as in the pickup method. A cell that is not a
            // Function_UnderOver_Voltage_result becomes null and throws on the next line.
            Function_UnderOver_Voltage_result UandO_Voltage_Results = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex][ColUOVTest.colObject.ToString()] as Function_UnderOver_Voltage_result;
            bool EnableCurrentOutput = TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput;
            // The same seven element fault types as in the pickup method. Keep both lists in step,
            // or the two states will scale and mask the same row differently.
            bool SelectedTransducerMeter = (UandO_Voltage_Results.FaultType == UO_FaultType.P_NPhase_InnUrelay ||
            UandO_Voltage_Results.FaultType == UO_FaultType.P_PhaseElement_AgainstUOVoltage ||
            UandO_Voltage_Results.FaultType == UO_FaultType.P_PhaseElemet_AgainstBalanceFault ||
            UandO_Voltage_Results.FaultType == UO_FaultType.P_PhaseElements_AgainstPhaseFault ||
            UandO_Voltage_Results.FaultType == UO_FaultType.P_PhaseElements_AgainstPhaseToN ||
            UandO_Voltage_Results.FaultType == UO_FaultType.P_PhaseElements_AgainstSingle_and_DoublePhase ||
            UandO_Voltage_Results.FaultType == UO_FaultType.P_PhaseElements_AgainstcrossFault);
            // Uses the same factor rule as the pickup method, so the drop-off start value To
            // matches the pickup end value exactly.
            double UmagnitudeCorrection = SelectedTransducerMeter ? 1 : Constants.Sqrt3;
            // Start values come from To and end values from End, and dv is again stored raw.
            // Non-element example: To = 90 and End = 110 give a start of 90 / 1.732 ≈ 52.0 and an
            // end of 110 / 1.732 ≈ 63.5.
            switch (UandO_Voltage_Results.FaultType)
            {
                // Only Va1 gets a level.
                case UO_FaultType.P_NPhase_InnUrelay:
                    Volatge_InitialAngle_a1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = UandO_Voltage_Results.dv.Value;
                    break;
                case UO_FaultType.P_PhaseElement_AgainstUOVoltage:
                    Volatge_InitialAngle_b1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = UandO_Voltage_Results.dv.Value;
                    break;
                case UO_FaultType.P_PhaseElemet_AgainstBalanceFault:
                    Volatge_InitialAngle_a2 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = UandO_Voltage_Results.dv.Value;
                    break;
                // Va1 and Va2 get the same levels.
                case UO_FaultType.P_PhaseElements_AgainstPhaseFault:
                    Volatge_InitialAngle_a1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_b1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = UandO_Voltage_Results.dv.Value;
                    break;
                case UO_FaultType.P_PhaseElements_AgainstPhaseToN:
                    Volatge_InitialAngle_b1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_a2 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = UandO_Voltage_Results.dv.Value;
                    break;
                case UO_FaultType.P_PhaseElements_AgainstSingle_and_DoublePhase:
                    Volatge_InitialAngle_a1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_a2 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = UandO_Voltage_Results.dv.Value;
                    break;
                // All three channels get the same levels, subject to the FaultType mask later on.
                case UO_FaultType.P_PhaseElements_AgainstcrossFault:
                    Volatge_InitialAngle_a1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_b1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_a2 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = UandO_Voltage_Results.dv.Value;
                    break;
                // Non-element case: Va1 and Va2 are set, and Va3 stays 0.
                case UO_FaultType.P_AB2F:
                    Volatge_InitialAngle_a1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_b1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = UandO_Voltage_Results.dv.Value;
                    break;
                case UO_FaultType.P_AC2F:
                    Volatge_InitialAngle_a1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_a2 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = UandO_Voltage_Results.dv.Value;
                    break;
                case UO_FaultType.P_BC2F:
                    Volatge_InitialAngle_b1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_a2 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = UandO_Voltage_Results.dv.Value;
                    break;
                // Non-element case that sets all three channels with the same scaled To and End.
                case UO_FaultType.P_3Phase_ABC:
                    Volatge_InitialAngle_a1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_b1 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_b1 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_b1 = UandO_Voltage_Results.dv.Value;
                    Volatge_InitialAngle_a2 = UandO_Voltage_Results.To.Value / UmagnitudeCorrection;
                    Volatge_FinalAngle_a2 = UandO_Voltage_Results.End.Value / UmagnitudeCorrection;
                    Volatge_DeltaAngle_a2 = UandO_Voltage_Results.dv.Value;
                    break;
            }
            // When the row does not ask for a drop-off test, nothing is added. A pickup frame for
            // the same row can still exist.
            if (UandO_Voltage_Results.ISDropoffTest == YesNoQuestion.Yes)
            {
                _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(frame);
                // The name is "St." plus the 1-based row number plus "_Dropoff", so RowIndex 2
                // gives "St.3_Dropoff".
                InitialFrame(frame, "St." + (RowIndex + 1).ToString() + "_Dropoff");
                // Uses the same frame type rule as the pickup state: StationaryMethod gives
                // Normal, and anything else gives StepRamp.
                if (TestTemplate.UOVoltageTest.UOVoltage.StateType == UO_StateType.StationaryMethod)
                {
                    frame.ChangeType(FrameType.Normal);
                }
                else
                {
                    frame.ChangeType(FrameType.StepRamp);
                }

                frame.HaveUserHeader = true;
                // Only Manualy ends the state on a space-key press. Every other start trigger ends
                // it automatically.
                if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.Manualy)
                {
                    frame.TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;
                }
                else
                {
                    frame.TriggerSetting.StateTerminationType = StateTerminationTypes.AutomaticTermination;
                }

                // The "L1E", "L2E" and "L3E" masks work as in the pickup method, so a channel that
                // was masked in pickup is also masked here for the same FaultType text.
                if (SelectedTransducerMeter)
                {
                    frame.FragMain.Va1_Amplitude.Value = FaultType.Contains("L1E") ? Volatge_InitialAngle_a1 : 0;
                    frame.FragMain.Va1_Phase.Value = 90;
                    frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va2_Amplitude.Value = FaultType.Contains("L2E") ? Volatge_InitialAngle_b1 : 0;
                    frame.FragMain.Va2_Phase.Value = -30;
                    frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va3_Amplitude.Value = FaultType.Contains("L3E") ? Volatge_InitialAngle_a2 : 0;
                    frame.FragMain.Va3_Phase.Value = 210;
                    frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }
                else
                {
                    // Non-element start values are used unmasked. Channels that were not selected
                    // are already 0.
                    frame.FragMain.Va1_Amplitude.Value = Volatge_InitialAngle_a1;
                    frame.FragMain.Va1_Phase.Value = 90;
                    frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va2_Amplitude.Value = Volatge_InitialAngle_b1;
                    frame.FragMain.Va2_Phase.Value = -30;
                    frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va3_Amplitude.Value = Volatge_InitialAngle_a2;
                    frame.FragMain.Va3_Phase.Value = 210;
                    frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }

                // The end values come from End and use the same masks as the start values.
                if (SelectedTransducerMeter)
                {
                    frame.FragFinal.Va1_Amplitude.Value = FaultType.Contains("L1E") ? Volatge_FinalAngle_a1 : 0;
                    frame.FragFinal.Va1_Phase.Value = 90;
                    frame.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va2_Amplitude.Value = FaultType.Contains("L2E") ? Volatge_FinalAngle_b1 : 0;
                    frame.FragFinal.Va2_Phase.Value = -30;
                    frame.FragFinal.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va3_Amplitude.Value = FaultType.Contains("L3E") ? Volatge_FinalAngle_a2 : 0;
                    frame.FragFinal.Va3_Phase.Value = 210;
                    frame.FragFinal.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }
                else
                {
                    frame.FragFinal.Va1_Amplitude.Value = Volatge_FinalAngle_a1;
                    frame.FragFinal.Va1_Phase.Value = 90;
                    frame.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va2_Amplitude.Value = Volatge_FinalAngle_b1;
                    frame.FragFinal.Va2_Phase.Value = -30;
                    frame.FragFinal.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Va3_Amplitude.Value = Volatge_FinalAngle_a2;
                    frame.FragFinal.Va3_Phase.Value = 210;
                    frame.FragFinal.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }

                // The timeout uses dtDropoff, the same time as the dropoff ramp itself, so a state
                // that runs the full ramp without a trigger times out just as the ramp ends.
                frame.TriggerSetting.TimeOut.Value = UandO_Voltage_Results.dtDropoff.Value;
                if (TestTemplate.UOVoltageTest.UOVoltage.StateType == UO_StateType.RampingMethod)
                {
                    // Element step values are not scaled. Non-element step values are divided by
                    // √3 in the branch below.
                    if (SelectedTransducerMeter)
                    {
                        frame.FragDelta.Va1_Amplitude.Value = FaultType.Contains("L1E") ? Volatge_DeltaAngle_a1 : 0;
                        frame.FragDelta.Va1_Phase.Value = 0;
                        frame.FragDelta.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va2_Amplitude.Value = FaultType.Contains("L2E") ? Volatge_DeltaAngle_b1 : 0;
                        frame.FragDelta.Va2_Phase.Value = 0;
                        frame.FragDelta.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va3_Amplitude.Value = FaultType.Contains("L3E") ? Volatge_DeltaAngle_a2 : 0;
                        frame.FragDelta.Va3_Phase.Value = 0;
                        frame.FragDelta.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    }
                    else
                    {
                        // For example, dv = 2 gives 2 / 1.732 ≈ 1.155 per step, on the same scale
                        // as the To and End values.
                        frame.FragDelta.Va1_Amplitude.Value = Volatge_DeltaAngle_a1 / UmagnitudeCorrection;
                        frame.FragDelta.Va1_Phase.Value = 0;
                        frame.FragDelta.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va2_Amplitude.Value = Volatge_DeltaAngle_b1 / UmagnitudeCorrection;
                        frame.FragDelta.Va2_Phase.Value = 0;
                        frame.FragDelta.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                        frame.FragDelta.Va3_Amplitude.Value = Volatge_DeltaAngle_a2 / UmagnitudeCorrection;
                        frame.FragDelta.Va3_Phase.Value = 0;
                        frame.FragDelta.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    }

                    // The ramp time is dtDropoff and not the pickup's dt.
                    frame.FragDelta.RampTime.Value = UandO_Voltage_Results.dtDropoff.Value;
                }

                // The current outputs are identical to the pickup state's: MinCurrent on all three
                // phases, with the same phase angles in FragMain and FragFinal.
                if (EnableCurrentOutput)
                {
                    frame.FragMain.Ia1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragMain.Ia1_Phase.Value = 0;
                    frame.FragMain.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Ia2AmplitudeDoub = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragMain.Ia2PhaseDoub = -120;
                    frame.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Ia3AmplitudeDoub = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragMain.Ia3PhaseDoub = 120;
                    frame.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Ia1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragFinal.Ia1_Phase.Value = 90;
                    frame.FragFinal.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Ia2_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragFinal.Ia2_Phase.Value = -30;
                    frame.FragFinal.Ia2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragFinal.Ia3_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                    frame.FragFinal.Ia3_Phase.Value = 210;
                    frame.FragFinal.Ia3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }

                // As in the pickup method, this runs after all FragMain values are set.
                frame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.TransducerMeterTemplateField);
                frame.FragMain.UpdateRowVisiblity();
                // OR logic with no minimum time, and the same two StartTrigger cases fill the two
                // condition slots.
                frame.TriggerSetting.Logic = TriggerLogics.Or;
                frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.All)
                {
                    frame.TriggerSetting.Conditions[0] = TriggerConditions._01;
                    frame.TriggerSetting.Conditions[1] = TriggerConditions._X;
                }
                else if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.ManualAndTrigger)
                {
                    frame.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    frame.TriggerSetting.Conditions[1] = TriggerConditions._01;
                }

                // Only the drop-off frame sets this flag. It is set before the ramp calculation
                // below, so that calculation already sees it.
                frame.ContinueLastStateAmplitudeStatus = true;
                if (TestTemplate.UOVoltageTest.UOVoltage.StateType == UO_StateType.RampingMethod)
                {
                    // Calculated last, for the same reason as in the pickup method: every fragment
                    // value and RampTime must already be set.
                    frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                }
            }
        }
    }
}
