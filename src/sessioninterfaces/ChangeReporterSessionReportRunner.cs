/*
 * Contracts for a report job over two sessions and a time interval. The runner takes both
 * sessions, an output file path and provider data, can be run or stopped, and exposes its status
 * and error text. A second interface adds percent-complete progress.
 */
using System;


namespace sessioninterfaces
{
    public interface IChangeReporterSessionReportRunner
    {
        void Initialize(IChangeReporterSession firstSession, IChangeReporterSession secondSession, string strReportFilePath, DateTime fromInterval, DateTime toInterval, object providerInnerData);
        void Run();
        string errorText { get; }
        void Stop();
        SessionReportRunnerStatus Status { get; }
    }

    public interface  IChangeReporterSessionReportRunnerProgressStatus
    {
        SessionReportRunnerStatus RunningReportStatus { get;}

        int RunningReportPercentStatus { get;}
    }
}
