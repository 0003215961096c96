/*
 * Reads ODBC data source names from the registry into a combo box and lets the user pick one,
 * optionally enter credentials, and set read-only and schema-filter options. Outside design mode,
 * the constructor fills the list through GetODBCSources, selects the first entry and runs the
 * credentials handler once. The credentials control's enabled state therefore matches its check
 * box from the start. Choosing a source shows the schema-filter box only when that source's
 * recorded driver name contains "SQORA". BuildConnectionString turns DSN, UserName and Password
 * into an ODBC connection string.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// ODBC-specific configuration controls
    /// </summary>
    public partial class ODBCConnection : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// stores ODBC connection drivers
        /// </summary>
        private SortedList<string, string> _odbcSourceDriverTable = new SortedList<string, string>();

        /// <summary>
        /// ODBC data source name
        /// </summary>
        public string DSN
        {
            get
            {
                if (!DesignMode)
                {
                    // SelectedItem is null when nothing is chosen, and the coalesce turns that
                    // into an empty string instead of throwing.
                    return (comboBoxEdit1.SelectedItem ?? string.Empty).ToString();
                }

                return string.Empty;
            }
            set
            {
                // A name that is not in the list is ignored and the previous selection stays. For
                // example, setting "Missing" when the list holds only "A" leaves "A" selected.
                if (comboBoxEdit1.Properties.Items.Contains(value))
                {
                    comboBoxEdit1.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// ODBC connection UserName
        /// </summary>
        public string UserName
        {
            get
            {
                return this.userNameAndPassword1.UserName;
            }
            set
            {
                this.userNameAndPassword1.UserName = value;
                // A non-empty user name ticks the credentials box, which enables the credentials
                // control through its CheckedChanged handler. A null or empty value leaves the box
                // as it is.
                if (!string.IsNullOrEmpty(value))
                {
                    this.checkEditRequireUserNameAndPassword.Checked = true;
                }
            }
        }

        /// <summary>
        /// ODBC connection password
        /// </summary>
        public string Password
        {
            get
            {
                return this.userNameAndPassword1.Password;
            }
            set
            {
                // Unlike UserName, this setter leaves the credentials check box alone.
                this.userNameAndPassword1.Password = value;
            }
        }

        /// <summary>
        /// userpreference setting for the ODBC connection.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return readOnlyCheckBox.Checked;
            }
            set
            {
                readOnlyCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// get schema name from the connection username
        /// </summary>
        public string SchemaName
        {
            get
            {
                // The schema is the connection's user name itself, and only while the filter box
                // is ticked.
                if (this.filterTablesBasedOnUserSchemaCheckBox.Checked == false)
                {
                    return string.Empty;
                }
                return this.UserName;
            }
            set
            {
                // The value only decides whether the filter box is ticked and is not stored.
                // Setting "SCOTT" ticks the box, and the getter then returns whatever UserName
                // holds.
                this.filterTablesBasedOnUserSchemaCheckBox.Checked = (value != null && value.Length > 0);
            }
        }

        /// <summary>
        /// Setting to show or hide the read only checkbox
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ShowReadOnlyCheckbox
        {
            get
            {
                return this.readOnlyCheckBox.Visible;
            }
            set
            {
                this.readOnlyCheckBox.Visible = value;
            }
        }

        public ODBCConnection()
        {
            InitializeComponent();
            if (!DesignMode)
            {
                GetODBCSources();
                // Changing the selection fires comboBoxEdit1_SelectedIndexChanged, so the
                // schema-filter box's visibility is set for the first source.
                comboBoxEdit1.SelectedIndex = 0;
                // Called directly because no CheckedChanged fires during construction, so the
                // credentials control would not otherwise reflect the initial check state.
                checkEditRequireUserNameAndPassword_CheckedChanged(this, new EventArgs());
            }
        }

        private void GetODBCSources()
        {
            List<String> odbcSourceNames = new List<String>();


            RegistryKey odbcInstance = Registry.LocalMachine;
            try
            {
                string odbcKeyPath = @"Software\ODBC\ODBC.ini\";
                // Machine-wide sources are read first from the native key. odbcKeyPath keeps
                // whichever root is found, so the per-DSN lookups below use that same root.
                odbcInstance = Registry.LocalMachine.OpenSubKey(odbcKeyPath + "ODBC Data Sources");

                if (odbcInstance == null)
                {
                    // Falls back to the Wow6432Node path only when the native key is absent.
                    odbcKeyPath = @"Software\Wow6432Node\ODBC\ODBC.ini\";
                    odbcInstance = Registry.LocalMachine.OpenSubKey(odbcKeyPath + "ODBC Data Sources");
                }

                if (odbcInstance != null && odbcInstance.ValueCount > 0)
                {
                    string[] valueNames = odbcInstance.GetValueNames();
                    odbcSourceNames.AddRange(valueNames);
                    foreach (String dsn in odbcSourceNames)
                    {
                        try
                        {
                            // Each DSN has its own subkey holding a Driver value. A failure for
                            // one DSN is swallowed so the remaining DSNs are still read.
                            RegistryKey dsnInfo = Registry.LocalMachine.OpenSubKey(odbcKeyPath + dsn);
                            object t = dsnInfo.GetValue("Driver");
                            // ContainsKey keeps the first driver recorded for a name.
                            if (!_odbcSourceDriverTable.ContainsKey(dsn))
                                _odbcSourceDriverTable.Add(dsn, (dsnInfo.GetValue("Driver") as String) ?? string.Empty);
                        }
                        catch { }
                    }
                }

                odbcInstance = Registry.CurrentUser;
                // User sources are read next and appended after the machine ones. A name present
                // in both appears twice in the combo box, while the driver table keeps the machine
                // entry.
                odbcInstance = odbcInstance.OpenSubKey(@"Software\ODBC\ODBC.ini\ODBC Data Sources");

                if (odbcInstance.ValueCount > 0)
                {
                    string[] odbcValueNames = odbcInstance.GetValueNames();
                    odbcSourceNames.AddRange(odbcValueNames);
                    foreach (String dsn in odbcValueNames)
                    {
                        try
                        {
                            object driver = Registry.CurrentUser.OpenSubKey(@"Software\ODBC\ODBC.ini\" + dsn).GetValue("Driver");
                            if (!_odbcSourceDriverTable.ContainsKey(dsn))
                                _odbcSourceDriverTable.Add(dsn, driver != null ? driver.ToString() : string.Empty);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception) { }
            // This runs after the try, so every name collected before an exception is still
            // listed.
            this.comboBoxEdit1.Properties.Items.AddRange(odbcSourceNames.ToArray());
        }

        private void checkEditRequireUserNameAndPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking clears both fields, so stale credentials are not kept or sent.
            if (!checkEditRequireUserNameAndPassword.Checked)
            {
                userNameAndPassword1.UserName = string.Empty;
                userNameAndPassword1.Password = string.Empty;
            }
            this.userNameAndPassword1.Enabled = (this.checkEditRequireUserNameAndPassword.Checked);
        }

        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The box is shown only when the selected DSN is in the driver table and its
            // upper-cased driver name contains "SQORA". For example, "sqora32.dll" becomes
            // "SQORA32.DLL" and matches.
            if ((comboBoxEdit1.SelectedIndex >= 0) && _odbcSourceDriverTable.ContainsKey(comboBoxEdit1.SelectedItem as string) && _odbcSourceDriverTable[comboBoxEdit1.SelectedItem as string].ToUpper().Contains("SQORA"))
            {
                this.filterTablesBasedOnUserSchemaCheckBox.Visible = true;
            }
            else
            {
                this.filterTablesBasedOnUserSchemaCheckBox.Visible = false;
            }
        }

        internal string BuildConnectionString()
        {
            OdbcConnectionStringBuilder odbcConnectionStringBuilder = new OdbcConnectionStringBuilder();

            odbcConnectionStringBuilder.Dsn = this.DSN;

            // UID and PWD are added only when a user name is present, so a password entered
            // without a user name is left out of the string.
            if (!String.IsNullOrEmpty(this.UserName))
            {
                odbcConnectionStringBuilder.Add("UID", this.UserName);
                odbcConnectionStringBuilder.Add("PWD", this.Password);
            }

            return odbcConnectionStringBuilder.ToString();
        }

    }
}
