/*
 * Reasons a job was cancelled. None is an alias for zero, so Unknown becomes 1 and User 2.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum JobCancelledReason : int
    {
        NotCancelled = 0,
        None = NotCancelled,
        Unknown,
        User,
        Printer,
        FailedLaserWriterDock,
        BarcodeFailure
    }
}
