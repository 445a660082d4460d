/*
 * Burden and PF come first, then eight percentage columns from col1Percent (2) to col200Percent
 * (9). After colDescription come four colIs columns, then colObject at 15 and RAssessment at 16.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCTRatioTable
    {
        colBurden,
        colPF,
        col1Percent,
        col5Percent,
        col10Percent,
        col20Percent,
        col50Percent,
        col100Percent,
        col120Percent,
        col200Percent,
        colDescription,
        colIsRatioDev,
        colIsPhaseDev,
        colIsCompositeDev,
        colIsFSDev,
        colObject,
        RAssessment
    }
}
