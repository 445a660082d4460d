/*
 * Stores the settings and results of resistance and ratio tests, writes them to XML and reads them
 * back, and judges them against tolerances. CT_Resistance_WithCurrent keeps a DataTable with one
 * row per terminal. Each row's colObject cell holds a CT_Resistance_WithCurrent_Result, and the
 * other cells point at that result's Content values, so GetXml, the copy constructor and
 * CalcResistanceByTempereture all work through that object. Each LoadXml walks the child elements
 * of its root, fills the matching property and records unknown names and caught failures as
 * warnings in ErrorWarnings. XRioData, HardwareData and GlobalSetting are passed down by reference
 * and shared between a test, its result rows and their copies. TestObject must be set before
 * default rows, assessments or TurnRatioState are computed, because they read its limits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class CTTest : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
    {
        public partial class CT_ResistanceTest : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
        {
            #region _GetXML
            /// <summary>
            /// Gets the XML Data
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // Writes six values as child elements of ResistanceTest; TempCorrection and Rref
                // go out under CT_-prefixed names, which LoadXml matches together with the plain
                // names.
                XElement xml = new XElement("ResistanceTest");
                xml.Add(new XElement("Vtest", Vtest));
                xml.Add(new XElement("StateTime", StateTime));
                xml.Add(new XElement("ResistanceAct", ResistanceAct));
                xml.Add(new XElement("CT_TempCorrection", TempCorrection));
                xml.Add(new XElement("CT_Rref", Rref));
                xml.Add(new XElement("DontChangeHardwareSettings", DontChangeHardwareSettings));
                return xml;
            }
            #endregion

            #region _LoadXml
            /// <summary>
            /// Reads a ResistanceTest element written by GetXml. Each known child sets one
            /// property. An unknown child adds an Unknown element warning and the read goes on. A
            /// root with another name adds one Invalid element warning and nothing is read.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string Caption = "ResistanceTest"; //ResistanceTest
                // Any exception inside this block ends the whole read, including a null xElement
                // failing at the name check. Values set before it stay, and the catch adds one
                // Invalid element warning.
                try // Read Only data content
                {
                    if (xElement.Name == Caption)
                    {
                        // Walks the siblings by casting each node to XElement, so a text or
                        // comment node between the children makes the cast throw and the remaining
                        // children are skipped through the catch.
                        for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                        {
                            #region switch
                            switch (subElement.Name.LocalName)
                            {
                                case "Vtest":
                                    this.Vtest = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "StateTime":
                                    this.StateTime = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "ResistanceAct":
                                    this.ResistanceAct = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "CT_TempCorrection":
                                // Both the prefixed and the plain name fill TempCorrection, so XML
                                // written under either name loads.
                                case "TempCorrection":
                                    // The text goes straight to bool.Parse, which accepts only
                                    // true or false in any letter case; any other text throws and
                                    // ends the read in the catch.
                                    this.TempCorrection = bool.Parse(subElement.Value);
                                    break;
                                case "CT_Rref":
                                case "Rref":
                                    this.Rref = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "DontChangeHardwareSettings":
                                    this.DontChangeHardwareSettings = Utilities.ParseBool(subElement, Caption, ErrorWarnings);
                                    break;
                                default:
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", Caption, subElement.Name.LocalName, Utilities.GetPath(subElement, "/", false), ErrorWarningTypes.Warning)); //Unknown element
                                    break;
                            }
                            #endregion switch
                        }
                    }
                    else
                    {
                        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", Caption, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));//Invalid element
                    }
                }
                catch
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", Caption, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));//Invalid element
                }
            }
            #endregion _LoadXml

            #region _Calc_VtestResistance
            public void Calc_VtestResistance()
            {
                // Sets the test voltage to 0.4 times TestObject.MaxRct; for example, a MaxRct of 5
                // gives a Vtest of 2. Vtest does not follow later changes to MaxRct until this is
                // called again.
                Vtest = TestObject.MaxRct * 0.4;
            }
            #endregion _Calc_VtestResistance
        }

        /// <summary>
        /// One result row of the resistance table: terminal, DC voltage and current, nominal,
        /// measured and corrected resistance, deviation, manufacturer temperature and assessment.
        /// The row owns its Arithmetic.Content values, which the copy constructor clones and
        /// Dispose releases. It only references XRioData, HardwareData and GlobalSetting.
        /// </summary>
        public class CT_Resistance_WithCurrent_Result : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
        {
            #region _Property
            /// <summary>
            /// list of errors, warning, info and etc
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            /// <summary>
            /// XRio Data
            /// </summary>
            public XRioDataContainer XRioData { get; set; }
            /// <summary>
            /// Hardware Configuration
            /// </summary>
            public HardwareConfiguration HardwareData { get; set; }
            /// <summary>
            /// Global Setting
            /// </summary>
            public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// The terminal |for example| S1-S2
            /// </summary>
            public string Terminal { get; set; }
            /// <summary>
            /// The DC Voltage
            /// </summary>
            public Arithmetic.Content VDC { get; set; }
            /// <summary>
            /// The DC Current
            /// </summary>
            public Arithmetic.Content IDC { get; set; }
            /// <summary>
            /// Nominal Resistance (Ω)
            /// </summary>
            public Arithmetic.Content Rnom { get; set; }
            /// <summary>
            /// Actual Resistance
            /// </summary>
            public Arithmetic.Content Rmeas { get; set; }
            /// <summary>
            /// Corrected Resistance
            /// </summary>
            public Arithmetic.Content Rcorr { get; set; }
            /// <summary>
            /// Resistance Deviation
            /// </summary>
            public Arithmetic.Content Rdev { get; set; }
            /// <summary>
            /// Temperature Manufacturer
            /// </summary>
            public Arithmetic.Content TempManufacturer { get; set; }
            /// <summary>
            /// Assessment
            /// </summary>
            public PolAssessment Assessment { get; set; }
            #endregion

            #region _Constructor
            /// <summary>
            /// Builds a Not_Tested row with Terminal S1-S2 and a fresh Content for each value,
            /// handing the same globalSetting and xRioData to every one. Rnom is the only Content
            /// created with false as the eighth argument. Rdev gets Infinity where the others get
            /// na. CT_Resistance_DataTable overwrites Terminal and Rnom.Value for the rows it
            /// makes.
            /// </summary>
            public CT_Resistance_WithCurrent_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                this.ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;

                this.Terminal = "S1-S2";
                this.VDC = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na");
                this.IDC = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na");
                this.Rnom = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na");
                this.Rmeas = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na");
                this.Rcorr = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na");
                this.Rdev = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "Infinity");
                this.TempManufacturer = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Temperature, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na");
                this.Assessment = PolAssessment.Not_Tested;
            }

            /// <summary>
            /// Copy constructor. XRioData, HardwareData and GlobalSetting are shared references
            /// with the source, not copies. The error list and the Content values are cloned.
            /// </summary>
            public CT_Resistance_WithCurrent_Result(CT_Resistance_WithCurrent_Result other)
            {
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.Terminal = other.Terminal;
                // Inside a constructor these properties are still null, so each ?.Dispose() call
                // does nothing here.
                this.VDC?.Dispose(); this.VDC = other.VDC.Clone();
                this.IDC?.Dispose(); this.IDC = other.IDC.Clone();
                this.Rnom?.Dispose(); this.Rnom = other.Rnom.Clone();
                this.Rmeas?.Dispose(); this.Rmeas = other.Rmeas.Clone();
                this.Rcorr?.Dispose(); this.Rcorr = other.Rcorr.Clone();
                this.Rdev?.Dispose(); this.Rdev = other.Rdev.Clone();
                this.TempManufacturer?.Dispose(); this.TempManufacturer = other.TempManufacturer.Clone();
                this.Assessment = other.Assessment;
            }
            #endregion Constructor

            #region _IClonable
            public object Clone()
            {
                // Returns a new row through the copy constructor; callers cast the object back, as
                // CT_Resistance_WithCurrent does when it copies its table rows.
                return new CT_Resistance_WithCurrent_Result(this);
            }
            #endregion _IClonable

            #region _ClearError
            /// <summary>
            /// Clears all errors in the data
            /// </summary>
            public void ClearErrors()
            {
                // Empties the row's own list first and then each Content's errors; a Content
                // already set to null by Dispose is skipped by the null-conditional calls.
                this.ErrorWarnings?.Clear();
                this.VDC?.ClearErrors();
                this.IDC?.ClearErrors();
                this.Rnom?.ClearErrors();
                this.Rmeas?.ClearErrors();
                this.Rcorr?.ClearErrors();
                this.Rdev?.ClearErrors();
                this.TempManufacturer?.ClearErrors();
            }
            #endregion ClearError

            #region _GetErrors
            /// <summary>
            /// Gets a new list of error items
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // Copies only this row's own list; errors kept inside the Content values are not
                // included, and changes to the returned list do not affect the row.
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            #endregion _GetErrors

            #region _IDispose
            /// <summary>
            /// Releases the memory
            /// </summary>
            public void Dispose()
            {
                // The error list is emptied but kept, so GetErrors still returns an empty list
                // afterwards. Each Content is disposed and set to null, after which GetXml on this
                // row throws on the null values.
                this.ErrorWarnings?.Clear();
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
                this.VDC?.Dispose(); this.VDC = null;
                this.IDC?.Dispose(); this.IDC = null;
                this.Rnom?.Dispose(); this.Rnom = null;
                this.Rmeas?.Dispose(); this.Rmeas = null;
                this.Rcorr?.Dispose(); this.Rcorr = null;
                this.Rdev?.Dispose(); this.Rdev = null;
                this.TempManufacturer?.Dispose(); this.TempManufacturer = null;
            }
            #endregion IDispose

            #region _GetXML
            /// <summary>
            /// Gets the XML Data
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // Wraps each Content's own XML in an element named after the property; LoadXml
                // unwraps it by passing the wrapper's first child back to the matching Content.
                // Assessment is written as the enum name.
                XElement xml = new XElement("Result");
                xml.Add(new XElement("Terminal", Terminal));
                xml.Add(new XElement("VDC", VDC.GetXml()));
                xml.Add(new XElement("IDC", IDC.GetXml()));
                xml.Add(new XElement("Rnom", Rnom.GetXml()));
                xml.Add(new XElement("Rmeas", Rmeas.GetXml()));
                xml.Add(new XElement("Rcorr", Rcorr.GetXml()));
                xml.Add(new XElement("Rdev", Rdev.GetXml()));
                xml.Add(new XElement("TempManufacturer", TempManufacturer.GetXml()));
                xml.Add(new XElement("Assessment", Assessment));
                return xml;
            }
            #endregion

            #region _LoadXml
            /// <summary>
            /// Fills an existing row from a Result element. The Content objects are loaded in place
            /// rather than replaced, so the row must still hold them, which is not the case after
            /// Dispose.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string Caption = "Result";
                try // Read Only data content
                {
                    if (xElement.Name == Caption)
                    {
                        for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                        {
                            #region switch
                            switch (subElement.Name.LocalName)
                            { 
                                case "Terminal":
                                    this.Terminal = subElement.Value;
                                    break;
                                case "VDC":
                                    // FirstNode as XElement yields null when the wrapper is empty
                                    // or starts with a text node, and that null is what
                                    // Content.LoadXml then receives.
                                    VDC.LoadXml(subElement.FirstNode as XElement);
                                    break;
                                case "IDC":
                                    IDC.LoadXml(subElement.FirstNode as XElement);
                                    break;
                                case "Rnom":
                                    Rnom.LoadXml(subElement.FirstNode as XElement);
                                    break;
                                case "Rmeas":
                                    Rmeas.LoadXml(subElement.FirstNode as XElement);
                                    break;
                                case "Rcorr":
                                    Rcorr.LoadXml(subElement.FirstNode as XElement);
                                    break;
                                case "Rdev":
                                    Rdev.LoadXml(subElement.FirstNode as XElement);
                                    break;
                                case "TempManufacturer":
                                    TempManufacturer.LoadXml(subElement.FirstNode as XElement);
                                    break;
                                case "Assessment":
                                    PolAssessment assessment = PolAssessment.Not_Tested;
                                    // Spaces become underscores before parsing, so a value written
                                    // as Not Tested still maps to Not_Tested. When parsing fails,
                                    // the break keeps the previous Assessment and adds no warning.
                                    if (!Enum.TryParse(subElement.Value.Replace(" ", "_"), out assessment)) { break; }
                                    this.Assessment = assessment;
                                    break;

                                default:
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", Caption, subElement.Name.LocalName, Utilities.GetPath(subElement, "/", false), ErrorWarningTypes.Warning)); //Unknown element
                                    break;
                            }
                            #endregion switch
                        }
                    }
                    else
                    {
                        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", Caption, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));//Invalid element
                    }
                }
                catch
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", Caption, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));//Invalid element
                }
            }
            #endregion LoadXml
        }

        /// <summary>
        /// A resistance test run with a test current. It holds settings and flat summary values,
        /// plus dt_CT_Resistance, the per-terminal result table whose rows own
        /// CT_Resistance_WithCurrent_Result objects. CTResistance assesses the flat Rref with a
        /// tolerance band, while CalcResistanceByTempereture assesses each row from its own
        /// measured value.
        /// </summary>
        public class CT_Resistance_WithCurrent : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
        {
            #region _Property
            /// <summary>
            /// list of errors, warning, info and etc
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            /// <summary>
            /// XRio Data
            /// </summary>
            public XRioDataContainer XRioData { get; set; }
            /// <summary>
            /// Hardware Configuration
            /// </summary>
            public HardwareConfiguration HardwareData { get; set; }
            /// <summary>
            /// Global Setting
            /// </summary>
            public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// Read for MaxRct when a default row is made, and for TolRelativeResistanceTest and
            /// CorrectionFactor in the assessments, so it must be set before those run. Copies
            /// share the same instance.
            /// </summary>
            public CT_TestObject TestObject { get; set; }

            ///<summary>
            /// Test Current
            /// </summary>
            public double Itest { get; set; }

            ///<summary>
            /// Condition Stabilization Time by Sec
            /// </summary>
            public double StateTime { get; set; }

            ///<summary>
            /// Nominal Resistance
            /// </summary>
            public double Rnom { get; set; }
            /// <summary>
            /// Flat summary values. CTResistance judges Rref against Rnom. In LoadXml, until a VDC
            /// element is met, Rmeas, Itest, Rref and Rdev are copied into the first table row
            /// after each child element.
            /// </summary>
            public double Rmeas { get; set; }
            public double Rref { get; set; }
            public double Rdev { get; set; }
            public double VDC { get; set; }
            public double IDC { get; set; }

            /// <summary>
            /// Written as the enum name and read back with Enum.Parse, so an unknown name throws
            /// and ends LoadXml through its catch.
            /// </summary>
            public CBResistanceVMM VoltageMeasurmentMode { get; set; }

            /// <summary>
            /// Result Table
            /// </summary>
            public DataTable dt_CT_Resistance { get; set; }

            /// <summary>
            /// Passes when Rref lies within Rnom plus or minus Rnom times
            /// TolRelativeResistanceTest, both ends included. For example, Rnom 2 with a tolerance
            /// of 0.05 gives the range 1.9 to 2.1, so Rref 2.05 passes and 2.2 fails. With Rnom 0
            /// the range shrinks to 0, and only an Rref of exactly 0 passes.
            /// </summary>
            public TestState CTResistance
            {
                get
                {
                double rmin = Rnom - (Rnom * TestObject.TolRelativeResistanceTest);
    double rmax = Rnom + (Rnom * TestObject.TolRelativeResistanceTest);
    if (Rref >= rmin && Rref <= rmax)
    {
return TestState.Passed;
        }
        else
        {
return TestState.Failed;
        }
                }

        }

    /// <summary>
    /// Don't Change Hardware Settings
    /// </summary>
    public bool DontChangeHardwareSettings { get; set; }
            #endregion

            #region _Constructor
            /// <summary>
            /// Sets defaults of 1 for Itest and 5 for StateTime, then builds the table and adds one
            /// default row. Initialize_DataTable must run first because CT_Resistance_DataTable
            /// adds to dt_CT_Resistance. testObject must not be null, since that row reads its
            /// MaxRct as Rnom.
            /// </summary>
            public CT_Resistance_WithCurrent(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
            {
                this.ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                this.StateTime = 5;
                this.Itest = 1;
                this.VoltageMeasurmentMode = CBResistanceVMM.Bin1_4V;
                Initialize_DataTable();
                CT_Resistance_DataTable();
                DontChangeHardwareSettings = false;
            }

            /// <summary>
            /// Copy constructor. The rows of dt_CT_Resistance are cloned. The referenced settings
            /// and the test object are shared with the source, not copied.
            /// </summary>
            public CT_Resistance_WithCurrent(CT_Resistance_WithCurrent other)
            {
                // ErrorWarnings is still null here, so this Clear does nothing; the next line
                // gives the copy its own list.
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.TestObject = other.TestObject;
                this.Itest = other.Itest;
                this.StateTime = other.StateTime;
                this.Rmeas = other.Rmeas;
                this.Rnom = other.Rnom;
                this.Rref = other.Rref;
                this.Rdev = other.Rdev;
                this.VDC = other.VDC;
                this.IDC = other.IDC;
                this.VoltageMeasurmentMode = other.VoltageMeasurmentMode;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                // Starts from an empty table and adds one row per source row, without the default
                // row the other constructor makes, so the copy keeps the source's row count and
                // order. Each row's Result is cloned, so the copy's cells point at new Content
                // objects and editing one test's rows leaves the other's alone.
                Initialize_DataTable();
                for (int i = 0; i < other.dt_CT_Resistance.Rows.Count; i++)
                {
                    // The colObject cell holds the Result itself; Clone returns object, hence the
                    // outer cast back to the row type.
                    AddNewRowInDataTable((CT_Resistance_WithCurrent_Result)((CT_Resistance_WithCurrent_Result)other.dt_CT_Resistance.Rows[i][colCTResistance.colObject.ToString()]).Clone());
                }
            }
            #endregion Constructor

            #region _DataTable
            /// <summary>
            /// Every column is typed object, so a cell can hold a Content reference, a string or an
            /// enum value. Column names are the colCTResistance member names, and all cell lookups
            /// use those names, so renaming a member changes the column key.
            /// </summary>
            void Initialize_DataTable()
            {
                dt_CT_Resistance = new DataTable();
                dt_CT_Resistance.Columns.Add(colCTResistance.colTerminal.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colVDC.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colIDC.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colRnom.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colRmeas.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colRcorr.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colRdev.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colTempManufacturer.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colAssessment.ToString(), typeof(object));
                dt_CT_Resistance.Columns.Add(colCTResistance.colObject.ToString(), typeof(object));
            }

            /// <summary>
            /// The value cells get references to the row's Content objects, so changing a Content's
            /// Value also changes what the cell shows. Terminal and Assessment are copied when the
            /// row is made. A later change to data.Assessment therefore does not reach the
            /// Assessment cell, which is why CalcResistanceByTempereture sets both.
            /// </summary>
            public void AddNewRowInDataTable(CT_Resistance_WithCurrent_Result data)
            {
                DataRow dr1 = dt_CT_Resistance.NewRow();
                dr1[colCTResistance.colTerminal.ToString()] = data.Terminal;
                dr1[colCTResistance.colVDC.ToString()] = data.VDC;
                dr1[colCTResistance.colIDC.ToString()] = data.IDC;
                dr1[colCTResistance.colRnom.ToString()] = data.Rnom;
                dr1[colCTResistance.colRmeas.ToString()] = data.Rmeas;
                dr1[colCTResistance.colRcorr.ToString()] = data.Rcorr;
                dr1[colCTResistance.colRdev.ToString()] = data.Rdev;
                dr1[colCTResistance.colTempManufacturer.ToString()] = data.TempManufacturer;
                dr1[colCTResistance.colAssessment.ToString()] = data.Assessment;
                dr1[colCTResistance.colObject.ToString()] = data;
                dt_CT_Resistance.Rows.Add(dr1);
            }

            /// <summary>
            /// Adds one default result row that shares this test's settings; the constructor calls
            /// it once, so a new test starts with one row.
            /// </summary>
            public void CT_Resistance_DataTable()
            {
                CT_Resistance_WithCurrent_Result ctResistance = new CT_Resistance_WithCurrent_Result(this.XRioData, this.HardwareData, this.GlobalSetting);
                int num = dt_CT_Resistance.Rows.Count;
                // Names the new row from the current row count: an empty table gives S1 -S2, and
                // one existing row gives S1 -S3. Names are not checked against existing ones, so
                // with rows S1 -S2 and S1 -S3, deleting the first and adding again gives a second
                // S1 -S3.
                ctResistance.Terminal = "S1 -S" + (num + 2).ToString();
                // The nominal value starts at TestObject.MaxRct and does not follow later changes
                // to MaxRct.
                ctResistance.Rnom.Value = TestObject.MaxRct;
                AddNewRowInDataTable(ctResistance);
            }

            public void CT_Resistance_DataTable_DeleteRows(int SelectedRows)
            {
                // The index values 1000 and -1 are ignored, and any other index must be in range
                // or the Rows indexer throws. The last remaining row is never removed, so a table
                // with rows keeps at least one.
                if (SelectedRows != 1000 && SelectedRows != -1)
                {
                    DataRow row1 = this.dt_CT_Resistance.Rows[SelectedRows];
                    if (this.dt_CT_Resistance.Rows.Count != 1)
                        this.dt_CT_Resistance.Rows.Remove(row1);
                }
            }
            /// <summary>
            /// Removes from the last index down, so the indices not yet visited stay valid. Because
            /// RemoveAt keeps the last row, this leaves the first one: with three rows, indices 2
            /// and 1 are removed and index 0 stays.
            /// </summary>
            public void RemoveAll()
            {
                for (int i = dt_CT_Resistance.Rows.Count - 1; i >= 0; i--)
                {
                    RemoveAt(i);
                }
            }
            /// <summary>
            /// Same rule as CT_Resistance_DataTable_DeleteRows: 1000 and -1 do nothing, and a
            /// single remaining row is kept.
            /// </summary>
            public void RemoveAt(int SelectedRows)
            {
                if (SelectedRows != 1000 && SelectedRows != -1)
                {
                    DataRow row1 = this.dt_CT_Resistance.Rows[SelectedRows];
                    if (this.dt_CT_Resistance.Rows.Count != 1)
                        this.dt_CT_Resistance.Rows.Remove(row1);
                }
            }

            /// <summary>
            /// For each row with a nonzero measured value, sets Rcorr to Rmeas times
            /// TestObject.CorrectionFactor and Rdev to the percent difference from Rnom, then
            /// assesses the row. Rows whose Rmeas is 0 are left unchanged, including any earlier
            /// assessment.
            /// </summary>
            public void CalcResistanceByTempereture()
            {
                for (int i = 0; i < dt_CT_Resistance.Rows.Count; i++)
                {
                    CT_Resistance_WithCurrent_Result res = dt_CT_Resistance.Rows[i][colTransWindingDataTable.colObject.ToString()] as CT_Resistance_WithCurrent_Result;
                    if (res.Rmeas.Value != 0)
                    {
                        (dt_CT_Resistance.Rows[i][colCTResistance.colRcorr.ToString()] as Arithmetic.Content).Value = ((dt_CT_Resistance.Rows[i][colCTResistance.colRmeas.ToString()] as Arithmetic.Content).Value * TestObject.CorrectionFactor);
                        // When the row came from AddNewRowInDataTable, the Rcorr cell and
                        // res.Rcorr are the same Content, so the two assignments set one value
                        // twice.
                        res.Rcorr.Value = (dt_CT_Resistance.Rows[i][colCTResistance.colRmeas.ToString()] as Arithmetic.Content).Value * TestObject.CorrectionFactor;

                        // Example: Rmeas 2.0 and CorrectionFactor 1.05 give Rcorr 2.1; with Rnom
                        // 2.0, Rdev is (2.1 / 2.0 - 1) * 100 = 5. A Rnom of 0 makes the double
                        // division give infinity or NaN.
                        res.Rdev.Value = ((res.Rcorr.Value / res.Rnom.Value) - 1) * 100;

                        // Only a corrected value strictly below Rnom passes; an equal or higher
                        // value fails, with no tolerance band as CTResistance uses. In the example
                        // above, 2.1 fails, while Rmeas 1.8 gives Rcorr 1.89 and passes.
                        if (res.Rcorr.Value < res.Rnom.Value)
                        {
                            // The table cell gets the description text of a TestState, while the
                            // row object gets the PolAssessment value. Result.GetXml writes the
                            // object's value, so the PolAssessment is what gets saved.
                            dt_CT_Resistance.Rows[i][colCTResistance.colAssessment.ToString()] = ComponentModel.EnumExtentions.GetDescription(TestState.Passed, 0);
                            res.Assessment = PolAssessment.Passed;
                        }
                        else
                        {
                            dt_CT_Resistance.Rows[i][colCTResistance.colAssessment.ToString()] = ComponentModel.EnumExtentions.GetDescription(TestState.Failed, 0);
                            res.Assessment = PolAssessment.Failed;
                        }
                    }
                }
            }
            #endregion _DataTable

            #region _ClearError
            /// <summary>
            /// Clears all errors in the data
            /// </summary>
            public void ClearErrors()
            {
                // Clears only this test's own list; errors in the row objects stay, unlike the
                // Result's ClearErrors, which also reaches its Content values.
                this.ErrorWarnings?.Clear();
            }
            #endregion ClearError

            #region _IClonable
            public object Clone()
            {
                // Copies the test, including cloned table rows, through the copy constructor.
                return new CT_Resistance_WithCurrent(this);
            }
            #endregion _IClonable

            #region _IDispose
            /// <summary>
            /// Releases the memory
            /// </summary>
            public void Dispose()
            {
                // Drops the error list and the shared settings; the table, its row objects and
                // TestObject are left as they are, and the rows keep their own references to the
                // settings.
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch { }
            }
            #endregion IDispose

            #region _GetErrors
            /// <summary>
            /// Gets a new list of error items
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // Copies only this test's own list; errors held by the table rows are not
                // included.
                return new List<ErrorWarning>(this.ErrorWarnings);
            }
            #endregion _GetErrors

            #region _GetXML
            /// <summary>
            /// Gets the XML Data
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // Uses the same root name as CT_ResistanceTest.GetXml, so each LoadXml accepts the
                // other's root, and the child names then decide what is read. The table is written
                // last, after VDC, which matters to the first-row update in LoadXml.
                XElement xml = new XElement("ResistanceTest");
                xml.Add(new XElement("Itest", Itest));
                xml.Add(new XElement("StateTime", StateTime));
                xml.Add(new XElement("Rmeas", Rmeas));
                xml.Add(new XElement("Rnom", Rnom));
                xml.Add(new XElement("Rref", Rref));
                xml.Add(new XElement("Rdev", Rdev));
                xml.Add(new XElement("VDC", VDC));
                xml.Add(new XElement("IDC", IDC));
                xml.Add(new XElement("VoltageMeasurmentMode", VoltageMeasurmentMode));
                xml.Add(new XElement("DontChangeHardwareSettings", DontChangeHardwareSettings));
                // Writes one Result element per row in table order, taken from each row's
                // colObject; the other cells are not written, because they mirror that object.
                xml.Add(new XElement("dt_CT_Resistance", dt_CT_Resistance.Rows.Cast<DataRow>().Select(r => (r[colCTResistance.colObject.ToString()] as CT_Resistance_WithCurrent_Result).GetXml(forReport))));

                return xml;
            }
            #endregion

            #region _LoadXml
            /// <summary>
            /// Reads a ResistanceTest element. Besides the flat values it may carry
            /// dt_CT_Resistance, which rebuilds the table rows. It keeps older names: ResistanceAct
            /// also fills Rmeas, and TempCorrection is skipped without a warning.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string Caption = "ResistanceTest"; //ResistanceTest
                try // Read Only data content
                {
                    if (xElement.Name == Caption)
                    {
                        XElement subElement = (XElement)xElement.FirstNode;
                        // firstCalc stays true until a VDC element is read. While it is true, the
                        // first table row is refreshed from the flat values after every child, so
                        // XML without VDC fills that row from the flat fields alone.
                        bool firstCalc = true;
                        while (subElement != null)
                        {
                            #region switch
                            switch (subElement.Name.LocalName)
                            {
                                case "TempCorrection":
                                    break;
                                case "Itest":
                                    this.Itest = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "StateTime":
                                    this.StateTime = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "ResistanceAct":
                                case "Rmeas":
                                    this.Rmeas = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "Rnom":
                                    this.Rnom = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "Rref":
                                    this.Rref = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "Rdev":
                                    this.Rdev = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "VDC":
                                    this.VDC = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    firstCalc = false;
                                    break;
                                case "IDC":
                                    this.IDC = Utilities.ParseDouble(subElement, Caption, ErrorWarnings);
                                    break;
                                case "VoltageMeasurmentMode":
                                    // Enum.Parse here is case-sensitive and throws on an unknown
                                    // name, which ends the read in the catch; the values read so
                                    // far are kept.
                                    this.VoltageMeasurmentMode = (CBResistanceVMM)Enum.Parse(typeof(CBResistanceVMM), subElement.Value);
                                    break;
                                case "dt_CT_Resistance":
                                    // Existing rows go through Utilities.DisposeClear first. Then
                                    // one new row is built per Result child, sharing this test's
                                    // settings, filled by its LoadXml and added in document order.
                                    // Children with other names are skipped without a warning.
                                    Utilities.DisposeClear(dt_CT_Resistance.Rows);
                                    var elements = subElement.Elements(XName.Get("Result")).ToList();
                                    for (int i = 0; i < elements.Count; i++)
                                    {
                                        CT_Resistance_WithCurrent_Result row = new CT_Resistance_WithCurrent_Result(this.XRioData, this.HardwareData, this.GlobalSetting);
                                        row.LoadXml(elements[i]);
                                        AddNewRowInDataTable(row);
                                    }

                                    break;
                                case "DontChangeHardwareSettings":
                                    this.DontChangeHardwareSettings = Utilities.ParseBool(subElement, Caption, ErrorWarnings);
                                    break;
                                default:
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", Caption, subElement.Name.LocalName, Utilities.GetPath(subElement, "/", false), ErrorWarningTypes.Warning)); //Unknown element
                                    break;
                            }
                            #endregion switch
                            // Runs after each child while firstCalc is true and needs a first row;
                            // an empty table makes Rows[0] throw and ends the read in the catch.
                            // GetXml writes six elements before VDC, so its own output runs this
                            // six times. The table element comes after VDC and is not touched by
                            // it.
                            if (firstCalc == true)
                            {
                                CT_Resistance_WithCurrent_Result firstRes = dt_CT_Resistance.Rows[0][colCTResistance.colObject.ToString()] as CT_Resistance_WithCurrent_Result;
                                // VDC is derived as Rmeas times Itest; for example, Rmeas 2.5 and
                                // Itest 1 give 2.5. Each run overwrites the one before it, so the
                                // last run before VDC decides the row.
                                firstRes.VDC.Value = this.Rmeas * this.Itest;
                                firstRes.IDC.Value = this.Itest;
                                firstRes.Rmeas.Value = this.Rmeas;
                                // Rref, not a corrected value from CorrectionFactor, fills the
                                // row's Rcorr. The row is assessed as CTResistance assesses Rref
                                // against Rnom; with no measured resistance it stays Not_Tested.
                                firstRes.Rcorr.Value = this.Rref;
                                firstRes.Rdev.Value = this.Rdev;
                                firstRes.Assessment = this.Rmeas == 0 ? PolAssessment.Not_Tested : CTResistance == TestState.Passed ? PolAssessment.Passed : PolAssessment.Failed;
                            }
                            subElement = (XElement)subElement.NextNode;
                        }
                    }
                    else
                    {
                        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", Caption, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));//Invalid element
                    }
                }
                catch
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", Caption, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));//Invalid element
                }
            }
            #endregion _LoadXml
        }

        public partial class CT_Ratio_WithCurrent : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
        {
            #region _Property
            /// <summary>
            /// list of errors, warning, info and etc
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            /// <summary>
            /// XRio Data
            /// </summary>
            public XRioDataContainer XRioData { get; set; }
            /// <summary>
            /// Hardware Configuration
            /// </summary>
            public HardwareConfiguration HardwareData { get; set; }
            /// <summary>
            /// Global Setting
            /// </summary>
            public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// TurnRatioState reads PrimaryCurrent, CoreType, TestSettingClass and ClassMultiplier
            /// from it, so it must be set before that property is read.
            /// </summary>
            public CT_TestObject TestObject { get; set; }

            /// <summary>
            /// Test Current
            /// </summary>
            public double ITest { get; set; }
            /// <summary>
            /// Test Time
            /// </summary>
            public double TimeTest { get; set; }
            /// <summary>
            /// Calculated Current in secondary A (with given nom Primary current Value) [A]
            /// </summary>
            public double ICalc { get; set; }
            /// <summary>
            /// Measured Current in secondary A
            /// </summary>
            public double Imeas { get; set; }
            /// <summary>
            /// Nominal Ratio
            /// </summary>
            public double Nom { get; set; }
            /// <summary>
            /// Actual Ratio
            /// </summary>
            public double Act { get; set; }
            /// <summary>
            /// Ratio Deviation
            /// </summary>
            public double Dev { get; set; }
            public double ActPhase { get; set; }
            public double ActPhase_Minute { get; set; }
            public double NomPhase { get; set; }
            /// <summary>
            /// Actual Current Secondary A  (with calculated nom Value) [A]
            /// </summary>
            public double Iact { get; set; }
            /// <summary>
            /// Ampermeter
            /// </summary>
            public CTMeaurmentType Ampermeter { get; set; }
            public Polarity Pol { get; set; }
            public bool CalibrationState { get; set; }
            public PolAssessment RatioAssess { get; set; }
            public PolAssessment PhaseAssess { get; set; }
            public PolAssessment PolAssess { get; set; }

            /// <summary>
            /// Picks a tolerance from the core type, the accuracy class and the test current as a
            /// percent of TestObject.PrimaryCurrent, then scales it by ClassMultiplier. Passes when
            /// the absolute Dev does not exceed the result.
            /// </summary>
            public TestState TurnRatioState
            {
                get
                {
                    // Example: ITest 10 with PrimaryCurrent 200 gives 5 percent. A PrimaryCurrent
                    // of 0 gives infinity or NaN, and both fail every lower-band test, so they
                    // pick the last band of the class.
                    double ITestPercent = this.ITest * 100.0 / this.TestObject.PrimaryCurrent;
                    // Stays 0 when the core type or class matches no case below, for example a
                    // Measuring core with a protection class; then only a Dev of exactly 0 passes.
                    double TolAngle = 0;

                    switch (this.TestObject.CoreType)
                    {
                        case CoreTypes.Measuring: //"Measurement" Or ""
                            switch (this.TestObject.TestSettingClass)
                            {
                                case TestSettingClasss._01: //"0.1"
                                    // Band edges belong to the lower band: exactly 5 percent takes
                                    // 0.4, and exactly 20 percent takes 0.2.
                                    if (ITestPercent <= 5)
                                    {
                                        TolAngle = 0.4;
                                    }
                                    else if (ITestPercent > 5 && ITestPercent <= 20)
                                    {
                                        TolAngle = 0.2;
                                    }
                                    else
                                    {
                                        TolAngle = 0.1;
                                    }
                                    break;
                                case TestSettingClasss._02: //"0.2"
                                    if (ITestPercent <= 5)
                                    {
                                        TolAngle = 0.75;
                                    }
                                    else if (ITestPercent > 5 && ITestPercent <= 20)
                                    {
                                        TolAngle = 0.35;
                                    }
                                    else
                                    {
                                        TolAngle = 0.2;
                                    }
                                    break;
                                case TestSettingClasss._05: //"0.5"
                                    if (ITestPercent <= 5)
                                    {
                                        TolAngle = 1.5;
                                    }
                                    else if (ITestPercent > 5 && ITestPercent <= 20)
                                    {
                                        TolAngle = 0.75;
                                    }
                                    else
                                    {
                                        TolAngle = 0.5;
                                    }
                                    break;
                                case TestSettingClasss._1: //"1.0" 
                                    if (ITestPercent <= 5)
                                    {
                                        TolAngle = 3.0;
                                    }
                                    else if (ITestPercent > 5 && ITestPercent <= 20)
                                    {
                                        TolAngle = 1.5;
                                    }
                                    else
                                    {
                                        TolAngle = 1;
                                    }
                                    break;
                                case TestSettingClasss._02s: //"0.2S" 
                                    // The S classes split at 1 and 5 percent instead of 5 and 20;
                                    // for 0.2S, a test current of 3 percent gives 0.35.
                                    if (ITestPercent <= 1)
                                    {
                                        TolAngle = 0.75;
                                    }
                                    else if (ITestPercent > 1 && ITestPercent <= 5)
                                    {
                                        TolAngle = 0.35;
                                    }
                                    else
                                    {
                                        TolAngle = 0.2;
                                    }
                                    break;
                                case TestSettingClasss._05s: //"0.5S"
                                    if (ITestPercent <= 1)
                                    {
                                        TolAngle = 1.5;
                                    }
                                    else if (ITestPercent > 1 && ITestPercent <= 5)
                                    {
                                        TolAngle = 0.75;
                                    }
                                    else
                                    {
                                        TolAngle = 0.5;
                                    }
                                    break;
                                case TestSettingClasss._3: //"class 3"
                                    // Class 3 has two bands, and its tolerance grows from 3 to 5
                                    // above 50 percent.
                                    if (ITestPercent <= 50)
                                    {
                                        TolAngle = 3;
                                    }
                                    else
                                    {
                                        TolAngle = 5;
                                    }
                                    break;
                            }
                            break;
                        case CoreTypes.Protection: //"Protection"
                            switch (this.TestObject.TestSettingClass)
                            {
                                // Protection classes use one fixed value each, whatever the test
                                // current.
                                case TestSettingClasss._5P_or_5PR://"5P" "5PR"
                                    TolAngle = 1;
                                    break;
                                case TestSettingClasss._10P_or_10_Pr://"10P" "10PR"
                                    TolAngle = 3;
                                    break;
                                case TestSettingClasss.X_or_PX://"X"   "PX"
                                    TolAngle = 0.25;
                                    break;
                                case TestSettingClasss.PXR://"PXR"
                                    TolAngle = 1;
                                    break;
                                case TestSettingClasss.TPX://"TPX"
                                    TolAngle = 0.5;
                                    break;
                                case TestSettingClasss.TPY://"TPY" 
                                    TolAngle = 1;
                                    break;
                                case TestSettingClasss.TPZ://"TPZ"
                                    TolAngle = 1;
                                    break;
                            }
                            break;
                    }

                    // Example: class 0.5 at 50 percent gives 0.5, and a ClassMultiplier of 2 makes
                    // it 1, so a Dev of -0.8 passes because its absolute value 0.8 is within 1. A
                    // Dev exactly equal to the tolerance also passes.
                    TolAngle = this.TestObject.ClassMultiplier * TolAngle;

                    if (TolAngle >= Math.Abs(this.Dev))
                    {
                        return TestState.Passed;
                    }
                    else
                    {
                        return TestState.Failed;
                    }
                }
            }
            #endregion
        }
    }
}
