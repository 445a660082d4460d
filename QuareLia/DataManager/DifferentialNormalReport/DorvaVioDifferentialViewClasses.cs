/*
 * Holds on/off display selections for four report views and moves them to and from XML.
 * Search_TestClass owns one Search_ShotsClass, while Search_ShotsClass, Stability_TestClass and
 * Final_ShotsClass hold only bool flags. Each class writes an element named by its TagName with
 * one child per member, and LoadXml matches child elements by local name and logs problems to
 * ErrorWarnings instead of letting exceptions escape. GetErrors and ClearErrors reach into the
 * nested Search_ShotsClass, and _checked tells whether any flag below is set. Dispose sets
 * references to null, so it must be the last call on an instance.
 */
namespace QuareLia.DataManager.DifferentialNormalReport {
    using System;
    using System.Collections.Generic;

    using System.Xml.Linq;

    using QuareLia;

    /// <summary>
    /// Selections for the search test view: four flags of its own plus the nested
    /// Search_ShotsClass, which is written inside a wrapper element and read back through it.
    /// </summary>
    public class Search_TestClass : IDisposable{
        /// <summary>
        /// Search_Shots is created here because _checked, GetXml, LoadXml, ClearErrors and
        /// GetErrors use it with no null check; the four flags start false.
        /// </summary>
        public Search_TestClass(){

            this.ErrorWarnings = new List<ErrorWarning>();

            this.Search_Shots = new Search_ShotsClass();


        }

        /// <summary>
        /// The copy gets its own Search_ShotsClass instance, so changing its Details or Signal_view
        /// later does not affect the original. The four flags copy by value, and other must be
        /// non-null and not disposed.
        /// </summary>
        public Search_TestClass(Search_TestClass other) {

            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            this.Short_Table = other.Short_Table;

            this.Search_Lines = other.Search_Lines;

            this.Search_Shots = other.Search_Shots.Clone();

            this.Nominal_and_Act_Values = other.Nominal_and_Act_Values;

            this.Characteristic_Plane = other.Characteristic_Plane;

        }

        ~Search_TestClass() {

        }

        public string TagName => "Search_TestClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public bool Search_Lines { get; set; }
        public Search_ShotsClass Search_Shots { get; set; }
        public bool Nominal_and_Act_Values { get; set; }
        public bool Characteristic_Plane { get; set; }
        /// <summary>
        /// For example, with all four own flags false and only Search_Shots.Signal_view true, the
        /// result is true, because the nested section's _checked is part of the OR.
        /// </summary>
        public bool _checked => this.Short_Table || this.Search_Lines || this.Search_Shots._checked || this.Nominal_and_Act_Values || this.Characteristic_Plane;

        public Search_TestClass Clone() {

            return new Search_TestClass(this);
        }

        /// <summary>
        /// For a new instance this gives an element named Search_TestClass. Its children
        /// Short_Table, Search_Lines, Nominal_and_Act_Values and Characteristic_Plane hold the text
        /// false, and Search_Shots holds a complete Search_ShotsClass element.
        /// </summary>
        public XElement GetXml(bool forReport = false) {

            XElement xml = new XElement(XName.Get(this.TagName));

            xml.Add(new XElement(XName.Get("Short_Table"), this.Short_Table));

            xml.Add(new XElement(XName.Get("Search_Lines"), this.Search_Lines));

            xml.Add(new XElement(XName.Get("Search_Shots"), this.Search_Shots.GetXml(forReport)));

            xml.Add(new XElement(XName.Get("Nominal_and_Act_Values"), this.Nominal_and_Act_Values));

            xml.Add(new XElement(XName.Get("Characteristic_Plane"), this.Characteristic_Plane));

            return xml;
        }

