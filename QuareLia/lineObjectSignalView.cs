/*
 * Three vertical cursors (0 to 2) and three horizontal cursors (3 to 5) in orange, blue, green
 * order, followed by Vertical_Start at 6 and Vertical_End at 7.
 */
namespace QuareLia
{
    public enum lineObjectSignalView
    {
        Vertical_Cursor1_Orange,
        Vertical_Cursor2_Blue,
        Vertical_Cursor3_Green,
        Horizontal_Cursor1_Orange,
        Horizontal_Cursor2_Blue,
        Horizontal_Cursor3_Green,
        Vertical_Start,
        Vertical_End,
    }
}
