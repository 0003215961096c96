/*
 * Maps one row of the ConfigCard table, keyed by ConfigName, to an object holding a class name and
 * configuration text. The constructors load the matching row at once. Save writes the row back,
 * inserting or updating depending on whether the name is already stored, and Delete removes it.
 * IsNew tracks whether the object currently matches a stored row. Static helpers list, count or
 * clear the whole table, and each call opens and closes its own connection from the given
 * connection string, so no connection is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
  public class SQLiteConfigCard : Base.IConfigCard
  {
    protected string _connectionString = null;
    /// <summary>
    /// True until a row has been read or written. Delete sets it back to true but keeps the field
    /// values, so a later Save inserts the same data again.
    /// </summary>
    protected bool _isNew = true;
    protected string _configName = "";
    protected string _fullClassName = "";
    protected string _configData = "";

    public bool IsNew
    {
      get { return _isNew; }
    }

    public string ConfigName
    {
      get { return _configName; }
      set { _configName = value; }
    }

    public string FullClassName
    {
      get { return _fullClassName; }
      set { _fullClassName = value; }
    }

    public string ConfigData
    {
      get { return _configData; }
      set { _configData = value; }
    }

    /// <summary>
    /// Looks up ConfigurationName. If no row matches, the fields stay as given and IsNew stays
    /// true, so the card works as a blank one to fill in and Save.
    /// </summary>
    public SQLiteConfigCard(string connectionString, string ConfigurationName)
    {
      _configName = ConfigurationName;
      _connectionString = connectionString;
      Load();
    }

    public SQLiteConfigCard(string connectionString)
    {
      _connectionString = connectionString;
      Load();
    }

    public override string ToString()
    {
      return _configName;
    }

    /// <summary>
    /// Reads at most the first matching row. Values are cast straight to string, so a NULL in any
    /// of the three columns throws InvalidCastException instead of loading.
    /// </summary>
    private void Load()
    {
      String cmd = "SELECT * FROM ConfigCard WHERE ConfigName = @id";
      using (SQLiteConnection con = new SQLiteConnection(_connectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@id", _configName);
        con.Open();
        using (SQLiteDataReader row = sql_cmd.ExecuteReader())
        {
          if (row.Read())
          {
            _isNew = false;

            _configName = (string)row["ConfigName"];
            _fullClassName = (string)row["FullClassName"];
            _configData = (string)row["ConfigData"];
          }
        }

        sql_cmd.Dispose();
      }
    }

    /// <summary>
    /// Counts the rows with this name first to choose between INSERT and UPDATE. UPDATE never
    /// changes ConfigName, so changing ConfigName and then saving writes to, or creates, the row
    /// with the new name and leaves the old row in place.
    /// </summary>
    public void Save()
    {
      String cmd = "SELECT Count(*) FROM ConfigCard WHERE ConfigName = @id";
      using (SQLiteConnection con = new SQLiteConnection(_connectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@id", _configName);
        con.Open();
        int nExist = Convert.ToInt32(sql_cmd.ExecuteScalar());
        if (nExist == 0)
        {
          cmd = "INSERT INTO ConfigCard (ConfigName, FullClassName, ConfigData) VALUES(@id, @fullclassname, @configdata)";
        }
        else
        {
          cmd = "UPDATE ConfigCard SET FullClassName=@fullclassname, ConfigData=@configdata WHERE ConfigName=@id";
        }

        sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@id", _configName);
        sql_cmd.Parameters.AddWithValue("@fullclassname", _fullClassName);
        sql_cmd.Parameters.AddWithValue("@configdata", _configData);
        sql_cmd.ExecuteNonQuery();
        sql_cmd.Dispose();

        _isNew = false;
      }
    }

    public void Delete()
    {
      String cmd = "DELETE FROM ConfigCard WHERE ConfigName = @id";
      using (SQLiteConnection con = new SQLiteConnection(_connectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@id", _configName);
        con.Open();
        sql_cmd.ExecuteNonQuery();
        sql_cmd.Dispose();

        _isNew = true;
      }
    }

    /// <summary>
    /// Matches FullClassName exactly. Each card is built with the one-argument constructor and then
    /// has its fields overwritten from the reader row and IsNew cleared, so the result reflects
    /// this query rather than the constructor's own lookup.
    /// </summary>
    public static List<SQLiteConfigCard> ListByPlugin(string connectionString, string PluginClassName)
    {
      String cmd = "SELECT * FROM ConfigCard WHERE FullClassName=@fullclassname";

      List<SQLiteConfigCard> cards = new List<SQLiteConfigCard>();
      using (SQLiteConnection con = new SQLiteConnection(connectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@fullclassname", PluginClassName);
        con.Open();
        using (SQLiteDataReader row = sql_cmd.ExecuteReader())
        {
          while (row.Read())
          {
            SQLiteConfigCard _card = new SQLiteConfigCard(connectionString);

            _card._configName = (string)row["ConfigName"];
            _card._fullClassName = (string)row["FullClassName"];
            _card._configData = (string)row["ConfigData"];
            _card._isNew = false;

            cards.Add(_card);
          }
        }

        sql_cmd.Dispose();
      }

      return cards;
    }

    public static List<SQLiteConfigCard> ListAll(string connectionString)
    {
      String cmd = "SELECT * FROM ConfigCard";

      List<SQLiteConfigCard> cards = new List<SQLiteConfigCard>();
      using (SQLiteConnection con = new SQLiteConnection(connectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        con.Open();
        using (SQLiteDataReader row = sql_cmd.ExecuteReader())
        {
          while (row.Read())
          {
            SQLiteConfigCard _card = new SQLiteConfigCard(connectionString);

            _card._configName = (string)row["ConfigName"];
            _card._fullClassName = (string)row["FullClassName"];
            _card._configData = (string)row["ConfigData"];
            _card._isNew = false;

            cards.Add(_card);
          }
        }

        sql_cmd.Dispose();
      }

      return cards;
    }

    /// <summary>
    /// Counts every row in the table; an empty table gives 0.
    /// </summary>
    public static int Count(string connectionString)
    {
      String cmd = "SELECT Count(*) FROM ConfigCard";

      int nResult = 0;
      using (SQLiteConnection con = new SQLiteConnection(connectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        con.Open();
        nResult = Convert.ToInt32(sql_cmd.ExecuteScalar());
        sql_cmd.Dispose();
      }

      return nResult;
    }

    /// <summary>
    /// Removes every row in one statement. Cards already in memory keep their values and their
    /// IsNew flag.
    /// </summary>
    public static void DeleteAll(string connectionString)
    {
      String cmd = "DELETE FROM ConfigCard";

      using (SQLiteConnection con = new SQLiteConnection(connectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        con.Open();
        sql_cmd.ExecuteNonQuery();
        sql_cmd.Dispose();
      }
    }
  }
}
