/*
 * Holds three on/off options for VCC reports: continuous page numbering, continuous heading
 * numbering and a table of contents, all true on a new instance. GetXml writes them as child
 * elements of a VCCReportSettings element, and LoadXml reads them back by child name, collecting
 * problems in ErrorWarnings instead of throwing. New gives a defaults instance, while Clone copies
 * the current values through the copy constructor. Dispose clears the warning list and sets it to
 * null.
 */
namespace QuareLia.DataManager
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    using Interfaces;

    using AMPro = QuareLia.Global;

    public class VCCReportSettings : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        #region constructors
        public VCCReportSettings()
        {
            // The list has to exist before LoadXml runs, because every warning path adds to it.
            ErrorWarnings = new List<ErrorWarning>();

            //Default Value
            ContinuousPageNumbering = true;
            ContinuousHeadingNumber = true;
            TableOfContents = true;
        }

        public VCCReportSettings(VCCReportSettings other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);

            //Clone
            this.ContinuousPageNumbering = other.ContinuousPageNumbering;
            this.ContinuousHeadingNumber = other.ContinuousHeadingNumber;
            this.TableOfContents = other.TableOfContents;
        }

        ~VCCReportSettings()
        {
        }
        #endregion constructors

        #region properties
        public string FileExtention
        {
            get { return Constants.VCCReportSettingsFileExtention; }
        }

        public TargetDirectoryData DirectoryData
        {
            get { return AMPro.SWS.Settings.GeneralDirectoryData.VCCReportSettingsDirectory; }
        }
        #endregion properties

        #region IErrorWarningProvider Members
        public List<ErrorWarning> ErrorWarnings
        {
            get;
            set;
        }
        #endregion IErrorWarningProvider Members

        #region properties
        public bool ContinuousPageNumbering { get; set; }
        public bool ContinuousHeadingNumber { get; set; }

        public bool TableOfContents { get; set; }
        #endregion properties

        #region methods
        /// <summary>
        /// Returns a defaults instance and does not copy the current values, unlike Clone.
        /// </summary>
        public VCCReportSettings New()
        {
            return new VCCReportSettings();
        }

        #region IXmlProvider and IXmlLoader Members
        public XElement GetXml(bool forReport = false)
        {
            XElement xElementReportSettings = new XElement(XName.Get("VCCReportSettings"));

            // XElement writes a bool as "true" or "false", which Boolean.Parse in LoadXml accepts.
            xElementReportSettings.Add(new XElement(XName.Get("ContinuousPageNumbering"), ContinuousPageNumbering));
            xElementReportSettings.Add(new XElement(XName.Get("ContinuousHeadingNumber"), ContinuousHeadingNumber));
            xElementReportSettings.Add(new XElement(XName.Get("TableOfContents"), TableOfContents));

            return xElementReportSettings;
        }

        /// <summary>
        /// Children are matched by name in any order. A missing child keeps the current value, so
        /// loading into a new instance leaves that option true. An unknown child adds a warning,
        /// and the loop moves on to the next child.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string className = "VCCReportSettings";
            try
            {
                if (xElement.Name.LocalName == className)
                {
                    // Each node is cast to XElement, so a text or comment child throws. The catch
                    // then records one warning and stops, keeping the options already read.
                    for (XElement xeChild = (XElement)xElement.FirstNode; xeChild != null; xeChild = (XElement)xeChild.NextNode)
                    {
                        switch (xeChild.Name.LocalName)
                        {
                            case "ContinuousPageNumbering":
                                // Boolean.Parse accepts "True" or "false" in any letter case, with
                                // surrounding whitespace. Anything else, such as "1", throws
                                // FormatException, which ends the load through the catch.
                                ContinuousPageNumbering = Boolean.Parse(xeChild.Value);
                                break;

                            case "ContinuousHeadingNumber":
                                ContinuousHeadingNumber = Boolean.Parse(xeChild.Value);
                                break;

                            case "TableOfContents":
                                TableOfContents = Boolean.Parse(xeChild.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", className, xeChild.Name.LocalName, Utilities.GetPath(xeChild, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", className, (xElement != null ? xElement.Name.LocalName : ""), (xElement != null ? Utilities.GetPath(xElement, "/") : ""), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", className, (xElement != null ? xElement.Name.LocalName : ""), (xElement != null ? Utilities.GetPath(xElement, "/") : ""), ErrorWarningTypes.Warning));
            }
        }

        public object Clone()
        {
            return new VCCReportSettings(this);
        }

        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
        }

        /// <summary>
        /// Returns a copy, so callers can change it without touching ErrorWarnings. After Dispose
        /// the list is null, and the List constructor throws ArgumentNullException.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion IXmlProvider and IXmlLoader Members

        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                // ClearErrors copes with the null left here through its ?. operator.
                this.ErrorWarnings = null;
            }
            catch { }
        }
        #endregion methods
    }
}
