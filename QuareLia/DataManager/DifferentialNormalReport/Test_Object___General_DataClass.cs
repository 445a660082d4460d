/*
 * Pairs a nested Device_SettingsClass with a single bool, and forwards copying, XML output and
 * input, the checked state and warnings to the nested object. GetXml places the nested element
 * inside a <Device_Settings> wrapper. LoadXml passes that wrapper's first node down, so the nested
 * object parses and records its own problems. GetErrors merges both warning lists, own entries
 * first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    public class Test_Object___General_DataClass : IDisposable
    {
        // *******************
        public Test_Object___General_DataClass()
        // *******************
        {
            
            ErrorWarnings = new List<ErrorWarning>();
            // Created in the constructor so every member can use Device_Settings without checking
            // it for null.
            Device_Settings = new Device_SettingsClass();
            
        }

        public Test_Object___General_DataClass(Test_Object___General_DataClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // The copy gets its own Device_SettingsClass, so editing one object's device flags
            // leaves the other unchanged.
            Device_Settings = other.Device_Settings.Clone();
            Other_RIO_Functions = other.Other_RIO_Functions;
        }

        // *******************
		~Test_Object___General_DataClass()
        // *******************
		{
		}

		public string TagName
        {
            get { return "Test_Object___General_DataClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Device_SettingsClass Device_Settings { get; set; }
        public Boolean Other_RIO_Functions { get; set; }

        public Boolean _checked
        {
            // True if Other_RIO_Functions is set or any of the nested object's flags is set. For
            // example, only Device_Settings.Limits set gives true.
            get { return Device_Settings._checked || Other_RIO_Functions; }
        }

        // *******************
        public Test_Object___General_DataClass Clone()
        // *******************
        { 
            return new Test_Object___General_DataClass(this);
        }

        // *******************
        public XElement GetXml(Boolean forReport = false)
        // *******************
        {
            XElement xElement = new XElement(XName.Get(TagName));
            // The nested element sits one level down inside <Device_Settings>, matching what
            // LoadXml unwraps.
            xElement.Add(new XElement(XName.Get("Device_Settings"), Device_Settings.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Other_RIO_Functions"), Other_RIO_Functions));
            return xElement;
        }

        // *******************
        public void LoadXml(XElement xElement)
        // *******************
        {
            try
            {
                // Nothing is read unless the root is named TagName. Otherwise a single warning is
                // added here.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Existing values are not reset. A child that does not appear leaves the
                    // current value in place.
                    for (XElement childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            // An empty <Device_Settings> element passes null, which the nested
                            // object records as its own "Invalid element" warning.
                            case "Device_Settings": Device_Settings.LoadXml(childElement.FirstNode as XElement); break;
                            // Text other than "true" or "false" (in any letter case) throws, and
                            // the catch below handles it.
                            case "Other_RIO_Functions": Other_RIO_Functions = Boolean.Parse(childElement.Value); break;
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                                        TagName, xElement?.Name.LocalName ?? "",
                                                        (xElement == null ? "" : Utilities.GetPath(childElement, "/", false)),
                                                        ErrorWarningTypes.Warning)); break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element",
                                    TagName, xElement?.Name.LocalName ?? "",
                                    (xElement == null ? "" : Utilities.GetPath(xElement, "/", false)),
                                    ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // One warning for the root covers parse failures and non-element nodes at this
                // level, not inside Device_Settings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element",
                                    TagName, xElement?.Name.LocalName ?? "",
                                    (xElement == null ? "" : Utilities.GetPath(xElement, "/", false)),
                                    ErrorWarningTypes.Warning));
            }
        }

        // *******************
        public void ClearErrors()
        // *******************
        {
            ErrorWarnings.Clear();
            // Resets both levels, so a following GetErrors starts empty.
            Device_Settings.ClearErrors();
        }

        // *******************
        public List<ErrorWarning> GetErrors()
        // *******************
        {
            // For example, two own warnings and one from Device_Settings return three entries,
            // with the own warnings first.
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Device_Settings.GetErrors());
            return (errorWarnings);
        }

        // *******************
        public void Dispose()
        // *******************
        {
            try
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                    ErrorWarnings = null;
                }
                // After disposal Device_Settings is null, so _checked, GetXml, LoadXml,
                // ClearErrors and GetErrors can no longer be called.
                if (Device_Settings != null)
                {
                    Device_Settings.Dispose();
                    Device_Settings = null;
                }
            }
            catch
            {
            }
        }
    }
}
