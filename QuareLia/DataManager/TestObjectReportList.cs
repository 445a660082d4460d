/*
 * A list of TestObjectReportElement entries that copies itself item by item and saves or loads
 * itself as a TestObjectReportList element with one child per entry. LoadXml empties the list
 * first, then loads a new entry from each direct TestObjectReportElement child. A wrong root name
 * or an exception adds one warning to ErrorWarnings.
 */
using System;
using QuareLia.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// TestObjectReportElements List
    /// </summary>
    public class TestObjectReportList : List<TestObjectReportElement>, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TestObjectReportList()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public TestObjectReportList(TestObjectReportList other)
        {
            // The source's warnings are not copied. Each entry is added as the result of its own
            // Clone call.
            ErrorWarnings = new List<ErrorWarning>();
            Clear();
            for (int i = 0; i < other.Count; i++)
            {
                Add((TestObjectReportElement)other[i].Clone());
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        #region Functions

        /// <summary>
        /// Clone Function
        /// </summary>
        public object Clone()
        {
            return new TestObjectReportList(this);
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns the live list, not a copy.
            return ErrorWarnings;
        }

        public XElement GetXml(bool forReport = false)
        {
            return new XElement(XName.Get("TestObjectReportList"), from test in this select test.GetXml());
        }

        public void LoadXml(XElement xElement)
        {
            string element = "TestObjectReportList";
            try
            {
                if (xElement.Name == XName.Get(element))
                {
                    // Existing entries are removed before reading, so the load replaces them. An
                    // exception partway through keeps the entries added so far.
                    Utilities.DisposeClear(this);
                    var innerXlist = xElement.Elements(XName.Get("TestObjectReportElement")).ToList();
                    for (int i = 0; i < innerXlist.Count(); i++)
                    {
                        TestObjectReportElement item = new TestObjectReportElement();
                        // Each entry keeps its own warnings. For example, an unparseable
                        // InsertDateTime leaves that entry with its construction time and a
                        // warning on the entry, not on this list.
                        item.LoadXml(innerXlist[i]);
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
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }
}
