/*
 * Assesses test results in three DataTable-backed tables: transient assessments, calculated
 * conditions and level assessments. Each row keeps its data object in the colObj cell, and the
 * other cells are display copies of its properties. For a transient assessment, the recorded trip
 * samples of one state are compared with a reference digital signal from that state's comtrade at
 * a set of critical times. For a calculated condition, the Act values of two ramp or value
 * assessment rows are combined by a formula and checked against a nominal value with tolerances.
 * CalculatedConditionsClippedRow carries a copied row from CopyCalculatedConditionsItem to
 * PasteCalculatedConditionsItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using QuareLia;
using QuareLia.Arithmetic;
using LorroVan.Master;
using QuareLia.DataManager;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Transient Assessment

        /// <summary>Updates the transient assessment result.</summary>
        private void UpdateTransientAssessmentResult(List<TestResultData> CurrentRepetionNumberresultList, TransientAssessmentData tad)
        {
            // Check Number Is Empty
            tad.State = TestState.Not_Tested;
            // Nothing is assessed unless the state, signal, reference signal and both deviations
            // are filled in; otherwise the state set just above stays Not_Tested.
            if (tad.TransientState != "" && tad.Signal != "" && tad.ReferenceSignal != "" && !tad.DevMinus.CheckNumberIsEmpty() && !tad.DevPlus.CheckNumberIsEmpty())
            {
                tad.ClearResult();
                if (tad.Signal != "" && tad.ReferenceSignal != "")
                {
                    // The state number is the text before the first colon with 'S' removed, made
                    // zero-based; for example "S3: Fault" gives "S3", then 3, then index 2.
                    // int.Parse throws if that text is not an integer.
                    int StateIndex = int.Parse(tad.TransientState.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;

                    // Starts as passed; only a mismatch at a critical time outside every tolerance
                    // window turns it false.
                    bool IsPassed = true;
                    // Holds the times, relative to the state start, at which the recorded and
                    // reference values are compared.
                    List<double> criticalTimes = new List<double>();

                    // Seeded with 0 so the state start counts as a reference edge, and times just
                    // after it fall inside its tolerance window.
                    List<double> referenceSignalYstep = new List<double>()
                    {
                        0
                    };
                    // Channel index taken the same way as the state index, e.g. "C2: Trip" gives
                    // TripValues index 1.
                    int signalName = int.Parse(tad.Signal.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("C", "")) - 1;
                    // Last seen trip value, starting at 0, so the first sample with a nonzero
                    // value counts as a change.
                    int signalValue = 0;

                    // All recorded samples of this state in the current repetition; FindAll
                    // returns an empty list, not null, when none match.
                    List<TestResultData> resultList = CurrentRepetionNumberresultList.FindAll(r => r.FrameNumber == StateIndex);

                    if (resultList != null && resultList.Count > 0)
                    {
                        // Every time in this method is divided by 10000 and measured from this
                        // first sample of the state.
                        double Start = resultList[0].TotalTime / 10000d;

                        double stateDuration = 0;

                        // For the last state there is no following state, so the duration runs to
                        // the state's own last sample. Otherwise it runs to the first sample of
                        // the next state. If that sample is missing, the duration stays 0 and
                        // every clamped time collapses to 0.
                        if (StateIndex == CurrentRepetionNumberresultList.Last().FrameNumber)
                        {
                            stateDuration = resultList.Last().TotalTime / 10000d - Start;
                        }
                        else
                        {
                            TestResultData td2 = CurrentRepetionNumberresultList.Find(r => r.FrameNumber == StateIndex + 1);
                            if (td2 != null)
                                stateDuration = td2.TotalTime / 10000d - Start;
                        }

                        // Each change of the recorded trip channel adds the time of that change as
                        // a critical time. The loop stops one before the end, so the last sample
                        // is never examined.
                        for (int i = 0; i < resultList.Count - 1; i++)
                        {
                            if (resultList[i].TripValues[signalName] != signalValue)
                            {
                                criticalTimes.Add(resultList[i].TotalTime / 10000d - Start);
                                signalValue = resultList[i].TripValues[signalName];
                            }
                        }

                        string nameSignal = tad.ReferenceSignal;
                        // The reference channel is matched by exact channel name. If none is
                        // found, or it has no values, no comparison is made and the state ends
                        // Passed.
                        DigitalSignal ds = TestNear.FrameList[StateIndex].OriginalComtrade.DigitalSignals.Find(r => r.Channel == nameSignal);

                        int referenceSignalY = 0;
                        if (ds != null)
                        {
                            if (ds.Value.Count > 0)
                            {
                                // With a single value the step falls back to 0.001; otherwise it
                                // is the spacing of the first two timestamps divided by one
                                // million, the same scale as t below.
                                double sampleStep = 0.001;
                                if (ds.Value.Count > 1)
                                {
                                    sampleStep = (ds.T[1] - ds.T[0]) / (1000.0 * 1000.0);
                                }

                                // Each point where the reference value differs from the previous
                                // one is an edge. t is its timestamp scaled by one million and
                                // shifted by the comtrade start time, so it is relative to the
                                // state start.
                                for (int i = 0; i < ds.Value.Count - 1; i++)
                                {
                                    if (ds.Value[i] != referenceSignalY)
                                    {
                                        double t = ds.T[i] / (1000.0 * 1000.0) - TestNear.FrameList[StateIndex].OriginalComtrade.StartTime.Value;
                                        //Add the start of step
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t, 0, stateDuration));
                                        // Fifteen points are added per edge: the edge itself, one
                                        // and two sample steps either side, each with DevPlus
                                        // added and DevMinus subtracted, all clamped to [0,
                                        // stateDuration]. For example, with t=0.1, step 0.001,
                                        // DevPlus 0.005 and DevMinus 0.003, the first three are
                                        // 0.1, 0.105 and 0.097.
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t + tad.DevPlus.Value, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t - tad.DevMinus.Value, 0, stateDuration));
                                        //Add the end of step
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t + sampleStep, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t + sampleStep + tad.DevPlus.Value, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t + sampleStep - tad.DevMinus.Value, 0, stateDuration));
                                        //Add the current time of step
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t - sampleStep, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t - sampleStep + tad.DevPlus.Value, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t - sampleStep - tad.DevMinus.Value, 0, stateDuration));
                                        //Add the next time of step
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t + 2 * sampleStep, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t + 2 * sampleStep + tad.DevPlus.Value, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t + 2 * sampleStep - tad.DevMinus.Value, 0, stateDuration));
                                        //Add the previous time of step
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t - 2 * sampleStep, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t - 2 * sampleStep + tad.DevPlus.Value, 0, stateDuration));
                                        criticalTimes.Add(Mathematics.GetInBoundValue(t - 2 * sampleStep - tad.DevMinus.Value, 0, stateDuration));

                                        // The clamped edge time is remembered so the comparison
                                        // loop can skip times near it.
                                        referenceSignalYstep.Add(Mathematics.GetInBoundValue(t, 0, stateDuration));
                                        referenceSignalY = ds.Value[i];
                                    }
                                }


                                //Remove Duplicates
                                referenceSignalYstep = referenceSignalYstep.Distinct().ToList();
                                //Add startpoint
                                criticalTimes.Add(0);
                                //Add endpoint
                                criticalTimes.Add(stateDuration);

                                //Sort
                                criticalTimes.Sort();

                                //Remove Duplicates
                                criticalTimes = criticalTimes.Distinct().ToList();

                                // By now 0 and stateDuration have been added and the list is
                                // sorted and deduplicated. A time strictly between edge−DevMinus
                                // and edge+DevPlus of any reference edge is skipped. With an edge
                                // at 0.1, DevMinus 0.003 and DevPlus 0.005, 0.098 is skipped but
                                // the boundary 0.097 is compared.
                                for (int i = 0; i < criticalTimes.Count; i++)
                                {
                                    bool contain = false;
                                    for (int j = 0; j < referenceSignalYstep.Count; j++)
                                    {
                                        if (criticalTimes[i] < referenceSignalYstep[j] + tad.DevPlus.Value
                                            && criticalTimes[i] > referenceSignalYstep[j] - tad.DevMinus.Value)
                                        {
                                            contain = true;
                                            break;
                                        }
                                    }

                                    if (!contain)
                                    {
                                        // The expected value is read from the reference signal at
                                        // the critical time, converted back to the signal's own
                                        // timestamp scale by reversing the shift and scaling used
                                        // for t. The recorded value comes from the last sample
                                        // whose FrameTime/10000 is at or before that time. Last()
                                        // throws if no sample qualifies.
                                        int yTheoretic = (int)ds.GetY(criticalTimes[i] * 1000 * 1000 + TestNear.FrameList[StateIndex].OriginalComtrade.StartTime.Value * 1000 * 1000);
                                        int yPraktic = resultList.FindAll(t => t.FrameTime / 10000d <= criticalTimes[i]).Last().TripValues[signalName];

                                        // The first mismatch fails the whole assessment, and later
                                        // times are not checked.
                                        if (yTheoretic != yPraktic)
                                        {
                                            IsPassed = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        tad.State = IsPassed ? TestState.Passed : TestState.Failed;
                    }
                }
            }
        }

        /// <summary>
        /// Is DTBL Transient Assessment Passed? </summary>
        public bool IsDTBLTransientAssessmentPassed()
        {
            // Only a Failed row fails the table; Not_Tested rows do not, and an empty table
            // passes. The result is also stored in TransientAssessmentIsPassed.
            for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
            {
                if ((DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData).State == TestState.Failed)
                {

                    TransientAssessmentIsPassed = false;
                    return TransientAssessmentIsPassed;
                }
            }

            TransientAssessmentIsPassed = true;
            return TransientAssessmentIsPassed;
        }

        #endregion

        #region Calculated Conditions
        /// <summary>
        /// Adds the Calculated Conditions item. </summary>
        public void AddCalculatedConditionsItem()
        {
            // A new default condition is built from the shared XRio, global and hardware settings
            // and appended, since -1 is never a valid insert position.
            AddCalculatedConditionsItem(new CalculatedConditionsData(XRioData, GlobalSetting, HardwareData), -1);
        }

        /// <summary>
        /// Adds the Calculated Conditions item with the data and inserts it at the given index. </summary>
        public void AddCalculatedConditionsItem(CalculatedConditionsData data, int insertIndex = -1)
        {
            // The row mirrors the data's properties, and colObj holds the object itself, which the
            // update methods read back. The assessment cell always starts as the not-tested image,
            // whatever the data's state is.
            DataRow dr = DtblCalculatedConditions.NewRow();
            dr[DtblCalculatedConditionsColumnNames.colName.ToString()] = data.Name;
            dr[DtblCalculatedConditionsColumnNames.colResult.ToString()] = data.ResultContent;
            dr[DtblCalculatedConditionsColumnNames.colCalc.ToString()] = data.Calc;
            dr[DtblCalculatedConditionsColumnNames.colX.ToString()] = data.X;
            dr[DtblCalculatedConditionsColumnNames.colY.ToString()] = data.Y;
            dr[DtblCalculatedConditionsColumnNames.colNom.ToString()] = data.Nom;
            dr[DtblCalculatedConditionsColumnNames.colDevMinus.ToString()] = data.DevMinus;
            dr[DtblCalculatedConditionsColumnNames.colDevPlus.ToString()] = data.DevPlus;
            dr[DtblCalculatedConditionsColumnNames.colAct.ToString()] = data.Act;
            dr[DtblCalculatedConditionsColumnNames.colDev.ToString()] = data.Dev;
            dr[DtblCalculatedConditionsColumnNames.colAssessment.ToString()] = Properties.Resources.notTested.Clone(); ;
            dr[DtblCalculatedConditionsColumnNames.colComment.ToString()] = data.Comment;
            dr[DtblCalculatedConditionsColumnNames.colObj.ToString()] = data;

            // An index that is negative or not below the row count appends the row. An index equal
            // to the count also appends.
            if (insertIndex >= 0 && insertIndex < DtblCalculatedConditions.Rows.Count)
                DtblCalculatedConditions.Rows.InsertAt(dr, insertIndex);
            else
                DtblCalculatedConditions.Rows.Add(dr);
        }

        /// <summary>
        /// Inserts a Calculated Conditions item at the given index. </summary>
        public void InsertCalculatedConditionsItem(int index)
        {
            AddCalculatedConditionsItem(new CalculatedConditionsData(XRioData, GlobalSetting, HardwareData), index);
        }

        /// <summary>
        /// Copies the Calculated Conditions item. </summary>
        public void CopyCalculatedConditionsItem(int index)
        {
            // Only a reference is kept here; cloning happens at paste time, so edits made to the
            // source object between copy and paste are included in the paste.
            if (index != -1)
                CalculatedConditionsClippedRow = DtblCalculatedConditions.Rows[index][DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData;
        }

        /// <summary>
        /// Pastes the Calculated Conditions item. </summary>
        public void PasteCalculatedConditionsItem(int index)
        {
            // The clone goes below the given row. On the last row, index+1 equals the count and
            // the row is appended; an index of -1 inserts at the top.
            if (CalculatedConditionsClippedRow != null)
                AddCalculatedConditionsItem(CalculatedConditionsClippedRow.Clone() as CalculatedConditionsData, index + 1);
        }

        /// <summary>
        /// Removes the Calculated Conditions item at the given index. </summary>
        public void RemoveCalculatedConditionsItem(int index)
        {
            // The table is never left empty: removing its only row adds a fresh default row in its
            // place.
            if (index != -1 && index < DtblCalculatedConditions.Rows.Count)
            {
                if (DtblCalculatedConditions.Rows.Count > 1)
                    DtblCalculatedConditions.Rows.RemoveAt(index);
                else
                {
                    DtblCalculatedConditions.Rows.RemoveAt(index);
                    AddCalculatedConditionsItem();
                }
            }
        }

        /// <summary>
        /// Update "CalculatedConditionsData" object's primitive type properties by the old values of datatable. </summary>
        /// <param name="rowIndex">Index of row.</param>
        public void Update_CalculatedConditionsData_ObjectPrimitives(int rowIndex)
        {
            // Copies edited cell text back into the row's object. An empty Calc cell leaves Calc
            // unchanged, and Enum.Parse throws for text that is not a CalculatedFormula name.
            if (rowIndex < DtblCalculatedConditions.Rows.Count)
            {
                DataRow dr = DtblCalculatedConditions.Rows[rowIndex];
                CalculatedConditionsData data = dr[DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData;

                // Name
                data.Name = dr[DtblCalculatedConditionsColumnNames.colName.ToString()].ToString();
                // Calc
                if (!string.IsNullOrEmpty(dr[DtblCalculatedConditionsColumnNames.colCalc.ToString()].ToString()))
                    data.Calc = (CalculatedFormula)Enum.Parse(typeof(CalculatedFormula), dr[DtblCalculatedConditionsColumnNames.colCalc.ToString()].ToString());
                // X
                data.X = dr[DtblCalculatedConditionsColumnNames.colX.ToString()].ToString();
                // Y
                data.Y = dr[DtblCalculatedConditionsColumnNames.colY.ToString()].ToString();
            }
        }

        /// <summary>
        /// Update Calculated Conditions by state operations. </summary>
        /// <param name="operation">Current operation.</param>
        /// <param name="frameIndex">Index of frame.</param>
        public void UpdateCalculatedConditions(StateOperations operation, int frameIndex)
        {
            // Only cells at column positions 2 and 3 are examined.
            List<int> columns = new List<int> { 2, 3 };

            // Only Update is handled; any other operation changes nothing.
            switch (operation)
            {
                case StateOperations.Update:
                    for (int row = 0; row < DtblCalculatedConditions.Rows.Count; row++)
                    {
                        for (int col = 0; col < DtblCalculatedConditions.Columns.Count; col++)
                        {
                            if (columns.Contains(col))
                            {
                                // A cell starting with 'S' is read as a state reference, and its
                                // number is the text between 'S' and the first colon.
                                // Convert.ToInt32 throws if that text is not numeric.
                                if (DtblCalculatedConditions.Rows[row][col].ToString() != "" && DtblCalculatedConditions.Rows[row][col].ToString().Substring(0, 1) == "S")
                                {
                                    // A cell naming state frameIndex+1 is replaced by
                                    // AllStateNames[frameIndex+1] when its text differs. For
                                    // example, with frameIndex 1, "S2: Old" becomes
                                    // AllStateNames[2], and the row's object is then updated from
                                    // the new cell text.
                                    if (frameIndex + 1 < AllStateNames.Count
                                      && Convert.ToInt32(DtblCalculatedConditions.Rows[row][col].ToString().Split(new char[] { ':' })[0].Substring(1)) == frameIndex + 1
                                      && DtblCalculatedConditions.Rows[row][col].ToString() != AllStateNames[frameIndex + 1])
                                    {
                                        DtblCalculatedConditions.Rows[row][col] = AllStateNames[frameIndex + 1];
                                        Update_CalculatedConditionsData_ObjectPrimitives(row);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates Calculated Conditions By RowIndex. </summary>
        /// <param name="rowIndex">Index of row.</param>
        public void UpdateCalculatedConditionsByRowIndex(int rowIndex)
        {
            // Ramp objects are collected in table order, because the "R (nn)" labels matched later
            // are built from row position.
            DataRow dr = DtblCalculatedConditions.Rows[rowIndex];
            CalculatedConditionsData ccd = dr[DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData;

            List<RampAssessmentData> rampAssessmentData = new List<RampAssessmentData>();
            for (int i = 0; i < DtblRampAssessment.Rows.Count; i++)
            {
                rampAssessmentData.Add(DtblRampAssessment.Rows[i][DtblRampAssessmentColumnNames.colObj.ToString()] as RampAssessmentData);
            }

            // Recomputes Act, Dev and State on the row's object before the image cell is refreshed
            // from that state.
            UpdateCalculatedConditionsResult(ccd, rampAssessmentData);

            dr[DtblCalculatedConditionsColumnNames.colAssessment.ToString()] = ccd.State == TestState.Passed ? Properties.Resources.passed
                                                                               : ccd.State == TestState.Failed ? Properties.Resources.failed
                                                                               : Properties.Resources.notTested;

            // This flag can only go from true to false here; this method never sets it back to
            // true.
            CalculatedConditionsIsPassed = CalculatedConditionsIsPassed && !(ccd.State == TestState.Failed);
        }

        /// <summary>
        /// Updates the Calculated Conditions result. </summary>
        /// <param name="ccd">Calculated Conditions data.</param>
        /// <param name="rampAssessmentData">The ramp assessment data list.</param>
        private void UpdateCalculatedConditionsResult(CalculatedConditionsData ccd, List<RampAssessmentData> rampAssessmentData)
        {
            // Any path that does not reach a tolerance check leaves the state Not_Tested.
            ccd.State = TestState.Not_Tested;

            double x = 0, y = 0;

            if (ccd.Calc != CalculatedFormula.none && ccd.X != "" && ccd.Y != "")
            {
                bool findXValue = false;
                bool findYValue = false;

                // A label such as "R (01): name" is rebuilt from each row's one-based position and
                // name and must match X or Y exactly. A row with an empty Act never matches. If
                // several rows produce the same label, the last one wins.
                if (ccd.X.StartsWith("R (") || ccd.Y.StartsWith("R ("))
                {
                    for (int k = 0; k < rampAssessmentData.Count; k++)
                    {
                        if (("R (" + (k + 1).ToString("00") + "): " + rampAssessmentData[k].Name) == ccd.X && !rampAssessmentData[k].Act.CheckNumberIsEmpty())
                        {
                            findXValue = true;
                            x = rampAssessmentData[k].Act.Value;
                            ccd.XToolTip = "Act of signal " + rampAssessmentData[k].Name + " is:" + rampAssessmentData[k].Act.ToString();
                        }

                        if (("R (" + (k + 1).ToString("00") + "): " + rampAssessmentData[k].Name) == ccd.Y && !rampAssessmentData[k].Act.CheckNumberIsEmpty())
                        {
                            findYValue = true;
                            y = rampAssessmentData[k].Act.Value;
                            ccd.YToolTip = "Act of signal " + rampAssessmentData[k].Name + " is:" + rampAssessmentData[k].Act.ToString();
                        }
                    }
                }

                // Value assessment rows are matched the same way with a "V (nn)" label. X and Y
                // may come from different tables, because both loops can run.
                if (ccd.X.StartsWith("V (") || ccd.Y.StartsWith("V ("))
                {
                    for (int k = 0; k < DtblValueAssessment.Rows.Count; k++)
                    {
                        ValueAssessmentData vad1 = DtblValueAssessment.Rows[k][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData;
                        if (("V (" + (k + 1).ToString("00") + "): " + vad1.Name) == ccd.X && !vad1.Act.CheckNumberIsEmpty())
                        {
                            findXValue = true;
                            x = vad1.Act.Value;
                            ccd.XToolTip = "Act of signal " + vad1.Name + " is:" + vad1.Act.ToString();
                        }

                        if (("V (" + (k + 1).ToString("00") + "): " + vad1.Name) == ccd.Y && !vad1.Act.CheckNumberIsEmpty())
                        {
                            findYValue = true;
                            y = vad1.Act.Value;
                            ccd.YToolTip = "Act of signal " + vad1.Name + " is:" + vad1.Act.ToString();
                        }
                    }
                }

                // Both operands must be resolved; otherwise Act and Dev are reset and the state
                // stays Not_Tested.
                if (findXValue && findYValue)
                {
                    if (ccd.Calc != CalculatedFormula.none && ccd.X != "" && ccd.Y != "")
                    {
                        // Act first takes Nom's settings, and then its value is replaced by the
                        // formula result. For x=10 and y=4: Minus 6, Devide 2.5, DevidePercent
                        // 250, MinusDevide2 3, Multiplier 40, Multiplier3 120, X_Plus_Y_Divide_2
                        // 7. A y of 0 in a division gives Infinity or NaN instead of throwing.
                        ccd.Act.Copy(ccd.Nom);
                        ccd.Act.ReadOnly = true;

                        switch (ccd.Calc)
                        {
                            case CalculatedFormula.Minus:
                                ccd.Act.Value = x - y;
                                break;

                            case CalculatedFormula.Devide:
                                ccd.Act.Value = x / y;
                                break;

                            case CalculatedFormula.DevidePercent:
                                ccd.Act.Value = x / y * 100;
                                break;

                            case CalculatedFormula.MinusDevide2:
                                ccd.Act.Value = (x - y) / 2.0;
                                break;

                            case CalculatedFormula.Multiplier:
                                ccd.Act.Value = x * y;
                                break;

                            case CalculatedFormula.Multiplier3:
                                ccd.Act.Value = x * y * 3;
                                break;

                            case CalculatedFormula.X_Plus_Y_Divide_2:
                                ccd.Act.Value = (x + y) / 2.0;
                                break;

                            default:
                                break;
                        }

                        // Without a nominal value no deviation or pass/fail is computed, so the
                        // state stays Not_Tested.
                        if (ccd.Nom.CheckNumberIsEmpty())
                        {
                            ccd.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                        }
                        else
                        {
                            // A zero nominal value cannot be divided by, so the deviation is the
                            // absolute Act value. Otherwise it is a percentage; for example, Act
                            // 105 and Nom 100 give 5.
                            if (ccd.Nom.Value == 0)
                            {
                                ccd.Dev.Copy(ccd.Nom);
                                ccd.Dev.ReadOnly = true;
                                ccd.Dev.Value = ccd.Act.Value;
                            }
                            else
                            {
                                ccd.Dev.FormatType = FormatTypes.Percent;
                                ccd.Dev.ReadOnly = true;
                                ccd.Dev.Value = (ccd.Act.Value - ccd.Nom.Value) / ccd.Nom.Value * 100;
                            }

                            // The pass band is Nom−DevMinus to Nom+DevPlus, inclusive, and an
                            // empty side collapses to Nom. For example, Nom 100 with DevMinus 2
                            // and no DevPlus passes for 98 to 100. With both empty, any Act at or
                            // above Nom passes.
                            if (!ccd.DevMinus.CheckNumberIsEmpty())
                            {
                                if (!ccd.DevPlus.CheckNumberIsEmpty())
                                    ccd.State = (ccd.Act.Value >= (ccd.Nom.Value - ccd.DevMinus.Value) && ccd.Act.Value <= (ccd.Nom.Value + ccd.DevPlus.Value)) ? TestState.Passed : TestState.Failed;
                                else
                                    ccd.State = (ccd.Act.Value >= (ccd.Nom.Value - ccd.DevMinus.Value) && ccd.Act.Value <= (ccd.Nom.Value)) ? TestState.Passed : TestState.Failed;
                            }
                            else
                            {
                                if (!ccd.DevPlus.CheckNumberIsEmpty())
                                    ccd.State = (ccd.Act.Value >= ccd.Nom.Value && ccd.Act.Value <= (ccd.Nom.Value + ccd.DevPlus.Value)) ? TestState.Passed : TestState.Failed;
                                else
                                    ccd.State = (ccd.Act.Value >= ccd.Nom.Value) ? TestState.Passed : TestState.Failed;
                            }
                        }
                    }
                    else
                    {
                        ccd.Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                        ccd.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                        ccd.State = TestState.Not_Tested;
                    }
                }
                else
                {
                    // X or Y names no matching row with a filled Act, so the result is cleared.
                    ccd.Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                    ccd.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                    ccd.State = TestState.Not_Tested;
                }
            }
            else
            {
                // Reached when no formula is chosen or X or Y is empty.
                ccd.Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                ccd.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                ccd.State = TestState.Not_Tested;
            }
            
        }

        /// <summary>
        /// Is DTBL Calculated Conditions Passed? </summary>
        public bool IsDTBLCalculatedConditionsPassed()
        {
            // An empty table passes, and Not_Tested rows do not fail. Unlike the transient check,
            // no flag is stored.
            for (int i = 0; i < DtblCalculatedConditions.Rows.Count; i++)
            {
                if ((DtblCalculatedConditions.Rows[i][DtblCalculatedConditionsColumnNames.colObj.ToString()] as CalculatedConditionsData).State == TestState.Failed)
                    return false;
            }

            return true;
        }

        #endregion

        #region Level Assessment

        /// <summary>
        /// Adds the level assessment item. </summary>
        public void AddLevelAssessmentItem()
        {
            // Note that this constructor takes HardwareData before GlobalSetting.
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting), -1);
        }

        /// <summary>
        /// Adds the level assessment item with the data and inserts it at the given index. </summary>
        public void AddLevelAssessmentItem(LevelAssessmentData data, int insertIndex = -1)
        {
            // Unlike calculated conditions, the image cell reflects the data's current state from
            // the start.
            DataRow dr = DtblLevelAssessment.NewRow();
            dr[DtblLevelAssessmentColumnNames.colStateName.ToString()] = data.StateNameContent;
            dr[DtblLevelAssessmentColumnNames.colImage.ToString()] = (data.State == TestState.Passed) ? Properties.Resources.passed
                                                            : data.State == TestState.Failed ? Properties.Resources.failed
                                                            : Properties.Resources.notTested;
            dr[DtblLevelAssessmentColumnNames.colResult.ToString()] = data.ResultContent; ;
            dr[DtblLevelAssessmentColumnNames.colTolerance.ToString()] = data.Tolerance;
            dr[DtblLevelAssessmentColumnNames.colTrip1.ToString()] = data.Trip1;
            dr[DtblLevelAssessmentColumnNames.colTrip2.ToString()] = data.Trip2;
            dr[DtblLevelAssessmentColumnNames.colTrip3.ToString()] = data.Trip3;
            dr[DtblLevelAssessmentColumnNames.colTrip4.ToString()] = data.Trip4;
            dr[DtblLevelAssessmentColumnNames.colTrip5.ToString()] = data.Trip5;
            dr[DtblLevelAssessmentColumnNames.colTrip6.ToString()] = data.Trip6;
            dr[DtblLevelAssessmentColumnNames.colTrip7.ToString()] = data.Trip7;
            dr[DtblLevelAssessmentColumnNames.colTrip8.ToString()] = data.Trip8;
            dr[DtblLevelAssessmentColumnNames.colComment.ToString()] = data.Comment;
            dr[DtblLevelAssessmentColumnNames.colObj.ToString()] = data;

            // Same insert rule as for calculated conditions: an out-of-range index appends.
            if (insertIndex >= 0 && insertIndex < DtblLevelAssessment.Rows.Count)
                DtblLevelAssessment.Rows.InsertAt(dr, insertIndex);
            else
                DtblLevelAssessment.Rows.Add(dr);
        }

        /// <summary>
        /// Inserts a level assessment item at the given index. </summary>
        public void InsertLevelAssessmentItem(int index)
        {
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting), index);
        }

        /// <summary>
        /// Levels the assessment row reload data. </summary>
        public void LevelAssessmentRowReloadData(DataRow row)
        {
            // Refreshes every display cell from the row's object, the reverse of how
            // Update_CalculatedConditionsData_ObjectPrimitives copies cells into the object. The
            // row must hold a LevelAssessmentData in colObj.
            LevelAssessmentData data = row[DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData;

            row[DtblLevelAssessmentColumnNames.colStateName.ToString()] = data.StateNameContent;
            row[DtblLevelAssessmentColumnNames.colImage.ToString()] = (data.State == TestState.Passed) ? Properties.Resources.passed : data.State == TestState.Failed ? Properties.Resources.failed : Properties.Resources.notTested;
            row[DtblLevelAssessmentColumnNames.colResult.ToString()] = data.ResultContent; ;
            row[DtblLevelAssessmentColumnNames.colTolerance.ToString()] = data.Tolerance;
            row[DtblLevelAssessmentColumnNames.colTrip1.ToString()] = data.Trip1;
            row[DtblLevelAssessmentColumnNames.colTrip2.ToString()] = data.Trip2;
            row[DtblLevelAssessmentColumnNames.colTrip3.ToString()] = data.Trip3;
            row[DtblLevelAssessmentColumnNames.colTrip4.ToString()] = data.Trip4;
            row[DtblLevelAssessmentColumnNames.colTrip5.ToString()] = data.Trip5;
            row[DtblLevelAssessmentColumnNames.colTrip6.ToString()] = data.Trip6;
            row[DtblLevelAssessmentColumnNames.colTrip7.ToString()] = data.Trip7;
            row[DtblLevelAssessmentColumnNames.colTrip8.ToString()] = data.Trip8;
            row[DtblLevelAssessmentColumnNames.colComment.ToString()] = data.Comment;
        }
        #endregion
    }
}
