/*
 * Comparison columns with signal and status for both software and relay. Implicit values run from
 * 0 to 8.
 */
using QuareLia.ComponentModel;

namespace QuareLia.GARMETRA
{
    public enum CompareOtherColumns
    {
        colRow,
        colSignalIndex,
        colSoftwareSignal,
        colSoftwareStatus,        
        colRelaySignal,
        colRelayStatus,        
        colColor1,
        colColor2,
        colObject,
    }
}
