/*
 * Three signal kinds; Analog is 0, so it is also the default value.
 */
namespace QuareLia.DataManager
{
    public enum SignalType
    {
        Analog,
        Digital,
        Operation
    }
}
