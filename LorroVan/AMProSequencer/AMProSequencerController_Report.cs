/*
 * Builds the report sections for one sequencer test frame: trip-time, detail and measurement
 * tables, vector and impedance views, and the signal view. It also builds calculated-signal tables
 * and knee-point tables, and fills an Excel report workbook. Most methods append output through
 * Add_Data_To_Array, usually as a header from Utilities.ReportAddHeader followed by a table or
 * image. Tables are assembled in the shared RA_inputData list, which each method clears before
 * adding its header row, so one table must be finished before the next is started. Heading numbers
 * come from four counters passed by ref to every header call, so headers are numbered in the order
 * the calls run. The two knee-point methods return their table text instead of appending it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using QuareLia;
using QuareLia.ComponentModel;
using static QuareLia.Global.SWS;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using ZedGraph;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {
        #region Preivate Method
        /// <summary>
        /// Appends the sections for the frame at CurrentFrameIndex in a fixed order: trip time,
        /// detail view, vector views, impedance view, measurement, then signal view. Each section
        /// is gated by its own ReportForm flag, so any subset can appear.
        /// </summary>
        public void ___ReportForm_Test_Results_Current_States_Detail_view_Vector_view_Impedance_view_Measurement_SignalView()
        {
            // Trip time needs two flags: the report-wide option and the frame's own option. If
            // either is off, the section is skipped.
            if (ReportForm.Test_Results.All_State.Trip_Time && TestNear.FrameList[CurrentFrameIndex].Test_Results.All_State.Trip_Time)
            {
                ___ReportForm_Test_Results_All_State_Trip_Time(CurrentFrameIndex);
            }

            if (ReportForm.Test_Results.Current_State.Detail_View)
            {
                // The H4 header advances the shared heading counters before the table is added, so
                // its number comes before any H5 headers written by later sections.
                Add_Data_To_Array(Utilities.ReportAddHeader("Detail view: " + TestNear.FrameList[CurrentFrameIndex].Header, LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                var _tbl = TestNear.FrameList[CurrentFrameIndex].FragMain.DvDetail;
                // RA_inputData is shared by every table builder. Without this clear, rows from the
                // previous table would be written again here.
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Signal", "Amplitude", "Phase", "Frequency" });
                // Counts the rows whose signal name contains an upper-case "V" (string.Contains is
                // case-sensitive). For signals V1, V2 and I1 the count is 2. The count is passed
                // to the table builder with the rows.
                var _Vcount = 0;
                for (int i = 0; i < _tbl.Count; i++)
                {

                    _Vcount += _tbl[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                    RA_inputData.Add(new List<string> { _tbl[i][FragDTBLColumn.colSignal.ToString()].ToString(),
                        _tbl[i][FragDTBLColumn.colMagnitude.ToString()].ToString(), _tbl[i][FragDTBLColumn.colPhase.ToString()].ToString(),
                        _tbl[i][FragDTBLColumn.colFrequency.ToString()].ToString() });
                }

                // The column widths line up with the four header cells: the Signal column is 120,
                // and Amplitude, Phase and Frequency are each -95.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, _Vcount, new int[] { 120, -95, -95, -95 }));
            }

            if (ReportForm.Test_Results.Current_State.Vector_View._checked)
            {
                Add_Data_To_Array(Utilities.ReportAddHeader("Vector View: " + TestNear.FrameList[CurrentFrameIndex].Header, LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // The five vector flags are independent, so any combination is written. Each
                // enabled type gets its own H5 section, in the fixed order Primary to Quinary.
                if (ReportForm.Test_Results.Current_State.Vector_View.First)
                {
                    Vector_View(VectorViewTypes.Primary, CurrentFrameIndex, LevelIncludeNumber.H5, false);
                }

                if (ReportForm.Test_Results.Current_State.Vector_View.Second)
                {
                    Vector_View(VectorViewTypes.Secondary, CurrentFrameIndex, LevelIncludeNumber.H5, false);
                }

                if (ReportForm.Test_Results.Current_State.Vector_View.Third)
                {
                    Vector_View(VectorViewTypes.Tertiary, CurrentFrameIndex, LevelIncludeNumber.H5, false);
                }

                if (ReportForm.Test_Results.Current_State.Vector_View.Fourth)
                {
                    Vector_View(VectorViewTypes.Quaternary, CurrentFrameIndex, LevelIncludeNumber.H5, false);
                }

                if (ReportForm.Test_Results.Current_State.Vector_View.Fifth)
                {
                    Vector_View(VectorViewTypes.Quinary, CurrentFrameIndex, LevelIncludeNumber.H5, false);
                }
            }

            if (ReportForm.Test_Results.Current_State.Impedance_View)
            {
                Add_Data_To_Array(Utilities.ReportAddSpace());
                Add_Data_To_Array(Utilities.ReportAddHeader("Impedance View: " + TestNear.FrameList[CurrentFrameIndex].Header, LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // Only Normal frames get the Z-tracking table and a second heading. Frames of
                // other types go straight from the H4 header to the image.
                if (CurrentFrameType == FrameType.Normal)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Ztracking Table: " + TestNear.FrameList[CurrentFrameIndex].Header, LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    // Rows are read through DefaultView, so the table follows that view's current
                    // sort and row filter, not the raw row order.
                    var _tbl = TestNear.FrameList[CurrentFrameIndex].Dtbl_Tracking.DefaultView;
                    RA_inputData.Clear();
                    RA_inputData.Add(new List<string> { "Row", "R", "X", "Time", "Current" });
                    for (int i = 0; i < _tbl.Count; i++)
                    {

                        // The Row column is 1-based (i + 1). R comes from Ar, X from Aindex, Time
                        // from the TrippingTime column of TrackingTableColumns, and Current from
                        // Ti.
                        RA_inputData.Add(new List<string> {( i + 1).ToString(),
                        _tbl[i][Z_TrackingTableColumns.Ar.ToString()].ToString(), _tbl[i][Z_TrackingTableColumns.Aindex.ToString()].ToString(),
                        _tbl[i][TrackingTableColumns.TrippingTime.ToString()].ToString(), _tbl[i][Z_TrackingTableColumns.Ti.ToString()].ToString()});
                    }

                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, 0, new int[] { 50, -80, -80, -80, -80 }));
                    // Gives the image that follows its own H5 heading under the table. In this
                    // branch "Impedance View" appears twice, once at H4 and once at H5.
                    Add_Data_To_Array(Utilities.ReportAddHeader("Impedance View: " + TestNear.FrameList[CurrentFrameIndex].Header, LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                }

                // The image is referenced by a file name built from the frame index. For frame 3
                // with ImageType "png", the path ends in "ImpedanceView (3).png".
                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "ImpedanceView (" + CurrentFrameIndex + ")." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
            }

            if (ReportForm.Test_Results.Current_State.Measurement)
            {
                Add_Data_To_Array(Utilities.ReportAddHeader("Measurement", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                ___ReportForm_Test_Results_Measurement();
            }
            if (ReportForm.Test_Results.Current_State.Signal_View)
            {
                Add_Data_To_Array(Utilities.ReportAddHeader("Signal View", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // The signal view is labelled by frame index, for example "Frame(3)".
                ___ReportForm_Signal_View("Frame(" + CurrentFrameIndex + ")");
            }

        }
        /// <summary>
        /// Builds two parallel rows, captions and trip times, and both contain only active
        /// contacts, so each value sits under its contact's caption. The loop runs over
        /// BinaryInputCount + 2 entries, so ContactDataList and TripTimeValue must each hold at
        /// least that many items.
        /// </summary>
        private void ___ReportForm_Test_Results_All_State_Trip_Time(int frameIndex)
        {
            List<string> _trip_tim = new List<string>();
            for (int i = 0; i < QuareLia.DataManager.Constants.BinaryInputCount + 2; i++)
            {
                if (HardwareData.BinaryInputConfig.ContactDataList[i].Active)
                {
                    // Inactive contacts are left out. An active contact with no trip time gets an
                    // empty value, so values line up with the captions of active contacts.
                    if (!string.IsNullOrEmpty(TestNear.FrameList[frameIndex].TripTimeValue[i]))
                    {
                        // The first character of the stored trip-time text is dropped before it
                        // goes into the table.
                        _trip_tim.Add(TestNear.FrameList[frameIndex].TripTimeValue[i].Substring(1));
                    }
                    else
                    {
                        _trip_tim.Add("");
                    }
                }
            }

            // If no active contact has a trip time, nothing is written: no header and no table.
            if (_trip_tim.Any(t => !string.IsNullOrEmpty(t)))
            {
                List<string> _caption = new List<string>();
                for (int i = 0; i < QuareLia.DataManager.Constants.BinaryInputCount + 2; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].Active)
                    {
                        // Each caption is "C" plus the 1-based contact position, a line break,
                        // then the contact label. Contact index 0 labelled Trip gives "C1\nTrip".
                        _caption.Add("C" + (i + 1) + "\n" + HardwareData.BinaryInputConfig.ContactDataList[i].Label);
                    }
                }
                // Every caption column gets the same width of 120, and the array length matches
                // the number of active contacts.
                int[] _width = new int[_caption.Count];
                for (int i = 0; i < _caption.Count; i++)
                {
                    _width[i] = 120;
                }

                Add_Data_To_Array(Utilities.ReportAddHeader("Trip Time: " + TestNear.FrameList[frameIndex].Header, LevelIncludeNumber.H4, Settings.ReportSettingsPackage.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                RA_inputData.Clear();
                RA_inputData.Add(_caption);
                RA_inputData.Add(_trip_tim);
                Add_Data_To_Array(Utilities.ReportAddHeader("Trip time value of " + TestNear.FrameList[frameIndex].Header, LevelIncludeNumber.H6, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // The literals 12 and 11 sit where other calls pass the header and body font
                // settings. The third argument is false here but true in the calculated-signal
                // tables.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, _width));
            }

        }
        /// <summary>
        /// Writes the vector table for the current frame using only the columns whose flags are
        /// set. The header, every data row and the width list are built in the same flag order
        /// (signal, magnitude, phase, real, imaginary), so cells stay under their headers. If no
        /// flag is set, no table is written, but the caller's "Measurement" heading is already in
        /// place.
        /// </summary>
        private void ___ReportForm_Test_Results_Measurement()
        {
            var _tbl = TestNear.FrameList[CurrentFrameIndex].FragMain.DvVector;
            int _count = 0;
            List<string> _title = new List<string>();
            if (_signal)
            { _title.Add("Signal"); }
            if (_magnitude)
            { _title.Add("Amplitude"); }
            if (_phase)
            { _title.Add("Phase"); }
            if (_real)
            { _title.Add("Real"); }
            if (_imaginary)
            { _title.Add("Imaginary"); }

            if (_title.Count > 0)
            {

                Add_Data_To_Array(Utilities.ReportAddHeader("Source", LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                RA_inputData.Clear();
                RA_inputData.Add(_title);
                // Same count as in the detail view: rows whose signal name contains "V" are
                // counted for the table builder.
                _count = 0;

                for (int i = 0; i < _tbl.Count; i++)
                {

                    _count += _tbl[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                    // A new list is needed for each row because the previous row's list object is
                    // already stored in RA_inputData. Reusing it would change rows that were
                    // already added.
                    _title = new List<string>();
                    if (_signal)
                    { _title.Add(_tbl[i][FragDTBLColumn.colSignal.ToString()].ToString()); }
                    if (_magnitude)
                    { _title.Add(_tbl[i][FragDTBLColumn.colMagnitude.ToString()].ToString()); }
                    if (_phase)
                    { _title.Add(_tbl[i][FragDTBLColumn.colPhase.ToString()].ToString()); }
                    if (_real)
                    { _title.Add(_tbl[i][FragDTBLColumn.colReal.ToString()].ToString()); }
                    if (_imaginary)
                    { _title.Add(_tbl[i][FragDTBLColumn.colImaginary.ToString()].ToString()); }
                    RA_inputData.Add(_title);
                }
                // Widths follow the same flag order as the cells: 120 for Signal and -95 for each
                // numeric column, matching the detail view.
                var _width = new List<int>();
                if (_signal)
                { _width.Add(120); }
                if (_magnitude)
                { _width.Add(-95); }
                if (_phase)
                { _width.Add(-95); }
                if (_real)
                { _width.Add(-95); }
                if (_imaginary)
                { _width.Add(-95); }

                Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, _count, _width.ToArray()));
            }
        }
        /// <summary>
        /// Writes a one-row table that describes the operation at the given index. It reads
        /// Signals[0] and Signals[1], so that operation must have at least two signals. Both
        /// coefficients are formatted with FormatTypes.Time, and the operation is shown by its
        /// description text.
        /// </summary>
        private void ___ReportForm_Extra_Test_Result_Show_Calculated_Signals(int index)
        {
            Add_Data_To_Array(Utilities.ReportAddHeader(SignalViewData.OperationList[index].OperationGraph_Title + " Signals", LevelIncludeNumber.H4, Settings.ReportSettingsPackage.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Signal 1", "Coef.Signal 1", "Unit Signal 1", "Signal 2", "Coef.Signal 2", "Unit Signal 2", "Operation" });

            RA_inputData.Add(new List<string>
                        {SignalViewData.OperationList[index].Signals[0].NameSignal,
                        Utilities.ToContentString(SignalViewData.OperationList[index].Signals[0].Coef,FormatTypes.Time,GlobalSetting,IsRelative),
                        SignalViewData.OperationList[index].Signals[0].UnitCoef,
                        SignalViewData.OperationList[index].Signals[1].NameSignal,
                        Utilities.ToContentString(SignalViewData.OperationList[index].Signals[1].Coef,FormatTypes.Time,GlobalSetting,IsRelative),
                        SignalViewData.OperationList[index].Signals[1].UnitCoef,
                        SignalViewData.OperationList[index].OperationType.GetDescription()});
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { 120, -120, 120, 120, -120, 120, 250 }));

        }
        /// <summary>
        /// Lists the calculated values: first one row per DtblCalculated row, then, if AutoAddTime
        /// is non-zero, one row per auto-added row. Each row's Data cell is read as a
        /// SaveAndLoadCalculated object, and each value is formatted with ToString(false, false,
        /// true).
        /// </summary>
        private void ___ReportForm_Extra_Test_Result_Show_Calculated_Value_Table(int index)
        {
            Add_Data_To_Array(Utilities.ReportAddHeader(SignalViewData.OperationList[index].OperationGraph_Title + " Value Table", LevelIncludeNumber.H4, Settings.ReportSettingsPackage.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "#", "Time", "Value", "Slope", "Sig1", "Sig2" });
            SaveAndLoadCalculated _value = null;
            for (int i = 0; i < SignalViewData.DtblCalculated.Rows.Count; i++)
            {
                _value = SignalViewData.DtblCalculated.Rows[i][SignalViewCalculatedColumns.Data.ToString()] as SaveAndLoadCalculated;

                RA_inputData.Add(new List<string>
                { i.ToString(),
                _value.Time.ToString(false,false,true),
                _value.ValueFinal.ToString(false,false,true),
                _value.ValueSlope.ToString(false,false,true),
                _value.ValueSig1.ToString(false,false,true),
                _value.ValueSig2.ToString(false,false,true)});
            }
            // The second block restarts its # column at 0, so with 3 calculated rows and 2
            // auto-added rows the column reads 0, 1, 2, 0, 1.
            if (SignalViewData.AutoAddTime != 0)
            {
                for (int i = 0; i < SignalViewData.DataOfAutoAddTime_ForReport.Rows.Count; i++)
                {
                    _value = SignalViewData.DataOfAutoAddTime_ForReport.Rows[i][SignalViewCalculatedColumns.Data.ToString()] as SaveAndLoadCalculated;

                    RA_inputData.Add(new List<string>
                { i.ToString(),
                _value.Time.ToString(false,false,true),
                _value.ValueFinal.ToString(false,false,true),
                _value.ValueSlope.ToString(false,false,true),
                _value.ValueSig1.ToString(false,false,true),
                _value.ValueSig2.ToString(false,false,true)});

                }
            }

            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { 50, -80, -80, -80, -80, -80 }));

        }
        /// <summary>
        /// The standard label depends on the template: OverCurrentInstatntaneousPickupCheck gets
        /// "IEC 60044-1" and every other template gets "IEC 61869".
        /// </summary>
        private string ___ReportForm_Extra_Test_Result_Knee_Point_Final_Knee_point()
        {
            var _standard = TestTemplate.TemplateType == TestTemplateTypes.OverCurrentInstatntaneousPickupCheck ? "IEC 60044-1" : "IEC 61869";
            // A negative FinalKneePoint returns an empty string before RA_inputData is cleared, so
            // the shared list is left as it was.
            if (FinalKneePoint < 0) { return ""; }
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Standard", "Voltage", "Current" });
            // The point's Y value goes under Voltage and its X value under Current, each formatted
            // by Utilities.ToContentString.
            RA_inputData.Add(new List<string> { _standard, Utilities.ToContentString(Lissajous_lineItem.Points[FinalKneePoint].Y, FormatTypes.Voltage, GlobalSetting, IsRelative), Utilities.ToContentString(Lissajous_lineItem.Points[FinalKneePoint].X, FormatTypes.Angle, GlobalSetting, IsRelative) });
            return Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 120, -80, -80 });
        }
        private string ___ReportForm_Extra_Test_Result_Knee_Point_Table_of_value()
        {
            // Points are sorted by Y and then X, both ascending, so rows run from the lowest
            // voltage upward.
            var _datasorted = ExtraPointOfLissajous.OrderBy(r => r.Y).ThenBy(r => r.X).ToList();
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Voltage", "Current", " " });
            bool _is_final = false;
            for (int i = 0; i < _datasorted.Count; i++)
            {
                // A row whose X and Y exactly equal the final knee point is marked "k.P." and sets
                // _is_final. The row after it is then marked "S.P." and clears the flag. For
                // sorted rows A, B (knee), C, D: B is k.P., C is S.P., and D is plain. If the knee
                // point is the last row, no S.P. row appears.
                if (FinalKneePoint >= 0 && ((Lissajous_lineItem.Points[FinalKneePoint].X == _datasorted[i].X &&
                   Lissajous_lineItem.Points[FinalKneePoint].Y == _datasorted[i].Y) || _is_final))
                {
                    // The three cells of a marked row are each wrapped in <B>…</B> text, and the
                    // third cell carries the "==>" marker.
                    RA_inputData.Add(new List<string> { "<B>" + Utilities.ToContentString(_datasorted[i].Y, FormatTypes.Voltage, GlobalSetting, IsRelative) + "</B>", "<B>" + Utilities.ToContentString(_datasorted[i].X, FormatTypes.Angle, GlobalSetting, IsRelative) + "</B>", "<B>==> " + (_is_final ? "S.P." : "k.P.") + "</B>" });
                    _is_final = !_is_final;
                }
                else
                {
                    RA_inputData.Add(new List<string> { Utilities.ToContentString(_datasorted[i].Y, FormatTypes.Voltage, GlobalSetting, IsRelative), Utilities.ToContentString(_datasorted[i].X, FormatTypes.Angle, GlobalSetting, IsRelative), "" });
                }
            }

            return Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { -80, -80, 50 });
        }
        /// <summary>
        /// Returns the last result entry's RepetitionNumber, or 0 when ResultDataList is empty. For
        /// numbers [3, 5, 10000] it returns 5, and for a single entry of 12000 it returns 12000.
        /// </summary>
        private int GetRepeationCount()
        {
            int _testCount = 0;
            if (TestNear.ResultDataList.Count > 0)
            {
                _testCount = TestNear.ResultDataList[TestNear.ResultDataList.Count - 1].RepetitionNumber;
                if (_testCount >= 10000 && TestNear.ResultDataList.Count >= 2)
                {
                    // A last repetition number of 10000 or more is not used as the count, and the
                    // entry before it is read instead. With a single entry, its own number is kept.
                    _testCount = TestNear.ResultDataList[TestNear.ResultDataList.Count - 2].RepetitionNumber;
                }
            }
            return _testCount;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Runs only when an Excel file name is set, the file exists, and the overcurrent type is
        /// not Transformer. The workbook is opened, the matching filler for the type and file-name
        /// prefix writes into it, and it is then closed and launched. Types with no matching filler
        /// open and close the file without writing anything.
        /// </summary>
        public void FillExcelReportFile()
        {
            if (!string.IsNullOrEmpty(ReportForm.ReportDocumentSettings.ExcelFileName) && TestTemplate.overCurrentOverUnderVoltage.OvercurrentType != OvercurrentTypes.Transformer && System.IO.File.Exists(ReportForm.ReportDocumentSettings.ExcelFileName))
            {
                MyExcelFile.OpenExcelFile(ReportForm.ReportDocumentSettings.ExcelFileName);
                // The prefix is the lower-cased file name up to its first underscore.
                // "Metanir_Relay.xlsx" gives "metanir". A name with no underscore, such as
                // "report.xlsx", is kept whole with its extension and so never equals "metanir".
                var _file_Name = System.IO.Path.GetFileName(ReportForm.ReportDocumentSettings.ExcelFileName).ToLower();
                var _separator = _file_Name.IndexOf("_");
                if (_separator >= 0)
                {
                    _file_Name = _file_Name.Substring(0, _separator);
                }
                if (TestTemplate.overCurrentOverUnderVoltage.OvercurrentType == OvercurrentTypes.OverUnderVoltage)
                {
                    // For OverUnderVoltage, any prefix other than "metanir" falls through to the
                    // RALNOTIA filler, so this type always writes something.
                    if (_file_Name == "metanir")
                    {
                        ReportOverUnderVoltageFENVELIO();
                    }
                    else
                    {
                        ReportOverUnderVoltageRALNOTIA();
                    }
                }
                // These checks compare one type value, so at most one filler runs. The two
                // overcurrent fillers run only for the "metanir" prefix.
                if (TestTemplate.overCurrentOverUnderVoltage.OvercurrentType == OvercurrentTypes.Timedelay_Overcurrent_Earth_Fault && _file_Name == "metanir")
                {
                    ReportTimeDelayOvercurrentEarth_FaultFENVELIO();
                }
                if (TestTemplate.overCurrentOverUnderVoltage.OvercurrentType == OvercurrentTypes.Directional_Overcurrent_Directional_Earth_Fault && _file_Name == "metanir")
                {
                    ReportDirectionalOvercurrentDirectionalEarth_FaultMETANIR();
                }
                // The workbook is closed before RunExcelFile launches the same path.
                MyExcelFile.CloseExcelFile();
                MyExcelFile.RunExcelFile(ReportForm.ReportDocumentSettings.ExcelFileName);
            }
        }
        #endregion
    }
}
