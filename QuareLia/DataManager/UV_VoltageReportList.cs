/*
 * A list of UV_VoltageReportElement items that copies itself item by item, gives out the next ID,
 * and saves or loads itself as XML. LoadXml accepts only a UV_VoltageReportList root. It empties
 * the list and then loads one element from each direct UV_VoltageReportElement child. A wrong root
 * name or an exception adds one warning to ErrorWarnings.
 */
using System;
using QuareLia.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// UV_VoltageReportElements List
    /// </summary>
    public class UV_VoltageReportList : List<UV_VoltageReportElement>, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UV_VoltageReportList()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public UV_VoltageReportList(UV_VoltageReportList other)
        {
            // The new list starts with no warnings, and each item is added as the result of its
            // own Clone call.
            ErrorWarnings = new List<ErrorWarning>();
            Clear();
            for (int i = 0; i < other.Count; i++)
            {
                Add((UV_VoltageReportElement)other[i].Clone());
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// One more than the largest ID present, or 1 when the list is empty. For example, IDs 1, 2
        /// and 10 give 11.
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
            return new UV_VoltageReportList(this);
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns the live list, so the caller's changes show up here.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return ErrorWarnings;
        }

        public XElement GetXml(bool forReport = false)
        {
            return new XElement(XName.Get("UV_VoltageReportList"), from test in this select test.GetXml());
        }

        public void LoadXml(XElement xElement)
        {
            string element = "UV_VoltageReportList";
            try
            {
                if (xElement.Name == XName.Get(element))
                {
                    string innerXElement = "UV_VoltageReportElement";
                    // Removes the current items first, so the load replaces them even when no
                    // child matches.
                    Utilities.DisposeClear(this);
                    // Children with other names are skipped without a warning.
                    var innerXlist = xElement.Elements(XName.Get(innerXElement)).ToList();
                    for (int i = 0; i < innerXlist.Count(); i++)
                    {
                        UV_VoltageReportElement item = new UV_VoltageReportElement();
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
                // An exception partway through keeps the items added so far and records one
                // warning.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }
}
