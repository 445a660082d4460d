/*
 * Active test phase choices; IsThreePhase is 0 and shows as a single space, while L1 to L3 are 1
 * to 3.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TestPhaseActives
    {
        [EnumDescription(" ")]
        IsThreePhase = 0,
        [EnumDescription("L1")]
        L1 = 1,
        [EnumDescription("L2")]
        L2 = 2,
        [EnumDescription("L3")]
        L3 = 3
    }
