/*
 * Stores five bool selections and converts them to and from a single XML element named by TagName,
 * with one child per flag. LoadXml fills the flags from those children and collects any mismatch
 * or parse failure in ErrorWarnings instead of throwing. GetErrors hands out a copy of that list
 * and ClearErrors empties it. _checked says whether at least one selection is on.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class Test_Object___Overcurrent_ParametersClass : IDisposable
    {
        public Test_Object___Overcurrent_ParametersClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Test_Object___Overcurrent_ParametersClass(Test_Object___Overcurrent_ParametersClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // Characteristics here is a bool, so every field the copy takes is a value copy apart
            // from the warning list.
            Elements = other.Elements;
            Tolerances = other.Tolerances;
            Characteristics = other.Characteristics;
            Directional_Plane = other.Directional_Plane;
            Custom_Report = other.Custom_Report;
        }

        ~Test_Object___Overcurrent_ParametersClass()
        {
        }

        public string TagName { get { return "Test_Object___Overcurrent_ParametersClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Elements { get; set; }
        public bool Tolerances { get; set; }
        public bool Characteristics { get; set; }
        public bool Directional_Plane { get; set; }
        public bool Custom_Report { get; set; }


        /// <summary>
        /// For example Tolerances true and the rest false gives true; only all five false gives
        /// false.
        /// </summary>
        public bool _checked => Elements || Tolerances || Characteristics || Directional_Plane || Custom_Report;

        public Test_Object___Overcurrent_ParametersClass Clone() => new Test_Object___Overcurrent_ParametersClass(this);

        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Elements"), Elements));
            element.Add(new XElement(XName.Get("Tolerances"), Tolerances));
            element.Add(new XElement(XName.Get("Characteristics"), Characteristics));
            element.Add(new XElement(XName.Get("Directional_Plane"), Directional_Plane));
            // Each bool is written as lowercase true or false text, which bool.Parse in LoadXml
            // reads back case-insensitively.
            element.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));

            return element;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null argument and a wrongly named root both end in the same Invalid element
                // warning, with empty name and path text for null.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Reading stops at the first child that throws, either a non-element node
                    // failing the cast or text that bool.Parse rejects. Flags set before it keep
                    // their new values, and the catch adds one Invalid element warning for the
                    // root.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Elements":
                                Elements = bool.Parse(element.Value);
                                break;

                            case "Tolerances":
                                Tolerances = bool.Parse(element.Value);
                                break;

                            case "Characteristics":
                                Characteristics = bool.Parse(element.Value);
                                break;

                            case "Directional_Plane":
                                Directional_Plane = bool.Parse(element.Value);
                                break;

                            case "Custom_Report":
                                Custom_Report = bool.Parse(element.Value);
                                break;
                            default:
                                // Unknown children are reported with their own path and skipped,
                                // so extra elements do not stop the load.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            { ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning)); }
        }

        /// <summary>
        /// Only warnings are cleared; the five flags keep their values.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #region IDisposable
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
        #endregion
    }
}
