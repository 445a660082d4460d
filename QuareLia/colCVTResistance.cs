/*
 * Adds colCore at 0, so colTerminal is 1 here but 0 in colCTResistance.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCVTResistance
    {
        colCore,
        colTerminal,
        colVDC,
        colIDC,
        colRnom,
        colRmeas,
        colRcorr,
        colRdev,
        colAssessmentR,
        colObject
    }
}