        /// <summary>
        /// Reads an element shaped like GetXml's output back into this instance. Flags missing from
        /// the input keep their current values rather than reverting to false, so loading into a
        /// reused instance can carry old selections forward.
        /// </summary>
        public void LoadXml(XElement xElement) {
            try {


                // The root test compares the full XName, namespace included, while the switch
                // below uses only LocalName. A namespaced Search_TestClass root is therefore
                // rejected, but namespaced children are accepted.
                if (xElement?.Name == this.TagName) {

                    // The first node is cast rather than tested with as, so a leading text or
                    // comment node throws into the catch. A root with no children gives null, and
                    // the loop is skipped without any warning.
                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null) {
                        switch (child.Name.LocalName) {
                            case "Short_Table":
                                // true, True or TRUE sets the flag. Text such as 1 or yes throws
                                // FormatException, which stops the loop, so flags after this one
                                // in document order keep their old values.
                                this.Short_Table = bool.Parse(child.Value);
                                break;
                            case "Search_Lines":
                                this.Search_Lines = bool.Parse(child.Value);
                                break;
                            case "Search_Shots":
                                // Search_Shots is read from the wrapper's first node. If that node
                                // is not an element, the as cast gives null, and
                                // Search_ShotsClass.LoadXml logs Invalid element in its own list
                                // and leaves its flags unchanged.
                                this.Search_Shots.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Nominal_and_Act_Values":
                                this.Nominal_and_Act_Values = bool.Parse(child.Value);
                                break;
                            case "Characteristic_Plane":
                                this.Characteristic_Plane = bool.Parse(child.Value);
                                break;
                            default:
                                // The warning names this class and the root's local name, and it
                                // carries the path of the offending child. Reading then continues
                                // with the next sibling.
                                this.ErrorWarnings.Add(
                                                       new ErrorWarning(
                                                                        "Unknown element",
                                                                        this.TagName,
                                                                        xElement == null ? "" : xElement.Name.LocalName,
                                                                        xElement == null ? "" : Utilities.GetPath(child, "/", false),
                                                                        ErrorWarningTypes.Warning));
                                break;

                        }

                        // A comment or text node between children makes this cast throw, which
                        // ends the load in the catch with the remaining children unread.
                        child = (XElement)child.NextNode;
                    }
                }
                else {
                    // Reached for null input or a root with another name. For null input, both the
                    // name and the path in the warning are empty strings.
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
                // A failed cast, a failed parse or a nested exception is reported with the same
                // Invalid element text as a wrong root.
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
        /// Clears this list and the nested section's list. A call after Dispose throws, since
        /// ErrorWarnings is then null.
        /// </summary>
        public void ClearErrors() {

            this.ErrorWarnings.Clear();

            this.Search_Shots.ClearErrors();



        }

        /// <summary>
        /// The new list holds this class's warnings followed by those of Search_Shots. Callers can
        /// add to or remove from it without touching ErrorWarnings.
        /// </summary>
        public List<ErrorWarning> GetErrors() {

            List<ErrorWarning> errorWarings = new List<ErrorWarning>(this.ErrorWarnings);

            errorWarings.AddRange(this.Search_Shots.GetErrors());


            return errorWarings;

        }

        /// <summary>
        /// Disposes the nested section before dropping it. The empty catch swallows any exception
        /// raised inside, and a second call finds null references and does nothing.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;

                this.Search_Shots?.Dispose();
                this.Search_Shots = null;


            }
            catch {
            }
        }
    }
    /// <summary>
    /// Leaf section with three flags and no nested objects, so ClearErrors and GetErrors touch only
    /// its own list.
    /// </summary>
    public class Search_ShotsClass : IDisposable{
        public Search_ShotsClass(){

            this.ErrorWarnings = new List<ErrorWarning>();


        }

        /// <summary>
        /// Copies the three flags by value and the warning list through Utilities.Clone; there is
        /// no other state to copy.
        /// </summary>
        public Search_ShotsClass(Search_ShotsClass other) {

            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            this.Details = other.Details;

            this.Vector_view = other.Vector_view;

            this.Signal_view = other.Signal_view;

        }

        ~Search_ShotsClass() {

        }

        public string TagName => "Search_ShotsClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Details { get; set; }
        public bool Vector_view { get; set; }
        public bool Signal_view { get; set; }
        /// <summary>
        /// For example, Details false, Vector_view true and Signal_view false give true, and all
        /// three false give false.
        /// </summary>
        public bool _checked => this.Details || this.Vector_view || this.Signal_view;

        public Search_ShotsClass Clone() {

            return new Search_ShotsClass(this);
        }

