/*
 * Turns the nested report options in ReportForm into report markup for one sequencer test. Each
 * option is checked in turn, and when it is set a heading and its content are added. Every heading
 * comes from Utilities.ReportAddHeader, which receives the four RA counters by ref, so all
 * headings in one call share a single numbering state. Content arrives three ways: helpers called
 * only for their effect, helpers whose returned strings go to Add_Data_To_Array, and markup built
 * here from stored per-report strings and image file names. TestType chooses between one
 * instrument block and the longer ExplorerDoc and RtntestNew sections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.Global.SWS;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {
        /// <summary>
        /// Builds the report body from the user's report options and returns the text of HtmlData.
        /// Sections are appended in a fixed order, and each heading takes the next number from the
        /// RA counters. Moving a block therefore renumbers every heading after it. If ReportForm is
        /// not checked, nothing is appended and HtmlData is returned as it stands.
        /// </summary>
        public override string GenerateHTML()
        {
            // The RA counters and the RA_dataHTML fields are reset on every call, so heading
            // numbers restart at the top level for each generated report instead of continuing
            // from a previous run.
            RA_inputData = new List<List<string>>();
            // All four levels are zeroed together before any heading is built. Every
            // ReportAddHeader call below receives these same four fields by ref, so the first
            // numbering state it sees in this call is this zeroed one and not values left over
            // from an earlier report.
            RA_counter1 = 0; RA_counter2 = 0; RA_counter3 = 0; RA_counter4 = 0;

            // These two list fields are not read again anywhere in this method. They are cleared
            // here together with the counters, to zero and an empty string, so a new call does not
            // carry over what a previous call left in them.
            Counter_ListOfRA_dataHTML = 0;
            ListOfRA_dataHTML_String = "";

            // Every section of the report sits inside this check. When it is false, only the
            // resets above have run. A call therefore still clears the counters and list fields
            // but adds no new content before HtmlData is read back at the end.
            if (ReportForm._checked)
            {
                // Vector view visibility is loaded once, before any section is written, whenever
                // any of the three vector view options is on. The later vector view calls in All
                // State, Current State and Test Results depend on it.
                if (ReportForm.Test_Results.All_State.Vector_View._checked ||
                    ReportForm.Test_Results.Current_State.Vector_View._checked ||
                    ReportForm.Test_Results.Vector_View._checked)
                {
                    // The load is called before the title heading is created, so anything it
                    // prepares is in place before the first section is written. When all three
                    // vector view options are off it is not called at all.
                    LoadVisibilityOfVectorView();
                }

                // This is the top-level heading, at Level0. It combines the description of
                // TestType with the file name. Every later heading is numbered beneath it through
                // the shared ref counters.
                Add_Data_To_Array(Utilities.ReportAddHeader("AMPro "
                                                            + EnumExtentions.GetDescription(TestType) + ": "
                                                            + FileName, LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.
                                                            ReportIncludeNumber, ContinuousHeadingNumber,
                                                            ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                            ref RA_counter4));

                // The Abstract heading is written as soon as this group is checked, before any of
                // its options is looked at. If every option under it is off, the heading stands
                // alone in the output with nothing beneath it.
                if (ReportForm.Abstract._checked)
                {
                    // Abstract is written at H1, the same level as the title heading just before
                    // it, so both take their numbers from the top-level counter that is passed by
                    // ref.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Abstract: ", LevelIncludeNumber.H1,
                                                                ReportForm.ReportDocumentSettings.
                                                                    ReportIncludeNumber, ContinuousHeadingNumber,
                                                                ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                ref RA_counter4));

                    // Test_State is a plain bool, unlike groups such as Date_and_Time that expose
                    // a _checked flag. The test type check inside narrows it further, so turning
                    // it on has no visible effect for the instrument-style test types.
                    if (ReportForm.Abstract.Test_State)
                    {
                        // The test state table is written only for ExplorerDoc and RtntestNew. For
                        // other test types the Test_State option is ignored and no heading is
                        // added.
                        if (TestType == SequencerTestTypes.ExplorerDoc ||
                            TestType == SequencerTestTypes.RtntestNew)
                        {
                            // The H2 heading is added first so that the table from the next call
                            // follows it. The heading uses a number even if that call adds
                            // nothing, because it is written unconditionally once this branch is
                            // entered.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Test State", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2,
                                                                        ref RA_counter3, ref RA_counter4));
                            // Only ShowBorder is passed. The helper is called for its effect, and
                            // nothing it might return is passed to Add_Data_To_Array here.
                            ___ReportForm_Abstract_Test_State(ReportForm.ReportDocumentSettings.ShowBorder);
                        }
                    }

                    // The date and time block needs the section flag, the format flag and the
                    // cases flag all set. If any one is off, the heading is also skipped, so no
                    // empty numbered heading is left behind.
                    if (ReportForm.Abstract.Date_and_Time._checked &&
                        ReportForm.Abstract.Date_and_Time.Format_Type._checked &&
                        ReportForm.Abstract.Date_and_Time.Cases._checked)
                    {
                        // This H2 sits at the same level as Test State. It is written only inside
                        // the three-flag check above, so it is always followed by the date helper
                        // call.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Date and Time", LevelIncludeNumber.H2,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2,
                                                                    ref RA_counter3, ref RA_counter4));
                        // Format_Type._checked and Cases._checked are passed even though the
                        // condition above already required both, so inside this call they are
                        // always true. The two format flags and the four case flags follow them in
                        // a fixed order and are passed as they stand, without being checked here.
                        ___ReportForm_Abstract_Date_and_Time(ReportForm.Abstract.Date_and_Time.Format_Type._checked,
                                                          ReportForm.Abstract.Date_and_Time.Format_Type.Persian,
                                                          ReportForm.Abstract.Date_and_Time.Format_Type.Christian,
                                                          ReportForm.Abstract.Date_and_Time.Cases._checked,
                                                          ReportForm.Abstract.Date_and_Time.Cases.
                                                              Start_Date_and_Time,
                                                          ReportForm.Abstract.Date_and_Time.Cases.
                                                              End_Date_and_Time,
                                                          ReportForm.Abstract.Date_and_Time.Cases.Time_Elapsed,
                                                          ReportForm.Abstract.Date_and_Time.Cases.
                                                              Report_Date_and_Time);
                    }

                    // Location is a plain bool, like Test_Module, Comment and Tested_By below, and
                    // not a group with a _checked flag.
                    if (ReportForm.Abstract.Location)
                    {
                        // Location, Comment and Tested_By add no heading here. They receive
                        // ReportIncludeNumber and are called on their own, unlike the neighbouring
                        // sections that write a Level2 heading before their content.
                        ___ReportForm_Abstract_Location(ReportForm.ReportDocumentSettings.ReportIncludeNumber);
                    }

                    // Test_Module, unlike Location just above it, gets an H2 heading written here
                    // before its helper runs.
                    if (ReportForm.Abstract.Test_Module)
                    {
                        // The heading is created before the helper runs, so its number is used
                        // whether or not the helper contributes anything beneath it.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Module", LevelIncludeNumber.H2,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2,
                                                                    ref RA_counter3, ref RA_counter4));
                        // Receives only ShowBorder and is called for its effect. No returned text
                        // is added here.
                        ___ReportForm_Abstract_Test_Module(ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    // The comment text comes from ReportDocumentSettings.UserComment, a
                    // document-level setting, and not from any per-frame or per-report data.
                    if (ReportForm.Abstract.Comment)
                    {
                        // Three values are passed: the comment text, the numbering flag and
                        // ShowBorder. None of the RA counters is passed to this call.
                        ___ReportForm_Abstract_Comment(ReportForm.ReportDocumentSettings.UserComment,
                                                    ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                                    ReportForm.ReportDocumentSettings.ShowBorder);
                    }

                    // Tested_By is the last Abstract option. Whatever it contributes is the last
                    // Abstract content before the general data section starts.
                    if (ReportForm.Abstract.Tested_By)
                    {
                        // Three names and their three Show flags are passed in matching order
                        // (tester, approver, company), followed by the numbering flag and
                        // ShowBorder. The Show flags are handed over unchanged, and this method
                        // does not test them itself.
                        ___ReportForm_Abstract_Tested_By(ReportForm.ReportDocumentSettings.
                                                          TesterMan,
                                                      ReportForm.ReportDocumentSettings.
                                                          TestApprovedBy,
                                                      ReportForm.ReportDocumentSettings.
                                                          TesterCompany,
                                                      ReportForm.ReportDocumentSettings.
                                                          ShowTesterMan,
                                                      ReportForm.ReportDocumentSettings.
                                                          ShowTestApprovedBy,
                                                      ReportForm.ReportDocumentSettings.
                                                          ShowTesterCompany,
                                                      ReportForm.ReportDocumentSettings.
                                                          ReportIncludeNumber,
                                                      ReportForm.ReportDocumentSettings.
                                                          ShowBorder);
                    }
                }

                // This section is outside the test type branch below, so it is considered for
                // every test type. It always comes before either the instrument block or the
                // distance sections.
                if (ReportForm.Test_Object___General_Data._checked)
                {
                    // An H1 at the same level as Abstract. The counters passed by ref carry on
                    // from whatever the Abstract block used, so its number depends on whether
                    // Abstract was written.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - General Data: ", LevelIncludeNumber.H1,
                                                                ReportForm.ReportDocumentSettings.
                                                                    ReportIncludeNumber,
                                                                ContinuousHeadingNumber,
                                                                ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                ref RA_counter4));

                    // Device_Settings is a group with its own _checked flag. Its H2 heading is
                    // written whenever that flag is set, even if none of the options inside it
                    // are.
                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked)
                    {
                        // Written before any of the options below, so each of their outputs
                        // follows this heading in the report.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Device Settings: ", LevelIncludeNumber.H2,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                    ref RA_counter4));
                        // Substation_Bay and Device add no heading here. What their helpers
                        // contribute sits directly under the Device Settings heading, ahead of the
                        // first H3.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay)
                        {
                            // Called for its effect with no arguments. Its position before the
                            // Device block fixes the order of the two in the output.
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay();
                        }

                        // Device follows Substation_Bay. Swapping these two blocks changes only
                        // the order of content, not any heading number, because neither writes a
                        // heading here.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Device)
                        {
                            // Called for its effect with no arguments. Whatever it adds comes
                            // before the Nominal Value heading.
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Device();
                        }

                        // From here on, each Device Settings option writes an H3 heading first.
                        // Every one that is set therefore moves the numbering under Device
                        // Settings forward by one.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value)
                        {
                            // H3 places Nominal Value one level below the Device Settings H2
                            // written above.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Nominal Value", LevelIncludeNumber.H3,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2,
                                                                        ref RA_counter3, ref RA_counter4));
                            // Called after its heading and takes no arguments.
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }

                        // This and the remaining Device Settings options follow the same
                        // heading-then-helper pattern at H3. Reordering them changes their numbers
                        // relative to each other.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.
                                Residual_Voltage_Current_Factors)
                        {
                            // The title contains a slash and is passed to ReportAddHeader exactly
                            // as written.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Residual Voltage/Current Factors", LevelIncludeNumber.H3,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2,
                                                                        ref RA_counter3, ref RA_counter4));
                            // Called for its effect after its H3 heading, with no arguments.
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors
                                ();
                        }

                        // Limits comes after the residual factors. When both are set, its H3 takes
                        // the next number after them.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Limits)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Limits", LevelIncludeNumber.H3,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2,
                                                                        ref RA_counter3, ref RA_counter4));
                            // Called for its effect with no arguments.
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }

                        // Debounce/Deglitch Filters comes after Limits and before Overload
                        // Detection in the heading order.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.
                                Debounce_Deglitch_Filters)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Debounce/Deglitch Filters", LevelIncludeNumber.H3,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2,
                                                                        ref RA_counter3, ref RA_counter4));
                            // Called for its effect after its H3 heading.
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }

                        // Overload Detection is the last H3 under Device Settings. Nothing else in
                        // the group follows it.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Overload Detection", LevelIncludeNumber.H3,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2,
                                                                        ref RA_counter3, ref RA_counter4));
                            // Called for its effect with no arguments.
                            ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                    }

                    // Other_RIO_Functions is a plain bool checked outside the Device_Settings
                    // group. It can therefore appear even when Device Settings is off, as long as
                    // the general data group is checked.
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        // Written at H2, a sibling of Device Settings under the general data
                        // heading.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Other RIO Functions", LevelIncludeNumber.H2,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2,
                                                                    ref RA_counter3, ref RA_counter4));
                        // Called for its effect with no arguments, directly after its heading.
                        ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                }

                // Instrument-style tests take the first branch and get a single combined block.
                // ExplorerDoc and RtntestNew take the else branch, which writes the distance,
                // hardware, settings, results and extra sections.
                if (TestType != SequencerTestTypes.ExplorerDoc && TestType != SequencerTestTypes.RtntestNew)
                {
                    // The instrument block is added only if at least one of these instrument
                    // sections is checked. Otherwise none of its output appears.
                    if (ReportForm.Current_Transformer._checked || ReportForm.Circuit_Breaker._checked ||
                        ReportForm.Capacitor_Voltage_Transformer._checked || ReportForm.Transformer._checked ||
                        ReportForm.Resistance._checked || ReportForm.RTD._checked || ReportForm.Test_Template._checked ||
                        ReportForm.Function_Test._checked || ReportForm.Overcurrent_Quick._checked ||
                        ReportForm.UV_Voltage._checked)
                    {
                        // The string returned by GenerateHTMLReportInstrument is added in one
                        // call, and no heading is written here before it. Any headings or layout
                        // inside that block come from that method.
                        Add_Data_To_Array(GenerateHTMLReportInstrument());
                    }
                }
                else
                {
                    // Reached only for ExplorerDoc and RtntestNew. Test_Object is a group, and its
                    // H1 is written whenever the group is checked.
                    if (ReportForm.Test_Object._checked)
                    {
                        // Subsections under this H1 cover system settings, zones, a custom report
                        // and IEC 61850, each checked separately below.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - Distance Parameters: ", LevelIncludeNumber.H1,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                    ref RA_counter4));

                        // System_Settings is a group. Its H2 heading is written as soon as it is
                        // checked, before any of its three plain bool options is tested.
                        if (ReportForm.Test_Object.System_Settings._checked)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("System Settings: ", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Each of the three options in this group writes its own H3 heading
                            // and then calls its helper.
                            if (ReportForm.Test_Object.System_Settings.System_Parameters)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("System Parameters", LevelIncludeNumber.H3,
                                                                            ReportForm.ReportDocumentSettings.
                                                                                ReportIncludeNumber,
                                                                            ContinuousHeadingNumber,
                                                                            ref RA_counter1, ref RA_counter2,
                                                                            ref RA_counter3, ref RA_counter4));
                                // Called for its effect with no arguments.
                                ___ReportForm_Test_Object___Distance_Parameters_System_Settings_System_Parameters();
                            }

                            // Tolerances follows System Parameters in the heading order.
                            if (ReportForm.Test_Object.System_Settings.Tolerances)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Tolerances", LevelIncludeNumber.H3,
                                                                            ReportForm.ReportDocumentSettings.
                                                                                ReportIncludeNumber,
                                                                            ContinuousHeadingNumber,
                                                                            ref RA_counter1, ref RA_counter2,
                                                                            ref RA_counter3, ref RA_counter4));
                                // Called for its effect with no arguments.
                                ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Tolerances();
                            }

                            // Grounding Factor is the last H3 under System Settings.
                            if (ReportForm.Test_Object.System_Settings.Grounding_Factor)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Grounding Factor", LevelIncludeNumber.H3,
                                                                            ReportForm.ReportDocumentSettings.
                                                                                ReportIncludeNumber,
                                                                            ContinuousHeadingNumber,
                                                                            ref RA_counter1, ref RA_counter2,
                                                                            ref RA_counter3, ref RA_counter4));
                                // Called for its effect with no arguments.
                                ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Grounding_Factor();
                            }
                        }

                        // The zone section is considered only if the device has at least one
                        // enabled zone. With zero enabled zones, neither the table nor the graphic
                        // is written, whatever the user selected.
                        if (ReportForm.Test_Object.Zone_Settings._checked &&
                            RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems) > 0)
                        {
                            // The graphic counts only if at least one enabled zone is also active.
                            // The loop indexes through the enabled-zone view, so ii runs over
                            // enabled zones only, and it stops at the first active one.
                            bool isOkForGraphic = false;
                            // With Graphic off, the search is not run and isOkForGraphic stays
                            // false. Only Table can then let the Zone Settings heading through.
                            if (ReportForm.Test_Object.Zone_Settings.Graphic)
                            {
                                // The enabled-zone count is read again on each pass of the loop,
                                // with the same OnlyEnabledItems option as the outer check.
                                for (int ii = 0;
                                    ii < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.
                                                                                           OnlyEnabledItems);
                                    ii++)
                                {
                                    // Example: zone Z1 disabled, Z2 enabled but inactive, Z3
                                    // enabled and active. The enabled view holds Z2 then Z3, so ii
                                    // 0 is Z2 and ii 1 is Z3, and the search ends at ii 1 with
                                    // isOkForGraphic true.
                                    if (RioData.Distance.ProtectionDevice.Zones[ii,
                                                                                CollectionIndexerOption.OnlyEnabledItems].ZoneActive)
                                    {
                                        isOkForGraphic = true;
                                        break;
                                    }
                                }
                            }

                            // The Zone Settings heading is written only when something will follow
                            // it: either the table option, or a graphic with an active zone. This
                            // keeps a numbered heading from appearing with nothing beneath it.
                            if (ReportForm.Test_Object.Zone_Settings.Table || isOkForGraphic)
                            {
                                // H2 under Test Object. Its number is used only when the condition
                                // above lets it through.
                                Add_Data_To_Array(Utilities.ReportAddHeader("Zone Settings: ", LevelIncludeNumber.H2,
                                                                            ReportForm.ReportDocumentSettings.
                                                                                ReportIncludeNumber,
                                                                            ContinuousHeadingNumber,
                                                                            ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                            ref RA_counter4));
                                // Table is checked on its own here and does not depend on any zone
                                // being active.
                                if (ReportForm.Test_Object.Zone_Settings.Table)
                                {
                                    // Called for its effect after the Zone Settings heading.
                                    ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Table();
                                }

                                // This check uses the Graphic flag alone, not isOkForGraphic. When
                                // Table is also on, the graphic method runs even if no enabled
                                // zone is active.
                                if (ReportForm.Test_Object.Zone_Settings.Graphic)
                                {
                                    // Called for its effect, after the table when both options are
                                    // set.
                                    ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Graphic();
                                }
                            }
                        }

                        // Custom_Report is a plain bool, and no heading is written here for it.
                        if (ReportForm.Test_Object.Custom_Report)
                        {
                            // Called for its effect, between the zone section and the IEC 61850
                            // section.
                            ___ReportForm_Test_Object____Custom_Report();
                        }

                        // IEC_61850 is nested in Test_Object, so it is skipped whenever
                        // Test_Object is off. Its heading sits at H2 under the distance parameters
                        // H1.
                        if (ReportForm.Test_Object.IEC_61850._checked)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Test Object - IEC 61850: ", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            if (ReportForm.Test_Object.IEC_61850.Directory_Table)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Directory Table", LevelIncludeNumber.H3,
                                                                            ReportForm.ReportDocumentSettings.
                                                                                ReportIncludeNumber,
                                                                            ContinuousHeadingNumber,
                                                                            ref RA_counter1, ref RA_counter2,
                                                                            ref RA_counter3, ref RA_counter4));
                            }

                            if (ReportForm.Test_Object.IEC_61850.Command)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Command", LevelIncludeNumber.H3,
                                                                            ReportForm.ReportDocumentSettings.
                                                                                ReportIncludeNumber,
                                                                            ContinuousHeadingNumber,
                                                                            ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                            ref RA_counter4));
                            }
                        }
                    }

                    // Hardware_Configuration is outside the Test_Object check. Its H1 can
                    // therefore appear with or without the distance parameters section.
                    if (ReportForm.Hardware_Configuration._checked)
                    {
                        // H1, a sibling of the Test Object heading. Its number depends on how many
                        // H1 headings were written before it.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Hardware Configuration: ", LevelIncludeNumber.H1,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                    ref RA_counter4));

                        // Each of the six hardware options is a plain bool that writes an H2
                        // heading before calling its helper.
                        if (ReportForm.Hardware_Configuration.Test_Equipment)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Test Equipment", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect with no arguments.
                            ___ReportForm_Hardware_Configuration_Test_Equipment();
                        }

                        // Hardware Check follows Test Equipment in the heading order.
                        if (ReportForm.Hardware_Configuration.Hardware_Check)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Hardware Check", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect with no arguments.
                            ___ReportForm_Hardware_Configuration_Hardware_Check();
                        }

                        // Analog Outputs is the third hardware heading when all six options are
                        // set.
                        if (ReportForm.Hardware_Configuration.Analog_Outputs)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Analog Outputs", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect with no arguments.
                            ___ReportForm_Hardware_Configuration_Analog_Outputs();
                        }

                        // The heading text contains a slash and is passed exactly as written.
                        if (ReportForm.Hardware_Configuration.Binary_Analog_Inputs)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Binary/Analog Inputs", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect with no arguments.
                            ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs();
                        }

                        // Binary Outputs comes after the inputs section in the heading order.
                        if (ReportForm.Hardware_Configuration.Binary_Outputs)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Binary Outputs", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect with no arguments.
                            ___ReportForm_Hardware_Configuration_Binary_Outputs();
                        }

                        // Analog DC Input is the last hardware heading.
                        if (ReportForm.Hardware_Configuration.Analog_DC_Input)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Analog DC Input", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect after the last hardware heading.
                            ___ReportForm_Hardware_Configuration_Analog_DC_Input();
                        }
                    }

                    // Linked_XRIO_References is a plain bool. The link list is only looked up when
                    // it is set.
                    if (ReportForm.Linked_XRIO_References)
                    {
                        // The Linked XRIO References heading is added only when at least one link
                        // reference exists. An empty list produces no heading and uses no heading
                        // number.
                        if (GetLinkRefrences().Count > 0)
                        {
                            // H1, placed between Hardware Configuration and Test Settings in the
                            // report order.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Linked XRIO References", LevelIncludeNumber.H1,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called only when the list checked just above had at least one entry.
                            ___ReportForm_Linked_XRIO_References();
                        }
                    }

                    // Test_Settings is a group, and its H1 is written whenever the group is
                    // checked.
                    if (ReportForm.Test_Settings._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Settings: ", LevelIncludeNumber.H1,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                    ref RA_counter4));

                        // State_Group is a group with its own _checked flag. Only that flag is
                        // tested here, and no option inside it is looked at.
                        if (ReportForm.Test_Settings.State_Group._checked)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("State Group: ", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect with no arguments, directly after the State
                            // Group heading.
                            __________Show_All_State_Data();
                        }

                        // Type_Details writes a single H2. The four detail options under it add no
                        // headings here, so all their content shares this one heading.
                        if (ReportForm.Test_Settings.Type_Details._checked)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Type Details: ", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Ramp, transient and harmonics details are groups tested through
                            // _checked, while Quick_Details below is a plain bool.
                            if (ReportForm.Test_Settings.Type_Details.Ramp_Details._checked)
                            {
                                // The detail helpers are called for their effect in the fixed
                                // order ramp, transient, harmonics, quick.
                                ___ReportForm_Test_Settings_Type_Details_Ramp_Details();
                            }

                            if (ReportForm.Test_Settings.Type_Details.Transient_Details._checked)
                            {
                                ___ReportForm_Test_Settings_Type_Details_Transient_Details();
                            }

                            if (ReportForm.Test_Settings.Type_Details.Harmonics_Details._checked)
                            {
                                ___ReportForm_Test_Settings_Type_Details_Harmonics_Details();
                            }

                            // Quick_Details is tested as a plain bool, unlike the three detail
                            // groups above it.
                            if (ReportForm.Test_Settings.Type_Details.Quick_Details)
                            {
                                ___ReportForm_Test_Settings_Type_Details_Quick_Details();
                            }
                        }

                        // Start_Test_Condition is a plain bool and writes its own H2.
                        if (ReportForm.Test_Settings.Start_Test_Condition)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Start Test Condition", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect after its heading.
                            ___ReportForm_Test_Settings_Start_Test_Condition();
                        }
                    }

                    // Test_Results is a group, and its H1 is written whenever it is checked, even
                    // if none of its sections follow.
                    if (ReportForm.Test_Results._checked)
                    {
                        Add_Data_To_Array(Utilities.ReportAddHeader("Test Results: ", LevelIncludeNumber.H1,
                                                                    ReportForm.ReportDocumentSettings.
                                                                        ReportIncludeNumber,
                                                                    ContinuousHeadingNumber,
                                                                    ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                    ref RA_counter4));

                        // No heading is written for the Assessment group itself. Each assessment's
                        // returned text goes straight into the output.
                        if (ReportForm.Test_Results.Assessment._checked)
                        {
                            // showBefore starts true and is passed to each assessment in turn.
                            // Once any assessment returns text that is not blank, it stays false
                            // for the rest. It is true only while every earlier enabled assessment
                            // returned empty or whitespace.
                            bool showBefore = true;

                            // result is shared by the six assessment blocks below and is reset
                            // before each use.
                            string result = "";
                            // Every assessment helper receives false as its first argument and the
                            // running showBefore as its second.
                            if (ReportForm.Test_Results.Assessment.Time_Assessment)
                            {
                                result = "";
                                // Time is the first assessment, so when it runs it always receives
                                // showBefore as true.
                                result = ___ReportForm_Test_Results_Assessment_Time_Assessment(false, showBefore);
                                // string.IsNullOrWhiteSpace also treats a null result as blank, so
                                // a null return leaves showBefore unchanged.
                                showBefore &= string.IsNullOrWhiteSpace(result);
                                // The result is added whether or not it is blank.
                                Add_Data_To_Array(result);
                            }

                            if (ReportForm.Test_Results.Assessment.Level_Assessment)
                            {
                                result = "";
                                // Example: Time returns blank and Level returns a table. Level
                                // then receives true; after it, showBefore is false, so Ramp and
                                // every later assessment receive false.
                                result = ___ReportForm_Test_Results_Assessment_Level_Assessment(false, showBefore);
                                // Only a result that is not blank can turn showBefore false. A
                                // blank one leaves it as it was.
                                showBefore &= string.IsNullOrWhiteSpace(result);
                                Add_Data_To_Array(result);
                            }

                            if (ReportForm.Test_Results.Assessment.Ramp_Assessment)
                            {
                                result = "";
                                // An assessment whose option is off does not touch showBefore.
                                // Ramp therefore receives true when Time and Level are both off,
                                // or when both returned blank.
                                result = ___ReportForm_Test_Results_Assessment_Ramp_Assessment(false, showBefore);
                                showBefore &= string.IsNullOrWhiteSpace(result);
                                Add_Data_To_Array(result);
                            }

                            if (ReportForm.Test_Results.Assessment.Value_Assessment)
                            {
                                result = "";
                                // Value follows Ramp. The showBefore it receives reflects Time,
                                // Level and Ramp together.
                                result = ___ReportForm_Test_Results_Assessment_Value_Assessment(false, showBefore);
                                showBefore &= string.IsNullOrWhiteSpace(result);
                                Add_Data_To_Array(result);
                            }

                            if (ReportForm.Test_Results.Assessment.Calculated_Assessment)
                            {
                                result = "";
                                // Calculated follows Value in the same chain.
                                result = ___ReportForm_Test_Results_Assessment_Calculated_Assessment(false,
                                                                                                  showBefore);
                                showBefore &= string.IsNullOrWhiteSpace(result);
                                Add_Data_To_Array(result);
                            }

                            if (ReportForm.Test_Results.Assessment.Transient_Assessment)
                            {
                                result = "";
                                // Transient is last. Nothing reads showBefore after this call.
                                result = ___ReportForm_Test_Results_Assessment_Transient_Assessment(false,
                                                                                                showBefore);
                                showBefore &= string.IsNullOrWhiteSpace(result);
                                Add_Data_To_Array(result);
                            }
                        }

                        // Trip_Time writes its own output and adds no heading here.
                        if (ReportForm.Test_Results.Trip_Time)
                        {
                            ___ReportForm_Test_Results_Trip_Time();
                        }

                        // All_State is a group, and its H2 is written as soon as it is checked.
                        if (ReportForm.Test_Results.All_State._checked)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("All State: ", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect after the All State heading. It takes no
                            // arguments.
                            ___ReportForm_Test_Results_All_States_Detail_view_Vector_view_Impedance_view_SignalView();
                        }

                        // Current_State follows All_State. Both are H2 headings under Test
                        // Results.
                        if (ReportForm.Test_Results.Current_State._checked)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Current State: ", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Called for its effect after the Current State heading.
                            ___ReportForm_Test_Results_Current_States_Detail_view_Vector_view_Impedance_view_Measurement_SignalView
                                ();
                        }

                        // Cursor_Data is a plain bool.
                        if (ReportForm.Test_Results.Cursor_Data)
                        {
                            // The cursor data is built first and its heading is prepended only if
                            // the text is not empty. An empty result adds nothing and does not
                            // advance the heading counters.
                            string text = ___ReportForm_Test_Results_Cursor_Data();
                            if (!string.IsNullOrEmpty(text))
                            {
                                // This heading reads ReportIncludeNumber through
                                // ReportSettings.ReportForm, not through ReportForm as the
                                // surrounding calls do.
                                text = Utilities.ReportAddHeader("Cursor Data", LevelIncludeNumber.H2,
                                                                 ReportSettings.ReportForm.ReportDocumentSettings.
                                                                     ReportIncludeNumber,
                                                                 ContinuousHeadingNumber,
                                                                 ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                 ref RA_counter4)
                                       + text;

                                // The heading and the cursor text are added together as one
                                // string.
                                Add_Data_To_Array(text);
                            }
                        }

                        // Signal_View is a plain bool. Its heading is written before the content
                        // is fetched, so the heading appears even if the content turns out empty.
                        if (ReportForm.Test_Results.Signal_View)
                        {
                            Add_Data_To_Array(
                                              Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // The signal view is requested with two empty strings and true. Its
                            // content follows directly under the Signal View heading.
                            Add_Data_To_Array(
                                              ___ReportForm_Test_Results_Time_Signal("", "", true));
                        }

                        // Vector_View here is a group. Its H2 is written whenever the group is
                        // checked, even with none of its five options set.
                        if (ReportForm.Test_Results.Vector_View._checked)
                        {
                            // The numbering flag for this heading is read from
                            // ReportSettingsPackage in Global.SWS.Settings, not from
                            // ReportForm.ReportDocumentSettings. The same applies to the
                            // Extra_Test_Result headings.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Vector View: ", LevelIncludeNumber.H2,
                                                                        QuareLia.Global.SWS.Settings.ReportSettingsPackage.
                                                                            ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));
                            // Each selected vector view option is drawn for CurrentFrameIndex as a
                            // Level3 heading in a fixed order: First is Wye, Second Delta, Third
                            // Positive, Fourth Negative and Fifth Zero.
                            if (ReportForm.Test_Results.Vector_View.First)
                            {
                                // CurrentFrameIndex is the same for all five calls, and each
                                // passes H3 and true, so the five views differ only in their type.
                                Vector_View(VectorViewTypes.Wye, CurrentFrameIndex, LevelIncludeNumber.H3, true);
                            }

                            // Delta follows Wye.
                            if (ReportForm.Test_Results.Vector_View.Second)
                            {
                                Vector_View(VectorViewTypes.Delta, CurrentFrameIndex, LevelIncludeNumber.H3, true);
                            }

                            if (ReportForm.Test_Results.Vector_View.Third)
                            {
                                Vector_View(VectorViewTypes.Positive, CurrentFrameIndex, LevelIncludeNumber.H3, true);
                            }

                            if (ReportForm.Test_Results.Vector_View.Fourth)
                            {
                                Vector_View(VectorViewTypes.Negative, CurrentFrameIndex, LevelIncludeNumber.H3, true);
                            }

                            // Zero is the last vector view type drawn.
                            if (ReportForm.Test_Results.Vector_View.Fifth)
                            {
                                Vector_View(VectorViewTypes.Zero, CurrentFrameIndex, LevelIncludeNumber.H3, true);
                            }
                        }

                        // Quick is a group. Its H2 is written before any frame is examined, even
                        // if no frame has any reports.
                        if (ReportForm.Test_Results.Quick._checked)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Quick: ", LevelIncludeNumber.H2,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));

                            // Quick results are reported per frame of TestNear. A frame with no
                            // ReportOfQuick entries is skipped entirely, including its summary.
                            for(int ii = 0; ii < TestNear.FrameList.Count; ii ++)
                            {
                                // Example: three frames where the second has no reports. The first
                                // and third get their reports and summaries, and nothing at all is
                                // written for the second.
                                if (TestNear.FrameList[ii].ReportOfQuick.Count > 0)
                                {
                                    // passed counts, within this frame only, the reports whose
                                    // Status is true. It feeds the summary table after the inner
                                    // loop.
                                    int passed = 0;
                                    // jj walks the reports of frame ii in their stored order.
                                    for(int jj = 0; jj < TestNear.FrameList[ii].ReportOfQuick.Count; jj ++)
                                    {
                                        // A horizontal rule separates consecutive reports within a
                                        // frame. It is placed before every report except the
                                        // first, so none appears at the top or at the bottom.
                                        if (jj > 0)
                                        {
                                            // With three reports in one frame, two rules are
                                            // added: one before the second report and one before
                                            // the third.
                                            Add_Data_To_Array("<hr/>");
                                        }

                                        // The button id joins the Quick template type name,
                                        // "__Quick__", the report ID and "_EditAndDelete". Report
                                        // IDs that are unique within the frames keep these ids
                                        // distinct.
                                        Add_Data_To_Array(Utilities.ReportAddButton("Edit & Delete Report",
                                                                                    TestTemplateTypes.Quick.ToString
                                                                                        () + "__Quick__"
                                                                                    + TestNear.FrameList[ii].
                                                                                                   ReportOfQuick[jj].
                                                                                                   ID
                                                                                    + "_EditAndDelete",
                                                                                    ButtonColor.Orange));
                                        // The state suffix is added only when there is more than
                                        // one frame. For example, the title "Test A" in the second
                                        // of three frames becomes "Test A(State 2: " followed by
                                        // that frame's Header and ")". With a single frame it
                                        // stays "Test A". The header text comes from frame ii,
                                        // the same frame as the state number.
                                        string name = TestNear.FrameList[ii].
                                                                  ReportOfQuick[jj].
                                                                  Title + (TestNear.FrameList.Count == 1
                                                                               ? ""
                                                                               : "(State " + (ii + 1).ToString()
                                                                                 + ": "
                                                                                 + TestNear.FrameList[ii].Header + ")");
                                        // Each report gets an H3 titled with name. Every H4 below
                                        // puts its own label in front of name, for example "Trip
                                        // time value Test A".
                                        Add_Data_To_Array(Utilities.ReportAddHeader(name, LevelIncludeNumber.H3,
                                                                                    ReportForm.ReportDocumentSettings.
                                                                                        ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));

                                        // Each subsection needs both the global Quick option and
                                        // the same flag stored on the individual report. Either
                                        // one being off skips that subsection for that report.
                                        if (ReportForm.Test_Results.Quick.Trip_Time && TestNear.FrameList[ii].
                                                                                                    ReportOfQuick[jj].
                                                                                                    Quick.Trip_Time)
                                        {
                                            // The label and name are joined with a space.
                                            Add_Data_To_Array(Utilities.ReportAddHeader("Trip time value "
                                                                                        + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            // The stored trip time text is added as it is.
                                            Add_Data_To_Array(TestNear.FrameList[ii].ReportOfQuick[jj].Trip_Time);
                                        }

                                        // Detail view follows trip time within each report.
                                        if (ReportForm.Test_Results.Quick.Detail_view && TestNear.FrameList[ii].
                                                                                                      ReportOfQuick[jj].
                                                                                                      Quick.Detail_view)
                                        {
                                            // The label reads "Detail View: Start Values" followed
                                            // by name.
                                            Add_Data_To_Array(Utilities.ReportAddHeader("Detail View: Start Values "
                                                                                        + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            // The stored detail markup is added as it is.
                                            Add_Data_To_Array(TestNear.FrameList[ii].ReportOfQuick[jj].
                                                                           Detail_view);
                                        }

                                        // Vector view is the only per-report subsection whose
                                        // stored markup is changed before it is added.
                                        if (ReportForm.Test_Results.Quick.Vector_view && TestNear.FrameList[ii].
                                                                                                     ReportOfQuick[jj].
                                                                                                     Quick.Vector_view)
                                        {
                                            Add_Data_To_Array(Utilities.ReportAddHeader("Vector View "
                                                                                        + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            // Unselected columns are hidden by injecting "display:
                                            // None; " at the start of the style attribute of the
                                            // matching cell. This relies on the stored markup
                                            // containing exactly Id="<column>" style=" for each
                                            // column. If the text is not found, Replace does
                                            // nothing and the column stays visible.
                                            string htmlData = TestNear.FrameList[ii].ReportOfQuick[jj].
                                                                           Vector_view;
                                            // visible becomes true if any of the seven columns is
                                            // kept. When every column is hidden, the table is left
                                            // out and only the image is written.
                                            bool visible = false;
                                            // Example: with SignalName off, a cell written as
                                            // Id="colSignal" style="text-align: left" becomes
                                            // Id="colSignal" style="display: None; text-align:
                                            // left", which hides it.
                                            if (!TestNear.FrameList[ii].ReportOfQuick[jj].Vector_viewColumn.SignalName)
                                            {
                                                // String.Replace changes every occurrence, so every
                                                // cell that carries this Id, header or data, is
                                                // hidden together.
                                                htmlData = htmlData.Replace("Id=\"" + FragDTBLColumn.colSignal.ToString()
                                                                            + "\" style=\"",
                                                                            "Id=\"" + FragDTBLColumn.colSignal.ToString()
                                                                            + "\" style=\"display: None; ");
                                            }
                                            else
                                            {
                                                // Keeping any single column is enough to make
                                                // visible true.
                                                visible = true;
                                            }

                                            // Magnitude uses the same replacement on the
                                            // colMagnitude Id.
                                            if (!TestNear.FrameList[ii].ReportOfQuick[jj].Vector_viewColumn.Magnitude)
                                            {
                                                htmlData = htmlData.Replace("Id=\"" + FragDTBLColumn.colMagnitude.ToString()
                                                                            + "\" style=\"",
                                                                            "Id=\"" + FragDTBLColumn.colMagnitude.ToString()
                                                                            + "\" style=\"display: None; ");
                                            }
                                            else
                                            {
                                                visible = true;
                                            }

                                            // Phase is matched to the colPhase Id.
                                            if (!TestNear.FrameList[ii].ReportOfQuick[jj].Vector_viewColumn.Phase)
                                            {
                                                htmlData = htmlData.Replace("Id=\"" + FragDTBLColumn.colPhase.ToString()
                                                                            + "\" style=\"",
                                                                            "Id=\"" + FragDTBLColumn.colPhase.ToString()
                                                                            + "\" style=\"display: None; ");
                                            }
                                            else
                                            {
                                                visible = true;
                                            }

                                            // Frequency is matched to the colFrequency Id.
                                            if (!TestNear.FrameList[ii].ReportOfQuick[jj].Vector_viewColumn.Frequency)
                                            {
                                                htmlData = htmlData.Replace("Id=\"" + FragDTBLColumn.colFrequency.ToString()
                                                                            + "\" style=\"",
                                                                            "Id=\"" + FragDTBLColumn.colFrequency.ToString()
                                                                            + "\" style=\"display: None; ");
                                            }
                                            else
                                            {
                                                visible = true;
                                            }

                                            // Real is matched to the colReal Id.
                                            if (!TestNear.FrameList[ii].ReportOfQuick[jj].Vector_viewColumn.Real)
                                            {
                                                htmlData = htmlData.Replace("Id=\"" + FragDTBLColumn.colReal.ToString()
                                                                            + "\" style=\"",
                                                                            "Id=\"" + FragDTBLColumn.colReal.ToString()
                                                                            + "\" style=\"display: None; ");
                                            }
                                            else
                                            {
                                                visible = true;
                                            }

                                            // Imaginary is matched to the colImaginary Id.
                                            if (!TestNear.FrameList[ii].ReportOfQuick[jj].Vector_viewColumn.Imaginary)
                                            {
                                                htmlData = htmlData.Replace("Id=\"" + FragDTBLColumn.colImaginary.ToString()
                                                                            + "\" style=\"",
                                                                            "Id=\"" + FragDTBLColumn.colImaginary.ToString()
                                                                            + "\" style=\"display: None; ");
                                            }
                                            else
                                            {
                                                visible = true;
                                            }

                                            // The Color flag is matched to the colColorArrow Id.
                                            if (!TestNear.FrameList[ii].ReportOfQuick[jj].Vector_viewColumn.Color)
                                            {
                                                htmlData = htmlData.Replace("Id=\"" + FragDTBLColumn.colColorArrow.ToString()
                                                                            + "\" style=\"",
                                                                            "Id=\"" + FragDTBLColumn.colColorArrow.ToString()
                                                                            + "\" style=\"display: None; ");
                                            }
                                            else
                                            {
                                                visible = true;
                                            }

                                            // Example: with only Phase kept, visible is true, and
                                            // the table, with the other six columns hidden, is
                                            // placed beside the image.
                                            if (visible)
                                            {
                                                // When at least one column is visible, the table and
                                                // the vector image sit side by side in a two-cell
                                                // layout with a 20px spacer between them. The image
                                                // box is capped at 500px wide.
                                                Add_Data_To_Array("<table><tr><td style='vertical-align: top;'>"
                                                                  + htmlData
                                                                  + "</td><td style='width: 20px;'></td>"
                                                                  + "<td style='vertical-align: top;'>"
                                                                  + "<div style='border: 1px solid #ccc; max-width:500px'>"
                                                                  + Utilities.ReportAddImage(ImagePathOfQuick
                                                                                             + "VectorviewQuick_"
                                                                                             + TestNear.
                                                                                                        FrameList[ii].
                                                                                                        ReportOfQuick[jj].
                                                                                                        ID + " ("
                                                                                             + CurrentFrameIndex.
                                                                                                   ToString()
                                                                                             + ")."
                                                                                             + ReportForm.
                                                                                                            ReportDocumentSettings.
                                                                                                            ImageType,
                                                                                             ReportForm.
                                                                                                            ReportDocumentSettings.
                                                                                                            VectorViewImageWidth,
                                                                                             true) + "</div></td></tr></table>");
                                            }
                                            else
                                            {
                                                // Example: report ID 7, CurrentFrameIndex 2 and
                                                // ImageType png give ImagePathOfQuick followed by
                                                // VectorviewQuick_7 (2).png. The number in brackets
                                                // comes from CurrentFrameIndex, not from ii.
                                                Add_Data_To_Array("<div style='border: 1px solid #ccc; max-width:500px'>"
                                                                  + Utilities.ReportAddImage(ImagePathOfQuick
                                                                                             + "VectorviewQuick_"
                                                                                             + TestNear.
                                                                                                        FrameList[ii].
                                                                                                        ReportOfQuick[jj].
                                                                                                        ID + " ("
                                                                                             + CurrentFrameIndex.
                                                                                                   ToString()
                                                                                             + ")."
                                                                                             + ReportForm.
                                                                                                            ReportDocumentSettings.
                                                                                                            ImageType,
                                                                                             ReportForm.
                                                                                                            ReportDocumentSettings.
                                                                                                            VectorViewImageWidth,
                                                                                             true) + "</div>");
                                            }
                                        }

                                        // Impedance view uses the same pair of flags, global and
                                        // per report.
                                        if (ReportForm.Test_Results.Quick.Impedance_View && TestNear.FrameList[ii].
                                                                                                         ReportOfQuick[
                                                                                                             jj].
                                                                                                         Quick.
                                                                                                         Impedance_View)
                                        {
                                            Add_Data_To_Array(Utilities.ReportAddHeader("Impedance View "
                                                                                        + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            // This follows the same naming scheme as the vector
                                            // image, with the "ImpedanceViewQuick_" prefix. The
                                            // width comes from CharacteristicImageWidth instead of
                                            // VectorViewImageWidth.
                                            Add_Data_To_Array("<div style='border: 1px solid #ccc; width:500px'>"
                                                              + Utilities.ReportAddImage(ImagePathOfQuick
                                                                                         + "ImpedanceViewQuick_"
                                                                                         + TestNear.
                                                                                                    FrameList[ii].
                                                                                                    ReportOfQuick[jj].
                                                                                                    ID + " ("
                                                                                         + CurrentFrameIndex.
                                                                                               ToString() + ")."
                                                                                         + ReportForm.
                                                                                                        ReportDocumentSettings.
                                                                                                        ImageType,
                                                                                         ReportForm.
                                                                                                        ReportDocumentSettings.
                                                                                                        CharacteristicImageWidth,
                                                                                         true) + "</div>");
                                        }

                                        // State view adds its stored markup as it is, like detail
                                        // view.
                                        if (ReportForm.Test_Results.Quick.State_view && TestNear.FrameList[ii].
                                                                                                     ReportOfQuick[jj].
                                                                                                     Quick.State_view)
                                        {
                                            Add_Data_To_Array(Utilities.ReportAddHeader("State View "
                                                                                        + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            Add_Data_To_Array(TestNear.FrameList[ii].ReportOfQuick[jj].
                                                                           State_view);
                                        }

                                        // Assessment here is each report's stored assessment text.
                                        // It is separate from the Assessment group earlier under
                                        // Test Results.
                                        if (ReportForm.Test_Results.Quick.Assessment && TestNear.FrameList[ii].
                                                                                                     ReportOfQuick[jj].
                                                                                                     Quick.Assessment)
                                        {
                                            Add_Data_To_Array(Utilities.ReportAddHeader("Assessment "
                                                                                        + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            // Added as stored, directly after its H4 heading.
                                            Add_Data_To_Array(TestNear.FrameList[ii].ReportOfQuick[jj].
                                                                           Assessment);
                                        }

                                        // The comment is shown as a one-cell table, not as plain
                                        // text.
                                        if (ReportForm.Test_Results.Quick.Comment && TestNear.FrameList[ii].
                                                                                                  ReportOfQuick[jj].
                                                                                                  Quick.Comment)
                                        {
                                            Add_Data_To_Array(Utilities.ReportAddHeader("Comment "
                                                                                        + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            // RA_inputData is shared by all tables in this method.
                                            // It is cleared before each one so that rows from an
                                            // earlier table do not leak into this one-cell comment
                                            // table.
                                            RA_inputData.Clear();
                                            // One row with one cell holding the report's Comment
                                            // string.
                                            RA_inputData.Add(new List<string>
                                                                 {
                                                                     TestNear.
                                                                                 FrameList[ii].ReportOfQuick[jj].
                                                                                 Comment
                                                                 });
                                            // ShowBorder is passed together with the table and a
                                            // single column width of 200.
                                            Add_Data_To_Array(
                                                              Utilities.ReportAddTable_NoBorder(ReportForm.
                                                                                                ReportDocumentSettings.
                                                                                                ShowBorder, RA_inputData,
                                                                                                new int[] { 200 }));
                                        }

                                        // The custom image needs the option on, a non-empty file
                                        // name, and the file existing under ImagePathOfQuick. If
                                        // the file is missing, the heading is skipped too, so no
                                        // broken image or empty numbered heading is produced.
                                        if (ReportForm.Test_Results.Quick.Custom_Image && TestNear.FrameList[ii].
                                                                                                       ReportOfQuick[
                                                                                                           jj].
                                                                                                       Quick.
                                                                                                       Custom_Image
                                            && !String.IsNullOrEmpty(TestNear.FrameList[ii].
                                                                                  ReportOfQuick[jj].
                                                                                  CustomImage)
                                            && File.Exists(ImagePathOfQuick + TestNear.FrameList[ii].
                                                                                           ReportOfQuick[jj].
                                                                                           CustomImage))
                                        {
                                            // Reached only after the file was found, so the
                                            // heading is written only for an image that exists at
                                            // that moment.
                                            Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                                        "Custom Image " + name, LevelIncludeNumber.H4,
                                                                                        ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ReportIncludeNumber,
                                                                                        ContinuousHeadingNumber,
                                                                                        ref RA_counter1, ref RA_counter2,
                                                                                        ref RA_counter3, ref RA_counter4));
                                            // Custom images are always written at a width of 500,
                                            // regardless of the document image width settings.
                                            Add_Data_To_Array("<div style='border: 1px solid #ccc; width:500px'>"
                                                              + Utilities.ReportAddImage(ImagePathOfQuick
                                                                                         + TestNear.
                                                                                                    FrameList[ii].
                                                                                                    ReportOfQuick[jj].
                                                                                                    CustomImage, 500, true) + "</div>");
                                        }

                                        // This count runs for every report, including those where
                                        // no subsection was written, so the summary totals cover
                                        // all reports in the frame.
                                        passed += TestNear.FrameList[ii].ReportOfQuick[jj].Status ? 1 : 0;
                                    }

                                    // The summary is written once per frame, after all of that
                                    // frame's reports. Failed is the report count minus passed.
                                    // For example, 5 reports with 3 passed show 3 passed and 2
                                    // failed.
                                    if (ReportForm.Test_Results.Quick.Summery)
                                    {
                                        // Summery is an H3, the same level as each report's
                                        // heading, and is placed after the frame's last report.
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Summery", LevelIncludeNumber.H3,
                                                                                    ReportForm.
                                                                                        ReportDocumentSettings.
                                                                                        ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));
                                        // Cleared again so that rows left over from a comment
                                        // table do not show up in the summary.
                                        RA_inputData.Clear();
                                        // First row: the total count in bold, plus an empty second
                                        // cell so both rows have two cells to match the two
                                        // widths.
                                        RA_inputData.Add(new List<string>
                                                             {
                                                                 "Total Result: <b>" +
                                                                 TestNear.FrameList[ii].ReportOfQuick
                                                                                           .Count +
                                                                 "</b>", ""
                                                             });
                                        // Second row: the passed and failed counts. Example: 4
                                        // reports with 4 passed give <b>4</b> passed and <b>0</b>
                                        // failed.
                                        RA_inputData.Add(new List<string>
                                                             {
                                                                 "Total Passed Result: <b>" + passed
                                                                 + "</b>",
                                                                 "Total Faild Result: <b>"
                                                                 + (TestNear.FrameList[ii].ReportOfQuick
                                                                                                .Count - passed)
                                                                 + "</b>"
                                                             });
                                        // Two columns of 200 each, with ShowBorder passed as for
                                        // the comment table.
                                        Add_Data_To_Array(
                                                          Utilities.ReportAddTable_NoBorder(ReportForm.
                                                                                            ReportDocumentSettings.
                                                                                            ShowBorder, RA_inputData,
                                                                                            new int[] { 200, 200 }));
                                    }
                                }
                            }
                        }
                    }

                    // Extra_Test_Result is still inside the ExplorerDoc and RtntestNew branch.
                    // When NumberOfOperation is zero, the loop does not run and nothing, not even
                    // a heading, is written for it.
                    if (ReportForm.Extra_Test_Result._checked)
                    {
                        // Each signal view operation gets its own Level1 result section. Its title
                        // is OperationGraph_Title followed by " Result: ", and this heading is
                        // written even if none of the subsections below apply.
                        for (int vv = 0; vv < SignalViewData.NumberOfOperation; vv++)
                        {
                            // Example: an operation titled Ratio gets the H1 "Ratio Result: ".
                            // Because the level is H1, each operation starts a new top-level
                            // section.
                            Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                        SignalViewData.
                                                                            OperationList[
                                                                                vv].OperationGraph_Title +
                                                                        " Result: ", LevelIncludeNumber.H1,
                                                                        ReportForm.ReportDocumentSettings.
                                                                            ReportIncludeNumber,
                                                                        ContinuousHeadingNumber,
                                                                        ref RA_counter1, ref RA_counter2, ref RA_counter3,
                                                                        ref RA_counter4));

                            // Show_Calculated is skipped for operations whose type is None, before
                            // the range and data checks inside.
                            if (ReportForm.Extra_Test_Result.Show_Calculated._checked                                                                 &&
                                SignalViewData.
                                        OperationList[vv].OperationType !=
                                SignalViewOperation.None)
                            {
                                // Operation types whose numeric values are 15 through 18 are kept
                                // out of the calculated section. The section also needs either at
                                // least one calculated row or a non-zero AutoAddTime. Otherwise no
                                // heading or content is written.
                                if (((int) SignalViewData.OperationList[vv].OperationType < 15 ||
                                     (int) SignalViewData.OperationList[vv].OperationType > 18) &&
                                    (SignalViewData       .DtblCalculated.Rows.Count > 0 ||
                                     SignalViewData.
                                                 AutoAddTime != 0))
                                {
                                    // Written only after both checks above pass, so no Show
                                    // Calculated heading is created for operation types that were
                                    // skipped.
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Show Calculated: ", LevelIncludeNumber.H2,
                                                                                QuareLia.Global.SWS.Settings.
                                                                                       ReportSettingsPackage.
                                                                                       ReportDocumentSettings.
                                                                                       ReportIncludeNumber,
                                                                                ContinuousHeadingNumber,
                                                                                ref RA_counter1, ref RA_counter2,
                                                                                ref RA_counter3, ref RA_counter4));

                                    // Signals, Value_Table, Calculated_Graph and Selected_Signals
                                    // are plain bools, checked in that order.
                                    if (ReportForm.Extra_Test_Result.Show_Calculated.Signals)
                                    {
                                        // Receives the operation index vv and is called for its
                                        // effect.
                                        ___ReportForm_Extra_Test_Result_Show_Calculated_Signals(vv);
                                    }

                                    if (ReportForm.Extra_Test_Result.Show_Calculated.Value_Table)
                                    {
                                        // Also receives vv and is called for its effect.
                                        ___ReportForm_Extra_Test_Result_Show_Calculated_Value_Table(vv);
                                    }

                                    // Calculated_Graph is a plain bool.
                                    if (ReportForm.Extra_Test_Result.Show_Calculated.Calculated_Graph)
                                    {
                                        // If the operation has no graph title, the heading falls
                                        // back to "Calculated Graph". The image is always
                                        // "SignalViewCalculated." with ImageType, independent of
                                        // vv.
                                        Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                                    (string.IsNullOrEmpty(
                                                                                         SignalViewData.
                                                                                             OperationList[vv].
                                                                                             OperationGraph_Title)
                                                                                         ? "Calculated"
                                                                                         : SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   OperationGraph_Title)
                                                                                    + " Graph", LevelIncludeNumber.H3,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));
                                        // Example: ImageType png gives ImagePath followed by
                                        // SignalViewCalculated.png. Both the type and the width
                                        // come from ReportSettings.ReportForm.
                                        Add_Data_To_Array(
                                                          Utilities.ReportAddImage(ImagePath
                                                                                   + "SignalViewCalculated."
                                                                                   + ReportSettings.ReportForm.
                                                                                                    ReportDocumentSettings.
                                                                                                    ImageType,
                                                                                   ReportSettings.ReportForm.
                                                                                                  ReportDocumentSettings.
                                                                                                  SignalViewImageWidth,
                                                                                   true));
                                    }

                                    // Selected_Signals writes one H3, then an H5 heading and an
                                    // image for each of the first two signals, with no H4 between
                                    // them.
                                    if (ReportForm.Extra_Test_Result.Show_Calculated.Selected_Signals)
                                    {
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Selected Signals", LevelIncludeNumber.H3,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));
                                        // Selected signals read Signals[0] and Signals[1] by fixed
                                        // index, so the operation is expected to carry at least
                                        // two signals. An empty name falls back to "Signal 1" or
                                        // "Signal 2".
                                        Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                                    (string.IsNullOrEmpty(
                                                                                         SignalViewData.
                                                                                             OperationList[vv].
                                                                                             Signals[0].
                                                                                             NameSignal)
                                                                                         ? "Signal 1"
                                                                                         : SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[0].
                                                                                                   NameSignal), LevelIncludeNumber.H5,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));
                                        // The image number is the analog signal index, unless that
                                        // index is -1, in which case the digital index is used.
                                        // For example, analog index 3 with ImageType "png" gives
                                        // "SignalView3Calculated.png". With analog index -1 and
                                        // digital index 5, it gives "SignalView5Calculated.png".
                                        Add_Data_To_Array(
                                                          Utilities.ReportAddImage(ImagePath
                                                                                   + "SignalView"
                                                                                   + (SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[0].
                                                                                                   Operation_Signal_Analog
                                                                                      != -1
                                                                                          ? SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         0].
                                                                                                     Operation_Signal_Analog
                                                                                          : SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         0].
                                                                                                     Operation_Signal_Digital)
                                                                                   + "Calculated."
                                                                                   + ReportSettings.ReportForm.
                                                                                                    ReportDocumentSettings.
                                                                                                    ImageType,
                                                                                   ReportSettings.ReportForm.
                                                                                                  ReportDocumentSettings.
                                                                                                  SignalViewImageWidth,
                                                                                   true));

                                        // The second signal repeats the first signal's pattern,
                                        // using Signals[1] and the fallback "Signal 2".
                                        Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                                    (string.IsNullOrEmpty(
                                                                                         SignalViewData.
                                                                                             OperationList[vv].
                                                                                             Signals[1].
                                                                                             NameSignal)
                                                                                         ? "Signal 2"
                                                                                         : SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[1].
                                                                                                   NameSignal), LevelIncludeNumber.H5,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));

                                        // Uses the same analog-or-digital rule as the first image.
                                        // Example: analog -1 and digital 0 give
                                        // SignalView0Calculated followed by the image type.
                                        Add_Data_To_Array(
                                                          Utilities.ReportAddImage(ImagePath
                                                                                   + "SignalView"
                                                                                   + (SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[1].
                                                                                                   Operation_Signal_Analog
                                                                                      != -1
                                                                                          ? SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         1].
                                                                                                     Operation_Signal_Analog
                                                                                          : SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         1].
                                                                                                     Operation_Signal_Digital)
                                                                                   + "Calculated."
                                                                                   + ReportSettings.ReportForm.
                                                                                                    ReportDocumentSettings.
                                                                                                    ImageType,
                                                                                   ReportSettings.ReportForm.
                                                                                                  ReportDocumentSettings.
                                                                                                  SignalViewImageWidth,
                                                                                   true));
                                    }
                                }
                            }

                            // The knee point section needs the option on and both FinalKneePoint
                            // and After50PercentFinalKneePoint different from -1. If either value
                            // is -1, the whole section, heading included, is skipped.
                            if (ReportForm.Extra_Test_Result.Knee_Point._checked && FinalKneePoint         != -1 &&
                                After50PercentFinalKneePoint != -1)
                            {
                                // The Knee Point block is inside the vv loop. With two operations
                                // it is written twice, once under each operation's Result heading.
                                Add_Data_To_Array(Utilities.ReportAddHeader("Knee Point: ", LevelIncludeNumber.H2,
                                                                            QuareLia.Global.SWS.Settings.
                                                                                   ReportSettingsPackage.
                                                                                   ReportDocumentSettings.
                                                                                   ReportIncludeNumber,
                                                                            ContinuousHeadingNumber,
                                                                            ref RA_counter1, ref RA_counter2,
                                                                            ref RA_counter3, ref RA_counter4));
                                // Final_Knee_point and Table_of_value are plain bools, and each
                                // writes an H3 before its content.
                                if (ReportForm.Extra_Test_Result.Knee_Point.Final_Knee_point)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Final Knee point", LevelIncludeNumber.H3,
                                                                                QuareLia.Global.SWS.Settings.
                                                                                       ReportSettingsPackage.
                                                                                       ReportDocumentSettings.
                                                                                       ReportIncludeNumber,
                                                                                ContinuousHeadingNumber,
                                                                                ref RA_counter1, ref RA_counter2,
                                                                                ref RA_counter3, ref RA_counter4));
                                    // The returned string is added directly, unlike the helpers
                                    // that are only called for their effect.
                                    Add_Data_To_Array(___ReportForm_Extra_Test_Result_Knee_Point_Final_Knee_point());
                                }

                                if (ReportForm.Extra_Test_Result.Knee_Point.Table_of_value)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Table of value", LevelIncludeNumber.H3,
                                                                                QuareLia.Global.SWS.Settings.
                                                                                       ReportSettingsPackage.
                                                                                       ReportDocumentSettings.
                                                                                       ReportIncludeNumber,
                                                                                ContinuousHeadingNumber,
                                                                                ref RA_counter1, ref RA_counter2,
                                                                                ref RA_counter3, ref RA_counter4));
                                    // This helper also returns text, which is added as it is.
                                    Add_Data_To_Array(___ReportForm_Extra_Test_Result_Knee_Point_Table_of_value());
                                }
                            }

                            // Lissajous is a group. Its _checked flag is tested before the
                            // operation checks below.
                            if (ReportForm.Extra_Test_Result.Lissajous._checked)
                            {
                                // Lissajous output is written only when the operation type's name
                                // contains ShowLissajousString and neither of the first two
                                // signals is NoneSignal. Otherwise nothing is added for this
                                // operation.
                                if (SignalViewData.OperationList[vv].OperationType.ToString()
                                                .Contains
                                                (QuareLia.DataManager.Constants.ShowLissajousString)                            &&
                                    SignalViewData.OperationList[vv].Signals[0].
                                                 Operation_Signal !=
                                    QuareLia.DataManager.Constants.NoneSignal &&
                                    SignalViewData.OperationList[vv].Signals[1].
                                                 Operation_Signal !=
                                    QuareLia.DataManager.Constants.NoneSignal)
                                {
                                    // Written only when the type name and both signals pass the
                                    // checks above.
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Lissajous: ", LevelIncludeNumber.H2,
                                                                                QuareLia.Global.SWS.Settings.
                                                                                       ReportSettingsPackage.
                                                                                       ReportDocumentSettings.
                                                                                       ReportIncludeNumber,
                                                                                ContinuousHeadingNumber,
                                                                                ref RA_counter1, ref RA_counter2,
                                                                                ref RA_counter3, ref RA_counter4));

                                    // Main_Graph and Selected_Signals are plain bools.
                                    if (ReportForm.Extra_Test_Result.Lissajous.Main_Graph)
                                    {
                                        // If the operation has no graph title, the heading falls
                                        // back to "Main Graph". The image file name is fixed as
                                        // "SignalViewLissajousLissajous." with ImageType.
                                        Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                                    (string.IsNullOrEmpty(
                                                                                         SignalViewData.
                                                                                             OperationList[vv].
                                                                                             OperationGraph_Title)
                                                                                         ? "Main"
                                                                                         : SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   OperationGraph_Title)
                                                                                    + " Graph", LevelIncludeNumber.H3,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));
                                        // Example: ImageType png gives ImagePath followed by
                                        // SignalViewLissajousLissajous.png, whatever vv is.
                                        Add_Data_To_Array(
                                                          Utilities.ReportAddImage(ImagePath
                                                                                   + "SignalViewLissajousLissajous."
                                                                                   + ReportSettings.ReportForm.
                                                                                                    ReportDocumentSettings.
                                                                                                    ImageType,
                                                                                   ReportSettings.ReportForm.
                                                                                                  ReportDocumentSettings.
                                                                                                  SignalViewImageWidth,
                                                                                   true));
                                    }

                                    // Follows the same shape as the Show Calculated selected
                                    // signals block, but uses Lissajous image names.
                                    if (ReportForm.Extra_Test_Result.Lissajous.Selected_Signals)
                                    {
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Selected Signals", LevelIncludeNumber.H3,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));
                                        // An empty NameSignal on the first signal falls back to
                                        // "Signal 1".
                                        Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                                    (string.IsNullOrEmpty(
                                                                                         SignalViewData.
                                                                                             OperationList[vv].
                                                                                             Signals[0].
                                                                                             NameSignal)
                                                                                         ? "Signal 1"
                                                                                         : SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[0].
                                                                                                   NameSignal), LevelIncludeNumber.H5,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));
                                        // This uses the same analog-or-digital index rule as the
                                        // calculated images, with the "Lissajous." suffix. For
                                        // example, analog index 2 and type "png" give
                                        // "SignalView2Lissajous.png".
                                        Add_Data_To_Array(
                                                          Utilities.ReportAddImage(ImagePath + "SignalView"
                                                                                   + (SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[0].
                                                                                                   Operation_Signal_Analog
                                                                                      != -1
                                                                                          ? SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         0].
                                                                                                     Operation_Signal_Analog
                                                                                          : SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         0].
                                                                                                     Operation_Signal_Digital)
                                                                                   + "Lissajous."
                                                                                   + ReportSettings.ReportForm.
                                                                                                    ReportDocumentSettings.
                                                                                                    ImageType,
                                                                                   ReportSettings.ReportForm.
                                                                                                  ReportDocumentSettings.
                                                                                                  SignalViewImageWidth,
                                                                                   true));

                                        // The heading for the second signal, with the fallback
                                        // "Signal 2".
                                        Add_Data_To_Array(Utilities.ReportAddHeader(
                                                                                    (string.IsNullOrEmpty(
                                                                                         SignalViewData.
                                                                                             OperationList[vv].
                                                                                             Signals[1].
                                                                                             NameSignal)
                                                                                         ? "Signal 2"
                                                                                         : SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[1].
                                                                                                   NameSignal), LevelIncludeNumber.H5,
                                                                                    QuareLia.Global.SWS.Settings.
                                                                                           ReportSettingsPackage.
                                                                                           ReportDocumentSettings.
                                                                                           ReportIncludeNumber,
                                                                                    ContinuousHeadingNumber,
                                                                                    ref RA_counter1, ref RA_counter2,
                                                                                    ref RA_counter3, ref RA_counter4));

                                        // Example: analog -1 and digital 4 on the second signal
                                        // give SignalView4Lissajous followed by the image type.
                                        Add_Data_To_Array(
                                                          Utilities.ReportAddImage(ImagePath
                                                                                   + "SignalView"
                                                                                   + (SignalViewData.
                                                                                                   OperationList[
                                                                                                       vv].
                                                                                                   Signals[1].
                                                                                                   Operation_Signal_Analog
                                                                                      != -1
                                                                                          ? SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         1].
                                                                                                     Operation_Signal_Analog
                                                                                          : SignalViewData.
                                                                                                     OperationList[
                                                                                                         vv].
                                                                                                     Signals[
                                                                                                         1].
                                                                                                     Operation_Signal_Digital)
                                                                                   + "Lissajous."
                                                                                   + ReportSettings.ReportForm.
                                                                                                    ReportDocumentSettings.
                                                                                                    ImageType,
                                                                                   ReportSettings.ReportForm.
                                                                                                  ReportDocumentSettings.
                                                                                                  SignalViewImageWidth,
                                                                                   true));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns all content accumulated in HtmlData through Add_Data_To_Array.
            return HtmlData.ToString();
        }
    }
}
