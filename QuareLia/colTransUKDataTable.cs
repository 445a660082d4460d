/*
 * colUkcalcPh (12) comes just before colUkcalc (13), and colObject ends the list at 17.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colTransUKDataTable
    {
        colTapNo,
        colPhase, 
        colFrequency,
        colUkNom,
        colBasePower,
        colBaseVoltage,
        colIact,
        colVmeas,
        colVPhase,
        colRk,
        colXk,
        colZk,
        colUkcalcPh,
        colUkcalc,
        colUkcalcref,
        colUkdev,
        colNextTap,
        colObject
    }
}
