/*
 * Keeps the assessment tables of the sequencer in step with their data objects and with the state
 * list. Each table row holds display cells plus the assessment object in colObj.
 * UpdateTimeAssessmentResult turns one repetition's TestResultData list into a measured time, a
 * deviation and a pass or fail state for a TimeAssessmentData. The copy, paste, insert, add and
 * remove commands build or drop rows that mirror an object's fields, and the
 * Update_*_ObjectPrimitives methods copy edited text cells back into the object. When states are
 * removed, inserted or moved, or the binary-input hardware changes, UpdateMeaserment passes the
 * change to every assessment kind; the time part rewrites the "S…" and "C…" reference cells.
 */
using QuareLia;
using QuareLia.DataManager;
using LorroVan;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Assessment

        /// <summary>
        /// Gathers report links in a fixed order: the controller itself under "Room setting / ",
        /// then TestNear, then every row object of the time, level, ramp, value, transient and
        /// calculated-conditions tables. Each colObj is read with `as`, so every row must hold the
        /// data type that matches its table.
        /// </summary>
        protected override List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> result = new List<LinkToXRioReport>();

            result.AddRange(Utilities.LinkToXRioReport(this, "Room setting / ", null));
            result.AddRange(TestNear.GetLinkRefrences());

            for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
            {
                var dr = DtblTimeAssessment.Rows[i];
                result.AddRange((dr[DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData).GetLinkRefrences());
            }
            for (int i = 0; i < DtblLevelAssessment.Rows.Count; i++)
            {
                var dr = DtblLevelAssessment.Rows[i];
                result.AddRange((dr[DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).GetLinkRefrences());
            }
            for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
            {
                var dr = DtblRampAssessment.Rows[i];
                result.AddRange((dr[DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).GetLinkRefrences());
            }
            for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
            {
                var dr = DtblValueAssessment.Rows[i];
                result.AddRange((dr[DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData).GetLinkRefrences());
            }
            for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
            {
                var dr = DtblTransientAssessment.Rows[i];
                result.AddRange((dr[DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData).GetLinkRefrences());
            }
            List<LinkToXRioReport> result_CalculatedConditions = new List<LinkToXRioReport>();
            for (int i = 0; i < DtblCalculatedConditions.Rows.Count; i++)
            {
                var dr = DtblCalculatedConditions.Rows[i];
                result.AddRange((dr[DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData).GetLinkRefrences());
            }
            result.AddRange(result_CalculatedConditions);
            return result;
        }

        #region time assessment

        /// <summary>
        /// Evaluates the time assessment stored in row rowIndex, sets that row's status image from
        /// the new state, and folds a failure into TimeAssessmentIsPassed.
        /// </summary>
        public void UpdateTimeAssessmentByRowIndex(List<TestResultData> CurrentRepetionNumberresultList, int rowIndex)
        {
            DataRow dr = DtblTimeAssessment.Rows[rowIndex];
            TimeAssessmentData tad = dr[DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData;
            UpdateTimeAssessmentResult(CurrentRepetionNumberresultList, tad);
            dr[DtblTimeAssessmentColumnNames.colImage.ToString()] = tad.State == TestState.Passed ? Properties.Resources.passed : (tad.State == TestState.Failed) ? Properties.Resources.failed : Properties.Resources.notTested;
            // The &= can only clear the flag. Passed and Not_Tested rows leave it unchanged, and
            // only IsDTBLTimeAssessmentPassed sets it back to true.
            TimeAssessmentIsPassed &= tad.State != TestState.Failed;
        }
        /// <summary>
        /// Works in three steps. The IgnoreBefore and IgnoreAfter references bound a time window
        /// [minTime, maxTime]. Start and Stop are then resolved to TotalTime values inside that
        /// window. Their difference divided by 10000 becomes TAct, which is compared with TNom and
        /// the tolerances. The state is reset first, so any path that does not reach a verdict
        /// leaves Not_Tested.
        /// </summary>
        public void UpdateTimeAssessmentResult(List<TestResultData> CurrentRepetionNumberresultList, TimeAssessmentData tad)
        {
            tad.State = TestState.Not_Tested;
            // A minTime of 0 and the huge maxTime mean the window is unbounded. A value of -1
            // marks a start or stop time that was not resolved.
            double minTime = 0;
            double maxTime = 10000000000000000;
            double targetTimeStart = -1;
            double targetTimeStop = -1;
            // This is cleared when the IgnoreBefore state has no result in this repetition. The
            // nominal branch then skips the verdict and the row stays Not_Tested.
            bool isInActTime = true;
            {
                if (tad.IgnoreBefore != "")
                {
                    // A reference reads "S<n>: name". The text before the first colon, with "S"
                    // removed, is the 1-based state number, and minus one gives the 0-based
                    // FrameNumber. For example, "S3: x" gives 3 and then frame 2. A non-numeric
                    // part makes int.Parse throw.
                    int ignoreBeforeStateIndex = int.Parse(tad.IgnoreBefore.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;
                    // Find returns the first result of that frame, so the window opens when the
                    // state is first reached.
                    var StateList = CurrentRepetionNumberresultList.Find(r => r.FrameNumber == ignoreBeforeStateIndex);
                    if (StateList != null)
                    {
                        minTime = StateList.TotalTime;
                    }
                    else
                    {
                        isInActTime = false;
                    }
                }
                if (tad.IgnoreAfter != "")
                {
                    int ignoreAfterStateIndex = int.Parse(tad.IgnoreAfter.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;

                    // For IgnoreAfter the last result of the state is taken. If the next frame
                    // also has a result, its first TotalTime replaces it, so the window closes
                    // where the next state begins. For example, last frame-1 result at 5000 and
                    // first frame-2 result at 7000 give maxTime 7000. If the state has no result,
                    // maxTime stays unbounded.
                    if (CurrentRepetionNumberresultList.FindLast(r => r.FrameNumber == ignoreAfterStateIndex) != null)
                    {
                        maxTime = CurrentRepetionNumberresultList.FindLast(r => r.FrameNumber == ignoreAfterStateIndex).TotalTime;

                        var nextStateResult = CurrentRepetionNumberresultList.Find(r => r.FrameNumber == ignoreAfterStateIndex + 1);
                        if (nextStateResult != null)
                        {
                            maxTime = nextStateResult.TotalTime;
                        }
                    }
                }
                // EndOfTest means the TotalTime of the last result, and Last() throws on an empty
                // list. Any other reference is resolved by
                // Utilities.CalcMeasurementAssessementTime within the window, using the TrigStart
                // setting.
                if (tad.Start != "")
                {
                    if (tad.Start != Constants.EndOfTest)
                    {
                        targetTimeStart = Utilities.CalcMeasurementAssessementTime(CurrentRepetionNumberresultList, minTime, tad.Start, maxTime, tad.TrigStart);
                    }
                    else
                    {
                        targetTimeStart = CurrentRepetionNumberresultList.Last().TotalTime;
                    }
                }
                // Same resolution as Start, using the TrigStop setting.
                if (tad.Stop != "")
                {
                    if (tad.Stop != Constants.EndOfTest)
                    {
                        targetTimeStop = Utilities.CalcMeasurementAssessementTime(CurrentRepetionNumberresultList, minTime, tad.Stop, maxTime, tad.TrigStop);
                    }
                    else
                    {
                        targetTimeStop = CurrentRepetionNumberresultList.Last().TotalTime;
                    }
                }

                // A verdict is only possible when both references are set. Otherwise the else
                // branch below only changes the number types, and the state stays Not_Tested.
                if (tad.Start != "" && tad.Stop != "")
                {
                    if (targetTimeStart != -1 && targetTimeStop != -1)
                    {
                        // TAct is filled whenever both times were resolved, even when TNom holds
                        // the sentinel checked next. For example, start 20000 and stop 70000 give
                        // TAct 5.
                        tad.TAct.Value = (targetTimeStop - targetTimeStart) / 10000;
                    }
                    // 10000000000000000 is a sentinel nominal, the same literal as the initial
                    // maxTime. With it, the else branch passes the row only when start or stop
                    // could not be resolved.
                    if (tad.TNom.Value != 10000000000000000)
                    {
                        if (targetTimeStart != -1 && targetTimeStop != -1)
                        {
                            tad.TAct.Value = (targetTimeStop - targetTimeStart) / 10000;
                            if (isInActTime)
                            {
                                if (!tad.TNom.CheckNumberIsEmpty())
                                {
                                    // With a zero nominal the deviation is absolute (TAct - 0).
                                    // Otherwise it is relative in percent: TNom 4 and TAct 5 give
                                    // (5 - 4) / 4 * 100 = 25.
                                    if (tad.TNom.Value == 0)
                                    {
                                        tad.TDev.Value = tad.TAct.Value - tad.TNom.Value;
                                        tad.TDev.FormatType = FormatTypes.Absolute;
                                    }
                                    else
                                    {
                                        tad.TDev.Value = ((tad.TAct.Value - tad.TNom.Value) / tad.TNom.Value) * 100;
                                        tad.TDev.FormatType = FormatTypes.Percent;
                                    }
                                    // DevMinus and DevPlus are absolute amounts added to TNom, not
                                    // percentages. An empty DevMinus makes TNom the lower bound,
                                    // an empty DevPlus makes TNom the upper bound, and both empty
                                    // require exact equality. For example, TNom 4, DevMinus 0.5,
                                    // DevPlus 1 and TAct 5 give 3.5 ≤ 5 ≤ 5, so the row passes.
                                    if (!tad.DevMinus.CheckNumberIsEmpty())
                                    {
                                        if (!tad.DevPlus.CheckNumberIsEmpty())
                                        {
                                            tad.State = (tad.TAct.Value >= tad.TNom.Value - tad.DevMinus.Value && tad.TAct.Value <= tad.TNom.Value + tad.DevPlus.Value) ? TestState.Passed : TestState.Failed;
                                        }
                                        else
                                        {
                                            tad.State = (tad.TAct.Value >= tad.TNom.Value - tad.DevMinus.Value && tad.TAct.Value <= tad.TNom.Value) ? TestState.Passed : TestState.Failed;
                                        }
                                    }
                                    else
                                    {
                                        if (!tad.DevPlus.CheckNumberIsEmpty())
                                        {
                                            tad.State = (tad.TAct.Value >= tad.TNom.Value && tad.TAct.Value <= tad.TNom.Value + tad.DevPlus.Value) ? TestState.Passed : TestState.Failed;
                                        }
                                        else
                                        {
                                            tad.State = (tad.TAct.Value == tad.TNom.Value) ? TestState.Passed : TestState.Failed;
                                        }
                                    }
                                    // The method returns only after a verdict. When TNom is empty
                                    // or isInActTime is false, control falls through with the
                                    // state still Not_Tested.
                                    return;
                                }

                            }
                        }
                        else
                        {
                            // A real nominal whose start or stop could not be resolved fails the
                            // row.
                            if (targetTimeStart == -1 || targetTimeStop == -1)
                            {
                                tad.State = TestState.Failed;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // With the sentinel nominal, a missing start or stop passes the row and a
                        // measured interval fails it.
                        if (targetTimeStart == -1 || targetTimeStop == -1)
                        {
                            tad.State = TestState.Passed;
                            return;
                        }
                        else
                        {
                            tad.State = TestState.Failed;
                            return;
                        }

                    }
                }
                else
                {
                    // Without both Start and Stop, TAct and TDev are switched to
                    // NumberWithoutEmpty and no state is set.
                    tad.TAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                    tad.TDev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                }

            }
        }
        /// <summary>
        /// Rebuilds TimeAssessmentIsPassed from the stored row states. The first Failed row returns
        /// false. Not_Tested rows count as passing, and an empty table gives true.
        /// </summary>
        public bool IsDTBLTimeAssessmentPassed()
        {
            for (int rowIndex = 0; rowIndex < DtblTimeAssessment.Rows.Count; rowIndex++)
            {
                TimeAssessmentData tad = (TimeAssessmentData)DtblTimeAssessment.Rows[rowIndex][DtblTimeAssessmentColumnNames.colObj.ToString()];
                if (tad.State == TestState.Failed)
                {
                    TimeAssessmentIsPassed = false;
                    return TimeAssessmentIsPassed;
                }
            }
            TimeAssessmentIsPassed = true;
            return TimeAssessmentIsPassed;
        }


        #region Commands
        /// <summary>
        /// Stores a reference to the row's object, not a copy. Edits made to that row before
        /// pasting are therefore carried into the paste. An index of -1 (no selection) is ignored.
        /// </summary>
        public void CopyTimeAssessmentItem(int index)
        {
            if (index != -1)
            {
                TimeAssessmentClippedData = DtblTimeAssessment.Rows[index][DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData;
            }
        }
        /// <summary>
        /// Clones at paste time, so each paste gets its own object. The clone goes after row index;
        /// when that is past the last row, AddTimeAssessmentItem appends it. An index of -1 inserts
        /// it at the top.
        /// </summary>
        public void PasteTimeAssessmentItem(int index)
        {
            if (TimeAssessmentClippedData != null)
            {
                AddTimeAssessmentItem(TimeAssessmentClippedData.Clone() as TimeAssessmentData, index + 1);
            }
        }

        /// <summary>
        /// Inserts a fresh default item at index, pushing later rows down. An out-of-range index
        /// appends it.
        /// </summary>
        public void InsertTimeAssessmentItem(int index)
        {
            AddTimeAssessmentItem(new TimeAssessmentData(XRioData, GlobalSetting, HardwareData), index);
        }
        public void AddTimeAssessmentItem()
        {
            AddTimeAssessmentItem(new TimeAssessmentData(XRioData, GlobalSetting, HardwareData), -1);
        }

        /// <summary>
        /// Builds a row whose cells mirror the object's fields and whose image follows data.State.
        /// The object itself is kept in colObj, which every evaluation and sync method in this
        /// class reads back.
        /// </summary>
        public void AddTimeAssessmentItem(TimeAssessmentData data, int insertIndex = -1)
        {
            DataRow dr = DtblTimeAssessment.NewRow();
            dr[DtblTimeAssessmentColumnNames.colName.ToString()] = data.Name;
            dr[DtblTimeAssessmentColumnNames.colIgnoreBefore.ToString()] = data.IgnoreBefore;
            dr[DtblTimeAssessmentColumnNames.colIgnoreAfter.ToString()] = data.IgnoreAfter;
            dr[DtblTimeAssessmentColumnNames.colStart.ToString()] = data.Start;
            dr[DtblTimeAssessmentColumnNames.colStop.ToString()] = data.Stop;
            dr[DtblTimeAssessmentColumnNames.colTNom.ToString()] = data.TNom;
            dr[DtblTimeAssessmentColumnNames.colTDevMinus.ToString()] = data.DevMinus;
            dr[DtblTimeAssessmentColumnNames.colTDevPlus.ToString()] = data.DevPlus;
            dr[DtblTimeAssessmentColumnNames.colTAct.ToString()] = data.TAct;
            dr[DtblTimeAssessmentColumnNames.colTDev.ToString()] = data.TDev;
            dr[DtblTimeAssessmentColumnNames.colImage.ToString()] = data.State == TestState.Passed ? Properties.Resources.passed : (data.State == TestState.Failed) ? Properties.Resources.failed : Properties.Resources.notTested;
            dr[DtblTimeAssessmentColumnNames.colResult.ToString()] = data.ResultContent;
            dr[DtblTimeAssessmentColumnNames.colComment.ToString()] = data.Comment;
            dr[DtblTimeAssessmentColumnNames.colObj.ToString()] = data;
            // An insertIndex outside 0..Count-1, including the default -1 and a value equal to
            // Count, appends the row.
            if (insertIndex >= 0 && insertIndex < DtblTimeAssessment.Rows.Count)
            {
                DtblTimeAssessment.Rows.InsertAt(dr, insertIndex);
            }
            else
            {
                DtblTimeAssessment.Rows.Add(dr);
            }
        }
        /// <summary>
        /// Removes the row through Utilities.DisposeRemoveAt and never leaves the table empty:
        /// removing the last row adds a fresh default item. An index of -1 or one past the end does
        /// nothing.
        /// </summary>
        public void RemoveTimeAssessmentItem(int index)
        {
            if (index != -1 && index < DtblTimeAssessment.Rows.Count)
            {
                Utilities.DisposeRemoveAt(DtblTimeAssessment.Rows, index);
                if (DtblTimeAssessment.Rows.Count == 0)
                {
                    AddTimeAssessmentItem();
                }
            }
        }
        #endregion

        #endregion

        #region update state operations base on user actions

        /// <summary>
        /// Passes one state-list change to every assessment kind in a fixed order: time, level,
        /// ramp, value, transient, then calculated conditions.
        /// </summary>
        public void UpdateMeaserment(StateOperations stateOperations, int frameIndex)
        {
            UpdateTimeAssessment(stateOperations, frameIndex);
            UpdateLevelAssessment(stateOperations, frameIndex);
            UpdateRampAssessment(stateOperations, frameIndex);
            UpdateValueAssessment(stateOperations, frameIndex);
            UpdateTransientAssessment(stateOperations, frameIndex);
            UpdateCalculatedConditions(stateOperations, frameIndex);
        }

        /// <summary>
        /// Copies the five text cells of a row back into its TimeAssessmentData. This is needed
        /// after a cell is rewritten, because evaluation reads the object, not the cells. Numeric
        /// cells are not touched. A rowIndex past the end is ignored.
        /// </summary>
        public void Update_TimeAssessmentData_ObjectPrimitives(int rowIndex)
        {
            if (rowIndex < DtblTimeAssessment.Rows.Count)
            {
                DataRow dr = DtblTimeAssessment.Rows[rowIndex];
                TimeAssessmentData data = dr[DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData;
                data.Name = dr[DtblTimeAssessmentColumnNames.colName.ToString()].ToString();
                data.IgnoreBefore = dr[DtblTimeAssessmentColumnNames.colIgnoreBefore.ToString()].ToString();
                data.IgnoreAfter = dr[DtblTimeAssessmentColumnNames.colIgnoreAfter.ToString()].ToString();
                data.Start = dr[DtblTimeAssessmentColumnNames.colStart.ToString()].ToString();
                data.Stop = dr[DtblTimeAssessmentColumnNames.colStop.ToString()].ToString();
            }
        }
        /// <summary>
        /// Rewrites state and contact references in the cells at column positions 1 to 4, then
        /// resyncs each changed row's object. frameIndex is 0-based and state numbers are 1-based,
        /// hence the frameIndex + 1 comparisons.
        /// </summary>
        public void UpdateTimeAssessment(StateOperations operation, int frameIndex)
        {
            List<int> updatingFieldsIndexes = new List<int>() { 1, 2, 3, 4 };

            switch (operation)
            {
                case StateOperations.Null: break;
                // Handles a nulled state with the same rewrite as Remove. References to state
                // frameIndex + 1 are cleared, and a reference to any later state n is replaced by
                // AllStateNames[n - 1].
                case StateOperations.NullState:
                    {
                        for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                        {
                            for (int j = 0; j < DtblTimeAssessment.Columns.Count; j++)
                            {
                                // Only cells in the listed positions that start with "S" are state
                                // references. The number between "S" and the first colon is parsed
                                // with Convert.ToInt32, which throws on non-numeric text.
                                if (updatingFieldsIndexes.Contains(j) && DtblTimeAssessment.Rows[i][j].ToString() != "" && DtblTimeAssessment.Rows[i][j].ToString().Substring(0, 1) == "S")
                                {
                                    var state = Convert.ToInt32(DtblTimeAssessment.Rows[i][j].ToString().Split(new char[] { ':' })[0].Substring(1));
                                    if (state == frameIndex + 1)
                                    {
                                        if (DtblTimeAssessment.Rows[i][j].ToString() != "")
                                        {
                                            DtblTimeAssessment.Rows[i][j] = "";
                                            Update_TimeAssessmentData_ObjectPrimitives(i);
                                        }
                                    }
                                    else
                                    {
                                        if (state > frameIndex + 1)
                                        {
                                            if (DtblTimeAssessment.Rows[i][j].ToString() != AllStateNames[state - 1])
                                            {
                                                DtblTimeAssessment.Rows[i][j] = AllStateNames[state - 1];
                                                Update_TimeAssessmentData_ObjectPrimitives(i);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                case StateOperations.Remove:
                    {
                        for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                        {
                            // For example, removing frame 1 (state 2) clears every "S2…" cell, and
                            // an "S5…" cell becomes AllStateNames[4].
                            for (int j = 1; j < DtblTimeAssessment.Columns.Count; j++)
                            {
                                if (updatingFieldsIndexes.Contains(j) && DtblTimeAssessment.Rows[i][j].ToString() != "" && DtblTimeAssessment.Rows[i][j].ToString().Substring(0, 1) == "S")
                                {
                                    var state = Convert.ToInt32(DtblTimeAssessment.Rows[i][j].ToString().Split(new char[] { ':' })[0].Substring(1));
                                    // References to the deleted state are cleared. Later ones are
                                    // relabeled with the name one place back.
                                    if (state == frameIndex + 1)
                                    {
                                        DtblTimeAssessment.Rows[i][j] = "";
                                        Update_TimeAssessmentData_ObjectPrimitives(i);
                                    }
                                    else if (state > frameIndex + 1)
                                    {
                                        if (DtblTimeAssessment.Rows[i][j].ToString() != AllStateNames[state - 1])
                                        {
                                            DtblTimeAssessment.Rows[i][j] = AllStateNames[state - 1];
                                            Update_TimeAssessmentData_ObjectPrimitives(i);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                // References to state n with n ≥ frameIndex are replaced by AllStateNames[n + 1].
                // For example, with frameIndex 3, "S3…" becomes AllStateNames[4] and "S2…" is left
                // alone.
                case StateOperations.InsertPasteBefore:
                    {
                        for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                        {
                            for (int j = 0; j < DtblTimeAssessment.Columns.Count; j++)
                            {
                                if (updatingFieldsIndexes.Contains(j) && DtblTimeAssessment.Rows[i][j].ToString() != "" && DtblTimeAssessment.Rows[i][j].ToString().Substring(0, 1) == "S")
                                {
                                    var state = Convert.ToInt32(DtblTimeAssessment.Rows[i][j].ToString().Split(new char[] { ':' })[0].Substring(1));
                                    if (state >= frameIndex)
                                    {
                                        if (DtblTimeAssessment.Rows[i][j].ToString() != AllStateNames[state + 1])
                                        {
                                            DtblTimeAssessment.Rows[i][j] = AllStateNames[state + 1];
                                            Update_TimeAssessmentData_ObjectPrimitives(i);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                // References with n ≥ frameIndex - 2 become AllStateNames[n + 3]; with frameIndex
                // 5, "S3…" becomes AllStateNames[6]. No comparison is made first, so every
                // matching cell is rewritten and its row resynced.
                case StateOperations.MoveStateByThreeUp:
                    {
                        for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                        {
                            for (int j = 0; j < DtblTimeAssessment.Columns.Count; j++)
                            {
                                if (updatingFieldsIndexes.Contains(j) && DtblTimeAssessment.Rows[i][j].ToString() != "" && DtblTimeAssessment.Rows[i][j].ToString().Substring(0, 1) == "S")
                                {
                                    var state = Convert.ToInt32(DtblTimeAssessment.Rows[i][j].ToString().Split(new char[] { ':' })[0].Substring(1));
                                    if (state >= frameIndex + 1 - 3)
                                    {
                                        DtblTimeAssessment.Rows[i][j] = AllStateNames[state + 3];
                                        Update_TimeAssessmentData_ObjectPrimitives(i);
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Only refreshes the label of references to state frameIndex + 1 from
                // AllStateNames[frameIndex + 1], keeping the number. The Count check in the
                // condition keeps that index in range.
                case StateOperations.MoveState:
                    {
                        for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                        {
                            for (int j = 0; j < DtblTimeAssessment.Columns.Count; j++)
                            {
                                if (updatingFieldsIndexes.Contains(j) && DtblTimeAssessment.Rows[i][j].ToString() != "" && DtblTimeAssessment.Rows[i][j].ToString().Substring(0, 1) == "S" && frameIndex + 1 < AllStateNames.Count)
                                {
                                    var state = Convert.ToInt32(DtblTimeAssessment.Rows[i][j].ToString().Split(new char[] { ':' })[0].Substring(1));
                                    if (state == (frameIndex + 1))
                                    {
                                        if (DtblTimeAssessment.Rows[i][j].ToString() != AllStateNames[frameIndex + 1])
                                        {
                                            DtblTimeAssessment.Rows[i][j] = AllStateNames[frameIndex + 1];
                                            Update_TimeAssessmentData_ObjectPrimitives(i);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Cells starting with "C" are binary-input references. The single digit after "C"
                // picks the old input name from OldBinaryInputNames, and the last three characters
                // are kept as the edge text. The contact list is searched for a contact whose
                // Target matches that old name.
                case StateOperations.Hardware:
                    {
                        if (DtblTimeAssessment != null)
                        {
                            for (int i = 0; i < DtblTimeAssessment.Rows.Count; i++)
                            {
                                for (int j = 0; j < DtblTimeAssessment.Columns.Count; j++)
                                {
                                    if (updatingFieldsIndexes.Contains(j) && DtblTimeAssessment.Rows[i][j].ToString() != "" && DtblTimeAssessment.Rows[i][j].ToString().Substring(0, 1) == "C")
                                    {
                                        string content = DtblTimeAssessment.Rows[i][j].ToString();
                                        string edge = content.Substring(content.Length - 3, 3);
                                        string targetName = this.OldBinaryInputNames[int.Parse(content.Substring(1, 1)) - 1];
                                        int targetIndex = -1;
                                        for (int k = 0; k < Constants.BinaryInputCount; k++)
                                        {
                                            if (HardwareData.BinaryInputConfig.ContactDataList[k].Target.ToString() == targetName)
                                            {
                                                targetIndex = k;
                                                break;
                                            }
                                        }
                                        // No contact has the old target any more, so the reference
                                        // is cleared. Otherwise it is rebuilt with the new
                                        // position and label; for example, a match at k = 4 gives
                                        // "C5: " + label + " " + edge.
                                        if (targetIndex == -1)
                                        {
                                            DtblTimeAssessment.Rows[i][j] = "";
                                            Update_TimeAssessmentData_ObjectPrimitives(i);
                                        }
                                        else
                                        {
                                            DtblTimeAssessment.Rows[i][j] = "C" + (targetIndex + 1).ToString() + ": " + HardwareData.BinaryInputConfig.ContactDataList[targetIndex].Label + " " + edge;
                                            Update_TimeAssessmentData_ObjectPrimitives(i);
                                        }
                                    }
                                    else if (j == 3 || j == 4)
                                    {
                                        (DtblTimeAssessment.Rows[i][DtblTimeAssessmentColumnNames.colObj.ToString()] as TimeAssessmentData).UpdateHardwareChange();
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Null and ImportToProject leave the table unchanged.
                case StateOperations.ImportToProject: break;
            }

        }



        #endregion



        #region Ramp Assessment

        /// <summary>
        /// Appends a fresh default ramp assessment row.
        /// </summary>
        public void AddRampAssessmentItem()
        {
            AddRampAssessmentItem(new RampAssessmentData(XRioData, GlobalSetting, HardwareData), -1);
        }
        /// <summary>
        /// Mirrors the object's fields into a new row like the time version. The assessment image
        /// always starts as a clone of notTested whatever data.State is, so a pasted copy shows not
        /// tested until it is evaluated again. An insertIndex outside 0..Count-1 appends.
        /// </summary>
        public void AddRampAssessmentItem(RampAssessmentData data, int insertIndex = -1)
        {
            DataRow dr = DtblRampAssessment.NewRow();
            dr[DtblRampAssessmentColumnNames.colName.ToString()] = data.Name;
            dr[DtblRampAssessmentColumnNames.colRampState.ToString()] = data.RampState;
            dr[DtblRampAssessmentColumnNames.colCondition.ToString()] = data.Condition;
            dr[DtblRampAssessmentColumnNames.colSignal.ToString()] = data.Signal;
            dr[DtblRampAssessmentColumnNames.colSignalType.ToString()] = data.SignalType;
            dr[DtblRampAssessmentColumnNames.colNom.ToString()] = data.Nom;
            dr[DtblRampAssessmentColumnNames.colDevMinus.ToString()] = data.DevMinus;
            dr[DtblRampAssessmentColumnNames.colDevPlus.ToString()] = data.DevPlus;
            dr[DtblRampAssessmentColumnNames.colAct.ToString()] = data.Act;
            dr[DtblRampAssessmentColumnNames.colDev.ToString()] = data.Dev;
            dr[DtblRampAssessmentColumnNames.colAssessment.ToString()] = Properties.Resources.notTested.Clone();
            dr[DtblRampAssessmentColumnNames.colTAct.ToString()] = data.TAct;
            dr[DtblRampAssessmentColumnNames.colResult.ToString()] = data.ResultContent;
            dr[DtblRampAssessmentColumnNames.colTActFinalStep.ToString()] = data.TActFinalStep;
            dr[DtblRampAssessmentColumnNames.colComment.ToString()] = data.Comment;
            dr[DtblRampAssessmentColumnNames.colObj.ToString()] = data;


            if (insertIndex >= 0 && insertIndex < DtblRampAssessment.Rows.Count)
            {
                DtblRampAssessment.Rows.InsertAt(dr, insertIndex);
            }
            else
            {
                DtblRampAssessment.Rows.Add(dr);
            }

        }
        /// <summary>
        /// Inserts a fresh default ramp item at index, or appends it when index is out of range.
        /// </summary>
        public void InsertRampAssessmentItem(int index)
        {
            AddRampAssessmentItem(new RampAssessmentData(XRioData, GlobalSetting, HardwareData), index);
        }
        /// <summary>
        /// Keeps a reference, not a copy; the clone is taken at paste time.
        /// </summary>
        public void CopyRampAssessmentItem(int index)
        {
            if (index != -1)
            {
                RampAssessmentClippedRow = DtblRampAssessment.Rows[index][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData;
            }
        }
        /// <summary>
        /// Adds a clone after row index. If TestNear has results, it then evaluates row index + 1
        /// at once against the current repetition's results from
        /// CalculateCurrentRepetionNumberResultList(-1).
        /// </summary>
        public void PasteRampAssessmentItem(int index)
        {
            if (RampAssessmentClippedRow != null)
            {

                AddRampAssessmentItem(RampAssessmentClippedRow.Clone() as RampAssessmentData, index + 1);
                if (TestNear.ResultDataList.Count > 0)
                {
                    List<TestResultData> CurrentRepetionNumberresultList = this.CalculateCurrentRepetionNumberResultList(-1);
                    UpdateRampAssessmentByRowIndex(CurrentRepetionNumberresultList, index + 1);
                }
            }
        }
        /// <summary>
        /// Uses plain RemoveAt, unlike the time table, and keeps the table non-empty by adding a
        /// default item after its last row is removed. An index of -1 or one past the end does
        /// nothing.
        /// </summary>
        public void RemoveRampAssessmentItem(int index)
        {
            if (index != -1 && index < DtblRampAssessment.Rows.Count)
            {
                if (DtblRampAssessment.Rows.Count > 1)
                {
                    DtblRampAssessment.Rows.RemoveAt(index);
                }
                else
                {
                    DtblRampAssessment.Rows.RemoveAt(index);
                    AddRampAssessmentItem();
                }
            }
        }

        /// <summary>
        /// Copies the five text cells of a ramp row back into its RampAssessmentData. It then
        /// refreshes the calculated conditions with MoveState at CurrentFrameIndex, so every ramp
        /// cell sync also updates those conditions.
        /// </summary>
        public void Update_RampAssessmentData_ObjectPrimitives(int rowIndex)
        {
            if (rowIndex < DtblRampAssessment.Rows.Count)
            {
                DataRow dr = DtblRampAssessment.Rows[rowIndex];
                RampAssessmentData data = dr[DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData;
                data.Name = dr[DtblRampAssessmentColumnNames.colName.ToString()].ToString();
                data.RampState = dr[DtblRampAssessmentColumnNames.colRampState.ToString()].ToString();
                data.Condition = dr[DtblRampAssessmentColumnNames.colCondition.ToString()].ToString();
                data.Signal = dr[DtblRampAssessmentColumnNames.colSignal.ToString()].ToString();
                data.SignalType = dr[DtblRampAssessmentColumnNames.colSignalType.ToString()].ToString();
                UpdateCalculatedConditions(StateOperations.MoveState, CurrentFrameIndex);
            }
        }
        #endregion
        #endregion
    }
}
