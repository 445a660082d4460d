/*
 * Three output formats: PDF is 0, HTML 1 and DOC 2.
 */
namespace QuareLia
{
    public enum ExportReportType
    {
        PDF,
        HTML,
        DOC
    }
}
