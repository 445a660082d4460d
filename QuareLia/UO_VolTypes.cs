/*
 * Voltage kind: LL is 0 and LN is 1, both labelled.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_VolTypes
    {
        [EnumDescription("LL")]
        LL = 0,
        [EnumDescription("LN")]
        LN = 1
    }
