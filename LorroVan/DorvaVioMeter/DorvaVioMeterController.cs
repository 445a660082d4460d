/*
 * Runs a meter-test room. It sets default hardware channels, a three-frame
 * prefault/fault/post-fault test sequence and view settings. It turns each meter test point into
 * output values for that sequence, keeps shot results in one DataTable per fault type, and writes
 * them to XML and to an HTML report. Setup runs through MediumController overrides: InitialData
 * sets settings and test-condition fields, InitTestNear builds the frames that UpdateTest later
 * reaches by position, and InitDataSourcesAndVariables creates the shot tables. A shot goes from a
 * test point through CalcShotPointValues and UpdateTest into a DataRow whose colObject cell keeps
 * the point itself, which GenerateHTML and GetXml read back, and LoadXml rebuilds those rows by
 * running each stored point through a clone of TestNear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using ZedGraph;
using System.Drawing;
using QuareLia.ComponentModel;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.MeterReport;
using static QuareLia.DataManager.Trigger;
using QuareLia.Arithmetic;
using QuareLia.Extra;
using QuareLia.Rio;
using LorroVan.Medium;
using LorroVan.Properties;

namespace LorroVan.DorvaVioMeter
{
    public partial class DorvaVioMeterController : MediumController, IDisposable
    {
        /// <summary>
        /// Runs the base setup first, then replaces both settings objects. With byTemplate, each
        /// one comes from its own Clone call on the stored meter report template. Without it, each
        /// is a fresh MeterReportSettings for the Meter report type.
        /// </summary>
        public override void InitReport(bool byTemplate)
        {
            base.InitReport(byTemplate);
            ReportSettings = (byTemplate ? (Global.SWS.Settings.ReportSettingsPackage.MeterReportSettings).Clone() as ReportSettings : new MeterReportSettings(ReportAndSettingTypes.Meter));
            InternalReportSettings = (byTemplate ? (Global.SWS.Settings.ReportSettingsPackage.MeterReportSettings).Clone() as ReportSettings : new MeterReportSettings(ReportAndSettingTypes.Meter));
        }

        /// <summary>
        /// Typed view over ReportSettings.ReportForm. The as-cast gives null when the form held
        /// there is another type, and GenerateHTML reads _checked on it at once, so the form must
        /// be an AMProMeterReportDefenitionData before a report is made.
        /// </summary>
        public AMProMeterReportDefenitionData ReportForm
        {
            get { return ReportSettings.ReportForm as AMProMeterReportDefenitionData; }
            set
            {
                ReportSettings.ReportForm = value;
            }
        }

        /// <summary>
        /// Builds the report by walking the ReportForm flags in a fixed order: Abstract, general
        /// test object data, meter parameters, hardware configuration, linked XRIO references, test
        /// settings and test results. Each enabled section adds a heading at level H1, H2 or H3 and
        /// then calls its writer. The four RA_counter fields go by ref to every heading call, so
        /// heading numbers carry on across sections. When the top-level _checked flag is off,
        /// nothing is added.
        /// </summary>
        public override string GenerateHTML()
        {
            // The counters are fields shared by every heading call in this class, so they are
            // cleared at the start of each report; otherwise numbering would not begin afresh.
            RA_counter1 = 0; RA_counter2 = 0; RA_counter3 = 0; RA_counter4 = 0;
            // RA_inputData is the row buffer that table writers such as the shot table fill; it is
            // replaced here so no rows from an earlier report remain.
            RA_inputData = new List<List<string>>();
            Counter_ListOfRA_dataHTML = 0;
            ListOfRA_dataHTML_String = "";
            if (ReportForm._checked)
            {
                Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"DorvaVio Meter: " + FileName, LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber,ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                if (ReportForm.Abstract._checked)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Abstract: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    // The Test State heading is written whenever its section is on, even if
                    // neither Summary nor Detail is set, in which case the heading stands alone.
                    if (ReportForm.Abstract.Test_State._checked)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test State: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        if (ReportForm.Abstract.Test_State.Summary)
                        {
                            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Summary", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            Test_State_Summary();
                        }

                        if (ReportForm.Abstract.Test_State.Detail)
                        {
                            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Detail", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Abstract_Test_State_Detail();
                        }
                    }

                    // The Date and Time heading and content appear only when the section, its
                    // Format_Type and its Cases flags are all on; if any one of the three is off,
                    // the whole block is skipped. The single format and case flags are handed to
                    // the writer unchanged.
                    if (ReportForm.Abstract.Date_and_Time._checked)
                    {
                        if (ReportForm.Abstract.Date_and_Time.Format_Type._checked)
                        {
                            if (ReportForm.Abstract.Date_and_Time.Cases._checked)
                            {

                                Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Date and Time", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                ___ReportForm_Abstract_Date_and_Time(ReportForm.Abstract.Date_and_Time.Format_Type._checked, ReportForm.Abstract.Date_and_Time.Format_Type.Persian, ReportForm.Abstract.Date_and_Time.Format_Type.Christian, ReportForm.Abstract.Date_and_Time.Cases._checked, ReportForm.Abstract.Date_and_Time.Cases.Start_Date_and_Time, ReportForm.Abstract.Date_and_Time.Cases.End_Date_and_Time, ReportForm.Abstract.Date_and_Time.Cases.Time_Elapsed, ReportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time);
                
                            }
                
                        }
                
                    }

                    // Location, Comment and Tested By add no heading here. Their writers receive
                    // the ReportIncludeNumber, ShowBorder and other document settings they need as
                    // arguments.
                    if (ReportForm.Abstract.Location)
                    {
                        ___ReportForm_Abstract_Location(ReportForm.ReportDocumentSettings.ReportIncludeNumber);
                
                    }

                    if (ReportForm.Abstract.Test_Module)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test Module", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Abstract_Test_Module(ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    if (ReportForm.Abstract.Comment)
                    {
                        ___ReportForm_Abstract_Comment(ReportForm.ReportDocumentSettings.UserComment, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    if (ReportForm.Abstract.Tested_By)
                    {
                        // Each of the three tester fields is passed with its own Show flag, so the
                        // writer can include or leave out each one separately.
                        ___ReportForm_Abstract_Tested_By(ReportForm.ReportDocumentSettings.TesterMan, ReportForm.ReportDocumentSettings.TestApprovedBy, ReportForm.ReportDocumentSettings.TesterCompany, ReportForm.ReportDocumentSettings.ShowTesterMan, ReportForm.ReportDocumentSettings.ShowTestApprovedBy, ReportForm.ReportDocumentSettings.ShowTesterCompany, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                }

                if (ReportForm.Test_Object___General_Data._checked)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test Object - General Data: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Device Settings: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Substation/Bay and Device call their writers without an H3 heading,
                        // unlike the five device settings that follow.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Device)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Device();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value)
                        {
                            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Nominal Value", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors)
                        {
                            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Residual Voltage/Current Factors", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Limits)
                        {
                            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Limits", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters)
                        {
                            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Debounce/Deglitch Filters", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection)
                        {
                            Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Overload Detection", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                    }

                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Other RIO Functions", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                }

                // Meter Parameters writes only its H1 heading; no content writer is called for it.
                if (ReportForm.Test_Object___Meter_Parameters)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test Object - Meter Parameters: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                }

                if (ReportForm.Hardware_Configuration._checked)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Hardware Configuration: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    if (ReportForm.Hardware_Configuration.Test_Equipment)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test Equipment", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Test_Equipment();
                    }
                    if (ReportForm.Hardware_Configuration.Hardware_Check)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Hardware Check", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Hardware_Check();
                    }
                    if (ReportForm.Hardware_Configuration.Analog_Outputs)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Analog Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Analog_Outputs();
                    }
                    if (ReportForm.Hardware_Configuration.Binary_Analog_Inputs)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Binary/Analog Inputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs();
                    }
                    if (ReportForm.Hardware_Configuration.Binary_Outputs)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Binary Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Binary_Outputs();
                    }
                    if (ReportForm.Hardware_Configuration.Analog_DC_Input)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Analog DC Input", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Analog_DC_Input();
                    }
                }

                if (ReportForm.Linked_XRIO_References)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Linked XRIO References", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    ___ReportForm_Linked_XRIO_References();
                }

                if (ReportForm.Test_Settings._checked)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test Settings: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    if (ReportForm.Test_Settings.Test_model)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test model", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Settings_Test_model();
                    }
                    if (ReportForm.Test_Settings.Fault_Inception)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Fault Inception", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Settings_Fault_Inception();
                    }
                    if (ReportForm.Test_Settings.Times)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Times", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Settings_Times();
                    }
                    if (ReportForm.Test_Settings.Other)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Other", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Settings_Other();
                    }
                    // Auxiliary Binary Outputs, like Location, gets no heading from this method.
                    if (ReportForm.Test_Settings.Auxiliary_Binary_Outputs)
                    {
                        ___ReportForm_Test_Settings_Auxiliary_Binary_Outputs();
                    }
                    if (ReportForm.Test_Settings.Trigger_Details)
                    {
                        Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Trigger Details", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Settings_Trigger_Details();
                    }
                }

                if (ReportForm.Test_Results._checked)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test Results: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    // Shot results are the only result type written.
                    if (ReportForm.Test_Results.Shot_Test._checked)
                    {
                        __________ShotTable_SignalView_Impedance();
                    }
                }
            }
            // Returns whatever HtmlData holds at the end of the walk; a call with the report
            // switched off still returns its current content.
            return HtmlData.ToString();
        }

        void ___ReportForm_Test_Settings_Test_model()
        {
        }

        void ___ReportForm_Test_Settings_Other()
        {
        }




        #region ShotTable_SignalView_Impedance
        bool _z = true, _phi = true, _r = true, _x = true, _zRelative = true;
        bool _percent = true, _percentOf = true, _tNom = true, _tact = true, _dev = true, _dev_Sec = true, _tmin = true, _tmax = true;
        bool _iTest = true, _vTest = true, _typeTest = true, _userComment = true;
        /// <summary>
        /// Writes one H2 heading and one table per fault type that has shot rows, in fault-type
        /// order from 0 to FaultTypeCount − 1. A report with no shots has no tables here. Each
        /// table starts with a header row and then has one row per DataRow, numbered from 1. The
        /// values come from the MeterTestPointElement stored in the colObject cell, not from the
        /// other columns.
        /// </summary>
        public void __________ShotTable_SignalView_Impedance()
        {
            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
            {
                // Skipping here keeps fault types without shots out of the report entirely,
                // heading included.
                if (DtblShot[faultType].Rows.Count == 0)
                    continue;
                // The table index is cast to FaultTypesx for its display text, so the order of
                // DtblShot must match that enum.
                Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader("Shot Test: " + ((FaultTypesx)faultType).GetDescription(), LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // RA_inputData is rebuilt for each fault type. The first inner list is the header
                // row, and every later list must have the same eight entries in the same order.
                RA_inputData = new List<List<string>> { new List<string> { "Row", "Test Mode", "Voltage", "Current", "Power Angle", "t nom", "t act", "Result" } };
                for (int r = 0; r < DtblShot[faultType].Rows.Count; r++)
                {
                    // The cell must hold a MeterTestPointElement; any other object makes shot null
                    // and the next line throws. AddShotTest, InsertShotTest and LoadXml all store
                    // the point there.
                    MeterTestPointElement shot = DtblShot[faultType].Rows[r][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as MeterTestPointElement;
                    // Values are written as the text form of each Content or enum; the first shot
                    // of a table shows row number 1, and Result shows the state's description.
                    RA_inputData.Add(new List<string> { (r + 1).ToString(), shot.TestMode.GetDescription(), shot.VoltageLN.ToString(), shot.Current.ToString(), shot.PowerAngle.ToString(), shot.OutputNom.ToString(), shot.OutputAct.ToString(), shot.State.GetDescription() });
                }
                // The width array has eight entries, one per column of the header row, and must
                // change with it.
                Add_Data_To_Array(QuareLia.Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { -20, 80, 80, 80, 80, 80, 80, -80 }));
            }
        }


        #endregion

        #region DorvaVioMeterController Variable

        /// <summary>
        /// Passes the switch and controller type to MediumController, then calls New with the given
        /// arguments and false. newArgument may be null here and is passed on as is.
        /// </summary>
        public DorvaVioMeterController(VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal)
            : base(vccSwitch, initialControllerType)
        {
            New(newArgument, false);
        }

        ~DorvaVioMeterController()
        {
        }

        /// <summary>
        /// Where rooms of this type are saved and loaded. The two properties after this one give
        /// the report-settings and report-file directories. All three are read from the global
        /// meter entries on each access.
        /// </summary>
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.MeterDirectory; }
        }

        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.MeterReportSettingsDirectory; }
        }

        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.MeterReportFilesDirectory; }
        }

        public override string FileExtention
        {
            get { return Constants.MeterFileExtention; }
        }

        /// <summary>
        /// Number of fault types this room uses. It sizes DtblShot,
        /// SequenceFaultTypeManualSelection and the shot report loop. A point's numeric FaultType
        /// indexes DtblShot, so it must stay below this count.
        /// </summary>
        public override int FaultTypeCount
        {
            get { return 14; }
        }

        /// <summary>
        /// Hides the base cursor behind a typed view. The get is an as-cast, so it returns null if
        /// the base holds a cursor of another type. Every use in this class expects the
        /// MeterTestPointElement that InitCursor creates.
        /// </summary>
        public new MeterTestPointElement MagneticCursor
        {
            get { return base.MagneticCursor as MeterTestPointElement; }
            set
            {
                base.MagneticCursor = value;
            }
        }

        /// <summary>
        /// Written as its enum name by GetXml and parsed back with Enum.Parse in LoadXml.
        /// </summary>
        public PrimarySecondary ValuesAre { get; set; }

        /// <summary>
        /// Both pulse flags are written as True/False text and read back with ParseBool;
        /// InitialData sets them to false.
        /// </summary>
        public bool AcceptOnePulseInTheNoLoadTest { get; set; }

        public bool RequireOneAdditionalPulseInTheCreepTest { get; set; }

        /// <summary>
        /// Test conditions written into the meter test file (made in InitialData).
        /// </summary>
        public Content WarmUpTime { get; set; }

        public Content StartUpTime { get; set; }

        public Content AmbientTemp { get; set; }

        public Content RelHumidity { get; set; }

        #endregion



        #region procedures

        /// <summary>
        /// Sets the room type first, then the global settings, so that GlobalSetting exists before
        /// base.InitialData runs. It must also exist before the four Content objects below are
        /// built, because each takes it as its first argument. Those Content objects use time,
        /// temperature and percent formats and are tied to XRioData.
        /// </summary>
        public override void InitialData(NewArgumentParameters newArgument)
        {
            Type = ControllerRoomTypes.Meter;
            UpdateGlobalSetting(newArgument.GlobalSetting);
            base.InitialData(newArgument);
            // With IsVoltageEnable off, UpdateTest sets every prefault and fault voltage amplitude
            // to 0.
            IsVoltageEnable = false;
            IsVoltageVBEnable = false;
            WarmUpTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            StartUpTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            AmbientTemp = new Content(GlobalSetting, FormatTypes.Temperature, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            RelHumidity = new Content(GlobalSetting, FormatTypes.Percent, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            AcceptOnePulseInTheNoLoadTest = false;
            RequireOneAdditionalPulseInTheCreepTest = false;
        }

        /// <summary>
        /// Creates or refreshes GlobalSetting. On first use it makes a new object and returns: a
        /// clone of the meter template when byTemplate is set, or a fresh Meter setting otherwise.
        /// Later calls with byTemplate copy the template into the existing object, so references
        /// that already hold it keep the same instance. Later calls without byTemplate leave it
        /// unchanged.
        /// </summary>
        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            if (GlobalSetting == null)
            {
                GlobalSetting = byTemplate ? Global.SWS.Settings.GlobalSettingsPackage.MeterGlobalSettings.Clone() as GlobalSetting : new GlobalSetting(ReportAndSettingTypes.Meter);
                return;
            }
            if (byTemplate)
            {
                GlobalSetting.Copy(Global.SWS.Settings.GlobalSettingsPackage.MeterGlobalSettings);
            }
        }

        public override void OnRioChangeWhenTestIsClear()
        {
            base.OnRioChangeWhenTestIsClear();
        }

        /// <summary>
        /// Sets the default wiring for a meter room on top of the base defaults: three-phase
        /// current output on IL1 to IL3, no voltage outputs, Trip and Start on the first two binary
        /// inputs, and CBAux on the first binary output. The loops use fixed counts of six analog
        /// channels and four binary outputs, so those lists must have at least that many entries.
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            base.InitHardwareConfiguration();
            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.ThreePhase;

            // Entry i is the target of current channel i, and channels 3 to 5 are Not_Used. The
            // same array supplies both target and label, so the two stay in step.
            AnalogOutputI[] currentTargets = { AnalogOutputI.IL1, AnalogOutputI.IL2, AnalogOutputI.IL3, AnalogOutputI.Not_Used, AnalogOutputI.Not_Used, AnalogOutputI.Not_Used };
            for (int channel = 0; channel < 6; channel++)
            {
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[channel].Target = AnalogOutputV.Not_Used;
            }
            for (int channel = 0; channel < 6; channel++)
            {
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[channel].Target = currentTargets[channel];
            }
            for (int channel = 0; channel < 6; channel++)
            {
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[channel].Label = AnalogOutputV.Not_Used.GetDescription(0);
            }
            for (int channel = 0; channel < 6; channel++)
            {
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[channel].Label = currentTargets[channel].GetDescription(0);
            }

            // Binary input 0 is Trip and input 1 is Start, both potential-free; any further inputs
            // keep the base defaults.
            HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Trip.GetDescription(0);
            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Trip;
            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.PotentialFree;
            HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.Start.GetDescription(0);
            HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Start;
            HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.PotentialFree;

            // Only output 0 is used, as CBAux; the other three are Not_Used.
            BinaryOutputContactTargets[] binaryOutputTargets = { BinaryOutputContactTargets.CBAux, BinaryOutputContactTargets.Not_Used, BinaryOutputContactTargets.Not_Used, BinaryOutputContactTargets.Not_Used };
            for (int contact = 0; contact < 4; contact++)
            {
                HardwareData.BinaryOutputConfig.ContactDataList[contact].Target = binaryOutputTargets[contact];
            }
            for (int contact = 0; contact < 4; contact++)
            {
                HardwareData.BinaryOutputConfig.ContactDataList[contact].Label = binaryOutputTargets[contact].GetDescription(0);
            }

            // Called after every target and label above is assigned, so the channel update sees
            // the final assignment.
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }

        /// <summary>
        /// The RIO type is set to Meter before the blocks are ordered.
        /// </summary>
        protected override void InitRioObjects(NewArgumentParameters newArgument)
        {
            base.InitRioObjects(newArgument);
            RioData.RoomRioType = RioTypes.Meter;
            RioData.OrderBlocks();
        }

        /// <summary>
        /// Builds a test sequence of three frames in this order: Prefault with a 1 s timeout, Fault
        /// with a 6 s timeout and binary input, and Post Fault with a 0.5 s timeout. UpdateTest
        /// relies on this layout by position: frame 0 is prefault, frame 1 is fault with extra
        /// frags FragList[1] and FragList[2], and frame 2 is post fault. Adding, removing or
        /// reordering frames or frags here changes what UpdateTest writes to. MagneticCursor must
        /// already exist, because its TestInfo is loaded at the end.
        /// </summary>
        protected override void InitTestNear()
        {
            // TestNear is flagged as having a prefault stage, matching the Prefault frame added
            // first.
            TestNear.HavePreFault = true;

            _Frame prefaultFrame = new _Frame("Prefault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(prefaultFrame);
            _BaseFrag prefaultFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            prefaultFrame.AddFrag(prefaultFrag);
            prefaultFrame.TriggerSetting.TimeOut.Value = 1d;
            prefaultFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            // Each main frag gets the nominal values for the device's FNom; the fault frag gets
            // this call only after its links and value update.
            SetFerquencyAndAmplitudeToNominalValue(prefaultFrag, RioData.Device.NominalValues.FNom);

            _Frame faultFrame = new _Frame("Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(faultFrame);
            _BaseFrag faultFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            faultFrame.AddFrag(faultFrag);
            faultFrame.TriggerSetting.TimeOut.Value = 6d;
            // The fault frame ends by timeout and binary input, with condition _01 in slot 0 of
            // its trigger conditions.
            faultFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            faultFrame.TriggerSetting.Conditions[0] = TriggerConditions._01;
            // The delay after trigger follows the trip time at this XRIO path, with 1 and 0 as the
            // link's other arguments. The fault frag's voltage limit follows VNOM with 1.2 and 0.
            faultFrame.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME", 1d, 0d);
            faultFrag.VLimitFrag.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/VNOM/Value", 1.2, 0d);
            // Refreshes the fault frag's derived values once the links are set, before the vector
            // view and nominal values are applied.
            faultFrag.UpdateValue(null, false, TransducerMeterChangedRefrences.All);

            // Every item of every vector diagram gets the same small txt_A and txt_V value.
            for (int diagram = 0; diagram < VectorViewData.Count; diagram++)
            {
                for (int item = 0; item < VectorViewData[diagram].Count; item++)
                {
                    VectorViewData[diagram][item].txt_A = 1e-07;
                    VectorViewData[diagram][item].txt_V = 1e-07;
                }
            }

            SetFerquencyAndAmplitudeToNominalValue(faultFrag, RioData.Device.NominalValues.FNom);
            // Two extra non-main frags are appended to the fault frame. With the main frag as
            // entry 0, they become FragList[1] and FragList[2], which UpdateTest zeroes in two
            // different ways, so both must exist.
            faultFrame.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, false));
            faultFrame.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, false));

            _Frame postFaultFrame = new _Frame("Post Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(postFaultFrame);
            _BaseFrag postFaultFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting, true);
            postFaultFrame.AddFrag(postFaultFrag);
            postFaultFrame.TriggerSetting.TimeOut.Value = 0.5;
            postFaultFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            SetFerquencyAndAmplitudeToNominalValue(postFaultFrag, RioData.Device.NominalValues.FNom);

            // The cursor's TestInfo is loaded with this room's Type, while FinalTestInfo is loaded
            // as a Sequencer test; both use the same TestNear and frag data.
            MagneticCursor.TestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.Sequencer, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        /// <summary>
        /// Creates the signal view settings and runs validation on them before the meter defaults
        /// below are set.
        /// </summary>
        public override void InitSignalViewSaveLoad()
        {
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);
            ValidationSignalViewData();
            // The view spans −1 s to 6.5 s. C4 to C6 are differences of the first three cursor
            // times: C4 = 6.5 − (−1) = 7.5, C5 = −1 − 6.5 = −7.5 and C6 = −1 − (−1) = 0. They must
            // be recomputed whenever C1 to C3 change.
            SignalViewData.Tmin = -1d;
            SignalViewData.Tmax = 6.5;
            SignalViewData.C1Time = -1d;
            SignalViewData.C2Time = 6.5;
            SignalViewData.C3Time = -1d;
            SignalViewData.C4Time = SignalViewData.C2Time - SignalViewData.C1Time;
            SignalViewData.C5Time = SignalViewData.C3Time - SignalViewData.C2Time;
            SignalViewData.C6Time = SignalViewData.C1Time - SignalViewData.C3Time;

            // Each graph lookup is checked for null, so a diagram missing from ZedgraphData is
            // skipped. Va and the two current graphs get fixed Y ranges, and Ia and the binary
            // input graph are made visible.
            SaveAndLoadZedGraphs graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVa];
            if (graph != null)
            {
                graph.Ymin = -98.79609;
                graph.Ymax = 99.24516;
            }
            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa];
            if (graph != null)
            {
                graph.Ymin = -0.0055;
                graph.Ymax = 0.00552;
                graph.Visibility = true;
            }
            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIb];
            if (graph != null)
            {
                graph.Ymin = -0.0055;
                graph.Ymax = 0.00552;
            }
            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.BinaryInput];
            if (graph != null)
            {
                graph.Visibility = true;
            }

            // All signal titles are first reset to Not Used, then the first two are named Trip and
            // Start to match binary inputs 0 and 1 from InitHardwareConfiguration. The list must
            // have at least two entries.
            for (int signal = 0; signal < SignalViewData.ShowActualSignalsInDiagrams.Count; signal++)
            {
                SignalViewData.ShowActualSignalsInDiagrams[signal].SignalTitle = "Not Used";
            }
            SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
            SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";
        }

        /// <summary>
        /// After the base setup, sets meter defaults for the search and load contents, creates the
        /// shot tables and the selection flags for each fault type, then applies limits and links.
        /// The test voltages come from the prefault main frag, so TestNear must already be built
        /// when this runs.
        /// </summary>
        protected override void InitDataSourcesAndVariables()
        {
            base.InitDataSourcesAndVariables();
            AbsoluteSearchResolution.FormatType = FormatTypes.Current;
            RelativeSearchResolution.FormatType = FormatTypes.Percent;
            SearchInterval.FormatType = FormatTypes.Current;
            SearchInterval.Value = 0.2;
            ILoadAmplitude.FormatType = FormatTypes.Current;
            DCDelay.Value = 0.1;
            // Phase voltage is half of Vnom, and line voltage is that half times Constants.Sqrt3.
            // For a Vnom of 100, VoltageLN is 50 and VoltageLL is 50 × Constants.Sqrt3.
            VoltageLN.Value = TestNear.FrameList[0].FragMain.Vnom / 2d;
            VoltageLL.Value = TestNear.FrameList[0].FragMain.Vnom * Constants.Sqrt3 / 2d;
            MaxFaultTimeAbs.Value = 6d;

            // One table per fault type, named DTBLShot0 up to DTBLShot13 for 14 fault types. The
            // list index is the fault-type number used by AddShotTest, InsertShotTest, LoadXml and
            // the report.
            DtblShot = new List<DataTable>();
            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
            {
                DtblShot.Add(new DataTable("DTBLShot" + faultType.ToString()));
            }
            // Every table gets the same 14 columns, keyed by enum names. FillShotRowValues and the
            // image and assessment writes use these names, so a column added here must be filled
            // there too. Only colImage is typed as an Image; the rest take any object, and
            // colObject keeps the test point itself.
            foreach (DataTable table in DtblShot)
            {
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colTestMode.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colVoltage.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colCurrent.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colPowerAngle.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colSinCosPhi.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colMeasuredQuantity.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colPulsesNom.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colPulsesAct.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colENom.ToString(), typeof(object));
                table.Columns.Add(MeterShotTableColumns.colEAct.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                table.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }

            // One manual-selection flag per fault type, all off.
            SequenceFaultTypeManualSelection = new List<bool>();
            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
            {
                SequenceFaultTypeManualSelection.Add(false);
            }

            PreFaultCurrentAmplitudeIsFixedCurrent = true;
            PreFaultCurrentAngleIsFixedAngle = true;
            SpacekeyIsActive = false;
            MaxFaultTimeType = MaxFaultTimeTypes.Absolute;
            // Limits and links are applied after every default above is assigned, so they see the
            // final values.
            SetMinMaxOfContet();
            UpdateLinks();
            // −1 lies outside every row index, so none of these five indexes points at a row.
            ShotSelectedIndex = -1;
            CheckSelectedIndex = -1;
            SearchSelectedIndex = -1;
            PDSelectedIndex = -1;
            StabilitySelectedIndex = -1;
            AddfaultTypeAndAngle = new List<double> { 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d, 75d, 75d, 0d, 1d, 0d, 1d, 0d };
        }

        /// <summary>
        /// Reapplies linked values across this whole controller through the shared link updater;
        /// LoadXml calls this once after all elements are read.
        /// </summary>
        protected override void UpdateLinks()
        {
            QuareLia.Utilities.UpdateValueByLink(this, null);
        }

        /// <summary>
        /// Sets a unit range on both axes and starts a new curve list. The list holds only the
        /// cursor's line, so any curves held before are no longer in GraphCurveList.
        /// </summary>
        public override void InitImpedanceViewCurveList()
        {
            base.InitImpedanceViewCurveList();
            CharacteristicViewXAxisMin = 0d;
            CharacteristicViewXAxisMax = 1d;
            CharacteristicViewYAxisMin = 0d;
            CharacteristicViewYAxisMax = 1d;
            GraphCurveList = new CurveList();
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCursor.LineItem, -1);
        }

        /// <summary>
        /// Sets fixed defaults for the characteristic view: axis ranges, most interaction modes
        /// off, curve, result and test overlays on, a cartesian grid and the standard colours. No
        /// impedance loop is shown, and the view type is Meter.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();
            CharacteristicViewData.ImpXmin = 0.31924;
            CharacteristicViewData.ImpXmax = 12.6377;
            CharacteristicViewData.ImpYmin = 0.02;
            CharacteristicViewData.ImpYmax = 900d;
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
            CharacteristicViewData.ImpOptimizeAll = true;
            CharacteristicViewData.ImpZoomDuringTest = false;
            CharacteristicViewData.ImpPanMode = false;
            CharacteristicViewData.ImpShow_Curve_Tolerance = true;
            CharacteristicViewData.ImpShow_Curve_LineAngle = true;
            CharacteristicViewData.ImpShow_Result_Reaches = true;
            CharacteristicViewData.ImpShow_Result_Shots = true;
            CharacteristicViewData.ImpShow_Tests_Shots = true;
            CharacteristicViewData.ImpShow_Tests_CheckLines = true;
            CharacteristicViewData.ImpShow_Tests_SearchLines = true;
            CharacteristicViewData.ImpShow_Grid_PolarGrid = false;
            CharacteristicViewData.ImpShow_Grid_CartesianGrid = true;
            CharacteristicViewData.ImpColor_BackGround = System.Drawing.Color.White;
            CharacteristicViewData.ImpColor_Grid = Constants.GridColor;
            CharacteristicViewData.ImpColor_Tolerance = Constants.ToleranceColor;
            CharacteristicViewData.ImpColor_Characteristic_Tripping = Constants.TrippingColor;
            CharacteristicViewData.ImpColor_Characteristic_Starting = Constants.StartingColor;
            CharacteristicViewData.ImpColor_Characteristic_Extended = Constants.ExtendedColor;
            CharacteristicViewData.ImpColor_Characteristic_NonTripping = Constants.NonTrippingColor;
            CharacteristicViewData.showZL1E = false;
            CharacteristicViewData.showZL2E = false;
            CharacteristicViewData.showZL3E = false;
            CharacteristicViewData.showZL1L2 = false;
            CharacteristicViewData.showZL2L3 = false;
            CharacteristicViewData.showZL3L1 = false;
            CharacteristicViewData.showL2ZL3 = false;
            CharacteristicViewData.Type = CharacteristicViewTypes.Meter;
        }

        /// <summary>
        /// Only the position is taken from the point; no other cursor value changes.
        /// </summary>
        public override void SetMagneticCursorPosition_FromPoint(PointPair point)
        {
            MagneticCursor.Position = point;
        }

        /// <summary>
        /// Copies a stored test point's meter values onto the cursor after the base copy. tpe must
        /// be a MeterTestPointElement; otherwise meterPoint is null and the reads below throw.
        /// Values go through .Value and SText, so the cursor keeps its own Content objects, and
        /// Details is the one field that gets a clone.
        /// </summary>
        public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            base.SetMagneticCursorExtraData(tpe);
            MeterTestPointElement meterPoint = tpe as MeterTestPointElement;
            MagneticCursor.OutputNom.ReadOnlyColor = tpe.OutputNom.ReadOnlyColor;
            MagneticCursor.TestMode = meterPoint.TestMode;
            MagneticCursor.VoltageLN.Value = meterPoint.VoltageLN.Value;
            MagneticCursor.VoltageLL.Value = meterPoint.VoltageLL.Value;
            MagneticCursor.Current.Value = meterPoint.Current.Value;
            MagneticCursor.PowerAngle.Value = meterPoint.PowerAngle.Value;
            MagneticCursor.Icreep.Value = meterPoint.Icreep.Value;
            MagneticCursor.SinCosPhi.Value = meterPoint.SinCosPhi.Value;
            MagneticCursor.Tolerance.Value = meterPoint.Tolerance.Value;
            MagneticCursor.PauseTest = meterPoint.PauseTest;
            MagneticCursor.Details = (DetailsTestPointElement)meterPoint.Details.Clone();
            MagneticCursor.Time.Value = meterPoint.Time.Value;
            MagneticCursor.PulsesNom.Value = meterPoint.PulsesNom.Value;
            MagneticCursor.EnergyNom.Value = meterPoint.EnergyNom.Value;
            MagneticCursor.PulsesAct.Value = meterPoint.PulsesAct.Value;
            MagneticCursor.EnergyAct.Value = meterPoint.EnergyAct.Value;
            MagneticCursor.MeasuredQuantityContent.SText = meterPoint.MeasuredQuantityContent.SText;
        }

        public override void SetMagneticCursorExtraDataAfterUpdateTestIfPointSelected(BaseTestPointElement tpe)
        {
            base.SetMagneticCursorExtraDataAfterUpdateTestIfPointSelected(tpe);
        }

        protected override void ShowErrorSetting()
        {
        }

        protected override void SetMinMaxOfContet()
        {
            base.SetMinMaxOfContet();
        }

        /// <summary>
        /// Creates the cursor with the shared XRio, hardware and global settings. It sits at (1,
        /// 1), the top-right corner of the unit axis range set in InitImpedanceViewCurveList, and
        /// is drawn as a fixed-size magenta plus.
        /// </summary>
        protected override void InitCursor()
        {
            MagneticCursor = new MeterTestPointElement(XRioData, HardwareData, GlobalSetting);
            MagneticCursor.Label = "Magnetic Cursor";
            MagneticCursor.Position = new PointPair(1d, 1d);
            MagneticCursor.LineItem.Color = System.Drawing.Color.Magenta;
            MagneticCursor.LineItem.Symbol.Type = SymbolType.Plus;
            MagneticCursor.LineItem.Symbol.Size = 12f;
            MagneticCursor.LineItem.Symbol.DoChangeSizeScale = false;
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;
        }

        public override void UpdateBinaryOutput()
        {
        }

        /// <summary>
        /// Updating analog outputs here only refreshes which voltage outputs are enabled.
        /// </summary>
        public override void UpdateAnalogOutput()
        {
            EnabledVoltage();
        }

        /// <summary>
        /// Collects link references for the report: this controller's own links under the prefix
        /// "Room setting / ", followed by those of TestNear.
        /// </summary>
        protected override List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> links = new List<LinkToXRioReport>();
            links.AddRange(QuareLia.Utilities.LinkToXRioReport(this, "Room setting / ", null));
            links.AddRange(TestNear.GetLinkRefrences());
            return links;
        }

        public override void CalcTestPointTimes(BaseTestPointElement tpe)
        {
            // A meter shot is expected to run for its test time, within its tolerance.
            MeterTestPointElement meterPoint = tpe as MeterTestPointElement;
            // tpe is read as a MeterTestPointElement; another type leaves meterPoint null and this
            // line throws.
            tpe.OutputNomDouble = meterPoint.Time.Value;
            // Tolerance is a percentage of Time. With Time 60 s and Tolerance 2, the minimum is 60
            // × 0.98 = 58.8 s and the maximum is 60 × 1.02 = 61.2 s; a tolerance of 0 makes all
            // three values equal.
            tpe.OutputMinDouble = meterPoint.Time.Value * (1 - meterPoint.Tolerance.Value / 100d);
            tpe.OutputMaxDouble = meterPoint.Time.Value * (1 + meterPoint.Tolerance.Value / 100d);
            // The base call runs after the three outputs are set, so it sees these values.
            base.CalcTestPointTimes(tpe);
        }

        /// <summary>
        /// Every fault type reports a zone, with or without shape, whatever faultType is.
        /// </summary>
        protected override bool HaveZoneWithShape(int faultType)
        {
            return true;
        }

        protected override bool HaveZone(int faultType)
        {
            return true;
        }

        /// <summary>
        /// Turns a test point into a ready shot. UpdateTest fills the test's frames from the point,
        /// the state is set from the errors found, the expected times are computed and the marker
        /// is styled. After this call the point is either Not_Tested or Out_Of_Range, and its
        /// border colour, gray or magenta, follows that state.
        /// </summary>
        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            MeterTestPointElement meterPoint = tpe as MeterTestPointElement;
            UpdateTest(test, meterPoint, null);
            // An error in either the test or the point's TestInfo makes the point Out_Of_Range.
            // Any earlier state, including a pass or fail, is replaced.
            meterPoint.State = test.HaveError || meterPoint.TestInfo.HaveError ? TestState.Out_Of_Range : TestState.Not_Tested;
            CalcTestPointTimes(meterPoint);
            meterPoint.LineItem.Symbol.Type = SymbolType.Circle;
            meterPoint.LineItem.Symbol.IsAntiAlias = true;
            meterPoint.LineItem.Symbol.Size = 10f;
            meterPoint.LineItem.Symbol.Border.Color = meterPoint.State == TestState.Out_Of_Range ? System.Drawing.Color.Magenta : System.Drawing.Color.Gray;
            meterPoint.LineItem.Symbol.Border.Width = 2f;
            meterPoint.LineItem.Symbol.DoChangeSizeScale = false;
        }

        protected override void SaveShotPrimitives(int colIndex)
        {
        }

        /// <summary>
        /// Appends a shot to the table of faultType. The point is copied by writing tpe to XML and
        /// loading that into a new element, so the stored row does not share the passed object, and
        /// later changes to tpe do not reach it. Unlike InsertShotTest, the copy's line is not
        /// added to the characteristic view.
        /// </summary>
        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            MeterTestPointElement meterPoint = new MeterTestPointElement(XRioData, HardwareData, GlobalSetting);
            meterPoint.LoadXml((tpe as MeterTestPointElement).GetXml(false));
            CalcShotPointValues(test, meterPoint);
            DataRow row = DtblShot[faultType].NewRow();
            // The image follows the state just set by CalcShotPointValues, which at this point can
            // only be Not_Tested or Out_Of_Range.
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = meterPoint.State == TestState.Not_Tested ? Resources.notTested : Resources.outOfRange;
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = meterPoint.StateContent;
            FillShotRowValues(row, meterPoint);
            DtblShot[faultType].Rows.Add(row);
        }

        /// <summary>
        /// Inserts a shot at index in the table of faultType. Unlike AddShotTest, the passed tpe
        /// itself is computed and stored, and its line is added to the characteristic view curves.
        /// DataRowCollection.InsertAt appends the row when index is larger than the row count.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            MeterTestPointElement meterPoint = tpe as MeterTestPointElement;
            CalcShotPointValues(test, meterPoint);
            DataRow row = DtblShot[faultType].NewRow();
            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = meterPoint.State == TestState.Not_Tested ? Resources.notTested : Resources.outOfRange;
            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = meterPoint.StateContent;
            FillShotRowValues(row, meterPoint);
            CharacteristicViewCurveListAddAndAntiAlias(meterPoint.LineItem, -1);
            DtblShot[faultType].Rows.InsertAt(row, index);
        }

        /// <summary>
        /// Fills every meter column from the point. Cells hold the point's own Content and enum
        /// values, not formatted strings, and colObject keeps the point for the report and for
        /// GetXml.
        /// </summary>
        void FillShotRowValues(DataRow row, MeterTestPointElement meterPoint)
        {
            row[MeterShotTableColumns.colTestMode.ToString()] = meterPoint.TestMode;
            row[MeterShotTableColumns.colVoltage.ToString()] = meterPoint.VoltageLN;
            row[MeterShotTableColumns.colCurrent.ToString()] = meterPoint.Current;
            row[MeterShotTableColumns.colPowerAngle.ToString()] = meterPoint.PowerAngle;
            row[MeterShotTableColumns.colSinCosPhi.ToString()] = meterPoint.SinCosPhi;
            row[MeterShotTableColumns.colMeasuredQuantity.ToString()] = meterPoint.MeasuredQuantityContent;
            row[MeterShotTableColumns.colPulsesNom.ToString()] = meterPoint.PulsesNom;
            row[MeterShotTableColumns.colPulsesAct.ToString()] = meterPoint.PulsesAct;
            row[MeterShotTableColumns.colENom.ToString()] = meterPoint.EnergyNom;
            row[MeterShotTableColumns.colEAct.ToString()] = meterPoint.EnergyAct;
            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = meterPoint.UserComment;
            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = meterPoint;
        }

        /// <summary>
        /// Writes a test point into the three frames of test, laid out as in InitTestNear. The
        /// fault frag gets balanced three-phase current at the point's amplitude and power angle,
        /// and the fault frame times out after the point's Time. Voltages are Vnom or zero, and the
        /// prefault load current is taken from the fault currents by fault type or fixed by
        /// setting. The extra fault frags are zeroed, every main frag's phases are shifted by
        /// FaultInceptionAngle, and the point's TestInfo is loaded last.
        /// </summary>
        protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            // Frame and frag positions are fixed by InitTestNear: test must have at least three
            // frames, and its fault frame at least three frags.
            _BaseFrag prefaultFrag = test.FrameList[0].FragMain;
            _BaseFrag postFaultFrag = test.FrameList[2].FragMain;
            _BaseFrag faultSecondFrag = test.FrameList[1].FragList[1];
            _BaseFrag faultThirdFrag = test.FrameList[1].FragList[2];
            _BaseFrag faultFrag = test.FrameList[1].FragMain;

            faultFrag.FaultType = bPoint.FaultType;
            // The shot's current flows in the three phases at its power angle for its test time.
            MeterTestPointElement meterPoint = bPoint as MeterTestPointElement;
            faultFrag.Ia1AmplitudeDoub = faultFrag.Ia2AmplitudeDoub = faultFrag.Ia3AmplitudeDoub = meterPoint.Current.Value;
            // Phases are the negated power angle in 120° steps: for a power angle of 30°, Ia1 is
            // −30°, Ia2 is −150° and Ia3 is 90°.
            faultFrag.Ia1PhaseDoub = -meterPoint.PowerAngle.Value;
            faultFrag.Ia2PhaseDoub = -meterPoint.PowerAngle.Value - 120d;
            faultFrag.Ia3PhaseDoub = -meterPoint.PowerAngle.Value + 120d;
            faultFrag.UpdateValue(null, false, TransducerMeterChangedRefrences.All);
            // CalculateMaxFaultTime runs before the timeout is set on the next line, so the fault
            // frame's timeout ends up as the point's Time whatever that call wrote to it.
            CalculateMaxFaultTime(test, bPoint);
            test.FrameList[1].TriggerSetting.TimeOut.Value = meterPoint.Time.Value;

            // Voltage is Vnom only when IsVoltageEnable is set; otherwise the prefault and fault
            // frags both get 0 V, as in a default meter room. Phases stay at 0°, −120° and 120°.
            double voltage = IsVoltageEnable ? faultFrag.Vnom : 0d;
            prefaultFrag.Va1_Amplitude.Value = voltage;
            prefaultFrag.Va1_Phase.Value = 0d;
            prefaultFrag.Va2_Amplitude.Value = voltage;
            prefaultFrag.Va2_Phase.Value = -120d;
            prefaultFrag.Va3_Amplitude.Value = voltage;
            prefaultFrag.Va3_Phase.Value = 120d;
            faultFrag.Va1_Amplitude.Value = voltage;
            faultFrag.Va1_Phase.Value = 0d;
            faultFrag.Va2_Amplitude.Value = voltage;
            faultFrag.Va2_Phase.Value = -120d;
            faultFrag.Va3_Amplitude.Value = voltage;
            faultFrag.Va3_Phase.Value = 120d;

            double loadAmplitude = 0d;
            double loadAngle = 0d;
            // Picks the reference load current from the fault currents by fault type. The ±120°
            // offsets bring L2 and L3 readings back to the L1 reference: with Ia2 at −150°, L2E
            // gives −30°. Fault types not listed leave amplitude and angle at 0.
            switch ((FaultTypesx)bPoint.FaultType)
            {
                case FaultTypesx.L1E:
                    loadAmplitude = faultFrag.Ia1_Amplitude.Value;
                    loadAngle = faultFrag.Ia1_Phase.Value;
                    break;
                case FaultTypesx.L2E:
                    loadAmplitude = faultFrag.Ia2_Amplitude.Value;
                    loadAngle = faultFrag.Ia2_Phase.Value + 120d;
                    break;
                case FaultTypesx.L3E:
                    loadAmplitude = faultFrag.Ia3_Amplitude.Value;
                    loadAngle = faultFrag.Ia3_Phase.Value - 120d;
                    break;
                case FaultTypesx.L1L2:
                    loadAmplitude = faultFrag.Ia1_Amplitude.Value;
                    loadAngle = faultFrag.Ia1_Phase.Value;
                    break;
                case FaultTypesx.L2L3:
                    loadAmplitude = faultFrag.Ia2_Amplitude.Value;
                    loadAngle = faultFrag.Ia2_Phase.Value + 120d;
                    break;
                case FaultTypesx.L3L1:
                    loadAmplitude = faultFrag.Ia1_Amplitude.Value;
                    loadAngle = faultFrag.Ia3_Phase.Value - 120d;
                    break;
                case FaultTypesx.L1L2L3:
                case FaultTypesx.L1L2L3E:
                case FaultTypesx.ThreePhaseLoad:
                    loadAmplitude = faultFrag.Ia1_Amplitude.Value;
                    loadAngle = faultFrag.Ia1_Phase.Value;
                    break;
            }

            // With a fixed current, ILoadAmplitude replaces the picked amplitude; otherwise it
            // scales it, so a 5 A fault current with a factor of 0.2 gives a 1 A prefault load.
            if (PreFaultCurrentAmplitudeIsFixedCurrent)
            {
                loadAmplitude = ILoadAmplitude.Value;
            }
            else
            {
                loadAmplitude *= ILoadAmplitude.Value;
            }
            // A fixed angle uses the negated ILoadAngle, the same sign rule as the fault phases;
            // otherwise the picked angle is kept.
            if (PreFaultCurrentAngleIsFixedAngle)
            {
                loadAngle = -ILoadAngle.Value;
            }

            // Prefault currents form a balanced three-phase set around loadAngle, at −120° and
            // +120° from it.
            prefaultFrag.Ia1_Amplitude.Value = loadAmplitude;
            prefaultFrag.Ia1_Phase.Value = loadAngle;
            prefaultFrag.Ia2_Amplitude.Value = loadAmplitude;
            prefaultFrag.Ia2_Phase.Value = loadAngle - 120d;
            prefaultFrag.Ia3_Amplitude.Value = loadAmplitude;
            prefaultFrag.Ia3_Phase.Value = loadAngle + 120d;

            // Limits are refreshed on the frags changed here. The third fault frag is zeroed first
            // and gets its limits afterwards.
            prefaultFrag.SetMinMAxOfContet();
            faultSecondFrag.SetMinMAxOfContet();
            postFaultFrag.SetMinMAxOfContet();
            faultThirdFrag.SetToZero_Amplitude_Phase_Frequency_Channels();
            faultThirdFrag.SetMinMAxOfContet();

            // Main frags run at the fault frag's Fnom. The second fault frag is set to 0 Hz, and
            // all its amplitudes and phases to 0.
            SetChannelFrequencies(prefaultFrag, faultFrag.Fnom);
            SetChannelFrequencies(postFaultFrag, faultFrag.Fnom);
            SetChannelFrequencies(faultFrag, faultFrag.Fnom);
            SetChannelFrequencies(faultSecondFrag, 0d);
            ClearChannelAmplitudesAndPhases(faultSecondFrag);

            // Shifts all six voltage and current phases of each main frag by FaultInceptionAngle
            // and folds each result with AngleFullSimplify. Real and imaginary parts are updated
            // both before and after the shift, and the extra fault frags are not shifted.
            for (int frame = 0; frame < 3; frame++)
            {
                _BaseFrag frag = test.FrameList[frame].FragMain;
                frag.UpdateRealImaginaryOfDTBLMain(false);
                frag.Va1_Phase.Value = Mathematics.AngleFullSimplify(frag.Va1_Phase.Value + FaultInceptionAngle.Value);
                frag.Va2_Phase.Value = Mathematics.AngleFullSimplify(frag.Va2_Phase.Value + FaultInceptionAngle.Value);
                frag.Va3_Phase.Value = Mathematics.AngleFullSimplify(frag.Va3_Phase.Value + FaultInceptionAngle.Value);
                frag.Ia1_Phase.Value = Mathematics.AngleFullSimplify(frag.Ia1_Phase.Value + FaultInceptionAngle.Value);
                frag.Ia2_Phase.Value = Mathematics.AngleFullSimplify(frag.Ia2_Phase.Value + FaultInceptionAngle.Value);
                frag.Ia3_Phase.Value = Mathematics.AngleFullSimplify(frag.Ia3_Phase.Value + FaultInceptionAngle.Value);
                frag.UpdateRealImaginaryOfDTBLMain(false);
            }

            // TestInfo is loaded last so it reads the finished frames; CalcShotPointValues reads
            // its HaveError right after this returns.
            bPoint.TestInfo.Load(test, FragNew, FragDelta, FragFinal, Type, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        /// <summary>
        /// Puts one frequency on all twelve channels, the three phases each of Va, Vb, Ia and Ib.
        /// </summary>
        void SetChannelFrequencies(_BaseFrag frag, double frequency)
        {
            frag.Va1FrequencyDoub = frequency;
            frag.Va2FrequencyDoub = frequency;
            frag.Va3FrequencyDoub = frequency;
            frag.Vb1FrequencyDoub = frequency;
            frag.Vb2FrequencyDoub = frequency;
            frag.Vb3FrequencyDoub = frequency;
            frag.Ia1FrequencyDoub = frequency;
            frag.Ia2FrequencyDoub = frequency;
            frag.Ia3FrequencyDoub = frequency;
            frag.Ib1FrequencyDoub = frequency;
            frag.Ib2FrequencyDoub = frequency;
            frag.Ib3FrequencyDoub = frequency;
        }

        /// <summary>
        /// Zeroes amplitude and phase on the same twelve channels and leaves their frequencies as
        /// they are.
        /// </summary>
        void ClearChannelAmplitudesAndPhases(_BaseFrag frag)
        {
            frag.Va1AmplitudeDoub = 0d;
            frag.Va2AmplitudeDoub = 0d;
            frag.Va3AmplitudeDoub = 0d;
            frag.Vb1AmplitudeDoub = 0d;
            frag.Vb2AmplitudeDoub = 0d;
            frag.Vb3AmplitudeDoub = 0d;
            frag.Ia1AmplitudeDoub = 0d;
            frag.Ia2AmplitudeDoub = 0d;
            frag.Ia3AmplitudeDoub = 0d;
            frag.Ib1AmplitudeDoub = 0d;
            frag.Ib2AmplitudeDoub = 0d;
            frag.Ib3AmplitudeDoub = 0d;
            frag.Va1PhaseDoub = 0d;
            frag.Va2PhaseDoub = 0d;
            frag.Va3PhaseDoub = 0d;
            frag.Vb1PhaseDoub = 0d;
            frag.Vb2PhaseDoub = 0d;
            frag.Vb3PhaseDoub = 0d;
            frag.Ia1PhaseDoub = 0d;
            frag.Ia2PhaseDoub = 0d;
            frag.Ia3PhaseDoub = 0d;
            frag.Ib1PhaseDoub = 0d;
            frag.Ib2PhaseDoub = 0d;
            frag.Ib3PhaseDoub = 0d;
        }

        /// <summary>
        /// Recomputes the cursor against TestNear and shows any errors in its state text. Nothing
        /// happens before TestNear is built. FinalTestInfo is reloaded only when the cursor is a
        /// shot test; for other test types it keeps its last data, and its errors still count
        /// below.
        /// </summary>
        public override void UpdateTestNear()
        {
            if (TestNear == null)
            {
                return;
            }
            CalcShotPointValues(TestNear, MagneticCursor);
            if (MagneticCursor.TestType == TestTypes.Shot)
            {
                FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, this.Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            }
            Content stateContent = MagneticCursor.StateContent;
            // When either the test or FinalTestInfo has an error, " : " and both error strings,
            // joined without a separator, are appended to the state text that CalcShotPointValues
            // just set.
            stateContent.SText = stateContent.SText + (TestNear.HaveError || FinalTestInfo.HaveError ? " : " + TestNear.ErrorString + FinalTestInfo.ErrorString : "");
        }

        public override void LoadMagneticCursorToFaultFrag()
        {
            base.LoadMagneticCursorToFaultFrag();
        }

        /// <summary>
        /// Disposes the cursor and clears the reference before the base dispose; exceptions from
        /// these steps are caught and ignored.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                MagneticCursor?.Dispose();
                MagneticCursor = null;
                base.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the room under a DorvaVioMeterController element: the base controller, the
        /// cursor, the value mode, the four test-condition contents, the two pulse flags and the
        /// shot tables. Each Content is nested inside its own named element, which is why LoadXml
        /// reads child.FirstNode. forReport is not passed on; every part is written with false.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement("DorvaVioMeterController");
            element.Add(base.GetXml(false));
            element.Add(new XElement("MagneticCursor", MagneticCursor.GetXml(false)));
            element.Add(new XElement("ValuesAre", ValuesAre.ToString()));
            element.Add(new XElement("WarmUpTime", WarmUpTime.GetXml(false)));
            element.Add(new XElement("StartUpTime", StartUpTime.GetXml(false)));
            element.Add(new XElement("AmbientTemp", AmbientTemp.GetXml(false)));
            element.Add(new XElement("RelHumidity", RelHumidity.GetXml(false)));
            element.Add(new XElement("AcceptOnePulseInTheNoLoadTest", AcceptOnePulseInTheNoLoadTest.ToString()));
            element.Add(new XElement("RequireOneAdditionalPulseInTheCreepTest", RequireOneAdditionalPulseInTheCreepTest.ToString()));
            // The shot tables are written using the colObject column's name; LoadXml rebuilds the
            // other columns from each stored point.
            element.Add(QuareLia.Utilities.GetXml(DtblShot, "DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            return element;
        }

        /// <summary>
        /// Reads what GetXml writes, dispatching on each child's name and collecting problems in
        /// ErrorWarnings rather than throwing. The MediumController child must come before
        /// DTBLShot, because it loads the base data and takes the TestNear clone that every loaded
        /// shot is computed against. An exception stops the loop and adds one Invalid element
        /// error, and whatever was already read stays in place.
        /// </summary>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {
            string elementName = "DorvaVioMeterController";
            try
            {
                // The root may carry either this name or "ELREVANMeter"; any other root is
                // reported as invalid and nothing is loaded.
                if (xElement.Name.LocalName == elementName || xElement.Name == "ELREVANMeter")
                {
                    _Test testClone = null;
                    // Children are handled in document order, so a repeated element overwrites
                    // what an earlier one set.
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "MediumController":
                                base.LoadXml(child, oldVersion);
                                // The clone is taken right after the base load, so UpdateTest
                                // writes shot values to the clone rather than to TestNear.
                                testClone = TestNear.Clone();
                                break;
                            case "MagneticCursor":
                                MagneticCursor.LoadXml(child.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);
                                break;
                            case "WarmUpTime":
                                WarmUpTime.LoadXml(child.FirstNode as XElement);
                                ErrorWarnings.AddRange(WarmUpTime.ErrorWarnings);
                                break;
                            case "StartUpTime":
                                StartUpTime.LoadXml(child.FirstNode as XElement);
                                ErrorWarnings.AddRange(StartUpTime.ErrorWarnings);
                                break;
                            case "AmbientTemp":
                                AmbientTemp.LoadXml(child.FirstNode as XElement);
                                ErrorWarnings.AddRange(AmbientTemp.ErrorWarnings);
                                break;
                            case "RelHumidity":
                                RelHumidity.LoadXml(child.FirstNode as XElement);
                                ErrorWarnings.AddRange(RelHumidity.ErrorWarnings);
                                break;
                            case "ValuesAre":
                                // Enum.Parse throws on an unknown name, which ends loading through
                                // the catch below.
                                ValuesAre = (PrimarySecondary)Enum.Parse(typeof(PrimarySecondary), child.Value);
                                break;
                            case "AcceptOnePulseInTheNoLoadTest":
                                AcceptOnePulseInTheNoLoadTest = QuareLia.Utilities.ParseBool(child, elementName, ErrorWarnings);
                                break;
                            case "RequireOneAdditionalPulseInTheCreepTest":
                                RequireOneAdditionalPulseInTheCreepTest = QuareLia.Utilities.ParseBool(child, elementName, ErrorWarnings);
                                break;
                            // All shot tables are cleared first, so the shots in the file replace
                            // those present rather than adding to them.
                            case "DTBLShot":
                                foreach (DataTable table in DtblShot)
                                {
                                    table.Rows.Clear();
                                }
                                List<XElement> tableElements = child.Elements().ToList();
                                // Each cell element holds one stored point. The table a row goes
                                // into is chosen by the point's FaultType, not by the table
                                // element it was found under.
                                for (int tableIndex = 0; tableIndex < tableElements.Count; tableIndex++)
                                {
                                    foreach (XElement rowElement in tableElements[tableIndex].Elements())
                                    {
                                        foreach (XElement cellElement in rowElement.Elements())
                                        {
                                            MeterTestPointElement meterPoint = new MeterTestPointElement(XRioData, HardwareData, GlobalSetting);
                                            meterPoint.LoadXml(cellElement.FirstNode as XElement);
                                            // The point is run through the cloned test so that its
                                            // frames and TestInfo are rebuilt; unlike
                                            // CalcShotPointValues, its saved State is kept.
                                            UpdateTest(testClone, meterPoint, null);
                                            ErrorWarnings.AddRange(meterPoint.ErrorWarnings);
                                            DataRow row = DtblShot[meterPoint.FaultType].NewRow();
                                            // The saved state picks the image and marker: gray
                                            // circle for Not_Tested, green plus for Passed, red
                                            // cross for every kind of failure, magenta circle for
                                            // Out_Of_Range. Any other state leaves the image cell
                                            // empty and the marker unchanged.
                                            switch (meterPoint.State)
                                            {
                                                case TestState.Not_Tested:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.notTested;
                                                    SetShotSymbol(meterPoint, SymbolType.Circle, System.Drawing.Color.Gray, 2f, 10f);
                                                    break;
                                                case TestState.Passed:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.passed;
                                                    SetShotSymbol(meterPoint, SymbolType.Plus, System.Drawing.Color.Green, 3f, 10f);
                                                    break;
                                                case TestState.Failed:
                                                case TestState.FailedTime:
                                                case TestState.FailedNoTrip:
                                                case TestState.UnwantedTrip:
                                                case TestState.TooEarly:
                                                case TestState.TooLate:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.failed;
                                                    SetShotSymbol(meterPoint, SymbolType.XCross, System.Drawing.Color.Red, 3f, 8f);
                                                    break;
                                                case TestState.Out_Of_Range:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.outOfRange;
                                                    SetShotSymbol(meterPoint, SymbolType.Circle, System.Drawing.Color.Magenta, 2f, 10f);
                                                    break;
                                            }
                                            // The base time calculation is used here, so the three
                                            // output values are not set from Time and Tolerance as
                                            // this class's override does.
                                            base.CalcTestPointTimes(meterPoint);
                                            // The assessment is built as a new Content from the
                                            // state description, in place of the point's
                                            // StateContent that AddShotTest stores.
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(meterPoint.State.GetDescription(0), XRioData, true);
                                            FillShotRowValues(row, meterPoint);
                                            DtblShot[meterPoint.FaultType].Rows.Add(row);
                                        }
                                    }
                                }
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
                                break;
                        }
                    }
                    // Links are reapplied once, after all children are read, and then the test
                    // clone is disposed.
                    UpdateLinks();
                    testClone.Dispose();
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Error));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : QuareLia.Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Error));
            }
        }

        /// <summary>
        /// Styles a loaded shot's marker. It sets the line colour, whereas CalcShotPointValues sets
        /// the border colour.
        /// </summary>
        void SetShotSymbol(BaseTestPointElement point, SymbolType symbolType, System.Drawing.Color color, float borderWidth, float size)
        {
            point.LineItem.Symbol.Type = symbolType;
            point.LineItem.Color = color;
            point.LineItem.Symbol.Border.Width = borderWidth;
            point.LineItem.Symbol.Size = size;
        }

        #endregion

    }
}
