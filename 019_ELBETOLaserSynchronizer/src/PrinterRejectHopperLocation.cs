/*
 * The reject hopper to clear: Printer is 0, LaserWriter 1 and All 2.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum PrinterRejectHopperLocation : int
    {
        Printer = 0,
        LaserWriter,
        All
    }
}
