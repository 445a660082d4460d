/*
 * Holds six on/off selections for a hardware-configuration section and converts them to and from
 * XML. GetXml writes one child element per flag under a root named by TagName, and LoadXml reads
 * that same shape back. LoadXml records problems as warnings in ErrorWarnings instead of throwing
 * them to the caller. _checked reports whether any flag is set, the copy constructor backs Clone,
 * and Dispose empties and drops the warning list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
    public class Hardware_ConfigurationClass : IDisposable
    {
        public Hardware_ConfigurationClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Flags are copied by value, and the warning list is taken from Utilities.Clone rather
        /// than assigned directly. A null other throws NullReferenceException on the first line.
        /// </summary>
        public Hardware_ConfigurationClass(Hardware_ConfigurationClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Equipment = other.Test_Equipment;
            Hardware_Check = other.Hardware_Check;
            Analog_Outputs = other.Analog_Outputs;
            Binary_Analog_Inputs = other.Binary_Analog_Inputs;
            Binary_Outputs = other.Binary_Outputs;
            Analog_DC_Input = other.Analog_DC_Input;
        }

        ~Hardware_ConfigurationClass()
        {
        }

        /// <summary>
        /// Fixed root name, used by GetXml for the element it creates and by LoadXml as the name
        /// its input must carry. If it changes, XML written earlier loads only as an "Invalid
        /// element" warning.
        /// </summary>
        public string TagName
        {
            get
            {
                return "Hardware_ConfigurationClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Equipment { get; set; }
        public bool Hardware_Check { get; set; }
        public bool Analog_Outputs { get; set; }
        public bool Binary_Analog_Inputs { get; set; }
        public bool Binary_Outputs { get; set; }
        public bool Analog_DC_Input { get; set; }

        /// <summary>
        /// True when at least one of the six flags is set. For example, only Binary_Outputs true
        /// gives true, and all six false gives false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Test_Equipment || Hardware_Check || Analog_Outputs || Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input;
            }
        }

        public Hardware_ConfigurationClass Clone()
        {
            return new Hardware_ConfigurationClass(this);
        }

        /// <summary>
        /// Builds a fresh element on each call. Each bool becomes text content, which XElement
        /// writes as lowercase "true" or "false", a form that bool.Parse in LoadXml accepts.
        /// LoadXml matches children by name, so the order written here is not required when
        /// reading.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Test_Equipment"), Test_Equipment));
            xElement.Add(new XElement(XName.Get("Hardware_Check"), Hardware_Check));
            xElement.Add(new XElement(XName.Get("Analog_Outputs"), Analog_Outputs));
            xElement.Add(new XElement(XName.Get("Binary_Analog_Inputs"), Binary_Analog_Inputs));
            xElement.Add(new XElement(XName.Get("Binary_Outputs"), Binary_Outputs));
            xElement.Add(new XElement(XName.Get("Analog_DC_Input"), Analog_DC_Input));
            return xElement;
        }

        /// <summary>
        /// Only a non-null element whose name equals TagName is read. A null or differently named
        /// element adds one "Invalid element" warning (with empty name and path for null) and
        /// leaves every flag unchanged. A flag whose element is absent keeps its current value, and
        /// a repeated element overwrites the earlier value.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // Each child node is cast to XElement, so a text or comment node among the
                    // children throws InvalidCastException, which the catch below turns into one
                    // warning.
                    for (XElement value = (XElement)xElement.FirstNode; value != null; value = (XElement)value.NextNode)
                    {
                        switch (value.Name.LocalName)
                        {
                            case "Test_Equipment":
                                Test_Equipment = bool.Parse(value.Value);
                                // continue skips the warning after the switch, so only names with
                                // no matching case reach it.
                                continue;
                            case "Hardware_Check":
                                Hardware_Check = bool.Parse(value.Value);
                                continue;
                            case "Analog_Outputs":
                                Analog_Outputs = bool.Parse(value.Value);
                                continue;
                            case "Binary_Analog_Inputs":
                                Binary_Analog_Inputs = bool.Parse(value.Value);
                                continue;
                            case "Binary_Outputs":
                                Binary_Outputs = bool.Parse(value.Value);
                                continue;
                            case "Analog_DC_Input":
                                Analog_DC_Input = bool.Parse(value.Value);
                                continue;
                        }
                        // Example: a child named Foo sets nothing and adds one "Unknown element"
                        // warning. That warning carries the parent's name but Foo's path, and
                        // reading moves on to the next sibling.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(value), ErrorWarningTypes.Warning));
                    }
                    return;
                }
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Reached when bool.Parse rejects a value such as "yes" or a cast fails. Flags
                // assigned before the failure stay set, and the children after it are not read.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns a new list, so callers can add or remove entries without altering ErrorWarnings;
        /// the entries are the same objects.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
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
