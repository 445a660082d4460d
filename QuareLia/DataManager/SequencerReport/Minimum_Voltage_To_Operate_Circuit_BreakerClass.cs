/*
 * Stores five boolean flags for one report section and moves them to and from XML, keeping load
 * problems as warnings rather than exceptions. GetXml writes a root named by TagName with one
 * child per flag. LoadXml checks that root name, walks its children in order and assigns each
 * recognised flag through bool.Parse. An unknown child adds an Unknown element warning, and a
 * wrong root, a non-element node or bad text adds Invalid element. Clone copies the flags and
 * warnings, GetErrors returns a copy of the warnings, and Dispose nulls the list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport {
    //SS-Minimum_Voltage_To_Operate_Circuit_Breaker
    public class Minimum_Voltage_To_Operate_Circuit_BreakerClass : IDisposable {
        #region Constructors
        /// <summary>
        /// Flags default to false, so a new instance reports _checked as false.
        /// </summary>
        public Minimum_Voltage_To_Operate_Circuit_BreakerClass() {
            this.ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Used by Clone; other must not be disposed, since its warnings list is passed to
        /// Utilities.Clone.
        /// </summary>
        public Minimum_Voltage_To_Operate_Circuit_BreakerClass(Minimum_Voltage_To_Operate_Circuit_BreakerClass other) {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Test_Setting = other.Test_Setting;
            this.Wiring = other.Wiring;
            this.Assessment = other.Assessment;
            this.Cursor_Data = other.Cursor_Data;
            this.Signal_View = other.Signal_View;
        }
        ~Minimum_Voltage_To_Operate_Circuit_BreakerClass() {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Root element name that GetXml writes and LoadXml requires.
        /// </summary>
        public string TagName { get { return "Minimum_Voltage_To_Operate_Circuit_BreakerClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; }
        public bool Wiring { get; set; }
        public bool Assessment { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        /// <summary>
        /// Example: with only Assessment true the getter returns true; setting the property to
        /// false then clears Assessment along with the other four flags.
        /// </summary>
        public bool _checked {
            get {
                return this.Test_Setting || Wiring || Assessment || Cursor_Data || Signal_View;
            }
            internal set {
                Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
            }
        }

        #endregion

        #region Methods
        public Minimum_Voltage_To_Operate_Circuit_BreakerClass Clone() {
            return new Minimum_Voltage_To_Operate_Circuit_BreakerClass(this);
        }
        /// <summary>
        /// Children are written in a fixed order, but LoadXml matches them by name, so their order
        /// in the input does not matter.
        /// </summary>
        public XElement GetXml(bool forReport = false) {
            XElement childElement, xElement = new XElement(XName.Get(TagName));
            childElement = new XElement(XName.Get("Test_Setting"), Test_Setting);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Wiring"), Wiring);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Assessment"), Assessment);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Cursor_Data"), Cursor_Data);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Signal_View"), Signal_View);
            xElement.Add(childElement);

            return xElement;
        }
        public void LoadXml(XElement xElement) {
            try {
                if (xElement?.Name == XName.Get(TagName)) {
                    // A comment or text node among the children makes the XElement cast throw, and
                    // the walk ends in the catch.
                    for (XElement childXElement = (XElement)xElement.FirstNode; childXElement != null; childXElement = (XElement)childXElement.NextNode) {
                        switch (childXElement.Name.LocalName) {
                            // Lowercase text from GetXml parses because bool.Parse ignores case.
                            // Text such as 1 or yes throws and stops the walk.
                            case "Test_Setting": Test_Setting = bool.Parse(childXElement.Value); break;
                            case "Wiring": Wiring = bool.Parse(childXElement.Value); break;
                            case "Assessment": Assessment = bool.Parse(childXElement.Value); break;
                            case "Cursor_Data": Cursor_Data = bool.Parse(childXElement.Value); break;
                            case "Signal_View": Signal_View = bool.Parse(childXElement.Value); break;
                            // An unrecognised child adds a warning whose path points at that
                            // child, and loading continues with the next sibling.
                            default: this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(childXElement, "/", false), ErrorWarningTypes.Warning)); break;
                        }
                    }
                } else {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            } catch {
                // Flags set before the failing child stay changed, so a partial load is possible.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Throws NullReferenceException after Dispose, because the list is then null.
        /// </summary>
        public void ClearErrors() {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors() {
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        /// <summary>
        /// Clears and nulls the list and swallows any exception; the null-conditional call makes a
        /// repeat call harmless.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear(); this.ErrorWarnings = null;
            } catch { }
        }
        #endregion
    }
}
