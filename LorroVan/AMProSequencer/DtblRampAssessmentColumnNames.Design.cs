/*
 * Declares sixteen members, colName 0 through colObj 15, with colTAct and colTActFinalStep at 12
 * and 13.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblRampAssessmentColumnNames
    {
        colName,
        colRampState,
        colCondition,
        colSignal,
        colSignalType,
        colNom,
        colDevMinus,
        colDevPlus,
        colAct,
        colDev,
        colAssessment,
        colResult,
        colTAct,
        colTActFinalStep,
        colComment,
        colObj
    }
}
