/*
 * Stores seven on/off selections and converts them to and from XML under the root name
 * Device_SettingsClass. Serialization writes one boolean child per flag. Loading matches children
 * by local name, parses them with bool.Parse, and reports unknown, misnamed or unparsable content
 * as warnings kept in ErrorWarnings rather than as exceptions. Test_Object___General_DataClass
 * owns one instance; it forwards its _checked assignments, nested XML and error calls to it and
 * clones it through the copy constructor here.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Device_SettingsClass : IDisposable
    {
        /// <summary>
        /// Warning list filled by LoadXml and read by GetErrors; null after Dispose.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Substation_Bay { get; set; }
        public bool Device { get; set; }
        public bool Nominal_Value { get; set; }
        public bool Residual_Voltage_Current_Factors { get; set; }
        public bool Limits { get; set; }
        public bool Debounce_Deglitch_Filters { get; set; }
        public bool Overload_Detection { get; set; }
        /// <summary>
        /// Any-of read, all-of write: with only Limits true the getter returns true, and assigning
        /// true sets all seven, including ones that were false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Substation_Bay || Device ||
                    Nominal_Value || Residual_Voltage_Current_Factors ||
                    Limits || Debounce_Deglitch_Filters || Overload_Detection;
            }
            internal set
            {
                Substation_Bay = Device =
                    Nominal_Value = Residual_Voltage_Current_Factors =
                    Limits = Debounce_Deglitch_Filters = Overload_Detection = value;
            }
        }

        public string TagName
        {
            get
            {
                return "Device_SettingsClass";
            }
        }

        public Device_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the seven flags one by one; a flag added to the class must also appear here, in
        /// GetXml and in LoadXml to survive copying and saving.
        /// </summary>
        public Device_SettingsClass(Device_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Substation_Bay = other.Substation_Bay;
            Device = other.Device;
            Nominal_Value = other.Nominal_Value;
            Residual_Voltage_Current_Factors = other.Residual_Voltage_Current_Factors;
            Limits = other.Limits;
            Debounce_Deglitch_Filters = other.Debounce_Deglitch_Filters;
            Overload_Detection = other.Overload_Detection;
        }

        ~Device_SettingsClass()
        {
        }

        public Device_SettingsClass Clone()
        {
            return new Device_SettingsClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement thisXml = new XElement(XName.Get(TagName));

            // Child names are the literal strings LoadXml switches on, so changing one string
            // without the matching case breaks reloading XML written with the old name.
            thisXml.Add(new XElement(XName.Get("Substation_Bay"), Substation_Bay));
            thisXml.Add(new XElement(XName.Get("Device"), Device));
            thisXml.Add(new XElement(XName.Get("Nominal_Value"), Nominal_Value));
            thisXml.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
            thisXml.Add(new XElement(XName.Get("Limits"), Limits));
            thisXml.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"), Debounce_Deglitch_Filters));
            thisXml.Add(new XElement(XName.Get("Overload_Detection"), Overload_Detection));

            return thisXml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null argument, which Test_Object___General_DataClass passes when its
                // Device_Settings wrapper has no leading element, fails this test and produces an
                // Invalid element warning with empty name and path.
                if (xElement?.Name == TagName)
                {
                    // Non-element children make the cast throw; the catch records one Invalid
                    // element warning and later siblings are not read.
                    for (XElement tempXml = (XElement)xElement.FirstNode; tempXml != null; tempXml = (XElement)tempXml.NextNode)
                    {
                        switch (tempXml.Name.LocalName)
                        {
                            case "Substation_Bay":
                                // A value such as yes or 1 makes bool.Parse throw, and flags
                                // assigned before that point keep their new values.
                                Substation_Bay = bool.Parse(tempXml.Value);
                                break;
                            case "Device":
                                Device = bool.Parse(tempXml.Value);
                                break;
                            case "Nominal_Value":
                                Nominal_Value = bool.Parse(tempXml.Value);
                                break;
                            case "Residual_Voltage_Current_Factors":
                                Residual_Voltage_Current_Factors = bool.Parse(tempXml.Value);
                                break;
                            case "Limits":
                                Limits = bool.Parse(tempXml.Value);
                                break;
                            case "Debounce_Deglitch_Filters":
                                Debounce_Deglitch_Filters = bool.Parse(tempXml.Value);
                                break;
                            case "Overload_Detection":
                                Overload_Detection = bool.Parse(tempXml.Value);
                                break;
                            default:
                                // Extra children are tolerated: each adds one Unknown element
                                // warning naming its own path.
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
        }

        public List<ErrorWarning> GetErrors()
        {
            // A copy of the list, so the caller's changes don't reach this object.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose()
        {
            try
            {
                // Only the warning list is released and the flags keep their values; the error
                // members throw afterwards.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
