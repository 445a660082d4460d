/*
 * Declares ten members, colTestMode 0 through colEAct 9, with colPulsesNom and colPulsesAct at 6
 * and 7 and colENom and colEAct at 8 and 9.
 */
namespace LorroVan.DorvaVioMeter
{
    public enum MeterShotTableColumns
    {
        colTestMode,
        colVoltage,
        colCurrent,
        colPowerAngle,
        colSinCosPhi,
        colMeasuredQuantity,
        colPulsesNom,
        colPulsesAct,
        colENom,
        colEAct
    }
}
