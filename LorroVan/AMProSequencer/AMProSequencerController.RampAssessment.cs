/*
 * Keeps the controller's ramp-assessment table in step with edits to the state list and to the
 * hardware. It also evaluates each ramp-assessment row against one repetition's recorded results
 * and adds value-assessment rows. UpdateRampAssessment rewrites a row's state, condition and
 * signal text after a state operation, then refreshes the row's data object through
 * Update_RampAssessmentData_ObjectPrimitives and, where the limits need a new unit, through
 * RampAssessmentChangeUnit. For evaluation, UpdateRampAssessmentByRowIndex hands the row's
 * RampAssessmentData to UpdateRampAssessmentResult, which finds the state's time window and
 * measures the operating time. CalculateValueAssessment then checks the signal value at that
 * moment against the nominal and limits. RampAssessmentIsPassed is shared state: it is ANDed per
 * evaluated row, and IsDTBLRampAssessmentPassed rebuilds it from every row.
 */
using LorroVan.Properties;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Data;
using Array = System.Array;
using File = System.IO.File;
using static QuareLia.DataManager.Constants;
using System.Linq;
using QuareLia.Arithmetic;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
        : Master.MasterController
    {
        /// <summary>
        /// Each row names its state as text whose part before the first colon is one letter and a
        /// number; "S3: ..." parses to 3. The cases below move that number by the shift the
        /// operation at frameIndex caused and write in the matching entry of AllStateNames. Rows
        /// with empty state text are skipped wherever the number is parsed, and Convert.ToInt32
        /// throws if the part after the letter is not a number.
        /// </summary>
        public void UpdateRampAssessment(StateOperations operation, int frameIndex)
        {
            switch (operation)
            {
                case StateOperations.InsertPasteBefore:
                    // Rows at state number frameIndex + 1 or later move up by one. With frameIndex
                    // 1, a row on "S2..." gets AllStateNames[3] and a row on "S1..." is left
                    // alone. The row's data object is refreshed only when the text really changes.
                    for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                    {
                        if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != "")
                        {
                            int stateIndex = Convert.ToInt32(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString().Split(':')[0].Substring(1));
                            // Rows pointing at the affected state or further on are renamed with
                            // the text now held in AllStateNames.
                            if (stateIndex >= frameIndex + 1)
                            {
                                if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != AllStateNames[stateIndex + 1])
                                {
                                    DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()] = AllStateNames[stateIndex + 1];
                                    Update_RampAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                case StateOperations.Remove:
                    // Only rows above frameIndex + 1 move down by one, and rows naming exactly
                    // frameIndex + 1 keep their text. With frameIndex 2, "S5..." becomes
                    // AllStateNames[4] and "S3..." is untouched.
                    for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                    {
                        if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != "")
                        {
                            int stateIndex = Convert.ToInt32(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString().Split(':')[0].Substring(1));
                            if (stateIndex > frameIndex + 1)
                            {
                                if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != AllStateNames[stateIndex - 1])
                                {
                                    DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()] = AllStateNames[stateIndex - 1];
                                    Update_RampAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                case StateOperations.Copied:
                    // The threshold here is frameIndex itself, one lower than for
                    // InsertPasteBefore. With frameIndex 2, a row on "S2..." already moves to
                    // AllStateNames[3].
                    for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                    {
                        if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != "")
                        {
                            int stateIndex = Convert.ToInt32(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString().Split(':')[0].Substring(1));
                            if (stateIndex >= frameIndex)
                            {
                                if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != AllStateNames[stateIndex + 1])
                                {
                                    DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()] = AllStateNames[stateIndex + 1];
                                    Update_RampAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                case StateOperations.InsertPasteAfter:
                    // Shifts by three instead of one and starts three below frameIndex. With
                    // frameIndex 5, every row from "S2..." onward takes AllStateNames[stateIndex +
                    // 3]. There is no unchanged-text check, so every matching row is rewritten and
                    // refreshed.
                    for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                    {
                        if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != "")
                        {
                            int stateIndex = Convert.ToInt32(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString().Split(':')[0].Substring(1));
                            if (stateIndex >= frameIndex - 3)
                            {
                                DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()] = AllStateNames[stateIndex + 3];
                                Update_RampAssessmentData_ObjectPrimitives(i);
                            }
                        }
                    }
                    break;
                case StateOperations.Replaced:
                    for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                    {
                        // The check against AllStateNames.Count guards the index frameIndex + 1
                        // used below. Only rows naming exactly that state are renamed, and no
                        // other row's number moves.
                        if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != "" && frameIndex + 1 < AllStateNames.Count)
                        {
                            int stateIndex = Convert.ToInt32(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString().Split(':')[0].Substring(1));
                            if (stateIndex == frameIndex + 1)
                            {
                                if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != AllStateNames[frameIndex + 1])
                                {
                                    DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()] = AllStateNames[frameIndex + 1];
                                    Update_RampAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                case StateOperations.StateChanged:
                    // After a hardware change, each row's data object is told first. The condition
                    // and signal texts are then rebuilt against the current binary-input and
                    // signal lists.
                    if (DtblRampAssessment != null)
                    {
                        bool changed = false;
                        for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                        {
                            (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData).UpdateHardwareChange();
                            // changed is reset for every row, so a row is refreshed only when its
                            // own condition or signal was rewritten.
                            changed = false;
                            string binaryInput;
                            if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colCondition.ToString()].ToString() != "")
                            {
                                if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colCondition.ToString()].ToString() != EndOfState)
                                {
                                    binaryInput = DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colCondition.ToString()].ToString();
                                    // The condition text is read as ending in three characters
                                    // that are kept unchanged, with a single digit right after its
                                    // first character. That digit minus one picks an entry of
                                    // OldBinaryInputNames, which is then looked for among the
                                    // current contacts' Target values.
                                    string trigEdgePolality = binaryInput.Substring(binaryInput.Length - 3, 3);
                                    string orginalName = OldBinaryInputNames[int.Parse(binaryInput.Substring(1, 1)) - 1];
                                    int binaryInputIndex = -1;
                                    for (int j = 0; j < BinaryInputCount; j++)
                                        if (HardwareData.BinaryInputConfig.ContactDataList[j].Target.ToString() == orginalName)
                                        {
                                            binaryInputIndex = j;
                                            break;
                                        }
                                    // If no contact has that target any more, the condition is
                                    // cleared. Otherwise it is rebuilt from the new position and
                                    // label: a match at j = 2 with label X gives "C3: X " followed
                                    // by the kept three-character ending.
                                    if (binaryInputIndex == -1)
                                        DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colCondition.ToString()] = "";
                                    else
                                        DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colCondition.ToString()] = 'C' + (binaryInputIndex + 1).ToString() + ": " + HardwareData.BinaryInputConfig.ContactDataList[binaryInputIndex].Label + ' ' + trigEdgePolality;
                                    changed = true;
                                }
                            }
                            binaryInput = DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colSignal.ToString()].ToString();
                            if (binaryInput != "")
                            {
                                // The signal is matched on its part before the first colon against
                                // a freshly built list, and the whole list entry replaces it; with
                                // no match the cell becomes empty. The list is rebuilt for every
                                // row that has a signal.
                                List<string> updatedSignalLst = UpdateListOfSignalForRampAssessment();
                                string[] signalParts = binaryInput.Split(':');
                                binaryInput = "";
                                for (int j = 0; j < updatedSignalLst.Count; j++)
                                    if (signalParts[0] == updatedSignalLst[j].Split(':')[0])
                                    {
                                        binaryInput = updatedSignalLst[j];
                                        break;
                                    }
                                DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colSignal.ToString()] = binaryInput;
                                changed = true;
                            }
                            if (changed)
                                Update_RampAssessmentData_ObjectPrimitives(i);
                        }
                    }
                    break;
                case StateOperations.Append:
                    // For a frame that is not StepRamp, rows bound to state frameIndex + 1 lose
                    // their state, condition and signal. RampAssessmentChangeUnit then finds the
                    // signal empty and sets the limit formats to Null.
                    if (CurrentFrame.Type != FrameType.StepRamp && CurrentFrame.Type != FrameType.StepRamp)
                        for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                        {
                            if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != "")
                            {
                                int stateIndex = Convert.ToInt32(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString().Split(':')[0].Substring(1));
                                if (stateIndex == frameIndex + 1)
                                {
                                    DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()] = "";
                                    DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colCondition.ToString()] = "";
                                    DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colSignal.ToString()] = "";
                                    Update_RampAssessmentData_ObjectPrimitives(i);
                                    RampAssessmentChangeUnit(i);
                                }
                            }
                        }
                    break;
                case StateOperations.FrameEdited:
                    // Only the signal of rows on state frameIndex + 1 is cleared; state and
                    // condition stay. RampAssessmentChangeUnit then sees an empty signal and sets
                    // the limit formats back to Null.
                    for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
                    {
                        if (DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString() != "")
                        {
                            int stateIndex = Convert.ToInt32(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colRampState.ToString()].ToString().Split(':')[0].Substring(1));
                            if (stateIndex == frameIndex + 1)
                            {
                                DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colSignal.ToString()] = "";
                                Update_RampAssessmentData_ObjectPrimitives(i);
                                RampAssessmentChangeUnit(i);
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Clears one row's state, condition and signal text and sets its nominal and both
        /// deviation cells to Null format. The row's data object is not refreshed here.
        /// </summary>
        public void ResetRampAssessment(int rowIndex)
        {
            DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colRampState.ToString()] = "";
            DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colCondition.ToString()] = "";
            DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colSignal.ToString()] = "";
            (DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colNom.ToString()] as Content).FormatType = FormatTypes.Null;
            (DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colDevMinus.ToString()] as Content).FormatType = FormatTypes.Null;
            (DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colDevPlus.ToString()] as Content).FormatType = FormatTypes.Null;
        }
        /// <summary>
        /// Evaluates one row for one repetition and writes the passed, failed or not-tested
        /// resource into its assessment cell. RampAssessmentIsPassed is ANDed, so one Failed row
        /// keeps it false until it is set again, for example by IsDTBLRampAssessmentPassed.
        /// Not_Tested rows leave it unchanged.
        /// </summary>
        public void UpdateRampAssessmentByRowIndex(List<TestResultData> CurrentRepetionNumberresultList, int rowIndex)
        {
            DataRow dr = DtblRampAssessment.Rows[rowIndex];
            RampAssessmentData rad = dr[DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData;
            UpdateRampAssessmentResult(CurrentRepetionNumberresultList, rad);
            dr[DtblRampAssessmentColumnNames.colAssessment.ToString()] = rad.State == TestState.Passed ? Resources.passed : (rad.State == TestState.Failed ? Resources.failed : Resources.notTested);
            RampAssessmentIsPassed = RampAssessmentIsPassed && rad.State != TestState.Failed;
        }
        /// <summary>
        /// The state starts as Not_Tested and changes only if CalculateValueAssessment decides it.
        /// The ramp state "S&lt;n&gt;..." gives frame index n - 1; every 'S' is removed before
        /// parsing. The search window comes from the results carrying that FrameNumber.
        /// </summary>
        void UpdateRampAssessmentResult(List<TestResultData> CurrentRepetionNumberresultList, RampAssessmentData rad)
        {
            rad.State = TestState.Not_Tested;
            bool opDone = false;
            if (rad.RampState != "")
            {
                // tEnd starts at 1e16, the same constant CalculateValueAssessment compares act
                // values against. tAct and tSig start at -1, which below means no time found.
                double tStart = 0, tEnd = 10000000000000000;
                double tAct = -1, tSig = -1;

                int ignoreBeforeStateIndex = -1;
                ignoreBeforeStateIndex = int.Parse(rad.RampState.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;
                // tStart is the TotalTime of the first result recorded for that frame; when there
                // is none it stays 0.
                if (CurrentRepetionNumberresultList.Find(r => r.FrameNumber == ignoreBeforeStateIndex) != null)
                {
                    tStart = CurrentRepetionNumberresultList.Find(r => r.FrameNumber == ignoreBeforeStateIndex).TotalTime;
                }
                // tEnd becomes the frame's last result time, replaced by the next frame's first
                // result time when one exists. For example, frame 2 last at 3500 and frame 3 first
                // at 3600 give 3600. With no result for the frame, tEnd keeps its large start
                // value.
                int ignoreAfterStateIndex = int.Parse(rad.RampState.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;
                TestResultData end = CurrentRepetionNumberresultList.FindLast(r => r.FrameNumber == ignoreAfterStateIndex);
                if (end != null)
                {
                    tEnd = end.TotalTime;
                    TestResultData nextFrameStartTRD = CurrentRepetionNumberresultList.Find(r => r.FrameNumber == ignoreAfterStateIndex + 1);
                    if (nextFrameStartTRD != null)
                        tEnd = nextFrameStartTRD.TotalTime;
                }

                // tAct is the time the helper returns for the ramp state between tStart and tEnd;
                // no trigger condition is passed.
                tAct = Utilities.CalcMeasurementAssessementTime(CurrentRepetionNumberresultList, tStart, rad.RampState, tEnd, null);

                if (rad.Condition != "")
                {
                    // EndOfState takes the signal time from the end of the state. If the state's
                    // frame is the last frame in the results, that is its last result time;
                    // otherwise it is just before the next frame's first result.
                    if (rad.Condition == EndOfState)
                    {
                        if (CurrentRepetionNumberresultList.Count != 0)
                            if (ignoreBeforeStateIndex == CurrentRepetionNumberresultList.Last().FrameNumber)
                            {
                                List<TestResultData> stateRes = CurrentRepetionNumberresultList.FindAll(r => r.FrameNumber == ignoreBeforeStateIndex);
                                if (stateRes != null && stateRes.Count() > 0)
                                {
                                    tSig = stateRes.Last().TotalTime;
                                }
                            }
                            else
                            {
                                TestResultData nextFrameStartTRD = CurrentRepetionNumberresultList.Find(r => r.FrameNumber == ignoreBeforeStateIndex + 1);
                                if (nextFrameStartTRD != null)
                                {
                                    tSig = nextFrameStartTRD.TotalTime - 0.0005; //very little amount before new state begins..
                                }
                            }
                    }
                    else
                    {
                        // Any other condition is searched from tAct, not tStart, so the signal is
                        // looked for only from the ramp time on, with rad.TrigCondition passed
                        // along.
                        tSig = Utilities.CalcMeasurementAssessementTime(CurrentRepetionNumberresultList, tAct, rad.Condition, tEnd, rad.TrigCondition);
                    }
                }
                // A result needs both times found. Otherwise the row stays Not_Tested and its
                // values are blanked below.
                if (tAct != -1 && tSig != -1)
                {
                    opDone = true;
                    rad.TAct.FormatType = FormatTypes.Time;
                    rad.TAct.ReadOnly = true;
                    // Result times are divided by 10000 here and multiplied by 0.0001 for
                    // exactTime below, so TAct and the evaluation instant share one scale. tAct
                    // 20000 and tSig 45000 give TAct 2.5.
                    rad.TAct.Value = (tSig - tAct) / 10000;

                    // The delta and reset fragments of frame n - 1 give the ramp step time and the
                    // reset ramp time.
                    _BaseFrag frag = TestNear.FrameList[ignoreBeforeStateIndex].FragDelta, fragR = TestNear.FrameList[ignoreBeforeStateIndex].FragReset;

                    rad.TActFinalStep.FormatType = FormatTypes.Time;
                    rad.TActFinalStep.ReadOnly = true;
                    // The whole periods (ramp time, plus the reset ramp time when reset is
                    // enabled), cut toward zero by the int cast and multiplied by the ramp time,
                    // are taken off TAct. With TAct 2.5, ramp 1.0 and no reset: 2.5 - 2 x 1.0 =
                    // 0.5. With a 0.5 reset ramp the period is 1.5, one period fits, and the
                    // result is 2.5 - 1 x 1.0 = 1.5.
                    rad.TActFinalStep.Value = rad.TAct.Value - (int)(rad.TAct.Value /
                        (frag.RampTime.Value + (fragR.EnableResetTime ? fragR.RampTime.Value : 0)))
                        * frag.RampTime.Value;


                    // The value check runs only when a signal and a signal type other than None
                    // are set, and it can set rad.state through the ref parameter. Without it,
                    // only the actual value is blanked and the state stays Not_Tested.
                    if (!string.IsNullOrWhiteSpace(rad.Signal) && !string.IsNullOrWhiteSpace(rad.SignalType) && rad.SignalType != AssessmentSignalType.None.ToString())
                        CalculateValueAssessment("", rad.Signal, rad.SignalType, tSig * 0.0001, rad.Act, rad.Nom, rad.Dev, rad.DevMinus, rad.DevPlus, ref rad.state);
                    else
                        rad.Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                }
            }
            // Any path without both times found blanks the actual, deviation and both time cells.
            if (!opDone)
            {
                rad.Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                rad.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                rad.TAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                rad.TActFinalStep.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            }
        }
        /// <summary>
        /// Computes the signal value at exactTime in a freshly built fragment and writes it into
        /// act. When a nominal is set, it derives dev and the pass or fail state from the limits. A
        /// referenceState "S&lt;n&gt;..." only switches the channel lookup to frame n - 1's main
        /// fragment; the value itself is always read from the fresh fragment.
        /// </summary>
        void CalculateValueAssessment(string referenceState, string signal, string signalType, double exactTime,
            Content act, Content nom, Content dev, Content devMinus, Content devPlus, ref TestState state)
        {
            // A trailing " Without Offset" is removed from the name used for the lookup and passed
            // to the calculation as a flag.
            bool signalWithoutOffset = signal.EndsWith(" Without Offset");
            signal = signal.Replace(" Without Offset", "");

            _BaseFrag frag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            CalculateValueOfAllParametersOfFragByTime(frag, exactTime, BothRMSINS.none, false, 0, false, signalWithoutOffset, isAllSignalInTransient: false);
            _BaseFrag fragRef = frag;
            if (!string.IsNullOrEmpty(referenceState))
            {
                int refrenceStateIndex = int.Parse(referenceState.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;
                fragRef = TestNear.FrameList[refrenceStateIndex].FragMain;
            }
            fragRef.UpdateCalculatedChannelName(SignalViewData.OperationList);
            // The channel row is found by name in fragRef, and the first match ends the loop. The
            // signal type, by enum name or description, picks the column: Altitude 1, Latitude 3,
            // Longitude 4, Speed 5, Heading 6. idxX and idxY stay -1 when nothing matches.
            int idxX = -1, idxY = -1;
            for (int j = 0; j < fragRef.DtblMain.Rows.Count && idxX == -1; j++)
            {
                if (signal == fragRef.DtblMain.Rows[j][FragDTBLColumn.ChannelName.ToString()].ToString())
                {
                    idxX = j;

                    if (signalType == AssessmentSignalType.Altitude.ToString() || signalType == AssessmentSignalType.Altitude.GetDescription())
                        idxY = 1;
                    else if (signalType == AssessmentSignalType.Latitude.ToString() || signalType == AssessmentSignalType.Latitude.GetDescription())
                        idxY = 3;
                    else if (signalType == AssessmentSignalType.Longitude.ToString() || signalType == AssessmentSignalType.Longitude.GetDescription())
                        idxY = 4;
                    else if (signalType == AssessmentSignalType.Speed.ToString() || signalType == AssessmentSignalType.Speed.GetDescription())
                        idxY = 5;
                    else if (signalType == AssessmentSignalType.Heading.ToString() || signalType == AssessmentSignalType.Heading.GetDescription())
                        idxY = 6;
                }
            }
            // The row and column found in fragRef are read from frag, so the two tables must list
            // channels in the same order. An empty cell gives act NaN format; otherwise the cell's
            // format is copied.
            if (((Content)frag.DtblMain.Rows[idxX][idxY]).TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
                act.FormatType = FormatTypes.NaN;
            else
                act.FormatType = (frag.DtblMain.Rows[idxX][idxY] as Content).FormatType;
            act.Value = (frag.DtblMain.Rows[idxX][idxY] as Content).Value;
            act.ReadOnly = true;

            // Deviation and state need a nominal that is set and an act value other than 1e16.
            if (!nom.CheckNumberIsEmpty() && act.Value != 10000000000000000)
            {
                dev.Value = act.Value - nom.Value;
                dev.ReadOnly = true;
                // When Mathematics.IsEqual treats the nominal as zero, dev stays absolute in the
                // nominal's format. Otherwise it becomes a percentage: act 105 and nom 100 give 5,
                // act 95 gives -5.
                if (Mathematics.IsEqual(nom.Value, 0, 4))
                    dev.FormatType = act.FormatType == FormatTypes.NaN ? FormatTypes.NaN : nom.FormatType;
                else
                {
                    dev.FormatType = act.FormatType == FormatTypes.NaN ? FormatTypes.NaN : FormatTypes.Percent;
                    dev.Value = ((dev.Value) / nom.Value) * 100;
                }
                // The pass band follows which limits are set. Both give [nom - devMinus, nom +
                // devPlus], so nom 100, devMinus 2 and devPlus 3 pass 98 to 103. Only devMinus
                // gives [nom - devMinus, nom], only devPlus gives [nom, nom + devPlus], and
                // neither requires exact equality.
                if (!devMinus.CheckNumberIsEmpty())
                {
                    if (!devPlus.CheckNumberIsEmpty())
                        state = nom.Value - devMinus.Value <= act.Value && act.Value <= nom.Value + devPlus.Value ? TestState.Passed : TestState.Failed;
                    else
                        state = nom.Value - devMinus.Value <= act.Value && act.Value <= nom.Value ? TestState.Passed : TestState.Failed;
                }
                else if (!devPlus.CheckNumberIsEmpty())
                    state = nom.Value <= act.Value && act.Value <= nom.Value + devPlus.Value ? TestState.Passed : TestState.Failed;
                else state = act.Value == nom.Value ? TestState.Passed : TestState.Failed;
            }
            else
                dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            // Act values above 1e16 are shown empty. This setting goes to act and dev alike and
            // replaces the dev setting made in the else branch above.
            TypeOfTextNumbers tonT = act.Value > 10000000000000000 ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            act.TypeOfTextNumber = tonT;
            dev.TypeOfTextNumber = tonT;

            // Only the fragment built in this method is disposed; a reference frame's fragment
            // from TestNear is not.
            frag.Dispose();
            frag = null;
        }

        /// <summary>
        /// Rebuilds RampAssessmentIsPassed over all rows: false at the first Failed row, otherwise
        /// true. Not_Tested rows and an empty table therefore count as passed.
        /// </summary>
        public bool IsDTBLRampAssessmentPassed()
        {
            for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
            {
                RampAssessmentData rad = (RampAssessmentData)DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()];
                if (rad.State == TestState.Failed)
                {
                    RampAssessmentIsPassed = false;
                    return RampAssessmentIsPassed;
                }
            }
            RampAssessmentIsPassed = true;
            return RampAssessmentIsPassed;
        }
        /// <summary>
        /// Gives a row's nominal and deviation cells the format of its signal's channel cell, read
        /// from a fragment built at time 0. No signal, or a None type, gives Null formats, and an
        /// empty channel cell gives NaN.
        /// </summary>
        public void RampAssessmentChangeUnit(int rowIndex)
        {
            _BaseFrag frag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            CalculateValueOfAllParametersOfFragByTime(frag, 0, BothRMSINS.none, false, 0, false, false, "None", false, true);
            frag.UpdateCalculatedChannelName(SignalViewData.OperationList);
            string signal = DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colSignal.ToString()].ToString();
            signal = signal.Replace(" Without Offset", "");
            string signalType = DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colSignalType.ToString()].ToString();
            Content nom = DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colNom.ToString()] as Content;
            Content devMinus = DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colDevMinus.ToString()] as Content;
            Content devPlus = DtblRampAssessment.Rows[rowIndex][DtblRampAssessmentColumnNames.colDevPlus.ToString()] as Content;

            if (string.IsNullOrWhiteSpace(signal) || string.IsNullOrWhiteSpace(signalType) || signalType == AssessmentSignalType.None.ToString())
            {
                nom.FormatType = FormatTypes.Null;
                devMinus.FormatType = FormatTypes.Null;
                devPlus.FormatType = FormatTypes.Null;
                return;
            }

            int idxX = -1, idxY = -1;
            for (int j = 0; j < frag.DtblMain.Rows.Count && idxX == -1; j++)
            {
                // Names come from CurrentFrag, while the loop bound and the cell read come from
                // frag, so both tables must share row order. Only enum names are matched here, not
                // descriptions as in CalculateValueAssessment.
                if (signal == CurrentFrag.DtblMain.Rows[j][FragDTBLColumn.ChannelName.ToString()].ToString())
                {
                    idxX = j;

                    if (signalType == AssessmentSignalType.Altitude.ToString())
                        idxY = 1;
                    else if (signalType == AssessmentSignalType.Latitude.ToString())
                        idxY = 3;
                    else if (signalType == AssessmentSignalType.Longitude.ToString())
                        idxY = 4;
                    else if (signalType == AssessmentSignalType.Speed.ToString())
                        idxY = 5;
                    else if (signalType == AssessmentSignalType.Heading.ToString())
                        idxY = 6;
                }
            }
            if (((Content)frag.DtblMain.Rows[idxX][idxY]).TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
            {
                nom.FormatType = FormatTypes.NaN;
                devMinus.FormatType = FormatTypes.NaN;
                devPlus.FormatType = FormatTypes.NaN;
                return;
            }
            nom.FormatType = (frag.DtblMain.Rows[idxX][idxY] as Content).FormatType;
            devMinus.FormatType = (frag.DtblMain.Rows[idxX][idxY] as Content).FormatType;
            devPlus.FormatType = (frag.DtblMain.Rows[idxX][idxY] as Content).FormatType;
        }

        #region Add Content
        /// <summary>
        /// Appends a row for a new default ValueAssessmentData.
        /// </summary>
        public void AddValueAssessmentItem()
        {
            AddValueAssessmentItem(new ValueAssessmentData(XRioData, GlobalSetting, HardwareData));
        }
        /// <summary>
        /// Fills a new DtblValueAssessment row from data's properties and keeps data itself in
        /// colObj, so the row and its data object travel together.
        /// </summary>
        public void AddValueAssessmentItem(ValueAssessmentData data, int insertIndex = -1)
        {
            DataRow row = DtblValueAssessment.NewRow();
            row[DtblValueAssessmentColumnNames.colName.ToString()] = data.Name;
            row[DtblValueAssessmentColumnNames.colReferenceState.ToString()] = data.ReferenceState;
            row[DtblValueAssessmentColumnNames.colSignal.ToString()] = data.Signal;
            row[DtblValueAssessmentColumnNames.colSignalType.ToString()] = data.SignalType;
            row[DtblValueAssessmentColumnNames.colTime.ToString()] = data.Time;
            row[DtblValueAssessmentColumnNames.colNom.ToString()] = data.Nom;
            row[DtblValueAssessmentColumnNames.colDevMinus.ToString()] = data.DevMinus;
            row[DtblValueAssessmentColumnNames.colDevPlus.ToString()] = data.DevPlus;
            row[DtblValueAssessmentColumnNames.colAct.ToString()] = data.Act;
            row[DtblValueAssessmentColumnNames.colDev.ToString()] = data.Dev;
            // Each new row gets its own clone of the not-tested resource rather than the shared
            // instance.
            row[DtblValueAssessmentColumnNames.colAssessment.ToString()] = Resources.notTested.Clone();
            row[DtblValueAssessmentColumnNames.colResult.ToString()] = data.ResultContent;
            row[DtblValueAssessmentColumnNames.colComment.ToString()] = data.Comment;
            row[DtblValueAssessmentColumnNames.colObj.ToString()] = data;

            // An insertIndex from 0 to Count - 1 inserts there; -1 or any other value out of range
            // appends.
            if (insertIndex >= 0 && insertIndex < DtblValueAssessment.Rows.Count)
                DtblValueAssessment.Rows.InsertAt(row, insertIndex);
            else
                DtblValueAssessment.Rows.Add(row);
        }
        /// <summary>
        /// Inserts a new default item before row index; an index equal to the row count, or
        /// otherwise out of range, appends it.
        /// </summary>
        public void InsertValueAssessmentItem(int index)
        {
            AddValueAssessmentItem(new ValueAssessmentData(XRioData, GlobalSetting, HardwareData), index);
        }
        /// <summary>
        /// Keeps a reference to the row's data object, not a copy, so later edits to that row are
        /// seen through ValueAssessmentClippedRow. An index of -1 leaves it unchanged.
        /// </summary>
        public void CopyValueAssessmentItem(int index)
        {
            if (index != -1)
                ValueAssessmentClippedRow = DtblValueAssessment.Rows[index][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData;
        }
        #endregion
    }
}
