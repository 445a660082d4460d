/*
 * A report entry holding a timestamp, two strings (Value and Title) and an integer Priority, which
 * can be copied and saved to or loaded from XML. GetXml stores the time as an OLE Automation date
 * number in invariant format. LoadXml reads that number back after turning slashes and commas into
 * dots. Unknown children and failed parses become entries in ErrorWarnings.
 */
using System;
using QuareLia.Interfaces;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Globalization;

namespace QuareLia.DataManager
{
    public class TestObjectReportElement : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        public TestObjectReportElement()
        {
            // The timestamp defaults to the local time at construction. Value and Title start as
            // empty strings, not null.
            InsertDateTime = DateTime.Now;
            Value = "";
            Title = "";
            Priority = 0;
            ErrorWarnings = new List<ErrorWarning>();
        }

        public TestObjectReportElement(TestObjectReportElement other)
        {
            InsertDateTime = other.InsertDateTime;
            Value = other.Value;
            Title = other.Title;
            Priority = other.Priority;
            // The warning list comes from Utilities.Clone of the source's list.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        public DateTime InsertDateTime { get; set; }

        public string Value { get; set; }

        public string Title { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set;}

        public int Priority { get; set; }

        #region Methods

        public object Clone()
        {
            return new TestObjectReportElement(this);
        }

        /// <summary>
        /// Only the date number is written, not DateTimeKind. On reading, DateTime.FromOADate
        /// returns a value of kind Unspecified. The forReport argument is not used.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("TestObjectReportElement"));
            // The time is stored as an OLE Automation date number in the invariant culture's format.
            xe.Add(new XElement(XName.Get("InsertDateTime"), InsertDateTime.ToOADate().ToString(CultureInfo.InvariantCulture)));
            xe.Add(new XElement(XName.Get("Value"), Value));
            xe.Add(new XElement(XName.Get("Title"), Title));
            xe.Add(new XElement(XName.Get("Priority"), Priority));
            return xe;
        }

        public void LoadXml(XElement xElement)
        {
            string element = "TestObjectReportElement";
            try
            {
                if (xElement.Name == XName.Get(element))
                {
                    // A first child that is not an element makes this cast throw, and control goes
                    // to the catch. An empty element gives null and skips the loop.
                    var xelement = (XElement)xElement.FirstNode;
                    while (xelement != null)
                    {
                        switch (xelement.Name.LocalName)
                        {
                            case "InsertDateTime":
                                // Slashes and commas are turned into dots before parsing, so a value like
                                // "43000/5" or "43000,5" reads as 43000.5.
                                InsertDateTime = DateTime.FromOADate(double.Parse(xelement.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture));
                                break;
                            case "Value":
                                Value = xelement.Value;
                                break;
                            case "Title":
                                Title = xelement.Value;
                                break;
                            case "Priority":
                                // Read as a double and truncated toward zero by the int cast, so
                                // 2.9 becomes 2 and -2.9 becomes -2. This object's warning list is
                                // passed to Utilities.ParseDouble.
                                Priority = (int)Utilities.ParseDouble(xelement, element, ErrorWarnings);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", element,
                                    xelement.Name.LocalName,
                                    Utilities.GetPath(xelement), ErrorWarningTypes.Warning));
                
                                break;
                        }
                        xelement = (XElement) xelement.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null element throws at the name check and lands here, where its name and path
                // are written as empty strings. Any parse failure also ends here, and the fields
                // read before it keep their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list that holds the same warning objects, so the caller can change it
            // without touching this object's list.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Dispose only empties the warning list. The other fields are left unchanged.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings?.Clear();
            
        }
        #endregion

    }
}
