/*
 * Groups a Format_TypeClass and a CasesClass under one XML element named Date_and_TimeClass.
 * Saving, loading, error collection and disposal are passed on to the two children. GetXml wraps
 * each child's own element inside a holder element, and LoadXml unwraps it again, so the holder
 * names Format_Type and Cases must match in both methods. Warnings raised while reading a child
 * stay in that child's list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport {

  public class Date_and_TimeClass : IDisposable {

    public Date_and_TimeClass() {
      ErrorWarnings = new List<ErrorWarning>();
      Format_Type = new Format_TypeClass();
      Cases = new CasesClass();
    }

    /// <summary>
    /// Children are copied through their Clone methods, so the copy shares no child object with
    /// other. other and both of its children must be non-null.
    /// </summary>
    public Date_and_TimeClass(Date_and_TimeClass other) {
      ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      Format_Type = other.Format_Type.Clone();
      Cases = other.Cases.Clone();
    }

    ~Date_and_TimeClass() {
    }

    public string TagName { get { return "Date_and_TimeClass"; } }

    public List<ErrorWarning> ErrorWarnings { get; set; }

    public Format_TypeClass Format_Type { get; set; }

    public CasesClass Cases { get; set; }

    /// <summary>
    /// True when either child has any flag set. For example, Persian alone makes this true.
    /// </summary>
    public bool _checked {
      get {
        return Format_Type._checked || Cases._checked;
      }
    }

    public Date_and_TimeClass Clone() {
      return new Date_and_TimeClass(this);
    }

    public XElement GetXml(bool forReport = false) {
      XElement xn = new XElement(XName.Get(TagName));
      // This gives two levels below the root: the Format_Type holder, then the child's
      // Format_TypeClass element, then the flags.
      xn.Add(new XElement(XName.Get("Format_Type"), Format_Type.GetXml(forReport)));
      xn.Add(new XElement(XName.Get("Cases"), Cases.GetXml(forReport)));
      return xn;
    }

    public void LoadXml(XElement xElement) {
      try {
        if (xElement?.Name == TagName) {
          for (XElement xTag = (XElement)xElement.FirstNode; xTag != null; xTag = (XElement)xTag.NextNode) {
            switch (xTag.Name.LocalName) {
              case "Format_Type":
                // Only the holder's first node is passed on. If the holder is empty or starts with
                // text, the child receives null and records an Invalid element warning in its own
                // list, not in this one.
                Format_Type.LoadXml(xTag.FirstNode as XElement);
                break;

              case "Cases":
                Cases.LoadXml(xTag.FirstNode as XElement);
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
      Format_Type.ClearErrors();
      Cases.ClearErrors();
    }

    /// <summary>
    /// Returns this object's warnings first, then those of Format_Type, then those of Cases, as a
    /// new list.
    /// </summary>
    public List<ErrorWarning> GetErrors() {
      List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
      errors.AddRange(Format_Type.GetErrors());
      errors.AddRange(Cases.GetErrors());
      return errors;
    }

    /// <summary>
    /// Children are disposed and dropped too. Afterwards ClearErrors, GetErrors, GetXml and
    /// _checked throw, because the references are null.
    /// </summary>
    public void Dispose() {
      try {
        ErrorWarnings?.Clear();
        ErrorWarnings = null;
        Format_Type?.Dispose();
        Format_Type = null;
        Cases?.Dispose();
        Cases = null;
      }
      catch { }
    }
  }

}
