/*
 * This delegate has the same shape as each parameterless IPrinterController command that returns
 * PrinterCommandResult.
 */
namespace ELBETO.Laser.Synchronizer
{
    public delegate PrinterCommandResult PrinterCommandStandard();
}
