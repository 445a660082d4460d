namespace QuareLia
{
    /// <summary>
    /// Values 0 to 15 come from declaration order, from colStageNO at 0 to UO_Threhold_Setting_Data
    /// at 15, so inserting a member moves every later value.
    /// </summary>
    public enum ColUOVTest
    {
        colStageNO,
        colFaultType,
        colISTimeTest,
        colVtestTrip,
        colISPickup,
        colISDropoff,
        colAssessmentPU,
        colFrom,
        colTo,
        colEnd,
        coldt, 
        coldtDropoff,
        coldv, 
        colObject,
        FunctionResult,
        UO_Threhold_Setting_Data
    }
}
