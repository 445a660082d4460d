/*
 * Three members, L1, L2 and L3, with integer values 0, 1 and 2.
 */
namespace QuareLia
{
    public enum ContactResistancePols
    {
        L1,
        L2,
        L3
    }
}
