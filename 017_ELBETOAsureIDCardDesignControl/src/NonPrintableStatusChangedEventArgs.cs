/*
 * Event data carrying one public flag, the non-printable state given to the constructor.
 */
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class NonPrintableStatusChangedEventArgs : EventArgs
    {
        public bool NonPrintable;
		public NonPrintableStatusChangedEventArgs(bool nonPrintable)
        {
            NonPrintable = nonPrintable;
        }
    }
}
