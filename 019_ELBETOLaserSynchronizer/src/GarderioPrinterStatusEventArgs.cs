/*
 * Pairs a printer's name with its latest status snapshot for status event handlers.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class GarderioPrinterStatusEventArgs : EventArgs
    {
        public string PrinterName;
        public GarderioPrinterStatus PrinterStatus;
        public GarderioPrinterStatusEventArgs(string Name, GarderioPrinterStatus Status) { PrinterStatus = Status; PrinterName = Name; }
    }
}
