/*
 * Card position codes fit in one byte and run from 0x02 to 0x0A. DockToEcard takes one of them as
 * its technology argument.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum PrinterEcardPosition : byte
    {
        EjectCard = 0x02,
        RejectCard = 0x03,
        InternalBayZero = 0x04,
        FlipperBayOne = 0x05,
        FlipperBayTwo = 0x06,
        Mifare = 0x07,
        iClass = 0x08,
        Prox = 0x09,
        Contact = 0x0A,
    }
}
