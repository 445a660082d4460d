/*
 * Declares DtblCalibrationExtraDataColumnNames with colName as 0 and colValue as 1.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblCalibrationExtraDataColumnNames
    {
        colName,
        colValue
    }
}
