/*
 * Builds and maintains the assessment tables of the sequencer controller: time, level, ramp,
 * value, transient and calculated-condition assessments. Each table is a DataTable whose last
 * column holds the row's assessment data object. The state-name and trip-name properties build the
 * choice lists for those rows from the test frames and the binary-input configuration. After a
 * measurement, UpdateMeasurementViewResults filters the results to one repetition and recomputes
 * every table. It then folds the per-table pass flags and the per-row states into the overall test
 * state. A reset disposes the test and empties all six tables.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : Master.MasterController
    {

        #region Public Properties

        /// <summary>
        /// The attribute pairs this table with the key "ValueAssessment" and with the names of its
        /// name column and its data-object column.
        /// </summary>
        [PropertyDescription("ValueAssessment", nameof(DtblValueAssessmentColumnNames.colName), nameof(DtblValueAssessmentColumnNames.colObj))]
        public DataTable DtblValueAssessment { get; set; }

        /// <summary>
        /// As for the value table, the attribute ties this table to the key "TransientAssessment"
        /// and its name and data-object columns.
        /// </summary>
        [PropertyDescription("TransientAssessment", nameof(DtblTransientAssessmentColumnNames.colName), nameof(DtblTransientAssessmentColumnNames.colObj))]
        public DataTable DtblTransientAssessment { get; set; }

        /// <summary>
        /// Same attribute pattern: the key "CalculatedConditions" plus the name and data-object
        /// column names.
        /// </summary>
        [PropertyDescription("CalculatedConditions", nameof(DtblCalculatedConditionsColumnNames.colName), nameof(DtblCalculatedConditionsColumnNames.colObj))]
        public DataTable DtblCalculatedConditions { get; set; }

        /// <summary>
        /// Lists every test frame as "S&lt;position&gt;: &lt;header&gt;", with 1-based positions,
        /// behind a leading empty entry. For example, frames with headers "Pre" and "Fault" give
        /// "", "S1: Pre", "S2: Fault". The list is rebuilt on every read.
        /// </summary>
        public List<string> AllStateNames
        {
            get
            {
                List<string> lst = new List<string>();
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    lst.Add("S" + (i + 1) + ": " + TestNear.FrameList[i].Header);
                }
                lst.Insert(0, "");
                return lst;
            }
        }

        /// <summary>
        /// Like AllStateNames, but only Normal and StepRamp frames are listed. Skipped frames keep
        /// their gaps in the numbering: if frame 2 is Transient, the result is "", "S1: …", "S3:
        /// …", so each label still names the frame's real position.
        /// </summary>
        public List<string> SCRampStateNames
        {
            get
            {
                List<string> lst = new List<string>();
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    if (TestNear.FrameList[i].Type == FrameType.Normal || TestNear.FrameList[i].Type == FrameType.StepRamp)
                    {
                        lst.Add("S" + (i + 1) + ": " + TestNear.FrameList[i].Header);
                    }
                }
                lst.Insert(0, "");
                return lst;
            }
        }

        /// <summary>
        /// Lists only Transient frames, numbered by their position in the whole frame list, after a
        /// leading empty entry.
        /// </summary>
        public List<string> TransientStateNames
        {
            get
            {
                List<string> lst = new List<string>();
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    if (TestNear.FrameList[i].Type == FrameType.Transient)
                    {
                        lst.Add("S" + (i + 1) + ": " + TestNear.FrameList[i].Header);
                    }
                }
                lst.Insert(0, "");
                return lst;
            }
        }

        /// <summary>
        /// Builds the operands a calculated condition may refer to. Ramp rows appear as "R (nn):
        /// name" and value rows as "V (nn): name". Reading this property also changes data: any
        /// calculated-condition row whose X or Y names an entry not in the list has that operand
        /// blanked. The blanking is done both on its data object and on the visible column, so a
        /// deleted or emptied ramp or value row drops out of the conditions that used it.
        /// </summary>
        public List<string> CalculatedStateNames
        {
            get
            {
                List<string> lst = new List<string>();
                for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                {
                    var rampData = DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData;
                    // A ramp row is offered only when at least one of its ramp state, signal or
                    // signal type is non-blank. Rows left completely empty are never listed.
                    if (!string.IsNullOrWhiteSpace(rampData.RampState) || !string.IsNullOrWhiteSpace(rampData.Signal) || !string.IsNullOrWhiteSpace(rampData.SignalType))
                    {
                        // The row number is 1-based and padded to two digits: row index 0 gives "R
                        // (01)", and index 11 gives "R (12)". From index 99 on, the result has
                        // three digits, as in "R (100)".
                        lst.Add("R (" + (i + 1).ToString("00") + "): " + DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colName.ToString()].ToString());
                    }
                }
                for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
                {
                    var valueData = DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData;
                    // A value row qualifies when its signal, its signal type or the text of its
                    // time is non-blank.
                    if (!string.IsNullOrWhiteSpace(valueData.Signal) || !string.IsNullOrWhiteSpace(valueData.SignalType) || !string.IsNullOrWhiteSpace(valueData.Time.ToString()))
                    {
                        lst.Add("V (" + (i + 1).ToString("00") + "): " + DtblValueAssessment.Rows[i][DtblRampAssessmentColumnNames.colName.ToString()].ToString());
                    }
                }
                for (int i = 0; i < DtblCalculatedConditions.Rows.Count; i++)
                {
                    var cc = DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData;

                    // The check runs before the leading empty entry is added. The != "" guard
                    // keeps already-blank operands from being treated as missing.
                    if (cc.X != "" && !lst.Contains(cc.X))
                    {
                        cc.X = "";
                        // The grid column is cleared along with the data object, so the shown cell
                        // and the object agree.
                        DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colX.ToString()] = "";
                    }
                    if (cc.Y != "" && !lst.Contains(cc.Y))
                    {
                        cc.Y = "";
                        DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colY.ToString()] = "";
                    }
                }
                // After the empty entry is added, the list is sorted, and "" sorts first. Distinct
                // then keeps one copy of any entry that occurs more than once, preserving the
                // sorted order.
                lst.Insert(0, "");
                lst.Sort();
                lst = lst.Distinct().ToList();
                return lst;
            }
        }

        /// <summary>
        /// Offers each binary input that is not Not_In_Use twice, once per edge. For example, input
        /// 3 labelled "Trip" gives "C3: Trip 0&gt;1" and "C3: Trip 1&gt;0". The list starts with an
        /// empty entry and ends with the EndOfState and Logic constants. The loop indexes
        /// ContactDataList up to Constants.BinaryInputCount, so that list must hold at least that
        /// many entries.
        /// </summary>
        public List<string> TripNamesNonTransientRampAssessment
        {
            get
            {
                List<string> lst = new List<string>();
                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.Not_In_Use)
                    {
                        lst.Add("C" + (i + 1) + ": " + HardwareData.BinaryInputConfig.ContactDataList[i].Label + " 0>1");
                        lst.Add("C" + (i + 1) + ": " + HardwareData.BinaryInputConfig.ContactDataList[i].Label + " 1>0");
                    }
                }
                lst.Insert(0, "");
                lst.Add(Constants.EndOfState);
                lst.Add(Constants.Logic);
                return lst;
            }
        }
        /// <summary>
        /// Same edge entries as the ramp variant, but only the Logic constant is appended;
        /// EndOfState is not offered here.
        /// </summary>
        public List<string> TripNamesNonTransientTimeAssessment
        {
            get
            {
                List<string> lst = new List<string>();
                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.Not_In_Use)
                    {
                        lst.Add("C" + (i + 1) + ": " + HardwareData.BinaryInputConfig.ContactDataList[i].Label + " 0>1");
                        lst.Add("C" + (i + 1) + ": " + HardwareData.BinaryInputConfig.ContactDataList[i].Label + " 1>0");
                    }
                }
                lst.Insert(0, "");
                lst.Add(Constants.Logic);
                return lst;
            }
        }

        /// <summary>
        /// One entry per in-use binary input, written as "C&lt;n&gt;: &lt;label&gt;" with no edge
        /// suffix, after a leading empty entry.
        /// </summary>
        public List<string> TripNamesTransient
        {
            get
            {
                List<string> lst = new List<string>();
                for (int i = 0; i < Constants.BinaryInputCount; i++)
                {
                    if (HardwareData.BinaryInputConfig.ContactDataList[i].Target != BinaryInputContactTargets.Not_In_Use)
                    {
                        lst.Add("C" + (i + 1) + ": " + HardwareData.BinaryInputConfig.ContactDataList[i].Label);
                    }
                }
                lst.Insert(0, "");
                return lst;
            }
        }

        /// <summary>
        /// Pass flags per assessment type. UpdateMeasurementViewResults sets the time, level, ramp,
        /// calculated and transient flags to true before their rows are recomputed.
        /// UpdateTestNearState reads only the time and level flags directly.
        /// </summary>
        public bool TimeAssessmentIsPassed { get; set; }
        public bool LevelAssessmentIsPassed { get; set; }
        public bool RampAssessmentIsPassed { get; set; }
        /// <summary>
        /// Unlike the other flags, this one can be set only from inside the controller.
        /// </summary>
        public bool ValueAssessmentIsPassed { get; private set; }
        public bool TransientAssessmentIsPassed { get; set; }
        public bool CalculatedConditionsIsPassed { get; set; }

        #endregion

        #region Private Methods
        /// <summary>
        /// Set Assessement DataSouce
        /// </summary>
        private void InitializeAssessementDataSources()
        {
            // The time table's columns: text columns for the name and the ignore and start/stop
            // choices, Content columns for times, tolerances and results, plus an image column.
            // The last column holds the row's data object. AddTimeAssessmentItem then adds the
            // first row.
            DtblTimeAssessment = new DataTable();
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colName.ToString(), typeof(string));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colIgnoreBefore.ToString(), typeof(string));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colIgnoreAfter.ToString(), typeof(string));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colStart.ToString(), typeof(string));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colStop.ToString(), typeof(string));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colTNom.ToString(), typeof(Content));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colTDevMinus.ToString(), typeof(Content));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colTDevPlus.ToString(), typeof(Content));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colTAct.ToString(), typeof(Content));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colTDev.ToString(), typeof(Content));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colImage.ToString(), typeof(object));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colResult.ToString(), typeof(Content));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colComment.ToString(), typeof(Content));
            DtblTimeAssessment.Columns.Add(DtblTimeAssessmentColumnNames.colObj.ToString(), typeof(object));
            AddTimeAssessmentItem();

            // The level table gets its columns here but no initial row. Column order matters: the
            // loop below addresses the eight trip columns by index.
            DtblLevelAssessment = new DataTable();
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colStateName.ToString(), typeof(Content));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colImage.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colResult.ToString(), typeof(Content));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTolerance.ToString(), typeof(Content));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip1.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip2.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip3.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip4.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip5.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip6.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip7.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colTrip8.ToString(), typeof(object));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colComment.ToString(), typeof(Content));
            DtblLevelAssessment.Columns.Add(DtblLevelAssessmentColumnNames.colObj.ToString(), typeof(object));
            // Indices 4 through 11 are colTrip1 to colTrip8, after state name, image, result and
            // tolerance. New rows in those columns default to the Positive_Edge description text.
            // Inserting or reordering columns before them would move this default onto the wrong
            // columns.
            for (int i = 4; i <= 11; i++)
            {
                DtblLevelAssessment.Columns[i].DefaultValue = LevelAssessmentTriggerConditions.Positive_Edge.GetDescription();
            }


            // The ramp table holds the ramp state, condition and signal choices, the nominal,
            // tolerance, actual and deviation values, and the trip times. Its object column stores
            // a RampAssessmentData, which CalculatedStateNames and UpdateTestNearState read back
            // by column name.
            DtblRampAssessment = new DataTable();
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colName.ToString(), typeof(string));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colRampState.ToString(), typeof(string));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colCondition.ToString(), typeof(string));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colSignal.ToString(), typeof(string));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colSignalType.ToString(), typeof(object));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colNom.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colDevMinus.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colDevPlus.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colAct.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colDev.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colAssessment.ToString(), typeof(object));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colResult.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colTAct.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colTActFinalStep.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colComment.ToString(), typeof(Content));
            DtblRampAssessment.Columns.Add(DtblRampAssessmentColumnNames.colObj.ToString(), typeof(object));
            AddRampAssessmentItem();


            // The value table stores a ValueAssessmentData in its object column.
            // CalculatedStateNames reads the signal, signal type and time from that object.
            DtblValueAssessment = new DataTable();
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colName.ToString(), typeof(string));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colReferenceState.ToString(), typeof(string));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colSignal.ToString(), typeof(string));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colSignalType.ToString(), typeof(object));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colTime.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colNom.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colDevMinus.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colDevPlus.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colAct.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colDev.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colAssessment.ToString(), typeof(object));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colResult.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colComment.ToString(), typeof(Content));
            DtblValueAssessment.Columns.Add(DtblValueAssessmentColumnNames.colObj.ToString(), typeof(object));
            AddValueAssessmentItem();


            // The transient table pairs a transient state and signal with a reference signal and
            // minus/plus time tolerances. It starts with one row from AddTransientAssessmentItem.
            DtblTransientAssessment = new DataTable();
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colName.ToString(), typeof(string));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colTransientState.ToString(), typeof(string));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colSignal.ToString(), typeof(string));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colReferenceSignal.ToString(), typeof(string));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colTdevMinus.ToString(), typeof(Content));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colTdevPlus.ToString(), typeof(Content));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colAssessment.ToString(), typeof(object));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colResult.ToString(), typeof(Content));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colComment.ToString(), typeof(Content));
            DtblTransientAssessment.Columns.Add(DtblTransientAssessmentColumnNames.colObj.ToString(), typeof(object));
            AddTransientAssessmentItem();


            // The calculated-condition table keeps its X and Y operands as plain strings that must
            // match entries of CalculatedStateNames. Tooltip columns sit alongside them. The
            // object column holds a CalculatedConditionsData.
            DtblCalculatedConditions = new DataTable();
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colName.ToString(), typeof(string));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colCalc.ToString(), typeof(object));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colX.ToString(), typeof(string));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colY.ToString(), typeof(string));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colNom.ToString(), typeof(Content));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colDevMinus.ToString(), typeof(Content));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colDevPlus.ToString(), typeof(Content));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colAct.ToString(), typeof(Content));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colDev.ToString(), typeof(Content));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colAssessment.ToString(), typeof(object));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colResult.ToString(), typeof(Content));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colXToolTip.ToString(), typeof(string));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colYToolTip.ToString(), typeof(string));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colComment.ToString(), typeof(Content));
            DtblCalculatedConditions.Columns.Add(DtblCalculatedConditionsColumnNames.colObj.ToString(), typeof(object));
            AddCalculatedConditionsItem();
        }


        /// <summary>
        /// After the base layout is loaded, two files are copied from the active layout folder into
        /// AutoSaveFolder for the time, level, ramp, calculated-condition and transient tables. One
        /// is the show/hide settings for the table and one is for the report. The file names are
        /// the table name plus the matching extension.
        /// </summary>
        public override void LoadLayoutTemplate()
        {
            base.LoadLayoutTemplate();
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "TimeAssessment" + Constants.ShowHideTableFileExtention, AutoSaveFolder + "TimeAssessment" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "TimeAssessment" + Constants.ShowHideTableInReportFileExtention, AutoSaveFolder + "TimeAssessment" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "LevelAssessment" + Constants.ShowHideTableFileExtention, AutoSaveFolder + "LevelAssessment" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "LevelAssessment" + Constants.ShowHideTableInReportFileExtention, AutoSaveFolder + "LevelAssessment" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "RampAssessment" + Constants.ShowHideTableFileExtention, AutoSaveFolder + "RampAssessment" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "RampAssessment" + Constants.ShowHideTableInReportFileExtention, AutoSaveFolder + "RampAssessment" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "CalculatedConditions" + Constants.ShowHideTableFileExtention, AutoSaveFolder + "CalculatedConditions" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "CalculatedConditions" + Constants.ShowHideTableInReportFileExtention, AutoSaveFolder + "CalculatedConditions" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "TransientAssessment" + Constants.ShowHideTableFileExtention, AutoSaveFolder + "TransientAssessment" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + "TransientAssessment" + Constants.ShowHideTableInReportFileExtention, AutoSaveFolder + "TransientAssessment" + Constants.ShowHideTableInReportFileExtention);
        }

        /// <summary>
        /// Derives the overall test verdict. It starts from the time and level pass flags, then
        /// scans the data objects of the ramp, value, calculated-condition and transient rows for
        /// TestState.Failed. The "state &amp;&amp;" in each loop condition stops all further
        /// scanning at the first failure. Empty tables leave the verdict unchanged. For example,
        /// time and level passed plus one failed ramp row gives Failed.
        /// </summary>
        public void UpdateTestNearState()
        {
            bool state = TimeAssessmentIsPassed && LevelAssessmentIsPassed;
            // The casts are direct, so an object column holding another type raises
            // InvalidCastException here.
            for (int i = 0; state && i < DtblRampAssessment.Rows.Count; i++)

                if (((RampAssessmentData)DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()]).State == TestState.Failed)
                    state = false;

            for (int i = 0; state && i < DtblValueAssessment.Rows.Count; i++)
                if (((ValueAssessmentData)DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colObj.ToString()]).State == TestState.Failed)
                    state = false;
            for (int i = 0; state && i < DtblCalculatedConditions.Rows.Count; i++)
                if (((CalculatedConditionsData)DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colObj.ToString()]).State == TestState.Failed)
                    state = false;
            for (int i = 0; state && i < DtblTransientAssessment.Rows.Count; i++)
                if (((TransientAssessmentData)DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colObj.ToString()]).State == TestState.Failed)
                    state = false;


            // Passed only if both flags were true and no scanned row was Failed; otherwise Failed.
            TestNear.State = state ? TestState.Passed : TestState.Failed;
        }

        private void DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData()
        {
            //Dispose all data
            TestNear.Dispose();
            //Initialize a new test
            TestNear = new _Test(XRioData, HardwareData, GlobalSetting);

            // The new test starts with a fresh frame list, so the frame index is reset to point at
            // its start.
            CurrentFrameIndex = 0;

            //Clear all tables dispose referneces
            Utilities.DisposeClear(DtblTimeAssessment.Rows);
            // The time and level rows go through Utilities.DisposeClear, while the other four
            // tables only have Rows.Clear called. All six tables keep their columns and are left
            // with no rows.
            Utilities.DisposeClear(DtblLevelAssessment.Rows);
            DtblRampAssessment.Rows.Clear();
            DtblValueAssessment.Rows.Clear();
            DtblCalculatedConditions.Rows.Clear();
            DtblTransientAssessment.Rows.Clear();
            // The vector and signal views are reset after the tables so they match the new, empty
            // test.
            VectorViewData.InitData();
            SignalViewData.ResetToDefault();
        }

        /// <summary>
        /// Recomputes every assessment table for the current repetition. Results are filtered once
        /// and shared by the row update methods. Ramp and value rows are updated before the
        /// calculated conditions, whose X and Y refer to those rows by the labels listed in
        /// CalculatedStateNames. UpdateTestNearState runs last so the overall verdict uses this
        /// pass's flags and row states.
        /// </summary>
        public override void UpdateMeasurementViewResults()
        {
            var resultDataList = CalculateCurrentRepetionNumberResultList();

            // Each flag is set to true before its rows are recomputed, and afterwards it holds
            // whatever the row updates leave.
            TimeAssessmentIsPassed = true;
            for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                UpdateTimeAssessmentByRowIndex(resultDataList, i);

            LevelAssessmentIsPassed = true;
            for (int i = 0; i < DtblLevelAssessment.Rows.Count; i++)
                UpdateLevelAssessmentByRowIndex(resultDataList, i);

            RampAssessmentIsPassed = true;
            for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                UpdateRampAssessmentByRowIndex(resultDataList, i);

            // Value assessment takes the whole result list in a single call, and no pass flag is
            // reset before it here.
            UpdateValueAssessmentResult(resultDataList);


            CalculatedConditionsIsPassed = true;
            // Calculated conditions are updated by row index alone and receive no result list.
            for (int i = 0; i < DtblCalculatedConditions.Rows.Count; i++)
                UpdateCalculatedConditionsByRowIndex(i);


            TransientAssessmentIsPassed = true;
            UpdateTransientAssessment(resultDataList);


            UpdateTestNearState();

            // FindAll produced a separate list, so clearing it releases only this filtered copy.
            // TestNear.ResultDataList is untouched.
            resultDataList?.Clear();
            resultDataList = null;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A repNumber of -1 means the current repetition: with CurrentRepNumber 2, the call
        /// returns every result whose RepetitionNumber is 2. The list is new and is empty when
        /// nothing matches.
        /// </summary>
        public List<TestResultData> CalculateCurrentRepetionNumberResultList(int repNumber = -1)
        {
            repNumber = repNumber == -1 ? CurrentRepNumber : repNumber;
            return TestNear.ResultDataList.FindAll(r => r.RepetitionNumber == repNumber);
        }

        /// <summary>
        /// Calls UpdateLinks on the data object of every row in all six tables, in the order time,
        /// level, ramp, value, transient, calculated conditions.
        /// </summary>
        private void UpdateLinks()
        {
            for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                (DtblTimeAssessment.Rows[i][DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData).UpdateLinks();
            for (int i = 0; i < DtblLevelAssessment.Rows.Count; i++)
                (DtblLevelAssessment.Rows[i][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).UpdateLinks();
            for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).UpdateLinks();
            for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
                (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData).UpdateLinks();
            for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData).UpdateLinks();
            for (int i = 0; i < DtblCalculatedConditions.Rows.Count; i++)
                (DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData).UpdateLinks();
        }
        #endregion
    }
}
