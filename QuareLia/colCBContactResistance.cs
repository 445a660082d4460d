/*
 * Contact resistance columns numbered from 0, with colChannel placed after colObject at 7.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCBContactResistance
    {
        colName,
        colPhase,
        colVDC,
        colIDC,
        colRmeas,
        colAssessment,
        colObject,
        colChannel
    }
}
