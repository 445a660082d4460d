/*
 * Holds a tree of boolean flags grouped into five section objects, with copying, XML save and
 * load, and collected warnings. GetXml builds nested elements top-down and wraps each section's
 * own element in an element named after the property. LoadXml walks the same shape and unwraps
 * that extra level before handing the inner element to the section's LoadXml. Load problems never
 * reach the caller as exceptions; they become ErrorWarning entries, and GetErrors merges the
 * parent's and sections' lists into one. After Dispose the list and sections are null, so the
 * other members should not be called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport {
    //SS-Capacitor_Voltage_Transformer
    public class Capacitor_Voltage_TransformerClass : IDisposable {
        #region Constructors
        /// <summary>
        /// Creates an empty warnings list and a fresh instance of every section so that no child
        /// starts null. GetXml, LoadXml, _checked, ClearErrors and GetErrors all dereference these
        /// children without null checks.
        /// </summary>
        public Capacitor_Voltage_TransformerClass() {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.Secondary_Burden = new Secondary_BurdenClass();
            this.UK_Test = new UK_TestClass();
            this.Resistance_Test = new Resistance_TestClass();
            this.Excitation_Test = new Excitation_TestClass();
            this.Ratio_and_Polarity_Test = new Ratio_and_Polarity_TestClass();
        }
        /// <summary>
        /// Copy constructor behind Clone: each section is taken from its own Clone call and the
        /// warnings from Utilities.Clone. other must not be disposed, because its children are
        /// dereferenced directly and a null one throws NullReferenceException.
        /// </summary>
        public Capacitor_Voltage_TransformerClass(Capacitor_Voltage_TransformerClass other) {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Secondary_Burden = other.Secondary_Burden.Clone();
            this.UK_Test = other.UK_Test.Clone();
            this.Resistance_Test = other.Resistance_Test.Clone();
            this.Excitation_Test = other.Excitation_Test.Clone();
            this.Ratio_and_Polarity_Test = other.Ratio_and_Polarity_Test.Clone();
        }
        /// <summary>
        /// The finalizer has no body; state is released only through Dispose.
        /// </summary>
        ~Capacitor_Voltage_TransformerClass() {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Root element name that GetXml writes and LoadXml requires. It differs from the wrapper
        /// names, such as "UK_Test", that this class puts around each section's element.
        /// </summary>
        public string TagName { get { return "Capacitor_Voltage_TransformerClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Secondary_BurdenClass Secondary_Burden { get; set; }
        public UK_TestClass UK_Test { get; set; }
        public Resistance_TestClass Resistance_Test { get; set; }
        public Excitation_TestClass Excitation_Test { get; set; }
        public Ratio_and_Polarity_TestClass Ratio_and_Polarity_Test { get; set; }
        /// <summary>
        /// Aggregate flag across the five sections: the getter is true when any section reports
        /// true. For example, if only UK_Test.Wiring is set, UK_Test._checked is true and so is
        /// this.
        /// </summary>
        public bool _checked {
            get {
                return 
                    Secondary_Burden._checked
                    || UK_Test._checked
                    || Resistance_Test._checked
                    || Excitation_Test._checked
                    || Ratio_and_Polarity_Test._checked
                    ;
            }
            // The chained assignment evaluates right to left and stores the same value in every
            // section. Setting false clears them all and setting true sets them all; only code in
            // the same assembly can call it.
            internal set {
                Secondary_Burden._checked = UK_Test._checked = Resistance_Test._checked = Excitation_Test._checked = Ratio_and_Polarity_Test._checked = value;
            }
        }

        #endregion

        #region Methods
        public Capacitor_Voltage_TransformerClass Clone() {
            return new Capacitor_Voltage_TransformerClass(this);
        }
        /// <summary>
        /// Builds the root element with one wrapper per section in a fixed order, each wrapper
        /// holding that section's own root element; forReport is passed on unchanged to every
        /// section.
        /// </summary>
        public XElement GetXml(bool forReport = false) {
            XElement childElement, xElement = new XElement(XName.Get(TagName));
            // The wrapper name here must match the case label in LoadXml, which unwraps it through
            // FirstNode. Renaming only one side would make a load report Unknown element for that
            // section.
            childElement = new XElement(XName.Get("Secondary_Burden"), Secondary_Burden.GetXml(forReport));
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("UK_Test"), UK_Test.GetXml(forReport));
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Resistance_Test"), Resistance_Test.GetXml(forReport));
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Excitation_Test"), Excitation_Test.GetXml(forReport));
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Ratio_and_Polarity_Test"), Ratio_and_Polarity_Test.GetXml(forReport));
            xElement.Add(childElement);

            return xElement;
        }
        /// <summary>
        /// Reads the layout that GetXml writes and loads sections in place and in document order,
        /// so values missing from the XML keep what they held before. Nothing is thrown: a wrong
        /// root, a null argument or any exception ends in an Invalid element warning on this
        /// object's list.
        /// </summary>
        public void LoadXml(XElement xElement) {
            try {
                // The name comparison includes the namespace, so a namespaced element goes to the
                // else branch. A null argument also goes there, because null never equals the
                // name.
                if (xElement?.Name == XName.Get(TagName)) {
                    // Casting each node to XElement means a comment or text sibling throws
                    // InvalidCastException. The catch turns that into a warning and the walk
                    // stops, while sections loaded before that point keep their new values.
                    for (XElement childXElement = (XElement)xElement.FirstNode; childXElement != null; childXElement = (XElement)childXElement.NextNode) {
                        switch (childXElement.Name.LocalName) {
                            // FirstNode as XElement yields the section's root element, or null
                            // when the wrapper is empty or starts with text. The section's LoadXml
                            // then decides how to handle null.
                            case "Secondary_Burden": Secondary_Burden.LoadXml(childXElement.FirstNode as XElement); ; break;
                            case "UK_Test": UK_Test.LoadXml(childXElement.FirstNode as XElement); ; break;
                            case "Resistance_Test": Resistance_Test.LoadXml(childXElement.FirstNode as XElement); ; break;
                            case "Excitation_Test": Excitation_Test.LoadXml(childXElement.FirstNode as XElement); ; break;
                            case "Ratio_and_Polarity_Test": Ratio_and_Polarity_Test.LoadXml(childXElement.FirstNode as XElement); ; break;
                            // An unrecognised wrapper is skipped with a warning whose path points
                            // at that child rather than the root, and the loop moves on to the
                            // next sibling.
                            default: this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(childXElement, "/", false), ErrorWarningTypes.Warning)); break;
                        }
                    }
                } else {
                    // Root name mismatch: nothing is loaded, and when the argument is null the
                    // recorded name and path are empty.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            } catch {
                // Catches exceptions from the walk and from the sections' LoadXml calls. The
                // recorded path is the root's, not that of the element that failed.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this object's warnings and then each section's. This throws after Dispose,
        /// because ErrorWarnings is then null.
        /// </summary>
        public void ClearErrors() {
            this.ErrorWarnings.Clear();

            this.Secondary_Burden.ClearErrors();
            this.UK_Test.ClearErrors();
            this.Resistance_Test.ClearErrors();
            this.Excitation_Test.ClearErrors();
            this.Ratio_and_Polarity_Test.ClearErrors();
        }
        /// <summary>
        /// Returns a new list with this object's warnings first, then each section's in the same
        /// order that GetXml uses. Changing the returned list leaves the stored lists untouched.
        /// </summary>
        public List<ErrorWarning> GetErrors() {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);

            errorWarnings.AddRange(this.Secondary_Burden.GetErrors());
            errorWarnings.AddRange(this.UK_Test.GetErrors());
            errorWarnings.AddRange(this.Resistance_Test.GetErrors());
            errorWarnings.AddRange(this.Excitation_Test.GetErrors());
            errorWarnings.AddRange(this.Ratio_and_Polarity_Test.GetErrors());

            return errorWarnings;
        }

        /// <summary>
        /// Clears and nulls the warnings, then disposes and nulls each section. Any exception is
        /// swallowed, so a failure partway through leaves the later members as they were; the
        /// null-conditional calls make a second Dispose harmless.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear(); this.ErrorWarnings = null;

                Secondary_Burden?.Dispose(); Secondary_Burden = null;
                UK_Test?.Dispose(); UK_Test = null;
                Resistance_Test?.Dispose(); Resistance_Test = null;
                Excitation_Test?.Dispose(); Excitation_Test = null;
                Ratio_and_Polarity_Test?.Dispose(); Ratio_and_Polarity_Test = null;
            } catch { }
        }
        #endregion
    }
    #region UK_TestClass
    //SS-UK_Test
    public class UK_TestClass : IDisposable {
        #region Constructors
        /// <summary>
        /// Only the warnings list is allocated. The five flags start false, so _checked is false on
        /// a new instance.
        /// </summary>
        public UK_TestClass() {
            this.ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copy constructor used by Clone: the flags are value copies and the warnings come from
        /// Utilities.Clone.
        /// </summary>
        public UK_TestClass(UK_TestClass other) {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Test_Setting = other.Test_Setting;
            this.Wiring = other.Wiring;
            this.Assessment = other.Assessment;
            this.Cursor_Data = other.Cursor_Data;
            this.Signal_View = other.Signal_View;
        }
        ~UK_TestClass() {
        }
        #endregion

        #region Properties
        /// <summary>
        /// LoadXml accepts an element only if its name equals this exactly. The parent wraps this
        /// element in one named UK_Test.
        /// </summary>
        public string TagName { get { return "UK_TestClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; }
        public bool Wiring { get; set; }
        public bool Assessment { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        /// <summary>
        /// True when at least one flag is set. The internal setter writes the same value into all
        /// five flags, which is how the parent's _checked setter reaches them.
        /// </summary>
        public bool _checked {
            get {
                return this.Test_Setting || Wiring || Assessment || Cursor_Data || Signal_View;
            }
            internal set {
                Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
            }
        }

        #endregion

        #region Methods
        public UK_TestClass Clone() {
            return new UK_TestClass(this);
        }
        /// <summary>
        /// Writes each flag as a child element whose text LINQ to XML renders as lowercase true or
        /// false. LoadXml accepts these children in any order.
        /// </summary>
        public XElement GetXml(bool forReport = false) {
            XElement childElement, xElement = new XElement(XName.Get(TagName));
            childElement = new XElement(XName.Get("Test_Setting"), Test_Setting);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Wiring"), Wiring);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Assessment"), Assessment);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Cursor_Data"), Cursor_Data);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Signal_View"), Signal_View);
            xElement.Add(childElement);

            return xElement;
        }
        public void LoadXml(XElement xElement) {
            try {
                if (xElement?.Name == XName.Get(TagName)) {
                    for (XElement childXElement = (XElement)xElement.FirstNode; childXElement != null; childXElement = (XElement)childXElement.NextNode) {
                        switch (childXElement.Name.LocalName) {
                            // bool.Parse ignores case and surrounding whitespace, so the lowercase
                            // text from GetXml reads back. Any other text throws FormatException;
                            // the catch records a warning and skips the remaining siblings.
                            case "Test_Setting": Test_Setting = bool.Parse(childXElement.Value); break;
                            case "Wiring": Wiring = bool.Parse(childXElement.Value); break;
                            case "Assessment": Assessment = bool.Parse(childXElement.Value); break;
                            case "Cursor_Data": Cursor_Data = bool.Parse(childXElement.Value); break;
                            case "Signal_View": Signal_View = bool.Parse(childXElement.Value); break;
                            // An unknown name adds a warning and the walk continues. A later
                            // duplicate of a known name overwrites the earlier value.
                            default: this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(childXElement, "/", false), ErrorWarningTypes.Warning)); break;
                        }
                    }
                } else {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            } catch {
                // Reached on a non-element sibling or unparsable flag text. Flags assigned before
                // the failure keep their new values.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors() {
            this.ErrorWarnings.Clear();
        }
        /// <summary>
        /// Hands out a copy so that the parent's GetErrors can append to it without touching this
        /// list.
        /// </summary>
        public List<ErrorWarning> GetErrors() {
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        /// <summary>
        /// Afterwards ErrorWarnings is null, so ClearErrors and GetErrors throw; a repeated Dispose
        /// does nothing.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear(); this.ErrorWarnings = null;
            } catch { }
        }
        #endregion
    }
    #endregion
    #region Ratio_and_Polarity_TestClass
    //SS-Ratio_and_Polarity_Test
    public class Ratio_and_Polarity_TestClass : IDisposable {
        #region Constructors
        /// <summary>
        /// Same layout and behaviour as UK_TestClass, apart from the TagName; the parent wraps its
        /// element in one named Ratio_and_Polarity_Test.
        /// </summary>
        public Ratio_and_Polarity_TestClass() {
            this.ErrorWarnings = new List<ErrorWarning>();
        }
        public Ratio_and_Polarity_TestClass(Ratio_and_Polarity_TestClass other) {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Test_Setting = other.Test_Setting;
            this.Wiring = other.Wiring;
            this.Assessment = other.Assessment;
            this.Cursor_Data = other.Cursor_Data;
            this.Signal_View = other.Signal_View;
        }
        ~Ratio_and_Polarity_TestClass() {
        }
        #endregion

        #region Properties
        /// <summary>
        /// LoadXml rejects the element unless its name equals this string exactly.
        /// </summary>
        public string TagName { get { return "Ratio_and_Polarity_TestClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; }
        public bool Wiring { get; set; }
        public bool Assessment { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        /// <summary>
        /// The getter is true if any of the five flags is true. The internal setter assigns one
        /// value to all of them.
        /// </summary>
        public bool _checked {
            get {
                return this.Test_Setting || Wiring || Assessment || Cursor_Data || Signal_View;
            }
            internal set {
                Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
            }
        }

        #endregion

        #region Methods
        public Ratio_and_Polarity_TestClass Clone() {
            return new Ratio_and_Polarity_TestClass(this);
        }
        public XElement GetXml(bool forReport = false) {
            XElement childElement, xElement = new XElement(XName.Get(TagName));
            childElement = new XElement(XName.Get("Test_Setting"), Test_Setting);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Wiring"), Wiring);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Assessment"), Assessment);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Cursor_Data"), Cursor_Data);
            xElement.Add(childElement);
            childElement = new XElement(XName.Get("Signal_View"), Signal_View);
            xElement.Add(childElement);

            return xElement;
        }
        public void LoadXml(XElement xElement) {
            try {
                if (xElement?.Name == XName.Get(TagName)) {
                    for (XElement childXElement = (XElement)xElement.FirstNode; childXElement != null; childXElement = (XElement)childXElement.NextNode) {
                        switch (childXElement.Name.LocalName) {
                            // The text must parse as a boolean, ignoring case; anything else
                            // throws, and the catch records a warning and stops the walk.
                            case "Test_Setting": Test_Setting = bool.Parse(childXElement.Value); break;
                            case "Wiring": Wiring = bool.Parse(childXElement.Value); break;
                            case "Assessment": Assessment = bool.Parse(childXElement.Value); break;
                            case "Cursor_Data": Cursor_Data = bool.Parse(childXElement.Value); break;
                            case "Signal_View": Signal_View = bool.Parse(childXElement.Value); break;
                            default: this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(childXElement, "/", false), ErrorWarningTypes.Warning)); break;
                        }
                    }
                } else {
                    // A wrong root name or a null argument loads nothing and only adds a warning.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            } catch {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors() {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors() {
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        /// <summary>
        /// Nulls the warnings list, after which ClearErrors and GetErrors throw
        /// NullReferenceException.
        /// </summary>
        public void Dispose() {
            try {
                this.ErrorWarnings?.Clear(); this.ErrorWarnings = null;
            } catch { }
        }
        #endregion
    }
    #endregion
}
