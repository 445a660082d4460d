/*
 * Copies the table's edited channel values back into the shared test, fills the channel pickers
 * from loaded COMTRADE data, and moves between test states. SaveData reads every edit box and unit
 * spinner into the frame at CurrentFrameIndex, raises a trigger-change notification, then reloads
 * the signal view fragment, waiting for it if it has not been created yet. The navigation and
 * add/delete handlers share one order: hide the keyboard, change the state list or
 * CurrentFrameIndex on the controller, raise OnControllerChanged with a matching type, then
 * refresh this table with LoadData and UpdateStateNavigator. Focus changes on edit boxes keep the
 * pre-edit text in the view's Tag and call Update_Entries when focus leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorroVan.AMProSequencer;
using LorroVan.General;
using LorroVan.Master;
using LorroVan.Room;
using QuareLia;
using QuareLia.Arithmetic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using QuareLia.DataManager;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using PelsaTro.SRC.Activities.GeneralTest;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using PelsaTro.SRC.Activities.Splash;


namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Writes every on-screen value of the current state into FragList[0] of that frame, then
        /// the timeout and the frequency-link flag. The notification and the signal view reload
        /// come last, so both read the values just written.
        /// </summary>
        public void SaveData() 
        {
            // Amplitude and frequency pass the unit text picked in their spinner to
            // changeToNumber, while phase always passes an empty unit. Each unit spinner must have
            // a selected item, because ToString is called on SelectedItem directly.
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1AmplitudeDoub = changeToNumber(edtVa1Amp.Text, spVa1AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1PhaseDoub = changeToNumber(edtVa1Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1FrequencyDoub = changeToNumber(edtVa1Freq.Text, spVa1FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2AmplitudeDoub = changeToNumber(edtVa2Amp.Text, spVa2AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2PhaseDoub = changeToNumber(edtVa2Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2FrequencyDoub = changeToNumber(edtVa2Freq.Text, spVa2FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3AmplitudeDoub = changeToNumber(edtVa3Amp.Text, spVa3AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3PhaseDoub = changeToNumber(edtVa3Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3FrequencyDoub = changeToNumber(edtVa3Freq.Text, spVa3FreqUnit.SelectedItem.ToString());

            // The voltage block has only Vb1, while the current blocks below cover Ia1 to Ia3 and
            // Ib1 to Ib3.
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1AmplitudeDoub = changeToNumber(edtVb1Amp.Text, spVb1AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1PhaseDoub = changeToNumber(edtVb1Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1FrequencyDoub = changeToNumber(edtVb1Freq.Text, spVb1FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1AmplitudeDoub = changeToNumber(edtIa1Amp.Text, spIa1AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1PhaseDoub = changeToNumber(edtIa1Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1FrequencyDoub = changeToNumber(edtIa1Freq.Text, spIa1FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2AmplitudeDoub = changeToNumber(edtIa2Amp.Text, spIa2AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2PhaseDoub = changeToNumber(edtIa2Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2FrequencyDoub = changeToNumber(edtIa2Freq.Text, spIa2FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3AmplitudeDoub = changeToNumber(edtIa3Amp.Text, spIa3AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3PhaseDoub = changeToNumber(edtIa3Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3FrequencyDoub = changeToNumber(edtIa3Freq.Text, spIa3FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1AmplitudeDoub = changeToNumber(edtIb1Amp.Text, spIb1AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1PhaseDoub = changeToNumber(edtIb1Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1FrequencyDoub = changeToNumber(edtIb1Freq.Text, spIb1FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2AmplitudeDoub = changeToNumber(edtIb2Amp.Text, spIb2AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2PhaseDoub = changeToNumber(edtIb2Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2FrequencyDoub = changeToNumber(edtIb2Freq.Text, spIb2FreqUnit.SelectedItem.ToString());

            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3AmplitudeDoub = changeToNumber(edtIb3Amp.Text, spIb3AmpUnit.SelectedItem.ToString());
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3PhaseDoub = changeToNumber(edtIb3Phase.Text, "");
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3FrequencyDoub = changeToNumber(edtIb3Freq.Text, spIb3FreqUnit.SelectedItem.ToString());

            // The timeout goes into the frame's TriggerSetting rather than into FragList[0], with
            // its own unit spinner.
            OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.Value = changeToNumber(edtTimeOut.Text, spTimeOutUnit.SelectedItem.ToString());            

            // The link flag is stored on FragMain, not on FragList[0] where the channel values
            // went.
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency = chFreqLink.Checked;

            // Raised only after all fields above are assigned, so any handler sees the complete
            // new state.
            SplashActivity.OwnerController.OnTriggerFromStateInputChange();

            // The signal view fragment is a static field on the activity and can still be null
            // when this runs, for example before that tab has been created.
            if (SequencerTestActivity.signalViewFragment != null)
            {
                SequencerTestActivity.signalViewFragment.LoadData();
            }
            else
            {

                // Polls every 100 ms on a thread-pool task until the fragment is set. The loop has
                // no cap on attempts.
                Task.Run(async () =>
                {
                    do
                    {
                        await Task.Delay(100);
                    } while (SequencerTestActivity.signalViewFragment == null);

                    // LoadData works on views, so the call is posted back to the UI thread instead
                    // of running on the polling task.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                   {
                       SequencerTestActivity.signalViewFragment.LoadData();
                   });
                });
            }
        }

        /// <summary>
        /// Builds one list of voltage channel names and one of current channel names from the
        /// frame's OriginalComtrade analog signals, filtered by unit. It binds each list to its
        /// group of spinners and gives each spinner the next channel in file order.
        /// </summary>
        void DoAfterLoadComtrade()
        {
            //-----voltage channels selection---------
            cChannels = new List<string>();
            vChannels = new List<string>();

            // Index 0 is an empty entry in both lists. A spinner falls back to this blank when
            // there are fewer channels than spinners.
            cChannels.Add("");
            vChannels.Add("");

            vChannels.AddRange((from signal in OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.AnalogSignals
                           where signal.Unit == FormatTypes.Voltage select signal.Channel));

            cChannels.AddRange((from signal in OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.AnalogSignals
                              where signal.Unit == FormatTypes.Current
                              select signal.Channel));


            // One adapter is shared by all four voltage spinners, so they all show the same list.
            var voltageChannelsAdapter = new ArrayAdapter<string>(SequencerTestActivity.Instance, Android.Resource.Layout.SimpleSpinnerDropDownItem, vChannels);
            voltageChannelsAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spVa1Channel.Adapter = voltageChannelsAdapter;
            spVa2Channel.Adapter = voltageChannelsAdapter;
            spVa3Channel.Adapter = voltageChannelsAdapter;
            spVb1Channel.Adapter = voltageChannelsAdapter;

            // Spinner k gets index k only if the list holds more than k entries. Example: with
            // three voltage signals, vChannels is ["", c1, c2, c3] (count 4), so Va1, Va2 and Va3
            // get 1, 2 and 3, and Vb1 falls back to 0 because 4 > 4 is false.
            if (vChannels.Count > 1)
            {
                spVa1Channel.SetSelection(1);
            }
            else
            {
                spVa1Channel.SetSelection(0);
            }
            if (vChannels.Count > 2)
            {
                spVa2Channel.SetSelection(2);
            }
            else
            {
                spVa2Channel.SetSelection(0);
            }
            if (vChannels.Count > 3)
            {
                spVa3Channel.SetSelection(3);
            }
            else
            {
                spVa3Channel.SetSelection(0);
            }
            if (vChannels.Count > 4)
            {
                spVb1Channel.SetSelection(4);
            }
            else
            {
                spVb1Channel.SetSelection(0);
            }


            // The six current spinners share one adapter built from cChannels.
            var currentChannelsAdapter = new ArrayAdapter<string>(SequencerTestActivity.Instance, Android.Resource.Layout.SimpleSpinnerDropDownItem, cChannels);
            currentChannelsAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spIa1Channel.Adapter = currentChannelsAdapter;
            spIa2Channel.Adapter = currentChannelsAdapter;
            spIa3Channel.Adapter = currentChannelsAdapter;
            spIb1Channel.Adapter = currentChannelsAdapter;
            spIb2Channel.Adapter = currentChannelsAdapter;
            spIb3Channel.Adapter = currentChannelsAdapter;
            // Same rule as the voltages. Example: with two current signals cChannels has count 3,
            // so Ia1 gets 1, Ia2 gets 2, and Ia3 and Ib1 to Ib3 all get the blank at 0.
            if (cChannels.Count > 1)
            {
                spIa1Channel.SetSelection(1);
            }
            else
            {
                spIa1Channel.SetSelection(0);
            }
            if (cChannels.Count > 2)
            {
                spIa2Channel.SetSelection(2);
            }
            else
            {
                spIa2Channel.SetSelection(0);
            }
            if (cChannels.Count > 3)
            {
                spIa3Channel.SetSelection(3);
            }
            else
            {
                spIa3Channel.SetSelection(0);
            }
            if (cChannels.Count > 4)
            {
                spIb1Channel.SetSelection(4);
            }
            else
            {
                spIb1Channel.SetSelection(0);
            }
            if (cChannels.Count > 5)
            {
                spIb2Channel.SetSelection(5);
            }
            else
            {
                spIb2Channel.SetSelection(0);
            }

            if (cChannels.Count > 6)
            {
                spIb3Channel.SetSelection(6);
            }
            else
            {
                spIb3Channel.SetSelection(0);
            }

        }

        /// <summary>
        /// Handles focus changes for the edit boxes. It stores the sender in the entry field, so
        /// entry always refers to the last box whose focus changed.
        /// </summary>
        public void Entries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            var hasFocus = e.HasFocus;
            entry = sender as EditText;

            if (hasFocus)
            {
                // The text from before editing is kept in the view's Tag while the box has focus.
                entry.Tag = entry.Text;
            }
            else
            {
                // On losing focus the edited box is handed to Update_Entries.
                Update_Entries(entry);
            }
        }


        /// <summary>
        /// Opens the detail bottom sheet only if it is not already added, so a quick second tap
        /// does not show the same fragment instance twice.
        /// </summary>
        void DetailView_Click(object sender, EventArgs e)
        {

            if (bottomSheetDialogFragment.IsAdded == false)
            {
                // The static spinnerTouched flag on the detail sheet is cleared before each
                // showing.
                BottomSheetDetailViewFragment.spinnerTouched = false;
                bottomSheetDialogFragment.Show(SequencerTestActivity.Instance.SupportFragmentManager, bottomSheetDialogFragment.Tag);
            }

        }

        /// <summary>
        /// Deletes the state at the current frame index, recomputes the time array and signal view
        /// data, raises STATE_DELETED, then reloads this table and the navigator for whichever
        /// state is current afterwards.
        /// </summary>
        private void tsbDeleteStateToolStripButton_Click(object sender, EventArgs e)
        {
            hideKeyboardChangeState();
            SplashActivity.OwnerController.RemoveState(SelectModeOfStates.ByCurrentFrameIndex);
            CalculateTimeArrayAndValidationSignalViewData();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.STATE_DELETED });
            LoadData();
            UpdateStateNavigator();

        }

        /// <summary>
        /// Adds a state through OwnerController, then follows the same recompute, notify
        /// (STATE_ADDED) and reload sequence as delete.
        /// </summary>
        private void tsbInsertAfterToolStripButton2_Click(object sender, EventArgs e)
        {
            hideKeyboardChangeState();
            OwnerController.AddState();
            CalculateTimeArrayAndValidationSignalViewData();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.STATE_ADDED });
            LoadData();

            UpdateStateNavigator();

        }

        /// <summary>
        /// Steps to the next state but stops at the last one. The cursor reload, graph visibility
        /// update and NEXT event run even when the index did not change.
        /// </summary>
        private void tsbNextStateToolStripButton_Click(object sender, EventArgs e)
        {
            spinnerStateTouched = false;
            hideKeyboardChangeState();
            // Example: with FrameCount 3 and index 2, 2 + 1 < 3 is false, so the index stays 2.
            if (SplashActivity.OwnerController.CurrentFrameIndex + 1 < SplashActivity.OwnerController.FrameCount)
            {
                SplashActivity.OwnerController.CurrentFrameIndex++;
            }
            SplashActivity.OwnerController.LoadMagneticCursor();
            SplashActivity.OwnerController.UpdateGraphVisibility();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.NEXT});
            LoadData();
            UpdateStateNavigator();

        }

        /// <summary>
        /// Steps back one state, stopping at index 0. As with next, the refresh and the PREVIOUS
        /// event run even when nothing moved.
        /// </summary>
        private void tsbPreviosStateToolStripButton_Click(object sender, EventArgs e)
        {
            spinnerStateTouched = false;
            hideKeyboardChangeState();
            // Example: at index 0, 0 - 1 > -1 is false, so the index stays 0.
            if (SplashActivity.OwnerController.CurrentFrameIndex - 1 > -1)
            {
                SplashActivity.OwnerController.CurrentFrameIndex--;
            }
            SplashActivity.OwnerController.LoadMagneticCursor();
            SplashActivity.OwnerController.UpdateGraphVisibility();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.PREVIOUS });
            LoadData();
            UpdateStateNavigator();

        }

       

        /// <summary>
        /// Jumps to the last state by setting FrameCount - 1 directly. Unlike the first-state
        /// handler, the count is not checked here.
        /// </summary>
        private void tsbLastStateToolStripButton_Click(object sender, EventArgs e)
        {
            spinnerStateTouched = false;
            hideKeyboardChangeState();
            SplashActivity.OwnerController.CurrentFrameIndex = SplashActivity.OwnerController.FrameCount - 1;

            SplashActivity.OwnerController.LoadMagneticCursor();
            SplashActivity.OwnerController.UpdateGraphVisibility();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.LAST });
            LoadData();
            UpdateStateNavigator();
        }

        /// <summary>
        /// Jumps to index 0 only when at least one state exists. This handler refreshes the
        /// navigator before LoadData, the reverse of the other handlers.
        /// </summary>
        private void tsbFirstStateToolStripButton_Click(object sender, EventArgs e)
        {
            spinnerStateTouched = false;
            hideKeyboardChangeState();
            if (SplashActivity.OwnerController.FrameCount > 0)
            {
                SplashActivity.OwnerController.CurrentFrameIndex = 0;
            }
            SplashActivity.OwnerController.LoadMagneticCursor();

            SplashActivity.OwnerController.UpdateGraphVisibility();
            SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.FIRST });
            UpdateStateNavigator();
            LoadData();

        }



        /// <summary>
        /// Moves to the state number typed in the navigation box, which can hold text in the form
        /// "number/total".
        /// </summary>
        void StateIndexChangedByNavigationTextBox()
        {
            // Splitting on '/' and dropping empty parts turns "3/7" into ["3", "7"], and only the
            // first part is read. Empty or all-slash text gives no parts, so only the navigator is
            // refreshed.
            List<string> textBox = edtNumberOfState.Text.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            if (textBox.Count > 0)
            {
                // This starting value is always overwritten, because TryParse sets state to 0 when
                // parsing fails.
                int state = OwnerController.CurrentFrameIndex + 1;
                bool isNumber = int.TryParse(textBox[0].Trim(), out state);
                state = Mathematics.GetInBoundValue(state, 1, OwnerController.FrameCount);
                // A typed number is 1-based and clamped to 1..FrameCount before the minus one, so
                // 0 gives the first state as a number above the count gives the last; text that is
                // not a number leaves the current state unchanged and fires no EXACT event.
                if (OwnerController.CurrentFrameIndex != (isNumber ? state - 1 : OwnerController.CurrentFrameIndex))
                {
                    OwnerController.CurrentFrameIndex = isNumber ? state - 1 : OwnerController.CurrentFrameIndex;

                    SplashActivity.OwnerController.LoadMagneticCursor();
                    SplashActivity.OwnerController.UpdateGraphVisibility();
                    SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.EXACT });

                }
            }

            // Runs on every path, including rejected input and an unchanged index.
            UpdateStateNavigator();
        }

    }
}
