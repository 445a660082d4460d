/*
 * A leaf of the report settings tree with seven independent flags for device settings. It saves
 * them to XML and loads them back using the same element names, logging any problems in
 * ErrorWarnings rather than throwing. Test_Object___General_DataClass owns it and calls its Clone,
 * GetXml, LoadXml, ClearErrors, GetErrors and Dispose as part of its own versions of those calls.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    public class Device_SettingsClass : IDisposable
    {
        #region Constructors

        public Device_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies each of the seven flags by value. A flag added later must be added here as well,
        /// or clones will silently lose it.
        /// </summary>
        public Device_SettingsClass(Device_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone( other.ErrorWarnings);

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
        #endregion

        #region Properties

        public string TagName
        {
            get
            {
                return "Device_SettingsClass";
            }

        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Substation_Bay { get; set; }
        public bool Device { get; set; }
        public bool Nominal_Value { get; set; }
        public bool Residual_Voltage_Current_Factors { get; set; }
        public bool Limits { get; set; }
        public bool Debounce_Deglitch_Filters { get; set; }
        public bool Overload_Detection { get; set; }
        #endregion

        /// <summary>
        /// Returns true if any of the seven flags is set. For example, only Limits true gives true;
        /// all false gives false, so Test_Object___General_DataClass._checked then depends on
        /// Other_RIO_Functions alone.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Substation_Bay || Device || Nominal_Value || Residual_Voltage_Current_Factors || Limits || Debounce_Deglitch_Filters || Overload_Detection);
            }

        }

        public Device_SettingsClass Clone()
        {
            return new Device_SettingsClass(this);
        }

        /// <summary>
        /// forReport is ignored. Each flag is written as its own child element with the text "true"
        /// or "false". The element names here must match the case labels in LoadXml exactly, or the
        /// round trip breaks.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var retValue = new XElement(XName.Get(TagName));
            retValue.Add(new XElement(XName.Get("Substation_Bay"), Substation_Bay));
            retValue.Add(new XElement(XName.Get("Device"), Device));
            retValue.Add(new XElement(XName.Get("Nominal_Value"), Nominal_Value));
            retValue.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
            retValue.Add(new XElement(XName.Get("Limits"), Limits));
            retValue.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"), Debounce_Deglitch_Filters));
            retValue.Add(new XElement(XName.Get("Overload_Detection"), Overload_Detection));

            return retValue;


        }

        /// <summary>
        /// The root must be named &lt;Device_SettingsClass&gt;. Children are matched by local name,
        /// so their order does not matter; missing children keep their current values and repeated
        /// ones are overwritten by the last.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (var xElementNode = (XElement)xElement.FirstNode;
                        xElementNode != null;
                        xElementNode = (XElement)xElementNode.NextNode)
                    {
                        switch (xElementNode.Name.LocalName)
                        {
                            // If this label is renamed without changing GetXml, saved values load
                            // as "Unknown element" warnings and the flag stays unchanged.
                            case "Substation_Bay":
                                Substation_Bay = bool.Parse(xElementNode.Value);
                                continue;
                            case "Device":
                                Device = bool.Parse(xElementNode.Value);
                                continue;
                            case "Nominal_Value":
                                Nominal_Value = bool.Parse(xElementNode.Value);
                                continue;
                            case "Residual_Voltage_Current_Factors":
                                Residual_Voltage_Current_Factors = bool.Parse(xElementNode.Value);
                                continue;
                            case "Limits":
                                Limits = bool.Parse(xElementNode.Value);
                                continue;
                            case "Debounce_Deglitch_Filters":
                                Debounce_Deglitch_Filters = bool.Parse(xElementNode.Value);
                                continue;
                            case "Overload_Detection":
                                Overload_Detection = bool.Parse(xElementNode.Value);
                                continue;
                        }

                        // The warning records the parent name and the path of the unrecognised
                        // node. The loop then moves on, so one unknown child does not stop the
                        // flags after it from loading.
                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" :
                            Utilities.GetPath(xElementNode, "/", false), ErrorWarningTypes.Warning));

                    }
                }
                else
                {
                    // This covers a null input or a wrong root name, for example when the parent
                    // passes the first child of a wrapper that was empty.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

                }

            }
            catch
            {
                // A bool.Parse failure on any flag ends loading at that point. Flags already read
                // before it stay set.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }

        /// <summary>
        /// Clears only this object's own list, since it has no children.
        /// </summary>
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            var retValue = new List<ErrorWarning>();
            retValue.AddRange(ErrorWarnings);
            return retValue;
        }

        /// <summary>
        /// Exceptions thrown while disposing are swallowed. After this call, ErrorWarnings is null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch
            {

            }

        }

    }
}
