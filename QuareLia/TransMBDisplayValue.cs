/*
 * Display choice between relative (0) and absolute (1) values.
 */
namespace QuareLia;
public enum TransMBDisplayValue
    {
        Relative = 0,
        Absolute = 1
    }
