/*
 * Seven test kinds valued 0 to 6, each described by its name split into words.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum IEC_60255_151
    {
        /// <summary>
        /// ResponseToTimeVaryingValue is 0 and so the default; VoltageInfluence, the last, is 6.
        /// </summary>
        [EnumDescription("Response To Time Varying Value")] ResponseToTimeVaryingValue,
        [EnumDescription("Accuracy Of Setting Value")] AccuracyOfSettingValue,
        [EnumDescription("Reset Ratio Determination")] ResetRatioDetermination,
        [EnumDescription("Start And Operate Time")] StartAndOperateTime,
        [EnumDescription("Reset Time")] ResetTime,
        [EnumDescription("Over shoot Time")] OvershootTime,
        [EnumDescription("Voltage Influence")] VoltageInfluence
    }
}
