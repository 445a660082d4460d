/*
 * Names two rate-of-change columns; each member's EnumDescription holds its display header text.
 */
using QuareLia;
using QuareLia.ComponentModel;

namespace LorroVan.DorvaVioSynchronizer
{
    public enum SynchronizerCheckSearchFunctionTableColumns
    {
        [EnumDescription("ΔV/Δt")]
        colGMDV_Dt,
        [EnumDescription("ΔF/Δt")]
        colGMDF_Dt,
    }
}
