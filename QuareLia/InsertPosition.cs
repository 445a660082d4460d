/*
 * Three placements valued 0 to 2, described relative to the selected row or the end of rows;
 * BelowSelected is the default.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum InsertPosition
    {
        [EnumDescription("Below selected row")] BelowSelected,
        [EnumDescription("Above selected row")] AboveSelected,
        [EnumDescription("End of rows")] EndOfRows
    }
}
