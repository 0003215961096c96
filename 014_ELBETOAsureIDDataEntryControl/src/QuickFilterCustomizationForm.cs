using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Chooses which of a template's filterable columns the quick filter offers.
    /// </summary>
    public class QuickFilterCustomizationForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly Dictionary<string, DataFieldType> m_columns;
        private CheckedListBoxControl listColumns;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        /// <param name="columns">Every filterable column and its field type</param>
        public QuickFilterCustomizationForm(Dictionary<string, DataFieldType> columns)
        {
            m_columns = columns;
            InitializeComponent();
            foreach (string column in columns.Keys)
                listColumns.Items.Add(column, true);
        }

        /// <summary>
        /// Gets the checked columns and their field types
        /// </summary>
        public Dictionary<string, DataFieldType> ColumnAndTypes
        {
            get
            {
                Dictionary<string, DataFieldType> checkedColumns = new Dictionary<string, DataFieldType>();
                foreach (object column in listColumns.CheckedItems)
                    checkedColumns.Add(column.ToString(), m_columns[column.ToString()]);
                return checkedColumns;
            }
        }

        /// <summary>
        /// Saves the column set in the configuration, where GetFilterColumnsAndTypes reads it.
        /// </summary>
        /// <param name="customFilter">The column set and its template</param>
        /// <param name="fileName">The filter manager's file of saved filters (the set is kept in the configuration)</param>
        public void SaveCustomFilter(CustomFilter customFilter, string fileName)
        {
            DA.Config.Update(customFilter.ConfigKey, customFilter.ToString());
        }

        private void InitializeComponent()
        {
            this.listColumns = new CheckedListBoxControl();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.listColumns.CheckOnClick = true;
            this.listColumns.Location = new Point(12, 12);
            this.listColumns.Size = new Size(260, 200);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(116, 222);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 222);
            this.btnCancel.Text = Properties.Resources.strCancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 256);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.listColumns, this.btnOK, this.btnCancel });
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
