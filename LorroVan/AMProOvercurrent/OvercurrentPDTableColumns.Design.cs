/*
 * Declares OvercurrentPDTableColumns with nine members, colTargetType 0 through colEndDropoff 8.
 */
namespace LorroVan.AMProOvercurrent
{
    public enum OvercurrentPDTableColumns
    {
        colTargetType,
        colITest,
        colAngle,
        colDTPickup,
        colDTDropoff,
        colDVar,
        colStart,
        colEndPickup,
        colEndDropoff
    }
}
