using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// User Control for MySql database connections
    /// </summary>
    public partial class MySQLConnection : DevExpress.XtraEditors.XtraUserControl, IAuth
    {
        /// <summary>
        /// Never reset, so the modification warning appears at most once per instance of this
        /// control.
        /// </summary>
        private bool _updateWarningShown = false;
        /// <summary>
        /// The username to connect to the mysql database
        /// </summary>
        public string UserName
        {
            set { userNameAndPassword1.UserName = value; }
            get { return userNameAndPassword1.UserName; }
        }

        /// <summary>
        /// The password to connect to the mysql database
        /// </summary>
        public string Password
        {
            set { userNameAndPassword1.Password = value; }
            get { return userNameAndPassword1.Password; }
        }

        /// <summary>
        /// The name of the server
        /// </summary>
        public string ServerName
        {
            set { textEditMySQLServerName.Text = value; }
            get { return textEditMySQLServerName.Text; }
        }

        /// <summary>
        /// The name of the database or initial catalog
        /// </summary>
        public string DatabaseName
        {
            set { textEditMySqlDatabaseName.Text = value; }
            get { return textEditMySqlDatabaseName.Text; }
        }

        /// <summary>
        /// The port for the server
        /// </summary>
        public string Port
        {
            // Kept as text; nothing in this control checks that it is a number.
            set { textEditMySqlPort.Text = value; }
            get { return textEditMySqlPort.Text; }
        }

        /// <summary>
        /// Whether the form is in update mode
        /// </summary>
        public bool IsUpdate { get; set; }

        /// <summary>
        /// Whether this db is intended to be read only
        /// </summary>
        public bool IsReadOnly
        {
            set { readOnlyCheckBox.Checked = value; }
            get { return readOnlyCheckBox.Checked; }
        }

        /// <summary>
        /// Basic Constructor
        /// </summary>
        public MySQLConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to the server, port and database editors only, so credential and read-only changes
        /// do not warn. The ServerName, Port and DatabaseName setters raise it as well, so assign
        /// them before setting IsUpdate to true.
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
