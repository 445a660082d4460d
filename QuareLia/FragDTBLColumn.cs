/*
 * Twenty-two column keys, colSignal at 0 to colSN at 21; Label through RowColor, 15 to 20, lack
 * the col prefix.
 */
namespace QuareLia
{
    public enum FragDTBLColumn
    {
        colSignal,
        colMagnitude,
        colHarmonic1,
        colPhase,
        colFrequency,
        colReal,
        colImaginary,
        colArrowVector,
        colVisibleArrow,
        colVisibleVectorView,
        colVisibleStateComponent,
        colVisibleDetailView,
        colColorArrow,
        colRowIndex,
        colSortIndex,
        Label,
        ShowInReport,
        Scale,
        FragLine,
        ChannelName,
        RowColor,
        colSN
    }
}
