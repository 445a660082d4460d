/*
 * Values 0 to 10 follow declaration order: colStage to colObject are 0 to 7, then FaultSetting, T
 * and TestType are 8 to 10.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Data at ChartViewForm
    /// </summary>
    public enum ColUOVoltageTest
    {
        colStage,
        colVoltageSetting,
        colVolType,
        colTimeSetting,
        colResetRatio,
        colTolTime,
        colTolV,
        colObject,
        FaultSetting,
        T,
        TestType
    }
}
