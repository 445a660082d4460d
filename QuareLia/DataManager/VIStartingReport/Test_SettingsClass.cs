/*
 * Stores five boolean flags and serializes them to an XML element named by TagName and back.
 * Reading is forgiving: unknown children, bad values and a wrong root are recorded in
 * ErrorWarnings rather than thrown. GetErrors and ClearErrors expose and reset those records.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    //----------------------------------------------------------------------
    //        <Test_SettingsClass>
    //          <Times/>
    //          <Other/>
    //          <Search_Settings/>
    //          <Auxiliary_Binary_Outputs/>
    //          <Trigger_Details/>
    //        </Test_SettingsClass>
    //----------------------------------------------------------------------
    public class Test_SettingsClass : IDisposable
    {
        /// <summary>
        /// All five flags begin false; the warning list is created so loading can record problems
        /// at once.
        /// </summary>
        public Test_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copies the flags by value and takes the warnings through Utilities.Clone.
        /// </summary>
        public Test_SettingsClass(Test_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Times = other.Times;
            Other = other.Other;
            Search_Settings = other.Search_Settings;
            Auxiliary_Binary_Outputs = other.Auxiliary_Binary_Outputs;
            Trigger_Details = other.Trigger_Details;
        }
        ~Test_SettingsClass()
        {

        }
        public string TagName { get { return "Test_SettingsClass"; } }
        /// <summary>
        /// Non-null from construction until Dispose, which every method that touches it assumes.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        //----------------------------
        public bool Times { get; set; }
        public bool Other { get; set; }
        public bool Search_Settings { get; set; }
        public bool Auxiliary_Binary_Outputs { get; set; }
        public bool Trigger_Details { get; set; }
        /// <summary>
        /// True if any of the five flags is true. Only Trigger_Details true gives true; none set
        /// gives false.
        /// </summary>
        public bool _checked { get { return Times || Other || Search_Settings || Auxiliary_Binary_Outputs || Trigger_Details; } }
        public Test_SettingsClass Clone()
        {
            return new Test_SettingsClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement;

            // Writes each flag as text "true" or "false" under the TagName root, which LoadXml
            // parses back with bool.Parse.
            xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Times"), Times));
            xElement.Add(new XElement(XName.Get("Other"), Other));
            xElement.Add(new XElement(XName.Get("Search_Settings"), Search_Settings));
            xElement.Add(new XElement(XName.Get("Auxiliary_Binary_Outputs"), Auxiliary_Binary_Outputs));
            xElement.Add(new XElement(XName.Get("Trigger_Details"), Trigger_Details));
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Reads nothing unless the root name equals TagName with no namespace. Otherwise
                // it adds one "Invalid element" warning.
                if (xElement?.Name == TagName)
                {
                    // < Test_SettingsClass >
                    for (XElement _xElement = (XElement)xElement.FirstNode; _xElement != null; _xElement = (XElement)_xElement.NextNode)
                    {
                        // Child order is free and matched by local name. An absent child keeps its
                        // flag, and a repeated child overwrites it.
                        switch (_xElement.Name.LocalName)
                        {
                            //     <Times />
                            case "Times":
                                // Empty or non-boolean text throws here. The catch then ends the
                                // loop, keeping flags already read and skipping the rest.
                                Times = bool.Parse(_xElement.Value);
                                break;
                            //     <Other />
                            case "Other":
                                Other = bool.Parse(_xElement.Value);
                                break;
                            //     <Search_Settings />
                            case "Search_Settings":
                                Search_Settings = bool.Parse(_xElement.Value);
                                break;
                            //     <Auxiliary_Binary_Outputs />
                            case "Auxiliary_Binary_Outputs":
                                Auxiliary_Binary_Outputs = bool.Parse(_xElement.Value);
                                break;
                            //     <Trigger_Details />
                            case "Trigger_Details":
                                Trigger_Details = bool.Parse(_xElement.Value);
                                break;
                            default:
                                // Unknown children are noted with their path without stopping the
                                // load.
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
                // Any exception during the read becomes one generic warning.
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

            // A new list, so the caller's edits do not change ErrorWarnings.
            errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            return errorWarnings;
        }
        /// <summary>
        /// Clears and nulls the list and swallows any exception. The instance should not be used
        /// after this.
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
