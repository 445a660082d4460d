/*
 * Holds the settings passed with a Vcc switch: a PID string, window and export flags, a folder and
 * a display name, three inherit flags each paired with an external path, and an index with a
 * heading-numbering flag. GetXml writes one child per property under a VccArgumentSwitch root,
 * ToString gives that XML as text, and the string constructor parses it back through LoadXml,
 * gathering problems as warnings instead of throwing. Argument reads DisplayName and HiddenWindow
 * from it when a file is opened from Vcc.
 */
using QuareLia.DataManager;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.Extra
{
    public class VccArgumentSwitch : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        /// <summary>
        /// Only the warning list is created; strings start null, flags false and Index 0 until set
        /// or loaded.
        /// </summary>
        public VccArgumentSwitch()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Malformed text makes XElement.Parse throw here, before LoadXml can turn it into a
        /// warning.
        /// </summary>
        public VccArgumentSwitch(string vccSwitch) : this()
        {
            ErrorWarnings.Clear();
            LoadXml(XElement.Parse(vccSwitch));
        }

        public string PID { get; set; }
        public bool HiddenWindow { get; set; }
        public bool ExportReport { get; set; }
        public string AutoSaveFolder { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Each Inherit flag is written next to its matching external path, but the two are stored
        /// and loaded independently.
        /// </summary>
        public bool InheritXRio { get; set; }
        public bool InheritHardwareConfig { get; set; }
        public bool InheritReportSettings { get; set; }

        public string ExternalXRioPath { get; set; }
        public string ExternalHardwareConfigPath { get; set; }
        public string ExternalReportSettingsPath { get; set; }

        /// <summary>
        /// Written and read as an integer; a non-numeric value stops loading in LoadXml's catch.
        /// </summary>
        public int Index { get; set; }
        public bool ContinuousHeadingNumber { get; set; }

        /// <summary>
        /// Warnings gathered by LoadXml; Dispose sets it to null, after which ClearErrors and
        /// GetErrors throw.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }

        public List<ErrorWarning> GetErrors()
        {
            // Copy of the list, so changes by callers leave the stored warnings as they are.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// A null string property becomes an empty element, which LoadXml reads back as an empty
        /// string rather than null; booleans are written as 'true' or 'false' for bool.Parse.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("VccArgumentSwitch"));

            result.Add(new XElement(XName.Get("PID"), PID));
            result.Add(new XElement(XName.Get("HiddenWindow"), HiddenWindow));
            result.Add(new XElement(XName.Get("ExportReport"), ExportReport));
            result.Add(new XElement(XName.Get("AutoSaveFolder"), AutoSaveFolder));
            result.Add(new XElement(XName.Get("DisplayName"), DisplayName));

            result.Add(new XElement(XName.Get("InheritXRio"), InheritXRio));
            result.Add(new XElement(XName.Get("ExternalXRioPath"), ExternalXRioPath));

            result.Add(new XElement(XName.Get("InheritHardwareConfig"), InheritHardwareConfig));
            result.Add(new XElement(XName.Get("ExternalHardwareConfigPath"), ExternalHardwareConfigPath));

            result.Add(new XElement(XName.Get("InheritReportSettings"), InheritReportSettings));
            result.Add(new XElement(XName.Get("ExternalReportSettingsPath"), ExternalReportSettingsPath));

            result.Add(new XElement(XName.Get("Index"), Index));
            result.Add(new XElement(XName.Get("ContinuousHeadingNumber"), ContinuousHeadingNumber));

            return result;
        }

        /// <summary>
        /// Accepts only an element named VccArgumentSwitch; children may come in any order, and
        /// missing ones leave their properties unchanged.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string typeName = "VccArgumentSwitch";
            try
            {
                if (xElement.Name.LocalName== typeName)
                {
                    // Attributes are not part of the format, so each one is reported as an
                    // 'Unknown attribute' warning.
                    for (XAttribute element = xElement.FirstAttribute; element != null; element = element.NextAttribute)
                    {
                        switch (element.Name.LocalName)
                        {
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown attribute"
                                                    , typeName
                                                    , xElement.Name.LocalName
                                                    , Utilities.GetPath(xElement)
                                                    , ErrorWarningTypes.Warning));
                                break;
                        }
                    }


                    // Children are cast to XElement one by one; a non-element node, a bad boolean
                    // or a non-numeric Index throws to the catch, keeping what was read before and
                    // skipping the rest.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "PID": PID = element.Value; break;
                            case "HiddenWindow": HiddenWindow = bool.Parse(element.Value); break;
                            case "ExportReport": ExportReport = bool.Parse(element.Value); break;
                            case "AutoSaveFolder": AutoSaveFolder = element.Value; break;
                            case "DisplayName": DisplayName = element.Value; break;

                            case "InheritXRio": InheritXRio = bool.Parse(element.Value); break;
                            case "ExternalXRioPath": ExternalXRioPath = element.Value; break;

                            case "InheritHardwareConfig": InheritHardwareConfig = bool.Parse(element.Value); break;
                            case "ExternalHardwareConfigPath": ExternalHardwareConfigPath = element.Value; break;

                            case "InheritReportSettings": InheritReportSettings = bool.Parse(element.Value); break;
                            case "ExternalReportSettingsPath": ExternalReportSettingsPath = element.Value; break;

                            // Example: '<Index>3</Index>' sets Index to 3, while
                            // '<Index>x</Index>' throws and adds one 'Invalid element' warning.
                            case "Index": Index = int.Parse(element.Value); break;
                            case "ContinuousHeadingNumber": ContinuousHeadingNumber = bool.Parse(element.Value); break;
                            // An unknown child is reported with its own name and path and then
                            // skipped.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element"
                                                                , typeName
                                                                , element.Name.LocalName
                                                                , Utilities.GetPath(element)
                                                                , ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element"
                                                                        , typeName
                                                                        , xElement.Name.LocalName
                                                                        , Utilities.GetPath(xElement)
                                                                        , ErrorWarningTypes.Warning));
                }

            }
            catch (Exception)
            {
                // Every exception while reading becomes this single warning instead of reaching
                // the caller.
                ErrorWarnings.Add(new ErrorWarning("Invalid element"
                                                                    , typeName
                                                                    , xElement.Name.LocalName
                                                                    , Utilities.GetPath(xElement)
                                                                    , ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// This text is what Argument.Generate writes after the Vcc switch and what the string
        /// constructor parses.
        /// </summary>
        public override string ToString()
        {
            return GetXml().ToString();
        }
    }
}
