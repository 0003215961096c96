/*
 * Exception that records the printer name and operation mode of a failed printer communication and
 * wraps the cause.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class SynchronizerPrinterCommunicationException : System.Exception
    {
        public string PrinterName;
        public OperationMode ModeOfOperation;
        
        /// <summary>
        /// Leaves PrinterName null and ModeOfOperation at its default value.
        /// </summary>
        public SynchronizerPrinterCommunicationException()
        {
        }

        public SynchronizerPrinterCommunicationException(string Printer, OperationMode Mode, Exception InnerException) :
            base(String.Format("Error Communicating with Printer {0} via communication mode {1}", Printer, Mode.ToString()), InnerException)
        {
            PrinterName = Printer;
            ModeOfOperation = Mode;
        }
    }
}
