/*
 * Declares StabilityTableColumnNames with eight members, colITest 0 through colIb3 7.
 */
namespace LorroVan.AMProDifferential.Normal
{
    public enum StabilityTableColumnNames
    {
        colITest,
        colTact,
        colIa1,
        colIa2,
        colIa3,
        colIb1,
        colIb2,
        colIb3
    }
}
