/*
 * Sets up the pause part of a report on top of ReportSettings, adding no sections of its own. A
 * new instance gets its section tree from the inherited InitReportTree, an empty root node, while
 * Clone uses the copy constructor, which sets nothing beyond the base copy. GetXml nests the base
 * XML as the sole child of a "PauseReportSettings" element, and LoadXml unwraps it by passing that
 * first child on.
 */
using System;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Report settings of the pause part of a report. It has no sections of its own, so it
    /// keeps the plain report forms of the base settings; its files are written under the
    /// "PauseReportSettings" element.
    /// </summary>
    public class PauseReportSettings : ReportSettings, IDisposable
    {
        public PauseReportSettings(ReportAndSettingTypes type) : base(type)
        {
            ReportTree_RootNode = InitReportTree();
        }

        public PauseReportSettings(PauseReportSettings other) : base(other)
        {
        }

        public override string FileExtention
        {
            get { return Constants.PauseReportSettingsFileExtention; }
        }

        public override TargetDirectoryData DirectoryData
        {
            // Looked up in the global settings each time it is read.
            get { return Global.SWS.Settings.GeneralDirectoryData.PauseReportSettingsDirectory; }
        }

        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new PauseReportSettings(type);
        }

        public override object Clone()
        {
            return new PauseReportSettings(this);
        }

        public override XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("PauseReportSettings"));
            xElement.Add(base.GetXml(false));
            return xElement;
        }

        public override void LoadXml(XElement xElement)
        {
            string xName = "PauseReportSettings";
            try
            {
                if (xElement.Name.LocalName == xName)
                {
                    // FirstNode is cast, not tested: a leading text or comment node throws, and
                    // the catch records it as an invalid element.
                    base.LoadXml((XElement)xElement.FirstNode);
                }
                else
                {
                    // Nothing is loaded for a wrong root; the current settings stay.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
