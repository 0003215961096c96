/*
 * Maps a KnownKey row to an IKnownKey object and back. Instances write themselves through Save,
 * Update or the two delete methods. The static List and Execute helpers run SQL built from a
 * caller's WHERE text or statement, and they always bind the same three parameters: @engine,
 * @config and @keyid. SQLiteKeyManager reuses these helpers. IsNew tracks whether the object is
 * taken to match a stored row: it starts true, turns false after Save or when the object is read
 * by List, and turns true again after a delete.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
  /// <summary>
  /// One row of the KnownKey table: a key loaded (or to be loaded) on an encoder engine, keyed by
  /// engine ID, OID and configuration.
  /// </summary>
  public class SQLiteKnownKey : IKnownKey
  {
    public bool IsNew { get; internal set; } = true;
    public bool IsLoadedOnEncoder { get; set; }
    public string EngineID { get; set; }
    public string OID { get; set; }
    public string Configuration { get; set; }
    public string DisplayName { get; set; }
    public string Value { get; set; }
    public string Type { get; set; }
    public string KeyID { get; set; }
    public string DeleteKeySnmpMessage { get; set; }
    public string CreateKeySnmpMessage { get; set; }

    /// <summary>
    /// Inserts the key, or replaces the row of the same engine, OID and configuration.
    /// </summary>
    public void Save()
    {
      using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
      using (SQLiteCommand cmd = new SQLiteCommand("INSERT OR REPLACE INTO KnownKey (EngineID, OID, Configuration, DisplayName, Value, Type, KeyID, DeleteKeySnmpMessage, CreateKeySnmpMessage, IsLoadedOnEncoder) " +
        "VALUES (@engine, @oid, @config, @name, @value, @type, @keyid, @delete, @create, @loaded)", connection))
      {
        // SQLite treats NULLs as distinct in unique keys. Null engine, OID or configuration values
        // are therefore stored as empty strings, so that INSERT OR REPLACE finds the earlier row
        // instead of adding a second one; the other columns keep their nulls.
        cmd.Parameters.AddWithValue("@engine", EngineID ?? string.Empty);
        cmd.Parameters.AddWithValue("@oid", OID ?? string.Empty);
        cmd.Parameters.AddWithValue("@config", Configuration ?? string.Empty);
        cmd.Parameters.AddWithValue("@name", DisplayName);
        cmd.Parameters.AddWithValue("@value", Value);
        cmd.Parameters.AddWithValue("@type", Type);
        cmd.Parameters.AddWithValue("@keyid", KeyID);
        cmd.Parameters.AddWithValue("@delete", DeleteKeySnmpMessage);
        cmd.Parameters.AddWithValue("@create", CreateKeySnmpMessage);
        cmd.Parameters.AddWithValue("@loaded", IsLoadedOnEncoder);
        connection.Open();
        cmd.ExecuteNonQuery();
      }
      // Set only after the insert succeeds; an exception leaves IsNew unchanged.
      IsNew = false;
    }

    /// <summary>
    /// Replaces the stored key of this engine and OID; adds it when none is stored and asked to.
    /// </summary>
    public void Update(bool addIfNotDefined)
    {
      // Here @keyid carries the OID, not the key ID. Example: if rows for configurations A and B
      // are stored under one engine and OID, both are deleted and only this object's row is
      // written back.
      if (List("EngineID = @engine AND OID = @keyid", EngineID, null, OID).Count > 0 || addIfNotDefined)
      {
        Execute("DELETE FROM KnownKey WHERE EngineID = @engine AND OID = @keyid", EngineID, null, OID);
        Save();
      }
    }

    public void DeleteRevokedElbetoKeyFromDatabase()
    {
      Execute("DELETE FROM KnownKey WHERE EngineID = @engine AND OID = @keyid", EngineID, null, OID);
      IsNew = true;
    }

    public void DeleteElbetoKeyFromDatabase()
    {
      // Matches the OID under every engine.
      Execute("DELETE FROM KnownKey WHERE OID = @keyid", null, null, OID);
      IsNew = true;
    }

    /// <summary>
    /// Rows matching the filter, which may use @engine, @config and @keyid.
    /// </summary>
    internal static IList<IKnownKey> List(string filter, string engineID, string configuration, string keyID = null)
    {
      List<IKnownKey> keys = new List<IKnownKey>();
      using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
      using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM KnownKey WHERE " + filter, connection))
      {
        AddParameters(cmd, engineID, configuration, keyID);
        connection.Open();
        using (SQLiteDataReader rdr = cmd.ExecuteReader())
        {
          while (rdr.Read())
          {
            // Columns read as NULL become null through the as cast, but a NULL IsLoadedOnEncoder
            // makes Convert.ToBoolean throw.
            keys.Add(new SQLiteKnownKey
            {
              IsNew = false,
              EngineID = rdr["EngineID"] as string,
              OID = rdr["OID"] as string,
              Configuration = rdr["Configuration"] as string,
              DisplayName = rdr["DisplayName"] as string,
              Value = rdr["Value"] as string,
              Type = rdr["Type"] as string,
              KeyID = rdr["KeyID"] as string,
              DeleteKeySnmpMessage = rdr["DeleteKeySnmpMessage"] as string,
              CreateKeySnmpMessage = rdr["CreateKeySnmpMessage"] as string,
              IsLoadedOnEncoder = Convert.ToBoolean(rdr["IsLoadedOnEncoder"])
            });
          }
        }
      }
      return keys;
    }

    internal static void Execute(string sql, string engineID, string configuration, string keyID = null)
    {
      using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
      using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
      {
        AddParameters(cmd, engineID, configuration, keyID);
        connection.Open();
        cmd.ExecuteNonQuery();
      }
    }

    private static void AddParameters(SQLiteCommand cmd, string engineID, string configuration, string keyID)
    {
      cmd.Parameters.AddWithValue("@engine", engineID);
      cmd.Parameters.AddWithValue("@config", configuration);
      // All three parameters are bound on every command, so any filter may refer to any of them.
      cmd.Parameters.AddWithValue("@keyid", keyID);
    }
  }
}
