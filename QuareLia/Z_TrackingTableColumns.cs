/*
 * Column identifiers numbered in declaration order, from colR at 0 to Xc at 7.
 */
namespace QuareLia
{
    public enum Z_TrackingTableColumns
    {
        colR,
        colX,
        colITest,
        Aindex,
        Ar,
        Magnitude,
        Ti,
        Xc
    }
}
