/*
 * Three target kinds; OFF is 2, and the default 0 is Current.
 */
namespace QuareLia
{
    public enum PDTargetTypes
    {
        Current,
        Angle,
        OFF
    }
}
