/*
 * Report states, each with a description string, running from Initialized at 0 to Failure at 6.
 * Inserting a member shifts the value of every later one.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum VccNodeReportStates
    {
        [EnumDescription("Initialized")]
        Initialized,
        [EnumDescription("Up to date")]
        UpToDate,
        [EnumDescription("Open")]
        Open,
        [EnumDescription("Request Sent")]
        RequestSent,
        [EnumDescription("Waiting for Update Files")]
        WaitingForUpdateFiles,
        [EnumDescription("Files are ready")]
        ReportFilesAreReady,
        [EnumDescription("Failure")]
        Failure,
    }
}
