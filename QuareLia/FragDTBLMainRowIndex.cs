namespace QuareLia
{
    /// <summary>
    /// Rows of a fragment's main table under the names the value update uses. The rows are laid
    /// out in PowerTypes order, so each name takes the value of its PowerTypes row; the five power
    /// rows follow the out parameters of F_Direct_To_Powers (Sa, Sc, PFv, PFa, PFc).
    /// </summary>
    public enum FragDTBLMainRowIndex
    {
        V_E = (int)PowerTypes.VE,
        I_E = (int)PowerTypes.IE,
        I_E_B = (int)PowerTypes.IE_B,
        VLL_A = (int)PowerTypes.VL1L2,
        VLL_B = (int)PowerTypes.VL2L3,
        VLL_C = (int)PowerTypes.VL3L1,
        S_Tot = (int)PowerTypes.Sa,
        S_Tot_A = (int)PowerTypes.Sc,
        S_Tot_B = (int)PowerTypes.PFv,
        S_Tot_C = (int)PowerTypes.PFa,
        S_Tot_Vec = (int)PowerTypes.PFc,
        Z_TEST = (int)PowerTypes.ZFault
    }
}
