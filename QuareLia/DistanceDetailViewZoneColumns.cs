/*
 * Twelve column keys, colName at 0 to colVisible at 11, with no descriptions.
 */
namespace QuareLia
{
    public enum DistanceDetailViewZoneColumns
    {
        colName,
        colLabel,
        colType,
        colFaultloop,
        colTriptime,
        colTolMinus,
        colTolPlus,
        colIsInZone,
        colIsInTol,
        colZoneIndex,
        colResult,
        colVisible
    }
}
