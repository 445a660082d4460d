/*
 * Builds the states of an AMPro sequencer test for over/under voltage and directional overcurrent
 * checks, with one private method per kind of state. Each method creates a _Frame, adds it to
 * TestNear, initialises it with the given header, and then sets its termination rule and its
 * voltage and current values. Each method then adds a level assessment named after the state. The
 * ramp and time methods also add a ramp or time assessment that refers to the state by an "S{n}:
 * header" label. For those, the trip signal name is looked up from the binary input contact chosen
 * by TestTemplate.overCurrentOverUnderVoltage.TriggerIndex. Callers must invoke the methods in the
 * order the states should run, because each label's number comes from FrameList.Count when the
 * frame is inserted.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : LorroVan.Master.MasterController
    {
        /// <summary>
        /// برای نمونه صعود و نزول ولتاژ که یک فاز آن اصلاح می شود
        /// </summary>
        private void InsertPickupDropOffOverUnderVoltage(string header, TriggerConditions TriggerConditions, int AmplitudeVoltagePhase, double VoltageStartOver, double VoltageFinalOver, double TimeForEachState, string colSignalText,
            double VoltagePickupOver, double VoltageDevOver)
        {
            // The frame is added to TestNear before InitialFrame and the other settings run, and
            // every method in this class follows that order. Marking HaveUserHeader keeps the
            // header passed in as the state name.
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.ChangeType(FrameType.StepRamp);
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            // Only the first trigger condition is replaced. The state then ends on the timeout or
            // on that binary input condition, whichever comes first.
            Frame.TriggerSetting.Conditions[0] = TriggerConditions;
            // The phase number selects which single voltage channel gets the start and final
            // amplitudes. Any value other than 1, 2 or 3 changes no amplitude and leaves the
            // values InitialFrame set.
            switch (AmplitudeVoltagePhase)
            {
                case 1: { Frame.FragMain.Va1_Amplitude.Value = VoltageStartOver; Frame.FragFinal.Va1_Amplitude.Value = VoltageFinalOver; break; }
                case 2: { Frame.FragMain.Va2_Amplitude.Value = VoltageStartOver; Frame.FragFinal.Va2_Amplitude.Value = VoltageFinalOver; break; }
                case 3: { Frame.FragMain.Va3_Amplitude.Value = VoltageStartOver; Frame.FragFinal.Va3_Amplitude.Value = VoltageFinalOver; break; }
                default: break;
            }

            Frame.TriggerSetting.TimeOut.Value = TimeForEachState;
            // This runs only after the start amplitude, the final amplitude and the timeout are
            // all in place, so the ramp is derived from these values.
            Frame.CalculateDeltaForContinueRamp();

            string TripName = "";
            // A TriggerIndex of -1 skips the lookup, and TripName stays empty for the assessment's
            // Condition.
            if (this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex != -1)
            {
                // TriggerConditions._10 selects names containing "0>1", and every other condition
                // selects names containing "1>0".
                string TriggerTypeName = TriggerConditions == TriggerConditions._10 ? "0>1" : "1>0";
                // TriggerIndex indexes this filtered list, not the full contact list. For example,
                // contacts A (target None), B and C give [B, C], so index 1 picks C's label. An
                // index outside the filtered list throws ArgumentOutOfRangeException.
                List<string> TriggerItems = HardwareData.BinaryInputConfig.ContactDataList
                    .Where(contact => contact.Target != BinaryInputContactTargets.None)
                    .Select(contact => contact.Label).ToList();
                // First returns the earliest name in list order that contains both the contact
                // label and the direction text. If no name matches, First throws
                // InvalidOperationException.
                TripName = TripNamesNonTransientRampAssessment
                    .First(name => name.Contains(TriggerItems[this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex]) && name.Contains(TriggerTypeName));
            }

            // FrameList.Count is read after AddFrame, so the number counts this frame. Three
            // earlier states plus this one give a label of "S4: header".
            RampAssessmentData RampAssessment = new RampAssessmentData(XRioData, GlobalSetting, HardwareData) { Name = Frame.Header, RampState = $"S{this.TestNear.FrameList.Count}: {Frame.Header}", Condition = TripName, Signal = colSignalText };
            RampAssessment.Nom = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, VoltagePickupOver, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            // DevMinus and DevPlus get the same value, so the tolerance band is symmetric around
            // the pickup voltage. For example, 110 with a deviation of 2 accepts 108 to 112.
            RampAssessment.DevMinus = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, VoltageDevOver, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            RampAssessment.DevPlus = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, VoltageDevOver, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };

            // The ramp assessment is registered before the level assessment for this state.
            this.AddRampAssessmentItem(RampAssessment);
            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }

        /// <summary>
        /// برای نمونه درج حالت برای زمانهای تأخیری مثل صعود و نزول ولتاژ
        /// </summary>
        private void InsertTimeDelayStateOverUnderVoltage(string header, int AmplitudeVoltagePhase, double VoltageFinalOver,
            double TimeTripOverVoltage, double TimeDev, double TimeForEachState)
        {
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            // The trigger condition is fixed to _10 here, so this method takes no
            // TriggerConditions argument.
            Frame.TriggerSetting.Conditions[0] = TriggerConditions._10;
            switch (AmplitudeVoltagePhase)
            {
                // Only the main amplitude of the chosen phase is set, and no ChangeType call is
                // made. The state holds this one voltage level rather than ramping to a final
                // value.
                case 1: { Frame.FragMain.Va1_Amplitude.Value = VoltageFinalOver; break; }
                case 2: { Frame.FragMain.Va2_Amplitude.Value = VoltageFinalOver; break; }
                case 3: { Frame.FragMain.Va3_Amplitude.Value = VoltageFinalOver; break; }
                default: break;
            }
            // The state's timeout comes from TimeForEachState and does not depend on
            // TimeTripOverVoltage, so the caller must make it long enough to cover the expected
            // trip time.
            Frame.TriggerSetting.TimeOut.Value = TimeForEachState;

            // In this method the level assessment is added before the time assessment.
            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });

            string TripName = "";
            if (this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex != -1)
            {
                List<string> TriggerItems = HardwareData.BinaryInputConfig.ContactDataList
                    .Where(contact => contact.Target != BinaryInputContactTargets.None)
                    .Select(contact => contact.Label).ToList();
                // The direction text is always "0>1" here, matching the fixed _10 condition set
                // above.
                TripName = TripNamesNonTransientTimeAssessment
                    .First(name => name.Contains(TriggerItems[this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex]) && name.Contains("0>1"));
            }

            // Start, IgnoreBefore and IgnoreAfter all use this state's label. The timing therefore
            // starts at this state and stops at the trip signal found above.
            TimeAssessmentData TimeAssessment = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
            { Name = Frame.Header, IgnoreBefore = $"S{this.TestNear.FrameList.Count}: {Frame.Header}", IgnoreAfter = $"S{this.TestNear.FrameList.Count}: {Frame.Header}",
                Start = $"S{this.TestNear.FrameList.Count}: {Frame.Header}", Stop = TripName };
            // The trip time is accepted within TNom ± TimeDev. For example, 2.0 with a deviation
            // of 0.1 accepts 1.9 to 2.1.
            TimeAssessment.TNom.Value = TimeTripOverVoltage;
            TimeAssessment.DevPlus.Value = TimeDev;
            TimeAssessment.DevMinus.Value = TimeDev;

            this.AddTimeAssessmentItem(TimeAssessment);
        }

        /// <summary>
        /// برای نمونه برای حالت استراحت 3 ثانیه
        /// </summary>
        private void InsertStateOverUnderVoltageForPause3Second(string header, double TimeForRest)
        {
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            // This state ends only on its timeout. Binary inputs do not end it, and it gets no
            // ramp or time assessment.
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            // The rest length comes entirely from TimeForRest. The voltages and currents are left
            // as InitialFrame set them.
            Frame.TriggerSetting.TimeOut.Value = TimeForRest;
            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }

        /// <summary>
        /// درج جریان جهت دار برای حالت زمان اضافه
        /// </summary>
        private void InsertPickupDropOffOvercurrentDirectional(string header, TriggerConditions TriggerConditions, int AmplitudeVoltagePhase, double VoltageStart, double Va1_PhaseValue, double Va2_PhaseValue, double Va3_PhaseValue,
            double Ia1_AmplitudeValue, double Ia2_AmplitudeValue, double Ia3_AmplitudeValue, double Ia1_PhaseValue, double Ia2_PhaseValue, double Ia3_PhaseValue, double CurrentValue, string strColSignal,
            double CurrentPickup, double CurrentDev, double TimeForEachState)
        {
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            Frame.TriggerSetting.Conditions[0] = TriggerConditions;
            // The voltage amplitude is set on the chosen phase only, but all three voltage phase
            // angles and all three current amplitudes and angles below are written
            // unconditionally.
            switch (AmplitudeVoltagePhase)
            {
                case 1: { Frame.FragMain.Va1_Amplitude.Value = VoltageStart; break; }
                case 2: { Frame.FragMain.Va2_Amplitude.Value = VoltageStart; break; }
                case 3: { Frame.FragMain.Va3_Amplitude.Value = VoltageStart; break; }
                default: break;
            }
            Frame.FragMain.Va1_Phase.Value = Va1_PhaseValue;
            Frame.FragMain.Va2_Phase.Value = Va2_PhaseValue;
            Frame.FragMain.Va3_Phase.Value = Va3_PhaseValue;
            Frame.FragMain.Ia1_Amplitude.Value = Ia1_AmplitudeValue;
            Frame.FragMain.Ia2_Amplitude.Value = Ia2_AmplitudeValue;
            Frame.FragMain.Ia3_Amplitude.Value = Ia3_AmplitudeValue;
            Frame.FragMain.Ia1_Phase.Value = Ia1_PhaseValue;
            Frame.FragMain.Ia2_Phase.Value = Ia2_PhaseValue;
            Frame.FragMain.Ia3_Phase.Value = Ia3_PhaseValue;

            // ChangeType is called here only after every main value has been written. The final
            // current is written to FragFinal after the change.
            Frame.ChangeType(FrameType.StepRamp);
            // The same phase number that picked the voltage channel also picks which current
            // channel ramps to CurrentValue. Any other number leaves the final values untouched.
            switch (AmplitudeVoltagePhase)
            {
                case 1: { Frame.FragFinal.Ia1_Amplitude.Value = CurrentValue; break; }
                case 2: { Frame.FragFinal.Ia2_Amplitude.Value = CurrentValue; break; }
                case 3: { Frame.FragFinal.Ia3_Amplitude.Value = CurrentValue; break; }
                default: break;
            }

            Frame.TriggerSetting.TimeOut.Value = TimeForEachState;
            Frame.CalculateDeltaForContinueRamp();

            string TripName = "";
            if (this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex != -1)
            {
                string TriggerTypeName = TriggerConditions == TriggerConditions._10 ? "0>1" : "1>0";
                List<string> TriggerItems = HardwareData.BinaryInputConfig.ContactDataList
                    .Where(contact => contact.Target != BinaryInputContactTargets.None)
                    .Select(contact => contact.Label).ToList();
                TripName = TripNamesNonTransientRampAssessment
                    .First(name => name.Contains(TriggerItems[this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex]) && name.Contains(TriggerTypeName));
            }

            RampAssessmentData RampAssessment = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            { Name = Frame.Header, RampState = $"S{this.TestNear.FrameList.Count}: {Frame.Header}", Condition = TripName, Signal = strColSignal };
            // The Current format is used here, with the pickup current as nominal and CurrentDev
            // as both the minus and plus deviation.
            RampAssessment.Nom = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, CurrentPickup, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            RampAssessment.DevMinus = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, CurrentDev, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            RampAssessment.DevPlus = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, CurrentDev, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            this.AddRampAssessmentItem(RampAssessment);

            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }

        /// <summary>
        /// برای نمونه برای حالت استراحت  3 ثانیه
        /// </summary>
        private void InsertStateForPause3Second(string header, double TimeForRest)
        {
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            Frame.TriggerSetting.TimeOut.Value = TimeForRest;
            // All three current amplitudes are zeroed, unlike
            // InsertStateOverUnderVoltageForPause3Second, which leaves them as they are.
            Frame.FragMain.Ia1_Amplitude.Value = 0;
            Frame.FragMain.Ia2_Amplitude.Value = 0;
            Frame.FragMain.Ia3_Amplitude.Value = 0;
            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }

        /// <summary>
        /// درج حالت نمونه تعیین زمان درصدی
        /// </summary>
        private void InsertStateTimeDelayPercent(string header, double Ia1_Amplitude, double Ia2_Amplitude, double Ia3_Amplitude,
            double TimeTripPercent, double TimeDev)
        {
            // The timeout is the nominal trip time plus twice the deviation, so the state ends
            // after the tolerance band if the relay has not tripped before.
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            // The trigger condition is fixed to _10, and the trip-name lookup below always
            // searches for "0>1".
            Frame.TriggerSetting.Conditions[0] = TriggerConditions._10;
            // All three phase currents are set directly, with no phase selector, and the frame
            // stays a plain state without ChangeType.
            Frame.FragMain.Ia1_Amplitude.Value = Ia1_Amplitude;
            Frame.FragMain.Ia2_Amplitude.Value = Ia2_Amplitude;
            Frame.FragMain.Ia3_Amplitude.Value = Ia3_Amplitude;
            // For example, TimeTripPercent = 1.0 and TimeDev = 0.05 give a timeout of 1.1. The
            // assessment below then accepts trips from 0.95 to 1.05.
            Frame.TriggerSetting.TimeOut.Value = TimeTripPercent + (2 * TimeDev);

            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });

            string TripName = "";
            if (this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex != -1)
            {
                List<string> TriggerItems = HardwareData.BinaryInputConfig.ContactDataList
                    .Where(contact => contact.Target != BinaryInputContactTargets.None)
                    .Select(contact => contact.Label).ToList();
                TripName = TripNamesNonTransientTimeAssessment
                    .First(name => name.Contains(TriggerItems[this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex]) && name.Contains("0>1"));
            }

            TimeAssessmentData TimeAssessment = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
            { Name = Frame.Header, IgnoreBefore = $"S{this.TestNear.FrameList.Count}: {Frame.Header}", IgnoreAfter = $"S{this.TestNear.FrameList.Count}: {Frame.Header}",
                Start = $"S{this.TestNear.FrameList.Count}: {Frame.Header}", Stop = TripName };
            // The nominal time and the symmetric deviation use the same two inputs as the timeout
            // above, so changing one here without the other shifts the band relative to the state
            // length.
            TimeAssessment.TNom.Value = TimeTripPercent;
            TimeAssessment.DevPlus.Value = TimeDev;
            TimeAssessment.DevMinus.Value = TimeDev;
            this.AddTimeAssessmentItem(TimeAssessment);
        }

        /// <summary>
        /// درج حالت برای حد بالا و پائینی جریان جهت دار
        /// </summary>
        private void InsertStateDirectionalUpperLowerLimit(string header, TriggerConditions TriggerConditions, double VoltageStart, double Va1_Phase, double Va2_Phase, double Va3_Phase,
            double Ia1_Amplitude, double Ia2_Amplitude, double Ia3_Amplitude, double Ia1_Phase, double Ia2_Phase, double Ia3_Phase,
            int AmplitudeVoltagePhase, double LimitAngle, string colSignal, double AngleDev)
        {
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            // TriggerConditions sets how the state ends, but the trip-name lookup below always
            // searches for "0>1" whatever condition is passed.
            Frame.TriggerSetting.Conditions[0] = TriggerConditions;
            switch (AmplitudeVoltagePhase)
            {
                case 1: { Frame.FragMain.Va1_Amplitude.Value = VoltageStart; break; }
                case 2: { Frame.FragMain.Va2_Amplitude.Value = VoltageStart; break; }
                case 3: { Frame.FragMain.Va3_Amplitude.Value = VoltageStart; break; }
                default: break;
            }
            Frame.FragMain.Va1_Phase.Value = Va1_Phase;
            Frame.FragMain.Va2_Phase.Value = Va2_Phase;
            Frame.FragMain.Va3_Phase.Value = Va3_Phase;
            Frame.FragMain.Ia1_Amplitude.Value = Ia1_Amplitude;
            Frame.FragMain.Ia2_Amplitude.Value = Ia2_Amplitude;
            Frame.FragMain.Ia3_Amplitude.Value = Ia3_Amplitude;
            Frame.FragMain.Ia1_Phase.Value = Ia1_Phase;
            Frame.FragMain.Ia2_Phase.Value = Ia2_Phase;
            Frame.FragMain.Ia3_Phase.Value = Ia3_Phase;

            Frame.ChangeType(FrameType.StepRamp);
            // The ramp steps are given explicitly here: a RampTime of 0.5 per step and a phase
            // step of -0.5, so the chosen current angle falls by half a unit each step.
            Frame.FragDelta.RampTime.Value = .5;
            switch (AmplitudeVoltagePhase)
            {
                // The final angle lies two deviations short of the limit. For example, LimitAngle
                // 80 with AngleDev 3 gives 74, which is a full deviation beyond the lower edge
                // (77) of the accepted band 77 to 83.
                case 1: { Frame.FragDelta.Ia1_Phase.Value = -.5; Frame.FragFinal.Ia1_Phase.Value = LimitAngle - (2 * AngleDev); break; }
                case 2: { Frame.FragDelta.Ia2_Phase.Value = -.5; Frame.FragFinal.Ia2_Phase.Value = LimitAngle - (2 * AngleDev); break; }
                case 3: { Frame.FragDelta.Ia3_Phase.Value = -.5; Frame.FragFinal.Ia3_Phase.Value = LimitAngle - (2 * AngleDev); break; }
                default: break;
            }
            // This method calls CalculateRampAndCorrectLinkToXRioandCalculateStepNumber instead of
            // CalculateDeltaForContinueRamp. It runs after the delta and final values above are
            // set.
            Frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber(null);

            string TripName = "";
            if (this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex != -1)
            {
                List<string> TriggerItems = HardwareData.BinaryInputConfig.ContactDataList
                     .Where(contact => contact.Target != BinaryInputContactTargets.None)
                     .Select(contact => contact.Label).ToList();
                TripName = TripNamesNonTransientRampAssessment
                    .First(name => name.Contains(TriggerItems[this.TestTemplate.overCurrentOverUnderVoltage.TriggerIndex]) && name.Contains("0>1"));
            }

            RampAssessmentData RampAssessment = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            { Name = Frame.Header, RampState = $"S{this.TestNear.FrameList.Count}: {Frame.Header}", Condition = TripName, Signal = colSignal };
            // The angle entries are bounded to -360..360, where the voltage and current
            // assessments use Constants.DoubleMin..DoubleMax.
            RampAssessment.Nom = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, LimitAngle, 360, -360, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            RampAssessment.DevMinus = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, AngleDev, 360, -360, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            RampAssessment.DevPlus = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, AngleDev, 360, -360, false, "na", "na", "", false)
            { CanLinkToXRIO = true, MenuItemNames = LinkToXrio_RemoveLink_MenuItems };
            this.AddRampAssessmentItem(RampAssessment);

            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }

        /// <summary>
        /// درج حالت اولیه برای ایجاد حالت جهت داری جریان
        /// </summary>
        private void InsertStateFirstStateDirectinalOvercurrent(string header, string CommentForSpaceKey)
        {
            _Frame Frame = new _Frame(string.Empty, XRioData, HardwareData, GlobalSetting);
            this.TestNear.AddFrame(Frame);
            InitialFrame(Frame, header);
            Frame.HaveUserHeader = true;
            // This state ends only when the space key is pressed. CommentForSpaceKey holds the
            // text stored with that key prompt.
            Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;
            Frame.TriggerSetting.CommentForSpaceKey.SText = CommentForSpaceKey;
            // The three currents are zeroed so that the first directional state starts with no
            // current injected.
            Frame.FragMain.Ia1_Amplitude.Value = 0;
            Frame.FragMain.Ia2_Amplitude.Value = 0;
            Frame.FragMain.Ia3_Amplitude.Value = 0;
            this.AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = Frame.Header });
        }

    }
}
