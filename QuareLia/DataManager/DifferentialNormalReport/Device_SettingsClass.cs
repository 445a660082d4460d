/*
 * Stores seven independent bool selections and serialises them as one XML element with a child per
 * selection. LoadXml matches children by name and turns unexpected input into entries in
 * ErrorWarnings, so a bad file never throws to the caller. The copy constructor, _checked, GetXml
 * and LoadXml all cover the same seven flags, so a flag added to one of them must be added to each
 * of the others.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    public class Device_SettingsClass : IDisposable
    {
        // *******************
        public Device_SettingsClass()
        // *******************
        {
            
            ErrorWarnings = new List<ErrorWarning>();
            
        }

        public Device_SettingsClass(Device_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // Each flag is copied by value. Assigning to the copy later leaves the source
            // unchanged.
            Substation_Bay = other.Substation_Bay;
            Device = other.Device;
            Nominal_Value = other.Nominal_Value;
            Residual_Voltage_Current_Factors = other.Residual_Voltage_Current_Factors;
            Limits = other.Limits;
            Debounce_Deglitch_Filters = other.Debounce_Deglitch_Filters;
            Overload_Detection = other.Overload_Detection;
        }

        // *******************
		~Device_SettingsClass()
        // *******************
		{
		}

		/// <summary>
		/// Fixed root name that LoadXml checks before reading any child.
		/// </summary>
		public string TagName
        {
            get { return "Device_SettingsClass"; }
        }

        /// <summary>
        /// Collects warnings from LoadXml across calls. Nothing clears it except ClearErrors or
        /// Dispose.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Boolean Substation_Bay { get; set; }
        public Boolean Device { get; set; }
        public Boolean Nominal_Value { get; set; }
        public Boolean Residual_Voltage_Current_Factors { get; set; }
        public Boolean Limits { get; set; }
        public Boolean Debounce_Deglitch_Filters { get; set; }
        public Boolean Overload_Detection { get; set; }

        public Boolean _checked
        {
            // An OR over all seven flags. For example, only Limits set gives true, and all seven
            // false gives false.
            get { return Substation_Bay || Device || Nominal_Value || Residual_Voltage_Current_Factors || Limits || Debounce_Deglitch_Filters || Overload_Detection; }
        }

        // *******************
        public Device_SettingsClass Clone()
        // *******************
        { 
            return new Device_SettingsClass(this);
        }

        // *******************
        public XElement GetXml(Boolean forReport = false)
        // *******************
        {
            // The children are written in a fixed order. LoadXml does not depend on that order,
            // only on the element names.
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Substation_Bay"), Substation_Bay));
            xElement.Add(new XElement(XName.Get("Device"), Device));
            xElement.Add(new XElement(XName.Get("Nominal_Value"), Nominal_Value));
            xElement.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
            xElement.Add(new XElement(XName.Get("Limits"), Limits));
            xElement.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"), Debounce_Deglitch_Filters));
            xElement.Add(new XElement(XName.Get("Overload_Detection"), Overload_Detection));
            return xElement;
        }

        // *******************
        public void LoadXml(XElement xElement)
        // *******************
        {
            try
            {
                // With a null or wrongly named root, nothing is parsed and every flag keeps its
                // current value.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Loading does not reset the flags first. A flag absent from the XML keeps the
                    // value it already held, and a duplicated child leaves the last value read.
                    for (XElement childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            // A value such as "yes" or "1" makes Boolean.Parse throw. The rest of
                            // the children are then skipped and handled by the catch below.
                            case "Substation_Bay": Substation_Bay = Boolean.Parse(childElement.Value); break;
                            case "Device": Device = Boolean.Parse(childElement.Value); break;
                            case "Nominal_Value": Nominal_Value = Boolean.Parse(childElement.Value); break;
                            case "Residual_Voltage_Current_Factors": Residual_Voltage_Current_Factors = Boolean.Parse(childElement.Value); break;
                            case "Limits": Limits = Boolean.Parse(childElement.Value); break;
                            case "Debounce_Deglitch_Filters": Debounce_Deglitch_Filters = Boolean.Parse(childElement.Value); break;
                            case "Overload_Detection": Overload_Detection = Boolean.Parse(childElement.Value); break;
                            // The warning carries the root's name but the unknown child's path, so
                            // the message points at the element that was skipped.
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
                // Any exception inside the loop, from a failed parse or from a non-element node,
                // ends up here as a single warning for the root.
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
            // A shallow copy: callers get their own list, but the entries in it are the same
            // objects held in ErrorWarnings.
            return (new List<ErrorWarning>(ErrorWarnings));
        }

        // *******************
        public void Dispose()
        // *******************
        {
            // Empties and releases the warning list. The empty catch keeps Dispose from throwing.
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
