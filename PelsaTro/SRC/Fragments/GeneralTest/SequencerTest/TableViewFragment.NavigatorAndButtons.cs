/*
 * Keeps the sequencer table screen in step with the frame list of the current test: its state
 * navigator, trigger toggles, binary-output toggles, state-scope buttons and primary/secondary
 * buttons. UpdateStateNavigator reads the controller's frame count and current index to set the
 * position field and the enabled state and icons of the four navigation buttons. Click handlers
 * change per-frame settings in OwnerControllerMaster.TestNear.FrameList at the fragment's
 * CurrentFrameIndex and redraw their button. They then notify the controller through
 * ChangeStateType, OnTriggerFromStateInputChange or OnControllerChanged so other views can follow.
 * The three trigger handlers share the IsTimeOut, IsHand and IsBinaryTrigger flags, and each ends
 * in SetStateTerminationType, which turns that combination into the frame's termination type.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using System;
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using View = Android.Views.View;
using ViewGroup = Android.Views.ViewGroup;
using AndroidResource = global::Android.Resource;
using Android.Graphics.Drawables;
using Android.Widget;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using static Android.Support.V7.Widget.RecyclerView;
using PelsaTro.SRC.Activities.Splash;
using Android.Views.Animations;
using LorroVan.General;
using LorroVan.AMProSequencer;
using LorroVan.Room;
using LorroVan.Master;
using Android.Content.PM;
using Android.Media;
using System.Timers;
using Android.Content.Res;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// 27-12-2018.
        /// </summary>
        public void UpdateStateNavigator()
        {
            // Does nothing unless the owner controller is of the Sequencer type; for any other
            // controller type the navigator is left exactly as it is.
            if (SplashActivity.OwnerController.Type == ControllerRoomTypes.Sequencer)
            {
                AMProSequencerController c = SplashActivity.OwnerController;
                
                // The field shows a one-based position over the frame count, so index 2 of 5
                // frames gives "3/5". It is rewritten only when the text differs and the field is
                // not selected, which keeps text in the selected field from being replaced.
                if (edtNumberOfState.Text != (c.CurrentFrameIndex + 1) + "/" + c.FrameCount && !edtNumberOfState.Selected)
                    edtNumberOfState.Text = (c.CurrentFrameIndex + 1) + "/" + c.FrameCount;

                //Update btnFirst
                switch (c.FrameCount)
                {
                    // With no frames there is nothing to move to, so all four buttons and the
                    // number field are turned off and given the icons with the "1" suffix, the
                    // ones this method pairs with a disabled button.
                    case 0:

                        // Each Enabled write is guarded so the property is set only when its value
                        // actually changes.
                        if (imgFirstState.Enabled == true)
                            imgFirstState.Enabled = false;

                        if (imgPreviousState.Enabled == true)
                            imgPreviousState.Enabled = false;

                        if (edtNumberOfState.Enabled == true)
                            edtNumberOfState.Enabled = false;

                        if (imgNextState.Enabled == true)
                            imgNextState.Enabled = false;

                        if (imgLastState.Enabled == true)
                            imgLastState.Enabled = false;

                        imgFirstState.SetBackgroundResource(Resource.Drawable.ic_go_to_first1);
                        imgPreviousState.SetBackgroundResource(Resource.Drawable.ic_go_to_previous1);
                        imgNextState.SetBackgroundResource(Resource.Drawable.ic_go_to_next1);
                        imgLastState.SetBackgroundResource(Resource.Drawable.ic_go_to_last1);


                        break;

                    // One or more frames: each end of the navigator is decided separately from the
                    // current index.
                    default:

                        // The number field is editable only while no test runs. The guard is true
                        // when Enabled equals IsTestRunning, meaning the field is in the wrong
                        // state, and the assignment flips it.
                        if(edtNumberOfState.Enabled == SplashActivity.OwnerController.IsTestRunning)
                        {
                            edtNumberOfState.Enabled = !SplashActivity.OwnerController.IsTestRunning;
                        }

                        //First
                        if (c.CurrentFrameIndex == 0)
                        {
                            // At index 0 there is no earlier frame, so First and Previous are
                            // disabled and drawn with the "1"-suffix icons.
                            if (imgPreviousState.Enabled == true)
                                imgPreviousState.Enabled = false;

                            if (imgFirstState.Enabled == true)
                                imgFirstState.Enabled = false;

                            imgFirstState.SetBackgroundResource(Resource.Drawable.ic_go_to_first1);
                            imgPreviousState.SetBackgroundResource(Resource.Drawable.ic_go_to_previous1);
                        }
                        else
                        {
                            // Any later index re-enables First and Previous and restores their
                            // plain icons.
                            if (imgPreviousState.Enabled == false)
                                imgPreviousState.Enabled = true;

                            if (imgFirstState.Enabled == false)
                                imgFirstState.Enabled = true;

                            imgFirstState.SetBackgroundResource(Resource.Drawable.ic_go_to_first);
                            imgPreviousState.SetBackgroundResource(Resource.Drawable.ic_go_to_previous);
                        }

                        //Last
                        if (c.CurrentFrameIndex == c.FrameCount - 1)
                        {
                            // At the last index (FrameCount - 1) Next and Last are disabled. With
                            // a single frame, index 0 is both first and last, so all four buttons
                            // end up disabled while the number field can stay enabled.
                            if (imgNextState.Enabled == true)
                                imgNextState.Enabled = false;

                            if (imgLastState.Enabled == true)
                                imgLastState.Enabled = false;

                            imgNextState.SetBackgroundResource(Resource.Drawable.ic_go_to_next1);
                            imgLastState.SetBackgroundResource(Resource.Drawable.ic_go_to_last1);
                        }
                        else
                        {
                            // Any earlier index re-enables Next and Last and restores their plain
                            // icons.
                            if (imgNextState.Enabled == false)
                                imgNextState.Enabled = true;

                            if (imgLastState.Enabled == false)
                                imgLastState.Enabled = true;

                            imgNextState.SetBackgroundResource(Resource.Drawable.ic_go_to_next);
                            imgLastState.SetBackgroundResource(Resource.Drawable.ic_go_to_last);
                        }

                        break;
                }
            }
        }


        private void ImgTimeOutTrigger_Click(object sender, EventArgs e)
        {
            // The flag is flipped first and only then checked against the other two triggers, so
            // the test sees the state the click would produce.
            IsTimeOut = !IsTimeOut;

            if (IsTimeOut || IsHand || IsBinaryTrigger)
            {
                // An active trigger is drawn with its plain drawable on green, an inactive one
                // with its "1" drawable on white.
                imgTimeOutTrigger.SetBackgroundResource((IsTimeOut) ? Resource.Drawable.TimeOutTrigger : Resource.Drawable.TimeOutTrigger1);
                imgTimeOutTrigger.SetBackgroundColor(IsTimeOut ? Color.Green : Color.White);
            }
            else
            {
                // Turning off the only active trigger is undone here by flipping the flag back, so
                // these clicks never leave all three triggers off; the button is redrawn as still
                // on.
                IsTimeOut = !IsTimeOut;

                imgTimeOutTrigger.SetBackgroundResource((IsTimeOut) ? Resource.Drawable.TimeOutTrigger : Resource.Drawable.TimeOutTrigger1);
                imgTimeOutTrigger.SetBackgroundColor(IsTimeOut ? Color.Green : Color.White);
            }

            // The time-out settings panel is shown only while the time-out trigger is on,
            // including after an undone click.
            if (IsTimeOut == false)
            {
                lnTimeOut.Visibility = ViewStates.Gone;
            }
            else
            {
                lnTimeOut.Visibility = ViewStates.Visible;
            }

            // Writes the resulting combination into the current frame and notifies the controller.
            SetStateTerminationType();
        }


        private void ImgSpaceKeyTrigger_Click(object sender, EventArgs e)
        {
            // Same toggle-and-undo rule as the time-out trigger, applied to the space-key flag;
            // there is no panel to show or hide for this trigger.
            IsHand = !IsHand;

            if (IsTimeOut || IsHand || IsBinaryTrigger)
            {
                imgSpaceKeyTrigger.SetBackgroundResource((IsHand) ? Resource.Drawable.SpaceKeyTrigger : Resource.Drawable.SpaceKeyTrigger1);
                imgSpaceKeyTrigger.SetBackgroundColor(IsHand ? Color.Green : Color.White);
            }
            else
            {
                // This was the only active trigger, so the flip is reversed and the button stays
                // drawn as on.
                IsHand = !IsHand;

                imgSpaceKeyTrigger.SetBackgroundResource((IsHand) ? Resource.Drawable.SpaceKeyTrigger : Resource.Drawable.SpaceKeyTrigger1);
                imgSpaceKeyTrigger.SetBackgroundColor(IsHand ? Color.Green : Color.White);
            }

            SetStateTerminationType();
        }


        private void ImgBinaryTrigger_Click(object sender, EventArgs e)
        {
            // Same toggle-and-undo rule as the other two triggers, applied to the binary-input
            // flag.
            IsBinaryTrigger = !IsBinaryTrigger;

            if (IsTimeOut || IsHand || IsBinaryTrigger)
            {
                imgBinaryTrigger.SetBackgroundResource((IsBinaryTrigger) ? Resource.Drawable.BinaryTrigger : Resource.Drawable.BinaryTrigger1);
                imgBinaryTrigger.SetBackgroundColor(IsBinaryTrigger ? Color.Green : Color.White);
            }
            else
            {
                // This was the only active trigger, so the flip is reversed and the button stays
                // drawn as on.
                IsBinaryTrigger = !IsBinaryTrigger;

                imgBinaryTrigger.SetBackgroundResource((IsBinaryTrigger) ? Resource.Drawable.BinaryTrigger : Resource.Drawable.BinaryTrigger1);
                imgBinaryTrigger.SetBackgroundColor(IsBinaryTrigger ? Color.Green : Color.White);
            }

            SetStateTerminationType();
        }


        private void CalculateTimeArrayAndValidationSignalViewData()
        {
            // The current state's time array and start time are recomputed first, so the signal
            // view data is validated against the new times.
            OwnerControllerMaster.CalculateTimeArrayAndStartTimeForCurrentState(true);
            SplashActivity.OwnerController.ValidationSignalViewData();
        }


        public void SetStateTerminationType()
        {
            // The seven branches cover every combination with at least one trigger on. For
            // example, time-out and binary on with space key off gives TimeOut_and_BinaryInput. If
            // all three flags were false no branch matches and the frame keeps its previous type,
            // though the controller call below still runs.
            if ((IsTimeOut) && (IsHand) && (IsBinaryTrigger))
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;

            else if ((IsTimeOut) && (IsHand) && (IsBinaryTrigger == false))
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress;

            else if ((IsTimeOut) && (IsHand == false) && (IsBinaryTrigger))
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;

            else if ((IsTimeOut == false) && (IsHand) && (IsBinaryTrigger))
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress_and_BinaryInput;

            else if ((IsTimeOut) && (IsHand == false) && (IsBinaryTrigger == false))
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;

            else if ((IsTimeOut == false) && (IsHand) && (IsBinaryTrigger == false))
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;

            else if ((IsTimeOut == false) && (IsHand == false) && (IsBinaryTrigger))
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;

            // The state the device gets follows its triggers, as after the state's fields are saved.
            SplashActivity.OwnerController.OnTriggerFromStateInputChange();
        }


        /// <summary>
        /// 5-1-2019.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChFreqLink_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Expects the sender to be the CheckBox itself. Its Checked value is copied straight
            // into IsLinkFrequency of the current frame's FragMain, so the frame always matches
            // the box after each change.
            CheckBox ch = (sender as CheckBox);

            if (ch.Checked)
            {
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency = true;
            }
            else
            {
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency = false;
            }
        }


        public void LoadHardwareConfig()
        {
            // Loads voltage, current, binary output and binary input configuration in that order.
            // The signal view fragment held by SequencerTestActivity is refreshed last, so it
            // draws with the configuration just loaded.
            VoltageHardware();

            CurrentHardware();

            BinOutputHardware();

            BinInputHardware();

            SequencerTestActivity.signalViewFragment.LoadData();
        }


        /// <summary>
        /// 16-6-2019
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BinOut1_Click(object sender, EventArgs e)
        {
            // The new value is the opposite of the stored one: a contact that is not ShortCircuit
            // becomes ShortCircuit, and a ShortCircuit contact becomes OpenCircuit. Contact index
            // 0 belongs to output 1.
            IsBinOut1Short = OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status != BinaryOutputContactStatus.ShortCircuit;
            // BinaryOn marks a shorted contact and BinaryOff an open one.
            imgBinOut1.SetBackgroundResource((IsBinOut1Short == true) ? Resource.Drawable.BinaryOn : Resource.Drawable.BinaryOff);

            if (IsBinOut1Short == true)
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.OpenCircuit;


            // The frame is updated before ChangeStateType runs and a BinOutStateChange event is
            // raised, in that order, so listeners read the new contact status.
            SplashActivity.OwnerController.ChangeStateType();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.BinOutStateChange });
        }


        /// <summary>
        /// 16-6-2019
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BinOut2_Click(object sender, EventArgs e)
        {
            // Same toggle as output 1, on contact index 1.
            IsBinOut2Short = OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status != BinaryOutputContactStatus.ShortCircuit;
            imgBinOut2.SetBackgroundResource(IsBinOut2Short == true ? Resource.Drawable.BinaryOn : Resource.Drawable.BinaryOff);

            if (IsBinOut2Short == true)
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.OpenCircuit;


            SplashActivity.OwnerController.ChangeStateType();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.BinOutStateChange });
        }


        /// <summary>
        /// 16-6-2019
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BinOut3_Click(object sender, EventArgs e)
        {
            // Same toggle as output 1, on contact index 2.
            IsBinOut3Short = OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status != BinaryOutputContactStatus.ShortCircuit;
            imgBinOut3.SetBackgroundResource(IsBinOut3Short == true ? Resource.Drawable.BinaryOn : Resource.Drawable.BinaryOff);

            if (IsBinOut3Short == true)
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.OpenCircuit;


            SplashActivity.OwnerController.ChangeStateType();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.BinOutStateChange });
        }


        /// <summary>
        /// 16-6-2019
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BinOut4_Click(object sender, EventArgs e)
        {
            // Same toggle as output 1, on contact index 3, so the frame's BinaryOutputContacts
            // must hold at least four entries.
            IsBinOut4Short = OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status != BinaryOutputContactStatus.ShortCircuit;
            imgBinOut4.SetBackgroundResource(IsBinOut4Short == true ? Resource.Drawable.BinaryOn : Resource.Drawable.BinaryOff);

            if (IsBinOut4Short == true)
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status = BinaryOutputContactStatus.ShortCircuit;
            else
                OwnerControllerMaster.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status = BinaryOutputContactStatus.OpenCircuit;


            SplashActivity.OwnerController.ChangeStateType();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.BinOutStateChange });
        }


        /// <summary>
        /// 15-8-2019.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCurrentState_Click(object sender, EventArgs e)
        {
            // The pressed button gets the teal color and the other the light grey-blue, so exactly
            // one of the pair looks selected; the all-state handler swaps the two.
            btnAllState.SetBackgroundColor(Color.Argb(255, 207, 214, 229));
            btnCurrentState.SetBackgroundColor(Color.Argb(255, 0, 133, 132));


            // The controller's stateType selects which states the graphs work over.
            OwnerController.stateType = StateType.CurrentState;

            // BilbilakTimeOrange and BilbilakTimeGreen are reset to zero whenever the
            // current-state view is chosen.
            OwnerControllerMaster.BilbilakTimeOrange = 0;
            OwnerControllerMaster.BilbilakTimeGreen = 0;

            // Tmin and Tmax are passed by ref, seeded with their present values. The calculation,
            // driven by the OptimizeAll setting, can change them, and they are written back below.
            // The start and end totals start at zero and only receive output from the call.
            double _tmin = OwnerControllerMaster.SignalViewData.Tmin;
            double _tmax = OwnerControllerMaster.SignalViewData.Tmax;
            double _startTimeTotal = 0;
            double _endTimeTotal = 0;

            OwnerControllerMaster.CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(OwnerControllerMaster.SignalViewData.OptimizeAll, ref _tmin, ref _tmax, ref _startTimeTotal, ref _endTimeTotal);

            OwnerControllerMaster.SignalViewData.Tmin = _tmin;
            OwnerControllerMaster.SignalViewData.Tmax = _tmax;

            // Validation and graph visibility run after the new limits are stored, and a Speed
            // change is raised last.
            OwnerControllerMaster.ValidationSignalViewData();
            OwnerControllerMaster.UpdateGraphVisibility();
            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.Speed });
        }


        /// <summary>
        /// 15-8-2019.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAllState_Click(object sender, EventArgs e)
        {
            btnCurrentState.SetBackgroundColor(Color.Argb(255, 207, 214, 229));
            btnAllState.SetBackgroundColor(Color.Argb(255, 0, 133, 132));

            // Unlike the current-state case, the time limits are not recomputed here. Only
            // validation and graph visibility run before a Vs change is raised.
            OwnerController.stateType = StateType.AllState;

            OwnerControllerMaster.ValidationSignalViewData();
            OwnerControllerMaster.UpdateGraphVisibility();
            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.Vs });
        }


        /// <summary>
        /// 23-10-2019.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrimaryValue_Click(object sender, EventArgs e)
        {
            // Both the controller flag and its global setting are set, so the two agree.
            OwnerControllerMaster.IsPrimary = true;
            OwnerControllerMaster.GlobalSetting.IsPrimary = true;

            // With IsPrimary true, the primary button takes PrimaryValueUnPress and the secondary
            // takes SecondaryValuePress; the secondary handler produces the opposite pair.
            imgPrimaryValue.SetImageResource(OwnerControllerMaster.IsPrimary ? Resource.Drawable.PrimaryValueUnPress : Resource.Drawable.PrimaryValuePress);
            imgSecondaryValue.SetImageResource(OwnerControllerMaster.IsPrimary ? Resource.Drawable.SecondaryValuePress : Resource.Drawable.SecondaryValueUnPress);

            //for voltage
            OwnerControllerMaster.PrimarySecondary(true);

            //for current
            OwnerControllerMaster.OnRelativeAbsolutePrimarySecondaryChange();


            // The PrimaryChange event is raised before LoadData refreshes this fragment's own
            // values.
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.PrimaryChange });

            LoadData();
        }


        /// <summary>
        /// 23-10-2019.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SecondaryValue_Click(object sender, EventArgs e)
        {
            // Mirrors the primary handler: both the controller flag and the global setting become
            // false.
            OwnerControllerMaster.IsPrimary = false;
            OwnerControllerMaster.GlobalSetting.IsPrimary = false;

            // With IsPrimary false, the primary button takes PrimaryValuePress and the secondary
            // takes SecondaryValueUnPress.
            imgPrimaryValue.SetImageResource(OwnerControllerMaster.IsPrimary ? Resource.Drawable.PrimaryValueUnPress : Resource.Drawable.PrimaryValuePress);
            imgSecondaryValue.SetImageResource(OwnerControllerMaster.IsPrimary ? Resource.Drawable.SecondaryValuePress : Resource.Drawable.SecondaryValueUnPress);

            //for voltage
            OwnerControllerMaster.PrimarySecondary(false);

            //for current
            OwnerControllerMaster.OnRelativeAbsolutePrimarySecondaryChange();


            // The SecondaryChange event is raised before LoadData refreshes this fragment's own
            // values.
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.SecondaryChange });

            LoadData();
        }
    }
}
