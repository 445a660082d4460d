/*
 * Holds a tree of bool selection flags grouped into named sections and moves that tree to and from
 * XML. The root class derives from ReportDefenitionData and owns section objects, which in turn
 * own smaller groups of flags. Every level offers the same operations (copy constructor, Clone,
 * _checked, GetXml, LoadXml, ClearErrors, GetErrors, Dispose) and passes each one down to its
 * children. GetXml wraps each child's element in an element named after the property, and LoadXml
 * expects that same wrapper-then-child shape, so the two must change together. Parse problems do
 * not escape LoadXml; they become ErrorWarning entries in the list of the level that hit them, and
 * GetErrors gathers them from the whole tree. After Dispose the child references are null, so the
 * other members must not be called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    /// <summary>
    /// Root of the tree. Its element is named by TagName and carries the base class's own element
    /// as its first child, followed by one wrapper per section and the two root-level flags.
    /// </summary>
    public class AMProDifferentialNormalReportDefenitionData : ReportDefenitionData, IDisposable
    {

        /// <summary>
        /// Every section is created here so that _checked, GetXml and LoadXml can dereference them
        /// without null checks. The two root flags start false, and the title is handed to the base
        /// class.
        /// </summary>
        public AMProDifferentialNormalReportDefenitionData(string title = "") : base(title)
        {
            ErrorWarnings = new List<ErrorWarning>();
            Abstract = new AbstractClass();
            Test_Object___General_Data = new Test_Object___General_DataClass();
            Test_Object___Differential_Normal_Parameters = new Test_Object___Differential_Normal_ParametersClass();
            Hardware_Configuration = new Hardware_ConfigurationClass();
            Test_Settings = new Test_SettingsClass();
            Test_Results = new Test_ResultsClass();
        }

        /// <summary>
        /// Makes an independent copy: sections are copied through their own Clone, the two bool
        /// flags by value, and the warning list through Utilities.Clone. other must not have been
        /// disposed, because its sections are dereferenced here.
        /// </summary>
        public AMProDifferentialNormalReportDefenitionData(AMProDifferentialNormalReportDefenitionData other) : base(other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Abstract = other.Abstract.Clone();
            Test_Object___General_Data = other.Test_Object___General_Data.Clone();
            Test_Object___Differential_Normal_Parameters = other.Test_Object___Differential_Normal_Parameters.Clone();
            Hardware_Configuration = other.Hardware_Configuration.Clone();
            Test_Object___Harmonic_Settings = other.Test_Object___Harmonic_Settings;
            Linked_XRIO_References = other.Linked_XRIO_References;
            Test_Settings = other.Test_Settings.Clone();
            Test_Results = other.Test_Results.Clone();
        }

        ~AMProDifferentialNormalReportDefenitionData()
        {
        }

        /// <summary>
        /// Name of the element GetXml writes and LoadXml requires. It is separate from the class
        /// name, so renaming the class does not change the XML, but changing this string stops
        /// previously saved XML from loading.
        /// </summary>
        public string TagName { get { return "AMProDifferentialNormalClass"; } }

        /// <summary>
        /// Holds warnings raised while loading this level only; warnings from sections stay in
        /// their own lists until GetErrors merges them.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public AbstractClass Abstract { get; set; }
        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }
        public Test_Object___Differential_Normal_ParametersClass Test_Object___Differential_Normal_Parameters { get; set; }
        public Hardware_ConfigurationClass Hardware_Configuration { get; set; }
        public bool Test_Object___Harmonic_Settings { get; set; }
        public bool Linked_XRIO_References { get; set; }
        public Test_SettingsClass Test_Settings { get; set; }
        public Test_ResultsClass Test_Results { get; set; }

        /// <summary>
        /// True when any flag anywhere in the tree is set. For example, if only Cases.Time_Elapsed
        /// is true, then CasesClass._checked, Date_and_TimeClass._checked and
        /// AbstractClass._checked each become true in turn, so this returns true. With every flag
        /// false it returns false. Evaluation stops at the first true operand.
        /// </summary>
        public bool _checked
        {
            get { return Abstract._checked || Test_Object___General_Data._checked || Test_Object___Differential_Normal_Parameters._checked || Hardware_Configuration._checked || Test_Object___Harmonic_Settings || Linked_XRIO_References || Test_Settings._checked || Test_Results._checked; }
        }

        /// <summary>
        /// Returns object to match the base signature; callers cast the result back to this type to
        /// reach the sections.
        /// </summary>
        public override object Clone()
        {
            return new AMProDifferentialNormalReportDefenitionData(this);
        }

        /// <summary>
        /// Builds the element that LoadXml reads back: the base element first, then a wrapper for
        /// each section holding that section's own element. forReport is forwarded to each section.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            // Must stay the first child, because LoadXml passes the first child to base.LoadXml
            // without checking its name.
            element.Add(base.GetXml(forReport));
            // The wrapper name is the property name, while the inner element uses the section's
            // TagName, giving <Abstract><AbstractClass>…</AbstractClass></Abstract>. LoadXml
            // removes one level with FirstNode.
            element.Add(new XElement(XName.Get("Abstract"), Abstract.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Test_Object___General_Data"), Test_Object___General_Data.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Test_Object___Differential_Normal_Parameters"), Test_Object___Differential_Normal_Parameters.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Hardware_Configuration"), Hardware_Configuration.GetXml(forReport)));
            // A bool given as content is written as the text true or false, which bool.Parse in
            // LoadXml accepts.
            element.Add(new XElement(XName.Get("Test_Object___Harmonic_Settings"), Test_Object___Harmonic_Settings));
            element.Add(new XElement(XName.Get("Linked_XRIO_References"), Linked_XRIO_References));
            element.Add(new XElement(XName.Get("Test_Settings"), Test_Settings.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Test_Results"), Test_Results.GetXml(forReport)));
            return element;
        }

        /// <summary>
        /// Reads values into the existing sections instead of replacing them. An element absent
        /// from the XML leaves the current value untouched. A repeated element is applied again in
        /// document order, so the last bool value wins. Failures are recorded as warnings instead
        /// of being thrown.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // A null argument or a different root name skips loading and records an Invalid
                // element warning.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // The first child is cast without checking its node kind, so text or a comment
                    // here throws and the catch below records a warning and ends loading. An empty
                    // root leaves element null, and the step after base.LoadXml then throws into
                    // the same catch.
                    XElement element = (XElement)xElement.FirstNode;
                    base.LoadXml(element);
                    // Sections are matched by name from the second child on, so their order in the
                    // XML does not matter.
                    element = (XElement)element.NextNode;
                    for (; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            // An unrecognised child is reported and skipped, and loading continues
                            // with the next sibling. The warning carries the parent's name and the
                            // child's path.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : element.GetPath(), ErrorWarningTypes.Warning));
                                break;

                            case "Abstract":
                                Abstract.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Test_Object___General_Data":
                                Test_Object___General_Data.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Test_Object___Differential_Normal_Parameters":
                                Test_Object___Differential_Normal_Parameters.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Hardware_Configuration":
                                Hardware_Configuration.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Test_Object___Harmonic_Settings":
                                // bool.Parse accepts true or false in any letter case, with
                                // surrounding white space. Any other text throws, which ends this
                                // loop in the catch and leaves later siblings unread.
                                Test_Object___Harmonic_Settings = bool.Parse(element.Value);

                                break;

                            case "Linked_XRIO_References":
                                Linked_XRIO_References = bool.Parse(element.Value);

                                break;

                            case "Test_Settings":
                                Test_Settings.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Test_Results":
                                Test_Results.LoadXml(element.FirstNode as XElement);
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Reached by any exception in the loop, including one thrown by base.LoadXml.
                // Values assigned before the failure stay in place, so the object can be left
                // partly loaded.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this level and every section recursively. Call it before a fresh LoadXml so that
        /// GetErrors reports only that load.
        /// </summary>
        public override void ClearErrors()
        {
            ErrorWarnings.Clear();
            Abstract.ClearErrors();
            Test_Object___General_Data.ClearErrors();
            Test_Object___Differential_Normal_Parameters.ClearErrors();
            Hardware_Configuration.ClearErrors();
            Test_Settings.ClearErrors();
            Test_Results.ClearErrors();
        }

        /// <summary>
        /// Returns a new list, so changing it does not change the stored lists. This level's
        /// warnings come first, then each section's in the order the sections are declared.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            result.AddRange(Abstract.GetErrors());
            result.AddRange(Test_Object___General_Data.GetErrors());
            result.AddRange(Test_Object___Differential_Normal_Parameters.GetErrors());
            result.AddRange(Hardware_Configuration.GetErrors());
            result.AddRange(Test_Settings.GetErrors());
            result.AddRange(Test_Results.GetErrors());
            return result;
        }

        /// <summary>
        /// Disposes the sections and then nulls every reference. The ?. checks make a second call
        /// do nothing, and any exception is caught and ignored. After this call, _checked, GetXml,
        /// GetErrors and ClearErrors throw NullReferenceException.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Abstract?.Dispose();
                Abstract = null;
                Test_Object___General_Data?.Dispose();
                Test_Object___General_Data = null;
                Test_Object___Differential_Normal_Parameters?.Dispose();
                Test_Object___Differential_Normal_Parameters = null;
                Hardware_Configuration?.Dispose();
                Hardware_Configuration = null;
                Test_Settings?.Dispose();
                Test_Settings = null;
                Test_Results?.Dispose();
                Test_Results = null;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// First section of the root. It combines two nested groups, Test_State and Date_and_Time, with
    /// four plain flags. Its element is named AbstractClass and sits inside the Abstract wrapper
    /// written by the root.
    /// </summary>
    public class AbstractClass : IDisposable
    {

        public AbstractClass()
        {
            // Both nested groups exist from construction and all four flags start false.
            ErrorWarnings = new List<ErrorWarning>();
            Test_State = new Test_StateClass();
            Date_and_Time = new Date_and_TimeClass();
        }

        /// <summary>
        /// Nested groups are copied through Clone and the four flags by value; other must not have
        /// been disposed.
        /// </summary>
        public AbstractClass(AbstractClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_State = other.Test_State.Clone();
            Date_and_Time = other.Date_and_Time.Clone();
            Location = other.Location;
            Test_Module = other.Test_Module;
            Comment = other.Comment;
            Tested_By = other.Tested_By;
        }

        ~AbstractClass()
        {
        }

        public string TagName { get { return "AbstractClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Test_StateClass Test_State { get; set; }
        public Date_and_TimeClass Date_and_Time { get; set; }
        public bool Location { get; set; }
        public bool Test_Module { get; set; }
        public bool Comment { get; set; }
        public bool Tested_By { get; set; }

        /// <summary>
        /// True when any of the four own flags is set or either nested group reports a set flag.
        /// </summary>
        public bool _checked
        {
            get { return Test_State._checked || Date_and_Time._checked || Location || Test_Module || Comment || Tested_By; }
        }

        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }

        /// <summary>
        /// Uses the same wrapper scheme as the root, but with no base element: each nested group
        /// sits inside an element named after its property.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Test_State"), Test_State.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Date_and_Time"), Date_and_Time.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Location"), Location));
            element.Add(new XElement(XName.Get("Test_Module"), Test_Module));
            element.Add(new XElement(XName.Get("Comment"), Comment));
            element.Add(new XElement(XName.Get("Tested_By"), Tested_By));
            return element;
        }

        /// <summary>
        /// Unlike the root, every child is matched by name starting from the first. An element with
        /// no children therefore loads nothing and raises no warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    // The cast to XElement throws on a text or comment node. The catch turns that
                    // into an Invalid element warning and the loop stops.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            default:
                                // Skips the unknown child and keeps reading its siblings.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : element.GetPath(), ErrorWarningTypes.Warning));
                                break;

                            case "Test_State":
                                Test_State.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Date_and_Time":
                                Date_and_Time.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Location":
                                // Nested groups record their own failures in their own lists. A
                                // bad flag value here throws FormatException and ends this level's
                                // loop.
                                Location = bool.Parse(element.Value);

                                break;

                            case "Test_Module":
                                Test_Module = bool.Parse(element.Value);

                                break;

                            case "Comment":
                                Comment = bool.Parse(element.Value);

                                break;

                            case "Tested_By":
                                Tested_By = bool.Parse(element.Value);

                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // The warning describes xElement as a whole, not the child that failed.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Test_State.ClearErrors();
            Date_and_Time.ClearErrors();
        }

        /// <summary>
        /// This level's warnings come first, then Test_State's, then Date_and_Time's.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            result.AddRange(Test_State.GetErrors());
            result.AddRange(Date_and_Time.GetErrors());
            return result;
        }

        /// <summary>
        /// A repeated call finds null references and does nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Test_State?.Dispose();
                Test_State = null;
                Date_and_Time?.Dispose();
                Date_and_Time = null;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Leaf group with two flags and no nested objects. Its element holds Summary and Detail as
    /// true/false text.
    /// </summary>
    public class Test_StateClass : IDisposable
    {

        public Test_StateClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Test_StateClass(Test_StateClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Summary = other.Summary;
            Detail = other.Detail;
        }

        ~Test_StateClass()
        {
        }

        public string TagName { get { return "Test_StateClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Summary { get; set; }
        public bool Detail { get; set; }

        /// <summary>
        /// False only when both Summary and Detail are false.
        /// </summary>
        public bool _checked
        {
            get { return Summary || Detail; }
        }

        public Test_StateClass Clone()
        {
            return new Test_StateClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Summary"), Summary));
            element.Add(new XElement(XName.Get("Detail"), Detail));
            return element;
        }

        /// <summary>
        /// Both flags are optional in the XML, and a missing one keeps its current value. For
        /// example,
        /// &lt;Test_StateClass&gt;&lt;Summary&gt;True&lt;/Summary&gt;&lt;/Test_StateClass&gt; sets
        /// Summary, leaves Detail unchanged and adds no warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : element.GetPath(), ErrorWarningTypes.Warning));
                                break;

                            case "Summary":
                                // Text such as 1 or yes makes bool.Parse throw. The catch then
                                // records an Invalid element warning, and a later sibling such as
                                // Detail is not read.
                                Summary = bool.Parse(element.Value);

                                break;

                            case "Detail":
                                Detail = bool.Parse(element.Value);

                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // A fresh list on each call, so callers may add or remove entries without affecting
            // this group.
            return new List<ErrorWarning>(ErrorWarnings);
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
            }
        }
    }

    /// <summary>
    /// Groups the Format_Type and Cases flag sets under the Date_and_Time wrapper of AbstractClass.
    /// </summary>
    public class Date_and_TimeClass : IDisposable
    {

        public Date_and_TimeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Format_Type = new Format_TypeClass();
            Cases = new CasesClass();
        }

        public Date_and_TimeClass(Date_and_TimeClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Format_Type = other.Format_Type.Clone();
            Cases = other.Cases.Clone();
        }

        ~Date_and_TimeClass()
        {
        }

        public string TagName { get { return "Date_and_TimeClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Format_TypeClass Format_Type { get; set; }
        public CasesClass Cases { get; set; }

        /// <summary>
        /// Depends entirely on the two groups; this class has no flags of its own.
        /// </summary>
        public bool _checked
        {
            get { return Format_Type._checked || Cases._checked; }
        }

        public Date_and_TimeClass Clone()
        {
            return new Date_and_TimeClass(this);
        }

        /// <summary>
        /// Writes
        /// &lt;Format_Type&gt;&lt;Format_TypeClass&gt;…&lt;/Format_TypeClass&gt;&lt;/Format_Type&gt;
        /// followed by the matching Cases pair. LoadXml reads the first child of each wrapper.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Format_Type"), Format_Type.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Cases"), Cases.GetXml(forReport)));
            return element;
        }

        /// <summary>
        /// If a wrapper's first node is not an element, the as cast yields null. The group's
        /// LoadXml then records an Invalid element warning in its own list, not here.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : element.GetPath(), ErrorWarningTypes.Warning));
                                break;

                            case "Format_Type":
                                Format_Type.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Cases":
                                Cases.LoadXml(element.FirstNode as XElement);
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Format_Type.ClearErrors();
            Cases.ClearErrors();
        }

        /// <summary>
        /// This level's warnings come first, then Format_Type's, then Cases'.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            result.AddRange(Format_Type.GetErrors());
            result.AddRange(Cases.GetErrors());
            return result;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Format_Type?.Dispose();
                Format_Type = null;
                Cases?.Dispose();
                Cases = null;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Leaf group holding the Persian and Christian flags; nothing in this class stops both from
    /// being true at once.
    /// </summary>
    public class Format_TypeClass : IDisposable
    {

        public Format_TypeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Format_TypeClass(Format_TypeClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Persian = other.Persian;
            Christian = other.Christian;
        }

        ~Format_TypeClass()
        {
        }

        public string TagName { get { return "Format_TypeClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Persian { get; set; }
        public bool Christian { get; set; }

        /// <summary>
        /// True if either flag is set, including when both are.
        /// </summary>
        public bool _checked
        {
            get { return Persian || Christian; }
        }

        public Format_TypeClass Clone()
        {
            return new Format_TypeClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Persian"), Persian));
            element.Add(new XElement(XName.Get("Christian"), Christian));
            return element;
        }

        /// <summary>
        /// Element order inside Format_TypeClass does not matter, because each child is matched by
        /// name.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : element.GetPath(), ErrorWarningTypes.Warning));
                                break;

                            case "Persian":
                                // A duplicated Persian element is parsed twice, and the later
                                // value remains.
                                Persian = bool.Parse(element.Value);

                                break;

                            case "Christian":
                                Christian = bool.Parse(element.Value);

                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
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
            }
        }
    }

    /// <summary>
    /// Leaf group of four independent flags, written and read as true/false text, with no nested
    /// objects.
    /// </summary>
    public class CasesClass : IDisposable
    {

        public CasesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public CasesClass(CasesClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Start_Date_and_Time = other.Start_Date_and_Time;
            End_Date_and_Time = other.End_Date_and_Time;
            Time_Elapsed = other.Time_Elapsed;
            Report_Date_and_Time = other.Report_Date_and_Time;
        }

        ~CasesClass()
        {
        }

        public string TagName { get { return "CasesClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Start_Date_and_Time { get; set; }
        public bool End_Date_and_Time { get; set; }
        public bool Time_Elapsed { get; set; }
        public bool Report_Date_and_Time { get; set; }

        /// <summary>
        /// For example, with only Report_Date_and_Time true, the first three operands are false and
        /// the result is true.
        /// </summary>
        public bool _checked
        {
            get { return Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time; }
        }

        public CasesClass Clone()
        {
            return new CasesClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
            element.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
            element.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
            element.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));
            return element;
        }

        /// <summary>
        /// Each flag is set as soon as its element is read. If parsing fails on the third child,
        /// the first two keep their new values and the rest stay unchanged.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : element.GetPath(), ErrorWarningTypes.Warning));
                                break;

                            case "Start_Date_and_Time":
                                // Repeats of this element overwrite the value in document order.
                                Start_Date_and_Time = bool.Parse(element.Value);

                                break;

                            case "End_Date_and_Time":
                                End_Date_and_Time = bool.Parse(element.Value);

                                break;

                            case "Time_Elapsed":
                                Time_Elapsed = bool.Parse(element.Value);

                                break;

                            case "Report_Date_and_Time":
                                Report_Date_and_Time = bool.Parse(element.Value);

                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // The warning is added to this group's list and reaches the root only through the
                // GetErrors chain.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Only the warning list is released; the four flags keep their values.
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
            }
        }
    }
}
