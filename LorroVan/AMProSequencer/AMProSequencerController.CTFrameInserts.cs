/*
 * Builds the state sequences for current transformer tests by appending configured `_Frame`
 * objects to `TestNear`, one frame per test state, in the order they run. Every frame follows the
 * same pattern: it is constructed from the shared `XRioData`, `HardwareData` and `GlobalSetting`,
 * added to `TestNear`, given a header through `InitialFrame`, switched to a frame type, and then
 * filled with output values and trigger settings. In easy mode the methods also write a command
 * string into `HardwareData.ExtraSettingConfig.SerialConfigHardware.Command`, which is shared
 * state, so a later assignment replaces an earlier one. `InsertCTSaturationState` and
 * `InsertCTRatioTable` end by loading `FinalTestInfo` from the finished `TestNear`, refreshing
 * hardware configuration and graph visibility, and raising a controller-changed event.
 */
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

        /// <summary>
        /// Appends up to four groups of frames, each chosen by a template flag, in a fixed order:
        /// five calibration frames when ISRatioTable is set, three DC resistance frames when ISRDC
        /// is set, three demagnetize frames when Demagnetize is set, and one saturation ramp that
        /// is always added. Because frames are appended, the position of each group in `TestNear`
        /// depends on which earlier flags are on.
        /// </summary>
        public void InsertCTSaturationState()
        {

            // Adds five frames (Calibration, Reset, V1, V2, V3), which is why the Init Rdc ramp
            // index further down is 5 when this flag is on.
            if (TestTemplate.CTtest.ExcitationTest.ISRatioTable)
            {
                // The calibration state puts 30 on Va1 at phase 0 and nominal frequency for a 1
                // second timeout, with DisableRelay set to 39.
                _Frame calibrationFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(calibrationFrame);
                // Each frame is added to `TestNear` first and configured afterwards, so every
                // setting below is made on the instance the sequence already holds.
                InitialFrame(calibrationFrame, "Calibration");
                calibrationFrame.HaveUserHeader = true;
                calibrationFrame.FragMain.Va1AmplitudeDoub = 30; calibrationFrame.FragMain.Va1PhaseDoub = 0; calibrationFrame.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                // Row visibility is refreshed only after the amplitude, phase and frequency values
                // are written, so it reflects the values just set.
                calibrationFrame.FragMain.UpdateRowVisiblity();
                calibrationFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                calibrationFrame.ChangeType(QuareLia.FrameType.Normal);
                calibrationFrame.TriggerSetting.TimeOut.Value = 1.0;
                calibrationFrame.DisableRelay = 39;

                _Frame calibrationResetFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(calibrationResetFrame);
                InitialFrame(calibrationResetFrame, "Reset");
                calibrationResetFrame.HaveUserHeader = true;
                calibrationResetFrame.FragMain.Va1AmplitudeDoub = 0; calibrationResetFrame.FragMain.Va1PhaseDoub = 0; calibrationResetFrame.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                calibrationResetFrame.FragMain.UpdateRowVisiblity();
                // Chooses the easy-mode command from the ratio test voltage: up to 150 selects the
                // 150 string, above 150 up to 300 selects the 300 string, and anything higher
                // selects the 450 string. For example, a Vtest of 200 gives CT_RATIO_VOLTAGE_300#.
                // In easy mode the demagnetize or saturation block below assigns Command again, so
                // that value replaces this one.
                if (TestTemplate.CTtest.TestObject.EasyMode)
                {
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
                calibrationResetFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                calibrationResetFrame.ChangeType(QuareLia.FrameType.Normal);
                calibrationResetFrame.TriggerSetting.TimeOut.Value = 1.0;

                // V1, V2 and V3 differ only in amplitude: half, one times and twice Burden divided
                // by SecondaryCurrent. For example, Burden 15 and SecondaryCurrent 5 give 1.5, 3
                // and 6 on Va1, each at phase 90 and nominal frequency.
                _Frame v1Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(v1Frame);
                InitialFrame(v1Frame, "V1");
                v1Frame.HaveUserHeader = true;
                v1Frame.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.TestObject.Burden / TestTemplate.CTtest.TestObject.SecondaryCurrent / 2;
                v1Frame.FragMain.Va1PhaseDoub = 90; v1Frame.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                v1Frame.FragMain.UpdateRowVisiblity();
                v1Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                // The overcurrent check is armed as a trigger rather than as an error, with a
                // value of 10. The same setting is used for V2 and V3.
                v1Frame.TriggerSetting.EnableOvercurrentError = false;
                v1Frame.TriggerSetting.EnableOvercurrentTrigger = true;
                v1Frame.TriggerSetting.OvercurrentError.Value = 10;
                v1Frame.TriggerSetting.TimeOut.Value = 1.0;

                _Frame v2Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(v2Frame);
                InitialFrame(v2Frame, "V2");
                v2Frame.HaveUserHeader = true;
                v2Frame.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.TestObject.Burden / TestTemplate.CTtest.TestObject.SecondaryCurrent;
                v2Frame.FragMain.Va1PhaseDoub = 90; v2Frame.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                v2Frame.FragMain.UpdateRowVisiblity();
                v2Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                v2Frame.TriggerSetting.EnableOvercurrentError = false;
                v2Frame.TriggerSetting.EnableOvercurrentTrigger = true;
                v2Frame.TriggerSetting.OvercurrentError.Value = 10;
                v2Frame.TriggerSetting.TimeOut.Value = 1.0;

                _Frame v3Frame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(v3Frame);
                InitialFrame(v3Frame, "V3");
                v3Frame.HaveUserHeader = true;
                v3Frame.FragMain.Va1AmplitudeDoub = TestTemplate.CTtest.TestObject.Burden / TestTemplate.CTtest.TestObject.SecondaryCurrent * 2;
                v3Frame.FragMain.Va1PhaseDoub = 90; v3Frame.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                v3Frame.FragMain.UpdateRowVisiblity();
                v3Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                v3Frame.TriggerSetting.EnableOvercurrentError = false;
                v3Frame.TriggerSetting.EnableOvercurrentTrigger = true;
                v3Frame.TriggerSetting.OvercurrentError.Value = 10;
                v3Frame.TriggerSetting.TimeOut.Value = 1.0;
            }

            // Adds three frames: a stepped DC ramp (Init Rdc), a hold at the ramp's end value
            // (Rdc), and a Reset that zeroes every output.
            if (TestTemplate.CTtest.ExcitationTest.ISRDC)
            {
                _Frame initRdcFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(initRdcFrame);
                initRdcFrame.HaveUserHeader = true; InitialFrame(initRdcFrame, "Init Rdc");
                // The type is set to StepRamp before the Main, Delta and Final fragments are
                // written, because those fragments describe the ramp start, step and end.
                initRdcFrame.ChangeType(QuareLia.FrameType.StepRamp);
                initRdcFrame.FragMain.Va1_Amplitude.Value = 0; initRdcFrame.FragMain.Va1_Phase.Value = 0; initRdcFrame.FragMain.Va1_Frequency.Value = 0;
                // The ramp rises from 0 to half of Exc_ActRct in steps of one twentieth of
                // Exc_ActRct, which is ten steps. For example, Exc_ActRct 2 gives steps of 0.1 up
                // to 1.0, all at frequency 0, i.e. a DC level.
                initRdcFrame.FragDelta.Va1_Amplitude.Value = 0.05 * TestTemplate.CTtest.ExcitationTest.Exc_ActRct; initRdcFrame.FragDelta.Va1_Phase.Value = 0; initRdcFrame.FragDelta.Va1_Frequency.Value = 0;
                initRdcFrame.FragFinal.Va1_Amplitude.Value = 0.5 * TestTemplate.CTtest.ExcitationTest.Exc_ActRct; initRdcFrame.FragFinal.Va1_Phase.Value = 0; initRdcFrame.FragFinal.Va1_Frequency.Value = 0;
                initRdcFrame.FragDelta.RampTime.Value = 6;
                initRdcFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                initRdcFrame.TriggerSetting.Logic = TriggerLogics.Or;
                initRdcFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                initRdcFrame.DisableErrorOther = false;
                initRdcFrame.TriggerSetting.EnableOvercurrentTrigger = true;
                // This frame uses OvercurrentThersholdError with a value of 0.2, a different
                // setting from the OvercurrentError value used by the other frames in this file.
                initRdcFrame.TriggerSetting.OvercurrentThersholdError.Value = 0.2;
                // Binary output contacts 0 and 2 are set to HW here and on the Rdc hold frame, so
                // the same two contacts are HW through the ramp and the hold.
                initRdcFrame.BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.HW;
                initRdcFrame.BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.HW;
                initRdcFrame.FragMain.UpdateRowVisiblity();
                // Called with the index of the Init Rdc ramp in TestNear: it follows the five
                // calibration frames when the ratio table option is on, otherwise it is frame 0.
                CalculateTestInfoByFrameIndexAndExtraDataForRamps(TestTemplate.CTtest.ExcitationTest.ISRatioTable ? 5 : 0, null);



                _Frame rdcFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(rdcFrame);
                rdcFrame.HaveUserHeader = true; InitialFrame(rdcFrame, "Rdc");
                rdcFrame.ChangeType(QuareLia.FrameType.Normal);
                // The hold amplitude, 0.5 × Exc_ActRct at frequency 0, equals the ramp's final
                // value, so the output stays at the level the ramp reached for the 10 second
                // timeout.
                rdcFrame.FragMain.Va1_Amplitude.Value = 0.5 * TestTemplate.CTtest.ExcitationTest.Exc_ActRct; rdcFrame.FragMain.Va1_Phase.Value = 0; rdcFrame.FragMain.Va1_Frequency.Value = 0;
                rdcFrame.TriggerSetting.TimeOut.Value = 10;
                rdcFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                rdcFrame.TriggerSetting.Logic = TriggerLogics.Or;
                rdcFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                rdcFrame.DisableErrorOther = false;
                rdcFrame.BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.HW;
                rdcFrame.BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.HW;
                // ContinueLastStateAmplitudeStatus is set so this state carries on from the
                // amplitude of the preceding ramp state.
                rdcFrame.ContinueLastStateAmplitudeStatus = true;
                rdcFrame.FragMain.UpdateRowVisiblity();



                _Frame rdcResetFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(rdcResetFrame);
                rdcResetFrame.HaveUserHeader = true; InitialFrame(rdcResetFrame, "Reset");
                rdcResetFrame.ChangeType(QuareLia.FrameType.Normal);
                // All channels are zeroed first, and then the frequency of all twelve channels,
                // Va1 through Ib3, is set back to the nominal frequency while the amplitudes stay
                // at zero.
                rdcResetFrame.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();
                rdcResetFrame.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Va2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Va3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                rdcResetFrame.FragMain.Vb1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Vb2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Vb3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                rdcResetFrame.FragMain.Ia1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                rdcResetFrame.FragMain.Ib1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Ib2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; rdcResetFrame.FragMain.Ib3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                rdcResetFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                // The reset lasts the longer of ten periods of the excitation test frequency and 2
                // seconds. At 50 the ten periods come to 0.2, so 2 is used.
                rdcResetFrame.TriggerSetting.TimeOut.Value = Math.Max(10 * (1 / TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test), 2);
            }


            // Adds a ramp up to the demagnetize peak, a ramp back down to zero, and a Reset frame.
            if (TestTemplate.CTtest.ExcitationTest.Demagnetize)
            {
                _Frame demagnetizePlusFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(demagnetizePlusFrame);
                // The header combines the percentage and VMax, the latter formatted with "#.##".
                // For example, DemagnetizeVoltage 80 and VMax 120.5 give "(80%120.5 Volt)
                // Demagnetize +".
                demagnetizePlusFrame.HaveUserHeader = true; InitialFrame(demagnetizePlusFrame, "(" + TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage.ToString() + "%" + TestTemplate.CTtest.ExcitationTest.VMax.ToString("#.##") + " Volt) Demagnetize +");
                demagnetizePlusFrame.ChangeType(QuareLia.FrameType.Normal);
                // Picks the excitation command from VMax and the current measurement mode, using
                // the _TABLE variants when ISRatioTable is on. Up to 150 the LowCurrent and
                // HighCurrent modes select the 150 LOW and 150 HIGH strings, above 150 up to 300
                // selects the 300 string, and every other case selects the 450 string. That
                // includes VMax up to 150 with a mode that is neither LowCurrent nor HighCurrent.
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

                // The plus state ramps Va1 from 0 to VMax × DemagnetizeVoltage / 100 at phase 90
                // and the test object frequency. For example, VMax 200 at 80 percent reaches 160.
                // Dividing by 100.0 keeps the percentage fractional even if DemagnetizeVoltage is
                // an integer.
                demagnetizePlusFrame.FragMain.Va1_Amplitude.Value = 0; demagnetizePlusFrame.FragMain.Va1_Phase.Value = 90; demagnetizePlusFrame.FragMain.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                demagnetizePlusFrame.FragFinal.Va1_Amplitude.Value = TestTemplate.CTtest.ExcitationTest.VMax * (TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage / 100.0); demagnetizePlusFrame.FragFinal.Va1_Phase.Value = 90; demagnetizePlusFrame.FragFinal.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                demagnetizePlusFrame.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.ExcitationTest.DemagnetizeTime;
                demagnetizePlusFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                demagnetizePlusFrame.TriggerSetting.Logic = TriggerLogics.Or;
                demagnetizePlusFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                demagnetizePlusFrame.DisableErrorOther = true;
                // As in the V frames, overcurrent is armed as a trigger with the error flag off,
                // here with a value of 5.
                demagnetizePlusFrame.TriggerSetting.EnableOvercurrentError = false;
                demagnetizePlusFrame.TriggerSetting.EnableOvercurrentTrigger = true;
                demagnetizePlusFrame.TriggerSetting.OvercurrentError.Value = 5;
                demagnetizePlusFrame.FragMain.UpdateRowVisiblity();


                _Frame demagnetizeMinusFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(demagnetizeMinusFrame);
                demagnetizeMinusFrame.HaveUserHeader = true; InitialFrame(demagnetizeMinusFrame, "(" + TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage.ToString() + "%" + TestTemplate.CTtest.ExcitationTest.VMax.ToString("#.##") + " Volt) Demagnetize -");
                demagnetizeMinusFrame.ChangeType(QuareLia.FrameType.Normal);

                // The minus state is the mirror of the plus state: it starts at the same peak and
                // ends at 0, with the same phase, frequency and DemagnetizeTime timeout.
                demagnetizeMinusFrame.FragMain.Va1_Amplitude.Value = TestTemplate.CTtest.ExcitationTest.VMax * (TestTemplate.CTtest.ExcitationTest.DemagnetizeVoltage / 100.0); demagnetizeMinusFrame.FragMain.Va1_Phase.Value = 90; demagnetizeMinusFrame.FragMain.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                demagnetizeMinusFrame.FragFinal.Va1_Amplitude.Value = 0; demagnetizeMinusFrame.FragFinal.Va1_Phase.Value = 90; demagnetizeMinusFrame.FragFinal.Va1_Frequency.Value = TestTemplate.CTtest.TestObject.Frequency_TestObject;
                demagnetizeMinusFrame.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.ExcitationTest.DemagnetizeTime;
                demagnetizeMinusFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                demagnetizeMinusFrame.TriggerSetting.Logic = TriggerLogics.Or;
                demagnetizeMinusFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
                demagnetizeMinusFrame.DisableErrorOther = true;
                demagnetizeMinusFrame.TriggerSetting.EnableOvercurrentTrigger = true;
                demagnetizeMinusFrame.TriggerSetting.OvercurrentError.Value = 80;
                demagnetizeMinusFrame.ContinueLastStateAmplitudeStatus = true;
                demagnetizeMinusFrame.FragMain.UpdateRowVisiblity();
                // The continue-ramp delta is calculated last, after the start, final and timeout
                // values and the continue flag are all in place.
                demagnetizeMinusFrame.CalculateDeltaForContinueRamp();


                _Frame demagnetizeResetFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
                TestNear.AddFrame(demagnetizeResetFrame);
                demagnetizeResetFrame.HaveUserHeader = true; InitialFrame(demagnetizeResetFrame, "Reset");
                demagnetizeResetFrame.ChangeType(QuareLia.FrameType.Normal);
                demagnetizeResetFrame.FragMain.SetToZero_Amplitude_Phase_Frequency_Channels();
                demagnetizeResetFrame.FragMain.Va1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Va2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Va3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                demagnetizeResetFrame.FragMain.Vb1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Vb2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Vb3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                demagnetizeResetFrame.FragMain.Ia1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Ia2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Ia3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                demagnetizeResetFrame.FragMain.Ib1FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Ib2FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom; demagnetizeResetFrame.FragMain.Ib3FrequencyDoub = XRioData.XRio.Rio.Device.NominalValues.FNom;
                demagnetizeResetFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                // This uses the same timeout rule as the Rdc reset: ten excitation periods with a
                // floor of 2 seconds.
                demagnetizeResetFrame.TriggerSetting.TimeOut.Value = Math.Max(10 * (1 / TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test), 2);
            }

            // The saturation ramp is added whatever the flags are, so it is always the last frame
            // this method appends.
            _Frame saturationFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(saturationFrame);
            saturationFrame.HaveUserHeader = true; InitialFrame(saturationFrame, "Saturation");
            saturationFrame.ChangeType(QuareLia.FrameType.Normal);
            // The command is set here only when demagnetizing is off, because the demagnetize
            // block already ran the identical selection on the same VMax and mode.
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
            saturationFrame.FragMain.Va1_Amplitude.Value = 0; saturationFrame.FragMain.Va1_Phase.Value = 90; saturationFrame.FragMain.Va1_Frequency.Value = TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test;
            // The saturation ramp goes from 0 to VMax at phase 90 and the excitation test
            // frequency, with TimeTest_Or_ResTime as the state timeout.
            saturationFrame.FragFinal.Va1_Amplitude.Value = TestTemplate.CTtest.ExcitationTest.VMax; saturationFrame.FragFinal.Va1_Phase.Value = 90; saturationFrame.FragFinal.Va1_Frequency.Value = TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test;
            saturationFrame.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.ExcitationTest.TimeTest_Or_ResTime;
            saturationFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            saturationFrame.TriggerSetting.Logic = TriggerLogics.Or;
            saturationFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            saturationFrame.DisableErrorOther = true;
            saturationFrame.TriggerSetting.EnableOvercurrentTrigger = true;
            // The overcurrent trigger value is 80, the same as in the demagnetize minus frame.
            saturationFrame.TriggerSetting.OvercurrentError.Value = 80;
            saturationFrame.FragMain.UpdateRowVisiblity();
            saturationFrame.CalculateDeltaForContinueRamp();



            // This loads the complete `TestNear` sequence together with the controller's
            // `FragNew`, `FragDelta` and `FragFinal`, so it has to run after every frame above has
            // been appended and configured.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.C01_AMP_ITF, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

            // The hardware configuration is refreshed before graph visibility is updated and
            // before listeners are told about the inserted CT test.
            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            UpdateGraphVisibility();
            OnControllerChanged(new General.OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
            return;
        }



        /// <summary>
        /// Appends a single ramp state for the ratio test and then runs the same load, refresh and
        /// notify steps as the saturation method.
        /// </summary>
        public void InsertCTRatioTable()
        {
            // The test voltage and state duration are read once from the ratio table template and
            // used below as the ramp end value and the timeout.
            double Vtest = TestTemplate.CTtest.RatioTable.Vtest;
            double StateTime = TestTemplate.CTtest.RatioTable.StateTime;

            _Frame ratioFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(ratioFrame);
            ratioFrame.HaveUserHeader = true; InitialFrame(ratioFrame, "Ratio State");
            ratioFrame.ChangeType(QuareLia.FrameType.Normal);
            ratioFrame.FragMain.Va1_Amplitude.Value = 0; ratioFrame.FragMain.Va1_Phase.Value = 0; ratioFrame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            ratioFrame.TriggerSetting.TimeOut.Value = StateTime;
            ratioFrame.FragMain.Va1_Amplitude.Value = 0; ratioFrame.FragMain.Va1_Phase.Value = 0; ratioFrame.FragMain.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            // Va1 ramps from 0 to Vtest at phase 0 and nominal frequency. For example, a Vtest of
            // 100 with a StateTime of 5 gives a ramp to 100 under a 5 second timeout.
            ratioFrame.FragFinal.Va1_Amplitude.Value = Vtest; ratioFrame.FragFinal.Va1_Phase.Value = 0; ratioFrame.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            ratioFrame.FragFinal.Va1_Phase.Value = 0; ratioFrame.FragFinal.Va1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            ratioFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            ratioFrame.TriggerSetting.Logic = TriggerLogics.Or;
            ratioFrame.TriggerSetting.TriggerLogicMinimumTime.Value = 0;
            ratioFrame.DisableErrorOther = true;
            // Unlike the saturation frames, this state enables overcurrent as an error, with a
            // value of 80.
            ratioFrame.TriggerSetting.EnableOvercurrentError = true;
            ratioFrame.TriggerSetting.OvercurrentError.Value = 80;
            ratioFrame.FragMain.UpdateRowVisiblity();
            ratioFrame.CalculateDeltaForContinueRamp();


            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.C01_AMP_ITF, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);

            UpdateTestHardwareConfigChangeWithoutUpdateGraphVisibility();
            UpdateGraphVisibility();
            OnControllerChanged(new General.OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
            return;
        }

        /// <summary>
        /// Appends two DC current states that both carry Itest on Ia1. The first lasts the
        /// template's StateTime and the second lasts 1 second. Both frames take their header from
        /// the CT test type description.
        /// </summary>
        public void InsertCTResistanceWithCurrent()
        {
            _Frame firstDcFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(firstDcFrame);
            InitialFrame(firstDcFrame, TestTemplate.CTtest.CTTestType.GetDescription());
            firstDcFrame.HaveUserHeader = true;
            firstDcFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            firstDcFrame.ChangeType(QuareLia.FrameType.Normal);
            // In easy mode the command is set once, and no later assignment in this method
            // replaces it.
            if (TestTemplate.CTtest.TestObject.EasyMode)
            {
                HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_RESISTANCE#";
            }
            // Itest is driven on Ia1 at phase 0 and frequency 0.
            firstDcFrame.FragMain.Ia1_Amplitude.Value = TestTemplate.CTtest.Resistance_WithCurrent.Itest; firstDcFrame.FragMain.Ia1_Phase.Value = 0; firstDcFrame.FragMain.Ia1_Frequency.Value = 0;
            firstDcFrame.TriggerSetting.TimeOut.Value = TestTemplate.CTtest.Resistance_WithCurrent.StateTime;
            firstDcFrame.DisableErrorOther = true;

            // The second state repeats the same Ia1 current for a fixed 1 second with
            // DisableErrorOther set to false, while the first state sets it to true.
            _Frame secondDcFrame = new _Frame("", XRioData, HardwareData, GlobalSetting);
            TestNear.AddFrame(secondDcFrame);
            InitialFrame(secondDcFrame, TestTemplate.CTtest.CTTestType.GetDescription());
            secondDcFrame.HaveUserHeader = true;
            secondDcFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            secondDcFrame.ChangeType(QuareLia.FrameType.Normal);
            secondDcFrame.FragMain.Ia1_Amplitude.Value = TestTemplate.CTtest.Resistance_WithCurrent.Itest; secondDcFrame.FragMain.Ia1_Phase.Value = 0; secondDcFrame.FragMain.Ia1_Frequency.Value = 0;
            secondDcFrame.TriggerSetting.TimeOut.Value = 1;
            secondDcFrame.DisableErrorOther = false;
        }
        #endregion
    }
}
