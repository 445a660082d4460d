/*
 * Builds the HTML test report for the VI starting module from a tree of on/off report options.
 * InitReport picks the report settings, either cloned from a stored template or freshly built, and
 * ReportForm reads the option tree out of those settings. GenerateHTML resets the shared heading
 * counters and scratch buffers, then walks the report sections in a fixed order. For each enabled
 * option it adds a numbered heading through Utilities.ReportAddHeader and Add_Data_To_Array, then
 * calls a section writer. It returns the text held in HtmlData. The one section writer in this
 * file, for the "Other" test settings, fills the shared RA_inputData buffer and emits it as a
 * five-column table.
 */
using QuareLia;
using QuareLia.DataManager;
using System.Collections.Generic;
using QuareLia.Global;
using static System.Math;
using LorroVan.Medium;
using System;
using QuareLia.DataManager.VIStartingReport;

namespace LorroVan.AMProVIStarting
{
    public partial class AMProVIStartingController : MediumController, IDisposable
    {
        public double MaxX;
        /// <summary>
        /// Sets up both settings objects for this controller. Pass true to start from the saved VI
        /// starting template in SWS.Settings, or false to start from a new default
        /// VIStartingReportSettings. This must run before ReportForm or GenerateHTML is used,
        /// because both read ReportSettings.
        /// </summary>
        public override void InitReport(bool byTemplate)
        {
            // The base call runs first, so any value the base class gives these two settings
            // properties is replaced by the assignments below.
            base.InitReport(byTemplate);
            // When byTemplate is true, the template is cloned and cast with "as". If the clone is
            // not a ReportSettings, ReportSettings becomes null, and the next ReportForm access
            // throws.
            ReportSettings = byTemplate ? SWS.Settings.ReportSettingsPackage.VIStartingReportSettings.Clone() as ReportSettings : new VIStartingReportSettings(ReportAndSettingTypes.VIStarting);
            // InternalReportSettings is set by the same rule from its own Clone call or its own
            // constructor call, so it is not the same reference as ReportSettings.
            InternalReportSettings = byTemplate ? SWS.Settings.ReportSettingsPackage.VIStartingReportSettings.Clone() as ReportSettings : new VIStartingReportSettings(ReportAndSettingTypes.VIStarting);
        }

       /// <summary>
       /// Typed view of the option tree stored in ReportSettings.ReportForm. The getter uses "as",
       /// so it returns null when the stored form has another type, and GenerateHTML then fails on
       /// its first read of ReportForm._checked. The setter writes into whatever ReportSettings
       /// currently holds.
       /// </summary>
       public AMProVIStartingReportDefenitionData ReportForm
        {
            get { return ReportSettings.ReportForm as AMProVIStartingReportDefenitionData; }
            set { ReportSettings.ReportForm = value; }
        }

