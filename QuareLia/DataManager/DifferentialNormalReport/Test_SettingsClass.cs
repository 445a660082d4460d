/*
 * Carries six bool selections and saves or restores them as one XML element, reporting bad input
 * through ErrorWarnings instead of exceptions. GetXml and LoadXml use the same element names, so
 * output from one reads back through the other. _checked shows whether anything is selected.
 * GetErrors exposes a copy of the warnings, while ClearErrors and Dispose empty the list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    public class Test_SettingsClass : IDisposable
    {
        // *******************
        public Test_SettingsClass()
        // *******************
        {
			// The list starts empty. LoadXml only ever appends to it.
			ErrorWarnings = new List<ErrorWarning>();
		}

        public Test_SettingsClass(Test_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // Copies the six flags by value. The warning list comes from Utilities.Clone rather
            // than from direct assignment.
            Fault_Inception = other.Fault_Inception;
            Times = other.Times;
            Other = other.Other;
            Search_Settings = other.Search_Settings;
            Auxiliary_Binary_Outputs = other.Auxiliary_Binary_Outputs;
            Trigger_Details = other.Trigger_Details;
        }

        // *******************
        ~Test_SettingsClass()
        // *******************
        {
		}

		public string TagName
        {
            // Root element name that LoadXml insists on before reading children.
            get { return "Test_SettingsClass"; }
        }

		public List<ErrorWarning> ErrorWarnings { get; set; }

        public Boolean Fault_Inception { get; set; }
        public Boolean Times { get; set; }
        public Boolean Other { get; set; }
        public Boolean Search_Settings { get; set; }
        public Boolean Auxiliary_Binary_Outputs { get; set; }
        public Boolean Trigger_Details { get; set; }

        public Boolean _checked
        {
            // An OR of all six flags. For example, only Trigger_Details set gives true, and none
            // set gives false.
            get { return Fault_Inception || Times || Other || Search_Settings || Auxiliary_Binary_Outputs || Trigger_Details; }
        }

        // *******************
        public Test_SettingsClass Clone()
        // *******************
        { 
            return new Test_SettingsClass(this);
        }

        // *******************
        public XElement GetXml(Boolean forReport = false)
        // *******************
        {
            // The bools are written as lowercase text, which Boolean.Parse in LoadXml accepts.
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Fault_Inception"), Fault_Inception));
            xElement.Add(new XElement(XName.Get("Times"), Times));
            xElement.Add(new XElement(XName.Get("Other"), Other));
            xElement.Add(new XElement(XName.Get("Search_Settings"), Search_Settings));
            xElement.Add(new XElement(XName.Get("Auxiliary_Binary_Outputs"), Auxiliary_Binary_Outputs));
            xElement.Add(new XElement(XName.Get("Trigger_Details"), Trigger_Details));
            return xElement;
        }

        // *******************
        public void LoadXml(XElement xElement)
        // *******************
        {
            try
            {
                // A null root, or a root with a different name, produces one "Invalid element"
                // warning and no flag changes.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Children are matched by name, not position. A repeated name keeps the last
                    // value, and missing names keep earlier values.
                    for (XElement childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            // Any text other than "true" or "false" (ignoring letter case) throws
                            // here, which abandons the rest of the loop.
                            case "Fault_Inception": Fault_Inception = Boolean.Parse(childElement.Value); break;
                            case "Times": Times = Boolean.Parse(childElement.Value); break;
                            case "Other": Other = Boolean.Parse(childElement.Value); break;
                            case "Search_Settings": Search_Settings = Boolean.Parse(childElement.Value); break;
                            case "Auxiliary_Binary_Outputs": Auxiliary_Binary_Outputs = Boolean.Parse(childElement.Value); break;
                            case "Trigger_Details": Trigger_Details = Boolean.Parse(childElement.Value); break;
                            // Logs the stray child with its own path and carries on, so several
                            // unknown children each add one entry.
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
                // Reached after a parse failure or a non-element node. Flags set earlier in the
                // loop remain set.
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
        }

        // *******************
        public List<ErrorWarning> GetErrors()
        // *******************
        {
            // A new list of the same entries, so the caller can change it freely without affecting
            // ErrorWarnings.
            return (new List<ErrorWarning>(ErrorWarnings));
        }

        // *******************
        public void Dispose()
        // *******************
        {
			// Leaves ErrorWarnings null, so ClearErrors and GetErrors must not follow. A repeated
			// call returns quietly.
			try
			{
				if (ErrorWarnings != null)
				{
					ErrorWarnings.Clear();
					ErrorWarnings = null;
				}
			}
			catch
			{
			}
		}
	}
}
