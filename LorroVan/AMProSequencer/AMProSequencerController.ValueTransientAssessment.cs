/*
 * Manages two DataTables of assessment rows, value assessments and transient assessments. Each row
 * holds display columns plus the backing data object in colObj, and the Update_*_ObjectPrimitives
 * methods copy the edited string columns back into that object. UpdateValueAssessment and
 * UpdateTransientAssessment keep the state references in rows (text such as "S3: ...") in step
 * with edits to the state sequence, reading the new names from AllStateNames, which must already
 * reflect the edit. Evaluation runs row by row: each row's data object gets a TestState, the row's
 * assessment column gets the matching resource text, and the result is ANDed into
 * ValueAssessmentIsPassed or TransientAssessmentIsPassed. The remaining members add, insert, copy,
 * paste and remove rows, and remove always leaves at least one row.
 */
using LorroVan.Master;
using QuareLia.DataManager;
using Properties = LorroVan.Properties;
using System.Collections.Generic;
using System.Data;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Publics
        /// <summary>
        /// Pastes a clone of the clipped value assessment directly below row index, so two pasted
        /// rows never share a data object. When index is -1 the clone goes to position 0, and when
        /// index + 1 is at or past the row count it is appended.
        /// </summary>
        public void PasteValueAssessmentItem(int index)
        {
            if (ValueAssessmentClippedRow != null)
            {
                AddValueAssessmentItem(ValueAssessmentClippedRow.Clone() as ValueAssessmentData, index + 1);
                // The new row is evaluated at once only when results are already present.
                // Otherwise it keeps the not-tested state it was added with.
                if (TestNear.ResultDataList.Count > 0)
                {
                    var resultList = CalculateCurrentRepetionNumberResultList(-1);
                    // Only the pasted row is re-evaluated. UpdateValueAssessmentByRowIndex ANDs
                    // into ValueAssessmentIsPassed without resetting it, so a paste can lower the
                    // overall flag but never raise it.
                    UpdateValueAssessmentByRowIndex(resultList, index + 1);
                }
            }
        }

        /// <summary>
        /// Deletes row index but never leaves the table empty: deleting the only remaining row is
        /// followed by adding a fresh default item. An index of -1, or one at or past the row
        /// count, does nothing.
        /// </summary>
        public void RemoveValueAssessmentItem(int index)
        {
            if (index != -1 && index < DtblValueAssessment.Rows.Count)
            {
                if (DtblValueAssessment.Rows.Count > 1)
                {
                    DtblValueAssessment.Rows.RemoveAt(index);
                }
                else
                {
                    // With a single row, removing it and adding a new default row keeps the table
                    // at one row.
                    DtblValueAssessment.Rows.RemoveAt(index);
                    AddValueAssessmentItem();
                }
            }
        }

        /// <summary>
        /// Copies the four string columns the grid can edit back into the ValueAssessmentData in
        /// colObj, so the object matches what the user sees. Other fields of the object are left as
        /// they are, and a rowIndex at or past the row count is ignored.
        /// </summary>
        public void Update_ValueAssessmentData_ObjectPrimitives(int rowIndex)
        {
            if (rowIndex < DtblValueAssessment.Rows.Count)
            {
                var drv = DtblValueAssessment.Rows[rowIndex];
                var modObj = drv[DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData;
                modObj.Name = drv[DtblValueAssessmentColumnNames.colName.ToString()].ToString();
                modObj.ReferenceState = drv[DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString();
                modObj.Signal = drv[DtblValueAssessmentColumnNames.colSignal.ToString()].ToString();
                modObj.SignalType = drv[DtblValueAssessmentColumnNames.colSignalType.ToString()].ToString();
            }
        }

        /// <summary>
        /// Rewrites state references after the state sequence changes at frameIndex (0-based).
        /// References are stored as "S&lt;n&gt;: &lt;name&gt;" with n 1-based, so the state at
        /// frameIndex is S(frameIndex+1). Only references that begin with "S" are touched.
        /// AllStateNames is indexed by these numbers and must already hold the names after the
        /// change. New and Load leave the rows untouched.
        /// </summary>
        public void UpdateValueAssessment(QuareLia.StateOperations operation, int frameIndex)
        {
            switch (operation)
            {
                case QuareLia.StateOperations.New:
                    break;
                case QuareLia.StateOperations.Load:
                    break;
                case QuareLia.StateOperations.Remove:
                    // Remove clears references to the deleted state and renumbers the ones after
                    // it.
                    for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
                    {
                        // The empty check comes first because Substring(0, 1) on an empty string
                        // throws ArgumentOutOfRangeException.
                        if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != "")
                            if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Substring(0, 1) == "S")
                            {
                                // Takes the text before the first ':' and drops its first
                                // character. For example "S12: Fault" gives "S12", then "12", then
                                // 12.
                                int stateIndex = System.Convert.ToInt32(DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Split(':')[0].Substring(1));
                                // A match means the row referred to the deleted state, so its
                                // reference is cleared. For example frameIndex 2 removes S3, and
                                // any row pointing at S3 gets "".
                                if (stateIndex == frameIndex + 1)
                                {
                                    if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != "")
                                    {
                                        DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()] = "";
                                        Update_ValueAssessmentData_ObjectPrimitives(i);
                                    }
                                }
                                else if (stateIndex > frameIndex + 1)
                                {
                                    // Any state after the deleted one moves down by one.
                                    // AllStateNames[stateIndex - 1] holds the name for the new number
                                    // stateIndex - 1 only if AllStateNames has already been rebuilt and
                                    // has a placeholder at index 0. For example, "S5: ..." becomes
                                    // the entry at index 4.
                                    if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != AllStateNames[stateIndex - 1])
                                    {
                                        DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()] = AllStateNames[stateIndex - 1];
                                        Update_ValueAssessmentData_ObjectPrimitives(i);
                                    }
                                }
                            }
                    }
                    break;
                case QuareLia.StateOperations.Append:
                    // Append renumbers references from S(frameIndex+1) onward. For example with
                    // frameIndex 1, a row at "S2: ..." is given AllStateNames[3].
                    for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
                    {
                        if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != "")
                            if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Substring(0, 1) == "S")
                            {
                                int stateIndex = System.Convert.ToInt32(DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Split(':')[0].Substring(1));
                                // When a state is appended, references at or after the new
                                // position move up by one. The new name is read from index stateIndex +
                                // 1 of the already updated AllStateNames.
                                if (stateIndex >= frameIndex + 1)
                                {
                                    // The cell is written, and the data object refreshed, only
                                    // when the name actually changes.
                                    if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != AllStateNames[stateIndex + 1])
                                    {
                                        DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()] = AllStateNames[stateIndex + 1];
                                        Update_ValueAssessmentData_ObjectPrimitives(i);
                                    }
                                }
                            }
                    }
                    break;
                case QuareLia.StateOperations.InsertPasteBefore:
                    // InsertPasteBefore shifts references from S(frameIndex) onward. With
                    // frameIndex 2, S2 becomes AllStateNames[3] and S3 becomes AllStateNames[4],
                    // while S1 is untouched.
                    for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
                    {
                        if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != "")
                            if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Substring(0, 1) == "S")
                            {
                                int stateIndex = System.Convert.ToInt32(DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Split(':')[0].Substring(1));
                                if (stateIndex >= frameIndex)
                                {
                                    if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != AllStateNames[stateIndex + 1])
                                    {
                                        DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()] = AllStateNames[stateIndex + 1];
                                        Update_ValueAssessmentData_ObjectPrimitives(i);
                                    }
                                }
                            }
                    }
                    break;
                case QuareLia.StateOperations.InsertMultiState:
                    // Every row is visited, including the last one. InsertMultiState
                    // moves every reference from three states before the insert point by three
                    // places. Unlike the other cases, it writes the name even when it is
                    // unchanged.
                    for (int i = 0; i < DtblValueAssessment.Rows.Count; i++) //count every row
                    {
                        if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != "")
                            if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Substring(0, 1) == "S")
                            {
                                int stateIndex = System.Convert.ToInt32(DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Split(':')[0].Substring(1));
                                // The threshold is frameIndex - 2. For example with frameIndex 5,
                                // references from S3 upward are rewritten, so S3 takes
                                // AllStateNames[6].
                                if (stateIndex >= frameIndex + 1 - 3)
                                {
                                    DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()] = AllStateNames[stateIndex + 3];
                                    Update_ValueAssessmentData_ObjectPrimitives(i);
                                }
                            }
                    }
                    break;
                case QuareLia.StateOperations.ReplaceState:
                    // ReplaceState keeps the number of each reference and only refreshes the name
                    // of rows pointing at S(frameIndex+1).
                    for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
                    {
                        if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != "")
                            if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Substring(0, 1) == "S")
                                if (frameIndex + 1 < AllStateNames.Count)
                                {
                                    // This comparison runs only when frameIndex + 1 is a valid
                                    // index into AllStateNames, so the read of
                                    // AllStateNames[frameIndex + 1] below stays in range.
                                    if (System.Convert.ToInt32(DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString().Split(':')[0].Substring(1)) == frameIndex + 1)
                                    {
                                        if (DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()].ToString() != AllStateNames[frameIndex + 1])
                                        {
                                            DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colReferenceState.ToString()] = AllStateNames[frameIndex + 1];
                                            Update_ValueAssessmentData_ObjectPrimitives(i);
                                        }
                                    }
                                }
                    }
                    break;
                // Hardware re-resolves each row's signal against the current signal list. Rows
                // whose key no longer exists have their signal cleared.
                case QuareLia.StateOperations.Hardware:
                    if (DtblValueAssessment != null)
                    {
                        for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
                        {
                            // Rows with an empty signal are skipped and keep their empty value.
                            string newName = DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colSignal.ToString()].ToString();
                            if (newName != "")
                            {
                                // The list is built again for each row that has a signal.
                                var updatedSignalLst = UpdateListOfSignalForValueAssessment();
                                var signalParts = newName.Split(':');
                                newName = "";
                                for (int j = 0; j < updatedSignalLst.Count; j++)
                                {
                                    // Signals are matched on the text before the first ':', so a
                                    // row "A: old" becomes "A: new" when the list holds "A: new".
                                    // If no entry has the same key, newName stays "" and the
                                    // signal is cleared.
                                    if (signalParts[0] == updatedSignalLst[j].Split(':')[0])
                                    {
                                        newName = updatedSignalLst[j];
                                        break;
                                    }
                                }
                                DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colSignal.ToString()] = newName;
                                // The data object is synced for every row with a signal, whether
                                // or not its text changed.
                                Update_ValueAssessmentData_ObjectPrimitives(i);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Evaluates every value assessment row against one result list. The flag is set to true
        /// first because each row only ANDs into it; without the reset, a failure from an earlier
        /// evaluation would stay. An empty table leaves the flag true.
        /// </summary>
        private void UpdateValueAssessmentResult(List<TestResultData> CurrentRepetionNumberresultList)
        {
            ValueAssessmentIsPassed = true;
            for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
            {
                UpdateValueAssessmentByRowIndex(CurrentRepetionNumberresultList, i);
            }
        }

        /// <summary>
        /// Evaluates one row. It sets the data object's State, writes the passed, failed or
        /// not-tested resource text into the assessment column, and ANDs the outcome into
        /// ValueAssessmentIsPassed. Only Failed lowers the flag; a Not_Tested row leaves it as it
        /// was.
        /// </summary>
        public void UpdateValueAssessmentByRowIndex(List<TestResultData> CurrentRepetionNumberresultList, int rowIndex)
        {
            var drv = DtblValueAssessment.Rows[rowIndex];
            var vad = drv[DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData;

            UpdateValueAssessmentResult(CurrentRepetionNumberresultList, vad);

            drv[DtblValueAssessmentColumnNames.colAssessment.ToString()] =
                    vad.State == QuareLia.TestState.Passed ?
                    Properties.Resources.passed :
                    (vad.State == QuareLia.TestState.Failed ? Properties.Resources.failed : Properties.Resources.notTested);

            ValueAssessmentIsPassed =
                ValueAssessmentIsPassed && (vad.State != QuareLia.TestState.Failed);
        }

        /// <summary>
        /// Computes vad.State for one assessment. It starts at Not_Tested and stays there when
        /// signal, signal type or time is missing. In that case Act and Dev are switched to text
        /// and no calculation runs.
        /// </summary>
        private void UpdateValueAssessmentResult(List<TestResultData> CurrentRepetionNumberresultList, ValueAssessmentData vad)
        {
            vad.State = QuareLia.TestState.Not_Tested;
            if (string.IsNullOrWhiteSpace(vad.Signal) || string.IsNullOrWhiteSpace(vad.SignalType) || vad.Time.CheckNumberIsEmpty())
            {
                vad.Act.TypeOfTextNumber = QuareLia.TypeOfTextNumbers.Text;
                vad.Dev.TypeOfTextNumber = QuareLia.TypeOfTextNumbers.Text;
            }
            else
            {
                // Time is taken as relative to the start of the reference state. Durations of all
                // earlier states are added so CalculateValueAssessment receives a time from the
                // start of the sequence. Without a reference state the time is used as it is.
                double currentTime = vad.Time.Value;
                if (!string.IsNullOrEmpty(vad.ReferenceState))
                {
                    // Runs before the loop below reads TestNear.TimeArray.
                    CalculateTimeArrayAndStartTimeForCurrentState(true);
                    // "S3: name" splits to "S3", then becomes "3", then 3 - 1 = 2. The loop then
                    // adds TimeArray[0] and TimeArray[1]. For example a time of 0.5 with durations
                    // 1.0 and 2.0 gives 3.5.
                    int referenceStateIndex = int.Parse(vad.ReferenceState.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;
                    for (int i = 0; i < referenceStateIndex; i++)
                    {
                        currentTime += TestNear.TimeArray[i];
                    }
                }
                // vad.state is passed by ref so that CalculateValueAssessment can write the row's
                // result state directly. Act and the deviation objects are handed over for it to
                // use.
                CalculateValueAssessment(vad.ReferenceState,
                    vad.Signal,
                    vad.SignalType,
                    currentTime,
                    vad.Act,
                    vad.Nom,
                    vad.Dev,
                    vad.DevMinus,
                    vad.DevPlus,
                ref vad.state);
            }
        }

        /// <summary>
        /// Recomputes ValueAssessmentIsPassed from the states already stored on the row objects,
        /// without evaluating them again. It returns false at the first Failed row and true
        /// otherwise, including for an empty table.
        /// </summary>
        public bool IsDTBLValueAssessmentPassed()
        {
            for (int i = 0; i < DtblValueAssessment.Rows.Count; i++)
            {
                if ((DtblValueAssessment.Rows[i][DtblValueAssessmentColumnNames.colObj.ToString()] as ValueAssessmentData).State == QuareLia.TestState.Failed)
                {
                    ValueAssessmentIsPassed = false; return ValueAssessmentIsPassed;
                }
            }
            ValueAssessmentIsPassed = true; return ValueAssessmentIsPassed;
        }

        /// <summary>
        /// Sets the number format of a row's nominal and deviation cells to the format of the
        /// signal's value in a temporary frag calculated at time 0. The Content objects are read
        /// from the row cells by reference, so setting FormatType changes the objects held in the
        /// row itself.
        /// </summary>
        public void ValueAssessmentChangeUnit(int rowIndex)
        {
            // The temporary frag is built from the current XRio, hardware and global settings,
            // calculated as INS at time 0, and given the current calculated channel names, so its
            // DtblMain rows list the signals by the same names the assessment rows use.
            var tempFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            this.CalculateValueOfAllParametersOfFragByTime(tempFrag, 0d, QuareLia.BothRMSINS.INS);
            tempFrag.UpdateCalculatedChannelName(SignalViewData.OperationList);

            string sn = DtblValueAssessment.Rows[rowIndex][DtblValueAssessmentColumnNames.colSignal.ToString()].ToString();
            string st = DtblValueAssessment.Rows[rowIndex][DtblValueAssessmentColumnNames.colSignalType.ToString()].ToString();
            QuareLia.Arithmetic.Content nom = DtblValueAssessment.Rows[rowIndex][DtblValueAssessmentColumnNames.colNom.ToString()] as QuareLia.Arithmetic.Content;
            QuareLia.Arithmetic.Content devMinus = DtblValueAssessment.Rows[rowIndex][DtblValueAssessmentColumnNames.colDevMinus.ToString()] as QuareLia.Arithmetic.Content;
            QuareLia.Arithmetic.Content devPlus = DtblValueAssessment.Rows[rowIndex][DtblValueAssessmentColumnNames.colDevPlus.ToString()] as QuareLia.Arithmetic.Content;

            // Without both a signal and a signal type there is nothing to look up, so all three
            // cells show placeholder text.
            if (string.IsNullOrWhiteSpace(sn) || string.IsNullOrWhiteSpace(st))
            {
                nom.FormatType = QuareLia.FormatTypes.PlaceHolderText;
                devMinus.FormatType = QuareLia.FormatTypes.PlaceHolderText;
                devPlus.FormatType = QuareLia.FormatTypes.PlaceHolderText;
            }
            else
            {
                int snRow = -1;
                int stColumn = -1;
                // The loop stops at the first row whose colSN equals the signal name, because
                // snRow is no longer -1.
                for (int iDtbl = 0; iDtbl < tempFrag.DtblMain.Rows.Count && snRow == -1; iDtbl++)
                {
                    //SN
                    if (sn == tempFrag.DtblMain.Rows[iDtbl][QuareLia.FragDTBLColumn.colSN.ToString()].ToString())
                    {
                        // The signal type chooses the column of DtblMain to read: ABS uses 1,
                        // SinAngle 3, CosAngle 4, BoolFunction 5 and DifferentialValue 6.
                        snRow = iDtbl;
                        // Please refer to FragDTBLColumn.
                        //ABS
                        if (st == QuareLia.AssessmentSignalType.ABS.ToString())
                        { stColumn = 1; }
                        //AngleSin
                        else if (st == QuareLia.AssessmentSignalType.SinAngle.ToString())
                        { stColumn = 3; }
                        //CosAngle
                        else if (st == QuareLia.AssessmentSignalType.CosAngle.ToString())
                        { stColumn = 4; }
                        //Phase
                        else if (st == QuareLia.AssessmentSignalType.BoolFunction.ToString())
                        { stColumn = 5; }
                        //Value
                        else if (st == QuareLia.AssessmentSignalType.DifferentialValue.ToString())
                        { stColumn = 6; }
                    }
                }

                // A cell that holds text rather than a number gives placeholder formatting.
                // Otherwise its FormatType is copied to all three cells.
                if (tempFrag.DtblMain.Rows[snRow][stColumn] is QuareLia.Arithmetic.Content bfrc
                    && bfrc.TypeOfTextNumber == QuareLia.TypeOfTextNumbers.Text)
                {
                    nom.FormatType = QuareLia.FormatTypes.PlaceHolderText;
                    devMinus.FormatType = QuareLia.FormatTypes.PlaceHolderText;
                    devPlus.FormatType = QuareLia.FormatTypes.PlaceHolderText;
                }
                else
                {
                    nom.FormatType = (tempFrag.DtblMain.Rows[snRow][stColumn] as QuareLia.Arithmetic.Content).FormatType;
                    devMinus.FormatType = (tempFrag.DtblMain.Rows[snRow][stColumn] as QuareLia.Arithmetic.Content).FormatType;
                    devPlus.FormatType = (tempFrag.DtblMain.Rows[snRow][stColumn] as QuareLia.Arithmetic.Content).FormatType;
                }
                // Any signal whose name contains "Calculated" ends with CalculatedFormatType,
                // whatever the lookup above set.
                if (sn.Contains("Calculated"))
                {
                    nom.FormatType = CalculatedFormatType;
                    devMinus.FormatType = CalculatedFormatType;
                    devPlus.FormatType = CalculatedFormatType;
                }
            }
        }

        /// <summary>
        /// Appends a new default transient assessment built from the current XRio, global and
        /// hardware data.
        /// </summary>
        public void AddTransientAssessmentItem()
        {
            this.AddTransientAssessmentItem(new TransientAssessmentData(XRioData, GlobalSetting, HardwareData));
        }

        /// <summary>
        /// Builds a row from data and either inserts it at insertIndex or appends it. The data
        /// object itself is stored in colObj, so the row and the object stay linked for later sync
        /// and evaluation.
        /// </summary>
        public void AddTransientAssessmentItem(TransientAssessmentData data, int insertIndex = -1)
        {
            DataRow drv = this.DtblTransientAssessment.NewRow();

            drv[DtblTransientAssessmentColumnNames.colName.ToString()] = data.Name;
            drv[DtblTransientAssessmentColumnNames.colTransientState.ToString()] = data.TransientState;
            drv[DtblTransientAssessmentColumnNames.colSignal.ToString()] = data.Signal;
            drv[DtblTransientAssessmentColumnNames.colReferenceSignal.ToString()] = data.ReferenceSignal;
            drv[DtblTransientAssessmentColumnNames.colTdevMinus.ToString()] = data.DevMinus;
            drv[DtblTransientAssessmentColumnNames.colTdevPlus.ToString()] = data.DevPlus;
            // A new row always starts as not tested, whatever State the data object carries.
            drv[DtblTransientAssessmentColumnNames.colAssessment.ToString()] = LorroVan.Properties.Resources.notTested;
            drv[DtblTransientAssessmentColumnNames.colResult.ToString()] = data.ResultContent;
            drv[DtblTransientAssessmentColumnNames.colComment.ToString()] = data.Comment;
            drv[DtblTransientAssessmentColumnNames.colObj.ToString()] = data;

            // Any index outside 0 to Count - 1, including the default -1, appends. With 3 rows,
            // insertIndex 3 appends and insertIndex 1 places the row second.
            if (insertIndex >= 0 && insertIndex < DtblTransientAssessment.Rows.Count)
            {
                DtblTransientAssessment.Rows.InsertAt(drv, insertIndex);
            }
            else
            {
                DtblTransientAssessment.Rows.Add(drv);
            }
        }

        /// <summary>
        /// Inserts a new default item at index, so the row that was there moves down. An index that
        /// is out of range appends.
        /// </summary>
        public void InsertTransientAssessmentItem(int index)
        {
            this.AddTransientAssessmentItem(new TransientAssessmentData(XRioData, GlobalSetting, HardwareData), index);
        }

        /// <summary>
        /// Keeps a reference to the row's data object, not a copy; the clone is made at paste time.
        /// An index of -1 leaves the clipboard as it was.
        /// </summary>
        public void CopyTransientAssessmentItem(int index)
        {
            if (index != -1)
            {
                TransientAssessmentClippedRow = DtblTransientAssessment.Rows[index][DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData;
            }
        }

        /// <summary>
        /// Pastes a clone of the clipped transient assessment directly below index. When nothing
        /// has been copied it does nothing.
        /// </summary>
        public void PasteTransientAssessmentItem(int index)
        {
            if (TransientAssessmentClippedRow != null)
            {
                AddTransientAssessmentItem(TransientAssessmentClippedRow.Clone() as TransientAssessmentData, index + 1);
            }
        }

        /// <summary>
        /// Like RemoveValueAssessmentItem: deleting the last remaining row is followed by adding a
        /// fresh default item, so the table never ends up empty.
        /// </summary>
        public void RemoveTransientAssessmentItem(int index)
        {
            if (index != -1 && index < DtblTransientAssessment.Rows.Count)
            {
                if (DtblTransientAssessment.Rows.Count > 1)
                {
                    DtblTransientAssessment.Rows.RemoveAt(index);
                }
                else
                {
                    DtblTransientAssessment.Rows.RemoveAt(index);
                    AddTransientAssessmentItem();
                }
            }
        }

        /// <summary>
        /// Copies the name, signal, transient state and reference signal columns back into the
        /// TransientAssessmentData in colObj. A rowIndex at or past the row count is ignored.
        /// </summary>
        public void Update_TransientAssessmentData_ObjectPrimitives(int rowIndex)
        {
            if (rowIndex < DtblTransientAssessment.Rows.Count)
            {
                var drv = DtblTransientAssessment.Rows[rowIndex];
                var modObj = drv[DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData;
                modObj.Name = drv[DtblTransientAssessmentColumnNames.colName.ToString()].ToString();
                modObj.Signal = drv[DtblTransientAssessmentColumnNames.colSignal.ToString()].ToString();
                modObj.TransientState = drv[DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString();
                modObj.ReferenceSignal = drv[DtblTransientAssessmentColumnNames.colReferenceSignal.ToString()].ToString();
            }
        }

        /// <summary>
        /// Keeps transient state references (first character, then the 1-based number before ':')
        /// in step with state sequence edits at frameIndex. It also re-resolves binary input
        /// signals after hardware changes and clears states or signals on request. Unlike the value
        /// version, any non-empty reference is parsed, whatever its first character. AllStateNames
        /// must already reflect the edit.
        /// </summary>
        public void UpdateTransientAssessment(QuareLia.StateOperations operation, int frameIndex)
        {
            switch (operation)
            {
                case QuareLia.StateOperations.New:
                    break;
                case QuareLia.StateOperations.Load:
                    break;
                case QuareLia.StateOperations.Remove:
                    for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                    {
                        if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                        {
                            // For "S4: x" this reads 4. With frameIndex 3 the reference is
                            // cleared; with frameIndex 1 it becomes AllStateNames[3].
                            int index = System.Convert.ToInt32(DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString().Split(':')[0].Substring(1));
                            if (index == frameIndex + 1)
                            {
                                if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                                {
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()] = "";
                                    Update_TransientAssessmentData_ObjectPrimitives(i);
                                }
                            }
                            else if (index > frameIndex + 1)
                            {
                                if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != AllStateNames[index - 1])
                                {
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()] = AllStateNames[index - 1];
                                    Update_TransientAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                case QuareLia.StateOperations.Append:
                    for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                    {
                        if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                        {
                            int index = System.Convert.ToInt32(DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString().Split(':')[0].Substring(1));
                            // Append rewrites only references numbered above frameIndex + 1,
                            // taking the name at index + 1.
                            if (index > frameIndex + 1)
                            {
                                if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != AllStateNames[index + 1])
                                {
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()] = AllStateNames[index + 1];
                                    Update_TransientAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                case QuareLia.StateOperations.InsertPasteBefore:
                    for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                    {
                        if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                        {
                            int index = System.Convert.ToInt32(DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString().Split(':')[0].Substring(1));
                            // As in the value version, InsertPasteBefore shifts every reference
                            // from S(frameIndex) onward by one.
                            if (index >= frameIndex)
                            {
                                if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != AllStateNames[index + 1])
                                {
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()] = AllStateNames[index + 1];
                                    Update_TransientAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                case QuareLia.StateOperations.InsertMultiState:
                    for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                    {
                        if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                        {
                            int index = System.Convert.ToInt32(DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString().Split(':')[0].Substring(1));
                            // References from S(frameIndex - 3) onward take the name three places
                            // on; the name is written even when unchanged.
                            if (index >= frameIndex - 3)
                            {
                                DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()] = AllStateNames[index + 3];
                                Update_TransientAssessmentData_ObjectPrimitives(i);
                            }
                        }
                    }
                    break;
                case QuareLia.StateOperations.ReplaceState:
                    for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                        if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                            if (frameIndex + 1 < AllStateNames.Count)
                            {
                                // The reference is refreshed only when it points at
                                // S(frameIndex+1) and frameIndex + 1 is within AllStateNames.
                                if (System.Convert.ToInt32(DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString().Split(':')[0].Substring(1)) == frameIndex + 1)
                                {
                                    if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != AllStateNames[frameIndex + 1])
                                    {
                                        DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()] = AllStateNames[frameIndex + 1];
                                        Update_TransientAssessmentData_ObjectPrimitives(i);
                                    }
                                }
                            }
                    break;
                // Each signal label is split into a target and a binary input part. The pair is
                // looked up among the configured contacts, and the label is renumbered with the
                // contact's current position or cleared if no contact matches.
                case QuareLia.StateOperations.Hardware:
                    if (DtblTransientAssessment != null)
                    {
                        for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                        {
                            if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colSignal.ToString()].ToString() != "")
                            {
                                string signal = DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colSignal.ToString()].ToString();
                                // The last three characters, trimmed, are the binary input part.
                                // The target is everything between the three-character prefix and
                                // those three characters. For a 12-character label the target is
                                // characters 3 to 8 and the input part is characters 9 to 11.
                                string bi = signal.Substring(signal.Length - 3, 3).Trim();
                                string target = signal.Substring(3, signal.Length - 6).Trim();

                                int index = -1;
                                for (int j = 0; j < Constants.BinaryInputCount; j++)
                                {
                                    // Contact targets are compared with the target and input part
                                    // joined without a space, and the first of
                                    // Constants.BinaryInputCount entries that matches wins.
                                    if (HardwareData.BinaryInputConfig.ContactDataList[j].Target.ToString() == target + bi)
                                    {
                                        index = j;
                                        break;
                                    }
                                }
                                if (index == -1)
                                {
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colSignal.ToString()] = "";
                                }
                                else
                                {
                                    // The label is rebuilt with the new 1-based contact number,
                                    // for example "C4: <target> <bi>". The three-character prefix
                                    // is what the Substring(3, ...) above skips.
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colSignal.ToString()] = "C" + (index + 1).ToString() + ": " + target + " " + bi;
                                }
                                // The data object is synced whether the label was renumbered or
                                // cleared.
                                Update_TransientAssessmentData_ObjectPrimitives(i);
                            }
                        }
                    }
                    break;
                case QuareLia.StateOperations.ClearState:
                    // ClearState applies only when the current frame is not a transient frame. It
                    // clears both the state and the signal of rows that reference S(frameIndex+1).
                    if (this.CurrentFrame.Type != QuareLia.FrameType.Transient)
                    {
                        for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                        {
                            if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                            {
                                if (System.Convert.ToInt32(DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString().Split(':')[0].Substring(1)) == frameIndex + 1)
                                {
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()] = "";
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colSignal.ToString()] = "";
                                    DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colSignal.ToString()] = "";
                                    Update_TransientAssessmentData_ObjectPrimitives(i);
                                }
                            }
                        }
                    }
                    break;
                // ClearSignal clears only the signal of rows that reference S(frameIndex+1); the
                // state reference stays.
                case QuareLia.StateOperations.ClearSignal:
                    for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
                    {
                        if (DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString() != "")
                        {
                            if (System.Convert.ToInt32(DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colTransientState.ToString()].ToString().Split(':')[0].Substring(1)) == frameIndex + 1)
                            {
                                DtblTransientAssessment.Rows[i][DtblTransientAssessmentColumnNames.colSignal.ToString()] = "";
                                Update_TransientAssessmentData_ObjectPrimitives(i);
                            }
                        }
                    }
                    break;
            }
        }
        #endregion Publics

        #region GeneratedPrivateCodesForAssessment
        /// <summary>
        /// Evaluates every transient assessment row against one result list. Each row ANDs its
        /// result into TransientAssessmentIsPassed, starting from whatever value the flag holds
        /// when this runs.
        /// </summary>
        private void UpdateTransientAssessment(List<TestResultData> CurrentRepetionNumberresultList)
        {
            for (int i = 0; i < DtblTransientAssessment.Rows.Count; i++)
            {
                UpdateTransientAssessmentByRowIndex(CurrentRepetionNumberresultList, i);
            }
        }

        /// <summary>
        /// Evaluates one transient row through UpdateTransientAssessmentResult, then writes the
        /// passed, failed or not-tested resource text into the assessment column.
        /// </summary>
        public void UpdateTransientAssessmentByRowIndex(List<TestResultData> CurrentRepetionNumberresultList, int rowIndex)
        {
            var drv = DtblTransientAssessment.Rows[rowIndex];
            var tad = drv[DtblTransientAssessmentColumnNames.colObj.ToString()] as TransientAssessmentData;
            UpdateTransientAssessmentResult(CurrentRepetionNumberresultList, tad);

            drv[DtblTransientAssessmentColumnNames.colAssessment.ToString()] =
                tad.State == QuareLia.TestState.Passed ?
                Properties.Resources.passed :
                (tad.State == QuareLia.TestState.Failed ? Properties.Resources.failed : Properties.Resources.notTested);

            // Only a Failed row lowers the flag; Passed and Not_Tested rows leave it unchanged.
            TransientAssessmentIsPassed =
                TransientAssessmentIsPassed && (tad.State != QuareLia.TestState.Failed);
        }
        #endregion
    }
}
