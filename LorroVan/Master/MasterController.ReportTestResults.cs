/*
 * Builds the hardware-configuration and test-result sections of a report from controller state.
 * The table methods share the RA_inputData buffer: each clears it, adds a header row and then data
 * rows, and passes it to Utilities.ReportAddTable_RowHeader1, whose result goes to
 * Add_Data_To_Array. Each call therefore overwrites whatever the previous table left in the
 * buffer. The signal-view methods return strings built by Utilities helpers instead of appending
 * them. The cursor table reads an optional XML file in AutoSaveFolder to choose its columns, and
 * GetFormatTypeOfSignal picks the number format for each signal's value and RMS cells.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Configuration;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using LorroVan.Room;
using System.Drawing;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {
        #region ReportForm
        /// <summary>
        /// Emits a fixed table of exactly eight contact rows, read from ContactDataList indices 0
        /// to 7. A list with fewer entries throws ArgumentOutOfRangeException. A contact whose
        /// Target is NOT_ACTIVE shows "Not Used" with "-" for its name; any other Target shows
        /// "Active" and the contact's Label.
        /// </summary>
        public void ___ReportForm_Hardware_Configuration_Binary_Analog_Inputs()
        {
            // Clearing is required because RA_inputData is shared by every table method here.
            // Without it, rows from the previously built table would be emitted again above this
            // one.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Number", "Active State", "Name" });
            RA_inputData.Add(new List<string>() { "Contact 1", HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[0].Label : "-" });
            RA_inputData.Add(new List<string>() { "Contact 2", HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[1].Label : "-" });
            RA_inputData.Add(new List<string>() { "Contact 3", HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[2].Label : "-" });
            RA_inputData.Add(new List<string>() { "Contact 4", HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[3].Label : "-" });
            RA_inputData.Add(new List<string>() { "Contact 5", HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[4].Label : "-" });
            RA_inputData.Add(new List<string>() { "Contact 6", HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[5].Label : "-" });
            RA_inputData.Add(new List<string>() { "Contact 7", HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[6].Label : "-" });
            RA_inputData.Add(new List<string>() { "Contact 8", HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.NOT_ACTIVE ? "Active" : "Not Used", HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.NOT_ACTIVE ? HardwareData.BinaryInputConfig.ContactDataList[7].Label : "-" });
            // The three widths match the three header columns. The numeric arguments and the flag
            // are passed to the helper unchanged.
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[3] { 150, 150, 150 }));
        }
        /// <summary>
        /// Works like the binary input table but has four rows, indices 0 to 3, and uses the
        /// boolean Active flag instead of comparing Target against NOT_ACTIVE.
        /// </summary>
        public void ___ReportForm_Hardware_Configuration_Binary_Outputs()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Number", "Active State", "Name" });
            // An inactive output hides its Label behind "-", so the name cell never shows a label
            // for an unused output.
            RA_inputData.Add(new List<string>() { "Binary 1", HardwareData.BinaryOutputConfig.ContactDataList[0].Active ? "Active" : "Not Used", HardwareData.BinaryOutputConfig.ContactDataList[0].Active ? HardwareData.BinaryOutputConfig.ContactDataList[0].Label : "-" });
            RA_inputData.Add(new List<string>() { "Binary 2", HardwareData.BinaryOutputConfig.ContactDataList[1].Active ? "Active" : "Not Used", HardwareData.BinaryOutputConfig.ContactDataList[1].Active ? HardwareData.BinaryOutputConfig.ContactDataList[1].Label : "-" });
            RA_inputData.Add(new List<string>() { "Binary 3", HardwareData.BinaryOutputConfig.ContactDataList[2].Active ? "Active" : "Not Used", HardwareData.BinaryOutputConfig.ContactDataList[2].Active ? HardwareData.BinaryOutputConfig.ContactDataList[2].Label : "-" });
            RA_inputData.Add(new List<string>() { "Binary 4", HardwareData.BinaryOutputConfig.ContactDataList[3].Active ? "Active" : "Not Used", HardwareData.BinaryOutputConfig.ContactDataList[3].Active ? HardwareData.BinaryOutputConfig.ContactDataList[3].Label : "-" });
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[3] { 150, 150, 150 }));
        }
        /// <summary>
        /// Emits a single data row for the DC input. It is driven entirely by the "VDC" application
        /// setting, not by HardwareData.
        /// </summary>
        public void ___ReportForm_Hardware_Configuration_Analog_DC_Input()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Active State", "Name", "Value" });
            // The row reads "Not Used" when the VDC setting is exactly the string "0". If the
            // key is missing, the value is null or empty, so the row also shows
            // "Not Used" and the value cell shows just "V".
            RA_inputData.Add(new List<string>() { string.IsNullOrEmpty(ConfigurationManager.AppSettings["VDC"]) || ConfigurationManager.AppSettings["VDC"] == "0" ? "Not Used" : "Active", "DC", ConfigurationManager.AppSettings["VDC"] + "V" });
            // The column widths are 150, 100 and 100, narrower than the binary tables for the last
            // two columns.
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[3] { 150, 100, 100 }));
        }
        /// <summary>
        /// Lists every reference returned by GetLinkRefrences in its returned order, but drops
        /// frequency items whose analog row is hidden. Visibility indices 0 to 11 map in order to
        /// Va1, Va2, Va3, Vb1, Vb2, Vb3, Ia1, Ia2, Ia3, Ib1, Ib2 and Ib3.
        /// </summary>
        public void ___ReportForm_Linked_XRIO_References()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Linked Item", "Link Path", "Value", "Link Status" });
            List<LinkToXRioReport> LPR = GetLinkRefrences();
            // Because && checks Contains first, Visibility[k] is read only for an item whose name
            // contains the matching text. The list therefore needs at least k+1 entries only when
            // such an item is present. For example, an item named "Ia3_Frequency" reads
            // Visibility[8], and the item is skipped if that entry is false.
            List<bool> Visibility = HardwareData.AnalogeRowVisibility;
            for (int i = 0; i < LPR.Count; i++)
            {
                // Contains is an ordinal, case-sensitive substring test, so any LinkedItem with
                // this text anywhere in it is affected. An item whose row is visible falls through
                // the remaining checks and is added.
                if (LPR[i].LinkedItem.Contains("Va1_Frequency") && !Visibility[0])
                    continue;
                if (LPR[i].LinkedItem.Contains("Va2_Frequency") && !Visibility[1])
                    continue;
                if (LPR[i].LinkedItem.Contains("Va3_Frequency") && !Visibility[2])
                    continue;
                if (LPR[i].LinkedItem.Contains("Vb1_Frequency") && !Visibility[3])
                    continue;
                if (LPR[i].LinkedItem.Contains("Vb2_Frequency") && !Visibility[4])
                    continue;
                if (LPR[i].LinkedItem.Contains("Vb3_Frequency") && !Visibility[5])
                    continue;
                if (LPR[i].LinkedItem.Contains("Ia1_Frequency") && !Visibility[6])
                    continue;
                if (LPR[i].LinkedItem.Contains("Ia2_Frequency") && !Visibility[7])
                    continue;
                if (LPR[i].LinkedItem.Contains("Ia3_Frequency") && !Visibility[8])
                    continue;
                if (LPR[i].LinkedItem.Contains("Ib1_Frequency") && !Visibility[9])
                    continue;
                if (LPR[i].LinkedItem.Contains("Ib2_Frequency") && !Visibility[10])
                    continue;
                if (LPR[i].LinkedItem.Contains("Ib3_Frequency") && !Visibility[11])
                    continue;
                // Items containing GLB_Frequency are excluded unconditionally, regardless of any
                // visibility entry.
                if (LPR[i].LinkedItem.Contains("GLB_Frequency"))
                    continue;
                RA_inputData.Add(new List<string> { LPR[i].LinkedItem, LPR[i].LinkPath, LPR[i].Value, LPR[i].Status });
            }
            // Four widths are given, one for each header column.
            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[4] { 300, 300, 100, 100 }));
        }
        /// <summary>
        /// Returns the concatenated output of Utilities.ReportAddImage for the main signal view
        /// followed by each visible diagram. Nothing is added to the report array; the caller uses
        /// the returned string.
        /// </summary>
        public string ___ReportForm_Test_Results_Time_Signal(string imagePath = "", string extention = "", bool checkExistFile = true)
        {
            // An empty or null imagePath falls back to this.ImagePath. No separator is inserted,
            // so the path must already end with one.
            imagePath = string.IsNullOrEmpty(imagePath) ? this.ImagePath : imagePath;
            // The file name is imagePath + "SignalViewMain" + extention + "." + ImageType. For
            // example, imagePath "out/", extention "_2" and ImageType "png" give
            // "out/SignalViewMain_2.png". checkExistFile is passed through to the helper
            // unchanged.
            string ret = Utilities.ReportAddImage(imagePath + "SignalViewMain" + extention + "." + ReportSettings.ReportForm.ReportDocumentSettings.ImageType, ReportSettings.ReportForm.ReportDocumentSettings.SignalViewImageWidth, checkExistFile);
            // Walks the integer values from 0 up to the member count of SignalViewDiagrams, cast
            // to the enum. StVw.ToString() puts the member name into the file name, or the number
            // if a value has no named member.
            for (SignalViewDiagrams StVw = 0; (int)StVw < EnumExtentions.Count(typeof(SignalViewDiagrams)); StVw++)
            {
                // Null entries and diagrams whose Visibility is false add nothing. Images
                // therefore appear in enum order, skipping hidden ones.
                if (SignalViewData.ZedgraphData[StVw] != null)
                    if (SignalViewData.ZedgraphData[StVw].Visibility)
                        ret += Utilities.ReportAddImage(imagePath + "SignalView" + StVw.ToString() + extention + "." + ReportSettings.ReportForm.ReportDocumentSettings.ImageType, ReportSettings.ReportForm.ReportDocumentSettings.SignalViewImageWidth, checkExistFile);
            }
            // When no diagram is visible, ret holds only the main image output.
            return ret;
        }
        /// <summary>
        /// Returns grid-style table markup for the cursor rows, or an empty string when there is
        /// nothing to show. The columns can be switched off through a settings file.
        /// </summary>
        public string ___ReportForm_Test_Results_Cursor_Data()
        {
            // Returns early when every one of cursors 1 to 3 is either hidden or still at its
            // default position: C1 at time 0, and C2 and C3 at Tmax. The difference rows are not
            // consulted here, so they are also omitted in that case even if their ShowTable flags
            // are set.
            if ((!SignalViewData.ShowTable_C1 || (SignalViewData.C1Time == 0)) && (!SignalViewData.ShowTable_C2 || (SignalViewData.C2Time == SignalViewData.Tmax)) && (!SignalViewData.ShowTable_C3 || (SignalViewData.C3Time == SignalViewData.Tmax)))
                return "";

            RA_inputData.Clear();
            // Every column starts as shown. The settings file, when present, can set any of them
            // to false or true.
            bool SVTime = true, SVSignal = true, SVValue = true, SVRMS = true, SVPhase = true, SVFrequency = true;
            // A missing file leaves all six optional columns shown.
            if (File.Exists(AutoSaveFolder + "SignalView" + Constants.ShowHideTableInReportFileExtention))
            {
                XDocument MyXmlDoc = XDocument.Load(AutoSaveFolder + "SignalView" + Constants.ShowHideTableInReportFileExtention);
                // Settings apply only when the document's first node is an element named
                // "SignalView". Each child element is visited in turn; unknown names are ignored,
                // and a later duplicate overwrites an earlier one. Boolean.Parse accepts "true" or
                // "false" in any letter case and throws FormatException on any other text.
                if (((XElement)MyXmlDoc.FirstNode).Name.ToString() == "SignalView")
                    for (XElement Myval = (XElement)((XElement)MyXmlDoc.FirstNode).FirstNode; Myval != null; Myval = (XElement)Myval.NextNode)
                        switch (Myval.Name.LocalName)
                        {
                            case "Time":
                                SVTime = Boolean.Parse(Myval.Value);
                                break;
                            case "Signal":
                                SVSignal = Boolean.Parse(Myval.Value);
                                break;
                            case "Value":
                                SVValue = Boolean.Parse(Myval.Value);
                                break;
                            case "RMS":
                                SVRMS = Boolean.Parse(Myval.Value);
                                break;
                            case "Phase":
                                SVPhase = Boolean.Parse(Myval.Value);
                                break;
                            case "Frequency":
                                SVFrequency = Boolean.Parse(Myval.Value);
                                break;
                        }
            }

            // The header columns are added in a fixed order. Each data row and the ColWid list
            // below use the same order and the same flags. A change to one must be mirrored in all
            // three, or the cells will shift under the wrong headings.
            List<string> row = new List<string>() { "Name" };
            if (SVTime) row.Add("Time");
            if (SVSignal) row.Add("Signal");
            if (SVValue) row.Add("Value");
            if (SVRMS) row.Add("RMS");
            if (SVPhase) row.Add("Phase");
            if (SVFrequency) row.Add("Frequency");
            RA_inputData.Add(row);

            // The Signal cell shows "<No Signal>" when signalnumber1 equals Constants.NoneSignal.
            // Value and RMS take their format from the signal via GetFormatTypeOfSignal, while
            // Phase and Frequency always use Double4_10 and Double4_18. The last argument of
            // ToContentString is passed as given.
            if (SignalViewData.ShowTable_C1)
            {
                row = new List<string>() { "Cursor 1" };
                if (SVTime) row.Add(Utilities.ToContentString(SignalViewData.C1Time, FormatTypes.Double6_14, GlobalSetting, "n\u0007"));
                if (SVSignal) row.Add(SignalViewData.signalnumber1 == Constants.NoneSignal ? "<No Signal>" : SignalViewData.signalnumber1);
                if (SVValue) row.Add(Utilities.ToContentString(SignalViewData.C1Value, GetFormatTypeOfSignal(SignalViewData.signalnumber1), GlobalSetting, "n/a"));
                if (SVRMS) row.Add(Utilities.ToContentString(SignalViewData.C1RMS, GetFormatTypeOfSignal(SignalViewData.signalnumber1), GlobalSetting, "n/a"));
                if (SVPhase) row.Add(Utilities.ToContentString(SignalViewData.C1Phase, FormatTypes.Double4_10, GlobalSetting, "n/a"));
                if (SVFrequency) row.Add(Utilities.ToContentString(SignalViewData.C1Frequency, FormatTypes.Double4_18, GlobalSetting, "n/a"));
                RA_inputData.Add(row);
            }
            // Same layout as Cursor 1, built from the C2 fields and signalnumber2.
            if (SignalViewData.ShowTable_C2)
            {
                row = new List<string>() { "Cursor 2" };
                if (SVTime) row.Add(Utilities.ToContentString(SignalViewData.C2Time, FormatTypes.Double6_14, GlobalSetting, "n\u0007"));
                if (SVSignal) row.Add(SignalViewData.signalnumber2 == Constants.NoneSignal ? "<No Signal>" : SignalViewData.signalnumber2);
                if (SVValue) row.Add(Utilities.ToContentString(SignalViewData.C2Value, GetFormatTypeOfSignal(SignalViewData.signalnumber2), GlobalSetting, "n/a"));
                if (SVRMS) row.Add(Utilities.ToContentString(SignalViewData.C2RMS, GetFormatTypeOfSignal(SignalViewData.signalnumber2), GlobalSetting, "n/a"));
                if (SVPhase) row.Add(Utilities.ToContentString(SignalViewData.C2Phase, FormatTypes.Double4_10, GlobalSetting, "n/a"));
                if (SVFrequency) row.Add(Utilities.ToContentString(SignalViewData.C2Frequency, FormatTypes.Double4_18, GlobalSetting, "n/a"));
                RA_inputData.Add(row);
            }
            // Here the Signal cell shows "<No Signal>" when signalnumber3 is the empty string
            // rather than when it equals Constants.NoneSignal.
            if (SignalViewData.ShowTable_C3)
            {
                row = new List<string>() { "Cursor 3" };
                if (SVTime) row.Add(Utilities.ToContentString(SignalViewData.C3Time, FormatTypes.Double6_14, GlobalSetting, "n\u0007"));
                if (SVSignal) row.Add(SignalViewData.signalnumber3 == "" ? "<No Signal>" : SignalViewData.signalnumber3);
                if (SVValue) row.Add(Utilities.ToContentString(SignalViewData.C3Value, GetFormatTypeOfSignal(SignalViewData.signalnumber3), GlobalSetting, "n/a"));
                if (SVRMS) row.Add(Utilities.ToContentString(SignalViewData.C3RMS, GetFormatTypeOfSignal(SignalViewData.signalnumber3), GlobalSetting, "n/a"));
                if (SVPhase) row.Add(Utilities.ToContentString(SignalViewData.C3Phase, FormatTypes.Double4_10, GlobalSetting, "n/a"));
                if (SVFrequency) row.Add(Utilities.ToContentString(SignalViewData.C3Frequency, FormatTypes.Double4_18, GlobalSetting, "n/a"));
                RA_inputData.Add(row);
            }
            // The "C2 - C1 " row is filled from the C4 fields and signalnumber4. The label carries
            // a trailing space.
            if (SignalViewData.ShowTable_C2C1)
            {
                row = new List<string>() { "C2 - C1 " };
                if (SVTime) row.Add(Utilities.ToContentString(SignalViewData.C4Time, FormatTypes.Double6_14, GlobalSetting, "n\u0007"));
                if (SVSignal) row.Add(SignalViewData.signalnumber4 == "" ? "<No Signal>" : SignalViewData.signalnumber4);
                if (SVValue) row.Add(Utilities.ToContentString(SignalViewData.C4Value, GetFormatTypeOfSignal(SignalViewData.signalnumber4), GlobalSetting, "n/a"));
                if (SVRMS) row.Add(Utilities.ToContentString(SignalViewData.C4RMS, GetFormatTypeOfSignal(SignalViewData.signalnumber4), GlobalSetting, "n/a"));
                if (SVPhase) row.Add(Utilities.ToContentString(SignalViewData.C4Phase, FormatTypes.Double4_10, GlobalSetting, "n/a"));
                if (SVFrequency) row.Add(Utilities.ToContentString(SignalViewData.C4Frequency, FormatTypes.Double4_18, GlobalSetting, "n/a"));
                RA_inputData.Add(row);
            }
            // The "C3 - C2 " row uses the C5 fields. Like Cursor 3, it treats an empty
            // signalnumber5 as no signal.
            if (SignalViewData.ShowTable_C3C2)
            {
                row = new List<string>() { "C3 - C2 " };
                if (SVTime) row.Add(Utilities.ToContentString(SignalViewData.C5Time, FormatTypes.Double6_14, GlobalSetting, "n\u0007"));
                if (SVSignal) row.Add(SignalViewData.signalnumber5 == "" ? "<No Signal>" : SignalViewData.signalnumber5);
                if (SVValue) row.Add(Utilities.ToContentString(SignalViewData.C5Value, GetFormatTypeOfSignal(SignalViewData.signalnumber5), GlobalSetting, "n/a"));
                if (SVRMS) row.Add(Utilities.ToContentString(SignalViewData.C5RMS, GetFormatTypeOfSignal(SignalViewData.signalnumber5), GlobalSetting, "n/a"));
                if (SVPhase) row.Add(Utilities.ToContentString(SignalViewData.C5Phase, FormatTypes.Double4_10, GlobalSetting, "n/a"));
                if (SVFrequency) row.Add(Utilities.ToContentString(SignalViewData.C5Frequency, FormatTypes.Double4_18, GlobalSetting, "n/a"));
                RA_inputData.Add(row);
            }
            // The "C1 - C3 " row uses the C6 fields and compares signalnumber6 with
            // Constants.NoneSignal.
            if (SignalViewData.ShowTable_C1C3)
            {
                row = new List<string>() { "C1 - C3 " };
                if (SVTime) row.Add(Utilities.ToContentString(SignalViewData.C6Time, FormatTypes.Double6_14, GlobalSetting, "n\u0007"));
                if (SVSignal) row.Add(SignalViewData.signalnumber6 == Constants.NoneSignal ? "<No Signal>" : SignalViewData.signalnumber6);
                if (SVValue) row.Add(Utilities.ToContentString(SignalViewData.C6Value, GetFormatTypeOfSignal(SignalViewData.signalnumber6), GlobalSetting, "n/a"));
                if (SVRMS) row.Add(Utilities.ToContentString(SignalViewData.C6RMS, GetFormatTypeOfSignal(SignalViewData.signalnumber6), GlobalSetting, "n/a"));
                if (SVPhase) row.Add(Utilities.ToContentString(SignalViewData.C6Phase, FormatTypes.Double4_10, GlobalSetting, "n/a"));
                if (SVFrequency) row.Add(Utilities.ToContentString(SignalViewData.C6Frequency, FormatTypes.Double4_18, GlobalSetting, "n/a"));
                RA_inputData.Add(row);
            }
            // There is one width per header column, added under the same flags. The name column
            // gets 80, Signal gets 250, and each numeric column gets -80; the sign is passed to
            // the helper as is. With all flags true this gives seven widths, and turning off Phase
            // and Frequency leaves five.
            List<int> ColWid = new List<int>() { 80 };
            if (SVTime) ColWid.Add(-80);
            if (SVSignal) ColWid.Add(250);
            if (SVValue) ColWid.Add(-80);
            if (SVRMS) ColWid.Add(-80);
            if (SVPhase) ColWid.Add(-80);
            if (SVFrequency) ColWid.Add(-80);
            // The three colors and the 0 are passed to the grid helper unchanged.
            return Utilities.ReportAddTable_RowHeaderColumnHeaderGridStyle(RA_inputData, Color.Silver, Color.Silver, Color.LightYellow, 0, ColWid.ToArray());
        }

        /// <summary>
        /// Chooses the number format for a signal's value and RMS cells. For a "Calculated" signal,
        /// the result depends on which operation the name refers to and on the kinds of its two
        /// operand signals. Any other name is decided by its prefix.
        /// </summary>
        private FormatTypes GetFormatTypeOfSignal(string signalName)
        {
            // This default is returned when a Calculated name matches none of the operand cases
            // below, for example when both operands have digital and analog indices of -1.
            FormatTypes formatType = FormatTypes.Undefined_52;
            // Names without "Calculated" skip to the last two branches. For example, "Va1" starts
            // with "V" and gets Double9; "Ia1" contains neither "V" at the start nor "mV" and gets
            // Double. Both tests are case-sensitive.
            if (signalName.Contains("Calculated"))
            {
                // The operation index defaults to 0 when no description matches.
                int operationIndex = 0;
                // The descriptions are tested in the order Z, P, Q, Power, and the first one found
                // in the name wins. A name containing both the Z and P descriptions maps to index
                // 4. The list must have at least five entries for index 4 to be valid.
                if (signalName.Contains(CalculatedTypes.Z.GetDescription()))
                    operationIndex = 4;
                else if (signalName.Contains(CalculatedTypes.P.GetDescription()))
                    operationIndex = 3;
                else if (signalName.Contains(CalculatedTypes.Q.GetDescription()))
                    operationIndex = 2;
                else if (signalName.Contains(CalculatedTypes.Power.GetDescription()))
                    operationIndex = 1;
                else if (signalName.Contains(CalculatedTypes.Power.GetDescription()))
                    operationIndex = 0;
                // A value of -1 means the operand has no digital or no analog signal. When either
                // operand has a digital signal, this block decides the format. Otherwise the three
                // analog-only tests follow: both analog below AnalogVoltageOutputCount gives
                // Double9; first below and second at or above gives Undefined_0; both at or above
                // gives Double. First at or above with second below matches none of these and
                // keeps Undefined_52.
                if (SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Digital != -1 || SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Digital != -1)
                {
                    // Both operands digital gives Double9. Otherwise, one operand with an analog
                    // index below AnalogVoltageOutputCount gives Double9, and one at or above it
                    // gives Undefined_0. For example, with Signals[0] digital 2 and Signals[1]
                    // analog 0 below the count, the second test gives Double9. If the non-digital
                    // operand also has analog -1, the format stays Undefined_52.
                    if (SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Digital != -1 && SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Digital != -1)
                        formatType = FormatTypes.Double9;
                    else if ((SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog < Constants.AnalogVoltageOutputCount) ||
                             (SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog < Constants.AnalogVoltageOutputCount))
                        formatType = FormatTypes.Double9;
                    else if ((SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog >= Constants.AnalogVoltageOutputCount) ||
                             (SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog >= Constants.AnalogVoltageOutputCount))
                        formatType = FormatTypes.Undefined_0;
                }
                else if (SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog < Constants.AnalogVoltageOutputCount &&
                         SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog < Constants.AnalogVoltageOutputCount)
                    formatType = FormatTypes.Double9;
                else if (SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog < Constants.AnalogVoltageOutputCount &&
                         SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog >= Constants.AnalogVoltageOutputCount)
                    formatType = FormatTypes.Undefined_0;
                else if (SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[0].Operation_Signal_Analog >= Constants.AnalogVoltageOutputCount &&
                         SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog != -1 && SignalViewData.OperationList[operationIndex].Signals[1].Operation_Signal_Analog >= Constants.AnalogVoltageOutputCount)
                    formatType = FormatTypes.Double
                        ;
            }
            else if (signalName.StartsWith("V") || signalName.Contains("mV"))
                formatType = FormatTypes.Double9;
            else
                formatType = FormatTypes.Double;
            // The result is fed straight into ToContentString for the Value and RMS cells of the
            // cursor table.
            return formatType;
        }
        #endregion
    }
}
