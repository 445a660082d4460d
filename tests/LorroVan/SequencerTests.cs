using System;
using System.Data;
using System.IO;
using System.Linq;
using LorroVan.AMProSequencer;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;

namespace PelsaTro.Tests
{
    // The sequencer the app runs (the AMPro and DorvaVio halves joined in one class): its test file
    // must read back what it wrote, and the CB timing result is worked out from the contact changes.
    [Collection("Constants.Path_Rooming")]
    public class SequencerTests
    {
        private readonly RoomingFolder rooming;

        public SequencerTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        private static AMProSequencerController Create(SequencerTestTypes testType)
        {
            return new AMProSequencerController(testType, null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
        }

        [Fact]
        public void StatesAndAssessmentsComeBackFromTheFile()
        {
            AMProSequencerController saved = Create(SequencerTestTypes.Normal);
            saved.AddState();
            int last = saved.TestNear.FrameList.Count - 1;
            saved.TestNear.FrameList[last].Header = "Fault";
            saved.TestNear.FrameList[last].HaveUserHeader = true;
            saved.TestNear.FrameList[last].FragMain.Va1_Amplitude.Value = 12.5;
            saved.AddTimeAssessmentItem();
            // A transient state playing the app's sample record 1: its channels, scales and
            // primary/secondary values come back, so the test set gets the same outputs.
            Assert.True(saved.LoadComtrade(Path.Combine(AppScreens.AppFolder(), "Assets", "1"), true));

            AMProSequencerController loaded = rooming.SaveAndLoad(saved, () => Create(SequencerTestTypes.Normal));

            Assert.Equal(saved.TestNear.FrameList.Count, loaded.TestNear.FrameList.Count);
            Assert.Equal("Fault", loaded.TestNear.FrameList[last].Header);
            Assert.Equal(12.5, loaded.TestNear.FrameList[last].FragMain.Va1_Amplitude.Value);
            Assert.Equal(saved.DtblTimeAssessment.Rows.Count, loaded.DtblTimeAssessment.Rows.Count);
            var table = loaded.TestNear.FrameList[last + 1].OriginalComtrade.DTBLAnalogSignal.Rows[0];
            Assert.Equal("Va", table[ComtradeDTBLAnalogColumnName.colChannel.ToString()].ToString());
            Assert.Equal(100, ((Content)table[ComtradeDTBLAnalogColumnName.colScale.ToString()]).Value);
            // What the test set gets for the state (FrameInfo, built as before a start): the record's
            // 0.299 s at 2500 samples/s in frags of three samples, and one more.
            saved.CalculateTestInfoByFrameIndexAndExtraDataForRamps(last + 1);
            loaded.CalculateTestInfoByFrameIndexAndExtraDataForRamps(last + 1);
            var sent = saved.FinalTestInfo.FrameInfoList[last + 1].FragInfoList;
            var sentAfterLoad = loaded.FinalTestInfo.FrameInfoList[last + 1].FragInfoList;
            Assert.Equal(251, sent.Count);
            Assert.Contains(sent, f => f.TableOutput[0][0] != 0);
            Assert.Equal(sent.Select(f => f.TableOutput), sentAfterLoad.Select(f => f.TableOutput));
        }

        // Getting ready to start builds the test the device runs: the app's states (Normal) and a
        // step ramp go into one package.
        [Fact]
        public void GettingReadyToStartQueuesOnePackageForTheStates()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            controller.AddState();
            controller.TestNear.FrameList[1].ChangeType(FrameType.StepRamp);

            controller.RoomGetReadyToStart();

            Assert.Single(controller.TestPackages);
        }

        // Removing a state renumbers the time and ramp rows that point at later states: rows on
        // the last state move down with it.
        [Fact]
        public void RemovingAStateRenumbersTheTimeAndRampRowsAfterIt()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            controller.AddState();
            controller.AddState();
            controller.AddTimeAssessmentItem();
            var start = DtblTimeAssessmentColumnNames.colStart.ToString();
            controller.DtblTimeAssessment.Rows[0][start] = controller.AllStateNames[3];
            controller.AddRampAssessmentItem(new RampAssessmentData(controller.XRioData, controller.GlobalSetting, controller.HardwareData)
            { RampState = controller.AllStateNames[3] });
            controller.CurrentFrameIndex = 0;

