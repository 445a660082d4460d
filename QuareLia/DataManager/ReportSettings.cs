/*
 * Keeps the report-form settings for one report type. Every constructor except the copy
 * constructor calls InitReportSettings, which creates a fresh ReportForm and the default
 * ReportForms list. GetXml writes only ReportForm, and LoadXml reads it back. LoadXml records
 * unexpected input as warnings in ErrorWarnings instead of throwing. GetErrors merges those
 * warnings with the ones from ReportForm. ResetToDefault and Dispose release the current forms,
 * and ResetToDefault then rebuilds the defaults.
 */
using QuareLia.Interfaces;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class ReportSettings : ICloneable, IXmlProvider, IErrorWarningProvider, IDisposable
    {
        public ReportAndSettingTypes Type { get; protected set; }
        public List<ReportDefenitionData> ReportForms { get; set; }
        public ReportDefenitionData ReportForm { get; set; }
        public virtual List<ErrorWarning> ErrorWarnings { get; set; }

        internal ReportSettings()
        {
            this.ErrorWarnings = new List<ErrorWarning>();

            this.InitReportSettings();
        }

        internal ReportSettings(ReportAndSettingTypes type)
        {
            this.Type = type;
            this.ErrorWarnings = new List<ErrorWarning>();

            this.InitReportSettings();
        }

        /// <summary>
        /// Clone uses this copy constructor. It copies each member from other and never calls
        /// InitReportSettings, so other's ReportForm and ReportTree_RootNode must not be null.
        /// </summary>
        internal ReportSettings(ReportSettings other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.ReportTree_RootNode = (TreeNode)other.ReportTree_RootNode.Clone();
            this.ReportForm = (ReportDefenitionData)other.ReportForm.Clone();
            this.ReportForms = Utilities.Clone(other.ReportForms);
            this.Type = other.Type;
        }

        ~ReportSettings()
        {
        }

        public virtual object Clone()
        {
            return new ReportSettings(this);
        }

        /// <summary>
        /// Only ReportForm is written, nested in a ReportForm element under a ReportSettings root;
        /// ReportForms and Type are not written.
        /// </summary>
        public virtual XElement GetXml(bool forReport = false)
        {
            XElement ele = new XElement(XName.Get("ReportSettings"));
            ele.Add(new XElement("ReportForm", this.ReportForm.GetXml(false)));
            return ele;
        }

        public virtual void LoadXml(XElement xElement)
        {
            string mainNode = "ReportSettings";

            try
            {
                // Accepts a ReportSettings or a ReportForms root. Any other name only adds a
                // warning and leaves the settings unchanged.
                if (xElement.Name.LocalName == mainNode || xElement.Name.LocalName == "ReportForms")
                {
                    // Walks the direct children by casting each node to XElement. A text or
                    // comment child makes the cast throw, and the catch turns that into an
                    // "Invalid element" warning; children read before it stay applied.
                    for (XElement ele = (XElement)xElement.FirstNode; ele != null; ele = (XElement)ele.NextNode)
                    {
                        switch (ele.Name.LocalName)
                        {
                            // This name is recognised, so it is skipped without an unknown-element
                            // warning.
                            case "SelectedReportForm":
                                {
                                    break;
                                }
                            case "ReportForm":
                                {
                                    // The form data comes from the first child of the ReportForm
                                    // element, which matches the nesting that GetXml writes.
                                    this.ReportForm = this.LoadReportForm(ele.FirstNode as XElement);
                                    break;
                                }
                            default:
                                {
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", mainNode, ele.Name.LocalName, Utilities.GetPath(ele), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }

                    // No child element fills ReportForms, so this makes sure the list exists after
                    // loading.
                    if (this.ReportForms == null)
                    {
                        this.InitReportForms();
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNode, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNode, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Disposes both forms and nulls them before InitReportSettings recreates them.
        /// ErrorWarnings is kept unchanged.
        /// </summary>
        public void ResetToDefault()
        {
            if (this.ReportForms != null)
            {
                Utilities.DisposeClear(this.ReportForms);
            }
            this.ReportForms = null;

            if (this.ReportForm != null)
            {
                this.ReportForm.Dispose();
            }
            this.ReportForm = null;

            //Reset Settigns Init Defaults
            this.InitReportSettings();
        }

        public virtual void ClearErrors()
        {
            this.ErrorWarnings.Clear();

            this.ReportForm.ClearErrors();
        }
        /// <summary>
        /// Returns a new list, so callers can change it without touching ErrorWarnings. This
        /// object's own warnings come first, then those from ReportForm.
        /// </summary>
        public virtual List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(this.ErrorWarnings);
            errors.AddRange(this.ReportForm.GetErrors());
            return errors;
        }

        /// <summary>
        /// ReportForm is created before AddNewReportForm is first called, and InitReportForms then
        /// builds ReportForms.
        /// </summary>
        protected void InitReportSettings()
        {
            this.ReportForm = new ReportDefenitionData();
            this.AddNewReportForm();

            this.InitReportForms();
        }

        /// <summary>
        /// Always replaces ReportForms with a new list, so afterwards it holds only what these two
        /// AddNewReportForm calls add.
        /// </summary>
        protected void InitReportForms()
        {
            this.ReportForms = new List<ReportDefenitionData>();
            this.AddNewReportForm("Short Form");
            this.AddNewReportForm("Long Form");
        }

        /// <summary>
        /// Disposes ReportForm, empties the tree's child nodes, and then nulls those fields and
        /// ErrorWarnings. Every exception is swallowed, so Dispose never throws to its caller.
        /// ReportForms is not touched here.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                if (this.ReportForm != null)
                {
                    this.ReportForm.Dispose();
                }
                this.ReportForm = null;

                if (this.ReportTree_RootNode != null)
                {
                    this.ReportTree_RootNode.Nodes.Clear();
                }
                this.ReportTree_RootNode = null;

                if (this.ErrorWarnings != null)
                {
                    this.ErrorWarnings.Clear();
                }
                this.ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
