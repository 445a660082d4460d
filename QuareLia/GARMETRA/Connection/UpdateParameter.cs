/*
 * Keeps a connection's update settings as an XML element with no content of its own. GetXml always
 * writes an empty UpdateParameter element, and LoadXml only checks the element and records
 * warnings; it never changes any setting. Warnings collect in ErrorWarnings until ClearErrors or
 * Dispose empties the list.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Interfaces;
using QuareLia.DataManager;

namespace QuareLia.GARMETRA.Connection
{
    /// <summary>
    /// Update settings kept with a connection. The code sets none of its own values, so it is
    /// written as an empty UpdateParameter element and only reports unknown content on load.
    /// </summary>
    public class UpdateParameter : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        public UpdateParameter()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public UpdateParameter(UpdateParameter other)
        {
            // Unlike the default constructor, this one carries the other's warnings along, passed
            // through Utilities.Clone.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new UpdateParameter(this);
        }

        #endregion

        #region IErrorWarningProvider Members
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        #endregion

        #region IXmlProvider Members

        public XElement GetXml(bool forReport = false)
        {
            // forReport changes nothing, and LoadXml reads this empty element back without adding
            // a warning.
            return new XElement(XName.Get("UpdateParameter"));
        }

        public void LoadXml(XElement xElement)
        {
            string nm = "UpdateParameter";
            // Null is tested before Name is read, so this method needs no try/catch.
            if (xElement != null && xElement.Name.LocalName == nm)
            {
                // No child is expected, so every element child is reported as unknown; the walk
                // ends at the first node that is not an element.
                for (XElement el = xElement.FirstNode as XElement; el != null; el = el.NextNode as XElement)
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", nm, el.Name.LocalName, el.GetPath(), ErrorWarningTypes.Warning));
            }
            else
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            ErrorWarnings?.Clear();
        }

        #endregion
    }
}
