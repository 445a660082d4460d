/*
 * Declares twelve members, Vl1a 0 through Il6 11, each with an EnumDescription text. The
 * b-suffixed voltages and Il4 to Il6 carry "(2)" texts, so Il4 reads "IL1(2)" rather than IL4.
 */
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    public enum DtblCalibrationAnalogOutputRowNames
    {
        [EnumDescription("VL1-E")]
        Vl1a,
        [EnumDescription("VL2-E")]
        Vl2a,
        [EnumDescription("VL3-E")]
        Vl3a,
        [EnumDescription("VL1-E(2)")]
        Vl1b,
        [EnumDescription("VL2-E(2)")]
        Vl2b,
        [EnumDescription("VL3-E(2)")]
        Vl3b,
        [EnumDescription("IL1")]
        Il1,
        [EnumDescription("IL2")]
        Il2,
        [EnumDescription("IL3")]
        Il3,
        [EnumDescription("IL1(2)")]
        Il4,
        [EnumDescription("IL2(2)")]
        Il5,
        [EnumDescription("IL3(2)")]
        Il6
    }
}
