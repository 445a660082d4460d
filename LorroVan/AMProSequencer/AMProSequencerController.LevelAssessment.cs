using QuareLia;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LorroVan.Master;
using LorroVan.Properties;

namespace LorroVan.AMProSequencer
{
public partial class AMProSequencerController : MasterController
{
    /// <summary>
    /// Update level assessment data FrameList.
    /// This method reads the values from the currently selected cell in a row of a `DataTable` and assigns them to corresponding properties of a `LevelAssessmentData` object. The DataTable is globally defined in the sequencer.
    /// </summary>
    /// <param name="rowIndex">
    /// The `rowIndex` parameter is an integer that represents the index of the row in a data
    /// table. It is used to access the specific row in the `DtblLevelAssessment` DataTable.
    /// </param>
    /// <featureID>F073.06005/F073.06006/F073.06007/F073.06008</featureID>
    public void Update_LevelAssessmentData_ObjectPrimitives(int rowIndex)
    {
        // Indexes at or beyond the row count are ignored silently, but a negative index is not
        // guarded and will throw.
        if (rowIndex < DtblLevelAssessment.Rows.Count)
        {
            DataRow dr = DtblLevelAssessment.Rows[rowIndex];
            // The row's cell values are the source and the stored object is overwritten from them.
            // Enum.Parse throws if a trip cell holds text that is not a member name or value.
            LevelAssessmentData lad = dr[DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData;
            lad.StateName = dr[DtblLevelAssessmentColumnNames.colStateName.ToString()].ToString();
            lad.Trip1 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip1.ToString()].ToString());
            lad.Trip2 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip2.ToString()].ToString());
            lad.Trip3 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip3.ToString()].ToString());
            lad.Trip4 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip4.ToString()].ToString());
            lad.Trip5 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip5.ToString()].ToString());
            lad.Trip6 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip6.ToString()].ToString());
            lad.Trip7 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip7.ToString()].ToString());
            lad.Trip8 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), dr[DtblLevelAssessmentColumnNames.colTrip8.ToString()].ToString());
        }
    }

    /// <summary>
    /// Update the level assessment data based on the specified operation and frame index.
    /// </summary>
    /// <param name="operation">The type of operation (e.g. Paste, Insert, Rename).</param>
    /// <param name="frameIndex">The index of the frame being operated on.</param>
    /// <featureID>F073.06005/F073.06006/F073.06007/F073.06008/F073.06009</featureID>

    private void UpdateLevelAssessment(StateOperations operation, int frameIndex)
    {
        switch (operation)
        {
            case StateOperations.InsertPasteAfter:
                // Every row from frameIndex to FrameCount is refreshed because pasting or
                // inserting shifts later frames. DtblLevelAssessment must already have a row for
                // each frame, or the indexer throws.
                for (int i = frameIndex; i < FrameCount; i++)
                {
                    (DtblLevelAssessment.Rows[i][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).StateName = TestNear.FrameList[i].Header;
                    this.Update_LevelAssessmentData_ObjectPrimitives(i);
                }
                break;
            case StateOperations.InsertPasteBefore:
                {
                    for (int i = frameIndex; i < FrameCount; i++)
                    {
                        (DtblLevelAssessment.Rows[i][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).StateName = TestNear.FrameList[i].Header;
                        this.Update_LevelAssessmentData_ObjectPrimitives(i);
                    }
                    break;
                }
            case StateOperations.Header:
                // Rename touches one frame only, and unlike Paste and Insert it checks the index
                // against the table before use.
                if (frameIndex >= 0 && DtblLevelAssessment.Rows.Count > frameIndex)
                {
                    (DtblLevelAssessment.Rows[frameIndex][DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData).StateName = TestNear.FrameList[frameIndex].Header;
                    this.Update_LevelAssessmentData_ObjectPrimitives(frameIndex);
                }
                break;
        }
    }

    /// <summary>
    /// Updates level assessment by the specified index of data.
    /// </summary>
    /// <param name="CurrentRepetionNumberresultList"> Current result list of data.</param>
    /// <param name="rowIndex">Row index of the result.</param>
    /// <featureID>F073.06008</featureID>
    public void UpdateLevelAssessmentByRowIndex(List<TestResultData> CurrentRepetionNumberresultList, int rowIndex)
    {
        DataRow dr = DtblLevelAssessment.Rows[rowIndex];
        LevelAssessmentData lad = dr[DtblLevelAssessmentColumnNames.colObj.ToString()] as LevelAssessmentData;
        this.UpdateLevelAssessmentResult(CurrentRepetionNumberresultList, rowIndex, lad);
        // Any state other than Passed shows the failed image, although only Failed clears
        // LevelAssessmentIsPassed.
        dr[DtblLevelAssessmentColumnNames.colImage.ToString()] = lad.State == TestState.Passed ? Resources.passed : Resources.failed;
        // LevelAssessmentIsPassed is only ever cleared here, never set back to true, so it must be
        // reset before a run; IsDTBLLevelAssessmentPassed recomputes it from every row.
        this.LevelAssessmentIsPassed &= lad.State != TestState.Failed;
    }

    /// <summary>
    /// Updates level assessment result.
    /// </summary>
    /// <param name="CurrentRepetionNumberresultList"> Current repetion number list of test result.</param>
    /// <param name="rowIndex"> Row index of current result.</param>
    /// <param name="lad"> LevelAssessment information.</param>
    /// <featureID>F073.06005/F073.06006/F073.06007/F073.06008/F073.06009</featureID>
    public void UpdateLevelAssessmentResult(List<TestResultData> CurrentRepetionNumberresultList, int rowIndex, LevelAssessmentData lad)
    {
        // State is reset first so that an exception part way through leaves Unknown rather than
        // the previous verdict.
        lad.State = TestState.Unknown;
        // Tolerance is scaled by 10000 before being compared with TotalTime, so both must be in
        // the units that factor implies; for example a tolerance of 0.002 becomes a window of 20
        // on either side of the row's result time.
        double tolerance = lad.Tolerance.Value * 10000;
        // Only the first result whose FrameNumber equals the row index is used as the time
        // reference; a row without any result keeps IsCurrentRowResultPassed true and ends as
        // Passed.
        int resultIndex = CurrentRepetionNumberresultList.FindIndex(item => item.FrameNumber == rowIndex);
        bool IsCurrentRowResultPassed = true;
        if (resultIndex != -1)
        {
            int resultTime = CurrentRepetionNumberresultList[resultIndex].TotalTime;
            //Collecting list of results having tolerance.
            List<TestResultData> result = CurrentRepetionNumberresultList.FindAll(item => (item.TotalTime <= resultTime + tolerance) && (item.TotalTime >= resultTime - tolerance)); //F073.06005/F073.06006/F073.06007/F073.06008
            // The loop stops at the first mismatch because IsCurrentRowResultPassed is part of the
            // condition. Trip index i is also used to index ContactDataList and TripValues, so
            // those lists must have at least as many entries as lad.Trips.
            for (int i = 0; i < lad.Trips.Count && IsCurrentRowResultPassed; i++)
            {
                //Checks if any values except don't care matches result status.
                if (HardwareData.BinaryInputConfig.ContactDataList[i].Active && lad.Trips[i] != LevelAssessmentTriggerConditions._X)
                {
                    foreach (TestResultData res in result)
                    {
                        // The comparison relies on TripValues holding the integer value of the
                        // LevelAssessmentTriggerConditions member.
                        if (res.TripValues[i] != (int)lad.Trips[i])
                        {
                            IsCurrentRowResultPassed = false;
                            break;
                        }
                    }
                }
            }
        }
        lad.State = IsCurrentRowResultPassed ? TestState.Passed : TestState.Failed; //F073.06005/F073.06006/F073.06007/F073.06008/F073.06009
    }

    /// <summary>
    /// Determines whether any failed values exist in the given assessment data table.
    /// </summary>
    /// <returns><c>True</c> if no failed values exist; otherwise, <c>false</c>.</returns>
    /// <remarks>Checks each row in the  table, and returns <c>false</c> if any row is in the failed state.
    /// If no row is in the failed state, the method returns <c>True</c>.</remarks>
    /// <featureID>F073.06005/F073.06006/F073.06007/F073.06008/F073.06009</featureID>
    public bool IsDTBLLevelAssessmentPassed()
    {
        for (int i = 0; i < DtblLevelAssessment.Rows.Count; i++)
        {
            // The direct cast throws if a row's object cell is null or of another type, whereas
            // the other methods use as.
            if (((LevelAssessmentData)DtblLevelAssessment.Rows[i][DtblLevelAssessmentColumnNames.colObj.ToString()]).State == TestState.Failed)
            {
                this.LevelAssessmentIsPassed = false;
                return this.LevelAssessmentIsPassed;
            }
        }
        // An empty table counts as passed.
        this.LevelAssessmentIsPassed = true;
        return this.LevelAssessmentIsPassed;
    }

    /// <summary>
    /// Gets or sets the test templates.
    /// </summary>
    /// <value>The test templates.</value>
    public TestTemplates TestTemplate { get; set; }

    /// <summary>
    /// Gets or sets the test templates report.
    /// </summary>
    /// <value>The test templates report.</value>
    public TestTemplatesReport TestTemplateReport { get; set; }

    /// <summary>
    /// Fire by the user to Set Max and Min values in all framens/states in Content Type of  waveform/contact.
    /// </summary>
    /// /// <featureID>F073.06009 </featureID>
    private void SetMinMAxOfContet()
    {
        for (int i = 0; i < TestNear.FrameList.Count; i++)
        {
            for (int j = 0; j < TestNear.FrameList[i].FragList.Count; j++)
            {
                // Each fragment applies its own min and max setting; this loop only visits every
                // fragment of every frame.
                TestNear.FrameList[i].FragList[j].SetMinMAxOfContet();
            }
        }
    }
}

}
