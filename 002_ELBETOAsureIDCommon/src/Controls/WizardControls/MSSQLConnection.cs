using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// User Control for MSSQL database connections
    /// </summary>
    public partial class MSSQLConnection : DevExpress.XtraEditors.XtraUserControl, IAuth
    {
        /// <summary>
        /// Never reset, so the modification warning appears at most once per instance of this
        /// control.
        /// </summary>
        bool _updateWarningShown = false;
        /// <summary>
        /// The username to connect to the sql server database
        /// </summary>
        public string UserName
        {
            set { userNameAndPassword1.UserName = value; }
            get { return userNameAndPassword1.UserName; }
        }
        /// <summary>
        /// The password to connect to the Sql Server database
        /// </summary>
        public string Password
        {
            set { userNameAndPassword1.Password = value; }
            get { return userNameAndPassword1.Password; }
        }
        /// <summary>
        /// The name of the sql server 
        /// </summary>
        public string ServerName
        {
            set { SqlServerListEdit1.Text = value; }
            get { return SqlServerListEdit1.Text; }
        }
        /// <summary>
        /// The name of the sql server initial catalog or database
        /// </summary>
        public string InitialCatalog
        {
            set { SQLInitialCatalogtextEdit.Text = value; }
            get { return SQLInitialCatalogtextEdit.Text; }
        }
        /// <summary>
        /// The database schema
        /// </summary>
        public string Schema
        {
            set { SQLSchemaTextEdit.Text = value; }
            get { return SQLSchemaTextEdit.Text; }
        }
        /// <summary>
        /// Whether or not to use windows authentication
        /// </summary>
        public bool UseWindowsAuth
        {
            set { SQLIntegratedSecuritycheckEdit.Checked = value; }
            get { return SQLIntegratedSecuritycheckEdit.Checked; }
        }

        /// <summary>
        /// Whether the database connection is read-only
        /// </summary>
        public bool IsReadOnly {
            set { readOnlyCheckBox.Checked = value; }
            get { return readOnlyCheckBox.Checked; }
        }

        /// <summary>
        /// Whether formm is in update mode
        /// </summary>
        public bool IsUpdate { get; set; }

        /// <summary>
        /// Whether to show the read-only checkbox or not
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ShowReadOnlyCheckbox { get { return readOnlyCheckBox.Visible; } set { readOnlyCheckBox.Visible = value; } }

        /// <summary>
        /// Add a server name to the drop downs lists
        /// </summary>
        /// <param name="serverName">Name of Server</param>
        public void AddServerName(string serverName)
        {
            // Names are appended without a duplicate check, so adding the same name twice lists it
            // twice.
            this.SqlServerListEdit1.Properties.Items.Add(serverName);
            // When the box is empty, this selects the first item in the list, not necessarily the
            // one just added. That sets the text and raises EditValueChanged, so a call made after
            // IsUpdate is true can show the warning.
            if ((this.SqlServerListEdit1.Text ?? "").Length == 0)
            {
                this.SqlServerListEdit1.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Basic Constructor
        /// </summary>
        public MSSQLConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The hidden fields keep their values, so Schema and IsReadOnly still return whatever they
        /// hold.
        /// </summary>
        public MSSQLConnection(bool IsNative) {
            InitializeComponent();
            if (IsNative) {
                SQLSchemaTextEdit.Visible = false;
                readOnlyCheckBox.Visible = false;
                label2.Visible = false;
            }
        }
        /// <summary>
        /// Enable or disable Sql Authentication 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SQLIntegratedSecuritycheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Windows authentication takes no user name or password, so the credentials are
            // disabled while it is checked. This runs only when the value changes, including a
            // change made through UseWindowsAuth.
            userNameAndPassword1.Enabled = !SQLIntegratedSecuritycheckEdit.Checked;
        }

        /// <summary>
        /// Wired to the server, catalog and schema editors only, so credential, authentication and
        /// read-only changes do not warn. The setters raise it too, so fill values before setting
        /// IsUpdate to true.
        /// </summary>
        private void EditValueChanged(object sender, EventArgs e)
        {
            if (IsUpdate && !_updateWarningShown)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Common.Properties.Resources.DataSourceDataSourceModifiedWarning, Common.Properties.Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                _updateWarningShown = true;
            }
        }
    }
}
