using System;
using System.IO;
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
        // it is (the step values are not added), until Stop; Clear empties the results.
        [Fact]
        public void AValueChangedWhileTheStateRunsIsSentToTheTestSet()
        {
            AMProSequencerController controller = Open(true);
            TestSetSession.Tab("Detail View");
            TestSetSession.Tap("btnPlay");
            // A change is acknowledged only once the state's start record has come in.
            AppScreens.RunUntil(() => controller.RoomState == StartStopClearStates._010 && controller.TestNear.FrameList[0].ChangeFrameInfoes.Count == 1 && controller.TestNear.ResultDataList.Count > 0);
            Assert.Equal(-1, controller.FinalTestInfo.FrameInfoList[0].FrameError);

            TestSetSession.Type("edtIa1Amp", "3");
            // The test set acknowledges the change with the time it took effect.
            var changes = controller.TestNear.FrameList[0].ChangeFrameInfoes;
            AppScreens.RunUntil(() => changes.Count == 2 && changes[1].TimeOut > 0);
            Assert.False(controller.HoldValue);
            Assert.True(changes.Count == 2 && changes[1].TimeOut > 0);
            Assert.Equal(3, controller.TestNear.FrameList[0].FragMain.Ia1_Amplitude.Value);
            Assert.Equal(63.51, controller.TestNear.FrameList[0].FragMain.Va1_Amplitude.Value);

            TestSetSession.Tap("btnStop");
            AppScreens.RunUntil(() => Host.FindView("btnClear").Enabled);
            TestSetSession.Tap("btnClear");
            Assert.Empty(controller.TestNear.ResultDataList);
            AppScreens.RunUntil(() => Host.FindView("btnPlay").Enabled);
            Assert.True(Host.FindView("btnPlay").Enabled);
        }

        [Fact]
        public void TheStateAddedToTheReportIsExportedAsPdf()
        {
            Open(false);
            TestSetSession.Tab("Detail View");
            TestSetSession.Type("edtIa1Amp", "3");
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

        public void Dispose()
        {
            session?.Dispose();
        }
    }
}
