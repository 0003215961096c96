/*
 * Runs a wizard in which the user picks a database type, enters connection details for it, can
 * test them, and saves them as the program's connection settings. The constructor sets the
 * culture, license level and images, and the Load handler fills the type list according to the
 * license level. SelectedPageChanging routes Next and Back between the type page, one detail page
 * per type and the finish page. SelectedPageChanged starts a one-time background scan for SQL
 * Server instances and shows a modal dialog until it ends. BuildConnectionString, TestConnection
 * and FinishClick all branch on the selected list text and read the matching connection control.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors.DXErrorProvider;
using ELBETO.AsureID.AppData;
using Config = ELBETO.AsureID.AppData.DA.Config;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.DataConnectionWizard.Properties;
using System.ComponentModel;
using System.Data.Sql;

namespace ELBETO.AsureID.DataConnectionWizard
{
    public partial class XtraDMWizard : XtraForm
    {

        #region Enums

        #endregion

        #region Constants
        
        /// <summary>
        /// Skin used in Load when the SkinName config value is null or empty.
        /// </summary>
        private const string DEFAULT_SKIN_NAME = "Blue";
        /// <summary>
        /// Culture used when the LanguageCode config value is null or empty.
        /// </summary>
        private const string DEFAULT_LANG_CODE = "en-US";
        #endregion

        #region Class Fields and Attributes
        /// <summary>
        /// Modal dialog shown while bgWorker enumerates servers; it is created in
        /// SelectedPageChanged and closed in bgWorker_RunWorkerCompleted.
        /// </summary>
        TaskDialog frmTaskDialog;
        /// <summary>
        /// Assigned on the worker thread by bgWorker_DoWork and read on the UI thread after
        /// completion; it stays null if the enumeration throws before returning.
        /// </summary>
        ArrayList serverList;
        /// <summary>
        /// Set after the first scan completes, whether it succeeded or not, so reaching the SQL
        /// page again does not start another scan.
        /// </summary>
        bool SQLServerListRetrieved;
        /// <summary>
        /// Gates FinishClick: while false the chosen settings are saved; when true Finish skips
        /// saving but still sets OK and exits.
        /// </summary>
        bool ErrorOccurredDuringMigration;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the ConnectionString property containing the connection string passed from an outside component
        /// </summary>  
        public string ConnectionString
        {
            get { return _ConnString; }
            set { _ConnString = value; }
        }
        private string _ConnString;
        /// <summary>
        /// Gets or sets the LicenseLevel property determining which DB types are available to the wizard
        /// </summary>
        public AsureIDLicenseLevel LicenseLevel
        {
            // Read only by the Load handler to choose the listed database types. The constructor
            // overwrites it from LicenseTracker, so a caller's value counts only if set after
            // construction and before the form loads.
            private get { return _LicenseLevel; }
            set { _LicenseLevel = value; }
        }
        /// <summary>
        /// At this level, or any other level that none of the branches in Load matches, only the
        /// default database entry is listed.
        /// </summary>
        private AsureIDLicenseLevel _LicenseLevel = AsureIDLicenseLevel.Basic;
        #endregion

        #region Constructor
        public XtraDMWizard()
        {
            // Initialize UI Culture
            string sLanguageCode = Config.GetStringValue("LanguageCode");
            // The culture is set before InitializeComponent so that ApplyResources loads the
            // localized texts and layouts for the chosen language.
            Thread.CurrentThread.CurrentCulture = string.IsNullOrEmpty(sLanguageCode) ? CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE) : CultureInfo.GetCultureInfo(sLanguageCode);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            InitializeComponent();

            // The tracker is initialized before its level is read; this assignment replaces the
            // Basic default.
            LicenseTracker.Instance.Initialize();
            LicenseLevel = LicenseTracker.Instance.LicenseLevel;

            // now set images, preferring any override images
            Image image = Global.GetOverrideImage(ImageOverrideType.SideBarImage);
            // An override image, when one exists, wins over the built-in localized sidebar image;
            // the header image below follows the same rule.
            if (image != null)
            {
                WizardDBMigration.Image = image;
            }
            else
            {
                WizardDBMigration.Image = (Image)Global.getLocalizedDecoratedSideBarImage();
            }

            Image hdrImage = Global.GetOverrideImage(ImageOverrideType.HeaderImage);
            if (hdrImage != null)
            {
                WizardDBMigration.HeaderImage = hdrImage;
            }
            else
            {
                WizardDBMigration.HeaderImage = (Image)Global.getWizardHeaderIcon();
            }
                        
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a connection string from whichever control matches the selected list text; it
        /// returns an empty string when the text matches no known type. SQL Server and Access
        /// strings go through OleDbConnectionStringBuilder, while Oracle strings are formatted by
        /// hand for System.Data.OracleClient.
        /// </summary>
        private string BuildConnectionString()
        {
            string ConnString = string.Empty;

            if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SQL)
            {
                OleDbConnectionStringBuilder connStrBuilder = new OleDbConnectionStringBuilder();
                string BackSlash = "\\";
                // Enumerated default instances come back as "NAME\" because their instance name is
                // empty; TrimEnd removes every trailing backslash, so "NAME\" becomes "NAME" while
                // "NAME\INST" is kept as is.
                string serverPlusInstanceName = mssqlConnection1.ServerName.TrimEnd(BackSlash.ToCharArray());

                connStrBuilder.Provider = "SQLOLEDB.1";
                connStrBuilder.DataSource = serverPlusInstanceName;
                connStrBuilder.Add("Initial Catalog", mssqlConnection1.InitialCatalog);
                if (!mssqlConnection1.UseWindowsAuth)
                {
                    // With SQL authentication the user ID and password stay readable in the
                    // connection string after Open; with Windows authentication SSPI is used and
                    // no credentials are added.
                    connStrBuilder.PersistSecurityInfo = true;
                    connStrBuilder.Add("Uid", mssqlConnection1.UserName);
                    connStrBuilder.Add("Pwd", mssqlConnection1.Password);
                }
                else
                {
                    connStrBuilder.PersistSecurityInfo = false;
                    connStrBuilder.Add("Integrated Security", "SSPI");
                }

                ConnString = connStrBuilder.ConnectionString;

            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ORACLE)
            {
                // The TNS form passes the alias as the data source. Otherwise a full TCP
                // descriptor is built from host and port, and the SID field is sent as
                // SERVICE_NAME.
                if (oracleConnection1.UseTnsName)
                {
                    // Tns name connection string
                    ConnString = string.Format("Data Source={0};User ID={1};PWD={2}", oracleConnection1.TnsName, oracleConnection1.UserName, oracleConnection1.Password);
                }
                else
                {
                    // Standard connection string
                    ConnString = string.Format("SERVER=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1}))(CONNECT_DATA=(SERVICE_NAME={2})));uid={3};pwd={4};", oracleConnection1.ServerName, oracleConnection1.Port, oracleConnection1.SID, oracleConnection1.UserName, oracleConnection1.Password);
                }
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ACCESS)
            {
                OleDbConnectionStringBuilder connStrBuilder = new OleDbConnectionStringBuilder();
                connStrBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                connStrBuilder.DataSource = msaccessConnection1.FileName;
                // The Jet password key is added only for a non-empty password, so an unprotected
                // .mdb gets no password entry.
                if (!string.IsNullOrEmpty(msaccessConnection1.DatabasePassword))
                {
                    connStrBuilder.Add("Jet OLEDB:Database Password", msaccessConnection1.DatabasePassword);
                }

                ConnString = connStrBuilder.ConnectionString;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_DEFAULT)
            {
                // Default database: a fixed .mdb under the user's app-data path with a fixed
                // password. FinishClick stores the same path and password, so both places must
                // change together.
                OleDbConnectionStringBuilder connStrBuilder = new OleDbConnectionStringBuilder();
                connStrBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                connStrBuilder.DataSource = Global.AppDataUserPath + @"\AsureID.mdb";
                connStrBuilder.Add("Jet OLEDB:Database Password", "<default-db-password>");

                ConnString = connStrBuilder.ConnectionString;
            }

            return ConnString;
        }

        private bool DoesFileExist(string FileName)
        {
            // The FileInfo constructor throws for a null or empty name; Exists is false both for a
            // missing file and for a directory.
            FileInfo file = new FileInfo(FileName);

            return (file.Exists);
        }

        private ArrayList GetSQLServerList()
        {
            // GetDataSources queries the network and blocks until it finishes, which is why it is
            // called only from bgWorker_DoWork. Each row becomes "server\instance", e.g.
            // "DBHOST\SQLEXPRESS".
            DataTable dt = SqlDataSourceEnumerator.Instance.GetDataSources();
            ArrayList ServerList = new ArrayList(dt.Rows.Count);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ServerList.Add(string.Format("{0}\\{1}", dt.Rows[i]["ServerName"].ToString(), dt.Rows[i]["InstanceName"].ToString()));
            }

            return ServerList;
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread; an exception thrown here reaches
            // bgWorker_RunWorkerCompleted as e.Error instead of propagating.
            serverList = GetSQLServerList();
        }
        #endregion

        #region Event Handlers
        // Startup
        private void WizardDBMigration_Load(object sender, EventArgs e)
        {
            // The skin is applied before the list is filled. The default entry is always added
            // first, so SelectedIndex 0 selects it and SelectedItem is not null when the wizard
            // starts.
            string sSkinName = Config.GetStringValue("SkinName");
            UserLookAndFeel.Default.SkinName = string.IsNullOrEmpty(sSkinName) ? DEFAULT_SKIN_NAME : sSkinName;

            DBTypesListBox.Items.Add((Resources.DB_TYPE_DEFAULT));
            // Limited adds Access; Standard adds Access and SQL Server; Enterprise or any higher
            // value adds Access, SQL Server and Oracle.
            if (LicenseLevel == AsureIDLicenseLevel.Limited)
            {
                DBTypesListBox.Items.Add((Resources.DB_TYPE_ACCESS));
            }
            else if (LicenseLevel == AsureIDLicenseLevel.Standard)
            {
                DBTypesListBox.Items.Add((Resources.DB_TYPE_ACCESS));
                DBTypesListBox.Items.Add((Resources.DB_TYPE_SQL));
            }
            else if (LicenseLevel >= AsureIDLicenseLevel.Enterprise)
            {
                DBTypesListBox.Items.Add(Resources.DB_TYPE_ACCESS);
                DBTypesListBox.Items.Add(Resources.DB_TYPE_SQL);
                DBTypesListBox.Items.Add(Resources.DB_TYPE_ORACLE);
            }

            DBTypesListBox.SelectedIndex = 0;

        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. Closing the dialog returns the ShowDialog call in
            // SelectedPageChanged so it can restore the cursor.
            this.frmTaskDialog.Close();
            
            // On error or an empty result the server list is simply left without scan results and
            // the user can still type a server name.
            if (e.Error == null && serverList != null)
            {
                foreach (string serverName in serverList)
                {
                    mssqlConnection1.AddServerName(serverName);
                }
            }
            SQLServerListRetrieved = true;
        }

        
        private void WizardDBMigration_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // Show SQL Server List (Only once)
            if (e.Page == pageSQLDatabase && SQLServerListRetrieved == false)
            {
                this.Cursor = Cursors.WaitCursor;

                // The worker starts before the dialog is created, but its completion event is
                // marshalled to the UI thread and can only run while ShowDialog pumps messages.
                // frmTaskDialog is therefore assigned before RunWorkerCompleted uses it.
                bgWorker.RunWorkerAsync();

                frmTaskDialog = new TaskDialog();
                frmTaskDialog.ShowDialog();

                this.Cursor = Cursors.Default;
            }

        }

        // Page Change handling for dynamic pages
        private void WizardDBMigration_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Page order in the control is welcome, type, Access, SQL, Oracle, finish, so plain
            // Next would go from the type page to Access. Example: with SQL selected, Next on the
            // type page goes to the SQL page, and Next there goes to finish instead of Oracle.
            if (e.Direction == Direction.Forward)
            {
                if (e.PrevPage == pageSelectDBType)
                {
                    // Advance to the appropriate data source page
                    if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SQL)
                    {
                        e.Page = pageSQLDatabase;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ORACLE)
                    {
                        e.Page = pageOracleDatabase;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ACCESS)
                    {
                        e.Page = pageAccess;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_DEFAULT)
                    {
                        e.Page = pageFinish;
                    }
                    else
                    {
                        // If the selected text matches no known type, the wizard stays on the type
                        // page.
                        e.Cancel = true;
                    }
                }
                else if (e.PrevPage == pageSQLDatabase || e.PrevPage == pageOracleDatabase || e.PrevPage == pageAccess)
                {
                    e.Page = pageFinish;
                }
            }
            else
            {
                // Back from any detail page returns to the type page. Back from finish goes to the
                // detail page of the selected type, or to the type page for the default database,
                // which has no detail page.
                if (e.PrevPage == pageSQLDatabase || e.PrevPage == pageOracleDatabase || e.PrevPage == pageAccess)
                {
                    e.Page = pageSelectDBType;
                }
                else if (e.PrevPage == pageFinish)
                {
                    if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SQL)
                    {
                        e.Page = pageSQLDatabase;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ORACLE)
                    {
                        e.Page = pageOracleDatabase;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ACCESS)
                    {
                        e.Page = pageAccess;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_DEFAULT)
                    {
                        e.Page = pageSelectDBType;
                    }
                }

            }
        }
        
        /// <summary>
        /// Copies the chosen values into ConnectionParameters and writes them. Any selection other
        /// than SQL, Access or the default is treated as Oracle, and the TNS flag decides between
        /// ORACLETNS and ORACLE.
        /// </summary>
        private void WizardDBMigration_FinishClick(object sender, CancelEventArgs e)
        {
            if (ErrorOccurredDuringMigration == false)
            {
                // Update the ConnectionParameters in the Registry
                if (DBTypesListBox.SelectedItem.ToString() == Resources.DB_TYPE_SQL)
                {
                    ConnectionParameters.DBType = ConnectionParameters.DatabaseType.MSSQL;
                    // With Windows authentication the stored user ID and password are not assigned
                    // here; only the integrated-security flag is set.
                    if (mssqlConnection1.UseWindowsAuth == false)
                    {
                        ConnectionParameters.DatabasePassword = mssqlConnection1.Password;
                        ConnectionParameters.DatabaseUserID = mssqlConnection1.UserName;
                        ConnectionParameters.UseIntegratedSecurity = false;
                    }
                    else
                    {
                        ConnectionParameters.UseIntegratedSecurity = true;
                    }     
                    ConnectionParameters.DataSource = mssqlConnection1.ServerName;
                    ConnectionParameters.DatabaseName = mssqlConnection1.InitialCatalog;
                }
                else if (DBTypesListBox.SelectedItem.ToString() == Resources.DB_TYPE_ACCESS)
                {
                    ConnectionParameters.DBType = ConnectionParameters.DatabaseType.MSACCESS; 
                    ConnectionParameters.DataSource = msaccessConnection1.FileName;
                    ConnectionParameters.DatabasePassword = msaccessConnection1.DatabasePassword;
                }
                else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_DEFAULT)
                {
                    ConnectionParameters.DBType = ConnectionParameters.DatabaseType.MSACCESS;
                    ConnectionParameters.DataSource = Global.AppDataUserPath + @"\AsureID.mdb";
                    ConnectionParameters.DatabasePassword = "<default-db-password>";
                }
                else
                {
                    if (oracleConnection1.UseTnsName)
                    {
                        ConnectionParameters.DBType = ConnectionParameters.DatabaseType.ORACLETNS;
                    }
                    else
                    {
                        ConnectionParameters.DBType = ConnectionParameters.DatabaseType.ORACLE;
                    }
                    ConnectionParameters.DatabasePassword = oracleConnection1.Password;
                    ConnectionParameters.DatabaseUserID = oracleConnection1.UserName;
                    ConnectionParameters.DataSource = oracleConnection1.ServerName;
                    ConnectionParameters.DatabaseName = oracleConnection1.SID;
                    ConnectionParameters.DataSourcePort = oracleConnection1.Port;
                    ConnectionParameters.TnsName = oracleConnection1.TnsName;
                }
                    try
                    {
                        // reset lastvisited
                        Config.Update("LastTemplateUsed", string.Empty);
                        // LastTemplateUsed is cleared first, so a SecurityException thrown by that
                        // update also skips writing the connection values.
                        ConnectionParameters.WriteValuesToRegistry();
                    }
                    catch (System.Security.SecurityException)
                    {
                        XtraMessageBox.Show(Resources.RunAsAdministrator,Resources.SecurityException);
                    }                
            }
            // OK is set and the application exits even when the write failed with a
            // SecurityException; the user only sees the run-as-administrator message.
            this.DialogResult = DialogResult.OK;
            Application.Exit();
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Failures from TestConnection arrive as exceptions, which are shown with the
                // connection error text followed by the exception message.
                if (TestConnection())
                {
                    XtraMessageBox.Show(Resources.ConnectionSuccess);
                }
                else
                {
                    XtraMessageBox.Show(Resources.ConnectionError);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(Resources.ConnectionError + "\n\n" + ex.Message);
            }
            // Outside a finally block, so the cursor is reset only after whichever message box
            // appeared has been dismissed.
            this.Cursor = Cursors.Default;
        }

        private void WizardDBMigration_CancelClick(object sender, CancelEventArgs e)
        {
            // Exits the whole application with Cancel, so nothing chosen in the wizard is saved.
            this.DialogResult = DialogResult.Cancel;
            Application.Exit();
        }

        /// <summary>
        /// Writes SQL Server settings when SQL is selected and plain Oracle settings otherwise; it
        /// has no Access, default or TNS branch and does not catch a SecurityException from the
        /// registry write.
        /// </summary>
        private void btnChangeConnectionParameters_Click(object sender, EventArgs e)
        {
            if (DBTypesListBox.SelectedItem.ToString() == Resources.DB_TYPE_SQL)
            {
                ConnectionParameters.DBType = ConnectionParameters.DatabaseType.MSSQL;
                if (mssqlConnection1.UseWindowsAuth == false)
                {
                    ConnectionParameters.DatabasePassword = mssqlConnection1.Password;
                    ConnectionParameters.DatabaseUserID = mssqlConnection1.UserName;
                    ConnectionParameters.UseIntegratedSecurity = false;
                }
                else
                {
                    ConnectionParameters.UseIntegratedSecurity = true;
                }
                ConnectionParameters.DataSource = mssqlConnection1.ServerName;
                ConnectionParameters.DatabaseName = mssqlConnection1.InitialCatalog;

            }
            else
            {
                ConnectionParameters.DBType = ConnectionParameters.DatabaseType.ORACLE;
                ConnectionParameters.DatabasePassword = oracleConnection1.Password;
                ConnectionParameters.DatabaseUserID = oracleConnection1.UserName;
                ConnectionParameters.DataSource = oracleConnection1.ServerName;
                ConnectionParameters.DataSourcePort = oracleConnection1.Port;
                ConnectionParameters.DatabaseName = oracleConnection1.SID;
            }

            ConnectionParameters.WriteValuesToRegistry();
        }

        /// <summary>
        /// Oracle uses System.Data.OracleClient, loaded by reflection; every other type uses
        /// OleDbConnection, with SQLOLEDB for SQL Server and Jet for Access and the default
        /// database. Because the string comes from BuildConnectionString, the test uses exactly the
        /// values FinishClick would save.
        /// </summary>
        public bool TestConnection()
        {
            bool bSucceeded = false;

            System.Data.Common.DbConnection connection;
            if (DBTypesListBox.SelectedItem.ToString() == Resources.DB_TYPE_ORACLE)
            {
                connection = (System.Data.Common.DbConnection)Activator.CreateInstance(System.Reflection.Assembly.LoadWithPartialName("System.Data.OracleClient").GetType("System.Data.OracleClient.OracleConnection", true));
            }
            else
            {
                connection = new OleDbConnection();
            }
            
            connection.ConnectionString = BuildConnectionString();

            try
            {
                // A connection that opens is closed again at once and true is returned; any
                // failure, including an empty connection string, leaves through the catch as an
                // exception.
                connection.Open();
                connection.Close();
                bSucceeded = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return bSucceeded;
        }
        #endregion
    }

}
