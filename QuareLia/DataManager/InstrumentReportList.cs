/*
 * Keeps InstrumentReportElement entries in a list and serializes them as one InstrumentReportList
 * element. Each entry writes itself with its own GetXml. LoadXml rebuilds the list only from
 * children named InstrumentReportElement. ErrorWarnings holds list-level problems only, and each
 * entry keeps its own. Clone goes through the copy constructor, which clones every entry and
 * passes the source's list-level warnings through Utilities.Clone.
 */
using QuareLia.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// The InstrumentReportList is a class for safe save Report list class object
    /// </summary>
    public class InstrumentReportList : List<InstrumentReportElement>, System.ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentReportList"/> class.
        /// </summary>
        public InstrumentReportList()
        {
            // Holds only list-level warnings; the entries' warnings are not gathered here.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentReportList"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public InstrumentReportList(InstrumentReportList other)
        {
            ErrorWarnings?.Clear();
            // Unlike ExitationReportList, a copy takes over the source's list-level warnings.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            Clear();
            for (int i = 0; i < other.Count; i++)
            {
                // Each entry is cloned, so the copy and the source share no element objects.
                Add((InstrumentReportElement)other[i].Clone());
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// The highest ID plus one, or 1 for an empty list. For IDs 2, 2 and 5, the result is 6;
        /// duplicate IDs are allowed.
        /// </summary>
        public int NextID => (this.Count() > 0 ? this.Max((r => r.ID)) : 0) + 1;

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public object Clone()
        {
            return new InstrumentReportList(this);
        }

        /// <summary>
        /// Clears the errors.
        /// </summary>
        public void ClearErrors()
        {
            // Clears only list-level warnings, not those held by the entries.
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // Returns the live list; changes made by the caller affect ErrorWarnings.
            return ErrorWarnings;
        }


        public XElement GetXml(bool forReport = false)
        {
            return new XElement(XName.Get("InstrumentReportList"), this.Select(test => test.GetXml(false)));
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public void LoadXml(XElement xElement)
        {
            string name = nameof(InstrumentReportList);
            try
            {
                // Only this root name is accepted; any other adds a warning and keeps the current
                // entries.
                if (xElement.Name == name)
                {
                    if (this != null)
                    {
                        // Runs before loading; the entries read below are appended with Add.
                        this.DisposeClear();
                    }

                    _ = (XElement)xElement.FirstNode;
                    // Children with other names are skipped with no warning.
                    List<XElement> lists = xElement.Elements("InstrumentReportElement").ToList();
                    for (int i = 0; i < lists.Count; i++)
                    {
                        InstrumentReportElement instrumentReportElement = new InstrumentReportElement();
                        // An entry with problems is still added, with its warnings kept in that
                        // entry.
                        instrumentReportElement.LoadXml(lists[i]);
                        Add(instrumentReportElement);
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element", name, xElement.Name.LocalName,
                        Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", name, xElement.Name.LocalName,
                    Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
