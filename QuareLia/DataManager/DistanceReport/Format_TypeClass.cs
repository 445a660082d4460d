/*
 * Stores two boolean flags and converts them to and from an XML element named Format_TypeClass.
 * Problems met while reading are collected as warnings in ErrorWarnings instead of being thrown.
 * Nothing here stops both flags from being true at once, or both false.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class Format_TypeClass : IDisposable {

    public Format_TypeClass() {
      ErrorWarnings = new List<ErrorWarning>();
    }

    /// <summary>
    /// Copies both flags by value from a non-null other, and passes the warning list through
    /// Utilities.Clone.
    /// </summary>
    public Format_TypeClass(Format_TypeClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      Persian = other.Persian;
      Christian = other.Christian;
    }

    ~Format_TypeClass() {
    }

    public string TagName { get { return "Format_TypeClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Persian { get; set; }

    public bool Christian { get; set; }

    /// <summary>
    /// Persian true and Christian false gives true; only both false gives false.
    /// </summary>
    public bool _checked {
      get {
        return Persian || Christian;
      }
    }

    public Format_TypeClass Clone() {
      return new Format_TypeClass(this);
    }

    /// <summary>
    /// Writes Persian before Christian, each with text true or false, which LoadXml can parse back.
    /// </summary>
    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      xn.Add(new XElement(XName.Get("Persian"), Persian));
      xn.Add(new XElement(XName.Get("Christian"), Christian));
      return xn;
    }

    /// <summary>
    /// The root must be named Format_TypeClass with no namespace. A flag missing from the input
    /// keeps its current value.
    /// </summary>
    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          // A child node that is not an element makes the cast throw. The catch records it, and
          // later children are not read.
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "Persian":
                // Any text other than true or false, ignoring case, throws into the catch below.
                Persian = bool.Parse(xTag.Value);
                break;

              case "Christian":
                Christian = bool.Parse(xTag.Value);
                break;
              // Unrecognised children add a warning carrying their own path, and reading then
              // moves on.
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
    /// Afterwards ErrorWarnings is null, and ClearErrors or GetErrors would throw.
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
