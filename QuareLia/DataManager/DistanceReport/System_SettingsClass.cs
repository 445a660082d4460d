/*
 * Keeps three boolean flags and converts them to and from an XML element named
 * System_SettingsClass. GetXml writes the flags in a fixed order, and LoadXml sets each one it
 * finds by name. Reading problems go into ErrorWarnings as warnings instead of being thrown, and
 * GetErrors hands back a copy of them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class System_SettingsClass : IDisposable {

    public System_SettingsClass() {
      ErrorWarnings = new List<ErrorWarning>();
    }

    /// <summary>
    /// Needs a non-null other. The flags copy by value, and the warnings go through
    /// Utilities.Clone.
    /// </summary>
    public System_SettingsClass(System_SettingsClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      System_Parameters = other.System_Parameters;
      Tolerances = other.Tolerances;
      Grounding_Factor = other.Grounding_Factor;
    }

    ~System_SettingsClass() {
    }

    public string TagName { get { return "System_SettingsClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool System_Parameters { get; set; }

    public bool Tolerances { get; set; }

    public bool Grounding_Factor { get; set; }

    /// <summary>
    /// True if any of the three flags is set; for example, Tolerances alone gives true.
    /// </summary>
    public bool _checked {
      get {
        return System_Parameters || Tolerances || Grounding_Factor;
      }
    }
    public System_SettingsClass Clone() {
      return new System_SettingsClass(this);
    }

    /// <summary>
    /// Each flag becomes a child element holding true or false, a form bool.Parse accepts on
    /// reload.
    /// </summary>
    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      xn.Add(new XElement(XName.Get("System_Parameters"), System_Parameters));
      xn.Add(new XElement(XName.Get("Tolerances"), Tolerances));
      xn.Add(new XElement(XName.Get("Grounding_Factor"), Grounding_Factor));
      return xn;
    }

    /// <summary>
    /// Only a System_SettingsClass element without a namespace is read. For null or any other name,
    /// one Invalid element warning is added. Flags absent from the input stay unchanged.
    /// </summary>
    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          // A text or comment node fails the cast to XElement, and that ends the loop through the
          // catch.
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "System_Parameters":
                // Text other than true or false throws. Flags read before it keep their new
                // values; later ones are skipped.
                System_Parameters = bool.Parse(xTag.Value);
                break;

              case "Tolerances":
                Tolerances = bool.Parse(xTag.Value);
                break;

              case "Grounding_Factor":
                Grounding_Factor = bool.Parse(xTag.Value);
                break;
              // Records the unexpected child with its own path, then continues with the next
              // sibling.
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
    /// After this, ErrorWarnings is null, so calls to ClearErrors or GetErrors throw.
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
