/*
 * Holds two complex points and a logarithmic flag for each axis, with XML save and load and a
 * warning list for load problems. Clone goes through the copy constructor. LoadXml updates the
 * existing point objects in place rather than replacing them.
 */
#region using

using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

#endregion

namespace QuareLia.DataManager {
    /// <summary>
    /// Class OvcGrabberData.
    /// Inherits from <see cref="IXmlProvider"/>
    /// Inherits from <see cref="IErrorWarningProvider"/>
    /// Inherits from <see cref="ICloneable"/>
    /// </summary>
    public class OvcGrabberData: IXmlProvider, IErrorWarningProvider, ICloneable {
        /// <summary>
        /// This list collects LoadXml warnings. The copy constructor does not carry it over, so a
        /// clone starts empty.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; } = new List<ErrorWarning>();
        /// <summary>
        /// Both points start at 0 + 0i.
        /// </summary>
        public Complex StartPoint { get; set; } = new Complex(0, 0);
        public Complex EndPoint { get; set; } = new Complex(0, 0);
        /// <summary>
        /// Both axes default to logarithmic until XML or a copy says otherwise.
        /// </summary>
        public bool IsXAxisLogarithmic { get; set; } = true;
        public bool IsYAxisLogarithmic { get; set; } = true;

        public OvcGrabberData() {
        }

        public OvcGrabberData(OvcGrabberData other) {
            // Points are taken through Complex.Clone, since LoadXml later writes into these
            // objects in place.
            this.StartPoint = other.StartPoint.Clone();
            this.EndPoint = other.EndPoint.Clone();
            this.IsXAxisLogarithmic = other.IsXAxisLogarithmic;
            this.IsYAxisLogarithmic = other.IsYAxisLogarithmic;
        }

        public void ClearErrors() {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors() {
            // A copy is returned, so callers cannot change the stored warnings.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        public XElement GetXml(bool forReport = false) {
            XElement eOvcGrabberData = new XElement(XName.Get("OvcGrabberData"));

            // Each Complex is added as plain content, so its ToString text is written. Bools
            // become "true" or "false".
            eOvcGrabberData.Add(new XElement(XName.Get("StartPoint"), StartPoint));
            eOvcGrabberData.Add(new XElement(XName.Get("EndPoint"), EndPoint));
            eOvcGrabberData.Add(new XElement(XName.Get("IsXAxisLogarithmic"), IsXAxisLogarithmic));
            eOvcGrabberData.Add(new XElement(XName.Get("IsYAxisLogarithmic"), IsYAxisLogarithmic));
            return eOvcGrabberData;
        }

        public void LoadXml(XElement xElement) {
            string elementName = "OvcGrabberData";
            try {
                if (xElement.Name == elementName) {
                    for (XElement e = (XElement)xElement.FirstNode; e != null; e = (XElement)e.NextNode) {
                        switch (e.Name.LocalName) {
                            case "StartPoint":
                                // The whole element is handed to the existing Complex, which reads
                                // itself in place.
                                StartPoint.LoadXml(e);
                                break;
                            case "EndPoint":
                                EndPoint.LoadXml(e);
                                break;
                            case "IsXAxisLogarithmic":
                                // bool.Parse ignores case but throws on other text. The catch then
                                // stops the loop and adds one warning.
                                IsXAxisLogarithmic = bool.Parse(e.Value);
                                break;
                            case "IsYAxisLogarithmic":
                                IsYAxisLogarithmic = bool.Parse(e.Value);
                                break;
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, e.Name.LocalName, e.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                } else {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            } catch {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public object Clone() {
            // All copying is done by the copy constructor above.
            return new OvcGrabberData(this);
        }
    }
}
