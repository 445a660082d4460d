/*
 * Names four setting groups, A to D, with implicit values 0 to 3.
 */
namespace QuareLia.GARMETRA
{
    public enum Active_SetGrp
    {
        SettGrpA_Sub,
        SettGrpB_Sub,
        SettGrpC_Sub,
        SettGrpD_Sub,
    }
}
