/*
 * Holds six on/off selections for a test-settings section and converts them to and from XML.
 * GetXml writes one element per flag under a root named by TagName. LoadXml reads those elements
 * back by name, so their order does not matter, and records unknown, misnamed or unparsable input
 * as warnings rather than throwing. _checked summarises the flags, Clone builds an independent
 * copy through the copy constructor, and Dispose clears and drops the warning list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
    public class Test_SettingsClass : IDisposable
    {
        public Test_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the six flags by value and takes the warning list from Utilities.Clone. A null
        /// other throws NullReferenceException.
        /// </summary>
        public Test_SettingsClass(Test_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Fault_Inception = other.Fault_Inception;
            Times = other.Times;
            Other = other.Other;
            Search_Settings = other.Search_Settings;
            Auxiliary_Binary_Outputs = other.Auxiliary_Binary_Outputs;
            Trigger_Details = other.Trigger_Details;
        }

        ~Test_SettingsClass()
        {
        }

        /// <summary>
        /// Name given to the root element by GetXml and demanded by LoadXml; changing it stops
        /// earlier XML from loading.
        /// </summary>
        public string TagName
        {
            get
            {
                return "Test_SettingsClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Fault_Inception { get; set; }
        public bool Times { get; set; }
        public bool Other { get; set; }
        public bool Search_Settings { get; set; }
        public bool Auxiliary_Binary_Outputs { get; set; }
        public bool Trigger_Details { get; set; }

        /// <summary>
        /// True if any of the six flags is set. For example, only Trigger_Details true gives true,
        /// and all false gives false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Fault_Inception || Times || Other || Search_Settings || Auxiliary_Binary_Outputs || Trigger_Details;
            }
        }

        public Test_SettingsClass Clone()
        {
            return new Test_SettingsClass(this);
        }

        /// <summary>
        /// Each bool is written as "true" or "false", which bool.Parse accepts case-insensitively
        /// when LoadXml reads it back.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Fault_Inception"), Fault_Inception));
            xElement.Add(new XElement(XName.Get("Times"), Times));
            xElement.Add(new XElement(XName.Get("Other"), Other));
            xElement.Add(new XElement(XName.Get("Search_Settings"), Search_Settings));
            xElement.Add(new XElement(XName.Get("Auxiliary_Binary_Outputs"), Auxiliary_Binary_Outputs));
            xElement.Add(new XElement(XName.Get("Trigger_Details"), Trigger_Details));
            return xElement;
        }

        /// <summary>
        /// A null or wrongly named element adds one "Invalid element" warning, with empty name and
        /// path for null, and changes nothing. Flags whose element is missing keep their current
        /// value, and a repeated element overwrites the earlier value.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // Children are cast to XElement, so a text or comment node among them throws,
                    // which the catch below records.
                    for (XElement value = (XElement)xElement.FirstNode; value != null; value = (XElement)value.NextNode)
                    {
                        switch (value.Name.LocalName)
                        {
                            case "Fault_Inception":
                                Fault_Inception = bool.Parse(value.Value);
                                // continue bypasses the warning after the switch, so only
                                // unmatched names produce it.
                                continue;
                            case "Times":
                                Times = bool.Parse(value.Value);
                                continue;
                            case "Other":
                                Other = bool.Parse(value.Value);
                                continue;
                            case "Search_Settings":
                                Search_Settings = bool.Parse(value.Value);
                                continue;
                            case "Auxiliary_Binary_Outputs":
                                Auxiliary_Binary_Outputs = bool.Parse(value.Value);
                                continue;
                            case "Trigger_Details":
                                Trigger_Details = bool.Parse(value.Value);
                                continue;
                        }
                        // Example: a child named Delay adds one "Unknown element" warning with
                        // Delay's path and this element's name, and reading continues with the
                        // next child.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(value), ErrorWarningTypes.Warning));
                    }
                    return;
                }
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                // A value such as "on" makes bool.Parse throw and ends reading here. Flags set
                // before it stay set, and later children are not read.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list so the caller can change it without altering ErrorWarnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Empties and nulls the warning list and swallows any exception. ClearErrors, GetErrors
        /// and LoadXml use the list without a null check, so they belong before this call.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
