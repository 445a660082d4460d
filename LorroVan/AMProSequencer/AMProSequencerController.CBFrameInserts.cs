/*
 * Builds circuit-breaker test sequences from the settings in TestTemplate.CBtest by appending
 * configured _Frame objects to TestNear. InsertMinVoltageCB adds up to two check frames, then one
 * Min Voltage frame. That frame is either a stepped voltage ramp ended by binary inputs or a fixed
 * nominal-voltage state ended by a timeout. InsertContactResistance adds a zero-current frame and
 * then a frame carrying the test current, both under the caller's header. Each frame is created,
 * added to TestNear and passed to InitialFrame before its values are filled in, and in easy mode
 * the methods also write a serial command string onto the controller's HardwareData.
 */
using QuareLia;
using ZedGraph;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using QuareLia.Arithmetic;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {
        /// <summary>
        /// Frames are appended in a fixed order: first the CG/corresponding check if either flag is
        /// set, then the SC check if SC_Check is set, then exactly one Min Voltage frame. With all
        /// flags set TestNear gains three frames, and with none it gains one.
        /// </summary>
        private void InsertMinVoltageCB()
        {

            if (TestTemplate.CBtest.MinimumVoltage.Corresponding_Check || TestTemplate.CBtest.MinimumVoltage.DCG_Check)
            {
                // "N" + 1 concatenates to "N1", so every frame in this file is constructed with
                // the same name string; only the text passed to InitialFrame differs per frame.
                _Frame NewFrame = new _Frame("N" + 1, XRioData, this.HardwareData, GlobalSetting);
                TestNear.AddFrame(NewFrame);
                NewFrame.HaveUserHeader = true;
                InitialFrame(NewFrame, "CG and Corresponding Check");
                NewFrame.ChangeType(FrameType.Normal);
                // This check frame drives Va1 at zero amplitude, phase and frequency, and it ends
                // on timeout rather than on a binary input.
                NewFrame.FragMain.Va1AmplitudeDoub = 0;
                NewFrame.FragMain.Va1PhaseDoub = 0;
                NewFrame.FragMain.Va1FrequencyDoub = 0;
                NewFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                NewFrame.TriggerSetting.Logic = TriggerLogics.Or;
                NewFrame.DisableRelay = 33;
                NewFrame.DisableErrorOvervoltageOfBinary = false;
                NewFrame.FragMain.UpdateRowVisiblity();
                NewFrame.FragMain.UpdateValue();
            }
            if (TestTemplate.CBtest.MinimumVoltage.SC_Check)
            {
                _Frame NewFrame = new _Frame("N" + 1, XRioData, this.HardwareData, GlobalSetting);
                TestNear.AddFrame(NewFrame);
                NewFrame.HaveUserHeader = true;
                InitialFrame(NewFrame, " SC Check");
                NewFrame.ChangeType(FrameType.Normal);
                // Inside this branch SC_Check is already true, so the condition always picks
                // SC_Vtest.
                NewFrame.FragMain.Va1AmplitudeDoub = (TestTemplate.CBtest.MinimumVoltage.SC_Check) ? TestTemplate.CBtest.MinimumVoltage.SC_Vtest : 0;
                NewFrame.FragMain.Va1PhaseDoub = 0;
                // A DC test object gets frequency 0; otherwise the object's Freq is used, so Freq
                // 50 gives 50.
                NewFrame.FragMain.Va1FrequencyDoub = (TestTemplate.CBtest.TestObject.IsDC) ? 0 : TestTemplate.CBtest.TestObject.Freq;
                NewFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                NewFrame.TriggerSetting.Logic = TriggerLogics.Or;
                NewFrame.FragMain.UpdateRowVisiblity();
                NewFrame.FragMain.UpdateValue();
            }
            // Only the PulseRamp state type builds a step ramp; every other StateType falls
            // through to the fixed-voltage frame in the else branch.
            if ((TestTemplate.CBtest.MinimumVoltage.StateType==CB_MinVoltage_StateType.PulseRamp))
            {
                _Frame NewFrame = new _Frame("N" + 1, XRioData, this.HardwareData, GlobalSetting);
                TestNear.AddFrame(NewFrame);
                NewFrame.HaveUserHeader = true;
                InitialFrame(NewFrame, "Min Voltage");
                NewFrame.ChangeType(FrameType.StepRamp);
                // Easy mode only changes the serial command on HardwareData, and the frame itself
                // is built the same either way. The command is chosen from BinType (Dry or not)
                // and from Status.
                if (TestTemplate.CBtest.TestObject.EasyMode)
                {
                    if (TestTemplate.CBtest.MinimumVoltage.BinType == InprogressBinaryType.Dry)
                    {
                        // Open 1 and Open 2 start with the breaker closed, so the command
                        // sent is the CLOSE variant. Every other status sends OPEN. The same
                        // grouping chooses falling edges below.
                        if ((TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Open1) || (TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Open2))
                        {
                            this.HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CB_MINVOLTAGE_CLOSE_DRY#";
                        }
                        else
                        {
                            this.HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CB_MINVOLTAGE_OPEN_DRY#";
                        }
                    }
                    else
                    {
                        // Any BinType other than Dry takes the WET commands, with the same
                        // Open/Close grouping as the Dry case.
                        if ((TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Open1) || (TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Open2))
                        {
                            this.HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CB_MINVOLTAGE_CLOSE_WET#";
                        }
                        else
                        {
                            this.HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CB_MINVOLTAGE_OPEN_WET#";
                        }
                    }
                }

                // The four fragments carry the ramp: FragMain holds StartValue, FragDelta holds
                // DeltaValue with DeltaT as its RampTime, FragReset holds ResetValue with
                // ResetTime, and FragFinal holds EndValue.
                NewFrame.FragMain.Va1AmplitudeDoub = TestTemplate.CBtest.MinimumVoltage.StartValue;
                NewFrame.FragMain.Va1PhaseDoub = 0;
                NewFrame.FragMain.Va1FrequencyDoub = (TestTemplate.CBtest.TestObject.IsDC) ? 0 : TestTemplate.CBtest.TestObject.Freq;

                NewFrame.FragDelta.Va1AmplitudeDoub = TestTemplate.CBtest.MinimumVoltage.DeltaValue;
                NewFrame.FragDelta.Va1PhaseDoub = 0;
                // FragDelta's frequency follows the same DC/AC rule as the other fragments, so for
                // an AC object it equals Freq rather than 0.
                NewFrame.FragDelta.Va1FrequencyDoub = (TestTemplate.CBtest.TestObject.IsDC) ? 0 : TestTemplate.CBtest.TestObject.Freq;

                // The reset amplitude is written through Va1_Amplitude.Value, unlike the other
                // fragments, which use their Va1AmplitudeDoub setters.
                NewFrame.FragReset.Va1_Amplitude.Value = TestTemplate.CBtest.MinimumVoltage.ResetValue;
                NewFrame.FragReset.Va1PhaseDoub = 0;
                NewFrame.FragReset.Va1FrequencyDoub = (TestTemplate.CBtest.TestObject.IsDC) ? 0 : TestTemplate.CBtest.TestObject.Freq;

                NewFrame.FragFinal.Va1AmplitudeDoub = TestTemplate.CBtest.MinimumVoltage.EndValue;
                NewFrame.FragFinal.Va1PhaseDoub = 0;
                NewFrame.FragFinal.Va1FrequencyDoub = (TestTemplate.CBtest.TestObject.IsDC) ? 0 : TestTemplate.CBtest.TestObject.Freq;

                NewFrame.FragDelta.RampTime.Value = (TestTemplate.CBtest.MinimumVoltage.DeltaT);
                NewFrame.FragReset.EnableResetTime = true;
                NewFrame.FragReset.RampTime.Value = TestTemplate.CBtest.MinimumVoltage.ResetTime;

                // The ramp ends on binary inputs. And is only a default here: the contact branch
                // may switch it to Or. It stays in place for the _X branch and for any status
                // outside Open1, Open2, Close1 and Close2, which leaves the conditions untouched.
                NewFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
                NewFrame.TriggerSetting.Logic = TriggerLogics.And;
                if (TestTemplate.CBtest.MinimumVoltage.CBTrigger == CB_MinVoltage_Trigger.Conntact)
                {

                    // Open statuses arm inputs 0, 2 and 4 with _10 whatever the pole logic.
                    // ThreePole needs all three inputs (And), and any other logic ends on the
                    // first one (Or).
                    if ((TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Open1) || (TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Open2))
                    {
                        NewFrame.TriggerSetting.Conditions[0] = TriggerConditions._10;
                        NewFrame.TriggerSetting.Conditions[2] = TriggerConditions._10;
                        NewFrame.TriggerSetting.Conditions[4] = TriggerConditions._10;
                        if (TestTemplate.CBtest.MinimumVoltage.CBTriggerLogic == CB_MinVoltage_Triggerlogic.ThreePole)
                        {
                            NewFrame.TriggerSetting.Logic = TriggerLogics.And;
                        }
                        else
                        {
                            NewFrame.TriggerSetting.Logic = TriggerLogics.Or; ;
                        }

                    }
                    else if ((TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Close1) || (TestTemplate.CBtest.MinimumVoltage.Status == CB_MinVoltage_Status.Close2))
                    {
                        // Both close sub-branches arm the same _01 conditions; only the logic
                        // differs, with And for ThreePole and Or otherwise.
                        if (TestTemplate.CBtest.MinimumVoltage.CBTriggerLogic == CB_MinVoltage_Triggerlogic.ThreePole)
                        {
                            NewFrame.TriggerSetting.Conditions[0] = TriggerConditions._01;
                            NewFrame.TriggerSetting.Conditions[2] = TriggerConditions._01;
                            NewFrame.TriggerSetting.Conditions[4] = TriggerConditions._01;
                            NewFrame.TriggerSetting.Logic = TriggerLogics.And;
                        }
                        else
                        {
                            // With OR logic on a closing status, inputs 0, 2 and 4 are armed
                            // for a rising edge, and the first contact to close ends the ramp.
                            NewFrame.TriggerSetting.Conditions[0] = TriggerConditions._01;
                            NewFrame.TriggerSetting.Conditions[2] = TriggerConditions._01;
                            NewFrame.TriggerSetting.Conditions[4] = TriggerConditions._01;
                            NewFrame.TriggerSetting.Logic = TriggerLogics.Or; ;
                        }
                    }
                }
                else
                {
                    // For a non-contact trigger, inputs 0, 2 and 4 are set to _X, and the logic
                    // stays the And set above.
                    NewFrame.TriggerSetting.Conditions[0] = TriggerConditions._X;
                    NewFrame.TriggerSetting.Conditions[2] = TriggerConditions._X;
                    NewFrame.TriggerSetting.Conditions[4] = TriggerConditions._X;

                }
                NewFrame.FragMain.UpdateRowVisiblity();

            }
            else
            {
                // Non-ramp state types build a single fixed state: Va1 at StateType_Vnom, ended
                // only by a TimeOut value of 0.3.
                _Frame NewFrame = new _Frame("N" + 1, XRioData, this.HardwareData, GlobalSetting);
                TestNear.AddFrame(NewFrame);
                NewFrame.HaveUserHeader = true;
                InitialFrame(NewFrame, "Min Voltage");
                NewFrame.ChangeType(FrameType.Normal);
                NewFrame.FragMain.Va1AmplitudeDoub = TestTemplate.CBtest.MinimumVoltage.StateType_Vnom;
                NewFrame.FragMain.Va1PhaseDoub = 0;
                NewFrame.FragMain.Va1FrequencyDoub = (TestTemplate.CBtest.TestObject.IsDC) ? 0 : TestTemplate.CBtest.TestObject.Freq;
                NewFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                NewFrame.TriggerSetting.Logic = TriggerLogics.Or;
                NewFrame.ChangeType(FrameType.Normal);
                NewFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                NewFrame.TriggerSetting.TimeOut.Value = 0.3;
                NewFrame.FragMain.UpdateRowVisiblity();
                NewFrame.FragMain.UpdateValue();
            }

        }
        /// <summary>
        /// Adds two frames under the same header: a first frame at zero current for StateTime, then
        /// a frame at Itest. Both frames set TriggerLogicMinimumTime to 0.05 and mark conditions 0,
        /// 2, 3 and 4 as _X, and index 1 is not touched here.
        /// </summary>
        private void InsertContactResistance(string header)
        {

            _Frame NewFrame = new _Frame("N" + 1, XRioData, this.HardwareData, GlobalSetting);
            TestNear.AddFrame(NewFrame);
            InitialFrame(NewFrame, header);
            NewFrame.HaveUserHeader = true;
            NewFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            NewFrame.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.ContactResistance.StateTime;
            // With Ia1 at zero amplitude, phase and frequency, this first frame is a no-current
            // state that ends when the StateTime timeout expires.
            NewFrame.FragMain.Ia1AmplitudeDoub = 0;
            NewFrame.FragMain.Ia1PhaseDoub = 0;
            NewFrame.FragMain.Ia1FrequencyDoub = 0;
            NewFrame.FragMain.UpdateRowVisiblity();
            NewFrame.TriggerSetting.Logic = TriggerLogics.And;
            NewFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0.05;
            NewFrame.TriggerSetting.Conditions[0] = TriggerConditions._X;
            NewFrame.TriggerSetting.Conditions[2] = TriggerConditions._X;
            NewFrame.TriggerSetting.Conditions[3] = TriggerConditions._X;
            NewFrame.TriggerSetting.Conditions[4] = TriggerConditions._X;
            // The separate voltmeter (Bin10) mode selects the BIN10 command. Any other mode selects BIN1.
            if (TestTemplate.CBtest.TestObject.EasyMode)
            {
               if (TestTemplate.CBtest.ContactResistance.VoltageMeasurmentMode == CBResistanceVMM.SeparateVoltmeter)
                {
                    this.HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CB_CONTACT_RES_BIN10#";
                }
                else
                {
                    this.HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CB_CONTACT_RES_BIN1#";
                }
            }
            // The second frame is built after any easy-mode command change to HardwareData, which
            // is passed to its constructor as well.
            _Frame NewFrame2 = new _Frame("N" + 1, XRioData, this.HardwareData, GlobalSetting);
            TestNear.AddFrame(NewFrame2);
            InitialFrame(NewFrame2, header);
            NewFrame2.HaveUserHeader = true;
            // This frame ends on binary inputs but still carries StateTime as its TimeOut value.
            // It drives Ia1 at Itest with frequency 0.
            NewFrame2.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
            NewFrame2.TriggerSetting.TimeOut.Value = TestTemplate.CBtest.ContactResistance.StateTime;
            NewFrame2.FragMain.Ia1AmplitudeDoub = TestTemplate.CBtest.ContactResistance.Itest;
            NewFrame2.FragMain.Ia1PhaseDoub = 0;
            NewFrame2.FragMain.Ia1FrequencyDoub = 0;
            NewFrame2.FragMain.UpdateRowVisiblity();
            NewFrame2.TriggerSetting.Logic = TriggerLogics.And;
            NewFrame2.TriggerSetting.TriggerLogicMinimumTime.Value = 0.05;
            NewFrame2.TriggerSetting.Conditions[0] = TriggerConditions._X;
            NewFrame2.TriggerSetting.Conditions[2] = TriggerConditions._X;
            NewFrame2.TriggerSetting.Conditions[3] = TriggerConditions._X;
            NewFrame2.TriggerSetting.Conditions[4] = TriggerConditions._X;
        }
    }
}