        /// <summary>
        /// Produces the report HTML. The order of the if-blocks below is the order of the sections
        /// in the output and also the order in which heading numbers are handed out. H1 calls mark
        /// top-level sections, and H2 and H3 calls mark nested headings. Every heading and table
        /// passes through Add_Data_To_Array, and the method ends by returning HtmlData as a string.
        /// </summary>
        override public string GenerateHTML()
        {
            #region ReportCounter
            // The four counters go by ref into every ReportAddHeader call, so that helper can
            // carry the heading numbering from one heading to the next. Zeroing them here makes
            // each GenerateHTML run number its headings from the start instead of continuing from
            // the previous run.
            RA_counter1 = 0;
            RA_counter2 = 0;
            RA_counter3 = 0;
            RA_counter4 = 0;
            // Scratch row buffer shared with the section writers. A writer such as
            // ___ReportForm_Test_Settings_Other clears it, fills it with rows of cell strings and
            // passes it to a table helper.
            RA_inputData = new List<List<string>> { };
            #endregion
            #region ListOfRA_dataHTML_String
            // Resets the second set of shared report state, the counter and accumulated string for
            // ListOfRA_dataHTML, before any section runs.
            Counter_ListOfRA_dataHTML = 0;
            ListOfRA_dataHTML_String = "";
            #endregion

            // Master switch. When the form as a whole is unchecked, no section is visited and the
            // method returns HtmlData untouched.
            if (ReportForm._checked == true)
            {
                // The report title is an H1 heading that includes FileName. It goes through the
                // same counters, so when numbering is on it takes the first number.
                Add_Data_To_Array(Utilities.ReportAddHeader($"AMPro VI Starting: {FileName}", LevelIncludeNumber.H1,
                                                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                #region ReportForm.Abstract
                // Abstract group: its H1 heading is written as soon as the group is checked, even
                // if none of its child options is enabled.
                if (ReportForm.Abstract._checked == true)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader($"Abstract: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region   Test_State
                    // Test State gets its own H2 heading, and the Summary and Detail options below
                    // add further headings before calling their writers.
                    if (ReportForm.Abstract.Test_State._checked == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test State: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4)); 
                        if (ReportForm.Abstract.Test_State.Summary == true)
                        {
                            // The "Summary" heading is also H2, the same level as "Test State", so
                            // it is numbered as a sibling of that heading rather than a child.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Summary", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            Test_State_Summary();
                        }
                        if (ReportForm.Abstract.Test_State.Detail == true)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Detail", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Abstract_Test_State_Detail();
                        }
                    }
                    #endregion
                    #region Date_and_Time
                    // All three checks must hold. If either Format_Type or Cases is unchecked, the
                    // whole Date and Time subsection, heading included, is left out even though
                    // Date_and_Time itself is checked. For example, with Date_and_Time and
                    // Format_Type checked but Cases unchecked, nothing is written.
                    if (ReportForm.Abstract.Date_and_Time._checked == true && ReportForm.Abstract.Date_and_Time.Format_Type._checked == true && ReportForm.Abstract.Date_and_Time.Cases._checked == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Date and Time", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Inside this branch both _checked values passed in are already known to
                        // be true. The writer also receives the two calendar format flags and the
                        // four case flags (start, end, elapsed, report time) to choose what to
                        // print.
                        ___ReportForm_Abstract_Date_and_Time(ReportForm.Abstract.Date_and_Time.Format_Type._checked,
                            ReportForm.Abstract.Date_and_Time.Format_Type.Persian,
                            ReportForm.Abstract.Date_and_Time.Format_Type.Christian,
                            ReportForm.Abstract.Date_and_Time.Cases._checked,
                            ReportForm.Abstract.Date_and_Time.Cases.Start_Date_and_Time,
                            ReportForm.Abstract.Date_and_Time.Cases.End_Date_and_Time,
                            ReportForm.Abstract.Date_and_Time.Cases.Time_Elapsed,
                            ReportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time);
                    }
                    #endregion
                    #region Location
                    // No heading is added here. The Location writer only receives the numbering
                    // setting, so any heading it shows is its own.
                    if (ReportForm.Abstract.Location == true)
                    {
                        ___ReportForm_Abstract_Location(
                            ReportForm.ReportDocumentSettings.ReportIncludeNumber);
                    }
                    #endregion
                    #region Test_Module
                    if (ReportForm.Abstract.Test_Module == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Module", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Only the border setting is passed on, because the Test Module heading
                        // was already added just above.
                        ___ReportForm_Abstract_Test_Module(
                          ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                    #endregion
                    #region Comment
                    if (ReportForm.Abstract.Comment == true)
                    {
                        // Like Location, Comment has no heading added here. The writer gets the
                        // user comment text, the numbering setting and the border setting.
                        ___ReportForm_Abstract_Comment(
                            ReportForm.ReportDocumentSettings.UserComment, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                            ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                    #endregion
                    #region Tested_By
                    if (ReportForm.Abstract.Tested_By == true)
                    {
                        // The writer gets the tester, approver and company values, each with its
                        // own show flag, so it can leave out any of the three rows individually.
                        ___ReportForm_Abstract_Tested_By(
                            ReportForm.ReportDocumentSettings.TesterMan, ReportForm.ReportDocumentSettings.TestApprovedBy, ReportForm.ReportDocumentSettings.TesterCompany, ReportForm.ReportDocumentSettings.ShowTesterMan,
                            ReportForm.ReportDocumentSettings.ShowTestApprovedBy,
                            ReportForm.ReportDocumentSettings.ShowTesterCompany, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                            ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                    #endregion
                }
                #endregion
                #region ReportForm.Test_Object___General_Data
                // General Data group: an H1 heading, then the Device Settings items and Other RIO
                // Functions.
                if (ReportForm.Test_Object___General_Data._checked == true)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader($"Test Object - General Data: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    #region   Device_Settings
                    // Device Settings: Substation_Bay and Device call their writers with no
                    // heading from this method. Every other item gets its H2 heading first.
                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Device Settings: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay == true)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Device == true)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Device();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value == true)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Nominal Value", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors == true)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Residual Voltage/Current Factors", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Limits == true)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Limits", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters == true)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Debounce/Deglitch Filters", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection == true)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Overload Detection", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                    }
                    #endregion
                    #region Other_RIO_Functions
                    // Other RIO Functions sits beside Device Settings under the General Data H1,
                    // not inside Device Settings.
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other RIO Functions", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                    #endregion
                }
                #endregion
                #region ReportForm.Test_Object___VI_Starting_Parameters
                // VI Starting Parameters group: the Setting and Characteristic items each add an
                // H2 heading and call their writer, and Custom_Report adds no heading.
                if (ReportForm.Test_Object___VI_Starting_Parameters._checked == true)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader($"Test Object - VI Starting Parameters: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    if (ReportForm.Test_Object___VI_Starting_Parameters.Setting == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Characteristic", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Object___VIStarting_Parameters_Setting();
                    }
                    #region   Characteristic
                    if (ReportForm.Test_Object___VI_Starting_Parameters.Characteristic == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Characteristic", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Object___VIStarting_Parameters_Characteristic();
                    }
                    #endregion
                    #region Custom_Report
                    if (ReportForm.Test_Object___VI_Starting_Parameters.Custom_Report == true)
                    {
                        // No heading is added here before the custom report writer runs.
                        ___ReportForm_Test_Object____Custom_Report();
                    }
                    #endregion
                }
                #endregion
                #region ReportForm.Hardware_Configuration
                // Hardware Configuration group: five optional H2 subsections in fixed order.
                if (ReportForm.Hardware_Configuration._checked == true)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader($"Hardware Configuration: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region Test_Equipment
                    if (ReportForm.Hardware_Configuration.Test_Equipment == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Equipment", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Test_Equipment();
                    }
                    #endregion
                    #region Hardware_Check
                    if (ReportForm.Hardware_Configuration.Hardware_Check == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Hardware Check", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Hardware_Check();
                    }
                    #endregion
                    #region Simulating RIO Analog Outputs
                    // Analog Outputs also requires the General Data group to be checked. If
                    // General Data is turned off, this subsection is left out even when
                    // Analog_Outputs is on.
                    if (ReportForm.Hardware_Configuration.Analog_Outputs == true && ReportForm.Test_Object___General_Data._checked == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Analog Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Analog_Outputs();
                    }
                    #endregion
                    #region Analog_Inputs
                    if (ReportForm.Hardware_Configuration.Binary_Analog_Inputs == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Binary/Analog Inputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs();
                    }
                    #endregion
                    #region Binary_Outputs
                    if (ReportForm.Hardware_Configuration.Binary_Outputs == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Binary Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Binary_Outputs();
                    }
                    #endregion
                    #region Analog_DC_Input
                    if (ReportForm.Hardware_Configuration.Analog_DC_Input == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Analog DC Input", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Analog_DC_Input();
                    }
                    #endregion
                }
                #endregion
                #region ReportForm.Linked_XRIO_References
                // Linked XRIO References is a plain flag, not a group with children. It adds its
                // own H1 heading at the same level as the groups around it.
                if (ReportForm.Linked_XRIO_References == true)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Linked XRIO References", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    ___ReportForm_Linked_XRIO_References(); 
                }
                #endregion
                #region ReportForm.Test_Settings
                // Test Settings group: Times, Other, Search Settings, Auxiliary Binary Outputs and
                // Trigger Details, in that order.
                if (ReportForm.Test_Settings._checked == true)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader($"Test Settings: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region   Times                    
                    if (ReportForm.Test_Settings.Times == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Times", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Times();
                    }
                    #endregion
                    #region Other
                    if (ReportForm.Test_Settings.Other == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Writes the load current and pass-rule table. See
                        // ___ReportForm_Test_Settings_Other below.
                        ___ReportForm_Test_Settings_Other();
                    }
                    #endregion
                    #region Search_Settings
                    if (ReportForm.Test_Settings.Search_Settings == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Search Settings", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Search_Settings();
                    }
                    #endregion
                    #region Auxiliary_Binary_Outputs
                    if (ReportForm.Test_Settings.Auxiliary_Binary_Outputs == true)
                    {
                        // Auxiliary Binary Outputs is the only Test Settings item that gets no
                        // heading from this method.
                        ___ReportForm_Test_Settings_Auxiliary_Binary_Outputs();
                    }
                    #endregion
                    #region Trigger_Details
                    if (ReportForm.Test_Settings.Trigger_Details == true)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Trigger Details", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Trigger_Details();
                    }
                    #endregion

                }
                #endregion
                #region ReportForm.Test_Results
                // Test Results group: the Shot, Check and Search writers run without a heading
                // from this method, and only Final Shots adds an H2.
                if (ReportForm.Test_Results._checked == true)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader($"Test Results: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region   Shot_Test
                    if (ReportForm.Test_Results.Shot_Test._checked == true)
                    {
                        // Runs when the Shot_Test node is checked, and passes no options to the
                        // writer.
                        __________ShotTable_SignalView_Impedance(
                           );
                    }
                    #endregion
                    #region Check_Test
                    if (ReportForm.Test_Results.Check_Test._checked == true)
                    {
                        __________CheckTable_Impedance();
                    }
                    #endregion
                    #region Search_Test
                    if (ReportForm.Test_Results.Search_Test._checked == true)
                    {
                        __________SearchTable_Impedance();
                    }
                    #endregion
                    #region Final_Shots
                    if (ReportForm.Test_Results.Final_Shots._checked == true)
                    {
                        // "Final Shots" is an H2, and its Signal View child below uses H3, so it
                        // is numbered one level deeper.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Final Shots: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Cursor data has no heading here, while Signal View below gets an H3
                        // heading under the H2 "Final Shots".
                        if (ReportForm.Test_Results.Final_Shots.Cursor_Data == true)
                        {
                            ___ReportForm_Test_Results_Final_Shots_Cursor_Data();
                        }
                        if (ReportForm.Test_Results.Final_Shots.Signal_View == true)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            // The writer is called with an empty string argument.
                            ___ReportForm_Test_Results_Final_Shots_Signal_View("");

                        }
                    }
                }
                    #endregion
                #endregion
            }
            // The result is whatever HtmlData holds when the walk ends. If the master switch was
            // off, that is HtmlData exactly as it was before the call.
            return HtmlData.ToString();
        }
        #region ReportForm.Test_Settings.Other
        /// <summary>
        /// Writes the "Other" test settings as one borderless-capable table of three rows. It reads
        /// the load current from the first frame of TestNear and the two pass-rule values from this
        /// controller. TestNear.FrameList must hold entries at indexes 0 and 2 when this runs.
        /// </summary>
        public void ___ReportForm_Test_Settings_Other()
        {

            // The load current magnitude and angle in the first row come from this frame's
            // FragMain values Ia1_Amplitude and Ia1_Phase.
            _Frame F1 = TestNear.FrameList[0];
            _Frame F2 = TestNear.FrameList[2];


            // RA_inputData is shared scratch state, so it is cleared first. Without this, rows
            // left by an earlier writer would show up in this table.
            RA_inputData.Clear();
            // Each row has five cells: a blank spacer cell, then two label/value pairs. Here the
            // pairs are the load current magnitude and its angle, written with their default
            // ToString form.
            RA_inputData.Add(new List<string> { "", $"Load current magnitude:", $"{F1.FragMain.Ia1_Amplitude.ToString()}", $"Load current angle:", $"{F1.FragMain.Ia1_Phase.ToString()}" });
            // The single-value rows pad the last label/value pair with empty strings. This keeps
            // every row at five cells to match the five column widths below.
            RA_inputData.Add(new List<string> { "", $"Shot passed only act in zone:", $"{ShotPassedOnlyActInZone.ToString()}", $"", $"" });
            RA_inputData.Add(new List<string> { "", $"Test passed only act in zones:", $"{TestPassedOnlyActInZones.ToString()}", $"", $"" });
            // Column widths 10, 150, 150, 150 and 150 pair one-to-one with the five cells of each
            // row. The first, 10-wide column holds the blank spacer cell. ShowBorder from the
            // document settings decides whether the table is drawn with borders.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }
        #endregion
    }
}
