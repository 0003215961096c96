/*
 * This is the command surface for a card printer. Each method asks for one card movement, cancel,
 * reject or laser-writer step and reports the outcome as a PrinterCommandResult. Status comes back
 * as a raw byte array and the installed options as a string. The parameterless commands that
 * return PrinterCommandResult match the PrinterCommandStandard delegate, so they can be passed
 * around as values of that type.
 */
namespace ELBETO.Laser.Synchronizer
{
    public interface IPrinterController
    {
        string PrinterName { get; }

        PrinterCommandResult MoveToProxStation();

        PrinterCommandResult MoveToiClassStation();

        PrinterCommandResult MoveToMifareStation();

        PrinterCommandResult MoveToContactStation();

        PrinterCommandResult EjectCard();

        PrinterCommandResult CancelAll();

        /// <summary>
        /// Returns the printer's SketchPort output value
        /// </summary>
        /// <returns>A one byte array containing the SketchPort status byte.</returns>
        byte[] GetSketchPortStatus();

        /// <summary>
        /// Gets the string of options.
        /// </summary>
        string GetInstalledOptions();

        PrinterCommandResult DockToLaserWriter();

        PrinterCommandResult EjectFromLaserWriter();

        PrinterCommandResult EjectFromLaserWriterAndHold();

        PrinterCommandResult MoveToBarCodeStation();

        PrinterCommandResult RejectEcard();

        PrinterCommandResult StopLaserWriterFeedRoller();

        /// <summary>
        /// The side is passed as a bool here, not as a LaserWriterSide value.
        /// </summary>
        PrinterCommandResult SetLaserWriterSideToWrite(bool BackSide);

        PrinterCommandResult RejectLaserWriter();

        PrinterCommandResult RejectOnStartupLaserWriter();

        PrinterCommandResult CancelEcardOnly();

        /// <summary>
        /// Takes a PrinterRejectHopperLocation, where All is a third choice next to Printer and
        /// LaserWriter.
        /// </summary>
        PrinterCommandResult ClearRejectHopperCount(
            PrinterRejectHopperLocation RejectHopper);

        PrinterCommandResult CancelLaserWriter();

        PrinterCommandResult DisableCancelAbility();

        PrinterCommandResult ResumeAllJobs();

        //Used only for ECC and EBC and EBCE
        PrinterCommandResult DockToEcard(
            PrinterEcardPosition Technology, 
            PrinterInputHopperLocation Hopper);

        /// <summary>
        /// Only the four ISO 7816 APDU header bytes are passed, with no data field and no
        /// expected-length byte.
        /// </summary>
        PrinterCommandResult SendAPDU(byte Cla, byte Ins, byte P1, byte P2);
    }
}
