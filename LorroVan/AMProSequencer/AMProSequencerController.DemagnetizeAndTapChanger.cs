/*
 * Builds the ordered list of test states (frames) that the sequencer plays for three transformer
 * tests: demagnetization, tap-changer continuity, and tap changes between readings. It also picks
 * a binary-link setting for the turns-ratio test in easy mode. Each Insert method creates
 * DataManager._Frame objects and adds them to TestNear one after another, so the order of the
 * calls decides the play order. Each frame is set up through InitialFrame, its FragMain channel
 * values and its TriggerSetting termination. All settings are read from the shared
 * TestTemplate.TransTest. InsertTapChanger can also write back to it by forcing TapOperation to
 * MotorDriven, and TTR_Command_EasyMode and InsertContinuityTapChanger then see that value.
 */
using QuareLia;
using System.Linq;
using DataManager = QuareLia.DataManager;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {
        /// <summary>
        /// Builds a DC demagnetizing sequence. It starts with a full positive state and a full
        /// negative state at ITest, then adds pairs of positive and negative states that get
        /// smaller until the amplitude falls below 0.001. Finally it loads the frame list into
        /// FinalTestInfo and refreshes the hardware configuration and graphs. Every state here ends
        /// on timeout after StateTime and carries the same DisableGetActual and DisableErrorOther
        /// flags.
        /// </summary>
        private void InsertDemagnetize()
        {
            DEMAGNETIZE_Command_EasyMode();
            // itest is declared outside the loop because the loop body halves it as well as the
            // loop step, so it changes twice per pass.
            double itest;
            var FrameFragMain = new DataManager._Frame(string.Empty, this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(FrameFragMain);
            InitialFrame(FrameFragMain, "State Positive");
            FrameFragMain.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
            // Ia1 carries the full test current as DC: phase and frequency are both 0, so the sign
            // of the amplitude alone sets the direction.
            FrameFragMain.FragMain.Ia1AmplitudeDoub = TestTemplate.TransTest.Demagnetize.ITest.Value;
            FrameFragMain.FragMain.Ia1PhaseDoub = 0;
            FrameFragMain.FragMain.Ia1FrequencyDoub = 0;
            // In TwoPhase mode, Ia2 and Ia3 each take half of Ia1 with the opposite sign, so the
            // three currents sum to zero. For example, ITest 10 gives Ia1 = 10 and Ia2 = Ia3 = -5.
            // In any other mode only Ia1 is written here.
            if (TestTemplate.TransTest.Demagnetize.TransTestMethod == TestMethod.TwoPhase)
            {
                FrameFragMain.FragMain.Ia2AmplitudeDoub = -TestTemplate.TransTest.Demagnetize.ITest.Value / 2.0;
                FrameFragMain.FragMain.Ia2PhaseDoub = 0;
                FrameFragMain.FragMain.Ia2FrequencyDoub = 0;
                FrameFragMain.FragMain.Ia3AmplitudeDoub = -TestTemplate.TransTest.Demagnetize.ITest.Value / 2.0;
                FrameFragMain.FragMain.Ia3PhaseDoub = 0;
                FrameFragMain.FragMain.Ia3FrequencyDoub = 0;
            }
            // The positive state lasts StateTime; all later states in this method use the same
            // duration.
            FrameFragMain.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.Demagnetize.StateTime.Value;
            FrameFragMain.DisableGetActual = false;
            FrameFragMain.DisableErrorOther = true;

            // The negative state mirrors the positive one with every sign flipped. For ITest 10 in
            // TwoPhase mode it gives Ia1 = -10 and Ia2 = Ia3 = +5.
            var FrameFragMain1 = new DataManager._Frame(string.Empty, this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(FrameFragMain1);
            InitialFrame(FrameFragMain1, "State negative");
            FrameFragMain1.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
            FrameFragMain1.FragMain.Ia1AmplitudeDoub = -TestTemplate.TransTest.Demagnetize.ITest.Value;
            FrameFragMain1.FragMain.Ia1PhaseDoub = 0;
            FrameFragMain1.FragMain.Ia1FrequencyDoub = 0;
            if (TestTemplate.TransTest.Demagnetize.TransTestMethod == TestMethod.TwoPhase)
            {
                FrameFragMain1.FragMain.Ia2AmplitudeDoub = TestTemplate.TransTest.Demagnetize.ITest.Value / 2.0;
                FrameFragMain1.FragMain.Ia2PhaseDoub = 0;
                FrameFragMain1.FragMain.Ia2FrequencyDoub = 0;
                FrameFragMain1.FragMain.Ia3AmplitudeDoub = TestTemplate.TransTest.Demagnetize.ITest.Value / 2.0;
                FrameFragMain1.FragMain.Ia3PhaseDoub = 0;
                FrameFragMain1.FragMain.Ia3FrequencyDoub = 0;
            }
            FrameFragMain1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.Demagnetize.StateTime.Value;
            FrameFragMain1.DisableGetActual = false;
            FrameFragMain1.DisableErrorOther = true;

            // Each pass adds a positive state at itest, halves itest, adds a negative state at the
            // halved value, and then the loop step halves itest again, so the positive amplitude
            // falls by four each pass. Trace for ITest = 4: +4/−2, +1/−0.5, +0.25/−0.125,
            // +0.0625/−0.03125, +0.015625/−0.0078125, +0.00390625/−0.001953125; then itest is
            // 0.00048828125 and the loop stops. Only the positive value is tested, so a negative
            // state can be below 0.001. If ITest is below 0.001, zero or negative, no pass runs.
            for (itest = TestTemplate.TransTest.Demagnetize.ITest.Value; itest >= 0.001; itest /= 2.0)
            {
                var FrameFragMain2 = new DataManager._Frame(string.Empty, this.XRioData, this.HardwareData, this.GlobalSetting);
                TestNear.AddFrame(FrameFragMain2);
                InitialFrame(FrameFragMain2, "State Positive");
                FrameFragMain2.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                FrameFragMain2.FragMain.Ia1AmplitudeDoub = itest;
                FrameFragMain2.FragMain.Ia1PhaseDoub = 0;
                FrameFragMain2.FragMain.Ia1FrequencyDoub = 0;
                if (TestTemplate.TransTest.Demagnetize.TransTestMethod == TestMethod.TwoPhase)
                {
                    FrameFragMain2.FragMain.Ia2AmplitudeDoub = -itest / 2.0;
                    FrameFragMain2.FragMain.Ia2PhaseDoub = 0;
                    FrameFragMain2.FragMain.Ia2FrequencyDoub = 0;
                    FrameFragMain2.FragMain.Ia3AmplitudeDoub = -itest / 2.0;
                    FrameFragMain2.FragMain.Ia3PhaseDoub = 0;
                    FrameFragMain2.FragMain.Ia3FrequencyDoub = 0;
                }
                FrameFragMain2.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.Demagnetize.StateTime.Value;
                FrameFragMain2.DisableGetActual = false;
                FrameFragMain2.DisableErrorOther = true;

                // Halving here, before the negative state is built, makes each negative state
                // exactly half the positive state just before it.
                itest /= 2.0;

                var FrameFragMain3 = new DataManager._Frame(string.Empty, this.XRioData, this.HardwareData, this.GlobalSetting);
                TestNear.AddFrame(FrameFragMain3);
                InitialFrame(FrameFragMain3, "State negative");
                FrameFragMain3.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;

                FrameFragMain3.FragMain.Ia1AmplitudeDoub = -itest;
                FrameFragMain3.FragMain.Ia1PhaseDoub = 0;
                FrameFragMain3.FragMain.Ia1FrequencyDoub = 0;
                if (TestTemplate.TransTest.Demagnetize.TransTestMethod == TestMethod.TwoPhase)
                {
                    FrameFragMain3.FragMain.Ia2AmplitudeDoub = itest / 2.0;
                    FrameFragMain3.FragMain.Ia2PhaseDoub = 0;
                    FrameFragMain3.FragMain.Ia2FrequencyDoub = 0;
                    FrameFragMain3.FragMain.Ia3AmplitudeDoub = itest / 2.0;
                    FrameFragMain3.FragMain.Ia3PhaseDoub = 0;
                    FrameFragMain3.FragMain.Ia3FrequencyDoub = 0;
                }
                FrameFragMain3.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.Demagnetize.StateTime.Value;
                FrameFragMain3.DisableGetActual = false;
                FrameFragMain3.DisableErrorOther = true;
            }

            // Runs after every demagnetize frame has been added, so FinalTestInfo receives the
            // complete TestNear list together with the FragNew, FragDelta and FragFinal fields and
            // the AMP room type.
            FinalTestInfo.Load(TestNear,
              FragNew, FragDelta, FragFinal,
              ControllerRoomTypes.AMP,
               this.Communication.AMTData,
               TesterSampleRate, TurnOffRelayForWinding);

            this.UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            this.UpdateGraphVisibility();
        }
        /// <summary>
        /// Builds the continuity test over the tap positions. It starts with one state carrying the
        /// test signal. Then, for each further tap, it adds either one state that waits for the
        /// space key (motor-driven) or a pulse state followed by an in-progress state. The signal
        /// is the same in every state: VTest on Va1 for single-phase voltage, VTest on V12 for
        /// three-phase voltage, or DC ITest on Ia1 for current.
        /// </summary>
        private void InsertContinuityTapChanger()
        {
            MB_Command_EasyMode();
            // The first state is labelled "TapNo: 1" for voltage and "state 1" for current. It
            // ends on timeout after StateTime and has a user header.
            if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.Voltage)
            {
                if (TestTemplate.TransTest.TestObject.SinglePhase)
                {
                    var FrameFragMain = new DataManager._Frame(string.Empty, this.XRioData, this.HardwareData, this.GlobalSetting);
                    TestNear.AddFrame(FrameFragMain);
                    InitialFrame(FrameFragMain, "TapNo: 1");
                    FrameFragMain.HaveUserHeader = true;
                    FrameFragMain.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                    FrameFragMain.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.ContinuityTapChanger.StateTime.Value;
                    // Single-phase voltage runs in Phase mode on Va1 at phase 0 and at the nominal
                    // frequency FNom from the XRio device data.
                    FrameFragMain.FragMain.AnalogeOutputMode = AnalogOutputModes.Phase;
                    FrameFragMain.FragMain.Va1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                    FrameFragMain.FragMain.Va1_Phase.Value = 0.0;
                    FrameFragMain.FragMain.Va1_Frequency.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
                    FrameFragMain.FragMain.UpdateRowVisiblity();
                    FrameFragMain.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);
                }
                else
                {
                    var FrameFragMain = new DataManager._Frame(string.Empty, this.XRioData, this.HardwareData, this.GlobalSetting);
                    TestNear.AddFrame(FrameFragMain);
                    InitialFrame(FrameFragMain, "TapNo: 1");
                    FrameFragMain.HaveUserHeader = true;
                    FrameFragMain.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                    FrameFragMain.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.ContinuityTapChanger.StateTime.Value;
                    // Three-phase voltage runs in RMS mode on V12 at phase 0. No frequency is
                    // written in this branch.
                    FrameFragMain.FragMain.AnalogeOutputMode = AnalogOutputModes.RMS;
                    FrameFragMain.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                    FrameFragMain.FragMain.V12_Phase.Value = 0.0;
                    FrameFragMain.FragMain.UpdateRowVisiblity();
                    FrameFragMain.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);
                }
            }
            else
            {
                var FrameFragMain = new DataManager._Frame(string.Empty, this.XRioData, this.HardwareData, this.GlobalSetting);
                TestNear.AddFrame(FrameFragMain);
                InitialFrame(FrameFragMain, "state 1");
                FrameFragMain.HaveUserHeader = true;
                FrameFragMain.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                FrameFragMain.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.ContinuityTapChanger.StateTime.Value;
                // The current branch switches the frame to the Normal type before writing Ia1.
                // Phase and frequency are 0, so Ia1 is a DC output at ITest.
                FrameFragMain.ChangeType(FrameType.Normal);
                FrameFragMain.FragMain.Ia1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.ITest.Value;
                FrameFragMain.FragMain.Ia1_Phase.Value = 0.0;
                FrameFragMain.FragMain.Ia1_Frequency.Value = 0.0;
                FrameFragMain.FragMain.UpdateRowVisiblity();
                FrameFragMain.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);
            }

            // tapNum starts at 1 because the first tap's state is built above. With NoOfTaps = 5
            // the loop runs for tapNum 1 to 4 and takes each label from the colTapNo column of
            // rows 1 to 4 of dt_Trans_TestObject, so that table needs at least NoOfTaps rows. When
            // NoOfTaps is 1 or less, no further states are added.
            for (int tapNum = 1; tapNum < TestTemplate.TransTest.TestObject.NoOfTaps.Value; tapNum++)
            {
                // Motor-driven operation gets one state per tap. It ends only on a space key
                // press, so the sequence holds at that tap until the key is pressed.
                if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.MotorDriven)
                {
                    var frame = new DataManager._Frame(string.Empty, this.XRioData, HardwareData, this.GlobalSetting);
                    TestNear.AddFrame(frame);
                    InitialFrame(frame, "TapNo: " + TestTemplate.TransTest.TestObject.dt_Trans_TestObject.Rows[tapNum][colTransTestObjectDataTable.colTapNo.ToString()].ToString());
                    frame.HaveUserHeader = true;
                    frame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.SpaceKeyPress;
                    // In the motor-driven branch only three-phase voltage runs in RMS mode.
                    // Single-phase voltage and current both run in Phase mode.
                    if ((TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.Voltage) && (!TestTemplate.TransTest.TestObject.SinglePhase))
                        frame.FragMain.AnalogeOutputMode = AnalogOutputModes.RMS;
                    else
                        frame.FragMain.AnalogeOutputMode = AnalogOutputModes.Phase;

                    // Writes the same signal as the first state: Va1 or V12 at VTest for voltage,
                    // or DC Ia1 at ITest for current.
                    if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.Voltage)
                    {
                        if (TestTemplate.TransTest.TestObject.SinglePhase)
                        {
                            frame.FragMain.Va1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                            frame.FragMain.Va1_Phase.Value = 0.0;
                        }
                        else
                        {
                            frame.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                            frame.FragMain.V12_Phase.Value = 0.0;
                        }
                    }
                    else
                    {
                        frame.FragMain.Ia1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.ITest.Value;
                        frame.FragMain.Ia1_Phase.Value = 0.0;
                        frame.FragMain.Ia1_Frequency.Value = 0.0;
                    }
                    frame.DisableGetActual = false;

                    // The argument is 0 at every call in this file. The call comes after the
                    // frame's values are written and before its rows and values are refreshed.
                    CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);

                    frame.FragMain.UpdateRowVisiblity();
                    frame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);
                    UpdateGraphVisibility();
                }
                else
                {
                    // Pulse operation gets two states per tap, and both carry the tap's label. The
                    // pulse state closes one output contact for TapOpertion_Pulse. The in-progress
                    // state then ends on a binary input, with TapOpertion_Time as its timeout
                    // value.
                    var PluseFrame = new DataManager._Frame(string.Empty, XRioData, HardwareData, this.GlobalSetting);

                    TestNear.AddFrame(PluseFrame);

                    PluseFrame.HaveUserHeader = true;

                    InitialFrame(PluseFrame, "TapNo: " + TestTemplate.TransTest.TestObject.dt_Trans_TestObject.Rows[tapNum][colTransTestObjectDataTable.colTapNo.ToString()].ToString());

                    // Three-phase voltage uses RMS mode. Single-phase voltage and current use
                    // Phase mode, the same rule as in the motor-driven branch.
                    if ((TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.Voltage) && (!TestTemplate.TransTest.TestObject.SinglePhase))
                        PluseFrame.FragMain.AnalogeOutputMode = AnalogOutputModes.RMS;
                    else
                        PluseFrame.FragMain.AnalogeOutputMode = AnalogOutputModes.Phase;

                    if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.Voltage)
                    {
                        if (TestTemplate.TransTest.TestObject.SinglePhase)
                        {
                            PluseFrame.FragMain.Va1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                            PluseFrame.FragMain.Va1_Phase.Value = 0.0;
                        }
                        else
                        {
                            PluseFrame.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                            PluseFrame.FragMain.V12_Phase.Value = 0.0;
                        }
                    }
                    else
                    {
                        PluseFrame.FragMain.Ia1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.ITest.Value;
                        PluseFrame.FragMain.Ia1_Phase.Value = 0.0;
                        PluseFrame.FragMain.Ia1_Frequency.Value = 0.0;
                    }

                    PluseFrame.FragMain.UpdateRowVisiblity();
                    PluseFrame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);

                    // In this branch the frame type is changed to Normal after the channel values
                    // are written and refreshed.
                    PluseFrame.ChangeType(FrameType.Normal);

                    // The pulse state ends on timeout, so its length is TapOpertion_Pulse.
                    // Conditions 0 to 2 are all set to _X.
                    PluseFrame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                    PluseFrame.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.TestObject.TapOpertion_Pulse.Value;
                    PluseFrame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                    PluseFrame.TriggerSetting.Logic = DataManager.Trigger.TriggerLogics.And;
                    PluseFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                    PluseFrame.TriggerSetting.Conditions[0] = DataManager.Trigger.TriggerConditions._X;
                    PluseFrame.TriggerSetting.Conditions[1] = DataManager.Trigger.TriggerConditions._X;
                    PluseFrame.TriggerSetting.Conditions[2] = DataManager.Trigger.TriggerConditions._X;

                    // SortDirection Up shorts contact 0; any other direction shorts contact 1.
                    if (TestTemplate.TransTest.ContinuityTapChanger.SortDirection == SortDirection.Up)
                        PluseFrame.BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.ShortCircuit;
                    else
                        PluseFrame.BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.ShortCircuit;

                    PluseFrame.DisableGetActual = false;

                    CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);

                    PluseFrame.FragMain.UpdateRowVisiblity();
                    PluseFrame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);

                    UpdateGraphVisibility();

                    // This in-progress state repeats the tap's signal setup so the test output
                    // continues while the tap changer moves.
                    var inpropssFrame = new DataManager._Frame(string.Empty, XRioData, HardwareData, this.GlobalSetting);

                    TestNear.AddFrame(inpropssFrame);

                    inpropssFrame.HaveUserHeader = true;

                    InitialFrame(inpropssFrame, "TapNo: " + TestTemplate.TransTest.TestObject.dt_Trans_TestObject.Rows[tapNum][colTransTestObjectDataTable.colTapNo.ToString()].ToString());

                    if ((TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.Voltage) && (!TestTemplate.TransTest.TestObject.SinglePhase))
                        inpropssFrame.FragMain.AnalogeOutputMode = AnalogOutputModes.RMS;
                    else
                        inpropssFrame.FragMain.AnalogeOutputMode = AnalogOutputModes.Phase;

                    if (TestTemplate.TransTest.ContinuityTapChanger.Continuity_Signal == Trans_Continuity_Signal.Voltage)
                    {
                        if (TestTemplate.TransTest.TestObject.SinglePhase)
                        {
                            inpropssFrame.FragMain.Va1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                            inpropssFrame.FragMain.Va1_Phase.Value = 0.0;
                        }
                        else
                        {
                            inpropssFrame.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.VTest.Value;
                            inpropssFrame.FragMain.V12_Phase.Value = 0.0;
                        }
                    }
                    else
                    {
                        inpropssFrame.FragMain.Ia1_Amplitude.Value = TestTemplate.TransTest.ContinuityTapChanger.ITest.Value;
                        inpropssFrame.FragMain.Ia1_Phase.Value = 0.0;
                        inpropssFrame.FragMain.Ia1_Frequency.Value = 0.0;
                    }
                    inpropssFrame.FragMain.UpdateRowVisiblity();
                    inpropssFrame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);

                    // Contact 0 is set open in the in-progress state.
                    inpropssFrame.BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.OpenCircuit;

                    inpropssFrame.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.TestObject.TapOpertion_Time.Value;
                    // The state ends on a binary input and uses And logic with no minimum time.
                    // The watched input is Tap_Inprogress_Binary cast to an index into Conditions.
                    // It expects _0 when Tap_Inprogress_Reverse is Low and _1 otherwise; for
                    // example, index 2 with Low sets Conditions[2] = _0. The cast value must be a
                    // valid index of Conditions.
                    inpropssFrame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.BinaryInput;
                    inpropssFrame.TriggerSetting.Logic = DataManager.Trigger.TriggerLogics.And;
                    inpropssFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                    if (TestTemplate.TransTest.TestObject.Tap_Inprogress_Reverse == InprogressBinaryCondition.Low)
                        inpropssFrame.TriggerSetting.Conditions[(int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary] = DataManager.Trigger.TriggerConditions._0;
                    else
                        inpropssFrame.TriggerSetting.Conditions[(int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary] = DataManager.Trigger.TriggerConditions._1;

                    inpropssFrame.DisableGetActual = false;
                    CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
                    inpropssFrame.FragMain.UpdateRowVisiblity();
                    inpropssFrame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);

                    UpdateGraphVisibility();
                }
            }
        }
        /// <summary>
        /// Adds the states that move the tap changer between two readings. The enclosing check
        /// makes this happen when Step is 1 and rowIndex is not the last entry of
        /// SelectedInstrumentRows, or when the entry at rowIndex is below the largest entry. For
        /// example, with entries [2, 5, 7] and Step other than 1, rowIndex 1 (5 &lt; 7) adds states
        /// and rowIndex 2 (7 is the maximum) adds none. When the first clause is false, rowIndex
        /// must be a valid index. Every new state has zeroed outputs and takes disableGetActual and
        /// disableErrorOther from the arguments.
        /// </summary>
        private void InsertTapChanger(int rowIndex, TransNextTap nextTap, bool disableGetActual = true, bool disableErrorOther = false, bool setToZeroFrag = true)
        {

            // Add Tap Change state
            if ((TestTemplate.TransTest.Step == 1 && rowIndex < SelectedInstrumentRows.Count - 1) ||
               SelectedInstrumentRows[rowIndex] < SelectedInstrumentRows.Max())
            {
                // This writes into the shared template. A TapChanger type always switches
                // TapOperation to MotorDriven, and the change remains for later readers such as
                // TTR_Command_EasyMode and InsertContinuityTapChanger.
                if (TestTemplate.TransTest.TestObject.TapChngerType == TapChangerType.TapChanger)
                    TestTemplate.TransTest.TestObject.TapOperation = TapOperationType.MotorDriven;
                if (TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.MotorDriven)
                {
                    var SpaceFrame = new DataManager._Frame(string.Empty, XRioData, HardwareData, this.GlobalSetting);
                    TestNear.AddFrame(SpaceFrame);
                    InitialFrame(SpaceFrame, "Space Change Tap Changer");
                    SpaceFrame.HaveUserHeader = true;
                    // Motor-driven operation gets one state with all amplitude, phase and
                    // frequency channels zeroed. It waits for the space key, with only condition 0
                    // set to _X.
                    SpaceFrame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.SpaceKeyPress;
                    SpaceFrame.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();
                    SpaceFrame.TriggerSetting.Logic = DataManager.Trigger.TriggerLogics.And;
                    SpaceFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0.0;
                    SpaceFrame.TriggerSetting.Conditions[0] = DataManager.Trigger.TriggerConditions._X;
                    SpaceFrame.DisableGetActual = disableGetActual;
                    SpaceFrame.DisableErrorOther = disableErrorOther;
                }
                else
                {
                    /////////Pluse/////////
                    var PluseFrame = new DataManager._Frame(string.Empty, XRioData, HardwareData, this.GlobalSetting);

                    // Pulse state: zeroed outputs, Normal type, and timeout after
                    // TapOpertion_Pulse with conditions 0 to 2 set to _X.
                    TestNear.AddFrame(PluseFrame);

                    PluseFrame.HaveUserHeader = true;

                    InitialFrame(PluseFrame, "Pulse");
                    PluseFrame.ChangeType(FrameType.Normal);

                    PluseFrame.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();

                    PluseFrame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                    PluseFrame.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.TestObject.TapOpertion_Pulse.Value;
                    PluseFrame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.TimeOut;
                    PluseFrame.TriggerSetting.Logic = DataManager.Trigger.TriggerLogics.And;
                    PluseFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                    PluseFrame.TriggerSetting.Conditions[0] = DataManager.Trigger.TriggerConditions._X;
                    PluseFrame.TriggerSetting.Conditions[1] = DataManager.Trigger.TriggerConditions._X;
                    PluseFrame.TriggerSetting.Conditions[2] = DataManager.Trigger.TriggerConditions._X;

                    // nextTap Up shorts contact 0 and Down shorts contact 1. Any other nextTap
                    // value leaves both contacts as InitialFrame set them.
                    if (nextTap == TransNextTap.Up)
                        PluseFrame.BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.ShortCircuit;
                    else if (nextTap == TransNextTap.Down)
                        PluseFrame.BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.ShortCircuit;

                    PluseFrame.DisableGetActual = disableGetActual;
                    PluseFrame.DisableErrorOther = disableErrorOther;

                    /////////Inprogress/////////
                    var inpropssFrame = new DataManager._Frame(string.Empty, XRioData, HardwareData, this.GlobalSetting);

                    // The in-progress state follows the pulse state with zeroed outputs. It ends
                    // on the Tap_Inprogress_Binary input, using TapOpertion_Time as its timeout
                    // value.
                    TestNear.AddFrame(inpropssFrame);

                    inpropssFrame.HaveUserHeader = true;

                    InitialFrame(inpropssFrame, "Time/Inprogress");
                    inpropssFrame.ChangeType(FrameType.Normal);
                    inpropssFrame.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();
                    inpropssFrame.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.TestObject.TapOpertion_Time.Value;
                    inpropssFrame.TriggerSetting.StateTerminationType = DataManager.Trigger.StateTerminationTypes.BinaryInput;
                    inpropssFrame.TriggerSetting.Logic = DataManager.Trigger.TriggerLogics.And;
                    inpropssFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                    // Low expects the input at 0 and anything else expects 1, the same rule as in
                    // the continuity test.
                    if (TestTemplate.TransTest.TestObject.Tap_Inprogress_Reverse == InprogressBinaryCondition.Low)
                        inpropssFrame.TriggerSetting.Conditions[(int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary] = DataManager.Trigger.TriggerConditions._0;
                    else
                        inpropssFrame.TriggerSetting.Conditions[(int)TestTemplate.TransTest.TestObject.Tap_Inprogress_Binary] = DataManager.Trigger.TriggerConditions._1;

                    inpropssFrame.DisableGetActual = disableGetActual;
                    inpropssFrame.DisableErrorOther = disableErrorOther;

                    inpropssFrame.FragMain.UpdateRowVisiblity();
                    inpropssFrame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.manual);

                    UpdateGraphVisibility();
                }
            }
        }
        // TTRTest
        private void TTR_Command_EasyMode()
        {
            // Runs only in easy mode and sets HardwareData.ExtraSettingConfig.BinaryLinkeSerial
            // from these inputs: phase count, tap count, TapOperation, vector groups, winding
            // count and TTR direction. With EasyMode off the value is left unchanged. Three-phase
            // objects get 5 to 8 or 10 to 13, and single-phase objects get 9 or 14.
            if (TestTemplate.TransTest.TestObject.EasyMode)
            {
                if (!TestTemplate.TransTest.TestObject.SinglePhase)
                {
                    // Several taps with TimeOut operation use 10/11 when VecGS1 is YNyn and 12/13
                    // otherwise. Within each pair, the lower value is chosen when the checked
                    // secondary group is DNyn or ZNyn (VecGS2), or DNyn or ZNy (VecGS3).
                    if (TestTemplate.TransTest.TestObject.NoOfTaps.Value > 1 && TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TimeOut)
                    {
                        if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.YNyn)
                        {
                            // Two-winding objects and Forward three-winding objects check VecGS2;
                            // Backward three-winding objects check VecGS3. A three-winding object
                            // with any other direction matches neither branch, and the value stays
                            // as it was.
                            if ((TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Forward) || (!TestTemplate.TransTest.TestObject.ThreeWinding))
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.DNyn || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.ZNyn)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 10;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 11;
                            }
                            else if (TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Backward)
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.DNyn || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.ZNy)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 10;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 11;
                            }
                        }
                        else
                        {
                            // Worked case: three-phase, NoOfTaps 3, TimeOut, VecGS1 not YNyn,
                            // two-winding and VecGS2 DNyn gives 12. Changing VecGS2 to any group
                            // other than DNyn or ZNyn gives 13.
                            if ((TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Forward) || (!TestTemplate.TransTest.TestObject.ThreeWinding))
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.DNyn || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.ZNyn)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 12;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 13;
                            }
                            else if (TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Backward)
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.DNyn || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.ZNy)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 12;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 13;
                            }

                        }
                    }

                    else  // inpropss
                    {
                        // This branch covers one tap or any TapOperation other than TimeOut. It
                        // follows the same pattern with 5/6 when VecGS1 is YNyn and 7/8 otherwise;
                        // for example, YNyn with VecGS2 ZNyn gives 5.
                        if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.YNyn)
                        {
                            if ((TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Forward) || (!TestTemplate.TransTest.TestObject.ThreeWinding))
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.DNyn || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.ZNyn)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 5;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 6;
                            }
                            else if (TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Backward)
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.DNyn || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.ZNy)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 5;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 6;
                            }
                        }
                        else
                        {
                            if ((TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Forward) || (!TestTemplate.TransTest.TestObject.ThreeWinding))
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.DNyn || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.ZNyn)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 7;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 8;
                            }
                            else if (TestTemplate.TransTest.TestObject.ThreeWinding && TestTemplate.TransTest.TTR.Direction == TTRDirection.Backward)
                            {
                                if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.DNyn || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.ZNy)
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 7;
                                else
                                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = 8;
                            }
                        }
                    }
                }
                else
                {
                    // Single-phase objects ignore vector groups, winding count and direction. They
                    // get 14 for several taps with TimeOut operation and 9 otherwise, so NoOfTaps
                    // 1 gives 9 whatever TapOperation is.
                    this.HardwareData.ExtraSettingConfig.BinaryLinkeSerial = TestTemplate.TransTest.TestObject.NoOfTaps.Value > 1 && TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.TimeOut ?
                        14 : 9;

                }
            }
        }
    }
}
