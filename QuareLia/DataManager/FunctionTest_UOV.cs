/*
 * Holds the settings and test lines of an under/over-voltage function test and moves them to and
 * from XML. FunctionTest_UOV owns two parts that are built from the same XRioData, HardwareData
 * and GlobalSetting references. Function_TestObject keeps relay details and one DataTable row per
 * stage setting, and Function_UnderOver_Voltage keeps one DataTable row per test line. Each row
 * stores its whole result object in a colObject cell, next to cells that hold that object's own
 * Content instances, so the table and the object share values. GetXml passes saving down through
 * these levels and LoadXml passes loading back up; each level checks its own element name and
 * records problems as warnings rather than throwing. ClearErrors and GetErrors also reach into
 * both parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using QuareLia;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Top-level container for one test: a test-object part with stage settings and a voltage-test
    /// part with test lines, plus the kind of test being run.
    /// </summary>
    public class FunctionTest_UOV : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// These three references are passed unchanged to every part and row object created below,
        /// so all of them read the same containers. Dispose only sets them to null; it never
        /// disposes them.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// Holds only the warnings raised at this level, such as unknown children of FunctionTest.
        /// GetErrors merges these with the warnings of both parts.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Function_TestObject TestObject { get; set; }
        public Function_UnderOver_Voltage UOVoltage { get; set; }
        /// <summary>
        /// Set to UOVoltageTest by the constructor, and written to XML as the enum's name so that
        /// Enum.Parse in LoadXml can read it back.
        /// </summary>
        public UOVoltageTestTypes UOVoltageTestType { get; set; }

        /// <summary>
        /// ErrorWarnings is created first so that LoadXml can add to it later. Each part's
        /// constructor adds one default row to its table, so a new test starts with one stage
        /// setting and one test line.
        /// </summary>
        public FunctionTest_UOV(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.XRioData = xRioData;
            this.HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            this.TestObject = new Function_TestObject(this.XRioData, this.HardwareData, this.GlobalSetting);
            this.UOVoltage = new Function_UnderOver_Voltage(this.XRioData, this.HardwareData, this.GlobalSetting);
            this.UOVoltageTestType = UOVoltageTestTypes.UOVoltageTest;

        }
        /// <summary>
        /// Chaining to the main constructor first builds fresh parts, each with a default row. The
        /// body then disposes those parts and puts clones of the other instance's parts in their
        /// place. The three shared references are copied as references, so the copy and the
        /// original keep reading the same containers.
        /// </summary>
        public FunctionTest_UOV(FunctionTest_UOV other)
            : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            this.XRioData = other.XRioData;
            this.HardwareData = other.HardwareData;
            this.GlobalSetting = other.GlobalSetting;
            this.ErrorWarnings?.Clear();
            // The warning list is replaced, not appended to, so the copy starts with the same
            // warnings as the source.
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);

            this.TestObject?.Dispose();
            // Clone returns object, so the cast is needed. The clone brings its own table, built
            // by the part's copy constructor.
            this.TestObject = (Function_TestObject)other.TestObject.Clone();

            this.UOVoltage?.Dispose();
            this.UOVoltage = (Function_UnderOver_Voltage)other.UOVoltage.Clone();
            this.UOVoltageTestType = other.UOVoltageTestType;
        }
        /// <summary>
        /// Returns a new instance built by the copy constructor, with cloned parts and shared
        /// references.
        /// </summary>
        public object Clone()
        {
            return new FunctionTest_UOV(this);
        }

        /// <summary>
        /// Each part's XML is wrapped in an element named after the property, which puts the part's
        /// own root ("TestObject" or "Testing") one level down. LoadXml depends on this layout
        /// because it hands each wrapper's FirstNode to the part. forReport is not passed on; both
        /// parts are always asked for false.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xEleFunctionTest = new XElement(XName.Get("FunctionTest"));

            xEleFunctionTest.Add(new XElement(XName.Get("TestObject"), this.TestObject.GetXml(false)));
            xEleFunctionTest.Add(new XElement(XName.Get("UOVoltage"), this.UOVoltage.GetXml(false)));
            xEleFunctionTest.Add(new XElement(XName.Get("UOVoltageTestType"), this.UOVoltageTestType));

            return xEleFunctionTest;
        }

        /// <summary>
        /// Children are matched by local name, so their order in the file does not matter. A part
        /// whose element is missing keeps the values it already has, including the default rows
        /// made by the constructor.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string strLoadXmlName = "FunctionTest";
            try
            {
                // The string converts implicitly to an XName with no namespace. A null element
                // throws on this line and is handled by the catch, which checks for null before
                // building its warning.
                if (xElement.Name == strLoadXmlName)
                {
                    // The loop casts every sibling node to XElement. A comment or text node among
                    // the children makes the cast throw, which ends the loop through the catch
                    // with a single Invalid element warning. Children read before that point keep
                    // their new values.
                    for (XElement xEle = (XElement)xElement.FirstNode; xEle != null; xEle = (XElement)xEle.NextNode)
                    {
                        switch (xEle.Name.LocalName)
                        {
                            // This element is accepted and skipped without raising a warning.
                            case "LayoutStyle":
                                break;
                            case "UOVoltageTestType":
                                // Enum.Parse throws on a name that is not in the enum. That
                                // exception ends the whole load through the catch, and any later
                                // siblings are not read.
                                this.UOVoltageTestType = (UOVoltageTestTypes)Enum.Parse(typeof(UOVoltageTestTypes), xEle.Value);
                                break;
                            case "TestObject":
                                // If the wrapper has no child element, null is passed down.
                                // Function_TestObject.LoadXml then records an Invalid element
                                // warning with an empty name and path.
                                this.TestObject.LoadXml(xEle.FirstNode as XElement);
                                break;
                            case "UOVoltage":
                                this.UOVoltage.LoadXml(xEle.FirstNode as XElement);
                                break;

                            default:
                                {
                                    // An unexpected child adds a warning and the loop moves on to
                                    // the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning(("Unknown element"), strLoadXmlName, xEle.Name.LocalName, (xEle.GetPath()), ErrorWarningTypes.Warning));
                                }
                                break;
                        }
                    }

                }
                else
                {
                    // The root is not named FunctionTest, so nothing is read. Only this warning
                    // records the mismatch.
                    ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception thrown while reading lands here, for example a bad enum name or a
                // non-element node. It becomes one warning, and values loaded before the failure
                // are kept.
                ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }


        }

        /// <summary>
        /// Clears this level's list and then each part's list. It does not clear warnings held by
        /// the row result objects inside the parts' tables.
        /// </summary>
        public void ClearErrors()
        {

            this.ErrorWarnings.Clear();

            this.TestObject.ClearErrors();
            this.UOVoltage.ClearErrors();
        }

        /// <summary>
        /// Builds a new list, so the caller can change it without touching the stored lists. The
        /// order is this level's warnings first, then TestObject's, then UOVoltage's.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var lstErrorWarnings = new List<ErrorWarning>(this.ErrorWarnings);

            lstErrorWarnings.AddRange(this.TestObject.GetErrors());
            lstErrorWarnings.AddRange(this.UOVoltage.GetErrors());
            return lstErrorWarnings;
        }

        /// <summary>
        /// All failures are swallowed. Afterwards every reference is null, so calling GetXml,
        /// LoadXml or GetErrors on this instance throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;

                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;

                this.TestObject?.Dispose();
                this.TestObject = null;

                this.UOVoltage?.Dispose();
                this.UOVoltage = null;
            }
            catch
            { }
        }

        /// <summary>
        /// One stage-setting row of the test-object table: stage, voltage type, voltage and time
        /// settings, reset ratio, and the time and voltage tolerances.
        /// </summary>
        public class Function_TestObject_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {

            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }


            /// <summary>
            /// The constructor gives these two enums no value, so they hold the enum's zero value
            /// until Function_TestObject_DataTable or LoadXml sets them.
            /// </summary>
            public UO_Stage StageNo { get; set; }
            public UO_VolTypes VoltType { get; set; }
            public QuareLia.Arithmetic.Content VoltageSetting { get; set; }
            public QuareLia.Arithmetic.Content TimeSetting { get; set; }
            public QuareLia.Arithmetic.Content ResetRatio { get; set; }
            public QuareLia.Arithmetic.Content TolTime { get; set; }
            public QuareLia.Arithmetic.Content TolVoltage { get; set; }

            public Function_TestObject_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                this.ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;

                XRioDataContainer xioDataContainer = this.XRioData;

                // All five Content values are built with the same arguments except the format
                // type: Voltage, Time, NoUnit_Double, and Percent_Dev for both tolerances.
                this.VoltageSetting = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.TimeSetting = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.ResetRatio = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Double, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.TolTime = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.TolVoltage = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);


            }
            /// <summary>
            /// This constructor does not chain, so each Content field is set only by the clone of
            /// the source's field. Content.Clone already returns Content, so no cast is needed.
            /// </summary>
            public Function_TestObject_Result(Function_TestObject_Result other)
            {

                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;


                this.StageNo = other.StageNo;
                this.VoltType = other.VoltType;

                this.TimeSetting?.Dispose();
                this.TimeSetting = other.TimeSetting.Clone();

                this.ResetRatio?.Dispose();
                this.ResetRatio = other.ResetRatio.Clone();

                this.VoltageSetting?.Dispose();
                this.VoltageSetting = other.VoltageSetting.Clone();

                this.TolTime?.Dispose();
                this.TolTime = other.TolTime.Clone();

                this.TolVoltage?.Dispose();
                this.TolVoltage = other.TolVoltage.Clone();

            }
            public object Clone()
            {
                return new Function_TestObject_Result(this);
            }

            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }

            /// <summary>
            /// The table cells for this row refer to these same Content objects, so disposing a
            /// result object also affects the objects those cells hold.
            /// </summary>
            public void Dispose()
            {
                this.ErrorWarnings?.Clear();
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;

                this.VoltageSetting?.Dispose();
                this.VoltageSetting = null;

                this.TimeSetting?.Dispose();
                this.TimeSetting = null;

                this.ResetRatio?.Dispose();
                this.ResetRatio = null;

                this.TolTime?.Dispose();
                this.TolTime = null;

                this.TolVoltage?.Dispose();
                this.TolVoltage = null;
                this.StageNo = StageNo;
                this.VoltType = VoltType;
            }
            /// <summary>
            /// Root is "Result". Each Content is wrapped in an element named after its property,
            /// and LoadXml matches these by name, so the order written here does not matter.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                var xEle = new XElement(XName.Get("Result"));

                xEle.Add(new XElement(XName.Get("StageNo"), (this.StageNo)));
                xEle.Add(new XElement(XName.Get("VoltType"), (this.VoltType)));
                xEle.Add(new XElement(XName.Get("TimeSetting"), this.TimeSetting.GetXml(false)));
                xEle.Add(new XElement(XName.Get("ResetRatio"), this.ResetRatio.GetXml(false)));
                xEle.Add(new XElement(XName.Get("VoltageSetting"), this.VoltageSetting.GetXml(false)));
                xEle.Add(new XElement(XName.Get("TolTime"), this.TolTime.GetXml(false)));
                xEle.Add(new XElement(XName.Get("TolVoltage"), this.TolVoltage.GetXml(false)));
                return xEle;
            }
            /// <summary>
            /// Reads a single Result element that was produced by GetXml.
            /// Function_TestObject.LoadXml calls this once per saved table row.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string strLoadXmlName = "Result";
                try
                {
                    // Unlike the outer classes, this method's warnings read xElement directly,
                    // both here and in the catch, so callers must pass an element that is not
                    // null.
                    if (xElement.Name == strLoadXmlName)
                    {
                        for (XElement xEle = (XElement)xElement.FirstNode; xEle != null; xEle = (XElement)xEle.NextNode)
                        {
                            switch (xEle.Name.LocalName)
                            {
                                case "StageNo":
                                    // An unknown stage or voltage type name throws, which skips
                                    // the rest of this row's children by way of the catch.
                                    this.StageNo = (UO_Stage)Enum.Parse(typeof(UO_Stage), xEle.Value);
                                    break;
                                case "VoltType":
                                    this.VoltType = (UO_VolTypes)Enum.Parse(typeof(UO_VolTypes), xEle.Value);
                                    break;
                                case "TimeSetting":
                                    // Gets the first child of the wrapper, which matches the way
                                    // GetXml nests the Content's own XML.
                                    this.TimeSetting.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "ResetRatio":
                                    this.ResetRatio.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "VoltageSetting":
                                    this.VoltageSetting.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "TolTime":
                                    this.TolTime.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "TolVoltage":
                                    this.TolVoltage.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                default:
                                    {
                                        ErrorWarnings.Add(new ErrorWarning(("Unknown element"), strLoadXmlName, xEle.Name.LocalName, (xEle.GetPath()), ErrorWarningTypes.Warning));
                                    }
                                    break;
                            }
                        }

                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement.Name.LocalName), (xElement.GetPath()), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement.Name.LocalName), (xElement.GetPath()), ErrorWarningTypes.Warning));
                }
            }


        }

        /// <summary>
        /// Holds the relay details, the blocking and current options, and a table with one
        /// Function_TestObject_Result row per stage setting.
        /// </summary>
        public class Function_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Backing field for TestDateTime. The setter can rewrite the value before it is stored
            /// here.
            /// </summary>
            private DateTime testDateTime;

            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            public bool EnableCurrentOutput { get; set; }
            public bool EnableMinVolBlock { get; set; }
            public bool OpenDelta { get; set; }

            public QuareLia.Arithmetic.Content MinCurrent { get; set; }
            public QuareLia.Arithmetic.Content MinVoltageBlock { get; set; }

            public QuareLia.Arithmetic.Content RelayType { get; set; }
            public QuareLia.Arithmetic.Content SN { get; set; }
            public QuareLia.Arithmetic.Content Station { get; set; }
            public QuareLia.Arithmetic.Content Feeder { get; set; }
            public QuareLia.Arithmetic.Content Manufacturer { get; set; }
            public QuareLia.Arithmetic.Content TestedBy { get; set; }
            public QuareLia.Arithmetic.Content ApprovedBy { get; set; }
            /// <summary>
            /// The stage-setting table. Every column is typed object, and colObject holds the whole
            /// result object for the row.
            /// </summary>
            public DataTable dt_TestObject { get; set; }
            public FunctionalType FunctionType { get; set; }

            public UO_PTSecondary PTSecondary { get; set; }
            public UO_OperationMode OperationMode { get; set; }
 

            /// <summary>
            /// Test time of the relay test. Values that carry only a date get the current clock
            /// time added.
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

                    // Example: a value with time 00:00:00 becomes that same date plus the present
                    // time of day. Any other time of day is kept exactly as given.
                    if (testDateTime.TimeOfDay == new TimeSpan(0, 0, 0))
                    {
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                    }
                }
            }


            public Function_TestObject(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                this.ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;


                this.EnableCurrentOutput = false;
                this.EnableMinVolBlock = false;
                this.OpenDelta = false;

                // Text fields are built from a starting string together with the XRioData
                // container. Unlike the numeric fields, they receive no GlobalSetting and no
                // format type.
                this.RelayType = new QuareLia.Arithmetic.Content("AMPRO", this.XRioData, false);
                this.ApprovedBy = new QuareLia.Arithmetic.Content("", this.XRioData, false);
                this.TestedBy = new QuareLia.Arithmetic.Content("", this.XRioData, false);
                this.SN = new QuareLia.Arithmetic.Content("13540315", this.XRioData, false);
                this.Station = new QuareLia.Arithmetic.Content("", this.XRioData, false);
                this.Feeder = new QuareLia.Arithmetic.Content("", this.XRioData, false);
                this.Manufacturer = new QuareLia.Arithmetic.Content("ELVOTEC", this.XRioData, false);


                XRioDataContainer xioDataContainer = this.XRioData;
                // Built with the same arguments as the result Contents, except that 0.2 and 10
                // replace the 0 used there.
                this.MinCurrent = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0.2, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.MinVoltageBlock = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 10, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                // FunctionType must be set before the default row is added, because
                // Function_TestObject_DataTable picks the reset ratio from it: OverVoltage gives
                // 0.95.
                this.FunctionType = FunctionalType.OverVoltage;
                this.PTSecondary = UO_PTSecondary.PT100;
                this.OperationMode = UO_OperationMode.OR;

                // Goes through the setter, so the midnight rule applies here as well.
                this.TestDateTime = DateTime.Now;

                // The table has to exist before the default row is added. Because it is empty at
                // this point, that first row gets stage S1 and voltage type LN.
                Initialize_DataTable();
                Function_TestObject_DataTable();
            }
            /// <summary>
            /// Does not chain, so nothing is disposed here. The Content fields are cloned one by
            /// one, and the table is copied with Utilities.Clone, passing the flag true.
            /// </summary>
            public Function_TestObject(Function_TestObject other)
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;

                this.EnableCurrentOutput = other.EnableCurrentOutput;
                this.EnableMinVolBlock = other.EnableMinVolBlock;
                this.OpenDelta = other.OpenDelta;

                this.RelayType = other.RelayType.Clone();
                this.ApprovedBy = other.ApprovedBy.Clone();
                this.TestedBy = other.TestedBy.Clone();
                this.SN = other.SN.Clone();
                this.Station = other.Station.Clone();
                this.Feeder = other.Feeder.Clone();
                this.Manufacturer = other.Manufacturer.Clone();
                this.MinCurrent = other.MinCurrent.Clone();
                this.MinVoltageBlock = other.MinVoltageBlock.Clone();

                this.FunctionType = other.FunctionType;

                this.PTSecondary = other.PTSecondary;
                this.OperationMode = other.OperationMode;
                // Goes through the setter, which can add the current time of day if the source
                // time is exactly midnight.
                this.TestDateTime = other.TestDateTime;

                this.dt_TestObject = Utilities.Clone(other.dt_TestObject, true);
            }


            /// <summary>
            /// Creates a new table with eight columns typed object, named after the
            /// ColUOVoltageTest members. Any existing table is replaced, not cleared.
            /// </summary>
            private void Initialize_DataTable()
            {
                dt_TestObject = new DataTable();

                dt_TestObject.Columns.Add(ColUOVoltageTest.colStage.ToString(), typeof(object));
                dt_TestObject.Columns.Add(ColUOVoltageTest.colVoltageSetting.ToString(), typeof(object));
                dt_TestObject.Columns.Add(ColUOVoltageTest.colVolType.ToString(), typeof(object));
                dt_TestObject.Columns.Add(ColUOVoltageTest.colTimeSetting.ToString(), typeof(object));
                dt_TestObject.Columns.Add(ColUOVoltageTest.colResetRatio.ToString(), typeof(object));
                dt_TestObject.Columns.Add(ColUOVoltageTest.colTolTime.ToString(), typeof(object));
                dt_TestObject.Columns.Add(ColUOVoltageTest.colTolV.ToString(), typeof(object));
                dt_TestObject.Columns.Add(ColUOVoltageTest.colObject.ToString(), typeof(object));


            }
            /// <summary>
            /// The Content cells receive the result's own objects, so editing a Value through the
            /// table changes the result object as well. StageNo and VoltType are stored as boxed
            /// copies, so changing data.StageNo later does not update the cell.
            /// </summary>
            public void AddNewRowInDataTable(Function_TestObject_Result data)
            {
                DataRow dr_NewRow = dt_TestObject.NewRow();
                dr_NewRow[ColUOVoltageTest.colStage.ToString()] = data.StageNo;
                dr_NewRow[ColUOVoltageTest.colVoltageSetting.ToString()] = data.VoltageSetting;
                dr_NewRow[ColUOVoltageTest.colVolType.ToString()] = data.VoltType;
                dr_NewRow[ColUOVoltageTest.colTimeSetting.ToString()] = data.TimeSetting;
                dr_NewRow[ColUOVoltageTest.colResetRatio.ToString()] = data.ResetRatio;
                dr_NewRow[ColUOVoltageTest.colTolTime.ToString()] = data.TolTime;
                dr_NewRow[ColUOVoltageTest.colTolV.ToString()] = data.TolVoltage;
                dr_NewRow[ColUOVoltageTest.colObject.ToString()] = data;

                dt_TestObject.Rows.Add(dr_NewRow);
            }
            /// <summary>
            /// Adds a default stage setting: voltage 70, time 5, both tolerances 5, and a reset
            /// ratio chosen from FunctionType.
            /// </summary>
            public void Function_TestObject_DataTable()
            {
                var newData = new Function_TestObject_Result(this.XRioData, this.HardwareData, this.GlobalSetting);

                // The current row count decides the new stage. An empty table gives S1; any other
                // count gives S2.
                int cntRow = dt_TestObject.Rows.Count;
                UO_VolTypes cntvol = UO_VolTypes.LN;

                // With exactly one row, the new stage copies that row's voltage type, read through
                // the colObject cell. With two or more rows, it stays LN.
                if(cntRow == 1)
                {
                    cntvol = ((Function_TestObject_Result)dt_TestObject.Rows[0][ColUOVoltageTest.colObject.ToString()]).VoltType;
                }
                newData.StageNo = (cntRow == 0) ? UO_Stage.S1 : UO_Stage.S2;
                newData.VoltageSetting.Value = 70;
                newData.VoltType = cntvol;
                newData.TimeSetting.Value = 5;
                // OverVoltage gives 0.95; every other function type gives 1.05.
                newData.ResetRatio.Value = (FunctionType == FunctionalType.OverVoltage) ? 0.95 : 1.05;
                newData.TolTime.Value = 5;
                newData.TolVoltage.Value = 5;
 

                AddNewRowInDataTable(newData);
            }

            /// <summary>
            /// Runs from the last index down so that the indexes still to be visited stay valid.
            /// RemoveAt refuses to remove the last row, so the row at index 0 remains. Example with
            /// three rows: indexes 2 and 1 are removed, and index 0 is kept.
            /// </summary>
            public void RemoveAll()
            {
                for (int cnt = dt_TestObject.Rows.Count - 1; cnt >= 0; cnt--)
                {
                    RemoveAt(cnt);
                }
            }
            /// <summary>
            /// The values 1000 and -1 are ignored. Any other index outside the rows throws from the
            /// Rows indexer.
            /// </summary>
            public void RemoveAt(int SelectedRows)
            {
                if (SelectedRows != 1000 && SelectedRows != -1)
                {
                    DataRow drow_RemoveA = dt_TestObject.Rows[SelectedRows];

                    // The table never drops below one row. With a single row left, this call does
                    // nothing.
                    if (dt_TestObject.Rows.Count != 1)
                    {
                        dt_TestObject.Rows.Remove(drow_RemoveA);
                    }




                }
            }




            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }
            public object Clone()
            {
                return new Function_TestObject(this);
            }
            /// <summary>
            /// Failures are swallowed. The table rows go through Utilities.DisposeClear, and the
            /// shared references are set to null.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;


                    Utilities.DisposeClear(this.dt_TestObject.Rows);

                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;

                }
                catch
                { }
            }
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            /// <summary>
            /// Unlike the other GetXml methods here, this one passes forReport on to each Content.
            /// The Content XML is wrapped in elements named after the properties, and enums and
            /// booleans are written as their text form.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                var xEleTestObject = new XElement(XName.Get("TestObject"));

                xEleTestObject.Add(new XElement(XName.Get("RelayType"), this.RelayType.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("SN"), this.SN.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("Station"), this.Station.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("Feeder"), this.Feeder.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("Manufacturer"), this.Manufacturer.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("TestedBy"), this.TestedBy.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("ApprovedBy"), this.ApprovedBy.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("MinCurrent"), this.MinCurrent.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("MinVoltageBlock"), this.MinVoltageBlock.GetXml(forReport)));
                xEleTestObject.Add(new XElement(XName.Get("EnableCurrentOutput"), this.EnableCurrentOutput));
                xEleTestObject.Add(new XElement(XName.Get("EnableMinVolBlock"), this.EnableMinVolBlock));
                xEleTestObject.Add(new XElement(XName.Get("EnableMinVolBlock"), this.EnableMinVolBlock));
                xEleTestObject.Add(new XElement(XName.Get("OpenDelta"), this.OpenDelta));
                // Saved as an OLE Automation date, which is a double. LoadXml turns it back with
                // DateTime.FromOADate.
                xEleTestObject.Add(new XElement(XName.Get("TestDateTime"), this.TestDateTime.ToOADate()));
                xEleTestObject.Add(new XElement(XName.Get("FunctionType"), this.FunctionType));
                xEleTestObject.Add(new XElement(XName.Get("PTSecondary"), this.PTSecondary));
                xEleTestObject.Add(new XElement(XName.Get("OperationMode"), this.OperationMode));
                
                // Adds the table as an element named dt_UOVoltage_TestObject, with the object
                // column named. LoadXml looks for that same name.
                xEleTestObject.Add(new XElement(Utilities.GetXml(this.dt_TestObject, "dt_UOVoltage_TestObject", ColUOVoltageTest.colObject.ToString())));



                return xEleTestObject;
            }

            /// <summary>
            /// Reads a TestObject element. Children are matched by name, so their order does not
            /// matter, and missing children keep their current values.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string strLoadXmlName = "TestObject";
                try
                {
                    if (xElement.Name == strLoadXmlName)
                    {
                        for (XElement xEle = (XElement)xElement.FirstNode; xEle != null; xEle = (XElement)xEle.NextNode)
                        {
                            switch (xEle.Name.LocalName)
                            {
                                case "RelayType":
                                    // LoadXmlParse is given the wrapper element itself. This
                                    // differs from the result classes, which pass the wrapper's
                                    // first child to LoadXml.
                                    this.RelayType.LoadXmlParse(xEle);
                                    break;
                                case "SN":
                                    this.SN.LoadXmlParse(xEle);
                                    break;
                                case "Station":
                                    this.Station.LoadXmlParse(xEle);
                                    break;
                                case "Feeder":
                                    this.Feeder.LoadXmlParse(xEle);
                                    break;
                                case "Manufacturer":
                                    this.Manufacturer.LoadXmlParse(xEle);
                                    break;
                                case "TestedBy":
                                    this.TestedBy.LoadXmlParse(xEle);
                                    break;
                                case "ApprovedBy":
                                    this.ApprovedBy.LoadXmlParse(xEle);
                                    break;
                                case "MinCurrent":
                                    this.MinCurrent.LoadXmlParse(xEle);
                                    break;
                                case "MinVoltageBlock":
                                    this.MinVoltageBlock.LoadXmlParse(xEle);
                                    break;
                                case "EnableCurrentOutput":
                                    // Boolean.Parse accepts only true or false text, ignoring
                                    // case. Anything else throws and ends the load through the
                                    // catch.
                                    this.EnableCurrentOutput = Boolean.Parse(xEle.Value);
                                    break;
                                case "EnableMinVolBlock":
                                    this.EnableMinVolBlock = Boolean.Parse(xEle.Value);
                                    break;
                                case "OpenDelta":
                                    this.OpenDelta = Boolean.Parse(xEle.Value);
                                    break;
                                case "TestDateTime":
                                    // The text "0" is treated as no date and becomes the current
                                    // time. Any other text is parsed by Utilities.ParseDouble,
                                    // which receives the warning list, and then goes through the
                                    // setter's midnight rule.
                                    this.TestDateTime = (xEle.Value == "0") ? DateTime.Now : DateTime.FromOADate(Utilities.ParseDouble(xEle, strLoadXmlName, ErrorWarnings));
                                    break;
                                case "PTSecondary":
                                    this.PTSecondary = (UO_PTSecondary)Enum.Parse(typeof(UO_PTSecondary), xEle.Value);
                                    break;
                                case "FunctionType":
                                    this.FunctionType = (FunctionalType)Enum.Parse(typeof(FunctionalType), xEle.Value);
                                    break;
                                case "OperationMode":
                                    // Unlike the other enums, this one uses TryParse, so an
                                    // unreadable mode does not throw and does not end the load.
                                    var type = UO_OperationMode.AND;
                                    Enum.TryParse(xEle.Value, out type);
                                    this.OperationMode = type;
                                    break;

                                case "dt_UOVoltage_TestObject":
                                    {

                                        // Existing rows, including the constructor's default row,
                                        // are cleared before reading. If the saved table has no
                                        // rows, the table ends up empty.
                                        Utilities.DisposeClear(dt_TestObject.Rows);

                                        var lstElementOfColumn = xEle.Elements().ToList();

                                        // Foreach Column
                                        for (int intC = 0; intC < lstElementOfColumn.Count; intC++)
                                        {
                                            // Each child's first node is expected to wrap the
                                            // Result element as its own first node. If either node
                                            // is missing or is not an element, this line throws
                                            // and the catch ends the load.
                                            var xEleDetail = (XElement)((XElement)lstElementOfColumn[intC].FirstNode).FirstNode;

                                            // Each row gets a new result object that shares this
                                            // object's three references. It is then added through
                                            // the same path used for default rows.
                                            var TestObject_Result = new Function_TestObject_Result(XRioData, HardwareData,GlobalSetting);
                                            TestObject_Result.LoadXml(xEleDetail);

                                            AddNewRowInDataTable(TestObject_Result);
                                        }

                                    }
                                    break;
                                default:
                                    {
                                        ErrorWarnings.Add(new ErrorWarning(("Unknown element"), strLoadXmlName, xEle.Name.LocalName, (xEle.GetPath()), ErrorWarningTypes.Warning));
                                    }
                                    break;
                            }
                        }

                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }

        }

        /// <summary>
        /// One test line of the voltage test: stage, fault type, three yes/no test flags, and
        /// Content values for the ramp points, the time and voltage steps, trip voltage and
        /// assessment.
        /// </summary>
        public class Function_UnderOver_Voltage_result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {

            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            public UO_Stage StageNo { get; set; }
            public UO_FaultType FaultType { get; set; }
            public YesNoQuestion ISTimeTest { get; set; }
            public YesNoQuestion ISPickuptest { get; set; }
            public YesNoQuestion ISDropoffTest { get; set; }

            public QuareLia.Arithmetic.Content From { get; set; }
            public QuareLia.Arithmetic.Content To { get; set; }
            public QuareLia.Arithmetic.Content End { get; set; }
            public QuareLia.Arithmetic.Content dt { get; set; }
            public QuareLia.Arithmetic.Content dtDropoff { get; set; }
            public QuareLia.Arithmetic.Content dv { get; set; }


            public QuareLia.Arithmetic.Content VtestTrip { get; set; }
            public QuareLia.Arithmetic.Content AssessmentPU { get; set; }



            /// <summary>
            /// The defaults are stage S1, fault L1E and every test flag No. Function_UOV_DataTable
            /// then overrides some of these for rows it creates.
            /// </summary>
            public Function_UnderOver_Voltage_result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                this.ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;


                this.StageNo = UO_Stage.S1;
                this.FaultType = UO_FaultType.L1E;
                this.ISTimeTest = YesNoQuestion.No;
                this.ISPickuptest = YesNoQuestion.No;
                this.ISDropoffTest = YesNoQuestion.No;


                XRioDataContainer xioDataContainer = this.XRioData;
                // All eight Contents share the same arguments. dt and dtDropoff use the Time
                // format, and the rest use Voltage.
                this.From = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.To = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.End = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.dt = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.dtDropoff = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.dv = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.VtestTrip = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                xioDataContainer = this.XRioData;
                this.AssessmentPU = new QuareLia.Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, xioDataContainer, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

            }
            /// <summary>
            /// Does not chain, so each Content field gets only the clone of the source's field. The
            /// enums are copied by value.
            /// </summary>
            public Function_UnderOver_Voltage_result(Function_UnderOver_Voltage_result other)
            {

                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;

                this.StageNo = other.StageNo;
                this.FaultType = other.FaultType;
                this.ISTimeTest = other.ISTimeTest;
                this.ISPickuptest = other.ISPickuptest;
                this.ISDropoffTest = other.ISDropoffTest;

                this.From?.Dispose();
                this.From = other.From.Clone();

                this.To?.Dispose();
                this.To = other.To.Clone();

                this.End?.Dispose();
                this.End = other.End.Clone();

                this.dt?.Dispose();
                this.dt = other.dt.Clone();

                this.dtDropoff?.Dispose();
                this.dtDropoff = other.dtDropoff.Clone();

                this.dv?.Dispose();
                this.dv = other.dv.Clone();

                this.VtestTrip?.Dispose();
                this.VtestTrip = other.VtestTrip.Clone();

                this.AssessmentPU?.Dispose();
                this.AssessmentPU = other.AssessmentPU.Clone();

            }
            public object Clone()
            {
                return new Function_UnderOver_Voltage_result(this);
            }
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            /// <summary>
            /// The Contents disposed here are the same objects that the table cells for this row
            /// refer to.
            /// </summary>
            public void Dispose()
            {
                this.ErrorWarnings?.Clear();
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;

                this.From?.Dispose();
                this.From = null;

                this.To?.Dispose();
                this.To = null;

                this.dt?.Dispose();
                this.dt = null;

                this.End?.Dispose();
                this.End = null;

                this.dtDropoff?.Dispose();
                this.dtDropoff = null;

                this.dv?.Dispose();
                this.dv = null;

                this.StageNo = StageNo;
                this.FaultType = FaultType;
                this.ISTimeTest = ISTimeTest;
                this.ISPickuptest = ISPickuptest;
                this.ISDropoffTest = ISDropoffTest;

                this.VtestTrip = VtestTrip;
                this.AssessmentPU = AssessmentPU;

            }
            /// <summary>
            /// Root is "Result", the same name Function_TestObject_Result uses. Each parent only
            /// ever passes its own rows to the matching class.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                var xEle = new XElement(XName.Get("Result"));

                xEle.Add(new XElement(XName.Get("StageNo"), (this.StageNo)));
                xEle.Add(new XElement(XName.Get("FaultType"), (this.FaultType)));
                xEle.Add(new XElement(XName.Get("ISTimeTest"), (this.ISTimeTest)));
                xEle.Add(new XElement(XName.Get("ISPickuptest"), (this.ISPickuptest)));
                xEle.Add(new XElement(XName.Get("ISDropoffTest"), (this.ISDropoffTest)));

                xEle.Add(new XElement(XName.Get("From"), this.From.GetXml(false)));
                xEle.Add(new XElement(XName.Get("To"), this.To.GetXml(false)));
                xEle.Add(new XElement(XName.Get("End"), this.End.GetXml(false)));
                xEle.Add(new XElement(XName.Get("dt"), this.dt.GetXml(false)));
                xEle.Add(new XElement(XName.Get("dtDropoff"), this.dtDropoff.GetXml(false)));
                xEle.Add(new XElement(XName.Get("dv"), this.dv.GetXml(false)));

                xEle.Add(new XElement(XName.Get("VtestTrip"), this.VtestTrip.GetXml(false)));
                xEle.Add(new XElement(XName.Get("AssessmentPU"), this.AssessmentPU.GetXml(false)));


                return xEle;
            }
            /// <summary>
            /// Reads one saved test line. Function_UnderOver_Voltage.LoadXml calls this for each
            /// row of its table.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string strLoadXmlName = "Result";
                try
                {
                    // As in the other result class, the warning paths read xElement directly, so a
                    // null element cannot be reported.
                    if (xElement.Name == strLoadXmlName)
                    {
                        for (XElement xEle = (XElement)xElement.FirstNode; xEle != null; xEle = (XElement)xEle.NextNode)
                        {
                            switch (xEle.Name.LocalName)
                            {
                                case "StageNo":
                                    // An enum name that cannot be parsed throws, which ends this
                                    // row's reading through the catch. Children already read keep
                                    // their values.
                                    this.StageNo = (UO_Stage)Enum.Parse(typeof(UO_Stage), xEle.Value);
                                    break;
                                case "FaultType":
                                    this.FaultType = (UO_FaultType)Enum.Parse(typeof(UO_FaultType), xEle.Value);
                                    break;
                                case "ISTimeTest":
                                    this.ISTimeTest = (YesNoQuestion)Enum.Parse(typeof(YesNoQuestion), xEle.Value);
                                    break;
                                case "ISPickuptest":
                                    this.ISPickuptest = (YesNoQuestion)Enum.Parse(typeof(YesNoQuestion), xEle.Value);
                                    break;
                                case "ISDropoffTest":
                                    this.ISDropoffTest = (YesNoQuestion)Enum.Parse(typeof(YesNoQuestion), xEle.Value);
                                    break;
                                case "From":
                                    // Gets the first child of the wrapper, which matches the
                                    // nesting written by GetXml.
                                    this.From.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "To":
                                    this.To.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "End":
                                    this.End.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "dt":
                                    this.dt.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "dtDropoff":
                                    this.dtDropoff.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "dv":
                                    this.dv.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "VtestTrip":
                                    this.VtestTrip.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                case "AssessmentPU":
                                    this.AssessmentPU.LoadXml(xEle.FirstNode as XElement);
                                    break;
                                default:
                                    {
                                        ErrorWarnings.Add(new ErrorWarning(("Unknown element"), strLoadXmlName, xEle.Name.LocalName, (xEle.GetPath()), ErrorWarningTypes.Warning));
                                    }
                                    break;
                            }
                        }

                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement.Name.LocalName), (xElement.GetPath()), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement.Name.LocalName), (xElement.GetPath()), ErrorWarningTypes.Warning));

                }
            }

        }

        /// <summary>
        /// Holds the voltage test settings and a table of Function_UnderOver_Voltage_result test
        /// lines. It has no interface list, and FunctionTest_UOV calls its Clone, GetXml, LoadXml
        /// and Dispose directly.
        /// </summary>
        public class Function_UnderOver_Voltage
        {
            /// <summary>
            /// Backing field for TestDateTime, which uses the same midnight rule as the test
            /// object.
            /// </summary>
            private DateTime testDateTime;

            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }


            /// <summary>
            /// Set by the constructor to ContinuousRamp, PickupContact and TripContact. They are
            /// saved as enum names.
            /// </summary>
            public UO_StateType StateType { get; set; }
            public UO_StartTrigget StartTrigger { get; set; }
            public UO_TripTrigget TripTrigger { get; set; }
            /// <summary>
            /// The test-line table. colObject holds the whole result object for each row.
            /// </summary>
            public DataTable dt_UOVTest { get; set; }


            public DateTime TestDateTime
            {
                get
                {
                    return testDateTime;
                }
                set
                {

                    testDateTime = value;

                    // A value at exactly 00:00:00 keeps its date and takes the current time of
                    // day. Any other time is stored unchanged.
                    if (testDateTime.TimeOfDay == new TimeSpan(0, 0, 0))
                    {
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                    }
                }
            }


            /// <summary>
            /// The table is created before the default line is added. Because the table is empty at
            /// that point, the line gets stage S1.
            /// </summary>
            public Function_UnderOver_Voltage(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                this.ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;


                this.StateType = UO_StateType.ContinuousRamp;
                this.StartTrigger = UO_StartTrigget.PickupContact;
                this.TripTrigger = UO_TripTrigget.TripContact;


                this.TestDateTime = DateTime.Now;

                Initialize_DataTable();
                Function_UOV_DataTable();
            }
            /// <summary>
            /// Does not chain. The table is copied with Utilities.Clone and the flag true, and the
            /// enum settings are copied by value.
            /// </summary>
            public Function_UnderOver_Voltage(Function_UnderOver_Voltage other)
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;

                this.StateType = other.StateType;
                this.StartTrigger = other.StartTrigger;
                this.TripTrigger = other.TripTrigger;

                this.dt_UOVTest = Utilities.Clone(other.dt_UOVTest, true);
            }

            /// <summary>
            /// Creates fourteen columns typed object, named after the ColUOVTest members, with
            /// colObject last. Any earlier table is replaced.
            /// </summary>
            private void Initialize_DataTable()
            {
                dt_UOVTest = new DataTable();


                dt_UOVTest.Columns.Add(ColUOVTest.colStageNO.ToString(), typeof(object));
                dt_UOVTest.Columns.Add(ColUOVTest.colFaultType.ToString(), typeof(object));

                dt_UOVTest.Columns.Add(ColUOVTest.colISTimeTest.ToString(), typeof(object));

                dt_UOVTest.Columns.Add(ColUOVTest.colVtestTrip.ToString(), typeof(object));

                dt_UOVTest.Columns.Add(ColUOVTest.colISPickup.ToString(), typeof(object));
                dt_UOVTest.Columns.Add(ColUOVTest.colISDropoff.ToString(), typeof(object));
                dt_UOVTest.Columns.Add(ColUOVTest.colAssessmentPU.ToString(), typeof(object));

                dt_UOVTest.Columns.Add(ColUOVTest.colFrom.ToString(), typeof(object));

                dt_UOVTest.Columns.Add(ColUOVTest.colTo.ToString(), typeof(object));
                dt_UOVTest.Columns.Add(ColUOVTest.colEnd.ToString(), typeof(object));
                dt_UOVTest.Columns.Add(ColUOVTest.coldt.ToString(), typeof(object));
                dt_UOVTest.Columns.Add(ColUOVTest.coldtDropoff.ToString(), typeof(object));
                dt_UOVTest.Columns.Add(ColUOVTest.coldv.ToString(), typeof(object));



                dt_UOVTest.Columns.Add(ColUOVTest.colObject.ToString(), typeof(object));
            }
            /// <summary>
            /// As in the stage table, the Content cells share the result's own objects, while the
            /// enum and flag cells hold boxed copies taken at the time the row is added.
            /// </summary>
            public void AddNewRowInDataTable(Function_UnderOver_Voltage_result data)
            {

                DataRow dr_NewRow = dt_UOVTest.NewRow();
                dr_NewRow[ColUOVTest.colStageNO.ToString()] = data.StageNo;
                dr_NewRow[ColUOVTest.colFaultType.ToString()] = data.FaultType;
                dr_NewRow[ColUOVTest.colISTimeTest.ToString()] = data.ISTimeTest;

                dr_NewRow[ColUOVTest.colVtestTrip.ToString()] = data.VtestTrip;

                dr_NewRow[ColUOVTest.colISPickup.ToString()] = data.ISPickuptest;
                dr_NewRow[ColUOVTest.colISDropoff.ToString()] = data.ISDropoffTest;
                dr_NewRow[ColUOVTest.colAssessmentPU.ToString()] = data.AssessmentPU;

                dr_NewRow[ColUOVTest.colFrom.ToString()] = data.From;
                dr_NewRow[ColUOVTest.colTo.ToString()] = data.To;

                dr_NewRow[ColUOVTest.colEnd.ToString()] = data.End;
                dr_NewRow[ColUOVTest.coldt.ToString()] = data.dt;
                dr_NewRow[ColUOVTest.coldtDropoff.ToString()] = data.dtDropoff;
                dr_NewRow[ColUOVTest.coldv.ToString()] = data.dv;
     
                dr_NewRow[ColUOVTest.colObject.ToString()] = data;

                dt_UOVTest.Rows.Add(dr_NewRow);
            }
            /// <summary>
            /// Adds a default line: ramp from 5 to 70, End 5, dt, dtDropoff and dv all 5, trip
            /// voltage 75, assessment 50. The time test is on, and the pickup and dropoff tests are
            /// off.
            /// </summary>
            public void Function_UOV_DataTable()
            {
                var newData = new Function_UnderOver_Voltage_result(this.XRioData, this.HardwareData, this.GlobalSetting);

                int cntRow = dt_UOVTest.Rows.Count;
                // An empty table gives S1; any other row count gives S2.
                newData.StageNo = (cntRow == 0) ? UO_Stage.S1 : UO_Stage.S2;
                newData.FaultType = UO_FaultType.L1E;
                // This overrides the No that the result constructor set, so every line added here
                // starts with the time test switched on.
                newData.ISTimeTest = YesNoQuestion.Yes;
                newData.ISPickuptest = YesNoQuestion.No;
                newData.ISDropoffTest = YesNoQuestion.No;

                newData.From.Value = 5;
                newData.To.Value = 70;
                newData.End.Value = 5;
                newData.dt.Value = 5;
                newData.dtDropoff.Value = 5;
                newData.dv.Value = 5;
                newData.AssessmentPU.Value = 50;
                newData.VtestTrip.Value = 75;

                AddNewRowInDataTable(newData);
            }

            /// <summary>
            /// Runs from the last index to the first. Since RemoveAt keeps the last remaining row,
            /// one line, the one at index 0, is left.
            /// </summary>
            public void RemoveAll()
            {
                for (int cnt = dt_UOVTest.Rows.Count - 1; cnt >= 0; cnt--)
                {
                    RemoveAt(cnt);
                }
            }
            /// <summary>
            /// The values 1000 and -1 are ignored. Other indexes outside the rows throw from the
            /// Rows indexer, and a table with a single row is left as it is.
            /// </summary>
            public void RemoveAt(int SelectedRows)
            {
                if (SelectedRows != 1000 && SelectedRows != -1)
                {
                    DataRow drow_RemoveA = dt_UOVTest.Rows[SelectedRows];

                    if (dt_UOVTest.Rows.Count != 1)
                    {
                        dt_UOVTest.Rows.Remove(drow_RemoveA);
                    }
                }
            }



            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }
            public object Clone()
            {
                return new Function_UnderOver_Voltage(this);
            }
            /// <summary>
            /// Failures are swallowed. The rows go through Utilities.DisposeClear before the
            /// references are set to null.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;


                    Utilities.DisposeClear(this.dt_UOVTest.Rows);

                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;

                }
                catch
                { }
            }
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            /// <summary>
            /// Root is "Testing", which is the name that LoadXml and FunctionTest_UOV.LoadXml
            /// expect to find under the UOVoltage wrapper.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                var xEleTesting = new XElement(XName.Get("Testing"));

                xEleTesting.Add(new XElement(XName.Get("StateType"), this.StateType));
                xEleTesting.Add(new XElement(XName.Get("StartTrigger"), this.StartTrigger));
                xEleTesting.Add(new XElement(XName.Get("TripTrigger"), this.TripTrigger));


                // Writes the table as an element named dt_UOVoltage_Testing, with the object
                // column named. LoadXml matches this name.
                xEleTesting.Add(new XElement(Utilities.GetXml(this.dt_UOVTest, "dt_UOVoltage_Testing", ColUOVoltageTest.colObject.ToString())));

                




                return xEleTesting;
            }
            /// <summary>
            /// Reads a Testing element. Children are matched by name; a bad enum name or a
            /// non-element node ends the load through the catch with one warning.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string strLoadXmlName = "Testing";
                try
                {
                    if (xElement.Name == strLoadXmlName)
                    {
                        for (XElement xEle = (XElement)xElement.FirstNode; xEle != null; xEle = (XElement)xEle.NextNode)
                        {
                            switch (xEle.Name.LocalName)
                            {

                           
                                case "StateType":
                                    this.StateType = (UO_StateType)Enum.Parse(typeof(UO_StateType), xEle.Value);
                                    break;
                                case "StartTrigger":
                                    this.StartTrigger = (UO_StartTrigget)Enum.Parse(typeof(UO_StartTrigget), xEle.Value);
                                    break;
                                case "TripTrigger":
                                    this.TripTrigger = (UO_TripTrigget)Enum.Parse(typeof(UO_TripTrigget), xEle.Value);
                                    break;


                                case "dt_UOVoltage_Testing":
                                    {
                                        // Existing rows, including the default line, are cleared
                                        // first, so the loaded table holds exactly the saved
                                        // lines.
                                        Utilities.DisposeClear(dt_UOVTest.Rows);

                                        var lstElementOfColumn = xEle.Elements().ToList();

                                        // Foreach Column
                                        for (int intC = 0; intC < lstElementOfColumn.Count; intC++)
                                        {
                                            // Expects each row element's first node to wrap the
                                            // Result element as its own first node. Any other
                                            // shape throws and ends the load through the catch.
                                            var xEleDetail = (XElement)((XElement)lstElementOfColumn[intC].FirstNode).FirstNode;

                                            // The new test line shares this object's three
                                            // references and is added through the same method used
                                            // for default lines.
                                            var FunctionTest_UnderOver_Voltage_result = new Function_UnderOver_Voltage_result(XRioData, HardwareData, GlobalSetting);
                                            FunctionTest_UnderOver_Voltage_result.LoadXml(xEleDetail);

                                            AddNewRowInDataTable(FunctionTest_UnderOver_Voltage_result);
                                        }

                                    }
                                    break;
                            
                                default:
                                    {
                                        ErrorWarnings.Add(new ErrorWarning(("Unknown element"), strLoadXmlName, xEle.Name.LocalName, (xEle.GetPath()), ErrorWarningTypes.Warning));

                                    }
                                    break;
                            }
                        }

                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning(("Invalid element"), strLoadXmlName, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
        }
    }


}
