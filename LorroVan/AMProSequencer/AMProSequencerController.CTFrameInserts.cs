using System;
using System.Linq;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using LorroVan.Master;
using LorroVan.General;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {

        #region CT

        public void InsertCTSaturationState()
        {

            // The sections below run in a fixed order: burden calibration, resistance,
            // demagnetise, then the saturation ramp that always runs. The frames are appended to
            // TestNear in that same order.
            if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
            {
                _Frame b18 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b18);
                InitialFrame(b18, "Calibration");
                b18.HaveUserHeader = true;
                b18.FragMain.Va1AmplitudeDoub = 30; b18.FragMain.Va1PhaseDoub = 0; b18.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b18.FragMain.UpdateRowVisiblity();
                b18.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b18.ChangeType(QuareLia.FrameType.Normal);
                b18.TriggerSetting.TimeOut.Value = 1.0;
                // Relay number 39 stays as it is written. Its meaning is set outside this method.
                b18.DisableRelay = 39;

                _Frame b17 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b17);
                InitialFrame(b17, "Reset");
                b17.HaveUserHeader = true;
                b17.FragMain.Va1AmplitudeDoub = 0; b17.FragMain.Va1PhaseDoub = 0; b17.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b17.FragMain.UpdateRowVisiblity();
                if (TestTemplate.CTtest.TestObject.EasyMode)
                {
                    // Range command for the ratio test in easy mode, picked by Vtest: 150 V or
                    // less, above 150 up to 300, and anything above 300 uses the 450 command. The
                    // command is stored in shared hardware settings, so a later Insert call in the
                    // same run overwrites it.
                    if (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest <= 150)
                    {
                        HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RATIO_VOLTAGE_150#";
                    }
                    else if (TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest > 150 &&
                        TestTemplate.CTtest.RatioAndPolarity_WithVoltage.Vtest <= 300)
                    {
                        HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RATIO_VOLTAGE_300#";
                    }
                    else
                    {
                        HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RATIO_VOLTAGE_450#";
                    }
                }
                b17.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b17.ChangeType(QuareLia.FrameType.Normal);
                b17.TriggerSetting.TimeOut.Value = 1.0;

                _Frame b19 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b19);
                InitialFrame(b19, "V1");
                b19.HaveUserHeader = true;
                // Burden calibration steps. The V1, V2 and V3 amplitudes are half, one and two
                // times Burden / SecondaryCurrent. For example, 15 and 5 give 1.5, 3 and 6. A zero
                // SecondaryCurrent makes these values infinite or NaN.
                b19.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.TestObject.Burden / TestTemplate.CTtest.TestObject.SecondaryCurrent / 2;
                b19.FragMain.Va1PhaseDoub = 90; b19.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b19.FragMain.UpdateRowVisiblity();
                b19.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                // Overcurrent stops the state as a trigger instead of raising an error, so a
                // calibration step can end early without failing the test.
                b19.TriggerSetting.EnableOvercurrentError = false;
                b19.TriggerSetting.EnableOvercurrentTrigger = true;
                b19.TriggerSetting.OvercurrentError.Value = 10;
                b19.TriggerSetting.TimeOut.Value = 1.0;

                _Frame b20 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b20);
                InitialFrame(b20, "V2");
                b20.HaveUserHeader = true;
                b20.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.TestObject.Burden / TestTemplate.CTtest.TestObject.SecondaryCurrent;
                b20.FragMain.Va1PhaseDoub = 90; b20.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b20.FragMain.UpdateRowVisiblity();
                b20.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b20.TriggerSetting.EnableOvercurrentError = false;
                b20.TriggerSetting.EnableOvercurrentTrigger = true;
                b20.TriggerSetting.OvercurrentError.Value = 10;
                b20.TriggerSetting.TimeOut.Value = 1.0;

                _Frame b21 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b21);
                InitialFrame(b21, "V3");
                b21.HaveUserHeader = true;
                b21.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.TestObject.Burden / TestTemplate.CTtest.TestObject.SecondaryCurrent * 2;
                b21.FragMain.Va1PhaseDoub = 90; b21.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b21.FragMain.UpdateRowVisiblity();
                b21.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b21.TriggerSetting.EnableOvercurrentError = false;
                b21.TriggerSetting.EnableOvercurrentTrigger = true;
                b21.TriggerSetting.OvercurrentError.Value = 10;
                b21.TriggerSetting.TimeOut.Value = 1.0;
            }

            if (TestTemplate.CTtest.ExcitationTest.ISRDC)
            {
                _Frame b4 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b4);
                b4.HaveUserHeader = true; InitialFrame(b4, "Init Rdc");
                b4.ChangeType(QuareLia.FrameType.StepRamp);
                b4.FragMain.Va1_Amplitude.Value = 0; b4.FragMain.Va1_Phase.Value = 0; b4.FragMain.Va1_Frequency.Value = 0;
                // Resistance ramp rises in steps of 5 % of Exc_ActRct from 0 up to 50 % of
                // Exc_ActRct at 0 Hz, which is DC. For example, with 10 it climbs 0.5 at a time to
                // 5.
                b4.FragDelta.Va1_Amplitude.Value = 0.05 * TestTemplate.CTtest.ExcitationTest.Exc_ActRct; b4.FragDelta.Va1_Phase.Value = 0; b4.FragDelta.Va1_Frequency.Value = 0;
                b4.FragFinal.Va1_Amplitude.Value = 0.5 * TestTemplate.CTtest.ExcitationTest.Exc_ActRct; b4.FragFinal.Va1_Phase.Value = 0; b4.FragFinal.Va1_Frequency.Value = 0;
                b4.FragDelta.RampTime.Value = 6;
                b4.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b4.TriggerSetting.Logic = TriggerLogics.Or;
                b4.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                b4.DisableErrorOther = false;
                b4.TriggerSetting.EnableOvercurrentTrigger = true;
                // The ramp ends early once the overcurrent threshold is crossed. Trigger logic is
                // "or", so either this trigger or the timeout ends the state.
                b4.TriggerSetting.OvercurrentThersholdError.Value = 0.2;
                b4.BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.HW;
                b4.BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.HW;
                b4.FragMain.UpdateRowVisiblity();
                // Called with the index of the Init Rdc ramp in TestNear: it follows the five
                // calibration frames when the ratio table option is on, otherwise it is frame 0.
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(TestTemplate.CTtest.ExcitationTest.ISRatioTable ? 5 : 0, null);



                _Frame b2 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b2);
                b2.HaveUserHeader = true; InitialFrame(b2, "Rdc");
                b2.ChangeType(QuareLia.FrameType.Normal);
                // Holds the DC level the ramp ended at (50 % of Exc_ActRct) for 10 s.
                // ContinueLastStateAmplitudeStatus carries the previous state's amplitude forward.
                b2.FragMain.Va1_Amplitude.Value = 0.5 * TestTemplate.CTtest.ExcitationTest.Exc_ActRct; b2.FragMain.Va1_Phase.Value = 0; b2.FragMain.Va1_Frequency.Value = 0;
                b2.TriggerSetting.TimeOut.Value = 10;
                b2.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b2.TriggerSetting.Logic = TriggerLogics.Or;
                b2.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                b2.DisableErrorOther = false;
                b2.BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.HW;
                b2.BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.HW;
                b2.ContinueLastStateAmplitudeStatus = true;
                b2.FragMain.UpdateRowVisiblity();



                _Frame b3 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b3);
                b3.HaveUserHeader = true; InitialFrame(b3, "Reset");
                b3.ChangeType(QuareLia.FrameType.Normal);
                // Zeroes every channel and then restores each frequency to the nominal frequency,
                // so the next state does not start from the 0 Hz left by the DC states.
                b3.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();
                b3.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Va2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Va3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b3.FragMain.Vb1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Vb2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Vb3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b3.FragMain.Ia1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b3.FragMain.Ib1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Ib2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b3.FragMain.Ib3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b3.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                // Period of the excitation test frequency times ten, floored at 2 s. For example,
                // at 50 Hz that is 10 × 0.02 = 0.2 s, so 2 s is used. If Exc_Frequency_Test is
                // zero, 1/0 gives infinity in double arithmetic and the timeout becomes infinite.
                b3.TriggerSetting.TimeOut.Value = Math.Max(10 * (1 / TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test), 2);
            }


            if (TestTemplate.CTtest.ExcitationTest.Demagnetize)
            {
                _Frame b10 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b10);
                b10.HaveUserHeader = true; InitialFrame(b10, "(" + TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage.ToString() + "%" + TestTemplate.CTtest.ExcitationTest.VMax.ToString("#.##") + " Volt) Demagnetize +");
                b10.ChangeType(QuareLia.FrameType.Normal);
                if (TestTemplate.CTtest.TestObject.EasyMode)
                {
                    if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
                    {
                        // Range selection for the excitation ramp. The Low and High modes are only
                        // told apart at VMax of 150 V or less. Above 150 V the mode is ignored and
                        // only the voltage band counts: up to 300 V, or 450 V for anything higher.
                        if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.LowCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_LOW_TABLE#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.HighCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_HIGH_TABLE#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax > 150 &&
                            TestTemplate.CTtest.ExcitationTest.VMax <= 300)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_300_TABLE#";
                        }
                        else
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_450_TABLE#";
                        }
                    }
                    else
                    {
                        if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.LowCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_LOW#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.HighCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_HIGH#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax > 150 &&
                            TestTemplate.CTtest.ExcitationTest.VMax <= 300)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_300#";
                        }
                        else
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_450#";
                        }

                    }
                }

                b10.FragMain.Va1_Amplitude.Value = 0; b10.FragMain.Va1_Phase.Value = 90; b10.FragMain.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                // Peak demagnetising voltage is a percentage of VMax. For example, VMax 200 V at
                // 80 % gives 200 × 0.8 = 160 V. The 100.0 literal keeps the division in floating
                // point even if DemagnetizeVoltage is an integer type.
                b10.FragFinal.Va1_Amplitude.Value = TestTemplate.CTtest.ExcitationTest.VMax * (TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage / 100.0); b10.FragFinal.Va1_Phase.Value = 90; b10.FragFinal.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                b10.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.ExcitationTest.DemagnetizeTime;
                b10.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b10.TriggerSetting.Logic = TriggerLogics.Or;
                b10.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                b10.DisableErrorOther = true;
                b10.TriggerSetting.EnableOvercurrentError = false;
                b10.TriggerSetting.EnableOvercurrentTrigger = true;
                b10.TriggerSetting.OvercurrentError.Value = 5;
                b10.FragMain.UpdateRowVisiblity();


                _Frame b11 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b11);
                b11.HaveUserHeader = true; InitialFrame(b11, "(" + TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage.ToString() + "%" + TestTemplate.CTtest.ExcitationTest.VMax.ToString("#.##") + " Volt) Demagnetize -");
                b11.ChangeType(QuareLia.FrameType.Normal);

                // Begins at the same peak the "+" state ramps up to (VMax × percentage / 100),
                // then ramps down to zero over DemagnetizeTime.
                b11.FragMain.Va1_Amplitude.Value = TestTemplate.CTtest.ExcitationTest.VMax * (TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage / 100.0); b11.FragMain.Va1_Phase.Value = 90; b11.FragMain.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                b11.FragFinal.Va1_Amplitude.Value = 0; b11.FragFinal.Va1_Phase.Value = 90; b11.FragFinal.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                b11.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.ExcitationTest.DemagnetizeTime;
                b11.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                b11.TriggerSetting.Logic = TriggerLogics.Or;
                b11.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                b11.DisableErrorOther = true;
                b11.TriggerSetting.EnableOvercurrentTrigger = true;
                b11.TriggerSetting.OvercurrentError.Value = 80;
                // Starts this down-ramp from the amplitude the "+" state ended at, so the
                // demagnetising voltage goes up and back down without a jump.
                b11.ContinueLastStateAmplitudeStatus = true;
                b11.FragMain.UpdateRowVisiblity();
                // Must run after ContinueLastStateAmplitudeStatus is set and the start and final
                // amplitudes are filled in, because the ramp step is derived from those values.
                b11.CalculateDeltaForContinueRamp();


                _Frame b12 = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(b12);
                b12.HaveUserHeader = true; InitialFrame(b12, "Reset");
                b12.ChangeType(QuareLia.FrameType.Normal);
                b12.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();
                b12.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Va2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Va3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b12.FragMain.Vb1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Vb2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Vb3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b12.FragMain.Ia1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b12.FragMain.Ib1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Ib2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; b12.FragMain.Ib3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                b12.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                // Same hold as the reset after the resistance ramp: ten periods of the excitation
                // frequency, never less than 2 s. A zero frequency makes the timeout infinite.
                b12.TriggerSetting.TimeOut.Value = Math.Max(10 * (1 / TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test), 2);
            }

            _Frame b1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(b1);
            b1.HaveUserHeader = true; InitialFrame(b1, "Saturation");
            b1.ChangeType(QuareLia.FrameType.Normal);
            // The range command is picked here only when the demagnetise block did not run. When
            // it did, that block already set the same command from the same VMax and mode.
            if (!TestTemplate.CTtest.ExcitationTest.Demagnetize)
            {
                if (TestTemplate.CTtest.TestObject.EasyMode)
                {
                    if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
                    {
                        if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.LowCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_LOW_TABLE#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.HighCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_HIGH_TABLE#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax > 150 &&
                            TestTemplate.CTtest.ExcitationTest.VMax <= 300)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_300_TABLE#";
                        }
                        else
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_450_TABLE#";
                        }
                    }
                    else
                    {
                        if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.LowCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_LOW#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax <= 150 && TestTemplate.CTtest.ExcitationTest.CurrentMeasurmentModes == CTEXCtMeasurmentModes.HighCurrent)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_150_HIGH#";
                        }
                        else if (TestTemplate.CTtest.ExcitationTest.VMax > 150 &&
                            TestTemplate.CTtest.ExcitationTest.VMax <= 300)
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_300#";
                        }
                        else
                        {
                            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_EXCITATION_450#";
                        }
                    }
                }
            }
            // Main excitation ramp from 0 to VMax at the test frequency over TimeTest_Or_ResTime,
            // with phase fixed at 90°. CalculateDeltaForContinueRamp below derives the step size
            // from these fields, so they must be set first.
            b1.FragMain.Va1_Amplitude.Value = 0; b1.FragMain.Va1_Phase.Value = 90; b1.FragMain.Va1_Frequency.Value = TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test;
            b1.FragFinal.Va1_Amplitude.Value = TestTemplate.CTtest.ExcitationTest.VMax; b1.FragFinal.Va1_Phase.Value = 90; b1.FragFinal.Va1_Frequency.Value = TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test;
            b1.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.ExcitationTest.TimeTest_Or_ResTime;
            b1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            b1.TriggerSetting.Logic = TriggerLogics.Or;
            b1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            b1.DisableErrorOther = true;
            b1.TriggerSetting.EnableOvercurrentTrigger = true;
            b1.TriggerSetting.OvercurrentError.Value = 80;
            b1.FragMain.UpdateRowVisiblity();
            b1.CalculateDeltaForContinueRamp();



            // Loads the result model only after every frame has been added. Frames added after
            // this call would not appear in FinalTestInfo.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.C01_AMP_ITF, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            UpdateGraphVisibility();
            OnControllerChanged(new General.OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
            return;
        }



        public void InsertCTRatioTable()
        {
            // Ratio ramp settings. Vtest is the final amplitude and StateTime is the ramp duration
            // in the state timeout.
            double Vtest = TestTemplate.CTtest.RatioTable.Vtest;
            double StateTime = TestTemplate.CTtest.RatioTable.StateTime;

            _Frame b1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(b1);
            b1.HaveUserHeader = true; InitialFrame(b1, "Ratio State");
            b1.ChangeType(QuareLia.FrameType.Normal);
            // The start amplitude and frequency are written twice. The second write repeats the
            // same values, so the ramp runs from 0 to Vtest at the nominal frequency over
            // StateTime.
            b1.FragMain.Va1_Amplitude.Value = 0; b1.FragMain.Va1_Phase.Value = 0; b1.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            b1.TriggerSetting.TimeOut.Value = StateTime;
            b1.FragMain.Va1_Amplitude.Value = 0; b1.FragMain.Va1_Phase.Value = 0; b1.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            b1.FragFinal.Va1_Amplitude.Value = Vtest; b1.FragFinal.Va1_Phase.Value = 0; b1.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            b1.FragFinal.Va1_Phase.Value = 0; b1.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            b1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            b1.TriggerSetting.Logic = TriggerLogics.Or;
            b1.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            b1.DisableErrorOther = true;
            b1.TriggerSetting.EnableOvercurrentError = true;
            b1.TriggerSetting.OvercurrentError.Value = 80;
            b1.FragMain.UpdateRowVisiblity();
            b1.CalculateDeltaForContinueRamp();


            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.C01_AMP_ITF, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            UpdateGraphVisibility();
            OnControllerChanged(new General.OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
            return;
        }

        /// <summary>
        /// Two DC current states at Itest: the first lasts StateTime, and the second holds the same
        /// current for 1 s with the other errors enabled again. Unlike the other Insert methods,
        /// this one does not load FinalTestInfo or raise a controller change event.
        /// </summary>
        public void InsertCTResistanceWithCurrent()
        {
            _Frame b1 = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(b1);
            InitialFrame(b1, TestTemplate.CTtest.CTTestType.GetDescription());
            b1.HaveUserHeader = true;
            b1.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            b1.ChangeType(QuareLia.FrameType.Normal);
            if (TestTemplate.CTtest.TestObject.EasyMode)
            {
                HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RESISTANCE#";
            }
            // A frequency of 0 makes Ia1 a DC current, which the winding resistance measurement
            // needs.
            b1.FragMain.Ia1_Amplitude.Value = TestTemplate.CTtest.Resistance_WithCurrent.Itest; b1.FragMain.Ia1_Phase.Value = 0; b1.FragMain.Ia1_Frequency.Value = 0;
            b1.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.Resistance_WithCurrent.StateTime;
            b1.DisableErrorOther = true;

            _Frame b2 = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(b2);
            InitialFrame(b2, TestTemplate.CTtest.CTTestType.GetDescription());
            b2.HaveUserHeader = true;
            b2.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            b2.ChangeType(QuareLia.FrameType.Normal);
            b2.FragMain.Ia1_Amplitude.Value = TestTemplate.CTtest.Resistance_WithCurrent.Itest; b2.FragMain.Ia1_Phase.Value = 0; b2.FragMain.Ia1_Frequency.Value = 0;
            b2.TriggerSetting.TimeOut.Value = 1;
            b2.DisableErrorOther = false;
        }
        #endregion
    }
}
