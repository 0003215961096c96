/*
 * Represents adding a field to a template, and processing it adds a matching column to the card
 * record table. Before it runs, it scans the actions still queued behind it and absorbs renames of
 * its field, so the column is created once under the final name.
 */
using System.Collections.Generic;

namespace ELBETO.AsureID.Template
{
    public class DataFieldAddedAction : DataFieldActionBase
    {
        #region constructors/finalizers
        public DataFieldAddedAction(DataField.ITemplateField dataField)
            : base (dataField)
        {
        }

        public DataFieldAddedAction(string fieldName, string dbName, DataField.DataFieldType fieldType)
            : base (fieldName, dbName, fieldType)
        {
        }

        internal DataFieldAddedAction(string fieldName, string dbName, DataField.DataFieldType fieldType, bool isValidAction)
            : base (fieldName, dbName, fieldType, isValidAction)
        {
        }
        #endregion // constructors/finalizers

        #region methods/events
        public override void UpdateAction(DataFieldActionHandler dataActionHandler)
        {
            // Iterates over a copy because RemoveAction rebuilds the handler's queue during the
            // loop.
            List<IDataFieldAction> actionList = new List<IDataFieldAction>(dataActionHandler.DataFieldQueue);
            foreach (IDataFieldAction action in actionList)
            {
                if(action is DataFieldActionBase)
                    if (!string.IsNullOrEmpty((action as DataFieldActionBase).FieldName))
                        if ((action as DataFieldActionBase).FieldName.Equals(this.FieldName))
                        {
                            if (action is DataFieldModifiedAction)
                            {
                                DataFieldModifiedAction modifiedAction = action as DataFieldModifiedAction;
                                // Later matches use the new name, so a chain of renames is
                                // followed. Adding A with renames A to B and B to C queued ends
                                // with FieldName C, and both renames are removed. DbName is not
                                // changed.
                                this.FieldName = modifiedAction.NewFieldName;
                                this.FieldType = modifiedAction.NewType;
                                dataActionHandler.RemoveAction(action.ActionID);
                            }
                            else if (action is DataFieldRemovedAction)
                            {
                                // Renames queued after the removal are not absorbed, and the
                                // removal itself stays queued and runs later.
                                return; // Remove Action Overrides Add Action ... Just Return
                            }
                        }
            }
        }

        public override void ProcessDataFieldAction(DataFieldActionHandler dataActionHandler, DataFieldManager dataFieldManager)
        {
            if (dataFieldManager.CardDatabase.CardRecordTableExits())
            {
                // The column is keyed by DbName, while the field definition used to build it is
                // looked up by FieldName. If either check fails, nothing is added.
                if ((!dataFieldManager.CardDatabase.CardRecordColumnExists(this.DbName)) &&
                     (dataFieldManager.FieldExists(this.FieldName)))
                {
                    dataFieldManager.CardDatabase.AddCardRecordColumn(dataFieldManager[this.FieldName]);
                }
            }
        }

        public override IDataFieldAction CreateInverseAction()
        {
            return new DataFieldRemovedAction(this.FieldName, this.DbName, this.FieldType, this.IsValidAction);
        }
        #endregion // methods/events
    }
}
