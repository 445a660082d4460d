/*
 * Holds four on/off flags for the case section's date and time items and moves them to and from an
 * XElement whose root name is TagName, with one child per flag. LoadXml walks the children and
 * parses each with bool.Parse. It records unexpected or malformed input as warnings in
 * ErrorWarnings instead of throwing, and GetErrors and ClearErrors read and reset that list. The
 * copy constructor and Clone copy the flags and pass the warning list through Utilities.Clone.
 * Dispose empties and drops the list, after which the error members can no longer be used.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class CasesClass : IDisposable
    {
        /// <summary>
        /// Warnings gathered by LoadXml; Dispose sets it to null.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Start_Date_and_Time { get; set; }
        public bool End_Date_and_Time { get; set; }
        public bool Time_Elapsed { get; set; }
        public bool Report_Date_and_Time { get; set; }
        /// <summary>
        /// Any-of read, all-of write: with only Time_Elapsed true the getter returns true, and
        /// assigning false clears all four flags while assigning true sets all four.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time;
            }
            internal set
            {
                Start_Date_and_Time = End_Date_and_Time = Time_Elapsed = Report_Date_and_Time = value;
            }
        }

        public string TagName
        {
            get
            {
                return "CasesClass";
            }
        }

        public CasesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Throws NullReferenceException if other is null, because other.ErrorWarnings is read
        /// first.
        /// </summary>
        public CasesClass(CasesClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Start_Date_and_Time = other.Start_Date_and_Time;
            End_Date_and_Time = other.End_Date_and_Time;
            Time_Elapsed = other.Time_Elapsed;
            Report_Date_and_Time = other.Report_Date_and_Time;
        }

        ~CasesClass()
        {
        }

        public CasesClass Clone()
        {
            return new CasesClass(this);
        }

        /// <summary>
        /// LINQ to XML writes bool content as lower-case true or false, which bool.Parse in LoadXml
        /// accepts, so this output reloads; LoadXml matches by name, not by this order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement thisXml = new XElement(XName.Get(TagName));

            thisXml.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
            thisXml.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
            thisXml.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
            thisXml.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));

            return thisXml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // The XName equals the TagName string only for an unqualified name, so a null
                // element or one in a namespace goes to the else branch and is reported as
                // invalid.
                if (xElement?.Name == TagName)
                {
                    // The hard cast throws if a child node is not an element, such as text or a
                    // comment; the catch then records one Invalid element warning and ends the
                    // walk, leaving flags read so far changed and the rest as they were.
                    for (XElement tempXml = (XElement)xElement.FirstNode; tempXml != null; tempXml = (XElement)tempXml.NextNode)
                    {
                        switch (tempXml.Name.LocalName)
                        {
                            case "Start_Date_and_Time":
                                // bool.Parse accepts True or False in any case with surrounding
                                // white space; anything else throws and is handled by the catch.
                                Start_Date_and_Time = bool.Parse(tempXml.Value);
                                break;
                            case "End_Date_and_Time":
                                End_Date_and_Time = bool.Parse(tempXml.Value);
                                break;
                            case "Time_Elapsed":
                                Time_Elapsed = bool.Parse(tempXml.Value);
                                break;
                            case "Report_Date_and_Time":
                                Report_Date_and_Time = bool.Parse(tempXml.Value);
                                break;
                            default:
                                // Unknown children are skipped with a warning carrying that
                                // child's path, and the walk goes on.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(tempXml), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list so callers can't add to or remove from ErrorWarnings; the
            // ErrorWarning objects themselves are shared.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose()
        {
            try
            {
                // After this the list is null, so ClearErrors and GetErrors throw and must not be
                // called.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
