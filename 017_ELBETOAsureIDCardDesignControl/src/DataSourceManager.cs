using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common;
using System.Drawing;
using DevExpress.XtraEditors;
using System.ComponentModel;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.CardData;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Manages the data sources for the card design control
    /// </summary>
    public class DataSourceManager
    {
        public event EventHandler<DataSourceEventArgs> DataSourceAdded;
        public event EventHandler<DataSourceEventArgs> DataSourceRemoved;
        public event EventHandler<DataSourceEventArgs> DataSourceDefaultTableSet;
        public event EventHandler DataSourcesAndViewsCleared;

        private AsDesignControl m_designControl;
        /// <summary>
        /// Both constructors go through the two-argument one; without a window handle the add
        /// wizard never opens, so AddDataSourceFromWizard returns false.
        /// </summary>
        internal DataSourceManager(AsDesignControl designControl)
            : this(designControl, IntPtr.Zero)
        { }

        private IntPtr m_windowHandle = IntPtr.Zero;

        /// <summary>
        /// The list holds four casts of numeric values to the field type enum, and one value
        /// appears twice, so it behaves as three distinct types for Contains checks.
        /// </summary>
        public List<DataField.DataFieldType> SystemFieldTypes = new List<DataField.DataFieldType>()
        {
            (DataField.DataFieldType)11118,
            (DataField.DataFieldType)11112,
            (DataField.DataFieldType)11110,
            (DataField.DataFieldType)11118
        };

        internal DataSourceManager(AsDesignControl designControl, IntPtr windowHandle)
        {
            // The field manager is assigned through its property, which raises
            // DataSourcesAndViewsCleared; that is harmless here because no handler can be
            // subscribed yet during construction.
            DesignControl = designControl;
            DataFieldManager = new DataFieldManager(true, false);
            m_windowHandle = windowHandle;
        }

        /// <summary>
        /// DesignControl
        /// </summary>
        public AsDesignControl DesignControl
        {
            get { return m_designControl; }
            set { m_designControl = value; }
        }

        /// <summary>
        /// List of DataSource objects
        /// </summary>
        public Dictionary<string, DataSource> DataSourceList
        {
            get { return DataFieldManager.DataSourceList; }
        }

        /// <summary>
        /// The default data source
        /// </summary>
        public DataSource DefaultDataSource
        {
            get { return DataFieldManager.DefaultDataSource; }
        }

        private DataFieldManager m_dataFieldManager;
        /// <summary>
        /// Property to access the active template's data field _dataFieldManager
        /// </summary>
        public DataFieldManager DataFieldManager
        {
            get { return m_dataFieldManager; }
            set
            {
                //initialize _dataFieldManager and event data
                m_dataFieldManager = value;

                //notify observers that the current DataFieldManager
                //object has changed
                if (DataSourcesAndViewsCleared != null)
                {
                    DataSourcesAndViewsCleared(this, System.EventArgs.Empty);
                }
                foreach (DataSource dataSource in DataSourceList.Values)
                {
                    if (DataSourceAdded != null)
                    {
                        DataSourceAdded(this, new DataSourceEventArgs(dataSource));
                    }
                }
            }
        }

        /// <summary>
        /// The card database for this design session
        /// </summary>
        public CardDatabase CardDatabase
        {
            get
            {
                //Check that the card database is in sync with the template name or not set
                if (DataFieldManager.CardDatabase == null || DataFieldManager.CardDatabase.Name == null ||
                    !DataFieldManager.CardDatabase.Name.Equals(DesignControl.ActiveTemplateName))
                {
                    ResetCardDatabase();
                }

                return DataFieldManager.CardDatabase;
            }
            private set { DataFieldManager.CardDatabase = value; }
        }

        /// <summary>
        /// Access to adding and modifiing data sources
        /// </summary>
        public bool AllowDataSourceAccess
        {
            get
            {
                //Access is allowed if no template is active, live link
                //fields are in use, or the card DB doesn't contain a record table.
                return string.IsNullOrEmpty(DesignControl.ActiveTemplateName) ||
                    (DataFieldManager.NumLiveLinkDataSources > 0 && DataFieldManager.ContainsLiveLinkDataField()) ||
                    !CardDatabase.CardRecordTableExits();
            }
        }


        /// <summary>
        /// Indicates whether a new data source can be added
        /// </summary>
        public bool AllowDataSourceAdd
        {
            get
            {
                //Check the license tracker's license level
                //and the number of live link data sources
                //already added
                return (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ProductionEvolution ||
                    ((LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.EntryLevel ||
                      LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Standard) &&
                    DataFieldManager.NumLiveLinkDataSources == 0));
            }
        }

        internal void ResetCardDatabase()
        {
            CardDatabase = new CardDatabase(DesignControl.ActiveTemplateName, DataFieldManager);
        }

        /// <summary>
        /// Displays the Setup DB Wizard for adding a new data source
        /// </summary>
        /// <returns>true if the new data source was set up and added; otherwise, false</returns>
        internal bool AddDataSourceFromWizard(out DataSource dataSource)
        {
            // A new object is assigned on every path because of the out parameter, so callers get
            // a non-null but unfilled source when the method returns false.
            dataSource = new DataSource();
            if (m_windowHandle != IntPtr.Zero && AllowDataSourceAdd)
            {
                using (DataSourceWizard dialog = new DataSourceWizard(LicenseTracker.Instance.LicenseLevel, GetSqlServerInstances()))
                {
                    // A primary source can be chosen only while the manager has no key field.
                    dialog.AllowPrimaryDataSourceSelection = DataFieldManager.KeyField == null;
                    dialog.PelveRoBadgeFormat = DesignControl.ActiveTemplateName;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        dataSource.ProviderType = dialog.Provider;
                        dataSource.ConnectionString = dialog.ConnectionString;
                        dataSource.DefaultTableName = dialog.DefaultTable;
                        dataSource.PrimaryTableName = dialog.PrimaryTable;
                        dataSource.IsReadOnly = dialog.IsReadOnly;
                        dataSource.FlexKeyTableDictionary = dialog.InternalDataSource.FlexKeyTableDictionary;
                        dataSource.Schema = dialog.InternalDataSource.Schema;
                        // Returns false when the wizard leaves the source name empty, because
                        // AddDataSource rejects sources without a name.
                        return AddDataSource(dataSource);
                    }
                }
            }
            return false;
        }

        internal List<string> GetSqlServerInstances()
        {
            // Only MSSQL sources are collected. The wizard receives their data source names as
            // known server instances.
            List<string> sqlServerInstanceNames = new List<string>();

            foreach (KeyValuePair<string, DataSource> dataSource in DataSourceList)
            {
                if (dataSource.Value.ProviderType == DataSource.ProviderTypeEnum.MSSQL)
                {
                    sqlServerInstanceNames.Add(dataSource.Value.DataSourceName);
                }
            }
            return sqlServerInstanceNames;
        }

        /// <summary>
        /// An add with a name already in the list replaces that entry. On a rename,
        /// oldDataSourceName removes the entry under the previous key. Either way listeners get
        /// Removed before Added, so they never see two entries with one key.
        /// </summary>
        internal bool AddDataSource(DataSource dataSource, string oldDataSourceName = null)
        {
            if (dataSource.DataSourceName != null && dataSource.DataSourceName.Length > 0)
            {
                if (!string.IsNullOrEmpty(oldDataSourceName))
                {
                    // The indexer throws KeyNotFoundException when oldDataSourceName is not in the
                    // list.
                    var ds = DataSourceList[oldDataSourceName];
                    // Remove the old data source with dataSource.DataSourceName has been updated to a new name.
                    DataSourceList.Remove(oldDataSourceName);
                    if (DataSourceRemoved != null)
                    {
                        DataSourceRemoved(this, new DataSourceEventArgs(ds));
                    }
                }
                else if (DataSourceList.ContainsKey(dataSource.DataSourceName)) // Only remove if they are the same data source.
                {
                    var ds = DataSourceList[dataSource.DataSourceName];
                    DataSourceList.Remove(dataSource.DataSourceName);
                    if (DataSourceRemoved != null)
                    {
                        DataSourceRemoved(this, new DataSourceEventArgs(ds));
                    }
                }

                DataSourceList.Add(dataSource.DataSourceName, dataSource);
                if (DataSourceAdded != null)
                {
                    DataSourceAdded(this, new DataSourceEventArgs(dataSource));
                }

                // This runs after the dictionary update, so the primary table pass below sees the
                // new source in the list.
                DataSourceAddEditFinish(dataSource);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Edits an existing data source
        /// </summary>
        /// <param name="dataSourceName">the name of the data source to edit</param>
        internal void EditDataSource(string dataSourceName)
        {
            //Check if the data source list contains an entry with 
            //the passed in name
            if (DataSourceList.ContainsKey(dataSourceName))
            {
                DataSource dataSourceToUpdate = DataSourceList[dataSourceName];

                //Open the Data Source Wizard for the given 
                //data source found above and edit properties
                using (DataSourceWizard dialog = new DataSourceWizard(LicenseTracker.Instance.LicenseLevel, dataSourceToUpdate))
                {
                    dialog.AllowPrimaryDataSourceSelection = DataFieldManager.KeyField == null;
                    dialog.PelveRoBadgeFormat = DesignControl.ActiveTemplateName;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        //Found the data source referenced in dialog, now update properties
                        dataSourceToUpdate.ConnectionString = dialog.ConnectionString;
                        dataSourceToUpdate.DefaultTableName = dialog.DefaultTable;
                        dataSourceToUpdate.PrimaryTableName = dialog.PrimaryTable;
                        dataSourceToUpdate.IsReadOnly = dialog.IsReadOnly;
                        dataSourceToUpdate.FlexKeyTableDictionary = dialog.InternalDataSource.FlexKeyTableDictionary;
                        dataSourceToUpdate.Schema = dialog.InternalDataSource.Schema;
                        dataSourceToUpdate.ProviderType = dialog.Provider;
                        // The same object is removed under its old key and added again under its
                        // current name, which may have changed in the wizard. Listeners therefore
                        // get Removed and then Added for this object.
                        AddDataSource(dataSourceToUpdate, dataSourceName);

                        // Marks the card modified only when the wizard was confirmed; cancelling
                        // leaves the source and the card unchanged.
                        DesignControl.ActionHandler.NotifyCardModified();
                    }
                }
            }
        }

        private void DataSourceAddEditFinish(DataSource dataSource)
        {
            //test the new configuration and bind the field
            string message = string.Empty;
            // The message from Initialize is ignored, and the source stays in the list even if it
            // fails.
            dataSource.Initialize(out message);

            // Only one source keeps a primary table. Setting one here clears PrimaryTableName on
            // every other source.
            if (!string.IsNullOrEmpty(dataSource.PrimaryTableName))
            {
                foreach (DataSource source in DataSourceList.Values)
                {
                    if (dataSource != source)
                    {
                        source.PrimaryTableName = string.Empty;
                    }
                }
            }

            //notify observers about data source changes
            if (!string.IsNullOrEmpty(dataSource.DefaultTableName) &&
                DataSourceDefaultTableSet != null)
            {
                DataSourceDefaultTableSet(this, new DataSourceEventArgs(dataSource));
            }
        }

        /// <summary>
        /// Removes an existing data source
        /// </summary>
        /// <param name="dataSourceName">the name of the data source to remove</param>
        internal bool RemoveDataSource(string dataSourceName)
        {
            return RemoveDataSource(dataSourceName, false);
        }

        /// <summary>
        /// Removes an existing data source
        /// </summary>
        /// <param name="dataSourceName">the name of the data source to remove</param>
        /// <param name="allowActivelyUsedDataSourceRemoval">if the data source can be removed if it is actively being used by
        ///     a bound field.</param>
        private bool RemoveDataSource(string dataSourceName, bool allowActivelyUsedDataSourceRemoval)
        {
            // An unknown name returns true with nothing changed, and so does a successful removal.
            // Only template-bound sources, a warning about an existing record table, or a
            // cancelled prompt return false.
            if (DataSourceList.ContainsKey(dataSourceName))
            {
                if (DataSourceList[dataSourceName].TemplateBind)
                {
                    return false;
                }

                //Test if data source is actively used by a data field in template.
                //If yes, then warn the user, and remove bound fields.
                if (!allowActivelyUsedDataSourceRemoval &&
                    ContainsFieldLinkedToDataSource(dataSourceName))
                {
                    //Check whether a record exists already
                    if (CardDatabase.CardRecordTableExits())
                    {
                        //cannot remove an active data source once the user specifies data values
                        string message = string.Empty;
                        if (!string.IsNullOrEmpty(DataSourceList[dataSourceName].PrimaryTableName))
                        {
                            message = Properties.Resources.DeletePrimaryDataSourceWarning;
                        }
                        else
                        {
                            message = string.Format("{0}{1}{2}{3}",
                                Properties.Resources.DeleteActiveDataSourceWarning1, Environment.NewLine, Environment.NewLine,
                                Properties.Resources.DeleteActiveDataSourceWarning2);
                        }
                        XtraMessageBox.Show(message, Properties.Resources.Warning,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    else
                    {
                        DialogResult result = XtraMessageBox.Show(string.Format("{0}{1}{2}{3}",
                            Properties.Resources.DeleteDataSourceWarning, Environment.NewLine,
                            Environment.NewLine, Properties.Resources.AreYouSure), Properties.Resources.Warning,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (result == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                }

                DataFieldActionHandler actionHandler = DesignControl.DataFieldActionHandler;

                // Taken before the loop because fields only count as bound when they match both
                // the name and this primary table.
                string primaryTableName = DataSourceList[dataSourceName].PrimaryTableName;

                //Set the data source to the data entry data source for all
                //data fields bound to the removed data source
                foreach (AsDesignObjectDrawn designObject in DesignControl.DesignObjectDataFieldList)
                {
                    if (designObject is AsDesignObjectCompoundField)
                    {
                        List<TemplateObjectText> fieldSubList = (designObject as AsDesignObjectCompoundField).FieldList;
                        foreach (TemplateObjectText templateDataContainer in fieldSubList)
                        {
                            if (templateDataContainer.FieldType != DataField.DataFieldType.STATIC &&
                                templateDataContainer.InternalDataField.DataSource != null &&
                                !templateDataContainer.InternalDataField.DataSource.IsDataEntryDataSource &&
                                templateDataContainer.InternalDataField.DataSource.DataSourceName == dataSourceName &&
                                templateDataContainer.InternalDataField.DataSource.PrimaryTableName == primaryTableName)
                            {
                                //Reset the bound data source on the data field/data container item
                                templateDataContainer.InternalDataField.DataSource = DataFieldManager.DataEntryDataSource;
                                // A field moved to the data entry source loses its table name and
                                // gets a database name built from its field name. The queued
                                // action registers it again as an added field.
                                templateDataContainer.InternalDataField.TableName = String.Empty;
                                templateDataContainer.InternalDataField.DBName = Global.CreateValidDBName(templateDataContainer.FieldName);
                                actionHandler.EnqueueAction(new DataFieldAddedAction(templateDataContainer.InternalDataField));
                            }
                        }
                    }
                    else if (designObject is IDesignObjectDataField)
                    {
                        IDesignObjectDataField fieldObj = designObject as IDesignObjectDataField;
                        // PIV_TEXT fields are skipped here but not in the compound branch, so a
                        // PIV_TEXT subfield inside a compound field does get rebound.
                        if (fieldObj.FieldType != DataField.DataFieldType.STATIC &&
                            fieldObj.FieldType != DataField.DataFieldType.PIV_TEXT &&
                            fieldObj.InternalDataField.DataSource != null &&
                            !fieldObj.InternalDataField.DataSource.IsDataEntryDataSource &&
                            fieldObj.InternalDataField.DataSource.DataSourceName == dataSourceName &&
                            fieldObj.InternalDataField.DataSource.PrimaryTableName == primaryTableName)
                        {
                            //Reset the bound data source on the data field/data container item
                            fieldObj.InternalDataField.DataSource = DataFieldManager.DataEntryDataSource;
                            fieldObj.InternalDataField.TableName = String.Empty;
                            fieldObj.InternalDataField.DBName = Global.CreateValidDBName(fieldObj.FieldName);
                            actionHandler.EnqueueAction(new DataFieldAddedAction(fieldObj.InternalDataField));
                        }
                    }
                }
                // Listeners are notified while the source is still in the list; it is removed
                // right after.
                if (DataSourceRemoved != null)
                {
                    DataSourceRemoved(this, new DataSourceEventArgs(DataSourceList[dataSourceName]));
                }
                DataSourceList.Remove(dataSourceName);
            }
            return true;
        }

        /// <summary>
        /// Removes all live link data sources from the design.
        /// </summary>
        /// <returns>true if all live links were removed; otherwise, false.</returns>
        internal bool ClearAllLiveLinkDataSources()
        {
            //In this design session, allow removal of a bound data source link
            bool success = true;

            // Keys are copied first because RemoveDataSource changes the dictionary during the
            // loop.
            List<string> dataSourceNames= new List<string>(DataSourceList.Keys);
            for (int i = 0; i < dataSourceNames.Count; ++i)
            {
                DataSource dataSource = DataSourceList[dataSourceNames[i]];
                //Do not remove card bind data source
                if (!dataSource.TemplateBind&&
                    RemoveDataSource(dataSource.DataSourceName, true) == false)
                {
                    //a data source could not be removed -- report failure
                    //but continue with the remaining data sources
                    success = false;
                }
            }
            return success;
        }

        private bool ContainsFieldLinkedToDataSource(string dataSourceName)
        {
            //Check all data fields for a binding to the given data source
            foreach (AsDesignObjectDrawn designObject in DesignControl.DesignObjectDataFieldList)
            {
                if (designObject is AsDesignObjectCompoundField)
                {
                    List<TemplateObjectText> fieldSubList = (designObject as AsDesignObjectCompoundField).FieldList;
                    foreach (TemplateObjectText templateDataContainer in fieldSubList)
                    {
                        if (templateDataContainer.FieldType != DataField.DataFieldType.STATIC &&
                            templateDataContainer.InternalDataField.DataSource != null &&
                            !templateDataContainer.InternalDataField.DataSource.IsDataEntryDataSource &&
                            templateDataContainer.InternalDataField.DataSource.DataSourceName == dataSourceName)
                        {
                            return true;
                        }
                    }
                }
                else if (designObject is IDesignObjectDataField)
                {
                    IDesignObjectDataField fieldObj = designObject as IDesignObjectDataField;
                    if (fieldObj.FieldType != DataField.DataFieldType.STATIC &&
                        fieldObj.FieldType != DataField.DataFieldType.PIV_TEXT &&
                        fieldObj.InternalDataField.DataSource != null &&
                        !fieldObj.InternalDataField.DataSource.IsDataEntryDataSource &&
                        fieldObj.InternalDataField.DataSource.DataSourceName == dataSourceName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Constructs an AsDesignObjectDrawn with the given data field type.  The button is shown and 
        /// its properties are initialized from the active side, current layer and use the passed data 
        /// field type.
        /// </summary>
        /// <param name="type">The type to create. Must be of type AsDesignObjectDrawn.</param>
        /// <param name="fieldType">The DataFieldType of the new AsDesignObjectDrawn.</param>
        /// <param name="tool">The active tool</param>
        /// <param name="showPropertiesDialog">Show the properties dialog for this item.</param>
        /// <param name="suppressDataFieldAction">If true, the data field type will not be added to the card action queue
        ///     for printing. This is primarily used for disallowing printing to a field such as barcode, that is not
        ///     being used for the operation.  An example is printing or encoding a 2D barcode primarily, but also
        ///     printing a 1D barcode.</param>
        /// <param name="laserFunctionalitiesVisible">Is the laser area supported</param>
        /// <returns>The AsDesignObjectDrawn created with the given data field type on top of the 
        /// active tool.</returns>
        internal AsDesignObjectDrawn CreateNonPrintableDataField(Type type, DataField.DataFieldType fieldType, ToolState tool,
            bool showPropertiesDialog, bool suppressDataFieldAction, List<DataField.DataFieldType> allowablePropDlgFieldTypes, bool laserFunctionalitiesVisible = false)
        {
            //get current side
            AsCardSideControl cs = DesignControl.CardNumberOfSides == CardNumberOfSides.Single ?
                DesignControl.ActiveCardSide : DesignControl.Sides[Side.FRONT];

            AsDesignObjectDrawn newDataField = null;
            try
            {
                // Any type without a constructor taking (AsCardSideControl, ITemplateObject)
                // throws inside the try, and the method returns null.
                newDataField = (AsDesignObjectDrawn)type.GetConstructor(new Type[] { typeof(AsCardSideControl), typeof(ITemplateObject) }).Invoke(new object[] { cs, null });
            }
            catch
            {
                return null;
            }

            //set properties of loaded AsDesignObjectDrawn
            newDataField.Visibility = FieldVisibility.AllSupported;

            //x, y and data field type are set from default
            //use the default size not the default dimensions
            newDataField.Coordinates = new Rectangle(newDataField.Coordinates.Location, newDataField.DefaultSize);

            //set other data field and attributes for tool
            cs.SetDefaultObjectAttributes(newDataField, tool, fieldType, true);

            //show its properties?
            if (showPropertiesDialog)
            {
                // A cancelled properties dialog disposes the object before it is added to the
                // side, so nothing is left on the card.
                if (!newDataField.ShowProperties(true, new PropertiesInfo(allowablePropDlgFieldTypes), laserFunctionalitiesVisible))
                {
                    //The user cancelled the properties dialog - need
                    //to dispose of the button
                    newDataField.Dispose(DesignControl, true);
                    return null;
                }
                else
                {
                    // The added action is queued only when the dialog was shown. With
                    // showPropertiesDialog false, no action is ever queued.
                    if (!suppressDataFieldAction && fieldType != DataField.DataFieldType.STATIC)
                    {
                        IDesignObjectDataField fieldObj = newDataField as IDesignObjectDataField;
                        DesignControl.DataFieldActionHandler.EnqueueAction(new DataFieldAddedAction(fieldObj.TemplateDataContainer.Field.InternalDataField));
                    }
                }
            }

            //now add it to the active layer of cs
            cs.AddObject(newDataField, cs.CurrentLayer.PanelType, false);

            return newDataField;
        }

        /// <summary>
        /// Creates a new data field of the passed in fieldType.  Predefined data fields have a default
        /// name.  All other fields are named "Data_"+(last used field number).
        /// </summary>
        /// <param name="fieldType">the field type to create</param>
        /// <returns>the name given</returns>
        /// <exception cref="InvalidEnumArgumentException">InvalidEnumArgumentException if the field type is not supported</exception>
        internal string CreateDataField(DataField.DataFieldType fieldType)
        {
            return CreateDataField(fieldType, true, string.Empty, string.Empty);
        }


        /// <summary>
        /// Creates a new data field of the passed in fieldType and field parameters.
        /// </summary>
        /// <param name="fieldType">the field type to create</param>
        /// <param name="generateFieldName">True to automatically generate the field name, False to 
        ///     use the provided field name.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>the name given</returns>
        /// <exception cref="InvalidEnumArgumentException">InvalidEnumArgumentException if the field type is not supported</exception>
        internal string CreateDataField(DataField.DataFieldType fieldType, bool generateFieldName, string fieldName, string dbName)
        {
            //create a String containing the name for the new table column      
            if (DataFieldManager.IsSupportedFieldType(fieldType))
            {
                string fieldPrefix = Properties.Resources.FieldPrefixData;
                switch (fieldType)
                {
                    case DataField.DataFieldType.EMPLOYEE_PHOTO:
                        fieldPrefix = Properties.Resources.FieldPrefixPhoto;
                        break;
                    case DataField.DataFieldType.EMPLOYEE_SIGNATURE:
                        fieldPrefix = Properties.Resources.FieldPrefixSignature;
                        break;
                    case DataField.DataFieldType.EMPLOYEE_FINGERPRINT_1:
                        fieldPrefix = Properties.Resources.FieldPrefixFingerprint;
                        break;
                }

                // An id is taken even when the caller supplies the name, so ids can be skipped.
                uint suffixNum = DataFieldManager.GenerateNewFieldId();
                string newFieldName = generateFieldName ? this.CreateUniqueFieldName(fieldPrefix, suffixNum) : fieldName;
                return DataFieldManager.CreateAndAddDataField(fieldType, newFieldName, suffixNum, null, string.Empty, dbName, false).Name;
            }
            else
            {
                throw new InvalidEnumArgumentException(
                    string.Format("A data field cannot be created.  \"{0}\" is not a valid for creating data fields.", fieldType));
            }
        }

        internal string CreateUniqueFieldName(string fieldName)
        {
            if (ContainsFieldWithName(fieldName))
            {
                // The numbering starts at 0, for example "Name" becomes "Name_0", "Name_1" and so
                // on.
                return CreateUniqueFieldName(fieldName, 0);
            }
            else
            {
                return fieldName;
            }
        }

        internal string CreateUniqueFieldName(string prefix, uint suffixNum)
        {
            return CreateUniqueFieldName(prefix, suffixNum, new List<string>(0));
        }

        internal string CreateUniqueFieldName(string prefix, uint suffixNum, List<string> restrictedNameList)
        {
            // The first candidate uses suffixNum and the loop then starts again at suffixNum, so
            // one name is tested twice. For example, with prefix "Data" and 5, if "Data_5" is
            // taken the loop gives "Data_5" again, then "Data_6".
            string interimName = string.Format("{0}_{1}", prefix, suffixNum);
            uint fieldCount = suffixNum;
            // The loop ends only when a free name is found, and the counter wraps around if uint
            // overflows.
            while (ContainsFieldWithName(interimName) || restrictedNameList.Contains(interimName))
            {
                interimName = string.Format("{0}_{1}", prefix, fieldCount);
                fieldCount++;
            }

            return interimName;
        }

        //This method checks the given field name with other
        //static TextDataFields and DataSources on the Card.
        //Arguments: string fieldName
        //Returns: bool true / false
        internal bool ContainsFieldWithName(string fieldName)
        {
            if (DataFieldManager.FieldExists(fieldName) || DataFieldManager.DataEntryFieldWithDbNameExists(fieldName))
            {
                //Field names have been added to the manager with this name.
                //Allow system fields to exist by preventing a collision
                //when testing for this field name.
                return !Global.SystemFields.Contains(fieldName);
            }

            foreach (AsDesignObjectDrawn designObject in DesignControl.NamedDesignObjectList)
            {
                if (designObject is AsDesignObjectCompoundField)
                {
                    List<TemplateObjectText> fieldSubList = (designObject as AsDesignObjectCompoundField).FieldList;
                    foreach (TemplateObjectText templateDataContainer in fieldSubList)
                    {
                        // Compound subfield names are matched with ordinal, case-sensitive Equals
                        // and are not exempt for system fields.
                        if (templateDataContainer.FieldName.Equals(fieldName))
                        {
                            return true;
                        }
                    }
                }

                if (designObject is INamedObject &&
                    (designObject as INamedObject).FieldName.Equals(fieldName))
                {
                    //Field names have been added to the manager with this name.
                    //Allow system fields to exist by preventing a collision
                    //when testing for this field name.
                    return !Global.SystemFields.Contains(fieldName);
                }

            }

            if (DesignControl.MasterBoundTemplateID > 0) //Check against variable module template
            {
                // This opens the master bound template from the data store on every check, which
                // can be costly inside the CreateUniqueFieldName loop.
                var moduleTemplate = AppData.DA.Template.Get(DesignControl.MasterBoundTemplateID);
                if (moduleTemplate != null)
                {
                    CardTemplate ct = CardTemplate.Open(moduleTemplate.Name);
                    if (ct.DataFieldManager.DataEntryFieldWithDbNameExists(fieldName))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        internal void Initialize()
        {
            DataFieldManager.Initialize();
        }
    }
}
