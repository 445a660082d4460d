/*
 * Keeps five bool selections and round-trips them through an XML element whose name is TagName,
 * with one child per flag. LoadXml matches children by local name and, rather than throwing,
 * appends problems to ErrorWarnings. GetErrors copies that list and ClearErrors empties it. Unlike
 * the normal differential parameters, Characteristic here is a plain bool rather than a nested
 * CharacteristicClass, so its XML child holds only true or false.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class Test_Object___Differential_Harmonic_ParametersClass : IDisposable
    {
        public Test_Object___Differential_Harmonic_ParametersClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// All five flags copy by value, so changing the clone's selections does not affect this
        /// object; only the warning list goes through Utilities.Clone.
        /// </summary>
        public Test_Object___Differential_Harmonic_ParametersClass(Test_Object___Differential_Harmonic_ParametersClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Protected_Object = other.Protected_Object;
            CT = other.CT;
            Protection_Device = other.Protection_Device;
            Characteristic = other.Characteristic;
            Custom_Report = other.Custom_Report;
        }

        ~Test_Object___Differential_Harmonic_ParametersClass()
        {
        }

        public string TagName { get { return "Test_Object___Differential_Harmonic_ParametersClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Protected_Object { get; set; }
        public bool CT { get; set; }
        public bool Protection_Device { get; set; }
        public bool Characteristic { get; set; }
        public bool Custom_Report { get; set; }


        /// <summary>
        /// Any single true flag makes this true; for example only Custom_Report true gives true,
        /// and all five false gives false.
        /// </summary>
        public bool _checked => Protected_Object || CT || Protection_Device || Characteristic || Custom_Report;

        public Test_Object___Differential_Harmonic_ParametersClass Clone() => new Test_Object___Differential_Harmonic_ParametersClass(this);

        public XElement GetXml(bool forReport = false)
        {
            // Children are written in a fixed order, but LoadXml does not depend on it because it
            // switches on each child's name.
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Protected_Object"), Protected_Object));
            element.Add(new XElement(XName.Get("CT"), CT));
            element.Add(new XElement(XName.Get("Protection_Device"), Protection_Device));
            element.Add(new XElement(XName.Get("Characteristic"), Characteristic));
            element.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));

            return element;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // The root comparison includes the namespace, so a root in any namespace is
                // rejected as Invalid element, whereas the children below are matched only by
                // LocalName.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Flags are not reset before reading, so input without a Custom_Report child
                    // leaves Custom_Report as it was, and a duplicated child overwrites with its
                    // later value.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Protected_Object":
                                Protected_Object = bool.Parse(element.Value);
                                break;

                            case "CT":
                                CT = bool.Parse(element.Value);
                                break;

                            case "Protection_Device":
                                Protection_Device = bool.Parse(element.Value);
                                break;

                            case "Characteristic":
                                Characteristic = bool.Parse(element.Value);
                                break;

                            case "Custom_Report":
                                Custom_Report = bool.Parse(element.Value);
                                break;
                            default:
                                // An unknown child is only warned about, and the loop continues to
                                // the next sibling.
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

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns a new list, so adding or removing items in the result leaves ErrorWarnings
        /// itself unchanged.
        /// </summary>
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
