using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    /// "Recorder Done" button should active only if at least one button in this box checked.
    /// </summary>
    public class Current_StateClass : IDisposable
    {
        /// <summary>
        /// The element name that LoadXml requires. Saved XML depends on it staying the same.
        /// </summary>
        public string TagName { get { return "Current_StateClass"; } }
        public List<ErrorWarning> ErrorWarnings {get;set;}

        /// <summary>
        /// This is to load the values for the current state view
        /// only one contains a value.
        /// </summary>
        public bool Trip_Time {get;set;}
        /// <summary>
        /// This is to load the values for the current state view
        /// only one contains a value.
        /// </summary>
        public bool Detail_View { get; set; }
        /// <summary>
        /// This is to load the values for the current state view
        /// only one contains a value.
        /// </summary>
        public Vector_ViewClass Vector_View { get; set; }
        /// <summary>
        /// This is to load the values for the current state view
        /// only one contains a value.
        /// </summary>
        public bool Impedance_View { get; set; }
        /// <summary>
        /// This is to load the values for the current state view
        /// only one contains a value.
        /// </summary>
        public bool Measurement { get; set; }
        /// <summary>
        /// This is to load the values for the current state view
        /// only one contains a value.
        /// </summary>
        public bool Signal_View { get; set; }

        /// <summary>
        /// Is a state checked?
        /// this tells the program to keep from loading an empty state to xml.
        /// note:  done this way because the logic in the table controls it completely.
        /// </summary>
        public bool _checked 
        {
            // True when any flag is set or any vector level is set. Vector_View must not be null
            // here.
            get
            {
                return Trip_Time || Detail_View ||Vector_View._checked || Impedance_View || Measurement || Signal_View;
            }
            // The value also reaches all five vector levels through the nested _checked setter.
            internal set
            {
                Trip_Time = Detail_View = Vector_View._checked = Impedance_View = Measurement = Signal_View = value;
            }
        }

        /// <summary>
        /// Vector_View is created here, so _checked, GetXml and ClearErrors can use it without a
        /// null check.
        /// </summary>
        public Current_StateClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Vector_View = new Vector_ViewClass();
        }
        /// <summary>
        /// Makes a deep copy: Vector_View is cloned rather than shared, so edits to the copy leave
        /// the source unchanged.
        /// </summary>
        public Current_StateClass(Current_StateClass other)
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.Trip_Time = other.Trip_Time;
            this.Detail_View = other.Detail_View;
            this.Vector_View = other.Vector_View.Clone();
            this.Impedance_View = other.Impedance_View;
            this.Measurement = other.Measurement;
            this.Signal_View = other.Signal_View;
        }
        ~Current_StateClass()
        {
        }
        public Current_StateClass Clone()
        {
            return new Current_StateClass(this);
        }
        /// <summary>
        /// The vector levels sit one level deeper, as a Vector_View element that wraps the
        /// Vector_ViewClass element. LoadXml unwraps that extra level.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Trip_Time"), this.Trip_Time));
            xElement.Add(new XElement(XName.Get("Detail_View"), this.Detail_View));
            xElement.Add(new XElement(XName.Get("Vector_View"), this.Vector_View.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Impedance_View"), this.Impedance_View));
            xElement.Add(new XElement(XName.Get("Measurement"), this.Measurement));
            xElement.Add(new XElement(XName.Get("Signal_View"), this.Signal_View));
            
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(this.TagName))
                {
                    // The cast throws on child nodes that are not elements. The catch records
                    // this, and the remaining children stay unread.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "Trip_Time":
                                this.Trip_Time = bool.Parse(item.Value);
                                break;
                            case "Detail_View":
                                this.Detail_View = bool.Parse(item.Value);
                                break;
                            case "Vector_View":
                                // Passes the wrapped first child. If it is missing or has the
                                // wrong name, the warning is added to Vector_View's own list, not
                                // to this one.
                                this.Vector_View.LoadXml(item.FirstNode as XElement);
                                break;
                            case "Impedance_View":
                                this.Impedance_View = bool.Parse(item.Value);
                                break;
                            case "Measurement":
                                this.Measurement = bool.Parse(item.Value);
                                break;
                            case "Signal_View":
                                this.Signal_View = bool.Parse(item.Value);
                                break;
                            default:
                                // An unknown child is recorded as a warning and skipped. Loading
                                // continues with the next sibling.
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
                // Errors thrown inside the nested LoadXml are caught there. Only failures at this
                // level reach this catch.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            // Clears the nested warnings too, so that GetErrors starts from empty.
            this.Vector_View.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> ErrorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
            // The combined list puts this object's warnings first, then the vector view's
            // warnings.
            ErrorWarnings.AddRange(this.Vector_View.GetErrors());
            return ErrorWarnings;
        }
        /// <summary>
        /// After Dispose both references are null, and any later use throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                this.Vector_View?.Dispose();
                this.Vector_View = null;
            }
            catch
            {
            }
        }
    }

}
