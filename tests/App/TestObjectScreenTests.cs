/*
 * Each test starts the app's controller for a test type, opens one screen through Host, picks
 * spinner items or types into fields, and then checks the controller's data model. After every UI
 * action, MainLoop.RunPending runs the work that action queued; the asserts rely on that. The CT
 * screen builds its tab late, so those tests poll with AppScreens.RunUntil until a view is shown.
 * Every test leaves its screen at the end, by its Back button or the device back key. The
 * save-and-load test runs inside a TestSetSession, which gives it its own data and sdcard folders.
 */
using System.IO;
using Android.StandIn;
using Android.Widget;
using LorroVan.AMProSequencer;
using PelsaTro.SRC.Activities.InstrumentTest.CTTest;
using PelsaTro.SRC.Activities.Navigation;
using QuareLia;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The test object screens: the general test object (drawer: General test object) and the CT
    /// test's test object (CTTestActivity, which no screen of the app opens). A unit picked beside a
    /// value rescales that value (the field before the spinner in its row) into the test object, and
    /// the CT test object saved as a file is loaded back.
    /// </summary>
    [Collection("App screens")]
    public class TestObjectScreenTests
    {
        [Fact]
        public void AUnitPickedInTheGeneralTestObjectRescalesItsValueInTheDeviceData()
        {
            AMProSequencerController controller = AppScreens.Start(SequencerTestTypes.Normal);
            Host.Launch(typeof(GeneralTestObjectActivity));
            // Runs the screen's queued setup so its views exist before FindView looks for them.
            MainLoop.RunPending();

            // INom 1 A, picked in mA.
            Assert.True(Host.Pick((Spinner)Host.FindView("spINomUnit"), 1));
            MainLoop.RunPending();

            // The field keeps the number 1 but now reads as 1 mA, so the device data holds 0.001
            // A, compared to 9 decimals.
            Assert.Equal(0.001, controller.XRioData.XRio.Rio.Device.NominalValues.INom, 9);
            // Leaves the screen so it is not still open when the next test of the collection
            // starts.
            Assert.True(Host.Tap(Host.FindView("btnBack")));
            MainLoop.RunPending();
        }

        [Fact]
        public void TheGeneralTestObjectOpensWithAZeroValueAndMirrorsAVoltageInItsOwnUnit()
        {
            AMProSequencerController controller = AppScreens.Start(SequencerTestTypes.Normal);
            // Set before the launch, so the screen has to show the stored zero as "0" rather than
            // an empty field.
            controller.XRioData.XRio.Rio.Device.Misc.DebounceTime = 0;
            Host.Launch(typeof(GeneralTestObjectActivity));
            MainLoop.RunPending();
            Assert.Equal("0", ((EditText)Host.FindView("edtDebounceTime")).Text);

            // VNomLN 63.5 V picked in mV: VNom is √3 times 63.5 mV, 110 mV.
            Assert.True(Host.Pick((Spinner)Host.FindView("spVNomLNUnit"), 1));
            MainLoop.RunPending();

            Assert.Equal(0.11, controller.XRioData.XRio.Rio.Device.NominalValues.VNom, 6);
            // A unit pick in one row must not change an unrelated value in another row.
            Assert.Equal(0, controller.XRioData.XRio.Rio.Device.Misc.DebounceTime);
            Assert.True(Host.Tap(Host.FindView("btnBack")));
            MainLoop.RunPending();
        }

        [Fact]
        public void AUnitPickedInTheCTTestObjectRescalesItsValueInTheTestObject()
        {
            // The CT type gives the controller a test template with a CTtest for the screen to
            // edit.
            AMProSequencerController controller = AppScreens.Start(SequencerTestTypes.CT);
            Host.Launch(typeof(CTTestActivity));
            // The screen builds its tab after 3 s.
            AppScreens.RunUntil(() => Host.FindView("sp_ct_test_obiect_primary_current")?.IsShown ?? false);

            // Primary current 1 kA, picked in A.
            Assert.True(Host.Pick((Spinner)Host.FindView("sp_ct_test_obiect_primary_current"), 2));
            MainLoop.RunPending();

            // The number 1 stays and is now read as 1 A, so the test object holds 1.
            Assert.Equal(1, controller.TestTemplate.CTtest.TestObject.PrimaryCurrent);
            // The device back key leaves the screen.
            Host.Back();
            MainLoop.RunPending();
        }

        [Fact]
        public void TheCTTestObjectSavedAsAFileIsLoadedBack()
        {
            // The session's folders receive the saved file, so it cannot clash with files from
            // other tests.
            using (var session = new TestSetSession(false, SequencerTestTypes.CT))
            {
                Host.Launch(typeof(CTTestActivity));
                AppScreens.RunUntil(() => Host.FindView("sp_ct_test_obiect_class")?.IsShown ?? false);
                // Kssc and Rb (kept as the burden) are shown for the protection class TPX.
                Assert.True(Host.Pick((Spinner)Host.FindView("sp_ct_test_obiect_core_type"), 1));
                // Each pick is run before the next, so the class spinner already reflects the new
                // core type.
                MainLoop.RunPending();
                Assert.True(Host.Pick((Spinner)Host.FindView("sp_ct_test_obiect_class"), 4));
                MainLoop.RunPending();
                // Type ends with the Done key, and that is what commits the text into the test
                // object.
                TestSetSession.Type("edt_test_obiect_secondary_current", "5");
                TestSetSession.Type("edt_test_obiect_kssc", "20");
                TestSetSession.Type("edt_test_obiect_rb", "2");
                // The Rb field is stored as the test object's Burden.
                Assert.Equal(2, session.Controller.TestTemplate.CTtest.TestObject.Burden);
                Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "menuReportSaveAs")));
                MainLoop.RunPending();
                Assert.True(Host.TypeText((EditText)Host.FindView("edtPopupSaveFileName"), "ct_file1"));
                Assert.True(Host.Tap(Host.FindView("btnPopupSaveOk")));
                // The save dialog writes under the session's external storage folder with the CT
                // file extension.
                string file = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Files", "ct_file1" + Constants.CTFileExtention);
                Assert.True(File.Exists(file));

                // Different values are typed in, so only a real load can bring back 5, 20 and 2.
                TestSetSession.Type("edt_test_obiect_secondary_current", "1");
                TestSetSession.Type("edt_test_obiect_kssc", "3");
                TestSetSession.Type("edt_test_obiect_rb", "7");
                // The field is held before the load, so the wait reads the same view the screen
                // refills.
                var kssc = (EditText)Host.FindView("edt_test_obiect_kssc");
                TestSetSession.LoadFile("menuReportLoad", file, () => kssc.Text == "20");
                Assert.Equal(new[] { "5", "20", "2" }, new[] { ((EditText)Host.FindView("edt_test_obiect_secondary_current")).Text, kssc.Text, ((EditText)Host.FindView("edt_test_obiect_rb")).Text });
                // The file restores the test object as well as the fields.
                Assert.Equal(new[] { 5.0, 20.0, 2.0 }, new[] { session.Controller.TestTemplate.CTtest.TestObject.SecondaryCurrent, session.Controller.TestTemplate.CTtest.TestObject.Kssc, session.Controller.TestTemplate.CTtest.TestObject.Burden });
            }
        }

        [Fact]
        public void TheCTTestObjectOpensOnItsStoredCoreTypeAndClass()
        {
            AMProSequencerController controller = AppScreens.Start(SequencerTestTypes.CT);
            // Set before the launch, so the spinners have to open on the stored choices.
            controller.TestTemplate.CTtest.TestObject.CoreType = CoreTypes.Protection;
            controller.TestTemplate.CTtest.TestObject.TestSettingClass = TestSettingClasss.TPX;
            Host.Launch(typeof(CTTestActivity));
            AppScreens.RunUntil(() => Host.FindView("sp_ct_test_obiect_class")?.IsShown ?? false);
            // Lets any selection events from building the spinners run before the checks.
            MainLoop.RunPending();

            Assert.Equal("TPX", ((Spinner)Host.FindView("sp_ct_test_obiect_class")).SelectedItem.ToString());
            // Opening the screen must not overwrite the stored class with a spinner default.
            Assert.Equal(TestSettingClasss.TPX, controller.TestTemplate.CTtest.TestObject.TestSettingClass);
            Host.Back();
            MainLoop.RunPending();
        }
    }
}
