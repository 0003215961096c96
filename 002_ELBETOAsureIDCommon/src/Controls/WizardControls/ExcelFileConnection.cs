/*
 * Wraps a path box, a header-row check box and a browse button, so a caller can read or set the
 * chosen Excel file and whether its first row holds headers. The browse handler writes the
 * dialog's choice straight into the path box.
 */
using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// Excel-specific configuration controls
    /// </summary>
    public partial class ExcelFileConnection : DevExpress.XtraEditors.XtraUserControl
    {
        public string FileName
        {
            set { this.txtTextFileDBPath.Text = value; }
            get { return txtTextFileDBPath.Text; }
        }


        public bool ContainsHeaderRow
        {
            set { this.CheckEditHeaderRow.Checked = value; }
            get { return this.CheckEditHeaderRow.Checked; }
        }

        public ExcelFileConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Excel file selection
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = Properties.Resources.FilterXLS;
                fileDialog.Multiselect = false;
                // If the dialog is cancelled, the box keeps its previous text, so FileName stays
                // unchanged.
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtTextFileDBPath.Text = fileDialog.FileName;
                }
            }
        }
    }
}
