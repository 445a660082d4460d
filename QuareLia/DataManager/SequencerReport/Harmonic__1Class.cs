/*
 * Holds two on/off flags, Base_On_Value and Base_On_Percent, and round-trips them through an XML
 * element named by TagName, with one child per flag. LoadXml records problems in ErrorWarnings
 * instead of throwing, and GetErrors hands back a copy of them. Harmonics_DetailsClass wraps an
 * instance of this class and reads it through this LoadXml.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
namespace QuareLia.DataManager.SequencerReport
{
    public class Harmonic__1Class:IDisposable
    {
        public Harmonic__1Class()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        public Harmonic__1Class(Harmonic__1Class other)
        {
            ErrorWarnings = other.ErrorWarnings.Clone();
Base_On_Value = other.Base_On_Value;
Base_On_Percent = other.Base_On_Percent;
        }
        ~Harmonic__1Class()
        {
        }
        public string TagName
        {
            get
            {
                return "Harmonic__1Class";
            }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Boolean Base_On_Value { get; set; }
        public Boolean Base_On_Percent { get; set; }
        public Boolean _checked
        {
            get
            {
                // True when either flag is set; both false gives false.
                return Base_On_Value || Base_On_Percent;
            }
            internal set
            {
                // Sets both flags to the same value; nothing here keeps the two exclusive, so both
                // may be true at once.
                Base_On_Percent = Base_On_Value = value;
            }
        }
        public Harmonic__1Class Clone()
        {
            return new Harmonic__1Class(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get(TagName));
            result.Add(new XElement(XName.Get("Base_On_Value"),Base_On_Value));
result.Add(new XElement(XName.Get("Base_On_Percent"),Base_On_Percent));
            return result;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null argument, an element with another name, or one in a namespace is recorded
                // as an invalid element, and no flag changes.
                if (xElement?.Name == TagName)
                {
                    // Each child node is cast to XElement, so a comment or text child throws; the
                    // catch records a single warning and leaves any flag already read set.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Base_On_Value":
                                // bool.Parse accepts true or false regardless of case, and other
                                // text throws. An absent child leaves its flag as it was.
                                Base_On_Value = bool.Parse(element.Value);
                                break;
                            case "Base_On_Percent":
                                Base_On_Percent = bool.Parse(element.Value);
                                break;
                            default:
                                // Unexpected children are reported and skipped, and the loop goes
                                // on.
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
        }
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch{}
        }
    }
}
