/*
 * Reports to handlers the printer location where printing was cancelled.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class PrintingCancelEventArgs : EventArgs
    {
        public PrinterLocation CancelLocation;
        public PrintingCancelEventArgs(PrinterLocation Location)
        {
            CancelLocation = Location;
        }
    }
}
