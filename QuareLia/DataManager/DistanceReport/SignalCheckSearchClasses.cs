/*
 * Holds groups of boolean option flags that round-trip through XML: each class writes its flags as
 * child elements named after its properties and reads them back by matching local names.
 * Check_TestClass contains a TablesClass, and Search_TestClass contains a CompleteClass, which in
 * turn contains a Search_ShotsClass. Each nested object is written inside a wrapper element and
 * loaded from that wrapper's first child. Parse problems are caught inside LoadXml and stored as
 * warnings in the object's own ErrorWarnings list, and a parent's GetErrors returns its own
 * warnings followed by those of its nested chain. After Dispose the lists and nested objects are
 * null, so no other member may be called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
    /// <summary>
    /// Seven independent flags with no nested object, so ClearErrors and GetErrors touch only this
    /// object's own list.
    /// </summary>
    public class Signal_viewClass : IDisposable
    {
        public Signal_viewClass()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies every flag and passes the warning list to Utilities.Clone, so the new object gets
        /// its own list reference rather than sharing other's. The other object must not have been
        /// disposed, because its ErrorWarnings would then be null.
        /// </summary>
        public Signal_viewClass(Signal_viewClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.L1_E = other.L1_E;
            this.L2_E = other.L2_E;
            this.L3_E = other.L3_E;
            this.L1L2 = other.L1L2;
            this.L2L3 = other.L2L3;
            this.L3L1 = other.L3L1;
            this.L1L2L3 = other.L1L2L3;
        }

        ~Signal_viewClass()
        {
        }

        public string TagName => "Signal_viewClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool L1_E { get; set; }
        public bool L2_E { get; set; }
        public bool L3_E { get; set; }
        public bool L1L2 { get; set; }
        public bool L2L3 { get; set; }
        public bool L3L1 { get; set; }
        public bool L1L2L3 { get; set; }
        /// <summary>
        /// True as soon as any one of the seven flags is set. For example, with only L1L2 true the
        /// result is true, and with all seven false it is false.
        /// </summary>
        public bool _checked => L1_E || L2_E || L3_E || L1L2 || L2L3 || L3L1 || L1L2L3;

        public Signal_viewClass Clone()
        {
            return new Signal_viewClass(this);
        }

        /// <summary>
        /// Writes each flag as a child whose text is the lowercase XmlConvert form of the bool. For
        /// example, a default object gives a Signal_viewClass element holding seven children, each
        /// containing false. Every flag is always written, so LoadXml on this output meets no
        /// unknown elements. forReport does not change the output of this class.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get(TagName));
            xe.Add(new XElement(XName.Get("L1_E"), this.L1_E));
            xe.Add(new XElement(XName.Get("L2_E"), this.L2_E));
            xe.Add(new XElement(XName.Get("L3_E"), this.L3_E));
            xe.Add(new XElement(XName.Get("L1L2"), this.L1L2));
            xe.Add(new XElement(XName.Get("L2L3"), this.L2L3));
            xe.Add(new XElement(XName.Get("L3L1"), this.L3L1));
            xe.Add(new XElement(XName.Get("L1L2L3"), this.L1L2L3));
            return xe;
        }

        /// <summary>
        /// Updates only the flags present in the input, and any flag not present keeps its current
        /// value. Warnings are appended, never reset, so call ClearErrors first if earlier warnings
        /// must not carry over.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // XName carries a namespace, so the root must be named Signal_viewClass with no
                // namespace to match. A null argument makes this comparison false and sends
                // control to the else branch.
                if (xElement?.Name == TagName)
                {
                    // Every child node is cast to XElement. A text, comment or
                    // processing-instruction node among the children throws InvalidCastException,
                    // which lands in the catch, so the remaining children are not read while flags
                    // already set are kept.
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "L1_E":
                                // bool.Parse accepts True or False in any letter case with
                                // surrounding whitespace. Any other text, including an empty
                                // element, throws FormatException and stops the loop through the
                                // catch. A duplicate element overwrites the value read before it.
                                this.L1_E = bool.Parse(xe.Value);
                                break;

                            case "L2_E":
                                this.L2_E = bool.Parse(xe.Value);
                                break;

                            case "L3_E":
                                this.L3_E = bool.Parse(xe.Value);
                                break;

                            case "L1L2":
                                this.L1L2 = bool.Parse(xe.Value);
                                break;

                            case "L2L3":
                                this.L2L3 = bool.Parse(xe.Value);
                                break;

                            case "L3L1":
                                this.L3L1 = bool.Parse(xe.Value);
                                break;

                            case "L1L2L3":
                                this.L1L2L3 = bool.Parse(xe.Value);
                                break;

                            // Children are matched by local name only, so a namespaced child with
                            // a known name is still accepted. An unrecognised child is recorded
                            // with the parent's name and the child's own path, and the loop
                            // continues with the next sibling.
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xe, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Covers a null argument and a root with the wrong name. For null, the name
                    // and path arguments are empty strings.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception from the loop ends up here, and the recorded path is the root's,
                // not that of the child that failed.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a new list so callers can add or remove entries without changing the stored
        /// warnings. The ErrorWarning objects themselves are the same instances.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        /// <summary>
        /// Sets ErrorWarnings to null. Any later call to ClearErrors, GetErrors or LoadXml would
        /// then dereference null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Two flags plus a nested TablesClass. The nested object is created in the constructor, and
    /// every member that reads _checked, GetXml, LoadXml, ClearErrors or GetErrors depends on it
    /// being non-null.
    /// </summary>
    public class Check_TestClass : IDisposable
    {
        public Check_TestClass()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.Tables = new TablesClass();
        }

        /// <summary>
        /// Tables is rebuilt through its own Clone, so the copy and the source do not share a
        /// TablesClass instance, and changing one copy's table flags leaves the other unaffected.
        /// </summary>
        public Check_TestClass(Check_TestClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Short_Table = other.Short_Table;
            this.Tables = other.Tables.Clone();
            this.Impedance_Plane = other.Impedance_Plane;
        }

        ~Check_TestClass()
        {
        }

        public string TagName => "Check_TestClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public TablesClass Tables { get; set; }
        public bool Impedance_Plane { get; set; }
        /// <summary>
        /// Combines the two local flags with the nested Tables result. For example, with
        /// Short_Table and Impedance_Plane false but Tables.Check_Shots true, the result is true.
        /// </summary>
        public bool _checked => Short_Table || Tables._checked || Impedance_Plane;

        public Check_TestClass Clone()
        {
            return new Check_TestClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get(TagName));
            xe.Add(new XElement(XName.Get("Short_Table"), this.Short_Table));
            // Produces a Tables wrapper whose single child is the TablesClass element. LoadXml
            // depends on exactly this shape, reading the wrapper's first node.
            xe.Add(new XElement(XName.Get("Tables"), this.Tables.GetXml(forReport)));
            xe.Add(new XElement(XName.Get("Impedance_Plane"), this.Impedance_Plane));
            return xe;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Short_Table":
                                this.Short_Table = bool.Parse(xe.Value);
                                break;

                            case "Tables":
                                // The wrapper's first node is handed down. If it is missing or not
                                // an element, null is passed, and TablesClass records an Invalid
                                // element warning in its own list rather than in this one.
                                this.Tables.LoadXml(xe.FirstNode as XElement);
                                break;

                            case "Impedance_Plane":
                                this.Impedance_Plane = bool.Parse(xe.Value);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xe, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears the nested list too, so a following GetErrors starts empty for both levels.
        /// </summary>
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            this.Tables.ClearErrors();
        }

        /// <summary>
        /// Own warnings come first, then the ones TablesClass collected while loading its part.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> ew = new List<ErrorWarning>(this.ErrorWarnings);
            ew.AddRange(this.Tables.GetErrors());
            return ew;
        }

        /// <summary>
        /// Disposes the nested TablesClass as well and nulls it. After this, _checked throws
        /// NullReferenceException because it reads Tables.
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
    /// The leaf under Check_TestClass, loaded from the first child of a Tables wrapper element
    /// rather than directly from a parent's children.
    /// </summary>
    public class TablesClass : IDisposable
    {
        public TablesClass()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
        }

        public TablesClass(TablesClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Check_Lines = other.Check_Lines;
            this.Check_Shots = other.Check_Shots;
        }

        ~TablesClass()
        {
        }

        public string TagName => "TablesClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Check_Lines { get; set; }
        public bool Check_Shots { get; set; }
        /// <summary>
        /// False only when both Check_Lines and Check_Shots are false.
        /// </summary>
        public bool _checked => Check_Lines || Check_Shots;

        public TablesClass Clone()
        {
            return new TablesClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get(TagName));
            xe.Add(new XElement(XName.Get("Check_Lines"), this.Check_Lines));
            xe.Add(new XElement(XName.Get("Check_Shots"), this.Check_Shots));
            return xe;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null here usually means the Tables wrapper was empty or began with a
                // non-element node. It is reported as Invalid element with empty name and path.
                if (xElement?.Name == TagName)
                {
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Check_Lines":
                                // A value that fails to parse throws into the catch. Check_Shots
                                // is then left unchanged if it comes after this element.
                                Check_Lines = bool.Parse(xe.Value);
                                break;

                            case "Check_Shots":
                                Check_Shots = bool.Parse(xe.Value);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xe, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(this.ErrorWarnings);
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

    /// <summary>
    /// Four flags plus a nested CompleteClass, which itself contains a Search_ShotsClass. This
    /// makes a three-level chain that GetXml, LoadXml, ClearErrors, GetErrors and Dispose each walk
    /// from the top down.
    /// </summary>
    public class Search_TestClass : IDisposable
    {
        public Search_TestClass()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.Complete = new CompleteClass();
        }

        /// <summary>
        /// Complete.Clone copies the whole lower chain, including its Search_ShotsClass, into new
        /// objects.
        /// </summary>
        public Search_TestClass(Search_TestClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Short_Table = other.Short_Table;
            this.Complete = other.Complete.Clone();
            this.Summary = other.Summary;
            this.Impedance_Plane = other.Impedance_Plane;
        }

        ~Search_TestClass()
        {
        }

        public string TagName => "Search_TestClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public CompleteClass Complete { get; set; }
        public bool Summary { get; set; }
        public bool Impedance_Plane { get; set; }
        /// <summary>
        /// Reaches down two levels through Complete._checked. For example, when only
        /// Search_Shots.Details is true, this returns true.
        /// </summary>
        public bool _checked => Short_Table || Complete._checked || Summary || Impedance_Plane;

        public Search_TestClass Clone()
        {
            return new Search_TestClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get(TagName));
            xe.Add(new XElement(XName.Get("Short_Table"), this.Short_Table));
            // The Complete wrapper contains the CompleteClass element, which in turn holds a
            // Search_Shots wrapper with the Search_ShotsClass element inside.
            xe.Add(new XElement(XName.Get("Complete"), this.Complete.GetXml(forReport)));
            xe.Add(new XElement(XName.Get("Summary"), this.Summary));
            xe.Add(new XElement(XName.Get("Impedance_Plane"), this.Impedance_Plane));
            return xe;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Short_Table":
                                this.Short_Table = bool.Parse(xe.Value);
                                break;

                            case "Complete":
                                // Only the first node of the Complete wrapper is read, so any
                                // further children of that wrapper are ignored without a warning.
                                this.Complete.LoadXml(xe.FirstNode as XElement);
                                break;

                            case "Summary":
                                this.Summary = bool.Parse(xe.Value);
                                break;

                            case "Impedance_Plane":
                                this.Impedance_Plane = bool.Parse(xe.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xe, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            this.Complete.ClearErrors();
        }

        /// <summary>
        /// The result order is this object's warnings, then CompleteClass's, then
        /// Search_ShotsClass's, because CompleteClass appends its nested list after its own.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> ew = new List<ErrorWarning>(this.ErrorWarnings);
            ew.AddRange(this.Complete.GetErrors());
            return ew;
        }

        /// <summary>
        /// Disposing Complete also disposes the Search_ShotsClass below it, and both are then set
        /// to null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Complete?.Dispose();
                Complete = null;
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Five flags plus a nested Search_ShotsClass. It is used as the middle level under
    /// Search_TestClass and is loaded from the first child of a Complete wrapper.
    /// </summary>
    public class CompleteClass : IDisposable
    {
        public CompleteClass()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.Search_Shots = new Search_ShotsClass();
        }

        /// <summary>
        /// Search_Shots is cloned into a new instance, while the bool flags are copied by value.
        /// </summary>
        public CompleteClass(CompleteClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Search_Lines = other.Search_Lines;
            this.Search_Shots = other.Search_Shots.Clone();
            this.Search_Min_Max_Operation = other.Search_Min_Max_Operation;
            this.Zone_Data = other.Zone_Data;
            this.Nominal_Values = other.Nominal_Values;
            this.Act_Values = other.Act_Values;
        }

        ~CompleteClass()
        {
        }

        public string TagName => "CompleteClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Search_Lines { get; set; }
        public Search_ShotsClass Search_Shots { get; set; }
        public bool Search_Min_Max_Operation { get; set; }
        public bool Zone_Data { get; set; }
        public bool Nominal_Values { get; set; }
        public bool Act_Values { get; set; }
        /// <summary>
        /// Any of the five local flags or any flag of Search_Shots makes this true.
        /// </summary>
        public bool _checked => Search_Lines || Search_Shots._checked || Search_Min_Max_Operation || Zone_Data || Nominal_Values || Act_Values;

        public CompleteClass Clone()
        {
            return new CompleteClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get(TagName));
            xe.Add(new XElement(XName.Get("Search_Lines"), this.Search_Lines));
            // Wraps the nested element in a Search_Shots element, matching how LoadXml reads it
            // back.
            xe.Add(new XElement(XName.Get("Search_Shots"), this.Search_Shots.GetXml(forReport)));
            xe.Add(new XElement(XName.Get("Search_Min_Max_Operation"), this.Search_Min_Max_Operation));
            xe.Add(new XElement(XName.Get("Zone_Data"), this.Zone_Data));
            xe.Add(new XElement(XName.Get("Nominal_Values"), this.Nominal_Values));
            xe.Add(new XElement(XName.Get("Act_Values"), this.Act_Values));
            return xe;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Search_Lines":
                                this.Search_Lines = bool.Parse(xe.Value);
                                break;

                            case "Search_Shots":
                                // A malformed nested part records its warnings in Search_Shots.
                                // Only an exception thrown here, rather than a warning, would land
                                // in this object's catch.
                                this.Search_Shots.LoadXml(xe.FirstNode as XElement);
                                break;

                            case "Search_Min_Max_Operation":
                                this.Search_Min_Max_Operation = bool.Parse(xe.Value);
                                break;

                            case "Zone_Data":
                                this.Zone_Data = bool.Parse(xe.Value);
                                break;

                            case "Nominal_Values":
                                this.Nominal_Values = bool.Parse(xe.Value);
                                break;

                            case "Act_Values":
                                this.Act_Values = bool.Parse(xe.Value);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xe, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            this.Search_Shots.ClearErrors();
        }

        /// <summary>
        /// Copies own warnings first and then appends the nested list, which gives Search_TestClass
        /// a flat list of all three levels.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> ew = new List<ErrorWarning>(this.ErrorWarnings);
            ew.AddRange(this.Search_Shots.GetErrors());
            return ew;
        }

        /// <summary>
        /// After Search_Shots is set to null, _checked, ClearErrors and GetErrors on this object
        /// would throw NullReferenceException.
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
    /// Leaf flags under CompleteClass. It has no nested objects, so its warnings are only its own.
    /// </summary>
    public class Search_ShotsClass : IDisposable
    {
        public Search_ShotsClass()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
        }

        public Search_ShotsClass(Search_ShotsClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Details = other.Details;
            this.Vector_view = other.Vector_view;
            this.Signal_view = other.Signal_view;
        }

        ~Search_ShotsClass()
        {
        }

        public string TagName => "Search_ShotsClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Details { get; set; }
        public bool Vector_view { get; set; }
        public bool Signal_view { get; set; }
        /// <summary>
        /// For example, Vector_view alone set to true makes this true.
        /// </summary>
        public bool _checked => Details || Vector_view || Signal_view;

        public Search_ShotsClass Clone()
        {
            return new Search_ShotsClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get(TagName));
            xe.Add(new XElement(XName.Get("Details"), this.Details));
            xe.Add(new XElement(XName.Get("Vector_view"), this.Vector_view));
            xe.Add(new XElement(XName.Get("Signal_view"), this.Signal_view));
            return xe;
        }

        /// <summary>
        /// Reads the element found in the Search_Shots wrapper. Names are compared
        /// case-sensitively, so Signal_View (capital V) lands in the default branch as Unknown
        /// element.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Details":
                                this.Details = bool.Parse(xe.Value);
                                break;

                            case "Vector_view":
                                this.Vector_view = bool.Parse(xe.Value);
                                break;

                            case "Signal_view":
                                this.Signal_view = bool.Parse(xe.Value);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xe, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(this.ErrorWarnings);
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

    /// <summary>
    /// Three standalone flags with no nested object. Its child element names differ from
    /// Search_ShotsClass, for example Signal_View here against Signal_view there.
    /// </summary>
    public class Final_ShotsClass : IDisposable
    {
        public Final_ShotsClass()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
        }

        public Final_ShotsClass(Final_ShotsClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Cursor_Data = other.Cursor_Data;
            this.Signal_View = other.Signal_View;
            this.ZT_Diagram = other.ZT_Diagram;
        }

        ~Final_ShotsClass()
        {
        }

        public string TagName => "Final_ShotsClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        public bool ZT_Diagram { get; set; }
        /// <summary>
        /// True when any one of Cursor_Data, Signal_View or ZT_Diagram is set.
        /// </summary>
        public bool _checked => Cursor_Data || Signal_View || ZT_Diagram;

        public Final_ShotsClass Clone()
        {
            return new Final_ShotsClass(this);
        }

        /// <summary>
        /// Always writes all three children in the order Cursor_Data, Signal_View, ZT_Diagram.
        /// LoadXml accepts them in any order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get(TagName));
            xe.Add(new XElement(XName.Get("Cursor_Data"), this.Cursor_Data));
            xe.Add(new XElement(XName.Get("Signal_View"), this.Signal_View));
            xe.Add(new XElement(XName.Get("ZT_Diagram"), this.ZT_Diagram));
            return xe;
        }

        /// <summary>
        /// Same rules as the other LoadXml methods: known children overwrite flags, unknown ones
        /// are warned about, and the first bad node or value stops the loop with an Invalid element
        /// warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Cursor_Data":
                                this.Cursor_Data = bool.Parse(xe.Value);
                                break;

                            case "Signal_View":
                                this.Signal_View = bool.Parse(xe.Value);
                                break;

                            case "ZT_Diagram":
                                this.ZT_Diagram = bool.Parse(xe.Value);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xe, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        /// <summary>
        /// Nulls the warning list, so only a new instance can be used afterwards.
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
