/*
 * Holds the data a test room passes to the VCC: a PID, a parent name and a RoomSummary, plus a
 * list of warnings collected while loading. Instances can be built empty, parsed from an XML
 * string, or deep copied through the copy constructor, Clone or Copy. GetXml writes PID and
 * Summary under a RoomToVccData root, and LoadXml reads the same shape back, recording unexpected
 * attributes or elements as ErrorWarnings instead of throwing. ReportIsReady is derived from the
 * summary's report state, and Dispose releases the summary and leaves the instance unusable.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Data that is sent from the test room to the VCC.
    /// </summary>
    public class RoomToVccData : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        private string pid;

        /// <summary>
        /// Every other constructor chains to this one, so LoadXml, Copy and the copy constructor
        /// can rely on Summary and ErrorWarnings already existing.
        /// </summary>
        public RoomToVccData()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Summary = new RoomSummary();
        }

        public RoomToVccData(string xml) : this()
        {
            // Syntax errors from XElement.Parse reach the caller; only problems found after
            // parsing are collected in ErrorWarnings.
            LoadXml(XElement.Parse(xml));
        }
        /// <summary>
        /// Create a new deep copy instance from the other instance.
        /// </summary>
        /// <param name="other"></param>
        public RoomToVccData(RoomToVccData other) : this()
        {
            ParentName = other.ParentName;
            PID = other.PID;
            // ErrorWarnings are not carried over; the copy keeps the empty list created by the
            // chained constructor.
            Summary = (RoomSummary)other.Summary.Clone();
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public string PID
        {
            get
            {
                return this.pid;
            }
            set
            {
                this.pid = value;
            }
        }
        public RoomSummary Summary { get; set; }
        public string ParentName { get; set; } 
        /// <summary>
        /// To check if all test are finished
        /// </summary>

        public bool ReportIsReady
        {
            get
            {
                // Two states count as ready, so a report that has already been exported still
                // reports true.
                return Summary.ReportState == RoomReportStates.ReportIsReady ||
                    Summary.ReportState == RoomReportStates.ExportFinished;
            }
        }
        /// <summary>
        /// Copy the other instance to this instance. This function is different than CLONE function because it will not 
        /// create a new instance, it will just copy into to memory area of this instance where this function is called.
        /// </summary>
        /// <param name="other"></param>
        public void Copy(RoomToVccData other)
        {
            ParentName = other.ParentName;
            PID = other.PID;
            // Summary is filled in place rather than replaced, so references other code holds to
            // this Summary object stay valid; the warning list is left untouched.
            Summary.Copy(other.Summary);
        }
        #region ICLONEABLE
        public object Clone()
        {
            return new RoomToVccData(this);
        }
        #endregion
        #region ERROR HANDLE
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        #endregion
        #region XML Extensions Methods
        /// <summary>
        /// Create Xml Element from this instance
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("RoomToVccData"));
            // A null PID produces an empty element, which LoadXml reads back as an empty string
            // rather than null.
            result.Add(new XElement(XName.Get("PID"), PID));
            result.Add(new XElement(XName.Get("Summary"), Summary.GetXml()));
            return result;
        }
        /// <summary>
        /// Fill this instance from Xml
        /// </summary>
        /// <param name="xElement"></param>
        public void LoadXml(XElement xElement)
        {
            string callerName = "RoomToVccData";
            try
            {
                if (xElement.Name.LocalName == callerName)
                {
                    for (XAttribute xAttribute = xElement.FirstAttribute; xAttribute != null; xAttribute = xAttribute.NextAttribute)
                    {
                        string local = xAttribute.Name.LocalName;
                        // Every attribute is unexpected, and each one adds its own warning, so two
                        // attributes add two warnings.
                        ErrorWarnings.Add(new ErrorWarning("Unknown attribute", callerName, xElement.Name.LocalName, Utilities.GetPath(xElement)));
                    }
                    // Children are walked through NextNode cast to XElement, so the walk ends at
                    // the first sibling that is not an element, such as a comment or text node.
                    for (XElement xElement2 = xElement.FirstNode as XElement; xElement2 != null; xElement2 = (xElement2.NextNode as XElement))
                    {
                        switch (xElement2.Name.LocalName)
                        {
                            // A ReportIsReady element is accepted without a warning but not read,
                            // since the property is computed from Summary.
                            case "ReportIsReady":
                                break;
                            case "PID":
                                PID = xElement2.Value;
                                break;
                            case "Summary":
                                // The first child element of the Summary wrapper is handed to
                                // RoomSummary.LoadXml, matching the nesting GetXml produces.
                                Summary.LoadXml(Utilities.FirstElement(xElement2));
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", callerName, xElement2.Name.LocalName, Utilities.GetPath(xElement2)));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement.Name.LocalName, Utilities.GetPath(xElement)));
                }
            }
            catch (Exception)
            {
                // An exception from any step, including Summary.LoadXml, ends the walk and adds
                // one Invalid element warning; values read before it stay set.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement.Name.LocalName, Utilities.GetPath(xElement)));
            }
        }
        #endregion
        #region IDISPOSABLE
        public void Dispose()
        {
            try
            {
                this.Summary?.Dispose();
                // With these set to null, any later call such as ToString, ReportIsReady or
                // GetErrors throws NullReferenceException.
                this.Summary = null;
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch { }
        }
        #endregion
        public override string ToString()
        {
            // For PID P1 this gives P1, then a comma and the summary text inside braces.
            return PID + ", {"+ Summary.ToString() + "}";
        }
    }
}
