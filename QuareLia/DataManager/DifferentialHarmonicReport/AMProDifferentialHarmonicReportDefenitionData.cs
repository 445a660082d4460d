/*
 * Holds the on/off selections for a differential harmonic report and moves them to and from XML.
 * The root object owns six section objects and two bool flags; AbstractClass, one of those
 * sections, follows the same pattern itself. Each class builds its children in its constructor,
 * copies them in a copy constructor used by Clone, writes each child under a named wrapper element
 * in GetXml, and reads child elements back by name in LoadXml. LoadXml records problems in
 * ErrorWarnings rather than letting exceptions escape. ClearErrors and GetErrors descend through
 * the same tree, _checked reports whether anything below is selected, and Dispose sets every
 * reference to null, so it must be the last call on an instance.
 */
namespace QuareLia.DataManager.DifferentialHarmonicReport {
    using System;
    using System.Collections.Generic;

    using System.Xml.Linq;

    using QuareLia;

    public class AMProDifferentialHarmonicReportDefenitionData : ReportDefenitionData, IDisposable{
        /// <summary>
        /// Every section object is created here because GetXml, LoadXml, ClearErrors, GetErrors and
        /// _checked use them with no null check; LoadXml later fills these existing objects rather
        /// than replacing them. The two bool flags start false, and the title goes to the base
        /// constructor.
        /// </summary>
        public AMProDifferentialHarmonicReportDefenitionData(string title = "")
            : base(title) {

            this.ErrorWarnings = new List<ErrorWarning>();

            this.Abstract = new AbstractClass();

            this.Test_Object___General_Data = new Test_Object___General_DataClass();

            this.Test_Object___Differential_Harmonic_Parameters = new Test_Object___Differential_Harmonic_ParametersClass();

            this.Hardware_Configuration = new Hardware_ConfigurationClass();

            this.Test_Settings = new Test_SettingsClass();

            this.Test_Results = new Test_ResultsClass();


        }

        /// <summary>
        /// other must be non-null and not disposed, since each of its sections is dereferenced.
        /// Sections are duplicated through their own Clone methods, so the copy and the original do
        /// not share an Abstract instance. The two bool flags copy by value, and ErrorWarnings goes
        /// through Utilities.Clone.
        /// </summary>
        public AMProDifferentialHarmonicReportDefenitionData(AMProDifferentialHarmonicReportDefenitionData other) : base(other) {

            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            this.Abstract = other.Abstract.Clone();

            this.Test_Object___General_Data = other.Test_Object___General_Data.Clone();

            this.Test_Object___Differential_Harmonic_Parameters = other.Test_Object___Differential_Harmonic_Parameters.Clone();

            this.Hardware_Configuration = other.Hardware_Configuration.Clone();

            this.Test_Object___Harmonic_Settings = other.Test_Object___Harmonic_Settings;

            this.Linked_XRIO_References = other.Linked_XRIO_References;

            this.Test_Settings = other.Test_Settings.Clone();

            this.Test_Results = other.Test_Results.Clone();

        }

        ~AMProDifferentialHarmonicReportDefenitionData() {

        }

        /// <summary>
        /// Declared with new, so the member is chosen by static type: code that holds the object as
        /// ReportDefenitionData does not see this value, while this class's own GetXml and LoadXml
        /// use it as the root element name.
        /// </summary>
        public new string TagName => "DorvaVioDifferentialHarmonicClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public AbstractClass Abstract { get; set; }
        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }
        public Test_Object___Differential_Harmonic_ParametersClass Test_Object___Differential_Harmonic_Parameters { get; set; }
        public Hardware_ConfigurationClass Hardware_Configuration { get; set; }
        public bool Test_Object___Harmonic_Settings { get; set; }
        public bool Linked_XRIO_References { get; set; }
        public Test_SettingsClass Test_Settings { get; set; }
        public Test_ResultsClass Test_Results { get; set; }
        /// <summary>
        /// The OR of every section's _checked and both flags. For example, with all sections
        /// unchecked and only Linked_XRIO_References true, the result is true. It is computed on
        /// each read, and like TagName it is reached only through this class's static type.
        /// </summary>
        public new bool _checked => this.Abstract._checked || this.Test_Object___General_Data._checked || this.Test_Object___Differential_Harmonic_Parameters._checked || this.Hardware_Configuration._checked || this.Test_Object___Harmonic_Settings || this.Linked_XRIO_References || this.Test_Settings._checked || this.Test_Results._checked;


