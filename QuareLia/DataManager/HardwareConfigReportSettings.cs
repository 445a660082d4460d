/*
 * Sets up the hardware configuration part of a report on top of ReportSettings. Building from a
 * type takes the section tree from the inherited InitReportTree, which yields an empty root node;
 * Clone goes through the copy constructor, which adds nothing to the base copy. GetXml nests the
 * base settings' XML as the only child of a "HardwareConfigReportSettings" element, and LoadXml
 * hands that first child back to the base, so both must keep this one-level wrapper.
 */
using System;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Report settings of the hardware configuration part of a report. It has no sections of its own, so it
    /// keeps the plain report forms of the base settings; its files are written under the
    /// "HardwareConfigReportSettings" element.
    /// </summary>
    public class HardwareConfigReportSettings : ReportSettings, IDisposable
    {
        public HardwareConfigReportSettings(ReportAndSettingTypes type) : base(type)
        {
            ReportTree_RootNode = InitReportTree();
        }

        public HardwareConfigReportSettings(HardwareConfigReportSettings other) : base(other)
        {
        }

        public override string FileExtention
        {
            get { return Constants.HardwareConfigReportSettingsFileExtention; }
        }

        public override TargetDirectoryData DirectoryData
        {
            // Read from the global settings at each access, so a changed folder takes effect at
            // once.
            get { return Global.SWS.Settings.GeneralDirectoryData.HardwareConfigurationReportSettingsDirectory; }
        }

        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new HardwareConfigReportSettings(type);
        }

        public override object Clone()
        {
            return new HardwareConfigReportSettings(this);
        }

        public override XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("HardwareConfigReportSettings"));
            xElement.Add(base.GetXml(false));
            return xElement;
        }

        public override void LoadXml(XElement xElement)
        {
            string xName = "HardwareConfigReportSettings";
            try
            {
                if (xElement.Name.LocalName == xName)
                {
                    // The cast throws if the first node is text or a comment; the catch below then
                    // records a warning.
                    base.LoadXml((XElement)xElement.FirstNode);
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Also reached for a null xElement, whose name and path are then reported empty.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
