/*
 * Groups one Harmonic__1Class and one Harmonic__2Class and serialises them as a single XML element
 * named by TagName. GetXml wraps each child object's XML in a Harmonic__1 or Harmonic__2 element,
 * and LoadXml reverses this by passing each wrapper's first child to that object's LoadXml. Each
 * object keeps its own warnings, so GetErrors concatenates all three lists and ClearErrors clears
 * them all. _checked reads and writes through to both children.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
namespace QuareLia.DataManager.SequencerReport
{
    public class Harmonics_DetailsClass:IDisposable
    {
        public Harmonics_DetailsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
Harmonic__1 = new Harmonic__1Class();
Harmonic__2 = new Harmonic__2Class();
        }
        /// <summary>
        /// Used by Clone: both children are cloned, so the copy's flags can change without touching
        /// the source.
        /// </summary>
        public Harmonics_DetailsClass(Harmonics_DetailsClass other)
        {
            ErrorWarnings = other.ErrorWarnings.Clone();
Harmonic__1 = other.Harmonic__1.Clone();
Harmonic__2 = other.Harmonic__2.Clone();
        }
        ~Harmonics_DetailsClass()
        {
        }
        public string TagName
        {
            get
            {
                return "Harmonics_DetailsClass";
            }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Harmonic__1Class Harmonic__1 { get; set; }
        public Harmonic__2Class Harmonic__2 { get; set; }
        public Boolean _checked
        {
            get
            {
                // True if either child has any flag set; for example, Harmonic__2 with only
                // Base_On_Percent true is enough.
                return Harmonic__1._checked || Harmonic__2._checked;
            }
            internal set
            {
                // Each child's setter assigns the value to both of its flags, so all four flags
                // end up equal.
                Harmonic__2._checked = Harmonic__1._checked = value;
            }
        }
        public Harmonics_DetailsClass Clone()
        {
            return new Harmonics_DetailsClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get(TagName));
            result.Add(new XElement(XName.Get("Harmonic__1"),Harmonic__1.GetXml(forReport)));
            result.Add(new XElement(XName.Get("Harmonic__2"),Harmonic__2.GetXml(forReport)));
            return result;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // A non-element child node makes the XElement cast throw; the catch records
                    // one warning here and leaves the remaining siblings unread.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Harmonic__1":
                                // An empty wrapper, or one whose first node is not an element,
                                // hands null to the child. The child then records its own
                                // invalid-element warning, which appears here only through
                                // GetErrors.
                                Harmonic__1.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Harmonic__2":
                                Harmonic__2.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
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
            Harmonic__1.ClearErrors();
            Harmonic__2.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            var report = new List<ErrorWarning>(ErrorWarnings);
            // The order is this object's warnings first, then Harmonic__1's, then Harmonic__2's;
            // each call returns a fresh list.
            report.AddRange(Harmonic__1.GetErrors());
            report.AddRange(Harmonic__2.GetErrors());
            return report;
        }
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                 // Disposes the children and drops the references, so _checked and GetXml would
                 // then dereference null; the empty catch keeps Dispose from throwing.
                 Harmonic__1?.Dispose();
                 Harmonic__1 = null;
                 Harmonic__2?.Dispose();
                 Harmonic__2 = null;
            }
            catch{}
        }
    }
}
