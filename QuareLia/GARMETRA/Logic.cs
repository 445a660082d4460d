/*
 * Six logic operations, from AND at 0 to NEG at 5.
 */
namespace QuareLia.GARMETRA
{
    public enum Logic
    {
        AND,
        OR,
        NAND,
        NOR,
        XOR,
        NEG,
    }
}
