namespace QuareLia
{
     /// <summary>
     /// Values 0 to 10 follow declaration order, from colSignal at 0 to colReferenceSignal at 10.
     /// </summary>
     public enum ComtradeDTBLAnalogColumnName
    {
        colSignal,
        colChannel,
        colScale,
        colMin,
        colMax,
        colPrimary,
        colSecondary,
        colPS,
        colColor,
        colVisible,
        colReferenceSignal
    }
}
