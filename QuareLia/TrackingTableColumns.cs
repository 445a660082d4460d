/*
 * Tracking table column identifiers 0 to 5 explicitly, then CalculatingIbiasIdiff through
 * TrippingTime as 6 to 11.
 */
namespace QuareLia;
public enum TrackingTableColumns
    {
        coltnom = 0,
        coltnomTemp = 1,
        colNumberOfStep = 2,
        colActiveRow = 3,
        colRowIndex = 4,
        colObject = 5,
        CalculatingIbiasIdiff,
        ColumnData,
        Fault_Impedance,
        Itest,
        Time,
        TrippingTime
    }
