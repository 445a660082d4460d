/*
 * Builds the test states and timing checks for the start and operate time test of the 59/127
 * voltage element on the relay set up in TestTemplate.elvotecRelay.
 * InsertStartAndOpetateTime_59_127 first adds a zero-voltage state that ends after a fixed
 * timeout. It then adds one fault state that runs until a binary input fires. How the fault state
 * injects voltage depends on OperationQuantityStartAndOperateTime_59_127: one phase, two opposed
 * phases, or the V1 or V2 quantity in V2 output mode. Every fault state gets the same pair of time
 * checks: state start to contact 2 closing, then contact 2 closing to contact 1 closing. It also
 * gets a level check.
 */
namespace LorroVan.AMProSequencer
{
    using QuareLia;
    using QuareLia.Arithmetic;
    using QuareLia.DataManager;
    using static QuareLia.DataManager.Trigger;
    using System;

    public partial class AMProSequencerController : LorroVan.Master.MasterController
    {
        #region پیاده سازی گام های تحت ولتاژ 

        /// <summary>
        /// PhCounter picks the phase or phase pair in modes 0 and 1. Modes 2 and higher ignore it.
        /// If PhCounter is not 1, 2 or 3, all three factors stay 0, so modes 0 and 1 inject no
        /// voltage at all. Each call appends two frames to TestNear. The header strings used by the
        /// assessments are built from FrameList.Count as read after the fault frame is added.
        /// </summary>
        private void InsertStartAndOpetateTime_59_127(int PhCounter)
        {
            // These factors act as per-phase on/off switches, 1 or 0, and are multiplied into the
            // injected amplitude. Their zero start values are what remain if no switch case
            // matches.
            int phase1Factor = 0;
            int phase2Factor = 0;
            int phase3Factor = 0;

            // The first state applies all three voltages at zero and ends on a 0.5 s timeout. It
            // comes before the fault state, so every fault state starts from a zero-voltage
            // condition.
            _Frame frame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);

            TestNear.AddFrame(frame);
            InitialFrame(frame, "");
            frame.HaveUserHeader = true;
            frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            frame.TriggerSetting.TimeOut.Value = 0.5;

            frame.FragMain.Va1_Amplitude.Value = 0;
            frame.FragMain.Va2_Amplitude.Value = 0;
            frame.FragMain.Va3_Amplitude.Value = 0;

