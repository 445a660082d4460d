/*
 * Four outcomes valued 0 to 3; the first three carry message text, while UpdateReportByAutoReport
 * carries no description.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum ExportReportStatus
    {
        [EnumDescription("Export Finished")] ExportFinished,
        [EnumDescription("Report can not save")] CanNotSave,
        [EnumDescription("File did not create")] FileDidNotCreate,
        UpdateReportByAutoReport
    }
}
