/*
 * Declares Normal.ShotTableColumnNames, with colIdiff as 0 and colIbias as 1, apart from the
 * AMProDifferential enum of the same name.
 */
namespace LorroVan.AMProDifferential.Normal
{
    public enum ShotTableColumnNames
    {
        colIdiff,
        colIbias
    }
}
