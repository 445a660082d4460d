/*
 * Names twelve columns in two groups of six, the StartPoint values and the WhenCBCloses values,
 * each group covering ΔV, V, ΔF, F, ΔPhi and Phi.
 */
using QuareLia.ComponentModel;

namespace LorroVan.DorvaVioSynchronizer
{
    public enum SynchronizerShotCheckSearchFunctionTableColumns
    {
        [EnumDescription("ΔV")]
        colStartPointDV,
        [EnumDescription("V")]
        colStartPointV,
        [EnumDescription("ΔF")]
        colStartPointDF,
        [EnumDescription("F")]
        colStartPointF,
        [EnumDescription("ΔPhi")]
        colStartPointDPhi,
        [EnumDescription("Phi")]
        colStartPointPhi,
        /// <summary>
        /// These headers match the StartPoint group exactly, so a column can't be told apart by its
        /// EnumDescription text alone.
        /// </summary>
        [EnumDescription("ΔV")]
        colWhenCBClosesDV,
        [EnumDescription("V")]
        colWhenCBClosesV,
        [EnumDescription("ΔF")]
        colWhenCBClosesDF,
        [EnumDescription("F")]
        colWhenCBClosesF,
        [EnumDescription("ΔPhi")]
        colWhenCBClosesDPhi,
        [EnumDescription("Phi")]
        colWhenCBClosesPhi,
    }
}
