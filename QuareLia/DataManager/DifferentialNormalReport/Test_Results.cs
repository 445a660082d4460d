/*
 * Holds a tree of boolean selection flags. Test_ResultsClass sits on top and owns four sections
 * plus one flag, and the sections own smaller flag groups. Every node can clone itself, report
 * whether any flag beneath it is set, and round-trip through XML. GetXml writes each child inside
 * a wrapper element named after the property, which holds the child's own element named after its
 * class; LoadXml walks those wrappers and hands each inner element to the matching child. LoadXml
 * never lets parse problems escape: each node keeps warnings in its own ErrorWarnings list, which
 * GetErrors gathers and ClearErrors empties through the tree. Dispose nulls the children, so every
 * other member must be used before it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    /// <summary>
    /// Top of the tree. Every other member expects all child sections to be non-null until Dispose
    /// runs.
    /// </summary>
    public class Test_ResultsClass : IDisposable
    {
        public Test_ResultsClass()
        {
            // Every child is created here so that _checked, GetXml, LoadXml, ClearErrors and
            // GetErrors can dereference them without null checks; only Dispose tests for null.
            ErrorWarnings = new List<ErrorWarning>();
            Shot_Test = new Shot_TestClass();
            Check_Test = new Check_TestClass();
            Search_Test = new Search_TestClass();
            Stability_Test = new Stability_TestClass();
            Final_Shots = new Final_ShotsClass();
        }

        /// <summary>
        /// Copy constructor. Each section is cloned rather than shared, so changing a flag on the
        /// copy leaves the source unchanged. The source and all its sections must be non-null, so a
        /// disposed source throws NullReferenceException here.
        /// </summary>
        public Test_ResultsClass(Test_ResultsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Shot_Test = other.Shot_Test.Clone();
            Check_Test = other.Check_Test.Clone();
            Search_Test = other.Search_Test.Clone();
            Stability_Test = other.Stability_Test.Clone();
            Final_Shots = other.Final_Shots.Clone();
            // DC_Power_Graph is a plain bool, so direct assignment already gives an independent
            // value.
            DC_Power_Graph = other.DC_Power_Graph;
        }

        ~Test_ResultsClass()
        {
        }

        /// <summary>
        /// Name of the element that GetXml produces and LoadXml requires. It is the class name, not
        /// a property name, so LoadXml rejects a parent's wrapper element passed in by mistake.
        /// </summary>
        public string TagName { get { return "Test_ResultsClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Shot_TestClass Shot_Test { get; set; }
        public Check_TestClass Check_Test { get; set; }
        public Search_TestClass Search_Test { get; set; }
        public Stability_TestClass Stability_Test { get; set; }
        public Final_ShotsClass Final_Shots { get; set; }
        public bool DC_Power_Graph { get; set; }
        /// <summary>
        /// True when at least one flag anywhere below is set. For example, with only
        /// Check_Test.Tables.Check_Shots true, TablesClass._checked is true, so Check_Test._checked
        /// is true, so this returns true; with every flag false it returns false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Shot_Test._checked || Check_Test._checked || Search_Test._checked || Stability_Test._checked || Final_Shots._checked || DC_Power_Graph;
            }
        }
        public Test_ResultsClass Clone()
        {
            return new Test_ResultsClass(this);
        }

        /// <summary>
        /// Builds a Test_ResultsClass element with one wrapper per section, such as Check_Test
        /// holding Check_TestClass, then a DC_Power_Graph child whose bool content LINQ to XML
        /// writes as true or false. forReport is passed unchanged to each section.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Shot_Test"), Shot_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Check_Test"), Check_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Search_Test"), Search_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Stability_Test"), Stability_Test.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Final_Shots"), Final_Shots.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("DC_Power_Graph"), DC_Power_Graph));
            return xElement;
        }

        /// <summary>
        /// Reads only the children present. A section or flag missing from the XML keeps its
        /// current value, and a name that appears twice keeps the last value read. Callers must
        /// pass the element named by TagName, not a wrapper around it.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null argument or a different name skips parsing and records one Invalid
                // element warning. The comparison is against an XName with no namespace, so a
                // namespaced element with the same local name does not match.
                if (xElement?.Name == TagName)
                {
                    // Every child node is cast to XElement. A text, comment or other non-element
                    // child throws InvalidCastException, which the catch turns into one Invalid
                    // element warning; children after it are not read, and values already set
                    // stay.
                    for (XElement xE = (XElement) xElement.FirstNode; xE != null; xE = (XElement) xE.NextNode)
                    {
                        switch (xE.Name.LocalName)
                        {
                            // Each section receives the first node inside its wrapper. If the
                            // wrapper is empty or starts with a non-element, the as-cast yields
                            // null, the section records its own Invalid element warning, and this
                            // loop continues. Exceptions inside a section's LoadXml are caught
                            // there and do not stop this loop.
                            case nameof(Shot_Test):
                                Shot_Test.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(Check_Test):
                                Check_Test.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(Search_Test):
                                Search_Test.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(Stability_Test):
                                Stability_Test.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(Final_Shots):
                                Final_Shots.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(DC_Power_Graph):
                                // bool.Parse accepts true or false in any letter case, with
                                // surrounding whitespace. Anything else throws FormatException,
                                // which ends the loop through the catch below.
                                DC_Power_Graph = bool.Parse(xE.Value);
                                break;
                            default:
                                // An unrecognized child is reported but not fatal. The warning
                                // carries this element's local name and the GetPath of the
                                // offending child, and the loop moves on to the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : xE.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Reached after a cast failure or a bool.Parse failure. One warning is added for
                // the whole element, whichever child failed, and it is stored in this node's list
                // only.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this node's list first, then asks each section to clear its own list and those of
        /// its sub-objects.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Shot_Test.ClearErrors();
            Check_Test.ClearErrors();
            Search_Test.ClearErrors();
            Stability_Test.ClearErrors();
            Final_Shots.ClearErrors();
        }
        /// <summary>
        /// Returns a new list, so the caller can modify it without touching any stored list. This
        /// node's warnings come first, then each section's in declaration order, with each section
        /// placing its own warnings before its sub-objects'. For example, one unknown child here
        /// plus a wrongly named element inside Check_Test's Tables wrapper gives Unknown element
        /// (Test_ResultsClass) followed by Invalid element (TablesClass).
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Shot_Test.GetErrors());
            errors.AddRange(Check_Test.GetErrors());
            errors.AddRange(Search_Test.GetErrors());
            errors.AddRange(Stability_Test.GetErrors());
            errors.AddRange(Final_Shots.GetErrors());
            return errors;
        }

        /// <summary>
        /// Disposes and nulls every child; after this, _checked, GetXml, ClearErrors and GetErrors
        /// throw NullReferenceException. A second call skips the already-null children. Any
        /// exception is swallowed, and the children after the one that threw keep their references.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Shot_Test?.Dispose();
                Shot_Test = null;
                Check_Test?.Dispose();
                Check_Test = null;
                Search_Test?.Dispose();
                Search_Test = null;
                Stability_Test?.Dispose();
                Stability_Test = null;
                Final_Shots?.Dispose();
                Final_Shots = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Shot test section with four own flags plus the Vector_view and Signal_view flag groups,
    /// which feed its _checked.
    /// </summary>
    public class Shot_TestClass : IDisposable
    {
        public Shot_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Vector_view = new Vector_viewClass();
            Signal_view = new Signal_viewClass();
        }

        /// <summary>
        /// The bools are copied directly and both view groups are cloned, so the copy's views are
        /// separate objects from the source's.
        /// </summary>
        public Shot_TestClass(Shot_TestClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Short_Table = other.Short_Table;
            Table = other.Table;
            Vector_view = other.Vector_view.Clone();
            Signal_view = other.Signal_view.Clone();
            Characteristic_Plane = other.Characteristic_Plane;
            Network = other.Network;
        }

        ~Shot_TestClass()
        {
        }

        public string TagName { get { return "Shot_TestClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public bool Table { get; set; }
        public Vector_viewClass Vector_view { get; set; }
        public Signal_viewClass Signal_view { get; set; }
        public bool Characteristic_Plane { get; set; }
        public bool Network { get; set; }

        /// <summary>
        /// True if any own flag or any flag in either view is set. For example, Vector_view.L3L1
        /// alone makes this true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Short_Table || Table || Vector_view._checked || Signal_view._checked || Characteristic_Plane || Network;
            }
        }
        public Shot_TestClass Clone()
        {
            return new Shot_TestClass(this);
        }
        /// <summary>
        /// Writes the bool flags as text children and each view inside a wrapper named after its
        /// property. The output order is Short_Table, Table, Vector_view, Signal_view,
        /// Characteristic_Plane, Network; LoadXml accepts them in any order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            xElement.Add(new XElement(XName.Get("Table"), Table));
            xElement.Add(new XElement(XName.Get("Vector_view"), Vector_view.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Signal_view"), Signal_view.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));
            xElement.Add(new XElement(XName.Get("Network"), Network));
            return xElement;
        }

        /// <summary>
        /// Same scheme as the top-level parser: bools go through bool.Parse, views receive the
        /// first node of their wrapper, unknown names become warnings, and a cast or parse failure
        /// ends the walk with one Invalid element warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xE = (XElement) xElement.FirstNode; xE != null; xE = (XElement) xE.NextNode)
                    {
                        switch (xE.Name.LocalName)
                        {
                            case nameof(Short_Table):
                                Short_Table = bool.Parse(xE.Value);
                                break;
                            case nameof(Table):
                                Table = bool.Parse(xE.Value);
                                break;
                            case nameof(Vector_view):
                                // A failure inside Vector_view is recorded in Vector_view's own
                                // list, not here, and the walk continues with the next sibling.
                                Vector_view.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(Signal_view):
                                Signal_view.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(Characteristic_Plane):
                                Characteristic_Plane = bool.Parse(xE.Value);
                                break;
                            case nameof(Network):
                                Network = bool.Parse(xE.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : xE.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Because this catch covers the whole loop, a bad value in Table, for example,
                // leaves Short_Table already set but never reaches the later flags.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and both view lists, so GetErrors on this section then returns an empty
        /// list.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Vector_view.ClearErrors();
            Signal_view.ClearErrors();
        }
        /// <summary>
        /// Own warnings first, then Vector_view's, then Signal_view's, all copied into a new list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Vector_view.GetErrors());
            errors.AddRange(Signal_view.GetErrors());
            return errors;
        }

        /// <summary>
        /// Releases the list and both views; a later _checked, GetXml or GetErrors call throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Vector_view?.Dispose();
                Vector_view = null;
                Signal_view?.Dispose();
                Signal_view = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Leaf group of seven independent flags. Its layout matches Signal_viewClass, but its tag
    /// differs, so XML written by one is rejected by the other's LoadXml.
    /// </summary>
    public class Vector_viewClass : IDisposable
    {
        public Vector_viewClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Every member other than the warnings is a bool, so this is a value-by-value copy.
        /// </summary>
        public Vector_viewClass(Vector_viewClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            L1_E = other.L1_E;
            L2_E = other.L2_E;
            L3_E = other.L3_E;
            L1L2 = other.L1L2;
            L2L3 = other.L2L3;
            L3L1 = other.L3L1;
            L1L2L3 = other.L1L2L3;
        }

        ~Vector_viewClass()
        {
        }

        public string TagName { get { return "Vector_viewClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool L1_E { get; set; }
        public bool L2_E { get; set; }
        public bool L3_E { get; set; }
        public bool L1L2 { get; set; }
        public bool L2L3 { get; set; }
        public bool L3L1 { get; set; }
        public bool L1L2L3 { get; set; }
        /// <summary>
        /// True if any of the seven flags is set; with all seven false it returns false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return L1_E || L2_E || L3_E || L1L2 || L2L3 || L3L1 || L1L2L3;
            }
        }
        public Vector_viewClass Clone()
        {
            return new Vector_viewClass(this);
        }
        /// <summary>
        /// Leaf output: seven text children in declaration order, with no wrappers.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("L1_E"), L1_E));
            xElement.Add(new XElement(XName.Get("L2_E"), L2_E));
            xElement.Add(new XElement(XName.Get("L3_E"), L3_E));
            xElement.Add(new XElement(XName.Get("L1L2"), L1L2));
            xElement.Add(new XElement(XName.Get("L2L3"), L2L3));
            xElement.Add(new XElement(XName.Get("L3L1"), L3L1));
            xElement.Add(new XElement(XName.Get("L1L2L3"), L1L2L3));
            return xElement;
        }

        /// <summary>
        /// Leaf parser: every child must carry one of the seven flag names and a value bool.Parse
        /// accepts. For example, L1L2 containing yes throws FormatException; the catch records one
        /// Invalid element warning, flags read earlier stay set, and later ones are not read.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xE = (XElement) xElement.FirstNode; xE != null; xE = (XElement) xE.NextNode)
                    {
                        switch (xE.Name.LocalName)
                        {
                            case nameof(L1_E):
                                L1_E = bool.Parse(xE.Value);
                                break;
                            case nameof(L2_E):
                                L2_E = bool.Parse(xE.Value);
                                break;
                            case nameof(L3_E):
                                L3_E = bool.Parse(xE.Value);
                                break;
                            case nameof(L1L2):
                                L1L2 = bool.Parse(xE.Value);
                                break;
                            case nameof(L2L3):
                                L2L3 = bool.Parse(xE.Value);
                                break;
                            case nameof(L3L1):
                                L3L1 = bool.Parse(xE.Value);
                                break;
                            case nameof(L1L2L3):
                                L1L2L3 = bool.Parse(xE.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : xE.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// A leaf has no sub-objects, so only this list is emptied.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns a copy, so clearing or editing the result does not affect the stored warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Only the list is released. After this, ClearErrors and GetErrors throw
        /// NullReferenceException, while _checked and GetXml still work because they read only
        /// bools.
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
    /// Leaf group with the same seven flags as Vector_viewClass, kept in a separate type with its
    /// own tag.
    /// </summary>
    public class Signal_viewClass : IDisposable
    {
        public Signal_viewClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Every member other than the warnings is a bool, so this is a value-by-value copy.
        /// </summary>
        public Signal_viewClass(Signal_viewClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            L1_E = other.L1_E;
            L2_E = other.L2_E;
            L3_E = other.L3_E;
            L1L2 = other.L1L2;
            L2L3 = other.L2L3;
            L3L1 = other.L3L1;
            L1L2L3 = other.L1L2L3;
        }

        ~Signal_viewClass()
        {
        }

        /// <summary>
        /// This tag is what stops a Vector_viewClass element from loading here and the reverse.
        /// </summary>
        public string TagName { get { return "Signal_viewClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool L1_E { get; set; }
        public bool L2_E { get; set; }
        public bool L3_E { get; set; }
        public bool L1L2 { get; set; }
        public bool L2L3 { get; set; }
        public bool L3L1 { get; set; }
        public bool L1L2L3 { get; set; }
        /// <summary>
        /// True if any of the seven flags is set.
        /// </summary>
        public bool _checked
        {
            get
            {
                return L1_E || L2_E || L3_E || L1L2 || L2L3 || L3L1 || L1L2L3;
            }
        }
        public Signal_viewClass Clone()
        {
            return new Signal_viewClass(this);
        }
        /// <summary>
        /// Seven text children in declaration order, the same layout as Vector_viewClass apart from
        /// the root tag.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("L1_E"), L1_E));
            xElement.Add(new XElement(XName.Get("L2_E"), L2_E));
            xElement.Add(new XElement(XName.Get("L3_E"), L3_E));
            xElement.Add(new XElement(XName.Get("L1L2"), L1L2));
            xElement.Add(new XElement(XName.Get("L2L3"), L2L3));
            xElement.Add(new XElement(XName.Get("L3L1"), L3L1));
            xElement.Add(new XElement(XName.Get("L1L2L3"), L1L2L3));
            return xElement;
        }

        /// <summary>
        /// Parses exactly as Vector_viewClass does: an unknown name is a warning, and a bad bool or
        /// non-element child ends the walk with one Invalid element warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xE = (XElement) xElement.FirstNode; xE != null; xE = (XElement) xE.NextNode)
                    {
                        switch (xE.Name.LocalName)
                        {
                            case nameof(L1_E):
                                L1_E = bool.Parse(xE.Value);
                                break;
                            case nameof(L2_E):
                                L2_E = bool.Parse(xE.Value);
                                break;
                            case nameof(L3_E):
                                L3_E = bool.Parse(xE.Value);
                                break;
                            case nameof(L1L2):
                                L1L2 = bool.Parse(xE.Value);
                                break;
                            case nameof(L2L3):
                                L2L3 = bool.Parse(xE.Value);
                                break;
                            case nameof(L3L1):
                                L3L1 = bool.Parse(xE.Value);
                                break;
                            case nameof(L1L2L3):
                                L1L2L3 = bool.Parse(xE.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : xE.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// A leaf has no sub-objects, so only this list is emptied.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns a copy of this list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// After this, ClearErrors and GetErrors throw NullReferenceException; the bool flags stay
        /// readable.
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
    /// Check test section with two own flags and one TablesClass group.
    /// </summary>
    public class Check_TestClass : IDisposable
    {
        public Check_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Tables = new TablesClass();
        }

        /// <summary>
        /// Tables is cloned and the two bools are copied directly.
        /// </summary>
        public Check_TestClass(Check_TestClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Short_Table = other.Short_Table;
            Tables = other.Tables.Clone();
            Characteristic_Plane = other.Characteristic_Plane;
        }

        ~Check_TestClass()
        {
        }

        public string TagName { get { return "Check_TestClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public TablesClass Tables { get; set; }
        public bool Characteristic_Plane { get; set; }
        /// <summary>
        /// For example, Tables.Check_Lines true alone makes this true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Short_Table || Tables._checked || Characteristic_Plane;
            }
        }
        public Check_TestClass Clone()
        {
            return new Check_TestClass(this);
        }
        /// <summary>
        /// Output order is Short_Table, then the Tables wrapper holding a TablesClass element, then
        /// Characteristic_Plane.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            xElement.Add(new XElement(XName.Get("Tables"), Tables.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));
            return xElement;
        }

        /// <summary>
        /// Same parsing scheme as the other sections; one cast or parse failure ends the walk with
        /// a single Invalid element warning in this list.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xE = (XElement) xElement.FirstNode; xE != null; xE = (XElement) xE.NextNode)
                    {
                        switch (xE.Name.LocalName)
                        {
                            case nameof(Short_Table):
                                Short_Table = bool.Parse(xE.Value);
                                break;
                            case nameof(Tables):
                                // Passes the TablesClass element found inside the Tables wrapper.
                                // Passing the wrapper itself would fail TablesClass's tag check
                                // and give an Invalid element warning there.
                                Tables.LoadXml(xE.FirstNode as XElement);
                                break;
                            case nameof(Characteristic_Plane):
                                Characteristic_Plane = bool.Parse(xE.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : xE.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and the Tables list.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Tables.ClearErrors();
        }
        /// <summary>
        /// Own warnings first, then those of Tables, copied into a new list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Tables.GetErrors());
            return errors;
        }

        /// <summary>
        /// Releases the list and Tables; a later _checked, GetXml or GetErrors call throws
        /// NullReferenceException.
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
    /// Leaf group with two flags; it has no sub-objects.
    /// </summary>
    public class TablesClass : IDisposable
    {
        public TablesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Both members besides the warnings are bools, so this is a value-by-value copy.
        /// </summary>
        public TablesClass(TablesClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Check_Lines = other.Check_Lines;
            Check_Shots = other.Check_Shots;
        }

        ~TablesClass()
        {
        }

        public string TagName { get { return "TablesClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Check_Lines { get; set; }
        public bool Check_Shots { get; set; }
        /// <summary>
        /// True when Check_Lines or Check_Shots is set.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Check_Lines || Check_Shots;
            }
        }
        public TablesClass Clone()
        {
            return new TablesClass(this);
        }
        /// <summary>
        /// Writes Check_Lines then Check_Shots as text children.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Check_Lines"), Check_Lines));
            xElement.Add(new XElement(XName.Get("Check_Shots"), Check_Shots));
            return xElement;
        }

        /// <summary>
        /// Accepts only Check_Lines and Check_Shots children; any other name is a warning, and a
        /// bad bool ends the walk through the catch.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xE = (XElement) xElement.FirstNode; xE != null; xE = (XElement) xE.NextNode)
                    {
                        switch (xE.Name.LocalName)
                        {
                            case nameof(Check_Lines):
                                // A missing Check_Lines child leaves the current value unchanged
                                // rather than resetting it to false.
                                Check_Lines = bool.Parse(xE.Value);
                                break;
                            case nameof(Check_Shots):
                                Check_Shots = bool.Parse(xE.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : xE.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// A leaf has no sub-objects, so only this list is emptied.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns a copy of this list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// After this, ClearErrors and GetErrors throw NullReferenceException; the two flags stay
        /// readable.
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
