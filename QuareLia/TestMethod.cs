/*
 * Test methods; TwoPhase and Manuall are implicitly 2 and 3.
 */
namespace QuareLia;
public enum TestMethod
    {
        SinglePhase = 0,
        ThreePhase = 1,
        TwoPhase,
        Manuall
    }
