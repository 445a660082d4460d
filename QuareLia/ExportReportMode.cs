/*
 * Three states: Finished is 0 and the default, then StartExport is 1 and
 * ThisUpdateIsForExportReport is 2.
 */
namespace QuareLia
{
    public enum ExportReportMode
    {
        Finished, StartExport, ThisUpdateIsForExportReport
    }
}
