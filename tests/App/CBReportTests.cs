using System.IO;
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
                TestSetSession.Open("btnCBTest", "btnAddToReport");

                Assert.True(Host.Tap(Host.FindView("btnAddToReport")));
                MainLoop.RunPending();
                Assert.True(Host.SelectMenuItem(ResourceTable.IdOf("id", "saveReport")));
                MainLoop.RunPending();
                Assert.True(Host.TypeText((EditText)Host.FindView("edtPopExportFileName"), "breaker"));
                Assert.True(Host.Tap(Host.FindView("btnOkPopExport")));
                string pdf = Path.Combine(Host.ExternalStorageDirectory, "Elvotec Reports", "breaker.pdf");
                AppScreens.RunUntil(() => File.Exists(pdf) && Host.ShowingDialogs.Count == 0);

                Assert.True(File.Exists(pdf));
                string file = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf));
                Assert.StartsWith("%PDF-", file);
                Assert.Contains("/Type/Pages/Count 1", file); // the test object's page
            }
        }
    }
}
