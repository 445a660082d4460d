/*
 * Builds the HTML test report for a distance test by walking a tree of checkbox flags on
 * ReportForm and, for each enabled node, writing a heading and then calling a section writer.
 * GenerateHTML is the entry point. It resets the heading counters and the shared row buffer, then
 * visits sections in a fixed order: abstract, test object general data, distance parameters,
 * hardware configuration, linked XRIO references, test settings and test results. Headings go
 * through Utilities.ReportAddHeader, which receives the four RA_counter fields by reference, so
 * the order of calls matters to each heading. The two writers shown here fill RA_inputData with
 * five-cell rows and pass them to Utilities.ReportAddTable_NoBorder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LorroVan.Medium;

using QuareLia.ComponentModel;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.DistanceReport;


namespace LorroVan.AMProDistance
{
    /// <summary>
    /// Controller class of DorvaVio Distance software, this class is inherited from the base class MediumController and implemented its
    /// all functionalities.
    /// </summary>
    public partial class AMProDistanceController : MediumController
    {
        #region Report Functions

        /// <summary>
        /// Returns the report as a string. Every heading and section is gated by its own flag and
        /// by every ancestor flag, so Test State Summary appears only when ReportForm, Abstract and
        /// Test_State are all checked. When ReportForm._checked is false, no heading or section
        /// call is made and only the resets below run before the return. Heading levels follow the
        /// nesting: H1 for top sections, H2 for their groups and H3 for leaf items.
        /// </summary>
        public override string GenerateHTML()
        {


            // All four counters are passed by reference into every ReportAddHeader call, which
            // lets the helper carry state from one heading to the next. Zeroing them here means
            // each call of GenerateHTML starts from the same state instead of continuing from the
            // previous report.
            RA_counter1 = 0;
            RA_counter2 = 0;
            RA_counter3 = 0;
            RA_counter4 = 0;
            // RA_inputData is the row buffer the table writers share. A fresh list here means the
            // first writer starts with no rows. Each writer still clears it on entry, because
            // sections run one after another on this same list.
            RA_inputData = new List<List<string>>();

            // Reset on every call along with the counters above, so no value carries over from an
            // earlier report.
            Counter_ListOfRA_dataHTML = 0;
            ListOfRA_dataHTML_String = "";

            // Master switch for the whole report; every section below sits inside this block.
            if (ReportForm._checked)
            {
                // Title heading at H1, made from a fixed prefix plus FileName; for example,
                // FileName "Line1" gives "DorvaVio Distance: Line1". It is the first call to see
                // the freshly zeroed counters.
                this.Add_Data_To_Array(Utilities.ReportAddHeader(
                   "DorvaVio Distance: " + FileName,
                   LevelIncludeNumber.H1,
                   ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                   this.ContinuousHeadingNumber,
                   ref RA_counter1,
                   ref RA_counter2,
                   ref RA_counter3,
                   ref RA_counter4));


                // Abstract group: its H1 heading, then six subsections, each behind its own flag,
                // in the order test state, date and time, location, test module, comment and
                // tested by.
                if (ReportForm.Abstract._checked)
                {
                    this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Abstract: ",
                        LevelIncludeNumber.H1,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));


                    // Test State gets its H2 heading whenever this flag is set, even if neither
                    // Summary nor Detail is, in which case the heading stands alone.
                    if (ReportForm.Abstract.Test_State._checked)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                           "Test State: ",
                           LevelIncludeNumber.H2,
                           ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                           this.ContinuousHeadingNumber,
                           ref RA_counter1,
                           ref RA_counter2,
                           ref RA_counter3,
                           ref RA_counter4));

                        if (ReportForm.Abstract.Test_State.Summary)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                               "Summary",
                               LevelIncludeNumber.H3,
                               ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                               this.ContinuousHeadingNumber,
                               ref RA_counter1,
                               ref RA_counter2,
                               ref RA_counter3,
                               ref RA_counter4));

                            // Heading first, then content is the pattern used throughout: the
                            // ReportAddHeader result goes to Add_Data_To_Array before the section
                            // writer runs.
                            Test_State_Summary();
                        }
                        if (ReportForm.Abstract.Test_State.Detail)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                               "Detail",
                               LevelIncludeNumber.H3,
                               ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                               this.ContinuousHeadingNumber,
                               ref RA_counter1,
                               ref RA_counter2,
                               ref RA_counter3,
                               ref RA_counter4));

                            ___ReportForm_Abstract_Test_State_Detail();
                        }
                    }

                    // Date and Time is shown only when the group, its Format_Type and its Cases
                    // flags are all checked. A format without cases, or cases without a format,
                    // leaves the whole section out, heading included.
                    if (ReportForm.Abstract.Date_and_Time._checked && ReportForm.Abstract.Date_and_Time.Format_Type._checked && ReportForm.Abstract.Date_and_Time.Cases._checked)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                           "Date and Time",
                           LevelIncludeNumber.H2,
                           ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                           this.ContinuousHeadingNumber,
                           ref RA_counter1,
                           ref RA_counter2,
                           ref RA_counter3,
                           ref RA_counter4));

                        // The writer gets the format choices (Persian, Christian) and the four
                        // case flags separately and so decides which rows to emit. The two
                        // _checked arguments are always true here because of the condition above.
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

                    // Location, Comment and Tested_By get no heading from this method; their
                    // writers receive ReportIncludeNumber instead.
                    if (ReportForm.Abstract.Location)
                    {
                        ___ReportForm_Abstract_Location(ReportForm.ReportDocumentSettings.ReportIncludeNumber);
                    }

                    if (ReportForm.Abstract.Test_Module)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                       "Test Module",
                       LevelIncludeNumber.H2,
                       ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                       this.ContinuousHeadingNumber,
                       ref RA_counter1,
                       ref RA_counter2,
                       ref RA_counter3,
                       ref RA_counter4));

                        // Only ShowBorder is passed; the numbering setting is not given to this
                        // writer, and its heading is produced just above.
                        ___ReportForm_Abstract_Test_Module(ReportForm.ReportDocumentSettings.ShowBorder);
                    }
                    if (ReportForm.Abstract.Comment)
                    {
                        // The user comment text travels with both the numbering and the border
                        // settings.
                        ___ReportForm_Abstract_Comment(ReportForm.ReportDocumentSettings.UserComment,ReportForm.ReportDocumentSettings.ReportIncludeNumber,ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    if (ReportForm.Abstract.Tested_By)
                    {
                        // Each of the three names comes with its own Show flag, so the writer can
                        // leave out a single name while the section stays enabled.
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


                #region Test Object - General Data:
                // Test object general data: an H1 heading, then a Device Settings group at H2 and
                // an optional Other RIO Functions section at H2.
                if (ReportForm.Test_Object___General_Data._checked)
                {
                    this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Test Object - General Data: ",
                        LevelIncludeNumber.H1,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));


                    // The Device Settings H2 heading is written whenever its flag is set, before
                    // any of its items are checked, so it can appear with no items under it.
                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Device Settings: ",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        // Substation/bay and device information are written without a heading from
                        // this method, directly under the Device Settings heading. The remaining
                        // device-setting items each get their own H3 heading first.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Device)
                        {
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Device();
                        }
                        // Nominal value, residual factors, limits, debounce filters and overload
                        // detection follow the same pattern: an H3 heading, then the writer. Their
                        // order here fixes both their position in the report and the counter state
                        // each heading sees.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                         "Nominal Value",
                         LevelIncludeNumber.H3,
                         ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                         this.ContinuousHeadingNumber,
                         ref RA_counter1,
                         ref RA_counter2,
                         ref RA_counter3,
                         ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                         "Residual Voltage/Current Factors",
                         LevelIncludeNumber.H3,
                         ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                         this.ContinuousHeadingNumber,
                         ref RA_counter1,
                         ref RA_counter2,
                         ref RA_counter3,
                         ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Limits)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                         "Limits",
                         LevelIncludeNumber.H3,
                         ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                         this.ContinuousHeadingNumber,
                         ref RA_counter1,
                         ref RA_counter2,
                         ref RA_counter3,
                         ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                         "Debounce/Deglitch Filters",
                         LevelIncludeNumber.H3,
                         ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                         this.ContinuousHeadingNumber,
                         ref RA_counter1,
                         ref RA_counter2,
                         ref RA_counter3,
                         ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                         "Overload Detection",
                         LevelIncludeNumber.H3,
                         ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                         this.ContinuousHeadingNumber,
                         ref RA_counter1,
                         ref RA_counter2,
                         ref RA_counter3,
                         ref RA_counter4));

                            ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                    }

                    // Other RIO Functions sits beside Device Settings at H2, not inside it, so it
                    // can appear when Device Settings is unchecked.
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Other RIO Functions",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                }
                #endregion


                #region Test Object - Distance Parameters
                // Distance parameters: an H1 heading, then system settings, zone settings and a
                // custom report, each behind its own flag.
                if (ReportForm.Test_Object___Distance_Parameters._checked)
                {
                    this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Test Object - Distance Parameters: ",
                        LevelIncludeNumber.H1,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                    // The system settings group is at H2 with three H3 items: system parameters,
                    // tolerances and grounding factor.
                    if (ReportForm.Test_Object___Distance_Parameters.System_Settings._checked)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                       "System Settings: ",
                       LevelIncludeNumber.H2,
                       ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                       this.ContinuousHeadingNumber,
                       ref RA_counter1,
                       ref RA_counter2,
                       ref RA_counter3,
                       ref RA_counter4));

                        if (ReportForm.Test_Object___Distance_Parameters.System_Settings.System_Parameters)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "System Parameters",
                        LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                            ___ReportForm_Test_Object___Distance_Parameters_System_Settings_System_Parameters();
                        }
                        if (ReportForm.Test_Object___Distance_Parameters.System_Settings.Tolerances)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Tolerances",
                        LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                            ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Tolerances();
                        }
                        if (ReportForm.Test_Object___Distance_Parameters.System_Settings.Grounding_Factor)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Grounding Factor",
                        LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                            ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Grounding_Factor();
                        }
                    }
                    // Zone settings need both the flag and at least one enabled zone. With zero
                    // enabled zones the section is skipped even if Table or Graphic is checked.
                    // Counting with OnlyEnabledItems ignores disabled zones.
                    if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings._checked &&
                        RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems) > 0)
                    {

                        // Active records whether any enabled zone is marked ZoneActive. It stays
                        // false when Graphic is unchecked, because the scan below runs only for
                        // the graphic.
                        bool Active = false;
                        // The loop indexes zones with OnlyEnabledItems, so i runs over the enabled
                        // list only, and Count is evaluated again on each pass. Example: with
                        // three enabled zones where only the second is ZoneActive, Active is set
                        // at i = 1 and the loop stops.
                        if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings.Graphic)
                            for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                            {
                                if (RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].ZoneActive)
                                {
                                    Active = true;
                                    // One active zone is enough, so the scan ends at the first one
                                    // found.
                                    break;
                                }
                            }


                        // The heading is written when the table is wanted or the graphic has at
                        // least one active zone. The single | evaluates both operands; here they
                        // are plain bool values, so the result matches ||. Example: Table false,
                        // Graphic true and no active zone gives false, and the whole Zone Settings
                        // section, heading included, is left out.
                        if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings.Table |
                            Active)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Zone Settings: ",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                            if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings.Table)
                            {
                                ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Table();
                            }
                            // Inside this block the graphic writer runs whenever Graphic is
                            // checked. So with Table true, Graphic true and no active zone, the
                            // graphic writer still runs after the table.
                            if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings.Graphic)
                            {
                                ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Graphic();
                            }
                        }

                    }
                    // The custom report is written without a heading from this method, and it does
                    // not depend on the system or zone settings flags.
                    if (ReportForm.Test_Object___Distance_Parameters.Custom_Report)
                    {
                        ___ReportForm_Test_Object____Custom_Report();
                    }
                }
                #endregion

                #region Hardware Configuration
                // Hardware configuration: an H1 heading followed by six H2 items in fixed order:
                // test equipment, hardware check, analog outputs, binary/analog inputs, binary
                // outputs and analog DC input.
                if (ReportForm.Hardware_Configuration._checked)
                {
                    this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Hardware Configuration: ",
                        LevelIncludeNumber.H1,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                    if (ReportForm.Hardware_Configuration.Test_Equipment)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Test Equipment",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Test_Equipment();
                    }
                    if (ReportForm.Hardware_Configuration.Hardware_Check)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Hardware Check",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Hardware_Check();
                    }
                    if (ReportForm.Hardware_Configuration.Analog_Outputs)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Analog Outputs",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Analog_Outputs();
                    }
                    if (ReportForm.Hardware_Configuration.Binary_Analog_Inputs)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Binary/Analog Inputs",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs();
                    }
                    if (ReportForm.Hardware_Configuration.Binary_Outputs)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Binary Outputs",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Binary_Outputs();
                    }
                    if (ReportForm.Hardware_Configuration.Analog_DC_Input)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Analog DC Input",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Hardware_Configuration_Analog_DC_Input();
                    }
                }
                #endregion



                #region Linked XRIO References
                // Linked XRIO References is a single flag rather than a group, so it gives one H1
                // heading and one writer call.
                if (ReportForm.Linked_XRIO_References)
                {
                    this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Linked XRIO References",
                        LevelIncludeNumber.H1,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                    ___ReportForm_Linked_XRIO_References();
                }
                #endregion

                #region Test Settings:
                // Test settings: an H1 heading, then H2 items for test model, fault inception,
                // times, other, search settings and trigger details. Auxiliary binary outputs is
                // written without a heading from this method.
                if (ReportForm.Test_Settings._checked)
                {
                    this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Test Settings: ",
                        LevelIncludeNumber.H1,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                    if (ReportForm.Test_Settings.Test_model)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Test model",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        // The test model table is built by ___ReportForm_Test_Settings_Test_model
                        // below.
                        ___ReportForm_Test_Settings_Test_model();
                    }

                    if (ReportForm.Test_Settings.Fault_Inception)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Fault Inception",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Test_Settings_Fault_Inception();
                    }

                    if (ReportForm.Test_Settings.Times)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Times",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Test_Settings_Times();
                    }

                    if (ReportForm.Test_Settings.Other)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Other",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        // The "Other" table is built by ___ReportForm_Test_Settings_Other below.
                        ___ReportForm_Test_Settings_Other();
                    }

                    if (ReportForm.Test_Settings.Search_Settings)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Search Settings",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Test_Settings_Search_Settings();
                    }

                    if (ReportForm.Test_Settings.Auxiliary_Binary_Outputs)
                    {
                        // No ReportAddHeader call comes before this writer, so the counters are
                        // not passed through a header call for this item.
                        ___ReportForm_Test_Settings_Auxiliary_Binary_Outputs();
                    }

                    if (ReportForm.Test_Settings.Trigger_Details)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Trigger Details",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        ___ReportForm_Test_Settings_Trigger_Details();
                    }
                }
                #endregion


                #region Test Results:
                // Test results: an H1 heading, then the shot, check and search test tables and a
                // Final Shots group.
                if (ReportForm.Test_Results._checked)
                {
                    this.Add_Data_To_Array(Utilities.ReportAddHeader(
                    "Test Results: ",
                    LevelIncludeNumber.H1,
                    ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                    this.ContinuousHeadingNumber,
                    ref RA_counter1,
                    ref RA_counter2,
                    ref RA_counter3,
                    ref RA_counter4));

                    // The shot, check and search tables get no heading from this method; each
                    // writer is called directly when its _checked flag is set.
                    if (ReportForm.Test_Results.Shot_Test._checked)
                    {
                        __________ShotTable_SignalView_Impedance();
                    }
                    if (ReportForm.Test_Results.Check_Test._checked)
                    {
                        __________CheckTable_Impedance();
                    }
                    if (ReportForm.Test_Results.Search_Test._checked)
                    {
                        __________SearchTable_Impedance();
                    }
                    // Final shots: an H2 heading, then cursor data without a heading, then signal
                    // view and ZT diagram, each under an H3 heading.
                    if (ReportForm.Test_Results.Final_Shots._checked)
                    {
                        this.Add_Data_To_Array(Utilities.ReportAddHeader(
                        "Final Shots: ",
                        LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref RA_counter1,
                        ref RA_counter2,
                        ref RA_counter3,
                        ref RA_counter4));

                        // Cursor data has no heading of its own here; it follows the Final Shots
                        // heading directly.
                        if (ReportForm.Test_Results.Final_Shots.Cursor_Data)
                        {
                            ___ReportForm_Test_Results_Final_Shots_Cursor_Data();
                        }

                        if (ReportForm.Test_Results.Final_Shots.Signal_View)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                            "Signal View",
                            LevelIncludeNumber.H3,
                            ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                            this.ContinuousHeadingNumber,
                            ref RA_counter1,
                            ref RA_counter2,
                            ref RA_counter3,
                            ref RA_counter4));

                            ___ReportForm_Test_Results_Final_Shots_Signal_View("");
                        }
                        if (ReportForm.Test_Results.Final_Shots.ZT_Diagram)
                        {
                            this.Add_Data_To_Array(Utilities.ReportAddHeader(
                            "ZT Diagram",
                            LevelIncludeNumber.H3,
                            ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                            this.ContinuousHeadingNumber,
                            ref RA_counter1,
                            ref RA_counter2,
                            ref RA_counter3,
                            ref RA_counter4));

                            ___ReportForm_Test_Results_Final_Shots_ZT_Diagram();
                        }
                    }

                }
                #endregion         





            }



            // The report text is read from HtmlData after every enabled section has been visited.
            // No line in GenerateHTML assigns HtmlData directly.
            return this.HtmlData.ToString();

        }

        /// <summary>
        /// Builds the Test model table. It has one mode row, present only for constant current or
        /// constant voltage, then rows for reduction and kS = kL, source impedance ZS and factor
        /// kS. Every row has five cells, matching the five column widths passed to the table
        /// helper.
        /// </summary>
        private void ___ReportForm_Test_Settings_Test_model()
        {
            // Clear first, because RA_inputData is shared with the other section writers and would
            // otherwise still hold their rows.
            RA_inputData.Clear();

            // Every value in this table comes from the main fragment of the frame at index 1 of
            // TestNear.FrameList.
            _BaseFrag TestModel = TestNear.FrameList[1].FragMain;
            // The mode decides the first row: Z_Iconstant lists ITest, Z_Vconstant lists VTest,
            // and VT or any other mode adds no mode row, so the table then starts with the
            // reduction row.
            switch (TestModel.AnalogeOutputMode)
            {
                case AnalogOutputModes.Z_Iconstant:
                    {
                        // A blank first cell fills the narrow 10-wide column. In this case only,
                        // the mode description is lower-cased; the Z_Vconstant row keeps its
                        // original casing.
                        RA_inputData.Add(new List<string>()
                    {
                    "",
                    "Test model:",
                    TestModel.AnalogeOutputMode.GetDescription().ToLower(),
                    "ITest",
                    TestModel.ITest.ToString()});
                        break;
                    }
                case AnalogOutputModes.Z_Vconstant:
                    {
                        RA_inputData.Add(new List<string>()
                    {
                    "",
                    "Test model:",
                    TestModel.AnalogeOutputMode.GetDescription(),
                    "VTest",
                    TestModel.VTest.ToString()});
                        break;
                    }
                case AnalogOutputModes.VT:
                    {
                        break;
                    }

            }
            // Booleans become "yes" or "no". kS = kL is read through
            // TestNear.FrameList[1].FragMain again, the same expression TestModel was taken from.
            RA_inputData.Add(new List<string>()
                    {
                    "",
                    "Allow reduction of ITest/VTest:",
                    TestModel.AllowReduction ? "yes":"no",
                    "kS = kL:",
                    TestNear.FrameList[1].FragMain.KsEqualKl ? "yes":"no"});
            // Magnitude uses FormatTypes.NoUnit_Double and angle uses FormatTypes.Engineering,
            // both with GlobalSetting. A positive infinite value prints as "+∞" through
            // positiveInfinityValue.
            RA_inputData.Add(new List<string>()
                    {
                    "",
                    "ZS mag.:",
                    TestModel.ZS.Magnitude.ToContentString(FormatTypes.NoUnit_Double, globalSetting: GlobalSetting, positiveInfinityValue: "+∞"),
                    "ZS angle:",
                    TestModel.ZS.Angle.ToContentString(FormatTypes.Engineering, globalSetting: GlobalSetting, positiveInfinityValue: "+∞")
                });
            // The kS factor uses the same magnitude and angle formatting as ZS above.
            RA_inputData.Add(new List<string>()
                    {
                    "",
                    "kS mag.:",
                    TestModel.KS.Magnitude.ToContentString(FormatTypes.NoUnit_Double, globalSetting: GlobalSetting, positiveInfinityValue: "+∞"),
                    "kS angle:",
                    TestModel.KS.Angle.ToContentString(FormatTypes.Engineering, globalSetting: GlobalSetting, positiveInfinityValue: "+∞")
                });

            // Five widths for five cells: 10 for the blank cell, 200 for the first label/value
            // pair and 150 each for the second pair. ShowBorder from the document settings is the
            // first argument.
            this.Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(
                ReportForm.ReportDocumentSettings.ShowBorder,
                RA_inputData,
                new int[] { 10, 200, 200, 150, 150 }));

        }



        /// <summary>
        /// Builds the "Other" test settings table with four five-cell rows. The first pairs
        /// extended zones with the maximum fault time; the next three hold load current magnitude
        /// and the two "passed only act in zone" settings, each padded with two empty cells.
        /// </summary>
        private void ___ReportForm_Test_Settings_Other()
        {
            RA_inputData.Clear();

            // IsExtendedZonesActive maps to "yes" or "no". Max. fault is the trigger TimeOut of
            // the frame at index 1, printed with ToString, so none of the format settings used in
            // the test model table apply.
            RA_inputData.Add(new List<string>()
                    {
                    "",
                    "Extended zones:",
                    IsExtendedZonesActive ? "yes":"no",
                    "Max. fault:",
                    TestNear.FrameList[1].TriggerSetting.TimeOut.ToString()
                });

            // Rows holding only one label/value pair end with two empty strings, so every row
            // keeps five cells for the five-column table.
            RA_inputData.Add(new List<string>()
                    {
                    "",
                    "Load current magnitude:",
                    ILoadAmplitude.ToString(),
                    "",
                    ""
                });
            // Unlike the yes/no rows, this setting, the next one and the load current are written
            // with plain ToString, so their text follows the default formatting of their types.
            RA_inputData.Add(new List<string>()
                    {
                    "",
                    "Shot passed only act in zone:",
                    ShotPassedOnlyActInZone.ToString(),
                    "",
                    ""
                });
            RA_inputData.Add(new List<string>()
                    {
                    "",
                    "Test passed only act in zones:",
                    TestPassedOnlyActInZones.ToString(),
                    "",
                    ""
                });

            // Column widths are 10, then four of 150; the second and third columns are narrower
            // than in the test model table.
            this.Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(
                ReportForm.ReportDocumentSettings.ShowBorder,
                RA_inputData,
                new int[] { 10, 150, 150, 150, 150 }));

        }


        #endregion
    }
}
