using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// User control for connecting to an MS ACCESS database
    /// </summary>
    public partial class MSACCESSConnection : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The filename of the Access mdb
        /// </summary>
        public string FileName
        {
            set { txtAccessDBPath.Text = value; }
            get { return txtAccessDBPath.Text; }
        }

        /// <summary>
        /// The password for the access database
        /// </summary>
        public string DatabasePassword
        {
            set { txtAccessDbPassword.Text = value; }
            get { return txtAccessDbPassword.Text; }
        }

        /// <summary>
        /// Whether or not the database connection is read-only
        /// </summary>
        public bool IsReadOnly
        {
            set { readOnlyCheckBox.Checked = value; }
            get { return readOnlyCheckBox.Checked; }
        }

        /// <summary>
        /// Whether the form is in update mode or not
        /// </summary>
        public bool IsUpdate { get; set; }

        /// <summary>
        /// Never reset, so the modification warning appears at most once per instance of this
        /// control.
        /// </summary>
        bool _updateWarningShown = false;
        /// <summary>
        /// Whether to show the Read Only check box or not
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ShowReadOnlyCheckbox { get { return readOnlyCheckBox.Visible; } set { readOnlyCheckBox.Visible = value; } }

        /// <summary>
        /// Basic contrusctor
        /// </summary>
        public MSACCESSConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// IsNative hides the read-only box, but its Checked state is kept, so IsReadOnly still
        /// returns it.
        /// </summary>
        public MSACCESSConnection(bool IsNative) {
            InitializeComponent();
            if (IsNative) {
                readOnlyCheckBox.Visible = false;
            }
        }
        /// <summary>
        /// Btn BROWSE Click
        /// There is only one DB so only one place to store.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var opf = new System.Windows.Forms.OpenFileDialog())
            {
                opf.Filter = ELBETO.AsureID.Common.Properties.Resources.FileFilterMSACCESS;
                opf.Multiselect = false;
                if (opf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Assigning Text raises EditValueChanged, so a browsed file counts as a change
                    // in update mode. A cancelled dialog leaves the path as it was.
                    txtAccessDBPath.Text = opf.FileName;
                }
            }
        }

        /// <summary>
        /// Only the path editor is wired to this handler, so password and read-only edits never
        /// warn. The FileName setter also fires it, so load values before setting IsUpdate to true.
        /// </summary>
        private void txtAccessDBPath_EditValueChanged(object sender, EventArgs e)
        {
            if (IsUpdate && !_updateWarningShown)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Common.Properties.Resources.DataSourceDataSourceModifiedWarning, Common.Properties.Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                _updateWarningShown = true;
            }
        }
    }
}