            // The level check for the zero-voltage state is tied to it through frame.Header and is
            // added before any fault state exists.
            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = frame.Header
            }, -1);

            // Values 0, 1 and 2 choose single-phase, two-phase and V2-mode V1 injection. Any other
            // value, including negative ones, falls through to the final else branch, which
            // injects V2.
            if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 0)
            {
                // Only the selected phase gets factor 1. For example, PhCounter 2 injects
                // InjectVoltage_59_127 on phase 2 alone, with phases 1 and 3 at zero.
                switch (PhCounter)
                {
                    case 1:
                        phase1Factor = 1;
                        phase2Factor = 0;
                        phase3Factor = 0;
                        break;
                    case 2:
                        phase1Factor = 0;
                        phase2Factor = 1;
                        phase3Factor = 0;
                        break;
                    case 3:
                        phase1Factor = 0;
                        phase2Factor = 0;
                        phase3Factor = 1;
                        break;
                }

                // Reusing the frame variable means the assessments below refer to the fault state,
                // not the zero-voltage state.
                frame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);

                TestNear.AddFrame(frame);
                InitialFrame(frame, "");
                frame.HaveUserHeader = true;
                frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
                // Trigger condition index 0 (trip contact, input 1), as in the other modes. The
                // start-time and trip-time checks below are timed from contact events on inputs 2
                // and 1, so the index here decides which input ends the state.
                frame.TriggerSetting.Conditions[0] = TriggerConditions._0;

                // The amplitude is rounded to three decimals. For example, an inject value of 63.5
                // with factor 1 gives 63.5 on the chosen phase and 0 elsewhere.
                frame.FragMain.Va1_Amplitude.Value = Math.Round(phase1Factor * TestTemplate.elvotecRelay.InjectVoltage_59_127, 3);
                frame.FragMain.Va2_Amplitude.Value = Math.Round(phase2Factor * TestTemplate.elvotecRelay.InjectVoltage_59_127, 3);
                frame.FragMain.Va3_Amplitude.Value = Math.Round(phase3Factor * TestTemplate.elvotecRelay.InjectVoltage_59_127, 3);

                // All phase angles are 0 here. Only one phase carries voltage in this mode, so the
                // angles of the other two have no effect.
                frame.FragMain.Va1_Phase.Value = 0;
                frame.FragMain.Va2_Phase.Value = 0;
                frame.FragMain.Va3_Phase.Value = 0;

                TimeAssessmentData timeAssessmentDataItem;

                // This first check times from the fault state start to contact 2
                // (ContactDataList[1]) going 0>1. TNom is the start time, and DevMinus is set so
                // that TNom minus DevMinus is always 0.01 while DevPlus is 0. For example, a start
                // time of 0.04 gives DevMinus 0.03. ContactDataList must hold at least two
                // entries, or the indexing here fails.
                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127
                    },
                    DevMinus =
                    {
                        Value =  TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127 - 0.01
                    },
                    DevPlus =
                    {
                        Value = 0
                    }
                };

                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);


                // The second check times from contact 2 going 0>1 to contact 1
                // (ContactDataList[0]) going 0>1. The tolerance on both sides is the larger of the
                // relative and absolute tolerances. For example, TimeSetting_127 of 2 s, Rel 5 and
                // Abs 0.04 give max(2*5/100, 0.04) = 0.1 s.
                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.TimeSetting_127
                    },
                    DevMinus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    },
                    DevPlus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    }
                };

                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);

                // The level check is tied to the fault state through its header, as the first one
                // was to the zero-voltage state.
                this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = frame.Header
                }, -1);

            }
            else if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 1)
            {
                // Each case switches on two adjacent phases: 1 gives phases 1 and 2, 2 gives
                // phases 2 and 3, and 3 gives phases 3 and 1. The phase switch below sets one of
                // each pair to 180 degrees.
                switch (PhCounter)
                {
                    case 1:
                        phase1Factor = 1;
                        phase2Factor = 1;
                        phase3Factor = 0;
                        break;
                    case 2:
                        phase1Factor = 0;
                        phase2Factor = 1;
                        phase3Factor = 1;
                        break;
                    case 3:
                        phase1Factor = 1;
                        phase2Factor = 0;
                        phase3Factor = 1;
                        break;
                }

                frame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);

                TestNear.AddFrame(frame);
                InitialFrame(frame, "");
                frame.HaveUserHeader = true;
                frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
                // Uses the same trigger index as mode 0, so the same binary-input event ends the
                // fault state in every mode.
                frame.TriggerSetting.Conditions[0] = TriggerConditions._0;

                // Each active phase gets half the inject value. With the two active phases 180
                // degrees apart, the difference between them equals the full inject value. For
                // example, 63.5 gives 31.75 at 0 degrees and 31.75 at 180 degrees, 63.5 apart.
                frame.FragMain.Va1_Amplitude.Value = Math.Round(0.5 * phase1Factor * TestTemplate.elvotecRelay.InjectVoltage_59_127, 3);
                frame.FragMain.Va2_Amplitude.Value = Math.Round(0.5 * phase2Factor * TestTemplate.elvotecRelay.InjectVoltage_59_127, 3);
                frame.FragMain.Va3_Amplitude.Value = Math.Round(0.5 * phase3Factor * TestTemplate.elvotecRelay.InjectVoltage_59_127, 3);


                // The phase set to 180 degrees is the second phase of the pair chosen above: phase
                // 2 for case 1, phase 3 for case 2 and phase 1 for case 3. The idle phase stays at
                // 0 with zero amplitude. If PhCounter is not 1, 2 or 3, no angle is written here.
                switch (PhCounter)
                {
                    case 1:
                        frame.FragMain.Va1_Phase.Value = 0;
                        frame.FragMain.Va2_Phase.Value = 180;
                        frame.FragMain.Va3_Phase.Value = 0;
                        break;
                    case 2:
                        frame.FragMain.Va1_Phase.Value = 0;
                        frame.FragMain.Va2_Phase.Value = 0;
                        frame.FragMain.Va3_Phase.Value = 180;
                        break;
                    case 3:
                        frame.FragMain.Va1_Phase.Value = 180;
                        frame.FragMain.Va2_Phase.Value = 0;
                        frame.FragMain.Va3_Phase.Value = 0;
                        break;
                }


                TimeAssessmentData timeAssessmentDataItem;

                // The start-time check is built exactly as in mode 0. Its label uses
                // FrameList.Count after the fault frame was added, so the check points at the
                // fault state and not the zero-voltage state.
                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127
                    },
                    DevMinus =
                    {
                        Value =  TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127 - 0.01
                    },
                    DevPlus =
                    {
                        Value = 0
                    }
                };
                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);


                // The trip-time tolerance formula matches mode 0. A change to the tolerance rule
                // has to be made in all four branches to keep them consistent.
                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.TimeSetting_127
                    },
                    DevMinus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    },
                    DevPlus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    }
                };

                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);
                this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = frame.Header
                }, -1);

            }
            else if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_59_127 == 2)
            {

                // This mode does not use PhCounter, so every call builds the same fault state
                // regardless of phase.
                frame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);

                TestNear.AddFrame(frame);
                InitialFrame(frame, "");
                frame.HaveUserHeader = true;
                frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;

                // Switching the output mode to V2 makes the V1_Amplitude and V2_Amplitude fields
                // the quantities in use for this frame instead of the per-phase Va fields.
                frame.FragMain.AnalogeOutputMode = AnalogOutputModes.V2;
                frame.TriggerSetting.Conditions[0] = TriggerConditions._0;

                // Only V1 is written here. V2 keeps whatever value the frame already had after
                // InitialFrame, unlike the else branch, which zeroes the quantity it does not use.
                frame.FragMain.V1_Amplitude.Value = TestTemplate.elvotecRelay.InjectVoltage_59_127;
                // UpdateValue and UpdateRowVisiblity run after the output mode and amplitude are
                // set, so both act on the V2-mode settings of this frame.
                frame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.User);
                frame.FragMain.UpdateRowVisiblity();

                TimeAssessmentData timeAssessmentDataItem;

                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127
                    },
                    DevMinus =
                    {
                        Value =  TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127 - 0.01
                    },
                    DevPlus =
                    {
                        Value = 0
                    }
                };

                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);


                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.TimeSetting_127
                    },
                    DevMinus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    },
                    DevPlus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    }
                };

                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);
                this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = frame.Header
                }, -1);
            }
            else
            {
                // This branch handles mode 3 and every other value not matched above. It also
                // ignores PhCounter.
                frame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);

                TestNear.AddFrame(frame);
                InitialFrame(frame, "");
                frame.HaveUserHeader = true;
                frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;

                frame.FragMain.AnalogeOutputMode = AnalogOutputModes.V2;
                frame.TriggerSetting.Conditions[0] = TriggerConditions._0;

                // V2 carries the inject value, and V1 is set to zero so that only V2 is applied in
                // this state.
                frame.FragMain.V2_Amplitude.Value = TestTemplate.elvotecRelay.InjectVoltage_59_127;
                frame.FragMain.V1_Amplitude.Value = 0;

                // As in mode 2, the refresh calls follow the amplitude writes so they see the
                // final V1 and V2 values.
                frame.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.User);
                frame.FragMain.UpdateRowVisiblity();

                TimeAssessmentData timeAssessmentDataItem;

                // The start-time check is the same as in the other modes: from the state start to
                // contact 2 closing, with an acceptance floor of 0.01 below TNom and no margin
                // above it.
                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127
                    },
                    DevMinus =
                    {
                        Value =  TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127 - 0.01
                    },
                    DevPlus =
                    {
                        Value = 0
                    }
                };

                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);


                // The operate-time check matches the other three branches. It starts at contact 2
                // closing, so it measures only the delay after the start contact and not the total
                // time from fault inception.
                timeAssessmentDataItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = frame.Header,
                    IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + frame.Header,
                    Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                    Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1",
                    TNom =
                    {
                        Value = TestTemplate.elvotecRelay.TimeSetting_127
                    },
                    DevMinus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    },
                    DevPlus =
                    {
                        Value = Math.Max(TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100,TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127)
                    }
                };

                this.AddTimeAssessmentItem(timeAssessmentDataItem, -1);
                // The level check on the fault state is added last, after both time checks, as in
                // every other branch.
                this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = frame.Header
                }, -1);
            }
        }
        #endregion
    }
}
