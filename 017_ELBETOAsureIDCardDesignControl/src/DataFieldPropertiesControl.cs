/*
 * Edits one data field's settings in a properties dialog: its name, its type, the unique,
 * read-only and mandatory options, and text formatting, which is handed to an embedded
 * TextFormattingControl. Assigning DataFieldProps loads a DataFieldProperties object and syncs the
 * check boxes to it. After that, the check box, radio and combo handlers write straight back into
 * that same object and set PropertiesModified, while the advanced-options dialog can replace the
 * object entirely. ParentFormShown, called once the host form is shown, applies the read-only and
 * mandatory locking rules and fills the display-name combo box. PropertiesDialogClosing checks the
 * name against the DataSourceManager before an OK close may finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using ELBETO.AsureID.Common;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.Linq;
using System.Windows.Forms;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class DataFieldPropertiesControl :
        DevExpress.XtraEditors.XtraUserControl,
        ITextPropertiesControl, ICancelablePropertiesControl
    {
        #region Member Variables

        /// <summary>
        /// Backing object for DataFieldProps. The setter stores the caller's reference, so the
        /// handlers below change the caller's object in place as the user clicks, before OK is
        /// pressed.
        /// </summary>
        private DataFieldProperties m_dataFieldProps = new DataFieldProperties();
        /// <summary>
        /// Holds the first non-empty name given through FieldName. PropertiesDialogClosing uses it
        /// so that keeping a field's existing name is not reported as a duplicate of itself.
        /// </summary>
        private string m_originalFieldName = "";
        /// <summary>
        /// These indexes must match the order in which the constructor adds radio items: Text,
        /// List, Date, Boolean, Numeric. Reordering either side breaks both directions of
        /// FieldType.
        /// </summary>
        private const int DATA_FIELD_INDEX = 0;
        private const int LIST_FIELD_INDEX = 1;
        private const int DATE_FIELD_INDEX = 2;
        private const int BOOLEAN_FIELD_INDEX = 3;
        private const int NUMBER_FIELD_INDEX = 4;
        #endregion

        #region Constructors

        /// <summary>
        /// A null or empty allowableFieldTypes means all five types are allowed. An empty list
        /// passed in is filled in place, so the caller's list ends up holding all five.
        /// </summary>
        public DataFieldPropertiesControl(DataSourceManager dataSourceManager, List<DataFieldType> allowableFieldTypes)
        {
            InitializeComponent();

            if (allowableFieldTypes == null)
                allowableFieldTypes = new List<DataFieldType>(5);

            if (allowableFieldTypes.Count == 0)
            {
                allowableFieldTypes.Add(DataFieldType.Text);
                allowableFieldTypes.Add(DataFieldType.List);
                allowableFieldTypes.Add(DataFieldType.Date);
                allowableFieldTypes.Add(DataFieldType.Boolean);
                allowableFieldTypes.Add(DataFieldType.Numeric);
            }

            // All five items are always added, so the index constants stay valid. A type missing
            // from the allowed list gets a disabled item rather than no item. Every item value is
            // "", so the selection is only ever read by index.
            fieldTypeRadioGroup.Properties.Items.AddRange(new RadioGroupItem[]{
                new RadioGroupItem("",Properties.Resources.DataFieldTypeText, 
                    allowableFieldTypes.Contains(DataFieldType.Text)),
                new RadioGroupItem("",Properties.Resources.DataFieldTypeList,
                    allowableFieldTypes.Contains(DataFieldType.List)),
                new RadioGroupItem("",Properties.Resources.DataFieldTypeDate, 
                    allowableFieldTypes.Contains(DataFieldType.Date)),
                new RadioGroupItem("",Properties.Resources.DataFieldTypeBoolean, 
                    allowableFieldTypes.Contains(DataFieldType.Boolean)),
                new RadioGroupItem("",Properties.Resources.DataFieldTypeNumeric,
                    allowableFieldTypes.Contains(DataFieldType.Numeric))});

            // FieldType is set to Text before SelectedIndexChanged is hooked up, so this first
            // selection does not run the handler that resets DataFieldProps defaults.
            DataSourceManager = dataSourceManager;
            FieldType = DataFieldType.Text;

            #region Event Hookup

            fieldTypeRadioGroup.Properties.SelectedIndexChanged +=
                new EventHandler(fieldTypeRadioGroup_Properties_SelectedIndexChanged);

            // The formatting control calls back through this to get the current field name and its
            // choice list. The values are built in textFormattingControl1_GetCurrentFieldListInfo.
            textFormattingControl1.GetCurrentFieldListInfo +=
                new GetFieldListInfo(textFormattingControl1_GetCurrentFieldListInfo);

            #endregion

            // The unique, read-only and mandatory options are hidden for the Basic, Plus and
            // Express license levels and shown for every other level.
            fieldOptionsGroup.Visible = !((LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Basic) ||
                                          (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Plus) ||
                                        (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Express));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Assign props before using ParentFormShown or the type handlers, since both read
        /// DataFieldProps.DataSourceProps.
        /// </summary>
        public DataFieldProperties DataFieldProps
        {
            set
            {
                // The object is stored first because setting the check boxes below can raise their
                // CheckedChanged handlers. Those handlers must write into the new object, not the
                // old one.
                m_dataFieldProps = value;

                // When a box's state actually changes, its handler runs, copies the value back and
                // sets PropertiesModified. The unique handler also clears DefaultValue.
                IsUniqueField = m_dataFieldProps.IsUnique;
                IsReadOnlyField = m_dataFieldProps.IsReadOnlyField;
                IsMandatoryField = m_dataFieldProps.IsMandatory;

                // Only the unique box and the type radio group are refreshed here. The read-only
                // and mandatory locking rules run separately, through
                // UpdateReadOnlyAndMandatoryFieldControls.
                UpdateUniqueAndFieldTypeControls();
            }
            get
            {
                return m_dataFieldProps;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// These three properties read and write the check box state directly; they hold no value
        /// of their own.
        /// </summary>
        private bool IsUniqueField
        {
            get { return uniqueFieldCheckEdit.Checked; }
            set { uniqueFieldCheckEdit.Checked = value; }
        }
        private bool IsReadOnlyField
        {
            get { return readOnlyFieldCheckEdit.Checked; }
            set { readOnlyFieldCheckEdit.Checked = value; }
        }
        private bool IsMandatoryField
        {
            get { return mandatoryFieldCheckEdit.Checked; }
            set { mandatoryFieldCheckEdit.Checked = value; }
        }

        #endregion

        #region IPropertiesControl Members

        /// <summary>
        /// The property caption for the DataFieldPropertiesControl.
        /// </summary>
        public string PropertyCaption
        {
            get { return Properties.Resources.PropertyCaptionDataField; }
        }

        /// <summary>
        /// The control hosts itself in the properties dialog.
        /// </summary>
        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }
        
        /// <summary>
        /// The Designer gives okButton DialogResult.OK, so clicking it starts an OK close, which
        /// PropertiesDialogClosing can still cancel.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get{return okButton;}
        }
        
        public IButtonControl CancelButton
        {
            get{return cancelButton;}
        }

        /// <summary>
        /// The check only runs when the form is closing with OK; Cancel always closes. The name
        /// fails if it is empty, or if it differs from m_originalFieldName and the manager already
        /// has a field with that name. Example: original "First" kept as "First" passes, but
        /// renaming it to "Last" when "Last" exists shows the warning.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            if ((sender as Form).DialogResult == DialogResult.OK)
            {
                if (
                    //Check if field name is empty
                    nameTextEdit.Text.Length == 0 ||
                    //Check if field value entered for edit field is not unique
                        (!nameTextEdit.Text.Equals(m_originalFieldName) &&
                            DataSourceManager.ContainsFieldWithName(nameTextEdit.Text)))
                {
                    XtraMessageBox.Show(Properties.Resources.FieldNameChangeWarning,
                        Properties.Resources.WarningDialogCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    // Focus and select the name so the user can type a new one right away. Setting
                    // e.Cancel keeps the dialog open.
                    nameTextEdit.Focus();
                    nameTextEdit.SelectAll();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The manager is held only by the formatting control; this property reads and writes it
        /// there.
        /// </summary>
        public DataSourceManager DataSourceManager
        {
            set { textFormattingControl1.DataSourceManager = value; }
            get { return textFormattingControl1.DataSourceManager; }
        }
        #endregion

        #region ITextPropertiesControl Members


        /// <summary>
        /// Exposes this control through its cancelable-properties interface for
        /// ITextPropertiesControl callers.
        /// </summary>
        public ICancelablePropertiesControl Control
        {
            get { return this; }
        }

        #endregion

        #region ITextFieldProperties Members

        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        /// <value>The field name.</value>
        public string FieldName
        {
            // Reads the text box live. After a display name is picked in the combo box, this holds
            // the internal name rather than the display string.
            get { return nameTextEdit.Text; }
            set 
            { 
                // Only a non-empty value is remembered, and only once. Setting "" first leaves the
                // original unset, so the next non-empty set becomes the original.
                nameTextEdit.Text = value;
                //contains the original INTERNAL name
                if (m_originalFieldName.Length == 0)
                    m_originalFieldName = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the field.
        /// </summary>
        /// <value>The type of the field.</value>
        public DataFieldType FieldType
        {
            // Maps the selected radio index back to a type. A SelectedIndex of -1 (no selection)
            // or any unknown index falls to default and reads as Text.
            get
            {
                switch (fieldTypeRadioGroup.SelectedIndex)
                {
                    case LIST_FIELD_INDEX:
                        return DataFieldType.List;
                    case DATE_FIELD_INDEX:
                        return DataFieldType.Date;
                    case BOOLEAN_FIELD_INDEX:
                        return DataFieldType.Boolean;
                    case NUMBER_FIELD_INDEX:
                        return DataFieldType.Numeric;
                    case DATA_FIELD_INDEX:
                    default:
                        return DataFieldType.Text;
                }
            }
            // ExportOnly has no radio item of its own and shares the Numeric slot. Setting
            // ExportOnly and reading it back therefore returns Numeric. Unlisted types map to
            // Text.
            set
            {
                int newIndex = 0;
                switch (value)
                {
                    case DataFieldType.List:
                        newIndex = LIST_FIELD_INDEX;
                        break;
                    case DataFieldType.Date:
                        newIndex = DATE_FIELD_INDEX;
                        break;
                    case DataFieldType.Boolean:
                        newIndex = BOOLEAN_FIELD_INDEX;
                        break;
                    case DataFieldType.ExportOnly:
                        newIndex = NUMBER_FIELD_INDEX;
                        break;
                    case DataFieldType.Numeric:
                        newIndex = NUMBER_FIELD_INDEX;
                        break;
                    case DataFieldType.Text:
                    default:
                        newIndex = DATA_FIELD_INDEX;
                        break;
                }

                //if we are actually changing the index
                if (newIndex != fieldTypeRadioGroup.SelectedIndex)
                {
                    fieldTypeRadioGroup.SelectedIndex = newIndex;
                }
            }
        }

        /// <summary>
        /// Gets or sets the display condition.
        /// </summary>
        /// <value>The display condition.</value>
        public TemplateBooleanExpression DisplayCondition
        {
            get { return textFormattingControl1.DisplayCondition; }
            set { textFormattingControl1.DisplayCondition = value; }
        }

        /// <summary>
        /// Gets or sets visibility.
        /// </summary>
        /// <value>The visiblity.</value>
        public FieldVisibility Visibility
        {
            get
            {
                return textFormattingControl1.Visibility;
            }
            set
            {
                textFormattingControl1.Visibility = value;
            }
        }

        #endregion

        #region IDrawnObjectProperties Members

        /// <summary>
        /// A data field has no static text: the getter always returns "" and the setter does
        /// nothing.
        /// </summary>
        public string TextString
        {
            get
            {
                return "";
            }
            set
            {
                //Nothing
            }
        }

        /// <summary>
        /// Font, alignment, wrap, rotation, frame and fill settings below are passed straight
        /// through to textFormattingControl1, which keeps their values.
        /// </summary>
        public string FontName
        {
            get
            {
                return textFormattingControl1.FontName;
            }
            set
            {
                textFormattingControl1.FontName = value;
            }
        }

        public float FontHeight
        {
            get
            {
                return textFormattingControl1.FontHeight;
            }
            set
            {
                textFormattingControl1.FontHeight = value;
            }
        }

        public Color FontColor
        {
            get
            {
                return textFormattingControl1.FontColor;
            }
            set
            {
                textFormattingControl1.FontColor = value;
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return textFormattingControl1.FontStyle;
            }
            set
            {
                textFormattingControl1.FontStyle = value;
            }
        }

        public StringAlignment HAlign
        {
            get
            {
                return textFormattingControl1.HAlign;
            }
            set
            {
                textFormattingControl1.HAlign = value;
            }
        }

        public StringAlignment VAlign
        {
            get
            {
                return textFormattingControl1.VAlign;
            }
            set
            {
                textFormattingControl1.VAlign = value;
            }
        }

        /// <summary>
        /// Always false for a data field; assigned values are ignored. The Designer also sets the
        /// formatting control's own AutoSizeStaticText to false.
        /// </summary>
        public bool AutoSizeStaticText
        {
            get
            {
                return false;
            }
            set
            {
                //Nothing
            }
        }

        public bool ReduceFontSizeToFit
        {
            get
            {
                return textFormattingControl1.ReduceFontSizeToFit;
            }
            set
            {
                textFormattingControl1.ReduceFontSizeToFit = value;
            }
        }

        public bool WordWrap
        {
            get
            {
                return textFormattingControl1.WordWrap;
            }
            set
            {
                textFormattingControl1.WordWrap = value;
            }
        }

        public int RotationAngle
        {
            get
            {
                return textFormattingControl1.RotationAngle;
            }
            set
            {
                textFormattingControl1.RotationAngle = value;
            }
        }

        public Color? FrameColor
        {
            get
            {
                return textFormattingControl1.FrameColor;
            }
            set
            {
                textFormattingControl1.FrameColor = value;
            }
        }

        public uint FrameWidth
        {
            get
            {
                return textFormattingControl1.FrameWidth;
            }
            set
            {
                textFormattingControl1.FrameWidth = value;
            }
        }

        public Color? FillColor
        {
            get
            {
                return textFormattingControl1.FillColor;
            }
            set
            {
                textFormattingControl1.FillColor = value;
            }
        }

        /// <summary>
        /// Pass-through to the formatting control, like the other formatting properties.
        /// </summary>
        public GraphicsUnit ViewGraphicsUnit
        {
            set
            {
                textFormattingControl1.ViewGraphicsUnit = value;
            }
            get
            {
                return textFormattingControl1.ViewGraphicsUnit;
            }
        }

        public Rectangle Coordinates
        {
            get
            {
                return textFormattingControl1.Coordinates;
            }
            set
            {
                textFormattingControl1.Coordinates = value;
            }
        }

        public PanelType Panel
        {
            get
            {
                return textFormattingControl1.Panel;
            }
            set
            {
                textFormattingControl1.Panel = value;
            }
        }
        #endregion

        #region Methds
        /// <summary>
        /// Shows / hides controls that are dependent on other controls enabled status.
        /// </summary>
        public void ParentFormShown(System.Windows.Forms.Form form)
        {
            // The locking rules run first; for a number-sequence field this can show an
            // information box before the dialog can be used.
            UpdateReadOnlyAndMandatoryFieldControls();

            // The display-name combo box is used only when not cloning a data source and at least
            // one display name is registered.
            if (!UsesCloneDataSource &&
                DataFieldDisplayNameManager.OemDataFieldList.Count > 0)
            {
                // Items are appended to whatever the combo box already holds.
                foreach (string displaystring in DataFieldDisplayNameManager.OemDataFieldList.Keys)
                    fieldNameComboBox.Properties.Items.Add(displaystring);
                fieldNameComboBox.Visible = true;

                string cur;
                // Turns the stored internal name into a display name. If that display name is not
                // in the list, the name box is cleared. Pressing OK then shows the empty-name
                // warning until a name is picked.
                cur = DataFieldDisplayNameManager.GetFieldDisplayName(FieldName);
                if (DataFieldDisplayNameManager.OemDataFieldList.Keys.Contains(cur))
                    fieldNameComboBox.SelectedItem = cur;
                else
                    nameTextEdit.Text = string.Empty;
            }

            // Setting SelectedItem above raises fieldNameComboBox_SelectedIndexChanged, so by this
            // point the name box may already hold the internal name for the chosen entry.
            nameTextEdit.SelectAll();
            nameTextEdit.Focus();
        }

        /// <summary>
        /// Gets or sets whether or not this properties control is being used to clone an existing datasource.
        /// </summary>
        /// <value><c>true</c> if cloning flag is set to true; otherwise, <c>false</c>.</value>
        public bool UsesCloneDataSource
        {
            // Auto-property, false unless the host sets it. It must be set before ParentFormShown
            // to take effect there.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pen id
        /// </summary>
        /// <value>The pen id</value>
        public long PenId
        {
            // The pen id is stored in the formatting control.
            get { return textFormattingControl1.PenId; }
            set { textFormattingControl1.PenId = value; }
        }

        public void HideLaserFunctionalities()
        {
            // Delegates to the formatting control to hide its laser-related options.
            textFormattingControl1.HideLaserFunctionalities();
        }

        /// <summary>
        /// Updates the unique / datafield type controls.
        /// </summary>
        private void UpdateUniqueAndFieldTypeControls()
        {
            // The type can only be changed when the data source allows modifications.
            fieldTypeRadioGroup.Enabled = DataFieldProps.DataSourceProps.AllowModifications;

            // Boolean and Date fields can never be unique. Unchecking the box raises its handler
            // when it was checked, which clears DefaultValue and sets PropertiesModified.
            if (DataFieldProps.FieldType == DataFieldType.Boolean ||
                DataFieldProps.FieldType == DataFieldType.Date)
            {
                uniqueFieldCheckEdit.Enabled = false;
                uniqueFieldCheckEdit.Checked = false;
            }
            else
            {
                // For other types the box is enabled only when modifications are allowed and the
                // field is not a numeric sequence. Example: Numeric with NumberIsSequence true
                // gives a disabled box, but its checked state is left as it was.
                uniqueFieldCheckEdit.Enabled = DataFieldProps.DataSourceProps.AllowModifications &&
                    (DataFieldProps.FieldType != DataFieldType.Numeric ||
                    DataFieldProps.NumberIsSequence == false);
            }
        }

        /// <summary>
        /// Updates the read only and mandatory field controls.
        /// </summary>
        private void UpdateReadOnlyAndMandatoryFieldControls()
        {
            //determine if the current datafield is a number sequence
            bool isNumberSequence = DataFieldProps.FieldType == DataFieldType.Numeric && DataFieldProps.NumberIsSequence;

            //suspend the check events while the controls are updated
            mandatoryFieldCheckEdit.CheckedChanged -= new EventHandler(mandatoryFieldCheckEdit_CheckedChanged);
            // Removing a new delegate works because delegates compare equal by target and method.
            // Each -= here is paired with a += below, so every handler stays attached exactly
            // once.
            readOnlyFieldCheckEdit.CheckedChanged -= new EventHandler(readOnlyfieldCheckEdit_CheckedChanged);

            // A numeric sequence is always read-only and never mandatory. The notice only appears
            // when the box was not already checked.
            if (isNumberSequence)
            {
                if (readOnlyFieldCheckEdit.Checked == false)
                {
                    XtraMessageBox.Show(Properties.Resources.NumberSequenceReadOnlyWarning,
                        Properties.Resources.WarningDialogCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                // The chained assignment sets the check box, then copies the same value into the
                // props. With the handlers detached, the props would not be updated otherwise.
                DataFieldProps.IsMandatory = mandatoryFieldCheckEdit.Checked = false;
                DataFieldProps.IsReadOnlyField = readOnlyFieldCheckEdit.Checked = true;
            }

            // Read-only and mandatory are kept apart: each box is enabled only while the other
            // option is off, and both are disabled for a sequence.
            mandatoryFieldCheckEdit.Enabled = !isNumberSequence && !DataFieldProps.IsReadOnlyField;
            readOnlyFieldCheckEdit.Enabled = !isNumberSequence && !DataFieldProps.IsMandatory;

            // System fields lock every option and the name box. Only the read-only check box is
            // set here; the props value is not touched.
            if (Global.SystemFields.Contains(DataFieldProps.TemplateObjectFieldName))
            {
                //disable the readonly check control for System datafields
                readOnlyFieldCheckEdit.Checked = true;
                readOnlyFieldCheckEdit.Enabled = false;
                uniqueFieldCheckEdit.Enabled = false;
                fieldTypeRadioGroup.Enabled = false;
                mandatoryFieldCheckEdit.Enabled = false;
                nameTextEdit.Enabled = false;
            }

            // cannot edit a system date field
            if (DataFieldProps.DefaultDateType == DefaultDateFieldSource.PrintDate)
            {
                // A print-date field is forced read-only in both the props and the box, and cannot
                // be made mandatory.
                DataFieldProps.IsReadOnlyField = true;
                readOnlyFieldCheckEdit.Checked = true;
                mandatoryFieldCheckEdit.Enabled = false;
            }

            // the field, if enabled to add a custom date time format, should also be read-only.
            if (DataFieldProps.DefaultDateType == DefaultDateFieldSource.PrintDateWithCustomFormat)
            {
                // A custom-format print date is also forced read-only. The mandatory box keeps the
                // enabled state worked out above.
                DataFieldProps.IsReadOnlyField = true;
                readOnlyFieldCheckEdit.Checked = true;
            }

            //re-enable events
            mandatoryFieldCheckEdit.CheckedChanged += new EventHandler(mandatoryFieldCheckEdit_CheckedChanged);
            // The handlers are attached again only after all programmatic Checked changes above,
            // so none of those changes reached them.
            readOnlyFieldCheckEdit.CheckedChanged += new EventHandler(readOnlyfieldCheckEdit_CheckedChanged);

            //fields of a read-only data source keep the readonly check control locked
            if (this.DataSourceManager.DataSourceList.ContainsKey(DataFieldProps.DataSourceProps.DataSourceName))
            {
                // ContainsKey is checked first because the indexer throws for a missing key. A
                // read-only source only disables the box and does not change its checked state.
                if (this.DataSourceManager.DataSourceList[DataFieldProps.DataSourceProps.DataSourceName].IsReadOnly)
                {
                    readOnlyFieldCheckEdit.Enabled = false;
                }
            }
        }

        #region Event Handlers

        private void fieldTypeRadioGroup_Properties_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new type is written before the two update methods run, because both read
            // DataFieldProps.FieldType. ResetDefaults runs after SupportedDbTypes is narrowed for
            // the new type.
            DataFieldProps.FieldType = FieldType;
            //Remove all DbTypes from list that are not allowed for this type of field
            DataFieldProps.DataSourceProps.SupportedDbTypes =
                DataSourceProperties.GetSupportedDbTypesForFieldType(FieldType);

            //Reset other field type defaults
            DataFieldProps.ResetDefaults();

            UpdateUniqueAndFieldTypeControls();
            // After a type change this can show the number-sequence notice and force read-only,
            // just as in ParentFormShown.
            UpdateReadOnlyAndMandatoryFieldControls();
        }

        private void ShowAdvancedDataFieldProperties()
        {
            // The advanced control works over the same DataSourceManager and the current props
            // object.
            InsertDataFieldControl insertFieldControl =
                new InsertDataFieldControl(this.DataSourceManager, DataFieldProps, false);
            insertFieldControl.PropertyCaption = Properties.Resources.PropertyCaptionAdvancedDataOptions;
            //hook up the non-printable status change event
            insertFieldControl.NonPrintableStatusChanged 
                += new EventHandler<NonPrintableStatusChangedEventArgs>(insertFieldControl_NonPrintableStatusChanged);
            
            // The NonPrintable handler can switch this control's visibility while the nested
            // dialog is still open, whichever way that dialog then closes.
            using(PropertiesDialog propDialog = new PropertiesDialog(insertFieldControl))
            {
                if (propDialog.ShowDialog() == DialogResult.OK)
                {
                    //update field properties so that the changes made to data source, display,
                    //and formatting options are respected
                    DataFieldProps = insertFieldControl.OriginalDataFieldProperties;
                    UpdateReadOnlyAndMandatoryFieldControls();
                    DataFieldProps.PropertiesModified = true;
                }
                // The handler is detached on both OK and Cancel, before the dialog is disposed.
                insertFieldControl.NonPrintableStatusChanged -= new EventHandler<NonPrintableStatusChangedEventArgs>(insertFieldControl_NonPrintableStatusChanged);
            }
        }

        void insertFieldControl_NonPrintableStatusChanged(object sender, NonPrintableStatusChangedEventArgs e)
        {
            // Only a change to non-printable is acted on, and only if the field is not already
            // non-printable. The user is told, then the visibility is switched; turning it back
            // off is ignored here.
            if (e.NonPrintable)
            {
                if (textFormattingControl1.Visibility != FieldVisibility.NonPrintable)
                {
                    XtraMessageBox.Show(
                        Properties.Resources.MaskPasswordNonPrintableStatusChange, 
                        Properties.Resources.WarningDialogCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    textFormattingControl1.Visibility = FieldVisibility.NonPrintable;
                }
            }
        }

        /// <summary>
        /// Double-clicking the type radio group and clicking the hyperlink both open the advanced
        /// options dialog.
        /// </summary>
        void fieldTypeRadioGroup_Properties_DoubleClick(object sender, EventArgs e)
        {
            ShowAdvancedDataFieldProperties();
        }

        private void hyperLinkEdit1_OpenLink(object sender, OpenLinkEventArgs e)
        {
            ShowAdvancedDataFieldProperties();
        }

        private void uniqueFieldCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Changing uniqueness always clears the field's default value as well.
            DataFieldProps.IsUnique = IsUniqueField;
            DataFieldProps.PropertiesModified = true;

            DataFieldProps.DefaultValue = null;
        }

        private void readOnlyfieldCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            DataFieldProps.IsReadOnlyField = IsReadOnlyField;
            DataFieldProps.PropertiesModified = true;
            // A read-only field cannot be made mandatory, so the mandatory box follows this box's
            // state.
            mandatoryFieldCheckEdit.Enabled = !IsReadOnlyField;

        }

        private void mandatoryFieldCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            DataFieldProps.IsMandatory = IsMandatoryField;
            DataFieldProps.PropertiesModified = true;
            // The reverse rule: a mandatory field cannot be made read-only.
            readOnlyFieldCheckEdit.Enabled = !IsMandatoryField;
        }

        private void fieldNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the chosen display name back to the internal name. FieldName then returns
            // that internal name.
            nameTextEdit.Text = DataFieldDisplayNameManager.GetInternalFieldName((fieldNameComboBox.SelectedItem as string));
            DataFieldProps.PropertiesModified = true;
        }

        private void textFormattingControl1_GetCurrentFieldListInfo(out string fieldName, out string[] picklist)
        {
            // The picklist is chosen in priority order. An explicit picklist wins over the field
            // type, even for Boolean or List fields.
            fieldName = FieldName;
            if (DataFieldProps.UsePicklist)
            {
                picklist = DataFieldProps.Picklist.ToArray();
            }
            else if (DataFieldProps.FieldType == DataFieldType.Boolean)
            {
                // Boolean fields offer two entries, false first and then true, each formatted with
                // the field's Format.
                picklist = new string[]{FieldBool.GetBooleanString(false, DataFieldProps.Format),
                                            FieldBool.GetBooleanString(true, DataFieldProps.Format)};
            }
            else if(DataFieldProps.FieldType == DataFieldType.List)
            {
                // List fields resolve their dynamic source through the manager's DataFieldManager
                // and offer its values.
                var dynamicListProps = DataSourceProperties.AssignDynamicListDataSourceProps(
                    this.DataSourceManager.DataFieldManager, 
                    DataFieldProps.ListDynamicDataSource);

                List<string> values = new List<string>(dynamicListProps.DynamicList.Values);
                picklist = values.ToArray();
            }
            else
            {
                // All other types return an empty array rather than null.
                picklist = new string[0];
            }
        }
        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is only non-null if the Designer created it. base.Dispose disposes the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
