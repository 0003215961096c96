using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.AsureID.Common.Controls.WizardControls;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common.Properties;
using ELBETO.AsureID.Data.Providers;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Common.Controls
{
    using AuthenticationType = ActiveDirectoryInterface.AuthenticationType;

    /// <summary>
    /// Xtra Form for fetching data source details
    /// </summary>
    public partial class DataSourceWizard : XtraForm
    {
        #region Private Members
        /// <summary>
        /// The disable primary list box
        /// </summary>
        private TransparencyControl _disablePrimaryListBox = new TransparencyControl();

        /// <summary>
        /// Task dialog frm to display progress
        /// </summary>
        private TaskDialog frmTaskDialog;
        /// <summary>
        /// contains Server names
        /// </summary>
        private ArrayList serverList;

        /// <summary>
        /// holds value based on Test button was clicked or not
        /// </summary>
        private bool _TestPerformed;

        /// <summary>
        /// holds information of wether sent data source is update or not
        /// </summary>
        private bool _IsUpdate = false;

        /// <summary>
        /// Skip default and primary table pages if true. 
        /// This can occur if LDAP is selected or if the PelveRo DataSource is detected and the default table is BADGEFORMAT
        /// </summary>
        private bool _SkipDefaultAndPrimaryTablePages = false;

        /// <summary>
        /// the LDAP authentication type choice made in the wizard
        /// </summary>
        private LDAPInterface.AuthenticationType LDAPAuthType = LDAPInterface.AuthenticationType.Anonymous;

        /// <summary>
        /// Stores the Connection String to return to calling program
        /// </summary>
        private string RETURNVALUE = string.Empty;

        /// <summary>
        /// Stores LDAP connection string without additional info
        /// </summary>  
        private string LDAPConnectionStringMinimal = string.Empty;

        /// <summary>
        /// Stores User Name
        /// </summary>
        private string LDAPUserName = string.Empty;

        /// <summary>
        /// Stores password
        /// </summary>
        private string LDAPPassword = string.Empty;

        /// <summary>
        /// Stores Object Class
        /// </summary>
        private string LDAPObjectClass = string.Empty;

        /// <summary>
        /// Stores primary key name
        /// </summary>
        private string LDAPKeyName = string.Empty;

        /// <summary>
        /// Stores distinguished name
        /// </summary>
        private string LDAPDistinguishedName = string.Empty;

        /// <summary>
        /// Stores port
        /// </summary>
        private string LDAPPort = string.Empty;

        /// <summary>
        /// Stores Connection string without additional info
        /// </summary>  
        private string ActiveDirectoryConnectionStringMinimal = string.Empty;

        // This will be used to check what wasChanged by the user - important for table derived alt keys from csv directory data sources
        private Dictionary<string, string> unalteredIncomingFlexKeyDictionaryBeforeAnyUpdates = null;

        /// <summary>
        /// Stores auth type for Active Directory
        /// </summary>        
        private AuthenticationType ADAuthType = AuthenticationType.AnonymousLdap;

        /// <summary>
        /// Stores User Name for Active Directory
        /// </summary>
        private string ADUserName;

        /// <summary>
        /// Stores password for Active Directory
        /// </summary>
        private string ADPassword;

        /// <summary>
        /// Stores Object Class for Active Directory
        /// </summary>
        private string ADObjectClass = string.Empty;

        /// <summary>
        /// Stores primary key name for Active Directory
        /// </summary>
        private string ADKeyName = string.Empty;

        /// <summary>
        /// Stores distinguished name for Active Directory
        /// </summary>
        private string ADDistinguishedName = string.Empty;

        /// <summary>
        /// Stores Domain name for Active Directory
        /// </summary>
        private string ADDomain = string.Empty;

        /// <summary>
        /// Stores Site name for Active Directory
        /// </summary>
        private string ADSite = string.Empty;

        /// <summary>
        /// list of SQL Server instances
        /// </summary>
        private IList<string> _SqlServerInstances = new List<string>();
        /// <summary>
        /// Set only in FinishClick, from BuildConnectionString.
        /// </summary>
        private string _ConnString;
        /// <summary>
        /// Replaced by a new DataSource on every background load.
        /// </summary>
        private DataSource _DataSource;
        private string _UserID;
        private string _Password;
        /// <summary>
        /// An empty string means no table was chosen. Set from the list boxes on finish, or to the
        /// badge format table.
        /// </summary>
        private string _DefaultTable;
        private string _PrimaryTable;
        private string _PelveRoBadgeFormat;
        private DataSource _UpdateDataSource;
        /// <summary>
        /// When true, the default and primary table pages are never shown and the Test button is
        /// hidden.
        /// </summary>
        private bool _ConfigureConnectionOnly = false;
        private bool _UseIntegratedSecurity = false;
        /// <summary>
        /// Set when leaving the type page or from the edited data source; the final Oracle value is
        /// decided on finish.
        /// </summary>
        private DataSource.ProviderTypeEnum _Provider;

        /// <summary>
        /// Whether the alternate (flexible) key page is offered
        /// </summary>
        private bool allowForFlexibleKeyUsedByLiveLink = true;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get
            {
                return this._ConnString;
            }
            set
            {
                this._ConnString = value;
            }
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public DataSource InternalDataSource
        {
            get
            {
                return this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the user ID.
        /// </summary>
        /// <value>The user ID.</value>
        public string UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                this._UserID = value;
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                this._Password = value;
            }
        }

        /// <summary>
        /// Gets or sets the default table.
        /// </summary>
        /// <value>
        /// The default table.
        /// </value>
        public string DefaultTable
        {
            get { return this._DefaultTable; }
            set { this._DefaultTable = value; }
        }

        /// <summary>
        /// Gets or sets the primary table.
        /// </summary>
        /// <value>
        /// The primary table.
        /// </value>
        public string PrimaryTable
        {
            get { return this._PrimaryTable; }
            set { this._PrimaryTable = value; }
        }

        /// <summary>
        /// Gets or sets the name of the badgeformat table in the PelveRo data source.
        /// </summary>
        /// <value>
        /// The name of the badgeformat table in the PelveRo Data Source.
        /// </value>
        public String PelveRoBadgeFormat
        {
            get { return this._PelveRoBadgeFormat; }
            set { this._PelveRoBadgeFormat = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the primary data source can be selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if allow primary data source selection; otherwise, <c>false</c>.
        /// </value>
        public bool AllowPrimaryDataSourceSelection
        {
            get { return _AllowPrimaryDataSourceSelection; }
            set { _AllowPrimaryDataSourceSelection = value; }
        }

        /// <summary>
        /// Gets or sets the update data source param.
        /// </summary>
        /// <value>The update data source.</value>
        public DataSource UpdateDataSource
        {
            get
            {
                return this._UpdateDataSource;
            }
            set
            {
                this._UpdateDataSource = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [configure connection only].
        /// </summary>
        /// <value><c>true</c> if [configure connection only]; otherwise, <c>false</c>.</value>
        public bool ConfigureConnectionOnly
        {
            get { return _ConfigureConnectionOnly; }
            set { _ConfigureConnectionOnly = value; }
        }

        /// <summary>
        /// Gets or sets the license level.
        /// </summary>
        /// <value>The license level.</value>
        public AsureIDLicenseLevel LicenseLevel
        {
            // Set this before the form loads, because the Load handler builds the type list from
            // it.
            private get { return _LicenseLevel; }
            set { _LicenseLevel = value; }
        }

        /// <summary>
        /// Gets or sets a Boolean indicating whether to use Integrated Security
        /// </summary>
        public bool UseIntegragedSecurity
        {
            get { return _UseIntegratedSecurity; }
            set { _UseIntegratedSecurity = value; }
        }

        /// <summary>
        /// Gets or sets a ProviderType
        /// </summary>
        public DataSource.ProviderTypeEnum Provider
        {
            get { return _Provider; }
            set { _Provider = value; }
        }

        /// <summary>
        /// Gets or sets a Boolean indicating this is the Read-only field
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                // Reads the flag from the control of the current Provider, so Provider must be set
                // before this is read.
                switch (this.Provider)
                {
                    case DataSource.ProviderTypeEnum.MySQL:
                        return this.mySQLConnection1.IsReadOnly;

                    case DataSource.ProviderTypeEnum.ODBCOracle:
                    case DataSource.ProviderTypeEnum.OracleProvider:
                        return this.oracleConnection1.IsReadOnly;

                    case DataSource.ProviderTypeEnum.SQLServer:
                        return this.mssqlConnection1.IsReadOnly;

                    case DataSource.ProviderTypeEnum.MSAccess:
                        return this.msaccessConnection1.IsReadOnly;

                    case DataSource.ProviderTypeEnum.ActiveDirectory:
                        // Return true since AD doesn't have a read-ony option, and we don't want to show a read-only prompt to the user.
                        return true;

                    case DataSource.ProviderTypeEnum.LDAP:
                        // Return true since LDAP doesn't have a read-ony option, and we don't want to show a read-only prompt to the user.
                        return true;

                    case DataSource.ProviderTypeEnum.ODBCSQL:
                        return this.odbcConnection1.IsReadOnly;

                    default:
                        return false;
                }
            }

            // Only the Oracle, SQL Server, Access and ODBC controls take the value; for other
            // providers the setter does nothing.
            set
            {
                switch (this.Provider)
                {
                    case DataSource.ProviderTypeEnum.ODBCOracle:
                        this.oracleConnection1.IsReadOnly = value;
                        break;

                    case DataSource.ProviderTypeEnum.SQLServer:
                        this.mssqlConnection1.IsReadOnly = value;
                        break;

                    case DataSource.ProviderTypeEnum.MSAccess:
                        this.msaccessConnection1.IsReadOnly = value;
                        break;

                    case DataSource.ProviderTypeEnum.ODBCSQL:
                        this.odbcConnection1.IsReadOnly = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Backing field for whether the primary data source can be selected.
        /// </summary>        
        private bool _AllowPrimaryDataSourceSelection = true;

        private AsureIDLicenseLevel _LicenseLevel = AsureIDLicenseLevel.Solo;

        #endregion

        #region Constructor and initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceWizard"/> class.
        /// </summary>
        public DataSourceWizard()
        {
            // InitializeComponent must run first, because the overlay below copies the primary
            // table list's position, size and parent.
            this.InitializeComponent();

            _disablePrimaryListBox.Transparency = 128;
            _disablePrimaryListBox.BackColor = Color.White;
            _disablePrimaryListBox.Visible = false;
            // Location and size are copied once, so the overlay matches the list only as laid out
            // at construction.
            _disablePrimaryListBox.Location = primaryTableListBox.Location;
            _disablePrimaryListBox.Size = primaryTableListBox.Size;
            primaryTableListBox.Parent.Controls.Add(_disablePrimaryListBox);
            // Added to the list's own parent and brought to front, so it sits above the list when
            // shown.
            _disablePrimaryListBox.BringToFront();

            this.msaccessConnection1.ShowReadOnlyCheckbox = true;
            this.mssqlConnection1.ShowReadOnlyCheckbox = true;
            this.oracleConnection1.ShowReadOnlyCheckbox = true;
            odbcConnection1.ShowReadOnlyCheckbox = true;
            SIFConnection1.ShowReadOnlyCheckbox = true;

            Image overrideImage = Global.GetOverrideImage(ImageOverrideType.WizardHeader);
            // Override images, when present, replace the default sidebar image and header icon.
            if (overrideImage != null)
            {
                DSWizard.Image = overrideImage;
            }
            else
            {
                DSWizard.Image = Global.getLocalizedDecoratedSideBarImage();
            }

            Image overrideIcon = Global.GetOverrideImage(ImageOverrideType.WizardIcon);
            if (overrideIcon != null)
            {
                DSWizard.HeaderImage = overrideIcon;
            }
            else
            {
                DSWizard.HeaderImage = Global.getWizardHeaderIcon();
            }

            DSWizard.ImageLayout = ImageLayout.Zoom;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceWizard" /> class.
        /// </summary>
        /// <param name="licenseLevel">The license level</param>
        /// <param name="sqlServerInstances">The sql server instances.</param>
        public DataSourceWizard(AsureIDLicenseLevel licenseLevel, IList<string> sqlServerInstances = null)
            : this()
        {
            this.LicenseLevel = licenseLevel;
            // A null list is replaced with an empty one, so this constructor always leaves the
            // field non-null.
            _SqlServerInstances = sqlServerInstances ?? new List<string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceWizard"/> class.
        /// </summary>
        /// <param name="licenseLevel">The license level</param>
        /// <param name="editDataSource">The edit data source.</param>
        public DataSourceWizard(AsureIDLicenseLevel licenseLevel, DataSource editDataSource)
            : this(licenseLevel)
        {
            // A null data source leaves the wizard in add mode.
            if (editDataSource != null)
            {
                this._IsUpdate = true;
                this.UpdateDataSource = editDataSource;
            }
        }
        #endregion

        /// <summary>
        /// Test connection method
        /// </summary>
        /// <returns>boolean to test connection</returns>
        public bool TestConnection()
        {
            // Returns true or throws; it never returns false. LDAP and AD return true without
            // connecting. DB_TYPE_PELVERO and ODBC go through OdbcConnection, Oracle and MySQL
            // through their own clients, and every other type, including Access, SQL Server and
            // SIF, through OleDbConnection.
            bool connected = false;
            DbConnection connection;

            if (((DBTypesListBox.SelectedItem).ToString() == Resources.DB_TYPE_PELVERO) ||
                (DBTypesListBox.SelectedItem).ToString() == (Resources.DB_TYPE_ODBC))
            {
                connection = new OdbcConnection();
            }
            else if ((DBTypesListBox.SelectedItem).ToString() == Resources.DB_TYPE_ORACLE)
            {
                connection = new System.Data.OracleClient.OracleConnection();
            }
            else if ((DBTypesListBox.SelectedItem).ToString() == Resources.DB_TYPE_MYSQL)
            {
                connection = new MySqlConnection();
            }
            else if ((DBTypesListBox.SelectedItem).ToString() == Resources.DB_TYPE_LDAP)
            {
                return true;
            }
            else if ((DBTypesListBox.SelectedItem).ToString() == Resources.DB_TYPE_AD)
            {
                return true;
            }
            else
            {
                connection = new OleDbConnection();
            }

            // The string is built fresh from the current page values, so this call also repeats
            // the side effects of BuildConnectionString.
            connection.ConnectionString = this.BuildConnectionString();

            try
            {
                connection.Open();
                connection.Close();

                connected = true;
            }
            catch (Exception ex)
            {
                // The exception is passed on so callers can show its message after
                // Resources.ConnectionError.
                throw ex;
            }

            return connected;
        }

        /// <summary>
        /// Build connection string
        /// </summary>
        /// <returns>string coresponding connection string</returns>
        private string BuildConnectionString()
        {
            // Besides returning the string, branches record state used later. Access writes
            // InternalDataSource.Password when a password is set, Oracle and ODBC write
            // InternalDataSource.Schema, and LDAP and AD fill the LDAP* and AD* fields. Those
            // database branches need InternalDataSource to be non-null. A type matching no branch
            // returns an empty string.
            string connectionString = string.Empty;

            if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ACCESS)
            {
                var builder = new OleDbConnectionStringBuilder();

                // Only the file name picks the OLE DB provider. Any name containing 'ACCDB' in any
                // case, e.g. "Cards.accdb", gets Microsoft.ACE.OLEDB.12.0. Everything else, e.g.
                // "Cards.mdb", gets Microsoft.Jet.OLEDB.4.0.
                if(msaccessConnection1.FileName.ToUpperInvariant().Contains("ACCDB"))
                {
                    builder.Provider = "Microsoft.ACE.OLEDB.12.0";
                }
                else
                {
                    builder.Provider = "Microsoft.Jet.OLEDB.4.0";
                }

                builder.DataSource = msaccessConnection1.FileName;

                // The database password goes into the string and is also copied onto
                // InternalDataSource, so InternalDataSource must exist when a password is set.
                if (!string.IsNullOrEmpty(msaccessConnection1.DatabasePassword))
                {
                    builder.Add("Jet OLEDB:Database Password", msaccessConnection1.DatabasePassword);
                    this.InternalDataSource.Password = msaccessConnection1.DatabasePassword;
                }

                connectionString = builder.ConnectionString;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SQL)
            {
                var builder = new OleDbConnectionStringBuilder();
                string uiSplit = @"\";
                // A trailing backslash is trimmed, e.g. "CARDSRV\" becomes "CARDSRV". A named
                // instance such as "CARDSRV\INST" is left whole.
                string uiServerNameWithoutSchemaName = mssqlConnection1.ServerName.TrimEnd(uiSplit.ToCharArray());

                // A ':schema' suffix on the server text is removed, e.g. "CARDSRV:hr" with schema
                // "hr" gives "CARDSRV". The schema goes into its own Schema key further down.
                if (!string.IsNullOrEmpty(mssqlConnection1.Schema)
                    && uiServerNameWithoutSchemaName.EndsWith(":" + mssqlConnection1.Schema))
                {
                    uiServerNameWithoutSchemaName = uiServerNameWithoutSchemaName.Replace(":" + mssqlConnection1.Schema, "");
                }

                builder.Provider = "SQLOLEDB.1";
                builder.DataSource = uiServerNameWithoutSchemaName;
                builder.Add("Initial Catalog", mssqlConnection1.InitialCatalog);

                if (!mssqlConnection1.UseWindowsAuth)
                {
                    // With Persist Security Info true, the password stays in the connection's
                    // ConnectionString after Open. With Windows authentication, no Uid or Pwd is
                    // written at all.
                    builder.PersistSecurityInfo = true;
                    builder.Add("Uid", mssqlConnection1.UserName);
                    builder.Add("Pwd", mssqlConnection1.Password);
                }
                else
                {
                    builder.PersistSecurityInfo = false;
                    builder.Add("Integrated Security", "SSPI");
                }

                // The Schema key is written only when a schema is set. ValidateMSSQLFields
                // requires one for this page, and InitializeComponent starts it at 'dbo'.
                if (!string.IsNullOrEmpty(mssqlConnection1.Schema))
                {
                    builder.Add("Schema", mssqlConnection1.Schema);
                }

                connectionString = builder.ConnectionString;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SIF)
            {
                // Same shape as the SQL Server branch, but no schema is stripped or added.
                var builder = new OleDbConnectionStringBuilder();
                string uiSplit = @"\";
                string uiServerNameWithoutSchemaName = SIFConnection1.ServerName.TrimEnd(uiSplit.ToCharArray());

                builder.Provider = "SQLOLEDB.1";
                builder.DataSource = uiServerNameWithoutSchemaName;
                builder.Add("Initial Catalog", SIFConnection1.InitialCatalog);

                if (!SIFConnection1.UseWindowsAuth)
                {
                    builder.PersistSecurityInfo = true;
                    builder.Add("Uid", SIFConnection1.UserName);
                    builder.Add("Pwd", SIFConnection1.Password);
                }
                else
                {
                    builder.PersistSecurityInfo = false;
                    builder.Add("Integrated Security", "SSPI");
                }

                connectionString = builder.ConnectionString;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ORACLE)
            {
                this.InternalDataSource.Schema = this.oracleConnection1.SchemaName;

                // TNS mode puts the alias in Data Source; otherwise a full connect descriptor is
                // built. For example, host orahost, port 1600 and SID CARDS give
                // (HOST=orahost)(PORT=1600) and SERVICE_NAME=CARDS. The SID field is sent as
                // SERVICE_NAME.
                if (oracleConnection1.UseTnsName)
                {
                    connectionString = string.Format(
                        "Data Source={0};User ID={1};PWD={2}",
                        oracleConnection1.TnsName, oracleConnection1.UserName, oracleConnection1.Password);
                }
                else
                {
                    connectionString = string.Format("SERVER=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1}))(CONNECT_DATA=(SERVICE_NAME={2})));uid={3};pwd={4};",
                                oracleConnection1.ServerName, oracleConnection1.Port, oracleConnection1.SID,
                                oracleConnection1.UserName, oracleConnection1.Password);
                }
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_MYSQL)
            {
                // Connection Timeout is in seconds, so opening waits up to ten minutes for the
                // server.
                connectionString = string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};Connection Timeout = 600;",
                                            this.mySQLConnection1.ServerName, this.mySQLConnection1.Port, this.mySQLConnection1.DatabaseName,
                                            this.mySQLConnection1.UserName, this.mySQLConnection1.Password);
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_PELVERO)
            {
                var builder = new System.Data.Odbc.OdbcConnectionStringBuilder();
                builder.Driver = "Adaptive Server Anywhere 9.0";
                builder.Add("UID", this.DVTeluserNameAndPassword.UserName);
                builder.Add("Pwd", this.DVTeluserNameAndPassword.Password);

                // The Links part is appended as raw text after the builder output, so the builder
                // does not quote the semicolon and equals signs inside the parentheses. Host
                // "cardsrv" and port "5000" give ";Links=tcpip(Host=cardsrv;ServerPort=5000)".
                string NetLib = string.Format(";Links=tcpip(Host={0};ServerPort={1})",
                                            this.PelveRoServerNametextEdit.Text, this.PelveRoServerPorttextEdit.Text);
                builder.Add("Eng", this.PelveRoServerInstancetextEdit.Text);
                connectionString = builder.ConnectionString + NetLib;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ODBC)
            {
                this.InternalDataSource.Schema = this.odbcConnection1.SchemaName;
                connectionString = this.odbcConnection1.BuildConnectionString();
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_LDAP)
            {
                #region LDAPConnectionString

                string ldapHostAndPort = string.Empty;

                var builder = new OleDbConnectionStringBuilder
                {
                    Provider = "LDAP"
                };

                // compose search root

                if (!string.IsNullOrWhiteSpace(this.txtLDAPHost.Text))
                {
                    // The port is used only together with a host; with no host, the search root is
                    // the distinguished name alone. Host "dir01", port "5000" and DN
                    // "ou=Staff,dc=corp" give "dir01:5000/ou=Staff,dc=corp" before the case
                    // changes below.
                    if (!string.IsNullOrWhiteSpace(this.txtLDAPport.Text))
                    {
                        ldapHostAndPort = this.txtLDAPHost.Text + ":" + this.txtLDAPport.Text + "/";
                    }
                    else
                    {
                        ldapHostAndPort = this.txtLDAPHost.Text + "/";
                    }
                }

                ldapHostAndPort += this.comboBoxDN.Text;

                // Only the exact lower-case forms are changed, so 'Cn=' or 'Dc=' pass through as
                // typed. The user name below gets the same treatment.
                ldapHostAndPort = ldapHostAndPort.Replace("cn=", "CN=");
                ldapHostAndPort = ldapHostAndPort.Replace("dc=", "DC=");
                ldapHostAndPort = ldapHostAndPort.Replace("ou=", "OU=");

                // Adds the protocol prefix only when the composed text does not already start with
                // it.
                if(!ldapHostAndPort.ToUpper().StartsWith(Global.LDAP_PROTOCOL_NAME))
                {
                    ldapHostAndPort = Global.LDAP_PROTOCOL_NAME + ldapHostAndPort;

                }              
                else
                {
                    char[] incomingLdapHostAndPort = ldapHostAndPort.ToCharArray();

                    // Overwrites the first seven characters with those of
                    // Global.LDAP_PROTOCOL_NAME, so a prefix typed in another letter case ends up
                    // in the constant's own casing. The test above upper-cases only the composed
                    // text, so a match needs the constant to be upper case. The constant must also
                    // be at least seven characters long, or this throws IndexOutOfRangeException.
                    incomingLdapHostAndPort[0] = Global.LDAP_PROTOCOL_NAME[0];
                    incomingLdapHostAndPort[1] = Global.LDAP_PROTOCOL_NAME[1];
                    incomingLdapHostAndPort[2] = Global.LDAP_PROTOCOL_NAME[2];
                    incomingLdapHostAndPort[3] = Global.LDAP_PROTOCOL_NAME[3];
                    incomingLdapHostAndPort[4] = Global.LDAP_PROTOCOL_NAME[4];
                    incomingLdapHostAndPort[5] = Global.LDAP_PROTOCOL_NAME[5];
                    incomingLdapHostAndPort[6] = Global.LDAP_PROTOCOL_NAME[6];

                    ldapHostAndPort = new string(incomingLdapHostAndPort);
                }

                // LDAPConnectionStringMinimal keeps the search root alone, without credentials or
                // the other keys.
                builder.Add("SearchRoot", ldapHostAndPort);
                LDAPConnectionStringMinimal = ldapHostAndPort;

                // credential params

                string ldapUserName = this.LDAPuserNameAndPassword.UserName;

                ldapUserName = ldapUserName.Replace("cn=", "CN=");
                ldapUserName = ldapUserName.Replace("dc=", "DC=");
                ldapUserName = ldapUserName.Replace("ou=", "OU=");

                builder.Add("User ID", ldapUserName);
                LDAPUserName = ldapUserName;

                builder.Add("Password", this.LDAPuserNameAndPassword.Password);
                LDAPPassword = this.LDAPuserNameAndPassword.Password;

                // authentication type

                builder.Add("AuthenticationType", this.comboBoxEditAuthenticationType.SelectedItem.ToString());

                // A selection matching none of the three leaves LDAPAuthType at its previous
                // value.
                if (this.comboBoxEditAuthenticationType.SelectedItem.ToString() == Resources.AuthenticationTypeAnonymous)
                {
                    LDAPAuthType = LDAPInterface.AuthenticationType.Anonymous;
                }
                else if (this.comboBoxEditAuthenticationType.SelectedItem.ToString() == Resources.AuthenticationTypeSecure)
                {
                    LDAPAuthType = LDAPInterface.AuthenticationType.Secure;
                }
                else if (this.comboBoxEditAuthenticationType.SelectedItem.ToString() == Resources.AuthenticationTypeSimple)
                {
                    LDAPAuthType = LDAPInterface.AuthenticationType.Simple;
                }

                // "PRIMARYKEY" & "OBJECTCLASS" values

                builder.Add("PRIMARYKEY", this.txtLDAPKey.Text);
                builder.Add("OBJECTCLASS", this.txtLDAPObjectClass.Text);

                LDAPKeyName = this.txtLDAPKey.Text;
                LDAPObjectClass = this.txtLDAPObjectClass.Text;

                connectionString = builder.ConnectionString;

                #endregion

            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_AD)
            {
                #region ActiveDirectoryConnectionString

                string ldapHostAndPort = string.Empty;
                var builder = new OleDbConnectionStringBuilder();
                builder.Provider = "Active Directory";

                // compose search root

                if (!string.IsNullOrWhiteSpace((string)this.comboBoxDomainController.EditValue))
                {
                    // For AD, the domain controller takes the place of host and port; there is no
                    // port field.
                    ldapHostAndPort = ((string)this.comboBoxDomainController.EditValue) + "/";
                }

                ldapHostAndPort += this.comboBoxADDN.Text;

                ldapHostAndPort = ldapHostAndPort.Replace("cn=", "CN=");
                ldapHostAndPort = ldapHostAndPort.Replace("dc=", "DC=");
                ldapHostAndPort = ldapHostAndPort.Replace("ou=", "OU=");

                // Unlike the LDAP branch, the prefix is added here without checking whether the
                // text already starts with it.
                ldapHostAndPort = Global.LDAP_PROTOCOL_NAME + ldapHostAndPort;

                builder.Add("SearchRoot", ldapHostAndPort);
                ActiveDirectoryConnectionStringMinimal = ldapHostAndPort;

                // credential params

                string adUserName = this.ADUserNameAndPassword.UserName;

                adUserName = adUserName.Replace("cn=", "CN=");
                adUserName = adUserName.Replace("dc=", "DC=");
                adUserName = adUserName.Replace("ou=", "OU=");

                builder.Add("User ID", adUserName);
                ADUserName = adUserName;

                builder.Add("Password", this.ADUserNameAndPassword.Password);
                ADPassword = this.ADUserNameAndPassword.Password;

                // authentication type

                builder.Add("AuthenticationType", this.comboBoxEditAuthenticationTypeAD.SelectedItem.ToString());

                if (this.comboBoxEditAuthenticationTypeAD.SelectedItem.ToString() == Resources.AuthenticationTypeAnonymous)
                {
                    this.ADAuthType = AuthenticationType.AnonymousLdap;
                }
                else if (this.comboBoxEditAuthenticationTypeAD.SelectedItem.ToString() == Resources.AuthenticationTypeSecure)
                {
                    this.ADAuthType = AuthenticationType.SecureLdapOrKerberos;
                }
                else if (this.comboBoxEditAuthenticationTypeAD.SelectedItem.ToString() == Resources.AuthenticationTypeSimple)
                {
                    this.ADAuthType = AuthenticationType.SimpleLdap;
                }

                // "PRIMARYKEY" & "OBJECTCLASS" values

                builder.Add("PRIMARYKEY", this.txtADKey.Text);
                builder.Add("OBJECTCLASS", this.txtADObjectClass.Text);

                ADKeyName = this.txtADKey.Text;
                ADObjectClass = this.txtADObjectClass.Text;

                // domain and site values

                builder.Add("DOMAIN", this.comboBoxDomainName.EditValue);
                builder.Add("SITE", this.txtSiteName.Text);

                // EditValue must be non-null here, since ToString is called on it.
                ADDomain = this.comboBoxDomainName.EditValue.ToString();
                ADSite = this.txtSiteName.Text;

                connectionString = builder.ConnectionString;

                #endregion
            }

            // RETURNVALUE keeps the last string built; the StringBuilder copy yields the same
            // text.
            RETURNVALUE = new System.Text.StringBuilder(connectionString).ToString();
            return RETURNVALUE;

        }

        /// <summary>
        /// Does the file exist.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <returns>a boolean  indicating whether the file exists</returns>
        private bool DoesFileExist(string FileName)
        {
            return new FileInfo(FileName).Exists;
        }

        /// <summary>
        /// Updates the controls.
        /// </summary>
        private void UpdateControls()
        {
            this.Provider = this.UpdateDataSource.ProviderType;
            // Provider must be set first, because the IsReadOnly setter picks the connection
            // control by Provider. With the old value it would write to the wrong control or to
            // none. For MySQL, LDAP and AD the setter does nothing, and the MySQL case below sets
            // its control directly.
            this.IsReadOnly = this.UpdateDataSource.IsReadOnly;

            switch (this.Provider)
            {
                case DataSource.ProviderTypeEnum.MSAccess:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_ACCESS;

                    // Trimming double quotes from data source name
                    this.msaccessConnection1.FileName = this.UpdateDataSource.DataSourceName.Trim(new char[] { '\"' });
                    this.msaccessConnection1.DatabasePassword = this.UpdateDataSource.Password;
                    this.msaccessConnection1.IsUpdate = true;

                    this.msaccessConnection1.IsReadOnly = this.UpdateDataSource.IsReadOnly;

                    break;

                case DataSource.ProviderTypeEnum.SQLServer:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_SQL;
                    this.mssqlConnection1.Password = this.UpdateDataSource.Password;
                    // A stored SQL Server name can carry the schema as a ':schema' suffix, which
                    // is stripped unless the schema is empty or 'dbo'. For example, DataSourceName
                    // "CARDSRV\INST:hr" with Schema "hr" gives "CARDSRV\INST". "CARDSRV\INST" with
                    // Schema "dbo" is used as is.
                    this.mssqlConnection1.ServerName = string.IsNullOrEmpty(this.UpdateDataSource.Schema) || this.UpdateDataSource.Schema == "dbo" ?
                                                        this.UpdateDataSource.DataSourceName : this.UpdateDataSource.DataSourceName.Replace(":" + this.UpdateDataSource.Schema, "");
                    this.mssqlConnection1.UserName = this.UpdateDataSource.UserID;
                    this.mssqlConnection1.InitialCatalog = this.UpdateDataSource.DatabaseName;

                    this.mssqlConnection1.UseWindowsAuth = this.UpdateDataSource.UseIntegratedSecurity;
                    this.mssqlConnection1.Schema = this.UpdateDataSource.Schema;

                    this.msaccessConnection1.IsReadOnly = this.UpdateDataSource.IsReadOnly;
                    this.mssqlConnection1.IsUpdate = true;
                    break;

                case DataSource.ProviderTypeEnum.ODBCOracle:
                case DataSource.ProviderTypeEnum.OracleProvider:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_ORACLE;

                    // A stored OracleProvider means TNS mode, where DataSourceName holds the
                    // alias; otherwise it holds the server name.
                    if (this.Provider == DataSource.ProviderTypeEnum.OracleProvider)
                    {
                        this.oracleConnection1.TnsName = this.UpdateDataSource.DataSourceName;
                        this.oracleConnection1.UseTnsName = true;
                    }
                    else
                    {
                        this.oracleConnection1.ServerName = this.UpdateDataSource.DataSourceName;
                        this.oracleConnection1.UseTnsName = false;
                    }
                    this.oracleConnection1.Password = this.UpdateDataSource.Password;
                    this.oracleConnection1.UserName = this.UpdateDataSource.UserID;

                    this.oracleConnection1.Port = this.UpdateDataSource.HostPort;
                    this.oracleConnection1.SID = this.UpdateDataSource.DatabaseName;

                    this.oracleConnection1.SchemaName = this.UpdateDataSource.Schema;
                    this.oracleConnection1.IsReadOnly = this.UpdateDataSource.IsReadOnly;
                    this.oracleConnection1.IsUpdate = true;
                    break;

                case DataSource.ProviderTypeEnum.MiradorServer:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_PELVERO;

                    this.PelveRoServerInstancetextEdit.Text = this.UpdateDataSource.DataSourceName;
                    this.DVTeluserNameAndPassword.Password = this.UpdateDataSource.Password;
                    this.PelveRoServerPorttextEdit.Text = this.UpdateDataSource.HostPort;
                    this.DVTeluserNameAndPassword.UserName = this.UpdateDataSource.UserID;
                    this.PelveRoServerNametextEdit.Text = this.UpdateDataSource.HostName;

                    // Server, port and instance are fixed when editing; only the credentials can
                    // change.
                    this.PelveRoServerNametextEdit.Enabled = false;
                    this.PelveRoServerPorttextEdit.Enabled = false;
                    this.PelveRoServerInstancetextEdit.Enabled = false;
                    break;

                case DataSource.ProviderTypeEnum.LDAP:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_LDAP;

                    this.LDAPuserNameAndPassword.UserName = this.UpdateDataSource.UserID;
                    this.LDAPuserNameAndPassword.Password = this.UpdateDataSource.Password;
                    this.comboBoxEditAuthenticationType.Text = this.UpdateDataSource.AuthenticationType;
                    this.txtLDAPKey.Text = this.UpdateDataSource.LDAPKeyName;
                    this.txtLDAPObjectClass.Text = this.UpdateDataSource.LDAPObjectClass;

                    // Port and host are recovered from the stored search root; the DN comes from
                    // its own stored field.
                    this.txtLDAPport.Text = LDAPPortFromSearchRoot(this.UpdateDataSource.SearchRoot);
                    this.comboBoxDN.Text = this.UpdateDataSource.LDAPDistingushedName;
                    this.txtLDAPHost.Text = LDAPHostNameFromSearchRoot(this.UpdateDataSource.SearchRoot);
                    break;

                case DataSource.ProviderTypeEnum.ActiveDirectory:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_AD;

                    this.ADUserNameAndPassword.UserName = this.UpdateDataSource.UserID;
                    this.ADUserNameAndPassword.Password = this.UpdateDataSource.Password;
                    this.comboBoxEditAuthenticationTypeAD.Text = this.UpdateDataSource.AuthenticationType;
                    this.comboBoxDomainName.Text = this.UpdateDataSource.Domain;
                    this.txtADKey.Text = this.UpdateDataSource.LDAPKeyName;
                    this.txtADObjectClass.Text = this.UpdateDataSource.LDAPObjectClass;

                    // Reads UpdateDataSource for the site, domain controller and DN, and queries
                    // the directory.
                    this.initializeActiveDirectoryPage(true);

                    break;

                case DataSource.ProviderTypeEnum.MySQL:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_MYSQL;
                    this.mySQLConnection1.DatabaseName = this.UpdateDataSource.DatabaseName;
                    this.mySQLConnection1.Password = this.UpdateDataSource.Password;
                    this.mySQLConnection1.UserName = this.UpdateDataSource.UserID;
                    this.mySQLConnection1.ServerName = this.UpdateDataSource.DataSourceName;
                    this.mySQLConnection1.Port = this.UpdateDataSource.HostPort;
                    this.mySQLConnection1.IsReadOnly = this.UpdateDataSource.IsReadOnly;
                    this.mySQLConnection1.IsUpdate = true;
                    break;

                case DataSource.ProviderTypeEnum.SDWServices:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_SIF;
                    this.SIFConnection1.InitialCatalog = this.UpdateDataSource.DatabaseName;
                    this.SIFConnection1.Password = this.UpdateDataSource.Password;
                    this.SIFConnection1.UserName = this.UpdateDataSource.UserID;
                    this.SIFConnection1.ServerName = this.UpdateDataSource.DataSourceName;
                    this.SIFConnection1.UseWindowsAuth = this.UpdateDataSource.UseIntegratedSecurity;
                    this.SIFConnection1.IsUpdate = true;
                    break;

                case DataSource.ProviderTypeEnum.ODBCSQL:
                    this.DBTypesListBox.SelectedItem = Resources.DB_TYPE_ODBC;
                    this.odbcConnection1.DSN = this.UpdateDataSource.DataSourceName;
                    this.odbcConnection1.UserName = this.UpdateDataSource.UserID;
                    this.odbcConnection1.Password = this.UpdateDataSource.Password;
                    this.odbcConnection1.SchemaName = this.UpdateDataSource.Schema;
                    this.odbcConnection1.IsReadOnly = this.UpdateDataSource.IsReadOnly;
                    break;
            }
            // The type cannot be changed while editing.
            this.DBTypesListBox.Enabled = false;

            // The stored table names are selected by PopulateDefaultTableList and
            // PopulatePrimaryTableList when they appear in the loaded table list.
            this._DefaultTable = this.UpdateDataSource.DefaultTableName;
            this._PrimaryTable = this.UpdateDataSource.PrimaryTableName;

            // Express cannot change the default table of an existing data source. DrawItem greys
            // the selected row while the list is disabled.
            if (this.LicenseLevel == AsureIDLicenseLevel.Express)
            {
                this.defaultTableSelectListBox.Enabled = false;
            }

            // PelveRoBadgeFormat must be set before the form loads, since this runs from the Load
            // handler. A match skips both table pages in edit mode.
            if (!string.IsNullOrEmpty(_DefaultTable)
                && !string.IsNullOrEmpty(_PelveRoBadgeFormat)
                && _DefaultTable.Equals(PelveRoBadgeFormat))
            {
                _SkipDefaultAndPrimaryTablePages = true;
            }
        }

        /// <summary>
        /// Inits the default and primary table pages.
        /// </summary>
        private void InitDefaultAndPrimaryTablePages()
        {
            //Set the control texts
            this.defaultTableSelectPage.Text = this.LicenseLevel == AsureIDLicenseLevel.Express ?
                                                Resources.ExpressTableSelectCaption : Resources.DefaultTableSelectCaption;

            this.defaultTableSelectPage.DescriptionText = this.LicenseLevel == AsureIDLicenseLevel.Express ?
                                                          Resources.ExpressLicenseTablePageRestrictionText : Resources.DefaultTablePageDescriptionText;

            // All three lists are rebuilt from InternalDataSource.Tables each time, keeping a
            // selection that is still visible.
            PopulateDefaultTableList();
            PopulatePrimaryTableList();
            PopulateFlexKeyTableList();

            // The overlay covers the primary table list when selection is not allowed; the list
            // itself stays enabled underneath.
            _disablePrimaryListBox.Visible = !AllowPrimaryDataSourceSelection;

        }

        /// <summary>
        /// Initializes the data sources to get the tables.
        /// </summary>
        bool InitializeDataSources()
        {
            this.Cursor = Cursors.WaitCursor;
            // RunWorkerAsync throws InvalidOperationException while the worker is still busy. That
            // happens when an earlier run was cancelled from the task dialog but kept working. The
            // loop waits in half-second steps and pumps messages, so the earlier run's
            // RunWorkerCompleted can be delivered on this thread and IsBusy can clear.
            while (this.bgInitDataSourceThread.IsBusy)
            {
                System.Threading.Thread.Sleep(500);
                Application.DoEvents();
            }
            this.frmTaskDialog = new TaskDialog();
            // The worker starts before the modal dialog is shown. Its completion handler runs on
            // this UI thread inside the dialog's message loop and closes the dialog with OK or
            // Cancel. ShowDialog returns after that, or after the user cancels.
            this.bgInitDataSourceThread.RunWorkerAsync();
            this.frmTaskDialog.TaskDescription = Resources.InitializingDataSource;
            DialogResult result = this.frmTaskDialog.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                // CancelAsync only sets CancellationPending, and DoWork does not read it, so the
                // load may still finish in the background. The wait loop at the top of the next
                // call covers that.
                this.bgInitDataSourceThread.CancelAsync();
            }
            // The flex-key snapshot below is a new Dictionary holding copies of the entries, so
            // later edits on the alternate key page do not reach it. It is taken whether the
            // dialog returned OK or Cancel. In edit mode it decides which tables keep their stored
            // alternate key read-only.
            this.Cursor = Cursors.Default;

            // The incoming flexkey table dictionary's might not be available if it has been initialized in the subsequent pages.
            // This means that if a user is opening a premade data source he will esentially need to load all tables before selecting a different key. 
            // Added this section to take care the issue for tables with csv alt keys, very important since the csv alt key is loaded via the directory
            // instead of old way of clicking each table
            unalteredIncomingFlexKeyDictionaryBeforeAnyUpdates = new Dictionary<string, String>(InternalDataSource.FlexKeyTableDictionary);

            // Only OK counts as success. A user cancel and a load error both return false, and the
            // callers then keep the wizard on the page being left.
            return result == DialogResult.OK;
        }


        /// <summary>
        /// Gets the provider setup page.
        /// </summary>
        /// <returns>the wizard page</returns>
        private DevExpress.XtraWizard.BaseWizardPage GetProviderSetupPage()
        {
            if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SQL)
            {
                return pageSQLDatabase;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ORACLE)
            {
                return pageOracleDatabase;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_PELVERO)
            {
                return pagePelveRoDatabase;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_LDAP)
            {
                if (((string)this.comboBoxEditAuthenticationType.EditValue) == Resources.AuthenticationTypeAnonymous)
                {
                    this.LDAPuserNameAndPassword.Enabled = false;
                }
                else
                {
                    this.LDAPuserNameAndPassword.Enabled = true;
                }
                // These defaults are written every time this method runs for LDAP, including when
                // going back from the default table page.
                this.txtLDAPObjectClass.Text = Global.LDAP_OBJECT_CLASS;
                this.txtLDAPKey.Text = Global.LDAP_KEY_NAME;
                this.txtLDAPport.Text = Global.LDAP_PORT;

                return pageLDAPDatabase;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_AD)
            {
                if (((string)this.comboBoxEditAuthenticationTypeAD.EditValue) == Resources.AuthenticationTypeAnonymous)
                {
                    this.ADUserNameAndPassword.Enabled = false;
                }
                else
                {
                    this.ADUserNameAndPassword.Enabled = true;
                }

                this.txtADObjectClass.Text = Global.AD_OBJECT_CLASS;
                this.txtADKey.Text = Global.LDAP_KEY_NAME;

                // Fills the domain, controller, site and OU fields from the directory. Errors are
                // shown in a message, not thrown.
                this.initializeActiveDirectoryPage(false);

                return pageADDatabase;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_MYSQL)
            {
                return pageMySqlConnection;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SIF)
            {
                return pageSIFConnection;
            }
            else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ODBC)
            {
                return pageODBCConnection;
            }
            else
            {
                // Any other selection, including DB_TYPE_ACCESS, gets the Access page.
                return pageAccessDBConnection;
            }
        }

        /// <summary>
        /// initialize AD controls. assumes user has been authenticated
        /// </summary>
        private void initializeActiveDirectoryPage(bool editMode)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Uses the forest of the current machine. If that lookup fails, the message is
                // shown and no field is filled.
                Forest forest = Forest.GetCurrentForest();
                // populate domain combo box
                foreach (Domain domain in forest.Domains)
                {
                    if (
                        !this.comboBoxDomainName.Properties.Items.Contains(domain.Name))
                    {
                        this.comboBoxDomainName.Properties.Items.Add(domain.Name);
                    }
                }

                // init domain controller and site
                if (forest.Domains.Count > 0)
                {
                    // Only the first domain of the forest is preselected, and its controller list
                    // is loaded before a controller is chosen.
                    string domainName = forest.Domains[0].Name;
                    this.comboBoxDomainName.EditValue = domainName;
                    this.loadDomainControllerComboBox();
                    // The controller found here without a site name is the default for new data
                    // sources. The lookup also runs in edit mode, where its result is not used.
                    DomainController controller = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, this.ADUserName, this.ADPassword)).FindDomainController();

                    if (editMode)
                    {
                        
                        // Edit mode looks the controller up from the stored site and domain with
                        // the stored credentials. A null result leaves the combo blank.
                        this.comboBoxDomainController.EditValue = this.DomainControllerFromSiteAndDomain(this.UpdateDataSource.Site, this.UpdateDataSource.Domain, this.UpdateDataSource.UserID, this.UpdateDataSource.Password);
                    }
                    else
                    {
                        this.comboBoxDomainController.EditValue = controller.Name;
                    }

                    try
                    {
                        //edge case: controller might not have a site name
                        if (editMode)
                        {
                            this.txtSiteName.Text = this.UpdateDataSource.Site;
                        } else
                        {
                            this.txtSiteName.Text = controller.SiteName;
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }

                    // populate organizational unit combo boxes        
                    this.loadOrganizationalUnitComboBox();
                    // The stored DN is applied after the OU list is filled, so it replaces the
                    // first OU selected there.
                    if (editMode)
                    {
                        this.comboBoxADDN.Text = this.UpdateDataSource.LDAPDistingushedName;
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// set controls for PelveRo provider.
        /// </summary>
        /// <returns>a boolean corresponding to tables have been set or not</returns>
        private bool SetPelveRoTables()
        {
            // An empty badge format name means the normal table pages apply, and the method
            // returns false without loading.
            if (!string.IsNullOrEmpty(this.PelveRoBadgeFormat))
            {
                //Edit and update workflow will not need to reset pages for PelveRo.

                if (_IsUpdate && _SkipDefaultAndPrimaryTablePages)
                {
                    // In edit mode, when UpdateControls has already marked the pages skipped,
                    // nothing is loaded here.
                    return true;
                }

                //Drop down table lists should only has badgeformat, EmployeePhoto, print, and trackcoord tables
                // Initialize data sources to make sure this.PelveRoBadgeFormat is populated
                InitializeDataSources();
                // When the loaded data source holds the badge format table, it becomes both the
                // default and the primary table, and the table pages are skipped.
                if (InternalDataSource.Tables.ContainsKey(this.PelveRoBadgeFormat))
                {
                    _SkipDefaultAndPrimaryTablePages = true;
                    _PrimaryTable = _DefaultTable = this.PelveRoBadgeFormat;
                    return true;
                }

                XtraMessageBox.Show(string.Format(Resources.PelveRoDataSourceErrorMessage, this.PelveRoBadgeFormat), Resources.Error,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);


            }
            // Returning false, after the error message or with no badge format, sends the caller
            // on to its own load and the table pages.
            return false;
        }

        /// <summary>
        /// Inits the finish page.
        /// </summary>
        private void InitFinishPage()
        {
            // LDAP and AD get their own finish text and no Test button, since TestConnection does
            // not connect for them.
            if ((DBTypesListBox.SelectedItem).ToString() == Resources.DB_TYPE_LDAP ||
                (DBTypesListBox.SelectedItem).ToString() == Resources.DB_TYPE_AD)
            {
                // to avoid LDAP confusion to the user we are displaying a special last page for LDAP.
                pageFinish.FinishText = Resources.CompletedTheWizard;
                this.btnTestConnection.Visible = false;
            }
            else
            {
                // With ConfigureConnectionOnly, the Test button is hidden for every type.
                this.btnTestConnection.Visible = !ConfigureConnectionOnly;
            }
        }

        /// <summary>
        /// Handles the Load event of the XtraDSWizard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void XtraDSWizard_Load(object sender, EventArgs e)
        {
            allowForFlexibleKeyUsedByLiveLink = true;

            //Populate the DB Type List
            if ((int)this.LicenseLevel >= (int)AsureIDLicenseLevel.Express)
            {
                // Each tier adds to the types of the tiers below it, compared by the numeric
                // values of AsureIDLicenseLevel. DB_TYPE_PELVERO and DB_TYPE_SIF are never added
                // here.
                this.DBTypesListBox.Items.Add(Resources.DB_TYPE_ACCESS);
            }
            if ((int)this.LicenseLevel >= (int)AsureIDLicenseLevel.Pro)
            {
                this.DBTypesListBox.Items.Add(Resources.DB_TYPE_SQL);
            }
            if ((int)this.LicenseLevel >= (int)AsureIDLicenseLevel.Enterprise)
            {
                this.DBTypesListBox.Items.Add(Resources.DB_TYPE_ORACLE);
                this.DBTypesListBox.Items.Add(Resources.DB_TYPE_MYSQL);
                this.DBTypesListBox.Items.Add(Resources.DB_TYPE_LDAP);
                this.DBTypesListBox.Items.Add(Resources.DB_TYPE_AD);
                this.DBTypesListBox.Items.Add(Resources.DB_TYPE_ODBC);
            }

            this.DBTypesListBox.SelectedIndex = 0;

            // populate authentication types

            this.comboBoxEditAuthenticationType.Properties.Items.Add(Resources.AuthenticationTypeAnonymous);
            // The LDAP list offers Anonymous and Simple. The AD list below offers only Simple, so
            // for a new AD source the credentials control stays enabled.
            this.comboBoxEditAuthenticationType.Properties.Items.Add(Resources.AuthenticationTypeSimple);
            this.comboBoxEditAuthenticationType.SelectedIndex = 0;

            this.comboBoxEditAuthenticationTypeAD.Properties.Items.Add(Resources.AuthenticationTypeSimple);
            this.comboBoxEditAuthenticationTypeAD.SelectedIndex = 0;

            // Edit values are applied last, so they overwrite the defaults chosen above.
            if (_IsUpdate)
            {
                this.UpdateControls();
            }

        }

        #region Wizard Event Handling

        /// <summary>
        /// Handles the SelectedPageChanged event of the DSWizard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraWizard.WizardPageChangedEventArgs"/> instance containing the event data.</param>
        private void DSWizard_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            if (e.Page == e.PrevPage)
            {
                return;
            }

            if (e.Page == this.pageSQLDatabase || e.Page == pageSIFConnection)
            {
                if (!_IsUpdate)
                {
                    // ToList takes any IList implementation; the parameterless constructor keeps
                    // the empty list of the field. Server names are offered only for new
                    // data sources; in edit mode the stored server is already filled in.
                    serverList = new ArrayList(_SqlServerInstances.ToList());

                    // Both controls get the same names each time either page is entered.
                    if (!mssqlConnection1.IsDisposed && !SIFConnection1.IsDisposed)
                    {
                        foreach (string iServer in serverList)
                        {
                            mssqlConnection1.AddServerName(iServer);
                            SIFConnection1.AddServerName(iServer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the SelectedPageChanging event of the DSWizard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraWizard.WizardPageChangingEventArgs"/> instance containing the event data.</param>
        private void DSWizard_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            // Forward moves are rerouted by the page being left (e.PrevPage), and setting e.Page
            // replaces the wizard's own next page. Moving forward from alternatePrimaryKeyPage has
            // no branch here. The Pages order in InitializeComponent therefore takes it to
            // pageFinish.
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (e.PrevPage == this.pageWelcome)
                {
                    //Update controls for data sources and show previous configured DB.
                    if (_IsUpdate)
                    {
                        // In edit mode the type page is skipped and the wizard goes straight to
                        // the stored provider's page. A provider not listed here keeps the
                        // wizard's default next page.
                        if (this._Provider == DataSource.ProviderTypeEnum.MSAccess)
                        {
                            e.Page = this.pageAccessDBConnection;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.SQLServer)
                        {
                            e.Page = this.pageSQLDatabase;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.OracleProvider
                                 || this._Provider == DataSource.ProviderTypeEnum.ODBCOracle)
                        {
                            e.Page = this.pageOracleDatabase;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.MiradorServer)
                        {
                            e.Page = this.pagePelveRoDatabase;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.LDAP)
                        {
                            e.Page = this.pageLDAPDatabase;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.ActiveDirectory)
                        {
                            e.Page = this.pageADDatabase;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.MySQL)
                        {
                            e.Page = this.pageMySqlConnection;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.SDWServices)
                        {
                            e.Page = this.pageSIFConnection;
                        }
                        else if (this._Provider == DataSource.ProviderTypeEnum.ODBCSQL)
                        {
                            e.Page = this.pageODBCConnection;
                        }
                    }
                }

                if (e.PrevPage == this.pageSelectDBType)
                {
                    //Set provider                     
                    if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ACCESS)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.MSAccess;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SQL)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.SQLServer;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ORACLE)
                    {
                        // Oracle starts as ODBCOracle here. FinishClick and the background load
                        // switch it to OracleProvider when the TNS option is set.
                        this._Provider = DataSource.ProviderTypeEnum.ODBCOracle;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_PELVERO)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.MiradorServer;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_LDAP)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.LDAP;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_AD)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.ActiveDirectory;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_MYSQL)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.MySQL;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SIF)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.SDWServices;
                    }
                    else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ODBC)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.ODBCSQL;
                    }



                    // GetProviderSetupPage also resets fields on the LDAP and AD pages, and for AD
                    // it queries the directory.
                    e.Page = this.GetProviderSetupPage();
                    return;
                }

                if (e.PrevPage == this.pageAccessDBConnection)
                {
                    // A blank or missing file stays on the page with a message. A load that fails
                    // or is cancelled also stays, through e.Page = e.PrevPage below.
                    if (string.IsNullOrEmpty(this.msaccessConnection1.FileName))
                    {
                        XtraMessageBox.Show(Resources.BlankDBMessage, this.Text,
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                        return;
                    }
                    else if (!DoesFileExist(msaccessConnection1.FileName))
                    {

                        XtraMessageBox.Show(Resources.InvalidFileName, this.Text,
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                        return;
                    }

                    //Initialize data connection to get the tables.
                    if (InitializeDataSources())
                    {
                        // When only the connection is configured, Access goes straight to the
                        // finish page, while the other types first go to the alternate key page.
                        if (this.ConfigureConnectionOnly)
                        {
                            this.InitFinishPage();
                            e.Page = this.pageFinish;
                            return;
                        }
                        this.InitDefaultAndPrimaryTablePages();
                        e.Page = this.defaultTableSelectPage;
                        return;
                    }

                    e.Page = e.PrevPage;
                    return;
                }

                if (e.PrevPage == this.pagePelveRoDatabase)
                {
                    // When the badge format table is found, both table pages are skipped and the
                    // wizard goes to the finish page. Otherwise the data source is initialized
                    // here, a second time if SetPelveRoTables already loaded it.
                    if (SetPelveRoTables())
                    {
                        e.Page = this.pageFinish;
                        return;
                    }

                    //Initialize data connection to get the tables.
                    if (InitializeDataSources())
                    {
                        if (this.ConfigureConnectionOnly)
                        {
                            this.InitFinishPage();
                            this.InitDefaultAndPrimaryTablePages();
                            e.Page = this.alternatePrimaryKeyPage;
                            return;
                        }

                        if (e.PrevPage == this.alternatePrimaryKeyPage)
                        {
                            //No need to redisplay default table select page if we came from the flexkey page.
                            this.InitFinishPage();
                            e.Page = this.pageFinish;
                            return;
                        }

                        this.InitDefaultAndPrimaryTablePages();
                        e.Page = this.defaultTableSelectPage;
                        return;
                    }

                    e.Page = e.PrevPage;
                    return;
                }

                if (e.PrevPage == this.pageSQLDatabase || e.PrevPage == this.pageOracleDatabase ||
                    e.PrevPage == this.pageMySqlConnection || e.PrevPage == pageLDAPDatabase ||
                    e.PrevPage == pageADDatabase || e.PrevPage == pageODBCConnection ||
                    e.PrevPage == pageSIFConnection)
                {

                    // With credentials enabled, a blank user name keeps the wizard on the AD or
                    // LDAP page without any message.
                    if (e.PrevPage == this.pageADDatabase && ADUserNameAndPassword.Enabled && string.IsNullOrWhiteSpace(this.ADUserNameAndPassword.UserName))
                    {
                        e.Page = this.pageADDatabase;
                        return;
                    }

                    if (e.PrevPage == this.pageLDAPDatabase && LDAPuserNameAndPassword.Enabled && string.IsNullOrWhiteSpace(this.LDAPuserNameAndPassword.UserName))
                    {
                        e.Page = this.pageLDAPDatabase;
                        return;
                    }

                    // ValidateConnectionData checks only the SQL Server, Oracle and MySQL pages;
                    // every other page passes.
                    string errorMessage;

                    //Validate data first
                    bool isValid = ValidateConnectionData(e.PrevPage, out errorMessage);

                    // An invalid page shows the message and skips the load, because isValid is
                    // tested first in the condition below. The wizard then stays through e.Page =
                    // e.PrevPage.
                    if (!isValid)
                    {
                        //Show popup
                        XtraMessageBox.Show(errorMessage, Resources.Error,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //Initialize data connection to get the tables.
                    if (isValid && InitializeDataSources())
                    {
                        // For AD, the domain controllers are loaded after the tables. A failure
                        // shows its own message and keeps the wizard on the AD page.
                        if (e.PrevPage == this.pageADDatabase
                             && ADUserNameAndPassword.Enabled
                             && false == loadDomainControllerComboBox())
                        {
                            e.Page = this.pageADDatabase;
                            return;
                        } 

                        // With ConfigureConnectionOnly the table pages are skipped, but their
                        // lists are still filled, because the alternate key page reads the flex
                        // key table list built there.
                        if (this.ConfigureConnectionOnly)
                        {
                            this.InitFinishPage();
                            this.InitDefaultAndPrimaryTablePages();
                            e.Page = this.alternatePrimaryKeyPage;
                            return;
                        }

                        this.InitDefaultAndPrimaryTablePages();
                        e.Page = this.defaultTableSelectPage;
                        return;
                    }

                    e.Page = e.PrevPage;
                    return;
                }

                if (e.PrevPage == this.defaultTableSelectPage)
                {
                    // For Express the default table is mandatory, and the primary table and
                    // alternate key pages are never shown.
                    if (this.LicenseLevel == AsureIDLicenseLevel.Express)
                    {
                        // Index 0 is the 'none' entry and -1 means nothing is selected; both are
                        // refused.
                        if (defaultTableSelectListBox.SelectedIndex <= 0)
                        {
                            //Express Licensing only, Default table is mandatory.
                            XtraMessageBox.Show(Resources.ExpressLicenseTableSelectWarning,
                                                Resources.WarningText,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                            return;
                        }

                        this.InitFinishPage();
                        e.Page = this.pageFinish;
                        return;
                    }
                    else
                    {
                        e.Page = this.primaryAndDefaultTablePage;
                    }
                    return;
                }

                if (e.PrevPage == this.primaryAndDefaultTablePage)
                {

                    // InitFinishPage runs before either target, so the finish text and Test button
                    // are set whichever page follows.
                    this.InitFinishPage();

                    if (allowForFlexibleKeyUsedByLiveLink)
                    {
                        if(this.Provider == DataSource.ProviderTypeEnum.LDAP || this._Provider == DataSource.ProviderTypeEnum.ActiveDirectory)
                        {
                            //skip alt page -  LDAP only supports one key that can't be changed in this wizard, the user id
                            e.Page = this.pageFinish;
                        } else
                        {
                            // not select the flexkey as alternate key, go to the alt key page
                            e.Page = this.alternatePrimaryKeyPage;
                        }                        
                        
                    }
                    else
                    {
                        //skip the flexible key page if license not ready
                        e.Page = this.pageFinish;
                    }
                    return;
                }
            }
            else
            {
                //We just need to handle backwards scenarios.
                if (e.PrevPage == this.pageSQLDatabase || e.PrevPage == pageAccessDBConnection ||
                    e.PrevPage == this.pageOracleDatabase || e.PrevPage == this.pageMySqlConnection
                    || e.PrevPage == this.pagePelveRoDatabase || e.PrevPage == this.pageLDAPDatabase ||
                    e.PrevPage == pageADDatabase || e.PrevPage == pageSIFConnection || e.PrevPage == pageODBCConnection)
                {
                    // Backward from any connection page goes to the welcome page in edit mode,
                    // where the type cannot change, and to the type page otherwise.
                    if (_IsUpdate)
                    {
                        e.Page = this.pageWelcome;
                    }
                    else
                    {
                        e.Page = this.pageSelectDBType;
                    }
                }
                else if (e.PrevPage == this.defaultTableSelectPage)
                {                    
                    // GetProviderSetupPage resets the LDAP object class, key and port, and the AD
                    // object class and key, to their defaults, so going back here replaces values
                    // typed earlier.
                    e.Page = this.GetProviderSetupPage();
                }
                else if (e.PrevPage == this.primaryAndDefaultTablePage)
                {
                    e.Page = this.defaultTableSelectPage;
                }
                else if (e.PrevPage == this.alternatePrimaryKeyPage)
                {
                    e.Page = this.primaryAndDefaultTablePage;
                }
                else if (e.PrevPage == this.pageFinish)
                {
                    //If we came from finish page to skip default and primary, the previous page to go back would be the provider setup
                    if (this._SkipDefaultAndPrimaryTablePages || this.ConfigureConnectionOnly)
                    {
                        // The backward route from the finish page mirrors the forward route. It
                        // returns to the provider page when the table pages were skipped and to
                        // the default table page for Express. Otherwise it returns to the
                        // alternate key page, or to the default table page for LDAP and AD.
                        e.Page = this.GetProviderSetupPage();
                    }
                    else if (this.LicenseLevel == AsureIDLicenseLevel.Express)
                    {
                        e.Page = this.defaultTableSelectPage;
                    }
                    else if (allowForFlexibleKeyUsedByLiveLink)
                    {
                        //We are in the flexible key page now, so can only come from the primary and default page, 
                        //or the default page if ldap
                        if (this.Provider == DataSource.ProviderTypeEnum.LDAP || this._Provider == DataSource.ProviderTypeEnum.ActiveDirectory)
                        {
                            //skip alt page -  LDAP only supports one key that can't be changed in this wizard, the user id
                            e.Page = this.defaultTableSelectPage;
                        }
                        else
                        {
                            e.Page = this.alternatePrimaryKeyPage;
                        }
                    }
                    else
                    {
                        //skip primary key page
                        e.Page = this.defaultTableSelectPage;
                    }
                }

                // Whatever page was chosen above, the table pages are replaced by the provider
                // page when only the connection is configured.
                if (this.ConfigureConnectionOnly)
                {
                    //we don't want to show default or primary page if configureconnectiononly is true
                    if (e.Page == this.primaryAndDefaultTablePage || e.Page == this.defaultTableSelectPage)
                    {
                        e.Page = this.GetProviderSetupPage();
                    }
                }

            }
        }

        /// <summary>
        /// Validate Database connection fields
        /// </summary>
        /// <param name="page">the current page</param>
        /// <param name="errorMessage">the error message to be displayed</param>
        private bool ValidateConnectionData(DevExpress.XtraWizard.BaseWizardPage page, out string errorMessage)
        {
            errorMessage = string.Empty;

            //Validate New DB Connection information
            var emptyFields = new List<string>();

            if (page == this.pageSQLDatabase)
            {
                this.ValidateMSSQLFields(emptyFields);

                // With Windows authentication, the user name and password are not required.
                if (!this.mssqlConnection1.UseWindowsAuth)
                {
                    this.ValidateUserNameAndPassword(this.mssqlConnection1, emptyFields);
                }
            }
            else if (page == this.pageOracleDatabase)
            {
                this.ValidateOracleFields(emptyFields);
                this.ValidateUserNameAndPassword(this.oracleConnection1, emptyFields);
            }
            else if (page == this.pageMySqlConnection)
            {
                this.ValidateMySQLFields(emptyFields);
                this.ValidateUserNameAndPassword(this.mySQLConnection1, emptyFields);
            }

            if (emptyFields.Any())
            {
                // Missing fields are joined into one message, e.g. two empty fields A and B give
                // Resources.ValidationRequiredFields + "A, B.".
                errorMessage = Resources.ValidationRequiredFields + string.Join(", ", emptyFields.ToArray()) + ".";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates MySQL Connection fields.
        /// </summary>
        /// <param name="requiredFields">the fields to be validated</param>
        private void ValidateMySQLFields(IList<string> requiredFields)
        {
            var resources = new ComponentResourceManager(typeof(MySQLConnection));

            // MySQL treats whitespace-only values as empty. The Oracle and SQL Server checks use
            // IsNullOrEmpty, so a single space passes there.
            if (string.IsNullOrWhiteSpace(this.mySQLConnection1.ServerName))
            {
                requiredFields.Add(resources.GetString("EmptyServerName"));
            }

            if (string.IsNullOrWhiteSpace(this.mySQLConnection1.DatabaseName))
            {
                requiredFields.Add(resources.GetString("EmptyDatabaseName"));
            }

            if (string.IsNullOrWhiteSpace(this.mySQLConnection1.Port))
            {
                requiredFields.Add(resources.GetString("EmptyPort"));
            }
        }

        /// <summary>
        /// Validates Oracle Connection fields.
        /// </summary>
        /// <param name="requiredFields">the fields to be validated</param>
        private void ValidateOracleFields(IList<string> requiredFields)
        {
            var resources = new ComponentResourceManager(typeof(OracleConnection));
            // TNS mode needs only the alias; server, port and SID are checked only without it.
            if (this.oracleConnection1.UseTnsName)
            {
                if (string.IsNullOrEmpty(this.oracleConnection1.TnsName))
                {
                    requiredFields.Add(resources.GetString("EmptyTNSName"));
                }
            }
            else
            {
                if (string.IsNullOrEmpty(this.oracleConnection1.ServerName))
                {
                    requiredFields.Add(resources.GetString("EmptyServerName"));
                }

                if (string.IsNullOrEmpty(this.oracleConnection1.Port))
                {
                    requiredFields.Add(resources.GetString("EmptyPort"));
                }

                if (string.IsNullOrEmpty(this.oracleConnection1.SID))
                {
                    requiredFields.Add(resources.GetString("EmptySID"));
                }
            }
        }

        /// <summary>
        /// Validates MSSQL Connection fields.
        /// </summary>
        /// <param name="requiredFields">the fields to be validated</param>
        private void ValidateMSSQLFields(IList<string> requiredFields)
        {
            var resources = new ComponentResourceManager(typeof(MSSQLConnection));

            if (string.IsNullOrEmpty(this.mssqlConnection1.ServerName))
            {
                requiredFields.Add(resources.GetString("EmptyServerName"));
            }

            if (string.IsNullOrEmpty(this.mssqlConnection1.Schema))
            {
                requiredFields.Add(resources.GetString("EmptySchema"));
            }

        }

        /// <summary>
        /// Validates User Name and password.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="requiredFields">the fields to be validated</param>
        private void ValidateUserNameAndPassword(IAuth control, IList<string> requiredFields)
        {
            var resources = new ComponentResourceManager(typeof(UserNameAndPassword));

            if (string.IsNullOrEmpty(control.UserName))
            {
                requiredFields.Add(resources.GetString("EmptyUserName"));
            }

            if (string.IsNullOrEmpty(control.Password))
            {
                requiredFields.Add(resources.GetString("EmptyPassword"));
            }
        }

        /// <summary>
        /// Handles the FinishClick event of the DSWizard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void DSWizard_FinishClick(object sender, CancelEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Built first, so the LDAP and AD fields and the connection string reflect the final
            // page values before anything else runs. For Access, Oracle and ODBC this also needs
            // InternalDataSource, which exists once a connection page has loaded tables.
            this._ConnString = this.BuildConnectionString();

            //Set provider and other connection information only if this is not being configured for update.
            if (!_IsUpdate)
            {
                //Set provider                     

                if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_MYSQL)
                {
                    // New data sources take the provider from the type list. Oracle is decided
                    // here by the TNS option, since leaving the type page always set ODBCOracle.
                    this._Provider = DataSource.ProviderTypeEnum.MySQL;
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_SQL)
                {
                    this._Provider = DataSource.ProviderTypeEnum.SQLServer;
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_ORACLE)
                {
                    if (this.oracleConnection1.UseTnsName)
                    {
                        this._Provider = DataSource.ProviderTypeEnum.OracleProvider;
                    }
                    else
                    {
                        this._Provider = DataSource.ProviderTypeEnum.ODBCOracle;
                    }
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_LDAP)
                {
                    this._Provider = DataSource.ProviderTypeEnum.LDAP;
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_AD)
                {
                    this._Provider = DataSource.ProviderTypeEnum.ActiveDirectory;
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_PELVERO)
                {
                    this._Provider = DataSource.ProviderTypeEnum.MiradorServer;
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_ACCESS)
                {
                    this._Provider = DataSource.ProviderTypeEnum.MSAccess;
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_SIF)
                {
                    this._Provider = DataSource.ProviderTypeEnum.SDWServices;
                }
                else if (((DBTypesListBox.SelectedItem).ToString()) == Resources.DB_TYPE_ODBC)
                {
                    this._Provider = DataSource.ProviderTypeEnum.ODBCSQL;
                }
            }
            else
            {
                //set UserName and password
                switch (this._Provider)
                {
                    // In edit mode the provider comes from the stored data source and only the
                    // credentials are refreshed. Oracle can still switch between OracleProvider
                    // and ODBCOracle if the TNS option changed.
                    case DataSource.ProviderTypeEnum.MSAccess:
                        this._UserID = "";
                        this._Password = this.msaccessConnection1.DatabasePassword;
                        break;

                    case DataSource.ProviderTypeEnum.SQLServer:
                        this._UserID = this.mssqlConnection1.UserName;
                        this._Password = this.mssqlConnection1.Password;
                        this._UseIntegratedSecurity = this.mssqlConnection1.UseWindowsAuth;
                        break;

                    case DataSource.ProviderTypeEnum.OracleProvider:
                    case DataSource.ProviderTypeEnum.ODBCOracle:
                        this._Password = this.oracleConnection1.Password;
                        this._UserID = this.oracleConnection1.UserName;
                        if (this.oracleConnection1.UseTnsName)
                        {
                            this._Provider = DataSource.ProviderTypeEnum.OracleProvider;
                        }
                        else
                        {
                            this._Provider = DataSource.ProviderTypeEnum.ODBCOracle;
                        }
                        break;

                    case DataSource.ProviderTypeEnum.MiradorServer:
                        this._UserID = this.DVTeluserNameAndPassword.UserName;
                        this._Password = this.DVTeluserNameAndPassword.Password;
                        break;

                    case DataSource.ProviderTypeEnum.LDAP:
                        this._UserID = this.LDAPuserNameAndPassword.UserName;
                        this._Password = this.LDAPuserNameAndPassword.Password;
                        break;
                    case DataSource.ProviderTypeEnum.ActiveDirectory:
                        this._UserID = this.ADUserNameAndPassword.UserName;
                        this._Password = this.ADUserNameAndPassword.Password;
                        break;
                    case DataSource.ProviderTypeEnum.MySQL:
                        this._UserID = this.mySQLConnection1.UserName;
                        this._Password = this.mySQLConnection1.Password;
                        break;

                    case DataSource.ProviderTypeEnum.SDWServices:
                        this._UserID = this.SIFConnection1.UserName;
                        this._Password = this.SIFConnection1.Password;
                        break;
                }
            }

            if (!_SkipDefaultAndPrimaryTablePages)
            {
                // Index 0 in both lists is the 'none' entry and is saved as an empty string. When
                // the table pages were skipped, the tables set earlier, such as the badge format
                // table, are kept.
                this._DefaultTable = this.defaultTableSelectListBox.SelectedIndex > 0 ?
                                 this.defaultTableSelectListBox.SelectedItem.ToString() : string.Empty;

                this._PrimaryTable = this.primaryTableListBox.SelectedIndex > 0 ?
                                 this.primaryTableListBox.SelectedItem.ToString() : string.Empty;
            }

            // Only LDAP skips this block by type. AD enters it, but TestConnection returns true
            // for AD without connecting. A successful Test button press earlier also skips the
            // check.
            try
            {
                // bypass test connection for LDAP
                if (((DBTypesListBox.SelectedItem).ToString()) != Resources.DB_TYPE_LDAP)
                {
                    //Check connection if Test Button has not be clicked.
                    if (!this._TestPerformed)
                    {
                        if (!this.TestConnection())
                        {
                            XtraMessageBox.Show(Resources.ConnectionError);
                            // Cancelling the FinishClick event keeps the wizard open on the finish
                            // page.
                            e.Cancel = true;
                        } else
                        {
                            //Add the successful connection sql server instance to the initial list that will be returned to the caller.
                            AddSQLServerInstance(this.mssqlConnection1.ServerName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(Resources.ConnectionError + "\n\n" + ex.Message);
                e.Cancel = true;
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Adds the SQL Server instance to the initial SQL Server list.
        /// </summary>
        /// <param name="instance">The instance.</param>
        private void AddSQLServerInstance(string instance)
        {
            // _SqlServerInstances is the list the caller passed to the constructor, or an empty
            // one made there, so a caller that passed a list sees this addition. Contains compares
            // ordinally, so 'CARDSRV' and 'cardsrv' are both kept.
            if (!this._SqlServerInstances.Contains(instance))
            {
                this._SqlServerInstances.Add(instance);
            }
        }

        /// <summary>
        /// Handles the CancelClick event of the DSWizard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void DSWizard_CancelClick(object sender, CancelEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handles the Click event of the btnTestConnection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (this.TestConnection())
                {
                    XtraMessageBox.Show(Resources.ConnectionSuccess);
                    this._TestPerformed = true;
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
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Background thread for initializing data sources.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void bgInitDataSourceThread_DoWork(object sender, DoWorkEventArgs e)
        {
            string exceptionMessage = string.Empty;
            try
            {
                // A fresh DataSource is created on each run, so tables from an earlier attempt or
                // another type do not linger. Flex-key choices from the data source being edited
                // are carried over.
                this.InternalDataSource = new DataSource();

                if (this.UpdateDataSource != null)
                {
                    this.InternalDataSource.FlexKeyTableDictionary = this.UpdateDataSource.FlexKeyTableDictionary;
                }

                // The provider chosen on the type page (or stored with the edited source); SIF,
                // ODBC, AD, LDAP and Oracle set theirs again below.
                this.InternalDataSource.ProviderType = this._Provider;
                if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_SIF)
                {
                    this.InternalDataSource.ProviderType = DataSource.ProviderTypeEnum.SDWServices;
                }
                else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ODBC)
                {
                    this.InternalDataSource.ProviderType = DataSource.ProviderTypeEnum.ODBCSQL;
                }
                else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_AD)
                {

                    this.InternalDataSource.ProviderType = DataSource.ProviderTypeEnum.ActiveDirectory;
                }
                else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_LDAP)
                {
                    this.InternalDataSource.ProviderType = DataSource.ProviderTypeEnum.LDAP;
                    // The LDAP interface is initialized before the connection string is built and
                    // the tables are read.
                    ELBETO.AsureID.Data.Providers.LDAPInterface.Initialize();
                }
                else if ((string)DBTypesListBox.SelectedItem == Resources.DB_TYPE_ORACLE)
                {
                    if (this.oracleConnection1.UseTnsName)
                    {
                        this.InternalDataSource.ProviderType = DataSource.ProviderTypeEnum.OracleProvider;
                    }
                    else
                    {
                        this.InternalDataSource.ProviderType = DataSource.ProviderTypeEnum.ODBCOracle;
                    }
                }

                string connectionString = this.BuildConnectionString();
                this.InternalDataSource.ConnectionString = connectionString;
                // A false return is turned into an exception, so RunWorkerCompleted receives it in
                // e.Error and closes the task dialog with Cancel.
                if (this.InternalDataSource.Initialize(out exceptionMessage))
                {
                    e.Result = this.InternalDataSource;
                }
                else
                {
                    throw new Exception(exceptionMessage);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// the DataSource init thread completed work
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void bgInitDataSourceThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            //Set dialog result of task dialog
            if (!this.IsDisposed && !this.frmTaskDialog.IsDisposed && this.frmTaskDialog.Visible)
            {
                // These checks cover a wizard or task dialog that is already gone or hidden, e.g.
                // after the user cancelled. The result is then dropped and no message is shown.
                // Setting DialogResult on the modal dialog ends its ShowDialog call with that
                // value.
                if (e.Error != null)
                {
                    this.frmTaskDialog.DialogResult = DialogResult.Cancel;
                    XtraMessageBox.Show(e.Error.Message);
                }
                else
                {
                    this.frmTaskDialog.DialogResult = DialogResult.OK;
                }
                this.frmTaskDialog.Close();
            }

        }
        #endregion

        /// <summary>
        /// Shades the out disabled item in a list box.
        /// </summary>
        private void defaultTableSelectListBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // Applies only while the list is disabled, which happens for Express in edit mode, and
            // only to the selected row.
            if (!this.defaultTableSelectListBox.Enabled && e.Index == this.defaultTableSelectListBox.SelectedIndex)
            {
                // Shade item to make it look like it is disabled.
                using (Brush backgroundBrush = new SolidBrush(Color.FromArgb(128, Color.Gray)))
                using (Brush foregroundBrush = new SolidBrush(Color.Black))
                {
                    // The text is drawn first and a half-transparent gray fill over it, which
                    // gives the greyed look. Handled stops the list from drawing the item again;
                    // other rows use default drawing.
                    e.Graphics.DrawString(e.Item.ToString(), this.defaultTableSelectListBox.Font,
                        foregroundBrush, e.Bounds.X, e.Bounds.Y);
                    e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxEditAuthenticationType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxEditAuthenticationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Anonymous needs no credentials, so the control is disabled. The forward check on the
            // LDAP page requires a user name only while the control is enabled.
            if ((string)this.comboBoxEditAuthenticationType.EditValue == Resources.AuthenticationTypeAnonymous)
            {
                this.LDAPuserNameAndPassword.Enabled = false;
            }
            else
            {
                this.LDAPuserNameAndPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxEditAuthenticationTypeAD control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxEditAuthenticationTypeAD_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((string)this.comboBoxEditAuthenticationTypeAD.EditValue == Resources.AuthenticationTypeAnonymous)
            {
                this.ADUserNameAndPassword.Enabled = false;
            }
            else
            {
                this.ADUserNameAndPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the Popup event of the comboBoxADDN control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxADDN_Popup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the ButtonClick event of the ADcomboBoxDN control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void ADcomboBoxDN_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// Loads the organizational units into the distinguished name combo box.
        /// </summary>
        private void loadOrganizationalUnitComboBox()
        {
            // The list is loaded only once. If the fetch failed or found nothing, the list stays
            // empty and the next call tries again.
            if (this.comboBoxADDN.Properties.Items.Count == 0)
            {
                var list = this.FetchDNExamples();
                if (list != null && list.Count > 0)
                {
                    this.comboBoxADDN.Properties.Items.Add(string.Empty);
                    foreach (string item in list)
                    {
                        if (
                            !this.comboBoxADDN.Properties.Items.Contains(item))
                        {
                            this.comboBoxADDN.Properties.Items.Add(item);
                        }
                    }

                    // Index 0 is the blank entry added above, so index 1 selects the first OU
                    // found.
                    this.comboBoxADDN.EditValue = comboBoxADDN.Properties.Items[1];
                }
            }
        }

        /// <summary>
        /// Gets the Distinguish name examples.
        /// </summary>
        /// <returns>the list of examples</returns>
        public List<string> FetchDNExamples()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                string domainName = (string)comboBoxDomainName.EditValue;

                // The controller is looked up in the chosen domain and the site shown in the site
                // label, using the AD credentials recorded by the last BuildConnectionString call.
                DomainController controller = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, this.ADUserName, this.ADPassword)).FindDomainController(this.txtSiteName.Text.ToString());

                DirectorySearcher searcher = controller.GetDirectorySearcher();
                List<string> list = new List<string>();
                searcher.Filter = "(objectCategory=organizationalUnit)";

                var results = searcher.FindAll();


                string baseString = Global.LDAP_PROTOCOL_NAME + controller.Name + "/";

                foreach (SearchResult result in results)
                {
                    string pathString = result.Path;
                    if (pathString.ToUpper().StartsWith(baseString.ToUpper()))
                    {
                        // Cuts off the prefix plus controller name plus '/', so only the DN is
                        // kept. For example, with controller dc1.example.local, a path ending in
                        // "dc1.example.local/OU=Sales,DC=example,DC=local" becomes
                        // "OU=Sales,DC=example,DC=local". The comparison ignores case, and paths
                        // from another host are kept whole.
                        pathString = pathString.Substring(baseString.Length, pathString.Length - baseString.Length);
                    }

                    list.Add(pathString);
                }
                this.Cursor = Cursors.Default;

                return list;
            }
            catch (Exception ex)
            {
                // Any failure shows the message and returns an empty list, so callers never
                // receive null.
                this.Cursor = Cursors.Default;
                XtraMessageBox.Show(ex.Message);
                return new List<string>();
            }
        }

        /// <summary>
        /// Called by EditDataSource to initialize the DomainController combobox correctly
        /// </summary>
        /// <param name="site">The site.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public string DomainControllerFromSiteAndDomain(string site, string domain, string user, string password)
        {
            try
            {
                // Returns null after showing the message when the domain or site cannot be
                // reached.
                var controller = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domain, user, password)).FindDomainController(site);
                return controller.Name;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                XtraMessageBox.Show(ex.Message);
                return null;
            }
        }

        public string LDAPHostNameFromSearchRoot(string searchRoot)
        {
            try
            {
                char[] delimiters = new char[] { '/', ':' };
                var split = searchRoot.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                return split[1];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public string LDAPPortFromSearchRoot(string searchRoot)
        {
            try
            {
                char[] delimiters = new char[] { '/', ':' };
                var split = searchRoot.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                return split[2];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Handles the Leave event of the comboBoxDomainName control.
        /// Adding a data source does not populate the domain controller name
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxDomainName_Leave(object sender, EventArgs e)
        {
            this.loadDomainControllerComboBox();
        }


        private bool loadDomainControllerComboBox()
        {
            string domainName = (string)comboBoxDomainName.EditValue;
            // A blank domain fails at once with the generic connection error. On the AD page,
            // false keeps the wizard on that page.
            if (string.IsNullOrWhiteSpace(domainName))
            {
                this.Cursor = Cursors.Default;
                XtraMessageBox.Show(Resources.ConnectionError);
                return false;
            }

            this.Cursor = Cursors.WaitCursor;
            Domain domain = null;

            DirectoryContext context = new DirectoryContext(DirectoryContextType.Domain, domainName, this.ADUserName, this.ADPassword);

            try
            {
                // FindDomainController is called only to prove a controller is reachable with
                // these credentials; its result is not used.
                domain = Domain.GetDomain(context);
                domain.FindDomainController();
            }
            catch (System.Security.Authentication.AuthenticationException)
            {
                this.Cursor = Cursors.Default;
                XtraMessageBox.Show(Resources.ConnectionError);
                return false;
            }
            catch (ActiveDirectoryObjectNotFoundException notFoundEx)
            {
                this.Cursor = Cursors.Default;
                XtraMessageBox.Show(notFoundEx.Message);
                return false;
            }
            catch (ActiveDirectoryServerDownException serverDownEx)
            {
                this.Cursor = Cursors.Default;
                XtraMessageBox.Show(serverDownEx.Message);
                return false;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                XtraMessageBox.Show(ex.Message);
                return false;
            }

            try
            {
                // Names are only ever added, so controllers from a previously chosen domain stay
                // listed. An error while listing is ignored, and the method still returns true
                // because the domain itself was reached.
                foreach (DomainController dc in domain.DomainControllers)
                {
                    if (!this.comboBoxDomainController.Properties.Items.Contains(dc.Name))
                    {
                        this.comboBoxDomainController.Properties.Items.Add(dc.Name);
                    }
                }
            }
            catch (Exception)
            {
                // eat this exception
            }

            this.Cursor = Cursors.Default;
            return true;

        }


        /// <summary>
        /// Handles the Leave event of the comboBoxDomainController control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxDomainController_Leave(object sender, EventArgs e)
        {
            //validate domain controller
            string domainName = comboBoxDomainName.EditValue?.ToString();
            string domainControllerName = comboBoxDomainController.EditValue?.ToString();

            // Without both names there is nothing to look up, and the site label keeps its value.
            if (string.IsNullOrWhiteSpace(domainControllerName) || string.IsNullOrWhiteSpace(domainName))
            {
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                Domain domain = System.DirectoryServices.ActiveDirectory.Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, this.ADUserName, this.ADPassword));
                bool controllerFound = false;
                // The site comes from the controller whose name matches exactly, case included;
                // with no match the label is cleared.
                foreach (DomainController dc in domain.DomainControllers)
                {
                    if (dc.Name == domainControllerName)
                    {
                        this.txtSiteName.Text = dc.SiteName;
                        controllerFound = true;
                        break;
                    }
                }

                if (!controllerFound)
                {
                    this.txtSiteName.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                this.txtSiteName.Text = string.Empty;
                XtraMessageBox.Show(ex.Message);
                return;
            }


            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Will update the FlexKey ReportDropDown which contains all Flexkey Item clicked with the table name that has 
        /// changed.  Later to be written into the Datasource
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void flexibleKeyTableListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string tag = null;
            string tableName = null;
            string sFlexKeyFromDictionaryTryGetValue = null;

            if (this.flexibleKeyTableListBox.SelectedItem != null)
            {
                tableName = (this.flexibleKeyTableListBox.SelectedItem).ToString();
                this.flexibleKeyFieldPopupMenu.ClearLinks();
                // The table name comes from a list built from Tables, so this lookup finds it.
                DataSource.TableInfo ti = this.InternalDataSource.Tables[tableName];
                // The shown key is the table's own key column, replaced by the stored flex key for
                // that table when there is one. A table with no columns shows a blank and leaves
                // the button's enabled state as it was.
                if (ti.Columns.Count > 0)
                {
                    //Add Default Key
                    if (!string.IsNullOrEmpty(ti.KeyColumnName))
                    {
                        tag = ti.KeyColumnName;
                    }
                    else
                    {
                        tag = string.Empty;
                    }
                    
                    if (this.InternalDataSource.FlexKeyTableDictionary.TryGetValue(tableName, out sFlexKeyFromDictionaryTryGetValue))
                    {
                        tag = sFlexKeyFromDictionaryTryGetValue;
                    }

                    // The incoming flexkey list triggered this code to be true, true certainly in the case of csv generated flex keys
                    // from DS so adding check for alteredFlexKeydictionary (local unprocessed copy made with "new" none a reference copy)            
                    if (_IsUpdate && this.unalteredIncomingFlexKeyDictionaryBeforeAnyUpdates.TryGetValue(tableName, out sFlexKeyFromDictionaryTryGetValue))
                    {
                        // In edit mode, a table that already had a flex key when the data was
                        // loaded keeps it read-only, while tables without one can still get a key.
                        // The check uses the snapshot, so keys chosen in this session stay
                        // editable.
                        this.flexibleKeyFieldDropDown.Enabled = false;
                    }
                    else
                    {
                        this.flexibleKeyFieldDropDown.Enabled = true;
                    }
                }
                else
                {
                    tag = string.Empty;
                }
            }
            else
            {
                tag = string.Empty;
            }
            this.flexibleKeyFieldDropDown.Text = tag;
        }

        /// <summary>
        /// Handles the ItemClick event of the flexibleKeyFieldPopupMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void SelectFlexibleFieldItemClick(object sender, ItemClickEventArgs e)
        {
            // The menu item's Tag holds the column name, set when the menu was built in
            // flexibleKeyFieldDropDown_Enter.
            string value = e.Item.Tag as string;
            string table = (this.flexibleKeyTableListBox.SelectedItem).ToString();
            DataSource ds = this.InternalDataSource;

            // Warn when the selected column of the table is not unique.
            // If the user cancels the warning, the flexible key is left unchanged.
            if (ds.Tables[table].Columns[value].IsUnique == false &&
                DialogResult.OK != XtraMessageBox.Show(Resources.UniqueWarningMessage, Resources.WarningText,
                                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                return;
            }

            // The button text changes only after the user has accepted any non-unique warning
            // above.
            this.flexibleKeyFieldDropDown.Text = value;

            string sFlexKeyFromDictionaryTryGetValue;
            // Dictionary.Add throws ArgumentException for a key already present, so any existing
            // entry for this table is removed first. The result is one entry per table holding the
            // last column picked. For example, choosing EmpNo after BadgeID for table Staff leaves
            // { Staff: EmpNo }.
            if (this.InternalDataSource.FlexKeyTableDictionary.TryGetValue(table, out sFlexKeyFromDictionaryTryGetValue))
            {
                Dictionary<string, string> stringsBag = this.InternalDataSource.FlexKeyTableDictionary;
                stringsBag.Remove(table);
                this.InternalDataSource.FlexKeyTableDictionary = stringsBag;
            }

            Dictionary<string, string> localStringsBag = this.InternalDataSource.FlexKeyTableDictionary;
            localStringsBag.Add(table, value);
            this.InternalDataSource.FlexKeyTableDictionary = localStringsBag;
        }

        /// <summary>
        /// A click event for the drop down menu, works just like other drop down menus in the application
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void flexibleKeyFieldDropDown_Enter(object sender, EventArgs e)
        {
            if (this.flexibleKeyTableListBox.SelectedItem != null)
            {

                string selectedTableName = (this.flexibleKeyTableListBox.SelectedItem).ToString();

                // The menu is rebuilt from scratch each time the button gets focus, with one item
                // per column in the table's column order.
                this.flexibleKeyFieldPopupMenu.ClearLinks();
                DataSource.TableInfo ti = this.InternalDataSource.Tables[selectedTableName];
                if (ti.Columns.Count > 0)
                {
                    foreach (KeyValuePair<string, DataSource.ColumnInfo> kvp in ti.Columns)
                    {
                        DataSource.ColumnInfo column = kvp.Value;
                        BarButtonItem item = new BarButtonItem(this.barManager1, column.Name);
                        item.Tag = column.Name;
                        // Key and unique columns are shown bold; only the key column gets the key
                        // icon.
                        if ((ti.KeyColumnName != null && ti.KeyColumnName.Equals(column.Name)) || column.IsUnique)
                        {
                            item.Appearance.Font = new Font(item.Font, FontStyle.Bold);
                            item.Appearance.Options.UseFont = true;
                            if (ti.KeyColumnName != null && ti.KeyColumnName.Equals(column.Name))
                            {
                                item.Glyph = Resources.Key;
                            }

                        }
                        // Each new item gets the click handler; items from the previous build were
                        // dropped by ClearLinks.
                        item.ItemClick += new ItemClickEventHandler(this.SelectFlexibleFieldItemClick);
                        this.flexibleKeyFieldPopupMenu.AddItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Populates the default table list.
        /// </summary>
        private void PopulateDefaultTableList()
        {
            // A selection still present after refiltering wins, then the stored default table,
            // then the 'none' entry at index 0.
            string selectedItem = null;
            //Capture the previously selected table
            if (this.defaultTableSelectListBox.SelectedItem != null)
            {
                selectedItem = this.defaultTableSelectListBox.SelectedItem as string;
            }

            this.defaultTableSelectListBox.Items.Clear();
            this.defaultTableSelectListBox.Items.Add(Resources.DataSourceTableNoneSelected);

            if (this.InternalDataSource != null)
            {
                foreach (var table in InternalDataSource.Tables.Values)
                {
                    // The filter is a case-sensitive substring match on the table name, e.g. 'Emp'
                    // matches 'Employee' but not 'employee'.
                    if (string.IsNullOrEmpty(this.filterDefaultTableTextEdit.Text) || table.Name.Contains(this.filterDefaultTableTextEdit.Text))
                    {
                        this.defaultTableSelectListBox.Items.Add(table.Name);
                    }
                }

                if (selectedItem != null && this.defaultTableSelectListBox.Items.Contains(selectedItem))
                {
                    this.defaultTableSelectListBox.SelectedItem = selectedItem;
                    return;
                }

                // IndexOf > 0 excludes both 'not found' (-1) and the 'none' entry at index 0.
                if (!string.IsNullOrEmpty(this._DefaultTable) && this.defaultTableSelectListBox.Items.IndexOf(this._DefaultTable) > 0)
                {
                    this.defaultTableSelectListBox.SelectedItem = this._DefaultTable;
                    return;
                }

                this.defaultTableSelectListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Populates the primary table list.
        /// </summary>
        private void PopulatePrimaryTableList()
        {
            // Same rules as the default table list, with the stored primary table as the fallback.
            string selectedItem = null;
            if (this.primaryTableListBox.SelectedItem != null)
            {
                selectedItem = this.primaryTableListBox.SelectedItem as string;
            }

            this.primaryTableListBox.Items.Clear();
            this.primaryTableListBox.Items.Add(Resources.DataSourceTableNoneSelected);
            if (this.InternalDataSource != null)
            {
                foreach (var table in InternalDataSource.Tables.Values)
                {
                    if (string.IsNullOrEmpty(this.filterPrimaryTableTextEdit.Text) || table.Name.Contains(this.filterPrimaryTableTextEdit.Text))
                    {
                        this.primaryTableListBox.Items.Add(table.Name);
                    }
                }

                if (selectedItem != null && this.primaryTableListBox.Items.Contains(selectedItem))
                {
                    this.primaryTableListBox.SelectedItem = selectedItem;
                    return;
                }

                if (!string.IsNullOrEmpty(this._PrimaryTable) && this.primaryTableListBox.Items.IndexOf(this._PrimaryTable) > 0)
                {
                    this.primaryTableListBox.SelectedItem = this._PrimaryTable;
                    return;
                }

                this.primaryTableListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Populates the flex key table list.
        /// </summary>
        private void PopulateFlexKeyTableList()
        {
            // The selection to restore is read from the primary table list. The alternate key page
            // therefore opens on the primary table when it passes the filter, and a filter change
            // moves the selection back to it. This list has no 'none' entry.
            string selectedItem = null;
            //Capture the previously selected primary table
            if (this.primaryTableListBox.SelectedItem != null)
            {
                selectedItem = this.primaryTableListBox.SelectedItem as string;
            }

            this.flexibleKeyTableListBox.Items.Clear();
            if (this.InternalDataSource != null)
            {
                foreach (var table in InternalDataSource.Tables.Values)
                {
                    if (string.IsNullOrEmpty(this.filterFlexKeyTablesTextEdit.Text) || table.Name.Contains(this.filterFlexKeyTablesTextEdit.Text))
                    {
                        this.flexibleKeyTableListBox.Items.Add(table.Name);
                    }
                }

                if (selectedItem != null && this.flexibleKeyTableListBox.Items.Contains(selectedItem))
                {
                    this.flexibleKeyTableListBox.SelectedItem = selectedItem;
                    return;
                }

                this.flexibleKeyTableListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the EditValueChanged event of the filterDefaultTableTextEdit control.
        /// </summary>
        private void filterDefaultTableTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            PopulateDefaultTableList();
        }

        /// <summary>
        /// Handles the OpenLink event of the clearDefaultFilterHyperLink control.
        /// </summary>
        /// <param name="sender">
        /// The clear default filter hyper link.
        /// </param>
        /// <param name="e">
        /// The <see cref="DevExpress.XtraEditors.Controls.OpenLinkEventArgs"/> instance containing the event data.
        /// </param>
        // ReSharper disable once InconsistentNaming
        private void clearDefaultFilterHyperLink_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // Clearing the text raises EditValueChanged, which rebuilds the list.
            this.filterDefaultTableTextEdit.ResetText();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the filterPrimaryTableTextEdit control.
        /// </summary>
        /// <param name="sender">
        /// The filter primary table text edit.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        // ReSharper disable once InconsistentNaming
        private void filterPrimaryTableTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            PopulatePrimaryTableList();
        }

        /// <summary>
        /// Handles the OpenLink event of the clearPrimaryTableFilterHyperLink control.
        /// </summary>
        /// <param name="sender">
        /// The clear primary table filter hyper link.
        /// </param>
        /// <param name="e">
        /// The <see cref="DevExpress.XtraEditors.Controls.OpenLinkEventArgs"/> instance containing the event data.
        /// </param>
        private void clearPrimaryTableFilterHyperLink_OpenLink(object sender, OpenLinkEventArgs e)
        {
            this.filterPrimaryTableTextEdit.ResetText();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the filterFlexKeyTablesTextEdit control.
        /// </summary>
        private void filterFlexKeyTablesTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            PopulateFlexKeyTableList();
        }

        /// <summary>
        /// Handles the OpenLink event of the clearFlexKeyTableFilterHyperLink control.
        /// </summary>
        /// <param name="sender">
        /// The clear flex key table filter hyper link.
        /// </param>
        /// <param name="e">
        /// The <see cref="DevExpress.XtraEditors.Controls.OpenLinkEventArgs"/> instance containing the event data.
        /// </param>
        // ReSharper disable once InconsistentNaming
        private void clearFlexKeyTableFilterHyperLink_OpenLink(object sender, OpenLinkEventArgs e)
        {
            this.filterFlexKeyTablesTextEdit.ResetText();
        }
    }
}
