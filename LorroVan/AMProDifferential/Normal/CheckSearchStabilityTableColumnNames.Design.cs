/*
 * Declares CheckSearchStabilityTableColumnNames with colIdiff as 0 and colIbias as 1.
 */
namespace LorroVan.AMProDifferential.Normal
{
    public enum CheckSearchStabilityTableColumnNames
    {
        colIdiff,
        colIbias
    }
}
