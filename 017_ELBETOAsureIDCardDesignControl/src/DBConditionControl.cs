/*
 * Edits one conditional display rule: whether an element is shown or hidden when a first field
 * compares to a second operand, which is either static text or another data field. The constructor
 * fills the operator list and both field lists from the template's data fields. The
 * ConditionExpression setter loads an existing TemplateBooleanExpression into the editors, and its
 * getter builds a new one from them. Selection handlers keep the operator list, the second-operand
 * editors and the picklist in step. The OK handler checks the entries before closing the hosting
 * form with DialogResult.OK.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using DataField = ELBETO.AsureID.Template.DataField;
#endregion

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class DBConditionControl : DevExpress.XtraEditors.XtraUserControl, IPropertiesControl
    {
        #region Private Members
        /// <summary>
        /// Supplies the template's data field list (through DesignControl) and the DataFieldManager
        /// used for picklists and for building expressions.
        /// </summary>
        private DataSourceManager m_dataSourceManager = null;
        #endregion

        #region Constants
        /// <summary>
        /// Indices into visibilityRadioGroup's items, matching the order the designer adds them;
        /// any other SelectedIndex, including -1, reads back as ShouldNot.
        /// </summary>
        private const int DISPLAY_WHEN_INDEX = 0;
        private const int DO_NOT_DISPLAY_WHEN_INDEX = 1;

        /// <summary>
        /// Indices into field2RadioGroup's items; they match the order in which the constructor
        /// adds the static-text and data-field items.
        /// </summary>
        private const int FIELD2_STATIC_TEXT_INDEX = 0;
        private const int FIELD2_DATA_FIELD_INDEX = 1;
        #endregion

        #region Public Events
        /// <summary>
        /// Optional host callback reporting the host's selected field name and its value list;
        /// PopulateStaticCompareControls checks it for null before calling it.
        /// </summary>
        internal event GetFieldListInfo GetCurrentFieldListInfo;
        #endregion

        #region Constructor(s)
        public DBConditionControl(DataSourceManager dataSourceManager)
        {
            this.InitializeComponent();

            DataSourceManager = dataSourceManager;

            // By default, display "when" and "is (not) equal" options
            PopulateOperatorsDropdownList(true);

            // Item order here must match FIELD2_STATIC_TEXT_INDEX and FIELD2_DATA_FIELD_INDEX.
            field2RadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, Properties.Resources.ConditionFieldStaticText));
            field2RadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, Properties.Resources.ConditionFieldData));

            // Populate the field drop-down lists
            PopulateControl();
        }
        #endregion

        #region Properties
        public DataSourceManager DataSourceManager
        {
            get { return m_dataSourceManager; }
            set { m_dataSourceManager = value; }
        }

        public TemplateBooleanExpression ConditionExpression
        {
            get
            {
                bool field2IsDataField = (this.field2RadioGroup.SelectedIndex == DBConditionControl.FIELD2_DATA_FIELD_INDEX);
                // The final operand is the field name in data-field mode and the text edit's
                // contents otherwise; the text edit also receives the value picked from the
                // picklist combo.
                return new TemplateBooleanExpression(this.Field1Name, this.Operator, DisplayType, field2IsDataField, (field2IsDataField ? this.Field2Name : this.Field2StaticText), this.DataSourceManager.DataFieldManager);
            }
            set
            {
                // Set the "should/shouldn't" display property and the first field name
                this.DisplayType = value.ConditionDisplayType;
                // Field1Name selects only names already in the list, so PopulateControl must have
                // run first. Selecting a field runs fieldSelectComboBox_SelectedIndexChanged,
                // which rebuilds the operator list and resets it to index 0, so the operator has
                // to be set after this line.
                this.Field1Name = value.FieldName1;
                // Set the operator and second field/text value

                this.Operator = value.Operator;
                // Setting the radio index runs field2RadioGroup_SelectedIndexChanged, which shows
                // or hides the second field combo before its value is assigned.
                if (value.Field2IsDataFieldName)
                {
                    field2RadioGroup.SelectedIndex = DBConditionControl.FIELD2_DATA_FIELD_INDEX;
                    this.Field2Name = value.FieldName2;
                }
                else
                {
                    field2RadioGroup.SelectedIndex = DBConditionControl.FIELD2_STATIC_TEXT_INDEX;
                    this.Field2StaticText = value.Field2StaticText;
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Text elements with data go into both field lists. Named subfields of compound fields
        /// also go into both lists. Image elements go only into the first list, so an image can
        /// never serve as the second operand.
        /// </summary>
        internal void PopulateControl()
        {
            // Step thru the template's data fields, including those inside compound fields
            foreach (ITemplateDataContainer dataElement in this.DataSourceManager.DesignControl.TemplateDataFieldList)
            {
                // Text elements whose type is NoData are skipped, because they hold no value to
                // compare.
                if (dataElement is TemplateObjectText && dataElement.FieldType != DataField.DataFieldType.NoData)
                {
                    fieldSelectComboBox.Properties.Items.Add(dataElement.FieldName);
                    field2SelectComboBox.Properties.Items.Add(dataElement.FieldName);
                }
                else if (dataElement is TemplateObjectCompoundField)
                {
                    foreach (TemplateObjectText textDataElement in (dataElement as TemplateObjectCompoundField).CompoundFieldList)
                    {
                        // Compound subfields with blank names are skipped, since they cannot be
                        // looked up by name later.
                        if (!string.IsNullOrWhiteSpace(textDataElement.FieldName))
                        {
                            fieldSelectComboBox.Properties.Items.Add(textDataElement.FieldName);
                            field2SelectComboBox.Properties.Items.Add(textDataElement.FieldName);
                        }
                    }
                }
                else if (dataElement is TemplateObjectImage && dataElement.FieldType != DataField.DataFieldType.BitStreamImage)
                {
                    // Only photo (bitmap) image data elements can have a conditional
                    fieldSelectComboBox.Properties.Items.Add(dataElement.FieldName);
                }
            }
        }
        #endregion

        #region Private Methods
        internal ConditionDisplayType DisplayType
        {
            // Maps radio index 0 to Should; every other index maps to ShouldNot.
            get { return (this.visibilityRadioGroup.SelectedIndex == DBConditionControl.DISPLAY_WHEN_INDEX ? ConditionDisplayType.Should : ConditionDisplayType.ShouldNot); }
            set { this.visibilityRadioGroup.SelectedIndex = (value == ConditionDisplayType.Should ? DBConditionControl.DISPLAY_WHEN_INDEX : DBConditionControl.DO_NOT_DISPLAY_WHEN_INDEX); }
        }
        internal string Field1Name
        {
            get { return this.fieldSelectComboBox.SelectedItem as string; }
            set
            {
                // An unknown name is ignored and the previous selection stays, so a rule naming a
                // field that is no longer in the template keeps whatever was selected before.
                if (this.fieldSelectComboBox.Properties.Items.Contains(value))
                {
                    this.fieldSelectComboBox.SelectedItem = value;
                }
            }
        }
        internal CompareOperator Operator
        {
            get
            {
                // Compares the selected item with the localized resource strings. Any item that is
                // not one of the first three strings falls through to IsNotNullOrBlank.
                if (this.operatorSelectComboBox.SelectedItem.Equals(Properties.Resources.ConditionEquals))
                {
                    return CompareOperator.Equal;
                }
                else if (this.operatorSelectComboBox.SelectedItem.Equals(Properties.Resources.ConditionDoesNotEqual))
                {
                    return CompareOperator.NotEqual;
                }
                else if (this.operatorSelectComboBox.SelectedItem.Equals(Properties.Resources.ConditionIsNullOrBlank))
                {
                    return CompareOperator.IsNullOrBlank;
                }

                return CompareOperator.IsNotNullOrBlank;
            }
            set
            {
                switch (value)
                {
                    case CompareOperator.Equal:
                        this.operatorSelectComboBox.SelectedItem = Properties.Resources.ConditionEquals;
                        break;
                    case CompareOperator.NotEqual:
                        this.operatorSelectComboBox.SelectedItem = Properties.Resources.ConditionDoesNotEqual;
                        break;
                    case CompareOperator.IsNullOrBlank:
                        this.operatorSelectComboBox.SelectedItem = Properties.Resources.ConditionIsNullOrBlank;
                        break;
                    // Any value other than the three named cases selects the not-null-or-blank
                    // entry.
                    default:
                        this.operatorSelectComboBox.SelectedItem = Properties.Resources.ConditionIsNotNullOrBlank;
                        break;
                }
            }
        }
        internal string Field2Name
        {
            get { return this.field2SelectComboBox.SelectedItem as string; }
            set
            {
                if (this.field2SelectComboBox.Properties.Items.Contains(value))
                {
                    this.field2SelectComboBox.SelectedItem = value;
                }
            }
        }
        internal string Field2StaticText
        {
            get { return this.field2TextEdit.Text; }
            set { this.field2TextEdit.Text = value; }
        }

        /// <summary>
        /// Clears and rebuilds the list. Equals and does-not-equal come first only for text fields;
        /// in every case the first entry ends up selected. For example, passing false leaves two
        /// entries, and index 0 is the is-null-or-blank entry.
        /// </summary>
        private void PopulateOperatorsDropdownList(bool showEqualsAndNotEquals)
        {
            this.operatorSelectComboBox.Properties.Items.Clear();
            if (showEqualsAndNotEquals)
            {
                this.operatorSelectComboBox.Properties.Items.Add(Properties.Resources.ConditionEquals);
                this.operatorSelectComboBox.Properties.Items.Add(Properties.Resources.ConditionDoesNotEqual);
            }
            this.operatorSelectComboBox.Properties.Items.Add(Properties.Resources.ConditionIsNullOrBlank);
            this.operatorSelectComboBox.Properties.Items.Add(Properties.Resources.ConditionIsNotNullOrBlank);
            this.operatorSelectComboBox.SelectedIndex = 0;
        }
        /// <summary>
        /// Chooses between a fixed picklist and free text for the static second operand, and shows
        /// the matching editor.
        /// </summary>
        private void PopulateStaticCompareControls()
        {
            bool isNonFreeformField = false;

            if (Field1Name != null)
            {
                string selectedFieldName = null;
                string[] selectedFieldList = null;
                if (GetCurrentFieldListInfo != null)
                {
                    // The host reports the field it has selected and that field's list, which may
                    // differ from the template's stored picklist.
                    GetCurrentFieldListInfo(out selectedFieldName, out selectedFieldList);
                }

                // The host's list is used only when it describes the same field. For example, if
                // the host reports "Dept" with A and B and Field1Name is "Dept", A and B are
                // offered. If Field1Name is "Title", the list comes from Title's own picklist, or
                // there is none.
                if (!String.IsNullOrEmpty(Field1Name) && (selectedFieldName != Field1Name))
                {
                    selectedFieldList = null;
                    if (DataSourceManager.DataFieldManager.ContainsFieldWithName(Field1Name))
                    {
                        DataField.ITemplateField fieldRef = DataSourceManager.DataFieldManager[Field1Name];
                        if ((fieldRef != null) && fieldRef.UsePicklist)
                        {
                            selectedFieldList = fieldRef.Picklist.ToArray();
                        }
                    }
                }

                // We need to populate the static control with a list of choices
                if ((selectedFieldList != null) && (selectedFieldList.Length > 0))
                {
                    listSelectComboBox.Properties.Items.Clear();
                    listSelectComboBox.Properties.Items.AddRange(selectedFieldList);
                    // Keeps the current value if it is still in the new list; otherwise the first
                    // choice is selected.
                    if (this.listSelectComboBox.Properties.Items.Contains(this.listSelectComboBox.EditValue))
                    {
                        listSelectComboBox.SelectedItem = this.listSelectComboBox.EditValue;
                    }
                    else
                    {
                        listSelectComboBox.SelectedIndex = 0;
                    }

                    isNonFreeformField = true;
                }
            }

            // Decide what to display based on if the Field2 value is going to be from a static list
            if (this.field2RadioGroup.SelectedIndex == DBConditionControl.FIELD2_STATIC_TEXT_INDEX)
            {
                // In static-text mode, exactly one of the picklist combo and the text edit is
                // visible. In data-field mode, both are hidden.
                listSelectComboBox.Visible = isNonFreeformField;
                field2TextEdit.Visible = !isNonFreeformField;
            }
            else
            {
                // Not using static text option for Field2
                this.listSelectComboBox.Visible = this.field2TextEdit.Visible = false;
            }
        }
        #endregion

        #region IPropertyControl Members

        public string PropertyCaption
        {
            get { return Properties.Resources.PropertyCaptionCondition; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public IButtonControl AcceptButton
        {
            // Returning null leaves the OK button unregistered as an accept button, so Enter does
            // not trigger the validation in okButton_Click through this property.
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get { return this.cancelButton; }
        }

        #endregion

        #region Control Events
        private void DBConditionControl_Load(object sender, EventArgs e)
        {
            // Runs on load, after any ConditionExpression assignment, so the picklist can be
            // matched against the static text that was loaded.
            PopulateStaticCompareControls();

            if (this.listSelectComboBox.Visible)
            {
                // Re-selects the stored static text when it is a picklist choice; otherwise it
                // falls back to the first choice. That selection then overwrites Field2StaticText
                // through listSelectComboBox_SelectedIndexChanged.
                if (this.listSelectComboBox.Properties.Items.Contains(Field2StaticText))
                {
                    this.listSelectComboBox.SelectedItem = Field2StaticText;
                }
                else if(this.listSelectComboBox.Properties.Items.Count > 0)
                    this.listSelectComboBox.SelectedIndex = 0;
            }
        }

        private void field2RadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The second field combo is shown only in data-field mode; the static editors are
            // sorted out by the call below.
            this.field2SelectComboBox.Visible = (this.field2RadioGroup.SelectedIndex == DBConditionControl.FIELD2_DATA_FIELD_INDEX);
            PopulateStaticCompareControls();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A first field is always required. The null/blank operators need no second operand;
            // the other operators need a non-empty field name or non-empty text, depending on the
            // mode.
            if ((this.Field1Name != null) && (this.Field1Name.Length > 0))
            {
                bool pass = false;
                bool isDataField = (this.field2RadioGroup.SelectedIndex == DBConditionControl.FIELD2_DATA_FIELD_INDEX);
                if ((this.Operator == CompareOperator.IsNullOrBlank) || (this.Operator == CompareOperator.IsNotNullOrBlank))
                {
                    pass = true;
                }
                else if ((isDataField && (this.Field2Name != null) && (this.Field2Name.Length > 0))
                    || (!isDataField && !String.IsNullOrEmpty(this.Field2StaticText)))
                {
                    pass = true;
                }

                if (pass)
                {
                    // If the control is not hosted in a form, nothing closes, and the warning
                    // below is shown even though the entries were valid.
                    Form f = this.FindForm();
                    if (f != null)
                    {
                        f.DialogResult = DialogResult.OK;
                        f.Close();
                        return;
                    }
                }
            }

            // If we're here, there is some problem with the selected values.
            if (XtraMessageBox.Show(Properties.Resources.ConditionExpressionInvalid,
                Properties.Resources.WarningDialogCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                // Cancel on the warning clicks the cancel button, whose DialogResult is Cancel. OK
                // returns to the editor so the user can correct the entries.
                this.cancelButton.PerformClick();
            }
        }

        private void operatorSelectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null/blank operators compare against nothing, so the whole second-operand group
            // is disabled for them.
            this.field2GroupControl.Enabled = ((this.Operator != CompareOperator.IsNullOrBlank) && (this.Operator != CompareOperator.IsNotNullOrBlank));
        }

        private void fieldSelectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.fieldSelectComboBox.SelectedItem != null)
            {
                ITemplateDataContainer selectedDataContainer = this.DataSourceManager.DesignControl.TemplateDataFieldList.FindByName(this.fieldSelectComboBox.SelectedItem as String);

                if (selectedDataContainer != null)
                {
                    // Image fields are offered only the null/blank operators. If the name is not
                    // found, the operator list is left as it was.
                    PopulateOperatorsDropdownList(selectedDataContainer is TemplateObjectText);
                }

            }

            PopulateStaticCompareControls();
        }

        private void listSelectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the picklist choice into the text edit, because the getter, validation and
            // Load all read Field2StaticText; an empty selection clears it.
            this.Field2StaticText = (this.listSelectComboBox.SelectedItem != null ? this.listSelectComboBox.SelectedItem as string : String.Empty);
        }
        #endregion
    }
}
