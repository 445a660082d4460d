/*
 * Stores two on/off flags, Base_On_Value and Base_On_Percent, and writes them to or reads them
 * from an XML element named by TagName, with one child per flag. Read problems go into
 * ErrorWarnings rather than being thrown; GetErrors returns a copy and ClearErrors empties the
 * list. Harmonics_DetailsClass holds one instance as its Harmonic__2 member.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
namespace QuareLia.DataManager.SequencerReport
{
    public class Harmonic__2Class:IDisposable
    {
        public Harmonic__2Class()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        public Harmonic__2Class(Harmonic__2Class other)
        {
            ErrorWarnings = other.ErrorWarnings.Clone();
Base_On_Value = other.Base_On_Value;
Base_On_Percent = other.Base_On_Percent;
        }
        ~Harmonic__2Class()
        {
        }
        public string TagName
        {
            get
            {
                return "Harmonic__2Class";
            }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Boolean Base_On_Value { get; set; }
        public Boolean Base_On_Percent { get; set; }
        public Boolean _checked
        {
            get
            {
                // Reports true if at least one of the two flags is true.
                return Base_On_Value || Base_On_Percent;
            }
            internal set
            {
                // Assigns one value to both flags, so after setting true the getter reads true,
                // and after setting false it reads false.
                Base_On_Percent = Base_On_Value = value;
            }
        }
        public Harmonic__2Class Clone()
        {
            return new Harmonic__2Class(this);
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
                // XName equality includes the namespace, so only an unqualified element named as
                // TagName is read. Anything else, including null, becomes an invalid-element
                // warning.
                if (xElement?.Name == TagName)
                {
                    // Nodes are cast to XElement in order; a non-element child throws, the catch
                    // adds one warning, and flags set before it keep their values.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Base_On_Value":
                                // Non-boolean text makes bool.Parse throw, ending the load in the
                                // catch. A missing child leaves the flag unchanged, and a repeated
                                // one overwrites it.
                                Base_On_Value = bool.Parse(element.Value);
                                break;
                            case "Base_On_Percent":
                                Base_On_Percent = bool.Parse(element.Value);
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
        }
        public List<ErrorWarning> GetErrors()
        {
            // A fresh list is returned, so edits by the caller leave ErrorWarnings intact.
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
