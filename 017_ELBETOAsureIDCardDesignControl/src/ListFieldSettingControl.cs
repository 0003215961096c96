/*
 * Edits the properties of a list-type data field: a live-link binding, a dynamic list source whose
 * entries fill the default-value dropdown, prefix and suffix settings, and whether an empty pick
 * is allowed. Assigning DataFieldProps pushes the properties into the child controls and rebuilds
 * the dropdown. When the host form closes with OK, the key field types of the two sources are
 * compared, and a mismatch blocks the close. Unless the close is cancelled, a new
 * DataFieldProperties is built from the child controls and replaces the old one. The dropdown
 * shows display texts while the stored default is the matching key, so several methods load the
 * dynamic list again to map between the two.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.CardDesign.Control.Properties;

namespace ELBETO.AsureID.CardDesign.Control
{
	public partial class ListFieldSettingControl : XtraUserControl, IDataControl, ICancelablePropertiesControl, IPropertiesControl
	{
        /// <summary>
        /// Backing field for DataFieldProps; PopulateDataField replaces it with a new object rather
        /// than editing it.
        /// </summary>
        private DataFieldProperties            m_dataFieldProps = null;

		/// <summary>
		/// Both child controls get the manager before DataFieldProps is assigned, because that
		/// setter runs PopulateControl, which reads DataSourceManager.DataFieldManager to load the
		/// dynamic list.
		/// </summary>
		public ListFieldSettingControl(DataSourceManager dataSourceManager, DataFieldProperties dataFieldProps) : this()
        {
            this.dbFieldSettingsControl1.DataSourceManager = dataSourceManager;
            this.dynamicListSettingsControl.DataSourceManager = dataSourceManager;
            this.DataFieldProps = dataFieldProps;
        }

        public ListFieldSettingControl()
        {
            InitializeComponent();
            // The dynamic list group reuses DBFieldSettingsControl, so its title and key-field
            // label are replaced here with list-specific resource texts.
            this.dynamicListSettingsControl.ControlTitle = Resources.DynamicListDataSource;
            this.dynamicListSettingsControl.DataFieldLabelText = Resources.DynamicListKeyField;
        }

        public event EventHandler<DataControlClosedEventArgs> CloseButtonPressed;

        /// <summary>
        /// Reads and writes only the live-link control's manager; the dynamic list control gets its
        /// manager only in the two-argument constructor.
        /// </summary>
        internal DataSourceManager DataSourceManager
        {
            get
            {
                return this.dbFieldSettingsControl1.DataSourceManager;
            }
            set
            {
                this.dbFieldSettingsControl1.DataSourceManager = value;
            }
        }

		#region Dynamic list logic

		/// <summary>
		/// Rebuilds the dropdown from the current dynamic list source: the empty-pick placeholder
		/// comes first when allowed, then the list's display values.
		/// </summary>
		private void RepopulateDefaultList()
		{
            // A placeholder selected earlier is cleared once empty picks are turned off, so it
            // cannot remain the selection after the items are rebuilt.
            if (!this.picklistAllowNullCheckEdit.Checked && this.defaultValueComboBox.SelectedItem != null && ELBETO.AsureID.Core.Properties.Resources.PicklistNullValue.Equals(this.defaultValueComboBox.SelectedItem))
            {
                this.defaultValueComboBox.SelectedItem = null;
            }

            this.defaultValueComboBox.Properties.Items.Clear();

            DynamicFieldListInfo fieldListInfo = 
                DataSourceProperties.AssignDynamicListDataSourceProps (
                    this.DataSourceManager.DataFieldManager,
                    this.dynamicListSettingsControl.GetDataSourceProperties ());

            if (this.picklistAllowNullCheckEdit.Checked)
            {
                this.defaultValueComboBox.Properties.Items.Add(ELBETO.AsureID.Core.Properties.Resources.PicklistNullValue);
            }

            // Values are display texts ordered by their string keys, so keys "1", "10", "2" list
            // their texts in that order.
            foreach (string listItem in fieldListInfo.DynamicList.Values)
            {
                this.defaultValueComboBox.Properties.Items.Add(listItem);
            }

		}

        #endregion

        #region Implementation of IPropertiesControl interface

        public DataFieldProperties DataFieldProps
        {
			get { return m_dataFieldProps; }
            // Every assignment refills all child controls, including the one made by
            // PopulateDataField.
            set { m_dataFieldProps = value; PopulateControl(); }
        }

        /// <summary>
        /// Read-only status covers only the default-value dropdown's Enabled state.
        /// </summary>
        public bool ReadOnlyStatus
        {
            get
            {
                return !defaultValueComboBox.Enabled;
            }

            set       
            {
                defaultValueComboBox.Enabled = !value;
            }
        }

        /// <summary>
        /// The setter ignores its value.
        /// </summary>
        public bool NumberSequenceExists { set { } } 

        public bool SuppportsUnique { get { return true; } }

        public string PropertyCaption { get { return ""; } }

        public System.Windows.Forms.Control PropertyControl { get { return this; } }

        public IButtonControl AcceptButton { get { return okButton; } }

        public IButtonControl CancelButton { get { return cancelButton; } }

        /// <summary>
        /// The sender must be a Form. OK with mismatched key types cancels the close; any close
        /// that goes ahead writes the controls back into DataFieldProps.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                if (!this.CheckDataSourceCompatibility())
                {
                    e.Cancel = true;
                }
 
            }

            if (!e.Cancel)
            {
                this.PopulateDataField();
            }
        }

        #endregion

        private void dynamicListSettingsControl_DataSourceChanged(object sender, DataSourceChangedEventArgs e)
        {
            this.RepopulateDefaultList();
        }

        /// <summary>
        /// If the chosen live-link field is itself a list column, the dynamic list source is set to
        /// that column's list table, key and display fields and locked. Otherwise the dynamic list
        /// control is enabled for free choice.
        /// </summary>
        private void dbFieldSettingsControl1_DataSourceChanged(object sender, DataSourceChangedEventArgs e)
        {
            if (DataSourceProperties.IsLiveLinkDataSourceValid (e.DataSource, e.TableName, e.FieldName))
            {
                DataSource.ColumnInfo column = e.DataSource.Tables[e.TableName].Columns[e.FieldName];
                if (column.IsList)
                {
                    DataSourceProperties listProps = new DataSourceProperties(
                        column.ListDataSource.DataSourceName,
                        column.ListTableName,
                        column.ListKeyFieldName,
                        column.ListDisplayFieldName,
                        this.dynamicListSettingsControl.SupportedDbTypes,
                        this.dynamicListSettingsControl.AllowModifications);
                    this.dynamicListSettingsControl.PopulateControl(listProps);
                    this.dynamicListSettingsControl.Enabled = false;
                    // Returning here keeps the dynamic list control disabled; every other path
                    // re-enables it.
                    return;
                }
            }

            this.dynamicListSettingsControl.Enabled = true;
        }

        private void picklistAllowNullCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.RepopulateDefaultList();
        }

        private void Close(DialogResult dialogResult)
        {
            if (this.CloseButtonPressed != null)
            {
                this.CloseButtonPressed(this, new DataControlClosedEventArgs(dialogResult));
            }
        }

        /// <summary>
        /// The dynamic list source and the checkbox are set before RepopulateDefaultList, so the
        /// rebuild reads the new source and includes the placeholder when it is allowed.
        /// </summary>
        private void PopulateControl()
        {
            this.dynamicListSettingsControl.PopulateControl(this.DataFieldProps.ListDynamicDataSource);
            this.dbFieldSettingsControl1.PopulateControl(this.DataFieldProps);
            this.dataPrefixSuffixControl1.PopulateControl(this.DataFieldProps.DataPrefixSuffixProps);
            // A unique field always allows empty picks, whatever PicklistAllowNulls says.
            this.picklistAllowNullCheckEdit.Checked = this.DataFieldProps.IsUnique || this.DataFieldProps.PicklistAllowNulls;
            this.RepopulateDefaultList();
            // A unique field passes null, which selects the placeholder, since the checkbox was
            // forced on above.
            this.SetDefaultValueInDropdown(this.DataFieldProps.IsUnique ? null : this.DataFieldProps.DefaultValue);

            // A unique field locks both the empty-pick option and the default choice.
            if (this.DataFieldProps.IsUnique)
            {
                this.picklistAllowNullCheckEdit.Enabled = false;
                this.defaultValueComboBox.Properties.ReadOnly = true;
            }
        }

        /// <summary>
        /// Builds new properties from the child controls. With no selection the default becomes "".
        /// Otherwise the shown text is mapped back to its key: for list {"A":"Alpha"}, "Alpha"
        /// gives index 0 and default "A". The placeholder is not a list value, so it gives -1 and a
        /// null default.
        /// </summary>
        private void PopulateDataField()
        {
            DataFieldProperties newProps = new DataFieldProperties (
                this.dbFieldSettingsControl1.GetDataSourceProperties(),
                this.dataPrefixSuffixControl1.GetPrefixSuffixProperties(),
                this.DataFieldProps.FieldExistsInCardDatabase,
                this.DataFieldProps.ChildBind);
            newProps.ListDynamicDataSource = this.dynamicListSettingsControl.GetDataSourceProperties ();
            newProps.PicklistAllowNulls = this.picklistAllowNullCheckEdit.Checked;

            if (this.defaultValueComboBox.SelectedItem == null)
            {
                newProps.DefaultValue = "";
            }
            else
            {
                DynamicFieldListInfo fieldListInfo = 
                    DataSourceProperties.AssignDynamicListDataSourceProps (
                        this.DataSourceManager.DataFieldManager,
                        newProps.ListDynamicDataSource);
                int listIndex = fieldListInfo.DynamicList.IndexOfValue(this.defaultValueComboBox.SelectedItem.ToString());
                newProps.DefaultValue = listIndex >= 0 ? fieldListInfo.DynamicList.Keys[listIndex] : null;
            }

            this.DataFieldProps = newProps;
        }

        /// <summary>
        /// Maps a stored key to its display text and selects it only if that text is among the
        /// dropdown items. An unknown key leaves the selection unchanged. Null selects the
        /// placeholder only when empty picks are allowed.
        /// </summary>
        private void SetDefaultValueInDropdown(object defaultValue)
        {
            if (defaultValue != null)
            {
                SortedList<string, string> fieldList = DataSourceProperties.AssignDynamicListDataSourceProps (
                    this.DataSourceManager.DataFieldManager,
                    this.DataFieldProps.ListDynamicDataSource).DynamicList;
                if (fieldList.ContainsKey(defaultValue.ToString()))
                {
                    object displayText = fieldList[defaultValue.ToString()];
                    if (this.defaultValueComboBox.Properties.Items.Contains (displayText))
                    {
                        this.defaultValueComboBox.SelectedItem = fieldList[defaultValue.ToString()];
                    }
                }
            }
            else if (this.picklistAllowNullCheckEdit.Checked) 
            {
                this.defaultValueComboBox.SelectedItem = ELBETO.AsureID.Core.Properties.Resources.PicklistNullValue;
            }
        }

        /// <summary>
        /// Compares key field types only when both source names are set and both are registered in
        /// DataSourceList; in every other case it returns true. A mismatch shows a warning and
        /// returns false.
        /// </summary>
        private bool CheckDataSourceCompatibility()
        {
            DataSourceProperties props = this.dbFieldSettingsControl1.GetDataSourceProperties();
            DataSourceProperties listProps = this.dynamicListSettingsControl.GetDataSourceProperties();
            if (props.DataSourceName != null && listProps.DataSourceName != null && 
                this.DataSourceManager.DataFieldManager.DataSourceList.ContainsKey(props.DataSourceName) && 
                this.DataSourceManager.DataFieldManager.DataSourceList.ContainsKey(listProps.DataSourceName))
            {
                Type type = DynamicFieldListInfo.GetKeyFieldType (
                    this.DataSourceManager.DataFieldManager.DataSourceList[props.DataSourceName], 
					props.TableName, 
					props.FieldName);

                Type listType = DynamicFieldListInfo.GetKeyFieldType (
                    this.DataSourceManager.DataFieldManager.DataSourceList[listProps.DataSourceName], 
					listProps.TableName, 
					listProps.FieldName);

                if (type != listType)
                {
                    XtraMessageBox.Show(Resources.ListDynamicKeyFieldLiveLinkMismatch, Resources.WarningDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// At the ID_TECH_SUITE license level the live-link control is hidden, and the
        /// prefix/suffix panel is stretched from its top down to the bottom of the dynamic list
        /// control.
        /// </summary>
        private void ListFieldSettingControl_Load(object sender, EventArgs e)
        {
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ID_TECH_SUITE)
            {
                dataPrefixSuffixControl1.Top = dbFieldSettingsControl1.Top;
                dataPrefixSuffixControl1.Height = dynamicListSettingsControl.Bottom - dataPrefixSuffixControl1.Top;
                dbFieldSettingsControl1.Visible = false;
            }
        }
	}
}
