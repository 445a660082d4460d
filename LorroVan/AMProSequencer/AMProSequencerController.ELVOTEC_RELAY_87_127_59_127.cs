/*
 * Builds the test states for one reset-ratio check of the 59/127 voltage function and registers
 * how each state is assessed. Each call adds two frames to TestNear. The first holds all three
 * phase-to-earth voltages at 150 and ends on a binary input. The second is a step ramp that falls
 * from above the pickup setting to below the expected reset level.
 * TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 selects how the voltage is applied:
 * 0 uses one phase-to-earth voltage, 1 uses a phase-to-phase pair, 2 uses channel V1 in V123E
 * mode, and any other value uses V2. The ramp frame then gets a ramp assessment and a level
 * assessment keyed to its header.
 */
namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : LorroVan.Master.MasterController
    {
        /// <summary>
        /// Adds the two frames for phase PhCounter (1 to 3) and returns early from whichever branch
        /// matches the quantity setting. With any other PhCounter in branches 0 and 1, the phase
        /// factors stay 0 and the phase angles are left as InitialFrame set them, so every
        /// amplitude computes to 0.
        /// </summary>
        private void InsertResetRatio_59_127(int PhCounter, int TestPoint)
        {
            // Each factor is 1 for a phase that takes part in the ramp and 0 otherwise.
            // Multiplying by it zeroes the start, step and end amplitudes of the unused phases
            // without separate branches.
            int phase1Factor = 0;
            int phase2Factor = 0;
            int phase3Factor = 0;
            // The first frame is created, added and initialised in this order before any field is
            // changed, the same sequence every later frame follows.
            QuareLia.DataManager._Frame fr = new QuareLia.DataManager._Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(fr);
            InitialFrame(fr, "");
            fr.HaveUserHeader = true;
            // This state ends on a binary input, and its first trigger condition is set to Time,
            // unlike the ramp frames, which also time out and use the second condition slot.
            fr.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.BinaryInput;
            fr.TriggerSetting.Conditions[0] = QuareLia.DataManager.Trigger.TriggerConditions.Time;
            // All three phase-to-earth amplitudes are held at 150, the same value the ramp
            // branches use as their upper limit.
            fr.FragMain.Va1_Amplitude.Value = 150.0;
            fr.FragMain.Va2_Amplitude.Value = 150.0;
            fr.FragMain.Va3_Amplitude.Value = 150.0;
            // The level assessment reads fr.Header now, because fr is reassigned to the ramp frame
            // below and this item must stay tied to the first state.
            AddLevelAssessmentItem(new QuareLia.DataManager.LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = fr.Header
            });
            // Branch 0 ramps a single phase-to-earth voltage on the phase chosen by PhCounter.
            if (TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 0)
            {
                // Exactly one factor becomes 1. For example, PhCounter 2 ramps only Va2, and Va1
                // and Va3 stay at 0 in every fragment.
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
                // The second frame reuses the variable fr; the first frame stays in TestNear and
                // keeps its own assessment.
                fr = new QuareLia.DataManager._Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(fr);
                InitialFrame(fr, "");
                fr.HaveUserHeader = true;
                // The ramp stops on a timeout or a binary input, and the second trigger condition
                // is set to _10, which the assessment's "C2" condition text below mirrors.
                fr.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
                fr.TriggerSetting.Conditions[1] = QuareLia.DataManager.Trigger.TriggerConditions._10;
                // ChangeType is called before RampTime and the delta and final fragments are
                // filled, so these values are written into the step-ramp layout.
                fr.ChangeType(QuareLia.FrameType.StepRamp);
                fr.FragDelta.RampTime.Value = 0.08;
                // All phases start at 0° so the ramped quantity is a plain phase-to-earth
                // magnitude.
                fr.FragMain.Va1_Phase.Value = 0.0;
                fr.FragMain.Va2_Phase.Value = 0.0;
                fr.FragMain.Va3_Phase.Value = 0.0;
                // The start is Vsetting*(1+2*acc/100), capped at 150. Example: Vsetting 100 and
                // acc 5 give 100*1.1 = 110, which is below 150 and used as is; Vsetting 140 would
                // give 154 and be capped to 150.
                fr.FragMain.Va1_Amplitude.Value = (phase1Factor * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= 150.0) ? 150.0 : (phase1Factor * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
                fr.FragMain.Va2_Amplitude.Value = (phase2Factor * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= 150.0) ? 150.0 : (phase2Factor * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
                fr.FragMain.Va3_Amplitude.Value = (phase3Factor * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= 150.0) ? 150.0 : (phase3Factor * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
                // The step is Vsetting*0.1*acc/100 with a floor of 0.01, rounded to 3 decimals by
                // Math.Round's default banker's rounding. Example: 100 and 5 give 0.5; 1 and 0.5
                // give 0.0005, which is raised to 0.01.
                fr.FragDelta.Va1_Amplitude.Value = System.Math.Round(phase1Factor * ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))), 3);
                fr.FragDelta.Va2_Amplitude.Value = System.Math.Round(phase2Factor * ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))), 3);
                fr.FragDelta.Va3_Amplitude.Value = System.Math.Round(phase3Factor * ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))), 3);
                // The end is ResetRatio*Vsetting*(1-2*acc/100), rounded to 3 decimals. Example:
                // ResetRatio 0.95, Vsetting 100 and acc 5 give 0.95*100*0.9 = 85.5, below the
                // nominal reset of 95.
                fr.FragFinal.Va1_Amplitude.Value = System.Math.Round(phase1Factor * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)), 3);
                fr.FragFinal.Va2_Amplitude.Value = System.Math.Round(phase2Factor * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)), 3);
                fr.FragFinal.Va3_Amplitude.Value = System.Math.Round(phase3Factor * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)), 3);
                fr.FragFinal.Va1_Phase.Value = 0.0;
                fr.FragFinal.Va2_Phase.Value = 0.0;
                fr.FragFinal.Va3_Phase.Value = 0.0;
                // Called only after the main, delta and final fragments are filled, so the ramp
                // and its step count are derived from these values.
                fr.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                var rampAssessmentData = new QuareLia.DataManager.RampAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = fr.Header
                };
                // The count is read after AddFrame, so it includes the ramp frame itself, and the
                // label becomes, for example, "S2: " followed by the header.
                int count = TestNear.FrameList.Count;
                rampAssessmentData.RampState = "S" + count + ": " + fr.Header;
                // The condition text names the label of the second binary-input contact (index 1)
                // and a 1>0 change; that list must hold at least two contacts or the indexer
                // throws.
                rampAssessmentData.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0";
                // For PhCounter 2 this yields "V L2-E: V L2-E->Amplitude", naming the ramped
                // phase-to-earth signal.
                rampAssessmentData.Signal = "V L" + PhCounter + "-E: V L" + PhCounter + "-E->Amplitude";
                // The nominal reset value is Vsetting*ResetRatio, for example 100*0.95 = 95,
                // linkable to XRio through the shared menu items.
                rampAssessmentData.Nom = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.Vsetting_59_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                // In this branch both tolerances are acc*Vsetting/100 without the reset ratio, for
                // example 5*100/100 = 5, so the band around 95 is 90 to 100.
                rampAssessmentData.DevMinus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                rampAssessmentData.DevPlus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                // The ramp assessment and then a level assessment for the same header are added,
                // mirroring the level item added for the first frame.
                AddRampAssessmentItem(rampAssessmentData);
                AddLevelAssessmentItem(new QuareLia.DataManager.LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = fr.Header
                });
                // The return keeps the later branches and the default V2 code from adding further
                // frames.
                return;
            }
            // Branch 1 ramps a phase-to-phase voltage built from two phases of equal magnitude
            // with one of them at 180°.
            if (TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 1)
            {
                // The pairs are L1 with L2 for PhCounter 1, L2 with L3 for PhCounter 2, and L3
                // with L1 for PhCounter 3, matching the phase switches below.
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
                fr = new QuareLia.DataManager._Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(fr);
                InitialFrame(fr, "");
                fr.HaveUserHeader = true;
                fr.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
                fr.TriggerSetting.Conditions[1] = QuareLia.DataManager.Trigger.TriggerConditions._10;
                fr.ChangeType(QuareLia.FrameType.StepRamp);
                fr.FragDelta.RampTime.Value = 0.08;
                // Each active phase starts at half of Vsetting*(1+2*acc/100), and values of 150 or
                // more become 149 here rather than 150. Example: Vsetting 100 and acc 5 give 55
                // per phase, so the opposed pair spans 110 phase to phase.
                fr.FragMain.Va1_Amplitude.Value = (phase1Factor * 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= 150.0) ? 149.0 : (phase1Factor * 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
                fr.FragMain.Va2_Amplitude.Value = (phase2Factor * 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= 150.0) ? 149.0 : (phase2Factor * 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
                fr.FragMain.Va3_Amplitude.Value = (phase3Factor * 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= 150.0) ? 149.0 : (phase3Factor * 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
                // Setting one phase of the pair to 180° makes the phase-to-phase voltage the sum
                // of both magnitudes: for PhCounter 1, 55∠0° minus 55∠180° gives 110.
                switch (PhCounter)
                {
                    case 1:
                        fr.FragMain.Va1_Phase.Value = 0.0;
                        fr.FragMain.Va2_Phase.Value = 180.0;
                        fr.FragMain.Va3_Phase.Value = 0.0;
                        break;
                    case 2:
                        fr.FragMain.Va1_Phase.Value = 0.0;
                        fr.FragMain.Va2_Phase.Value = 0.0;
                        fr.FragMain.Va3_Phase.Value = 180.0;
                        break;
                    case 3:
                        fr.FragMain.Va1_Phase.Value = 180.0;
                        fr.FragMain.Va2_Phase.Value = 0.0;
                        fr.FragMain.Va3_Phase.Value = 0.0;
                        break;
                }
                // The step per phase is half the single-phase step, rounded to 3 decimals.
                // Example: 100 and 5 give 0.5*0.5 = 0.25, so the phase-to-phase value moves 0.5
                // per step.
                fr.FragDelta.Va1_Amplitude.Value = System.Math.Round(phase1Factor * 0.5 * ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))), 3);
                fr.FragDelta.Va2_Amplitude.Value = System.Math.Round(phase2Factor * 0.5 * ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))), 3);
                fr.FragDelta.Va3_Amplitude.Value = System.Math.Round(phase3Factor * 0.5 * ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))), 3);
                // The end per phase is half of ResetRatio*Vsetting*(1-2*acc/100). Example: 0.95,
                // 100 and 5 give 42.75 per phase, which is 85.5 phase to phase.
                fr.FragFinal.Va1_Amplitude.Value = System.Math.Round(phase1Factor * (0.5 * TestTemplate.elvotecRelay.ResetRatioSetting_127) * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)), 3);
                fr.FragFinal.Va2_Amplitude.Value = System.Math.Round(phase2Factor * (0.5 * TestTemplate.elvotecRelay.ResetRatioSetting_127) * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)), 3);
                fr.FragFinal.Va3_Amplitude.Value = System.Math.Round(phase3Factor * (0.5 * TestTemplate.elvotecRelay.ResetRatioSetting_127) * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)), 3);
                // The final fragment repeats the main fragment's angles, so the pair stays in
                // opposition for the whole ramp.
                switch (PhCounter)
                {
                    case 1:
                        fr.FragFinal.Va1_Phase.Value = 0.0;
                        fr.FragFinal.Va2_Phase.Value = 180.0;
                        fr.FragFinal.Va3_Phase.Value = 0.0;
                        break;
                    case 2:
                        fr.FragFinal.Va1_Phase.Value = 0.0;
                        fr.FragFinal.Va2_Phase.Value = 0.0;
                        fr.FragFinal.Va3_Phase.Value = 180.0;
                        break;
                    case 3:
                        fr.FragFinal.Va1_Phase.Value = 180.0;
                        fr.FragFinal.Va2_Phase.Value = 0.0;
                        fr.FragFinal.Va3_Phase.Value = 0.0;
                        break;
                }
                fr.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                var rampAssessmentData = new QuareLia.DataManager.RampAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = fr.Header
                };
                int count = TestNear.FrameList.Count;
                rampAssessmentData.RampState = "S" + count + ": " + fr.Header;
                rampAssessmentData.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0";
                rampAssessmentData.Signal = "V L" + PhCounter + "-E: V L" + PhCounter + "-E->Amplitude";
                // The nominal is half of Vsetting*ResetRatio, a per-phase figure: 0.5*100*0.95 =
                // 47.5.
                rampAssessmentData.Nom = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                // Here the tolerances include the reset ratio but are not halved: 5*100*0.95/100 =
                // 4.75 on each side of 47.5.
                rampAssessmentData.DevMinus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                rampAssessmentData.DevPlus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                AddRampAssessmentItem(rampAssessmentData);
                AddLevelAssessmentItem(new QuareLia.DataManager.LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = fr.Header
                });
                return;
            }
            // Branch 2 switches the output to V123E mode and ramps channel V1 alone, leaving the
            // other channels at their initialised values.
            if (TestTemplate.elvotecRelay.OperationQuantityResetTime_59_127 == 2)
            {
                fr = new QuareLia.DataManager._Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(fr);
                InitialFrame(fr, "");
                fr.HaveUserHeader = true;
                fr.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
                // The output mode is set before ChangeType and the amplitudes, so the V1 fields
                // written below belong to this mode.
                fr.FragMain.AnalogeOutputMode = QuareLia.AnalogOutputModes.V123E;
                fr.TriggerSetting.Conditions[1] = QuareLia.DataManager.Trigger.TriggerConditions._10;
                fr.ChangeType(QuareLia.FrameType.StepRamp);
                fr.FragDelta.RampTime.Value = 0.08;
                // The start is the larger of Vsetting*(1+2*acc/100) and Vsetting+2, then 149 if it
                // reaches 150. Example: Vsetting 10 and acc 5 give max(11, 12) = 12; Vsetting 140
                // gives max(154, 142) = 154, which becomes 149.
                fr.FragMain.V1_Amplitude.Value = ((TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0) ? (TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0)) >= 150.0 ? 149.0 : ((TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0) ? (TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0));
                // The step has the same 0.01 floor as the phase branches but is not rounded or
                // scaled by a factor. Example: Vsetting 10 and acc 5 give 0.05.
                fr.FragDelta.V1_Amplitude.Value = ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
                // The end is the smaller of ResetRatio*Vsetting*(1-2*acc/100) and
                // ResetRatio*Vsetting-1, floored at 0. Example: 0.95 and 10 with acc 5 give
                // min(8.55, 8.5) = 8.5; a product below 1 ends at 0.
                fr.FragFinal.V1_Amplitude.Value = ((TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) <= TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0) ? (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0)) < 0.0 ? 0.0 : ((TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) <= TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0) ? (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0));
                // The main fragment is refreshed and its row visibility updated after the mode and
                // values change, and before the ramp is calculated.
                fr.FragMain.UpdateValue(null, false, QuareLia.TransducerMeterChangedRefrences.SET);
                fr.FragMain.UpdateRowVisiblity();
                fr.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                var rampAssessmentData = new QuareLia.DataManager.RampAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = fr.Header
                };
                int count = TestNear.FrameList.Count;
                rampAssessmentData.RampState = "S" + count + ": " + fr.Header;
                rampAssessmentData.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0";
                // The signal names channel V1 directly instead of a phase-to-earth pair, matching
                // the V123E mode.
                rampAssessmentData.Signal = "V 1->Amplitude";
                // The nominal is ResetRatio*Vsetting, and both tolerances below are
                // ResetRatio*acc*Vsetting/100. Example: 0.95, 5 and 20 give 19 with 0.95 on each
                // side.
                rampAssessmentData.Nom = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                rampAssessmentData.DevMinus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                rampAssessmentData.DevPlus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                };
                AddRampAssessmentItem(rampAssessmentData);
                AddLevelAssessmentItem(new QuareLia.DataManager.LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
                {
                    StateName = fr.Header
                });
                return;
            }
            // The default path, taken for any quantity value other than 0, 1 or 2, runs the same
            // V123E ramp on channel V2 instead of V1.
            fr = new QuareLia.DataManager._Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(fr);
            InitialFrame(fr, "");
            fr.HaveUserHeader = true;
            fr.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
            fr.FragMain.AnalogeOutputMode = QuareLia.AnalogOutputModes.V123E;
            fr.TriggerSetting.Conditions[1] = QuareLia.DataManager.Trigger.TriggerConditions._10;
            fr.ChangeType(QuareLia.FrameType.StepRamp);
            fr.FragDelta.RampTime.Value = 0.08;
            // The start follows the V1 rule: max(Vsetting*(1+2*acc/100), Vsetting+2), replaced by
            // 149 from 150 up. Example: Vsetting 20 and acc 5 give max(22, 22) = 22.
            fr.FragMain.V2_Amplitude.Value = ((TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0) ? (TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0)) >= 150.0 ? 149.0 : ((TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) >= TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0) ? (TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 + 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.Vsetting_59_127 + 2.0));
            // The step is Vsetting*0.1*acc/100 with a 0.01 floor, for example 20 and 5 give 0.1.
            fr.FragDelta.V2_Amplitude.Value = ((TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0) <= 0.01) ? 0.01 : (TestTemplate.elvotecRelay.Vsetting_59_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)));
            // The end is the smaller of ResetRatio*Vsetting*(1-2*acc/100) and ResetRatio*Vsetting-1,
            // floored at 0, as for V1. Example: 0.95*20 gives 19, and min(17.1, 18) gives 17.1.
            fr.FragFinal.V2_Amplitude.Value = ((TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) <= TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0) ? (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0)) < 0.0 ? 0.0 : ((TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0)) <= TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0) ? (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 * (1.0 - 2.0 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100.0))) : (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127 - 1.0));
            // V1 is zeroed in all three fragments so only V2 moves during this ramp.
            fr.FragMain.V1_Amplitude.Value = 0.0;
            fr.FragDelta.V1_Amplitude.Value = 0.0;
            fr.FragFinal.V1_Amplitude.Value = 0.0;
            // The refresh again follows the value changes, so the ramp calculation below sees the
            // final V1 and V2 settings.
            fr.FragMain.UpdateValue(null, false, QuareLia.TransducerMeterChangedRefrences.SET);
            fr.FragMain.UpdateRowVisiblity();
            fr.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
            var v2RampAssessmentData = new QuareLia.DataManager.RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = fr.Header
            };
            int count2 = TestNear.FrameList.Count;
            v2RampAssessmentData.RampState = "S" + count2 + ": " + fr.Header;
            v2RampAssessmentData.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0";
            // The signal names channel V2, the only channel ramped on this path.
            v2RampAssessmentData.Signal = "V 2->Amplitude";
            v2RampAssessmentData.Nom = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_59_127, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
            {
                CanLinkToXRIO = true,
                MenuItemNames = LinkToXrio_RemoveLink_MenuItems
            };
            // Both tolerances are ResetRatio*acc*Vsetting/100, the same band as branch 2 around
            // the nominal ResetRatio*Vsetting.
            v2RampAssessmentData.DevMinus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
            {
                CanLinkToXRIO = true,
                MenuItemNames = LinkToXrio_RemoveLink_MenuItems
            };
            v2RampAssessmentData.DevPlus = new QuareLia.Arithmetic.Content(GlobalSetting, QuareLia.FormatTypes.General, XRioData, QuareLia.TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_59_127 / 100.0, QuareLia.DataManager.Constants.DoubleMax, QuareLia.DataManager.Constants.DoubleMin, false, "na", "na", "", false)
            {
                CanLinkToXRIO = true,
                MenuItemNames = LinkToXrio_RemoveLink_MenuItems
            };
            AddRampAssessmentItem(v2RampAssessmentData);
            AddLevelAssessmentItem(new QuareLia.DataManager.LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = fr.Header
            });
        }
    }
}
