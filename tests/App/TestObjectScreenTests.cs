using Android.StandIn;
using Android.Widget;
using LorroVan.AMProSequencer;
using PelsaTro.SRC.Activities.InstrumentTest.CTTest;
using PelsaTro.SRC.Activities.Navigation;
using QuareLia;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The test object screens: the general test object (drawer: General test object) and the CT
    /// test's test object (CTTestActivity, which no screen of the app opens). A unit picked beside a
    /// value rescales that value (the field before the spinner in its row) into the test object.
    /// </summary>
    [Collection("App screens")]
    public class TestObjectScreenTests
    {
        [Fact]
        public void AUnitPickedInTheGeneralTestObjectRescalesItsValueInTheDeviceData()
        {
            AMProSequencerController controller = AppScreens.Start(SequencerTestTypes.Normal);
            Host.Launch(typeof(GeneralTestObjectActivity));
            MainLoop.RunPending();

            // INom 1 A, picked in mA.
            Assert.True(Host.Pick((Spinner)Host.FindView("spINomUnit"), 1));
            MainLoop.RunPending();

            Assert.Equal(0.001, controller.XRioData.XRio.Rio.Device.NominalValues.INom, 9);
            Assert.True(Host.Tap(Host.FindView("btnBack")));
            MainLoop.RunPending();
        }

        [Fact]
        public void AUnitPickedInTheCTTestObjectRescalesItsValueInTheTestObject()
        {
            AMProSequencerController controller = AppScreens.Start(SequencerTestTypes.CT);
            Host.Launch(typeof(CTTestActivity));
            // The screen builds its tab after 3 s.
            AppScreens.RunUntil(() => Host.FindView("sp_ct_test_obiect_primary_current")?.IsShown ?? false);

            // Primary current 1 kA, picked in A.
            Assert.True(Host.Pick((Spinner)Host.FindView("sp_ct_test_obiect_primary_current"), 2));
            MainLoop.RunPending();

            Assert.Equal(1, controller.TestTemplate.CTtest.TestObject.PrimaryCurrent);
            Host.Back();
            MainLoop.RunPending();
        }
    }
}
