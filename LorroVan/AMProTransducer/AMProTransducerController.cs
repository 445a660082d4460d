/*
 * Runs the transducer test module. It sets up the analog and binary hardware mapping, the
 * prefault, fault and post fault test frames, the magnetic cursor and the characteristic view. It
 * keeps each executed shot in DtblShot, one DataTable per TransducerFaultTypes value, and turns
 * the shots into HTML report sections and into XML. A shot starts at the cursor and passes through
 * AddShotTest or InsertShotTest, which copy it into a new TransducerTestPointElement, recalculate
 * it against the frames with CalcShotPointValues and UpdateTest, and store its display values and
 * the element itself (colObject) in the table of its fault type. The report, the curve list,
 * UpdateAllPointAndCurve and GetXml read shots back from colObject. The Init* overrides create the
 * tables, TestNear and allPoints, so they must run before any shot, refresh or report call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

using LorroVan.Medium;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.TransducerReport;
using QuareLia.Extra;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;

using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO.Compression;

using Timer = System.Threading.Timer;

using ZedGraph;

namespace LorroVan.AMProTransducer
{
    /// <summary>
    /// Controller for the transducer test module. It holds one shot table per transducer fault
    /// type, in DtblShot, indexed by the fault type's integer value. It also builds the three test
    /// frames (prefault, fault, post fault), draws the characteristic with its tolerance bands, and
    /// writes the shot results into the HTML report.
    /// </summary>
    public class AMProTransducerController : MediumController, IDisposable
    {
        #region //Member Variable

        /// <summary>
        /// Visibility flags for the shot report columns. The ones without an initializer start
        /// hidden, and the ones set to true below start shown. GetActiveColumnsOfDtblShot can
        /// override both groups from the saved show/hide file.
        /// </summary>
        private bool _inputValueSign;
        private bool _outputMin;
        private bool _outputMax;
        private bool _testRuns;
        private bool _percentOf;
        private bool _harmonicNo;
        private bool _phaseShift;
        private bool _vL1_Amplitude;
        private bool _vL1_Phase;
        private bool _vL2_Amplitude;
        private bool _vL2_Phase;
        private bool _vL3_Amplitude;
        private bool _vL3_Phase;
        private bool _iL1_Amplitude;
        private bool _iL1_Phase;
        private bool _iL2_Amplitude;
        private bool _iL2_Phase;
        private bool _iL3_Amplitude;
        private bool _iL3_Phase;
        private bool _cosPhiL1;
        private bool _cosPhiL2;
        private bool _cosPhiL3;
        private bool _apparentPowerL1;
        private bool _apparentPowerL2;
        private bool _apparentPowerL3;
        private bool _apparentPower3Ph;
        private bool _activePowerL1;
        private bool _activePowerL2;
        private bool _activePowerL3;
        private bool _activePower3Ph;
        private bool _reActivePowerL1;
        private bool _reActivePowerL2;
        private bool _reActivePowerL3;
        private bool _reActivePower3Ph;

        private bool _assessment = true;
        private bool _inputValue = true;
        private bool _outputNom = true;
        private bool _outputAct = true;
        private bool _outputDev = true;
        private bool _frequency = true;
        private bool _testPhase = true;
        private bool _applyTo = true;
        private bool _waveForm = true;
        private bool _userComment = true;

        /// <summary>
        /// Largest X over all shots, the magnetic cursor and, optionally, the impedance view
        /// maximum. It is recalculated in UpdateAllPointAndCurve and passed to UpdatePPLs so the
        /// curves reach that far.
        /// </summary>
        public double MaxX;
        /// <summary>
        /// Scratch list used only inside UpdateAllPointAndCurve. It is created in
        /// InitImpedanceViewCurveList, so that method must run before any call that reaches
        /// UpdateAllPointAndCurve.
        /// </summary>
        private List<double> allPoints;

        /// <summary>
        /// The characteristic curves of the current function (main line, tolerance band, top and
        /// bottom limits), made in InitImpedanceViewCurveList.
        /// </summary>
        public LineItem MainLineItem;
        public LineItem UpperBandLineItem;
        public LineItem LowerbandLineItem;
        public LineItem TopLineItem;
        public LineItem BottomLineItem;

        #endregion

        #region //Constructor And Destructors

        /// <summary>
        /// vccSwitch and initialControllerType go to the base constructor. newArgument is handed to
        /// New as it is, and it may be null because it has a default.
        /// </summary>
        public AMProTransducerController(VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal)
            : base(vccSwitch, initialControllerType)
        {
            // The constructor runs the full New initialisation, which goes through the overridden
            // Init* methods of this class.
            New(newArgument, false);
        }
        ~AMProTransducerController()
        {

        }

        #endregion

        #region //SaveAndLoad Members

        /// <summary>
        /// Each of these getters reads the global settings on every access and does not cache the
        /// result. A change to the transducer directories in Global.SWS.Settings is therefore seen
        /// by the next save or load.
        /// </summary>
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        { get { return Global.SWS.Settings.GeneralDirectoryData.TransducerDirectory; } }
        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        { get { return Global.SWS.Settings.GeneralDirectoryData.TransducerReportSettingsDirectory; } }
        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        { get { return Global.SWS.Settings.GeneralDirectoryData.TransducerReportFilesDirectory; } }

        /// <summary>
        /// The extension comes from Constants, so room files of this module share one extension
        /// with any other code that uses the same constant.
        /// </summary>
        public override string FileExtention
        { get { return (Constants.TransducerFileExtention); } }

        #endregion

        #region //Properties

        /// <summary>
        /// The new property hides the base MagneticCursor with a typed view of the same stored
        /// object. The getter uses an as cast, so it returns null if the base cursor was set to an
        /// object of another type through the base property.
        /// </summary>
        public new TransducerTestPointElement MagneticCursor
        {
            get { return (base.MagneticCursor as TransducerTestPointElement); }
            set { base.MagneticCursor = value; }
        }

        /// <summary>
        /// The number of shot tables and of report sections equals the number of
        /// TransducerFaultTypes values. Adding an enum value therefore adds a table.
        /// </summary>
        public override int FaultTypeCount
        {
            // Counted on every access. A loop bounded by FaultTypeCount therefore stays in step
            // with the DtblShot list, which is built with the same count in
            // InitDataSourcesAndVariables.
            get { return (EnumExtentions.Count(typeof(TransducerFaultTypes))); }
        }

        /// <summary>
        /// Filled by UpdateHarmonicList during InitialData with the strings "2" to "16". It stays
        /// null until then.
        /// </summary>
        public List<string> HarmonicOrders { get; set; }

        /// <summary>
        /// property to return the current transducer function based on <see cref="FaultType"/>
        /// </summary>
        public QuareLia.Rio.TransducerFunction CurrentFunction
        {
            // Returns the RIO function for the current FaultType. It may be null when that
            // function is not defined; CheckActiveFaultType handles that case.
            get { return (XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)FaultType)); }
        }

        /// <summary>
        /// The getter uses an as cast on ReportSettings.ReportForm. When that form is not an
        /// AMProTransducerReportDefenitionData it yields null, and GenerateHTML, which reads
        /// ReportForm._checked first, would then fail.
        /// </summary>
        public AMProTransducerReportDefenitionData ReportForm
        {
            get { return (ReportSettings.ReportForm as AMProTransducerReportDefenitionData); }
            set { ReportSettings.ReportForm = value; }
        }

        #endregion

        #region //Report

        /// <summary>
        /// The base initialisation runs first, and its report settings are then replaced. Without a
        /// template, both the visible and the internal settings are fresh TransducerReportSettings
        /// of type Transducer.
        /// </summary>
        public override void InitReport(bool byTemplate)
        {
            base.InitReport(byTemplate);
            // With a template, both the visible and the internal settings are separate clones of
            // the global transducer report settings, so editing one does not change the other or
            // the template.
            ReportSettings = byTemplate ? Global.SWS.Settings.ReportSettingsPackage.TransducerReportSettings.Clone() as ReportSettings : new TransducerReportSettings(ReportAndSettingTypes.Transducer);
            InternalReportSettings = byTemplate ? Global.SWS.Settings.ReportSettingsPackage.TransducerReportSettings.Clone() as ReportSettings : new TransducerReportSettings(ReportAndSettingTypes.Transducer);
        }

        /// <summary>
        /// Every header goes through ReportAddHeader with the four RA_counter fields passed by ref.
        /// Each call can therefore advance the numbering that the next header continues from. The
        /// numbering flag is read from this report form's own document settings each time.
        /// </summary>
        private void AddTransducerReportHeader(string title, LevelIncludeNumber level)
        {
            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(title, level, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
        }

        /// <summary>
        /// Builds the HTML report. Sections are written in a fixed order, and each heading level is
        /// numbered from the RA_counter values. Those counters, and the buffers, are reset first so
        /// a second call does not continue the numbering of the first.
        /// </summary>
        public override string GenerateHTML()
        {
            RA_counter1 = 0;
            RA_counter2 = 0;
            RA_counter3 = 0;
            RA_counter4 = 0;
            // RA_inputData is replaced with a new list, and the table writers below reuse it by
            // calling Clear before each table. A table is never built from rows left over from
            // another section.
            RA_inputData = new List<List<string>>();
            Counter_ListOfRA_dataHTML = 0;
            ListOfRA_dataHTML_String = "";

            // When the report form itself is unchecked, nothing is added and only the existing
            // HtmlData is returned.
            if (ReportForm._checked)
            {
                // The document settings are read once and shared by the Abstract sections that
                // need border, numbering and tester data.
                var docSettings = ReportForm.ReportDocumentSettings;

                // The title header is an H1 like the section headers below it, so it uses the same
                // first-level counter as they do.
                AddTransducerReportHeader("AMPro Transducer: " + FileName, LevelIncludeNumber.H1);

                //Abstract
                if (ReportForm.Abstract._checked)
                {
                    AddTransducerReportHeader("Abstract: ", LevelIncludeNumber.H1);
                    if (ReportForm.Abstract.Test_State._checked)
                    {
                        AddTransducerReportHeader("Test State: ", LevelIncludeNumber.H2);
                        if (ReportForm.Abstract.Test_State.Summary)
                        {
                            AddTransducerReportHeader("Summary", LevelIncludeNumber.H3);
                            Test_State_Summary();
                        }
                        if (ReportForm.Abstract.Test_State.Detail)
                        {
                            AddTransducerReportHeader("Detail", LevelIncludeNumber.H3);
                            ___ReportForm_Abstract_Test_State_Detail();
                        }
                    }

                    var dateAndTime = ReportForm.Abstract.Date_and_Time;
                    // Date and time is written only when the section, its format group and its
                    // cases group are all checked.
                    if (dateAndTime._checked && dateAndTime.Format_Type._checked && dateAndTime.Cases._checked)
                    {
                        AddTransducerReportHeader("Date and Time", LevelIncludeNumber.H2);
                        // Both the group flags and the individual format and case flags are
                        // forwarded. The callee chooses which calendars and which times to write.
                        ___ReportForm_Abstract_Date_and_Time(dateAndTime.Format_Type._checked, dateAndTime.Format_Type.Persian, dateAndTime.Format_Type.Christian,
                            dateAndTime.Cases._checked, dateAndTime.Cases.Start_Date_and_Time, dateAndTime.Cases.End_Date_and_Time, dateAndTime.Cases.Time_Elapsed, dateAndTime.Cases.Report_Date_and_Time);
                    }
                    // Location and Comment get no heading from this method. Their callees receive
                    // ReportIncludeNumber and handle any heading themselves.
                    if (ReportForm.Abstract.Location)
                        ___ReportForm_Abstract_Location(docSettings.ReportIncludeNumber);
                    if (ReportForm.Abstract.Test_Module)
                    {
                        AddTransducerReportHeader("Test Module", LevelIncludeNumber.H2);
                        ___ReportForm_Abstract_Test_Module(docSettings.ShowBorder);
                    }
                    if (ReportForm.Abstract.Comment)
                        ___ReportForm_Abstract_Comment(docSettings.UserComment, docSettings.ReportIncludeNumber, docSettings.ShowBorder);
                    // The tester, approver and company values are passed with a matching show flag
                    // for each one, plus the numbering and border settings.
                    if (ReportForm.Abstract.Tested_By)
                        ___ReportForm_Abstract_Tested_By(docSettings.TesterMan, docSettings.TestApprovedBy, docSettings.TesterCompany,
                            docSettings.ShowTesterMan, docSettings.ShowTestApprovedBy, docSettings.ShowTesterCompany, docSettings.ReportIncludeNumber, docSettings.ShowBorder);
                }

                //Test Object - General Data
                if (ReportForm.Test_Object___General_Data._checked)
                {
                    // This section has up to two levels below it. Device Settings is an H2 with H3
                    // subsections, and Other RIO Functions is a second H2.
                    AddTransducerReportHeader("Test Object - General Data: ", LevelIncludeNumber.H1);
                    var deviceSettings = ReportForm.Test_Object___General_Data.Device_Settings;
                    if (deviceSettings._checked)
                    {
                        AddTransducerReportHeader("Device Settings: ", LevelIncludeNumber.H2);
                        // Substation/Bay and Device get no H3 heading here, unlike the other
                        // device setting parts below.
                        if (deviceSettings.Substation_Bay)
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay();
                        if (deviceSettings.Device)
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Device();
                        if (deviceSettings.Nominal_Value)
                        {
                            AddTransducerReportHeader("Nominal Value", LevelIncludeNumber.H3);
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }
                        if (deviceSettings.Residual_Voltage_Current_Factors)
                        {
                            AddTransducerReportHeader("Residual Voltage/Current Factors", LevelIncludeNumber.H3);
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors();
                        }
                        if (deviceSettings.Limits)
                        {
                            AddTransducerReportHeader("Limits", LevelIncludeNumber.H3);
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }
                        if (deviceSettings.Debounce_Deglitch_Filters)
                        {
                            AddTransducerReportHeader("Debounce/Deglitch Filters", LevelIncludeNumber.H3);
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }
                        if (deviceSettings.Overload_Detection)
                        {
                            AddTransducerReportHeader("Overload Detection", LevelIncludeNumber.H3);
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                    }
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        AddTransducerReportHeader("Other RIO Functions", LevelIncludeNumber.H2);
                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                }

                //Test Object - Transducer Parameters
                if (ReportForm.Test_Object___Transducer_Parameters)
                {
                    // This header takes its numbering flag from the global report document
                    // settings, not from this report form's own settings as the other headers do.
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader("Test Object - Transducer Parameters", LevelIncludeNumber.H1, Global.SWS.Settings.ReportSettingsPackage.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    // The header is written before the section body, which has an empty body in
                    // this class. When this section is selected it adds only a numbered heading.
                    ___ReportForm_Test_Object___Transducer_Parameters();
                }

                //Hardware Configuration
                if (ReportForm.Hardware_Configuration._checked)
                {
                    // Each hardware part is a separate H2 that depends on its own flag. The H1 is
                    // written whenever the group is checked, even if no part is selected.
                    AddTransducerReportHeader("Hardware Configuration: ", LevelIncludeNumber.H1);
                    if (ReportForm.Hardware_Configuration.Test_Equipment)
                    {
                        AddTransducerReportHeader("Test Equipment", LevelIncludeNumber.H2);
                        ___ReportForm_Hardware_Configuration_Test_Equipment();
                    }
                    if (ReportForm.Hardware_Configuration.Hardware_Check)
                    {
                        AddTransducerReportHeader("Hardware Check", LevelIncludeNumber.H2);
                        ___ReportForm_Hardware_Configuration_Hardware_Check();
                    }
                    if (ReportForm.Hardware_Configuration.Analog_Outputs)
                    {
                        AddTransducerReportHeader("Analog Outputs", LevelIncludeNumber.H2);
                        ___ReportForm_Hardware_Configuration_Analog_Outputs();
                    }
                    if (ReportForm.Hardware_Configuration.Binary_Analog_Inputs)
                    {
                        AddTransducerReportHeader("Binary/Analog Inputs", LevelIncludeNumber.H2);
                        ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs();
                    }
                    if (ReportForm.Hardware_Configuration.Binary_Outputs)
                    {
                        AddTransducerReportHeader("Binary Outputs", LevelIncludeNumber.H2);
                        ___ReportForm_Hardware_Configuration_Binary_Outputs();
                    }
                    if (ReportForm.Hardware_Configuration.Analog_DC_Input)
                    {
                        AddTransducerReportHeader("Analog DC Input", LevelIncludeNumber.H2);
                        ___ReportForm_Hardware_Configuration_Analog_DC_Input();
                    }
                }

                //Linked XRIO References
                if (ReportForm.Linked_XRIO_References)
                {
                    // Linked XRIO References is a top-level section with one body and no
                    // subsections.
                    AddTransducerReportHeader("Linked XRIO References", LevelIncludeNumber.H1);
                    ___ReportForm_Linked_XRIO_References();
                }

                //Test Settings
                if (ReportForm.Test_Settings._checked)
                {
                    // Only the Times subsection is written under Test Settings.
                    AddTransducerReportHeader("Test Settings: ", LevelIncludeNumber.H1);
                    if (ReportForm.Test_Settings.Times)
                    {
                        AddTransducerReportHeader("Times", LevelIncludeNumber.H2);
                        ___ReportForm_Test_Settings_Times();
                    }
                }

                //Test Results
                if (ReportForm.Test_Results._checked)
                {
                    AddTransducerReportHeader("Test Results: ", LevelIncludeNumber.H1);
                    if (ReportForm.Test_Results.Shot_Test._checked)
                        __________ShotTable_SignalView_Impedance();
                    if (ReportForm.Test_Results.DC_Power_Graph)
                    {
                        // Like the Transducer Parameters header, this H2 takes its numbering flag
                        // from the global report document settings.
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader("DC Power Graph", LevelIncludeNumber.H2, Global.SWS.Settings.ReportSettingsPackage.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Results_DC_Power_Graph();
                    }
                }
            }

            // The return value is the text held in HtmlData. When ReportForm is unchecked, no
            // sections are added and the counters and buffers are only reset.
            return (HtmlData.ToString());
        }

        private void ___ReportForm_Test_Results_DC_Power_Graph()
        {
        }

        private void ___ReportForm_Test_Object___Transducer_Parameters()
        {
        }

        /// <summary>
        /// Writes a three-row, borderless table. The load current comes from the main frag of frame
        /// 0, which InitTestNear creates as the prefault frame.
        /// </summary>
        public void ___ReportForm_Test_Settings_Other()
        {
            // Index 0 is the prefault frame that InitTestNear adds first, so TestNear must have
            // been built before this is called.
            _Frame prefault = TestNear.FrameList[0];

            RA_inputData.Clear();
            // Each row has five cells, and the first cell is left empty. The five widths passed
            // below, 10 and then four times 150, line up with these cells one by one.
            RA_inputData.Add(new List<string> { "", "Load current magnitude:", prefault.FragMain.Ia1_Amplitude.ToString(), "Load current angle:", prefault.FragMain.Ia1_Phase.ToString() });
            // The two pass rules are printed with bool.ToString, so they appear as True or False.
            RA_inputData.Add(new List<string> { "", "Shot passed only act in zone:", ShotPassedOnlyActInZone.ToString(), "", "" });
            RA_inputData.Add(new List<string> { "", "Test passed only act in zones:", TestPassedOnlyActInZones.ToString(), "", "" });
            // The table has no row header. ShowBorder is the only document setting it uses.
            Add_Data_To_Array(QuareLia.Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }

        /// <summary>
        /// One optional column of the shot report table. Value turns a shot into the cell text.
        /// Width is passed unchanged to the report table builder.
        /// </summary>
        private class ShotReportColumn
        {
            public bool Visible;
            public string Header;
            public int Width;
            /// <summary>
            /// For each row, Value is called once per visible column on the
            /// TransducerTestPointElement read from that row's colObject cell.
            /// </summary>
            public Func<TransducerTestPointElement, string> Value;

            public ShotReportColumn(bool visible, string header, int width, Func<TransducerTestPointElement, string> value)
            {
                Visible = visible;
                Header = header;
                Width = width;
                Value = value;
            }
        }

        /// <summary>
        /// The list order is the left-to-right column order in the report. The Visible value is
        /// read when this method is called, so GetActiveColumnsOfDtblShot must run first for saved
        /// settings to apply.
        /// </summary>
        private List<ShotReportColumn> GetShotReportColumns()
        {
            // A new list is built on every call, and each flag is copied into Visible at that
            // time. Changing a field afterwards does not affect a list already returned.
            return new List<ShotReportColumn>
            {
                new ShotReportColumn(_inputValue, "Input Value", -80, s => s.InputValue.ToString(false, false, true)),
                new ShotReportColumn(_inputValueSign, "", 20, s => s.PWR_FACTOR_Sign.GetDescription()),
                new ShotReportColumn(_outputNom, "Output Nom", -80, s => s.OutputNom.ToString(false, false, true)),
                new ShotReportColumn(_outputMin, "Output Min", -80, s => s.OutputMin.ToString(false, false, true)),
                new ShotReportColumn(_outputMax, "Output Max", -80, s => s.OutputMax.ToString(false, false, true)),
                new ShotReportColumn(_outputAct, "Output Act.", -80, s => s.OutputAct.ToString(false, false, true)),
                new ShotReportColumn(_outputDev, "Output Dev.", -80, s => s.Dev.ToString(false, false, true)),
                new ShotReportColumn(_testRuns, "Test Runs", -80, s => s.Details.TestRuns.ToString(false, false, true)),
                new ShotReportColumn(_frequency, "Frequency", -80, s => s.Details.Frequency.ToString(false, false, true)),
                new ShotReportColumn(_testPhase, "Test Phase", 80, s => s.Details.TestPhaseActive.GetDescription()),
                new ShotReportColumn(_applyTo, "Apply to", 80, s => s.Details.ApplyTo.GetDescription()),
                new ShotReportColumn(_waveForm, "Wave form", 80, s => s.Details.WaveForm.GetDescription()),
                new ShotReportColumn(_percentOf, "Percent Of", -80, s => s.Details.PercentOf.ToString(false, false, true)),
                new ShotReportColumn(_harmonicNo, "Harmonic No.", 20, s => s.Details.HarmonicIndex.ToString()),
                new ShotReportColumn(_phaseShift, "Phase Shift", -80, s => s.Details.PhaseShift.ToString(false, false, true)),
                new ShotReportColumn(_vL1_Amplitude, "V L1(Magnetiude)", -80, s => s.Details.VL1_Amplitude.ToString(false, false, true)),
                new ShotReportColumn(_vL1_Phase, "V L1(Angle)", -80, s => s.Details.VL1_Phase.ToString(false, false, true)),
                new ShotReportColumn(_vL2_Amplitude, "V L2(Magnetiude)", -80, s => s.Details.VL2_Amplitude.ToString(false, false, true)),
                new ShotReportColumn(_vL2_Phase, "V L2(Angle)", -80, s => s.Details.VL2_Phase.ToString(false, false, true)),
                new ShotReportColumn(_vL3_Amplitude, "V L3(Magnetiude)", -80, s => s.Details.VL3_Amplitude.ToString(false, false, true)),
                new ShotReportColumn(_vL3_Phase, "V L3(Angle)", -80, s => s.Details.VL3_Phase.ToString(false, false, true)),
                new ShotReportColumn(_iL1_Amplitude, "I L1(Magnetiude)", -80, s => s.Details.IL1_Amplitude.ToString(false, false, true)),
                new ShotReportColumn(_iL1_Phase, "I L1(Angle)", -80, s => s.Details.IL1_Phase.ToString(false, false, true)),
                new ShotReportColumn(_iL2_Amplitude, "I L2(Magnetiude)", -80, s => s.Details.IL2_Amplitude.ToString(false, false, true)),
                new ShotReportColumn(_iL2_Phase, "I L2(Angle)", -80, s => s.Details.IL2_Phase.ToString(false, false, true)),
                new ShotReportColumn(_iL3_Amplitude, "I L3(Magnetiude)", -80, s => s.Details.IL3_Amplitude.ToString(false, false, true)),
                new ShotReportColumn(_iL3_Phase, "I L3(Angle)", -80, s => s.Details.IL3_Phase.ToString(false, false, true)),
                new ShotReportColumn(_cosPhiL1, "Cos φ L1", -80, s => s.Details.CosPhiL1.ToString(false, false, true)),
                new ShotReportColumn(_cosPhiL2, "Cos φ L2", -80, s => s.Details.CosPhiL2.ToString(false, false, true)),
                new ShotReportColumn(_cosPhiL3, "Cos φ L3", -80, s => s.Details.CosPhiL3.ToString(false, false, true)),
                new ShotReportColumn(_apparentPowerL1, "Apparent Power L1", -80, s => s.Details.ApparentPowerL1.ToString(false, false, true)),
                new ShotReportColumn(_apparentPowerL2, "Apparent Power L2", -80, s => s.Details.ApparentPowerL2.ToString(false, false, true)),
                new ShotReportColumn(_apparentPowerL3, "Apparent Power L3", -80, s => s.Details.ApparentPowerL3.ToString(false, false, true)),
                new ShotReportColumn(_apparentPower3Ph, "Apparent Power 3Ph", -80, s => s.Details.ApparentPower3Ph.ToString(false, false, true)),
                new ShotReportColumn(_activePowerL1, "Active Power L1", -80, s => s.Details.ActivePowerL1.ToString(false, false, true)),
                new ShotReportColumn(_activePowerL2, "Active Power L2", -80, s => s.Details.ActivePowerL2.ToString(false, false, true)),
                new ShotReportColumn(_activePowerL3, "Active Power L3", -80, s => s.Details.ActivePowerL3.ToString(false, false, true)),
                new ShotReportColumn(_activePower3Ph, "Active Power 3Ph", -80, s => s.Details.ActivePower3Ph.ToString(false, false, true)),
                new ShotReportColumn(_reActivePowerL1, "Reactive Power L1", -80, s => s.Details.ReActivePowerL1.ToString(false, false, true)),
                new ShotReportColumn(_reActivePowerL2, "Reactive Power L2", -80, s => s.Details.ReActivePowerL2.ToString(false, false, true)),
                new ShotReportColumn(_reActivePowerL3, "Reactive Power L3", -80, s => s.Details.ReActivePowerL3.ToString(false, false, true)),
                new ShotReportColumn(_reActivePower3Ph, "Reactive Power 3Ph", -80, s => s.Details.ReActivePower3Ph.ToString(false, false, true)),
            };
        }

        /// <summary>
        /// Writes the shot test section. Nothing is written, not even the header, when every shot
        /// table is empty. Each fault type with rows gets its own level 3 section, containing a
        /// table, one signal view per row, and the impedance image, as selected.
        /// </summary>
        public void __________ShotTable_SignalView_Impedance()
        {
            // The scan stops at the first non-empty table. For example, with tables of 0, 3 and 5
            // rows it checks the first two and stops.
            bool haveShot = false;
            for (int i = 0; i < FaultTypeCount && !haveShot; i++)
                haveShot = DtblShot[i].Rows.Count != 0;
            if (!haveShot) return;

            // The shot test options are read once here and used for every fault type in the loop
            // below.
            var shotTest = ReportForm.Test_Results.Shot_Test;
            var docSettings = ReportForm.ReportDocumentSettings;

            // The saved column visibility is loaded only when the table itself is requested.
            if (shotTest.Table) GetActiveColumnsOfDtblShot();

            AddTransducerReportHeader("Shot Test: ", LevelIncludeNumber.H2);

            // The "Shot Test" header is written before this check. When none of table, signal view
            // or impedance plane is selected, the section stays as a bare heading.
            if (!(shotTest.Table || shotTest.Signal_view || shotTest.Impedance_Plane)) return;

            // The loop index is also the fault type value. The description cast and the image file
            // name below depend on table i belonging to TransducerFaultTypes value i.
            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
            {
                if (DtblShot[faultType].Rows.Count == 0) continue;

                // The heading shows the enum description of the fault type, for example the
                // description of value 0 for table 0.
                AddTransducerReportHeader("Shot Test: Input Quantity " + ((TransducerFaultTypes)faultType).GetDescription(), LevelIncludeNumber.H3);

                if (shotTest.Table)
                {
                    //Check user comments
                    bool haveComment = false;
                    // The comment column is added only when _userComment is on and at least one
                    // row in this fault type has a non-empty comment. The scan stops at the first
                    // comment it finds.
                    for (int r = 0; r < DtblShot[faultType].Rows.Count && _userComment && !haveComment; r++)
                        haveComment = !string.IsNullOrEmpty((DtblShot[faultType].Rows[r][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as TransducerTestPointElement).UserComment.SText);

                    // Only the visible columns are kept, in list order. The header, row and width
                    // lists below are built from this same filtered list so their lengths match.
                    List<ShotReportColumn> columns = GetShotReportColumns().Where(col => col.Visible).ToList();

                    RA_inputData.Clear();

                    //Header
                    List<string> header = new List<string> { "Row" };
                    // Every header starts with Row and ends with Result. For example, with only
                    // Input Value and Output Nom visible, the header is Row, Input Value, Output
                    // Nom, Result, plus User Comment when haveComment is true.
                    header.AddRange(columns.Select(col => col.Header));
                    header.Add("Result");
                    if (haveComment) header.Add("User Comment");
                    RA_inputData.Add(header);

                    //Rows
                    for (int r = 0; r < DtblShot[faultType].Rows.Count; r++)
                    {
                        // Report rows read the point element from colObject, not from the display
                        // cells, so they show the element's current values.
                        TransducerTestPointElement tpe = DtblShot[faultType].Rows[r][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as TransducerTestPointElement;
                        // Row numbers in the table start at 1.
                        List<string> row = new List<string> { (r + 1).ToString() };
                        // Each visible column turns the point into text through its Value
                        // delegate, giving one cell per header entry between Row and Result.
                        row.AddRange(columns.Select(col => col.Value(tpe)));
                        // The Result cell is the description of the point's State.
                        row.Add(tpe.State.GetDescription());
                        // When the comment column is on, every row gets a cell, and rows without a
                        // comment get whatever UserComment.ToString returns for an empty value.
                        if (haveComment) row.Add(tpe.UserComment.ToString(false, false, true));
                        RA_inputData.Add(row);
                    }

                    //Widths
                    List<int> widths = new List<int> { -20 };
                    // The width list has to have the same length as the header. It holds -20 for
                    // Row, one width per visible column, -80 for Result and 100 for User Comment.
                    // With two visible columns and no comment it has four entries.
                    widths.AddRange(columns.Select(col => col.Width));
                    widths.Add(-80);
                    if (haveComment) widths.Add(100);

                    // This builder receives the header and body fonts and treats the first row of
                    // RA_inputData as the header row.
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddTable_RowHeader1(docSettings.FontsHeaders, docSettings.FontsBody, true, RA_inputData, widths.ToArray()));
                }

                if (shotTest.Signal_view)
                    for (int r = 0; r < DtblShot[faultType].Rows.Count; r++)
                    {
                        // Each row of the fault type gets its own H5 heading, and the heading text
                        // uses the zero-based index r.
                        AddTransducerReportHeader("Signal view of Row: " + r.ToString(), LevelIncludeNumber.H5);
                        // The signal view images are looked up by the key "Shot{faultType}_{row}".
                        // For example, row 2 of fault type 1 uses "Shot1_2", so the images must be
                        // saved under the same scheme.
                        ___ReportForm_Test_Results_Final_Shots_Signal_View("Shot" + faultType.ToString() + "_" + r.ToString());
                    }

                // The image path is ImagePath + Type + "_ImpedanceViewShot" + faultType + "." +
                // ImageType. After InitialData, Type is Transducer, so for fault type 1 the file
                // name begins Transducer_ImpedanceViewShot1. The image has to be written under
                // that name before the report is built.
                if (shotTest.Impedance_Plane)
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewShot" + faultType.ToString() + "." + docSettings.ImageType, docSettings.CharacteristicImageWidth, true));
            }
        }

        /// <summary>
        /// Reads the show/hide file for the shot table. A missing file, or a root element that is
        /// not "&lt;Type&gt;Shot", keeps the current flags. Unknown elements are ignored.
        /// bool.Parse throws on any value other than true or false.
        /// </summary>
        private void GetActiveColumnsOfDtblShot()
        {
            // The file lives in AutoSaveFolder and is named from Type plus "Shot", which is
            // TransducerShot after InitialData, followed by the show/hide extension.
            string fileName = AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention;
            if (!File.Exists(fileName)) return;

            // XDocument.Load throws on a file that is not well-formed XML. There is no catch here,
            // so the exception reaches the report caller.
            XDocument document = XDocument.Load(fileName);
            // The explicit cast requires the document's first node to be an element. A comment or
            // processing instruction before the root would make the cast throw.
            XElement root = (XElement)document.FirstNode;
            if (root.Name.ToString() != Type.ToString() + "Shot") return;

            // Each sibling is cast to XElement. Whitespace is not kept by XDocument.Load by
            // default, so in a normal file all siblings are elements, and the loop ends when
            // NextNode is null.
            for (XElement element = (XElement)root.FirstNode; element != null; element = (XElement)element.NextNode)
                switch (element.Name.LocalName)
                {
                    case "Assessment": _assessment = bool.Parse(element.Value); break;
                    case "InputValue": _inputValue = bool.Parse(element.Value); break;
                    case "InputValueSign": _inputValueSign = bool.Parse(element.Value); break;
                    case "OutputNom": _outputNom = bool.Parse(element.Value); break;
                    case "OutputMin": _outputMin = bool.Parse(element.Value); break;
                    case "OutputMax": _outputMax = bool.Parse(element.Value); break;
                    case "OutputAct": _outputAct = bool.Parse(element.Value); break;
                    case "OutputDev": _outputDev = bool.Parse(element.Value); break;
                    case "TestRuns": _testRuns = bool.Parse(element.Value); break;
                    case "Frequency": _frequency = bool.Parse(element.Value); break;
                    case "TestPhase": _testPhase = bool.Parse(element.Value); break;
                    case "ApplyTo": _applyTo = bool.Parse(element.Value); break;
                    case "WaveForm": _waveForm = bool.Parse(element.Value); break;
                    case "PercentOf": _percentOf = bool.Parse(element.Value); break;
                    case "HarmonicNo": _harmonicNo = bool.Parse(element.Value); break;
                    case "PhaseShift": _phaseShift = bool.Parse(element.Value); break;
                    case "VL1_Amplitude": _vL1_Amplitude = bool.Parse(element.Value); break;
                    case "VL1_Phase": _vL1_Phase = bool.Parse(element.Value); break;
                    case "VL2_Amplitude": _vL2_Amplitude = bool.Parse(element.Value); break;
                    case "VL2_Phase": _vL2_Phase = bool.Parse(element.Value); break;
                    case "VL3_Amplitude": _vL3_Amplitude = bool.Parse(element.Value); break;
                    case "VL3_Phase": _vL3_Phase = bool.Parse(element.Value); break;
                    case "IL1_Amplitude": _iL1_Amplitude = bool.Parse(element.Value); break;
                    case "IL1_Phase": _iL1_Phase = bool.Parse(element.Value); break;
                    case "IL2_Amplitude": _iL2_Amplitude = bool.Parse(element.Value); break;
                    case "IL2_Phase": _iL2_Phase = bool.Parse(element.Value); break;
                    case "IL3_Amplitude": _iL3_Amplitude = bool.Parse(element.Value); break;
                    case "IL3_Phase": _iL3_Phase = bool.Parse(element.Value); break;
                    case "CosPhiL1": _cosPhiL1 = bool.Parse(element.Value); break;
                    case "CosPhiL2": _cosPhiL2 = bool.Parse(element.Value); break;
                    case "CosPhiL3": _cosPhiL3 = bool.Parse(element.Value); break;
                    case "ApparentPowerL1": _apparentPowerL1 = bool.Parse(element.Value); break;
                    case "ApparentPowerL2": _apparentPowerL2 = bool.Parse(element.Value); break;
                    case "ApparentPowerL3": _apparentPowerL3 = bool.Parse(element.Value); break;
                    case "ApparentPower3Ph": _apparentPower3Ph = bool.Parse(element.Value); break;
                    case "ActivePowerL1": _activePowerL1 = bool.Parse(element.Value); break;
                    case "ActivePowerL2": _activePowerL2 = bool.Parse(element.Value); break;
                    case "ActivePowerL3": _activePowerL3 = bool.Parse(element.Value); break;
                    case "ActivePower3Ph": _activePower3Ph = bool.Parse(element.Value); break;
                    case "ReActivePowerL1": _reActivePowerL1 = bool.Parse(element.Value); break;
                    case "ReActivePowerL2": _reActivePowerL2 = bool.Parse(element.Value); break;
                    case "ReActivePowerL3": _reActivePowerL3 = bool.Parse(element.Value); break;
                    case "ReActivePower3Ph": _reActivePower3Ph = bool.Parse(element.Value); break;
                    case "UserComment": _userComment = bool.Parse(element.Value); break;
                    default: break;
                }
        }

        #endregion

        #region //Methods - Override

        /// <summary>
        /// After the base clear, DeviceError is put into the NumberWithEmptyandNowIsEmpty text
        /// mode. ApplySingleTest and CalculateMagneticCursorShape_Normal set the same mode on the
        /// cursor.
        /// </summary>
        protected override void ClearPoint(BaseTestPointElement btpe)
        {
            base.ClearPoint(btpe);
            (btpe as TransducerTestPointElement).DeviceError.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
        }

        public override void AfterLoad(bool forReport)
        {
            // The view type is forced before the base load. This means files saved with another
            // view type still open in zoom and impedance mode.
            CharacteristicViewData.Type = CharacteristicViewTypes.ZoomMode_And_Impedance;
            // The ignored characteristic is loaded after the view type is forced and before the
            // base load, so the base sees both.
            LoadIgnoreCharacteristic();
            base.AfterLoad(forReport);
        }

        /// <summary>
        /// The base creates the RIO objects first. The room type and block order are then applied
        /// on top.
        /// </summary>
        protected override void InitRioObjects(NewArgumentParameters newArgument)
        {
            base.InitRioObjects(newArgument);
            // The room type is set before OrderBlocks so that the blocks are ordered for a
            // transducer room.
            RioData.RoomRioType = RioTypes.Transducer;
            RioData.OrderBlocks();
        }

        public override void InitialData(NewArgumentParameters newArgument)
        {
            // Type and the global setting must be set before base.InitialData, because the base
            // initialisation reads them through the Init* overrides.
            Type = ControllerRoomTypes.Transducer;
            UpdateGlobalSetting(newArgument.GlobalSetting);
            // The harmonic list is built here, before the base initialisation, so HarmonicOrders
            // exists when the base path reaches code that reads it.
            UpdateHarmonicList();
            base.InitialData(newArgument);
        }

        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            // The first call creates the global setting from the template or from defaults. Later
            // calls overwrite the existing object only when byTemplate is set, so references to it
            // that other objects hold stay valid.
            if (GlobalSetting == null)
                GlobalSetting = byTemplate ? Global.SWS.Settings.GlobalSettingsPackage.TransducerGlobalSettings.Clone() as GlobalSetting : new GlobalSetting(ReportAndSettingTypes.Transducer);
            else if (byTemplate)
                GlobalSetting.Copy(Global.SWS.Settings.GlobalSettingsPackage.TransducerGlobalSettings);
        }

        /// <summary>
        /// The base creates the common data sources first. The values below then override the
        /// search, interval and load amplitude formats for the transducer room.
        /// </summary>
        protected override void InitDataSourcesAndVariables()
        {
            base.InitDataSourcesAndVariables();

            // Default search settings: absolute resolution 0.5 in current format, relative
            // resolution as a percent, and search interval 0.2 in current format.
            AbsoluteSearchResolution.FormatType = FormatTypes.Current;
            AbsoluteSearchResolution.Value = 0.5;
            RelativeSearchResolution.FormatType = FormatTypes.Percent;
            SearchInterval.FormatType = FormatTypes.Current;
            SearchInterval.Value = 0.2;
            ILoadAmplitude.FormatType = FormatTypes.Current;

            // One table is created per fault type, named "DTBLShot0", "DTBLShot1" and so on. Every
            // table gets the same columns in the same order.
            DtblShot = new List<DataTable>();
            // The table names run from DTBLShot0 to DTBLShot{FaultTypeCount-1}. With three fault
            // types they would be DTBLShot0, DTBLShot1 and DTBLShot2.
            for (int i = 0; i < FaultTypeCount; i++)
                DtblShot.Add(new DataTable("DTBLShot" + i.ToString()));

            foreach (DataTable table in DtblShot)
            {
                // The first two columns, image and assessment, come before the
                // ShotTableColumnNames columns. SaveShotPrimitives depends on this offset of 2.
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                // Every value column is typed object. Cells hold the point's own Content and enum
                // objects, not formatted strings, so the grid and SaveShotPrimitives can cast them
                // back to their types.
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colInputValue.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colInputValueSign.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colOutputNom.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colOutputMin.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colOutputMax.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colOutputAct.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colOutputDev.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colOutputDevAbs.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colOutputDeviceError.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colTestRuns.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colFrequency.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colTestPhaseActive.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colApplyTo.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colWaveForm.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colPercentOf.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colHarmonicIndex.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colPhaseShift.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colVL1_Amplitude.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colVL1_Phase.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colVL2_Amplitude.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colVL2_Phase.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colVL3_Amplitude.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colVL3_Phase.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIL1_Amplitude.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIL1_Phase.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIL2_Amplitude.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIL2_Phase.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIL3_Amplitude.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colIL3_Phase.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colCosPhiL1.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colCosPhiL2.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colCosPhiL3.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colApparentPowerL1.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colApparentPowerL2.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colApparentPowerL3.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colApparentPower3Ph.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colActivePowerL1.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colActivePowerL2.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colActivePowerL3.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colActivePower3Ph.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colReActivePowerL1.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colReActivePowerL2.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colReActivePowerL3.ToString(), typeof(object));
                table.Columns.Add(ShotTableColumnNames.colReActivePower3Ph.ToString(), typeof(object));
                // colObject holds the TransducerTestPointElement itself. Reports, drawing and
                // saving read the point back from this column, not from the display cells.
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            // Holds one manual selection flag per fault type, and all of them start off.
            SequenceFaultTypeManualSelection = new List<bool>();
            for (int i = 0; i < FaultTypeCount; i++)
                SequenceFaultTypeManualSelection.Add(false);

            // The prefault current amplitude and angle both start as fixed values.
            PreFaultCurrentAmplitudeIsFixedCurrent = true;
            PreFaultCurrentAngleIsFixedAngle = true;

            // ITest is limited to between -1e16 and 1e16 and can be linked to an XRIO parameter
            // through the context menu.
            ITest = new Content(GlobalSetting, FormatTypes.D, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin) { CanLinkToXRIO = true, DefaultSelectionBackColor = Color.White, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ITest" };

            // The maximum fault time defaults to the absolute type. CalculateMaxFaultTime, called
            // from UpdateTest, uses it for each shot.
            MaxFaultTimeType = MaxFaultTimeTypes.Absolute;

            // SetMinMaxOfContet in this class reads TestNear.FrameList[1]. TestNear must therefore
            // already have its fault frame when this runs.
            SetMinMaxOfContet();
            // Links are refreshed after ITest is created, so an ITest linked to XRIO gets its
            // linked value.
            UpdateLinks();
            // -1 means no row is selected in any of the tables.
            ShotSelectedIndex = -1;
            PDSelectedIndex = -1;
            CheckSelectedIndex = -1;
            SearchSelectedIndex = -1;
            StabilitySelectedIndex = -1;

            // This list of default values per fault type has 15 entries.
            AddfaultTypeAndAngle = new List<double> { 0, 0, 0, 0, 0, 0, 0, 0, 75, 75, 0, 1, 0, 1, 0 };
        }

        /// <summary>
        /// UpdateValueByLink is given the whole controller and refreshes the values of its linked
        /// fields from XRIO.
        /// </summary>
        protected override void UpdateLinks()
        {
            QuareLia.Utilities.UpdateValueByLink(this);
        }

        /// <summary>
        /// The base hardware setup runs first. The assignments below need at least six voltage and
        /// six current channels, ten binary inputs and four binary outputs in the lists the base
        /// creates.
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            base.InitHardwareConfiguration();

            //Update Analog Output
            {
                // Outputs are rotated by 120 degrees. Only the first three voltage and current
                // channels drive L1 to L3; channels 3 to 5 are targeted at F.
                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.Rotate120;
                HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Rotate120;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VL1E;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.VL2E;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.VL3E;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.F;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.F;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.F;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IL1;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.IL2;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.IL3;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.F;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.F;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.F;

                // Each label is the description of the target it was just given, so the label and
                // the target of a channel cannot disagree after this method.
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.VL1E.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.VL2E.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.VL3E.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.F.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.F.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.F.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.IL1.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.IL2.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.IL3.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.F.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.F.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.F.GetDescription();
            }

            //Update Binary Input
            {
                // Binary inputs 8 and 9 are normally-closed inputs used for End Test and Reset.
                // The indices assume that the hardware has at least 10 binary inputs.
                HardwareData.BinaryInputConfig.ContactDataList[8].Label = BinaryInputContactTargets.EndTest.GetDescription();
                // Target, contact type and displayed type are all set, so the input works as
                // normally closed and is also shown that way.
                HardwareData.BinaryInputConfig.ContactDataList[8].Target = BinaryInputContactTargets.EndTest;
                HardwareData.BinaryInputConfig.ContactDataList[8].Type = BinaryInputContactTypes.Normal_Closed;
                HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinaryType = BinaryInputActualType.Normal_Closed_Type;

                HardwareData.BinaryInputConfig.ContactDataList[9].Label = BinaryInputContactTargets.Reset.GetDescription();
                HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Reset;
                HardwareData.BinaryInputConfig.ContactDataList[9].Type = BinaryInputContactTypes.Normal_Closed;
                HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.Normal_Closed_Type;
            }

            //Update Binary Output
            {
                // Only binary output 0 is used, as the operation indicator; outputs 1 to 3 are set
                // to None.
                HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.OperationIndicator;
                // Outputs 1 to 3 get the Not_Used target, and their labels below carry its
                // description.
                HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Not_Used;
                HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Not_Used;
                HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Not_Used;
                HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.OperationIndicator.GetDescription();
                HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
                HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
                HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            }

            // ShowActualValue is turned on before the channel mapping is rebuilt.
            HardwareData.ShowActualValue = true;
            // This runs after the channel targets are set, so that the software to hardware
            // channel mapping uses them.
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }

        public override void InitImpedanceViewCurveList()
        {
            // The base list setup runs first. After the axis defaults, the RIO graphic is
            // generated, so that the function point lists read below are filled.
            base.InitImpedanceViewCurveList();
            // These are the default axis limits. UpdateGraphVisibility replaces them from the
            // active function once a point test is shown.
            CharacteristicViewXAxisMin = 0;
            CharacteristicViewXAxisMax = 209.57;
            CharacteristicViewYAxisMin = 0;
            CharacteristicViewYAxisMax = 0.022;

            //Update Rio
            RioData.Transducer.GenerateGraphic();

            //Fill ImpedanceView
            GraphCurveList = new CurveList();

            //MainLineItem
            MainLineItem = new LineItem("Main");
            // The main characteristic is drawn as a plain blue anti-aliased line without point
            // symbols.
            MainLineItem.Symbol.Type = SymbolType.None;
            MainLineItem.Line.Color = Color.Blue;
            MainLineItem.Line.IsAntiAlias = true;

            //UpperBandLineItem
            UpperBandLineItem = new LineItem("Upper Band");
            // Both tolerance bands use the same style: dark green, custom dash of 4 on and 3 off,
            // width 0.5 and no symbols. The two bands look identical and differ only by their
            // points.
            UpperBandLineItem.Line.Color = Color.DarkGreen;
            UpperBandLineItem.Symbol.Type = SymbolType.None;
            UpperBandLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
            UpperBandLineItem.Line.IsAntiAlias = true;
            UpperBandLineItem.Line.DashOn = 4;
            UpperBandLineItem.Line.DashOff = 3;
            UpperBandLineItem.Line.Width = 0.5f;

            //LowerbandLineItem
            LowerbandLineItem = new LineItem("Lower band");
            LowerbandLineItem.Line.Color = Color.DarkGreen;
            LowerbandLineItem.Symbol.Type = SymbolType.None;
            LowerbandLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
            LowerbandLineItem.Line.IsAntiAlias = true;
            LowerbandLineItem.Line.DashOn = 4;
            LowerbandLineItem.Line.DashOff = 3;
            LowerbandLineItem.Line.Width = 0.5f;


            //TopLineItem
            TopLineItem = new LineItem("Top");
            // Top and bottom limits are red dashed lines without symbols.
            TopLineItem.Symbol.Type = SymbolType.None;
            TopLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;
            TopLineItem.Line.Color = Color.Red;

            //BottomLineItem
            BottomLineItem = new LineItem("Bottom");
            BottomLineItem.Symbol.Type = SymbolType.None;
            BottomLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;
            BottomLineItem.Line.Color = Color.Red;

            //Initial Zone PPL
            MainLineItem.Points = (RioData.Transducer.ChildBlocks[0] as QuareLia.Rio.TransducerFunction).PPL_MainCharacteristic;
            // The first child block is used as the start function. It must be a
            // TransducerFunction, because the as cast would give null and reading its lists would
            // then throw. The line items hold the function's own PointPairList objects, not
            // copies.
            UpperBandLineItem.Points = (RioData.Transducer.ChildBlocks[0] as QuareLia.Rio.TransducerFunction).PPL_UpperBandCharacteristic;
            LowerbandLineItem.Points = (RioData.Transducer.ChildBlocks[0] as QuareLia.Rio.TransducerFunction).PPL_LowerbandCharacteristic;
            TopLineItem.Points = (RioData.Transducer.ChildBlocks[0] as QuareLia.Rio.TransducerFunction).PPL_TopHorizontalLine;
            BottomLineItem.Points = (RioData.Transducer.ChildBlocks[0] as QuareLia.Rio.TransducerFunction).PPL_BottomHorizontalLine;

            // Curves go into the list in this order: main, upper band, lower band, top, bottom.
            // The cursor and the shot markers follow them.
            CharacteristicViewCurveListAddAndAntiAlias(MainLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(UpperBandLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(LowerbandLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(TopLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(BottomLineItem);

            //Add Curve To ImpedanceView
            allPoints = new List<double>();

            // The cursor is added after the characteristic curves and before the shots, so it is
            // drawn in that order in the curve list.
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCursor.LineItem);
            // Markers of all fault types are added here. UpdateGraphVisibility then decides which
            // of them are shown.
            for (int ftIndex = 0; ftIndex < FaultTypeCount; ftIndex++)
                for (int index = 0; index < DtblShot[ftIndex].Rows.Count; index++)
                {
                    // The point is read from colObject with a direct cast, so every row must hold
                    // a TransducerTestPointElement there.
                    TransducerTestPointElement tpe = ((TransducerTestPointElement)DtblShot[ftIndex].Rows[index][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);
                    CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem);
                }
            UpdateGraphVisibility();
        }

        protected override void InitTestNear()
        {
            // The frames are added in a fixed order: index 0 is prefault, 1 is fault and 2 is post
            // fault. UpdateTest, ShowErrorSetting and ___ReportForm_Test_Settings_Other read them
            // by these indices.
            TestNear.HavePreFault = true;
            //Prefault
            _Frame Prefault = new _Frame("Prefault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            // HavePreFault is set before the first frame is added.
            TestNear.AddFrame(Prefault);
            //Just first Frag
            _BaseFrag PreFaultFirstFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            // Each frame's first frag is created with the true flag, and later frags in the same
            // frame with false. UpdateTest reads the true-flag frag as FragMain.
            Prefault.AddFrag(PreFaultFirstFrag);
            //Update TriggerSetting For Pre-Fault Frame
            Prefault.TriggerSetting.TimeOut.Value = 0.1;
            Prefault.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut;

            //Fault
            _Frame Fault = new _Frame("Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(Fault);

            //First Frag
            _BaseFrag FaultFirstFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            // Only the fault frame's first frag is switched to the Transducer analog output mode.
            FaultFirstFrag.AnalogeOutputMode = AnalogOutputModes.Transducer;
            Fault.AddFrag(FaultFirstFrag);

            //TriggerSetting for Fault frame
            Fault.TriggerSetting.TimeOut.Value = 1.5;
            // The fault frame ends on a timeout of 1.5 or on a binary input condition, whichever
            // its termination type evaluates. Condition 0 is set, and the delay after trigger is
            // linked to the XRIO trip time parameter.
            Fault.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut_and_BinaryInput;
            Fault.TriggerSetting.Conditions[0] = QuareLia.DataManager.Trigger.TriggerConditions._0110;
            Fault.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME");

            //Update VectorView
            for (int TabPage = 0; TabPage < VectorViewData.Count; TabPage++)
                for (int channel = 0; channel < VectorViewData[TabPage].Count; channel++)
                {
                    // The vector view scales are set for every tab and channel before the first
                    // fault frag is updated.
                    VectorViewData[TabPage][channel].txt_V = 80;
                    VectorViewData[TabPage][channel].txt_A = 0.0000001;
                }

            // The first fault frag is updated with all change references, after the vector view
            // scales have been set.
            FaultFirstFrag.UpdateValue(null, false, TransducerMeterChangedRefrences.All);
            //Second Frag
            _BaseFrag FaultSecondFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            // The second and third fault frags become FragList[1] and FragList[2]. UpdateTest
            // takes them as the test frag and the fail frag.
            Fault.AddFrag(FaultSecondFrag);

            //Third Frag
            _BaseFrag FaultThirdFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
            Fault.AddFrag(FaultThirdFrag);

            //Post-Fault
            _Frame PostFault = new _Frame("Post Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(PostFault);
            //Just first Frag
            _BaseFrag PostFaultFirstFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            // The post fault frame mirrors the prefault frame: one frag, and timeout termination
            // at 0.1.
            PostFault.AddFrag(PostFaultFirstFrag);
            //Update TriggerSetting For Post-Fault Frame
            PostFault.TriggerSetting.TimeOut.Value = 0.1;
            PostFault.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.TimeOut;

            #region //Initial Magnetic
            // The cursor and final test info are loaded only after all frames and frags exist, so
            // that they see the complete test.
            MagneticCursor.TestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            #endregion

            // The final test info is given ControllerRoomTypes.Transducer directly, while the
            // cursor is given Type. Both are the same value after InitialData sets Type.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.Transducer, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        public override void InitSignalViewSaveLoad()
        {
            // A new signal view object is created and validated first, and its defaults are
            // overwritten after that.
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);
            ValidationSignalViewData();
            // The time window runs from -0.1 to 1.6. 1.6 is the sum of the prefault timeout 0.1
            // and the fault timeout 1.5 set in InitTestNear.
            SignalViewData.Tmin = -0.1;
            SignalViewData.Tmax = 1.6;
            SignalViewData.C1Time = -0.1;
            SignalViewData.C2Time = 1.6;
            SignalViewData.C3Time = -0.1;
            // The derived cursor differences use the values above: C4 = 1.6 - (-0.1) = 1.7, C5 =
            // -0.1 - 1.6 = -1.7, and C6 = -0.1 - (-0.1) = 0.
            SignalViewData.C4Time = SignalViewData.C2Time - SignalViewData.C1Time;
            SignalViewData.C5Time = SignalViewData.C3Time - SignalViewData.C2Time;
            SignalViewData.C6Time = SignalViewData.C1Time - SignalViewData.C3Time;

            // A diagram may be missing from ZedgraphData, so each one is checked before its scale
            // is set.
            if (SignalViewData.ZedgraphData[SignalViewDiagrams.IvAm_DI_BU] != null)
            {
                SignalViewData.ZedgraphData[SignalViewDiagrams.IvAm_DI_BU].Ymin = -98.79609;
                SignalViewData.ZedgraphData[SignalViewDiagrams.IvAm_DI_BU].Ymax = 99.24516;
                SignalViewData.ZedgraphData[SignalViewDiagrams.IvAm_DI_BU].Visibility = true;
            }

            if (SignalViewData.ZedgraphData[SignalViewDiagrams.BinaryOutput] != null)
            {
                SignalViewData.ZedgraphData[SignalViewDiagrams.BinaryOutput].Ymin = -0.0055;
                SignalViewData.ZedgraphData[SignalViewDiagrams.BinaryOutput].Ymax = 0.00552;
                SignalViewData.ZedgraphData[SignalViewDiagrams.BinaryOutput].Visibility = true;
            }

            if (SignalViewData.ZedgraphData[SignalViewDiagrams.BinaryInput] != null)
            {
                SignalViewData.ZedgraphData[SignalViewDiagrams.BinaryInput].Visibility = true;
            }
            // The signal view is set to 10 periods.
            SignalViewData.NumberOfPeriod = 10;

            // All signal titles are reset to "Not Used" first. Only the first two are named, which
            // assumes at least two entries.
            for (int i = 0; i < SignalViewData.ShowActualSignalsInDiagrams.Count; i++)
                SignalViewData.ShowActualSignalsInDiagrams[i].SignalTitle = "Not Used";
            SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
            SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";
        }

        protected override void InitCharacteristicViewSaveLoad()
        {
            // A fresh view object replaces any earlier one, and the values below define the new
            // default view.
            CharacteristicViewData = new CharacteristicViewExtraData();
            // The impedance range is 0 to 209.57 on X and 0 to 0.0242 on Y. 0.0242 is 1.1 times
            // the 0.022 Y default in InitImpedanceViewCurveList.
            CharacteristicViewData.ImpXmin = 0;
            CharacteristicViewData.ImpXmax = 209.57;
            CharacteristicViewData.ImpYmin = 0;
            CharacteristicViewData.ImpYmax = 0.0242;
            // All zoom, pan, snap and optimise interaction modes start off.
            CharacteristicViewData.ImpZoomMode = false;
            CharacteristicViewData.ImpSelected_tActPoint = false;
            CharacteristicViewData.ImpAll_tActPoint = false;
            CharacteristicViewData.ImpSelected_zActPoint = false;
            CharacteristicViewData.ImpAll_zActPoint = false;
            CharacteristicViewData.ImpSelected_Zone = false;
            CharacteristicViewData.ImpAll_Zone = false;
            CharacteristicViewData.ImpAll_ShowZoneNumber = false;
            CharacteristicViewData.ImpRowNumber = false;
            CharacteristicViewData.ImpSnapToLine = false;
            CharacteristicViewData.ImpSnapToGrid = false;
            CharacteristicViewData.ImpOptimizeAll = false;
            CharacteristicViewData.ImpZoomDuringTest = false;
            CharacteristicViewData.ImpPanMode = false;

            // Shots, check lines and search lines are shown, with a cartesian grid and no polar
            // grid. UpdateGraphVisibility reads ImpShow_Tests_Shots to decide shot marker
            // visibility.
            CharacteristicViewData.ImpShow_Curve_Tolerance = true;
            CharacteristicViewData.ImpShow_Curve_LineAngle = true;
            CharacteristicViewData.ImpShow_Result_Reaches = true;
            CharacteristicViewData.ImpShow_Result_Shots = true;
            CharacteristicViewData.ImpShow_Tests_Shots = true;
            CharacteristicViewData.ImpShow_Tests_CheckLines = true;
            CharacteristicViewData.ImpShow_Tests_SearchLines = true;
            CharacteristicViewData.ImpShow_Grid_PolarGrid = false;
            CharacteristicViewData.ImpShow_Grid_CartesianGrid = true;
            CharacteristicViewData.ImpColor_BackGround = Color.White;
            CharacteristicViewData.ImpColor_Grid = Constants.GridColor;
            CharacteristicViewData.ImpColor_Tolerance = Constants.ToleranceColor;
            CharacteristicViewData.ImpColor_Characteristic_Tripping = Constants.TrippingColor;
            CharacteristicViewData.ImpColor_Characteristic_Starting = Constants.StartingColor;
            CharacteristicViewData.ImpColor_Characteristic_Extended = Constants.ExtendedColor;
            CharacteristicViewData.ImpColor_Characteristic_NonTripping = Constants.NonTrippingColor;
            // This is the view type that AfterLoad also forces, so new and loaded rooms open in
            // the same mode.
            CharacteristicViewData.Type = CharacteristicViewTypes.ZoomMode_And_Impedance;
        }

        protected override void InitCursor()
        {
            // The cursor starts at fault type 0. Its marker is a single magenta plus sign at (0,
            // 0).
            MagneticCursor = new TransducerTestPointElement(XRioData, HardwareData, GlobalSetting, 0);

            // The cursor marker is a magenta plus of size 12 at the origin. It moves when the
            // cursor position is set.
            MagneticCursor.Label = "Magnetic Cursor";
            MagneticCursor.LineItem = ZedGraphHelpers.NewLineItem("", new double[1] { 0 }, new double[1] { 0 }, Color.Magenta, SymbolType.Plus, 12, false);
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;
        }

        protected override void RefreshAllAfterHardwareConfigChange()
        {
            // The base refresh after a hardware change runs only when some fault type has a RIO
            // function.
            if (CheckActiveFaultType()) base.RefreshAllAfterHardwareConfigChange();
        }

        public override void RefreshAll()
        {
            // When no transducer function is defined at all, RefreshAll does nothing.
            if (CheckActiveFaultType()) base.RefreshAll();
        }

        /// <summary>
        /// Makes sure that the cursor's fault type has a RIO function. When it has none, the search
        /// goes down from the current type to 0, then up from 0. The first defined function is
        /// taken, and FaultType is synced to it while the shot selection is cleared. Returns false
        /// when no function is defined, and the callers then skip their refresh.
        /// </summary>
        private bool CheckActiveFaultType()
        {
            bool change = true;
            // When the cursor's own fault type has a function, the method returns true and changes
            // nothing.
            if (RioData.Transducer.Function((TransducerFunctionTypes)MagneticCursor.FaultType) == null)
            {
                change = false;
                // Example of the downward search: the cursor is at 3, and 3 and 2 have no function
                // but 1 has one. The search checks 2, then 1, and picks 1, setting both the
                // cursor's fault type and FaultType to 1.
                if (MagneticCursor.FaultType != 0)
                    for (int i = MagneticCursor.FaultType - 1; i >= 0 && !change; i--)
                        if (RioData.Transducer.Function((TransducerFunctionTypes)i) != null)
                        {
                            MagneticCursor.FaultType = i;
                            FaultType = i;
                            change = true;
                            ShotSelectedIndex = -1;
                        }
                // The upward search is bounded by the count of TransducerFunctionTypes, not
                // TransducerFaultTypes. It checks from 0 again, including types the downward pass
                // has already tested.
                if (!change)
                    for (int i = 0; i < EnumExtentions.Count(typeof(TransducerFunctionTypes)) && !change; i++)
                        if (RioData.Transducer.Function((TransducerFunctionTypes)i) != null)
                        {
                            MagneticCursor.FaultType = i;
                            FaultType = i;
                            change = true;
                            ShotSelectedIndex = -1;
                        }
            }

            return (change);
        }

        /// <summary>
        /// No bands or critical points are calculated for the transducer. The method returns at
        /// once and leaves pplBands as it is.
        /// </summary>
        public override void FindBandsAndCriticalPoints(BaseTestLineElement tle, List<PointPairList> pplBands)
        {
            return;
        }

        /// <summary>
        /// The base calculation is used unchanged for transducer points.
        /// </summary>
        public override void CalcTestPointTimes(BaseTestPointElement tpe)
        {
            base.CalcTestPointTimes(tpe);
        }

        public override void SetMagneticCursorPosition_FromPoint(PointPair point)
        {
            // The change reference is cleared so that positioning from a point does not re-apply a
            // pending parameter change.
            MagneticCursor.Details.ChangedRefrences = TransducerMeterChangedRefrences.None;
            // The reference is cleared before the base positioning runs, so the base works with
            // None.
            base.SetMagneticCursorPosition_FromPoint(point);
        }

        public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            // The base copies its shared data first. The transducer copy below then overwrites the
            // cursor with the shot's own values.
            base.SetMagneticCursorExtraData(tpe);
            TransducerTestPointElement ttpe = (tpe as TransducerTestPointElement);
            // Copy transfers the details first. Dev, Dev_Sec, DeviceError and the read-only colour
            // of OutputNom are then set from the shot explicitly.
            MagneticCursor.Copy(ttpe);
            MagneticCursor.OutputNom.ReadOnlyColor = tpe.OutputNom.ReadOnlyColor;
            MagneticCursor.Dev.Value = ttpe.Dev.Value;
            MagneticCursor.Dev_Sec.Value = ttpe.Dev_Sec.Value;
            MagneticCursor.DeviceError.Value = ttpe.DeviceError.Value;
        }

        protected override void RefreshAllLineItem()
        {
            base.RefreshAllLineItem();
        }

        /// <summary>
        /// Nothing is done here, so setting the fault type does not change any other magnetic
        /// element.
        /// </summary>
        protected override void SetFaultTypeOfOtherMagnetic() { return; }

        public override void OnRioChangeWhenTestIsClear()
        {
            // RIO changes are applied only when some function exists. Otherwise neither the
            // cursor, the tables nor the base are updated.
            if (CheckActiveFaultType())
            {
                // The cursor is recalculated whenever the RIO changes, even when the angle
                // calculation and output are unchanged.
                MagneticCursor.OnRioChanged();

                // A table whose function no longer exists in RIO is emptied. Otherwise its points
                // are recalculated, but only when the angle calculation or the output setting has
                // changed.
                for (int i = 0; i < DtblShot.Count; i++)
                    if (RioData.Transducer.Function((TransducerFunctionTypes)i) == null)
                        QuareLia.Utilities.DisposeClear(DtblShot[i].Rows);
                    else if (XRioData.XRio.Rio.Transducer.AngleCalculationOld != XRioData.XRio.Rio.Transducer.AngleCalculation || XRioData.XRio.Rio.Transducer.OutputOld != XRioData.XRio.Rio.Transducer.Output)
                        for (int r = 0; r < DtblShot[i].Rows.Count; r++)
                            (DtblShot[i].Rows[r][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as TransducerTestPointElement).OnRioChanged();

                // The current values are stored as the "old" ones, so the next RIO change
                // recalculates only on a new difference.
                XRioData.XRio.Rio.Transducer.AngleCalculationOld = XRioData.XRio.Rio.Transducer.AngleCalculation;
                XRioData.XRio.Rio.Transducer.OutputOld = XRioData.XRio.Rio.Transducer.Output;

                // The base handling runs last, after the cursor and all shot tables have been
                // updated.
                base.OnRioChangeWhenTestIsClear();
            }
        }

        protected override void ResetToDefaultStartConditionParameter()
        {
            base.ResetToDefaultStartConditionParameter();
            // After the base reset, IsSelectedFaultType is set to true.
            IsSelectedFaultType = true;
        }

        #region //Manual Test

        public override void ApplySingleTest(PointPair point)
        {
            base.ApplySingleTest(point);
            // After the base single test, DeviceError goes back to the empty mode, so the cursor
            // shows no error value until a new result sets one.
            MagneticCursor.DeviceError.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
        }

        public override void CalculateMagneticCursorShape_Normal(bool NotClearResultData = false)
        {
            // DeviceError is emptied before the base recalculates the cursor shape, so the base
            // sees an empty error value.
            MagneticCursor.DeviceError.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            base.CalculateMagneticCursorShape_Normal(NotClearResultData);
        }

        #endregion

        #region //Test Methods

        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            #region //Calculation
            TransducerTestPointElement ttpe = (tpe as TransducerTestPointElement);
            // UpdateTest runs first. It refreshes MaxX and the curves, loads the fault frags from
            // the point, and loads TestInfo, whose HaveError is checked on the next line.
            UpdateTest(test, ttpe);
            // A shot is either Error or Not_Tested here. With an error, the output limits and nominal
            // value become NaN and the times are not calculated.
            ttpe.State = test.HaveError || ttpe.TestInfo.HaveError ? TestState.Error : TestState.Not_Tested;
            if (ttpe.State == TestState.Error)
            {
                ttpe.OutputMinDouble = double.NaN;
                ttpe.OutputMaxDouble = double.NaN;
                ttpe.OutputNomDouble = double.NaN;
            }
            else CalcTestPointTimes(ttpe);

            //LineItem
            ttpe.LineItem.Symbol.Type = SymbolType.Circle;
            // Every shot marker is an anti-aliased circle of size 10 with a border width of 2.
            // DoChangeSizeScale is false.
            ttpe.LineItem.Symbol.IsAntiAlias = true;
            ttpe.LineItem.Symbol.Size = 10;
            // Gray means a normal shot and magenta means an error.
            ttpe.LineItem.Symbol.Border.Color = ttpe.State != TestState.Error ? Color.Gray : Color.Magenta;
            ttpe.LineItem.Symbol.Border.Width = 2;
            ttpe.LineItem.Symbol.DoChangeSizeScale = false;

            #endregion
        }

        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            // The as cast gives null if tpe is not a TransducerTestPointElement, and Copy below
            // expects a transducer point.
            TransducerTestPointElement orgTpe = (tpe as TransducerTestPointElement);

            // The stored shot is a new element built from the given point, so later cursor edits
            // do not change the table row.
            TransducerTestPointElement newTpe = new TransducerTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);
            // Copy takes over the values of the original point into the new one. The original
            // keeps its own objects for further cursor edits.
            newTpe.Copy(orgTpe);

            // The copy is recalculated against the given test, so its state, limits and marker
            // reflect that test and not the original.
            CalcShotPointValues(test, newTpe);

            DataRow dRow = DtblShot[faultType].NewRow();
            // The colUserComment and colObject cells refer to the same objects that the element
            // holds; the other cells store its values.
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (newTpe.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange);
            // After CalcShotPointValues the state is either Not_Tested or Error. The icon is
            // therefore notTested or outOfRange, and the other icons only appear for loaded shots.
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = newTpe.StateContent;
            dRow[ShotTableColumnNames.colInputValue.ToString()] = newTpe.InputValue;
            dRow[ShotTableColumnNames.colInputValueSign.ToString()] = newTpe.PWR_FACTOR_Sign;
            dRow[ShotTableColumnNames.colOutputNom.ToString()] = newTpe.OutputNom;
            dRow[ShotTableColumnNames.colOutputMin.ToString()] = newTpe.OutputMin;
            dRow[ShotTableColumnNames.colOutputMax.ToString()] = newTpe.OutputMax;
            dRow[ShotTableColumnNames.colOutputAct.ToString()] = newTpe.OutputAct;
            dRow[ShotTableColumnNames.colOutputDev.ToString()] = newTpe.Dev;
            dRow[ShotTableColumnNames.colOutputDevAbs.ToString()] = newTpe.Dev_Sec;
            dRow[ShotTableColumnNames.colOutputDeviceError.ToString()] = newTpe.DeviceError;
            dRow[ShotTableColumnNames.colTestRuns.ToString()] = newTpe.Details.TestRuns;
            dRow[ShotTableColumnNames.colFrequency.ToString()] = newTpe.Details.Frequency;
            dRow[ShotTableColumnNames.colTestPhaseActive.ToString()] = newTpe.Details.TestPhaseActive;
            dRow[ShotTableColumnNames.colApplyTo.ToString()] = newTpe.Details.ApplyTo;
            dRow[ShotTableColumnNames.colWaveForm.ToString()] = newTpe.Details.WaveForm;
            dRow[ShotTableColumnNames.colPercentOf.ToString()] = newTpe.Details.PercentOf;
            // The harmonic index is stored here as a string, while LoadXml stores it as an int.
            // SaveShotPrimitives parses either form through ToString.
            dRow[ShotTableColumnNames.colHarmonicIndex.ToString()] = newTpe.Details.HarmonicIndex.ToString();
            dRow[ShotTableColumnNames.colPhaseShift.ToString()] = newTpe.Details.PhaseShift;
            dRow[ShotTableColumnNames.colVL1_Amplitude.ToString()] = newTpe.Details.VL1_Amplitude;
            dRow[ShotTableColumnNames.colVL1_Phase.ToString()] = newTpe.Details.VL1_Phase;
            dRow[ShotTableColumnNames.colVL2_Amplitude.ToString()] = newTpe.Details.VL2_Amplitude;
            dRow[ShotTableColumnNames.colVL2_Phase.ToString()] = newTpe.Details.VL2_Phase;
            dRow[ShotTableColumnNames.colVL3_Amplitude.ToString()] = newTpe.Details.VL3_Amplitude;
            dRow[ShotTableColumnNames.colVL3_Phase.ToString()] = newTpe.Details.VL3_Phase;
            dRow[ShotTableColumnNames.colIL1_Amplitude.ToString()] = newTpe.Details.IL1_Amplitude;
            dRow[ShotTableColumnNames.colIL1_Phase.ToString()] = newTpe.Details.IL1_Phase;
            dRow[ShotTableColumnNames.colIL2_Amplitude.ToString()] = newTpe.Details.IL2_Amplitude;
            dRow[ShotTableColumnNames.colIL2_Phase.ToString()] = newTpe.Details.IL2_Phase;
            dRow[ShotTableColumnNames.colIL3_Amplitude.ToString()] = newTpe.Details.IL3_Amplitude;
            dRow[ShotTableColumnNames.colIL3_Phase.ToString()] = newTpe.Details.IL3_Phase;
            dRow[ShotTableColumnNames.colCosPhiL1.ToString()] = newTpe.Details.CosPhiL1;
            dRow[ShotTableColumnNames.colCosPhiL2.ToString()] = newTpe.Details.CosPhiL2;
            dRow[ShotTableColumnNames.colCosPhiL3.ToString()] = newTpe.Details.CosPhiL3;
            dRow[ShotTableColumnNames.colApparentPowerL1.ToString()] = newTpe.Details.ApparentPowerL1;
            dRow[ShotTableColumnNames.colApparentPowerL2.ToString()] = newTpe.Details.ApparentPowerL2;
            dRow[ShotTableColumnNames.colApparentPowerL3.ToString()] = newTpe.Details.ApparentPowerL3;
            dRow[ShotTableColumnNames.colApparentPower3Ph.ToString()] = newTpe.Details.ApparentPower3Ph;
            dRow[ShotTableColumnNames.colActivePowerL1.ToString()] = newTpe.Details.ActivePowerL1;
            dRow[ShotTableColumnNames.colActivePowerL2.ToString()] = newTpe.Details.ActivePowerL2;
            dRow[ShotTableColumnNames.colActivePowerL3.ToString()] = newTpe.Details.ActivePowerL3;
            dRow[ShotTableColumnNames.colActivePower3Ph.ToString()] = newTpe.Details.ActivePower3Ph;
            dRow[ShotTableColumnNames.colReActivePowerL1.ToString()] = newTpe.Details.ReActivePowerL1;
            dRow[ShotTableColumnNames.colReActivePowerL2.ToString()] = newTpe.Details.ReActivePowerL2;
            dRow[ShotTableColumnNames.colReActivePowerL3.ToString()] = newTpe.Details.ReActivePowerL3;
            dRow[ShotTableColumnNames.colReActivePower3Ph.ToString()] = newTpe.Details.ReActivePower3Ph;

            // The comment and object cells hold references, so an edit made through the element
            // shows up in the table without rewriting the row.
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = newTpe.UserComment;
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = newTpe;
            // The marker joins the curve list before the row is added. The shot is drawn even
            // before the table change notifies any listener.
            CharacteristicViewCurveListAddAndAntiAlias(newTpe.LineItem);

            // The cursor takes the shot's results before the row is added.
            SetMagneticCursorExtraData(newTpe);

            // The row is appended last, after the cursor has been updated, so anything that reacts
            // to the new row sees the cursor with the shot's results.
            DtblShot[faultType].Rows.Add(dRow);
        }

        /// <summary>
        /// The index gives the row position inside the table of faultType. The point is built from
        /// the same position and fault type as in AddShotTest.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            TransducerTestPointElement orgTpe = (tpe as TransducerTestPointElement);

            TransducerTestPointElement newTpe = new TransducerTestPointElement(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Shot);
            // The details are copied through an XML round trip. Unlike AddShotTest, only Details
            // is carried over, not the rest of the point.
            newTpe.Details.LoadXml(orgTpe.Details.GetXml());

            CalcShotPointValues(test, newTpe);

            DataRow dRow = DtblShot[faultType].NewRow();
            // The icon follows the same two-state rule as in AddShotTest.
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (newTpe.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange);
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = newTpe.StateContent;
            dRow[ShotTableColumnNames.colInputValue.ToString()] = newTpe.InputValue;
            dRow[ShotTableColumnNames.colInputValueSign.ToString()] = newTpe.PWR_FACTOR_Sign;
            dRow[ShotTableColumnNames.colOutputNom.ToString()] = newTpe.OutputNom;
            dRow[ShotTableColumnNames.colOutputMin.ToString()] = newTpe.OutputMin;
            dRow[ShotTableColumnNames.colOutputMax.ToString()] = newTpe.OutputMax;
            dRow[ShotTableColumnNames.colOutputAct.ToString()] = newTpe.OutputAct;
            dRow[ShotTableColumnNames.colOutputDev.ToString()] = newTpe.Dev;
            dRow[ShotTableColumnNames.colOutputDevAbs.ToString()] = newTpe.Dev_Sec;
            dRow[ShotTableColumnNames.colOutputDeviceError.ToString()] = newTpe.DeviceError;
            dRow[ShotTableColumnNames.colTestRuns.ToString()] = newTpe.Details.TestRuns;
            dRow[ShotTableColumnNames.colFrequency.ToString()] = newTpe.Details.Frequency;
            dRow[ShotTableColumnNames.colTestPhaseActive.ToString()] = newTpe.Details.TestPhaseActive;
            dRow[ShotTableColumnNames.colApplyTo.ToString()] = newTpe.Details.ApplyTo;
            dRow[ShotTableColumnNames.colWaveForm.ToString()] = newTpe.Details.WaveForm;
            dRow[ShotTableColumnNames.colPercentOf.ToString()] = newTpe.Details.PercentOf;
            // As in AddShotTest, the harmonic index is stored as a string.
            dRow[ShotTableColumnNames.colHarmonicIndex.ToString()] = newTpe.Details.HarmonicIndex.ToString();
            dRow[ShotTableColumnNames.colPhaseShift.ToString()] = newTpe.Details.PhaseShift;
            dRow[ShotTableColumnNames.colVL1_Amplitude.ToString()] = newTpe.Details.VL1_Amplitude;
            dRow[ShotTableColumnNames.colVL1_Phase.ToString()] = newTpe.Details.VL1_Phase;
            dRow[ShotTableColumnNames.colVL2_Amplitude.ToString()] = newTpe.Details.VL2_Amplitude;
            dRow[ShotTableColumnNames.colVL2_Phase.ToString()] = newTpe.Details.VL2_Phase;
            dRow[ShotTableColumnNames.colVL3_Amplitude.ToString()] = newTpe.Details.VL3_Amplitude;
            dRow[ShotTableColumnNames.colVL3_Phase.ToString()] = newTpe.Details.VL3_Phase;
            dRow[ShotTableColumnNames.colIL1_Amplitude.ToString()] = newTpe.Details.IL1_Amplitude;
            dRow[ShotTableColumnNames.colIL1_Phase.ToString()] = newTpe.Details.IL1_Phase;
            dRow[ShotTableColumnNames.colIL2_Amplitude.ToString()] = newTpe.Details.IL2_Amplitude;
            dRow[ShotTableColumnNames.colIL2_Phase.ToString()] = newTpe.Details.IL2_Phase;
            dRow[ShotTableColumnNames.colIL3_Amplitude.ToString()] = newTpe.Details.IL3_Amplitude;
            dRow[ShotTableColumnNames.colIL3_Phase.ToString()] = newTpe.Details.IL3_Phase;
            dRow[ShotTableColumnNames.colCosPhiL1.ToString()] = newTpe.Details.CosPhiL1;
            dRow[ShotTableColumnNames.colCosPhiL2.ToString()] = newTpe.Details.CosPhiL2;
            dRow[ShotTableColumnNames.colCosPhiL3.ToString()] = newTpe.Details.CosPhiL3;
            dRow[ShotTableColumnNames.colApparentPowerL1.ToString()] = newTpe.Details.ApparentPowerL1;
            dRow[ShotTableColumnNames.colApparentPowerL2.ToString()] = newTpe.Details.ApparentPowerL2;
            dRow[ShotTableColumnNames.colApparentPowerL3.ToString()] = newTpe.Details.ApparentPowerL3;
            dRow[ShotTableColumnNames.colApparentPower3Ph.ToString()] = newTpe.Details.ApparentPower3Ph;
            dRow[ShotTableColumnNames.colActivePowerL1.ToString()] = newTpe.Details.ActivePowerL1;
            dRow[ShotTableColumnNames.colActivePowerL2.ToString()] = newTpe.Details.ActivePowerL2;
            dRow[ShotTableColumnNames.colActivePowerL3.ToString()] = newTpe.Details.ActivePowerL3;
            dRow[ShotTableColumnNames.colActivePower3Ph.ToString()] = newTpe.Details.ActivePower3Ph;
            dRow[ShotTableColumnNames.colReActivePowerL1.ToString()] = newTpe.Details.ReActivePowerL1;
            dRow[ShotTableColumnNames.colReActivePowerL2.ToString()] = newTpe.Details.ReActivePowerL2;
            dRow[ShotTableColumnNames.colReActivePowerL3.ToString()] = newTpe.Details.ReActivePowerL3;
            dRow[ShotTableColumnNames.colReActivePower3Ph.ToString()] = newTpe.Details.ReActivePower3Ph;

            dRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = newTpe.UserComment;
            // The table keeps the new element, not tpe, so later edits of the original point do
            // not reach the inserted row.
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = newTpe;
            CharacteristicViewCurveListAddAndAntiAlias(newTpe.LineItem);

            // The cursor is updated from the new row's element before the row is inserted.
            SetMagneticCursorExtraData(newTpe);

            // The row is placed at index and later rows move down one place. index must lie
            // between 0 and the row count.
            DtblShot[faultType].Rows.InsertAt(dRow, index);
        }

        #endregion

        #region //Update Point And Curve

        /// <summary>
        /// Collects the X of every shot, the cursor and, when ConsiderImpedance is true, ImpXmax;
        /// MaxX is the largest of these. For example, shots at 10 and 40 with the cursor at 25 and
        /// ImpXmax 209.57 give MaxX = 209.57. The curves of the current function are then stretched
        /// to MaxX.
        /// </summary>
        public override void UpdateAllPointAndCurve(bool ConsiderImpedance = true)
        {
            // allPoints must have been created by InitImpedanceViewCurveList. Clearing it first
            // stops X values from an earlier call from raising MaxX.
            allPoints.Clear();

            //Get allPoints
            for (int FaultType = 0; FaultType < FaultTypeCount; FaultType++)
            {
                //Update All Point
                for (int rowIndex = 0; rowIndex < DtblShot[FaultType].Rows.Count; rowIndex++)
                {
                    // The loop variable FaultType hides the FaultType property inside this loop.
                    // The lookup after the loop uses this.FaultType, the property.
                    BaseTestPointElement tpe = DtblShot[FaultType].Rows[rowIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
                    allPoints.Add(tpe.Position.X);
                }
            }
            allPoints.Add(MagneticCursor.Position.X);
            if (ConsiderImpedance) allPoints.Add(CharacteristicViewData.ImpXmax);
            // Sorting makes the last element the largest, and MaxX reads it from there.
            allPoints.Sort();

            // The list always holds at least the cursor X, so MaxX = 0 is only a guard.
            if (allPoints.Count != 0) MaxX = allPoints.Last();
            else MaxX = 0;

            //New implementation of ppls. If Max X have changed then update max of Ys;
            QuareLia.Rio.TransducerFunction tFunc = this.RioData.Transducer.Function((TransducerFunctionTypes)this.FaultType);
            // Only the function of the current fault type is extended to MaxX. When that function
            // is undefined, nothing is updated.
            if (tFunc != null) tFunc.UpdatePPLs(MaxX);
        }

        /// <summary>
        /// The change reference is stored on the cursor before it is loaded into the fault frag, so
        /// the load can see which parameter changed.
        /// </summary>
        public override void UpdateTestByParameter(TransducerMeterChangedRefrences changedRefrences)
        {
            MagneticCursor.Details.ChangedRefrences = changedRefrences;
            LoadMagneticCursorToFaultFrag();
        }

        protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            #region //Update Test

            //Update All point
            UpdateAllPointAndCurve(true);

            // The as cast gives null for a non-transducer point, and LoadAndUpdateValue and
            // Details below need a transducer point.
            TransducerTestPointElement tpe = (bPoint as TransducerTestPointElement);

            // The 0 th frag in each frame represents the background status
            _BaseFrag PreFaultBackground = test.FrameList[0].FragMain;
            // FrameList[1] is the fault frame from InitTestNear. Its FragMain is loaded from the
            // point, and its FragList[1] and [2] are the test and fail frags.
            _BaseFrag FaultBackground = test.FrameList[1].FragMain;
            _BaseFrag PostFaultBackground = test.FrameList[2].FragMain;
            //extract the test and fail frags of the fault frame
            _BaseFrag FaultTest = test.FrameList[1].FragList[1];
            _BaseFrag FaultFail = test.FrameList[1].FragList[2];

            //update fault frame background settings
            FaultBackground.LoadAndUpdateValue(tpe);

            //update max test duration
            CalculateMaxFaultTime(test, bPoint);

            // _BaseFrag in first frag Calculations
            FaultTest.SetToZero_Amplitude_Phase_Frequency_Channels();
            // The test frag is zeroed first, so the waveform from the point's details starts on
            // cleared channels.
            FaultTest.UpdateTestWaveForm(tpe.Details);

            //Set all of Fail Frag values to Zero
            FaultFail.SetToZero_Amplitude_Phase_Frequency_Channels();
            // The fail frag stays zeroed. Only its content limits are recalculated.
            FaultFail.SetMinMAxOfContet();

            //update & load the test with the selected options
            tpe.TestInfo.Load(test, FragNew, FragDelta, FragFinal, this.Type, this.Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);
            #endregion
        }

        public override void UpdateTestNear()
        {
            // Nothing happens until TestNear exists.
            if (TestNear == null) return;

            // The cursor is recalculated against TestNear, which also reloads its TestInfo and
            // resets its state.
            CalcShotPointValues(TestNear, MagneticCursor);
            // The final test info is reloaded after the cursor calculation, so its error flag
            // below refers to the current test.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, this.Type, Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);

            // Error text from the test and from the final test info is appended after the state
            // text, separated by " : ".
            MagneticCursor.StateContent.SText = MagneticCursor.StateContent.SText + (TestNear.HaveError || FinalTestInfo.HaveError ?
                " : " + TestNear.ErrorString + FinalTestInfo.ErrorString : "");

            _BaseFrag FaultBackGround = TestNear.FrameList[1].FragMain;
        }

        public override void LoadMagneticCursorToFaultFrag()
        {
            _BaseFrag FaultFirstFragMain = TestNear.FrameList[1].FragMain;
            // The base loads the cursor into the fault frag.
            base.LoadMagneticCursorToFaultFrag();
        }

        protected override void ShowErrorSetting()
        {
            // FragMain of FrameList[1] is the fault frame background frag.
            _BaseFrag fault = TestNear.FrameList[1].FragMain;
            // The differential and bias error markers are hidden for the fault frag.
            fault.Idiff.ShowError = false;
            fault.IBias.ShowError = false;
            fault.IxfIdiffPercent.ShowError = false;
        }

        /// <summary>
        /// Only Shot is handled. For any other test type the curves, shot markers and cursor
        /// visibility are left as they are.
        /// </summary>
        public override void UpdateGraphVisibility(int faultTypeVisibility, TestTypes testType)
        {
            if (testType == TestTypes.Shot)
            {
                // With a function, all five characteristic curves are shown with that function's
                // point lists. Without one, they are hidden and the axis limits keep their
                // previous values.
                if (RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility) != null)
                {
                    MainLineItem.IsVisible = true;
                    UpperBandLineItem.IsVisible = true;
                    LowerbandLineItem.IsVisible = true;
                    TopLineItem.IsVisible = true;
                    BottomLineItem.IsVisible = true;
                    MainLineItem.Points = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).PPL_MainCharacteristic;
                    UpperBandLineItem.Points = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).PPL_UpperBandCharacteristic;
                    LowerbandLineItem.Points = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).PPL_LowerbandCharacteristic;
                    TopLineItem.Points = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).PPL_TopHorizontalLine;
                    BottomLineItem.Points = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).PPL_BottomHorizontalLine;

                    // The X axis extends to ten times the function Xmax. Xmin is scaled by ten
                    // only when it is negative: -2 gives -20, and 3 stays 3. The Y axis top is 10%
                    // above Ymax, so 0.02 gives 0.022.
                    CharacteristicViewXAxisMax = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).Xmax * 10;
                    CharacteristicViewXAxisMin = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).Xmin * (RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).Xmin < 0 ? 10 : 1);
                    CharacteristicViewYAxisMax = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).Ymax * 1.1;
                    // Ymin is used as it is, with no scaling.
                    CharacteristicViewYAxisMin = RioData.Transducer.Function((TransducerFunctionTypes)faultTypeVisibility).Ymin;
                }
                else
                {
                    MainLineItem.IsVisible = false;
                    UpperBandLineItem.IsVisible = false;
                    LowerbandLineItem.IsVisible = false;
                    TopLineItem.IsVisible = false;
                    BottomLineItem.IsVisible = false;
                }

                // A shot marker is shown only when its table index equals faultTypeVisibility and
                // ImpShow_Tests_Shots is on. Markers of every other fault type are hidden.
                for (int i = 0; i < FaultTypeCount; i++)
                    for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                        ((BaseTestPointElement)DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).IsVisible = faultTypeVisibility == i && testType == TestTypes.Shot && CharacteristicViewData.ImpShow_Tests_Shots;
            }

            if (testType == TestTypes.Shot)
            {
                // The cursor is hidden while a report is generated.
                MagneticCursor.IsVisible = !ForReport;

                // Drag lines are turned off for the Shot test type.
                CanDrawDragLine = false;
            }
        }

        /// <summary>
        /// The axis limits can only widen here. For example, with an X range of 0 to 100 and points
        /// at X = -5 and 50, the range becomes -5 to 100. Y is widened in the same way.
        /// </summary>
        private void SetCharacteristicViewXMinXMax(LineItem lineItem)
        {
            for (int i = 0; i < lineItem.Points.Count; i++)
            {
                CharacteristicViewXAxisMin = Math.Min(lineItem.Points[i].X, CharacteristicViewXAxisMin);
                CharacteristicViewXAxisMax = Math.Max(lineItem.Points[i].X, CharacteristicViewXAxisMax);
                CharacteristicViewYAxisMin = Math.Min(lineItem.Points[i].Y, CharacteristicViewYAxisMin);
                CharacteristicViewYAxisMax = Math.Max(lineItem.Points[i].Y, CharacteristicViewYAxisMax);
            }
        }

        protected override void SetMinMaxOfContet()
        {
            // These reads need TestNear to hold a fault frame at index 1. The base is then called.
            double Imax = TestNear.FrameList[1].FragMain.Imax;
            double Vmax = TestNear.FrameList[1].FragMain.Vmax;

            base.SetMinMaxOfContet();
        }

        public override void UpdateBinaryOutput()
        {
        }

        public override void UpdateAnalogOutput()
        {
        }

        protected override List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> linkToXRio = new List<LinkToXRioReport>();

            // The room's own link references are listed first with the prefix "Room setting / ",
            // followed by those of the test frames.
            linkToXRio.AddRange(QuareLia.Utilities.LinkToXRioReport(this, "Room setting / "));
            linkToXRio.AddRange(TestNear.GetLinkRefrences());

            return (linkToXRio);
        }
        #endregion

        #endregion

        #region //Save And Load

        protected override void SaveShotPrimitives(int colIndex)
        {
            // The grid column index includes the image and assessment columns in front.
            // Subtracting 2 maps it onto ShotTableColumnNames, which relies on that enum following
            // the table column order.
            colIndex -= 2;

            // ShotTable and ShotSelectedIndex must point to an existing row. The default -1 would
            // be out of range here.
            DataRow dRow = ShotTable.Rows[ShotSelectedIndex];
            TransducerTestPointElement tpe = (dRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as TransducerTestPointElement);

            switch ((ShotTableColumnNames)colIndex)
            {
                case ShotTableColumnNames.colInputValueSign:
                    // A change of sign recalculates the output and moves the point at once. The
                    // other cases only record a change reference.
                    tpe.PWR_FACTOR_Sign = (TransducerPowerFactorSigns)dRow[ShotTableColumnNames.colInputValueSign.ToString()];
                    tpe.Details.ChangedRefrences = TransducerMeterChangedRefrences.None;
                    // The output is recalculated before the positions are updated, so the point
                    // moves to the new output value.
                    tpe.CalculateOutputValue();
                    tpe.UpdatePositions();
                    break;
                case ShotTableColumnNames.colTestPhaseActive:
                    // Test phase changes set the reference to None. Apply to, wave form and
                    // harmonic changes set ApplyToSign instead.
                    tpe.Details.TestPhaseActive = (TestPhaseActives)dRow[ShotTableColumnNames.colTestPhaseActive.ToString()];
                    tpe.Details.ChangedRefrences = TransducerMeterChangedRefrences.None;
                    break;
                case ShotTableColumnNames.colApplyTo:
                    tpe.Details.ApplyTo = (TransducerApplyTo)dRow[ShotTableColumnNames.colApplyTo.ToString()];
                    tpe.Details.ChangedRefrences = TransducerMeterChangedRefrences.ApplyToSign;
                    break;
                case ShotTableColumnNames.colWaveForm:
                    tpe.Details.WaveForm = (TransducerWaveForm)dRow[ShotTableColumnNames.colWaveForm.ToString()];
                    tpe.Details.ChangedRefrences = TransducerMeterChangedRefrences.ApplyToSign;
                    break;
                case ShotTableColumnNames.colHarmonicIndex:
                    // The harmonic cell may hold a string or an int, so it is read through
                    // ToString before parsing.
                    tpe.Details.HarmonicIndex = int.Parse(dRow[ShotTableColumnNames.colHarmonicIndex.ToString()].ToString());
                    tpe.Details.ChangedRefrences = TransducerMeterChangedRefrences.ApplyToSign;
                    break;
                // Edits in any other column are not written back to the point by this method.
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the crossing of the segment from point to maxPoint with the first segment of ppl
        /// that it meets. Returns null when there is no crossing or when ppl has fewer than two
        /// points.
        /// </summary>
        protected PointPair CalcCrossCurveWithPoint(PointPair point, PointPair maxPoint, PointPairList ppl)
        {
            // The segments are checked in list order. For a list of three points, segment 0-1 is
            // tried before segment 1-2, and the first crossing found is returned.
            PointPair p = null;
            for (int i = 0; i < ppl.Count - 1; i++)
            {
                // The last argument, true, is passed unchanged to CroosTwoLineWith4Points.
                p = Mathematics.CroosTwoLineWith4Points(ppl[i], ppl[i + 1], point, maxPoint, true);
                if (p != null) break;
            }
            return (p);
        }

        protected override bool HaveZoneWithShape(int faultType)
        {
            // Every fault type is treated as having a zone with a shape.
            return true;
        }

        protected override bool HaveZone(int faultType)
        {
            // Every fault type is treated as having a zone.
            return true;
        }

        #endregion

        #region //Functions - Transducer

        private void UpdateHarmonicList()
        {
            // A new list replaces the old one on each call, so calling this again does not add
            // duplicates.
            HarmonicOrders = new List<string>();
            // The harmonic orders run from 2 to 16, which is 15 entries, and are stored as
            // strings.
            for (int i = 2; i <= 16; i++)
                HarmonicOrders.Add(i.ToString());
        }

        #endregion

        #region //IDisposable Members

        public override void Dispose()
        {
            // Disposal errors are swallowed, so a failure partway through skips the remaining
            // steps, base.Dispose included.
            try
            {
                // The cursor is disposed and then cleared through the property setter, which
                // stores null in the base cursor.
                if (MagneticCursor != null) MagneticCursor.Dispose();
                MagneticCursor = null;

                if (ITest != null) ITest.Dispose();
                ITest = null;

                // The characteristic line items are only cleared and their fields set to null.
                // They are not disposed.
                if (MainLineItem != null) MainLineItem.Clear();
                MainLineItem = null;

                if (UpperBandLineItem != null) UpperBandLineItem.Clear();
                UpperBandLineItem = null;

                if (LowerbandLineItem != null) LowerbandLineItem.Clear();
                LowerbandLineItem = null;

                if (TopLineItem != null) TopLineItem.Clear();
                TopLineItem = null;

                if (BottomLineItem != null) BottomLineItem.Clear();
                BottomLineItem = null;

                base.Dispose();
            }
            catch { }
        }

        #endregion

        #region //XML

        public override XElement GetXml(bool forReport = false)
        {
            XElement retValue = new XElement(XName.Get("AMProTransducerController"));

            // The base element comes first. LoadXml reads its first child as the base before it
            // walks the rest.
            retValue.Add(base.GetXml());

            // The cursor and ITest are each wrapped in their own named element. LoadXml reads them
            // through FirstNode.
            retValue.Add(new XElement(XName.Get("MagneticCursor"), MagneticCursor.GetXml()));
            retValue.Add(new XElement(XName.Get("ITest"), ITest.GetXml()));
            // Each shot table is written in DtblShot order, with the point element from colObject.
            // LoadXml reads them back by that position.
            retValue.Add(QuareLia.Utilities.GetXml(DtblShot, "DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));

            return (retValue);
        }

        /// <summary>
        /// Reads the element that GetXml writes. The first child must be the base element. Any
        /// error in the body is reported as "Invalid element" instead of being thrown.
        /// </summary>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {
            // The tag must match the root name that GetXml writes.
            string _XmlTag = "AMProTransducerController";
            try
            {
                if (xElement.Name == _XmlTag)
                {
                    // The first child is taken as the base element. If it is not an element,
                    // base.LoadXml receives null.
                    XElement element = (xElement.FirstNode as XElement);

                    base.LoadXml(element, oldVersion);

                    // A clone of the test is used to recalculate the loaded shots, so TestNear is
                    // not changed. It is disposed at the end.
                    _Test testHolder = TestNear.Clone();

                    // The loop moves through siblings with an as cast. A non-element sibling
                    // becomes null and ends the loop early.
                    for (element = (element.NextNode as XElement); element != null; element = (element.NextNode as XElement))
                        switch (element.Name.LocalName)
                        {
                            case "MagneticCursor":
                                MagneticCursor.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);
                                break;
                            // Check line, search line and stability elements are also accepted and
                            // loaded into their magnetic objects, and their warnings are
                            // collected.
                            case "MagneticCheckLine":
                                MagneticCheckLine.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCheckLine.ErrorWarnings);
                                break;
                            case "MagneticSearchLine":
                                MagneticSearchLine.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticSearchLine.ErrorWarnings);
                                break;
                            case "MagneticStability":
                                MagneticStability.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticStability.ErrorWarnings);
                                break;
                            case "ITest":
                                ITest.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(ITest.ErrorWarnings);
                                break;
                            case "DTBLShot":
                                // Existing rows are cleared before the saved ones are added, so
                                // loading replaces the shots and does not merge them.
                                for (int i = 0; i < DtblShot.Count; i++)
                                    DtblShot[i].Rows.Clear();

                                // The number of saved fault type groups may differ from
                                // DtblShot.Count, because each row is placed by its loaded fault
                                // type.
                                List<XElement> faultTypeList = element.Elements().ToList();
                                for (int FaultType = 0; FaultType < faultTypeList.Count(); FaultType++)
                                {
                                    List<XElement> rows = faultTypeList[FaultType].Elements().ToList();
                                    for (int index = 0; index < rows.Count; index++)
                                    {
                                        // Every child element of a row is read as one point. For
                                        // example, a row with two column elements adds two rows.
                                        List<XElement> columns = rows[index].Elements().ToList();
                                        for (int j = 0; j < columns.Count; j++)
                                        {
                                            // Each column element wraps one serialized point, and
                                            // every one becomes its own row.
                                            XElement columnElement = columns[j].FirstNode as XElement;

                                            // The point starts with fault type 0. LoadXml then
                                            // sets the saved fault type, which picks the target
                                            // table below.
                                            TransducerTestPointElement tpe = new TransducerTestPointElement(XRioData, HardwareData, GlobalSetting, 0);
                                            tpe.LoadXml(columnElement);
                                            // The point is recalculated against the clone before
                                            // its marker and row are built.
                                            UpdateTest(testHolder, tpe);
                                            ErrorWarnings.AddRange(tpe.ErrorWarnings);
                                            // A new gray circle marker is made at the loaded
                                            // position, and the switch below restyles it according
                                            // to the saved state.
                                            tpe.LineItem = ZedGraphHelpers.NewLineItem("", new double[1] { tpe.Position.X }, new double[1] { tpe.Position.Y }, Color.Gray, SymbolType.Circle, 10, false);
                                            tpe.LineItem.Label.Text = this.ToString();

                                            DataRow dr = DtblShot[tpe.FaultType].NewRow();
                                            // The marker and icon follow the saved state: gray
                                            // circle for Not_Tested, green plus for Passed, red cross
                                            // for any fail, and magenta circle for Error.
                                            switch (tpe.State)
                                            {
                                                case TestState.Not_Tested:
                                                    dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.notTested;
                                                    tpe.LineItem.Symbol.Type = SymbolType.Circle;
                                                    tpe.LineItem.Color = Color.Gray;
                                                    tpe.LineItem.Symbol.Border.Width = 2;
                                                    tpe.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Passed:
                                                    dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.passed;
                                                    tpe.LineItem.Symbol.Type = SymbolType.Plus;
                                                    tpe.LineItem.Color = Color.Green;
                                                    tpe.LineItem.Symbol.Border.Width = 3;
                                                    tpe.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.ResetFail:
                                                case TestState.InputFail:
                                                case TestState.NonTripFail:
                                                case TestState.TrippingFail:
                                                case TestState.StartingFail:
                                                case TestState.ExtendedStartingFail:
                                                    dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.failed;
                                                    tpe.LineItem.Symbol.Type = SymbolType.XCross;
                                                    tpe.LineItem.Color = Color.Red;
                                                    tpe.LineItem.Symbol.Border.Width = 3;
                                                    tpe.LineItem.Symbol.Size = 8;
                                                    break;
                                                case TestState.Error:
                                                    dr[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.outOfRange;
                                                    tpe.LineItem.Symbol.Type = SymbolType.Circle;
                                                    tpe.LineItem.Color = Color.Magenta;
                                                    tpe.LineItem.Symbol.Border.Width = 2;
                                                    tpe.LineItem.Symbol.Size = 10;
                                                    break;
                                                default:
                                                    break;
                                            }
                                            // Unlike CalcShotPointValues, the times are calculated
                                            // here for every loaded state, including Error.
                                            CalcTestPointTimes(tpe);
                                            // The assessment cell is a new Content built from the
                                            // state description, not the StateContent of the
                                            // point.
                                            dr[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tpe.State.GetDescription(), XRioData, true);
                                            dr[ShotTableColumnNames.colInputValue.ToString()] = tpe.InputValue;
                                            dr[ShotTableColumnNames.colInputValueSign.ToString()] = tpe.PWR_FACTOR_Sign;
                                            dr[ShotTableColumnNames.colOutputNom.ToString()] = tpe.OutputNom;
                                            dr[ShotTableColumnNames.colOutputMin.ToString()] = tpe.OutputMin;
                                            dr[ShotTableColumnNames.colOutputMax.ToString()] = tpe.OutputMax;
                                            dr[ShotTableColumnNames.colOutputAct.ToString()] = tpe.OutputAct;
                                            dr[ShotTableColumnNames.colOutputDev.ToString()] = tpe.Dev;
                                            dr[ShotTableColumnNames.colOutputDevAbs.ToString()] = tpe.Dev_Sec;
                                            dr[ShotTableColumnNames.colOutputDeviceError.ToString()] = tpe.DeviceError;
                                            dr[ShotTableColumnNames.colTestRuns.ToString()] = tpe.Details.TestRuns;
                                            dr[ShotTableColumnNames.colFrequency.ToString()] = tpe.Details.Frequency;
                                            dr[ShotTableColumnNames.colTestPhaseActive.ToString()] = tpe.Details.TestPhaseActive;
                                            dr[ShotTableColumnNames.colApplyTo.ToString()] = tpe.Details.ApplyTo;
                                            dr[ShotTableColumnNames.colWaveForm.ToString()] = tpe.Details.WaveForm;
                                            dr[ShotTableColumnNames.colPercentOf.ToString()] = tpe.Details.PercentOf;
                                            // Here the harmonic index is stored as an int, while
                                            // AddShotTest stores it as a string.
                                            dr[ShotTableColumnNames.colHarmonicIndex.ToString()] = tpe.Details.HarmonicIndex;
                                            dr[ShotTableColumnNames.colPhaseShift.ToString()] = tpe.Details.PhaseShift;
                                            dr[ShotTableColumnNames.colVL1_Amplitude.ToString()] = tpe.Details.VL1_Amplitude;
                                            dr[ShotTableColumnNames.colVL1_Phase.ToString()] = tpe.Details.VL1_Phase;
                                            dr[ShotTableColumnNames.colVL2_Amplitude.ToString()] = tpe.Details.VL2_Amplitude;
                                            dr[ShotTableColumnNames.colVL2_Phase.ToString()] = tpe.Details.VL2_Phase;
                                            dr[ShotTableColumnNames.colVL3_Amplitude.ToString()] = tpe.Details.VL3_Amplitude;
                                            dr[ShotTableColumnNames.colVL3_Phase.ToString()] = tpe.Details.VL3_Phase;
                                            dr[ShotTableColumnNames.colIL1_Amplitude.ToString()] = tpe.Details.IL1_Amplitude;
                                            dr[ShotTableColumnNames.colIL1_Phase.ToString()] = tpe.Details.IL1_Phase;
                                            dr[ShotTableColumnNames.colIL2_Amplitude.ToString()] = tpe.Details.IL2_Amplitude;
                                            dr[ShotTableColumnNames.colIL2_Phase.ToString()] = tpe.Details.IL2_Phase;
                                            dr[ShotTableColumnNames.colIL3_Amplitude.ToString()] = tpe.Details.IL3_Amplitude;
                                            dr[ShotTableColumnNames.colIL3_Phase.ToString()] = tpe.Details.IL3_Phase;
                                            dr[ShotTableColumnNames.colCosPhiL1.ToString()] = tpe.Details.CosPhiL1;
                                            dr[ShotTableColumnNames.colCosPhiL2.ToString()] = tpe.Details.CosPhiL2;
                                            dr[ShotTableColumnNames.colCosPhiL3.ToString()] = tpe.Details.CosPhiL3;
                                            dr[ShotTableColumnNames.colApparentPowerL1.ToString()] = tpe.Details.ApparentPowerL1;
                                            dr[ShotTableColumnNames.colApparentPowerL2.ToString()] = tpe.Details.ApparentPowerL2;
                                            dr[ShotTableColumnNames.colApparentPowerL3.ToString()] = tpe.Details.ApparentPowerL3;
                                            dr[ShotTableColumnNames.colApparentPower3Ph.ToString()] = tpe.Details.ApparentPower3Ph;
                                            dr[ShotTableColumnNames.colActivePowerL1.ToString()] = tpe.Details.ActivePowerL1;
                                            dr[ShotTableColumnNames.colActivePowerL2.ToString()] = tpe.Details.ActivePowerL2;
                                            dr[ShotTableColumnNames.colActivePowerL3.ToString()] = tpe.Details.ActivePowerL3;
                                            dr[ShotTableColumnNames.colActivePower3Ph.ToString()] = tpe.Details.ActivePower3Ph;
                                            dr[ShotTableColumnNames.colReActivePowerL1.ToString()] = tpe.Details.ReActivePowerL1;
                                            dr[ShotTableColumnNames.colReActivePowerL2.ToString()] = tpe.Details.ReActivePowerL2;
                                            dr[ShotTableColumnNames.colReActivePowerL3.ToString()] = tpe.Details.ReActivePowerL3;
                                            dr[ShotTableColumnNames.colReActivePower3Ph.ToString()] = tpe.Details.ReActivePower3Ph;

                                            dr[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tpe.UserComment;
                                            dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tpe;
                                            // The row goes into the table of the loaded point's
                                            // own fault type, not into the table for the position
                                            // it had in the file.
                                            DtblShot[tpe.FaultType].Rows.Add(dr);
                                        }
                                    }
                                }
                                break;
                            default:
                                // An unknown element is recorded as an error and skipped, and
                                // loading goes on with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", _XmlTag, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Error));
                                break;
                        }

                    // The links are refreshed after all values are loaded, so that linked fields
                    // take their XRIO values.
                    UpdateLinks();
                    testHolder.Dispose();
                }
                else ErrorWarnings.Add(new ErrorWarning("Invalid element", _XmlTag, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Error));
            }
            catch
            {
                // Any exception stops loading at that point and is recorded as an invalid element
                // under the controller tag. Elements after the failing one are not read.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", _XmlTag, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Error));
            }
        }

        #endregion
    }
}
