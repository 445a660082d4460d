/*
 * Holds four bool flags for date and time items (start, end, elapsed time and report time) and
 * converts them to and from a flat XML element with one child per flag. It has no nested sections,
 * so its own warning list is the only one GetErrors and ClearErrors touch. Date_and_TimeClass
 * creates it, wraps its element in <Cases> and passes it back for loading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    public class CasesClass : IDisposable
    {
        /// <summary>
        /// Flags start false; only the warning list needs allocating.
        /// </summary>
        public CasesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// All four flags are value copies; only the warnings go through Utilities.Clone.
        /// </summary>
        public CasesClass(CasesClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Start_Date_and_Time = other.Start_Date_and_Time;
            this.End_Date_and_Time = other.End_Date_and_Time;
            this.Time_Elapsed = other.Time_Elapsed;
            this.Report_Date_and_Time = other.Report_Date_and_Time;
        }
        ~CasesClass()
        {
        }
        public string TagName { get { return "CasesClass"; } }


        // Data
        public List<ErrorWarning> ErrorWarnings { get; set; }
        // Data
        public bool Start_Date_and_Time { get; set; }
        // Data
        public bool End_Date_and_Time { get; set; }
        // Data
        public bool Time_Elapsed { get; set; }
        // Data
        public bool Report_Date_and_Time { get; set; }

        /// <summary>
        /// True when at least one of the four flags is set; with all of them false it returns
        /// false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time;
            }
        }
        public CasesClass Clone()
        {
            return new CasesClass(this);
        }
        /// <summary>
        /// Produces e.g.
        /// &lt;CasesClass&gt;&lt;Start_Date_and_Time&gt;true&lt;/Start_Date_and_Time&gt;…&lt;/CasesClass&gt;,
        /// with each bool written as "true" or "false". forReport is not read here, so the output
        /// is the same either way.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
            xElement.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
            xElement.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
            xElement.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));

            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null element or a different name adds one "Invalid element" warning and
                // changes nothing.
                if (xElement?.Name == TagName)
                {
                    // Children are matched by name in any order; a missing one keeps its current
                    // value and a repeated one overwrites it.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "Start_Date_and_Time":
                                // bool.Parse takes "true" or "false" in any case; other text
                                // throws to the catch below.
                                Start_Date_and_Time = bool.Parse(xNode.Value);
                                break;
                            case "End_Date_and_Time":
                                End_Date_and_Time = bool.Parse(xNode.Value);
                                break;
                            case "Time_Elapsed":
                                Time_Elapsed = bool.Parse(xNode.Value);
                                break;
                            case "Report_Date_and_Time":
                                Report_Date_and_Time = bool.Parse(xNode.Value);
                                break;
                            default:
                                // An unknown child is logged with its own path and skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                                  xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        // A sibling that is not an element, such as a comment, fails this cast and
                        // ends the walk through the catch.
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                      xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // One warning covers any failure; flags parsed before it stay set.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                  xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

        }
        /// <summary>
        /// Returns a copy, so callers can change the result without touching the stored list; it is
        /// empty when nothing was logged.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);

    
            return list;
        }
        /// <summary>
        /// Sets the list to null: afterwards ClearErrors and GetErrors throw, as would any warning
        /// LoadXml tries to record. A second call does nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (ErrorWarnings != null) { ErrorWarnings.Clear(); ErrorWarnings = null; }

            }
            catch { }
        }

    }
}
