/*
 * Represents renaming a field, possibly with a change of type, and applies the rename to the card
 * record table when that table exists. Its inverse swaps the old and new name and type.
 */
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Template
{
    public class DataFieldModifiedAction : DataFieldActionBase
    {
        #region constructors/finalizers
        /// <summary>
        /// Only names and types are set. DbName stays unset and IsValidAction keeps its default of
        /// true.
        /// </summary>
        public DataFieldModifiedAction(string oldFieldName, string newFieldName, DataField.DataFieldType oldType, DataField.DataFieldType newType)
        {
            this.m_fieldName = oldFieldName;
            this.m_fieldType = oldType;
            this.m_newFieldName = newFieldName;
            this.m_newType = newType;
        }
        #endregion // constructors/finalizers

        #region methods/events
        public override void ProcessDataFieldAction(DataFieldActionHandler dataActionHandler, DataFieldManager dataFieldManager)
        {
            if (dataFieldManager.CardDatabase.CardRecordTableExits())
            {
                // Passes field names here, not DbName.
                dataFieldManager.CardDatabase.ModifyCardRecordColumn(this.FieldName, this.NewFieldName);
            }
        }

        public override IDataFieldAction CreateInverseAction()
        {
            return new DataFieldModifiedAction(this.NewFieldName, this.FieldName, this.NewType, this.FieldType);
        }
        #endregion // methods/events
    }
}
