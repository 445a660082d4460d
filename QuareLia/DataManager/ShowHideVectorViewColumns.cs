/*
 * Holds seven on/off switches for the columns of a vector view, all on by default, and lets them
 * be copied, saved to XML and restored. LoadXml walks the child elements and keeps each problem it
 * meets in ErrorWarnings. ClearErrors and Dispose empty that list, and GetErrors returns a copy of
 * it.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class ShowHideVectorViewColumns : IXmlProvider, IErrorWarningProvider, ICloneable, IDisposable
    {
        /// <summary>
        /// ErrorWarnings is created here, and the copy constructor chains to this one so the list
        /// exists before it is appended to.
        /// </summary>
        public ShowHideVectorViewColumns()
        {
            SignalName = true;
            Magnitude = true;
            Phase = true;
            Frequency = true;
            Real = true;
            Imaginary = true;
            Color = true;

            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copies every switch and appends the other object's warnings to a fresh list, so later
        /// additions to either list do not appear in the other.
        /// </summary>
        public ShowHideVectorViewColumns(ShowHideVectorViewColumns other) : this()
        {
            SignalName = other.SignalName;
            Magnitude = other.Magnitude;
            Phase = other.Phase;
            Frequency = other.Frequency;
            Real = other.Real;
            Imaginary = other.Imaginary;
            Color = other.Color;
            ErrorWarnings.AddRange(other.ErrorWarnings);
        }
        public bool SignalName { get; set; }
        public bool Magnitude { get; set; }
        public bool Phase { get; set; }
        public bool Frequency { get; set; }
        public bool Real { get; set; }
        public bool Imaginary { get; set; }
        public bool Color { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Returns object to satisfy ICloneable, so callers cast the result, as
        /// ReportOfQuickElements does.
        /// </summary>
        public object Clone()
        {
            return new ShowHideVectorViewColumns(this);
        }

        /// <summary>
        /// Writes one element per switch with the bool as text. LoadXml reads the same names back
        /// with bool.Parse, which accepts that text regardless of case.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement node = new XElement(XName.Get("ShowHideVectorViewColumns"));
            node.Add(new XElement(XName.Get("SignalName"), SignalName));
            node.Add(new XElement(XName.Get("Magnitude"), Magnitude));
            node.Add(new XElement(XName.Get("Phase"), Phase));
            node.Add(new XElement(XName.Get("Frequency"), Frequency));
            node.Add(new XElement(XName.Get("Real"), Real));
            node.Add(new XElement(XName.Get("Imaginary"), Imaginary));
            node.Add(new XElement(XName.Get("Color"), Color));
            return node;
        }

        /// <summary>
        /// Switches without an element keep their current values, so a freshly built object given
        /// an empty document keeps every column on. Text that bool.Parse cannot read throws, and
        /// the catch then adds one Invalid element warning and skips the remaining children. A null
        /// xElement also ends in that catch through the Name access, and the warning gets an empty
        /// name and path.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string xElementName = "ShowHideVectorViewColumns";
            try
            {
                if (xElement.Name == xElementName)
                {
                    var xElementLoop = (XElement)xElement.FirstNode;
                    while (xElementLoop != null)
                    {
                        switch (xElementLoop.Name.LocalName)
                        {
                            case "SignalName":
                                SignalName = bool.Parse(xElementLoop.Value);
                                break;
                            case "Magnitude":
                                Magnitude = bool.Parse(xElementLoop.Value);
                                break;
                            case "Phase":
                                Phase = bool.Parse(xElementLoop.Value);
                                break;
                            case "Frequency":
                                Frequency = bool.Parse(xElementLoop.Value);
                                break;
                            case "Real":
                                Real = bool.Parse(xElementLoop.Value);
                                break;
                            case "Imaginary":
                                Imaginary = bool.Parse(xElementLoop.Value);
                                break;
                            case "Color":
                                Color = bool.Parse(xElementLoop.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", xElementName, xElementLoop.Name.LocalName, Utilities.GetPath(xElementLoop), ErrorWarningTypes.Warning));
                                break;
                        }
                        xElementLoop = (XElement)xElementLoop.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy so callers cannot alter the stored list through the result.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose()
        {
            ErrorWarnings?.Clear();
        }
    }
}
