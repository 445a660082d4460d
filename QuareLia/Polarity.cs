/*
 * Three outcomes; the default 0 is Ok, unlike PolAssessment, whose default is Not_Tested.
 */
namespace QuareLia
{
    public enum Polarity
    {
        Ok,
        Failed,
        Not
    }
}
