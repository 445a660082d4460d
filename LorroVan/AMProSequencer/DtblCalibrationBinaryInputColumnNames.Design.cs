/*
 * Declares DtblCalibrationBinaryInputColumnNames with colName as 0, colBin1 to colBin8 as 1 to 8,
 * and colCommand as 9.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblCalibrationBinaryInputColumnNames
    {
        colName,
        colBin1,
        colBin2,
        colBin3,
        colBin4,
        colBin5,
        colBin6,
        colBin7,
        colBin8,
        colCommand
    }
}
