/*
 * Declares OvercurrentShotTableColumns with five members, colITest 0 through colUnit 4.
 */
namespace LorroVan.AMProOvercurrent
{
    public enum OvercurrentShotTableColumns
    {
        colITest,
        colAngle,
        colIsRelative,
        colFactor,
        colUnit
    }
}
