/*
 * Backs up and restores ReportSettings as XML, and collects HTML text in the HtmlData builder.
 */
using QuareLia;
using System;
using QuareLia.DataManager;
using QuareLia.Arithmetic;

namespace LorroVan.Master
{
    public partial class MasterController
    {
        public string FinalReportForExport { get; set; }
        public ReportSettings ReportSettings { get; set; }
        public bool ReportViewerIsPDF { get; set; }
        /// <summary>
        /// Stores ReportSettings.GetXml(false) so that RestoreReportSettingsBackUp can load it
        /// again later.
        /// </summary>
        public void BackUpReportSettings()
        {
            this.bak_roomReportSettings = this.ReportSettings.GetXml(false);
        }
        /// <summary>
        /// Loads whatever the last backup stored; BackUpReportSettings must have run first.
        /// </summary>
        public void RestoreReportSettingsBackUp()
        {
            this.ReportSettings.LoadXml(this.bak_roomReportSettings);
        }

        #region Html data
        /// <summary>
        /// Add Columns Data
        /// </summary>
        /// <param name="input">Data Input String</param>
        public void Add_Data_To_Array(string input)
        {
            if (!string.IsNullOrWhiteSpace(input))
            {
                this.HtmlData.Append(input);
            }
        }

        public System.Text.StringBuilder HtmlData { get; set; }

        #endregion

    }
}
