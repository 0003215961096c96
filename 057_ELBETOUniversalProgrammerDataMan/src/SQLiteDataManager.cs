using System.Data.SQLite;
using System.IO;

namespace ELBETO.UniversalProgrammer.DataManager
{
  /// <summary>
  /// Hands out one SQLite-backed manager per data area, all sharing the one connection string built
  /// from the database path.
  /// </summary>
  public class SQLiteDataManager : Base.IDataManager
  {
    private Base.IKeyManager _keyManager = null;
    private Base.IDynamicWorkOrderDataManager _dynamicWorkOrderDataMan = null;
    private Base.IReaderConfigSetupManager _readerConfigSetupMan = null;
    private Base.IReaderConfigDataManager _readerConfigDataMan = null;
    private Base.ISamAuthManager _samAuthManager = null;
    private Base.IWorkOrderManager _workOrderManager = null;

    /// <summary>
    /// Stands for the engine ID when the primary user's password is turned into a key.
    /// </summary>
    private const string LOCAL_STORE_ID = "LocalKeyStore";

    public static char[] INVALID_SQLITE_CHARS = new char[] { ' ', '(', ')', '/', '+', '-' };

    public string ConnectionString { get; set; }

    public SQLiteDataManager(string dbPath, string pwd)
    {
      // The password argument is never used, so the connection string holds only the data source.
      // The native SQLite library opens the file itself, so the code's backslash paths are turned
      // into this platform's form first.
      dbPath = dbPath.Replace('\\', Path.DirectorySeparatorChar);
      ConnectionString = string.Format("Data Source={0}", dbPath);
      // Set before the sub-managers are built so anything reading the shared configuration sees
      // this database.
      Base.SQLiteDbConfiguration.SetConnString(ConnectionString);
      CreateFixedTables(dbPath);

      _samAuthManager = new SQLiteSamAuthManager(ConnectionString);
      _keyManager = new SQLiteKeyManager();
      // The managers given this instance reach other managers through its properties, so the
      // dynamic work order manager must exist before any of their methods run.
      _workOrderManager = new SQLiteWorkOrderManager(this);
      _readerConfigSetupMan = new SQLiteReaderConfigSetupManager(this);
      _readerConfigDataMan = new SQLiteReaderConfigDataManager(this);
      _dynamicWorkOrderDataMan = new SQLiteDynamicWorkOrderDataManager(this);
    }

    /// <summary>
    /// Creates the database file and its fixed tables (iCLASS_SE_Encoder.sql) where missing.
    /// </summary>
    private void CreateFixedTables(string dbPath)
    {
      string folder = Path.GetDirectoryName(Path.GetFullPath(dbPath));
      if (!Directory.Exists(folder))
      {
        Directory.CreateDirectory(folder);
      }

      string schema;
      using (Stream stream = typeof(SQLiteDataManager).Assembly.GetManifestResourceStream("ELBETO.UniversalProgrammer.DataManager.iCLASS_SE_Encoder.sql"))
      using (StreamReader reader = new StreamReader(stream))
      {
        schema = reader.ReadToEnd();
      }

      using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
      using (SQLiteCommand cmd = new SQLiteCommand(schema, connection))
      {
        connection.Open();
        cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Reads one value of the Settings table; null when it is not set.
    /// </summary>
    private string GetSetting(string name)
    {
      using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
      using (SQLiteCommand cmd = new SQLiteCommand("SELECT Value FROM Settings WHERE Name = @name", connection))
      {
        cmd.Parameters.AddWithValue("@name", name);
        connection.Open();
        return cmd.ExecuteScalar() as string;
      }
    }

    private void SetSetting(string name, string value)
    {
      using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
      using (SQLiteCommand cmd = new SQLiteCommand("INSERT OR REPLACE INTO Settings (Name, Value) VALUES (@name, @value)", connection))
      {
        cmd.Parameters.AddWithValue("@name", name);
        cmd.Parameters.AddWithValue("@value", value);
        connection.Open();
        cmd.ExecuteNonQuery();
      }
    }

    #region IDataManager Members

    /// <summary>
    /// The logged-on user's password in key form (the primary user of this store); null when no
    /// user is logged on.
    /// </summary>
    public byte[] PrimaryUserObfuscatedPassword
    {
      get
      {
        Base.UserCredential user = Base.UserAuthentication.CurrentUser;
        return user == null ? null : Base.SamAuthentication.BuildKeyFromPassword(user, LOCAL_STORE_ID);
      }
    }

    /// <summary>
    /// Kept in the Settings table; 0 until one is entered.
    /// </summary>
    public int LocalMachinePIN
    {
      get
      {
        int pin;
        return int.TryParse(GetSetting("LocalMachinePIN"), out pin) ? pin : 0;
      }
      set { SetSetting("LocalMachinePIN", value.ToString()); }
    }

    public Base.IKeyManager KeyManager
    {
      get { return _keyManager; }
    }

    public Base.IWorkOrderManager WorkOrderManager
    {
      get { return _workOrderManager; }
    }

    public Base.ISamAuthManager SamAuthManager
    {
      get
      {
        return _samAuthManager;
      }
    }

    public Base.IReaderConfigSetupManager ReaderConfigSetupMan
    {
      get
      {
        return _readerConfigSetupMan;
      }
    }

    public Base.IReaderConfigDataManager ReaderConfigDataMan
    {
      get { return _readerConfigDataMan; }
    }

    /// <summary>
    /// No encoder config or format store exists in this storage; callers get null.
    /// </summary>
    public Base.IEncoderConfigDataManager EncoderConfigDataMan
    {
      get { return null; }
    }

    public Base.IDynamicWorkOrderDataManager DynamicWorkOrderDataMan
    {
      get { return _dynamicWorkOrderDataMan; }
    }

    public Base.IFormatStore FormatManager
    {
      get { return null; }
    }

    #endregion IDataManager Members
  }
}
