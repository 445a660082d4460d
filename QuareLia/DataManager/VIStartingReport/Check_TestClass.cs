/*
 * Holds a set of on/off selections as boolean flags, with two of them kept in a nested
 * TablesClass, and turns them into an XElement tree and back. GetXml writes each flag as a child
 * element and wraps the nested object's own element in a Tables element. LoadXml reads the same
 * shape and unwraps that element before handing it to TablesClass.LoadXml. Load problems are
 * recorded as ErrorWarning entries in each object's own list rather than thrown; GetErrors merges
 * both lists and ClearErrors empties both.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
  public class Check_TestClass : IDisposable
  {
    public Check_TestClass()
    {
      this.ErrorWarnings = new List<ErrorWarning>();
      this.Tables = new TablesClass();
    }

    /// <summary>
    /// Copies the flags by value and builds a separate Tables through TablesClass.Clone, so
    /// changing the copy's nested flags leaves the source untouched; other.Tables must not be null,
    /// as it is after Dispose.
    /// </summary>
    public Check_TestClass(Check_TestClass other)
    {
      this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
      this.Short_Table = other.Short_Table;
      this.Tables = other.Tables.Clone();
      this.Characteristic_Plane = other.Characteristic_Plane;
    }

    ~Check_TestClass()
    {
    }

    public string TagName => "Check_TestClass";
    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Short_Table { get; set; }
    public TablesClass Tables { get; set; }
    public bool Characteristic_Plane { get; set; }

    public bool _checked => 
      this.Short_Table ||
      this.Tables._checked ||
      this.Characteristic_Plane;

    public Check_TestClass Clone()
    {
      return new Check_TestClass(this);
    }

    /// <summary>
    /// Produces
    /// &lt;Check_TestClass&gt;&lt;Short_Table&gt;false&lt;/Short_Table&gt;&lt;Tables&gt;&lt;TablesClass&gt;…&lt;/TablesClass&gt;&lt;/Tables&gt;&lt;Characteristic_Plane&gt;true&lt;/Characteristic_Plane&gt;&lt;/Check_TestClass&gt;;
    /// bool content is written as lowercase true or false, which bool.Parse reads back because it
    /// ignores case.
    /// </summary>
    public XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(this.TagName));
      xElement.Add(new XElement(XName.Get("Short_Table"), this.Short_Table));
      xElement.Add(new XElement(XName.Get("Tables"), this.Tables.GetXml(forReport)));
      xElement.Add(new XElement(XName.Get("Characteristic_Plane"), this.Characteristic_Plane));
      return xElement;
    }

    public void LoadXml(XElement xElement)
    {
      try
      {
        if (xElement?.Name == XName.Get(this.TagName))
        {
          // The casts expect every child node to be an element, so a text or comment child throws
          // and the catch ends the read. Children may come in any order, a missing one leaves its
          // flag unchanged, and a repeated one overwrites the earlier value.
          for (XElement node = (XElement) xElement.FirstNode; node != null; node = (XElement) node.NextNode)
          {
            switch (node.Name.LocalName)
            {
              case "Short_Table":
                // Accepts true or false in any letter case with surrounding white space; text such
                // as 1 or an empty value throws.
                this.Short_Table = bool.Parse(node.Value);
                continue;
              case "Tables":
                // Passes the TablesClass element inside the wrapper; an empty wrapper yields null,
                // which TablesClass logs as an invalid element in its own list, not in this one.
                this.Tables.LoadXml(node.FirstNode as XElement);
                continue;
              case "Characteristic_Plane":
                this.Characteristic_Plane = bool.Parse(node.Value);
                continue;
              default:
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
        // Any failure, including a bad boolean in one child, becomes a single warning that points
        // at this root element; flags already parsed keep their new values.
        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
      }
    }

    public void ClearErrors()
    {
      this.ErrorWarnings.Clear();
      this.Tables.ClearErrors();
    }

    public List<ErrorWarning> GetErrors()
    {
      // Own entries come first, then the nested ones, in a new list, so a later ClearErrors or
      // Dispose does not empty what the caller holds.
      List<ErrorWarning> out_list = new List<ErrorWarning>(this.ErrorWarnings);
      out_list.AddRange(this.Tables.GetErrors());
      return out_list;
    }

    /// <summary>
    /// Leaves ErrorWarnings and Tables null, so GetErrors, ClearErrors, GetXml and _checked would
    /// throw afterwards; errors during cleanup are swallowed.
    /// </summary>
    public void Dispose()
    {
      try
      {
        this.ErrorWarnings?.Clear();
        this.ErrorWarnings = null;
        this.Tables?.Dispose();
        this.Tables = null;
      }
      catch
      {
      }
    }
  }

  public class TablesClass : IDisposable
  {
    public TablesClass()
    {
      this.ErrorWarnings = new List<ErrorWarning>();
    }

    public TablesClass(TablesClass other)
    {
      this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
      this.Check_Lines = other.Check_Lines;
      this.Check_Shots = other.Check_Shots;
    }

    ~TablesClass()
    {
    }

    public string TagName => "TablesClass";
    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Check_Lines { get; set; }
    public bool Check_Shots { get; set; }

    public bool _checked => 
      this.Check_Lines ||
      this.Check_Shots;

    public TablesClass Clone()
    {
      return new TablesClass(this);
    }

    public XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(this.TagName));
      xElement.Add(new XElement(XName.Get("Check_Lines"), this.Check_Lines));
      xElement.Add(new XElement(XName.Get("Check_Shots"), this.Check_Shots));
      return xElement;
    }

    public void LoadXml(XElement xElement)
    {
      try
      {
        // TablesClass expects its own element here, not the Tables wrapper, which is why the
        // parent passes the wrapper's first child.
        if (xElement?.Name == XName.Get(this.TagName))
        {
          for (XElement node = (XElement) xElement.FirstNode; node != null; node = (XElement) node.NextNode)
          {
            switch (node.Name.LocalName)
            {
              case "Check_Lines":
                this.Check_Lines = bool.Parse(node.Value);
                continue;
              case "Check_Shots":
                this.Check_Shots = bool.Parse(node.Value);
                continue;
              default:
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
      return new List<ErrorWarning>(this.ErrorWarnings);
    }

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
