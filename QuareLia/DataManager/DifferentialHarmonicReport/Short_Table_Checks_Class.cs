/*
 * Holds report option flags for check tests: Check_TestClass carries two flags of its own and owns
 * a TablesClass with two more. Both follow one pattern. GetXml writes each flag as a true or false
 * child of an element named TagName, and LoadXml reads them back, logging problems as warnings in
 * ErrorWarnings instead of throwing. _checked tells whether any flag is set, and the parent's
 * Clone, _checked, ClearErrors and GetErrors reach into the child, so one call covers both.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
    public class Check_TestClass : IDisposable
    {
        public Check_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Tables = new TablesClass();
        }

        /// <summary>
        /// Copies the flags and clones Tables, so editing the copy's tables leaves the original's
        /// unchanged.
        /// </summary>
        public Check_TestClass(Check_TestClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Short_Table = other.Short_Table;
            Tables = other.Tables.Clone();
            Characteristic_Plane = other.Characteristic_Plane;
        }

        ~Check_TestClass() { }

        public string TagName
        {
            get { return "Check_TestClass"; }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Short_Table { get; set; }
        public TablesClass Tables { get; set; }
        public bool Characteristic_Plane { get; set; }

        /// <summary>
        /// True if Short_Table, Characteristic_Plane or either table flag is set; e.g. only
        /// Tables.Check_Shots true gives true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Short_Table ||
                       Tables._checked ||
                       Characteristic_Plane);
            }
        }
        public Check_TestClass Clone()
        {
            return new Check_TestClass(this);
        }

        /// <summary>
        /// forReport is passed on to Tables only.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _Check_TestClass = new XElement(XName.Get(TagName));

            _Check_TestClass.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            // Wraps the child's element in a Tables element, giving Tables/TablesClass; LoadXml
            // passes the wrapper's first node back to the child.
            _Check_TestClass.Add(new XElement(XName.Get("Tables"), Tables.GetXml(forReport)));
            _Check_TestClass.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));

            return _Check_TestClass;
        }

        /// <summary>
        /// Only an element named TagName is read; missing children leave flags as they were, and
        /// flags parsed before an exception keep their new values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // A non-element child fails this cast and ends the loop through the catch.
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Short_Table":
                                // bool.Parse takes true or false in any letter case; other text
                                // throws.
                                Short_Table = bool.Parse(node.Value);
                                break;
                            case "Tables":
                                // An empty Tables wrapper hands null to the child, which logs an
                                // Invalid element warning in its own list.
                                Tables.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Characteristic_Plane":
                                Characteristic_Plane = bool.Parse(node.Value);
                                break;
                            default:
                                // Unknown children are logged with the path of the node, and
                                // reading continues.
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
                // One Invalid element warning for any exception.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "",
                    xElement != null ? Utilities.GetPath(xElement, "/") : "", ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Tables.ClearErrors();
        }

        /// <summary>
        /// New list holding this object's warnings followed by those of Tables.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var allErrors = new List<ErrorWarning>(ErrorWarnings);
            allErrors.AddRange(Tables.GetErrors());
            return allErrors;
        }

        /// <summary>
        /// Disposes and nulls Tables and the list; the other members use both, so the object should
        /// not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Tables?.Dispose();
                Tables = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Leaf pair of flags for line and shot check tables, owned by Check_TestClass.
    /// </summary>
    public class TablesClass : IDisposable
    {
        public TablesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies both flags and a cloned error list.
        /// </summary>
        public TablesClass(TablesClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Check_Lines = other.Check_Lines;
            Check_Shots = other.Check_Shots;
        }

        ~TablesClass() { }

        public string TagName
        {
            get { return "TablesClass"; }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Check_Lines { get; set; }
        public bool Check_Shots { get; set; }

        /// <summary>
        /// True if either flag is set.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Check_Lines ||
                       Check_Shots);
            }
        }
        public TablesClass Clone()
        {
            return new TablesClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            var _TablesClass = new XElement(XName.Get(TagName));

            _TablesClass.Add(new XElement(XName.Get("Check_Lines"), Check_Lines));
            _TablesClass.Add(new XElement(XName.Get("Check_Shots"), Check_Shots));

            return _TablesClass;
        }

        /// <summary>
        /// Reads Check_Lines and Check_Shots. An unknown child adds an Unknown element warning, and
        /// a wrong name, a null element or any exception adds an Invalid element warning.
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
                            case "Check_Lines":
                                Check_Lines = bool.Parse(node.Value);
                                break;
                            case "Check_Shots":
                                Check_Shots = bool.Parse(node.Value);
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
        /// Returns a copy, so callers can change it freely.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var allErrors = new List<ErrorWarning>(ErrorWarnings);

            return allErrors;
        }

        /// <summary>
        /// Clears and nulls the list; the error methods and LoadXml use it, so the object should
        /// not be used afterwards.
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
}
