/*
 * Keeps a group of on/off flags and a nested Vector_ViewClass, and turns them into an XML element
 * named by TagName and back again. GetXml writes one child per member and wraps the nested
 * object's XML in a Vector_View child. LoadXml reads that shape and hands the wrapper's first
 * child to Vector_View.LoadXml. Load problems are collected in ErrorWarnings instead of being
 * thrown; GetErrors merges them with the nested list and ClearErrors empties both.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
namespace QuareLia.DataManager.SequencerReport
{
    public class All_StateClass:IDisposable
    {
        public All_StateClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
Vector_View = new Vector_ViewClass();
        }
        /// <summary>
        /// Used by Clone: the flags are copied by value and Vector_View is cloned, so changing the
        /// copy leaves the source alone.
        /// </summary>
        public All_StateClass(All_StateClass other)
        {
            ErrorWarnings = other.ErrorWarnings.Clone();
Trip_Time = other.Trip_Time;
Detail_View = other.Detail_View;
Vector_View = other.Vector_View.Clone();
Impedance_View = other.Impedance_View;
Measurement = other.Measurement;
Signal_View = other.Signal_View;
        }
        ~All_StateClass()
        {
        }
        public string TagName
        {
            get
            {
                return "All_StateClass";
            }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Boolean Trip_Time { get; set; }
        public Boolean Detail_View { get; set; }
        public Vector_ViewClass Vector_View { get; set; }
        public Boolean Impedance_View { get; set; }
        public Boolean Measurement { get; set; }
        public Boolean Signal_View { get; set; }
        public Boolean _checked
        {
            get
            {
                return Trip_Time || Detail_View || Vector_View._checked || Impedance_View || Measurement || Signal_View;
            }
            internal set
            {
                // Pushes one value into every flag and into Vector_View; after setting true the
                // getter reads true, since Trip_Time alone satisfies it.
                Signal_View = Measurement = Impedance_View = Vector_View._checked = Detail_View = Trip_Time = value;
            }
        }
        public All_StateClass Clone()
        {
            return new All_StateClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get(TagName));
            result.Add(new XElement(XName.Get("Trip_Time"),Trip_Time));
result.Add(new XElement(XName.Get("Detail_View"),Detail_View));
result.Add(new XElement(XName.Get("Vector_View"),Vector_View.GetXml(forReport)));
result.Add(new XElement(XName.Get("Impedance_View"),Impedance_View));
result.Add(new XElement(XName.Get("Measurement"),Measurement));
result.Add(new XElement(XName.Get("Signal_View"),Signal_View));
            return result;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Compares the full XName, so a namespaced element or a null argument falls to the
                // else branch.
                if (xElement?.Name == TagName)
                {
                    // Each child node is cast to XElement, so a text or comment child makes the
                    // cast throw and the catch reports it; fields already read keep their new
                    // values.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Trip_Time":
                                // bool.Parse takes only true or false, in any letter case, and
                                // other text throws and stops the load. A missing child leaves the
                                // field unchanged, and a repeated one overwrites it.
                                Trip_Time = bool.Parse(element.Value);
                                break;
                            case "Detail_View":
                                Detail_View = bool.Parse(element.Value);
                                break;
                            case "Vector_View":
                                // An empty wrapper, or one whose first node is not an element,
                                // passes null to the nested LoadXml.
                                Vector_View.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Impedance_View":
                                Impedance_View = bool.Parse(element.Value);
                                break;
                            case "Measurement":
                                Measurement = bool.Parse(element.Value);
                                break;
                            case "Signal_View":
                                Signal_View = bool.Parse(element.Value);
                                break;
                            default:
                                // Unknown children are only warned about, so later siblings are
                                // still read.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement.Name.LocalName, element.GetPath("/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                                    xElement?.Name.LocalName ?? "", xElement == null ? "" : xElement.GetPath("/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                                    xElement?.Name.LocalName ?? "", xElement == null ? "" : xElement.GetPath("/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Vector_View.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            var report = new List<ErrorWarning>(ErrorWarnings);
            report.AddRange(Vector_View.GetErrors());
            return report;
        }
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                 // After this the object must not be used, since _checked and GetXml can
                 // dereference the nulled Vector_View; the empty catch keeps Dispose from
                 // throwing.
                 Vector_View?.Dispose();
                 Vector_View = null;
            }
            catch{}
        }
    }
}
