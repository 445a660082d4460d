/*
 * Builds the voltage and current states of an under/over-voltage relay test by appending
 * configured frames to TestNear. Each method creates a _Frame from the shared XRioData,
 * HardwareData and GlobalSetting, adds it to TestNear, and names it with InitialFrame. It then
 * fills the main fragment's phase amplitudes, phase angles and nominal frequency, and sets the
 * trigger that ends the state. The methods that take a row read their settings from the same
 * RowIndex in two tables of TestTemplate.UOVoltageTest: the test-object table and the UOV table.
 * The minimum-voltage-block routine appends two frames and then registers a ramp assessment.
 * Frames are appended in the order the caller invokes these methods, so the caller sets the
 * sequence of prefault, fault, reset and pause states.
 */
using AMProAppLuncherController;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using static QuareLia.DataManager.FunctionTest_UOV;
using static QuareLia.DataManager.Trigger;
using System;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        /// <summary>
        /// Enable disable current outputs for state time test
        /// </summary>
        /// <param name="FaultType"></param>
        public void UOVoltage_State_TimeTest(int RowIndex, string FaultType)
        {
            // Both lookups cast with as, so a cell in colObject that holds another type yields
            // null and the first member access on it throws. RowIndex must be valid in both
            // tables.
            Function_TestObject_Result a = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex][ColUOVoltageTest.colObject.ToString()] as Function_TestObject_Result;
            // The UOV row supplies the fault type, the time-test flag and the trip test voltage
            // used throughout this method.
            Function_UnderOver_Voltage_result b = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex][ColUOVTest.colObject.ToString()] as Function_UnderOver_Voltage_result;

           
            // The current switch comes from the template's test object, not from the row, so it
            // applies to every row alike.
            bool EnableCurrentOutput = TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput;
            // True for the listed phase and earth combinations that include L1. Such rows take the
            // first amplitude branch below, which picks phases from the FaultType string argument
            // rather than from this enum.
            bool FaultCondition = b.FaultType == UO_FaultType.Fault_L1 || b.FaultType == UO_FaultType.Fault_L1_L2 || b.FaultType == UO_FaultType.Fault_L1_L2_L3 || b.FaultType == UO_FaultType.Fault_L1_L3
                || b.FaultType == UO_FaultType.Fault_L1Earth || b.FaultType == UO_FaultType.Fault_L1_L2Earth || b.FaultType == UO_FaultType.Fault_L1_L2_LEarth;
            double TestVoltage;
            if (TestTemplate.UOVoltageTest.TestObject.FunctionType == FunctionalType.UnderVoltage)
            {
                TestVoltage = b.VtestTrip.Value;

            }
            else
            {
                TestVoltage = b.VtestTrip.Value;
            }

            // A frame is added only when the row is marked as a time test; otherwise the
            // method adds nothing.
            if (b.ISTimeTest == YesNoQuestion.Yes)
            {
                // Frames are created with an empty header, and InitialFrame supplies the name
                // right after the frame is appended.
                _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(frame);
                // The name uses a one-based row number, so RowIndex 0 gives "St.1TimeTest".
                InitialFrame(frame, "St." + (RowIndex + 1).ToString() + "TimeTest");


                // For the one-faulted-others-healthy type the analog outputs are superimposed. The
                // final else branch then writes the voltage to V12 instead of to the three phase
                // outputs.
                if (b.FaultType == UO_FaultType.Fault_OneFaultedAllOthersHealthy)
                {
                    frame.FragMain.AnalogeOutputMode = AnalogOutputModes.SuperImposed;
                }

                frame.ChangeType(FrameType.Normal);
                // The user header is switched on for this state; the reset and pause states below
                // leave it as InitialFrame set it.
                frame.HaveUserHeader = true;



                // The state ends on its timeout or on a binary input, so a relay trip can stop it
                // before the timeout set at the end of this method.
                frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
                if (FaultCondition)
                {
                    // A phase is driven at the trip test voltage only when the FaultType argument
                    // names that phase with earth, such as "L1E". For example, an argument
                    // containing "L1E" and "L3E" with VtestTrip 40 gives 40, 0 and 40. The angles
                    // 0, -120 and 120 degrees form a balanced set at nominal frequency.
                    frame.FragMain.Va1_Amplitude.Value = FaultType.Contains("L1E") ? b.VtestTrip.Value : 0;
                    frame.FragMain.Va1_Phase.Value = 0;
                    frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va2_Amplitude.Value = FaultType.Contains("L2E") ? b.VtestTrip.Value : 0;
                    frame.FragMain.Va2_Phase.Value = -120;
                    frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va3_Amplitude.Value = FaultType.Contains("L3E") ? b.VtestTrip.Value : 0;
                    frame.FragMain.Va3_Phase.Value = 120;
                    frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;




                }
                else if (!FaultCondition && b.FaultType != UO_FaultType.Fault_OneFaultedAllOthersHealthy)
                {
                    // Here the row's enum name decides which phases are faulted, and VtestTrip is
                    // divided by sqrt(3), as for a phase-to-phase value turned into
                    // phase-to-earth. VtestTrip 100 gives about 57.7 on each named phase and 0 on
                    // the others.
                    frame.FragMain.Va1_Amplitude.Value = b.FaultType.ToString().Contains("L1") ? b.VtestTrip.Value / Math.Sqrt(3) : 0;
                    frame.FragMain.Va1_Phase.Value = 0;
                    frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va2_Amplitude.Value = b.FaultType.ToString().Contains("L2") ? b.VtestTrip.Value / Math.Sqrt(3) : 0;
                    frame.FragMain.Va2_Phase.Value = -120;
                    frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                    frame.FragMain.Va3_Amplitude.Value = b.FaultType.ToString().Contains("L3") ? b.VtestTrip.Value / Math.Sqrt(3) : 0;
                    frame.FragMain.Va3_Phase.Value = 120;
                    frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                }
                else
                {
                    // Reached only for the one-faulted-others-healthy type. Only the V12 amplitude
                    // and phase are written, at the full trip test voltage with no sqrt(3)
                    // scaling.
                    frame.FragMain.V12_Amplitude.Value = b.VtestTrip.Value;
                    frame.FragMain.V12_Phase.Value = 0;
                }


                // When enabled, all three currents are set to the test object's minimum current as
                // a balanced set. Ia1 is written through its Content value, while Ia2 and Ia3 go
                // through the Doub properties.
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
                }

                // Both refresh calls come after every output of this state is written, so they see
                // its final values.
                frame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.XRIO);
                frame.FragMain.UpdateRowVisiblity();


                // With And logic, condition 0 is set to _1 and condition 1 to _X. The pause and
                // prefault states below set both conditions to _X.
                frame.TriggerSetting.Logic = TriggerLogics.And;
                frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                frame.TriggerSetting.Conditions[0] = TriggerConditions._1;
                frame.TriggerSetting.Conditions[1] = TriggerConditions._X;
                // The timeout is the row's time setting plus 10. A setting of 2 ends the state at
                // 12 if no binary input has stopped it first.
                frame.TriggerSetting.TimeOut.Value = a.TimeSetting.Value + 10;
            }
        }

        /// <summary>
        /// Add pause state after starting intermediate state 
        /// </summary>
        public void Pause_UOVoltage(int RowIndex, double StateTime)
        {

            // RowIndex selects the test-object row whose VoltageSetting sets the under-voltage
            // reset amplitude.
            Function_TestObject_Result TestObjectData = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex][ColUOVoltageTest.colObject.ToString()] as Function_TestObject_Result;
            Function_UnderOver_Voltage_result a = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex][ColUOVTest.colObject.ToString()] as Function_UnderOver_Voltage_result;

            bool EnableCurrentOutput = TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput;
            // Starts at 0 and is always replaced by one of the two branches, so all three phases
            // below share one value.
            double Amplitude = 0;
            if (TestTemplate.UOVoltageTest.TestObject.FunctionType == FunctionalType.UnderVoltage)
            {
                // The under-voltage reset level is 120 percent of the setting, expressed per phase,
                // so the relay resets; a setting of 100 gives 120 / sqrt(3), which is about 69.3.
                Amplitude = TestObjectData.VoltageSetting.Value * 1.2 / Math.Sqrt(3);
            }
            else
            {
                // Over-voltage tests reset to the nominal phase-to-earth voltage taken from the PT
                // secondary. PT100 gives 100 / sqrt(3), about 57.7, and any other choice gives 110
                // / sqrt(3), about 63.5.
                Amplitude = TestTemplate.UOVoltageTest.TestObject.PTSecondary == UO_PTSecondary.PT100 ? 100 / Math.Sqrt(3) : 110 / Math.Sqrt(3);
            }

            _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(frame);
            // Named "Reset", like the prefault and intermediate pause states, so these frames
            // share a header name.
            InitialFrame(frame, "Reset");

            frame.ChangeType(FrameType.Normal);
            // The state ends on timeout only and lasts StateTime whatever the binary inputs do;
            // both trigger conditions below are _X.
            frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            // All three phases get the same amplitude at 0, -120 and 120 degrees, which is a
            // balanced set.
            frame.FragMain.Va1_Amplitude.Value = Amplitude;
            frame.FragMain.Va1_Phase.Value = 0;
            frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va2_Amplitude.Value = Amplitude;
            frame.FragMain.Va2_Phase.Value = -120;
            frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va3_Amplitude.Value = Amplitude;
            frame.FragMain.Va3_Phase.Value = 120;
            frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            // When enabled, the currents match the time-test state's minimum-current set, so
            // moving between these states changes only the voltages.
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
            }

            // Only row visibility is refreshed here; unlike the time-test state, UpdateValue is
            // not called.
            frame.FragMain.UpdateRowVisiblity();


            frame.TriggerSetting.Logic = TriggerLogics.And;
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            frame.TriggerSetting.Conditions[0] = TriggerConditions._X;
            frame.TriggerSetting.Conditions[1] = TriggerConditions._X;
            // StateTime comes from the caller and is written unchanged as the timeout.
            frame.TriggerSetting.TimeOut.Value = StateTime;

        }
        /// <summary>
        /// Add prefault state with nominal voltage
        /// </summary>
        public void UOVoltage_Prefault_UnderVoltage(double StateTime)



        {

            // Takes no row, so the prefault level depends only on the template's PT secondary and
            // current settings.
            bool EnableCurrentOutput = TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput;

            _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(frame);
            InitialFrame(frame, "Reset");

            frame.ChangeType(FrameType.Normal);
            frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            // Each phase gets the nominal phase-to-earth voltage: PT100 gives 100 / sqrt(3), about
            // 57.7, otherwise 110 / sqrt(3), about 63.5. This is the same level Pause_UOVoltage
            // uses for over-voltage tests.
            frame.FragMain.Va1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.PTSecondary == UO_PTSecondary.PT100 ? 100 / Math.Sqrt(3) : 110 / Math.Sqrt(3);
            frame.FragMain.Va1_Phase.Value = 0;
            frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va2_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.PTSecondary == UO_PTSecondary.PT100 ? 100 / Math.Sqrt(3) : 110 / Math.Sqrt(3);
            frame.FragMain.Va2_Phase.Value = -120;
            frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va3_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.PTSecondary == UO_PTSecondary.PT100 ? 100 / Math.Sqrt(3) : 110 / Math.Sqrt(3);
            frame.FragMain.Va3_Phase.Value = 120;
            frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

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
            }

            frame.FragMain.UpdateRowVisiblity();


            // Both conditions are _X and termination is TimeOut, so the prefault state ends after
            // StateTime.
            frame.TriggerSetting.Logic = TriggerLogics.And;
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            frame.TriggerSetting.Conditions[0] = TriggerConditions._X;
            frame.TriggerSetting.Conditions[1] = TriggerConditions._X;
            frame.TriggerSetting.TimeOut.Value = StateTime;

        }

        /// <summary>
        /// Appends a zero-output state named "Reset" that waits for the operator: it ends on a
        /// space key press, with the prompt text set below.
        /// </summary>
        public void UOVoltage_Pause_Intermediate(int RowIndex, double StateTime)
        {

            Function_TestObject_Result TestObjectData = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex][ColUOVoltageTest.colObject.ToString()] as Function_TestObject_Result;
            Function_UnderOver_Voltage_result a = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex][ColUOVTest.colObject.ToString()] as Function_UnderOver_Voltage_result;

            bool EnableCurrentOutput = TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput;


            _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(frame);
            InitialFrame(frame, "Reset");

            frame.ChangeType(FrameType.Normal);
            // Termination is by space key here, not by timeout or binary input as in the other
            // states.
            frame.TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;
            // All three voltages are zero but keep the balanced angles and nominal frequency.
            frame.FragMain.Va1_Amplitude.Value = 0;
            frame.FragMain.Va1_Phase.Value = 0;
            frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va2_Amplitude.Value = 0;
            frame.FragMain.Va2_Phase.Value = -120;
            frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va3_Amplitude.Value = 0;
            frame.FragMain.Va3_Phase.Value = 120;
            frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            // Currents are zeroed only when current output is enabled; otherwise they stay as
            // InitialFrame set them.
            if (EnableCurrentOutput)
            {
                frame.FragMain.Ia1_Amplitude.Value = 0;
                frame.FragMain.Ia1_Phase.Value = 0;
                frame.FragMain.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                frame.FragMain.Ia2AmplitudeDoub = 0;
                frame.FragMain.Ia2PhaseDoub = -120;
                frame.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;

                frame.FragMain.Ia3AmplitudeDoub = 0;
                frame.FragMain.Ia3PhaseDoub = 120;
                frame.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
            }

            frame.FragMain.UpdateRowVisiblity();

            // Prompt text attached to the space-key termination chosen above.
            frame.TriggerSetting.CommentForSpaceKey.SText = " Disable Stage one then press space key please";
            frame.TriggerSetting.Logic = TriggerLogics.And;
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            frame.TriggerSetting.Conditions[0] = TriggerConditions._X;
            frame.TriggerSetting.Conditions[1] = TriggerConditions._X;
            frame.TriggerSetting.TimeOut.Value = StateTime;

        }
        /// <summary>
        /// Add enable miniimum voltage block
        /// </summary>
        public void UOvoltage_EnableMinVoltageBlock()
        {

            // Builds two frames: a steady state above the block level, then a step ramp down to
            // zero whose result is assessed against MinVoltageBlock.
            _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(frame);
            // The trip frame and the ramp frame get distinct names, unlike the shared "Reset" name
            // of the pause states.
            InitialFrame(frame, "MinVoltageBlockTrip");
            frame.ChangeType(FrameType.Normal);
            frame.HaveUserHeader = true;

            // With a TimeElapsed start trigger, both frames end on a digital trigger or hardware
            // failure. Other start triggers end them on timeout or binary input.
            if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.TimeElapsed)
            {
                frame.TriggerSetting.StateTerminationType = StateTerminationTypes.DigitalTriggerOrHardwareFail;

            }
            else
            {
                frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;

            }


            // The voltages sit 20 above the minimum voltage block, so MinVoltageBlock 30 gives 50
            // on each phase. The angles 90, -30 and 210 are the balanced 0, -120, 120 set rotated
            // by +90 degrees.
            frame.FragMain.Va1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value + 20;
            frame.FragMain.Va1_Phase.Value = 90;
            frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va2_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value + 20;
            frame.FragMain.Va2_Phase.Value = -30;
            frame.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragMain.Va3_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value + 20;
            frame.FragMain.Va3_Phase.Value = 210;
            frame.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            // Fixed timeout of 15 for the trip frame; the ramp frame uses the same value.
            frame.TriggerSetting.TimeOut.Value = 15;

            if (TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput)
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
            }

            frame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.XRIO);
            frame.FragMain.UpdateRowVisiblity();


            frame.TriggerSetting.Logic = TriggerLogics.And;
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            // A falling edge on binary input 1 sets condition 0 to _1, and a falling edge on
            // binary input 0 sets condition 1 to _1. For TimeElapsed, neither condition is
            // assigned here.
            if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.BinaryInput1FallingEdge)
            {
                frame.TriggerSetting.Conditions[0] = TriggerConditions._1;
                frame.TriggerSetting.Conditions[1] = TriggerConditions._X;
            }
            else if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.BinaryInput0FallingEdge)
            {
                frame.TriggerSetting.Conditions[0] = TriggerConditions._X;
                frame.TriggerSetting.Conditions[1] = TriggerConditions._1;
            }
            #region 1

            // The second frame is appended directly after the trip frame, so it follows it in the
            // sequence.
            _Frame frame2 = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(frame2);

            InitialFrame(frame2, "MinVoltageBlockDrop");

            // As a StepRamp frame it receives both FragMain and FragFinal values below: start
            // values in FragMain and end values in FragFinal.
            frame2.ChangeType(FrameType.StepRamp);
            frame2.HaveUserHeader = true;



            // The termination choice repeats the trip frame's rule, so both frames end the same
            // way for a given start trigger.
            if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.TimeElapsed)
            {
                frame2.TriggerSetting.StateTerminationType = StateTerminationTypes.DigitalTriggerOrHardwareFail;

            }
            else
            {
                frame2.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            }


            // The ramp starts 10 above the block level on every phase. With MinVoltageBlock 30 it
            // begins at 40.
            frame2.FragMain.Va1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value + 10;
            frame2.FragMain.Va1_Phase.Value = 90;
            frame2.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame2.FragMain.Va2_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value + 10;
            frame2.FragMain.Va2_Phase.Value = -30;
            frame2.FragMain.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame2.FragMain.Va3_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value + 10;
            frame2.FragMain.Va3_Phase.Value = 210;
            frame2.FragMain.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            // The final values drop every phase to 0 while keeping the rotated angles 90, -30 and
            // 210, so with MinVoltageBlock 30 the ramp runs from 40 down to 0.
            frame2.FragFinal.Va1_Amplitude.Value = 0;
            frame2.FragFinal.Va1_Phase.Value = 90;
            frame2.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame2.FragFinal.Va2_Amplitude.Value = 0;
            frame2.FragFinal.Va2_Phase.Value = -30;
            frame2.FragFinal.Va2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame2.FragFinal.Va3_Amplitude.Value = 0;
            frame2.FragFinal.Va3_Phase.Value = 210;
            frame2.FragFinal.Va3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame2.TriggerSetting.TimeOut.Value = 15;

            // All currents are at minimum current. The main currents use the unrotated 0, -120,
            // 120 set, while the final currents use the rotated 90, -30, 210 set. Main Ia2 and Ia3
            // go through the Doub properties; the final ones go through Content values.
            if (TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput)
            {
                frame2.FragMain.Ia1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                frame2.FragMain.Ia1_Phase.Value = 0;
                frame2.FragMain.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                frame2.FragMain.Ia2AmplitudeDoub = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                frame2.FragMain.Ia2PhaseDoub = -120;
                frame2.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                frame2.FragMain.Ia3AmplitudeDoub = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                frame2.FragMain.Ia3PhaseDoub = 120;
                frame2.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                frame2.FragFinal.Ia1_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                frame2.FragFinal.Ia1_Phase.Value = 90;
                frame2.FragFinal.Ia1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                frame2.FragFinal.Ia2_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                frame2.FragFinal.Ia2_Phase.Value = -30;
                frame2.FragFinal.Ia2_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                frame2.FragFinal.Ia3_Amplitude.Value = TestTemplate.UOVoltageTest.TestObject.MinCurrent.Value;
                frame2.FragFinal.Ia3_Phase.Value = 210;
                frame2.FragFinal.Ia3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            }

            frame2.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.XRIO);
            frame2.FragMain.UpdateRowVisiblity();


            frame2.TriggerSetting.Logic = TriggerLogics.And;
            frame2.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            // The condition mapping repeats the trip frame's, so both frames react to the same
            // input edge.
            if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.BinaryInput1FallingEdge)
            {
                frame2.TriggerSetting.Conditions[0] = TriggerConditions._1;
                frame2.TriggerSetting.Conditions[1] = TriggerConditions._X;
            }
            else if (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.BinaryInput0FallingEdge)
            {
                frame2.TriggerSetting.Conditions[0] = TriggerConditions._X;
                frame2.TriggerSetting.Conditions[1] = TriggerConditions._1;
            }


            frame2.ContinueLastStateAmplitudeStatus = true;
            #endregion
            // The assessment must be built after frame2 is added, because it reads the frame count
            // and the last header from TestNear.FrameList.
            RampAssessmentData assessmentData = new RampAssessmentData(XRioData, GlobalSetting, HardwareData);
            // Name is the header of the last frame in the list. RampState prefixes that header
            // with S and the frame count, so with five frames it reads "S5: " followed by the
            // header.
            assessmentData.Name = TestNear.FrameList[TestNear.FrameList.Count - 1].Header;
            assessmentData.RampState = "S" + TestNear.FrameList.Count + ": " + TestNear.FrameList[TestNear.FrameList.Count - 1].Header;
            // The condition text follows the start trigger. BinaryInput0FallingEdge gives C2 with
            // contact index 1, and BinaryInput1FallingEdge gives C1 with contact index 0, matching
            // the Conditions indices set above. Any other trigger gives "End of State".
            assessmentData.Condition = TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.BinaryInput0FallingEdge ?
                "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0" :
                ((TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.BinaryInput1FallingEdge) ?
                "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 1>0" :
                "End of State");
            // The concatenation yields "V L1-E: V L1-E", naming the phase-1-to-earth amplitude as
            // the assessed signal.
            assessmentData.Signal = "V L" + 1 + "-E: V L" + 1 + "-E";
            assessmentData.SignalType = "Amplitude";
            // The nominal value is MinVoltageBlock, and the tolerance is 10 percent of it on each
            // side. MinVoltageBlock 30 gives 30 with minus 3 and plus 3, each linkable to XRIO.
            assessmentData.Nom = new Content(GlobalSetting, FormatTypes.APercentage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            assessmentData.DevMinus = new Content(GlobalSetting, FormatTypes.APercentage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value * 0.1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            assessmentData.DevPlus = new Content(GlobalSetting, FormatTypes.APercentage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.UOVoltageTest.TestObject.MinVoltageBlock.Value * 0.1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            // Registers the filled assessment as the last step, after both frames exist.
            AddRampAssessmentItem(assessmentData);
        }
    }
}
