/*
 * Eleven signal type codes, from IntSP at 0 to LV at 10.
 */
namespace QuareLia.GARMETRA
{
    public enum IO_Sig_Type
    {
        IntSP,
        MV,
        OUT,
        SP,
        VI,
        DP,
        CF_D,
        MVT,
        MVMV,
        PMV,
        LV,
    }
}
