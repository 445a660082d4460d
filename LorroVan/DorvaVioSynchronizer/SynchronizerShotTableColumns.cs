/*
 * Names the V, F and Phi columns for Sys1 in a shot table, each with an EnumDescription header.
 */
using QuareLia.ComponentModel;
using QuareLia;

namespace LorroVan.DorvaVioSynchronizer
{
    public enum SynchronizerShotTableColumns
    {
        [EnumDescription("V")]
        colSys1V,
        [EnumDescription("F")]
        colSys1F,
        [EnumDescription("Phi")]
        colSys1Phi,
    }
}
