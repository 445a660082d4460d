/*
 * Columns from colTapNo at 0 to colObject at 18, with TransVectorGroup appended at 19. colNextTap
 * is 17 here but 111 in colTransMBDataTable.
 */
namespace QuareLia
{
    public enum colTransTTRDataTable
    {
        colTapNo,
        colTapVoltage,
        colTTRPhase,
        colTTRLabel,
        colTTRDirection,
        colTestMethod,
        colRatioNom,
        colPhaseNom,
        colVin,
        colVcalc,
        colNoLoad,
        colMeaVoltage,
        colPhaseAct,
        colPhaseDev,
        colRatioAct,
        colRatioDev,
        colAssessment,
        colNextTap,
        colObject,
        TransVectorGroup
    }
}
