/*
 * Holds report option flags for search tests as a small tree: Search_TestClass has four flags of
 * its own and owns a Search_ShotsClass with three more, while Final_ShotsClass is a separate
 * two-flag set. Each class writes its flags as true or false children of an element named by
 * TagName and reads them back with LoadXml. Problems go into its own ErrorWarnings list as
 * warnings rather than being thrown, and GetErrors on the parent merges the child's list with its
 * own. _checked tells whether any flag, nested ones included, is set, and Clone copies the flags
 * and error list and clones the child.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
    public class Search_TestClass : IDisposable
    {
        public Search_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Search_Shots = new Search_ShotsClass();
        }

        /// <summary>
        /// Flags are copied by value and the child is cloned, so changes to the copy's Search_Shots
        /// do not reach the original.
        /// </summary>
        public Search_TestClass(Search_TestClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Short_Table = other.Short_Table;
            Search_Lines = other.Search_Lines;
            Search_Shots = other.Search_Shots.Clone();
            Nominal_and_Act_Values = other.Nominal_and_Act_Values;
            Characteristic_Plane = other.Characteristic_Plane;
        }

        ~Search_TestClass() { }

        public string TagName
        {
            get { return "Search_TestClass"; }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Short_Table { get; set; }
        public bool Search_Lines { get; set; }
        public Search_ShotsClass Search_Shots { get; set; }
        public bool Nominal_and_Act_Values { get; set; }
        public bool Characteristic_Plane { get; set; }

        /// <summary>
        /// True if any own flag or any flag of Search_Shots is set; e.g. all own flags false and
        /// Search_Shots.Signal_view true gives true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Short_Table ||
                       Search_Lines ||
                       Search_Shots._checked ||
                       Nominal_and_Act_Values ||
                       Characteristic_Plane);
            }
        }
        public Search_TestClass Clone()
        {
            return new Search_TestClass(this);
        }

        /// <summary>
        /// forReport is only passed on to Search_Shots.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _Search_TestClass = new XElement(XName.Get(TagName));

            _Search_TestClass.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            _Search_TestClass.Add(new XElement(XName.Get("Search_Lines"), Search_Lines));
            // Nests the child's element inside a Search_Shots wrapper, giving
            // Search_Shots/Search_ShotsClass, which is why LoadXml hands the wrapper's first node
            // to the child.
            _Search_TestClass.Add(new XElement(XName.Get("Search_Shots"), Search_Shots.GetXml(forReport)));
            _Search_TestClass.Add(new XElement(XName.Get("Nominal_and_Act_Values"), Nominal_and_Act_Values));
            _Search_TestClass.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));

            return _Search_TestClass;
        }

        /// <summary>
        /// Only an element named TagName is read. Each known child sets its flag, missing children
        /// keep current values, unknown ones add a warning, and nothing is thrown. Flags set before
        /// an exception keep their new values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null element makes this comparison false, so it goes to the Invalid element
                // warning.
                if (xElement?.Name == TagName)
                {
                    // Every child node is cast to XElement, so a text or comment child throws and
                    // ends the loop through the catch below.
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Short_Table":
                                // bool.Parse accepts true or false in any letter case, which
                                // covers what GetXml writes; other text throws and is caught
                                // below.
                                Short_Table = bool.Parse(node.Value);
                                break;
                            case "Search_Lines":
                                Search_Lines = bool.Parse(node.Value);
                                break;
                            case "Search_Shots":
                                // The child records its own parse problems in its own list, and
                                // GetErrors merges them.
                                Search_Shots.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Nominal_and_Act_Values":
                                Nominal_and_Act_Values = bool.Parse(node.Value);
                                break;
                            case "Characteristic_Plane":
                                Characteristic_Plane = bool.Parse(node.Value);
                                break;
                            default:
                                // The warning names this element and the path to the unexpected
                                // node, and the loop keeps going.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "",
                                    xElement != null ? Utilities.GetPath(node, "/") : "", ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "",
                        xElement != null ? Utilities.GetPath(xElement, "/") : "", ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception yields one Invalid element warning for the whole element, pointing
                // at its path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "",
                    xElement != null ? Utilities.GetPath(xElement, "/") : "", ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Search_Shots.ClearErrors();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, own warnings first and then the child's, so callers can change
            // it without touching either source.
            var allErrors = new List<ErrorWarning>(ErrorWarnings);
            allErrors.AddRange(Search_Shots.GetErrors());
            return allErrors;
        }

        /// <summary>
        /// Clears and nulls the list, and disposes and nulls the child; the other members
        /// dereference both, so the object should not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Search_Shots?.Dispose();
                Search_Shots = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Leaf options for shot views, with three flags and no children; held inside Search_TestClass.
    /// </summary>
    public class Search_ShotsClass : IDisposable
    {
        public Search_ShotsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the three flags and a cloned error list.
        /// </summary>
        public Search_ShotsClass(Search_ShotsClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Details = other.Details;
            Vector_view = other.Vector_view;
            Signal_view = other.Signal_view;
        }

        ~Search_ShotsClass() { }

        public string TagName
        {
            get { return "Search_ShotsClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Details { get; set; }
        public bool Vector_view { get; set; }
        public bool Signal_view { get; set; }

        /// <summary>
        /// True if at least one of the three flags is set.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Details ||
                       Vector_view ||
                       Signal_view);
            }
        }
        public Search_ShotsClass Clone()
        {
            return new Search_ShotsClass(this);
        }

        /// <summary>
        /// Writes a flat element with one child per flag, each holding true or false.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _Search_ShotsClass = new XElement(XName.Get(TagName));

            _Search_ShotsClass.Add(new XElement(XName.Get("Details"), Details));
            _Search_ShotsClass.Add(new XElement(XName.Get("Vector_view"), Vector_view));
            _Search_ShotsClass.Add(new XElement(XName.Get("Signal_view"), Signal_view));

            return _Search_ShotsClass;
        }

        /// <summary>
        /// Same reading rules as Search_TestClass.LoadXml: only an element named TagName is read,
        /// unknown children add a warning. Any exception, including a non-element child or a value
        /// bool.Parse rejects, adds one Invalid element warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Details":
                                Details = bool.Parse(node.Value);
                                break;
                            case "Vector_view":
                                Vector_view = bool.Parse(node.Value);
                                break;
                            case "Signal_view":
                                Signal_view = bool.Parse(node.Value);
                                break;
                            default:
                                // xElement is non-null inside this branch, so the checks always
                                // pick its name and the node's path.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement != null ? xElement.Name.LocalName : "",
                                    xElement != null ? Utilities.GetPath(node, "/") : "", ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "",
                        xElement != null ? Utilities.GetPath(xElement, "/") : "", ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "",
                    xElement != null ? Utilities.GetPath(xElement, "/") : "", ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a copy of the list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var allErrors = new List<ErrorWarning>(ErrorWarnings);

            return allErrors;
        }

        /// <summary>
        /// The error methods and LoadXml use the list, so the object should not be used after this.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Two-flag option set with the same XML, cloning and error handling as Search_ShotsClass; no
    /// class in this file holds one.
    /// </summary>
    public class Final_ShotsClass : IDisposable
    {
        public Final_ShotsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();

        }

        public Final_ShotsClass(Final_ShotsClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Cursor_Data = other.Cursor_Data;
            Signal_View = other.Signal_View;
        }

        ~Final_ShotsClass() { }

        public string TagName
        {
            get { return "Final_ShotsClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }

        /// <summary>
        /// True if either flag is set.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Cursor_Data ||
                       Signal_View);
            }
        }

        public Final_ShotsClass Clone()
        {
            return new Final_ShotsClass(this);
        }

        /// <summary>
        /// Writes Cursor_Data and Signal_View as true or false children of a TagName element.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _Final_ShotsClass = new XElement(XName.Get(TagName));

            _Final_ShotsClass.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            _Final_ShotsClass.Add(new XElement(XName.Get("Signal_View"), Signal_View));

            return _Final_ShotsClass;
        }

        /// <summary>
        /// Reads the two flags back; other children add an Unknown element warning, and a wrong
        /// element name or any exception adds an Invalid element warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Cursor_Data":
                                Cursor_Data = bool.Parse(node.Value);
                                break;
                            case "Signal_View":
                                Signal_View = bool.Parse(node.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement != null ? xElement.Name.LocalName : "",
                                    xElement != null ? Utilities.GetPath(node, "/") : "", ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "",
                        xElement != null ? Utilities.GetPath(xElement, "/") : "", ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "",
                    xElement != null ? Utilities.GetPath(xElement, "/") : "", ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a copy, so changes to it do not affect ErrorWarnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var allErrors = new List<ErrorWarning>(ErrorWarnings);

            return allErrors;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
    }
}
