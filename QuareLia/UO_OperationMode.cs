/*
 * Logical combination choice: AND is 0 and OR is 1.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_OperationMode
    {
        [EnumDescription("AND")]
        AND = 0,
        [EnumDescription("OR")]
        OR = 1
    }
