/*
 * Builds the reset-ratio test sequence for the 27/127 voltage elements. A first frame holds all
 * three phase voltages at zero, ending on a timeout combined with binary input 1. Then, depending
 * on OperationQuantityResetTime_27_127, one step-ramp frame raises a single phase voltage (0), the
 * V12 output (1) or the V1 output (2) from below to above the expected reset level, stopping on
 * binary input 2. Each frame is added to TestNear, set up through InitialFrame and its FragMain,
 * FragDelta and FragFinal sections, and given a level assessment. Each ramp also gets a ramp
 * assessment whose nominal is Vsetting_27_127 × ResetRatioSetting_127 with a tolerance of
 * AccuracyOfReset_127 percent of that nominal; any other quantity value leaves only the
 * zero-voltage frame.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using System;
using System.Collections.Generic;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Private Methods

        /// <summary>
        /// PhCounter picks the ramped phase in mode 0 (1, 2 and 3 map to Va1, Va2 and Va3) and is
        /// written into that ramp's signal text; a value outside 1 to 3 leaves every selector zero,
        /// so all three phases start and end at 150 with a zero step.
        /// </summary>
        private void InsertResetRatio_27_127(int PhCounter, int TestPoint)
        {
            // Phase selectors used only in mode 0: the switch sets exactly one of them to 1 for
            // PhCounter 1 to 3, and they multiply the start and step formulas so unselected phases
            // get a zero step.
            int a = 0, b = 0, c = 0;

            // Pre-state frame: every phase voltage is zero and its termination combines a timeout
            // with binary input 1 in condition slot 0.
            _Frame stateIntial = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
            TestNear.AddFrame(stateIntial);

            // The assignments that follow run after InitialFrame, so they overwrite any value it
            // gives these fields.
            InitialFrame(stateIntial, "");

            stateIntial.HaveUserHeader = true;
            stateIntial.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            stateIntial.TriggerSetting.Conditions[0] = TriggerConditions.BinaryInput1;
            stateIntial.FragMain.Va1_Amplitude.Value = 0;
            stateIntial.FragMain.Va2_Amplitude.Value = 0;
            stateIntial.FragMain.Va3_Amplitude.Value = 0;

            // Level assessment for the pre-state, matched by its header; this call passes -1 as a
            // second argument, while the later level assessments pass none.
            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = stateIntial.Header }, -1);




            #region Reset 27&127

            // Mode 0 ramps one phase-to-earth voltage; modes 1 and 2 switch the analog output mode
            // and ramp V12 or V1 instead.
            if (TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 0)
            {
                switch (PhCounter)
                {
                    case 1: a = 1; b = 0; c = 0; break;
                    case 2: a = 0; b = 1; c = 0; break;
                    case 3: a = 0; b = 0; c = 1; break;
                }

                #region Condition Frame

                // The ramp frame reuses the stateIntial variable and is appended after the
                // pre-state; it ends on a timeout combined with binary input 2 in condition slot
                // 1.
                stateIntial = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                TestNear.AddFrame(stateIntial);

                InitialFrame(stateIntial, "");

                stateIntial.HaveUserHeader = true;

                stateIntial.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
                stateIntial.TriggerSetting.Conditions[1] = TriggerConditions.BinaryInput2;


                // The frame becomes a step ramp before its Delta and Final sections are filled,
                // and its RampTime is set to 0.08.
                stateIntial.ChangeType(FrameType.StepRamp);
                stateIntial.FragDelta.RampTime.Value = 0.08;

                // Start of the selected phase is Vsetting lowered by five accuracy spans and
                // rounded to three decimals; Vsetting 50 and accuracy 2 give 50 × (1 − 0.10) = 45.
                // Unselected phases are held at 150 instead.
                if (a != 0)
                {
                    stateIntial.FragMain.Va1_Amplitude.Value = Math.Round(a * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), 3);
                }
                else
                {
                    stateIntial.FragMain.Va1_Amplitude.Value = 150;
                }


                if (b != 0)
                {
                    stateIntial.FragMain.Va2_Amplitude.Value = Math.Round(b * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), 3);
                }
                else
                {
                    stateIntial.FragMain.Va2_Amplitude.Value = 150;
                }


                if (c != 0)
                {
                    stateIntial.FragMain.Va3_Amplitude.Value = Math.Round(c * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 - 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), 3);
                }
                else
                {
                    stateIntial.FragMain.Va3_Amplitude.Value = 150;
                }


                // All three phases keep angle 0 at the start of the ramp and again at its end.
                stateIntial.FragMain.Va1_Phase.Value = 0;
                stateIntial.FragMain.Va2_Phase.Value = 0;
                stateIntial.FragMain.Va3_Phase.Value = 0;




                // Step size is one tenth of the accuracy share of Vsetting, floored at 0.01 and
                // scaled by the selector so only the chosen phase moves; Vsetting 50 and accuracy
                // 2 give 50 × 0.002 = 0.1, while accuracy 0.01 would give 0.005 and be raised to
                // 0.01.
                stateIntial.FragDelta.Va1_Amplitude.Value = Math.Round(a * (TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) > 0.01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) : 0.01), 3);
                stateIntial.FragDelta.Va2_Amplitude.Value = Math.Round(b * (TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) > 0.01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) : 0.01), 3);
                stateIntial.FragDelta.Va3_Amplitude.Value = Math.Round(c * (TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) > 0.01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) : 0.01), 3);


                // End of the selected phase is the expected reset level ResetRatioSetting ×
                // Vsetting raised by five accuracy spans and capped at 150, with no rounding;
                // ratio 1.05, Vsetting 50 and accuracy 2 give 52.5 × 1.10 = 57.75.
                if (a != 0)
                {
                    stateIntial.FragFinal.Va1_Amplitude.Value = a * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)) > 150 ? 150 : a * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100));
                }
                else
                {
                    stateIntial.FragFinal.Va1_Amplitude.Value = 150;
                }


                if (b != 0)
                {
                    stateIntial.FragFinal.Va2_Amplitude.Value = b * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)) > 150 ? 150 : b * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100));
                }
                else
                {
                    stateIntial.FragFinal.Va2_Amplitude.Value = 150;
                }


                if (c != 0)
                {
                    stateIntial.FragFinal.Va3_Amplitude.Value = c * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)) > 150 ? 150 : c * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * (1 + 5 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100));
                }
                else
                {
                    stateIntial.FragFinal.Va3_Amplitude.Value = 150;
                }

                stateIntial.FragFinal.Va1_Phase.Value = 0;
                stateIntial.FragFinal.Va2_Phase.Value = 0;
                stateIntial.FragFinal.Va3_Phase.Value = 0;

                // Called only after the Main, Delta and Final amplitudes and phases are all
                // assigned, so it works from the finished ramp values.
                stateIntial.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();

                // RampState reads the frame count after this frame was added, so the label numbers
                // this frame; Condition names the second binary input (ContactDataList[1], which
                // must exist) to match trigger slot 1. Nom is the expected reset voltage, and
                // DevMinus and DevPlus are each AccuracyOfReset percent of it, e.g. 52.5 with
                // ±1.05 for the values above.
                RampAssessmentData rampAssessmentData = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = stateIntial.Header,
                    RampState = "S" + TestNear.FrameList.Count.ToString() + ": " + stateIntial.Header,
                    Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0",
                    Signal = "V L" + PhCounter.ToString() + "-E: V L" + PhCounter.ToString() + "-E->Amplitude",
                    Nom = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems},
                    DevMinus = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems},
                    DevPlus = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
                };

                // The ramp assessment is registered first, then a level assessment keyed by the
                // ramp frame's header.
                this.AddRampAssessmentItem(rampAssessmentData);

                this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = stateIntial.Header });
                #endregion
            }
            else if (TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 1)
            {
                #region Condition Frame

                stateIntial = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                TestNear.AddFrame(stateIntial);

                InitialFrame(stateIntial, "");

                stateIntial.HaveUserHeader = true;

                // Mode 1 ends on binary input alone, with no timeout, and switches the analog
                // output to U12 so the ramp drives V12.
                stateIntial.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
                stateIntial.FragMain.AnalogeOutputMode = AnalogOutputModes.U12;




                stateIntial.TriggerSetting.Conditions[1] = TriggerConditions.BinaryInput2;
                stateIntial.ChangeType(FrameType.StepRamp);
                stateIntial.FragDelta.RampTime.Value = 0.08;
                // Start is the lower of the nominal reduced by two accuracy spans and the nominal
                // minus 3, floored at 0, so the ramp begins at least 3 below the expected reset
                // value; Vsetting 100 and ratio 1.05 give min(100.8, 102) = 100.8 at accuracy 2
                // but min(102.9, 102) = 102 at accuracy 1.
                stateIntial.FragMain.V12_Amplitude.Value = Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127) - 3) < 0 ? 0 : Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127) - 3);

                // Step follows the same rule as mode 0 without the selector or rounding; Vsetting
                // 100 and accuracy 2 give 0.2.
                stateIntial.FragDelta.V12_Amplitude.Value = TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) > 0.01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) : 0.01;
                // End mirrors the start: the larger of the nominal plus two accuracy spans and the
                // nominal plus 3, capped at 259.8; Vsetting 100, ratio 1.05 and accuracy 2 give
                // max(109.2, 108) = 109.2.
                stateIntial.FragFinal.V12_Amplitude.Value = Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127) + 3) >= 259.8 ? 259.8 : Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), (TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127) + 3);

                // UpdateValue and UpdateRowVisiblity run after the output mode and values are set
                // and before the ramp calculation; the mode 0 branch does not call them.
                stateIntial.FragMain.UpdateValue();
                stateIntial.FragMain.UpdateRowVisiblity();
                stateIntial.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();

                // Same assessment layout as mode 0, but the signal is the V12 amplitude and the
                // tolerances are computed with the factors in a different order, which gives the
                // same product.
                RampAssessmentData rampAssessmentData = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = stateIntial.Header,
                    RampState = "S" + TestNear.FrameList.Count.ToString() + ": " + stateIntial.Header,
                    Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0",
                    Signal = "V 12->Amplitude",
                    Nom = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems},
                    DevMinus = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems},
                    DevPlus = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * TestTemplate.elvotecRelay.Vsetting_27_127 / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems}
                };

                this.AddRampAssessmentItem(rampAssessmentData);

                this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = stateIntial.Header });
                #endregion
            }
            else if (TestTemplate.elvotecRelay.OperationQuantityResetTime_27_127 == 2)
            {
                #region Condition Frame

                stateIntial = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                TestNear.AddFrame(stateIntial);

                InitialFrame(stateIntial, "");

                stateIntial.HaveUserHeader = true;

                // Mode 2 also ends on binary input alone and switches the analog output to U so
                // the ramp drives V1.
                stateIntial.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
                stateIntial.FragMain.AnalogeOutputMode = AnalogOutputModes.U;

                stateIntial.TriggerSetting.Conditions[1] = TriggerConditions.BinaryInput2;
                stateIntial.ChangeType(FrameType.StepRamp);
                stateIntial.FragDelta.RampTime.Value = 0.08;
                // Start is the lower of the nominal reduced by two accuracy spans and Vsetting − 2
                // (measured from Vsetting, not from the nominal), floored at 0; Vsetting 100,
                // ratio 1.05 and accuracy 2 give min(100.8, 98) = 98.
                stateIntial.FragMain.V1_Amplitude.Value = Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), TestTemplate.elvotecRelay.Vsetting_27_127 - 2) < 0 ? 0 : Math.Min(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), TestTemplate.elvotecRelay.Vsetting_27_127 - 2);

                // Step uses the same floor of 0.01 as the other modes.
                stateIntial.FragDelta.V1_Amplitude.Value = TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) > 0.01 ? TestTemplate.elvotecRelay.Vsetting_27_127 * (0.1 * TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100) : 0.01;
                // End is the larger of the nominal plus two accuracy spans and Vsetting + 2,
                // capped at 150; the same values give max(109.2, 102) = 109.2.
                stateIntial.FragFinal.V1_Amplitude.Value = Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), TestTemplate.elvotecRelay.Vsetting_27_127 + 2) >= 150 ? 150 : Math.Max(TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfReset_127 / 100)), TestTemplate.elvotecRelay.Vsetting_27_127 + 2);


                // As in mode 1, the main section is refreshed before the ramp is calculated from
                // the assigned values.
                stateIntial.FragMain.UpdateValue();
                stateIntial.FragMain.UpdateRowVisiblity();
                stateIntial.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();

                // Nominal and tolerances match the other modes; only the signal text changes, to
                // the V1 amplitude.
                RampAssessmentData rampAssessmentData = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
                {
                    Name = stateIntial.Header,
                    RampState = "S" + TestNear.FrameList.Count.ToString() + ": " + stateIntial.Header,
                    Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0",
                    Signal = "V 1->Amplitude",
                    Nom = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems},
                    DevMinus = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems},
                    DevPlus = new Content(GlobalSetting, FormatTypes.Decimal3, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, TestTemplate.elvotecRelay.AccuracyOfReset_127 * TestTemplate.elvotecRelay.Vsetting_27_127 * TestTemplate.elvotecRelay.ResetRatioSetting_127 / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na")
                    { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
                };

                this.AddRampAssessmentItem(rampAssessmentData);

                // Level assessment for the V1 ramp frame, matched by its header like the others.
                this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = stateIntial.Header });
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
