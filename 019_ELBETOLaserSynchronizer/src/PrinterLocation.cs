/*
 * Card locations are numbered implicitly, from Undefined at 0 to LaserWriter at 6.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum PrinterLocation : ushort
    {
        Undefined,
        ECardModule,
        MagModule,
        Printer,
        Engraver,
        Laminator,
        LaserWriter
    }
}
