/*
 * The first seven members match DistanceCheckSearchTableColumns, and colITest, colVTest and
 * colTestType follow as 7 to 9.
 */
namespace LorroVan.AMProDistance
{
    public enum DistanceShotTableColumns
    {
        colZ,
        colPhi,
        colR,
        colX,
        colIsRelative,
        colPercent,
        colPercentOf,
        colITest,
        colVTest,
        colTestType
    }
}
