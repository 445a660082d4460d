/*
 * Two sort keys with display text; No is the zero default.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum SortBy
    {
        [EnumDescription("No.")]
        No = 0,
        [EnumDescription("Phase")]
        Phase = 1
    }
