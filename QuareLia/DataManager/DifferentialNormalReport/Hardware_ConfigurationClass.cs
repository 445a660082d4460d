/*
 * Keeps six bool selections and round-trips them through one XML element whose name is TagName.
 * GetXml emits each flag as a child element. LoadXml walks the children, sets the flag with the
 * matching name, and logs unknown names, parse failures or a wrong root as warnings in
 * ErrorWarnings. Callers read the collected warnings through GetErrors and reset them with
 * ClearErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    public class Hardware_ConfigurationClass : IDisposable
    {
        // *******************
        public Hardware_ConfigurationClass()
        // *******************
        {
            
            ErrorWarnings = new List<ErrorWarning>();
            
        }

        public Hardware_ConfigurationClass(Hardware_ConfigurationClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // A field-by-field copy of the six flags, so the two objects do not share any flag
            // state.
            Test_Equipment = other.Test_Equipment;
            Hardware_Check = other.Hardware_Check;
            Analog_Outputs = other.Analog_Outputs;
            Binary_Analog_Inputs = other.Binary_Analog_Inputs;
            Binary_Outputs = other.Binary_Outputs;
            Analog_DC_Input = other.Analog_DC_Input;
        }

        // *******************
		~Hardware_ConfigurationClass()
        // *******************
		{
		}

		public string TagName
        {
            get { return "Hardware_ConfigurationClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Boolean Test_Equipment { get; set; }
        public Boolean Hardware_Check { get; set; }
        public Boolean Analog_Outputs { get; set; }
        public Boolean Binary_Analog_Inputs { get; set; }
        public Boolean Binary_Outputs { get; set; }
        public Boolean Analog_DC_Input { get; set; }

        public Boolean _checked
        {
            // True if any one of the six flags is on. For example, only Binary_Outputs set yields
            // true.
            get { return Test_Equipment || Hardware_Check || Analog_Outputs || Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input; }
        }

        // *******************
        public Hardware_ConfigurationClass Clone()
        // *******************
        { 
            return new Hardware_ConfigurationClass(this);
        }

        // *******************
        public XElement GetXml(Boolean forReport = false)
        // *******************
        {
            // The element names written here must match the case labels in LoadXml, or a saved
            // flag will come back as an "Unknown element" warning.
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Test_Equipment"), Test_Equipment));
            xElement.Add(new XElement(XName.Get("Hardware_Check"), Hardware_Check));
            xElement.Add(new XElement(XName.Get("Analog_Outputs"), Analog_Outputs));
            xElement.Add(new XElement(XName.Get("Binary_Analog_Inputs"), Binary_Analog_Inputs));
            xElement.Add(new XElement(XName.Get("Binary_Outputs"), Binary_Outputs));
            xElement.Add(new XElement(XName.Get("Analog_DC_Input"), Analog_DC_Input));
            return xElement;
        }

        // *******************
        public void LoadXml(XElement xElement)
        // *******************
        {
            try
            {
                // Only a root named exactly TagName is parsed. Any other root adds one warning and
                // leaves every flag untouched.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // The loop advances through siblings only. Deeper nesting under a flag element
                    // is not visited, because childElement.Value concatenates all the text beneath
                    // it before parsing.
                    for (XElement childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            // Parse text must be "true" or "false", ignoring letter case. On any
                            // other value the loop stops, and the remaining children are not
                            // applied.
                            case "Test_Equipment": Test_Equipment = Boolean.Parse(childElement.Value); break;
                            case "Hardware_Check": Hardware_Check = Boolean.Parse(childElement.Value); break;
                            case "Analog_Outputs": Analog_Outputs = Boolean.Parse(childElement.Value); break;
                            case "Binary_Analog_Inputs": Binary_Analog_Inputs = Boolean.Parse(childElement.Value); break;
                            case "Binary_Outputs": Binary_Outputs = Boolean.Parse(childElement.Value); break;
                            case "Analog_DC_Input": Analog_DC_Input = Boolean.Parse(childElement.Value); break;
                            // Unknown names do not stop loading. One warning is added per unknown
                            // child, so three stray children give three entries.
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
                // Reached for a failed parse or a non-element child node. Flags already assigned
                // before the failure are not rolled back.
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
            // Only removes warnings. The flags keep their values.
            ErrorWarnings.Clear();
        }

        // *******************
        public List<ErrorWarning> GetErrors()
        // *******************
        {
            // The caller receives a separate list object, so clearing or editing it has no effect
            // on ErrorWarnings.
            return (new List<ErrorWarning>(ErrorWarnings));
        }

        // *******************
        public void Dispose()
        // *******************
        {
            // Sets ErrorWarnings to null, which makes later ClearErrors or GetErrors calls throw.
            // Repeated Dispose calls are harmless because of the null check.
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
