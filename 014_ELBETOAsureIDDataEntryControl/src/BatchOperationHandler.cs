using System;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Delegate for performing a task on each selected row in a batch task
    /// </summary>
    /// <param name="selectedRowIndex">Selected row index to act upon</param>
    public delegate void BatchOperationHandler(int selectedRowIndex);
}
