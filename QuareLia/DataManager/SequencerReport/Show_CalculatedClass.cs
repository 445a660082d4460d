/*
 * Keeps four checkbox states for the calculated-signals options and turns them into an XML element
 * with one bool child per box, or reads them back from one. GetXml writes all four children
 * regardless of their values. LoadXml updates only the flags whose children it finds, and collects
 * warnings for anything else. _checked answers whether any of the four is ticked, and setting it
 * ticks or clears all of them. Warnings stay in ErrorWarnings until ClearErrors, and GetErrors
 * hands out a copy.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    ///  Global Calculated Path:
    ///    Calculated/Signals:
    ///                Signals
    ///                Value_Table
    ///                Calculate_graph
    ///                Selected_Signals
    /// </summary>
    public class Show_CalculatedClass : IDisposable
    {

        public string TagName { get { return "Show_CalculatedClass"; } }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Signals { get; set; }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Value_Table { get; set; }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Calculated_Graph { get; set; }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Selected_Signals { get; set; }

        /// <summary>
        /// Filled only by LoadXml, emptied by ClearErrors and set to null by Dispose.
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
                // For example, only Value_Table true gives true. All four false gives false, which
                // is the only false case.
                return Signals || Value_Table || Calculated_Graph || Selected_Signals;
            }
            internal set
            {
                // These three statements give all four boxes the same value, matching the four
                // flags the getter checks. After setting false, every box and the getter read
                // false.
                Calculated_Graph = Selected_Signals = value;
                Value_Table = value;
                Signals = value;
            }
        }

        public Show_CalculatedClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copies each of the four flags and the warning list. other must not be null.
        /// </summary>
        public Show_CalculatedClass(Show_CalculatedClass other)
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.Signals = other.Signals;
            this.Value_Table = other.Value_Table;
            this.Calculated_Graph = other.Calculated_Graph;
            this.Selected_Signals = other.Selected_Signals;
        }
        ~Show_CalculatedClass()
        {
        }
        public Show_CalculatedClass Clone()
        {
            return new Show_CalculatedClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            // XElement turns each bool into lowercase text such as <Signals>true</Signals>. The
            // four children are always present, even when all are false.
            xElement.Add(new XElement(XName.Get("Signals"), this.Signals));
            xElement.Add(new XElement(XName.Get("Value_Table"), this.Value_Table));
            xElement.Add(new XElement(XName.Get("Calculated_Graph"), this.Calculated_Graph));
            xElement.Add(new XElement(XName.Get("Selected_Signals"), this.Selected_Signals));
            
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null or differently named element skips reading entirely and adds one Invalid
                // element warning, leaving all four flags unchanged.
                if (xElement?.Name == XName.Get(this.TagName))
                {
                    // Loops over direct children only. A text or comment child fails the cast,
                    // sends control to the catch and skips every later sibling.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "Signals":
                                // Case-insensitive parse: True and true both work. Non-boolean
                                // text throws, and the catch turns it into a warning.
                                this.Signals = bool.Parse(item.Value);
                                break;
                            case "Value_Table":
                                this.Value_Table = bool.Parse(item.Value);
                                break;
                            case "Calculated_Graph":
                                this.Calculated_Graph = bool.Parse(item.Value);
                                break;
                            case "Selected_Signals":
                                this.Selected_Signals = bool.Parse(item.Value);
                                break;
                            default:
                                // For example, a child named Calculate_graph does not match
                                // Calculated_Graph and lands here as an Unknown element warning,
                                // so Calculated_Graph keeps its old value.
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
                // One warning covers the whole element. Flags already assigned in this call are
                // not undone.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Hands back a fresh list, so callers such as Extra_Test_ResultClass can append to it
            // without changing this one.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        public void Dispose()
        {
            try
            {
                // Leaves ErrorWarnings null, so ClearErrors and GetErrors must not follow. Calling
                // Dispose again is allowed because of the ?.
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
