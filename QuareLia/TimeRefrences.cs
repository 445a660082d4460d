/*
 * Time references; Contact follows implicitly with value 2.
 */
namespace QuareLia;
public enum TimeRefrences
    {
        FaultInception = 0,
        Starting = 1,
        Contact
    }
