/*
 * Groups three sets of checkboxes (Show_Calculated, Knee_Point and Lissajous) into one object that
 * is copied, written to XML, read back and released as a unit. Each public operation passes down
 * to the three children in the same fixed order. The children own their values and warning lists,
 * while this class adds only the wrapper elements and its own warnings. GetXml nests each child's
 * element inside a wrapper named after the property, and LoadXml removes that same layer before
 * passing the inner element down. GetErrors merges this level's warnings with the children's, and
 * ClearErrors empties all four lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Extra_Test_ResultClass : IDisposable
    {

        public string TagName { get { return "Extra_Test_ResultClass"; } }
        /// <summary>
        /// Warnings raised while reading XML at this level only. Each child keeps its own list, and
        /// GetErrors merges them in.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Object for data "Show Calculated"
        /// </summary>
        public Show_CalculatedClass Show_Calculated { get; set; }
        /// <summary>
        /// Object for data "Knee Point"
        /// </summary>
        public Knee_PointClass Knee_Point { get; set; }
        /// <summary>
        /// Object for data "Lissajous"
        /// </summary>
        public LissajousClass Lissajous { get; set; }

        /// <summary>
        ///  This is for checking if one or more has been selected for writing the data to XML.
        ///  XML write is skipped if this is false because it wouldn't contain anything.
        /// </summary>
        public bool _checked
        {
            get
            {
                // True when any box in any of the three children is ticked. For example, only
                // Lissajous.Main_Graph set to true gives true. Reading it needs all three children
                // to be non-null.
                return Show_Calculated._checked || Knee_Point._checked || Lissajous._checked;
            }
            internal set
            {
                // Passes the same value down through each child's own setter, so every box in the
                // whole group ends up ticked or cleared together.
                Show_Calculated._checked = Knee_Point._checked = Lissajous._checked = value;
            }
        }

        public Extra_Test_ResultClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Show_Calculated = new Show_CalculatedClass();
            Knee_Point = new Knee_PointClass();
            Lissajous = new LissajousClass();
        }
        /// <summary>
        /// Deep copy: each child is copied through its own Clone, not shared, so changing the
        /// copy's boxes leaves the source untouched. other and its children must not be null.
        /// </summary>
        public Extra_Test_ResultClass(Extra_Test_ResultClass other)
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.Show_Calculated = other.Show_Calculated.Clone();
            this.Knee_Point = other.Knee_Point.Clone();
            this.Lissajous = other.Lissajous.Clone();
        }
        ~Extra_Test_ResultClass()
        {
        }
        public Extra_Test_ResultClass Clone()
        {
            return new Extra_Test_ResultClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            // Each child is wrapped, giving for example
            // <Show_Calculated><Show_CalculatedClass>...</Show_CalculatedClass></Show_Calculated>,
            // and LoadXml depends on this extra layer. The output is the same whatever _checked
            // is.
            xElement.Add(new XElement(XName.Get("Show_Calculated"), this.Show_Calculated.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Knee_Point"), this.Knee_Point.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Lissajous"), this.Lissajous.GetXml(forReport)));
            
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(this.TagName))
                {
                    // Children missing from the XML keep their current values. The cast to
                    // XElement throws on a text or comment child. Control then passes to the catch
                    // below, and the remaining children are not read.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "Show_Calculated":
                                // Passes the wrapper's first child. If it is missing or not an
                                // element, the as cast gives null, and the child class records its
                                // own Invalid element warning instead of throwing.
                                this.Show_Calculated.LoadXml(item.FirstNode as XElement);
                                break;
                            case "Knee_Point":
                                this.Knee_Point.LoadXml(item.FirstNode as XElement);
                                break;
                            case "Lissajous":
                                this.Lissajous.LoadXml(item.FirstNode as XElement);
                                break;
                            default:
                                // An unknown name is recorded as a warning that carries the stray
                                // item's path, and the loop goes on, so the recognised siblings
                                // are still read.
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
                // Any exception while walking the children ends here as one warning for the whole
                // element. Children that were already loaded keep their new values.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            this.Show_Calculated.ClearErrors();
            this.Knee_Point.ClearErrors();
            this.Lissajous.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Starts from a copy of this level's warnings, then appends each child's in the order
            // Show_Calculated, Knee_Point, Lissajous. The caller gets a new list, so changing it
            // does not touch the stored ones.
            List<ErrorWarning> ErrorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
            ErrorWarnings.AddRange(this.Show_Calculated.GetErrors());
            ErrorWarnings.AddRange(this.Knee_Point.GetErrors());
            ErrorWarnings.AddRange(this.Lissajous.GetErrors());
            return ErrorWarnings;
        }
        public void Dispose()
        {
            try
            {
                // After Dispose the list and the children are null, so ClearErrors, GetErrors,
                // GetXml and _checked must not be called again. The null-conditional calls let a
                // second Dispose run without error.
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                this.Show_Calculated?.Dispose();
                this.Show_Calculated = null;
                this.Knee_Point?.Dispose();
                this.Knee_Point = null;
                this.Lissajous?.Dispose();
                this.Lissajous = null;
            }
            catch
            {
            }
        }
    }
}
