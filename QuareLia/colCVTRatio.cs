/*
 * Ratio table columns from colCoreNumber at 0 to colObject at 13, with V_calc appended after it at
 * 14.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCVTRatio
    {
        colCoreNumber,
        colPhase,
        colVTestAct,
        colVsec,
        colVmeas,
        colRatioNom,
        colRatioAct,
        colRatioDev,
        colPhaseNom,
        colPhaseAct,
        colPhaseDev,
        colPolCheck,
        colAssessment,
        colObject,
        V_calc
    }
}
