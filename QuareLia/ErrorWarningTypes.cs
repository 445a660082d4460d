/*
 * Three levels in declaration order: Error is 0, ImportantWarning 1 and Warning 2.
 */
namespace QuareLia
{
    public enum ErrorWarningTypes
    {
        Error, ImportantWarning, Warning
    }
}
