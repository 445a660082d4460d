/*
 * Declares DtblCalculatedConditionsColumnNames with fifteen members, colName 0 through colObj 14,
 * numbered in declaration order.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblCalculatedConditionsColumnNames
    {
        colName,
        colCalc,
        colX,
        colY,
        colNom,
        colDevMinus,
        colDevPlus,
        colAct,
        colDev,
        colAssessment,
        colResult,
        colXToolTip,
        colYToolTip,
        colComment,
        colObj
    }
}
