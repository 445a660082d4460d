/*
 * Declares ShotTableColumnNames, whose four members match CheckSearchTableColumnNames name for
 * name.
 */
namespace LorroVan.AMProDifferential
{
    public enum ShotTableColumnNames
    {
        colIdiff,
        colIxfIdiff,
        colIxfIdiffAngle,
        colIxfIdiffPercent
    }
}
