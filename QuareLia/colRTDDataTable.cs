/*
 * RTD table columns, from ColValue at 0 to ColAssessment at 5.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colRTDDataTable
    {
        ColValue,
        ColActualValue,
        ColTemperature,
        ColActualTemperature,
        ColDev,
        ColAssessment
    }
}
