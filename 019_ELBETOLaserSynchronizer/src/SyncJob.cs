using System;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// One card job the synchronizer moves through the printer's stations. JobState is the state
    /// reached; DesiredState the state the monitor works towards.
    /// </summary>
    public class SyncJob : ICloneable
    {
        public int SyncJobId { get; set; }

        public string PrinterName { get; set; }

        public SyncJobType JobType { get; set; }

        public SyncJobState JobState { get; set; }

        public SyncJobState DesiredState { get; set; }

        public JobCancelledReason CancelledReason { get; set; }

        /// <summary>
        /// The job waits on a station (or the printer) while its desired state is not reached.
        /// </summary>
        public bool WaitingOnResource
        {
            get { return this.DesiredState != this.JobState; }
        }

        /// <summary>
        /// Set when the printer has an engraver fitted that a non-laser job must pass through.
        /// </summary>
        public bool LaserPassThrough { get; set; }

        public bool LaserToLaser { get; set; }

        public bool EjectLaserFlip180 { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
