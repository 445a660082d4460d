/*
 * Builds HTML report fragments for a test template and appends them to report objects. ___Sequence
 * picks a timing picture by test type and timing situation, lays the formatted timing values over
 * it as positioned text, and closes the wrapper div. ___Assessment builds result tables for
 * timing, contact resistance, minimum voltage and Megger tests, reusing the shared RA_inputData
 * list and heading counters. Both methods end by replacing ImagePathOfInstrument in their output
 * with a fixed marker string. Values come from TestTemplate.CBtest and are formatted through
 * Utilities.ToContentString with GlobalSetting and IsRelative.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;


namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        /// <summary>
        /// Appends the sequence picture and its time labels for timing tests to report.Sequence,
        /// then masks the instrument image path. extention is put between the picture base name and
        /// ".JPG". For example, "_A" with the Open situation gives ImagePathOfInstrument +
        /// "CB_O_A.JPG".
        /// </summary>
        private void ___Sequence(CBTestTypes testType, CBTimingReportElement report, string extention)
        {
            // Only TimeTest produces output. Any other test type leaves the method at the default
            // branch, before the final path replacement.
            switch (testType)
            {
                default:
                    // This return skips the Replace at the end, so report.Sequence stays untouched
                    // for non-timing tests.
                    return;
                case CBTestTypes.TimeTest:
                    // A situation that matches none of these cases appends nothing, but control
                    // still reaches the path replacement below.
                    switch (this.TestTemplate.CBtest.TimingTest.Situation)
                    {
                        //open
                        case CBTimingSituation.Open:
                            {
                                // Each block opens a relatively positioned div, adds the picture
                                // at width argument 310, then one text element per time value. The
                                // div is closed in the same expression, so every appended fragment
                                // is balanced.
                                report.Sequence +=
                                    "<div style=\"position: relative;\">" +
                                    Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_O" + extention + ".JPG", 310, true) +
                                    Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_PreTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 18, 125, 70, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +
                                    Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_OpenTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 115, 80, 70, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +
                                    Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 211, 125, 70, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +
                                    "</div>";
                                break;
                            }
                        //close
                        case CBTimingSituation.Close:
                            {
                                // Close mirrors Open with the pre, close and post times. The
                                // numeric layout arguments differ from the Open block because they
                                // go with a different picture.
                                report.Sequence +=
                                    "<div style=\"position: relative;\">" +
                                Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_C" + extention + ".JPG", 310, true) +

                                 Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_C_PreTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 14, 65, 70, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +
                                 Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_C_CloseTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 111, 124, 70, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +
                                 Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_C_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 209, 65, 70, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)
                                 + "</div>";
                                break;
                            }
                        //O-C
                        case CBTimingSituation.OC1:
                            {
                                // For O-C the div is opened here and closed in whichever branch
                                // below runs. Pre and open times are shared by both picture
                                // variants, so they are appended before the branch.
                                report.Sequence +=
                                    "<div style=\"position: relative;\">" +
                                    ((TestTemplate.CBtest.TimingTest.CB_OC_DeadTime < TestTemplate.CBtest.TimingTest.CB_OC_OpenTime) ? Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_OC" + extention + ".JPG", 310, true) : Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_OC_2" + extention + ".JPG", 310, true))
                                    + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_PreTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 10, 83, 56, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +

                                    Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_OpenTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 86, 48 + 1, 65, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver);
                                // This repeats the test used to choose the picture. The two must
                                // stay identical, or the labels laid out for one picture would be
                                // drawn over the other.
                                if (TestTemplate.CBtest.TimingTest.CB_OC_DeadTime < TestTemplate.CBtest.TimingTest.CB_OC_OpenTime)
                                {
                                    // Dead, close and post times for the CB_OC picture. The
                                    // closing div tag ends the wrapper opened above.
                                    report.Sequence +=
                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_DeadTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 86, 82 + 1, 56, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +

                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_CloseTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 149, 153 + 1, 65, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +

                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 232, 82 + 1, 60, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +
                                        "</div>";
                                }
                                else
                                {
                                    // Same three values for the CB_OC_2 picture, with different
                                    // layout arguments. This branch also closes the wrapper div.
                                    report.Sequence +=
                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_DeadTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 94, 82 + 1, 63, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +

                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_CloseTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 178, 150 + 1, 53, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +

                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 242, 82 + 1, 55, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +
                                        "</div>";
                                }

                                break;
                            }
                        //C-O
                        case CBTimingSituation.CO1:
                            {

                                // C-O works like O-C, but the picture is chosen by comparing dead
                                // time with close time. Pre and close times are written before the
                                // branch, and the branch closes the div.
                                report.Sequence +=
                                    "<div style=\"position: relative;\">" +
                                  ((TestTemplate.CBtest.TimingTest.CB_CO_DeadTime < TestTemplate.CBtest.TimingTest.CB_CO_CloseTime) ? Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_CO" + extention + ".JPG", 310, true) : Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_CO_2" + extention + ".JPG", 310, true))

                                + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_PreTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 10, 107, 56, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +
                                Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_CloseTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 85, 156, 70, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver);
                                // This must match the condition used for the picture above. For
                                // example, dead 15 and close 15 fails the test and uses the
                                // CB_CO_2 layout.
                                if (TestTemplate.CBtest.TimingTest.CB_CO_DeadTime < TestTemplate.CBtest.TimingTest.CB_CO_CloseTime)
                                {
                                    // Dead, open and post labels for the CB_CO picture.
                                    report.Sequence +=
                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_DeadTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 83, 84, 52, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +

                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_OpenTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 147, 46 + 1, 65, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +

                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 231, 107, 59, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)
                                        + "</div>";
                                }
                                else
                                {
                                    // Dead, open and post labels for the CB_CO_2 picture, with
                                    // their own layout arguments.
                                    report.Sequence +=
                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_DeadTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 93, 84, 74, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver) +
                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_OpenTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 187, 54 + 1, 53, 9, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +
                                        Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 248, 107, 52, 9, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)
                                        + "</div>";
                                }
                                break;
                            }
                        //O-C-O
                        case CBTimingSituation.Open_Close_Open:
                            {
                                // O-C-O writes seven values in one expression: pre, first open,
                                // first dead, close, second dead, second open and post. It uses a
                                // smaller size argument (7) than the single-operation cases (9).
                                report.Sequence +=
                                    "<div style=\"position: relative;\">"
                                 + Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_O_CO" + extention + ".JPG", 310, true) +

                                  Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 3, 104, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)
                                + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 57, 61, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver)
                                  + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 73, 104, 52, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)

                                  + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 147, 133, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver)
                                 + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 148, 81, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)

                                 + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 201, 61, 46, 7, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +
                                  Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 258, 104, 44, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)

                                        + "</div>";
                                break;
                            }
                        //O-C-O
                        case CBTimingSituation.Open_Close_Open_2:
                            {
                                // Open_Close_Open_2 reads the separate CB_O_CO_2 values and
                                // picture. Only some horizontal arguments differ from the block
                                // above (for example 83 instead of 73 for the first dead time), so
                                // the two layouts cannot be merged by just swapping the picture.
                                report.Sequence +=
                                    "<div style=\"position: relative;\">" + Utilities.ReportAddImage(ImagePathOfInstrument + @"CB_O_CO_2" + extention + ".JPG", 310, true) +

                                    Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 3, 104, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)
                                  + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 57, 61, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver)
                                   + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime1, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 83, 104, 52, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)

                                  + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 157, 133, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver)
                                + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 158, 81, 45, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)

                                 + Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 211, 61, 46, 7, true, true, 1, 0, 2, Color.Navy, Color.White, Color.Silver) +
                                  Utilities.ReportAddText(Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_PostTime, FormatTypes.CBTimingTimeUnit, GlobalSetting, IsRelative), true, 258, 104, 44, 7, true, true, 1, 0, 2, Color.Navy, Color.Transparent, Color.Silver)
                                        + "</div>";
                                break;
                            }
                    }
                    // Leaves the outer switch so the path replacement runs for every timing
                    // situation.
                    break;
            }
            // Runs over the whole accumulated report.Sequence, not only the fragment added here.
            // Every occurrence of ImagePathOfInstrument, including text added by earlier calls,
            // becomes "@@@@@@".
            report.Sequence = report.Sequence.Replace(ImagePathOfInstrument, "@@@@@@");
        }

        /// <summary>
        /// Appends result tables for the given test type to report.Assessment. RA_inputData is
        /// cleared before each table; its first row is the header row, and the later rows are data.
        /// Header numbering goes through the shared RA_counter fields by ref, so the order of calls
        /// affects the numbering.
        /// </summary>
        private void ___Assessment(CBTestTypes testType, Base_ReportElement report)
        {
            // There is no default case. Unlisted test types add nothing, but the path replacement
            // at the end still runs.
            switch (testType)
            {
                //Timing report
                case CBTestTypes.TimeTest:

                    // The coil current table is built only for AC or Both power supply. Other
                    // supply settings skip straight to the timing assessment.
                    if (TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.AC ||
TestTemplate.CBtest.TimingTest.PowerSupply == CBTimingPowerSupply.Both)
                    {
                        //title
                        report.Assessment += Utilities.ReportAddHeader(("Coil Current"), LevelIncludeNumber.H7,
                    false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        //result peak current
                        RA_inputData.Clear();
                        // The first cell is blank so the column headers line up above the
                        // row-label column.
                        RA_inputData.Add(new List<string> { "", "Peak Current", "Steady-State Current" });

                        // The number of rows follows the operations in the sequence: one for
                        // single operations, two for O-C and C-O, three for the O-C-O variants. A
                        // situation not listed here leaves the table with only its header row.
                        switch (TestTemplate.CBtest.TimingTest.Situation)
                        {
                            // Open and Close share one row built from the _01 values, under the
                            // same row label.
                            case CBTimingSituation.Open:
                            case CBTimingSituation.Close:
                                {
                                    // The trailing comma in the initializer is allowed by C# and
                                    // adds no extra cell, so each row has three cells like the
                                    // header.
                                    RA_inputData.Add(new List<string> {"Open",
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.PeckCurrent_01, FormatTypes.Current,GlobalSetting, IsRelative),
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.SteadyStateCurrent_01, FormatTypes.Current,GlobalSetting, IsRelative),

                                             });
                                    break;
                                }
                            // Two-operation sequences add the _01 row and then the _02 row.
                            case CBTimingSituation.OC1:
                            case CBTimingSituation.CO1:
                                {
                                    RA_inputData.Add(new List<string> {"Open",
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.PeckCurrent_01, FormatTypes.Current,GlobalSetting, IsRelative),
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.SteadyStateCurrent_01, FormatTypes.Current,GlobalSetting, IsRelative),
                                             });

                                    RA_inputData.Add(new List<string> {"Close",
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.PeckCurrent_02, FormatTypes.Current,GlobalSetting, IsRelative),
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.SteadyStateCurrent_02, FormatTypes.Current,GlobalSetting, IsRelative),
                                             });
                                    break;
                                }
                            // Both O-C-O variants read the same _01 to _03 fields. Only the row
                            // labels tell the two opens apart.
                            case CBTimingSituation.Open_Close_Open:
                            case CBTimingSituation.Open_Close_Open_2:
                                {
                                    RA_inputData.Add(new List<string> {"Open 1",
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.PeckCurrent_01, FormatTypes.Current,GlobalSetting, IsRelative),
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.SteadyStateCurrent_01, FormatTypes.Current,GlobalSetting, IsRelative),
                                             });

                                    RA_inputData.Add(new List<string> {"Close",
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.PeckCurrent_02, FormatTypes.Current,GlobalSetting, IsRelative),
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.SteadyStateCurrent_02, FormatTypes.Current,GlobalSetting, IsRelative),
                                             });

                                    RA_inputData.Add(new List<string> {"Open 2",
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.PeckCurrent_03, FormatTypes.Current,GlobalSetting, IsRelative),
                                        Utilities.ToContentString(TestTemplate.CBtest.TimingTest.SteadyStateCurrent_03, FormatTypes.Current,GlobalSetting, IsRelative),
                                             });

                                    break;
                                }
                        }
                        // Three width values go with the three columns of each row. The table is
                        // appended only inside the AC/Both branch.
                        report.Assessment += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 80, -130, -160 });
                    }




                    //result coliltimes
                    report.Assessment += AssessmentTimingTest();
                    report.Assessment = report.Assessment.Replace(Constants.Path_Rooming_ElvotecData_Resources_Images, "Constants.Path_Rooming_ElvotecData_Resources_Images");
                    break;

                //contact resistance
                case CBTestTypes.ContactResistance:

                    //title
                    report.Assessment += Utilities.ReportAddHeader("Contact Resistance Result", LevelIncludeNumber.H7,
                false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    //result
                    RA_inputData.Clear();
                    RA_inputData.Add(new List<string> { "Name", "Channel", "VDC", "IDC", "Rmeas", "Assessment" });

                    // Every row of the contact resistance data table becomes one report row, in
                    // table order. With zero rows, only the header row is written. Cells are
                    // looked up by the enum member names as column names, so the data table's
                    // columns must carry those exact names.
                    for (int k = 0; k < TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows.Count; k++)
                    {
                        // Each cell uses the value's ToString, so values appear as stored, without
                        // the unit formatting used for the timing and voltage values.
                        RA_inputData.Add(new List<string> {
                            TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[k][colCBContactResistance.colName.ToString()].ToString(),
                            TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[k][colCBContactResistance.colChannel.ToString()].ToString(),
                            TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[k][colCBContactResistance.colVDC.ToString()].ToString(),
                            TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[k][colCBContactResistance.colIDC.ToString()].ToString(),
                            TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[k][colCBContactResistance.colRmeas.ToString()].ToString(),
                            TestTemplate.CBtest.ContactResistance.dt_CB_ContactResistance.Rows[k][colCBContactResistance.colAssessment.ToString()].ToString(),
                            });
                    }
                    // Six width values match the six header columns. The font and width settings
                    // come from the report form's document settings.
                    report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 3, 3, 4,
                        RA_inputData, new int[] { 80, 80, 80, 80, 80, -60 });
                    break;

                // The minimum voltage table always has the voltage and coil current rows. Up to
                // three check rows follow, each added only when its flag is set.
                case CBTestTypes.MinVoltageCB:



                    // Header and table are appended in this order, so the heading counters advance
                    // before the table is added.
                    report.Assessment += Utilities.ReportAddHeader("Result", LevelIncludeNumber.H7,
                false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    // Clearing is needed because RA_inputData still holds the rows of any earlier
                    // table in this call or a previous one.
                    RA_inputData.Clear();
                    // These rows have two cells: a label and a value. There is no separate header
                    // row here, unlike the other tables.
                    RA_inputData.Add(new List<string> { "Min Voltage Act. ",  Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.VoltageAct, FormatTypes.Voltage,GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string> { "Coil Current ",  Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.CoilCurrent, FormatTypes.Current,GlobalSetting, IsRelative) });

                    // Each optional row shows the assessment value through its ToString, so it
                    // appears in the enum's or type's own text form.
                    if (TestTemplate.CBtest.MinimumVoltage.DCG_Check)
                        RA_inputData.Add(new List<string> { "Check DC Ground ", TestTemplate.CBtest.MinimumVoltage.DCG_Assessment.ToString() });

                    if (TestTemplate.CBtest.MinimumVoltage.Corresponding_Check)
                        RA_inputData.Add(new List<string> { "Check Corresponding Voltage", TestTemplate.CBtest.MinimumVoltage.Cross_Assessment.ToString() });

                    if (TestTemplate.CBtest.MinimumVoltage.SC_Check)
                        RA_inputData.Add(new List<string> { "Check Short Circute ", TestTemplate.CBtest.MinimumVoltage.SC_Assessment.ToString() });

                    // Two width values for the label and value columns.
                    report.Assessment += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 160, -130 });

                    break;

                case CBTestTypes.Megger:
                    // The Megger table is built entirely by AssessmentMeggerReport, which gets the
                    // report and the Megger settings.
                    AssessmentMeggerReport(report, TestTemplate.CBtest.Megger);
                    break;

            }
            // Runs for every test type. It masks ImagePathOfInstrument across the whole
            // report.Assessment, including text appended before this call.
            report.Assessment = report.Assessment.Replace(ImagePathOfInstrument, "@@@@@@");
        }
    }//End of Class



}//End of Namespace
