/*
 * Edits a compound field as an ordered list of parts, where each part is either an existing data
 * field or a static label. Text formatting is edited alongside and delegated to an embedded
 * formatting control. Parts live in a private copy of the given list. The add, move and remove
 * handlers change that copy and then call ShowParts, which rebuilds the visible list so its
 * indexes stay equal to the copy's. The caller reads the result back through FieldList and the
 * text properties. The dialog's closing check keeps it open until there is a name and at least one
 * part.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using DataFieldType = ELBETO.AsureID.Template.DataField.DataFieldType;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Properties of a compound field: its name, its parts in order (existing data fields and
    /// static labels) and its text formatting. Parts are edited on a copy of the list, which
    /// FieldList returns.
    /// </summary>
    public class CompoundDataFieldPropertiesControl : UserControl, ITextPropertiesControl, ICancelablePropertiesControl
    {
        /// <summary>
        /// Kept so AddFieldPart can look up a chosen field's type by name.
        /// </summary>
        private DataSourceManager m_dataSourceManager;
        /// <summary>
        /// Working copy of the parts. The caller's list is copied in, never changed, so Cancel
        /// leaves it as it was.
        /// </summary>
        private TemplateCompoundFieldList m_fieldList = new TemplateCompoundFieldList(4);
        /// <summary>
        /// Nothing in this control enqueues into it, so callers always receive an empty queue.
        /// </summary>
        private Queue<IDataFieldAction> m_dataFieldActions = new Queue<IDataFieldAction>();
        private TextFormattingControl m_formatting = new TextFormattingControl();
        private DevExpress.XtraEditors.TextEdit m_name = new DevExpress.XtraEditors.TextEdit();
        private ListBox m_parts = new ListBox();
        private ComboBox m_fields = new ComboBox();
        private DevExpress.XtraEditors.TextEdit m_label = new DevExpress.XtraEditors.TextEdit();
        private Button m_okButton = new Button();
        private Button m_cancelButton = new Button();

        internal CompoundDataFieldPropertiesControl(DataSourceManager dataSourceManager, TemplateCompoundFieldList fieldList, List<bool> isFieldInTestDbList)
        {
            m_dataSourceManager = dataSourceManager;
            m_formatting.DataSourceManager = dataSourceManager;
            m_formatting.AutoSizingMode = AutoSizingMode.ReduceToFit;
            // A null list starts the editor with no parts.
            if (fieldList != null)
                m_fieldList.AddRange(fieldList);

            m_fields.DropDownStyle = ComboBoxStyle.DropDownList;
            // Only non-internal fields are offered. With no manager or no field manager, the combo
            // stays empty and Add field does nothing.
            if (dataSourceManager != null && dataSourceManager.DataFieldManager != null)
            {
                foreach (ELBETO.AsureID.Template.DataField.ITemplateField field in dataSourceManager.DataFieldManager)
                {
                    if (!field.IsInternal)
                        m_fields.Items.Add(field.Name);
                }
            }

            Button addField = new Button { Text = "Add field", AutoSize = true };
            Button addLabel = new Button { Text = "Add label", AutoSize = true };
            Button remove = new Button { Text = "Remove", AutoSize = true };
            Button up = new Button { Text = "Up", AutoSize = true };
            Button down = new Button { Text = "Down", AutoSize = true };
            addField.Click += delegate { AddFieldPart(); };
            addLabel.Click += delegate { AddLabelPart(); };
            // Remove reuses MovePart with offset 0, which takes the part out without inserting it
            // again.
            remove.Click += delegate { MovePart(0); };
            up.Click += delegate { MovePart(-1); };
            down.Click += delegate { MovePart(1); };

            // Two-column table: the empty labels below fill the caption column, so each button row
            // lands beside the Parts list.
            TableLayoutPanel top = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            top.Controls.Add(new Label { Text = "Name", AutoSize = true });
            top.Controls.Add(m_name);
            m_parts.Height = 80;
            m_parts.Width = 260;
            top.Controls.Add(new Label { Text = "Parts", AutoSize = true });
            top.Controls.Add(m_parts);
            FlowLayoutPanel fieldRow = new FlowLayoutPanel { AutoSize = true };
            fieldRow.Controls.AddRange(new System.Windows.Forms.Control[] { m_fields, addField });
            FlowLayoutPanel labelRow = new FlowLayoutPanel { AutoSize = true };
            labelRow.Controls.AddRange(new System.Windows.Forms.Control[] { m_label, addLabel });
            FlowLayoutPanel editRow = new FlowLayoutPanel { AutoSize = true };
            editRow.Controls.AddRange(new System.Windows.Forms.Control[] { remove, up, down });
            top.Controls.Add(new Label());
            top.Controls.Add(fieldRow);
            top.Controls.Add(new Label());
            top.Controls.Add(labelRow);
            top.Controls.Add(new Label());
            top.Controls.Add(editRow);

            m_okButton.Text = "OK";
            m_okButton.DialogResult = DialogResult.OK;
            m_cancelButton.Text = "Cancel";
            m_cancelButton.DialogResult = DialogResult.Cancel;
            // Right-to-left flow places the first added button, Cancel, at the far right, with OK
            // to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(m_cancelButton);
            buttons.Controls.Add(m_okButton);

            // The filling formatting control is added first, so WinForms docks it last and it
            // takes only the space left between the top table and the button bar.
            m_formatting.Dock = DockStyle.Fill;
            Controls.Add(m_formatting);
            Controls.Add(top);
            Controls.Add(buttons);
            Size = new Size(460, 720);
            ShowParts();
        }

        /// <summary>
        /// Static labels are shown in quotes and fields as &lt;&lt;name&gt;&gt;. Item i always
        /// stands for m_fieldList[i], which MovePart relies on.
        /// </summary>
        private void ShowParts()
        {
            m_parts.Items.Clear();
            foreach (TemplateObjectText part in m_fieldList)
            {
                m_parts.Items.Add(part.FieldType == DataFieldType.StaticText ? "\"" + part.LabelText + "\"" : "<<" + part.FieldName + ">>");
            }
        }

        private void AddFieldPart()
        {
            // Without a selected field the click does nothing. The field's type is read from the
            // manager so the new part renders like that field.
            string fieldName = m_fields.SelectedItem as string;
            if (fieldName == null)
                return;
            ELBETO.AsureID.Template.DataField.ITemplateField field = m_dataSourceManager.DataFieldManager[fieldName];
            m_fieldList.Add(new TemplateObjectText(m_dataSourceManager.DataFieldManager, fieldName, field.FieldType));
            ShowParts();
        }

        /// <summary>
        /// The label box is cleared after each add. An empty box still adds a label part with empty
        /// text.
        /// </summary>
        private void AddLabelPart()
        {
            TemplateObjectText label = new TemplateObjectText();
            label.FieldType = DataFieldType.StaticText;
            label.LabelText = m_label.Text;
            m_fieldList.Add(label);
            m_label.Text = String.Empty;
            ShowParts();
        }

        /// <summary>
        /// Moves the selected part by offset; an offset of 0 removes it.
        /// </summary>
        private void MovePart(int offset)
        {
            // The part is always taken out first. A nonzero offset reinserts it at a position
            // clamped to the shortened list. For example, with 3 parts, moving the last one down
            // removes it (count 2), then Min(2, 3) = 2 puts it back last. Moving the first one up
            // gives Max(0, -1) = 0.
            int index = m_parts.SelectedIndex;
            if (index < 0)
                return;
            TemplateObjectText part = m_fieldList[index];
            m_fieldList.RemoveAt(index);
            if (offset != 0)
            {
                int newIndex = Math.Max(0, Math.Min(m_fieldList.Count, index + offset));
                m_fieldList.Insert(newIndex, part);
                ShowParts();
                // Reselecting the moved part lets repeated Up or Down clicks keep moving the same
                // part.
                m_parts.SelectedIndex = newIndex;
            }
            else
            {
                // After a removal the rebuilt list has no selection, so another click on Remove
                // does nothing until a part is picked.
                ShowParts();
            }
        }

        /// <summary>
        /// Returns the working list itself, with all edits, not a further copy.
        /// </summary>
        internal TemplateCompoundFieldList FieldList
        {
            get { return m_fieldList; }
        }

        /// <summary>
        /// Data field actions made in the dialog (none: parts only use existing fields).
        /// </summary>
        internal Queue<IDataFieldAction> DataFieldActions
        {
            get { return m_dataFieldActions; }
        }

        public void HideLaserFunctionalities()
        {
            m_formatting.HideLaserFunctionalities();
        }

        #region ITextPropertiesControl

        public ICancelablePropertiesControl Control
        {
            get { return this; }
        }

        public GraphicsUnit ViewGraphicsUnit
        {
            get { return m_formatting.ViewGraphicsUnit; }
            set { m_formatting.ViewGraphicsUnit = value; }
        }

        /// <summary>
        /// Puts the caret in the name box once the hosting form is visible.
        /// </summary>
        public void ParentFormShown(Form form)
        {
            m_name.Focus();
        }

        /// <summary>
        /// Stored only; no row of the control shows or edits it.
        /// </summary>
        public DataFieldType FieldType { get; set; }

        public string FieldName
        {
            get { return m_name.Text; }
            set { m_name.Text = value; }
        }

        /// <summary>
        /// These text properties pass straight through to the formatting control, which holds their
        /// values.
        /// </summary>
        public string FontName { get { return m_formatting.FontName; } set { m_formatting.FontName = value; } }
        public float FontHeight { get { return m_formatting.FontHeight; } set { m_formatting.FontHeight = value; } }
        public Color FontColor { get { return m_formatting.FontColor; } set { m_formatting.FontColor = value; } }
        public FontStyle FontStyle { get { return m_formatting.FontStyle; } set { m_formatting.FontStyle = value; } }
        public StringAlignment HAlign { get { return m_formatting.HAlign; } set { m_formatting.HAlign = value; } }
        public StringAlignment VAlign { get { return m_formatting.VAlign; } set { m_formatting.VAlign = value; } }
        public bool AutoSizeStaticText { get { return m_formatting.AutoSizeStaticText; } set { m_formatting.AutoSizeStaticText = value; } }
        public bool ReduceFontSizeToFit { get { return m_formatting.ReduceFontSizeToFit; } set { m_formatting.ReduceFontSizeToFit = value; } }
        public bool WordWrap { get { return m_formatting.WordWrap; } set { m_formatting.WordWrap = value; } }
        public int RotationAngle { get { return m_formatting.RotationAngle; } set { m_formatting.RotationAngle = value; } }
        public long PenId { get { return m_formatting.PenId; } set { m_formatting.PenId = value; } }
        public TemplateBooleanExpression DisplayCondition { get { return m_formatting.DisplayCondition; } set { m_formatting.DisplayCondition = value; } }
        public FieldVisibility Visibility { get { return m_formatting.Visibility; } set { m_formatting.Visibility = value; } }
        public Color? FrameColor { get { return m_formatting.FrameColor; } set { m_formatting.FrameColor = value; } }
        public uint FrameWidth { get { return m_formatting.FrameWidth; } set { m_formatting.FrameWidth = value; } }
        public Color? FillColor { get { return m_formatting.FillColor; } set { m_formatting.FillColor = value; } }
        public Rectangle Coordinates { get { return m_formatting.Coordinates; } set { m_formatting.Coordinates = value; } }
        public PanelType Panel { get { return m_formatting.Panel; } set { m_formatting.Panel = value; } }

        #endregion

        #region ICancelablePropertiesControl

        public string PropertyCaption
        {
            get { return Properties.Resources.PropertyCaptionCompoundField; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public new IButtonControl AcceptButton
        {
            get { return m_okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return m_cancelButton; }
        }

        /// <summary>
        /// A compound field needs a name and at least one part.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close is checked. A missing name or an empty part list cancels the close
            // silently, with no message. For example, OK with name "Full" and no parts keeps the
            // dialog open.
            Form dialog = sender as Form;
            if (dialog != null && dialog.DialogResult == DialogResult.OK && (String.IsNullOrEmpty(FieldName) || m_fieldList.Count == 0))
                e.Cancel = true;
        }

        #endregion
    }
}
