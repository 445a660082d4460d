/*
 * Builds a test sequence that measures a relay's start time and operate time for the 27/127
 * function, choosing the fault voltage quantity from a template setting. A first state holds all
 * three phase voltages high for one second, and a level assessment is attached to it. The branch
 * for operation quantity 0, 1 or 2 then adds one fault state that ends on a binary input. It
 * applies the injected voltage per phase, line-to-line or as a single output. Each fault state
 * gets two timing checks and a level assessment, and together they split the total trip time at
 * the moment the start contact closes.
 */
using System;
using QuareLia;
using QuareLia.DataManager;

namespace LorroVan.AMProSequencer
{
	public partial class AMProSequencerController : Master.MasterController
	{
		private void InsertStartAndOpetateTime_27_127(int PhCounter)
		{
			// A, B and C pick which phase gets the injected voltage in quantity 0; they stay 0
			// unless PhCounter is 1, 2 or 3, and any other PhCounter leaves all three phases at 0
			// V.
			var A = 0;
			var B = 0;
			var C = 0;

			// Pre-fault state: the one-second timeout keeps it from waiting on any contact, so the
			// fault state always starts from a steady healthy voltage.
			var f = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
			TestNear.AddFrame(f);
			InitialFrame(f, "");
			f.HaveUserHeader = true;
			f.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
			f.TriggerSetting.TimeOut.Value = 1;
			// Twice the voltage setting, capped at 150 V: a setting of 60 gives 120 V, while a
			// setting of 80 gives 160, which is cut to 150.
			f.FragMain.Va1_Amplitude.Value = 2 * TestTemplate.elvotecRelay.Vsetting_27_127 > 150 ? 150 : 2 * TestTemplate.elvotecRelay.Vsetting_27_127;
			f.FragMain.Va2_Amplitude.Value = 2 * TestTemplate.elvotecRelay.Vsetting_27_127 > 150 ? 150 : 2 * TestTemplate.elvotecRelay.Vsetting_27_127;
			f.FragMain.Va3_Amplitude.Value = 2 * TestTemplate.elvotecRelay.Vsetting_27_127 > 150 ? 150 : 2 * TestTemplate.elvotecRelay.Vsetting_27_127;
			AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = f.Header }, -1);

