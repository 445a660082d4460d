/*
 * Nine states valued 0 to 8; an unset value reads None.
 */
namespace QuareLia
{
	public enum RoomReportStates
	{
		None,
		DuringUpdateReport,
		DuringExportReport,
		DuringSaveReport,
		ExportFinished,
		ExportFailed,
		Failure,
		ReportIsReady,
		ReportInitialized
	}
}
