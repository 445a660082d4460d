/*
 * Declares DtblCalibrationVoltageCurrentColumnNames with colSignal as 0, colX as 1 and colY as 2.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblCalibrationVoltageCurrentColumnNames
    {
        colSignal,
        colX,
        colY
    }
}
