/*
 * Keeps ExitationReportElement entries in a list and serializes them as one ExitationReportList
 * element. Every entry is written with its own GetXml. LoadXml rebuilds the list from child
 * elements and accepts two other root and entry names. List-level problems go into this object's
 * ErrorWarnings, while each entry's loading problems stay in that entry's own list. The copy
 * constructor behind Clone clones every entry.
 */
using QuareLia.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// The ExitationReportList is a class for safe save Report list class object
    /// </summary>
    public class ExitationReportList : List<ExitationReportElement>, System.ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExitationReportList"/> class.
        /// </summary>
        public ExitationReportList()
        {
            // This list holds only list-level warnings; it does not collect warnings from the
            // entries.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExitationReportList"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public ExitationReportList(ExitationReportList other)
        {
            // A copy starts with no warnings; the source's list-level warnings are not carried
            // over.
            ErrorWarnings = new List<ErrorWarning>();

            Clear();
            for (int i = 0; i < other.Count; i++)
            {
                // Each entry is cloned, so the copy and the source share no element objects.
                Add((ExitationReportElement)other[i].Clone());
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// The highest ID plus one, or 1 when the list is empty. For IDs 3 and 7, the result is 8.
        /// Entries that keep ID 0 from loading do not raise the result.
        /// </summary>
        public int NextID => (this.Count() > 0 ? this.Max((r => r.ID)) : 0) + 1;

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public object Clone()
        {
            return new ExitationReportList(this);
        }

        /// <summary>
        /// Clears the errors.
        /// </summary>
        public void ClearErrors()
        {
            // Clears only list-level warnings; the entries' own ErrorWarnings are left as they
            // are.
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // Returns the live list itself, not a copy. Changing the result changes ErrorWarnings.
            return ErrorWarnings;
        }


        public XElement GetXml(bool forReport = false)
        {
            // The lambda's static type is ExitationReportElement, so the derived GetXml runs and
            // each entry is written with its full nested form.
            return new XElement(XName.Get("ExitationReportList"), this.Select(test => test.GetXml(false)));
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The XML element.</param>
        public void LoadXml(XElement xElement)
        {
            string name = nameof(ExitationReportList);
            try
            {
                // A root with any other name adds one warning, and the current entries are left in
                // place.
                if (xElement.Name == name || xElement.Name == "CTExitationReportList" || xElement.Name == "InstrumentReportList")
                {
                    if (this != null)
                    {
                        // Runs before any entry is read; the loaded entries are then appended with
                        // Add.
                        this.DisposeClear();
                    }

                    _ = (XElement)xElement.FirstNode;
                    // The three entry names are tried in order, and a later name is used only when
                    // no earlier one matched. For example, two CTExitationReportElement children
                    // and one ExitationReportElement child load just the two.
                    List<XElement> lists = xElement.Elements("CTExitationReportElement").ToList();
                    if (lists.Count == 0)
                    {
                        lists = xElement.Elements("ExitationReportElement").ToList();
                    }

                    if (lists.Count == 0)
                    {
                        lists = xElement.Elements("InstrumentReportElement").ToList();
                    }

                    for (int i = 0; i < lists.Count; i++)
                    {
                        ExitationReportElement exitationReportElement = new ExitationReportElement();
                        // A malformed entry is still added; its problems are held in its own
                        // ErrorWarnings, not in this list's.
                        exitationReportElement.LoadXml(lists[i]);
                        Add(exitationReportElement);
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
