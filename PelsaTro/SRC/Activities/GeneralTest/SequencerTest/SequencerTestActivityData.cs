/*
 * Holds the sequencer test's settings and shared state in public, mutable members, with default
 * values set when an instance is created.
 */
using Syncfusion.Pdf;
using System.Threading;

namespace PelsaTro.SRC.Activities.GeneralTest.SequencerTest
{
    public class SequencerTestActivityData
    {
        public bool isStartEndTest { get; set; }
        public int DelayTimeSignalView { get; set; } = 200;
        public double ResetTime { get; set; } = 0.5;
        public Thread signalViewFragmentThread;
        public string contactResistanceFragmentRbBin;
        public bool isExportReportPdf;
        /// <summary>
        /// Each instance creates its own new PdfDocument, before any export is requested.
        /// </summary>
        public PdfDocument docSetting = new PdfDocument();
        public string fileReportName = "";
    }
}
