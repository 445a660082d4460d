/*
 * Voltage selections: the three line pairs take 0 to 2, and all three phases together take 3.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_VoltageType
    {
        [EnumDescription("L1L2")]
        L1L2 = 0,
        [EnumDescription("L2L3")]
        L2L3 = 1,
        [EnumDescription("L3L1")]
        L3L1 = 2,
        [EnumDescription("L1L2L3")]
        L1L2L3 = 3
    }
