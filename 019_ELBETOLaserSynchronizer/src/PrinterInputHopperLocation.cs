/*
 * The hopper codes sit in the high nibble, and zero means FirstAvailable.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum PrinterInputHopperLocation : byte
    {
        FirstAvailable = 0x00,
        HopperOne = 0x10,
        HopperTwo = 0x20,
    }
}
