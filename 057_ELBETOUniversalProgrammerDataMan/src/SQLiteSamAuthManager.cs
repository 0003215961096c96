/*
 * Reads and changes rows of the SAM table, each pairing an engine ID with a username, a Dirty flag
 * and three key strings. The list methods differ only in their WHERE clause: all rows, one engine,
 * one engine's rows with Dirty = 0, or one user. Each of them builds a fresh SQLiteSamAuthEntry
 * per row and copies the six columns into it. DirtyEncoder sets the flag on all of an engine's
 * rows, after which ListUnlockUsers returns none for that engine while the flag stays set. User
 * checks go to UserAuthentication and do not touch the database.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
  public class SQLiteSamAuthManager : Base.ISamAuthManager
  {
    /// <summary>
    /// Every query here opens its own connection with this string. Entries receive this manager,
    /// not the string.
    /// </summary>
    public string ConnectionString { get; private set; }

    public SQLiteSamAuthManager(string connectionString)
    {
      ConnectionString = connectionString;
    }

    #region ISamAuthManager Members

    /// <summary>
    /// Delegates to UserAuthentication; the SAM table plays no part in the check.
    /// </summary>
    public bool ValidateUser(string username, string pwd)
    {
      return UserAuthentication.AuthenticateUser(username, pwd);
    }

    /// <summary>
    /// Passes the engine and user to the SQLiteSamAuthEntry constructor; what the entry then reads
    /// or stores is decided there.
    /// </summary>
    public Base.ISamAuthEntry CreateNewSamAuthEntry(string engineID, string username)
    {
      return new SQLiteSamAuthEntry(this, engineID, username);
    }

    public List<Base.ISamAuthEntry> ListAll()
    {
      String cmd = "SELECT * FROM SAM";

      List<Base.ISamAuthEntry> entries = new List<Base.ISamAuthEntry>();
      using (SQLiteConnection con = new SQLiteConnection(ConnectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        con.Open();
        using (SQLiteDataReader row = sql_cmd.ExecuteReader())
        {
          while (row.Read())
          {
            // The one-argument constructor is used so the fields can be filled straight from the
            // reader. A NULL in any string column, or a Dirty value that the provider does not
            // return as bool, makes a cast throw InvalidCastException.
            SQLiteSamAuthEntry _entry = new SQLiteSamAuthEntry(this);

            _entry.EngineID = (string)row["EngineID"];
            _entry.Username = (string)row["Username"];
            _entry.Dirty = (bool)row["Dirty"];
            _entry.AuthKey = (string)row["AuthKey"];
            _entry.PrivacyKey = (string)row["PrivacyKey"];
            _entry.SecureChannelKey = (string)row["SecureChannelKey"];
            entries.Add(_entry);

          }
        }

        sql_cmd.Dispose();
      }

      return entries;
    }

    /// <summary>
    /// Makes the same constructor call as CreateNewSamAuthEntry, so both methods return an entry
    /// built from identical arguments.
    /// </summary>
    public Base.ISamAuthEntry GetByEngineIdAndUserName(string engineID, string username)
    {
      return new SQLiteSamAuthEntry(this, engineID, username);
    }

    public List<Base.ISamAuthEntry> ListByEncoder(string EncoderID)
    {
      String cmd = "SELECT * FROM SAM WHERE EngineID = @id";

      List<Base.ISamAuthEntry> entries = new List<Base.ISamAuthEntry>();
      using (SQLiteConnection con = new SQLiteConnection(ConnectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@id", EncoderID);
        con.Open();
        using (SQLiteDataReader row = sql_cmd.ExecuteReader())
        {
          while (row.Read())
          {
            SQLiteSamAuthEntry _entry = new SQLiteSamAuthEntry(this);

            _entry.EngineID = (string)row["EngineID"];
            _entry.Username = (string)row["Username"];
            _entry.Dirty = (bool)row["Dirty"];
            _entry.AuthKey = (string)row["AuthKey"];
            _entry.PrivacyKey = (string)row["PrivacyKey"];
            _entry.SecureChannelKey = (string)row["SecureChannelKey"];

            entries.Add(_entry);
          }
        }

        sql_cmd.Dispose();
      }

      return entries;

    }

    public List<Base.ISamAuthEntry> ListUnlockUsers(string EncoderID)
    {
        // Dirty = 0 keeps only the entries whose flag is clear. For example, right after
        // DirtyEncoder runs on that engine, this list is empty.
        String cmd = "SELECT * FROM SAM WHERE EngineID = @id AND Dirty = 0";

        List<Base.ISamAuthEntry> entries = new List<Base.ISamAuthEntry>();
        using (SQLiteConnection con = new SQLiteConnection(ConnectionString))
        {
            SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
            sql_cmd.Parameters.AddWithValue("@id", EncoderID);
            con.Open();
            using (SQLiteDataReader row = sql_cmd.ExecuteReader())
            {
                while (row.Read())
                {
                    SQLiteSamAuthEntry _entry = new SQLiteSamAuthEntry(this);

                    _entry.EngineID = (string)row["EngineID"];
                    _entry.Username = (string)row["Username"];
                    _entry.Dirty = (bool)row["Dirty"];
                    _entry.AuthKey = (string)row["AuthKey"];
                    _entry.PrivacyKey = (string)row["PrivacyKey"];
                    _entry.SecureChannelKey = (string)row["SecureChannelKey"];

                    entries.Add(_entry);
                }
            }

            sql_cmd.Dispose();
        }

        return entries;

    }

    /// <summary>
    /// Matches Username exactly, across all engines.
    /// </summary>
    public List<Base.ISamAuthEntry> ListByUser(string UserName)
    {
      String cmd = "SELECT * FROM SAM WHERE Username = @id";

      List<Base.ISamAuthEntry> entries = new List<Base.ISamAuthEntry>();
      using (SQLiteConnection con = new SQLiteConnection(ConnectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@id", UserName);
        con.Open();
        using (SQLiteDataReader row = sql_cmd.ExecuteReader())
        {
          while (row.Read())
          {
            SQLiteSamAuthEntry _entry = new SQLiteSamAuthEntry(this);

            _entry.EngineID = (string)row["EngineID"];
            _entry.Username = (string)row["Username"];
            _entry.Dirty = (bool)row["Dirty"];
            _entry.AuthKey = (string)row["AuthKey"];
            _entry.PrivacyKey = (string)row["PrivacyKey"];
            _entry.SecureChannelKey = (string)row["SecureChannelKey"];

            entries.Add(_entry);
          }
        }

        sql_cmd.Dispose();
      }

      return entries;

    }

    /// <summary>
    /// Affects every row of that engine, whatever the user. An unknown engine ID changes nothing.
    /// </summary>
    public void DirtyEncoder(string EncoderID)
    {
      String cmd = "UPDATE SAM SET Dirty=1 WHERE EngineID = @id";

      using (SQLiteConnection con = new SQLiteConnection(ConnectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        sql_cmd.Parameters.AddWithValue("@id", EncoderID);
        con.Open();
        sql_cmd.ExecuteNonQuery();
        sql_cmd.Dispose();
      }
    }

    /// <summary>
    /// Counts the rows across all engines and users.
    /// </summary>
    public int Count()
    {
      String cmd = "SELECT Count(*) FROM SAM";

      int nResult = 0;
      using (SQLiteConnection con = new SQLiteConnection(ConnectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        con.Open();
        nResult = Convert.ToInt32(sql_cmd.ExecuteScalar());
        sql_cmd.Dispose();
      }

      return nResult;
    }

    /// <summary>
    /// Removes every entry in a single statement.
    /// </summary>
    public void DeleteAll()
    {
      String cmd = "DELETE FROM SAM";

      using (SQLiteConnection con = new SQLiteConnection(ConnectionString))
      {
        SQLiteCommand sql_cmd = new SQLiteCommand(cmd, con);
        con.Open();
        sql_cmd.ExecuteNonQuery();
        sql_cmd.Dispose();
      }
    }

    #endregion
  }
}
