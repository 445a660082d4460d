/*
 * Holds every setting and result of a voltage transformer test and moves it to and from XML.
 * CVTTest builds one CVT_TestObject, whose dt_TestObject holds one nameplate row per core, and
 * hands that instance to the resistance, excitation, UK, ratio and burden sections, which look
 * cores up by matching CoreNumber text. Each section keeps its rows in a DataTable whose colObject
 * cell holds the result object and whose other cells hold that object's own Content instances.
 * Copies go through copy constructors that rebuild tables from cloned rows. LoadXml walks child
 * elements by name and turns bad input into ErrorWarning entries.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using QuareLia.Interfaces;
using QuareLia.Arithmetic;
using System.Data;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Root of the voltage transformer test data. It creates one shared CVT_TestObject and hands
    /// that same instance to every test section, so nameplate rows edited in TestObject are what
    /// the resistance, UK, ratio and burden sections read.
    /// </summary>
    public class CVTTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region :::::::: Properties ::::::::
        /// <summary>
        /// XRioData, HardwareData and GlobalSetting are handed as the same references to every
        /// section constructor and from there into each Content, so a change to one of these shared
        /// objects is seen by every section. This class neither copies nor disposes them.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// Holds only the warnings raised by this class's own LoadXml. The sections keep their own
        /// lists, and GetErrors gathers those into a new list, so adding to this property does not
        /// touch any section; ClearErrors clears both this list and the sections' lists.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Saved by enum name and read back with Enum.Parse. No member of this class branches on
        /// it, so here it only records which test is selected.
        /// </summary>
        public CVTTestTypes CVTTestType { get; set; }
        /// <summary>
        /// The same instance is stored in the TestObject property of Resistance, Excitation, UK,
        /// RatioPolarityTest and SecondaryBurden. Assigning a new object to this property alone
        /// leaves those sections holding the old one, which is why the copy constructor reassigns
        /// each section's TestObject by hand after cloning.
        /// </summary>
        public CVT_TestObject TestObject { get; set; }
        public CVT_UK UK { get; set; }
        public CVT_Resistance Resistance { get; set; }
        public CVT_Excitation Excitation { get; set; }
        public CVT_Ratio_Polarity RatioPolarityTest { get; set; }
        /// <summary>
        /// MeggerTest is the only section built without the test object, so the copy constructor
        /// assigns no TestObject to its clone.
        /// </summary>
        public MeggerTest Megger { get; set; }
        public CVT_SecondaryBurden SecondaryBurden { get; set; }
        #endregion Properties

        #region :::::::: Constructors ::::::::
        /// <summary>
        /// Creates every section with default settings. The default selected test is ratio and
        /// polarity.
        /// </summary>
        public CVTTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            this.XRioData = xRioData;
            this.HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            // TestObject must be created before the sections below, because their constructors
            // receive it and some read its table straight away.
            this.TestObject = new CVT_TestObject(XRioData, HardwareData, this.GlobalSetting);
            // The CVT_Resistance constructor reads row 0 of TestObject.dt_TestObject for its
            // nominal resistance, so TestObject has to exist and already hold a row at this point.
            this.Resistance = new CVT_Resistance(XRioData, HardwareData, this.GlobalSetting, this.TestObject);
            // Excitation receives the shared test object like the other sections, although its own
            // copy constructor clones that object instead of sharing it.
            this.Excitation = new CVT_Excitation(XRioData, HardwareData, this.GlobalSetting, this.TestObject);
            this.UK = new CVT_UK(XRioData, HardwareData, this.GlobalSetting, this.TestObject);
            this.RatioPolarityTest = new CVT_Ratio_Polarity(XRioData, HardwareData, this.GlobalSetting, this.TestObject);
            this.SecondaryBurden = new CVT_SecondaryBurden(XRioData, HardwareData, this.GlobalSetting, this.TestObject);
            this.Megger = new MeggerTest(XRioData, HardwareData, this.GlobalSetting);
            // Ratio and polarity is the test type selected by default.
            this.CVTTestType = CVTTestTypes.Ratio_and_Polarity;
        }

        //CopyConstructor
        public CVTTest(CVTTest other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            // The chained constructor has already set these three to the same references from
            // other, so these assignments leave the values as they are.
            this.XRioData = other.XRioData;
            this.HardwareData = other.HardwareData;
            this.GlobalSetting = other.GlobalSetting;
            // At this point the chained constructor has built a complete default object: a new
            // warning list, a TestObject with one core row and a default instance of every
            // section. Each of these is cleared or disposed below before a clone of other's part
            // is assigned in its place.
            if (this.ErrorWarnings != null)
            {
                this.ErrorWarnings.Clear();
            }
            // The warning list is replaced with a copy of other's list, so later warnings on the
            // copy do not reach the source.
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.CVTTestType = other.CVTTestType;
            // The default test object is disposed before the default sections that still refer to
            // it; those sections are disposed a few lines below and are not used in between.
            if (this.TestObject != null)
                this.TestObject.Dispose();
            // Each section below is cloned separately and then pointed at this clone of
            // TestObject, so the sections share one test object the way a freshly built CVTTest
            // does.
            this.TestObject = (CVT_TestObject)other.TestObject.Clone();
            if (this.Resistance != null)
                this.Resistance.Dispose();
            this.Resistance = (CVT_Resistance)other.Resistance.Clone();
            // CVT_Resistance's copy constructor keeps the TestObject reference it copied from
            // other, so without this line the clone would look up nominal resistances in other's
            // nameplate table instead of this object's.
            this.Resistance.TestObject = this.TestObject;
            if (this.SecondaryBurden != null)
                this.SecondaryBurden.Dispose();
            this.SecondaryBurden = (CVT_SecondaryBurden)other.SecondaryBurden.Clone();
            this.SecondaryBurden.TestObject = this.TestObject;
            if (this.Excitation != null)
                this.Excitation.Dispose();
            this.Excitation = (CVT_Excitation)other.Excitation.Clone();
            // CVT_Excitation's copy constructor makes its own clone of other's test object; this
            // assignment swaps that private clone for the shared one, so Excitation sees the same
            // nameplate rows as the other sections.
            this.Excitation.TestObject = this.TestObject;
            if (this.UK != null)
                this.UK.Dispose();
            this.UK = (CVT_UK)other.UK.Clone();
            this.UK.TestObject = this.TestObject;
            if (this.RatioPolarityTest != null)
                this.RatioPolarityTest.Dispose();
            this.RatioPolarityTest = (CVT_Ratio_Polarity)other.RatioPolarityTest.Clone();
            this.RatioPolarityTest.TestObject = this.TestObject;
            if (this.Megger != null)
                this.Megger.Dispose();
            this.Megger = (MeggerTest)other.Megger.Clone();
        }
        #endregion Constructors

        #region :::::::: ICloneable Members ::::::::
        /// <summary>
        /// Produces a new CVTTest through the copy constructor. Because that constructor chains to
        /// the main one, every clone first builds a full default object with one core row and then
        /// replaces each part with a clone of the source's part.
        /// </summary>
        public object Clone()
        {
            return new CVTTest(this);
        }
        #endregion ICloneable Members

        #region :::::::: IXmlProvider Members ::::::::
        /// <summary>
        /// Wraps each section's own XML in an element named after the property. LoadXml reads the
        /// first child of each wrapper, so these wrapper names and the one-child layout must stay
        /// in step with it.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement header = new XElement(XName.Get("CVTTest"));
            // The test type is written as its enum name, for example Ratio_and_Polarity, which the
            // Enum.Parse in LoadXml turns back into the value. Renaming an enum member therefore
            // stops files saved with the old name from loading this element.
            header.Add(new XElement(XName.Get("CVTTestType"), this.CVTTestType));
            // forReport is not passed on: every section is written with false, whatever the caller
            // asks for, so report output and project output have the same shape at this level.
            header.Add(new XElement(XName.Get("TestObject"), this.TestObject.GetXml(false)));
            header.Add(new XElement(XName.Get("Resistance"), this.Resistance.GetXml(false)));
            header.Add(new XElement(XName.Get("Excitation"), this.Excitation.GetXml(false)));
            header.Add(new XElement(XName.Get("UK"), this.UK.GetXml(false)));
            header.Add(new XElement(XName.Get("RatioPolarityTest"), this.RatioPolarityTest.GetXml(false)));
            header.Add(new XElement(XName.Get("Megger"), this.Megger.GetXml(false)));
            // SecondaryBurden is written last, after Megger, while LoadXml lists it right after
            // Resistance. The order does not matter on reading, because each child is matched by
            // its name.
            header.Add(new XElement(XName.Get("SecondaryBurden"), this.SecondaryBurden.GetXml(false)));
            return header;
        }

        /// <summary>
        /// Accepts only an element named CVTTest. Any other name is logged as an "Invalid element"
        /// warning and no state changes.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // A null argument throws on the name check and is caught below, so null input ends up
            // as a warning with empty name and path.
            string elementTagName = "CVTTest";
            try
            {
                // The string converts implicitly to an XName with no namespace, so an element
                // named CVTTest inside any namespace fails this test and is reported as an invalid
                // element.
                if (xElement.Name == elementTagName)
                {
                    // The casts here and at the NextNode step assume every child is an element. A
                    // text or comment child makes the cast throw, which stops the loop and is
                    // logged as one "Invalid element" warning; sections already read keep their
                    // loaded values.
                    XElement node = (XElement)xElement.FirstNode;
                    // The loop ends when NextNode returns null after the last child. An element
                    // with no children leaves every section as it was and adds no warning.
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            //ignore
                            case "LayoutStyle":
                                break;
                            case "CVTTestType":
                                // Enum.Parse throws on an unknown test type name. The catch turns
                                // that into a warning and the remaining children are not read.
                                this.CVTTestType = (CVTTestTypes)Enum.Parse(typeof(CVTTestTypes), node.Value);
                                break;
                            case "TestObject":
                                // Each section reads the single element inside its wrapper. An
                                // empty wrapper passes null, and each section then handles that in
                                // its own LoadXml.
                                this.TestObject.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Resistance":
                                // Each section's LoadXml checks the name of the element inside the
                                // wrapper. For example, the Resistance wrapper must contain
                                // ResistanceTest; any other name makes that section log its own
                                // invalid element warning, and loading carries on here with the
                                // next child.
                                this.Resistance.LoadXml(node.FirstNode as XElement);
                                break;
                            case "SecondaryBurden":
                                this.SecondaryBurden.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Excitation":
                                this.Excitation.LoadXml(node.FirstNode as XElement);
                                break;
                            case "UK":
                                this.UK.LoadXml(node.FirstNode as XElement);
                                break;
                            case "RatioPolarityTest":
                                this.RatioPolarityTest.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Megger":
                                this.Megger.LoadXml(node.FirstNode as XElement);
                                break;
                            // Unknown children do not stop loading; each one adds a warning with
                            // its path and parsing goes on with the next sibling.
                            default:
                                ErrorWarnings.Add(
                                    new ErrorWarning(
                                        "Unknown element",
                                        elementTagName,
                                        node.Name.LocalName,
                                        Utilities.GetPath(node, "/", false),
                                        ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Exceptions that escape a section's LoadXml also land here, so a failure inside
                // one section is reported against the CVTTest element rather than against the
                // section.
                ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
            }
        }
        #endregion IXmlProvider Members

        #region :::::::: IErrorWarningProvider Members ::::::::
        /// <summary>
        /// ClearErrors and GetErrors cover TestObject, Resistance, UK, RatioPolarityTest, Megger
        /// and SecondaryBurden, but not Excitation.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            TestObject.ClearErrors();
            Resistance.ClearErrors();
            UK.ClearErrors();
            RatioPolarityTest.ClearErrors();
            Megger.ClearErrors();
            SecondaryBurden.ClearErrors();
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching ErrorWarnings. Order: own
        /// warnings first, then each section in the order shown.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // The List copy constructor copies references, so the returned list is new but its
            // ErrorWarning objects are the same ones held in ErrorWarnings; only adding or
            // removing entries is kept apart.
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
            errorWarnings.AddRange(TestObject.GetErrors());
            errorWarnings.AddRange(Resistance.GetErrors());
            errorWarnings.AddRange(UK.GetErrors());
            errorWarnings.AddRange(RatioPolarityTest.GetErrors());
            errorWarnings.AddRange(Megger.GetErrors());
            errorWarnings.AddRange(SecondaryBurden.GetErrors());
            return errorWarnings;
        }
        #endregion IErrorWarningProvider Members

        #region :::::::: IDisposable Members ::::::::
        /// <summary>
        /// Disposes each section and drops all references. Any exception is swallowed, so a failing
        /// section leaves the ones after it undisposed. After this call every member is null, so
        /// GetXml, GetErrors and ClearErrors will throw.
        /// </summary>
        public void Dispose()
        {
            // The sections are released in the order TestObject, Resistance, UK,
            // RatioPolarityTest, SecondaryBurden, Megger, each followed by setting its property to
            // null. A second call finds those nulls and skips each step.
            try
            {
                if (ErrorWarnings != null)
                {
                    // Cleared before being dropped, so code that still holds this list instance
                    // through the public property sees it empty.
                    ErrorWarnings.Clear();
                    ErrorWarnings = null;
                }
                if (TestObject != null)
                {
                    TestObject.Dispose();
                    TestObject = null;
                }
                if (Resistance != null)
                {
                    Resistance.Dispose();
                    Resistance = null;
                }
                if (UK != null)
                {
                    UK.Dispose();
                    UK = null;
                }
                if (RatioPolarityTest != null)
                {
                    RatioPolarityTest.Dispose();
                    RatioPolarityTest = null;
                }
                if (SecondaryBurden != null)
                {
                    SecondaryBurden.Dispose();
                    SecondaryBurden = null;
                }
                if (Megger != null)
                {
                    Megger.Dispose();
                    Megger = null;
                }
                // Only the references are dropped; the shared XRio, hardware and settings objects
                // are not disposed here.
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            catch
            {
            }
        }
        #endregion IDisposable Members

        #region :::::::: CVT_TestObject_Result Class ::::::::
        /// <summary>
        /// One nameplate row of the test object: a core and tap with its primary and secondary
        /// voltage, their division factors, rated burden, protection and measuring accuracy class,
        /// and nominal resistance. Instances are stored in the colObject column of dt_TestObject.
        /// </summary>
        public class CVT_TestObject_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Constructrors ::::::::
            /// <summary>
            /// Defaults are core 1, tap 1, protection class 6P and measuring class 0.2, with both
            /// voltage factors set to Sqrt3.
            /// </summary>
            public CVT_TestObject_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                // CoreNumber is text that other sections compare with their own core values. Ratio
                // rows compare SText with SText, and resistance rows compare it with
                // Core.Value.ToString(), which gives "1" for the value 1, so the text must be a
                // plain integer such as "1" for resistance rows to match.
                this.CoreNumber = new Arithmetic.Content("1", this.XRioData);
                this.TapNumber = new Arithmetic.Content("1", this.XRioData);
                // Rnom, Vprim, Vsec and VA get a format type but no value here.
                // CVT_TestObject_DataTable sets 0.1, 400000, 110 and 150 on rows it creates, while
                // rows read by LoadXml take whatever the file holds.
                this.Rnom = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData);
                this.Vprim = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData);
                // The factor names how the ratio code divides Vprim: Sqrt3 divides by √3, _3
                // divides by 3, and any other value divides by 1. For example, 400000 V with Sqrt3
                // gives 230940 V.
                this.PrimFactor = colCVTTesobjectFactor.Sqrt3;
                this.Vsec = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData);
                // With both factors at Sqrt3 the √3 cancels in the nominal ratio: 400000/√3
                // divided by 110/√3 equals 400000/110, about 3636.36. Changing only one factor
                // scales the ratio by that factor.
                this.SecFactor = colCVTTesobjectFactor.Sqrt3;
                this.VA = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Power_S, this.XRioData);
                // CLP and CLM are compared as exact strings in CVTAssessment. Only "3P" and "6P"
                // for CLP, and "0.1", "0.2", "0.5", "1" and "3" for CLM, map to limits there; any
                // other text gives the 1000000 no-limit values.
                this.CLP = "6P";
                this.CLM = "0.2";
            }

            //Copy Constructor
            public CVT_TestObject_Result(CVT_TestObject_Result other)
            {
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                // These properties have no initialisers, so in a copy constructor they are still
                // null and none of these dispose checks finds anything; the members are then set
                // from clones of other's members.
                if (this.CoreNumber != null)
                {
                    this.CoreNumber.Dispose();
                    this.CoreNumber = null;
                }
                if (this.TapNumber != null)
                {
                    this.TapNumber.Dispose();
                    this.TapNumber = null;
                }
                if (this.Vprim != null)
                {
                    this.Vprim.Dispose();
                    this.Vprim = null;
                }
                if (this.Rnom != null)
                {
                    this.Rnom.Dispose();
                    this.Rnom = null;
                }
                if (this.Vsec != null)
                {
                    this.Vsec.Dispose();
                    this.Vsec = null;
                }
                if (this.VA != null)
                {
                    this.VA.Dispose();
                    this.VA = null;
                }
                this.CoreNumber = other.CoreNumber.Clone();
                this.TapNumber = other.TapNumber.Clone();
                this.Vprim = other.Vprim.Clone();
                this.Rnom = other.Rnom.Clone();
                this.Vsec = other.Vsec.Clone();
                this.VA = other.VA.Clone();
                // The two factors are enums and CLP and CLM are strings, so plain assignment gives
                // the copy its own value; no clone is needed.
                this.PrimFactor = other.PrimFactor;
                this.SecFactor = other.SecFactor;
                this.CLP = other.CLP;
                this.CLM = other.CLM;
            }
            #endregion Constructors

            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public Arithmetic.Content CoreNumber { get; set; }
            public Arithmetic.Content TapNumber { get; set; }
            public Arithmetic.Content Rnom { get; set; }
            public Arithmetic.Content Vprim { get; set; }
            public colCVTTesobjectFactor PrimFactor { get; set; }
            public Arithmetic.Content Vsec { get; set; }
            public colCVTTesobjectFactor SecFactor { get; set; }
            public Arithmetic.Content VA { get; set; }
            public string CLP { get; set; }
            public string CLM { get; set; }
            #endregion Properties

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_TestObject_Result(this);
            }
            #endregion ICloneable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Rnom and Vprim are not cleared here; only the four members below are.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                if (CoreNumber != null)
                {
                    this.CoreNumber.ClearErrors();
                }
                if (TapNumber != null)
                {
                    this.TapNumber.ClearErrors();
                }
                if (Vsec != null)
                {
                    this.Vsec.ClearErrors();
                }
                if (VA != null)
                {
                    this.VA.ClearErrors();
                }
            }

            /// <summary>
            /// Returns only this row's own warnings. The warnings held by its Content members are
            /// not included.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(ErrorWarnings);
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// Only Rnom, Vprim, Vsec and VA are disposed and set to null. CoreNumber and TapNumber
            /// stay, and the warning list is cleared but kept, so GetErrors still returns an empty
            /// list afterwards, while GetXml throws when it reaches the null Vprim.
            /// </summary>
            public void Dispose()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
                if (this.Rnom != null)
                {
                    this.Rnom.Dispose();
                    this.Rnom = null;
                }
                if (this.Vprim != null)
                {
                    this.Vprim.Dispose();
                    this.Vprim = null;
                }
                if (this.Vsec != null)
                {
                    this.Vsec.Dispose();
                    this.Vsec = null;
                }
                if (this.VA != null)
                {
                    this.VA.Dispose();
                    this.VA = null;
                }
                this.PrimFactor = this.PrimFactor;
                this.SecFactor = this.SecFactor;
                this.CLP = this.CLP;
                this.CLM = this.CLM;
            }
            #endregion IDisposable Members

            #region :::::::: IXmlProvider Members ::::::::
            /// <summary>
            /// Each Content is written inside a wrapper named after the property. The factors are
            /// written as enum names and the classes as plain text.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // The root name Result is what LoadXml checks. The other row classes use the same
                // name, so the element alone does not tell which kind of row it holds.
                XElement header = new XElement(XName.Get("Result"));
                header.Add(new XElement(XName.Get("CoreNumber"), this.CoreNumber.GetXml(false)));
                header.Add(new XElement(XName.Get("TapNumber"), this.TapNumber.GetXml(false)));
                header.Add(new XElement(XName.Get("Vprim"), this.Vprim.GetXml(false)));
                header.Add(new XElement(XName.Get("Rnom"), this.Rnom.GetXml(false)));
                header.Add(new XElement(XName.Get("Vsec"), this.Vsec.GetXml(false)));
                header.Add(new XElement(XName.Get("VA"), this.VA.GetXml(false)));
                // CLP and CLM are written as raw text, so a class such as "0.5" round-trips
                // exactly. A null class string produces an empty element, which loads back as an
                // empty string.
                header.Add(new XElement(XName.Get("CLP"), this.CLP));
                header.Add(new XElement(XName.Get("CLM"), this.CLM));
                // PrimFactor and SecFactor are written by enum name, such as Sqrt3, which the
                // Enum.Parse calls in LoadXml turn back into values.
                header.Add(new XElement(XName.Get("PrimFactor"), this.PrimFactor));
                header.Add(new XElement(XName.Get("SecFactor"), this.SecFactor));
                return header;
            }

            /// <summary>
            /// Reads a Result element written by GetXml. An unknown factor name throws, and the
            /// catch logs it as one "Invalid element" warning.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string elementTagName = "Result";
                try
                {
                    // Unlike the parent classes, this method and its catch read xElement.Name
                    // directly. A null argument therefore throws again inside the catch block and
                    // the exception reaches the caller.
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                case "CoreNumber":
                                    // The Content fields are read through Content.LoadXml on the
                                    // element inside each wrapper, while CLP and CLM below are
                                    // read as the wrapper's own text; GetXml writes them in these
                                    // two matching shapes.
                                    this.CoreNumber.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "TapNumber":
                                    this.TapNumber.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Vprim":
                                    this.Vprim.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Rnom":
                                    this.Rnom.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Vsec":
                                    this.Vsec.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "VA":
                                    this.VA.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "CLP":
                                    // node.Value joins all descendant text, so the wrapper must
                                    // hold only the class string.
                                    this.CLP = node.Value;
                                    break;
                                case "CLM":
                                    this.CLM = node.Value;
                                    break;
                                case "PrimFactor":
                                    // Enum.Parse here is case-sensitive and also throws on empty
                                    // text, so a factor written as sqrt3 or left empty stops the
                                    // row at this point, and the catch adds one warning for the
                                    // whole Result element.
                                    this.PrimFactor = (colCVTTesobjectFactor)Enum.Parse(typeof(colCVTTesobjectFactor), node.Value);
                                    break;
                                case "SecFactor":
                                    this.SecFactor = (colCVTTesobjectFactor)Enum.Parse(typeof(colCVTTesobjectFactor), node.Value);
                                    break;
                                default:
                                    ErrorWarnings.Add(
                                         new ErrorWarning(
                                             "Unknown element",
                                             elementTagName,
                                             node.Name.LocalName,
                                             Utilities.GetPath(node, "/", false),
                                             ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                             new ErrorWarning(
                                 "Invalid element",
                                 elementTagName,
                                 xElement.Name.LocalName,
                                 Utilities.GetPath(xElement, "/", false),
                                 ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                         new ErrorWarning(
                             "Invalid element",
                             elementTagName,
                             xElement.Name.LocalName,
                             Utilities.GetPath(xElement, "/", false),
                             ErrorWarningTypes.Warning));
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_TestObject_Result Class

        #region :::::::: CVT_TestObject Class ::::::::
        /// <summary>
        /// Nameplate and site data for the transformer under test, plus dt_TestObject with one row
        /// per core. The other sections look cores up in this table by their CoreNumber text.
        /// </summary>
        public class CVT_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public Arithmetic.Content CVT_TestObje_Type { get; set; }
            /// <summary>
            /// Selects the class table in CVTAssessment: VT uses fixed protection limits and has a
            /// 0.1 measuring class, while CVT widens the protection limits when the test voltage is
            /// at or below 2 % of rated.
            /// </summary>
            public CVTModel CVT_TestObje_Model { get; set; }
            public Arithmetic.Content CVT_TestObje_SN { get; set; }
            public Arithmetic.Content CVT_TestObje_SN_B { get; set; }
            public Arithmetic.Content CVT_TestObje_SN_C { get; set; }
            public Arithmetic.Content CVT_TestObje_Station { get; set; }
            public Arithmetic.Content CVT_TestObje_Feeder { get; set; }
            /// <summary>
            /// Defaults to 50 in the constructor. The UK rows carry their own Frequency Content, so
            /// changing this one does not change theirs.
            /// </summary>
            public Arithmetic.Content Frequency { get; set; }
            /// <summary>
            /// Every column is typed object. Content and result instances are stored by reference,
            /// so editing a cell's Content changes the row object in colObject as well.
            /// </summary>
            public DataTable dt_TestObject { get; set; }

            /// <summary>
            /// Chooses the temperature constant in CVTCorrectionFactorTemp: copper uses 234.5 and
            /// any other material 225. It is saved by enum name and read back with Enum.Parse.
            /// </summary>
            public WindingMaterial WindingMaterial { get; set; }
            /// <summary>
            /// The temperature in the denominator of the correction factor, Tm in the tooltip
            /// formula, so a higher value gives a smaller factor. Example for copper with
            /// ReferenceTemp 75: WindingTemp 40 instead of 20 gives 309.5 / 274.5 ≈ 1.1275.
            /// </summary>
            public Arithmetic.Content WindingTemp { get; set; }
            /// <summary>
            /// The temperature in the numerator, Tr in the tooltip formula. When ReferenceTemp
            /// equals WindingTemp the factor is exactly 1.
            /// </summary>
            public Arithmetic.Content ReferenceTemp { get; set; }
            /// <summary>
            /// Worked example for copper: (234.5 + 75) / (234.5 + 20) = 309.5 / 254.5 ≈ 1.2161.
            /// </summary>
            public Arithmetic.Content CorrectionFactor { get; set; }
            public Arithmetic.Content AveragingRMS { get; set; }

            /// <summary>
            /// XElement writes a bool as lowercase true or false, and the bool.Parse in LoadXml
            /// accepts that form regardless of case.
            /// </summary>
            public bool CVT_TestObje_ShowResistance { get; set; }

            public Arithmetic.Content CVT_TestObje_Manufacturer { get; set; }

            public Arithmetic.Content TestedBy { get; set; }

            public Arithmetic.Content ApprovedBy { get; set; }

            /// <summary>
            /// Backing field of TestDateTime. Only the setter writes it, so every stored value has
            /// passed the midnight check.
            /// </summary>
            private DateTime testDateTime;
            /// <summary>
            /// A value whose time of day is exactly midnight is taken as a date-only entry and gets
            /// the current time of day added. A stored time of exactly 00:00:00 therefore cannot be
            /// kept as it is.
            /// </summary>
            public DateTime TestDateTime
            {
                get
                {
                    return testDateTime;
                }
                set
                {
                    testDateTime = value;
                    // The comparison is exact to the tick. A time of 00:00:00.0000001 is kept as
                    // given, and only a value with no time-of-day part at all is moved.
                    if (testDateTime.TimeOfDay == new TimeSpan(0, 0, 0))
                    {
                        // Date keeps the day and drops the time, and then the current clock time
                        // is added. A midnight value set at 14:30:05 becomes the same day at
                        // 14:30:05, including the fractional seconds of DateTime.Now.
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                    }
                }
            }
            #endregion Properties

            #region :::::::: Constructors ::::::::
            /// <summary>
            /// Order matters here. WindingMaterial and both temperatures must be set before
            /// CVTCorrectionFactorTemp, and the table must be created before
            /// CVT_TestObject_DataTable adds the first core row. Other sections read that first row
            /// when they are built.
            /// </summary>
            public CVT_TestObject(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                // VT makes CVTAssessment use the VT class table until a file or the user selects
                // another model.
                this.CVT_TestObje_Model = CVTModel.VT;
                this.CVT_TestObje_ShowResistance = false;
                // The three serial number fields start with the same placeholder text.
                this.CVT_TestObje_Type = new Arithmetic.Content("Oil Type", this.XRioData);
                this.ApprovedBy = new Arithmetic.Content("", this.XRioData);
                this.TestedBy = new Arithmetic.Content("", this.XRioData);
                this.CVT_TestObje_SN = new Arithmetic.Content("37032089", this.XRioData);
                this.CVT_TestObje_SN_B = new Arithmetic.Content("37032089", this.XRioData);
                this.CVT_TestObje_SN_C = new Arithmetic.Content("37032089", this.XRioData);

                this.CVT_TestObje_Station = new Arithmetic.Content("", this.XRioData);
                this.CVT_TestObje_Feeder = new Arithmetic.Content("", this.XRioData);
                this.CVT_TestObje_Manufacturer = new Arithmetic.Content("", this.XRioData);

                // Both temperatures use the Angle format type, with defaults of 20 for the winding
                // and 75 for the reference.
                this.WindingTemp = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Angle, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 20);
                this.ReferenceTemp = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Angle, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 75);
                // The tooltip states the formula; CVTCorrectionFactorTemp applies it, with Tr from
                // ReferenceTemp and Tm from WindingTemp. The 0 passed here is only a starting
                // value, overwritten by that call at the end of this constructor.
                this.CorrectionFactor = new Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Double, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true) { ToolTipText = "C.f.=(Tk+Tr)/(Tk+Tm)\n TK For Copper = 234.5\n TK For Aluminium = 225" };
                // The averaging count defaults to 1, with a maximum of 1e16 and a minimum of 1.
                this.AveragingRMS = new Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Integer, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, 1);
                // The frequency defaults to 50 with no limits passed, unlike the excitation
                // frequency, which has a range of 3 to 60.
                this.Frequency = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Frequency, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 50);
                // Runs through the setter, so the time of day is kept as it is.
                this.TestDateTime = DateTime.Now;

                this.WindingMaterial = WindingMaterial.Copper;
                this.CVTCorrectionFactorTemp();
                Initialize_DataTable();
                CVT_TestObject_DataTable();
            }
            //Copy Constructor
            public CVT_TestObject(CVT_TestObject other)
            {
                if (this.ErrorWarnings != null)
                {
                    this.ErrorWarnings.Clear();
                }
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.CVT_TestObje_Station = other.CVT_TestObje_Station.Clone();
                this.CVT_TestObje_Feeder = other.CVT_TestObje_Feeder.Clone();
                this.CVT_TestObje_Manufacturer = other.CVT_TestObje_Manufacturer.Clone();
                this.CVT_TestObje_Model = other.CVT_TestObje_Model;
                this.CVT_TestObje_SN = other.CVT_TestObje_SN.Clone();
                this.CVT_TestObje_SN_B = other.CVT_TestObje_SN_B.Clone();
                this.CVT_TestObje_SN_C = other.CVT_TestObje_SN_C.Clone();
                this.TestedBy = other.TestedBy.Clone();
                this.ApprovedBy = other.ApprovedBy.Clone();
                this.CVT_TestObje_Type = other.CVT_TestObje_Type.Clone();
                // Copying goes through the TestDateTime setter, so other's value is kept as it is
                // unless its time of day is exactly midnight.
                this.TestDateTime = other.TestDateTime;
                this.CVT_TestObje_ShowResistance = other.CVT_TestObje_ShowResistance;
                this.Frequency = other.Frequency.Clone();
                this.WindingMaterial = other.WindingMaterial;
                this.WindingTemp = other.WindingTemp.Clone();
                this.ReferenceTemp = other.ReferenceTemp.Clone();
                // CorrectionFactor is cloned rather than recomputed, so its current value is
                // carried over as it is, without a call to CVTCorrectionFactorTemp.
                this.CorrectionFactor = other.CorrectionFactor.Clone();
                this.AveragingRMS = other.AveragingRMS.Clone();
                // Initialize_DataTable replaces dt_TestObject with a new empty table. Each of
                // other's rows is then re-added from a clone of its colObject result, so every row
                // in the copy refers to its own CVT_TestObject_Result.
                Initialize_DataTable();
                foreach (DataRow row in other.dt_TestObject.Rows)
                    AddNewRowInDataTable((CVT_TestObject_Result)((CVT_TestObject_Result)row[colCVTTestObject.colObject.ToString()]).Clone());
            }

            /// <summary>
            /// The column names are the enum names of colCVTTestObject. Utilities.GetXml and the
            /// lookups in the other sections use those same names.
            /// </summary>
            private void Initialize_DataTable()
            {
                dt_TestObject = new DataTable();
                dt_TestObject.Columns.Add(colCVTTestObject.colCoreNumber.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colTapNumber.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colVprim.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colPrimFactor.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colVsec.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colSecFactor.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colVA.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colCLP.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colCLM.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colRnom.ToString(), typeof(object));
                dt_TestObject.Columns.Add(colCVTTestObject.colObject.ToString(), typeof(object));
            }

            /// <summary>
            /// Puts each member in its own column and the whole result object in colObject. The
            /// lookups in the other sections read colObject.
            /// </summary>
            public void AddNewRowInDataTable(CVT_TestObject_Result data)
            {
                DataRow newRow = dt_TestObject.NewRow();
                newRow[colCVTTestObject.colCoreNumber.ToString()] = data.CoreNumber;
                newRow[colCVTTestObject.colTapNumber.ToString()] = data.TapNumber;
                newRow[colCVTTestObject.colVprim.ToString()] = data.Vprim;
                // The factor, CLP and CLM cells take the values as they are now: the enum is boxed
                // and the string reference stored. Assigning new values to the result's properties
                // later does not update these cells, and writing new values into these cells does
                // not update the result.
                newRow[colCVTTestObject.colPrimFactor.ToString()] = data.PrimFactor;
                newRow[colCVTTestObject.colVsec.ToString()] = data.Vsec;
                newRow[colCVTTestObject.colSecFactor.ToString()] = data.SecFactor;
                newRow[colCVTTestObject.colVA.ToString()] = data.VA;
                newRow[colCVTTestObject.colCLP.ToString()] = data.CLP;
                newRow[colCVTTestObject.colCLM.ToString()] = data.CLM;
                newRow[colCVTTestObject.colRnom.ToString()] = data.Rnom;
                // colObject holds the result itself; the copy constructor and the lookups in the
                // ratio and resistance sections read rows back through this cell.
                newRow[colCVTTestObject.colObject.ToString()] = data;
                dt_TestObject.Rows.Add(newRow);
            }

            /// <summary>
            /// Adds a new core row numbered one more than the current row count. Defaults are
            /// 400000 V primary, 110 V secondary, 150 VA and 0.1 Ω nominal resistance. The
            /// numbering is based on the row count, so after a deletion it can repeat an existing
            /// number.
            /// </summary>
            public void CVT_TestObject_DataTable()
            {
                CVT_TestObject_Result obj = new CVT_TestObject_Result(XRioData, HardwareData, this.GlobalSetting);
                int k = dt_TestObject.Rows.Count;

                #region NEW
                {
                    // Example: with two rows already present k is 2, so the new core text is "3"
                    // and its tap text is "1".
                    obj.CoreNumber.SText = (1 + k).ToString();
                    obj.TapNumber.SText = "1";
                    obj.Vprim.Value = 400000;
                    obj.Vsec.Value = 110;
                    obj.VA.Value = 150;
                    // 0.1 is the value CVT_Resistance_DataTable copies into each new resistance
                    // row while this row is row 0, because that method reads the first nameplate
                    // row only.
                    obj.Rnom.Value = 0.100;
                }
                #endregion NEW
                AddNewRowInDataTable(obj);
            }

            /// <summary>
            /// Walks backwards so that removing a row does not shift the indexes still to be
            /// visited. RemoveAt never removes the last remaining row, so one row always stays.
            /// </summary>
            public void RemoveAll()
            {
                // Example with three rows: i runs 2, 1, 0. Rows 2 and 1 are removed, and at i = 0
                // only one row is left, so RemoveAt keeps it.
                for (int i = dt_TestObject.Rows.Count - 1; i >= 0; i--)
                {
                    RemoveAt(i);
                }
            }

            /// <summary>
            /// The values 1000 and -1 are treated as "no selection" and ignored. An index out of
            /// range for any other value throws from Rows.
            /// </summary>
            public void RemoveAt(int SelectedRows)
            {
                if (SelectedRows != 1000 && SelectedRows != -1)
                {
                    // The row is looked up before the count check, so an index past the end throws
                    // even when only one row exists and nothing would have been removed.
                    DataRow dr = dt_TestObject.Rows[SelectedRows];
                    // The table is never left empty; removing the last row is a no-op.
                    if ((dt_TestObject.Rows.Count) != 1)
                    {
                        // Rows.Remove only takes the row out of the table; the result object in
                        // its colObject cell is not disposed here.
                        dt_TestObject.Rows.Remove(dr);
                    }
                }
            }
            #endregion Constructors

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Only this object's own list is cleared; the Content fields and the core rows keep
            /// whatever warnings they hold.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_TestObject(this);
            }
            #endregion ICloneable Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// Releases only the warning list and the shared references. The Content fields and the
            /// rows of dt_TestObject are neither disposed nor cleared, so sections that still hold
            /// this object can keep reading its table.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (ErrorWarnings != null)
                    {
                        ErrorWarnings.Clear();
                        ErrorWarnings = null;
                    }
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {
                }
            }
            #endregion IDisposable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Returns a new list holding only this object's own warnings; those of the Content
            /// fields and of each core row are not collected. After Dispose the list is null, and
            /// the List constructor throws ArgumentNullException.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IXmlProvider Members ::::::::
            /// <summary>
            /// The forReport flag is passed down to the fields of this class. The core table is
            /// written by Utilities.GetXml under the name dt_CVT_TestObject, keyed on the colObject
            /// column.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement header = new XElement(XName.Get("TestObject"));
                // The model is written by enum name, the form the Enum.TryParse in LoadXml reads.
                header.Add(new XElement(XName.Get("CVT_TestObje_Model"), this.CVT_TestObje_Model));
                header.Add(new XElement(XName.Get("CVT_TestObje_SN"), this.CVT_TestObje_SN.GetXml(forReport)));
                header.Add(new XElement(XName.Get("CVT_TestObje_SN_B"), this.CVT_TestObje_SN_B.GetXml(forReport)));
                header.Add(new XElement(XName.Get("CVT_TestObje_SN_C"), this.CVT_TestObje_SN_C.GetXml(forReport)));
                // The station element is written with a double underscore. LoadXml matches that
                // same spelling, so both sides must change together.
                header.Add(new XElement(XName.Get("CVT__TestObje_Station"), this.CVT_TestObje_Station.GetXml(forReport)));
                header.Add(new XElement(XName.Get("CVT_TestObje_Feeder"), this.CVT_TestObje_Feeder.GetXml(forReport)));
                header.Add(new XElement(XName.Get("CVT_TestObje_Manufacturer"), this.CVT_TestObje_Manufacturer.GetXml(forReport)));
                header.Add(new XElement(XName.Get("TestedBy"), this.TestedBy.GetXml(forReport)));
                header.Add(new XElement(XName.Get("ApprovedBy"), this.ApprovedBy.GetXml(forReport)));
                // The date is stored as an OLE Automation date, a double.
                header.Add(new XElement(XName.Get("TestDateTime"), TestDateTime.ToOADate()));
                header.Add(new XElement(XName.Get("CVT_TestObje_Type"), this.CVT_TestObje_Type.GetXml(forReport)));
                header.Add(new XElement(XName.Get("CVT_TestObje_ShowResistance"), this.CVT_TestObje_ShowResistance));

                header.Add(new XElement(XName.Get("WindingMaterial"), this.WindingMaterial));
                header.Add(new XElement(XName.Get("WindingTemp"), this.WindingTemp.GetXml(forReport)));
                header.Add(new XElement(XName.Get("ReferenceTemp"), this.ReferenceTemp.GetXml(forReport)));
                header.Add(new XElement(XName.Get("CorrectionFactor"), this.CorrectionFactor.GetXml(forReport)));
                header.Add(new XElement(XName.Get("AveragingRMS"), this.AveragingRMS.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Frequency"), this.Frequency.GetXml(forReport)));
                header.Add(new XElement(Utilities.GetXml(dt_TestObject, "dt_CVT_TestObject", colCVTTestObject.colObject.ToString())));

                return header;
            }

            /// <summary>
            /// Reads a TestObject element. Several legacy names are accepted or skipped so that
            /// older files still load.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string elementTagName = "TestObject";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                // These legacy class and core-type elements are ignored.
                                case "CVT_Ratio_CoreType":
                                case "CVT_Ratio_Pro_Class":
                                case "CVT_Ratio_Meas_Class":
                                case "CVT_TestObjeCVT_ClassPro":
                                case "CVT_TestObjeCVT_ClassMeas":
                                    break;
                                case "CVT_TestObje_Type":
                                    // Settings fields are read with LoadXmlParse on the wrapper
                                    // element itself, unlike the row classes, which pass the
                                    // wrapper's first child to Content.LoadXml.
                                    this.CVT_TestObje_Type.LoadXmlParse(node);
                                    break;
                                // The legacy serial number element is read as the model. A value
                                // that does not parse leaves the model at VT, without a warning.
                                case "CVT_TestObjeCVT_SerialNo":
                                case "CVT_TestObje_Model":
                                    CVT_TestObje_Model = CVTModel.VT;
                                    if (Enum.TryParse(node.Value, out CVTModel model))
                                        CVT_TestObje_Model = model;
                                    break;
                                case "CVT_TestObje_SN":
                                    this.CVT_TestObje_SN.LoadXmlParse(node);
                                    break;
                                case "CVT_TestObje_SN_B":
                                    this.CVT_TestObje_SN_B.LoadXmlParse(node);
                                    break;
                                case "CVT_TestObje_SN_C":
                                    this.CVT_TestObje_SN_C.LoadXmlParse(node);
                                    break;
                                case "CVT__TestObje_Station":
                                    this.CVT_TestObje_Station.LoadXmlParse(node);
                                    break;
                                case "CVT_TestObje_Feeder":
                                    this.CVT_TestObje_Feeder.LoadXmlParse(node);
                                    break;
                                case "CVT_TestObje_Manufacturer":
                                    this.CVT_TestObje_Manufacturer.LoadXmlParse(node);
                                    break;
                                case "TestedBy":
                                    this.TestedBy.LoadXmlParse(node);
                                    break;

                                case "ApprovedBy":
                                    this.ApprovedBy.LoadXmlParse(node);
                                    break;

                                case "TestDateTime":
                                    // A stored "0" stands for "not set" and is replaced by the
                                    // current time.
                                    this.TestDateTime = node.Value == "0" ? DateTime.Now : DateTime.FromOADate(Utilities.ParseDouble(node, elementTagName, ErrorWarnings));
                                    break;
                                case "CVT_TestObje_ShowResistance":
                                    // bool.Parse throws on anything but true or false. The catch
                                    // then logs one warning and skips the remaining children.
                                    this.CVT_TestObje_ShowResistance = bool.Parse(node.Value);
                                    break;
                                case "WindingMaterial":
                                    // WindingMaterial is loaded but CorrectionFactor is not
                                    // recomputed here; its value comes from the saved
                                    // CorrectionFactor element, or stays as it was when the file
                                    // has none.
                                    this.WindingMaterial = (WindingMaterial)Enum.Parse(typeof(WindingMaterial), node.Value);
                                    break;
                                case "WindingTemp":
                                    this.WindingTemp.LoadXmlParse(node);
                                    break;
                                case "ReferenceTemp":
                                    this.ReferenceTemp.LoadXmlParse(node);
                                    break;
                                case "CorrectionFactor":
                                    this.CorrectionFactor.LoadXmlParse(node);
                                    break;
                                case "AveragingRMS":
                                    this.AveragingRMS.LoadXmlParse(node);
                                    break;
                                case "Frequency":
                                    this.Frequency.LoadXmlParse(node);
                                    break;

                                case "dt_CVT_TestObject":
                                    // The rows already loaded are cleared first. Each saved row
                                    // must wrap its Result element one level deeper, at row/first
                                    // child/first child, which is the shape the GetXml call above
                                    // writes.
                                    Utilities.DisposeClear(dt_TestObject.Rows);
                                    // node.Elements() takes every child element as a row, whatever
                                    // its name, unlike the resistance, UK and ratio tables, which
                                    // keep only children named Result.
                                    var rows = node.Elements().ToList();
                                    for (int i = 0; i < rows.Count; i++)
                                    {
                                        // Each row starts from the constructor defaults, so fields
                                        // missing from the saved Result keep values such as class
                                        // 6P, class 0.2 and both factors at Sqrt3.
                                        CVT_TestObject_Result _data = new CVT_TestObject_Result(XRioData, HardwareData, GlobalSetting);
                                        // If a row element has no child element, the cast gives
                                        // null and the property access throws. That ends loading
                                        // through the catch.
                                        _data.LoadXml((rows[i].FirstNode as XElement).FirstNode as XElement);
                                        // Rows are appended in file order. A saved table with no
                                        // children leaves dt_TestObject empty, since the earlier
                                        // rows were cleared and the one-row minimum of RemoveAt
                                        // plays no part here; CVT_Resistance_DataTable reads row 0
                                        // and needs at least one row.
                                        AddNewRowInDataTable(_data);
                                    }
                                    break;

                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }

            /// <summary>
            /// Recomputes CorrectionFactor from the winding material and the two temperatures,
            /// using 234.5 as the constant for copper and 225 for any other material. It is not
            /// called when a temperature or the material changes, so callers must run it after
            /// editing them.
            /// </summary>
            public void CVTCorrectionFactorTemp()
            {
                // Any material other than copper takes the 225 branch: with the defaults 75 and 20
                // that gives 300 / 245 ≈ 1.2245. For copper, a WindingTemp of -234.5 makes the
                // denominator 0 and the result infinite.
                if (WindingMaterial == WindingMaterial.Copper)
                {
                    CorrectionFactor.Value = (234.5 + ReferenceTemp.Value) / (234.5 + WindingTemp.Value);
                }
                else
                    CorrectionFactor.Value = (225 + ReferenceTemp.Value) / (225 + WindingTemp.Value);
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_TestObject Class

        #region :::::::: CVT_Resistance_Result Class ::::::::
        /// <summary>
        /// One winding resistance row: core, terminal, the DC voltage and current, and the nominal,
        /// measured, corrected and deviation resistance with an assessment.
        /// </summary>
        public class CVT_Resistance_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Constructrors ::::::::
            public CVT_Resistance_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CVT_TestObject Testobject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;

                // The default terminal text has no spaces, while CVT_Resistance_DataTable writes
                // the form "1a - 1n" with spaces; both are plain strings saved as text.
                Terminal = "1a-1n";
                // Core is a number here, not text as in the nameplate row. CVT_Resistance_Rnom
                // compares Core.Value.ToString() with the nameplate CoreNumber text, and
                // CVT_Resistance_DataTable starts it at 1.
                Core = new Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Integer, this.XRioData);
                VDC = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                IDC = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // Rnom gets no limits; CVT_Resistance_DataTable and CVT_Resistance_Rnom fill it
                // from the nameplate.
                Rnom = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData);
                Rmeas = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Rcorr = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // The deviation content is given the text "Infinity", in the same argument
                // position the other fields use for their defaults.
                Rdev = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "Infinity");
                this.Assessment = PolAssessment.Not_Tested;
            }

            //COPY CONSTRUCTOR
            public CVT_Resistance_Result(CVT_Resistance_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;

                Terminal = other.Terminal;
                if (this.Core != null)
                    this.Core.Dispose();
                this.Core = other.Core.Clone();
                if (this.VDC != null)
                    this.VDC.Dispose();
                this.VDC = other.VDC.Clone();
                if (this.IDC != null)
                    this.IDC.Dispose();
                this.IDC = other.IDC.Clone();
                if (this.Rnom != null)
                    this.Rnom.Dispose();
                this.Rnom = other.Rnom.Clone();
                if (this.Rmeas != null)
                    this.Rmeas.Dispose();
                this.Rmeas = other.Rmeas.Clone();
                if (this.Rcorr != null)
                    this.Rcorr.Dispose();
                this.Rcorr = other.Rcorr.Clone();
                if (this.Rdev != null)
                    this.Rdev.Dispose();
                this.Rdev = other.Rdev.Clone();
                Assessment = other.Assessment;
            }
            /// <summary>
            /// Resets the row in place and keeps the same Content instances, so table cells that
            /// reference them also show the reset values.
            /// </summary>
            internal void DefaultValue()
            {
                Terminal = "1a-1n";
                Core.Value = 0;
                VDC.Value = 0;
                IDC.Value = 0;
                Rnom.Value = 0;
                Rmeas.Value = 0;
                Rcorr.Value = 0;
                // Rdev is reset to 0 here rather than to the Infinity text the constructor gives
                // it, so a reset row and a newly built row differ in this field.
                Rdev.Value = 0;
                this.Assessment = PolAssessment.Not_Tested;
            }
            /// <summary>
            /// Copies values into the Content instances this row already has, unlike the copy
            /// constructor, which replaces them. This keeps references held by data bindings valid.
            /// </summary>
            internal void Copy(CVT_Resistance_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;

                Terminal = other.Terminal;
                Core.Copy(other.Core);
                VDC.Copy(other.VDC);
                IDC.Copy(other.IDC);
                Rnom.Copy(other.Rnom);
                Rmeas.Copy(other.Rmeas);
                Rcorr.Copy(other.Rcorr);
                Rdev.Copy(other.Rdev);
                Assessment = other.Assessment;
            }
            #endregion :::::::: Constructrors ::::::::

            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public Arithmetic.Content Core { get; set; }
            public string Terminal { get; set; }
            public Arithmetic.Content VDC { get; set; }
            public Arithmetic.Content IDC { get; set; }
            public Arithmetic.Content Rnom { get; set; }
            public Arithmetic.Content Rmeas { get; set; }
            public Arithmetic.Content Rcorr { get; set; }
            public Arithmetic.Content Rdev { get; set; }
            public PolAssessment Assessment { get; set; }
            #endregion Properties

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_Resistance_Result(this);
            }
            #endregion ICloneable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Unlike GetErrors, this also clears the warnings of every Content member, not only
            /// the row's own list.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                if (this.Core != null)
                {
                    this.Core.ClearErrors();
                }
                if (this.VDC != null)
                {
                    this.VDC.ClearErrors();
                }
                if (this.IDC != null)
                {
                    this.IDC.ClearErrors();
                }
                if (this.Rnom != null)
                {
                    this.Rnom.ClearErrors();
                }
                if (this.Rmeas != null)
                {
                    this.Rmeas.ClearErrors();
                }
                if (this.Rcorr != null)
                {
                    this.Rcorr.ClearErrors();
                }
                if (this.Rdev != null)
                {
                    this.Rdev.ClearErrors();
                }
            }

            /// <summary>
            /// Returns only this row's own warnings, not those of its Content members.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// After disposal all Content members are null, so GetXml, Copy and DefaultValue throw.
            /// The warning list is cleared but kept.
            /// </summary>
            public void Dispose()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
                if (this.Core != null)
                {
                    this.Core.Dispose();
                    this.Core = null;
                }
                if (this.VDC != null)
                {
                    this.VDC.Dispose();
                    this.VDC = null;
                }
                if (this.IDC != null)
                {
                    this.IDC.Dispose();
                    this.IDC = null;
                }
                if (this.Rnom != null)
                {
                    this.Rnom.Dispose();
                    this.Rnom = null;
                }
                if (this.Rmeas != null)
                {
                    this.Rmeas.Dispose();
                    this.Rmeas = null;
                }
                if (this.Rcorr != null)
                {
                    this.Rcorr.Dispose();
                    this.Rcorr = null;
                }
                if (this.Rdev != null)
                {
                    this.Rdev.Dispose();
                    this.Rdev = null;
                }
                this.Assessment = this.Assessment;
            }
            #endregion IDisposable Members

            #region :::::::: IXmlProvider Members ::::::::
            /// <summary>
            /// Terminal and Assessment are written as text; every Content goes inside a wrapper
            /// named after its property, which LoadXml unwraps with FirstNode.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement header = new XElement(XName.Get("Result"));
                header.Add(new XElement(XName.Get("Terminal"), this.Terminal));
                header.Add(new XElement(XName.Get("Core"), this.Core.GetXml(false)));
                header.Add(new XElement(XName.Get("VDC"), this.VDC.GetXml(false)));
                header.Add(new XElement(XName.Get("IDC"), this.IDC.GetXml(false)));
                header.Add(new XElement(XName.Get("Rnom"), this.Rnom.GetXml(false)));
                header.Add(new XElement(XName.Get("Rmeas"), this.Rmeas.GetXml(false)));
                header.Add(new XElement(XName.Get("Rcorr"), this.Rcorr.GetXml(false)));
                header.Add(new XElement(XName.Get("Rdev"), this.Rdev.GetXml(false)));
                header.Add(new XElement(XName.Get("Assessment"), this.Assessment));
                return header;
            }

            //Load to project xml
            public void LoadXml(XElement xElement)
            {
                string elementTagName = "Result";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                case "Terminal":
                                    // node.Value joins all text below the element, so an empty
                                    // Terminal element loads as an empty string, not null.
                                    this.Terminal = node.Value;
                                    break;
                                case "Core":
                                    this.Core.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "VDC":
                                    this.VDC.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "IDC":
                                    this.IDC.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Rnom":
                                    this.Rnom.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Rmeas":
                                    this.Rmeas.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Rcorr":
                                    this.Rcorr.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Rdev":
                                    this.Rdev.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Assessment":
                                    // Enum.Parse throws on an unknown assessment name, which ends
                                    // this row's loading through the catch; the ratio row uses
                                    // TryParse instead and falls back to Not_Tested.
                                    this.Assessment = (PolAssessment)Enum.Parse(typeof(PolAssessment), node.Value);
                                    break;
                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement.Name.LocalName,
                                Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_Resistance_Result Class

        #region :::::::: CVT_Resistance Class ::::::::
        /// <summary>
        /// Winding resistance test settings: test current and settle time. dt_CVT_Resistance holds
        /// the result rows, and MagneticResult is the working copy of the selected row.
        /// </summary>
        public class CVT_Resistance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// The nameplate object shared with the other sections. CVT_Resistance_DataTable reads
            /// its first row and CVT_Resistance_Rnom scans all of its rows.
            /// </summary>
            public CVT_TestObject TestObject { get; set; }
            public Arithmetic.Content Itest { get; set; }
            public Arithmetic.Content StateTime { get; set; }
            /// <summary>
            /// Not written by GetXml or read by LoadXml, and not part of ClearErrors or GetErrors;
            /// only the copy constructor carries it over, so a saved and reloaded project gets a
            /// fresh InsertModel.
            /// </summary>
            public InsertModel InsertCoreMode { get; set; }
            /// <summary>
            /// Set to 0 by the constructor and restored by LoadXml. No method of this class checks
            /// it against the table size.
            /// </summary>
            public int SelectedRowIndexOfTable { get; set; }
            public DataTable dt_CVT_Resistance { get; set; }
            /// <summary>
            /// A separate working row that is never added to dt_CVT_Resistance. SetMagneticResult
            /// copies a table row's values into it, and GetXml saves it in its own MagneticResult
            /// element.
            /// </summary>
            public CVT_Resistance_Result MagneticResult { get; set; }
            /// <summary>
            /// This flag is saved and loaded here only; this class does not read it.
            /// </summary>
            public bool DontChangeHardwareSettings { get; set; }
            #endregion Properties

            #region :::::::: Constructors ::::::::
            /// <summary>
            /// Needs a test object whose dt_TestObject already holds at least one row, because
            /// CVT_Resistance_DataTable reads row 0.
            /// </summary>
            public CVT_Resistance(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CVT_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                // The test current defaults to 1, with a maximum of 32 and a minimum of 0.
                this.Itest = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, 32, 0);
                // The settle time defaults to 5, with a minimum of 0.001.
                this.StateTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5, Constants.DoubleMax, 0.001);
                this.MagneticResult = new CVT_Resistance_Result(this.XRioData, HardwareData, this.GlobalSetting, TestObject);
                // Nominal resistance comes from the nameplate, so it is shown read-only on the
                // working copy. SetMagneticResult sets this again after every copy.
                this.MagneticResult.Rnom.ReadOnly = true;
                // The table must exist before CVT_Resistance_DataTable adds the starting row: core
                // 1, terminal "1a - 1n" and Rnom taken from nameplate row 0, which is 0.1 for a
                // fresh test object.
                Initialize_DataTable();
                CVT_Resistance_DataTable();
                this.SelectedRowIndexOfTable = 0;
                this.InsertCoreMode = new InsertModel(XRioData, HardwareData, GlobalSetting);
                DontChangeHardwareSettings = false;
            }

            //COPY CONSTRUCTOR
            public CVT_Resistance(CVT_Resistance other)
            {
                if (this.ErrorWarnings != null)
                {
                    this.ErrorWarnings.Clear();
                }
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                // TestObject stays other's reference, so a section cloned on its own reads the
                // same nameplate table as its source.
                this.TestObject = other.TestObject;
                this.Itest = other.Itest.Clone();
                this.StateTime = other.StateTime.Clone();
                this.MagneticResult = (CVT_Resistance_Result)other.MagneticResult.Clone();
                Initialize_DataTable();
                // Rows are rebuilt in other's order from clones of each colObject result, so this
                // table refers to new result objects.
                foreach (DataRow row in other.dt_CVT_Resistance.Rows)
                    AddRow((CVT_Resistance_Result)((CVT_Resistance_Result)row[colCVTResistance.colObject.ToString()]).Clone());
                this.InsertCoreMode = (InsertModel)other.InsertCoreMode.Clone();
                this.SelectedRowIndexOfTable = other.SelectedRowIndexOfTable;
                this.DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }

            /// <summary>
            /// Loads the working copy from the given row, or resets it when the index is -1 or past
            /// the end. Copy replaces everything in MagneticResult, including the read-only flag,
            /// so the flag is set again afterwards.
            /// </summary>
            public void SetMagneticResult(int rowIndex = -1)
            {
                // Example with three rows: index 2 copies the last row, while 3 or -1 resets the
                // working row. Any other negative index passes both tests, and the Rows indexer
                // throws.
                if (rowIndex != -1 && dt_CVT_Resistance.Rows.Count > rowIndex)
                {
                    // as gives null when the cell does not hold a CVT_Resistance_Result, and Copy
                    // then fails on its first access to the null argument.
                    this.MagneticResult.Copy(dt_CVT_Resistance.Rows[rowIndex][colCVTResistance.colObject.ToString()] as CVT_Resistance_Result);
                }
                else
                {
                    this.MagneticResult.DefaultValue();
                }
                this.MagneticResult.Rnom.ReadOnly = true;
            }

            private void Initialize_DataTable()
            {
                // Column names come from colCVTResistance. AddRow, SetMagneticResult and GetXml
                // index cells by these same names, so renaming a member of that enum changes the
                // table layout.
                dt_CVT_Resistance = new DataTable();
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colCore.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colTerminal.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colVDC.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colIDC.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colRnom.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colRmeas.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colRcorr.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colRdev.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colAssessmentR.ToString(), typeof(object));
                dt_CVT_Resistance.Columns.Add(colCVTResistance.colObject.ToString(), typeof(object));
            }

            /// <summary>
            /// Appends at the end. The colObject column holds the row's result object, and
            /// SetMagneticResult reads it from there.
            /// </summary>
            public void AddRow(CVT_Resistance_Result data)
            {
                DataRow newRow = dt_CVT_Resistance.NewRow();
                newRow[colCVTResistance.colCore.ToString()] = data.Core;
                // The Terminal and Assessment cells hold the values at insert time; later
                // assignments to the result's Terminal or Assessment do not reach these cells.
                newRow[colCVTResistance.colTerminal.ToString()] = data.Terminal;
                newRow[colCVTResistance.colVDC.ToString()] = data.VDC;
                newRow[colCVTResistance.colIDC.ToString()] = data.IDC;
                newRow[colCVTResistance.colRnom.ToString()] = data.Rnom;
                newRow[colCVTResistance.colRmeas.ToString()] = data.Rmeas;
                newRow[colCVTResistance.colRcorr.ToString()] = data.Rcorr;
                newRow[colCVTResistance.colRdev.ToString()] = data.Rdev;
                newRow[colCVTResistance.colAssessmentR.ToString()] = data.Assessment;
                newRow[colCVTResistance.colObject.ToString()] = data;
                dt_CVT_Resistance.Rows.Add(newRow);
            }

            /// <summary>
            /// Adds a row numbered by the current count, for example "2a - 2n" when one row already
            /// exists. Its nominal resistance is always taken from the first nameplate row.
            /// </summary>
            public void CVT_Resistance_DataTable()
            {
                CVT_Resistance_Result obj = new CVT_Resistance_Result(XRioData, HardwareData, this.GlobalSetting, TestObject);
                int k = dt_CVT_Resistance.Rows.Count;
                #region NEW
                {
                    // Every new row starts on core 1 while the terminal text counts up, so a
                    // second row reads core 1 with terminal "2a - 2n".
                    obj.Core.Value = 1;
                    obj.Terminal = (1 + k).ToString() + "a - " + (1 + k).ToString() + "n";
                    // Row 0 of dt_TestObject must exist; an empty nameplate table makes the
                    // indexer throw. If the cell does not hold a Content, the as cast gives null
                    // and reading Value throws.
                    obj.Rnom.Value = (this.TestObject.dt_TestObject.Rows[0][colCVTTestObject.colRnom.ToString()] as Arithmetic.Content).Value;
                }
                #endregion NEW
                AddRow(obj);
            }

            /// <summary>
            /// Removes the row at the given index unless the index is 1000 or the table would be
            /// left empty. A value of -1 is not filtered here and throws.
            /// </summary>
            public void CVT_Resistance_DataTable_DeleteRows(int SelectedRows)
            {
                if (SelectedRows != 1000)
                {
                    DataRow dr = dt_CVT_Resistance.Rows[SelectedRows];
                    if ((dt_CVT_Resistance.Rows.Count) != 1)
                    {
                        dt_CVT_Resistance.Rows.Remove(dr);
                    }
                }
            }

            /// <summary>
            /// Walks backwards so that removing a row does not shift the indexes still to be
            /// visited. One row always remains.
            /// </summary>
            public void RemoveAll()
            {
                for (int i = dt_CVT_Resistance.Rows.Count - 1; i >= 0; i--)
                {
                    RemoveAt(i);
                }
            }

            public void RemoveAt(int SelectedRows)
            {
                // The values 1000 and -1 mean "no selection" and are ignored. The last remaining
                // row is never removed.
                if (SelectedRows != 1000 && SelectedRows != -1)
                {
                    DataRow dr = dt_CVT_Resistance.Rows[SelectedRows];

                    if ((dt_CVT_Resistance.Rows.Count) != 1)
                    {
                        dt_CVT_Resistance.Rows.Remove(dr);
                    }
                }
            }
            #endregion Constructors

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Clears the section, the test current, the settle time and the working row; the rows
            /// of dt_CVT_Resistance keep their warnings.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.Itest?.ClearErrors();
                this.StateTime?.ClearErrors();
                this.MagneticResult?.ClearErrors();
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_Resistance(this);
            }
            #endregion ICloneable Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// Releases only the warning list and the shared references. Itest, StateTime,
            /// MagneticResult and the table rows are not disposed, and the TestObject reference is
            /// kept.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (ErrorWarnings != null)
                    {
                        ErrorWarnings.Clear();
                        ErrorWarnings = null;
                    }
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {
                }
            }
            #endregion IDisposable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Combines this section's warnings with those of the test current, the settle time and
            /// the working row.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // Only the working row's warnings are gathered; the rows of dt_CVT_Resistance are
                // not visited.
                List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
                errorWarnings.AddRange(Itest.GetErrors());
                errorWarnings.AddRange(this.StateTime.GetErrors());
                errorWarnings.AddRange(MagneticResult.GetErrors());
                return errorWarnings;
            }

            #endregion IErrorWarningProvider Members

            #region :::::::: IXmlProvider Members ::::::::
            /// <summary>
            /// dt_CVT_Resistance is written as a dt_CVT_Resistance element with one Result per row,
            /// the layout LoadXml reads.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement header = new XElement(XName.Get("ResistanceTest"));
                // The Select is enumerated when the XElement constructor runs, so each row's XML
                // is built here, in table order, and becomes one Result child.
                header.Add(new XElement(XName.Get("dt_CVT_Resistance"), dt_CVT_Resistance.Rows.Cast<DataRow>().Select(r => (r[colCVTResistance.colObject.ToString()] as CVT_Resistance_Result).GetXml(forReport))));
                header.Add(new XElement(XName.Get("Itest"), this.Itest.GetXml(forReport)));
                header.Add(new XElement(XName.Get("StateTime"), this.StateTime.GetXml(forReport)));
                header.Add(new XElement(XName.Get("MagneticResult"), this.MagneticResult.GetXml(forReport)));
                header.Add(new XElement(XName.Get("SelectedRowIndexOfTable"), this.SelectedRowIndexOfTable));
                header.Add(new XElement(XName.Get("DontChangeHardwareSettings"), this.DontChangeHardwareSettings));
                return header;
            }

            //Load to project xml
            public void LoadXml(XElement xElement)
            {
                string elementTagName = "ResistanceTest";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                //old compatibility
                                case "TempCorrection":
                                    break;
                                case "Itest":
                                    Itest.LoadXmlParse(node);
                                    break;
                                case "StateTime":
                                    StateTime.LoadXmlParse(node);
                                    break;
                                case "MagneticResult":
                                    // MagneticResult reads whatever element comes first inside its
                                    // wrapper, and CVT_Resistance_Result.LoadXml then checks that
                                    // its name is Result. A null first node passes the cast, makes
                                    // that LoadXml throw from its catch, and this method's catch
                                    // turns it into a warning.
                                    this.MagneticResult.LoadXml((XElement)node.FirstNode);
                                    break;
                                case "VDC":
                                    // The flat VDC, IDC, Rnom and Rdev elements write straight
                                    // into the working row, so a file holding both these and a
                                    // MagneticResult element ends up with whichever came later.
                                    this.MagneticResult.VDC.LoadXmlParse(node);
                                    break;
                                case "IDC":
                                    this.MagneticResult.IDC.LoadXmlParse(node);
                                    break;
                                case "Rnom":
                                    this.MagneticResult.Rnom.LoadXmlParse(node);
                                    break;
                                // The old name ResistanceAct maps to the measured resistance.
                                case "ResistanceAct":
                                case "Rmeas":
                                    this.MagneticResult.Rmeas.LoadXmlParse(node);
                                    break;
                                // The old name Rref maps to the corrected resistance.
                                case "Rref":
                                    this.MagneticResult.Rcorr.LoadXmlParse(node);
                                    break;
                                case "Rdev":
                                    this.MagneticResult.Rdev.LoadXmlParse(node);
                                    break;
                                case "SelectedRowIndexOfTable":
                                    // The value is parsed as a double and truncated, so 2.9
                                    // becomes 2.
                                    SelectedRowIndexOfTable = (int)Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                    break;
                                case "dt_CVT_Resistance":
                                    // The table is emptied before the saved rows go in, so a saved
                                    // table with no Result children leaves no rows; the one-row
                                    // minimum kept by RemoveAt does not apply to loading.
                                    Utilities.DisposeClear(dt_CVT_Resistance.Rows);
                                    // Only child elements named Result become rows; other children
                                    // are skipped without a warning.
                                    var rows = node.Elements(XName.Get("Result")).ToList();
                                    for (int i = 0; i < rows.Count; i++)
                                    {
                                        // Each row starts from constructor defaults, so a saved
                                        // Result without Rdev keeps the Infinity text and one
                                        // without Assessment keeps Not_Tested.
                                        CVT_Resistance_Result _data = new CVT_Resistance_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                                        _data.LoadXml(rows[i]);
                                        AddRow(_data);
                                    }
                                    break;
                                case "DontChangeHardwareSettings": DontChangeHardwareSettings = Utilities.ParseBool(node, elementTagName, ErrorWarnings); break;
                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }

            /// <summary>
            /// Copies the nominal resistance into every resistance row whose Core value, written as
            /// text, equals a nameplate CoreNumber. Example: Core 2 becomes "2" and matches
            /// nameplate core "2"; Core 2.5 becomes "2.5", matches nothing, and that row keeps its
            /// old Rnom. When several nameplate rows share a core number, the last one wins.
            /// </summary>
            public void CVT_Resistance_Rnom()
            {
                for(int i = 0; i < dt_CVT_Resistance.Rows.Count; i++)
                {
                    CVT_Resistance_Result data_Resistance = dt_CVT_Resistance.Rows[i][colCVTResistance.colObject.ToString()] as CVT_Resistance_Result;
                    for (int j = 0; j < TestObject.dt_TestObject.Rows.Count; j++)
                    {
                        CVT_TestObject_Result data_TestObject = TestObject.dt_TestObject.Rows[j][colCVTTestObject.colObject.ToString()] as CVT_TestObject_Result;
                        // Double.ToString gives "1" for 1.0, so whole-number cores compare equal
                        // to nameplate texts such as "1"; a nameplate text with a leading zero,
                        // like "01", does not match.
                        if(data_TestObject.CoreNumber.SText == data_Resistance.Core.Value.ToString())
                        {
                            double prim = data_TestObject.PrimFactor.ToString() == "Sqrt3" ? Math.Sqrt(3) : data_TestObject.PrimFactor.ToString() == "_3" ? 3 : 1;
                            double sec = data_TestObject.SecFactor.ToString() == "Sqrt3" ? Math.Sqrt(3) : data_TestObject.SecFactor.ToString() == "_3" ? 3 : 1;
                            data_Resistance.Rnom.Value = data_TestObject.Rnom.Value;
                        }
                    }
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_Resistance Class

        #region :::::::: CVT_UK_Result Class ::::::::
        /// <summary>
        /// One short-circuit impedance row: nominal uk with its base power and voltage, the
        /// measured current, voltage and phase, the Rk, Xk and Zk values derived from them, and the
        /// calculated uk, referred uk and deviation.
        /// </summary>
        public class CVT_UK_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Constructrors ::::::::
            /// <summary>
            /// The phase and tap voltage parameters are not used in this constructor.
            /// </summary>
            public CVT_UK_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CVT_TestObject testObject,
                                        TransPhase phase = TransPhase.PhaseA, string tapVoltage = "")
            {
                ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                // Defaults to "1a-1n"; UK_DataTable overwrites it with the spaced, numbered form
                // such as "2a - 2n".
                Terminal = "1a-1n";
                Core = new Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Integer, this.XRioData);
                // Frequency gets no value here; UK_DataTable sets 50 on rows it creates, while
                // rows read from a file take the saved value.
                Frequency = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Frequency, this.XRioData);
                // UkNom, BasePower and BaseVoltage are created with a format type only, without
                // the default and limit arguments that the measured fields below receive.
                UkNom = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData);
                BasePower = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Power_S, this.XRioData);
                BaseVoltage = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData);
                Iact = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vmeas = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vphase = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Angle, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Rk = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Xk = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Zk = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Ukcalc = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Ukcalcref = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Ukdev = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
            }

            //COPY CONSTRUCTOR
            public CVT_UK_Result(CVT_UK_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.Terminal = other.Terminal;
                if (this.Core != null)
                    this.Core.Dispose();
                this.Core = other.Core.Clone();

                if (this.Frequency != null)
                    this.Frequency.Dispose();
                this.Frequency = other.Frequency.Clone();

                if (this.UkNom != null)
                    this.UkNom.Dispose();
                this.UkNom = other.UkNom.Clone();

                if (this.BasePower != null)
                    this.BasePower.Dispose();
                this.BasePower = other.BasePower.Clone();

                if (this.BaseVoltage != null)
                    this.BaseVoltage.Dispose();
                this.BaseVoltage = other.BaseVoltage.Clone();

                if (this.Iact != null)
                    this.Iact.Dispose();
                this.Iact = other.Iact.Clone();

                if (this.Vmeas != null)
                    this.Vmeas.Dispose();
                this.Vmeas = other.Vmeas.Clone();

                if (this.Vphase != null)
                    this.Vphase.Dispose();
                this.Vphase = other.Vphase.Clone();

                if (this.Rk != null)
                    this.Rk.Dispose();
                this.Rk = other.Rk.Clone();

                if (this.Xk != null)
                    this.Xk.Dispose();
                this.Xk = other.Xk.Clone();

                if (this.Zk != null)
                    this.Zk.Dispose();
                this.Zk = other.Zk.Clone();

                if (this.Ukcalc != null)
                    this.Ukcalc.Dispose();
                this.Ukcalc = other.Ukcalc.Clone();
                
                if (this.Ukcalcref != null)
                    this.Ukcalcref.Dispose();
                this.Ukcalcref = other.Ukcalcref.Clone();

                if (this.Ukdev != null)
                    this.Ukdev.Dispose();
                this.Ukdev = other.Ukdev.Clone();
            }
            /// <summary>
            /// Resets the values in place and keeps the Content instances. The Terminal text is
            /// left unchanged.
            /// </summary>
            internal void DefaultValue()
            {
                Core.Value = 0;
                Frequency.Value = 0;
                UkNom.Value = 0;
                BasePower.Value = 0;
                BaseVoltage.Value = 0;
                Iact.Value = 0;
                Vmeas.Value = 0;
                Vphase.Value = 0;
                Rk.Value = 0;
                Xk.Value = 0;
                Zk.Value = 0;
                Ukcalc.Value = 0;
                Ukcalcref.Value = 0;
                Ukdev.Value = 0;
            }
            /// <summary>
            /// Copies values into the existing Content instances, so references held by table cells
            /// or bindings stay valid.
            /// </summary>
            internal void Copy(CVT_UK_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.Terminal = other.Terminal;
                Core.Copy(other.Core);
                Frequency.Copy(other.Frequency);
                UkNom.Copy(other.UkNom);
                BasePower.Copy(other.BasePower);
                BaseVoltage.Copy(other.BaseVoltage);
                Iact.Copy(other.Iact);
                Vmeas.Copy(other.Vmeas);
                Vphase.Copy(other.Vphase);
                Rk.Copy(other.Rk);
                Xk.Copy(other.Xk);
                Zk.Copy(other.Zk);
                Ukcalc.Copy(other.Ukcalc);
                Ukcalcref.Copy(other.Ukcalcref);
                Ukdev.Copy(other.Ukdev);
            }
            #endregion :::::::: Constructrors ::::::::

            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            public string Terminal { get; set; }
            public Arithmetic.Content Core { get; set; }
            public Arithmetic.Content Frequency { get; set; }
            public Arithmetic.Content UkNom { get; set; }
            public Arithmetic.Content BasePower { get; set; }
            public Arithmetic.Content BaseVoltage { get; set; }
            public Arithmetic.Content Iact { get; set; }
            public Arithmetic.Content Vmeas { get; set; }
            public Arithmetic.Content Vphase { get; set; }
            public Arithmetic.Content Rk { get; set; }
            public Arithmetic.Content Xk { get; set; }
            public Arithmetic.Content Zk { get; set; }
            public Arithmetic.Content Ukcalc { get; set; }
            public Arithmetic.Content Ukcalcref { get; set; }
            public Arithmetic.Content Ukdev { get; set; }
            #endregion Properties

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_UK_Result(this);
            }
            #endregion ICloneable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Core is not among the members cleared here.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                if (this.Frequency != null)
                {
                    this.Frequency.ClearErrors();
                }
                if (this.UkNom != null)
                {
                    this.UkNom.ClearErrors();
                }
                if (this.BasePower != null)
                {
                    this.BasePower.ClearErrors();
                }
                if (this.BaseVoltage != null)
                {
                    this.BaseVoltage.ClearErrors();
                }
                if (this.Iact != null)
                {
                    this.Iact.ClearErrors();
                }
                if (this.Vmeas != null)
                {
                    this.Vmeas.ClearErrors();
                }
                if (this.Vphase != null)
                {
                    this.Vphase.ClearErrors();
                }
                if (this.Rk != null)
                {
                    this.Rk.ClearErrors();
                }
                if (this.Xk != null)
                {
                    this.Xk.ClearErrors();
                }
                if (this.Zk != null)
                {
                    this.Zk.ClearErrors();
                }
                if (this.Ukcalc != null)
                {
                    this.Ukcalc.ClearErrors();
                }
                if (this.Ukcalcref != null)
                {
                    this.Ukcalcref.ClearErrors();
                }
                if (this.Ukdev != null)
                {
                    this.Ukdev.ClearErrors();
                }
            }

            /// <summary>
            /// Core's warnings are not included.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
                errorWarnings.AddRange(Frequency.GetErrors());
                errorWarnings.AddRange(UkNom.GetErrors());
                errorWarnings.AddRange(BasePower.GetErrors());
                errorWarnings.AddRange(BaseVoltage.GetErrors());
                errorWarnings.AddRange(Iact.GetErrors());
                errorWarnings.AddRange(Vmeas.GetErrors());
                errorWarnings.AddRange(Vphase.GetErrors());
                errorWarnings.AddRange(Rk.GetErrors());
                errorWarnings.AddRange(Xk.GetErrors());
                errorWarnings.AddRange(Zk.GetErrors());
                errorWarnings.AddRange(Ukcalc.GetErrors());
                errorWarnings.AddRange(Ukcalcref.GetErrors());
                errorWarnings.AddRange(Ukdev.GetErrors());
                return errorWarnings;
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// Core is neither disposed nor set to null here; all other Content members are.
            /// </summary>
            public void Dispose()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
                if (this.Frequency != null)
                {
                    this.Frequency.Dispose();
                    this.Frequency = null;
                }
                if (this.UkNom != null)
                {
                    this.UkNom.Dispose();
                    this.UkNom = null;
                }
                if (this.BasePower != null)
                {
                    this.BasePower.Dispose();
                    this.BasePower = null;
                }
                if (this.BaseVoltage != null)
                {
                    this.BaseVoltage.Dispose();
                    this.BaseVoltage = null;
                }
                if (this.Iact != null)
                {
                    this.Iact.Dispose();
                    this.Iact = null;
                }
                if (this.Vmeas != null)
                {
                    this.Vmeas.Dispose();
                    this.Vmeas = null;
                }
                if (this.Vphase != null)
                {
                    this.Vphase.Dispose();
                    this.Vphase = null;
                }
                if (this.Rk != null)
                {
                    this.Rk.Dispose();
                    this.Rk = null;
                }
                if (this.Xk != null)
                {
                    this.Xk.Dispose();
                    this.Xk = null;
                }
                if (this.Zk != null)
                {
                    this.Zk.Dispose();
                    this.Zk = null;
                }
                if (this.Ukcalc != null)
                {
                    this.Ukcalc.Dispose();
                    this.Ukcalc = null;
                }
                if (this.Ukcalcref != null)
                {
                    this.Ukcalcref.Dispose();
                    this.Ukcalcref = null;
                }
                if (this.Ukdev != null)
                {
                    this.Ukdev.Dispose();
                    this.Ukdev = null;
                }
            }
            #endregion IDisposable Members

            #region :::::::: IXmlProvider Members ::::::::
            public XElement GetXml(bool forReport = false)
            {
                // Fields are written in the same order as the dt_CVT_UK columns. LoadXml matches
                // them by name, so their order does not matter when reading.
                XElement header = new XElement(XName.Get("Result"));
                header.Add(new XElement(XName.Get("Terminal"), this.Terminal));
                header.Add(new XElement(XName.Get("Core"), this.Core.GetXml(false)));
                header.Add(new XElement(XName.Get("Frequency"), this.Frequency.GetXml(false)));
                header.Add(new XElement(XName.Get("UkNom"), this.UkNom.GetXml(false)));
                header.Add(new XElement(XName.Get("BasePower"), this.BasePower.GetXml(false)));
                header.Add(new XElement(XName.Get("BaseVoltage"), this.BaseVoltage.GetXml(false)));
                header.Add(new XElement(XName.Get("Iact"), this.Iact.GetXml(false)));
                header.Add(new XElement(XName.Get("Vmeas"), this.Vmeas.GetXml(false)));
                header.Add(new XElement(XName.Get("Vphase"), this.Vphase.GetXml(false)));
                header.Add(new XElement(XName.Get("Rk"), this.Rk.GetXml(false)));
                header.Add(new XElement(XName.Get("Xk"), this.Xk.GetXml(false)));
                header.Add(new XElement(XName.Get("Zk"), this.Zk.GetXml(false)));
                header.Add(new XElement(XName.Get("Ukcalc"), this.Ukcalc.GetXml(false)));
                header.Add(new XElement(XName.Get("Ukcalcref"), this.Ukcalcref.GetXml(false)));
                header.Add(new XElement(XName.Get("Ukdev"), this.Ukdev.GetXml(false)));
                return header;
            }

            //Load to project xml
            public void LoadXml(XElement xElement)
            {
                // Accepts only an element named Result; CVT_UK decides which children of its table
                // element reach this method.
                string elementTagName = "Result";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                case "Terminal":
                                    this.Terminal = node.Value;
                                    break;
                                case "Core":
                                    this.Core.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Frequency":
                                    this.Frequency.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "UkNom":
                                    this.UkNom.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "BasePower":
                                    this.BasePower.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "BaseVoltage":
                                    this.BaseVoltage.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Iact":
                                    this.Iact.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Vmeas":
                                    this.Vmeas.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Vphase":
                                    this.Vphase.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Rk":
                                    this.Rk.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Xk":
                                    this.Xk.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Zk":
                                    this.Zk.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Ukcalc":
                                    this.Ukcalc.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Ukcalcref":
                                    this.Ukcalcref.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Ukdev":
                                    this.Ukdev.LoadXml(node.FirstNode as XElement);
                                    break;
                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement.Name.LocalName,
                                Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_UK_Result Class

        #region :::::::: CVT_UK Class ::::::::
        /// <summary>
        /// Short-circuit impedance test settings. dt_CVT_UK holds the result rows, and
        /// MagneticResult is the working copy of the selected row.
        /// </summary>
        public class CVT_UK : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public CVT_TestObject TestObject { get; set; }
            public Arithmetic.Content Itest { get; set; }
            public Arithmetic.Content StateTime { get; set; }
            /// <summary>
            /// A flag that GetXml saves and LoadXml restores through Utilities.ParseBool; no
            /// calculation in this class reads it.
            /// </summary>
            public bool Temperature { get; set; }
            public CVT_UK_Result MagneticResult { get; set; }
            public DataTable dt_CVT_UK { get; set; }

            /*---Direction---*/
            public TTRDirection Direction { get; set; }
            /// <summary>
            /// Unlike InsertCoreMode in the resistance section, this model is saved by GetXml,
            /// restored by LoadXml and included in ClearErrors and GetErrors.
            /// </summary>
            public InsertModel InsertTapMode { get; set; }
            public int SelectedRowIndexOfTable { get; set; }
            public bool DontChangeHardwareSettings { get; set; }
            #endregion Properties

            #region :::::::: Constructors ::::::::
            /// <summary>
            /// Unlike the resistance test, no default row is added here; the table starts empty
            /// until UK_DataTable runs.
            /// </summary>
            public CVT_UK(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CVT_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                // The test current defaults to 1, with a maximum of 32.
                this.Itest = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, 32, Constants.DoubleMin);
                // The settle time defaults to 1, with a minimum of 0.001 and no explicit maximum.
                this.StateTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, 0.001);
                this.MagneticResult = new CVT_UK_Result(this.XRioData, hardwareData, this.GlobalSetting, TestObject);
                // Tap insertion defaults to the Specific mode.
                this.InsertTapMode = new InsertModel(XRioData, HardwareData, this.GlobalSetting) { InsertMode = InsertModes.Specific };
                // The selected index starts at 0 even though the table holds no rows until
                // UK_DataTable runs or a file is loaded.
                this.SelectedRowIndexOfTable = 0;
                this.Temperature = false;
                InitialTrans_UK_DataTable();
                this.Direction = TTRDirection.PriSec;
                this.DontChangeHardwareSettings = false;
            }

            //COPY CONSTRUCTOR
            public CVT_UK(CVT_UK other)
            {
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.TestObject = other.TestObject;
                this.StateTime = other.StateTime.Clone();
                this.Itest = other.Itest.Clone();
                this.MagneticResult = (CVT_UK_Result)other.MagneticResult.Clone();
                InitialTrans_UK_DataTable();
                foreach (DataRow row in other.dt_CVT_UK.Rows)
                    Uk_Add((CVT_UK_Result)((CVT_UK_Result)row[colCVTUK.colObject.ToString()]).Clone());
                this.Temperature = other.Temperature;

                this.Direction = other.Direction;
                this.SelectedRowIndexOfTable = other.SelectedRowIndexOfTable;
                this.InsertTapMode = (InsertModel)other.InsertTapMode.Clone();
                this.DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }

            /// <summary>
            /// Loads the working copy from the given row, or resets it when the index is -1 or past
            /// the end.
            /// </summary>
            public void SetMagneticResult(int rowIndex = -1)
            {
                if (rowIndex != -1 && dt_CVT_UK.Rows.Count > rowIndex)
                {
                    this.MagneticResult.Copy(dt_CVT_UK.Rows[rowIndex][colCVTUK.colObject.ToString()] as CVT_UK_Result);
                }
                else
                {
                    this.MagneticResult.DefaultValue();
                }
            }

            private void InitialTrans_UK_DataTable()
            {
                dt_CVT_UK = new DataTable();
                dt_CVT_UK.Columns.Add(colCVTUK.colCore_UK.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colTerminal_UK.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colFrequency.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colUkNom.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colBasePower.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colBaseVoltage.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colIact.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colVmeas.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colVPhase.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colRk.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colXk.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colZk.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colUkcalc.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colUkcalcref.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colUkdev.ToString(), typeof(object));
                dt_CVT_UK.Columns.Add(colCVTUK.colObject.ToString(), typeof(object));
            }

            public void RemoveAll()
            {
                for (int i = dt_CVT_UK.Rows.Count - 1; i >= 0; i--)
                {
                    RemoveAt(i);
                }
            }

            /// <summary>
            /// Releases the row's contents through Utilities.DisposeClear before removing it. An
            /// index that is too large is ignored, but a negative index is not checked here.
            /// </summary>
            public void Remove(int index)
            {
                // Unlike RemoveAt, this can take out the only row and leave the table empty.
                // Example with two rows: index 2 is ignored, and index 1 removes the last row.
                if (dt_CVT_UK.Rows.Count > index)
                {
                    Utilities.DisposeClear(dt_CVT_UK.Rows[index]);
                    dt_CVT_UK.Rows.RemoveAt(index);
                }
            }

            /// <summary>
            /// The values 1000 and -1 mean "no selection" and are ignored. The last remaining row
            /// is never removed.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index != 1000 && index != -1)
                {
                    DataRow dr = dt_CVT_UK.Rows[index];
                    if ((dt_CVT_UK.Rows.Count) != 1)
                    {
                        dt_CVT_UK.Rows.Remove(dr);
                    }
                }
            }

            /// <summary>
            /// Appends one row: each column holds the result's own Content or a value copy, and
            /// colObject holds the result itself, which SetMagneticResult, GetXml and the copy
            /// constructor read back.
            /// </summary>
            public void Uk_Add(CVT_UK_Result data)
            {
                var newRow = this.dt_CVT_UK.NewRow();
                newRow[colCVTUK.colCore_UK.ToString()] = data.Core;
                newRow[colCVTUK.colTerminal_UK.ToString()] = data.Terminal;
                newRow[colCVTUK.colFrequency.ToString()] = data.Frequency;
                newRow[colCVTUK.colUkNom.ToString()] = data.UkNom;
                newRow[colCVTUK.colBasePower.ToString()] = data.BasePower;
                newRow[colCVTUK.colBaseVoltage.ToString()] = data.BaseVoltage;
                newRow[colCVTUK.colIact.ToString()] = data.Iact;
                newRow[colCVTUK.colVmeas.ToString()] = data.Vmeas;
                newRow[colCVTUK.colVPhase.ToString()] = data.Vphase;
                newRow[colCVTUK.colRk.ToString()] = data.Rk;
                newRow[colCVTUK.colXk.ToString()] = data.Xk;
                newRow[colCVTUK.colZk.ToString()] = data.Zk;
                newRow[colCVTUK.colUkcalc.ToString()] = data.Ukcalc;
                newRow[colCVTUK.colUkcalcref.ToString()] = data.Ukcalcref;
                newRow[colCVTUK.colUkdev.ToString()] = data.Ukdev;
                newRow[colCVTUK.colObject.ToString()] = data;
                this.dt_CVT_UK.Rows.Add(newRow);
            }

            /// <summary>
            /// Adds a row with core 1 and frequency 50. The terminal text is numbered by the
            /// current count, for example "1a - 1n" for an empty table.
            /// </summary>
            public void UK_DataTable()
            {
                CVT_UK_Result obj = new CVT_UK_Result(XRioData, HardwareData, GlobalSetting, this.TestObject, TransPhase.PhaseA, "");
                int k = dt_CVT_UK.Rows.Count;

                obj.Core.Value = 1;
                // With two rows already present k is 2, so the new terminal reads "3a - 3n", while
                // its core is still 1.
                obj.Terminal = (1 + k).ToString() + "a - " + (1 + k).ToString() + "n";
                obj.Frequency.Value = 50;

                Uk_Add(obj);
            }
            #endregion Constructors

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Clears the section, both settings, the working row and the tap insert model; the
            /// rows of dt_CVT_UK keep their warnings.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.StateTime?.ClearErrors();
                this.Itest?.ClearErrors();
                this.MagneticResult?.ClearErrors();
                this.InsertTapMode?.ClearErrors();
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_UK(this);
            }
            #endregion ICloneable Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// Releases the settings, the working row and the table rows. Any exception is
            /// swallowed, so the steps after a failing one are skipped.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (ErrorWarnings != null)
                    {
                        ErrorWarnings.Clear();
                        ErrorWarnings = null;
                    }
                    if (StateTime != null)
                    {
                        this.StateTime.Dispose();
                        StateTime = null;
                    }
                    if (Itest != null)
                    {
                        this.Itest.Dispose();
                        Itest = null;
                    }
                    if (MagneticResult != null)
                    {
                        this.MagneticResult.Dispose();
                        MagneticResult = null;
                    }
                    if (InsertTapMode != null)
                    {
                        this.InsertTapMode.Dispose();
                        InsertTapMode = null;
                    }
                    // The null-conditional check lets a second Dispose pass through: every member
                    // is already null, so each step is skipped and nothing throws.
                    if (dt_CVT_UK?.Rows != null)
                        Utilities.DisposeClear(dt_CVT_UK.Rows);
                    dt_CVT_UK = null;
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {
                }
            }
            #endregion IDisposable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Only the working row's warnings are gathered, not those of the rows in dt_CVT_UK.
            /// After Dispose the list and members are null, and this call throws.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
                errorWarnings.AddRange(this.StateTime.GetErrors());
                errorWarnings.AddRange(Itest.GetErrors());
                errorWarnings.AddRange(MagneticResult.GetErrors());
                errorWarnings.AddRange(this.InsertTapMode.GetErrors());
                return errorWarnings;
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IXmlProvider Members ::::::::
            /// <summary>
            /// The element name is UKPercent, not UK. The parent wraps it in a UK element. The
            /// result table is written as a dt_CVT_UK element with one Result per row, the layout
            /// LoadXml reads.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement header = new XElement(XName.Get("UKPercent"));
                header.Add(new XElement(XName.Get("dt_CVT_UK"), dt_CVT_UK.Rows.Cast<DataRow>().Select(r => (r[colCVTUK.colObject.ToString()] as CVT_UK_Result).GetXml(forReport))));
                header.Add(new XElement(XName.Get("StateTime"), this.StateTime.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Itest"), this.Itest.GetXml(forReport)));
                header.Add(new XElement(XName.Get("MagneticResult"), this.MagneticResult.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Temperature"), this.Temperature));
                header.Add(new XElement(XName.Get("SelectedRowIndexOfTable"), this.SelectedRowIndexOfTable));
                // The insert model is wrapped one level deep, and LoadXml hands the wrapper's
                // first node to InsertTapMode.LoadXml.
                header.Add(new XElement(XName.Get("InsertTapMode"), this.InsertTapMode.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Direction"), this.Direction));
                header.Add(new XElement(XName.Get("DontChangeHardwareSettings"), this.DontChangeHardwareSettings));
                return header;
            }

            //Load to project xml
            public void LoadXml(XElement xElement)
            {
                string elementTagName = "UKPercent";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                case "StateTime":
                                    this.StateTime.LoadXmlParse(node);
                                    break;
                                case "Itest":
                                    this.Itest.LoadXmlParse(node);
                                    break;
                                case "MagneticResult":
                                    this.MagneticResult.LoadXml((XElement)node.FirstNode);
                                    break;
                                case "Temperature":
                                    Temperature = Utilities.ParseBool(node, elementTagName, ErrorWarnings);
                                    break;
                                case "SelectedRowIndexOfTable":
                                    // The value is parsed as a double and truncated to an int.
                                    SelectedRowIndexOfTable = (int)Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                    break;
                                case "InsertTapMode":
                                    // Casting a null first node gives null and passes it on; a
                                    // text or comment first node makes the cast throw, and the
                                    // catch logs one warning for UKPercent.
                                    InsertTapMode.LoadXml((XElement)node.FirstNode);
                                    break;
                                case "Direction":
                                    this.Direction = (TTRDirection)Enum.Parse(typeof(TTRDirection), node.Value);
                                    break;
                                case "dt_CVT_UK":
                                    // The rows present before loading are released first; the
                                    // saved Result children are then appended in file order with
                                    // Uk_Add.
                                    Utilities.DisposeClear(dt_CVT_UK.Rows);
                                    var rows = node.Elements(XName.Get("Result")).ToList();
                                    for (int i = 0; i < rows.Count; i++)
                                    {
                                        // Loaded rows start from constructor defaults, so unlike
                                        // rows from UK_DataTable they get a frequency of 50 only
                                        // when the file holds one.
                                        CVT_UK_Result _data = new CVT_UK_Result(XRioData, HardwareData, GlobalSetting, TestObject, TransPhase.PhaseA, "");
                                        _data.LoadXml(rows[i]);
                                        Uk_Add(_data);
                                    }
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(node, elementTagName, ErrorWarnings);
                                    break;
                                // The flat names from Iact to Ukdev are read into the working row
                                // so that older layouts without a MagneticResult element still
                                // load.
                                case "Iact":
                                    MagneticResult.Iact.LoadXmlParse(node);
                                    break;
                                case "Vmeas":
                                    MagneticResult.Vmeas.LoadXmlParse(node);
                                    break;
                                case "Vphase":
                                MagneticResult.Vphase.LoadXmlParse(node);
                                break;
                                case "Rk":
                                MagneticResult.Rk.LoadXmlParse(node);
                                break;
                                case "Xk":
                                MagneticResult.Xk.LoadXmlParse(node);
                                break;
                                case "Zk":
                                MagneticResult.Zk.LoadXmlParse(node);
                                break;
                                case "Ukcalc":
                                MagneticResult.Ukcalc.LoadXmlParse(node);
                                break;
                                case "Ukcalcref":
                                MagneticResult.Ukcalcref.LoadXmlParse(node);
                                break;
                                case "Ukdev":
                                MagneticResult.Ukdev.LoadXmlParse(node);
                                break;
                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_UK Class

        #region :::::::: CVT_Excitation Class ::::::::
        /// <summary>
        /// Excitation test settings and measured values: test voltage, frequency, settle time,
        /// demagnetisation time and level, and the ammeter range.
        /// </summary>
        public class CVT_Excitation : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public CVT_TestObject TestObject { get; set; }
            public Arithmetic.Content Vtest { get; set; }
            public Arithmetic.Content StateTime { get; set; }
            public Arithmetic.Content Iexc { get; set; }
            public Arithmetic.Content Vexc { get; set; }
            public Arithmetic.Content Frequency { get; set; }
            public Arithmetic.Content DeMagTime { get; set; }
            public Arithmetic.Content DeMagVol { get; set; }
            public CTEXCtMeasurmentModes Ampermeter { get; set; }
            public bool DontChangeHardwareSettings { get; set; }
            #endregion Properties

            #region :::::::: Constructors ::::::::
            /// <summary>
            /// Defaults: 1 for the test voltage (max 450), 10 for the frequency (range 3 to 60), 15
            /// for the settle time, 10 for the demagnetisation time (max 450) and 30 for the
            /// demagnetisation level (range 5 to 100). The ammeter starts on the high current
            /// range.
            /// </summary>
            public CVT_Excitation(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CVT_TestObject testObject)
            {
                #region :::::::: Container ::::::::
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                #endregion Container
                ErrorWarnings = new List<ErrorWarning>();
                #region :::::::: Start Values ::::::::
                Vtest = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, 450, Constants.DoubleMin);
                Frequency = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Frequency, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 10, 60, 3);
                StateTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 15);
                Vexc = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Iexc = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                DeMagTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 10, 450, Constants.DoubleMin);
                DeMagVol = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 30, 100, 5);
                Ampermeter = CTEXCtMeasurmentModes.HighCurrent;
                DontChangeHardwareSettings = false;
                #endregion Start Values
            }

            //COPY CONSTRUCTOR
            public CVT_Excitation(CVT_Excitation other)
            {
                #region :::::::: Container ::::::::
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                // This copy clones the test object instead of sharing it. CVTTest's copy
                // constructor then replaces that clone with its shared one, while an Excitation
                // cloned on its own keeps a private copy of the nameplate data.
                this.TestObject = (CVT_TestObject)other.TestObject.Clone();
                #endregion Container
                #region :::::::: End Values ::::::::
                StateTime = other.StateTime.Clone();
                Vtest = other.Vtest.Clone();
                Iexc = other.Iexc.Clone();
                Vexc = other.Vexc.Clone();
                Frequency = other.Frequency.Clone();
                DeMagTime = other.DeMagTime.Clone();
                DeMagVol = other.DeMagVol.Clone();
                Ampermeter = other.Ampermeter;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                #endregion End Values
            }
            #endregion Constructors

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Only the section's own list is cleared; the Content members are left untouched.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_Excitation(this);
            }
            #endregion ICloneable Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// Releases only the warning list and the shared references; the Content members and
            /// the test object reference are kept.
            /// </summary>
            public void Dispose()
            {
                #region :::::::: Container ::::::::
                try
                {
                    if (ErrorWarnings != null)
                    {
                        ErrorWarnings.Clear();
                        ErrorWarnings = null;
                    }
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {
                }
                #endregion Container
            }
            #endregion IDisposable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Only the section's own warnings are returned; those of its Content members are not
            /// included.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IXmlProvider Members ::::::::
            /// <summary>
            /// Each Content is given forReport, although CVTTest calls this method with false.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement header = new XElement(XName.Get("Excitation"));
                #region :::::::: End Values ::::::::
                header.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Vtest"), Vtest.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Iexc"), Iexc.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Vexc"), Vexc.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Frequency"), Frequency.GetXml(forReport)));
                header.Add(new XElement(XName.Get("DeMagTime"), DeMagTime.GetXml(forReport)));
                header.Add(new XElement(XName.Get("DeMagVol"), DeMagVol.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Ampermeter"), Ampermeter));
                header.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                #endregion End Values
                return header;
            }

            //Load to project xml
            public void LoadXml(XElement xElement)
            {
                // Has no legacy names: any child that GetXml does not write gets an unknown
                // element warning, and reading goes on with the next child.
                string elementTagName = "Excitation";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                case "StateTime":
                                {
                                        StateTime.LoadXmlParse(node);
                                    break;
                                }
                                case "Vtest":
                                {
                                        Vtest.LoadXmlParse(node);
                                    break;
                                }
                                case "Iexc":
                                {
                                        Iexc.LoadXmlParse(node);
                                    break;
                                }
                                case "Vexc":
                                {
                                        Vexc.LoadXmlParse(node);
                                    break;
                                }
                                case "Frequency":
                                {
                                        Frequency.LoadXmlParse(node);
                                    break;
                                }

                                case "DeMagTime":
                                {
                                        DeMagTime.LoadXmlParse(node);
                                    break;
                                }

                                case "DeMagVol":
                                {
                                        DeMagVol.LoadXmlParse(node);
                                    break;
                                }
                                case "Ampermeter":
                                {
                                    // An unknown ammeter mode name throws, and the catch turns it
                                    // into a single warning.
                                    Ampermeter = (CTEXCtMeasurmentModes)Enum.Parse(typeof(CTEXCtMeasurmentModes), node.Value);
                                    break;
                                }
                                case "DontChangeHardwareSettings":
                                {
                                    DontChangeHardwareSettings = Utilities.ParseBool(node, elementTagName, ErrorWarnings);
                                    break;
                                }
                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_Excitation Class

        #region :::::::: CVT_Ratio_Polarity_Result Class ::::::::
        /// <summary>
        /// One ratio and polarity row, for one core and one phase: the applied and expected
        /// secondary voltages, the measured voltage, the nominal and actual ratio with their
        /// deviation, the phase values with the deviation in minutes, the polarity check text and
        /// the assessment.
        /// </summary>
        public class CVT_Ratio_Polarity_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Constructrors ::::::::
            public CVT_Ratio_Polarity_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                // Core text compared with the nameplate CoreNumber text in
                // CVT_Ratio_Vcalc_WithCurrent and CVTAssessment. The match is exact, so "1" and
                // "01" count as different cores.
                CoreNumber = new Arithmetic.Content("1", this.XRioData);
                // The Phase text holds the description of a TransPhase value. AddRow fills it from
                // TransPhase.GetDescription.
                Phase = new Arithmetic.Content("A", this.XRioData);
                // The old flat CVT_Ratio_VTest value is loaded into this field of the first table
                // row by CVT_Ratio_Polarity.LoadXml.
                VTestAct = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // CVT_Ratio_Vcalc_WithCurrent writes VTest divided by the nominal ratio here, and
                // SetMagneticResult sets the maximum of the working row's Vsec.
                Vsec = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vmeas = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // Set by CVT_Ratio_Vcalc_WithCurrent from the nameplate row with the same core
                // text; it stays 0 while no such row exists.
                RatioNom = new Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Double, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                RatioAct = new Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Double, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // CVTAssessment compares the absolute value with the ratio limits in percent, so
                // -0.15 and 0.15 get the same result.
                RatioDev = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                PhaseNom = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Angle, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                PhaseAct = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Angle, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // The phase deviation uses the Minute format, and CVTAssessment compares it
                // against limits given in minutes.
                PhaseDev = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Minute, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // PolCheck starts as the description of Not_Tested. CVTAssessment later writes the
                // enum name (ToString), not the description.
                PolCheck = TestState.Not_Tested.GetDescription();
                this.Assessment = PolAssessment.Not_Tested;
            }

            //COPY CONSTRUCTOR
            public CVT_Ratio_Polarity_Result(CVT_Ratio_Polarity_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                if (this.CoreNumber != null)
                    this.CoreNumber.Dispose();
                this.CoreNumber = other.CoreNumber.Clone();
                if (this.Phase != null)
                    this.Phase.Dispose();
                this.Phase = other.Phase.Clone();
                if (this.VTestAct != null)
                    this.VTestAct.Dispose();
                this.VTestAct = other.VTestAct.Clone();
                if (this.Vsec != null)
                    this.Vsec.Dispose();
                this.Vsec = other.Vsec.Clone();
                if (this.Vmeas != null)
                    this.Vmeas.Dispose();
                this.Vmeas = other.Vmeas.Clone();
                if (this.RatioNom != null)
                    this.RatioNom.Dispose();
                this.RatioNom = other.RatioNom.Clone();
                if (this.RatioAct != null)
                    this.RatioAct.Dispose();
                this.RatioAct = other.RatioAct.Clone();
                if (this.RatioDev != null)
                    this.RatioDev.Dispose();
                this.RatioDev = other.RatioDev.Clone();
                if (this.PhaseNom != null)
                    this.PhaseNom.Dispose();
                this.PhaseNom = other.PhaseNom.Clone();
                if (this.PhaseAct != null)
                    this.PhaseAct.Dispose();
                this.PhaseAct = other.PhaseAct.Clone();
                if (this.PhaseDev != null)
                    this.PhaseDev.Dispose();
                this.PhaseDev = other.PhaseDev.Clone();
                this.PolCheck = other.PolCheck;
                this.Assessment = other.Assessment;
            }

            /// <summary>
            /// Copies values into the existing Content instances, so references held by table cells
            /// stay valid.
            /// </summary>
            public void Copy(CVT_Ratio_Polarity_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                CoreNumber.Copy(other.CoreNumber);
                Phase.Copy(other.Phase);
                VTestAct.Copy(other.VTestAct);
                Vsec.Copy(other.Vsec);
                Vmeas.Copy(other.Vmeas);
                RatioNom.Copy(other.RatioNom);
                RatioAct.Copy(other.RatioAct);
                RatioDev.Copy(other.RatioDev);
                PhaseNom.Copy(other.PhaseNom);
                PhaseAct.Copy(other.PhaseAct);
                PhaseDev.Copy(other.PhaseDev);
                this.PolCheck = other.PolCheck;
                this.Assessment = other.Assessment;
            }

            /// <summary>
            /// Resets to core 1, phase A, all values 0 and not tested, keeping the same Content
            /// instances.
            /// </summary>
            public void DefaultValue()
            {
                CoreNumber.SText = "1";
                Phase.SText = "A";
                VTestAct.Value = 0;
                Vsec.Value = 0;
                Vmeas.Value = 0;
                RatioNom.Value = 0;
                RatioAct.Value = 0;
                RatioDev.Value = 00;
                PhaseNom.Value = 00;
                PhaseAct.Value = 0;
                PhaseDev.Value = 00;
                this.PolCheck = TestState.Not_Tested.GetDescription();
                this.Assessment = PolAssessment.Not_Tested;
            }

            #endregion Constructrors

            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public Arithmetic.Content CoreNumber { get; set; }
            public Arithmetic.Content Phase { get; set; }
            public Arithmetic.Content VTestAct { get; set; }
            public Arithmetic.Content Vsec { get; set; }
            public Arithmetic.Content Vmeas { get; set; }
            public Arithmetic.Content RatioNom { get; set; }
            public Arithmetic.Content RatioAct { get; set; }
            public Arithmetic.Content RatioDev { get; set; }
            public Arithmetic.Content PhaseNom { get; set; }
            public Arithmetic.Content PhaseAct { get; set; }
            public Arithmetic.Content PhaseDev { get; set; }
            public string PolCheck { get; set; }
            public PolAssessment Assessment { get; set; }
            #endregion Properties

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_Ratio_Polarity_Result(this);
            }
            #endregion ICloneable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// VTestAct is not among the members cleared here.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                if (this.CoreNumber != null)
                {
                    this.CoreNumber.ClearErrors();
                }
                if (this.Phase != null)
                {
                    this.Phase.ClearErrors();
                }
                if (this.Vsec != null)
                {
                    this.Vsec.ClearErrors();
                }
                if (this.Vmeas != null)
                {
                    this.Vmeas.ClearErrors();
                }
                if (this.RatioNom != null)
                {
                    this.RatioNom.ClearErrors();
                }
                if (this.RatioAct != null)
                {
                    this.RatioAct.ClearErrors();
                }
                if (this.RatioDev != null)
                {
                    this.RatioDev.ClearErrors();
                }
                if (this.PhaseNom != null)
                {
                    this.PhaseNom.ClearErrors();
                }
                if (this.PhaseAct != null)
                {
                    this.PhaseAct.ClearErrors();
                }
                if (this.PhaseDev != null)
                {
                    this.PhaseDev.ClearErrors();
                }
            }

            /// <summary>
            /// Only the row's own warnings are returned; those of its Content members are not
            /// included.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// CoreNumber and Phase are neither disposed nor set to null here; the other Content
            /// members are.
            /// </summary>
            public void Dispose()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
                if (this.VTestAct != null)
                {
                    this.VTestAct.Dispose();
                    this.VTestAct = null;
                }
                if (this.Vsec != null)
                {
                    this.Vsec.Dispose();
                    this.Vsec = null;
                }
                if (this.Vmeas != null)
                {
                    this.Vmeas.Dispose();
                    this.Vmeas = null;
                }
                if (this.RatioNom != null)
                {
                    this.RatioNom.Dispose();
                    this.RatioNom = null;
                }
                if (this.RatioAct != null)
                {
                    this.RatioAct.Dispose();
                    this.RatioAct = null;
                }
                if (this.RatioDev != null)
                {
                    this.RatioDev.Dispose();
                    this.RatioDev = null;
                }
                if (this.PhaseNom != null)
                {
                    this.PhaseNom.Dispose();
                    this.PhaseNom = null;
                }
                if (this.PhaseAct != null)
                {
                    this.PhaseAct.Dispose();
                    this.PhaseAct = null;
                }
                if (this.PhaseDev != null)
                {
                    this.PhaseDev.Dispose();
                    this.PhaseDev = null;
                }
                this.PolCheck = this.PolCheck;
                this.Assessment = this.Assessment;
            }
            #endregion IDisposable Members

            #region :::::::: IXmlProvider Members ::::::::
            public XElement GetXml(bool forReport = false)
            {
                // PolCheck is written as plain text, so either the description form set by the
                // constructor or the enum-name form set by CVTAssessment survives a save and load
                // unchanged.
                XElement header = new XElement(XName.Get("Result"));
                header.Add(new XElement(XName.Get("CoreNumber"), this.CoreNumber.GetXml(false)));
                header.Add(new XElement(XName.Get("Phase"), this.Phase.GetXml(false)));
                header.Add(new XElement(XName.Get("VTestAct"), this.VTestAct.GetXml(false)));
                header.Add(new XElement(XName.Get("Vsec"), this.Vsec.GetXml(false)));
                header.Add(new XElement(XName.Get("Vmeas"), this.Vmeas.GetXml(false)));
                header.Add(new XElement(XName.Get("RatioNom"), this.RatioNom.GetXml(false)));
                header.Add(new XElement(XName.Get("RatioAct"), this.RatioAct.GetXml(false)));
                header.Add(new XElement(XName.Get("RatioDev"), this.RatioDev.GetXml(false)));
                header.Add(new XElement(XName.Get("PhaseNom"), this.PhaseNom.GetXml(false)));
                header.Add(new XElement(XName.Get("PhaseAct"), this.PhaseAct.GetXml(false)));
                header.Add(new XElement(XName.Get("PhaseDev"), this.PhaseDev.GetXml(false)));
                header.Add(new XElement(XName.Get("PolCheck"), this.PolCheck));
                header.Add(new XElement(XName.Get("Assessment"), this.Assessment));
                return header;
            }

            /// <summary>
            /// Reads one ratio Result element.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string elementTagName = "Result";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                case "CoreNumber":
                                    this.CoreNumber.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Phase":
                                    this.Phase.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "VTestAct":
                                    this.VTestAct.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Vsec":
                                    this.Vsec.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Vmeas":
                                    this.Vmeas.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioNom":
                                    this.RatioNom.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioAct":
                                    this.RatioAct.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioDev":
                                    this.RatioDev.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseNom":
                                    this.PhaseNom.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseAct":
                                    this.PhaseAct.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseDev":
                                    this.PhaseDev.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PolCheck":
                                    this.PolCheck = node.Value;
                                    break;
                                case "Assessment":
                                    PolAssessment ass = PolAssessment.Not_Tested;
                                    // An Assessment name that cannot be parsed leaves Not_Tested
                                    // in place instead of throwing.
                                    Enum.TryParse(node.Value, out ass);
                                    this.Assessment = ass;
                                    break;
                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement.Name.LocalName,
                                Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_Ratio_Polarity_Result Class

        #region :::::::: CVT_Ratio_Polarity Class ::::::::
        /// <summary>
        /// Ratio and polarity test settings. dt_Ratio holds three rows per core, one for each
        /// phase, and MagneticResult is the working copy of the selected row.
        /// </summary>
        public class CVT_Ratio_Polarity : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public CVT_TestObject TestObject { get; set; }
            /// <summary>
            /// Used in two places: CVT_Ratio_Vcalc_WithCurrent divides it by each row's nominal
            /// ratio, and CVTAssessment expresses it as a percentage of the rated primary phase
            /// voltage.
            /// </summary>
            public Arithmetic.Content VTest { get; set; }
            public Arithmetic.Content StateTime { get; set; }
            /// <summary>
            /// Of this class's calculations, only SetMagneticResult branches on it, where _10 can
            /// lower the maximum of the working row's Vsec.
            /// </summary>
            public CVTActiveBinary _1st_Binary { get; set; }
            /// <summary>
            /// Saved and loaded as a plain double; the old element name CVT_Ratio_Vact is read into
            /// it as well.
            /// </summary>
            public double Vact { get; set; }
            public bool CalibrationState { get; set; }
            /// <summary>
            /// Passed to InsertCoreMode.GetListForAdd as the current selection and clamped into
            /// range by AddRow.
            /// </summary>
            public int SelectedRowIndexOfTable { get; set; }
            public InsertModel InsertCoreMode { get; set; }
            public DataTable dt_Ratio { get; set; }
            public bool DontChangeHardwareSettings { get; set; }
            /// <summary>
            /// Picks the limits CVTAssessment applies: measuring limits only, protection limits
            /// only, or both for PM. Any other value leaves each row's assessment unchanged.
            /// </summary>
            public CVTRatioAssessment ChoiceAssessment { get; set; }
            public CVT_Ratio_Polarity_Result MagneticResult { get; set; }
            #endregion Properties

            #region :::::::: Constructors ::::::::
            public CVT_Ratio_Polarity(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CVT_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                #region :::::::: Container ::::::::
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                #endregion Container
                #region :::::::: Start Values ::::::::
                // The test voltage defaults to 50, with a range of 0 to 450.
                VTest = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 50, 450, 0);
                // The settle time defaults to 0.3, with a minimum of 0.001.
                StateTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.3, Constants.DoubleMax, 0.001);
                // With _01, the default, SetMagneticResult gives the working row's Vsec a maximum
                // of 180.
                _1st_Binary = CVTActiveBinary._01;
                ChoiceAssessment = CVTRatioAssessment.Protection;
                SelectedRowIndexOfTable = 0;
                // The ratio section keeps the InsertModel defaults, whereas the UK section
                // switches its model to Specific; AddRow reads InsertPosition, SortBy, InsertMode
                // and SortDirection from it.
                this.InsertCoreMode = new InsertModel(XRioData, HardwareData, this.GlobalSetting);
                DontChangeHardwareSettings = false;
                // The table starts empty. Rows are added only by AddRow or by loading.
                Initialize_DataTable();
                MagneticResult = new CVT_Ratio_Polarity_Result(XRioData, hardwareData, this.GlobalSetting);
                #endregion Start Values
            }

            //COPY CONSTRUCTOR
            public CVT_Ratio_Polarity(CVT_Ratio_Polarity other)
            {
                #region :::::::: Container ::::::::

                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.TestObject = other.TestObject;
                #endregion Container
                #region :::::::: End Values ::::::::
                VTest = other.VTest.Clone();
                StateTime = other.StateTime.Clone();
                this._1st_Binary = other._1st_Binary;
                this.ChoiceAssessment = other.ChoiceAssessment;
                this.SelectedRowIndexOfTable = other.SelectedRowIndexOfTable;
                this.InsertCoreMode = (InsertModel)other.InsertCoreMode.Clone();
                this.DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                this.Vact = other.Vact;
                this.CalibrationState = other.CalibrationState;
                this.MagneticResult = (CVT_Ratio_Polarity_Result)other.MagneticResult.Clone();
                Initialize_DataTable();
                // Each cloned row is inserted at the current count, which appends, so other's row
                // order is kept.
                foreach (DataRow row in other.dt_Ratio.Rows)
                    AddRow((CVT_Ratio_Polarity_Result)((CVT_Ratio_Polarity_Result)row[colCVTRatio.colObject.ToString()]).Clone(), dt_Ratio.Rows.Count);
                #endregion End Values
            }

            private void Initialize_DataTable()
            {
                dt_Ratio = new DataTable();
                dt_Ratio.Columns.Add(colCVTRatio.colCoreNumber.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colPhase.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colVTestAct.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colVsec.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colVmeas.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colRatioNom.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colRatioAct.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colRatioDev.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colPhaseNom.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colPhaseAct.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colPhaseDev.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colPolCheck.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colAssessment.ToString(), typeof(object));
                dt_Ratio.Columns.Add(colCVTRatio.colObject.ToString(), typeof(object));
            }

            /// <summary>
            /// Builds three rows (A, B, C) for each core returned by InsertCoreMode and inserts
            /// them as one block. Afterwards it recomputes the nominal ratio and the expected
            /// secondary voltage for every row.
            /// </summary>
            public void AddRow()
            {                     
                int newSelectIndex = 0;
                // GetListForAdd picks the cores to add from the nameplate table and returns the
                // insert position through newSelectIndex.
                var sortedList = InsertCoreMode.GetListForAdd(dt_Ratio.Rows.Count, TestObject.dt_TestObject, colCVTTestObject.colCoreNumber.ToString(), SelectedRowIndexOfTable, ref newSelectIndex);
                // When GetListForAdd returns no cores, nothing is inserted and the nominal values
                // of the existing rows are not recalculated.
                if (sortedList.Count > 0)
                {
                    #region ::: check if new line is after the last phase ::
                    // Rows come in blocks of three, so the insert position is moved to a block
                    // boundary. Example with position 4: inserting below moves it to 4 + 3 - 1 =
                    // 6; inserting above moves it to 4 - 1 = 3.
                    if (newSelectIndex % 3 != 0)
                    {
                        // An InsertPosition other than these two leaves newSelectIndex where
                        // GetListForAdd put it, inside a block.
                        switch (InsertCoreMode.InsertPosition)
                        {
                            case InsertPosition.BelowSelected:
                                newSelectIndex += 3 - newSelectIndex % 3;
                                break;
                            case InsertPosition.AboveSelected:
                                newSelectIndex -= newSelectIndex % 3;
                                break;
                        }
                    }
                    #endregion

                    // SelectedRowIndexOfTable is clamped to the table's range here. This method
                    // does not use it after that.
                    if (SelectedRowIndexOfTable < 0)
                        SelectedRowIndexOfTable = 0;
                    if (SelectedRowIndexOfTable >= dt_Ratio.Rows.Count && dt_Ratio.Rows.Count > 0)
                    {
                        SelectedRowIndexOfTable = dt_Ratio.Rows.Count - 1;
                    }
                        
                    // Three rows are made per core, so two cores give six rows written from
                    // newSelectIndex onwards.
                    int coresCount = sortedList.Count;
                    for (int i = 0; i < coresCount * 3; i++)
                    {
                        CVT_Ratio_Polarity_Result data_Ratio = new CVT_Ratio_Polarity_Result(XRioData, HardwareData, GlobalSetting);

                        // Sorting by phase writes all A rows, then all B rows, then all C rows.
                        // Example with two cores [c0, c1]: A c0, A c1, then B c1, B c0 (the middle
                        // group runs in reverse), then C c0, C c1.
                        if (InsertCoreMode.SortBy == SortBy.Phase)
                        {
                            if (i < coresCount) //first lines
                            {
                                // The core text is the ToString of each list entry's Value, so it
                                // must produce the same text as the nameplate CoreNumber for the
                                // later lookups to match.
                                data_Ratio.CoreNumber.SText = sortedList[i].Value.ToString();
                                // In Specific mode with SortDirection Down, the first and last
                                // groups swap phases, so the block runs C, B, A.
                                data_Ratio.Phase.SText = (InsertCoreMode.InsertMode == InsertModes.Specific && InsertCoreMode.SortDirection == SortDirection.Down) 
                                                        ? TransPhase.PhaseC.GetDescription() : TransPhase.PhaseA.GetDescription();
                            }
                            else if (i < 2 * coresCount) //middle lines
                            {
                                // For i = coresCount the index is coresCount - 1, the last core,
                                // and it counts down to 0 at i = 2·coresCount - 1.
                                data_Ratio.CoreNumber.SText = sortedList[(2 * coresCount) - (i + 1)].Value.ToString();
                                data_Ratio.Phase.SText = TransPhase.PhaseB.GetDescription();
                            }
                            else //last lines
                            {
                                // For i = 2·coresCount the index is 0, so the last group runs in
                                // the original core order again.
                                data_Ratio.CoreNumber.SText = sortedList[i - 2 * coresCount].Value.ToString();
                                data_Ratio.Phase.SText = (InsertCoreMode.InsertMode == InsertModes.Specific && InsertCoreMode.SortDirection == SortDirection.Down) 
                                                        ? TransPhase.PhaseA.GetDescription() : TransPhase.PhaseC.GetDescription();
                            }
                        }
                        else //if order by core
                        {
                            // Sorting by core writes three consecutive rows per core: i / 3 picks
                            // the core and i % 3 picks phase A, B or C.
                            data_Ratio.CoreNumber.SText = sortedList[i / 3].Value.ToString();
                            data_Ratio.Phase.SText = (i % 3) == 0 ? TransPhase.PhaseA.GetDescription() : (i % 3) == 1 ? TransPhase.PhaseB.GetDescription() : TransPhase.PhaseC.GetDescription();
                        }
                        // Each row goes in after the previous one, so the block keeps its order
                        // starting at newSelectIndex.
                        AddRow(data_Ratio, newSelectIndex);
                        newSelectIndex++;
                    }
                    // Recalculates every row in the table, not only the new ones, so nameplate or
                    // VTest changes made since the last call reach the older rows too.
                    CVT_Ratio_Vcalc_WithCurrent(); //calc RatioNom
                }
            }

            /// <summary>
            /// Inserts at pos instead of appending. pos must be between 0 and the row count, or
            /// InsertAt throws.
            /// </summary>
            public void AddRow(CVT_Ratio_Polarity_Result data, int pos)
            {
                DataRow newRow = dt_Ratio.NewRow();
                newRow[colCVTRatio.colCoreNumber.ToString()] = data.CoreNumber;
                newRow[colCVTRatio.colPhase.ToString()] = data.Phase;
                newRow[colCVTRatio.colVTestAct.ToString()] = data.VTestAct;
                newRow[colCVTRatio.colVsec.ToString()] = data.Vsec;
                newRow[colCVTRatio.colVmeas.ToString()] = data.Vmeas;
                newRow[colCVTRatio.colRatioNom.ToString()] = data.RatioNom;
                newRow[colCVTRatio.colRatioAct.ToString()] = data.RatioAct;
                newRow[colCVTRatio.colRatioDev.ToString()] = data.RatioDev;
                newRow[colCVTRatio.colPhaseNom.ToString()] = data.PhaseNom;
                newRow[colCVTRatio.colPhaseAct.ToString()] = data.PhaseAct;
                newRow[colCVTRatio.colPhaseDev.ToString()] = data.PhaseDev;
                // The PolCheck and Assessment cells hold values, not references; CVTAssessment
                // writes both cells again after it changes the result.
                newRow[colCVTRatio.colPolCheck.ToString()] = data.PolCheck;
                newRow[colCVTRatio.colAssessment.ToString()] = data.Assessment;
                newRow[colCVTRatio.colObject.ToString()] = data;
                dt_Ratio.Rows.InsertAt(newRow, pos);
            }

            public void RemoveAll()
            {
                // RemoveAt in this section has no one-row minimum, so this loop empties dt_Ratio.
                for (int i = dt_Ratio.Rows.Count - 1; i >= 0; i--)
                {
                    RemoveAt(i);
                }
            }

            /// <summary>
            /// Unlike the other sections, this one can remove the last row, so the table can become
            /// empty. A negative index is not filtered here.
            /// </summary>
            public void RemoveAt(int SelectedRows)
            {
                // Example with six rows: index 5 removes the last row, while 6 and 1000 are
                // ignored.
                if (dt_Ratio.Rows.Count > SelectedRows && SelectedRows != 1000)
                {
                    DataRow dr = dt_Ratio.Rows[SelectedRows];
                    dt_Ratio.Rows.Remove(dr);
                }
            }

            /// <summary>
            /// Recomputes the nominal ratio and the expected secondary voltage of each row from the
            /// nameplate row with the same core text. Rows without a matching core keep their old
            /// values.
            /// </summary>
            public void CVT_Ratio_Vcalc_WithCurrent()
            {
                for (int i = 0; i < dt_Ratio.Rows.Count; i++)
                {
                    CVT_Ratio_Polarity_Result data_Ratio = dt_Ratio.Rows[i][colCVTRatio.colObject.ToString()] as CVT_Ratio_Polarity_Result;
                    for (int j = 0; j < TestObject.dt_TestObject.Rows.Count; j++)
                    {
                        CVT_TestObject_Result data_TestObject = TestObject.dt_TestObject.Rows[j][colCVTTestObject.colObject.ToString()] as CVT_TestObject_Result;
                        // The core texts must be equal: core "2" matches only nameplate CoreNumber
                        // "2". When two nameplate rows share a number, the values of the later one
                        // are left in the row.
                        if (data_TestObject.CoreNumber.SText == data_Ratio.CoreNumber.SText)
                        {
                            // Only the enum names Sqrt3 and _3 are recognised: Sqrt3 gives √3, _3
                            // gives 3, and any other name gives 1.
                            double prim = data_TestObject.PrimFactor.ToString() == "Sqrt3" ? Math.Sqrt(3) : data_TestObject.PrimFactor.ToString() == "_3" ? 3 : 1;
                            double sec = data_TestObject.SecFactor.ToString() == "Sqrt3" ? Math.Sqrt(3) : data_TestObject.SecFactor.ToString() == "_3" ? 3 : 1;
                            // Worked example: 400000/√3 over 110/√3 gives a ratio of about
                            // 3636.36, so a test voltage of 50 V gives an expected secondary
                            // voltage of about 0.01375 V. A nameplate Vsec of 0 makes the ratio
                            // infinite and Vsec 0.
                            data_Ratio.Vsec.Value = VTest.Value / (data_TestObject.Vprim.Value / prim / (data_TestObject.Vsec.Value / sec));
                            // The same quotient as the divisor above. Example with PrimFactor
                            // Sqrt3 and a SecFactor name other than Sqrt3 or _3: 400000/√3 over
                            // 110 gives about 2099.46.
                            data_Ratio.RatioNom.Value = data_TestObject.Vprim.Value / prim / (data_TestObject.Vsec.Value / sec);
                        }
                    }
                }
            }

            /// <summary>
            /// Loads the working copy from the given row, or resets it when the index is -1 or past
            /// the end. The maximum for Vsec is then set from the active binary output.
            /// </summary>
            public void SetMagneticResult(int rowIndex)
            {
                // Example: under _10, a Vsec of 0.2 has a peak of about 0.283, so its maximum
                // drops to 0.18, while a Vsec of 0.1, with a peak of about 0.141, keeps 180. Under
                // any other binary output the maximum is 180.
                if (rowIndex != -1 && dt_Ratio.Rows.Count > rowIndex)
                {
                    MagneticResult.Copy(dt_Ratio.Rows[rowIndex][colCVTRatio.colObject.ToString()] as CVT_Ratio_Polarity_Result);
                }
                else
                {
                    MagneticResult.DefaultValue();
                }

                //check Active Output
                if (_1st_Binary == CVTActiveBinary._10 && MagneticResult.Vsec.Value * Math.Sqrt(2) > 0.18)
                    MagneticResult.Vsec.Max = 0.18;
                else
                    MagneticResult.Vsec.Max = 180;
            }
            #endregion Constructors

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Clears the section, the insert model and the two settings; the working row and the
            /// table rows keep their warnings.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                InsertCoreMode?.ClearErrors();
                VTest?.ClearErrors();
                StateTime?.ClearErrors();
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_Ratio_Polarity(this);
            }
            #endregion ICloneable Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// MagneticResult and the rows of dt_Ratio are not released here.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (ErrorWarnings != null)
                    {
                        ErrorWarnings.Clear();
                    }
                    // InsertCoreMode, VTest and StateTime are disposed through null-conditional
                    // calls, so a second Dispose finds them null and passes without throwing.
                    InsertCoreMode?.Dispose();
                    InsertCoreMode = null;
                    VTest?.Dispose();
                    VTest = null;
                    StateTime?.Dispose();
                    StateTime = null;
                    ErrorWarnings = null;
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {
                }
            }
            #endregion IDisposable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// Neither the working row nor the table rows are visited; only the section, the insert
            /// model and the two settings report.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
                errorWarnings.AddRange(InsertCoreMode.GetErrors());
                errorWarnings.AddRange(VTest.GetErrors());
                errorWarnings.AddRange(StateTime.GetErrors());
                return errorWarnings;
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IXmlProvider Members ::::::::
            /// <summary>
            /// dt_Ratio is written as a dt_CVT_Ratio element with one Result per row, the layout
            /// LoadXml reads.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement header = new XElement(XName.Get("RatioPolarityTest"));
                header.Add(new XElement(XName.Get("dt_CVT_Ratio"), dt_Ratio.Rows.Cast<DataRow>().Select(r => (r[colCVTRatio.colObject.ToString()] as CVT_Ratio_Polarity_Result).GetXml(forReport))));
                header.Add(new XElement(XName.Get("StateTime"), this.StateTime.GetXml(forReport)));
                header.Add(new XElement(XName.Get("VTest"), this.VTest.GetXml(forReport)));
                // _1st_Binary and ChoiceAssessment are written by enum name, the form the
                // Enum.Parse calls in LoadXml need.
                header.Add(new XElement(XName.Get("_1st_Binary"), this._1st_Binary));
                header.Add(new XElement(XName.Get("ChoiceAssessment"), ChoiceAssessment));
                header.Add(new XElement(XName.Get("CalibrationState"), this.CalibrationState));
                header.Add(new XElement(XName.Get("Vact"), Vact));
                header.Add(new XElement(XName.Get("SelectedRowIndexOfTable"), this.SelectedRowIndexOfTable));
                header.Add(new XElement(XName.Get("InsertCoreMode"), this.InsertCoreMode.GetXml(forReport)));
                header.Add(new XElement(XName.Get("DontChangeHardwareSettings"), this.DontChangeHardwareSettings));
                return header;
            }

            /// <summary>
            /// Supports the current layout and an older one, in which one result was stored as flat
            /// CVT_Ratio_* values.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string elementTagName = "RatioPolarityTest";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        // -1e16 stands for "not present in the file" for each old flat value.
                        double vtest = -1e16, vsec = -1e16, vmeas = -1e16, ratioNom = -1e16, ratioAct = -1e16, ratioDev = -1e16, phaseNom = -1e16, phaseAct = -1e16,
                                phaseDev = -1e16;
                        var nodes = xElement.FirstNode;
                        // Becomes true as soon as any old flat value is read, and triggers the
                        // copy into the first row after all children have been walked.
                        bool isTest = false;
                        while (nodes != null)
                        {
                            XElement node = (XElement)nodes;
                            switch (node.Name.LocalName)
                            {
                                // These old names are skipped without a warning.
                                case "CVT_Ratio_CoreNumber": break; //ummbenennung 
                                case "CVT_TestMethod": break;
                                case "CVT_Ratio_CoreType":
                                case "CVT_Ratio_Pro_Class":
                                case "CVT_Ratio_Meas_Class":
                                    break;
                                #region :::::::: old compatibilty for massage table ::::::::
                                case "CVT_Ratio_VTest":
                                    vtest = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                    break;
                                case "CVT_Ratio_VCalc":
                                    vsec = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                case "CVT_Ratio_Vmeas":
                                    vmeas = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                case "CVT_Ratio_Nom":
                                    ratioNom = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                case "CVT_Ratio_Act":
                                    ratioAct = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                case "CVT_Ratio_DevAct":
                                    ratioDev = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                case "CVT_Phase_Nom":
                                    phaseNom = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                case "CVT_Phase_Act":
                                    phaseAct = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                case "CVT_Phase_ActMinute":
                                    phaseDev = Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                     isTest = true;
                                      break;
                                #endregion
                                case "VTest":
                                    this.VTest.LoadXmlParse(node);
                                    break;
                                case "CVT_Ratio_StateTime":
                                case "StateTime":
                                    StateTime.LoadXmlParse(node);
                                    break;
                                case "CVT_Ratio_1st_Binary":
                                case "_1st_Binary":
                                    // The old and the new name fill the same property. An unknown
                                    // name throws, and the rest of the section is skipped through
                                    // the catch.
                                    _1st_Binary = (CVTActiveBinary)Enum.Parse(typeof(CVTActiveBinary), node.Value);
                                    break;
                                case "CalibrationState":
                                    CalibrationState = Utilities.ParseBool(node, elementTagName, ErrorWarnings);
                                    break;
                                case "CVT_Ratio_CalibrationState":
                                // The calibration flag is parsed only so that bad text causes a
                                // warning. The result is discarded, and CalibrationState is not
                                // changed.
                                case "CVT_Ratio": _ = bool.Parse(node.Value);
                                    break;
                                case "CVT_Ratio_Vact":
                                case "Vact":
                                    Vact =  Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(node, elementTagName, ErrorWarnings);
                                    break;
                                 case "SelectedRowIndexOfTable":
                                    // The value is parsed as a double and truncated to an int.
                                    SelectedRowIndexOfTable = (int)Utilities.ParseDouble(node, elementTagName, ErrorWarnings);
                                    break;
                                case "InsertCoreMode":
                                    InsertCoreMode.LoadXml((XElement)node.FirstNode);
                                    break;
                                case "ChoiceAssessment":
                                    ChoiceAssessment = (CVTRatioAssessment)Enum.Parse(typeof(CVTRatioAssessment), node.Value);
                                    break;
                                #region :::::::::::::::: Load Table :::::::::::::::::::::
                                case "dt_CVT_Ratio":
                                    Utilities.DisposeClear(dt_Ratio.Rows);
                                    // Each Result element is inserted at its own index, so the
                                    // saved order is kept.
                                    var rows = node.Elements(XName.Get("Result")).ToList();
                                    for (int i = 0; i < rows.Count; i++)
                                    {
                                        CVT_Ratio_Polarity_Result _data = new CVT_Ratio_Polarity_Result(XRioData, HardwareData, GlobalSetting);
                                        _data.LoadXml(rows[i]);
                                        AddRow(_data, i);
                                    }
                                    break;
                                #endregion ::::::::: DataTable Values ::::::::
                                default:
                                    ErrorWarnings.Add(
                                        new ErrorWarning(
                                            "Unknown element",
                                            elementTagName,
                                            node.Name.LocalName,
                                            Utilities.GetPath(node, "/", false),
                                            ErrorWarningTypes.Warning));
                                    break;
                            }
                            nodes = nodes.NextNode;
                        }

                        // This runs after all children are read, so the old flat values go to the
                        // first row whatever the element order. Nothing happens when no rows were
                        // loaded. Values missing from the file are written as -1e16.
                        if (isTest && dt_Ratio.Rows.Count > 0)
                        {
                            var row = dt_Ratio.Rows[0][colCVTRatio.colObject.ToString()] as CVT_Ratio_Polarity_Result;

                            // The first row is forced to core 1 and phase A, whatever it held,
                            // before the flat values are written over it.
                            row.CoreNumber.SText = "1";
                            row.Phase.SText = "A";
                            row.VTestAct.Value = vtest;
                            row.Vsec.Value = vsec;
                            row.Vmeas.Value = vmeas;
                            row.RatioNom.Value = ratioNom;
                            row.RatioAct.Value = ratioAct;
                            row.RatioDev.Value = ratioDev;
                            row.PhaseNom.Value = phaseNom;
                            row.PhaseAct.Value = phaseAct;
                            row.PhaseDev.Value = phaseDev;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }

            /// <summary>
            /// Sets the assessment and the polarity check of a row from the accuracy limits of its
            /// core's classes and writes both back into dt_Ratio at RowIndex. If no nameplate row
            /// has the same core text, the row is left unchanged.
            /// </summary>
            public void CVTAssessment(CVT_Ratio_Polarity_Result data, int RowIndex)
            {
                string core = data.CoreNumber.SText;
                // Stays 0 until a matching nameplate row is found; only the CVT protection branch
                // reads it.
                double RatioPrim = 0;
                // The limits are set again for every matching nameplate row, and the assessment
                // and the table cells are written inside the loop, so when several rows share the
                // core text the last match decides.
                double ratioDeviationM = 0, phaseDevM = 0, ratioDeviationP = 0, phaseDevP = 0;
                for (int i = 0; i < TestObject.dt_TestObject.Rows.Count; i++)
                {
                    CVT_TestObject_Result data_TestObject = TestObject.dt_TestObject.Rows[i][colCVTTestObject.colObject.ToString()] as CVT_TestObject_Result;
                    if (data_TestObject.CoreNumber.SText == data.CoreNumber.SText)
                    {
                        double PrimFactor = data_TestObject.PrimFactor.ToString() == "Sqrt3" ? Math.Sqrt(3) : data_TestObject.PrimFactor.ToString() == "_3" ? 3 : 1;
                        double SecFactor = data_TestObject.SecFactor.ToString() == "Sqrt3" ? Math.Sqrt(3) : data_TestObject.SecFactor.ToString() == "_3" ? 3 : 1;

                        // Test voltage as a percentage of the rated primary phase value. Example:
                        // 50 V against 400000/√3 ≈ 230940 V gives about 0.0217 %. For the CVT
                        // model this selects the wider protection limits at 2 % or below.
                        RatioPrim = (VTest.Value * 100) / (data_TestObject.Vprim.Value / PrimFactor);
                        switch (TestObject.CVT_TestObje_Model)
                        {
                            case CVTModel.VT:
                                // Limits are the ratio error in percent and the phase error in
                                // minutes. 1000000 stands for "no limit"; the class 3 phase limit
                                // and any unknown class use it.
                                if (data_TestObject.CLM == "0.1")
                                {
                                    ratioDeviationM = 0.1;
                                    phaseDevM = 5;
                                }
                                else if (data_TestObject.CLM == "0.2")
                                {
                                    ratioDeviationM = 0.2;
                                    phaseDevM = 10;
                                }
                                else if (data_TestObject.CLM == "0.5")
                                {
                                    ratioDeviationM = 0.5;
                                    phaseDevM = 20;
                                }
                                else if (data_TestObject.CLM == "1")
                                {
                                    ratioDeviationM = 1;
                                    phaseDevM = 40;
                                }
                                else if (data_TestObject.CLM == "3")
                                {
                                    ratioDeviationM = 3;
                                    phaseDevM = 1000000;
                                }
                                else
                                {
                                    ratioDeviationM = 1000000;
                                    phaseDevM = 1000000;
                                }
                                // For the VT model the test voltage level plays no part, so a 6P
                                // core is judged against 6 % and 240 minutes even at 0.02 % of
                                // rated voltage.
                                if (data_TestObject.CLP == "3P")
                                {
                                    ratioDeviationP = 3;
                                    phaseDevP = 120;
                                }
                                else if (data_TestObject.CLP == "6P")
                                {
                                    ratioDeviationP = 6;
                                    phaseDevP = 240;
                                }
                                else
                                {
                                    ratioDeviationP = 1000000;
                                    phaseDevP = 1000000;
                                }
                                break;
                            // The CVT model has no 0.1 class here, so "0.1" falls through to the
                            // no-limit branch.
                            case CVTModel.CVT:
                                if (data_TestObject.CLM == "0.2")
                                {
                                    ratioDeviationM = 0.2;
                                    phaseDevM = 10;
                                }
                                else if (data_TestObject.CLM == "0.5")
                                {
                                    ratioDeviationM = 0.5;
                                    phaseDevM = 20;
                                }
                                else if (data_TestObject.CLM == "1")
                                {
                                    ratioDeviationM = 1;
                                    phaseDevM = 40;
                                }
                                else if (data_TestObject.CLM == "3")
                                {
                                    ratioDeviationM = 3;
                                    phaseDevM = 1000000;
                                }
                                else
                                {
                                    ratioDeviationM = 1000000;
                                    phaseDevM = 1000000;
                                }
                                if (data_TestObject.CLP == "3P")
                                {
                                    // At or below 2 % of rated voltage the protection limits are
                                    // doubled. For example, 3P becomes 6 % and 240 minutes.
                                    if (RatioPrim <= 2)
                                    {
                                        ratioDeviationP = 6;
                                        phaseDevP = 240;
                                    }
                                    else
                                    {
                                        ratioDeviationP = 3;
                                        phaseDevP = 120;
                                    }
                                }
                                else
                                {
                                    // Any CLP other than 3P, including unknown text, gets the 6P
                                    // limits here, unlike the VT branch, which gives no limit for
                                    // unknown text. At or below 2 % the limits are 12 % and 480
                                    // minutes.
                                    if (RatioPrim <= 2)
                                    {
                                        ratioDeviationP = 12;
                                        phaseDevP = 480;
                                    }
                                    else
                                    {
                                        ratioDeviationP = 6;
                                        phaseDevP = 240;
                                    }
                                }
                                break;
                        }

                        // PM requires both the measuring limits and the protection limits to hold.
                        // The comparisons include the limit itself, so a deviation equal to the
                        // limit passes.
                        if (this.ChoiceAssessment == CVTRatioAssessment.PM)
                            data.Assessment = (ratioDeviationM >= Math.Abs(data.RatioDev.Value)
                            && phaseDevM >= Math.Abs(data.PhaseDev.Value))
                            && (ratioDeviationP >= Math.Abs(data.RatioDev.Value)
                            && phaseDevP >= Math.Abs(data.PhaseDev.Value))
                            ? PolAssessment.Passed : PolAssessment.Failed;
                        // Example with class 0.2: RatioDev -0.15 and PhaseDev 8 pass, because 0.15
                        // ≤ 0.2 and 8 ≤ 10; a PhaseDev of 10.5 fails on the phase.
                        if (this.ChoiceAssessment == CVTRatioAssessment.Measurning)
                            data.Assessment = (ratioDeviationM >= Math.Abs(data.RatioDev.Value)
                            && phaseDevM >= Math.Abs(data.PhaseDev.Value)
                            ? PolAssessment.Passed : PolAssessment.Failed);
                        // Example on a VT with 6P: RatioDev 5 and PhaseDev 250 fail because 250 is
                        // above 240, even though the ratio is within 6 %.
                        if(this.ChoiceAssessment == CVTRatioAssessment.Protection)
                            data.Assessment = (ratioDeviationP >= Math.Abs(data.RatioDev.Value)
                            && phaseDevP >= Math.Abs(data.PhaseDev.Value)
                            ? PolAssessment.Passed : PolAssessment.Failed);
 
                        #region Polarity
                        // Polarity passes when the actual phase is strictly between -45 and +45
                        // degrees; exactly ±45 fails.
                        data.PolCheck = data.PhaseAct.Value < 45 && data.PhaseAct.Value > -45 ? TestState.Passed.ToString() : TestState.Failed.ToString();
                        #endregion
                        // RowIndex is not compared with data, so these cells are written at
                        // whichever row sits at that index, and an index out of range throws. The
                        // cells hold values, which is why they are refreshed here after data
                        // changes.
                        dt_Ratio.Rows[RowIndex][colCVTRatio.colAssessment.ToString()] = data.Assessment;
                        dt_Ratio.Rows[RowIndex][colCVTRatio.colPolCheck.ToString()] = data.PolCheck;
                    }
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_Ratio_Polarity Class

        #region :::::::: CVT_SecondaryBurden Class ::::::::
        /// <summary>
        /// Secondary burden test settings and measured results: test current and settle time, with
        /// the measured impedance, angle, R, X, power, injected current and measured voltage.
        /// </summary>
        public class CVT_SecondaryBurden : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region :::::::: Properties ::::::::
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public CVT_TestObject TestObject { get; set; }
            public Arithmetic.Content Itest { get; set; }
            public Arithmetic.Content StateTime { get; set; }
            public Arithmetic.Content Impedance { get; set; }
            public Arithmetic.Content Power { get; set; }
            public Arithmetic.Content Angle { get; set; }
            public Arithmetic.Content R { get; set; }
            public Arithmetic.Content X { get; set; }

            public Arithmetic.Content Iinj { get; set; }
            public Arithmetic.Content Vmeas { get; set; }

            public bool DontChangeHardwareSettings { get; set; }
            #endregion Properties

            #region :::::::: Constructors ::::::::
            public CVT_SecondaryBurden(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CVT_TestObject testObject)
            {
                #region :::::::: Container ::::::::
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                #endregion Container
                ErrorWarnings = new List<ErrorWarning>();
                #region :::::::: Start Values ::::::::
                // The test current defaults to 1, with a range of 0 to 32.
                Itest = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, 32, 0);
                // The settle time defaults to 5, with a range of 0.001 to 4000.
                StateTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5, 4000, 0.001);
                Impedance = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Angle = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Angle, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                R = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                X = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Power = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Power_S, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Iinj = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vmeas = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                DontChangeHardwareSettings = false;
                #endregion Start Values
            }

            //Copy Consructor
            public CVT_SecondaryBurden(CVT_SecondaryBurden other)
            {
                #region :::::::: Container ::::::::

                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.TestObject = other.TestObject;
                #endregion Container
                #region :::::::: End Values ::::::::
                Itest = other.Itest.Clone();
                StateTime = other.StateTime.Clone();
                Angle = other.Angle.Clone();
                Impedance = other.Impedance.Clone();
                Power = other.Power.Clone();
                R = other.R.Clone();
                X = other.X.Clone();
                Iinj = other.Iinj.Clone();
                Vmeas = other.Vmeas.Clone();
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                #endregion End Values
            }
            #endregion :::::::: Constructors ::::::::

            #region :::::::: IErrorWarningProvider Members ::::::::
            /// <summary>
            /// The null-conditional calls let this run after Dispose, when the list and every
            /// member are null.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
                Itest?.ClearErrors();
                StateTime?.ClearErrors();
                Angle?.ClearErrors();
                Impedance?.ClearErrors();
                Power?.ClearErrors();
                R?.ClearErrors();
                X?.ClearErrors();
                Iinj?.ClearErrors();
                Vmeas?.ClearErrors();
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: ICloneable Members ::::::::
            public object Clone()
            {
                return new CVT_SecondaryBurden(this);
            }

            #endregion ICloneable Members

            #region :::::::: IDisposable Members ::::::::
            /// <summary>
            /// Disposes every Content member and sets it to null. Any exception is swallowed, so
            /// the steps after a failing one are skipped.
            /// </summary>
            public void Dispose()
            {
                #region :::::::: Container ::::::::

                try
                {
                    if (ErrorWarnings != null)
                    {
                        ErrorWarnings.Clear();
                        ErrorWarnings = null;
                    }
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                    if (Itest != null)
                    {
                        Itest.Dispose();
                        Itest = null;
                    }
                    if (StateTime != null)
                    {
                        StateTime.Dispose();
                        StateTime = null;
                    }
                    if (Angle != null)
                    {
                        Angle.Dispose();
                        Angle = null;
                    }
                    if (Impedance != null)
                    {
                        Impedance.Dispose();
                        Impedance = null;
                    }
                    if (Power != null)
                    {
                        Power.Dispose();
                        Power = null;
                    }
                    if (R != null)
                    {
                        R.Dispose();
                        R = null;
                    }
                    if (X != null)
                    {
                        X.Dispose();
                        X = null;
                    }
                    if (Iinj != null)
                    {
                        Iinj.Dispose();
                        Iinj = null;
                    }
                    if (Vmeas != null)
                    {
                        Vmeas.Dispose();
                        Vmeas = null;
                    }
                }
                catch
                {
                }
                #endregion Container
            }
            #endregion IDisposable Members

            #region :::::::: IErrorWarningProvider Members ::::::::
            public List<ErrorWarning> GetErrors()
            {
                // Gathers the warnings of every Content member. After Dispose the list is null and
                // this call throws.
                List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
                errorWarnings.AddRange(Itest.GetErrors());
                errorWarnings.AddRange(this.StateTime.GetErrors());
                errorWarnings.AddRange(this.Angle.GetErrors());
                errorWarnings.AddRange(this.Impedance.GetErrors());
                errorWarnings.AddRange(this.Power.GetErrors());
                errorWarnings.AddRange(this.R.GetErrors());
                errorWarnings.AddRange(this.X.GetErrors());
                errorWarnings.AddRange(this.Iinj.GetErrors());
                errorWarnings.AddRange(this.Vmeas.GetErrors());
                return errorWarnings;
            }
            #endregion IErrorWarningProvider Members

            #region :::::::: IXmlProvider Members ::::::::
            public XElement GetXml(bool forReport = false)
            {
                // Every element written here has a matching case in LoadXml; the TestObject
                // reference is not saved.
                XElement header = new XElement(XName.Get("SecondaryBurden"));
                #region :::::::: End Values ::::::::
                header.Add(new XElement(XName.Get("Itest"), Itest.GetXml(forReport)));
                header.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Angle"), Angle.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Impedance"), Impedance.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Power"), Power.GetXml(forReport)));
                header.Add(new XElement(XName.Get("R"), R.GetXml(forReport)));
                header.Add(new XElement(XName.Get("X"), X.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Iinj"), Iinj.GetXml(forReport)));
                header.Add(new XElement(XName.Get("Vmeas"), Vmeas.GetXml(forReport)));
                header.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                #endregion End Values
                return header;
            }

            //Load to project xml
            public void LoadXml(XElement xElement)
            {
                // Has no legacy names: any child that GetXml does not write gets an unknown
                // element warning, and reading goes on with the next child.
                string elementTagName = "SecondaryBurden";
                try
                {
                    if (xElement.Name == elementTagName)
                    {
                        XElement node = (XElement)xElement.FirstNode;
                        while (node != null)
                        {
                            switch (node.Name.LocalName)
                            {
                                case "Itest":
                                    Itest.LoadXmlParse(node);
                                    break;
                                case "StateTime":
                                    StateTime.LoadXmlParse(node);
                                    break;
                                case "Angle":
                                    Angle.LoadXmlParse(node);
                                    break;
                                case "Impedance":
                                    Impedance.LoadXmlParse(node);
                                    break;
                                case "Power":
                                    Power.LoadXmlParse(node);
                                    break;
                                case "R":
                                    R.LoadXmlParse(node);
                                    break;
                                case "X":
                                    X.LoadXmlParse(node);
                                    break;
                                case "Iinj":
                                    Iinj.LoadXmlParse(node);
                                    break;
                                case "Vmeas":
                                    Vmeas.LoadXmlParse(node);
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(node, elementTagName, ErrorWarnings);
                                    break;
                                default:
                                    ErrorWarnings.Add(
                                    new ErrorWarning(
                                        "Unknown element",
                                        elementTagName,
                                        node.Name.LocalName,
                                        Utilities.GetPath(node, "/", false),
                                        ErrorWarningTypes.Warning));
                                    break;
                            }
                            node = (XElement)node.NextNode;
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(
                            new ErrorWarning(
                                "Invalid element",
                                elementTagName,
                                xElement == null ? "" : xElement.Name.LocalName,
                                xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                                ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(
                        new ErrorWarning(
                            "Invalid element",
                            elementTagName,
                            xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }
            #endregion IXmlProvider Members
        }
        #endregion CVT_SecondaryBurden Class
    }
}
