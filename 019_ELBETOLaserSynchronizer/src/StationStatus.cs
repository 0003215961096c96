/*
 * Station status fits in one byte and is numbered explicitly from StartingUp at 0 to Feeding at 7.
 */
namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Status enumeration
    /// </summary>
    public enum StationStatus : byte
    {
        StartingUp = 0,
        Ready = 1,
        Running = 2,
        Paused = 3,
        Error = 4,
        Canceling = 5,
        Waiting = 6,
        Feeding = 7,
    }
}
