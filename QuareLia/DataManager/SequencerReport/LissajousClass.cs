/*
 * Stores the two Lissajous checkbox states and moves them to and from an XML element that has one
 * bool child per box. Writing always emits both children. Reading sets only the flags it finds and
 * records warnings for names it does not know, wrong root names and parse failures. _checked
 * reports whether either box is ticked and can tick or clear both together.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    ///  Global Lissajous Path:
    ///    Extra_Test_Result/Liss        
    ///                Selected_Signals
    ///                Main_Graph
    /// </summary>
    public class LissajousClass : IDisposable
    {
        public string TagName { get { return "LissajousClass"; } }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Selected_Signals { get; set; }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Main_Graph { get; set; }
        /// <summary>
        /// Warnings collected by LoadXml. They build up across calls until ClearErrors, and the
        /// list is null after Dispose.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings {get;set;}
        
        /// <summary>
        ///  This is for checking if one or more has been selected for writing the data to XML.
        ///  XML write is skipped if this is false because it wouldn't contain anything.
        /// </summary>
        public bool _checked
        {
            get
            {
                // Selected_Signals false and Main_Graph true gives true. Only when both are false
                // does the group count as empty.
                return Selected_Signals || Main_Graph;
            }
            internal set
            {
                // Chained assignment: both boxes get the same value, so setting false makes the
                // getter return false.
                Selected_Signals = Main_Graph = value;
            }
        }

        public LissajousClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        public LissajousClass(LissajousClass other)
        {
            // Field-by-field copy. The source must not be null.
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.Selected_Signals = other.Selected_Signals;
            this.Main_Graph = other.Main_Graph;
        }
        ~LissajousClass()
        {
        }
        public LissajousClass Clone()
        {
            return new LissajousClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            // Both children are written even when false. For example, with only Main_Graph ticked
            // the element is
            // <LissajousClass><Selected_Signals>false</Selected_Signals><Main_Graph>true</Main_Graph></LissajousClass>.
            xElement.Add(new XElement(XName.Get("Selected_Signals"), this.Selected_Signals));
            xElement.Add(new XElement(XName.Get("Main_Graph"), this.Main_Graph));

            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // The root must be named LissajousClass. Otherwise nothing is read and a single
                // Invalid element warning is added.
                if (xElement?.Name == XName.Get(this.TagName))
                {
                    // Walks the direct children in document order. The explicit cast throws on a
                    // text or comment node, which ends the walk through the catch below.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "Selected_Signals":
                                // bool.Parse ignores case, so the lowercase true and false written
                                // by GetXml read back. Any other text throws, and the catch adds a
                                // warning.
                                this.Selected_Signals = bool.Parse(item.Value);
                                break;
                            case "Main_Graph":
                                this.Main_Graph = bool.Parse(item.Value);
                                break;
                            default:
                                // Unrecognised children are reported with their own path and then
                                // skipped, so the loop carries on with the next sibling.
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(item, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Flags that were set before the failure keep their new values. There is no
                // rollback.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // A copy, so the caller can merge or change it freely.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        public void Dispose()
        {
            try
            {
                // Clears and then drops the list, after which ClearErrors and GetErrors must not
                // be called. The ?. lets Dispose run twice.
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
