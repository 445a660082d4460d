/*
 * The first two members carry a _UK suffix. Values run from colCore_UK at 0 to colObject at 15.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCVTUK
    {
        colCore_UK,
        colTerminal_UK,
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
        colUkcalc,
        colUkcalcref,
        colUkdev,
        colObject
    }
}
