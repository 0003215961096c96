/*
 * Implemented by controls that raise an event when their read-only status changes.
 */
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    internal interface IChangableReadOnlyStatus
    {
        event EventHandler<ReadOnlyStatusEventArgs> ReadOnlyStatusChanged;
    }
}
