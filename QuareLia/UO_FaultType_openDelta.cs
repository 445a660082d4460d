/*
 * Open-delta fault types with one member, L1E, valued 0.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_FaultType_openDelta
    {
        [EnumDescription("L1E")]
        L1E = 0
    }
