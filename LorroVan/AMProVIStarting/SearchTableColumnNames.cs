/*
 * Names the pickup, deviation, drop-off and reset-ratio columns of a search table.
 */
using QuareLia;
using QuareLia.ComponentModel;

namespace LorroVan.AMProVIStarting
{
    public enum SearchTableColumnNames
    {
        colPickup,
        colDeviation,
        colDropOff,
        colResetRatio,
    }
}
