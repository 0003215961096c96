/*
 * Represents removing a field from a template. Processing drops the field's card record column,
 * found by DbName, when both the table and the column exist. Its inverse adds the field back with
 * the same stored values and validity.
 */
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Template
{
    public class DataFieldRemovedAction : DataFieldActionBase
    {
        #region constructors/finalizers
        public DataFieldRemovedAction(DataField.ITemplateField dataField)
            : base (dataField)
        {
        }

        public DataFieldRemovedAction(DataFieldManager dataFieldManager, string fieldName, string dbName, DataField.DataFieldType fieldType)
            : base (fieldName, dbName, fieldType)
        {
            // The checks run in order, so the field is indexed only after FieldExists confirms it.
            // A missing manager, an unknown field or a field not fed by a data-entry source makes
            // the action invalid, and the handler then skips it.
            if ((dataFieldManager == null) || (!dataFieldManager.FieldExists(fieldName)) ||
                (!dataFieldManager[fieldName].DataSource.IsDataEntryDataSource))
            {
                IsValidAction = false;
            }
        }

        internal DataFieldRemovedAction(string fieldName, string dbName, DataField.DataFieldType fieldType, bool isValidAction)
            : base (fieldName, dbName, fieldType, isValidAction)
        {
        }
        #endregion // constructors/finalizers

        #region methods/events
        public override void ProcessDataFieldAction(DataFieldActionHandler dataActionHandler, DataFieldManager dataFieldManager)
        {
            if (dataFieldManager.CardDatabase.CardRecordTableExits())
            {
                if (dataFieldManager.CardDatabase.CardRecordColumnExists(this.DbName))
                {
                    dataFieldManager.CardDatabase.RemoveCardRecordColumn(this.DbName);
                }
            }
        }

        public override IDataFieldAction CreateInverseAction()
        {
            return new DataFieldAddedAction(this.FieldName, this.DbName, this.FieldType, this.IsValidAction);
        }
        #endregion // methods/events
    }
}
