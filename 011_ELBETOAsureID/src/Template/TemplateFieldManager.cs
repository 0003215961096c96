using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Ordered list of template fields that also acts as the card record manager for each field it
	/// adds. The record and record definition are not serialized and must be rebound after loading.
	/// </summary>
	[Serializable]
    public class DataFieldManager : List<ITemplateField>, ICardRecordManager
    {
        #region Data Members
        // The card record this field list is bound to.
        [NonSerialized]
        private ICardRecord m_cardRecord;
        // The card record definition this field list is bound to.
        [NonSerialized]
        private ICardRecordDefinition m_cardRecordDefinition;
        // A flag indicating whether this field list should keep the bound card record
        // definition in sync with any additions or removals of template fields
        private bool m_autoSyncCRDef;

        #endregion

        #region Constructor(s)
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="keepInSync">A flag indicating whether this field list should keep the bound card record definition in sync with any additions or removals of template fields.</param>
        public DataFieldManager(bool keepInSync)
            : this(keepInSync, true)
        {

        }

        private Dictionary<string, DataSource> _dataSourceList = new Dictionary<string, DataSource>();
        
        /// <summary>
        /// Main Constructor
        /// </summary>
        /// <param name="keepInSync">A flag indicating whether this field list should keep the bound card record definition in sync with any additions or removals of template fields.</param>
        /// <param name="initialize">Useful when you need to add the fields in a specfic order.  Initialize should be passed false,"initialize()" should be called after adding fields"</param>
        public DataFieldManager(bool keepInSync, bool initialize)
        {
            // Set before UseCardRecordDefinition, which overwrites it with true in this
            // constructor, so a false keepInSync passed here does not survive construction.
            this.m_autoSyncCRDef = keepInSync;

            // Every new list starts bound to a fresh placeholder definition. CreateAndAddDataField
            // compares against this same name to decide whether DBName is regenerated from the
            // display name.
            CardRecordDefinition = new CardRecordDefinition("#NEW#TEMPLATE#", Guid.NewGuid());

            // bind this field list to it's new card record definition.
            UseCardRecordDefinition(CardRecordDefinition, true, true);

            // Passing false defers creating the binding data source, so callers can add fields in
            // a set order first and call Initialize afterwards.
            if (initialize)
            {
                Initialize();
            }
        }

        #endregion

        #region Properties
        [XmlIgnore]
        public ITemplateField this[string name]
        {
            get
            {
                // Returns the first field with an exactly matching, case-sensitive name, or null.
                // Duplicate names can only be reached by position.
                return this.Find((ITemplateField field) =>
                {
                    return field.Name == name;
                });
            }
        }

        public Dictionary<string, DataSource> DataSourceList
        {
            get
            {
                return _dataSourceList;
            }
            set
            {
                _dataSourceList = value;
            }
        }

        public DataSource DataEntryDataSource
        {
            get
            {
                // Created lazily on first read and then reused. Fields compare against this one
                // instance with Equals, so replacing it would stop existing fields from counting
                // as data-entry fields.
                if (_dataEntryDataSource == null)
                {
                    _dataEntryDataSource = new DataSource();
                    _dataEntryDataSource.DatabaseName = "DataEntry";
                }

                return _dataEntryDataSource;
            }
        }

        public DataSource TemplateBindDataSource
        {
            get
            {
                // Reading this property can create, initialize and register the binding source in
                // DataSourceList as a side effect.
                CreateBindingDataSource();
                return _bindingDataSource;
            }
        }

        public int NumLiveLinkDataSources
        {
            get
            {
                int numberOfDatabaseFields = 0;
                foreach (DataSource ds in DataSourceList.Values)
                {
                    // Counts only sources that are neither template-bound nor folder-based,
                    // meaning the ones backed by a live external database.
                    if (!ds.TemplateBind && ds.ProviderType != DataSource.ProviderTypeEnum.Folder)
                    {
                        numberOfDatabaseFields++;
                    }
                }

                return numberOfDatabaseFields;
            }
        }

        private DataSource _dataEntryDataSource;
        private DataSource _bindingDataSource;
        private CardDatabase _cardDatabase;

        [XmlIgnore]
        public CardDatabase CardDatabase
        {
            get
            {
                return _cardDatabase;
            }
            set
            {
                _cardDatabase = value;
            }
        }

        public DataSource DefaultDataSource
        {
            get
            {
                // Returns the first source, in dictionary enumeration order, that has a default
                // table name. Which source wins is therefore not defined when several have one.
                foreach (DataSource ds in DataSourceList.Values)
                {
                    if (!string.IsNullOrEmpty(ds.DefaultTableName))
                    {
                        return ds;
                    }
                }

                return null;
            }
        }

        [XmlIgnore]
        public ITemplateField KeyField
        {
            get
            {
                foreach (ITemplateField @field in this)
                    if (@field.IsKeyField)
                        return @field;
                return null;
            }
            set
            {
                // The new key must be null or already in the list. Setting null clears IsKeyField
                // on every field. Unlike SetKeyField, this setter leaves
                // CardRecordDefinition.KeyField unchanged.
                Debug.Assert(
                    value == null || this.Find((
                    ITemplateField @field) =>
                    {
                        return @field == value;
                    }) != null);

                foreach (ITemplateField @field in this)
                    if (@field.Equals(value))
                        @field.IsKeyField = true;
                    else
                        @field.IsKeyField = false; // there can be only one!
            }
        }

        [XmlIgnore]
        public ICardRecordDefinition CardRecordDefinition
        {
            get { return m_cardRecordDefinition; }
            set { m_cardRecordDefinition = value; }
        }

        [XmlIgnore]
        public ICardRecord CardRecord
        {
            get { return m_cardRecord; }
            set
            {
                // A record is only accepted when it was built from the same definition instance,
                // compared by reference, that this list is bound to. Null unbinds the list.
                if (value != null && value.CardRecordDefinition != m_cardRecordDefinition)
                    throw new ArgumentException("This record is not a valid record for this template", "BoundTo");

                m_cardRecord = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Throws NullReferenceException when there is no key field, because the master table entry
        /// is built from KeyField first.
        /// </summary>
        public Dictionary<CardDatabase.DataSourceInfo, DataSource> GetAllReferencedDataSourceInfos()
        {
            Dictionary<CardDatabase.DataSourceInfo, DataSource> dataSourceDict = new Dictionary<CardDatabase.DataSourceInfo, DataSource>();

            // make sure that the Master table is properly initialized

            CardDatabase.DataSourceInfo masterTableInfo = new CardDatabase.DataSourceInfo(KeyField.DataSource.DataSourceName, KeyField.TableName, KeyField.DataSource.Schema);

            // Added first so that the key field's source wins if a later field resolves to the
            // same source, table and schema.
            dataSourceDict.Add(masterTableInfo, KeyField.DataSource);

            // Make sure that all of the ancilary data tables are properly initialized
            foreach (ITemplateField f in this)
            {
                // This is to reset any old bindings
                if (f.DataSource.TemplateBind)
                {
                    // Template-bound fields are repointed at the current binding source. Any field
                    // whose table is unknown to that source falls back to the key field's table.
                    f.DataSource = TemplateBindDataSource;
                    
                    if (!f.DataSource.Tables.ContainsKey(f.TableName))
                    {
                        f.TableName = KeyField.TableName;
                    }
                }

                CardDatabase.DataSourceInfo dataSourceInfo = new CardDatabase.DataSourceInfo(f.DataSource.DataSourceName, f.TableName, f.DataSource.Schema);
                
                // Fields cloned from the key table are skipped, as are duplicate source, table and
                // schema combinations, so each table appears only once.
                if (!f.IsClonedField(KeyField.TableName) && !dataSourceDict.ContainsKey(dataSourceInfo))
                {
                    dataSourceDict.Add(dataSourceInfo, f.DataSource);
                }
            }
            return dataSourceDict;
        }

        public void InitializeAllReferencedDataTables(Dictionary<CardDatabase.DataSourceInfo, DataSource> dataSourceDict)
        {
            foreach (var dataSourceInfo in dataSourceDict)
            {
                // Data-entry sources are initialized as a whole, and the status message is
                // discarded. Every other source initializes only the table named in its key.
                if (dataSourceInfo.Value.IsDataEntryDataSource)
                {
                    string statusMessage = string.Empty;

                    dataSourceInfo.Value.Initialize(true, out statusMessage);
                }
                else
                {
                    dataSourceInfo.Value.InitializeTable(dataSourceInfo.Key.TableName);
                }
            }
        }

        public ITemplateField GetDataFieldByDBName(string tableName, string dbName)
        {
            foreach (var field in this)
            {
                if (field.TableName == tableName && field.DBName == dbName)
                {
                    return field;
                }

                // Folder-based sources match on the table name alone and ignore dbName. The first
                // field in list order that matches either rule is returned.
                if (field.DataSource.ProviderType == DataSource.ProviderTypeEnum.Folder && field.TableName == tableName)
                    return field;
            }

            return null;
        }

        // get the dataField object by file table name, db name and fied name
        public ITemplateField GetDataFieldByDBName(string tableName, string dbName, string fieldName)
        {
            foreach (var field in this)
            {
                if (field.TableName == tableName && field.DBName == dbName)
                {
                    return field;
                }

                // Folder-based sources match on the table name plus the normalized display name,
                // not on DBName.
                if (field.DataSource.ProviderType == DataSource.ProviderTypeEnum.Folder && field.TableName == tableName && Global.CreateValidDBName(field.Name) == fieldName)
                    return field;
            }

            return null;
        }

        /// <summary>
        /// Indicates whether a TemplateField with the specified Name exists in this list.
        /// </summary>
        /// <param name="fieldName">the field name to look for</param>
        public bool ContainsFieldWithName(string fieldName)
        {
            // Looks at display names and at the normalized DB names of data-entry fields, so a
            // name can clash with either one.
            if (FieldExists(fieldName) || DataEntryFieldWithDbNameExists(fieldName))
            {
                return true;
            }

            return false;
        }

        public bool ContainsFieldWithDBName(string dbName)
        {
            string validdbName = Global.CreateValidDBName(dbName);
            foreach (ITemplateField field in this)
            {
                // The candidate is normalized, but the stored DBName is compared as is with a
                // case-sensitive Equals.
                if (field.DBName.Equals(validdbName))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ContainsLiveLinkDataField()
        {
            foreach (var field in this)
            {
                if (!field.DataSource.IsDataEntryDataSource && !field.DataSource.TemplateBind)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Creates a new TemplateField name based on the specified prefix and an unique number suffix.
        /// </summary>
        /// <param name="prefix">The desired field name prefix.</param>
        /// <param name="suffixNum">A starting number for the unique number suffix.</param>
        /// <returns>A new field name. This name will be unique among the list of existing TemplateFields.</returns>
        public string CreateUniqueFieldName(string prefix, uint suffixNum)
        {
            // The first candidate and the first retry both use suffixNum, so a clash costs one
            // extra check before the suffix moves on. For example, if prefix_3 exists, the loop
            // tests prefix_3 again and then prefix_4.
            string newFieldName = string.Format("{0}_{1}", prefix, suffixNum);
            uint numSuffix = suffixNum;
            while (ContainsFieldWithName(newFieldName))
            {
                newFieldName = string.Format("{0}_{1}", prefix, numSuffix);
                numSuffix++;
            }
            return newFieldName;
        }

        /// <summary>
        /// Removes the specifed Template from this list.
        /// </summary>
        /// <param name="item">The TemplateField to remove.</param>
        /// <returns>True if the TemplateField was removed, False if the specified TemplateField was not actually part of this list.</returns>
        [Obsolete("Use Remove(ITemplateField, ICard) instead.")]
        new public bool Remove(ITemplateField item)
        {
            return base.Remove(item);
        }

        /// <summary>
        /// Removes the specifed Template from this list.
        /// </summary>
        /// <param name="item">The TemplateField to remove.</param>
        /// <returns>True if the TemplateField was removed, False if the specified TemplateField was not actually part of this list.</returns>
        internal bool RemoveField(ITemplateField item)
        {
            // Plain removal with no clone or master-bind bookkeeping, for use inside this
            // assembly.
            return base.Remove(item);
        }

        public void RemoveField(ITemplateField item, ICard card)
        {
            if (item != null)
            {
                // When a field cloned from the template's main table is removed, the field that
                // has MasterBind set and shares its DBName stays master-bound only if another
                // clone with that DBName remains.
                if (item.IsClonedField(card.CardTemplate.TableName))
                {
                    bool containsSamePhysicalElements = false;
                    // find this fields parent, mark it as unbound
                    foreach (var tempField in this)
                    {
                        if (tempField != item && tempField.MasterBind && tempField.DBName.Equals(item.DBName))
                        {
                            foreach (var currentField in this)
                            {
                                if (currentField != item && currentField.DBName.Equals(item.DBName) && currentField.IsClonedField(card.CardTemplate.TableName))
                                {
                                    containsSamePhysicalElements = true;
                                    break;
                                }
                            }
                            if (!containsSamePhysicalElements)
                            {
                                tempField.MasterBind = false;
                            }
                            break;
                        }
                        
                    }
                }

                // If the item is not in the list, nothing is removed and no error is raised. A
                // null item is ignored.
                if (this.Contains(item))
                    base.Remove(item);
            }
        }

        /// <summary>
        /// Removes the Record ID field. If Record Id is the primary key field this function will do nothing.
        /// </summary>
        /// <returns>True if the Record ID field was removed. False otherwise.</returns>
        internal bool RemoveRecordID()
        {
            if (ContainsFieldWithName("Record ID"))
            {
                ITemplateField recordId = this["Record ID"];
                // Record ID is removed only when it draws from the data-entry source.
                if (recordId != null && recordId.DataSource != null && recordId.DataSource.IsDataEntryDataSource)
                {
                    RemoveField(recordId);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Indicates whether a TemplateField with the specified Name exists in this list.
        /// </summary>
        /// <param name="name">The name to look for.</param>
        /// <returns>True if a TemplateField with the specified name exists in this list. False otherwise.</returns>
        internal bool FieldExists(string name)
        {
            return this[name] != null;
        }

        /// <summary>
        /// Indicates whether a DataEntry TemplateField with the specified Database Name exists in this list.
        /// </summary>
        /// <param name="dbName">The Database Name to look for.</param>
        /// <returns>True if a DateEntry TemplateField with the specified Database Name exists in this list. False otherwise.</returns>
        internal bool DataEntryFieldWithDbNameExists(string dbName)
        {
            string validdbName = Global.CreateValidDBName(dbName);
            foreach (var field in this)
            {
                if (field.DataSource.IsDataEntryDataSource && field.DBName.Equals(validdbName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Binds this field list to the specified card record definition.
        /// </summary>
        /// <param name="def">The ICardRecordDefinition to bind to.</param>
        /// <param name="keepInSync">A flag indicating whether this field list should keep the bound card record definition in sync with any additions or removals of template fields.</param>
        /// <param name="checkBindingIntegrity">A flag indicating whether this field list should check whether it is compatible with the bound card record definition.</param>
        /// <exception cref="ArgumentException">Thrown when the card record definition is not valid for this field list.</exception>
        public void UseCardRecordDefinition(ICardRecordDefinition def, bool keepInSync, bool checkBindingIntegrity)
        {
            CardRecordDefinition = def;
            m_autoSyncCRDef = keepInSync;

            // A null definition is allowed only when neither syncing nor checking is requested.
            // The definition and the flag are stored before this check, so they stay overwritten
            // even when it throws.
            if ((CardRecordDefinition == null) && (keepInSync || checkBindingIntegrity))
                throw new ArgumentException("Invalid parameter value.", keepInSync ? "keepInSync" : "checkBindingIntegrity");

            if (checkBindingIntegrity)
            {
                foreach (var field in this)
                {
                    if (field != null && !field.CheckDataBindings())
                        throw new ArgumentException("The card record definition is not valid for this template");
                }
            }
            else if (m_autoSyncCRDef)
            {
                // In sync mode, any field whose bindings fail gets a new definition added instead
                // of causing an error, and the key field's new definition becomes the record key.
                foreach (ITemplateField field in this)
                {
                    if (field != null && !field.CheckDataBindings())
                    {
                        IDataFieldDefinition dataFieldDef = CreateDataFieldDefinition(field);
                        if (field.IsKeyField)
                            CardRecordDefinition.KeyField = dataFieldDef;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the template key & card record definition to the default RecordID key field
        /// </summary>
        /// <returns>True if the default key field (RecordID) was removed as part of the key field reset.</returns>
        internal bool ResetKeyField(ITemplate template, bool removeTemplateObject)
        {
            ITemplateField oldKeyField = null;

            //loop through TemplateFields to get to the current key field
            foreach (ITemplateField field in this)
            {
                //break on first IsKeyField
                if (field.IsKeyField)
                {
                    oldKeyField = field;
                    break;
                }
            }

            bool recordIDRemoved = false;

            if (oldKeyField != null)
            {
                //if we are removing the RecordID key field (not in the template show case)
                if (oldKeyField.DBName.Equals("RecordID"))
                {
                    if (removeTemplateObject)
                    {
                        // remove data cell from the card side
                        ITemplateDataContainer keyTemplateContainer = FindTemplateObjectLinkedToKeyField(template);

                        if (keyTemplateContainer != null && keyTemplateContainer is ITemplateObjectVisual)
                        {
                            ITemplateObjectVisual keyTemplateObjVisual = (keyTemplateContainer as ITemplateObjectVisual);

                            // Only the first card is searched, the front side first, and the back
                            // side only when the card has two sides.
                            if (template.Cards[0].FrontSide.TemplateObjects.Contains(keyTemplateObjVisual))
                            {
                                RemoveTemplateObjectFromCardSide(template.Cards[0].FrontSide, keyTemplateObjVisual);
                            }
                            else if (template.Cards[0].CardNumberOfSides == CardNumberOfSides.TwoSides && template.Cards[0].BackSide.TemplateObjects.Contains(keyTemplateObjVisual))
                            {
                                RemoveTemplateObjectFromCardSide(template.Cards[0].BackSide, keyTemplateObjVisual);
                            }
                        }
                    }
                    else
                    {
                        //remove key field form template field list
                        recordIDRemoved = RemoveField(oldKeyField);
                    }
                }
                else
                {
                    oldKeyField.IsKeyField = false;
                }
            }

            //create default key field definition for the card record definition
            var cardRecDef = new CardRecordDefinition(string.IsNullOrEmpty(template.TableName) ? "#NEW#TEMPLATE#" : template.TableName, Guid.NewGuid());

            // bind this field list to it's card record definition.
            UseCardRecordDefinition(cardRecDef, true, false);

            return recordIDRemoved;
        }

        public static void RemoveTemplateObjectFromCardSide(ICardSide cardSide, ITemplateObjectVisual keyTemplateObjVisual)
        {
            foreach (ICardPanel panel in cardSide.Panels)
            {
                // Stops at the first panel of the object's panel type that holds it.
                if (panel.PanelType == keyTemplateObjVisual.Panel)
                {
                    if (panel.Contains(keyTemplateObjVisual))
                    {
                        panel.Remove(keyTemplateObjVisual);
                        break;
                    }
                }
            }
        }

        public static ITemplateDataContainer FindTemplateObjectLinkedToKeyField(ITemplate cardTemplate)
        {
            if ((cardTemplate.Cards != null) && (cardTemplate.Cards.Count > 0))
            {
                foreach (ITemplateDataContainer dataContainer in cardTemplate.Cards[0].TemplateDataFieldList)
                {
                    if (dataContainer.InternalDataField != null && dataContainer.InternalDataField.IsKeyField)
                    {
                        return dataContainer;
                    }
                }
            }

            return null;
        }
        
        /// <summary>
        /// Sets the templatefield key field property to true.  All other templatefields key field property is set to
        /// false.  This maintains there is only one key field at a time in a card template.
        /// </summary>
        /// <param name="templateField">templatefield that becomes the key field.</param>
        public void SetKeyField(ITemplateField templateField)
        {
            //set the templatefield that is the new keyfield to true for IsKeyField, all others to false.
            foreach (ITemplateField field in this)
            {

                if (field.Equals(templateField))
                    field.IsKeyField = true;
                else
                    field.IsKeyField = false; // there can be only one!
            }
            //set the card record definition keyfield property to the keyfield for templatefield
            CardRecordDefinition.KeyField = CardRecordDefinition.FieldDefinitions[templateField.ID];
        }
        /// <summary>
        /// Associates this list of template fields to the specified card record.
        /// </summary>
        /// <param name="cardRecord">The card record to bind to.</param>
        /// <exception cref="ArgumentException">Thrown when the card record is not valid for this field list.</exception>
        internal void Bind(CardData.CardRecord cardRecord)
        {
            CardRecord = cardRecord.AsCardRecord;
        }

        /// <summary>
        /// Indicates whether this list is bound to a compatible card record definition.
        /// </summary>
        /// <returns>True if the list is bound to a compatible record definition. False if this list is bound to a card record definition that is incompatible with this template.</returns>
        public bool CheckDataBindings()
        {
            bool ok = true;
            int idx = 0;
            // Stops at the first field that fails. Null entries count as passing.
            while (ok && idx < this.Count)
            {
                if (this[idx] != null)
                    ok = this[idx].CheckDataBindings();
                idx++;
            }

            return ok;
        }


        /// <summary>
        /// Determines if the "fieldType" is supported.
        /// </summary>
        /// <param name="fieldType">The type of field to check.</param>
        /// <returns>True if the specified field type is supported. False otherwise.</returns>
        public static bool IsSupportedFieldType(DataFieldType fieldType)
        {
            // Image is in the type map but is refused here, while Photo, Signature and Biometrics,
            // which share the same class, are accepted.
            return fieldType != DataFieldType.Image && FieldTypeMap.Instance.ContainsKey(fieldType);
        }

        /// <summary>
        /// Creates a new data field and adds it to the list of template fields.
        /// </summary>
        /// <param name="fieldType">The type of the new field.</param>
        /// <param name="fieldName">The display name of the new field.</param>
        /// <param name="fieldId">The Id of the new field.</param>
        /// <param name="dataSource">The data source for the new field.</param>
        /// <param name="tableName">The table of the new field.</param>
        /// <param name="dbFieldName">The name of field in the database.</param>
        /// <param name="isKeyField">Read Only. A flag that determines it this field is the key field for the record this field list is bound to.</param>
        /// <returns>The data field object that was adeed to the field list.</returns>
        public ITemplateField CreateAndAddDataField(DataFieldType fieldType, string fieldName, uint? fieldId,
                                                            DataSource dataSource, string tableName, string dbFieldName, bool isKeyField)
        {
            // With no ID given, the next ID goes past both the current count and the highest
            // existing ID.
            if (!fieldId.HasValue)
                fieldId = GenerateNewFieldId();

            ITemplateField newField = FieldTypeMap.CreateNewField(fieldId.Value, fieldType, this);

            Debug.Assert(newField != null);

            if (newField != null)
            {
                newField.DataSource = dataSource != null ? dataSource : DataEntryDataSource;
                newField.TableName = tableName;

                newField.Name = fieldName;
                // For the data-entry source with an empty dbFieldName, the DB name comes from the
                // display name, but only if the field has none yet or the definition is still the
                // placeholder. Throws if dbFieldName is null.
                if (newField.DataSource.Equals(DataEntryDataSource) && dbFieldName.Equals(string.Empty))
                {
                    if (newField.DBName == string.Empty || CardRecordDefinition.Name == "#NEW#TEMPLATE#")
                        newField.DBName = Global.CreateValidDBName(fieldName);
                }
                else
                {
                    newField.DBName = dbFieldName;
                }

                AddDataField(newField);
            }

            // Runs even when field creation returned null, and SetKeyField would then fail on the
            // null field's ID.
            if (isKeyField)
                SetKeyField(newField);

            return newField;
        }

        /// <summary>
        /// Creates a new data-entry field named fieldName, its DB name made from the name.
        /// </summary>
        public ITemplateField CreateAndAddDataField(DataFieldType fieldType, string fieldName)
        {
            return CreateAndAddDataField(fieldType, fieldName, null, null, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// Adds the specified data field to this list of template fields, and optionally keeps the record
        /// definition in sync with the template field list.
        /// </summary>
        /// <param name="field">The field to add.</param>
        private void AddDataField(ITemplateField field)
        {
            // The manager is assigned before the field is added and before its definition is
            // created. The name handler is attached last.
            field.CardRecordManager = this;

            Add(field);

            if (field != null && m_autoSyncCRDef)
                CreateDataFieldDefinition(field);

            field.OnNameChanged += FieldNameChanged;
        }

        /// <summary>
        /// Event handler for when a TemplateField changes its Name. Updates the
        /// corresponding card record definition.
        /// </summary>
        private void FieldNameChanged(object sender, EventArgs e)
        {
            if (m_autoSyncCRDef && CardRecordDefinition != null && sender is ITemplateField)
            {
                ITemplateField field = sender as ITemplateField;

                uint dataFieldKey = field.ID;

                System.Diagnostics.Debug.Assert(CardRecordDefinition.FieldDefinitions[dataFieldKey] != null);

                // Caption follows the display name, and the definition's Name follows DBName.
                CardRecordDefinition.FieldDefinitions[dataFieldKey].Caption = field.Name;
                CardRecordDefinition.FieldDefinitions[dataFieldKey].Name = field.DBName;
            }
        }

        private DataSource CreateBindingDataSource()
        {
            if (_bindingDataSource == null)
            {
                _bindingDataSource = new DataSource();
                _bindingDataSource.TemplateBind = true;

                string message = string.Empty;

                _bindingDataSource.Initialize(out message);

                // The binding source is added to the list only if its name is not already present,
                // which keeps a loaded source from causing a duplicate-key exception.
                if (!DataSourceList.ContainsKey(_bindingDataSource.DataSourceName))
                {
                    DataSourceList.Add(_bindingDataSource.DataSourceName, _bindingDataSource);
                }
            }

            return _bindingDataSource;
        }

        /// <summary>
        /// Generates a new Id for a new TemplateField.
        /// </summary>
        /// <returns>A new Id for a TemplateField.</returns>
        public uint GenerateNewFieldId()
        {
            // Starts from Count, so IDs stay unique even when the existing ones are small. For
            // example, with 3 fields whose IDs are 1, 2 and 9, the result is 10. With IDs 0, 1 and
            // 2, the result is 4.
            uint newFieldId = (uint)Count;
            foreach (ITemplateField field in this)
            {
                if (field.ID > newFieldId)
                {
                    newFieldId = field.ID;
                }
            }

            return newFieldId + 1;
        }

        /// <summary>
        /// Creates a new DataFieldDefinition for the specified TemplateField and adds it
        /// to the record definition this field list is bound to.
        /// </summary>
        /// <param name="dbField">The TemplateField whose DataField definition should be created.</param>
        /// <returns>A DataFieldDefinition for the given TemplateField.</returns>
        private IDataFieldDefinition CreateDataFieldDefinition(ITemplateField dbField)
        {
            Debug.Assert(CardRecordDefinition != null);
            if (dbField.DBName == null || (dbField.DBName == "" && dbField.IsInternal))
            {
                Debug.Assert(CardRecordDefinition.FieldDefinitions[dbField.ID] == null);
            }

            IDataFieldDefinition dataFieldDef = dbField.CreateDataFieldDefinition();
            CardRecordDefinition.FieldDefinitions.Add(dataFieldDef);
            dataFieldDef.Caption = dbField.Name;

            return dataFieldDef;
        }
        internal void SerializeDataSources(XmlWriter writer)
        {
            writer.WriteStartElement("data_sources", "http://cardtemplates.example/schema");
            XmlSerializer ser = new XmlSerializer(typeof(DataSource));
            foreach (DataSource ds in DataSourceList.Values)
            {
                ser.Serialize(writer, ds);
            }


            writer.WriteEndElement();
        }

        internal void DeserializeDataSources(XmlReader reader)
        {
            // This clears the field list, not DataSourceList, so sources already in the dictionary
            // remain and a loaded name that is already present throws on Add.
            Clear();
            if (reader.LocalName == "data_sources" && reader.IsEmptyElement)
            {
                // <data_sources/>
                // read "data_sources" nodes and continue...
                reader.Read();
            }
            else
            {
                // first <!..> or <..> node under <data_sources
                reader.Read();

                // read child nodes until we reach </data_sources>
                bool atDataField = reader.IsStartElement();
                XmlSerializer ser = new XmlSerializer(typeof(DataSource));

                // The old binding source is dropped so that a template-bound source read from the
                // XML can take its place. If none is read, a new one is created after the loop.
                if (_bindingDataSource != null)
                {
                    DataSourceList.Remove(_bindingDataSource.DataSourceName);
                    _bindingDataSource = null;
                }

                // Each Deserialize call consumes one child element, and the loop ends at the
                // closing data_sources tag. Any failure is logged and rethrown, which leaves the
                // list partly loaded.
                while (!(reader.LocalName == "data_sources" && !reader.IsStartElement()))
                {
                    try
                    {
                        var ds = (ELBETO.AsureID.CardData.DataSource)(ser.Deserialize(reader));

                        DataSourceList.Add(ds.DataSourceName, ds);

                        if (ds.TemplateBind)
                        {
                            _bindingDataSource = ds;
                        }
                    }
                    catch (Exception exp)
                    {
                        Debug.Write(exp);
                        throw;
                    }
                }

                CreateBindingDataSource();
            }

        }
        internal void SerializeFields(XmlWriter writer)
        {
            writer.WriteStartElement("fields", "http://cardtemplates.example/schema");
            XmlSerializer ser = new XmlSerializer(typeof(SerializableField));
            foreach (ITemplateField field in this)
            {
                try
                {
                    ser.Serialize(writer, field);
                }
                catch (Exception exp)
                {
                    Debug.Write(exp);
                    throw;
                }
            }
            writer.WriteEndElement();
        }

        internal void DeserializeFields(XmlReader reader)
        {
            // Clears the fields only. The bound record definition keeps any definitions created
            // earlier, and AddDataField adds more when sync is on.
            Clear();
            if (reader.LocalName == "fields" && reader.IsEmptyElement)
            {
                // <fields/>
                // read "fields" nodes and continue...
                reader.Read();
            }
            else
            {
                // first <!..> or <..> node under <fields
                reader.Read();

                // read child nodes until we reach </fields>
                XmlSerializer ser = new XmlSerializer(typeof(SerializableField));
                while (!(reader.LocalName == "fields" && !reader.IsStartElement()))
                {
                    try
                    {
                        ITemplateField field = (ITemplateField)(ser.Deserialize(reader));

                        // A saved field whose name is one of the system fields is skipped unless
                        // it is marked internal.
                        if (Global.SystemFields.Contains(field.Name))
                        {
                            if (!field.IsInternal)
                                continue;
                        }

                        AddDataField(field);
                    }
                    catch (Exception exp)
                    {
                        Debug.Write(exp);
                        throw;
                    }
                }
            }
        }

        public void Initialize()
        {
            CreateBindingDataSource();
        }
        #endregion

        internal class FieldTypeMap : Dictionary<DataFieldType, Type>
        {
            private static FieldTypeMap m_instance;

            /// <summary>
            /// Several image-like field types map to the same class. CreateNewField needs a public
            /// constructor taking an ID and a card record manager.
            /// </summary>
            static FieldTypeMap()
            {
                m_instance = new FieldTypeMap();
                m_instance.Add(DataFieldType.Text, typeof(DataField.FieldText));
                m_instance.Add(DataFieldType.Number64, typeof(DataField.FieldNum64));
                m_instance.Add(DataFieldType.List, typeof(DataField.FieldList));
                m_instance.Add(DataFieldType.Date, typeof(DataField.FieldDate));
                m_instance.Add(DataFieldType.Bool, typeof(DataField.FieldBool));
                m_instance.Add(DataFieldType.Photo, typeof(DataField.FieldImage));
                m_instance.Add(DataFieldType.Signature, typeof(DataField.FieldImage));
                m_instance.Add(DataFieldType.Image, typeof(DataField.FieldImage));
                m_instance.Add(DataFieldType.Biometrics, typeof(DataField.FieldImage));
            }

            protected FieldTypeMap()
            {

            }

            internal static FieldTypeMap Instance
            {
                get
                {
                    return m_instance;
                }
            }

            internal static ITemplateField CreateNewField(uint fieldId, DataFieldType type, ICardRecordManager cardRecordManager)
            {
                if (m_instance.ContainsKey(type))
                {
                    object obj = Activator.CreateInstance(m_instance[type], BindingFlags.Public | BindingFlags.Instance, null, new object[] { fieldId, cardRecordManager }, System.Threading.Thread.CurrentThread.CurrentCulture, null);

                    Debug.Assert(obj is ITemplateField);

                    return obj as ITemplateField;
                }
                else
                    throw new ArgumentOutOfRangeException("type", type, "The specified field type is not supported: " + type.ToString());
            }
        }
    }

    /// <summary>
    /// Wraps a List&lt;T&gt; and raises ItemAdded or ItemRemoved for each change, followed by
    /// ListModified.
    /// </summary>
    public class ChangeReportingList<T> : IList<T>
    {
        public delegate void ListItemModifiedEventHandler(object sender, ListItemEventArgs listArgs);

        public event ListItemModifiedEventHandler ItemAdded;
        public event ListItemModifiedEventHandler ItemRemoved;
        public event EventHandler ListModified;

        public class ListItemEventArgs : EventArgs
        {
            private T m_item;

            public ListItemEventArgs(object sender, T item)
            {
                m_item = item;
            }

            public T Item
            {
                get { return m_item; }
            }
        }

        // For now we will use a generic list for our internal implementation.
        private List<T> m_theList = new List<T>();

        private void RaiseListModifiedEvent()
        {
            if (ListModified != null)
            {
                ListModified(this, new EventArgs());
            }
        }

        private void RaiseListItemAddedEvent(T item)
        {
            if (ItemAdded != null)
            {
                ItemAdded(this, new ListItemEventArgs(this, item));
            }

            RaiseListModifiedEvent();
        }

        private void RaiseListItemRemovedEvent(T item)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(this, new ListItemEventArgs(this, item));
            }

            RaiseListModifiedEvent();
        }

        #region IList<T> Members

        public int IndexOf(T item)
        {
            return m_theList.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            m_theList.Insert(index, item);
            RaiseListItemAddedEvent(item);
        }

        public void RemoveAt(int index)
        {
            T item = m_theList[index];
            m_theList.RemoveAt(index);
            RaiseListItemRemovedEvent(item);
        }

        public T this[int index]
        {
            get { return m_theList[index]; }
            // Replacing an item reports only the new value as added. No removed event is raised
            // for the old value.
            set
            {
                m_theList[index] = value;
                RaiseListItemAddedEvent(value);
            }
        }

        #endregion

        #region ICollection<T> Members

        public void Add(T item)
        {
            m_theList.Add(item);
            RaiseListItemAddedEvent(item);
        }

        public void Clear()
        {
            // Removes from the end so that indexes stay valid. Each removal raises its own events,
            // followed by one final ListModified.
            for (int i = Count - 1; i >= 0; i--)
            {
                Remove(this[i]);
            }

            RaiseListModifiedEvent();
        }

        public bool Contains(T item)
        {
            return m_theList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_theList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_theList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            bool removed = m_theList.Remove(item);
            // The removed event is raised even when the item was not in the list, so listeners
            // should check the returned flag themselves.
            RaiseListItemRemovedEvent(item);

            return removed;
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return m_theList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_theList.GetEnumerator();
        }

        #endregion
    }
}
