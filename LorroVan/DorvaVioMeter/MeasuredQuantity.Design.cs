/*
 * Declares fourteen members, Wh_exp 0 through VAh 13. Qh_exp sits at 3, before the varh members,
 * and apart from Qh_imp and Qh_bi_d at 7 and 8.
 */
using QuareLia.ComponentModel;

namespace LorroVan.DorvaVioMeter
{
    public enum MeasuredQuantity
    {
        Wh_exp,
        Wh_imp,
        Wh_bi_d,
        Qh_exp,
        varh_exp,
        varh_imp,
        varh_bi_d,
        Qh_imp,
        Qh_bi_d,
        VAh_Q1,
        VAh_Q2,
        VAh_Q3,
        VAh_Q4,
        VAh
    }
}
