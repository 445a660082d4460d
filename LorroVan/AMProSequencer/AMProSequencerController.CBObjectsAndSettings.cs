/*
 * Builds report markup for the CB test of the current test template and for megger results, by
 * appending strings from Utilities helpers to the fields of report element objects. Each method
 * clears the shared RA_inputData row list, fills it and hands it to a table helper, so its rows
 * only last until the next section clears it again. Headings go through ReportAddHeader with the
 * four RA_counter fields passed by reference, so heading numbers run on across sections and
 * methods in the order they are called. Values are formatted by Utilities.ToContentString with
 * GlobalSetting and IsRelative. Once images are embedded, the instrument image folder in their
 * paths is replaced by a "@@@@@@" marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        #region Properties
        //-------------------------------------------------------- Test Template
        #endregion

        private void AssessmentMeggerReport(Base_ReportElement report, MeggerTest megger)
        {
            // Appends a heading titled by the megger test and then a table that holds every cell
            // of dt_Megger as text, in row and column order. The heading call advances the shared
            // RA_counter values, so this heading's number depends on how many headings the report
            // already has.
            report.Assessment +=  Utilities.ReportAddHeader(megger.Title.ToString(), QuareLia.LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // Cleared because RA_inputData is shared by every table built in this class; rows left
            // over from an earlier section would otherwise appear in this table.
            RA_inputData.Clear();
            // columnIndex receives every column position from 0 to Count-1. For a three-column
            // table it holds 0, 1 and 2, so every column is passed on to the table helper.
            List<int> columnIndex = new List<int>(); 
            for (int index = 0; index < megger.dt_Megger.Columns.Count; index++)
            {
                columnIndex.Add(index);
            }
            // Each DataTable row becomes one list of strings. A DBNull cell turns into an empty
            // string through ToString. With zero rows, RA_inputData stays empty and the helper
            // receives no rows.
            for (int rowIndex  = 0; rowIndex < megger.dt_Megger.Rows.Count; rowIndex++)
            {
                List<string> tableRow = new List<string>();
                for (int colIndex = 0; colIndex < megger.dt_Megger.Columns.Count; colIndex++)
                {
                    tableRow.Add(megger.dt_Megger.Rows[rowIndex][colIndex].ToString());
                }

                RA_inputData.Add(tableRow);
            }
            // Only row data is copied, not the DataTable's column names. The helper gets those
            // rows, the literal arguments 3, 3 and 4, and the document's header font, body font
            // and fit-width settings.
            report.Assessment += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, 3, 3, 4, RA_inputData, columnIndex.ToArray());
        }

        /// <summary>
        /// Builds a new TestObjectReportElement from TestTemplate.CBtest.TestObject with five
        /// headed sections in a fixed order: tested by, device, open/close voltage setting,
        /// operation time and resistance. Each section clears RA_inputData, fills it and appends
        /// one table to report.Value, so the result is one concatenated markup string. When the
        /// method returns, RA_inputData still holds the resistance rows.
        /// </summary>
        private QuareLia.DataManager.TestObjectReportElement AddToReportCBTest_TestObjects()
        {
            QuareLia.DataManager.TestObjectReportElement report = new QuareLia.DataManager.TestObjectReportElement();


            //Date,Tested By,Approved By
            report.Value += Utilities.ReportAddHeader("Tested By: ", QuareLia.LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // The same list instance is reused for every section below, so each section starts by
            // clearing it.
            RA_inputData.Clear();
            // Two rows: the labels first, then the values in the same order.
            RA_inputData.Add(new List<string>() { "Date", "Tested By", "Approved By" });
            // ToShortDateString prints only the date part of TestDateTime, in the short format of
            // the current culture.
            RA_inputData.Add(new List<string>() { TestTemplate.CBtest.TestObject.TestDateTime.ToShortDateString(), TestTemplate.CBtest.TestObject.TestedBy, TestTemplate.CBtest.TestObject.ApprovedBy});

            report.Value += Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, ReportForm.ReportDocumentSettings.FitWidth, RA_inputData, new int[] { -150, 80, 80 });


            //               Serial Number,Type,Station,Feeder/Bay,Phase,Manufacturer
            report.Value += Utilities.ReportAddHeader("Device", QuareLia.LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // One label/value row per device property, rendered by the column-header table helper
            // with the widths 100 and -80.
            RA_inputData.Add(new List<string>() { "Serial Number", TestTemplate.CBtest.TestObject.SerialNumber});
            RA_inputData.Add(new List<string>() { "Type",TestTemplate.CBtest.TestObject.Type});
            RA_inputData.Add(new List<string>() { "Station",TestTemplate.CBtest.TestObject.Station});
            RA_inputData.Add(new List<string>() { "Feeder/Bay",TestTemplate.CBtest.TestObject.Feeder_Bay});
            RA_inputData.Add(new List<string>() { "Phase", TestTemplate.CBtest.TestObject.Phase});
            RA_inputData.Add(new List<string>() { "Manufacturer", TestTemplate.CBtest.TestObject.Manufacturer });
            report.Value += Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100,-80 });

            //              Voltage,AC/DC
            report.Value += Utilities.ReportAddHeader("Open Close Voltage Setting", QuareLia.LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // The supply voltage goes through the same voltage format that the minimum voltage
            // ramp values use.
            RA_inputData.Add(new List<string>() { "Supply Voltage", Utilities.ToContentString(TestTemplate.CBtest.TestObject.VoltageValue, FormatTypes.VoltageMaxMVoltageWithFormatedInput, GlobalSetting, IsRelative) });
            // The marker characters show which supply type is selected. With IsDC false, the AC
            // row reads "◼AC" followed by the formatted frequency, and the DC row reads "◻DC".
            // With IsDC true, the AC row reads "◻AC" with an empty value, and the DC row reads
            // "◼DC". The frequency is only formatted when the supply is AC.
            RA_inputData.Add(new List<string>() { (TestTemplate.CBtest.TestObject.IsDC?"◻":"◼") +"AC",TestTemplate.CBtest.TestObject.IsDC?"":  Utilities.ToContentString(TestTemplate.CBtest.TestObject.Freq,FormatTypes.Frequency,GlobalSetting,IsRelative) });
            RA_inputData.Add(new List<string>() { (TestTemplate.CBtest.TestObject.IsDC ? "◼" : "◻" ) +"DC","" });
            // The first argument here is false; the minimum voltage layout table passes true to
            // the same helper.
            report.Value += Utilities.ReportAddTable_NoBorder(false, RA_inputData, new int[] { 100,-80 });

            //       T_open,T_Open_Sync,T_Close,T_Close_Sync,T_OC,T_CO
            report.Value += Utilities.ReportAddHeader("Operation Time", QuareLia.LevelIncludeNumber.H4, false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // A header row whose first cell is empty, so the label column of the following rows
            // sits under a blank header cell.
            RA_inputData.Add(new List<string>() { "" ," t min", "t max" });
            // Each row pairs a minimum limit with a maximum limit. Both use the same time format
            // so the two columns read alike.
            RA_inputData.Add(new List<string>() { "Opening Time",Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_O_Tmin, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) ,
                Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_O_Tmax, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
            RA_inputData.Add(new List<string>() { "Opening sync",Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_O_Sync_Tmin, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) ,
                Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_O_Sync_Tmax, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
            RA_inputData.Add(new List<string>() { "Closing Time",Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_C_Tmin, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) ,
                Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_C_Tmax, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
            RA_inputData.Add(new List<string>() { "Closing sync",Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_C_Sync_Tmin, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) ,
                Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_C_Sync_Tmax, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
            RA_inputData.Add(new List<string>() { "Open-Close time",Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_O_C_Tmin, FormatTypes.Time_miliSeconds_microSecond_nanoSecond, GlobalSetting, IsRelative) ,
                Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_O_C_Tmax, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
            RA_inputData.Add(new List<string>() { "Close-Open time",Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_C_O_Tmin, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) ,
                Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_C_O_Tmax, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
            // This helper is given both the row labels and the t min / t max header row as they
            // were built above.
            report.Value += Utilities.ReportAddTable_RowHeaderColumnHeader1( RA_inputData, new int[] { 100, -80,-80 });

            //R
            report.Value += Utilities.ReportAddHeader("Resistance",QuareLia.LevelIncludeNumber.H4,false, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Same layout as the operation time table: a blank corner cell followed by the min and
            // max headers.
            RA_inputData.Add(new List<string>() { "", " R min", "R max" });
            RA_inputData.Add(new List<string>() { "Contact resistance",Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_Resis_Rmin, FormatTypes.ResistanceMilliOhm,GlobalSetting,IsRelative) ,
                Utilities.ToContentString(TestTemplate.CBtest.TestObject.CB_Resis_Rmax, FormatTypes.ResistanceMilliOhm,GlobalSetting,IsRelative) });
            // The first column is 130 wide here, not the 100 used in the operation time table.
            report.Value += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 130,-80,-80 });
            // Returns the new element; nothing in this method attaches it to any report.
            return report;
        }
        /// <summary>
        /// Fills the signal view, knee point and Lissajous parts of an excitation report element.
        /// The extention value is inserted into the Lissajous image file name. SignalView is
        /// assigned, which replaces any earlier content, while TableOfPoint and Lissajous are
        /// appended to.
        /// </summary>
        private void ___SignalView(QuareLia.DataManager.ExitationReportElement report, string extention)
        {
            // A section header followed by the time-signal markup built for the instrument image
            // folder, the same extention and true.
            report.SignalView = "<ReportHeader>1Signal View:</ReportHeader>" + ___ReportForm_Test_Results_Time_Signal(ImagePathOfInstrument, extention,true);
            Master.SignalResult outputVoltage = new Master.SignalResult();
            Master.SignalResult outputCurrent1 = new Master.SignalResult();

            // Runs before CreateLissajousGraph, which takes SignalViewData.Tmin and
            // SignalViewData.Tmax as its range; keep this order if either call is moved.
            CalculateTimeArrayAndStartTimeForCurrentState(true);
            // outputVoltage and outputCurrent1 are passed by reference, but this method does not
            // read them afterwards.
            CreateLissajousGraph(SignalViewData.Tmin, SignalViewData.Tmax, ref outputVoltage, ref outputCurrent1);

            // Each header string carries a digit inside the tag: 1 for section headers and 2 for
            // the headers beneath them, as used throughout this method.
            report.TableOfPoint += "<ReportHeader>1Knee Point:</ReportHeader>";
            report.TableOfPoint += "<ReportHeader>2Final Knee point</ReportHeader>";
            report.TableOfPoint += ___ReportForm_Extra_Test_Result_Knee_Point_Final_Knee_point();


            // The value table comes after the final knee point table, under the same knee point
            // section.
            report.TableOfPoint += "<ReportHeader>2Table of value</ReportHeader>";
            report.TableOfPoint += ___ReportForm_Extra_Test_Result_Knee_Point_Table_of_value();
            report.Lissajous += "<ReportHeader>1Lissajous:</ReportHeader>";


            report.Lissajous += "<ReportHeader>2Main</ReportHeader>";
            // For example, extention "_1" with ImageType "png" gives the path
            // ImagePathOfInstrument + "SignalViewLissajous_1.png". The width comes from
            // SignalViewImageWidth.
            report.Lissajous += Utilities.ReportAddImage(ImagePathOfInstrument + "SignalViewLissajous" + extention + "." + ReportSettings.ReportForm.ReportDocumentSettings.ImageType,
                ReportSettings.ReportForm.ReportDocumentSettings.SignalViewImageWidth, true);

            // Done last, after all image markup is in place, so every occurrence of the instrument
            // image folder in SignalView and Lissajous becomes "@@@@@@". TableOfPoint is not
            // changed by these replacements.
            report.SignalView = report.SignalView.Replace(ImagePathOfInstrument, "@@@@@@");
            report.Lissajous = report.Lissajous.Replace(ImagePathOfInstrument, "@@@@@@");
        }

        /// <summary>
        /// Sets report.Test_Setting from the settings in TestTemplate.CBtest for the given test
        /// type. A test type that matches no case leaves Test_Setting as it was and RA_inputData
        /// empty.
        /// </summary>
        private void ___Test_Setting(QuareLia.CBTestTypes testType, QuareLia.DataManager.Base_ReportElement report)
        {
            RA_inputData.Clear();
            switch (testType)
            {
                case QuareLia.CBTestTypes.TimeTest:
                    // The first three rows appear for every timing situation. The inner switch
                    // then adds the pre, post and intermediate times for the chosen situation.
                    RA_inputData.Add(new List<string>() { "Test Type ", TestTemplate.CBtest.TimingTest.Situation.GetDescription() });
                    RA_inputData.Add(new List<string>() { "Power Supply ", TestTemplate.CBtest.TimingTest.PowerSupply.GetDescription() });
                    RA_inputData.Add(new List<string>() { "State Time ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.StateTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                    // A situation not listed here adds no rows, so the table holds only the three
                    // common rows.
                    switch (TestTemplate.CBtest.TimingTest.Situation)
                    {
                        // Labels are padded with spaces to eleven characters, for example "Pre
                        // Time   " and "Open Time 1", so the row labels match in width.
                        case QuareLia.CBTimingSituation.Open:
                            RA_inputData.Add(new List<string>() { "Pre Time   ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_PreTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Open Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_OpenTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Post Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_PostTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            break;
                        case QuareLia.CBTimingSituation.Close:
                            RA_inputData.Add(new List<string>() { "Pre Time   ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_C_PreTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Close Time ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_C_CloseTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Post Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_C_PostTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            break;
                        // Rows follow the order of the operation: open, then dead time, then
                        // close. For Close_Open below, the close and open rows swap places.
                        case QuareLia.CBTimingSituation.Open_Close:
                            RA_inputData.Add(new List<string>() { "Pre Time   ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_PreTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Open Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_OpenTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Dead Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_DeadTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Close Time ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_CloseTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Post Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_OC_PostTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            break;
                        case QuareLia.CBTimingSituation.Close_Open:
                            RA_inputData.Add(new List<string>() { "Pre Time   ", Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_PreTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Close Time ", Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_CloseTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Dead Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_DeadTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Open Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_OpenTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Post Time  ", Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_CO_PostTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            break;
                        // The close time sits between two numbered open times and two numbered
                        // dead times: Open 1, Dead 1, Close, Dead 2, Open 2.
                        case QuareLia.CBTimingSituation.Open_Close_Open:
                            RA_inputData.Add(new List<string>() { "Pre Time   ", Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_PreTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Open Time 1",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime1, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Dead Time 1",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime1, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Close Time ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_CloseTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Dead Time 2",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_DeadTime2, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Open Time 2",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_OpenTime2, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Post Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_PostTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            break;


                        // Same seven rows as Open_Close_Open, but read from the CB_O_CO_2
                        // settings.
                        case QuareLia.CBTimingSituation.Open_Close_Open_2:
                            RA_inputData.Add(new List<string>() { "Pre Time   ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_PreTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative)});
                            RA_inputData.Add(new List<string>() { "Open Time 1",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime1, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Dead Time 1",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime1, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Close Time ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_CloseTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Dead Time 2",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_DeadTime2, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Open Time 2",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_OpenTime2, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            RA_inputData.Add(new List<string>() { "Post Time  ",Utilities.ToContentString(TestTemplate.CBtest.TimingTest.CB_O_CO_2_PostTime, FormatTypes.ReturnInputSrting,GlobalSetting,IsRelative) });
                            break;
                    }

                    // Assigned rather than appended, so any earlier Test_Setting is replaced. A
                    // line break follows the table.
                    report.Test_Setting = Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -130 }) + "</br>";
                    break;

                case QuareLia.CBTestTypes.ContactResistance:
                    // Itest uses the milliampere current format, and State Time uses the time
                    // format. Unlike the timing and minimum voltage cases, no line break follows
                    // this table.
                    RA_inputData.Add(new List<string>() { "ITest ", Utilities.ToContentString(TestTemplate.CBtest.ContactResistance.Itest, FormatTypes.CurrentMaxMilliAmpereWithFormatedInput, GlobalSetting, IsRelative) });
                    RA_inputData.Add(new List<string>() { "State Time", Utilities.ToContentString(TestTemplate.CBtest.ContactResistance.StateTime, FormatTypes.Time_miliSeconds_microSecond_nanoSecond, GlobalSetting, IsRelative) });
                    report.Test_Setting = Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });
                    break;
                case QuareLia.CBTestTypes.MinVoltageCB:
                    //Status
                    RA_inputData.Add(new List<string>() { "Status ", TestTemplate.CBtest.MinimumVoltage.Status.GetDescription() });
                    // The status table and a line break are assigned first; the layout table below
                    // is appended after them.
                    report.Test_Setting = Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 }) + "</br>";
                    //TestValue_ramp
                    RA_inputData.Clear();
                    // Ramp parameters in order: start value, step time, step value, reset value,
                    // reset time, end value, steps and maximum duration.
                    RA_inputData.Add(new List<string>() { "From ",Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.StartValue, FormatTypes.VoltageMaxMVoltageWithFormatedInput,GlobalSetting,IsRelative) });
                    RA_inputData.Add(new List<string>() { "∆ Time ",Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.DeltaT, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
                    RA_inputData.Add(new List<string>() { "∆ Value ",Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.DeltaValue, FormatTypes.VoltageMaxMVoltageWithFormatedInput,GlobalSetting,IsRelative) });
                    RA_inputData.Add(new List<string>() { "Reset Value ",Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.ResetValue, FormatTypes.VoltageMaxMVoltageWithFormatedInput,GlobalSetting,IsRelative) });
                    RA_inputData.Add(new List<string>() { "Reset Time ", Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.ResetTime, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative) });
                    RA_inputData.Add(new List<string>() { "To " ,Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.EndValue, FormatTypes.VoltageMaxMVoltageWithFormatedInput,GlobalSetting,IsRelative) });
                    RA_inputData.Add(new List<string>() { "Steps ", Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.Steps, FormatTypes.VoltageMaxMVoltageWithFormatedInput,GlobalSetting,IsRelative) });
                    RA_inputData.Add(new List<string>() { "Max duration ",
                            Utilities.ToContentString(TestTemplate.CBtest.MinimumVoltage.MaxDurationTime, FormatTypes.Time_miliSeconds_microSecond_nanoSecond,GlobalSetting,IsRelative)});

                    // Kept as a string instead of being appended to the report, so it can be
                    // placed in a cell of the layout table below.
                    string rampTable = Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 100, -80 });

                    RA_inputData.Clear();
                    // One row with two cells: the diagram on the left, and on the right the ramp
                    // table already rendered to markup in rampTable, so a table is nested inside a
                    // cell. The widths 350 and 200 below must still hold a 412-wide image.
                    RA_inputData.Add(new List<string>() { Utilities.ReportAddImage(ImagePathOfInstrument + "MinimumVoltage.PNG", 412,true), rampTable});
                    // Appended after the status table and its break, so Test_Setting ends up as
                    // the status table followed by the diagram-and-ramp row.
                    report.Test_Setting += Utilities.ReportAddTable_NoBorder(true, RA_inputData, new int[] { 350, 200 });

                    // Done after the image is embedded, so its folder path becomes "@@@@@@", as
                    // with the images in ___SignalView.
                    report.Test_Setting = report.Test_Setting.Replace(ImagePathOfInstrument, "@@@@@@");
                    break;
            }
        }
    }
}
