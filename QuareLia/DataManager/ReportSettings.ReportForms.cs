using System.Windows.Forms;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Report settings: the section tree and the report forms of one test type. The derived
    /// classes (Distance, Overcurrent, Sequencer ...) build their own tree and forms.
    /// </summary>
    public partial class ReportSettings
    {
        /// <summary>
        /// Root of the report section tree (one node per report section)
        /// </summary>
        public TreeNode ReportTree_RootNode { get; set; }

        /// <summary>
        /// Extension of the report settings file
        /// </summary>
        public virtual string FileExtention
        {
            get { return Constants.ReportSettingsFileExtention; }
        }

        /// <summary>
        /// Directory of the report settings files of this type; the base settings have none.
        /// </summary>
        public virtual TargetDirectoryData DirectoryData
        {
            get { return null; }
        }

        /// <summary>
        /// Builds the report section tree; the base settings have only an empty root.
        /// </summary>
        protected virtual TreeNode InitReportTree()
        {
            return new TreeNode();
        }

        /// <summary>
        /// New settings of the same type with default forms
        /// </summary>
        public virtual ReportSettings New(ReportAndSettingTypes type)
        {
            return new ReportSettings(type);
        }

        /// <summary>
        /// Reads one report form from its XML element
        /// </summary>
        public virtual ReportDefenitionData LoadReportForm(XElement element)
        {
            ReportDefenitionData reportForm = new ReportDefenitionData();
            reportForm.LoadXml(element);
            return reportForm;
        }

        /// <summary>
        /// Creates the selected ReportForm with its default sections
        /// </summary>
        protected virtual void AddNewReportForm()
        {
            this.ReportForm = new ReportDefenitionData();
            this.InitializeReportForm(this.ReportForm);
        }

        /// <summary>
        /// Adds a stock form to ReportForms; "Short Form" and "Long Form" get their sections.
        /// </summary>
        protected virtual void AddNewReportForm(string title)
        {
            ReportDefenitionData reportForm = new ReportDefenitionData(title);
            this.ReportForms.Add(reportForm);

            switch (title)
            {
                case "Short Form": this.InitializeShortReportForm(reportForm); break;
                case "Long Form": this.InitializeLongReportForm(reportForm); break;
                default: break;
            }
        }

        /// <summary>
        /// Selects the default sections of a form; the base form has no sections.
        /// </summary>
        protected virtual void InitializeReportForm(ReportDefenitionData reportForm)
        {
        }

        protected virtual void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
        }

        protected virtual void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
        }
    }
}
