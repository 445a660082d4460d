/*
 * All, Specific and InRange take 0 to 2 with descriptions; DoNotSort, value 3, has none.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum InsertModes
    {
        [EnumDescription("All")] All,
        [EnumDescription("Specific")] Specific,
        [EnumDescription("In range")] InRange,
        DoNotSort
    }
}
