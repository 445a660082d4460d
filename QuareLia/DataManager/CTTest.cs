/*
 * Groups a set of CT sub-tests around one shared CT_TestObject and lets the whole set be
 * deep-copied, saved to XML, loaded from XML, disposed and queried for warnings. The main
 * constructor builds TestObject first and hands it to every sub-test except Megger. The copy
 * constructor replaces each part with a clone and points the clones at the new TestObject. GetXml
 * wraps each part's XML in a named element, and LoadXml reads that layout back by tag name.
 * LoadXml also accepts older tag names and an older flat layout whose fields sat directly under
 * the root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class CTTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region Constructor
        /// <summary>
        /// All sub-tests get the same data containers, and every test except Megger also gets the
        /// shared TestObject, so nameplate data is read from one place. TestObject must be created
        /// before the tests that take it.
        /// </summary>
        public CTTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            // The list is created before anything else, so LoadXml, GetErrors and ClearErrors can
            // use it on a freshly built object.
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;

            // Each sub-test built next receives this same instance, so a change made to the test
            // object through one sub-test is seen by all of them.
            TestObject = new CT_TestObject(XRioData, HardwareData, this.GlobalSetting);
            ExcitationTest = new CT_ExcitationTest(XRioData, HardwareData, this.GlobalSetting, TestObject);
            Resistance_WithVoltage = new CT_ResistanceTest(XRioData, HardwareData, this.GlobalSetting, TestObject);
            Resistance_WithCurrent = new CT_Resistance_WithCurrent(XRioData, HardwareData, this.GlobalSetting, TestObject);
            RatioAndPolarity_WithCurrent = new CT_Ratio_WithCurrent(XRioData, HardwareData, this.GlobalSetting, TestObject);
            RatioAndPolarity_WithVoltage = new CT_Ratio_WithVoltage(XRioData, HardwareData, this.GlobalSetting, TestObject);
            RatioTable = new CT_RatioTable(XRioData, HardwareData, this.GlobalSetting, TestObject);
            SecondaryBurden_WithCurrent = new CT_SecondaryBurden_WithCurrent(XRioData, HardwareData, this.GlobalSetting, TestObject);
            // Megger is built without TestObject, so the copy constructor does not relink it to
            // the copy's test object.
            Megger = new MeggerTest(XRioData, HardwareData, this.GlobalSetting);

            // New tests start on the excitation test.
            CTTestType = CTTestTypes.Excitation;
        }
        #endregion

        #region Copy Constructor & Clone method
        /// <summary>
        /// Calling the main constructor first builds a full set of sub-tests; each is then disposed
        /// and replaced by a clone of the source's, so the copy shares the data containers but owns
        /// its own test objects.
        /// </summary>
        public CTTest(CTTest other)
            :this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;


            // This empties the list the chained constructor created, which is about to be replaced
            // by the clone.
            ErrorWarnings?.Clear();
            // The error list is cloned rather than shared, so clearing errors on the copy leaves
            // the source's list untouched.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            // The source must not have been disposed, because its Dispose sets ExcitationTest and
            // the other sub-tests to null and the Clone calls here would throw
            // NullReferenceException. Each part built by the chained constructor is disposed
            // before its replacement is assigned. The main constructor's TestObject is disposed
            // first, but the sub-tests that point to it are replaced on the following lines.
            TestObject?.Dispose(); TestObject = (CT_TestObject)other.TestObject.Clone();
            ExcitationTest?.Dispose(); ExcitationTest = (CT_ExcitationTest)other.ExcitationTest.Clone();
            Resistance_WithVoltage?.Dispose(); Resistance_WithVoltage = (CT_ResistanceTest)other.Resistance_WithVoltage.Clone();
            Resistance_WithCurrent?.Dispose(); Resistance_WithCurrent = (CT_Resistance_WithCurrent)other.Resistance_WithCurrent.Clone();
            RatioAndPolarity_WithCurrent?.Dispose(); RatioAndPolarity_WithCurrent = (CT_Ratio_WithCurrent)other.RatioAndPolarity_WithCurrent.Clone();
            RatioAndPolarity_WithVoltage?.Dispose(); RatioAndPolarity_WithVoltage = (CT_Ratio_WithVoltage)other.RatioAndPolarity_WithVoltage.Clone();
            RatioTable?.Dispose(); RatioTable = (CT_RatioTable)other.RatioTable.Clone();
            SecondaryBurden_WithCurrent?.Dispose(); SecondaryBurden_WithCurrent = (CT_SecondaryBurden_WithCurrent)other.SecondaryBurden_WithCurrent.Clone();
            // The cloned sub-tests still hold other's test object; they are pointed at this
            // clone's, the way the main constructor links them.
            ExcitationTest.TestObject = TestObject;
            Resistance_WithVoltage.TestObject = TestObject;
            Resistance_WithCurrent.TestObject = TestObject;
            RatioAndPolarity_WithCurrent.TestObject = TestObject;
            RatioAndPolarity_WithVoltage.TestObject = TestObject;
            RatioTable.TestObject = TestObject;
            SecondaryBurden_WithCurrent.TestObject = TestObject;
            // Megger is cloned after the relinking because it holds no TestObject reference.
            Megger?.Dispose(); Megger = (MeggerTest)other.Megger.Clone();
            // The test type is copied last and overrides the Excitation default that the chained
            // constructor set.
            CTTestType = other.CTTestType;

        }
        /// <summary>
        /// Returns a full copy built by the copy constructor, typed as object; callers cast the
        /// result to CTTest.
        /// </summary>
        public object Clone()
        {
            return new CTTest(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// These three containers are passed by reference to every sub-test, and a copy made by
        /// Clone refers to the same objects rather than new ones.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// Holds warnings from this level only, mainly those added by LoadXml; GetErrors appends
        /// the sub-tests' lists to it.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

       
        /// <summary>
        /// The constructor starts this at Excitation. GetXml writes it by member name, and LoadXml
        /// also maps several legacy names onto it.
        /// </summary>
        public CTTestTypes CTTestType { get; set; }

        /// <summary>
        /// This is an auto-property, so assigning a new test object here does not update the
        /// sub-tests, which keep the reference they were given.
        /// </summary>
        public CT_TestObject TestObject { get; set; }
        public CT_ExcitationTest ExcitationTest { get; set; }
        public CT_ResistanceTest Resistance_WithVoltage { get; set; }
        public CT_Resistance_WithCurrent Resistance_WithCurrent { get; set; }
        public CT_Ratio_WithCurrent RatioAndPolarity_WithCurrent { get; set; }
        public CT_Ratio_WithVoltage RatioAndPolarity_WithVoltage { get; set; }
        public CT_RatioTable RatioTable { get; set; }
        public CT_SecondaryBurden_WithCurrent SecondaryBurden_WithCurrent { get; set; }
        public MeggerTest Megger { get; set; }

        #endregion

        #region Explict class
        #region Test Object
        public partial class CT_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// This is the backing field for TestDateTime, and the property's setter may change the
            /// value before it is stored here.
            /// </summary>
            private DateTime testDateTime;
            /// <summary>
            /// This is the test object's own warning list, which CTTest's ClearErrors and GetErrors
            /// do not reach.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            #region Properties
            // gerenal
            public string Company { get; set; }
            /// <summary>
            /// In the flat legacy layout, each of these text fields is read from a child tag of the
            /// same name directly under CTTest.
            /// </summary>
            public string Country { get; set; }
            public string Station { get; set; }
            public string Feeder_Bay { get; set; }
            public string Phase { get; set; }
            public string IEC_ID { get; set; }
            public string Manufacturer { get; set; }
            public string Type { get; set; }
            public string CTSerialNumber { get; set; }
            public string Core_number { get; set; }
            public string Tap { get; set; }
            public string Additional_Data { get; set; }
            /// <summary>
            /// LoadXml has no flat-tag case for TestedBy, ApprovedBy or TestDateTime, so an older
            /// flat file leaves them unchanged.
            /// </summary>
            public string TestedBy { get; set; }
            public string ApprovedBy { get; set; }
            /// <summary>
            /// Reads return the stored value unchanged; only the setter adjusts the value.
            /// </summary>
            public DateTime TestDateTime
            {
                get
                {
                    return testDateTime;
                }
                set
                {
                    // The raw value is stored first, and the check below looks only at its time of
                    // day.
                    testDateTime = value;
                    // A value with no time of day, such as a date-only value read from a file,
                    // gets the current clock time added; midnight therefore can never be stored,
                    // e.g. 2.0 h at 00:00:00 becomes that date at the current time.
                    if(testDateTime.TimeOfDay == new TimeSpan(0, 0, 0))
                    {
                        // Adding the current time to the date part keeps that DateTime's Kind. The
                        // clock time comes from DateTime.Now, which is local time.
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                    }
                }
            }

            // test object
            public CoreTypes CoreType { get; set; }
            /// <summary>
            /// The enum-typed fields are read in the flat legacy layout with Enum.Parse, which is
            /// case-sensitive here and also accepts numeric strings.
            /// </summary>
            public TestSettingClasss TestSettingClass { get; set; }
            public double ClassMultiplier { get; set; }
            public AppliedStandards AppliedStandard { get; set; }
            /// <summary>
            /// In the flat legacy layout, the numeric fields are read through Utilities.ParseDouble
            /// using the CTTest location and CTTest's warning list.
            /// </summary>
            public double PrimaryCurrent { get; set; }
            public double SecondaryCurrent { get; set; }
            public double Frequency_TestObject { get; set; }
            public double Burden { get; set; }
            public double MaxRct { get; set; }
            public double Fs { get; set; }
            public double ALF { get; set; }
            public double Kssc { get; set; }
            public double Ktd { get; set; }
            public double CosPhi { get; set; }
            public double KneePoint_e_m_f { get; set; }
            public double ExcitingCurrent { get; set; }
            public double ActualBurden { get; set; }
            public double Ts { get; set; }
            public double Tp { get; set; }
            public Dutys Duty { get; set; }
            public double t1 { get; set; }
            public double t2 { get; set; }
            public double Tfr { get; set; }
            public double AmbientTemperature { get; set; }
            public double TolRelativeExcitationTest { get; set; }
            public double TolRelativeRatioTest { get; set; }
            public double TolRelativeResistanceTest { get; set; }
            /// <summary>
            /// These four are loaded in the flat layout from the tags CTTempWindingMaterial,
            /// CT_Temp_WTemp, CT_Temp_WRef and CT_Temp_CorrectionFactor, not from tags matching
            /// their names.
            /// </summary>
            public WindingMaterial WindingMaterial { get; set; }
            public double WindingTemp { get; set; }
            public double ReferenceTemp { get; set; }
            public double CorrectionFactor { get; set; }
            /// <summary>
            /// LoadXml in CTTest has no flat-tag case for these last four fields, so only the test
            /// object's own loading or code can set them.
            /// </summary>
            public int NumberOfPeriod { get; set; }
            public bool EasyMode { get; set; }
            public bool ISResistance { get; set; }
            public double Rdc_manufacture { get; set; }

            #endregion

        }
        #endregion
        #endregion

        #region Method
        /// <summary>
        /// Child order here is the file layout; LoadXml matches by name, so the order can change
        /// without breaking loading, but tag names cannot.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // The root name "CTTest" is the same string LoadXml checks, so output from here is
            // accepted as input there.
            XElement xElement = new XElement(XName.Get("CTTest"));

            // Each part's XML is nested one level down inside a named wrapper, and LoadXml reads
            // back only the first child node of each wrapper.
            xElement.Add(new XElement(XName.Get("TestObject"), TestObject.GetXml()));
            xElement.Add(new XElement(XName.Get("ExcitationTest"), ExcitationTest.GetXml()));
            xElement.Add(new XElement(XName.Get("Resistance_WithVoltage"), Resistance_WithVoltage.GetXml()));
            xElement.Add(new XElement(XName.Get("Resistance_WithCurrent"), Resistance_WithCurrent.GetXml()));
            xElement.Add(new XElement(XName.Get("RatioAndPolarity_WithCurrent"), RatioAndPolarity_WithCurrent.GetXml()));
            xElement.Add(new XElement(XName.Get("RatioAndPolarity_WithVoltage"), RatioAndPolarity_WithVoltage.GetXml()));

            // The element is written as "SecondaryBurden_WithVoltage" but holds RatioTable;
            // LoadXml maps "SecondaryBurden" and "SecondaryBurden_WithVoltage" back to RatioTable,
            // so renaming this tag breaks loading of saved files.
            xElement.Add(new XElement(XName.Get("SecondaryBurden_WithVoltage"), RatioTable.GetXml()));
            // This tag is the current name that LoadXml accepts alongside the legacy
            // "SecondaryBurdenWithCurrent".
            xElement.Add(new XElement(XName.Get("SecondaryBurden_WithCurrent"), SecondaryBurden_WithCurrent.GetXml()));

            // Megger is written after the CT sub-tests; because loading matches tags by name, this
            // position has no effect on reading.
            xElement.Add(new XElement(XName.Get("Megger"), Megger.GetXml()));
            // The enum is written by its member name, which the default branch of LoadXml parses
            // back.
            xElement.Add(new XElement(XName.Get("CTTestType"), CTTestType));

            // The element is returned unattached, so the caller can add it to a document or to a
            // larger tree.
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            // The same string serves as the required root name and as the location recorded on
            // each warning.
            string strLocation = "CTTest";
            // All the reading runs inside one try block, so the first exception ends the load.
            // Fields assigned before the exception keep their new values.
            try
            {
                // The string converts implicitly to an XName without a namespace, so a root
                // element "CTTest" that carries a namespace fails this check.
                if(xElement.Name == strLocation)
                {
                    // The cast to XElement assumes every child node is an element; a comment or
                    // text node between children throws InvalidCastException, the catch below
                    // records one "Invalid element" warning and the remaining children are not
                    // read.
                    for (XElement lowerElement = (XElement)xElement.FirstNode; lowerElement != null; lowerElement = (XElement)lowerElement.NextNode)
                    {
                        // Only the local name is compared, so a namespace on a child element does
                        // not affect which case it matches.
                        switch(lowerElement.Name.LocalName)
                        {
                            #region To handle
                            // These legacy elements are accepted and ignored so they do not
                            // produce "Unknown element" warnings.
                            case "ExcitationTest_VMin": break;
                            case "ExcitationTest_VStartKneePoint": break;
                            case "CT_EXC_RampType": break;
                            case "CTExcCurrent": break;
                            case "BurdenVtest": break;
                            case "BurdenStateTime": break;
                            case "CT_Burden_Act": break;
                            case "CT_Burden_Angle": break;
                            case "CT_Burden_Impedance": break;
                            case "LayoutStyle": break;
                            #endregion
                            // Elements written by GetXml carry the member name and reach the
                            // default branch; older files carry one of the five legacy names.
                            case "CTTestType":
                                switch (lowerElement.Value)
                                {
                                    // A legacy value maps to a member with a different name; for
                                    // example, "SecondaryBurden" becomes RatioTable, which matches
                                    // the way the section element is renamed.
                                    case "Resistance": CTTestType = CTTestTypes.Resistance_WithVoltage; break;
                                    case "Ratio_and_Polarity": CTTestType = CTTestTypes.RatioAndPolarity_WithVoltage;  break;
                                    case "SecondaryBurden": CTTestType = CTTestTypes.RatioTable; break;
                                    case "Ratio_WithCurrent": CTTestType = CTTestTypes.RatioAndPolarity_WithCurrent; break;
                                    case "SecondaryBurdenWithCurrent": CTTestType = CTTestTypes.SecondaryBurden_WithCurrent; break;
                                    // Older files store the test type under legacy names that are
                                    // mapped above; any other value must match a CTTestTypes
                                    // member exactly, otherwise Enum.Parse throws and loading
                                    // stops at this element.
                                    default: CTTestType = (CTTestTypes)Enum.Parse(typeof(CTTestTypes), lowerElement.Value); break;
                                }                                    
                                // The break after the inner switch ends only the "CTTestType"
                                // case, and the loop continues with the next sibling.
                                break;
                            // Each nested section passes only its first child to the sub-object;
                            // an empty section gives null, and whatever the sub-object does with
                            // null decides what is recorded.
                            case "TestObject": TestObject.LoadXml(lowerElement.FirstNode as XElement); break;
                            case "ExcitationTest": ExcitationTest.LoadXml(lowerElement.FirstNode as XElement); break;
                            // "ResistanceTest" is an older section name and
                            // "Resistance_WithVoltage" the current one; both load the same
                            // sub-test.
                            case "ResistanceTest": case "Resistance_WithVoltage": Resistance_WithVoltage.LoadXml(lowerElement.FirstNode as XElement); break;
                            case "Resistance_WithCurrent": Resistance_WithCurrent.LoadXml(lowerElement.FirstNode as XElement); break;
                            case "Ratio_WithCurrent": case "RatioAndPolarity_WithCurrent": RatioAndPolarity_WithCurrent.LoadXml(lowerElement.FirstNode as XElement); break;
                            case "Ratio_WithVoltage": case "RatioAndPolarity_WithVoltage": RatioAndPolarity_WithVoltage.LoadXml(lowerElement.FirstNode as XElement); break;
                            // Both names reach RatioTable, and "SecondaryBurden_WithVoltage" is
                            // the name GetXml writes.
                            case "SecondaryBurden": case "SecondaryBurden_WithVoltage": RatioTable.LoadXml(lowerElement.FirstNode as XElement); break;
                            case "SecondaryBurdenWithCurrent": case "SecondaryBurden_WithCurrent": SecondaryBurden_WithCurrent.LoadXml(lowerElement.FirstNode as XElement); break;
                            // Megger's section takes the same first-child approach as the other
                            // sections.
                            case "Megger": Megger.LoadXml(lowerElement.FirstNode as XElement); break;
                            // Older layouts kept the nameplate fields directly under CTTest
                            // instead of inside a TestObject element; these cases load them into
                            // TestObject.
                            case "Company": TestObject.Company = lowerElement.Value; break;
                            // XElement.Value joins all text inside the element, so an empty
                            // element stores an empty string rather than null.
                            case "Country": TestObject.Country = lowerElement.Value; break;
                            case "Station": TestObject.Station = lowerElement.Value; break;
                            case "Feeder_Bay": TestObject.Feeder_Bay = lowerElement.Value; break;
                            case "Phase": TestObject.Phase = lowerElement.Value; break;
                            case "IEC_ID": TestObject.IEC_ID = lowerElement.Value; break;
                            case "Manufacturer": TestObject.Manufacturer = lowerElement.Value; break;
                            case "Type": TestObject.Type = lowerElement.Value; break;
                            case "CTSerialNumber": TestObject.CTSerialNumber = lowerElement.Value; break;
                            case "Core_number": TestObject.Core_number = lowerElement.Value; break;
                            case "Tap": TestObject.Tap = lowerElement.Value; break;
                            case "Additional_Data": TestObject.Additional_Data = lowerElement.Value; break;
                            // Enum.Parse throws on a name that is not a member of the enum, and
                            // that exception ends the whole load through the catch below.
                            case "CoreType": TestObject.CoreType = (CoreTypes)Enum.Parse(typeof(CoreTypes), lowerElement.Value); break;
                            case "TestSettingClass": TestObject.TestSettingClass = (TestSettingClasss)Enum.Parse(typeof(TestSettingClasss), lowerElement.Value); break;
                            // Unlike a failing Enum.Parse, this call receives CTTest's own
                            // location and warning list instead of letting an exception end the
                            // load.
                            case "ClassMultiplier": TestObject.ClassMultiplier = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "AppliedStandard": TestObject.AppliedStandard = (AppliedStandards)Enum.Parse(typeof(AppliedStandards), lowerElement.Value); break;
                            case "PrimaryCurrent": TestObject.PrimaryCurrent = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "SecondaryCurrent": TestObject.SecondaryCurrent = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // An older "Frequency" tag and the current "Frequency_TestObject" both
                            // set the same property; if both are present, the later one wins.
                            case "Frequency": case "Frequency_TestObject": TestObject.Frequency_TestObject = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "Burden": TestObject.Burden = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "MaxRct": TestObject.MaxRct = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "Fs": TestObject.Fs = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "ALF": TestObject.ALF = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "Kssc": TestObject.Kssc = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "Ktd": TestObject.Ktd = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CosPhi": TestObject.CosPhi = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "KneePoint_e_m_f": TestObject.KneePoint_e_m_f = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "ExcitingCurrent": TestObject.ExcitingCurrent = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "ActualBurden": TestObject.ActualBurden = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "Ts": TestObject.Ts = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "Tp": TestObject.Tp = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // Duty is parsed the same way as the other enums, so an unrecognised
                            // name ends the load.
                            case "Duty": TestObject.Duty = (Dutys)Enum.Parse(typeof(Dutys), lowerElement.Value); break;
                            case "t1": TestObject.t1 = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "t2": TestObject.t2 = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "Tfr": TestObject.Tfr = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "AmbientTemperature": TestObject.AmbientTemperature = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "TolRelativeExcitationTest": TestObject.TolRelativeExcitationTest = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "TolRelativeRatioTest": TestObject.TolRelativeRatioTest = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "TolRelativeResistanceTest": TestObject.TolRelativeResistanceTest = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // The tag name differs from the property name, so renaming the
                            // property does not change what is read, but renaming this case label
                            // does.
                            case "CTTempWindingMaterial": TestObject.WindingMaterial = (WindingMaterial)Enum.Parse(typeof(WindingMaterial), lowerElement.Value); break;
                            case "CT_Temp_WTemp": TestObject.WindingTemp = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Temp_WRef": TestObject.ReferenceTemp = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Temp_CorrectionFactor": TestObject.CorrectionFactor = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // Legacy flat elements for the excitation, resistance and ratio tests
                            // follow; each older tag and its current name load into the same
                            // property.
                            case "ExcFrequency": case "Exc_Frequency_Test": ExcitationTest.Exc_Frequency_Test = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // Each pair of labels on these lines maps an older tag and a newer tag
                            // onto one ExcitationTest property.
                            case "ExcitationTest_E_fs_alf": case "Calc_Vexc_with_Vmax320": ExcitationTest.Calc_Vexc_with_Vmax320 = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "ExcitationTest_VMax": ExcitationTest.VMax = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "IPrim": case "IPrim_for_Saturation_CT": ExcitationTest.IPrim_for_Saturation_CT = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "IExc": case "IExc_For_Calc_IPrimary": ExcitationTest.IExc_For_Calc_IPrimary = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // CTR, RL and CTRUser have only a single tag name each.
                            case "CTR": ExcitationTest.CTR = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "RL": ExcitationTest.RL = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CTRUser": ExcitationTest.CTRUser = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "VExc": case "VExc_For_Calc_IPrimary": ExcitationTest.VExc_For_Calc_IPrimary = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // bool.Parse ignores case and surrounding whitespace but throws for
                            // anything other than true or false, which ends the load.
                            case "CTExcCalcFromTestobject": ExcitationTest.CalcFromTestObject = bool.Parse(lowerElement.Value); break;
                            case "VexAct": ExcitationTest.VexAct = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "IexAct": ExcitationTest.IexAct = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_EXC_CurrentMeasurmentModes":
                                // Only HighCurrent and LowCurrent are taken from the file; any
                                // other stored mode, valid or not, falls back to LowCurrent
                                // instead of throwing.
                                if(lowerElement.Value == CTEXCtMeasurmentModes.HighCurrent.ToString() || lowerElement.Value == CTEXCtMeasurmentModes.LowCurrent.ToString())
                                {
                                    // The value has already been matched to a member name on the
                                    // line above, so this parse cannot throw.
                                    ExcitationTest.CurrentMeasurmentModes = (CTEXCtMeasurmentModes)Enum.Parse(typeof(CTEXCtMeasurmentModes), lowerElement.Value);
                                }
                                else
                                {
                                    // An empty tag, a misspelled tag or any other mode all end up
                                    // here as LowCurrent.
                                    ExcitationTest.CurrentMeasurmentModes = CTEXCtMeasurmentModes.LowCurrent;
                                }
                                break;
                            // The older tag "CT_Exc_PriTimeTest" and the newer combined name both
                            // set DeexitationTime_Or_StepTime.
                            case "CT_Exc_PriTimeTest": case "CT_Exc_DeexitationTime_Or_StepTime": ExcitationTest.DeexitationTime_Or_StepTime = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Exc_TimeTest": case "CT_Exc_TimeTest_Or_ResTime": ExcitationTest.TimeTest_Or_ResTime = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // The step count is read as a double and truncated toward zero, so
                            // "4.9" becomes 4.
                            case "CT_Exc_StepNumber": ExcitationTest.StepNumber = (int)Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "VExcTime": ExcitationTest.VExcTime = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // The flat resistance tags load into the voltage-based resistance
                            // test, and Resistance_WithCurrent has no flat tags.
                            case "ResistanceVtest": Resistance_WithVoltage.Vtest = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "ResistanceStateTime": Resistance_WithVoltage.StateTime = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "ResistanceAct": Resistance_WithVoltage.ResistanceAct = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // Like the other boolean tag, this one ends the load if the text is
                            // not true or false.
                            case "CT_TempCorrection": Resistance_WithVoltage.TempCorrection = bool.Parse(lowerElement.Value); break;
                            case "CT_Rref": Resistance_WithVoltage.Rref = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // Tags with the CT_Ratio_WithCurrent_ prefix load the current-based
                            // ratio test, while the shorter CTR* tags below load the voltage-based
                            // one.
                            case "CT_Ratio_WithCurrent_ITest": RatioAndPolarity_WithCurrent.ITest = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_TimeTest": RatioAndPolarity_WithCurrent.TimeTest = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_ICalc": RatioAndPolarity_WithCurrent.ICalc = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_Imeas": RatioAndPolarity_WithCurrent.Imeas = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_CTRNom": RatioAndPolarity_WithCurrent.Nom = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_CTRAct": RatioAndPolarity_WithCurrent.Act = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_NomPhase": RatioAndPolarity_WithCurrent.NomPhase = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_ActPhase": RatioAndPolarity_WithCurrent.ActPhase = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CT_Ratio_WithCurrent_Iact": RatioAndPolarity_WithCurrent.Iact = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // An unknown Ampermeter name ends the load, just as it does for the
                            // other enum tags.
                            case "Ampermeter": RatioAndPolarity_WithCurrent.Ampermeter = (CTMeaurmentType)Enum.Parse(typeof(CTMeaurmentType), lowerElement.Value); break;
                            // The CTR-prefixed and PolarityPhase tags all load the voltage-based
                            // ratio and polarity test.
                            case "CTRVtest": RatioAndPolarity_WithVoltage.Vtest = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CTRStateTime": RatioAndPolarity_WithVoltage.StateTime = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CTRVcal": RatioAndPolarity_WithVoltage.Vcal = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CTRVmeas": RatioAndPolarity_WithVoltage.Vmeas = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CTRNom": RatioAndPolarity_WithVoltage.Nom = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "CTRAct": RatioAndPolarity_WithVoltage.Act = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "PolarityPhaseNom": RatioAndPolarity_WithVoltage.PolarityPhaseNom = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            case "PolarityPhaseAct": RatioAndPolarity_WithVoltage.PolarityPhaseAct = Utilities.ParseDouble(lowerElement, strLocation, ErrorWarnings); break;
                            // Unknown tags are reported as warnings and skipped, so loading
                            // continues with the next sibling.
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element", strLocation, lowerElement.Name.LocalName, lowerElement.GetPath("/"), ErrorWarningTypes.Warning)); break;
                        }
                    }
                }
                else
                {
                    // A root element with another name is rejected as a whole; nothing is loaded
                    // and current values stay unchanged.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", strLocation, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null argument also ends up here: reading Name in the root check throws
                // NullReferenceException, and the null checks then record empty name and path
                // strings. Because the same "Invalid element" text is used as for a wrong root
                // name, the two cases cannot be told apart in the list.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", strLocation, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/"), ErrorWarningTypes.Warning));
            }
        }
       
        #region Error Warning
        /// <summary>
        /// Resistance_WithCurrent and TestObject are not included here, so their own errors are
        /// neither cleared nor collected by GetErrors.
        /// </summary>
        public void ClearErrors()
        {
            // This level's own list is emptied first, followed by each sub-test in the same order
            // GetErrors reads them.
            ErrorWarnings.Clear();
            ExcitationTest.ClearErrors();
            Resistance_WithVoltage.ClearErrors();
            RatioAndPolarity_WithCurrent.ClearErrors();
            RatioAndPolarity_WithVoltage.ClearErrors();
            RatioTable.ClearErrors();
            SecondaryBurden_WithCurrent.ClearErrors();
            Megger.ClearErrors();
        }
        /// <summary>
        /// The result is a new list; adding to it does not change ErrorWarnings on this object or
        /// any sub-test.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // Copying into a new list puts this level's entries first. Entries from the sub-tests
            // follow in a fixed order, ending with Megger's.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(ExcitationTest.GetErrors());
            errors.AddRange(Resistance_WithVoltage.GetErrors());
            errors.AddRange(RatioAndPolarity_WithCurrent.GetErrors());
            errors.AddRange(RatioAndPolarity_WithVoltage.GetErrors());
            errors.AddRange(RatioTable.GetErrors());
            errors.AddRange(SecondaryBurden_WithCurrent.GetErrors());
            errors.AddRange(Megger.GetErrors());
            return errors;
        }
        #endregion

        /// <summary>
        /// Exceptions during disposal are swallowed so one failing sub-test cannot stop the others;
        /// each reference is set to null afterwards, so any later use of this object throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            // Disposal follows the same order as the properties; if a call throws, the parts after
            // it are neither disposed nor set to null.
            try
            {
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list also sees it empty.
                ErrorWarnings?.Clear(); ErrorWarnings = null;
                ExcitationTest?.Dispose(); ExcitationTest = null;
                Resistance_WithVoltage?.Dispose(); Resistance_WithVoltage = null;
                RatioAndPolarity_WithCurrent?.Dispose(); RatioAndPolarity_WithCurrent = null;
                RatioAndPolarity_WithVoltage?.Dispose(); RatioAndPolarity_WithVoltage = null;
                RatioTable?.Dispose(); RatioTable = null;
                SecondaryBurden_WithCurrent?.Dispose(); SecondaryBurden_WithCurrent = null;
                Megger?.Dispose(); Megger = null;
                // The data containers are shared with the sub-tests and with any copies, so only
                // this reference is dropped and Dispose is not called on them.
                XRioData = null;
                HardwareData = null;
            }
            catch { }
        }
        #endregion

    }
}
