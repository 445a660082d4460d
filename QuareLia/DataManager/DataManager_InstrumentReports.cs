/*
 * Builds instrument test reports that hold several result lists, save them to XML and load them
 * back, and collect warnings along the way. An abstract base holds the test-object list, the test
 * template type and the warning list, and writes the first two into its own element. Each concrete
 * report puts that element first, then adds one wrapper element per result list in a fixed order.
 * Loading walks the report element's children in any order: the base element goes back to the base
 * loader and each wrapper's first child goes to the matching list. A bad or unknown name becomes a
 * warning rather than an exception. Gathering, clearing and disposing start at the report, pass to
 * each list and finish with the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Holds the state every report shares: TestObjects, TestTemplateType and ErrorWarnings.
    /// ErrorWarnings collects the warnings raised both by this level's loader and by the derived
    /// loaders. Derived reports expose their result lists through the indexer and Count, where
    /// indexes 0 to Count-1 each return one list.
    /// </summary>
    public abstract class Base_InstrumentReports : Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider, IDisposable
    // ---------------------------------------------------------------
    {
        /// <summary>
        /// All three properties start non-null, so GetXml and LoadXml use TestObjects and
        /// ErrorWarnings without checks; the derived constructor bodies create their own lists
        /// after this runs.
        /// </summary>
        public Base_InstrumentReports(TestTemplateTypes testTemplateType) // constructor
        // -------------------------------------------------------------
        {
            this.TestObjects = new TestObjectReportList();
            this.ErrorWarnings = new List<ErrorWarning>();
            this.TestTemplateType = testTemplateType;
        }
        /// <summary>
        /// Copies the test-object list through its Clone and the warnings through Utilities.Clone.
        /// It leaves the derived result lists unset, so each derived copy constructor must create
        /// them itself.
        /// </summary>
        public Base_InstrumentReports(Base_InstrumentReports other) // copy constructor
        // ------------------------------------------------------------------------
        {
            this.TestObjects = (TestObjectReportList)other.TestObjects.Clone();
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.TestTemplateType = other.TestTemplateType;
        }
        public TestObjectReportList TestObjects { get; set; }
        public TestTemplateTypes TestTemplateType { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Gives positional access to a derived report's result lists; both derived classes return
        /// null rather than throw for an index outside 0 to Count-1.
        /// </summary>
        public abstract object this[int index] { get; }
        public abstract int Count { get; }
        // ---------------------------------------------------------------------------
        public XElement GetXml(bool forReport = false) // return the XML representation as an XElement
        // -------------------------------------------
        {
            // Writes only TestObjects and TestTemplateType, so warnings do not survive a save and
            // load. The enum content is written as its name, which LoadXml reads back with
            // Enum.Parse.
            XElement xElement = new XElement(XName.Get("Base_InstrumentReports"));
            // The list's own element sits inside a TestObjectList wrapper, and LoadXml unwraps it
            // by taking the wrapper's first child.
            xElement.Add(new XElement(XName.Get("TestObjectList"), this.TestObjects.GetXml(false)));
            xElement.Add(new XElement(XName.Get("TestTemplateType"), this.TestTemplateType));
            return xElement;
        }

        public void LoadXml(XElement xElement)
        // ---------------------------------------------------------
        {
            string elementName = "Base_InstrumentReports";
            try
            {
                // A string converts to an XName with no namespace, so a namespaced
                // Base_InstrumentReports element takes the else branch and only adds a warning. A
                // null xElement throws here and ends in the catch, which records a warning with
                // empty name and path.
                if (xElement.Name == elementName)
                {
                    // Each child node is cast to XElement, so a comment or text node among the
                    // children throws InvalidCastException. The catch then records one warning,
                    // and the children already read stay loaded.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            // Reads a flat list of TestObject elements instead of the wrapped
                            // list. The list is emptied, then each element's text becomes a new
                            // entry stamped with the current time and priority 0. For example,
                            // three TestObject children give three entries with equal priority and
                            // almost equal times.
                            case "TestObjects":
                                List<XElement> elements = element.Elements("TestObject").ToList();
                                TestObjects.Clear();
                                for (int i = 0; i < elements.Count; ++i)
                                    TestObjects.Add(new TestObjectReportElement() { Value = elements[i].Value, InsertDateTime = DateTime.Now, Priority = 0 });
                                break;
                            // Matches what GetXml writes; the wrapper's first child goes to the
                            // list's own loader.
                            case "TestObjectList":
                                TestObjects.LoadXml(element.FirstNode as XElement);
                                break;
                            case "TestTemplateType":
                                // The name CableTest is read as ResistanceTest, so a file holding
                                // that name still loads.
                                if (element.Value == "CableTest")
                                {
                                    TestTemplateType = TestTemplateTypes.ResistanceTest;
                                }
                                else
                                {
                                    // Enum.Parse throws for a name not in TestTemplateTypes. The
                                    // catch turns that into a warning, and later siblings are then
                                    // not read.
                                    TestTemplateType = (TestTemplateTypes)Enum.Parse(typeof(TestTemplateTypes), element.Value);
                                }
                                break;
                            default:
                                // An unknown child is recorded with its path, and loading goes on
                                // with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName,
                                    element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName,
                        xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception while reading becomes one generic warning, and the exception
                // itself is not kept.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName,
                    xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// ClearErrors and Dispose both only empty ErrorWarnings; the null-conditional call does
        /// nothing if the property was set to null.
        /// </summary>
        public void ClearErrors() { ErrorWarnings?.Clear(); }
        public void Dispose() { ErrorWarnings?.Clear(); }
        /// <summary>
        /// Returns a new list holding the same warning objects, so a caller can add or remove
        /// entries without changing ErrorWarnings; the List constructor throws if ErrorWarnings is
        /// null.
        /// </summary>
        public List<ErrorWarning> GetErrors() { return new List<ErrorWarning>(ErrorWarnings); }
    }
    #region Breaker

    /// <summary>
    /// Report with four result lists, exposed by the indexer in the order TimingTest,
    /// ContactResistance, MinimumVoltage, Megger. Its GetXml, LoadXml, ClearErrors and GetErrors
    /// hide the non-virtual base methods, so they run only through a CBTestReport reference.
    /// </summary>
    public class CBTestReport : Base_InstrumentReports
    // ---------------------------------------------------------------
    {
        /// <summary>
        /// Creates all four lists empty; GetXml, ClearErrors and GetErrors dereference them without
        /// checks.
        /// </summary>
        public CBTestReport(TestTemplateTypes testTemplateType) // constructor
        // -------------------------------------------------------
            : base(testTemplateType)
        {
            TimingTest = new CBTimingReportList();
            ContactResistance = new InstrumentReportList();
            MinimumVoltage = new InstrumentReportList();
            Megger = new InstrumentReportList();
        }
        public CBTestReport(CBTestReport other) // copy constructor
        // ------------------------------------------------------
            : base(other) // calls base copy constructor
        {
            // The base copy constructor leaves every list property null, so each null test creates
            // an empty list. DisposeClear then runs on that empty list, and AddRange fills it from
            // a list copy-constructed from other's. The AddRange sits outside the if and relies on
            // the list having just been made.
            if (TimingTest == null) { TimingTest = new CBTimingReportList(); }
            if (TimingTest != null) Utilities.DisposeClear(TimingTest); TimingTest.AddRange(new CBTimingReportList(other.TimingTest));
            if (ContactResistance == null) { ContactResistance = new InstrumentReportList(); }
            if (ContactResistance != null) Utilities.DisposeClear(ContactResistance); ContactResistance.AddRange(new InstrumentReportList(other.ContactResistance));
            if (MinimumVoltage == null) { MinimumVoltage = new InstrumentReportList(); }
            if (MinimumVoltage != null) Utilities.DisposeClear(MinimumVoltage); MinimumVoltage.AddRange(new InstrumentReportList(other.MinimumVoltage));
            if (Megger == null) { Megger = new InstrumentReportList(); }
            if (Megger != null) Utilities.DisposeClear(Megger); Megger.AddRange(new InstrumentReportList(other.Megger));
        }

        public CBTimingReportList TimingTest { get; set; }
        public InstrumentReportList ContactResistance { get; set; }
        public InstrumentReportList MinimumVoltage { get; set; }
        public InstrumentReportList Megger { get; set; }
        /// <summary>
        /// Index order matches the element order in GetXml. Indexes other than 0 to 3 return null,
        /// and Count must stay 4 while there are four cases.
        /// </summary>
        public override object this[int index] { get { switch (index) { case 0: return TimingTest; case 1: return ContactResistance; case 2: return MinimumVoltage; case 3: return Megger; default: return null; } } }
        public override int Count { get { return 4; } }
        /// <summary>
        /// Goes through the copy constructor, so the result gets new list objects of its own,
        /// filled from this report's entries.
        /// </summary>
        public CBTestReport Clone() { return new CBTestReport(this); } // return a copy of the object

        public XElement GetXml(bool forReport = false) // return the XML representation as an XElement
        // -------------------------------------------
        {
            // The root holds the base element first, then one wrapper per list, each holding the
            // list's XML as its child. LoadXml finds the wrappers by name, so their order in a
            // file does not matter.
            XElement xElement = new XElement(XName.Get("CBTestReport"));
            xElement.Add(base.GetXml(false));
            xElement.Add(new XElement(XName.Get("TimingTest"), TimingTest.GetXml(false)));
            xElement.Add(new XElement(XName.Get("ContactResistance"), this.ContactResistance.GetXml(false)));
            xElement.Add(new XElement(XName.Get("MinimumVoltage"), this.MinimumVoltage.GetXml(false)));
            xElement.Add(new XElement(XName.Get("Megger"), this.Megger.GetXml(false)));
            return xElement;
        }
        public void LoadXml(XElement xElement) // overwrites properties using the XElement
        // ------------------------------------------------------------------------------
        {
            string elementName = "CBTestReport";
            try
            {
                // Same name and null handling as the base loader. Warnings from the base section
                // land in the same ErrorWarnings list, because it is inherited.
                if (xElement.Name == elementName)
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Base_InstrumentReports":
                                base.LoadXml(element);
                                break;
                            case "TimingTest":
                                // FirstNode as XElement yields null when the wrapper is empty or
                                // starts with a text node, and that null is passed to the list's
                                // loader.
                                TimingTest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "ContactResistance":
                                ContactResistance.LoadXml(element.FirstNode as XElement);
                                break;
                            case "MinimumVoltage":
                                MinimumVoltage.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Megger":
                                Megger.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
                                // Unknown children are recorded as warnings, and loading continues
                                // with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears each list's warnings and then the base list. It dereferences all four lists, so
        /// it throws once Dispose has set them to null.
        /// </summary>
        public void ClearErrors() { TimingTest.ClearErrors(); ContactResistance.ClearErrors(); MinimumVoltage.ClearErrors(); Megger.ClearErrors(); base.ClearErrors(); }

        /// <summary>
        /// Empties each list through Utilities.DisposeClear, drops it, then clears the base
        /// warnings. The null checks make a second call skip the lists. IDisposable is not listed
        /// again on this class, so disposing through that interface runs only the base Dispose and
        /// leaves the lists in place.
        /// </summary>
        public new void Dispose() { if (TimingTest != null) Utilities.DisposeClear(TimingTest); TimingTest = null; if (ContactResistance != null) Utilities.DisposeClear(ContactResistance); ContactResistance = null; if (MinimumVoltage != null) Utilities.DisposeClear(MinimumVoltage); MinimumVoltage = null; if (Megger != null) Utilities.DisposeClear(Megger); Megger = null; base.Dispose(); }

        public List<ErrorWarning> GetErrors() // return a list of known errors and warnings
        {
            // Starts from the base copy so this level's warnings come first, then appends each
            // list's warnings in indexer order. Like ClearErrors, it needs every list non-null.
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());
            errors.AddRange(this.TimingTest.GetErrors());
            errors.AddRange(this.ContactResistance.GetErrors());
            errors.AddRange(this.MinimumVoltage.GetErrors());
            errors.AddRange(this.Megger.GetErrors());
            return errors;
        }
    }
    #endregion
    #region CTTest
    /// <summary>
    /// Report with eight result lists in the indexer order ExcitationTest, resistance with voltage
    /// and with current, ratio and polarity with current and with voltage, secondary burden with
    /// voltage and with current, and Megger. Listing System.IDisposable again makes the interface
    /// map to this class's Dispose, so disposing through IDisposable also clears the eight lists.
    /// </summary>
    public class CTTestReport : Base_InstrumentReports, System.IDisposable
    // ---------------------------------------------------------------
    {
        public CTTestReport(TestTemplateTypes testTemplateType) // constructor
        // -------------------------------------------------------
            : base(testTemplateType)
        {
            // Creates all eight lists empty; the other members dereference them without checks.
            ExcitationTest = new ExitationReportList();
            Resistance_WithVoltage = new InstrumentReportList();
            Resistance_WithCurrent = new InstrumentReportList();
            RatioAndPolarity_WithCurrent = new InstrumentReportList();
            RatioAndPolarity_WithVoltage = new InstrumentReportList();
            SecondaryBurden_WithVoltage = new InstrumentReportList();
            SecondaryBurden_WithCurrent = new InstrumentReportList();
            Megger = new InstrumentReportList();
        }
        public CTTestReport(CTTestReport other) // copy constructor
        // ------------------------------------------------------
            : base(other) // calls base copy constructor
        {
            // As in CBTestReport, the base copy constructor leaves these properties null. Each
            // pair of lines creates an empty list, runs DisposeClear on it, then fills it with
            // AddRange from a copy of other's list.
            if (this.ExcitationTest == null) { ExcitationTest = new ExitationReportList(); }
            if (ExcitationTest != null) Utilities.DisposeClear(ExcitationTest); ExcitationTest.AddRange(new ExitationReportList(other.ExcitationTest));
            if (Resistance_WithVoltage == null) { Resistance_WithVoltage = new InstrumentReportList(); }
            if (Resistance_WithVoltage != null) Utilities.DisposeClear(Resistance_WithVoltage); Resistance_WithVoltage.AddRange(new InstrumentReportList(other.Resistance_WithVoltage));
            if (Resistance_WithCurrent == null) { Resistance_WithCurrent = new InstrumentReportList(); }
            if (Resistance_WithCurrent != null) Utilities.DisposeClear(Resistance_WithCurrent); Resistance_WithCurrent.AddRange(new InstrumentReportList(other.Resistance_WithCurrent));
            if (this.RatioAndPolarity_WithCurrent == null) { RatioAndPolarity_WithCurrent = new InstrumentReportList(); }
            if (RatioAndPolarity_WithCurrent != null) Utilities.DisposeClear(RatioAndPolarity_WithCurrent); RatioAndPolarity_WithCurrent.AddRange(new InstrumentReportList(other.RatioAndPolarity_WithCurrent));
            if (this.RatioAndPolarity_WithVoltage == null) { RatioAndPolarity_WithVoltage = new InstrumentReportList(); }
            if (RatioAndPolarity_WithVoltage != null) Utilities.DisposeClear(RatioAndPolarity_WithVoltage); RatioAndPolarity_WithVoltage.AddRange(new InstrumentReportList(other.RatioAndPolarity_WithVoltage));
            if (this.SecondaryBurden_WithVoltage == null) { SecondaryBurden_WithVoltage = new InstrumentReportList(); }
            if (SecondaryBurden_WithVoltage != null) Utilities.DisposeClear(SecondaryBurden_WithVoltage); SecondaryBurden_WithVoltage.AddRange(new InstrumentReportList(other.SecondaryBurden_WithVoltage));
            if (this.SecondaryBurden_WithCurrent == null) { SecondaryBurden_WithCurrent = new InstrumentReportList(); }
            if (SecondaryBurden_WithCurrent != null) Utilities.DisposeClear(SecondaryBurden_WithCurrent); SecondaryBurden_WithCurrent.AddRange(new InstrumentReportList(other.SecondaryBurden_WithCurrent));
            if (Megger == null) { Megger = new InstrumentReportList(); }
            if (Megger != null) Utilities.DisposeClear(Megger); Megger.AddRange(new InstrumentReportList(other.Megger));
        }
        public ExitationReportList ExcitationTest { get; set; }
        public InstrumentReportList Resistance_WithVoltage { get; set; }
        public InstrumentReportList Resistance_WithCurrent { get; set; }
        public InstrumentReportList RatioAndPolarity_WithCurrent { get; set; }
        public InstrumentReportList RatioAndPolarity_WithVoltage { get; set; }
        public InstrumentReportList SecondaryBurden_WithVoltage { get; set; }
        public InstrumentReportList SecondaryBurden_WithCurrent { get; set; }
        public InstrumentReportList Megger { get; set; }
        /// <summary>
        /// Index order matches GetXml. Indexes outside 0 to 7 return null, and Count stays 8 to
        /// match the eight cases.
        /// </summary>
        public override object this[int index] { get { switch (index) { case 0: return ExcitationTest; case 1: return Resistance_WithVoltage; case 2: return Resistance_WithCurrent; case 3: return RatioAndPolarity_WithCurrent; case 4: return RatioAndPolarity_WithVoltage; case 5: return SecondaryBurden_WithVoltage; case 6: return SecondaryBurden_WithCurrent; case 7: return Megger; default: return null; } } }
        public override int Count { get { return 8; } }
        public CTTestReport Clone() { return new CTTestReport(this); } // return a copy of the object

        public XElement GetXml(bool forReport = false) // return the XML representation as an XElement
        // -------------------------------------------
        {
            // Writes only the current wrapper names; the extra names LoadXml accepts are never
            // written.
            XElement xElement = new XElement(XName.Get("CTTestReport"));
            xElement.Add(base.GetXml(false));
            xElement.Add(new XElement(XName.Get("ExcitationTest"), ExcitationTest.GetXml(false)));
            xElement.Add(new XElement(XName.Get("Resistance_WithVoltage"), Resistance_WithVoltage.GetXml(false)));
            xElement.Add(new XElement(XName.Get("Resistance_WithCurrent"), Resistance_WithCurrent.GetXml(false)));
            xElement.Add(new XElement(XName.Get("RatioAndPolarity_WithCurrent"), RatioAndPolarity_WithCurrent.GetXml(false)));
            xElement.Add(new XElement(XName.Get("RatioAndPolarity_WithVoltage"), RatioAndPolarity_WithVoltage.GetXml(false)));
            xElement.Add(new XElement(XName.Get("SecondaryBurden_WithVoltage"), SecondaryBurden_WithVoltage.GetXml(false)));
            xElement.Add(new XElement(XName.Get("SecondaryBurden_WithCurrent"), SecondaryBurden_WithCurrent.GetXml(false)));
            xElement.Add(new XElement(XName.Get("Megger"), this.Megger.GetXml(false)));
            return xElement;
        }
        public void LoadXml(XElement xElement) // overwrites properties using the XElement
        // ------------------------------------------------------------------------------
        {
            string elementName = "CTTestReport";
            try
            {
                if (xElement.Name == elementName)
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Base_InstrumentReports":
                                base.LoadXml(element);
                                break;
                            case "ExcitationTest":
                                ExcitationTest.LoadXml(element.FirstNode as XElement);
                                break;
                            // ResistanceTest is accepted as another name for
                            // Resistance_WithVoltage. If both names appear, both loads go to the
                            // same list in document order.
                            case "ResistanceTest":
                            case "Resistance_WithVoltage":
                                Resistance_WithVoltage.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Resistance_WithCurrent":
                                Resistance_WithCurrent.LoadXml(element.FirstNode as XElement);
                                break;
                            case "RatioAndPolarity_WithCurrent":
                            // Ratio_WithCurrent loads into RatioAndPolarity_WithCurrent, the same
                            // list as the full name.
                            case "Ratio_WithCurrent":
                                RatioAndPolarity_WithCurrent.LoadXml(element.FirstNode as XElement);
                                break;
                            case "RatioAndPolarity_WithVoltage":
                            // Ratio_WithVoltage loads into RatioAndPolarity_WithVoltage.
                            case "Ratio_WithVoltage":
                                RatioAndPolarity_WithVoltage.LoadXml(element.FirstNode as XElement);
                                break;
                            case "SecondaryBurden_WithVoltage":
                            // A bare SecondaryBurden element is read into the voltage list, never
                            // the current list.
                            case "SecondaryBurden":
                                SecondaryBurden_WithVoltage.LoadXml(element.FirstNode as XElement);
                                break;
                            case "SecondaryBurden_WithCurrent":
                                SecondaryBurden_WithCurrent.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Megger":
                                Megger.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
                                // Unknown children are recorded with their path, and loading
                                // continues with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception, including a failed cast or a null xElement, becomes one warning,
                // and the children read so far stay loaded.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears the eight lists' warnings, then the base's. It throws after Dispose, since the
        /// lists are null then.
        /// </summary>
        public void ClearErrors()
        {
            ExcitationTest.ClearErrors(); Resistance_WithVoltage.ClearErrors(); Resistance_WithCurrent.ClearErrors(); RatioAndPolarity_WithCurrent.ClearErrors(); RatioAndPolarity_WithVoltage.ClearErrors();
            SecondaryBurden_WithVoltage.ClearErrors(); SecondaryBurden_WithCurrent.ClearErrors(); Megger.ClearErrors(); base.ClearErrors();
        }

        /// <summary>
        /// Empties and drops each of the eight lists in indexer order, then clears the base
        /// warnings. The null checks let a second call skip the lists.
        /// </summary>
        public new void Dispose() { if (ExcitationTest != null) Utilities.DisposeClear(ExcitationTest); ExcitationTest = null; if (Resistance_WithVoltage != null) Utilities.DisposeClear(Resistance_WithVoltage); Resistance_WithVoltage = null; if (Resistance_WithCurrent != null) Utilities.DisposeClear(Resistance_WithCurrent); Resistance_WithCurrent = null; if (RatioAndPolarity_WithCurrent != null) Utilities.DisposeClear(RatioAndPolarity_WithCurrent); RatioAndPolarity_WithCurrent = null; if (RatioAndPolarity_WithVoltage != null) Utilities.DisposeClear(RatioAndPolarity_WithVoltage); RatioAndPolarity_WithVoltage = null; if (SecondaryBurden_WithVoltage != null) Utilities.DisposeClear(SecondaryBurden_WithVoltage); SecondaryBurden_WithVoltage = null; if (SecondaryBurden_WithCurrent != null) Utilities.DisposeClear(SecondaryBurden_WithCurrent); SecondaryBurden_WithCurrent = null; if (Megger != null) Utilities.DisposeClear(Megger); Megger = null; base.Dispose(); }

        public List<ErrorWarning> GetErrors() // return a list of known errors and warnings
        {
            // This level's warnings come first, then each list's warnings in indexer order. Like
            // ClearErrors, it needs every list non-null.
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());
            errors.AddRange(this.ExcitationTest.GetErrors());
            errors.AddRange(this.Resistance_WithVoltage.GetErrors());
            errors.AddRange(this.Resistance_WithCurrent.GetErrors());
            errors.AddRange(this.RatioAndPolarity_WithCurrent.GetErrors());
            errors.AddRange(this.RatioAndPolarity_WithVoltage.GetErrors());
            errors.AddRange(this.SecondaryBurden_WithVoltage.GetErrors());
            errors.AddRange(this.SecondaryBurden_WithCurrent.GetErrors());
            errors.AddRange(this.Megger.GetErrors());
            return errors;
        }
    }
    #endregion
}
