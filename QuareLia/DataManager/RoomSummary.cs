/*
 * Holds the short state of one test room and moves it to and from a flat RoomSummary XML element
 * whose five children are read back by name, in any order. Problems met while loading never throw
 * out of LoadXml. They are gathered in ErrorWarnings, which callers read through GetErrors and
 * empty with ClearErrors or Dispose. Copy, the copy constructor and Clone move the five state
 * values only, so a copy starts with an empty error list.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Short state of a test room (room, test and report state, progress). It is kept by the room
    /// controller, saved as "Summary.xml" in the room file and sent to the VCC inside
    /// RoomToVccData.
    /// </summary>
    public class RoomSummary : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        public RoomSummary()
        {
            ErrorWarnings = new List<ErrorWarning>();
            RoomState = RoomStates.Loading;
            TestState = TestState.Not_Tested;
            ReportState = RoomReportStates.None;
            Progress = 0;
            IsTestClear = true;
        }

        public RoomSummary(RoomSummary other) : this()
        {
            // this() runs first, so the new summary gets its own empty error list; Copy then takes
            // over the state and leaves the other's warnings behind.
            Copy(other);
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public RoomStates RoomState { get; set; }
        public TestState TestState { get; set; }
        public RoomReportStates ReportState { get; set; }
        /// <summary>
        /// Progress of the test in percent
        /// </summary>
        public int Progress { get; set; }
        /// <summary>
        /// The test has no results (cleared or never run)
        /// </summary>
        public bool IsTestClear { get; set; }

        /// <summary>
        /// Copies the other summary into this instance (references to this instance stay valid)
        /// </summary>
        public void Copy(RoomSummary other)
        {
            // ErrorWarnings is not copied, so this instance keeps its own warnings.
            RoomState = other.RoomState;
            TestState = other.TestState;
            ReportState = other.ReportState;
            Progress = other.Progress;
            IsTestClear = other.IsTestClear;
        }

        /// <summary>
        /// Marks the test of the room as cleared: no progress, not tested, no report.
        /// </summary>
        public void ClearTest()
        {
            // RoomState and the error list are left as they are; only the test part returns to the
            // constructor's defaults.
            TestState = TestState.Not_Tested;
            ReportState = RoomReportStates.None;
            Progress = 0;
            IsTestClear = true;
        }

        public object Clone()
        {
            return new RoomSummary(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("RoomSummary"));
            // Enum values are written by their names, the form Enum.Parse in LoadXml reads back;
            // forReport changes nothing here.
            result.Add(new XElement(XName.Get("RoomState"), RoomState));
            result.Add(new XElement(XName.Get("TestState"), TestState));
            result.Add(new XElement(XName.Get("ReportState"), ReportState));
            result.Add(new XElement(XName.Get("Progress"), Progress));
            result.Add(new XElement(XName.Get("IsTestClear"), IsTestClear));
            return result;
        }

        public void LoadXml(XElement xElement)
        {
            string callerName = "RoomSummary";
            try
            {
                if (xElement.Name.LocalName == callerName)
                {
                    // Only element children are walked: the cast gives null at the first node that
                    // is not an element, such as a comment, and the walk ends there.
                    for (XElement child = xElement.FirstNode as XElement; child != null; child = child.NextNode as XElement)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "RoomState":
                                // Enum.Parse throws on text that is neither a member name nor a
                                // number. The throw lands in the catch below, so children after
                                // the bad one are not read, while values already set stay.
                                RoomState = (RoomStates)Enum.Parse(typeof(RoomStates), child.Value);
                                break;
                            case "TestState":
                                TestState = (TestState)Enum.Parse(typeof(TestState), child.Value);
                                break;
                            case "ReportState":
                                ReportState = (RoomReportStates)Enum.Parse(typeof(RoomReportStates), child.Value);
                                break;
                            case "Progress":
                                // The cast truncates, so a parsed 42.9 becomes 42.
                                Progress = (int)Utilities.ParseDouble(child, callerName, ErrorWarnings);
                                break;
                            case "IsTestClear":
                                IsTestClear = Utilities.ParseBool(child, callerName, ErrorWarnings);
                                break;
                            default:
                                // An unknown child is only a warning, and the remaining children
                                // are still read.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", callerName, child.Name.LocalName, Utilities.GetPath(child), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Also reached when xElement is null, since reading its Name throws; the warning
                // then carries an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // A new list is returned, so callers can add or remove entries without changing this
            // summary's list.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose()
        {
            // The ?. covers a list set to null through the public setter.
            ErrorWarnings?.Clear();
        }

        public override string ToString()
        {
            // A new summary, for example, gives "Loading, Not_Tested, None, 0%".
            return RoomState + ", " + TestState + ", " + ReportState + ", " + Progress + "%";
        }
    }
}
