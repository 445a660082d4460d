using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
	/// A class that holds all RTD data.
	/// </summary>
    public class RTDTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region RTDTestData

        /// <summary>
        /// Reference to the XRioDataContainer.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }

        /// <summary>
        /// Reference to the HardwareConfiguration.
        /// </summary>
        public HardwareConfiguration HardwareData { get; set; }

        /// <summary>
        /// Reference to the GlobalSetting.
        /// </summary>
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// List of error and warnings from the RTD Test.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Decides whether the test will be an RTD, or a Megger test.
        /// </summary>
        public RTDTestTypes RTDType { get; set; }

        /// <summary>
        /// Holds all the test object data.
        /// </summary>
        public RTD_TestObject TestObject { get; set; }

        /// <summary>
        /// Holds all the RTD data.
        /// </summary>
        public RTD_RTD RTD { get; set; }

        /// <summary>
        /// Holds all the Megger data.
        /// </summary>
        public MeggerTest Megger { get; set; }

        #endregion

        #region Creation

        /// <summary>
        /// Constructor
        /// </summary>
        public RTDTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            ErrorWarnings = new List<ErrorWarning>();

            RTDType = RTDTestTypes.RTD;
            TestObject = new RTD_TestObject(XRioData, HardwareData, GlobalSetting);
            // RTD keeps a reference to this same TestObject. UpdateFormatType reads
            // RelayOutputType through it, so replacing TestObject later without updating
            // RTD.TestObject splits them.
            RTD = new RTD_RTD(XRioData, HardwareData, GlobalSetting, TestObject);
            Megger = new MeggerTest(XRioData, HardwareData, GlobalSetting);
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public RTDTest(RTDTest other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            ErrorWarnings?.Clear();
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            XRioData = other.XRioData;           //Do NOT deep copy
            HardwareData = other.HardwareData;   //Do NOT deep copy
            GlobalSetting = other.GlobalSetting; //Do NOT deep copy

            RTDType = other.RTDType;

            TestObject?.Dispose();
            // RTD_RTD's copy constructor clones its own reference, so the cloned RTD is pointed
            // back at this TestObject below, as after the main constructor.
            TestObject = (RTD_TestObject)other.TestObject.Clone();

            RTD?.Dispose();
            RTD = (RTD_RTD)other.RTD.Clone();
            RTD.TestObject = TestObject;

            Megger?.Dispose();
            Megger = (MeggerTest)other.Megger.Clone();
        }

        /// <summary>
        /// ICloneable implementation.
        /// </summary>
        public object Clone()
        {
            return new RTDTest(this);
        }

        #region IXmlProvider

        /// <summary>
        /// Get XML of this class.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // The element names here must match the case labels in LoadXml, or saved data is
            // reported as unknown on reload.
            XElement xe = new XElement(XName.Get("RTDTest"));

            xe.Add(new XElement(XName.Get("RTDType"), RTDType));
            xe.Add(new XElement(XName.Get("TestObject"), TestObject.GetXml()));
            xe.Add(new XElement(XName.Get("RTD"), RTD.GetXml()));
            xe.Add(new XElement(XName.Get("Megger"), Megger.GetXml()));

            return xe;
        }

        /// <summary>
        /// Load XML into this class.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // Parse and structure problems are never thrown to the caller. Each becomes a Warning
            // in ErrorWarnings, and loading continues wherever possible.
            string xName = "RTDTest";

            try
            {
                if (xElement.Name == xName)
                {
                    // This cast assumes every child node is an element. A comment or text node
                    // makes the cast throw, and the catch below then records the whole element as
                    // invalid. Children already read stay applied.
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            // LayoutStyle is accepted and ignored, so it does not produce an
                            // "Unknown element" warning.
                            case "LayoutStyle": break;
                            // Enum.Parse throws on an unknown name. That exception ends the whole
                            // loop through the catch, so later elements are not read.
                            case "RTDType": RTDType = (RTDTestTypes)Enum.Parse(typeof(RTDTestTypes), xe.Value); break;
                            // The child objects expect their own root element (for example
                            // "TestObject") as the first child of the wrapper. If it is missing,
                            // they get null and record "Invalid element" in their own
                            // ErrorWarnings.
                            case "TestObject": TestObject.LoadXml(xe.FirstNode as XElement); break;
                            case "RTD": RTD.LoadXml(xe.FirstNode as XElement); break;
                            case "Megger": Megger.LoadXml(xe.FirstNode as XElement); break;

                            /////////////////
                            #region OBSOLETE

                            case "RTD_RelayOutputType": TestObject.RelayOutputType = (RTDOutput)Enum.Parse(typeof(RTDOutput), xe.Value); break;
                            case "RTD_Model_Part1": TestObject.Model_Part1 = (RTDModel)Enum.Parse(typeof(RTDModel), xe.Value); break;
                            case "RTD_Value": TestObject.Value.Value = Utilities.ParseDouble(xe, xName, ErrorWarnings); break;
                            case "RTD_Model_Part2": TestObject.Model_Part2.Value = Utilities.ParseDouble(xe, xName, ErrorWarnings); break;

                            case "RTD_Value_Cell_01":
                            case "Value_Cell_01": RTD.Value_Cell_01.LoadXml(xe.FirstNode as XElement); break;
                            case "RTD_ActualValue_Cell_02":
                            case "ActualValue_Cell_02": RTD.ActualValue_Cell_02.LoadXml(xe.FirstNode as XElement); break;
                            case "RTD_Temp_Cell_03":
                            case "Temp_Cell_03": RTD.Temp_Cell_03.LoadXml(xe.FirstNode as XElement); break;
                            case "RTD_ActTemp_Cell_04":
                            case "ActTemp_Cell_04": RTD.ActTemp_Cell_04.LoadXml(xe.FirstNode as XElement); break;
                            case "RTD_Dev_Cell_05":
                            case "Dev_Cell_05": RTD.Dev_Cell_05.LoadXml(xe.FirstNode as XElement); break;
                            case "RTD_StateTime": RTD.StateTime.Value = Utilities.ParseDouble(xe, xName, ErrorWarnings); break;
                            case "RTD_DevTemp": RTD.DevTemp.Value = Utilities.ParseDouble(xe, xName, ErrorWarnings); break;
                            case "DontChangeHardwareSettings": RTD.DontChangeHardwareSettings = Utilities.ParseBool(xe, xName, ErrorWarnings); break;

                            #endregion
                            /////////////////

                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element", xName, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning)); break;
                        }
                    }
                }
                else ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
            }
            catch { ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning)); }
        }

        #endregion

        /// <summary>
        /// Clears all the stored ErrorWarnings.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            TestObject.ClearErrors();
            RTD.ClearErrors();
            Megger.ClearErrors();
        }

        /// <summary>
        /// Gets all the stored ErrorWarnings in this object and it's child objects.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // The result is a new list, so the caller can change it without affecting the stored
            // warnings.
            List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);

            ret.AddRange(TestObject.GetErrors());
            ret.AddRange(RTD.GetErrors());
            ret.AddRange(Megger.GetErrors());

            return ret;
        }

        #region IDisposable Support

        /// <summary>
        /// Disposes the child objects and releases the references.
        /// </summary>
        public void Dispose()
        {
            // Exceptions are swallowed, so a second Dispose, which hits null children, does not
            // throw. Any references after the failing step are then left unreleased.
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                TestObject.Dispose();
                TestObject = null;
                RTD.Dispose();
                RTD = null;
                Megger.Dispose();
                Megger = null;

                // These objects are shared with the caller and other tests, so they are only
                // released, never disposed, here.
                XRioData = null;           //Do NOT dispose!
                HardwareData = null;       //Do NOT dispose!
                GlobalSetting = null;      //Do NOT dispose!

            }
            catch { }
        }
        #endregion

        #endregion

        #region RTD_TestObject

        /// <summary>
        /// A class that holds all the test object data for RTD tests.
        /// </summary>
        public class RTD_TestObject
        {
            #region RTD_TestObjectData

            /// <summary>
            /// List of error and warnings from the RTD Test Object.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }

            /// <summary>
            /// Reference to the XRioDataContainer.
            /// </summary>
            public XRioDataContainer XRioData { get; set; }

            /// <summary>
            /// Reference to the HardwareConfiguration.
            /// </summary>
            public HardwareConfiguration HardwareData { get; set; }

            /// <summary>
            /// Reference to the GlobalSetting.
            /// </summary>
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// Decides if the test will use Voltage or Current as output.
            /// </summary>
            public RTDOutput RelayOutputType { get; set; }

            /// <summary>
            /// The current or voltage for the test.
            /// </summary>
            public Content Value { get; set; }

            /// <summary>
            /// The "model" part, in the first box on formblad 
            /// i.e. if "Model_Part1" is Double, "10" and "PT100", then "10 ΩPT100".
            /// </summary>
            public RTDModel Model_Part1 { get; set; }

            /// <summary>
            /// The "model" part, in the second box on formblad 
            /// i.e. if "Model_Part2" is Double, "10" and "ΩPT100", then "10 Ω".
            /// </summary>
            public Content Model_Part2 { get; set; }

            /// <summary>
            /// Information on who tested.
            /// </summary>
            public Content TestedBy { get; set; }

            /// <summary>
            /// Information on who approved.
            /// </summary>
            public Content ApprovedBy { get; set; }

            private DateTime testDateTime;

            /// <summary>
            /// DateTime for when the RTD test was made.
            /// Setting this to DateTimeMin, will set it to DateTime.Now.
            /// </summary>
            public DateTime TestDateTime
            {
                get { return testDateTime; }
                set
                {
                    testDateTime = value;
                    // A value whose time part is exactly midnight counts as "date only" and gets
                    // the current time of day added. A real reading taken at 00:00:00.000 is
                    // therefore also shifted. The date part is kept as given.
                    if (testDateTime.TimeOfDay == (new DateTime(1, 1, 1)).TimeOfDay)
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                }
            }

            #endregion

            #region Creation

            /// <summary>
            /// Constructor
            /// </summary>
            public RTD_TestObject(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;

                RelayOutputType = RTDOutput.Current;

                Model_Part1 = RTDModel.PT;
                // The default is a current output, matching RelayOutputType above, with a value of
                // 0.1. The Model_Part2 default is 100.
                Value = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1);
                Model_Part2 = new Content(GlobalSetting, FormatTypes.None, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 100);

                TestedBy = new Content("", XRioData, false);
                ApprovedBy = new Content("", XRioData, false);
                // This goes through the setter, so a value at exactly midnight would get the
                // current time of day.
                TestDateTime = DateTime.Now;
            }

            /// <summary>
            /// Copy Constructor
            /// </summary>
            public RTD_TestObject(RTD_TestObject other)
            {
                // This copy constructor does not set XRioData, HardwareData or GlobalSetting, so a
                // clone has them null. The Dispose calls on the following lines act on null
                // properties and do nothing.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

                RelayOutputType = other.RelayOutputType;
                Model_Part1 = other.Model_Part1;

                Value?.Dispose();
                Value = other.Value.Clone();
                Model_Part2?.Dispose();
                Model_Part2 = other.Model_Part2.Clone();
                TestedBy?.Dispose();
                TestedBy = other.TestedBy.Clone();
                ApprovedBy?.Dispose();
                ApprovedBy = other.ApprovedBy.Clone();

                TestDateTime = other.TestDateTime;
            }

            /// <summary>
            /// Creates a copy of this object.
            /// </summary>
            public object Clone()
            {
                return new RTD_TestObject(this);
            }

            #region IXmlProvider

            /// <summary>
            /// Get XML of the building class.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement xe = new XElement(XName.Get("TestObject"));

                // TestedBy and ApprovedBy are written here and read back in LoadXml, but they are
                // not included in ClearErrors or GetErrors.
                xe.Add(new XElement(XName.Get("RelayOutputType"), RelayOutputType));
                xe.Add(new XElement(XName.Get("Model_Part1"), Model_Part1));
                xe.Add(new XElement(XName.Get("Value"), Value.GetXml(forReport)));
                xe.Add(new XElement(XName.Get("Model_Part2"), Model_Part2.GetXml(forReport)));

                xe.Add(new XElement(XName.Get("ApprovedBy"), ApprovedBy.GetXml(forReport)));
                xe.Add(new XElement(XName.Get("TestedBy"), TestedBy.GetXml(forReport)));
                // The date is stored as an OLE Automation double. LoadXml converts it back with
                // FromOADate.
                xe.Add(new XElement(XName.Get("TestDateTime"), TestDateTime.ToOADate()));

                return xe;
            }

            /// <summary>
            /// Load XML into the building class.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string xName = "TestObject";

                try
                {
                    if (xElement.Name == xName)
                    {
                        for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                        {
                            switch (xe.Name.LocalName)
                            {
                                case "RelayOutputType": RelayOutputType = (RTDOutput)Enum.Parse(typeof(RTDOutput), xe.Value); break;
                                case "Model_Part1": Model_Part1 = (RTDModel)Enum.Parse(typeof(RTDModel), xe.Value); break;
                                case "Value": Value.LoadXmlParse(xe); break;
                                case "Model_Part2": Model_Part2.LoadXmlParse(xe); break;

                                case "ApprovedBy": ApprovedBy.LoadXmlParse(xe); break;
                                case "TestedBy": TestedBy.LoadXmlParse(xe); break;
                                // The literal "0" means "not set" and becomes the current time.
                                // Any other value is read as an OLE Automation date, the same
                                // format GetXml writes. A parse failure adds its warning through
                                // Utilities.ParseDouble.
                                case "TestDateTime": TestDateTime = xe.Value == "0" ? DateTime.Now : DateTime.FromOADate(Utilities.ParseDouble(xe, xName, ErrorWarnings)); break;

                                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", xName, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning)); break;
                            }
                        }
                    }
                    else ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
                }
                catch { ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning)); }
            }

            #endregion

            /// <summary>
            /// Clears all the stored ErrorWarnings.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings.Clear();

                Value?.ClearErrors();
                Model_Part2?.ClearErrors();
            }

            /// <summary>
            /// Gets all the stored ErrorWarnings in this object and it's child objects.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);

                ret.AddRange(Value.GetErrors());
                ret.AddRange(Model_Part2.GetErrors());

                return ret;
            }

            #region IDisposable Support

            /// <summary>
            /// Disposes the child objects and releases the references.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    XRioData = null;           //Do NOT dispose!
                    HardwareData = null;       //Do NOT dispose!
                    GlobalSetting = null;      //Do NOT dispose!

                    Value?.Dispose();
                    Model_Part2?.Dispose();
                }
                catch { }
            }
            #endregion

            #endregion
        }

        #endregion

        #region RTD_RTD

        /// <summary>
        /// A class that holds all the RTD test data.
        /// </summary>
        public class RTD_RTD : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region RTD_RTDData

            /// <summary>
            /// Reference to the XRioDataContainer.
            /// </summary>
            public XRioDataContainer XRioData { get; set; }

            /// <summary>
            /// Reference to the HardwareConfiguration.
            /// </summary>
            public HardwareConfiguration HardwareData { get; set; }

            /// <summary>
            /// Reference to the GlobalSetting.
            /// </summary>
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// List of error and warnings from the RTD Test.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }

            /// <summary>
            /// Reference to the RTD_TestObject.
            /// </summary>
            public RTD_TestObject TestObject { get; set; }

            /// <summary>
            /// Cell 01 - Nominal Value
            /// </summary>
            public Content Value_Cell_01 { get; set; }

            /// <summary>
            /// Cell 02 - Measured Value
            /// </summary>
            public Content ActualValue_Cell_02 { get; set; }

            /// <summary>
            /// Cell 03 - Value at DevTemp
            /// </summary>
            public Content Temp_Cell_03 { get; set; }

            /// <summary>
            /// Cell 04 - Actual temperature
            /// </summary>
            public Content ActTemp_Cell_04 { get; set; }

            /// <summary>
            /// Cell 05 - Deviation
            /// </summary>
            public Content Dev_Cell_05 { get; set; }

            /// <summary>
            /// Cell 06 - Assessment
            /// </summary>
            public Content Assessment_Cell_06 { get; set; }
            #pragma warning disable IDE0044 // Add readonly modifier
            /// <summary>
            /// DataTable with a collection of all RTD_RTD Values
            /// </summary>
            public DataTable dt { get; set; }

            /// <summary>
            /// Cell 07 - Wait time for stable temperature (DevTemp).
            /// </summary>
            public Content StateTime { get; set; }

            /// <summary>
            /// Cell 08 - Deviation in temperature from nominal temperature.
            /// </summary>
            public Content DevTemp { get; set; }

            /// <summary>
            /// Should ReferenceCurrent, NominalFrequency, NominalPowerFactor, RiseTime, Duration, ExpectTripTime and RestrainedCurrent be kept from last test?
            /// </summary>
            public bool DontChangeHardwareSettings { get; set; }

            #endregion

            #region Creation

            /// <summary>
            /// Constructor
            /// </summary>
            public RTD_RTD(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, RTD_TestObject testObject)
            {
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                TestObject = testObject;
                ErrorWarnings = new List<ErrorWarning>();

                // The extra numbers appear to be maximum and minimum bounds, as the later calls
                // use 1E16 and -1E16. StateTime therefore starts at 1, with a lower bound of
                // 0.001.
                StateTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, 0.001);
                DevTemp = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.35);
                Value_Cell_01 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.9);
                // These cells start at 0 with the widest range. The trailing true is passed to
                // Content, and its meaning is not visible here.
                ActualValue_Cell_02 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Temp_Cell_03 = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                ActTemp_Cell_04 = new Content(GlobalSetting, FormatTypes.Angle, XRioData);
                Dev_Cell_05 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);

                // dt holds one row whose cells are the same Content objects as the properties, not
                // copies. Changes through either path are visible in both. Column 5
                // (ColAssessment) holds a plain string that CalcRTDdev overwrites.
                dt = new DataTable();
                dt.Columns.Add(colRTDDataTable.ColValue.ToString(), typeof(object));
                dt.Columns.Add(colRTDDataTable.ColActualValue.ToString(), typeof(object));
                dt.Columns.Add(colRTDDataTable.ColTemperature.ToString(), typeof(object));
                dt.Columns.Add(colRTDDataTable.ColActualTemperature.ToString(), typeof(object));
                dt.Columns.Add(colRTDDataTable.ColDev.ToString(), typeof(object));
                dt.Columns.Add(colRTDDataTable.ColAssessment.ToString(), typeof(object));
                var tRow = dt.NewRow();
                tRow[colRTDDataTable.ColValue.ToString()] = Value_Cell_01;
                tRow[colRTDDataTable.ColActualValue.ToString()] = ActualValue_Cell_02;
                tRow[colRTDDataTable.ColTemperature.ToString()] = Temp_Cell_03;
                tRow[colRTDDataTable.ColActualTemperature.ToString()] = ActTemp_Cell_04;
                tRow[colRTDDataTable.ColDev.ToString()] = Dev_Cell_05;
                tRow[colRTDDataTable.ColAssessment.ToString()] = Constants.NotUsedString;
                dt.Rows.Add(tRow);

                DontChangeHardwareSettings = false;
            }

            /// <summary>
            /// Copy Constructor
            /// </summary>
            public RTD_RTD(RTD_RTD other) : this(other.XRioData, other.HardwareData, other.GlobalSetting, null)
            {
                // The shared references, ErrorWarnings and dt come from the main constructor. The
                // dt row is then pointed at the cloned cells below.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                TestObject?.Dispose();
                TestObject = (RTD_TestObject)other.TestObject.Clone();

                Value_Cell_01?.Dispose();
                Value_Cell_01 = other.Value_Cell_01.Clone();
                ActualValue_Cell_02?.Dispose();
                ActualValue_Cell_02 = other.ActualValue_Cell_02.Clone();
                Temp_Cell_03?.Dispose();
                Temp_Cell_03 = other.Temp_Cell_03.Clone();
                ActTemp_Cell_04?.Dispose();
                ActTemp_Cell_04 = other.ActTemp_Cell_04.Clone();
                Dev_Cell_05?.Dispose();
                Dev_Cell_05 = other.Dev_Cell_05.Clone();

                StateTime?.Dispose();
                StateTime = other.StateTime.Clone();
                DevTemp?.Dispose();
                DevTemp = other.DevTemp.Clone();

                dt.Rows[0][colRTDDataTable.ColValue.ToString()] = Value_Cell_01;
                dt.Rows[0][colRTDDataTable.ColActualValue.ToString()] = ActualValue_Cell_02;
                dt.Rows[0][colRTDDataTable.ColTemperature.ToString()] = Temp_Cell_03;
                dt.Rows[0][colRTDDataTable.ColActualTemperature.ToString()] = ActTemp_Cell_04;
                dt.Rows[0][colRTDDataTable.ColDev.ToString()] = Dev_Cell_05;

                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }

            /// <summary>
            /// ICloneable implementation.
            /// </summary>
            public object Clone()
            {
                return new RTD_RTD(this);
            }

            #region IXmlProvider

            /// <summary>
            /// Get XML of this class.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // The Assessment cell and dt are not written, so the Passed/Failed result is not
                // saved and must be recomputed after loading.
                XElement xe = new XElement(XName.Get("RTD_RTD"));

                xe.Add(new XElement(XName.Get("Value_Cell_01"), Value_Cell_01.GetXml()));
                xe.Add(new XElement(XName.Get("ActualValue_Cell_02"), ActualValue_Cell_02.GetXml()));
                xe.Add(new XElement(XName.Get("Temp_Cell_03"), Temp_Cell_03.GetXml()));
                xe.Add(new XElement(XName.Get("ActTemp_Cell_04"), ActTemp_Cell_04.GetXml()));
                xe.Add(new XElement(XName.Get("Dev_Cell_05"), Dev_Cell_05.GetXml()));

                xe.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml()));
                xe.Add(new XElement(XName.Get("DevTemp"), DevTemp.GetXml()));

                xe.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));

                return xe;
            }

            /// <summary>
            /// Load XML into this class.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string xName = "RTD_RTD";

                try
                {
                    if (xElement.Name == xName)
                    {
                        for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                        {
                            switch (xe.Name.LocalName)
                            {
                                case "Value_Cell_01": Value_Cell_01.LoadXml(xe.FirstNode as XElement); break;
                                case "ActualValue_Cell_02": ActualValue_Cell_02.LoadXml(xe.FirstNode as XElement); break;
                                case "Temp_Cell_03": Temp_Cell_03.LoadXml(xe.FirstNode as XElement); break;
                                case "ActTemp_Cell_04": ActTemp_Cell_04.LoadXml(xe.FirstNode as XElement); break;
                                case "Dev_Cell_05": Dev_Cell_05.LoadXml(xe.FirstNode as XElement); break;
                                case "StateTime": StateTime.LoadXmlParse(xe); break;
                                case "DevTemp": DevTemp.LoadXmlParse(xe); break;
                                case "DontChangeHardwareSettings": DontChangeHardwareSettings = Utilities.ParseBool(xe, xName, ErrorWarnings); break;
                                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", xName, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning)); break;
                            }
                        }
                    }
                    else ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
                }
                catch { ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning)); }
            }

            #endregion

            /// <summary>
            /// Clears all the stored ErrorWarnings.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings.Clear();

                Value_Cell_01.ClearErrors();
                ActualValue_Cell_02.ClearErrors();
                Temp_Cell_03.ClearErrors();
                ActTemp_Cell_04.ClearErrors();
                Dev_Cell_05.ClearErrors();
                // Assessment_Cell_06 is never assigned in this class, so it can be null. That is
                // why only it is null-checked here and in GetErrors.
                Assessment_Cell_06?.ClearErrors();
                StateTime.ClearErrors();
                DevTemp.ClearErrors();
            }

            /// <summary>
            /// Gets all the stored ErrorWarnings in this object and it's child objects.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);

                ret.AddRange(Value_Cell_01.GetErrors());
                ret.AddRange(ActualValue_Cell_02.GetErrors());
                ret.AddRange(Temp_Cell_03.GetErrors());
                ret.AddRange(ActTemp_Cell_04.GetErrors());
                ret.AddRange(Dev_Cell_05.GetErrors());
                if (Assessment_Cell_06 != null)
                    ret.AddRange(Assessment_Cell_06.GetErrors());
                ret.AddRange(StateTime.GetErrors());
                ret.AddRange(DevTemp.GetErrors());

                return ret;
            }

            #region IDisposable Support

            /// <summary>
            /// Disposes the child objects and releases the references.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;

                    Value_Cell_01?.Dispose();
                    Value_Cell_01 = null;
                    ActualValue_Cell_02?.Dispose();
                    ActualValue_Cell_02 = null;
                    Temp_Cell_03?.Dispose();
                    Temp_Cell_03 = null;
                    ActTemp_Cell_04?.Dispose();
                    ActTemp_Cell_04 = null;
                    Dev_Cell_05?.Dispose();
                    Dev_Cell_05 = null;
                    Assessment_Cell_06?.Dispose();
                    Assessment_Cell_06 = null;
                    // The rows are cleared through Utilities.DisposeClear. The Content objects
                    // they refer to are the same ones disposed above.
                    if (dt != null)
                        Utilities.DisposeClear(dt.Rows);
                    dt = null;

                    StateTime?.Dispose();
                    StateTime = null;
                    DevTemp?.Dispose();
                    DevTemp = null;

                    XRioData = null;           //Do NOT dispose!
                    HardwareData = null;       //Do NOT dispose!
                    GlobalSetting = null;      //Do NOT dispose!

                }
                catch { }
            }
            #endregion

            #endregion

            #region RTD_RTD_Functions

            /// <summary>
            /// Update formattype depending on RTD_OutputType
            /// </summary>
            public void UpdateFormatType()
            {
                // Only cells 01 and 02 carry the electrical quantity. The temperature cells keep
                // their format whatever the output type.
                if (TestObject.RelayOutputType == RTDOutput.Current)
                {
                    Value_Cell_01.FormatType = FormatTypes.Current;
                    ActualValue_Cell_02.FormatType = FormatTypes.Current;
                }
                else
                {
                    Value_Cell_01.FormatType = FormatTypes.Voltage;
                    ActualValue_Cell_02.FormatType = FormatTypes.Voltage;
                }
            }

            /// <summary>
            /// Calculates deviation and assessment for cell 05 and 06.
            /// </summary>
            public void CalcRTDdev()
            {
                // The pass band is |Temp_Cell_03 - DevTemp| to |Temp_Cell_03 + DevTemp|, so
                // DevTemp is an absolute tolerance around the expected value, not a percentage.
                // Example: Temp_Cell_03 = 100 and DevTemp = 0.35 give a band of 99.65 to 100.35.
                double c04Calc1 = Math.Abs(Temp_Cell_03.Value - DevTemp.Value);
                double c04Calc2 = Math.Abs(Temp_Cell_03.Value + DevTemp.Value);

                // The deviation is a percentage relative to Temp_Cell_03. Example: ActTemp_Cell_04
                // = 101 and Temp_Cell_03 = 100 give (1.01 - 1) * 100 = 1. If Temp_Cell_03 is 0,
                // the division yields infinity or NaN instead of throwing.
                Dev_Cell_05.Value = ((ActTemp_Cell_04.Value / Temp_Cell_03.Value) - 1) * 100;

                // The magnitude of ActTemp_Cell_04 is compared, so a negative reading of the right
                // size also passes. Both ends of the band are inclusive. The result goes into
                // column 5 (ColAssessment) of the only row in dt, not into Assessment_Cell_06.
                if (Math.Abs(ActTemp_Cell_04.Value) >= c04Calc1 && Math.Abs(ActTemp_Cell_04.Value) <= c04Calc2)
                    dt.Rows[0][5] = "Passed";
                else
                    dt.Rows[0][5] = "Failed";
            }

            #endregion
        }

        #endregion
    }
}
