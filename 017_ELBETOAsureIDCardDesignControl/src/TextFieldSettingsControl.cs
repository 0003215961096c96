/*
 * Edits the settings of a text data field: data-source mapping, prefix and suffix, minimum and
 * maximum length, default value, picklist, input format and password masking. Assigning
 * DataFieldProps fills the controls through PopulateControl. When the host dialog closes,
 * PropertiesDialogClosing reads the controls back through PopulateDataField into a new
 * DataFieldProperties, and assigning that object repopulates the control. Between those two points
 * the picklist lives in m_picklistItems, and PopulatePicklistDefaultComboBox rebuilds the
 * default-value combo box from it whenever the list or the allow-null option changes. The selected
 * format index chooses both the stored format string and the edit mask of the default value box.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CoreResources = ELBETO.AsureID.Core.Properties.Resources;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// The host reaches this control through its interfaces: it reads PropertyControl, AcceptButton
    /// and CancelButton, and calls PropertiesDialogClosing when its form closes.
    /// </summary>
    public class TextFieldSettingsControl : XtraUserControl, IDataControl, ICancelablePropertiesControl, IPropertiesControl, IChangableNonPrintableStatus, ISupportsDataFieldMasking
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl textOptionsGroupControl;
        private DevExpress.XtraEditors.TextEdit defaultValueTextEdit;
        private DBFieldSettingsControl dbFieldSettingsControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit minCharSpinEdit;
        private DevExpress.XtraEditors.SpinEdit maxCharSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DataPrefixSuffixControl dataPrefixSuffixControl1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.HyperLinkEdit managePicklistHyperLink;
        private DevExpress.XtraEditors.CheckEdit usePicklistCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit picklistDefaultValueComboBox;
        private DevExpress.XtraEditors.CheckEdit picklistAllowNullCheckEdit;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit maskPasswordCharsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit picklistAllowTypingCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit formatComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl3;

        /// <summary>
        /// Working picklist between population and closing. PopulateControl and the manage-picklist
        /// dialog replace it, and PopulatePicklistDefaultComboBox and MaxCharsPicklistCheck read
        /// it. It may be null, and both readers check for that.
        /// </summary>
        private List<string> m_picklistItems = new List<string>(0);
        /// <summary>
        /// Its entries line up by index with the eight designer items of formatComboBox. Index 0 is
        /// the empty string and means no format.
        /// </summary>
        private List<string> m_formatList = new List<string>();

        public TextFieldSettingsControl(DataSourceManager dataSourceManager, DataFieldProperties dataFieldProps)
            : this()
        {
            // The data source manager is set before DataFieldProps, so it is already in place when
            // the setter runs PopulateControl and fills the database settings child.
            dbFieldSettingsControl1.DataSourceManager = dataSourceManager;
            DataFieldProps = dataFieldProps;
        }

        public TextFieldSettingsControl()
        {
            InitializeComponent();
            m_formatList.Add("");
            m_formatList.Add("[0-9]{3}-[0-9]{2}-[0-9]{4}");
            m_formatList.Add("([0-9]{0,3})[0-9]{3}-[0-9]{4}");
            m_formatList.Add("[0-9]{5}-[0-9]{0,4}");
            m_formatList.Add("[0-9]{5}");
            // This entry is the same as the one before it. IndexOf returns the first match, so a
            // stored format equal to either entry selects the earlier index when the control is
            // populated.
            m_formatList.Add("[0-9]{5}");
            m_formatList.Add("[0-9A-F]*");
            m_formatList.Add("0x[0-9A-F]*");
        }

        #region Event handling
        /// <summary>
        /// Raised only by Close, and only when something has subscribed.
        /// </summary>
        public event EventHandler<DataControlClosedEventArgs> CloseButtonPressed;
        /// <summary>
        /// Raised from PropertiesDialogClosing with true when password masking is newly switched
        /// on.
        /// </summary>
        public event EventHandler<NonPrintableStatusChangedEventArgs> NonPrintableStatusChanged;
        #endregion
        #region IDataControl Members

        private DataFieldProperties m_dataFieldProps;
        /// <summary>
        /// The masking flag as it stood when DataFieldProps was last assigned. Closing compares
        /// against it to detect a change from unchecked to checked.
        /// </summary>
        private bool m_originalMaskPasswordChars;

        public DataFieldProperties DataFieldProps
        {
            get
            {
                return m_dataFieldProps;
            }
            set
            {
                m_dataFieldProps = value;
                // The value must not be null, because reading MaskPasswordChars on it would throw
                // before any control is filled.
                m_originalMaskPasswordChars = m_dataFieldProps.MaskPasswordChars;
                PopulateControl();
            }
        }

        public bool ReadOnlyStatus
        {
            get
            {
                // Only the text editor's state is read, although the setter also disables the
                // picklist combo box.
                return !defaultValueTextEdit.Enabled;
            }
            set
            {
                defaultValueTextEdit.Enabled = !value;
                picklistDefaultValueComboBox.Enabled = !value;
            }
        }

        #endregion

        #region ISupportsDataFieldMasking Members

        public bool EnableMaskFieldCheckbox
        {
            get
            {
                return maskPasswordCharsCheckEdit.Enabled;
            }
            set
            {
                maskPasswordCharsCheckEdit.Enabled = value;
            }
        }

        #endregion

        /// <summary>
        /// Copies every property into the editors. The picklist items must be stored and the combo
        /// box rebuilt before the default value is selected, or the value could not be found among
        /// the combo box items.
        /// </summary>
        private void PopulateControl()
        {
            dbFieldSettingsControl1.PopulateControl(DataFieldProps);
            dataPrefixSuffixControl1.PopulateControl(DataFieldProps.DataPrefixSuffixProps);

            this.maxCharSpinEdit.Value = this.DataFieldProps.MaxChars;
            // A field that already exists in the card database keeps its maximum length. The
            // picklist length checks also skip such fields, because they test this Enabled state
            // or the same flag.
            this.maxCharSpinEdit.Enabled = !DataFieldProps.FieldExistsInCardDatabase;
            this.minCharSpinEdit.Value = this.DataFieldProps.MinChars;
            maskPasswordCharsCheckEdit.Checked = DataFieldProps.MaskPasswordChars;             
            usePicklistCheckEdit.Checked = DataFieldProps.UsePicklist;
            picklistAllowNullCheckEdit.Checked = DataFieldProps.PicklistAllowNulls;
            picklistAllowTypingCheckEdit.Checked = DataFieldProps.PicklistAllowTyping;
            // Chained assignment: the allow-null, allow-typing and manage-link controls are all
            // enabled exactly when the picklist is in use.
            picklistAllowNullCheckEdit.Enabled = picklistAllowTypingCheckEdit.Enabled = managePicklistHyperLink.Enabled = usePicklistCheckEdit.Checked;

            if (DataFieldProps.IsUnique)
            {
                this.defaultValueTextEdit.Properties.ReadOnly = true;
                this.picklistDefaultValueComboBox.Properties.ReadOnly = true;
                // A unique field always allows an empty picklist default and cannot turn that off.
                // Checking the box here raises its CheckedChanged handler, which rebuilds the
                // combo box before the rebuild below.
                this.picklistAllowNullCheckEdit.Checked = true;
                this.picklistAllowNullCheckEdit.Enabled = false;
            }

            // Takes the props' list reference itself, not a copy.
            m_picklistItems = DataFieldProps.Picklist;
            PopulatePicklistDefaultComboBox();
            if (DataFieldProps.UsePicklist)
            {
                // Case example: default "B" with items "A","B" selects "B". A null default with
                // nulls allowed selects the null placeholder. Any other default leaves the
                // selection as it was.
                if (picklistDefaultValueComboBox.Properties.Items.Contains(DataFieldProps.DefaultValue))
                {
                    picklistDefaultValueComboBox.SelectedItem = DataFieldProps.DefaultValue;
                }
                else if (picklistAllowNullCheckEdit.Checked && DataFieldProps.DefaultValue == null)
                {
                    picklistDefaultValueComboBox.SelectedItem = CoreResources.PicklistNullValue;
                }
            }
            else
            {
                defaultValueTextEdit.Text = DataFieldProps.DefaultValue as string;
            }

            if (m_formatList.Contains(DataFieldProps.Format))
            {
                formatComboBox.SelectedIndex = m_formatList.IndexOf(DataFieldProps.Format);
            }

            // System fields get their data mapping, picklist, text options and masking controls
            // disabled entirely.
            if (Global.SystemFields.Contains(DataFieldProps.TemplateObjectFieldName))
            {
                dbFieldSettingsControl1.Enabled = groupControl3.Enabled = textOptionsGroupControl.Enabled = groupControl2.Enabled = maskPasswordCharsCheckEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Builds a fresh DataFieldProperties from the editors. The card-database flag and
        /// ChildBind are carried over from the current props. The uniqueness test also reads the
        /// current props, not the new object.
        /// </summary>
        private void PopulateDataField()
        {
            DataFieldProperties dataFieldProps = new DataFieldProperties(this.dbFieldSettingsControl1.GetDataSourceProperties(),
                dataPrefixSuffixControl1.GetPrefixSuffixProperties(), 
                DataFieldProps.FieldExistsInCardDatabase, 
                this.DataFieldProps.ChildBind);
            dataFieldProps.MaxChars = (int)maxCharSpinEdit.Value;
            dataFieldProps.MinChars = (int)minCharSpinEdit.Value;
            dataFieldProps.MaskPasswordChars = maskPasswordCharsCheckEdit.Checked;
            dataFieldProps.UsePicklist = usePicklistCheckEdit.Checked;
            dataFieldProps.PicklistAllowNulls = picklistAllowNullCheckEdit.Checked;
            dataFieldProps.PicklistAllowTyping = picklistAllowTypingCheckEdit.Checked;
            dataFieldProps.Picklist = m_picklistItems;
            if (DataFieldProps.IsUnique)
            {
                dataFieldProps.DefaultValue = null;
            }
            else if (dataFieldProps.UsePicklist == true)
            {
                // An empty selection or the null placeholder both store null. Any other item is
                // stored as its string.
                dataFieldProps.DefaultValue = (picklistDefaultValueComboBox.SelectedItem != null && !CoreResources.PicklistNullValue.Equals(picklistDefaultValueComboBox.SelectedItem)) ? picklistDefaultValueComboBox.SelectedItem.ToString() : null;
            }
            else
            {
                dataFieldProps.DefaultValue = defaultValueTextEdit.EditValue;
            }

            // A SelectedIndex of -1, meaning nothing is selected, stores the empty string, which
            // is the same value index 0 holds.
            dataFieldProps.Format = (formatComboBox.SelectedIndex > -1) ? m_formatList[formatComboBox.SelectedIndex] : "";
            dataFieldProps.FormatType = FormatType.Custom;
            
            // Assigning through the property runs its setter. That repopulates every editor and
            // resets m_originalMaskPasswordChars to the new masking value.
            DataFieldProps = dataFieldProps;
        }

        private void PopulatePicklistDefaultComboBox()
        {
            // If nulls are no longer allowed, a selected placeholder is dropped first so it does
            // not outlive its removal from the items.
            if (!picklistAllowNullCheckEdit.Checked && picklistDefaultValueComboBox.SelectedItem != null &&
                CoreResources.PicklistNullValue.Equals(picklistDefaultValueComboBox.SelectedItem))
            {
                picklistDefaultValueComboBox.SelectedItem = null;
            }

            picklistDefaultValueComboBox.Properties.Items.Clear();
            // The null placeholder is always the first item when present. A null picklist leaves
            // only the placeholder, or no items at all.
            if (picklistAllowNullCheckEdit.Checked)
            {
                picklistDefaultValueComboBox.Properties.Items.Add(CoreResources.PicklistNullValue);
            }
            if (m_picklistItems != null)
            {
                foreach (string item in m_picklistItems)
                {
                    picklistDefaultValueComboBox.Properties.Items.Add(item);
                }
            }
        }

        #region ICancelablePropertiesControl Members

        public bool NumberSequenceExists
        {
            // The assigned value is ignored.
            set
            {
            }
        }

        public bool SuppportsUnique
        {
            get
            {
                // Always true: this control reports that it supports unique fields.
                return true;
            }
        }

        public string PropertyCaption
        {
            get
            {
                return "";
            }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public IButtonControl AcceptButton
        {
            get
            {
                // The designer gives this button DialogResult.OK, and gives the cancel button
                // DialogResult.Cancel.
                return okButton;
            }
        }

        public IButtonControl CancelButton
        {
            get
            {
                return cancelButton;
            }
        }

        public void PropertiesDialogClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The sender must be a Form; otherwise the `as` cast gives null and reading
            // DialogResult throws. The event fires only on OK, when masking is checked now but was
            // unchecked at population, and only if something has subscribed. Turning masking off
            // raises nothing.
            if ((sender as Form).DialogResult == DialogResult.OK &&
                maskPasswordCharsCheckEdit.Checked &&
                m_originalMaskPasswordChars != maskPasswordCharsCheckEdit.Checked &&
                NonPrintableStatusChanged != null)
            {
                if (maskPasswordCharsCheckEdit.Checked) 
                {
                    NonPrintableStatusChanged.Invoke(this, new NonPrintableStatusChangedEventArgs(true));
                }
            }
            // Runs on every close, whatever the dialog result, so the editor values are always
            // written back into DataFieldProps.
            PopulateDataField();
        }

        #endregion

        /// <summary>
        /// Close the control
        /// </summary>
        /// <param name="dialogResult">The dialog result to perform.</param>
        private void Close(System.Windows.Forms.DialogResult dialogResult)
        {
            // Without subscribers the request is dropped silently.
            if (CloseButtonPressed != null)
            {
                this.CloseButtonPressed(this, new DataControlClosedEventArgs(dialogResult));
            }
        }

        /// <summary>
        /// Applies only while the picklist is in use and the maximum length is editable. Example:
        /// items "AB" and "ABCDE" with a maximum of 3 give a longest length of 5, so a warning
        /// quotes 5 and the maximum becomes 5. An empty list gives 0, which never triggers the
        /// warning.
        /// </summary>
        private void MaxCharsPicklistCheck()
        {
            if (this.usePicklistCheckEdit.Checked && this.maxCharSpinEdit.Enabled)
            {
                if (this.m_picklistItems != null)
                {
                    int longestLength = 0;
                    foreach (string item in this.m_picklistItems)
                    {
                        if (longestLength < item.Length)
                        {
                            longestLength = item.Length;
                        }
                    }
                    // Value gives the edit value as a decimal, whatever type EditValue holds,
                    // before the conversion to int.
                    int maxLength = (int)this.maxCharSpinEdit.Value;
                    // Equal lengths pass. The maximum is only raised, never lowered.
                    if (longestLength > maxLength)
                    {
                        XtraMessageBox.Show(String.Format(Resources.PicklistInvalidMaxCharMessage, longestLength),
                            Resources.Warning,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        this.maxCharSpinEdit.EditValue = longestLength;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the picklist editor with the current items, the maximum length and the
        /// card-database flag. Only an OK result changes anything here.
        /// </summary>
        private void managePicklistHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            PicklistControl picklistControl = new PicklistControl(m_picklistItems,
                (int)this.maxCharSpinEdit.Value,
                this.DataFieldProps.FieldExistsInCardDatabase);
            using (PropertiesDialog dialog = new PropertiesDialog(picklistControl))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.m_picklistItems = picklistControl.PicklistItems;
                    // The selection is saved before the rebuild, which clears the items, so it can
                    // be restored afterwards.
                    object selectedItem = this.picklistDefaultValueComboBox.SelectedItem;
                    this.PopulatePicklistDefaultComboBox();
                    if (!DataFieldProps.FieldExistsInCardDatabase)
                    {
                        // Starting at int.MinValue means an empty list never exceeds the maximum,
                        // so the spin edit is left alone.
                        int longestLength = int.MinValue;
                        foreach (string item in this.m_picklistItems)
                        {
                            if(item.Length > longestLength)
                            {
                                longestLength = item.Length;
                            }
                        }
                        if (longestLength > (int)maxCharSpinEdit.Value)
                        {
                            maxCharSpinEdit.Value = longestLength;
                        }
                    }
                    // The earlier default is restored only if it survived the edit; otherwise the
                    // selection is cleared.
                    this.picklistDefaultValueComboBox.SelectedItem = (this.picklistDefaultValueComboBox.Properties.Items.Contains(selectedItem)) ? selectedItem : null;
                }
            }
        }

        private void usePicklistCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.managePicklistHyperLink.Enabled =
            this.picklistAllowTypingCheckEdit.Enabled = this.usePicklistCheckEdit.Checked;
            // A unique field keeps allow-null disabled even when the picklist is switched on.
            this.picklistAllowNullCheckEdit.Enabled = !this.DataFieldProps.IsUnique && this.usePicklistCheckEdit.Checked;
            this.PopulatePicklistDefaultComboBox();
            // Only one default-value editor is visible at a time. Which one is visible also
            // decides which editor PopulateDataField reads the default from.
            this.picklistDefaultValueComboBox.Visible = this.usePicklistCheckEdit.Checked;
            this.defaultValueTextEdit.Visible = !this.usePicklistCheckEdit.Checked;
        }

        private void picklistAllowNullCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.PopulatePicklistDefaultComboBox();
        }

        private void maxCharSpinEdit_Leave(object sender, EventArgs e)
        {
            // The length check runs when focus leaves the spin edit, not on every change.
            this.MaxCharsPicklistCheck();           
        }

        private void formatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0, the empty format, and -1, no selection, both fall to the no-mask branch.
            if (formatComboBox.SelectedIndex > 0)
            {
                // The chosen list entry becomes a regular-expression edit mask. SaveLiteral is
                // false, so literal characters from the mask are not saved into the edit value.
                defaultValueTextEdit.Properties.Mask.MaskType = MaskType.Regular;
                defaultValueTextEdit.Properties.Mask.EditMask = m_formatList[formatComboBox.SelectedIndex];
                defaultValueTextEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
                defaultValueTextEdit.Properties.Mask.SaveLiteral = false;
                defaultValueTextEdit.Properties.Mask.PlaceHolder = ' ';
            }
            else
            {
                defaultValueTextEdit.Properties.Mask.MaskType = MaskType.None;
                defaultValueTextEdit.Properties.Mask.EditMask = String.Empty;
                defaultValueTextEdit.Properties.Mask.UseMaskAsDisplayFormat = false;
                defaultValueTextEdit.Properties.Mask.SaveLiteral = false;
                defaultValueTextEdit.Properties.Mask.PlaceHolder = ' ';
            }
        }

        /// <summary>
        /// The layout change runs on Load, after the designer has placed the controls.
        /// </summary>
        private void TextFieldSettingsControl_Load(object sender, EventArgs e)
        {
            // for jumpstart license, hide database mapping controls.
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Jumpstart)
            {
                // Widens the text options group to the right edge of the database settings
                // control, so it fills the space that control leaves when hidden.
                textOptionsGroupControl.Width = this.dbFieldSettingsControl1.Right - textOptionsGroupControl.Left;
                this.dbFieldSettingsControl1.Visible = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created components. The child controls are disposed
            // by the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer setup. Beyond layout, it gives the OK and Cancel buttons their dialog results,
        /// limits the two spin edits to whole numbers, and wires the handlers for the format combo
        /// box, the maximum-length Leave event, the two picklist check boxes, the manage link and
        /// Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextFieldSettingsControl));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.textOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.formatComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.minCharSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.maxCharSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.picklistDefaultValueComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.defaultValueTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.picklistAllowTypingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.picklistAllowNullCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.managePicklistHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.usePicklistCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.maskPasswordCharsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dataPrefixSuffixControl1 = new DataPrefixSuffixControl();
            this.dbFieldSettingsControl1 = new DBFieldSettingsControl();
            ((System.ComponentModel.ISupportInitialize)(this.textOptionsGroupControl)).BeginInit();
            this.textOptionsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minCharSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxCharSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picklistDefaultValueComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultValueTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picklistAllowTypingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picklistAllowNullCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.managePicklistHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePicklistCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maskPasswordCharsCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // textOptionsGroupControl
            // 
            this.textOptionsGroupControl.Controls.Add(this.formatComboBox);
            this.textOptionsGroupControl.Controls.Add(this.labelControl3);
            this.textOptionsGroupControl.Controls.Add(this.minCharSpinEdit);
            this.textOptionsGroupControl.Controls.Add(this.maxCharSpinEdit);
            this.textOptionsGroupControl.Controls.Add(this.labelControl4);
            this.textOptionsGroupControl.Controls.Add(this.labelControl1);
            this.textOptionsGroupControl.Controls.Add(this.labelControl2);
            this.textOptionsGroupControl.Controls.Add(this.picklistDefaultValueComboBox);
            this.textOptionsGroupControl.Controls.Add(this.defaultValueTextEdit);
            resources.ApplyResources(this.textOptionsGroupControl, "textOptionsGroupControl");
            this.textOptionsGroupControl.Name = "textOptionsGroupControl";
            // 
            // formatComboBox
            // 
            resources.ApplyResources(this.formatComboBox, "formatComboBox");
            this.formatComboBox.Name = "formatComboBox";
            this.formatComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("formatComboBox.Properties.Buttons"))))});
            this.formatComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("formatComboBox.Properties.Items"),
            resources.GetString("formatComboBox.Properties.Items1"),
            resources.GetString("formatComboBox.Properties.Items2"),
            resources.GetString("formatComboBox.Properties.Items3"),
            resources.GetString("formatComboBox.Properties.Items4"),
            resources.GetString("formatComboBox.Properties.Items5"),
            resources.GetString("formatComboBox.Properties.Items6"),
            resources.GetString("formatComboBox.Properties.Items7")});
            this.formatComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.formatComboBox.SelectedIndexChanged += new System.EventHandler(this.formatComboBox_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl3.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // minCharSpinEdit
            // 
            resources.ApplyResources(this.minCharSpinEdit, "minCharSpinEdit");
            this.minCharSpinEdit.Name = "minCharSpinEdit";
            this.minCharSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minCharSpinEdit.Properties.IsFloatValue = false;
            this.minCharSpinEdit.Properties.Mask.EditMask = resources.GetString("minCharSpinEdit.Properties.Mask.EditMask");
            this.minCharSpinEdit.Properties.MaxValue = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // maxCharSpinEdit
            // 
            resources.ApplyResources(this.maxCharSpinEdit, "maxCharSpinEdit");
            this.maxCharSpinEdit.Name = "maxCharSpinEdit";
            this.maxCharSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxCharSpinEdit.Properties.IsFloatValue = false;
            this.maxCharSpinEdit.Properties.Mask.EditMask = resources.GetString("maxCharSpinEdit.Properties.Mask.EditMask");
            this.maxCharSpinEdit.Properties.MaxValue = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.maxCharSpinEdit.Leave += new System.EventHandler(this.maxCharSpinEdit_Leave);
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl4.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl1.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.labelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl2.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // picklistDefaultValueComboBox
            // 
            resources.ApplyResources(this.picklistDefaultValueComboBox, "picklistDefaultValueComboBox");
            this.picklistDefaultValueComboBox.Name = "picklistDefaultValueComboBox";
            this.picklistDefaultValueComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("picklistDefaultValueComboBox.Properties.Buttons"))))});
            this.picklistDefaultValueComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // defaultValueTextEdit
            // 
            resources.ApplyResources(this.defaultValueTextEdit, "defaultValueTextEdit");
            this.defaultValueTextEdit.Name = "defaultValueTextEdit";
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.picklistAllowTypingCheckEdit);
            this.groupControl3.Controls.Add(this.picklistAllowNullCheckEdit);
            this.groupControl3.Controls.Add(this.managePicklistHyperLink);
            this.groupControl3.Controls.Add(this.usePicklistCheckEdit);
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Name = "groupControl3";
            // 
            // picklistAllowTypingCheckEdit
            // 
            resources.ApplyResources(this.picklistAllowTypingCheckEdit, "picklistAllowTypingCheckEdit");
            this.picklistAllowTypingCheckEdit.Name = "picklistAllowTypingCheckEdit";
            this.picklistAllowTypingCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.picklistAllowTypingCheckEdit.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.picklistAllowTypingCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.picklistAllowTypingCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.picklistAllowTypingCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("picklistAllowTypingCheckEdit.Properties.AutoHeight")));
            this.picklistAllowTypingCheckEdit.Properties.Caption = resources.GetString("picklistAllowTypingCheckEdit.Properties.Caption");
            // 
            // picklistAllowNullCheckEdit
            // 
            resources.ApplyResources(this.picklistAllowNullCheckEdit, "picklistAllowNullCheckEdit");
            this.picklistAllowNullCheckEdit.Name = "picklistAllowNullCheckEdit";
            this.picklistAllowNullCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.picklistAllowNullCheckEdit.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.picklistAllowNullCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.picklistAllowNullCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.picklistAllowNullCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("picklistAllowNullCheckEdit.Properties.AutoHeight")));
            this.picklistAllowNullCheckEdit.Properties.Caption = resources.GetString("picklistAllowNullCheckEdit.Properties.Caption");
            this.picklistAllowNullCheckEdit.CheckedChanged += new System.EventHandler(this.picklistAllowNullCheckEdit_CheckedChanged);
            // 
            // managePicklistHyperLink
            // 
            resources.ApplyResources(this.managePicklistHyperLink, "managePicklistHyperLink");
            this.managePicklistHyperLink.Name = "managePicklistHyperLink";
            this.managePicklistHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.managePicklistHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.managePicklistHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.managePicklistHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.managePicklistHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.managePicklistHyperLink_OpenLink);
            // 
            // usePicklistCheckEdit
            // 
            resources.ApplyResources(this.usePicklistCheckEdit, "usePicklistCheckEdit");
            this.usePicklistCheckEdit.Name = "usePicklistCheckEdit";
            this.usePicklistCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.usePicklistCheckEdit.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.usePicklistCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.usePicklistCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.usePicklistCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("usePicklistCheckEdit.Properties.AutoHeight")));
            this.usePicklistCheckEdit.Properties.Caption = resources.GetString("usePicklistCheckEdit.Properties.Caption");
            this.usePicklistCheckEdit.CheckedChanged += new System.EventHandler(this.usePicklistCheckEdit_CheckedChanged);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.maskPasswordCharsCheckEdit);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // maskPasswordCharsCheckEdit
            // 
            resources.ApplyResources(this.maskPasswordCharsCheckEdit, "maskPasswordCharsCheckEdit");
            this.maskPasswordCharsCheckEdit.Name = "maskPasswordCharsCheckEdit";
            this.maskPasswordCharsCheckEdit.Properties.Caption = resources.GetString("maskPasswordCharsCheckEdit.Properties.Caption");
            // 
            // dataPrefixSuffixControl1
            // 
            resources.ApplyResources(this.dataPrefixSuffixControl1, "dataPrefixSuffixControl1");
            this.dataPrefixSuffixControl1.Name = "dataPrefixSuffixControl1";
            this.dataPrefixSuffixControl1.ShowFillUnusedLeadingSpaceControls = true;
            this.dataPrefixSuffixControl1.ShowFillUnusedTrailingSpaceControls = true;
            // 
            // dbFieldSettingsControl1
            // 
            this.dbFieldSettingsControl1.AlwaysAllowDataSourceAccess = false;
            resources.ApplyResources(this.dbFieldSettingsControl1, "dbFieldSettingsControl1");
            this.dbFieldSettingsControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dbFieldSettingsControl1.Appearance.Options.UseBackColor = true;
            this.dbFieldSettingsControl1.EnableDataEntryAndCloneDataSources = true;
            this.dbFieldSettingsControl1.ListValidFieldTypesInTypeMismatchWarningDailog = true;
            this.dbFieldSettingsControl1.Name = "dbFieldSettingsControl1";
            this.dbFieldSettingsControl1.ShowGroupBoxCaption = true;
            this.dbFieldSettingsControl1.UseSecondDataFieldDropdown = false;
            // 
            // TextFieldSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.dataPrefixSuffixControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.textOptionsGroupControl);
            this.Controls.Add(this.dbFieldSettingsControl1);
            this.Name = "TextFieldSettingsControl";
            this.Load += new System.EventHandler(this.TextFieldSettingsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textOptionsGroupControl)).EndInit();
            this.textOptionsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formatComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minCharSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxCharSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picklistDefaultValueComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultValueTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picklistAllowTypingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picklistAllowNullCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.managePicklistHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePicklistCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maskPasswordCharsCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
