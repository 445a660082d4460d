/*
 * Column identifiers for a Comtrade comparison, numbered 0 to 5 in declaration order.
 */
using QuareLia.ComponentModel;

namespace QuareLia.GARMETRA
{
    public enum CompareComtradeColumns
    {
        colRow,
        colIndex,
        colSoftwareSignal,
        colRelaySignal,
        colColor1,
        colObject,
    }
}
