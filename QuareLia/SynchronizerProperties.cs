/*
 * Six synchronizer quantities labelled for display; each Δ-prefixed label follows its base
 * quantity, so V, F and Phi sit at even values 0, 2 and 4.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum SynchronizerProperties
    {
        [EnumDescription("V")]
        V = 0,
        [EnumDescription("ΔV")]
        DV = 1,
        [EnumDescription("F")]
        F = 2,
        [EnumDescription("ΔF")]
        DF = 3,
        [EnumDescription("Phi")]
        Phi = 4,
        [EnumDescription("ΔPhi")]
        DPhi = 5
    }
