/*
 * Five members valued 0 to 4; the three described ones end in 127, while ClassE1 and ClassE3 have
 * no description.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum IEC_60255_127
    {
        [EnumDescription("Accuracy Of Setting Value 127")] AccuracyOfSettingValue_127,
        [EnumDescription("Reset Ratio 127")] ResetRatio_127,
        [EnumDescription("Start And Operate Time 127")] StartAndOperateTime_127,
        ClassE1,
        ClassE3
    }
}
