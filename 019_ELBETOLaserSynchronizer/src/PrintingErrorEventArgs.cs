/*
 * Carries a numeric error code and the printer location it came from to error handlers.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class PrintingErrorEventArgs : EventArgs
    {
        public ushort ErrorCode;
        public PrinterLocation ErrorLocation;
        public PrintingErrorEventArgs(ushort Error, PrinterLocation Location)
        {
            ErrorCode = Error;
            ErrorLocation = Location;
        }
    }
}
