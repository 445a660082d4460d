/*
 * Keeps the selections for a search test as boolean flags, with the shot-related ones in a nested
 * Search_ShotsClass, and converts the whole set to and from XML. GetXml emits the flags in fixed
 * order and embeds the nested object's element inside a Search_Shots wrapper. LoadXml walks the
 * children by name and unwraps that element for Search_ShotsClass.LoadXml. Each object logs its
 * own load problems, which GetErrors gathers parent-first and ClearErrors resets at both levels.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
  public class Search_TestClass : IDisposable
  {
    public Search_TestClass()
    {
      this.ErrorWarnings = new List<ErrorWarning>();
      this.Search_Shots = new Search_ShotsClass();
    }

    /// <summary>
    /// Search_Shots is rebuilt through its Clone, so the copy and the source never share the nested
    /// object; the four booleans are copied directly.
    /// </summary>
    public Search_TestClass(Search_TestClass other)
    {
      this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
      this.Short_Table = other.Short_Table;
      this.Search_Lines = other.Search_Lines;
      this.Search_Shots = other.Search_Shots.Clone();
      this.Nominal_and_Act_Values = other.Nominal_and_Act_Values;
      this.Characteristic_Plane = other.Characteristic_Plane;
    }

    ~Search_TestClass()
    {
    }

    public string TagName => "Search_TestClass";
    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Short_Table { get; set; }
    public bool Search_Lines { get; set; }
    public Search_ShotsClass Search_Shots { get; set; }
    public bool Nominal_and_Act_Values { get; set; }
    public bool Characteristic_Plane { get; set; }

    /// <summary>
    /// Example: all four own flags false but Search_Shots.Vector_view true gives true, and all
    /// false at both levels gives false; throws if Search_Shots has been set to null.
    /// </summary>
    public bool _checked => 
      this.Short_Table ||
      this.Search_Lines ||
      this.Search_Shots._checked ||
      this.Nominal_and_Act_Values ||
      this.Characteristic_Plane;

    public Search_TestClass Clone()
    {
      return new Search_TestClass(this);
    }

    /// <summary>
    /// Nested output looks like
    /// &lt;Search_Shots&gt;&lt;Search_ShotsClass&gt;&lt;Details&gt;true&lt;/Details&gt;…&lt;/Search_ShotsClass&gt;&lt;/Search_Shots&gt;,
    /// the layout LoadXml expects when it takes the wrapper's first child.
    /// </summary>
    public XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(this.TagName));
      xElement.Add(new XElement(XName.Get("Short_Table"), this.Short_Table));
      xElement.Add(new XElement(XName.Get("Search_Lines"), this.Search_Lines));
      xElement.Add(new XElement(XName.Get("Search_Shots"), this.Search_Shots.GetXml(forReport)));
      xElement.Add(new XElement(XName.Get("Nominal_and_Act_Values"), this.Nominal_and_Act_Values));
      xElement.Add(new XElement(XName.Get("Characteristic_Plane"), this.Characteristic_Plane));
      return xElement;
    }

    public void LoadXml(XElement xElement)
    {
      try
      {
        if (xElement?.Name == XName.Get(this.TagName))
        {
          // Each child must be an element; a text or comment node makes the cast throw and stops
          // reading there. Order does not matter, and a name seen twice keeps the last value.
          for (XElement node = (XElement) xElement.FirstNode; node != null; node = (XElement) node.NextNode)
          {
            switch (node.Name.LocalName)
            {
              case "Short_Table":
                this.Short_Table = bool.Parse(node.Value);
                continue;
              case "Search_Lines":
                this.Search_Lines = bool.Parse(node.Value);
                continue;
              case "Search_Shots":
                // Warnings from the nested load stay in Search_Shots.ErrorWarnings and reach
                // callers only through GetErrors.
                this.Search_Shots.LoadXml(node.FirstNode as XElement);
                continue;
              case "Nominal_and_Act_Values":
                this.Nominal_and_Act_Values = bool.Parse(node.Value);
                continue;
              case "Characteristic_Plane":
                this.Characteristic_Plane = bool.Parse(node.Value);
                continue;
              default:
                // Logged with the unknown child's own path; the loop then moves on to its next
                // sibling.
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
        // One warning for the whole element whatever failed; for example
        // <Search_Lines>yes</Search_Lines> makes bool.Parse throw and lands here.
        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
      }
    }

    public void ClearErrors()
    {
      this.ErrorWarnings.Clear();
      this.Search_Shots.ClearErrors();
    }

    /// <summary>
    /// A fresh list of own warnings followed by nested ones; one here and two nested gives three.
    /// </summary>
    public List<ErrorWarning> GetErrors()
    {
      List<ErrorWarning> out_list = new List<ErrorWarning>(this.ErrorWarnings);
      out_list.AddRange(this.Search_Shots.GetErrors());
      return out_list;
    }

    /// <summary>
    /// Nulls both references, so the object cannot be cloned, serialized or queried afterwards;
    /// exceptions while cleaning up are ignored.
    /// </summary>
    public void Dispose()
    {
      try
      {
        this.ErrorWarnings?.Clear();
        this.ErrorWarnings = null;
        this.Search_Shots?.Dispose();
        this.Search_Shots = null;
      }
      catch
      {
      }
    }
  }

  /// <summary>
  /// Three flags stored beneath Search_TestClass; its element name Search_ShotsClass differs from
  /// the Search_Shots wrapper the parent writes around it.
  /// </summary>
  public class Search_ShotsClass : IDisposable
  {
    public Search_ShotsClass()
    {
      this.ErrorWarnings = new List<ErrorWarning>();
    }

    public Search_ShotsClass(Search_ShotsClass other)
    {
      this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
      this.Details = other.Details;
      this.Vector_view = other.Vector_view;
      this.Signal_view = other.Signal_view;
    }

    ~Search_ShotsClass()
    {
    }

    public string TagName => "Search_ShotsClass";
    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Details { get; set; }
    public bool Vector_view { get; set; }
    public bool Signal_view { get; set; }

    public bool _checked => 
      this.Details ||
      this.Vector_view ||
      this.Signal_view;

    public Search_ShotsClass Clone()
    {
      return new Search_ShotsClass(this);
    }

    public XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(this.TagName));
      xElement.Add(new XElement(XName.Get("Details"), this.Details));
      xElement.Add(new XElement(XName.Get("Vector_view"), this.Vector_view));
      xElement.Add(new XElement(XName.Get("Signal_view"), this.Signal_view));
      return xElement;
    }

    public void LoadXml(XElement xElement)
    {
      try
      {
        if (xElement?.Name == XName.Get(this.TagName))
        {
          for (XElement node = (XElement) xElement.FirstNode; node != null; node = (XElement) node.NextNode)
          {
            switch (node.Name.LocalName)
            {
              case "Details":
                this.Details = bool.Parse(node.Value);
                continue;
              case "Vector_view":
                this.Vector_view = bool.Parse(node.Value);
                continue;
              case "Signal_view":
                this.Signal_view = bool.Parse(node.Value);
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
      // A copy, so callers cannot change this object's warnings by editing the result.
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
