using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    ///  Global Vector Paths:
    ///    /// Pages/QuickConfig/Common:
    ///                Trip Time
    ///                State_sequencerView
    ///                Vector_view
    ///                Impedance_View
    ///                Detail_View
    ///            Pages/QuickConfig/Customizable:
    ///                Assessment
    ///                Summary
    ///                Comments
    ///                Custom_Image
    /// </summary>
    public class QuickClass : IDisposable
    {
        /// <summary>
        /// The element name required on load. Renaming it breaks previously saved files.
        /// </summary>
        public string TagName { get { return "QuickClass"; } }
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Trip_Time { get; set; }
        /*
         * Pages/QuickConfig/Common:    aka.   Standard options?
         */
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Detail_view { get; set; }
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Vector_view { get; set; }
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Impedance_View { get; set; }
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool State_view { get; set; }
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Assessment { get; set; }
        /*
         * Pages/QuickConfig/Customizable:  aka. Extra Data
         */
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Comment { get; set; }
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Summery { get; set; }
        /// <summary>
        /// This is to load the values for Quick Configuration
        /// There are 9 accross two different groups, common then Customizable
        /// </summary>
        public bool Custom_Image { get; set; }
        public List<ErrorWarning> ErrorWarnings {get;set;}
        
        /// <summary>
        ///  This is for checking if one or more has been selected for writing the data to XML.
        ///  XML write is skipped if this is false because it wouldn't contain anything.
        /// </summary>
        public bool _checked {
            // True when any of the nine flags is set.
            get
            {
                return Trip_Time || Detail_view || Vector_view || Impedance_View || State_view || Assessment || Comment|| Summery || Custom_Image;
            }
            // Sets or clears all nine flags together.
            internal set
            {
                Trip_Time = Detail_view = Vector_view = Impedance_View = State_view = Assessment = Comment = Summery = Custom_Image = value;
            }

        }

        /// <summary>
        /// All flags start false, and the warning list starts empty.
        /// </summary>
        public QuickClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copies all nine flags and clones the warning list.
        /// </summary>
        public QuickClass(QuickClass other)
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.Trip_Time = other.Trip_Time;
            this.Detail_view = other.Detail_view;
            this.Vector_view = other.Vector_view;
            this.Impedance_View = other.Impedance_View;
            this.State_view = other.State_view;
            this.Assessment = other.Assessment;
            this.Comment = other.Comment;
            this.Summery = other.Summery;
            this.Custom_Image = other.Custom_Image;
        }
        ~QuickClass()
        {
        }
        public QuickClass Clone()
        {
            return new QuickClass(this);
        }
        /// <summary>
        /// The child element names must match the LoadXml cases exactly, including letter case and
        /// spelling such as "Summery" and "Detail_view". A mismatch loads the value as an unknown
        /// element.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Trip_Time"), this.Trip_Time));
            xElement.Add(new XElement(XName.Get("Detail_view"), this.Detail_view));
            xElement.Add(new XElement(XName.Get("Vector_view"), this.Vector_view));
            xElement.Add(new XElement(XName.Get("Impedance_View"), this.Impedance_View));
            xElement.Add(new XElement(XName.Get("State_view"), this.State_view));
            xElement.Add(new XElement(XName.Get("Assessment"), this.Assessment));
            xElement.Add(new XElement(XName.Get("Comment"), this.Comment));
            xElement.Add(new XElement(XName.Get("Summery"), this.Summery));
            xElement.Add(new XElement(XName.Get("Custom_Image"), this.Custom_Image));
            
            return xElement;
        }
        /// <summary>
        /// Missing children leave their flags unchanged, so loading into a used instance can keep
        /// earlier values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(this.TagName))
                {
                    // The cast throws on a child node that is not an element. The catch then stops
                    // the loop, and flags already read stay set.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "Trip_Time":
                                // bool.Parse throws on text other than true or false, ignoring
                                // letter case. Empty text also throws.
                                this.Trip_Time = bool.Parse(item.Value);
                                break;
                            case "Detail_view":
                                this.Detail_view = bool.Parse(item.Value);
                                break;
                            case "Vector_view":
                                this.Vector_view = bool.Parse(item.Value);
                                break;
                            case "Impedance_View":
                                this.Impedance_View = bool.Parse(item.Value);
                                break;
                            case "State_view":
                                this.State_view = bool.Parse(item.Value);
                                break;
                            case "Assessment":
                                this.Assessment = bool.Parse(item.Value);
                                break;
                            case "Comment":
                                this.Comment = bool.Parse(item.Value);
                                break;
                            case "Summery":
                                this.Summery = bool.Parse(item.Value);
                                break;
                            case "Custom_Image":
                                this.Custom_Image = bool.Parse(item.Value);
                                break;
                            default:
                                // The warning records the path of the unknown child, while the
                                // third field holds the parent's name.
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(item, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Added when the element is null or has another name. No flag changes.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Every exception is turned into one warning. Nothing propagates to the caller.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy of the warnings rather than the stored list.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        /// <summary>
        /// Leaves ErrorWarnings null, so later calls to ClearErrors, GetErrors or LoadXml throw.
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
