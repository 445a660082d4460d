/*
 * Declares fourteen members, colName 0 through colObj 13. As in the time and level tables,
 * colComment and colObj close the enum at 12 and 13.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblValueAssessmentColumnNames
    {
        colName,
        colReferenceState,
        colSignal,
        colSignalType,
        colTime,
        colNom,
        colDevMinus,
        colDevPlus,
        colAct,
        colDev,
        colAssessment,
        colResult,
        colComment,
        colObj
    }
}
