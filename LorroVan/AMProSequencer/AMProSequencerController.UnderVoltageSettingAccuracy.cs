/*
 * Builds the states of a voltage pickup accuracy test: each call appends a fixed pre-state frame
 * and then a step-ramp frame to TestNear, and registers assessment items that read those frames.
 * The ramp starts above Vsetting_27_127, steps down by a small delta, and ends below it. The test
 * looks for the binary input tied to trigger condition index 1 to change while the voltage falls.
 * OperationQuantityAccuracyOfSettingValue_27 selects the ramped quantity: 0 for a single phase
 * voltage picked by PhCounter, 1 for V12, 2 for V1. Any other value leaves only the pre-state
 * frame.
 */
using System;
using System.Linq;
using ZedGraph;
using Ionic.Zip;
using QuareLia.DataManager;
using MySystem;
using System.Timers;
using QuareLia;
using LorroVan.Master;
using LorroVan;
using QuareLia.Arithmetic;



namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        //==========================================================================================================
        private void InsertAccuracyOfSettingValue_27_127(int PhCounter, int TestPoint)
        {
            // Per-phase multipliers, 1 for the phase under test and 0 otherwise. They only matter
            // in mode 0.
            int Va = 0;
            int Vb = 0;
            int Vc = 0;

            // Pre-state frame. It is appended to TestNear before the ramp frame, so the ramp
            // always comes second among the frames this call adds.
            _Frame fra = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(fra);
            InitialFrame(fra, "");
            fra.HaveUserHeader = true;
            // The pre-state ends by timeout rather than by a trigger, so it always runs for the
            // fixed time of 1 with all three phase amplitudes at 150.
            fra.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            fra.TriggerSetting.TimeOut.Value = 1;
            //===============================================initial
            fra.FragMain.Va1_Amplitude.Value = 150;
            fra.FragMain.Va2_Amplitude.Value = 150;
            fra.FragMain.Va3_Amplitude.Value = 150;

            // Each frame added here gets its own level assessment, keyed by that frame's Header.
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = fra.Header });


            // Mode 0 ramps one phase-to-earth voltage, while the other two phases stay at 150.
            if (TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 0)
            {
                // PhCounter 1, 2 or 3 selects phase a, b or c. Any other value leaves all three
                // multipliers at 0. The ramp frame is then still built, but every amplitude stays
                // at 150 and every delta rounds to 0.
                switch (PhCounter)
                {
                    case 1:
                        Va = 1;
                        Vb = 0;
                        Vc = 0;
                        break;
                    case 2:
                        Va = 0;
                        Vb = 1;
                        Vc = 0;
                        break;
                    case 3:
                        Va = 0;
                        Vb = 0;
                        Vc = 1;
                        break;
                }
                // The ramp frame reuses the fra variable. Later references such as Header and the
                // assessment names therefore point at this frame, not the pre-state.
                fra = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(fra);
                InitialFrame(fra, "");
                fra.HaveUserHeader = true;
                // The ramp stops on trigger 2. Conditions[1] is the same input index named in the
                // ramp assessment's Condition text below.
                fra.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.ByTrigger2;
                fra.TriggerSetting.Conditions[1] = QuareLia.DataManager.Trigger.TriggerConditions.Develop;
                // ChangeType must come before FragDelta and FragFinal are filled, since these
                // fragments belong to a step-ramp frame.
                fra.ChangeType(QuareLia.FrameType.StepRamp);
                fra.FragDelta.RampTime.Value = .08;

                fra.FragMain.Va1_Phase.Value = 0;
                fra.FragMain.Va2_Phase.Value = 0;
                fra.FragMain.Va3_Phase.Value = 0;

                // The tested phase starts 5 times the accuracy percentage above the setting. With
                // Vsetting_27_127 50 and accuracy 2.0, it starts at 50 × 1.1 = 55. Untested phases
                // are held at 150.
                if (Va != 0)
                {
                    fra.FragMain.Va1_Amplitude.Value = Va * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + (5 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)));
                    // The start value is clamped to 150, the same level used for the untested
                    // phases and the pre-state.
                    fra.FragMain.Va1_Amplitude.Value = fra.FragMain.Va1_Amplitude.Value > 150 ? 150 : fra.FragMain.Va1_Amplitude.Value;

                }
                else
                {
                    fra.FragMain.Va1_Amplitude.Value = 150;
                }
                if (Vb != 0)
                {
                    fra.FragMain.Va2_Amplitude.Value = Vb * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + (5 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)));
                    fra.FragMain.Va2_Amplitude.Value = fra.FragMain.Va2_Amplitude.Value > 150 ? 150 : fra.FragMain.Va2_Amplitude.Value;

                }
                else
                {
                    fra.FragMain.Va2_Amplitude.Value = 150;
                }
                if (Vc != 0)
                {
                    fra.FragMain.Va3_Amplitude.Value = Vc * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + (5 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)));
                    fra.FragMain.Va3_Amplitude.Value = fra.FragMain.Va3_Amplitude.Value > 150 ? 150 : fra.FragMain.Va3_Amplitude.Value;

                }
                else
                {
                    fra.FragMain.Va3_Amplitude.Value = 150;
                }


                // Step size is the setting times one tenth of the accuracy percentage, with a
                // floor of 0.01, rounded to 3 decimals. With setting 50 and accuracy 2.0 that
                // gives 0.1. A multiplier of 0 makes the step 0 on untested phases, so only the
                // tested phase moves.
                fra.FragDelta.Va1_Amplitude.Value = Math.Round(Va * (TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) > .01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) : .01), 3);
                fra.FragDelta.Va2_Amplitude.Value = Math.Round(Vb * (TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) > .01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) : .01), 3);
                fra.FragDelta.Va3_Amplitude.Value = Math.Round(Vc * (TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) > .01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) : .01), 3);

                // The end point sits 5 accuracy percentages below the setting, e.g. 50 × 0.9 = 45.
                // The ramp therefore spans ±10 % around 50 in steps of 0.1.
                if (Va != 0)
                {
                    fra.FragFinal.Va1_Amplitude.Value = Math.Round(Va * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - (5 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), 3);
                }
                else
                {
                    fra.FragFinal.Va1_Amplitude.Value = 150;
                }

                if (Vb != 0)
                {
                    fra.FragFinal.Va2_Amplitude.Value = Math.Round(Vb * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - (5 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), 3);
                }
                else
                {
                    fra.FragFinal.Va2_Amplitude.Value = 150;
                }

                if (Vc != 0)
                {
                    fra.FragFinal.Va3_Amplitude.Value = Math.Round(Vc * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - (5 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), 3);
                }
                else
                {
                    fra.FragFinal.Va3_Amplitude.Value = 150;
                }

                fra.FragFinal.Va1_Phase.Value = 0;
                fra.FragFinal.Va2_Phase.Value = 0;
                fra.FragFinal.Va3_Phase.Value = 0;



                // This is called only after Main, Delta and Final are all set, because the step
                // count comes from those three values.
                fra.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();

                RampAssessmentData ramph = new RampAssessmentData(XRioData, GlobalSetting, HardwareData);
                // FrameList.Count is read after the ramp frame was added, so the "S" number is
                // that frame's position in the list.
                ramph.RampState = "S" + TestNear.FrameList.Count + ": " + fra.Header;
                ramph.Name = fra.Header;
                // The condition text names the label of ContactDataList[1], the same index set as
                // the trigger condition above.
                ramph.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
                ramph.Signal = "V L" + PhCounter + "-E: V L" + PhCounter + "-E->Amplitude";
                // The nominal value is the setting itself. DevMinus and DevPlus are both accuracy
                // × setting / 100, giving a symmetric band, e.g. ±1 around 50 for accuracy 2.0.
                ramph.Nom = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.Vsetting_27_127);
                ramph.Nom.CanLinkToXRIO = true;
                ramph.Nom.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                ramph.DevMinus = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_27_127) / 100);
                ramph.DevMinus.CanLinkToXRIO = true;
                ramph.DevMinus.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                ramph.DevPlus = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_27_127) / 100);
                ramph.DevPlus.CanLinkToXRIO = true;
                ramph.DevPlus.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                AddRampAssessmentItem(ramph);

                AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = fra.Header });

                return;
            }
            // Mode 1 ramps the V12 output instead of individual phases. It uses a 2 % multiple and
            // a fixed margin of 3.
            if (TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 1)
            {
                fra = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(fra);
                InitialFrame(fra, "");
                fra.HaveUserHeader = true;
                // Modes 1 and 2 stop on trigger 3, while the condition index and assessment text
                // still refer to input index 1.
                fra.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.ByTrigger3;

                // The output mode must be switched to V12 before V12_Amplitude and its delta are
                // written.
                fra.FragMain.AnalogeOutputMode = AnalogOutputModes.V12;
                fra.TriggerSetting.Conditions[1] = QuareLia.DataManager.Trigger.TriggerConditions.Develop;
                fra.ChangeType(QuareLia.FrameType.StepRamp);
                fra.FragDelta.RampTime.Value = .08;
                // The start is the larger of setting × (1 + 2 × accuracy/100) and setting + 3,
                // capped at 259.8. With setting 100 and accuracy 1.0 that is max(102, 103) = 103.
                fra.FragMain.V12_Amplitude.Value = Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 + 3) >= 259.8 ? 259.8 : Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 + 3);
                // Same step rule as mode 0, floor 0.01, but without the rounding to 3 decimals.
                // For setting 100 and accuracy 1.0 the step is 0.1.
                fra.FragDelta.V12_Amplitude.Value = TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) > .01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) : .01;
                // The end is the smaller of setting × (1 − 2 × accuracy/100) and setting − 3,
                // floored at 0. For 100 and 1.0 that is min(98, 97) = 97. A setting below 3
                // therefore ends at 0.
                fra.FragFinal.V12_Amplitude.Value = Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 - 3) < 0 ? 0 : Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 - 3);

                // These run after the output mode and amplitudes change and before the ramp
                // calculation. They follow the same order in mode 2.
                fra.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.TransducerValueChange);
                fra.FragMain.UpdateRowVisiblity();
                fra.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();

                RampAssessmentData ramph = new RampAssessmentData(XRioData, GlobalSetting, HardwareData);
                ramph.Name = fra.Header;
                ramph.RampState = "S" + TestNear.FrameList.Count + ": " + fra.Header;
                ramph.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
                // The signal text names V12 here, unlike the per-phase text used in mode 0. The
                // nominal and deviation values below are built the same way as in mode 0.
                ramph.Signal = "V 12->Amplitude";
                ramph.Nom = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.Vsetting_27_127);
                ramph.Nom.CanLinkToXRIO = true;
                ramph.Nom.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                ramph.DevMinus = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_27_127) / 100);
                ramph.DevMinus.CanLinkToXRIO = true;
                ramph.DevMinus.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                ramph.DevPlus = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_27_127) / 100);
                ramph.DevPlus.CanLinkToXRIO = true;
                ramph.DevPlus.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                AddRampAssessmentItem(ramph);
                AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = fra.Header });


                return;
            }
            // Mode 2 mirrors mode 1 on the V1 output, with a cap of 150 and a fixed margin of 2.
            // It is the last branch, so it needs no return.
            if (TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_27 == 2)
            {
                fra = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(fra);
                InitialFrame(fra, "");
                fra.HaveUserHeader = true;
                fra.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.ByTrigger3;


                // V1 mode is selected before any V1 amplitude is set, matching the order used for
                // V12.
                fra.FragMain.AnalogeOutputMode = AnalogOutputModes.V1;
                fra.TriggerSetting.Conditions[1] = QuareLia.DataManager.Trigger.TriggerConditions.Develop;
                fra.ChangeType(QuareLia.FrameType.StepRamp);
                fra.FragDelta.RampTime.Value = .08;
                // With setting 60 and accuracy 1.0, the start is max(61.2, 62) = 62. Values of 150
                // or more are clamped to 150.
                fra.FragMain.V1_Amplitude.Value = Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 + 2) >= 150 ? 150 : Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 + 2);
                fra.FragDelta.V1_Amplitude.Value = TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) > .01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100)) : .01;
                // For the same numbers, the end is min(58.8, 58) = 58, floored at 0. The ramp thus
                // moves from 62 down to 58 in steps of max(0.06, 0.01) = 0.06.
                fra.FragFinal.V1_Amplitude.Value = Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 - 2) < 0 ? 0 : Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - (2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100))), TestTemplate.elvotecRelay.Vsetting_27_127 - 2);

                fra.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.TransducerValueChange);
                fra.FragMain.UpdateRowVisiblity();
                fra.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();

                RampAssessmentData ramph = new RampAssessmentData(XRioData, GlobalSetting, HardwareData);
                ramph.Name = fra.Header;
                ramph.RampState = "S" + TestNear.FrameList.Count + ": " + fra.Header;
                ramph.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
                // Only the signal text differs from mode 1. The nominal is the setting, with
                // symmetric deviations of accuracy × setting / 100.
                ramph.Signal = "V 1->Amplitude";
                ramph.Nom = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.Vsetting_27_127);
                ramph.Nom.CanLinkToXRIO = true;
                ramph.Nom.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                ramph.DevMinus = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_27_127) / 100);
                ramph.DevMinus.CanLinkToXRIO = true;
                ramph.DevMinus.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                ramph.DevPlus = new Content(GlobalSetting, FormatTypes.Float, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_27_127) / 100);
                ramph.DevPlus.CanLinkToXRIO = true;
                ramph.DevPlus.MenuItemNames = LinkToXrio_RemoveLink_MenuItems;
                AddRampAssessmentItem(ramph);

                // This second level assessment pairs with the ramp frame, just as the first one
                // paired with the pre-state.
                AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = fra.Header });


            }
        }

    }
}
