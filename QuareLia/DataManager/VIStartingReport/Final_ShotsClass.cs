/*
 * Stores two boolean flags with a list of load warnings and converts them to and from an XElement
 * named after TagName, one child element per flag. LoadXml fills the flags from such an element
 * and records malformed input as warnings instead of throwing; _checked is true when either flag
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
  public class Final_ShotsClass : IDisposable
  {
    public Final_ShotsClass()
    {
      this.ErrorWarnings = new List<ErrorWarning>();
    }

    public Final_ShotsClass(Final_ShotsClass other)
    {
      this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
      this.Cursor_Data = other.Cursor_Data;
      this.Signal_View = other.Signal_View;
    }

    ~Final_ShotsClass()
    {
    }

    public string TagName => "Final_ShotsClass";
    public List<ErrorWarning> ErrorWarnings { get; set; }

    public bool Cursor_Data { get; set; }
    public bool Signal_View { get; set; }

    public bool _checked => 
      this.Cursor_Data ||
      this.Signal_View;

    public Final_ShotsClass Clone()
    {
      return new Final_ShotsClass(this);
    }

    /// <summary>
    /// For Cursor_Data true and Signal_View false the result is
    /// &lt;Final_ShotsClass&gt;&lt;Cursor_Data&gt;true&lt;/Cursor_Data&gt;&lt;Signal_View&gt;false&lt;/Signal_View&gt;&lt;/Final_ShotsClass&gt;;
    /// forReport has no effect here.
    /// </summary>
    public XElement GetXml(bool forReport = false)
    {
      XElement xElement = new XElement(XName.Get(this.TagName));
      xElement.Add(new XElement(XName.Get("Cursor_Data"), this.Cursor_Data));
      xElement.Add(new XElement(XName.Get("Signal_View"), this.Signal_View));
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
            // Names are compared exactly, so a child named Signal_view with a lowercase v falls to
            // the default branch as unknown.
            switch (node.Name.LocalName)
            {
              case "Cursor_Data":
                this.Cursor_Data = bool.Parse(node.Value);
                continue;
              case "Signal_View":
                this.Signal_View = bool.Parse(node.Value);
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
        // Reached when a child is not an element or its text is not a boolean; flags parsed before
        // the failure keep their new values.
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
    /// Clearing before nulling also empties the list for anyone still holding it through the
    /// ErrorWarnings getter; ClearErrors and GetErrors would throw afterwards.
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
