using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.CardData
{
    /// <summary>
    /// Where a template's data lives: the engine (provider type), how to reach it, and the
    /// tables found there. A template saves its data sources as XML, so only the settings are
    /// serialized; the provider, its configuration and the table list are built from them.
    /// </summary>
    public partial class DataSource
    {
        #region Nested types

        /// <summary>
        /// The engines a data source can use. Several spellings name one engine.
        /// </summary>
        public enum ProviderTypeEnum
        {
            Jet,
            JET = Jet,
            MSAccess = Jet,
            Access = Jet,
            OleDbMSAccess = Jet,
            ADODbMSAccess,
            OdbcMSAccess,
            MsSql,
            MSSQL = MsSql,
            SQLServer = MsSql,
            Oracle,
            ORACLE = Oracle,
            OracleProvider = Oracle,
            OracleDataClient = Oracle,
            OracleTns,
            ODBC,
            ODBCSQL,
            ODBCOracle,
            ORACLEODBC = ODBCOracle,
            FOXPRO,
            MySQL,
            Sqlite,
            Folder,
            LDAP,
            ActiveDirectory,
            ACTIVE_DIRECTORY = ActiveDirectory,
            PelveRo,
            GEPP,
            SDWServices,
            MiradorServer,
            Text,
            Csv,
            Internal,
            IDirector,
            Enrollment
        }

        /// <summary>
        /// The file type of the images of a folder data source.
        /// </summary>
        public enum ImageFormat
        {
            Any,
            JPG,
            BMP,
            PNG,
            GIF,
            TIF,
            Jpeg = JPG
        }

        /// <summary>
        /// A column of a data source table.
        /// </summary>
        public class ColumnInfo
        {
            public ColumnInfo(string name, DbType dbType)
            {
                Name = name;
                DbType = dbType;
            }

            public string Name { get; set; }
            public string ColumnName { get { return Name; } }
            public DbType DbType { get; set; }
            public Type SystemType { get; set; }
            public int Size { get; set; }
            public bool IsKey { get; set; }
            public bool IsUnique { get; set; }
            public bool IsReadOnly { get; set; }
            public bool AllowNull { get; set; }
            public bool IsList { get; set; }
            public DataSource ListDataSource { get; set; }
            public string ListTableName { get; set; }
            public string ListKeyFieldName { get; set; }
            public string ListDisplayFieldName { get; set; }
        }

        /// <summary>
        /// A table of a data source; its columns are read by InitializeTable.
        /// </summary>
        public class TableInfo : Data.TableInfo
        {
            private Dictionary<string, ColumnInfo> _columns = new Dictionary<string, ColumnInfo>();
            private List<ColumnInfo> _unsortedColumns = new List<ColumnInfo>();

            public TableInfo(DataSource dataSource, string tableName) : base(tableName)
            {
                DataSource = dataSource;
            }

            public DataSource DataSource { get; private set; }

            public string Name
            {
                get { return TableName; }
            }

            public Dictionary<string, ColumnInfo> Columns
            {
                get { return _columns; }
            }

            /// <summary>
            /// The columns in the order the table holds them.
            /// </summary>
            public List<ColumnInfo> UnsortedColumns
            {
                get { return _unsortedColumns; }
            }

            internal void AddColumn(ColumnInfo column)
            {
                if (_columns.ContainsKey(column.Name))
                    return;
                _columns.Add(column.Name, column);
                _unsortedColumns.Add(column);
            }
        }

        #endregion

        #region Private Data Members

        private ProviderTypeEnum _providerType = ProviderTypeEnum.Jet;
        private string _dataSourceName = string.Empty;
        private string _databaseName = string.Empty;
        private string _userID = string.Empty;
        private string _password = string.Empty;
        private string _hostPort = string.Empty;
        private string _tnsName = string.Empty;
        private string _schema = string.Empty;
        private string _defaultTableName = string.Empty;
        private string _primaryTableName = string.Empty;
        private string _folderPath = string.Empty;
        private string _folderImageFieldName = string.Empty;
        private string _folderKeyFieldName = string.Empty;
        private Dictionary<string, TableInfo> _tables = new Dictionary<string, TableInfo>();
        private Dictionary<string, string> _flexKeyTableDictionary = new Dictionary<string, string>();
        private string _connectionString;

        #endregion

        #region Constructors

        public DataSource()
        {
        }

        public DataSource(ProviderTypeEnum providerType)
        {
            _providerType = providerType;
        }

        /// <summary>
        /// A copy of another data source's settings; the table list is not copied.
        /// </summary>
        public DataSource(DataSource other)
        {
            Name = other.Name;
            _providerType = other._providerType;
            _dataSourceName = other._dataSourceName;
            _databaseName = other._databaseName;
            _userID = other._userID;
            _password = other._password;
            _hostPort = other._hostPort;
            _tnsName = other._tnsName;
            _schema = other._schema;
            HostName = other.HostName;
            UseIntegratedSecurity = other.UseIntegratedSecurity;
            TemplateBind = other.TemplateBind;
            IsReadOnly = other.IsReadOnly;
            _defaultTableName = other._defaultTableName;
            _primaryTableName = other._primaryTableName;
            _folderPath = other._folderPath;
            _folderImageFieldName = other._folderImageFieldName;
            FolderImageFormat = other.FolderImageFormat;
            FolderKeyFieldName = other.FolderKeyFieldName;
            FolderUsesTemplateKeyField = other.FolderUsesTemplateKeyField;
            Domain = other.Domain;
            Site = other.Site;
            SearchRoot = other.SearchRoot;
            AuthenticationType = other.AuthenticationType;
            LDAPKeyName = other.LDAPKeyName;
            LDAPObjectClass = other.LDAPObjectClass;
            LDAPDistingushedName = other.LDAPDistingushedName;
            _flexKeyTableDictionary = new Dictionary<string, string>(other._flexKeyTableDictionary);
            _connectionString = other._connectionString;
        }

        #endregion

        #region Settings (serialized)

        public string Name { get; set; }

        public ProviderTypeEnum ProviderType
        {
            get { return _providerType; }
            set { _providerType = value; }
        }

        /// <summary>
        /// The server (host), database file or folder the data source reaches; with the table
        /// name it identifies a data source in a template.
        /// </summary>
        public string DataSourceName
        {
            get { return _dataSourceName; }
            set { _dataSourceName = value ?? string.Empty; }
        }

        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value ?? string.Empty; }
        }

        public string UserID
        {
            get { return _userID; }
            set { _userID = value ?? string.Empty; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; }
        }

        public bool UseIntegratedSecurity { get; set; }

        public string HostName { get; set; }

        public string HostPort
        {
            get { return _hostPort; }
            set { _hostPort = value ?? string.Empty; }
        }

        public string TnsName
        {
            get { return _tnsName; }
            set { _tnsName = value ?? string.Empty; }
        }

        /// <summary>
        /// The database schema (owner) the tables are in, such as "dbo"; empty for engines
        /// without one.
        /// </summary>
        public string Schema
        {
            get { return _schema; }
            set { _schema = value ?? string.Empty; }
        }

        /// <summary>
        /// True for the template's own (native) data source, whose tables the program creates.
        /// </summary>
        public bool TemplateBind { get; set; }

        public bool IsReadOnly { get; set; }

        public string DefaultTableName
        {
            get { return _defaultTableName; }
            set { _defaultTableName = value ?? string.Empty; }
        }

        public string PrimaryTableName
        {
            get { return _primaryTableName; }
            set { _primaryTableName = value ?? string.Empty; }
        }

        public string FolderPath
        {
            get { return _folderPath; }
            set { _folderPath = value ?? string.Empty; }
        }

        public string FolderImageFieldName
        {
            get { return _folderImageFieldName; }
            set { _folderImageFieldName = value ?? string.Empty; }
        }

        public ImageFormat FolderImageFormat { get; set; }

        /// <summary>
        /// The column whose value names a record's image file ("#DEFAULT#" with
        /// FolderUsesTemplateKeyField: the template's key).
        /// </summary>
        public string FolderKeyFieldName
        {
            get { return _folderKeyFieldName; }
            set { _folderKeyFieldName = value ?? string.Empty; }
        }

        public bool FolderUsesTemplateKeyField { get; set; }

        public string Domain { get; set; }
        public string Site { get; set; }
        public string SearchRoot { get; set; }
        public string AuthenticationType { get; set; }
        public string LDAPKeyName { get; set; }
        public string LDAPObjectClass { get; set; }
        public string LDAPDistingushedName { get; set; }

        #endregion

        #region Derived values

        /// <summary>
        /// Per table, the column picked as its key when the table has none of its own.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> FlexKeyTableDictionary
        {
            get { return _flexKeyTableDictionary; }
            set { _flexKeyTableDictionary = value ?? new Dictionary<string, string>(); }
        }

        /// <summary>
        /// True for the data entry source a field manager makes (database "DataEntry"): its
        /// fields are typed in by the user and stored in the template's own table.
        /// </summary>
        [XmlIgnore]
        public bool IsDataEntryDataSource
        {
            get { return DatabaseName == "DataEntry"; }
        }

        [XmlIgnore]
        public Dictionary<string, TableInfo> Tables
        {
            get { return _tables; }
        }

        /// <summary>
        /// The provider (found by ProviderManager under its display name) that serves this
        /// engine, or null for engines no provider serves here.
        /// </summary>
        [XmlIgnore]
        public ProviderInfo ProviderInfo
        {
            get
            {
                string displayName;
                switch (ProviderType)
                {
                    case ProviderTypeEnum.MySQL: displayName = "AsureID MySQL Data Provider"; break;
                    case ProviderTypeEnum.MsSql: displayName = "AsureID MS SQL Provider"; break;
                    case ProviderTypeEnum.Oracle:
                    case ProviderTypeEnum.OracleTns: displayName = "Oracle Provider"; break;
                    case ProviderTypeEnum.Folder: displayName = "Folder Provider"; break;
                    case ProviderTypeEnum.LDAP: displayName = "LDAP Provider"; break;
                    case ProviderTypeEnum.ActiveDirectory: displayName = "ActiveDirectory Provider"; break;
                    case ProviderTypeEnum.PelveRo: displayName = "PelveRo Provider"; break;
                    case ProviderTypeEnum.Csv: displayName = "AsureID SIF Provider"; break;
                    default: return null;
                }
                return ProviderManager.Instance.GetProviderInfo(displayName);
            }
        }

        /// <summary>
        /// The name of the provider that serves this data source, or its engine's name where no
        /// provider serves it here.
        /// </summary>
        [XmlIgnore]
        public string ProviderName
        {
            get { return ProviderInfo != null ? ProviderInfo.DisplayName : ProviderType.ToString(); }
        }

        /// <summary>
        /// Whether records of this data source can be written back.
        /// </summary>
        public bool IsDatabaseUpdateCapability()
        {
            return !IsReadOnly;
        }

        /// <summary>
        /// A new provider for this data source, set to its connection string.
        /// </summary>
        [XmlIgnore]
        public IBaseProvider DataProvider
        {
            get
            {
                ProviderInfo info = ProviderInfo;
                if (info == null)
                    throw new NotSupportedException(string.Format("No data provider serves {0} data sources here.", ProviderType));
                IBaseProvider provider = ProviderManager.Instance.CreateProvider(info);
                if (ProviderType == ProviderTypeEnum.Folder)
                    provider.SetFolderProviderParms(ConnectionString);
                provider.ConnectionString = ConnectionString;
                return provider;
            }
        }

        /// <summary>
        /// The binding configuration of a new provider for this data source.
        /// </summary>
        [XmlIgnore]
        public IProviderConfig ProviderConfig
        {
            get { return DataProvider.ProviderConfig; }
        }

        /// <summary>
        /// The link a card database makes to this data source: "Link to " + the provider's
        /// display name, with the connection string and the tables.
        /// </summary>
        [XmlIgnore]
        public ProviderLinkInfo ProviderLinkInfo
        {
            get
            {
                ProviderInfo info = ProviderInfo;
                ProviderLinkInfo link = new ProviderLinkInfo("Link to " + (info != null ? info.DisplayName : ProviderType.ToString()), info);
                link.ProviderConnString = ConnectionString;
                link.TableSchema = Schema;
                foreach (KeyValuePair<string, TableInfo> table in _tables)
                    link.Tables.Add(table.Key, table.Value);
                return link;
            }
        }

        /// <summary>
        /// The connection string: as set (the data source wizard builds one for the engines it
        /// configures), else built from the settings for this engine.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                _connectionString = value;
                // A source made from the data source wizard gets its connection string alone: the
                // server (file, DSN), database, port and login it names fill the values not set.
                var parts = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = value ?? string.Empty };
                Func<string, string[], string> part = (current, keys) =>
                {
                    foreach (string key in keys)
                        if (current.Length == 0 && parts.ContainsKey(key))
                            return parts[key].ToString();
                    return current;
                };
                DataSourceName = part(DataSourceName, new[] { "Data Source", "Server", "DSN" });
                DatabaseName = part(DatabaseName, new[] { "Database", "Initial Catalog" });
                HostPort = part(HostPort, new[] { "Port" });
                UserID = part(UserID, new[] { "User ID", "Uid" });
                Password = part(Password, new[] { "Password", "Pwd" });
            }
            get
            {
                if (_connectionString != null)
                    return _connectionString;
                string credentials = UseIntegratedSecurity ? "Integrated Security=SSPI;" : string.Format("User ID={0};Password={1};", UserID, Password);
                switch (ProviderType)
                {
                    case ProviderTypeEnum.MySQL:
                        return string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};SslMode=None;",
                            DataSourceName, HostPort.Length > 0 ? HostPort : "3306", DatabaseName, UserID, Password);
                    case ProviderTypeEnum.MsSql:
                        return string.Format("Data Source={0};Initial Catalog={1};{2}", DataSourceName, DatabaseName, credentials);
                    case ProviderTypeEnum.Oracle:
                        return string.Format("Data Source={0}{1}/{2};{3}", DataSourceName, HostPort.Length > 0 ? ":" + HostPort : string.Empty, DatabaseName, credentials);
                    case ProviderTypeEnum.OracleTns:
                        return string.Format("Data Source={0};{1}", TnsName, credentials);
                    case ProviderTypeEnum.Folder:
                        // The folder provider reads these six values by position.
                        return string.Format("FolderPath={0};ImageFormat={1};KeyField={2};ImageField={3};ReadOnly={4};UseTemplateKey={5}",
                            FolderPath, FolderImageFormat == ImageFormat.Any ? "*" : FolderImageFormat.ToString().ToLower(),
                            FolderKeyFieldName, FolderImageFieldName, IsReadOnly ? "true" : "false", FolderUsesTemplateKeyField ? "True" : "False");
                    case ProviderTypeEnum.LDAP:
                    case ProviderTypeEnum.ActiveDirectory:
                        return string.Format("SearchRoot=\"{0}\";AuthenticationType={1};User ID=\"{2}\";Password={3};OBJECTCLASS={4};PRIMARYKEY={5};DOMAIN={6};SITE={7}",
                            SearchRoot, AuthenticationType, UserID, Password, LDAPObjectClass, LDAPKeyName, Domain, Site);
                    default:
                        return OleDbConnectionString;
                }
            }
        }

        /// <summary>
        /// The OLE DB form of the connection (Jet for an Access file).
        /// </summary>
        [XmlIgnore]
        public string OleDbConnectionString
        {
            get
            {
                if (ProviderType == ProviderTypeEnum.MsSql)
                    return "Provider=SQLOLEDB;" + string.Format("Data Source={0};Initial Catalog={1};", DataSourceName, DatabaseName) +
                        (UseIntegratedSecurity ? "Integrated Security=SSPI;" : string.Format("User ID={0};Password={1};", UserID, Password));
                return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};", DataSourceName) +
                    (Password.Length > 0 ? string.Format("Jet OLEDB:Database Password={0};", Password) : string.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Only a connection string that was set is saved; a built one follows the settings.
        /// </summary>
        public bool ShouldSerializeConnectionString()
        {
            return _connectionString != null;
        }

        #region Initialization

        public bool Initialize(out string message)
        {
            return Initialize(true, out message);
        }

        /// <summary>
        /// Makes the data source ready: a template-bound source takes the native database's
        /// settings, then the provider is checked and, with loadTables, the table list read.
        /// Returns false with the reason in message when the source cannot be reached.
        /// </summary>
        public bool Initialize(bool loadTables, out string message)
        {
            message = string.Empty;
            if (TemplateBind)
                CopyNativeSettings();
            try
            {
                if (ProviderInfo == null)
                {
                    message = string.Format("No data provider serves {0} data sources here.", ProviderType);
                    return false;
                }
                if (loadTables && ProviderType != ProviderTypeEnum.Folder)
                {
                    foreach (string tableName in ProviderConfig.GetProviderSchema(Schema).Keys)
                    {
                        if (!_tables.ContainsKey(tableName))
                            _tables.Add(tableName, new TableInfo(this, tableName));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the columns and key of one table into Tables.
        /// </summary>
        public void InitializeTable(string tableName)
        {
            TableInfo table;
            if (!_tables.TryGetValue(tableName, out table))
            {
                table = new TableInfo(this, tableName);
                _tables.Add(tableName, table);
            }
            DatabaseTableSchema schema;
            IProviderConfig config = ProviderConfig;
            if (!config.GetProviderSchema(Schema).TryGetValue(tableName, out schema))
                return;
            foreach (KeyValuePair<string, DataFieldSchema> item in schema.GetDataFields(Schema))
            {
                DataFieldSchema field = item.Value;
                ColumnInfo column = new ColumnInfo(item.Key, field.DataType);
                column.SystemType = field.SystemType;
                column.Size = field.MaxCharacters;
                column.IsKey = field.KeyField;
                column.IsUnique = field.KeyField || field.Identity;
                column.IsReadOnly = field.AutoIncrement || field.Compute || IsReadOnly;
                column.AllowNull = field.AllowDBNull;
                table.AddColumn(column);
                if (field.KeyField && table.KeyColumnName.Length == 0)
                    table.KeyColumnName = item.Key;
            }
            string flexKey;
            if (table.KeyColumnName.Length == 0 && _flexKeyTableDictionary.TryGetValue(tableName, out flexKey))
                table.KeyColumnName = flexKey;
            table.IsReadOnly = IsReadOnly;
        }

        /// <summary>
        /// The name a folder data source goes by: its folder and image field.
        /// </summary>
        public static string CreateFolderDataSourceName(string folderPath, string fieldName)
        {
            return string.Format("{0}?{1}", folderPath, fieldName);
        }

        /// <summary>
        /// Takes the native database's connection settings (see DataSource.Native.cs).
        /// </summary>
        partial void CopyNativeSettings();

        #endregion

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? DataSourceName : Name;
        }
    }
}
