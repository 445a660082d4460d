/*
 * Stores two boolean flags, Summary and Detail, and converts them to and from an XML element named
 * Test_StateClass. Reading problems are collected as warnings in ErrorWarnings instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class Test_StateClass : IDisposable {

    public Test_StateClass() {
      ErrorWarnings = new List<ErrorWarning>();
    }

    /// <summary>
    /// Copies both flags by value from a non-null other, and takes the warning list through
    /// Utilities.Clone.
    /// </summary>
    public Test_StateClass(Test_StateClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      Summary = other.Summary;
      Detail = other.Detail;
    }

    ~Test_StateClass() {
    }

    public string TagName { get { return "Test_StateClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Summary { get; set; }

    public bool Detail { get; set; }

    /// <summary>
    /// Summary true or Detail true is enough; only both false gives false.
    /// </summary>
    public bool _checked {
      get {
        return Summary || Detail;
      }
    }

    public Test_StateClass Clone() {
      return new Test_StateClass(this);
    }

    /// <summary>
    /// Writes Summary then Detail, each as true or false text that LoadXml can parse back.
    /// </summary>
    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      xn.Add(new XElement(XName.Get("Summary"), Summary));
      xn.Add(new XElement(XName.Get("Detail"), Detail));
      return xn;
    }

    /// <summary>
    /// The root must be named Test_StateClass with no namespace. A flag missing from the input
    /// keeps its previous value.
    /// </summary>
    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          // A non-element child node fails the cast, and the catch then ends the loop with one
          // warning.
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "Summary":
                // Only true or false, in any case, parses; anything else throws into the catch
                // below.
                Summary = bool.Parse(xTag.Value);
                break;

              case "Detail":
                Detail = bool.Parse(xTag.Value);
                break;
              // An unrecognised child adds a warning with its own path, and reading continues.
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
    /// Leaves ErrorWarnings null, so ClearErrors and GetErrors throw afterwards.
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
