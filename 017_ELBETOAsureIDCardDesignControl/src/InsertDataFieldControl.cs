/*
 * Hosts an editor for one data field's properties: a name, a type radio group, unique, read-only
 * and mandatory flags, a font link, and a type-specific settings control swapped in beneath them.
 * The constructor copies the incoming DataFieldProperties into a working copy, and the FieldType
 * setter builds the matching child control, which the update helpers and IsAutoIncrementField then
 * read. Name, checkbox and type handlers write edits into the working copy as they happen. The
 * original properties are overwritten only in PropertiesDialogClosing, when the host form closes
 * with OK and the name passes validation. Read-only and non-printable status events from the child
 * are relayed upward.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.CardDesign.Control
{
	#region Public Classes

	public partial class InsertDataFieldControl : DevExpress.XtraEditors.XtraUserControl, ICancelablePropertiesControl, IChangableNonPrintableStatus
	{
        #region Members
        private DataSourceManager m_dataSourceManager;
        /// <summary>
        /// Names a renamed field may not take unless they also appear in m_allowedFieldNameList;
        /// checked in PropertiesDialogClosing.
        /// </summary>
        private List<string> m_restrictedFieldNameList;
		/// <summary>
		/// Names accepted on close even when they are restricted or already present in the data
		/// source.
		/// </summary>
		private List<string> m_allowedFieldNameList;
		/// <summary>
		/// Caller's hint that a numeric sequence field exists; when false, LoadDataFieldControl
		/// scans the data field manager itself.
		/// </summary>
		private bool m_numberSequenceExists;			
        private bool m_shownFromCompoundFieldDialog;
        /// <summary>
        /// Font values edited through the font link; name, height and color are declared further
        /// down. They reach the original properties only on OK.
        /// </summary>
        private System.Drawing.FontStyle m_ownFontStyle;
        /// <summary>
        /// Taken from the current child control each time one is loaded and exposed through
        /// AcceptButton and CancelButton.
        /// </summary>
        private IButtonControl m_acceptButton;
        private IButtonControl m_cancelButton;
        /// <summary>
        /// Holds the type-specific settings control currently shown; LoadDataFieldControl replaces
        /// it whenever the field type changes.
        /// </summary>
        private IDataControl prevDataControl;       
		/// <summary>
		/// Radio group indexes; they must match the order in which the constructor adds the five
		/// type items.
		/// </summary>
		private const int DATA_FIELD_INDEX	  = 0;
		private const int LIST_FIELD_INDEX	  = 1;
		private const int DATE_FIELD_INDEX	  = 2;
		private const int BOOLEAN_FIELD_INDEX = 3;
		private const int NUMBER_FIELD_INDEX  = 4;
        #endregion Members

        /// <summary>
        /// Raised with the child's own sender and arguments when the current child reports a
        /// non-printable status change.
        /// </summary>
        public event EventHandler<NonPrintableStatusChangedEventArgs> NonPrintableStatusChanged;
        #region Constructors

        /// <summary>
        /// Overload with no restricted or allowed names and no known number sequence.
        /// </summary>
        public InsertDataFieldControl
		(
            DataSourceManager  dataSourceManager,
			DataFieldProperties dataFieldProps,
			bool shownFromCompoundFieldDialog
		)
		: this( dataSourceManager, dataFieldProps, shownFromCompoundFieldDialog, new List<string>( 0 ), new List<string>( 0 ), false )
		{
		}

		public InsertDataFieldControl
		(
            DataSourceManager dataSourceManager,
			DataFieldProperties dataFieldProps,
			bool shownFromCompoundFieldDialog,
			List<string> restrictedFieldNames,
			List<string> allowedFieldNames,
			bool numberFieldAlreadyExists
		)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Added in the same order as the *_FIELD_INDEX constants so FieldType's index mapping
			// holds; they must exist before FieldType is set below.
			this.fieldTypeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("", Resources.DataFieldTypeText),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("", Resources.DataFieldTypeList),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("", Resources.DataFieldTypeDate),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("", Resources.DataFieldTypeBoolean),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("", Resources.DataFieldTypeNumeric)});

            this.DataSourceManager = dataSourceManager;
			// Setting the original also copies it into the working properties, which every later
			// setter and handler modifies.
			this.OriginalDataFieldProperties = dataFieldProps;
            this.ShownFromCompoundFieldDialog = shownFromCompoundFieldDialog;
            this.RestrictedFieldNameList = restrictedFieldNames;
			this.AllowedFieldNameList = allowedFieldNames;
            // Set before FieldType so the child created by the FieldType setter starts with this
            // read-only state. The checkbox handler runs here while prevDataControl is still null,
            // so only the working copy is touched.
            this.IsReadOnlyField = dataFieldProps.IsReadOnlyField;
			this.NumberSequenceExists = numberFieldAlreadyExists;
            this.FieldName = dataFieldProps.TemplateObjectFieldName;
			// Selects the radio item and calls LoadDataFieldControl, which creates
			// prevDataControl; the two update calls and the condition below dereference it.
			this.FieldType = dataFieldProps.FieldType;
			this.IsUniqueField = dataFieldProps.IsUnique;
            this.IsMandatory = dataFieldProps.IsMandatory;
            this.OwnFontStyle = dataFieldProps.FontStyle;
            this.OwnFontName = dataFieldProps.FontName;
            this.OwnFontHeight = dataFieldProps.FontHeight;
            this.OwnFontColor = dataFieldProps.FontColor;
            // Must follow FieldType because it reads the child's SuppportsUnique and, for numeric
            // fields, its auto-increment flag.
            UpdateUniqueCheckboxAndFieldTypeControls();
            UpdateReadOnlyAndMandatoryFieldControls();
            // Attached only after the initial type is applied, so selecting the starting radio
            // item does not call ResetDefaults and wipe the loaded settings.
            this.fieldTypeRadioGroup.Properties.SelectedIndexChanged += new EventHandler(this.fieldTypeRadioGroup_Properties_SelectedIndexChanged);
            // When display-name lists are in use and the child's data source name differs from
            // that literal, the name is chosen from a non-editable combo box of display names.
            if (prevDataControl.DataFieldProps.DataSourceName != "#NEW#TEMPLATE#" && DataFieldDisplayNameManager.UsingDataFieldLists)
            {
                foreach (string key in DataFieldDisplayNameManager.OemDataFieldList.Keys)
                {
                    fieldNameComboBox.Properties.Items.Add(key);
                }
                fieldNameComboBox.Visible = true;
                // Maps the stored internal name to a display name; selecting a matching key fires
                // fieldNameComboBox_SelectedIndexChanged, which writes the internal name back into
                // nameTextEdit.
                String displayName = DataFieldDisplayNameManager.GetFieldDisplayName(FieldName);
                if (DataFieldDisplayNameManager.OemDataFieldList.Keys.Contains(displayName))
                {
                    fieldNameComboBox.SelectedItem = displayName;
                }
                else
                {
                    // An unmatched name is cleared, and PropertiesDialogClosing rejects an empty
                    // name, so a name must be supplied before OK succeeds.
                    nameTextEdit.Text = string.Empty;
                }
            }
        }
        #endregion Constructors

        #region Properties
        internal DataSourceManager DataSourceManager
		{
			get { return m_dataSourceManager; }
			set { m_dataSourceManager = value; }
		}

        /// <summary>
        /// Caption returned by PropertyCaption until a caller replaces it.
        /// </summary>
        private string _propertyCaption = Resources.PropertyCaptionAdvancedDataOptions;

        private DataFieldProperties m_originalDataFieldProperties = new DataFieldProperties();
        internal DataFieldProperties OriginalDataFieldProperties
        {
            get
            {
                return this.m_originalDataFieldProperties;
            }
            set
            {
                // Edits then go to the working instance, and the original stays as given until
                // PropertiesDialogClosing.
                this.m_originalDataFieldProperties = value;
                this.m_originalDataFieldProperties.CopyProperties(ref m_workingDataFieldProperties);
            }
        }

        private DataFieldProperties m_workingDataFieldProperties = new DataFieldProperties();
        internal DataFieldProperties WorkingDataFieldProperties
        {
            get
            {
                return this.m_workingDataFieldProperties;
            }
            private set
            {
                this.m_workingDataFieldProperties = value;
            }
        }

		/// <summary>
		/// Derived from the radio selection rather than stored; any index outside 0 to 4, such as
		/// -1 with nothing selected, reads as a text field.
		/// </summary>
		internal DataFieldType FieldType
		{
			get
			{
				switch( this.fieldTypeRadioGroup.SelectedIndex )
				{
				case DATA_FIELD_INDEX:
					return DataFieldType.DataTextField;
				case LIST_FIELD_INDEX:
					return DataFieldType.DataListField;
				case DATE_FIELD_INDEX:
					return DataFieldType.DataDateField;
				case BOOLEAN_FIELD_INDEX:
					return DataFieldType.DataBooleanField;
				case NUMBER_FIELD_INDEX:
					return DataFieldType.DataNumericField;
				default:
					return DataFieldType.DataTextField;
				}
			}
			set
			{
                // The working copy keeps the exact value, including DataNumericSequenceField, and
                // its supported DB types follow that value.
                this.WorkingDataFieldProperties.FieldType = value;
                this.WorkingDataFieldProperties.DataSourceProps.SupportedDbTypes = DataSourceProperties.GetSupportedDbTypesForFieldType(value);

                switch ( this.WorkingDataFieldProperties.FieldType )
				{
				case DataFieldType.DataTextField:
					this.fieldTypeRadioGroup.SelectedIndex = DATA_FIELD_INDEX; break;
				case DataFieldType.DataListField:
					this.fieldTypeRadioGroup.SelectedIndex = LIST_FIELD_INDEX; break;
				case DataFieldType.DataDateField:
					this.fieldTypeRadioGroup.SelectedIndex = DATE_FIELD_INDEX; break;
				case DataFieldType.DataBooleanField:
					this.fieldTypeRadioGroup.SelectedIndex = BOOLEAN_FIELD_INDEX; break;
				// Sequence and plain numeric share one index, so reading FieldType back afterwards
				// yields DataNumericField.
				case DataFieldType.DataNumericSequenceField:
				case DataFieldType.DataNumericField:
					this.fieldTypeRadioGroup.SelectedIndex = NUMBER_FIELD_INDEX; break;
				}

                // Rebuilds the child for the new type; the radio handler is not attached during
                // construction, so this is the only reload then.
                this.LoadDataFieldControl();
			}
		}

		/// <summary>
		/// Backed directly by the text box; setting it fires nameTextEdit_EditValueChanged, which
		/// mirrors the text into the working properties.
		/// </summary>
		internal string FieldName
		{
			get { return this.nameTextEdit.Text; }
			set { this.nameTextEdit.Text = value; }
		}

		internal List<string> RestrictedFieldNameList
		{
			get { return this.m_restrictedFieldNameList; }
			set { this.m_restrictedFieldNameList = value; }
		}

		internal List<string> AllowedFieldNameList
		{
			get { return this.m_allowedFieldNameList; }
			set { this.m_allowedFieldNameList = value; }
		}

		/// <summary>
		/// These three wrap checkboxes; setting them fires the CheckedChanged handlers whenever
		/// those are attached.
		/// </summary>
		internal bool IsUniqueField
		{
			get { return this.uniqueFieldCheckEdit.Checked; }
			set { this.uniqueFieldCheckEdit.Checked = value; }
		}

        internal bool IsReadOnlyField
        {
            get { return this.readOnlyFieldCheckEdit.Checked; }
            set { this.readOnlyFieldCheckEdit.Checked = value; }
        }

        internal bool IsMandatory
        {
            get { return this.mandatoryFieldCheckEdit.Checked; }
            set { this.mandatoryFieldCheckEdit.Checked = value; }
        }

        internal string OwnFontName
        {
            get { return this.m_ownFontName; }
            set { this.m_ownFontName = value; }
        }

        internal float OwnFontHeight
        {
            get { return this.m_ownFontHeight; }
            set { this.m_ownFontHeight = value; }
        }

        internal System.Drawing.FontStyle OwnFontStyle
        {
            get { return this.m_ownFontStyle; }
            set { this.m_ownFontStyle = value; }
        }

        internal Color OwnFontColor
        {
            get { return this.m_ownFontColor; }
            set { this.m_ownFontColor = value; }
        }

        /// <summary>
        /// The options group's visibility follows this flag, and LoadDataFieldControl positions the
        /// child to match.
        /// </summary>
        internal bool ShownFromCompoundFieldDialog
        {
            get { return this.m_shownFromCompoundFieldDialog; }
            set
            {
                m_shownFromCompoundFieldDialog = value;
                this.fieldOptionsGroupControl.Visible = value;
            }
        }

        /// <summary>
        /// True only for numeric fields whose child, a NumberFieldSettingsControl, reports
        /// auto-increment; false while no child is loaded.
        /// </summary>
        private bool IsAutoIncrementField
        {
            get
            {
                return (prevDataControl != null) && ((this.FieldType == DataFieldType.DataNumericField)
                        && ((prevDataControl as NumberFieldSettingsControl).IsAutoIncrementField));
            }
        }

        internal bool NumberSequenceExists
		{
			get { return this.m_numberSequenceExists; }
			set { this.m_numberSequenceExists = value; }
		}
		#endregion Properties

		#region Methods

        /// <summary>
        /// The type can change only if the original data source allows modifications. Unique is
        /// cleared and disabled when the child lacks support; otherwise it is enabled only when
        /// modifications are allowed and the field is not auto-increment, so an auto-increment
        /// numeric field gets a disabled box that keeps its checked state.
        /// </summary>
        private void UpdateUniqueCheckboxAndFieldTypeControls()
        {
            this.fieldTypeRadioGroup.Enabled = OriginalDataFieldProperties.DataSourceProps.AllowModifications;

            if (!this.prevDataControl.SuppportsUnique)
            {
                // Unchecking fires uniqueFieldCheckEdit_CheckedChanged, so the working IsUnique
                // becomes false as well.
                this.uniqueFieldCheckEdit.Enabled = false;
                this.uniqueFieldCheckEdit.Checked = false;
            }
            else
            {
                this.uniqueFieldCheckEdit.Enabled = OriginalDataFieldProperties.DataSourceProps.AllowModifications
                    && !this.IsAutoIncrementField;
            }
        }

        private void LoadDataFieldControl()
        {
            if (this.prevDataControl != null)
            {
                // Handlers come off the outgoing child so a discarded control no longer calls back
                // into this one.
                if (this.prevDataControl is IChangableReadOnlyStatus)
                {
                    (this.prevDataControl as IChangableReadOnlyStatus).ReadOnlyStatusChanged -= new EventHandler<ReadOnlyStatusEventArgs>(dataControl_ReadOnlyStatusChanged);
                }

                if (this.prevDataControl is IChangableNonPrintableStatus)
                {
                    (this.prevDataControl as IChangableNonPrintableStatus).NonPrintableStatusChanged -= new EventHandler<NonPrintableStatusChangedEventArgs>(dataControl_NonPrintableStatusChanged);
                }

                this.Controls.Remove(this.prevDataControl.PropertyControl);
                this.prevDataControl = null;
            }

            IDataControl currentDataControl = null;

            // Chosen from the radio-derived type, so sequence fields land in
            // NumberFieldSettingsControl; every child is built on the same
            // WorkingDataFieldProperties instance.
            switch (this.FieldType)
            {
            case DataFieldType.DataTextField:
                currentDataControl = new TextFieldSettingsControl(this.DataSourceManager, this.WorkingDataFieldProperties);
                break;
            case DataFieldType.DataBooleanField:
                currentDataControl = new BooleanFieldPropertiesControl(this.DataSourceManager, this.WorkingDataFieldProperties);
                break;
            case DataFieldType.DataListField:
                currentDataControl = new ListFieldSettingControl(this.DataSourceManager, this.WorkingDataFieldProperties);
                break;
            case DataFieldType.DataDateField:
                currentDataControl = new DateTimeSettingControl(this.DataSourceManager, this.WorkingDataFieldProperties);
                break;
            case DataFieldType.DataNumericField:
            case DataFieldType.DataNumericSequenceField:
                currentDataControl = new NumberFieldSettingsControl(this.DataSourceManager, this.WorkingDataFieldProperties);
                break;
            }

            if (currentDataControl != null)
            {
                this.m_acceptButton = currentDataControl.AcceptButton;
                this.m_cancelButton = currentDataControl.CancelButton;

                // Provisional; UpdateUniqueCheckboxAndFieldTypeControls may further restrict this
                // after the load.
                this.uniqueFieldCheckEdit.Enabled = currentDataControl.SuppportsUnique;

                // If the calling code has already determined whether a number sequence exists, use the incoming
                // value.  However, if it doesn't exist, attempt to discover here just in case it's a bad value
                // being passed in from the caller.
                currentDataControl.NumberSequenceExists = this.NumberSequenceExists;
                if (!this.NumberSequenceExists)
                {
                    // Only the first FieldNum64 flagged IsSequence is needed to mark the sequence
                    // as existing.
                    foreach( ITemplateField templateField in this.DataSourceManager.DataFieldManager )
                    {
                        if( templateField is FieldNum64 && ((FieldNum64) templateField).IsSequence )
                        {
                            currentDataControl.NumberSequenceExists = true;
                            break;
                        }
                    }
                }

                // The child starts with the current read-only checkbox state.
                currentDataControl.ReadOnlyStatus = IsReadOnlyField;
                if (currentDataControl is IChangableReadOnlyStatus)
                {
                    (currentDataControl as IChangableReadOnlyStatus).ReadOnlyStatusChanged += new EventHandler<ReadOnlyStatusEventArgs>(dataControl_ReadOnlyStatusChanged);
                }

                if (currentDataControl is IChangableNonPrintableStatus)
                {
                    (currentDataControl as IChangableNonPrintableStatus).NonPrintableStatusChanged += new EventHandler<NonPrintableStatusChangedEventArgs>(dataControl_NonPrintableStatusChanged);
                }

                // Masking can be toggled only outside the compound field dialog.
                if (currentDataControl is ISupportsDataFieldMasking)
                {
                    (currentDataControl as ISupportsDataFieldMasking).EnableMaskFieldCheckbox = !this.ShownFromCompoundFieldDialog;
                }

                // In the compound dialog the options group is visible, so the child goes beneath
                // it; otherwise the group is hidden and the child takes its top-left corner.
                if (this.ShownFromCompoundFieldDialog)
                {
                    currentDataControl.PropertyControl.Location = new Point(this.fieldOptionsGroupControl.Left, this.fieldOptionsGroupControl.Top + this.fieldOptionsGroupControl.Bottom + 2);
                }
                else
                {
                    currentDataControl.PropertyControl.Location = new Point(this.fieldOptionsGroupControl.Left, this.fieldOptionsGroupControl.Top);
                }
                // Sizes this control one pixel past the child; a child 300 wide whose bottom is at
                // 250 gives 301 by 251.
                this.Height = currentDataControl.PropertyControl.Bottom + 1;
                //Update width to include properties screen width
                this.Width = currentDataControl.PropertyControl.Width + 1;

                this.Controls.Add(currentDataControl.PropertyControl);

                // The host form's client area is resized because each field type's child has a
                // different size.
                if (this.ParentForm != null)
                {
                    this.ParentForm.ClientSize = this.Size;
                    this.ParentForm.Refresh();
                }

                prevDataControl = currentDataControl;
            }
        }

        private void UpdateReadOnlyAndMandatoryFieldControls()
        {
            if (prevDataControl != null)
            {
                bool isAutoIncrementField = this.IsAutoIncrementField;

                // Detached so the programmatic changes below neither toggle the other box's
                // Enabled state nor push read-only to the child.
                this.mandatoryFieldCheckEdit.CheckedChanged -= new EventHandler(mandatoryFieldCheckEdit_CheckedChanged);
                this.readOnlyFieldCheckEdit.CheckedChanged -= new EventHandler(readOnlyFieldCheckEdit_CheckedChanged);

                // Auto-increment fields are forced read-only and not mandatory; the working copy
                // is updated directly since the handlers are off.
                if (isAutoIncrementField)
                {
                    this.IsMandatory = this.mandatoryFieldCheckEdit.Checked = false;
                    this.WorkingDataFieldProperties.IsMandatory = this.mandatoryFieldCheckEdit.Checked;

                    this.IsReadOnlyField = this.readOnlyFieldCheckEdit.Checked = true;
                    this.WorkingDataFieldProperties.IsReadOnlyField = this.readOnlyFieldCheckEdit.Checked;
                }

                // Mandatory and read-only exclude each other: each box is enabled only when the
                // other is clear and the field is not auto-increment. With read-only checked and
                // mandatory clear, mandatory is disabled and read-only stays enabled.
                this.mandatoryFieldCheckEdit.Enabled = !isAutoIncrementField && !this.IsReadOnlyField;
                this.readOnlyFieldCheckEdit.Enabled = !isAutoIncrementField && !this.IsMandatory;
                this.mandatoryFieldCheckEdit.CheckedChanged += new EventHandler(mandatoryFieldCheckEdit_CheckedChanged);
                this.readOnlyFieldCheckEdit.CheckedChanged += new EventHandler(readOnlyFieldCheckEdit_CheckedChanged);
            }
        }

        /// <summary>
        /// Acts only in the compound dialog: warns when an auto-increment field's read-only box is
        /// unchecked, then re-applies the unique and read-only/mandatory rules, which force that
        /// field back to read-only.
        /// </summary>
        void dataControl_ReadOnlyStatusChanged(object sender, ReadOnlyStatusEventArgs e)
        {
            if (this.ShownFromCompoundFieldDialog)
            {
                if (this.IsAutoIncrementField && !this.readOnlyFieldCheckEdit.Checked)
                    XtraMessageBox.Show(Resources.NumberSequenceReadOnlyWarning, Resources.WarningDialogCaption,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                UpdateUniqueCheckboxAndFieldTypeControls();
                UpdateReadOnlyAndMandatoryFieldControls();
            }
        }

        /// <summary>
        /// Re-raises to this control's subscribers, keeping the child as sender.
        /// </summary>
        void dataControl_NonPrintableStatusChanged(object sender, NonPrintableStatusChangedEventArgs e)
        {
            if(NonPrintableStatusChanged != null)
            {
                NonPrintableStatusChanged(sender, e);
            }
        }
		#endregion Methods

        #region ICancelablePropertiesControl Members

        public string PropertyCaption
        {
            get
            {
                return this._propertyCaption;
            }
            set
            {
                this._propertyCaption = value;
            }
        }

        /// <summary>
        /// The whole control, child included, is the panel the host dialog shows.
        /// </summary>
        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
		}

        /// <summary>
        /// Returns whatever the current child supplied in LoadDataFieldControl.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return m_acceptButton; }
		}

        public IButtonControl CancelButton
        {
            get { return m_cancelButton; }
        }

        /// <summary>
        /// Defaults that the constructor overwrites from the incoming properties.
        /// </summary>
        private string m_ownFontName = String.Empty;
        private float m_ownFontHeight = 12f;
        private Color m_ownFontColor = Color.Black;

        #endregion

		/// <summary>
		/// Runs only when the form closes with OK; any other result leaves the original properties
		/// untouched. The child validates first and may cancel the close.
		/// </summary>
		public void PropertiesDialogClosing( object sender, FormClosingEventArgs e )
		{
			if( ( sender as Form ).DialogResult == DialogResult.OK )
			{
                if (this.prevDataControl != null)                
                {
                    prevDataControl.PropertiesDialogClosing(sender, e);
                    if (e.Cancel)
                        return;
                }
                // Worked case for the check below: original name "A", typed "B" that the data
                // source already contains and the allowed list lacks, gives the warning; typing
                // "A" back is accepted even though it exists.
                string fieldName = this.nameTextEdit.Text;

                // If the name of the field changed from the original settings and meets one of the "invalid name" conditions
                // then warn the operator and cancel closing of the properties dialog.
                //
                // The check if the name was changed from the original usually works, but doesn't always work when a field
                // was selected and the name is then changed twice in between showing the properties for that field (the cancel
                // doesn't always save the last name change).  In this situation, even if the name was changed back to the
                // original name we want to ensure that it's saved correctly.  Also, allow any value to be set if the field
                // name was explicitly allowed via the constructor.
                if (fieldName.Length == 0 ||
                    (!fieldName.Equals(this.m_originalDataFieldProperties.TemplateObjectFieldName) &&
                        !this.AllowedFieldNameList.Contains(fieldName) &&
                        (this.RestrictedFieldNameList.Contains(fieldName) || this.DataSourceManager.ContainsFieldWithName(fieldName))))
				{
                    XtraMessageBox.Show(Resources.FieldNameChangeWarning, Resources.WarningDialogCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    
                    // Focus and selection let the user retype at once; setting Cancel keeps the
                    // dialog open.
                    this.nameTextEdit.Focus();
                    this.nameTextEdit.SelectAll();
                    e.Cancel = true;
					return;
				}
				
                // The child's settings are copied into the original first and the values owned by
                // this control then overwrite them; the reverse order would lose the name, type
                // and flag edits.
                prevDataControl.DataFieldProps.CopyProperties(ref m_originalDataFieldProperties);

                this.OriginalDataFieldProperties.TemplateObjectFieldName           = this.FieldName;
                this.OriginalDataFieldProperties.FieldType      = this.FieldType;
                this.OriginalDataFieldProperties.IsUnique       = this.IsUniqueField;
                this.OriginalDataFieldProperties.IsReadOnlyField = this.IsReadOnlyField;
                this.OriginalDataFieldProperties.IsMandatory = this.IsMandatory;

                // Individual font settings are switched on whenever OK is accepted, even if the
                // font link was never used.
                this.OriginalDataFieldProperties.UseIndividualFontSettings = true;
                this.OriginalDataFieldProperties.FontStyle = this.OwnFontStyle;
                this.OriginalDataFieldProperties.FontName = this.OwnFontName;
                this.OriginalDataFieldProperties.FontHeight = this.OwnFontHeight;
                this.OriginalDataFieldProperties.FontColor = this.OwnFontColor;
			}
		}		

        /// <summary>
        /// Switching type updates the working type and DB types, resets working defaults, then
        /// rebuilds the child and re-applies the rules, so settings made for the previous type are
        /// dropped.
        /// </summary>
        private void fieldTypeRadioGroup_Properties_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.WorkingDataFieldProperties.FieldType = this.FieldType;
            this.WorkingDataFieldProperties.DataSourceProps.SupportedDbTypes = DataSourceProperties.GetSupportedDbTypesForFieldType(this.FieldType);
            this.WorkingDataFieldProperties.ResetDefaults();
            this.LoadDataFieldControl();
            this.UpdateUniqueCheckboxAndFieldTypeControls();
            this.UpdateReadOnlyAndMandatoryFieldControls();
        }

        /// <summary>
        /// Keeps the working name in step with every edit, including ones set in code.
        /// </summary>
        private void nameTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            this.WorkingDataFieldProperties.TemplateObjectFieldName = this.nameTextEdit.Text;
        }

        private void uniqueFieldCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.WorkingDataFieldProperties.IsUnique = this.IsUniqueField;
        }

        /// <summary>
        /// Pushes read-only to the working copy and to the child, and disables mandatory while
        /// read-only is checked.
        /// </summary>
        private void readOnlyFieldCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.WorkingDataFieldProperties.IsReadOnlyField = this.IsReadOnlyField;
            if (this.prevDataControl != null)
            {
                this.prevDataControl.ReadOnlyStatus = this.IsReadOnlyField;
            }

            this.mandatoryFieldCheckEdit.Enabled = !this.IsReadOnlyField;
        }

        /// <summary>
        /// Counterpart of the read-only handler: read-only is disabled while mandatory is checked.
        /// </summary>
        private void mandatoryFieldCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.WorkingDataFieldProperties.IsMandatory = this.IsMandatory;
            this.readOnlyFieldCheckEdit.Enabled = !this.IsMandatory;
        }

        /// <summary>
        /// Opens a font dialog seeded with the current values and copies them back only on OK; both
        /// objects are disposed afterwards.
        /// </summary>
        private void fontHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            using (FontSelectionControl fontSelectionControl = new FontSelectionControl())
            {
                fontSelectionControl.FontStyle = this.OwnFontStyle;
                fontSelectionControl.FontName = this.OwnFontName;
                fontSelectionControl.FontHeight = this.OwnFontHeight;
                fontSelectionControl.FontColor = this.OwnFontColor;
                using (PropertiesDialog dlgFontSelection = new PropertiesDialog(fontSelectionControl))
                {
                    if (dlgFontSelection.ShowDialog(this) == DialogResult.OK)
                    {
                        this.OwnFontStyle = fontSelectionControl.FontStyle;
                        this.OwnFontName = fontSelectionControl.FontName;
                        this.OwnFontHeight = fontSelectionControl.FontHeight;
                        this.OwnFontColor = fontSelectionControl.FontColor;
                    }
                }
            }
        }

        /// <summary>
        /// Converts the chosen display name to its internal name; assigning the text box also
        /// updates the working name via nameTextEdit_EditValueChanged.
        /// </summary>
        private void fieldNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.nameTextEdit.Text = DataFieldDisplayNameManager.GetInternalFieldName(fieldNameComboBox.SelectedItem as string);
        }
	}
	#endregion Public Classes
}
