/*
 * Builds relay test states: each method appends one or more frames to TestNear, sets how each
 * frame ends, its trigger and its current or voltage values, and registers matching ramp and level
 * assessment items. The ramp methods turn a frame into a step ramp with a start value (FragMain),
 * a step (FragDelta) and an end value (FragFinal), then have the frame compute its ramp. The ramp
 * assessment's nominal and deviation use the same accuracy figures as the ramp span. Order
 * matters: each RampState label is "S" plus TestNear.FrameList.Count, read after the ramp frame is
 * added and before any later frame. All methods read the controller's shared XRioData,
 * HardwareData, GlobalSetting and TestTemplate.
 */
using QuareLia;
using System;
using System.Linq;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Adds a pickup step ramp on one phase current around a test point inside the pickup
        /// range, then a 0.5 s zero-current state. PhCounter picks the phase (1 to 3), and
        /// TestPoint indexes TestTemplate.elvotecRelay.TestPoints, whose entries are percentages of
        /// the range.
        /// </summary>
        private void InsertAccuracyOfSettingValue(string header, TriggerConditions TriggerConditions, double PickupRangeStartAccuracyOfSettingValue, double PickupRangeEndAccuracyOfSettingValues, int PhCounter, int TestPoint)
        {
            // Test point current, rounded to 2 decimals. Example: start 1, end 5,
            // TestPoints[TestPoint] 50 gives 1 + 4 * 50 / 100 = 3.
            double CurrentBase = 0;
            double tp = 0;
            // Exactly one factor becomes 1 for PhCounter 1 to 3. Every amplitude below is
            // multiplied by its factor, so the other two phases stay at 0.
            int phase1Factor = 0, phase2Factor = 0, phase3Factor = 0;

            _Frame TmpFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(TmpFrame);
            InitialFrame(TmpFrame, header);
            TmpFrame.HaveUserHeader = true;
            // The frame ends on timeout, although trigger condition 0 is also set.
            TmpFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            TmpFrame.TriggerSetting.Conditions[0] = TriggerConditions;
            // After this call, FragMain gets the lower start current, FragDelta the step, and
            // FragFinal the upper end current.
            TmpFrame.ChangeType(FrameType.StepRamp);
            TmpFrame.FragDelta.RampTime.Value = TestTemplate.elvotecRelay.StepTime_AccuracyOfSettingValue_151;

            //Isetting%
            CurrentBase = Math.Round(PickupRangeStartAccuracyOfSettingValue + (PickupRangeEndAccuracyOfSettingValues - PickupRangeStartAccuracyOfSettingValue) *
                                    (TestTemplate.elvotecRelay.TestPoints[TestPoint]) / 100, 2);
            // Any PhCounter other than 1, 2 or 3 leaves all three factors at 0, so the frame ramps
            // no current at all.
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
            // The absolute tolerance is used when it is larger than the relative tolerance at
            // CurrentBase. Example: Abs 0.05, Rel 5, CurrentBase 0.5 gives 0.05 > 0.025, so the
            // absolute branch runs. With CurrentBase 3 it is 0.05 > 0.15, which is false, so the
            // relative branch runs.
            if (TestTemplate.elvotecRelay.Abs_Accuracy_AccuracyOfSettingValue_151 > CurrentBase * TestTemplate.elvotecRelay.Rel_Accuracy_AccuracyOfSettingValue_151 / 100)
            {
                tp = TestTemplate.elvotecRelay.Abs_Accuracy_AccuracyOfSettingValue_151;
                // The start is two tolerances below CurrentBase and clamped at 0. Example: 0.5 - 2
                // * 0.05 = 0.4.
                TmpFrame.FragMain.Ia1_Amplitude.Value = Math.Round(phase1Factor * (CurrentBase - 2 * tp) > 0 ? phase1Factor * (CurrentBase - 2 * tp) : 0, 3);
                TmpFrame.FragMain.Ia2_Amplitude.Value = Math.Round(phase2Factor * (CurrentBase - 2 * tp) > 0 ? phase2Factor * (CurrentBase - 2 * tp) : 0, 3);
                TmpFrame.FragMain.Ia3_Amplitude.Value = Math.Round(phase3Factor * (CurrentBase - 2 * tp) > 0 ? phase3Factor * (CurrentBase - 2 * tp) : 0, 3);
                TmpFrame.FragMain.Ia1_Phase.Value = 0;
                TmpFrame.FragMain.Ia2_Phase.Value = 0;
                TmpFrame.FragMain.Ia3_Phase.Value = 0;
                // The step is a tenth of the tolerance, with a floor of 0.001. Example: tp 0.05
                // gives 0.005.
                TmpFrame.FragDelta.Ia1_Amplitude.Value = Math.Round(phase1Factor * (0.1 * tp > 0.001 ? 0.1 * tp : 0.001), 3);
                TmpFrame.FragDelta.Ia2_Amplitude.Value = Math.Round(phase2Factor * (0.1 * tp > 0.001 ? 0.1 * tp : 0.001), 3);
                TmpFrame.FragDelta.Ia3_Amplitude.Value = Math.Round(phase3Factor * (0.1 * tp > 0.001 ? 0.1 * tp : 0.001), 3);
                TmpFrame.FragDelta.Ia1_Phase.Value = 0;
                TmpFrame.FragDelta.Ia2_Phase.Value = 0;
                TmpFrame.FragDelta.Ia3_Phase.Value = 0;
                // The end is GT times CurrentBase plus two tolerances. Example: GT 1 gives 0.5 +
                // 0.1 = 0.6.
                TmpFrame.FragFinal.Ia1_Amplitude.Value = Math.Round(phase1Factor * (TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151 * CurrentBase + 2 * tp), 3);
                TmpFrame.FragFinal.Ia2_Amplitude.Value = Math.Round(phase2Factor * (TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151 * CurrentBase + 2 * tp), 3);
                TmpFrame.FragFinal.Ia3_Amplitude.Value = Math.Round(phase3Factor * (TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151 * CurrentBase + 2 * tp), 3);
                TmpFrame.FragFinal.Ia1_Phase.Value = 0;
                TmpFrame.FragFinal.Ia2_Phase.Value = 0;
                TmpFrame.FragFinal.Ia3_Phase.Value = 0;
                // Runs only after FragMain, FragDelta and FragFinal are all filled.
                TmpFrame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
            }
            else
            {
                // Converts the relative accuracy from a percentage to a fraction, e.g. 5 becomes
                // 0.05.
                tp = TestTemplate.elvotecRelay.Rel_Accuracy_AccuracyOfSettingValue_151 / 100;
                // The factor appears only in the test, not in the value. A selected phase
                // therefore gets CurrentBase * (1 - 2tp) when that is positive, and the other
                // phases get 0. Example: 3 * 0.9 = 2.7.
                TmpFrame.FragMain.Ia1_Amplitude.Value = Math.Round(phase1Factor * (CurrentBase * (1 - 2 * tp)) > 0 ? CurrentBase * (1 - 2 * tp) : 0, 3);
                TmpFrame.FragMain.Ia2_Amplitude.Value = Math.Round(phase2Factor * (CurrentBase * (1 - 2 * tp)) > 0 ? CurrentBase * (1 - 2 * tp) : 0, 3);
                TmpFrame.FragMain.Ia3_Amplitude.Value = Math.Round(phase3Factor * (CurrentBase * (1 - 2 * tp)) > 0 ? CurrentBase * (1 - 2 * tp) : 0, 3);
                TmpFrame.FragMain.Ia1_Phase.Value = 0;
                TmpFrame.FragMain.Ia2_Phase.Value = 0;
                TmpFrame.FragMain.Ia3_Phase.Value = 0;
                // The step is CurrentBase * 0.1tp, with a floor of 0.001. Example: 3 * 0.005 =
                // 0.015.
                TmpFrame.FragDelta.Ia1_Amplitude.Value = Math.Round(phase1Factor * (CurrentBase * (0.1 * tp) > 0.001 ? CurrentBase * (0.1 * tp) : 0.001), 3);
                TmpFrame.FragDelta.Ia2_Amplitude.Value = Math.Round(phase2Factor * (CurrentBase * (0.1 * tp) > 0.001 ? CurrentBase * (0.1 * tp) : 0.001), 3);
                TmpFrame.FragDelta.Ia3_Amplitude.Value = Math.Round(phase3Factor * (CurrentBase * (0.1 * tp) > 0.001 ? CurrentBase * (0.1 * tp) : 0.001), 3);
                TmpFrame.FragDelta.Ia1_Phase.Value = 0;
                TmpFrame.FragDelta.Ia2_Phase.Value = 0;
                TmpFrame.FragDelta.Ia3_Phase.Value = 0;
                // The end is GT * CurrentBase * (1 + 2tp). Example: GT 1 gives 3 * 1.1 = 3.3.
                TmpFrame.FragFinal.Ia1_Amplitude.Value = Math.Round(phase1Factor * TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151 * CurrentBase * (1 + 2 * tp), 3);
                TmpFrame.FragFinal.Ia2_Amplitude.Value = Math.Round(phase2Factor * TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151 * CurrentBase * (1 + 2 * tp), 3);
                TmpFrame.FragFinal.Ia3_Amplitude.Value = Math.Round(phase3Factor * TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151 * CurrentBase * (1 + 2 * tp), 3);
                TmpFrame.FragFinal.Ia1_Phase.Value = 0;
                TmpFrame.FragFinal.Ia2_Phase.Value = 0;
                TmpFrame.FragFinal.Ia3_Phase.Value = 0;
                TmpFrame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
            }
            // The nominal pickup is GT * CurrentBase. Both deviations are the larger of the
            // relative and absolute accuracy. Example: Rel 5, CurrentBase 3, GT 1, Abs 0.05 gives
            // max(0.15, 0.05) = 0.15. The condition watches the first binary input going 0>1.
            RampAssessmentData TmpRA = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = TmpFrame.Header,
                RampState = "S" + TestNear.FrameList.Count + ": " + TmpFrame.Header,
                Condition = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1",
                Signal = "I L" + PhCounter + ": I L" + PhCounter + "->Amplitude",
                Nom = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151 * CurrentBase, Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems },
                DevMinus = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, Math.Max((TestTemplate.elvotecRelay.Rel_Accuracy_AccuracyOfSettingValue_151 * CurrentBase * TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151) / 100, TestTemplate.elvotecRelay.Abs_Accuracy_AccuracyOfSettingValue_151), Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems },
                DevPlus = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, Math.Max((TestTemplate.elvotecRelay.Rel_Accuracy_AccuracyOfSettingValue_151 * CurrentBase * TestTemplate.elvotecRelay.GT_AccuracyOfSettingValue_151) / 100, TestTemplate.elvotecRelay.Abs_Accuracy_AccuracyOfSettingValue_151), Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
            };
            // The ramp frame gets both a ramp assessment and a level assessment.
            AddRampAssessmentItem(TmpRA);
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = TmpFrame.Header });


            // Second frame with an empty header. It sets all three currents to 0 and ends after a
            // fixed timeout.
            TmpFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(TmpFrame);
            InitialFrame(TmpFrame, "");
            TmpFrame.HaveUserHeader = true;
            TmpFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            {
                // Timeout of 0.5 for the zero-current state.
                TmpFrame.TriggerSetting.TimeOut.Value = 0.5;
            }
            TmpFrame.FragMain.Ia1_Amplitude.Value = 0;
            TmpFrame.FragMain.Ia2_Amplitude.Value = 0;
            TmpFrame.FragMain.Ia3_Amplitude.Value = 0;
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = TmpFrame.Header });
        }

        /// <summary>
        /// Adds three states: zero current for 1, then a high current on the chosen phase so the
        /// relay picks up, then a step ramp downward to find the reset level. Only the third state
        /// gets a ramp assessment.
        /// </summary>
        private void InsertResetRatioDetermination(string headerNormal, string headerStep, double PickupRangeStartResetRatioDetermination, double PickupRangeEndResetRatioDetermination, int PhCounter, int TestPoint)
        {
            // Expected reset current. It stays 0 when the reset characteristic is neither 0 nor 1.
            double resetNominal = 0;  // nominal of ramping assessment;
            double tp = 0;
            // Assessment condition text. It is set only for reset characteristics 0 and 1.
            string tripCondition = "";

            int phase1Factor = 0, phase2Factor = 0, phase3Factor = 0;
            // Same phase selection as in InsertAccuracyOfSettingValue. Outside 1 to 3 all currents
            // stay 0.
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

            // First state: all currents at 0 until a 1-unit timeout.
            _Frame TmpFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(TmpFrame);
            InitialFrame(TmpFrame, headerNormal);
            TmpFrame.HaveUserHeader = true;
            TmpFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            TmpFrame.TriggerSetting.TimeOut.Value = 1;
            TmpFrame.FragMain.Ia1_Amplitude.Value = 0;
            TmpFrame.FragMain.Ia2_Amplitude.Value = 0;
            TmpFrame.FragMain.Ia3_Amplitude.Value = 0;
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = TmpFrame.Header });

            // Second state: 5 × Isetting on the selected phase, capped at 60. Example: Isetting 2
            // gives 10, and Isetting 15 gives 75, which is capped to 60. Unselected phases give 0
            // < 60, so they stay 0.
            TmpFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(TmpFrame);
            InitialFrame(TmpFrame, headerNormal);
            TmpFrame.HaveUserHeader = true;
            TmpFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            TmpFrame.TriggerSetting.Conditions[0] = TriggerConditions._1;
            TmpFrame.FragMain.Ia1_Amplitude.Value = phase1Factor * (5 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination) < 60 ? phase1Factor * (5 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination) : 60;
            TmpFrame.FragMain.Ia2_Amplitude.Value = phase2Factor * (5 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination) < 60 ? phase2Factor * (5 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination) : 60;
            TmpFrame.FragMain.Ia3_Amplitude.Value = phase3Factor * (5 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination) < 60 ? phase3Factor * (5 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination) : 60;
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = TmpFrame.Header });

            // Third state: the step ramp whose trip or reset point is assessed.
            TmpFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(TmpFrame);
            InitialFrame(TmpFrame, headerStep);
            TmpFrame.HaveUserHeader = true;
            TmpFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            TmpFrame.ChangeType(FrameType.StepRamp);
            TmpFrame.FragDelta.RampTime.Value = TestTemplate.elvotecRelay.StepTime_ResetRatioDetermination_151;
            // The reset characteristic decides the expected reset current and which binary input
            // transition ends the ramp.
            switch (TestTemplate.elvotecRelay.ResetCharacteristicResetRatioDetermination)
            {
                case 0:
                    // Characteristic 0: reset ratio percent × GT × Isetting. Example: 95, GT 1,
                    // Isetting 2 gives 0.95 * 1 * 2 = 1.9. The ramp is watched for the first input
                    // falling 1>0.
                    resetNominal = (TestTemplate.elvotecRelay.ResetRatioInstant_ResetRatioDetermination_151 /
                                     100) * TestTemplate.elvotecRelay.GT_ResetRatioDetermination_151 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination;
                    tripCondition = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 1>0";
                    TmpFrame.TriggerSetting.Conditions[0] = TriggerConditions._10;
                    break;
                case 1:
                    // Characteristic 1 uses the disk emulation ratio times Isetting, and GT is not
                    // applied.
                    resetNominal = (TestTemplate.elvotecRelay.ResetRatioDiskEmulation_ResetRatioDetermination_151 /100
                                  ) * TestTemplate.elvotecRelay.IsettingResetRatioDetermination;
                    // Trigger 0 watches the first input falling 1>0. Any other value watches the
                    // second input rising 0>1 through condition slot 1.
                    if (TestTemplate.elvotecRelay.Trigger_ResetRatioDetermination_151 == 0)
                    {
                        tripCondition = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 1>0";
                        TmpFrame.TriggerSetting.Conditions[0] = TriggerConditions._10;
                    }
                    else
                    {
                        tripCondition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
                        TmpFrame.TriggerSetting.Conditions[1] = TriggerConditions._1;
                    }
                    break;
                // For other characteristics no trigger condition is set here, resetNominal stays 0
                // and tripCondition stays empty.
                default:
                    break;
            }
            // The tolerance choice uses Isetting, not resetNominal. Example: Abs 0.05, Rel 5,
            // Isetting 2 gives 0.05 > 0.1, which is false, so the relative branch runs.
            if (TestTemplate.elvotecRelay.Abs_Accuracy_ResetRatioDetermination_151 > TestTemplate.elvotecRelay.IsettingResetRatioDetermination * TestTemplate.elvotecRelay.Rel_Accuracy_ResetRatioDetermination_151 / 100)
            {
                tp = TestTemplate.elvotecRelay.Abs_Accuracy_ResetRatioDetermination_151;
                // The start is above the pickup level, at GT * Isetting + 2tp. The ramp then runs
                // down to FragFinal.
                TmpFrame.FragMain.Ia1_Amplitude.Value = Math.Round(phase1Factor * (TestTemplate.elvotecRelay.GT_ResetRatioDetermination_151 * (TestTemplate.elvotecRelay.IsettingResetRatioDetermination)
                    + 2 * tp), 3);
                TmpFrame.FragMain.Ia2_Amplitude.Value = Math.Round(phase2Factor * (TestTemplate.elvotecRelay.GT_ResetRatioDetermination_151 * (TestTemplate.elvotecRelay.IsettingResetRatioDetermination)
                    + 2 * tp), 3);
                TmpFrame.FragMain.Ia3_Amplitude.Value = Math.Round(phase3Factor * (TestTemplate.elvotecRelay.GT_ResetRatioDetermination_151 * (TestTemplate.elvotecRelay.IsettingResetRatioDetermination)
                    + 2 * tp), 3);
                TmpFrame.FragMain.Ia1_Phase.Value = 0;
                TmpFrame.FragMain.Ia2_Phase.Value = 0;
                TmpFrame.FragMain.Ia3_Phase.Value = 0;
                // The step is a tenth of the absolute tolerance, with a floor of 0.001.
                TmpFrame.FragDelta.Ia1_Amplitude.Value = Math.Round(phase1Factor * (0.1 * tp > 0.001 ? 0.1 * tp : 0.001), 3);
                TmpFrame.FragDelta.Ia2_Amplitude.Value = Math.Round(phase2Factor * (0.1 * tp > 0.001 ? 0.1 * tp : 0.001), 3);
                TmpFrame.FragDelta.Ia3_Amplitude.Value = Math.Round(phase3Factor * (0.1 * tp > 0.001 ? 0.1 * tp : 0.001), 3);
                // The end is two absolute tolerances below the expected reset current.
                TmpFrame.FragFinal.Ia1_Amplitude.Value = Math.Round(phase1Factor * (resetNominal - 2 * tp), 3);
                TmpFrame.FragFinal.Ia2_Amplitude.Value = Math.Round(phase2Factor * (resetNominal - 2 * tp), 3);
                TmpFrame.FragFinal.Ia3_Amplitude.Value = Math.Round(phase3Factor * (resetNominal - 2 * tp), 3);
                TmpFrame.FragFinal.Ia1_Phase.Value = 0;
                TmpFrame.FragFinal.Ia2_Phase.Value = 0;
                TmpFrame.FragFinal.Ia3_Phase.Value = 0;
            }
            else
            {
                // Relative accuracy as a fraction, e.g. 5 becomes 0.05.
                tp = TestTemplate.elvotecRelay.Rel_Accuracy_ResetRatioDetermination_151 / 100;
                // The start is GT * Isetting * (1 + 2tp). Example: 1 * 2 * 1.1 = 2.2.
                TmpFrame.FragMain.Ia1_Amplitude.Value = Math.Round(phase1Factor * (TestTemplate.elvotecRelay.GT_ResetRatioDetermination_151 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (1 + 2 * tp)), 3);
                TmpFrame.FragMain.Ia2_Amplitude.Value = Math.Round(phase2Factor * (TestTemplate.elvotecRelay.GT_ResetRatioDetermination_151 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (1 + 2 * tp)), 3);
                TmpFrame.FragMain.Ia3_Amplitude.Value = Math.Round(phase3Factor * (TestTemplate.elvotecRelay.GT_ResetRatioDetermination_151 * TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (1 + 2 * tp)), 3);
                TmpFrame.FragMain.Ia1_Phase.Value = 0;
                TmpFrame.FragMain.Ia2_Phase.Value = 0;
                TmpFrame.FragMain.Ia3_Phase.Value = 0;
                // The step is Isetting * 0.1tp, with a floor of 0.001. Example: 2 * 0.005 = 0.01.
                TmpFrame.FragDelta.Ia1_Amplitude.Value = Math.Round(phase1Factor * (TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (0.1 * tp) > 0.001 ? TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (0.1 * tp) : 0.001), 3);
                TmpFrame.FragDelta.Ia2_Amplitude.Value = Math.Round(phase2Factor * (TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (0.1 * tp) > 0.001 ? TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (0.1 * tp) : 0.001), 3);
                TmpFrame.FragDelta.Ia3_Amplitude.Value = Math.Round(phase3Factor * (TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (0.1 * tp) > 0.001 ? TestTemplate.elvotecRelay.IsettingResetRatioDetermination * (0.1 * tp) : 0.001), 3);
                // The end is resetNominal * (1 - 2tp). Example: 1.9 * 0.9 = 1.71.
                TmpFrame.FragFinal.Ia1_Amplitude.Value = Math.Round(phase1Factor * (resetNominal ) * (1 - 2 * tp), 3);
                TmpFrame.FragFinal.Ia2_Amplitude.Value = Math.Round(phase2Factor * (resetNominal) * (1 - 2 * tp), 3);
                TmpFrame.FragFinal.Ia3_Amplitude.Value = Math.Round(phase3Factor * (resetNominal) * (1 - 2 * tp), 3);
                TmpFrame.FragFinal.Ia1_Phase.Value = 0;
                TmpFrame.FragFinal.Ia2_Phase.Value = 0;
                TmpFrame.FragFinal.Ia3_Phase.Value = 0;
            }
            // Shared by both tolerance branches and run after all fragments are set.
            TmpFrame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
            // The nominal is resetNominal. Both deviations are max(resetNominal × Rel / 100, Abs).
            // Example: max(1.9 * 0.05, 0.05) = 0.095. The condition is the text chosen by the
            // reset characteristic.
            RampAssessmentData TmpRA = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = TmpFrame.Header,
                RampState = "S" + TestNear.FrameList.Count + ": " + TmpFrame.Header,
                Condition = tripCondition,
                Signal = "I L" + PhCounter + ": I L" + PhCounter + "->Amplitude",
                Nom = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, resetNominal, Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems },
                DevMinus = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, Math.Max((resetNominal * TestTemplate.elvotecRelay.Rel_Accuracy_ResetRatioDetermination_151) / 100, TestTemplate.elvotecRelay.Abs_Accuracy_ResetRatioDetermination_151), Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems },
                DevPlus = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, Math.Max((resetNominal * TestTemplate.elvotecRelay.Rel_Accuracy_ResetRatioDetermination_151) / 100, TestTemplate.elvotecRelay.Abs_Accuracy_ResetRatioDetermination_151), Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
            };
            AddRampAssessmentItem(TmpRA);
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = TmpFrame.Header });
        }

        /// <summary>
        /// Adds one step ramp that ends on a binary input, for an instantaneous pickup test. The
        /// caller supplies the voltages, the starting currents, the ramp end current, the timeout,
        /// the assessment signal, the nominal and the deviation.
        /// </summary>
        private void InsertStateInstantaneousPickup(string header, TriggerConditions TriggerConditions, int AmplitudeVoltagePhase
                                    , double VoltageStart, double Va1_Phase, double Va2_Phase, double Va3_Phase, double Ia1_Amplitude, double Ia2_Amplitude
                                    , double Ia3_Amplitude, double Ia1_Phase, double Ia2_Phase, double Ia3_Phase, double CurrentFinalIns, string strColSignal
                                    , double TimeForEachState, double CurrentPickupIns, double CurrentDev)
        {

            _Frame TmpFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(TmpFrame);
            InitialFrame(TmpFrame, header);
            TmpFrame.HaveUserHeader = true;
            // The state ends on a binary input, unlike the timeout states above.
            TmpFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
            TmpFrame.TriggerSetting.Conditions[0] = TriggerConditions;
            // The selected phase carries the voltage, as in the pickup and drop-off states.
            (AmplitudeVoltagePhase == 2 ? TmpFrame.FragMain.Va2_Amplitude : AmplitudeVoltagePhase == 3 ? TmpFrame.FragMain.Va3_Amplitude : TmpFrame.FragMain.Va1_Amplitude).Value = VoltageStart;
            TmpFrame.FragMain.Va1_Phase.Value = Va1_Phase;
            TmpFrame.FragMain.Va2_Phase.Value = Va2_Phase;
            TmpFrame.FragMain.Va3_Phase.Value = Va3_Phase;
            TmpFrame.FragMain.Ia1_Amplitude.Value = Ia1_Amplitude;
            TmpFrame.FragMain.Ia2_Amplitude.Value = Ia2_Amplitude;
            TmpFrame.FragMain.Ia3_Amplitude.Value = Ia3_Amplitude;
            TmpFrame.FragMain.Ia1_Phase.Value = Ia1_Phase;
            TmpFrame.FragMain.Ia2_Phase.Value = Ia2_Phase;
            TmpFrame.FragMain.Ia3_Phase.Value = Ia3_Phase;
            // Turned into a step ramp after FragMain is filled, so the start values above are
            // already set.
            TmpFrame.ChangeType(FrameType.StepRamp);

            // The end current is set only for phase 1, 2 or 3. Other values leave FragFinal
            // untouched, even though the voltage still went to Va1.
            switch (AmplitudeVoltagePhase)
            {
                case 1:
                    TmpFrame.FragFinal.Ia1_Amplitude.Value = CurrentFinalIns;
                    break;
                case 2:
                    TmpFrame.FragFinal.Ia2_Amplitude.Value = CurrentFinalIns;
                    break;
                case 3:
                    TmpFrame.FragFinal.Ia3_Amplitude.Value = CurrentFinalIns;
                    break;
                default:
                    break;
            }
            
            TmpFrame.TriggerSetting.TimeOut.Value = TimeForEachState;
            // Runs after the end current and the timeout are set.
            TmpFrame.CalculateDeltaForContinueRamp();
              
            // Stays empty when no trigger input is configured, i.e. TriggerIndex is -1.
            string tripCondition = "";

            if (TestTemplate.overCurrentOverUnderVoltage.TriggerIndex != -1)
            {
                // Labels of only the binary inputs whose Target is not None, kept in list order.
                // TriggerIndex indexes this filtered list, not ContactDataList.
                List<string> triggerItems = HardwareData.BinaryInputConfig.ContactDataList.Where(contact => contact.Target != BinaryInputContactTargets.None).Select(contact => contact.Label).ToList();
                // Picks the first trip name that contains the input label and a transition: "0>1"
                // for condition _0, "1>0" otherwise. First throws InvalidOperationException when
                // no name matches, and an out-of-range TriggerIndex throws
                // ArgumentOutOfRangeException.
                tripCondition = TripNamesNonTransientRampAssessment.First(name => name.Contains(triggerItems[TestTemplate.overCurrentOverUnderVoltage.TriggerIndex]) && name.Contains(TriggerConditions == TriggerConditions._0 ? "0>1" : "1>0"));
            }

            // The nominal and the symmetric deviations are taken directly from the arguments.
            RampAssessmentData TmpRA = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = TmpFrame.Header,
                RampState = "S" + TestNear.FrameList.Count + ": " + TmpFrame.Header,
                Condition = tripCondition,
                Signal = strColSignal,
                Nom = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, CurrentPickupIns, Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems },
                DevMinus = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, CurrentDev, Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems },
                DevPlus = new Content(GlobalSetting, FormatTypes.Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, CurrentDev, Constants.DoubleMax, Constants.DoubleMin, false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
            };
            AddRampAssessmentItem(TmpRA);
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = TmpFrame.Header });

        }

        /// <summary>
        /// Adds a state that waits for a space key press and shows the given text, with a level
        /// assessment but no ramp assessment.
        /// </summary>
        private void InsertFirstStateOverUnderVoltage(string header, string TriggerSettingSText)
        {
            _Frame TmpFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(TmpFrame);
            InitialFrame(TmpFrame, header);
            TmpFrame.HaveUserHeader = true;
            // This state has no timeout or binary input end, so the sequence waits at it for the
            // key press.
            TmpFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;
            {
                TmpFrame.TriggerSetting.CommentForSpaceKey.SText = TriggerSettingSText;
            }
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = TmpFrame.Header });
        }

    }
}
