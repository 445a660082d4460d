/*
 * Selects among Osc, TL and EL, with values 0, 1 and 2.
 */
namespace QuareLia.GARMETRA
{
    public enum Case_Number_Osc_or_TL_Or_EL
    {
        Osc,
        TL,
        EL,
    }
}
