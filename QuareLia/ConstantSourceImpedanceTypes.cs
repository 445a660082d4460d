/*
 * Six member names, numbered 0 to 5 in declaration order, with no descriptions.
 */
namespace QuareLia
{
    public enum ConstantSourceImpedanceTypes
    {
        ZsKs,
        Zs1Zs0,
        RsXsRsersXsexs,
        SirKs,
        SscXr,
        IscXr
    }
}
