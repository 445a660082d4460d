/*
 * Handles the events of the quick-test settings screen and writes each choice into Frame, its
 * trigger settings and the shared controller. The up and down boxes start automatic stepping. A
 * background loop, CheckManualOrAutoStatus, then calls CallTimerFunction on each tick. That method
 * picks the next quickType (StepUp, StepDown, Reset or Start), sets the sleep interval setTimer
 * from the matching ramp time, recalculates and sends frame 0, and posts a refresh of the detail
 * view. LoadData copies Frame's values back into the views, and any handler that is attached runs
 * for each box whose state it changes.
 */
using System;
using System.Linq;
using System.Threading;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorroVan.Master;
using LorroVan.Room;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using PelsaTro.SRC.Activities.GeneralTest.QuickTest;
using PelsaTro.SRC.Activities.Splash;
using StateTerminationTypes = QuareLia.DataManager.Trigger.StateTerminationTypes;
using TriggerLogics = QuareLia.DataManager.Trigger.TriggerLogics;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    /// <summary>
    /// Setting Fragment
    /// </summary>
    public partial class SettingFragment : Fragment
    {
        #region Events

        /// <summary>
        /// Checking this box picks StepDown for CallTimerFunction. The frame is first reset to
        /// Start, with hold and reset-apply cleared, sent to the main frame, and the old quick
        /// results are cleared.
        /// </summary>
        private void ChDown_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if ((sender as CheckBox).Checked)
            {
                // Clearing chUp keeps the two direction boxes exclusive. Its handler then sees
                // chDown already checked, takes its disable branch, and the reset controls stay
                // locked.
                chUp.Checked = false;

                Frame.ApplyResetQuick = false;
                SplashActivity.OwnerController.HoldValue = false;
                Frame.quickType = QuickType.Start;
                SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(Frame.FragMain);
                SplashActivity.OwnerController.TimerAutoForQuick = true;
                SplashActivity.OwnerController.ClearResultForQuick();
            }

            // The reset options and the rest of the form are locked while either direction is
            // active, and unlocked only when both boxes are clear. CallTimerFunction reads
            // chEnableReset on every tick to decide whether to alternate with Reset.
            if (checkBox.Checked || chUp.Checked)
            {
                chEnableReset.Enabled = false;
                edtResetTime.Enabled = false;
                spResetTimeUnit.Enabled = false;

                DisableAll();
            }
            else
            {
                chEnableReset.Enabled = true;
                edtResetTime.Enabled = true;
                spResetTimeUnit.Enabled = true;

                EnableAll();
            }
        }

        /// <summary>
        /// Mirrors ChDown_CheckedChange for StepUp. The two must stay in step, since each clears
        /// the other and both apply the same lock rule.
        /// </summary>
        private void ChUp_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if ((sender as CheckBox).Checked)
            {
                chDown.Checked = false;

                Frame.ApplyResetQuick = false;
                SplashActivity.OwnerController.HoldValue = false;
                Frame.quickType = QuickType.Start;
                SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(Frame.FragMain);
                SplashActivity.OwnerController.TimerAutoForQuick = true;
                SplashActivity.OwnerController.ClearResultForQuick();
            }

            if (checkBox.Checked || chDown.Checked)
            {
                chEnableReset.Enabled = false;
                edtResetTime.Enabled = false;
                spResetTimeUnit.Enabled = false;

                DisableAll();
            }
            else
            {
                chEnableReset.Enabled = true;
                edtResetTime.Enabled = true;
                spResetTimeUnit.Enabled = true;

                EnableAll();
            }
        }

        /// <summary>
        /// Worker loop that drives automatic quick stepping. It calls CallTimerFunction and then
        /// sleeps for setTimer milliseconds, an interval that CallTimerFunction itself rewrites.
        /// </summary>
        private void CheckManualOrAutoStatus()
        {
            var isTickRunning = false;

            // DisposeThreads is read only between sleeps, so stopping can lag by up to one
            // setTimer interval.
            while (!SplashActivity.OwnerController.DisposeThreads)
            {
                if (!isTickRunning)
                {
                    isTickRunning = true;
                    // A tick is sent only while a test runs and at least one result has arrived.
                    // Otherwise the loop just sleeps again with the last setTimer.
                    if (SplashActivity.OwnerController.IsTestRunning && SplashActivity.OwnerController.TestNear.ResultDataList.Count() > 0)
                    {
                        CallTimerFunction();

                    }
                    isTickRunning = false;
                }
                Thread.Sleep(setTimer);
            }
        }

        /// <summary>
        /// Chooses the next quick step from the block state and the direction, reset and Auto
        /// controls. It sets setTimer for the following sleep, then recalculates frame 0 and
        /// refreshes the detail view.
        /// </summary>
        public void CallTimerFunction()
        {
            switch (SplashActivity.OwnerController.Block_Quick_Stuff)
            {
                case BlockQuickTypes.None:
                    // Example: a delta RampTime of 0.25 gives setTimer = 250 ms.
                    setTimer = (int)(1000 * Frame.FragDelta.RampTime.Value);
                    break;
                case BlockQuickTypes.block_MeanseYouCanNotSendNewQuick:
                    // While new quick commands are blocked, nothing is sent this tick and the loop
                    // checks again after 5 ms.
                    setTimer = 5;
                    return;
                case BlockQuickTypes.AutoWithQuick:
                    // The handlers are detached while the boxes are cleared from code. Otherwise
                    // their unchecked branch would run its enable and disable logic for a change
                    // the user did not make.
                    // The views are changed on the main thread, and this tick waits until that is
                    // done so the checks below see the cleared boxes. RunOnUiThread runs the
                    // action at once when this is already the main thread.
                    using (var done = new ManualResetEventSlim(false))
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            try
                            {
                                chUp.CheckedChange -= ChUp_CheckedChange;
                                chUp.Checked = false;
                                chUp.CheckedChange += ChUp_CheckedChange;

                                chDown.CheckedChange -= ChDown_CheckedChange;
                                chDown.Checked = false;
                                chDown.CheckedChange += ChDown_CheckedChange;
                            }
                            finally { done.Set(); }
                        });
                        // Blocks this worker until the UI action has run. The event is set in
                        // finally, so the wait ends even if a view update throws.
                        done.Wait();
                    }

                    break;
            }

            // After an AutoWithQuick clear, neither direction branch matches, so that tick falls
            // through to the Auto branch when rbAuto is checked.
            if (chUp.Checked)
            {
                // With reset enabled, ticks alternate between a step and a Reset. Example: delta
                // RampTime 2 and reset RampTime 1 give StepUp then a 2000 ms wait, Reset then 1000
                // ms, then StepUp again.
                if (chEnableReset.Checked)
                {

                    if (!SendReset)
                    {
                        Frame.quickType = QuickType.StepUp;
                        setTimer = (int)(1000 * Frame.FragDelta.RampTime.Value);
                    }
                    else
                    {
                        Frame.quickType = QuickType.Reset;
                        setTimer = (int)(1000 * Frame.FragReset.RampTime.Value);
                    }
                    // SendReset is flipped after the choice, so the next tick picks the other kind
                    // of step.
                    SendReset = !SendReset;
                }
                else
                {
                    Frame.quickType = QuickType.StepUp;
                    setTimer = (int)(1000 * Frame.FragDelta.RampTime.Value);
                }

                // The new quickType is applied by recalculating and sending frame 0, and the
                // detail view is then refreshed on the main thread.
                CalculateTestInfoAndExtraData();
                UpdateUI();
            }
            else if (chDown.Checked)
            {

                // Same alternation as the up branch, using StepDown.
                if (chEnableReset.Checked)
                {

                    if (!SendReset)
                    {
                        Frame.quickType = QuickType.StepDown;
                        setTimer = (int)(1000 * Frame.FragDelta.RampTime.Value);
                    }
                    else
                    {
                        Frame.quickType = QuickType.Reset;
                        setTimer = (int)(1000 * Frame.FragReset.RampTime.Value);
                    }
                    SendReset = !SendReset;
                }
                else
                {
                    Frame.quickType = QuickType.StepDown;
                    setTimer = (int)(1000 * Frame.FragDelta.RampTime.Value);
                }

                CalculateTestInfoAndExtraData();
                UpdateUI();

            }
            else if (rbAuto.Checked && !chDown.Checked && !chUp.Checked)
            {
                SendReset = false;
                Frame.quickType = QuickType.Start;
                CalculateTestInfoAndExtraData();
                UpdateUI();
            }
        }

        /// <summary>
        /// Both calls address the first frame: index 0 for the calculation and FragList[0] for the
        /// send to the main frame.
        /// </summary>
        private void CalculateTestInfoAndExtraData()
        {
            SplashActivity.OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(0);
            SplashActivity.OwnerController.CheckFrameTypeForSendChangeToMain(Frame.FragList[0]);
        }

        /// <summary>
        /// Posts the reload without waiting, so CallTimerFunction returns before the detail view is
        /// redrawn. It can be static because it only touches the static detailViewFragment.
        /// </summary>
        private static void UpdateUI()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                QuickTestActivity.detailViewFragment.LoadData();
            });
        }

        /// <summary>
        /// Copies the box state into Frame.ClearTestAfterStartEdit, and LoadData later writes the
        /// flag back to the box.
        /// </summary>
        private void ChClearTestAafterStartEdit_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var checkBox = sender as CheckBox;
            Frame.ClearTestAfterStartEdit = checkBox.Checked;
        }

        /// <summary>
        /// Copies the box state into Frame.ShowOnlyLastChange, the flag LoadData reads back.
        /// </summary>
        private void ChShowOnlyLastChange_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var checkBox = sender as CheckBox;
            Frame.ShowOnlyLastChange = checkBox.Checked;
        }

        /// <summary>
        /// Maps the two termination boxes to a StateTerminationType: both checked give
        /// TimeOut_and_BinaryInput, one checked gives that one. At least one of them must stay
        /// checked.
        /// </summary>
        private void ChTimeOut_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if (checkBox.Checked)
            {
                if (chBinaryTrigger.Checked)
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
                else
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            }

            else
            {
                if (!chBinaryTrigger.Checked)
                {
                    // Clearing TimeOut while BinaryTrigger is also off is undone. Setting Checked
                    // back to true reruns this handler through its checked branch, which again
                    // gives TimeOut.
                    checkBox.Checked = true;
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                }
                else
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
            }
        }

        /// <summary>
        /// Applies the same at-least-one rule as ChTimeOut_CheckedChange. The trigger logic card is
        /// visible exactly when binary input is part of the termination.
        /// </summary>
        private void ChBinaryTrigger_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if (checkBox.Checked)
            {
                crdTriggerLoggic.Visibility = ViewStates.Visible;

                if (chTimeOut.Checked)
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
                else
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
            }
            else
            {
                if (!chTimeOut.Checked)
                {
                    // Re-checking reruns this handler through its checked branch, which shows the
                    // card and sets BinaryInput again.
                    checkBox.Checked = true;
                    crdTriggerLoggic.Visibility = ViewStates.Visible;
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
                }
                else
                {
                    crdTriggerLoggic.Visibility = ViewStates.Gone;
                    Frame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                }
            }
        }

        /// <summary>
        /// Turning reset on makes Reset the current quickType and shows the reset value card and
        /// the reset time row. Turning it off hides both but leaves quickType as it was.
        /// </summary>
        private void ChEnableReset_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            if (checkBox.Checked)
            {
                Frame.ApplyResetQuick = true;
                Frame.quickType = QuickType.Reset;
                Frame.FragReset.EnableResetTime = true;
                crdResetValue.Visibility = ViewStates.Visible;
                lnResetTime.Visibility = ViewStates.Visible;
            }
            else
            {
                Frame.ApplyResetQuick = false;
                Frame.FragReset.EnableResetTime = false;
                crdResetValue.Visibility = ViewStates.Gone;
                lnResetTime.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// RbAnd and RbOr keep exactly one of the pair checked. Android raises no event when a box
        /// is set to the state it already has, so the two handlers stop after one round and leave
        /// Logic matching the checked box.
        /// </summary>
        private void RbAnd_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                rbOr.Checked = false;
                Frame.TriggerSetting.Logic = TriggerLogics.And;
            }
            else
            {
                rbOr.Checked = true;
                Frame.TriggerSetting.Logic = TriggerLogics.Or;
            }
        }

        /// <summary>
        /// Counterpart of RbAnd_CheckedChange with the roles swapped.
        /// </summary>
        private void RbOr_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                rbAnd.Checked = false;
                Frame.TriggerSetting.Logic = TriggerLogics.Or;
            }
            else
            {
                rbAnd.Checked = true;
                Frame.TriggerSetting.Logic = TriggerLogics.And;
            }
        }

        /// <summary>
        /// In Auto the reset value card follows chEnableReset, so it appears only when reset is
        /// enabled. Unchecking Auto checks Manual, which keeps one mode selected.
        /// </summary>
        private void RbAuto_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                rbManual.Checked = false;
                crdAuto.Visibility = ViewStates.Visible;

                if (chEnableReset.Checked)
                    crdResetValue.Visibility = ViewStates.Visible;
                else
                    crdResetValue.Visibility = ViewStates.Gone;
            }
            else
                rbManual.Checked = true;
        }

        /// <summary>
        /// Manual mode ends automatic stepping. Clearing chEnableReset, chUp and chDown runs their
        /// handlers when the state changes, which hides the reset time row, clears EnableResetTime
        /// and unlocks the reset controls and the form.
        /// </summary>
        private void RbManual_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                rbAuto.Checked = false;
                crdAuto.Visibility = ViewStates.Gone;
                crdResetValue.Visibility = ViewStates.Gone;
                Frame.ApplyResetQuick = false;
                chEnableReset.Checked = false;
                chUp.Checked = false;
                chDown.Checked = false;
                Frame.quickType = QuickType.Start;
            }
            else
                rbAuto.Checked = true;

        }

        #endregion Events

        /// <summary>
        /// Loads the step settings, then the reset settings, into the views. Time values go to load
        /// with unit "s", and for each channel the amplitude (V or A) and frequency (Hz) go with
        /// their unit spinners.
        /// </summary>
        public void LoadData()
        {
            load(edtTimeOut, spTimeOutUnit, Frame.TriggerSetting.TimeOut.Value, "s");
            load(edtDeltaTime, spDeltaTimeUnit, Frame.FragDelta.RampTime.Value, "s");
            load(edtResetTime, spResetTimeUnit, Frame.FragReset.RampTime.Value, "s");
            load(edtDelayBinaryTrigger, spDelayBinaryTriggerUnit, Frame.TriggerSetting.DelayAfterTrigger.Value, "s");
            load(edtTriggerLogicMinTime, spTriggerLogicMinTimeUnit, Frame.TriggerSetting.TriggerLogicMinimumTime.Value, "s");

            load(edtVa1AmpStep, spVa1AmpStepUnit, Frame.FragDelta.Va1AmplitudeDoub, "V");
            // Phase has no unit spinner, so its value is written straight into the text box with
            // the default ToString formatting.
            edtVa1PhaseStep.Text = Frame.FragDelta.Va1PhaseDoub.ToString();
            load(edtVa1FreqStep, spVa1FreqStepUnit, Frame.FragDelta.Va1FrequencyDoub, "Hz");

            load(edtVa2AmpStep, spVa2AmpStepUnit, Frame.FragDelta.Va2AmplitudeDoub, "V");
            edtVa2PhaseStep.Text = Frame.FragDelta.Va2PhaseDoub.ToString();
            load(edtVa2FreqStep, spVa2FreqStepUnit, Frame.FragDelta.Va2FrequencyDoub, "Hz");

            load(edtVa3AmpStep, spVa3AmpStepUnit, Frame.FragDelta.Va3AmplitudeDoub, "V");
            edtVa3PhaseStep.Text = Frame.FragDelta.Va3PhaseDoub.ToString();
            load(edtVa3FreqStep, spVa3FreqStepUnit, Frame.FragDelta.Va3FrequencyDoub, "Hz");

            load(edtVb1AmpStep, spVb1AmpStepUnit, Frame.FragDelta.Vb1AmplitudeDoub, "V");
            edtVb1PhaseStep.Text = Frame.FragDelta.Vb1PhaseDoub.ToString();
            load(edtVb1FreqStep, spVb1FreqStepUnit, Frame.FragDelta.Vb1FrequencyDoub, "Hz");

            load(edtIa1AmpStep, spIa1AmpStepUnit, Frame.FragDelta.Ia1AmplitudeDoub, "A");
            edtIa1PhaseStep.Text = Frame.FragDelta.Ia1PhaseDoub.ToString();
            load(edtIa1FreqStep, spIa1FreqStepUnit, Frame.FragDelta.Ia1FrequencyDoub, "Hz");

            load(edtIa2AmpStep, spIa2AmpStepUnit, Frame.FragDelta.Ia2AmplitudeDoub, "A");
            edtIa2PhaseStep.Text = Frame.FragDelta.Ia2PhaseDoub.ToString();
            load(edtIa2FreqStep, spIa2FreqStepUnit, Frame.FragDelta.Ia2FrequencyDoub, "Hz");

            load(edtIa3AmpStep, spIa3AmpStepUnit, Frame.FragDelta.Ia3AmplitudeDoub, "A");
            edtIa3PhaseStep.Text = Frame.FragDelta.Ia3PhaseDoub.ToString();
            load(edtIa3FreqStep, spIa3FreqStepUnit, Frame.FragDelta.Ia3FrequencyDoub, "Hz");

            load(edtIb1AmpStep, spIb1AmpStepUnit, Frame.FragDelta.Ib1AmplitudeDoub, "A");
            edtIb1PhaseStep.Text = Frame.FragDelta.Ib1PhaseDoub.ToString();
            load(edtIb1FreqStep, spIb1FreqStepUnit, Frame.FragDelta.Ib1FrequencyDoub, "Hz");

            load(edtIb2AmpStep, spIb2AmpStepUnit, Frame.FragDelta.Ib2AmplitudeDoub, "A");
            edtIb2PhaseStep.Text = Frame.FragDelta.Ib2PhaseDoub.ToString();
            load(edtIb2FreqStep, spIb2FreqStepUnit, Frame.FragDelta.Ib2FrequencyDoub, "Hz");

            load(edtIb3AmpStep, spIb3AmpStepUnit, Frame.FragDelta.Ib3AmplitudeDoub, "A");
            edtIb3PhaseStep.Text = Frame.FragDelta.Ib3PhaseDoub.ToString();
            load(edtIb3FreqStep, spIb3FreqStepUnit, Frame.FragDelta.Ib3FrequencyDoub, "Hz");


            // The reset block repeats the layout of the step block, reading FragReset instead of
            // FragDelta.
            load(edtVa1AmpReset, spVa1AmpResetUnit, Frame.FragReset.Va1AmplitudeDoub, "V");
            edtVa1PhaseReset.Text = Frame.FragReset.Va1PhaseDoub.ToString();
            load(edtVa1FreqReset, spVa1FreqResetUnit, Frame.FragReset.Va1FrequencyDoub, "Hz");

            load(edtVa2AmpReset, spVa2AmpResetUnit, Frame.FragReset.Va2AmplitudeDoub, "V");
            edtVa2PhaseReset.Text = Frame.FragReset.Va2PhaseDoub.ToString();
            load(edtVa2FreqReset, spVa2FreqResetUnit, Frame.FragReset.Va2FrequencyDoub, "Hz");

            load(edtVa3AmpReset, spVa3AmpResetUnit, Frame.FragReset.Va3AmplitudeDoub, "V");
            edtVa3PhaseReset.Text = Frame.FragReset.Va3PhaseDoub.ToString();
            load(edtVa3FreqReset, spVa3FreqResetUnit, Frame.FragReset.Va3FrequencyDoub, "Hz");

            load(edtVb1AmpReset, spVb1AmpResetUnit, Frame.FragReset.Vb1AmplitudeDoub, "V");
            edtVb1PhaseReset.Text = Frame.FragReset.Vb1PhaseDoub.ToString();
            load(edtVb1FreqReset, spVb1FreqResetUnit, Frame.FragReset.Vb1FrequencyDoub, "Hz");

            load(edtIa1AmpReset, spIa1AmpResetUnit, Frame.FragReset.Ia1AmplitudeDoub, "A");
            edtIa1PhaseReset.Text = Frame.FragReset.Ia1PhaseDoub.ToString();
            load(edtIa1FreqReset, spIa1FreqResetUnit, Frame.FragReset.Ia1FrequencyDoub, "Hz");

            load(edtIa2AmpReset, spIa2AmpResetUnit, Frame.FragReset.Ia2AmplitudeDoub, "A");
            edtIa2PhaseReset.Text = Frame.FragReset.Ia2PhaseDoub.ToString();
            load(edtIa2FreqReset, spIa2FreqResetUnit, Frame.FragReset.Ia2FrequencyDoub, "Hz");

            load(edtIa3AmpReset, spIa3AmpResetUnit, Frame.FragReset.Ia3AmplitudeDoub, "A");
            edtIa3PhaseReset.Text = Frame.FragReset.Ia3PhaseDoub.ToString();
            load(edtIa3FreqReset, spIa3FreqResetUnit, Frame.FragReset.Ia3FrequencyDoub, "Hz");

            load(edtIb1AmpReset, spIb1AmpResetUnit, Frame.FragReset.Ib1AmplitudeDoub, "A");
            edtIb1PhaseReset.Text = Frame.FragReset.Ib1PhaseDoub.ToString();
            load(edtIb1FreqReset, spIb1FreqResetUnit, Frame.FragReset.Ib1FrequencyDoub, "Hz");

            load(edtIb2AmpReset, spIb2AmpResetUnit, Frame.FragReset.Ib2AmplitudeDoub, "A");
            edtIb2PhaseReset.Text = Frame.FragReset.Ib2PhaseDoub.ToString();
            load(edtIb2FreqReset, spIb2FreqResetUnit, Frame.FragReset.Ib2FrequencyDoub, "Hz");

            load(edtIb3AmpReset, spIb3AmpResetUnit, Frame.FragReset.Ib3AmplitudeDoub, "A");
            edtIb3PhaseReset.Text = Frame.FragReset.Ib3PhaseDoub.ToString();
            load(edtIb3FreqReset, spIb3FreqResetUnit, Frame.FragReset.Ib3FrequencyDoub, "Hz");

            // Each condition's enum value is used as the spinner position, so the spinner items
            // must follow the enum's order. Conditions needs at least eight entries, or the
            // indexing throws.
            spBin1Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[0]);
            spBin2Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[1]);
            spBin3Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[2]);
            spBin4Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[3]);
            spBin5Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[4]);
            spBin6Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[5]);
            spBin7Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[6]);
            spBin8Trigger.SetSelection((int)Frame.TriggerSetting.Conditions[7]);

            // The two display flags are simply written back into their boxes.
            if (Frame.ShowOnlyLastChange)
                chShowOnlyLastChange.Checked = true;
            else
                chShowOnlyLastChange.Checked = false;

            if (Frame.ClearTestAfterStartEdit)
                chClearTestAafterStartEdit.Checked = true;
            else
                chClearTestAafterStartEdit.Checked = false;

            // If its handler is attached, checking chEnableReset also sets ApplyResetQuick and
            // makes quickType Reset. Loading a frame with reset enabled therefore changes those
            // values.
            if (Frame.FragReset.EnableResetTime)
                chEnableReset.Checked = true;
            else
                chEnableReset.Checked = false;

            // In each case the box being checked is set before the other is cleared, so the
            // at-least-one rule in the handlers never sees both off and re-checks a box. A type
            // that matches none of the three leaves both boxes unchanged.
            if (Frame.TriggerSetting.StateTerminationType == StateTerminationTypes.TimeOut_and_BinaryInput)
            {
                chTimeOut.Checked = true;
                chBinaryTrigger.Checked = true;
            }

            if (Frame.TriggerSetting.StateTerminationType == StateTerminationTypes.TimeOut)
            {
                chTimeOut.Checked = true;
                chBinaryTrigger.Checked = false;
            }

            if (Frame.TriggerSetting.StateTerminationType == StateTerminationTypes.BinaryInput)
            {
                chBinaryTrigger.Checked = true;
                chTimeOut.Checked = false;
            }

            // Only the matching radio is set. If the handlers are attached, RbAnd_CheckedChange or
            // RbOr_CheckedChange clears the other one.
            if (Frame.TriggerSetting.Logic == TriggerLogics.And)
                rbAnd.Checked = true;

            if (Frame.TriggerSetting.Logic == TriggerLogics.Or)
                rbOr.Checked = true;

            // Auto is selected only when reset is enabled. Otherwise the Auto and Manual radios
            // keep their current state.
            if (Frame.FragReset.EnableResetTime)
                rbAuto.Checked = true;
        }
    }
}
