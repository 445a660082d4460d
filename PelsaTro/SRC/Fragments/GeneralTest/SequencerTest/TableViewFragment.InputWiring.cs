/*
 * Resets the sequencer test to a single state that holds a balanced three-phase set of default
 * voltages and currents, then prepares the input controls: the 32 entry fields, the unit, channel
 * and state-type spinners and their adapters, touch listeners and selection handlers.
 * ConstructorInit does the reset and wiring, and StateType_ItemSelected later applies a state-type
 * choice to the current frame. The two methods share the controller objects, CurrentFrameIndex and
 * the spinnerStateTouched flag. A state-type selection changes anything only while that flag is
 * set, and the method clears the flag again after one change, so each touch permits one change.
 */
using Android.OS;
using Android.Widget;
using System;
using PelsaTro.SRC.Activities;

using Android.Runtime;
using Android.Views;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Graphics;
using Android.Content;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using LorroVan.Master;
using LorroVan.General;
using LorroVan.Room;
using QuareLia;

using PelsaTro.SRC.Activities.Splash;
using LorroVan.AMProSequencer;
using QuareLia.DataManager;
using AMProAppLuncherController;





namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public partial class TableViewFragment : Android.Support.V4.App.Fragment, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener,AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Runs the whole setup in a fixed order: it trims the final-test frame list, rebuilds the
        /// state list with one default state, attaches entry handlers, builds adapters and then
        /// binds spinners. The spinner fields must already refer to views, because every one of
        /// them is dereferenced here.
        /// </summary>
        private void ConstructorInit()
        {
            OwnerController.Type = ControllerRoomTypes.Sequencer;
            // The count is read once before the loop, so removals inside the loop do not change
            // how many times it runs.
            int count = OwnerController.FinalTestInfo.FrameInfoList.Count;

            // Removes index 1 once for every entry after the first, which leaves only element 0.
            // With 4 entries, i = 1, 2, 3 removes three items and one remains. With 0 or 1 entries
            // nothing is removed.
            for (int i = 0; i < count; i++)
            {
                if (i != 0)
                {
                    OwnerController.FinalTestInfo.FrameInfoList.RemoveAt(1);
                }
            }
            // Empties the state list before the single default state is added, so that state is
            // the only one in the list.
            SplashActivity.OwnerController.TestNear.ClearFrames();

            // The new state gets no parent frame and one base fragment. Its type is set to
            // Normal to match position 0 of the state-type picker.
            QuareLia.DataManager._Frame State = new QuareLia.DataManager._Frame("State 1", OwnerController.XRioData,
                    OwnerController.HardwareData, OwnerController.GlobalSetting, null);
            // The new state gets exactly one fragment. All the default values below are written to
            // FragList[0], which addresses this fragment when CurrentFrameIndex points at the
            // state added here.
            State.AddFrag(new QuareLia.DataManager._BaseFrag(OwnerController.XRioData,
            OwnerController.HardwareData, OwnerController.GlobalSetting, false));
            State.ChangeType(FrameType.Normal);

            SplashActivity.OwnerController.TestNear.AddFrame(State);
            // The state index goes back to 0 to match the single state just added.
            OwnerController.CurrentFrameIndex = 0;

            // Voltage defaults: every channel gets amplitude 63.51 and frequency 50. Phases are 0,
            // -120 and 120 for Va1, Va2 and Va3, so the three are 120 degrees apart. Vb1 is set to
            // phase 0.
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1AmplitudeDoub = 63.51;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1PhaseDoub = 0;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va1FrequencyDoub = 50;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2AmplitudeDoub = 63.51;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2PhaseDoub = -120;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va2FrequencyDoub = 50;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3AmplitudeDoub = 63.51;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3PhaseDoub = 120;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Va3FrequencyDoub = 50;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1AmplitudeDoub = 63.51;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1PhaseDoub = 0;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Vb1FrequencyDoub = 50;


            // Current defaults use the same phase pattern at amplitude 1 and frequency 50: 0, -120
            // and 120 for Ia1 to Ia3, and again for Ib1 to Ib3.
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1AmplitudeDoub = 1;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1PhaseDoub = 0;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia1FrequencyDoub = 50;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2AmplitudeDoub = 1;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2PhaseDoub = -120;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia2FrequencyDoub = 50;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3AmplitudeDoub = 1;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3PhaseDoub = 120;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ia3FrequencyDoub = 50;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1AmplitudeDoub = 1;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1PhaseDoub = 0;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib1FrequencyDoub = 50;

            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2AmplitudeDoub = 1;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2PhaseDoub = -120;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib2FrequencyDoub = 50;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3AmplitudeDoub = 1;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3PhaseDoub = 120;
            SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].FragList[0].Ib3FrequencyDoub = 50;

            // Covers entry indices 0 through 31, so GetEntries must return a field for each of
            // them. The handlers are added with +=, so calling this method a second time would
            // attach each handler a second time.
            for (int i = 0; i < 32; i++)
            {
                GetEntries(i).FocusChange += Entries_Focused;
                GetEntries(i).EditorAction += EditText_EditorAction;
            }


            // Each adapter loads its entries from a string-array resource and uses the platform's
            // simple drop-down item layout for the closed spinner. These first five adapters use
            // MainActivity.Instance as their context.
            adapterVoltageArray = ArrayAdapter.CreateFromResource(
            MainActivity.Instance, Resource.Array.Voltage, Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Sets the layout for rows in the open drop-down list. The layout passed to
            // CreateFromResource covers only the closed spinner's own view.
            adapterVoltageArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterFrequencyArray = ArrayAdapter.CreateFromResource(
            MainActivity.Instance, Resource.Array.Frequency, Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterFrequencyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCurrentArray = ArrayAdapter.CreateFromResource(
            MainActivity.Instance, Resource.Array.Current, Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCurrentArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterTimeArray = ArrayAdapter.CreateFromResource(
            MainActivity.Instance, Resource.Array.Time, Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterTimeArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterStateType = ArrayAdapter.CreateFromResource(
            MainActivity.Instance, Resource.Array.StateType, Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterStateType.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // The two channel adapters are created with SequencerTestActivity.Instance as context
            // instead of MainActivity.Instance.
            adaptervoltagechannelTransientArray = ArrayAdapter.CreateFromResource(
            SequencerTestActivity.Instance, Resource.Array.voltagechanneltransient, Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adaptervoltagechannelTransientArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adaptercurrentchannelTransientArray = ArrayAdapter.CreateFromResource(
            SequencerTestActivity.Instance, Resource.Array.currentchanneltransient, Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adaptercurrentchannelTransientArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // The ten channel spinners start disabled. They still receive touch listeners and
            // adapters below, so their entries are in place for when they are enabled.
            spVa1Channel.Enabled = false;
            spVa2Channel.Enabled = false;
            spVa3Channel.Enabled = false;
            spVb1Channel.Enabled = false;
            spIa1Channel.Enabled = false;
            spIa2Channel.Enabled = false;
            spIa3Channel.Enabled = false;
            spIb1Channel.Enabled = false;
            spIb2Channel.Enabled = false;
            spIb3Channel.Enabled = false;


            // The state-type spinner gets its own listener type, separate from the MyTouchListener
            // shared by the unit and channel spinners.
            spStateType.SetOnTouchListener(new MyTouchSpStateTypeListener(this));


            // A new MyTouchListener instance is created for each spinner, and each one is given
            // this fragment.
            spVa1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa2FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa3FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spVb1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3AmpUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa2FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIa3FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb1FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb2FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spIb3FreqUnit.SetOnTouchListener(new MyTouchListener(this));
            spTimeOutUnit.SetOnTouchListener(new MyTouchListener(this));
            spVa1Channel.SetOnTouchListener(new MyTouchListener(this));
            spVa2Channel.SetOnTouchListener(new MyTouchListener(this));
            spVa3Channel.SetOnTouchListener(new MyTouchListener(this));
            spVb1Channel.SetOnTouchListener(new MyTouchListener(this));
            spIa1Channel.SetOnTouchListener(new MyTouchListener(this));
            spIa2Channel.SetOnTouchListener(new MyTouchListener(this));
            spIa3Channel.SetOnTouchListener(new MyTouchListener(this));
            spIb1Channel.SetOnTouchListener(new MyTouchListener(this));
            spIb2Channel.SetOnTouchListener(new MyTouchListener(this));
            spIb3Channel.SetOnTouchListener(new MyTouchListener(this));


            // The state-type spinner reports selections through this fragment's
            // AdapterView.IOnItemSelectedListener implementation. It is not subscribed to
            // Spinner_ItemSelected like the unit spinners below.
            spStateType.OnItemSelectedListener = this; 

            // All amplitude, frequency and time-out unit spinners share one handler, which
            // receives the reporting spinner as its sender. The channel spinners get no selection
            // handler here.
            spVa1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVa2AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVa3AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVb1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spVa1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spVa2FreqUnit.ItemSelected += Spinner_ItemSelected;
            spVa3FreqUnit.ItemSelected += Spinner_ItemSelected;
            spVb1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIa1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIa2AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIa3AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIb1AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIb2AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIb3AmpUnit.ItemSelected += Spinner_ItemSelected;
            spIa1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIa2FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIa3FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIb1FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIb2FreqUnit.ItemSelected += Spinner_ItemSelected;
            spIb3FreqUnit.ItemSelected += Spinner_ItemSelected;
            spTimeOutUnit.ItemSelected += Spinner_ItemSelected;


            // One adapter instance is shared by several spinners, for example all four voltage
            // amplitude spinners use adapterVoltageArray. Each spinner still keeps its own
            // selected position. The handlers are attached before the adapters are set, so any
            // selection callback raised once a spinner has data already reaches them.
            spVa1AmpUnit.Adapter = adapterVoltageArray;
            spVa2AmpUnit.Adapter = adapterVoltageArray;
            spVa3AmpUnit.Adapter = adapterVoltageArray;
            spVb1AmpUnit.Adapter = adapterVoltageArray;
            spVa1FreqUnit.Adapter = adapterFrequencyArray;
            spVa2FreqUnit.Adapter = adapterFrequencyArray;
            spVa3FreqUnit.Adapter = adapterFrequencyArray;
            spVb1FreqUnit.Adapter = adapterFrequencyArray;
            spIa1AmpUnit.Adapter = adapterCurrentArray;
            spIa2AmpUnit.Adapter = adapterCurrentArray;
            spIa3AmpUnit.Adapter = adapterCurrentArray;
            spIb1AmpUnit.Adapter = adapterCurrentArray;
            spIb2AmpUnit.Adapter = adapterCurrentArray;
            spIb3AmpUnit.Adapter = adapterCurrentArray;
            spIa1FreqUnit.Adapter = adapterFrequencyArray;
            spIa2FreqUnit.Adapter = adapterFrequencyArray;
            spIa3FreqUnit.Adapter = adapterFrequencyArray;
            spIb1FreqUnit.Adapter = adapterFrequencyArray;
            spIb2FreqUnit.Adapter = adapterFrequencyArray;
            spIb3FreqUnit.Adapter = adapterFrequencyArray;
            spTimeOutUnit.Adapter = adapterTimeArray;
            // Position 0 of this adapter is the Normal entry that the default state was given
            // above.
            spStateType.Adapter = adapterStateType;
            spVa1Channel.Adapter = adaptervoltagechannelTransientArray;
            spVa2Channel.Adapter = adaptervoltagechannelTransientArray;
            spVa3Channel.Adapter = adaptervoltagechannelTransientArray;
            spVb1Channel.Adapter = adaptervoltagechannelTransientArray;
            spIa1Channel.Adapter = adaptercurrentchannelTransientArray;
            spIa2Channel.Adapter = adaptercurrentchannelTransientArray;
            spIa3Channel.Adapter = adaptercurrentchannelTransientArray;
            spIb1Channel.Adapter = adaptercurrentchannelTransientArray;
            spIb2Channel.Adapter = adaptercurrentchannelTransientArray;
            spIb3Channel.Adapter = adaptercurrentchannelTransientArray;



        }


        /// <summary>
        /// Changes the current frame's type from the state-type spinner, but only after
        /// spinnerStateTouched has been set. Otherwise the call does nothing.
        /// </summary>
        private void StateType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (spinnerStateTouched)
            {
                // An ArrayAdapter reports an item's position as its id, so the id here equals the
                // selected row index. Picking the third entry gives id 2, and case 2 sets
                // ContinuousRamp.
                long id = spStateType.SelectedItemId;
                // Ids 0 through 5 map in order to Normal, StepRamp, ContinuousRamp, Harmonic,
                // Transient and Quick. Any other id leaves the type unchanged but still runs the
                // refresh and notification steps below.
                switch (id)
                {
                    case 0: SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Normal); break;
                    case 1: SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.StepRamp); break;
                    case 2: SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.ContinuousRamp); break;
                    case 3: SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Harmonic); break;
                    case 4: SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Transient); break;
                    case 5: SplashActivity.OwnerController.TestNear.FrameList[CurrentFrameIndex].ChangeType(FrameType.Quick); break;
                    default:
                        break;
                }




                // These calls run after ChangeType, so each one sees the frame with its new type
                // already applied.
                UpdateAnalogOutputMode();

                LoadData();
                SplashActivity.OwnerController.ChangeStateType();
                // Raises a SequencerChanged notification through the controller after its
                // ChangeStateType call.
                SplashActivity.OwnerController.OnControllerChanged(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.SequencerChanged });
                // Clearing the flag means later selections that are not preceded by the flag being
                // set again leave the type unchanged.
                spinnerStateTouched = false;
            }
        }
    }
}
