namespace LorroVan.Master
{
    /// <summary>
    /// Rows of FrameInfo.FragInfoList for a step ramp (FrameInfo.Load): the reset values, the
    /// values the ramp starts from, the step, the final values and the offset.
    /// </summary>
    public enum FrameInfoRowsIndex
    {
        Reset = 0,
        Range = 1,
        Step = 2,
        Final = 3,
        Offset = 4
    }
}
