/*
 * Names six final-point columns, each with an EnumDescription header, and these header texts also
 * appear in other synchronizer column enums.
 */
using QuareLia;
using QuareLia.ComponentModel;

namespace LorroVan.DorvaVioSynchronizer
{
    /// <summary>
    /// The member name, not the header text, is what tells these columns apart from the same-titled
    /// columns elsewhere.
    /// </summary>
    public enum SynchronizerCheckSearchTableColumns
    {
        [EnumDescription("ΔV")]
        colFinalPointDV,
        [EnumDescription("V")]
        colFinalPointV,
        [EnumDescription("ΔF")]
        colFinalPointDF,
        [EnumDescription("F")]
        colFinalPointF,
        [EnumDescription("ΔPhi")]
        colFinalPointDPhi,
        [EnumDescription("Phi")]
        colFinalPointPhi,
    }
}
