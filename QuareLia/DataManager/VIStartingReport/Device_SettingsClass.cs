/*
 * Holds seven boolean flags and converts them to XML and back. GetXml writes one child element per
 * flag under a root named by TagName. LoadXml reads that same layout back, matching children by
 * local name. Load problems are not thrown to the caller; they are collected in ErrorWarnings,
 * which ClearErrors empties and GetErrors copies out.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    //----------------------------------------------------------------------
    //        <Device_SettingsClass>
    //          <Substation_Bay/>
    //          <Device/>
    //          <Nominal_Value/>
    //          <Residual_Voltage_Current_Factors/>
    //          <Limits/>
    //          <Debounce_Deglitch_Filters/>
    //          <Overload_Detection/>
    //        </Device_SettingsClass>
    //----------------------------------------------------------------------
    public class Device_SettingsClass : IDisposable
    {
        /// <summary>
        /// Starts with every flag false and an empty warning list, so LoadXml and the error methods
        /// can be called right away.
        /// </summary>
        public Device_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Flags are copied by value; the warnings come from Utilities.Clone of the source list
        /// rather than from the same reference.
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
        public string TagName { get { return "Device_SettingsClass"; } }
        /// <summary>
        /// Filled only by LoadXml. It stays non-null from construction until Dispose sets it to
        /// null.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        //----------------------------
        public bool Substation_Bay { get; set; }
        public bool Device { get; set; }
        public bool Nominal_Value { get; set; }
        public bool Residual_Voltage_Current_Factors { get; set; }
        public bool Limits { get; set; }
        public bool Debounce_Deglitch_Filters { get; set; }
        public bool Overload_Detection { get; set; }
        /// <summary>
        /// True when at least one of the seven flags is set. With only Limits true it is true; with
        /// all seven false it is false.
        /// </summary>
        public bool _checked { get { return Substation_Bay || Device || Nominal_Value || Residual_Voltage_Current_Factors || Limits || Debounce_Deglitch_Filters || Overload_Detection; } }
        public Device_SettingsClass Clone()
        {
            return new Device_SettingsClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement;

            // Each flag becomes a child whose text is the bool as LINQ to XML writes it, "true" or
            // "false", which bool.Parse in LoadXml reads back. Child order does not matter on
            // load, because children are matched by name.
            xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Substation_Bay"), Substation_Bay));
            xElement.Add(new XElement(XName.Get("Device"), Device));
            xElement.Add(new XElement(XName.Get("Nominal_Value"), Nominal_Value));
            xElement.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
            xElement.Add(new XElement(XName.Get("Limits"), Limits));
            xElement.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"), Debounce_Deglitch_Filters));
            xElement.Add(new XElement(XName.Get("Overload_Detection"), Overload_Detection));
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Only a root whose name equals TagName, with no namespace, is read. A null or
                // differently named root adds one "Invalid element" warning and changes no flag.
                if (xElement?.Name == TagName)
                {
                    // < Device_SettingsClass >
                    for (XElement _xElement = (XElement)xElement.FirstNode; _xElement != null; _xElement = (XElement)_xElement.NextNode)
                    {
                        // A missing child leaves its flag at its current value. A repeated child
                        // is read again, so the last copy wins.
                        switch (_xElement.Name.LocalName)
                        {
                            //     <Substation_Bay />
                            case "Substation_Bay":
                                // bool.Parse accepts true or false in any letter case and throws
                                // on anything else, including empty text. That throw ends the loop
                                // in the catch below, so flags read earlier keep their new values
                                // and later ones are skipped.
                                Substation_Bay = bool.Parse(_xElement.Value);
                                break;
                            //     <Device />
                            case "Device":
                                Device = bool.Parse(_xElement.Value);
                                break;
                            //     <Nominal_Value />
                            case "Nominal_Value":
                                Nominal_Value = bool.Parse(_xElement.Value);
                                break;
                            //     <Residual_Voltage_Current_Factors />
                            case "Residual_Voltage_Current_Factors":
                                Residual_Voltage_Current_Factors = bool.Parse(_xElement.Value);
                                break;
                            //     <Limits />
                            case "Limits":
                                Limits = bool.Parse(_xElement.Value);
                                break;
                            //     <Debounce_Deglitch_Filters />
                            case "Debounce_Deglitch_Filters":
                                Debounce_Deglitch_Filters = bool.Parse(_xElement.Value);
                                break;
                            //     <Overload_Detection />
                            case "Overload_Detection":
                                Overload_Detection = bool.Parse(_xElement.Value);
                                break;
                            default:
                                // An unexpected child does not stop loading. One warning is
                                // recorded with the parent's local name and the child's path, and
                                // the loop moves on.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", Utilities.GetPath(_xElement), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Turns any exception during the read into a single warning for the root, so the
                // caller sees a warning rather than an exception.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings;

            // Returns a new list holding the same entries, so callers can add or remove items
            // without changing ErrorWarnings.
            errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            return errorWarnings;
        }
        /// <summary>
        /// Empties and drops the warning list and swallows any exception. Afterwards ClearErrors,
        /// GetErrors and LoadXml would meet a null list, so the instance must not be reused.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
