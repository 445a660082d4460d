/*
 * Keeps three boolean flags and moves them into and out of an XML element named by TagName. GetXml
 * writes one child per flag. LoadXml reads children by local name and collects problems in
 * ErrorWarnings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    //----------------------------------------------------------------------
    //        <Test_Object___VI_Starting_ParametersClass>
    //          <Setting/>
    //          <Characteristic/>
    //          <Custom_Report/>
    //        </Test_Object___VI_Starting_ParametersClass>
    //----------------------------------------------------------------------
    public class Test_Object___VI_Starting_ParametersClass : IDisposable
    {
        /// <summary>
        /// Flags start false and the warning list empty.
        /// </summary>
        public Test_Object___VI_Starting_ParametersClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Flags are copied by value; warnings come from Utilities.Clone of the source's list.
        /// </summary>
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
        //----------------------------
        public bool Setting { get; set; }
        public bool Characteristic { get; set; }
        public bool Custom_Report { get; set; }
        /// <summary>
        /// True if any of the three flags is set. Setting and Characteristic false with
        /// Custom_Report true still gives true.
        /// </summary>
        public bool _checked { get { return Setting || Characteristic || Custom_Report; } }
        public Test_Object___VI_Starting_ParametersClass Clone()
        {
            return new Test_Object___VI_Starting_ParametersClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement;

            // Child text is "true" or "false", the form bool.Parse accepts in LoadXml.
            xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Setting"), Setting));
            xElement.Add(new XElement(XName.Get("Characteristic"), Characteristic));
            xElement.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Requires the exact root name with no namespace. A null or other root produces
                // one "Invalid element" warning, and the flags stay as they were.
                if (xElement?.Name == TagName)
                {
                    // < Test_Object___VI_Starting_ParametersClass >
                    for (XElement _xElement = (XElement)xElement.FirstNode; _xElement != null; _xElement = (XElement)_xElement.NextNode)
                    {
                        // Missing children keep their flag's value. If a name repeats, the last
                        // occurrence decides.
                        switch (_xElement.Name.LocalName)
                        {
                            //     <Setting />
                            case "Setting":
                                // Non-boolean or empty text throws here. The catch records one
                                // warning and abandons the remaining children.
                                Setting = bool.Parse(_xElement.Value);
                                break;
                            //     <Characteristic />
                            case "Characteristic":
                                Characteristic = bool.Parse(_xElement.Value);
                                break;
                            //     <Custom_Report />
                            case "Custom_Report":
                                Custom_Report = bool.Parse(_xElement.Value);
                                break;
                            default:
                                // An unrecognized child is noted with its path but does not end
                                // the loop.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", Utilities.GetPath(_xElement), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Catches every failure during the read, so LoadXml does not throw while
                // ErrorWarnings still exists.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings;

            // Copies the entries into a new list that the caller may change freely.
            errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            return errorWarnings;
        }
        /// <summary>
        /// Empties and nulls the warning list, ignoring errors. After this the error methods and
        /// LoadXml have no list to use.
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
    }
}
