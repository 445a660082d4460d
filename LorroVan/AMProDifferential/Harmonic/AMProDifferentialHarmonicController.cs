/*
 * Sets the final pass or fail state of each harmonic-restraint test point from its trip time, and
 * builds the HTML report for this test. The settings and report form come from either a cloned
 * shared template or a fresh object of the harmonic report type. The report form is read through
 * ReportSettings, so ReportSettings must be set, as InitReport does, before GenerateHTML runs.
 * GenerateHTML resets the shared heading counters and the row buffer. It then walks the checked
 * sections of the form in a fixed order, adding numbered headers and calling one writer per
 * section. Writers such as the protected-object table fill the shared RA_inputData list with rows
 * read from RioData and pass the finished table to Add_Data_To_Array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.DifferentialHarmonicReport;
using LorroVan.AMProDifferential;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController, IDisposable
    {
        /// <summary>
        /// Decides a harmonic-restraint test point's final state from its measured trip time. When
        /// isTestShotAndPassOnlyActInMainZone is true the point starts Failed and can only become
        /// Passed here. Otherwise it starts Passed and stays Passed; the rules below only set Passed
        /// when the trip time falls into a configured band.
        /// </summary>
        protected override void CalculateStateBasedTestPassOnlyActInZones(QuareLia.DataManager.BaseTestPointElement btpe, bool isTestShotAndPassOnlyActInMainZone)
        {
            // Callers must pass a DifferentialHarmonicTestPointElement. Any other element type
            // turns into null through the as cast, and the assignment on the next line would then
            // throw a NullReferenceException.
            var rioTpe = btpe as DifferentialHarmonicTestPointElement;

            //for all
            rioTpe.State = isTestShotAndPassOnlyActInMainZone ? TestState.Failed : TestState.Passed;

            // The general rules run whenever the flag is true, whatever the tolerance field holds,
            // or when the flag is false and the field is 0. Example with the flag true, ZoneIndex
            // 0, TMinG 0.02 and TMaxG 0.05: a trip time of 0.03 passes, 0.05 also passes because
            // both bounds are inclusive, and 0.06 stays Failed. A ZoneIndex other than -1, 0 or 1
            // matches none of the branches and keeps its starting state.
            if (isTestShotAndPassOnlyActInMainZone || rioTpe.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG == 0)  //general
            {
                // OutputActDouble equal to 1E+16 is treated as the marker for a point that did not
                // trip. It only counts as Passed together with ZoneIndex -1. In the general
                // path a point in zone 0 or 1 that never tripped keeps its starting state. The
                // comparison is exact, so the marker must be stored as exactly 1E+16.
                if (rioTpe.ZoneIndex == -1 && rioTpe.OutputActDouble == 1E+16)
                    rioTpe.State = TestState.Passed;
                else if (rioTpe.ZoneIndex == 0 && rioTpe.OutputActDouble >= RioData.Differential.TMinG && rioTpe.OutputActDouble <= RioData.Differential.TMaxG)
                    rioTpe.State = TestState.Passed;
                else if (rioTpe.ZoneIndex == 1 && rioTpe.OutputActDouble >= RioData.Differential.TMinGG && rioTpe.OutputActDouble <= RioData.Differential.TMaxGG)
                    rioTpe.State = TestState.Passed;
            }
            else
            {
                // In this branch the flag is false and the field is not 0. ZoneIndex is not
                // consulted; the field value alone chooses which band is checked. A value other
                // than 1 or 2 matches neither block and leaves the starting state as it is.
                if (rioTpe.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG == 1)
                {
                    // With the field set to 1, either the no-trip marker or a trip time inside the
                    // inclusive TMinG to TMaxG band sets Passed. Example with TMinG 0.02 and TMaxG
                    // 0.05: 1E+16 passes, 0.04 passes, and 0.01 sets nothing.
                    if (rioTpe.OutputActDouble == 1E+16 || (rioTpe.OutputActDouble >= RioData.Differential.TMinG && rioTpe.OutputActDouble <= RioData.Differential.TMaxG))
                        rioTpe.State = TestState.Passed;
                }
                // This is a separate if rather than an else if, but the field holds one value at a
                // time, so at most one of the two blocks can run.
                if (rioTpe.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG == 2)
                {
                    // The same test as above, using the TMinGG to TMaxGG band for field value 2.
                    // The bounds are inclusive, and the 1E+16 marker is again accepted.
                    if (rioTpe.OutputActDouble == 1E+16 || (rioTpe.OutputActDouble >= RioData.Differential.TMinGG && rioTpe.OutputActDouble <= RioData.Differential.TMaxGG))
                        rioTpe.State = TestState.Passed;
                }
            }
        }

        /// <summary>
        /// Prepares the two settings objects that the report is built from. ReportForm depends on
        /// ReportSettings, so this must run before GenerateHTML.
        /// </summary>
        public override void InitReport(bool byTemplate)
        {
            // The base call runs before the two assignments below. Any value the base sets for
            // ReportSettings or InternalReportSettings is replaced by them.
            base.InitReport(byTemplate);
            // When byTemplate is true, the settings come from Clone() on the shared harmonic
            // report template, cast with as; if the clone is not a ReportSettings, the property
            // ends up null. When byTemplate is false, a new settings object of the harmonic report
            // type is built.
            ReportSettings = byTemplate ? Global.SWS.Settings.ReportSettingsPackage.DifferentialHarmonicReportSettings.Clone() as ReportSettings : new DifferentialHarmonicReportSettings(ReportAndSettingTypes.DifferentialHarmonic);
            // The same choice as the line above, made by its own separate Clone() or constructor
            // call instead of reusing the object just assigned to ReportSettings.
            InternalReportSettings = byTemplate ? Global.SWS.Settings.ReportSettingsPackage.DifferentialHarmonicReportSettings.Clone() as ReportSettings : new DifferentialHarmonicReportSettings(ReportAndSettingTypes.DifferentialHarmonic);
        }

        /// <summary>
        /// A typed view of ReportSettings.ReportForm. GenerateHTML and the section writers read it
        /// many times, and each read repeats the cast.
        /// </summary>
        public AMProDifferentialHarmonicReportDefenitionData ReportForm
        {
            get
            {
                // The as cast gives null when the stored form is of another type. The first
                // dereference in GenerateHTML would then throw.
                return ReportSettings.ReportForm as AMProDifferentialHarmonicReportDefenitionData;
            }
            set
            {
                // The setter stores the value without any type check, so a form of another type
                // can be stored here and the getter will then read it back as null.
                ReportSettings.ReportForm = value;
            }
        }

        /// <summary>
        /// Builds the report in the order the sections appear below. That order sets both the order
        /// of the output and the heading numbers each header receives.
        /// </summary>
        public override string GenerateHTML()
        {
            // The four counters are passed by ref to every ReportAddHeader call, which can advance
            // them. Zeroing them here restarts the heading numbering on each generation.
            RA_counter1 = RA_counter2 = RA_counter3 = RA_counter4 = 0;
            // A fresh shared row buffer. Each table writer clears it and refills it before
            // building its table, so rows from one table do not spill into the next.
            RA_inputData = new List<List<string>>();
            // Both this counter and the string below are reset before any section is added, so
            // nothing from an earlier call carries over into this one.
            Counter_ListOfRA_dataHTML = 0;
            ListOfRA_dataHTML_String = "";
            #region root

            // Root switch. When it is unchecked, no section is added and the method goes straight
            // to returning the text of HtmlData.
            if (ReportForm._checked)
            {
                // Level H1 header naming the test and the current FileName. Whether it is numbered
                // follows ReportIncludeNumber and ContinuousHeadingNumber.
                Add_Data_To_Array(Utilities.ReportAddHeader("AMPro Differential: " + FileName, LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                #region Abstract
                // Each section below follows the same pattern: check its flag, add a header one
                // level deeper than its parent, then call the section writer.
                if (ReportForm.Abstract._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Abstract: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region Test State
                    if (ReportForm.Abstract.Test_State._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test State: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        #region sub item1
                        // Summary and Detail are checked on their own, so either one, both or
                        // neither can appear under the Test State header.
                        if (ReportForm.Abstract.Test_State.Summary)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Summary", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            Test_State_Summary();
                        }
                        #endregion

                        #region sub item2
                        // The Detail header uses level H3 like Summary, so the two are numbered as
                        // siblings under Test State.
                        if (ReportForm.Abstract.Test_State.Detail)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Detail", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Abstract_Test_State_Detail();
                        }
                        #endregion
                    }
                    #endregion Test State

                    #region Date and Time
                    // All three flags must be set. If either Format_Type or Cases is unchecked,
                    // the whole Date and Time section is left out even when its own flag is
                    // checked.
                    if (ReportForm.Abstract.Date_and_Time._checked && ReportForm.Abstract.Date_and_Time.Format_Type._checked && ReportForm.Abstract.Date_and_Time.Cases._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Date and Time", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Because of the condition above, both _checked arguments are always true
                        // here. The two calendar flags and the four case flags then choose what
                        // the writer prints.
                        ___ReportForm_Abstract_Date_and_Time(ReportForm.Abstract.Date_and_Time.Format_Type._checked, ReportForm.Abstract.Date_and_Time.Format_Type.Persian, ReportForm.Abstract.Date_and_Time.Format_Type.Christian, ReportForm.Abstract.Date_and_Time.Cases._checked, ReportForm.Abstract.Date_and_Time.Cases.Start_Date_and_Time, ReportForm.Abstract.Date_and_Time.Cases.End_Date_and_Time, ReportForm.Abstract.Date_and_Time.Cases.Time_Elapsed, ReportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time);
                    }
                    #endregion Date and Time

                    #region Location
                    // Unlike Test Module, no header is added here before the call. The writer
                    // receives the include-number setting instead.
                    if (ReportForm.Abstract.Location)
                    {
                        ___ReportForm_Abstract_Location(ReportForm.ReportDocumentSettings.ReportIncludeNumber);
                    }
                    #endregion Location
                    #region Test Module
                    if (ReportForm.Abstract.Test_Module)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Module", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Only the border setting is passed in. Any other content the writer needs
                        // it reads for itself.
                        ___ReportForm_Abstract_Test_Module(ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                    #endregion Test Module
                    #region Comment
                    if (ReportForm.Abstract.Comment)
                    {
                        // No header is added here. The writer receives the user comment along with
                        // the numbering and border settings.
                        ___ReportForm_Abstract_Comment(ReportForm.ReportDocumentSettings.UserComment, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                    #endregion Comment
                    #region Tested By
                    if (ReportForm.Abstract.Tested_By)
                    {
                        // The tester, the approver and the company each come with their own show
                        // flag, so any of the three can be hidden separately.
                        ___ReportForm_Abstract_Tested_By(ReportForm.ReportDocumentSettings.TesterMan, ReportForm.ReportDocumentSettings.TestApprovedBy, ReportForm.ReportDocumentSettings.TesterCompany, ReportForm.ReportDocumentSettings.ShowTesterMan, ReportForm.ReportDocumentSettings.ShowTestApprovedBy, ReportForm.ReportDocumentSettings.ShowTesterCompany, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                    #endregion Tested By
                }
                #endregion Abstract

                #region Test Object - General Data
                // Level H1 group. The nested Device Settings block and the Other Functions block
                // add their headers at level H2 beneath it.
                if (ReportForm.Test_Object___General_Data._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - General Data: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    #region Device Settings
                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Device Settings: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        #region sub item1
                        // Substation/Bay and Device add no H3 header at this level; their writers
                        // are called directly.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay();
                        }
                        #endregion
                        #region sub item2
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Device)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Device();
                        }
                        #endregion
                        #region sub item3
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value)
                        {
                            // From Nominal Value on, each checked sub item adds its own H3 header
                            // before its writer is called.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Nominal Value", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }
                        #endregion
                        #region sub item4
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Residual Voltage/Current Factors", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors();
                        }
                        #endregion
                        #region sub item5
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Limits)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Limits", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }
                        #endregion
                        #region sub item6
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Debounce/Deglitch Filters", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }
                        #endregion
                        #region sub item7
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Overload Detection", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                        #endregion
                    }
                    #endregion

                    #region Other RIO Functions
                    // A plain flag, so this H2 section can appear even when Device Settings is
                    // unchecked.
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other RIO Functions", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                    #endregion
                }
                #endregion
                #region Test Object - Differential Parameters
                // The header text reads "Test Object - Differential Parameters" although the flag
                // belongs to the harmonic parameters part of the form.
                if (ReportForm.Test_Object___Differential_Harmonic_Parameters._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - Differential Parameters: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    #region Protected Object
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Protected_Object)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Protected Object", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // The writer reads RioData and builds two tables from it; it is defined at
                        // the end of this class.
                        ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protected_Object();
                    }
                    #endregion

                    #region CT
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.CT)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("CT", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Object___Differential_Harmonic_Parameters_CT();
                    }
                    #endregion

                    #region Protection Device
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Protection_Device)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Protection Device", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protection_Device();
                    }
                    #endregion
                    #region Characteristic
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Characteristic)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Characteristic", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // The Characteristic section sits after Protection Device, so it takes the
                        // next H2 number when both are checked.
                        ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Characteristic();
                    }
                    #endregion

                    #region Custom Report
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Custom_Report)
                    {
                        // No header is added here before the custom report writer is called.
                        ___ReportForm_Test_Object____Custom_Report();
                    }
                    #endregion Custom Report
                }
                #endregion

                #region Hardware Configuration
                // Level H1 group for the hardware configuration. Each of its six sub sections adds
                // its own H2 header before its writer runs.
                if (ReportForm.Hardware_Configuration._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Hardware Configuration: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region Test Equipment
                    if (ReportForm.Hardware_Configuration.Test_Equipment)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Equipment", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Test_Equipment();
                    }
                    #endregion Test Equipment
                    #region Hardware Check
                    if (ReportForm.Hardware_Configuration.Hardware_Check)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Hardware Check", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Hardware_Check();
                    }
                    #endregion Hardware Check
                    #region Analog Outputs
                    if (ReportForm.Hardware_Configuration.Analog_Outputs)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Analog Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Analog_Outputs();
                    }
                    #endregion Analog Outputs
                    #region Binary/Analog Inputs
                    if (ReportForm.Hardware_Configuration.Binary_Analog_Inputs)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Binary/Analog Inputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs();
                    }
                    #endregion Binary/Analog Inputs
                    #region Binary Outputs
                    if (ReportForm.Hardware_Configuration.Binary_Outputs)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Binary Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Binary_Outputs();
                    }
                    #endregion Binary Outputs
                    #region Analog DC Input
                    if (ReportForm.Hardware_Configuration.Analog_DC_Input)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Analog DC Input", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Hardware_Configuration_Analog_DC_Input();
                    }
                    #endregion Analog DC Input
                }
                #endregion Hardware Configuration

                #region Linked XRIO References
                // A plain flag rather than a group, so this section has an H1 header directly
                // followed by its content.
                if (ReportForm.Linked_XRIO_References)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Linked XRIO References", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    ___ReportForm_Linked_XRIO_References();
                }
                #endregion Linked XRIO References

                #region Test Settings
                // Level H1 group for the test settings. Its sub sections are added in the order
                // they appear below.
                if (ReportForm.Test_Settings._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Settings: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region Fault Inception
                    if (ReportForm.Test_Settings.Fault_Inception)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Fault Inception", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Fault_Inception();
                    }
                    #endregion Fault Inception
                    #region Times
                    if (ReportForm.Test_Settings.Times)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Times", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Times();
                    }
                    #endregion Times
                    #region Other
                    if (ReportForm.Test_Settings.Other)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Other();
                    }
                    #endregion Other
                    #region Search Settings
                    if (ReportForm.Test_Settings.Search_Settings)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Search Settings", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Search_Settings();
                    }
                    #endregion Search Settings
                    #region Auxiliary Binary Outputs
                    if (ReportForm.Test_Settings.Auxiliary_Binary_Outputs)
                    {
                        // No header is added here for Auxiliary Binary Outputs, unlike the sibling
                        // sections around it.
                        ___ReportForm_Test_Settings_Auxiliary_Binary_Outputs();
                    }
                    #endregion Auxiliary Binary Outputs
                    #region Trigger Details
                    if (ReportForm.Test_Settings.Trigger_Details)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Trigger Details", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        ___ReportForm_Test_Settings_Trigger_Details();
                    }
                    #endregion Trigger Details
                }
                #endregion Test Settings

                #region Test Results
                // Level H1 group. The shot, check and search result blocks add no header of their
                // own at this level.
                if (ReportForm.Test_Results._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Results: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #region Shot Test
                    if (ReportForm.Test_Results.Shot_Test._checked)
                    {
                        // The writer is called directly, with no header added before it in this
                        // method.
                        __________ShotTable_SignalView_Impedance();
                    }
                    #endregion Shot Test

                    #region Check Test
                    if (ReportForm.Test_Results.Check_Test._checked)
                    {
                        __________CheckTable_Impedance();
                    }
                    #endregion Check Test

                    #region Search Test
                    if (ReportForm.Test_Results.Search_Test._checked)
                    {
                        __________SearchTable_Impedance();
                    }
                    #endregion Search Test

                    #region Final Shots
                    // Final Shots adds its H2 header before any of its sub items, so the header
                    // appears even when both Cursor_Data and Signal_View are unchecked.
                    if (ReportForm.Test_Results.Final_Shots._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Final Shots: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        #region sub item1
                        if (ReportForm.Test_Results.Final_Shots.Cursor_Data)
                        {
                            // Cursor data adds no H3 header here, whereas Signal View below does.
                            ___ReportForm_Test_Results_Final_Shots_Cursor_Data();
                        }
                        #endregion

                        #region sub item2
                        if (ReportForm.Test_Results.Final_Shots.Signal_View)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            ___ReportForm_Test_Results_Final_Shots_Signal_View("");
                        }
                        #endregion
                    }
                    #endregion Final Shots
                }
                #endregion Test Results
            }
            #endregion root

            // Returns the text of HtmlData. This method does not append to HtmlData directly.
            return HtmlData.ToString();
        }

        /// <summary>
        /// Writes the protected-object part of the report as two tables. Both tables use the shared
        /// RA_inputData buffer, so the clears below must stay in place.
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protected_Object()
        {
            // Clears rows left in the shared buffer by whichever writer ran before this one.
            RA_inputData.Clear();
            // Each row has three cells: an empty first cell, a label and a value. They match the
            // three widths 10, 150 and 100 passed below.
            RA_inputData.Add(new List<string> { "", "Protected Object:", QuareLia.ComponentModel.EnumExtentions.GetDescription(RioData.Differential.ObjectType) });
            // The vector group descriptions are joined with no separator. With a WindingCount of
            // 2, only the first two descriptions are used; with a count of exactly 3, the third is
            // appended as well.
            RA_inputData.Add(new List<string> { "", "Vector Group:", QuareLia.ComponentModel.EnumExtentions.GetDescription(RioData.Differential.Winding1.VectorGroup) + QuareLia.ComponentModel.EnumExtentions.GetDescription(RioData.Differential.Winding2.VectorGroup) + (RioData.Differential.WindingCount == 3 ? QuareLia.ComponentModel.EnumExtentions.GetDescription(RioData.Differential.Winding3.VectorGroup) : "") });

            // The ShowBorder setting is passed to the borderless table helper along with the three
            // column widths.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 100 }));

            // Clears the buffer a second time so the rows of the first table do not reappear in
            // the second.
            RA_inputData.Clear();
            // The first cell of each row is its row header. The table then has one column each for
            // Winding1 and Winding2; Winding3 is not read here, even when WindingCount is 3.
            RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName });
            // Voltage and power are formatted through ToContentString with their own format type
            // and the GlobalSetting object.
            RA_inputData.Add(new List<string> { "Voltage", Utilities.ToContentString(RioData.Differential.Winding1.Voltage, FormatTypes.Voltage, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.Voltage, FormatTypes.Voltage, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "Power", Utilities.ToContentString(RioData.Differential.Winding1.Power, FormatTypes.Power, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.Power, FormatTypes.Power, GlobalSetting, false) });
            // Boolean settings are written as the words yes and no.
            RA_inputData.Add(new List<string> { "StarPoint Grounding", RioData.Differential.Winding1.StarPointGrounding ? "yes" : "no", RioData.Differential.Winding2.StarPointGrounding ? "yes" : "no" });
            RA_inputData.Add(new List<string> { "Delta-Connected CT", RioData.Differential.Winding1.DeltaConnectedCT ? "yes" : "no", RioData.Differential.Winding2.DeltaConnectedCT ? "yes" : "no" });

            // Three widths to match the row header and the two winding columns.
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100 }));
        }
    }
}
