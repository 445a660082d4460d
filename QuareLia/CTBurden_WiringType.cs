/*
 * Four voltage bands at 0 to 3; Under48V is the default value.
 */
namespace QuareLia
{
    public enum CTBurden_WiringType
    {
        Under48V = 0,
        Under150V = 1,
        Under300V = 2,
        More300V = 3,
    }
}
