/*
 * Builds the summary sections of a test report and writes the room to zip archives. The
 * ___ReportForm_Abstract_* methods and Add_VectorViewIntoList all fill the shared RA_inputData row
 * list, turn it into an HTML table through a Utilities helper, and pass the result to
 * Add_Data_To_Array or VectorViewTableForReport. So RA_inputData only holds the rows of the table
 * being built at that moment. Save writes the full room file and then records an auto-save.
 * AutoSave keeps a snapshot in OldRoomFileAutoSave, which SaveHistory later writes out. GetXml
 * serializes the controller's own state and is shared by all three save paths.
 */
using LorroVan.AMProDifferential.Normal;
using LorroVan.AMProDistance;
using LorroVan.AMProOvercurrent;
using LorroVan.AMProSequencer;
using QuareLia;
using QuareLia.DataManager;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using static LorroVan.General.StartStopClearStates;
using static QuareLia.Utilities;

namespace LorroVan.Master
{
    public partial class MasterController : Room.RoomController
    {
        /// <summary>
        /// Adds the date and time table only when both Format_Type_checked and Cases_checked are
        /// set. Each row has three cells: label, date and time. A DateTime equal to new DateTime()
        /// counts as unset, and its rows are left out. Each date can give a Persian row, a
        /// Christian row or both, depending on the two format flags.
        /// </summary>
        public void ___ReportForm_Abstract_Date_and_Time(bool Format_Type_checked, bool Format_Type_Persian, bool Format_Type_Christian, bool Cases_checked,
          bool Cases_Start_Date_and_Time, bool Cases_End_Date_and_Time, bool Cases_Time_Elapsed, bool Cases_Report_Date_and_Time)
        {
            if (Format_Type_checked && Cases_checked)
            {
                // RA_inputData is shared by every section builder, so it is cleared first to drop
                // the previous section's rows, and the header row is added again.
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Type", "Date", "Time" });

                // One PersianCalendar serves every Persian row. NowDate is read once, so both
                // report-time rows show the same instant.
                PersianCalendar pcCalendar = new PersianCalendar();
                DateTime NowDate = DateTime.Now;
                if (StartDateTime != new DateTime() && Cases_Start_Date_and_Time)
                {
                    // The Persian date is built from the calendar's year, month and day, padded to
                    // 4/2/2 digits, for example 1402/07/05. The time uses the same 12-hour
                    // "hh:mm:ss.ff tt" format as the Christian row.
                    if (Format_Type_Persian) RA_inputData.Add(new List<string> { "Start Date and Time(Persian): ", string.Format("{0:0000}/{1:00}/{2:00}", pcCalendar.GetYear(StartDateTime), pcCalendar.GetMonth(StartDateTime), pcCalendar.GetDayOfMonth(StartDateTime)), StartDateTime.ToString("hh:mm:ss.ff tt") });
                    if (Format_Type_Christian) RA_inputData.Add(new List<string> { "Start Date and Time(Christian): ", StartDateTime.ToString("yyyy/MM/dd"), StartDateTime.ToString("hh:mm:ss.ff tt") });
                }
                if (EndDateTime != new DateTime() && Cases_End_Date_and_Time)
                {
                    if (Format_Type_Persian) RA_inputData.Add(new List<string> { "End Date and Time(Persian): ", string.Format("{0:0000}/{1:00}/{2:00}", pcCalendar.GetYear(EndDateTime), pcCalendar.GetMonth(EndDateTime), pcCalendar.GetDayOfMonth(EndDateTime)), EndDateTime.ToString("hh:mm:ss.ff tt") });
                    if (Format_Type_Christian) RA_inputData.Add(new List<string> { "End Date and Time(Christian): ", EndDateTime.ToString("yyyy/MM/dd"), EndDateTime.ToString("hh:mm:ss.ff tt") });
                }
                // The elapsed row needs both end points set and its own case flag. It is also
                // skipped when the start and end are equal.
                if (StartDateTime != new DateTime() && EndDateTime != new DateTime() && Cases_Time_Elapsed)
                {
                    TimeSpan Time_Elapsed = EndDateTime - StartDateTime;
                    if (EndDateTime != StartDateTime)
                    {
                        // Only the Hours, Minutes and Seconds parts of the TimeSpan are printed,
                        // each as two digits. For example, a start of 10:00:05 and an end of
                        // 11:02:07 give "01:02:02". The date cell holds "-".
                        RA_inputData.Add(new List<string>() { "Time Elapsed(Christian): ", "-", Time_Elapsed.Hours.ToString("00") + ":" + Time_Elapsed.Minutes.ToString("00") + ":" + Time_Elapsed.Seconds.ToString("00") });
                    }
                }
                // The GPS start rows depend only on the GPS time being set and on the format
                // flags. No Cases_* flag controls them.
                if (StartDateTimeAccordingToGPS != new DateTime())
                {
                    if (Format_Type_Persian) RA_inputData.Add(new List<string> { "Start Date and Time On GPS(Persian): ", string.Format("{0:0000}/{1:00}/{2:00}", pcCalendar.GetYear(StartDateTimeAccordingToGPS), pcCalendar.GetMonth(StartDateTimeAccordingToGPS), pcCalendar.GetDayOfMonth(StartDateTimeAccordingToGPS)), StartDateTimeAccordingToGPS.ToString("hh:mm:ss.ff tt") });
                    if (Format_Type_Christian) RA_inputData.Add(new List<string> { "Start Date and Time On GPS(Christian): ", StartDateTimeAccordingToGPS.ToString("yyyy/MM/dd"), StartDateTimeAccordingToGPS.ToString("hh:mm:ss.ff tt") });
                }
                if (Cases_Report_Date_and_Time)
                {
                    if (Format_Type_Persian) RA_inputData.Add(new List<string> { "Report Date and Time(Persian): ", string.Format("{0:0000}/{1:00}/{2:00}", pcCalendar.GetYear(NowDate), pcCalendar.GetMonth(NowDate), pcCalendar.GetDayOfMonth(NowDate)), NowDate.ToString("hh:mm:ss.ff tt") });
                    if (Format_Type_Christian) RA_inputData.Add(new List<string> { "Report Date and Time(Christian): ", NowDate.ToString("yyyy/MM/dd"), NowDate.ToString("hh:mm:ss.ff tt") });
                }
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, 300, 80, 130));
            }
        }

        /// <summary>
        /// The section is added when either coordinate has real text: not null, not blank and not
        /// the placeholder "-". Both rows are still written even if only one of them qualifies.
        /// </summary>
        public void ___ReportForm_Abstract_Location(bool reportIncludeNumber)
        {
            if ((!string.IsNullOrWhiteSpace(Longitude) && Longitude != "-") ||
                (!string.IsNullOrWhiteSpace(Latitude) && Latitude != "-"))
            {

                // The heading counters are passed by ref, so the numbering carries over between
                // sections that use ReportAddHeader.
                Add_Data_To_Array(Utilities.ReportAddHeader("Location", LevelIncludeNumber.Hidden, reportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Longitude", Longitude });
                RA_inputData.Add(new List<string> { "Latitude", Latitude });
                Add_Data_To_Array(Utilities.ReportAddTable_ColumnHeader1(RA_inputData, 80, 130));
            }
        }
        /// <summary>
        /// Builds a borderless table of two-pair rows: product name and version, user and computer,
        /// equipment and serial. It has no heading and no condition.
        /// </summary>
        public void ___ReportForm_Abstract_Test_Module(bool showBorder)
        {
            RA_inputData.Clear();
            // The checks run in order, and only the first matching controller type adds a name
            // row. If none matches, the table starts with the user row.
            if (this is AMProSequencerController)
            {
                // The version recorded for the tested device is preferred. The live DeviceVersion
                // is used only when that recorded value is null or empty. The serial row below
                // follows the same rule.
                RA_inputData.Add(new List<string> { "Name:", "AMT Sequencer", "Version:", (string.IsNullOrEmpty(DeviceVersionTestedForReportAndSaveToFile) ? DeviceVersion : DeviceVersionTestedForReportAndSaveToFile) });
            }
            else if (this is AMProDistanceController)
            {
                RA_inputData.Add(new List<string> { "Name:", "AMT Distance", "Version:", (string.IsNullOrEmpty(DeviceVersionTestedForReportAndSaveToFile) ? DeviceVersion : DeviceVersionTestedForReportAndSaveToFile) });
            }
            else if (this is AMProDifferentialNormalController)
            {
                RA_inputData.Add(new List<string> { "Name:", "AMT Differential", "Version:", (string.IsNullOrEmpty(DeviceVersionTestedForReportAndSaveToFile) ? DeviceVersion : DeviceVersionTestedForReportAndSaveToFile) });
            }
            else if (this is AMProOvercurrentController)
            {
                RA_inputData.Add(new List<string> { "Name:", "AMT Overcurrent", "Version:", (string.IsNullOrEmpty(DeviceVersionTestedForReportAndSaveToFile) ? DeviceVersion : DeviceVersionTestedForReportAndSaveToFile) });
            }
            // User and computer names come from the Windows session that produces the report, not
            // from the saved room.
            RA_inputData.Add(new List<string> { "User Name:", SystemInformation.UserName, "Computer Name:", SystemInformation.ComputerName });

            RA_inputData.Add(new List<string> { "Equipment:", "AMT105", "Serial Number:", (string.IsNullOrEmpty(DeviceSerialTestedForReportAndSaveToFile) ? DeviceSerial : DeviceSerialTestedForReportAndSaveToFile) });
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(showBorder, RA_inputData, 100, 300, 100, 150));
        }
        /// <summary>
        /// Adds a heading and a one-cell table holding the comment text. Nothing is added when the
        /// comment is null or whitespace.
        /// </summary>
        public void ___ReportForm_Abstract_Comment(string userComment, bool reportIncludeNumber, bool showBorder)
        {
            if (!string.IsNullOrWhiteSpace(userComment))
            {
                Add_Data_To_Array(Utilities.ReportAddHeader("Comment", LevelIncludeNumber.Hidden, reportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { userComment });
                Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(showBorder, RA_inputData, 200));
            }
        }
        /// <summary>
        /// The heading appears when any of the three names has text. The show flags alone decide
        /// which cells fill the table, so a name can be blank in its cell, and the first row can be
        /// an empty list when both show flags are false.
        /// </summary>
        public void ___ReportForm_Abstract_Tested_By(string testerMan, string testApprovedBy, string testerCompany,
          bool showTesterMan, bool showTestApprovedBy, bool showTesterCompany, bool reportIncludeNumber, bool showBorder)
        {
            if (!string.IsNullOrWhiteSpace(testerMan) || !string.IsNullOrWhiteSpace(testApprovedBy) || !string.IsNullOrWhiteSpace(testerCompany))
            {

                Add_Data_To_Array(Utilities.ReportAddHeader("Tested By", LevelIncludeNumber.Hidden, reportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                RA_inputData.Clear();
                // The tester and approver pairs share one row. With both shown, it has four cells:
                // label, name, label, name.
                List<string> testerRow = new List<string>();
                if (showTesterMan)
                {
                    testerRow.Add("Tested By:");
                    testerRow.Add(testerMan);
                }
                if (showTestApprovedBy)
                {
                    testerRow.Add("Approved By:");
                    testerRow.Add(testApprovedBy);
                }
                RA_inputData.Add(testerRow);
                if (showTesterCompany)
                {
                    RA_inputData.Add(new List<string> { "Company:", testerCompany });
                    // When the first row has four cells, two empty cells are added to the company
                    // row so both rows match the four column widths passed below.
                    if (showTesterMan && showTestApprovedBy)
                    {
                        RA_inputData[RA_inputData.Count - 1].Add("");
                        RA_inputData[RA_inputData.Count - 1].Add("");
                    }
                }
                // The number of column widths must match the row layout: four widths for the
                // two-pair row, otherwise two.
                if (showTesterMan && showTestApprovedBy)
                {
                    Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(showBorder, RA_inputData, 100, 150, 100, 150));
                }
                else
                {
                    Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(showBorder, RA_inputData, 100, 150));
                }
            }
        }

        /// <summary>
        /// Turns one vector view into a grid of signal, amplitude, phase, real and imaginary
        /// values. The grid sits beside the matching image, and the combined HTML is appended to
        /// VectorViewTableForReport. Each call adds one entry, and the extention argument picks the
        /// image file.
        /// </summary>
        public void Add_VectorViewIntoList(string extention, DataView DvVector)
        {
            // RA_inputData may not have been created yet when this method is the first to use it,
            // so it is created here instead of cleared.
            if (RA_inputData == null)
            {
                RA_inputData = new List<List<string>>();
            }
            else
            {
                RA_inputData.Clear();
            }
            RA_inputData.Add(new List<string>() { "Signal", "Amplitude", "Phase", "Real", "Imaginary" });
            int NumRowV = 0;
            bool VsearchEnd = false;
            // NumRowV counts only the leading rows whose signal name contains "V". The first row
            // that doesn't match sets VsearchEnd, and later "V" rows are no longer counted. For
            // example, signals V1, V2, I1, V3 give NumRowV = 2. Every row is still copied into the
            // table.
            for (int i = 0; i < DvVector.Count; i++)
            {
                if (DvVector[i][FragDTBLColumn.colSignal.ToString()].ToString().Contains("V") && !VsearchEnd)
                {
                    NumRowV++;
                }
                else
                {
                    VsearchEnd = true;
                }
                RA_inputData.Add(new List<string>() {
                    DvVector[i][FragDTBLColumn.colSignal.ToString()].ToString() + "",
                    DvVector[i][FragDTBLColumn.colMagnitude.ToString()].ToString() +"",
                    DvVector[i][FragDTBLColumn.colPhase.ToString()].ToString()+"",
                    DvVector[i][FragDTBLColumn.colReal.ToString()].ToString() +"",
                    DvVector[i][FragDTBLColumn.colImaginary.ToString()].ToString()+""
                });
            }
            // NumRowV goes to the grid-style helper together with the two Silver colours and the
            // LightYellow colour. This lets the helper treat the leading voltage block differently
            // from the rest of the rows.
            string TableVectorView = Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, System.Drawing.Color.Silver, System.Drawing.Color.Silver, System.Drawing.Color.LightYellow, NumRowV, 120, -95, -95, -95, -95);
            // Wraps the grid and the image in a one-row, three-cell table. The middle cell is a
            // 20px spacer, and both outer cells are aligned to the top. The image path is
            // ImagePath + "Vectorview" + extention + "." + ImageType. For example, extention "_2"
            // with ImageType "png" gives ImagePath + "Vectorview_2.png".
            TableVectorView = "<table>" +
                "<tr>" +
                "<td style='vertical-align: top;'>" + TableVectorView + "</td>" +
                 "<td style='width: 20px;'></td>" +
                "<td style='vertical-align: top;'>" +
                "<div " +
                "style='border: 1px solid #ccc; width:50px'>" +
                Utilities.ReportAddImage(ImagePath + "Vectorview" + extention + "." + ReportSettings.ReportForm.ReportDocumentSettings.ImageType,
                ReportSettings.ReportForm.ReportDocumentSettings.VectorViewImageWidth) +
                "</div>" +
                "</td>" +
                "</tr>" +
                "</table>";
            VectorViewTableForReport.Add(TableVectorView);
        }

        /// <summary>
        /// Writes seven named XML entries, then the attachment directory, into the archive at
        /// fullName. A normal save, unlike a template save, also records the room as its saved
        /// state and adds an auto-save point.
        /// </summary>
        public override void Save(string fullName, bool isAsTemplate = false)
        {
            // There are exactly seven slots, indexes 0 to 6. Each one is filled below before the
            // array is zipped.
            KeyValuePair<string, XElement>[] KeyPairForFile = new KeyValuePair<string, XElement>[7];

            // When XRio data is inherited from an external file, the current data is written back
            // to that external file. The room archive then stores the internal copy, not the live
            // one. Hardware configuration and report settings follow the same pattern below.
            if (InheritXRio && !string.IsNullOrEmpty(ExternalXRioPath))
            {
                Utilities.Save_Zip(XRioData.XRio, ExternalXRioPath);
                KeyPairForFile[0] = new KeyValuePair<string, XElement>("XRio" + Constants.XRioFileExtention, InternalXRioData.XRio.GetXml(true));
            }
            else
            {
                KeyPairForFile[0] = new KeyValuePair<string, XElement>("XRio" + Constants.XRioFileExtention, XRioData.XRio.GetXml(true));
            }
            if (InheritHardwareConfig && !string.IsNullOrEmpty(ExternalHardwareConfigPath))
            {
                Utilities.Save_Zip(HardwareData, ExternalHardwareConfigPath);
                KeyPairForFile[1] = new KeyValuePair<string, XElement>("HardwareConfiguration" + Constants.HardwareConfigFileExtention, InternalHardwareData.GetXml());
            }
            else
            {
                KeyPairForFile[1] = new KeyValuePair<string, XElement>("HardwareConfiguration" + Constants.HardwareConfigFileExtention, HardwareData.GetXml());
            }
            if (InheritReportSettings && !string.IsNullOrEmpty(ExternalReportSettingsPackagePath))
            {
                Utilities.SaveToPackage(ReportSettings, ExternalReportSettingsPackagePath);
                KeyPairForFile[2] = new KeyValuePair<string, XElement>("ReportSettings" + ReportSettings.FileExtention, InternalReportSettings.ReportForm.GetXml(false));
            }
            else
            {
                KeyPairForFile[2] = new KeyValuePair<string, XElement>("ReportSettings" + ReportSettings.FileExtention, ReportSettings.ReportForm.GetXml(false));
            }
            KeyPairForFile[3] = new KeyValuePair<string, XElement>("Room.xml", GetXml());
            KeyPairForFile[4] = new KeyValuePair<string, XElement>("AnalogActualValue.xml", GetXmlAnalogActualValue());
            KeyPairForFile[5] = new KeyValuePair<string, XElement>("XRioBlockReportItems" + Constants.XRioBlockReportFileExtention, GetXmlXRioBlockReportItems());
            // RequestVccOrders is called just before RoomSummary is serialized. AutoSave uses the
            // same order.
            RequestVccOrders(-1, -1, -1);
            KeyPairForFile[6] = new KeyValuePair<string, XElement>("Summary.xml", RoomSummary.GetXml());
            // Save passes false to Save_Zip here, where AutoSave passes true. The attachment
            // directory is then added to the same archive in a second call.
            Utilities.Save_Zip(fullName, false, KeyPairForFile);
            Utilities.Save_Zip_Directory(fullName, new List<string> { AtachFileDirectory });
            // Template saves stop here. They leave the saved-state marker, the auto-save metadata
            // and the history unchanged.
            if (!isAsTemplate)
            {
                SetOldRoomFile();
                // When ForReport is set, the last-save name and path are not updated and no
                // auto-save point is recorded.
                if (!ForReport)
                {
                    AutoSaveMetaData.LastSaveName = System.IO.Path.GetFileName(fullName);
                    AutoSaveMetaData.LastSavePath = System.IO.Path.GetFullPath(fullName);
                    // The auto-save includes every part except AnalogActualValue, and marks the
                    // point as saved.
                    AutoSave("Saved to File", true, true, true, true, false, true, true, true);
                }
            }
        }

        public override void AutoSave(bool initial, string descriptionOnRoomFile)
        {
            // On the initial call, every part is included. Later calls include only the Room XML,
            // plus the Summary entry that is always written. isSaved follows initial.
            AutoSave(descriptionOnRoomFile, initial, initial, initial, true, initial, initial, initial, initial);
        }

        /// <summary>
        /// Records one undo point. A full snapshot of the room goes into OldRoomFileAutoSave, and
        /// the parts selected by the include flags are added to the AutoSaveFile archive as
        /// time-stamped entries.
        /// </summary>
        public void AutoSave(string descriptionOnRoomFile, bool include_Xrio = false, bool include_HardwareConfig = false,
              bool include_ReportSettings = false, bool include_Room = false, bool include_AnalogActualValue = false,
              bool include_XRioBlockReportItems = false, bool include_GlobalVariable = false, bool isSaved = false)
        {
            // When auto-save is turned off in the global settings, the method returns before any
            // history or snapshot is changed.
            if (!QuareLia.Global.SWS.Settings.GeneralSettings.EnableAutoSave)
            {
                return;
            }
            UpdateHistoryList();
            RemoveFutureHistory();//If a change is made in the middle of the Undo points, the future Undo points will be deleted.
            // The snapshot always holds all six parts, whatever the include flags say. So
            // SaveHistory can write a complete room even after auto-saves that stored only the
            // Room XML.
            OldRoomFileAutoSave.Set(XRioData.XRio.GetXml(true), HardwareData.GetXml(), ReportSettings.ReportForm.GetXml(false),
              GetXml(), GetXmlAnalogActualValue(), GetXmlXRioBlockReportItems());
            RequestVccOrders(-1, -1, -1);
            // This prefix, ending in "_", is put in front of the time-stamped entry names. The
            // Room and AnalogActualValue entries also add "_", the description and a part suffix.
            // For example, "Saved to File" gives prefix + "_Saved to File_Room" + the XML
            // extension.
            string DateFileName = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-fff_");
            // A part that is not included is passed with a null element rather than left out.
            // Summary.xml has no time-stamp prefix and is always written with fresh content.
            Utilities.Save_Zip(AutoSaveFile, true,
              //Key         //element
              new KeyValuePair<string, XElement>(DateFileName + "XRio" + Constants.XRioFileExtention,
              include_Xrio ? OldRoomFileAutoSave.XRio : null),
              new KeyValuePair<string, XElement>(DateFileName + "HardwareConfiguration" + Constants.HardwareConfigFileExtention,
              include_HardwareConfig ? OldRoomFileAutoSave.HardwareConfig : null),
              new KeyValuePair<string, XElement>(DateFileName + "ReportSettings" + ReportSettings.FileExtention,
              include_ReportSettings ? OldRoomFileAutoSave.ReportSettings : null),
              new KeyValuePair<string, XElement>(DateFileName + "_" + descriptionOnRoomFile + "_Room" + Constants.XmlFileExtention,
              include_Room ? OldRoomFileAutoSave.RoomXml : null),
              new KeyValuePair<string, XElement>(DateFileName + "_" + descriptionOnRoomFile + "_AnalogActualValue" + Constants.XmlFileExtention,
              include_AnalogActualValue ? OldRoomFileAutoSave.AnalogActualValue : null),
              new KeyValuePair<string, XElement>(DateFileName + "XRioBlockReportItems" + Constants.XRioBlockReportFileExtention,
              include_XRioBlockReportItems ? OldRoomFileAutoSave.XRioBlockReport : null),
              new KeyValuePair<string, XElement>("Summary.xml",
              RoomSummary.GetXml()));
            // The prefix is passed on so the metadata and history can refer to the entries written
            // in this call.
            UpdateMetaDataAndHistory(isSaved, DateFileName);
        }
        /// <summary>
        /// Writes the snapshot from the last AutoSave, not the live room, under plain entry names.
        /// Only the Summary entry is rebuilt from the current RoomSummary. The base class then does
        /// its own history saving.
        /// </summary>
        public override void SaveHistory(string fileName)
        {
            Utilities.Save_Zip(fileName, false, new KeyValuePair<string, XElement>("XRio" + Constants.XRioFileExtention, OldRoomFileAutoSave.XRio),
              new KeyValuePair<string, XElement>("HardwareConfiguration" + Constants.HardwareConfigFileExtention, OldRoomFileAutoSave.HardwareConfig),
              new KeyValuePair<string, XElement>("ReportSettings" + ReportSettings.FileExtention, OldRoomFileAutoSave.ReportSettings),
              new KeyValuePair<string, XElement>("Room" + Constants.XmlFileExtention, OldRoomFileAutoSave.RoomXml),
              new KeyValuePair<string, XElement>("AnalogActualValue" + Constants.XmlFileExtention, OldRoomFileAutoSave.AnalogActualValue),
              new KeyValuePair<string, XElement>("XRioBlockReportItems" + Constants.XRioBlockReportFileExtention, OldRoomFileAutoSave.XRioBlockReport),
              new KeyValuePair<string, XElement>("Summary" + Constants.XmlFileExtention, RoomSummary.GetXml()));
            base.SaveHistory(fileName);
        }

        #region Save And Load
        /// <summary>
        /// get room
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            // The base room XML is nested as the first child, and the master controller's own
            // fields follow it.
            XElement xToSave = new XElement(XName.Get("MasterController"));
            xToSave.Add(base.GetXml());
            xToSave.Add(new XElement(XName.Get("GlobalSetting"), GlobalSetting.GetXml()));
            xToSave.Add(new XElement(XName.Get("CanEdit"), CanEdit));
            xToSave.Add(new XElement(XName.Get("RampInPrefault"), RampInPrefault));
            xToSave.Add(new XElement(XName.Get("IsCycleBased"), IsCycleBased));
            xToSave.Add(new XElement(XName.Get("IsPrimary"), IsPrimary));
            xToSave.Add(new XElement(XName.Get("IsRelative"), IsRelative));
            // The state values _101 and _010 are stored as _001. Every other state is stored
            // unchanged.
            xToSave.Add(new XElement(XName.Get("RoomState"), RoomState == _101 || RoomState == _010 ? _001 : RoomState));
            // Dates are stored as OLE Automation numbers with the invariant culture, so they read
            // back the same on any locale. An unset new DateTime() converts to 0.
            xToSave.Add(new XElement(XName.Get("StartDateTime"), StartDateTime.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xToSave.Add(new XElement(XName.Get("StartDateTimeAccordingToGPS"), StartDateTimeAccordingToGPS.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture)));
            xToSave.Add(new XElement(XName.Get("EndDateTime"), EndDateTime.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // The degree sign is stored as "___". Null characters are removed because they can't
            // appear in XML text.
            xToSave.Add(new XElement(XName.Get("Longitude"), Longitude.Replace("°", "___").Replace("\0", string.Empty)));
            xToSave.Add(new XElement(XName.Get("Latitude"), Latitude.Replace("°", "___").Replace("\0", string.Empty)));
            // The serial and version fields store the values recorded for the tested device, not
            // the live DeviceSerial and DeviceVersion.
            xToSave.Add(new XElement(XName.Get("DeviceSerial"), DeviceSerialTestedForReportAndSaveToFile));
            xToSave.Add(new XElement(XName.Get("DeviceVersion"), DeviceVersionTestedForReportAndSaveToFile));
            xToSave.Add(new XElement(XName.Get("VersionOfHardware"), VersionOfHardware));
            xToSave.Add(new XElement(XName.Get("ADVersion"), ADVersion));
            xToSave.Add(new XElement(XName.Get("NumberOf100u"), NumberOf100u));
            xToSave.Add(new XElement(XName.Get("TestNear"), TestNear.GetXml()));
            xToSave.Add(new XElement(XName.Get("TestObjectInfo"), XRioData.TestObjectInfo.GetXml()));
            xToSave.Add(new XElement(XName.Get("CharacteristicViewData"), CharacteristicViewData.GetXml()));
            xToSave.Add(new XElement(XName.Get("SignalViewData"), SignalViewData.GetXml()));
            xToSave.Add(new XElement(XName.Get("VectorViewData"), VectorViewData.GetXml()));
            string xmlOftableLayout = "";
            // The main form layout is read from a file in AutoSaveFolder that is named after the
            // controller type. It is embedded as the string content of MainFormLayout, not as
            // child elements. When the file doesn't exist, the element is empty.
            if (System.IO.File.Exists(AutoSaveFolder + ControllerType + Constants.LayoutFileExtention))
            {
                xmlOftableLayout = XElement.Load(AutoSaveFolder + ControllerType + Constants.LayoutFileExtention).ToString();
            }
            else
            {
                xmlOftableLayout = "";
            }
            xToSave.Add(new XElement(XName.Get("MainFormLayout"), xmlOftableLayout));
            xToSave.Add(new XElement(XName.Get("AD9"), AD9));
            xToSave.Add(new XElement(XName.Get("AD10"), AD10));

            xToSave.Add(new XElement(XName.Get("WattFinalTime"), WattFinalTime));
            xToSave.Add(new XElement(XName.Get("WattStoreEValueintegral"), WattStoreEValueintegral));
            xToSave.Add(new XElement(XName.Get("WattCounterPuls"), WattCounterPuls));
            xToSave.Add(new XElement(XName.Get("VarFinalTime"), VarFinalTime));
            xToSave.Add(new XElement(XName.Get("VarStoreEValueintegral"), VarStoreEValueintegral));
            xToSave.Add(new XElement(XName.Get("VarCounterPuls"), VarCounterPuls));
            // Table layout elements are added last, after all the fixed fields.
            GetXmlOfTableLayout(xToSave);
            return xToSave;
        }
        /// <summary>
        /// Adds the show/hide layouts of the vector, signal and test-object tables from
        /// AutoSaveFolder. The vector and signal tables each have a screen layout and a report
        /// layout. Subclasses can override this to add or change tables.
        /// </summary>
        protected virtual void GetXmlOfTableLayout(XElement xToSave)
        {
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, "VectorView" + Constants.ShowHideTableFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, "VectorView" + Constants.ShowHideTableInReportFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, "SignalView" + Constants.ShowHideTableFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, "SignalView" + Constants.ShowHideTableInReportFileExtention);
            Utilities.GetGetXmlOfTable(xToSave, AutoSaveFolder, "TestObject" + Constants.ShowHideTableFileExtention);
        }
        #endregion
    }
}
