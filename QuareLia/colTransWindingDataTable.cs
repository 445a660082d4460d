/*
 * Winding columns up to colObject at 13, followed by GoodMin, GoodMax and Result at 14 to 16.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colTransWindingDataTable
    {
        colTapNo,
        colPhase,
        colLabel,
        colSide,
        colTime,
        colVDC,
        colIDC,
        colErrorNom,
        colError,
        colRact,
        colRcorr,
        colRdev,
        colNextTap,
        colObject,
        GoodMin,
        GoodMax,
        Result
    }
}
