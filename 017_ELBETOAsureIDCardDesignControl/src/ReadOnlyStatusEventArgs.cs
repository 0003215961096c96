/*
 * Event data carrying one public flag, the read-only state given to the constructor.
 */
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class ReadOnlyStatusEventArgs : EventArgs
    {
		public bool ReadOnlyField;
		public ReadOnlyStatusEventArgs(bool readOnlyField)
        {
            ReadOnlyField = readOnlyField;
        }
    }
}
