using Android.StandIn;
using Android.Widget;
using LorroVan.AMProSequencer;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using QuareLia;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The Sequencer test screen (start page: Sequencer test) over the app's sequencer controller.
    /// </summary>
    [Collection("App screens")]
    public class SequencerScreenTests
    {
        [Fact]
        public void AStateTypePickedInTheTableBecomesTheStatesFrameType()
        {
            AMProSequencerController controller = AppScreens.Start(SequencerTestTypes.Normal);
            Host.Launch(typeof(SequencerTestActivity));
            // The screen waits 3 s for the hardware settings before it builds its pages.
            AppScreens.RunUntil(() => Host.FindView("spStateType")?.IsShown ?? false);

            var stateType = (Spinner)Host.FindView("spStateType");
            Assert.True(Host.Pick(stateType, 4));
            MainLoop.RunPending();

            Assert.Equal("Transient", stateType.SelectedItem.ToString());
            Assert.Equal(FrameType.Transient, controller.TestNear.FrameList[controller.CurrentFrameIndex].Type);
        }
    }
}
