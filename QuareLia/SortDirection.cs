/*
 * Two sort directions; Up is 0 and therefore the default value.
 */
namespace QuareLia;
public enum SortDirection
    {
        Up = 0,
        Down = 1
    }
