/*
 * The four BO members take 0 to 3, then the eight BI members take 4 to 11.
 */
namespace QuareLia
{
    public enum DigitalSignals
    {
        BO1, BO2, BO3, BO4,
        BI1, BI2, BI3, BI4,
        BI5, BI6, BI7, BI8
    }
}
