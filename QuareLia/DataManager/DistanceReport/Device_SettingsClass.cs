/*
 * Keeps seven boolean flags and writes them to, and reads them from, an XML element named
 * Device_SettingsClass. GetXml emits the flags in declaration order. LoadXml matches children by
 * local name, so the input order does not matter, and a repeated element overwrites the earlier
 * value. Any problem met while reading is stored as a warning in ErrorWarnings rather than thrown,
 * and GetErrors returns a copy of that list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class Device_SettingsClass : IDisposable {

    public Device_SettingsClass() {
      ErrorWarnings = new List<ErrorWarning>();
    }

    /// <summary>
    /// Copies each flag by value; other must be non-null. The warning list is taken through
    /// Utilities.Clone.
    /// </summary>
    public Device_SettingsClass(Device_SettingsClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      Substation_Bay = other.Substation_Bay;
      Device = other.Device;
      Nominal_Value = other.Nominal_Value;
      Residual_Voltage_Current_Factors = other.Residual_Voltage_Current_Factors;
      Limits = other.Limits;
      Debounce_Deglitch_Filters = other.Debounce_Deglitch_Filters;
      Overload_Detection = other.Overload_Detection;
    }

    ~Device_SettingsClass() {
    }

    public string TagName { get { return "Device_SettingsClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Substation_Bay { get; set; }

    public bool Device { get; set; }

    public bool Nominal_Value { get; set; }

    public bool Residual_Voltage_Current_Factors { get; set; }

    public bool Limits { get; set; }

    public bool Debounce_Deglitch_Filters { get; set; }

    public bool Overload_Detection { get; set; }

    /// <summary>
    /// True if any of the seven flags is on. With all seven false, as after the default
    /// constructor, it is false.
    /// </summary>
    public bool _checked {
      get {
        return Substation_Bay || Device || Nominal_Value || Residual_Voltage_Current_Factors || Limits || Debounce_Deglitch_Filters || Overload_Detection;
      }
    }

    public Device_SettingsClass Clone() {
      return new Device_SettingsClass(this);
    }

    /// <summary>
    /// With Limits true and the rest false, the root gets seven children: Limits with text true and
    /// the other six with text false.
    /// </summary>
    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      xn.Add(new XElement(XName.Get("Substation_Bay"), Substation_Bay));
      xn.Add(new XElement(XName.Get("Device"), Device));
      xn.Add(new XElement(XName.Get("Nominal_Value"), Nominal_Value));
      xn.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
      xn.Add(new XElement(XName.Get("Limits"), Limits));
      xn.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"), Debounce_Deglitch_Filters));
      xn.Add(new XElement(XName.Get("Overload_Detection"), Overload_Detection));
      return xn;
    }

    /// <summary>
    /// Reads only an element named Device_SettingsClass with no namespace. For anything else
    /// nothing is read and one Invalid element warning is added; for null, its name and path are
    /// empty strings.
    /// </summary>
    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          // A non-element child node fails the XElement cast. The catch then records one warning
          // and skips all later siblings.
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "Substation_Bay":
                // Text such as 1 or yes is rejected by bool.Parse. The exception stops the loop,
                // so flags later in the element keep their old values.
                Substation_Bay = bool.Parse(xTag.Value);
                break;

              case "Device":
                Device = bool.Parse(xTag.Value);
                break;

              case "Nominal_Value":
                Nominal_Value = bool.Parse(xTag.Value);
                break;

              case "Residual_Voltage_Current_Factors":
                Residual_Voltage_Current_Factors = bool.Parse(xTag.Value);
                break;

              case "Limits":
                Limits = bool.Parse(xTag.Value);
                break;

              case "Debounce_Deglitch_Filters":
                Debounce_Deglitch_Filters = bool.Parse(xTag.Value);
                break;

              case "Overload_Detection":
                Overload_Detection = bool.Parse(xTag.Value);
                break;
              // Unknown names are noted with the path of the offending child, and reading
              // continues.
              default:
                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xTag, "/", false), ErrorWarningTypes.Warning));
                break;
            }
          }
        }
        else {
          ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
        }
      }
      catch {
        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
      }
    }

    public void ClearErrors() {
      ErrorWarnings.Clear();
    }

    public List<ErrorWarning> GetErrors() {
      return new List<ErrorWarning>(ErrorWarnings);
    }

    /// <summary>
    /// Leaves ErrorWarnings null, so ClearErrors and GetErrors cannot be used after this.
    /// </summary>
    public void Dispose() {
      try {
        ErrorWarnings?.Clear();
        ErrorWarnings = null;
      }
      catch { }
    }
  }

}
