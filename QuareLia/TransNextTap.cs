/*
 * Next tap direction; Nothing is 0 and so the default.
 */
namespace QuareLia;
public enum TransNextTap
    {
        Nothing = 0,
        Up = 1,
        Down = 2
    }
