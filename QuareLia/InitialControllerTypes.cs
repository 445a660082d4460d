/*
 * Nine modes, Normal at 0 through GuidedTestSet at 8; the semicolon after the closing brace is
 * legal.
 */
namespace QuareLia
{
    public enum InitialControllerTypes { Normal, ForReport, ForReportCurrentState, ForReportCalculatedAndLissajousSignals, ForExportComtrade, WhitoutTimerAndSyncThread,
 DistanceRelayTestSet,
 FileOperation,
 GuidedTestSet
};
}
