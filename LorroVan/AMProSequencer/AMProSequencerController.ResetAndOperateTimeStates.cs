/*
 * Builds sequences of test states (frames) that check an inverse-time overcurrent relay's reset
 * time, its start and operate times and its response to a stepped current ramp, plus a pause state
 * that waits for a key press. Each method first works out nominal times and tolerances from curve
 * constants and relay settings. It then creates each frame with _Frame, registers it with
 * TestNear.AddFrame and initializes it with InitialFrame before setting its termination and its
 * phase currents. Time assessments name a frame as "S" plus the current frame count, so they are
 * built only after that frame is added. Every frame also gets a level assessment keyed on its
 * header.
 */
using System;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using System.Linq;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
	public partial class AMProSequencerController : MasterController
	{

		/// <summary>
		/// Appends the reset-time states for the phase chosen by PhCounter, using a, b and c for
		/// the curve time at twice the setting and A and B for the reset curve at Imin. When
		/// Trigger_ResetTime_151 is 1, it builds three states with a timed assessment and returns.
		/// Otherwise it builds four timed states with no time assessment, and header and header2
		/// are not applied.
		/// </summary>
		private void InsertResetTime(string header, string header1, string header2, TriggerConditions TriggerConditions, TriggerConditions TriggerConditions1, double StartTimeRangeResetTime, double
			EndTimeRangeResetTime, double StartCurrentRangeResetTime, double EndCurrentRangeResetTime, double RelCurrentTolResetTime, double AbsCurrentTolResetTime, double RelTimeTolResetTime, double
				AbsTimeTolResetTime, int CurveResetTime, int PhCounter, int TimeSettingCounter, int TimeSettingTestPoint, int CurrentSettingTestPoint, int InjectedCurrentTestPoint, double
					A, double B, double C, double a, double b, double c)
		{

			double Isetting = 0, TimeSetting, Imin, Tnom, TReset = 0, TMinusDev, TPlusDev;
			// stepNumMultiValue defaults to 1 but is reassigned only in the Trigger_ResetTime_151
			// branch.
			int ph1 = 0, ph2 = 0, ph3 = 0, stepNumMultiValue = 1;


			Isetting = TestTemplate.elvotecRelay.Isetting; //current setting
			// The injected test point is a multiple of the setting, so Imin is an absolute
			// current. For example, a setting of 2 and a factor of 0.5 give 1.
			Imin = Isetting * TestTemplate.elvotecRelay.InjectedCurrentTestPointsResetTime[InjectedCurrentTestPoint];
			TimeSetting = TestTemplate.elvotecRelay.TimeSettingResetTime;
			// The current tolerance is the larger of the relative percentage of Imin and the
			// absolute value. For example, 5 % of 1 A is 0.05, so an absolute 0.1 wins.
			var currentTolerance = Math.Max(RelCurrentTolResetTime * Imin / 100, AbsCurrentTolResetTime);

			// Reset curve A/(1 - (I/Is)^B), scaled by the time setting and rounded to 3 decimals.
			// For example, A=1, B=2, I/Is=0.5 and TimeSetting=1 give 1/(1-0.25) = 1.333. The
			// denominator reaches zero when Imin equals Isetting.
			Tnom = Math.Round(A * TimeSetting * 1.0 / (1 - Math.Pow((Imin) / Isetting, B)), 3);
			var TPlus = Math.Abs(Math.Round(A / (1 - Math.Pow((Imin + currentTolerance) / Isetting, B)) * TimeSetting, 3));
			// The lower current is clamped at 0, so the ratio term becomes 0 and TMinus cannot
			// drop below A*TimeSetting when the tolerance exceeds Imin.
			var TMinus = Math.Abs(Math.Round(A / (1 - Math.Pow((Imin - currentTolerance > 0 ? Imin - currentTolerance : 0) / Isetting, B)) * TimeSetting, 3));

			// The allowed deviation below Tnom is the time tolerance at TMinus plus the gap
			// between Tnom and TMinus, taken as a magnitude.
			TMinusDev = Math.Abs(Math.Max(RelTimeTolResetTime * TMinus / 100, AbsTimeTolResetTime) - TMinus + Tnom);
			// The upper deviation is bounded only while Imin plus its tolerance stays at or below
			// 90 % of the setting. Closer to the setting, the curve time grows toward its pole, so
			// the deviation is left open as double.MaxValue.
			if (Imin + currentTolerance <= 0.9 * Isetting)
				TPlusDev = Math.Abs(Math.Max(RelTimeTolResetTime * TPlus / 100, AbsTimeTolResetTime) + TPlus - Tnom);
			else
				TPlusDev = double.MaxValue;

			// (2*Is/Is)^b is 2^b, so TReset is the a, b, c curve time at twice the setting. For
			// example, a=1, b=2, c=0 and TimeSetting=1 give 1/3 = 0.333.
			TReset = Math.Round((a / (Math.Pow(2, b) - 1) + c) * TimeSetting, 3);



			// Only one of ph1..ph3 becomes 1, and it multiplies every amplitude below. Any
			// PhCounter outside 1..3 leaves all three at 0, so every state injects no current.
			switch (PhCounter)
			{
				case 1:
					ph1 = 1;
					ph2 = 0;
					ph3 = 0;
					break;
				case 2:
					ph1 = 0;
					ph2 = 1;
					ph3 = 0;
					break;
				case 3:
					ph1 = 0;
					ph2 = 0;
					ph3 = 1;
					break;
			}

			// In this branch, states end on binary inputs and the reset time is timed from contact
			// C2 directly.
			if (TestTemplate.elvotecRelay.Trigger_ResetTime_151 == 1)
			{
				var frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
				TestNear.AddFrame(frame);
				InitialFrame(frame, header);
				frame.HaveUserHeader = true;

				frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;

				// The first state runs until binary input condition 0 matches _1.
				frame.TriggerSetting.Conditions[0] = TriggerConditions._1;

				// The fault current is 4 times the setting for settings up to 10 and 2 times
				// above. For example, Isetting 5 gives 20 and Isetting 20 gives 40.
				if (Isetting <= 10)
					stepNumMultiValue = 4;
				else
					stepNumMultiValue = 2;


				//Fault state
				frame.FragMain.Ia1_Amplitude.Value = ph1 * stepNumMultiValue * Isetting;
				frame.FragMain.Ia2_Amplitude.Value = ph2 * stepNumMultiValue * Isetting;
				frame.FragMain.Ia3_Amplitude.Value = ph3 * stepNumMultiValue * Isetting;
				frame.FragMain.Ia1_Phase.Value = 0;
				frame.FragMain.Ia2_Phase.Value = 0;
				frame.FragMain.Ia3_Phase.Value = 0;

				AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });

				frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
				TestNear.AddFrame(frame);
				InitialFrame(frame, header1);
				frame.HaveUserHeader = true;

				// A fixed 1 s at twice the setting before the current drops to Imin.
				frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
				frame.TriggerSetting.TimeOut.Value = 1;
				//2 times current setting
				frame.FragMain.Ia1_Amplitude.Value = ph1 * 2 * Isetting;
				frame.FragMain.Ia2_Amplitude.Value = ph2 * 2 * Isetting;
				frame.FragMain.Ia3_Amplitude.Value = ph3 * 2 * Isetting;
				frame.FragMain.Ia1_Phase.Value = 0;
				frame.FragMain.Ia2_Phase.Value = 0;
				frame.FragMain.Ia3_Phase.Value = 0;
				AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });


				frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
				TestNear.AddFrame(frame);
				InitialFrame(frame, header2);
				frame.HaveUserHeader = true;

				frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
				// This state ends on condition 1 rather than 0, the input C2 is assessed on.
				frame.TriggerSetting.Conditions[1] = TriggerConditions._1;

				frame.FragMain.Ia1_Amplitude.Value = ph1 * Imin;
				frame.FragMain.Ia2_Amplitude.Value = ph2 * Imin;
				frame.FragMain.Ia3_Amplitude.Value = ph3 * Imin;
				frame.FragMain.Ia1_Phase.Value = 0;
				frame.FragMain.Ia2_Phase.Value = 0;
				frame.FragMain.Ia3_Phase.Value = 0;
				// The frame count is read after AddFrame, so "S" plus the count names this state.
				// The measured time runs from C2 rising to C2 falling.
				var timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
				{
					Name = frame.Header,
					IgnoreBefore = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
					IgnoreAfter = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
					Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
					Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0"
				};
				// Nominal reset time with the asymmetric deviations from above. DevPlus may be
				// double.MaxValue.
				timeAssessmentData.TNom.Value = Tnom;
				timeAssessmentData.DevMinus.Value = TMinusDev;
				timeAssessmentData.DevPlus.Value = TPlusDev;
				AddTimeAssessmentItem(timeAssessmentData);


				AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });


				// Returning here keeps the four timed states below from being appended as well.
				return;

			}




			//step1 Inject max time with fault state
			var _frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(_frame);
			InitialFrame(_frame, header1);
			_frame.HaveUserHeader = true;

			_frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
			// 90 % of TReset, so the twice-setting fault ends before the curve time at that
			// current elapses.
			_frame.TriggerSetting.TimeOut.Value = 0.9 * (TReset);

			//2 times current setting
			_frame.FragMain.Ia1_Amplitude.Value = ph1 * 2 * Isetting;
			_frame.FragMain.Ia2_Amplitude.Value = ph2 * 2 * Isetting;
			_frame.FragMain.Ia3_Amplitude.Value = ph3 * 2 * Isetting;
			_frame.FragMain.Ia1_Phase.Value = 0;
			_frame.FragMain.Ia2_Phase.Value = 0;
			_frame.FragMain.Ia3_Phase.Value = 0;
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = _frame.Header });
			//} step1

			//step2 for operation time
			_frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(_frame);
			InitialFrame(_frame, "");
			_frame.HaveUserHeader = true;

			_frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
			// Imin for half the nominal reset time, so the current returns before a full reset by
			// the curve.
			_frame.TriggerSetting.TimeOut.Value = 0.5 * Tnom;
			_frame.FragMain.Ia1_Amplitude.Value = ph1 * Imin;
			_frame.FragMain.Ia2_Amplitude.Value = ph2 * Imin;
			_frame.FragMain.Ia3_Amplitude.Value = ph3 * Imin;
			_frame.FragMain.Ia1_Phase.Value = 0;
			_frame.FragMain.Ia2_Phase.Value = 0;
			_frame.FragMain.Ia3_Phase.Value = 0;
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = _frame.Header });
			//}step2


			//step3 for condition phase time
			_frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(_frame);
			InitialFrame(_frame, "");
			_frame.HaveUserHeader = true;

			//Fault state
			_frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
			// Ends on condition 0 or after twice TReset, whichever comes first.
			_frame.TriggerSetting.TimeOut.Value = 2 * TReset;
			_frame.TriggerSetting.Conditions[0] = TriggerConditions._1;

			//2 times current setting
			_frame.FragMain.Ia1_Amplitude.Value = ph1 * 2 * Isetting;
			_frame.FragMain.Ia2_Amplitude.Value = ph2 * 2 * Isetting;
			_frame.FragMain.Ia3_Amplitude.Value = ph3 * 2 * Isetting;
			_frame.FragMain.Ia1_Phase.Value = 0;
			_frame.FragMain.Ia2_Phase.Value = 0;
			_frame.FragMain.Ia3_Phase.Value = 0;
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = _frame.Header });
			//}step3


			//final state for injection zero to reset the relay
			_frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(_frame);
			InitialFrame(_frame, "Zero injection to reset");
			_frame.HaveUserHeader = true;

			_frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
			// Zero current for twice Tnom before any following state.
			_frame.TriggerSetting.TimeOut.Value = 2 * (Tnom);

			_frame.FragMain.Ia1_Amplitude.Value = 0;
			_frame.FragMain.Ia2_Amplitude.Value = 0;
			_frame.FragMain.Ia3_Amplitude.Value = 0;
			_frame.FragMain.Ia1_Phase.Value = 0;
			_frame.FragMain.Ia2_Phase.Value = 0;
			_frame.FragMain.Ia3_Phase.Value = 0;
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = _frame.Header });

		}

		/// <summary>
		/// Appends a zero-current lead-in and a measured state at Imin on one phase. The Isetting
		/// used is interpolated inside the given range rather than read from the relay. Two time
		/// assessments cover the start time and the start-to-operate time.
		/// </summary>
		private void InsertStartAndOperateTime(string header, string header1, TriggerConditions TriggerConditions, double OperateCurrenrStartStartAndOperateTime, double OperateCurrentEndStartAndOperateTime,
			double OperateTimeStartStartAndOperateTime, double OperateTimeEndStartAndOperateTime, double RelativeCurrentTolStartAndOperate, double AbsoluteCurrentTolStartAndOperate, double RelativeTimeTolStartAndOperate, double AbsoluteTimeTolStartAndOperate, double StartTimeStartAndOperateTime
			, int CurveStartAndOperateTime, int PhCounter, int TimeSettingCounter, int TimeSettingTestPoint, int CurrentSettingTestPoint, int InjectedCurrentTestPoint, double
					A, double B, double C)
		{


			double Isetting = 0, Imin = 0, TimeSetting = 0, Tnom = 0, TMinusDev, TPlusDev;
			int ph1 = 0, ph2 = 0, ph3 = 0;


			// Linear interpolation by a percentage test point, rounded to 3 decimals. For example,
			// start 1, end 5 and point 25 give 1 + 4*25/100 = 2.
			Isetting = Math.Round(OperateCurrenrStartStartAndOperateTime + (OperateCurrentEndStartAndOperateTime - OperateCurrenrStartStartAndOperateTime) * TestTemplate.elvotecRelay.CurrentSettingTestPoints[CurrentSettingTestPoint] / 100, 3);
			Imin = Isetting * TestTemplate.elvotecRelay.InjectedCurrentTestPointsStartANdOperateTime[InjectedCurrentTestPoint];

			// Curve 0 is handled as definite time: Tnom is the time setting, and both deviations
			// are the larger of the relative and absolute time tolerances.
			if (CurveStartAndOperateTime == 0)
			{
				TimeSetting = TestTemplate.elvotecRelay.TimeSettingStartAndOperateTime;
				Tnom = TimeSetting;

				TMinusDev = Math.Abs(Math.Max(RelativeTimeTolStartAndOperate * TimeSetting / 100, AbsoluteTimeTolStartAndOperate));
				TPlusDev = Math.Max(RelativeTimeTolStartAndOperate * TimeSetting / 100, AbsoluteTimeTolStartAndOperate);
			}
			else
			{
				TimeSetting = TestTemplate.elvotecRelay.TimeSettingStartAndOperateTime;
				// Tnom below uses the inverse curve (A/((I/Is)^B - 1) + C) * TimeSetting. For
				// example, A=1, B=2, C=0, I/Is=2 and TimeSetting=1 give 1/3 = 0.333.
				var currentTolerance = Math.Max(RelativeCurrentTolStartAndOperate * Imin / 100, AbsoluteCurrentTolStartAndOperate);

				//round off to three decimals
				Tnom = Math.Round((A / (Math.Pow((Imin) / Isetting, B) - 1) + C) * TimeSetting, 3);
				// A higher current gives a shorter time, so TPlus is the fast limit and TMinus, at
				// Imin minus the tolerance, is the slow limit.
				var TPlus = Math.Round((A / (Math.Pow((Imin + currentTolerance) / Isetting, B) - 1) + C) * TimeSetting, 3);
				var TMinus = Math.Abs(Math.Round((A / (Math.Pow((Imin - currentTolerance) / Isetting, B) - 1) + C) * TimeSetting, 3));


				// The lower deviation uses the fast limit TPlus: its time tolerance plus the gap
				// between Tnom and TPlus.
				TMinusDev = Math.Abs(Math.Max(RelativeTimeTolStartAndOperate * TPlus / 100, AbsoluteTimeTolStartAndOperate) - TPlus + Tnom);

				// The slow limit is used only while Imin minus the tolerance stays above 110 % of
				// the setting. Near the setting, the curve time grows toward its pole, so DevPlus
				// is left unbounded.
				if (Imin - currentTolerance > 1.1 * Isetting)
				{
					TPlusDev = Math.Max(RelativeTimeTolStartAndOperate * TMinus / 100, AbsoluteTimeTolStartAndOperate) + TMinus - Tnom;
				}
				else
					TPlusDev = double.MaxValue;

			}


			switch (PhCounter)
			{
				case 1:
					ph1 = 1;
					ph2 = 0;
					ph3 = 0;
					break;
				case 2:
					ph1 = 0;
					ph2 = 1;
					ph3 = 0;
					break;
				case 3:
					ph1 = 0;
					ph2 = 0;
					ph3 = 1;
					break;
			}



			//step1
			var frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(frame);
			InitialFrame(frame, header1);
			frame.HaveUserHeader = true;

			frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
			// Half a second at zero current to bring the relay to rest first.
			frame.TriggerSetting.TimeOut.Value = 0.5;

			frame.FragMain.Ia1_Amplitude.Value = 0;
			frame.FragMain.Ia2_Amplitude.Value = 0;
			frame.FragMain.Ia3_Amplitude.Value = 0;
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });
			//}step1


			//step2
			frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(frame);
			InitialFrame(frame, header);
			frame.HaveUserHeader = true;

			// Ends on the supplied trigger condition or on the timeout.
			frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
			frame.TriggerSetting.Conditions[0] = TriggerConditions;
			// The timeout allows at least 2 s beyond Tnom. For example, Tnom 1 gives 3 and Tnom 5
			// gives 10.
			frame.TriggerSetting.TimeOut.Value = Math.Max(Tnom + 2, Tnom * 2);

			frame.FragMain.Ia1_Amplitude.Value = ph1 * Imin;
			frame.FragMain.Ia2_Amplitude.Value = ph2 * Imin;
			frame.FragMain.Ia3_Amplitude.Value = ph3 * Imin;
			frame.FragMain.Ia1_Phase.Value = 0;
			frame.FragMain.Ia2_Phase.Value = 0;
			frame.FragMain.Ia3_Phase.Value = 0;


			// Start time is measured from the start of this state to C2, the second contact entry,
			// rising.
			var timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
			{
				Name = frame.Header,
				IgnoreBefore = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				IgnoreAfter = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				Start = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1"
			};
			// DevMinus is StartTime - 0.01 and DevPlus is 0, so the accepted window runs from
			// about 0.01 s up to the start time itself.
			timeAssessmentData.TNom.Value = StartTimeStartAndOperateTime;
			timeAssessmentData.DevMinus.Value = StartTimeStartAndOperateTime - 0.01;
			timeAssessmentData.DevPlus.Value = 0;
			AddTimeAssessmentItem(timeAssessmentData);
			// Operate time is measured from C2 rising to C1, the first contact entry, rising, so
			// it excludes the start time.
			timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
			{
				Name = frame.Header,
				IgnoreBefore = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				IgnoreAfter = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1",
				Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1"
			};
			timeAssessmentData.TNom.Value = Tnom;
			timeAssessmentData.DevMinus.Value = TMinusDev;
			timeAssessmentData.DevPlus.Value = TPlusDev;
			AddTimeAssessmentItem(timeAssessmentData);

			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });
			//}step2

		}

		/// <summary>
		/// Appends a zero-current state that holds until the space key is pressed.
		/// </summary>
		private void InsertPauseState(string header)
		{
			var frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(frame);
			InitialFrame(frame, header);
			frame.HaveUserHeader = true;

			frame.TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;

			frame.FragMain.Ia1_Amplitude.Value = 0;
			frame.FragMain.Ia2_Amplitude.Value = 0;
			frame.FragMain.Ia3_Amplitude.Value = 0;
			//rated value is 150
			if ((TestTemplate.elvotecRelay.IEC60255127 == IEC_60255_127.ClassE1 && TestTemplate.elvotecRelay.VoltageProtectionAccuracyOfSettingValue_127 == 0) ||
				(TestTemplate.elvotecRelay.IEC60255127 == IEC_60255_127.ClassE3 && TestTemplate.elvotecRelay.VoltageProtectionStartAndOperateTime_127 == 0))
			{
				// Voltage is applied only for class E1 with the accuracy-of-setting flag 0, or for
				// class E3 with the start-and-operate flag 0. Every other combination leaves all
				// three voltages at 0.
				frame.FragMain.Va1_Amplitude.Value = 150;
				frame.FragMain.Va2_Amplitude.Value = 150;
				frame.FragMain.Va3_Amplitude.Value = 150;
			}
			else
			{
				frame.FragMain.Va1_Amplitude.Value = 0;
				frame.FragMain.Va2_Amplitude.Value = 0;
				frame.FragMain.Va3_Amplitude.Value = 0;
			}


			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });

		}

		/// <summary>
		/// Appends a step-ramp state that starts at G1 on one phase, creeps upward and resets to
		/// G2, then a half-second zero-current state. The operate time is assessed against a
		/// combined nominal from the curve times at G1 and G2.
		/// </summary>
		private void InsertResponseToTimeVaryingValue(string header, int CurveResponseToTimeVaryingValue, double IsetingResponseToTimeVaryingValue,
			int PhCounter, double G1ResponseToTimeVaryingValue, double G2ResponseToTimeVaryingValue, double A, double B, double C)
		{
			int ph1 = 0, ph2 = 0, ph3 = 0;
			double forTimeVarying, Tnom, G1Nom, G2Nom;


			var frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(frame);
			InitialFrame(frame, header);

			frame.HaveUserHeader = true;

			frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
			frame.TriggerSetting.Conditions[0] = TriggerConditions._1;

			// The frame type is changed before the ramp and reset fragments are set, since those
			// fragments drive the step ramp.
			frame.ChangeType(FrameType.StepRamp);

			frame.FragDelta.RampTime.Value = 0.1;

			// The reset fragment is enabled so the state can switch to the G2 current held in
			// FragReset.
			frame.FragReset.EnableResetTime = true;
			frame.FragReset.RampTime.Value = 0.1;

			switch (PhCounter)
			{
				case 1:
					ph1 = 1;
					ph2 = 0;
					ph3 = 0;
					break;
				case 2:
					ph1 = 0;
					ph2 = 1;
					ph3 = 0;
					break;
				case 3:
					ph1 = 0;
					ph2 = 0;
					ph3 = 1;
					break;
			};
			frame.FragMain.Ia1_Amplitude.Value = ph1 * G1ResponseToTimeVaryingValue;
			frame.FragMain.Ia2_Amplitude.Value = ph2 * G1ResponseToTimeVaryingValue;
			frame.FragMain.Ia3_Amplitude.Value = ph3 * G1ResponseToTimeVaryingValue;
			frame.FragMain.Ia1_Phase.Value = 0;
			frame.FragMain.Ia2_Phase.Value = 0;
			frame.FragMain.Ia3_Phase.Value = 0;

			// Each step adds 0.0000035 on the selected phase, and the final value is only 0.001
			// above G1. The ramp therefore stays practically at G1 for the whole state.
			frame.FragDelta.Ia1_Amplitude.Value = ph1 * 0.0000035;
			frame.FragDelta.Ia2_Amplitude.Value = ph2 * 0.0000035;
			frame.FragDelta.Ia3_Amplitude.Value = ph3 * 0.0000035;


			// Multiplying by ph again leaves the final value at 0 on the unselected phases.
			frame.FragFinal.Ia1_Amplitude.Value = ph1 * (frame.FragMain.Ia1_Amplitude.Value + 0.001);
			frame.FragFinal.Ia2_Amplitude.Value = ph2 * (frame.FragMain.Ia2_Amplitude.Value + 0.001);
			frame.FragFinal.Ia3_Amplitude.Value = ph3 * (frame.FragMain.Ia3_Amplitude.Value + 0.001);

			frame.FragReset.Ia1_Amplitude.Value = ph1 * G2ResponseToTimeVaryingValue;
			frame.FragReset.Ia2_Amplitude.Value = ph2 * G2ResponseToTimeVaryingValue;
			frame.FragReset.Ia3_Amplitude.Value = ph3 * G2ResponseToTimeVaryingValue;
			frame.FragReset.Ia1_Phase.Value = 0;
			frame.FragReset.Ia2_Phase.Value = 0;
			frame.FragReset.Ia3_Phase.Value = 0;

			// Called after all fragment values are set, because it calculates the ramp and step
			// number from them.
			frame.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber();

			//Calculation of reset quantities G1 and G2

			//time factor of the curve: curves with an index above 3 are scaled by 5
			if (CurveResponseToTimeVaryingValue <= 3)
				forTimeVarying = 1;
			else
				forTimeVarying = 5;


			// Curve time at G1, scaled by forTimeVarying. For example, A=1, B=2, C=0, G1/Is=2 and
			// factor 1 give 0.333.
			Tnom = Math.Round((A / (Math.Pow(G1ResponseToTimeVaryingValue / IsetingResponseToTimeVaryingValue, B) - 1) + C) * forTimeVarying, 3);
			// Despite its name, G1Nom holds the curve time at G2.
			G1Nom = Math.Round((A / (Math.Pow(G2ResponseToTimeVaryingValue / IsetingResponseToTimeVaryingValue, B) - 1) + C) * forTimeVarying, 3);
			// Harmonic mean of the two curve times. For example, 2 and 6 give 2*2*6/8 = 3.
			G2Nom = 2 * Tnom * G1Nom / (Tnom + G1Nom);

			//add assessment item of time

			var timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
			{
				Name = frame.Header,
				IgnoreBefore = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				IgnoreAfter = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				Start = "S" + TestNear.FrameList.Count.ToString() + ": " + frame.Header,
				Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1"
			};
			// The measured time runs from the start of the state to C1 rising, with a symmetric
			// ±15 % window. For example, a nominal 3 accepts 2.55 to 3.45.
			timeAssessmentData.TNom.Value = G2Nom;
			timeAssessmentData.DevMinus.Value = 0.15 * G2Nom;
			timeAssessmentData.DevPlus.Value = 0.15 * G2Nom;
			AddTimeAssessmentItem(timeAssessmentData);
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });

			frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
			TestNear.AddFrame(frame);
			InitialFrame(frame, "");
			frame.HaveUserHeader = true;

			frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
			// Half a second at zero current after the ramp state.
			frame.TriggerSetting.TimeOut.Value = 0.5;

			frame.FragMain.Ia1_Amplitude.Value = 0;
			frame.FragMain.Ia2_Amplitude.Value = 0;
			frame.FragMain.Ia3_Amplitude.Value = 0;
			frame.FragMain.Ia1_Phase.Value = 0;
			frame.FragMain.Ia2_Phase.Value = 0;
			frame.FragMain.Ia3_Phase.Value = 0;
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = frame.Header });


		}



	}
}
