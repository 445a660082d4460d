/*
 * Signal kinds for vectors; None is 0 and therefore the default.
 */
namespace QuareLia;
public enum TypeOfSignalForVector
    {
        None = 0,
        Voltage = 1,
        Current = 2,
        Power = 3,
        Impedance = 4
    }
