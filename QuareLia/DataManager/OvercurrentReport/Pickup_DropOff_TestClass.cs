/*
 * Holds the selection for a pickup and drop-off test section: four plain flags plus a nested
 * Signal_viewClass with flags of its own. GetXml and LoadXml map each flag to a child element. The
 * nested object is wrapped in a Signal_view element that contains its own Signal_viewClass
 * element. Each object keeps its own error list, and GetErrors and ClearErrors also reach into the
 * nested object, so callers get one combined view.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO.Compression;


namespace QuareLia.DataManager.OvercurrentReport
{
    /// <summary>
    /// Pickup_DropOff_TestClass
    /// <example>
    /// Pickup_DropOff_TestClass
    /// </example>
    /// </summary>
    public class Pickup_DropOff_TestClass : IDisposable
    {
        /// <summary>
        /// Pickup_DropOff_TestClass
        /// </summary>
        public Pickup_DropOff_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            // Signal_view is created up front because _checked, GetXml, LoadXml, ClearErrors and
            // GetErrors all use it without null checks.
            Signal_view = new Signal_viewClass();
        }

        /// <summary>
        /// Pickup_DropOff_TestClass
        /// </summary>
        /// <param name="other">other</param>
        public Pickup_DropOff_TestClass(Pickup_DropOff_TestClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Short_Table = other.Short_Table;
            Table = other.Table;
            // The nested object is cloned, so changing the copy's signal selection does not affect
            // other. The four bool flags are copied by value.
            Signal_view = other.Signal_view.Clone();
            Characteristic_Plane = other.Characteristic_Plane;
            Directional_Plane = other.Directional_Plane;
        }

        /// <summary>
        /// ~Pickup_DropOff_TestClass
        /// </summary>
        ~Pickup_DropOff_TestClass()
        {
        }

        /// <summary>
        /// TagName
        /// </summary>
        public string TagName
        {
            get
            {
                return "Pickup_DropOff_TestClass";
            }
        }

        /// <summary>
        /// ErrorWarnings
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }        
        
        /// <summary>
        /// Short_Table
        /// </summary>
        public bool Short_Table { get; set; }        
        
        /// <summary>
        /// Table
        /// </summary>
        public bool Table { get; set; }        
        
        /// <summary>
        /// Signal_view
        /// </summary>
        public Signal_viewClass Signal_view { get; set; }        
        
        /// <summary>
        /// Characteristic_Plane
        /// </summary>
        public bool Characteristic_Plane { get; set; }        
        
        /// <summary>
        /// Directional_Plane
        /// </summary>
        public bool Directional_Plane { get; set; }        
        
        /// <summary>
        /// _checked
        /// </summary>
        public bool _checked
        {
            get
            {
                // True when any flag here or any flag inside Signal_view is set. With only
                // Signal_view.L2 true, Signal_view._checked is true, and so is this result.
                return (
                    Short_Table ||
                    Table ||
                    Signal_view._checked ||
                    Characteristic_Plane ||
                    Directional_Plane
                    );
            }
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Pickup_DropOff_TestClass</returns>
        public Pickup_DropOff_TestClass Clone()
        {
            return new Pickup_DropOff_TestClass(this);
        }

        /// <summary>
        /// GetXml
        /// </summary>
        /// <param name="forReport">forReport</param>
        /// <returns>XElement</returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(this.TagName));

            xElement.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            xElement.Add(new XElement(XName.Get("Table"), Table));
            // Signal_viewClass.GetXml does not read forReport, so its output is the same whichever
            // value this method receives. LoadXml looks for this Signal_view wrapper and then
            // unwraps it.
            xElement.Add(new XElement(XName.Get("Signal_view"), Signal_view.GetXml()));
            xElement.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));
            xElement.Add(new XElement(XName.Get("Directional_Plane"), Directional_Plane));

            return xElement;
        }

        /// <summary>
        /// LoadXml
        /// </summary>
        /// <param name="xElement">xElement</param>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null element's Name is null and differs from TagName, so a null argument is
                // reported here as an Invalid element warning rather than thrown.
                if (xElement?.Name != TagName)
                {
                    this.ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        this.TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : xElement.GetPath(),
                        ErrorWarningTypes.Warning));
                    return;
                }

                // Children are matched by local name, so their order is free. A duplicate
                // overwrites the earlier value, and a missing child leaves that member unchanged.
                // A non-element child makes the cast throw, and the loop ends in the catch.
                for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                {
                    switch (subElement.Name.LocalName)
                    {
                        case "Short_Table":
                            // bool.Parse reads the true or false text that GetXml writes. Any
                            // other text throws and ends the loop, leaving members read before it
                            // already updated.
                            Short_Table = bool.Parse(subElement.Value);
                            break;
                        case "Table":
                            Table = bool.Parse(subElement.Value);
                            break;
                        case "Signal_view":
                            // The wrapper's first node goes in via as. An empty wrapper passes
                            // null, and Signal_viewClass.LoadXml then records its own Invalid
                            // element warning in its own list, which GetErrors here still returns.
                            Signal_view.LoadXml(subElement.FirstNode as XElement);
                            break;
                        case "Characteristic_Plane":
                            Characteristic_Plane = bool.Parse(subElement.Value);
                            break;
                        case "Directional_Plane":
                            Directional_Plane = bool.Parse(subElement.Value);
                            break;
                        default:
                            // An unrecognised child becomes a warning, and the loop moves on to
                            // the next sibling.
                            this.ErrorWarnings.Add(new ErrorWarning(
                                "Unknown element",
                                this.TagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : subElement.GetPath(),
                                ErrorWarningTypes.Warning));
                            break;
                    }
                }
            }
            catch
            {
                // Any exception while loading ends up here as one warning. Values assigned before
                // the failure stay, so the object can be partly loaded.
                this.ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    this.TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : xElement.GetPath(),
                    ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// ClearErrors
        /// </summary>
        public void ClearErrors()
        {
            // Clears the nested object's list as well, so GetErrors returns an empty list
            // afterwards.
            ErrorWarnings.Clear();
            Signal_view.ClearErrors();
        }

        /// <summary>
        /// GetErrors
        /// </summary>
        /// <returns>List of ErrorWarning</returns>
        public List<ErrorWarning> GetErrors()
        {
            // Warnings from this object come first, then the nested object's, all in a new list.
            // For example, one unknown child here and one bad value inside Signal_view give two
            // entries in that order.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Signal_view.GetErrors());
            return errors;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // After Dispose, both properties are null, so the other members would throw when
                // they reach them. The null-conditional calls let Dispose run more than once.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Signal_view?.Dispose();
                Signal_view = null;
            }
            catch
            {

            }
        }
    }
}
