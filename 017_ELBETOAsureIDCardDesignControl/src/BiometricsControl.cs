/*
 * Edits the properties of a fingerprint field on a card design: a hosted data-source settings
 * control, three check boxes and a field name. Values the caller sets before display are applied
 * in the Load handler. There the text box can give way to a drop-down of known fingerprint display
 * names, and picking one writes the mapped field name into the hidden text box. When the host
 * dialog closes with OK, the close is cancelled if the name is empty or collides with another
 * field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class BiometricsControl : XtraUserControl, ICancelablePropertiesControl
    {
        /// <summary>
        /// Held until Load, where it seeds the settings control.
        /// </summary>
        private DataSourceProperties m_dataSourceProps = null;
        /// <summary>
        /// First non-empty name assigned through FieldName; keeping this name passes the uniqueness
        /// check on close even though the manager already holds it.
        /// </summary>
        private string m_originalFieldName = string.Empty;

        public BiometricsControl(DataSourceManager dataSourceManager)
        {
            InitializeComponent();
            DataSourceManager   = dataSourceManager;
        }

        #region internal properties

        internal DataSourceManager DataSourceManager
        {
            get { return this.dbFieldSettingsControl1.DataSourceManager; }
            set { this.dbFieldSettingsControl1.DataSourceManager = value; }
        }

        /// <summary>
        /// The setter only stores the value for Load, while the getter reads the settings control's
        /// current state rather than the stored field.
        /// </summary>
        internal DataSourceProperties DataSourceProps
        {
            get { return this.dbFieldSettingsControl1.GetDataSourceProperties(); }
            set { m_dataSourceProps = value; }
        }

        internal bool NonPrintable
        {
            get { return nonPrintableCheckEdit.Checked; }
            set { nonPrintableCheckEdit.Checked = value; }
        }

        internal bool Mandatory
        {
            get { return mandatoryEntryCheckEdit.Checked; }
            set { mandatoryEntryCheckEdit.Checked = value; }
        }

        internal bool IsReadOnly
        {
            get { return readOnlyCheckEdit.Checked; }
            set { readOnlyCheckEdit.Checked = value; }
        }

        /// <summary>
        /// The hidden text box stays the value read on close even when the combo box is shown
        /// instead.
        /// </summary>
        internal string FieldName
        {
            get { return fieldNameTextEdit.Text; }
            set
            {
                fieldNameTextEdit.Text  = value;

                if (m_originalFieldName.Length == 0)
                    m_originalFieldName = value;
            }
        }

        #endregion

        #region IPropertiesControl Members

        public bool UsesCloneDataSource { get; set; }

        public string PropertyCaption
        {
            get { return Properties.Resources.PropertyCaptionImage; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public IButtonControl AcceptButton
        {
            get { return okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return cancelButton; }
        }

        /// <summary>
        /// Example: original name Finger1 left unchanged passes. An empty name, or one changed to a
        /// name the manager already contains, shows a warning, reselects the text and sets Cancel
        /// so the dialog stays open. Only an OK result is checked.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            if ((sender as Form).DialogResult == DialogResult.OK)
            {
                if ((this.fieldNameTextEdit.Text.Length == 0)                                        ||
                    (!this.fieldNameTextEdit.Text.Equals(this.m_originalFieldName)                  && 
                     this.DataSourceManager.ContainsFieldWithName(this.fieldNameTextEdit.Text) == true))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.FieldNameChangeWarning,
                                                               Properties.Resources.WarningDialogCaption,
                                                               MessageBoxButtons.OK,
                                                               MessageBoxIcon.Warning);
                    this.fieldNameTextEdit.Focus();
                    this.fieldNameTextEdit.SelectAll();
                    e.Cancel = true;
                }
            }
        }

        #endregion

        // Can't do this in the constructor because it sets up the DataSourceProperties 
        // based on client data which might be wrong.
        private void BiometricsControl_Load(object sender, EventArgs e)
        {
            // The current field name and the fingerprint type reach the settings control before
            // PopulateControl reads the stored properties.
            this.dbFieldSettingsControl1.RestrictedClonedFieldName  = this.FieldName;
            this.dbFieldSettingsControl1.CloneFieldType             = DataFieldType.OEMFingerprint;
            this.dbFieldSettingsControl1.PopulateControl(m_dataSourceProps);

            // Keys are display names; the values are the field names written back on selection.
            List<string> fingerprintComboBoxItems = new List<string>(DataFieldDisplayNameManager.OemFingerprintFieldList.Keys);

            if (fingerprintComboBoxItems.Count > 0)
            {
                this.fieldNameComboBox.Properties.Items.AddRange(fingerprintComboBoxItems);
                this.fieldNameComboBox.Visible              = true;
                this.fieldNameTextEdit.Visible              = false;

                string displayName                          = DataFieldDisplayNameManager.GetFieldDisplayName(FieldName);

                // Selecting the match fires SelectedIndexChanged, which rewrites the text box with
                // the mapped name; an unknown name is cleared instead, so the empty-name check on
                // OK makes the user pick one.
                if (fingerprintComboBoxItems.Contains(displayName))
                    this.fieldNameComboBox.SelectedItem     = displayName;
                else
                    this.fieldNameTextEdit.Text             = string.Empty;
            }
        }

        private void fieldNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection empties the text box.
            this.fieldNameTextEdit.Text = this.fieldNameComboBox.SelectedItem != null ? DataFieldDisplayNameManager.OemFingerprintFieldList[this.fieldNameComboBox.SelectedItem as string] : string.Empty;
        }
    }
}
