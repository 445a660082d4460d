/*
 * Automatic tap operation modes; Manual and Binary implicitly take 2 and 3.
 */
namespace QuareLia;
public enum TapOperationAutomatic
    {
        Inprogress = 0,
        Time = 1,
        Manual,
        Binary
    }
