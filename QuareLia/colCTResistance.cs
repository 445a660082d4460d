/*
 * Resistance table columns, from colTerminal at 0 to colObject at 9.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCTResistance
    {
        colTerminal,
        colVDC,
        colIDC,
        colRnom,
        colRmeas,
        colRcorr,
        colRdev,
        colTempManufacturer,
        colAssessment,
        colObject
    }
}