        public override object Clone() {

            return new AMProDifferentialHarmonicReportDefenitionData(this);
        }

        /// <summary>
        /// Builds the tree that LoadXml expects. The root is named by TagName, the base element is
        /// its first child, and then comes one wrapper per member, for example an element named
        /// Abstract holding an element named AbstractClass. The bool flags are written as text, and
        /// forReport is passed unchanged to the base and to each section.
        /// </summary>
        public override XElement GetXml(bool forReport = false) {

            XElement xml = new XElement(XName.Get(this.TagName));

            // The base element must stay first. LoadXml hands the first child to base.LoadXml
            // without checking its name, so moving this Add would feed a section element to the
            // base.
            xml.Add(base.GetXml(forReport)); // Base


            xml.Add(new XElement(XName.Get("Abstract"), this.Abstract.GetXml(forReport)));

            xml.Add(new XElement(XName.Get("Test_Object___General_Data"), this.Test_Object___General_Data.GetXml(forReport)));

            xml.Add(new XElement(XName.Get("Test_Object___Differential_Harmonic_Parameters"), this.Test_Object___Differential_Harmonic_Parameters.GetXml(forReport)));

            xml.Add(new XElement(XName.Get("Hardware_Configuration"), this.Hardware_Configuration.GetXml(forReport)));

            // A bool added as element content is written as the text true or false, which
            // bool.Parse in LoadXml reads back.
            xml.Add(new XElement(XName.Get("Test_Object___Harmonic_Settings"), this.Test_Object___Harmonic_Settings));

            xml.Add(new XElement(XName.Get("Linked_XRIO_References"), this.Linked_XRIO_References));

            xml.Add(new XElement(XName.Get("Test_Settings"), this.Test_Settings.GetXml(forReport)));

            xml.Add(new XElement(XName.Get("Test_Results"), this.Test_Results.GetXml(forReport)));

            return xml;
        }

