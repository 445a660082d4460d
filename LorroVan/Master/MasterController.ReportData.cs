/*
 * Holds the report data for the controller, and InitReport gives it fresh XRio block and
 * vector-table lists and turns off PDF viewing.
 */
using QuareLia;
using QuareLia.DataManager;
using System.Collections.Generic;

namespace LorroVan.Master
{
    public partial class MasterController
    {
        /// <summary>
        /// Rows of string cells; Dispose clears this list and sets it to null.
        /// </summary>
        public List<List<string>> RA_inputData { get; set; }
        public string ListOfRA_dataHTML_String { get; set; }
        public int Counter_ListOfRA_dataHTML { get; set; }
        public List<XRio_Block_Report> XRioBlockReportItems { get; set; }
        public int FinalKneePoint { get; set; }
        public int After50PercentFinalKneePoint { get; set; }
        public List<string> VectorViewTableForReport { get; set; }

        /// <summary>
        /// Initial Data
        /// </summary>
        /// <param name="byTemplate">if Template Open</param>
        public virtual void InitReport(bool byTemplate)
        {
            this.XRioBlockReportItems = new List<XRio_Block_Report>();
            this.VectorViewTableForReport = new List<string>();
            this.ReportViewerIsPDF = false;
        }
    }
}
