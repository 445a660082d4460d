/*
 * A list of CBTimingReportElement items that copies itself item by item, gives out the next free
 * ID, and saves or loads itself as XML. LoadXml replaces the contents and builds one element per
 * matching child. For an InstrumentReportList root, it loads each InstrumentReportElement into a
 * temporary object and copies its fields onto a new item. A wrong root or an exception is recorded
 * as a warning in ErrorWarnings.
 */
using System;
using QuareLia.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// CBTimingReportElements List
    /// </summary>
    public class CBTimingReportList : List<CBTimingReportElement>, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CBTimingReportList()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public CBTimingReportList(CBTimingReportList other)
        {
            // The new list starts empty, so Clear removes nothing. Each item is added as the
            // result of its own Clone call. The source's warnings are not copied, and this list
            // starts with none.
            ErrorWarnings = new List<ErrorWarning>();
            Clear();
            for (int i = 0; i < other.Count; i++)
            {
                Add((CBTimingReportElement)other[i].Clone());
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// One more than the largest ID present, or 1 when the list is empty. For example, IDs 3, 7
        /// and 5 give 8, and the gaps are not reused.
        /// </summary>
        public int NextID
        {
            get { return (this.Count() > 0 ? this.Max(r => r.ID) : 0) + 1; }
        }

        #region Functions

        /// <summary>
        /// Clone Function
        /// </summary>
        public object Clone()
        {
            return new CBTimingReportList(this);
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns the list itself, not a copy, so the caller's changes show up here.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return ErrorWarnings;
        }

        public XElement GetXml(bool forReport = false)
        {
            // Writes one child per item in list order, each from the item's own GetXml. The
            // forReport argument is not passed on.
            return new XElement(XName.Get("CBTimingReportList"), from test in this select test.GetXml());
        }

        public void LoadXml(XElement xElement)
        {
            string element = "CBTimingReportList";
            try
            {
                // Accepts the current root name, or an InstrumentReportList root whose children
                // are converted one by one.
                if ((xElement.Name == XName.Get(element)) || (xElement.Name == XName.Get("InstrumentReportList")))
                {
                    bool convertFromInstrumentReport = false;
                    string innerXElement = "CBTimingReportElement";
                    if (xElement.Name == XName.Get("InstrumentReportList"))
                    {
                        convertFromInstrumentReport = true;
                        innerXElement = "InstrumentReportElement";
                    }
                    // Existing items are removed before reading, so a load replaces the contents
                    // rather than appending, even when no child matches.
                    Utilities.DisposeClear(this);
                    // Only direct children with the expected name are read. Other children are
                    // skipped without a warning.
                    var innerXlist = xElement.Elements(XName.Get(innerXElement)).ToList();
                    for (int i = 0; i < innerXlist.Count(); i++)
                    {
                        CBTimingReportElement item = new CBTimingReportElement();
                        if (convertFromInstrumentReport)
                        {
                            // The old element is read into a temporary object and its fields are
                            // copied one by one. Warnings from that read are not carried into this
                            // list.
                            InstrumentReportElement oldElement = new InstrumentReportElement();
                            oldElement.LoadXml(innerXlist[i]);
                            item.ID = oldElement.ID;
                            item.Test_Setting = oldElement.Test_Setting;
                            item.Wiring = oldElement.Wiring;
                            item.Assessment = oldElement.Assessment;
                            item.SignalView = oldElement.SignalView;
                            item.Title = oldElement.Title;
                            item.Comment = oldElement.Comment;
                            item.Status = oldElement.Status;
                            item.TestType = oldElement.TestType;
                            item.InsertDateTime = oldElement.InsertDateTime;
                            item.Priority = oldElement.Priority;
                            // Only these eight report-setting values are copied. Any other
                            // report-setting values on the new item keep the values its
                            // constructor gave them.
                            item.ReportSetting.Test_Setting = oldElement.ReportSetting.Test_Setting;
                            item.ReportSetting.Wiring = oldElement.ReportSetting.Wiring;
                            item.ReportSetting.Signal_View = oldElement.ReportSetting.Signal_View;
                            item.ReportSetting.Assessment = oldElement.ReportSetting.Assessment;
                            item.ReportSetting.Title = oldElement.ReportSetting.Title;
                            item.ReportSetting.Comment = oldElement.ReportSetting.Comment;
                            item.ReportSetting.Status = oldElement.ReportSetting.Status;
                            item.ReportSetting.Cursor_Data = oldElement.ReportSetting.Cursor_Data;
                        }
                        else
                        {
                            item.LoadXml(innerXlist[i]);
                        }                        
                        Add(item);
                    }

                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                        Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // An exception partway through leaves the items added so far in the list and adds
                // one warning.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }
}