            controller.RemoveState(SelectModeOfStates.ByCurrentFrameIndex);

            Assert.Equal(controller.AllStateNames[2], controller.DtblTimeAssessment.Rows[0][start].ToString());
            var rows = controller.DtblRampAssessment.Rows;
            Assert.Equal(controller.AllStateNames[2], rows[rows.Count - 1][DtblRampAssessmentColumnNames.colRampState.ToString()]);
        }

        // An under-voltage drop-off state ramps back up through the pickup, as the over-voltage
        // drop-off ramps back down.
        [Fact]
        public void UnderVoltageDropOffRampsBackUp()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var template = controller.TestTemplate.overCurrentOverUnderVoltage;
            template.OvercurrentType = OvercurrentTypes.OverUnderVoltage;

            controller.InserOverVoltageTest();

            _Frame dropOff = controller.TestNear.FrameList.Single(f => f.Header == "UnderVoltage: DropOff L1E");
            Assert.Equal(template.VoltageFinalUnder, dropOff.FragMain.Va1_Amplitude.Value, 6);
            Assert.Equal(template.VoltageStartUnder, dropOff.FragFinal.Va1_Amplitude.Value, 6);
        }

        // The reset state before an under-voltage pickup or time test sits above the setting, where
        // the relay resets, as the over-voltage one sits at nominal below its setting.
        [Fact]
        public void UnderVoltageResetStateSitsAboveTheSetting()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var testObject = controller.TestTemplate.UOVoltageTest.TestObject;
            testObject.FunctionType = FunctionalType.UnderVoltage;
            var setting = (FunctionTest_UOV.Function_TestObject_Result)testObject.dt_TestObject.Rows[0][ColUOVoltageTest.colObject.ToString()];

            controller.Pause_UOVoltage(0, 2);

            Assert.True(controller.TestNear.FrameList.Last().FragMain.Va1_Amplitude.Value * Math.Sqrt(3) > setting.VoltageSetting.Value);
        }

        // A line-to-line (AB two-phase) ramp takes From, To and its step dv in line-to-line volts:
        // each step moves V L1-L2 by dv, so the phase voltages move by dv / √3.
        [Fact]
        public void LineToLineUOVoltageRampStepsByDvBetweenThePhases()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var uov = controller.TestTemplate.UOVoltageTest.UOVoltage;
            uov.StateType = UO_StateType.RampingMethod;
            var row = (FunctionTest_UOV.Function_UnderOver_Voltage_result)uov.dt_UOVTest.Rows[0][ColUOVTest.colObject.ToString()];
            row.FaultType = UO_FaultType.P_AB2F;
            row.ISPickuptest = YesNoQuestion.Yes;
            row.From.Value = 110;
            row.To.Value = 90;
            row.dv.Value = 1;

            controller.Pickup_State_UOVoltage(0, "LL");

            Assert.Equal(row.dv.Value, Math.Abs(controller.TestNear.FrameList.Last().FragDelta.Va1_Amplitude.Value) * Math.Sqrt(3), 6);
        }

        // With four outputs and no second dead time, the second open command is on from the start
        // of its state and released after its pulse, like the close command beside it.
        [Fact]
        public void SecondOpenWithoutDeadTimeStartsClosedOnFourOutputs()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.CB);
            controller.TestTemplate.TemplateType = TestTemplateTypes.CBTest;
            controller.TestTemplate.CBtest.CBTestType = CBTestTypes.TimeTest;
            var timing = controller.TestTemplate.CBtest.TimingTest;
            timing.Situation = CBTimingSituation.Open_Close_Open_2;
            timing.CB_Binout_BinMode = CBBinaryoutputMode.Series;
            timing.CB_O_CO_2_DeadTime2 = 0;

            controller.InsertCBTest();

            var outputs = controller.TestNear.FrameList.Single(f => f.Header == "Close Time").BinOutConfig.BinaryOutputContacts;
            Assert.Equal(BinaryOutputContactStatus.ShortCircuit, outputs[1].Status);
            Assert.Equal(BinaryOutputContactStatus.ShortCircuit, outputs[3].Status);
        }

        // A quick state's acknowledgement with no change time, while the state holds only the
        // values it started with, keeps those values and the test goes on.
        [Fact]
        public void AZeroTimeQuickAcknowledgementKeepsTheStartValues()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            controller.TestNear.FrameList[0].ChangeType(FrameType.Quick);
            controller.RoomGetReadyToStart();
            controller.RoomState = LorroVan.General.StartStopClearStates._010;
            controller.TestNear.ResultDataList.Add(new TestResultData { FrameNumber = 0 });

            typeof(AMProSequencerController).GetMethod("RoomChangeFrameAck", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(controller, new object[] { 0, new int[0], (byte)0 });

            Assert.Single(controller.TestNear.FrameList[0].ChangeFrameInfoes);
        }

        // A new CB test starts without the transient assessments of the states it replaced.
        [Fact]
        public void ANewCBTestDropsTheOldTransientAssessments()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.CB);
            controller.AddTransientAssessmentItem();

            controller.InsertCBTest();

            Assert.Empty(controller.DtblTransientAssessment.Rows);
        }

        [Fact]
        public void CBOpenTimesAreCountedFromTheOpenCommand()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.CB);
            controller.TestTemplate.TemplateType = TestTemplateTypes.CBTest;
            controller.TestTemplate.CBtest.CBTestType = CBTestTypes.TimeTest;
            var timing = controller.TestTemplate.CBtest.TimingTest;
            timing.Situation = CBTimingSituation.Open;
            timing.CB_O_PreTime = 100; // ms
            // Main contacts on inputs 0, 2 and 4: closed at the start, opening at 130, 132 and
            // 136 ms; phase C closes again later, which is not an open time.
            void Sample(double seconds, int contacts) => controller.TestNear.ResultDataList.Add(new TestResultData
            { TotalTime = (int)(seconds * 10000), TripMonitor = contacts, RepetitionNumber = controller.CurrentRepNumber });
            Sample(0.000, 0b10101);
            Sample(0.130, 0b10100);
            Sample(0.132, 0b10000);
            Sample(0.136, 0b00000);
            Sample(0.200, 0b10000);

            controller.CalculateTestResultOfInstrument();

            Assert.Equal(0.030, timing.Var02, 6);
            Assert.Equal(0.032, timing.Var03, 6);
            Assert.Equal(0.036, timing.Var04, 6);
            Assert.Equal(0.006, timing.Var05, 6);
            // An open test has one operation: the later series stay "not measured".
            Assert.Equal(1e6, timing.Var07);
        }

        // 59 reset ratio on V2 (quantity 3) with a 0.9 ratio: the ramp down ends below the lowest
        // reset level that passes (ratio × setting − tolerance), so the reset is reached.
        [Fact]
        public void NegativeSequenceResetRampEndsBelowTheResetBand()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var relay = controller.TestTemplate.elvotecRelay;
            relay.RelayTestType = RelayTestTypes.Miscellaneous;
            relay.IEC60255127 = IEC_60255_127.ResetRatio_127;
            relay.VoltageProtectionResetTime_127 = 1; // overvoltage
            relay.OperationQuantityResetTime_59_127 = 3;
            relay.StartResetRangeResetRatio_127 = relay.EndResetRangeResetRatio_127 = 0.9;

            controller.InsertElvotecRelayTest();

            var ramps = controller.DtblRampAssessment.Rows.Cast<DataRow>().Select(r => (RampAssessmentData)r[DtblRampAssessmentColumnNames.colObj.ToString()]).ToList();
            Assert.NotEmpty(ramps);
            Assert.All(ramps, r =>
            {
                _Frame ramp = controller.TestNear.FrameList[int.Parse(r.RampState.Substring(1, r.RampState.IndexOf(':') - 1)) - 1];
                Assert.True(ramp.FragFinal.V2_Amplitude.Value < r.Nom.Value - r.DevMinus.Value, ramp.FragFinal.V2_Amplitude.Value + " V, reset " + r.Nom.Value + " V - " + r.DevMinus.Value + " V");
            });
        }

        // 59 and 27 start and operate time on one phase (quantity 0): the fault state ends on the
        // trip contact (C1), where the operate time stops, not on the start contact.
        [Theory]
        [InlineData(1)] // overvoltage (59)
        [InlineData(0)] // undervoltage (27)
        public void SinglePhaseOperateTimeStateEndsOnTheTripContact(int voltageProtection)
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var relay = controller.TestTemplate.elvotecRelay;
            relay.RelayTestType = RelayTestTypes.Miscellaneous;
            relay.IEC60255127 = IEC_60255_127.StartAndOperateTime_127;
            relay.VoltageProtectionStartAndOperateTime_127 = voltageProtection;
            relay.OperationQuantityStartAndOperateTime_59_127 = 0;
            relay.OperationQuantityStartAndOperateTime_27_127 = 0;

            controller.InsertElvotecRelayTest();

            var operate = controller.DtblTimeAssessment.Rows.Cast<DataRow>().Select(r => (TimeAssessmentData)r[DtblTimeAssessmentColumnNames.colObj.ToString()]).Where(t => t.Stop.StartsWith("C1:")).ToList();
            Assert.NotEmpty(operate);
            Assert.All(operate, t => Assert.NotEqual(Trigger.TriggerConditions._X,
                controller.TestNear.FrameList[int.Parse(t.IgnoreAfter.Substring(1, t.IgnoreAfter.IndexOf(':') - 1)) - 1].TriggerSetting.Conditions[0]));
        }

        // A reset time is assessed against the curve between the current tolerance edges, widened
        // by the time tolerance, so the band below the expected time is at least that tolerance.
        [Fact]
        public void ResetTimeBandBelowTheExpectedTimeHoldsTheTimeTolerance()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var relay = controller.TestTemplate.elvotecRelay;
            relay.RelayTestType = RelayTestTypes.Elvotec;
            relay.IEC60255151 = IEC_60255_151.ResetTime;
            relay.Trigger_ResetTime_151 = 1; // the reset is timed on the start contact

            controller.InsertElvotecRelayTest();

            var bands = controller.DtblTimeAssessment.Rows.Cast<DataRow>().Select(r => (TimeAssessmentData)r[DtblTimeAssessmentColumnNames.colObj.ToString()]).ToList();
            Assert.NotEmpty(bands);
            Assert.All(bands, b => Assert.True(Math.Round(b.DevMinus.Value, 6) >= relay.AbsTimeTolResetTime, b.TNom.Value + " s - " + b.DevMinus.Value + " s"));
        }

        // A constant-voltage fault state with reduction allowed keeps a current below Imax: 1 Ω
        // three-phase at VTest = 0.8·Imax asks 0.8·Imax, not Imax.
        [Fact]
        public void ConstantVoltageFaultKeepsACurrentBelowImax()
        {
            _BaseFrag frag = Create(SequencerTestTypes.Normal).TestNear.FrameList[0].FragMain;
            frag.AnalogeOutputMode = AnalogOutputModes.Z_Vconstant;
            frag.FaultType = (int)FaultTypesx.L1L2L3;
            frag.AllowReduction = true;
            frag.ZFault_Amplitude.Value = 1;
            frag.VTest.Value = 0.8 * frag.Imax;

            frag.UpdateValue(frag.VTest);

            Assert.Equal(0.8 * frag.Imax, frag.ITest.Value, 6);
        }

        // The reset ratio ramp falls from above pickup; the start contact, picked up in the state
        // before, drops 1>0 at the reset, so the ramp is triggered on that falling edge.
        [Fact]
        public void ResetRatioRampsTriggerOnTheFallingStartContact()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var relay = controller.TestTemplate.elvotecRelay;
            relay.RelayTestType = RelayTestTypes.Elvotec;
            relay.IEC60255151 = IEC_60255_151.ResetRatioDetermination;
            relay.ProtectionType_ResetRatioDetermination_151 = 1; // one phase

            controller.InsertElvotecRelayTest();

            var ramps = controller.TestNear.FrameList.Where(f => f.Type == FrameType.StepRamp).ToList();
            Assert.Equal(Trigger.TriggerConditions._10, Assert.Single(ramps.Select(f => f.TriggerSetting.Conditions[0]).Distinct()));
        }

        // The state report shows four checked states to a table; an unchecked state among them
        // does not make the next table show them again.
        [Fact]
        public void AllStateReportShowsEachCheckedStateOnce()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            for (int i = 0; i < 5; i++)
                controller.AddState();
            var frames = controller.TestNear.FrameList;
            for (int i = 0; i < frames.Count; i++)
                frames[i].Header = "Step" + (char)('A' + i);
            var hidden = frames[1].Test_Settings.State_Group;
            hidden.Analog_Outputs = hidden.Fault_Calculator = hidden.Binary_Outputs = hidden.Trigger_Details = false;
            // A space-key comment gets a cell only in its own (checked) state's column.
            frames[2].TriggerSetting.CommentForSpaceKey.SText = "CloseBreaker";
            controller.ReportForm.Test_Settings.State_Group.Analog_Outputs = false;
            controller.HtmlData = new System.Text.StringBuilder();

            controller.__________Show_All_State_Data();

            string html = controller.HtmlData.ToString();
            Assert.All(new[] { "StepA", "StepC", "StepD", "StepE", "StepF", "CloseBreaker" }, h => Assert.Single(System.Text.RegularExpressions.Regex.Matches(html, h)));
        }

        // An over/under-voltage test with pickup and drop-off ramps but no time test (its insert
        // starts from empty tables) still reports its ramp and drop-ratio assessments.
        [Fact]
        public void UOVoltageReportHasTheRampAssessmentWithoutTimeRows()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            controller.DtblTimeAssessment.Rows.Clear();
            controller.AddRampAssessmentItem(new RampAssessmentData(controller.XRioData, controller.GlobalSetting, controller.HardwareData));
            controller.AddCalculatedConditionsItem();
            var report = new UV_VoltageReportElement();

            controller.GenerateReportInstrument(report, "", false, false, false, true, false, false, false, false, false, false, false, UOVoltageTestTypes.UOVoltageTest);

            Assert.Contains("Ramp Assessment", report.Assessment);
            Assert.Contains("Drop Ratio Assessment", report.Assessment);
        }

        // A minimum-voltage ramp on a closing coil with 1-pole (OR) logic stops when any main
        // contact closes, as the opening statuses do.
        [Fact]
        public void MinVoltageCloseRampOnOnePoleArmsAllThreeContacts()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.CB);
            controller.TestTemplate.TemplateType = TestTemplateTypes.CBTest;
            controller.TestTemplate.CBtest.CBTestType = CBTestTypes.MinVoltageCB;
            var minVoltage = controller.TestTemplate.CBtest.MinimumVoltage;
            minVoltage.StateType = CB_MinVoltage_StateType.PulseRamp;
            minVoltage.Status = CB_MinVoltage_Status.Close1;
            minVoltage.CBTrigger = CB_MinVoltage_Trigger.Conntact;
            minVoltage.CBTriggerLogic = CB_MinVoltage_Triggerlogic.SinglePole;

            controller.InsertCBTest();

            var conditions = controller.TestNear.FrameList.Last().TriggerSetting.Conditions;
            Assert.Equal(new[] { Trigger.TriggerConditions._01, Trigger.TriggerConditions._01, Trigger.TriggerConditions._01 }, new[] { conditions[0], conditions[2], conditions[4] });
        }

        // The neutral instantaneous pickup injects on L1, so L1 carries the torque angle, as in
        // the other pickup states of the overcurrent test.
        [Fact]
        public void NeutralInstantaneousPickupTurnsTheInjectedCurrent()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            var template = controller.TestTemplate.overCurrentOverUnderVoltage;
            template.OvercurrentType = OvercurrentTypes.Overcurrent;

            controller.InserOverVoltageTest();

            var pickups = controller.TestNear.FrameList.Where(f => f.Header == "Overcurrent: Pickup IN").ToList();
            Assert.Equal(2, pickups.Count);
            Assert.All(pickups, f => Assert.Equal(template.AngleTorqueAngle, f.FragMain.Ia1_Phase.Value, 6));
        }

        // The directional instantaneous pickups on L2 and L3 get the voltages of the L2 and L3
        // pickup states: the injected phase's voltage at 90°, so its current keeps the torque angle
        // to it.
        [Fact]
        public void DirectionalInstantaneousPickupTurnsTheVoltagesWithThePhase()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            controller.TestTemplate.overCurrentOverUnderVoltage.OvercurrentType = OvercurrentTypes.DirectinalOvercurrent;

            controller.InserOverVoltageTest();

            foreach (string phase in new[] { "IL2", "IL3" })
            {
                _BaseFrag pickup = controller.TestNear.FrameList.First(f => f.Header == "DirectinalOvercurrent: Pickup " + phase).FragMain;
                _BaseFrag instantaneous = controller.TestNear.FrameList.Single(f => f.Header == "DirectinalOvercurrent: Ins.Pickup " + phase).FragMain;
                Assert.Equal(new[] { pickup.Va1_Amplitude.Value, pickup.Va2_Amplitude.Value, pickup.Va3_Amplitude.Value, pickup.Va1_Phase.Value, pickup.Va2_Phase.Value, pickup.Va3_Phase.Value },
                    new[] { instantaneous.Va1_Amplitude.Value, instantaneous.Va2_Amplitude.Value, instantaneous.Va3_Amplitude.Value, instantaneous.Va1_Phase.Value, instantaneous.Va2_Phase.Value, instantaneous.Va3_Phase.Value });
            }
        }

        // The automatic quick ramp stops when the contacts meet its quick trigger under AND logic,
        // not at once because the state's own trigger logic is AND.
        [Fact]
        public void AutoQuickStopsWhenAllItsAndContactsMatch()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            _Frame frame = controller.TestNear.FrameList[0];
            frame.TriggerSetting.Logic = Trigger.TriggerLogics.And;
            frame.TriggerSettingForQuick.Logic = Trigger.TriggerLogics.And;
            frame.TriggerSettingForQuick.Conditions[0] = Trigger.TriggerConditions._1;
            controller.TimerAutoForQuick = true;
            var check = typeof(AMProSequencerController).GetMethod("CheckBinaryForAutoUpAutoDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            check.Invoke(controller, new object[] { (byte)0b0, frame, false });
            Assert.Equal(BlockQuickTypes.None, controller.Block_Quick_Stuff);

            check.Invoke(controller, new object[] { (byte)0b1, frame, false });
            Assert.Equal(BlockQuickTypes.AutoWithQuick, controller.Block_Quick_Stuff);
        }

        // A CT ratio table that cannot be worked out (here: no excitation samples) says so.
        [Fact]
        public void RatioTableThatCannotBeCalculatedIsReported()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.CT);
            controller.TestTemplate.TemplateType = TestTemplateTypes.CTTest;
            controller.TestTemplate.CTtest.CTTestType = CTTestTypes.Excitation;
            controller.TestTemplate.CTtest.ExcitationTest.ISRatioTable = true;
            string shown = null;
            controller.ShowMessageBox += (s, e) => { shown = e.Message; return LorroVan.General.AMPro_DialogResult.OK; };

            controller.CalculateTestResultOfInstrument();

            Assert.NotNull(shown);
        }

        // A full table (four checked states) still shows the binary output row and the binary
        // input contacts that its states use.
        [Fact]
        public void AllStateReportShowsBinaryRowsOfAFullTable()
        {
            AMProSequencerController controller = Create(SequencerTestTypes.Normal);
            for (int i = 0; i < 3; i++)
                controller.AddState();
            controller.HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.FirstOutput;
            controller.HardwareData.BinaryOutputConfig.ContactDataList[0].Label = "Out1";
            controller.HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Trip";
            controller.TestNear.FrameList[1].TriggerSetting.Conditions[0] = Trigger.TriggerConditions._01;
            controller.ReportForm.Test_Settings.State_Group.Analog_Outputs = false;
            controller.HtmlData = new System.Text.StringBuilder();

            controller.__________Show_All_State_Data();

            string html = controller.HtmlData.ToString();
            Assert.Contains("Out1", html);
            Assert.Contains("C1: Trip", html);
        }
    }
}
