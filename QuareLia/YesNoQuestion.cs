/*
 * Yes at 0 and No at 1, each described by its own name.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum YesNoQuestion
    {
        [EnumDescription("Yes")]
        Yes,
        [EnumDescription("No")]
        No,
    }
}
