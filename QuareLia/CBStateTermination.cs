/*
 * A two-way choice, Time = 0 or Contact = 1; Time is also the default value.
 */
namespace QuareLia
{
    public enum CBStateTermination
    {
        Time = 0,
        Contact = 1,
    }
}
