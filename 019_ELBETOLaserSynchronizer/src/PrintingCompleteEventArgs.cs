/*
 * Carries the reason printing finished to handlers of the completion event.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    public class PrintingCompleteEventArgs : EventArgs
    {
        public PrintingCompleteReason PrintCompleteReason;
        public PrintingCompleteEventArgs(PrintingCompleteReason Reason)
        {
            PrintCompleteReason = Reason;
        }
    }
}
