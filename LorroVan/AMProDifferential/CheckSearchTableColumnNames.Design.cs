/*
 * Declares the enum CheckSearchTableColumnNames with four members valued 0 to 3.
 */
namespace LorroVan.AMProDifferential
{
    public enum CheckSearchTableColumnNames
    {
        colIdiff,
        colIxfIdiff,
        colIxfIdiffAngle,
        colIxfIdiffPercent
    }
}
