/*
 * Winding material choice: Copper at 0 and Aluminum at 1.
 */
namespace QuareLia
{
    public enum WindingMaterial
    {
        Copper,
        Aluminum,
    }
}
