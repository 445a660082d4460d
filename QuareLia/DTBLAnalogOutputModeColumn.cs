/*
 * Column keys colName, colValue and colVisible at integer positions 0, 1 and 2.
 */
namespace QuareLia
{
    public enum DTBLAnalogOutputModeColumn
    {
        colName,
        colValue,
        colVisible
    }
}
