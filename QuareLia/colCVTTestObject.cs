/*
 * Test object columns, from colCoreNumber at 0 to colObject at 10.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum colCVTTestObject
    {
        colCoreNumber,
        colTapNumber,
        colVprim,
        colPrimFactor,
        colVsec,
        colSecFactor,
        colVA,
        colCLP,
        colCLM,
        colRnom,
        colObject
    }
}
