/*
 * Distinguishes two analog module kinds, PT with value 0 and CT with value 1.
 */
using QuareLia.ComponentModel;

namespace QuareLia.GARMETRA
{
    public enum Analog_Module_Type
    {
        PT,
        CT,
    }
}
