/*
 * Three phase selections A, B and C, valued 0, 1 and 2.
 */
namespace QuareLia;
public enum TransMBSelectionPhase
    {
        A = 0,
        B = 1,
        C = 2
    }
