/*
 * Stores three bool selections and writes them to, and reads them from, an XML element named by
 * TagName, with one child per flag. LoadXml reports bad input as warnings instead of throwing: a
 * wrong root, an unknown child or a failed parse becomes a Warning entry in ErrorWarnings. Callers
 * read these through GetErrors and reset them with ClearErrors. As in the harmonic and overcurrent
 * parameters, Characteristic here is a plain bool.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class Test_Object___VI_Starting_ParametersClass : IDisposable
    {
        public Test_Object___VI_Starting_ParametersClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Test_Object___VI_Starting_ParametersClass(Test_Object___VI_Starting_ParametersClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Setting = other.Setting;
            Characteristic = other.Characteristic;
            Custom_Report = other.Custom_Report;
        }

        ~Test_Object___VI_Starting_ParametersClass()
        {
        }

        public string TagName { get { return "Test_Object___VI_Starting_ParametersClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Setting { get; set; }
        public bool Characteristic { get; set; }
        public bool Custom_Report { get; set; }


        /// <summary>
        /// For example Setting false, Characteristic false and Custom_Report true gives true.
        /// </summary>
        public bool _checked => Setting || Characteristic || Custom_Report;

        public Test_Object___VI_Starting_ParametersClass Clone() => new Test_Object___VI_Starting_ParametersClass(this);

        public XElement GetXml(bool forReport = false)
        {
            // The result can be passed straight to LoadXml on another instance to reproduce the
            // same three flags, since the root and child names match what LoadXml checks.
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Setting"), Setting));
            element.Add(new XElement(XName.Get("Characteristic"), Characteristic));
            element.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));

            return element;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // Warnings accumulate across calls because nothing here clears ErrorWarnings, so
                // call ClearErrors first to see only one load's results.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Children may come in any order. A missing child leaves its flag at its
                    // current value, which is false on a new instance.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Setting":
                                Setting = bool.Parse(element.Value);
                                break;

                            case "Characteristic":
                                Characteristic = bool.Parse(element.Value);
                                break;

                            case "Custom_Report":
                                Custom_Report = bool.Parse(element.Value);
                                break;
                            default:
                                // The warning records the unknown child's local name and its path,
                                // built by Utilities.GetPath with a slash separator.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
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
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #region IDisposable
        /// <summary>
        /// Dispose only drops the warning list; the flags stay readable, but ClearErrors and
        /// GetErrors then throw.
        /// </summary>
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
