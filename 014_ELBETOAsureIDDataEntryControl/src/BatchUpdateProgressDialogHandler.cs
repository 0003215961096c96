using System;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Delegate for thread-safe updates of the batch update progress dialog
    /// </summary>
    /// <param name="opNumber">Operation number to update the progress dialog to</param>
    /// <param name="totalOperations">Total number of operations</param>
    /// <param name="titleText">Title text for the progress dialog</param>
    public delegate void BatchUpdateProgressDialogHandler(double opNumber, int totalOperations, string titleText);
}
