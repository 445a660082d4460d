/*
 * Declares fourteen members, colName 0 through colObj 13, with colTNom through colTDev at 5 to 9.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblTimeAssessmentColumnNames
    {
        colName,
        colIgnoreBefore,
        colIgnoreAfter,
        colStart,
        colStop,
        colTNom,
        colTDevMinus,
        colTDevPlus,
        colTAct,
        colTDev,
        colImage,
        colResult,
        colComment,
        colObj
    }
}
