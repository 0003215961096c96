/*
 * Holds one row of the SAM table, keyed by engine ID and username, together with its key strings
 * and a dirty flag. The full constructor loads the matching row at once; Save inserts or updates
 * it and Delete removes it. Every call opens a new connection from the owning manager's connection
 * string. IsNew tracks whether the row is known to be in the table.
 */
using System;
using System.Data.SQLite;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
  internal class SQLiteSamAuthEntry : ISamAuthEntry
  {
    protected SQLiteSamAuthManager _samAuthManager = null;

    protected bool _isNew = true;
    public bool IsNew
    {
      get { return _isNew; }
      set { _isNew = value; }
    }

    protected string _engineID = "";
    public string EngineID
    {
      get { return _engineID; }
      set { _engineID = value; }
    }

    protected string _username = "";
    public string Username 
    {
      get { return _username; }
      // Trims and lowercases on assignment, but the three-argument constructor writes the field
      // directly, so that name is stored as passed.
      set { _username = value.Trim().ToLower();}
    }

    protected bool _dirty = true;
    public bool Dirty
    {
      get { return _dirty; }
      set { _dirty = value; }
    }

    protected string _authKey = "";
    public string AuthKey
    {
      get { return _authKey; }
      set { _authKey = value; }
    }

    protected string _privacyKey = "";
    public string PrivacyKey
    {
      get { return _privacyKey; }
      set { _privacyKey = value; }
    }

    protected string _secureChannelKey = "";
    public string SecureChannelKey
    {
      get { return _secureChannelKey; }
      set { _secureChannelKey = value; }
    }

    public SQLiteSamAuthEntry(SQLiteSamAuthManager samAuthMgr)
    {
      _samAuthManager = samAuthMgr;
    }

    /// <summary>
    /// Load runs immediately. If no row matches, the entry keeps its defaults and IsNew stays true.
    /// </summary>
    public SQLiteSamAuthEntry(SQLiteSamAuthManager samAuthMgr, string engineID, string UserName)
      : this(samAuthMgr)
    {
      _engineID = engineID;
      _username = UserName;
      Load();
    }

    public void Load()
    {
      string sqlcmd = "SELECT * FROM SAM WHERE EngineID = @id AND Username = @username";

      using (SQLiteConnection conn = new SQLiteConnection(_samAuthManager.ConnectionString))
      {
        SQLiteCommand sqlCommand = new SQLiteCommand(sqlcmd, conn);
        sqlCommand.Parameters.AddWithValue("@id", _engineID);
        sqlCommand.Parameters.AddWithValue("@username", _username);

        // Make command.
        conn.Open();
        using (SQLiteDataReader dataReader = sqlCommand.ExecuteReader())
        {
          // Handle results.
          if (dataReader.Read())
          {
            // A matching row overwrites all stored fields. The casts need a boolean Dirty and
            // non-null string keys, otherwise they throw InvalidCastException.
            _isNew = false;
            _dirty = (bool)dataReader["Dirty"];
            _authKey = (string)dataReader["AuthKey"];
            _privacyKey = (string)dataReader["PrivacyKey"];
            _secureChannelKey = (string)dataReader["SecureChannelKey"];
          }
        }
        sqlCommand.Dispose();
      }

    }

    public void Save()
    {
      string inscmd = "SELECT Count(*) FROM SAM WHERE EngineID = @id AND Username = @username";

      using (SQLiteConnection conn = new SQLiteConnection(_samAuthManager.ConnectionString))
      {
        SQLiteCommand sqlCommand = new SQLiteCommand(inscmd, conn);
        sqlCommand.Parameters.AddWithValue("@id", _engineID);
        sqlCommand.Parameters.AddWithValue("@username", _username);

        // Make command.
        conn.Open();
        // The count decides between insert and update on the same connection. Both statements bind
        // the same six parameters.
        if (Convert.ToInt32(sqlCommand.ExecuteScalar()) == 0)
        {
          inscmd = "INSERT INTO SAM (EngineID, Username, Dirty, AuthKey, PrivacyKey, SecureChannelKey) VALUES(@id, @username, @dirty, @authkey, @privacykey, @securechannelkey)";
        }
        else
        {
          // Update the database ...

          inscmd = "UPDATE SAM SET Dirty=@dirty, AuthKey=@authkey, PrivacyKey=@privacykey, SecureChannelKey=@securechannelkey WHERE EngineID=@id AND Username = @username";
        }

        // Add the values ...
        sqlCommand = new SQLiteCommand(inscmd, conn);
        sqlCommand.Parameters.AddWithValue("@id", _engineID);
        sqlCommand.Parameters.AddWithValue("@username", _username);
        // Dirty is written as it is; saving does not clear it.
        sqlCommand.Parameters.AddWithValue("@dirty", _dirty);
        sqlCommand.Parameters.AddWithValue("@authkey", _authKey);
        sqlCommand.Parameters.AddWithValue("@privacykey", _privacyKey);
        sqlCommand.Parameters.AddWithValue("@securechannelkey", _secureChannelKey);
        sqlCommand.ExecuteNonQuery();
        sqlCommand.Dispose();

        // Done.
        _isNew = false;
      }
    }

    public void Delete()
    {
      string inscmd = "DELETE FROM SAM WHERE EngineID = @id AND Username = @username";

      using (SQLiteConnection conn = new SQLiteConnection(_samAuthManager.ConnectionString))
      {
        SQLiteCommand sqlCommand = new SQLiteCommand(inscmd, conn);
        sqlCommand.Parameters.AddWithValue("@id", _engineID);
        sqlCommand.Parameters.AddWithValue("@username", _username);

        // Delete command.
        conn.Open();
        // Afterwards IsNew becomes true but the field values are kept, so a later Save inserts the
        // same row again.
        sqlCommand.ExecuteNonQuery();
        sqlCommand.Dispose();

        // Done.
        _isNew = true;
      }
    }
  }
}
