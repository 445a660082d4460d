/*
 * Declares eleven members, DryY1 0 through Wet45AC 10, and their EnumDescription texts pair each
 * row with P10 and P11 settings. Dry has Y1 and Y2 only, while Wet188, Wet30 and Wet4.5 each add
 * an AC row. Each of the four P10/P11 combinations appears under exactly one group.
 */
using QuareLia.ComponentModel;

namespace LorroVan.AMProSequencer
{
    public enum DtblCalibrationBinaryInputRowNames
    {
        [EnumDescription("Dry Y1: P10:1, P11:1")]
        DryY1,
        [EnumDescription("Dry Y2: P10:1, P11:1")]
        DryY2,
        [EnumDescription("Wet188 Y1: P10:0, P11:1")]
        Wet188Y1,
        [EnumDescription("Wet188 Y2: P10:0, P11:1")]
        Wet188Y2,
        [EnumDescription("Wet188 AC: P10:0, P11:1")]
        Wet188AC,
        [EnumDescription("Wet30 Y1: P10:1, P11:0")]
        Wet30Y1,
        [EnumDescription("Wet30 Y2: P10:1, P11:0")]
        Wet30Y2,
        [EnumDescription("Wet30 AC: P10:1, P11:0")]
        Wet30AC,
        [EnumDescription("Wet4.5 Y1: P10:0, P11:0")]
        Wet45Y1,
        [EnumDescription("Wet4.5 Y2: P10:0, P11:0")]
        Wet45Y2,
        [EnumDescription("Wet4.5 AC: P10:0, P11:0")]
        Wet45AC
    }
}
