/*
 * Fills test-report output for the sequencer controller in three ways: a fixed-layout spreadsheet
 * for a directional overcurrent and earth-fault test, an online report entry for the current
 * frame, and a choice of live report element by test type. The spreadsheet method copies device
 * data from XRioData, settings from TestTemplate and results from DtblRampAssessment and
 * DtblTimeAssessment into cells at hard-coded positions. AddOnlineReport builds one
 * ReportOfQuickElements from the current frame's trip times and signal views, gets its ID from
 * reportOfQuickID, and appends it to the frame's ReportOfQuick list. The shared RA_inputData list
 * is a scratch table that each report section clears and refills before rendering, so each section
 * must finish rendering before the next one starts.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Every value is read from a fixed row index, so DtblRampAssessment needs at least 20 rows
        /// and DtblTimeAssessment at least 9, and each cell read must hold a Content. A shorter
        /// table makes the row lookup throw partway through, which leaves the cells written so far
        /// in place.
        /// </summary>
        private void ReportDirectionalOvercurrentDirectionalEarth_FaultMETANIR()
        {

            // The text written here is always empty, so the test type changes only the colour
            // given to the two cells: black for Ansi and transparent for every other type.
            if (TestTemplate.overCurrentOverUnderVoltage.OvercurrentType == OvercurrentTypes.Ansi)
            {
                MyExcelFile.InsertinExcelFile(9, 2, "", System.Drawing.Color.Black);
                MyExcelFile.InsertinExcelFile(10, 2, "", System.Drawing.Color.Black);
            }
            else
            {
                MyExcelFile.InsertinExcelFile(9, 2, "", System.Drawing.Color.Transparent);
                MyExcelFile.InsertinExcelFile(10, 2, "", System.Drawing.Color.Transparent);
            }

            MyExcelFile.InsertinExcelFile(13, 10, XRioData.XRio.Rio.Device.Location.Substation.ToString());
            MyExcelFile.InsertinExcelFile(14, 10, XRioData.XRio.Rio.Device.Location.Bay.ToString());
            // "(L-L)" is stripped from both values, so "X(L-L)" becomes "X". The voltage cell puts
            // the primary value before the nominal one, while the current cell on the next line
            // puts the nominal value first.
            MyExcelFile.InsertinExcelFile(15, 10, XRioData.XRio.Rio.Device.NominalValues.VPrimParameter.Data.ValueContent.ToString().Replace("(L-L)", "") + "/" + XRioData.XRio.Rio.Device.NominalValues.VNomParameter.Data.ValueContent.ToString().Replace("(L-L)", ""));
            MyExcelFile.InsertinExcelFile(16, 10, XRioData.XRio.Rio.Device.NominalValues.INomParameter.Data.ValueContent.ToString() + "/" + XRioData.XRio.Rio.Device.NominalValues.IPrimParameter.Data.ValueContent.ToString());

            // Pickups are formatted with three decimals, so 1.5 becomes "1.500". Sheet rows 14 to
            // 16 repeat the same phase and neutral pickup, and row 17 takes the instantaneous pair
            // instead.
            MyExcelFile.InsertinExcelFile(14, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickup.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(14, 33, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupNeutral.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(15, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickup.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(15, 33, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupNeutral.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(16, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickup.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(16, 33, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupNeutral.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(17, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupIns.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(17, 33, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupInsNeutral.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(20, 10, XRioData.XRio.Rio.Device.NamePlate.DeviceType.ToString());
            MyExcelFile.InsertinExcelFile(21, 10, XRioData.XRio.Rio.Device.NamePlate.Manufacturer.ToString());
            MyExcelFile.InsertinExcelFile(22, 10, XRioData.XRio.Rio.Device.NamePlate.SerialNumber.ToString());
            MyExcelFile.InsertinExcelFile(23, 10, XRioData.XRio.Rio.Device.NominalValues.IPrimParameter.Data.ValueContent.ToString());
            MyExcelFile.InsertinExcelFile(24, 10, XRioData.XRio.Rio.Device.NominalValues.VPrimParameter.Data.ValueContent.ToString());

            // Actual values from the ramp table fill a four-by-three block. Sheet row 30 takes
            // table rows 0, 1 and 6; row 31 takes 2, 3 and 7; row 32 takes 4, 5 and 8; and row 33
            // takes 15, 16 and 17. This mapping is not sequential, so any reordering of the ramp
            // table must be matched here.
            MyExcelFile.InsertinExcelFile(30, 10, ((Content)DtblRampAssessment.Rows[0][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(30, 19, ((Content)DtblRampAssessment.Rows[1][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(30, 28, ((Content)DtblRampAssessment.Rows[6][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(31, 10, ((Content)DtblRampAssessment.Rows[2][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(31, 19, ((Content)DtblRampAssessment.Rows[3][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(31, 28, ((Content)DtblRampAssessment.Rows[7][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(32, 10, ((Content)DtblRampAssessment.Rows[4][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(32, 19, ((Content)DtblRampAssessment.Rows[5][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(32, 28, ((Content)DtblRampAssessment.Rows[8][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(33, 10, ((Content)DtblRampAssessment.Rows[15][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(33, 19, ((Content)DtblRampAssessment.Rows[16][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(33, 28, ((Content)DtblRampAssessment.Rows[17][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            // Sheet row 38 holds nominal times and row 39 holds the actual times of the same table
            // rows. Columns 16, 18 and 20 take table rows 0, 2 and 4, and this layout repeats for
            // the next two groups.
            MyExcelFile.InsertinExcelFile(38, 16, ((Content)DtblTimeAssessment.Rows[0][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 18, ((Content)DtblTimeAssessment.Rows[2][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 20, ((Content)DtblTimeAssessment.Rows[4][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 16, ((Content)DtblTimeAssessment.Rows[0][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 18, ((Content)DtblTimeAssessment.Rows[2][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 20, ((Content)DtblTimeAssessment.Rows[4][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));

            // This group reads the odd table rows 1, 3 and 5 into columns 24, 26 and 28.
            MyExcelFile.InsertinExcelFile(38, 24, ((Content)DtblTimeAssessment.Rows[1][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 26, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 28, ((Content)DtblTimeAssessment.Rows[5][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 24, ((Content)DtblTimeAssessment.Rows[1][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 26, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 28, ((Content)DtblTimeAssessment.Rows[5][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));

            // Table rows 6, 7 and 8 go into columns 8, 10 and 12, to the left of the other two
            // groups even though they come last in the table.
            MyExcelFile.InsertinExcelFile(38, 8, ((Content)DtblTimeAssessment.Rows[6][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 10, ((Content)DtblTimeAssessment.Rows[7][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 12, ((Content)DtblTimeAssessment.Rows[8][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 8, ((Content)DtblTimeAssessment.Rows[6][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 10, ((Content)DtblTimeAssessment.Rows[7][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(39, 12, ((Content)DtblTimeAssessment.Rows[8][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));

            // Each pair of ramp rows, (9,10), (11,12), (13,14) and (18,19), becomes one range
            // string, so bounds of 30 and 150 print as "30.000 < θ < 150.000". Column 26 gets the
            // nominal range and column 32 the actual range.
            MyExcelFile.InsertinExcelFile(44, 26, ((Content)DtblRampAssessment.Rows[9][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[10][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(44, 32, ((Content)DtblRampAssessment.Rows[9][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[10][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(45, 26, ((Content)DtblRampAssessment.Rows[11][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[12][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(45, 32, ((Content)DtblRampAssessment.Rows[11][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[12][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(46, 26, ((Content)DtblRampAssessment.Rows[13][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[14][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(46, 32, ((Content)DtblRampAssessment.Rows[13][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[14][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(47, 26, ((Content)DtblRampAssessment.Rows[18][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[19][DtblRampAssessmentColumnNames.colNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(47, 32, ((Content)DtblRampAssessment.Rows[18][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000") + " < θ < " + ((Content)DtblRampAssessment.Rows[19][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
        }

        /// <summary>
        /// Returns one more than the largest ID already stored on the frame, so IDs 1, 2 and 5 give
        /// 6; gaps are never reused. It returns 1 when the frame has no entries or frameIndex is
        /// not below the frame count.
        /// </summary>
        public int reportOfQuickID(int frameIndex)
        {
            if (TestNear.FrameList.Count > frameIndex && TestNear.FrameList[frameIndex].ReportOfQuick.Count > 0)
                return TestNear.FrameList[frameIndex].ReportOfQuick.Max(r => r.ID) + 1;
            return 1;
        }

        /// <summary>
        /// Data is read through CurrentFrameIndex, and the finished entry is added to CurrentFrame.
        /// The HTML sections are built one after another because each one reuses RA_inputData.
        /// </summary>
        public void AddOnlineReport(string status, string title, string comment, string customImage, QuickClass quick,
            ShowHideVectorViewColumns vectorViewSetting)
        {
            ReportOfQuickElements rqe = new ReportOfQuickElements();
            // Only the exact, case-sensitive string "Passed" marks the entry as passed. Any other
            // value, including null or "passed", gives false.
            rqe.Status = (status == "Passed" ? true : false);
            rqe.Title = title;
            rqe.Trip_Time = "";

            {
                List<string> inputHeader = new List<string>();

                // Covers BinaryInputCount + 2 contacts, so ContactDataList must have at least that
                // many entries. Inactive contacts are skipped, but the header keeps the contact's
                // own 1-based number, so index 0 labelled "Trip" becomes "C1\nTrip". The headers
                // can skip numbers, such as C1 then C3.
                for (int index = 0; index < Constants.BinaryInputCount + 2; index++)
                {
                    if (!HardwareData.BinaryInputConfig.ContactDataList[index].Active)
                        continue;
                    inputHeader.Add("C" + (index + 1) + "\n" + HardwareData.BinaryInputConfig.ContactDataList[index].Label);
                }
                // Each shown contact column gets the same width of 120, and the array length
                // matches the header count.
                int[] inputHeaderWidth = new int[inputHeader.Count];
                for (int j = 0; j < inputHeader.Count; j++)
                {
                    inputHeaderWidth[j] = 120;
                }
                // The list is created on first use and then reused by every section below.
                // Clearing it here drops whatever an earlier call left behind.
                if (RA_inputData == null)
                    RA_inputData = new List<List<string>>();
                RA_inputData.Clear();
                RA_inputData.Add(inputHeader);
                List<string> valueRow = new List<string>();
                // This loop uses the same Active filter as the header loop, so each value lands
                // under its own contact's header.
                for (int index = 0; index < (Constants.BinaryInputCount + 2); index++)
                {
                    if (!HardwareData.BinaryInputConfig.ContactDataList[index].Active)
                        continue;

                    // TripTimeValue must have at least BinaryInputCount + 2 entries; an empty or
                    // null entry gives an empty cell.
                    if (!string.IsNullOrEmpty(TestNear.FrameList[CurrentFrameIndex].TripTimeValue[index]))
                    {
                        // The first character is dropped before splitting on newlines. The first
                        // piece becomes the start time, the last becomes the end time with "e:"
                        // removed, and every piece in between is a numbered trip. For example,
                        // "?10\n20\ne:30" gives "Start Time: 10", a separator, "Trip 01: 20",
                        // another separator, and "End Time: 30". A single piece gives only "Start
                        // Time: ...".
                        string s = TestNear.FrameList[CurrentFrameIndex].TripTimeValue[index].Substring(1);
                        var splits = s.Split('\n');
                        int t = splits.Count();
                        for (int z = 0; z < t; z++)
                        {
                            if (z == 0)
                                s = "Start Time: " + splits[z] + (t > 2 ? "\n-----------\n" : "");
                            else if (z == t - 1)
                                s += (t > 2 ? "\n\n-----------\n" : "") + "End Time: " + (splits[z].Replace("e:", ""));
                            else
                                s += "\nTrip " + z.ToString("00") + ": " + splits[z];
                        }
                        valueRow.Add(s);
                    }
                    else
                        valueRow.Add("");
                }
                RA_inputData.Add(valueRow);
                // The rendered trip table is appended to Trip_Time, which was set to an empty
                // string above, so it ends up as this single table.
                rqe.Trip_Time += Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, inputHeaderWidth);
            }

            rqe.Detail_view = "";
            {
                // The detail view has one header row followed by one row per DvDetail row, taking
                // the amplitude from the FragLine column.
                System.Data.DataView dvMain = TestNear.FrameList[CurrentFrameIndex].FragMain.DvDetail;
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Signal", "Amplitude", "Phase", "Frequency" });
                int voltages = 0;
                for (int i = 0; i < dvMain.Count; i++)
                {
                    // Any signal name that contains an uppercase "V" counts, such as "V L1". The
                    // total goes to the table builder together with the rows.
                    voltages += dvMain[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                    RA_inputData.Add(new List<string>
                    {
                        dvMain[i][FragDTBLColumn.colSignal.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.FragLine.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.colPhase.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.colFrequency.ToString()].ToString()
                    });
                }
                rqe.Detail_view += Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(
                    RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                    voltages, new int[] { 120, -80, -80, -80 });
            }

            rqe.Vector_view = "";
            {
                // The vector view adds real and imaginary parts and a colour swatch to each signal
                // row.
                System.Data.DataView dvMain = TestNear.FrameList[CurrentFrameIndex].FragMain.DvVector;
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Signal", "Amplitude", "Phase", "Frequency", "Real", "Imaginary", "Color" });
                int voltages = 0;
                for (int i = 0; i < dvMain.Count; i++)
                {
                    // This count is built the same way as in the detail view: a signal name
                    // containing "V" adds one.
                    voltages += dvMain[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                    RA_inputData.Add(new List<string>
                    {
                        dvMain[i][FragDTBLColumn.colSignal.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.FragLine.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.colPhase.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.colFrequency.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.colReal.ToString()].ToString(),
                        dvMain[i][FragDTBLColumn.colImaginary.ToString()].ToString(),
                        "<div style='height: 12px; background-color: #" +
                            ((Color)dvMain[i][FragDTBLColumn.RowColor.ToString()]).Name.ToString().Substring(2, 6) + " !important;'></div>"
                    });
                }
                // This overload also takes the list of column keys, one for each of the seven
                // header cells. The result is assigned rather than appended, which gives the same
                // value because Vector_view was just emptied.
                rqe.Vector_view = Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(
                    RA_inputData, new List<string> { FragDTBLColumn.colSignal.ToString(),
                        FragDTBLColumn.FragLine.ToString(), FragDTBLColumn.colPhase.ToString(),
                        FragDTBLColumn.colFrequency.ToString(), FragDTBLColumn.colReal.ToString(),
                        FragDTBLColumn.colImaginary.ToString(), FragDTBLColumn.RowColor.ToString()},
                    Color.Silver, Color.Silver, Color.LightYellow,
                    voltages, new int[] { 100, -75, -75, -75, -75, -75, 50 });
            }

            rqe.State_view = "";
            {
                // The state view lists amplitude, phase, real and imaginary parts but no
                // frequency.
                DataView dvState = TestNear.FrameList[CurrentFrameIndex].FragMain.DvState;
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Signal", "Amplitude", "Phase", "Real", "Imaginary" });
                int voltages = 0;
                for (int i = 0; i < dvState.Count; i++)
                {
                    voltages += dvState[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") ? 1 : 0;
                    RA_inputData.Add(new List<string>
                    {
                        dvState[i][FragDTBLColumn.colSignal.ToString()].ToString(),
                        dvState[i][FragDTBLColumn.FragLine.ToString()].ToString(),
                        dvState[i][FragDTBLColumn.colPhase.ToString()].ToString(),
                        dvState[i][FragDTBLColumn.colReal.ToString()].ToString(),
                        dvState[i][FragDTBLColumn.colImaginary.ToString()].ToString()
                    });
                }
                rqe.State_view += Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(
                    RA_inputData, Color.Silver, Color.Silver, Color.LightYellow,
                    voltages, new int[] { 120, -95, -95, -95, -95 });
            }

            rqe.Assessment = "";
            {
                RA_inputData.Clear();
                // The date and time come from the clock when the entry is built and use the
                // current culture's short formats.
                RA_inputData.Add(new List<string> { status, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString() });

                rqe.Assessment += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 200, 200, 200 });
            }

            rqe.Comment = comment;
            rqe.CustomImage = customImage;
            // Both the quick settings and the column settings are stored as clones rather than the
            // caller's instances. The clone of the column settings comes back as object and needs
            // the cast.
            rqe.Quick = quick.Clone();
            rqe.Vector_viewColumn = (ShowHideVectorViewColumns)vectorViewSetting.Clone();
            // The ID is taken before the Add, so the new entry gets the largest existing ID plus
            // one.
            rqe.ID = reportOfQuickID(CurrentFrameIndex);

            CurrentFrame.ReportOfQuick.Add(rqe);
        }

        /// <summary>
        /// For a normal CB test or a VK CT test, an existing element of the matching type is kept,
        /// and any other element is replaced. Every other test type, including a null testType,
        /// always gets a new InstrumentReportElement, even when the current element is already one.
        /// </summary>
        public void UpdateLiveReport(Enum testType)
        {
            // The is check comes before the cast, so an enum of another type falls through to the
            // next branch instead of throwing.
            if (testType is CBTestTypes && (CBTestTypes)testType == CBTestTypes.NarmalCBTest)
            {
                if (_ReportElement == null || !(_ReportElement is CBTimingReportElement))
                    _ReportElement = new CBTimingReportElement();
            }
            else if (testType is CTTestTypes && (CTTestTypes)testType == CTTestTypes.VK_Test)
            {
                if (_ReportElement == null || !(_ReportElement is ExitationReportElement))
                    _ReportElement = new ExitationReportElement();
            }
            else
            {
                _ReportElement = new InstrumentReportElement();
            }
        }
    }
}
