/*
 * Combines the Device_Settings section with a single Other_RIO_Functions flag and handles their
 * XML, copying, warnings and disposal together. GetXml nests the Device_SettingsClass element
 * inside a Device_Settings wrapper and writes the flag directly. LoadXml unwraps the first node of
 * that wrapper for Device_SettingsClass.LoadXml and parses the flag itself. Warnings found by the
 * child stay in the child's list and reach callers only through the combined GetErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Test_Object___General_DataClass : IDisposable
    {
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Device_SettingsClass Device_Settings { get; set; }
        public bool Other_RIO_Functions { get; set; }
        /// <summary>
        /// True if any device setting or Other_RIO_Functions is set; assigning pushes the value to
        /// all seven device flags and to Other_RIO_Functions. Requires Device_Settings to be
        /// non-null.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Device_Settings._checked || Other_RIO_Functions;
            }
            internal set
            {
                Device_Settings._checked = Other_RIO_Functions = value;
            }
        }

        public string TagName
        {
            get
            {
                return "Test_Object___General_DataClass";
            }
        }

        public Test_Object___General_DataClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Device_Settings = new Device_SettingsClass();
        }

        /// <summary>
        /// Device_Settings is copied through its Clone, so the copy and the source don't share the
        /// nested object.
        /// </summary>
        public Test_Object___General_DataClass(Test_Object___General_DataClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Device_Settings = other.Device_Settings.Clone();
            Other_RIO_Functions = other.Other_RIO_Functions;
        }

        ~Test_Object___General_DataClass()
        {
        }

        public Test_Object___General_DataClass Clone()
        {
            return new Test_Object___General_DataClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement thisXml = new XElement(XName.Get(TagName));

            // Produces Device_Settings containing a Device_SettingsClass element, which is the
            // shape LoadXml expects.
            thisXml.Add(new XElement(XName.Get("Device_Settings"), Device_Settings.GetXml(forReport)));
            thisXml.Add(new XElement(XName.Get("Other_RIO_Functions"), Other_RIO_Functions));

            return thisXml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // Children may appear in any order, and missing ones keep their current
                    // values.
                    for (XElement tempXml = (XElement)xElement.FirstNode; tempXml != null; tempXml = (XElement)tempXml.NextNode)
                    {
                        switch (tempXml.Name.LocalName)
                        {
                            case "Device_Settings":
                                // Only the wrapper's first node is passed on; if it is text or
                                // absent, the child receives null and records Invalid element in
                                // its own list.
                                Device_Settings.LoadXml(tempXml.FirstNode as XElement);
                                break;
                            case "Other_RIO_Functions":
                                // A parse failure here is caught below and ends the walk, even
                                // though Device_Settings may already have been loaded.
                                Other_RIO_Functions = bool.Parse(tempXml.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(tempXml), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Device_Settings.ClearErrors();
        }

        public List<ErrorWarning> GetErrors()
        {
            // This object's warnings come first, then the device settings' warnings.
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            result.AddRange(Device_Settings.GetErrors());
            return result;
        }

        public void Dispose()
        {
            try
            {
                // Disposes the child before dropping it; a second Dispose finds nulls and does
                // nothing.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Device_Settings?.Dispose();
                Device_Settings = null;
            }
            catch
            {
            }
        }
    }
}