        /// <summary>
        /// Writes three flag children as true or false text under an element named
        /// Search_ShotsClass, which Search_TestClass places inside its Search_Shots wrapper.
        /// </summary>
        public XElement GetXml(bool forReport = false) {

            XElement xml = new XElement(XName.Get(this.TagName));

            xml.Add(new XElement(XName.Get("Details"), this.Details));

            xml.Add(new XElement(XName.Get("Vector_view"), this.Vector_view));

            xml.Add(new XElement(XName.Get("Signal_view"), this.Signal_view));

            return xml;
        }

        /// <summary>
        /// A repeated child is applied again. With two Details elements reading true and then
        /// false, the flag ends false.
        /// </summary>
        public void LoadXml(XElement xElement) {
            try {


                if (xElement?.Name == this.TagName) {

                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null) {
                        switch (child.Name.LocalName) {
                            case "Details":
                                this.Details = bool.Parse(child.Value);
                                break;
                            case "Vector_view":
                                this.Vector_view = bool.Parse(child.Value);
                                break;
                            case "Signal_view":
                                this.Signal_view = bool.Parse(child.Value);
                                break;
                            default:
                                // Warnings from here reach a caller through
                                // Search_TestClass.GetErrors, which appends this list after its
                                // own.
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
                    // Also the path taken when Search_TestClass passes null because its wrapper
                    // held no element.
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
                // For example, if Details comes first and reads on, it throws before Vector_view
                // and Signal_view are reached, so those two keep their old values.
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
        /// Only this list exists to clear; the flags are left as they are.
        /// </summary>
        public void ClearErrors() {

            this.ErrorWarnings.Clear();


        }

        /// <summary>
        /// Returns a copy of this list alone, since the class has no nested sections.
        /// </summary>
        public List<ErrorWarning> GetErrors() {

            List<ErrorWarning> errorWarings = new List<ErrorWarning>(this.ErrorWarnings);


            return errorWarings;

        }

        /// <summary>
        /// After this, ClearErrors and GetErrors dereference null, while the flags stay readable.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;


            }
            catch {
            }
        }
    }
    /// <summary>
    /// Selections for the stability test view: five independent flags and no nested sections. Its
    /// Short_Table and Signal_view element names match those in Search_TestClass and
    /// Search_ShotsClass, but each class accepts only its own root name.
    /// </summary>
    public class Stability_TestClass : IDisposable{
        public Stability_TestClass(){

            this.ErrorWarnings = new List<ErrorWarning>();


        }

        /// <summary>
        /// All five flags copy by value; only the warning list goes through Utilities.Clone.
        /// </summary>
        public Stability_TestClass(Stability_TestClass other) {

            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            this.Short_Table = other.Short_Table;

            this.Table = other.Table;

            this.Signal_view = other.Signal_view;

            this.Stability_Graph = other.Stability_Graph;

            this.Network = other.Network;

        }

        ~Stability_TestClass() {

        }

        public string TagName => "Stability_TestClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public bool Table { get; set; }
        public bool Signal_view { get; set; }
        public bool Stability_Graph { get; set; }
        public bool Network { get; set; }
        /// <summary>
        /// A plain OR of the five flags; for example, only Network true gives true.
        /// </summary>
        public bool _checked => this.Short_Table || this.Table || this.Signal_view || this.Stability_Graph || this.Network;

        public Stability_TestClass Clone() {

            return new Stability_TestClass(this);
        }

        /// <summary>
        /// Children are written in the order Short_Table, Table, Signal_view, Stability_Graph,
        /// Network, but LoadXml accepts them in any order.
        /// </summary>
        public XElement GetXml(bool forReport = false) {

            XElement xml = new XElement(XName.Get(this.TagName));

            xml.Add(new XElement(XName.Get("Short_Table"), this.Short_Table));

            xml.Add(new XElement(XName.Get("Table"), this.Table));

            xml.Add(new XElement(XName.Get("Signal_view"), this.Signal_view));

            xml.Add(new XElement(XName.Get("Stability_Graph"), this.Stability_Graph));

            xml.Add(new XElement(XName.Get("Network"), this.Network));

            return xml;
        }

        /// <summary>
        /// Follows the same reading rules as the other classes. A missing element leaves the
        /// current value, and a bad value ends the load with a warning.
        /// </summary>
        public void LoadXml(XElement xElement) {
            try {


                if (xElement?.Name == this.TagName) {

                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null) {
                        switch (child.Name.LocalName) {
                            case "Short_Table":
                                this.Short_Table = bool.Parse(child.Value);
                                break;
                            // Matching on the local name is exact and case-sensitive, so an
                            // element named table is logged as unknown instead of setting Table.
                            case "Table":
                                this.Table = bool.Parse(child.Value);
                                break;
                            case "Signal_view":
                                this.Signal_view = bool.Parse(child.Value);
                                break;
                            case "Stability_Graph":
                                this.Stability_Graph = bool.Parse(child.Value);
                                break;
                            case "Network":
                                this.Network = bool.Parse(child.Value);
                                break;
                            default:
                                // The loop keeps going after this warning, so valid flags later in
                                // the element are still read.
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
                // An exception here leaves the flags that were read before it in place, so the
                // object can be partly loaded.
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
        /// Clears only this list; the five flags keep their values.
        /// </summary>
        public void ClearErrors() {

            this.ErrorWarnings.Clear();


        }

        /// <summary>
        /// Returns a copy of this list alone, since there are no nested sections to merge.
        /// </summary>
        public List<ErrorWarning> GetErrors() {

            List<ErrorWarning> errorWarings = new List<ErrorWarning>(this.ErrorWarnings);


            return errorWarings;

        }

        /// <summary>
        /// Clears and drops the list inside a try whose empty catch swallows any exception raised
        /// there.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;


            }
            catch {
            }
        }
    }
    /// <summary>
    /// Selections for the final shots view: two flags. Its signal flag element is spelled
    /// Signal_View with a capital V, unlike the Signal_view written by Search_ShotsClass and
    /// Stability_TestClass.
    /// </summary>
    public class Final_ShotsClass : IDisposable{
        public Final_ShotsClass(){

            this.ErrorWarnings = new List<ErrorWarning>();


        }

        /// <summary>
        /// Both flags copy by value, and the warning list goes through Utilities.Clone.
        /// </summary>
        public Final_ShotsClass(Final_ShotsClass other) {

            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            this.Cursor_Data = other.Cursor_Data;

            this.Signal_View = other.Signal_View;

        }

        ~Final_ShotsClass() {

        }

        public string TagName => "Final_ShotsClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        /// <summary>
        /// For example, Cursor_Data false and Signal_View true give true.
        /// </summary>
        public bool _checked => this.Cursor_Data || this.Signal_View;

        public Final_ShotsClass Clone() {

            return new Final_ShotsClass(this);
        }

        /// <summary>
        /// Writes an element named Final_ShotsClass with Cursor_Data and Signal_View children
        /// holding true or false text.
        /// </summary>
        public XElement GetXml(bool forReport = false) {

            XElement xml = new XElement(XName.Get(this.TagName));

            xml.Add(new XElement(XName.Get("Cursor_Data"), this.Cursor_Data));

            xml.Add(new XElement(XName.Get("Signal_View"), this.Signal_View));

            return xml;
        }

        public void LoadXml(XElement xElement) {
            try {


                if (xElement?.Name == this.TagName) {

                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null) {
                        switch (child.Name.LocalName) {
                            case "Cursor_Data":
                                this.Cursor_Data = bool.Parse(child.Value);
                                break;
                            // Because the switch is case-sensitive, a child named Signal_view, as
                            // the other classes write it, is not matched here and is logged as
                            // unknown.
                            case "Signal_View":
                                this.Signal_View = bool.Parse(child.Value);
                                break;
                            default:
                                // Logged with the offending child's path, after which the next
                                // sibling is read.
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
                    // A null input or another root name adds this warning and leaves both flags
                    // unchanged.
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
                // For example, Cursor_Data text that is not true or false throws before
                // Signal_View is read, leaving it unchanged.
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
        /// Only the warning list is reset.
        /// </summary>
        public void ClearErrors() {

            this.ErrorWarnings.Clear();


        }

        /// <summary>
        /// A snapshot of this list that callers can change freely.
        /// </summary>
        public List<ErrorWarning> GetErrors() {

            List<ErrorWarning> errorWarings = new List<ErrorWarning>(this.ErrorWarnings);


            return errorWarings;

        }

        /// <summary>
        /// A second call is harmless because of the null-conditional Clear, but ClearErrors and
        /// GetErrors fail afterwards.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;


            }
            catch {
            }
        }
    }
}
