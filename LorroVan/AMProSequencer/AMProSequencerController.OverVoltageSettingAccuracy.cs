/*
 * Builds the test states that check how closely an overvoltage pickup setting is met. Each call
 * appends a zero-voltage frame to TestNear, then one step-ramp frame, and registers assessment
 * items for both. The ramp's shape depends on OperationQuantityAccuracyOfSettingValue_59: 0 ramps
 * one per-phase channel chosen by PhCounter, 1 ramps two channels in antiphase at half amplitude,
 * 2 ramps V1, and any other value ramps V2 in difference output mode. Only mode 0 writes
 * Vsetting_59_127 from the test point; every other mode reads whatever value that shared field
 * already holds.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Linq;
namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// PhCounter picks the channel or pair (1 to 3). TestPoint indexes TestPoints, a percentage
        /// position between the start and end pickup values, and only mode 0 reads it. A PhCounter
        /// outside 1 to 3 matches no inner case, so the multipliers stay zero and modes 0 and 1
        /// ramp nothing on any channel.
        /// </summary>
        private void InsertAccuracyOfSettingValue_59_127(int PhCounter , int TestPoint)
        {
            // Used as 0/1 multipliers: every per-channel amplitude formula below is multiplied by
            // one of them, so unselected channels come out as zero without a separate branch per
            // channel.
            int Va1Fault, Va2Fault, Va3Fault;
            Va1Fault = Va2Fault = Va3Fault = 0;
            // Rest state placed before the ramp, with all three phase voltages at zero. Its
            // termination type is None and its timeout value is 0.5.
            _Frame _frame = new _Frame("" , XRioData , HardwareData , GlobalSetting , null);
            TestNear.AddFrame(_frame);
            InitialFrame(_frame, "");
            _frame.HaveUserHeader = true;
            _frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.None;
            _frame.TriggerSetting.TimeOut.Value = 0.5;
            _frame.FragMain.Va1_Amplitude.Value = 0;
            _frame.FragMain.Va2_Amplitude.Value = 0;
            _frame.FragMain.Va3_Amplitude.Value = 0;
            // Level assessment for the rest frame, matched to it through the frame header; -1 is
            // passed here as in every level assessment call of this method.
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = _frame.Header } , -1);
            
            // Chooses which quantity is ramped. Each branch adds exactly one ramp frame after the
            // rest frame, so a call always leaves two new frames in TestNear.
            switch (TestTemplate.elvotecRelay.OperationQuantityAccuracyOfSettingValue_59)
            {
                case 0:

                    // Exactly one multiplier is set to 1, so only the channel numbered PhCounter
                    // receives a non-zero amplitude in the ramp frame.
                    switch (PhCounter)
                    {
                        case 1:
                            Va1Fault = 1;
                            Va2Fault = 0;
                            Va3Fault = 0;
                            break;
                        case 2:
                            Va1Fault = 0;
                            Va2Fault = 1;
                            Va3Fault = 0;
                            break;
                        case 3:
                            Va1Fault = 0;
                            Va2Fault = 0;
                            Va3Fault = 1;
                            break;
                    }
                    // Interpolates the setting under test and stores it on the template for later
                    // calls. Example: start 50, end 100 and TestPoints[TestPoint] = 40 give 50 +
                    // 50 * 40 / 100 = 70. Any result of 150 or more is replaced by 145.
                    TestTemplate.elvotecRelay.Vsetting_59_127 = ((TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127 + ((TestTemplate.elvotecRelay.EndPickupAccuracyOfsettingValue_127 - TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127) * TestTemplate.elvotecRelay.TestPoints[TestPoint] / 100d)) >= 150) ? 145 : (TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127 + ((TestTemplate.elvotecRelay.EndPickupAccuracyOfsettingValue_127 - TestTemplate.elvotecRelay.StartPickupAccuracyOfsettingValue_127) * TestTemplate.elvotecRelay.TestPoints[TestPoint] / 100d));

                    // Ramp frame, added right after the rest frame so that the FrameList.Count
                    // read for RampState below includes it.
                    _frame = new _Frame("" , XRioData , HardwareData , GlobalSetting , null);
                    TestNear.AddFrame(_frame);
                    InitialFrame(_frame, "");
                    _frame.HaveUserHeader = true;
                    // The ramp ends on timeout or on the binary input. Conditions[1] is the
                    // condition the assessment labels "C2", built from ContactDataList[1].
                    _frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
                    _frame.TriggerSetting.Conditions[1] = Trigger.TriggerConditions.DeviceAndOrLogic;
                    _frame.ChangeType(FrameType.StepRamp);
                    // Each ramp step lasts 0.08, the same step time used in every mode.
                    _frame.FragDelta.RampTime.Value = 0.08;
                    // The ramp starts twice the accuracy percentage below the setting, rounded to
                    // three decimals. Example: setting 70 and accuracy 5 give 70 * (1 - 0.1) = 63
                    // on the selected channel and 0 on the others.
                    _frame.FragMain.Va1_Amplitude.Value = Math.Round(Va1Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), 3);
                    _frame.FragMain.Va2_Amplitude.Value = Math.Round(Va2Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), 3);
                    _frame.FragMain.Va3_Amplitude.Value = Math.Round(Va3Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), 3);
                    _frame.FragMain.Va1_Phase.Value = 0;
                    _frame.FragMain.Va2_Phase.Value = 0;
                    _frame.FragMain.Va3_Phase.Value = 0;
                    // The step size is a tenth of the accuracy band, with a floor of 0.01.
                    // Example: 70 * (0.1 * 5 / 100) = 0.35. With setting 5 and accuracy 1 the raw
                    // step would be 0.005, so 0.01 is used instead.
                    _frame.FragDelta.Va1_Amplitude.Value = Math.Round(Va1Fault * ((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01 ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01), 3);
                    _frame.FragDelta.Va2_Amplitude.Value = Math.Round(Va2Fault * ((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01 ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01), 3);
                    _frame.FragDelta.Va3_Amplitude.Value = Math.Round(Va3Fault * ((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01 ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01), 3);
                    _frame.FragFinal.Va1_Phase.Value = 0;
                    _frame.FragFinal.Va2_Phase.Value = 0;
                    _frame.FragFinal.Va3_Phase.Value = 0;
                    // The ramp ends twice the accuracy percentage above the setting, limited to
                    // 150. Example: 70 at 5 % gives 77. At 145 and 5 % the raw value is 159.5, so
                    // 150 is used.
                    _frame.FragFinal.Va1_Amplitude.Value = ((Va1Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d))) >= 150) ? 150 : (Va1Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)));
                    _frame.FragFinal.Va2_Amplitude.Value = ((Va2Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d))) >= 150) ? 150 : (Va2Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)));
                    _frame.FragFinal.Va3_Amplitude.Value = ((Va3Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d))) >= 150) ? 150 : (Va3Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)));
                    // Called only after the Main, Delta and Final fragments are all filled, so it
                    // works from the finished start, step and end values.
                    _frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                    // RampState takes the frame count after this frame was added. With two frames
                    // in the list, the text begins "S2: ".
                    RampAssessmentData _rampAssessmentData = new RampAssessmentData(XRioData , GlobalSetting , HardwareData)
                    {
                        Name = _frame.Header,
                        RampState = "S" + TestNear.FrameList.Count + ": " + _frame.Header,
                        Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                        Signal = "V L" + PhCounter + "-E: V L" + PhCounter + "-E->" + "Amplitude",

                        Nom = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , TestTemplate.elvotecRelay.Vsetting_59_127 , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevMinus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevPlus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
                    };
                    // Registers the ramp result check built above for the frame just added.
                    AddRampAssessmentItem(_rampAssessmentData);
                    // The ramp frame also gets a level assessment with the same -1 argument as the
                    // rest frame.
                    AddLevelAssessmentItem(new LevelAssessmentData(XRioData , HardwareData , GlobalSetting) { StateName = _frame.Header } , -1);
                    break;

                // Mode 1 does not recompute Vsetting_59_127; it uses the value left on the
                // template by an earlier mode 0 call or set elsewhere.
                case 1:

                    // Two channels are active per case: 1 selects Va1 and Va2, 2 selects Va2 and
                    // Va3, and 3 selects Va1 and Va3.
                    switch (PhCounter)
                    {
                        case 1:
                            Va1Fault = 1;
                            Va2Fault = 1;
                            Va3Fault = 0;
                            break;
                        case 2:
                            Va1Fault = 0;
                            Va2Fault = 1;
                            Va3Fault = 1;
                            break;
                        case 3:
                            Va1Fault = 1;
                            Va2Fault = 0;
                            Va3Fault = 1;
                            break;
                    }

                    // Same ramp frame setup as mode 0: step ramp, 0.08 step time, and termination
                    // on timeout or the C2 binary condition.
                    _frame = new _Frame("" , XRioData , HardwareData , GlobalSetting , null);
                    TestNear.AddFrame(_frame);
                    InitialFrame(_frame, "");
                    _frame.HaveUserHeader = true;
                    _frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
                    _frame.TriggerSetting.Conditions[1] = Trigger.TriggerConditions.DeviceAndOrLogic;
                    _frame.ChangeType(FrameType.StepRamp);
                    _frame.FragDelta.RampTime.Value = 0.08;                        
                    // Each active channel carries half the amplitude of mode 0. Example: setting
                    // 70 at 5 % gives 0.5 * 70 * 0.9 = 31.5 per channel.
                    _frame.FragMain.Va1_Amplitude.Value = Math.Round(0.5 * Va1Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), 3);                        
                    _frame.FragMain.Va2_Amplitude.Value = Math.Round(0.5 * Va2Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), 3);                        
                    _frame.FragMain.Va3_Amplitude.Value = Math.Round(0.5 * Va3Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), 3);                        
                    // One channel of the pair is set to 180 degrees. Two phasors of 0.5 V at 0 and
                    // 180 degrees differ by V in magnitude, so the voltage between the pair covers
                    // the same range mode 0 applies to a single channel.
                    switch (PhCounter)
                    {
                        case 1:
                            _frame.FragMain.Va1_Phase.Value = 0;
                            _frame.FragMain.Va2_Phase.Value = 180;
                            _frame.FragMain.Va3_Phase.Value = 0;
                            break;
                        case 2:
                            _frame.FragMain.Va1_Phase.Value = 0;
                            _frame.FragMain.Va2_Phase.Value = 0;
                            _frame.FragMain.Va3_Phase.Value = 180;
                            break;
                        case 3:
                            _frame.FragMain.Va1_Phase.Value = 180;
                            _frame.FragMain.Va2_Phase.Value = 0;
                            _frame.FragMain.Va3_Phase.Value = 0;
                            break;
                    }
                        
                    // Half of the mode 0 step on each channel. The two steps move the pair
                    // difference by the full step together; for 70 at 5 %, each channel moves
                    // 0.175 per step.
                    _frame.FragDelta.Va1_Amplitude.Value = Math.Round(0.5 * Va1Fault * ((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01 ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01), 3);                        
                    _frame.FragDelta.Va2_Amplitude.Value = Math.Round(0.5 * Va2Fault * ((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01 ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01), 3);                        
                    _frame.FragDelta.Va3_Amplitude.Value = Math.Round(0.5 * Va3Fault * ((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01 ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01), 3);                        
                    // Final phases repeat the Main phases, so only the amplitude changes along the
                    // ramp.
                    switch (PhCounter)
                    {
                        case 1:
                            _frame.FragFinal.Va1_Phase.Value = 0;
                            _frame.FragFinal.Va2_Phase.Value = 180;
                            _frame.FragFinal.Va3_Phase.Value = 0;
                            break;
                        case 2:
                            _frame.FragFinal.Va1_Phase.Value = 0;
                            _frame.FragFinal.Va2_Phase.Value = 0;
                            _frame.FragFinal.Va3_Phase.Value = 180;
                            break;
                        case 3:
                            _frame.FragFinal.Va1_Phase.Value = 180;
                            _frame.FragFinal.Va2_Phase.Value = 0;
                            _frame.FragFinal.Va3_Phase.Value = 0;
                            break;
                    }

                    // Each channel's end value is limited to 149 once the computed value reaches
                    // 150. The result is not rounded, unlike the start and step values of this
                    // mode.
                    _frame.FragFinal.Va1_Amplitude.Value = ((0.5 * Va1Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d))) >= 150) ? 149 : (0.5 * Va1Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)));                        
                    _frame.FragFinal.Va2_Amplitude.Value = ((0.5 * Va2Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d))) >= 150) ? 149 : (0.5 * Va2Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)));                        
                    _frame.FragFinal.Va3_Amplitude.Value = ((0.5 * Va3Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d))) >= 150) ? 149 : (0.5 * Va3Fault * TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)));                        
                    _frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                    // Nom is half the setting, which matches the per-channel amplitude ramped in
                    // this mode. For setting 70, the nominal is 35.
                    _rampAssessmentData = new RampAssessmentData(XRioData , GlobalSetting , HardwareData)
                    {
                        Name = _frame.Header,
                        RampState = "S" + TestNear.FrameList.Count + ": " + _frame.Header,
                        Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                        Signal = "V L" + PhCounter + "-E: V L" + PhCounter + "-E->" + "Amplitude",

                        Nom = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , 0.5 * TestTemplate.elvotecRelay.Vsetting_59_127 , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevMinus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevPlus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
                    };
                    AddRampAssessmentItem(_rampAssessmentData);
                    AddLevelAssessmentItem(new LevelAssessmentData(XRioData , HardwareData , GlobalSetting) { StateName = _frame.Header } , -1);
                    break;

                // Mode 2 ramps the V1 amplitude of the main fragment instead of the per-phase Va
                // channels. PhCounter is not used here.
                case 2:
                    _frame = new _Frame("" , XRioData , HardwareData , GlobalSetting , null);
                    TestNear.AddFrame(_frame);
                    InitialFrame(_frame, "");
                    _frame.HaveUserHeader = true;
                    _frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
                    // Difference output mode is selected before the V1 values are written.
                    _frame.FragMain.AnalogeOutputMode = AnalogOutputModes.Difference;
                    _frame.TriggerSetting.Conditions[1] = Trigger.TriggerConditions.DeviceAndOrLogic;
                    _frame.ChangeType(FrameType.StepRamp);
                    _frame.FragDelta.RampTime.Value = 0.08;
                    // The start is the lower of twice-accuracy-below and setting minus 1, floored
                    // at 0. Example: 70 at 0.5 % gives min(69.3, 69) = 69. A setting of 0.5 gives
                    // min(..., -0.5), which is floored to 0.
                    _frame.FragMain.V1_Amplitude.Value = (Math.Min(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 - 1) < 0) ? 0 : Math.Min(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 - 1);
                    // Same step rule as the other modes: a tenth of the accuracy band, at least
                    // 0.01, not rounded. For 70 at 0.5 %, the raw value is 0.035.
                    _frame.FragDelta.V1_Amplitude.Value = (((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01) ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01);
                    // The end is the higher of twice-accuracy-above and setting plus 2, replaced
                    // by 149 at 150 or more. For 70 at 0.5 %, this is max(70.7, 72) = 72, so the
                    // ramp spans at least 1 below to 2 above the setting.
                    _frame.FragFinal.V1_Amplitude.Value = (Math.Max(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 + 2) >= 150) ? 149 : Math.Max(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 + 2);
                    // These two calls appear only in the difference-mode branches. They run after
                    // the V values are written and before the ramp calculation.
                    _frame.FragMain.UpdateValue();
                    _frame.FragMain.UpdateRowVisiblity();
                    _frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                    // Signal names V 1, the quantity ramped in this branch. Nom and the deviations
                    // are computed exactly as in mode 0.
                    RampAssessmentData rampAssessmentDatav2 = new RampAssessmentData(XRioData , GlobalSetting , HardwareData)
                    {
                        Name = _frame.Header,
                        RampState = "S" + TestNear.FrameList.Count + ": " + _frame.Header,
                        Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                        Signal = "V 1->Amplitude",
                        
                        Nom = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , TestTemplate.elvotecRelay.Vsetting_59_127 , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevMinus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevPlus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
                    };
                    AddRampAssessmentItem(rampAssessmentDatav2);
                    AddLevelAssessmentItem(new LevelAssessmentData(XRioData , HardwareData , GlobalSetting) { StateName = _frame.Header } , -1);
                    break;

                // Any mode value other than 0, 1 or 2 lands here and ramps V2 with the same start,
                // step and end rules as mode 2.
                default:
                    _frame = new _Frame("" , XRioData , HardwareData , GlobalSetting , null);
                    TestNear.AddFrame(_frame);
                    InitialFrame(_frame, "");
                    _frame.HaveUserHeader = true;
                    _frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
                    _frame.FragMain.AnalogeOutputMode = AnalogOutputModes.Difference;
                    _frame.TriggerSetting.Conditions[1] = Trigger.TriggerConditions.DeviceAndOrLogic;
                    _frame.ChangeType(FrameType.StepRamp);
                    _frame.FragDelta.RampTime.Value = 0.08;
                    // Same start rule as mode 2, applied to V2: the lower of twice-accuracy-below
                    // and setting minus 1, floored at 0.
                    _frame.FragMain.V2_Amplitude.Value = (Math.Min(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 - 1) < 0) ? 0 : Math.Min(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 - 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 - 1);
                    _frame.FragDelta.V2_Amplitude.Value = (((TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) > 0.01) ? (TestTemplate.elvotecRelay.Vsetting_59_127 * ((0.1 * TestTemplate.elvotecRelay.AccuracyOfSettingValue_127) / 100)) : 0.01);
                    _frame.FragFinal.V2_Amplitude.Value = (Math.Max(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 + 2) >= 150) ? 149 : Math.Max(TestTemplate.elvotecRelay.Vsetting_59_127 * (1 + 2 * (TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 / 100d)), TestTemplate.elvotecRelay.Vsetting_59_127 + 2);
                    // V1 is zeroed in all three fragments so that V2 is the only quantity that
                    // ramps in this frame.
                    _frame.FragMain.V1_Amplitude.Value = 0;
                    _frame.FragDelta.V1_Amplitude.Value = 0;
                    _frame.FragFinal.V1_Amplitude.Value = 0;
                    // Same order as mode 2: the main fragment is updated after its values are
                    // written and before the ramp and step calculation.
                    _frame.FragMain.UpdateValue();
                    _frame.FragMain.UpdateRowVisiblity();
                    _frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();
                    // Signal names V 2. Nom and the deviations are computed exactly as in mode 2.
                    RampAssessmentData rampAssessmentDatav3 = new RampAssessmentData(XRioData , GlobalSetting , HardwareData)
                    {
                        Name = _frame.Header,
                        RampState = "S" + TestNear.FrameList.Count + ": " + _frame.Header,
                        Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
                        Signal = "V 2->Amplitude",
                        
                        Nom = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , TestTemplate.elvotecRelay.Vsetting_59_127 , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevMinus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems } ,
                        DevPlus = new Content(GlobalSetting , FormatTypes.SecondaryCurrentOrVoltage , XRioData , TypeOfTextNumbers.NumberWithoutEmpty , ((TestTemplate.elvotecRelay.AccuracyOfSettingValue_127 * TestTemplate.elvotecRelay.Vsetting_59_127) / 100d) , Constants.DoubleMax , Constants.DoubleMin , false , "na" , "na" , "" , false) { CanLinkToXRIO = true , MenuItemNames = LinkToXrio_RemoveLink_MenuItems }
                    };
                    AddRampAssessmentItem(rampAssessmentDatav3);
                    // Closes the branch with a level assessment for the ramp frame, so each mode
                    // registers one ramp and two level assessments per call.
                    AddLevelAssessmentItem(new LevelAssessmentData(XRioData , HardwareData , GlobalSetting) { StateName = _frame.Header } , -1);
                    break;
            }
        }
    }
}
