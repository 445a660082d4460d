/*
 * Holds twelve independent selection flags and converts them to and from an XML element named
 * Signal_viewClass, with one bool child element per flag. Pickup_DropOff_TestClass uses it as a
 * nested section: it clones it, writes it inside a Signal_view wrapper and merges its errors. Load
 * problems are recorded as ErrorWarning entries rather than thrown; GetErrors returns them and
 * ClearErrors removes them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO.Compression;


namespace QuareLia.DataManager.OvercurrentReport
{
    /// <summary>
    /// Signal_viewClass
    /// <example>
    /// Signal_viewClass
    /// </example>
    /// </summary>
    public class Signal_viewClass : IDisposable
    {
        /// <summary>
        /// Signal_viewClass
        /// </summary>
        public Signal_viewClass()
        {
            // Only the list is created. All twelve flags start false, so a new instance reports
            // _checked as false.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Signal_viewClass
        /// </summary>
        /// <param name="other">other</param>
        public Signal_viewClass(Signal_viewClass other)
        {
            // Each flag is copied by value, so later changes to either instance's flags do not
            // affect the other. A flag added to this class has to be handled here, in _checked, in
            // GetXml and in LoadXml, or it is lost on copy, save or load.
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            L1_E = other.L1_E;
            L2_E = other.L2_E;
            L3_E = other.L3_E;
            L1_L2 = other.L1_L2;
            L2_L3 = other.L2_L3;
            L3_L1 = other.L3_L1;
            L1_L2_L3 = other.L1_L2_L3;
            L1 = other.L1;
            L2 = other.L2;
            L3 = other.L3;
            I2 = other.I2;
            _I30 = other._I30;
        }

        /// <summary>
        /// ~Signal_viewClass
        /// </summary>
        ~Signal_viewClass()
        {
        }

        /// <summary>
        /// TagName
        /// </summary>
        public string TagName
        {
            get
            {
                // Root element name. Pickup_DropOff_TestClass finds this element inside its
                // Signal_view wrapper, and LoadXml here rejects any other name.
                return "Signal_viewClass";
            }
        }

        /// <summary>
        /// ErrorWarnings
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }        
        
        /// <summary>
        /// L1_E
        /// </summary>
        public bool L1_E { get; set; }        
        
        /// <summary>
        /// L2_E
        /// </summary>
        public bool L2_E { get; set; }        
        
        /// <summary>
        /// L3_E
        /// </summary>
        public bool L3_E { get; set; }        
        
        /// <summary>
        /// L1_L2
        /// </summary>
        public bool L1_L2 { get; set; }        
        
        /// <summary>
        /// L2_L3
        /// </summary>
        public bool L2_L3 { get; set; }        
        
        /// <summary>
        /// L3_L1
        /// </summary>
        public bool L3_L1 { get; set; }        
        
        /// <summary>
        /// L1_L2_L3
        /// </summary>
        public bool L1_L2_L3 { get; set; }        
        
        /// <summary>
        /// L1
        /// </summary>
        public bool L1 { get; set; }        
        
        /// <summary>
        /// L2
        /// </summary>
        public bool L2 { get; set; }        
        
        /// <summary>
        /// L3
        /// </summary>
        public bool L3 { get; set; }        
        
        /// <summary>
        /// I2
        /// </summary>
        public bool I2 { get; set; }        
        
        /// <summary>
        /// _I30
        /// </summary>
        public bool _I30 { get; set; }        
        
        /// <summary>
        /// _checked
        /// </summary>
        public bool _checked
        {
            get
            {
                // True when at least one of the twelve flags is set. With only _I30 true, the
                // result is true; with every flag false, it is false and the section counts as
                // unselected.
                return (
                    L1_E ||
                    L2_E ||
                    L3_E ||
                    L1_L2 ||
                    L2_L3 ||
                    L3_L1 ||
                    L1_L2_L3 ||
                    L1 ||
                    L2 ||
                    L3 ||
                    I2 ||
                    _I30
                    );
            }
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Signal_viewClass</returns>
        public Signal_viewClass Clone()
        {
            // Goes through the copy constructor, so the result has the same flag values but is a
            // separate instance.
            return new Signal_viewClass(this);
        }

        /// <summary>
        /// GetXml
        /// </summary>
        /// <param name="forReport">forReport</param>
        /// <returns>XElement</returns>
        public XElement GetXml(bool forReport = false)
        {
            // Child elements follow the declaration order of the properties. LoadXml matches them
            // by name, so their order in the XML is free.
            XElement xElement = new XElement(XName.Get(this.TagName));

            // A bool written as content becomes the text true or false, which bool.Parse reads
            // back unchanged.
            xElement.Add(new XElement(XName.Get("L1_E"), L1_E));
            xElement.Add(new XElement(XName.Get("L2_E"), L2_E));
            xElement.Add(new XElement(XName.Get("L3_E"), L3_E));
            xElement.Add(new XElement(XName.Get("L1_L2"), L1_L2));
            xElement.Add(new XElement(XName.Get("L2_L3"), L2_L3));
            xElement.Add(new XElement(XName.Get("L3_L1"), L3_L1));
            xElement.Add(new XElement(XName.Get("L1_L2_L3"), L1_L2_L3));
            xElement.Add(new XElement(XName.Get("L1"), L1));
            xElement.Add(new XElement(XName.Get("L2"), L2));
            xElement.Add(new XElement(XName.Get("L3"), L3));
            xElement.Add(new XElement(XName.Get("I2"), I2));
            xElement.Add(new XElement(XName.Get("_I30"), _I30));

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
                // A null argument gives a null Name, which differs from TagName, so it produces
                // the same Invalid element warning as a wrongly named element, with an empty name
                // and path.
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

                // The cast assumes every child node is an element. Text between elements, such as
                // preserved white space, throws here, and the catch records it. A missing flag
                // element leaves that flag unchanged, and a repeated one overwrites the earlier
                // value.
                for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                {
                    switch (subElement.Name.LocalName)
                    {
                        case "L1_E":
                            // Text other than true or false, ignoring letter case and surrounding
                            // white space, makes bool.Parse throw. Flags set earlier in the loop
                            // keep their new values.
                            L1_E = bool.Parse(subElement.Value);
                            break;
                        case "L2_E":
                            L2_E = bool.Parse(subElement.Value);
                            break;
                        case "L3_E":
                            L3_E = bool.Parse(subElement.Value);
                            break;
                        case "L1_L2":
                            L1_L2 = bool.Parse(subElement.Value);
                            break;
                        case "L2_L3":
                            L2_L3 = bool.Parse(subElement.Value);
                            break;
                        case "L3_L1":
                            L3_L1 = bool.Parse(subElement.Value);
                            break;
                        case "L1_L2_L3":
                            L1_L2_L3 = bool.Parse(subElement.Value);
                            break;
                        case "L1":
                            L1 = bool.Parse(subElement.Value);
                            break;
                        case "L2":
                            L2 = bool.Parse(subElement.Value);
                            break;
                        case "L3":
                            L3 = bool.Parse(subElement.Value);
                            break;
                        case "I2":
                            I2 = bool.Parse(subElement.Value);
                            break;
                        case "_I30":
                            _I30 = bool.Parse(subElement.Value);
                            break;
                        default:
                            // An unrecognised child is recorded as a warning with the parent's
                            // local name and the child's path, and the loop continues with the
                            // next sibling.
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
                // Any exception while loading becomes a single warning, so callers find load
                // failures through GetErrors rather than an exception.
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
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// GetErrors
        /// </summary>
        /// <returns>List of ErrorWarning</returns>
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers can change the result without altering ErrorWarnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // After Dispose, ErrorWarnings is null, so ClearErrors, GetErrors and LoadXml
                // would throw when they reach it. The null-conditional call lets Dispose run more
                // than once.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

            }
            catch
            {

            }
        }
    }
}
