/*
 * Three phases whose display text drops the Phase prefix; for example, PhaseB shows "B".
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TransPhase
    {
        [EnumDescription("A")]
        PhaseA = 0,
        [EnumDescription("B")]
        PhaseB = 1,
        [EnumDescription("C")]
        PhaseC = 2
    }
