/*
 * Declares DistanceCheckSearchTableColumns with seven members, colZ 0 through colPercentOf 6.
 */
namespace LorroVan.AMProDistance
{
    public enum DistanceCheckSearchTableColumns
    {
        colZ,
        colPhi,
        colR,
        colX,
        colIsRelative,
        colPercent,
        colPercentOf
    }
}
