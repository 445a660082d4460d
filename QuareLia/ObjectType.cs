/*
 * Six object kinds, numbered 0 to 5 in declaration order.
 */
namespace QuareLia
{
    public enum ObjectType
    {
        Siemens,
        AbbRET670,
        AbbRET521,
        Areva,
        Sepam,
        SepamMotor
    }
}
