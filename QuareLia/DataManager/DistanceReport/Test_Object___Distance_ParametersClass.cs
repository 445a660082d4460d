/*
 * Combines a System_SettingsClass, a Zone_SettingsClass and a Custom_Report flag under one XML
 * element named Test_Object___Distance_ParametersClass. Cloning, saving, loading, clearing errors
 * and disposing are each handed on to both children. GetXml puts each child's own root inside a
 * holder element named after the property, and LoadXml passes the holder's first node back to that
 * child. Warnings live in the list of whichever object raised them; GetErrors gathers them in one
 * list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class Test_Object___Distance_ParametersClass : IDisposable {

    public Test_Object___Distance_ParametersClass() {
      ErrorWarnings = new List<ErrorWarning>();
      System_Settings = new System_SettingsClass();
      Zone_Settings = new Zone_SettingsClass();
    }

    /// <summary>
    /// Both children are cloned, so the copy owns separate child objects; other and its children
    /// must be non-null. Custom_Report copies by value.
    /// </summary>
    public Test_Object___Distance_ParametersClass(Test_Object___Distance_ParametersClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      System_Settings = other.System_Settings.Clone();
      Zone_Settings = other.Zone_Settings.Clone();
      Custom_Report = other.Custom_Report;
    }

    ~Test_Object___Distance_ParametersClass() {
    }

    public string TagName { get { return "Test_Object___Distance_ParametersClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public System_SettingsClass System_Settings { get; set; }

    public Zone_SettingsClass Zone_Settings { get; set; }

    public bool Custom_Report { get; set; }

    /// <summary>
    /// True if either child has anything set, or if Custom_Report is true. All false in the
    /// children with Custom_Report true still gives true.
    /// </summary>
    public bool _checked {
      get {
        return System_Settings._checked || Zone_Settings._checked || Custom_Report;
      }
    }

    public Test_Object___Distance_ParametersClass Clone() {
      return new Test_Object___Distance_ParametersClass(this);
    }

    /// <summary>
    /// forReport is passed to each child's GetXml. Custom_Report is written as plain true or false
    /// text.
    /// </summary>
    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      xn.Add(new XElement(XName.Get("System_Settings"), System_Settings.GetXml(forReport)));
      xn.Add(new XElement(XName.Get("Zone_Settings"), Zone_Settings.GetXml(forReport)));
      xn.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));
      return xn;
    }

    /// <summary>
    /// The root must be named Test_Object___Distance_ParametersClass with no namespace. A null or
    /// other element adds one Invalid element warning and loads nothing.
    /// </summary>
    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "System_Settings":
                // If the holder is empty or starts with text, the child gets null and records its
                // own Invalid element warning.
                System_Settings.LoadXml(xTag.FirstNode as XElement);
                break;

              case "Zone_Settings":
                Zone_Settings.LoadXml(xTag.FirstNode as XElement);
                break;

              case "Custom_Report":
                // A bad value here throws into the catch. Children already loaded keep what they
                // read, and later siblings are skipped.
                Custom_Report = bool.Parse(xTag.Value);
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

    public void ClearErrors() {
      ErrorWarnings.Clear();
      System_Settings.ClearErrors();
      Zone_Settings.ClearErrors();
    }

    /// <summary>
    /// Order is this object's warnings, then System_Settings, then Zone_Settings, returned as a new
    /// list.
    /// </summary>
    public List<ErrorWarning> GetErrors() {
      List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
      errors.AddRange(System_Settings.GetErrors());
      errors.AddRange(Zone_Settings.GetErrors());
      return errors;
    }

    /// <summary>
    /// Disposes both children and nulls every reference. ClearErrors, GetErrors, GetXml and
    /// _checked then throw.
    /// </summary>
    public void Dispose() {
      try {
        ErrorWarnings?.Clear();
        ErrorWarnings = null;
        System_Settings?.Dispose();
        System_Settings = null;
        Zone_Settings?.Dispose();
        Zone_Settings = null;
      }
      catch { }
    }
  }

}
