/*
 * Four bands at 0 to 3, with the lowest band split into LowCurrent and HighCurrent.
 */
namespace QuareLia
{
    public enum CTEXC_WiringType
    {
        Under150V_LowCurrent = 0,
        Under150V_HighCurrent = 1,
        Under300V = 2,
        More300V = 3,
    }
}
