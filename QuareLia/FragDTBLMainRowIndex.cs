namespace QuareLia
{
    /// <summary>
    /// Rows of a fragment's main table under the names the value update uses. The rows are laid
    /// out in PowerTypes order, so each name takes the value of its PowerTypes row; the five power
    /// rows follow the out parameters of F_Direct_To_Powers (Sa, Sc, PFv, PFa, PFc).
    /// </summary>
    public enum FragDTBLMainRowIndex
    {
        V_E = PowerTypes.VE,
        I_E = PowerTypes.IE,
        I_E_B = PowerTypes.IE_B,
        VLL_A = PowerTypes.VL1L2,
        VLL_B = PowerTypes.VL2L3,
        VLL_C = PowerTypes.VL3L1,
        S_Tot = PowerTypes.Sa,
        S_Tot_A = PowerTypes.Sc,
        S_Tot_B = PowerTypes.PFv,
        S_Tot_C = PowerTypes.PFa,
        S_Tot_Vec = PowerTypes.PFc,
        Z_TEST = PowerTypes.ZFault
    }
}
