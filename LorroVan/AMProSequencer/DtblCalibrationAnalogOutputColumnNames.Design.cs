/*
 * Declares DtblCalibrationAnalogOutputColumnNames with five members, colSignal 0 through colTime
 * 4.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblCalibrationAnalogOutputColumnNames
    {
        colSignal,
        colDCN8,
        colDCP8,
        colAC9,
        colTime
    }
}
