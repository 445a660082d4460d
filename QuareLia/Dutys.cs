/*
 * C_O is 0 and C_O_C_O is 1; the descriptions swap underscores for dashes.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum Dutys
    {
        [EnumDescription("C-O")] C_O,
        [EnumDescription("C-O-C-O")] C_O_C_O
    }
}
