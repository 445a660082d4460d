/*
 * Declares ten members, colName 0 through colObj 9, with colTdevMinus and colTdevPlus at 4 and 5.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblTransientAssessmentColumnNames
    {
        colName,
        colTransientState,
        colSignal,
        colReferenceSignal,
        colTdevMinus,
        colTdevPlus,
        colAssessment,
        colResult,
        colComment,
        colObj
    }
}