        /// <summary>
        /// Elements missing from the input leave the current values untouched. A repeated element
        /// is read again, so its last occurrence wins. An exception while reading is caught and
        /// becomes one Invalid element warning; anything assigned before it stays assigned, and
        /// later siblings are not read.
        /// </summary>
        public override void LoadXml(XElement xElement) {
            try {


                // XName equality compares the namespace as well as the local name, so a root in
                // any namespace falls to the else branch even when its local name matches. Null
                // input lands there too, through the null-conditional.
                if (xElement?.Name == this.TagName) {

                    // The first node is cast, not tested. A leading text or comment node throws
                    // InvalidCastException, and an empty root gives null so that child.NextNode
                    // below throws. Both cases end in the catch.
                    XElement child = (XElement)xElement.FirstNode;

                    base.LoadXml(child);

                    child = (XElement)child.NextNode;

                    while (child != null) {
                        switch (child.Name.LocalName) {
                            case "Abstract":
                                // Section data sits one level down, inside the wrapper. When the
                                // wrapper's first node is not an element, the as cast gives null,
                                // and AbstractClass.LoadXml then logs an Invalid element warning
                                // in its own list.
                                this.Abstract.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Test_Object___General_Data":
                                this.Test_Object___General_Data.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Test_Object___Differential_Harmonic_Parameters":
                                this.Test_Object___Differential_Harmonic_Parameters.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Hardware_Configuration":
                                this.Hardware_Configuration.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Test_Object___Harmonic_Settings":
                                // bool.Parse accepts true or false in any letter case. Any other
                                // text throws FormatException, which ends the whole load in the
                                // catch and leaves the remaining siblings unread.
                                this.Test_Object___Harmonic_Settings = bool.Parse(child.Value);
                                break;
                            case "Linked_XRIO_References":
                                this.Linked_XRIO_References = bool.Parse(child.Value);
                                break;
                            case "Test_Settings":
                                this.Test_Settings.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Test_Results":
                                this.Test_Results.LoadXml(child.FirstNode as XElement);
                                break;
                            default:
                                // An unrecognised name is logged with the child's path, and the
                                // loop moves on, so one stray element does not stop the load.
                                this.ErrorWarnings.Add(
                                                       new ErrorWarning(
                                                                        "Unknown element",
                                                                        this.TagName,
                                                                        xElement == null ? "" : xElement.Name.LocalName,
                                                                        xElement == null ? "" : Utilities.GetPath(child, "/", false),
                                                                        ErrorWarningTypes.Warning));
                                break;

                        }

                        // Cast again: a comment or text node between elements throws here and ends
                        // the loop in the catch.
                        child = (XElement)child.NextNode;
                    }
                }
                else {
                    // A wrong root name or null input reads nothing and only adds a warning. For
                    // null, both the name and the path are empty strings.
                    this.ErrorWarnings.Add(
                                           new ErrorWarning(
                                                            "Invalid element",
                                                            this.TagName,
                                                            xElement == null ? "" : xElement.Name.LocalName,
                                                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                                            ErrorWarningTypes.Warning));
                }
            }
            catch {
                // Cast and parse failures get the same message as a wrong root, so the warning
                // alone cannot tell these cases apart.
                this.ErrorWarnings.Add(
                                       new ErrorWarning(
                                                        "Invalid element",
                                                        this.TagName,
                                                        xElement == null ? "" : xElement.Name.LocalName,
                                                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                                        ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this object's list and the lists of the six sections; the two bool flags have
        /// none. It must run before Dispose, which sets these references to null.
        /// </summary>
        public override void ClearErrors() {

            this.ErrorWarnings.Clear();


            this.Abstract.ClearErrors();

            this.Test_Object___General_Data.ClearErrors();

            this.Test_Object___Differential_Harmonic_Parameters.ClearErrors();

            this.Hardware_Configuration.ClearErrors();

            this.Test_Settings.ClearErrors();

            this.Test_Results.ClearErrors();

        }

        /// <summary>
        /// Returns a new list, so changing the result leaves ErrorWarnings as it is, though the
        /// ErrorWarning objects are shared. This object's own warnings come first, then each
        /// section's in the order below.
        /// </summary>
        public override List<ErrorWarning> GetErrors() {

            List<ErrorWarning> errorWarings = new List<ErrorWarning>(this.ErrorWarnings);


            errorWarings.AddRange(this.Abstract.GetErrors());

            errorWarings.AddRange(this.Test_Object___General_Data.GetErrors());

            errorWarings.AddRange(this.Test_Object___Differential_Harmonic_Parameters.GetErrors());

            errorWarings.AddRange(this.Hardware_Configuration.GetErrors());

            errorWarings.AddRange(this.Test_Settings.GetErrors());

            errorWarings.AddRange(this.Test_Results.GetErrors());


            return errorWarings;

        }

        /// <summary>
        /// The null-conditional calls make a second Dispose do nothing. Afterwards, GetXml,
        /// LoadXml, _checked, ClearErrors and GetErrors dereference null. An exception from one
        /// section's Dispose is swallowed, and the sections after it stay undisposed.
        /// </summary>
        public override void Dispose() {
            try {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;

                this.Abstract?.Dispose();
                this.Abstract = null;

                this.Test_Object___General_Data?.Dispose();
                this.Test_Object___General_Data = null;

                this.Test_Object___Differential_Harmonic_Parameters?.Dispose();
                this.Test_Object___Differential_Harmonic_Parameters = null;

                this.Hardware_Configuration?.Dispose();
                this.Hardware_Configuration = null;

                this.Test_Settings?.Dispose();
                this.Test_Settings = null;

                this.Test_Results?.Dispose();
                this.Test_Results = null;


            }
            catch {
            }
        }
    }
    /// <summary>
    /// Two nested sections and four bool flags, following the root's pattern except that its XML
    /// has no base element, so LoadXml reads every child by name starting from the first.
    /// </summary>
    public class AbstractClass : IDisposable{
        public AbstractClass(){

            this.ErrorWarnings = new List<ErrorWarning>();

            this.Test_State = new Test_StateClass();

            this.Date_and_Time = new Date_and_TimeClass();


        }

        /// <summary>
        /// Test_State and Date_and_Time are copied through their Clone methods, and the four flags
        /// copy by value; other must be non-null and not disposed.
        /// </summary>
        public AbstractClass(AbstractClass other) {

            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            this.Test_State = other.Test_State.Clone();

            this.Date_and_Time = other.Date_and_Time.Clone();

            this.Location = other.Location;

            this.Test_Module = other.Test_Module;

            this.Comment = other.Comment;

            this.Tested_By = other.Tested_By;

        }

        ~AbstractClass() {

        }

        public string TagName => "AbstractClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Test_StateClass Test_State { get; set; }
        public Date_and_TimeClass Date_and_Time { get; set; }
        public bool Location { get; set; }
        public bool Test_Module { get; set; }
        public bool Comment { get; set; }
        public bool Tested_By { get; set; }
        /// <summary>
        /// With only Comment true the result is true. With all four flags false, the result depends
        /// on Test_State and Date_and_Time alone.
        /// </summary>
        public bool _checked => this.Test_State._checked || this.Date_and_Time._checked || this.Location || this.Test_Module || this.Comment || this.Tested_By;
        public AbstractClass Clone() {

            return new AbstractClass(this);
        }

        /// <summary>
        /// Writes Test_State and Date_and_Time inside wrapper elements of those names, then the
        /// four flags as true or false text, all under an element named AbstractClass, which the
        /// root then wraps again in an element named Abstract.
        /// </summary>
        public XElement GetXml(bool forReport = false) {

            XElement xml = new XElement(XName.Get(this.TagName));

            xml.Add(new XElement(XName.Get("Test_State"), this.Test_State.GetXml(forReport)));

            xml.Add(new XElement(XName.Get("Date_and_Time"), this.Date_and_Time.GetXml(forReport)));

            xml.Add(new XElement(XName.Get("Location"), this.Location));

            xml.Add(new XElement(XName.Get("Test_Module"), this.Test_Module));

            xml.Add(new XElement(XName.Get("Comment"), this.Comment));

            xml.Add(new XElement(XName.Get("Tested_By"), this.Tested_By));

            return xml;
        }

        public void LoadXml(XElement xElement) {
            try {


                if (xElement?.Name == this.TagName) {

                    // There is no base element here, so the loop starts at the first child. Child
                    // order does not matter, because each child is matched by local name.
                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null) {
                        switch (child.Name.LocalName) {
                            case "Test_State":
                                this.Test_State.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Date_and_Time":
                                this.Date_and_Time.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Location":
                                this.Location = bool.Parse(child.Value);
                                break;
                            case "Test_Module":
                                this.Test_Module = bool.Parse(child.Value);
                                break;
                            case "Comment":
                                this.Comment = bool.Parse(child.Value);
                                break;
                            case "Tested_By":
                                this.Tested_By = bool.Parse(child.Value);
                                break;
                            default:
                                // Unknown names go to this section's own list, which the root's
                                // GetErrors later merges after the root's own warnings.
                                this.ErrorWarnings.Add(
                                                       new ErrorWarning(
                                                                        "Unknown element",
                                                                        this.TagName,
                                                                        xElement == null ? "" : xElement.Name.LocalName,
                                                                        xElement == null ? "" : Utilities.GetPath(child, "/", false),
                                                                        ErrorWarningTypes.Warning));
                                break;

                        }

                        child = (XElement)child.NextNode;
                    }
                }
                else {
                    this.ErrorWarnings.Add(
                                           new ErrorWarning(
                                                            "Invalid element",
                                                            this.TagName,
                                                            xElement == null ? "" : xElement.Name.LocalName,
                                                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                                            ErrorWarningTypes.Warning));
                }
            }
            catch {
                this.ErrorWarnings.Add(
                                       new ErrorWarning(
                                                        "Invalid element",
                                                        this.TagName,
                                                        xElement == null ? "" : xElement.Name.LocalName,
                                                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                                        ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Called from the root's ClearErrors; it resets this list and the lists of the two nested
        /// sections.
        /// </summary>
        public void ClearErrors() {

            this.ErrorWarnings.Clear();


            this.Test_State.ClearErrors();

            this.Date_and_Time.ClearErrors();

        }

        /// <summary>
        /// The fresh list holds this section's warnings, then Test_State's, then Date_and_Time's.
        /// </summary>
        public List<ErrorWarning> GetErrors() {

            List<ErrorWarning> errorWarings = new List<ErrorWarning>(this.ErrorWarnings);


            errorWarings.AddRange(this.Test_State.GetErrors());

            errorWarings.AddRange(this.Date_and_Time.GetErrors());


            return errorWarings;

        }

        /// <summary>
        /// Nulled references make any later use fail, and a repeat call finds nothing left to
        /// dispose.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;

                this.Test_State?.Dispose();
                this.Test_State = null;

                this.Date_and_Time?.Dispose();
                this.Date_and_Time = null;


            }
            catch {
            }
        }
    }
}
