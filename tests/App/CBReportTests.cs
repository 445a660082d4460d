using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.StandIn;
using Android.Widget;
using QuareLia;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The circuit-breaker test screen (start page: CB test): the test object added to the report and
    /// exported from the menu is a PDF in the phone's "Elvotec Reports" folder.
    /// </summary>
    [Collection("App screens")]
    public class CBReportTests
    {
        [Fact]
        public void TheTestObjectAddedToTheReportIsExportedAsAPdf()
        {
            using (new TestSetSession(false, SequencerTestTypes.CB))
            {
                AddToTheReportAndExportIt("breaker");
                string pdf = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports", "breaker.pdf");
                AppScreens.RunUntil(() => File.Exists(pdf) && Host.ShowingDialogs.Count == 0);

                Assert.True(File.Exists(pdf));
                string file = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf));
                Assert.StartsWith("%PDF-", file);
                Assert.Contains("/Type/Pages/Count 1", file); // the test object's page
            }
        }

        // A file named as the reports folder stands where the folder should be: the report cannot be written.
        [Fact]
        public void AReportThatCannotBeWrittenIsToldAndNotOpened()
        {
            using (new TestSetSession(false, SequencerTestTypes.CB))
            {
                Directory.CreateDirectory(Host.ExternalStorageDirectory);
                File.WriteAllText(Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports"), "");
                var opened = new List<Android.Content.Intent>();
                Host.ExternalIntentStarted += opened.Add;
                try
                {
                    AddToTheReportAndExportIt("breaker");
                    AppScreens.RunUntil(() => Alerts().Any(t => t.Contains("saved")));

                    Assert.Contains("The report could not be saved", Alerts());
                    Assert.Empty(opened);
                }
                finally
                {
                    Host.ExternalIntentStarted -= opened.Add;
                }
            }
        }

        // The Time Test's own saves to a folder that is a file: the user is told they failed.
        [Fact]
        public void ATimeTestReportThatCannotBeWrittenIsTold()
        {
            using (new TestSetSession(false, SequencerTestTypes.CB))
            {
                Directory.CreateDirectory(Host.ExternalStorageDirectory);
                string reports = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports");
                File.WriteAllText(reports, "");
                TestSetSession.Open("btnCBTest", "btnAddToReport");
                var fragment = PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.timeTestFragment;
                fragment.Save(Path.Combine(reports, "timing.pdf"), "application/pdf", new MemoryStream(new byte[] { 1 })).Wait();
                MainLoop.RunPending();
                Assert.Contains("The report could not be saved", Alerts());
                AppScreens.RunUntil(() => Alerts().Count == 0);
                fragment.SaveFileCBTest("timing.pdf", new MemoryStream(new byte[] { 1 })).Wait();
                MainLoop.RunPending();
                Assert.Contains("The report could not be saved", Alerts());
            }
        }

        // The contact-resistance section with the three signal graphs ticked (as they start): its
        // graph page has all three, after the wiring picture of its first page (an image and its mask).
        [Fact]
        public void TheContactResistanceSectionHasAllThreeTickedGraphs()
        {
            using (new TestSetSession(false, SequencerTestTypes.CB))
            {
                TestSetSession.Open("btnCBTest", "btnAddToReport");
                TestSetSession.Tab("Contact Resistance");
                Button add = (Button)Host.FindView("btnCB_contactRes_AddToReport");
                Assert.True(Host.Tap(add));
                AppScreens.RunUntil(() => add.IsShown);
                Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveReport")));
                MainLoop.RunPending();
                Assert.True(Host.TypeText((EditText)Host.FindView("edtPopExportFileName"), "contact"));
                Assert.True(Host.Tap(Host.FindView("btnOkPopExport")));
                string pdf = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports", "contact.pdf");
                AppScreens.RunUntil(() => File.Exists(pdf) && Host.ShowingDialogs.Count == 0);

                Assert.Equal(2 + 3, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(pdf), "/Subtype ?/Image").Count);
            }
        }

        /// <summary>Opens the CB test, adds the test object to the report and exports it from the menu under the name.</summary>
        private static void AddToTheReportAndExportIt(string name)
        {
            TestSetSession.Open("btnCBTest", "btnAddToReport");
            Assert.True(Host.Tap(Host.FindView("btnAddToReport")));
            MainLoop.RunPending();
            Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveReport")));
            MainLoop.RunPending();
            Assert.True(Host.TypeText((EditText)Host.FindView("edtPopExportFileName"), name));
            Assert.True(Host.Tap(Host.FindView("btnOkPopExport")));
        }

        /// <summary>The texts of the alert banners shown on the screen.</summary>
        private static List<string> Alerts()
            => Host.VisibleViews(Host.TopView).Where(v => v.GetType().Name == "Alert")
                .SelectMany(a => Host.VisibleViews(a).OfType<TextView>().Select(t => t.Text)).ToList();
    }
}
