/*
 * Defines the contract for queued template field changes and a base class that holds the field
 * they act on. A handler assigns ActionID, calls UpdateAction so an action can fold in actions
 * queued behind it, and then calls ProcessDataFieldAction to apply it to the card database.
 * IsValidAction is the gate, and the handler skips any action where it is false.
 * CreateInverseAction builds the opposite change from the stored name, database name and type.
 */
namespace ELBETO.AsureID.Template
{
    public interface IDataFieldAction
    {
        #region Methods
        void ProcessDataFieldAction(DataFieldActionHandler dataActionHandler, DataFieldManager dataFieldManager);
        void UpdateAction(DataFieldActionHandler dataActionHandler);
        IDataFieldAction CreateInverseAction();
        #endregion

        #region Properties
        uint ActionID { get; set; }
        bool IsValidAction { get; set; }
        #endregion
    }

    public abstract class DataFieldActionBase : IDataFieldAction
    {
        #region Member Variables
        protected string m_fieldName;
        protected string m_dbName;
        protected DataField.DataFieldType m_fieldType;
        /// <summary>
        /// Stays 0 until DataFieldActionHandler.EnqueueAction assigns an ID, and that handler's IDs
        /// start at 1.
        /// </summary>
        protected uint m_actionID = 0;
        protected string m_newFieldName;
        protected DataField.DataFieldType m_newType;
        /// <summary>
        /// Defaults to true, so an action built from strings alone is valid unless a constructor
        /// clears it.
        /// </summary>
        protected bool _isValidAction = true;
        #endregion // Member Variables

        #region Constructors/Finalizers
        protected DataFieldActionBase()
        {
        }

        protected DataFieldActionBase(DataField.ITemplateField dataField)
        {
            if (dataField != null)
            {
                this.FieldName = dataField.Name;
                this.DbName = dataField.DBName;
                this.FieldType = dataField.FieldType;
            }

            // The null check comes first, so a null field is marked invalid without reading
            // DataSource. A field whose data source is not a data-entry source also gives an
            // invalid action.
            if ((dataField == null) || (!dataField.DataSource.IsDataEntryDataSource))
            {
                IsValidAction = false;
            }
        }

        protected DataFieldActionBase(string fieldName, string dbName, DataField.DataFieldType fieldType)
        {
            m_fieldName = fieldName;
            m_dbName = dbName;
            m_fieldType = fieldType;
        }

        /// <summary>
        /// Used when validity is already known, for example when an inverse action copies it from
        /// the action it reverses.
        /// </summary>
        protected DataFieldActionBase(string fieldName, string dbName, DataField.DataFieldType fieldType, bool isValidAction)
        {
            m_fieldName = fieldName;
            m_dbName = dbName;
            m_fieldType = fieldType;
            this.IsValidAction = isValidAction;
        }
        #endregion // Constructors/Finalizers

        #region Properties
        public uint ActionID
        {
            get { return m_actionID; }
            set { m_actionID = value; }
        }

        public bool IsValidAction
        {
            get { return _isValidAction; }
            set { _isValidAction = value; }
        }

        public string FieldName
		{
			get { return m_fieldName; }
			set { m_fieldName = value; }
        }

        public string DbName
        {
            get { return m_dbName; }
            set { m_dbName = value; }
        }

        public DataField.DataFieldType FieldType
        {
            get { return m_fieldType; }
            set { m_fieldType = value; }
        }

		/// <summary>
		/// DataFieldModifiedAction fills in NewFieldName and NewType, and DataFieldAddedAction
		/// reads them when it absorbs a rename.
		/// </summary>
		public string NewFieldName
		{
			get { return m_newFieldName; }
			set { m_newFieldName = value; }
        }

        public DataField.DataFieldType NewType
        {
            get { return m_newType; }
            set { m_newType = value; }
        }

        #endregion // Properties

        #region Methods/Events
        public abstract void ProcessDataFieldAction(DataFieldActionHandler dataActionHandler, DataFieldManager dataFieldManager);

        public abstract IDataFieldAction CreateInverseAction();

        /// <summary>
        /// Does nothing by default. DataFieldAddedAction overrides it to merge with actions still
        /// waiting in the queue.
        /// </summary>
        public virtual void UpdateAction(DataFieldActionHandler dataActionHandler)
        {

        }
        #endregion // Methods/Events
    }
}
