using System;
using System.IO;
using System.Linq;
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

            var stateType = (Spinner)Host.FindView("spStateType");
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

        // A sample record of the app's assets played as a transient state: its channels map to the
        // outputs, the state lasts the record, and it runs to its end on the test set.
        [Fact]
        public void AComtradeSampleFromTheListIsPlayedAsATransientState()
        {
            AMProSequencerController controller = Open(true);
            Assert.True(Host.Pick((Spinner)Host.FindView("spStateType"), 4));
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("lnDetailViewTransient")));
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("btn_import_comtrade_from_list")));
            MainLoop.RunPending();
            Assert.True(Host.Tap(Host.FindView("rbComtrade_1")));
            Assert.True(Host.Tap(Host.FindView("btnComtradeOk")));
            MainLoop.RunPending();

            Assert.Equal("FileName: 1", ((TextView)Host.FindView("tv_filename")).Text);
            Assert.Equal("Va", ((Spinner)Host.FindView("sp_va1_channel")).SelectedItem.ToString());
            Assert.Equal("Ic", ((Spinner)Host.FindView("sp_ia3_channel")).SelectedItem.ToString());
            Assert.Equal(0.299, controller.FinalTestInfo.FrameInfoList[0].TimeOut, 6);

            Host.Back();
            MainLoop.RunPending();
            TestSetSession.Tap("btnPlay");
            AppScreens.RunUntil(() => Host.FindView("btnClear").Enabled);
            Assert.Equal(StartStopClearStates._101, controller.RoomState);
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

        public void Dispose()
        {
            session?.Dispose();
        }
    }
}
