/*
 * Commands StartTest, StopTest and GenerateReport, numbered 0, 1 and 2.
 */
namespace QuareLia;
public enum VCCOrderTypes
    {
        StartTest = 0,
        StopTest = 1,
        GenerateReport = 2
    }
