/*
 * Holds a transducer report's selection state as a tree of boolean flags and moves that state to
 * and from XML. The root owns five section objects and two plain flags. Abstract nests further,
 * through Date_and_Time, down to leaf classes that hold only flags. Each class in the file follows
 * the same pattern: a copy constructor behind Clone, GetXml writing an element named by TagName
 * with one wrapper per member, LoadXml walking that element's children, a _checked property that
 * reads as an OR and writes to every flag, and error lists gathered up the tree by GetErrors.
 * LoadXml fills the existing instance rather than building a new one, so values absent from the
 * XML keep what they held, and Dispose nulls the members.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.TransducerReport
{
    /// <summary>
    /// Root of the tree. The XML it writes starts with the base class's element, followed by one
    /// wrapper per member, and LoadXml relies on that order.
    /// </summary>
    public class AMProTransducerReportDefenitionData : ReportDefenitionData, IDisposable
    {
        public AMProTransducerReportDefenitionData(string title = "")
            : base(title)
        {
            // Every section is created up front because _checked, GetXml, LoadXml, ClearErrors and
            // GetErrors dereference them without null checks; the two bool members start false.
            ErrorWarnings = new List<ErrorWarning>();
            Abstract = new AbstractClass();
            Test_Object___General_Data = new Test_Object___General_DataClass();
            Hardware_Configuration = new Hardware_ConfigurationClass();
            Test_Settings = new Test_SettingsClass();
            Test_Results = new Test_ResultsClass();
        }
        /// <summary>
        /// Copy constructor used by Clone. Sections are copied through their own Clone, so the copy
        /// gets new section instances and flag changes on it do not reach the source; the two bool
        /// members are copied by value.
        /// </summary>
        public AMProTransducerReportDefenitionData(AMProTransducerReportDefenitionData other)
            : base(other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Abstract = other.Abstract.Clone();
            Test_Object___General_Data = other.Test_Object___General_Data.Clone();
            Test_Object___Transducer_Parameters = other.Test_Object___Transducer_Parameters;
            Hardware_Configuration = other.Hardware_Configuration.Clone();
            Linked_XRIO_References = other.Linked_XRIO_References;
            Test_Settings = other.Test_Settings.Clone();
            Test_Results = other.Test_Results.Clone();
        }

        ~AMProTransducerReportDefenitionData()
        {
        }

        /// <summary>
        /// Element name for the root; GetXml writes it and LoadXml requires it on its input, so
        /// changing it stops XML written under the old name from loading.
        /// </summary>
        public string TagName { get { return "AMProTransducerClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public AbstractClass Abstract { get; set; }
        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }
        public bool Test_Object___Transducer_Parameters { get; set; }
        public Hardware_ConfigurationClass Hardware_Configuration { get; set; }
        public bool Linked_XRIO_References { get; set; }
        public Test_SettingsClass Test_Settings { get; set; }
        public Test_ResultsClass Test_Results { get; set; }

        /// <summary>
        /// Reads true when any flag anywhere in the tree is set; e.g. with only
        /// CasesClass.Time_Elapsed true, Cases, Date_and_Time, Abstract and this property all read
        /// true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Abstract._checked
                    || Test_Object___General_Data._checked
                    || Test_Object___Transducer_Parameters
                    || Hardware_Configuration._checked
                    || Linked_XRIO_References
                    || Test_Settings._checked
                    || Test_Results._checked;
            }
            internal set
            {
                // Chained assignment passes the same value down every branch, so false clears
                // every flag in the tree and true sets them all; afterwards the getter returns
                // exactly that value.
                Abstract._checked = Test_Object___General_Data._checked = Test_Object___Transducer_Parameters =
                Hardware_Configuration._checked = Linked_XRIO_References =
                Test_Settings._checked = Test_Results._checked = value;
            }
        }

        /// <summary>
        /// Returns object to match the overridden signature, so callers must cast the result back
        /// to this type.
        /// </summary>
        public override object Clone()
        {
            return new AMProTransducerReportDefenitionData(this);
        }

        public override XElement GetXml(bool forReport = false)
        {
            // Child order matters: the base element goes first because LoadXml treats the first
            // child as the base's data without checking its name.
            var el = new XElement(XName.Get(TagName));
            el.Add(base.GetXml(forReport));
            // Each section sits in a wrapper named after the property that holds the section's own
            // TagName element, e.g. <Abstract><AbstractClass>…</AbstractClass></Abstract>.
            el.Add(new XElement(XName.Get("Abstract"), Abstract.GetXml(forReport)));
            el.Add(new XElement(XName.Get("Test_Object___General_Data"), Test_Object___General_Data.GetXml(forReport)));
            // Plain bool members are written as element text; XElement turns a bool into "true" or
            // "false", which bool.Parse reads back in LoadXml.
            el.Add(new XElement(XName.Get("Test_Object___Transducer_Parameters"), Test_Object___Transducer_Parameters));
            el.Add(new XElement(XName.Get("Hardware_Configuration"), Hardware_Configuration.GetXml(forReport)));
            el.Add(new XElement(XName.Get("Linked_XRIO_References"), Linked_XRIO_References));
            el.Add(new XElement(XName.Get("Test_Settings"), Test_Settings.GetXml(forReport)));
            el.Add(new XElement(XName.Get("Test_Results"), Test_Results.GetXml(forReport)));

            return el;
        }

        public override void LoadXml(XElement xElement)
        {
            try
            {
                // Comparing the XName with a string matches only a name without a namespace; a
                // null input or any other name goes to the else branch, which logs empty names
                // when the input is null.
                if (xElement?.Name == TagName)
                {
                    // The first child is handed to base.LoadXml unchecked. If the element has no
                    // children, node is null and the step ends in the catch below; the (XElement)
                    // casts also throw there if a sibling is a comment or text node.
                    var node = (XElement)xElement.FirstNode;
                    base.LoadXml(node);                    node = (XElement)node.NextNode;

                    // Remaining children may come in any order. A missing one leaves its member
                    // untouched, a repeated one is applied again so the last occurrence wins, and
                    // any exception stops the loop with what was already loaded kept.
                    for (; node != null; node = (XElement)node.NextNode)
                        switch (node.Name.LocalName)
                        {
                            case ("Abstract"):
                                // FirstNode is the section's own element inside the wrapper; an
                                // empty wrapper gives null, which the section's LoadXml reports as
                                // an invalid element in its own error list, not this one.
                                Abstract.LoadXml(node.FirstNode as XElement);
                                break;

                            case ("Test_Object___General_Data"):
                                Test_Object___General_Data.LoadXml(node.FirstNode as XElement);
                                break;

                            case ("Test_Object___Transducer_Parameters"):
                                // bool.Parse ignores case but throws on other text such as "1",
                                // which ends the loop through the catch.
                                Test_Object___Transducer_Parameters = bool.Parse(node.Value);
                                break;

                            case ("Hardware_Configuration"):
                                Hardware_Configuration.LoadXml(node.FirstNode as XElement);
                                break;

                            case ("Linked_XRIO_References"):
                                Linked_XRIO_References = bool.Parse(node.Value);
                                break;

                            case ("Test_Settings"):
                                Test_Settings.LoadXml(node.FirstNode as XElement);
                                break;

                            case ("Test_Results"):
                                Test_Results.LoadXml(node.FirstNode as XElement);
                                break;

                            default:
                                // An unrecognised child is logged and skipped so the rest still
                                // load; the warning carries this element's name and the path of
                                // the offending child.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Every exception from the try, including a bad cast or parse, becomes one warning
                // about the whole element and is not rethrown.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and each section's list; the two bool members have no list, and no flag
        /// is reset.
        /// </summary>
        public override void ClearErrors()
        {
            ErrorWarnings.Clear();
            Abstract.ClearErrors();
            Test_Object___General_Data.ClearErrors();
            Hardware_Configuration.ClearErrors();
            Test_Settings.ClearErrors();
            Test_Results.ClearErrors();
        }

        /// <summary>
        /// Builds a new list with this object's warnings first, then each section's in declaration
        /// order, each of which already includes its own sub-sections. Changing the returned list
        /// leaves the stored lists as they were.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Abstract.GetErrors());
            errors.AddRange(Test_Object___General_Data.GetErrors());
            errors.AddRange(Hardware_Configuration.GetErrors());
            errors.AddRange(Test_Settings.GetErrors());
            errors.AddRange(Test_Results.GetErrors());
            return errors;
        }

        /// <summary>
        /// Clears and nulls every list and section, so afterwards _checked, GetXml, LoadXml,
        /// ClearErrors and GetErrors throw NullReferenceException. The ?. guards let a second
        /// Dispose pass without error, and any exception here is swallowed.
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
                Hardware_Configuration?.Dispose();
                Hardware_Configuration = null;
                Test_Settings?.Dispose();
                Test_Settings = null;
                Test_Results?.Dispose();
                Test_Results = null;
            }
            catch { }
        }
    }

    /// <summary>
    /// Section with two sub-sections and four flags; it has no base class, so its XML has no
    /// leading base element to skip.
    /// </summary>
    public class AbstractClass : IDisposable
    {
        public AbstractClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Test_State = new Test_StateClass();
            Date_and_Time = new Date_and_TimeClass();
        }

        /// <summary>
        /// Sub-sections are duplicated through Clone and flags are copied by value, so flag changes
        /// on the copy do not reach the source.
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

        /// <summary>
        /// Element name LoadXml expects; it is the element the root places inside its
        /// &lt;Abstract&gt; wrapper.
        /// </summary>
        public string TagName { get { return "AbstractClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Test_StateClass Test_State { get; set; }
        public Date_and_TimeClass Date_and_Time { get; set; }
        public bool Location { get; set; }
        public bool Test_Module { get; set; }
        public bool Comment { get; set; }
        public bool Tested_By { get; set; }

        public bool _checked
        {
            // True when any of its own four flags or any flag in either sub-section is set.
            get { return Test_State._checked || Date_and_Time._checked || Location || Test_Module || Comment || Tested_By; }
            // Writes the value to both sub-sections, which pass it further down, and to all four
            // flags.
            internal set { Test_State._checked = Date_and_Time._checked = Location = Test_Module = Comment = Tested_By = value; }
        }

        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }

        /// <summary>
        /// Sub-sections go into wrappers and flags go in as text; with only Comment set, the output
        /// holds &lt;Comment&gt;true&lt;/Comment&gt; and false for the other three flags.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var el = new XElement(XName.Get(TagName));
            el.Add(new XElement(XName.Get("Test_State"), Test_State.GetXml(forReport)));
            el.Add(new XElement(XName.Get("Date_and_Time"), Date_and_Time.GetXml(forReport)));
            el.Add(new XElement(XName.Get("Location"), Location));
            el.Add(new XElement(XName.Get("Test_Module"), Test_Module));
            el.Add(new XElement(XName.Get("Comment"), Comment));
            el.Add(new XElement(XName.Get("Tested_By"), Tested_By));

            return el;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // Every child here is a member element, since there is no base element in front.
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    // Missing children keep their current values; a bad cast or parse ends the
                    // loop in the catch, keeping what was already loaded.
                    for (; node != null; node = (XElement)node.NextNode)
                        switch (node.Name.LocalName)
                        {
                            case ("Test_State"):
                                // An empty <Test_State> wrapper passes null, which Test_StateClass
                                // logs as an invalid element in its own list.
                                Test_State.LoadXml(node.FirstNode as XElement);
                                break;

                            case ("Date_and_Time"):
                                Date_and_Time.LoadXml(node.FirstNode as XElement);
                                break;

                            case ("Location"):
                                Location = bool.Parse(node.Value);
                                break;

                            case ("Test_Module"):
                                Test_Module = bool.Parse(node.Value);
                                break;

                            case ("Comment"):
                                Comment = bool.Parse(node.Value);
                                break;

                            case ("Tested_By"):
                                Tested_By = bool.Parse(node.Value);
                                break;

                            default:
                                // Unknown names are logged with this element's name and the
                                // child's path, then skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and both sub-sections' lists; flags are left as they are.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Test_State.ClearErrors();
            Date_and_Time.ClearErrors();
        }

        /// <summary>
        /// New list ordered as own warnings, then Test_State's, then Date_and_Time's.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Test_State.GetErrors());
            errors.AddRange(Date_and_Time.GetErrors());
            return errors;
        }

        /// <summary>
        /// Leaves the object with null members, so any later call other than Dispose throws.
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
            catch { }
        }
    }

    /// <summary>
    /// Leaf section with two flags and no children, so its error list holds only problems found in
    /// its own XML.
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

        public bool _checked
        {
            // Either flag set is enough for true.
            get { return Summary || Detail; }
            internal set { Summary = Detail = value; }
        }

        public Test_StateClass Clone()
        {
            return new Test_StateClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            var el = new XElement(XName.Get(TagName));
            el.Add(new XElement(XName.Get("Summary"), Summary));
            el.Add(new XElement(XName.Get("Detail"), Detail));

            return el;
        }

        /// <summary>
        /// Each child's text must parse as a bool; the first failure stops the loop and logs one
        /// invalid-element warning, keeping flags read before it. For example,
        /// &lt;Test_StateClass&gt;&lt;Summary&gt;true&lt;/Summary&gt;&lt;Detail&gt;x&lt;/Detail&gt;&lt;/Test_StateClass&gt;
        /// leaves Summary true, Detail unchanged and one warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    for (; node != null; node = (XElement)node.NextNode)
                        switch (node.Name.LocalName)
                        {
                            case ("Summary"):
                                Summary = bool.Parse(node.Value);
                                break;

                            case ("Detail"):
                                Detail = bool.Parse(node.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored list through it.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// After this the error list is null, so ClearErrors and GetErrors throw, as does LoadXml
        /// whenever it tries to log a warning; the flags stay readable.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }

    /// <summary>
    /// Section grouping a format sub-section and a cases sub-section with no flags of its own;
    /// _checked is derived entirely from the two.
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
            // Both sub-sections are new instances in the copy.
            Cases = other.Cases.Clone();
        }

        ~Date_and_TimeClass()
        {
        }

        public string TagName { get { return "Date_and_TimeClass"; } }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Format_TypeClass Format_Type { get; set; }
        public CasesClass Cases { get; set; }

        public bool _checked
        {
            get { return Format_Type._checked || Cases._checked; }
            // Passes the value to both sub-sections, which set every one of their flags.
            internal set { Format_Type._checked = Cases._checked = value; }
        }

        public Date_and_TimeClass Clone()
        {
            return new Date_and_TimeClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            var el = new XElement(XName.Get(TagName));
            // Wrappers are named Format_Type and Cases; the inner elements are Format_TypeClass
            // and CasesClass, the names the children's LoadXml checks.
            el.Add(new XElement(XName.Get("Format_Type"), Format_Type.GetXml(forReport)));
            el.Add(new XElement(XName.Get("Cases"), Cases.GetXml(forReport)));

            return el;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // Children may appear in any order; a missing one leaves that sub-section
                    // unchanged.
                    var node = (XElement)xElement.FirstNode;
                    for (; node != null; node = (XElement)node.NextNode)
                        switch (node.Name.LocalName)
                        {
                            case ("Format_Type"):
                                Format_Type.LoadXml(node.FirstNode as XElement);
                                break;

                            case ("Cases"):
                                Cases.LoadXml(node.FirstNode as XElement);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Format_Type.ClearErrors();
            Cases.ClearErrors();
        }

        /// <summary>
        /// New list ordered as own warnings, then Format_Type's, then Cases'.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Format_Type.GetErrors());
            errors.AddRange(Cases.GetErrors());
            return errors;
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
            catch { }
        }
    }

    /// <summary>
    /// Leaf with two flags; nothing in this class makes them exclusive, so both may be true at
    /// once.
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

        public bool _checked
        {
            get { return Persian || Christian; }
            // Both flags get the same value, so setting true selects both.
            internal set { Persian = Christian = value; }
        }

        public Format_TypeClass Clone()
        {
            return new Format_TypeClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            var el = new XElement(XName.Get(TagName));
            el.Add(new XElement(XName.Get("Persian"), Persian));
            el.Add(new XElement(XName.Get("Christian"), Christian));

            return el;
        }

        /// <summary>
        /// Same loading as Test_StateClass: a value that does not parse as a bool stops the loop
        /// and logs one invalid-element warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    for (; node != null; node = (XElement)node.NextNode)
                        switch (node.Name.LocalName)
                        {
                            case ("Persian"):
                                Persian = bool.Parse(node.Value);
                                break;

                            case ("Christian"):
                                Christian = bool.Parse(node.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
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
            catch { }
        }
    }

    /// <summary>
    /// Leaf with four independent flags.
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

        public bool _checked
        {
            // E.g. only Report_Date_and_Time true gives true; all four false gives false.
            get { return Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time; }
            internal set { Start_Date_and_Time = End_Date_and_Time = Time_Elapsed = Report_Date_and_Time = value; }
        }

        public CasesClass Clone()
        {
            return new CasesClass(this);
        }

        /// <summary>
        /// Writes the four flags in a fixed order, though LoadXml accepts them in any order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var el = new XElement(XName.Get(TagName));
            el.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
            el.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
            el.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
            el.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));

            return el;
        }

        /// <summary>
        /// Flags absent from the XML keep their current value, so loading into a fresh instance
        /// leaves them false.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    for (; node != null; node = (XElement)node.NextNode)
                        switch (node.Name.LocalName)
                        {
                            case ("Start_Date_and_Time"):
                                Start_Date_and_Time = bool.Parse(node.Value);
                                break;

                            case ("End_Date_and_Time"):
                                End_Date_and_Time = bool.Parse(node.Value);
                                break;

                            case ("Time_Elapsed"):
                                Time_Elapsed = bool.Parse(node.Value);
                                break;

                            case ("Report_Date_and_Time"):
                                Report_Date_and_Time = bool.Parse(node.Value);
                                break;

                            default:
                                // An unrecognised flag name is logged but does not stop the
                                // remaining flags from loading.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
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
        /// Only the error list is released; the four flags stay readable after Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
