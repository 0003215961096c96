using System;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// A synchronizer request or report to the host application for one job.
    /// </summary>
    public class SyncCommunicationEventArgs : EventArgs
    {
        public SyncJob Job;
        public SyncToApplicationCommand Command;
        public SyncCommunicationEventArgs(SyncJob Job, SyncToApplicationCommand Command) { this.Job = Job; this.Command = Command; }
        public int JobId { get { return Job.SyncJobId; } }
    }

    /// <summary>
    /// A copy of a job whose state changed.
    /// </summary>
    public class SyncJobChangeEventArgs : EventArgs
    {
        public SyncJob Job;
        public SyncJobChangeEventArgs(SyncJob Job) { this.Job = Job; }
    }

    /// <summary>
    /// A printer error or cancel, with the job it hit where one matches.
    /// </summary>
    public class PrinterEventArgs : EventArgs
    {
        public string PrinterName;
        public int ErrorCode;
        public PrinterLocation Location;
        public SyncJob MatchingJob;
    }

    /// <summary>
    /// A printer's cover opened or closed.
    /// </summary>
    public class PrinterCoverStatusChangedEventArgs : EventArgs
    {
        public string PrinterName;
        public CoverPosition CoverStatus;
        public PrinterCoverStatusChangedEventArgs(string PrinterName, CoverPosition CoverStatus) { this.PrinterName = PrinterName; this.CoverStatus = CoverStatus; }
    }
}
