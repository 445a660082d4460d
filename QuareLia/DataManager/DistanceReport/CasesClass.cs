/*
 * Holds four boolean flags and converts them to and from an XML element named CasesClass. GetXml
 * writes one child element per flag in a fixed order, and LoadXml reads such an element back.
 * While loading, problems are added to ErrorWarnings as warnings instead of being thrown. Callers
 * read those warnings through GetErrors and reset them with ClearErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class CasesClass : IDisposable {

    public CasesClass() {
      ErrorWarnings = new List<ErrorWarning>();
    }

    /// <summary>
    /// Expects other to be non-null. The flags are plain bools, so the copy can change them without
    /// affecting other. The warning list goes through Utilities.Clone.
    /// </summary>
    public CasesClass(CasesClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      Start_Date_and_Time = other.Start_Date_and_Time;
      End_Date_and_Time = other.End_Date_and_Time;
      Time_Elapsed = other.Time_Elapsed;
      Report_Date_and_Time = other.Report_Date_and_Time;
    }

    ~CasesClass() {
    }

    public string TagName { get { return "CasesClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Start_Date_and_Time { get; set; }

    public bool End_Date_and_Time { get; set; }

    public bool Time_Elapsed { get; set; }

    public bool Report_Date_and_Time { get; set; }

    /// <summary>
    /// True when at least one flag is set. With only Time_Elapsed true it returns true; with all
    /// four false it returns false.
    /// </summary>
    public bool _checked {
      get {
        return Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time;
      }
    }

    public CasesClass Clone() {
      return new CasesClass(this);
    }

    /// <summary>
    /// Each flag becomes an element whose text is true or false, which bool.Parse in LoadXml
    /// accepts, so GetXml output loads back to the same flags. The result here does not depend on
    /// forReport.
    /// </summary>
    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      xn.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
      xn.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
      xn.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
      xn.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));
      return xn;
    }

    /// <summary>
    /// The root must be named exactly CasesClass, with no namespace. A null or differently named
    /// element only adds one Invalid element warning. Flags absent from the input keep their
    /// current values rather than being reset.
    /// </summary>
    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          // Each child node is cast to XElement. A text or comment node among the children throws,
          // and the catch turns that into one Invalid element warning. The loop ends there, and
          // flags already read stay set.
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "Start_Date_and_Time":
                // bool.Parse accepts true or false in any letter case; any other text throws into
                // the catch below.
                Start_Date_and_Time = bool.Parse(xTag.Value);
                break;

              case "End_Date_and_Time":
                End_Date_and_Time = bool.Parse(xTag.Value);
                break;

              case "Time_Elapsed":
                Time_Elapsed = bool.Parse(xTag.Value);
                break;

              case "Report_Date_and_Time":
                Report_Date_and_Time = bool.Parse(xTag.Value);
                break;
              // An unrecognised child is recorded with its own path, and reading goes on with the
              // next sibling.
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
    /// After this, ErrorWarnings is null, so a later ClearErrors or GetErrors call throws.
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
