/*
 * Two targets, with Voltage as the zero default and Current as 1.
 */
namespace QuareLia;
public enum TransducerApplyTo
    {
        Voltage = 0,
        Current = 1
    }
