/*
 * Defines Vector_viewClass and Signal_viewClass, which hold the same seven boolean flags and a
 * load-warning list and serialize them identically except for the root element name. GetXml writes
 * one child per flag in a fixed order. LoadXml accepts only an element whose name equals TagName,
 * so XML produced by one class is rejected by the other with an Invalid element warning. Neither
 * class has a nested object, so ClearErrors and GetErrors touch only the local list, and _checked
 * is the OR of all seven flags.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
  public class Vector_viewClass : IDisposable
  {
    public Vector_viewClass()
    {
      this.ErrorWarnings = new List<ErrorWarning>();
    }

    /// <summary>
    /// Flags are copied one by one; a flag added to this class must also be added here, in
    /// _checked, GetXml and LoadXml, or its value is lost on that path.
    /// </summary>
    public Vector_viewClass(Vector_viewClass other)
    {
      this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
      this.L1_E = other.L1_E;
      this.L2_E = other.L2_E;
      this.L3_E = other.L3_E;
      this.L1L2 = other.L1L2;
      this.L2L3 = other.L2L3;
      this.L3L1 = other.L3L1;
      this.L1L2L3 = other.L1L2L3;
    }

    ~Vector_viewClass()
    {
    }

    public string TagName => "Vector_viewClass";
    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool L1_E { get; set; }
    public bool L2_E { get; set; }
    public bool L3_E { get; set; }
    public bool L1L2 { get; set; }
    public bool L2L3 { get; set; }
    public bool L3L1 { get; set; }
    public bool L1L2L3 { get; set; }

    /// <summary>
    /// For example only L3L1 true gives true; a new instance gives false because every flag starts
    /// false.
    /// </summary>
    public bool _checked => 
      this.L1_E ||
      this.L2_E ||
      this.L3_E ||
      this.L1L2 ||
      this.L2L3 ||
      this.L3L1 ||
      this.L1L2L3;

    public Vector_viewClass Clone()
    {
      return new Vector_viewClass(this);
    }

    /// <summary>
    /// A fresh instance yields seven children each holding false, in the order L1_E, L2_E, L3_E,
    /// L1L2, L2L3, L3L1, L1L2L3.
    /// </summary>
    public XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(this.TagName));
      xElement.Add(new XElement(XName.Get("L1_E"), this.L1_E));
      xElement.Add(new XElement(XName.Get("L2_E"), this.L2_E));
      xElement.Add(new XElement(XName.Get("L3_E"), this.L3_E));
      xElement.Add(new XElement(XName.Get("L1L2"), this.L1L2));
      xElement.Add(new XElement(XName.Get("L2L3"), this.L2L3));
      xElement.Add(new XElement(XName.Get("L3L1"), this.L3L1));
      xElement.Add(new XElement(XName.Get("L1L2L3"), this.L1L2L3));
      return xElement;
    }

    public void LoadXml(XElement xElement)
    {
      try
      {
        // Given the XML of Signal_viewClass this test fails because the root name differs, so
        // every flag stays as it was.
        if (xElement?.Name == XName.Get(this.TagName))
        {
          // An element with no children is accepted and changes nothing; a non-element child makes
          // the cast throw and the catch ends the read.
          for (XElement node = (XElement) xElement.FirstNode; node != null; node = (XElement) node.NextNode)
          {
            switch (node.Name.LocalName)
            {
              case "L1_E":
                // Text such as True, false or " true " parses; 1, 0 or an empty value throws.
                this.L1_E = bool.Parse(node.Value);
                continue;
              case "L2_E":
                this.L2_E = bool.Parse(node.Value);
                continue;
              case "L3_E":
                this.L3_E = bool.Parse(node.Value);
                continue;
              case "L1L2":
                this.L1L2 = bool.Parse(node.Value);
                continue;
              case "L2L3":
                this.L2L3 = bool.Parse(node.Value);
                continue;
              case "L3L1":
                this.L3L1 = bool.Parse(node.Value);
                continue;
              case "L1L2L3":
                this.L1L2L3 = bool.Parse(node.Value);
                continue;
              default:
                // Names are matched case-sensitively, so <l1_e> is reported as unknown rather than
                // setting L1_E.
                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node, "/"), ErrorWarningTypes.Warning));
                continue;
            }
          }
        }
        else
          this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
      }
      catch
      {
        // The warning points at the root element; flags parsed before the failing child keep their
        // new values.
        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
      }
    }

    public void ClearErrors()
    {
      this.ErrorWarnings.Clear();
    }

    public List<ErrorWarning> GetErrors()
    {
      return new List<ErrorWarning>(this.ErrorWarnings);
    }

    /// <summary>
    /// Afterwards ErrorWarnings is null, so ClearErrors and GetErrors would throw.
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

  /// <summary>
  /// Same flags and logic as Vector_viewClass under its own TagName; the two are independent, so a
  /// change to one's flag set is not carried over to the other.
  /// </summary>
  public class Signal_viewClass : IDisposable
  {
    public Signal_viewClass()
    {
      this.ErrorWarnings = new List<ErrorWarning>();
    }

    public Signal_viewClass(Signal_viewClass other)
    {
      this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
      this.L1_E = other.L1_E;
      this.L2_E = other.L2_E;
      this.L3_E = other.L3_E;
      this.L1L2 = other.L1L2;
      this.L2L3 = other.L2L3;
      this.L3L1 = other.L3L1;
      this.L1L2L3 = other.L1L2L3;
    }

    ~Signal_viewClass()
    {
    }

    public string TagName => "Signal_viewClass";
    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool L1_E { get; set; }
    public bool L2_E { get; set; }
    public bool L3_E { get; set; }
    public bool L1L2 { get; set; }
    public bool L2L3 { get; set; }
    public bool L3L1 { get; set; }
    public bool L1L2L3 { get; set; }

    public bool _checked => 
      this.L1_E ||
      this.L2_E ||
      this.L3_E ||
      this.L1L2 ||
      this.L2L3 ||
      this.L3L1 ||
      this.L1L2L3;

    public Signal_viewClass Clone()
    {
      return new Signal_viewClass(this);
    }

    public XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(this.TagName));
      xElement.Add(new XElement(XName.Get("L1_E"), this.L1_E));
      xElement.Add(new XElement(XName.Get("L2_E"), this.L2_E));
      xElement.Add(new XElement(XName.Get("L3_E"), this.L3_E));
      xElement.Add(new XElement(XName.Get("L1L2"), this.L1L2));
      xElement.Add(new XElement(XName.Get("L2L3"), this.L2L3));
      xElement.Add(new XElement(XName.Get("L3L1"), this.L3L1));
      xElement.Add(new XElement(XName.Get("L1L2L3"), this.L1L2L3));
      return xElement;
    }

    public void LoadXml(XElement xElement)
    {
      try
      {
        // Only a Signal_viewClass root is read; a Vector_viewClass element with identical children
        // is rejected.
        if (xElement?.Name == XName.Get(this.TagName))
        {
          for (XElement node = (XElement) xElement.FirstNode; node != null; node = (XElement) node.NextNode)
          {
            switch (node.Name.LocalName)
            {
              case "L1_E":
                this.L1_E = bool.Parse(node.Value);
                continue;
              case "L2_E":
                this.L2_E = bool.Parse(node.Value);
                continue;
              case "L3_E":
                this.L3_E = bool.Parse(node.Value);
                continue;
              case "L1L2":
                this.L1L2 = bool.Parse(node.Value);
                continue;
              case "L2L3":
                this.L2L3 = bool.Parse(node.Value);
                continue;
              case "L3L1":
                this.L3L1 = bool.Parse(node.Value);
                continue;
              case "L1L2L3":
                this.L1L2L3 = bool.Parse(node.Value);
                continue;
              default:
                // Unknown children are recorded and skipped, so an extra element does not stop the
                // remaining flags from loading.
                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node, "/"), ErrorWarningTypes.Warning));
                continue;
            }
          }
        }
        else
          this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
      }
      catch
      {
        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
      }
    }

    public void ClearErrors()
    {
      this.ErrorWarnings.Clear();
    }

    public List<ErrorWarning> GetErrors()
    {
      // A new list on each call, so the caller may add or remove entries without changing
      // ErrorWarnings.
      return new List<ErrorWarning>(this.ErrorWarnings);
    }

    /// <summary>
    /// Errors while clearing are swallowed; GetErrors and ClearErrors cannot be used afterwards.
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
