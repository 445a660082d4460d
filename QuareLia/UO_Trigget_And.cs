/*
 * AND trigger choices with one member, L1L2L3, valued 0.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_Trigget_And
    {
        [EnumDescription("L1L2L3")]
        L1L2L3 = 0
    }
