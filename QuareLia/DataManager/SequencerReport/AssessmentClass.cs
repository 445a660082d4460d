/*
 * Holds six independent on/off flags and converts them to and from an XML element named by
 * TagName, with one true-or-false child per flag. LoadXml reads the children back by local name
 * and records anything it cannot use in ErrorWarnings instead of throwing. Callers then read those
 * problems through GetErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
namespace QuareLia.DataManager.SequencerReport
{
    public class AssessmentClass:IDisposable
    {
        public AssessmentClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        public AssessmentClass(AssessmentClass other)
        {
            ErrorWarnings = other.ErrorWarnings.Clone();
Time_Assessment = other.Time_Assessment;
Level_Assessment = other.Level_Assessment;
Ramp_Assessment = other.Ramp_Assessment;
Value_Assessment = other.Value_Assessment;
Calculated_Assessment = other.Calculated_Assessment;
Transient_Assessment = other.Transient_Assessment;
        }
        ~AssessmentClass()
        {
        }
        public string TagName
        {
            get
            {
                return "AssessmentClass";
            }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Boolean Time_Assessment { get; set; }
        public Boolean Level_Assessment { get; set; }
        public Boolean Ramp_Assessment { get; set; }
        public Boolean Value_Assessment { get; set; }
        public Boolean Calculated_Assessment { get; set; }
        public Boolean Transient_Assessment { get; set; }
        public Boolean _checked
        {
            get
            {
                // True if at least one flag is set; for example, only Ramp_Assessment true gives
                // true. It is false only when all six are false.
                return Time_Assessment || Level_Assessment || Ramp_Assessment || Value_Assessment || Calculated_Assessment || Transient_Assessment;
            }
            internal set
            {
                // The chained assignment gives all six flags the same value, so setting false
                // makes the getter return false and setting true makes it return true.
                Transient_Assessment = Calculated_Assessment = Value_Assessment = Ramp_Assessment = Level_Assessment = Time_Assessment = value;
            }
        }
        public AssessmentClass Clone()
        {
            return new AssessmentClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get(TagName));
            // XElement writes each bool as lowercase true or false, which bool.Parse in LoadXml
            // reads back.
            result.Add(new XElement(XName.Get("Time_Assessment"),Time_Assessment));
result.Add(new XElement(XName.Get("Level_Assessment"),Level_Assessment));
result.Add(new XElement(XName.Get("Ramp_Assessment"),Ramp_Assessment));
result.Add(new XElement(XName.Get("Value_Assessment"),Value_Assessment));
result.Add(new XElement(XName.Get("Calculated_Assessment"),Calculated_Assessment));
result.Add(new XElement(XName.Get("Transient_Assessment"),Transient_Assessment));
            return result;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // The match uses the full XName, so an element in a namespace or a null argument
                // goes to the else branch and is recorded as an invalid element.
                if (xElement?.Name == TagName)
                {
                    // Each child node is cast to XElement, so a comment or text node throws and
                    // the catch records one warning; earlier fields stay updated and later ones go
                    // unread.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Time_Assessment":
                                // Text other than true or false, ignoring case and surrounding
                                // spaces, makes bool.Parse throw into the catch. Missing children
                                // keep the current value, and duplicates are applied in order, so
                                // the last one wins.
                                Time_Assessment = bool.Parse(element.Value);
                                break;
                            case "Level_Assessment":
                                Level_Assessment = bool.Parse(element.Value);
                                break;
                            case "Ramp_Assessment":
                                Ramp_Assessment = bool.Parse(element.Value);
                                break;
                            case "Value_Assessment":
                                Value_Assessment = bool.Parse(element.Value);
                                break;
                            case "Calculated_Assessment":
                                Calculated_Assessment = bool.Parse(element.Value);
                                break;
                            case "Transient_Assessment":
                                Transient_Assessment = bool.Parse(element.Value);
                                break;
                            default:
                                // An unexpected child adds a warning naming this element and the
                                // child's path, then the loop continues with the next sibling.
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
            // Returns a new list, so a caller adding or removing items does not change
            // ErrorWarnings.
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
