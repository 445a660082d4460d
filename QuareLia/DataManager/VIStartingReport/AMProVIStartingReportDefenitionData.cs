/*
 * Holds which items go into a VI starting report, as a tree of section objects made of bool flags
 * and nested sections, and moves that tree to and from XML. The root builds every section in its
 * constructor and deep-copies them in the copy constructor. It hands each operation down the tree:
 * GetXml and LoadXml recurse through the sections, ClearErrors and GetErrors reach each section's
 * warning list, and Dispose tears the tree down. Load problems never escape LoadXml; they are
 * stored as warnings in the ErrorWarnings list of the object that met them and come back through
 * GetErrors. After Dispose the sections are null, so the object must not be used again.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
  public class AMProVIStartingReportDefenitionData : ReportDefenitionData, IDisposable
  {
    /// <summary>
    /// Creates every section with all flags false, so the other members can use them without null
    /// checks; title is passed to the base type.
    /// </summary>
    public AMProVIStartingReportDefenitionData(string title = "") : base(title)
    {
      ErrorWarnings = new List<ErrorWarning>();
      Abstract = new AbstractClass();
      Test_Object___General_Data = new Test_Object___General_DataClass();
      Test_Object___VI_Starting_Parameters = new Test_Object___VI_Starting_ParametersClass();
      Hardware_Configuration = new Hardware_ConfigurationClass();
      Test_Settings = new Test_SettingsClass();
      Test_Results = new Test_ResultsClass();
    }
    /// <summary>
    /// Deep copy: each section is cloned rather than shared, so toggling a flag on the copy leaves
    /// other unchanged. Warnings are copied through Utilities.Clone and the bool is copied by
    /// value.
    /// </summary>
    public AMProVIStartingReportDefenitionData(AMProVIStartingReportDefenitionData other) : base(other)
    {
      this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
      this.Abstract = other.Abstract.Clone();
      this.Test_Object___General_Data = other.Test_Object___General_Data.Clone();
      this.Test_Object___VI_Starting_Parameters = other.Test_Object___VI_Starting_Parameters.Clone();
      this.Hardware_Configuration = other.Hardware_Configuration.Clone();
      this.Linked_XRIO_References = other.Linked_XRIO_References;
      this.Test_Settings = other.Test_Settings.Clone();
      this.Test_Results = other.Test_Results.Clone();
    }
    ~AMProVIStartingReportDefenitionData()
    {
    }
    /// <summary>
    /// Root element name; LoadXml accepts only an element with exactly this name.
    /// </summary>
    public string TagName { get { return "DorvaVioVIStartingClass"; } }


    // Data
    public List<ErrorWarning> ErrorWarnings { get; set; }
    // Data
    public AbstractClass Abstract { get; set; }
    // Data
    public Test_Object___General_DataClass Test_Object___General_Data { get; set; }
    // Data
    public Test_Object___VI_Starting_ParametersClass Test_Object___VI_Starting_Parameters { get; set; }
    // Data
    public Hardware_ConfigurationClass Hardware_Configuration { get; set; }
    // Data
    public bool Linked_XRIO_References { get; set; }
    // Data
    public Test_SettingsClass Test_Settings { get; set; }
    // Data
    public Test_ResultsClass Test_Results { get; set; }
    

    /// <summary>
    /// True when at least one flag anywhere in the tree is set. Example: if only
    /// Abstract.Date_and_Time.Format_Type.Persian is true, each level's OR passes that up and this
    /// returns true; with every flag false it returns false.
    /// </summary>
    public bool _checked
    {
      get
      {
        return Abstract._checked || Test_Object___General_Data._checked ||
                Test_Object___VI_Starting_Parameters._checked || Hardware_Configuration._checked ||
                Linked_XRIO_References || Test_Settings._checked || Test_Results._checked;
      }
    }
    /// <summary>
    /// Returns the deep copy typed as object, so callers must cast it back.
    /// </summary>
    public override object Clone()
    {
      return new AMProVIStartingReportDefenitionData(this);
    }
    /// <summary>
    /// Writes the base element first, then one wrapper element per section holding that section's
    /// own element, e.g.
    /// &lt;Abstract&gt;&lt;AbstractClass&gt;…&lt;/AbstractClass&gt;&lt;/Abstract&gt;. LoadXml
    /// depends on both the first position and this wrapping. The bool is written as text, so false
    /// becomes "false".
    /// </summary>
    public override XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(TagName));

      xElement.Add(base.GetXml(forReport));

      xElement.Add(new XElement(XName.Get("Abstract"), Abstract.GetXml(forReport)));
      xElement.Add(new XElement(XName.Get("Test_Object___General_Data"), Test_Object___General_Data.GetXml(forReport)));
      xElement.Add(new XElement(XName.Get("Test_Object___VI_Starting_Parameters"), Test_Object___VI_Starting_Parameters.GetXml(forReport)));
      xElement.Add(new XElement(XName.Get("Hardware_Configuration"), Hardware_Configuration.GetXml(forReport)));
      xElement.Add(new XElement(XName.Get("Linked_XRIO_References"), Linked_XRIO_References));
      xElement.Add(new XElement(XName.Get("Test_Settings"), Test_Settings.GetXml(forReport)));
      xElement.Add(new XElement(XName.Get("Test_Results"), Test_Results.GetXml(forReport)));

      return xElement;
    }
    public override void LoadXml(XElement xElement)
    {
      try
      {
        // A null element, or one with another name, is not loaded and adds an "Invalid element"
        // warning; current values are kept.
        if (xElement?.Name == TagName)
        {
          // The first child is always treated as the base element, whatever its name. If there are
          // no children it is null, the NextNode access below throws, and the catch turns that
          // into a warning.
          XElement xNode = (XElement)xElement.FirstNode;
          base.LoadXml(xNode);

          // After the base element, children are matched by name, so their order does not matter.
          // A missing child leaves its current value, and a repeated one is loaded again over the
          // first.
          xNode = (XElement)xNode.NextNode;
          while (xNode != null)
          {
            switch (xNode.Name.LocalName)
            {
              case "Abstract":
                // Each section receives the first child of its wrapper; an empty wrapper passes
                // null, which that section logs as "Invalid element".
                Abstract.LoadXml(xNode.FirstNode as XElement);
                break;
              case "Test_Object___General_Data":
                Test_Object___General_Data.LoadXml(xNode.FirstNode as XElement);
                break;
              case "Test_Object___VI_Starting_Parameters":
                Test_Object___VI_Starting_Parameters.LoadXml(xNode.FirstNode as XElement);
                break;
              case "Hardware_Configuration":
                Hardware_Configuration.LoadXml(xNode.FirstNode as XElement);
                break;
              case "Linked_XRIO_References":
                // bool.Parse ignores case and surrounding spaces, so "True" works, but "1" or
                // empty text throws and stops the rest of the load.
                Linked_XRIO_References = bool.Parse(xNode.Value);
                break;
              case "Test_Settings":
                Test_Settings.LoadXml(xNode.FirstNode as XElement);
                break;
              case "Test_Results":
                Test_Results.LoadXml(xNode.FirstNode as XElement);
                break;
              default:
                // An unknown child is recorded with that child's path and skipped; the walk goes
                // on.
                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                  xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                break;
            }

            // This cast throws if the next sibling is not an element, such as an XML comment, and
            // the catch then ends the walk.
            xNode = (XElement)xNode.NextNode;
          }
        }
        else
        {
          ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
        }
      }
      catch
      {
        // Any exception ends the walk. Values set before it stay, and only this one warning is
        // added, with no detail of the cause.
        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                          xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
      }
    }
    /// <summary>
    /// Empties this list and every section's list; do this before a reload, since LoadXml only
    /// appends.
    /// </summary>
    public override void ClearErrors()
    {
      ErrorWarnings.Clear();

      Abstract.ClearErrors();
      Test_Object___General_Data.ClearErrors();
      Test_Object___VI_Starting_Parameters.ClearErrors();
      Hardware_Configuration.ClearErrors();
      Test_Settings.ClearErrors();
      Test_Results.ClearErrors();
    }
    /// <summary>
    /// Returns a new list: this object's warnings first, then each section's in the order written
    /// here, so the stored lists are not exposed.
    /// </summary>
    public override List<ErrorWarning> GetErrors()
    {
      List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);

      list.AddRange(Abstract.GetErrors());
      list.AddRange(Test_Object___General_Data.GetErrors());
      list.AddRange(Test_Object___VI_Starting_Parameters.GetErrors());
      list.AddRange(Hardware_Configuration.GetErrors());
      list.AddRange(Test_Settings.GetErrors());
      list.AddRange(Test_Results.GetErrors());
      return list;
    }
    /// <summary>
    /// Calling it twice does no harm, since each member is checked for null, and any exception is
    /// swallowed. Afterwards every section is null, so the other members throw
    /// NullReferenceException.
    /// </summary>
    public override void Dispose()
    {
      try
      {
        if (ErrorWarnings != null) { ErrorWarnings.Clear(); ErrorWarnings = null; }

        if (Abstract != null) { Abstract.Dispose(); Abstract = null; }
        if (Test_Object___General_Data != null) { Test_Object___General_Data.Dispose(); Test_Object___General_Data = null; }
        if (Test_Object___VI_Starting_Parameters != null) { Test_Object___VI_Starting_Parameters.Dispose(); Test_Object___VI_Starting_Parameters = null; }
        if (Hardware_Configuration != null) { Hardware_Configuration.Dispose(); Hardware_Configuration = null; }
        if (Test_Settings != null) { Test_Settings.Dispose(); Test_Settings = null; }
        if (Test_Results != null) { Test_Results.Dispose(); Test_Results = null; }
      }
      catch { }
    }

  }
}
