/*
 * Names the voltage, current and phase-angle columns of a mutual shot check search table.
 */
using QuareLia;
using QuareLia.ComponentModel;

namespace LorroVan.AMProVIStarting
{
    public enum MutualShotCheckSearchTableColumnNames
    {
        colVoltage,
        colCurrent,
        colPhi,
    }
}