			// Only values 0, 1 and 2 are handled; any other value leaves the sequence with the
			// pre-fault state alone and no timing checks.
			if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 0)
			{
				switch (PhCounter)
				{
					case 1:
						A = 1; B = 0; C = 0;
						break;
					case 2:
						A = 0; B = 1; C = 0;
						break;
					case 3:
						A = 0; B = 0; C = 1;
						break;
				}

				#region W1

				// Quantity 0 lowers one phase to the injected voltage and drives the other two to
				// zero at phase 0.
				f = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
				TestNear.AddFrame(f);
				InitialFrame(f, "");

				f.HaveUserHeader = true;
				f.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.BinaryInput;
				// The state ends on a trip: trigger condition index 0 (trip contact, input 1), as
				// in the other two branches.
				f.TriggerSetting.Conditions[0] = Trigger.TriggerConditions._0;

				// Rounded to three decimals; with A=1 and an injected voltage of 20.12345, phase 1
				// gets 20.123 and phases 2 and 3 get 0.
				f.FragMain.Va1_Amplitude.Value = Math.Round(A * TestTemplate.elvotecRelay.InjectVoltage_27_127, 3);
				f.FragMain.Va2_Amplitude.Value = Math.Round(B * TestTemplate.elvotecRelay.InjectVoltage_27_127, 3);
				f.FragMain.Va3_Amplitude.Value = Math.Round(C * TestTemplate.elvotecRelay.InjectVoltage_27_127, 3);
				f.FragMain.Va1_Phase.Value = 0;
				f.FragMain.Va2_Phase.Value = 0;
				f.FragMain.Va3_Phase.Value = 0;

				var timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData);
				timeAssessmentData.Name = f.Header;
				// FrameList.Count is read after AddFrame, so "S" plus the count names the fault
				// state just added; the label must match the state text used by the timing checks.
				timeAssessmentData.IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Start = "S" + TestNear.FrameList.Count + ": " + f.Header;
				// Contact list index 1 is labelled C2 and index 0 is C1; this first check times
				// from the start of the fault state to C2 going from 0 to 1.
				timeAssessmentData.Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
				timeAssessmentData.TNom.Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127;
				// TNom minus DevMinus comes to 0.01, so with a nominal of 0.05 the band runs from
				// 0.01 to 0.05 s and any time above nominal fails, since DevPlus is 0.
				timeAssessmentData.DevMinus.Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127 - 0.01;
				timeAssessmentData.DevPlus.Value = 0;
				AddTimeAssessmentItem(timeAssessmentData, -1);

				// The second check times from C2 closing to C1 closing, which leaves out the start
				// time measured above.
				timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData);
				timeAssessmentData.Name = f.Header;
				timeAssessmentData.IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
				timeAssessmentData.Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1";
				timeAssessmentData.TNom.Value = TestTemplate.elvotecRelay.TimeSetting_127;
				// The tolerance is the larger of the relative and absolute limits: with a setting
				// of 2 s, 5 % and 0.04 s it is 0.1 s; with 0.5 s it becomes 0.04 s.
				timeAssessmentData.DevMinus.Value = Math.Max((TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100), TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127);
				timeAssessmentData.DevPlus.Value = Math.Max((TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100), TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127);
				AddTimeAssessmentItem(timeAssessmentData, -1);

				// The level assessment is tied to the fault state through its header.
				AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = f.Header }, -1);

				#endregion

			}

			else if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 1)
			{
				// Quantity 1 drives the outputs in AB mode and puts the injected voltage on V12
				// alone.
				f = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
				TestNear.AddFrame(f);
				InitialFrame(f, "");
				f.HaveUserHeader = true;
				f.FragMain.AnalogeOutputMode = AnalogOutputModes.AB;
				f.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.BinaryInput;
				f.TriggerSetting.Conditions[0] = Trigger.TriggerConditions._0;
				f.FragMain.V12_Amplitude.Value = TestTemplate.elvotecRelay.InjectVoltage_27_127;
				// After the output mode and amplitude change, the values and visible rows are
				// refreshed; this branch and quantity 2 make these calls, while quantity 0 does
				// not.
				f.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.None);
				f.FragMain.UpdateRowVisiblity();


				// The same two timing checks as quantity 0, with the same C2 start window and C1
				// tolerance rule.
				var timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData);
				timeAssessmentData.Name = f.Header;
				timeAssessmentData.IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Start = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
				timeAssessmentData.TNom.Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127;
				timeAssessmentData.DevMinus.Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127 - 0.01;
				timeAssessmentData.DevPlus.Value = 0;
				AddTimeAssessmentItem(timeAssessmentData, -1);

				timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData);
				timeAssessmentData.Name = f.Header;
				timeAssessmentData.IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
				timeAssessmentData.Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1";
				timeAssessmentData.TNom.Value = TestTemplate.elvotecRelay.TimeSetting_127;
				timeAssessmentData.DevMinus.Value = Math.Max((TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100), TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127);
				timeAssessmentData.DevPlus.Value = Math.Max((TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100), TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127);
				AddTimeAssessmentItem(timeAssessmentData, -1);

				AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = f.Header }, -1);
			}

			else if (TestTemplate.elvotecRelay.OperationQuantityStartAndOperateTime_27_127 == 2)
			{

				// Quantity 2 switches to single-output mode A and sets V1 to the injected voltage.
				f = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
				TestNear.AddFrame(f);
				InitialFrame(f, "");
				f.HaveUserHeader = true;
				f.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.BinaryInput;
				f.FragMain.AnalogeOutputMode = AnalogOutputModes.A;
				f.TriggerSetting.Conditions[0] = Trigger.TriggerConditions._0;
				f.FragMain.V1_Amplitude.Value = TestTemplate.elvotecRelay.InjectVoltage_27_127;
				f.FragMain.UpdateValue(null, false, TransducerMeterChangedRefrences.None);
				f.FragMain.UpdateRowVisiblity();

				// The timing checks repeat those above, so a change to the window or tolerance has
				// to be made in all three branches.
				var timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData);
				timeAssessmentData.Name = f.Header;
				timeAssessmentData.IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Start = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Stop = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
				timeAssessmentData.TNom.Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127;
				timeAssessmentData.DevMinus.Value = TestTemplate.elvotecRelay.StartTimeStartAndOperateTime_127 - 0.01;
				timeAssessmentData.DevPlus.Value = 0;
				AddTimeAssessmentItem(timeAssessmentData, -1);

				timeAssessmentData = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData);
				timeAssessmentData.Name = f.Header;
				timeAssessmentData.IgnoreBefore = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.IgnoreAfter = "S" + TestNear.FrameList.Count + ": " + f.Header;
				timeAssessmentData.Start = "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1";
				timeAssessmentData.Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1";
				timeAssessmentData.TNom.Value = TestTemplate.elvotecRelay.TimeSetting_127;
				timeAssessmentData.DevMinus.Value = Math.Max((TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100), TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127);
				timeAssessmentData.DevPlus.Value = Math.Max((TestTemplate.elvotecRelay.TimeSetting_127 * TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Rel_127 / 100), TestTemplate.elvotecRelay.TripTimeTolerancesStartAndOperteTime_Abs_127);
				AddTimeAssessmentItem(timeAssessmentData, -1);

				AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting) { StateName = f.Header }, -1);
			}
		}
	}
}
