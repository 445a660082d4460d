/*
 * Keeps the section selections of an overcurrent test report as a tree of boolean flags, and can
 * copy that tree, write it to XML and read it back. The root object owns one instance of each
 * section class, and some sections, such as Abstract and Date_and_Time, own further sub-sections.
 * Every class offers the same operations, and each operation recurses by calling the same method
 * on its children. GetXml puts each child's own element inside a wrapper element named after the
 * property, and LoadXml walks those wrappers by name and hands the element inside to the child.
 * Load problems are never thrown: they are stored as warnings in the ErrorWarnings list of the
 * node that met them, and GetErrors and ClearErrors collect or reset those lists across the tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.OvercurrentReport
{
    /// <summary>
    /// Root of the tree, built on ReportDefenitionData. Its XML holds the base data first and the
    /// seven sections after it, and _checked tells whether anything at all is selected.
    /// </summary>
    public class AMProOvercurrentReportDefenitionData : ReportDefenitionData, IDisposable
    {

        /// <summary>
        /// Creates every section with a fresh child, so _checked, GetXml and LoadXml can use them
        /// without null checks. All flags start false, so a new object reports _checked as false.
        /// </summary>
        public AMProOvercurrentReportDefenitionData(string title = "") : base(title)
        {
            ErrorWarnings = new List<ErrorWarning>();
            Abstract = new AbstractClass();
            Test_Object___General_Data = new Test_Object___General_DataClass();
            Test_Object___Overcurrent_Parameters = new Test_Object___Overcurrent_ParametersClass();
            Hardware_Configuration = new Hardware_ConfigurationClass();
            Test_Settings = new Test_SettingsClass();
            Test_Results = new Test_ResultsClass();
        }

        /// <summary>
        /// Copy constructor used by Clone. Each section is copied through its own Clone, so
        /// changing a flag on the copy leaves the source alone, and the root flag is copied by
        /// value. The source must not be disposed, because its sections would then be null and
        /// these Clone calls would throw.
        /// </summary>
        public AMProOvercurrentReportDefenitionData(AMProOvercurrentReportDefenitionData other) : base(other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Abstract = other.Abstract.Clone();
            Test_Object___General_Data = other.Test_Object___General_Data.Clone();
            Test_Object___Overcurrent_Parameters = other.Test_Object___Overcurrent_Parameters.Clone();
            Hardware_Configuration = other.Hardware_Configuration.Clone();
            Linked_XRIO_References = other.Linked_XRIO_References;
            Test_Settings = other.Test_Settings.Clone();
            Test_Results = other.Test_Results.Clone();
        }

        ~AMProOvercurrentReportDefenitionData()
        {
        }

        /// <summary>
        /// Hides the base TagName rather than overriding it, so code that holds this object as a
        /// ReportDefenitionData reads the base value. This class's own GetXml and LoadXml use this
        /// name for the root element.
        /// </summary>
        public new string TagName
        {
            get { return "AMProOvercurrentClass"; }
        }

        /// <summary>
        /// Warnings found while loading this level only. Warnings from sections stay in the
        /// sections' own lists and are merged only by GetErrors.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public AbstractClass Abstract { get; set; }

        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }

        public Test_Object___Overcurrent_ParametersClass Test_Object___Overcurrent_Parameters { get; set; }

        public Hardware_ConfigurationClass Hardware_Configuration { get; set; }

        /// <summary>
        /// The only selection kept directly on the root rather than in a section. It is written and
        /// read as a plain true or false element.
        /// </summary>
        public bool Linked_XRIO_References { get; set; }

        public Test_SettingsClass Test_Settings { get; set; }

        public Test_ResultsClass Test_Results { get; set; }




        /// <summary>
        /// True when any flag anywhere in the tree is set; for example, if only Test_Results
        /// reports checked, the whole result is true. Like TagName, it hides the base member, so a
        /// base-typed reference sees the base's value instead.
        /// </summary>
        public new bool _checked
        {
            get
            {
                return Abstract._checked || Test_Object___General_Data._checked || Test_Object___Overcurrent_Parameters._checked || Hardware_Configuration._checked || 
                       Linked_XRIO_References || Test_Settings._checked || Test_Results._checked;
            }
        }

        public override object Clone()
        {
            // Returns an independent copy of the section tree through the copy constructor. The
            // result is typed object, so callers cast it back.
            return new AMProOvercurrentReportDefenitionData(this);
        }


        /// <summary>
        /// Builds the root element with the base XML as its first child, then one wrapper per
        /// section in a fixed order. Example: with only Comment set under Abstract, the output
        /// contains Abstract, inside it AbstractClass, inside that Comment with the text true,
        /// beside the other flags written as false.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            var _ret = new XElement(XName.Get(TagName));

            // The base section must stay first, because LoadXml passes the first child to
            // base.LoadXml without checking its name.
            _ret.Add(base.GetXml(false));
            _ret.Add(new XElement(XName.Get("Abstract"), Abstract.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Test_Object___General_Data"), Test_Object___General_Data.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Test_Object___Overcurrent_Parameters"), Test_Object___Overcurrent_Parameters.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Hardware_Configuration"), Hardware_Configuration.GetXml(false)));
            // A bool content value is written as the text true or false, which bool.Parse accepts
            // on load.
            _ret.Add(new XElement(XName.Get("Linked_XRIO_References"), Linked_XRIO_References));
            _ret.Add(new XElement(XName.Get("Test_Settings"), Test_Settings.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Test_Results"), Test_Results.GetXml(false)));
            return _ret;
        }
        /// <summary>
        /// Reads an element produced by GetXml into this existing object. Elements present
        /// overwrite the matching flags, and anything missing keeps its current value, so loading
        /// into a used object merges rather than replaces. Duplicated elements are applied in turn,
        /// and the last one wins. A wrong root name, an unknown child or an exception each becomes
        /// a warning in ErrorWarnings instead of reaching the caller.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // Comparing the XName with a plain string matches only an element that has this
                // local name and no namespace. A null element makes the comparison false and goes
                // to the else branch.
                if (xElement?.Name == TagName)
                {

                    // The first child is taken as the base section by position, whatever its name.
                    // If the root has no children, node is null and the NextNode access that
                    // follows throws into the catch.
                    var node = (XElement)xElement.FirstNode;
                    base.LoadXml(node);
                    // These casts throw if a sibling is a text or comment node. The catch then
                    // ends the loop: sections after that point are not read, while sections
                    // already read keep their new values.
                    node = (XElement)node.NextNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Abstract":
                                // The wrapper holds the section's own element, so its first child
                                // is what the section expects. An empty wrapper passes null, which
                                // the section records as Invalid element in its own list.
                                Abstract.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Test_Object___General_Data":
                                Test_Object___General_Data.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Test_Object___Overcurrent_Parameters":
                                Test_Object___Overcurrent_Parameters.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Hardware_Configuration":
                                Hardware_Configuration.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Linked_XRIO_References":
                                // bool.Parse throws on anything other than true or false (it
                                // ignores case and surrounding whitespace), and the exception ends
                                // the load through the catch.
                                Linked_XRIO_References = bool.Parse(node.Value);
                                break;
                            case "Test_Settings":
                                Test_Settings.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Test_Results":
                                Test_Results.LoadXml(node.FirstNode as XElement);
                                break;

                            default:
                                // An unrecognised wrapper is reported with the path
                                // Utilities.GetPath gives for that child and is then skipped, so
                                // the loop goes on with its siblings.
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element",
                                    TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(node),
                                    ErrorWarningTypes.Warning));
                                break;
                        }

                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    // Reached for a null element or one with another name. Nothing is loaded, and
                    // the current values stay.
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception thrown inside the try, such as a failed cast or parse, ends here.
                // It is reported as Invalid element with the root's path, not the path of the node
                // that failed.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }



        /// <summary>
        /// Resets the warnings at every level, so a later GetErrors returns only what the next load
        /// produces. The root flag has no list, so there is nothing to clear for it.
        /// </summary>
        public override void ClearErrors()
        {
            ErrorWarnings.Clear();
            Abstract.ClearErrors();
            Test_Object___General_Data.ClearErrors();
            Test_Object___Overcurrent_Parameters.ClearErrors();
            Hardware_Configuration.ClearErrors();
            Test_Settings.ClearErrors();
            Test_Results.ClearErrors();
        }

        /// <summary>
        /// Builds a new list instead of returning ErrorWarnings itself, so callers can change the
        /// result. The order is the root's own warnings first, then each section's in property
        /// order, and each section does the same for its children.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            var _ret = new List<ErrorWarning>(ErrorWarnings);
            _ret.AddRange(Abstract.GetErrors());
            _ret.AddRange(Test_Object___General_Data.GetErrors());
            _ret.AddRange(Test_Object___Overcurrent_Parameters.GetErrors());
            _ret.AddRange(Hardware_Configuration.GetErrors());
            _ret.AddRange(Test_Settings.GetErrors());
            _ret.AddRange(Test_Results.GetErrors());
            
            return _ret;
        }


        /// <summary>
        /// Disposes each section and drops every reference. The null-conditional calls make a
        /// second Dispose do nothing, and the empty catch stops disposal from throwing. Afterwards,
        /// _checked, GetXml, ClearErrors and GetErrors dereference null sections and throw
        /// NullReferenceException.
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
                Test_Object___Overcurrent_Parameters?.Dispose();
                Test_Object___Overcurrent_Parameters = null;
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
    /// Selections for the report's abstract part: four plain flags plus two sub-sections, one for
    /// test state and one for date and time. It has no base section, so its loader matches every
    /// child by name.
    /// </summary>
    public class AbstractClass : IDisposable
    {

        /// <summary>
        /// Creates both sub-sections so _checked and LoadXml can use them at once. All four flags
        /// start false.
        /// </summary>
        public AbstractClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Test_State = new Test_StateClass();
            Date_and_Time = new Date_and_TimeClass();
        }

        /// <summary>
        /// Copies the sub-sections through their Clone methods and the four flags by value. The
        /// source must still hold its sub-sections, or the Clone calls throw.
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
        /// Name of the element this class writes inside the Abstract wrapper and expects back in
        /// LoadXml. It differs from the wrapper name, so changing either string alone stops this
        /// section from loading.
        /// </summary>
        public string TagName
        {
            get { return "AbstractClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Test_StateClass Test_State { get; set; }

        public Date_and_TimeClass Date_and_Time { get; set; }

        public bool Location { get; set; }

        public bool Test_Module { get; set; }

        public bool Comment { get; set; }

        public bool Tested_By { get; set; }




        /// <summary>
        /// Example: with only Date_and_Time.Cases.Time_Elapsed set, Cases._checked is true, so
        /// Date_and_Time._checked is true, and this property is true too.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Test_State._checked || Date_and_Time._checked || Location || Test_Module || Comment || Tested_By;
            }
        }



        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }


        /// <summary>
        /// Writes Test_State and Date_and_Time as wrappers around their own elements, then the four
        /// flags as true or false text.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _ret = new XElement(XName.Get(TagName));

            _ret.Add(new XElement(XName.Get("Test_State"), Test_State.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Date_and_Time"), Date_and_Time.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Location"), Location));
            _ret.Add(new XElement(XName.Get("Test_Module"), Test_Module));
            _ret.Add(new XElement(XName.Get("Comment"), Comment));
            _ret.Add(new XElement(XName.Get("Tested_By"), Tested_By));
            return _ret;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Unlike the root, every child here is matched by name, so the order of children
                // in the XML does not matter.
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Test_State":
                                // Errors inside the sub-section are recorded in Test_State's own
                                // list, not in this one.
                                Test_State.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Date_and_Time":
                                Date_and_Time.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Location":
                                // A value that bool.Parse rejects throws, and the catch then skips
                                // the remaining siblings. Flags read before it keep their new
                                // values.
                                Location = bool.Parse(node.Value);
                                break;
                            case "Test_Module":
                                Test_Module = bool.Parse(node.Value);
                                break;
                            case "Comment":
                                Comment = bool.Parse(node.Value);
                                break;
                            case "Tested_By":
                                Tested_By = bool.Parse(node.Value);
                                break;

                            default:
                                // The unknown child is logged and skipped, and the loop goes on
                                // with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element",
                                    TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(node),
                                    ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A single Invalid element warning covers whatever failed, carrying this element's
                // path.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }



        /// <summary>
        /// Clears this level and both sub-sections. The root's ClearErrors calls it.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Test_State.ClearErrors();
            Date_and_Time.ClearErrors();
        }

        /// <summary>
        /// Returns this level's warnings, then Test_State's, then Date_and_Time's, which already
        /// include those of Format_Type and Cases.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var _ret = new List<ErrorWarning>(ErrorWarnings);
            _ret.AddRange(Test_State.GetErrors());
            _ret.AddRange(Date_and_Time.GetErrors());
            
            return _ret;
        }


        /// <summary>
        /// Releases both sub-sections through their own Dispose and then drops them. Any later use
        /// of the members that read them throws.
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
    /// Leaf section with two flags, Summary and Detail, and no children. Its copy, XML and error
    /// methods touch only these flags and its own warning list.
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

        public string TagName
        {
            get { return "Test_StateClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Summary { get; set; }

        public bool Detail { get; set; }




        public bool _checked
        {
            get
            {
                return Summary || Detail;
            }
        }



        /// <summary>
        /// A copy carries both flags by value.
        /// </summary>
        public Test_StateClass Clone()
        {
            return new Test_StateClass(this);
        }


        /// <summary>
        /// Writes the element Test_StateClass with Summary and Detail children; for example Summary
        /// true, Detail false.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _ret = new XElement(XName.Get(TagName));

            _ret.Add(new XElement(XName.Get("Summary"), Summary));
            _ret.Add(new XElement(XName.Get("Detail"), Detail));
            return _ret;
        }
        /// <summary>
        /// Expects the element named Test_StateClass, which AbstractClass takes from inside its
        /// Test_State wrapper. A missing Summary or Detail child leaves that flag as it was.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Summary":
                                // An unparsable value here ends the loop through the catch.
                                Summary = bool.Parse(node.Value);
                                break;
                            case "Detail":
                                Detail = bool.Parse(node.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element",
                                    TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(node),
                                    ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    // A null element, which AbstractClass passes when the Test_State wrapper is
                    // empty, ends here. It is recorded in this class's list, not the parent's.
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }



        /// <summary>
        /// There are no sub-sections, so only this list is cleared.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            var _ret = new List<ErrorWarning>(ErrorWarnings);
            
            return _ret;
        }


        /// <summary>
        /// Only the warning list is released. Afterwards, ClearErrors throws on the null list, and
        /// GetErrors throws when it builds a List from null.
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
    /// Groups the date display format and the chosen date and time items. It holds no flags of its
    /// own, so its _checked comes entirely from its two sub-sections.
    /// </summary>
    public class Date_and_TimeClass : IDisposable
    {

        public Date_and_TimeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Format_Type = new Format_TypeClass();
            Cases = new CasesClass();
        }

        /// <summary>
        /// Both sub-sections are copied through Clone, so the copy shares no section objects with
        /// the source.
        /// </summary>
        public Date_and_TimeClass(Date_and_TimeClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Format_Type = other.Format_Type.Clone();
            Cases = other.Cases.Clone();
        }

        ~Date_and_TimeClass()
        {
        }

        public string TagName
        {
            get { return "Date_and_TimeClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Format_TypeClass Format_Type { get; set; }

        public CasesClass Cases { get; set; }




        /// <summary>
        /// False only when every flag in both Format_Type and Cases is false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Format_Type._checked || Cases._checked;
            }
        }



        public Date_and_TimeClass Clone()
        {
            return new Date_and_TimeClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            var _ret = new XElement(XName.Get(TagName));

            // Both sub-sections are wrapped, so the loader can tell them apart by wrapper name
            // before handing the inner element over.
            _ret.Add(new XElement(XName.Get("Format_Type"), Format_Type.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Cases"), Cases.GetXml(false)));
            return _ret;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // Children are matched by name; an unknown one is logged and skipped.
                    var node = (XElement)xElement.FirstNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Format_Type":
                                Format_Type.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Cases":
                                Cases.LoadXml(node.FirstNode as XElement);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element",
                                    TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(node),
                                    ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }



        /// <summary>
        /// Clears this level and both sub-sections. AbstractClass.ClearErrors calls it.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Format_Type.ClearErrors();
            Cases.ClearErrors();
        }

        /// <summary>
        /// The result is this level's warnings followed by Format_Type's and then Cases'.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var _ret = new List<ErrorWarning>(ErrorWarnings);
            _ret.AddRange(Format_Type.GetErrors());
            _ret.AddRange(Cases.GetErrors());
            
            return _ret;
        }


        /// <summary>
        /// Disposes and drops both sub-sections after clearing this level's list.
        /// </summary>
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
    /// Leaf section with two independent flags. Nothing here keeps them exclusive, so both or
    /// neither can be set, and both are written and read exactly as they stand.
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

        public string TagName
        {
            get { return "Format_TypeClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Persian { get; set; }

        public bool Christian { get; set; }




        /// <summary>
        /// True if either flag is set, and also when both are.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Persian || Christian;
            }
        }



        public Format_TypeClass Clone()
        {
            return new Format_TypeClass(this);
        }


        /// <summary>
        /// Writes Persian and Christian as true or false text, in that order. The loader matches
        /// them by name, so the order does not matter on load.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _ret = new XElement(XName.Get(TagName));

            _ret.Add(new XElement(XName.Get("Persian"), Persian));
            _ret.Add(new XElement(XName.Get("Christian"), Christian));
            return _ret;
        }
        /// <summary>
        /// Expects the element named Format_TypeClass, taken from inside the Format_Type wrapper of
        /// Date_and_TimeClass.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Persian":
                                // A bad value throws into the catch, so a Christian element after
                                // it would not be read.
                                Persian = bool.Parse(node.Value);
                                break;
                            case "Christian":
                                Christian = bool.Parse(node.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element",
                                    TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(node),
                                    ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }



        /// <summary>
        /// Leaf section, so only its own list is cleared.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a new list copied from this level's warnings only.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var _ret = new List<ErrorWarning>(ErrorWarnings);
            
            return _ret;
        }


        /// <summary>
        /// Only the warning list is released; there are no children to dispose.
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
    /// Leaf section with four flags for the date and time items. _checked is true as soon as any
    /// one of them is set.
    /// </summary>
    public class CasesClass : IDisposable
    {

        public CasesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// All four flags are copied by value, so the copy is independent at once.
        /// </summary>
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

        public string TagName
        {
            get { return "CasesClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool Start_Date_and_Time { get; set; }

        public bool End_Date_and_Time { get; set; }

        public bool Time_Elapsed { get; set; }

        public bool Report_Date_and_Time { get; set; }




        /// <summary>
        /// Example: with only Report_Date_and_Time set, this returns true, and so does every parent
        /// up to the root.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time;
            }
        }



        public CasesClass Clone()
        {
            return new CasesClass(this);
        }


        /// <summary>
        /// Writes the four flags in declaration order. LoadXml matches them by name, so the order
        /// only affects how the output looks.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _ret = new XElement(XName.Get(TagName));

            _ret.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
            _ret.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
            _ret.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
            _ret.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));
            return _ret;
        }
        /// <summary>
        /// Expects the element named CasesClass from inside the Cases wrapper. Flags missing from
        /// it keep their current values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Start_Date_and_Time":
                                // Any value that bool.Parse rejects stops the loop through the
                                // catch, leaving later flags unread.
                                Start_Date_and_Time = bool.Parse(node.Value);
                                break;
                            case "End_Date_and_Time":
                                End_Date_and_Time = bool.Parse(node.Value);
                                break;
                            case "Time_Elapsed":
                                Time_Elapsed = bool.Parse(node.Value);
                                break;
                            case "Report_Date_and_Time":
                                Report_Date_and_Time = bool.Parse(node.Value);
                                break;

                            default:
                                // An unknown child is logged with its own path and skipped.
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element",
                                    TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(node),
                                    ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Reports any failure inside the loop as one Invalid element warning with this
                // element's path.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }



        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// There are no sub-sections, so the result is just a copy of this level's list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var _ret = new List<ErrorWarning>(ErrorWarnings);
            
            return _ret;
        }


        /// <summary>
        /// Releases only the warning list, which is the sole reference this class holds.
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
    /// Section for the test object's general data: one sub-section, Device_Settings, and one flag,
    /// Other_RIO_Functions. Device_SettingsClass is used through the same Clone, GetXml, LoadXml,
    /// ClearErrors, GetErrors, Dispose and _checked members as the other sections.
    /// </summary>
    public class Test_Object___General_DataClass : IDisposable
    {

        /// <summary>
        /// Creates Device_Settings up front so the other members can use it without null checks.
        /// </summary>
        public Test_Object___General_DataClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Device_Settings = new Device_SettingsClass();
        }

        /// <summary>
        /// The sub-section is copied through its Clone and the flag by value.
        /// </summary>
        public Test_Object___General_DataClass(Test_Object___General_DataClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Device_Settings = other.Device_Settings.Clone();
            Other_RIO_Functions = other.Other_RIO_Functions;
        }

        ~Test_Object___General_DataClass()
        {
        }

        public string TagName
        {
            get { return "Test_Object___General_DataClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Device_SettingsClass Device_Settings { get; set; }

        public bool Other_RIO_Functions { get; set; }




        /// <summary>
        /// True if Other_RIO_Functions is set or Device_Settings reports anything checked.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Device_Settings._checked || Other_RIO_Functions;
            }
        }



        public Test_Object___General_DataClass Clone()
        {
            return new Test_Object___General_DataClass(this);
        }


        /// <summary>
        /// Wraps the Device_Settings element in a Device_Settings wrapper and writes the flag as
        /// true or false text.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var _ret = new XElement(XName.Get(TagName));

            _ret.Add(new XElement(XName.Get("Device_Settings"), Device_Settings.GetXml(false)));
            _ret.Add(new XElement(XName.Get("Other_RIO_Functions"), Other_RIO_Functions));
            return _ret;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Expects the element named Test_Object___General_DataClass, which the root takes
                // from inside its wrapper of the same section name.
                if (xElement?.Name == TagName)
                {
                    var node = (XElement)xElement.FirstNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Device_Settings":
                                // An empty wrapper passes null, and Device_Settings handles it
                                // through its own LoadXml.
                                Device_Settings.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Other_RIO_Functions":
                                // bool.Parse throws on anything but true or false, which sends
                                // control to the catch.
                                Other_RIO_Functions = bool.Parse(node.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning(
                                    "Unknown element",
                                    TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(node),
                                    ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning(
                        "Invalid element",
                        TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element",
                    TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }



        /// <summary>
        /// Clears this level and Device_Settings. The root's ClearErrors calls it.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Device_Settings.ClearErrors();
        }

        /// <summary>
        /// The result is this level's warnings followed by those of Device_Settings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var _ret = new List<ErrorWarning>(ErrorWarnings);
            _ret.AddRange(Device_Settings.GetErrors());
            
            return _ret;
        }


        /// <summary>
        /// Disposes and drops Device_Settings after clearing this level's list. The members that
        /// read them throw afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Device_Settings?.Dispose();
                Device_Settings = null;
            }
            catch { }
        }


    }
}
