/*
 * Element is 0, Supervised 1 and All 2; the trailing comma after All is allowed.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum GraphTypes
    {
        Element,
        Supervised,
        All,
    }
}
