/*
 * Holds three on/off flags and converts them to and from a small XML element, recording load
 * problems as warnings instead of throwing. GetXml writes one child element per flag under a root
 * named by TagName, and LoadXml reads that same shape back. The ErrorWarnings list is shared
 * state: LoadXml appends to it, ClearErrors and Dispose empty it, and GetErrors hands out a copy.
 * _checked summarises whether any flag is on.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    public class CharacteristicClass : IDisposable
    {
        // *******************
        public CharacteristicClass()
        // *******************
        {
            
            ErrorWarnings = new List<ErrorWarning>();
            
        }

        public CharacteristicClass(CharacteristicClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // The flags are bools, so the copy's flags can change without affecting the source
            // object.
            LE = other.LE;
            LL = other.LL;
            All = other.All;
        }

        // *******************
		~CharacteristicClass()
        // *******************
		{
		}

		/// <summary>
		/// This is the root element name that GetXml writes and the only root name that LoadXml
		/// accepts.
		/// </summary>
		public string TagName
        {
            get { return "CharacteristicClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Boolean LE { get; set; }
        public Boolean LL { get; set; }
        public Boolean All { get; set; }

        public Boolean _checked
        {
            // True when at least one flag is set. For example, LE=false, LL=true and All=false
            // gives true, and all three false gives false.
            get { return LE || LL || All; }
        }

        // *******************
        public CharacteristicClass Clone()
        // *******************
        { 
            return new CharacteristicClass(this);
        }

        // *******************
        public XElement GetXml(Boolean forReport = false)
        // *******************
        {
            // LINQ to XML writes each bool as lowercase text, for example <LE>true</LE>. forReport
            // has no effect on the output here.
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("LE"), LE));
            xElement.Add(new XElement(XName.Get("LL"), LL));
            xElement.Add(new XElement(XName.Get("All"), All));
            return xElement;
        }

        // *******************
        public void LoadXml(XElement xElement)
        // *******************
        {
            try
            {
                // A null argument, or a root with any other name, skips parsing and goes to the
                // else branch with one warning. No flag changes in that case.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Children can appear in any order, and a repeated child overwrites the
                    // earlier value. A flag with no matching child keeps its value from before the
                    // call. The cast throws on a text or comment node, which ends the loop in the
                    // catch.
                    for (XElement childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            // Boolean.Parse accepts "true" or "false" in any letter case, so
                            // GetXml output reads back. Any other text throws, and flags parsed
                            // before that point stay set.
                            case "LE": LE = Boolean.Parse(childElement.Value); break;
                            case "LL": LL = Boolean.Parse(childElement.Value); break;
                            case "All": All = Boolean.Parse(childElement.Value); break;
                            // An unrecognised child is reported with its own path, and the loop
                            // moves on to the next sibling.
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
                // A single warning covers any exception from the loop. It names the root element,
                // not the child that failed.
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
            // Returns a new list holding the same entries, so callers can add or remove items
            // without changing ErrorWarnings.
            return (new List<ErrorWarning>(ErrorWarnings));
        }

        // *******************
        public void Dispose()
        // *******************
        {
            // After this, ErrorWarnings is null, so ClearErrors and GetErrors must not be called.
            // A second Dispose finds null and does nothing.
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
