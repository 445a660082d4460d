/*
 * Two stages whose labels are one-based: S1 is 0 and S2 is 1.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_Stage
    {
        [EnumDescription("1")]
        S1 = 0,
        [EnumDescription("2")]
        S2 = 1
    }
