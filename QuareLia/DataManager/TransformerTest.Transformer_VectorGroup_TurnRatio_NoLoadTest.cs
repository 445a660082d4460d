namespace QuareLia.DataManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using QuareLia.Arithmetic;
    using QuareLia.ComponentModel;
    using QuareLia.Interfaces;

    public partial class TransformerTest
    {
        /// <summary>
        /// This class contains all properties and methods for the the
        /// Transformer Vector Group, Turn Ratio and No-Load tests.
        /// </summary>
        /// <seealso cref="DataManager.TransformerTest"/>
        /// <seealso cref="IXmlProvider"/>
        /// <seealso cref="IErrorWarningProvider"/>
        /// <seealso cref="ICloneable"/>
        /// <seealso cref="IDisposable"/>
        /// <remarks>Added in version 1.1.40</remarks>
        public partial class Transformer_VectorGroup_TurnRatio_NoLoadTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Properties

            /// <summary>
            /// Gets or sets a list of the errors and warnings.
            /// </summary>
            /// <value>The error warning list.</value>
            public List<ErrorWarning> ErrorWarnings
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the XRIO data.
            /// </summary>
            /// <value>The XRIO data.</value>
            public XRioDataContainer XRioData
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the data of the hardware.
            /// </summary>
            /// <value>The hardware data.</value>
            public HardwareConfiguration HardwareData
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the global setting.
            /// </summary>
            /// <value>The global setting.</value>
            /// <remarks>Added in version 1.8.74</remarks>
            public GlobalSetting GlobalSetting
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the test object.
            /// </summary>
            /// <value>The test object.</value>
            public Transformer_TestObject TestObject
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the test method.
            /// </summary>
            /// <value>The test method.</value>
            public Trans_TestMethod TestMethod
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the read input voltage.
            /// </summary>
            /// <value>The read input voltage.</value>
            public ReadInputVolage ReadInputVoltage
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the tt r direction.
            /// </summary>
            /// <value>The tt r direction.</value>
            public TTRDirection Direction
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the type of the report.
            /// </summary>
            /// <value>The type of the report.</value>
            public Trans_Report ReportType
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the side 3 w.
            /// </summary>
            /// <value>The side 3 w.</value>
            public SideOfTransformer3W Side_3W
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the test voltage LL.
            /// </summary>
            /// <value>The test voltage LL.</value>
            public Content VTestLL
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the test voltage LE.
            /// </summary>
            /// <value>The test voltage LE.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public Content VTestLE
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the phase.
            /// </summary>
            /// <value>The phase.</value>
            public Content Phase
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the state time.
            /// </summary>
            /// <value>The state time.</value>
            public Content StateTime
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the voltage calc.
            /// </summary>
            /// <value>The voltage calc.</value>
            public Content VoltageCalc
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the normal tr.
            /// </summary>
            /// <value>The normal tr.</value>
            public Content TRnom
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the voltage measurement.
            /// </summary>
            /// <value>The voltage measurement.</value>
            public Content VoltageMeas
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the ratio act.
            /// </summary>
            /// <value>The ratio act.</value>
            public Content RatioAct
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the ratio dev.
            /// </summary>
            /// <value>The ratio dev.</value>
            public Content RatioDev
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the phase nom.
            /// </summary>
            /// <value>The phase nom.</value>
            public Content PhaseNom
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the phase act.
            /// </summary>
            /// <value>The phase act.</value>
            public Content PhaseAct
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the phase dev.
            /// </summary>
            /// <value>The phase dev.</value>
            public Content PhaseDev
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the no load current.
            /// </summary>
            /// <value>The no load current.</value>
            public Content NoLoadCurrent
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the 1st binary.
            /// </summary>
            /// <value>The 1st binary.</value>
            public TransActiveBinary _1st_Binary
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the 2nd binary.
            /// </summary>
            /// <value>The 2nd binary.</value>
            public TransActiveBinary _2nd_Binary
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the 3rd binary.
            /// </summary>
            /// <value>The 3rd binary.</value>
            public TransActiveBinary _3rd_Binary
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the 4th binary.
            /// </summary>
            /// <value>The 4th binary.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public TransActiveBinary _4th_Binary
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the 5th binary.
            /// </summary>
            /// <value>The 5th binary.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public TransActiveBinary _5th_Binary
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the 6th binary.
            /// </summary>
            /// <value>The 6th binary.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public TransActiveBinary _6th_Binary
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="T:QuareLia.DataManager.TransformerTest.Transformer_VectorGroup_TurnRatio_NoLoadTest"/> is equal tap.
            /// </summary>
            /// <value><c>true</c> if equal tap; otherwise, <c>false</c>.</value>
            /// <remarks>Added in version 1.1.40</remarks>
            public bool EqualTap
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the dt_ TTR.
            /// </summary>
            /// <value>The dt_ TTR.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public DataTable dt_TTR
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the index of the selected row.
            /// </summary>
            /// <value>The index of the selected row.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public Int32 SelectedRowIndexOfTable
            {
                get; set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether [chart ratio].
            /// </summary>
            /// <value><c>true</c> if [chart ratio]; otherwise, <c>false</c>.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public Boolean Chart_Ratio
            {
                get; set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether [chart ratio dev].
            /// </summary>
            /// <value><c>true</c> if [chart ratio dev]; otherwise, <c>false</c>.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public Boolean Chart_RatioDev
            {
                get; set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether [chart Vphase].
            /// </summary>
            /// <value><c>true</c> if [chart v phase]; otherwise, <c>false</c>.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public Boolean Chart_Vphase
            {
                get; set;
            }
            /// <summary>
            /// Gets or sets a value indicating whether [chart phase dev].
            /// </summary>
            /// <value><c>true</c> if [chart phase dev]; otherwise, <c>false</c>.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public Boolean Chart_PhaseDev
            {
                get; set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether [chart no load].
            /// </summary>
            /// <value><c>true</c> if [chart no load]; otherwise, <c>false</c>.</value>
            /// <remarks>Added in version 1.14.90</remarks>
            public Boolean Chart_NoLoad
            {
                get; set;
            }

            #endregion
            #region Insert Tap Properties

            /// <summary>
            /// Gets or sets the type of the insert tap.
            /// </summary>
            /// <value>The type of the insert tap.</value>
            /// <remarks>Added in version 2.2.270</remarks>
            public InsertModel InsertTapMode
            {
                get;
                set;
            }

            /// <summary>
            /// Gets the current tap position_ voltage.
            /// </summary>
            /// <value>The current tap position_ voltage.</value> 
            public Double CurrentTapPosition_Voltage
            {
                get
                {
                    // The value 1000 stands for "no row selected", and an empty or blank
                    // tap-voltage cell also yields 0, so a caller cannot tell an unset tap from a
                    // real 0 V tap. This check runs before any row access, so with 1000 no row is
                    // read. Any other index must lie inside dt_TTR.Rows, and dt_TTR must already
                    // exist.
                    if(SelectedRowIndexOfTable == 1000 || String.IsNullOrWhiteSpace(dt_TTR.Rows[SelectedRowIndexOfTable][colTransTTRDataTable.colTapVoltage.ToString()].ToString()))
                    {
                        return 0;
                    }
                    else
                    {
                        // The cell text is parsed with the current culture. Text that is not a
                        // number makes Double.Parse throw instead of returning 0.
                        return Double.Parse(dt_TTR.Rows[SelectedRowIndexOfTable][colTransTTRDataTable.colTapVoltage.ToString()].ToString());
                    }
                }
            }
            /// <summary>
            /// Gets or sets a value indicating whether [dont change hardware settings].
            /// </summary>
            /// <value><c>true</c> if [dont change hardware settings]; otherwise, <c>false</c>.</value>
            /// <remarks>Added in version 2.2.270</remarks>
            public Boolean DontChangeHardwareSettings
            {
                get; set;
            }

            #endregion insert tap properties

            /// <summary>
            /// Initializes a new instance of the <see cref="QuareLia.DataManager.TransformerTest.Transformer_VectorGroup_TurnRatio_NoLoadTest"/> class.
            /// </summary>
            /// <param name="xRioData">The xRIO data.</param>
            /// <param name="hardwareData">The hardware data.</param>
            /// <param name="globalSetting">The global setting.</param>
            /// <param name="testObject">The test object.</param>
            /// <param name="initialDataTable">if set to <c>true</c> [initial data table].</param>
            /// <remarks>Added in version 1.7.46 with adding GlobalSetting parameter</remarks>
            /// <seealso cref="DataManager.TransformerTest.Transformer_VectorGroup_TurnRatio_NoLoadTest.InitialTransformer_VectorGroup_TurnRatio_NoLoadTest_DataTable"/>
            public Transformer_VectorGroup_TurnRatio_NoLoadTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Transformer_TestObject testObject, Boolean initialDataTable = true)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                TestObject = testObject;
                // These defaults give a new test single-phase, primary-to-secondary, with result
                // reports and the actual input voltage read.
                TestMethod = Trans_TestMethod.SinglePhase;
                ReadInputVoltage = ReadInputVolage.Actual;
                Direction = TTRDirection.PriSec;
                ReportType = Trans_Report.Result;
                VTestLL = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    20, 230, 0, false, "na", "na", "", false) {
                    CanLinkToXRIO = true,
                    MenuItemNames = Constants.LinkToXrioContexMenuItems
                };
                VTestLE = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                StateTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, Constants.DoubleMin, false);
                VoltageCalc = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 132.9, 0);
                TRnom = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                VoltageMeas = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty) {
                    ToolTipText = "    Vnom AB"
                };
                RatioAct = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty) {
                    ToolTipText = "    Vact AB"
                };
                RatioDev = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                PhaseNom = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty) {
                    ToolTipText = "    <Vnom AB"
                };
                PhaseAct = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty) {
                    ToolTipText = "    <Vact AB"
                };
                PhaseDev = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                NoLoadCurrent = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                // Binaries 4 to 6 start with the same inputs as binaries 1 to 3.
                _1st_Binary = TransActiveBinary._05;
                _2nd_Binary = TransActiveBinary._06;
                _3rd_Binary = TransActiveBinary._07;
                _4th_Binary = TransActiveBinary._05;
                _5th_Binary = TransActiveBinary._06;
                _6th_Binary = TransActiveBinary._07;
                EqualTap = false;
                Chart_Ratio = true;
                Chart_RatioDev = true;
                Chart_Vphase = true;
                Chart_PhaseDev = true;
                Chart_NoLoad = true;
                // This must come after TestObject, Direction and PhaseNom are assigned above,
                // because the calculation reads all three. Moving it earlier would hit a null
                // PhaseNom or TestObject.
                CalcPhaseDisplacment();
                SelectedRowIndexOfTable = 0;
                // Built from the constructor arguments, so it shares the same XRIO, hardware and
                // global-setting objects as this test.
                InsertTapMode = new InsertModel(XRioData, HardwareData, globalSetting);
                // Passing false leaves dt_TTR null. CurrentTapPosition_Voltage and the removal
                // methods then fail until a table is assigned from outside.
                if(initialDataTable)
                {
                    InitialTransformer_VectorGroup_TurnRatio_NoLoadTest_DataTable();
                }
                DontChangeHardwareSettings = false;
            }
            #region Cloneable Members

            /// <summary>
            /// Initializes a new instance of the <see cref="QuareLia.DataManager.TransformerTest.Transformer_VectorGroup_TurnRatio_NoLoadTest"/> class.
            /// </summary>
            /// <param name="other">The other.</param>
            /// <remarks>Change in version 1.14.90</remarks>
            public Transformer_VectorGroup_TurnRatio_NoLoadTest(Transformer_VectorGroup_TurnRatio_NoLoadTest other)
            {
                // Error list, test object, every Content and InsertTapMode are cloned. XRioData,
                // HardwareData and GlobalSetting are shared by reference with the source instance.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                // other.TestObject and every Content below must be non-null, or the copy throws
                // partway through.
                TestObject = (Transformer_TestObject)other.TestObject.Clone();
                TestMethod = other.TestMethod;
                ReadInputVoltage = other.ReadInputVoltage;
                Direction = other.Direction;
                ReportType = other.ReportType;
                // SelectedRowIndexOfTable is not copied, so the copy starts at row index 0. The
                // table rows are cloned at the end.
                Side_3W = other.Side_3W;
                // On a newly constructed object these properties are still null, so each Dispose
                // here is skipped. The check only matters if the same pattern is reused on an
                // already populated instance.
                if(VTestLL != null)
                    VTestLL.Dispose();
                VTestLL = other.VTestLL.Clone();
                if(VTestLE != null)
                    VTestLE.Dispose();
                VTestLE = other.VTestLE.Clone();
                if(Phase != null)
                    Phase.Dispose();
                Phase = other.Phase.Clone();
                if(StateTime != null)
                    StateTime.Dispose();
                StateTime = other.StateTime.Clone();
                if(VoltageCalc != null)
                    VoltageCalc.Dispose();
                VoltageCalc = other.VoltageCalc.Clone();
                if(TRnom != null)
                    TRnom.Dispose();
                TRnom = other.TRnom.Clone();
                if(VoltageMeas != null)
                    VoltageMeas.Dispose();
                VoltageMeas = other.VoltageMeas.Clone();
                if(RatioAct != null)
                    RatioAct.Dispose();
                RatioAct = other.RatioAct.Clone();
                if(RatioDev != null)
                    RatioDev.Dispose();
                RatioDev = other.RatioDev.Clone();
                if(PhaseNom != null)
                    PhaseNom.Dispose();
                PhaseNom = other.PhaseNom.Clone();
                if(PhaseAct != null)
                    PhaseAct.Dispose();
                PhaseAct = other.PhaseAct.Clone();
                if(PhaseDev != null)
                    PhaseDev.Dispose();
                PhaseDev = other.PhaseDev.Clone();
                if(NoLoadCurrent != null)
                    NoLoadCurrent.Dispose();
                NoLoadCurrent = other.NoLoadCurrent.Clone();
                _1st_Binary = other._1st_Binary;
                _2nd_Binary = other._2nd_Binary;
                _3rd_Binary = other._3rd_Binary;
                _4th_Binary = other._4th_Binary;
                _5th_Binary = other._5th_Binary;
                _6th_Binary = other._6th_Binary;
                EqualTap = other.EqualTap;
                Chart_Ratio = other.Chart_Ratio;
                Chart_RatioDev = other.Chart_RatioDev;
                Chart_Vphase = other.Chart_Vphase;
                Chart_PhaseDev = other.Chart_PhaseDev;
                Chart_NoLoad = other.Chart_NoLoad;
                InsertTapMode = (InsertModel)other.InsertTapMode.Clone();
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                InitialTransformer_VectorGroup_TurnRatio_NoLoadTest_DataTable();
                for (int i = 0; i < other.dt_TTR.Rows.Count; i++)
                {
                    Trans_TTR_Add((Transformer_VectorGroup_TurnRatio_NoLoadTest_Result)((Transformer_VectorGroup_TurnRatio_NoLoadTest_Result)other.dt_TTR.Rows[i][colTransTTRDataTable.colObject.ToString()]).Clone(), i);
                }
            }

            #endregion

            /// <summary>
            /// Initials the transformer_ vector group_ turn ratio_ no load test_ data table.
            /// </summary>
            /// <remarks>Change in version 1.14.90</remarks>
            private void InitialTransformer_VectorGroup_TurnRatio_NoLoadTest_DataTable()
            {
                //Create Transformer Vector Group , TR and NoL Results DataTable
                dt_TTR = new DataTable();
                // Every column is typed Object, so the table accepts any value. Readers such as
                // CurrentTapPosition_Voltage go through ToString and parsing. Column names come
                // from colTransTTRDataTable member names, so renaming a member changes the column
                // key.
                dt_TTR.Columns.Add(colTransTTRDataTable.colTapNo.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colTapVoltage.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colTTRPhase.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colTTRLabel.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colTTRDirection.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colTestMethod.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colVin.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colVcalc.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colRatioNom.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colPhaseNom.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colMeaVoltage.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colRatioAct.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colRatioDev.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colPhaseAct.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colPhaseDev.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colNoLoad.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colAssessment.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colNextTap.ToString(), typeof(Object));
                dt_TTR.Columns.Add(colTransTTRDataTable.colObject.ToString(), typeof(Object)); //Save Transformer_VectorGroup_TurnRatio_NoLoadTest instance in this column
            }

            /// <summary>
            /// Resets the values.
            /// </summary>
            /// <remarks>Added in version 2.2.270</remarks>
            private void ResetValues()
            {
                // Measured and computed values are zeroed. PhaseNom is not zeroed but recalculated
                // from the test object and direction, because it is a nominal value rather than a
                // result.
                VoltageCalc.Value = 0;
                TRnom.Value = 0;
                VoltageMeas.Value = 0;
                RatioAct.Value = 0;
                RatioDev.Value = 0;
                PhaseAct.Value = 0;
                PhaseDev.Value = 0;
                NoLoadCurrent.Value = 0;
                CalcPhaseDisplacment();
                // The index returns to the no-selection value, because the table is emptied.
                SelectedRowIndexOfTable = 1000;
            }

            /// <summary>
            /// Calculates the phase displacment.
            /// </summary>
            /// <remarks>Change in version 2.2.270</remarks>
            public void CalcPhaseDisplacment()
            {
                // The nominal phase shift is the clock number times 30 degrees. For example, 5
                // gives 150 and 11 gives 330. A parsed number outside 0 to 11 matches no case and
                // leaves PhaseNom unchanged. TestObject, Direction and PhaseNom must all be set
                // before this runs.
                if(TestObject.SinglePhase) //single Phase
                {
                    if(Direction == TTRDirection.PriSec)
                    {
                        // Int32.Parse throws if the enum description is not an integer text.
                        Int32 val = Int32.Parse(TestObject.ConNomEven.GetDescription());
                        switch(val)
                        {
                            case 0:
                                PhaseNom.Value = 0;
                                break;
                            case 1:
                                PhaseNom.Value = 30;
                                break;
                            case 2:
                                PhaseNom.Value = 60;
                                break;
                            case 3:
                                PhaseNom.Value = 90;
                                break;
                            case 4:
                                PhaseNom.Value = 120;
                                break;
                            case 5:
                                PhaseNom.Value = 150;
                                break;
                            case 6:
                                PhaseNom.Value = 180;
                                break;
                            case 7:
                                PhaseNom.Value = 210;
                                break;
                            case 8:
                                PhaseNom.Value = 240;
                                break;
                            case 9:
                                PhaseNom.Value = 270;
                                break;
                            case 10:
                                PhaseNom.Value = 300;
                                break;
                            case 11:
                                PhaseNom.Value = 330;
                                break;
                        }
                    }
                    else
                    {
                        // The single-phase sec-pri case reads the three-phase even connection
                        // enum, not the single-phase one.
                        Int32 val = Int32.Parse(TestObject.ConNomThreeEven.GetDescription());
                        switch(val)
                        {
                            case 0:
                                PhaseNom.Value = 0;
                                break;
                            case 1:
                                PhaseNom.Value = 30;
                                break;
                            case 2:
                                PhaseNom.Value = 60;
                                break;
                            case 3:
                                PhaseNom.Value = 90;
                                break;
                            case 4:
                                PhaseNom.Value = 120;
                                break;
                            case 5:
                                PhaseNom.Value = 150;
                                break;
                            case 6:
                                PhaseNom.Value = 180;
                                break;
                            case 7:
                                PhaseNom.Value = 210;
                                break;
                            case 8:
                                PhaseNom.Value = 240;
                                break;
                            case 9:
                                PhaseNom.Value = 270;
                                break;
                            case 10:
                                PhaseNom.Value = 300;
                                break;
                            case 11:
                                PhaseNom.Value = 330;
                                break;
                        }
                    }
                }
                else //Three Phase
                {
                    if(Direction == TTRDirection.PriSec)
                    {

                        // For three-phase pri-sec the even or odd connection enum is picked by
                        // IsEven. Its description must be a plain integer text, or Int32.Parse
                        // throws.
                        Int32 val = Int32.Parse(TestObject.IsEven ? TestObject.ConNomEven.GetDescription() : TestObject.ConNomOdd.GetDescription());
                        switch(val)
                        {
                            case 0:
                                PhaseNom.Value = 0;
                                break;
                            case 1:
                                PhaseNom.Value = 30;
                                break;
                            case 2:
                                PhaseNom.Value = 60;
                                break;
                            case 3:
                                PhaseNom.Value = 90;
                                break;
                            case 4:
                                PhaseNom.Value = 120;
                                break;
                            case 5:
                                PhaseNom.Value = 150;
                                break;
                            case 6:
                                PhaseNom.Value = 180;
                                break;
                            case 7:
                                PhaseNom.Value = 210;
                                break;
                            case 8:
                                PhaseNom.Value = 240;
                                break;
                            case 9:
                                PhaseNom.Value = 270;
                                break;
                            case 10:
                                PhaseNom.Value = 300;
                                break;
                            case 11:
                                PhaseNom.Value = 330;
                                break;
                        }
                    }
                    else
                    {
                        // For three-phase sec-pri an enum whose underlying value is 0 means "not
                        // available", per the inline note. The whole calculation is then skipped,
                        // so PhaseNom keeps whatever value it held before.
                        if(TestObject.IsEvenThree ? TestObject.ConNomThreeEven != 0 : TestObject.ConNomThreeOdd != 0)
                        {
                            // Only reached when the underlying value is non-zero. The description
                            // text, not the enum value, picks the angle, so the two must be kept
                            // in step in the enum definition.
                            Int32 val = Int32.Parse(TestObject.IsEvenThree ? TestObject.ConNomThreeEven.GetDescription() : TestObject.ConNomThreeOdd.GetDescription());//0=NA
                            switch(val)
                            {
                                case 0:
                                    PhaseNom.Value = 0;
                                    break;
                                case 1:
                                    PhaseNom.Value = 30;
                                    break;
                                case 2:
                                    PhaseNom.Value = 60;
                                    break;
                                case 3:
                                    PhaseNom.Value = 90;
                                    break;
                                case 4:
                                    PhaseNom.Value = 120;
                                    break;
                                case 5:
                                    PhaseNom.Value = 150;
                                    break;
                                case 6:
                                    PhaseNom.Value = 180;
                                    break;
                                case 7:
                                    PhaseNom.Value = 210;
                                    break;
                                case 8:
                                    PhaseNom.Value = 240;
                                    break;
                                case 9:
                                    PhaseNom.Value = 270;
                                    break;
                                case 10:
                                    PhaseNom.Value = 300;
                                    break;
                                case 11:
                                    PhaseNom.Value = 330;
                                    break;
                            }
                        }
                    }
                }
            }

            #region Add_Remove_ClearAll -> DtTTR

            /// <summary>
            /// Tts the r_ remove all.
            /// </summary>
            /// <remarks>Added in version 2.2.270 With separating TTR from TTR Vector and NoLoad</remarks>
            public void Trans_TTR_RemoveAll()
            {
                // The loop walks backwards so that removing rows does not shift the indexes still
                // to be visited. In three-phase mode RemoveAt multiplies the index by 3, so high
                // indexes fall outside the table and are skipped. The table still ends up empty,
                // because the lower indexes reach every group of three.
                for(Int32 index = dt_TTR.Rows.Count - 1; index >= 0; index--)
                {
                    Trans_TTR_RemoveAt(index);
                }
                // Values are reset only after all rows are gone, so no stale result remains tied
                // to a removed tap.
                ResetValues();
            }

            /// <summary>
            /// Tts the r_ remove at.
            /// </summary>
            /// <param name="index">The index.</param>
            /// <remarks>Added in version 2.2.270 With separating TTR from TTR Vector and NoLoad</remarks>
            public void Trans_TTR_RemoveAt(Int32 index)
            {
                // In single-phase mode there is one row per tap, so the index is a row index.
                if(TestObject.SinglePhase)
                {
                    Trans_TTR_Remove(index);
                }
                else
                {
                    // In three-phase mode each tap owns three consecutive rows, one per phase, and
                    // the index counts taps. For example, tap 2 starts at row 6 and covers rows 6,
                    // 7 and 8.
                    index *= 3;
                    // Only the first row of the group is checked here. Each Trans_TTR_Remove call
                    // checks again, so a short last group is removed as far as it goes.
                    if(dt_TTR.Rows.Count > index)
                    {
                        // The same index is removed three times because each removal shifts the
                        // following rows up by one.
                        Trans_TTR_Remove(index);
                        Trans_TTR_Remove(index);
                        Trans_TTR_Remove(index);
                    }
                }
            }

            /// <summary>
            /// Tts the r_ remove.
            /// </summary>
            /// <param name="index">The index.</param>
            /// <remarks>Added in version 2.2.270 With separating TTR from TTR Vector and NoLoad</remarks>
            public void Trans_TTR_Remove(Int32 index)
            {
                // An index at or beyond the row count is ignored silently instead of throwing. A
                // negative index is not guarded.
                if(dt_TTR.Rows.Count > index)
                {
                    // The row's contents are disposed before the row leaves the table, while it
                    // can still be reached through the index.
                    dt_TTR.Rows[index].DisposeClear();
                    dt_TTR.Rows.RemoveAt(index);
                }
            }

            #endregion Add_Remove_ClearAll -> DtTTR
        }

        /// <summary>
        /// This class is the derived Transformer_VectorGroup_TurnRatio_NoLoadTest
        /// but only with the data needing to be saved to the report file
        /// </summary>
        /// <seealso cref="DataManager.TransformerTest"/>
        /// <seealso cref="DataManager.TransformerTest.Transformer_VectorGroup_TurnRatio_NoLoadTest"/>
        /// <seealso cref="IXmlProvider"/>
        /// <seealso cref="IErrorWarningProvider"/>
        /// <seealso cref="ICloneable"/>
        /// <seealso cref="IDisposable"/>
        /// <remarks>Added in version 1.1.54</remarks>
        public partial class Transformer_VectorGroup_TurnRatio_NoLoadTest_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Old Parameter Class

            /// <summary>
            /// Class for last 6 taps of an ITrans and Tratio Test
            /// </summary>
            /// <remarks>Added in version 1.2.58</remarks>
            public class OldParameters : IDisposable
            {
                /// <summary>
                /// Initializes a new instance of the <see cref="QuareLia.DataManager.TransformerTest.Transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameters"/> class.
                /// </summary>
                /// <param name="xRioData">The xRIO data.</param>
                /// <param name="hardwareData">The hardware data.</param>
                /// <param name="globalSetting">The global setting.</param>
                /// <remarks>Changed in version 1.8.74</remarks>
                public OldParameters(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
                {
                    // The XRIO, hardware and global-setting objects are shared, not copied.
                    // Dispose only drops these references and never disposes them.
                    XRioData = xRioData;
                    HardwareData = hardwareData;
                    GlobalSetting = globalSetting;
                    // The three entries per quantity stand for phases A, B and C. Each phase gets
                    // its own Content, so disposing one never touches another.
                    NoLoad_A = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    NoLoad_B = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    NoLoad_C = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);

                    MeaVoltage_A = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    MeaVoltage_B = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    MeaVoltage_C = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);

                    PhaseAct_A = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    PhaseAct_B = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    PhaseAct_C = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);

                    PhaseDev_A = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    PhaseDev_B = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    PhaseDev_C = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);

                    RatioAct_A = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    RatioAct_B = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    RatioAct_C = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);

                    RatioDev_A = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    RatioDev_B = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
                    RatioDev_C = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);

                }

                /// <summary>
                /// Gets or sets the XRIO data.
                /// </summary>
                /// <value>The XRIO data.</value>
                public XRioDataContainer XRioData
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the data of the hardware.
                /// </summary>
                /// <value>The hardware data.</value>
                public HardwareConfiguration HardwareData
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the global setting.
                /// </summary>
                /// <value>The global setting.</value>
                /// <remarks>Added in version 1.8.74</remarks>
                public GlobalSetting GlobalSetting
                {
                    get;
                    set;
                }

                #region NoLoad Parameter

                /// <summary>
                /// Gets or sets the no load_ A.
                /// </summary>
                /// <value>The no load_ A.</value>
                public Content NoLoad_A
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the no load_ B.
                /// </summary>
                /// <value>The no load_ B.</value>
                public Content NoLoad_B
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the no load_ C.
                /// </summary>
                /// <value>The no load_ C.</value>
                public Content NoLoad_C
                {
                    get;
                    set;
                }

                #endregion NoLoad Parameter

                #region Meting voltage Parameter

                /// <summary>
                /// Gets or sets the meta voltage_ A.
                /// </summary>
                /// <value>The meta voltage_ A.</value>
                public Content MeaVoltage_A
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the meta voltage_ B.
                /// </summary>
                /// <value>The meta voltage_ B.</value>
                public Content MeaVoltage_B
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the meta voltage_ C.
                /// </summary>
                /// <value>The meta voltage_ C.</value>
                public Content MeaVoltage_C
                {
                    get;
                    set;
                }

                #endregion Meting voltage Parameter

                #region Measured Phase Parameter

                /// <summary>
                /// Gets or sets the phase act_ A.
                /// </summary>
                /// <value>The phase act_ A.</value>
                public Content PhaseAct_A
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the phase act_ B.
                /// </summary>
                /// <value>The phase act_ B.</value>
                public Content PhaseAct_B
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the phase act_ C.
                /// </summary>
                /// <value>The phase act_ C.</value>
                public Content PhaseAct_C
                {
                    get;
                    set;
                }

                #endregion Measured Phase Parameter

                #region Phase Deviation Parameter

                /// <summary>
                /// Gets or sets the phase dev_ A.
                /// </summary>
                /// <value>The phase dev_ A.</value>
                public Content PhaseDev_A
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the phase dev_ B.
                /// </summary>
                /// <value>The phase dev_ B.</value>
                public Content PhaseDev_B
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the phase dev_ C.
                /// </summary>
                /// <value>The phase dev_ C.</value>
                public Content PhaseDev_C
                {
                    get;
                    set;
                }

                #endregion Phase Deviation Parameter

                #region Ratio (Calculated)

                /// <summary>
                /// Gets or sets the ratio act_ A.
                /// </summary>
                /// <value>The ratio act_ A.</value>
                public Content RatioAct_A
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the ratio act_ B.
                /// </summary>
                /// <value>The ratio act_ B.</value>
                public Content RatioAct_B
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the ratio act_ C.
                /// </summary>
                /// <value>The ratio act_ C.</value>
                public Content RatioAct_C
                {
                    get;
                    set;
                }

                #endregion Ratio (Calculated)

                #region Deviation Ratio Parameter

                /// <summary>
                /// Gets or sets the ratio dev_ A.
                /// </summary>
                /// <value>The ratio dev_ A.</value>
                public Content RatioDev_A
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the ratio dev_ B.
                /// </summary>
                /// <value>The ratio dev_ B.</value>
                public Content RatioDev_B
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the ratio dev_ C.
                /// </summary>
                /// <value>The ratio dev_ C.</value>
                public Content RatioDev_C
                {
                    get;
                    set;
                }

                #endregion Deviation Ratio Parameter

                /// <summary>
                /// Gets or sets the assessment_ A.
                /// </summary>
                /// <value>The assessment_ A.</value>
                public String Assessment_A
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the assessment_ B.
                /// </summary>
                /// <value>The assessment_ B.</value>
                public String Assessment_B
                {
                    get;
                    set;
                }

                /// <summary>
                /// Gets or sets the assessment_ C.
                /// </summary>
                /// <value>The assessment_ C.</value>
                public String Assessment_C
                {
                    get;
                    set;
                }


                /// <summary>
                /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
                /// </summary>
                public void Dispose()
                {

                    // Each Content is disposed and then set to null. A second Dispose call would
                    // therefore dereference null, so it must be called only once.
                    NoLoad_A.Dispose();
                    NoLoad_A = null;
                    NoLoad_B.Dispose();
                    NoLoad_B = null;
                    NoLoad_C.Dispose();
                    NoLoad_C = null;

                    MeaVoltage_A.Dispose();
                    MeaVoltage_A = null;
                    MeaVoltage_B.Dispose();
                    MeaVoltage_B = null;
                    MeaVoltage_C.Dispose();
                    MeaVoltage_C = null;

                    PhaseAct_A.Dispose();
                    PhaseAct_A = null;
                    PhaseAct_B.Dispose();
                    PhaseAct_B = null;
                    PhaseAct_C.Dispose();
                    PhaseAct_C = null;

                    PhaseDev_A.Dispose();
                    PhaseDev_A = null;
                    PhaseDev_B.Dispose();
                    PhaseDev_B = null;
                    PhaseDev_C.Dispose();
                    PhaseDev_C = null;

                    RatioAct_A.Dispose();
                    RatioAct_A = null;
                    RatioAct_B.Dispose();
                    RatioAct_B = null;
                    RatioAct_C.Dispose();
                    RatioAct_C = null;

                    RatioDev_A.Dispose();
                    RatioDev_A = null;
                    RatioDev_B.Dispose();
                    RatioDev_B = null;
                    RatioDev_C.Dispose();
                    RatioDev_C = null;

                    // These shared objects are only released here, not disposed, because other
                    // instances still use them.
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                }
            }

            #endregion
        }
    }
}
