/*
 * Demagnetizing phase selection: LE is the zero default and LL is 1.
 */
namespace QuareLia;
public enum TransDemagnetizePhaseSelection
    {
        LE = 0,
        LL = 1,
    }
