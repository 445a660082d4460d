/*
 * Card type identifiers with explicit values, so reordering the members does not change any of
 * them.
 */
namespace QuareLia.GARMETRA
{
    public enum Card_Type_ID
    {
        CARD_TYPE____PS = 57251,
        CARD_TYPE____CPU = 57249,
        CARD_TYPE____4_CT__6_BI = 57265,
        CARD_TYPE____4_PT__6_BO = 57282,
    }
}
