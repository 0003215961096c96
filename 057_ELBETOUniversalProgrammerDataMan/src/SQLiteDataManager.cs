using System.Data.SQLite;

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

    public static char[] INVALID_SQLITE_CHARS = new char[] { ' ', '(', ')', '/', '+', '-' };

    public string ConnectionString { get; set; }

    public SQLiteDataManager(string dbPath, string pwd)
    {
      // The password argument is never used, so the connection string holds only the data source.
      ConnectionString = string.Format("Data Source={0}", dbPath);
      // Set before the sub-managers are built so anything reading the shared configuration sees
      // this database.
      Base.SQLiteDbConfiguration.SetConnString(ConnectionString);

      _samAuthManager = new SQLiteSamAuthManager(ConnectionString);
      _keyManager = new SQLiteKeyManager();
      // The managers given this instance reach other managers through its properties, so the
      // dynamic work order manager must exist before any of their methods run.
      _workOrderManager = new SQLiteWorkOrderManager(this);
      _readerConfigSetupMan = new SQLiteReaderConfigSetupManager(this);
      _readerConfigDataMan = new SQLiteReaderConfigDataManager(this);
      _dynamicWorkOrderDataMan = new SQLiteDynamicWorkOrderDataManager(this);
    }

    #region IDataManager Members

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
