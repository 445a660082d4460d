namespace LorroVan.Master
{
    /// <summary>
    /// Rows of FrameInfo.FragInfoList for a step ramp (FrameInfo.Load) that the ramp reads: the
    /// values the ramp starts from, the step and the final values.
    /// </summary>
    public enum FrameInfoRowsIndex
    {
        Range = 1,
        Step = 2,
        Final = 3
    }
}
