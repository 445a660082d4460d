/*
 * Grades differential test shots against the configured trip-time windows and builds the
 * differential-normal HTML report. ReportSettings has to be set before ReportForm or GenerateHTML
 * is used, and InitReport does this: it takes either a clone of the global differential-normal
 * template or new default settings. GenerateHTML then walks the report form's tree of flags in a
 * fixed order. For each enabled part it adds a numbered heading and calls a section writer, and
 * all of them share the heading counters, the RA_inputData row buffer and the HTML output. The
 * method returns whatever HtmlData holds once the walk ends.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;


namespace LorroVan.AMProDifferential.Normal
{
    public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
    {
        /// <summary>
        /// Sets State on a differential test shot from its zone index and measured trip time
        /// (OutputActDouble). A true flag means only trips in the main zone count, so the default
        /// becomes Failed; otherwise the default is Passed. Each branch
        /// below only upgrades the default to Passed when its time window holds; nothing here ever
        /// sets another state.
        /// </summary>
        protected override void CalculateStateBasedTestPassOnlyActInZones(BaseTestPointElement btpe, bool isTestShotAndPassOnlyActInMainZone)
        {
            // The incoming element must be a DifferentialNormalTestPointElement. The as-cast gives
            // null for any other type, and the very next line would then throw a
            // NullReferenceException while setting State.
            DifferentialNormalTestPointElement tempBtpe = btpe as DifferentialNormalTestPointElement;

            // Default state, kept whenever no Passed rule below matches.
            tempBtpe.State = isTestShotAndPassOnlyActInMainZone ? TestState.Failed : TestState.Passed;
            // The flag alone picks this first path, whatever the InTolerance value is. With the
            // flag false, only an InTolerance value of 0 comes here, and values 1 and 2 go to the
            // else path. Any other value falls into the else path, matches neither check there,
            // and keeps the default.
            if (isTestShotAndPassOnlyActInMainZone ||
                tempBtpe.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG == 0)
            {
                // The exact floating-point comparison with 1e+16 matches only when OutputActDouble
                // holds that exact value. A nearby value such as 9.99e+15 does not match.
                // ZoneIndex values other than -1, 0 and 1 match none of these three checks and
                // keep the default state.
                if (tempBtpe.ZoneIndex == -1 &&
                    tempBtpe.OutputActDouble == 1e+16)
                {
                    tempBtpe.State = TestState.Passed;
                    return;
                }
                // Both bounds are inclusive. For example, with TMinG = 0.02 and TMaxG = 0.05 and
                // the flag true, zone 0 with a time of 0.05 becomes Passed. A time of 0.051 leaves
                // the Failed default in place.
                if (tempBtpe.ZoneIndex == 0 &&
                    tempBtpe.OutputActDouble >= RioData.Differential.TMinG && tempBtpe.OutputActDouble <= RioData.Differential.TMaxG)
                {
                    tempBtpe.State = TestState.Passed;
                    return;
                }
                // This is the same inclusive test as zone 0, but it uses the TMinGG..TMaxGG
                // window. Each matching branch returns at once, so only the first match among the
                // three checks sets the state.
                if (tempBtpe.ZoneIndex == 1 &&
                    tempBtpe.OutputActDouble >= RioData.Differential.TMinGG && tempBtpe.OutputActDouble <= RioData.Differential.TMaxGG)
                {
                    tempBtpe.State = TestState.Passed;
                    return;
                }
            }
            else
            {
                // This path is reached only with the flag false, so the default here is already
                // Passed. The two checks below have no return, but at most one can match because
                // the InTolerance value is either 1 or 2.
                if (tempBtpe.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG == 1)
                {
                    // Passes when the time equals 1e+16 exactly or lies inside the inclusive
                    // TMinG..TMaxG window. For example, with a window of 0.02..0.05, a time of
                    // 0.03 matches this condition.
                    if (tempBtpe.OutputActDouble == 1e+16 ||
                        (tempBtpe.OutputActDouble >= RioData.Differential.TMinG && tempBtpe.OutputActDouble <= RioData.Differential.TMaxG))
                    {
                        tempBtpe.State = TestState.Passed;
                    }
                }
                // This mirrors the value-1 check, but it is tested against the TMinGG..TMaxGG
                // window instead of the G window.
                if (tempBtpe.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG == 2)
                {
                    if (tempBtpe.OutputActDouble == 1e+16 ||
                        (tempBtpe.OutputActDouble >= RioData.Differential.TMinGG && tempBtpe.OutputActDouble <= RioData.Differential.TMaxGG))
                    {
                        tempBtpe.State = TestState.Passed;
                    }
                }
            }
        }

        #region InitReport

        /// <summary>
        /// Rebuilds both report-settings objects. When byTemplate is true it copies from the
        /// template kept in Global.SWS.Settings. Otherwise it creates fresh
        /// DifferentialNormalReportSettings of the DifferentialNormal report type.
        /// </summary>
        public override void InitReport(Boolean byTemplate)
        {
            
            // The base call runs first, so the two assignments below replace any ReportSettings
            // and InternalReportSettings values that the base method may have set.
            base.InitReport(byTemplate);
            // The template's Clone() result is cast with as. If the clone is not a ReportSettings,
            // ReportSettings becomes null, and ReportForm would then throw when it is used.
            this.ReportSettings = byTemplate ? (Global.SWS.Settings.ReportSettingsPackage.DifferentialNormalReportSettings.Clone() as ReportSettings) :
                new DifferentialNormalReportSettings(ReportAndSettingTypes.DifferentialNormal);
            // InternalReportSettings comes from a second, separate Clone() call on the same
            // template, not from the value just assigned to ReportSettings.
            this.InternalReportSettings = byTemplate ? (Global.SWS.Settings.ReportSettingsPackage.DifferentialNormalReportSettings.Clone() as ReportSettings) :
                new DifferentialNormalReportSettings(ReportAndSettingTypes.DifferentialNormal);
        }

        /// <summary>
        /// Typed view of ReportSettings.ReportForm. Every flag that GenerateHTML reads goes through
        /// this property.
        /// </summary>
        public QuareLia.DataManager.DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData ReportForm
        {
            // The as-cast returns null if the stored form is not an
            // AMProDifferentialNormalReportDefenitionData. GenerateHTML reads ReportForm._checked
            // first, so it would throw in that case.
            get { return this.ReportSettings.ReportForm as QuareLia.DataManager.DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData; }
            // Writes straight through to ReportSettings, which must already be non-null.
            set { this.ReportSettings.ReportForm = value; }
        }

        #endregion

        #region report

        /// <summary>
        /// Sections appear in this order: title, Abstract, General Data, Differential Parameters,
        /// Hardware Configuration, Linked XRIO References, Test Settings and Test Results. Moving a
        /// block changes both its place in the document and the heading numbers given to it and to
        /// every later heading.
        /// </summary>
        public override string GenerateHTML()
        {
            // The four RA_counter values are passed by ref to every ReportAddHeader call, so they
            // carry the running heading numbers across the whole report. Resetting them and the
            // shared row buffer here keeps numbering and rows from an earlier call out of this
            // one.
            RA_counter1 = 0; RA_counter2 = 0; RA_counter3 = 0; RA_counter4 = 0; RA_inputData = new List<List<string>>();
            // Also resets the counter and string that hold per-call RA data, so output from an
            // earlier report is not reused.
            Counter_ListOfRA_dataHTML = 0; ListOfRA_dataHTML_String = "";

            // When the top-level flag is off, no section is written, and the method returns
            // HtmlData as it stands.
            if (ReportForm._checked)//AMPro Differential: 
            {
                // The title heading joins a fixed label with FileName. Every heading in this
                // method uses the same ReportIncludeNumber and ContinuousHeadingNumber settings,
                // so numbering follows one scheme throughout the report.
                Add_Data_To_Array(Utilities.ReportAddHeader("AMPro Differential: " + FileName, LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                //Abstract:
                if (ReportForm.Abstract._checked)
                {
                    // The heading levels mirror the flag tree: H1 for a top group, H2 for its
                    // children, and H3 for grandchildren such as Summary and Detail.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Abstract: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    //Test State
                    if (ReportForm.Abstract.Test_State._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test State: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Summary and Detail are independent flags, so either one, both or neither
                        // can appear under the Test State heading.
                        if (ReportForm.Abstract.Test_State.Summary)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Summary", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            
                            Test_State_Summary();
                        }

                        if (ReportForm.Abstract.Test_State.Detail)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Detail", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Abstract_Test_State_Detail();
                        }

                    }

                    //Date and Time
                    if (ReportForm.Abstract.Date_and_Time._checked && ReportForm.Abstract.Date_and_Time.Format_Type._checked && ReportForm.Abstract.Date_and_Time.Cases._checked)
                    {
                        // This part is written only when the Date and Time flag and both its
                        // Format_Type and Cases groups are checked. The writer still receives
                        // Format_Type._checked and Cases._checked, which are always true at this
                        // point.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Date and Time", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Abstract_Date_and_Time(ReportForm.Abstract.Date_and_Time.Format_Type._checked, 
                            ReportForm.Abstract.Date_and_Time.Format_Type.Persian, ReportForm.Abstract.Date_and_Time.Format_Type.Christian, 
                            ReportForm.Abstract.Date_and_Time.Cases._checked, 
                            ReportForm.Abstract.Date_and_Time.Cases.Start_Date_and_Time, ReportForm.Abstract.Date_and_Time.Cases.End_Date_and_Time, 
                            ReportForm.Abstract.Date_and_Time.Cases.Time_Elapsed, ReportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time);
                    }

                    //Location
                    if (ReportForm.Abstract.Location)
                    {
                        // No heading is added here before the Location writer runs. It gets
                        // ReportIncludeNumber but not the heading counters.
                        ___ReportForm_Abstract_Location(ReportForm.ReportDocumentSettings.ReportIncludeNumber);
                    }

                    //Test Module
                    if (ReportForm.Abstract.Test_Module)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Module", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Test Module passes only the ShowBorder setting to its writer.
                        ___ReportForm_Abstract_Test_Module(ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    //Comment
                    if (ReportForm.Abstract.Comment)
                    {
                        // Like Location, Comment adds no heading here. The user comment text and
                        // layout settings are handed to the writer instead.
                        ___ReportForm_Abstract_Comment(ReportForm.ReportDocumentSettings.UserComment, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    //Tested by
                    if (ReportForm.Abstract.Tested_By)
                    {
                        // The three names are passed together with their separate Show flags. The
                        // writer receives the full values and the flags that decide which of them
                        // to show.
                        ___ReportForm_Abstract_Tested_By(ReportForm.ReportDocumentSettings.TesterMan, ReportForm.ReportDocumentSettings.TestApprovedBy, ReportForm.ReportDocumentSettings.TesterCompany, ReportForm.ReportDocumentSettings.ShowTesterMan, ReportForm.ReportDocumentSettings.ShowTestApprovedBy, ReportForm.ReportDocumentSettings.ShowTesterCompany, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                }


                //Test_Object___General_Data:
                if (ReportForm.Test_Object___General_Data._checked)
                {
                    // Each H1 group below is written only when its own _checked flag is set,
                    // whatever the state of its child flags.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - General Data: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    //Device_Settings
                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Device Settings: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Substation_Bay and Device add no H3 heading here before their writers
                        // run, unlike the other Device Settings parts below.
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
                            // Each remaining Device Settings part follows the same pattern: an H3
                            // heading first, then the section writer.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Nominal Value", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }

                        if (ReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Residual Voltage/Current Factors", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors();
                        }

                        if (ReportForm.Test_Object___General_Data.Device_Settings.Limits)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Limits", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }

                        if (ReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Debounce/Deglitch Filters", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }

                        if (ReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Overload Detection", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                    }

                    //Other_RIO_Functions
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        // Other RIO Functions is a sibling of Device Settings at H2, so it is
                        // written even when the Device Settings group is unchecked.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other RIO Functions", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        
                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                }


                //Test_Object___Differential_Normal_Parameters:
                if (ReportForm.Test_Object___Differential_Normal_Parameters._checked)
                {
                    // The heading reads "Differential Parameters", but the flag group that gates
                    // it is Test_Object___Differential_Normal_Parameters.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - Differential Parameters: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    //Protected_Object
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Protected_Object)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Protected Object", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___Differential_Normal_Parameters_Protected_Object();
                    }
                    

                    //CT
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.CT)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("CT", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___Differential_Normal_Parameters_CT();
                    }


                    //Protection_Device
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Protection_Device)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Protection Device", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___Differential_Normal_Parameters_Protection_Device();
                    }


                    //Characteristic
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Characteristic", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___Differential_Normal_Parameters_Characteristic();
                    }

                    //Custom_Report
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Custom_Report)//Custom_Report
                    {
                        // Custom Report adds no heading here before calling its writer.
                        ___ReportForm_Test_Object____Custom_Report();
                    }

                }

                //Hardware_Configuration:
                if (ReportForm.Hardware_Configuration._checked)
                {
                    // The six hardware parts each add an H2 heading and then their table, in the
                    // order shown.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Hardware Configuration: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));


                    if (ReportForm.Hardware_Configuration.Test_Equipment)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Equipment", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Test_Equipment();
                    }


                    if (ReportForm.Hardware_Configuration.Hardware_Check)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Hardware Check", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Hardware_Check();
                    }


                    if (ReportForm.Hardware_Configuration.Analog_Outputs)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Analog Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Analog_Outputs();
                    }


                    if (ReportForm.Hardware_Configuration.Binary_Analog_Inputs)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Binary/Analog Inputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs();
                    }


                    if (ReportForm.Hardware_Configuration.Binary_Outputs)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Binary Outputs", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Binary_Outputs();
                    }


                    if (ReportForm.Hardware_Configuration.Analog_DC_Input)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Analog DC Input", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Analog_DC_Input();
                    }

                }


                // Linked XRIO References is a top-level flag with no _checked child group, and it
                // sits at header H1 between Hardware Configuration and Test Settings.
                if (ReportForm.Linked_XRIO_References)
                {
                    // Linked XRIO References takes the next H1 number after Hardware
                    // Configuration, or after whichever group came last if that one was skipped.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Linked XRIO References", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    ___ReportForm_Linked_XRIO_References();
                }


                //Test_Settings:
                if (ReportForm.Test_Settings._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Settings: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));


                    if (ReportForm.Test_Settings.Fault_Inception)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Fault Inception", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        
                        ___ReportForm_Test_Settings_Fault_Inception();
                    }


                    if (ReportForm.Test_Settings.Times)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Times", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        
                        ___ReportForm_Test_Settings_Times();                        
                    }

                    if (ReportForm.Test_Settings.Other)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        
                        ___ReportForm_Test_Settings_Other();
                    }


                    if (ReportForm.Test_Settings.Search_Settings)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Search Settings", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        
                        ___ReportForm_Test_Settings_Search_Settings();
                    }


                    if (ReportForm.Test_Settings.Auxiliary_Binary_Outputs)
                    {
                        // Auxiliary Binary Outputs adds no heading before its writer, unlike the
                        // other Test Settings parts.
                        ___ReportForm_Test_Settings_Auxiliary_Binary_Outputs();                        
                    }


                    if (ReportForm.Test_Settings.Trigger_Details)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Trigger Details", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        
                        ___ReportForm_Test_Settings_Trigger_Details();
                    }

                }


                //Test_Results:
                if (ReportForm.Test_Results._checked)
                {
                    // None of the four result-table calls that follow adds a heading here.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Results: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));


                    //Shot_Test
                    if (ReportForm.Test_Results.Shot_Test._checked)
                    {
                        // Shot, Check, Search and Stability results are independent flags, so
                        // their tables appear in this order, each only when enabled.
                        __________ShotTable_SignalView_Impedance();
                    }


                    //Check_Test
                    if (ReportForm.Test_Results.Check_Test._checked)
                    {
                        __________CheckTable_Impedance();
                    }


                    //Search_Test
                    if (ReportForm.Test_Results.Search_Test._checked)
                    {
                        __________SearchTable_Impedance();
                    }


                    //Stability_Test
                    if (ReportForm.Test_Results.Stability_Test._checked)
                    {
                        __________StabilityTable_SignalView_Impedance_Network();
                    }


                    //Final_Shots
                    if (ReportForm.Test_Results.Final_Shots._checked)
                    {
                        // The Final Shots H2 heading is added whenever its group is checked, even
                        // if neither Cursor_Data nor Signal_View is enabled.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Final Shots: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        //Cursor_Data
                        if (ReportForm.Test_Results.Final_Shots.Cursor_Data)
                        {
                            // Cursor data gets no H3 heading here, while Signal View below gets
                            // one.
                            ___ReportForm_Test_Results_Final_Shots_Cursor_Data();
                        }

                        //Signal_View
                        if (ReportForm.Test_Results.Final_Shots.Signal_View)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            // The Signal View writer is called with an empty string as its
                            // argument.
                            ___ReportForm_Test_Results_Final_Shots_Signal_View("");
                        }

                    }

                }


            }//ReportForm Checked


            // The method returns the contents of HtmlData; nothing in this method clears HtmlData
            // before the report is built.
            return HtmlData.ToString();
        }

        #region Inside

        /// <summary>
        /// Writes the Protected Object section as two tables. Both are built in the shared
        /// RA_inputData buffer, which is cleared before each one.
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Normal_Parameters_Protected_Object()
        {
            // The buffer is shared with the other section writers, so clearing it keeps rows left
            // by an earlier section out of this table.
            RA_inputData.Clear();
            // Each row in this first table has three cells: an empty spacer cell, a label and a
            // value. The widths passed below are 10, 150 and 100, in that order.
            RA_inputData.Add(new List<string> { "", "Protected Object:", RioData.Differential.ObjectType.GetDescription() });
            // The vector group is one string made by joining the descriptions of windings 1 and 2.
            // Winding 3's description is appended only when WindingCount is exactly 3, and any
            // other count adds an empty string.
            RA_inputData.Add(new List<string> { "", "Vector Group:", RioData.Differential.Winding1.VectorGroup.GetDescription() + RioData.Differential.Winding2.VectorGroup.GetDescription() + (RioData.Differential.WindingCount == 3 ? RioData.Differential.Winding3.VectorGroup.GetDescription() : "") });
            // This table is drawn through the no-border table builder, which also receives the
            // ShowBorder setting.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 100 }));

            // The buffer is cleared again so the second table does not repeat the rows of the
            // first.
            RA_inputData.Clear();
            // The first row carries the leg names and serves as the column header. This table
            // lists windings 1 and 2 only, even when WindingCount is 3.
            RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName });
            RA_inputData.Add(new List<string> { "Voltage", RioData.Differential.Winding1.Voltage.ToContentString(FormatTypes.Voltage, GlobalSetting), RioData.Differential.Winding2.Voltage.ToContentString(FormatTypes.Voltage, GlobalSetting) });
            RA_inputData.Add(new List<string> { "Power", RioData.Differential.Winding1.Power.ToContentString(FormatTypes.VA, GlobalSetting), RioData.Differential.Winding2.Power.ToContentString(FormatTypes.VA, GlobalSetting) });
            // Boolean settings are written as the strings "yes" and "no", not through the
            // formatter used for voltage and power.
            RA_inputData.Add(new List<string> { "StarPoint Grounding", RioData.Differential.Winding1.StarPointGrounding ? "yes" : "no", RioData.Differential.Winding2.StarPointGrounding ? "yes" : "no" });
            RA_inputData.Add(new List<string> { "Delta-Connected CT", RioData.Differential.Winding1.DeltaConnectedCT ? "yes" : "no", RioData.Differential.Winding2.DeltaConnectedCT ? "yes" : "no" });
            // The builder gets both a row header and a column header, with column widths of 200,
            // 200 and 100 for the label column and the two winding columns.
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100 }));

        }

        #endregion

        #endregion
    }
}
