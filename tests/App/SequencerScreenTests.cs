using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.StandIn;
using Android.Widget;
using LorroVan.AMProSequencer;
using LorroVan.General;
using QuareLia;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The Sequencer test screen (start page: Sequencer test) over the app's sequencer controller, on a
    /// phone of its own and, where a test runs, on the test-set stand-in.
    /// </summary>
    [Collection("App screens")]
    public class SequencerScreenTests : IDisposable
    {
        private TestSetSession session;

        private AMProSequencerController Open(bool onTestSet, string deviceOptions = "")
        {
            session = new TestSetSession(onTestSet, deviceOptions: deviceOptions);
            // The screen waits 3 s for the hardware settings before it builds its pages.
            TestSetSession.Open("btnSequencerTest", "spStateType");
            return session.Controller;
        }


        [Fact]
        public void AStateTypePickedInTheTableBecomesTheStatesFrameType()
        {
            AMProSequencerController controller = Open(false);

            // A Normal state's sheet hides its step card, and with it the ramp's step time, and its
            // step-ramp settings with the reset check box. A base frequency typed there (60 Hz) ...
            Assert.True(Host.Tap(Host.FindView("lnDetailView")));
            MainLoop.RunPending();
            Assert.False(Host.Pick((Spinner)Host.FindView("sp_step_time_unit"), 1));
            Assert.False(Host.FindView("ch_enable_reset").IsShown);
            TestSetSession.Type("edt_va1_freq", "60");
            Host.Back();
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("imgInsertState")));
            MainLoop.RunPending();

            // ... and the state inserted after it, set to Step Ramp, opens as Step Ramp: its sheet shows
            // its step time (500 ms): seconds picked, the time is 500 s; reset ticked shows the reset card and
            // adds its 500 ms to the state's time-out at once, and the sheet opened again shows it ticked.
            var stateType = (Spinner)Host.FindView("spStateType");
            Assert.True(Host.Pick(stateType, 1));
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("lnDetailView")));
            MainLoop.RunPending();
            Assert.Equal(FrameType.StepRamp, controller.TestNear.FrameList[1].Type);
            Assert.Equal(0.5, controller.TestNear.FrameList[1].FragDelta.RampTime.Value);
            Assert.True(Host.Pick((Spinner)Host.FindView("sp_step_time_unit"), 2));
            MainLoop.RunPending();
            Assert.Equal("500 s", ((EditText)Host.FindView("edt_step_time")).Text + " " + ((Spinner)Host.FindView("sp_step_time_unit")).SelectedItem);
            Assert.Equal(500, controller.TestNear.FrameList[1].FragDelta.RampTime.Value);
            Assert.True(Host.Tap(Host.FindView("ch_enable_reset")));
            MainLoop.RunPending();
            Assert.True(Host.FindView("crd_reset").IsShown);
            Assert.Equal(500.5, controller.TestNear.FrameList[1].TriggerSetting.TimeOut.Value);
            Host.Back();
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("lnDetailView")));
            MainLoop.RunPending();
            Assert.True(((CheckBox)Host.FindView("ch_enable_reset")).Checked);
            Host.Back();
            MainLoop.RunPending();

            Assert.True(Host.Pick(stateType, 4));
            MainLoop.RunPending();

            Assert.Equal("Transient", stateType.SelectedItem.ToString());
            Assert.Equal(FrameType.Transient, controller.TestNear.FrameList[controller.CurrentFrameIndex].Type);
        }

        // Each state is measured from its first result record to the next state's. The relay the test set
        // simulates operates 40 ms into each state; the first state ends after its 1 s, the second, whose
        // only trigger is the space key (no time-out), when the key is sent; Clear empties the results.
        [Fact]
        public void TwoStatesRunOnTheTestSetAndEachEndsOnItsTrigger()
        {
            AMProSequencerController controller = Open(true, "--trip-ms 40");
            Assert.True(Host.Tap(Host.FindView("imgInsertState")));
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("imgSpaceKeyTrigger")));
            Assert.True(Host.Tap(Host.FindView("imgTimeOutTrigger")));

            TestSetSession.Tap("btnPlay");
            var results = controller.TestNear.ResultDataList;
            AppScreens.RunUntil(() => results.Count(r => r.FrameNumber == 1) == 2);
            MainLoop.RunFor(1500);
            Assert.True(Host.Tap(Host.FindView("btnSpaceKey")));
            var result = (TextView)Host.FindView("tvBinInput1");
            AppScreens.RunUntil(() => Host.FindView("btnClear").Enabled && result.Text.Contains("e:"));

            Assert.Equal("#0.000 s:0\n40.00 ms:1\ne:1.000 s", controller.TestNear.FrameList[0].TripTimeValue[0]);
            Assert.StartsWith("#0.000 s:0\n40.00 ms:1\ne:", controller.TestNear.FrameList[1].TripTimeValue[0]);
            Assert.InRange(results.Last().FrameTime / 10000.0, 1.5, 10);
            Assert.Equal(controller.TestNear.FrameList[1].TripTimeValue[0], result.Text);

            TestSetSession.Tap("btnClear");
            AppScreens.RunUntil(() => Host.FindView("btnPlay").Enabled);
            Assert.Empty(controller.TestNear.ResultDataList);
        }

        [Fact]
        public void TheStatesSavedAsAFileAreLoadedBack()
        {
            AMProSequencerController controller = Open(false);
            Assert.True(Host.Tap(Host.FindView("imgInsertState")));
            MainLoop.RunPending();
            TestSetSession.Type("edtIa1Amp", "2.5");
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "menuSave")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPopSaveFileName"), "states"));
            Assert.True(Host.Tap(Host.FindView("btnPopSaveOk")));
            string file = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Files", "states" + Constants.SequencerFileExtention);
            Assert.True(File.Exists(file));

            TestSetSession.Type("edtIa1Amp", "4");
            TestSetSession.LoadFile("menuloadAs", file, () => ((EditText)Host.FindView("edtIa1Amp")).Text == "2.5");
            Assert.Equal(2, controller.TestNear.FrameList.Count);
            Assert.Equal(2.5, controller.TestNear.FrameList[1].FragList[0].Ia1AmplitudeDoub);
        }

        // A record played as a transient state, a sample of the app's assets from the list, then one picked
        // from a file: its channels map to the outputs, the state lasts the record (also after its sheet is
        // opened again), and it runs to its end on the test set. A .cfg without its .DAT is only reported:
        // the record picked before stays the state's and is the one played.
        [Fact]
        public void AComtradeRecordFromTheListOrAFileIsPlayedAsATransientState()
        {
            AMProSequencerController controller = Open(true);
            Assert.True(Host.Pick((Spinner)Host.FindView("spStateType"), 4));
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("lnDetailViewTransient")));
            MainLoop.RunPending();
            Assert.False(Host.FindView("sp_ia1_amp_step_unit").IsShown); // no ramp rows in a transient state's sheet
            Assert.True(Host.Tap(Host.FindView("btn_import_comtrade_from_list")));
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("rbComtrade_1")));
            Assert.True(Host.Tap(Host.FindView("btnComtradeOk")));
            MainLoop.RunPending();

            Assert.Equal("FileName: 1", ((TextView)Host.FindView("tv_filename")).Text);
            Assert.Equal("Va", ((Spinner)Host.FindView("sp_va1_channel")).SelectedItem.ToString());
            Assert.Equal("Ic", ((Spinner)Host.FindView("sp_ia3_channel")).SelectedItem.ToString());
            Assert.Equal(0.299, controller.FinalTestInfo.FrameInfoList[0].TimeOut, 6);

            // The first 200 samples (199 ms) of sample 1 as a record of its own, and its .cfg alone.
            string assets = Path.Combine(AppScreens.AppFolder(), "Assets"), own = Path.Combine(Host.ExternalStorageDirectory, "own");
            Directory.CreateDirectory(Host.ExternalStorageDirectory);
            File.WriteAllText(own + ".cfg", File.ReadAllText(Path.Combine(assets, "1.cfg")).Replace("1000,300", "1000,200"));
            File.WriteAllLines(own + ".DAT", File.ReadLines(Path.Combine(assets, "1.DAT")).Take(200));
            File.Copy(own + ".cfg", Path.Combine(Host.ExternalStorageDirectory, "broken.cfg"));
            void PickRecord(string name)
            {
                Plugin.FilePicker.FilePickerImplementation.PathAnswer = () => Task.FromResult(Path.Combine(Host.ExternalStorageDirectory, name));
                Assert.True(Host.Tap(Host.FindView("btn_import_comtrade")));
                MainLoop.RunPending();
                Plugin.FilePicker.FilePickerImplementation.PathAnswer = null;
            }
            // A spinner of the sheet touched first: the unit spinners the import then sets each take
            // their own field (BottomSheetDetailViewFragment.Spinner_ItemSelected).
            Assert.True(Host.Pick((Spinner)Host.FindView("sp_bin1_trigger"), 5));
            PickRecord("own.cfg");
            Assert.Equal("FileName: own", ((TextView)Host.FindView("tv_filename")).Text);
            Assert.Equal(0.199, controller.FinalTestInfo.FrameInfoList[0].TimeOut, 6);
            PickRecord("broken.cfg");
            Assert.Equal("FileName: own", ((TextView)Host.FindView("tv_filename")).Text);

            Host.Back();
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("lnDetailViewTransient")));
            MainLoop.RunPending();
            Assert.Equal("Transient", ((Spinner)Host.FindView("sp_state_type")).SelectedItem.ToString());
            Host.Back();
            MainLoop.RunPending();
            TestSetSession.Tap("btnPlay");
            AppScreens.RunUntil(() => Host.FindView("btnClear").Enabled);
            Assert.Equal(StartStopClearStates._101, controller.RoomState);
            Assert.Equal("@0.000 s:0\ne:199.0 ms", controller.TestNear.FrameList[0].TripTimeValue[0]);
        }

        // The Sequencer test builds its state when its table is made; coming from the Quick test, the
        // test info the device gets must be that state's (1 s), not the Quick state's (999 s).
        [Fact]
        public void AfterTheQuickTestTheSequencersStateIsTheOneSentToTheDevice()
        {
            session = new TestSetSession(false);
            AMProSequencerController controller = session.Controller;
            TestSetSession.Open("btnQuickTest", "edtTimeOut");
            Host.Back();
            AppScreens.RunUntil(() => Host.CurrentActivity is global::PelsaTro.MainActivity);
            TestSetSession.Open("btnSequencerTest", "spStateType");

            Assert.Equal(FrameType.Normal, controller.TestNear.FrameList[0].Type);
            Assert.Equal(1, controller.TestNear.FrameList[0].TriggerSetting.TimeOut.Value);
            Assert.Equal(1, controller.FinalTestInfo.FrameInfoList[0].TimeOut);
        }

        // A phase left as "-." in the table and a point count with decimals in the signal settings go
        // back to the values they had; a phase left empty while a unit of another field is picked
        // lets the state be saved, and goes back to its value when the field is left.
        [Fact]
        public void AnEntryThatIsNotANumberGoesBackToItsValue()
        {
            AMProSequencerController controller = Open(false);
            TestSetSession.Type("edtIa2Phase", "-.");
            Assert.Equal("-120", ((EditText)Host.FindView("edtIa2Phase")).Text);
            Assert.Equal(-120, controller.TestNear.FrameList[0].FragList[0].Ia2PhaseDoub);

            var phase = (EditText)Host.FindView("edtIa2Phase");
            Assert.True(Host.TypeText(phase, ""));
            Assert.True(Host.Pick((Spinner)Host.FindView("spIa1AmpUnit"), 1));
            MainLoop.RunPending();
            Assert.Equal(0.001, controller.TestNear.FrameList[0].FragList[0].Ia1AmplitudeDoub);
            Assert.True(Host.PressImeAction(phase, Android.Views.InputMethods.ImeAction.Done));
            MainLoop.RunPending();
            Assert.Equal("-120", phase.Text);
            Assert.Equal(-120, controller.TestNear.FrameList[0].FragList[0].Ia2PhaseDoub);

            TestSetSession.Tab("Signal View");
            Assert.True(Host.Tap(Host.FindView("imgSignalSetting")));
            MainLoop.RunPending();
            TestSetSession.Type("edtNumberOfSamplesInGraph", "300.5");
            Assert.Equal("1200", ((EditText)Host.FindView("edtNumberOfSamplesInGraph")).Text);
            Assert.Equal(1200, controller.SignalViewData.NumberOfPointInGraph);
        }

        // 0 typed in the state box goes to the first state, as a number above the count goes to the last.
        [Fact]
        public void StateZeroTypedInTheStateBoxGoesToTheFirstState()
        {
            AMProSequencerController controller = Open(false);
            Assert.True(Host.Tap(Host.FindView("imgInsertState")));
            MainLoop.RunPending();
            TestSetSession.Type("edtNumberOfState", "0");
            Assert.Equal(0, controller.CurrentFrameIndex);
            Assert.Equal("1/2", ((EditText)Host.FindView("edtNumberOfState")).Text);
        }

        public void Dispose()
        {
            session?.Dispose();
        }
    }
}
