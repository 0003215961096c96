using System;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Required members of an Undo/Redo action
    /// </summary>
    internal interface IUndoRedoAction : IDisposable
    {
        /// <summary>
        /// Perform an undo operation
        /// </summary>
        /// <param name="dataFieldActionHandler">Performs data field-related work</param>
        void Undo(DataFieldActionHandler dataFieldActionHandler);
        /// <summary>
        /// Perform a redo operation
        /// </summary>
        /// <param name="dataFieldActionHandler">Performs data field-related work</param>
        void Redo(DataFieldActionHandler dataFieldActionHandler);
    }
}
