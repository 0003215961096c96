/*
 * Declares an action on data fields that a DataFieldActionHandler updates and processes against a
 * DataFieldManager, and that can build its own inverse action.
 */
using System;

namespace ELBETO.AsureID.Template
{
    public interface IDataFieldAction
    {       
        UInt32 ActionID { get; set; }

        bool IsValidAction { get; }
       
        void UpdateAction(DataFieldActionHandler dataActionHandler);

        void ProcessDataFieldAction(DataFieldActionHandler dataActionHandler, DataFieldManager dataFieldManager);

        IDataFieldAction CreateInverseAction();        
    }
}
