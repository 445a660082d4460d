/*
 * Three columns: colTapNo at 0, colValue at 1 and colObject at 2.
 */
namespace QuareLia
{
    public enum colTransTestObjectDataTable
    {
        colTapNo,
        colValue,
        colObject
    }
}
