/*
 * Three barcode reader states, stepping from Idle through Docking to Docked.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum BarcodeReaderState : int
    {
        Idle = 0,
        Docking = 1,
        Docked = 2,
    }
}
