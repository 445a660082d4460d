/*
 * Combines a Device_SettingsClass child and an Other_RIO_Functions flag under an XML element named
 * Test_Object___General_DataClass. Copying, saving, loading, error handling and disposal are
 * passed on to the child. The child's root element is nested inside a Device_Settings holder on
 * save and unwrapped from it on load. Warnings raised inside the child stay in the child's list
 * until GetErrors joins them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class Test_Object___General_DataClass : IDisposable {

    public Test_Object___General_DataClass() {
      ErrorWarnings = new List<ErrorWarning>();
      Device_Settings = new Device_SettingsClass();
    }

    /// <summary>
    /// Clones the child so the copy does not share it with other. other and its Device_Settings
    /// must be non-null.
    /// </summary>
    public Test_Object___General_DataClass(Test_Object___General_DataClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      Device_Settings = other.Device_Settings.Clone();
      Other_RIO_Functions = other.Other_RIO_Functions;
    }

    ~Test_Object___General_DataClass() {
    }

    public string TagName { get { return "Test_Object___General_DataClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public Device_SettingsClass Device_Settings { get; set; }

    public bool Other_RIO_Functions { get; set; }

    /// <summary>
    /// True if any device flag is set or Other_RIO_Functions is true. For example, Limits alone in
    /// the child makes this true.
    /// </summary>
    public bool _checked {
      get {
        return Device_Settings._checked || Other_RIO_Functions;
      }
    }

    public Test_Object___General_DataClass Clone() {
      return new Test_Object___General_DataClass(this);
    }

    /// <summary>
    /// Produces the root, then the Device_Settings holder containing a Device_SettingsClass
    /// element, then the Other_RIO_Functions flag as true or false text.
    /// </summary>
    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      xn.Add(new XElement(XName.Get("Device_Settings"), Device_Settings.GetXml(forReport)));
      xn.Add(new XElement(XName.Get("Other_RIO_Functions"), Other_RIO_Functions));
      return xn;
    }

    /// <summary>
    /// Only an element named Test_Object___General_DataClass without a namespace is read; anything
    /// else adds one Invalid element warning.
    /// </summary>
    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "Device_Settings":
                // The holder's first node goes to the child. If it is missing or is text, the
                // child records the problem itself.
                Device_Settings.LoadXml(xTag.FirstNode as XElement);
                break;

              case "Other_RIO_Functions":
                // Text other than true or false throws, and the catch below records one warning
                // for the whole element.
                Other_RIO_Functions = bool.Parse(xTag.Value);
                break;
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

    /// <summary>
    /// Clears the child's warnings too, so GetErrors returns an empty list right afterwards.
    /// </summary>
    public void ClearErrors() {
      ErrorWarnings.Clear();
      Device_Settings.ClearErrors();
    }

    public List<ErrorWarning> GetErrors() {
      List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
      errors.AddRange(Device_Settings.GetErrors());
      return errors;
    }

    /// <summary>
    /// Disposes the child and nulls it. Later calls that reach Device_Settings or ErrorWarnings
    /// throw.
    /// </summary>
    public void Dispose() {
      try {
        ErrorWarnings?.Clear();
        ErrorWarnings = null;
        Device_Settings?.Dispose();
        Device_Settings = null;
      }
      catch { }
    }
  }

}
