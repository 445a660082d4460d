/*
 * Three phase choices A, B and C, numbered 0 through 2.
 */
namespace QuareLia;
public enum TransSelectionPhases
    {
        A = 0,
        B = 1,
        C = 2
    }
