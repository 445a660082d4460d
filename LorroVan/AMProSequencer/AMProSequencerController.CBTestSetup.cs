/*
 * Builds a circuit-breaker test in the sequencer controller from the settings in
 * TestTemplate.CBtest. InsertCBTest clears earlier frames and fills in debounce and deglitch times
 * that are zero. It then branches on CBTestType into timing, contact-resistance or minimum-voltage
 * setup. Each branch rewrites the HardwareData channel assignments unless its own
 * DontChangeHardwareSettings flag is set, then validates SignalViewData, styles its diagrams and
 * only then calls the insert method for that test type. After the switch, shared steps load
 * FinalTestInfo, run the ramp calculation for rising minimum-voltage tests, refresh graph
 * visibility and raise a controller-changed event.
 */
using System;
using LorroVan.General;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using ZedGraph;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : LorroVan.Master.MasterController
    {
        /// <summary>
        /// Sets up hardware, signal view and test frames for the circuit-breaker test type chosen
        /// in the template. Every path that reaches the end returns true, so the result carries no
        /// success information. A CBTestType without a case here skips all type-specific setup and
        /// goes straight to the shared steps after the switch.
        /// </summary>
        public bool InsertCBTest()
        {

            // Runs first so the new test starts from empty frame and measurement tables rather
            // than adding to the ones left by an earlier test.
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            // A debounce time the user has set to a nonzero value is kept; only a zero is replaced
            // with the default 0.003.
            if (XRioData.XRio.Rio.Device.Misc.DebounceTime == 0)
                XRioData.XRio.Rio.Device.Misc.DebounceTime = 0.003;
            // The deglitch time follows the same rule: a nonzero value is kept, and a zero becomes
            // 0.0004.
            if (XRioData.XRio.Rio.Device.Misc.DeglitchTime == 0)
                XRioData.XRio.Rio.Device.Misc.DeglitchTime = 0.0004;
            // Each case below handles one test type. Any type not listed leaves hardware and
            // diagrams unchanged but still reaches the shared steps after the switch.
            switch (TestTemplate.CBtest.CBTestType)
            {
                // The timing test sets both debounce and deglitch to zero, which overrides any
                // defaults filled in just above.
                case QuareLia.CBTestTypes.TimeTest:
                    XRioData.XRio.Rio.Device.Misc.DebounceTime = 0;
                    XRioData.XRio.Rio.Device.Misc.DeglitchTime = 0;
                    #region timing



                    // value and IsDC describe the supply passed to InsertTimeTestCB_Coil at the
                    // end of this case. They are computed before the hardware check, so they are
                    // set even when the hardware settings are left unchanged.
                    bool IsDC = true;
                    double value = 0;
                    // With the circuit-breaker supply, the level and the AC/DC choice come from
                    // the test object. Otherwise they come from the timing test's external power
                    // settings.
                    if (TestTemplate.CBtest.TimingTest.PowerSupply == QuareLia.CBTimingPowerSupply.CircuitbreakerPowersupply)
                    {
                        value = TestTemplate.CBtest.TestObject.VoltageValue;
                        IsDC = TestTemplate.CBtest.TestObject.IsDC;
                    }
                    else
                    {
                        value = TestTemplate.CBtest.TimingTest.ExternalPower;
                        // The DC flag is the inverse of ExternalAC. For example, an external AC
                        // supply (ExternalAC true) gives IsDC false.
                        IsDC = TestTemplate.CBtest.TimingTest.ExternalAC==false;
                    }

                    // The frequency always comes from the test object, whichever supply was
                    // chosen.
                    double freq = TestTemplate.CBtest.TestObject.Freq;

                    // If this flag is set, the existing HardwareData is kept as it is. The diagram
                    // and operation setup after the block still runs.
                    if (!TestTemplate.CBtest.TimingTest.DontChangeHardwareSettings)
                    {
                        // Resets everything to defaults before the indexed channels are assigned,
                        // so any channel not written below keeps its default rather than a value
                        // left by an earlier test.
                        HardwareData.ResetToDefault();
                        // Analog output -----------------------------------------
                        if (TestTemplate.CBtest.TimingTest.PowerSupply == QuareLia.CBTimingPowerSupply.CircuitbreakerPowersupply)
                        {
                            // Both supplies set VMax to 300. If PowerSupply matches none of the
                            // three branches, the output type and VMax are not touched here.
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.CB_W_Volt;
                            XRioData.XRio.Rio.Device.Limits.VMax = 300;
                        }
                        else if (TestTemplate.CBtest.TimingTest.PowerSupply == QuareLia.CBTimingPowerSupply.External && !TestTemplate.CBtest.TestObject.EasyMode)
                        {
                            // The external branch is split on EasyMode. Both halves currently set
                            // the same output type and limit.
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.VoltageOutput;
                            XRioData.XRio.Rio.Device.Limits.VMax = 300;
                        }
                        else if (TestTemplate.CBtest.TimingTest.PowerSupply == QuareLia.CBTimingPowerSupply.External && TestTemplate.CBtest.TestObject.EasyMode)
                        {
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.VoltageOutput;
                            XRioData.XRio.Rio.Device.Limits.VMax = 300;
                        }

                        // Analog voltage channel 0 is the only one targeted and shown as an actual
                        // value.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Voltage;
                        // The label is taken from the target's description, so it follows the enum
                        // value rather than a fixed string.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = ((AnalogOutputV)HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target).GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                        HardwareData.ShowActualValue = true;

                        // Phases L1, L2 and L3 are placed on binary inputs 0, 2 and 4. The odd
                        // inputs between them are not assigned. The signal view rows set further
                        // down use these same indices.
                        HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.L1;
                        HardwareData.BinaryInputConfig.ContactDataList[0].Label = "L1";
                        HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.L2;
                        HardwareData.BinaryInputConfig.ContactDataList[2].Label = "L2";
                        HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.L3;
                        HardwareData.BinaryInputConfig.ContactDataList[4].Label = "L3";
                        // Only the State binary type switches the three phase inputs to edge
                        // detection with a threshold of 50 and shows their results. Any other type
                        // leaves those properties at their reset defaults.
                        if (TestTemplate.CBtest.TimingTest.CB_Binout_BinType == QuareLia.InprogressBinaryType.State)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Edge;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = true;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 50;

                            HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                            HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Edge;
                            HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = true;
                            HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 50;

                            HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                            HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Edge;
                            HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = true;
                            HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 50;
                        }

                        // Inputs 6 and 7 carry the auxiliary close and open contacts for every
                        // power supply choice.
                        HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.AuxC;
                        HardwareData.BinaryInputConfig.ContactDataList[6].Label = "AUX Close";
                        HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Edge;
                        HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = true;
                        // The threshold is the negated test-object value. For example, a
                        // VoltageValueThreshold of 30 gives -30 here and on input 7.
                        HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = -TestTemplate.CBtest.TestObject.VoltageValueThreshold;
                        HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.OpenClose;

                        HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.AuxO;
                        HardwareData.BinaryInputConfig.ContactDataList[7].Label = "AUX Open";
                        HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Edge;
                        HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = true;
                        HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = -TestTemplate.CBtest.TestObject.VoltageValueThreshold;
                        HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.OpenClose;

                        // Input 9 is assigned to the coil current only with the circuit-breaker
                        // supply. The same condition further down shows the LB_Current diagram and
                        // sets the scaling for row 9.
                        if (TestTemplate.CBtest.TimingTest.PowerSupply == QuareLia.CBTimingPowerSupply.CircuitbreakerPowersupply)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.I;

                            HardwareData.BinaryInputConfig.ContactDataList[9].Label = "Coil Current";
                            HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                        }
                        // In EasyMode, VC+ and VO+ always go on outputs 0 and 1 whatever
                        // CB_Binout_BinMode says. The mode is still copied into the extra settings
                        // below.
                        if (TestTemplate.CBtest.TestObject.EasyMode == true)
                        {
                            HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.VcPlus;
                            HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "VC+";
                            HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.VoPlus;
                            HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "VO+";
                        }
                        else
                        {
                            // Each mode places VC+ and VO+ on a different pair of outputs.
                            // Series uses all four outputs, with two close and two open
                            // commands told apart only by their labels. A mode not listed leaves
                            // the outputs at their reset defaults.
                            switch (TestTemplate.CBtest.TimingTest.CB_Binout_BinMode)
                            {
                                case QuareLia.CBBinaryoutputMode.bin1_bin2:
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "VC+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "VO+";
                                    break;
                                case QuareLia.CBBinaryoutputMode.bin1_bin3:
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "VC+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "VO+";
                                    break;
                                case QuareLia.CBBinaryoutputMode.bin1_bin4:
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "VC+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "VO+";
                                    break;
                                case QuareLia.CBBinaryoutputMode.bin2_bin3:
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "VC+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "VO+";
                                    break;
                                case QuareLia.CBBinaryoutputMode.bin2_bin4:
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "VC+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "VO+";
                                    break;
                                case QuareLia.CBBinaryoutputMode.bin3_bin4:
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "VC+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "VO+";
                                    break;
                                case QuareLia.CBBinaryoutputMode.Series:
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "VC1+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[1].Label = "VO1+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.VcPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[2].Label = "VC2+";
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.VoPlus;
                                    HardwareData.BinaryOutputConfig.ContactDataList[3].Label = "VO2+";
                                    break;
                            }
                        }
                        // Command termination, minimum time and binary output mode go to the extra
                        // settings whether or not EasyMode chose the output placement. The enum
                        // mode is stored as its integer value.
                        HardwareData.ExtraSettingConfig.CB_CommandTrigger = TestTemplate.CBtest.TimingTest.CommandTermination;
                        HardwareData.ExtraSettingConfig.CB_MinTime = TestTemplate.CBtest.TimingTest.MinTime;
                        HardwareData.ExtraSettingConfig.CB_BinOutMode = (int)TestTemplate.CBtest.TimingTest.CB_Binout_BinMode;

                        HardwareData.ShowActualValue = true;

                        // Runs after all input and output targets above are set, so the diagrams
                        // pick up the final channel assignments.
                        UpdateShowActualSignalsInDiagrams();

                        // Both refreshes follow the channel assignments. Moving them above the
                        // assignments would sync from stale settings.
                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();// update software channel from hareware channel.
                        UpdateOldInputTarget();
                    }

                    // Runs on both paths of the hardware flag and before any ZedgraphData lookup
                    // below.
                    ValidationSignalViewData();
                    // Declared in this case but used in the later cases too. All sections of a C#
                    // switch share one scope, and each case assigns graph before reading it.
                    SaveAndLoadZedGraphs graph;

                    // Every diagram lookup is null-checked, so a diagram that ZedgraphData returns
                    // as null is skipped instead of failing. Coil diagrams 1 and 2 are shown, and
                    // 3 and 4 are hidden.
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Coil1_Current_Voltage];
                    if (graph != null)
                        graph.Visibility = true;
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Coil2_Current_Voltage];
                    if (graph != null)
                        graph.Visibility = true;
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Coil3_Current_Voltage];
                    if (graph != null)
                        graph.Visibility = false;
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Coil4_Current_Voltage];
                    if (graph != null)
                        graph.Visibility = false;
                    // Close shows LoadCurrents and Open shows TransitionVoltages. Any other
                    // Situation value falls to the else branch and shows both.
                    if (TestTemplate.CBtest.TimingTest.Situation == QuareLia.CBTimingSituation.Close)
                    {
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.LoadCurrents];
                        if (graph != null)
                            graph.Visibility = true;
                    }
                    else if (TestTemplate.CBtest.TimingTest.Situation == QuareLia.CBTimingSituation.Open)
                    {
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TransitionVoltages];
                        if (graph != null)
                            graph.Visibility = true;
                    }
                    else
                    {
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.LoadCurrents];
                        if (graph != null)
                            graph.Visibility = true;

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.TransitionVoltages];
                        if (graph != null)
                            graph.Visibility = true;

                    }

                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.PowerSupply];
                    if (graph != null)
                        graph.Visibility = false;
                    // Main signals.
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Times];
                    // Colours curves 4, 6 and 8 by index, so the Times diagram must hold at least
                    // nine curves when it exists.
                    if (graph != null)
                    {
                        // Main signal.
                        graph.CurveList[4].color = Color.Red;
                        // Contacts.
                        graph.CurveList[6].color = Color.GreenYellow;
                        graph.CurveList[8].color = Color.Blue;
                    }

                    // Add Operation...
                    SignalViewData.NumberOfOperation = 0;
                    SignalViewData.RMS = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    // Lets the L1, L2 and L3 rows display times on the binary signals.
                    SignalViewData.ShowTimeOnBinary = true;// show time for L1,L2,L3.
                    // Rows of ShowActualSignalsInDiagrams match binary input indices. Row 0 shows
                    // inputs 0, 2 and 4 together under one title, and rows 2 and 4 have those
                    // flags cleared, so each phase appears only in the combined row.
                    SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "L1,L2,L3";
                    SignalViewData.ShowActualSignalsInDiagrams[0].BinaryInput[0] = true;
                    SignalViewData.ShowActualSignalsInDiagrams[0].BinaryInput[2] = true;
                    SignalViewData.ShowActualSignalsInDiagrams[0].BinaryInput[4] = true;
                    SignalViewData.ShowActualSignalsInDiagrams[0].BinaryInput[6] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[0].BinaryInput[7] = false;
                    
                    // Row 2 has all five flags cleared.
                    SignalViewData.ShowActualSignalsInDiagrams[2].BinaryInput[0] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[2].BinaryInput[2] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[2].BinaryInput[4] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[2].BinaryInput[6] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[2].BinaryInput[7] = false;

                    // Row 4 has all five flags cleared too, so phase L3 is drawn only inside row
                    // 0.
                    SignalViewData.ShowActualSignalsInDiagrams[4].BinaryInput[0] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[4].BinaryInput[2] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[4].BinaryInput[4] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[4].BinaryInput[6] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[4].BinaryInput[7] = false;

                    // Row 6 shows both auxiliary contacts, inputs 6 and 7, together. Row 7 is
                    // cleared just below so the open contact does not get a row of its own.
                    SignalViewData.ShowActualSignalsInDiagrams[6].SignalTitle = "AUX Close & Open";
                    SignalViewData.ShowActualSignalsInDiagrams[6].BinaryInput[0] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[6].BinaryInput[2] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[6].BinaryInput[4] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[6].BinaryInput[6] = true;
                    SignalViewData.ShowActualSignalsInDiagrams[6].BinaryInput[7] = true;


                    SignalViewData.ShowActualSignalsInDiagrams[7].BinaryInput[0] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[7].BinaryInput[2] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[7].BinaryInput[4] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[7].BinaryInput[6] = false;
                    SignalViewData.ShowActualSignalsInDiagrams[7].BinaryInput[7] = false;

                    // Shows the LB_Current diagram and gives row 9 (the coil current input) a
                    // multiplication value of 100 and the unit A, only with the circuit-breaker
                    // supply, matching the input 9 assignment above.
                    if (TestTemplate.CBtest.TimingTest.PowerSupply == QuareLia.CBTimingPowerSupply.CircuitbreakerPowersupply)
                    {
                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.LB_Current];
                        if (graph != null)
                            graph.Visibility = true;
                        SignalViewData.ShowActualSignalsInDiagrams[9].MultiplicationValue = 100;
                        SignalViewData.ShowActualSignalsInDiagrams[9].SignalUnit = "A";
                    }

                    // The close and open titles name the two timing states. value, IsDC and freq
                    // are the supply figures worked out at the top of this case.
                    InsertTimeTestCB_Coil("Close Time", "Open Time", value, IsDC, freq);
                    #endregion
                    break;
                // Contact resistance drives a current output instead of a voltage output. Its
                // hardware block is also skipped when its own DontChangeHardwareSettings flag is
                // set.
                case QuareLia.CBTestTypes.ContactResistance:
                    #region contact resistance
                    if (!TestTemplate.CBtest.ContactResistance.DontChangeHardwareSettings)
                    {
                        HardwareData.ResetToDefault();
                        // Selects the constant-current output type and sets the current limit IMax
                        // to 128.
                        HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Cb_ContatntI;
                        XRioData.XRio.Rio.Device.Limits.IMax = 128;

                        // Current channel 0 is the only analog output targeted. Its label comes
                        // from the target description, as in the timing test.
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Current;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = ((AnalogOutputI)HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target).GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                        // Each voltage measurement mode uses a different input. A mode not listed
                        // here leaves the binary inputs at their reset defaults.
                        if (TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode == QuareLia.CBResistanceVMM.SeparateVoltmeter)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.I;
                            HardwareData.BinaryInputConfig.ContactDataList[9].Label = HardwareData.BinaryInputConfig.ContactDataList[9].Target.GetDescription();
                            // With a separate voltmeter, input 9 is read as a Frequency-type input
                            // with a threshold of 20.
                            HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Frequency;
                            HardwareData.BinaryInputConfig.ContactDataList[9].Threshold = 20;
                            HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                        }
                        else if (TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode == QuareLia.CBResistanceVMM.OneSingalEndedCBVoltmeter)
                        {
                            // The single-ended mode places U_RT on input 0 with a threshold of 4.5
                            // and hides its result.
                            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.U_RT;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Label = HardwareData.BinaryInputConfig.ContactDataList[0].Target.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.BinarySignalEnded;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                        }
                        else if (TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode == QuareLia.CBResistanceVMM.Differentialy_Input_CBVoltmeter)
                        {
                            // The differential mode also uses input 0 for U_RT, but with the
                            // BinaryDiff type and a threshold of 30.
                            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.U_RT;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Label = HardwareData.BinaryInputConfig.ContactDataList[0].Target.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.BinaryDiff;
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                        }


                        // The display refresh and channel sync follow the input setup here too, in
                        // the same order as in the timing test.
                        HardwareData.ShowActualValue = true;

                        UpdateShowActualSignalsInDiagrams();

                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();// update software channel from hareware channel.

                    }
                    // Validation again runs before the diagrams are read, even when the hardware
                    // block was skipped.
                    ValidationSignalViewData();
                    // LoadCurrents and LB_Current get the same style on curve 0: circles, solid
                    // line, width 3, red.
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.LoadCurrents];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 3;
                        graph.CurveList[0].color = Color.Red;
                    }

                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.LB_Current];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 3;
                        graph.CurveList[0].color = Color.Red;
                    }

                    // Resets operation 0 to no operation: empty signals, no advanced options, an
                    // empty unit and a coefficient of 1 on the second signal. A template that
                    // carried an operation from an earlier test therefore shows none here.
                    SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                    SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                    SignalViewData.NumberOfOperation = 0;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.OperationList[0].Signals[0].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[1].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[0].UnitCoef = "";
                    SignalViewData.OperationList[0].Signals[1].UnitCoef = "";
                    SignalViewData.OperationList[0].Signals[1].Coef = 1;
                    SignalViewData.OperationList[0].AdvancedOperation = false;
                    SignalViewData.OperationList[0].CurrentCorrection = false;

                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.RMS = false;
                    // The number of periods for the view comes from the test object's
                    // AveragingRMS, cast to int.
                    SignalViewData.NumberOfPeriod = (int)TestTemplate.CBtest.TestObject.AveragingRMS;
                    // Runs last in this case, after the hardware and view settings above are in
                    // place.
                    InsertContactResistance("state1: Contact Resistance");

                    #endregion
                    break;
                // The minimum-voltage test sets the voltage output type from its TestSet. Its
                // input setup depends on the trigger and check flags.
                case QuareLia.CBTestTypes.MinVoltageCB:// min voltage.
                    if (!TestTemplate.CBtest.MinimumVoltage.DontChangeHardwareSettings)
                    {
                        HardwareData.ResetToDefault();
                        // Analog output -----------------------------------------
                        if (TestTemplate.CBtest.MinimumVoltage.TestSet == QuareLia.CB_MinVoltage_TestSet.OperationAndNonOperationCloseAC_5A)
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.CB_W_Volt;
                        else
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.VoltageOutput;
                        XRioData.XRio.Rio.Device.Limits.VMax = 300;

                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Voltage;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = ((AnalogOutputV)HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target).GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                        // The three checks form an else-if chain, so only one applies. With the
                        // binary output trigger, DCG_Check and Corresponding_Check are not read
                        // even if set.
                        if (TestTemplate.CBtest.MinimumVoltage.CBTrigger == QuareLia.CB_MinVoltage_Trigger.Operation_ByBinaryOutput)
                        {
                            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.L1;
                            HardwareData.BinaryInputConfig.ContactDataList[0].Label = HardwareData.BinaryInputConfig.ContactDataList[0].Target.GetDescription();
                            // The phase inputs are shown as levels here, unlike the open/close
                            // display used in the timing test.
                            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Level;

                            HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.L2;
                            HardwareData.BinaryInputConfig.ContactDataList[2].Label = HardwareData.BinaryInputConfig.ContactDataList[2].Target.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.Level;

                            HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.L3;
                            HardwareData.BinaryInputConfig.ContactDataList[4].Label = HardwareData.BinaryInputConfig.ContactDataList[4].Target.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.Level;

                            // As in the timing test, only the State type sets edge detection and a
                            // threshold of 50. Other types keep the reset defaults.
                            if (TestTemplate.CBtest.MinimumVoltage.BinType == QuareLia.InprogressBinaryType.State)
                            {
                                HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Edge;
                                HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 50;

                                HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Edge;
                                HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 50;

                                HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Edge;
                                HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 50;
                            }
                        }
                        else if (TestTemplate.CBtest.MinimumVoltage.DCG_Check == true) // check DC- & DC+.
                        {
                            // DC- and DC+ go on inputs 6 and 7 as BinaryLevel inputs, both with a
                            // threshold of 188.
                            HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.DCN;
                            HardwareData.BinaryInputConfig.ContactDataList[6].Label = HardwareData.BinaryInputConfig.ContactDataList[6].Target.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                            HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.BinaryLevel;
                            HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 188;

                            HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.DCP;
                            HardwareData.BinaryInputConfig.ContactDataList[7].Label = HardwareData.BinaryInputConfig.ContactDataList[7].Target.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.OpenClose;
                            HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.BinaryLevel;
                            HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 188;

                        }
                        else if (TestTemplate.CBtest.MinimumVoltage.Corresponding_Check == true) // check operation and non operation contact levels...
                        {
                             // The operation and non-operation check uses input 9, with only
                             // target, label and display type set.
                             HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.I;
                            HardwareData.BinaryInputConfig.ContactDataList[9].Label = HardwareData.BinaryInputConfig.ContactDataList[9].Target.GetDescription();
                            HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.OpenClose;                           
                        }

                        HardwareData.ShowActualValue = true;

                        UpdateShowActualSignalsInDiagrams();

                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();// update software channel from hareware channel.
                      
                    }
                    // Validation runs here on both paths of the hardware flag as well.
                    ValidationSignalViewData();
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.LoadCurrents];
                    if (graph != null)
                    {
                        graph.Visibility = true;
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        graph.CurveList[0].LineWidth = 2;
                        graph.CurveList[0].color = Color.Green;
                        // Each chained assignment is right-associative: it writes the value into
                        // curve 0 first and then into the actual-value line item at index
                        // NumberOFSignalsBeforActualInMainLineItem. The two therefore end up with
                        // the same symbol, dash, width, colour and visibility.
                        SignalViewData.LineItemAnalogActualValue[QuareLia.DataManager.Constants.NumberOFSignalsBeforActualInMainLineItem].symbolType=
                        graph.CurveList[0].symbolType = SymbolType.Circle;
                        SignalViewData.LineItemAnalogActualValue[QuareLia.DataManager.Constants.NumberOFSignalsBeforActualInMainLineItem].dashStyle =
                        graph.CurveList[0].dashStyle = DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[QuareLia.DataManager.Constants.NumberOFSignalsBeforActualInMainLineItem].LineWidth =
                        graph.CurveList[0].LineWidth = 2;
                        SignalViewData.LineItemAnalogActualValue[QuareLia.DataManager.Constants.NumberOFSignalsBeforActualInMainLineItem].color =
                        graph.CurveList[0].color = Color.Green;
                        SignalViewData.LineItemAnalogActualValue[QuareLia.DataManager.Constants.NumberOFSignalsBeforActualInMainLineItem].LineVisibility = 
                        graph.CurveList[0].LineVisibility = true;

                    }
                    // This test colours Times curves 4, 5 and 6, so the diagram needs at least
                    // seven curves when it exists.
                    graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Times];
                    if (graph != null)
                    {
                        graph.CurveList[4].color = Color.Red;
                        graph.CurveList[5].color = Color.Yellow;
                        graph.CurveList[6].color = Color.Blue;
                    }

                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.RMS = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.HighlightCurrentState = false;
                    // LiveScroll is turned on only in this case.
                    SignalViewData.LiveScroll = true;
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    // Runs last in this case, after hardware and view settings are in place.
                    InsertMinVoltageCB();
                    break;
            }

            // The shared steps from here on run for every test type, including types with no case
            // above.
            SetMinMAxOfContet();
            // Loads the final test information from the controller's current frame data,
            // communication data and sample rate, after the type-specific insert call has run.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            // Only a rising minimum-voltage test gets the ramp calculation. It passes the index of
            // the last frame, so TestNear must hold at least one frame at this point.
            if ((TestTemplate.CBtest.CBTestType == QuareLia.CBTestTypes.MinVoltageCB) && (TestTemplate.CBtest.MinimumVoltage.StateType == CB_MinVoltage_StateType.Rise_OperationState))
            {
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(TestNear.FrameList.Count - 1);
            }
            UpdateGraphVisibility();
            // The event type tells listeners that the change came from inserting a circuit-breaker
            // test.
            OnControllerChanged(new LorroVan.General.OnControllerChangeEventArgs() { Type = LorroVan.General.ControllerChangeTypes.f01_Abstract_InsertCBTest });
            return true;
        }
    }
}
