/*
 * Builds a dialog at run time with one label and editor per column: a date editor for Date fields
 * and a text box for everything else. The entered values come back as text keyed by column name.
 * InitializeComponent reads m_columns, so the constructor must assign it first. OK has no
 * DialogResult of its own; its click handler checks integer columns and closes the form with OK
 * only if they pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// One entry box per filterable column; the values entered become the quick filter.
    /// </summary>
    public class QuickFilterForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Maps column names to field types. The same keys index m_editors and the result of
        /// FilterColumnValues.
        /// </summary>
        private readonly Dictionary<string, DataFieldType> m_columns;
        private readonly Dictionary<string, BaseEdit> m_editors = new Dictionary<string, BaseEdit>();
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        /// <param name="columns">The filterable columns and their field types</param>
        public QuickFilterForm(Dictionary<string, DataFieldType> columns)
        {
            m_columns = columns;
            InitializeComponent();
        }

        /// <summary>
        /// Gets the value entered per column (empty for a column left blank); dates as text.
        /// </summary>
        public Dictionary<string, string> FilterColumnValues
        {
            get
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (KeyValuePair<string, BaseEdit> editor in m_editors)
                {
                    DateEdit dateEdit = editor.Value as DateEdit;
                    if (dateEdit != null)
                        values[editor.Key] = dateEdit.EditValue == null ? string.Empty : dateEdit.DateTime.ToShortDateString();
                    else
                        values[editor.Key] = editor.Value.Text.Trim();
                }
                return values;
            }
        }

        /// <summary>
        /// Integer columns must hold whole numbers, which the filter parses as Int64.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            long number;
            foreach (KeyValuePair<string, string> value in FilterColumnValues)
            {
                DataFieldType type = m_columns[value.Key];
                // A blank value is accepted. Text such as "12a", or a number beyond the Int64
                // range, fails TryParse.
                if ((type == DataFieldType.Integer || type == DataFieldType.AutoIncrement) && value.Value.Length > 0 && !Int64.TryParse(value.Value, out number))
                {
                    XtraMessageBox.Show(Properties.Resources.strInvalidValue, Properties.Resources.strQuickFilter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Focuses the first invalid editor and returns without setting DialogResult,
                    // so the form stays open.
                    m_editors[value.Key].Focus();
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Rows are 28 pixels apart, starting at y 12. With three columns, y ends at 96, the
        /// buttons sit at 104 and the client height is 140.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            int y = 12;
            foreach (KeyValuePair<string, DataFieldType> column in m_columns)
            {
                LabelControl label = new LabelControl();
                label.Location = new Point(12, y + 3);
                label.Text = column.Key;
                BaseEdit editor = column.Value == DataFieldType.Date ? (BaseEdit)new DateEdit() : new TextEdit();
                editor.Location = new Point(140, y);
                editor.Size = new Size(180, 20);
                editor.Name = column.Key;
                m_editors.Add(column.Key, editor);
                this.Controls.Add(label);
                this.Controls.Add(editor);
                y += 28;
            }
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnOK.Location = new Point(164, y + 8);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(245, y + 8);
            this.btnCancel.Text = Properties.Resources.strCancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new Size(332, y + 44);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strQuickFilter;
            this.ResumeLayout(false);
        }
    }
}
