/*
 * Builds two kinds of test from the shared TestTemplate: a resistance test and an RTD test. Each
 * entry method runs in the same order. It first clears the existing frames and measurement tables.
 * Unless the template's DontChangeHardwareSettings flag is set, it then resets HardwareData and
 * wires one analog output and one binary input. Next it styles the signal-view diagrams and
 * curves, and appends a single timed DC state frame through a private helper. Last, it refreshes
 * limits, loads FinalTestInfo with the updated frame collections, updates graph visibility and
 * raises OnControllerChanged with a test-specific change type. Both tests share the HardwareData,
 * SignalViewData, XRioData device limits and the inherited graph field.
 */
using System;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using LorroVan.General;
using System.Drawing;
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Method

        #region EntryFunction
        /// <summary>
        /// Rebuilds the controller for a resistance test. Hardware setup, diagram styling and the
        /// cable-resistance frame happen only when ResistanceTestType is Home. For any other type,
        /// the method clears the existing content and then runs only the common closing steps, so
        /// no frame is added.
        /// </summary>
        public void InsertResistanceTest()
        {
            //Validation
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            if (TestTemplate.ResistanceTest.ResistanceTestType == ResistanceTestTypes.Home)
            {
                // With DontChangeHardwareSettings set, the user's current HardwareData stays
                // untouched. The diagram and frame setup below still runs.
                if (!TestTemplate.ResistanceTest.Resistance.DontChangeHardwareSettings)
                {
                    // The reset runs first so that every setting not assigned below falls back to
                    // its default, including the binary contacts that BinaryType leaves alone.
                    this.HardwareData.ResetToDefault();
                    // Maps the template's wiring to the matching current-output mode and records
                    // the per-channel current limit in the XRio device limits. For example, wiring
                    // _1_3x64A_200VA sets IMax to 64, and _4_1x128A_400VA sets 128. An unlisted
                    // wiring keeps the output type and IMax left by ResetToDefault.
                    switch (TestTemplate.ResistanceTest.Resistance.Wiring)
                    {
                        case QuareLia.Wiring._0_6x32A_100VA:
                            this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes._0_6x32A_100VA;
                            XRioData.XRio.Rio.Device.Limits.IMax = 32;
                            break;
                        case QuareLia.Wiring._1_3x64A_200VA:
                            this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes._1_3x64A_200VA;
                            XRioData.XRio.Rio.Device.Limits.IMax = 64;
                            break;
                        case QuareLia.Wiring._2_2x32A_200VA:
                            this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes._2_2x32A_200VA;
                            XRioData.XRio.Rio.Device.Limits.IMax = 32;
                            break;
                        case QuareLia.Wiring._3_1x32A_400VA:
                            this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes._3_1x32A_400VA;
                            XRioData.XRio.Rio.Device.Limits.IMax = 32;
                            break;
                        case QuareLia.Wiring._4_1x128A_400VA:
                            this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes._4_1x128A_400VA;
                            XRioData.XRio.Rio.Device.Limits.IMax = 128;
                            break;
                        default:
                            break;
                    }
                    //Analog Output
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.I01;
                    // Channel 0 drives output I01, which InsetResistanceCable later feeds with the
                    // test current through Ia1. Its label comes from the enum description.
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.I01.GetDescription();
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;


                    //Binary Input 

                    switch (TestTemplate.ResistanceTest.Resistance.BinTarget)
                    {
                        case BinTarget.IN01:
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Binary;
                            // BinaryType receives the same contact index, so the contact type and
                            // threshold are applied to the slot just assigned.
                            BinaryType(0);
                            break;
                        case BinTarget.IN02:
                            this.HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Binary;
                            BinaryType(1);
                            break;
                        case BinTarget.IN03:
                            this.HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[2].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Binary;
                            BinaryType(2);
                            break;
                        case BinTarget.IN04:
                            this.HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[3].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.Binary;
                            BinaryType(3);
                            break;
                        case BinTarget.IN05:
                            this.HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Binary;
                            BinaryType(4);
                            break;
                        case BinTarget.IN06:
                            this.HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[5].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.Binary;
                            BinaryType(5);
                            break;
                        case BinTarget.IN07:
                            this.HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[6].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.Binary;
                            BinaryType(6);
                            break;
                        case BinTarget.IN08:
                            this.HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.TestResult;
                            this.HardwareData.BinaryInputConfig.ContactDataList[7].Label = BinaryInputContactTargets.TestResult.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.Binary;
                            BinaryType(7);
                            break;
                        case BinTarget.AUX01:
                            // The auxiliary contact does not go through BinaryType. It is always
                            // set to Type5 here, and no Threshold is assigned, so the threshold
                            // keeps whatever value the reset left.
                            this.HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.AuxDetect1;
                            this.HardwareData.BinaryInputConfig.ContactDataList[9].Label = BinaryInputContactTargets.AuxDetect1.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Type5;
                            this.HardwareData.BinaryInputConfig.ContactDataList[9].ShowResult = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[9].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Binary;
                            break;
                        default:
                            break;
                    }
                    // Turns on actual-value display. The analog channel table is then pushed to
                    // the hardware mapping after all channel targets above are set.
                    this.HardwareData.ShowActualValue = true;
                    this.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                }
                // Called after the hardware block, so any channel and ShowActualValue changes made
                // above are already in place. It also runs when DontChangeHardwareSettings skipped
                // that block.
                UpdateShowActualSignalsInDiagrams();
                ValidationSignalViewData();
                // graph is an inherited field reused for each lookup. Every diagram is
                // null-checked before it is changed, so a missing entry is skipped.
                graph = this.SignalViewData.ZedgraphData[SignalViewDiagrams.VoltageAnalogAndCurrentAnalog];
                if (graph != null)
                {
                    graph.Visibility = true;
                }
                graph = this.SignalViewData.ZedgraphData[SignalViewDiagrams.ResistanceValue];
                if (graph != null)
                {
                    graph.Visibility = true;
                }
                graph = this.SignalViewData.ZedgraphData[SignalViewDiagrams.ResistanceInValueAssessment];
                if (graph != null)
                {
                    graph.Visibility = true;
                    graph.CurveList[0].symbolType = ZedGraph.SymbolType.None;
                    graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    graph.CurveList[0].LineWidth = 2;
                    graph.CurveList[0].color = System.Drawing.Color.Green;
                }
                //Application
                this.SignalViewData.LineItemAnalogActualValue[6].symbolType = ZedGraph.SymbolType.None;
                this.SignalViewData.LineItemAnalogActualValue[6].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                this.SignalViewData.LineItemAnalogActualValue[6].LineWidth = 2;
                this.SignalViewData.LineItemAnalogActualValue[6].color = System.Drawing.Color.Green;
                this.SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;

                // Sets up operation slot 0 as an advanced operation whose first two signals use
                // coefficient 1 and an empty unit coefficient. NumberOfOperation is zeroed, and
                // current correction and state highlighting are turned off.
                this.SignalViewData.NumberOfOperation = 0;
                this.SignalViewData.OperationList[0].CurrentCorrection = false;
                this.SignalViewData.HighlightCurrentState = false;
                this.SignalViewData.ShowOperation = false;
                SignalViewData.OperationList[0].AdvancedOperation = true;
                SignalViewData.OperationList[0].Signals[0].AdvancedSignal = true;
                SignalViewData.OperationList[0].Signals[1].AdvancedSignal = true;
                SignalViewData.OperationList[0].Signals[0].UnitCoef = "";
                SignalViewData.OperationList[0].Signals[1].UnitCoef = "";
                SignalViewData.OperationList[0].Signals[0].Coef = 1;
                SignalViewData.OperationList[0].Signals[1].Coef = 1;
                // RMS display is on. The number of periods comes from the template's RMS averaging
                // value, cast to int, so a fractional value such as 3.7 becomes 3.
                this.SignalViewData.AutoAddTime = 0;
                this.SignalViewData.RMS = true;
                this.SignalViewData.NumberOfPeriod = (int)TestTemplate.ResistanceTest.TestObject.AveragingRMS.Value;
                // The frame is added last, after the diagrams are prepared, and only in the Home
                // branch.
                this.InsetResistanceCable();
            }
            // The closing steps run for every test type. FinalTestInfo.Load comes after the frame
            // is added, so it receives the updated TestNear and fragment collections.
            SetMinMAxOfContet();
            this.FinalTestInfo.Load(
                                this.TestNear,
                                this.FragNew,
                                this.FragDelta,
                                this.FragFinal,
                                this.Type,
                                this.Communication.AMTData,
                                this.TesterSampleRate,
                                this.TurnOffRelayForWinding
                                );
            UpdateGraphVisibility();
            // Notifies listeners that the resistance test was inserted, after all setup is
            // complete.
            OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InsertResistanceTest });
        }
        /// <summary>
        /// Appends one timed DC current state titled "Cable Resistance" to TestNear and attaches an
        /// averaged resistance assessment to it. MeasurmentTab is set to 3 at the end.
        /// </summary>
        private void InsetResistanceCable()
        {
            _Frame Frame1 = new _Frame("", this.XRioData, this.HardwareData,this.GlobalSetting);

            // The frame is added to TestNear before InitialFrame names and initialises it.
            this.TestNear.AddFrame(Frame1);
            InitialFrame(Frame1, "Cable Resistance");
            Frame1.HaveUserHeader = true;

            // The state ends on timeout after StateTime. Its trigger uses And logic with zero
            // minimum time, and its first condition is IsNotTimeout.
            Frame1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            Frame1.TriggerSetting.TimeOut.Value = TestTemplate.ResistanceTest.Resistance.StateTime.Value;
            // Drives Ia1 at the template's ITest amplitude with phase 0 and frequency 0, which is
            // a DC current. UpdateRowVisiblity refreshes the fragment rows after the values
            // change.
            Frame1.FragMain.Ia1AmplitudeDoub = TestTemplate.ResistanceTest.Resistance.ITest.Value;
            Frame1.FragMain.Ia1PhaseDoub = 0;
            Frame1.FragMain.Ia1FrequencyDoub = 0;
            Frame1.FragMain.UpdateRowVisiblity();
            Frame1.TriggerSetting.Logic = TriggerLogics.And;
            Frame1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            Frame1.TriggerSetting.Conditions[0] = TriggerConditions.IsNotTimeout;

            // The assessment judges the average of the resistance signal against ResistanceNom,
            // within the minus and plus deviations taken from the test object.
            ValueAssessmentData vad = new ValueAssessmentData(this.XRioData, this.GlobalSetting, this.HardwareData) { Name = "C.Resistance" };
            vad.Signal = PowerTypes.ResistancePower.GetDescription();
            vad.SignalType = AssessmentSignalType.Avg.GetDescription();
            // The assessment time is 80 percent of the state time. For example, a 5 s state is
            // assessed at 4 s.
            vad.Time.Value = TestTemplate.ResistanceTest.Resistance.StateTime.Value * 0.8;
            vad.Nom.Value = TestTemplate.ResistanceTest.TestObject.ResistanceNom.Value;
            vad.DevMinus.Value = TestTemplate.ResistanceTest.TestObject.ResistanceDevMiun.Value;
            vad.DevPlus.Value = TestTemplate.ResistanceTest.TestObject.ResistanceDevpluse.Value;
            AddValueAssessmentItem(vad);
            MeasurmentTab = 3;
        }

        /// <summary>
        /// Set Thershold for BinaryType
        /// </summary>
        /// <param name="count"></param>
        private void BinaryType(int count)
        {
            switch (TestTemplate.ResistanceTest.Resistance.BinType)
            {
                case BinTypes.Type1:
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].Type = BinaryInputContactTypes.DryIsClosed;
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].ShowResult = false;
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].Threshold = 188;
                    break;
                case BinTypes.Type4:
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].Type = BinaryInputContactTypes.Type4;
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].ShowResult = false;
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].Threshold = 30;
                    break;
                case BinTypes.Type5:
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].Type = BinaryInputContactTypes.Type5;
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].ShowResult = false;
                    this.HardwareData.BinaryInputConfig.ContactDataList[count].Threshold = 4.5;
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region RTD

        /// <summary>
        /// Rebuilds the controller for an RTD test. Unlike the resistance entry, there is no
        /// test-type gate, so the diagrams and the RTD state frame are always set up.
        /// </summary>
        public void InsertRTDTest()
        {
            //Valdation
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            if (!TestTemplate.RTDTest.RTD.DontChangeHardwareSettings)
            {
                this.HardwareData.ResetToDefault();
                #region Setup
                // The relay output type decides the source. Voltage uses the 300 V mode on V01
                // with VMax 300. Any other output uses the 6x32 A current mode on I01 with IMax
                // 32. In both cases the channel's actual value is hidden.
                if (TestTemplate.RTDTest.TestObject.RelayOutputType == RTDOutput.Voltage)
                {
                    this.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Type300V;
                    XRioData.XRio.Rio.Device.Limits.VMax = 300;
                    this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.V01;
                    this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.V01.GetDescription();
                    this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = false;
                }
                else
                {
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes._0_6x32A_100VA;
                    XRioData.XRio.Rio.Device.Limits.IMax = 32;
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.I01;
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.I01.GetDescription();
                    this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;
                }
                // Binary contact 0 is always the TestResult input for the RTD test.
                HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.TestResult;
                HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.TestResult.GetDescription();
                HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Binary;
                // The contact threshold is chosen from Value_Cell_01, the same value
                // InsertRTDState drives as the output amplitude. Up to 4.5 gives Type5 at 4.5.
                // Above 4.5 and up to 30 gives Type4 at 30. Anything higher gives DryIsClosed at
                // 188. For example, 12 falls in the middle band and selects Type4 with threshold
                // 30.
                if (TestTemplate.RTDTest.RTD.Value_Cell_01.Value <= 4.5)
                {
                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Type5;
                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                    HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                }
                else if (TestTemplate.RTDTest.RTD.Value_Cell_01.Value > 4.5 && TestTemplate.RTDTest.RTD.Value_Cell_01.Value <= 30)
                {

                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Type4;
                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                    HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                }
                else
                {
                    HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.DryIsClosed;
                    HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                    HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;
                }

                #endregion
                this.HardwareData.ShowActualValue = true;
                this.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
            }

            // Runs after the optional hardware block, so any changes made there are in place, and
            // also runs when that block was skipped.
            UpdateShowActualSignalsInDiagrams();
            ValidationSignalViewData();
            // In addition to the resistance diagrams, the analog current diagram is shown. Each
            // lookup is null-checked before it is changed.
            graph = this.SignalViewData.ZedgraphData[SignalViewDiagrams.VoltageAnalogAndCurrentAnalog];
            if (graph != null)
            {
                graph.Visibility = true;
            }
            graph = this.SignalViewData.ZedgraphData[SignalViewDiagrams.Current_Analog];
            if (graph != null)
            {
                graph.Visibility = true;
            }
            // The resistance-value diagram's first curve is drawn as a solid green line, 2 wide,
            // with no symbols.
            graph = this.SignalViewData.ZedgraphData[SignalViewDiagrams.ResistanceValue];
            if (graph != null)
            {
                graph.Visibility = true;
                graph.CurveList[0].symbolType = ZedGraph.SymbolType.None;
                graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                graph.CurveList[0].LineWidth = 2;
                graph.CurveList[0].color = System.Drawing.Color.Green;
            }
            //Application
            this.SignalViewData.LineItemAnalogActualValue[6].symbolType = ZedGraph.SymbolType.None;
            this.SignalViewData.LineItemAnalogActualValue[6].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.SignalViewData.LineItemAnalogActualValue[6].LineWidth = 2;
            this.SignalViewData.LineItemAnalogActualValue[6].color = System.Drawing.Color.Green;
            this.SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;

            this.SignalViewData.LineItemAnalogActualValue[0].symbolType = ZedGraph.SymbolType.None;
            this.SignalViewData.LineItemAnalogActualValue[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.SignalViewData.LineItemAnalogActualValue[0].LineWidth = 2;
            this.SignalViewData.LineItemAnalogActualValue[0].color = System.Drawing.Color.Green;
            this.SignalViewData.LineItemAnalogActualValue[0].LineVisibility = true;

            this.SignalViewData.HighlightCurrentState = false;
            this.SignalViewData.ShowOperation = false;
            this.SignalViewData.AutoAddTime = 0;
            this.SignalViewData.RMS = true;
            this.SignalViewData.OperationList[0].CurrentCorrection = false;
            // Short states use more RMS periods. A StateTime of 1 or less uses 5 periods, and
            // anything longer uses 1.
            if (TestTemplate.RTDTest.RTD.StateTime.Value <= 1)
            {
                this.SignalViewData.NumberOfPeriod = 5;
            }
            else
            {
                this.SignalViewData.NumberOfPeriod = 1;
            }
            // The state frame is appended before SetMinMAxOfContet and FinalTestInfo.Load, so both
            // see the new frame.
            this.InsertRTDState();
            SetMinMAxOfContet();
            this.FinalTestInfo.Load(
                                this.TestNear,
                                this.FragNew,
                                this.FragDelta,
                                this.FragFinal,
                                this.Type,
                                this.Communication.AMTData,
                                this.TesterSampleRate,
                                this.TurnOffRelayForWinding
                                );
            UpdateGraphVisibility();
            // Notifies listeners that the RTD test was inserted.
            OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InsertRTDTest });
        }

        /// <summary>
        /// Appends one timed DC state to TestNear, titled "Cable Resistance" like the resistance
        /// frame. It drives Value_Cell_01 on Va1 or Ia1, depending on the relay output type chosen
        /// in InsertRTDTest. No value assessment is added and MeasurmentTab is not changed.
        /// </summary>
        private void InsertRTDState()
        {
            _Frame Frame1 = new _Frame("", this.XRioData, this.HardwareData,this.GlobalSetting);

            this.TestNear.AddFrame(Frame1);
            InitialFrame(Frame1, "Cable Resistance");
            Frame1.HaveUserHeader = true;

            Frame1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            Frame1.TriggerSetting.TimeOut.Value = TestTemplate.RTDTest.RTD.StateTime.Value;
            // This branch must match the output channel configured in InsertRTDTest. Otherwise the
            // amplitude lands on a fragment whose channel was not mapped.
            if (TestTemplate.RTDTest.TestObject.RelayOutputType == RTDOutput.Voltage)
            {
                Frame1.FragMain.Va1AmplitudeDoub = TestTemplate.RTDTest.RTD.Value_Cell_01.Value;
                Frame1.FragMain.Va1PhaseDoub = 0;
                Frame1.FragMain.Va1FrequencyDoub = 0;
                Frame1.FragMain.UpdateRowVisiblity();
            }
            else
            {

                Frame1.FragMain.Ia1AmplitudeDoub = TestTemplate.RTDTest.RTD.Value_Cell_01.Value;
                Frame1.FragMain.Ia1PhaseDoub = 0;
                Frame1.FragMain.Ia1FrequencyDoub = 0;
                Frame1.FragMain.UpdateRowVisiblity();
            }
            
            // The trigger uses the same settings as the resistance state: And logic, zero minimum
            // time, and IsNotTimeout as the first condition.
            Frame1.TriggerSetting.Logic = TriggerLogics.And;
            Frame1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            Frame1.TriggerSetting.Conditions[0] = TriggerConditions.IsNotTimeout;
        }
        #endregion

        #endregion
    }
}
