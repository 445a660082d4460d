/*
 * Secondary choices whose labels are "100" and "110", valued 0 and 1.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_PTSecondary
    {
        [EnumDescription("100")]
        PT100 = 0,
        [EnumDescription("110")]
        PT110 = 1
    }
