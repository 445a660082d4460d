/*
 * Stores a selection flag, a title and a table string for one report block, and supports copying,
 * XML save and XML load. GetXml writes each value as its own child element under the block's root
 * element. LoadXml reads those children back in any order. Unrecognised or invalid elements are
 * recorded in ErrorWarnings instead of being thrown.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class XRio_Block_Report : IDisposable
    {
        /// <summary>
        /// Starts with empty strings instead of null, so GetXml always writes text content for
        /// title and table.
        /// </summary>
        public XRio_Block_Report()
        {
            this.ErrorWarnings = new List<ErrorWarning>();

            this.isSelected = false;
            this.title = "";
            this.table = "";
        }

        /// <summary>
        /// Copies each field directly without chaining to the default constructor; the strings can
        /// be shared because .NET strings are immutable.
        /// </summary>
        public XRio_Block_Report(XRio_Block_Report other)
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);

            this.isSelected = other.isSelected;
            this.title = other.title;
            this.table = other.table;
        }
        ~XRio_Block_Report()
        {
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool isSelected { get; set; }
        public string title { get; set; }
        public string table { get; set; }

        public XRio_Block_Report Clone()
        {
            return new XRio_Block_Report(this);
        }

        /// <summary>
        /// Clears the warnings and drops the list, then swallows any exception. Once disposed,
        /// LoadXml has no list to record warnings in.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this.ErrorWarnings != null)
                {
                    this.ErrorWarnings.Clear();
                    this.ErrorWarnings = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xGeneralSetup = new XElement(XName.Get(Constants.XRio_Block_Report));
            // The bool is written as "true" or "false" text, which Utilities.ParseBool reads back
            // in LoadXml.
            xGeneralSetup.Add(new XElement(XName.Get(Constants.isSelected), this.isSelected));
            xGeneralSetup.Add(new XElement(XName.Get(Constants.title), this.title));
            xGeneralSetup.Add(new XElement(XName.Get(Constants.table), this.table));

            return xGeneralSetup;
        }

        public void LoadXml(XElement xElement)
        {
            string xElementName = Constants.XRio_Block_Report;
            try
            {
                // Children are matched by local name, so their order does not matter. If a name
                // appears twice, the last occurrence wins.
                if (xElement.Name == xElementName)
                {
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {
                            case Constants.isSelected:
                                // The warning list is passed along so that parsing problems are
                                // collected with this block's other warnings.
                                this.isSelected = Utilities.ParseBool(child, xElementName, this.ErrorWarnings);
                                break;
                            case Constants.title:
                                this.title = child.Value;
                                break;
                            case Constants.table:
                                this.table = child.Value;
                                break;
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", xElementName, child.Name.LocalName,
                                    Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Reached only for a non-null element whose name differs. A null xElement
                    // throws on xElement.Name above and is reported by the catch instead.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName,
                        (xElement == null) ? "":xElement.Name.LocalName,
                        (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {

                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName,
                    (xElement == null) ? "" : xElement.Name.LocalName,
                    (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

    }
}
