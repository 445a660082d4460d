
/*
 * Sets up the quick-test settings screen: InitApp attaches handlers to the screen's controls, then
 * rebuilds the test model as one quick frame filled with default values. LoadHardwareConfig
 * adjusts the screen to the connected hardware, starting with the voltage step and reset rows.
 * InitApp reads every control field, so it can only run after those fields have been assigned, or
 * the first subscription throws a NullReferenceException. Both parts share controller state.
 * InitApp uses OwnerController and SplashActivity.OwnerController, and VoltageHardware reads the
 * hardware configuration from SplashActivity.OwnerController.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using QuareLia;
using QuareLia.DataManager;
using PelsaTro.SRC.Activities.Splash;
using Android.Support.V4.App;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public partial class SettingFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// Init Events
        private void InitApp()
        {
            // Each call adds one more subscription with +=, so a second InitApp call on the same
            // views would make every handler below run twice for each event.
            rbAnd.CheckedChange               += this.RbAnd_CheckedChange;
            rbOr.CheckedChange                += this.RbOr_CheckedChange;
            rbManual.CheckedChange            += this.RbManual_CheckedChange;
            rbAuto.CheckedChange              += this.RbAuto_CheckedChange;
            chTimeOut.CheckedChange           += this.ChTimeOut_CheckedChange;
            chBinaryTrigger.CheckedChange     += this.ChBinaryTrigger_CheckedChange;
            chEnableReset.CheckedChange       += this.ChEnableReset_CheckedChange;
            chShowOnlyLastChange.CheckedChange+= this.ChShowOnlyLastChange_CheckedChange;
            chClearTestAafterStartEdit.CheckedChange+= this.ChClearTestAafterStartEdit_CheckedChange;
            chUp.CheckedChange                += this.ChUp_CheckedChange;
            chDown.CheckedChange              += this.ChDown_CheckedChange;
            btnAddToReport.Click              += this.BtnAddToReport_Click;
            btnDeleteReport.Click             += this.BtnDeleteReport_Click;
            // Every amplitude and frequency step-unit spinner shares this one handler, so the
            // handler can tell them apart only through its sender argument.
            spVa1AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spVa2AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spVa3AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spVb1AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spVa1FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spVa2FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spVa3FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spVb1FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIa1AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spIa2AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spIa3AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spIb1AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spIb2AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spIb3AmpStepUnit.ItemSelected     += this.Spinner_ItemSelected;
            spIa1FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIa2FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIa3FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIb1FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIb2FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIb3FreqStepUnit.ItemSelected    += this.Spinner_ItemSelected;
            // The reset-unit spinners go to the same shared handler as the step-unit spinners
            // above.
            spVa1AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spVa2AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spVa3AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spVb1AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spVa1FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spVa2FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spVa3FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spVb1FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spIa1AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIa2AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIa3AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIb1AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIb2AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIb3AmpResetUnit.ItemSelected    += this.Spinner_ItemSelected;
            spIa1FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spIa2FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spIa3FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spIb1FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spIb2FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            spIb3FreqResetUnit.ItemSelected   += this.Spinner_ItemSelected;
            // The time-unit spinners also use the shared spinner handler.
            spTimeOutUnit.ItemSelected        += this.Spinner_ItemSelected;
            spDelayBinaryTriggerUnit.ItemSelected += this.Spinner_ItemSelected;
            spTriggerLogicMinTimeUnit.ItemSelected+= this.Spinner_ItemSelected;
            spDeltaTimeUnit.ItemSelected          += this.Spinner_ItemSelected;
            spResetTimeUnit.ItemSelected          += this.Spinner_ItemSelected;
            // The eight binary-input trigger spinners use a separate shared handler,
            // SpinnerTrigger_ItemSelected, instead of the unit handler.
            spBin1Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
            spBin2Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
            spBin3Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
            spBin4Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
            spBin5Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
            spBin6Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
            spBin7Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
            spBin8Trigger.ItemSelected            += this.SpinnerTrigger_ItemSelected;
           
            // Trims FrameInfoList so that only its first item remains. The count is read once
            // here, before any removal changes it.
            int fragCount = OwnerController.FinalTestInfo.FrameInfoList.Count;
            // The loop does one removal for each index except 0, so it makes Count - 1 removals in
            // total. With a count of 0 or 1 nothing is removed.
            for (int dd = 0; dd < fragCount; dd++)
            {
                if (dd != 0)
                {
                    // Each removal shifts the later items down one place, so index 1 always holds
                    // the next item to drop. For example, a count of 3 removes at index 1 twice
                    // and leaves only item 0.
                    OwnerController.FinalTestInfo.FrameInfoList.RemoveAt(1);
                }
            }

            // Clears the existing frames before the new default frame is added, so the frame list
            // is rebuilt rather than added to.
            OwnerController.TestNear.ClearFrames();

            // The new frame is named "State 1" and gets null as its last argument. It shares the
            // controller's XRio, hardware and global settings objects.
            _Frame myFadeFrame = new _Frame("State 1", OwnerController.XRioData, OwnerController.HardwareData, OwnerController.GlobalSetting, null);
            // Gives the frame exactly one fragment, which the FragList[0] writes below fill in.
            myFadeFrame.AddFrag(new _BaseFrag(OwnerController.XRioData, OwnerController.HardwareData, OwnerController.GlobalSetting, false));
            // Marks the frame as a quick-test frame before it is added to TestNear.
            myFadeFrame.ChangeType(FrameType.Quick);
            OwnerController.TestNear.AddFrame(myFadeFrame);

            // Writes default values into FragList[0] of FrameList[0], reached through
            // SplashActivity.OwnerController, not the OwnerController used above. Each channel
            // gets an amplitude, a phase and a frequency, and every frequency is set to 50.
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1AmplitudeDoub =63.51;
            // Channel 1 of each three-channel set gets phase 0, channel 2 gets -120 and channel 3
            // gets 120, so the three phases are evenly spaced 120 apart.
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1PhaseDoub      = 0;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va1FrequencyDoub  = 50;
            // Va2 and Va3 keep Va1's amplitude of 63.51 and change only the phase.
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2AmplitudeDoub =63.51;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2PhaseDoub      = -120;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va2FrequencyDoub  = 50;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3AmplitudeDoub =63.51;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3PhaseDoub      = 120;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Va3FrequencyDoub  = 50;
            // Vb1 repeats Va1's values exactly: amplitude 63.51, phase 0 and frequency 50.
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1AmplitudeDoub =63.51;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1PhaseDoub      = 0;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Vb1FrequencyDoub  = 50;
            // Every current channel gets amplitude 1, with the same 0, -120 and 120 phase pattern
            // as the voltages.
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1AmplitudeDoub =1;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1PhaseDoub      = 0;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia1FrequencyDoub  = 50;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2AmplitudeDoub =1;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2PhaseDoub      = -120;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia2FrequencyDoub  = 50;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3AmplitudeDoub =1;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3PhaseDoub      = 120;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ia3FrequencyDoub  = 50;
            // The Ib set mirrors the Ia set channel for channel: amplitude 1, phases 0, -120 and
            // 120, and frequency 50.
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1AmplitudeDoub =1;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1PhaseDoub      = 0;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib1FrequencyDoub  = 50;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2AmplitudeDoub =1;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2PhaseDoub      = -120;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib2FrequencyDoub  = 50;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3AmplitudeDoub =1;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3PhaseDoub      = 120;
            PelsaTro.SRC.Activities.Splash.SplashActivity.OwnerController.TestNear.FrameList[0].FragList[0].Ib3FrequencyDoub  = 50;
        }

        /// AnalogOutPut
        // Reset Hardware Setting
        public void LoadHardwareConfig()
        {
            // Applies the hardware configuration in three steps: voltage rows first, then current,
            // then the binary-input trigger settings.
            VoltageHardware();
            CurrentHardware();
            BinInputTrigger();
        }

        /// <summary>
        /// Shows or hides the step and reset rows for Va1, Va2, Va3 and Vb1 according to the
        /// configured voltage output type. Each channel's step row and reset row always get the
        /// same visibility.
        /// </summary>
        private void VoltageHardware()
        {
            // The switch has no default case, so any output type not matched below leaves the
            // rows' visibility as it was before the call.
            switch (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
            {
                case AnalogVoltageOutputTypes._0_4x150V_60VA:
                    {
                        // 4 x 150 V reads four entries of ChannelsForDTBL, 0 to 3, so that list needs
                        // at least four items for this type. A channel whose Target is Not_Used hides
                        // its rows.
                        lnVa1Step.Visibility  = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                        // Target is cast to AnalogOutputV before it is compared with Not_Used. The
                        // reset row repeats the step row's test, so the pair shows or hides
                        // together.
                        lnVa1Reset.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                        lnVa2Step.Visibility  = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                        lnVa2Reset.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                        lnVa3Step.Visibility  = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                        lnVa3Reset.Visibility = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                        lnVb1Step.Visibility    = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                        lnVb1Reset.Visibility   = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    }
                    // The break ends the four-output case once all eight rows have been set from
                    // ChannelsForDTBL entries 0 to 3.
                    break;

                // The three single-output types behave the same way. Only channel 0 decides
                // whether the Va1 rows show, and the Va2, Va3 and Vb1 rows are always hidden.
                case AnalogVoltageOutputTypes._1_1x150V_120VA:

                    // For the single-output types only ChannelsForDTBL[0] is read, so the list
                    // needs at least one item.
                    lnVa1Step.Visibility    = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Reset.Visibility   = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // The Va2 row pair is hidden unconditionally, without reading any channel
                    // entry.
                    lnVa2Step.Visibility    = ViewStates.Gone;
                    lnVa2Reset.Visibility   = ViewStates.Gone;

                    lnVa3Step.Visibility    = ViewStates.Gone;
                    lnVa3Reset.Visibility   = ViewStates.Gone;

                    lnVb1Step.Visibility    = ViewStates.Gone;
                    lnVb1Reset.Visibility   = ViewStates.Gone;
                    // The break ends the 1 x 150 V case after the Va1 rows follow channel 0 and
                    // the other six rows are hidden.
                    break;
                // Same rule as 1 x 150 V: Va1 follows channel 0 and the rest stay hidden.
                case AnalogVoltageOutputTypes._2_1x300V_120VA:

                    // For the 1 x 300 V type the Va1 pair follows channel 0 only, as in the 1 x
                    // 150 V case.
                    lnVa1Step.Visibility    = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Reset.Visibility   = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // The Va2, Va3 and Vb1 pairs are hidden without reading any channel entry.
                    lnVa2Step.Visibility    = ViewStates.Gone;
                    lnVa2Reset.Visibility   = ViewStates.Gone;

                    lnVa3Step.Visibility    = ViewStates.Gone;
                    lnVa3Reset.Visibility   = ViewStates.Gone;

                    lnVb1Step.Visibility    = ViewStates.Gone;
                    lnVb1Reset.Visibility   = ViewStates.Gone;
                    break;
                // Same rule as 1 x 150 V and 1 x 300 V.
                case AnalogVoltageOutputTypes._3_1x450V_200VA:
                    // For the 1 x 450 V type the Va1 pair follows channel 0 only.
                    lnVa1Step.Visibility    = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
                    lnVa1Reset.Visibility   = (AnalogOutputV)SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;

                    // The Va2, Va3 and Vb1 row pairs are hidden unconditionally for this type.
                    lnVa2Step.Visibility    = ViewStates.Gone;
                    lnVa2Reset.Visibility   = ViewStates.Gone;

                    lnVa3Step.Visibility    = ViewStates.Gone;
                    lnVa3Reset.Visibility   = ViewStates.Gone;

                    lnVb1Step.Visibility    = ViewStates.Gone;
                    lnVb1Reset.Visibility   = ViewStates.Gone;
                    break;
                // The not-used type hides all eight rows without reading ChannelsForDTBL, so in
                // this case the list may be empty.
                case AnalogVoltageOutputTypes._6_NotUsed:
                    lnVa1Step.Visibility    = ViewStates.Gone;
                    lnVa1Reset.Visibility   = ViewStates.Gone;

                    lnVa2Step.Visibility    = ViewStates.Gone;
                    lnVa2Reset.Visibility   = ViewStates.Gone;

                    lnVa3Step.Visibility    = ViewStates.Gone;
                    lnVa3Reset.Visibility   = ViewStates.Gone;

                    lnVb1Step.Visibility    = ViewStates.Gone;
                    lnVb1Reset.Visibility   = ViewStates.Gone;
                    // The break leaves every voltage row hidden.
                    break;
            }
        }
    }
}
