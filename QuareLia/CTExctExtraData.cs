/*
 * Two labeled sets whose values follow declaration order: columns colName to colObject at 0 to 4,
 * and rows Uk, UK_110 and Custom at 0 to 2.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CTExctExtraDataColumn
    {
        [EnumDescription("Name")]
        colName = 0,
        [EnumDescription("Voltage")]
        colVoltage = 1,
        [EnumDescription("Current")]
        colCurrent = 2,
        [EnumDescription("Dev.")]
        colDev = 3,
        [EnumDescription("Object")]
        colObject = 4,
    }
    /// <summary>
    /// Custom is 2, after the two UK rows.
    /// </summary>
    public enum CTExctExtraDataRows
    {
        [EnumDescription("UK")]
        Uk = 0,
        [EnumDescription("UK 110%")]
        UK_110 = 1,
        [EnumDescription("Custom")]
        Custom = 2
    }
}
