using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Interface is implemented by controls that capable of changing
    /// the NonPrintableStatus of an object property
    /// </summary>
    internal interface IChangableNonPrintableStatus
    {
        /// <summary>
        /// Notifies parents that the NonPrintableStatus has been changed
        /// </summary>
        event EventHandler<NonPrintableStatusChangedEventArgs> NonPrintableStatusChanged;
    }
}
