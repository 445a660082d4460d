using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    /// Display options for the vector view: five independent level flags, saved to and loaded from
    /// one XML element named by TagName.
    /// </summary>
    public class Vector_ViewClass : IDisposable
    {
        /// <summary>
        /// The element name written by GetXml and required by LoadXml. Changing it makes previously
        /// saved XML load as "Invalid element".
        /// </summary>
        public string TagName { get { return "Vector_ViewClass"; } }
        /// <summary>
        /// This is to load the values for the vector view
        /// there are 5 levels of this.
        /// </summary>
        public bool First { get; set; }
        /// <summary>
        /// This is to load the values for the vector view
        /// there are 5 levels of this.
        /// </summary>
        public bool Second { get; set; }
        /// <summary>
        /// This is to load the values for the vector view
        /// there are 5 levels of this.
        /// </summary>
        public bool Third { get; set; }
        /// <summary>
        /// This is to load the values for the vector view
        /// there are 5 levels of this.
        /// </summary>
        public bool Fourth { get; set; }
        /// <summary>
        /// This is to load the values for the vector view
        /// there are 5 levels of this.
        /// </summary>
        public bool Fifth { get; set; }
        /// <summary>
        ///  This is for checking if one or more has been selected for writing the customization to XML.
        ///  XML write is skipped if this is false
        /// </summary>
        public bool _checked 
        {
            // True when at least one of the five levels is set. False when all five are clear.
            get
            {
                return First || Second || Third || Fourth || Fifth;
            }
            // Sets or clears all five levels together. It cannot leave a mix.
            internal set
            {
                First = Second = Third = Fourth = Fifth = value;
            }
        }

        public List<ErrorWarning> ErrorWarnings {get;set;}
        /// <summary>
        /// Starts with an empty warning list and all levels false.
        /// </summary>
        public Vector_ViewClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copies the level flags and clones the warning list, so warnings added to the copy do not
        /// appear in the source.
        /// </summary>
        public Vector_ViewClass(Vector_ViewClass other)
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.First = other.First;
            this.Second = other.Second;
            this.Third = other.Third;
            this.Fourth = other.Fourth;
            this.Fifth = other.Fifth;
        }
        ~Vector_ViewClass()
        {
        }
        /// <summary>
        /// Returns an independent copy built by the copy constructor.
        /// </summary>
        public Vector_ViewClass Clone()
        {
            return new Vector_ViewClass(this);
        }
        /// <summary>
        /// Always writes all five levels, even when all are false. The XElement writes each value
        /// as "true" or "false", and bool.Parse in LoadXml reads those back. forReport is not used
        /// here.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("First"), this.First));
            xElement.Add(new XElement(XName.Get("Second"), this.Second));
            xElement.Add(new XElement(XName.Get("Third"), this.Third));
            xElement.Add(new XElement(XName.Get("Fourth"), this.Fourth));
            xElement.Add(new XElement(XName.Get("Fifth"), this.Fifth));
            
            return xElement;
        }
        /// <summary>
        /// Only child elements named in the switch change a flag. Flags with no matching child keep
        /// their current value.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null element or a different name skips loading and adds one "Invalid element"
                // warning instead.
                if (xElement?.Name == XName.Get(this.TagName))
                {
                    // The cast throws on any child node that is not an element, such as text or a
                    // comment. That jumps to the catch, so later children are not read, and flags
                    // already parsed keep their new values.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "First":
                                // bool.Parse accepts "true" or "false" in any letter case. Any
                                // other text throws and is reported by the catch.
                                this.First = bool.Parse(item.Value);
                                break;
                            case "Second":
                                this.Second = bool.Parse(item.Value);
                                break;
                            case "Third":
                                this.Third = bool.Parse(item.Value);
                                break;
                            case "Fourth":
                                this.Fourth = bool.Parse(item.Value);
                                break;
                            case "Fifth":
                                this.Fifth = bool.Parse(item.Value);
                                break;
                            default:
                                // An unknown child is recorded as a warning with its own path, and
                                // loading continues with the next sibling.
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
                // Any exception while loading becomes a single warning on this element. It is
                // never rethrown to the caller.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy, so callers cannot change the stored list through it.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        /// <summary>
        /// After Dispose, ErrorWarnings is null, and ClearErrors, GetErrors or LoadXml would throw.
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
