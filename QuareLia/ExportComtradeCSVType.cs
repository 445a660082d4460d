/*
 * Two choices: Comtrade is 0, which is also the default value, and CSV is 1.
 */
namespace QuareLia
{
    public enum ExportComtradeCSVType
    {
        Comtrade,
        CSV
    }
}
