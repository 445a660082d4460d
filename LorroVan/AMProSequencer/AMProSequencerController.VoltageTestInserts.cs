/*
 * Builds a test sequence for the AMPro sequencer in three variants, each replacing whatever
 * sequence was loaded before. Each insert method runs in the same order: it clears frames and
 * measurement tables, may set up output channels, limits and binary inputs, builds the test
 * states, then refreshes test info and graphs. States are built either as _Frame objects added to
 * TestNear or through the *_UOVoltage helper calls. InsertOverVoltage adds one step-ramp voltage
 * frame, InsertQuickTestSVR adds one normal current frame plus signal-view settings, and
 * InsertUOVoltageTest walks the rows of the under/over voltage table. All three write into shared
 * controller state such as HardwareData, XRioData limits, SignalViewData and TestNear.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.FunctionTest_UOV;
using static QuareLia.DataManager.Trigger;
using System;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : LorroVan.Master.MasterController
    {

        /// <summary>
        /// Replaces the sequence with one step-ramp frame that raises Va1 from 0 to the St1_Vset
        /// setting of the OVoltage template, with St1_tset as the timeout. Hardware channels are
        /// rebuilt only when the TransTest TTR template allows it.
        /// </summary>
        public void InsertOverVoltage()
        {
            // Called first, so earlier frames and measurement tables are cleared before the new
            // frame is added.
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();

            // When DontChangeHardwareSettings is true this whole block is skipped and the existing
            // channel mapping, VMax limit and actual-value display stay as they are.
            if (TestTemplate.TransTest.TTR.DontChangeHardwareSettings == false)
            {

                // Resetting before assigning channels means nothing set by an earlier test carries
                // into the mapping below.
                HardwareData.ResetToDefault();

                #region Analog Output Config

                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Type1;


                // The voltage limit is written to the XRio device model, not to HardwareData.
                XRioData.XRio.Rio.Device.Limits.VMax = 300;

                // Slots 0 to 2 of ChannelsForDTBL are mapped in order to VLx_1, VLx_2 and VLx_3,
                // each labelled with its enum description and shown as an actual value.
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VLx_1;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.VLx_1.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.VLx_2;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.VLx_2.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = true;

                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.VLx_3;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.VLx_3.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = true;

                // ShowActualValue is set before UpdateShowActualSignalsInDiagrams so the diagrams
                // see it together with the three ShowActual flags set above.
                HardwareData.ShowActualValue = true;
                UpdateShowActualSignalsInDiagrams();

                // Runs after every channel assignment so the software/hardware channel update
                // works from the final Target values.
                HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                #endregion

            }


            // insert Saturation per Specification of TransTest
            _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            // The frame is added to TestNear before InitialFrame names it Saturation; every later
            // setting changes this same object.
            TestNear.AddFrame(frame);
            frame.HaveUserHeader = true;
            InitialFrame(frame, "Saturation");


            #region  set ramping step

            // The type is changed before any value is written, so the amplitudes below go into the
            // step-ramp frame.
            frame.ChangeType(FrameType.StepRamp);

            // Start and end points share phase 90 and nominal frequency FNom and differ only in
            // amplitude, so the ramp changes magnitude alone. For example, St1_Vset = 120 gives a
            // ramp from 0 to 120.
            frame.FragMain.Va1_Amplitude.Value = 0;
            frame.FragMain.Va1_Phase.Value = 90;
            frame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragFinal.Va1_Amplitude.Value = TestTemplate.NezamNameh.OVoltage.St1_Vset;
            frame.FragFinal.Va1_Phase.Value = 90;
            frame.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;


            // The timeout comes from St1_tset. Logic None sets no binary-input combination as the
            // trigger, and the minimum trigger time is 0.
            frame.TriggerSetting.TimeOut.Value = TestTemplate.NezamNameh.OVoltage.St1_tset;
            frame.TriggerSetting.StateTerminationType = StateTerminationTypes.MinimumOperatingTime;
            frame.TriggerSetting.Logic = TriggerLogics.None;
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;

            frame.DisableErrorOther = true;

            frame.TriggerSetting.EnableOvercurrentError = true;
            frame.TriggerSetting.OvercurrentError.Value = 80;

            frame.FragMain.UpdateRowVisiblity();
            #endregion

            // Kept after both FragMain and FragFinal are filled, so the ramp calculation sees the
            // finished start and end values.
            frame.CalculateDeltaForContinueRamp();

            SetMinMAxOfContet();

            // Uses the controller's own Type, whereas InsertUOVoltageTest passes
            // ControllerRoomTypes.AMTester explicitly.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

            UpdateGraphVisibility();
            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
        }

        /// <summary>
        /// Replaces the sequence with one Normal frame driving a single current output. It also
        /// sets up the signal view to plot Iout against Vout and Iout minus Iset. Hardware is
        /// rebuilt only when the CVTtest Resistance template allows it.
        /// </summary>
        public void InsertQuickTestSVR()
        {
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();

            // The gate comes from CVTtest.Resistance, not from TransTest as in InsertOverVoltage,
            // so each template controls its own hardware reset.
            if (TestTemplate.CVTtest.Resistance.DontChangeHardwareSettings == false)
            {
                HardwareData.ResetToDefault();

                // Uses output type T1High542Low with a device current limit IMax of 32. Only slot
                // 0 of the current channels is mapped, to ILx_1 with the fixed label ILx.
                HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.T1High542Low;


                XRioData.XRio.Rio.Device.Limits.IMax = 32;

                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.ILx_1;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = "ILx";
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                // Binary input 0 becomes ExternalCoolingFailure, not inverted, shown as a round
                // indicator.
                HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.ExternalCoolingFailure;
                HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.ExternalCoolingFailure.GetDescription();
                HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Round;

                HardwareData.ShowActualValue = true;
                UpdateShowActualSignalsInDiagrams();

                HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
            }

            // Validation runs before the graph and line entries below are read and changed.
            ValidationSignalViewData();

            // graph is a controller field, not a local, so its last value stays after this method.
            // It is reassigned twice here, and each lookup is null-checked before its curve 0 is
            // styled.
            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Iout_Vout];
            if (graph != null)
            {
                // The Iout_Vout graph is shown with its first curve drawn as a thin solid red line
                // without symbols.
                graph.Visibility = true;

                graph.CurveList[0].symbolType = ZedGraph.SymbolType.None;
                graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                graph.CurveList[0].LineWidth = 1;
                graph.CurveList[0].color = System.Drawing.Color.Red;
            }

            // Iout-Iset
            SignalViewData.LineItemAnalogActualValue[6].symbolType = ZedGraph.SymbolType.None;
            // Styled solid green, without symbols, and made visible, matching the green first
            // curve of the Output_Iout_Iset_I_VLX graph below.
            SignalViewData.LineItemAnalogActualValue[6].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            SignalViewData.LineItemAnalogActualValue[6].LineWidth = 1;
            SignalViewData.LineItemAnalogActualValue[6].color = System.Drawing.Color.Green;
            SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;
            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Output_Iout_Iset_I_VLX];
            if (graph != null)
            {
                graph.Visibility = true;

                graph.CurveList[0].symbolType = ZedGraph.SymbolType.None;
                graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                graph.CurveList[0].LineWidth = 1;
                graph.CurveList[0].color = System.Drawing.Color.Green;
            }
            // Operation 0 is reset to a plain subtraction with empty signal names, no advanced
            // options and coefficients of 1, and NumberOfOperation is 0. Settings left by an
            // earlier test are not kept.
            SignalViewData.NumberOfOperation = 0;
            SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
            SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
            SignalViewData.OperationList[0].OperationType = SignalViewOperation.Subtraction;
            SignalViewData.OperationList[0].AdvancedOperation = false;
            SignalViewData.OperationList[0].Signals[0].AdvancedSignal = false;
            SignalViewData.OperationList[0].Signals[1].AdvancedSignal = false;
            SignalViewData.OperationList[0].Signals[0].UnitCoef = "";
            SignalViewData.OperationList[0].Signals[1].UnitCoef = "";
            SignalViewData.OperationList[0].Signals[0].Coef = 1;
            SignalViewData.OperationList[0].Signals[1].Coef = 1;


            // Display options: no state highlighting, operation hidden, no auto-added time,
            // non-RMS values and live scrolling.
            SignalViewData.HighlightCurrentState = false;
            SignalViewData.ShowOperation = false;
            SignalViewData.AutoAddTime = 0;
            SignalViewData.RMS = false;
            SignalViewData.LiveScroll = true;
            SignalViewData.OperationList[0].CurrentCorrection = false;
            // The number of periods is read from the CTtest template, not from the CVTtest
            // template used for the hardware gate above.
            SignalViewData.NumberOfPeriod = TestTemplate.CTtest.TestObject.NumberOfPeriod;

            _Frame frame = new _Frame("",  XRioData,  HardwareData,  GlobalSetting);
            TestNear.AddFrame(frame);
            InitialFrame(frame, "Quick Test");


            #region  set ramping step
            frame.ChangeType(FrameType.Normal);
            // HaveUserHeader is set after InitialFrame here but before it in InsertOverVoltage;
            // both frames end with it true.
            frame.HaveUserHeader = true;

            // Ends by MaximumOperatingTime, unlike the MinimumOperatingTime step ramp in
            // InsertOverVoltage.
            frame.TriggerSetting.StateTerminationType = StateTerminationTypes.MaximumOperatingTime;

            // Ia1 starts at 0.1 with phase 0 at nominal frequency. FragDelta gets 0.05 for the
            // same amplitude, half of the start value.
            frame.FragMain.Ia1AmplitudeDoub = 0.1;
            frame.FragMain.Ia1PhaseDoub = 0;
            frame.FragMain.Ia1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;

            frame.FragDelta.Ia1AmplitudeDoub = 0.05;

            frame.FragMain.UpdateRowVisiblity();

            // And logic combines conditions 0 and 1, both set to _1, with a minimum trigger time
            // of 0.
            frame.TriggerSetting.Logic = TriggerLogics.And;
            frame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;

            frame.TriggerSetting.Conditions[0] = TriggerConditions._1;
            frame.TriggerSetting.Conditions[1] = TriggerConditions._1;

            frame.DisableErrorOther = true;

            frame.ShowTimeFromFinalStep = true;
            #endregion

            // Test info is computed for CurrentFrameIndex through the ramp helper instead of
            // FinalTestInfo.Load. Graph visibility here is only what was set on the two graphs
            // above.
            CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);

        }


        /// <summary>
        /// Rebuilds the sequence from the rows of dt_UOVTest. For each row it adds pickup and
        /// dropoff ramp states and then a time-test state, chosen by the row's fault type and
        /// Yes/No flags, and an optional minimum-voltage block follows the last row. Hardware is
        /// reset with no DontChangeHardwareSettings gate, and the method returns true whenever it
        /// finishes.
        /// </summary>
        public bool InsertUOVoltageTest()
        {
            
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            // Read once and used twice below, so the current output type, IMax and the three
            // current channels are either all set or none of them.
            bool EnableCurrentOutput = TestTemplate.UOVoltageTest.TestObject.EnableCurrentOutput;
            HardwareData.ResetToDefault();

            // Hardware
            #region Analog Output Config

            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Type1;

            // VMax is 300 as in InsertOverVoltage. IMax becomes 32 only when current output is
            // enabled; otherwise it is not touched here.
            XRioData.XRio.Rio.Device.Limits.VMax = 300;

            if (EnableCurrentOutput)
            {
                HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Type1;
                XRioData.XRio.Rio.Device.Limits.IMax = 32;
            }

            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VLx_1;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.VLx_1.GetDescription();
            // Every channel here has ShowActual false and ShowActualValue is false below, so this
            // test hides actual values, unlike the other two inserts.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = false;

            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.VLx_2;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.VLx_2.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].ShowActual = false;

            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.VLx_3;
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.VLx_3.GetDescription();
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].ShowActual = false;

            if (EnableCurrentOutput)
            {
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.ILx_1;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.ILx_1.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = false;

                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.ILx_2;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.ILx_2.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].ShowActual = false;

                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.ILx_3;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.ILx_3.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].ShowActual = false;
            }

            // Binary input 0 becomes Any_Trip and input 1 becomes StartImpulse with the label
            // Pickup/Dropoff; both are non-inverted round indicators.
            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Any_Trip;
            HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Any_Trip.GetDescription();
            HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
            HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Round;

            HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.StartImpulse;
            HardwareData.BinaryInputConfig.ContactDataList[1].Label = "Pickup/Dropoff";
            HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
            HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.Round;

            HardwareData.ShowActualValue = false;
            UpdateShowActualSignalsInDiagrams();

            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

            #endregion



            // This hardware refresh runs before any state is built, whereas InsertOverVoltage
            // calls it after its frame.
            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();

            // Software

            // for Timeout
            int SumOfPickupAndDropoff = 0;
            // SumOfPickupAndDropoff grows by 2 inside each calculated dropoff call, which receives
            // the new value. The first row with both pickup and dropoff passes 2 and the next such
            // row passes 4, while rows lacking either flag leave it unchanged.
            for (int rowNumber = 0; rowNumber < TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows.Count; rowNumber++)
            {
                // dt_TestObject is indexed with the same rowNumber, so it needs at least as many
                // rows as dt_UOVTest.
                var TypeOfTest = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[rowNumber][ColUOVoltageTest.TestType.ToString()];
                // The as-cast gives null when the cell is not a Function_UnderOver_Voltage_result,
                // and the FaultType reads below then throw, so every row must hold one.
                var TypeOfFault = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[rowNumber][ColUOVTest.colFaultType.ToString()] as Function_UnderOver_Voltage_result;

                bool _ISPickuptest = false;
                bool _ISDropoffTest = false;
                bool _ISTimeTest = false;

                // True for the seven listed types, L1L2E included; it decides between the LE and
                // LL labels passed to the assessments.
                bool _IsSingleLDT = TypeOfFault.FaultType == UO_FaultType.L1E ||
                                    TypeOfFault.FaultType == UO_FaultType.L2E ||
                                    TypeOfFault.FaultType == UO_FaultType.L3E ||
                                    TypeOfFault.FaultType == UO_FaultType.L1E1 ||
                                    TypeOfFault.FaultType == UO_FaultType.L2E2 ||
                                    TypeOfFault.FaultType == UO_FaultType.L3E3 ||
                                    TypeOfFault.FaultType == UO_FaultType.L1L2E;

                // The branch is picked from the enum name text. L1E and L1E1 contain L1E, L2E and
                // L2E2 contain L2E, and L3E and L3E3 contain L3E. L1L2E also contains L2E but is
                // excluded, so it reaches the others branch.
                bool _IsSingleLDT_L1E = TypeOfFault.FaultType.ToString().Contains("L1E");
                bool _IsSingleLDT_L2E = TypeOfFault.FaultType.ToString().Contains("L2E") &&
                                        TypeOfFault.FaultType != UO_FaultType.L1L2E;
                bool _IsSingleLDT_L3E = TypeOfFault.FaultType.ToString().Contains("L3E");
                // Any fault type whose name contains none of the three patterns falls here, as
                // does L1L2E, which is still treated as line-to-earth by _IsSingleLDT above.
                bool _IsOthers = _IsSingleLDT_L1E == false &&
                                _IsSingleLDT_L2E == false &&
                                _IsSingleLDT_L3E == false;

                _ISPickuptest = TypeOfFault.ISPickuptest == YesNoQuestion.Yes;
                _ISDropoffTest = TypeOfFault.ISDropoffTest == YesNoQuestion.Yes;
                _ISTimeTest = TypeOfFault.ISTimeTest == YesNoQuestion.Yes;

                string LDT = "";


                // A pickup adds Pause_UOVoltage with 2, the pickup state and its ramp assessment,
                // with 1, 2 or 3 passed in the L1E, L2E and L3E branches. Dropoff states need
                // pickup too, so a row with dropoff Yes and pickup No gets none.
                if (_IsSingleLDT_L1E)
                {
                    LDT = _IsSingleLDT ? "LE" : "LL";
                    if (_ISPickuptest)
                    {
                        Pause_UOVoltage(rowNumber, 2);
                        Pickup_State_UOVoltage(rowNumber, "L1E");
                        PickUp_RampAssessment_UOVoltage(rowNumber, 1, LDT);
                    }

                    if (_ISPickuptest && _ISDropoffTest)
                    {
                        DropOff_State_UOVoltage(rowNumber, "L1E");
                        DropOff_RampAssessment_UOVoltage(rowNumber, 1, LDT);
                        DropOff_CalculatedRampAssessment_UOVoltage(rowNumber, SumOfPickupAndDropoff += 2);
                    }
                }

                if (_IsSingleLDT_L2E)
                {
                    LDT = _IsSingleLDT ? "LE" : "LL";
                    if (_ISPickuptest)
                    {
                        Pause_UOVoltage(rowNumber, 2);
                        Pickup_State_UOVoltage(rowNumber, "L2E");
                        PickUp_RampAssessment_UOVoltage(rowNumber, 2, LDT);
                    }
                    if (_ISPickuptest && _ISDropoffTest)
                    {
                        DropOff_State_UOVoltage(rowNumber, "L2E");
                        DropOff_RampAssessment_UOVoltage(rowNumber, 2, LDT);
                        DropOff_CalculatedRampAssessment_UOVoltage(rowNumber, SumOfPickupAndDropoff += 2);
                    }

                }

                if (_IsSingleLDT_L3E)
                {
                    LDT = _IsSingleLDT ? "LE" : "LL";
                    if (_ISPickuptest)
                    {
                        Pause_UOVoltage(rowNumber, 2);
                        Pickup_State_UOVoltage(rowNumber, "L3E");
                        PickUp_RampAssessment_UOVoltage(rowNumber, 3, LDT);
                    }
                    if (_ISPickuptest && _ISDropoffTest)
                    {
                        DropOff_State_UOVoltage(rowNumber, "L3E");
                        DropOff_RampAssessment_UOVoltage(rowNumber, 3, LDT);
                        DropOff_CalculatedRampAssessment_UOVoltage(rowNumber, SumOfPickupAndDropoff += 2);
                    }
                }

                if (_IsOthers)
                {
                    // Among the seven types listed above, only L1L2E reaches this branch, so it
                    // alone gets LE here and other fault types get LL.
                    LDT = _IsSingleLDT ? "LE" : "LL";

                    // L1L2 maps to 12, L2L3 to 23 and L3L1 to 31; every other name, L1L2E
                    // included, maps to 123.
                    int TypeOfTestFault = TypeOfFault.FaultType.ToString() == "L1L2" ? 12 :
                                            TypeOfFault.FaultType.ToString() == "L2L3" ? 23 :
                                            TypeOfFault.FaultType.ToString() == "L3L1" ? 31 : 123;

                    if (_ISPickuptest)
                    {
                        Pause_UOVoltage(rowNumber, 2);
                        // The state label is LL here even when LDT is LE for L1L2E.
                        Pickup_State_UOVoltage(rowNumber, "LL");
                        PickUp_RampAssessment_UOVoltage(rowNumber, TypeOfTestFault, LDT);
                    }
                    if (_ISPickuptest && _ISDropoffTest)
                    {
                        DropOff_State_UOVoltage(rowNumber, "LL");
                        DropOff_RampAssessment_UOVoltage(rowNumber, TypeOfTestFault, LDT);
                        DropOff_CalculatedRampAssessment_UOVoltage(rowNumber, SumOfPickupAndDropoff += 2);
                    }

                }

                // Time Test 
                if (_IsSingleLDT_L1E)
                {
                    // Time tests follow the row's pickup and dropoff states, so each row runs
                    // pickup, dropoff, time. Single line-to-earth types get LDT L1E, L2E or L3E
                    // with assessment letter A, B or C; the others branch uses LE or LL with A.
                    if (_ISTimeTest)
                    {
                        LDT = _IsSingleLDT ? "L1E" : "LL";
                        Pause_UOVoltage(rowNumber, 2);
                        UOVoltage_State_TimeTest(rowNumber, LDT);
                        UOVoltage_TimeAssessment_TimeTest(rowNumber, "A");
                    }
                }

                if (_IsSingleLDT_L2E)
                {
                    if (_ISTimeTest)
                    {
                        LDT = _IsSingleLDT ? "L2E" : "LL";
                        Pause_UOVoltage(rowNumber, 2);
                        UOVoltage_State_TimeTest(rowNumber, LDT);
                        UOVoltage_TimeAssessment_TimeTest(rowNumber, "B");
                    }
                }

                if (_IsSingleLDT_L3E)
                {
                    if (_ISTimeTest)
                    {
                        LDT = _IsSingleLDT ? "L3E" : "LL";
                        Pause_UOVoltage(rowNumber, 2);
                        UOVoltage_State_TimeTest(rowNumber, LDT);
                        UOVoltage_TimeAssessment_TimeTest(rowNumber, "C");
                    }
                }

                if (_IsOthers)
                {
                    if (_ISTimeTest)
                    {
                        LDT = _IsSingleLDT ? "LE" : "LL";
                        Pause_UOVoltage(rowNumber, 2);
                        UOVoltage_State_TimeTest(rowNumber, LDT);
                        UOVoltage_TimeAssessment_TimeTest(rowNumber, "A");
                    }

                }

                // Time out pause
                if (TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows.Count > 1)
                {
                    // The pause of 500 is added only after row 0, and only when row 1 exists and
                    // has pickup Yes. With three rows, no such pause goes between the second and
                    // third rows.
                    if ((rowNumber < 1))
                    {
                        var nextTypeOfFault = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[1][ColUOVTest.colFaultType.ToString()] as Function_UnderOver_Voltage_result;

                        if (nextTypeOfFault.ISPickuptest == YesNoQuestion.Yes)
                        {
                            UOVoltage_Pause_Intermediate(rowNumber, 500);
                        }

                    }

                }

            }


            // Added once after all rows, and only when EnableMinVolBlock is set.
            if (TestTemplate.UOVoltageTest.TestObject.EnableMinVolBlock)
            {
                UOvoltage_EnableMinVoltageBlock();

            }



            // Passes ControllerRoomTypes.AMTester explicitly rather than the controller's Type.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.AMTester, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);


            UpdateGraphVisibility();
            ValidationSignalViewData();


            // Listeners are told of the change with type f01_Abstract_InserCTTest once the states
            // and graphs are in place.
            OnControllerChanged(new General.OnControllerChangeEventArgs { Type = General.ControllerChangeTypes.f01_Abstract_InserCTTest });
            return true;
        }

    }

}
