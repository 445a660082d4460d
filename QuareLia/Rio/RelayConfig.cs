/*
 * Names the relay configuration formats, each with a display text, and indexes the columns of a
 * load log table from colFrom_Name = 0 to colSearchKeyInConfigFile = 10.
 */
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    public enum RelayConfigTypes
    {
        [EnumDescription("GE CSV V600")]
        GE_CSV_V600,
        [EnumDescription("XRio")]
        XRio,
        [EnumDescription("Schneider CSV")]
        SchneiderCSV,
        [EnumDescription("Schneider Text")]
        SchneiderText,
        /// <summary>
        /// The member name Siprotec differs from its description text.
        /// </summary>
        [EnumDescription("Siprotec5: teax")]
        Siprotec,
    }
    public enum LoadRelayConfigLogColumnNames
    {
        colFrom_Name,
        colFrom_Value,
        colTo_Name,
        colTo_Value,
        colDifferentNames,
        colHaveError,
        colEWType,
        colEWDescription,
        colEWTargetLocation,
        colTo_Obj,
        colSearchKeyInConfigFile
    }
}
