// Stand-in for the card printer's driver utility channel (the printer-side commands the
// synchronizer sends through the print driver). No card printer is attached here: every command
// answers DeviceNotReady and the status/option queries fail with "no printer attached", which the
// callers report as a printer communication failure.
using System;
using System.Collections.Generic;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Sends utility commands to one card printer.
    /// </summary>
    public class PrinterController : IPrinterController
    {
        /// <summary>
        /// Shared by every caller in the process and guarded by locking the dictionary itself. Keys
        /// use the default string comparer, so printer names are case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, PrinterController> _controllers = new Dictionary<string, PrinterController>();

        private readonly string _printerName;

        /// <summary>
        /// The constructor is public, so a controller made with it is not kept in _controllers.
        /// GetPrinterController never returns such an instance.
        /// </summary>
        public PrinterController(string PrinterName)
        {
            _printerName = PrinterName;
        }

        /// <summary>
        /// Gets the one controller kept for a printer.
        /// </summary>
        public static PrinterController GetPrinterController(string PrinterName)
        {
            lock (_controllers)
            {
                PrinterController controller;
                if (!_controllers.TryGetValue(PrinterName, out controller))
                {
                    controller = new PrinterController(PrinterName);
                    _controllers.Add(PrinterName, controller);
                }
                return controller;
            }
        }

        public string PrinterName
        {
            get { return _printerName; }
        }

        /// <summary>
        /// Builds the exception without throwing it, so each query can throw it itself. The message
        /// carries the printer name for the caller's error report.
        /// </summary>
        private Exception NoPrinter()
        {
            return new InvalidOperationException(string.Format("No card printer attached: {0}", _printerName));
        }

        /// <summary>
        /// Both queries always throw InvalidOperationException instead of returning an empty status
        /// or option list.
        /// </summary>
        public byte[] GetSketchPortStatus() { throw NoPrinter(); }
        public string GetInstalledOptions() { throw NoPrinter(); }

        /// <summary>
        /// Every command from here down returns DeviceNotReady at once and ignores its arguments.
        /// Nothing is sent and no state changes, so repeating a command always gives the same
        /// answer.
        /// </summary>
        public PrinterCommandResult MoveToProxStation() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult MoveToiClassStation() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult MoveToMifareStation() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult MoveToContactStation() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult EjectCard() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult CancelAll() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult DockToLaserWriter() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult EjectFromLaserWriter() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult EjectFromLaserWriterAndHold() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult MoveToBarCodeStation() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult RejectEcard() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult StopLaserWriterFeedRoller() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult SetLaserWriterSideToWrite(bool BackSide) { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult RejectLaserWriter() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult RejectOnStartupLaserWriter() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult CancelEcardOnly() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult ClearRejectHopperCount(PrinterRejectHopperLocation RejectHopper) { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult CancelLaserWriter() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult DisableCancelAbility() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult ResumeAllJobs() { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult DockToEcard(PrinterEcardPosition Technology, PrinterInputHopperLocation Hopper) { return PrinterCommandResult.DeviceNotReady; }
        public PrinterCommandResult SendAPDU(byte Cla, byte Ins, byte P1, byte P2) { return PrinterCommandResult.DeviceNotReady; }
    }
}
