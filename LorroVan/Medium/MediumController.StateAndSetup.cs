/*
 * Part of the medium test controller: it turns the prefault frame's trigger settings and the
 * hardware binary-input setup into a report table, and assembles per-point vector and signal view
 * sections for search results. It also holds the controller's per-fault-type tables and the
 * selection and status queries over them, its initialisation order and the copying of table layout
 * files. Most report and status members read the DataTable chosen by FaultType from each list, and
 * the report helpers share the RA_inputData buffer and the RA_counter heading counters with the
 * rest of the controller.
 */
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using QuareLia.Extra;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using QuareLia.ComponentModel;

namespace LorroVan.Medium
{
    public partial class MediumController : Master.MasterController
    {

        /// <summary>
        /// Builds the trigger-details table as rows of strings in RA_inputData: a header row, a
        /// trigger logic row, an optional binary input row and a minimum-time row, each taken from
        /// the prefault frame, then hands the rows to the report table builder.
        /// </summary>
        public void  ___ReportForm_Test_Settings_Trigger_Details()
        {
            // RA_inputData is a shared buffer, so it is emptied first; otherwise rows from an
            // earlier report section would end up in this table.
            RA_inputData.Clear();
            this.RA_inputData.Add(new List<string>() { "Title", "Details" });

            List<string> TriggerLogic = new List<string>();
            TriggerLogic.Add("Trigger Logic");

            // Three outcomes: with trigger details enabled the logic is shown, or a non-breaking
            // space when the binary trigger is excluded; with only the settings checked a "-" is
            // shown; otherwise the row keeps just its title cell.
            if (TestNear.FrameList[Constants.IndexFramePrefault].Test_Settings.State_Group.Trigger_Details)
            {
                if (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger)
                    TriggerLogic.Add(TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Logic.ToString());
                else
                    TriggerLogic.Add("\u00A0");

            }
            else if (TestNear.FrameList[Constants.IndexFramePrefault].Test_Settings._checked)
                TriggerLogic.Add("-");

            // The row is added in every case, so when neither flag is set the table still gets a
            // one-cell "Trigger Logic" row.
            this.RA_inputData.Add(TriggerLogic);

            string triggerDetails;
            

            // The binary input row appears only when at least one of the first eight contacts has
            // a target; this requires ContactDataList to hold at least eight entries.
            if (HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.NoTarget ||
                HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.NoTarget ||
                HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.NoTarget ||
                HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.NoTarget ||
                HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.NoTarget ||
                HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.NoTarget ||
                HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.NoTarget ||
                HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.NoTarget
                )
            {
                List<string> TriggerLine = new List<string>();

               // Left cell: a bold heading, a blank line, then one "Cn: label" line for each
               // contact that has a target, in contact order. For example, with only contacts 1
               // and 3 targeted and labelled A and B this gives "<b>Binary Input</b>\n\nC1: A\nC3:
               // B\n".
               triggerDetails = "<b>Binary Input</b>" +
                                 "\n\n" +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.NoTarget) ? "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.NoTarget) ? "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.NoTarget) ? "C3: " + HardwareData.BinaryInputConfig.ContactDataList[2].Label + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.NoTarget) ? "C4: " + HardwareData.BinaryInputConfig.ContactDataList[3].Label + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.NoTarget) ? "C5: " + HardwareData.BinaryInputConfig.ContactDataList[4].Label + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.NoTarget) ? "C6: " + HardwareData.BinaryInputConfig.ContactDataList[5].Label + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.NoTarget) ? "C7: " + HardwareData.BinaryInputConfig.ContactDataList[6].Label + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.NoTarget) ? "C8: " + HardwareData.BinaryInputConfig.ContactDataList[7].Label + "\n" : "");

                // Each appended line ends with "\n", and the check above guarantees at least one
                // line, so removing the last character strips exactly the trailing newline.
                TriggerLine.Add(triggerDetails.Substring(0, triggerDetails.Length - 1));

                // Right cell: it starts with "\n\n" so its lines sit level with the contact lines
                // after the left cell's heading and blank line. Each targeted contact gets its
                // condition description, or "-" when the binary trigger is not included or that
                // contact's condition is NoSignal, so both cells have one line per targeted
                // contact in the same order.
                triggerDetails = "\n\n" +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[0].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C00] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C00].GetDescription() : "-") + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[1].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C01] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C01].GetDescription() : "-") + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[2].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C02] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C02].GetDescription() : "-") + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[3].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C03] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C03].GetDescription() : "-") + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[4].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C04] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C04].GetDescription() : "-") + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[5].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C05] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C05].GetDescription() : "-") + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[6].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C06] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C06].GetDescription() : "-") + "\n" : "") +
                                 ((HardwareData.BinaryInputConfig.ContactDataList[7].Target != BinaryInputContactTargets.NoTarget) ? (TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.IncludeBinaryTrigger && TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C07] != TriggerConditions.NoSignal ? TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.Conditions[Constants.C07].GetDescription() : "-") + "\n" : "")
                                 ;

                // Same trailing-newline trim as the left cell; at least one contact line exists
                // here too.
                TriggerLine.Add(triggerDetails.Substring(0, triggerDetails.Length - 1));
              
                this.RA_inputData.Add(TriggerLine);
            }

            List<string> TriggerLogicMinimumTime = new List<string>();
            TriggerLogicMinimumTime.Clear();
            TriggerLogicMinimumTime.Add("Trigger Logic Minimum Time");

            // Unlike the logic row, the minimum time is shown whenever trigger details are
            // enabled, even when the binary trigger is excluded.
            if (TestNear.FrameList[Constants.IndexFramePrefault].Test_Settings.State_Group.Trigger_Details)
                TriggerLogicMinimumTime.Add(TestNear.FrameList[Constants.IndexFramePrefault].TriggerSetting.TriggerLogicMinimumTime.ToString());
            else if (TestNear.FrameList[Constants.IndexFramePrefault].Test_Settings._checked)
                TriggerLogicMinimumTime.Add("-");

            // As with the logic row, this row is added even when it holds only its title.
            this.RA_inputData.Add(TriggerLogicMinimumTime);

            // The rows go to the table builder together with one integer per column, 150 and -150.
            this.Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new List<int>{ 150,-150 }.ToArray()));
        }

        /// <summary>
        /// Returns report HTML for one search point's vector view: a numbered heading followed by
        /// every stored vector view entry whose key matches the fault type, row, set and point.
        /// </summary>
        public string ___ReportForm_TestResults_SearchTest_SearchShots_Vectorview(int FaultTypeIndex, int rowIndex, int folkIndex, int pointnumber)
        {
            // Set and point indexes are zero-based and shown one-based; for example folkIndex 0
            // and pointnumber 3 appear as "Set number: 1 Point number: 4". The counters are passed
            // by ref so this heading advances the numbering shared with the rest of the report.
            var reportHtml = Utilities.ReportAddHeader("Vector view of Set number: <b>" + (folkIndex + 1).ToString() + "</b> Point number: <b>" + (pointnumber + 1).ToString() + "</b>", LevelIncludeNumber.H6, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            // Every matching entry is appended in list order, so duplicates all appear; when
            // nothing matches only the heading is returned.
            for (int x = 0; x < VectorViewTableForReport.Count; x++)
            {
                // A view is matched by substring on the key
                // "VectorviewSearch{fault}_{row}_{set}_{point}". For example, fault 1, row 2, set
                // 0 and point 3 give "VectorviewSearch1_2_0_3". A match followed by a further
                // digit, such as row 2, set 0, point 31, belongs to another point and is skipped.
                if (Regex.IsMatch(VectorViewTableForReport[x], "Vectorview" +"Search"+ FaultTypeIndex.ToString() +"_"+ rowIndex.ToString()+"_" + folkIndex.ToString()+"_" + pointnumber.ToString() + @"(?!\d)"))
                {
                    reportHtml = reportHtml + VectorViewTableForReport[x];
                }
            }
            return reportHtml;
        }

        /// <summary>
        /// Returns report HTML for one search point's signal view: a numbered heading followed by
        /// the time-signal section for that point.
        /// </summary>
        public string ___ReportForm_TestResults_SearchTest_SearchShots_Signalview(int FaultTypeIndex, int rowIndex, int folkIndex, int pointnumber)
        {
            // Heading built the same way as in the vector view, with one-based set and point
            // numbers and shared heading counters.
            var reportHtml = Utilities.ReportAddHeader("Signal view of Set number: <b>" + (folkIndex + 1).ToString() + "</b> Point number: <b>" + (pointnumber + 1).ToString() + "</b>", LevelIncludeNumber.H6, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            // The point key is "Search{fault}_{row}_{set}_{point}", the same key format as the
            // vector view without its "Vectorview" prefix; for example fault 1, row 2, set 0,
            // point 3 give "Search1_2_0_3".
            reportHtml = reportHtml + ___ReportForm_Test_Results_Time_Signal("", "Search" + FaultTypeIndex.ToString() + "_" + rowIndex.ToString() + "_" + folkIndex.ToString() + "_" + pointnumber.ToString(), true);

            return reportHtml;
        }

        /// <summary>
        /// The base package ending runs first; the cursor shape is then recalculated only for a
        /// single test whose type has been set to something other than the default.
        /// </summary>
        public override void EndTestPackage()
        {
            base.EndTestPackage();

            if (SingleTestType != default(TestTypes) && IsSingleTest)
                CalculateMagneticCursorShape_Normal(false);
        }

        /// <summary>
        /// Passes both optional arguments straight to the base controller and adds no setup of its
        /// own; the table data is filled later through InitialData.
        /// </summary>
        public MediumController(VccArgumentSwitch vccSwitch = null, InitialControllerTypes initialControllerType = default(InitialControllerTypes))
            : base(vccSwitch, initialControllerType)
        {
        }

        ~MediumController()
        {
        }

        /// <summary>
        /// Each of these lists holds one DataTable per fault type, indexed by FaultType in the
        /// accessors and status queries below; each row keeps its test element in the colObject
        /// column.
        /// </summary>
        [PropertyDescription("Shot", "", "colObject")]
        public List<DataTable> DtblShot { get; set; }

        [PropertyDescription("Check", "", "colObject")]
        public List<DataTable> DtblCheck { get; set; }

        [PropertyDescription("Search", "", "colObject")]
        public List<DataTable> DtblSearch { get; set; }

        [PropertyDescription("PD", "", "colObject")]
        public List<DataTable> DtblPD { get; set; }

        [PropertyDescription("Stability", "", "colObject")]
        public List<DataTable> DtblStability { get; set; }

        [PropertyDescription("Function", "", "colObject")]
        public List<DataTable> DtblFunction { get; set; }

        public List<Boolean> SequenceFaultTypeManualSelection { get; set; }

        /// <summary>
        /// Unlike the other table accessors, this one has no null guard, so DtblShot must be set
        /// and FaultType must be a valid index before it is read.
        /// </summary>
        public DataTable ShotTable { get { return DtblShot[FaultType]; } }

        /// <summary>
        /// These return null when their list is unset, but still expect FaultType to be a valid
        /// index into a list that is set.
        /// </summary>
        public DataTable CheckTable { get { if (DtblCheck == null) return null; else return DtblCheck[FaultType]; } }
        public DataTable SearchTable { get { if (DtblSearch == null) return null; else return DtblSearch[FaultType]; } }
        public DataTable PDTable { get { if (DtblPD == null) return null; else return DtblPD[FaultType]; } }
        public DataTable StabilityTable { get { if (DtblStability == null) return null; else return DtblStability[FaultType]; } }
        public DataTable FunctionTable { get { if (DtblFunction == null) return null; else return DtblFunction[FaultType]; } }

        public int ShotSelectedIndex { get; set; }
        public int CheckSelectedIndex { get; set; }
        public int SearchSelectedIndex { get; set; }
        public int PDSelectedIndex { get; set; }
        public int StabilitySelectedIndex { get; set; }
        public int FunctionSelectedIndex { get; set; }

        public int triggerOnIndexOfPickupTrip { get; set; }

        public bool SpacekeyIsActive { get; set; }

        public bool IgnoreToAllSearchLinesFromOldFiles { get; set; }

        public TestViewTabs TestViewSelectedTab { get; set; }

        public FaultInceptionModels FaultInceptionModel { get; set; }
        public TimeRefrences TimeReference { get; set; }

        public bool IsActiveDCOffsett { get; set; }
        public bool IsVoltageEnable { get; set; }
        public bool IsVoltageVBEnable { get; set; }

        public List<string> HarmonicOrders { get; set; }
        public int HarmonicIndex { get; set; }
        public bool Harmonic_AddSignal { get; set; }

        public bool PreFaultCurrentAmplitudeIsFixedCurrent { get; set; }
        
        public bool PreFaultCurrentAngleIsFixedAngle { get; set; }

        /// <summary>
        /// Static output uses the prefault frame, the same frame the trigger report reads.
        /// </summary>
        public override int StaticOutputFrameIndex { get { return Constants.IndexFramePrefault; } }

        public List<Double> AddfaultTypeAndAngle { get; set; }
        public int Pointnumber { get; set; }
        public int FolkNumber { get; set; }
        public bool ShotPassedOnlyActInZone { get; set; }
        public bool TestPassedOnlyActInZones { get; set; }

        /// <summary>
        /// This controller always reports that it has a prefault stage.
        /// </summary>
        public override bool HavePrefault { get { return true; } }

        /// <summary>
        /// True as soon as one selected row of the current fault type's table is Not_Tested. A
        /// missing list or table, or an empty selection, gives false. The single-line if governs
        /// the whole loop, and the final return false is reached in every other case.
        /// </summary>
        public bool HaveNotTestedShotTest { get { if (DtblShot != null && DtblShot[FaultType] != null && SelectedShotRows.Count > 0)  for (int x = 0; x < SelectedShotRows.Count; x++) { if (((BaseTestPointElement)DtblShot[FaultType].Rows[SelectedShotRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State == TestState.Not_Tested) return true; }  return false; } }
        /// <summary>
        /// Check and Search rows hold line elements, while Shot, PD and Stability rows hold point
        /// elements, so the cast differs; each query reads only the row's own state.
        /// </summary>
        public bool HaveNotTestedCheckTest { get { if (DtblCheck != null && DtblCheck[FaultType] != null  && SelectedCheckRows.Count > 0)  for (int x = 0; x < SelectedCheckRows.Count; x++) { if (((BaseTestLineElement)DtblCheck[FaultType].Rows[SelectedCheckRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State == TestState.Not_Tested) return true; }  return false; } }
        public bool HaveNotTestedSearchTest { get { if (DtblSearch != null && DtblSearch[FaultType] != null && SelectedSearchRows.Count > 0)  for (int x = 0; x < SelectedSearchRows.Count; x++) { if (((BaseTestLineElement)DtblSearch[FaultType].Rows[SelectedSearchRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State == TestState.Not_Tested) return true; }  return false; } }
        public bool HaveNotTestedPDTest { get { if (DtblPD != null && DtblPD[FaultType] != null && SelectedPDRows.Count > 0)  for (int x = 0; x < SelectedPDRows.Count; x++) { if (((BaseTestPointElement)DtblPD[FaultType].Rows[SelectedPDRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State == TestState.Not_Tested) return true; }  return false; } }
        public bool HaveNotTestedStabilityTest { get { if (DtblStability != null && DtblStability[FaultType] != null && SelectedStabilityRows.Count > 0)  for (int x = 0; x < SelectedStabilityRows.Count; x++) { if (((BaseTestPointElement)DtblStability[FaultType].Rows[SelectedStabilityRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State == TestState.Not_Tested) return true; }  return false; } }

        /// <summary>
        /// True when any selected row has a state other than Not_Tested or Skip, meaning at least
        /// one result exists; a missing table or empty selection gives false.
        /// </summary>
        public bool HaveResultShotTest { get { if (DtblShot != null && DtblShot[FaultType] != null && SelectedShotRows.Count > 0) { for (int x = 0; x < SelectedShotRows.Count; x++) { var _state = ((BaseTestPointElement)DtblShot[FaultType].Rows[SelectedShotRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip)) return true; } }  return false; } }
        /// <summary>
        /// For Check rows the states come from the points of the row's first set only
        /// (TestFolks[0]), not from the row's own state.
        /// </summary>
        public bool HaveResultCheckTest { get { if (DtblCheck != null && DtblCheck[FaultType] != null && SelectedCheckRows.Count > 0) { for (int x = 0; x < SelectedCheckRows.Count; x++) { var rowElement = (BaseTestLineElement)DtblCheck[FaultType].Rows[SelectedCheckRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]; for (int n = 0; n < rowElement.TestFolks[0].TestPointElements.Count; n++) { var _state = rowElement.TestFolks[0].TestPointElements[n].State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip)) return true; } } }  return false; } }
        /// <summary>
        /// For Search rows every point of every set is checked, so one tested point anywhere in a
        /// selected row is enough to return true.
        /// </summary>
        public bool HaveResultSearchTest { get { if (DtblSearch != null && DtblSearch[FaultType] != null && SelectedSearchRows.Count > 0) { for (int x = 0; x < SelectedSearchRows.Count; x++) { var rowElement = (BaseTestLineElement)DtblSearch[FaultType].Rows[SelectedSearchRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]; for (int f = 0; f < rowElement.TestFolks.Count; f++) { for (int n = 0; n < rowElement.TestFolks[f].TestPointElements.Count; n++) { var _state = rowElement.TestFolks[f].TestPointElements[n].State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip)) return true; } } } }  return false; } }
        public bool HaveResultPDTest { get { if (DtblPD != null && DtblPD[FaultType] != null && SelectedPDRows.Count > 0)	for (int x = 0; x < SelectedPDRows.Count; x++)	{ var _state = ((BaseTestPointElement)DtblPD[FaultType].Rows[SelectedPDRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip)) return true; }  return false; } }
        public bool HaveResultStabilityTest { get { if (DtblStability != null && DtblStability[FaultType] != null && SelectedStabilityRows.Count > 0) for (int x = 0; x < SelectedStabilityRows.Count; x++) { var _state = ((BaseTestPointElement)DtblStability[FaultType].Rows[SelectedStabilityRows[x]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip)) return true; }  return false; } }
        
        /// <summary>
        /// Failure queries scan every row of the table, not just the selected ones. For Shot, Check
        /// and Search any state other than Not_Tested, Skip or Passed counts as a failure.
        /// </summary>
        public bool HaveFaildShotTest { get { if (DtblShot != null && DtblShot[FaultType] != null && DtblShot[FaultType].Rows.Count > 0) { for (int x = 0; x < DtblShot[FaultType].Rows.Count; x++) { var _state = ((BaseTestPointElement)DtblShot[FaultType].Rows[x][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip) && (_state != TestState.Passed)) return true; } }  return false; } }
        public bool HaveFaildCheckTest { get { if (DtblCheck != null && DtblCheck[FaultType] != null && DtblCheck[FaultType].Rows.Count > 0) { for (int x = 0; x < DtblCheck[FaultType].Rows.Count; x++) { var _state = ((BaseTestLineElement)DtblCheck[FaultType].Rows[x][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip) && (_state != TestState.Passed)) return true; } }  return false; } }
        public bool HaveFaildSearchTest { get { if (DtblSearch != null && DtblSearch[FaultType] != null && DtblSearch[FaultType].Rows.Count > 0) { for (int x = 0; x < DtblSearch[FaultType].Rows.Count; x++) { var _state = ((BaseTestLineElement)DtblSearch[FaultType].Rows[x][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State; if ((_state != TestState.Not_Tested) && (_state != TestState.Skip) && (_state != TestState.Passed)) return true; } }  return false; } }
        /// <summary>
        /// PD and Stability count a row only when its state is exactly Failed, so other non-passed
        /// states do not make these return true.
        /// </summary>
        public bool HaveFaildPDTest { get { if (DtblPD != null && DtblPD[FaultType] != null && DtblPD[FaultType].Rows.Count > 0) { for (int x = 0; x < DtblPD[FaultType].Rows.Count; x++) { if (((BaseTestPointElement)DtblPD[FaultType].Rows[x][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State == TestState.Failed) return true; } }  return false; } }
        public bool HaveFaildStabilityTest { get { if (DtblStability != null && DtblStability[FaultType] != null && DtblStability[FaultType].Rows.Count > 0) { for (int x = 0; x < DtblStability[FaultType].Rows.Count; x++) { if (((BaseTestPointElement)DtblStability[FaultType].Rows[x][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).State == TestState.Failed) return true; } }  return false; } }

        public bool PDPauseBeforeStart { get; set; }
        public bool PDPauseBeforeStartApplied { get; set; }

        public bool FirstRunPickUpDropOff { get; set; }

        public bool PassIfGetAnyTrip { get; set; }

        public MaxFaultTimeTypes MaxFaultTimeType { get; set; }

        public bool DCDecay_AddSignal { get; set; }
        public bool ShowPanelPickupDropOffInformation { get; set; }

        public LinkToXRioManager linkManager { get; set; }

        /// <summary>
        /// Sets up a new controller: base initialisation, then the prefault test object, view and
        /// report data sources, curve and harmonic lists, a full refresh, and finally default
        /// values for the tab and pass-rule flags.
        /// </summary>
        public override void InitialData(NewArgumentParameters newArgument)
        {
            // CurrentFrameIndex is already 1 when base.InitialData runs.
            CurrentFrameIndex = 1;

            base.InitialData(newArgument);

            // TestNear must exist before its frames are updated for the hardware, so these two
            // calls keep this order.
            InitTestNear();
            TestNear.UpdateFramesHardwareChange();
            InitSignalViewSaveLoad();
            UpdateShowActualSignalsInDiagrams();
            InitZTdiagramSaveLoad();
            InitDataSourcesAndVariables();
            OnReportBrowseCustomChange();

            InitImpedanceViewCurveList();
            UpdateHarmonicList();

            // RefreshAll runs before the flag defaults below are assigned, so it sees whatever
            // values those properties held before this call.
            RefreshAll();

            // These defaults are set last on every initialisation: the Shot tab is selected and
            // the pass rules, voltage enable and first-run flags are switched off.
            TestViewSelectedTab = TestViewTabs.Shot;

            ShotPassedOnlyActInZone = false;

            TestPassedOnlyActInZones = false;

            IsVoltageEnable = false;

            FirstRunPickUpDropOff = false;

            PassIfGetAnyTrip = false;
        }

        /// <summary>
        /// After the base layout load, copies two files for each of five tables (Shot, Check,
        /// Search, Stability and PickupDropOff) from the active-layout folder into AutoSaveFolder:
        /// the show/hide table file and the show/hide-in-report file. Each name is the controller
        /// Type, the table name and the extension, for example "{Type}Shot" plus the show/hide
        /// extension; PD and Function tables are not copied here.
        /// </summary>
        public override void LoadLayoutTemplate()
        {
            base.LoadLayoutTemplate();

            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Shot" + Constants.ShowHideTableFileExtention, this.AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention, this.AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention);

            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Check" + Constants.ShowHideTableFileExtention, this.AutoSaveFolder + Type.ToString() + "Check" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention, this.AutoSaveFolder + Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention);

            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Search" + Constants.ShowHideTableFileExtention, this.AutoSaveFolder + Type.ToString() + "Search" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention, this.AutoSaveFolder + Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention);

            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Stability" + Constants.ShowHideTableFileExtention, this.AutoSaveFolder + Type.ToString() + "Stability" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "Stability" + Constants.ShowHideTableInReportFileExtention, this.AutoSaveFolder + Type.ToString() + "Stability" + Constants.ShowHideTableInReportFileExtention);

            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableFileExtention, this.AutoSaveFolder + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableInReportFileExtention, this.AutoSaveFolder + Type.ToString() + "PickupDropOff" + Constants.ShowHideTableInReportFileExtention);
        }
    }
}
