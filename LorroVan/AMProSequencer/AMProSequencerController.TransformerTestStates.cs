/*
 * Builds the output states for several transformer tests and appends them, in run order, to the
 * TestNear sequence. Most entry methods take the entry of SelectedInstrumentRows at
 * CurrentRowIndexOfSelectedInstrumentRows, call their matching *_Command_EasyMode helper and pass
 * that index to a states builder. Each builder creates _Frame objects and adds each one to
 * TestNear before InitialFrame names it. It then fills the frame's analog outputs from
 * TestTemplate.TransTest and sets its trigger. The TRVG, MB and UK builders always end by calling
 * InsertTapChanger with the next-tap value from their data table. Winding resistance instead
 * compares this row with the next one and adds a tap change, a wiring-change prompt or nothing.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using static QuareLia.DataManager.TransformerTest;
using System;
using System.Linq;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Entry point for the winding resistance states of the current selected row.
        /// </summary>
        private void InsertWindingResistance()
        {
            // The guard needs at least one selected row and a current index below the count, so an
            // index past the end adds no states and skips the command helper.
            if (SelectedInstrumentRows.Count >= 1 && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows)
            {
                // The command helper runs before the frames are built, and only when the guard
                // passes; InsertTRVG and InsertMB call theirs before checking.
                WR_Command_EasyMode(CurrentRowIndexOfSelectedInstrumentRows);
                InsertWindingResistanceStates(CurrentRowIndexOfSelectedInstrumentRows);
            }
        }
        /// <summary>
        /// Adds three states that all drive Ia1 at the test current and end on stability detection;
        /// they differ in name, timeout and error flag. It then looks at the next selected row to
        /// decide what follows.
        /// </summary>
        private void InsertWindingResistanceStates(int rowIndex)
        {
            #region Frame1
            _Frame f1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(f1);
            InitialFrame(f1, "Initial State");
            f1.HaveUserHeader = true;
            // Stability detection ends this state, and the timeout taken from DeviationTime bounds
            // how long it may run.
            f1.TriggerSetting.StateTerminationType = StateTerminationTypes.StabilityDetection;
            f1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.WindingResistance.DeviationTime.Value;
            f1.FragMain.Ia1AmplitudeDoub = TestTemplate.TransTest.WindingResistance.ITest.Value;
            f1.FragMain.Ia1PhaseDoub = 0;
            // Phase 0 and frequency 0 give Ia1 a constant value at the ITest amplitude; the same
            // three values repeat in the next two states.
            f1.FragMain.Ia1FrequencyDoub = 0;
            f1.FragMain.UpdateRowVisiblity();
            f1.TriggerSetting.Logic = TriggerLogics.NoLogic;
            f1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            // NoLogic, zero minimum time and both conditions at _X form the same trigger setup in
            // all three states; only the timeout and the error flags vary.
            f1.TriggerSetting.Conditions[0] = TriggerConditions._X;
            f1.TriggerSetting.Conditions[1] = TriggerConditions._X;
            // DisableErrorOther is true in the first two states and false only in the final one,
            // and DisableGetActual is set to false in the first two.
            f1.DisableErrorOther = true;
            f1.DisableGetActual = false;

            #endregion
            #region Frame2
            _Frame f2 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(f2);
            InitialFrame(f2, "Stability State");
            f2.HaveUserHeader = true;
            f2.TriggerSetting.StateTerminationType = StateTerminationTypes.StabilityDetection;
            // Same output as the first state, but bounded by StateTime instead of DeviationTime.
            f2.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.WindingResistance.StateTime.Value;
            f2.FragMain.Ia1AmplitudeDoub = TestTemplate.TransTest.WindingResistance.ITest.Value;
            f2.FragMain.Ia1PhaseDoub = 0;
            f2.FragMain.Ia1FrequencyDoub = 0;
            f2.FragMain.UpdateRowVisiblity();
            f2.TriggerSetting.Logic = TriggerLogics.NoLogic;
            f2.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            f2.TriggerSetting.Conditions[0] = TriggerConditions._X;
            f2.TriggerSetting.Conditions[1] = TriggerConditions._X;
            f2.DisableErrorOther = true;
            f2.DisableGetActual = false;


            #endregion
            #region Frame3
            _Frame f3 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(f3);
            InitialFrame(f3, "Final/Test State");
            f3.HaveUserHeader = true;
            f3.TriggerSetting.StateTerminationType = StateTerminationTypes.StabilityDetection;
            // The final state uses a fixed timeout of 1 rather than a template value.
            f3.TriggerSetting.TimeOut.Value = 1;
            f3.FragMain.Ia1AmplitudeDoub = TestTemplate.TransTest.WindingResistance.ITest.Value;
            f3.FragMain.Ia1PhaseDoub = 0;
            f3.FragMain.Ia1FrequencyDoub = 0;
            f3.FragMain.UpdateRowVisiblity();
            f3.TriggerSetting.Logic = TriggerLogics.NoLogic;
            f3.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            f3.TriggerSetting.Conditions[0] = TriggerConditions._X;
            f3.TriggerSetting.Conditions[1] = TriggerConditions._X;
            // Only this state clears DisableErrorOther. DisableGetActual is not assigned here, so
            // it keeps whatever InitialFrame or the constructor left.
            f3.DisableErrorOther = false;


            #endregion

            // A following row is examined when Step is 1 and this is not the last selected index,
            // or when this row's value is below the largest selected value. Example: with
            // SelectedInstrumentRows [2, 3, 5] and Step 1, rowIndex 0 passes the first test, while
            // rowIndex 2 fails both tests because 5 is the maximum.
            if ((TestTemplate.TransTest.Step == 1 && rowIndex < SelectedInstrumentRows.Count - 1) || SelectedInstrumentRows[rowIndex] < SelectedInstrumentRows.Max())
            {
                // Selected values are row indexes into dt_Trans_Winding; the TapNo inside each
                // row's result object is what gets compared.
                int nextTap = SelectedInstrumentRows[rowIndex + 1];
                int currentTap = SelectedInstrumentRows[rowIndex];
                // colObject holds the Transformer_WindingResistance_Result for each row; the as
                // cast yields null for any other object type.
                var nextResult = TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[nextTap][colTransWindingDataTable.colObject.ToString()] as Transformer_WindingResistance_Result;
                var currentResult = TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[currentTap][colTransWindingDataTable.colObject.ToString()] as Transformer_WindingResistance_Result;
                // A different TapNo on the next row calls for a tap change. The tap changer states
                // use this row's colNextTap value, with all three flags true, and the method
                // returns without checking the wiring case.
                if (nextResult.TapNo != currentResult.TapNo)
                {
                    InsertTapChanger(rowIndex, (TransNextTap)TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colNextTap.ToString()], true, true, true);
                    return;
                }
                else if (!TestTemplate.TransTest.TestObject.EasyMode && TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.FRL_RRL && nextResult.Phase.SText != currentResult.Phase.SText)
                {
                    // Same tap but different phase text, outside easy mode and with FRL_RRL tap
                    // operation: a prompt state to rewire is added instead of a tap change.
                    InsertChangeWiring();
                }
            }

        }


        /// <summary>
        /// Adds a pause state with all Ia1 output at zero that ends on a binary input and carries a
        /// message asking to change the wiring and the raise/lower setting.
        /// </summary>
        private void InsertChangeWiring()
        {
            var frame = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(frame);
            InitialFrame(frame, "");
            // BinaryInput termination keeps the sequence in this state until the input arrives; no
            // timeout is set here.
            frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
            frame.TriggerSetting.CommentForSpaceKey.SText =
                    "Check your setting: \n" +
                    "1.Change your wiring.\n" +
                    "2.change your tap changer setting(Raise|Lower)";

            frame.FragMain.Ia1AmplitudeDoub = 0;
            frame.FragMain.Ia1PhaseDoub = 0;
            frame.FragMain.Ia1FrequencyDoub = 0;
            frame.TriggerSetting.Logic = TriggerLogics.NoLogic;
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            // Only condition 0 is set, whereas the winding resistance states also set condition 1.
            frame.TriggerSetting.Conditions[0] = TriggerConditions._X;
            frame.DisableGetActual = false;
            frame.DisableErrorOther = true;
        }
        /// <summary>
        /// Adds two vector check states that each apply Vtest on V12 at 0° for StateTime; the
        /// second can also set a relay value from the primary connection count.
        /// </summary>
        private void InsertVectorCheck()
        {
            // This entry method has no selected-row guard and adds no tap-change step.
            TTR_Command_EasyMode();
            #region Frame1
            _Frame f1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(f1);
            InitialFrame(f1, "Vector Check");
            f1.HaveUserHeader = true;
            f1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            f1.FragMain.AnalogeOutputMode = AnalogOutputModes.ThreeVoltageAmplifireOneVoltageAmlifire;
            f1.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.VectorGroupCheck.Vtest.Value;
            f1.FragMain.V12_Phase.Value = 0;
            f1.FragMain.UpdateRowVisiblity();
            // The vector check, TRVG and MB states follow UpdateRowVisiblity with UpdateValue. The
            // winding resistance and UK test states call only UpdateRowVisiblity, and the UK
            // saturation state calls neither.
            f1.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.FragmentValueChange);
            f1.TriggerSetting.Logic = TriggerLogics.NoLogic;
            f1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            f1.TriggerSetting.Conditions[0] = TriggerConditions._X;
            f1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.VectorGroupCheck.StateTime.Value;



            #endregion
            #region Frame2
            _Frame f2 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(f2);
            InitialFrame(f2, "Vector Check");
            f2.HaveUserHeader = true;
            f2.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            f2.FragMain.AnalogeOutputMode = AnalogOutputModes.ThreeVoltageAmplifireOneVoltageAmlifire;
            f2.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.VectorGroupCheck.Vtest.Value;
            f2.FragMain.V12_Phase.Value = 0;
            f2.FragMain.UpdateRowVisiblity();
            f2.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.FragmentValueChange);
            f2.TriggerSetting.Logic = TriggerLogics.NoLogic;
            f2.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            f2.TriggerSetting.Conditions[0] = TriggerConditions._X;
            f2.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.VectorGroupCheck.StateTime.Value;


            // DisableRelay becomes 6 for a connection count of 4 and 2 for a count of 3; any other
            // count leaves it unassigned, as in the first state.
            if (TestTemplate.TransTest.VectorGroupCheck.PriNumberConnction.Value == 4)
            {
                f2.DisableRelay = 6;
            }
            else if (TestTemplate.TransTest.VectorGroupCheck.PriNumberConnction.Value == 3)
            {
                f2.DisableRelay = 2;
            }

            #endregion

        }
        /// <summary>
        /// Entry for the TRVG states of the current selected row; TTR_Command_EasyMode runs even
        /// when the guard fails and no states are added.
        /// </summary>
        private void InsertTRVG()
        {
            TTR_Command_EasyMode();
            if (SelectedInstrumentRows.Count >= 1 && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows)
            {
                InsertTRVGStates(CurrentRowIndexOfSelectedInstrumentRows);
            }
        }
        /// <summary>
        /// Builds the TRVG states for one selected row: four states for an LN vector group,
        /// otherwise one single-phase state or one V12 state, and then always a tap-change step.
        /// </summary>
        private void InsertTRVGStates(int rowIndex)
        {
            // The selected value is scaled by Step to give the dt_TTR row. For example, a selected
            // value of 4 with Step 2 reads row 8, and the state names show 9 because they add 1.
            int Tap = SelectedInstrumentRows[rowIndex] * TestTemplate.TransTest.Step;
            Content vgc = TestTemplate.TransTest.TTR.dt_TTR.Rows[Tap][colTransTTRDataTable.TransVectorGroup.ToString()] as Content;
            // The LN check comes before SinglePhase, so an LN row takes the four-state path even
            // on a single-phase object.
            if (vgc.ToString() == "LN")
            {

                // i runs from 1 to 4, but the else branch names both the third and the fourth
                // state C, so the last two states share the phase label C.
                for (int i = 1; i <= 4; i++)
                {
                    #region Frame
                    _Frame f1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
                    TestNear.AddFrame(f1);

                    string phase = "";
                    if (i == 1)
                    {
                        phase = "A";
                    }

                    else if (i == 2)
                    {
                        phase = "B";
                    }

                    else
                    {
                        phase = "C";
                    }
                    InitialFrame(f1, "State " + phase + "  TapNo:" + (Tap + 1));
                    f1.HaveUserHeader = true;
                    f1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                    f1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.TTR.StateTime.Value;
                    f1.FragMain.AnalogeOutputMode = AnalogOutputModes.ThreeVoltageAmplifireOneVoltageAmlifire;
                    f1.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.TTR.VTestLL.Value;
                    f1.FragMain.V12_Phase.Value = 0;
                    f1.FragMain.UpdateRowVisiblity();
                    f1.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.FragmentValueChange);
                    f1.TriggerSetting.Logic = TriggerLogics.NoLogic;
                    f1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                    f1.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    // The vector-group key joins VecGS1, VecGS2 and the description of either the
                    // even or the odd connection number; it does not depend on i, so each pass
                    // gets the same matrix.
                    string vg =
                        TestTemplate.TransTest.TestObject.VecGS1.ToString() +
                        TestTemplate.TransTest.TestObject.VecGS2.ToString() +
                        (TestTemplate.TransTest.TestObject.IsEven ? TestTemplate.TransTest.TestObject.ConNomEven.GetDescription() : TestTemplate.TransTest.TestObject.ConNomOdd.GetDescription());
                    Matrix vs = new Matrix(3, 3);
                    vs = MatrixTTR_AnalogOutput_W1_SinglePhase(vg);
                    if (i == 1)
                    {
                        // Row i-1 of the matrix gives the relay value: the absolute values of its
                        // three entries are weighted 1, 2 and 4 and subtracted from 7. Example: a
                        // row of 1, 0, -1 gives 1 + 0 + 4 = 5, so DisableRelay is 2, and a row of
                        // zeros gives 7. Each entry is parsed from its ToString text, so an entry
                        // whose text is not an integer makes int.Parse throw.
                        int R1_4 = 7 - (Math.Abs(int.Parse(vs[0, 0].ToString())) +
                                   Math.Abs(int.Parse(vs[0, 1].ToString()) * 2) +
                                   Math.Abs(int.Parse(vs[0, 2].ToString()) * 4));
                        f1.DisableRelay = R1_4;
                    }
                    else if (i == 2)
                    {
                        int R1_4 = 7 - (Math.Abs(int.Parse(vs[1, 0].ToString())) +
                                   Math.Abs(int.Parse(vs[1, 1].ToString()) * 2) +
                                   Math.Abs(int.Parse(vs[1, 2].ToString()) * 4));
                        f1.DisableRelay = R1_4;
                    }
                    else if (i == 3)
                    {
                        int R1_4 = 7 - (Math.Abs(int.Parse(vs[2, 0].ToString())) +
                                   Math.Abs(int.Parse(vs[2, 1].ToString()) * 2) +
                                   Math.Abs(int.Parse(vs[2, 2].ToString()) * 4));
                        f1.DisableRelay = R1_4;
                    }
                    else
                    {
                        // The fourth state sets DisableRelay to 0 instead of reading a matrix row.
                        int t = 0;
                        f1.DisableRelay = t; ;
                    }
                    #endregion
                }
            }
            else if (TestTemplate.TransTest.TestObject.SinglePhase)
            {
                #region Frame
                // Single-phase objects get one state on Va1 in ThreeVoltageAmplifire mode at
                // VTestLL and 0°, instead of the V12 output used on the other paths.
                _Frame f1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
                TestNear.AddFrame(f1);
                InitialFrame(f1, "state " + (Tap + 1));
                f1.HaveUserHeader = true;
                f1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                f1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.TTR.StateTime.Value;
                f1.FragMain.AnalogeOutputMode = AnalogOutputModes.ThreeVoltageAmplifire;
                f1.FragMain.Va1_Amplitude.Value = TestTemplate.TransTest.TTR.VTestLL.Value;
                f1.FragMain.Va1_Phase.Value = 0;

                f1.FragMain.UpdateRowVisiblity();
                f1.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.FragmentValueChange);
                f1.TriggerSetting.Logic = TriggerLogics.NoLogic;
                f1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                f1.TriggerSetting.Conditions[0] = TriggerConditions._X;
                #endregion
            }
            else
            {
                #region Frame
                // All other objects get one V12 state at VTestLL and 0° that ends after StateTime.
                _Frame f1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
                TestNear.AddFrame(f1);
                InitialFrame(f1, "state " + (Tap + 1));
                f1.HaveUserHeader = true;
                f1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                f1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.TTR.StateTime.Value;
                f1.FragMain.AnalogeOutputMode = AnalogOutputModes.ThreeVoltageAmplifireOneVoltageAmlifire;
                f1.FragMain.V12_Amplitude.Value = TestTemplate.TransTest.TTR.VTestLL.Value;
                f1.FragMain.V12_Phase.Value = 0;
                f1.FragMain.UpdateRowVisiblity();
                f1.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.FragmentValueChange);
                f1.TriggerSetting.Logic = TriggerLogics.NoLogic;
                f1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                f1.TriggerSetting.Conditions[0] = TriggerConditions._X;
                #endregion
            }
            // The next-tap value comes from the same dt_TTR row Tap. This call runs on every path
            // and passes false as its second flag, where winding resistance passes true.
            InsertTapChanger(rowIndex, (TransNextTap)TestTemplate.TransTest.TTR.dt_TTR.Rows[Tap][colTransTTRDataTable.colNextTap.ToString()], true, false, true);
        }
        /// <summary>
        /// Entry for the MB states; as in InsertTRVG, MB_Command_EasyMode runs before the guard.
        /// </summary>
        private void InsertMB()
        {
            MB_Command_EasyMode();
            if (SelectedInstrumentRows.Count >= 1 && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows)
            {
                InsertMBStates(CurrentRowIndexOfSelectedInstrumentRows);
            }
        }

        /// <summary>
        /// Adds nine states, three per phase. Each drives one of Va1, Va2 or Va3 at Vtest and
        /// nominal frequency while the other two stay at zero, with a relay value chosen per state
        /// from a fixed table.
        /// </summary>
        private void InsertMBStates(int rowIndex)
        {
            int N = 0;

            // N is fixed at 3, so the inner loop always yields three states per phase.
            N = 3;


            for (int j = 1; j <= 3; j++)
            {

                for (int i = 1; i <= N; i++)
                {
                    #region Frame
                    _Frame f1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
                    TestNear.AddFrame(f1);
                    string phase = "";
                    if (j == 1)
                    {
                        phase = "A";
                    }

                    else if (j == 2)
                    {
                        phase = "B";
                    }

                    else
                    {
                        phase = "C";
                    }
                    // Names run State A1, A2, A3, then B1 through C3: the phase letter comes from
                    // j and the number from i.
                    InitialFrame(f1, "State " + phase + i);
                    f1.HaveUserHeader = true;
                    f1.ChangeType(FrameType.Normal);
                    // j picks the live channel: only Va1 carries Vtest when j is 1, only Va2 when
                    // j is 2, and only Va3 when j is 3.
                    f1.FragMain.Va1AmplitudeDoub = j == 1 ? TestTemplate.TransTest.MagneticBalance.Vtest.Value : 0;
                    f1.FragMain.Va1PhaseDoub = 0;
                    // Every channel gets the device's nominal frequency from XRioData, even when
                    // its amplitude is 0.
                    f1.FragMain.Va1FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
                    f1.FragMain.Va2AmplitudeDoub = j == 2 ? TestTemplate.TransTest.MagneticBalance.Vtest.Value : 0;
                    f1.FragMain.Va2PhaseDoub = 0;
                    f1.FragMain.Va2FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
                    f1.FragMain.Va3AmplitudeDoub = j == 3 ? TestTemplate.TransTest.MagneticBalance.Vtest.Value : 0;
                    f1.FragMain.Va3PhaseDoub = 0;
                    f1.FragMain.Va3FrequencyDoub = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
                    f1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                    f1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.MagneticBalance.StateTime.Value;
                    f1.TriggerSetting.Logic = TriggerLogics.NoLogic;
                    f1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                    f1.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    // Each (j, i) pair maps to one DisableRelay value: phase A gets 6, 4, 2, phase
                    // B gets 5, 4, 1 and phase C gets 3, 1, 2. The three if chains are separate,
                    // but only one branch can match for a given state.
                    if (j == 1 && i == 1)
                    {
                        f1.DisableRelay = 6;
                    }
                    else if (j == 1 && i == 2)
                    {
                        f1.DisableRelay = 4;
                    }
                    else if (j == 1 && i == 3)
                    {
                        f1.DisableRelay = 2;
                    }


                    if (j == 2 && i == 1)
                    {
                        f1.DisableRelay = 5;
                    }
                    else if (j == 2 && i == 2)
                    {
                        f1.DisableRelay = 4;
                    }
                    else if (j == 2 && i == 3)
                    {
                        f1.DisableRelay = 1;
                    }

                    if (j == 3 && i == 1)
                    {
                        f1.DisableRelay = 3;
                    }
                    else if (j == 3 && i == 2)
                    {
                        f1.DisableRelay = 1;
                    }
                    else if (j == 3 && i == 3)
                    {
                        f1.DisableRelay = 2;
                    }

                    // Set on every MB state before the rows, values and graph are refreshed for
                    // that state.
                    f1.DisableErrorOvervoltageOfBinary = true;
                    f1.FragMain.UpdateRowVisiblity();
                    f1.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.FragmentValueChange);

                    // Runs once per state, so nine times per call.
                    UpdateGraphVisibility();

                    #endregion
                }
            }
            // The next-tap row is SelectedInstrumentRows at
            // CurrentRowIndexOfSelectedInstrumentRows, not scaled by Step as in TRVG and UK; when
            // called from InsertMB this is the same entry as rowIndex.
            InsertTapChanger(rowIndex, (TransNextTap)TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colTransMBDataTable.colNextTap.ToString()], true, false, true);
        }
        /// <summary>
        /// Entry for the UK percent states; unlike in InsertTRVG and InsertMB, UK_Command_EasyMode
        /// runs only when the guard passes.
        /// </summary>
        private void InsertUkPercent()
        {
            if (SelectedInstrumentRows.Count > 0 && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows)
            {
                UK_Command_EasyMode();
                InsertUkPercent(CurrentRowIndexOfSelectedInstrumentRows);
            }
        }

        /// <summary>
        /// Adds a saturation state, then a test state, both at the row's frequency from
        /// dt_Trans_UK, and then the tap-change step.
        /// </summary>
        private void InsertUkPercent(int rowIndex)
        {
            // Same scaling as TRVG: the selected value times Step gives the dt_Trans_UK row read
            // for frequency and next tap.
            int Tap = SelectedInstrumentRows[rowIndex] * TestTemplate.TransTest.Step;


            #region Frame Saturation

            // The saturation state ends after a fixed timeout of 2; its termination type is not
            // set here.
            _Frame fSat = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(fSat);
            fSat.HaveUserHeader = true;
            InitialFrame(fSat, "Saturation State");

            // The saturation state sets both FragMain and FragFinal: amplitude 0 in FragMain and
            // Vtest in FragFinal, at the same phase and frequency.
            fSat.ChangeType(FrameType.Normal);

            if (TestTemplate.TransTest.TestObject.SinglePhase) //Single Phase
            {

                fSat.FragMain.Va1_Amplitude.Value = 0;
                fSat.FragMain.Va1_Phase.Value = 90;
                // The frequency is the Value of this row's colFrequency Content; the same lookup
                // repeats for every channel.
                fSat.FragMain.Va1_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;

                fSat.FragFinal.Va1_Amplitude.Value = TestTemplate.TransTest.UKPercent.Vtest.Value;
                fSat.FragFinal.Va1_Phase.Value = 90;
                fSat.FragFinal.Va1_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;
            }
            else //ThreePhase
            {
                fSat.FragMain.Va1_Amplitude.Value = 0;
                fSat.FragMain.Va1_Phase.Value = 90;
                fSat.FragMain.Va1_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;

                fSat.FragMain.Va2_Amplitude.Value = 0;
                // The phases are 90°, -30° and 210°, each 120° apart (90 − 120 = −30, and −30 −
                // 120 = −150, which equals 210), a balanced three-phase set.
                fSat.FragMain.Va2_Phase.Value = -30;
                fSat.FragMain.Va2_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;

                fSat.FragMain.Va3_Amplitude.Value = 0;
                fSat.FragMain.Va3_Phase.Value = 210;
                fSat.FragMain.Va3_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;

                fSat.FragFinal.Va1_Amplitude.Value = TestTemplate.TransTest.UKPercent.Vtest.Value;
                fSat.FragFinal.Va1_Phase.Value = 90;
                fSat.FragFinal.Va1_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;

                fSat.FragFinal.Va2_Amplitude.Value = TestTemplate.TransTest.UKPercent.Vtest.Value;
                fSat.FragFinal.Va2_Phase.Value = -30;
                fSat.FragFinal.Va2_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;

                fSat.FragFinal.Va3_Amplitude.Value = TestTemplate.TransTest.UKPercent.Vtest.Value;
                fSat.FragFinal.Va3_Phase.Value = 210;
                fSat.FragFinal.Va3_Frequency.Value = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;
            }
            fSat.TriggerSetting.TimeOut.Value = 2;
            #endregion
            _Frame f1 = new _Frame("", this.XRioData, this.HardwareData, this.GlobalSetting);
            TestNear.AddFrame(f1);
            // This state's name uses Tap itself, whereas the TRVG state names show Tap + 1.
            InitialFrame(f1, "State " + Tap);

            f1.HaveUserHeader = true;
            // The test state holds Vtest at the same phases and frequency that the saturation
            // state's FragFinal uses, for StateTime.
            if (TestTemplate.TransTest.TestObject.SinglePhase)
            {
                f1.FragMain.Va1AmplitudeDoub = TestTemplate.TransTest.UKPercent.Vtest.Value;
                f1.FragMain.Va1PhaseDoub = 90;
                f1.FragMain.Va1FrequencyDoub = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;
            }
            else
            {
                f1.FragMain.Va1AmplitudeDoub = TestTemplate.TransTest.UKPercent.Vtest.Value;
                f1.FragMain.Va1PhaseDoub = 90;
                f1.FragMain.Va1FrequencyDoub = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;
                f1.FragMain.Va2AmplitudeDoub = TestTemplate.TransTest.UKPercent.Vtest.Value;
                f1.FragMain.Va2PhaseDoub = -30;
                f1.FragMain.Va2FrequencyDoub = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;
                f1.FragMain.Va3AmplitudeDoub = TestTemplate.TransTest.UKPercent.Vtest.Value;
                f1.FragMain.Va3PhaseDoub = 210;
                f1.FragMain.Va3FrequencyDoub = (TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransUKDataTable.colFrequency.ToString()] as Content).Value;
            }

            // Only UpdateRowVisiblity follows the channel values here; ChangeType comes after it,
            // unlike in the saturation state.
            f1.FragMain.UpdateRowVisiblity();

            f1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            f1.ChangeType(FrameType.Normal);
            f1.TriggerSetting.TimeOut.Value = TestTemplate.TransTest.UKPercent.StateTime.Value;

            // The next-tap value is read from dt_Trans_UK row Tap using the
            // colTransTTRDataTable.colNextTap column name, and the flags are the same as in the
            // TRVG and MB calls.
            InsertTapChanger(rowIndex, (TransNextTap)TestTemplate.TransTest.UKPercent.dt_Trans_UK.Rows[Tap][colTransTTRDataTable.colNextTap.ToString()], true, false, true);
        }
    }
}
