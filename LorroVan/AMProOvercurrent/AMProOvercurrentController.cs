/*
 * Builds an HTML overcurrent test report from a tree of on/off flags in the report definition.
 * InitReport has to run first so that ReportSettings holds an overcurrent settings object, because
 * the ReportForm property reads its report definition through it. GenerateHTML first clears its
 * per-run counters and buffers. It then walks the flags in a fixed order, and for each enabled
 * node it usually emits an H1, H2 or H3 heading through Utilities.ReportAddHeader and then calls
 * that section's builder. All headings share the four RA counters by reference, so the order of
 * the checks sets both section order and heading numbering.
 */
using System;
using System.Collections.Generic;


using QuareLia;

using QuareLia.DataManager.OvercurrentReport;

using QuareLia.Global;
using QuareLia.DataManager;
using LorroVan.Medium;
using System.Xml.Linq;







namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, System.IDisposable
    {
        #region overwrite using implementated partial functions

        /// <summary>
        /// Calls the base first and then assigns both ReportSettings and InternalReportSettings.
        /// With byTemplate true, each property gets the result of its own Clone() call on the
        /// global overcurrent template. Otherwise each gets a newly constructed
        /// OvercurrentReportSettings for the Overcurrent type. The "as ReportSettings" cast yields
        /// null, not an exception, if the clone is not a ReportSettings.
        /// </summary>
        public override void InitReport(bool byTemplate)
        {
            // The base runs before both assignments below, so if it also sets these two
            // properties, the values assigned here replace its values.
            base.InitReport(byTemplate);
            // In the template branch this property and InternalReportSettings are filled by two
            // separate Clone() calls, and in the other branch by two separate constructor calls,
            // so the two never hold the same reference produced by one expression.
            ReportSettings =
                byTemplate
                ? Global.SWS.Settings.ReportSettingsPackage.OvercurrentReportSettings.Clone() as ReportSettings
                : new QuareLia.DataManager.OvercurrentReportSettings(ReportAndSettingTypes.Overcurrent);
            // Built the same way as ReportSettings but through its own Clone() call or
            // constructor, so code that keeps one of the two apart from the other starts from
            // equal but separately obtained objects.
            InternalReportSettings =
               byTemplate
               ? Global.SWS.Settings.ReportSettingsPackage.OvercurrentReportSettings.Clone() as ReportSettings
               : new QuareLia.DataManager.OvercurrentReportSettings(ReportAndSettingTypes.Overcurrent);
        }

        /// <summary>
        /// Report Settings of Controller
        /// </summary>
        public QuareLia.DataManager.OvercurrentReport.AMProOvercurrentReportDefenitionData ReportForm
        {
            // Uses an "as" cast, so it returns null when ReportSettings.ReportForm holds some
            // other definition type. GenerateHTML reads ReportForm._checked on its first branch,
            // so it needs a non-null AMProOvercurrentReportDefenitionData here.
            get
            {
                return
                    ReportSettings.ReportForm as QuareLia.DataManager.OvercurrentReport.AMProOvercurrentReportDefenitionData;
            }
            // Writes straight through to ReportSettings without a type check, so ReportSettings
            // must already be set, which InitReport does.
            set
            {
                ReportSettings.ReportForm = value;
            }
        }

        /// <summary>
        /// Produces the report by running section builders selected by the ReportForm flags. A
        /// section's heading is added only when its flag, and every parent group flag above it, is
        /// true. The method itself never writes to HtmlData; it only returns its text at the end,
        /// so whatever the builders and Add_Data_To_Array contribute makes up the result.
        /// </summary>
        public override string GenerateHTML()
        {

            // The four counters go by ref into every ReportAddHeader call below, so resetting them
            // here makes heading numbering restart on each call instead of continuing from an
            // earlier report.
            this.RA_counter1 = 0;
            this.RA_counter2 = 0;
            this.RA_counter3 = 0;
            this.RA_counter4 = 0;
            // These per-run buffers are replaced or zeroed so that a repeated GenerateHTML call
            // does not carry rows or HTML text from a previous run.
            this.RA_inputData = new List<List<string>>();
            this.Counter_ListOfRA_dataHTML = 0;
            this.ListOfRA_dataHTML_String = "";
            // Master switch: when false, no heading or builder runs and the method goes straight
            // to returning HtmlData as it stands.
            if (ReportForm._checked)
            {
                // The title heading is always the first H1 emitted, so it takes the first number
                // from the freshly reset counters. For example, with only Abstract > Test State >
                // Summary enabled, the calls run in this order: this title H1, Abstract H1, Test
                // State H2, Summary H3, then Test_State_Summary.
                Add_Data_To_Array(Utilities.ReportAddHeader("AMPro Overcurrent: " + FileName, LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                // The Abstract group covers test state, date and time, location, module, comment
                // and tester. Each child is checked on its own, so any mix of them can appear
                // under this one H1.
                if (ReportForm.Abstract._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Abstract: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    if (ReportForm.Abstract.Test_State._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test State: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Summary and Detail are independent flags, and in each case the H3
                        // heading is emitted before its builder runs.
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

                    // The Date and Time heading and builder need three nested flags to be true:
                    // the group, Format_Type and Cases. If Cases is off, nothing is emitted even
                    // when Format_Type is on.
                    if (ReportForm.Abstract.Date_and_Time._checked)
                    {
                        if (ReportForm.Abstract.Date_and_Time.Format_Type._checked)
                        {
                            if (ReportForm.Abstract.Date_and_Time.Cases._checked) 
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Date and Time", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                // Both _checked values passed here are always true at this point
                                // because of the enclosing checks. The builder also gets both
                                // calendar choices and the four case flags, and it decides what to
                                // print from them.
                                ___ReportForm_Abstract_Date_and_Time(
                                    ReportForm.Abstract.Date_and_Time.Format_Type._checked,
                                    ReportForm.Abstract.Date_and_Time.Format_Type.Persian,
                                    ReportForm.Abstract.Date_and_Time.Format_Type.Christian,

                                    ReportForm.Abstract.Date_and_Time.Cases._checked,
                                    ReportForm.Abstract.Date_and_Time.Cases.Start_Date_and_Time,
                                    ReportForm.Abstract.Date_and_Time.Cases.End_Date_and_Time,
                                    ReportForm.Abstract.Date_and_Time.Cases.Time_Elapsed,
                                    ReportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time);

                            }
                        }
                    }

                    // No heading is added here before the location builder. It only gets the
                    // ReportIncludeNumber setting, unlike the sections above that get an H2 first.
                    if (ReportForm.Abstract.Location)
                    {
                        ___ReportForm_Abstract_Location(ReportForm.ReportDocumentSettings.ReportIncludeNumber);
                    }

                    if (ReportForm.Abstract.Test_Module)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Module", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // The Test Module builder gets only the ShowBorder setting, after its H2
                        // heading has been emitted above.
                        ___ReportForm_Abstract_Test_Module(ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    if (ReportForm.Abstract.Comment)
                    {
                        // Like Location, no heading is added here. The user comment text,
                        // numbering setting and border setting are handed to the builder as they
                        // are.
                        ___ReportForm_Abstract_Comment(
                            ReportForm.ReportDocumentSettings.UserComment,
                            ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                            ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    if (ReportForm.Abstract.Tested_By)
                    {
                        // Passes the three tester values together with their three matching show
                        // flags, so the builder can leave out any of them individually.
                        ___ReportForm_Abstract_Tested_By(
                            ReportForm.ReportDocumentSettings.TesterMan,
                            ReportForm.ReportDocumentSettings.TestApprovedBy,
                            ReportForm.ReportDocumentSettings.TesterCompany,
                            ReportForm.ReportDocumentSettings.ShowTesterMan,
                            ReportForm.ReportDocumentSettings.ShowTestApprovedBy,
                            ReportForm.ReportDocumentSettings.ShowTesterCompany,
                            ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                            ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                }

                
                // The General Data group has two independent children: Device Settings, with its
                // own H2 and sub-items, and Other RIO Functions.
                if (ReportForm.Test_Object___General_Data._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - General Data: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Device Settings: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Substation/Bay and Device get no heading here, while the other Device
                        // Settings items below each emit an H3 before their builder.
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

                    // This sits beside Device Settings, not inside it, so it is emitted even when
                    // Device_Settings._checked is false.
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other RIO Functions", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                }

                
                // Elements, Tolerances and Characteristics each add an H2 first, while Directional
                // Plane and Custom Report call their builders with no heading added here.
                if (ReportForm.Test_Object___Overcurrent_Parameters._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - Overcurrent Parameters: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    if (ReportForm.Test_Object___Overcurrent_Parameters.Elements)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Elements", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___Overcurrent_Parameters_Elements();
                    }

                    if (ReportForm.Test_Object___Overcurrent_Parameters.Tolerances)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Tolerances", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___Overcurrent_Parameters_Tolerances();
                    }

                    if (ReportForm.Test_Object___Overcurrent_Parameters.Characteristics)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Characteristics", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Object___Overcurrent_Parameters_Characteristics();
                    }

                    // No heading is emitted before the directional plane builder.
                    if (ReportForm.Test_Object___Overcurrent_Parameters.Directional_Plane)
                    {
                        ___ReportForm_Test_Object___Overcurrent_Parameters_Directional_Plane();
                    }

                    // The custom report builder is also called without a heading from this method.
                    if (ReportForm.Test_Object___Overcurrent_Parameters.Custom_Report)
                    {
                        ___ReportForm_Test_Object____Custom_Report();
                    }
                }

                
                // Six independent hardware items are checked in this order, and each emits an H2
                // before its builder.
                if (ReportForm.Hardware_Configuration._checked)
                {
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

                // A plain boolean at the top level rather than a group with _checked, so it gets
                // an H1 and its builder in a single step.
                if (ReportForm.Linked_XRIO_References)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Linked XRIO References", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    ___ReportForm_Linked_XRIO_References();
                }

                
                // In the Test Settings group, Auxiliary Binary Outputs is the only child called
                // without a heading from here; the other five each emit an H2 first.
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

                    // No heading is added before the auxiliary binary outputs builder.
                    if (ReportForm.Test_Settings.Auxiliary_Binary_Outputs)
                    {
                        ___ReportForm_Test_Settings_Auxiliary_Binary_Outputs();
                    }

                    if (ReportForm.Test_Settings.PickUp_DropOff_Contact)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("PickUp DropOff Contact", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Settings_PickUp_DropOff_Contact();
                    }

                    if (ReportForm.Test_Settings.Trigger_Details)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Trigger Details", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        ___ReportForm_Test_Settings_Trigger_Details();
                    }
                }

                
                // The shot test and pickup/drop-off test builders are called without any heading
                // from this method; only Final Shots emits its own H2 here.
                if (ReportForm.Test_Results._checked)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Results: ", LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    // One combined builder covers the shot table together with the vector, signal,
                    // impedance and directional views.
                    if (ReportForm.Test_Results.Shot_Test._checked)
                    {
                        __________ShotTable_VectorView_SignalView_Impedance_Directional();
                    }

                    // Runs after the shot test output and independently of it, so both appear when
                    // both flags are set.
                    if (ReportForm.Test_Results.Pickup_DropOff_Test._checked)
                    {
                        __________PickupDropOffTable_SignalView_Impedance_Directional();
                    }
                    
                    if (ReportForm.Test_Results.Final_Shots._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Final Shots: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Cursor data gets no heading here, while Signal View below adds an H3
                        // before its builder.
                        if (ReportForm.Test_Results.Final_Shots.Cursor_Data)
                        {
                            ___ReportForm_Test_Results_Final_Shots_Cursor_Data();
                        }

                        if (ReportForm.Test_Results.Final_Shots.Signal_View)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            // The signal view builder is called with an empty string argument.
                            ___ReportForm_Test_Results_Final_Shots_Signal_View("");
                        }
                    }
                }
                
            }
            // Reached whether or not the master flag was set, so an unchecked report returns
            // whatever HtmlData already contains.
            return HtmlData.ToString();

        }
        #endregion

    }
}
