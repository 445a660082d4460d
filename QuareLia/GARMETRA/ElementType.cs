/*
 * Element kinds Label, Button and Image, with values 0, 1 and 2.
 */
namespace QuareLia.GARMETRA
{
    public enum ElementType
    {
        Label,
        Button,
        Image
    }
}
