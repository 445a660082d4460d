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
    /// The Quick test screen (start page: Quick test): one state whose values are changed while it
    /// runs on the test-set stand-in, its report and its file, on a phone of its own.
    /// </summary>
    [Collection("App screens")]
    public class QuickTestScreenTests : IDisposable
    {
        private TestSetSession session;

        private AMProSequencerController Open(bool onTestSet)
        {
            session = new TestSetSession(onTestSet);
            // The screen waits 3 s before it builds its tabs.
            TestSetSession.Open("btnQuickTest", "edtTimeOut");
            return session.Controller;
        }

        // The state starts with the values shown; a value changed while it runs goes to the device as
        // it is (the step values are not added), a frequency too, of one channel with the frequency
        // link off and of all with it on; Up/Down add the steps set on the Setting tab, one acknowledged
        // change each, and the screen shows what was sent; until Stop; Clear empties the results.
        [Fact]
        public void AValueChangedWhileTheStateRunsIsSentToTheTestSet()
        {
            AMProSequencerController controller = Open(true);
            _BaseFrag main = controller.TestNear.FrameList[0].FragMain;
            TestSetSession.Tab("Detail View");
            Assert.True(Host.Tap(Host.FindView("chFreqLink")));
            TestSetSession.Type("edtIa3Freq", "60");
            TestSetSession.Tap("btnPlay");
            // A change is acknowledged only once the state's start record has come in.
            AppScreens.RunUntil(() => controller.RoomState == StartStopClearStates._010 && controller.TestNear.FrameList[0].ChangeFrameInfoes.Count == 1 && controller.TestNear.ResultDataList.Count > 0);
            Assert.Equal(-1, controller.FinalTestInfo.FrameInfoList[0].FrameError);

            TestSetSession.Type("edtIa1Amp", "3");
            // The test set echoes a change (the program stops the test on any difference) and
            // acknowledges it with the time it took effect. Table rows: amplitude, phase, frequency;
            // columns: Va1 0, Ia1 6, Ia3 8.
            var changes = controller.TestNear.FrameList[0].ChangeFrameInfoes;
            AppScreens.RunUntil(() => changes.Count == 2 && changes[1].TimeOut > 0);
            Assert.False(controller.HoldValue);
            Assert.True(changes.Count == 2 && changes[1].TimeOut > 0);
            Assert.Equal(3, main.Ia1_Amplitude.Value);
            Assert.Equal(63.51, main.Va1_Amplitude.Value);
            Assert.Equal(new[] { 50d, 50, 60 }, new[] { 0, 6, 8 }.Select(i => changes[1].FragInfoList[0].TableOutput[2][i]));

            Assert.True(Host.Tap(Host.FindView("chFreqLink")));
            TestSetSession.Type("edtIa3Freq", "55");
            AppScreens.RunUntil(() => changes.Count == 3 && changes[2].TimeOut > 0);
            Assert.Equal(new[] { 55d, 55, 55 }, new[] { 0, 6, 8 }.Select(i => changes[2].FragInfoList[0].TableOutput[2][i]));
            Assert.Equal("55", ((EditText)Host.FindView("edtVa1Freq")).Text);

            TestSetSession.Tab("Setting");
            TestSetSession.Type("edtVa1AmpStep", "1");
            TestSetSession.Type("edtIa1AmpStep", "0.5");
            // A change counts once the test set has acknowledged it.
            Func<double, bool> sent = ia1 => changes.Any(c => c.TimeOut > 0 && c.FragInfoList[0].TableOutput[0][6] == ia1);
            // Manual hides Up and Down with the Auto card; Auto shows them again.
            Assert.True(Host.Tap(Host.FindView("rbManual")));
            Assert.False(Host.FindView("chUp").IsShown);
            Assert.True(Host.Tap(Host.FindView("rbAuto")));
            Assert.True(Host.FindView("chUp").IsShown);
            Assert.True(Host.Tap(Host.FindView("chUp")));
            AppScreens.RunUntil(() => sent(3.5));
            Assert.True(Host.Tap(Host.FindView("chDown")));
            AppScreens.RunUntil(() => sent(2.5));
            Assert.True(Host.Tap(Host.FindView("chDown")));
            AppScreens.RunUntil(() => changes.Last().TimeOut > 0, 3000);
            Assert.False(controller.HoldValue);
            Assert.True(sent(3.5) && sent(2.5));
            Assert.Equal(main.Ia1_Amplitude.Value, changes.Last().FragInfoList[0].TableOutput[0][6]);
            Assert.Equal(main.Va1_Amplitude.Value - 63.51, 2 * (main.Ia1_Amplitude.Value - 3), 6);
            Assert.Equal(main.Va1_Amplitude.Value, double.Parse(((EditText)Host.FindView("edtVa1Amp")).Text), 2);
            Assert.Equal(main.Ia1_Amplitude.Value, double.Parse(((EditText)Host.FindView("edtIa1Amp")).Text), 2);

            TestSetSession.Tap("btnStop");
            AppScreens.RunUntil(() => Host.FindView("btnClear").Enabled);
            TestSetSession.Tap("btnClear");
            Assert.Empty(controller.TestNear.ResultDataList);
            AppScreens.RunUntil(() => Host.FindView("btnPlay").Enabled);
            Assert.True(Host.FindView("btnPlay").Enabled);

            // A frequency unit picked converts the frequency field beside it, not the amplitude: 55 kHz
            // (item 2) is above the limit, so the linked frequencies go to the limit, in kHz.
            string va1Amp = ((EditText)Host.FindView("edtVa1Amp")).Text;
            Assert.True(Host.Pick((Spinner)Host.FindView("spVa1FreqUnit"), 2));
            MainLoop.RunPending();
            Assert.Equal(main.Va1_Frequency.Max, main.Ia3_Frequency.Value);
            Assert.Equal((main.Va1_Frequency.Max / 1000).ToString(), ((EditText)Host.FindView("edtVa1Freq")).Text);
            Assert.Equal(va1Amp, ((EditText)Host.FindView("edtVa1Amp")).Text);
        }

        [Fact]
        public void TheStateAddedToTheReportIsExportedAsPdf()
        {
            Open(false);
            TestSetSession.Tab("Detail View");
            TestSetSession.Type("edtIa1Amp", "3");
            // The Signal View's graphs start shown and ticked; a graph cleared is hidden and left out
            // of the report, which draws the ticked ones.
            TestSetSession.Tab("Signal View");
            Assert.True(Host.Tap(Host.FindView("chGraph1")));
            Assert.Equal(new[] { true, false, true }, new[] { "cvGraph", "cvGraph1", "cvGraph2" }.Select(id => Host.FindView(id).IsShown));
            TestSetSession.Tab("Setting");
            Assert.True(Host.Tap(Host.FindView("btnAddToReport")));
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "action_save_report_as_pdf")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtNameExport"), "quick"));
            Assert.True(Host.Tap(Host.FindView("btnSavePopupExport")));
            string pdf = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports", "quick.pdf");
            AppScreens.RunUntil(() => File.Exists(pdf) && Host.ShowingDialogs.Count == 0);

            string text = TestSetSession.ReportText(pdf);
            Assert.Contains("Quick Test", text);
            Assert.Contains("IL1 : IL1\n3 A", text.Replace("\r", ""));
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(pdf), "/Subtype ?/Image").Count);
        }

        [Fact]
        public void TheStateSavedAsAFileIsLoadedBack()
        {
            AMProSequencerController controller = Open(false);
            TestSetSession.Tab("Detail View");
            TestSetSession.Type("edtIa1Amp", "2.5");
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "action_save_as")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtNameSave"), "quick"));
            Assert.True(Host.Tap(Host.FindView("btnSavePopupSave")));
            string file = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Files", "quick" + Constants.SequencerFileExtention);
            Assert.True(File.Exists(file));

            TestSetSession.Type("edtIa1Amp", "4");
            TestSetSession.LoadFile("action_load", file, () => ((EditText)Host.FindView("edtIa1Amp")).Text == "2.5");
            Assert.Equal(2.5, controller.TestNear.FrameList[0].FragMain.Ia1_Amplitude.Value);
            Assert.Equal(FrameType.Quick, controller.TestNear.FrameList[0].Type);
        }

        // A phase step left empty while a unit beside another field is picked keeps its value (the
        // settings are still saved) and comes back when the field is left; a point count ending in a
        // dot is read as that count.
        [Fact]
        public void AnEntryLeftEmptyOrEndingInADotIsNotACrash()
        {
            AMProSequencerController controller = Open(false);
            TestSetSession.Tab("Setting");
            var phase = (EditText)Host.FindView("edtVa1PhaseStep");
            Assert.True(Host.TypeText(phase, ""));
            Assert.True(Host.Pick((Spinner)Host.FindView("spIa1AmpStepUnit"), 1));
            MainLoop.RunPending();
            Assert.Equal(0, controller.TestNear.FrameList[0].FragDelta.Va1PhaseDoub);
            Assert.True(Host.PressImeAction(phase, Android.Views.InputMethods.ImeAction.Done));
            MainLoop.RunPending();
            Assert.Equal("0", phase.Text);

            TestSetSession.Tab("Signal View");
            Assert.True(Host.Tap(Host.FindView("imgSignalSetting")));
            MainLoop.RunPending();
            TestSetSession.Type("edtNumberOfPoints", "300.");
            Assert.Equal("300", ((EditText)Host.FindView("edtNumberOfPoints")).Text);
            Assert.Equal(300, controller.SignalViewData.NumberOfPointInGraph);
        }

        // An amplitude out of range, typed while the field shows mA, goes back to the value saved
        // (0.5 A, shown as 500 mA), not to the shown number read in A.
        [Fact]
        public void AnAmplitudeOutOfRangeGoesBackToTheSavedValueInItsUnit()
        {
            AMProSequencerController controller = Open(false);
            TestSetSession.Tab("Detail View");
            TestSetSession.Type("edtIa1Amp", "0.5");
            TestSetSession.Type("edtIa1Amp", "99999");
            Assert.Equal(0.5, controller.TestNear.FrameList[0].FragMain.Ia1AmplitudeDoub);
            Assert.Equal("mA", ((Spinner)Host.FindView("spIa1AmpUnit")).SelectedItem.ToString());
        }

        // A binary output loaded as closed opens on the first tap.
        [Fact]
        public void ABinaryOutputLoadedClosedOpensOnTheFirstTap()
        {
            AMProSequencerController controller = Open(false);
            TestSetSession.Tab("Detail View");
            BinaryOutputContact contact = controller.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[0];
            contact.Status = BinaryOutputContactStatus.ShortCircuit;
            global::PelsaTro.SRC.Activities.GeneralTest.QuickTest.QuickTestActivity.detailViewFragment.LoadData();
            Assert.True(Host.Tap(Host.FindView("lnBinOut1")));
            Assert.Equal(BinaryOutputContactStatus.OpenCircuit, contact.Status);
        }

        public void Dispose()
        {
            session?.Dispose();
        }
    }
}
