/*
 * Builds test states for a relay under test and appends them, in call order, to the frame list of
 * TestNear, registering after each frame the level, ramp or time assessment that judges it. Every
 * method maps PhCounter to one current channel (InsertVoltageInfluence also to two voltage
 * channels), adds a zero-current 0.5 s state and then the test state, and reads settings from
 * TestTemplate.elvotecRelay. Assessments name their state as "S" plus TestNear.FrameList.Count, so
 * each must be created right after its frame is added and before any further frame.
 */
using System;
using System.Collections.Generic;
using QuareLia.DataManager;
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {

        /// <summary>
        /// Adds a 0.5 s dead state, then one step-ramp state that raises the current on the phase
        /// chosen by PhCounter until the second binary input goes 0&gt;1, with a ramp assessment
        /// around 1.1 times the expected pickup. VoltageInfluence 0 takes the voltage from
        /// VoltageResraintTestPoints and scales the expected pickup with it; any other value takes
        /// it from VoltageControlTestPoints and compares it with VoltThreshVoltageInfluence.
        /// </summary>
        private void InsertVoltageInfluence(string header, double NominalVoltageVoltageInfluence, double CurrentSettingVoltageInfluence, double AccuracyOfPickupVoltageInfluence, int TestPoint, int VoltageInfluence, int PhCounter)
        {
            // The _Ph values gate the current channels and the VT values gate the voltage
            // channels. A PhCounter outside 1 to 3 leaves them all zero, so every amplitude below
            // comes out zero, but the frames and assessments are still added.
            int Ia1_Ph = 0; int Ia2_Ph = 0; int Ia3_Ph = 0;
            int VTA = 0; int VTB = 0; int VTC = 0;
            switch (PhCounter)
            {
                // Phase 1 injects on current channel 1 and energises voltage channels A and B.
                // Phase 2 injects on channel 2 with voltages B and C, and phase 3 injects on
                // channel 3 with voltages C and A.
                case 1:
                    Ia1_Ph = 1; VTA = 1; 
                    Ia2_Ph = 0; VTB = 1;
                    Ia3_Ph = 0; VTC = 0;
                    break;
                case 2:
                    Ia1_Ph = 0; VTA = 0; 
                    Ia2_Ph = 1; VTB = 1;
                    Ia3_Ph = 0; VTC = 1;
                    break;
                case 3:
                    Ia1_Ph = 0; VTA = 1;
                    Ia2_Ph = 0; VTB = 0;
                    Ia3_Ph = 1; VTC = 1;
                    break;
            }
            double IN, VN, pickupFactor;
            string preheader;
            // First state: everything at zero for 0.5 s, ended by time-out rather than by a trip,
            // so the relay starts each ramp from a de-energised condition.
            _Frame Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            Frame.TriggerSetting.TimeOut.Value = 0.5;
            Frame.FragMain.Ia1_Amplitude.Value = 0; Frame.FragMain.Ia2_Amplitude.Value = 0; Frame.FragMain.Ia3_Amplitude.Value = 0;
            Frame.FragMain.Va1_Amplitude.Value = 0; Frame.FragMain.Va2_Amplitude.Value = 0; Frame.FragMain.Va3_Amplitude.Value = 0;
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });

            // Restraint branch. The test point is a per-unit voltage; the expected pickup follows
            // it, clamped to the range 0.25 to 1.
            if (VoltageInfluence == 0)
            {
                VN = NominalVoltageVoltageInfluence * TestTemplate.elvotecRelay.VoltageResraintTestPoints[TestPoint];
                // Example: test points 0.1, 0.5 and 1.2 give pickupFactor values of 0.25, 0.5 and
                // 1.
                if (TestTemplate.elvotecRelay.VoltageResraintTestPoints[TestPoint] <= 0.25)
                {
                    pickupFactor = 0.25;
                }
                else if (TestTemplate.elvotecRelay.VoltageResraintTestPoints[TestPoint] >= 1)
                {
                    pickupFactor = 1;
                }
                else
                {
                    pickupFactor = TestTemplate.elvotecRelay.VoltageResraintTestPoints[TestPoint];
                }
                IN = pickupFactor * CurrentSettingVoltageInfluence;
                // The header reports V/Vnom as VN divided back by the nominal, which equals the
                // raw test point.
                preheader = "Ph" + PhCounter + ", I set. = " + CurrentSettingVoltageInfluence + ", V/Vnom = " + VN / NominalVoltageVoltageInfluence;

                // The ramp state reuses the Frame variable. The dead state is already in TestNear,
                // so only the ramp frame receives the fields below.
                Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(Frame);
                InitialFrame(Frame, preheader);
                Frame.HaveUserHeader = true;
                Frame.ChangeType(FrameType.StepRamp);
                Frame.FragDelta.RampTime.Value = 0.08;
                // Conditions[1] 0>1 stops the ramp when the second contact picks up. This matches
                // the "C2" label and ContactDataList[1] used in the assessment.
                Frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.BinaryInput;
                Frame.TriggerSetting.Conditions[1] = Trigger.TriggerConditions._01;
                // The ramp starts 2×accuracy% below IN. Example: IN = 0.5 A and accuracy 5 % give
                // 0.5 × (1 − 0.1) = 0.45 A.
                Frame.FragMain.Ia1_Amplitude.Value = Ia1_Ph * IN * (1 - 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragMain.Ia1_Phase.Value = 0;
                Frame.FragMain.Ia2_Amplitude.Value = Ia2_Ph * IN * (1 - 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragMain.Ia2_Phase.Value = 0;
                Frame.FragMain.Ia3_Amplitude.Value = Ia3_Ph * IN * (1 - 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragMain.Ia3_Phase.Value = 0;
                // Each energised voltage channel carries VN/2. The channel paired with the
                // injected phase gets 180° and the other gets 0°, so the two are in antiphase and
                // the voltage between them is VN. The unused channel stays at zero.
                Frame.FragMain.Va1_Amplitude.Value = VTA * VN / 2; Frame.FragMain.Va1_Phase.Value = Ia1_Ph * VTA * 180;
                Frame.FragMain.Va2_Amplitude.Value = VTB * VN / 2; Frame.FragMain.Va2_Phase.Value = Ia2_Ph * VTB * 180;
                Frame.FragMain.Va3_Amplitude.Value = VTC * VN / 2; Frame.FragMain.Va3_Phase.Value = Ia3_Ph * VTC * 180;

                // The step is 0.1×accuracy% of IN, with a floor of 0.001. Example: IN = 0.5,
                // accuracy 5 gives 0.0025, while accuracy 1 gives 0.0005 and so uses 0.001.
                Frame.FragDelta.Ia1_Amplitude.Value = Ia1_Ph * (IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) > 0.001 ? IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) : 0.001);
                Frame.FragDelta.Ia2_Amplitude.Value = Ia2_Ph * (IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) > 0.001 ? IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) : 0.001);
                Frame.FragDelta.Ia3_Amplitude.Value = Ia3_Ph * (IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) > 0.001 ? IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) : 0.001);

                // The ramp end is 1.1 × IN × (1 + 2×accuracy%). Example: 0.5 A at 5 % gives 0.605
                // A, above the 0.55 A nominal checked below, so the expected pickup lies inside
                // the ramp.
                Frame.FragFinal.Ia1_Amplitude.Value = Ia1_Ph * 1.1 * IN * (1 + 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragFinal.Ia1_Phase.Value = 0;
                Frame.FragFinal.Ia2_Amplitude.Value = Ia2_Ph * 1.1 * IN * (1 + 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragFinal.Ia2_Phase.Value = 0;
                Frame.FragFinal.Ia3_Amplitude.Value = Ia3_Ph * 1.1 * IN * (1 + 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragFinal.Ia3_Phase.Value = 0;
                Frame.FragFinal.Va1_Amplitude.Value = VTA * VN / 2; Frame.FragFinal.Va1_Phase.Value = Ia1_Ph * VTA * 180;
                Frame.FragFinal.Va2_Amplitude.Value = VTB * VN / 2; Frame.FragFinal.Va2_Phase.Value = Ia2_Ph * VTB * 180;
                Frame.FragFinal.Va3_Amplitude.Value = VTC * VN / 2; Frame.FragFinal.Va3_Phase.Value = Ia3_Ph * VTC * 180;

                // Called only after main, delta and final are all set, so that the ramp is derived
                // from the completed values.
                Frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber(null);
                RampAssessmentData RampAssessmentDataItem = new RampAssessmentData(XRioData, GlobalSetting, HardwareData);
                RampAssessmentDataItem.Name = header;
                // Here the count already includes the ramp frame, so "S" plus the count names this
                // state.
                RampAssessmentDataItem.RampState = "S" + TestNear.FrameList.Count + ": Ph" + PhCounter + ", I set. = " + CurrentSettingVoltageInfluence + ", V/Vnom = " + VN / NominalVoltageVoltageInfluence;
                // ContactDataList[1] is the contact that Conditions[1] triggers on.
                RampAssessmentDataItem.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
                RampAssessmentDataItem.Signal = "I L" + PhCounter + ": I L" + PhCounter + "->Amplitude";
                // Expected pickup: 1.1 × IN. The next two lines give a tolerance of accuracy% of
                // IN on each side. Example: IN = 0.5, accuracy 5 gives 0.55 ± 0.025.
                RampAssessmentDataItem.Nom = new Content(GlobalSetting, FormatTypes.Hotkey, XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, 1.1 * IN, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
                RampAssessmentDataItem.DevMinus = new Content(GlobalSetting, FormatTypes.Hotkey, XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, AccuracyOfPickupVoltageInfluence * IN / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
                RampAssessmentDataItem.DevPlus = new Content(GlobalSetting, FormatTypes.Hotkey, XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, AccuracyOfPickupVoltageInfluence * IN / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
                AddRampAssessmentItem(RampAssessmentDataItem);

                // The ramp frame also gets a level assessment keyed to its header.
                AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
            }
            else
            {
                // Control branch: the injected voltage is a multiple of the threshold. For a
                // positive threshold, the test below is true exactly when the test point is at
                // most 1. Example: threshold 60 and point 0.9 give 54.
                VN = TestTemplate.elvotecRelay.VoltageControlTestPoints[TestPoint] * TestTemplate.elvotecRelay.VoltThreshVoltageInfluence;
                // At or below the threshold the full setting is expected. Above it, pickupFactor becomes
                // double.MaxValue, which pushes the nominal far beyond any ramp end.
                if (VN <= TestTemplate.elvotecRelay.VoltThreshVoltageInfluence)
                {
                    pickupFactor = 1;
                }
                else
                {
                    pickupFactor = double.MaxValue;
                }
                // The ramp is built around the unscaled setting here. pickupFactor only enters the
                // nominal.
                IN = CurrentSettingVoltageInfluence;
                // Ramp amplitudes, step, phases, voltages and trigger below repeat the restraint
                // branch, with IN as the plain setting and VN as set above.
                preheader = "Ph" + PhCounter + ", V Thresh = " + TestTemplate.elvotecRelay.VoltThreshVoltageInfluence + ", V injected= " + VN;
                Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(Frame);
                InitialFrame(Frame, preheader);
                Frame.HaveUserHeader = true;
                Frame.ChangeType(FrameType.StepRamp);
                Frame.FragDelta.RampTime.Value = 0.08;
                Frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.BinaryInput;
                Frame.TriggerSetting.Conditions[1] = Trigger.TriggerConditions._01;

                Frame.FragMain.Ia1_Amplitude.Value = Ia1_Ph * IN * (1 - 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragMain.Ia1_Phase.Value = 0;
                Frame.FragMain.Ia2_Amplitude.Value = Ia2_Ph * IN * (1 - 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragMain.Ia2_Phase.Value = 0;
                Frame.FragMain.Ia3_Amplitude.Value = Ia3_Ph * IN * (1 - 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragMain.Ia3_Phase.Value = 0;
                Frame.FragMain.Va1_Amplitude.Value = VTA * VN / 2; Frame.FragMain.Va1_Phase.Value = Ia1_Ph * VTA * 180;
                Frame.FragMain.Va2_Amplitude.Value = VTB * VN / 2; Frame.FragMain.Va2_Phase.Value = Ia2_Ph * VTB * 180;
                Frame.FragMain.Va3_Amplitude.Value = VTC * VN / 2; Frame.FragMain.Va3_Phase.Value = Ia3_Ph * VTC * 180;

                Frame.FragDelta.Ia1_Amplitude.Value = Ia1_Ph * (IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) > 0.001 ? IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) : 0.001);
                Frame.FragDelta.Ia2_Amplitude.Value = Ia2_Ph * (IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) > 0.001 ? IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) : 0.001);
                Frame.FragDelta.Ia3_Amplitude.Value = Ia3_Ph * (IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) > 0.001 ? IN * (0.1 * AccuracyOfPickupVoltageInfluence / 100) : 0.001);

                Frame.FragFinal.Ia1_Amplitude.Value = Ia1_Ph * 1.1 * IN * (1 + 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragFinal.Ia1_Phase.Value = 0;
                Frame.FragFinal.Ia2_Amplitude.Value = Ia2_Ph * 1.1 * IN * (1 + 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragFinal.Ia2_Phase.Value = 0;
                Frame.FragFinal.Ia3_Amplitude.Value = Ia3_Ph * 1.1 * IN * (1 + 2 * AccuracyOfPickupVoltageInfluence / 100); Frame.FragFinal.Ia3_Phase.Value = 0;
                Frame.FragFinal.Va1_Amplitude.Value = VTA * VN / 2; Frame.FragFinal.Va1_Phase.Value = Ia1_Ph * VTA * 180;
                Frame.FragFinal.Va2_Amplitude.Value = VTB * VN / 2; Frame.FragFinal.Va2_Phase.Value = Ia2_Ph * VTB * 180;
                Frame.FragFinal.Va3_Amplitude.Value = VTC * VN / 2; Frame.FragFinal.Va3_Phase.Value = Ia3_Ph * VTC * 180;

                Frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber(null);
                RampAssessmentData RampAssessmentDataItem = new RampAssessmentData(XRioData, GlobalSetting, HardwareData);
                RampAssessmentDataItem.Name = header;
                // Same state-numbering rule as in the restraint branch: the count includes the
                // frame just added.
                RampAssessmentDataItem.RampState = "S" + TestNear.FrameList.Count + ": Ph" + PhCounter + ", V Thresh = " + TestTemplate.elvotecRelay.VoltThreshVoltageInfluence + ", V injected= " + VN;
                RampAssessmentDataItem.Condition = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
                RampAssessmentDataItem.Signal = "I L" + PhCounter + ": I L" + PhCounter + "->Amplitude";
                // The nominal scales with pickupFactor, unlike the restraint branch. The deviations still
                // use IN alone.
                RampAssessmentDataItem.Nom = new Content(GlobalSetting, FormatTypes.Hotkey, XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, 1.1 * IN * pickupFactor, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
                // Deviations are accuracy% of the unscaled setting, as in the restraint branch.
                RampAssessmentDataItem.DevMinus = new Content(GlobalSetting, FormatTypes.Hotkey, XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, AccuracyOfPickupVoltageInfluence * IN / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
                RampAssessmentDataItem.DevPlus = new Content(GlobalSetting, FormatTypes.Hotkey, XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, AccuracyOfPickupVoltageInfluence * IN / 100, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
                AddRampAssessmentItem(RampAssessmentDataItem);

                AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
            }
        }

        /// <summary>
        /// Adds a state that injects a fixed current on one phase for
        /// InjectionCurrentTimeOvershootTime seconds, then a 0.5 s zero-current state. The
        /// parameters come in the order curve, nominal, which is the reverse of
        /// InsertOvershootTimeStep1.
        /// </summary>
        private void InsertOvershootTimeStep2(string header, string header1, Trigger.TriggerConditions TriggerConditions, double InjectionCurrentTimeOvershootTime, int CurveStep1OvershootTime, int NominalCurrentStep1OvershootTime, int PhCounter)
        {
            int Ia1_Ph = 0; int Ia2_Ph = 0; int Ia3_Ph = 0;
            double nominalCurrent, I;
            switch (PhCounter)
            {
                case 1:
                    Ia1_Ph = 1;
                    Ia2_Ph = 0;
                    Ia3_Ph = 0;
                    break;
                case 2:
                    Ia1_Ph = 0; 
                    Ia2_Ph = 1;
                    Ia3_Ph = 0;
                    break;
                case 3:
                    Ia1_Ph = 0; 
                    Ia2_Ph = 0;
                    Ia3_Ph = 1;
                    break;
            }
            // Any nonzero curve selector gives a multiple of 5; only 0 gives 2.
            int CurveNr2Start;
            _Frame Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            // Ends on time-out, so the state always lasts the full injection time. Conditions[0]
            // is set but, unlike in InsertOvershootTimeStep1, this state is not terminated by
            // binary input.
            Frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            Frame.TriggerSetting.TimeOut.Value = InjectionCurrentTimeOvershootTime;
            Frame.TriggerSetting.Conditions[0] = TriggerConditions;
            // Zero picks a 1 A nominal; any other value picks 5 A.
            if (NominalCurrentStep1OvershootTime == 0)
            {
                nominalCurrent = 1;
            }
            else
            {
                nominalCurrent = 5;
            }
            if (CurveStep1OvershootTime == 0)
            {
                CurveNr2Start = 2;
            }
            else
            {
                CurveNr2Start = 5;
            }
            // Example: nominal flag 1 and curve 0 give 2 × 5 = 10 A on the selected phase.
            I = CurveNr2Start * nominalCurrent;
            Frame.FragMain.Ia1_Amplitude.Value = Ia1_Ph * I;
            Frame.FragMain.Ia2_Amplitude.Value = Ia2_Ph * I;
            Frame.FragMain.Ia3_Amplitude.Value = Ia3_Ph * I;
            Frame.FragMain.Ia1_Phase.Value = 0;
            Frame.FragMain.Ia2_Phase.Value = 0;
            Frame.FragMain.Ia3_Phase.Value = 0;

            // This state's level assessment expects trip output 1 to be 0, with a tolerance of
            // 0.5.
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                Trip1 = LevelAssessmentTriggerConditions._0,
                Comment = { SText = "" },
                Tolerance = { Value = 0.5 },
                StateName = Frame.Header
            });


            // Second state: current removed for 0.5 s. Voltages are not set here or in the
            // injection state.
            Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(Frame);
            InitialFrame(Frame, header1);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            Frame.TriggerSetting.TimeOut.Value = 0.5;
            Frame.FragMain.Ia1_Amplitude.Value = 0; Frame.FragMain.Ia2_Amplitude.Value = 0; Frame.FragMain.Ia3_Amplitude.Value = 0;

            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }

        /// <summary>
        /// Adds a 0.5 s zero state, then an injection state that runs until binary input condition
        /// 0 is met, and a time assessment from the start of that state to contact 1 going 0&gt;1.
        /// A, B and C are the inverse-time curve constants; TimeSetting_OvershootTime_151 serves as
        /// the time setting or time multiplier.
        /// </summary>
        private void InsertOvershootTimeStep1(string header, string header1, Trigger.TriggerConditions TriggerConditions, int NominalCurrentStep1OvershootTime, int CurveStep1OvershootTime, int PhCounter,
                                              double A, double B, double C)
        {
            int Ia1_Ph = 0; int Ia2_Ph = 0; int Ia3_Ph = 0;
            double Tnom, Ih1, DevPlus = 0, DevMinus = 0;
            double nominalCurrent, I, Wh1Max, Wh1Min, Wh1Tol;


            // Dead state before the timed injection. Its level assessment is added before the
            // phase mapping, but it only depends on the frame header.
            _Frame Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            Frame.TriggerSetting.TimeOut.Value = 0.5;
            Frame.FragMain.Ia1_Amplitude.Value = 0; Frame.FragMain.Ia2_Amplitude.Value = 0; Frame.FragMain.Ia3_Amplitude.Value = 0;

            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });

            // As in the other methods, a PhCounter outside 1 to 3 gives zero current on every
            // channel.
            switch (PhCounter)
            {
                case 1:
                    Ia1_Ph = 1;
                    Ia2_Ph = 0;
                    Ia3_Ph = 0;
                    break;
                case 2:
                    Ia1_Ph = 0;
                    Ia2_Ph = 1;
                    Ia3_Ph = 0;
                    break;
                case 3:
                    Ia1_Ph = 0;
                    Ia2_Ph = 0;
                    Ia3_Ph = 1;
                    break;
            }


            Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(Frame);
            InitialFrame(Frame, header1);
            Frame.HaveUserHeader = true;
            // Unlike the dead state, this state has no time-out and ends when the trip contact
            // condition is met.
            Frame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.BinaryInput;
            Frame.TriggerSetting.Conditions[0] = TriggerConditions;
            if (NominalCurrentStep1OvershootTime == 0)
            {
                nominalCurrent = 1;
            }
            else
            {
                nominalCurrent = 5;
            }
            // Curve 0 is definite time: the expected time is the setting itself, at twice nominal
            // current, with a fixed ±0.04.
            if (CurveStep1OvershootTime == 0)
            {
                int CurveNr2Start = 2;
                Tnom = TestTemplate.elvotecRelay.TimeSetting_OvershootTime_151;
                DevPlus = 0.04;
                DevMinus = 0.04;
                I = CurveNr2Start * nominalCurrent;
            }
            else if (CurveStep1OvershootTime == 1 || CurveStep1OvershootTime == 2 || CurveStep1OvershootTime == 3 || CurveStep1OvershootTime == 4)
            {
                // Curves 1 to 4 and any other nonzero value run the same computation, so the A, B
                // and C passed in alone set the curve shape.
                int CurveNr2Start = 5;
                Ih1 = TestTemplate.elvotecRelay.TimeSetting_OvershootTime_151;
                // The current is always five times nominalCurrent, so I / nominalCurrent is 5 and the nominal is (A
                // / (5^B − 1) + C) × Ih1. For example, A = 0.14, B = 0.02, C = 0 give about 4.28 ×
                // Ih1.
                I = CurveNr2Start * nominalCurrent;
                Tnom = Math.Round((A / (Math.Pow(I / nominalCurrent, B) - 1) + C) * Ih1, 3);
                // Tolerance on the current: 5 % of I, but at least 0.05. Example: I = 5 gives
                // 0.25, and I = 25 gives 1.25.
                Wh1Tol = Math.Max(5.0 * I / 100.0, 0.05);
                // For B > 0 the curve falls with current. So the time at I + tolerance is the
                // fastest allowed, and the time at I − tolerance is the slowest.
                Wh1Max = Math.Round((A / (Math.Pow((I + Wh1Tol) / nominalCurrent, B) - 1) + C) * Ih1, 3);
                Wh1Min = Math.Abs(Math.Round((A / (Math.Pow((I - Wh1Tol) / nominalCurrent, B) - 1) + C) * Ih1, 3));
                // Example with A = 0.14, B = 0.02, C = 0, Ih1 = 1 and a 1 A nominal: Tnom is
                // 4.280, Wh1Max is 4.152 and Wh1Min is 4.423. DevMinus = |0.2076 − 4.152 + 4.280|
                // ≈ 0.336.
                DevMinus = Math.Abs(Math.Max((5.0 *  Wh1Max)/ 100.0, 0.04) - Wh1Max +Tnom);
                // Same example: DevPlus = 0.2212 + 4.423 − 4.280 ≈ 0.364. Each band is the curve's
                // spread from the current tolerance plus 5 % of the time, with a floor of 0.04.
                DevPlus = Math.Max(5.0 * Wh1Min/100.0, 0.04) + Wh1Min- Tnom;
            }
            else
            {
                int CurveNr2Start = 5;
                Ih1 = TestTemplate.elvotecRelay.TimeSetting_OvershootTime_151;
                I = CurveNr2Start * nominalCurrent;
                Tnom = Math.Round((A / (Math.Pow(I / nominalCurrent, B) - 1) + C) * Ih1, 3);
                Wh1Tol = Math.Max(5.0 * I / 100.0, 0.05);
                Wh1Max = Math.Round((A / (Math.Pow((I + Wh1Tol) / nominalCurrent, B) - 1) + C) * Ih1, 3);
                Wh1Min = Math.Abs(Math.Round((A / (Math.Pow((I - Wh1Tol) / nominalCurrent, B) - 1) + C) * Ih1, 3));
                DevMinus = Math.Abs(Math.Max((5.0 * Wh1Max) / 100.0, 0.04) - Wh1Max + Tnom);
                DevPlus = Math.Max(5.0 * Wh1Min / 100.0, 0.04) + Wh1Min - Tnom;
            }      
            // Only the selected phase carries current. Its phase angle is fixed at 0.
            Frame.FragMain.Ia1_Amplitude.Value = Ia1_Ph * I;
            Frame.FragMain.Ia2_Amplitude.Value = Ia2_Ph * I;
            Frame.FragMain.Ia3_Amplitude.Value = Ia3_Ph * I;
            Frame.FragMain.Ia1_Phase.Value = 0;
            Frame.FragMain.Ia2_Phase.Value = 0;
            Frame.FragMain.Ia3_Phase.Value = 0;

            // Start, IgnoreBefore and IgnoreAfter all name this state. Stop is the first contact
            // going 0>1, the same contact that Conditions[0] ends the state on.
            AddTimeAssessmentItem(new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = Frame.Header,
                IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + Frame.Header,
                IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + Frame.Header,
                Start = "S" + TestNear.FrameList.Count + ": " + Frame.Header,
                Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1",
                TNom = { Value = Tnom },
                DevMinus = { Value = DevMinus },
                DevPlus = { Value = DevPlus }
            });

            // The injection state also gets a level assessment with default settings.
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }
    }
}
