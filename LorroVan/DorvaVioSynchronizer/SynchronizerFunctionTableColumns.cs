/*
 * Names the type and synchronization-time columns, with EnumDescription header text for each.
 */
using System;
using QuareLia;
using QuareLia.ComponentModel;

namespace LorroVan.DorvaVioSynchronizer
{
    public enum SynchronizerFunctionTableColumns
    {
        [EnumDescription("Type")]
        colGMType,
        [EnumDescription("t Sync")]
        coltSync,
    }
}
