/*
 * Column identifiers for an IOLED comparison with software and relay pairs, numbered 0 through 8.
 */
using QuareLia.ComponentModel;

namespace QuareLia.GARMETRA
{
    public enum CompareIOLEDColumns
    {
        colName,
        colField,
        colSoftwareSignal,
        colSoftwareStatus,
        colRelaySignal,
        colRelayStatus,
        colColor1,
        colColor2,
        colObject,
    }
}
