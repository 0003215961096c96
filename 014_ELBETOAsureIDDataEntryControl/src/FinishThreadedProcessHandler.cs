using System;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Delegate for finishing a threaded process
    /// </summary>
    public delegate void FinishThreadedProcessHandler(bool encodeSucceeded, string errorMessage, bool refreshDatabaseOnSuccess);
}
