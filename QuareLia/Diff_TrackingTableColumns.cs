/*
 * Two column keys: colIdiff is 0 and colIbias is 1.
 */
namespace QuareLia
{
    public enum Diff_TrackingTableColumns
    {
        colIdiff,
        colIbias
    }
}
